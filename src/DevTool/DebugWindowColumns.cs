/*
 * Saves and restores the width and display order of a ListView's columns in the project file. Save
 * writes a Columns element holding width_N and display_index_N values for each column N, in
 * listView.Columns order. Each value is paired with a default: the column's position for the
 * display index, and a built-in width looked up from the header text. Restore reads the same names
 * back onto the columns in the same order, so both sides depend on the ListView holding its
 * columns in the same sequence.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace DevTool
{
    /// <summary>
    /// Header texts double as keys for the built-in widths, so changing a header text constant
    /// changes which width SaveProjectColumns pairs with that column.
    /// </summary>
    public class DebugWindowColumns
    {
        public const int COL_HIERARCHY_WIDTH = 24;
        public const int COL_SYMBOL_WIDTH = 150;
        public const int COL_VALUE_WIDTH = 90;
        public const int COL_TYPE_WIDTH = 115;
        public const int COL_ADDRESS_WIDTH = 85;
        public const int COL_TARGET_WIDTH = 75;
        public const int COL_CHANNEL_WIDTH = 65;
        public const int COL_FUNCTION_WIDTH = 300;
        public const int COL_FILENAME_WIDTH = 200;
        public const int COL_LINENUM_WIDTH = 60;
        public const int COL_CODE_ADDR_WIDTH = 100;
        public const int COL_STACK_ADDR_WIDTH = 100;
        public const int COL_HIT_COUNT_WIDTH = 65;
        public const int COL_HIT_TRIGGER_WIDTH = 65;
        public const int COL_HIT_LIMIT_WIDTH = 65;
        public const int COL_BKPNT_CONDITION_WIDTH = 90;
        public const int COL_BKPNT_ACTION_WIDTH = 90;

        public const string COL_HIERARCHY_STR = "";
        public const string COL_NAME_STR = "Symbol";
        public const string COL_VALUE_STR = "Value";
        public const string COL_TYPE_STR = "Type";
        public const string COL_ADDRESS_STR = "Address";
        public const string COL_TARGET_STR = "Target";
        public const string COL_CHANNEL_STR = "Channel";
        public const string COL_FUNCTION_STR = "Function Name";
        public const string COL_FILENAME_STR = "File Name";
        public const string COL_LINENUM_STR = "Line";
        public const string COL_CODE_ADDR_STR = "Code Address";
        public const string COL_STACK_ADDR_STR = "Stack Frame";
        public static void SaveProjectColumns(System.Xml.XmlTextWriter writer, XmlType xmlType, ListView listView)
        {
            writer.WriteStartElement("Columns");
            int index = 0;
            foreach (ColumnHeader header in listView.Columns)
            {
                string displayIndexName = "display_index_" + index.ToString();
                int defaultDisplayIndex = index;
                ProjectFile.SaveXmlNonDefaultInt(writer, displayIndexName, defaultDisplayIndex, header.DisplayIndex);

                // Maps header text to its built-in width; a header reading Value gives 90. Text
                // matching none of the constants gives -1, which is still passed on as the default
                // after the Gasket.Bug call below.
                int width =
                    header.Text == COL_HIERARCHY_STR ? COL_HIERARCHY_WIDTH :
                    header.Text == COL_NAME_STR ? COL_SYMBOL_WIDTH :
                    header.Text == COL_VALUE_STR ? COL_VALUE_WIDTH :
                    header.Text == COL_TYPE_STR ? COL_TYPE_WIDTH :
                    header.Text == COL_ADDRESS_STR ? COL_ADDRESS_WIDTH :
                    header.Text == COL_TARGET_STR ? COL_TARGET_WIDTH :
                    header.Text == COL_CHANNEL_STR ? COL_CHANNEL_WIDTH :
                    header.Text == COL_FUNCTION_STR ? COL_FUNCTION_WIDTH :
                    header.Text == COL_FILENAME_STR ? COL_FILENAME_WIDTH :
                    header.Text == COL_LINENUM_STR ? COL_LINENUM_WIDTH :
                    header.Text == COL_CODE_ADDR_STR ? COL_CODE_ADDR_WIDTH :
                    header.Text == COL_STACK_ADDR_STR ? COL_STACK_ADDR_WIDTH :
                    header.Text == COL_HIT_COUNT_STR ? COL_HIT_COUNT_WIDTH :
                    header.Text == COL_HIT_TRIGGER_STR ? COL_HIT_TRIGGER_WIDTH :
                    header.Text == COL_HIT_LIMIT_STR ? COL_HIT_LIMIT_WIDTH :
                    header.Text == COL_BKPNT_CONDITION_STR ? COL_BKPNT_CONDITION_WIDTH :
                    header.Text == COL_BKPNT_ACTION_STR ? COL_BKPNT_ACTION_WIDTH :
                    -1;
                if (width < 0)
                    Gasket.Bug("Unrecognized Debug Window columnt name");
                // Names are keyed by column position, not by header text, so the third column is
                // saved as width_2 whatever it shows.
                string widthName = "width_" + index.ToString();
                ProjectFile.SaveXmlNonDefaultInt(writer, widthName, width, header.Width);
                ++index;
            }
            writer.WriteEndElement();
        }
        /// <summary>
        /// These header texts are used in SaveProjectColumns above; where a const is declared
        /// within the class does not affect that use.
        /// </summary>
        public const string COL_HIT_COUNT_STR = "Hit Cnt";
        public const string COL_HIT_TRIGGER_STR = "Hit Trg";
        public const string COL_HIT_LIMIT_STR = "Hit Lmt";
        public const string COL_BKPNT_CONDITION_STR = "Condition";
        public const string COL_BKPNT_ACTION_STR = "Action";

        /// <summary>
        /// Reads no Columns element itself and works only with the reader the caller passes. Each
        /// read is given the header's current width or display index as its default argument.
        /// </summary>
        public static void RestoreProjectColumns(System.Xml.XmlReader reader, ListView listView)
        {
            int index = 0;
            foreach (ColumnHeader header in listView.Columns)
            {
                header.Width = ProjectFile.ReadXmlInt(reader, header.Width, "width_" + index.ToString());
                // Each column's DisplayIndex is set right after its width, one column at a time as
                // the loop reaches it.
                header.DisplayIndex = ProjectFile.ReadXmlInt(reader, header.DisplayIndex, "display_index_" + index.ToString());
                ++index;
            }
        }
    }
}

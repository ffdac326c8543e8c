/*
 * Opens a script in an editor tab and supplies the word lists its syntax highlighter uses. The
 * base class is told to highlight again at once. Keywords are fixed type names and C control
 * words, nodes are number patterns, and symbols are the command names held by the shared script
 * syntax object. The type argument is ignored, so every script gets the same lists.
 */
using System.Windows.Forms;
using System.Text;                      // StringBuilder

namespace DevTool
{
    class ScriptFile : EditableFile
    {
        public ScriptFile(TabPage tabPage, FileName fileName, TabControl defaultTabControl)
            : base(tabPage, fileName, EditableFileType.Script, TabPageMgr.TabType.Script, defaultTabControl)
        {
            SetSyntaxHighlightDirtyAll(true);
        }

        /// <summary>
        /// Script type names plus the C-style flow words that scripts accept.
        /// </summary>
        public override string[] GetKeywordList(UniversalFileType type)
        {
            string[] list = 
            {
                "S32", "U32", "F64",

                // C stuff
                "goto", "if", "else", "while", "for", "break", "continue", "do",
                "switch", "case", "default"
            };

            return list;
        }

        public override string[] GetNodeList(UniversalFileType type)
        {
            // Regular expressions for decimal and 0x hex literals; a value such as 0x1F matches
            // the second.
            string[] list = 
            {
                "[0-9]+",
                "0x[0-9a-fA-F]+"
            };

            return list;
        }

        //
        // get the list of commands for the file
        //
        public override string[] GetSymbolList(UniversalFileType type)
        {
            // Commands come from the static MainForm._scriptSyntax, which must be set up before
            // any script tab highlights.
            string[] list = MainForm._scriptSyntax.GetCmdList();

            return list;
        }
    } // end class ScriptFile
} // end namespace DevTool

/*
 * Combo box that colours each item by its value when drawn by the owner; DrawItem fires only when
 * DrawMode is an owner-draw mode.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    class ComboBoxEx : ComboBox
    {
        public string _defaultStr = "";

        public ComboBoxEx()
        {
            DrawItem += new DrawItemEventHandler(DrawItemHandler);
        }

        public void DrawItemHandler(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            Font f = Font;
            Brush b = Brushes.Black;
            string s = (e.Index >= 0) ? (Items[e.Index] as string) : "";

            // Items other than the global-value string and _defaultStr draw red, selected items
            // draw white, and index -1 draws empty text.
            bool is_default = AshUtil.StrEqualsCaseIgnore(_defaultStr, s);
            if (!AshUtil.StrEqualsCaseIgnore(s, SettingsGrid.GlobalValStr)
                && !is_default)
                b = Brushes.Red;
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                b = Brushes.White;
            e.Graphics.DrawString(s, f, b, e.Bounds.Left, e.Bounds.Top);
        }
    }
}

/*
 * Shows a text setting for the window's current option, trimmed, with --- when it can't be read
 * and a background that marks the active row.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    class CircuitStr : CircuitInfoBox
    {
        /// <summary>
        /// The value is read once here, and CircuitWin.Refresh rereads it later.
        /// </summary>
        public CircuitStr(CircuitWin circuitWin, ZoomTabPage zoomTabPage, string toolTipText, SETTING_ACCESS_DATA_TYPE type, Point absoluteAnchorPoint, HorizontalAlignment align) : base( circuitWin, zoomTabPage, toolTipText, type, absoluteAnchorPoint, align)
        {
            AshRefresh();
        }

        public override void AshRefresh()
        {
            string val = "";
            int option = GetOption();
            bool isActiveRow;
            PASSFAIL passFail = WinElementMgr.GetSettingStr(Type, option, ref val, out isActiveRow);

            if ( passFail != PASSFAIL.PASS )
                val = "---";

            val = val.Trim() ;
            Text = val;

            SetBackColor(isActiveRow);
        }

    }
}

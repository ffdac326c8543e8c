/*
 * Shows a 3-bit setting as one of eight labels in the circuit diagram and lets it be edited.
 * AshRefresh reads the value for the current option through WinElementMgr.GetSettingU3 and uses it
 * as an index into the label list. SetValue and a double-click write back through SetSettingU3,
 * and each write is followed by MainForm.Form.UpdateIde.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    class CircuitU3 : CircuitInfoBox
    {
        /// <summary>
        /// Largest 3-bit value; _valueStrList needs at least eight entries because AshRefresh
        /// indexes it directly with the setting.
        /// </summary>
        readonly int _maxVal = 7;

        public CircuitU3(CircuitWin circuitWin, ZoomTabPage zoomTabPage, string toolTipText,
                         SETTING_ACCESS_DATA_TYPE type, string[] valueStrList,
                         Point absoluteAnchorPoint, HorizontalAlignment align) : base(circuitWin, zoomTabPage, toolTipText,
                                                                                type, absoluteAnchorPoint, align)
        {
            _valueStrList = valueStrList;
            DoubleClick += HandleDoubleClick;
            AdjustSize(_valueStrList);
            AshRefresh();
        }

        public override PASSFAIL SetValue(int option, uint value, bool isSkipSet)
        {
            PASSFAIL pf = PASSFAIL.FAIL;

            // Passes only when AshUtil.MinMaxInt returns the value unchanged for the range 0 to 7
            // and the setting is writeable; with isSkipSet only this check runs, so a caller can
            // validate without writing.
            if ((value == AshUtil.MinMaxInt(0, (int)value, _maxVal)) &&
                WinElementMgr.IsWriteable(Type))
            {
                if (!isSkipSet)
                {
                    WinElementMgr.SetSettingU3(Type, option, value);
                    MainForm.Form.UpdateIde();
                }

                pf = PASSFAIL.PASS;
            }

            return pf;
        }

        public override void AshRefresh()
        {
            uint val = 0;
            int option = GetOption();
            bool isOverridden;
            PASSFAIL pf = WinElementMgr.GetSettingU3(Type, option, ref val, out isOverridden);
        
            if (pf != PASSFAIL.PASS)
            {
                Text = "---";
            }
            else if (val == AshUtil.MinMaxInt(0, (int)val, _maxVal))
            {
                Text = _valueStrList[val];
            }
            else
            {
                // An out-of-range value leaves Text as it was and only reports the bug.
                Gasket.Bug("Missing Type, CircuitU3::Referesh()");
            }

            SetBackColor(isOverridden);
        }

        void HandleDoubleClick(Object sender, EventArgs e)
        {
            uint val = 0;
            int option = GetOption();
            bool isOverridden;
            PASSFAIL result = WinElementMgr.GetSettingU3(Type, option, ref val, out isOverridden);

            if (result == PASSFAIL.PASS)
            {
                // Steps the value and wraps past the top: 7 becomes 8, which exceeds _maxVal and
                // is reset to 0, so repeated double-clicks cycle through 0 to 7 and start again.
                val++;

                if (val > _maxVal)
                {
                    val = 0;
                }

                WinElementMgr.SetSettingU3(Type, option, val);
                MainForm.Form.UpdateIde();
            }
        }
    }
}

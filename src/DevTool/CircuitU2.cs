/*
 * Shows a 2-bit setting as one of four labels in the circuit diagram and lets it be edited.
 * AshRefresh reads the value for the current option through WinElementMgr.GetSettingU2 and uses it
 * as an index into the label list. SetValue and a double-click write back through SetSettingU2,
 * and each write is followed by MainForm.Form.UpdateIde.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    class CircuitU2 : CircuitInfoBox
    {
        /// <summary>
        /// Largest 2-bit value; _valueStrList needs at least _maxVal + 1 entries because AshRefresh
        /// indexes it directly with the setting.
        /// </summary>
        readonly int _maxVal = 3;

        public CircuitU2(CircuitWin circuitWin, ZoomTabPage zoomTabPage, string toolTipText,
                        SETTING_ACCESS_DATA_TYPE type, string[] valueStrList,
                         Point absoluteAnchorPoint, HorizontalAlignment align): base(circuitWin, zoomTabPage, toolTipText,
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

            // Passes only when AshUtil.MinMaxInt returns the value unchanged for the range 0 to 3
            // and the setting is writeable; with isSkipSet only this check runs, so a caller can
            // validate without writing.
            if ((value == AshUtil.MinMaxInt(0, (int)value, _maxVal)) &&
                WinElementMgr.IsWriteable(Type))
            {
                if (!isSkipSet)
                {
                    WinElementMgr.SetSettingU2(Type, option, value);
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
            PASSFAIL pf = WinElementMgr.GetSettingU2(Type, option, ref val, out isOverridden);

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
                Gasket.Bug("Missing Type, CircuitU2::Referesh()");
            }

            SetBackColor(isOverridden);
        }

        void HandleDoubleClick(Object sender, EventArgs e)
        {
            uint val = 0;
            int option = GetOption();
            bool isOverridden;
            PASSFAIL result = WinElementMgr.GetSettingU2(Type, option, ref val, out isOverridden);

            if (result == PASSFAIL.PASS)
            {
                // Steps the value and wraps past the top: 3 becomes 4, which exceeds _maxVal and
                // is reset to 0, so repeated double-clicks cycle 0, 1, 2, 3, 0.
                val++;

                if (val > _maxVal)
                {
                    val = 0;
                }

                WinElementMgr.SetSettingU2(Type, option, val);
                MainForm.Form.UpdateIde();
            }
        }
    }
}

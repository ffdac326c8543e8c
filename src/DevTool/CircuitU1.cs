/*
 * Shows a two-state setting as one of exactly two value names. The user can toggle it by
 * double-click or set it from the popup's value items.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    class CircuitU1 : CircuitInfoBox
    {
        private readonly int _maxVal = 1;

        public CircuitU1(CircuitWin circuitWin, ZoomTabPage zoomTabPage, string toolTipText, SETTING_ACCESS_DATA_TYPE type, string[] valueStrList, Point absoluteAnchorPoint, HorizontalAlignment align) : base( circuitWin, zoomTabPage, toolTipText, type, absoluteAnchorPoint, align)
        {
            _valueStrList = valueStrList;
            // Exactly two names are required, one for value 0 and one for 1, and any other count
            // is a fatal bug.
            if (_valueStrList.Length != 2)
            {
                Gasket.FatalBug("U1 Circuit Element without two values???");
            }

            DoubleClick    += new EventHandler(HandleDoubleClick);

            AdjustSize(_valueStrList);
            AshRefresh();
        }

        /// <summary>
        /// Accepts only 0 or 1 on a writable setting. With isSkipSet the check runs without
        /// writing, which is how the popup decides which value items to show.
        /// </summary>
        public override PASSFAIL SetValue(int option, uint value, bool isSkipSet)
        {
            PASSFAIL pfResult = PASSFAIL.FAIL;
            if ( (long)value == AshUtil.MinMaxInt(0, (int)value, _maxVal))
            {
                if ( WinElementMgr.IsWriteable(Type) )
                {
                    if ( isSkipSet == false )
                    {
                        WinElementMgr.SetSettingU1(Type, option, (uint)value);
                        MainForm.Form.UpdateIde();
                    }
                    pfResult = PASSFAIL.PASS;
                }
            }

            return pfResult;
        }

        public override void AshRefresh()
        {
            uint    val = 0;
            int option = GetOption();
            bool isActiveRow;
            if ( WinElementMgr.GetSettingU1(Type, option, ref val, out isActiveRow) != PASSFAIL.PASS )
            {
                // A failed read shows -. An out-of-range value is reported and leaves the text
                // unchanged.
                Text = "-";
            }
            else if ( (long)val == AshUtil.MinMaxInt(0, (int)val, _maxVal))
            {
                Text = _valueStrList[val] ;
            }
            else
            {
                Gasket.Bug("Missing Type, CircuitU1::Referesh()");
            }

            SetBackColor(isActiveRow);
        }

        private void HandleDoubleClick( object sender, EventArgs e)
        {
            if ( WinElementMgr.IsWriteable(Type) )
            {
                uint    val = 0;
                int option = GetOption();
                bool isActiveRow;
                if ( WinElementMgr.GetSettingU1(Type, option, ref val, out isActiveRow) == PASSFAIL.PASS )
                {
                    // Cycles the value: 0 becomes 1, and 1 becomes 2, which is over the maximum
                    // and wraps to 0. Nothing happens on a read-only setting or a failed read.
                    val = (uint)((int)val +1);
                    if ( (long)val > _maxVal )
                        val = 0;

                    WinElementMgr.SetSettingU1(Type, option, val);
                    MainForm.Form.UpdateIde();
                }
            } 
        }
    }
}

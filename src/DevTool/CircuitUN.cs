/*
 * Shows a 4- to 8-bit or 12-bit setting as a hexadecimal number in the circuit diagram and edits
 * it through a number-entry dialog. GetVal picks the WinElementMgr getter for the field's bit
 * width and also recolours the box when the value is overridden, so both AshRefresh and Modify
 * update the background as a side effect of reading. A double-click calls Modify, which asks for a
 * new value bounded by the bit width and writes it with the matching setter.
 * MainForm.Form.UpdateIde runs only when that write passes. Recently entered values are shared by
 * every field of this kind.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    class CircuitUN : CircuitInfoBox
    {
        /// <summary>
        /// Selects the getter and setter pair, the hex digit count and the input limit; _12Bits is
        /// read and written through the 32-bit accessors.
        /// </summary>
        public enum NumBits { _4Bits, _5Bits, _6Bits, _7Bits, _8Bits, _12Bits };

        public CircuitUN(CircuitWin circuitWin, ZoomTabPage zoomTabPage, string toolTipText,
                         SETTING_ACCESS_DATA_TYPE type, Point absoluteAnchorPoint, 
                         HorizontalAlignment align, NumBits numBits) : base(circuitWin, zoomTabPage, toolTipText,
                                                                                type, absoluteAnchorPoint, align)
        {
            _numBits = numBits;
            DoubleClick += HandleDoubleClick;
            AshRefresh();
        }

        /// <summary>
        /// Static, so every CircuitUN field offers the same list of recent values in its dialog.
        /// </summary>
        public static SettingIntList _mruValues = new SettingIntList ("circuit_values", 10);
        readonly NumBits _numBits;

        public PASSFAIL GetVal(out uint val)
        {
            PASSFAIL pf = PASSFAIL.FAIL;
            val = 0;
            int option = GetOption();
            // Starts false so that an unmatched bit width still passes a defined value to
            // SetBackColor.
            bool isOverridden = false;

            if (_numBits == NumBits._4Bits)
            {
                pf = WinElementMgr.GetSettingU4(Type, option, ref val, out isOverridden);
            }
            else if (_numBits == NumBits._5Bits)
            {
                pf = WinElementMgr.GetSettingU5(Type, option, ref val, out isOverridden);
            }
            else if (_numBits == NumBits._6Bits)
            {
                pf = WinElementMgr.GetSettingU6(Type, option, ref val, out isOverridden);
            }
            else if (_numBits == NumBits._7Bits)
            {
                pf = WinElementMgr.GetSettingU7(Type, option, ref val, out isOverridden);
            }
            else if (_numBits == NumBits._8Bits)
            {
                pf = WinElementMgr.GetSettingU8(Type, option, ref val, out isOverridden);
            }
            else if (_numBits == NumBits._12Bits)
            {
                pf = WinElementMgr.GetSettingU32(Type, option, ref val, out isOverridden);
            }
            else
            {
                Gasket.Bug("Unsupported NumBits, AshRefresh();");
            }

            // Runs whether or not the read passed, so every caller of GetVal refreshes the
            // background colour.
            SetBackColor(isOverridden);
            return pf;
        }

        public override void AshRefresh()
        {
            int option = GetOption();
            uint val;
            PASSFAIL pf = GetVal(out val);
            // Sets the minimum number of hex digits for each width: a 4-bit value of 10 shows as
            // 0xA, an 8-bit value of 5 as 0x05 and a 12-bit value of 2748 as 0xABC; any other
            // width falls back to eight digits.
            string radix = (_numBits == NumBits._4Bits) ?                             "X1" :
                           (_numBits == NumBits._5Bits || _numBits == NumBits._6Bits || _numBits == NumBits._7Bits || _numBits == NumBits._8Bits) ? 
                                                                                         "X2" :
                           (_numBits == NumBits._12Bits) ?                            "X3" : "X8";

            if (pf != PASSFAIL.PASS)
            {
                Text = "---";
                return;
            }

            Text ="0x" + val.ToString(radix);
        }

        void HandleDoubleClick(Object sender, EventArgs e)
        {
            Modify(false);
        }

        public override PASSFAIL Modify(bool isSkipModify = false)
        {
            Cursor.Clip = Rectangle.Empty; // otherwise we don't have mouse control, but only if this is border control

            PASSFAIL pf = PASSFAIL.FAIL;
            uint val;
            
            // Needs both a writeable setting and a readable current value. The result is PASS
            // whenever these hold, even if the dialog is cancelled or isSkipModify skips it, so
            // the return value reports whether the field can be modified rather than whether it
            // changed.
            if (WinElementMgr.IsWriteable(Type) && GetVal(out val) == PASSFAIL.PASS)
            {
                if (!isSkipModify)
                {
                    string title = (_numBits == NumBits._4Bits)  ? "Enter an 4-bit value" :
                                   (_numBits == NumBits._5Bits)  ? "Enter an 5-bit value" :
                                   (_numBits == NumBits._6Bits)  ? "Enter an 6-bit value" : 
                                   (_numBits == NumBits._7Bits)  ? "Enter an 7-bit value" :
                                   (_numBits == NumBits._8Bits)  ? "Enter an 8-bit value" :
                                   (_numBits == NumBits._12Bits) ? "Enter an 12-bit value" : "!!!  MISSING TITLE SUPPORT  !!!";

                    // Each limit is 2 to the power of the bit count, minus 1; for example 12 bits
                    // gives 4095. The dialog accepts 0 up to this value.
                    int maxVal = (_numBits == NumBits._4Bits)  ? 15 : 
                                 (_numBits == NumBits._5Bits)  ? 31 : 
                                 (_numBits == NumBits._6Bits)  ? 63 : 
                                 (_numBits == NumBits._7Bits)  ? 127 :
                                 (_numBits == NumBits._8Bits)  ? 255 :
                                 (_numBits == NumBits._12Bits) ? 4095 : 0;
                    string settingToolTip = WinElementMgr.GetElementToolTip(Type);
                    Int32 overrideVal = (int)val;
                    GetNumber gn = new GetNumber(settingToolTip,
                                                 title,
                                                 _mruValues.GetList(), 0, maxVal, GetNumber.Signage.Signed, _modifyNumStyle,
                                                 GetNumber.InitialSelectAll.Yes, GetNumber.Usage.CircuitWinVal);
                    // Opens the dialog at the current setting instead of at an entry from the
                    // recent-values list.
                    gn.OverrideStartValue(overrideVal);

                    // If the user cancels the entire operation (via control-break, or equivalent), bail out
                    if (gn.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
                    {
                        int option = GetOption();
                        val = (uint)gn.Get();
                        bool isSuccess = false;

                        if (_numBits == NumBits._4Bits)
                        {
                            isSuccess = (WinElementMgr.SetSettingU4(Type, option, val) == PASSFAIL.PASS);
                        }
                        else if (_numBits == NumBits._5Bits)
                        {
                            isSuccess = (WinElementMgr.SetSettingU5(Type, option, val) == PASSFAIL.PASS);
                        }
                        else if (_numBits == NumBits._6Bits)
                        {
                            isSuccess = (WinElementMgr.SetSettingU6(Type, option, val) == PASSFAIL.PASS);
                        }
                        else if (_numBits == NumBits._7Bits)
                        {
                            isSuccess = (WinElementMgr.SetSettingU7(Type, option, val) == PASSFAIL.PASS);
                        }
                        else if (_numBits == NumBits._8Bits)
                        {
                            isSuccess = (WinElementMgr.SetSettingU8(Type, option, val) == PASSFAIL.PASS);
                        }
                        else if (_numBits == NumBits._12Bits)
                        {
                            isSuccess = (WinElementMgr.SetSettingU32(Type, option, val) == PASSFAIL.PASS);
                        }
                        else
                        {
                            Gasket.Bug("Missing N-Bit support, Modify(); ");
                        }

                        // A rejected write does not trigger an IDE update.
                        if (isSuccess)
                        {
                            MainForm.Form.UpdateIde();
                        }

                    }
                }

                pf = PASSFAIL.PASS;
            }

            return pf;
        }
    }
}

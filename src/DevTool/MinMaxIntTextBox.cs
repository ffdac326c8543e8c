/*
 * Text box for an integer setting. It filters keystrokes to decimal or '0x' hex input, clamps the
 * value to a range after every key, and optionally accepts the global-value string, entered by
 * typing '<'. Init must run first to set the range, the format and the fallback value.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    class MinMaxIntTextBox : TextBox
    {
        SettingSubType _subType;

        int _minVal = int.MinValue;
        int _maxVal = int.MaxValue;

        bool _isAllowDefault;

        int _originalVal;

        public MinMaxIntTextBox()
        {
            KeyUp += new KeyEventHandler(HandleKeyUp);
            KeyPress += new KeyPressEventHandler(HandleKeyPress);
        }

        //============================================================ Init
        public void Init(SettingSubType subType, int min, int max, int val, bool isAllowDefault)
        {
            _subType = subType;
            _minVal = min;
            _maxVal = max;
            Visible = true;

            if (_subType == SettingSubType.IntDecimal)
                Text = val.ToString();
            else
                Text = "0x" + val.ToString("X");
            // Hex text uses the uppercase digits of the int's two's-complement form, so -1 shows
            // as '0xFFFFFFFF'.
            _isAllowDefault = isAllowDefault;

            // Remember for restoring in case the user has an issue with this number
            _originalVal = val;
        }

        //============================================================= HandleKeyPress
        // Handle key press filtering
        //
        void HandleKeyPress(object sender, KeyPressEventArgs e)
        {
            if (_isAllowDefault && e.KeyChar == '<')
            {
                Text = SettingsGrid.GlobalValStr;
                this.SelectAll();
                e.Handled = true;
                return;
            }

            char lowerKeyChar = char.ToLower(e.KeyChar, System.Globalization.CultureInfo.InvariantCulture);

            bool is_hex =
                    Text.Length >= 2
                 && Text[0] == '0'
                 && char.ToLower(Text[1], System.Globalization.CultureInfo.InvariantCulture) == 'x';

            // Allows control keys and digits, '-' only into empty text, 'x' only after a lone '0',
            // and a to f only once the text starts with '0x'. Any other key is marked handled, so
            // it never reaches the text.
            if ((char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
                || (e.KeyChar == '-' && Text.Length == 0)
                || (lowerKeyChar == 'x' && AshUtil.StrEqualsCaseSensitive(Text, "0"))
                || (is_hex && lowerKeyChar >= 'a' && lowerKeyChar <= 'f'))
            {
                // allowed keypress
            }
            else
            {
                e.Handled = true;
            }

            // Enter passes the filter as a control key. Text that cannot be parsed then reverts to
            // the original value, written in decimal even for hex settings.
            if (e.KeyChar == '\r')
            {
                int new_val;
                bool is_default = _isAllowDefault && AshUtil.StrEqualsCaseIgnore(Text, SettingsGrid.GlobalValStr);
                if (!is_default && PASSFAIL.PASS != AshUtil.GetDecOrHexInt(Text, out new_val))
                {
                    Text = _originalVal.ToString();
                }
            }
        }

        //============================================================= HandleKeyUp
        // Max and min will always be decimal, don't diddle with min an max then
        //
        void HandleKeyUp(object sender, KeyEventArgs e)
        {
            // A char is just the user inputting a non-number
            if (AshUtil.StrEqualsCaseIgnore(Text, "0x"))
                return;

            // No check while only the hex prefix is typed or while the global-value string is
            // shown.
            if (_isAllowDefault && AshUtil.StrEqualsCaseIgnore(Text, SettingsGrid.GlobalValStr))
                return;

            int val;
            PASSFAIL pf = AshUtil.GetDecOrHexInt(Text, out val);
            int clamped_value = AshUtil.MinMaxInt(_minVal, val, _maxVal);
            // Example: with range 0..100, typing '150' passes at '15', then the '0' makes 150,
            // which is replaced by '100' with a message. The replacement is always decimal.
            if (pf == PASSFAIL.FAIL || clamped_value != val)
            {
                Text = clamped_value.ToString();
                string o = string.Format("The number must be in the range of {0} to {1}", _minVal, _maxVal);
                MessageBox.Show(o, "Out of Valid Range");
            }
        }

        //============================================================= ProcessCmdKey
        // Called when the user types a key while the control has focus.
        // This method is called before the KeyDown or KeyUp event occurs.
        //
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Make copy, paste only apply if control has focus
            if (AshUtil.IsCopyKeys(keyData))
            {
                // Copy and paste are handled here and return true, so the keys go no further while
                // this box has focus.
                this.Copy();
                return true;
            }
            else if (AshUtil.IsPasteKeys(keyData))
            {
                this.Paste();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

    }
}

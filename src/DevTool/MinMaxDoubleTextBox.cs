/*
 * A TextBox that accepts only numeric typing and clamps its value to the range given to Init.
 * KeyPress filters characters before they reach the text, KeyUp parses and clamps the text after
 * each key, and ProcessCmdKey performs copy and paste itself.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace DevTool
{
    // double text box that is constrained to a given min and max value (rejects non-numeric values typed into it)
    public class MinMaxDoubleTextBox : TextBox
    {
        public MinMaxDoubleTextBox() 
        {
            // these events are the ones that we care about 
            this.KeyUp += new KeyEventHandler(HandleKeyUp);
            this.KeyPress += new KeyPressEventHandler(HandleKeyPress);
        }

        // if not _isAllowDefault then out-of-range vals will be clamped to [min, max], else _originalVal is OK
        public void Init(double min, double max, double val, bool isAllowDefault) 
        {
            _minVal = min;
            _maxVal = max;
            Visible = true;
            // The "#.##" format rounds to two decimals, so 3.14159 shows as "3.14", and a value of
            // 0 shows as an empty string.
            Text = val.ToString("#.##");
            _isAllowDefault = isAllowDefault;
            _originalVal = val;
        }
        /// <summary>
        /// Until Init runs, the limits span all finite doubles, so KeyUp clamps nothing.
        /// </summary>
        private double _minVal = -double.MaxValue;
        private double _maxVal =  double.MaxValue;
        private bool _isAllowDefault;
        private double _originalVal;

        private void HandleKeyPress(object sender, KeyPressEventArgs e) 
        {
            e.KeyChar.ToString().ToLower( CultureInfo.InvariantCulture );
            bool isHaveDecPt = Text.Contains(".");
            bool isHaveMinus = Text.Contains("-");

            // A minus is accepted only with the caret at position 0 and no minus already present,
            // and a decimal point only if the text has none; control characters such as backspace
            // always pass.
            bool isOk = char.IsControl( e.KeyChar ) || char.IsDigit( e.KeyChar ) ||
                        (e.KeyChar == '-' && this.SelectionStart == 0 && !isHaveMinus) || 
                        e.KeyChar == '.' && !isHaveDecPt;
            if (!isOk)
            {
                e.Handled = true;
            }
        }

        private void HandleKeyUp(object sender, KeyEventArgs e) 
        {
            if (AshUtil.StrEqualsCaseIgnore(Text, "0x"))
            {
                return;
            }

            // These partial entries are left exactly as typed so the user can go on entering a
            // number.
            if (this.Text == "-" || this.Text == "." || this.Text == "" )
            {
                return;
            }
            double val;
            PASSFAIL convertok = AshUtil.GetDouble(Text, out val);
            double clampedval = AshUtil.MinMaxDouble(_minVal, val, _maxVal);
            // For example, with range 0 to 100, typing "150" replaces the text with "100" on the
            // key-up of the final 0 and shows the range message.
            if (convertok != PASSFAIL.PASS || clampedval != val) 
            {
                Text = clampedval.ToString();
                MessageBox.Show( string.Format( "The number must be in the range of {0} to {1}", _minVal, _maxVal ), "Out of Valid Range" ); 
            } 
        }
        
		protected override bool ProcessCmdKey( ref Message msg, Keys keyData)
        {
			// Copy and Paste are called directly and true is returned, so the keystroke is
			// consumed here and the base chain never sees it.
			if (AshUtil.IsCopyKeys(keyData)) // this is needed to allow the user to copy a url from the return-of-link summary
			{
				Copy();
				return true;
			}
			if (AshUtil.IsPasteKeys(keyData)) // this is needed to allow the user to paste into the search text box (and other test boxes)
			{
				Paste();
				return true;
			}
			
            return base.ProcessCmdKey( ref msg, keyData);
        }
    }
}

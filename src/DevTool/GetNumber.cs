/*
 * A modal dialog that reads one integer typed in decimal or hex and clamps it between the given
 * limits, comparing signed or unsigned as asked. The constructor stores the limits, the style and
 * the caller's MRU list. OverrideStartValue then shows the first MRU value and fills the
 * drop-down. Each keystroke is filtered by HandleTextBoxKeyPress, then reparsed by
 * HandleNumberEditTextChanged, which flips the hex/decimal buttons, clamps the value and enables
 * OK. On an OK close, Get reads the text again and the value moves to the front of the same List
 * object the caller passed in, so the caller sees the new order.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;

namespace DevTool
{
	public class GetNumber : TopDialog
	{
		private int  _min;
		private int  _max;
        private Signage _signage;
        private const int MAX_MRU_VALUES = 20;
        private Usage _usage;
        private List<int> _mruList;
        private InitialSelectAll _initialSelectAll;
		/// <summary>
		/// Debug counter bumped and reported through MainForm.ExplainDbg each time the number style
		/// is toggled.
		/// </summary>
		public int _dbgCnt = 0;
        /// <summary>
        /// Static, so every GetNumber instance shares one saved location; it is handed out through
        /// GetSavedLocatonAndSize.
        /// </summary>
        private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.No);

        private enum At
        {
            Front,
            End,
        }

		public enum Usage
		{
			MemWinAddress = 0,
			GotoLineNum = 1,
			CircuitWinVal = 2,
			StepAssemblyCount = 3,
			StepAngleTeethCount = 4,
			NumUsage = 5,
		}

        public enum InitialSelectAll
        {
            Yes,
            No,
        }

		public enum Signage
		{
			Unsigned = 0,
			Signed = 1,
		}
		
		public enum NumStyle
		{
			PreferDec = 0,
			PreferHex = 1,
		}

		#region controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Label explainLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton hexBtn;
        private System.Windows.Forms.RadioButton decimalBtn;
        private System.Windows.Forms.ComboBox numberEdit;
		#endregion

		/// <summary>
		/// mruList is stored by reference, not copied, so AddValueToList edits the caller's list in
		/// place.
		/// </summary>
		public GetNumber(string title, string explanation, List<int> mruList, int min, int max, Signage signage, NumStyle numStyle, InitialSelectAll initialSelectAll, Usage usage)
		{
			InitializeComponent();

			_mruList = mruList;
			_min = min;
			_max = max;
			_signage = signage;
			_initialSelectAll = initialSelectAll;
			_usage = usage;

			decimalBtn.Checked = (numStyle == NumStyle.PreferDec);
			hexBtn.Checked = (numStyle == NumStyle.PreferHex);

			// Each limit is clamped by the range itself; if either one changes, the check below
			// reports it through Gasket.Bug.
			_min = BoundMinMaxPerSignage(_min);
			_max = BoundMinMaxPerSignage(_max);

			if (min != _min || _max != max)
			{
				Gasket.Bug("GetNumber, min > max detected");
			}
			else if (mruList.Count <= 0)
			{
				Gasket.Bug("GetNumber, MRU List empty?  (should at least contain the default)");
			}

			SetInitialLocation();

			this.Text = title;
			this.explainLabel.Text = explanation;

			// An empty list falls back to 0, which OverrideStartValue then clamps into range.
			int firstMruVal = (mruList.Count > 0) ? mruList[0] : 0;
			OverrideStartValue(firstMruVal);
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		#region  events

		/// <summary>
		/// Clamps startVal, shows it, moves it to the front of the MRU list and rebuilds the
		/// drop-down from that list in the current style.
		/// </summary>
		public void OverrideStartValue(int startVal)
		{
            int val = BoundMinMaxPerSignage(startVal);
			SetVal(val, GetNumStyle());
			// This runs before the rebuild so the start value becomes the first drop-down item.
			AddValueToList(val, At.Front);

			// Update the drop down combo box.
			numberEdit.Items.Clear();
			foreach( int listVal in GetMruList())
			{
                // Out-of-range entries stay in the MRU list and are only hidden. Example: min 0,
                // max 100, list {5, 300} shows only "5".
                if (BoundMinMaxPerSignage(listVal) == listVal)
                {
                    string listValStr = CreateValString(listVal, GetNumStyle());
                    numberEdit.Items.Add(listValStr);
                }
			}

			if( _initialSelectAll == InitialSelectAll.Yes )
			{
				numberEdit.SelectAll();
			}
		}

		public NumStyle GetNumStyle()
		{
			NumStyle numStyle = decimalBtn.Checked ? NumStyle.PreferDec : NumStyle.PreferHex;
			return numStyle;
		}

		private List<int> GetMruList()
		{
			return _mruList;
		}

		private void SetVal(int val, NumStyle numStyle)
		{
			numberEdit.Text = CreateValString(val, numStyle);
			// Puts the caret after the last character with nothing selected.
			numberEdit.Select(numberEdit.Text.Length, 0);
		}

        /// <summary>
        /// Unsigned reinterprets the bits through the uint cast. For -1, unsigned decimal gives
        /// "4294967295", signed decimal gives "-1", and both hex forms give "0xFFFFFFFF".
        /// </summary>
        private string CreateValString(int signedVal, NumStyle numStyle)
        {
            string numStr = "";
            uint val = (uint)signedVal;

            if (numStyle == NumStyle.PreferDec && _signage == Signage.Signed)      numStr = signedVal.ToString();
            else if (numStyle == NumStyle.PreferHex && _signage == Signage.Signed) numStr = "0x" + signedVal.ToString("X");
            else if (numStyle == NumStyle.PreferDec && _signage == Signage.Unsigned) numStr = val.ToString();
            else if (numStyle == NumStyle.PreferHex && _signage == Signage.Unsigned) numStr = "0x" + val.ToString("X");
            else Gasket.Bug("Invalid number style, GetNumber::GetNumber();");

            return numStr;
        }

		public int Get()
		{
			NumStyle numStyle = GetNumStyle();
			int val = GetVal(numStyle);

			return val;
		}

		/// <summary>
		/// Any parse failure, such as empty text, a lone "-" or more than 8 hex digits, yields 0. A
		/// hex string such as "FFFFFFFF" parses to -1.
		/// </summary>
		private int GetVal(NumStyle numStyle)
		{
			try
			{
				if (numStyle == NumStyle.PreferDec)
				{
					int decVal = int.Parse(numberEdit.Text, NumberStyles.Integer );
					return decVal;
				}
				else
				{
					string hexValStr = numberEdit.Text;

					if( hexValStr.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
					{
						hexValStr = hexValStr.Substring(2); // strip of leading 0x or 0X
					}
			
					int hexVal = int.Parse(hexValStr, NumberStyles.HexNumber);
					return hexVal;
				}
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// KeyDown handler. Down opens the list; if item 0 equals the text, index 1 is preselected
		/// so the first step lands on a different value. Handled stops the combo box from also
		/// acting on the key.
		/// </summary>
		private void HandleNumberEditKeyPress(object sender, KeyEventArgs e)
		{
			if( e.KeyData == Keys.Down )
			{
				if(numberEdit.DroppedDown == false )
				{
					numberEdit.DroppedDown = true;

					// Avoid selecting index[0] if it coincidently matches the edit control's selection text when dropping down the list.
					if( numberEdit.Items.Count >= 2 && numberEdit.Items[0].ToString() == numberEdit.Text )
					{
						numberEdit.SelectedIndex = 1;
					}

					e.Handled = true;
				}
			}
			else if( e.KeyData == Keys.Return ) // Enter was pressed
			{
				// Enter with the list open clicks OK, whose DialogResult is OK, so the dialog
				// closes with OK.
				if( numberEdit.DroppedDown )
				{
					// dirty hack.
					okBtn.PerformClick();
				}
			}
		}

		/// <summary>
		/// Per-key filter. Control characters (Backspace, Ctrl shortcuts), any letter and digits
		/// pass, and "-" passes only in decimal mode. Pasted or non-hex text is caught later by
		/// HandleNumberEditTextChanged.
		/// </summary>
		private void HandleTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			//// supported formats.
			//   -dddddd
			//   0xhhhhhh
			//   0Xhhhhhh
			//   hhhhhh

			bool keyValid;

			if( char.ToLower(e.KeyChar, CultureInfo.InvariantCulture) == '-' && decimalBtn.Checked == true )
			{
				keyValid = true;
			}
			else if( char.IsControl(e.KeyChar) || char.IsLetter(e.KeyChar) || char.IsDigit(e.KeyChar) )
			{
				keyValid = true;
			}
			else if( char.ToUpper(e.KeyChar, CultureInfo.InvariantCulture) == 'X' )
			{
				// if( numberEdit.Text == "0" ), then if user pushes 'x', its 0x.
				if( numberEdit.Text == "0" )
				{
					keyValid = true;
				}
				else
				{
					keyValid = false;
				}
			}
			else
			{
				keyValid = false;
			}

			if( !keyValid )
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// This is the main validator, and setting numberEdit.Text inside it raises TextChanged
		/// again, so several branches finish their work on that nested call.
		/// </summary>
		private void HandleNumberEditTextChanged(object sender, EventArgs e)
		{
			PASSFAIL passFail = PASSFAIL.FAIL;

			int val = 0;

			string str = numberEdit.Text;

			if( str == "" )
			{
				okBtn.Enabled = false;
				return;
			}

			// A bare "0x" switches to hex but keeps OK disabled until a digit follows.
			if( AshUtil.StrEqualsCaseIgnore("0x", str ) )
			{
				hexBtn.Checked = true;
				okBtn.Enabled = false;
				return;
			}

			NumStyle numStyle = GetNumStyle();

			// Either "0x" plus hex digits, or an optional minus plus hex digits. Because of
			// IgnoreCase, "0X" also fills the hex group.
			string pattern = @"(0x(?<hex>[0-9a-fA-F]*)|(?<dec>[-]?[0-9a-fA-F]+))";

			Regex re = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

			MatchCollection mc = re.Matches(str);

			if(mc.Count >= 1)
			{
				Match m = mc[0];

				// The first match must cover the whole text. For example, "12g" matches only "12",
				// so the text is trimmed to "12" and validated again.
				if( m.Length == str.Length )
				{
					Group hexGroup = m.Groups["hex"];
					Group decGroup = m.Groups["dec"];

					if( hexGroup.Success == true )
					{
						hexBtn.Checked = true;
						// Example: "0x1F" gives hex group "1F", so val is 31 and the hex button is
						// checked.
						val = int.Parse(hexGroup.ToString(), NumberStyles.HexNumber);
						passFail = PASSFAIL.PASS;
					}
					else if( decGroup.Success == true )
					{
						bool hasLeadingMinus = AshUtil.IsLeadingMinus(str);
						
						if( str.IndexOfAny("abcdefABCDEF".ToCharArray()) != -1 )
						{
							// hex chars are present
							string hexDigits = decGroup.ToString();

							if( hasLeadingMinus )
							{
								hexDigits = hexDigits.Substring(1);
							}

							val = int.Parse(hexDigits, NumberStyles.HexNumber);

							// transform to "0x", leave value text
							int selectionStart = numberEdit.SelectionStart;

							// Example: "1f" becomes "0x1f", which the nested call reparses through
							// the hex branch. The caret moves 2 to the right so it stays after the
							// same digit.
							string txt = "0x" + numberEdit.Text;

							numberEdit.Text = txt;
							numberEdit.Select(selectionStart+2, 0);
	
							hexBtn.Checked = true;
						}
						else
						{
							val = int.Parse(decGroup.ToString());

							// Preserve leading minus sign entry.
							if( hasLeadingMinus )
							{
								// Typing a minus switches to decimal. DecimalBtn_CheckedChanged
								// then skips the conversion because of the leading minus.
								decimalBtn.Checked = true;
							}
						}
						passFail = PASSFAIL.PASS;
					}
				}
				else
				{
					// partial match: trim to the matched text, move to the end and exit
					numberEdit.Text = m.Value;
					numberEdit.Select(numberEdit.Text.Length, 0);
					return;
				}
			}
			else
			{
				// No match: clear the text, unless it is a lone "-" typed while hex is off.
				if( numberEdit.Text != "-" || hexBtn.Checked )
				{
					numberEdit.Text = "";
				}
			}

			// When parsing failed, val is still 0, so a range that excludes 0 replaces the text
			// with the nearest bound.
			int boundedValue = BoundMinMaxPerSignage(val);

			if( val != boundedValue )
			{
				// An out-of-range value is rewritten to the bound, using the style read before any
				// button flip. Example: max 100 with "150" typed gives "100". The nested call then
				// enables OK.
				SetVal(boundedValue, numStyle);
			}
			else
			{
				okBtn.Enabled = (passFail == PASSFAIL.PASS);
			}
		}

        private int BoundMinMaxPerSignage(int val)
        {
            int boundedVal;
            // Unsigned compares as uint. For example, with max -1 (0xFFFFFFFF), a value of -5
            // (0xFFFFFFFB) lies inside the range.
            if (_signage == Signage.Signed) boundedVal = AshUtil.MinMaxInt(_min, val, _max);
            else boundedVal = (int)AshUtil.MinMaxUint((uint)_min, (uint)val, (uint)_max);

            return boundedVal;
        }

		private bool IsLeading_0X()
		{
			return numberEdit.Text.IndexOf("0x", 0) == 0;
		}

		/// <summary>
		/// Runs after the radio state has changed, so GetNumStyle already returns the new style
		/// while the text is still in the old one. The text is parsed in the opposite style and
		/// rewritten in the current one. Example: decimal "255" with hex clicked gives "0xFF".
		/// </summary>
		private void DecimalBtn_CheckedChanged(object sender, EventArgs e)
		{
			NumStyle prevNumStyle = GetNumStyle();

			// These guards skip the conversion when HandleNumberEditTextChanged itself flipped the
			// button after the user typed "0x" or "-".
			if (prevNumStyle == NumStyle.PreferHex && IsLeading_0X())
			{
				return;
			}

			if (prevNumStyle == NumStyle.PreferDec && AshUtil.IsLeadingMinus(numberEdit.Text))
			{
				return;
			}

			NumStyle newNumStyle = (prevNumStyle == NumStyle.PreferHex) ? NumStyle.PreferDec : NumStyle.PreferHex;

			int val = GetVal(newNumStyle);
			SetVal(val, prevNumStyle);

			MainForm.ExplainDbg("Count=" + _dbgCnt++.ToString());
			numberEdit.Focus();
			numberEdit.Select(numberEdit.Text.Length, 0);
		}

		/// <summary>
		/// Removes any earlier copy first, so each value appears only once. Front means most
		/// recent.
		/// </summary>
		private void AddValueToList( int val, At at )
		{
			List<int> mruList = GetMruList();

			int indexOfMatch = mruList.IndexOf(val);

			if( indexOfMatch >= 0 )
			{
				mruList.RemoveAt(indexOfMatch);
			}

			switch(at)
			{
				case At.Front:
					mruList.Insert(0, val);
					break;

				case At.End:
					// use this when resetting default values for a menu item, and you want default ones at the end.
					mruList.Add(val);
					break;
			}
		}

		private void GetNumber_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only an OK close records the value; it becomes the caller's first MRU entry for the
			// next dialog.
			if( this.DialogResult == DialogResult.OK )
			{
				int val = Get();
				AddValueToList( val, At.Front );
			}
		}
		#endregion

		#region AutoGeneratedCode

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.explainLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.hexBtn = new System.Windows.Forms.RadioButton();
			this.decimalBtn = new System.Windows.Forms.RadioButton();
			this.numberEdit = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(36, 76);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(150, 76);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// explainLabel
			// 
			this.explainLabel.AutoSize = true;
			this.explainLabel.Location = new System.Drawing.Point(33, 9);
			this.explainLabel.Name = "explainLabel";
			this.explainLabel.Size = new System.Drawing.Size(62, 13);
			this.explainLabel.TabIndex = 3;
			this.explainLabel.Text = "Explanation";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.hexBtn);
			this.groupBox1.Controls.Add(this.decimalBtn);
			this.groupBox1.Location = new System.Drawing.Point(253, 29);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(97, 70);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Number Style";
			// 
			// hexBtn
			// 
			this.hexBtn.AutoSize = true;
			this.hexBtn.Location = new System.Drawing.Point(16, 43);
			this.hexBtn.Name = "hexBtn";
			this.hexBtn.Size = new System.Drawing.Size(42, 17);
			this.hexBtn.TabIndex = 6;
			this.hexBtn.TabStop = true;
			this.hexBtn.Text = "hex";
			this.hexBtn.UseVisualStyleBackColor = true;
			// 
			// decimalBtn
			// 
			this.decimalBtn.AutoSize = true;
			this.decimalBtn.Location = new System.Drawing.Point(16, 20);
			this.decimalBtn.Name = "decimalBtn";
			this.decimalBtn.Size = new System.Drawing.Size(61, 17);
			this.decimalBtn.TabIndex = 5;
			this.decimalBtn.TabStop = true;
			this.decimalBtn.Text = "decimal";
			this.decimalBtn.UseVisualStyleBackColor = true;
			this.decimalBtn.CheckedChanged += new System.EventHandler(this.DecimalBtn_CheckedChanged);
			// 
			// numberEdit
			// 
			this.numberEdit.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.numberEdit.FormattingEnabled = true;
			this.numberEdit.Location = new System.Drawing.Point(36, 29);
			this.numberEdit.MaxDropDownItems = 20;
			this.numberEdit.Name = "numberEdit";
			this.numberEdit.Size = new System.Drawing.Size(189, 26);
			this.numberEdit.TabIndex = 0;
			this.numberEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.HandleTextBoxKeyPress);
			this.numberEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HandleNumberEditKeyPress);
			this.numberEdit.TextChanged += new System.EventHandler(this.HandleNumberEditTextChanged);
			// 
			// GetNumber
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(379, 108);
			this.Controls.Add(this.numberEdit);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.explainLabel);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetNumber";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "GetNumber";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GetNumber_FormClosing);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}

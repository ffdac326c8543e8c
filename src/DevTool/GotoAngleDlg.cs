/*
 * Run -> Goto Angle: asks for an absolute angle (reset, then run to it) or a delta angle (run that
 * far from now) as cycles, degrees and hundredths of a degree. The fields show RunMgr's remembered
 * absolute or delta angle, whichever is chosen, and switch when the choice changes. OK is refused
 * while a field is not a whole number or is out of range (cycles 0 or more, degrees 0 to 359,
 * hundredths 0 to 99, the bounds SettingAngle keeps). RetrieveValues then writes the accepted
 * values into the caller's setting.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DevTool
{
	public class GotoAngleDlg : TopDialog
	{
		/// <summary>
		/// ParseField uses these bounds, and the field labels show the same ranges.
		/// </summary>
		public const int MAX_DEGREES = 359;
		public const int MAX_HUNDREDTHS = 99;

		/// <summary>
		/// Shared by all instances; only the location is kept, since the form has a fixed border.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.No);

		/// <summary>
		/// The values accepted by OK.
		/// </summary>
		private int _cycles;
		private int _degrees;
		private int _hundredths;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gotoGroup;
		private System.Windows.Forms.RadioButton absRadioButton;
		private System.Windows.Forms.RadioButton deltaRadioButton;
		private System.Windows.Forms.GroupBox angleGroup;
		private System.Windows.Forms.Label cyclesLabel;
		private System.Windows.Forms.TextBox cyclesTextBox;
		private System.Windows.Forms.Label degreesLabel;
		private System.Windows.Forms.TextBox degreesTextBox;
		private System.Windows.Forms.Label hundredthsLabel;
		private System.Windows.Forms.TextBox hundredthsTextBox;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		public GotoAngleDlg(bool isGotoAbsAngle)
		{
			InitializeComponent();

			SetInitialLocation();

			// Both buttons are set here, before the handler is hooked, so this setup fills the
			// fields once through ShowSetting rather than again through the event.
			absRadioButton.Checked = isGotoAbsAngle;
			deltaRadioButton.Checked = !isGotoAbsAngle;
			ShowSetting();

			// Only the absolute button is hooked. Both buttons sit in one group box, so switching
			// the choice changes the absolute button's Checked either way, and hooking both would
			// fill the fields twice.
			absRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		/// <summary>
		/// Read by the caller after the dialog closes to learn which kind of goto was chosen.
		/// </summary>
		public bool GotoAbsAngle
		{
			get { return absRadioButton.Checked; }
		}

		/// <summary>
		/// Holds the values parsed by a successful OK; before that the three fields are still 0.
		/// The caller picks which setting receives them.
		/// </summary>
		public void RetrieveValues(SettingAngle settingAngle)
		{
			settingAngle.Cycles = _cycles;
			settingAngle.Degrees = _degrees;
			settingAngle.Hundredths = _hundredths;
		}

		/// <summary>
		/// PASS when all three texts are whole numbers in range; otherwise FAIL with the reason to
		/// show.
		/// </summary>
		public static PASSFAIL ParseAngle(string cyclesText, string degreesText, string hundredthsText,
			out int cycles, out int degrees, out int hundredths, out string reason)
		{
			// Set first because || stops at the first failure, which can skip the later ParseField
			// calls, and every out value must be assigned on each path.
			degrees = hundredths = 0;
			// Fields are checked in order, so only the first bad field's reason comes back; for
			// example, bad text in both cycles and degrees reports Cycles.
			if (ParseField(cyclesText, "Cycles", int.MaxValue, out cycles, out reason) != PASSFAIL.PASS ||
				ParseField(degreesText, "Degrees", MAX_DEGREES, out degrees, out reason) != PASSFAIL.PASS ||
				ParseField(hundredthsText, "Hundredths", MAX_HUNDREDTHS, out hundredths, out reason) != PASSFAIL.PASS)
			{
				return PASSFAIL.FAIL;
			}
			return PASSFAIL.PASS;
		}

		private static PASSFAIL ParseField(string text, string fieldName, int max, out int val, out string reason)
		{
			reason = "";
			// NumberStyles.Integer allows surrounding spaces and a sign. "3.5" and values beyond
			// int fail here, while "-5" parses and then fails the range test below.
			if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out val))
			{
				reason = fieldName + ": '" + text + "' is not a whole number";
				return PASSFAIL.FAIL;
			}
			if (val < 0 || val > max)
			{
				// For example, degrees "360" gives "Degrees must be in the range of 0 to 359".
				reason = fieldName + " must be in the range of 0 to " + max.ToString(CultureInfo.CurrentCulture);
				return PASSFAIL.FAIL;
			}
			return PASSFAIL.PASS;
		}

		/// <summary>
		/// Fills the fields from RunMgr's setting for the chosen kind of goto.
		/// </summary>
		private void ShowSetting()
		{
			// RunMgr's settings are only read here, so switching the choice throws away any text
			// already typed.
			SettingAngle settingAngle = absRadioButton.Checked ? RunMgr._gotoAbsAngle : RunMgr._gotoDeltaAngle;
			cyclesTextBox.Text = settingAngle.Cycles.ToString(CultureInfo.CurrentCulture);
			degreesTextBox.Text = settingAngle.Degrees.ToString(CultureInfo.CurrentCulture);
			hundredthsTextBox.Text = settingAngle.Hundredths.ToString(CultureInfo.CurrentCulture);
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			ShowSetting();
		}

		private void OkBtn_Click(object sender, EventArgs e)
		{
			string reason;
			if (ParseAngle(cyclesTextBox.Text, degreesTextBox.Text, hundredthsTextBox.Text,
				out _cycles, out _degrees, out _hundredths, out reason) != PASSFAIL.PASS)
			{
				MessageBox.Show(reason, "Goto Angle");
				// None keeps the modal dialog open so the user can correct the field.
				DialogResult = DialogResult.None;
				return;
			}
			// okBtn has no DialogResult of its own, so this assignment is what closes the dialog
			// with OK.
			DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.gotoGroup = new System.Windows.Forms.GroupBox();
			this.absRadioButton = new System.Windows.Forms.RadioButton();
			this.deltaRadioButton = new System.Windows.Forms.RadioButton();
			this.angleGroup = new System.Windows.Forms.GroupBox();
			this.cyclesLabel = new System.Windows.Forms.Label();
			this.cyclesTextBox = new System.Windows.Forms.TextBox();
			this.degreesLabel = new System.Windows.Forms.Label();
			this.degreesTextBox = new System.Windows.Forms.TextBox();
			this.hundredthsLabel = new System.Windows.Forms.Label();
			this.hundredthsTextBox = new System.Windows.Forms.TextBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.gotoGroup.SuspendLayout();
			this.angleGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// gotoGroup
			// 
			this.gotoGroup.Controls.Add(this.absRadioButton);
			this.gotoGroup.Controls.Add(this.deltaRadioButton);
			this.gotoGroup.Location = new System.Drawing.Point(12, 12);
			this.gotoGroup.Name = "gotoGroup";
			this.gotoGroup.Size = new System.Drawing.Size(336, 48);
			this.gotoGroup.TabIndex = 0;
			this.gotoGroup.TabStop = false;
			this.gotoGroup.Text = "Goto";
			// 
			// absRadioButton
			// 
			this.absRadioButton.AutoSize = true;
			this.absRadioButton.Location = new System.Drawing.Point(12, 20);
			this.absRadioButton.Name = "absRadioButton";
			this.absRadioButton.Size = new System.Drawing.Size(130, 17);
			this.absRadioButton.TabIndex = 0;
			this.absRadioButton.Text = "&Absolute angle (reset)";
			this.absRadioButton.UseVisualStyleBackColor = true;
			// 
			// deltaRadioButton
			// 
			this.deltaRadioButton.AutoSize = true;
			this.deltaRadioButton.Location = new System.Drawing.Point(176, 20);
			this.deltaRadioButton.Name = "deltaRadioButton";
			this.deltaRadioButton.Size = new System.Drawing.Size(124, 17);
			this.deltaRadioButton.TabIndex = 1;
			this.deltaRadioButton.Text = "&Delta angle (from now)";
			this.deltaRadioButton.UseVisualStyleBackColor = true;
			// 
			// angleGroup
			// 
			this.angleGroup.Controls.Add(this.cyclesLabel);
			this.angleGroup.Controls.Add(this.cyclesTextBox);
			this.angleGroup.Controls.Add(this.degreesLabel);
			this.angleGroup.Controls.Add(this.degreesTextBox);
			this.angleGroup.Controls.Add(this.hundredthsLabel);
			this.angleGroup.Controls.Add(this.hundredthsTextBox);
			this.angleGroup.Location = new System.Drawing.Point(12, 66);
			this.angleGroup.Name = "angleGroup";
			this.angleGroup.Size = new System.Drawing.Size(336, 66);
			this.angleGroup.TabIndex = 1;
			this.angleGroup.TabStop = false;
			this.angleGroup.Text = "Angle";
			// 
			// cyclesLabel
			// 
			this.cyclesLabel.AutoSize = true;
			this.cyclesLabel.Location = new System.Drawing.Point(12, 18);
			this.cyclesLabel.Name = "cyclesLabel";
			this.cyclesLabel.Size = new System.Drawing.Size(38, 13);
			this.cyclesLabel.TabIndex = 0;
			this.cyclesLabel.Text = "Cycles";
			// 
			// cyclesTextBox
			// 
			this.cyclesTextBox.Location = new System.Drawing.Point(12, 34);
			this.cyclesTextBox.Name = "cyclesTextBox";
			this.cyclesTextBox.Size = new System.Drawing.Size(96, 20);
			this.cyclesTextBox.TabIndex = 1;
			this.cyclesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// degreesLabel
			// 
			this.degreesLabel.AutoSize = true;
			this.degreesLabel.Location = new System.Drawing.Point(120, 18);
			this.degreesLabel.Name = "degreesLabel";
			this.degreesLabel.Size = new System.Drawing.Size(79, 13);
			this.degreesLabel.TabIndex = 2;
			this.degreesLabel.Text = "Degrees (0-359)";
			// 
			// degreesTextBox
			// 
			this.degreesTextBox.Location = new System.Drawing.Point(120, 34);
			this.degreesTextBox.Name = "degreesTextBox";
			this.degreesTextBox.Size = new System.Drawing.Size(96, 20);
			this.degreesTextBox.TabIndex = 3;
			this.degreesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// hundredthsLabel
			// 
			this.hundredthsLabel.AutoSize = true;
			this.hundredthsLabel.Location = new System.Drawing.Point(228, 18);
			this.hundredthsLabel.Name = "hundredthsLabel";
			this.hundredthsLabel.Size = new System.Drawing.Size(90, 13);
			this.hundredthsLabel.TabIndex = 4;
			this.hundredthsLabel.Text = "Hundredths (0-99)";
			// 
			// hundredthsTextBox
			// 
			this.hundredthsTextBox.Location = new System.Drawing.Point(228, 34);
			this.hundredthsTextBox.Name = "hundredthsTextBox";
			this.hundredthsTextBox.Size = new System.Drawing.Size(96, 20);
			this.hundredthsTextBox.TabIndex = 5;
			this.hundredthsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(192, 142);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(273, 142);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// GotoAngleDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(360, 177);
			this.Controls.Add(this.gotoGroup);
			this.Controls.Add(this.angleGroup);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GotoAngleDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Goto Angle";
			this.gotoGroup.ResumeLayout(false);
			this.gotoGroup.PerformLayout();
			this.angleGroup.ResumeLayout(false);
			this.angleGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

/*
 * Run -> Goto Time: asks for an absolute time (reset, then run to it) or a delta time (run for
 * that long from now), both in microseconds. Both times and the choice are kept in static fields,
 * so each opening shows the last accepted values; MainForm creates one instance at start-up for
 * that reason. OK is refused while the chosen time is not a number or lies outside 0 to
 * MAX_TIME_US. After OK, RetrieveTime writes the chosen time into the caller's U96; a dialog that
 * was not accepted (the fast goto, which never shows it) gives the remembered delta time.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace DevTool
{
	public class GotoTimeDlg : TopDialog
	{
		/// <summary>
		/// Upper bound of both times: 1e12 microseconds, about eleven and a half days of simulated
		/// time.
		/// </summary>
		public const double MAX_TIME_US = 1.0e12;

		private const double FEMTOSECONDS_PER_MICROSECOND = 1.0e9;

		/// <summary>
		/// Remembered between openings; the start values match the ones RunMgr starts with.
		/// </summary>
		private static bool _isGotoAbsTime = false;
		private static double _absTimeUs = 2250;
		private static double _deltaTimeUs = 10;

		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.No);

		/// <summary>
		/// Set once OK has passed validation.
		/// </summary>
		private bool _isAccepted;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox gotoGroup;
		private System.Windows.Forms.RadioButton absRadioButton;
		private System.Windows.Forms.RadioButton deltaRadioButton;
		private System.Windows.Forms.TextBox absTimeTextBox;
		private System.Windows.Forms.TextBox deltaTimeTextBox;
		private System.Windows.Forms.Label absUnitsLabel;
		private System.Windows.Forms.Label deltaUnitsLabel;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		public GotoTimeDlg()
		{
			InitializeComponent();

			SetInitialLocation();

			absTimeTextBox.Text = _absTimeUs.ToString(CultureInfo.CurrentCulture);
			deltaTimeTextBox.Text = _deltaTimeUs.ToString(CultureInfo.CurrentCulture);
			absRadioButton.Checked = _isGotoAbsTime;
			deltaRadioButton.Checked = !_isGotoAbsTime;
			EnableTimeBoxes();
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		/// <summary>
		/// The choice made by the last accepted dialog.
		/// </summary>
		public bool IsGotoAbsTime
		{
			get { return _isGotoAbsTime; }
		}

		/// <summary>
		/// Writes the accepted time, or the remembered delta time when this dialog was not
		/// accepted, into time.
		/// </summary>
		public void RetrieveTime(BrateRen.U96 time)
		{
			double timeUs = (_isAccepted && _isGotoAbsTime) ? _absTimeUs : _deltaTimeUs;
			time.WriteFemtoSeconds(timeUs * FEMTOSECONDS_PER_MICROSECOND);
		}

		/// <summary>
		/// PASS when text is a number of microseconds from 0 to MAX_TIME_US; otherwise FAIL with the
		/// reason to show.
		/// </summary>
		public static PASSFAIL ParseTime(string text, out double timeUs, out string reason)
		{
			reason = "";
			if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out timeUs) ||
				double.IsNaN(timeUs) || double.IsInfinity(timeUs))
			{
				reason = "'" + text + "' is not a number of microseconds";
				return PASSFAIL.FAIL;
			}

			if (timeUs < 0 || timeUs > MAX_TIME_US)
			{
				reason = "The time must be in the range of 0 to " + MAX_TIME_US.ToString(CultureInfo.CurrentCulture) + " microseconds";
				return PASSFAIL.FAIL;
			}

			return PASSFAIL.PASS;
		}

		private void EnableTimeBoxes()
		{
			absTimeTextBox.Enabled = absRadioButton.Checked;
			deltaTimeTextBox.Enabled = deltaRadioButton.Checked;
		}

		private void RadioButton_CheckedChanged(object sender, EventArgs e)
		{
			EnableTimeBoxes();
		}

		/// <summary>
		/// Only the chosen time is checked and kept; the other one keeps its remembered value.
		/// </summary>
		private void OkBtn_Click(object sender, EventArgs e)
		{
			bool isAbs = absRadioButton.Checked;
			TextBox timeTextBox = isAbs ? absTimeTextBox : deltaTimeTextBox;

			double timeUs;
			string reason;
			if (ParseTime(timeTextBox.Text, out timeUs, out reason) != PASSFAIL.PASS)
			{
				MessageBox.Show(reason, "Goto Time");
				timeTextBox.Focus();
				timeTextBox.SelectAll();
				DialogResult = DialogResult.None;
				return;
			}

			_isGotoAbsTime = isAbs;
			if (isAbs)
			{
				_absTimeUs = timeUs;
			}
			else
			{
				_deltaTimeUs = timeUs;
			}
			_isAccepted = true;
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
			this.absTimeTextBox = new System.Windows.Forms.TextBox();
			this.deltaTimeTextBox = new System.Windows.Forms.TextBox();
			this.absUnitsLabel = new System.Windows.Forms.Label();
			this.deltaUnitsLabel = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.gotoGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// gotoGroup
			// 
			this.gotoGroup.Controls.Add(this.absRadioButton);
			this.gotoGroup.Controls.Add(this.absTimeTextBox);
			this.gotoGroup.Controls.Add(this.absUnitsLabel);
			this.gotoGroup.Controls.Add(this.deltaRadioButton);
			this.gotoGroup.Controls.Add(this.deltaTimeTextBox);
			this.gotoGroup.Controls.Add(this.deltaUnitsLabel);
			this.gotoGroup.Location = new System.Drawing.Point(12, 12);
			this.gotoGroup.Name = "gotoGroup";
			this.gotoGroup.Size = new System.Drawing.Size(360, 82);
			this.gotoGroup.TabIndex = 0;
			this.gotoGroup.TabStop = false;
			this.gotoGroup.Text = "Goto";
			// 
			// absRadioButton
			// 
			this.absRadioButton.AutoSize = true;
			this.absRadioButton.Location = new System.Drawing.Point(12, 22);
			this.absRadioButton.Name = "absRadioButton";
			this.absRadioButton.Size = new System.Drawing.Size(126, 17);
			this.absRadioButton.TabIndex = 0;
			this.absRadioButton.Text = "&Absolute time (reset)";
			this.absRadioButton.UseVisualStyleBackColor = true;
			this.absRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// absTimeTextBox
			// 
			this.absTimeTextBox.Location = new System.Drawing.Point(176, 20);
			this.absTimeTextBox.Name = "absTimeTextBox";
			this.absTimeTextBox.Size = new System.Drawing.Size(130, 20);
			this.absTimeTextBox.TabIndex = 1;
			this.absTimeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// absUnitsLabel
			// 
			this.absUnitsLabel.AutoSize = true;
			this.absUnitsLabel.Location = new System.Drawing.Point(312, 23);
			this.absUnitsLabel.Name = "absUnitsLabel";
			this.absUnitsLabel.Size = new System.Drawing.Size(18, 13);
			this.absUnitsLabel.TabIndex = 2;
			this.absUnitsLabel.Text = "us";
			// 
			// deltaRadioButton
			// 
			this.deltaRadioButton.AutoSize = true;
			this.deltaRadioButton.Location = new System.Drawing.Point(12, 50);
			this.deltaRadioButton.Name = "deltaRadioButton";
			this.deltaRadioButton.Size = new System.Drawing.Size(120, 17);
			this.deltaRadioButton.TabIndex = 3;
			this.deltaRadioButton.Text = "&Delta time (from now)";
			this.deltaRadioButton.UseVisualStyleBackColor = true;
			this.deltaRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// deltaTimeTextBox
			// 
			this.deltaTimeTextBox.Location = new System.Drawing.Point(176, 48);
			this.deltaTimeTextBox.Name = "deltaTimeTextBox";
			this.deltaTimeTextBox.Size = new System.Drawing.Size(130, 20);
			this.deltaTimeTextBox.TabIndex = 4;
			this.deltaTimeTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// deltaUnitsLabel
			// 
			this.deltaUnitsLabel.AutoSize = true;
			this.deltaUnitsLabel.Location = new System.Drawing.Point(312, 51);
			this.deltaUnitsLabel.Name = "deltaUnitsLabel";
			this.deltaUnitsLabel.Size = new System.Drawing.Size(18, 13);
			this.deltaUnitsLabel.TabIndex = 5;
			this.deltaUnitsLabel.Text = "us";
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(216, 104);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(297, 104);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// GotoTimeDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(384, 139);
			this.Controls.Add(this.gotoGroup);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GotoTimeDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Goto Time";
			this.gotoGroup.ResumeLayout(false);
			this.gotoGroup.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

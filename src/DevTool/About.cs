/*
 * Help -> About, also shown at launch. It shows the product, its version and release date and the
 * licence state, all as the simulator library reports them through Gasket.GetLicenseInfo and
 * Gasket.GetProductLicenseInfo. IsFullLicense and Argumyne are that same answer (the full-licence
 * flag and the BELREZA-computer flag); MainForm reads them at launch to decide whether the dialog
 * must be shown and accepted before the program goes on. A failed licence query leaves both
 * false, as a demo answer does.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
	/// <summary>
	/// Builds all its text once, in the constructor, from two library queries; after that the
	/// dialog only shows it and reports the two flags.
	/// </summary>
	public class About : TopDialog
	{
		private static readonly string NL = Environment.NewLine;

		/// <summary>
		/// Static, so every About instance hands the same saved-placement record to the base dialog
		/// through GetSavedLocatonAndSize; it is created with SaveSize.No.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.No);

		/// <summary>
		/// Set only in the constructor, and only true when the licence query passed.
		/// </summary>
		private readonly bool _isFullLicense;
		private readonly bool _argumyne;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label productLabel;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.TextBox licenseTextBox;
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		public About(bool isDevToolLaunch)
		{
			InitializeComponent();

			// At launch no main window is up yet, so the dialog needs its own taskbar entry.
			ShowInTaskbar = isDevToolLaunch;

			bool isTeamBelreZaComputerBool, isFullLicenseBool;
			int invoiceNum;
			DateTime maintenanceStartDate, maintenanceEndDate, releaseDate;
			uint versionHi, versionLo, versionChar;
			string productStr, userStr, licenseTypeStr, releaseDateStr, defaultDemoStr, installSubDirStr;

			// The result is kept because it decides the two flags below and whether a failure note
			// is added to the licence text.
			PASSFAIL licenseInfoResult = Gasket.GetLicenseInfo(
				out isTeamBelreZaComputerBool, out isFullLicenseBool,
				out invoiceNum,
				out maintenanceStartDate, out maintenanceEndDate,
				out releaseDate,
				out versionHi, out versionLo, out versionChar,
				out productStr, out userStr, out licenseTypeStr,
				out releaseDateStr, out defaultDemoStr, out installSubDirStr);

			string productName;
			LICENSE_STATUS licenseStatus;
			LICENSE_TYPE licenseType;
			PASSFAIL productLicenseResult = Gasket.GetProductLicenseInfo(out productName, out licenseStatus, out licenseType);

			// Both flags need PASS, so a failed query gives false here whatever the out values
			// hold.
			_isFullLicense = (licenseInfoResult == PASSFAIL.PASS) && isFullLicenseBool;
			_argumyne = (licenseInfoResult == PASSFAIL.PASS) && isTeamBelreZaComputerBool;

			// The product query's name is preferred when that query passed and the name is valid;
			// otherwise productStr from the first query is used.
			string product = (productLicenseResult == PASSFAIL.PASS && AshUtil.IsValidStr(productName)) ? productName : productStr;
			productLabel.Text = "BELREZA " + product;
			Text = "About BELREZA " + product;

			versionLabel.Text = AshUtil.MakeVersionStringVerbose((int)versionHi, (int)versionLo, (int)versionChar) +
				(AshUtil.IsValidStr(releaseDateStr) ? ",  released " + releaseDateStr : "");

			// Any status other than full or evaluation reads as Demo, and any type other than
			// dongle or network reads as node locked.
			string licenseText = "License: " +
				(licenseStatus == LICENSE_STATUS.LS_FULL_LICENSE ? "Full" :
				 licenseStatus == LICENSE_STATUS.LS_EVAL_LICENSE ? "Evaluation" : "Demo") +
				(licenseType == LICENSE_TYPE.LT_DONGLE ? " (dongle)" :
				 licenseType == LICENSE_TYPE.LT_NETWORK ? " (network)" : " (node locked)");
			if (AshUtil.IsValidStr(licenseTypeStr))
			{
				licenseText += NL + licenseTypeStr;
			}
			if (AshUtil.IsValidStr(userStr))
			{
				licenseText += NL + NL + userStr;
			}
			// Maintenance dates are shown only for a full licence.
			if (_isFullLicense)
			{
				licenseText += NL + NL + "Maintenance: " + maintenanceStartDate.ToString("yyyy MMM d") +
					" to " + maintenanceEndDate.ToString("yyyy MMM d");
			}
			if (licenseInfoResult != PASSFAIL.PASS)
			{
				licenseText += NL + NL + "The license information could not be read.";
			}
			// CRLF is first reduced to LF and then each LF becomes NL, so mixed endings do not
			// double; for example "a\r\nb\nc" becomes "a", NL, "b", NL, "c".
			licenseTextBox.Text = licenseText.Replace("\r\n", "\n").Replace("\n", NL);

			// At launch without a full license the dialog has to be accepted for the program to go
			// on; MainForm exits on any other answer.
			if (isDevToolLaunch && !_argumyne && !_isFullLicense)
			{
				promptLabel.Text = "Press Ok to continue, or Cancel to exit.";
			}
			else
			{
				promptLabel.Text = "";
			}
		}

		/// <summary>
		/// Returns the shared static record, so a reopened dialog starts where the last one was.
		/// </summary>
		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		public bool IsFullLicense
		{
			get { return _isFullLicense; }
		}

		/// <summary>
		/// The library's answer that this is one of BELREZA's own computers.
		/// </summary>
		public bool Argumyne
		{
			get { return _argumyne; }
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
		/// <summary>
		/// The Ok and Cancel buttons carry DialogResult values, and AcceptButton and CancelButton
		/// tie them to Enter and Esc, so either one closes the dialog with that answer.
		/// </summary>
		private void InitializeComponent()
		{
			this.productLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.licenseTextBox = new System.Windows.Forms.TextBox();
			this.promptLabel = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// productLabel
			// 
			this.productLabel.AutoSize = true;
			this.productLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.productLabel.Location = new System.Drawing.Point(12, 12);
			this.productLabel.Name = "productLabel";
			this.productLabel.Size = new System.Drawing.Size(80, 20);
			this.productLabel.TabIndex = 0;
			this.productLabel.Text = "Product";
			// 
			// versionLabel
			// 
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(14, 40);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(42, 13);
			this.versionLabel.TabIndex = 1;
			this.versionLabel.Text = "Version";
			// 
			// licenseTextBox
			// 
			this.licenseTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.licenseTextBox.Location = new System.Drawing.Point(15, 64);
			this.licenseTextBox.Multiline = true;
			this.licenseTextBox.Name = "licenseTextBox";
			this.licenseTextBox.ReadOnly = true;
			this.licenseTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.licenseTextBox.Size = new System.Drawing.Size(417, 150);
			this.licenseTextBox.TabIndex = 2;
			this.licenseTextBox.TabStop = false;
			// 
			// promptLabel
			// 
			this.promptLabel.AutoSize = true;
			this.promptLabel.Location = new System.Drawing.Point(14, 229);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(0, 13);
			this.promptLabel.TabIndex = 3;
			// 
			// okBtn
			// 
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(276, 224);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 4;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// cancelBtn
			// 
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(357, 224);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 5;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// About
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(444, 259);
			this.Controls.Add(this.productLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.licenseTextBox);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

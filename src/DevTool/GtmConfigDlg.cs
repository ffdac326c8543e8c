/*
 * Wraps a GtmMcsConfig control in an Ok/Cancel/Help dialog for editing timer-module channel
 * settings. The constructor hooks the control's change event before initializing it from the
 * register-definition file, channel-enablement list and RAM size. The Ok button is thus enabled
 * only while some MCS is enabled. An Ok close with changes asks for confirmation first, and
 * callers read IsGtmConfigChanged and GetConfig afterwards.
 */
namespace DevTool
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class GtmConfigDlg : TopDialog
	{
		private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.No);
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button helpBtn;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ImageList imageList1;
		private GtmMcsConfig gtmMcsConfig;

		public GtmConfigDlg(FileName gtmRegDefFile, List<String> clusterChannelEnablementList, int gtmRamSize)
		{
			InitializeComponent();

			// Subscribed before Initialize so any change event raised while loading already
			// updates the Ok button.
			gtmMcsConfig.McsChanConfigChanged += HandleMcsChanConfigChanged;

			SetInitialLocation();

			gtmMcsConfig.Initialize(gtmRegDefFile, clusterChannelEnablementList, gtmRamSize);
		}// GtmConfigDlg

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}// GetSavedLocatonAndSize

		public bool IsGtmConfigChanged()
		{
			return gtmMcsConfig.IsGtmConfigChanged();
		}// IsGtmConfigChanged

		/// <summary>
		/// Passes the control's current settings straight through; meaningful after the dialog
		/// closes with Ok.
		/// </summary>
		public void GetConfig(out FileName gtmRegDefFileName, out List<String> channelEnablementList, out int ramSize)
		{
			gtmMcsConfig.GetConfig (out gtmRegDefFileName, out channelEnablementList, out ramSize);
		}// GetConfig

		/**************************************************************************************
		* \fn HandleMcsChanConfigChanged
		* \brief Enables the Ok button only while at least one MCS is enabled.
		* \return nothing
		*/
		protected void HandleMcsChanConfigChanged(object sender, EventArgs e)
		{
			okBtn.Enabled = gtmMcsConfig.IsAnyMcsEnabled();
		}// HandleMcsChanConfigChanged

		private void HelpBtn_Click(object sender, EventArgs e)
		{
			MainForm.Form.OpenHelp2(sender, "HELP_DLG_GTM_CONFIGURATION", "");
		}// HelpBtn_Click


		private void GtmConfigDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Prompts only when closing by Ok with a changed configuration; Cancel in the message
			// box keeps the dialog open for further edits.
			if (DialogResult == DialogResult.OK && 
				IsGtmConfigChanged() && 
				MessageBox.Show("In order for the simulator configuration to change you must close, save, and then re-open the simulator.", "Change GTM Configuration?", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
			{
				e.Cancel = true;
				return;
			}// if
		}// GtmConfigDlg_FormClosing


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GtmConfigDlg));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.cancelBtn = new System.Windows.Forms.Button();
			this.helpBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.gtmMcsConfig = new DevTool.GtmMcsConfig();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "ProjImageCluster.png");
			this.imageList1.Images.SetKeyName(1, "ProjImageChild.png");
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(149, 529);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(98, 23);
			this.cancelBtn.TabIndex = 42;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// helpBtn
			// 
			this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.helpBtn.Location = new System.Drawing.Point(280, 529);
			this.helpBtn.Name = "helpBtn";
			this.helpBtn.Size = new System.Drawing.Size(98, 23);
			this.helpBtn.TabIndex = 41;
			this.helpBtn.Text = "&Help";
			this.helpBtn.UseVisualStyleBackColor = true;
			this.helpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(18, 529);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(98, 23);
			this.okBtn.TabIndex = 40;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// gtmMcsConfig
			// 
			this.gtmMcsConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.gtmMcsConfig.Location = new System.Drawing.Point(2, 3);
			this.gtmMcsConfig.MinimumSize = new System.Drawing.Size(550, 450);
			this.gtmMcsConfig.Name = "gtmMcsConfig";
			this.gtmMcsConfig.Size = new System.Drawing.Size(595, 520);
			this.gtmMcsConfig.TabIndex = 43;
			// 
			// GtmConfigDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(598, 564);
			this.Controls.Add(this.gtmMcsConfig);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.helpBtn);
			this.Controls.Add(this.okBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GtmConfigDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "GTM MCS Configuration";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GtmConfigDlg_FormClosing);
			this.ResumeLayout(false);

		}
		#endregion
	}// GtmConfigDlg
}// DevTool

/*
 * Edits the channel mask of one thread group: one check box per channel name, bit n of the mask
 * for name n. The caller builds the dialog with the names (or a target index, whose eTPU channel
 * names are then used) and the current mask, and GetChanMask shows it and returns the mask. OK
 * gives the checked channels, Cancel the mask passed in. Bits at or above the number of names are
 * not shown and are kept as they were, so an unchanged dialog gives back the very same mask.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
	public class ChannelGroupDlg : TopDialog
	{
		/// <summary>
		/// A uint mask has 32 bits, so names past the 32nd are dropped; in C# a shift of 1u by 32
		/// would wrap to 1u, so no bit could be given to them.
		/// </summary>
		private const int MAX_CHANNELS = 32;

		/// <summary>
		/// Static, so every instance of this dialog hands the same SavedLocatonAndSize object to
		/// TopDialog through GetSavedLocatonAndSize.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);

		/// <summary>
		/// Kept for two uses: GetChanMask returns it on Cancel, and ReadMask takes the bits with no
		/// check box from it.
		/// </summary>
		private readonly uint _originalMask;
		private readonly int _chanCount;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.CheckedListBox chanCheckedListBox;
		private System.Windows.Forms.Button allBtn;
		private System.Windows.Forms.Button noneBtn;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		public ChannelGroupDlg(int targetIndex, uint mask)
			: this(ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard), mask)
		{
		}

		public ChannelGroupDlg(List<string> names, uint mask)
		{
			InitializeComponent();

			SetInitialLocation();

			_originalMask = mask;
			// A null or empty list gives 0 shown channels, so the list is empty and OK returns the
			// original mask untouched.
			_chanCount = Math.Min(names == null ? 0 : names.Count, MAX_CHANNELS);

			for (int chan = 0; chan < _chanCount; chan++)
			{
				// Items go in by index, so item n is bit n; ShowMask and ReadMask both rely on
				// this.
				chanCheckedListBox.Items.Add(names[chan].Trim());
			}
			// Runs after the items exist, because SetItemChecked needs a valid index.
			ShowMask(mask);
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		/// <summary>
		/// Shows the dialog and returns the edited mask on OK, the original mask otherwise.
		/// </summary>
		public uint GetChanMask()
		{
			if (ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
			{
				return ReadMask();
			}
			return _originalMask;
		}

		private void ShowMask(uint mask)
		{
			for (int chan = 0; chan < _chanCount; chan++)
			{
				// With mask 0x5 and 3 channels, items 0 and 2 are checked and item 1 is cleared.
				chanCheckedListBox.SetItemChecked(chan, (mask & (1u << chan)) != 0);
			}
		}

		private uint ReadMask()
		{
			// The 32-channel case is split out because 1u << 32 is 1u in C#, which would give 0
			// instead of all ones. For 8 channels, shownBits is 0xFF; an original 0x300 with items
			// 0 and 2 checked yields 0x305.
			uint shownBits = (_chanCount >= MAX_CHANNELS) ? 0xFFFFFFFF : ((1u << _chanCount) - 1);
			uint mask = _originalMask & ~shownBits;
			for (int chan = 0; chan < _chanCount; chan++)
			{
				if (chanCheckedListBox.GetItemChecked(chan))
				{
					mask |= 1u << chan;
				}
			}
			return mask;
		}

		private void AllBtn_Click(object sender, EventArgs e)
		{
			// ShowMask stops at the shown channel count, so bits above it in 0xFFFFFFFF have no
			// effect.
			ShowMask(0xFFFFFFFF);
		}

		private void NoneBtn_Click(object sender, EventArgs e)
		{
			ShowMask(0);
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
			this.chanCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.allBtn = new System.Windows.Forms.Button();
			this.noneBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// chanCheckedListBox
			// 
			this.chanCheckedListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.chanCheckedListBox.CheckOnClick = true;
			this.chanCheckedListBox.FormattingEnabled = true;
			this.chanCheckedListBox.IntegralHeight = false;
			this.chanCheckedListBox.Location = new System.Drawing.Point(12, 12);
			this.chanCheckedListBox.Name = "chanCheckedListBox";
			this.chanCheckedListBox.Size = new System.Drawing.Size(260, 334);
			this.chanCheckedListBox.TabIndex = 0;
			// 
			// allBtn
			// 
			this.allBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.allBtn.Location = new System.Drawing.Point(282, 12);
			this.allBtn.Name = "allBtn";
			this.allBtn.Size = new System.Drawing.Size(75, 23);
			this.allBtn.TabIndex = 1;
			this.allBtn.Text = "&All";
			this.allBtn.UseVisualStyleBackColor = true;
			this.allBtn.Click += new System.EventHandler(this.AllBtn_Click);
			// 
			// noneBtn
			// 
			this.noneBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.noneBtn.Location = new System.Drawing.Point(282, 41);
			this.noneBtn.Name = "noneBtn";
			this.noneBtn.Size = new System.Drawing.Size(75, 23);
			this.noneBtn.TabIndex = 2;
			this.noneBtn.Text = "&None";
			this.noneBtn.UseVisualStyleBackColor = true;
			this.noneBtn.Click += new System.EventHandler(this.NoneBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(282, 294);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(282, 323);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// ChannelGroupDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(369, 358);
			this.Controls.Add(this.chanCheckedListBox);
			this.Controls.Add(this.allBtn);
			this.Controls.Add(this.noneBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 250);
			this.Name = "ChannelGroupDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Thread Group Channels";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

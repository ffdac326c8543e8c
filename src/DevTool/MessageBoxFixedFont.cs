/*
 * A message box that shows its text in a fixed-width font, for simulator messages that quote
 * source lines and need their columns kept. ShowTopDialog builds one, shows it like the other top
 * dialogs and returns the button pressed. Only MessageBoxButtons.OK and OKCancel are offered; any
 * other choice shows both buttons. The text is read-only but can be selected and copied.
 */
using System.Windows.Forms;

namespace DevTool
{
	public class MessageBoxFixedFont : TopDialog
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox messageTextBox;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		/// <summary>
		/// Shared by all instances, so a resized or moved box opens the same way next time.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);

		public static DialogResult ShowTopDialog(string title, string msg, MessageBoxButtons buttons)
		{
			using (MessageBoxFixedFont box = new MessageBoxFixedFont(title, msg, buttons))
			{
				return box.ShowTopDialog(UnMinimizeMainForm.Yes);
			}
		}

		private MessageBoxFixedFont(string title, string msg, MessageBoxButtons buttons)
		{
			InitializeComponent();

			SetInitialLocation();

			Text = title;
			// The box is multi-line, so lone "\n" breaks are turned into full line breaks.
			messageTextBox.Text = (msg ?? "").Replace("\r\n", "\n").Replace("\n", System.Environment.NewLine);
			messageTextBox.Select(0, 0);

			if (buttons == MessageBoxButtons.OK)
			{
				cancelBtn.Visible = false;
				CancelButton = okBtn;
			}
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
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
			this.messageTextBox = new System.Windows.Forms.TextBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// messageTextBox
			// 
			this.messageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.messageTextBox.BackColor = System.Drawing.SystemColors.Window;
			this.messageTextBox.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.messageTextBox.Location = new System.Drawing.Point(12, 12);
			this.messageTextBox.Multiline = true;
			this.messageTextBox.Name = "messageTextBox";
			this.messageTextBox.ReadOnly = true;
			this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.messageTextBox.Size = new System.Drawing.Size(760, 380);
			this.messageTextBox.TabIndex = 2;
			this.messageTextBox.WordWrap = false;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(616, 404);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(697, 404);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// MessageBoxFixedFont
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(784, 439);
			this.Controls.Add(this.messageTextBox);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 200);
			this.Name = "MessageBoxFixedFont";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MessageBoxFixedFont";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

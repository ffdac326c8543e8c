using System.ComponentModel;
using System.Windows.Forms;

namespace DevTool
{
	partial class GetText
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			numberEdit = new TextBox();
			explainLabel = new Label();
			cancelBtn = new Button();
			okBtn = new Button();
			SuspendLayout();
			// 
			// numberEdit
			// 
			numberEdit.Location = new System.Drawing.Point(48, 26);
			numberEdit.Name = "numberEdit";
			numberEdit.Size = new System.Drawing.Size(189, 20);
			numberEdit.TabIndex = 4;
			// 
			// explainLabel
			// 
			explainLabel.AutoSize = true;
			explainLabel.Location = new System.Drawing.Point(45, 9);
			explainLabel.Name = "explainLabel";
			explainLabel.Size = new System.Drawing.Size(62, 13);
			explainLabel.TabIndex = 7;
			explainLabel.Text = "Explanation";
			// 
			// cancelBtn
			// 
			cancelBtn.DialogResult = DialogResult.Cancel;
			cancelBtn.Location = new System.Drawing.Point(162, 56);
			cancelBtn.Name = "cancelBtn";
			cancelBtn.Size = new System.Drawing.Size(75, 23);
			cancelBtn.TabIndex = 6;
			cancelBtn.Text = "&Cancel";
			cancelBtn.UseVisualStyleBackColor = true;
			// 
			// okBtn
			// 
			okBtn.DialogResult = DialogResult.OK;
			okBtn.Location = new System.Drawing.Point(48, 56);
			okBtn.Name = "okBtn";
			okBtn.Size = new System.Drawing.Size(75, 23);
			okBtn.TabIndex = 5;
			okBtn.Text = "&Ok";
			okBtn.UseVisualStyleBackColor = true;
			// 
			// GetText
			// 
			AcceptButton = okBtn;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelBtn;
			ClientSize = new System.Drawing.Size(292, 99);
			Controls.Add(numberEdit);
			Controls.Add(explainLabel);
			Controls.Add(cancelBtn);
			Controls.Add(okBtn);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "GetText";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.Manual;
			Text = "GetText";
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
		
		public TextBox numberEdit;
		private System.Windows.Forms.Label explainLabel;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button okBtn;
	}
}

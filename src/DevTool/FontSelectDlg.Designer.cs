using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
	partial class FontSelectDlg
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private ComboBox fontComboBox;
		private ComboBox styleComboBox;
		private ComboBox sizeComboBox;
		private Label label1;
		private Label label2;
		private Label label3;
		private RichTextBox sampleRichTextBox;
		private Button okButton;
		private Button cancelButton;

		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);
		private Label label4;
		private Button defaultBtn;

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
			fontComboBox = new ComboBox();
			styleComboBox = new ComboBox();
			sizeComboBox = new ComboBox();
			label1 = new Label();
			label2 = new Label();
			label3 = new Label();
			sampleRichTextBox = new RichTextBox();
			okButton = new Button();
			cancelButton = new Button();
			label4 = new Label();
			defaultBtn = new Button();
			SuspendLayout();
			// 
			// fontComboBox
			// 
			fontComboBox.FormattingEnabled = true;
			fontComboBox.Location = new Point(15, 25);
			fontComboBox.Name = "fontComboBox";
			fontComboBox.Size = new Size(153, 21);
			fontComboBox.TabIndex = 0;
			fontComboBox.SelectedIndexChanged += FontComboBox_SelectedIndexChanged;
			// 
			// styleComboBox
			// 
			styleComboBox.FormattingEnabled = true;
			styleComboBox.Location = new Point(15, 65);
			styleComboBox.Name = "styleComboBox";
			styleComboBox.Size = new Size(121, 21);
			styleComboBox.TabIndex = 1;
			styleComboBox.SelectedIndexChanged += StyleComboBox_SelectedIndexChanged;
			// 
			// sizeComboBox
			// 
			sizeComboBox.FormattingEnabled = true;
			sizeComboBox.Location = new Point(15, 108);
			sizeComboBox.Name = "sizeComboBox";
			sizeComboBox.Size = new Size(85, 21);
			sizeComboBox.TabIndex = 2;
			sizeComboBox.SelectedIndexChanged += SizeComboBox_SelectedIndexChanged;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 9);
			label1.Name = "label1";
			label1.Size = new Size(28, 13);
			label1.TabIndex = 3;
			label1.Text = "Font";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(12, 49);
			label2.Name = "label2";
			label2.Size = new Size(30, 13);
			label2.TabIndex = 4;
			label2.Text = "Style";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(12, 92);
			label3.Name = "label3";
			label3.Size = new Size(27, 13);
			label3.TabIndex = 5;
			label3.Text = "Size";
			// 
			// sampleRichTextBox
			// 
			sampleRichTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			sampleRichTextBox.Enabled = false;
			sampleRichTextBox.Location = new Point(211, 25);
			sampleRichTextBox.Name = "sampleRichTextBox";
			sampleRichTextBox.Size = new Size(364, 134);
			sampleRichTextBox.TabIndex = 6;
			sampleRichTextBox.Text = "Teacher: \"Kids, what does a hen give you?\"\nStudent: \"Eggs!\"\nTeacher: \"Very good! Now what do bees give you?\"\nStudent: \"Honey!\"\nTeacher: \"Great! And what does a fat cow give you?\"\nStudent: \"Homework!\"";
			sampleRichTextBox.WordWrap = false;
			// 
			// okButton
			// 
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			okButton.DialogResult = DialogResult.OK;
			okButton.Location = new Point(84, 191);
			okButton.Name = "okButton";
			okButton.Size = new Size(99, 23);
			okButton.TabIndex = 7;
			okButton.Text = "&Ok";
			okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cancelButton.DialogResult = DialogResult.Cancel;
			cancelButton.Location = new Point(244, 191);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(99, 23);
			cancelButton.TabIndex = 8;
			cancelButton.Text = "&Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new Point(208, 9);
			label4.Name = "label4";
			label4.Size = new Size(42, 13);
			label4.TabIndex = 9;
			label4.Text = "Sample";
			// 
			// defaultBtn
			// 
			defaultBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			defaultBtn.Location = new Point(404, 191);
			defaultBtn.Name = "defaultBtn";
			defaultBtn.Size = new Size(99, 23);
			defaultBtn.TabIndex = 10;
			defaultBtn.Text = "Set to &Default";
			defaultBtn.UseVisualStyleBackColor = true;
			defaultBtn.Click += DefaultBtn_Click;
			// 
			// FontSelectDlg
			// 
			AcceptButton = okButton;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			ClientSize = new Size(587, 238);
			Controls.Add(defaultBtn);
			Controls.Add(label4);
			Controls.Add(cancelButton);
			Controls.Add(okButton);
			Controls.Add(sampleRichTextBox);
			Controls.Add(label3);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(sizeComboBox);
			Controls.Add(styleComboBox);
			Controls.Add(fontComboBox);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FontSelectDlg";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Show;
			Text = "Font Setting";
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}

using System.ComponentModel;
using System.Windows.Forms;
using Point = System.Drawing.Point;

namespace DevTool
{
	partial class GetWinElement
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
			treeView1 = new TreeView();
			cancelBtn = new Button();
			okBtn = new Button();
			SuspendLayout();
			// 
			// treeView1
			// 
			treeView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			treeView1.HideSelection = false;
			treeView1.Location = new Point(12, 23);
			treeView1.Name = "treeView1";
			treeView1.Size = new System.Drawing.Size(698, 496);
			treeView1.TabIndex = 1;
			treeView1.DoubleClick += TreeView1_DoubleClick;
			// 
			// cancelBtn
			// 
			cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			cancelBtn.DialogResult = DialogResult.Cancel;
			cancelBtn.Location = new System.Drawing.Point(262, 537);
			cancelBtn.Name = "cancelBtn";
			cancelBtn.Size = new System.Drawing.Size(75, 23);
			cancelBtn.TabIndex = 8;
			cancelBtn.Text = "&Cancel";
			cancelBtn.UseVisualStyleBackColor = true;
			// 
			// okBtn
			// 
			okBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			okBtn.DialogResult = DialogResult.OK;
			okBtn.Location = new System.Drawing.Point(139, 537);
			okBtn.Name = "okBtn";
			okBtn.Size = new System.Drawing.Size(75, 23);
			okBtn.TabIndex = 7;
			okBtn.Text = "&Ok";
			okBtn.UseVisualStyleBackColor = true;
			okBtn.Click += OkBtn_Click;
			// 
			// GetWinElement
			// 
			AcceptButton = okBtn;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelBtn;
			ClientSize = new System.Drawing.Size(722, 572);
			Controls.Add(cancelBtn);
			Controls.Add(okBtn);
			Controls.Add(treeView1);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "GetWinElement";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Show;
			StartPosition = FormStartPosition.Manual;
			Text = "Select an Element";
			ResumeLayout(false);
		}

		#endregion
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button okBtn;
	}
}

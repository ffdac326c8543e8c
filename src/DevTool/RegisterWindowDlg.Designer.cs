namespace DevTool
{
    partial class RegisterWindowDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button helpBtn;
        private System.Windows.Forms.Button okBtn;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegisterWindowDlg));
            this.cancelBtn = new System.Windows.Forms.Button();
            this.helpBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipGroupBox = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.toolTipTextBox = new System.Windows.Forms.TextBox();
            this.TraceImageList = new System.Windows.Forms.ImageList(this.components);
            this.windowNameTextBox = new System.Windows.Forms.TextBox();
            this.winNameGroupBox = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.alertTextBox = new System.Windows.Forms.TextBox();
            this.fileNameGroupBox = new System.Windows.Forms.GroupBox();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.toolTipGroupBox.SuspendLayout();
            this.winNameGroupBox.SuspendLayout();
            this.fileNameGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(214, 388);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(98, 23);
            this.cancelBtn.TabIndex = 42;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // helpBtn
            // 
            this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpBtn.Location = new System.Drawing.Point(356, 388);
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
            this.okBtn.Location = new System.Drawing.Point(72, 388);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(98, 23);
            this.okBtn.TabIndex = 40;
            this.okBtn.Text = "&Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // toolTipGroupBox
            // 
            this.toolTipGroupBox.Controls.Add(this.textBox2);
            this.toolTipGroupBox.Controls.Add(this.toolTipTextBox);
            this.toolTipGroupBox.Location = new System.Drawing.Point(12, 112);
            this.toolTipGroupBox.Name = "toolTipGroupBox";
            this.toolTipGroupBox.Size = new System.Drawing.Size(578, 138);
            this.toolTipGroupBox.TabIndex = 52;
            this.toolTipGroupBox.TabStop = false;
            this.toolTipGroupBox.Text = "Hovering Tool Tip Explanation";
            this.toolTip1.SetToolTip(this.toolTipGroupBox, resources.GetString("toolTipGroupBox.ToolTip"));
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.Location = new System.Drawing.Point(6, 69);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(566, 63);
            this.textBox2.TabIndex = 53;
            this.textBox2.Text = resources.GetString("textBox2.Text");
            // 
            // toolTipTextBox
            // 
            this.toolTipTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.toolTipTextBox.Location = new System.Drawing.Point(6, 19);
            this.toolTipTextBox.Multiline = true;
            this.toolTipTextBox.Name = "toolTipTextBox";
            this.toolTipTextBox.Size = new System.Drawing.Size(566, 44);
            this.toolTipTextBox.TabIndex = 45;
            this.toolTipTextBox.Text = "This is the explanation of my User-Defined window";
            // 
            // TraceImageList
            // 
            this.TraceImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TraceImageList.ImageStream")));
            this.TraceImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TraceImageList.Images.SetKeyName(0, "ProjImageTargetETpu.png");
            this.TraceImageList.Images.SetKeyName(1, "ProjImageTargetSim32.png");
            this.TraceImageList.Images.SetKeyName(2, "ProjImageTargetMc33816.png");
            this.TraceImageList.Images.SetKeyName(3, "ThreadThread.png");
            // 
            // windowNameTextBox
            // 
            this.windowNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.windowNameTextBox.Location = new System.Drawing.Point(6, 19);
            this.windowNameTextBox.Name = "windowNameTextBox";
            this.windowNameTextBox.Size = new System.Drawing.Size(142, 20);
            this.windowNameTextBox.TabIndex = 3;
            this.windowNameTextBox.Text = "my_window";
            this.windowNameTextBox.TextChanged += new System.EventHandler(this.WindowName_TextChanged);
            // 
            // winNameGroupBox
            // 
            this.winNameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.winNameGroupBox.Controls.Add(this.textBox1);
            this.winNameGroupBox.Controls.Add(this.windowNameTextBox);
            this.winNameGroupBox.Location = new System.Drawing.Point(12, 12);
            this.winNameGroupBox.Name = "winNameGroupBox";
            this.winNameGroupBox.Size = new System.Drawing.Size(575, 87);
            this.winNameGroupBox.TabIndex = 51;
            this.winNameGroupBox.TabStop = false;
            this.winNameGroupBox.Text = "Window Name";
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(154, 19);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(415, 62);
            this.textBox1.TabIndex = 52;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // alertTextBox
            // 
            this.alertTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.alertTextBox.BackColor = System.Drawing.Color.Red;
            this.alertTextBox.ForeColor = System.Drawing.SystemColors.Window;
            this.alertTextBox.Location = new System.Drawing.Point(72, 336);
            this.alertTextBox.Multiline = true;
            this.alertTextBox.Name = "alertTextBox";
            this.alertTextBox.ReadOnly = true;
            this.alertTextBox.Size = new System.Drawing.Size(382, 37);
            this.alertTextBox.TabIndex = 53;
            this.alertTextBox.Text = "PROBLEM!";
            this.alertTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // fileNameGroupBox
            // 
            this.fileNameGroupBox.Controls.Add(this.fileNameLabel);
            this.fileNameGroupBox.Location = new System.Drawing.Point(13, 265);
            this.fileNameGroupBox.Name = "fileNameGroupBox";
            this.fileNameGroupBox.Size = new System.Drawing.Size(577, 45);
            this.fileNameGroupBox.TabIndex = 54;
            this.fileNameGroupBox.TabStop = false;
            this.fileNameGroupBox.Text = "User-Define Window File Name";
            // 
            // fileNameLabel
            // 
            this.fileNameLabel.AutoSize = true;
            this.fileNameLabel.Location = new System.Drawing.Point(21, 21);
            this.fileNameLabel.Name = "fileNameLabel";
            this.fileNameLabel.Size = new System.Drawing.Size(99, 13);
            this.fileNameLabel.TabIndex = 0;
            this.fileNameLabel.Text = "MyWindow.WinDef";
            // 
            // RegisterWindowDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(592, 423);
            this.Controls.Add(this.fileNameGroupBox);
            this.Controls.Add(this.alertTextBox);
            this.Controls.Add(this.toolTipGroupBox);
            this.Controls.Add(this.winNameGroupBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.okBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterWindowDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Register Window Options";
            this.toolTipGroupBox.ResumeLayout(false);
            this.toolTipGroupBox.PerformLayout();
            this.winNameGroupBox.ResumeLayout(false);
            this.winNameGroupBox.PerformLayout();
            this.fileNameGroupBox.ResumeLayout(false);
            this.fileNameGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList TraceImageList;
        private System.Windows.Forms.TextBox toolTipTextBox;
        private System.Windows.Forms.TextBox windowNameTextBox;
        private System.Windows.Forms.GroupBox winNameGroupBox;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.GroupBox toolTipGroupBox;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox alertTextBox;
        private System.Windows.Forms.GroupBox fileNameGroupBox;
        private System.Windows.Forms.Label fileNameLabel;
    }
}

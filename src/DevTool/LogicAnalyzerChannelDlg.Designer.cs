namespace DevTool
{
    internal partial class LogicAnalyzerChannelDlg
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.garvevanCheckbox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chanNodeListBox = new System.Windows.Forms.ListBox();
            this.ExplicitOk = new System.Windows.Forms.Button();
            this.ExplicitCancel = new System.Windows.Forms.Button();
            this.ExplicitHelp = new System.Windows.Forms.Button();
            this.maxValueTextBox = new System.Windows.Forms.TextBox();
            this.minValueTextBox = new System.Windows.Forms.TextBox();
            this.maxValueLabel = new System.Windows.Forms.Label();
            this.minValueLabel = new System.Windows.Forms.Label();
            this.autoRangeViewBtn = new System.Windows.Forms.Button();
            this.autoRangeBufferBtn = new System.Windows.Forms.Button();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.aliasNameGroupBox = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.chanStateGroupBox = new System.Windows.Forms.GroupBox();
            this.analogRangeGroupBox = new System.Windows.Forms.GroupBox();
            this.behaviorVeficationGroupBox = new System.Windows.Forms.GroupBox();
            this.aliasNameGroupBox.SuspendLayout();
            this.chanStateGroupBox.SuspendLayout();
            this.analogRangeGroupBox.SuspendLayout();
            this.behaviorVeficationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(12, 25);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(314, 474);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_DoubleClick);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // garvevanCheckbox
            // 
            this.garvevanCheckbox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.garvevanCheckbox.AutoSize = true;
            this.garvevanCheckbox.Location = new System.Drawing.Point(18, 19);
            this.garvevanCheckbox.Name = "garvevanCheckbox";
            this.garvevanCheckbox.Size = new System.Drawing.Size(147, 17);
            this.garvevanCheckbox.TabIndex = 1;
            this.garvevanCheckbox.Text = "Make Visible (If Available)";
            this.toolTip1.SetToolTip(this.garvevanCheckbox, "Overlays any previously saved behavior verification pin data from the behavior ve" +
        "rification file");
            this.garvevanCheckbox.UseVisualStyleBackColor = true;
            this.garvevanCheckbox.CheckedChanged += new System.EventHandler(this.garvevanCheckbox_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Node Selection";
            // 
            // chanNodeListBox
            // 
            this.chanNodeListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chanNodeListBox.FormattingEnabled = true;
            this.chanNodeListBox.Items.AddRange(new object[] {
            "Item 1",
            "Item 2",
            "Item 3",
            "Item 4",
            "Item 5",
            "Item 6",
            "Item 7",
            "Item 8"});
            this.chanNodeListBox.Location = new System.Drawing.Point(13, 19);
            this.chanNodeListBox.Name = "chanNodeListBox";
            this.chanNodeListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.chanNodeListBox.Size = new System.Drawing.Size(179, 121);
            this.chanNodeListBox.TabIndex = 4;
            this.toolTip1.SetToolTip(this.chanNodeListBox, "Selected nodes get overlayed on the waveform. When set, signals appear as horizon" +
        "tal color-coded lines.");
            this.chanNodeListBox.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            // 
            // ExplicitOk
            // 
            this.ExplicitOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExplicitOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ExplicitOk.Location = new System.Drawing.Point(79, 520);
            this.ExplicitOk.Name = "ExplicitOk";
            this.ExplicitOk.Size = new System.Drawing.Size(75, 23);
            this.ExplicitOk.TabIndex = 5;
            this.ExplicitOk.Text = "Ok";
            this.toolTip1.SetToolTip(this.ExplicitOk, "Close this dialog, saving any changes");
            this.ExplicitOk.UseVisualStyleBackColor = true;
            this.ExplicitOk.Click += new System.EventHandler(this.ExplicitOk_Click);
            // 
            // ExplicitCancel
            // 
            this.ExplicitCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExplicitCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExplicitCancel.Location = new System.Drawing.Point(205, 520);
            this.ExplicitCancel.Name = "ExplicitCancel";
            this.ExplicitCancel.Size = new System.Drawing.Size(75, 23);
            this.ExplicitCancel.TabIndex = 6;
            this.ExplicitCancel.Text = "Cancel";
            this.toolTip1.SetToolTip(this.ExplicitCancel, "Close this dialog, discarding any changes");
            this.ExplicitCancel.UseVisualStyleBackColor = true;
            // 
            // ExplicitHelp
            // 
            this.ExplicitHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ExplicitHelp.Location = new System.Drawing.Point(323, 520);
            this.ExplicitHelp.Name = "ExplicitHelp";
            this.ExplicitHelp.Size = new System.Drawing.Size(75, 23);
            this.ExplicitHelp.TabIndex = 7;
            this.ExplicitHelp.Text = "Help";
            this.toolTip1.SetToolTip(this.ExplicitHelp, "Open the help manual section that covers this dialog");
            this.ExplicitHelp.UseVisualStyleBackColor = true;
            this.ExplicitHelp.Click += new System.EventHandler(this.ExplicitHelp_Click);
            // 
            // maxValueTextBox
            // 
            this.maxValueTextBox.Location = new System.Drawing.Point(20, 24);
            this.maxValueTextBox.Name = "maxValueTextBox";
            this.maxValueTextBox.Size = new System.Drawing.Size(75, 20);
            this.maxValueTextBox.TabIndex = 8;
            this.toolTip1.SetToolTip(this.maxValueTextBox, "Manually set waveforms upper visible bounds");
            // 
            // minValueTextBox
            // 
            this.minValueTextBox.Location = new System.Drawing.Point(20, 52);
            this.minValueTextBox.Name = "minValueTextBox";
            this.minValueTextBox.Size = new System.Drawing.Size(75, 20);
            this.minValueTextBox.TabIndex = 9;
            this.toolTip1.SetToolTip(this.minValueTextBox, "Manually set waveforms lower visible bounds");
            // 
            // maxValueLabel
            // 
            this.maxValueLabel.AutoSize = true;
            this.maxValueLabel.Location = new System.Drawing.Point(101, 27);
            this.maxValueLabel.Name = "maxValueLabel";
            this.maxValueLabel.Size = new System.Drawing.Size(35, 13);
            this.maxValueLabel.TabIndex = 11;
            this.maxValueLabel.Text = "label4";
            // 
            // minValueLabel
            // 
            this.minValueLabel.AutoSize = true;
            this.minValueLabel.Location = new System.Drawing.Point(101, 55);
            this.minValueLabel.Name = "minValueLabel";
            this.minValueLabel.Size = new System.Drawing.Size(35, 13);
            this.minValueLabel.TabIndex = 12;
            this.minValueLabel.Text = "label5";
            // 
            // autoRangeViewBtn
            // 
            this.autoRangeViewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.autoRangeViewBtn.Location = new System.Drawing.Point(23, 78);
            this.autoRangeViewBtn.Name = "autoRangeViewBtn";
            this.autoRangeViewBtn.Size = new System.Drawing.Size(113, 23);
            this.autoRangeViewBtn.TabIndex = 13;
            this.autoRangeViewBtn.Text = "Auto-Range View";
            this.toolTip1.SetToolTip(this.autoRangeViewBtn, "Auto range analog signals such that the VISIBLE portion of the signal fits verti" +
        "cially within the waveform bounds");
            this.autoRangeViewBtn.UseVisualStyleBackColor = true;
            this.autoRangeViewBtn.Click += new System.EventHandler(this.button1_Click);
            // 
            // autoRangeBufferBtn
            // 
            this.autoRangeBufferBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.autoRangeBufferBtn.Location = new System.Drawing.Point(23, 104);
            this.autoRangeBufferBtn.Name = "autoRangeBufferBtn";
            this.autoRangeBufferBtn.Size = new System.Drawing.Size(113, 23);
            this.autoRangeBufferBtn.TabIndex = 14;
            this.autoRangeBufferBtn.Text = "Auto-Range Buffer";
            this.toolTip1.SetToolTip(this.autoRangeBufferBtn, "Auto range analog signals such that the all saved data fit verticially within the" +
        " waveform bounds");
            this.autoRangeBufferBtn.UseVisualStyleBackColor = true;
            this.autoRangeBufferBtn.Click += new System.EventHandler(this.button2_Click);
            // 
            // nameTextBox
            // 
            this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameTextBox.Location = new System.Drawing.Point(6, 16);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new System.Drawing.Size(186, 20);
            this.nameTextBox.TabIndex = 15;
            this.toolTip1.SetToolTip(this.nameTextBox, "Override the default signal name, thereby making it more intuitive and applicatio" +
        "n relevant");
            this.nameTextBox.Leave += new System.EventHandler(this.nameTextBox_Leave);
            // 
            // aliasNameGroupBox
            // 
            this.aliasNameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.aliasNameGroupBox.Controls.Add(this.nameTextBox);
            this.aliasNameGroupBox.Location = new System.Drawing.Point(346, 41);
            this.aliasNameGroupBox.Name = "aliasNameGroupBox";
            this.aliasNameGroupBox.Size = new System.Drawing.Size(198, 47);
            this.aliasNameGroupBox.TabIndex = 16;
            this.aliasNameGroupBox.TabStop = false;
            this.aliasNameGroupBox.Text = "Alias Name";
            this.toolTip1.SetToolTip(this.aliasNameGroupBox, "Name displayed on the waveform button.");
            // 
            // chanStateGroupBox
            // 
            this.chanStateGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chanStateGroupBox.Controls.Add(this.chanNodeListBox);
            this.chanStateGroupBox.Location = new System.Drawing.Point(346, 340);
            this.chanStateGroupBox.Name = "chanStateGroupBox";
            this.chanStateGroupBox.Size = new System.Drawing.Size(198, 147);
            this.chanStateGroupBox.TabIndex = 17;
            this.chanStateGroupBox.TabStop = false;
            this.chanStateGroupBox.Text = "Channel Latch Overlay Enables";
            this.toolTip1.SetToolTip(this.chanStateGroupBox, "Selected nodes get overlayed on the waveform. When set, signals appear as horizon" +
        "tal color-coded lines.");
            // 
            // analogRangeGroupBox
            // 
            this.analogRangeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.analogRangeGroupBox.Controls.Add(this.maxValueTextBox);
            this.analogRangeGroupBox.Controls.Add(this.maxValueLabel);
            this.analogRangeGroupBox.Controls.Add(this.minValueTextBox);
            this.analogRangeGroupBox.Controls.Add(this.minValueLabel);
            this.analogRangeGroupBox.Controls.Add(this.autoRangeViewBtn);
            this.analogRangeGroupBox.Controls.Add(this.autoRangeBufferBtn);
            this.analogRangeGroupBox.Location = new System.Drawing.Point(346, 104);
            this.analogRangeGroupBox.Name = "analogRangeGroupBox";
            this.analogRangeGroupBox.Size = new System.Drawing.Size(198, 149);
            this.analogRangeGroupBox.TabIndex = 17;
            this.analogRangeGroupBox.TabStop = false;
            this.analogRangeGroupBox.Text = "Analog/Discrete Range";
            this.toolTip1.SetToolTip(this.analogRangeGroupBox, "Vertically adjust the visible waveform bounds");
            // 
            // behaviorVeficationGroupBox
            // 
            this.behaviorVeficationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.behaviorVeficationGroupBox.Controls.Add(this.garvevanCheckbox);
            this.behaviorVeficationGroupBox.Location = new System.Drawing.Point(346, 273);
            this.behaviorVeficationGroupBox.Name = "behaviorVeficationGroupBox";
            this.behaviorVeficationGroupBox.Size = new System.Drawing.Size(198, 45);
            this.behaviorVeficationGroupBox.TabIndex = 18;
            this.behaviorVeficationGroupBox.TabStop = false;
            this.behaviorVeficationGroupBox.Text = "Behavior Verification Overlay Enables";
            this.toolTip1.SetToolTip(this.behaviorVeficationGroupBox, "Overlays any previously saved behavior verification pin data from the behavior ve" +
        "rification file");
            // 
            // LogicAnalyzerChannelDlg
            // 
            this.AcceptButton = this.ExplicitOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ExplicitCancel;
            this.ClientSize = new System.Drawing.Size(556, 555);
            this.Controls.Add(this.behaviorVeficationGroupBox);
            this.Controls.Add(this.analogRangeGroupBox);
            this.Controls.Add(this.chanStateGroupBox);
            this.Controls.Add(this.aliasNameGroupBox);
            this.Controls.Add(this.ExplicitHelp);
            this.Controls.Add(this.ExplicitCancel);
            this.Controls.Add(this.ExplicitOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogicAnalyzerChannelDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Waveform Options";
            this.Move += new System.EventHandler(this.LogicAnalyzerChannelDlg_Move);
            this.Resize += new System.EventHandler(this.LogicAnalyzerChannelDlg_Resize);
            this.aliasNameGroupBox.ResumeLayout(false);
            this.aliasNameGroupBox.PerformLayout();
            this.chanStateGroupBox.ResumeLayout(false);
            this.analogRangeGroupBox.ResumeLayout(false);
            this.analogRangeGroupBox.PerformLayout();
            this.behaviorVeficationGroupBox.ResumeLayout(false);
            this.behaviorVeficationGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.CheckBox garvevanCheckbox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox chanNodeListBox;
        private System.Windows.Forms.Button ExplicitOk;
        private System.Windows.Forms.Button ExplicitCancel;
        private System.Windows.Forms.Button ExplicitHelp;
        private System.Windows.Forms.TextBox maxValueTextBox;
        private System.Windows.Forms.TextBox minValueTextBox;
        private System.Windows.Forms.Label maxValueLabel;
        private System.Windows.Forms.Label minValueLabel;
        private System.Windows.Forms.Button autoRangeViewBtn;
        private System.Windows.Forms.Button autoRangeBufferBtn;
        private System.Windows.Forms.TextBox nameTextBox;
        private System.Windows.Forms.GroupBox aliasNameGroupBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox chanStateGroupBox;
        private System.Windows.Forms.GroupBox analogRangeGroupBox;
        private System.Windows.Forms.GroupBox behaviorVeficationGroupBox;
    }
}

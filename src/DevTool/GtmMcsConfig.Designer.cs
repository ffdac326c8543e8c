namespace DevTool
{
    partial class GtmMcsConfig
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Node1", 1, 1);
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Node2", 1, 1);
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Node3", 1, 1);
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Cluster 0", new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode7,
            treeNode8});
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Node5", 1, 1);
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Node6", 1, 1);
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Node7", 1, 1);
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Cluster 1", new System.Windows.Forms.TreeNode[] {
            treeNode10,
            treeNode11,
            treeNode12});
            this.gtmMcsCfgTreeView = new System.Windows.Forms.TreeView();
            this.ExplanationTextBox = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.channelListBox = new System.Windows.Forms.CheckedListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.clusterListBox = new System.Windows.Forms.CheckedListBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.selectCustomFileButton = new System.Windows.Forms.Button();
            this.gtmFileListBox = new System.Windows.Forms.ListBox();
            this.ramSizeComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.setToRenesasIp353Btn = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // gtmMcsCfgTreeView
            // 
            this.gtmMcsCfgTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gtmMcsCfgTreeView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.gtmMcsCfgTreeView.HideSelection = false;
            this.gtmMcsCfgTreeView.Location = new System.Drawing.Point(385, 3);
            this.gtmMcsCfgTreeView.Name = "gtmMcsCfgTreeView";
            treeNode6.ImageIndex = 1;
            treeNode6.Name = "Node1";
            treeNode6.SelectedImageIndex = 1;
            treeNode6.Text = "Node1";
            treeNode7.ImageIndex = 1;
            treeNode7.Name = "Node2";
            treeNode7.SelectedImageIndex = 1;
            treeNode7.Text = "Node2";
            treeNode8.ImageIndex = 1;
            treeNode8.Name = "Node3";
            treeNode8.SelectedImageIndex = 1;
            treeNode8.Text = "Node3";
            treeNode9.Name = "cluster0";
            treeNode9.Text = "Cluster 0";
            treeNode10.ImageIndex = 1;
            treeNode10.Name = "Node5";
            treeNode10.SelectedImageIndex = 1;
            treeNode10.Text = "Node5";
            treeNode11.ImageIndex = 1;
            treeNode11.Name = "Node6";
            treeNode11.SelectedImageIndex = 1;
            treeNode11.Text = "Node6";
            treeNode12.ImageIndex = 1;
            treeNode12.Name = "Node7";
            treeNode12.SelectedImageIndex = 1;
            treeNode12.Text = "Node7";
            treeNode13.Name = "Cluster1";
            treeNode13.Text = "Cluster 1";
            this.gtmMcsCfgTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode13});
            this.gtmMcsCfgTreeView.Size = new System.Drawing.Size(162, 444);
            this.gtmMcsCfgTreeView.TabIndex = 15;
            // 
            // ExplanationTextBox
            // 
            this.ExplanationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ExplanationTextBox.Location = new System.Drawing.Point(7, 389);
            this.ExplanationTextBox.Multiline = true;
            this.ExplanationTextBox.Name = "ExplanationTextBox";
            this.ExplanationTextBox.ReadOnly = true;
            this.ExplanationTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ExplanationTextBox.Size = new System.Drawing.Size(372, 58);
            this.ExplanationTextBox.TabIndex = 14;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.channelListBox);
            this.groupBox2.Location = new System.Drawing.Point(160, 120);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(219, 150);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Channel Enablement";
            // 
            // channelListBox
            // 
            this.channelListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.channelListBox.CheckOnClick = true;
            this.channelListBox.FormattingEnabled = true;
            this.channelListBox.Items.AddRange(new object[] {
            "Channel 0",
            "Channel 1",
            "Channel 3",
            "Channel 4",
            "Channel 5",
            "Channel 6",
            "Channel 7"});
            this.channelListBox.Location = new System.Drawing.Point(6, 15);
            this.channelListBox.Name = "channelListBox";
            this.channelListBox.Size = new System.Drawing.Size(207, 124);
            this.channelListBox.TabIndex = 0;
            this.channelListBox.SelectedValueChanged += new System.EventHandler(this.ChannelListBox_SelectedValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.clusterListBox);
            this.groupBox1.Location = new System.Drawing.Point(7, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(130, 201);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cluster Enablement";
            // 
            // clusterListBox
            // 
            this.clusterListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clusterListBox.FormattingEnabled = true;
            this.clusterListBox.Items.AddRange(new object[] {
            "Cluster 0",
            "Cluster 1",
            "Cluster 2",
            "Cluster 3",
            "Cluster 4",
            "Cluster 5",
            "Cluster 6",
            "Cluster 7",
            "Cluster 8",
            "Cluster 9"});
            this.clusterListBox.Location = new System.Drawing.Point(6, 15);
            this.clusterListBox.Name = "clusterListBox";
            this.clusterListBox.Size = new System.Drawing.Size(118, 169);
            this.clusterListBox.TabIndex = 0;
            this.clusterListBox.SelectedValueChanged += new System.EventHandler(this.ClusterListBox_SelectedValueChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.selectCustomFileButton);
            this.groupBox3.Controls.Add(this.gtmFileListBox);
            this.groupBox3.Location = new System.Drawing.Point(7, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(372, 111);
            this.groupBox3.TabIndex = 18;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "GTM Register Definition File (.GtmRegDef)";
            // 
            // selectCustomFileButton
            // 
            this.selectCustomFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.selectCustomFileButton.Location = new System.Drawing.Point(6, 78);
            this.selectCustomFileButton.Name = "selectCustomFileButton";
            this.selectCustomFileButton.Size = new System.Drawing.Size(141, 23);
            this.selectCustomFileButton.TabIndex = 1;
            this.selectCustomFileButton.Text = "Select Custom File, ...";
            this.selectCustomFileButton.UseVisualStyleBackColor = true;
            this.selectCustomFileButton.Click += new System.EventHandler(this.SelectCustomFileButton_Click);
            // 
            // gtmFileListBox
            // 
            this.gtmFileListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gtmFileListBox.FormattingEnabled = true;
            this.gtmFileListBox.Location = new System.Drawing.Point(6, 16);
            this.gtmFileListBox.Name = "gtmFileListBox";
            this.gtmFileListBox.Size = new System.Drawing.Size(360, 56);
            this.gtmFileListBox.TabIndex = 0;
            this.gtmFileListBox.SelectedIndexChanged += new System.EventHandler(this.GtmFileListBox_SelectedIndexChanged);
            // 
            // ramSizeComboBox
            // 
            this.ramSizeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ramSizeComboBox.FormattingEnabled = true;
            this.ramSizeComboBox.Items.AddRange(new object[] {
            "0x1800   (6K)",
            "0x2000   (8K)"});
            this.ramSizeComboBox.Location = new System.Drawing.Point(6, 19);
            this.ramSizeComboBox.Name = "ramSizeComboBox";
            this.ramSizeComboBox.Size = new System.Drawing.Size(207, 21);
            this.ramSizeComboBox.TabIndex = 20;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.ramSizeComboBox);
            this.groupBox4.Location = new System.Drawing.Point(160, 276);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(219, 45);
            this.groupBox4.TabIndex = 21;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "RAM (Code and Data)";
            // 
            // setToRenesasIp353Btn
            // 
            this.setToRenesasIp353Btn.Location = new System.Drawing.Point(23, 19);
            this.setToRenesasIp353Btn.Name = "setToRenesasIp353Btn";
            this.setToRenesasIp353Btn.Size = new System.Drawing.Size(124, 23);
            this.setToRenesasIp353Btn.TabIndex = 22;
            this.setToRenesasIp353Btn.Text = "Renesas IP 353";
            this.toolTip1.SetToolTip(this.setToRenesasIp353Btn, "Click here to set the configuration (RAM and \'GTM Register Definitions\' file) to " +
        "the Renesas IP 353");
            this.setToRenesasIp353Btn.UseVisualStyleBackColor = true;
            this.setToRenesasIp353Btn.Click += new System.EventHandler(this.SetToRenesasIp353Btn_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.setToRenesasIp353Btn);
            this.groupBox5.Location = new System.Drawing.Point(7, 327);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(372, 56);
            this.groupBox5.TabIndex = 23;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Default Configurations";
            // 
            // GtmMcsConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.gtmMcsCfgTreeView);
            this.Controls.Add(this.ExplanationTextBox);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(550, 450);
            this.Name = "GtmMcsConfig";
            this.Size = new System.Drawing.Size(550, 450);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView gtmMcsCfgTreeView;
        private System.Windows.Forms.TextBox ExplanationTextBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckedListBox channelListBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckedListBox clusterListBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox ramSizeComboBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button selectCustomFileButton;
        private System.Windows.Forms.ListBox gtmFileListBox;
        private System.Windows.Forms.Button setToRenesasIp353Btn;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}

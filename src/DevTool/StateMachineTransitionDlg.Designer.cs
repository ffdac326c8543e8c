namespace DevTool
{
    partial class StateMachineTransitionDlg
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
            this.transitionLabel = new System.Windows.Forms.Label();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.HelpBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.designNoteTextBox = new System.Windows.Forms.TextBox();
            this.designNoteLabel = new System.Windows.Forms.Label();
            this.raisePriorityBtn = new System.Windows.Forms.Button();
            this.lowerPriorityBtn = new System.Windows.Forms.Button();
            this.transitionListBox = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // transitionLabel
            // 
            this.transitionLabel.AutoSize = true;
            this.transitionLabel.Location = new System.Drawing.Point(9, 11);
            this.transitionLabel.Name = "transitionLabel";
            this.transitionLabel.Size = new System.Drawing.Size(84, 13);
            this.transitionLabel.TabIndex = 0;
            this.transitionLabel.Text = "Transition Event";
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(12, 27);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(241, 365);
            this.treeView1.TabIndex = 1;
            this.toolTip1.SetToolTip(this.treeView1, "Select event trigger for the transition");
            this.treeView1.DoubleClick += new System.EventHandler(this.TreeView1_DoubleClick);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView1_AfterSelect);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(281, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Transition Priority";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(514, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "highest";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(512, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "lowest";
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(112, 550);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 6;
            this.okBtn.Text = "Ok";
            this.toolTip1.SetToolTip(this.okBtn, "Close this dialog, saving any changes");
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.Explicit_Ok_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(238, 550);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 7;
            this.cancelBtn.Text = "Cancel";
            this.toolTip1.SetToolTip(this.cancelBtn, "Close this dialog, discarding any changes");
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // HelpBtn
            // 
            this.HelpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.HelpBtn.Location = new System.Drawing.Point(364, 550);
            this.HelpBtn.Name = "HelpBtn";
            this.HelpBtn.Size = new System.Drawing.Size(75, 23);
            this.HelpBtn.TabIndex = 8;
            this.HelpBtn.Text = "Help";
            this.toolTip1.SetToolTip(this.HelpBtn, "Open the help manual section that covers this dialog\'");
            this.HelpBtn.UseVisualStyleBackColor = true;
            this.HelpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // designNoteTextBox
            // 
            this.designNoteTextBox.AcceptsReturn = true;
            this.designNoteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.designNoteTextBox.Location = new System.Drawing.Point(11, 429);
            this.designNoteTextBox.Multiline = true;
            this.designNoteTextBox.Name = "designNoteTextBox";
            this.designNoteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.designNoteTextBox.Size = new System.Drawing.Size(538, 100);
            this.designNoteTextBox.TabIndex = 10;
            this.toolTip1.SetToolTip(this.designNoteTextBox, "These design notes appear as hint text when the mouse hovers over the transition");
            this.designNoteTextBox.WordWrap = false;
            // 
            // designNoteLabel
            // 
            this.designNoteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.designNoteLabel.AutoSize = true;
            this.designNoteLabel.Location = new System.Drawing.Point(12, 413);
            this.designNoteLabel.Name = "designNoteLabel";
            this.designNoteLabel.Size = new System.Drawing.Size(66, 13);
            this.designNoteLabel.TabIndex = 9;
            this.designNoteLabel.Text = "Design Note";
            // 
            // raisePriorityBtn
            // 
            this.raisePriorityBtn.Image = global::DevTool.Properties.Resources.RaisePriority;
            this.raisePriorityBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.raisePriorityBtn.Location = new System.Drawing.Point(401, 133);
            this.raisePriorityBtn.Name = "raisePriorityBtn";
            this.raisePriorityBtn.Size = new System.Drawing.Size(108, 29);
            this.raisePriorityBtn.TabIndex = 12;
            this.raisePriorityBtn.Text = "Raise Priority";
            this.raisePriorityBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.raisePriorityBtn.UseVisualStyleBackColor = true;
            this.raisePriorityBtn.Click += new System.EventHandler(this.RaiseOrLowerPriorityBtn_Click);
            // 
            // lowerPriorityBtn
            // 
            this.lowerPriorityBtn.Image = global::DevTool.Properties.Resources.LowerPriority;
            this.lowerPriorityBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lowerPriorityBtn.Location = new System.Drawing.Point(284, 133);
            this.lowerPriorityBtn.Name = "lowerPriorityBtn";
            this.lowerPriorityBtn.Size = new System.Drawing.Size(108, 29);
            this.lowerPriorityBtn.TabIndex = 11;
            this.lowerPriorityBtn.Text = "Lower Priority";
            this.lowerPriorityBtn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lowerPriorityBtn.UseVisualStyleBackColor = true;
            this.lowerPriorityBtn.Click += new System.EventHandler(this.RaiseOrLowerPriorityBtn_Click);
            // 
            // transitionListBox
            // 
            this.transitionListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.transitionListBox.FormattingEnabled = true;
            this.transitionListBox.Location = new System.Drawing.Point(284, 32);
            this.transitionListBox.Name = "transitionListBox";
            this.transitionListBox.Size = new System.Drawing.Size(224, 95);
            this.transitionListBox.TabIndex = 13;
            this.transitionListBox.SelectedIndexChanged += new System.EventHandler(this.ListBox1_SelectedIndexChanged_1);
            // 
            // StateMachineTransitionDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(562, 589);
            this.Controls.Add(this.transitionListBox);
            this.Controls.Add(this.raisePriorityBtn);
            this.Controls.Add(this.lowerPriorityBtn);
            this.Controls.Add(this.designNoteTextBox);
            this.Controls.Add(this.designNoteLabel);
            this.Controls.Add(this.HelpBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.transitionLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StateMachineTransitionDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Transition Properties";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label transitionLabel;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button HelpBtn;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label designNoteLabel;
        private System.Windows.Forms.TextBox designNoteTextBox;
        private System.Windows.Forms.Button lowerPriorityBtn;
        private System.Windows.Forms.Button raisePriorityBtn;
        private System.Windows.Forms.ListBox transitionListBox;
    }
}

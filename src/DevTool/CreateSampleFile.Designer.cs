namespace DevTool
{
    partial class CreateSampleFile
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
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.optionTemplateBtn = new System.Windows.Forms.RadioButton();
            this.functionNameTextBox = new System.Windows.Forms.TextBox();
            this.functionNameGroupBox = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.explanationTextBox = new System.Windows.Forms.TextBox();
            this.useLineCommentsBtn = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.useBlockCommentsBtn = new System.Windows.Forms.RadioButton();
            this.optionsGroupBox.SuspendLayout();
            this.functionNameGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(12, 362);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 0;
            this.okBtn.Text = "&Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(133, 362);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGroupBox.Controls.Add(this.optionTemplateBtn);
            this.optionsGroupBox.Location = new System.Drawing.Point(12, 12);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(528, 66);
            this.optionsGroupBox.TabIndex = 2;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Create File Options";
            // 
            // optionTemplateBtn
            // 
            this.optionTemplateBtn.AutoSize = true;
            this.optionTemplateBtn.Location = new System.Drawing.Point(15, 28);
            this.optionTemplateBtn.Name = "optionTemplateBtn";
            this.optionTemplateBtn.Size = new System.Drawing.Size(137, 17);
            this.optionTemplateBtn.TabIndex = 1;
            this.optionTemplateBtn.Text = "Option Template Button";
            this.optionTemplateBtn.UseVisualStyleBackColor = true;
            this.optionTemplateBtn.Click += new System.EventHandler(this.OptionTemplateBtn_Click);
            // 
            // functionNameTextBox
            // 
            this.functionNameTextBox.Location = new System.Drawing.Point(6, 26);
            this.functionNameTextBox.Name = "functionNameTextBox";
            this.functionNameTextBox.Size = new System.Drawing.Size(184, 20);
            this.functionNameTextBox.TabIndex = 3;
            this.functionNameTextBox.TextChanged += new System.EventHandler(this.FunctionNameTextBox_TextChanged);
            // 
            // functionNameGroupBox
            // 
            this.functionNameGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.functionNameGroupBox.Controls.Add(this.functionNameTextBox);
            this.functionNameGroupBox.Location = new System.Drawing.Point(12, 285);
            this.functionNameGroupBox.Name = "functionNameGroupBox";
            this.functionNameGroupBox.Size = new System.Drawing.Size(196, 61);
            this.functionNameGroupBox.TabIndex = 4;
            this.functionNameGroupBox.TabStop = false;
            this.functionNameGroupBox.Text = "Function Name";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 165);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 48;
            this.label2.Text = "Notes:";
            // 
            // explanationTextBox
            // 
            this.explanationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.explanationTextBox.Location = new System.Drawing.Point(13, 181);
            this.explanationTextBox.Multiline = true;
            this.explanationTextBox.Name = "explanationTextBox";
            this.explanationTextBox.Size = new System.Drawing.Size(527, 89);
            this.explanationTextBox.TabIndex = 47;
            // 
            // useLineCommentsBtn
            // 
            this.useLineCommentsBtn.AutoSize = true;
            this.useLineCommentsBtn.Checked = true;
            this.useLineCommentsBtn.Location = new System.Drawing.Point(15, 28);
            this.useLineCommentsBtn.Name = "useLineCommentsBtn";
            this.useLineCommentsBtn.Size = new System.Drawing.Size(147, 17);
            this.useLineCommentsBtn.TabIndex = 1;
            this.useLineCommentsBtn.TabStop = true;
            this.useLineCommentsBtn.Text = "// Line comments like this";
            this.useLineCommentsBtn.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.useBlockCommentsBtn);
            this.groupBox1.Controls.Add(this.useLineCommentsBtn);
            this.groupBox1.Location = new System.Drawing.Point(12, 96);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(528, 66);
            this.groupBox1.TabIndex = 49;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Comment Style";
            // 
            // useBlockCommentsBtn
            // 
            this.useBlockCommentsBtn.AutoSize = true;
            this.useBlockCommentsBtn.Location = new System.Drawing.Point(195, 28);
            this.useBlockCommentsBtn.Name = "useBlockCommentsBtn";
            this.useBlockCommentsBtn.Size = new System.Drawing.Size(189, 17);
            this.useBlockCommentsBtn.TabIndex = 2;
            this.useBlockCommentsBtn.Text = "/* Block-style comments like this */";
            this.useBlockCommentsBtn.UseVisualStyleBackColor = true;
            // 
            // CreateSampleFile
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(552, 397);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.explanationTextBox);
            this.Controls.Add(this.functionNameGroupBox);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Name = "CreateSampleFile";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "_tbd_title_";

            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            this.functionNameGroupBox.ResumeLayout(false);
            this.functionNameGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.GroupBox optionsGroupBox;
        private System.Windows.Forms.RadioButton optionTemplateBtn;
        private System.Windows.Forms.TextBox functionNameTextBox;
        private System.Windows.Forms.GroupBox functionNameGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox explanationTextBox;
        private System.Windows.Forms.RadioButton useLineCommentsBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton useBlockCommentsBtn;

    }
}

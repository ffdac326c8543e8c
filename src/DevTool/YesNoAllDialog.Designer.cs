using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevTool {
    partial class YesNoAllDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(YesNoAllDialog));
            this.NoAllBtn = new System.Windows.Forms.Button();
            this.YesAllBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.fileCheckboxList = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // NoAllBtn
            // 
            this.NoAllBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.NoAllBtn.Location = new System.Drawing.Point(316, 253);
            this.NoAllBtn.Name = "NoAllBtn";
            this.NoAllBtn.Size = new System.Drawing.Size(100, 23);
            this.NoAllBtn.TabIndex = 1;
            this.NoAllBtn.Text = "&No to All";
            this.NoAllBtn.UseVisualStyleBackColor = true;
            this.NoAllBtn.Click += new System.EventHandler(this.ButtonClick);
            // 
            // YesAllBtn
            // 
            this.YesAllBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.YesAllBtn.Location = new System.Drawing.Point(175, 253);
            this.YesAllBtn.Name = "YesAllBtn";
            this.YesAllBtn.Size = new System.Drawing.Size(100, 23);
            this.YesAllBtn.TabIndex = 3;
            this.YesAllBtn.Text = "&Yes to All";
            this.YesAllBtn.UseVisualStyleBackColor = true;
            this.YesAllBtn.Click += new System.EventHandler(this.ButtonClick);
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.okBtn.Location = new System.Drawing.Point(34, 253);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(100, 23);
            this.okBtn.TabIndex = 0;
            this.okBtn.Text = "&Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new EventHandler(ButtonClick);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(457, 253);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(100, 23);
            this.cancelBtn.TabIndex = 2;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.ButtonClick);
            // 
            // fileCheckboxList
            // 
            this.fileCheckboxList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.fileCheckboxList.BackColor = System.Drawing.SystemColors.ControlLight;
            this.fileCheckboxList.CheckOnClick = true;
            this.fileCheckboxList.FormattingEnabled = true;
            this.fileCheckboxList.Location = new System.Drawing.Point(12, 16);
            this.fileCheckboxList.Name = "fileCheckboxList";
            this.fileCheckboxList.Size = new System.Drawing.Size(564, 214);
            this.fileCheckboxList.TabIndex = 4;
            // 
            // YesNoAllDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(588, 294);
            this.ControlBox = false;
            this.Controls.Add(this.fileCheckboxList);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.NoAllBtn);
            this.Controls.Add(this.YesAllBtn);
            this.Controls.Add(this.okBtn);
            this.Name = "YesNoAllDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "YesNoAllDialog";
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button NoAllBtn;
        private System.Windows.Forms.Button YesAllBtn;
        private Button okBtn;
        private Button cancelBtn;
        private CheckedListBox fileCheckboxList;





    }
}

/*
 * Creates the sixteen check boxes, with the first one disabled so the user cannot clear it, and
 * wires the button clicks to their handlers.
 */
using System.Windows.Forms;

namespace DevTool.Source.Forms
{
    public partial class WorkshopOccupyDlg : TopDialog
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.namesGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBoxWorkshop15 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop14 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop13 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop0 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop12 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop1 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop11 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop2 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop10 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop3 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop9 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop4 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop8 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop5 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop7 = new System.Windows.Forms.CheckBox();
            this.checkBoxWorkshop6 = new System.Windows.Forms.CheckBox();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.helpBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.leaveAllBtn = new System.Windows.Forms.Button();
            this.occupyAllBtn = new System.Windows.Forms.Button();
            this.optionsBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.namesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // namesGroupBox
            // 
            this.namesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop15);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop14);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop13);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop0);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop12);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop1);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop11);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop2);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop10);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop3);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop9);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop4);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop8);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop5);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop7);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop6);
            this.namesGroupBox.Location = new System.Drawing.Point(41, 24);
            this.namesGroupBox.Name = "namesGroupBox";
            this.namesGroupBox.Size = new System.Drawing.Size(210, 456);
            this.namesGroupBox.TabIndex = 33;
            this.namesGroupBox.TabStop = false;
            this.namesGroupBox.Text = "Workshops Names";
            // 
            // checkBoxWorkshop15
            // 
            this.checkBoxWorkshop15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop15.AutoSize = true;
            this.checkBoxWorkshop15.Location = new System.Drawing.Point(13, 428);
            this.checkBoxWorkshop15.Name = "checkBoxWorkshop15";
            this.checkBoxWorkshop15.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop15.TabIndex = 30;
            this.checkBoxWorkshop15.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop15, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop15.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop14
            // 
            this.checkBoxWorkshop14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop14.AutoSize = true;
            this.checkBoxWorkshop14.Location = new System.Drawing.Point(13, 402);
            this.checkBoxWorkshop14.Name = "checkBoxWorkshop14";
            this.checkBoxWorkshop14.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop14.TabIndex = 28;
            this.checkBoxWorkshop14.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop14, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop14.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop13
            // 
            this.checkBoxWorkshop13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop13.AutoSize = true;
            this.checkBoxWorkshop13.Location = new System.Drawing.Point(13, 376);
            this.checkBoxWorkshop13.Name = "checkBoxWorkshop13";
            this.checkBoxWorkshop13.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop13.TabIndex = 26;
            this.checkBoxWorkshop13.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop13, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop13.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop0
            // 
            this.checkBoxWorkshop0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop0.AutoSize = true;
            this.checkBoxWorkshop0.Enabled = false;
            this.checkBoxWorkshop0.Location = new System.Drawing.Point(13, 31);
            this.checkBoxWorkshop0.Name = "checkBoxWorkshop0";
            this.checkBoxWorkshop0.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop0.TabIndex = 5;
            this.checkBoxWorkshop0.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop0, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop0.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop12
            // 
            this.checkBoxWorkshop12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop12.AutoSize = true;
            this.checkBoxWorkshop12.Location = new System.Drawing.Point(13, 350);
            this.checkBoxWorkshop12.Name = "checkBoxWorkshop12";
            this.checkBoxWorkshop12.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop12.TabIndex = 24;
            this.checkBoxWorkshop12.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop12, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop12.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop1
            // 
            this.checkBoxWorkshop1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop1.AutoSize = true;
            this.checkBoxWorkshop1.Location = new System.Drawing.Point(13, 57);
            this.checkBoxWorkshop1.Name = "checkBoxWorkshop1";
            this.checkBoxWorkshop1.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop1.TabIndex = 6;
            this.checkBoxWorkshop1.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop1, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop1.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop11
            // 
            this.checkBoxWorkshop11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop11.AutoSize = true;
            this.checkBoxWorkshop11.Location = new System.Drawing.Point(13, 321);
            this.checkBoxWorkshop11.Name = "checkBoxWorkshop11";
            this.checkBoxWorkshop11.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop11.TabIndex = 22;
            this.checkBoxWorkshop11.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop11, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop11.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop2
            // 
            this.checkBoxWorkshop2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop2.AutoSize = true;
            this.checkBoxWorkshop2.Location = new System.Drawing.Point(13, 83);
            this.checkBoxWorkshop2.Name = "checkBoxWorkshop2";
            this.checkBoxWorkshop2.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop2.TabIndex = 7;
            this.checkBoxWorkshop2.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop2, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop2.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop10
            // 
            this.checkBoxWorkshop10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop10.AutoSize = true;
            this.checkBoxWorkshop10.Location = new System.Drawing.Point(13, 295);
            this.checkBoxWorkshop10.Name = "checkBoxWorkshop10";
            this.checkBoxWorkshop10.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop10.TabIndex = 20;
            this.checkBoxWorkshop10.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop10, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop10.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop3
            // 
            this.checkBoxWorkshop3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop3.AutoSize = true;
            this.checkBoxWorkshop3.Location = new System.Drawing.Point(13, 109);
            this.checkBoxWorkshop3.Name = "checkBoxWorkshop3";
            this.checkBoxWorkshop3.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop3.TabIndex = 8;
            this.checkBoxWorkshop3.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop3, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop3.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop9
            // 
            this.checkBoxWorkshop9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop9.AutoSize = true;
            this.checkBoxWorkshop9.Location = new System.Drawing.Point(13, 269);
            this.checkBoxWorkshop9.Name = "checkBoxWorkshop9";
            this.checkBoxWorkshop9.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop9.TabIndex = 18;
            this.checkBoxWorkshop9.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop9, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop9.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop4
            // 
            this.checkBoxWorkshop4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop4.AutoSize = true;
            this.checkBoxWorkshop4.Location = new System.Drawing.Point(13, 138);
            this.checkBoxWorkshop4.Name = "checkBoxWorkshop4";
            this.checkBoxWorkshop4.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop4.TabIndex = 11;
            this.checkBoxWorkshop4.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop4, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop4.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop8
            // 
            this.checkBoxWorkshop8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop8.AutoSize = true;
            this.checkBoxWorkshop8.Location = new System.Drawing.Point(13, 243);
            this.checkBoxWorkshop8.Name = "checkBoxWorkshop8";
            this.checkBoxWorkshop8.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop8.TabIndex = 16;
            this.checkBoxWorkshop8.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop8, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop8.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop5
            // 
            this.checkBoxWorkshop5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop5.AutoSize = true;
            this.checkBoxWorkshop5.Location = new System.Drawing.Point(13, 164);
            this.checkBoxWorkshop5.Name = "checkBoxWorkshop5";
            this.checkBoxWorkshop5.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop5.TabIndex = 10;
            this.checkBoxWorkshop5.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop5, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop5.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop7
            // 
            this.checkBoxWorkshop7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop7.AutoSize = true;
            this.checkBoxWorkshop7.Location = new System.Drawing.Point(13, 216);
            this.checkBoxWorkshop7.Name = "checkBoxWorkshop7";
            this.checkBoxWorkshop7.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop7.TabIndex = 14;
            this.checkBoxWorkshop7.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop7, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop7.UseVisualStyleBackColor = true;
            // 
            // checkBoxWorkshop6
            // 
            this.checkBoxWorkshop6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxWorkshop6.AutoSize = true;
            this.checkBoxWorkshop6.Location = new System.Drawing.Point(13, 190);
            this.checkBoxWorkshop6.Name = "checkBoxWorkshop6";
            this.checkBoxWorkshop6.Size = new System.Drawing.Size(75, 17);
            this.checkBoxWorkshop6.TabIndex = 12;
            this.checkBoxWorkshop6.Text = "Workshop";
            this.toolTip1.SetToolTip(this.checkBoxWorkshop6, "Check (or clear) to cause the window to appear (or not appear) in this workshop");
            this.checkBoxWorkshop6.UseVisualStyleBackColor = true;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(291, 360);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(98, 23);
            this.cancelBtn.TabIndex = 36;
            this.cancelBtn.Text = "&Cancel";
            this.toolTip1.SetToolTip(this.cancelBtn, "Close this dialog, discarding any changes");
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // helpBtn
            // 
            this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBtn.Location = new System.Drawing.Point(291, 386);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(98, 23);
            this.helpBtn.TabIndex = 35;
            this.helpBtn.Text = "&Help";
            this.toolTip1.SetToolTip(this.helpBtn, "Open the help manual section that covers this dialog");
            this.helpBtn.UseVisualStyleBackColor = true;
            this.helpBtn.Click += this.HelpBtn_Click;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(291, 334);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(98, 23);
            this.okBtn.TabIndex = 34;
            this.okBtn.Text = "&Ok";
            this.toolTip1.SetToolTip(this.okBtn, "Close this dialog applying all changes");
            this.okBtn.UseVisualStyleBackColor = true;
            // 
            // leaveAllBtn
            // 
            this.leaveAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.leaveAllBtn.Location = new System.Drawing.Point(291, 144);
            this.leaveAllBtn.Name = "leaveAllBtn";
            this.leaveAllBtn.Size = new System.Drawing.Size(98, 23);
            this.leaveAllBtn.TabIndex = 38;
            this.leaveAllBtn.Text = "&Leave All";
            this.toolTip1.SetToolTip(this.leaveAllBtn, "Remove this window from all workshops");
            this.leaveAllBtn.UseVisualStyleBackColor = true;
            this.leaveAllBtn.Click += this.HandleOccupyLeaveAll;
            // 
            // occupyAllBtn
            // 
            this.occupyAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.occupyAllBtn.Location = new System.Drawing.Point(291, 118);
            this.occupyAllBtn.Name = "occupyAllBtn";
            this.occupyAllBtn.Size = new System.Drawing.Size(98, 23);
            this.occupyAllBtn.TabIndex = 37;
            this.occupyAllBtn.Text = "Occupy &All";
            this.toolTip1.SetToolTip(this.occupyAllBtn, "Add this window to all workshops");
            this.occupyAllBtn.UseVisualStyleBackColor = true;
            this.occupyAllBtn.Click += this.HandleOccupyLeaveAll;
            // 
            // optionsBtn
            // 
            this.optionsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsBtn.Location = new System.Drawing.Point(291, 196);
            this.optionsBtn.Name = "optionsBtn";
            this.optionsBtn.Size = new System.Drawing.Size(98, 23);
            this.optionsBtn.TabIndex = 39;
            this.optionsBtn.Text = "O&ptions ...";
            this.toolTip1.SetToolTip(this.optionsBtn, "Open the workshop options dialog box");
            this.optionsBtn.UseVisualStyleBackColor = true;
            this.optionsBtn.Click += this.OptionsBtn_Click;
            // 
            // WorkshopOccupyDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(435, 505);
            this.Controls.Add(this.optionsBtn);
            this.Controls.Add(this.leaveAllBtn);
            this.Controls.Add(this.occupyAllBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.namesGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkshopOccupyDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Occupy Workshop";
            this.namesGroupBox.ResumeLayout(false);
            this.namesGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

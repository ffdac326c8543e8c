namespace DevTool {
    partial class WorkshopDlg {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.enableDisableGroupBox = new System.Windows.Forms.GroupBox();
            this.disableRadioBtn = new System.Windows.Forms.RadioButton();
            this.enableRadioBtn = new System.Windows.Forms.RadioButton();
            this.okBtn = new System.Windows.Forms.Button();
            this.helpBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.explanationTextBox = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop0 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop0 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop1 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop1 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop2 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop2 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop3 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop3 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop4 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop4 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop5 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop5 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop6 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop6 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop7 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop7 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop8 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop8 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop9 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop9 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop10 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop10 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop11 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop11 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop12 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop12 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop13 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop13 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop14 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop14 = new System.Windows.Forms.TextBox();
            this.checkBoxWorkshop15 = new System.Windows.Forms.CheckBox();
            this.textBoxWorkshop15 = new System.Windows.Forms.TextBox();
            this.namesGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.enableDisableGroupBox.SuspendLayout();
            this.namesGroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            //
            // enableDisableGroupBox
            //
            this.enableDisableGroupBox.Controls.Add(this.disableRadioBtn);
            this.enableDisableGroupBox.Controls.Add(this.enableRadioBtn);
            this.enableDisableGroupBox.Location = new System.Drawing.Point(14, 12);
            this.enableDisableGroupBox.Name = "enableDisableGroupBox";
            this.enableDisableGroupBox.Size = new System.Drawing.Size(340, 66);
            this.enableDisableGroupBox.TabIndex = 2;
            this.enableDisableGroupBox.TabStop = false;
            this.enableDisableGroupBox.Text = "Enable/Disable All Workshops";
            //
            // disableRadioBtn
            //
            this.disableRadioBtn.AutoSize = true;
            this.disableRadioBtn.Location = new System.Drawing.Point(202, 31);
            this.disableRadioBtn.Name = "disableRadioBtn";
            this.disableRadioBtn.Size = new System.Drawing.Size(60, 17);
            this.disableRadioBtn.TabIndex = 1;
            this.disableRadioBtn.Text = "&Disable";
            this.disableRadioBtn.UseVisualStyleBackColor = true;
            this.disableRadioBtn.CheckedChanged += new System.EventHandler(this.RadioButton1_CheckedChanged);
            //
            // enableRadioBtn
            //
            this.enableRadioBtn.AutoSize = true;
            this.enableRadioBtn.Checked = true;
            this.enableRadioBtn.Location = new System.Drawing.Point(80, 31);
            this.enableRadioBtn.Name = "enableRadioBtn";
            this.enableRadioBtn.Size = new System.Drawing.Size(58, 17);
            this.enableRadioBtn.TabIndex = 0;
            this.enableRadioBtn.TabStop = true;
            this.enableRadioBtn.Text = "&Enable";
            this.enableRadioBtn.UseVisualStyleBackColor = true;
            this.enableRadioBtn.CheckedChanged += new System.EventHandler(this.RadioButton1_CheckedChanged);
            //
            // okBtn
            //
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(12, 431);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(98, 23);
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "&Ok";
            this.toolTip1.SetToolTip(this.okBtn, "Close this dialog applying all changes");
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
            //
            // helpBtn
            //
            this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpBtn.Location = new System.Drawing.Point(256, 431);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(98, 23);
            this.helpBtn.TabIndex = 4;
            this.helpBtn.Text = "&Help";
            this.toolTip1.SetToolTip(this.helpBtn, "Open the help manual section that covers this dialog");
            this.helpBtn.UseVisualStyleBackColor = true;
            this.helpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            //
            // cancelBtn
            //
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(134, 431);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(98, 23);
            this.cancelBtn.TabIndex = 5;
            this.cancelBtn.Text = "&Cancel";
            this.toolTip1.SetToolTip(this.cancelBtn, "Close this dialog, discarding any changes");
            this.cancelBtn.UseVisualStyleBackColor = true;
            //
            // explanationTextBox
            //
            this.explanationTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.explanationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.explanationTextBox.Location = new System.Drawing.Point(6, 19);
            this.explanationTextBox.Multiline = true;
            this.explanationTextBox.Name = "explanationTextBox";
            this.explanationTextBox.ReadOnly = true;
            this.explanationTextBox.Size = new System.Drawing.Size(327, 299);
            this.explanationTextBox.TabIndex = 6;
            //
            // checkBoxWorkshop0
            //
            this.checkBoxWorkshop0.AutoSize = true;
            this.checkBoxWorkshop0.Enabled = false;
            this.checkBoxWorkshop0.Location = new System.Drawing.Point(13, 31);
            this.checkBoxWorkshop0.Name = "checkBoxWorkshop0";
            this.checkBoxWorkshop0.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop0.TabIndex = 0;
            this.checkBoxWorkshop0.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop0
            //
            this.textBoxWorkshop0.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop0.Enabled = false;
            this.textBoxWorkshop0.Location = new System.Drawing.Point(34, 28);
            this.textBoxWorkshop0.Name = "textBoxWorkshop0";
            this.textBoxWorkshop0.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop0.TabIndex = 1;
            this.textBoxWorkshop0.Text = "All";
            //
            // checkBoxWorkshop1
            //
            this.checkBoxWorkshop1.AutoSize = true;
            this.checkBoxWorkshop1.Location = new System.Drawing.Point(13, 57);
            this.checkBoxWorkshop1.Name = "checkBoxWorkshop1";
            this.checkBoxWorkshop1.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop1.TabIndex = 2;
            this.checkBoxWorkshop1.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop1
            //
            this.textBoxWorkshop1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop1.Enabled = false;
            this.textBoxWorkshop1.Location = new System.Drawing.Point(34, 54);
            this.textBoxWorkshop1.Name = "textBoxWorkshop1";
            this.textBoxWorkshop1.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop1.TabIndex = 3;
            //
            // checkBoxWorkshop2
            //
            this.checkBoxWorkshop2.AutoSize = true;
            this.checkBoxWorkshop2.Location = new System.Drawing.Point(13, 83);
            this.checkBoxWorkshop2.Name = "checkBoxWorkshop2";
            this.checkBoxWorkshop2.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop2.TabIndex = 4;
            this.checkBoxWorkshop2.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop2
            //
            this.textBoxWorkshop2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop2.Enabled = false;
            this.textBoxWorkshop2.Location = new System.Drawing.Point(34, 80);
            this.textBoxWorkshop2.Name = "textBoxWorkshop2";
            this.textBoxWorkshop2.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop2.TabIndex = 5;
            //
            // checkBoxWorkshop3
            //
            this.checkBoxWorkshop3.AutoSize = true;
            this.checkBoxWorkshop3.Location = new System.Drawing.Point(13, 109);
            this.checkBoxWorkshop3.Name = "checkBoxWorkshop3";
            this.checkBoxWorkshop3.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop3.TabIndex = 6;
            this.checkBoxWorkshop3.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop3
            //
            this.textBoxWorkshop3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop3.Enabled = false;
            this.textBoxWorkshop3.Location = new System.Drawing.Point(34, 106);
            this.textBoxWorkshop3.Name = "textBoxWorkshop3";
            this.textBoxWorkshop3.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop3.TabIndex = 7;
            //
            // checkBoxWorkshop4
            //
            this.checkBoxWorkshop4.AutoSize = true;
            this.checkBoxWorkshop4.Location = new System.Drawing.Point(13, 138);
            this.checkBoxWorkshop4.Name = "checkBoxWorkshop4";
            this.checkBoxWorkshop4.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop4.TabIndex = 8;
            this.checkBoxWorkshop4.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop4
            //
            this.textBoxWorkshop4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop4.Enabled = false;
            this.textBoxWorkshop4.Location = new System.Drawing.Point(34, 135);
            this.textBoxWorkshop4.Name = "textBoxWorkshop4";
            this.textBoxWorkshop4.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop4.TabIndex = 9;
            //
            // checkBoxWorkshop5
            //
            this.checkBoxWorkshop5.AutoSize = true;
            this.checkBoxWorkshop5.Location = new System.Drawing.Point(13, 164);
            this.checkBoxWorkshop5.Name = "checkBoxWorkshop5";
            this.checkBoxWorkshop5.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop5.TabIndex = 10;
            this.checkBoxWorkshop5.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop5
            //
            this.textBoxWorkshop5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop5.Enabled = false;
            this.textBoxWorkshop5.Location = new System.Drawing.Point(34, 161);
            this.textBoxWorkshop5.Name = "textBoxWorkshop5";
            this.textBoxWorkshop5.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop5.TabIndex = 11;
            //
            // checkBoxWorkshop6
            //
            this.checkBoxWorkshop6.AutoSize = true;
            this.checkBoxWorkshop6.Location = new System.Drawing.Point(13, 190);
            this.checkBoxWorkshop6.Name = "checkBoxWorkshop6";
            this.checkBoxWorkshop6.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop6.TabIndex = 12;
            this.checkBoxWorkshop6.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop6
            //
            this.textBoxWorkshop6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop6.Enabled = false;
            this.textBoxWorkshop6.Location = new System.Drawing.Point(34, 187);
            this.textBoxWorkshop6.Name = "textBoxWorkshop6";
            this.textBoxWorkshop6.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop6.TabIndex = 13;
            //
            // checkBoxWorkshop7
            //
            this.checkBoxWorkshop7.AutoSize = true;
            this.checkBoxWorkshop7.Location = new System.Drawing.Point(13, 216);
            this.checkBoxWorkshop7.Name = "checkBoxWorkshop7";
            this.checkBoxWorkshop7.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop7.TabIndex = 14;
            this.checkBoxWorkshop7.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop7
            //
            this.textBoxWorkshop7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop7.Enabled = false;
            this.textBoxWorkshop7.Location = new System.Drawing.Point(34, 213);
            this.textBoxWorkshop7.Name = "textBoxWorkshop7";
            this.textBoxWorkshop7.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop7.TabIndex = 15;
            //
            // checkBoxWorkshop8
            //
            this.checkBoxWorkshop8.AutoSize = true;
            this.checkBoxWorkshop8.Location = new System.Drawing.Point(13, 243);
            this.checkBoxWorkshop8.Name = "checkBoxWorkshop8";
            this.checkBoxWorkshop8.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop8.TabIndex = 16;
            this.checkBoxWorkshop8.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop8
            //
            this.textBoxWorkshop8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop8.Enabled = false;
            this.textBoxWorkshop8.Location = new System.Drawing.Point(34, 240);
            this.textBoxWorkshop8.Name = "textBoxWorkshop8";
            this.textBoxWorkshop8.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop8.TabIndex = 17;
            //
            // checkBoxWorkshop9
            //
            this.checkBoxWorkshop9.AutoSize = true;
            this.checkBoxWorkshop9.Location = new System.Drawing.Point(13, 269);
            this.checkBoxWorkshop9.Name = "checkBoxWorkshop9";
            this.checkBoxWorkshop9.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop9.TabIndex = 18;
            this.checkBoxWorkshop9.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop9
            //
            this.textBoxWorkshop9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop9.Enabled = false;
            this.textBoxWorkshop9.Location = new System.Drawing.Point(34, 266);
            this.textBoxWorkshop9.Name = "textBoxWorkshop9";
            this.textBoxWorkshop9.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop9.TabIndex = 19;
            //
            // checkBoxWorkshop10
            //
            this.checkBoxWorkshop10.AutoSize = true;
            this.checkBoxWorkshop10.Location = new System.Drawing.Point(13, 295);
            this.checkBoxWorkshop10.Name = "checkBoxWorkshop10";
            this.checkBoxWorkshop10.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop10.TabIndex = 20;
            this.checkBoxWorkshop10.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop10
            //
            this.textBoxWorkshop10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop10.Enabled = false;
            this.textBoxWorkshop10.Location = new System.Drawing.Point(34, 292);
            this.textBoxWorkshop10.Name = "textBoxWorkshop10";
            this.textBoxWorkshop10.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop10.TabIndex = 21;
            //
            // checkBoxWorkshop11
            //
            this.checkBoxWorkshop11.AutoSize = true;
            this.checkBoxWorkshop11.Location = new System.Drawing.Point(13, 321);
            this.checkBoxWorkshop11.Name = "checkBoxWorkshop11";
            this.checkBoxWorkshop11.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop11.TabIndex = 22;
            this.checkBoxWorkshop11.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop11
            //
            this.textBoxWorkshop11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop11.Enabled = false;
            this.textBoxWorkshop11.Location = new System.Drawing.Point(34, 318);
            this.textBoxWorkshop11.Name = "textBoxWorkshop11";
            this.textBoxWorkshop11.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop11.TabIndex = 23;
            //
            // checkBoxWorkshop12
            //
            this.checkBoxWorkshop12.AutoSize = true;
            this.checkBoxWorkshop12.Location = new System.Drawing.Point(13, 350);
            this.checkBoxWorkshop12.Name = "checkBoxWorkshop12";
            this.checkBoxWorkshop12.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop12.TabIndex = 24;
            this.checkBoxWorkshop12.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop12
            //
            this.textBoxWorkshop12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop12.Enabled = false;
            this.textBoxWorkshop12.Location = new System.Drawing.Point(34, 347);
            this.textBoxWorkshop12.Name = "textBoxWorkshop12";
            this.textBoxWorkshop12.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop12.TabIndex = 25;
            //
            // checkBoxWorkshop13
            //
            this.checkBoxWorkshop13.AutoSize = true;
            this.checkBoxWorkshop13.Location = new System.Drawing.Point(13, 376);
            this.checkBoxWorkshop13.Name = "checkBoxWorkshop13";
            this.checkBoxWorkshop13.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop13.TabIndex = 26;
            this.checkBoxWorkshop13.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop13
            //
            this.textBoxWorkshop13.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop13.Enabled = false;
            this.textBoxWorkshop13.Location = new System.Drawing.Point(34, 373);
            this.textBoxWorkshop13.Name = "textBoxWorkshop13";
            this.textBoxWorkshop13.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop13.TabIndex = 27;
            //
            // checkBoxWorkshop14
            //
            this.checkBoxWorkshop14.AutoSize = true;
            this.checkBoxWorkshop14.Location = new System.Drawing.Point(13, 402);
            this.checkBoxWorkshop14.Name = "checkBoxWorkshop14";
            this.checkBoxWorkshop14.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop14.TabIndex = 28;
            this.checkBoxWorkshop14.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop14
            //
            this.textBoxWorkshop14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop14.Enabled = false;
            this.textBoxWorkshop14.Location = new System.Drawing.Point(34, 399);
            this.textBoxWorkshop14.Name = "textBoxWorkshop14";
            this.textBoxWorkshop14.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop14.TabIndex = 29;
            //
            // checkBoxWorkshop15
            //
            this.checkBoxWorkshop15.AutoSize = true;
            this.checkBoxWorkshop15.Location = new System.Drawing.Point(13, 428);
            this.checkBoxWorkshop15.Name = "checkBoxWorkshop15";
            this.checkBoxWorkshop15.Size = new System.Drawing.Size(15, 14);
            this.checkBoxWorkshop15.TabIndex = 30;
            this.checkBoxWorkshop15.UseVisualStyleBackColor = true;
            //
            // textBoxWorkshop15
            //
            this.textBoxWorkshop15.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxWorkshop15.Enabled = false;
            this.textBoxWorkshop15.Location = new System.Drawing.Point(34, 425);
            this.textBoxWorkshop15.Name = "textBoxWorkshop15";
            this.textBoxWorkshop15.Size = new System.Drawing.Size(175, 20);
            this.textBoxWorkshop15.TabIndex = 31;
            //
            // namesGroupBox
            //
            this.namesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop15);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop15);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop14);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop14);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop13);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop13);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop12);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop0);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop12);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop0);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop11);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop1);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop11);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop1);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop10);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop2);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop10);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop2);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop9);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop3);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop9);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop3);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop8);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop4);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop8);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop4);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop7);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop5);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop7);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop5);
            this.namesGroupBox.Controls.Add(this.textBoxWorkshop6);
            this.namesGroupBox.Controls.Add(this.checkBoxWorkshop6);
            this.namesGroupBox.Location = new System.Drawing.Point(369, 12);
            this.namesGroupBox.Name = "namesGroupBox";
            this.namesGroupBox.Size = new System.Drawing.Size(215, 456);
            this.namesGroupBox.TabIndex = 32;
            this.namesGroupBox.TabStop = false;
            this.namesGroupBox.Text = "Workshops Names";
            //
            // groupBox3
            //
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox3.Controls.Add(this.explanationTextBox);
            this.groupBox3.Location = new System.Drawing.Point(14, 90);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(339, 324);
            this.groupBox3.TabIndex = 33;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Explanation";
            //
            // WorkshopDlg
            //
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(596, 483);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.namesGroupBox);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.enableDisableGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkshopDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Workshop Options";
            this.enableDisableGroupBox.ResumeLayout(false);
            this.enableDisableGroupBox.PerformLayout();
            this.namesGroupBox.ResumeLayout(false);
            this.namesGroupBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox enableDisableGroupBox;
        private System.Windows.Forms.RadioButton disableRadioBtn;
        private System.Windows.Forms.RadioButton enableRadioBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button helpBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.TextBox explanationTextBox;
        private System.Windows.Forms.CheckBox checkBoxWorkshop0;
        private System.Windows.Forms.TextBox textBoxWorkshop0;
        private System.Windows.Forms.CheckBox checkBoxWorkshop1;
        private System.Windows.Forms.TextBox textBoxWorkshop1;
        private System.Windows.Forms.CheckBox checkBoxWorkshop2;
        private System.Windows.Forms.TextBox textBoxWorkshop2;
        private System.Windows.Forms.CheckBox checkBoxWorkshop3;
        private System.Windows.Forms.TextBox textBoxWorkshop3;
        private System.Windows.Forms.CheckBox checkBoxWorkshop4;
        private System.Windows.Forms.TextBox textBoxWorkshop4;
        private System.Windows.Forms.CheckBox checkBoxWorkshop5;
        private System.Windows.Forms.TextBox textBoxWorkshop5;
        private System.Windows.Forms.CheckBox checkBoxWorkshop6;
        private System.Windows.Forms.TextBox textBoxWorkshop6;
        private System.Windows.Forms.CheckBox checkBoxWorkshop7;
        private System.Windows.Forms.TextBox textBoxWorkshop7;
        private System.Windows.Forms.CheckBox checkBoxWorkshop8;
        private System.Windows.Forms.TextBox textBoxWorkshop8;
        private System.Windows.Forms.CheckBox checkBoxWorkshop9;
        private System.Windows.Forms.TextBox textBoxWorkshop9;
        private System.Windows.Forms.CheckBox checkBoxWorkshop10;
        private System.Windows.Forms.TextBox textBoxWorkshop10;
        private System.Windows.Forms.CheckBox checkBoxWorkshop11;
        private System.Windows.Forms.TextBox textBoxWorkshop11;
        private System.Windows.Forms.CheckBox checkBoxWorkshop12;
        private System.Windows.Forms.TextBox textBoxWorkshop12;
        private System.Windows.Forms.CheckBox checkBoxWorkshop13;
        private System.Windows.Forms.TextBox textBoxWorkshop13;
        private System.Windows.Forms.CheckBox checkBoxWorkshop14;
        private System.Windows.Forms.TextBox textBoxWorkshop14;
        private System.Windows.Forms.CheckBox checkBoxWorkshop15;
        private System.Windows.Forms.TextBox textBoxWorkshop15;
        private System.Windows.Forms.GroupBox namesGroupBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}

/*
 * Shows and edits the waveform view's display options: time or target clocks, which target
 * supplies the clock, the time unit and the digit counts, plus one channel mask per thread group A
 * to H for each target. The constructor reads the current values from the LogicAnalyzerWindow and
 * fills both target lists from Gasket. Only after that does it hook the change handlers, so the
 * initial filling raises none of them. Time and clock settings stay in the controls and two digit
 * fields until OkButton_Click copies them back. Thread-group masks are written to the window as
 * soon as each group's ChannelGroupDlg returns. The dialog's offset from the main window is kept
 * in static fields, so the next instance opens where the last one was moved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    class LogicAnalyzerOptionsDlg : Form
    {
        private System.ComponentModel.IContainer components;       // Required designer variable.

        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private RadioButton ClocksDisplay;
        private RadioButton TimeDisplay;
        private MainForm _form;
        private LogicAnalyzerWindow _logicAnalyzerWindow;
        private TextBox TimeLeadingDigits;
        private RadioButton TimePS;
        private RadioButton TimeNS;
        private RadioButton TimeUS;
        private Label label2;
        private TextBox TimeTrailingDigits;
        private Label label1;
        /// <summary>
        /// Offset of the dialog from the main window, shared by all instances together with _lastY.
        /// It starts at 100 pixels, is updated on every move, and is read by the constructor to
        /// place the next dialog.
        /// </summary>
        private static int _lastX = 100;
        private Label clockTargetLabel;
        private ComboBox ClockTarget;
        /// <summary>
        /// Last accepted digit counts. SetDigitText falls back to these when a box holds text that
        /// is not a non-negative integer, and OkButton_Click saves these rather than the box text.
        /// </summary>
        private int _leadingDigits;
        private int _trailingDigits;
        private Button ThreadC;
        private Button ThreadB;
        private Button ThreadA;
        private Button ThreadH;
        private Button ThreadG;
        private Button ThreadF;
        private Button ThreadE;
        private Button ThreadD;
        private Button OkButton;
        private Button CancelExplicitButton;
        private Button HelpExplicirButton;
        private static int _lastY = 100;
        private Label threadTargetLabel;
        private ComboBox ThreadTarget;
        private ToolTip toolTip1;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the designer-created ToolTip, so disposing it also releases the
            // tooltip.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.threadTargetLabel = new System.Windows.Forms.Label();
            this.ThreadTarget = new System.Windows.Forms.ComboBox();
            this.ThreadH = new System.Windows.Forms.Button();
            this.ThreadG = new System.Windows.Forms.Button();
            this.ThreadF = new System.Windows.Forms.Button();
            this.ThreadE = new System.Windows.Forms.Button();
            this.ThreadD = new System.Windows.Forms.Button();
            this.ThreadC = new System.Windows.Forms.Button();
            this.ThreadB = new System.Windows.Forms.Button();
            this.ThreadA = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.clockTargetLabel = new System.Windows.Forms.Label();
            this.ClockTarget = new System.Windows.Forms.ComboBox();
            this.ClocksDisplay = new System.Windows.Forms.RadioButton();
            this.TimeDisplay = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TimeTrailingDigits = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TimeLeadingDigits = new System.Windows.Forms.TextBox();
            this.TimePS = new System.Windows.Forms.RadioButton();
            this.TimeNS = new System.Windows.Forms.RadioButton();
            this.TimeUS = new System.Windows.Forms.RadioButton();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelExplicitButton = new System.Windows.Forms.Button();
            this.HelpExplicirButton = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.threadTargetLabel);
            this.groupBox2.Controls.Add(this.ThreadTarget);
            this.groupBox2.Controls.Add(this.ThreadH);
            this.groupBox2.Controls.Add(this.ThreadG);
            this.groupBox2.Controls.Add(this.ThreadF);
            this.groupBox2.Controls.Add(this.ThreadE);
            this.groupBox2.Controls.Add(this.ThreadD);
            this.groupBox2.Controls.Add(this.ThreadC);
            this.groupBox2.Controls.Add(this.ThreadB);
            this.groupBox2.Controls.Add(this.ThreadA);
            this.groupBox2.Location = new System.Drawing.Point(239, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(479, 281);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Configure Thread Groups";
            // 
            // threadTargetLabel
            // 
            this.threadTargetLabel.AutoSize = true;
            this.threadTargetLabel.Location = new System.Drawing.Point(305, 254);
            this.threadTargetLabel.Name = "threadTargetLabel";
            this.threadTargetLabel.Size = new System.Drawing.Size(38, 13);
            this.threadTargetLabel.TabIndex = 9;
            this.threadTargetLabel.Text = "Target";
            // 
            // ThreadTarget
            // 
            this.ThreadTarget.FormattingEnabled = true;
            this.ThreadTarget.Location = new System.Drawing.Point(178, 251);
            this.ThreadTarget.Name = "ThreadTarget";
            this.ThreadTarget.Size = new System.Drawing.Size(121, 21);
            this.ThreadTarget.TabIndex = 8;
            this.toolTip1.SetToolTip(this.ThreadTarget, "Select the target for the thread group");
            // 
            // ThreadH
            // 
            this.ThreadH.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadH.Location = new System.Drawing.Point(6, 222);
            this.ThreadH.Name = "ThreadH";
            this.ThreadH.Size = new System.Drawing.Size(467, 23);
            this.ThreadH.TabIndex = 7;
            this.ThreadH.Text = "button1";
            this.ThreadH.UseVisualStyleBackColor = true;
            // 
            // ThreadG
            // 
            this.ThreadG.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadG.Location = new System.Drawing.Point(6, 193);
            this.ThreadG.Name = "ThreadG";
            this.ThreadG.Size = new System.Drawing.Size(467, 23);
            this.ThreadG.TabIndex = 6;
            this.ThreadG.Text = "button1";
            this.ThreadG.UseVisualStyleBackColor = true;
            // 
            // ThreadF
            // 
            this.ThreadF.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadF.Location = new System.Drawing.Point(6, 164);
            this.ThreadF.Name = "ThreadF";
            this.ThreadF.Size = new System.Drawing.Size(467, 23);
            this.ThreadF.TabIndex = 5;
            this.ThreadF.Text = "button1";
            this.ThreadF.UseVisualStyleBackColor = true;
            // 
            // ThreadE
            // 
            this.ThreadE.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadE.Location = new System.Drawing.Point(6, 135);
            this.ThreadE.Name = "ThreadE";
            this.ThreadE.Size = new System.Drawing.Size(467, 23);
            this.ThreadE.TabIndex = 4;
            this.ThreadE.Text = "button1";
            this.ThreadE.UseVisualStyleBackColor = true;
            // 
            // ThreadD
            // 
            this.ThreadD.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadD.Location = new System.Drawing.Point(6, 106);
            this.ThreadD.Name = "ThreadD";
            this.ThreadD.Size = new System.Drawing.Size(467, 23);
            this.ThreadD.TabIndex = 3;
            this.ThreadD.Text = "button1";
            this.ThreadD.UseVisualStyleBackColor = true;
            // 
            // ThreadC
            // 
            this.ThreadC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadC.Location = new System.Drawing.Point(6, 77);
            this.ThreadC.Name = "ThreadC";
            this.ThreadC.Size = new System.Drawing.Size(467, 23);
            this.ThreadC.TabIndex = 2;
            this.ThreadC.Text = "button1";
            this.ThreadC.UseVisualStyleBackColor = true;
            // 
            // ThreadB
            // 
            this.ThreadB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadB.Location = new System.Drawing.Point(6, 48);
            this.ThreadB.Name = "ThreadB";
            this.ThreadB.Size = new System.Drawing.Size(467, 23);
            this.ThreadB.TabIndex = 1;
            this.ThreadB.Text = "button1";
            this.ThreadB.UseVisualStyleBackColor = true;
            // 
            // ThreadA
            // 
            this.ThreadA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ThreadA.Location = new System.Drawing.Point(6, 19);
            this.ThreadA.Name = "ThreadA";
            this.ThreadA.Size = new System.Drawing.Size(467, 23);
            this.ThreadA.TabIndex = 0;
            this.ThreadA.Text = "button1";
            this.ThreadA.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.Add(this.clockTargetLabel);
            this.groupBox3.Controls.Add(this.ClockTarget);
            this.groupBox3.Controls.Add(this.ClocksDisplay);
            this.groupBox3.Controls.Add(this.TimeDisplay);
            this.groupBox3.Location = new System.Drawing.Point(12, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(221, 111);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Clocks or Time";
            // 
            // clockTargetLabel
            // 
            this.clockTargetLabel.AutoSize = true;
            this.clockTargetLabel.Location = new System.Drawing.Point(134, 69);
            this.clockTargetLabel.Name = "clockTargetLabel";
            this.clockTargetLabel.Size = new System.Drawing.Size(38, 13);
            this.clockTargetLabel.TabIndex = 3;
            this.clockTargetLabel.Text = "Target";
            // 
            // ClockTarget
            // 
            this.ClockTarget.FormattingEnabled = true;
            this.ClockTarget.Location = new System.Drawing.Point(7, 66);
            this.ClockTarget.Name = "ClockTarget";
            this.ClockTarget.Size = new System.Drawing.Size(121, 21);
            this.ClockTarget.TabIndex = 2;
            // 
            // ClocksDisplay
            // 
            this.ClocksDisplay.AutoSize = true;
            this.ClocksDisplay.Location = new System.Drawing.Point(6, 42);
            this.ClocksDisplay.Name = "ClocksDisplay";
            this.ClocksDisplay.Size = new System.Drawing.Size(128, 17);
            this.ClocksDisplay.TabIndex = 1;
            this.ClocksDisplay.TabStop = true;
            this.ClocksDisplay.Text = "Target Clocks Display";
            this.toolTip1.SetToolTip(this.ClocksDisplay, "Set to display target clocks");
            this.ClocksDisplay.UseVisualStyleBackColor = true;
            // 
            // TimeDisplay
            // 
            this.TimeDisplay.AutoSize = true;
            this.TimeDisplay.Location = new System.Drawing.Point(6, 19);
            this.TimeDisplay.Name = "TimeDisplay";
            this.TimeDisplay.Size = new System.Drawing.Size(85, 17);
            this.TimeDisplay.TabIndex = 0;
            this.TimeDisplay.TabStop = true;
            this.TimeDisplay.Text = "Time Display";
            this.toolTip1.SetToolTip(this.TimeDisplay, "Set to display time");
            this.TimeDisplay.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.TimeTrailingDigits);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.TimeLeadingDigits);
            this.groupBox4.Controls.Add(this.TimePS);
            this.groupBox4.Controls.Add(this.TimeNS);
            this.groupBox4.Controls.Add(this.TimeUS);
            this.groupBox4.Location = new System.Drawing.Point(12, 135);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(221, 154);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Display of Time";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 117);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Trailing Digits in Time Display";
            // 
            // TimeTrailingDigits
            // 
            this.TimeTrailingDigits.Location = new System.Drawing.Point(6, 114);
            this.TimeTrailingDigits.Name = "TimeTrailingDigits";
            this.TimeTrailingDigits.Size = new System.Drawing.Size(39, 20);
            this.TimeTrailingDigits.TabIndex = 5;
            this.TimeTrailingDigits.Text = "1";
            this.TimeTrailingDigits.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(51, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Leading Digits in Time Display";
            // 
            // TimeLeadingDigits
            // 
            this.TimeLeadingDigits.Location = new System.Drawing.Point(6, 88);
            this.TimeLeadingDigits.Name = "TimeLeadingDigits";
            this.TimeLeadingDigits.Size = new System.Drawing.Size(39, 20);
            this.TimeLeadingDigits.TabIndex = 3;
            this.TimeLeadingDigits.Text = "6";
            this.TimeLeadingDigits.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TimePS
            // 
            this.TimePS.AutoSize = true;
            this.TimePS.Location = new System.Drawing.Point(6, 65);
            this.TimePS.Name = "TimePS";
            this.TimePS.Size = new System.Drawing.Size(100, 17);
            this.TimePS.TabIndex = 2;
            this.TimePS.TabStop = true;
            this.TimePS.Text = "Picoseonds (ps)";
            this.toolTip1.SetToolTip(this.TimePS, "Sets the timebase units to picoseconds");
            this.TimePS.UseVisualStyleBackColor = true;
            // 
            // TimeNS
            // 
            this.TimeNS.AutoSize = true;
            this.TimeNS.Location = new System.Drawing.Point(6, 42);
            this.TimeNS.Name = "TimeNS";
            this.TimeNS.Size = new System.Drawing.Size(111, 17);
            this.TimeNS.TabIndex = 1;
            this.TimeNS.TabStop = true;
            this.TimeNS.Text = "Nanoseconds (ns)";
            this.toolTip1.SetToolTip(this.TimeNS, "Sets the timebase units to nanoseconds");
            this.TimeNS.UseVisualStyleBackColor = true;
            // 
            // TimeUS
            // 
            this.TimeUS.AutoSize = true;
            this.TimeUS.Location = new System.Drawing.Point(6, 19);
            this.TimeUS.Name = "TimeUS";
            this.TimeUS.Size = new System.Drawing.Size(111, 17);
            this.TimeUS.TabIndex = 0;
            this.TimeUS.TabStop = true;
            this.TimeUS.Text = "Microseconds (us)";
            this.toolTip1.SetToolTip(this.TimeUS, "Sets the timebase units to microseconds");
            this.TimeUS.UseVisualStyleBackColor = true;
            // 
            // OkButton
            // 
            this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.OkButton.Location = new System.Drawing.Point(216, 300);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(75, 23);
            this.OkButton.TabIndex = 4;
            this.OkButton.Text = "Ok";
            this.toolTip1.SetToolTip(this.OkButton, "Closes the dialog saving all changes");
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // CancelExplicitButton
            // 
            this.CancelExplicitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CancelExplicitButton.Location = new System.Drawing.Point(348, 300);
            this.CancelExplicitButton.Name = "CancelExplicitButton";
            this.CancelExplicitButton.Size = new System.Drawing.Size(75, 23);
            this.CancelExplicitButton.TabIndex = 5;
            this.CancelExplicitButton.Text = "Cancel";
            this.toolTip1.SetToolTip(this.CancelExplicitButton, "Close this dialog, discarding any changes");
            this.CancelExplicitButton.UseVisualStyleBackColor = true;
            this.CancelExplicitButton.Click += new System.EventHandler(this.CancelExplicitButton_Click);
            // 
            // HelpExplicirButton
            // 
            this.HelpExplicirButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.HelpExplicirButton.Location = new System.Drawing.Point(480, 300);
            this.HelpExplicirButton.Name = "HelpExplicirButton";
            this.HelpExplicirButton.Size = new System.Drawing.Size(75, 23);
            this.HelpExplicirButton.TabIndex = 6;
            this.HelpExplicirButton.Text = "Help";
            this.toolTip1.SetToolTip(this.HelpExplicirButton, "Open the help manual section that covers this dialog");
            this.HelpExplicirButton.UseVisualStyleBackColor = true;
            this.HelpExplicirButton.Click += new System.EventHandler(this.HelpExplicirButton_Click);
            // 
            // LogicAnalyzerOptionsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 332);
            this.Controls.Add(this.HelpExplicirButton);
            this.Controls.Add(this.CancelExplicitButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LogicAnalyzerOptionsDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Waveforms Window Options";
            this.Move += new System.EventHandler(this.LogicAnalyzerOptionsDlg_Move);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// MainForm.Form must already be set, because the starting location is computed from its
        /// position.
        /// </summary>
        public LogicAnalyzerOptionsDlg(MainForm form, LogicAnalyzerWindow law)
        {
            _form = form;
            _logicAnalyzerWindow = law;
            InitializeComponent();

            // Files may optionally specify multiple TargetXml elements.  If so, want to hide/show some UI elements
            bool isMultiTarget = ProjectFile.IsMultiTarget();
            // With a single target the two target selectors are hidden, but they are still filled
            // and their selections are still used.
            ClockTarget.Visible = isMultiTarget;
            clockTargetLabel.Visible = isMultiTarget;
            ThreadTarget.Visible = isMultiTarget;
            threadTargetLabel.Visible = isMultiTarget;

            // Position this dialog at a relative location from the main window and from the last time this window was moved.  Prevents new window from going to same location
            // that previous window was in and matches X spacing used on other child dialogs.
            Point mainWindowPosition = MainForm.Form.Location;
            Location = new Point(mainWindowPosition.X + _lastX, mainWindowPosition.Y + _lastY);

            // TimeDisplaySelect 0 means time and 1 means target clocks. Any other value leaves
            // both radios unchecked, and Ok then keeps the stored value.
            TimeDisplay.Checked = (_logicAnalyzerWindow.TimeDisplaySelect == 0);
            ClocksDisplay.Checked = (_logicAnalyzerWindow.TimeDisplaySelect == 1);

            // Initialize list of possible Birdie targets
            ClockTarget.Items.Clear();
            // Targets are queried by index until Gasket.GetTarget fails, at most 100. Items are
            // added in index order, so list position i is target i and ClkTargetIndex can be used
            // directly as SelectedIndex. If it is past the last target nothing is selected, and Ok
            // would store -1.
            for (int i = 0; i < 100; ++i)
            {
                string name = "";
                GasketTargetType type = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(i, ref name, ref type) != PASSFAIL.PASS)
                    break;
                ClockTarget.Items.Add(name);
                if (_logicAnalyzerWindow.ClkTargetIndex == i)
                    ClockTarget.SelectedIndex = i;
            }
            // The clock target matters only in clocks mode, so it starts disabled when time is
            // shown; EvTimeClockSelect keeps it in step afterwards.
            if (TimeDisplay.Checked)
                ClockTarget.Enabled = false;

            TimeUS.Checked = (_logicAnalyzerWindow.TimeUnitSelect == 0);
            TimeNS.Checked = (_logicAnalyzerWindow.TimeUnitSelect == 1);
            TimePS.Checked = (_logicAnalyzerWindow.TimeUnitSelect == 2);
            // Seeds the field and the box in one step. The TextChanged handlers are attached
            // below, so this assignment does not run SetDigitText.
            TimeLeadingDigits.Text =(_leadingDigits = _logicAnalyzerWindow.TimeLeadingDigits).ToString();
            TimeTrailingDigits.Text = (_trailingDigits = _logicAnalyzerWindow.TimeTrailingDigits).ToString();

            TimeDisplay.Click += EvTimeClockSelect;
            ClocksDisplay.Click += EvTimeClockSelect;
            TimeLeadingDigits.TextChanged += EvTimeDigitsSelect;
            TimeTrailingDigits.TextChanged += EvTimeDigitsSelect;

            ThreadA.Click += EvThreadGroupClick;
            ThreadB.Click += EvThreadGroupClick;
            ThreadC.Click += EvThreadGroupClick;
            ThreadD.Click += EvThreadGroupClick;
            ThreadE.Click += EvThreadGroupClick;
            ThreadF.Click += EvThreadGroupClick;
            ThreadG.Click += EvThreadGroupClick;
            ThreadH.Click += EvThreadGroupClick;

            // Initialize list of possible Birdie targets
            for (int i = 0; i < 100; ++i)
            {
                string name = "";
                GasketTargetType type = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(i, ref name, ref type) != PASSFAIL.PASS)
                    break;
                ThreadTarget.Items.Add(name);
                // Target 0 is selected before SelectedIndexChanged is hooked, so the buttons are
                // labelled by calling UpdateAllThreadGroupText directly. With no targets nothing
                // is selected and the buttons keep their designer text.
                if (i == 0)
                {
                    ThreadTarget.SelectedIndex = i;
                    UpdateAllThreadGroupText(i);
                }
            }
            ThreadTarget.SelectedIndexChanged += EvThreadTargetChanged;
        }

        private void EvTimeClockSelect(object sender, EventArgs e)
        {
            if (TimeDisplay.Checked)
                ClockTarget.Enabled = false;
            else
                ClockTarget.Enabled = true;
        }

        /// <summary>
        /// A non-negative integer becomes the stored count; empty, non-numeric, negative or
        /// out-of-range text keeps the previous count. The box is then rewritten from the stored
        /// count, so "007" becomes "7" and "x" reverts to the last good value. Rewriting raises
        /// TextChanged once more, and that pass parses the normalized text to the same count.
        /// </summary>
        private void SetDigitText(object digitTB, string newValueStr)
        {
            // update the digit count value or reset if the str is not valid
            int newValue;
            bool isGood = Int32.TryParse(newValueStr, out newValue);
            // -1 marks rejected input; accepted counts are never negative, so it cannot clash with
            // one.
            if (!isGood || newValue < 0)
                newValue = -1;

            if (digitTB == TimeLeadingDigits)
            {
                if (newValue != -1)
                    _leadingDigits = newValue;
                TimeLeadingDigits.Text = _leadingDigits.ToString();
            }
            else if (digitTB == TimeTrailingDigits)
            {
                if (newValue != -1)
                    _trailingDigits = newValue;
                TimeTrailingDigits.Text = _trailingDigits.ToString();
            }

        }

        /// <summary>
        /// Only the two digit TextBoxes are wired to this handler, so the cast always succeeds.
        /// </summary>
        private void EvTimeDigitsSelect(object sender, EventArgs e)
        {
            TextBox asTB = (TextBox)sender;
            SetDigitText(sender, asTB.Text);
        }

        /// <summary>
        /// Recomputes all eight button captions and enabled states for one target index.
        /// </summary>
        private void UpdateAllThreadGroupText(int targetIndex)
        {
            // Reset the text
            ThreadA.Text = "Thread Group A";
            ThreadB.Text = "Thread Group B";
            ThreadC.Text = "Thread Group C";
            ThreadD.Text = "Thread Group D";
            ThreadE.Text = "Thread Group E";
            ThreadF.Text = "Thread Group F";
            ThreadG.Text = "Thread Group G";
            ThreadH.Text = "Thread Group H";

            // Only some target types have thread triggering capability
            string name = "";
            GasketTargetType type = GasketTargetType.GTT_INVALID;
            // Groups are editable only for GTT_SIM_ETPU targets. For any other type, or an index
            // GetTarget rejects, every button is disabled and shows only the plain group name.
            if ((Gasket.GetTarget(targetIndex, ref name, ref type) != PASSFAIL.PASS) || (type != GasketTargetType.GTT_SIM_ETPU))
            {
                ThreadA.Enabled = false;
                ThreadB.Enabled = false;
                ThreadC.Enabled = false;
                ThreadD.Enabled = false;
                ThreadE.Enabled = false;
                ThreadF.Enabled = false;
                ThreadG.Enabled = false;
                ThreadH.Enabled = false;
            }
            else
            {
                ThreadA.Enabled = true;
                ThreadB.Enabled = true;
                ThreadC.Enabled = true;
                ThreadD.Enabled = true;
                ThreadE.Enabled = true;
                ThreadF.Enabled = true;
                ThreadG.Enabled = true;
                ThreadH.Enabled = true;

                List<string> names;
                // The returned list's Count decides in SetThreadGroupText which mask bits are
                // shown and whether a mask counts as all channels.
                names = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard);

                for (int threadGroupIndex = 0; threadGroupIndex <= 7; ++threadGroupIndex)
                {
                    uint mask;
                    // A group whose mask cannot be read keeps the plain caption set above.
                    if (_logicAnalyzerWindow.GetThreadGroupMask(targetIndex, (THREAD_GROUP)threadGroupIndex, out mask) != PASSFAIL.PASS)
                        continue;

                    SetThreadGroupText((THREAD_GROUP)threadGroupIndex, names, mask);
                }
            }
        }

        /// <summary>
        /// Bit n of the mask selects chanNameList[n]. For example, mask 0x5 over 32 names gives
        /// "Thread Group A : name0, name2", using trimmed names. A full mask for a 16- or 32-name
        /// list shows _ALL_CHANNELS_ and zero shows _NO_CHANNELS_. Bits at or above the list's
        /// Count are never shown.
        /// </summary>
        private void SetThreadGroupText(THREAD_GROUP tg, List<string> chanNameList, uint mask)
        {
            string buttonText = "";
            if (((chanNameList.Count == 32) && (mask == 0xFFFFFFFF)) ||
                ((chanNameList.Count == 16) && (mask == 0xFFFF)))
                buttonText = "_ALL_CHANNELS_";
            else if (mask == 0)
                buttonText = "_NO_CHANNELS_";
            else
            {
                bool firstWritten = true;
                for (int chanIndex = 0; chanIndex < chanNameList.Count; ++chanIndex)
                {
                    if ((mask & (1 << chanIndex)) == 0)
                        continue;

                    // Puts the separator only between names, never before the first.
                    if (firstWritten == false)
                        buttonText += @", ";
                    firstWritten = false;
                    buttonText += chanNameList[chanIndex].Trim();
                }
            }

            switch (tg)
            {
                case THREAD_GROUP.THREAD_GROUP_A:
                    ThreadA.Text = @"Thread Group A : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_B:
                    ThreadB.Text = @"Thread Group B : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_C:
                    ThreadC.Text = @"Thread Group C : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_D:
                    ThreadD.Text = @"Thread Group D : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_E:
                    ThreadE.Text = @"Thread Group E : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_F:
                    ThreadF.Text = @"Thread Group F : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_G:
                    ThreadG.Text = @"Thread Group G : " + buttonText;
                    break;
                case THREAD_GROUP.THREAD_GROUP_H:
                    ThreadH.Text = @"Thread Group H : " + buttonText;
                    break;
                default:
                    break;
            }
        }
    
        /// <summary>
        /// Maps the clicked button to its group and reads that group's mask for the selected thread
        /// target. It then stores the mask the ChannelGroupDlg reports, writing it to the window at
        /// once rather than on Ok. The caption is refreshed from the same names and mask.
        /// </summary>
        private void EvThreadGroupClick(object sender, EventArgs e)
        {
            // Decode which button was clicked
            THREAD_GROUP tg = THREAD_GROUP.THREAD_GROUP_A;
            if (sender == ThreadA)
                tg = THREAD_GROUP.THREAD_GROUP_A;
            else if (sender == ThreadB)
                tg = THREAD_GROUP.THREAD_GROUP_B;
            else if (sender == ThreadC)
                tg = THREAD_GROUP.THREAD_GROUP_C;
            else if (sender == ThreadD)
                tg = THREAD_GROUP.THREAD_GROUP_D;
            else if (sender == ThreadE)
                tg = THREAD_GROUP.THREAD_GROUP_E;
            else if (sender == ThreadF)
                tg = THREAD_GROUP.THREAD_GROUP_F;
            else if (sender == ThreadG)
                tg = THREAD_GROUP.THREAD_GROUP_G;
            else if (sender == ThreadH)
                tg = THREAD_GROUP.THREAD_GROUP_H;

            uint mask;
            int targetIndex = ThreadTarget.SelectedIndex;
            // If the mask cannot be read, no dialog is created and nothing changes.
            if (_logicAnalyzerWindow.GetThreadGroupMask(targetIndex, tg, out mask) != PASSFAIL.PASS)
                return;

            List<string> names;
            names = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard);
            
            ChannelGroupDlg dlg = new ChannelGroupDlg(names, mask);
            mask = dlg.GetChanMask();
            _logicAnalyzerWindow.SetThreadGroupMask(targetIndex, tg, mask);
            SetThreadGroupText(tg, names, mask);
        }

        private void EvThreadTargetChanged(object sender, EventArgs e)
        {
            // Each target has its own masks in the window, so a new selection relabels and
            // re-enables every button.
            UpdateAllThreadGroupText(ThreadTarget.SelectedIndex);
        }

        /// <summary>
        /// Unit 0 is microseconds, 1 nanoseconds and 2 picoseconds. The digit counts come from the
        /// fields, not the boxes, so they are always the last valid values.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (TimeDisplay.Checked)
                _logicAnalyzerWindow.TimeDisplaySelect = 0;
            else if (ClocksDisplay.Checked)
                _logicAnalyzerWindow.TimeDisplaySelect = 1;

            // Stored even when time display is chosen and the combo is disabled.
            _logicAnalyzerWindow.ClkTargetIndex = ClockTarget.SelectedIndex;

            if (TimeUS.Checked)
                _logicAnalyzerWindow.TimeUnitSelect = 0;
            else if (TimeNS.Checked)
                _logicAnalyzerWindow.TimeUnitSelect = 1;
            else if (TimePS.Checked)
                _logicAnalyzerWindow.TimeUnitSelect = 2;
            
            _logicAnalyzerWindow.TimeLeadingDigits = _leadingDigits;
            _logicAnalyzerWindow.TimeTrailingDigits = _trailingDigits;

            this.Close();
        }

        private void CancelExplicitButton_Click(object sender, EventArgs e)
        {
            // Closes without copying, so the window's time and clock settings stay as they were;
            // masks set through group buttons have already been written.
            this.Close();
        }

        /// <summary>
        /// Recomputes the offset after every move, so the next dialog opens at the same relative
        /// spot even if the main window has moved meanwhile.
        /// </summary>
        private void LogicAnalyzerOptionsDlg_Move(object sender, EventArgs e)
        {
            Point mainWindowPosition = MainForm.Form.Location;
            Point offsWindowPosition = this.Location;
            _lastX = offsWindowPosition.X - mainWindowPosition.X;
            _lastY = this.Location.Y - mainWindowPosition.Y;
        }

        private void HelpExplicirButton_Click(object sender, EventArgs e)
        {
            // Passes this dialog's topic key to the main form's help.
            MainForm.Form.OpenHelp2(sender, "Waveform_Window_Dialog_Box");
        }
    }
}

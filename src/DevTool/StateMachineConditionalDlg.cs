/*
 * Lets the user edit the settings of the state machine held by the given StateMachineGui:
 * conditional names, global match enable, entry-table pin direction and function number. The
 * constructor copies current values into the controls. The add and delete buttons change only the
 * list box, so nothing reaches the state machine until OK. OkBtn_Click merges the list back and
 * compares each setting. On any change it marks the project dirty and, unless code is being
 * edited, stops the simulation and refreshes the IDE.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevTool
{
	/// <summary>
	/// Summary description for StateMachineConditionalDlg.
	/// </summary>
	public class StateMachineConditionalDlg : TopDialog
	{
		private StateMachineGui _smg;

		/// <summary>
		/// Static, so every instance of this dialog shares one saved location and size, which
		/// GetSavedLocatonAndSize hands back to the base class.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize =
				new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);

		/* Define Form Controls */
		private System.Windows.Forms.TextBox addCondTextBox;
		private System.Windows.Forms.Button addCondButton;
		private System.Windows.Forms.ListBox condListBox;
		private System.Windows.Forms.Button deleteCondButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button helpBtn;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton mefDisabledRadioButton;
		private System.Windows.Forms.RadioButton mefEnabledRadioButton;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton etpdOutputRadioButton;
		private System.Windows.Forms.RadioButton etpdInputRadioButton;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox funcNumComboBox;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		public StateMachineConditionalDlg(StateMachineGui smg)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            SetInitialLocation();

			this._smg = smg;

			this.mefEnabledRadioButton.Checked = this._smg._sm._globalMatchEnable;
			this.mefDisabledRadioButton.Checked = !this._smg._sm._globalMatchEnable;
			this.etpdInputRadioButton.Checked = this._smg._sm._etpdSetting == StateMachine.ETPDSetting.Input;
			this.etpdOutputRadioButton.Checked = this._smg._sm._etpdSetting == StateMachine.ETPDSetting.Output;

			// Add the Conditionals, in the original order
			foreach (string conditional in this._smg._sm._stateConditionals)
			{
				this.condListBox.Items.Add(conditional);
			}

			// Add the FuncNum list
			for (int i = 0; i < 32; ++i)
			{
				this.funcNumComboBox.Items.Add(i.ToString());
			}
			this.funcNumComboBox.Items.Add("AUTO");
			// Indexes 0 to 31 hold function numbers 0 to 31 and index 32 holds AUTO, so
			// _funcNumSetting is used directly as the index; a setting of 5 selects "5".
			this.funcNumComboBox.SelectedIndex = this._smg._sm._funcNumSetting;

			// The pin-direction group stays enabled, but OkBtn_Click applies nothing while a
			// simulation runs.
			if (RunMgr.IsSimulationRunning)
			{
				this.condListBox.Enabled = false;
				this.addCondButton.Enabled = false;
				this.addCondTextBox.Enabled = false;
				this.deleteCondButton.Enabled = false;
				this.groupBox2.Enabled = false;
				this.funcNumComboBox.Enabled = false;
			}
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		private void AddCondButton_Click(object sender, System.EventArgs e)
		{
			// Check for valid conditional name
			Regex checkregex = new Regex (@"[_a-zA-Z][_a-zA-Z0-9]*", System.Text.RegularExpressions.RegexOptions.CultureInvariant);
			Match m = checkregex.Match(this.addCondTextBox.Text);
			// Match finds the pattern anywhere, so the matched text must equal the whole entry:
			// for "2ab" it finds "ab", which differs and is rejected, and an empty box does not
			// match at all.
			if ((false == m.Success) || (m.ToString() != this.addCondTextBox.Text))
			{
				MessageBox.Show("This state conditional name is invalid - it must be a valid 'C' name", "Error");
				return;
			}

			// Check for duplicate
			foreach (object o in this.condListBox.Items)
			{
				// Plain case-sensitive string equality, so "Foo" and "foo" are both accepted.
				if (o.ToString() == this.addCondTextBox.Text)
				{
					MessageBox.Show("This state conditional is a duplicate", "Error");
					return;
				}
			}

			this.condListBox.Items.Add(this.addCondTextBox.Text);
			this.addCondTextBox.Text = "";
		}
		
		private void DeleteCondButton_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, and the click then does nothing.
			if (this.condListBox.SelectedIndex >= 0)
			{
				this.condListBox.Items.RemoveAt(this.condListBox.SelectedIndex);
			}
		}

		private void OkBtn_Click(object sender, System.EventArgs e)
		{
			// While a simulation runs, OK still closes the dialog but applies none of its values.
			if (RunMgr.IsSimulationRunning == false)
			{
				bool changed = false;

				// Make sure our array has all of the items on this list (in original order)
				foreach (object o in this.condListBox.Items)
				{
					// New names are appended, so existing entries keep their original order.
					if (false == this._smg._sm._stateConditionals.Contains(o.ToString()))
					{
						this._smg._sm._stateConditionals.Add(o.ToString());
						changed = true;
					}
				}
			
				// Remove from Cond array any item that is not on this list (in original order)
				List<string> condArray = new List<string>();

				// Copied first so the loop below walks a fixed snapshot of the names even if
				// DeleteStateConditional changes _stateConditionals.
				foreach (string name in this._smg._sm._stateConditionals)
				{
					condArray.Add(name);
				}

				foreach(string name in condArray)
				{
					bool found = false;
					foreach (object o in this.condListBox.Items)
					{
						if (o.ToString() == name)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						this._smg.DeleteStateConditional(name);
					}
				}

				// Check for changes (and always dirty the file, if there were changes from original)
				if (this._smg._sm._globalMatchEnable != this.mefEnabledRadioButton.Checked)
				{
					this._smg._sm._globalMatchEnable = this.mefEnabledRadioButton.Checked;
					changed = true;
				}
				// Only two changes are written: Input with Input unchecked becomes Output, and
				// Output with Output unchecked becomes Input.
				if ((StateMachine.ETPDSetting.Input == this._smg._sm._etpdSetting) && (false == this.etpdInputRadioButton.Checked))
				{
					this._smg._sm._etpdSetting = StateMachine.ETPDSetting.Output;
					changed = true;
				}
				else if ((StateMachine.ETPDSetting.Output == this._smg._sm._etpdSetting) && (false == this.etpdOutputRadioButton.Checked))
				{
					this._smg._sm._etpdSetting = StateMachine.ETPDSetting.Input;
					changed = true;
				}
				// Index 32 stores the AUTO choice, matching the mapping set up in the constructor.
				if (this._smg._sm._funcNumSetting != this.funcNumComboBox.SelectedIndex)
				{
					this._smg._sm._funcNumSetting = this.funcNumComboBox.SelectedIndex;
					changed = true;
				}

				if (changed)
				{
					this._smg.ChangeDirty(DirtyState.Strong);
					// Only when code is not being edited is the simulation stopped and the IDE
					// updated for the new settings.
					if (false == RunMgr.IsEditingCode)
					{
						RunMgr.StopSimulation(true);
						MainForm.Form.UpdateIde();
					}
				}
			}
		}

		private void HelpBtn_Click(object sender, System.EventArgs e)
		{
            object item = MainForm.Form.appMenuHelpeTPUStateMachine;
            string file = "Global_Settings_ETPU";
            string section = "";
            MainForm.Form.OpenHelp2(item, file, section);
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// The component container owns toolTip1, so disposing it releases the tooltip before the
		/// base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StateMachineConditionalDlg));
            this.addCondTextBox = new System.Windows.Forms.TextBox();
            this.addCondButton = new System.Windows.Forms.Button();
            this.condListBox = new System.Windows.Forms.ListBox();
            this.deleteCondButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.helpBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.mefDisabledRadioButton = new System.Windows.Forms.RadioButton();
            this.mefEnabledRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.etpdOutputRadioButton = new System.Windows.Forms.RadioButton();
            this.etpdInputRadioButton = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.funcNumComboBox = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // addCondTextBox
            // 
            this.addCondTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addCondTextBox.Location = new System.Drawing.Point(6, 19);
            this.addCondTextBox.Name = "addCondTextBox";
            this.addCondTextBox.Size = new System.Drawing.Size(165, 20);
            this.addCondTextBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.addCondTextBox, ((string)(resources.GetObject("addCondTextBox.ToolTip"))));
            // 
            // addCondButton
            // 
            this.addCondButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.addCondButton.Location = new System.Drawing.Point(179, 17);
            this.addCondButton.Name = "addCondButton";
            this.addCondButton.Size = new System.Drawing.Size(148, 23);
            this.addCondButton.TabIndex = 1;
            this.addCondButton.Text = "Add Conditional";
            this.toolTip1.SetToolTip(this.addCondButton, "Enter the name of a new State Conditional to the left, click here to add it to th" +
        "e list (below)");
            this.addCondButton.UseVisualStyleBackColor = true;
            this.addCondButton.Click += new System.EventHandler(this.AddCondButton_Click);
            // 
            // condListBox
            // 
            this.condListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.condListBox.FormattingEnabled = true;
            this.condListBox.Location = new System.Drawing.Point(7, 70);
            this.condListBox.Name = "condListBox";
            this.condListBox.Size = new System.Drawing.Size(164, 147);
            this.condListBox.TabIndex = 2;
            this.toolTip1.SetToolTip(this.condListBox, ((string)(resources.GetObject("condListBox.ToolTip"))));
            // 
            // deleteCondButton
            // 
            this.deleteCondButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteCondButton.Location = new System.Drawing.Point(179, 129);
            this.deleteCondButton.Name = "deleteCondButton";
            this.deleteCondButton.Size = new System.Drawing.Size(148, 23);
            this.deleteCondButton.TabIndex = 3;
            this.deleteCondButton.Text = "Delete Conditional";
            this.toolTip1.SetToolTip(this.deleteCondButton, "Select a conditional on the list to the left.  Click here to remove the selected " +
        "conditional from the list.");
            this.deleteCondButton.UseVisualStyleBackColor = true;
            this.deleteCondButton.Click += new System.EventHandler(this.DeleteCondButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "All State Conditionals";
            this.toolTip1.SetToolTip(this.label1, ((string)(resources.GetObject("label1.ToolTip"))));
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(46, 354);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 5;
            this.okBtn.Text = "Ok";
            this.toolTip1.SetToolTip(this.okBtn, "Close this dialog, saving any changes");
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(143, 354);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 6;
            this.cancelBtn.Text = "Cancel";
            this.toolTip1.SetToolTip(this.cancelBtn, "Close this dialog, discarding any changes");
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // helpBtn
            // 
            this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpBtn.Location = new System.Drawing.Point(240, 354);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(75, 23);
            this.helpBtn.TabIndex = 7;
            this.helpBtn.Text = "Help";
            this.toolTip1.SetToolTip(this.helpBtn, "Open the help manual section that covers this dialog");
            this.helpBtn.UseVisualStyleBackColor = true;
            this.helpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.addCondTextBox);
            this.groupBox1.Controls.Add(this.addCondButton);
            this.groupBox1.Controls.Add(this.condListBox);
            this.groupBox1.Controls.Add(this.deleteCondButton);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(335, 226);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "State Conditionals";
            this.toolTip1.SetToolTip(this.groupBox1, ((string)(resources.GetObject("groupBox1.ToolTip"))));
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.mefDisabledRadioButton);
            this.groupBox2.Controls.Add(this.mefEnabledRadioButton);
            this.groupBox2.Location = new System.Drawing.Point(12, 244);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(149, 45);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Match Enable for States";
            this.toolTip1.SetToolTip(this.groupBox2, "Enables or disables the Match Enable Flag (MEF) for all state trransitions.");
            // 
            // mefDisabledRadioButton
            // 
            this.mefDisabledRadioButton.AutoSize = true;
            this.mefDisabledRadioButton.Location = new System.Drawing.Point(78, 20);
            this.mefDisabledRadioButton.Name = "mefDisabledRadioButton";
            this.mefDisabledRadioButton.Size = new System.Drawing.Size(66, 17);
            this.mefDisabledRadioButton.TabIndex = 1;
            this.mefDisabledRadioButton.TabStop = true;
            this.mefDisabledRadioButton.Text = "Disabled";
            this.mefDisabledRadioButton.UseVisualStyleBackColor = true;
            // 
            // mefEnabledRadioButton
            // 
            this.mefEnabledRadioButton.AutoSize = true;
            this.mefEnabledRadioButton.Location = new System.Drawing.Point(7, 20);
            this.mefEnabledRadioButton.Name = "mefEnabledRadioButton";
            this.mefEnabledRadioButton.Size = new System.Drawing.Size(64, 17);
            this.mefEnabledRadioButton.TabIndex = 0;
            this.mefEnabledRadioButton.TabStop = true;
            this.mefEnabledRadioButton.Text = "Enabled";
            this.mefEnabledRadioButton.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.etpdOutputRadioButton);
            this.groupBox3.Controls.Add(this.etpdInputRadioButton);
            this.groupBox3.Location = new System.Drawing.Point(199, 244);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(148, 45);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Entry Table Pin Direction";
            this.toolTip1.SetToolTip(this.groupBox3, "Determines whether the channels input pin or outpin pin is used in the \'pin\' calcu" +
        "lation for next state");
            // 
            // etpdOutputRadioButton
            // 
            this.etpdOutputRadioButton.AutoSize = true;
            this.etpdOutputRadioButton.Location = new System.Drawing.Point(62, 19);
            this.etpdOutputRadioButton.Name = "etpdOutputRadioButton";
            this.etpdOutputRadioButton.Size = new System.Drawing.Size(57, 17);
            this.etpdOutputRadioButton.TabIndex = 1;
            this.etpdOutputRadioButton.TabStop = true;
            this.etpdOutputRadioButton.Text = "Output";
            this.etpdOutputRadioButton.UseVisualStyleBackColor = true;
            // 
            // etpdInputRadioButton
            // 
            this.etpdInputRadioButton.AutoSize = true;
            this.etpdInputRadioButton.Location = new System.Drawing.Point(7, 19);
            this.etpdInputRadioButton.Name = "etpdInputRadioButton";
            this.etpdInputRadioButton.Size = new System.Drawing.Size(49, 17);
            this.etpdInputRadioButton.TabIndex = 0;
            this.etpdInputRadioButton.TabStop = true;
            this.etpdInputRadioButton.Text = "Input";
            this.etpdInputRadioButton.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 297);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Function Number";
            this.toolTip1.SetToolTip(this.label2, ((string)(resources.GetObject("label2.ToolTip"))));
            // 
            // funcNumComboBox
            // 
            this.funcNumComboBox.FormattingEnabled = true;
            this.funcNumComboBox.Location = new System.Drawing.Point(12, 313);
            this.funcNumComboBox.Name = "funcNumComboBox";
            this.funcNumComboBox.Size = new System.Drawing.Size(121, 21);
            this.funcNumComboBox.TabIndex = 12;
            this.toolTip1.SetToolTip(this.funcNumComboBox, "Forces the state machine to use a specific Function Number.  It is usually prefer" +
        "able to leave this as \'AUTO\' thereby allowing the ETEC Linker to locate code tigh" +
        "test and most optimal way");
            // 
            // StateMachineConditionalDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(360, 398);
            this.Controls.Add(this.funcNumComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StateMachineConditionalDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "State Machine Settings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}

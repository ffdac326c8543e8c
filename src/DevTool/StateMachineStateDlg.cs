/*
 * Properties of one state of an MC33816 state machine: its name and its design note. The
 * transitions of such a state carry their own conditions and are edited in their own dialog, so
 * this one only lists them. Like its eTPU sibling, StateMachineETpuStateDlg, it works on copies
 * and writes them back to the StateGui only on Ok and only while no simulation runs; a changed
 * state marks the machine strongly dirty and stops a paused simulation.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
	/// <summary>
	/// Edits the StateGui handed to the constructor; Ok and Cancel close the dialog through their
	/// DialogResult, and OkBtn_Click runs before the dialog closes.
	/// </summary>
	public class StateMachineStateDlg : TopDialog
	{
		/// <summary>
		/// The state being edited; written only in OkBtn_Click.
		/// </summary>
		private StateGui _sg;

		/// <summary>
		/// Static, so every instance of this dialog shares one remembered location and size.
		/// </summary>
		private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label designNoteLabel;
		private System.Windows.Forms.TextBox designNoteTextBox;
		private System.Windows.Forms.Label transitionsLabel;
		private System.Windows.Forms.ListBox transitionsListBox;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;

		public StateMachineStateDlg(StateGui sg)
		{
			InitializeComponent();
			// InitializeComponent sets StartPosition to Manual, so placement is left to this call,
			// which must follow it.
			SetInitialLocation();

			_sg = sg;

			nameTextBox.Text = _sg._name;
			designNoteTextBox.Text = _sg._comment;

			// Each row is the condition's ToString text, "  ->  ", then the destination name, or
			// nothing after the arrow when DstState is null.
			foreach (TransitionGui t in _sg._transitionList)
			{
				string target = (t.DstState != null) ? t.DstState._name : "";
				transitionsListBox.Items.Add(t.MasterConditional.ToString() + "  ->  " + target);
			}

			// While a simulation runs nothing can be changed, and Ok writes nothing back.
			if (RunMgr.IsSimulationRunning)
			{
				nameTextBox.Enabled = false;
				designNoteTextBox.Enabled = false;
			}

			nameTextBox.Focus();
			// Typing then replaces the whole name rather than adding to it.
			nameTextBox.SelectAll();
		}

		/// <summary>
		/// Hands TopDialog the one static record, so every instance of this dialog reopens where
		/// the last one was.
		/// </summary>
		protected override void GetSavedLocatonAndSize(out TopDialog.SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		private void OkBtn_Click(object sender, EventArgs e)
		{
			if (RunMgr.IsSimulationRunning)
			{
				// The dialog still closes with OK, since okBtn's DialogResult is set.
				return;
			}

			// An unchanged Ok leaves the machine clean and a paused simulation paused.
			if (nameTextBox.Text == _sg._name && designNoteTextBox.Text == _sg._comment)
			{
				return;
			}

			// The design note also becomes the state's tooltip text.
			_sg._comment = designNoteTextBox.Text;
			_sg._stateToolTip.SetToolTip(_sg._textBox, _sg._comment);

			_sg._name = nameTextBox.Text;
			_sg._textBox.Text = nameTextBox.Text;

			_sg._smg.ChangeDirty(DirtyState.Strong);
			// While code is being edited, only the dirty mark is set.
			if (!RunMgr.IsEditingCode)
			{
				RunMgr.StopSimulation(true); // must use a safe stop to preserve the logging history
				MainForm.Form.UpdateIde();
			}
		}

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
		/// Anchors let the text boxes and the list grow with the dialog, while the buttons stay at
		/// the bottom right; Enter and Esc map to Ok and Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.designNoteLabel = new System.Windows.Forms.Label();
			this.designNoteTextBox = new System.Windows.Forms.TextBox();
			this.transitionsLabel = new System.Windows.Forms.Label();
			this.transitionsListBox = new System.Windows.Forms.ListBox();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// nameLabel
			// 
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(12, 15);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(63, 13);
			this.nameLabel.TabIndex = 0;
			this.nameLabel.Text = "State Name";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.nameTextBox.Location = new System.Drawing.Point(96, 12);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(276, 20);
			this.nameTextBox.TabIndex = 1;
			// 
			// designNoteLabel
			// 
			this.designNoteLabel.AutoSize = true;
			this.designNoteLabel.Location = new System.Drawing.Point(12, 44);
			this.designNoteLabel.Name = "designNoteLabel";
			this.designNoteLabel.Size = new System.Drawing.Size(67, 13);
			this.designNoteLabel.TabIndex = 2;
			this.designNoteLabel.Text = "Design Note";
			// 
			// designNoteTextBox
			// 
			this.designNoteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.designNoteTextBox.Location = new System.Drawing.Point(15, 60);
			this.designNoteTextBox.Multiline = true;
			this.designNoteTextBox.Name = "designNoteTextBox";
			this.designNoteTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.designNoteTextBox.Size = new System.Drawing.Size(357, 70);
			this.designNoteTextBox.TabIndex = 3;
			// 
			// transitionsLabel
			// 
			this.transitionsLabel.AutoSize = true;
			this.transitionsLabel.Location = new System.Drawing.Point(12, 140);
			this.transitionsLabel.Name = "transitionsLabel";
			this.transitionsLabel.Size = new System.Drawing.Size(155, 13);
			this.transitionsLabel.TabIndex = 4;
			this.transitionsLabel.Text = "Transitions (condition -> target)";
			// 
			// transitionsListBox
			// 
			this.transitionsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.transitionsListBox.FormattingEnabled = true;
			this.transitionsListBox.IntegralHeight = false;
			this.transitionsListBox.Location = new System.Drawing.Point(15, 156);
			this.transitionsListBox.Name = "transitionsListBox";
			this.transitionsListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.transitionsListBox.Size = new System.Drawing.Size(357, 110);
			this.transitionsListBox.TabIndex = 5;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(216, 276);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 6;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(297, 276);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 7;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// StateMachineStateDlg
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(384, 311);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.designNoteLabel);
			this.Controls.Add(this.designNoteTextBox);
			this.Controls.Add(this.transitionsLabel);
			this.Controls.Add(this.transitionsListBox);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(300, 250);
			this.Name = "StateMachineStateDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "MC33816 State Properties";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}

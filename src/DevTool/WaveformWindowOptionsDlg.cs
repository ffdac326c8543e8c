/*
 * Builds the options dialog for the waveform window and exposes the user's choices through getter
 * methods, which the caller reads after the dialog closes. The constructor asks the project which
 * target types exist and trims the layout to match, then fills the controls from the static
 * settings on WaveformWindow and wires the event handlers. Thread group buttons map by list
 * position to THREAD_GROUP values, and their text comes from masks read through the owning window.
 * Clicking a button opens that group's own dialog and refreshes only that button.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DevTool
{
	internal class WaveformWindowOptionsDlg : TopDialog
	{
		/// <summary>
		/// The owning window, used to read each target's thread group masks and to open the
		/// per-group dialog.
		/// </summary>
		private WaveformWindow _logicAnalyzerWindow;
		/// <summary>
		/// Order matters: index 0 is group A and index 7 is group H, and both text updaters rely on
		/// this index-to-group mapping.
		/// </summary>
		private List<Button> _threadBtnList = new List<Button>();
		/// <summary>
		/// Static, so the remembered location and size are shared by every instance of this dialog.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(SaveSize.Yes);

		public WaveformWindowOptionsDlg(WaveformWindow law)
		{
			_logicAnalyzerWindow = law;

			InitializeComponent();

			IsAnyETpu isAnyETpu;
			IsAnyCpu32 isAnyCpu32;
			IsAnyMc33816 isAnyMc33816;
			IsAnyGtm isAnyGtm;
			int usedTargetCount;
			ProjectFile.IsAnyTargetType(
				out isAnyETpu, out isAnyCpu32, 
				out isAnyMc33816, out isAnyGtm,
				out usedTargetCount);

			// With no eTPU target the thread section is hidden, and the dialog shrinks by the gap
			// from the group box top to the OK button top, which pulls the buttons up.
			if(isAnyETpu == IsAnyETpu.No)
			{
				configureThreadsGroupBox.Visible = false;

				int heightAdjustment = OkButton.Top - configureThreadsGroupBox.Top;
				this.Height -= heightAdjustment;
			}

			_threadBtnList.Add(ThreadABtn);
			_threadBtnList.Add(ThreadBBtn);
			_threadBtnList.Add(ThreadCBtn);
			_threadBtnList.Add(ThreadDBtn);
			_threadBtnList.Add(ThreadEBtn);
			_threadBtnList.Add(ThreadFBtn);
			_threadBtnList.Add(ThreadGBtn);
			_threadBtnList.Add(ThreadHBtn);

			// The target pickers only matter when there is more than one target, so single-target
			// projects hide both combos and their labels.
			bool multiTarget = ProjectFile.IsMultiTarget();
			ClockTarget.Visible = multiTarget;
			clockTargetLabel.Visible = multiTarget;
			ThreadTarget.Visible = multiTarget;
			threadTargetLabel.Visible = multiTarget;

			// This trims the group box down to the top of the hidden target label, which removes
			// that row's height from the box and from the form.
			if(threadTargetLabel.Visible == false &&
				isAnyETpu == IsAnyETpu.No)
			{
				int heightAdjustment = configureThreadsGroupBox.Height - threadTargetLabel.Top;
				configureThreadsGroupBox.Height -= heightAdjustment;
				this.Height -= heightAdjustment;
			}

			SetInitialLocation();

			// Both radios come from the same static flag, so exactly one of them starts checked.
			DisplayClocks.Checked = WaveformWindow.DisplayClocks;
			DisplayTime.Checked = !WaveformWindow.DisplayClocks;

			ClockTarget.Items.Clear();
			List<int> targetIndexList = ProjectFile.GetTargetIntList();
			// Fills the clock target combo in project order and stops at the first failed lookup.
			// A name is selected only when its target index equals the saved clock target index.
			foreach(int targetIndex in targetIndexList)
			{
				string name = "";
				GasketTargetType type = GasketTargetType.GTT_INVALID;
				PASSFAIL status = Gasket.GetTarget(targetIndex, ref name, ref type);
				if(status != PASSFAIL.PASS)
					break;
				ClockTarget.Items.Add(name);
				if(WaveformWindow.ClkTargetIndex == targetIndex)
					ClockTarget.SelectedIndex = targetIndex;
			}

			// Clock mode needs a target, but time mode doesn't, so the combo starts disabled in
			// time mode. EvTimeClockSelect keeps it in step afterwards.
			if(DisplayTime.Checked)
			{
				ClockTarget.Enabled = false;
			}

			TimeUS.Checked = (WaveformWindow.TimeUnitSelect == TimeUnits.TimeUnitsUs);
			TimeNS.Checked = (WaveformWindow.TimeUnitSelect == TimeUnits.TimeUnitsNs);
			TimePS.Checked = (WaveformWindow.TimeUnitSelect == TimeUnits.TimeUnitsPs);

			LeadingDigitsTextBox.Text = WaveformWindow.TimeLeadingDigits.ToString();
			TrailingDigitsTextBox.Text = WaveformWindow.TimeTrailingDigits.ToString();

			DisplayTime.Click				+= new EventHandler(EvTimeClockSelect);
			DisplayClocks.Click				+= new EventHandler(EvTimeClockSelect);

			foreach(Button thisButton in _threadBtnList)
			{
				thisButton.Click += new EventHandler(EvThreadGroupClick);
			}

			// Probes target indexes upward from 0 until a lookup fails, capped at 100. Only index
			// 0 is selected, and its thread group text is filled directly.
			for(int targetIndex = 0; targetIndex < 100; targetIndex++)
			{
				string name = "";
				GasketTargetType type = GasketTargetType.GTT_INVALID;
				PASSFAIL status = Gasket.GetTarget(targetIndex, ref name, ref type);
				if (status != PASSFAIL.PASS)
					break;
				ThreadTarget.Items.Add(name);
				if (targetIndex == 0)
				{
					ThreadTarget.SelectedIndex = targetIndex;
					UpdateAllThreadGroupText(targetIndex);
				}
			}
			// Attached only after the combo is filled, so setting index 0 above doesn't raise this
			// handler. The explicit UpdateAllThreadGroupText call stands in for it.
			ThreadTarget.SelectedIndexChanged += new EventHandler(EvThreadTargetChanged);
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		public int GetClockTargetIndex()
		{
			return ClockTarget.SelectedIndex;
		}

		public bool IsTimeDisplay()
		{
			return DisplayTime.Checked;
		}

		public TimeUnits GetTimeUnits()
		{
			// The first checked radio wins: microseconds gives 0, nanoseconds 1, picoseconds 2,
			// and if none is checked the value falls through to 4. The value is also written back
			// to WaveformWindow's static setting, so calling this has a side effect.
			int cb = TimeUS.Checked ? 0 : TimeNS.Checked ? 1 : TimePS.Checked ? 2 : 4;
			WaveformWindow.TimeUnitSelect = (TimeUnits)cb;

			return (TimeUnits)cb;
		}

		public int GetLeadingDigits()
		{
			int leadingDigits;
			// Text that isn't a whole number falls back to 1, so "abc" gives 1. Any parsed value,
			// even negative, is returned unchanged.
			if (!Int32.TryParse(LeadingDigitsTextBox.Text, out leadingDigits))
				leadingDigits = 1;
			return leadingDigits;
		}

		public int GetTrailingDigits()
		{
			int trailingDigits;
			// Same rule as the leading digits, but an unparsable text falls back to 3.
			if (!Int32.TryParse(TrailingDigitsTextBox.Text, out trailingDigits))
				trailingDigits = 3;
			return trailingDigits;
		}

		//==================
		// EVENT HANDLERS
		//==================

		private void EvTimeClockSelect(object sender, EventArgs e)
		{
			if (DisplayTime.Checked)
			{
				ClockTarget.Enabled = false;
			}
			else
			{
				ClockTarget.Enabled = true;
			}
		}

		private void UpdateAllThreadGroupText(int targetIndex)
		{
			string targetName = "";
			GasketTargetType targetType = GasketTargetType.GTT_INVALID;
			Gasket.GetTarget(targetIndex, ref targetName, ref targetType);
			// The lookup status is ignored; a failed lookup leaves the type as GTT_INVALID, which
			// hides the group box.
			bool isETpu = (targetType == GasketTargetType.GTT_SIM_ETPU);
			configureThreadsGroupBox.Visible = isETpu;

			// Resets every button to a plain label first, and index plus 65 gives the ASCII
			// letter, so 0 becomes 'A' and 7 becomes 'H'. Groups whose mask can't be read keep
			// this plain label.
			foreach (Button thisButton in _threadBtnList)
			{
				int tg = _threadBtnList.IndexOf(thisButton);
				char tgNameChar = (char)(tg + 65);
				thisButton.Text = "Thread Group " + tgNameChar;
			}

			List<string> etpuChannelNameList = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Thin);

			// Walks A through H with ++, which relies on the eight enum values being consecutive.
			for (THREAD_GROUP threadGroup = THREAD_GROUP.THREAD_GROUP_A;
				threadGroup <= THREAD_GROUP.THREAD_GROUP_H;
				++threadGroup)
			{
				UInt32 mask;
				PASSFAIL status = _logicAnalyzerWindow.GetThreadGroupMask(targetIndex, threadGroup, out mask);
				if(status == PASSFAIL.PASS)
				{
					SetThreadGroupText(threadGroup, etpuChannelNameList, mask);
				}
			}
		}

		private void SetThreadGroupText(THREAD_GROUP threadGroup, List<string> channelNameList, UInt32 mask)
		{
			string btnText = ETpuChannelNames.MakeThreadGroupBtnText(threadGroup, channelNameList, mask);
			string tooltipText = ETpuChannelNames.MakeThreadGroupTooltipText(threadGroup, channelNameList, mask);
			foreach(Button thisButton in _threadBtnList)
			{
				int tg = _threadBtnList.IndexOf(thisButton);
				// Turns the button's list position back into a group, so position 2 gives
				// THREAD_GROUP_C. Only the matching button gets the new text and tooltip.
				THREAD_GROUP compareThreadGroup = THREAD_GROUP.THREAD_GROUP_A + tg;
				if (threadGroup == compareThreadGroup)
				{
					thisButton.Text = btnText;
					toolTip1.SetToolTip(thisButton, tooltipText);
				}
			}
		}

		private void EvThreadGroupClick(object sender, EventArgs e)
		{
			THREAD_GROUP threadGroup = THREAD_GROUP.THREAD_GROUP_A;
			if (sender == ThreadABtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_A;
			else if (sender == ThreadBBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_B;
			else if (sender == ThreadCBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_C;
			else if (sender == ThreadDBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_D;
			else if (sender == ThreadEBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_E;
			else if (sender == ThreadFBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_F;
			else if (sender == ThreadGBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_G;
			else if (sender == ThreadHBtn)
				threadGroup = THREAD_GROUP.THREAD_GROUP_H;
			else
			{
				// can't happen
				Gasket.Bug("Invalid sender, EvThreadGroupClick()");
				return;
			}

			// Uses the thread target combo's selection, not the clock target, as the target whose
			// group is edited.
			int targetIndex = ThreadTarget.SelectedIndex;
			UInt32 mask;
			PASSFAIL status = _logicAnalyzerWindow.OpenThreadGroupDialog(targetIndex, threadGroup, out mask);
			// On any status other than success, the button keeps its old text. On success, it is
			// rebuilt from the mask the dialog returned, using the Standard name list, while the
			// full refresh uses Thin.
			if (status == PASSFAIL.PASS)
			{
				List<string> channelNameList = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard);
				SetThreadGroupText(threadGroup, channelNameList, mask);
			}
		}

		private void EvThreadTargetChanged(object sender, EventArgs e)
		{
			// Rebuilds all eight buttons for the new target, and this also shows or hides the
			// thread group box by target type.
			UpdateAllThreadGroupText(ThreadTarget.SelectedIndex);
		}

		private void HelpExplicirButton_Click(object sender, EventArgs e)
		{
			MainForm.Form.OpenHelp2(sender, "Waveform_Window_Options_Dialog_Box", "");
		}

		private void LeadingDigitsTextBox_TextChanged(object sender, EventArgs e)
		{
			AshUtil.TimeLeadingDigits_TextChanged(sender);
		}

		private void TrailingDigitsTextBox_TextChanged(object sender, EventArgs e)
		{
			AshUtil.TimeTrailingDigits_TextChanged(sender);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The starting digit texts "6" and "1" and the "button1" labels are
		/// always overwritten by the constructor, and the ThreadTarget combo gets no
		/// SelectedIndexChanged here because the constructor attaches it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.configureThreadsGroupBox = new System.Windows.Forms.GroupBox();
			this.threadTargetLabel = new System.Windows.Forms.Label();
			this.ThreadTarget = new System.Windows.Forms.ComboBox();
			this.ThreadHBtn = new System.Windows.Forms.Button();
			this.ThreadGBtn = new System.Windows.Forms.Button();
			this.ThreadFBtn = new System.Windows.Forms.Button();
			this.ThreadEBtn = new System.Windows.Forms.Button();
			this.ThreadDBtn = new System.Windows.Forms.Button();
			this.ThreadCBtn = new System.Windows.Forms.Button();
			this.ThreadBBtn = new System.Windows.Forms.Button();
			this.ThreadABtn = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.clockTargetLabel = new System.Windows.Forms.Label();
			this.ClockTarget = new System.Windows.Forms.ComboBox();
			this.DisplayClocks = new System.Windows.Forms.RadioButton();
			this.DisplayTime = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.TrailingDigitsTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LeadingDigitsTextBox = new System.Windows.Forms.TextBox();
			this.TimePS = new System.Windows.Forms.RadioButton();
			this.TimeNS = new System.Windows.Forms.RadioButton();
			this.TimeUS = new System.Windows.Forms.RadioButton();
			this.OkButton = new System.Windows.Forms.Button();
			this.CancelExplicitButton = new System.Windows.Forms.Button();
			this.HelpExplicirButton = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.configureThreadsGroupBox.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// configureThreadsGroupBox
			// 
			this.configureThreadsGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.configureThreadsGroupBox.Controls.Add(this.threadTargetLabel);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadTarget);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadHBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadGBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadFBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadEBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadDBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadCBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadBBtn);
			this.configureThreadsGroupBox.Controls.Add(this.ThreadABtn);
			this.configureThreadsGroupBox.Location = new System.Drawing.Point(12, 172);
			this.configureThreadsGroupBox.Name = "configureThreadsGroupBox";
			this.configureThreadsGroupBox.Size = new System.Drawing.Size(449, 282);
			this.configureThreadsGroupBox.TabIndex = 1;
			this.configureThreadsGroupBox.TabStop = false;
			this.configureThreadsGroupBox.Text = "Configure Thread Groups";
			// 
			// threadTargetLabel
			// 
			this.threadTargetLabel.AutoSize = true;
			this.threadTargetLabel.Location = new System.Drawing.Point(251, 251);
			this.threadTargetLabel.Name = "threadTargetLabel";
			this.threadTargetLabel.Size = new System.Drawing.Size(38, 13);
			this.threadTargetLabel.TabIndex = 9;
			this.threadTargetLabel.Text = "Target";
			// 
			// ThreadTarget
			// 
			this.ThreadTarget.FormattingEnabled = true;
			this.ThreadTarget.Location = new System.Drawing.Point(124, 251);
			this.ThreadTarget.Name = "ThreadTarget";
			this.ThreadTarget.Size = new System.Drawing.Size(121, 21);
			this.ThreadTarget.TabIndex = 8;
			this.toolTip1.SetToolTip(this.ThreadTarget, "Select the target for the thread group");
			// 
			// ThreadHBtn
			// 
			this.ThreadHBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadHBtn.Location = new System.Drawing.Point(6, 222);
			this.ThreadHBtn.Name = "ThreadHBtn";
			this.ThreadHBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadHBtn.TabIndex = 7;
			this.ThreadHBtn.Text = "button1";
			this.ThreadHBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadGBtn
			// 
			this.ThreadGBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadGBtn.Location = new System.Drawing.Point(6, 193);
			this.ThreadGBtn.Name = "ThreadGBtn";
			this.ThreadGBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadGBtn.TabIndex = 6;
			this.ThreadGBtn.Text = "button1";
			this.ThreadGBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadFBtn
			// 
			this.ThreadFBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadFBtn.Location = new System.Drawing.Point(6, 164);
			this.ThreadFBtn.Name = "ThreadFBtn";
			this.ThreadFBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadFBtn.TabIndex = 5;
			this.ThreadFBtn.Text = "button1";
			this.ThreadFBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadEBtn
			// 
			this.ThreadEBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadEBtn.Location = new System.Drawing.Point(6, 135);
			this.ThreadEBtn.Name = "ThreadEBtn";
			this.ThreadEBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadEBtn.TabIndex = 4;
			this.ThreadEBtn.Text = "button1";
			this.ThreadEBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadDBtn
			// 
			this.ThreadDBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadDBtn.Location = new System.Drawing.Point(6, 106);
			this.ThreadDBtn.Name = "ThreadDBtn";
			this.ThreadDBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadDBtn.TabIndex = 3;
			this.ThreadDBtn.Text = "button1";
			this.ThreadDBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadCBtn
			// 
			this.ThreadCBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadCBtn.Location = new System.Drawing.Point(6, 77);
			this.ThreadCBtn.Name = "ThreadCBtn";
			this.ThreadCBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadCBtn.TabIndex = 2;
			this.ThreadCBtn.Text = "button1";
			this.ThreadCBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadBBtn
			// 
			this.ThreadBBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadBBtn.Location = new System.Drawing.Point(6, 48);
			this.ThreadBBtn.Name = "ThreadBBtn";
			this.ThreadBBtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadBBtn.TabIndex = 1;
			this.ThreadBBtn.Text = "button1";
			this.ThreadBBtn.UseVisualStyleBackColor = true;
			// 
			// ThreadABtn
			// 
			this.ThreadABtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
			                        | System.Windows.Forms.AnchorStyles.Right;
			this.ThreadABtn.Location = new System.Drawing.Point(6, 19);
			this.ThreadABtn.Name = "ThreadABtn";
			this.ThreadABtn.Size = new System.Drawing.Size(437, 23);
			this.ThreadABtn.TabIndex = 0;
			this.ThreadABtn.Text = "button1";
			this.ThreadABtn.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.clockTargetLabel);
			this.groupBox3.Controls.Add(this.ClockTarget);
			this.groupBox3.Controls.Add(this.DisplayClocks);
			this.groupBox3.Controls.Add(this.DisplayTime);
			this.groupBox3.Location = new System.Drawing.Point(251, 12);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(210, 111);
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
			// DisplayClocks
			// 
			this.DisplayClocks.AutoSize = true;
			this.DisplayClocks.Location = new System.Drawing.Point(6, 42);
			this.DisplayClocks.Name = "DisplayClocks";
			this.DisplayClocks.Size = new System.Drawing.Size(128, 17);
			this.DisplayClocks.TabIndex = 1;
			this.DisplayClocks.TabStop = true;
			this.DisplayClocks.Text = "Target Clocks Display";
			this.toolTip1.SetToolTip(this.DisplayClocks, "Set to display target clocks");
			this.DisplayClocks.UseVisualStyleBackColor = true;
			// 
			// DisplayTime
			// 
			this.DisplayTime.AutoSize = true;
			this.DisplayTime.Location = new System.Drawing.Point(6, 19);
			this.DisplayTime.Name = "DisplayTime";
			this.DisplayTime.Size = new System.Drawing.Size(85, 17);
			this.DisplayTime.TabIndex = 0;
			this.DisplayTime.TabStop = true;
			this.DisplayTime.Text = "Time Display";
			this.toolTip1.SetToolTip(this.DisplayTime, "Set to display time");
			this.DisplayTime.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.label2);
			this.groupBox4.Controls.Add(this.TrailingDigitsTextBox);
			this.groupBox4.Controls.Add(this.label1);
			this.groupBox4.Controls.Add(this.LeadingDigitsTextBox);
			this.groupBox4.Controls.Add(this.TimePS);
			this.groupBox4.Controls.Add(this.TimeNS);
			this.groupBox4.Controls.Add(this.TimeUS);
			this.groupBox4.Location = new System.Drawing.Point(12, 12);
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
			// TrailingDigitsTextBox
			// 
			this.TrailingDigitsTextBox.Location = new System.Drawing.Point(6, 114);
			this.TrailingDigitsTextBox.Name = "TrailingDigitsTextBox";
			this.TrailingDigitsTextBox.Size = new System.Drawing.Size(39, 20);
			this.TrailingDigitsTextBox.TabIndex = 5;
			this.TrailingDigitsTextBox.Text = "1";
			this.TrailingDigitsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.TrailingDigitsTextBox.TextChanged += new System.EventHandler(this.TrailingDigitsTextBox_TextChanged);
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
			// LeadingDigitsTextBox
			// 
			this.LeadingDigitsTextBox.Location = new System.Drawing.Point(6, 88);
			this.LeadingDigitsTextBox.Name = "LeadingDigitsTextBox";
			this.LeadingDigitsTextBox.Size = new System.Drawing.Size(39, 20);
			this.LeadingDigitsTextBox.TabIndex = 3;
			this.LeadingDigitsTextBox.Text = "6";
			this.LeadingDigitsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.LeadingDigitsTextBox.TextChanged += new System.EventHandler(this.LeadingDigitsTextBox_TextChanged);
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
			this.OkButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(92, 470);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(75, 23);
			this.OkButton.TabIndex = 4;
			this.OkButton.Text = "Ok";
			this.toolTip1.SetToolTip(this.OkButton, "Closes the dialog saving all changes");
			this.OkButton.UseVisualStyleBackColor = true;
			// 
			// CancelExplicitButton
			// 
			this.CancelExplicitButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.CancelExplicitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelExplicitButton.Location = new System.Drawing.Point(232, 470);
			this.CancelExplicitButton.Name = "CancelExplicitButton";
			this.CancelExplicitButton.Size = new System.Drawing.Size(75, 23);
			this.CancelExplicitButton.TabIndex = 5;
			this.CancelExplicitButton.Text = "Cancel";
			this.toolTip1.SetToolTip(this.CancelExplicitButton, "Close this dialog, discarding any changes");
			this.CancelExplicitButton.UseVisualStyleBackColor = true;
			// 
			// HelpExplicirButton
			// 
			this.HelpExplicirButton.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.HelpExplicirButton.Location = new System.Drawing.Point(372, 470);
			this.HelpExplicirButton.Name = "HelpExplicirButton";
			this.HelpExplicirButton.Size = new System.Drawing.Size(75, 23);
			this.HelpExplicirButton.TabIndex = 6;
			this.HelpExplicirButton.Text = "Help";
			this.toolTip1.SetToolTip(this.HelpExplicirButton, "Open the help manual section that covers this dialog");
			this.HelpExplicirButton.UseVisualStyleBackColor = true;
			this.HelpExplicirButton.Click += new System.EventHandler(this.HelpExplicirButton_Click);
			// 
			// WaveformWindowOptionsDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelExplicitButton;
			this.ClientSize = new System.Drawing.Size(473, 502);
			this.Controls.Add(this.HelpExplicirButton);
			this.Controls.Add(this.CancelExplicitButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.configureThreadsGroupBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaveformWindowOptionsDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Waveforms Window Options";
			this.configureThreadsGroupBox.ResumeLayout(false);
			this.configureThreadsGroupBox.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			
		}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox configureThreadsGroupBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton DisplayClocks;
		private System.Windows.Forms.RadioButton DisplayTime;
		private System.Windows.Forms.TextBox LeadingDigitsTextBox;
		private System.Windows.Forms.RadioButton TimePS;
		private System.Windows.Forms.RadioButton TimeNS;
		private System.Windows.Forms.RadioButton TimeUS;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox TrailingDigitsTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label clockTargetLabel;
		private System.Windows.Forms.ComboBox ClockTarget;
		private System.Windows.Forms.Button ThreadABtn;
		private System.Windows.Forms.Button ThreadBBtn;
		private System.Windows.Forms.Button ThreadCBtn;
		private System.Windows.Forms.Button ThreadDBtn;
		private System.Windows.Forms.Button ThreadEBtn;
		private System.Windows.Forms.Button ThreadFBtn;
		private System.Windows.Forms.Button ThreadGBtn;
		private System.Windows.Forms.Button ThreadHBtn;
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Button CancelExplicitButton;
		private System.Windows.Forms.Button HelpExplicirButton;
		private System.Windows.Forms.Label threadTargetLabel;
		private System.Windows.Forms.ComboBox ThreadTarget;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}

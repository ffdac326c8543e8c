/*
 * The complex breakpoint dialog. One BkpntTabPage per breakpoint type holds that type's own
 * groups; the groups every type shares (recent breakpoints, target, number of hits, test, value,
 * channels) are single controls that BkpntTabPage.HandleTabPageSelected moves onto whichever page
 * is shown. A BkpntDlgInfo per page records which processor families support the type, which is
 * what IsTargetSupported answers. Opened to modify a breakpoint, the dialog shows that
 * breakpoint's page loaded with it; opened to create one, it shows the page last used with its
 * most recent breakpoint. OK is refused while the page does not form a valid breakpoint, and an
 * accepted breakpoint becomes the page's most recent one. GetCurrentInfo reads the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
	/// <summary>
	/// Two statics outlive each instance: _bkpntDialog points at the newest dialog, and
	/// _lastBkpntType carries the chosen page from one opening to the next; everything else is
	/// rebuilt per dialog by the constructor.
	/// </summary>
	public class BkpntDialog : TopDialog
	{
		/// <summary>
		/// The dialog most recently built. BkpntTabPage falls back to it while a page is not (yet)
		/// inside this dialog's tab control.
		/// </summary>
		public static BkpntDialog _bkpntDialog;

		/// <summary>
		/// The breakpoint type shown when the dialog is next opened to create a breakpoint.
		/// </summary>
		private static ComplexBkpntType _lastBkpntType = ComplexBkpntType.CbcSourceLine;

		/// <summary>
		/// One instance shared by every BkpntDialog and handed to TopDialog through
		/// GetSavedLocatonAndSize; SaveSize.Yes asks it to keep the size as well as the location.
		/// </summary>
		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);

		/// <summary>
		/// FillChannelList always builds exactly this many entries, whatever the target, so saved
		/// selection indices stay valid when the list is rebuilt.
		/// </summary>
		private const int NUM_CHANNELS = 32;

		/// <summary>
		/// Filled in the constructor in tab order; FindDlgInfo returns the first match, and entry 0
		/// (source line) is the last-resort page when no type matches.
		/// </summary>
		private List<BkpntDlgInfo> _dlgInfoList = new List<BkpntDlgInfo>();

		private System.ComponentModel.IContainer components = null;

		#region controls
		public System.Windows.Forms.ComboBox mruComboBox;
		public System.Windows.Forms.GroupBox mruGroup;
		public System.Windows.Forms.ListBox targetListBox;
		public System.Windows.Forms.GroupBox targetGroup;
		public System.Windows.Forms.ComboBox numberOfHitsComboBox;
		public System.Windows.Forms.GroupBox numHitsGroup;
		public System.Windows.Forms.ListBox testListBox;
		public System.Windows.Forms.GroupBox testGroup;
		public MinMaxDoubleTextBox valDoubleTextBox;
		public System.Windows.Forms.GroupBox valDoubleGroup;
		public System.Windows.Forms.ListBox chanMaskListBox;
		public System.Windows.Forms.GroupBox channelGroup;
		private System.Windows.Forms.Label fileNameLabel;
		public System.Windows.Forms.TextBox fileNameTextBox;
		private System.Windows.Forms.Label fileLineLabel;
		public System.Windows.Forms.TextBox fileLineTextBox;
		public System.Windows.Forms.GroupBox sourceLineGroup;
		public System.Windows.Forms.TextBox expressionTextBox;
		public System.Windows.Forms.GroupBox expressionGroup;
		/// <summary>
		/// Button 0 of each option group is "Don't Care" and starts checked, so a fresh page
		/// matches any state; the service request group offers 1 to 7, the others 0 and 1.
		/// </summary>
		private System.Windows.Forms.RadioButton hsrRadioButton0;
		private System.Windows.Forms.RadioButton hsrRadioButton1;
		private System.Windows.Forms.RadioButton hsrRadioButton2;
		private System.Windows.Forms.RadioButton hsrRadioButton3;
		private System.Windows.Forms.RadioButton hsrRadioButton4;
		private System.Windows.Forms.RadioButton hsrRadioButton5;
		private System.Windows.Forms.RadioButton hsrRadioButton6;
		private System.Windows.Forms.RadioButton hsrRadioButton7;
		public System.Windows.Forms.GroupBox hsrGroup;
		private System.Windows.Forms.RadioButton lsrRadioButton0;
		private System.Windows.Forms.RadioButton lsrRadioButton1;
		private System.Windows.Forms.RadioButton lsrRadioButton2;
		public System.Windows.Forms.GroupBox lsrGroup;
		private System.Windows.Forms.RadioButton mrlARadioButton0;
		private System.Windows.Forms.RadioButton mrlARadioButton1;
		private System.Windows.Forms.RadioButton mrlARadioButton2;
		public System.Windows.Forms.GroupBox mrlAGroup;
		private System.Windows.Forms.RadioButton mrlBRadioButton0;
		private System.Windows.Forms.RadioButton mrlBRadioButton1;
		private System.Windows.Forms.RadioButton mrlBRadioButton2;
		public System.Windows.Forms.GroupBox mrlBGroup;
		private System.Windows.Forms.RadioButton tdlARadioButton0;
		private System.Windows.Forms.RadioButton tdlARadioButton1;
		private System.Windows.Forms.RadioButton tdlARadioButton2;
		public System.Windows.Forms.GroupBox tdlAGroup;
		private System.Windows.Forms.RadioButton tdlBRadioButton0;
		private System.Windows.Forms.RadioButton tdlBRadioButton1;
		private System.Windows.Forms.RadioButton tdlBRadioButton2;
		public System.Windows.Forms.GroupBox tdlBGroup;
		private System.Windows.Forms.RadioButton flag0RadioButton0;
		private System.Windows.Forms.RadioButton flag0RadioButton1;
		private System.Windows.Forms.RadioButton flag0RadioButton2;
		public System.Windows.Forms.GroupBox flag0Group;
		private System.Windows.Forms.RadioButton flag1RadioButton0;
		private System.Windows.Forms.RadioButton flag1RadioButton1;
		private System.Windows.Forms.RadioButton flag1RadioButton2;
		public System.Windows.Forms.GroupBox flag1Group;
		private System.Windows.Forms.RadioButton inputPinRadioButton0;
		private System.Windows.Forms.RadioButton inputPinRadioButton1;
		private System.Windows.Forms.RadioButton inputPinRadioButton2;
		public System.Windows.Forms.GroupBox inputPinGroup;
		private System.Windows.Forms.RadioButton outputPinRadioButton0;
		private System.Windows.Forms.RadioButton outputPinRadioButton1;
		private System.Windows.Forms.RadioButton outputPinRadioButton2;
		public System.Windows.Forms.GroupBox outputPinGroup;
		public System.Windows.Forms.ListBox functionListBox;
		public System.Windows.Forms.GroupBox functionGroup;
		public System.Windows.Forms.ListBox threadListBox;
		public System.Windows.Forms.GroupBox threadNamesGroup;
		public System.Windows.Forms.ListBox ioPinListBox;
		public System.Windows.Forms.GroupBox ioPinGroup;
		private System.Windows.Forms.RadioButton ioPinStateRadioButton0;
		private System.Windows.Forms.RadioButton ioPinStateRadioButton1;
		private System.Windows.Forms.RadioButton ioPinStateRadioButton2;
		public System.Windows.Forms.GroupBox ioPinStateGroup;
		public System.Windows.Forms.ListBox voltageSignalListBox;
		public System.Windows.Forms.GroupBox voltageSignalGroup;
		public System.Windows.Forms.ListBox currentSignalListBox;
		public System.Windows.Forms.GroupBox currentSignalGroup;
		/// <summary>
		/// Added to bkpntTabControl in the same order as the _dlgInfoList rows.
		/// </summary>
		public BkpntTabPage sourceLineTabPage;
		public BkpntTabPage expressionTabPage;
		public BkpntTabPage variableTabPage;
		public BkpntTabPage eventTabPage;
		public BkpntTabPage threadTabPage;
		public BkpntTabPage angleTabPage;
		public BkpntTabPage inputOutputpinTabPage;
		public BkpntTabPage voltageTabPage;
		public BkpntTabPage currentTabPage;
		private System.Windows.Forms.TabControl bkpntTabControl;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		#endregion

		public BkpntDialog(Breakpoint bkpnt, bool isModify)
		{
			// Set before InitializeComponent because the tab pages are constructed there, before
			// they sit inside this dialog's tab control, and BkpntTabPage falls back to this
			// static in that state.
			_bkpntDialog = this;

			InitializeComponent();

			// StartPosition is Manual, so the dialog is placed only by this call, after the
			// controls exist.
			SetInitialLocation();

			// One row per breakpoint type with its support per target family; for example,
			// CbcEvent is marked only for eTPU, so IsTargetSupported(CbcEvent, GTT_MC33816)
			// returns false.
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcSourceLine, sourceLineTabPage, IsETpu_.Yes, Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcExpression, expressionTabPage, IsETpu_.Yes, Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcVariable, variableTabPage, IsETpu_.Yes, Is33816.Yes, IsCpu32.Yes, IsGtm__.Yes));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcEvent, eventTabPage, IsETpu_.Yes, Is33816.No_, IsCpu32.No_, IsGtm__.No_));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcThread, threadTabPage, IsETpu_.Yes, Is33816.No_, IsCpu32.No_, IsGtm__.No_));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcAngle, angleTabPage, IsETpu_.Yes, Is33816.No_, IsCpu32.No_, IsGtm__.No_));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcInputOutputPin, inputOutputpinTabPage, IsETpu_.No_, Is33816.Yes, IsCpu32.No_, IsGtm__.No_));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcVoltage, voltageTabPage, IsETpu_.No_, Is33816.Yes, IsCpu32.No_, IsGtm__.No_));
			_dlgInfoList.Add(new BkpntDlgInfo(ComplexBkpntType.CbcCurrent, currentTabPage, IsETpu_.No_, Is33816.Yes, IsCpu32.No_, IsGtm__.No_));

			// Each page works on the recent list kept for its type; BkpntWindow keeps one list per
			// ComplexBkpntType, in enum order.
			Array bkpntTypes = Enum.GetValues(typeof(ComplexBkpntType));
			foreach (BkpntDlgInfo info in _dlgInfoList)
			{
				int mruIndex = Array.IndexOf(bkpntTypes, info.BkpntType);
				info.BkpntTabPage.Reset(info.BkpntType, BkpntWindow.BkpntMruList[mruIndex]);
			}

			// Must run first: FillFunctionList and FillChannelList read
			// targetListBox.SelectedIndex to decide which target they describe.
			FillTargetList();
			FillFunctionList();
			FillChannelList();
			FillIoPinList();
			FillAnalogSignalLists();
			// Presets only; the combo uses DropDown style, so other counts can be typed in.
			foreach (string hits in new string[] { "1", "2", "3", "5", "10", "100" })
			{
				numberOfHitsComboBox.Items.Add(hits);
			}

			// Modify mode shows the breakpoint's own page; otherwise, or when its type has no
			// page, the type last selected, and if even that has no row, the source line page.
			BkpntDlgInfo shownInfo = null;
			if (isModify && bkpnt != null)
			{
				shownInfo = FindDlgInfo(bkpnt.GetBkpntType());
			}
			if (shownInfo == null)
			{
				shownInfo = FindDlgInfo(_lastBkpntType) ?? _dlgInfoList[0];
			}
			// Selected is not hooked yet, so this choice does not overwrite _lastBkpntType;
			// opening in modify mode leaves it unchanged until the user switches tabs.
			bkpntTabControl.SelectedTab = shownInfo.BkpntTabPage;

			// Hooked once the first page is chosen; that page is then set up directly, since
			// choosing the page already shown raises no event.
			bkpntTabControl.Deselecting += new TabControlCancelEventHandler(BkpntTabControl_Deselecting);
			bkpntTabControl.Selected += new TabControlEventHandler(BkpntTabControl_Selected);
			targetListBox.SelectedIndexChanged += new EventHandler(TargetListBox_SelectedIndexChanged);
			functionListBox.SelectedIndexChanged += new EventHandler(FunctionListBox_SelectedIndexChanged);
			mruComboBox.SelectedIndexChanged += new EventHandler(MruComboBox_SelectedIndexChanged);
			Resize += new EventHandler(BkpntDialog_Resize);

			// Runs before SetToBreakpoint, so the shared groups are already on this page when the
			// breakpoint is loaded into it.
			shownInfo.BkpntTabPage.HandleTabPageSelected();

			// The type check stops a breakpoint from being loaded into a fallback page of a
			// different type.
			if (isModify && bkpnt != null && shownInfo.BkpntType == bkpnt.GetBkpntType())
			{
				shownInfo.BkpntTabPage.SetToBreakpoint(bkpnt);
			}
		}

		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}

		/// <summary>
		/// Builds the breakpoint described by the page shown; FAIL with the reason when the page
		/// does not form a valid breakpoint.
		/// </summary>
		public PASSFAIL GetCurrentInfo(out Breakpoint bkpnt, out string explanation)
		{
			// Null when no tab is selected or the selected tab is not a BkpntTabPage.
			BkpntTabPage page = bkpntTabControl.SelectedTab as BkpntTabPage;
			if (page == null)
			{
				bkpnt = null;
				explanation = "No breakpoint type is selected";
				return PASSFAIL.FAIL;
			}
			return page.GetBreakpoint(out bkpnt, out explanation);
		}

		/// <summary>
		/// Whether a target of targetType can take a breakpoint of bkpntType.
		/// </summary>
		public bool IsTargetSupported(ComplexBkpntType bkpntType, GasketTargetType targetType)
		{
			// A type with no row in _dlgInfoList is never supported.
			BkpntDlgInfo info = FindDlgInfo(bkpntType);
			if (info == null)
			{
				return false;
			}

			// Any other target type, GTT_INVALID included, supports nothing.
			switch (targetType)
			{
				case GasketTargetType.GTT_SIM_ETPU:
					return info.IsETpuSupported();
				case GasketTargetType.GTT_MC33816:
					return info.IsMc33816Supported();
				case GasketTargetType.GTT_SIM32:
					return info.IsCpu32Supported();
				case GasketTargetType.GTT_GTM:
					return info.IsGtmSupported();
				default:
					return false;
			}
		}

		/// <summary>
		/// Linear search; each type appears in one row only.
		/// </summary>
		private BkpntDlgInfo FindDlgInfo(ComplexBkpntType bkpntType)
		{
			foreach (BkpntDlgInfo info in _dlgInfoList)
			{
				if (info.BkpntType == bkpntType)
				{
					return info;
				}
			}
			return null;
		}

		private BkpntTabPage GetShownPage()
		{
			return bkpntTabControl.SelectedTab as BkpntTabPage;
		}

		#region lists

		/// <summary>
		/// Target names by index, with the active target selected.
		/// </summary>
		private void FillTargetList()
		{
			targetListBox.Items.Clear();
			// Asks Gasket for targets 0 to 99 and stops at the first index that fails, so list
			// position n is Gasket target n; GetSelectedTargetType, FillFunctionList and
			// FillChannelList pass the list index straight back to Gasket on that basis.
			for (int i = 0; i < 100; i++)
			{
				string targetName = "";
				GasketTargetType targetType = GasketTargetType.GTT_INVALID;
				if (Gasket.GetTarget(i, ref targetName, ref targetType) != PASSFAIL.PASS)
				{
					break;
				}
				targetListBox.Items.Add(targetName);
			}

			// An active target outside the list (for example -1) falls back to the first entry;
			// with no targets nothing is selected and SelectedIndex stays -1.
			int activeTarget = Gasket.GetActiveTarget();
			if (activeTarget >= 0 && activeTarget < targetListBox.Items.Count)
			{
				targetListBox.SelectedIndex = activeTarget;
			}
			else if (targetListBox.Items.Count > 0)
			{
				targetListBox.SelectedIndex = 0;
			}
		}

		private GasketTargetType GetSelectedTargetType(out string targetName)
		{
			targetName = "";
			GasketTargetType targetType = GasketTargetType.GTT_INVALID;
			// The PASSFAIL result is not checked; callers act only on the returned type and name.
			Gasket.GetTarget(targetListBox.SelectedIndex, ref targetName, ref targetType);
			return targetType;
		}

		/// <summary>
		/// The eTPU function names of the selected target, each once; other targets have none.
		/// </summary>
		private void FillFunctionList()
		{
			functionListBox.Items.Clear();
			// Threads belong to a function, so they are cleared with the functions; FillThreadList
			// refills them when a function is picked.
			threadListBox.Items.Clear();

			string targetName;
			if (GetSelectedTargetType(out targetName) != GasketTargetType.GTT_SIM_ETPU)
			{
				return;
			}

			// Names rejected by AshUtil.IsValidStr and repeats are skipped, so each function
			// appears once.
			foreach (string funcName in Gasket.GetETpuFunctionNameList(targetListBox.SelectedIndex))
			{
				if (AshUtil.IsValidStr(funcName) && !functionListBox.Items.Contains(funcName))
				{
					functionListBox.Items.Add(funcName);
				}
			}
		}

		/// <summary>
		/// The threads of the selected function on the selected target.
		/// </summary>
		private void FillThreadList()
		{
			threadListBox.Items.Clear();

			string targetName;
			// Only the name is needed here: thread names are looked up by target name, unlike
			// functions, which go by target index.
			GetSelectedTargetType(out targetName);
			string functionName = functionListBox.SelectedItem as string;
			if (functionName == null)
			{
				return;
			}

			foreach (string threadName in Gasket.GetETpuThreadNameList(targetName, functionName))
			{
				threadListBox.Items.Add(threadName);
			}
		}

		/// <summary>
		/// One entry per channel, bit n of the mask for entry n; named after the selected target's
		/// channels when it is an eTPU, numbered otherwise. The selection is kept.
		/// </summary>
		private void FillChannelList()
		{
			// Items.Clear drops the selection, so it is saved by index first; indices stay valid
			// because the rebuilt list always has NUM_CHANNELS entries.
			List<int> selected = new List<int>();
			foreach (int index in chanMaskListBox.SelectedIndices)
			{
				selected.Add(index);
			}

			string targetName;
			List<string> names = null;
			if (GetSelectedTargetType(out targetName) == GasketTargetType.GTT_SIM_ETPU)
			{
				names = ETpuChannelNames.GetETpuChanNameList(targetListBox.SelectedIndex, ETpuChannelNames.Flavor.Standard);
			}

			chanMaskListBox.Items.Clear();
			for (int chan = 0; chan < NUM_CHANNELS; chan++)
			{
				// Names cover only the channels they list: with 20 eTPU names, entries 0 to 19 use
				// them and entries 20 to 31 read "Channel 20" to "Channel 31".
				chanMaskListBox.Items.Add((names != null && chan < names.Count) ? names[chan] : "Channel " + chan.ToString());
			}

			foreach (int index in selected)
			{
				chanMaskListBox.SetSelected(index, true);
			}
		}

		/// <summary>
		/// The MC33816 pin names, the only target whose pins these breakpoints watch.
		/// </summary>
		private void FillIoPinList()
		{
			ioPinListBox.Items.Clear();
			// Nodes with no MC33816 name are skipped, and when several nodes share a name only the
			// first is listed.
			foreach (NODE_NUM nodeNum in Enum.GetValues(typeof(NODE_NUM)))
			{
				string pinName;
				if (LookupNodeInfo.LookupNameFromNode(nodeNum, GasketTargetType.GTT_MC33816, out pinName) == PASSFAIL.PASS &&
					!ioPinListBox.Items.Contains(pinName))
				{
					ioPinListBox.Items.Add(pinName);
				}
			}
		}

		/// <summary>
		/// The analog signals measured in volts and in amps, first instance of each.
		/// </summary>
		private void FillAnalogSignalLists()
		{
			voltageSignalListBox.Items.Clear();
			currentSignalListBox.Items.Clear();
			foreach (AnalogNodeData nodeData in AnalogDataStorageMgr.GetNodeList())
			{
				// Only instance 0 of each node is offered; nodes in units other than volts and
				// amps go in neither list.
				if (nodeData.Instance != 0)
				{
					continue;
				}
				if (nodeData.Unit == ANALOG_UNIT.AU_VOLTS)
				{
					voltageSignalListBox.Items.Add(new AnalogNodeListItem(nodeData.DefaultName, nodeData.NodeNum));
				}
				else if (nodeData.Unit == ANALOG_UNIT.AU_AMPS)
				{
					currentSignalListBox.Items.Add(new AnalogNodeListItem(nodeData.DefaultName, nodeData.NodeNum));
				}
			}
		}

		#endregion

		#region events

		private void BkpntTabControl_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			// The tab control raises Deselecting for the outgoing page before Selected for the
			// incoming one, so the old page is released before the new page takes the shared
			// groups.
			BkpntTabPage page = e.TabPage as BkpntTabPage;
			if (page != null)
			{
				page.HandleTabPageUnselected();
			}
		}

		private void BkpntTabControl_Selected(object sender, TabControlEventArgs e)
		{
			BkpntTabPage page = e.TabPage as BkpntTabPage;
			if (page == null)
			{
				return;
			}

			page.HandleTabPageSelected();
			// Remembered so the next dialog opened to create a breakpoint starts on this page.
			foreach (BkpntDlgInfo info in _dlgInfoList)
			{
				if (info.BkpntTabPage == page)
				{
					_lastBkpntType = info.BkpntType;
				}
			}
		}

		private void TargetListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A new target changes which functions exist and what the channels are called; channel
			// selections survive, but the function and thread selections are lost.
			FillFunctionList();
			FillChannelList();

			BkpntTabPage page = GetShownPage();
			if (page != null)
			{
				page.EnableDisableControlsForTarget();
			}
		}

		private void FunctionListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Threads are listed only for the selected function, and the list empties when no
			// function is selected.
			FillThreadList();
		}

		/// <summary>
		/// Picking a recent breakpoint loads it into the page.
		/// </summary>
		private void MruComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Non-Breakpoint items, or no selection, leave the page untouched.
			Breakpoint bkpnt = mruComboBox.SelectedItem as Breakpoint;
			BkpntTabPage page = GetShownPage();
			if (bkpnt != null && page != null)
			{
				page.SetToBreakpoint(bkpnt);
			}
		}

		private void BkpntDialog_Resize(object sender, EventArgs e)
		{
			// Passed on to the shown page only; hidden pages are not told about the resize.
			BkpntTabPage page = GetShownPage();
			if (page != null)
			{
				page.HandleResize();
			}
		}

		/// <summary>
		/// Keeps the dialog open, with the reason shown, until the page forms a valid breakpoint.
		/// </summary>
		private void OkBtn_Click(object sender, EventArgs e)
		{
			Breakpoint bkpnt;
			string explanation;
			if (GetCurrentInfo(out bkpnt, out explanation) != PASSFAIL.PASS)
			{
				MessageBox.Show(explanation, "Complex Breakpoint");
				// okBtn has no DialogResult of its own, so the form closes only when OK is set
				// below; None keeps it open here.
				DialogResult = DialogResult.None;
				return;
			}

			// GetShownPage cannot be null here, because GetCurrentInfo passes only when a
			// BkpntTabPage is selected.
			GetShownPage().Push(bkpnt);
			DialogResult = DialogResult.OK;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Cleared only while it still refers to this dialog, so disposing an older dialog does
			// not drop a newer dialog's reference.
			if (_bkpntDialog == this)
			{
				_bkpntDialog = null;
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The shared groups (recent breakpoints, target, hits, test, value, channels) are built
		/// here but added to no page, and the variable and angle pages get no groups of their own;
		/// HandleTabPageSelected places the shared groups at run time.
		/// </summary>
		private void InitializeComponent()
		{
			this.mruComboBox = new System.Windows.Forms.ComboBox();
			this.mruGroup = new System.Windows.Forms.GroupBox();
			this.targetListBox = new System.Windows.Forms.ListBox();
			this.targetGroup = new System.Windows.Forms.GroupBox();
			this.numberOfHitsComboBox = new System.Windows.Forms.ComboBox();
			this.numHitsGroup = new System.Windows.Forms.GroupBox();
			this.testListBox = new System.Windows.Forms.ListBox();
			this.testGroup = new System.Windows.Forms.GroupBox();
			this.valDoubleTextBox = new MinMaxDoubleTextBox();
			this.valDoubleGroup = new System.Windows.Forms.GroupBox();
			this.chanMaskListBox = new System.Windows.Forms.ListBox();
			this.channelGroup = new System.Windows.Forms.GroupBox();
			this.fileNameLabel = new System.Windows.Forms.Label();
			this.fileNameTextBox = new System.Windows.Forms.TextBox();
			this.fileLineLabel = new System.Windows.Forms.Label();
			this.fileLineTextBox = new System.Windows.Forms.TextBox();
			this.sourceLineGroup = new System.Windows.Forms.GroupBox();
			this.expressionTextBox = new System.Windows.Forms.TextBox();
			this.expressionGroup = new System.Windows.Forms.GroupBox();
			this.hsrRadioButton0 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton1 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton2 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton3 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton4 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton5 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton6 = new System.Windows.Forms.RadioButton();
			this.hsrRadioButton7 = new System.Windows.Forms.RadioButton();
			this.hsrGroup = new System.Windows.Forms.GroupBox();
			this.lsrRadioButton0 = new System.Windows.Forms.RadioButton();
			this.lsrRadioButton1 = new System.Windows.Forms.RadioButton();
			this.lsrRadioButton2 = new System.Windows.Forms.RadioButton();
			this.lsrGroup = new System.Windows.Forms.GroupBox();
			this.mrlARadioButton0 = new System.Windows.Forms.RadioButton();
			this.mrlARadioButton1 = new System.Windows.Forms.RadioButton();
			this.mrlARadioButton2 = new System.Windows.Forms.RadioButton();
			this.mrlAGroup = new System.Windows.Forms.GroupBox();
			this.mrlBRadioButton0 = new System.Windows.Forms.RadioButton();
			this.mrlBRadioButton1 = new System.Windows.Forms.RadioButton();
			this.mrlBRadioButton2 = new System.Windows.Forms.RadioButton();
			this.mrlBGroup = new System.Windows.Forms.GroupBox();
			this.tdlARadioButton0 = new System.Windows.Forms.RadioButton();
			this.tdlARadioButton1 = new System.Windows.Forms.RadioButton();
			this.tdlARadioButton2 = new System.Windows.Forms.RadioButton();
			this.tdlAGroup = new System.Windows.Forms.GroupBox();
			this.tdlBRadioButton0 = new System.Windows.Forms.RadioButton();
			this.tdlBRadioButton1 = new System.Windows.Forms.RadioButton();
			this.tdlBRadioButton2 = new System.Windows.Forms.RadioButton();
			this.tdlBGroup = new System.Windows.Forms.GroupBox();
			this.flag0RadioButton0 = new System.Windows.Forms.RadioButton();
			this.flag0RadioButton1 = new System.Windows.Forms.RadioButton();
			this.flag0RadioButton2 = new System.Windows.Forms.RadioButton();
			this.flag0Group = new System.Windows.Forms.GroupBox();
			this.flag1RadioButton0 = new System.Windows.Forms.RadioButton();
			this.flag1RadioButton1 = new System.Windows.Forms.RadioButton();
			this.flag1RadioButton2 = new System.Windows.Forms.RadioButton();
			this.flag1Group = new System.Windows.Forms.GroupBox();
			this.inputPinRadioButton0 = new System.Windows.Forms.RadioButton();
			this.inputPinRadioButton1 = new System.Windows.Forms.RadioButton();
			this.inputPinRadioButton2 = new System.Windows.Forms.RadioButton();
			this.inputPinGroup = new System.Windows.Forms.GroupBox();
			this.outputPinRadioButton0 = new System.Windows.Forms.RadioButton();
			this.outputPinRadioButton1 = new System.Windows.Forms.RadioButton();
			this.outputPinRadioButton2 = new System.Windows.Forms.RadioButton();
			this.outputPinGroup = new System.Windows.Forms.GroupBox();
			this.functionListBox = new System.Windows.Forms.ListBox();
			this.functionGroup = new System.Windows.Forms.GroupBox();
			this.threadListBox = new System.Windows.Forms.ListBox();
			this.threadNamesGroup = new System.Windows.Forms.GroupBox();
			this.ioPinListBox = new System.Windows.Forms.ListBox();
			this.ioPinGroup = new System.Windows.Forms.GroupBox();
			this.ioPinStateRadioButton0 = new System.Windows.Forms.RadioButton();
			this.ioPinStateRadioButton1 = new System.Windows.Forms.RadioButton();
			this.ioPinStateRadioButton2 = new System.Windows.Forms.RadioButton();
			this.ioPinStateGroup = new System.Windows.Forms.GroupBox();
			this.voltageSignalListBox = new System.Windows.Forms.ListBox();
			this.voltageSignalGroup = new System.Windows.Forms.GroupBox();
			this.currentSignalListBox = new System.Windows.Forms.ListBox();
			this.currentSignalGroup = new System.Windows.Forms.GroupBox();
			this.sourceLineTabPage = new BkpntTabPage();
			this.expressionTabPage = new BkpntTabPage();
			this.variableTabPage = new BkpntTabPage();
			this.eventTabPage = new BkpntTabPage();
			this.threadTabPage = new BkpntTabPage();
			this.angleTabPage = new BkpntTabPage();
			this.inputOutputpinTabPage = new BkpntTabPage();
			this.voltageTabPage = new BkpntTabPage();
			this.currentTabPage = new BkpntTabPage();
			this.bkpntTabControl = new System.Windows.Forms.TabControl();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.mruGroup.SuspendLayout();
			this.targetGroup.SuspendLayout();
			this.numHitsGroup.SuspendLayout();
			this.testGroup.SuspendLayout();
			this.valDoubleGroup.SuspendLayout();
			this.channelGroup.SuspendLayout();
			this.sourceLineGroup.SuspendLayout();
			this.expressionGroup.SuspendLayout();
			this.hsrGroup.SuspendLayout();
			this.lsrGroup.SuspendLayout();
			this.mrlAGroup.SuspendLayout();
			this.mrlBGroup.SuspendLayout();
			this.tdlAGroup.SuspendLayout();
			this.tdlBGroup.SuspendLayout();
			this.flag0Group.SuspendLayout();
			this.flag1Group.SuspendLayout();
			this.inputPinGroup.SuspendLayout();
			this.outputPinGroup.SuspendLayout();
			this.functionGroup.SuspendLayout();
			this.threadNamesGroup.SuspendLayout();
			this.ioPinGroup.SuspendLayout();
			this.ioPinStateGroup.SuspendLayout();
			this.voltageSignalGroup.SuspendLayout();
			this.currentSignalGroup.SuspendLayout();
			this.sourceLineTabPage.SuspendLayout();
			this.expressionTabPage.SuspendLayout();
			this.variableTabPage.SuspendLayout();
			this.eventTabPage.SuspendLayout();
			this.threadTabPage.SuspendLayout();
			this.angleTabPage.SuspendLayout();
			this.inputOutputpinTabPage.SuspendLayout();
			this.voltageTabPage.SuspendLayout();
			this.currentTabPage.SuspendLayout();
			this.bkpntTabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// mruComboBox
			// 
			this.mruComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mruComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mruComboBox.FormattingEnabled = true;
			this.mruComboBox.Location = new System.Drawing.Point(8, 17);
			this.mruComboBox.Name = "mruComboBox";
			this.mruComboBox.Size = new System.Drawing.Size(596, 21);
			this.mruComboBox.TabIndex = 0;
			// 
			// mruGroup
			// 
			this.mruGroup.Controls.Add(this.mruComboBox);
			this.mruGroup.Location = new System.Drawing.Point(6, 6);
			this.mruGroup.Name = "mruGroup";
			this.mruGroup.Size = new System.Drawing.Size(612, 46);
			this.mruGroup.TabIndex = 10;
			this.mruGroup.TabStop = false;
			this.mruGroup.Text = "Recent Breakpoints";
			// 
			// targetListBox
			// 
			this.targetListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.targetListBox.FormattingEnabled = true;
			this.targetListBox.IntegralHeight = false;
			this.targetListBox.Location = new System.Drawing.Point(8, 17);
			this.targetListBox.Name = "targetListBox";
			this.targetListBox.Size = new System.Drawing.Size(130, 95);
			this.targetListBox.TabIndex = 0;
			// 
			// targetGroup
			// 
			this.targetGroup.Controls.Add(this.targetListBox);
			this.targetGroup.Location = new System.Drawing.Point(324, 58);
			this.targetGroup.Name = "targetGroup";
			this.targetGroup.Size = new System.Drawing.Size(146, 120);
			this.targetGroup.TabIndex = 11;
			this.targetGroup.TabStop = false;
			this.targetGroup.Text = "Run on Target";
			// 
			// numberOfHitsComboBox
			// 
			this.numberOfHitsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.numberOfHitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.numberOfHitsComboBox.FormattingEnabled = true;
			this.numberOfHitsComboBox.Location = new System.Drawing.Point(8, 17);
			this.numberOfHitsComboBox.Name = "numberOfHitsComboBox";
			this.numberOfHitsComboBox.Size = new System.Drawing.Size(130, 21);
			this.numberOfHitsComboBox.TabIndex = 0;
			// 
			// numHitsGroup
			// 
			this.numHitsGroup.Controls.Add(this.numberOfHitsComboBox);
			this.numHitsGroup.Location = new System.Drawing.Point(324, 184);
			this.numHitsGroup.Name = "numHitsGroup";
			this.numHitsGroup.Size = new System.Drawing.Size(146, 48);
			this.numHitsGroup.TabIndex = 12;
			this.numHitsGroup.TabStop = false;
			this.numHitsGroup.Text = "Number of Hits";
			// 
			// testListBox
			// 
			this.testListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.testListBox.FormattingEnabled = true;
			this.testListBox.IntegralHeight = false;
			this.testListBox.Location = new System.Drawing.Point(8, 17);
			this.testListBox.Name = "testListBox";
			this.testListBox.Size = new System.Drawing.Size(130, 75);
			this.testListBox.TabIndex = 0;
			// 
			// testGroup
			// 
			this.testGroup.Controls.Add(this.testListBox);
			this.testGroup.Location = new System.Drawing.Point(324, 238);
			this.testGroup.Name = "testGroup";
			this.testGroup.Size = new System.Drawing.Size(146, 100);
			this.testGroup.TabIndex = 13;
			this.testGroup.TabStop = false;
			this.testGroup.Text = "Test";
			// 
			// valDoubleTextBox
			// 
			this.valDoubleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.valDoubleTextBox.Location = new System.Drawing.Point(8, 18);
			this.valDoubleTextBox.Name = "valDoubleTextBox";
			this.valDoubleTextBox.Size = new System.Drawing.Size(130, 20);
			this.valDoubleTextBox.TabIndex = 0;
			// 
			// valDoubleGroup
			// 
			this.valDoubleGroup.Controls.Add(this.valDoubleTextBox);
			this.valDoubleGroup.Location = new System.Drawing.Point(324, 344);
			this.valDoubleGroup.Name = "valDoubleGroup";
			this.valDoubleGroup.Size = new System.Drawing.Size(146, 48);
			this.valDoubleGroup.TabIndex = 14;
			this.valDoubleGroup.TabStop = false;
			this.valDoubleGroup.Text = "Value";
			// 
			// chanMaskListBox
			// 
			this.chanMaskListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.chanMaskListBox.FormattingEnabled = true;
			this.chanMaskListBox.IntegralHeight = false;
			this.chanMaskListBox.Location = new System.Drawing.Point(8, 17);
			this.chanMaskListBox.Name = "chanMaskListBox";
			this.chanMaskListBox.Size = new System.Drawing.Size(126, 275);
			this.chanMaskListBox.TabIndex = 0;
			this.chanMaskListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			// 
			// channelGroup
			// 
			this.channelGroup.Controls.Add(this.chanMaskListBox);
			this.channelGroup.Location = new System.Drawing.Point(476, 58);
			this.channelGroup.Name = "channelGroup";
			this.channelGroup.Size = new System.Drawing.Size(142, 300);
			this.channelGroup.TabIndex = 15;
			this.channelGroup.TabStop = false;
			this.channelGroup.Text = "Channels";
			// 
			// fileNameLabel
			// 
			this.fileNameLabel.AutoSize = true;
			this.fileNameLabel.Location = new System.Drawing.Point(8, 20);
			this.fileNameLabel.Name = "fileNameLabel";
			this.fileNameLabel.Size = new System.Drawing.Size(60, 13);
			this.fileNameLabel.TabIndex = 0;
			this.fileNameLabel.Text = "File";
			// 
			// fileNameTextBox
			// 
			this.fileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fileNameTextBox.Location = new System.Drawing.Point(8, 36);
			this.fileNameTextBox.Name = "fileNameTextBox";
			this.fileNameTextBox.Size = new System.Drawing.Size(296, 20);
			this.fileNameTextBox.TabIndex = 1;
			// 
			// fileLineLabel
			// 
			this.fileLineLabel.AutoSize = true;
			this.fileLineLabel.Location = new System.Drawing.Point(8, 62);
			this.fileLineLabel.Name = "fileLineLabel";
			this.fileLineLabel.Size = new System.Drawing.Size(60, 13);
			this.fileLineLabel.TabIndex = 2;
			this.fileLineLabel.Text = "Line";
			// 
			// fileLineTextBox
			// 
			this.fileLineTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.fileLineTextBox.Location = new System.Drawing.Point(8, 78);
			this.fileLineTextBox.Name = "fileLineTextBox";
			this.fileLineTextBox.Size = new System.Drawing.Size(96, 20);
			this.fileLineTextBox.TabIndex = 3;
			// 
			// sourceLineGroup
			// 
			this.sourceLineGroup.Controls.Add(this.fileNameLabel);
			this.sourceLineGroup.Controls.Add(this.fileNameTextBox);
			this.sourceLineGroup.Controls.Add(this.fileLineLabel);
			this.sourceLineGroup.Controls.Add(this.fileLineTextBox);
			this.sourceLineGroup.Location = new System.Drawing.Point(6, 58);
			this.sourceLineGroup.Name = "sourceLineGroup";
			this.sourceLineGroup.Size = new System.Drawing.Size(312, 110);
			this.sourceLineGroup.TabIndex = 0;
			this.sourceLineGroup.TabStop = false;
			this.sourceLineGroup.Text = "Source Line";
			// 
			// expressionTextBox
			// 
			this.expressionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.expressionTextBox.Location = new System.Drawing.Point(8, 24);
			this.expressionTextBox.Name = "expressionTextBox";
			this.expressionTextBox.Size = new System.Drawing.Size(296, 20);
			this.expressionTextBox.TabIndex = 0;
			// 
			// expressionGroup
			// 
			this.expressionGroup.Controls.Add(this.expressionTextBox);
			this.expressionGroup.Location = new System.Drawing.Point(6, 58);
			this.expressionGroup.Name = "expressionGroup";
			this.expressionGroup.Size = new System.Drawing.Size(312, 60);
			this.expressionGroup.TabIndex = 0;
			this.expressionGroup.TabStop = false;
			this.expressionGroup.Text = "Break When True";
			// 
			// hsrRadioButton0
			// 
			this.hsrRadioButton0.AutoSize = true;
			this.hsrRadioButton0.Location = new System.Drawing.Point(8, 18);
			this.hsrRadioButton0.Name = "hsrRadioButton0";
			this.hsrRadioButton0.Size = new System.Drawing.Size(80, 17);
			this.hsrRadioButton0.TabIndex = 0;
			this.hsrRadioButton0.Checked = true;
			this.hsrRadioButton0.TabStop = true;
			this.hsrRadioButton0.Text = "Don't Care";
			this.hsrRadioButton0.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton1
			// 
			this.hsrRadioButton1.AutoSize = true;
			this.hsrRadioButton1.Location = new System.Drawing.Point(92, 18);
			this.hsrRadioButton1.Name = "hsrRadioButton1";
			this.hsrRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton1.TabIndex = 1;
			this.hsrRadioButton1.Text = "1";
			this.hsrRadioButton1.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton2
			// 
			this.hsrRadioButton2.AutoSize = true;
			this.hsrRadioButton2.Location = new System.Drawing.Point(122, 18);
			this.hsrRadioButton2.Name = "hsrRadioButton2";
			this.hsrRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton2.TabIndex = 2;
			this.hsrRadioButton2.Text = "2";
			this.hsrRadioButton2.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton3
			// 
			this.hsrRadioButton3.AutoSize = true;
			this.hsrRadioButton3.Location = new System.Drawing.Point(152, 18);
			this.hsrRadioButton3.Name = "hsrRadioButton3";
			this.hsrRadioButton3.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton3.TabIndex = 3;
			this.hsrRadioButton3.Text = "3";
			this.hsrRadioButton3.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton4
			// 
			this.hsrRadioButton4.AutoSize = true;
			this.hsrRadioButton4.Location = new System.Drawing.Point(182, 18);
			this.hsrRadioButton4.Name = "hsrRadioButton4";
			this.hsrRadioButton4.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton4.TabIndex = 4;
			this.hsrRadioButton4.Text = "4";
			this.hsrRadioButton4.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton5
			// 
			this.hsrRadioButton5.AutoSize = true;
			this.hsrRadioButton5.Location = new System.Drawing.Point(212, 18);
			this.hsrRadioButton5.Name = "hsrRadioButton5";
			this.hsrRadioButton5.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton5.TabIndex = 5;
			this.hsrRadioButton5.Text = "5";
			this.hsrRadioButton5.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton6
			// 
			this.hsrRadioButton6.AutoSize = true;
			this.hsrRadioButton6.Location = new System.Drawing.Point(242, 18);
			this.hsrRadioButton6.Name = "hsrRadioButton6";
			this.hsrRadioButton6.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton6.TabIndex = 6;
			this.hsrRadioButton6.Text = "6";
			this.hsrRadioButton6.UseVisualStyleBackColor = true;
			// 
			// hsrRadioButton7
			// 
			this.hsrRadioButton7.AutoSize = true;
			this.hsrRadioButton7.Location = new System.Drawing.Point(272, 18);
			this.hsrRadioButton7.Name = "hsrRadioButton7";
			this.hsrRadioButton7.Size = new System.Drawing.Size(26, 17);
			this.hsrRadioButton7.TabIndex = 7;
			this.hsrRadioButton7.Text = "7";
			this.hsrRadioButton7.UseVisualStyleBackColor = true;
			// 
			// hsrGroup
			// 
			this.hsrGroup.Controls.Add(this.hsrRadioButton0);
			this.hsrGroup.Controls.Add(this.hsrRadioButton1);
			this.hsrGroup.Controls.Add(this.hsrRadioButton2);
			this.hsrGroup.Controls.Add(this.hsrRadioButton3);
			this.hsrGroup.Controls.Add(this.hsrRadioButton4);
			this.hsrGroup.Controls.Add(this.hsrRadioButton5);
			this.hsrGroup.Controls.Add(this.hsrRadioButton6);
			this.hsrGroup.Controls.Add(this.hsrRadioButton7);
			this.hsrGroup.Location = new System.Drawing.Point(6, 58);
			this.hsrGroup.Name = "hsrGroup";
			this.hsrGroup.Size = new System.Drawing.Size(312, 44);
			this.hsrGroup.TabIndex = 0;
			this.hsrGroup.TabStop = false;
			this.hsrGroup.Text = "Host Service Request";
			// 
			// lsrRadioButton0
			// 
			this.lsrRadioButton0.AutoSize = true;
			this.lsrRadioButton0.Location = new System.Drawing.Point(6, 18);
			this.lsrRadioButton0.Name = "lsrRadioButton0";
			this.lsrRadioButton0.Size = new System.Drawing.Size(82, 17);
			this.lsrRadioButton0.TabIndex = 0;
			this.lsrRadioButton0.Checked = true;
			this.lsrRadioButton0.TabStop = true;
			this.lsrRadioButton0.Text = "Don't Care";
			this.lsrRadioButton0.UseVisualStyleBackColor = true;
			// 
			// lsrRadioButton1
			// 
			this.lsrRadioButton1.AutoSize = true;
			this.lsrRadioButton1.Location = new System.Drawing.Point(92, 18);
			this.lsrRadioButton1.Name = "lsrRadioButton1";
			this.lsrRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.lsrRadioButton1.TabIndex = 1;
			this.lsrRadioButton1.Text = "0";
			this.lsrRadioButton1.UseVisualStyleBackColor = true;
			// 
			// lsrRadioButton2
			// 
			this.lsrRadioButton2.AutoSize = true;
			this.lsrRadioButton2.Location = new System.Drawing.Point(122, 18);
			this.lsrRadioButton2.Name = "lsrRadioButton2";
			this.lsrRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.lsrRadioButton2.TabIndex = 2;
			this.lsrRadioButton2.Text = "1";
			this.lsrRadioButton2.UseVisualStyleBackColor = true;
			// 
			// lsrGroup
			// 
			this.lsrGroup.Controls.Add(this.lsrRadioButton0);
			this.lsrGroup.Controls.Add(this.lsrRadioButton1);
			this.lsrGroup.Controls.Add(this.lsrRadioButton2);
			this.lsrGroup.Location = new System.Drawing.Point(6, 106);
			this.lsrGroup.Name = "lsrGroup";
			this.lsrGroup.Size = new System.Drawing.Size(153, 44);
			this.lsrGroup.TabIndex = 1;
			this.lsrGroup.TabStop = false;
			this.lsrGroup.Text = "Link Service Request";
			// 
			// mrlARadioButton0
			// 
			this.mrlARadioButton0.AutoSize = true;
			this.mrlARadioButton0.Location = new System.Drawing.Point(6, 18);
			this.mrlARadioButton0.Name = "mrlARadioButton0";
			this.mrlARadioButton0.Size = new System.Drawing.Size(82, 17);
			this.mrlARadioButton0.TabIndex = 0;
			this.mrlARadioButton0.Checked = true;
			this.mrlARadioButton0.TabStop = true;
			this.mrlARadioButton0.Text = "Don't Care";
			this.mrlARadioButton0.UseVisualStyleBackColor = true;
			// 
			// mrlARadioButton1
			// 
			this.mrlARadioButton1.AutoSize = true;
			this.mrlARadioButton1.Location = new System.Drawing.Point(92, 18);
			this.mrlARadioButton1.Name = "mrlARadioButton1";
			this.mrlARadioButton1.Size = new System.Drawing.Size(26, 17);
			this.mrlARadioButton1.TabIndex = 1;
			this.mrlARadioButton1.Text = "0";
			this.mrlARadioButton1.UseVisualStyleBackColor = true;
			// 
			// mrlARadioButton2
			// 
			this.mrlARadioButton2.AutoSize = true;
			this.mrlARadioButton2.Location = new System.Drawing.Point(122, 18);
			this.mrlARadioButton2.Name = "mrlARadioButton2";
			this.mrlARadioButton2.Size = new System.Drawing.Size(26, 17);
			this.mrlARadioButton2.TabIndex = 2;
			this.mrlARadioButton2.Text = "1";
			this.mrlARadioButton2.UseVisualStyleBackColor = true;
			// 
			// mrlAGroup
			// 
			this.mrlAGroup.Controls.Add(this.mrlARadioButton0);
			this.mrlAGroup.Controls.Add(this.mrlARadioButton1);
			this.mrlAGroup.Controls.Add(this.mrlARadioButton2);
			this.mrlAGroup.Location = new System.Drawing.Point(165, 106);
			this.mrlAGroup.Name = "mrlAGroup";
			this.mrlAGroup.Size = new System.Drawing.Size(153, 44);
			this.mrlAGroup.TabIndex = 2;
			this.mrlAGroup.TabStop = false;
			this.mrlAGroup.Text = "Match Recognition A";
			// 
			// mrlBRadioButton0
			// 
			this.mrlBRadioButton0.AutoSize = true;
			this.mrlBRadioButton0.Location = new System.Drawing.Point(6, 18);
			this.mrlBRadioButton0.Name = "mrlBRadioButton0";
			this.mrlBRadioButton0.Size = new System.Drawing.Size(82, 17);
			this.mrlBRadioButton0.TabIndex = 0;
			this.mrlBRadioButton0.Checked = true;
			this.mrlBRadioButton0.TabStop = true;
			this.mrlBRadioButton0.Text = "Don't Care";
			this.mrlBRadioButton0.UseVisualStyleBackColor = true;
			// 
			// mrlBRadioButton1
			// 
			this.mrlBRadioButton1.AutoSize = true;
			this.mrlBRadioButton1.Location = new System.Drawing.Point(92, 18);
			this.mrlBRadioButton1.Name = "mrlBRadioButton1";
			this.mrlBRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.mrlBRadioButton1.TabIndex = 1;
			this.mrlBRadioButton1.Text = "0";
			this.mrlBRadioButton1.UseVisualStyleBackColor = true;
			// 
			// mrlBRadioButton2
			// 
			this.mrlBRadioButton2.AutoSize = true;
			this.mrlBRadioButton2.Location = new System.Drawing.Point(122, 18);
			this.mrlBRadioButton2.Name = "mrlBRadioButton2";
			this.mrlBRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.mrlBRadioButton2.TabIndex = 2;
			this.mrlBRadioButton2.Text = "1";
			this.mrlBRadioButton2.UseVisualStyleBackColor = true;
			// 
			// mrlBGroup
			// 
			this.mrlBGroup.Controls.Add(this.mrlBRadioButton0);
			this.mrlBGroup.Controls.Add(this.mrlBRadioButton1);
			this.mrlBGroup.Controls.Add(this.mrlBRadioButton2);
			this.mrlBGroup.Location = new System.Drawing.Point(6, 154);
			this.mrlBGroup.Name = "mrlBGroup";
			this.mrlBGroup.Size = new System.Drawing.Size(153, 44);
			this.mrlBGroup.TabIndex = 3;
			this.mrlBGroup.TabStop = false;
			this.mrlBGroup.Text = "Match Recognition B";
			// 
			// tdlARadioButton0
			// 
			this.tdlARadioButton0.AutoSize = true;
			this.tdlARadioButton0.Location = new System.Drawing.Point(6, 18);
			this.tdlARadioButton0.Name = "tdlARadioButton0";
			this.tdlARadioButton0.Size = new System.Drawing.Size(82, 17);
			this.tdlARadioButton0.TabIndex = 0;
			this.tdlARadioButton0.Checked = true;
			this.tdlARadioButton0.TabStop = true;
			this.tdlARadioButton0.Text = "Don't Care";
			this.tdlARadioButton0.UseVisualStyleBackColor = true;
			// 
			// tdlARadioButton1
			// 
			this.tdlARadioButton1.AutoSize = true;
			this.tdlARadioButton1.Location = new System.Drawing.Point(92, 18);
			this.tdlARadioButton1.Name = "tdlARadioButton1";
			this.tdlARadioButton1.Size = new System.Drawing.Size(26, 17);
			this.tdlARadioButton1.TabIndex = 1;
			this.tdlARadioButton1.Text = "0";
			this.tdlARadioButton1.UseVisualStyleBackColor = true;
			// 
			// tdlARadioButton2
			// 
			this.tdlARadioButton2.AutoSize = true;
			this.tdlARadioButton2.Location = new System.Drawing.Point(122, 18);
			this.tdlARadioButton2.Name = "tdlARadioButton2";
			this.tdlARadioButton2.Size = new System.Drawing.Size(26, 17);
			this.tdlARadioButton2.TabIndex = 2;
			this.tdlARadioButton2.Text = "1";
			this.tdlARadioButton2.UseVisualStyleBackColor = true;
			// 
			// tdlAGroup
			// 
			this.tdlAGroup.Controls.Add(this.tdlARadioButton0);
			this.tdlAGroup.Controls.Add(this.tdlARadioButton1);
			this.tdlAGroup.Controls.Add(this.tdlARadioButton2);
			this.tdlAGroup.Location = new System.Drawing.Point(165, 154);
			this.tdlAGroup.Name = "tdlAGroup";
			this.tdlAGroup.Size = new System.Drawing.Size(153, 44);
			this.tdlAGroup.TabIndex = 4;
			this.tdlAGroup.TabStop = false;
			this.tdlAGroup.Text = "Transition Detect A";
			// 
			// tdlBRadioButton0
			// 
			this.tdlBRadioButton0.AutoSize = true;
			this.tdlBRadioButton0.Location = new System.Drawing.Point(6, 18);
			this.tdlBRadioButton0.Name = "tdlBRadioButton0";
			this.tdlBRadioButton0.Size = new System.Drawing.Size(82, 17);
			this.tdlBRadioButton0.TabIndex = 0;
			this.tdlBRadioButton0.Checked = true;
			this.tdlBRadioButton0.TabStop = true;
			this.tdlBRadioButton0.Text = "Don't Care";
			this.tdlBRadioButton0.UseVisualStyleBackColor = true;
			// 
			// tdlBRadioButton1
			// 
			this.tdlBRadioButton1.AutoSize = true;
			this.tdlBRadioButton1.Location = new System.Drawing.Point(92, 18);
			this.tdlBRadioButton1.Name = "tdlBRadioButton1";
			this.tdlBRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.tdlBRadioButton1.TabIndex = 1;
			this.tdlBRadioButton1.Text = "0";
			this.tdlBRadioButton1.UseVisualStyleBackColor = true;
			// 
			// tdlBRadioButton2
			// 
			this.tdlBRadioButton2.AutoSize = true;
			this.tdlBRadioButton2.Location = new System.Drawing.Point(122, 18);
			this.tdlBRadioButton2.Name = "tdlBRadioButton2";
			this.tdlBRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.tdlBRadioButton2.TabIndex = 2;
			this.tdlBRadioButton2.Text = "1";
			this.tdlBRadioButton2.UseVisualStyleBackColor = true;
			// 
			// tdlBGroup
			// 
			this.tdlBGroup.Controls.Add(this.tdlBRadioButton0);
			this.tdlBGroup.Controls.Add(this.tdlBRadioButton1);
			this.tdlBGroup.Controls.Add(this.tdlBRadioButton2);
			this.tdlBGroup.Location = new System.Drawing.Point(6, 202);
			this.tdlBGroup.Name = "tdlBGroup";
			this.tdlBGroup.Size = new System.Drawing.Size(153, 44);
			this.tdlBGroup.TabIndex = 5;
			this.tdlBGroup.TabStop = false;
			this.tdlBGroup.Text = "Transition Detect B";
			// 
			// flag0RadioButton0
			// 
			this.flag0RadioButton0.AutoSize = true;
			this.flag0RadioButton0.Location = new System.Drawing.Point(6, 18);
			this.flag0RadioButton0.Name = "flag0RadioButton0";
			this.flag0RadioButton0.Size = new System.Drawing.Size(82, 17);
			this.flag0RadioButton0.TabIndex = 0;
			this.flag0RadioButton0.Checked = true;
			this.flag0RadioButton0.TabStop = true;
			this.flag0RadioButton0.Text = "Don't Care";
			this.flag0RadioButton0.UseVisualStyleBackColor = true;
			// 
			// flag0RadioButton1
			// 
			this.flag0RadioButton1.AutoSize = true;
			this.flag0RadioButton1.Location = new System.Drawing.Point(92, 18);
			this.flag0RadioButton1.Name = "flag0RadioButton1";
			this.flag0RadioButton1.Size = new System.Drawing.Size(26, 17);
			this.flag0RadioButton1.TabIndex = 1;
			this.flag0RadioButton1.Text = "0";
			this.flag0RadioButton1.UseVisualStyleBackColor = true;
			// 
			// flag0RadioButton2
			// 
			this.flag0RadioButton2.AutoSize = true;
			this.flag0RadioButton2.Location = new System.Drawing.Point(122, 18);
			this.flag0RadioButton2.Name = "flag0RadioButton2";
			this.flag0RadioButton2.Size = new System.Drawing.Size(26, 17);
			this.flag0RadioButton2.TabIndex = 2;
			this.flag0RadioButton2.Text = "1";
			this.flag0RadioButton2.UseVisualStyleBackColor = true;
			// 
			// flag0Group
			// 
			this.flag0Group.Controls.Add(this.flag0RadioButton0);
			this.flag0Group.Controls.Add(this.flag0RadioButton1);
			this.flag0Group.Controls.Add(this.flag0RadioButton2);
			this.flag0Group.Location = new System.Drawing.Point(165, 202);
			this.flag0Group.Name = "flag0Group";
			this.flag0Group.Size = new System.Drawing.Size(153, 44);
			this.flag0Group.TabIndex = 6;
			this.flag0Group.TabStop = false;
			this.flag0Group.Text = "Flag 0";
			// 
			// flag1RadioButton0
			// 
			this.flag1RadioButton0.AutoSize = true;
			this.flag1RadioButton0.Location = new System.Drawing.Point(6, 18);
			this.flag1RadioButton0.Name = "flag1RadioButton0";
			this.flag1RadioButton0.Size = new System.Drawing.Size(82, 17);
			this.flag1RadioButton0.TabIndex = 0;
			this.flag1RadioButton0.Checked = true;
			this.flag1RadioButton0.TabStop = true;
			this.flag1RadioButton0.Text = "Don't Care";
			this.flag1RadioButton0.UseVisualStyleBackColor = true;
			// 
			// flag1RadioButton1
			// 
			this.flag1RadioButton1.AutoSize = true;
			this.flag1RadioButton1.Location = new System.Drawing.Point(92, 18);
			this.flag1RadioButton1.Name = "flag1RadioButton1";
			this.flag1RadioButton1.Size = new System.Drawing.Size(26, 17);
			this.flag1RadioButton1.TabIndex = 1;
			this.flag1RadioButton1.Text = "0";
			this.flag1RadioButton1.UseVisualStyleBackColor = true;
			// 
			// flag1RadioButton2
			// 
			this.flag1RadioButton2.AutoSize = true;
			this.flag1RadioButton2.Location = new System.Drawing.Point(122, 18);
			this.flag1RadioButton2.Name = "flag1RadioButton2";
			this.flag1RadioButton2.Size = new System.Drawing.Size(26, 17);
			this.flag1RadioButton2.TabIndex = 2;
			this.flag1RadioButton2.Text = "1";
			this.flag1RadioButton2.UseVisualStyleBackColor = true;
			// 
			// flag1Group
			// 
			this.flag1Group.Controls.Add(this.flag1RadioButton0);
			this.flag1Group.Controls.Add(this.flag1RadioButton1);
			this.flag1Group.Controls.Add(this.flag1RadioButton2);
			this.flag1Group.Location = new System.Drawing.Point(6, 250);
			this.flag1Group.Name = "flag1Group";
			this.flag1Group.Size = new System.Drawing.Size(153, 44);
			this.flag1Group.TabIndex = 7;
			this.flag1Group.TabStop = false;
			this.flag1Group.Text = "Flag 1";
			// 
			// inputPinRadioButton0
			// 
			this.inputPinRadioButton0.AutoSize = true;
			this.inputPinRadioButton0.Location = new System.Drawing.Point(6, 18);
			this.inputPinRadioButton0.Name = "inputPinRadioButton0";
			this.inputPinRadioButton0.Size = new System.Drawing.Size(82, 17);
			this.inputPinRadioButton0.TabIndex = 0;
			this.inputPinRadioButton0.Checked = true;
			this.inputPinRadioButton0.TabStop = true;
			this.inputPinRadioButton0.Text = "Don't Care";
			this.inputPinRadioButton0.UseVisualStyleBackColor = true;
			// 
			// inputPinRadioButton1
			// 
			this.inputPinRadioButton1.AutoSize = true;
			this.inputPinRadioButton1.Location = new System.Drawing.Point(92, 18);
			this.inputPinRadioButton1.Name = "inputPinRadioButton1";
			this.inputPinRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.inputPinRadioButton1.TabIndex = 1;
			this.inputPinRadioButton1.Text = "0";
			this.inputPinRadioButton1.UseVisualStyleBackColor = true;
			// 
			// inputPinRadioButton2
			// 
			this.inputPinRadioButton2.AutoSize = true;
			this.inputPinRadioButton2.Location = new System.Drawing.Point(122, 18);
			this.inputPinRadioButton2.Name = "inputPinRadioButton2";
			this.inputPinRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.inputPinRadioButton2.TabIndex = 2;
			this.inputPinRadioButton2.Text = "1";
			this.inputPinRadioButton2.UseVisualStyleBackColor = true;
			// 
			// inputPinGroup
			// 
			this.inputPinGroup.Controls.Add(this.inputPinRadioButton0);
			this.inputPinGroup.Controls.Add(this.inputPinRadioButton1);
			this.inputPinGroup.Controls.Add(this.inputPinRadioButton2);
			this.inputPinGroup.Location = new System.Drawing.Point(165, 250);
			this.inputPinGroup.Name = "inputPinGroup";
			this.inputPinGroup.Size = new System.Drawing.Size(153, 44);
			this.inputPinGroup.TabIndex = 8;
			this.inputPinGroup.TabStop = false;
			this.inputPinGroup.Text = "Input Pin";
			// 
			// outputPinRadioButton0
			// 
			this.outputPinRadioButton0.AutoSize = true;
			this.outputPinRadioButton0.Location = new System.Drawing.Point(6, 18);
			this.outputPinRadioButton0.Name = "outputPinRadioButton0";
			this.outputPinRadioButton0.Size = new System.Drawing.Size(82, 17);
			this.outputPinRadioButton0.TabIndex = 0;
			this.outputPinRadioButton0.Checked = true;
			this.outputPinRadioButton0.TabStop = true;
			this.outputPinRadioButton0.Text = "Don't Care";
			this.outputPinRadioButton0.UseVisualStyleBackColor = true;
			// 
			// outputPinRadioButton1
			// 
			this.outputPinRadioButton1.AutoSize = true;
			this.outputPinRadioButton1.Location = new System.Drawing.Point(92, 18);
			this.outputPinRadioButton1.Name = "outputPinRadioButton1";
			this.outputPinRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.outputPinRadioButton1.TabIndex = 1;
			this.outputPinRadioButton1.Text = "0";
			this.outputPinRadioButton1.UseVisualStyleBackColor = true;
			// 
			// outputPinRadioButton2
			// 
			this.outputPinRadioButton2.AutoSize = true;
			this.outputPinRadioButton2.Location = new System.Drawing.Point(122, 18);
			this.outputPinRadioButton2.Name = "outputPinRadioButton2";
			this.outputPinRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.outputPinRadioButton2.TabIndex = 2;
			this.outputPinRadioButton2.Text = "1";
			this.outputPinRadioButton2.UseVisualStyleBackColor = true;
			// 
			// outputPinGroup
			// 
			this.outputPinGroup.Controls.Add(this.outputPinRadioButton0);
			this.outputPinGroup.Controls.Add(this.outputPinRadioButton1);
			this.outputPinGroup.Controls.Add(this.outputPinRadioButton2);
			this.outputPinGroup.Location = new System.Drawing.Point(6, 298);
			this.outputPinGroup.Name = "outputPinGroup";
			this.outputPinGroup.Size = new System.Drawing.Size(153, 44);
			this.outputPinGroup.TabIndex = 9;
			this.outputPinGroup.TabStop = false;
			this.outputPinGroup.Text = "Output Pin";
			// 
			// functionListBox
			// 
			this.functionListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.functionListBox.FormattingEnabled = true;
			this.functionListBox.IntegralHeight = false;
			this.functionListBox.Location = new System.Drawing.Point(8, 17);
			this.functionListBox.Name = "functionListBox";
			this.functionListBox.Size = new System.Drawing.Size(137, 215);
			this.functionListBox.TabIndex = 0;
			// 
			// functionGroup
			// 
			this.functionGroup.Controls.Add(this.functionListBox);
			this.functionGroup.Location = new System.Drawing.Point(6, 58);
			this.functionGroup.Name = "functionGroup";
			this.functionGroup.Size = new System.Drawing.Size(153, 240);
			this.functionGroup.TabIndex = 0;
			this.functionGroup.TabStop = false;
			this.functionGroup.Text = "Function";
			// 
			// threadListBox
			// 
			this.threadListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.threadListBox.FormattingEnabled = true;
			this.threadListBox.IntegralHeight = false;
			this.threadListBox.Location = new System.Drawing.Point(8, 17);
			this.threadListBox.Name = "threadListBox";
			this.threadListBox.Size = new System.Drawing.Size(137, 215);
			this.threadListBox.TabIndex = 0;
			this.threadListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			// 
			// threadNamesGroup
			// 
			this.threadNamesGroup.Controls.Add(this.threadListBox);
			this.threadNamesGroup.Location = new System.Drawing.Point(165, 58);
			this.threadNamesGroup.Name = "threadNamesGroup";
			this.threadNamesGroup.Size = new System.Drawing.Size(153, 240);
			this.threadNamesGroup.TabIndex = 1;
			this.threadNamesGroup.TabStop = false;
			this.threadNamesGroup.Text = "Threads";
			// 
			// ioPinListBox
			// 
			this.ioPinListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ioPinListBox.FormattingEnabled = true;
			this.ioPinListBox.IntegralHeight = false;
			this.ioPinListBox.Location = new System.Drawing.Point(8, 17);
			this.ioPinListBox.Name = "ioPinListBox";
			this.ioPinListBox.Size = new System.Drawing.Size(296, 225);
			this.ioPinListBox.TabIndex = 0;
			// 
			// ioPinGroup
			// 
			this.ioPinGroup.Controls.Add(this.ioPinListBox);
			this.ioPinGroup.Location = new System.Drawing.Point(6, 58);
			this.ioPinGroup.Name = "ioPinGroup";
			this.ioPinGroup.Size = new System.Drawing.Size(312, 250);
			this.ioPinGroup.TabIndex = 0;
			this.ioPinGroup.TabStop = false;
			this.ioPinGroup.Text = "Pin";
			// 
			// ioPinStateRadioButton0
			// 
			this.ioPinStateRadioButton0.AutoSize = true;
			this.ioPinStateRadioButton0.Location = new System.Drawing.Point(8, 18);
			this.ioPinStateRadioButton0.Name = "ioPinStateRadioButton0";
			this.ioPinStateRadioButton0.Size = new System.Drawing.Size(82, 17);
			this.ioPinStateRadioButton0.TabIndex = 0;
			this.ioPinStateRadioButton0.Checked = true;
			this.ioPinStateRadioButton0.TabStop = true;
			this.ioPinStateRadioButton0.Text = "Don't Care";
			this.ioPinStateRadioButton0.UseVisualStyleBackColor = true;
			// 
			// ioPinStateRadioButton1
			// 
			this.ioPinStateRadioButton1.AutoSize = true;
			this.ioPinStateRadioButton1.Location = new System.Drawing.Point(94, 18);
			this.ioPinStateRadioButton1.Name = "ioPinStateRadioButton1";
			this.ioPinStateRadioButton1.Size = new System.Drawing.Size(26, 17);
			this.ioPinStateRadioButton1.TabIndex = 1;
			this.ioPinStateRadioButton1.Text = "0";
			this.ioPinStateRadioButton1.UseVisualStyleBackColor = true;
			// 
			// ioPinStateRadioButton2
			// 
			this.ioPinStateRadioButton2.AutoSize = true;
			this.ioPinStateRadioButton2.Location = new System.Drawing.Point(124, 18);
			this.ioPinStateRadioButton2.Name = "ioPinStateRadioButton2";
			this.ioPinStateRadioButton2.Size = new System.Drawing.Size(26, 17);
			this.ioPinStateRadioButton2.TabIndex = 2;
			this.ioPinStateRadioButton2.Text = "1";
			this.ioPinStateRadioButton2.UseVisualStyleBackColor = true;
			// 
			// ioPinStateGroup
			// 
			this.ioPinStateGroup.Controls.Add(this.ioPinStateRadioButton0);
			this.ioPinStateGroup.Controls.Add(this.ioPinStateRadioButton1);
			this.ioPinStateGroup.Controls.Add(this.ioPinStateRadioButton2);
			this.ioPinStateGroup.Location = new System.Drawing.Point(6, 314);
			this.ioPinStateGroup.Name = "ioPinStateGroup";
			this.ioPinStateGroup.Size = new System.Drawing.Size(312, 44);
			this.ioPinStateGroup.TabIndex = 1;
			this.ioPinStateGroup.TabStop = false;
			this.ioPinStateGroup.Text = "Pin State";
			// 
			// voltageSignalListBox
			// 
			this.voltageSignalListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.voltageSignalListBox.FormattingEnabled = true;
			this.voltageSignalListBox.IntegralHeight = false;
			this.voltageSignalListBox.Location = new System.Drawing.Point(8, 17);
			this.voltageSignalListBox.Name = "voltageSignalListBox";
			this.voltageSignalListBox.Size = new System.Drawing.Size(296, 275);
			this.voltageSignalListBox.TabIndex = 0;
			// 
			// voltageSignalGroup
			// 
			this.voltageSignalGroup.Controls.Add(this.voltageSignalListBox);
			this.voltageSignalGroup.Location = new System.Drawing.Point(6, 58);
			this.voltageSignalGroup.Name = "voltageSignalGroup";
			this.voltageSignalGroup.Size = new System.Drawing.Size(312, 300);
			this.voltageSignalGroup.TabIndex = 0;
			this.voltageSignalGroup.TabStop = false;
			this.voltageSignalGroup.Text = "Signal";
			// 
			// currentSignalListBox
			// 
			this.currentSignalListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.currentSignalListBox.FormattingEnabled = true;
			this.currentSignalListBox.IntegralHeight = false;
			this.currentSignalListBox.Location = new System.Drawing.Point(8, 17);
			this.currentSignalListBox.Name = "currentSignalListBox";
			this.currentSignalListBox.Size = new System.Drawing.Size(296, 275);
			this.currentSignalListBox.TabIndex = 0;
			// 
			// currentSignalGroup
			// 
			this.currentSignalGroup.Controls.Add(this.currentSignalListBox);
			this.currentSignalGroup.Location = new System.Drawing.Point(6, 58);
			this.currentSignalGroup.Name = "currentSignalGroup";
			this.currentSignalGroup.Size = new System.Drawing.Size(312, 300);
			this.currentSignalGroup.TabIndex = 0;
			this.currentSignalGroup.TabStop = false;
			this.currentSignalGroup.Text = "Signal";
			// 
			// sourceLineTabPage
			// 
			this.sourceLineTabPage.Controls.Add(this.sourceLineGroup);
			this.sourceLineTabPage.Location = new System.Drawing.Point(4, 22);
			this.sourceLineTabPage.Name = "sourceLineTabPage";
			this.sourceLineTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.sourceLineTabPage.Size = new System.Drawing.Size(624, 418);
			this.sourceLineTabPage.TabIndex = 0;
			this.sourceLineTabPage.Text = "Source Line";
			this.sourceLineTabPage.UseVisualStyleBackColor = true;
			// 
			// expressionTabPage
			// 
			this.expressionTabPage.Controls.Add(this.expressionGroup);
			this.expressionTabPage.Location = new System.Drawing.Point(4, 22);
			this.expressionTabPage.Name = "expressionTabPage";
			this.expressionTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.expressionTabPage.Size = new System.Drawing.Size(624, 418);
			this.expressionTabPage.TabIndex = 1;
			this.expressionTabPage.Text = "Expression";
			this.expressionTabPage.UseVisualStyleBackColor = true;
			// 
			// variableTabPage
			// 
			this.variableTabPage.Location = new System.Drawing.Point(4, 22);
			this.variableTabPage.Name = "variableTabPage";
			this.variableTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.variableTabPage.Size = new System.Drawing.Size(624, 418);
			this.variableTabPage.TabIndex = 2;
			this.variableTabPage.Text = "Variable";
			this.variableTabPage.UseVisualStyleBackColor = true;
			// 
			// eventTabPage
			// 
			this.eventTabPage.Controls.Add(this.hsrGroup);
			this.eventTabPage.Controls.Add(this.lsrGroup);
			this.eventTabPage.Controls.Add(this.mrlAGroup);
			this.eventTabPage.Controls.Add(this.mrlBGroup);
			this.eventTabPage.Controls.Add(this.tdlAGroup);
			this.eventTabPage.Controls.Add(this.tdlBGroup);
			this.eventTabPage.Controls.Add(this.flag0Group);
			this.eventTabPage.Controls.Add(this.flag1Group);
			this.eventTabPage.Controls.Add(this.inputPinGroup);
			this.eventTabPage.Controls.Add(this.outputPinGroup);
			this.eventTabPage.Location = new System.Drawing.Point(4, 22);
			this.eventTabPage.Name = "eventTabPage";
			this.eventTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.eventTabPage.Size = new System.Drawing.Size(624, 418);
			this.eventTabPage.TabIndex = 3;
			this.eventTabPage.Text = "Event";
			this.eventTabPage.UseVisualStyleBackColor = true;
			// 
			// threadTabPage
			// 
			this.threadTabPage.Controls.Add(this.functionGroup);
			this.threadTabPage.Controls.Add(this.threadNamesGroup);
			this.threadTabPage.Location = new System.Drawing.Point(4, 22);
			this.threadTabPage.Name = "threadTabPage";
			this.threadTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.threadTabPage.Size = new System.Drawing.Size(624, 418);
			this.threadTabPage.TabIndex = 4;
			this.threadTabPage.Text = "Thread";
			this.threadTabPage.UseVisualStyleBackColor = true;
			// 
			// angleTabPage
			// 
			this.angleTabPage.Location = new System.Drawing.Point(4, 22);
			this.angleTabPage.Name = "angleTabPage";
			this.angleTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.angleTabPage.Size = new System.Drawing.Size(624, 418);
			this.angleTabPage.TabIndex = 5;
			this.angleTabPage.Text = "Angle";
			this.angleTabPage.UseVisualStyleBackColor = true;
			// 
			// inputOutputpinTabPage
			// 
			this.inputOutputpinTabPage.Controls.Add(this.ioPinGroup);
			this.inputOutputpinTabPage.Controls.Add(this.ioPinStateGroup);
			this.inputOutputpinTabPage.Location = new System.Drawing.Point(4, 22);
			this.inputOutputpinTabPage.Name = "inputOutputpinTabPage";
			this.inputOutputpinTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.inputOutputpinTabPage.Size = new System.Drawing.Size(624, 418);
			this.inputOutputpinTabPage.TabIndex = 6;
			this.inputOutputpinTabPage.Text = "I/O Pin";
			this.inputOutputpinTabPage.UseVisualStyleBackColor = true;
			// 
			// voltageTabPage
			// 
			this.voltageTabPage.Controls.Add(this.voltageSignalGroup);
			this.voltageTabPage.Location = new System.Drawing.Point(4, 22);
			this.voltageTabPage.Name = "voltageTabPage";
			this.voltageTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.voltageTabPage.Size = new System.Drawing.Size(624, 418);
			this.voltageTabPage.TabIndex = 7;
			this.voltageTabPage.Text = "Voltage";
			this.voltageTabPage.UseVisualStyleBackColor = true;
			// 
			// currentTabPage
			// 
			this.currentTabPage.Controls.Add(this.currentSignalGroup);
			this.currentTabPage.Location = new System.Drawing.Point(4, 22);
			this.currentTabPage.Name = "currentTabPage";
			this.currentTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.currentTabPage.Size = new System.Drawing.Size(624, 418);
			this.currentTabPage.TabIndex = 8;
			this.currentTabPage.Text = "Current";
			this.currentTabPage.UseVisualStyleBackColor = true;
			// 
			// bkpntTabControl
			// 
			this.bkpntTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.bkpntTabControl.Controls.Add(this.sourceLineTabPage);
			this.bkpntTabControl.Controls.Add(this.expressionTabPage);
			this.bkpntTabControl.Controls.Add(this.variableTabPage);
			this.bkpntTabControl.Controls.Add(this.eventTabPage);
			this.bkpntTabControl.Controls.Add(this.threadTabPage);
			this.bkpntTabControl.Controls.Add(this.angleTabPage);
			this.bkpntTabControl.Controls.Add(this.inputOutputpinTabPage);
			this.bkpntTabControl.Controls.Add(this.voltageTabPage);
			this.bkpntTabControl.Controls.Add(this.currentTabPage);
			this.bkpntTabControl.Location = new System.Drawing.Point(8, 8);
			this.bkpntTabControl.Name = "bkpntTabControl";
			this.bkpntTabControl.Size = new System.Drawing.Size(632, 444);
			this.bkpntTabControl.TabIndex = 0;
			this.bkpntTabControl.SelectedIndex = 0;
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.Location = new System.Drawing.Point(484, 460);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 23);
			this.okBtn.TabIndex = 1;
			this.okBtn.Text = "&Ok";
			this.okBtn.UseVisualStyleBackColor = true;
			this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(565, 460);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 23);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.UseVisualStyleBackColor = true;
			// 
			// BkpntDialog
			// 
			this.AcceptButton = this.okBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(648, 492);
			this.Controls.Add(this.bkpntTabControl);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.cancelBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(664, 530);
			this.Name = "BkpntDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Complex Breakpoint";
			this.mruGroup.ResumeLayout(false);
			this.mruGroup.PerformLayout();
			this.targetGroup.ResumeLayout(false);
			this.targetGroup.PerformLayout();
			this.numHitsGroup.ResumeLayout(false);
			this.numHitsGroup.PerformLayout();
			this.testGroup.ResumeLayout(false);
			this.testGroup.PerformLayout();
			this.valDoubleGroup.ResumeLayout(false);
			this.valDoubleGroup.PerformLayout();
			this.channelGroup.ResumeLayout(false);
			this.channelGroup.PerformLayout();
			this.sourceLineGroup.ResumeLayout(false);
			this.sourceLineGroup.PerformLayout();
			this.expressionGroup.ResumeLayout(false);
			this.expressionGroup.PerformLayout();
			this.hsrGroup.ResumeLayout(false);
			this.hsrGroup.PerformLayout();
			this.lsrGroup.ResumeLayout(false);
			this.lsrGroup.PerformLayout();
			this.mrlAGroup.ResumeLayout(false);
			this.mrlAGroup.PerformLayout();
			this.mrlBGroup.ResumeLayout(false);
			this.mrlBGroup.PerformLayout();
			this.tdlAGroup.ResumeLayout(false);
			this.tdlAGroup.PerformLayout();
			this.tdlBGroup.ResumeLayout(false);
			this.tdlBGroup.PerformLayout();
			this.flag0Group.ResumeLayout(false);
			this.flag0Group.PerformLayout();
			this.flag1Group.ResumeLayout(false);
			this.flag1Group.PerformLayout();
			this.inputPinGroup.ResumeLayout(false);
			this.inputPinGroup.PerformLayout();
			this.outputPinGroup.ResumeLayout(false);
			this.outputPinGroup.PerformLayout();
			this.functionGroup.ResumeLayout(false);
			this.functionGroup.PerformLayout();
			this.threadNamesGroup.ResumeLayout(false);
			this.threadNamesGroup.PerformLayout();
			this.ioPinGroup.ResumeLayout(false);
			this.ioPinGroup.PerformLayout();
			this.ioPinStateGroup.ResumeLayout(false);
			this.ioPinStateGroup.PerformLayout();
			this.voltageSignalGroup.ResumeLayout(false);
			this.voltageSignalGroup.PerformLayout();
			this.currentSignalGroup.ResumeLayout(false);
			this.currentSignalGroup.PerformLayout();
			this.sourceLineTabPage.ResumeLayout(false);
			this.expressionTabPage.ResumeLayout(false);
			this.variableTabPage.ResumeLayout(false);
			this.eventTabPage.ResumeLayout(false);
			this.threadTabPage.ResumeLayout(false);
			this.angleTabPage.ResumeLayout(false);
			this.inputOutputpinTabPage.ResumeLayout(false);
			this.voltageTabPage.ResumeLayout(false);
			this.currentTabPage.ResumeLayout(false);
			this.bkpntTabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

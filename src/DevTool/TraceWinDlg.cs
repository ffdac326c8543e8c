/*
 * Builds a tree of per-target trace types and eTPU channels and lets the user set each one to
 * display, store but hide, or not store. Those choices go to one trace window and to the shared
 * trace buffer. The constructor fills an image list keyed by enum names, creates the tree nodes
 * from Gasket's trace settings, restores the scroll and selection saved by the previous instance,
 * and loads the window's time and column options into the controls while _inInit holds off the
 * change handlers. Display changes take effect at once: tree edits are written into the window's
 * own TraceDisplayEnabler and column or time edits into the window's properties, each followed by
 * a refresh. Ok copies each node's storage choice into TraceBuffer.TraceLogBufferEnabler and calls
 * EnableDisableDll, while Cancel writes back the snapshots taken in the constructor.
 */
namespace DevTool {
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    /// <summary>
    /// Summary description for TraceWinDlg.
    /// </summary>
    public class TraceWinDlg : TopDialog {
        // These variable are used to save and restore our view
        // Since this structure can be created and destroyed many times per session, 
        // we store the view across that period as static variables
        static int _lastTopViewIndex = -1;
        /// <summary>
        /// All three hold positions in the GetTreeNodesList order rather than node references,
        /// because the nodes are rebuilt for every instance; -1 matches no position, so on the
        /// first opening the view stays as built.
        /// </summary>
        static int _lastSelectedViewIndex = -1;
        static int _lastBottomViewIndex = -1;

        /// <summary>
        /// One static record shared by every instance and returned from GetSavedLocatonAndSize, so
        /// all instances hand the base class the same location and size object.
        /// </summary>
        static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

        // used to display errors in the name of the trace for Trace debugging purposes
        const string INVALID_TRACE_NAME = "???";

        /// <summary>
        /// Snapshots of the trace window's column, opcode and time settings taken in the
        /// constructor; CancelBtn_Click writes them back, because the change handlers below alter
        /// the window directly while the dialog is open.
        /// </summary>
        private DisplayLogNum _savedDisplayLogNum;
        private DisplayChan _savedDisplayChan;
        private DisplayClass _savedDisplayClass;
        private DisplayThread _savedDisplayThread;
        private DisplayCodeAddr _savedDisplayCodeAddr;
        private DisplaySrlSgl _savedDisplaySrlSgl;
        private DisplayRdWrAddr _savedDisplayRdWrAddr;
        private DisplayDisAsm _savedDisplayDisAsm;
        private TimeUnits _savedTimeUnitsSelect;
        private int _savedLeadingDigits;
        private int _savedTrailingDigits;

        // We copy the current TraceBuffer.TraceLogBufferEnabler into this structure.
        // We then make our changes in the TraceLogBufferEnabler.  When we 'Save',
        // we make those changes permanent.  When we 'Cancel', we restore the original
        // settings.
        TraceEnabler _traceWinEnabler;

        // the window that displays this dialog
        // we need this for changing its display options
        // _traceWinEnabler is simply a copy of this TraceWindow's TraceDisplayEnabler
        TraceWindow _traceWindow;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button helpBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TreeView traceTreeView;
        private System.Windows.Forms.ImageList TraceImageList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton dontStoreBtn;
        private System.Windows.Forms.RadioButton hideBtn;
        private System.Windows.Forms.RadioButton displayBtn;
        private System.Windows.Forms.TextBox explanationTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox displayLogNumCheckbox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox TrailingDigitsTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox LeadingDigitsTextBox;
        private System.Windows.Forms.RadioButton psBtn;
        private System.Windows.Forms.RadioButton nsBtn;
        private System.Windows.Forms.RadioButton usBtn;
        private System.Windows.Forms.RadioButton msBtn;
        private System.Windows.Forms.CheckBox displayChanNameCheckBox;
        private System.Windows.Forms.CheckBox displayClassNameCheckBox;
        private System.Windows.Forms.GroupBox displayOptionsGroupBox;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton sourceBtn;
        private System.Windows.Forms.RadioButton disAsmBtn;
        private System.Windows.Forms.CheckBox displayRdWrAddrCheckBox;
        private System.Windows.Forms.CheckBox displayThreadNameCheckBox;
        private System.Windows.Forms.CheckBox displayCodeAddrCheckBox;
        private System.Windows.Forms.CheckBox displaySrlSglCheckBox;

        /// <summary>
        /// One entry per named trace type, filled by AddNamedImage with the display text and image
        /// index; GetTraceName searches it by enum value.
        /// </summary>
        List<TraceInfo> _traceInfoList = new List<TraceInfo>();
        /// <summary>
        /// Image-list key for the device-wide parent nodes; it must differ from every enum name
        /// used as a key, since CPU, trace-type and node-type images all share one list.
        /// </summary>
        readonly string DEVICE_KEY_STRING = "DevToolDeviceKey";

        // true while the dialog is being set up, so that change events are ignored
        bool _inInit;

        /// <summary>
        /// SaveVisibleAndSelectedNodes leaves it on the last visible node in flattened order.
        /// </summary>
        TraceTreeNode dbgNode; // Used only for debugging (when paused, view the bottom node from dbgNode)

        // We may want to escape to an undo state
        TraceEnabler _savedTraceWinEnabler = new TraceEnabler();
        /// <summary>
        /// The node selected before the current one, used as the anchor for Shift range selection
        /// in TraceTreeView_AfterSelect.
        /// </summary>
        TraceTreeNode _lastSelectedNode;

        // We need to know the original view shown in the Trace Window 
        // so that if the user clicks 'Ok' or 'Cancel' we can bring the view back to it
        TraceView _originalView;

        /// <summary>
        /// Order matters here: _inInit is raised first so that the Checked and Text assignments
        /// below, and the selection made by RestoreVisibleAndSelectedNodes, do not run their change
        /// handlers against a half-built dialog; it is lowered only as the last step.
        /// </summary>
        public TraceWinDlg(TraceWindow traceWindow) {

            _inInit = true;

            // The initial view is what we go back to when the user cancels
            _originalView = traceWindow.GetView();

            // InitializeComponent must run before any control is touched, and it attaches the
            // change handlers, which is why _inInit is already true.
            InitializeComponent();

            // _traceWinEnabler is the window's own enabler object, not a copy, so every
            // RefreshTraceWindow writes straight into the live window settings.
            _traceWinEnabler = traceWindow.TraceDisplayEnabler;
            _traceWindow = traceWindow;
            // A separate object filled by CopySettingsFrom, kept apart from the live enabler so
            // that Cancel has the original settings to copy back.
            _savedTraceWinEnabler.CopySettingsFrom(traceWindow.TraceDisplayEnabler);

            // The designer loads an image stream with its own keys; clearing it first makes each
            // new image's index equal to the count taken just before its Add, which AddKeyImage
            // and AddNamedImage depend on.
            traceTreeView.Nodes.Clear();
            TraceImageList.Images.Clear();

            // Every CPU type has its own image, since their details differ
            AddCpuImage(GasketTargetType.GTT_GTM,           Properties.Resources.ProjImageTargetGtm);
            AddCpuImage(GasketTargetType.GTT_MC33816,       Properties.Resources.ProjImageTargetMc33816);
            AddCpuImage(GasketTargetType.GTT_SIM_ETPU,      Properties.Resources.ProjImageTargetETpu);
            AddCpuImage(GasketTargetType.GTT_SIM32,         Properties.Resources.ProjImageTargetSim32);
            AddCpuImage(GasketTargetType.GTT_INVALID,       Properties.Resources.TraceUnknown);
            AddKeyImage(DEVICE_KEY_STRING, Properties.Resources.WaveformImageDevice);

            // every trace type gets an image
            AddTraceImage(TraceType.TRACE_STEP,             "Instruction Execution",            Properties.Resources.TraceStep);
            AddTraceImage(TraceType.TRACE_EXCEPTION,        "Exception",                        Properties.Resources.TraceExeption);
            AddTraceImage(TraceType.TRACE_OPCODE_FETCH,     "Opcode Fetch",                     Properties.Resources.TraceOpcodeFetch);
            AddTraceImage(TraceType.TRACE_MEM_RD,           "Memory Read",                      Properties.Resources.TraceMemoryRead);
            AddTraceImage(TraceType.TRACE_MEM_WR,           "Memory Write",                     Properties.Resources.TraceMemoryWrite);
            AddTraceImage(TraceType.TRACE_DIVIDER,          "Instruction Boundary",             Properties.Resources.TraceDivider);
            AddTraceImage(TraceType.TRACE_PRINT,            "Print Script Command",             Properties.Resources.TracePrint);
            AddTraceImage(TraceType.TRACE_ERROR,            "ERROR",                            Properties.Resources.TraceError);
            AddTraceImage(TraceType.TRACE_TPU_PIN_TOGGLE,   "Pin Toggle",                       Properties.Resources.TracePinToggle);
            AddTraceImage(TraceType.TRACE_TPU_THREAD_START, "Thread Start",                     Properties.Resources.TraceThreadStart);
            AddTraceImage(TraceType.TRACE_TPU_THREAD_END,   "Thread End",                       Properties.Resources.TraceThreadEnd);
            AddTraceImage(TraceType.TRACE_TPU_EVENT_ARM,    "Arm",                              Properties.Resources.TraceEventArm);
            AddTraceImage(TraceType.TRACE_TPU_EVENT_SET,    "Set",                              Properties.Resources.TraceEventSet);
            AddTraceImage(TraceType.TRACE_TPU_EVENT_CLR,    "Clear",                            Properties.Resources.TraceEventClear);
            AddTraceImage(TraceType.TRACE_TPU_CAPTURE,      "Capture",                          Properties.Resources.TraceCapture);
            AddTraceImage(TraceType.TRACE_TPU_NEGATE_SGL,   "Negate Service Grant Latch's (SGL) ", Properties.Resources.TraceNegateSgl);
            AddTraceImage(TraceType.TRACE_TPU_TCR1_COUNTER_CHANGE, "TCR1 Counter Change",  Properties.Resources.TraceTcr1CounterChange);
            AddTraceImage(TraceType.TRACE_TPU_TCR2_COUNTER_CHANGE, "TCR2 Counter Change",  Properties.Resources.TraceTcr2CounterChange);
            AddTraceImage(TraceType.TRACE_MC33816_TERMINAL_COUNTER, "Terminal Counter", Properties.Resources.WaveformImageCounter);
            AddTraceImage(TraceType.TRACE_MC33816_WAIT, "Wait", Properties.Resources.WaveformImageCounter);
            AddTraceImage(TraceType.TRACE_MC33816_PINS, "Pins", Properties.Resources.WaveformImageInputPin);
            AddTraceImage(TraceType.TRACE_MC33816_LS_HS_GATE_DRIVE, "Gate Drive", Properties.Resources.WaveformImageMosfetDriver);
            AddTraceImage(TraceType.TRACE_MC33816_CURRENT_FEEDBACK, "Current Feedback", Properties.Resources.BkpntCurrent);
            AddTraceImage(TraceType.TRACE_MC33816_FLAGS, "Flags", Properties.Resources.WaveformImageFlag);
            AddTraceImage(TraceType.TRACE_GTM_ARU, "ARU", Properties.Resources.TraceAru);
            AddTraceImage(TraceType.TRACE_GTM_WURM, "WURM", Properties.Resources.TraceWurm);
            AddTraceImage(TraceType.TRACE_FREE_RUN, "Free Run", Properties.Resources.TraceFreeRun);

            // The count marker and TRACE_INVALID also get images so a lookup on any enum value
            // finds a key; AddNamedImage keeps TRACE_INVALID out of _traceInfoList, so its name
            // stays INVALID_TRACE_NAME.
            AddTraceImage(TraceType.GENERIC_TRACE_NUM_TYPES,"_number_of_types_",                Properties.Resources.TraceUnknown);
            AddTraceImage(TraceType.TRACE_INVALID,          "_invalid_",                        Properties.Resources.TraceUnknown);

            // Node-type images go into the same list, keyed by TreeNodeType names, and are not
            // added to _traceInfoList.
            AddNodeImage(TreeNodeType.channelParent,        "Channel Nodes",                    Properties.Resources.TraceChannelParent); 
            AddNodeImage(TreeNodeType.channelSetting,       "Channel Setting",                  Properties.Resources.TraceChannelChild); 

            //
            // Create 'parent' tree nodes that are needed automatically (one per instance of a given CPU type in our project)
            //

            List<bool> firstOfType = new List<bool>();
            // One flag per GasketTargetType value, later indexed by the value cast to int, which
            // needs the enum values to run 0, 1, 2 and so on so that each cast value is a valid
            // index.
            foreach(GasketTargetType tgtType in Enum.GetValues(typeof(GasketTargetType))) {
                firstOfType.Add(true);
            }

            // For each target, the first target of a given type also adds the typewide node,
            // followed by the node of the target itself
            foreach (int targetIndex in ProjectFile.GetTargetIntList()) {
                // Example: with two eTPU targets, the first adds a 'Device ...' node holding the
                // device-wide trace types and then its own node; the second adds only its own
                // node, because the flag for its type is already false.
                string nameStr = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                // Fills in the target's name and type; if the type is left unset, GTT_INVALID is
                // used, and that value also has a flag and an image.
                Gasket.GetTarget(targetIndex, ref nameStr, ref targetType);

                if (firstOfType[(int)targetType]) {
                    firstOfType[(int)targetType] = false;
                    string deviceStr = "Device " + LookupTargetInfo.GetTargetTagStr(targetType);
                    AddOneTarget(targetIndex, targetType, deviceStr, IsDeviceWide.IDW_Yes);
                }
                AddOneTarget(targetIndex, targetType, nameStr, IsDeviceWide.IDW_No_);
            }

            // SetToolTipsAndStats walks the finished tree, so it must follow the node-building
            // loop.
            SetInitialLocation();
            SetToolTipsAndStats();

            // Runs while _inInit is true: selecting the restored node fires AfterSelect, which
            // then neither applies the radio buttons to nodes nor redraws the trace window.
            RestoreVisibleAndSelectedNodes();

            // set up the display options

            msBtn.Checked = _traceWindow.TimeUnitSelect == TimeUnits.TimeUnitsMs;
            usBtn.Checked = _traceWindow.TimeUnitSelect == TimeUnits.TimeUnitsUs;
            nsBtn.Checked = _traceWindow.TimeUnitSelect == TimeUnits.TimeUnitsNs;
            psBtn.Checked = _traceWindow.TimeUnitSelect == TimeUnits.TimeUnitsPs;
            LeadingDigitsTextBox.Text = _traceWindow.LeadingDigits.ToString();
            TrailingDigitsTextBox.Text = _traceWindow.TrailingDigits.ToString();

            // Taken after the controls mirror the window, for CancelBtn_Click to restore.
            _savedTimeUnitsSelect = _traceWindow.TimeUnitSelect;
            _savedLeadingDigits = _traceWindow.LeadingDigits;
            _savedTrailingDigits = _traceWindow.TrailingDigits;

            // Each assignment can fire DisplayLogNumCheckbox_CheckedChanged, which is ignored
            // during init.
            displayLogNumCheckbox.Checked = (_traceWindow.DisplayLogNum == DisplayLogNum.Yes);
            displayChanNameCheckBox.Checked = (_traceWindow.DisplayChan == DisplayChan.Yes);
            displayClassNameCheckBox.Checked = (_traceWindow.DisplayClass == DisplayClass.Yes);
            displayThreadNameCheckBox.Checked = (_traceWindow.DisplayThread == DisplayThread.Yes);
            displayCodeAddrCheckBox.Checked = (_traceWindow.DisplayCodeAddr == DisplayCodeAddr.Yes);
            displaySrlSglCheckBox.Checked = (_traceWindow.DisplaySrlSgl == DisplaySrlSgl.Yes);
            displayRdWrAddrCheckBox.Checked = (_traceWindow.DisplayRdWrAddr == DisplayRdWrAddr.Yes);

            _savedDisplayLogNum = _traceWindow.DisplayLogNum;
            _savedDisplayChan = _traceWindow.DisplayChan;
            _savedDisplayClass = _traceWindow.DisplayClass;
            _savedDisplayThread = _traceWindow.DisplayThread;
            _savedDisplayCodeAddr = _traceWindow.DisplayCodeAddr;
            _savedDisplayRdWrAddr = _traceWindow.DisplayRdWrAddr;
            _savedDisplaySrlSgl = _traceWindow.DisplaySrlSgl;
            _savedDisplayDisAsm = _traceWindow.DisplayDisAsm;

            // disAsmBtn and sourceBtn share one group box, so checking one unchecks the other.
            disAsmBtn.Checked = _traceWindow.DisplayDisAsm == DisplayDisAsm.Yes;
            sourceBtn.Checked = _traceWindow.DisplayDisAsm == DisplayDisAsm.No;

            // gray out the options that aren't applicable
            IsAnyETpu isETpu;
            IsAnyCpu32 isCpu32;
            IsAnyMc33816 isMc33816;
            IsAnyGtm isGtm;
            int numTargets;
            ProjectFile.IsAnyTargetType(out isETpu, out isCpu32, out isMc33816, out isGtm, out numTargets);
            // Vertical pitch of the option rows from the designer layout: 42 - 19 = 23 pixels.
            int removeSpace       = displayChanNameCheckBox.Top - displayLogNumCheckbox.Top;
            foreach(Control ctrl in displayOptionsGroupBox.Controls) {
                // With no eTPU target the channel-name checkbox is hidden and its row closed up.
                // Example: every control with Top greater than 42 moves up 23, so the class-name
                // box goes from 65 to 42 and the group box shrinks from 188 to 165.
                if (isETpu == IsAnyETpu.No && ctrl == displayChanNameCheckBox) {
                    // move all controls below this one up
                    foreach (Control moveCtrl in displayOptionsGroupBox.Controls) {
                        if (moveCtrl.Top > ctrl.Top) {
                            moveCtrl.Top -= removeSpace;
                        }
                    }
                    displayOptionsGroupBox.Height -= removeSpace;
                    // Hidden rather than removed, so the checkbox still exists and
                    // DisplayLogNumCheckbox_CheckedChanged still reads its Checked value.
                    ctrl.Visible = false;                    
                }
            }

            // Every TraceType except TRACE_INVALID must have a name in _traceInfoList; a missing
            // AddTraceImage call is reported through Gasket.Bug rather than thrown.
            foreach (TraceType tt in Enum.GetValues(typeof(TraceType))) {
                string nameStr = GetTraceName(tt);
                if (nameStr == INVALID_TRACE_NAME && tt != TraceType.TRACE_INVALID) {
                    Gasket.Bug("Missing data for trace type '" + tt.ToString() + "'");
                }
            }
            // Reports through Gasket.Bug each target type that has no image.
            RunDiagnostics();
            _inInit = false;
        }

        /// <summary>
        /// Run some diagnostics at times that don't affect performance.
        /// Mainly to be used in Diagnostics builds, but the cost-benefit is great
        /// enough for it to be run all the time.
        /// </summary>
        /// <returns>pass/fail</returns>
        PASSFAIL RunDiagnostics() {
            PASSFAIL retVal = PASSFAIL.PASS;

            // Checks every GasketTargetType instead of stopping early, so every missing image is
            // reported and any one of them turns the result to FAIL.
            foreach (GasketTargetType gtt in Enum.GetValues(typeof(GasketTargetType))) {
                if (GetCpuImageIndex(gtt) < 0) {
                    Gasket.Bug("Missing target index, TraceWinDlg.Diagnostics(), '" + gtt.ToString() + "'");
                    retVal = PASSFAIL.FAIL;
                }
            }
            return retVal;
        }

        // initial size and location
        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize) {
            // Returns the static record, so every instance shares one location and size.
            savedLocatonAndSize = _savedLocatonAndSize;
        }


        /// <summary>
        /// Recurses the extra node structure (one for ETPU channels) and creates all the 
        /// nodes for a given target
        /// </summary>
        /// <param name="targetIndex">Target Index</param>
        /// <param name="targetType">Target Type</param>
        /// <param name="NameStr">Name, for example, "Device ETPU"</param>
        /// <param name="isDevice"></param>
        void AddOneTarget(int targetIndex, GasketTargetType targetType, string NameStr, IsDeviceWide isDevice) {
            // The trace buffer's storage enabler supplies each node's storage flag; the window's
            // display enabler supplies its display flag.
            TraceEnabler traceBufferEnabler = TraceBuffer.TraceLogBufferEnabler;
            // With more than one target, each call gets its own parent node and the trace types go
            // under it; with a single target they go straight to the tree root.
            bool needParent = ProjectFile.IsMultiTarget();

            TreeNodeCollection collection = traceTreeView.Nodes;

            // For multi-controller systems, we want to add a target node;
            // for single-controller systems, this would be redundant and confusing.
            if (needParent) {
                // upper-level objects have their own image
                int imageIndex = isDevice == IsDeviceWide.IDW_Yes? GetKeyImageIndex(DEVICE_KEY_STRING) : GetCpuImageIndex(targetType);
                TraceType traceType = TraceType.TRACE_INVALID;

                // Parent nodes carry TRACE_INVALID because they stand for no single trace type.
                TraceTreeNode node = new TraceTreeNode(targetIndex, traceType, TreeNodeType.TargetParent, NameStr, imageIndex, true, true);
                traceTreeView.Nodes.Add(node);
                collection = node.Nodes;
            }

            // Enum.GetValues returns values in ascending numeric order, so the break at
            // GENERIC_TRACE_NUM_TYPES skips the marker and every value that sorts after it.
            foreach (TraceType traceType in Enum.GetValues(typeof(TraceType))) {
                if (traceType == TraceType.GENERIC_TRACE_NUM_TYPES) {
                    break;
                }

                // get = true makes GetSetTrace read the current settings into storingData, enable
                // and the out parameters instead of writing them.
                bool get = true;
                bool storingData = false;
                uint idleUs = UInt32.MaxValue; // unused here
                bool enable = false;
                bool deviceDuplicate;
                IsDeviceWide isDevice1;
                PASSFAIL retVal = Gasket.GetSetTrace(get, targetIndex, traceType,
                                    ref storingData, ref enable, ref idleUs, out deviceDuplicate, out isDevice1);

                // A failed read is reported and that trace type gets no node; the rest of the
                // target is still built.
                if (retVal != PASSFAIL.PASS) {
                    Gasket.Bug("Unable to get trace info, Trace Dialog.AddOneTarget()");
                    continue;
                }
                // Only types the target stores data for, and whose device-wide flag matches this
                // call, become nodes, so the device-wide node and the per-target node split the
                // types between them.
                if (!storingData || isDevice1 != isDevice) {
                    continue;
                }

                TraceBuffer.GetNumLogsOfType(targetIndex, traceType);
                string traceName = GetTraceName(traceType);
                int imageIndex = GetTraceImageIndex(traceType);
                // enable is reused: the value read from GetSetTrace is replaced by the trace
                // buffer's storage enablement for this target and type.
                enable = traceBufferEnabler.IsTraceTypeEnabled(targetIndex, traceType);
                bool displayEnabled = _traceWinEnabler.IsTraceTypeEnabled(targetIndex, traceType);

                // Regular (i.e. numbered channel) nodes have trace images
                TraceTreeNode regularNode =
                    new TraceTreeNode(targetIndex, traceType, TreeNodeType.typeSetting, traceName, imageIndex, enable, displayEnabled);
                collection.Add(regularNode);
            }

            // eTPU has channel nodes
            if (targetType == GasketTargetType.GTT_SIM_ETPU) {
                int parentImageIndex = GetNodeImageIndex(TreeNodeType.channelParent);
                TraceTreeNode channelTreeNode = new TraceTreeNode(targetIndex, TraceType.TRACE_INVALID, TreeNodeType.channelParent, "Channel", parentImageIndex, false, false);
                collection.Add(channelTreeNode);
                // chanIx follows list order, and elsewhere the channel number is recovered as the
                // node's position under its parent, so channel nodes must be added in this order
                // with nothing else under the channel parent.
                int chanIx = 0;
                int channelImageIndex = GetNodeImageIndex(TreeNodeType.channelSetting);
                foreach (string chanName in ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard)) {
                    // Display and storage enablement for a channel are both read by its position
                    // in the name list.
                    bool displayEnabled = _traceWinEnabler.IsTraceChanEnabled(targetIndex, chanIx);
                    bool traceBufferEnabled =  traceBufferEnabler.IsTraceChanEnabled(targetIndex, chanIx);
                    TraceTreeNode regularNode =
                        new TraceTreeNode(targetIndex, TraceType.TRACE_INVALID, TreeNodeType.channelSetting, chanName, channelImageIndex, traceBufferEnabled, displayEnabled);
                    channelTreeNode.Nodes.Add(regularNode);
                    ++chanIx;
                }
            }
        }

        /// <summary>
        /// Sets the tooltips (used for more detailed information)
        /// </summary>
        void SetToolTipsAndStats() {
            int totalLogs;
            double displayTimeLeftInBufferMax;
            string displayTimeLeftInBufferMaxUnitsStr;
            string displayTimeLeftInBufferUsed;
            double displayTimeLeftInBufferUsedUnitsStr;
            string displayTimeLeftInBufferMin;
            string displayTimeLeftInBufferMinUnitsStr;
            TraceBuffer.GetTotalStoredLogsInfo(out totalLogs,
                                            out displayTimeLeftInBufferMax,
                                            out displayTimeLeftInBufferMaxUnitsStr,
                                            out displayTimeLeftInBufferUsed,
                                            out displayTimeLeftInBufferUsedUnitsStr,
                                            out displayTimeLeftInBufferMin,
                                            out displayTimeLeftInBufferMinUnitsStr);

            // The list is indexed by each node's TargetIndex, so every target index must be a
            // valid position in it.
            List<string> targetNames = ProjectFile.GetTargetNameList();
            // set all the tool tips (and calculate and display their size)
            TraceTreeNode topNode = null;
            // Running sum of type-node usage since the last target parent; it is reset at each
            // TargetParent so that each target's total covers only its own nodes.
            int currentTargetUsage = 0;
            foreach (TraceTreeNode node in GetTreeNodesList()) {
                int targetInx = node.TargetIndex;

                // The target name is looked up for every node, parents included.
                string perTargetStr = "from target  '" + targetNames[targetInx] + "'";
                if (node.TreeNodeType == TreeNodeType.TargetParent) {
                    topNode = node;
                    currentTargetUsage = 0;
                } else if (node.TreeNodeType == TreeNodeType.typeSetting) {
                    // CalculateUsageAndSetTooltip sets the node's tooltip and also returns the
                    // usage that is added to the target's sum.
                    currentTargetUsage += node.CalculateUsageAndSetTooltip(totalLogs, perTargetStr, -1);
                } else if (node.TreeNodeType == TreeNodeType.channelSetting) {
                    // The channel number is the node's position under its channel parent, matching
                    // chanIx in AddOneTarget.
                    int chanNum = node.Parent.Nodes.IndexOf(node);
                    node.CalculateUsageAndSetTooltip(totalLogs, perTargetStr, chanNum);
                    // The target's tooltip is rewritten on each channel node with the sum gathered
                    // so far; topNode stays null in single-target trees, which have no target
                    // parents.
                    if (topNode != null) {
                        string tmpDesc;
                        // If GetPercentStr does not pass, 0% is shown instead.
                        if (AshUtil.GetPercentStr(currentTargetUsage, totalLogs, out tmpDesc) != PASSFAIL.PASS) {
                            tmpDesc = "0%";
                        }
                        string desc = tmpDesc + " of the trace buffer is taken up by target  '" + topNode.GetName();
                        topNode.ToolTipText = desc;
                    }
                } else if (node.TreeNodeType == TreeNodeType.channelParent) {
                    node.ToolTipText = "Each channel can be individually enabled or disabled";
                }
            }
        }

        /// <summary>
        /// Adds a 16x16 image
        /// </summary>
        /// <param name="targetType">Target Type.</param>
        /// <param name="bitmap">Bitmap.</param>
        void AddCpuImage(GasketTargetType targetType, System.Drawing.Bitmap bitmap) {
            // CPU images are keyed by the target type's enum name, which is the key
            // GetCpuImageIndex looks up.
            AddKeyImage(targetType.ToString(), bitmap);
        }

        void AddKeyImage(string keyStr, System.Drawing.Bitmap bitmap) {
            // The index of the image about to be added equals the current count, so SetKeyName
            // names the new image.
            int ix = TraceImageList.Images.Count;
            TraceImageList.Images.Add(bitmap);
            TraceImageList.Images.SetKeyName(ix, keyStr);
        }

        /// <summary>
        /// Accessor for CPU index images (not enums) so that changes to the images
        /// in the Resources.resx file will instantly change all code that uses this
        /// routine.  (If the index vals were hard coded, changes in the SYM
        /// files would invalidate images here.)
        /// </summary>
        /// <param name="targetType">Target Enum</param>
        /// <returns>Trace Index</returns>
        int GetCpuImageIndex(GasketTargetType targetType) {
            return GetKeyImageIndex(targetType.ToString());
        }
        int GetKeyImageIndex(string keyStr) {
            // ImageList's IndexOfKey returns -1 when the key is absent, which is what
            // RunDiagnostics checks for.
            return TraceImageList.Images.IndexOfKey(keyStr);
        }

        /// <summary>
        /// Adds an image to a collection and makes suer the index is saved for later retrieval
        /// </summary>
        /// <param name="traceType"></param>
        /// <param name="traceName">Near-useless, only used for finding errors in the GetTraceName routine</param>
        /// <param name="bitmap"></param>
        void AddTraceImage(TraceType traceType, string traceName, System.Drawing.Bitmap bitmap) {
            AddNamedImage(traceType, traceType.ToString(), traceName, bitmap);
        }
        /// <summary>
        /// Node-type images pass TRACE_INVALID so that AddNamedImage keeps them out of
        /// _traceInfoList.
        /// </summary>
        void AddNodeImage(TreeNodeType nodeType, string traceName, System.Drawing.Bitmap bitmap) {
            AddNamedImage(TraceType.TRACE_INVALID, nodeType.ToString(), traceName, bitmap);
        }
        /// <summary>
        /// We have to add enums of both types to the same collection
        /// </summary>
        /// <param name="traceType"></param>
        /// <param name="imageName"></param>
        /// <param name="traceName"></param>
        /// <param name="bitmap"></param>
        void AddNamedImage(TraceType traceType, string imageName, string traceName, System.Drawing.Bitmap bitmap) {
            // Same index rule as AddKeyImage: the count before Add is the new image's index, and
            // it is stored in the TraceInfo along with the name.
            int ix = TraceImageList.Images.Count;
            if (traceType != TraceType.TRACE_INVALID) {
                _traceInfoList.Add(new TraceInfo(traceType, traceName, ix));
            }
            TraceImageList.Images.Add(bitmap);
            TraceImageList.Images.SetKeyName(ix, imageName);
        }

        int GetTraceImageIndex(TraceType traceType) {
            // TraceType and TreeNodeType images are found by enum name in one list, so a name must
            // not appear in both enums or as a CPU key; IndexOfKey would return whichever was
            // added first.
            return GetTraceImageIndexFromName(traceType.ToString());
        }

        int GetNodeImageIndex(TreeNodeType nodeType) {
            return GetTraceImageIndexFromName(nodeType.ToString());
        }

        /// <summary>
        /// Annoyingly complex because trace index images can come from 2 different
        /// enumerations, but have to exist in the same image collection.
        /// </summary>
        /// <param name="nameStr">Enum string name, either from traceType.ToString() or 
        /// nodeType.ToString()</param>
        /// <returns>Return index, or -1 for failure</returns>
        int GetTraceImageIndexFromName(string nameStr) {
            // -1 is returned if the lookup throws or finds nothing, and callers pass it on as the
            // node's image index.
            int retVal = -1;
            try {
                retVal = TraceImageList.Images.IndexOfKey(nameStr);
            } catch (Exception ex) {
                Gasket.Bug("Failure in GetTraceImageIndexFromName() " + ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Required because a few enums (not Image indexes) are not consecutive
        /// Gasket Tools Versions > 3.3.28PR2G have non-consecutive trace indexes (caused by 
        /// moving a trace type earlier in the list to keep enumeration value systematically
        /// indexed by processor type)
        /// </summary>
        /// <param name="traceType"></param>
        /// <returns></returns>
        string GetTraceName(TraceType traceType) {
            // The search matches the enum value itself rather than a list position, so gaps in the
            // enum numbering do not matter; an unknown type yields INVALID_TRACE_NAME.
            TraceInfo info = _traceInfoList.Find((TraceInfo x) => { return x._traceType == traceType; });
            if (info != null) {
                return info._text;
            }
            return INVALID_TRACE_NAME;
        }

        /// <summary>
        /// When we double click a node, we toggle the settings (Display/Hide/Don't).
        /// We have 3 radio buttons, but alas, clicking the button does not force the tree
        /// node to live up to the same settings, so we simulate a cycle through the tree
        /// so that we'll stay in synch
        /// NOTE: to make the first and last lines consistent, we can't simply declare this
        /// to be the state of the radio buttons and then call SaveAndDisplayBtnClick, because 
        /// we want to go through a different method per user expectations.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TraceTreeView_DoubleClick(object sender, EventArgs e) {
            TraceTreeNode node = traceTreeView.SelectedNode as TraceTreeNode;
            // Only setting nodes cycle; for parent nodes the buttons and explanation are still
            // refreshed from the selection.
            if (node != null && node.IsSettingState()) {
                // NOTE: setting the state here is _exactly_ the same as calling 
                // CycleState and then setting the buttons!
                node.CycleState();
            }
            // After the cycle the buttons are set from the node so they show its new state; a null
            // node leaves them alone, and SetExplanation then shows INVALID_TRACE_NAME.
            SetRadioButtonsPerNode(node);
            SetExplanation(node);
            // Writes the new state into the window's display enabler and redraws the window.
            RefreshTraceWindow();
        }

        /// <summary>
        /// Called whenever the user makes a change in the radio buttons to make it
        /// live in the trace window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SaveAndDisplayBtnClick(object sender, EventArgs e) {
            // Wired to Click rather than CheckedChanged, so setting Checked from code never
            // reaches here; only a user click applies the buttons to the selected node.
            TraceTreeNode node = traceTreeView.SelectedNode as TraceTreeNode;
            if (node != null && node.IsSettingState()) {
                List<TraceTreeNode> list = new List<TraceTreeNode>() {node};
                SetNodeListPerButtons(list);
            }
        }

        /// <summary>
        /// Note that the description above is a bit misleading: With more than 1 node
        /// selected, we display the state of the last selected node as the default
        /// if the user clicks 'ok', this is what will be applied.
        /// </summary>
        /// <param name="list">List of nodes that we'll apply these settings to</param>
        void SetNodeListPerButtons(List<TraceTreeNode> list) {
            List<TraceTreeNode> traceNodesDisabled = new List<TraceTreeNode>();
            // Open trace windows other than this one; any type or channel they display has to stay
            // stored.
            List<TabPageInfo> activeTabList = TabPageMgr.GetOpenListOfType(TabPageMgr.TabType.TraceWin);
            // This dialog's own window is left out, since its display state is the one being
            // edited here.
            if (activeTabList.IndexOf(_traceWindow as TabPageInfo) >= 0) {
                // remove the active one, we already changed it
                activeTabList.Remove(_traceWindow);
            }

            foreach (TraceTreeNode node in list) {
                // The buttons give one state for the whole list; if neither of the first two is
                // checked, it is DontStore.
                TraceState state = displayBtn.Checked ? TraceState.Display : hideBtn.Checked ? TraceState.StoreHide : TraceState.DontStore;
                // When multiple open dialogs exist, we cannot set one to hide and the contents may, in fact
                // be visible in another window
                if (state == TraceState.DontStore) {
                    foreach (TabPageInfo info in activeTabList) {
                        TraceWindow win = info as TraceWindow;
                        if (win == null) {
                            continue;
                        }
                        if (node.TreeNodeType == TreeNodeType.typeSetting && win.IsDisplayType(node.TargetIndex, node.TraceType)) {
                            traceNodesDisabled.Add(node);
                            state = TraceState.StoreHide;
                        }
                        if (node.TreeNodeType == TreeNodeType.channelSetting) {
                            // The channel number is its position under the channel parent, as in
                            // AddOneTarget.
                            int chanIx = node.Parent.Nodes.IndexOf(node);
                            if (win.IsDisplayChan(node.TargetIndex, chanIx)) {
                                traceNodesDisabled.Add(node);
                                state = TraceState.StoreHide;
                            }
                        }
                    }
                }
                // The state is written even when unchanged, so every node in the list ends up with
                // the buttons' state.
                node.State = state;
            }
            // The explanation and the redraw follow the selected node, even when the list held
            // several nodes.
            TraceTreeNode selectedNode = traceTreeView.SelectedNode as TraceTreeNode;
            if (selectedNode != null) {
                SetExplanation(selectedNode);
                RefreshTraceWindow();
            }
            if (traceNodesDisabled.Count > 0) {
                // Chooses the singular or plural wording from the number of conflicting nodes.
                string numStr = (traceNodesDisabled.Count > 1) ? "logs are" : "log is";
                string errStr = "The following " + numStr + " being displayed in other trace windows and therefore their storage could not be disabled in this window. " + Environment.NewLine + Environment.NewLine;
                string logStr = "";
                foreach (TraceTreeNode node in traceNodesDisabled) {
                    string sss = "    " + node.GetName();
                    logStr += sss + Environment.NewLine;
                    // The listing stops once the gathered text passes 120 characters; each entry
                    // is four spaces, the node name and a newline, so only the first few names
                    // appear.
                    if (logStr.Length > 120) {
                        break;
                    }
                }
                logStr += Environment.NewLine;
                if (logStr.Length > 0) {
                    string whyStr = "Instead, only their display in this window has been disabled, " + Environment.NewLine 
                        + "but their storage into the trace buffer remains enabled." + Environment.NewLine + Environment.NewLine
                        + "Disable their storage within the window in which they are still being displayed." + Environment.NewLine + Environment.NewLine;
                    // One message box is shown for the whole list, after every node has been set.
                    System.Windows.Forms.MessageBox.Show(errStr + logStr + whyStr, "Trace Log Storage Disable Conflict");
                }
            }
        }

        /// <summary>
        /// Sets the buttons to display the new state of the selected node(s)
        /// (We don't want to cycle the state until the button is double-clicked,
        /// but since only one button can be selected at a time, it has no effect.
        /// It actually seems considerate to show that state anyway.)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TraceTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
            TraceTreeNode node = traceTreeView.SelectedNode as TraceTreeNode;
            if (node == null) {
                return;
            }

            // Parent nodes are not supposed to do anything, at this time
            if (!node.IsSettingState()) {
                return;
            }

            // A range is taken only when Shift alone is held and a different node was selected
            // before.
            bool multiSelect = (ModifierKeys == System.Windows.Forms.Keys.Shift) && _lastSelectedNode != null && node != null && _lastSelectedNode != node;

            // SetNodeListPerButtons could be probably could be used instead, but there are subtle differences in the way they cycle through the controls
            List<TraceTreeNode> list = new List<TraceTreeNode>();
            if (node != null) {
                if (multiSelect) {
                    // compute all nodes in between the newly selected node and the last selected node
                    bool started = false;
                    bool stop = false;
                    foreach (TraceTreeNode node1 in GetTreeNodesList()) {
                        // The range covers flattened positions, so it can take in parent nodes and
                        // nodes of other targets that lie between the two ends.
                        bool isNode = (node1 == node || node1 == _lastSelectedNode);
                        if (isNode && !started) {
                            started = true;
                        } else if (isNode) {
                            stop = true;
                        }
                        if (started) {
                            list.Add(node1);
                        }
                        if (stop) {
                            break;
                        }
                    }
                } else if (node.IsSettingState()) {
                    list.Add(node);
                }
                // During init only the explanation and the enabler are updated; the radio buttons
                // are applied to nodes only after construction.
                if (list.Count > 0 && !_inInit) {
                    SetNodeListPerButtons(list);
                }
                SetExplanation(node);

                // go to the selected parameter line
                RefreshTraceWindow();

                _lastSelectedNode = node;
                // The selection's flattened position is also stored in the static, so a later
                // instance can select it again.
                _lastSelectedViewIndex = GetTreeNodesList().IndexOf(_lastSelectedNode);
            }
        }

        /// <summary>
        /// Rewrites the display enabler from every setting node, not only the changed one, so it
        /// always matches the tree.
        /// </summary>
        void RefreshTraceWindow() {
            foreach (TraceTreeNode node in GetTreeNodesList()) {
                int targetInx = node.TargetIndex;
                if (node.TreeNodeType == TreeNodeType.typeSetting) {
                    // Only Display shows; StoreHide and DontStore both hide the type in this
                    // window.
                    bool enable = node.State == TraceState.Display;
                    TraceType traceType = node.TraceType;
                    _traceWinEnabler.SetTraceTypeEnabled(targetInx, traceType, enable);
                } else if (node.TreeNodeType == TreeNodeType.channelSetting) {
                    int chanNum = node.Parent.Nodes.IndexOf(node);
                    bool disBool = node.State == TraceState.Display;
                    _traceWinEnabler.SetChanEnablment(targetInx, chanNum, disBool);
                }
            }
            // While initializing, the enabler is still updated but the window is not redrawn.
            if(!_inInit) {
                _traceWindow.RefreshEnablementAndScrollToView(_originalView);
            }
        }

        /// <summary>
        /// Any other state leaves the buttons as they are.
        /// </summary>
        void SetRadioButtonsPerNode(TraceTreeNode node) {
            if (node != null) {
                switch (node.State) {
                    case TraceState.Display: displayBtn.Checked = true; break;
                    case TraceState.StoreHide: hideBtn.Checked = true; break;
                    case TraceState.DontStore: dontStoreBtn.Checked = true; break;
                    default: break;
                }
            }
        }

        void SetExplanation(TraceTreeNode node) {
            // Starts from INVALID_TRACE_NAME, so a null node, or a state that none of the branches
            // matches, shows that marker.
            explanationTextBox.Text = INVALID_TRACE_NAME;
            if (node != null) {
                // A Display node is only shown if its target is also enabled in the window, so
                // that case gets its own text.
                bool targetEnabled = _traceWinEnabler.IsTargetEnabled(node.TargetIndex);
                string targetStr = "";
                // The target name is added only in multi-target projects, matching the tree, which
                // has target nodes only then.
                if (ProjectFile.IsMultiTarget()) {
                    string tmp = ProjectFile.GetTargetNameFast(node.TargetIndex);
                    targetStr = "for target  '" + tmp + "'  ";
                }
                if (node.State == TraceState.DontStore) {
                    explanationTextBox.Text = "'" + node.GetName() + "'  trace data " + targetStr + "will be not be saved or displayed.";
                } else if (node.State == TraceState.StoreHide) {
                    explanationTextBox.Text = "'" + node.GetName() + "'  trace data " + targetStr + "will be saved in the buffer but will not be displayed.";
                } else if (node.State == TraceState.Display) {
                    if (targetEnabled) {
                        explanationTextBox.Text = "'" + node.GetName() + "'  trace data " + targetStr + "will displayed.";
                    } else {
                        explanationTextBox.Text =
                            "'" + node.GetName() + "'  will not be displayed " + targetStr + "because it is not configured to display by the 'Target Display' check box." + Environment.NewLine +
                            "To be displayed it must be enabled both here, AND in the 'Target Display' checkbox." + Environment.NewLine + Environment.NewLine +
                            "Note that the 'Target Display' check boxes are located at the top of the Trace Window ";
                    }
                }
            }
        }

        void SaveVisibleAndSelectedNodes() {
            // All three statics start at -1, so a missing visible or selected node is recorded as
            // none.
            _lastBottomViewIndex = _lastSelectedViewIndex = _lastTopViewIndex = -1;
            bool firstVisible = false;
            int ix = 0;
            foreach (TraceTreeNode node in GetTreeNodesList()) {
                // IsVisible follows the tree's current scroll, so the first and last hits bracket
                // the rows on screen.
                if (node.IsVisible) {
                    if (!firstVisible) {
                        _lastTopViewIndex = ix;
                        firstVisible = true;
                    }
                    _lastBottomViewIndex = ix;
                    dbgNode = node;
                }
                if (node == traceTreeView.SelectedNode) {
                    _lastSelectedViewIndex = ix;
                }
                ++ix;
            }
        }

        /// <summary>
        /// Saved positions are matched against the rebuilt list; if the tree now has fewer nodes,
        /// the later positions match nothing.
        /// </summary>
        void RestoreVisibleAndSelectedNodes() {
            traceTreeView.ExpandAll();

            // We have saved locations, lets use them to restore the views

            // We have to iterate through the nodes so that missing nodes because of RiPolicy
            // don't lead to misplaced nodes, and that means we also need to save some node references
            TraceTreeNode topNode = null;
            TraceTreeNode selectedNode = null;
            TraceTreeNode bottomNode = null;
            int ix = 0;
            foreach (TraceTreeNode node in GetTreeNodesList()) {
                // A node matches by position, so it can differ from the one saved if the tree has
                // changed shape.
                if (ix == _lastTopViewIndex) {
                    topNode = node;
                }
                if (ix == _lastSelectedViewIndex) {
                    selectedNode = node;
                }
                if (ix == _lastBottomViewIndex) {
                    bottomNode = node;
                }
                ++ix;
            }
            // The bottom node is scrolled into view first and the top node last, so the final
            // scroll leaves the saved top row showing.
            if (bottomNode != null) {
                bottomNode.EnsureVisible();
            }
            // we want the top node last, if it is available
            if (topNode != null) {
                topNode.EnsureVisible();
            }
            // The buttons are set from the node before it is selected; the AfterSelect this fires
            // runs during init and so does not apply them.
            if (selectedNode != null) {
                SetRadioButtonsPerNode(selectedNode);
                // Select gives the tree focus so the selection shows as current.
                traceTreeView.Select();
                traceTreeView.SelectedNode = selectedNode;
            }
        }

        /// <summary>
        /// We need to update the TraceLogBufferEnabler with the changes made to the 
        /// Viewer enabler structure.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OkBtn_Click(object sender, EventArgs e) {
            // The view is saved first so the next instance reopens at the same place.
            SaveVisibleAndSelectedNodes();
            // Display choices are already live through the window's enabler, so Ok only pushes
            // storage choices into the trace buffer's enabler.
            TraceEnabler traceBufferEnabler = TraceBuffer.TraceLogBufferEnabler;

            foreach (TraceTreeNode node in GetTreeNodesList()) {
                int targetInx = node.TargetIndex;
                if (node.TreeNodeType == TreeNodeType.typeSetting) {
                    // Type nodes use their StoreEnabled flag, while channel nodes are stored
                    // unless their state is DontStore.
                    bool enable = node.StoreEnabled;
                    TraceType traceType = node.TraceType;
                    traceBufferEnabler.SetTraceTypeEnabled(targetInx, traceType, enable);
                } else if (node.TreeNodeType == TreeNodeType.channelSetting) {
                    int chanNum = node.Parent.Nodes.IndexOf(node);
                    bool enable = node.State != TraceState.DontStore;
                    traceBufferEnabler.SetChanEnablment(targetInx, chanNum, enable);
                }
            }
            // Applies the updated buffer enabler once, after all nodes are written.
            TraceBuffer.EnableDisableDll();
        }

        void CancelBtn_Click(object sender, EventArgs e) {
            // Cancel also records the view, so scroll and selection carry over whichever button
            // closes the dialog.
            SaveVisibleAndSelectedNodes();
            // Copies the constructor's snapshot back into the window's enabler, undoing every tree
            // change; the trace buffer enabler is only written by Ok, so Cancel has nothing to
            // undo there.
            _traceWindow.TraceDisplayEnabler.CopySettingsFrom(_savedTraceWinEnabler);

            // restore the units and digits
            _traceWindow.TimeUnitSelect  = _savedTimeUnitsSelect;
            _traceWindow.LeadingDigits   = _savedLeadingDigits;
            _traceWindow.TrailingDigits  = _savedTrailingDigits;
            _traceWindow.DisplayLogNum   = _savedDisplayLogNum;
            _traceWindow.DisplayChan     = _savedDisplayChan;
            _traceWindow.DisplayClass    = _savedDisplayClass;
            _traceWindow.DisplayThread   = _savedDisplayThread;
            _traceWindow.DisplayCodeAddr = _savedDisplayCodeAddr;
            _traceWindow.DisplayRdWrAddr = _savedDisplayRdWrAddr;
            _traceWindow.DisplaySrlSgl   = _savedDisplaySrlSgl;
            _traceWindow.DisplayDisAsm   = _savedDisplayDisAsm;

            // The refresh comes after every setting is restored, so the window redraws once with
            // the original values.
            _traceWindow.RefreshEnablementAndScrollToView(_originalView);
        }

        void HelpBtn_Click(object sender, EventArgs e) {
            // Opens the help topic for this dialog.
            MainForm.Form.OpenHelp2(sender, "Trace_Options_Dialog_Box", "");
        }

        /// <summary>
        /// Implemented only for right-clicking, since the 'current' node is normally
        /// defined by the green dotted line around a node (that goes away when focus completely
        /// leaves) and not necessarily the one that is right clicked.
        /// For LEFT clicks, the focus is not lost, so the node is 'current', and things
        /// work correctly.
        /// NOTE: It would be simpler if right clicks did not loose focus on the treeview, but 
        /// alas, that is not how TreeView works.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TraceTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            // The node under the pointer is looked up from the event's coordinates and then made
            // the selection.
            if (e.Button == MouseButtons.Right) {
                System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
                TraceTreeNode node = traceTreeView.GetNodeAt(pt) as TraceTreeNode;
                if (node != null) {
                    // The buttons are set from the node before selecting it, so the AfterSelect
                    // that follows applies the node's own state back to it rather than the
                    // previously shown state.
                    SetRadioButtonsPerNode(node);
                    traceTreeView.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Shared by all column checkboxes and disAsmBtn; it rereads every control instead of the
        /// sender, so one handler keeps all the window flags in step. sourceBtn needs no handler,
        /// since checking it unchecks disAsmBtn, which fires this.
        /// </summary>
        void DisplayLogNumCheckbox_CheckedChanged(object sender, EventArgs e) {
            if (_inInit) {
                return;
            }
            _traceWindow.DisplayLogNum   = displayLogNumCheckbox.Checked   ? DisplayLogNum.Yes : DisplayLogNum.No;
            _traceWindow.DisplayChan     = displayChanNameCheckBox.Checked ? DisplayChan.Yes : DisplayChan.No;
            _traceWindow.DisplayClass    = displayClassNameCheckBox.Checked? DisplayClass.Yes : DisplayClass.No;
            _traceWindow.DisplayThread   = displayThreadNameCheckBox.Checked ? DisplayThread.Yes : DisplayThread.No;
            _traceWindow.DisplayCodeAddr = displayCodeAddrCheckBox.Checked ? DisplayCodeAddr.Yes : DisplayCodeAddr.No;
            _traceWindow.DisplaySrlSgl   = displaySrlSglCheckBox.Checked ? DisplaySrlSgl.Yes : DisplaySrlSgl.No;
            _traceWindow.DisplayRdWrAddr = displayRdWrAddrCheckBox.Checked ? DisplayRdWrAddr.Yes : DisplayRdWrAddr.No;
            _traceWindow.DisplayDisAsm   = disAsmBtn.Checked ? DisplayDisAsm.Yes : DisplayDisAsm.No;
            _traceWindow.ResetPadding();
            _traceWindow.RefreshEnablementAndScrollToView(_originalView);
        }

        void TimeUS_CheckedChanged(object sender, EventArgs e) {
            if (_inInit) {
                return;
            }
            RadioButton radio = (sender as RadioButton);
            // Changing units fires CheckedChanged twice, for the button being cleared and for the
            // one being set; only the checked sender acts, so the window refreshes once.
            if (radio != null && radio.Checked) {
                // If no button is checked, TimeUnitsInvalid is passed on.
                TimeUnits units = (msBtn.Checked) ? TimeUnits.TimeUnitsMs :
                                        (usBtn.Checked) ? TimeUnits.TimeUnitsUs :
                                        (nsBtn.Checked) ? TimeUnits.TimeUnitsNs :
                                        (psBtn.Checked) ? TimeUnits.TimeUnitsPs :
                                                TimeUnits.TimeUnitsInvalid;
                // The new unit takes effect at once; Cancel restores _savedTimeUnitsSelect.
                _traceWindow.TimeUnitSelect = units;
                _traceWindow.RefreshEnablementAndScrollToView(_originalView);
            }
        }

        void LeadingDigitsTextBox_TextChanged(object sender, EventArgs e) {
            if (_inInit) {
                return;
            }
            // The digit count comes from AshUtil using the sender's text, and the window is
            // refreshed on every text change.
            _traceWindow.LeadingDigits = AshUtil.TimeLeadingDigits_TextChanged(sender);
            _traceWindow.RefreshEnablementAndScrollToView(_originalView);
        }

        void TrailingDigitsTextBox_TextChanged(object sender, EventArgs e) {
            if (_inInit) {
                return;
            }
            // Same pattern as the leading digits; Cancel restores _savedTrailingDigits.
            _traceWindow.TrailingDigits = AshUtil.TimeTrailingDigits_TextChanged(sender);
            _traceWindow.RefreshEnablementAndScrollToView(_originalView);
        }

        /// <summary>
        /// Flattens the tree structure
        /// </summary>
        /// <returns></returns>
        List<TraceTreeNode> GetTreeNodesList() {
            // Pre-order over at most three levels: each root node, then each child followed by
            // that child's children. Multi-target trees use all three levels (target, type or
            // channel parent, channel), single-target trees use two, and a deeper node would be
            // left out.
            List<TraceTreeNode> list = new List<TraceTreeNode>();

            foreach (TraceTreeNode node in traceTreeView.Nodes) {
                list.Add(node);
                foreach (TraceTreeNode node1 in node.Nodes) {
                    list.Add(node1);
                    foreach (TraceTreeNode node2 in node1.Nodes) {
                        list.Add(node2);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components holds the tooltip and image list created with it in InitializeComponent;
            // it is disposed only when disposing is true.
            if (disposing && components != null) {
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceWinDlg));
            this.cancelBtn = new System.Windows.Forms.Button();
            this.helpBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.displayBtn = new System.Windows.Forms.RadioButton();
            this.hideBtn = new System.Windows.Forms.RadioButton();
            this.dontStoreBtn = new System.Windows.Forms.RadioButton();
            this.psBtn = new System.Windows.Forms.RadioButton();
            this.nsBtn = new System.Windows.Forms.RadioButton();
            this.usBtn = new System.Windows.Forms.RadioButton();
            this.msBtn = new System.Windows.Forms.RadioButton();
            this.displayLogNumCheckbox = new System.Windows.Forms.CheckBox();
            this.displayChanNameCheckBox = new System.Windows.Forms.CheckBox();
            this.displayClassNameCheckBox = new System.Windows.Forms.CheckBox();
            this.disAsmBtn = new System.Windows.Forms.RadioButton();
            this.sourceBtn = new System.Windows.Forms.RadioButton();
            this.displayRdWrAddrCheckBox = new System.Windows.Forms.CheckBox();
            this.displayThreadNameCheckBox = new System.Windows.Forms.CheckBox();
            this.displayCodeAddrCheckBox = new System.Windows.Forms.CheckBox();
            this.displaySrlSglCheckBox = new System.Windows.Forms.CheckBox();
            this.traceTreeView = new System.Windows.Forms.TreeView();
            this.TraceImageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.explanationTextBox = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TrailingDigitsTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LeadingDigitsTextBox = new System.Windows.Forms.TextBox();
            this.displayOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.displayOptionsGroupBox.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(214, 588);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(98, 23);
            this.cancelBtn.TabIndex = 42;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // helpBtn
            // 
            this.helpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.helpBtn.Location = new System.Drawing.Point(356, 588);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(98, 23);
            this.helpBtn.TabIndex = 41;
            this.helpBtn.Text = "&Help";
            this.helpBtn.UseVisualStyleBackColor = true;
            this.helpBtn.Click += new System.EventHandler(this.HelpBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(72, 588);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(98, 23);
            this.okBtn.TabIndex = 40;
            this.okBtn.Text = "&Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // displayBtn
            // 
            this.displayBtn.AutoSize = true;
            this.displayBtn.Checked = true;
            this.displayBtn.Location = new System.Drawing.Point(16, 19);
            this.displayBtn.Name = "displayBtn";
            this.displayBtn.Size = new System.Drawing.Size(59, 17);
            this.displayBtn.TabIndex = 0;
            this.displayBtn.TabStop = true;
            this.displayBtn.Text = "Display";
            this.toolTip1.SetToolTip(this.displayBtn, "Display in the trace window");
            this.displayBtn.UseVisualStyleBackColor = true;
            this.displayBtn.Click += new System.EventHandler(this.SaveAndDisplayBtnClick);
            // 
            // hideBtn
            // 
            this.hideBtn.AutoSize = true;
            this.hideBtn.Location = new System.Drawing.Point(106, 19);
            this.hideBtn.Name = "hideBtn";
            this.hideBtn.Size = new System.Drawing.Size(134, 17);
            this.hideBtn.TabIndex = 1;
            this.hideBtn.Text = "Store But Don\'t Display";
            this.toolTip1.SetToolTip(this.hideBtn, "Stores into the trace buffer making it available for future viewing");
            this.hideBtn.UseVisualStyleBackColor = true;
            this.hideBtn.Click += new System.EventHandler(this.SaveAndDisplayBtnClick);
            // 
            // dontStoreBtn
            // 
            this.dontStoreBtn.AutoSize = true;
            this.dontStoreBtn.Location = new System.Drawing.Point(277, 19);
            this.dontStoreBtn.Name = "dontStoreBtn";
            this.dontStoreBtn.Size = new System.Drawing.Size(78, 17);
            this.dontStoreBtn.TabIndex = 2;
            this.dontStoreBtn.Text = "Don\'t Store";
            this.toolTip1.SetToolTip(this.dontStoreBtn, "By not storing, more room is left in the trace buffer for other trace data types");
            this.dontStoreBtn.UseVisualStyleBackColor = true;
            this.dontStoreBtn.Click += new System.EventHandler(this.SaveAndDisplayBtnClick);
            // 
            // psBtn
            // 
            this.psBtn.AutoSize = true;
            this.psBtn.Location = new System.Drawing.Point(6, 88);
            this.psBtn.Name = "psBtn";
            this.psBtn.Size = new System.Drawing.Size(100, 17);
            this.psBtn.TabIndex = 2;
            this.psBtn.TabStop = true;
            this.psBtn.Text = "Picoseonds (ps)";
            this.toolTip1.SetToolTip(this.psBtn, "Sets the timebase units to picoseconds");
            this.psBtn.UseVisualStyleBackColor = true;
            this.psBtn.CheckedChanged += new System.EventHandler(this.TimeUS_CheckedChanged);
            // 
            // nsBtn
            // 
            this.nsBtn.AutoSize = true;
            this.nsBtn.Location = new System.Drawing.Point(6, 65);
            this.nsBtn.Name = "nsBtn";
            this.nsBtn.Size = new System.Drawing.Size(111, 17);
            this.nsBtn.TabIndex = 1;
            this.nsBtn.TabStop = true;
            this.nsBtn.Text = "Nanoseconds (ns)";
            this.toolTip1.SetToolTip(this.nsBtn, "Sets the timebase units to nanoseconds");
            this.nsBtn.UseVisualStyleBackColor = true;
            this.nsBtn.CheckedChanged += new System.EventHandler(this.TimeUS_CheckedChanged);
            // 
            // usBtn
            // 
            this.usBtn.AutoSize = true;
            this.usBtn.Location = new System.Drawing.Point(6, 42);
            this.usBtn.Name = "usBtn";
            this.usBtn.Size = new System.Drawing.Size(111, 17);
            this.usBtn.TabIndex = 0;
            this.usBtn.TabStop = true;
            this.usBtn.Text = "Microseconds (us)";
            this.toolTip1.SetToolTip(this.usBtn, "Sets the timebase units to microseconds");
            this.usBtn.UseVisualStyleBackColor = true;
            this.usBtn.CheckedChanged += new System.EventHandler(this.TimeUS_CheckedChanged);
            // 
            // msBtn
            // 
            this.msBtn.AutoSize = true;
            this.msBtn.Location = new System.Drawing.Point(6, 19);
            this.msBtn.Name = "msBtn";
            this.msBtn.Size = new System.Drawing.Size(104, 17);
            this.msBtn.TabIndex = 47;
            this.msBtn.TabStop = true;
            this.msBtn.Text = "Milliseconds (ms)";
            this.toolTip1.SetToolTip(this.msBtn, "Sets the timebase units to milliseconds");
            this.msBtn.UseVisualStyleBackColor = true;
            this.msBtn.CheckedChanged += new System.EventHandler(this.TimeUS_CheckedChanged);
            // 
            // displayLogNumCheckbox
            // 
            this.displayLogNumCheckbox.AutoSize = true;
            this.displayLogNumCheckbox.Location = new System.Drawing.Point(7, 19);
            this.displayLogNumCheckbox.Name = "displayLogNumCheckbox";
            this.displayLogNumCheckbox.Size = new System.Drawing.Size(73, 17);
            this.displayLogNumCheckbox.TabIndex = 45;
            this.displayLogNumCheckbox.Text = "Log Index";
            this.toolTip1.SetToolTip(this.displayLogNumCheckbox, "Enables/Disables display of the unique log index that is assigned to every trace" +
                    " log");
            this.displayLogNumCheckbox.UseVisualStyleBackColor = true;
            this.displayLogNumCheckbox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // displayChanNameCheckBox
            // 
            this.displayChanNameCheckBox.AutoSize = true;
            this.displayChanNameCheckBox.Location = new System.Drawing.Point(7, 42);
            this.displayChanNameCheckBox.Name = "displayChanNameCheckBox";
            this.displayChanNameCheckBox.Size = new System.Drawing.Size(96, 17);
            this.displayChanNameCheckBox.TabIndex = 47;
            this.displayChanNameCheckBox.Text = "Channel Name";
            this.toolTip1.SetToolTip(this.displayChanNameCheckBox, "Specifies if channel name is displayed in a column (eTPU Only)");
            this.displayChanNameCheckBox.UseVisualStyleBackColor = true;
            this.displayChanNameCheckBox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // displayClassNameCheckBox
            // 
            this.displayClassNameCheckBox.AutoSize = true;
            this.displayClassNameCheckBox.Location = new System.Drawing.Point(7, 65);
            this.displayClassNameCheckBox.Name = "displayClassNameCheckBox";
            this.displayClassNameCheckBox.Size = new System.Drawing.Size(128, 17);
            this.displayClassNameCheckBox.TabIndex = 48;
            this.displayClassNameCheckBox.Text = "Class/Function Name";
            this.toolTip1.SetToolTip(this.displayClassNameCheckBox, "Specifies if the Class or Function name should be displayed in a column (eTPU Onl" +
                    "y)");
            this.displayClassNameCheckBox.UseVisualStyleBackColor = true;
            this.displayClassNameCheckBox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // disAsmBtn
            // 
            this.disAsmBtn.AutoSize = true;
            this.disAsmBtn.Location = new System.Drawing.Point(17, 19);
            this.disAsmBtn.Name = "disAsmBtn";
            this.disAsmBtn.Size = new System.Drawing.Size(86, 17);
            this.disAsmBtn.TabIndex = 0;
            this.disAsmBtn.TabStop = true;
            this.disAsmBtn.Text = "Dis-assembly";
            this.toolTip1.SetToolTip(this.disAsmBtn, "When displaying an opcode, display its dis-assembly");
            this.disAsmBtn.UseVisualStyleBackColor = true;
            this.disAsmBtn.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // sourceBtn
            // 
            this.sourceBtn.AutoSize = true;
            this.sourceBtn.Location = new System.Drawing.Point(17, 41);
            this.sourceBtn.Name = "sourceBtn";
            this.sourceBtn.Size = new System.Drawing.Size(59, 17);
            this.sourceBtn.TabIndex = 1;
            this.sourceBtn.TabStop = true;
            this.sourceBtn.Text = "Source";
            this.toolTip1.SetToolTip(this.sourceBtn, "When displaying an opcode, display its source code");
            this.sourceBtn.UseVisualStyleBackColor = true;
            // 
            // displayRdWrAddrCheckBox
            // 
            this.displayRdWrAddrCheckBox.AutoSize = true;
            this.displayRdWrAddrCheckBox.Location = new System.Drawing.Point(6, 134);
            this.displayRdWrAddrCheckBox.Name = "displayRdWrAddrCheckBox";
            this.displayRdWrAddrCheckBox.Size = new System.Drawing.Size(123, 17);
            this.displayRdWrAddrCheckBox.TabIndex = 49;
            this.displayRdWrAddrCheckBox.Text = "Read/Write Address";
            this.toolTip1.SetToolTip(this.displayRdWrAddrCheckBox, "Specifies if the address will be displayed for data reads and writes");
            this.displayRdWrAddrCheckBox.UseVisualStyleBackColor = true;
            this.displayRdWrAddrCheckBox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // displayThreadNameCheckBox
            // 
            this.displayThreadNameCheckBox.AutoSize = true;
            this.displayThreadNameCheckBox.Location = new System.Drawing.Point(6, 88);
            this.displayThreadNameCheckBox.Name = "displayThreadNameCheckBox";
            this.displayThreadNameCheckBox.Size = new System.Drawing.Size(122, 17);
            this.displayThreadNameCheckBox.TabIndex = 50;
            this.displayThreadNameCheckBox.Text = "Thread/Label Name";
            this.toolTip1.SetToolTip(this.displayThreadNameCheckBox, "Specifies if thread or label name is displayed in a column (eTPU Only)");
            this.displayThreadNameCheckBox.UseVisualStyleBackColor = true;
            this.displayThreadNameCheckBox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // displayCodeAddrCheckBox
            // 
            this.displayCodeAddrCheckBox.AutoSize = true;
            this.displayCodeAddrCheckBox.Location = new System.Drawing.Point(6, 111);
            this.displayCodeAddrCheckBox.Name = "displayCodeAddrCheckBox";
            this.displayCodeAddrCheckBox.Size = new System.Drawing.Size(92, 17);
            this.displayCodeAddrCheckBox.TabIndex = 51;
            this.displayCodeAddrCheckBox.Text = "Code Address";
            this.toolTip1.SetToolTip(this.displayCodeAddrCheckBox, "Specifies if the code address will be displayed");
            this.displayCodeAddrCheckBox.UseVisualStyleBackColor = true;
            this.displayCodeAddrCheckBox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // displaySrlSglCheckBox
            // 
            this.displaySrlSglCheckBox.AutoSize = true;
            this.displaySrlSglCheckBox.Location = new System.Drawing.Point(6, 159);
            this.displaySrlSglCheckBox.Name = "displaySrlSglCheckBox";
            this.displaySrlSglCheckBox.Size = new System.Drawing.Size(132, 17);
            this.displaySrlSglCheckBox.TabIndex = 51;
            this.displaySrlSglCheckBox.Text = "SRL/SGL (eTPU-only)";
            this.toolTip1.SetToolTip(this.displaySrlSglCheckBox, "Specifies if the eTPU\'s Service Request Latch (SRL) and Service Grant Latch (SGL" +
                    ") will be displayed");
            this.displaySrlSglCheckBox.UseVisualStyleBackColor = true;
            this.displaySrlSglCheckBox.CheckedChanged += new System.EventHandler(this.DisplayLogNumCheckbox_CheckedChanged);
            // 
            // traceTreeView
            // 
            this.traceTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.traceTreeView.ImageIndex = 0;
            this.traceTreeView.ImageList = this.TraceImageList;
            this.traceTreeView.Location = new System.Drawing.Point(6, 43);
            this.traceTreeView.Name = "traceTreeView";
            this.traceTreeView.SelectedImageIndex = 0;
            this.traceTreeView.ShowNodeToolTips = true;
            this.traceTreeView.Size = new System.Drawing.Size(428, 418);
            this.traceTreeView.TabIndex = 43;
            this.traceTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TraceTreeView_AfterSelect);
            this.traceTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TraceTreeView_NodeMouseClick);
            this.traceTreeView.DoubleClick += new System.EventHandler(this.TraceTreeView_DoubleClick);
            // 
            // TraceImageList
            // 
            this.TraceImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TraceImageList.ImageStream")));
            this.TraceImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TraceImageList.Images.SetKeyName(0, "ProjImageTargetETpu.png");
            this.TraceImageList.Images.SetKeyName(1, "ProjImageTargetSim32.png");
            this.TraceImageList.Images.SetKeyName(2, "ProjImageTargetMc33816.png");
            this.TraceImageList.Images.SetKeyName(3, "ThreadThread.png");
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dontStoreBtn);
            this.groupBox1.Controls.Add(this.traceTreeView);
            this.groupBox1.Controls.Add(this.hideBtn);
            this.groupBox1.Controls.Add(this.displayBtn);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(443, 466);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Save and Display";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 494);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 46;
            this.label1.Text = "Notes:";
            // 
            // explanationTextBox
            // 
            this.explanationTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.explanationTextBox.Location = new System.Drawing.Point(12, 509);
            this.explanationTextBox.Multiline = true;
            this.explanationTextBox.Name = "explanationTextBox";
            this.explanationTextBox.Size = new System.Drawing.Size(672, 61);
            this.explanationTextBox.TabIndex = 45;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.msBtn);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.TrailingDigitsTextBox);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.LeadingDigitsTextBox);
            this.groupBox4.Controls.Add(this.psBtn);
            this.groupBox4.Controls.Add(this.nsBtn);
            this.groupBox4.Controls.Add(this.usBtn);
            this.groupBox4.Location = new System.Drawing.Point(468, 12);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(216, 168);
            this.groupBox4.TabIndex = 46;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Display of Time";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 140);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(144, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Trailing Digits in Time Display";
            // 
            // TrailingDigitsTextBox
            // 
            this.TrailingDigitsTextBox.Location = new System.Drawing.Point(6, 137);
            this.TrailingDigitsTextBox.Name = "TrailingDigitsTextBox";
            this.TrailingDigitsTextBox.Size = new System.Drawing.Size(39, 20);
            this.TrailingDigitsTextBox.TabIndex = 5;
            this.TrailingDigitsTextBox.Text = "1";
            this.TrailingDigitsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.TrailingDigitsTextBox.TextChanged += new System.EventHandler(this.TrailingDigitsTextBox_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(51, 114);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(148, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Leading Digits in Time Display";
            // 
            // LeadingDigitsTextBox
            // 
            this.LeadingDigitsTextBox.Location = new System.Drawing.Point(6, 111);
            this.LeadingDigitsTextBox.Name = "LeadingDigitsTextBox";
            this.LeadingDigitsTextBox.Size = new System.Drawing.Size(39, 20);
            this.LeadingDigitsTextBox.TabIndex = 3;
            this.LeadingDigitsTextBox.Text = "6";
            this.LeadingDigitsTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.LeadingDigitsTextBox.TextChanged += new System.EventHandler(this.LeadingDigitsTextBox_TextChanged);
            // 
            // displayOptionsGroupBox
            // 
            this.displayOptionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.displayOptionsGroupBox.Controls.Add(this.displayCodeAddrCheckBox);
            this.displayOptionsGroupBox.Controls.Add(this.displaySrlSglCheckBox);
            this.displayOptionsGroupBox.Controls.Add(this.displayThreadNameCheckBox);
            this.displayOptionsGroupBox.Controls.Add(this.displayRdWrAddrCheckBox);
            this.displayOptionsGroupBox.Controls.Add(this.displayLogNumCheckbox);
            this.displayOptionsGroupBox.Controls.Add(this.displayClassNameCheckBox);
            this.displayOptionsGroupBox.Controls.Add(this.displayChanNameCheckBox);
            this.displayOptionsGroupBox.Location = new System.Drawing.Point(468, 290);
            this.displayOptionsGroupBox.Name = "displayOptionsGroupBox";
            this.displayOptionsGroupBox.Size = new System.Drawing.Size(216, 188);
            this.displayOptionsGroupBox.TabIndex = 49;
            this.displayOptionsGroupBox.TabStop = false;
            this.displayOptionsGroupBox.Text = "Display Options";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.sourceBtn);
            this.groupBox3.Controls.Add(this.disAsmBtn);
            this.groupBox3.Location = new System.Drawing.Point(468, 198);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(216, 64);
            this.groupBox3.TabIndex = 50;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Opcode Display";
            // 
            // TraceWinDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(696, 623);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.explanationTextBox);
            this.Controls.Add(this.displayOptionsGroupBox);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.helpBtn);
            this.Controls.Add(this.okBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TraceWinDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Trace Window and Buffer Options";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.displayOptionsGroupBox.ResumeLayout(false);
            this.displayOptionsGroupBox.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}

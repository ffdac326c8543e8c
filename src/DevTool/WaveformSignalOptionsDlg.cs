/*
 * Builds a tree of every signal the waveform window can show for each project target, lets the
 * user pick one for a single waveform button, and edits that button live while the dialog is open.
 * The constructor snapshots the window's waveform states and fills the tree through
 * LoadOneTargetOrGlobal and GetScopeInfo. It then selects the node that matches the button. Each
 * selection change, checkbox, range box or name edit writes straight to _scopeWaveform, so Cancel
 * must hand the snapshot back. Name clashes are checked before the selection moves and before OK
 * closes the dialog. On OK, customised nodes that no visible button shows are passed to the window
 * by SaveUnusedNames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevTool.Properties;

namespace DevTool
{
    internal partial class WaveformSignalOptionsDlg : TopDialog
    {
        /// <summary>
        /// Line separator used to build the multi-line order error in the constructor.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Scroll bar selectors for the native scroll position calls; the tree's vertical position
        /// is saved and restored with SB_VERT.
        /// </summary>
        private const int SB_HORZ = 0;
        private const int SB_VERT = 1;
        /// <summary>
        /// Text of the group node that holds variables. It names that group in
        /// LoadOneTargetOrGlobal and is also how IsSymbolNode recognises it, so both uses change
        /// together.
        /// </summary>
        private const string SYMBOL_PARENT_STR = "Variables";
        /// <summary>
        /// Min/max value meaning no range was found or parsed; GetScopeInfo, GetMinMaxFromDialog
        /// and the off node start from it.
        /// </summary>
        private const float  INVALID_MAX_MIN  = -1.0f;
        /// <summary>
        /// Marker for an eTPU channel-state mask that was never set; nodes that are not eTPU I/O
        /// pins carry it instead of a real mask.
        /// </summary>
        private const uint   UNINITIALIZED_UINT32 = 0xBAD1BAD1;
        private MainForm          _form;
        /// <summary>
        /// Window that owns the waveform buttons. It supplies the waveform list, auto-range values,
        /// thread-group masks and the window-level clash check, and is repainted after each live
        /// change.
        /// </summary>
        private WaveformWindow    _logicAnalyzerWindow;
        /// <summary>
        /// The one waveform button this dialog edits; changes are written to it as they happen, not
        /// on OK.
        /// </summary>
        private WaveformWindowButton   _scopeWaveform;
        /// <summary>
        /// Snapshot of the window's used and unused waveform states, taken before any edit;
        /// ExplicitCancel_Click hands it back to undo the live changes.
        /// </summary>
        private List<WaveformWindowButton>   _originalWaveforms;
        private List<WaveformWindowButton>   _originalUnusedWaveforms;
        /// <summary>
        /// Last node handled by TreeView1_AfterSelect, so a repeated event for the same node does
        /// not write the button again.
        /// </summary>
        private TreeNode   _lastSelectedTreeNode  = null;
        /// <summary>
        /// Node that turns the waveform off. It is the fallback selection and the node that Turn
        /// Off and Delete select.
        /// </summary>
        private WaveformTreeNode _offNode;
        private const int   MAX_TARGET_CNT = 10;
        /// <summary>
        /// While true, WriteValuesToScope does nothing. It starts true so that controls filled
        /// during construction do not write, and TreeView1_AfterSelect sets it while it loads the
        /// checkboxes.
        /// </summary>
        public bool _isDisableWriteValuesToScope = true;
        /// <summary>
        /// Set by SetWaveformName to the selected node when that node is an eTPU thread-group node,
        /// and to null otherwise.
        /// </summary>
        private WaveformTreeNode _lastThreadGroupNode = null; // for the configure thread group button
        /// <summary>
        /// These statics outlive each dialog instance: the tree expansion state, the scroll
        /// position, whether a dialog has opened yet, and one shared location-and-size record.
        /// </summary>
        private static TreeNodePersistance _treeNodePersistance = new TreeNodePersistance();
        private static int            _treeNodeScrollPosition = -1;
        /// <summary>
        /// Stays true until the first dialog finishes its constructor; while it is true, every
        /// target header is expanded.
        /// </summary>
        private static bool           _isFirstOpening         = true;
        private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

        public static int _bkpnt = 0;

        #region WaveformTreeNode
        /// <summary>
        /// Pairs an image enum value with its bitmap; the table below is indexed by that enum's
        /// integer value.
        /// </summary>
        private class WaveformTreeNodeInfo
        {
            public WaveformTreeNodeImage TreeNodeType   { get; }
            
            public Bitmap                TreeNodeBitmap { get; }

            public WaveformTreeNodeInfo(WaveformTreeNodeImage treeNodeType, Bitmap treeNodeBitmap)
            {
                TreeNodeType   = treeNodeType;
                TreeNodeBitmap = treeNodeBitmap;
            }
        }

        /// <summary>
        /// Row i must hold the enum value whose integer is i. The constructor indexes this table by
        /// enum value and loads the bitmaps into the image list in row order, so a new enum value
        /// needs a row at exactly its position.
        /// </summary>
        private static WaveformTreeNodeInfo[] _treeNodeImageLookup =
        {
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.TargetETpu    , Resources.ProjImageTargetETpu),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.TargetCpu32   , Resources.ProjImageTargetSim32),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.TargetMc33816 , Resources.ProjImageTargetMc33816),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.TargetGtm     , Resources.ProjImageTargetGtm),

            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Mc33816Device , Resources.WaveformImageDevice),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.eTpuMotor     , Resources.WaveformImageMotor),

            new WaveformTreeNodeInfo(WaveformTreeNodeImage.OFF           , Resources.WaveformImageOff),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.InpuPins      , Resources.WaveformImageInputPin),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.OutputPins    , Resources.WaveformImageOutputPin),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Angle         , Resources.GotoAngle),

            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Analog        , Resources.WaveformImageAnalog),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Voltage       , Resources.WaveformImageVoltage),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Current       , Resources.WaveformImageCurrent),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Dac           , Resources.WaveformImageDAC),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Digital       , Resources.WaveformImageDigital),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Flags         , Resources.WaveformImageFlag),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.GateDrivers   , Resources.WaveformImageMosfetDriver),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.stateMachine  , Resources.WaveformImageStateMachine),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.CoreTerminalCounter, Resources.WaveformImageCounter), // aka EOC
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.CoreControl   , Resources.WaveformImageControl),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.StartPins     , Resources.WaveformImageStart),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.DcDcConverter , Resources.WaveformImageDcDc),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Injector      , Resources.WaveformImageInjector),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.HBridge       , Resources.WaveformImageHBridge),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Watch         , Resources.WaveformImageWatch),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.ThreadActivity, Resources.WaveformImageThread),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.VectorNodes   , Resources.WaveformImageVector),
            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Garvevan           , Resources.WaveformImageGARVEVAN),

            new WaveformTreeNodeInfo(WaveformTreeNodeImage.Invalid       , Resources.TargetImageInvalid),
        };
        #endregion

        //
        // Big decision (04/2015): The vector file allows runtime aliasing of signals separate from the
        //  signal name used with APIs and interface to the dll. The problem was that DevTool didn't
        //  respect this alias name in testlist files, script files, tooltips, etc. everywhere it was used
        //  for signal names. But if DevTool did respect runtime aliased names then signals referenced
        //  by their default name in script files, static variables, screen buttons, etc. wouldn't work.
        //  The decision was that none of this would support alias names and users would be forbidden from
        //  using runtime aliases.
        // However, subsequently, the decision was made to host the eTPU disassembler on DevTool and, unlike
        //  GasketUI, since DevTool was the host (and could override the hard coded pin names), we have to
        //  allow users to assign aliases directly in DevTool. In order to minimize impact to signal usage
        //  in screen button, static variable traces, script files, etc, there was absolutely no support for
        //  specifying the bit portion of the eTPU channel (ex: engine_position.3  or  eTPU_A3.2).
        // Now we need required aliases of the eTPU channel numbers...ex: "MRL.0", "TDL.30" and "PWMC.27"
        public WaveformSignalOptionsDlg(MainForm form, WaveformWindow law, WaveformWindowButton sc)
        {
            InitializeComponent();
            // Taken first, before anything writes to the button, so Cancel can restore the window
            // exactly as it was.
            law.GetOriginalWaveformStates(out _originalWaveforms, out _originalUnusedWaveforms);

            _form                = form;
            _logicAnalyzerWindow = law;
            _scopeWaveform       = sc;

            // Lets the Delete key remove a variable while the tree has focus.
            signalTreeView.PreviewKeyDown += (this.TreeView1_PreviewKeyDown);

            SetInitialLocation();

            // Checks the table against the enum: for each enum value, the row at that index must
            // carry the same value. If the Voltage and Current rows were swapped, the check at
            // Voltage's index finds Current and reports it. The row number in the report is
            // 1-based because the counter is already incremented. An enum value past the end of
            // the table throws instead.
            int expectedWaveformTreeNodeInfoIndex = 0;
            foreach (WaveformTreeNodeImage waveformTreeNodeImage in Enum.GetValues(typeof(WaveformTreeNodeImage)))
            {
                var waveFormTreeNode = _treeNodeImageLookup[(int)waveformTreeNodeImage];
                if (expectedWaveformTreeNodeInfoIndex++ != (int)waveFormTreeNode.TreeNodeType)
                {
                    Gasket.Error("WaveformSignalOptionsDlg" +NL+
                          "Out of order: " +NL+
                          "   Expected: " + waveformTreeNodeImage.ToString() +NL+
                          "   Found:     " + waveFormTreeNode.TreeNodeType.ToString() +NL+
                          "   Row " + expectedWaveformTreeNodeInfoIndex.ToString() +NL );
                }
            }

            // Rebuilds the image list in table order, so an image's index in the list equals its
            // enum's integer value.
            WaveformImageList.Images.Clear();
            foreach (var waveformTreeNodeInfo in _treeNodeImageLookup)
            {
                WaveformImageList.Images.Add(waveformTreeNodeInfo.TreeNodeBitmap);
            }

            // 29 is the row count of the table above; any change to the table needs the same
            // change here.
            if (WaveformImageList.Images.Count != 29)
            {
                Gasket.Bug("Missing or extra image in WaveformImageList");
            }

            // Both start at -1 and keep the first target of their type; only the MC33816 one is
            // used later, for the device-wide subtree.
            int firstCore3TargetIndex  = -1; // only pertains to multitarget
            int firstMc33816TargetIndex  = -1; // only pertains to multitarget
            foreach (int targetIndex in ProjectFile.GetTargetIntList())
            {
                GasketTargetType targetType = ProjectFile.GetTargetType(targetIndex);

                // we need a flag to detemine if we're on the first eTPU
                bool isFirstETpu = (targetType == GasketTargetType.GTT_SIM_ETPU) && (firstCore3TargetIndex < 0);
                // Updated only after isFirstETpu was computed, so only the first eTPU target gets
                // true, and with it the Vector Nodes group.
                if (firstCore3TargetIndex < 0 && targetType == GasketTargetType.GTT_SIM_ETPU)
                {
                    firstCore3TargetIndex = targetIndex;
                }
                if (firstMc33816TargetIndex < 0 && targetType == GasketTargetType.GTT_MC33816)
                {
                    firstMc33816TargetIndex = targetIndex;
                }
                // Each target adds its own header and subtree in a multi-target project; in a
                // single-target project its groups go straight to the root.
                LoadOneTargetOrGlobal(targetIndex, ParentTreeNodeType.Target, isFirstETpu, _scopeWaveform);
            }
            // A multi-target project with MC33816 cores gets one extra device-wide subtree. It is
            // filled from the first MC33816 target's data and inserted at the top of the tree.
            if (ProjectFile.IsMultiTargetOfType(GasketTargetType.GTT_MC33816))
            {
                LoadOneTargetOrGlobal(firstMc33816TargetIndex, ParentTreeNodeType.Mc33816Device, false, _scopeWaveform);
            }

            // The off node is always the last root node.
            _offNode = MakeOffNode();
            signalTreeView.Nodes.Add(_offNode);

            // Must be at the end
            _isFirstOpening = false;
            // Searches the whole tree for the node whose target, node number and waveform type
            // equal the button's.
            WaveformTreeNode selectedTn = SelectActiveNode(signalTreeView.Nodes, _scopeWaveform);
            // No match means the button's signal is not in the tree, and the off node is selected
            // in every such case. The user is told only when the button's target no longer exists
            // and the button was not already off.
            if (selectedTn == null)
            {
                if (ProjectFile.GetTargetIntList().Contains(_scopeWaveform.TargetIndex) == false && !_scopeWaveform.IsOff)
                {
                    MessageBox.Show("This waveform is being turned off because it is associated with an invalid target", "Invalid Target", MessageBoxButtons.OK);
                }
                selectedTn = _offNode;
            }
            // The right-hand panel for this first selection is filled by the direct calls that
            // follow.
            signalTreeView.SelectedNode = selectedTn;
            // Reading Handle forces the native tree control to exist, which the native scroll
            // position call below needs.
            _ = signalTreeView.Handle;
            SetWaveformName(selectedTn);

            ShowHideRepositionGroupBoxes();
            // Writing the range boxes raises MinMaxValueTextBox_Changed. When a node is selected,
            // that handler writes the shown range into the node and into the button's grid lines.
            SetMinMaxControls(selectedTn);

            // if the thing currently selected is an off node, don't select the text box.
            if (selectedTn != null && !selectedTn.IsOff)
            {
                ActiveControl = nameTextBox;
            }
            // -1 means no earlier dialog saved a position; otherwise the tree reopens scrolled to
            // where the last dialog closed.
            if (_treeNodeScrollPosition >= 0)
            {
                SafeNativeMethods.SetScrollPos(this.signalTreeView.Handle, SB_VERT, _treeNodeScrollPosition, true);
            }
            bool isWarned = false; // only warn the user one time                
            SetAllToolTips(this.signalTreeView.Nodes, ref isWarned);
            signalTreeView.ShowNodeToolTips = true;
            // Reapplies the tree expansion state that ExplicitCancel_Click or the closing handler
            // saved at the last close.
            _treeNodePersistance.Restore(this.signalTreeView);

            toolTip1.SetToolTip(this.removeVariableBtn, "Remove the variable from the waveform window" + Environment.NewLine + "Note that keeping the number of variables down will cause the simulation to run a bit faster" );
        }

        /// <summary>
        /// Builds the tree content for one target (ParentTreeNodeType.Target) or for the MC33816
        /// device as a whole. It first picks the collection to add to, then creates the group nodes
        /// that apply to this target type. Each group is filled with the digital nodes, analog
        /// signals and variables whose dialog group matches, and each node reads its current alias,
        /// range and options from the existing buttons. Only then are the groups attached, in
        /// creation order.
        /// </summary>
        private void LoadOneTargetOrGlobal(int targetIndex, ParentTreeNodeType parentTreeNodeType, bool isFirstETpu, WaveformWindowButton sc)
        {
            GasketTargetType targetType = ProjectFile.GetTargetType(targetIndex);
            string      targetName = ProjectFile.GetTargetNameFast(targetIndex);

            // Hidden waveforms are included, so the aliases and ranges stored on hidden buttons
            // still show on their nodes.
            List<WaveformWindowButton> scopeWaveforms = _logicAnalyzerWindow.GetWaveformNameList(IncludeHiddenWaveforms.Yes);
            // first place the selected waveforms 
            scopeWaveforms.Sort( (t1, t2) =>
            {
                // Selected waveforms sort first, so when several buttons show the same signal,
                // GetScopeInfo takes its settings from a selected one. List.Sort is not stable, so
                // the order among equal buttons can change.
                if (!t1.IsSelectedWaveform && t2.IsSelectedWaveform) return 1;
                if (t1.IsSelectedWaveform && !t2.IsSelectedWaveform) return -1;
                return 0;
            });

            // Groups are collected and filled first, and are attached to the tree only at the end.
            List<GroupTreeNode> groupTreeNodes = new List<GroupTreeNode>();
            // Defaults to the root; the two branches below redirect it into a header node for
            // multi-target projects.
            TreeNodeCollection dstTreeNodes = signalTreeView.Nodes;
            if (ProjectFile.IsMultiTarget() && parentTreeNodeType == ParentTreeNodeType.Mc33816Device)
            {
                // We're adding a header to the global nodes that refers to the MC33816 device as a whole (vs a single core)
                GroupTreeNode groupTreeNode = new GroupTreeNode("MC33816 Device", "MC33816 device wide signals", WaveformTreeNodeImage.Mc33816Device, DlgGroup.Invalid);
                // Always put MC33816 device stuff first for simpler (easier for human user) population, editing and retrieval
                dstTreeNodes.Insert(0, groupTreeNode);
                // From here on, groups go under the device header.
                dstTreeNodes = groupTreeNode.Nodes;
            }
            if (ProjectFile.IsMultiTarget() && parentTreeNodeType == ParentTreeNodeType.Target)
            {
                // An unsupported type reports a bug but still gets a header, drawn with the
                // Invalid image.
                WaveformTreeNodeImage targetImage = LookupTargetInfo.GetWaveformTreeNodeImage(targetType);
                if (targetImage == WaveformTreeNodeImage.Invalid)
                {
                    Gasket.Bug("Unsupported target type 'WaveformTreeNodeImage'");
                }

                GroupTreeNode targetTreeNode = new GroupTreeNode(targetName, "These are the viewable nodes in target '" + targetName + "'", targetImage, DlgGroup.Invalid);
                // Always put targets in same order
                dstTreeNodes.Add(targetTreeNode);
                // From here on, groups go under this target's header.
                dstTreeNodes = targetTreeNode.Nodes;
                // Target headers open expanded on the first opening and whenever the edited button
                // is off; otherwise they are left as built.
                if (_isFirstOpening || sc.IsOff)
                {
                    targetTreeNode.Expand();
                }
            }
            if (parentTreeNodeType == ParentTreeNodeType.Target)
            {
                // Add the variable "parent" node
                string varWindowListStr;
                // Only the wording of the Variables tooltip depends on the target type; an unknown
                // type leaves it empty and reports a bug.
                switch (targetType)
                {
                case GasketTargetType.GTT_SIM_ETPU:
                    varWindowListStr = "'Watch', 'Local Variable', 'Channel Frame',";
                    break;
                case GasketTargetType.GTT_GTM:
                    varWindowListStr = "'Watch', 'Local Variable'";
                    break;
                case GasketTargetType.GTT_SIM32:
                    varWindowListStr = "'Watch', 'Local variable',";
                    break;
                case GasketTargetType.GTT_MC33816:
                    varWindowListStr = "'Watch'";
                    break;
                default:
                    varWindowListStr = "";
                    break;
                }
                if (!AshUtil.IsValidStr(varWindowListStr))
                {
                    Gasket.Bug("Unsupported target type, 'varWindowListStr'");
                }

                // Every target gets a Variables group, and it is the first of that target's
                // groups.
                groupTreeNodes.Add(new GroupTreeNode(SYMBOL_PARENT_STR, "Variables that have been enabled from the " + varWindowListStr + " or 'script' window" + Environment.NewLine + "can be viewed as pseudo-analog signals.", WaveformTreeNodeImage.Watch, DlgGroup.Watch));
            }

            if (parentTreeNodeType == ParentTreeNodeType.Target && targetType == GasketTargetType.GTT_SIM_ETPU)
            {
                // eTPU targets list their pins, thread activity and angle-mode indicators.
                groupTreeNodes.Add(new GroupTreeNode("Input Pins"       , ""                                      , WaveformTreeNodeImage.InpuPins      , DlgGroup.eTpuInputPins     ));
                groupTreeNodes.Add(new GroupTreeNode("Output Pins"      , ""                                      , WaveformTreeNodeImage.OutputPins    , DlgGroup.eTpuOutputPins    ));
                groupTreeNodes.Add(new GroupTreeNode("Thread Activity"  , ""                                      , WaveformTreeNodeImage.ThreadActivity, DlgGroup.eTpuThreadActivity));
                groupTreeNodes.Add(new GroupTreeNode("Angle Mode Indicators"      , ""                              , WaveformTreeNodeImage.Angle         , DlgGroup.eTpuAngleMode     ));

                // Only the first eTPU target lists the signals assigned in the vector file.
                if (isFirstETpu)
                {
                    groupTreeNodes.Add(new GroupTreeNode("Vector Nodes", "The signals assigned in the vector file", WaveformTreeNodeImage.VectorNodes, DlgGroup.VectorNodes));
                }
            }
            if (parentTreeNodeType == ParentTreeNodeType.Target && targetType == GasketTargetType.GTT_MC33816)
            {
                string help = "Counter terminal count (EOC) indicators ... signal goes high when the terminal count is reached";
                // Per-core MC33816 groups, added for each MC33816 target.
                groupTreeNodes.Add(new GroupTreeNode("Control Indicators",     ""  , WaveformTreeNodeImage.CoreControl  , DlgGroup.Mc33816Control));
                groupTreeNodes.Add(new GroupTreeNode("Counter EOC's", help, WaveformTreeNodeImage.CoreTerminalCounter   , DlgGroup.Mc33816TerminalCounter));
            }
            // Device-wide MC33816 groups go under the device header in multi-target projects, or
            // directly into the only MC33816 target of a single-target project.
            if (  (parentTreeNodeType == ParentTreeNodeType.Mc33816Device)
                        ||  (parentTreeNodeType == ParentTreeNodeType.Target && (targetType == GasketTargetType.GTT_MC33816 && !ProjectFile.IsMultiTarget()))
               )
            {
                groupTreeNodes.Add(new GroupTreeNode("Start Pins",   "Start input pins",        WaveformTreeNodeImage.StartPins,     DlgGroup.Mc33816StartPins));
                groupTreeNodes.Add(new GroupTreeNode("Gate Drives", "Gate drivers for the power mosfets", WaveformTreeNodeImage.GateDrivers, DlgGroup.Mc33816GateDrivers));
                groupTreeNodes.Add(new GroupTreeNode("Current Sense",     ""                         , WaveformTreeNodeImage.Current,     DlgGroup.Mc33816CurrentSense));
                groupTreeNodes.Add(new GroupTreeNode("DAC's",  "Digital to Analog Converters (DAC)" , WaveformTreeNodeImage.Dac         ,     DlgGroup.Mc33816Dac));
                groupTreeNodes.Add(new GroupTreeNode("Flags",  ""                                   , WaveformTreeNodeImage.Flags       ,     DlgGroup.Mc33816Flags));
                groupTreeNodes.Add(new GroupTreeNode("Misc Pins",   ""                              , WaveformTreeNodeImage.InpuPins     ,     DlgGroup.Mc33816MiscPins));
                groupTreeNodes.Add(new GroupTreeNode("DC/DC Converter", ""                          , WaveformTreeNodeImage.DcDcConverter,     DlgGroup.Mc33816DcDcConverter));
                groupTreeNodes.Add(new GroupTreeNode("Injector", ""                                 , WaveformTreeNodeImage.Injector     ,     DlgGroup.Mc33816Injector));
                groupTreeNodes.Add(new GroupTreeNode("H-Bridge", ""                                 , WaveformTreeNodeImage.HBridge      ,     DlgGroup.Mc33816HBridge));
                groupTreeNodes.Add(new GroupTreeNode("HS/LS Load"       , ""                                  , WaveformTreeNodeImage.Current       , DlgGroup.Mc33816Load       ));
            }
            if (parentTreeNodeType == ParentTreeNodeType.Target && targetType == GasketTargetType.GTT_GTM)
            {
                // GTM targets list their input and output module pins and the sequencer activity.
                groupTreeNodes.Add(new GroupTreeNode("Timer Input Module (TIM) Pins"            , ""                                  , WaveformTreeNodeImage.InpuPins      , DlgGroup.GtmTim            ));
                groupTreeNodes.Add(new GroupTreeNode("ARU-connected Timer Output Module (ATOM) Pins"          , ""                                  , WaveformTreeNodeImage.OutputPins    , DlgGroup.GtmAtom           ));
                groupTreeNodes.Add(new GroupTreeNode("Multi Channel Sequencer (MCS) Activity"     , ""                                  , WaveformTreeNodeImage.ThreadActivity, DlgGroup.GtmMcsThreads     ));
            }
            if (parentTreeNodeType == ParentTreeNodeType.Target)
            {
                // GARVEVAN indicators exist for eTPU and GTM targets only.
                if (targetType == GasketTargetType.GTT_SIM_ETPU || targetType == GasketTargetType.GTT_GTM)
                {
                    string help = "Enhanced Behavior Verification (GARVEVAN) Indicators";
                    groupTreeNodes.Add(new GroupTreeNode("GARVEVAN Indicators"                    , help  , WaveformTreeNodeImage.Garvevan             , DlgGroup.Garvevan              ));
                }

            }
            if (parentTreeNodeType == ParentTreeNodeType.Motor)
            {
                // One motor group per instance 0 to 3. SetInstance makes each group accept only
                // analog signals of that instance in the fill loop below.
                for (int i = 0; i < 4; i++)
                {
                    var treeNode = new GroupTreeNode("Motor #" + i.ToString() , ""  , WaveformTreeNodeImage.eTpuMotor , DlgGroup.eTpuMotor);
                    treeNode.SetInstance(i);
                    groupTreeNodes.Add(treeNode);
                }
            }

            // The three data lists are read once per call and scanned for every group, so a signal
            // lands in each group whose dialog group it names.
            List<Gasket.DigitalNodeDataHolder> digitalNodeList = Gasket.GetDigitalNodeData(targetIndex);
            List<AnalogNodeData>          analogSignalDataList = AnalogDataStorageMgr.GetAnalogSignalData(targetIndex);
            List<Gasket.VariableDataHolder> variableList = Gasket.GetVariables(targetIndex);

            foreach (GroupTreeNode groupTreeNode in groupTreeNodes)
            {
                foreach (var digitalNodeData in digitalNodeList)
                {
                    if (groupTreeNode.DlgGroup != digitalNodeData.DlgGroup)
                        continue;
                    NODE_NUM nodeNum = digitalNodeData.NodeNum;
                    int instance = 0; // Digital Instance is always 0

                    // This can happen for example if user does this: vector.setNode(432, 'TCRA2.TCR   ');
                    bool isVectorOverride = (bool)digitalNodeData.IsVectorOverride;

                    // Search the node names until we find a name for this 'nodeNum'
                    string defaultName = digitalNodeData.Name;
                    // A vector-override entry carries the vector-file name; the built-in name
                    // comes from the entry for the same node that has no override.
                    if (isVectorOverride)
                    {
                        defaultName = GetNonVectorOverridenName(nodeNum, digitalNodeList);
                    }

                    // eTPU I/O pins start with all eight overlay bits set (0xff); every other node
                    // starts with the never-set marker. GetScopeInfo replaces the mask when a
                    // button already shows this node.
                    uint etpuChanStateMask = (targetType == GasketTargetType.GTT_SIM_ETPU && IsETpuInputOrOutputPin(GasketTargetType.GTT_SIM_ETPU, nodeNum, false) ? 0xff : UNINITIALIZED_UINT32);
                    // These are the defaults used when no button shows this node; GetScopeInfo
                    // overwrites them only on a match.
                    bool isSnapToETpuChanFlags         = false;
                    bool isShowGarvevanView = true;
                    bool isShowGridLines = true;
                    bool isShowHorizontalCursors = true;
                    // Digital nodes do not use the returned range; -1 is passed for both ends
                    // below.
                    PASSFAIL test = GetScopeInfo(scopeWaveforms, targetIndex, (int)nodeNum, defaultName, WAVEFORM_TYPE.Digital, out string scopeName, out bool isOverride, out float min, out float max, ref etpuChanStateMask, ref isSnapToETpuChanFlags, ref isShowGarvevanView, ref isShowGridLines, ref isShowHorizontalCursors);

                    // Check to see if this node is part of a vector override.  If it is, add both the non-
                    // vector-overridden and the vector-overridden versions
                    string vectorName = GetVectorName(nodeNum, digitalNodeList);
                    // vectorName is empty unless the vector file renamed this node.
                    var tn = new WaveformTreeNode(targetIndex, targetType, (int)nodeNum, instance, WAVEFORM_TYPE.Digital, defaultName, scopeName, vectorName, null, null, -1f, -1f, etpuChanStateMask, isSnapToETpuChanFlags, isShowGarvevanView, isShowGridLines, isShowHorizontalCursors);
                    groupTreeNode.Nodes.Add(tn);
                }
                foreach (var analogNodeData in analogSignalDataList)
                {
                    var analogNodeNum = analogNodeData.NodeNum;
                    if (groupTreeNode.DlgGroup != analogNodeData.DialogGroup)
                        continue;
                    // Instanced groups, the motor groups, take only the analog signals with their
                    // own instance number.
                    if (groupTreeNode.IsInstanced && groupTreeNode.Instance != analogNodeData.Instance)
                        continue;

                    // The waveform type is derived from the unit, and GetScopeInfo matches only
                    // buttons of that type.
                    WAVEFORM_TYPE wt = LookupUnit.UnitWaveformType(analogNodeData.Unit);
                    uint etpuChanStateMask = UNINITIALIZED_UINT32;
                    bool isSnapToETpuChanFlags = false;
                    bool isShowGarvevanView = true;
                    bool isShowGridLines = true;
                    bool isShowHorizontalCursors = true;
                    PASSFAIL test = GetScopeInfo(scopeWaveforms, targetIndex, (int)analogNodeData.NodeNum, analogNodeData.DefaultName, wt, out string scopeName, out bool isOverride, out float min, out float max, ref etpuChanStateMask, ref isSnapToETpuChanFlags, ref isShowGarvevanView, ref isShowGridLines, ref isShowHorizontalCursors);
                    // No button shows this signal, so its range is the signal's default and does
                    // not count as an override.
                    if (test != PASSFAIL.PASS)
                    {
                        SignalsNames.GetDefaultMinMaxValues(targetIndex, (int)analogNodeData.NodeNum, wt, out min, out max);
                        isOverride = false;
                    }

                    // Unlike digital nodes, analog nodes carry the range found above.
                    var tn = new WaveformTreeNode(targetIndex, targetType, (int)analogNodeNum, analogNodeData.Instance, wt, analogNodeData.DefaultName, scopeName, "", null, null, min, max, etpuChanStateMask, isSnapToETpuChanFlags, isShowGarvevanView, isShowGridLines, isShowHorizontalCursors);
                    groupTreeNode.Nodes.Add(tn);
                }
                foreach (var variableData in variableList)
                {
                    if (groupTreeNode.DlgGroup != variableData.DialogGroup)
                        continue;

                    // Whether the variable is assigned to an eTPU channel ...
                    string etpuChanName = "";
                    // A negative channel number means the variable is not tied to an eTPU channel.
                    int etpuChanNum = variableData.ETpuChanNum;
                    if (etpuChanNum >= 0)
                    {
                        // A variable tied to a channel is displayed with the channel's thin name
                        // and a dot in front: for channel 3, the thin name of channel 3, then '.',
                        // then the variable name.
                        etpuChanName = ETpuChannelNames.GetOneETpuChanName(targetIndex, etpuChanNum, ETpuChannelNames.Flavor.Thin) + ".";
                    }
                    // State machine takes precedence over script, script over internal, and
                    // anything else is a plain variable; the same order is repeated below.
                    WAVEFORM_TYPE waveformType = variableData.IsStateMachineNode ? WAVEFORM_TYPE.StateMachine : variableData.IsScript ? WAVEFORM_TYPE.Script :variableData.IsInternalNode ? WAVEFORM_TYPE.Internal : WAVEFORM_TYPE.Variable;

                    uint etpuChanStateMask = UNINITIALIZED_UINT32;
                    bool isSnapToETpuChanFlags = false;
                    bool isShowGarvevanView = true;
                    bool isShowGridLines = true;
                    bool isShowHorizontalCursors = true;
                    // Variables match a button by raw name, since GetScopeInfo compares names for
                    // variable types.
                    PASSFAIL test = GetScopeInfo(scopeWaveforms, targetIndex, (int)variableData.NodeNum, variableData.Name, waveformType, out string name, out bool isOverride, out float min, out float max, ref etpuChanStateMask, ref isSnapToETpuChanFlags, ref isShowGarvevanView, ref isShowGridLines, ref isShowHorizontalCursors);
                    if (test != PASSFAIL.PASS)
                    {
                        SignalsNames.GetDefaultMinMaxValues(targetIndex, variableData.NodeNum, waveformType, out min, out max);
                        isOverride = false;
                    }

                    WAVEFORM_TYPE waveformType2 = variableData.IsStateMachineNode ? WAVEFORM_TYPE.StateMachine : variableData.IsScript ? WAVEFORM_TYPE.Script :variableData.IsInternalNode ? WAVEFORM_TYPE.Internal : WAVEFORM_TYPE.Variable;
                    int          nodeNum      = variableData.NodeNum;
                    int          instance     = 0;  // Always zero for variables
                    string       rawName      = variableData.Name;
                    string       scopeName    = etpuChanName + variableData.Name;
                    string       varBaseName  = variableData.SymbolBaseName;
                    // The symbol path is passed only when it is valid, otherwise null.
                    List<int>    symIndexList = (variableData.IsSymbolPathValid ? variableData.SymbolPath : null);
                    var tn = new WaveformTreeNode(targetIndex, targetType, nodeNum, instance, waveformType2, rawName, scopeName, "", varBaseName, symIndexList, min, max, etpuChanStateMask, isSnapToETpuChanFlags, isShowGarvevanView, isShowGridLines, isShowHorizontalCursors);

                    // Variables that are not available stay listed but are drawn gray.
                    if (!variableData.IsAvailable)
                    {
                        tn.ForeColor = Color.Gray;
                    }
                    groupTreeNode.Nodes.Add(tn);
                }            
            }

            // Groups are attached in creation order, empty groups included.
            foreach (GroupTreeNode groupTreeNode in groupTreeNodes)
            {
                dstTreeNodes.Add(groupTreeNode);
            }
        }

        /// <summary>
        /// Every dialog returns the same static record, so each opening reuses the position and
        /// size the last one had.
        /// </summary>
        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        /// <summary>
        /// Walks the whole tree depth first and sets each signal node's tooltip from the first kind
        /// that fits: thread group, off, analog, the variable kinds, then digital. A node that fits
        /// none reports a bug, but only the first such node per walk, because isWarned is passed by
        /// reference through the recursion. Group nodes keep the tooltips they were created with.
        /// </summary>
        private void SetAllToolTips(TreeNodeCollection treeNodes, ref bool isWarned)
        {
            foreach (TreeNode tn1 in treeNodes)
            {
                WaveformTreeNode tn = tn1 as WaveformTreeNode;
                if (tn != null)
                {
                    NODE_NUM  nodeNum   = tn.DigitalNodeNum;
                    ANALOG_NODE_NUM analogNodeNum = tn.AnalogNodeNum;
                    int       instance  = tn.Instance;
                    int       targetIndex = tn.TargetIndex;
                    GasketTargetType targetType = tn._targetType;
                    string    toolTipText = "";

                    // An eTPU thread-group node lists the channels in its group; its tooltip stays
                    // unchanged when the group or its mask cannot be read.
                    if (IsETpuThreadNodeChanStateFlag(targetType, nodeNum, false))
                    {
                        var nameList = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard);
                        if (LookupThreadGroup(nodeNum, out THREAD_GROUP threadGroup) == PASSFAIL.PASS)
                        {
                            if (_logicAnalyzerWindow.GetThreadGroupMask(targetIndex, threadGroup, out uint mask)  == PASSFAIL.PASS)
                            {
                                tn.ToolTipText = ETpuChannelNames.MakeThreadGroupTooltipText(threadGroup, nameList, mask);
                            }
                        }
                    }
                    else if (tn.IsOff)
                    {
                        tn.ToolTipText = "Turns the waveform signal off" ;

                    }
                    else if (tn.IsAnalog && (AnalogDataStorageMgr.GetAnalogToolTipText(analogNodeNum, instance, ref toolTipText) == PASSFAIL.PASS))
                    {
                        tn.ToolTipText = toolTipText;
                    }
                    else if (tn.IsVariableNormal)
                    {
                        tn.ToolTipText = "Variable '" + tn.Text + "' where the value of the variable is the height of the signal";
                    }
                    else if (tn.IsVariableScript)
                    {
                        tn.ToolTipText = "Script variable '" + tn.Text + "' where the value of the variable is the height of the signal";
                    }
                    else if (tn.IsVariableStateMachine)
                    {
                        tn.ToolTipText = "State Machine '" + tn.Text + "' displayed as a color-coded enumeration";
                    }
                    else if (tn.IsVariableInternal)
                    {
                        tn.ToolTipText = "Internal state '" + tn.Text + "' displayed as a color-coded enumeration";
                    }
                    else if (tn.IsDigital && (SignalsNames.GetDigitalToolTipText(targetType, nodeNum, ref toolTipText) == PASSFAIL.PASS))
                    {
                        tn.ToolTipText = toolTipText;
                    }
                    else if (!isWarned)
                    {
                        Gasket.Bug("Missing tooltip name support:" + tn.Text);
                        isWarned = true;
                    }
                }
                // recursively add all children
                SetAllToolTips(tn1.Nodes, ref isWarned);
            }
        }

        /// <summary>
        /// The off node has target -1, node number ~0 (all bits set, which is -1 as an int), no
        /// names, the invalid range and the never-set mask.
        /// </summary>
        private WaveformTreeNode MakeOffNode()
        {
            return new WaveformTreeNode(-1,GasketTargetType.GTT_INVALID, ~0, 0, WAVEFORM_TYPE.Off, "[OFF]", "", "", null, null, INVALID_MAX_MIN, INVALID_MAX_MIN, UNINITIALIZED_UINT32, false, true, true, true);
        }

        /// <summary>
        /// Collects, depth first, every signal node whose alias, range, channel mask or GARVEVAN option
        /// differs from its default but that no visible button of the same target shows (raw names
        /// compared without case). Each such node becomes a new WaveformWindowButton of the
        /// matching kind, which the closing handler passes to the window. Off nodes are skipped.
        /// </summary>
        private void SaveUnusedNames(TreeNodeCollection treeNodes, ref List<WaveformWindowButton> unusedNames)
        {
            // Hidden buttons are left out, so a node that only a hidden button shows is still
            // collected. The list is fetched again at every level of the recursion.
            List<WaveformWindowButton> scopeList = _logicAnalyzerWindow.GetWaveformNameList(IncludeHiddenWaveforms.No_);
            foreach (TreeNode tn1 in treeNodes)
            {
                WaveformTreeNode tn = tn1 as WaveformTreeNode;
                if (tn != null)
                {
                    if (!tn.IsOff)
                    {
                        if (tn.IsVariable)
                        {
                            _bkpnt++;
                        }
                        if(tn.IsAnalog && tn.AnalogNodeNum == ANALOG_NODE_NUM.MC33816_DAC_3_VOLTAGE)
                        {
                            _bkpnt++;
                        }
                        // Each test compares the node with its default, so any one of them being
                        // true means the dialog changed that node.
                        bool    isOverrideMaxMin   = tn.IsOverridenMinMax();
                        bool    isOverrideETpuMask = tn.IsOverridenETpuChanMask();
                        bool    isOverrideViewGarvevan  = tn.IsOverridenViewGarvevan();
                        // something was set by the dialog
                        if ((tn.IsOverridenScopeName) || (isOverrideMaxMin) || (isOverrideETpuMask) || (isOverrideViewGarvevan))
                        {
                            int nodeNum                  = tn.NodeNum;
                            int instance                 = tn.Instance;
                            NODE_NUM digitalNodeNum  = tn.DigitalNodeNum;
                            ANALOG_NODE_NUM analogNodeNum = tn.AnalogNodeNum;
                            bool isSnapToETpuChanFlags = tn.IsSnapToETpuChanFlags;
                            bool isShowGarvevanView = tn.IsShowGarvevan;
                            bool isShowGridLines = tn.IsShowGridlines;
                            bool isShowHorizontalCursors = tn.IsShowHorizontalCursors;

                            // is the current item already somewhere in the declared waveforms
                            bool    found = false;
                            foreach (WaveformWindowButton ws in scopeList)
                            {
                                // Buttons are matched by target and raw name only, not by type or
                                // node number.
                                found = (ws.TargetIndex == tn.TargetIndex && AshUtil.StrEqualsCaseIgnore(tn.RawName, ws.RawName));
                                if (found)
                                {
                                    break;
                                }
                            }
                            if (!found)
                            {
                                WaveformWindowButton scope1 = new WaveformWindowButton();
                                if (tn.IsAnalog)
                                {
                                    // For analog nodes, the generic node number is reinterpreted
                                    // as the analog node number.
                                    analogNodeNum   = (ANALOG_NODE_NUM)nodeNum;
                                    scope1.SetToAnalog(tn.TargetIndex, analogNodeNum, instance,  tn.RawName, tn.ScopeName, isOverrideMaxMin, tn.Min, tn.Max, isShowGridLines, isShowHorizontalCursors);
                                }
                                else if (tn.IsVariable)
                                {
                                    scope1.SetToVariable(tn.TargetIndex, nodeNum, tn.VarBaseName, tn.RawName, tn.VarSymIndexList, tn.IsVariableScript, tn.IsVariableStateMachine, tn.IsVariableInternal, isOverrideMaxMin, tn.Min, tn.Max, isShowGridLines, isShowHorizontalCursors);
                                }
                                else
                                {
                                    scope1.SetToDigital(tn.TargetIndex, digitalNodeNum, tn.RawName, tn.ScopeName, tn.ETpuChanStateMask, isSnapToETpuChanFlags, isShowGarvevanView);
                                }
                                unusedNames.Add(scope1);
                            }
                        }
                    }
                }
                // recursively add all children
                SaveUnusedNames(tn1.Nodes, ref unusedNames);
            }
        }

        /// <summary>
        /// Depth-first search for the first node whose target index, node number and waveform type
        /// equal the button's; returns null when nothing matches. A match inside a child subtree
        /// ends the search at once.
        /// </summary>
        private WaveformTreeNode SelectActiveNode(TreeNodeCollection treeNodes, WaveformWindowButton sc)
        {
            WaveformTreeNode foundWaveformTreeViewNode = null;
            foreach (TreeNode tn1 in treeNodes)
            {
                if(tn1.Text.Contains("EXC Activity") || tn1.Text.Contains("PWM C LS") )
                {
                    _bkpnt++;
                }

                WaveformTreeNode tn = tn1 as WaveformTreeNode;
                if (tn != null)
                {
                    if (  ( sc.TargetIndex == tn.TargetIndex                      )
                      &&  ( sc.GetNodeNum() == tn.NodeNum                         )
                      &&  ( sc.GetWaveformType() == tn.WaveformType               )
                       )
                    {
                        foundWaveformTreeViewNode = tn;
                        break;
                    }
                }
                if (tn1.Nodes.Count > 0)
                {
                    // recursively look at all children
                    foundWaveformTreeViewNode = SelectActiveNode(tn1.Nodes, sc);
                    if (foundWaveformTreeViewNode != null)
                    {
                        break;
                    }
                }
            }
            return foundWaveformTreeViewNode;
        }

        /// <summary>
        /// Fills the range panel for a signal with min/max support and does nothing otherwise. The
        /// text boxes get the node's current range, and all range controls are disabled for an
        /// unavailable variable. Each helper button shows the range it would apply, or says it is
        /// not available. Setting the box texts raises MinMaxValueTextBox_Changed.
        /// </summary>
        private void SetMinMaxControls(WaveformTreeNode waveform)
        {
            if (waveform == null)
                return;

            if (waveform.IsMinMaxSupported)
            {
                float min = waveform.Min;
                float max = waveform.Max;

                if (waveform.IsVariable)
                {
                    int chanNum = waveform.GetETpuChanNumOfVariable();
                }
                bool isAvailable = true;
                if (waveform.IsVariable)
                {
                    isAvailable = waveform.IsAvailable();
                }

                // The unit names both labels and formats the button texts.
                ANALOG_UNIT unit = waveform.GetUnit();
                maxValueTextBox.Text = max.ToString();
                minValueTextBox.Text = min.ToString();
                maxValueLabel.Text = "max " + LookupUnit.UnitNameLong(unit);
                minValueLabel.Text = "min " + LookupUnit.UnitNameLong(unit);
                maxValueTextBox.Enabled = isAvailable;
                maxValueLabel.Enabled = true;
                minValueTextBox.Enabled = isAvailable;
                minValueLabel.Enabled = true;
                autoRangeViewBtn.Enabled = isAvailable;
                autoRangeBufferBtn.Enabled = isAvailable;
                minMaxGroupBox.Enabled = isAvailable;
                setToDefaultRangeBtn.Enabled = isAvailable;

                // Not every card supports autorange.
                if (_logicAnalyzerWindow.GetAutoRangeMinMax(waveform.TargetIndex, waveform.NodeNum, waveform.Instance, waveform.WaveformType, AUTO_MIN_MAX.VIEW, out min, out max) == PASSFAIL.PASS)
                {
                    autoRangeViewBtn.Text = MakeAutoRangeString("Auto-Range View", min, max, unit);
                    autoRangeBufferBtn.Enabled = true;
                }
                else
                {
                    autoRangeViewBtn.Text = "Auto-Range View Not Available";
                    autoRangeViewBtn.Enabled = false;
                }
                if (_logicAnalyzerWindow.GetAutoRangeMinMax(waveform.TargetIndex, waveform.NodeNum, waveform.Instance, waveform.WaveformType, AUTO_MIN_MAX.BUFFER, out min, out max) == PASSFAIL.PASS)
                {
                    autoRangeBufferBtn.Text = MakeAutoRangeString("Auto-Range Buffer", min, max, unit);
                    autoRangeBufferBtn.Enabled = true;
                }
                else
                {
                    autoRangeBufferBtn.Text = "Auto-Range Buffer Not Available";
                    autoRangeBufferBtn.Enabled = false;
                }

                // A default range is offered for analog signals, and otherwise only when the node
                // reports itself available.
                if (waveform.IsAnalog || waveform.IsAvailable())
                {
                    SignalsNames.GetDefaultMinMaxValues(waveform.TargetIndex, waveform.NodeNum, waveform.WaveformType, out min, out max);
                    setToDefaultRangeBtn.Text = MakeAutoRangeString("Set to Default", min, max, unit);
                    setToDefaultRangeBtn.Enabled = true;
                }
                else
                {
                    setToDefaultRangeBtn.Text = "Set to Default Not Available";
                    setToDefaultRangeBtn.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Formats a range for a button text: unitless values use general formatting and all others
        /// two decimals. For min 0 and max 5 with a unit, this gives the name, then '0.00' to
        /// '5.00' and the unit's long name; unitless 3 and 12 give '3' to '12'.
        /// </summary>
        private string MakeAutoRangeString(string name, float min, float max, ANALOG_UNIT unit)
        {
            string format = unit == ANALOG_UNIT.AU_UNIT_LESS ? "" : "F2";

            return name + ", '" + min.ToString(format) + "' to '" + max.ToString(format) + "' " + LookupUnit.UnitNameLong(unit);
        }

        /// <summary>
        /// Loads the alias box and alias buttons for a node. The box shows the alias if one is set,
        /// else the vector-file name if there is one, else the built-in name; setting the box
        /// raises NameTextBox_TextChanged. The method also records whether the node is an eTPU
        /// thread group, for the configure button, and sets the thread-group and remove button
        /// texts.
        /// </summary>
        private void SetWaveformName(WaveformTreeNode waveformTreeNode)
        {
            int targetIndex = waveformTreeNode.TargetIndex;
            string targetName = "";
            GasketTargetType targetType = GasketTargetType.GTT_INVALID;
            Gasket.GetTarget(targetIndex, ref targetName, ref targetType);

            NODE_NUM nodeNum = waveformTreeNode.DigitalNodeNum;
            // The off node shows a fixed name and hides both name buttons.
            if (waveformTreeNode.IsOff)
            {
                nameTextBox.Text = "[OFF]";
                useVectorNameBtn.Visible = false;
                useBuiltInNameBtn.Visible = false;
            }
            else
            {
                nameTextBox.Text = waveformTreeNode.IsScopeNameValid() ? waveformTreeNode.ScopeName : waveformTreeNode.IsVectorOverrideAvailable() ? waveformTreeNode.VectorName : waveformTreeNode.RawName;
                List<Gasket.DigitalNodeDataHolder> digitalNodeList = Gasket.GetDigitalNodeData(targetIndex);

                string vectorName = GetVectorName(nodeNum, digitalNodeList);
                useVectorNameBtn.Text = "Change to: '" + vectorName + "'";

                // raw name?
                string rawName = waveformTreeNode.RawName;
                useBuiltInNameBtn.Text = "Change to: '" + rawName + "'";

                // thread group?
                bool isIncludeTstAndIdle = false;
                bool isThreadGroupNode = IsETpuThreadNodeChanStateFlag(targetType, nodeNum, isIncludeTstAndIdle);
                _lastThreadGroupNode = (isThreadGroupNode ? waveformTreeNode : null);
            }
            // This runs for the off node too. A node without a group gives NUM_THREAD_GROUPS,
            // which SetThreadGroupBtnText turns into the plain default text.
            PASSFAIL test = LookupThreadGroup(nodeNum, out THREAD_GROUP threadGroup);
            SetThreadGroupBtnText(targetIndex, threadGroup);
            removeVariableBtn.Text = "Remove '" + waveformTreeNode.ScopeName + "'";
        }

        /// <summary>
        /// Writing the box applies the name, clash check included, through NameTextBox_TextChanged;
        /// SetWaveformName then refreshes the panel.
        /// </summary>
        private void UseVectorNameBtn_Click(object sender, EventArgs e)
        {
            WaveformTreeNode tn = signalTreeView.SelectedNode as WaveformTreeNode;
            if (tn != null)
            {
                nameTextBox.Text = tn.VectorName;
                SetWaveformName(tn);
            }
        }

        /// <summary>
        /// Works like the vector-name button, but with the built-in name.
        /// </summary>
        private void UseBuiltInNameBtn_Click(object sender, EventArgs e)
        {
            WaveformTreeNode tn = signalTreeView.SelectedNode as WaveformTreeNode;
            if (tn != null)
            {
                nameTextBox.Text = tn.RawName;
                SetWaveformName(tn);
            }
        }

        /// <summary>
        /// Opens the group editor for the remembered thread-group node and redoes the button text
        /// when the editor returns PASS. Tooltips are rebuilt in every case, since thread-group
        /// tooltips list the group's channels.
        /// </summary>
        private void ConfigureThreadGroupBtn_Click(object sender, EventArgs e)
        {
            if (_lastThreadGroupNode == null)
            {
                Gasket.Bug("Thread group configured button pressed but no thread group?");
                return;
            }
            NODE_NUM nodeNum = _lastThreadGroupNode.DigitalNodeNum;
            PASSFAIL test = LookupThreadGroup(nodeNum, out THREAD_GROUP threadGroup);
            if (test != PASSFAIL.PASS)
            {
                Gasket.Bug("Invalid thread group calculated?");
                return;
            }
            int targetIndex = _lastThreadGroupNode.TargetIndex;
            if (_logicAnalyzerWindow.OpenThreadGroupDialog(targetIndex, threadGroup, out uint mask) == PASSFAIL.PASS)
            {
                SetThreadGroupBtnText(targetIndex, threadGroup);
            }

            {
                bool isWarned = false; // only warn the user one time                
                SetAllToolTips(this.signalTreeView.Nodes, ref isWarned);
            }
        }

        /// <summary>
        /// Only groups A through H whose mask can be read get the channel-list text and tooltip;
        /// anything else keeps the generic text.
        /// </summary>
        private void SetThreadGroupBtnText(int targetIndex, THREAD_GROUP threadGroup)
        {
            string btnTxt = "Configure Thread Group";
            string tooltip = btnTxt;
            if (threadGroup >= THREAD_GROUP.THREAD_GROUP_A && threadGroup <= THREAD_GROUP.THREAD_GROUP_H)
            {
                if (_logicAnalyzerWindow.GetThreadGroupMask(targetIndex, threadGroup, out uint mask) == PASSFAIL.PASS)
                {
                    var nameList = ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard);
                    btnTxt = ETpuChannelNames.MakeThreadGroupBtnText(threadGroup, nameList, mask);
                    tooltip = ETpuChannelNames.MakeThreadGroupTooltipText(threadGroup, nameList, mask);
                }
            }
            configureThreadGroupBtn.Text = btnTxt;
            toolTip1.SetToolTip(configureThreadGroupBtn, tooltip);
        }

        /// <summary>
        /// A node counts as a variable when any ancestor's text equals SYMBOL_PARENT_STR; the test
        /// compares text, not node type.
        /// </summary>
        private bool IsSymbolNode(WaveformTreeNode waveformTreeNode)
        {
            bool foundVariables = false;
            for (TreeNode tn = waveformTreeNode.Parent; tn != null; tn = tn.Parent)
            {
                if (tn.Text == SYMBOL_PARENT_STR)
                {
                    foundVariables = true;
                    break;
                }
            }

            return foundVariables;
        }

        /// <summary>
        /// Pushes the selected node and the option controls into the edited button, chosen by kind:
        /// off, analog, variable or digital. Analog and variable nodes take the range from the text
        /// boxes and also store the range and grid options back on the node. Digital nodes take the
        /// overlay mask from the list box and store the snap and GARVEVAN options. Nothing is written
        /// while the gate flag is set.
        /// </summary>
        private void WriteValuesToScope(WaveformTreeNode tn)
        {
            if (_isDisableWriteValuesToScope)
            {
                return;
            }

            // if there is no selected node, simply return.
            if (tn == null)
                return;
            bool isSnapToETpuChanFlags   = snapToChanFlagsChkBox.Checked;
            bool isViewGarvevan      = showGarvevanChkBox.Checked;
            bool isShowGridLines         = showGridLinesChkBox.Checked;
            bool isShowHorizontalCursors = showHorizontalCursorsChkBox.Checked;
            if (tn.IsOff) 
            {
                _scopeWaveform.SetToOff();
            }
            else if (tn.IsAnalog)
            {
                // Analog node numbers are stored in the generic NodeNum; the cast reinterprets
                // that value.
                ANALOG_NODE_NUM analogNodeNum = (ANALOG_NODE_NUM) tn.NodeNum;
                GetMinMaxFromDialog(out bool isOverride, out float min, out float max);
                _scopeWaveform.SetToAnalog(tn.TargetIndex, analogNodeNum, tn.Instance, tn.RawName, tn.ScopeName, isOverride, min, max, isShowGridLines, isShowHorizontalCursors);
                // The node keeps the same range as the button, so selecting it again shows what
                // the button has.
                tn.SetMinMax(isOverride, min, max);
                tn.SetShowGridlines(isShowGridLines);
                tn.SetShowHorizontalCursors(isShowHorizontalCursors);
            }
            else if (tn.IsVariable)
            {
                GetMinMaxFromDialog(out bool isOverride, out float min, out float max);
                _scopeWaveform.SetToVariable(tn.TargetIndex, tn.NodeNum, tn.VarBaseName, tn.RawName, tn.VarSymIndexList, tn.IsVariableScript, tn.IsVariableStateMachine, tn.IsVariableInternal, isOverride, min,max, isShowGridLines, isShowHorizontalCursors);
                tn.SetMinMax(isOverride, min, max);
                tn.SetShowGridlines(isShowGridLines);
                tn.SetShowHorizontalCursors(isShowHorizontalCursors);
            }
            else if (tn.IsDigital)
            {
                // -1 means no item is about to toggle, so the mask is built from the list's
                // current checks.
                uint etpuChanState = GetChanStateMaskFromListBox(-1);
                _scopeWaveform.SetToDigital(tn.TargetIndex, (NODE_NUM)tn.NodeNum, tn.RawName, tn.ScopeName, etpuChanState, isSnapToETpuChanFlags, isViewGarvevan);
                tn.SetSnapToETpuChanFlags(isSnapToETpuChanFlags);
                tn.SetShowGarvevan(isViewGarvevan);
            }
            else
            {
                Gasket.Bug("Unsupported data type encountered");
            }
        }

        /// <summary>
        /// ItemCheck fires before the item's state changes, so the mask is built with the clicked
        /// item flipped. With items 0 and 2 checked (mask 5), clicking item 1 gives mask 7. The new
        /// mask goes to the node and to the button, and the window repaints. Only eTPU I/O nodes
        /// are updated.
        /// </summary>
        private void ChanNodeListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            WaveformTreeNode tn = signalTreeView.SelectedNode as WaveformTreeNode;
            if (tn != null)
            {
                if (tn.IsETpuIONodeNotIncludingTcr2() )
                {
                    int     index1 = e.Index;
                    uint etpuChanState = GetChanStateMaskFromListBox(index1);
                    tn.SetETpuChanStateMask(etpuChanState);
                    _scopeWaveform.SetETpuChanStateMask(etpuChanState);
                    _logicAnalyzerWindow._tabPage.Invalidate();
                }
            }
        }

        /// <summary>
        /// Bit i of the result is the check state of item i, with aboutToBeToggledIndex inverted.
        /// With the eight overlay items the result fits in 0xff. C# masks a uint shift count to
        /// five bits, so items past 32 would land on low bits again.
        /// </summary>
        private uint GetChanStateMaskFromListBox(int aboutToBeToggledIndex)
        {
            uint etpuChanState = 0x0000;
            for (int i = 0; i < chanNodeListBox.Items.Count; i++)
            {
                bool isChecked = chanNodeListBox.GetItemChecked(i);
                if (i == aboutToBeToggledIndex)
                {
                    isChecked = !isChecked;
                }

                if (isChecked)
                {
                    etpuChanState |= ((uint)1) << i;
                }

            }
            return etpuChanState;
        }

        /// <summary>
        /// Refreshes the whole panel for the new selection, then writes it to the button once. The
        /// gate flag is set while the checkboxes are loaded, because each assignment raises
        /// HandleOptionsCheckBoxChanged and would otherwise write a half-updated mix; the flag is
        /// cleared before the single write. Selecting a group node hides the panel and disables OK.
        /// </summary>
        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_lastSelectedTreeNode != signalTreeView.SelectedNode)
            {
                _lastSelectedTreeNode = signalTreeView.SelectedNode;

                WaveformTreeNode tn = signalTreeView.SelectedNode as WaveformTreeNode;
                if (tn == null)
                {
                    ShowHideRepositionGroupBoxes();
                    ExplicitOk.Enabled = false;
                    return;
                }
                ExplicitOk.Enabled = true;
                _isDisableWriteValuesToScope = true;

                SetWaveformName(tn);
                ShowHideRepositionGroupBoxes();
                SetMinMaxControls(tn);
                // Rebuilding the overlay list raises ItemCheck once for each restored bit.
                SetETpuChanState(tn);
                snapToChanFlagsChkBox.Checked = tn.IsSnapToETpuChanFlags;
                showGarvevanChkBox.Checked         = tn.IsShowGarvevan;
                showGridLinesChkBox.Checked          = tn.IsShowGridlines;
                showHorizontalCursorsChkBox.Checked  = tn.IsShowHorizontalCursors;
                _isDisableWriteValuesToScope = false;
                WriteValuesToScope(tn);
                _logicAnalyzerWindow._tabPage.Invalidate();

            }
        }

        /// <summary>
        /// Shows the group boxes that apply to the selected node and stacks them from the tree's
        /// top edge, 25 pixels apart. The order is fixed: alias, thread group, channel overlay,
        /// options, range, remove variable, turn off. Inside the options box, the visible
        /// checkboxes are stacked from y 19, 5 pixels apart, and the box height is set to where
        /// that stack ends. With no node selected, every box is hidden.
        /// </summary>
        private void ShowHideRepositionGroupBoxes()
        {
            WaveformTreeNode waveform = signalTreeView.SelectedNode as WaveformTreeNode;
            if (waveform != null)
            {
                int targetIndex = waveform.TargetIndex;
                NODE_NUM nodeNum = waveform.DigitalNodeNum;
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(targetIndex, ref targetName, ref targetType);
                var controlList = new List<Control>();

                // Variables and the off node have no alias box.
                bool isCond = (!waveform.IsOff && !waveform.IsVariable);
                aliasNameGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(aliasNameGroupBox);
                }
                isCond = (waveform.IsDigital && targetType == GasketTargetType.GTT_SIM_ETPU && LookupThreadGroup(nodeNum, out _) == PASSFAIL.PASS);
                configureThreadGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(configureThreadGroupBox);
                }
                isCond = (targetType == GasketTargetType.GTT_SIM_ETPU && waveform.IsDigital && IsETpuInputOrOutputPin(targetType, nodeNum, false));
                chanStateGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(chanStateGroupBox);
                }

                var optionalControlList = new List<Control>();
                isCond = (targetType == GasketTargetType.GTT_SIM_ETPU && waveform.IsDigital && IsETpuInputOrOutputPin(targetType, nodeNum, false));
                snapToChanFlagsChkBox.Visible = isCond;
                if (isCond)
                {
                    optionalControlList.Add(snapToChanFlagsChkBox);
                }
                // The GARVEVAN option appears only on targets that support GARVEVAN, for eTPU I/O pins (the
                // TCR clock pin included) or GTM GARVEVAN pins.
                isCond = (LookupTargetInfo.IsGARVEVANSupported(targetType) && waveform.IsDigital && (IsETpuInputOrOutputPin(targetType, nodeNum, true) || IsGtmGARVEVANPin(targetType, nodeNum)));
                showGarvevanChkBox.Visible = isCond;
                if (isCond)
                {
                    optionalControlList.Add(showGarvevanChkBox);
                }
                showGridLinesChkBox.Visible = waveform.IsMinMaxSupported;
                showHorizontalCursorsChkBox.Visible = waveform.IsMinMaxSupported;
                if (waveform.IsMinMaxSupported)
                {
                    optionalControlList.Add(showGridLinesChkBox);
                    optionalControlList.Add(showHorizontalCursorsChkBox);
                }

                // For two 17-pixel checkboxes, they are placed at 19 and 41 and the call returns
                // 63, so the box becomes 63 high.
                int bottom = RepositionControls(optionalControlList, 19, 5);
                optionsGroupBox.Height = bottom;
                isCond = (optionalControlList.Count > 0);
                optionsGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(optionsGroupBox);
                }

                isCond = waveform.IsMinMaxSupported;
                minMaxGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(minMaxGroupBox);
                }
                isCond = waveform.IsVariable && !waveform.IsVariableStateMachine && !waveform.IsVariableInternal;
                removeVariableGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(removeVariableGroupBox);
                }
                isCond = !waveform.IsOff;
                turnOffGroupBox.Visible = isCond;
                if (isCond)
                {
                    controlList.Add(turnOffGroupBox);
                }

                RepositionControls(controlList, signalTreeView.Top, 25);

            }
            else
            {
                aliasNameGroupBox.Visible = false;
                configureThreadGroupBox.Visible = false;
                chanStateGroupBox.Visible = false;
                optionsGroupBox.Visible = false;
                minMaxGroupBox.Visible = false;
                removeVariableGroupBox.Visible = false;
                turnOffGroupBox.Visible = false;
            }
        }

        /// <summary>
        /// Places each control at y, then moves down by the control's height plus gap. Returns the
        /// position after the last gap, or the start value for an empty list.
        /// </summary>
        private int RepositionControls(List<Control> controlList, int y, int gap)
        {
            foreach (var control in controlList)
            {
                control.Top = y;
                y += control.Height + gap;
            }
            return y;
        }

        /// <summary>
        /// Refills the overlay list from the window's item texts, replacing the designer
        /// placeholders, and checks item i when bit i of the node's mask is set. SetItemChecked
        /// raises ItemCheck, so for eTPU I/O nodes ChanNodeListBox_ItemCheck rewrites the node's
        /// and the button's mask as each bit is restored.
        /// </summary>
        private void SetETpuChanState(WaveformTreeNode waveformTreeNode)
        {
            uint etpuChanState = waveformTreeNode.ETpuChanStateMask;
            chanNodeListBox.Items.Clear();
            foreach (string s in _logicAnalyzerWindow._chanNodeDataText)
            {
                int index = chanNodeListBox.Items.Add(s);
                if (((etpuChanState >> index) & 0x0001) != 0)
                {
                    chanNodeListBox.SetItemChecked(index, true);
                }
            }
        }
       
        /// <summary>
        /// Shared handler for both range boxes. The edited text is validated as an integer for
        /// variables whose button data type is not float, and as a float otherwise. Both boxes are
        /// then read and, for signals with min/max support, made consistent by
        /// AshUtil.RationalizeMinMax. The result goes to the button's grid lines and to the node
        /// before the window repaints.
        /// </summary>
        private void MinMaxValueTextBox_Changed(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                WaveformTreeNode targetWaveform = signalTreeView.SelectedNode as WaveformTreeNode;
                if ( (targetWaveform != null) && targetWaveform.IsVariable && (_scopeWaveform.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float) )
                {
                    AshUtil.ValidateTextBoxInt(ref tb); // TB verification
                }
                else  // analog signals and float variables
                {
                    AshUtil.ValidateTextBoxFloat(ref tb); // TB verification
                }
                if (targetWaveform != null)
                {
                    GetMinMaxFromDialog(out bool isOverride, out float dialogMin, out float dialogMax);

                    // If user changes maximum value by typing, make sure max > min 
                    // If user changes minimum value by typing, make sure min < max 
                    bool changingMax = true;
                    if (sender == minValueTextBox)
                    {
                        changingMax = true;
                    }
                    else if (sender == maxValueTextBox)
                    {
                        changingMax = true; // Mantis 9979
                    }
                    else
                    {
                        Gasket.Bug("minMaxValueTextBox_Changed(); called not be text box event");
                    }

                    if (targetWaveform.IsMinMaxSupported)
                    {
                        AshUtil.RationalizeMinMax(targetWaveform.IsVariable && !(_scopeWaveform.GetVariableDataType() == DISCRETE_NODE_DATA_TYPES.DN_Float), changingMax, ref dialogMin, ref dialogMax);
                    }

                    _scopeWaveform.GridLines.SetMinMax(dialogMin, dialogMax);
                    targetWaveform.SetMinMax(isOverride, dialogMin, dialogMax);
                    _logicAnalyzerWindow._tabPage.Invalidate();

                }
            }
        }

        /// <summary>
        /// Parses both boxes and returns PASS only when both parse. The range counts as an override
        /// when either end differs from the signal's default: with default 0 to 5 and boxes 0 and
        /// 10, isOverride is true. On failure, or with no node selected, both ends are -1 and
        /// isOverride is false.
        /// </summary>
        private PASSFAIL GetMinMaxFromDialog(out bool isOverride, out float min, out float max)
        {
            PASSFAIL test = PASSFAIL.FAIL;
            isOverride = false;
            min = max = INVALID_MAX_MIN;
            WaveformTreeNode targetWaveform = signalTreeView.SelectedNode as WaveformTreeNode;
            if (targetWaveform != null)
            {
                // TryParse uses the current culture, as does the ToString that fills the boxes.
                bool test1 = float.TryParse(maxValueTextBox.Text, out max); // numeric value entered by user
                bool test2 = float.TryParse(minValueTextBox.Text, out min); // numeric value entered by user

                // max and min in textboxes are the current min and max dialog values, 
                // if they are different from the default, then its an override
                if (test1 && test2)
                {
                    float defMin, defMax;
                    SignalsNames.GetDefaultMinMaxValues(targetWaveform.TargetIndex, targetWaveform.NodeNum, targetWaveform.WaveformType, out defMin, out defMax);
                    bool isMaxDifferent = (defMax != max);
                    bool isMinDifferent = (defMin != min);
                    if (isMaxDifferent || isMinDifferent)
                    {
                        isOverride = true;
                    }
                    test = PASSFAIL.PASS;
                }
            }
            return test;
        }

        /// <summary>
        /// Double-clicking a signal node acts like pressing OK; double-clicking a group node does
        /// nothing.
        /// </summary>
        private void TreeView1_DoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            WaveformTreeNode tn = e.Node as WaveformTreeNode;
            if (tn != null)
            {
                ExplicitOk.PerformClick();
            }
        }

        private void AutoRangeViewBtn_Click(object sender, EventArgs e)
        {
            DoAutoRange(AUTO_MIN_MAX.VIEW);
        }

        private void AutoRangeBufferBtn_Click(object sender, EventArgs e)
        {
            DoAutoRange(AUTO_MIN_MAX.BUFFER);
        }

        /// <summary>
        /// Only leaf signal nodes with min/max support take an auto range. The values are written
        /// to the boxes with up to eight significant digits, and the box change handler applies
        /// them.
        /// </summary>
        private void DoAutoRange(AUTO_MIN_MAX autoMinMax)
        {
            WaveformTreeNode waveform = signalTreeView.SelectedNode as WaveformTreeNode;
            if (waveform != null && signalTreeView.SelectedNode.Nodes.Count == 0 && waveform.IsMinMaxSupported)
            {
                float min = INVALID_MAX_MIN;
                float max = INVALID_MAX_MIN;

                if (_logicAnalyzerWindow.GetAutoRangeMinMax(waveform.TargetIndex, waveform.NodeNum, waveform.Instance, waveform.WaveformType, autoMinMax, out min, out max) == PASSFAIL.PASS)
                {
                    minValueTextBox.Text = min.ToString("G8");
                    maxValueTextBox.Text = max.ToString("G8");
                }
            }
        }

        /// <summary>
        /// Writes the signal's default range into the boxes; the change handler applies it, and
        /// GetMinMaxFromDialog then finds no override.
        /// </summary>
        private void SetToDefaultRangeBtn_Click(object sender, EventArgs e)
        {
            WaveformTreeNode waveform = signalTreeView.SelectedNode as WaveformTreeNode;
            if (waveform != null)
            {
                if (waveform.IsVariable || waveform.IsAnalog)
                {
                    float min, max;
                    SignalsNames.GetDefaultMinMaxValues(waveform.TargetIndex, waveform.NodeNum, waveform.WaveformType, out min, out max);
                    minValueTextBox.Text = min.ToString();
                    maxValueTextBox.Text = max.ToString();
                }
            }

        }

        /// <summary>
        /// Shared by the four option checkboxes; each change writes all options at once.
        /// </summary>
        private void HandleOptionsCheckBoxChanged(object sender, EventArgs e)
        {
            WaveformTreeNode waveform = signalTreeView.SelectedNode as WaveformTreeNode;
            if (waveform != null)
            {
                WriteValuesToScope(waveform);
                _logicAnalyzerWindow._tabPage.Invalidate();
            }
        }

        private void TreeView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteVariable();
            }
        }

        private void RemoveVariableBtn_Click(object sender, EventArgs e)
        {
            DeleteVariable();
        }

        /// <summary>
        /// Selecting the off node runs the normal selection handlers, which turn the button off.
        /// </summary>
        private void TurnOffBtn_Click(object sender, EventArgs e)
        {
            signalTreeView.SelectedNode = _offNode;
        }

        /// <summary>
        /// Removes a variable from the tree and from the window, then selects the off node. State
        /// machine and internal variables are refused with a message, and any other node must sit
        /// under the Variables group.
        /// </summary>
        private void DeleteVariable()
        {
            WaveformTreeNode waveform = signalTreeView.SelectedNode as WaveformTreeNode;
            if (waveform != null)
            {
                if (waveform.IsVariableStateMachine)
                {
                    Gasket.Info("The state machine '" + waveform.Text + "' variable always get stored" + Environment.NewLine + "so they cannot be deleted here." + Environment.NewLine + Environment.NewLine + "Instead, turn the scope's waveform to 'OFF'");
                    return;
                }
                if (waveform.IsVariableInternal)
                {
                    Gasket.Info("The internal state variable '" + waveform.Text + "' always get stored" + Environment.NewLine + "so they cannot be deleted here." + Environment.NewLine + Environment.NewLine + "Instead, turn the scope's waveform to 'OFF'");
                    return;
                }

                GroupTreeNode parentNode = waveform.Parent as GroupTreeNode;
                if (parentNode != null)
                {
                    if (!IsSymbolNode(waveform))
                    {
                        Gasket.Bug("Selected node is not a variable.");
                        return;
                    }
                    // The node leaves the tree before the window drops its waveform; selecting the
                    // off node afterwards writes Off to the button.
                    parentNode.Nodes.Remove(waveform);
                    int targetIndex = waveform.TargetIndex;
                    string name = waveform.RawName;
                    int chanNum = waveform.GetETpuChanNumOfVariable();
                    _logicAnalyzerWindow.RemoveVariableWaveform(targetIndex, waveform.NodeNum);
                    signalTreeView.SelectedNode = _offNode;
                }
            }
        }

        /// <summary>
        /// Same identity test as SelectActiveNode: waveform type, target index and node number.
        /// </summary>
        private bool   IsOriginalWaveform(WaveformWindowButton waveformWindowButton, WaveformTreeNode waveformTreeNode)
        {
            return ( (waveformWindowButton.GetWaveformType() == waveformTreeNode.WaveformType)
                &&   (waveformWindowButton.TargetIndex == waveformTreeNode.TargetIndex)
                &&   (waveformWindowButton.GetNodeNum() == waveformTreeNode.NodeNum)
                );
        }

        private void ExplicitHelp_Click(object sender, EventArgs e)
        {
            MainForm.Form.OpenHelp2(sender, "Waveform_Signal_Options_Dialog", "");
        }

        /// <summary>
        /// One handler serves both buttons, told apart by sender. Each SetItemChecked raises
        /// ItemCheck, so the mask is updated item by item.
        /// </summary>
        private void SetOrClearAllBtn_Click(object sender, EventArgs e)
        {
            bool isSetAll = (sender == setAllBtn);
            for (int i = 0; i < chanNodeListBox.Items.Count; i++)
            {
                chanNodeListBox.SetItemChecked(i, isSetAll);
            }
        }

        /// <summary>
        /// Maps each thread-group node to its THREAD_GROUP. Any other node gives NUM_THREAD_GROUPS
        /// and FAIL, so callers can test either the result or the group.
        /// </summary>
        private PASSFAIL LookupThreadGroup(NODE_NUM nodeNum, out THREAD_GROUP threadGroup)
        {
            int intVal;
            switch (nodeNum)
            {
            case NODE_NUM.ETPU_THREADS_GROUP_H:        intVal = (int)THREAD_GROUP.THREAD_GROUP_H ; break;
            case NODE_NUM.ETPU_THREADS_GROUP_G:        intVal = (int)THREAD_GROUP.THREAD_GROUP_G ; break;
            case NODE_NUM.ETPU_THREADS_GROUP_F:        intVal = (int)THREAD_GROUP.THREAD_GROUP_F ; break;
            case NODE_NUM.ETPU_THREADS_GROUP_E:        intVal = (int)THREAD_GROUP.THREAD_GROUP_E ; break;
            case NODE_NUM.MC33816_GARVEVAN_DIFF_NODE:           intVal = (int)THREAD_GROUP.THREAD_GROUP_D ; break;
            case NODE_NUM.MC33816_GARVEVAN_ERROR_NODE:          intVal = (int)THREAD_GROUP.THREAD_GROUP_C ; break;
            case NODE_NUM.MC33816_COUNTER4_TERMINAL_CH2_CORE1: intVal = (int)THREAD_GROUP.THREAD_GROUP_B ; break;
            case NODE_NUM.MC33816_COUNTER3_TERMINAL_CH2_CORE1: intVal = (int)THREAD_GROUP.THREAD_GROUP_A ; break;
            default                            : intVal = (int)THREAD_GROUP.NUM_THREAD_GROUPS; break;
            }
            threadGroup = (THREAD_GROUP)intVal;

            PASSFAIL test;
            if (threadGroup == THREAD_GROUP.NUM_THREAD_GROUPS)
            {
                test = PASSFAIL.FAIL;
            }
            else
            {
                test = PASSFAIL.PASS;
            }
            return test;
        }

        /// <summary>
        /// True for eTPU targets when nodeNum lies between ETPU_THREADS_GROUP_A and
        /// ETPU_THREADS_GROUP_H inclusive; the clamp returns the value unchanged only inside that
        /// range.
        /// </summary>
        public static bool IsETpuThreadNodeChanStateFlag(GasketTargetType targetType, NODE_NUM nodeNum, bool isIncludeTstAndIdle)
        {
            NODE_NUM minNode = NODE_NUM.ETPU_THREADS_GROUP_A;
            return (targetType == GasketTargetType.GTT_SIM_ETPU && (nodeNum == MinMaxNodeNum(minNode, nodeNum, NODE_NUM.ETPU_THREADS_GROUP_H)));
        }

        /// <summary>
        /// Clamps i to the range min..max, assuming min is not above max. With min 10 and max 12,
        /// 15 gives 12, 8 gives 10 and 11 gives 11. The range tests in this class compare the
        /// result with i, and the two are equal only inside the range.
        /// </summary>
        public static NODE_NUM MinMaxNodeNum(NODE_NUM min, NODE_NUM i, NODE_NUM max)
        {
            if (i < min)
                return min;
            if (i > max)
                return max;
            return i;
        }

        /// <summary>
        /// True exactly when i lies within min..max inclusive.
        /// </summary>
        public static bool IsInNodeNumRange(NODE_NUM min, NODE_NUM i, NODE_NUM max)
        { 
            return (MinMaxNodeNum(min, i, max) == i);
        }

        /// <summary>
        /// The same clamp, for analog node numbers.
        /// </summary>
        public static ANALOG_NODE_NUM MinMaxAnalogNodeNum(ANALOG_NODE_NUM min, ANALOG_NODE_NUM i, ANALOG_NODE_NUM max)
        {
            if (i < min)
                return min;
            if (i > max)
                return max;
            return i;
        }

        /// <summary>
        /// True only for eTPU targets, for input pins (optionally including the TCR clock pin) or
        /// output pins.
        /// </summary>
        public static bool IsETpuInputOrOutputPin(GasketTargetType type, NODE_NUM nodeNum, bool isIncludeTcrClkPin)
        {
            return (type == GasketTargetType.GTT_SIM_ETPU && (IsETpuInputPin(type, nodeNum, isIncludeTcrClkPin) || IsETpuOutputPin(type, nodeNum)));
        }
        /// <summary>
        /// GTM nodes between GTM_TIM0_INPUT_PIN and GTM_ATOM0_OUTPUT_PIN inclusive count as GARVEVAN
        /// pins.
        /// </summary>
        public static bool IsGtmGARVEVANPin(GasketTargetType type, NODE_NUM nodeNum)
        {
            return (type == GasketTargetType.GTT_GTM && (nodeNum == MinMaxNodeNum(NODE_NUM.GTM_TIM0_INPUT_PIN, nodeNum, NODE_NUM.GTM_ATOM0_OUTPUT_PIN)));
        }

        /// <summary>
        /// True for eTPU targets when the node lies within the two bounds given to the clamp, or
        /// when it is the TCR clock node and isIncludeTcrClkPin is set. Other target types always
        /// give false.
        /// </summary>
        public static bool IsETpuInputPin(GasketTargetType type, NODE_NUM nodeNum, bool isIncludeTcrClkPin)
        {
            bool result = false;
            if (type == GasketTargetType.GTT_SIM_ETPU)
            {
                if (nodeNum == MinMaxNodeNum(NODE_NUM.GTM_TIM0_INPUT_PIN, nodeNum, NODE_NUM.ETPU_LAST_INPUT_PIN_NODE))
                {
                    result = true;
                }
                else if (isIncludeTcrClkPin && nodeNum == NODE_NUM.ETPU_TCRCLK_NODE)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// True for eTPU targets when the node lies between ETPU_FIRST_OUTPUT_PIN_NODE and
        /// ETPU_LAST_OUTPUT_PIN inclusive.
        /// </summary>
        public static bool IsETpuOutputPin(GasketTargetType type, NODE_NUM nodeNum)
        {
            return (type == GasketTargetType.GTT_SIM_ETPU && (nodeNum == MinMaxNodeNum(NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE, nodeNum, NODE_NUM.ETPU_LAST_OUTPUT_PIN)));
        }

        /// <summary>
        /// Returns the name of the first vector-override entry for the node, or an empty string
        /// when the vector file did not rename it.
        /// </summary>
        private static string GetVectorName(NODE_NUM nodeNum, List<Gasket.DigitalNodeDataHolder> digitalNodeList)
        {
            string vectorName = "";
            foreach (var digitalNode in digitalNodeList)
            {
                if (digitalNode.NodeNum == nodeNum && digitalNode.IsVectorOverride)
                {
                    vectorName = digitalNode.Name;
                    break;
                }
            }
            return vectorName;
        }

        /// <summary>
        /// Finds the first button of the same waveform type and target that shows this signal.
        /// Non-variable signals match by node number, only when it is not negative; variable kinds
        /// match by exact, case-sensitive raw name. On a match it returns PASS with the button's
        /// alias and, where the button supports them, its effective range and grid options or its
        /// eTPU mask, snap and GARVEVAN options. Unsupported ref values keep the caller's values. On
        /// FAIL the name is empty and the range is -1.
        /// </summary>
        public static PASSFAIL GetScopeInfo(List<WaveformWindowButton> scopeWaveforms, int findTargetIndex, int findNodeNum, string rawName, WAVEFORM_TYPE findWaveformType, out string waveformName, out bool isOverride, out float min, out float max, ref uint eTpuChanStateMask, ref bool isSnapToETpuChanFlags, ref bool isGarvevanViewEnabled, ref bool isShowGridLines, ref bool isShowHorizontalCursors)
        {
            PASSFAIL test = PASSFAIL.FAIL;
            waveformName     = "";
            isOverride       = false;
            min = max        = INVALID_MAX_MIN;

            foreach (WaveformWindowButton ws in scopeWaveforms)
            {
                bool isDigOrAna =  (ws.GetWaveformType() == findWaveformType);
                bool isTargetIndexMatch = findTargetIndex == ws.TargetIndex;
                if (isDigOrAna && isTargetIndexMatch)
                {
                    bool isMatchingNonVariable   = ((ws.GetNodeNum() == findNodeNum) && findNodeNum >= 0);
                    bool isMatchingVariableOrRaw = SignalsNames.IsVariableWaveform(findWaveformType) && ws.RawName == rawName;
                    if (isMatchingNonVariable || isMatchingVariableOrRaw)
                    {
                        waveformName = ws.GetAlias();
                        if (ws.IsMinMaxSupported)
                        {
                            ws.GridLines.GetEffectiveMinMax(out isOverride, out min, out max);
                            isShowGridLines = ws.IsShowGridlines;
                            isShowHorizontalCursors = ws.IsShowHorizontalCursors;
                        }
                        if (ws.IsETpuChanStateSupported)
                        {
                            eTpuChanStateMask = ws.ETpuChanStateMask;
                            isSnapToETpuChanFlags   = ws.IsSnapToETpuChanFlags;
                            isGarvevanViewEnabled   = ws.IsShowBehaviorVerification;
                        }
                        test = PASSFAIL.PASS;
                        break;
                    }
                }
            }
            return test;
        }

        /// <summary>
        /// The built-in name of a node: the first entry for it that is not a vector override, or an
        /// empty string.
        /// </summary>
        private string GetNonVectorOverridenName(NODE_NUM nodeNum, List<Gasket.DigitalNodeDataHolder> digitalNodeList)
        {
            string name = "";
            foreach (var digitalNode in digitalNodeList)
            {
                if (nodeNum == digitalNode.NodeNum && !digitalNode.IsVectorOverride)
                {
                    name = digitalNode.Name;
                    break;
                }
            }
            return name;
        }

        /// <summary>
        /// Builds 'vector [built-in]', with later entries for the node overwriting earlier ones.
        /// With a vector entry A and a built-in entry B this gives 'A [B]'; without a vector entry
        /// the result starts with ' ['.
        /// </summary>
        private static string GetPrettyName(NODE_NUM nodeNum, List<Gasket.DigitalNodeDataHolder> digitalNodeList)
        {
            string defaultName = "";
            string vectorName = "";
            foreach (var digitalNode in digitalNodeList)
            {
                if (digitalNode.NodeNum == nodeNum)
                {
                    if (digitalNode.IsVectorOverride)
                        vectorName = digitalNode.Name;
                    else
                        defaultName = digitalNode.Name;
                }
            }
            return vectorName + " [" + defaultName + "]";
        }

        /// <summary>
        /// Tests each edited name before applying it. The node's name is set to the text only while
        /// IsAnyClash runs and is then put back, so a rejected name never stays on the node. On a
        /// clash OK is disabled and the reason is explained. Otherwise the node, the button text
        /// and the button alias take the name, and the alias buttons are shown again.
        /// </summary>
        private void NameTextBox_TextChanged(object sender, EventArgs e)
        {
            WaveformTreeNode targetSignal = signalTreeView.SelectedNode as WaveformTreeNode;
            TextBox textBox = sender as TextBox;
            if (textBox != null && targetSignal != null)
            {
                string originalName = targetSignal.ScopeName;
                targetSignal.SetTempScopeName = textBox.Text;
                ExplicitOk.Enabled = (!IsAnyClash(true, false, out string errorMessage));
                targetSignal.SetTempScopeName = originalName;
                if (!ExplicitOk.Enabled)
                {
                    MainForm.Explain(errorMessage);
                }
                else
                {
                    targetSignal.SetNewScopeName(textBox.Text);
                    if (_scopeWaveform != null)
                    {
                        _scopeWaveform.Text = textBox.Text;
                        _scopeWaveform.SetAlias(textBox.Text, true);
                    }

                    {
                        List<Gasket.DigitalNodeDataHolder> digitalNodeList = Gasket.GetDigitalNodeData(targetSignal.TargetIndex);
                        NODE_NUM nodeNum  = targetSignal.DigitalNodeNum;
                        string scopeName  = targetSignal.ScopeName;
                        string rawName    = targetSignal.RawName;
                        string vectorName = GetVectorName(nodeNum, digitalNodeList);

                        // The built-in button is enabled only when the name differs from the
                        // built-in one and no vector name exists; the vector button only when a
                        // vector name exists and differs. For example, with built-in name A, no
                        // vector name and alias B, only the built-in button is enabled.
                        bool isRawEqual    = (AshUtil.StrEqualsCaseIgnore(scopeName, rawName) ? true : false );
                        bool isVectorValid = (AshUtil.IsValidStr(vectorName)                ? true : false );
                        bool isVectorEqual = (AshUtil.StrEqualsCaseIgnore(scopeName, vectorName) ? true : false );

                        useBuiltInNameBtn.Visible = AshUtil.IsValidStr(rawName);
                        useBuiltInNameBtn.Enabled = !isRawEqual && !isVectorValid; 
                        useVectorNameBtn .Visible = AshUtil.IsValidStr(vectorName);
                        useVectorNameBtn .Enabled = isVectorValid && !isVectorEqual;
                    }
                }
            }
        }

        // CTargetLogic::IsNameClash()
        private bool IsVectorOrRawNameClash(string name, TreeNodeCollection nodes, WaveformTreeNode waveformTreeNode, out string errorMessage)
        {
            // Searches depth first and compares without case: a name clashes when it equals
            // another node's vector-file name or built-in name. Once a clash is found the rest of
            // the tree is skipped, and errorMessage keeps that clash's text.
            bool isClash = false;
            errorMessage = "";
            foreach (TreeNode  tn1 in nodes)
            {
                // Nodes with children are only searched through, never compared themselves.
                if (tn1.Nodes.Count > 0 && !isClash)
                {
                    if (IsVectorOrRawNameClash(name, tn1.Nodes, waveformTreeNode,out errorMessage))
                    {
                        isClash = true;
                    }
                }
                else if (!isClash)
                {
                    WaveformTreeNode tn = tn1 as WaveformTreeNode;
                    if (tn != null)
                    {
                        if (AshUtil.StrEqualsCaseIgnore(name, tn.VectorName))
                        {
                            // A vector-name match is allowed when both nodes are digital with the
                            // same AnalogNodeNum, or when it is this very node.
                            bool isSameNode = (waveformTreeNode.WaveformType == WAVEFORM_TYPE.Digital) && (tn.WaveformType == WAVEFORM_TYPE.Digital) && (tn.AnalogNodeNum == waveformTreeNode.AnalogNodeNum);
                            // Is this the SAME node (based on the node name)
                            if (tn == waveformTreeNode)
                            {
                                isSameNode = true;
                            }
                            if (!isSameNode)
                            {
                                isClash = true;
                                errorMessage = "The name '" + name + "' clashes with a name assigned by the 'node' command in the vector fileand therefore cannot be used as an alias, sorry.";
                            }
                        }
                        if (AshUtil.StrEqualsCaseIgnore(name, tn.RawName))
                        {
                            // A built-in-name match is allowed for this very node, or when both
                            // nodes have the same type, that type is digital or AnalogDegrees, and
                            // their AnalogNodeNum is the same.
                            bool isSameNode = (waveformTreeNode.WaveformType == tn.WaveformType) && ((tn.WaveformType == WAVEFORM_TYPE.Digital) || (tn.WaveformType == WAVEFORM_TYPE.AnalogDegrees)) && (tn.AnalogNodeNum == waveformTreeNode.AnalogNodeNum);
                            // Is this the SAME node (based on the node name)
                            if (tn == waveformTreeNode)
                            {
                                isSameNode = true;
                            }
                            if (!isSameNode)
                            {
                                isClash = true;
                                errorMessage = "The name '" + name + "' clashes with a built-in name and therefore cannot be used as an alias, sorry.";
                            }
                        }
                    }
                }
            }
            return isClash;
        }

        // CTargetLogic::EnsureUniqueNodeNames()
        private void FixAnyAliasedNameClashes(string name, TreeNodeCollection nodes, WaveformTreeNode waveformTreeNode)
        {
            // Searches depth first: any aliased node whose alias equals name (compared without
            // case) loses its alias, so the new alias is left unique. Nodes that pass the digital
            // same-node test are left alone.
            foreach (TreeNode tn1 in nodes)
            {
                if (tn1.Nodes.Count > 0)
                {
                    FixAnyAliasedNameClashes(name, tn1.Nodes, waveformTreeNode);
                }
                else
                {
                    WaveformTreeNode tn = tn1 as WaveformTreeNode;
                    if (tn != null)
                    {
                        if (AshUtil.StrEqualsCaseIgnore(name, tn.ScopeName))
                        {
                            bool isSameNode = (waveformTreeNode.WaveformType == WAVEFORM_TYPE.Digital) && (tn.WaveformType == WAVEFORM_TYPE.Digital) && (tn.AnalogNodeNum == waveformTreeNode.AnalogNodeNum);
                            bool isAliased = tn.IsAliased();
                            if(!isSameNode && isAliased)
                            {
                                tn.RemoveAlias();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs before the tree selection moves. When moving from one signal node to another,
        /// neither of them off, it runs the full clash check with alert and fix, and cancels the
        /// move on a clash. Moves to or from the off node are never checked.
        /// </summary>
        private void SignalTreeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            TreeView tv = sender as TreeView;
            if (tv != null && e != null)
            {
                WaveformTreeNode waveformNode = tv.SelectedNode as WaveformTreeNode;
                if (waveformNode != null)
                {
                    WaveformTreeNode selectedNode = e.Node as WaveformTreeNode;
                    if (selectedNode != null)
                    {
                        if (!waveformNode.IsOff && !selectedNode.IsOff)
                        {
                            bool isAlertUserOnClash = (true);
                            bool isFixOnClash = (true);
                            if (IsAnyClash(isAlertUserOnClash, isFixOnClash, out string errorMessage))
                            {
                                e.Cancel = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the selected node's name in order. Variables never clash. Next comes the window's
        /// own check, which may fix clashes when isFixOnClash is set, then the vector-file and
        /// built-in names in the tree. Only when no clash is found and isFixOnClash is set are
        /// matching aliases removed from other nodes. A clash shows a message box when
        /// isAlertUserOnClash is set.
        /// </summary>
        private bool IsAnyClash(bool isAlertUserOnClash, bool isFixOnClash, out string errorMessage)
        {
            bool isClash = false;
            errorMessage = "";
            WaveformTreeNode selectedTreeNode = signalTreeView.SelectedNode as WaveformTreeNode;
            if (selectedTreeNode != null)
            {
                if (selectedTreeNode.IsVariable)
                {
                    isClash = false;
                }
                else if (_logicAnalyzerWindow.IsNameClash(selectedTreeNode, isFixOnClash, out errorMessage))
                {
                    isClash = true;
                }
                else if (IsVectorOrRawNameClash(nameTextBox.Text, signalTreeView.Nodes, selectedTreeNode, out errorMessage))
                {
                    isClash = true;
                }
                else
                {
                    if (isFixOnClash)
                    {
                        FixAnyAliasedNameClashes(nameTextBox.Text, signalTreeView.Nodes, selectedTreeNode);
                    }
                }

                if (isClash && isAlertUserOnClash)
                {
                    MessageBox.Show(errorMessage, "Signal Name Clash", MessageBoxButtons.OK);
                }
            }
            return isClash;
        }

        /// <summary>
        /// Gives the window back the states snapshotted in the constructor and refreshes the
        /// button's name. The tree expansion and scroll position are saved even on Cancel.
        /// </summary>
        private void ExplicitCancel_Click(object sender, EventArgs e)
        {
            _logicAnalyzerWindow.RestoreOriginalWaveformStates(_originalWaveforms, _originalUnusedWaveforms);
            _scopeWaveform.UpdateNodeName();
            _treeNodePersistance.Save(this.signalTreeView);
            // Kept in a static field, so the next dialog reopens at this scroll position.
            _treeNodeScrollPosition = SafeNativeMethods.GetScrollPos(this.signalTreeView.Handle, SB_VERT);
        }

        /// <summary>
        /// For any result other than Cancel, a remaining clash keeps the dialog open after alerting
        /// and fixing. Otherwise, customised nodes that no visible button shows are handed to the
        /// window, and the tree state and scroll position are saved.
        /// </summary>
        private void WaveformSignalOptionsDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.Cancel)
            {
                 if (signalTreeView.SelectedNode is WaveformTreeNode && IsAnyClash(true, true, out string errorMessage))
                 {
                    e.Cancel = true;
                 }
                 else
                 {
                    List<WaveformWindowButton> unusedWaveforms = new List<WaveformWindowButton>();
                    SaveUnusedNames(this.signalTreeView.Nodes, ref unusedWaveforms);
                    _logicAnalyzerWindow.SetUnusedNames(unusedWaveforms);
                    _treeNodePersistance.Save(this.signalTreeView);
                    _treeNodeScrollPosition = SafeNativeMethods.GetScrollPos(this.signalTreeView.Handle, SB_VERT);
                }
            }
        }
    }
}

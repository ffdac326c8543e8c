/*
 * Builds a dialog that chooses which signal one logic-analyzer scope channel shows, and edits that
 * channel's alias, vertical range, latch overlay mask and behavior-verification flag. The
 * constructor first takes a snapshot of the passed Scope_Chan_List. It then fills the tree with an
 * [OFF] root, followed by one root per target that Gasket reports; each root holds the target's
 * scope-channel nodes plus grouped signal nodes for GTT_SIM_ETPU and GTT_MC33816 targets.
 * Selecting a node restores the snapshot, writes the new node into the live channel through
 * GetValues, and refreshes the side panels; most edits go straight into the live channel and
 * repaint the analyzer tab. Cancel copies the snapshot back, while Ok and leaving the name box
 * commit the alias; static fields keep the dialog's offset and size between openings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    internal partial class LogicAnalyzerChannelDlg : Form
    {
        #region Instances
        /// <summary>
        /// Text of the tree's first root. IsOffNode and SetWaveformName compare node text against
        /// it, so the off state is recognised by text, not by reference.
        /// </summary>
        private const string OFF_STR = "[OFF]";
        /// <summary>
        /// Length of every per-target list array below; the target index returned by
        /// Gasket.GetTarget is used directly as the array index.
        /// </summary>
        private const int MAX_TARGET_CNT = 10;

        /// <summary>
        /// Dialog offset from the main form and last size, shared by all instances so each new
        /// dialog reopens where the last one was left. A width or height of -1 means no size has
        /// been recorded yet.
        /// </summary>
        private static int _lastX = 100;
        private static int _lastY = 100;
        private static int _lastWidth = -1;
        private static int _lastHeight = -1;
        private MainForm _form;
        /// <summary>
        /// Window that owns the scope channels; it supplies channel names, eTPU channel names and
        /// auto-range values, and its tab page is repainted after each edit.
        /// </summary>
        private LogicAnalyzerWindow _logicAnalyzerWindow;
        /// <summary>
        /// Live channel being edited. Changes are written into it as the user works, not only when
        /// Ok is pressed.
        /// </summary>
        private Scope_Chan_List _scopeChan;
        /// <summary>
        /// Snapshot of _scopeChan taken in the constructor. Cancel and every new tree selection
        /// copy it back, so only the last selected node's changes survive; a symbol deletion
        /// refreshes it.
        /// </summary>
        private Scope_Chan_List _scopeChanOriginalCopy = new Scope_Chan_List();
        /// <summary>
        /// Node whose values are currently applied to _scopeChan; AfterSelect compares against it
        /// to ignore reselection of the same node.
        /// </summary>
        private WaveformTreeNode _selectedNode;
        /// <summary>
        /// The [OFF] root, always at tree index 0, which is why GetNodeTarget subtracts one from a
        /// root's index.
        /// </summary>
        private WaveformTreeNode _offNode;
        /// <summary>
        /// Node the channel showed when the dialog opened, or null when nothing matched and the
        /// channel was not already off; together with _leftOriginal it decides whether the stored
        /// override range is shown.
        /// </summary>
        private WaveformTreeNode _originalNode;
        /// <summary>
        /// Set as soon as any node other than the original reaches SetAnalogDiscreteRangeControl
        /// and never cleared, so returning to the original node later loads Gasket default ranges
        /// instead of the channel's override range.
        /// </summary>
        private bool _leftOriginal;
        /// <summary>
        /// Override range the channel held when the dialog opened.
        /// </summary>
        private float _originalMax;
        private float _originalMin;
        /// <summary>
        /// Per-target node tables from Gasket.GetAllNodeData. The three lists are parallel, with
        /// index j describing one node in each; an override entry shares its node number with a
        /// non-override entry that supplies its bracketed raw name.
        /// </summary>
        private List<string>[] _nodeNameLists = new List<string>[MAX_TARGET_CNT];
        private List<int>[] _nodeNumLists = new List<int>[MAX_TARGET_CNT];
        private List<bool>[] _overrideLists = new List<bool>[MAX_TARGET_CNT];
        /// <summary>
        /// Per-target parallel analog tables from AnalogDataStorageMgr, filled only for
        /// GTT_MC33816 targets.
        /// </summary>
        private List<string>[] _analogNodeNameLists = new List<string>[MAX_TARGET_CNT];
        private List<string>[] _unitNameLists = new List<string>[MAX_TARGET_CNT];
        private List<float>[] _analogMinValueLists = new List<float>[MAX_TARGET_CNT];
        private List<float>[] _analogMaxValueLists = new List<float>[MAX_TARGET_CNT];
        private List<int>[] _analogNodeNumLists = new List<int>[MAX_TARGET_CNT];
        private List<bool>[] _analogOverrideLists = new List<bool>[MAX_TARGET_CNT];
        /// <summary>
        /// Per-target parallel discrete tables from Gasket.GetAllDiscreteNodes, filled for both
        /// grouped target types. The availability list greys nodes out, and the state-machine list
        /// picks the subgroup.
        /// </summary>
        private List<string>[] _discreteNodeNameLists = new List<string>[MAX_TARGET_CNT];
        private List<int>[] _discreteNodeNumLists = new List<int>[MAX_TARGET_CNT];
        private List<DISCRETE_NODE_DATA_TYPES>[] _dataTypeLists = new List<DISCRETE_NODE_DATA_TYPES>[MAX_TARGET_CNT];
        private List<float>[] _discreteMinValueLists = new List<float>[MAX_TARGET_CNT];
        private List<float>[] _discreteMaxValueLists = new List<float>[MAX_TARGET_CNT];
        private List<bool>[] _availableLists = new List<bool>[MAX_TARGET_CNT];
        private List<int>[] _chanHintLists = new List<int>[MAX_TARGET_CNT];
        private List<bool>[] _isSMNodeLists = new List<bool>[MAX_TARGET_CNT];
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the whole tree once, finds the node for the channel's current scope number, and
        /// shows that node's settings in the side panels.
        /// </summary>
        public LogicAnalyzerChannelDlg(MainForm form, LogicAnalyzerWindow law, Scope_Chan_List sc)
        {
            // Must run first, because every control field used below is created here.
            InitializeComponent();

            // Open this dialog at the last position it was opened in.
            Point formPos = MainForm.Form.Location;
            // The position is relative to the main form, so the dialog keeps its offset if the
            // main form moved. Example: main form at (200,50) with a saved offset of (100,100)
            // opens the dialog at (300,150).
            Location = new Point(formPos.X + _lastX, formPos.Y + _lastY);
            // Size is restored only after a resize was recorded and both dimensions exceed 100, so
            // the first opening uses the designer size.
            if (_lastWidth > 100 && _lastHeight > 100)
            {
                int _lastHeight2 = _lastHeight;
                Width = _lastWidth;
                Height = _lastHeight2;
            }

            _form = form;
            _logicAnalyzerWindow = law;
            _scopeChan = sc;
            // The snapshot is taken before any handler can change the channel, so Cancel restores
            // exactly the state passed in.
            _scopeChan.CopyDataTo(_scopeChanOriginalCopy);

            ExplicitOk.Click += new EventHandler(ExplicitOk_Click);
            ExplicitCancel.Click += new EventHandler(ExplicitCancel_Click);
            // Both range boxes share one handler, which writes the pair as the channel's override
            // range whenever both parse.
            maxValueTextBox.TextChanged += new EventHandler(minMaxValueTextBox_Changed);
            minValueTextBox.TextChanged += new EventHandler(minMaxValueTextBox_Changed);
            // Gives the tree the Delete-key handling that removes discrete symbol nodes.
            treeView1.PreviewKeyDown += new PreviewKeyDownEventHandler(treeView1_PreviewKeyDown);

            // Setting this raises CheckedChanged, which writes the same value back into the
            // channel and repaints.
            garvevanCheckbox.Checked = sc.GarvevanEnable;

            WaveformTreeNode selectedNode = null;
            treeView1.Nodes.Clear();
            // The off root is added first so that target roots start at tree index 1;
            // GetNodeTarget depends on this order.
            treeView1.Nodes.Add(_offNode = new WaveformTreeNode(OFF_STR, -1));
            // Targets are enumerated until Gasket.GetTarget returns non-zero; the bound only caps
            // the number of attempts.
            for (int i = 0; i < MAX_TARGET_CNT *10; i++)
            {
                {
                    string name = "";
                    GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                    // The first failing index ends enumeration, so targets are taken as numbered
                    // contiguously from 0.
                    if ((int)Gasket.GetTarget(i, ref name, ref gtt) != 0)
                    {
                        break;
                    }
                    {
                        var withBlock5 = treeView1.Nodes;
                        // Root node for target i, which sits at tree index i+1.
                        WaveformTreeNode tn = new WaveformTreeNode(name, -1);   //WaveformTreeNode object
                        withBlock5.Add(tn);
                        // Tries scope channels 0 to 29 of this target; any channel for which
                        // GetScopeChannelNames returns non-zero gets no node.
                        for (int j = 0; j < 30; j++)
                        {
                            string rawName;
                            string name2;
                            int nodeNum;
                            bool isAnalog;
                            bool isDiscrete;
                            int etpuChannelHint;
                            if ((int)_logicAnalyzerWindow.GetScopeChannelNames(i, j, out rawName, out name2, out nodeNum, out isAnalog, out isDiscrete, out etpuChannelHint) == 0)
                            {
                                {
                                    WaveformTreeNode NN = new WaveformTreeNode(name2, nodeNum);
                                    NN._rawName = rawName;
                                    // A discrete channel with a channel hint has the eTPU channel
                                    // name put inside the brackets. For display name A, channel C
                                    // and raw name r, the text becomes "A [C.r]"; otherwise it
                                    // becomes "A [r]".
                                    if (isDiscrete && etpuChannelHint >= 0)
                                    {
                                        string chanName = _logicAnalyzerWindow.GetETpuChannelName(i, etpuChannelHint);
                                        NN.Text += " [" + chanName + "." + NN._rawName + "]";
                                    }
                                    else
                                    {
                                        NN.Text += " [" + NN._rawName + "]";
                                    }
                                    // A scope-channel node is flagged as an eTPU IO node only on
                                    // GTT_SIM_ETPU targets, when it is neither analog nor discrete
                                    // and its node number is 0 to 64 inclusive. This flag alone
                                    // enables the latch overlay list.
                                    NN._isETpuIONode = (gtt == GasketTargetType.GTT_SIM_ETPU)
                                        && !isAnalog
                                        && !isDiscrete
                                        && nodeNum >= 0
                                        && !(nodeNum > 64);
                                    NN._isAnalog = isAnalog;
                                    NN._isDiscrete = isDiscrete;
                                    tn.Nodes.Add(NN);
                                    // j is the scope channel number, so the node for the channel
                                    // being edited becomes the initial selection. If several
                                    // targets match, the last one wins.
                                    if (j == sc.GetScopeNum())
                                    {
                                        selectedNode = NN;
                                    }
                                }
                            }
                        }

                        // Loaded for every target, but only the two grouped target types below
                        // read these lists.
                        Gasket.GetAllNodeData(i, out _nodeNameLists[i], out _nodeNumLists[i], out _overrideLists[i]);

                        if (gtt == GasketTargetType.GTT_SIM_ETPU)
                        {
                            // Vector Nodes lists override entries. Each entry is labeled with the
                            // raw name of the non-override entry that shares its node number.
                            WaveformTreeNode vectorNode = new WaveformTreeNode("Vector Nodes", -1);
                            vectorNode._nonSelectable = true;
                            tn.Nodes.Add(vectorNode);

                            for (int j = 0; j < _nodeNameLists[i].Count; j++)
                            {
                                // Override entries with any of these node numbers are left out of
                                // the vector group.
                                if (_nodeNumLists[i][j] != 122 &&
                                    _nodeNumLists[i][j] != 123 &&
                                    _nodeNumLists[i][j] != 124 &&
                                    _nodeNumLists[i][j] != 125 &&
                                    _nodeNumLists[i][j] != 126 &&
                                    _nodeNumLists[i][j] != 127 &&
                                    _nodeNumLists[i][j] != 110 &&
                                    _nodeNumLists[i][j] != 111 &&
                                    _overrideLists[i][j])
                                {
                                    WaveformTreeNode wN = new WaveformTreeNode(_nodeNameLists[i][j], _nodeNumLists[i][j]);
                                    wN._vectorOverride = true;
                                    // Vector overrides numbered 0 to 63 get the IO flag, so they
                                    // get a latch overlay list; both ranges set the same flag.
                                    if (_nodeNumLists[i][j] >= 0 && _nodeNumLists[i][j] < 32)
                                    {
                                        wN._isETpuIONode = true;
                                    }
                                    else if (_nodeNumLists[i][j] >= 32 && _nodeNumLists[i][j] < 64)
                                    {
                                        wN._isETpuIONode = true;
                                    }

                                    // Scans the whole table for the matching non-override entry.
                                    // If several match, the text gains one bracket per match and
                                    // _rawName keeps the last one.
                                    for (int k = 0; k < _nodeNumLists[i].Count; k++)
                                    {
                                        if (!_overrideLists[i][k] && _nodeNumLists[i][k] == _nodeNumLists[i][j])
                                        {
                                            wN._rawName = _nodeNameLists[i][k];
                                            wN.Text += " [" + wN._rawName + "]";
                                        }
                                    }

                                    vectorNode.Nodes.Add(wN);
                                }
                            }

                            // create eTPU group stuff.
                            WaveformTreeNode inPinNode = new WaveformTreeNode("Input Pin Nodes", -1);
                            // Group nodes are marked non-selectable so that IsLeafNode rejects
                            // them even when they end up with no children.
                            inPinNode._nonSelectable = true;
                            tn.Nodes.Add(inPinNode);
                            WaveformTreeNode outPinNode = new WaveformTreeNode("Output Pin Nodes", -1);
                            outPinNode._nonSelectable = true;
                            tn.Nodes.Add(outPinNode);

                            WaveformTreeNode threadNode = new WaveformTreeNode("Thread Nodes", -1);
                            threadNode._nonSelectable = true;
                            tn.Nodes.Add(threadNode);
                            WaveformTreeNode angleModeNode = new WaveformTreeNode("Angle Mode Nodes", -1);
                            angleModeNode._nonSelectable = true;
                            tn.Nodes.Add(angleModeNode);
                            WaveformTreeNode counterNode = new WaveformTreeNode("Counter Nodes", -1);
                            counterNode._nonSelectable = true;

                            WaveformTreeNode garvevanNode = new WaveformTreeNode("GARVEVAN Nodes", -1);
                            garvevanNode._nonSelectable = true;
                            tn.Nodes.Add(garvevanNode);

                            // Each non-override entry is filed by node number: 0 to 31 and 64
                            // under Input Pin Nodes, 32 to 63 under Output Pin Nodes, 112 to 121
                            // under Thread Nodes, 99 to 107 under Angle Mode Nodes, and 80 and 81
                            // under GARVEVAN Nodes. Any other number is not shown.
                            for (int j = 0; j < _nodeNameLists[i].Count; j++)
                            {
                                if (!_overrideLists[i][j])
                                {
                                    WaveformTreeNode wN = new WaveformTreeNode(_nodeNameLists[i][j], _nodeNumLists[i][j]);

                                    if (((_nodeNumLists[i][j] >= 0 && _nodeNumLists[i][j] < 32) ||
                                        _nodeNumLists[i][j] == 64))
                                    {
                                        // Node 64 joins the input group without the IO flag, so
                                        // selecting it gives no latch overlay list.
                                        if (_nodeNumLists[i][j] != 64)
                                        {
                                            wN._isETpuIONode = true;
                                        }
                                        inPinNode.Nodes.Add(wN);
                                    }
                                    else if (_nodeNumLists[i][j] >= 32 && _nodeNumLists[i][j] < 64)
                                    {
                                        wN._isETpuIONode = true;
                                        outPinNode.Nodes.Add(wN);
                                    }
                                    else if (_nodeNumLists[i][j] >= 112 && _nodeNumLists[i][j] <= 121)
                                    {
                                        threadNode.Nodes.Add(wN);
                                    }
                                    else if (_nodeNumLists[i][j] >= 99 && _nodeNumLists[i][j] <= 107)
                                    {
                                        angleModeNode.Nodes.Add(wN);
                                    }
                                    else if (_nodeNumLists[i][j] == 80 || _nodeNumLists[i][j] == 81)
                                    {
                                        garvevanNode.Nodes.Add(wN);
                                    }
                                }
                            }

                            WaveformTreeNode discreteNode = new WaveformTreeNode("Discrete Nodes", -1);
                            discreteNode._nonSelectable = true;
                            tn.Nodes.Add(discreteNode);
                            WaveformTreeNode stateMachineNode = new WaveformTreeNode("State Machine Nodes", -1);
                            stateMachineNode._nonSelectable = true;
                            discreteNode.Nodes.Add(stateMachineNode);
                            WaveformTreeNode symbolNode = new WaveformTreeNode("Symbol Nodes", -1);
                            symbolNode._nonSelectable = true;
                            discreteNode.Nodes.Add(symbolNode);

                            // Refills this target's discrete tables; the same call is repeated in
                            // the GTT_MC33816 branch.
                            Gasket.GetAllDiscreteNodes(i, out _discreteNodeNameLists[i], out _discreteNodeNumLists[i],
                                out _dataTypeLists[i], out _discreteMinValueLists[i], out _discreteMaxValueLists[i], out _availableLists[i],
                                out _chanHintLists[i], out _, out _isSMNodeLists[i], out _, out _, out _);
                            for (int j = 0; j < _discreteNodeNameLists[i].Count; j++)
                            {
                                string chanHint = "";
                                // A negative hint means no prefix. With a hint, the display text
                                // becomes "channel.name", while _rawName keeps the bare name used
                                // for Gasket lookups and for symbol deletion.
                                if (_chanHintLists[i][j] >= 0)
                                {
                                    string chanName = _logicAnalyzerWindow.GetETpuChannelName(i, _chanHintLists[i][j]);
                                    chanHint = chanName + ".";
                                }

                                WaveformTreeNode wN = new WaveformTreeNode(chanHint + _discreteNodeNameLists[i][j], _discreteNodeNumLists[i][j]);
                                wN._rawName = _discreteNodeNameLists[i][j];
                                wN._isDiscrete = true;

                                // Unavailable symbols are only greyed out; they stay selectable,
                                // and the range controls then lock their inputs.
                                if (!_availableLists[i][j])
                                {
                                    wN.ForeColor = Color.Gray;
                                }

                                // The state-machine flag sends the node to the State Machine
                                // group; everything else goes under Symbol Nodes, the only group
                                // whose leaves Delete can remove.
                                if (_isSMNodeLists[i][j])
                                {
                                    stateMachineNode.Nodes.Add(wN);
                                }
                                else
                                {
                                    symbolNode.Nodes.Add(wN);
                                }
                            }
                        }
                        else if (gtt == GasketTargetType.GTT_MC33816)
                        {
                            // create vector nodes
                            WaveformTreeNode vectorNode = new WaveformTreeNode("Vector Nodes", -1);
                            vectorNode._nonSelectable = true;
                            tn.Nodes.Add(vectorNode);

                            // Unlike the eTPU branch, every override entry is listed, with no
                            // excluded numbers and no IO flag.
                            for (int j = 0; j < _nodeNameLists[i].Count; j++)
                            {
                                if (_overrideLists[i][j])
                                {
                                    WaveformTreeNode nN = new WaveformTreeNode(_nodeNameLists[i][j], _nodeNumLists[i][j]);
                                    for (int k = 0; k < _nodeNumLists[i].Count; k++)
                                    {
                                        if (!_overrideLists[i][k] && _nodeNumLists[i][k] == _nodeNumLists[i][j])
                                        {
                                            nN._rawName = _nodeNameLists[i][k];
                                            nN.Text += " [" + nN._rawName + "]";
                                        }
                                    }
                                    vectorNode.Nodes.Add(nN);
                                }
                            }

                            //create high-side pre-driver nodes
                            WaveformTreeNode hspdNode = new WaveformTreeNode("High-side Pre-drivers", -1);
                            hspdNode._nonSelectable = true;
                            tn.Nodes.Add(hspdNode);

                            //create low-side pre driver nodes
                            WaveformTreeNode lspdNode = new WaveformTreeNode("Low-side Pre-drivers", -1);
                            lspdNode._nonSelectable = true;
                            tn.Nodes.Add(lspdNode);

                            //create current sense comparator nodes
                            WaveformTreeNode csNode = new WaveformTreeNode("Current Sense Comparators", -1);
                            csNode._nonSelectable = true;
                            tn.Nodes.Add(csNode);

                            //create control nodes
                            WaveformTreeNode controlNode = new WaveformTreeNode("Control Nodes", -1);
                            controlNode._nonSelectable = true;
                            tn.Nodes.Add(controlNode);

                            //create start signal nodes;
                            WaveformTreeNode startNode = new WaveformTreeNode("Start Signal Nodes", -1);
                            startNode._nonSelectable = true;
                            tn.Nodes.Add(startNode);

                            //create counter nodes
                            WaveformTreeNode counterNode = new WaveformTreeNode("Counter Nodes", -1);
                            counterNode._nonSelectable = true;
                            tn.Nodes.Add(counterNode);

                            //create flag nodes
                            WaveformTreeNode flagNode = new WaveformTreeNode("Flag Nodes", -1);
                            flagNode._nonSelectable = true;
                            tn.Nodes.Add(flagNode);

                            for (int j = 0; j < _nodeNameLists[i].Count; j++)
                            {
                                if (!_overrideLists[i][j])
                                {
                                    WaveformTreeNode wN = new WaveformTreeNode(_nodeNameLists[i][j], _nodeNumLists[i][j]);

                                    //adds node to proper group
                                    //high-side pre-drivers
                                    if (_nodeNumLists[i][j] >= 0 && _nodeNumLists[i][j] <= 4)
                                    {
                                        hspdNode.Nodes.Add(wN);
                                    }
                                    //low-side pre-drivers
                                    if (_nodeNumLists[i][j] >= 5 && _nodeNumLists[i][j] <= 11)
                                    {
                                        lspdNode.Nodes.Add(wN);
                                    }
                                    //current sense comparators
                                    if (_nodeNumLists[i][j] >= 12 && _nodeNumLists[i][j] <= 17)
                                    {
                                        csNode.Nodes.Add(wN);
                                    }
                                    //control nodes
                                    if (_nodeNumLists[i][j] >= 19 && _nodeNumLists[i][j] <= 26)
                                    {
                                        controlNode.Nodes.Add(wN);
                                    }
                                    //start nodes
                                    if (_nodeNumLists[i][j] >= 32 && _nodeNumLists[i][j] <= 37)
                                    {
                                        startNode.Nodes.Add(wN);
                                    }
                                    //flags
                                    if (_nodeNumLists[i][j] >= 38 && _nodeNumLists[i][j] <= 40)
                                    {
                                        flagNode.Nodes.Add(wN);
                                    }
                                    //counters
                                    if (_nodeNumLists[i][j] >= 41 && _nodeNumLists[i][j] <= 44)
                                    {
                                        counterNode.Nodes.Add(wN);
                                    }
                                }
                            }

                            WaveformTreeNode analogNode = new WaveformTreeNode("Analog Nodes", -1);
                            analogNode._nonSelectable = true;
                            tn.Nodes.Add(analogNode);

                            // Analog nodes exist only for GTT_MC33816 targets; the analog flag
                            // makes them use the range controls instead of the behavior
                            // verification group.
                            List<AnalogNodeData> analogNodes = AnalogDataStorageMgr.GetNodeList();
                            _analogNodeNameLists[i] = analogNodes.ConvertAll(a => a.DefaultName);
                            _analogNodeNumLists[i] = analogNodes.ConvertAll(a => (int)a.NodeNum);
                            for (int j = 0; j < _analogNodeNameLists[i].Count; j++)
                            {
                                WaveformTreeNode wN = new WaveformTreeNode(_analogNodeNameLists[i][j], _analogNodeNumLists[i][j]);
                                wN._isAnalog = true;
                                analogNode.Nodes.Add(wN);
                            }

                            WaveformTreeNode discreteNode = new WaveformTreeNode("Discrete Nodes", -1);
                            discreteNode._nonSelectable = true;
                            tn.Nodes.Add(discreteNode);
                            WaveformTreeNode stateMachineNode = new WaveformTreeNode("State Machine Nodes", -1);
                            stateMachineNode._nonSelectable = true;
                            discreteNode.Nodes.Add(stateMachineNode);
                            WaveformTreeNode symbolNode = new WaveformTreeNode("Symbol Nodes", -1);
                            symbolNode._nonSelectable = true;
                            discreteNode.Nodes.Add(symbolNode);

                            Gasket.GetAllDiscreteNodes(i, out _discreteNodeNameLists[i], out _discreteNodeNumLists[i],
                                out _dataTypeLists[i], out _discreteMinValueLists[i], out _discreteMaxValueLists[i], out _availableLists[i],
                                out _chanHintLists[i], out _, out _isSMNodeLists[i], out _, out _, out _);
                            // Same grouping as the eTPU branch, but the text gets no channel-hint
                            // prefix.
                            for (int j = 0; j < _discreteNodeNameLists[i].Count; j++)
                            {
                                WaveformTreeNode wN = new WaveformTreeNode(_discreteNodeNameLists[i][j], _discreteNodeNumLists[i][j]);
                                wN._isDiscrete = true;

                                if (!_availableLists[i][j])
                                {
                                    wN.ForeColor = Color.Gray;
                                }

                                if (_isSMNodeLists[i][j])
                                {
                                    stateMachineNode.Nodes.Add(wN);
                                }
                                else
                                {
                                    symbolNode.Nodes.Add(wN);
                                }
                            }
                        }

                        // Each target root is expanded so its groups are visible when the dialog
                        // opens.
                        tn.Expand();
                    }
                }
            }

            // When no scope channel matched, the dialog starts on [OFF].
            if (selectedNode == null)
            {
                selectedNode = _offNode;
            }
            treeView1.SelectedNode = selectedNode;
            _selectedNode = selectedNode;
            _originalNode = selectedNode;
            // When falling back to [OFF] while the channel's text is not [OFF], no node counts as
            // the original. The stored override range is then never shown.
            if (ReferenceEquals(selectedNode, _offNode))
            {
                if (sc.Text != OFF_STR)
                {
                    _originalNode = null;
                }
            }

            // Setting the range boxes here raises their TextChanged handler, which may write the
            // displayed bounds back as the channel's override range.
            SetWaveformName(_selectedNode);
            SetChannelLatchViewEnableList(_selectedNode, _scopeChan.ChanStateMask);
            _originalMax = _scopeChan.OverrideMaxValue;
            _originalMin = _scopeChan.OverrideMinValue;
            SetAnalogDiscreteRangeControl(_selectedNode);
            // Focus goes to the alias box only when a real signal is preselected.
            if (_selectedNode != null && _selectedNode.Text != OFF_STR)
            {
                ActiveControl = nameTextBox;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the latch overlay list from the analyzer window's channel names and preselects
        /// item k when bit k of mask is set; for example, mask 5 (binary 101) selects items 0 and
        /// 2. Nodes without the IO flag get an empty, disabled list.
        /// </summary>
        private void SetChannelLatchViewEnableList(WaveformTreeNode tn, uint mask)
        {
            if (tn == null)
            {
                return;
            }

            int targNum = GetNodeTarget(tn);
            string name = "";
            GasketTargetType gtt = GasketTargetType.GTT_INVALID;
            Gasket.GetTarget(targNum, ref name, ref gtt);

            if (!IsETpuIONode(tn))
            {
                chanStateGroupBox.Enabled = false;
                chanNodeListBox.Items.Clear();
                return;
            }

            chanStateGroupBox.Enabled = true;
            chanNodeListBox.Items.Clear();
            foreach (string chanName in _logicAnalyzerWindow._chanNodeDataText)
            {
                // Each selection raises SelectedIndexChanged, which rebuilds ChanStateMask from
                // the items selected so far. mask is a value copied in before the rebuild, so
                // those writes don't change which items get selected.
                ListBox.SelectedIndexCollection selectedIndices = new ListBox.SelectedIndexCollection(chanNodeListBox);
                int newIndex = chanNodeListBox.Items.Add(chanName);
                if ((mask & (1 << newIndex)) != 0)
                {
                    selectedIndices.Add(newIndex);
                }
            }
        }

        /// <summary>
        /// Shows the range controls for analog or discrete nodes; other leaves get the behavior
        /// verification group instead. Bounds come from the channel's override range only while the
        /// original node is still shown and the channel has an override range; otherwise they come
        /// from Gasket's defaults looked up by raw name.
        /// </summary>
        private void SetAnalogDiscreteRangeControl(WaveformTreeNode tn)
        {
            // Runs before the null check, so any other node, null included, marks the original as
            // left.
            if (!ReferenceEquals(tn, _originalNode))
            {
                _leftOriginal = true;
            }
            if (tn == null)
            {
                return;
            }

            int index = GetNodeTarget(tn);

            if (IsAnalogNode(tn) || IsDiscreteNode(tn))
            {
                // Get range bounds
                float max = 1.0f;
                float min = 0.0f;
                string unitName = "";
                // Availability comes from the discrete lookup or the channel's Unavailable flag;
                // analog lookups leave it true.
                bool available = true;
                if (ReferenceEquals(tn, _originalNode) && !_leftOriginal && _scopeChan.OverrideRange)
                {
                    _scopeChan.GetOverrideRange(out max, out min);
                    unitName = _scopeChan.UnitName;
                    available = !_scopeChan.Unavailable;
                }
                else
                {
                    if (IsAnalogNode(tn))
                    {
                        AnalogNodeData analog = AnalogDataStorageMgr.GetNodeList().Find(a => a.DefaultName == tn._rawName);
                        if (analog != null)
                        {
                            unitName = LookupUnit.UnitNameShort(analog.Unit);
                            min = analog.MinValue;
                            max = analog.MaxValue;
                        }
                    }
                    else
                    {
                        Gasket.VariableDataHolder variable = Gasket.GetVariables(index).Find(v => v.Name == tn._rawName);
                        if (variable != null)
                        {
                            min = variable.MinValue;
                            max = variable.MaxValue;
                            available = variable.IsAvailable;
                        }
                    }
                }

                // Set the UI
                maxValueTextBox.Text = "" + max;
                // Both the formatting here and float.TryParse in the change handler use the
                // current culture, so the displayed text parses back to the same numbers.
                minValueTextBox.Text = "" + min;
                maxValueLabel.Text = unitName + " max";
                minValueLabel.Text = unitName + " min";
                // Unavailable nodes keep their labels enabled but lock the bound boxes and both
                // auto-range buttons.
                maxValueTextBox.Enabled = available;
                maxValueLabel.Enabled = true;
                minValueTextBox.Enabled = available;
                minValueLabel.Enabled = true;
                analogRangeGroupBox.Enabled = true;
                autoRangeViewBtn.Enabled = available;
                autoRangeBufferBtn.Enabled = available;
                // Range and behavior verification are exclusive: a node shows one group or the
                // other, never both.
                behaviorVeficationGroupBox.Enabled = false;
            }
            else
            {
                analogRangeGroupBox.Enabled = false;

                // [OFF] and group nodes get neither group; only plain leaves enable behavior
                // verification.
                if (IsOffNode(tn) || !IsLeafNode(tn))
                {
                    behaviorVeficationGroupBox.Enabled = false;
                }
                else
                {
                    behaviorVeficationGroupBox.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Off and group nodes disable the alias group and show the [OFF] text; real leaves show
        /// their _userName for editing.
        /// </summary>
        private void SetWaveformName(WaveformTreeNode tn)
        {
            if (IsOffNode(tn) || !IsLeafNode(tn))
            {
                aliasNameGroupBox.Enabled = false;
                nameTextBox.Text = OFF_STR;
                return;
            }

            aliasNameGroupBox.Enabled = true;

            nameTextBox.Text = tn._userName;
        }

        /// <summary>
        /// A node is selectable only when it has no children and is not a group, so a group that
        /// ended up empty is still rejected. Every node in this tree is a WaveformTreeNode, which
        /// the casts rely on.
        /// </summary>
        private bool IsLeafNode(TreeNode tn)
        {
            if (((WaveformTreeNode)tn).Nodes.Count != 0 || ((WaveformTreeNode)tn)._nonSelectable)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Matches on text, not reference, so any node whose text equals the [OFF] string counts as
        /// off.
        /// </summary>
        private bool IsOffNode(TreeNode tn)
        {
            if (tn.Text == OFF_STR)
            {
                return true;
            }
            return false;
        }

        private bool IsAnalogNode(WaveformTreeNode tn)
        {
            return tn._isAnalog;
        }

        private bool IsDiscreteNode(WaveformTreeNode tn)
        {
            return tn._isDiscrete;
        }

        private bool IsETpuIONode(WaveformTreeNode tn)
        {
            return tn._isETpuIONode;
        }

        /// <summary>
        /// Walks up through the ancestors looking for a group titled "Symbol Nodes", so only leaves
        /// under a discrete symbol group pass; state-machine leaves do not.
        /// </summary>
        private bool IsSymbolNode(TreeNode tn)
        {
            if (!IsLeafNode(tn))
            {
                return false;
            }

            bool retVal = false;
            while (tn != null)
            {
                tn = tn.Parent;
                if (tn != null)
                {
                    if (tn.Text == "Symbol Nodes")
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Climbs to the root and subtracts one for the [OFF] root. Example: a leaf under the root
        /// at tree index 2 gives target 1, and the [OFF] node itself gives -1. null gives 0.
        /// </summary>
        private int GetNodeTarget(TreeNode tn)
        {
            if (tn == null)
            {
                return 0;
            }
            while (tn.Parent != null)
            {
                tn = tn.Parent;
            }
            return tn.Index - 1;
        }

        /// <summary>
        /// Same climb as GetNodeTarget, but returns the root node itself; DeleteKey handling uses
        /// it to reach the target's top-level nodes.
        /// </summary>
        private TreeNode GetNodeTargetNode(TreeNode tn)
        {
            if (tn == null)
            {
                return null;
            }
            while (tn.Parent != null)
            {
                tn = tn.Parent;
            }
            return tn;
        }

        /// <summary>
        /// Writes the chosen node into the live channel. [OFF] marks the channel unavailable and
        /// not analog or discrete. Analog and discrete nodes are looked up by raw name in Gasket.
        /// Other leaves take the node number stored on the tree node.
        /// </summary>
        private void GetValues(WaveformTreeNode tn)
        {
            if (tn == null)
            {
                return;
            }
            int targIndex = GetNodeTarget(tn);

            if (IsOffNode(tn))
            {
                {
                    var withBlock = _scopeChan;
                    withBlock.IsAnalog = false;
                    withBlock.IsDiscrete = false;
                    withBlock.Unavailable = true;
                    withBlock.SetNodeNum(128);
                    withBlock.SetNodeName(tn._rawName, tn._rawName);
                }
                return;
            }
            if (IsAnalogNode(tn) || IsDiscreteNode(tn))
            {
                string unitName = "";
                float min = 0;
                float max = 0;
                int nodeNum = -1;
                DISCRETE_NODE_DATA_TYPES dataType = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
                bool available = true;

                PASSFAIL retCode = PASSFAIL.FAIL;
                if (IsAnalogNode(tn))
                {
                    AnalogNodeData analog = AnalogDataStorageMgr.GetNodeList().Find(a => a.DefaultName == tn._rawName);
                    if (analog != null)
                    {
                        unitName = LookupUnit.UnitNameShort(analog.Unit);
                        min = analog.MinValue;
                        max = analog.MaxValue;
                        nodeNum = (int)analog.NodeNum;
                        retCode = PASSFAIL.PASS;
                    }
                }
                else
                {
                    Gasket.VariableDataHolder variable = Gasket.GetVariables(targIndex).Find(v => v.Name == tn._rawName);
                    if (variable != null)
                    {
                        nodeNum = variable.NodeNum;
                        dataType = variable.DataType;
                        min = variable.MinValue;
                        max = variable.MaxValue;
                        available = variable.IsAvailable;
                        retCode = PASSFAIL.PASS;
                    }
                }
                // If the lookup fails, nothing is written and the channel keeps the snapshot
                // values the caller restored.
                if (retCode == PASSFAIL.PASS)
                {
                    {
                        var withBlock1 = _scopeChan;
                        withBlock1.TargetIndex = targIndex;
                        withBlock1.UnitName = unitName;
                        withBlock1.IsAnalog = IsAnalogNode(tn);
                        withBlock1.IsDiscrete = IsDiscreteNode(tn);
                        withBlock1.Unavailable = !available;
                        withBlock1.DataType = dataType;
                        withBlock1.DefaultMinValue = min;
                        withBlock1.DefaultMaxValue = max;
                        withBlock1.SetNodeNum(nodeNum);
                        withBlock1.SetNodeName(tn._rawName, tn._userName);
                        // Choosing a new analog or discrete node clears the override flag, so the
                        // default range applies until the range boxes change it.
                        withBlock1.OverrideRange = false;
                    }
                }
            }
            else
            {
                {
                    var withBlock2 = _scopeChan;
                    withBlock2.IsAnalog = false;
                    withBlock2.IsDiscrete = false;
                    withBlock2.Unavailable = false;
                    withBlock2.SetNodeNum(tn.NodeNum);
                    withBlock2.SetNodeName(tn._rawName, tn._userName);
                }
            }
        }

        /// <summary>
        /// Greys out all four option groups; used when a group node click is redirected to [OFF].
        /// </summary>
        private void DisableControls()
        {
            aliasNameGroupBox.Enabled = false;
            analogRangeGroupBox.Enabled = false;
            behaviorVeficationGroupBox.Enabled = false;
            chanStateGroupBox.Enabled = false;
        }
        #endregion

        #region Events

        /// <summary>
        /// The copy restores every field from the snapshot, and the second call re-applies the
        /// restored raw name and alias through SetNodeName.
        /// </summary>
        private void ExplicitCancel_Click(object sender, EventArgs e)
        {
            _scopeChanOriginalCopy.CopyDataTo(_scopeChan);    // undo any node selection.
            _scopeChan.SetNodeName(_scopeChan.RawName, _scopeChan.Alias); // undo alias name.
        }

        /// <summary>
        /// Only the alias needs committing here, since every other edit was already written into
        /// the channel.
        /// </summary>
        private void ExplicitOk_Click(object sender, EventArgs e)
        {
            UpdateNodeName();
        }

        /// <summary>
        /// Rebuilds the mask from scratch, one bit per selected item: for example, items 1 and 3
        /// selected give binary 1010, which is 10.
        /// </summary>
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            uint mask = 0;
            foreach (int index in chanNodeListBox.SelectedIndices)
            {
                mask |= (uint)(1 << index);
            }
            _scopeChan.ChanStateMask = mask;
        }

        /// <summary>
        /// Restores the snapshot before applying the new node, so switching nodes discards edits
        /// made for the previous one. Then the channel, alias box, latch list and range controls
        /// are refreshed in that order, and the analyzer tab is repainted.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (ReferenceEquals(_selectedNode, treeView1.SelectedNode))
            {
                return;
            }

            _scopeChanOriginalCopy.CopyDataTo(_scopeChan);    // undo any node selection.
            _scopeChan.SetNodeName(_scopeChan.RawName, _scopeChan.Alias); // undo alias name.

            // disable controls
            if (!IsLeafNode(treeView1.SelectedNode))
            {
                // A click on a group or target root is redirected to [OFF]. _selectedNode is set
                // first, so the nested AfterSelect raised by the next assignment returns at the
                // equality check, and this call continues with [OFF].
                _selectedNode = _offNode;
                treeView1.SelectedNode = _offNode;
                DisableControls();
            }

            GetValues((WaveformTreeNode)treeView1.SelectedNode);
            SetWaveformName((WaveformTreeNode)treeView1.SelectedNode);
            SetChannelLatchViewEnableList((WaveformTreeNode)treeView1.SelectedNode, _scopeChan.ChanStateMask);
            SetAnalogDiscreteRangeControl((WaveformTreeNode)treeView1.SelectedNode);

            // Recorded only after all panels are updated, so the equality check at the top keeps
            // matching the node actually applied.
            _selectedNode = (WaveformTreeNode)treeView1.SelectedNode;
            _logicAnalyzerWindow._tabPage.Invalidate();
        }

        private void minMaxValueTextBox_Changed(object sender, EventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox != null)
            {
                // The box is passed by reference to AshUtil.ValidateTextBoxFloat before parsing.
                AshUtil.ValidateTextBoxFloat(ref textBox);
            }

            float max;
            float min;
            // The range is written only when both boxes parse and differ from the stored override
            // range; an empty or unparsable box leaves the previous range in place.
            if (float.TryParse(maxValueTextBox.Text, out max) && float.TryParse(minValueTextBox.Text, out min))
            {
                float rMax;
                float rMin;
                _scopeChan.GetOverrideRange(out rMax, out rMin);
                if (rMax != max || rMin != min)
                {
                    _scopeChan.SetOverrideRange(max, min);
                }
            }

            // Repaints even when nothing was written.
            _logicAnalyzerWindow._tabPage.Invalidate();
        }

        /// <summary>
        /// Double-clicking a leaf acts like Ok: PerformClick runs Ok's click handlers, and the
        /// button's DialogResult of OK ends the dialog.
        /// </summary>
        private void treeView1_DoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (IsLeafNode(e.Node))
            {
                ExplicitOk.PerformClick();
            }
        }

        /// <summary>
        /// Auto-Range View asks the window for the bounds of the visible part (flag false) and
        /// writes them into the boxes. That raises the change handler, which stores them as the
        /// override range.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode.Nodes.Count == 0)
            {
                WaveformTreeNode tn = (WaveformTreeNode)treeView1.SelectedNode;
                int index = GetNodeTarget(tn);

                if (IsAnalogNode(tn) || IsDiscreteNode(tn))
                {
                    float min = 0.0f;
                    float max = 0.0f;
                    if (_logicAnalyzerWindow.GetRangeMinMaxValues(index, tn._rawName, IsAnalogNode(tn), IsDiscreteNode(tn), false, out max, out min))
                    {
                        maxValueTextBox.Text = "" + max;
                        minValueTextBox.Text = "" + min;
                    }
                }
            }
        }

        /// <summary>
        /// Auto-Range Buffer works the same way, but passes true so the bounds cover all saved data
        /// instead of the visible part.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode.Nodes.Count == 0)
            {
                WaveformTreeNode tn = (WaveformTreeNode)treeView1.SelectedNode;
                int index = GetNodeTarget(tn);

                if (IsAnalogNode(tn) || IsDiscreteNode(tn))
                {
                    float min = 0.0f;
                    float max = 0.0f;
                    if (_logicAnalyzerWindow.GetRangeMinMaxValues(index, tn._rawName, IsAnalogNode(tn), IsDiscreteNode(tn), true, out max, out min))
                    {
                        maxValueTextBox.Text = "" + max;
                        minValueTextBox.Text = "" + min;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the checkbox straight into the channel and repaints, so the overlay shows before
        /// Ok.
        /// </summary>
        private void garvevanCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            _scopeChan.GarvevanEnable = garvevanCheckbox.Checked;
            _logicAnalyzerWindow._tabPage.Invalidate();
        }

        /// <summary>
        /// On Delete over a symbol leaf, removes the symbol from Gasket, moves the selection to
        /// [OFF], and drops the node from the tree. Every scope channel of that target that shows a
        /// discrete signal with the same raw name is then reset, and the snapshot is retaken.
        /// </summary>
        private void treeView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Keys keyCode = e.KeyCode;
            if (keyCode == Keys.Delete)
            {
                if (IsSymbolNode(treeView1.SelectedNode))
                {
                    WaveformTreeNode tn = (WaveformTreeNode)treeView1.SelectedNode;
                    // Target index is read while the node is still in the tree, because
                    // GetNodeTarget needs its parent chain.
                    int index = GetNodeTarget(treeView1.SelectedNode);
                    // The parent is saved before removal; the node is detached from it afterwards.
                    TreeNode parentNode = tn.Parent;

                    Gasket.RemoveVariableWaveformSymbol(GetNodeTarget(tn), tn.NodeNum);
                    // Selecting [OFF] here runs AfterSelect, which restores the snapshot and
                    // applies [OFF] to the channel before the node leaves the tree.
                    treeView1.SelectedNode = _offNode;

                    // clean up the UserNodes
                    TreeNode target = GetNodeTargetNode(tn);
                    foreach (WaveformTreeNode node in target.Nodes)
                    {
                        if (node._userOverride && node._isDiscrete && node._rawName == tn._rawName)
                        {
                            node.Nodes.Remove(node);
                        }
                    }

                    parentNode.Nodes.Remove(tn);

                    // undo display for all scope channels using this symbol
                    for (int i = 0; i < 30; i++)
                    {
                        string rawName;
                        string name2;
                        int nodeNum;
                        bool isAnalog;
                        bool isDiscrete;
                        int etpuChannelHint;
                        if ((int)_logicAnalyzerWindow.GetScopeChannelNames(index, i, out rawName, out name2, out nodeNum, out isAnalog, out isDiscrete, out etpuChannelHint) == 0)
                        {
                            if (isDiscrete && rawName == tn._rawName)
                            {
                                _logicAnalyzerWindow.ResetScopeChannel(i);
                            }
                        }
                    }
                    // The snapshot is retaken so that a later Cancel or node switch keeps the
                    // channel off, instead of restoring the deleted symbol.
                    _scopeChan.CopyDataTo(_scopeChanOriginalCopy);
                }
            }
        }

        /// <summary>
        /// Stores the offset from the main form in the shared statics, which the next dialog's
        /// constructor reapplies.
        /// </summary>
        private void LogicAnalyzerChannelDlg_Move(object sender, EventArgs e)
        {
            Point formPos = MainForm.Form.Location;
            Point pos = Location;
            _lastX = pos.X - formPos.X;
            _lastY = Location.Y - formPos.Y;
        }

        /// <summary>
        /// Stores the size in the shared statics; the constructor reapplies it only when both
        /// dimensions exceed 100.
        /// </summary>
        private void LogicAnalyzerChannelDlg_Resize(object sender, EventArgs e)
        {
            _lastWidth = Width;
            _lastHeight = Height;
        }

        private void nameTextBox_Leave(object sender, EventArgs e)
        {
            UpdateNodeName();
        }

        /// <summary>
        /// An empty alias falls back to the selected node's raw name, which is also shown in the
        /// box. The alias is then written into the channel; the method always returns PASS.
        /// </summary>
        private PASSFAIL UpdateNodeName()
        {
            PASSFAIL retCode = PASSFAIL.PASS;

            if (nameTextBox.Text == "")
            {
                nameTextBox.Text = _selectedNode._rawName;
            }
            _scopeChan.SetNodeName(_selectedNode._rawName, nameTextBox.Text);

            return retCode;
        }

        private void ExplicitHelp_Click(object sender, EventArgs e)
        {
            // Opens the help topic keyed "Waveform_Options_Dialog" through the main form.
            MainForm.Form.OpenHelp2(sender, "Waveform_Options_Dialog");
        }
        #endregion
    }
}

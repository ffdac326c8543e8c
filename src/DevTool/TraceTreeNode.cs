/*
 * Models one node of the trace settings tree. A channel or type setting node cycles through three
 * storage and display states, which are kept only in its background color and repeated in its
 * label text. The constructor turns two booleans into a starting state, CycleState advances it,
 * and StoreEnabled and IsSettingState let callers query it. CalculateUsageAndSetTooltip asks
 * TraceBuffer for this node's log count, writes a percentage tooltip and returns the count.
 * TraceInfo pairs a trace type with display text and an image list index.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Xml.XPath;
using Microsoft.Win32;


// implements the tree nodes in the trace dialog that correspond to settings for trace message channels and types
namespace DevTool
{
    class TraceTreeNode : TreeNode
    {
        // always the index of the main trace dialog's "current target" (the target the device is connected to) using the common usage case; however if a specific 
        // target index is supplied to the TraceDlg constructor, that is the index used instead.  See TraceDlg.GetTargetIndex()
        public int TargetIndex { get { return _targetIndex;  } } 

        // if this node is a type setting, the type; otherwise TRACE_INVALID
        public TraceType TraceType { get { return _traceType; } } 

        // if this node is a type setting the type is _traceType; else if this is a channel setting the channel number is given by _name, else NodeType.Invalid
        public TreeNodeType TreeNodeType { get { return _treeNodeType;  } } 

        public string GetName()
        {
            return _name;
        }

        // the state of this node (see below)
        // if true, trace messages corresponding to this node are stored in the trace buffer
        public bool StoreEnabled { get { return State != TraceState.DontStore; } }
        
        private readonly int _targetIndex = -1;
        private readonly TraceType _traceType = global::TraceType.TRACE_INVALID;
        private readonly TreeNodeType _treeNodeType = TreeNodeType.Invalid;

        public TraceTreeNode(int targetIndex, TraceType traceType, TreeNodeType treeNodeType, 
                                    string name, int imageIndex, bool isStoreEnabled, bool isDisplayEnabled) :
                                    base(name, imageIndex, imageIndex)
        {
            _targetIndex = targetIndex;
            _traceType   = traceType;
            _treeNodeType = treeNodeType;
            bool isSetting  = (treeNodeType == TreeNodeType.channelSetting || treeNodeType == TreeNodeType.typeSetting ); // no need for state on nodes other than channel and type settings

            // _name must be set before State is assigned, because the State setter builds Text
            // from it and overwrites the bare name the base constructor set.
            _name = name;
            // Only channel and type settings get a real state. For example, isStoreEnabled true
            // with isDisplayEnabled false gives StoreHide, and isStoreEnabled false gives
            // DontStore whatever isDisplayEnabled is.
            State = isSetting ? (isStoreEnabled ? (isDisplayEnabled ? TraceState.Display : TraceState.StoreHide) : TraceState.DontStore ) : TraceState.NoState;
        }

        private readonly string _name;

        // each node has a state, indicated by the background color.  The state determines whether trace messages associated with the node are stored in the buffer 
        // and whether they are displayed.
        // Note the state is read from the actual BackColor: there is not a separate state variable.
        public TraceState State
        {
            // Any color other than the three setting colors reads back as Invalid. So a node given
            // NoState, which the setter paints with the target color, reports Invalid here unless
            // that color equals one of the three.
            get
            {
                return 
                    BackColor == Lookup.ColorTraceDlgDisplay   ? TraceState.Display   :
                    BackColor == Lookup.ColorTraceDlgStoreHide ? TraceState.StoreHide :
                    BackColor == Lookup.ColorTraceDlgDontStore ? TraceState.DontStore : TraceState.Invalid;
            }
            set
            {
                Color backcolor = 
                    value == TraceState.DontStore ? Lookup.ColorTraceDlgDontStore :
                    value == TraceState.StoreHide ? Lookup.ColorTraceDlgStoreHide :
                    value == TraceState.Display   ? Lookup.ColorTraceDlgDisplay   : Lookup.ColorTraceDlgTarget;

                this.BackColor = backcolor;
                ForeColor = (this.BackColor == Lookup.ColorTraceDlgDontStore ? Color.White : Color.Black );
                
                string statestr =
                    value == TraceState.DontStore ? "Don't store in the buffer"     :
                    value == TraceState.StoreHide ? "Store but don't display"       :
                    value == TraceState.Display   ? "Display"                       : "";

                bool isSetting = AshUtil.IsValidStr(statestr);

                // For example, name "ADC" in StoreHide becomes "ADC,  (Store but don't display)";
                // NoState gives an empty state string, so isSetting is decided on that and the
                // label stays the bare name.
                Text = _name + (isSetting ? ",  (" + statestr + ")" : "");
            }
        }

        public void CycleState()
        {
            // Each call moves Display to StoreHide, StoreHide to DontStore and DontStore back to
            // Display; a node whose state reads as Invalid, such as any non-setting node, is set
            // to NoState instead.
            State = 
                this.State == TraceState.Display   ? TraceState.StoreHide :
                this.State == TraceState.StoreHide ? TraceState.DontStore :
                this.State == TraceState.DontStore ? TraceState.Display   : TraceState.NoState;
        }

        public bool IsSettingState()
        {
            return  (_treeNodeType == TreeNodeType.typeSetting || _treeNodeType == TreeNodeType.channelSetting);
        }

        public int CalculateUsageAndSetTooltip(int totalLogs, string ofTargetStr, int chanNum)
        {
            // chanNum is used only for channel settings; type settings count by this node's
            // TraceType, and any other node type counts 0.
            int nodelogs = (_treeNodeType == TreeNodeType.typeSetting ? TraceBuffer.GetNumLogsOfType(TargetIndex, TraceType) :
                            _treeNodeType == TreeNodeType.channelSetting ? TraceBuffer.GetNumLogsOfChannel(TargetIndex, chanNum) : 0);
            string percentstr;
            // If GetPercentStr does not pass, the tooltip falls back to "0%" instead of using
            // whatever percentstr holds.
            if (AshUtil.GetPercentStr(nodelogs, totalLogs, out percentstr) != PASSFAIL.PASS)
            {
                percentstr = "0%";
            }

            // For example, "25%" for node "ADC" yields "25% of the trace buffer is used  'ADC'
            // trace data " followed by ofTargetStr.
            string ttstr = percentstr + " of the trace buffer is used " + " '" + GetName() + "'" + "  trace data " + ofTargetStr;
            ToolTipText = ttstr;
            // Returns the raw log count, not the percentage.
            return nodelogs;
        }
    }

    // info of any kind of trace related text strings and their associated icon image list
    // either a setting for a type or channel or the probe-type image and text.
    class TraceInfo
    {
        public TraceInfo(TraceType traceType, string text, int imageIndex)
        { _traceType = traceType; _text = text; _imageIndex = imageIndex; }

        public TraceType    _traceType;
        public string       _text;
        public int          _imageIndex;
    }
}

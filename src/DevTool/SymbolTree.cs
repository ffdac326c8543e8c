/*
 * Keeps a watch list's symbols as a tree of Node<SymbolNode> values that mirrors the rows of a
 * ListViewEx in depth-first order, so the members of an expanded structure sit directly below
 * their parent row. Public methods take a ListViewItem, find its node by reference search, and
 * work through the node's top-level ancestor. Only that ancestor holds the target, channel hint,
 * script flag and base name used for every Gasket read or write; members store -1 and inherit
 * them. Values are re-read by RefreshAllValues or RefreshTree and shown red when they differ from
 * the snapshot taken by MarkAllValues. An optional "<add symbol>" row is kept last, and only
 * top-level rows are saved to and restored from XML.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Xml;
using ListViewEx;

namespace DevTool
{
    class SymbolTree
    {
        static Int32 _bkpnt = 0;

        /// <summary>
        /// Per-row state. Top-level nodes carry the real target index (-1 meaning the active
        /// target), the channel hint and the script flag. Member nodes are created with -1 for
        /// target and hint, and every lookup reads those values from the top-level ancestor
        /// instead. Fields are assigned in place through node.Value, so each update writes the
        /// stored copy directly.
        /// </summary>
        struct SymbolNode // no member function allowed, due to use in Node<T>
        {
            /// <summary>
            /// name is what the name cell shows. baseName is the key fed back to Gasket on later
            /// reads; for an address lookup it stays the numeric text that was entered.
            /// </summary>
            public string name;
            public string baseName;
            /// <summary>
            /// oldValue is the baseline from MarkAllValues or from a successful write. SetItemValue
            /// paints the value cell red whenever value differs from it.
            /// </summary>
            public string value;
            public string oldValue;
            public string type;
            public string addr;
            public Int32 targetIndex;
            public Int32 channelHint;
            public bool isChanVar;
            public bool isScriptVar;
            public GasketSymbolDisplayType display;
            public bool canExpand;
            public bool isExpand;
            public bool isNameEditable;
            public bool isValueEditable;
            public bool isAddSym;
            /// <summary>
            /// The row this node owns. FindNodeFromLVI matches on this reference, so each node must
            /// hold a distinct item.
            /// </summary>
            public ListViewItem lvi;
            public List<string> enumLit;
            public List<Int32> enumLitVal;
            /// <summary>
            /// Member path from the top-level symbol, closed by -1. For example, [2,0,-1] is member
            /// 0 of member 2, and a top-level symbol built by GetSymbol without a path holds [-1].
            /// </summary>
            public List<Int32> childIndexList;
        }

        private ListViewEx.ListViewEx _listView;
        /// <summary>
        /// Root that is never shown. Its direct children are the top-level rows, and GetNodeDepth
        /// reports it as depth 0.
        /// </summary>
        private Node<SymbolNode> _listData;
        /// <summary>
        /// Sub-item indexes of the optional target and channel-hint columns. A negative value means
        /// the column is absent, and most writes to it are then skipped.
        /// </summary>
        private Int32 _targetColumn;
        private Int32 _chanHintColumn;
        /// <summary>
        /// When false, no "&lt;add symbol&gt;" row is ever created, so AddSymbol simply appends new
        /// rows.
        /// </summary>
        private bool _displayAddSymbol;
        /// <summary>
        /// When set, every symbol in this list is looked up as a script symbol, whatever its own
        /// isScriptVar flag says.
        /// </summary>
        private bool _isScript;
        /// <summary>
        /// Only shades the name cell of new top-level rows with Lookup.ColorReadOnly;
        /// isNameEditable is still set as usual.
        /// </summary>
        private bool _varReadOnly;
        private bool _usePoppableContext;

        /// <summary>
        /// The column arguments give the target and channel-hint sub-item indexes, negative to omit
        /// them. The add-symbol row is created at once, so a new list already ends with it when
        /// displayAddSym is set.
        /// </summary>
        public SymbolTree(ListViewEx.ListViewEx list,
                          Int32 tcol,
                          Int32 ccol,
                          bool displayAddSym,
                          bool isScript,
                          bool varReadOnly,
                          bool usePoppableContext)
        {
            _listView = list;
            _listData = new Node<SymbolNode>();
            _targetColumn = tcol;
            _chanHintColumn = ccol;
            _displayAddSymbol = displayAddSym;
            _isScript = isScript;
            _varReadOnly = varReadOnly;
            _usePoppableContext = usePoppableContext;

            AddListEndSymbol();
        }

        /// <summary>
        /// Re-reads every node in depth-first order, expanded members included, without rebuilding
        /// any children. Use RefreshTree when the shape of a structure may have changed.
        /// </summary>
        public void RefreshAllValues()
        {
            RefreshAllValuesChildren(_listData);
        }

        private void RefreshAllValuesChildren(Node<SymbolNode> root)
        {
            if (root == null)
            {
                return;
            }

            foreach (Node<SymbolNode> node in root.Children)
            {
                UpdateSymbolValue(node);

                RefreshAllValuesChildren(node);
            }
        }

        /// <summary>
        /// Snapshots each value as the baseline for change highlighting. For example, if a value is
        /// 5 here and reads 7 at the next refresh, its cell turns red; after another mark and a
        /// refresh still at 7, it returns to black. Only the stored value is copied, so cell
        /// colours change only at the next refresh.
        /// </summary>
        public void MarkAllValues()
        {
            MarkAllValuesChildren(_listData);
        }

        private void MarkAllValuesChildren(Node<SymbolNode> root)
        {
            if (root == null)
            {
                return;
            }

            foreach (Node<SymbolNode> node in root.Children)
            {
                node.Value.oldValue = node.Value.value;

                MarkAllValuesChildren(node);
            }
        }

        /// <summary>
        /// Redraws the channel cells of top-level rows only, since members never keep a hint. Each
        /// call passes the node's own hint to UpdateItemChanHint, so the hint does not change there
        /// and no value refresh is triggered.
        /// </summary>
        public void RefreshAllChanHints()
        {
            if (_chanHintColumn < 0)
            {
                return;
            }

            foreach (Node<SymbolNode> node in _listData.Children)
            {
                if (node.Value.channelHint != -1)
                {
                    UpdateItemChanHint(node.Value.lvi, node.Value.channelHint);
                }
            }
        }

        /// <summary>
        /// Drops every node and row, then adds the add-symbol row back so the list again ends with
        /// it.
        /// </summary>
        public void Clear()
        {
            _listData.Children.Clear();
            _listView.Items.Clear();

            AddListEndSymbol();
        }

        /// <summary>
        /// Unlike RefreshAllValues, this rebuilds the members of every expanded top-level symbol.
        /// Members that appeared or vanished are picked up, and the user's expanded paths are
        /// restored where they still exist. Collapsed symbols are only re-read.
        /// </summary>
        public void RefreshTree()
        {
            foreach (Node<SymbolNode> child in _listData.Children)
            {
                if (child.Value.isExpand)
                {
                    // If the symbol is expanded we build a list of all expanded
                    // item indexes, then collapse, update, and re-expand the item
                    // to catch cases where children have changed.

                    List<List<Int32>> expandLists = new List<List<Int32>>();

                    GetChildExpandIndexLists(expandLists, child, child);

                    ExpandCollapseItem(child.Value.lvi);
                    // The top-level node is re-read while collapsed. A symbol that can no longer
                    // expand therefore stays collapsed, and its saved paths are dropped.
                    UpdateSymbolValue(child);

                    if (child.Value.canExpand)
                    {
                        ExpandCollapseItem(child.Value.lvi);

                        // Paths were collected in depth-first order, so a parent's path is always
                        // replayed before the paths of its members. A path whose index no longer
                        // exists simply stops partway.
                        foreach (List<Int32> cil in expandLists)
                        {
                            ExpandCollapseIndexList(cil, child);
                        }
                    }
                }
                else
                {
                    UpdateSymbolValue(child);
                }
            }
        }

        /// <summary>
        /// Walks a saved member path from p, taking the ind-th child at each step and expanding it
        /// if needed. It returns false as soon as an index is out of range or a member cannot
        /// expand, and leaves earlier expansions in place. The closing -1 does not move the walk:
        /// Count &gt; -1 always holds and no position equals -1, so that step only re-checks the
        /// node already reached. For example, [2,0,-1] expands member 2 of p, then member 0 of that
        /// member.
        /// </summary>
        bool ExpandCollapseIndexList(List<Int32> il, Node<SymbolNode> p)
        {
            Node<SymbolNode> node = p;

            foreach (int ind in il)
            {
                if (node.Children.Count > ind)
                {
                    int cnt = 0;

                    foreach (Node<SymbolNode> child in node.Children)
                    {
                        if (cnt == ind)
                        {
                            node = child;
                            break;
                        }
                        cnt++;
                    }
                    if (node.Value.canExpand == false)
                    {
                        return false;
                    }
                    if (node.Value.isExpand == false)
                    {
                        ExpandCollapseItem(node.Value.lvi);
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Collects, in depth-first order, a copy of the member path of every expanded node under
        /// n, n included. CopyChildIndexList makes each copy end in -1. A top-level node's own path
        /// [-1] is collected too, and it replays as a no-op.
        /// </summary>
        private void GetChildExpandIndexLists(List<List<Int32>> expandLists, Node<SymbolNode> n, Node<SymbolNode> p)
        {
            if (n.Value.isExpand)
            {
                List<Int32> cil = CopyChildIndexList(n.Value.childIndexList);

                if (cil != null && cil.Count > 0)
                {
                    expandLists.Add(cil);
                }
            }

            foreach (Node<SymbolNode> c in n.Children)
            {
                GetChildExpandIndexLists(expandLists, c, p);
            }
        }

        /// <summary>
        /// Re-reads one row without touching its members. An item that is not in the tree is
        /// ignored, because UpdateSymbolValue returns on a null node.
        /// </summary>
        public void RefreshItem(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            UpdateSymbolValue(node);
        }

        /// <summary>
        /// Unlike most queries here, this one does not check for a missing node, so lvi must be a
        /// row of this tree.
        /// </summary>
        public bool IsExpanded(ListViewItem lvi)
        {
            return FindNodeFromLVI(lvi, _listData).Value.isExpand;
        }

        /// <summary>
        /// Same precondition as IsExpanded: lvi must belong to this tree.
        /// </summary>
        public bool CanExpand(ListViewItem lvi)
        {
            return FindNodeFromLVI(lvi, _listData).Value.canExpand;
        }

        /// <summary>
        /// Only records the format; the cell shows it after the next refresh. Existing member nodes
        /// keep their own format, and new members copy their parent's format when it is expanded.
        /// </summary>
        public void SetDisplayFormat(ListViewItem lvi, GasketSymbolDisplayType dt)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node != null)
            {
                node.Value.display = dt;
            }
        }

        /// <summary>
        /// The value cell is sub-item 2. Rows use per-sub-item styles (UseItemStyleForSubItems is
        /// false), so the colour applies to that cell only. Passing the same string for both
        /// arguments, as after a fresh lookup or a write, forces black.
        /// </summary>
        private void SetItemValue(ListViewItem lvi, string newVal, string oldVal)
        {
            if (newVal == oldVal)
            {
                lvi.SubItems[2].ForeColor = Color.Black;
            }
            else
            {
                lvi.SubItems[2].ForeColor = Color.Red;
            }

            lvi.SubItems[2].Text = newVal;
        }


        /// <summary>
        /// Returns the display format shared by every selected row of this tree. It returns
        /// GSDT_Invalid when the formats differ or when no selected row belongs to the tree. For
        /// example, hex and hex give hex, while hex and decimal give GSDT_Invalid, and a later hex
        /// does not undo that.
        /// </summary>
        public GasketSymbolDisplayType GetSelectedItemType(List<ListViewItem> selList)
        {
            bool isSel = false;

            GasketSymbolDisplayType dt = GasketSymbolDisplayType.GSDT_Invalid;

            foreach(ListViewItem lvi in selList)
            {
                Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

                if (node != null)
                {
                    GasketSymbolDisplayType nodeDT = node.Value.display;

                    if (isSel == false)
                    {
                        dt = nodeDT;
                    }
                    else
                    {
                        if (dt != nodeDT)
                        {
                            dt = GasketSymbolDisplayType.GSDT_Invalid;
                        }
                    }

                    isSel = true;
                }
            }

            return dt;
        }

        /// <summary>
        /// Applies dt to every node, members included; the cells change at the next refresh.
        /// </summary>
        public void SetDisplayFormatAll(GasketSymbolDisplayType dt)
        {
            SetDisplayFormatAllChildren(_listData, dt);
        }

        private void SetDisplayFormatAllChildren(Node<SymbolNode> root, GasketSymbolDisplayType dt)
        {
            if (root == null)
            {
                return;
            }

            foreach (Node<SymbolNode> child in root.Children)
            {
                child.Value.display = dt;

                SetDisplayFormatAllChildren(child, dt);
            }
        }

        public static PASSFAIL CheckName(string name)
        {
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Handles an edit of the name cell. It returns FAIL when the row is unknown or the name is
        /// unchanged. It also fails when a non-editable row gets a name, or is cleared while it is
        /// not top-level. With isDoUpdate false, no row is collapsed, removed or looked up; with it
        /// true, the name is resolved and the node and row are rewritten from the result.
        /// </summary>
        public PASSFAIL UpdateItemName(ListViewItem lvi, string name, bool isDoUpdate)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return PASSFAIL.FAIL;
            }

            if (!node.Value.isNameEditable)
            {
                // A non-editable row, such as a structure member or a symbol added with a member
                // path, may still be cleared at depth 1. Clearing deletes it further down.
                int depth = GetNodeDepth(node);

                if (name != "" || depth != 1)
                {
                    return PASSFAIL.FAIL;
                }
            }

            if (CheckName(name) != PASSFAIL.PASS)
            {
                if (IsAddSymbol(lvi))
                {
                    node.Value.lvi.SubItems[1].Text = "<add symbol>";
                }

                return PASSFAIL.FAIL;
            }

            if (name == node.Value.name)
            {
                // THIS IS TO PREVENT AN ACTUALIZATION WHEN A USER CLICKS 
                // ON AN EDITABLE FIELD (e.g. CAN'T EXPAND STRUCT ITEM)
                // WITHOUT MAKING ANY CHANGES...
                return PASSFAIL.FAIL;
            }

            // Collapsing first removes the member rows while the node still knows its path. The
            // rewrite below resets isExpand without removing any rows.
            if (node.Value.isExpand & isDoUpdate)
            {
                ExpandCollapseItem(lvi);
            }

            // Typing into the add-symbol row turns that row into a real symbol and appends a fresh
            // add-symbol row after it, so the list still ends with one. Clearing that row only
            // restores its prompt text. targetIndex -1 makes the new symbol follow the active
            // target.
            if (node.Value.isAddSym)
            {
                node.Value.targetIndex = -1;

                if (name == "")
                {
                    node.Value.lvi.SubItems[1].Text = "<add symbol>";

                    return PASSFAIL.PASS;
                }
                else
                {
                    AddListEndSymbol();
                }
            }
            else if (name == "")
            {
                // Clearing the name of a real symbol deletes its node and row. When isDoUpdate is
                // true, the collapse above has already removed any member rows.
                if (isDoUpdate)
                {
                    _listData.Children.Remove(node);
                    _listView.Items.Remove(lvi);
                }
                
                return PASSFAIL.PASS;
            }

            if (isDoUpdate)
            {
                List<SymbolData> sl = new List<SymbolData>();

                SymbolData sd;

                // -1 is resolved to the active target only for this lookup. The node keeps -1, so
                // it follows later changes of the active target.
                Int32 targetIndex = node.Value.targetIndex;

                if (targetIndex == -1)
                {
                    targetIndex = Gasket.GetActiveTarget();
                }

                bool isScriptVar = _isScript || node.Value.isScriptVar;

                // Outside script mode the lookup may fall back between target and script symbols,
                // and isScriptVar comes back saying which one matched. It is stored on the node
                // only outside script mode.
                if (GetSymbol(name, ref targetIndex, node.Value.channelHint, ref isScriptVar, (_isScript ? false : true), sl, null))
                {
                    sd = sl[0];
                }
                else
                {
                    sd.name = "UNAVAILABLE";
                    sd.baseName = "UNAVAILABLE";
                    sd.value = "";
                    sd.type = "";
                    sd.addr = "";
                    sd.canExpand = false;
                    sd.isChanVar = false;
                    sd.enumLit = null;
                    sd.enumLitVal = null;
                    sd.childIndexList = null;
                }

                // Image 0 marks a collapsed expandable row, 1 an expanded one and 2 a row that
                // cannot expand.
                node.Value.lvi.ImageIndex = sd.canExpand ? 0 : 2;

                node.Value.lvi.SubItems[1].Text = sd.name;
                SetItemValue(node.Value.lvi, sd.value, sd.value);
                node.Value.lvi.SubItems[3].Text = sd.type;
                node.Value.lvi.SubItems[4].Text = sd.addr;

                if (!_isScript)
                {
                    node.Value.isScriptVar = isScriptVar;
                }

                if (_targetColumn >= 0)
                {
                    string targetName = "";

                    // The target cell shows [SCRIPT] for script symbols, [ACTIVE] for a node still
                    // on -1, or the name of the resolved target.
                    if (_isScript || node.Value.isScriptVar)
                    {
                        targetName = "[SCRIPT]";
                    }
                    else if (node.Value.targetIndex < 0)
                    {
                        targetName = "[ACTIVE]";
                    }
                    else
                    {
                        GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                        Gasket.GetTarget(targetIndex, ref targetName, ref tgtType);
                    }

                    node.Value.lvi.SubItems[_targetColumn].Text = targetName;
                }

                // A symbol that is not a channel variable loses its hint. Otherwise the hint cell
                // is redrawn through UpdateItemChanHint, which re-reads all values only if the
                // hint changed.
                if (!sd.isChanVar)
                {
                    node.Value.channelHint = -1;

                    if (_chanHintColumn >= 0)
                    {
                        node.Value.lvi.SubItems[_chanHintColumn].Text = "";
                    }
                }
                else
                {
                    UpdateItemChanHint(node.Value.lvi, node.Value.channelHint);
                }

                // The node is reset as a fresh top-level symbol: default format, collapsed and
                // fully editable. oldValue is set to "", so the next refresh paints any non-empty
                // value red.
                node.Value.name = sd.name;
                node.Value.baseName = sd.baseName;
                node.Value.value = sd.value;
                node.Value.oldValue = "";
                node.Value.type = sd.type;
                node.Value.addr = sd.addr;
                node.Value.display = GasketSymbolDisplayType.GSDT_DevTool_default;
                node.Value.canExpand = sd.canExpand;
                node.Value.isExpand = false;
                node.Value.isNameEditable = true;
                node.Value.isValueEditable = true;
                node.Value.isAddSym = false;
                node.Value.enumLit = sd.enumLit;
                node.Value.enumLitVal = sd.enumLitVal;
                node.Value.childIndexList = sd.childIndexList;
            }

            return PASSFAIL.PASS;
        }

        /// <summary>
        /// On the add-symbol row an edit only blanks the value, target and channel cells. On a real
        /// row the value is written through Gasket, and the IDE is updated afterwards.
        /// </summary>
        public void UpdateItemValue(ListViewItem lvi, string val)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return;
            }

            if (node.Value.isAddSym)
            {
                node.Value.lvi.SubItems[2].Text = "";

                if (_targetColumn >= 0)
                {
                    node.Value.lvi.SubItems[_targetColumn].Text = "";
                }

                if (_chanHintColumn >= 0)
                {
                    node.Value.lvi.SubItems[_chanHintColumn].Text = "";
                }
            }
            else
            {
                WriteSymbolValue(node, val);

				MainForm.Form.UpdateIde();  // it's possible we're straddling a switch of the active target.

            }

            return;
        }

        /// <summary>
        /// Stores the hint and redraws its cell. The cell is blank for a negative hint or for a
        /// target that is not GTT_SIM_ETPU. Otherwise it shows the channel name from
        /// ETpuChannelNames, or the number itself when that name is empty; target -1 is resolved to
        /// the active target for this. The whole list is re-read only when the hint actually
        /// changed, because lookups pass the top-level hint to Gasket.
        /// </summary>
        public void UpdateItemChanHint(ListViewItem lvi, Int32 val)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return;
            }

            bool doRefresh = node.Value.channelHint != val;

            node.Value.channelHint = val;

            if (_chanHintColumn >= 0)
            {
                if (val < 0)
                {
                    lvi.SubItems[_chanHintColumn].Text = "";
                }
                else
                {
                    Int32 targetIndex = node.Value.targetIndex;

                    if (targetIndex == -1)
                    {
                        targetIndex = Gasket.GetActiveTarget();
                    }

                    string targName = "";

                    GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                    Gasket.GetTarget(targetIndex, ref targName, ref tgtType);

                    if (tgtType == GasketTargetType.GTT_SIM_ETPU)
                    {
                        string chanName = ETpuChannelNames.GetOneETpuChanName(targetIndex, val, ETpuChannelNames.Flavor.Standard);

                        if (chanName != "")
                        {
                            lvi.SubItems[_chanHintColumn].Text = chanName;
                        }
                        else
                        {
                            lvi.SubItems[_chanHintColumn].Text = val.ToString();
                        }
                    }
                    else
                    {
                        lvi.SubItems[_chanHintColumn].Text = "";
                    }
                }
            }

            if (doRefresh)
            {
                RefreshAllValues();
            }
        }

        /// <summary>
        /// Sets the hint and the channel-variable flag without redrawing or re-reading anything. -1
        /// clears the flag, and any other value sets it.
        /// </summary>
        public void SetItemChanHint(ListViewItem lvi, Int32 val)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return;
            }

            node.Value.channelHint = val;
            node.Value.isChanVar = (val == -1) ? false : true;
        }

        /// <summary>
        /// Retargets a row: a script variable shows [SCRIPT], -1 follows the active target, and any
        /// other index shows that target's name. Moving to a target that is not GTT_SIM_ETPU clears
        /// the channel hint through UpdateItemChanHint. All values are re-read at the end.
        /// </summary>
        public void UpdateItemTargetIndex(ListViewItem lvi, Int32 val, bool isScriptVar)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return;
            }

            node.Value.targetIndex = val;

            if (isScriptVar)
            {
                node.Value.isScriptVar = true;

                lvi.SubItems[_targetColumn].Text = "[SCRIPT]";
            }
            else if (val == -1)
            {
                node.Value.isScriptVar = false;

                lvi.SubItems[_targetColumn].Text = "[ACTIVE]";
            }
            else
            {
                node.Value.isScriptVar = false;

                string targetName = "";

                GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                Gasket.GetTarget(val, ref targetName, ref tgtType);

                lvi.SubItems[_targetColumn].Text = targetName;

                if (tgtType != GasketTargetType.GTT_SIM_ETPU)
                {
                    UpdateItemChanHint(lvi, -1);
                }
            }

            RefreshAllValues();
        }

        public bool IsNameEditable(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            return node.Value.isNameEditable;
        }

        public bool IsValueEditable(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            return node.Value.isValueEditable;
        }

        /// <summary>
        /// Members inherit the flag: a row counts as a channel variable if it or its top-level
        /// ancestor is one.
        /// </summary>
        public bool IsChanVar(ListViewItem lvi)
        {
            bool isChanVar = false;

            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node != null)
            {
                Node<SymbolNode> topParent = GetTopParentNode(node);

                isChanVar = node.Value.isChanVar ||
                           (topParent != null && topParent.Value.isChanVar);
            }

            return isChanVar;
        }

        /// <summary>
        /// The list-wide script mode overrides the flag. Otherwise the row's own flag is read, not
        /// its top-level ancestor's.
        /// </summary>
        public bool IsScriptVar(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            return _isScript || node.Value.isScriptVar;
        }

        /// <summary>
        /// The top-level ancestor's hint wins, and a row's own hint is used only when the ancestor
        /// has none. -1 means no usable channel. Members are created with -1, so in practice the
        /// answer comes from the top level.
        /// </summary>
        public Int32 GetChanHint(ListViewItem lvi)
        {
            Int32 chanHint = -1;

            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node != null)
            {
                Node<SymbolNode> topParent = GetTopParentNode(node);

                if (topParent != null && topParent.Value.channelHint >= 0 && topParent.Value.isChanVar)
                {
                    chanHint = topParent.Value.channelHint;
                }
                else if (node.Value.channelHint >= 0 && node.Value.isChanVar)
                {
                    chanHint = node.Value.channelHint;
                }
            }

            return chanHint;
        }

        /// <summary>
        /// Returns the top-level ancestor's stored index, which may be -1 for the active target. 0
        /// is returned when the row is not in the tree.
        /// </summary>
        public Int32 GetTargetIndex(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return 0;
            }

            Node<SymbolNode> topParent = GetTopParentNode(node);

            if (topParent == null)
            {
                return 0;
            }

            return topParent.Value.targetIndex;
        }

        public bool IsAddSymbol(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            return node.Value.isAddSym;
        }

        /// <summary>
        /// A top-level node is its own top parent, so reference equality identifies it. The
        /// add-symbol row counts as top-level too.
        /// </summary>
        public bool IsTopLevelSymbol(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            Node<SymbolNode> topParent = GetTopParentNode(node);

            if (node == topParent)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The lists are handed out by reference, so a caller that changes them changes the node's
        /// data.
        /// </summary>
        public bool GetEnumDataForSymbol(ListViewItem lvi, out List<string> enumLit, out List<Int32> enumLitVal)
        {
            enumLit = null;
            enumLitVal = null;

            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            if (node.Value.enumLit == null || node.Value.enumLit.Count == 0)
            {
                return false;
            }

            enumLit = node.Value.enumLit;
            enumLitVal = node.Value.enumLitVal;

            return true;
        }

        /// <summary>
        /// Counts top-level rows, the add-symbol row included.
        /// </summary>
        public Int32 GetTopLevelSymbolCount()
        {
            return _listData.Children.Count;
        }

        /// <summary>
        /// index counts top-level nodes only, in list order, the add-symbol row included. An index
        /// out of range gives null.
        /// </summary>
        public ListViewItem GetTopLevelLviFromIndex(Int32 index)
        {
            Int32 count = 0;

            foreach (Node<SymbolNode> child in _listData.Children)
            {
                if (count++ == index)
                {
                    return child.Value.lvi;
                }
            }

            return null;
        }

        /// <summary>
        /// baseName is the node's own lookup name, not the top-level one. The path copy always ends
        /// in -1 through CopyChildIndexList.
        /// </summary>
        public bool GetSymLookupInfo(ListViewItem lvi, out String baseName, out List<Int32> childIndexList)
        {
            baseName = "";
            childIndexList = null;

            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return false;
            }

            baseName = node.Value.baseName;

            Node<SymbolNode> topParent = GetTopParentNode(node);

            childIndexList = CopyChildIndexList(node.Value.childIndexList);

            return true;
        }

        /// <summary>
        /// Toggles a row. Collapsing removes every descendant node and row. Expanding asks Gasket
        /// for the node's members through its top-level ancestor and inserts one row per member
        /// directly below it.
        /// </summary>
        public void ExpandCollapseItem(ListViewItem lvi)
        {
            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);
 
            if (node == null)
            {
                return;
            }

            if (node.Value.canExpand == false)
            {
                return;
            }

            if (node.Value.isExpand == true)
            {
                RemoveNodeChildren(node);

                node.Value.isExpand = false;
                
                lvi.ImageIndex = 0;

                return;
            }

            node.Value.isExpand = true;

            lvi.ImageIndex = 1;

            Node<SymbolNode> topParent = GetTopParentNode(node);

            if (topParent == null)
            {
                return;
            }

            // Member paths are built from the node's own path without its -1. For example, [2,-1]
            // gives the prefix [2], and GetSymbolChildren then probes [2,0,-1], [2,1,-1] and so
            // on. A top-level node's [-1] gives an empty prefix.
            List<Int32> parentChildIndices = CopyChildIndexListWithoutEndMarker(node.Value.childIndexList);

            List<SymbolData> sl = new List<SymbolData>();

            Int32 targetIndex = topParent.Value.targetIndex;

            if (targetIndex == -1)
            {
                targetIndex = Gasket.GetActiveTarget();
            }

            GetSymbolChildren(topParent.Value.baseName,
                              targetIndex,
                              topParent.Value.channelHint,
                              _isScript || topParent.Value.isScriptVar,
                              parentChildIndices,
                              sl);

            Int32 count = 0;

            // count becomes the node's row index, because depth-first tree order equals row order.
            // For example, with top-level A expanded to a0 and a1 and then B, B's count is 3.
            if (GetListViewIndex(node, _listData, ref count) == false)
            {
                return; // no recursion at the top, so count stays 0 if this returns false
            }

            foreach (SymbolData sd in sl)
            {
                count++;

                Node<SymbolNode> child = new Node<SymbolNode>();
                
                ListViewItem lvi2 = new ListViewItem("");

                lvi2.UseItemStyleForSubItems = false;

                lvi2.ImageIndex = sd.canExpand ? 0 : 2;
                
                lvi2.SubItems.Add(sd.name);
                lvi2.SubItems.Add(sd.value);
                lvi2.SubItems.Add(sd.type);
                lvi2.SubItems.Add(sd.addr);

                lvi2.SubItems[1].BackColor = Lookup.ColorReadOnly;
                lvi2.SubItems[3].BackColor = Lookup.ColorReadOnly;
                lvi2.SubItems[4].BackColor = Lookup.ColorReadOnly;

                child.Value.targetIndex = -1; // inherit, so always set to -1
                child.Value.channelHint = -1; // inherit, so always set to -1
                child.Value.name = sd.name;
                child.Value.baseName = sd.baseName;
                child.Value.value = sd.value;
                child.Value.type = sd.type;
                // New members start in their parent's display format.
                child.Value.display = node.Value.display;
                child.Value.canExpand = sd.canExpand;
                child.Value.isNameEditable = false; // always set to false
                child.Value.isValueEditable = !sd.canExpand;
                child.Value.isAddSym = false;
                child.Value.isExpand = false;
                child.Value.lvi = lvi2;
                child.Value.enumLit = sd.enumLit;
                child.Value.enumLitVal = sd.enumLitVal;
                child.Value.childIndexList = sd.childIndexList;

                node.Children.AddLast(child);

                // Each member goes to the row below the previous one, which keeps row order equal
                // to depth-first tree order.
                _listView.Items.Insert(count, lvi2);

                // The member is read again through UpdateSymbolValue, so its cells, indentation
                // and format come from the same path that later refreshes use.
                UpdateSymbolValue(child);
            }
        }

        /// <summary>
        /// Lists member names the same way expansion finds them, but creates no nodes or rows. A
        /// row that cannot expand, or that is not in the tree, gives an empty list.
        /// </summary>
        public void GetSymbolChildrenNames(ListViewItem lvi, out List<string> nameList)
        {
            nameList = new List<string>();

            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            if (node == null)
            {
                return;
            }

            if (node.Value.canExpand == false)
            {
                return;
            }

            Node<SymbolNode> topParent = GetTopParentNode(node);

            if (topParent == null)
            {
                return;
            }
            List<Int32> parentChildIndices = CopyChildIndexListWithoutEndMarker(node.Value.childIndexList);

            List<SymbolData> sl = new List<SymbolData>();

            Int32 targetIndex = topParent.Value.targetIndex;

            if (targetIndex == -1)
            {
                targetIndex = Gasket.GetActiveTarget();
            }

            GetSymbolChildren(topParent.Value.baseName,
                              targetIndex,
                              topParent.Value.channelHint,
                              _isScript || topParent.Value.isScriptVar,
                              parentChildIndices,
                              sl);

            foreach (SymbolData sd in sl)
            {
                nameList.Add(sd.name);
            }
        }

        /// <summary>
        /// Looks up a new top-level symbol, builds its row and places it. With itemIndex &gt;= 0 it
        /// goes just above the top-level symbol that owns that row, even when the row is a member.
        /// Otherwise it goes above the add-symbol row, or at the end when there is none. A non-null
        /// childIndexList selects a member path of name and makes the row's name non-editable.
        /// </summary>
        public ListViewItem AddSymbol(
                            string name,
                            Int32 targetIndex,
                            Int32 chanHint,
                            bool isScriptVar,
                            bool tryTargetAndScript,
                            Int32 itemIndex,
                            Int32 subItemIndex,
                            List<Int32> childIndexList)
        {
            Node<SymbolNode> child = new Node<SymbolNode>();

            List<SymbolData> sl = new List<SymbolData>();

            SymbolData sd;

            Int32 targetIndex2 = targetIndex;

            // if target is ACTIVE, replace it with ACTIVE value so DD is aware of
            // which ASHIC's ACTIVE is associated with this symbol. If later the
            // SymbolTree line is left as ACTIVE, then it will be set back to -1 apon
            // save (so connect doesn't change it to ACTIVE).
            if (targetIndex < 0)
                targetIndex2 = Gasket.GetActiveTarget();

            // Only the lookup uses the resolved index. The node below stores the caller's
            // targetIndex, so -1 is kept and the row keeps following the active target. GetSymbol
            // may also change isScriptVar when tryTargetAndScript allows a fallback.
            if (GetSymbol(
                    name, 
                    ref targetIndex2, 
                    chanHint, 
                    ref isScriptVar, 
                    tryTargetAndScript, 
                    sl, 
                    childIndexList))
            {
                sd = sl[0];
            }
            else
            {
                sd.name = "unknown";
                sd.baseName = "unknown";
                sd.value = "";
                sd.type = "";
                sd.addr = "";
                sd.canExpand = false;
                sd.isChanVar = false;
                sd.enumLit = null;
                sd.enumLitVal = null;
                sd.childIndexList = null;
            }

            // Sub-items 1 to 4 hold name, value, type and address. The target and channel cells
            // follow only when their columns exist.
            ListViewItem lvi = new ListViewItem("");

            lvi.UseItemStyleForSubItems = false;

            lvi.ImageIndex = sd.canExpand ? 0 : 2;
            
            lvi.SubItems.Add(sd.name);
            lvi.SubItems.Add(sd.value);
            lvi.SubItems.Add(sd.type);
            lvi.SubItems.Add(sd.addr);
            
            if (_varReadOnly)
            {
                lvi.SubItems[1].BackColor = Lookup.ColorReadOnly;
            }

            lvi.SubItems[3].BackColor = Lookup.ColorReadOnly;
            lvi.SubItems[4].BackColor = Lookup.ColorReadOnly;

            if (_targetColumn >= 0)
            {
                string targetName = "";

                if (_isScript || isScriptVar)
                {
                    targetName = "[SCRIPT]";
                }
                else if (targetIndex < 0)
                {
                    targetName = "[ACTIVE]";
                }
                else
                {
                    GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                    Gasket.GetTarget(targetIndex, ref targetName, ref tgtType);
                }

                lvi.SubItems.Add(targetName);
            }
            
            if (_chanHintColumn >= 0)
            {
                lvi.SubItems.Add("");
            }

            child.Value.name = sd.name;
            child.Value.baseName = sd.baseName;
            child.Value.value = sd.value;
            child.Value.type = sd.type;
            child.Value.addr = sd.addr;
            child.Value.isChanVar = sd.isChanVar;
            child.Value.isScriptVar = isScriptVar;
            // Script variables are stored against target 0, the same target GetSymbol uses for its
            // script fallback.
            child.Value.targetIndex = (isScriptVar) ? 0 : targetIndex;
            child.Value.channelHint = chanHint;
            child.Value.display = GasketSymbolDisplayType.GSDT_DevTool_default;
            child.Value.canExpand = sd.canExpand;
            child.Value.isExpand = false;

            if (childIndexList != null)
            {
                child.Value.isNameEditable = false;
            }
            else
            {
                child.Value.isNameEditable = true;
            }

            child.Value.isValueEditable = true;
            child.Value.isAddSym = false;
            child.Value.lvi = lvi;
            child.Value.enumLit = sd.enumLit;
            child.Value.enumLitVal = sd.enumLitVal;
            
            // The path is copied, so the node does not share the list that GetSymbol built.
            if (sd.childIndexList == null)
            {
                child.Value.childIndexList = null;
            }
            else
            {
                child.Value.childIndexList = new List<Int32>();
             
                foreach (Int32 ind in sd.childIndexList)
                {
                    child.Value.childIndexList.Add(ind);
                }
            }

            // itemIndex is resolved to its top-level owner, so the new row never lands between a
            // symbol and its members.
            if (itemIndex >= 0)
            {
                ListViewItem useLVI = _listView.Items[itemIndex];

                Node<SymbolNode> node = FindNodeFromLVI(useLVI, _listData);

                Node<SymbolNode> topParent = GetTopParentNode(node);

                Int32 topParentIndex = topParent.Value.lvi.Index;

                _listView.Items.Insert(topParentIndex, lvi);

                _listData.Children.AddBefore(_listData.Children.Find(topParent), child);
            }
            else if (_listData.Children.Last != null && _listData.Children.Last.Value.Value.isAddSym == true)
            {
                int count = 0;

                if (GetListViewIndex(_listData.Children.Last.Value, _listData, ref count))
                {
                    _listView.Items.Insert(count, lvi);

                    _listData.Children.AddBefore(_listData.Children.Last, child);
                }
            }
            else
            {
                _listView.Items.Add(lvi);

                _listData.Children.AddLast(child);
            }

            return lvi;
        }

        /// <summary>
        /// Moves a top-level symbol to just above the top-level symbol that owns the target row,
        /// and records the moved item in movedList. An expanded symbol is collapsed first so its
        /// member rows do not stay at the old place. It is then re-expanded along its saved paths
        /// at the new place.
        /// </summary>
        public void MoveSymbol(Int32 fromIndex, Int32 toIndex, ref List<ListViewItem> movedList)
        {
            ListViewItem fromLvi = _listView.Items[fromIndex];

            Node<SymbolNode> fromNode = FindNodeFromLVI(fromLvi, _listData);

            Node<SymbolNode> fromTopParent = GetTopParentNode(fromNode);

            // first, ensure this is a top level node: NO MOVING CHILD NODES!
            if (fromNode != fromTopParent)
            {
                return;
            }

            ListViewItem toLvi = _listView.Items[toIndex];

            Node<SymbolNode> toNode = FindNodeFromLVI(toLvi, _listData);

            Node<SymbolNode> toTopParent = GetTopParentNode(toNode);

            // if the symbol would be moved onto itself, return now...
            if (fromNode == toTopParent)
            {
                return;
            }

            List<List<Int32>> fromExpandLists = new List<List<Int32>>();
            bool wasExpanded = false;

            // Paths are saved before the collapse, because collapsing discards the member nodes
            // they are read from.
            if (fromNode.Value.isExpand == true)
            {
                GetChildExpandIndexLists(fromExpandLists, fromNode, fromNode);

                ExpandCollapseItem(fromLvi);

                wasExpanded = true;
            }

            _listView.Items.Remove(fromLvi);
            _listData.Children.Remove(fromNode);

            // The insert index is read after the removal, so it already reflects the shift caused
            // by taking the row out. For example, rows A, B, C with A moved onto C end as B, A, C.
            ListViewItem newLVI = _listView.Items.Insert(toTopParent.Value.lvi.Index, fromLvi);

            if (newLVI != null)
            {
                movedList.Add(newLVI);
            }

            _listData.Children.AddBefore(_listData.Children.Find(toTopParent), fromNode);

            if (wasExpanded == true)
            {
                ExpandCollapseItem(fromLvi);

                foreach (List<Int32> expandList in fromExpandLists)
                {
                    ExpandCollapseIndexList(expandList, fromNode);
                }
            }
        }

        /// <summary>
        /// Gathers what the waveform view needs for one row. Only a real row with no member rows
        /// under it qualifies. The lookup name is the top-level base name, and the full name is the
        /// row's own name. errorMsg is preset and left as it is, so callers can show it on FAIL.
        /// </summary>
        public PASSFAIL GetSymbolInfo(ListViewItem lvi, 
                                      Int32 chanHint, 
                                      out Int32 targetIndex,
                                      out string nameStr,
                                      out string fullNameStr,
                                      out List<Int32> il,
                                      out Int32 chanNum,
                                      out bool isScriptVar,
                                      out string errorMsg)
        {
            PASSFAIL rtnVal = PASSFAIL.FAIL;

            errorMsg = "The selected symbol could not be added as a waveform variable";

            Node<SymbolNode> node = FindNodeFromLVI(lvi, _listData);

            targetIndex = -1;
            nameStr = "";
            fullNameStr = "";
            il = null;
            chanNum = -1;
            isScriptVar = false;

            if (node != null && node.Value.isAddSym == false)
            {
                Node<SymbolNode> topParent = GetTopParentNode(node);

                if (topParent != null && node.Children.Count <= 0) // can't add child symbol like custom cals or ldu1.v5
                {
                    bool isChanVar = node.Value.isChanVar || topParent.Value.isChanVar;

                    Int32 chanNumber;
                    
                    // The top-level hint wins over the chanHint argument.
                    if (topParent.Value.channelHint >= 0)
                    {
                        chanNumber = topParent.Value.channelHint;
                    }
                    else
                    {
                        chanNumber = chanHint;
                    }

                    // A channel variable with no known channel falls back to the active eTPU
                    // channel. Names containing ASHchannel are the exception and pass the check
                    // below without a channel.
                    if (isChanVar == true && chanNumber < 0 &&
                        lvi.SubItems[1].Text.Contains("ASHchannel") == false)
                    {
                        Gasket.GetActiveETpuChan(out chanNumber);
                    }

                    // Always try ( must use && if changing!) this check (for the channel variable cases)
                    // in the event the active channel was updated after a target connect.
                    if (isChanVar == false ||
                        chanNumber >= 0 ||
                        lvi.SubItems[1].Text.Contains("ASHchannel") == true)
                    {
                        // symbol info includes array indexes that are part of the symbol name, and the wave view grids handle this fine.
                        // For the filter pane, symbols with array indexes are NOT SUPPORTED.
                        il = CopyChildIndexList(node.Value.childIndexList);

                        // -1 is resolved here, so the waveform side always receives a concrete
                        // target.
                        targetIndex = topParent.Value.targetIndex;

                        if (targetIndex == -1)
                        {
                            targetIndex = Gasket.GetActiveTarget();
                        }

                        chanNum = chanNumber;
                        nameStr = topParent.Value.baseName;
                        fullNameStr = node.Value.name;

                        isScriptVar = _isScript || topParent.Value.isScriptVar;

                        rtnVal = PASSFAIL.PASS;
                    }
                }
            }

            return rtnVal;
        }

        /// <summary>
        /// Resolves the row as GetSymbolInfo does, then searches the target's waveform variables
        /// for the trimmed full name. variable is reset and set to the match only when the row
        /// qualifies; otherwise false is returned and variable is untouched.
        /// </summary>
        public bool IsSelectedSymbolAlreadyScopeNode(ListViewItem lvi,
                                                     Int32 chanHint,
                                                     ref Gasket.VariableDataHolder variable)
        {
            bool rtn = false;

            Int32 targetIndex;
            string nameStr;
            string fullNameStr;
            List<Int32> il;
            Int32 chanNum;
            bool isScriptVar;
            string errorMsg;

            if (GetSymbolInfo(lvi,
                              chanHint,
                              out targetIndex,
                              out nameStr,
                              out fullNameStr,
                              out il,
                              out chanNum,
                              out isScriptVar,
                              out errorMsg) == PASSFAIL.PASS)
            {
                fullNameStr = fullNameStr.Trim();

                variable = null;

                rtn = IsSymbolAlreadyAdded(targetIndex, fullNameStr, chanNum, isScriptVar, ref variable);
            }

            return rtn;
        }

        /// <summary>
        /// Toggles the row's waveform variable. An existing match is removed. Otherwise the
        /// variable is added through Gasket.AddWaveformVariable and, unless isSkipAdd is set, bound
        /// to the first unused waveform slot button, which is then selected.
        /// </summary>
        public PASSFAIL AddOrRemoveSymbolScopeNode(ListViewItem lvi,
                                                   Int32 chanHint,
                                                   bool isSkipAdd,
                                                   out string errorMsg)
        {
            PASSFAIL rtn = PASSFAIL.FAIL;

            if (!isSkipAdd) 
                _bkpnt++;
            bool doRtnParam = false;
            bool isBranch = false;

            Int32 targetIndex;
            string nameStr;
            string fullNameStr;
            List<Int32> il;
            Int32 chanNum;
            bool isScriptVar;
            
            if (GetSymbolInfo(lvi,
                              chanHint,
                              out targetIndex,
                              out nameStr,
                              out fullNameStr,
                              out il,
                              out chanNum,
                              out isScriptVar,
                              out errorMsg) == PASSFAIL.PASS)
            {
                Gasket.VariableDataHolder variable = null;
 
                // The already-added check receives the resolved chanNum, not chanHint, so it
                // compares against the channel the add would use.
                if (IsSelectedSymbolAlreadyScopeNode(lvi, chanNum, ref variable))
                {
                    MainForm.WaveformWindowHandle.RemoveVariableWaveform(targetIndex, variable.NodeNum);

                    rtn = PASSFAIL.PASS;
                }
                else
                {
                    int tmpNodeId;
                    bool tmpIsPlotHistCached;

                    if (Gasket.AddWaveformVariable(targetIndex,
                                                   nameStr,
                                                   fullNameStr,
                                                   il,
                                                   ref chanNum, 
                                                   isScriptVar,
                                                   isBranch,
                                                   doRtnParam,
                                                   false,
                                                   isSkipAdd,
                                                   out tmpNodeId, 
                                                   out tmpIsPlotHistCached) != PASSFAIL.PASS)
                    {
                        // errorMsg still holds GetSymbolInfo's preset text, so the scope hint is
                        // appended to it.
                        errorMsg += Environment.NewLine + "Note that symbols must be available (in scope) to be added.";
                    }
                    else
                    {
                        if (!isSkipAdd)
                        {
                            WaveformWindow waveformWindow = MainForm.WaveformWindowHandle;

                            WaveformWindowButton btn;
                            // With no free slot the variable stays added but no button is bound to
                            // it, and PASS is still returned.
                            if (waveformWindow.FindFirstOffChannel(out btn) != PASSFAIL.PASS)
                            {
                                Gasket.Info(
                                    "There are no unused waveform slots in the waveform window" + Environment.NewLine +
                                        "you will need to use one of the existing slots.");
                            }
                            else
                            {
                                List<Gasket.VariableDataHolder> varInfoList = Gasket.GetVariables(targetIndex);

                                // The new variable is found by the node number AddWaveformVariable
                                // returned. Its stored name and waveform type feed GetScopeInfo,
                                // whose outputs configure the button.
                                foreach (Gasket.VariableDataHolder var in varInfoList)
                                {
                                    if (tmpNodeId == var.NodeNum)
                                    {
                                        uint accMask = 0xBAD1BAD1;

                                        bool wantDataLog = false;
                                        bool isUseGSTSPerChan = true;
                                        bool isUseChanLocks = true;
                                        bool isUseGSTS = true;
                                        string waveformName;
                                        bool isPlottingFreq;
                                        float periodicTriggerSpeed, specifiedActualSpeed;

                                        WaveformSignalOptionsDlg.GetScopeInfo(waveformWindow.GetWaveformNameList(IncludeHiddenWaveforms.Yes),
                                                                           targetIndex, 
                                                                           var.NodeNum, 
                                                                           var.Name, 
                                                                           var.GetWaveformType(),
                                                                           out waveformName, 
                                                                           out isPlottingFreq, 
                                                                           out periodicTriggerSpeed, 
                                                                           out specifiedActualSpeed, 
                                                                           ref accMask,
                                                                           ref wantDataLog,
                                                                           ref isUseGSTSPerChan, 
                                                                           ref isUseChanLocks,
                                                                           ref isUseGSTS);

                                        btn.SetToVariable(targetIndex,
                                                          tmpNodeId,
                                                          nameStr,
                                                          var.Name,
                                                          il,
                                                          isScriptVar,
                                                          isBranch,
                                                          doRtnParam,
                                                          isPlottingFreq,
                                                          periodicTriggerSpeed,
                                                          specifiedActualSpeed,
                                                          isUseChanLocks,
                                                          isUseGSTS);

                                        waveformWindow.SelectAndMakeVisible(btn);
                                        break;
                                    }
                                }
                            }
                        }

                        rtn = PASSFAIL.PASS;
                    }
                }
            }

            return rtn;
        }

        /// <summary>
        /// Returns the first waveform variable on the target whose name, eTPU channel and script
        /// flag all match; the channel is compared by AshUtil.IsETpuChanNumMatch. When none
        /// matches, oneVariableRtn is null and false is returned.
        /// </summary>
        public bool IsSymbolAlreadyAdded(Int32 targetIndex, 
                                         string fullNameStr,
                                         Int32 eTpuChanNum,
                                         bool isScriptVar,
                                         ref Gasket.VariableDataHolder oneVariableRtn)
        {
            oneVariableRtn = null;

            List<Gasket.VariableDataHolder> varInfoList = Gasket.GetVariables(targetIndex);

            foreach (Gasket.VariableDataHolder variable in varInfoList)
            {
                if (fullNameStr == variable.Name && 
                    AshUtil.IsETpuChanNumMatch(eTpuChanNum, variable.ETpuChanNum) &&
                    isScriptVar == variable.IsScript)
                {
                    oneVariableRtn = variable;
                    break;
                }
            }

            return (oneVariableRtn != null);
        }

        /// <summary>
        /// Writes one Symbol element per top-level row and skips the add-symbol row; members and
        /// expansion state are not written. The target is written as stored, so -1 keeps a row on
        /// the active target. channel appears only for a hint of 0 or more, display_mode only for a
        /// non-default format, and script only outside script mode.
        /// </summary>
        public void SaveTree(XmlTextWriter writer)
        {
            // begin root element
            writer.WriteStartElement("SymbolList");

            foreach (Node<SymbolNode> child in _listData.Children)
            {
                if (!child.Value.isAddSym)
                {
                    // begin Symbol element
                    writer.WriteStartElement("Symbol");

                    writer.WriteAttributeString("name", child.Value.name);
                    writer.WriteAttributeString("target", child.Value.targetIndex.ToString());

                    if (child.Value.channelHint >= 0)
                    {
                        writer.WriteAttributeString("channel", child.Value.channelHint.ToString());
                    }

                    if (child.Value.display != GasketSymbolDisplayType.GSDT_DevTool_default)
                    {
                        writer.WriteAttributeString("display_mode", child.Value.display.ToString());
                    }

                    if (!_isScript)
                    {
                        writer.WriteAttributeString("script", child.Value.isScriptVar.ToString());
                    }

                    writer.WriteEndElement();
                    // end Symbol element
                }
            }

            // end root element
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads a SymbolList and re-adds each Symbol through AddSymbol, in document order, above
        /// any add-symbol row and with no target/script fallback. Missing or bad attributes default
        /// as TryParse leaves them: target 0 and script false, with no channel. Reading stops after
        /// the first node that is not a start element, which it consumes.
        /// </summary>
        public void RestoreTree(XmlReader reader)
        {
            // move the reader to the first content node in the document
            reader.MoveToContent();

            // An empty SymbolList element has no end tag, so it is consumed and nothing is added.
            if (reader.IsEmptyElement)
            {
                reader.Read();

                return;
            }

            // advance to the first child
            reader.Read();

            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name == "Symbol")
                    {
                        string name = reader.GetAttribute("name");

                        Int32 targetIndex = 0;

                        // Int32.TryParse leaves 0 on failure, so a missing target means target 0,
                        // not the active target.
                        Int32.TryParse(reader.GetAttribute("target"), out targetIndex);

                        Int32 chanHint;

                        // Only a channel attribute that parses marks the row as a channel
                        // variable. AddSymbol already stores the hint, so the later
                        // UpdateItemChanHint call only draws the channel cell and does not trigger
                        // a refresh.
                        bool isChanVar = Int32.TryParse(reader.GetAttribute("channel"), out chanHint);

                        if (!isChanVar)
                        {
                            chanHint = -1;
                        }

                        bool isScriptVar = false;

                        Boolean.TryParse(reader.GetAttribute("script"), out isScriptVar);

                        List<Int32> childIndexList = null;

                        // child_path holds comma-separated member indexes; for example, "2,0"
                        // selects member 0 of member 2. Int32.Parse throws on an entry that is not
                        // a number.
                        if (reader.GetAttribute("child_path") != null)
                        {
                            string[] indexStrings = reader.GetAttribute("child_path").Split(new char[]{','});

                            if (indexStrings.Length > 0)
                            {
                                childIndexList = new List<Int32>();

                                foreach (string indexStr in indexStrings)
                                {
                                    childIndexList.Add(Int32.Parse(indexStr));
                                } 
                            }
                        }

                        ListViewItem lvi = AddSymbol(name, targetIndex, chanHint, isScriptVar, false, -1, -1, childIndexList);

                        if (isChanVar)
                        {
                            UpdateItemChanHint(lvi, chanHint);
                        }

                        if (reader.GetAttribute("display_mode") != null)
                        {
                            // Only these three names, as produced by the enum's ToString in
                            // SaveTree, are recognised. Anything else keeps the default format.
                            switch (reader.GetAttribute("display_mode"))
                            {
                                case "GSDT_decimal": SetDisplayFormat(lvi, GasketSymbolDisplayType.GSDT_decimal);
                                    break;
                                case "GSDT_hex": SetDisplayFormat(lvi, GasketSymbolDisplayType.GSDT_hex);
                                    break;
                                case "GSDT_float": SetDisplayFormat(lvi, GasketSymbolDisplayType.GSDT_float);
                                    break;
                                default: break;
                            }
                        }
                    }

                    // skip the element because we have already processed it

                    reader.Skip();
                }
                else
                {
                    // advance
                    reader.Read();

                    return;
                }
            }
        }

        /// <summary>
        /// Appends the add-symbol row and node at the end. The row is name-editable but not
        /// value-editable, never expands and uses target -1. UpdateItemName turns it into a real
        /// symbol when a name is typed into it.
        /// </summary>
        private void AddListEndSymbol()
        {
            if (!_displayAddSymbol)
            {
                return; // abort!
            }

            Node<SymbolNode> child = new Node<SymbolNode>();

            ListViewItem lvi = new ListViewItem("");

            lvi.UseItemStyleForSubItems = false;

            lvi.ImageIndex = 2;
            
            lvi.SubItems.Add("<add symbol>");
            lvi.SubItems.Add("");
            lvi.SubItems.Add("");
            lvi.SubItems.Add("");

            if (_varReadOnly)
            {
                lvi.SubItems[1].BackColor = Lookup.ColorReadOnly;
            }

            lvi.SubItems[3].BackColor = Lookup.ColorReadOnly;
            lvi.SubItems[4].BackColor = Lookup.ColorReadOnly;

            if (_chanHintColumn != -1)
            {
                lvi.SubItems.Add("");
            }
            
            if (_targetColumn != -1)
            {
                lvi.SubItems.Add("");
            }

            child.Value.name = "<add symbol>";
            child.Value.baseName = "<add symbol>";
            child.Value.value = "";
            child.Value.oldValue = "";
            child.Value.type = "";
            child.Value.display = GasketSymbolDisplayType.GSDT_DevTool_default;
            child.Value.canExpand = false;
            child.Value.isExpand = false;
            child.Value.isNameEditable = true;
            child.Value.isValueEditable = false;
            child.Value.isAddSym = true;
            child.Value.channelHint = -1;
            child.Value.targetIndex = -1;
            child.Value.lvi = lvi;
            child.Value.enumLit = null;
            child.Value.enumLitVal = null;
            child.Value.childIndexList = null;

            _listView.Items.Add(lvi);

            _listData.Children.AddLast(child);
        }

        /// <summary>
        /// Depth-first search by item reference over the whole tree, returning null when the item
        /// is not found. Every public row query pays for this walk, so its cost grows with the
        /// number of shown rows.
        /// </summary>
        private Node<SymbolNode> FindNodeFromLVI(ListViewItem lvi, Node<SymbolNode> root)
        {
            if (root == null)
            {
                return null;
            }

            foreach (Node<SymbolNode> child in root.Children)
            {
                if (child.Value.lvi == lvi)
                {
                    return child;
                }

                Node<SymbolNode> node = FindNodeFromLVI(lvi, child);

                if (node != null)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Counts, in depth-first order, the nodes that come before node. That count equals its row
        /// index, because every node has exactly one row and collapsed nodes keep no children. When
        /// node is absent it returns false, and count then holds the number of nodes visited.
        /// </summary>
        private bool GetListViewIndex(Node<SymbolNode> node, Node<SymbolNode> root, ref Int32 count)
        {
            if (root == null)
            {
                return false;
            }

            foreach (Node<SymbolNode> child in root.Children)
            {
                if (child == node)
                {
                    return true;
                }

                count++;

                if (GetListViewIndex(node, child, ref count))
                {
                    return true;
                }
            }

            return false;
        }

        private Int32 GetMaxExpandDepth(Node<SymbolNode> node)
        {
            if (node == null)
            {
                return 0;
            }

            Int32 maxDepth = 0;

            foreach (Node<SymbolNode> child in node.Children)
            {
                Int32 childDepth = GetMaxExpandDepth(child);

                if (childDepth + 1 > maxDepth)
                {
                    maxDepth = childDepth + 1;
                }
            }

            return maxDepth;
        }

        private Int32 GetChildNodeCount(Node<SymbolNode> node)
        {
            if (node == null)
            {
                return 0;
            }

            Int32 childCount = 0;

            foreach (Node<SymbolNode> child in node.Children)
            {
                childCount += GetChildNodeCount(child); // recursive call
            }

            return childCount + node.Children.Count;
        }

        /// <summary>
        /// Works post-order: the recursion removes deeper rows before this node's direct members.
        /// Each row is taken out of the list view before its node is dropped from the tree.
        /// </summary>
        private void RemoveNodeChildren(Node<SymbolNode> node)
        {
            if (node == null)
            {
                return;
            }

            foreach (Node<SymbolNode> child in node.Children)
            {
                RemoveNodeChildren(child); // recursive call
            }

            while (node.Children.Count != 0)
            {
                _listView.Items.Remove(node.Children.First.Value.Value.lvi);
                node.Children.RemoveFirst();
            }
        }

        private bool IsNodeInTree(Node<SymbolNode> node, Node<SymbolNode> tree)
        {
            // if "node" is in "tree" return true

            if (node == tree)
            {
                return true;
            }

            foreach (Node<SymbolNode> child in tree.Children)
            {
                if (IsNodeInTree(node, child))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A top-level node returns itself. Each call scans the tree until the owner is found.
        /// </summary>
        private Node<SymbolNode> GetTopParentNode(Node<SymbolNode> node)
        {
            // find top parent from node by searching for node in direct
            // children of listdata (not including listdata).

            if (node == null)
            {
                return null;
            }

            foreach (Node<SymbolNode> child in _listData.Children)
            {
                if (IsNodeInTree(node, child))
                {
                    return child;
                }
            }

            return null;
        }

        private Int32 TreeNodeDepth(Node<SymbolNode> node, Node<SymbolNode> tree)
        {
            // returns -1 if node is not in the tree
            // returns  0 if node = tree
            // returns  1 if node = child of tree
            // returns N+1 if node is N levels deep in tree

            if (node == null)
            {
                return -1;
            }

            if (node == tree)
            {
                return 0;
            }

            foreach (Node<SymbolNode> child in tree.Children)
            {
                Int32 depth = TreeNodeDepth(node, child);

                if (depth >= 0)
                {
                    return depth + 1; // found it!
                }
            }

            return -1; // not here!
        }

        private Int32 GetNodeDepth(Node<SymbolNode> node)
        {
            // returns -1 if node not in tree
            // returns  0 if node is listdata (and hence not displayed, but happens often in our code)
            // returns  1 if node is child of listdata
            // returns  ... so on...
            return TreeNodeDepth(node, _listData);
        }

        /// <summary>
        /// Adds two spaces per level below the top, to indent member names in the name cell. Depth
        /// 1 gives an empty string, and depth 3 gives four spaces.
        /// </summary>
        private string GetNodeDepthString(Node<SymbolNode> node)
        {
            Int32 depth = GetNodeDepth(node);

            string str = "";

            while (depth-- > 1)
            {
                str += "  ";
            }

            return str;
        }

        /// <summary>
        /// Copies a member path and makes sure it ends in the -1 marker. [2,0] becomes [2,0,-1],
        /// and [2,0,-1] is copied as it is. An empty list becomes [-1] because lastInd starts at 0,
        /// and null stays null.
        /// </summary>
        private List<Int32> CopyChildIndexList(List<Int32> cil)
        {
            if (cil == null)
            {
                return null;
            }

            List<Int32> cilRtn = new List<Int32>();

            Int32 lastInd = 0;

            for (int i = 0; i < cil.Count; i++)
            {
                cilRtn.Add(cil[i]);
                lastInd = cil[i];
            }

            if (lastInd != -1)
            {
                cilRtn.Add(-1);
            }

            return cilRtn;
        }

        /// <summary>
        /// Copies the path up to, but not including, the first -1. [2,0,-1] gives [2,0], and [-1]
        /// gives an empty list.
        /// </summary>
        private List<Int32> CopyChildIndexListWithoutEndMarker(List<Int32> cil)
        {
            if (cil == null)
            {
                return null;
            }

            List<Int32> cilRtn = new List<Int32>();

            for (int i = 0; i < cil.Count; i++)
            {
                if (cil[i] == -1)
                {
                    break;
                }

                cilRtn.Add(cil[i]);
            }

            return cilRtn;
        }

        /// <summary>
        /// Resolves one symbol, appends exactly one SymbolData to sl and always returns true. When
        /// every lookup fails, the record keeps the input name and the empty strings set here. A
        /// script lookup runs first when the list or the symbol is script-based. A target lookup
        /// follows when the symbol is not script-based, or when fallback is allowed and the script
        /// lookup failed.
        /// </summary>
        public bool GetSymbol(string                name,
                              ref Int32             targetIndex,          // always gets updated with new target
                              Int32                 chanHint,             // incoming chan var hint
                              ref bool              isScriptVar,          // always gets updated with new script flag
                              bool                  tryTargetAndScript,   // if true, when one fails and user hasn't specified,
                                                                          //    we'll try other target and script
                              List<SymbolData>      sl,                   // list of symbols
                              List<Int32>           childIndexList)
        {
            string fNameStr = name;
            string baseName = "";
            string value = "";
            string type = "";
            string addr = "";
            Int32 canExpand = 0;
            Int32 chanVar = 0;
            List<Int32> cil = new List<Int32>();

            List<string>    enumLit = null;
            List<Int32>     enumLitVal = null;
            GasketSymbolDisplayType dt = GasketSymbolDisplayType.GSDT_DevTool_default;

            // The given path is copied and closed with -1, so [2,0] is looked up as [2,0,-1], and
            // no path as [-1].
            if (childIndexList != null)
            {
                foreach (int chldInd in childIndexList)
                {
                    cil.Add(chldInd);
                }
            }

            cil.Add(-1);

            PASSFAIL rtn = PASSFAIL.FAIL;

            bool useScript = _isScript || isScriptVar;

            if (useScript)
            {
                string varName = "";

                rtn = Gasket.GetSetScriptSymbolByName(targetIndex, ref varName, ref name, ref baseName, ref cil, ref value, ref type,
                                                      ref canExpand, dt, GasketSymbolGetSet.GSGS_READ);

                // On success the display name becomes the script symbol's base name, while the
                // record's baseName keeps the text originally entered.
                if (rtn == PASSFAIL.PASS)
                {
                    name = baseName;
                }
            }

            if (!useScript || 
                (tryTargetAndScript && rtn == PASSFAIL.FAIL))
            {
                Int32 addr2;

                // Text that parses as a decimal or hex integer is read by address instead of by
                // name. The record's baseName then stays that text, which is why later reads and
                // writes test the stored base name for a number again.
                if (AshUtil.GetDecOrHexInt(name, out addr2) == PASSFAIL.PASS)
                {
                    // address... (we don't support ash_ integer, have to check again)
                    string tgtName = "";
                    GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                    Gasket.GetTarget(targetIndex, ref tgtName, ref tgtType);

                    // For GTT_MC33816 targets the address is doubled before the read; for example,
                    // 0x10 is read at 0x20.
                    if (tgtType == GasketTargetType.GTT_MC33816)
                    {
                        addr2 <<= 1;
                    }

                    UInt32 startByteAddress = 0, byteLen = 0;

                    rtn = Gasket.GetSetSymbolByAddress(targetIndex, (UInt32)addr2, false, 
                                                       ref startByteAddress, ref byteLen, 
                                                       ref name, ref value, ref type, ref addr,
                                                       ref chanHint, ref chanVar, ref canExpand, 
                                                       out enumLit, out enumLitVal, dt, ref cil,
                                                       GasketSymbolGetSet.GSGS_READ, GasketSymbolTypeHint.GSTH_None, -1);
                }
                else
                {
                    // valid symbol name

                    rtn = Gasket.GetSetSymbolByName(targetIndex, ref name, out fNameStr, 
                                                    ref value, ref type, ref addr, 
                                                    chanHint, ref chanVar, ref canExpand,
                                                    out enumLit, out enumLitVal, dt, ref cil, GasketSymbolGetSet.GSGS_READ, 
                                                    GasketSymbolTypeHint.GSTH_None, -1, _usePoppableContext);
                }

                // A target match clears the script flag, even if the caller passed it set.
                if (rtn == PASSFAIL.PASS)
                {
                    isScriptVar = false;
                }

                // The last fallback looks up script symbols on target 0 and reports that target
                // back through targetIndex.
                if (!useScript && tryTargetAndScript && rtn == PASSFAIL.FAIL)
                {
                    string scrName = "";

                    rtn = Gasket.GetSetScriptSymbolByName(0, ref scrName, ref name, ref baseName, ref cil, ref value, ref type,
                                                          ref canExpand, dt, GasketSymbolGetSet.GSGS_READ);

                    if (rtn == PASSFAIL.PASS)
                    {
                        isScriptVar = true;

                        targetIndex = 0;

                        name = baseName;
                    }
                }
            }

            // canExpand and chanVar come back from Gasket as integers, and any non-zero value
            // counts as true.
            SymbolData sd = new SymbolData()
            {
                name = name,
                baseName = fNameStr,
                value = value,
                type = type,
                addr = addr,
                canExpand = (canExpand == 0) ? false : true,
                isChanVar = (chanVar == 0) ? false : true,
                enumLit = enumLit,
                enumLitVal = enumLitVal,
                childIndexList = cil
            };

            sl.Add(sd);

            return true;
        }

        /// <summary>
        /// Enumerates a symbol's members by probing member index 0, 1, 2 and so on under the
        /// childIndices prefix, adding one SymbolData per member. childIndices is changed in place
        /// and ends as the prefix plus the failing index and -1, so callers pass a copy. Each
        /// record gets its own path list.
        /// </summary>
        public bool GetSymbolChildren(string            name,
                                      Int32             targetIndex,
                                      Int32             chanHint,
                                      bool              isScriptVar,
                                      List<Int32>       childIndices,
                                      List<SymbolData>  sl)
        {
            Int32 canExpand;

            Int32 chanVar;

            Int32 indexInParent = 0;

            // Two entries are pushed up front so that every pass of the loop can drop the last two
            // values and push the index and -1. For example, prefix [2] becomes [2,0,-1], then
            // [2,1,-1].
            childIndices.Add(0);
            childIndices.Add(-1);

            while (true)
            {
                string value = "";
                string type = "";
                string addr = "";

                // copy name since it can change if passed in as a number
                string name1 = name;

                canExpand = 0;
                chanVar = 0;

                childIndices.RemoveAt(childIndices.Count - 1);
                childIndices.RemoveAt(childIndices.Count - 1);

                childIndices.Add(indexInParent);
                childIndices.Add(-1);

                PASSFAIL rtn;

                List<string>   enumLit = null;  // GetSetSymbol() will internally allocate new lists if necessary..
                List<Int32>    enumLitVal = null;

                List<Int32> ci = new List<Int32>();
                
                foreach (Int32 ind in childIndices)
                {
                    ci.Add(ind);
                }


                if (isScriptVar)
                {
                    string varName = "";

                    rtn = Gasket.GetSetScriptSymbolByName(targetIndex, ref varName, ref name, ref name1, ref ci, ref value, ref type,
                                                          ref canExpand, GasketSymbolDisplayType.GSDT_DevTool_default,
                                                          GasketSymbolGetSet.GSGS_READ);
                }
                else
                {
                    Int32 addr2;

                    if (AshUtil.GetDecOrHexInt(name, out addr2) == PASSFAIL.PASS)
                    {
                        // address... (we don't support ash_ integer, have to check again)

                        string tgtName = "";
                        GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                        Gasket.GetTarget(targetIndex, ref tgtName, ref tgtType);

                        if (tgtType == GasketTargetType.GTT_MC33816)
                        {
                            addr2 <<= 1;
                        }

                        UInt32 byteStart = 0, byteLen = 0;

                        rtn = Gasket.GetSetSymbolByAddress(targetIndex, (UInt32)addr2, false, ref byteStart, ref byteLen,
                                                           ref name1, ref value, ref type, ref addr,
                                                           ref chanHint, ref chanVar, ref canExpand, out enumLit, out enumLitVal,
                                                           GasketSymbolDisplayType.GSDT_DevTool_default, ref ci, GasketSymbolGetSet.GSGS_READ,
                                                           GasketSymbolTypeHint.GSTH_None, -1);
                    }
                    else
                    {
                        string lookupName;

                        rtn = Gasket.GetSetSymbolByName(targetIndex, ref name1, out lookupName, ref value, ref type,
                                                        ref addr, chanHint, ref chanVar, ref canExpand, out enumLit, out enumLitVal,
                                                        GasketSymbolDisplayType.GSDT_DevTool_default, ref ci, GasketSymbolGetSet.GSGS_READ,
                                                        GasketSymbolTypeHint.GSTH_None, -1, _usePoppableContext);
                    }
                }

                // The first index that fails to resolve ends the list, so a symbol with no members
                // yields an empty list.
                if (rtn != PASSFAIL.PASS)
                {
                    break;
                }

                // name1 holds the member's display name, while baseName repeats the top-level
                // name, because members are always read through their top-level symbol plus a
                // path.
                SymbolData sd = new SymbolData()
                {
                    name = name1,
                    baseName = name,
                    value = value,
                    type = type,
                    addr = addr,
                    canExpand = (canExpand == 1) ? true : false,
                    enumLit = enumLit,
                    enumLitVal = enumLitVal,
                    childIndexList = ci
                };

                sl.Add(sd);

                indexInParent++;
            }

            return true;
        }

        /// <summary>
        /// Re-reads one node using its top-level ancestor's base name, target and script flag,
        /// together with the node's own path and display format. It then updates the node and its
        /// cells. The add-symbol row and unknown nodes are skipped.
        /// </summary>
        private void UpdateSymbolValue(Node<SymbolNode> node) // use inheritance on node
        {
            if (node == null || node.Value.isAddSym)
            {
                return;
            }
            Node<SymbolNode> topParent = GetTopParentNode(node);

            if (topParent != null)
            {
                // The path is closed with -1 for the lookup. On success the list passed back by
                // reference becomes the node's path.
                List<Int32> childIndices = CopyChildIndexList(node.Value.childIndexList);

                string value = "";
                string type = "";
                string addr = "";

                string baseName1 = topParent.Value.baseName;
                string lookupName = topParent.Value.baseName;

                Int32 canExpand = 0;
                Int32 chanVar = 0;

                Int32 targetIndex = topParent.Value.targetIndex;

                if (targetIndex == -1)
                {
                    targetIndex = Gasket.GetActiveTarget();
                }

                // A channel hint is passed only to GTT_SIM_ETPU targets; all other targets get -1.
                Int32 chanHint = topParent.Value.channelHint;
                {
                    string tgtName = "";
                    GasketTargetType tgtType = GasketTargetType.GTT_INVALID;
                    Gasket.GetTarget(targetIndex, ref tgtName, ref tgtType);
                    if (tgtType != GasketTargetType.GTT_SIM_ETPU)
                    {
                        chanHint = -1;
                    }
                }

                PASSFAIL rtn;

                List<string>   enumLit = null;  // GetSetSymbol() will internally allocate new lists if necessary..
                List<Int32>    enumLitVal = null;

                if (_isScript || topParent.Value.isScriptVar)
                {
                    string varName = "";

                    rtn = Gasket.GetSetScriptSymbolByName(targetIndex, ref varName, ref lookupName, ref baseName1, ref childIndices, ref value, ref type,
                                                          ref canExpand, node.Value.display, GasketSymbolGetSet.GSGS_READ);
                }
                else
                {
                    Int32 addr2;

                    if (AshUtil.GetDecOrHexInt(baseName1, out addr2) == PASSFAIL.PASS)
                    {
                        // address... (we don't support ash_ integer, have to check again)

                        string tgtName = "";
                        GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                        Gasket.GetTarget(targetIndex, ref tgtName, ref tgtType);

                        if (tgtType == GasketTargetType.GTT_MC33816)
                        {
                            addr2 <<= 1;
                        }

                        UInt32 byteStart = 0, byteLen = 0;

                        rtn = Gasket.GetSetSymbolByAddress(targetIndex, (UInt32)addr2, false, ref byteStart, ref byteLen,
                                                           ref baseName1, ref value, ref type, ref addr,
                                                           ref chanHint, ref chanVar, ref canExpand, out enumLit, out enumLitVal,
                                                           node.Value.display, ref childIndices, GasketSymbolGetSet.GSGS_READ,
                                                           GasketSymbolTypeHint.GSTH_None, -1);
                    }
                    else
                    {
                        rtn = Gasket.GetSetSymbolByName(targetIndex, ref baseName1, out lookupName, ref value, ref type,
                                                        ref addr, chanHint, ref chanVar, ref canExpand, out enumLit, out enumLitVal,
                                                        node.Value.display, ref childIndices, GasketSymbolGetSet.GSGS_READ,
                                                        GasketSymbolTypeHint.GSTH_None, -1, _usePoppableContext);
                    }
                }

                // The name cell is indented by depth. The image is recomputed: 2 when the node
                // cannot expand, otherwise 1 or 0 depending on whether it is expanded.
                if (rtn == PASSFAIL.PASS)
                {
                    string nodeDepthString = GetNodeDepthString(node);

                    node.Value.name = baseName1;
                    node.Value.baseName = lookupName;
                    node.Value.lvi.SubItems[1].Text = nodeDepthString + baseName1;
                    node.Value.value = value;
                    SetItemValue(node.Value.lvi, value, node.Value.oldValue);
                    node.Value.type = type;
                    node.Value.addr = addr;
                    node.Value.lvi.SubItems[3].Text = type;
                    node.Value.lvi.SubItems[4].Text = addr;
                    node.Value.canExpand = (canExpand == 0) ? false : true;
                    node.Value.isChanVar = (chanVar == 0) ? false : true;
                    
                    // A node that Gasket no longer reports as a channel variable loses its hint.
                    if (!node.Value.isChanVar)
                    {
                        node.Value.channelHint = -1;
                    }

                    node.Value.lvi.ImageIndex = (canExpand == 0) ? 2 : node.Value.isExpand ? 1 : 0;
                    node.Value.childIndexList = childIndices;
                }
                else
                {
                    // On failure the name and path are kept. The value cell shows whatever the
                    // failed lookup left, the type is cleared and the address shows [].
                    node.Value.value = value;
                    SetItemValue(node.Value.lvi, value, node.Value.oldValue);
                    node.Value.lvi.SubItems[3].Text = "";
                    node.Value.lvi.SubItems[4].Text = "[]";
                }

                node.Value.enumLit = enumLit;
                node.Value.enumLitVal = enumLitVal;
            }
        }

        /// <summary>
        /// Writes val through the same lookup route that UpdateSymbolValue reads with, using
        /// GSGS_WRITE. Input that AshUtil.IsHex recognises switches the node to hex before the
        /// write, so the echoed value comes back in hex. The top-level ancestor's target, script
        /// flag and eTPU-only channel hint are used as for reads.
        /// </summary>
        private void WriteSymbolValue(Node<SymbolNode> node, string val)
        {
            // if the user entered '0x' we want to change the display mode to hex..
            if (AshUtil.IsHex(val))
            {
                node.Value.display = GasketSymbolDisplayType.GSDT_hex;
            }

            Node<SymbolNode> topParent = GetTopParentNode(node);

            if (topParent != null)
            {
                List<Int32> childIndices = CopyChildIndexList(node.Value.childIndexList);

                string type1 = "";
                string addr = "";
                string baseName1 = topParent.Value.baseName;

                string newVal = val; // returned as the (possibly same as entered if hex) value.

                Int32 canExpand = 0;
                Int32 chanVar = 0;

                Int32 targetIndex = topParent.Value.targetIndex;

                if (targetIndex == -1)
                {
                    targetIndex = Gasket.GetActiveTarget();
                }

                Int32 chanHint = topParent.Value.channelHint;
                {
                    string tgtName = "";
                    GasketTargetType tgtType = GasketTargetType.GTT_INVALID;
                    Gasket.GetTarget(targetIndex, ref tgtName, ref tgtType);
                    if (tgtType != GasketTargetType.GTT_SIM_ETPU)
                    {
                        chanHint = -1;
                    }
                }

                PASSFAIL rtn;

                List<string>   enumLit = null;  // GetSetSymbol() will internally allocate new lists if necessary..
                List<Int32>    enumLitVal = null;

                if (_isScript || topParent.Value.isScriptVar)
                {
                    string varName = "";
                    string type = "";

                    rtn = Gasket.GetSetScriptSymbolByName(targetIndex, ref varName, ref baseName1, ref type, ref childIndices, ref newVal, ref type1,
                                                          ref canExpand, node.Value.display, GasketSymbolGetSet.GSGS_WRITE);
                }
                else
                {
                    Int32 addr2;

                    if (AshUtil.GetDecOrHexInt(baseName1, out addr2) == PASSFAIL.PASS)
                    {
                        // address... (we don't support ash_ integer, have to check again)

                        string tgtName = "";
                        GasketTargetType tgtType = GasketTargetType.GTT_INVALID;

                        Gasket.GetTarget(targetIndex, ref tgtName, ref tgtType);

                        if (tgtType == GasketTargetType.GTT_MC33816)
                        {
                            addr2 <<= 1;
                        }

                        UInt32 byteStart = 0, byteLen = 0;

                        rtn = Gasket.GetSetSymbolByAddress(targetIndex, (UInt32)addr2, false, ref byteStart, ref byteLen, ref baseName1,
                                                           ref newVal, ref type1, ref addr, ref chanHint,
                                                           ref chanVar, ref canExpand, out enumLit, out enumLitVal, node.Value.display, ref childIndices,
                                                           GasketSymbolGetSet.GSGS_WRITE, GasketSymbolTypeHint.GSTH_None, -1);
                    }
                    else
                    {
                        string lookupName2;

                        rtn = Gasket.GetSetSymbolByName(targetIndex, ref baseName1, out lookupName2, ref newVal, ref type1, ref addr, chanHint, ref chanVar,
                                                        ref canExpand, out enumLit, out enumLitVal, node.Value.display, ref childIndices, GasketSymbolGetSet.GSGS_WRITE,
                                                        GasketSymbolTypeHint.GSTH_None, -1, _usePoppableContext);
                    }
                }

                // The echoed value becomes both value and baseline, so the cell turns black. On
                // failure the node and row are left unchanged.
                if (rtn == PASSFAIL.PASS)
                {
                    node.Value.value = newVal;
                    node.Value.oldValue = newVal;
                    SetItemValue(node.Value.lvi, newVal, node.Value.oldValue);

                    node.Value.enumLit = enumLit;
                    node.Value.enumLitVal = enumLitVal;
                }
            }
        }
        

        //-------------------------------------------------------------------------
        // Helper function used in Watch window, only picks one (first) selection. 
        // Used to go to waveform view on a variable. 
        public PASSFAIL GetSelectedSymbolInfo(ListViewEx.ListViewEx listView, out ListViewItem listViewItem, out Int32 eTpuChanNum)
        {
            // Scans every row for selected ones. With more than one selected, Gasket.Bug is
            // reported and the last selected row is kept. A non-channel variable passes with
            // channel -1. A channel variable needs a hint, or else an active eTPU channel of 0 or
            // more, or else, when the active channel query fails, a name containing ASHchannel.
            PASSFAIL rtn = PASSFAIL.FAIL;

            listViewItem = null;
            eTpuChanNum = -1;

            // Get selected variable
            foreach (ListViewItem item in listView.Items)
            {
                if (item.Selected)
                {
                    if (listViewItem != null)
                    {
                        Gasket.Bug("Two selected list view items, SymbolTree::GetSelectedSymbolInfo()");
                    }
                    listViewItem = item;
                }
            }

            // We know the variable for the selected list view item
            if (listViewItem != null)
            {
                // We know the variable is not a channel variable, the variable has no more info to resolve
                if (!IsChanVar(listViewItem))
                {
                    rtn = PASSFAIL.PASS;
                }
                else
                {
                    // Checks if Channel is associated with a variable and switches targets if necessary
                    eTpuChanNum = GetChanHint(listViewItem);

                    // If we could not figure out the channel, use the active channel
                    if (eTpuChanNum < 0)
                    {
                        // If the query succeeds but reports a negative channel, FAIL is returned
                        // without the ASHchannel check.
                        if (Gasket.GetActiveETpuChan(out eTpuChanNum) == PASSFAIL.PASS)
                        {
                            if (eTpuChanNum >= 0)
                            {
                                rtn = PASSFAIL.PASS;
                            }
                        }
                        else if (listViewItem.SubItems[1].Text.Contains("ASHchannel"))
                        {
                            rtn = PASSFAIL.PASS;    // Some script test may be using this library
                        }
                    }
                    else
                    {
                        rtn = PASSFAIL.PASS;
                    }
                }
            }

            return rtn;
        }

    }
}

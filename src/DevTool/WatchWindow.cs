/*
 * The Watch window: a list of symbols the user chose to watch, each on a given target or on
 * whichever target is active, with an "<add symbol>" row at the end to type new ones into. A
 * SymbolTree owns the rows, as in LocalVariableWindow; this class builds the list, routes its
 * clicks, edits, drags and the Watch popup menu into the tree, and saves the list in the project.
 * Clicking a cell edits it: the symbol name (clearing it removes the watch), the value (enums by a
 * drop-down), the target ([ACTIVE] follows the active target) or, for a channel variable, the
 * channel. Values are re-read on every IDE update and shown red when they changed since the
 * simulation last started running. A project's watches are kept as read until
 * ProjectLoadExpandWatches, which runs once the targets' executable images are loaded, so their
 * symbols can be looked up.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ListViewEx;

namespace DevTool
{
    public class WatchWindow : TabPageInfo
    {
        /// <summary>
        /// Sub-item indexes. SymbolTree fills 1 to 4 itself and adds the target and channel cells
        /// after them, in this order.
        /// </summary>
        private const int ICON_COLUMN = 0;
        private const int NAME_COLUMN = 1;
        private const int VALUE_COLUMN = 2;
        private const int TARGET_COLUMN = 5;
        private const int CHANNEL_COLUMN = 6;
        private const int COLUMN_CNT = 7;

        private const string ACTIVE_TARGET_STR = "[ACTIVE]";
        private const string SCRIPT_TARGET_STR = "[SCRIPT]";

        /// <summary>
        /// What the cell being edited holds; decides what the end of the edit or a drop-down
        /// choice writes.
        /// </summary>
        private enum EditMode { None, Name, Value, Enum, Target, Channel }

        private SymbolTree _vars;
        private ListViewEx.ListViewEx _wtList;
        private ColumnHeader[] _wtColumns = new ColumnHeader[COLUMN_CNT];
        private TextBoxCopyPaste _wtEdit;
        private ComboBox _wtCombo;
        private Font _wtFont = new Font("Courier New", 8, FontStyle.Regular, GraphicsUnit.Point, 0);

        private EditMode _editMode = EditMode.None;
        /// <summary>
        /// Row whose cell the drop-down edits; its choice is written to this row, not to the
        /// selection.
        /// </summary>
        private ListViewItem _wtComboLvi;
        /// <summary>
        /// Set while the drop-down is filled and placed, so the selection changes that causes are
        /// not taken as choices.
        /// </summary>
        private bool _wtComboFilling;
        /// <summary>
        /// Re-entrancy guard: resetting column 0's width raises ColumnWidthChanged again.
        /// </summary>
        private bool _wtCol0WidthChanging;

        /// <summary>
        /// The SymbolList element read from the project, held until ProjectLoadExpandWatches.
        /// </summary>
        private string _pendingSymbolListXml;

        /// <summary>
        /// Whether the simulation ran at the last refresh; a start of running marks the values the
        /// changes are then shown against.
        /// </summary>
        private bool _wasSimulationRunning;

        public WatchWindow(TabPage tabPage, TabControl tabControl)
            : base(tabPage, TabPageMgr.TabType.Watch, tabControl)
        {
            // hidden editors, laid over a cell by ListViewEx.StartEditing

            _wtEdit = new ListViewEx.TextBoxCopyPaste();
            _tabPage.Controls.Add(_wtEdit);
            _wtEdit.Name = "wtEdit";
            _wtEdit.Size = new System.Drawing.Size(100, 20);
            _wtEdit.TabIndex = 0;
            _wtEdit.Visible = false;
            _wtEdit.Font = _wtFont;

            _wtCombo = new ComboBox();
            _tabPage.Controls.Add(_wtCombo);
            _wtCombo.Name = "wtCombo";
            _wtCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            _wtCombo.MaxDropDownItems = 33;
            _wtCombo.TabIndex = 0;
            _wtCombo.Visible = false;
            _wtCombo.Font = _wtFont;
            _wtCombo.SelectedIndexChanged += new EventHandler(WtCombo_SelectedIndexChanged);

            // the list

            _wtList = new ListViewEx.ListViewEx();
            _tabPage.Controls.Add(_wtList);
            _wtList.Dock = DockStyle.Fill;
            _wtList.Name = "wtList";
            _wtList.GridLines = true;
            _wtList.HideSelection = false;
            _wtList.MultiSelect = true;
            _wtList.UseCompatibleStateImageBehavior = false;
            _wtList.View = View.Details;
            _wtList.ShowItemToolTips = true;
            _wtList.Font = _wtFont;

            string[] columnTexts = new string[]
            {
                DebugWindowColumns.COL_HIERARCHY_STR, DebugWindowColumns.COL_NAME_STR, DebugWindowColumns.COL_VALUE_STR,
                DebugWindowColumns.COL_TYPE_STR, DebugWindowColumns.COL_ADDRESS_STR, DebugWindowColumns.COL_TARGET_STR,
                DebugWindowColumns.COL_CHANNEL_STR
            };
            for (int i = 0; i < COLUMN_CNT; i++)
            {
                _wtColumns[i] = new ColumnHeader();
                _wtColumns[i].Text = columnTexts[i];
            }
            _wtList.Columns.AddRange(_wtColumns);
            _wtColumns[VALUE_COLUMN].TextAlign = HorizontalAlignment.Right;
            _wtColumns[4].TextAlign = HorizontalAlignment.Right;
            ResetColumns();

            // Image order matters to SymbolTree's row icons: 0 plus, 1 minus, 2 leaf.
            ImageList imgList = new ImageList();
            imgList.Images.Add(Properties.Resources.Plus);
            imgList.Images.Add(Properties.Resources.Minus);
            imgList.Images.Add(Properties.Resources.Leaf);
            _wtList.SmallImageList = imgList;

            _wtList.DoubleClickActivation = false;
            _wtList.SubItemClicked += new SubItemEventHandler(WtList_SubItemClicked);
            _wtList.SubItemEndEditing += new SubItemEndEditingEventHandler(WtList_SubItemEndEditing);
            _wtList.ColumnWidthChanged += new ColumnWidthChangedEventHandler(WtList_ColumnWidthChanged);

            // Rows are reordered by dragging them; dropped text becomes new watches and dropped
            // files go to the tab system.
            _wtList.AllowDrop = true;
            _wtList.ItemDrag += new ItemDragEventHandler(WtList_ItemDrag);
            _wtList.DragOver += new DragEventHandler(WtList_DragOver);
            _wtList.DragDrop += new DragEventHandler(WtList_DragDrop);

            // The popup's Opening goes through MainForm.UniversalPopupMenuOpening, which calls
            // WatchWindowPopupMenu_Opening on this window. There is one watch window, so the items
            // are wired straight to it.
            _wtList.ContextMenuStrip = _form.WatchWindowPopupMenu;
            _wtEdit.ContextMenuStrip = _form.WatchWindowPopupMenu;
            _form.nativeDisplayMenuItem.Click += new EventHandler(NativeDisplayMenuItem_Click);
            _form.decDisplayMenuItem.Click += new EventHandler(DecDisplayMenuItem_Click);
            _form.hexDisplayMenuItem.Click += new EventHandler(HexDisplayMenuItem_Click);
            _form.addWatchVariableAsWaveformMenuItem.Click += new EventHandler(AddWatchVariableAsWaveformMenuItem_Click);
            _form.viewWatchVarInMemWinMenuItem.Click += new EventHandler(ViewWatchVarInMemWinMenuItem_Click);
            _form.bookmarkWatchVarInMemWinMenuItem.Click += new EventHandler(BookmarkWatchVarInMemWinMenuItem_Click);
            _form.copyWatchMenuItem.Click += new EventHandler(CopyWatchMenuItem_Click);
            _form.pasteWatchMenuItem.Click += new EventHandler(PasteWatchMenuItem_Click);
            _form.deleteWatchMenuItem.Click += new EventHandler(DeleteWatchMenuItem_Click);
            _form.nativeDisplayAllMenuItem.Click += new EventHandler(NativeDisplayAllMenuItem_Click);
            _form.decDisplayAllMenuItem.Click += new EventHandler(DecDisplayAllMenuItem_Click);
            _form.hexDisplayAllMenuItem.Click += new EventHandler(HexDisplayAllMenuItem_Click);
            _form.resetColumnsMenuItem.Click += new EventHandler(ResetColumnsMenuItem_Click);
            _form.closeMenuItem.Click += new EventHandler(CloseMenuItem_Click);

            // Names are editable and symbols are looked up on their targets, not as locals.
            _vars = new SymbolTree(_wtList, TARGET_COLUMN, CHANNEL_COLUMN, true, false, false, false);
        }

        public Control GetListView()
        {
            return _wtList;
        }

        #region watches

        /// <summary>
        /// Adds a watch of symbolName on the given target and brings the window up, opening it if
        /// it was closed.
        /// </summary>
        public void AddWatch(int targetIndex, string symbolName)
        {
            if (!AshUtil.IsValidStr(symbolName))
            {
                return;
            }

            _vars.AddSymbol(symbolName.Trim(), targetIndex, -1, false, true, -1, -1, null);

            if (_tabPage.Parent == null && LastTabControl != null)
            {
                LastTabControl.Controls.Add(_tabPage);
            }
            IsClosed = false;
            TabPageMgr.EnterPage(this);
            PopWindow();
        }

        public void RemoveAllWatches()
        {
            _wtList.EndEditing(false);
            _vars.Clear();
        }

        /// <summary>
        /// Back to an empty list with the default columns, as before a project is loaded.
        /// </summary>
        public void Initialize()
        {
            _pendingSymbolListXml = null;
            RemoveAllWatches();
            ResetColumns();
        }

        /// <summary>
        /// Adds the watches read from the project, now that their symbols can be looked up.
        /// </summary>
        public void ProjectLoadExpandWatches()
        {
            string symbolListXml = _pendingSymbolListXml;
            _pendingSymbolListXml = null;

            if (symbolListXml != null)
            {
                using (StringReader stringReader = new StringReader(symbolListXml))
                using (XmlReader reader = XmlReader.Create(stringReader))
                {
                    _vars.RestoreTree(reader);
                }
            }

            _vars.RefreshAllValues();
        }

        /// <summary>
        /// Each line of text becomes a watch that follows the active target, placed above the row
        /// anchorLvi (or its symbol), or at the end when anchorLvi is null.
        /// </summary>
        private void AddWatchesFromText(string text, ListViewItem anchorLvi)
        {
            foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = line.Trim();
                if (name.Length == 0)
                {
                    continue;
                }
                int itemIndex = (anchorLvi != null && anchorLvi.ListView == _wtList && !_vars.IsAddSymbol(anchorLvi)) ? anchorLvi.Index : -1;
                _vars.AddSymbol(name, -1, -1, false, true, itemIndex, -1, null);
            }
        }

        private List<ListViewItem> GetSelectedItemList()
        {
            List<ListViewItem> lviS = new List<ListViewItem>();
            foreach (ListViewItem lvi in _wtList.Items)
            {
                if (lvi.Selected)
                {
                    lviS.Add(lvi);
                }
            }
            return lviS;
        }

        private void ResetColumns()
        {
            _wtColumns[ICON_COLUMN].Width = DebugWindowColumns.COL_HIERARCHY_WIDTH;
            _wtColumns[NAME_COLUMN].Width = DebugWindowColumns.COL_SYMBOL_WIDTH;
            _wtColumns[VALUE_COLUMN].Width = DebugWindowColumns.COL_VALUE_WIDTH;
            _wtColumns[3].Width = DebugWindowColumns.COL_TYPE_WIDTH;
            _wtColumns[4].Width = DebugWindowColumns.COL_ADDRESS_WIDTH;
            _wtColumns[TARGET_COLUMN].Width = DebugWindowColumns.COL_TARGET_WIDTH;
            _wtColumns[CHANNEL_COLUMN].Width = DebugWindowColumns.COL_CHANNEL_WIDTH;
            for (int i = 0; i < COLUMN_CNT; i++)
            {
                _wtColumns[i].DisplayIndex = i;
            }
        }

        #endregion

        #region TabPageInfo

        /// <summary>
        /// Values are re-read on every IDE update; expanded structures are rebuilt in case their
        /// members changed.
        /// </summary>
        public override void Refresh(RefreshType refreshType)
        {
            bool isSimulationRunning = RunMgr.IsSimulationRunning;
            if (isSimulationRunning && !_wasSimulationRunning)
            {
                _vars.MarkAllValues();
            }
            _wasSimulationRunning = isSimulationRunning;

            _vars.RefreshTree();
        }

        /// <summary>
        /// The watch list belongs to the project whether or not the window is open.
        /// </summary>
        public override bool IsSaveToProjectWhenClosed()
        {
            return true;
        }

        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            if (xmlType == XmlType.TEMPLATE)
            {
                return;
            }

            // Watches still waiting for ProjectLoadExpandWatches are written as they were read.
            if (_pendingSymbolListXml != null)
            {
                using (StringReader stringReader = new StringReader(_pendingSymbolListXml))
                using (XmlReader reader = XmlReader.Create(stringReader))
                {
                    reader.MoveToContent();
                    writer.WriteNode(reader, false);
                }
            }
            else
            {
                _vars.SaveTree(writer);
            }

            DebugWindowColumns.SaveProjectColumns(writer, xmlType, _wtList);
        }

        /// <summary>
        /// Reads the children of the window's element: the SymbolList is kept for
        /// ProjectLoadExpandWatches, the Columns are applied at once.
        /// </summary>
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            if (xmlType == XmlType.TEMPLATE)
            {
                return;
            }

            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.Read();

            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    if (reader.Name == "SymbolList")
                    {
                        // ReadOuterXml leaves the reader after the element, so no Skip follows.
                        _pendingSymbolListXml = reader.ReadOuterXml();
                        continue;
                    }

                    if (reader.Name == "Columns")
                    {
                        DebugWindowColumns.RestoreProjectColumns(reader, _wtList);
                    }
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                    break;
                }
            }
        }

        #endregion

        #region list events

        /// <summary>
        /// Column 0 expands or collapses; the name, value, target and channel cells start an edit
        /// where the row allows one.
        /// </summary>
        private void WtList_SubItemClicked(object sender, SubItemEventArgs e)
        {
            ListViewItem lvi = e.Item;

            if (e.SubItem == ICON_COLUMN)
            {
                _vars.ExpandCollapseItem(lvi);
            }
            else if (e.SubItem == NAME_COLUMN && _vars.IsNameEditable(lvi))
            {
                _editMode = EditMode.Name;
                _wtList.StartEditing(_wtEdit, lvi, e.SubItem);
            }
            else if (e.SubItem == VALUE_COLUMN && _vars.IsValueEditable(lvi))
            {
                List<string> enumNames;
                List<int> enumValues;
                if (_vars.GetEnumDataForSymbol(lvi, out enumNames, out enumValues))
                {
                    StartComboEditing(EditMode.Enum, lvi, e.SubItem, enumNames);
                }
                else
                {
                    _editMode = EditMode.Value;
                    _wtList.StartEditing(_wtEdit, lvi, e.SubItem);
                }
            }
            else if (e.SubItem == TARGET_COLUMN && _vars.IsTopLevelSymbol(lvi) && !_vars.IsAddSymbol(lvi))
            {
                // Target names by index, so choice n (after [ACTIVE]) is target n - 1.
                List<string> choices = new List<string>();
                choices.Add(ACTIVE_TARGET_STR);
                for (int i = 0; i < 100; i++)
                {
                    string targetName = "";
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(i, ref targetName, ref targetType) != PASSFAIL.PASS)
                    {
                        break;
                    }
                    choices.Add(targetName);
                }
                choices.Add(SCRIPT_TARGET_STR);
                StartComboEditing(EditMode.Target, lvi, e.SubItem, choices);
            }
            else if (e.SubItem == CHANNEL_COLUMN && _vars.IsTopLevelSymbol(lvi) && _vars.IsChanVar(lvi))
            {
                int targetIndex = _vars.GetTargetIndex(lvi);
                if (targetIndex < 0)
                {
                    targetIndex = Gasket.GetActiveTarget();
                }
                if (ProjectFile.GetTargetType(targetIndex) == GasketTargetType.GTT_SIM_ETPU)
                {
                    List<string> choices = new List<string>();
                    choices.Add("");
                    choices.AddRange(ETpuChannelNames.GetETpuChanNameList(targetIndex, ETpuChannelNames.Flavor.Standard));
                    StartComboEditing(EditMode.Channel, lvi, e.SubItem, choices);
                }
            }
        }

        /// <summary>
        /// The drop-down shows the choices with the cell's text preselected; a choice is written as
        /// soon as it is made.
        /// </summary>
        private void StartComboEditing(EditMode editMode, ListViewItem lvi, int subItem, List<string> choices)
        {
            _wtComboFilling = true;
            _editMode = editMode;
            _wtComboLvi = lvi;
            _wtCombo.Items.Clear();
            foreach (string choice in choices)
            {
                _wtCombo.Items.Add(choice);
            }
            _wtList.StartEditing(_wtCombo, lvi, subItem);
            _wtComboFilling = false;
        }

        private void WtCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int choice = _wtCombo.SelectedIndex;
            if (_wtComboFilling || _wtComboLvi == null || choice < 0)
            {
                return;
            }

            if (_editMode == EditMode.Enum)
            {
                List<string> enumNames;
                List<int> enumValues;
                if (_vars.GetEnumDataForSymbol(_wtComboLvi, out enumNames, out enumValues) && choice < enumValues.Count)
                {
                    _vars.UpdateItemValue(_wtComboLvi, enumValues[choice].ToString());
                }
            }
            else if (_editMode == EditMode.Target)
            {
                if (choice == 0)
                {
                    _vars.UpdateItemTargetIndex(_wtComboLvi, -1, false);
                }
                else if (choice == _wtCombo.Items.Count - 1)
                {
                    // Script symbols are kept against target 0, as SymbolTree.AddSymbol does.
                    _vars.UpdateItemTargetIndex(_wtComboLvi, 0, true);
                }
                else
                {
                    _vars.UpdateItemTargetIndex(_wtComboLvi, choice - 1, false);
                }
            }
            else if (_editMode == EditMode.Channel)
            {
                _vars.UpdateItemChanHint(_wtComboLvi, choice - 1);
            }
        }

        /// <summary>
        /// A typed name or value is written here; drop-down choices were already written when
        /// made.
        /// </summary>
        private void WtList_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            EditMode editMode = _editMode;
            _editMode = EditMode.None;
            _wtComboLvi = null;

            if (e.Cancel)
            {
                return;
            }

            if (editMode == EditMode.Name)
            {
                _vars.UpdateItemName(e.Item, e.DisplayText.Trim(), true);
            }
            else if (editMode == EditMode.Value)
            {
                _vars.UpdateItemValue(e.Item, e.DisplayText);
            }
        }

        /// <summary>
        /// Keeps the icon column at its fixed width.
        /// </summary>
        private void WtList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (_wtCol0WidthChanging || e.ColumnIndex != ICON_COLUMN)
            {
                return;
            }
            _wtCol0WidthChanging = true;
            _wtColumns[ICON_COLUMN].Width = DebugWindowColumns.COL_HIERARCHY_WIDTH;
            _wtCol0WidthChanging = false;
        }

        #endregion

        #region drag and drop

        /// <summary>
        /// Only a watched symbol itself can be dragged, not one of its members.
        /// </summary>
        private void WtList_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListViewItem lvi = e.Item as ListViewItem;
            if (lvi != null && _vars.IsTopLevelSymbol(lvi) && !_vars.IsAddSymbol(lvi))
            {
                _wtList.DoDragDrop(lvi, DragDropEffects.Move);
            }
        }

        private void WtList_DragOver(object sender, DragEventArgs e)
        {
            if (DragAndDrop.GetDropFiles(e) != null || GetDraggedRow(e) != null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void WtList_DragDrop(object sender, DragEventArgs e)
        {
            if (DragAndDrop.GetDropFiles(e) != null)
            {
                DragAndDrop.TabControlDragDrop(_tabPage.Parent, e);
                return;
            }

            Point pt = _wtList.PointToClient(new Point(e.X, e.Y));
            ListViewItem dropLvi;
            _wtList.GetSubItemAt(pt.X, pt.Y, out dropLvi, true);

            ListViewItem draggedLvi = GetDraggedRow(e);
            if (draggedLvi != null)
            {
                if (dropLvi != null && dropLvi != draggedLvi)
                {
                    List<ListViewItem> movedList = new List<ListViewItem>();
                    _vars.MoveSymbol(draggedLvi.Index, dropLvi.Index, ref movedList);
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Text))
            {
                AddWatchesFromText((string)e.Data.GetData(DataFormats.Text), dropLvi);
            }
        }

        /// <summary>
        /// The row being dragged within this list, or null for any other drag.
        /// </summary>
        private ListViewItem GetDraggedRow(DragEventArgs e)
        {
            ListViewItem lvi = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
            return (lvi != null && lvi.ListView == _wtList) ? lvi : null;
        }

        #endregion

        #region popup menu

        /// <summary>
        /// With rows selected the menu offers their formats and symbol operations; with none, the
        /// window-wide formats. The waveform and memory items need exactly one selected symbol.
        /// </summary>
        public void WatchWindowPopupMenu_Opening()
        {
            List<ListViewItem> lviS = GetSelectedItemList();
            bool isAnySelected = lviS.Count > 0;
            bool isOneSymbolSelected = lviS.Count == 1 && !_vars.IsAddSymbol(lviS[0]);

            bool isAnySymbolSelected = false;
            bool isAnyTopLevelSelected = false;
            foreach (ListViewItem lvi in lviS)
            {
                if (!_vars.IsAddSymbol(lvi))
                {
                    isAnySymbolSelected = true;
                    isAnyTopLevelSelected |= _vars.IsTopLevelSymbol(lvi);
                }
            }

            _form.nativeDisplayMenuItem.Visible = isAnySelected;
            _form.decDisplayMenuItem.Visible = isAnySelected;
            _form.hexDisplayMenuItem.Visible = isAnySelected;
            _form.nativeDisplayAllMenuItem.Visible = !isAnySelected;
            _form.decDisplayAllMenuItem.Visible = !isAnySelected;
            _form.hexDisplayAllMenuItem.Visible = !isAnySelected;

            GasketSymbolDisplayType gsdt = _vars.GetSelectedItemType(lviS);
            _form.nativeDisplayMenuItem.Checked = (gsdt == GasketSymbolDisplayType.GSDT_DevTool_default);
            _form.decDisplayMenuItem.Checked = (gsdt == GasketSymbolDisplayType.GSDT_decimal);
            _form.hexDisplayMenuItem.Checked = (gsdt == GasketSymbolDisplayType.GSDT_hex);

            _form.copyWatchMenuItem.Visible = isAnySelected;
            _form.copyWatchMenuItem.Enabled = isAnySymbolSelected;
            _form.deleteWatchMenuItem.Visible = isAnySelected;
            _form.deleteWatchMenuItem.Enabled = isAnyTopLevelSelected;
            _form.pasteWatchMenuItem.Visible = true;
            _form.pasteWatchMenuItem.Enabled = Clipboard.ContainsText();

            _form.addWatchVariableAsWaveformMenuItem.Visible = isOneSymbolSelected;
            if (isOneSymbolSelected)
            {
                bool isAlreadyScopeNode = IsSelectedSymbolAlreadyAdded();
                bool isScopeNode = false;
                if (!isAlreadyScopeNode)
                {
                    // A dry run: PASS only says the symbol could be added.
                    isScopeNode = (AddSelectedSymbolToScope(true) == PASSFAIL.PASS);
                }
                SignalsNames.SetAddSymbolMenuItem(_form.addWatchVariableAsWaveformMenuItem, isAlreadyScopeNode, isScopeNode);
            }

            _form.resetColumnsMenuItem.Visible = true;
            _form.closeMenuItem.Visible = true;

            // Only sets the memory items' enabled state and tooltips.
            ViewInMemoryWindow(false, false);

            MenuUtility.CleanupPopupMenuSeparators(_form.WatchWindowPopupMenu);
        }

        private void SetSelectedDisplayFormat(GasketSymbolDisplayType displayType)
        {
            foreach (ListViewItem lvi in GetSelectedItemList())
            {
                _vars.SetDisplayFormat(lvi, displayType);
                _vars.RefreshItem(lvi);
            }
        }

        private void SetAllDisplayFormat(GasketSymbolDisplayType displayType)
        {
            _vars.SetDisplayFormatAll(displayType);
            _vars.RefreshAllValues();
        }

        private void NativeDisplayMenuItem_Click(object sender, EventArgs e)
        {
            SetSelectedDisplayFormat(GasketSymbolDisplayType.GSDT_DevTool_default);
        }

        private void DecDisplayMenuItem_Click(object sender, EventArgs e)
        {
            SetSelectedDisplayFormat(GasketSymbolDisplayType.GSDT_decimal);
        }

        private void HexDisplayMenuItem_Click(object sender, EventArgs e)
        {
            SetSelectedDisplayFormat(GasketSymbolDisplayType.GSDT_hex);
        }

        private void NativeDisplayAllMenuItem_Click(object sender, EventArgs e)
        {
            SetAllDisplayFormat(GasketSymbolDisplayType.GSDT_DevTool_default);
        }

        private void DecDisplayAllMenuItem_Click(object sender, EventArgs e)
        {
            SetAllDisplayFormat(GasketSymbolDisplayType.GSDT_decimal);
        }

        private void HexDisplayAllMenuItem_Click(object sender, EventArgs e)
        {
            SetAllDisplayFormat(GasketSymbolDisplayType.GSDT_hex);
        }

        private void AddWatchVariableAsWaveformMenuItem_Click(object sender, EventArgs e)
        {
            AddSelectedSymbolToScope(false);
        }

        private void ViewWatchVarInMemWinMenuItem_Click(object sender, EventArgs e)
        {
            ViewInMemoryWindow(true, false);
        }

        private void BookmarkWatchVarInMemWinMenuItem_Click(object sender, EventArgs e)
        {
            ViewInMemoryWindow(true, true);
        }

        /// <summary>
        /// Puts the selected names on the clipboard, one per line.
        /// </summary>
        private void CopyWatchMenuItem_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();
            foreach (ListViewItem lvi in GetSelectedItemList())
            {
                if (!_vars.IsAddSymbol(lvi))
                {
                    names.Add(lvi.SubItems[NAME_COLUMN].Text.Trim());
                }
            }
            if (names.Count > 0)
            {
                Clipboard.SetText(string.Join(Environment.NewLine, names.ToArray()));
            }
        }

        /// <summary>
        /// Each line on the clipboard becomes a watch, above the first selected row.
        /// </summary>
        private void PasteWatchMenuItem_Click(object sender, EventArgs e)
        {
            if (!Clipboard.ContainsText())
            {
                return;
            }
            List<ListViewItem> lviS = GetSelectedItemList();
            AddWatchesFromText(Clipboard.GetText(), lviS.Count > 0 ? lviS[0] : null);
        }

        /// <summary>
        /// Removes the selected watches; selected members of a watched structure are not removed
        /// on their own.
        /// </summary>
        private void DeleteWatchMenuItem_Click(object sender, EventArgs e)
        {
            _wtList.EndEditing(false);
            foreach (ListViewItem lvi in GetSelectedItemList())
            {
                if (_vars.IsTopLevelSymbol(lvi) && !_vars.IsAddSymbol(lvi))
                {
                    // An emptied name removes the symbol and its rows.
                    _vars.UpdateItemName(lvi, "", true);
                }
            }
        }

        private void ResetColumnsMenuItem_Click(object sender, EventArgs e)
        {
            ResetColumns();
        }

        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            TabPageMgr.CloseOneTab(_tabPage);
        }

        private bool IsSelectedSymbolAlreadyAdded()
        {
            ListViewItem selectedLvi;
            int chanNum;
            if (_vars.GetSelectedSymbolInfo(_wtList, out selectedLvi, out chanNum) != PASSFAIL.PASS)
            {
                return false;
            }
            Gasket.VariableDataHolder selectedVdh = null;
            return _vars.IsSelectedSymbolAlreadyScopeNode(selectedLvi, chanNum, ref selectedVdh);
        }

        /// <summary>
        /// Adds the selected symbol to the waveform window, or removes it when it is there already;
        /// with skipAdd it only tests whether that would work.
        /// </summary>
        private PASSFAIL AddSelectedSymbolToScope(bool skipAdd)
        {
            PASSFAIL rv = PASSFAIL.FAIL;

            ListViewItem selectedLvi;
            int chanNum;
            if (_vars.GetSelectedSymbolInfo(_wtList, out selectedLvi, out chanNum) == PASSFAIL.PASS)
            {
                string failReason;
                rv = _vars.AddOrRemoveSymbolScopeNode(selectedLvi, chanNum, skipAdd, out failReason);
                if (rv == PASSFAIL.FAIL && skipAdd == false)
                {
                    MessageBox.Show(failReason);
                }
            }

            return rv;
        }

        /// <summary>
        /// Shared by the menu opening, which only labels and enables the memory items, and their
        /// clicks, which open the memory window at the address of the one selected row on that
        /// row's target.
        /// </summary>
        private void ViewInMemoryWindow(bool isDoView, bool isBookmark)
        {
            const string baseNM1 = "View Variable in the Memory Window";
            const string baseNM2 = "Bookmark Variable in the Memory Window";
            string nameModifier = "";
            bool validSitRefFound = false;
            UInt32 address = 0;

            List<ListViewItem> lviS = GetSelectedItemList();
            if (lviS.Count == 1 && !_vars.IsAddSymbol(lviS[0]))
            {
                // The first cell that reads as an address wins.
                foreach (ListViewItem.ListViewSubItem sit in lviS[0].SubItems)
                {
                    if (!validSitRefFound &&
                        AshUtil.ParseVarWinAddr(sit.Text, out address) == PASSFAIL.PASS)
                    {
                        validSitRefFound = true;
                    }
                }
            }

            if (validSitRefFound)
            {
                nameModifier = "  [Address 0x" + address.ToString("X") + "]";
                if (isDoView)
                {
                    int targetIndex = _vars.GetTargetIndex(lviS[0]);
                    if (targetIndex < 0)
                    {
                        targetIndex = Gasket.GetActiveTarget();
                    }
                    TabPageMgr.FindOrCreateMemWinToViewAddress(address, targetIndex, isBookmark);
                }
            }

            _form.viewWatchVarInMemWinMenuItem.Enabled = validSitRefFound;
            _form.bookmarkWatchVarInMemWinMenuItem.Enabled = validSitRefFound;
            _form.viewWatchVarInMemWinMenuItem.ToolTipText = baseNM1 + nameModifier;
            _form.bookmarkWatchVarInMemWinMenuItem.ToolTipText = baseNM2 + nameModifier;
        }

        #endregion
    }
}

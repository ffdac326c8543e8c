/*
 * Lists every breakpoint that LineInfoMgr holds as one row each, and keeps a parallel list of
 * BkpntSimple records so that click and edit handlers can find the LineInfo behind a row. Refresh
 * rebuilds the rows and the records together. A click on a cell does one of three things: it
 * toggles the breakpoint, opens its source file at the breakpoint line, or starts an in-place
 * editor (the shared text box, or the trigger combo box). The end-edit handler writes the parsed
 * value back into the LineInfo. After an enable change or a committed edit, breakpoints are pushed
 * again through LineInfoMgr.ReInsertAllLineInfoIntoDll, except while RunMgr.IsEditingCode is set.
 * Column widths and order are written to and read from the global ini through DebugWindowColumns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;


namespace DevTool
{
    /// <summary>
    /// Owns its list view, both editors and its font; Dispose releases them, while Close only calls
    /// Cleanup.
    /// </summary>
    public class BkpntWindowSimple : TabPageInfo, IDisposable
    {

        private ListViewEx.ListViewEx _bpList;
        private ListViewEx.TextBoxCopyPaste _bpEdit;
        private ComboBox _bpHitTriggerListBox;

        /// <summary>
        /// Holds the editor for each column, indexed by column number, but the click handler reads
        /// only the hit count, hit limit, condition and action entries; the trigger column opens
        /// the combo box directly.
        /// </summary>
        private Control[] _bpEditors;
        /// <summary>
        /// Set while the enable column width is being forced back to 24, so the width-changed event
        /// that this assignment raises is ignored instead of re-entering the handler.
        /// </summary>
        private bool _bpCol0WidthChanging = false;
        /// <summary>
        /// When true, the next sub-item click is swallowed and this flag is cleared.
        /// </summary>
        private bool _isDragging = false;

        // editing breakpoint
        BkpntSimple _bpEditBkpnt;

        public TabPage TabPage { get { return _tabPage; } }
        public Control GetListView() { return _bpList; }

        /// <summary>
        /// Indexed by the integer value of LineInfo.BkpntHitTrigger. The combo box items are added
        /// in this same order, so the combo's SelectedIndex converts straight to a trigger value
        /// and back.
        /// </summary>
        List<string> _hitCountTriggerText = new List<string>() { "always", ">=", "==", "<", "%==0" };

        private Font _bpFont = new Font("Courier New", 8.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        // there's an entry for every item list item (breakpoint)
        private List<BkpntSimple> _bkpntSimpleList = new List<BkpntSimple>();

        #region ConstructorDestructor

        /// <summary>
        /// Builds the hidden editors first, then the list with its columns, handlers and state
        /// images.
        /// </summary>
        public BkpntWindowSimple(TabPage tabPage, TabControl tabControl)
            : base(tabPage, TabPageMgr.TabType.Breakpoint, tabControl)
        {
            // only create the text box editor once since effectively we'll re-use it
            _bpEdit = new ListViewEx.TextBoxCopyPaste();
            // Both editors are placed on the tab page hidden and stay that way until a cell edit
            // starts.
            _tabPage.Controls.Add(_bpEdit);
            _bpEdit.Location = new System.Drawing.Point(330, 73);
            _bpEdit.Name = "bpEdit";
            _bpEdit.Size = new System.Drawing.Size(100, 20);
            _bpEdit.TabIndex = 0;
            _bpEdit.Visible = false;

            _bpHitTriggerListBox = new ComboBox();
            _tabPage.Controls.Add(_bpHitTriggerListBox);
            _bpHitTriggerListBox.Name = "bpHitTrigger";
            _bpHitTriggerListBox.Visible = false;
            _bpHitTriggerListBox.TabIndex = 0;
            // This handler writes into _bpEditBkpnt as soon as the selection changes, so the click
            // handler must set _bpEditBkpnt before it sets SelectedIndex.
            _bpHitTriggerListBox.SelectedIndexChanged += new System.EventHandler(BpHitTrigger_SelectIndexChange);
            foreach (string i in _hitCountTriggerText)
            {
                _bpHitTriggerListBox.Items.Add(i);
            }

            _bpList = new ListViewEx.ListViewEx();
            _tabPage.Controls.Add(_bpList);
            _bpList.Anchor =
                ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            _bpList.GridLines = true;
            _bpList.Location = new System.Drawing.Point(0, 0);
            _bpList.Name = "listView1";
            // Starts 2 pixels smaller than the tab page; the anchor on all four sides then keeps
            // it tracking tab resizes.
            _bpList.Size = new System.Drawing.Size(_tabPage.Size.Width - 2, _tabPage.Size.Height - 2);
            _bpList.TabIndex = 0;
            _bpList.UseCompatibleStateImageBehavior = false;
            _bpList.View = View.Details;

            // Creates the eight columns; the editor array and the handlers below depend on their
            // order matching BpColumns.
            RestoreColumnWidth();

            // make up the array for the items in the editable columns
            //"", "File Name", "Line", "Hit Cnt", "Hit Trg", "Hit Lmt", "Condition", "Action"
            _bpEditors = new Control[] { _bpEdit, _bpEdit, _bpEdit, _bpEdit, _bpHitTriggerListBox, _bpEdit, _bpEdit, _bpEdit };

            // allow two-click minimum to activate subitems
            _bpList.DoubleClickActivation = false;

            // hook up event handlers
            _bpList.SubItemClicked += new ListViewEx.SubItemEventHandler(this.BpList_SubItemClicked);
            _bpList.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(this.BpList_SubItemEndEditing);
            _bpList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.BpList_ColumnWidthChanged);
            _bpList.KeyDown += new KeyEventHandler(this.BpList_HandleKeyDown);
            _bpList.MouseMove += new MouseEventHandler(this.BpList_MouseMove);

            _bpList.Font = _bpFont;

            // Image index 0 marks an active breakpoint and index 1 a disabled one; Refresh and the
            // enable toggle pick between them with IsActive ? 0 : 1.
            ImageList imageList = new ImageList();
            imageList.Images.Add(Properties.Resources.BkpntSource);
            imageList.Images.Add(Properties.Resources.BkpntDisabled);
            _bpList.SmallImageList = imageList;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _bpFont.Dispose();
                _bpList.Dispose();
                _bpEdit.Dispose();
                _bpHitTriggerListBox.Dispose();
            }
        }

        /// <summary>
        /// Only runs the base Cleanup; the controls and font are released by Dispose, not here.
        /// </summary>
        public override void Close() { Cleanup(); }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        // for when ini file is out of whack
        public void RestoreDefault()
        {
            // Rebuilds the columns with their default widths, which drops any layout restored from
            // the ini.
            RestoreColumnWidth();
        }

        private void RestoreColumnWidth()
        {
            // Clearing first makes the method repeatable without appending a second set of
            // columns.
            _bpList.Columns.Clear();
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());
            _bpList.Columns.Add(new ColumnHeader());

            _bpList.Columns[(int)BpColumns.BPC_ENABLE].Text = "";
            // This width is also enforced by BpList_ColumnWidthChanged whenever the user drags the
            // column.
            _bpList.Columns[(int)BpColumns.BPC_ENABLE].Width = 24;
            _bpList.Columns[(int)BpColumns.BPC_FILE].Text = "File Name";
            _bpList.Columns[(int)BpColumns.BPC_FILE].Width = 200;
            _bpList.Columns[(int)BpColumns.BPC_LINE].Text = "Line";
            _bpList.Columns[(int)BpColumns.BPC_LINE].Width = 60;
            _bpList.Columns[(int)BpColumns.BPC_HIT_COUNT].Text = "Hit Cnt";
            _bpList.Columns[(int)BpColumns.BPC_HIT_COUNT].Width = 65;
            _bpList.Columns[(int)BpColumns.BPC_HIT_TRIGGER].Text = "Hit Trg";
            _bpList.Columns[(int)BpColumns.BPC_HIT_TRIGGER].Width = 65;
            _bpList.Columns[(int)BpColumns.BPC_HIT_LIMIT].Text = "Hit Lmt";
            _bpList.Columns[(int)BpColumns.BPC_HIT_LIMIT].Width = 65;
            _bpList.Columns[(int)BpColumns.BPC_CONDITION].Text = "Condition";
            _bpList.Columns[(int)BpColumns.BPC_CONDITION].Width = 90;
            _bpList.Columns[(int)BpColumns.BPC_ACTION].Text = "Action";
            _bpList.Columns[(int)BpColumns.BPC_ACTION].Width = 90;

            // The click handler copies each column's alignment onto the text box editor, so the
            // numeric cells are also edited right-aligned.
            _bpList.Columns[(int)BpColumns.BPC_LINE].TextAlign = HorizontalAlignment.Right;
            _bpList.Columns[(int)BpColumns.BPC_HIT_COUNT].TextAlign = HorizontalAlignment.Right;
            _bpList.Columns[(int)BpColumns.BPC_HIT_TRIGGER].TextAlign = HorizontalAlignment.Right;
            _bpList.Columns[(int)BpColumns.BPC_HIT_LIMIT].TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>
        /// Ignores refreshType and rebuilds everything from LineInfoMgr. The rows and
        /// _bkpntSimpleList are cleared and refilled together so FindBkpntFromLVI only ever sees
        /// rows that are currently shown.
        /// </summary>
        public override void Refresh(TabPageInfo.RefreshType refreshType)
        {
            List<LineInfo> lineInfoList = LineInfoMgr.GetAllBkpnts();
            _bpList.Items.Clear();
            _bkpntSimpleList.Clear();
            foreach (LineInfo lineInfo in lineInfoList)
            {
                int hitCount;
                // A zero return means the driver reported a hit count, and that count is copied
                // into the LineInfo; otherwise the stored count is shown unchanged.
                if (Gasket.GetBkpntStatus(lineInfo.Id, out hitCount) == 0)
                {
                    lineInfo.HitCountCurrent = hitCount;
                }

                // UseItemStyleForSubItems must be false, or the per-cell BackColor set below would
                // be ignored in favour of the item style.
                ListViewItem lvi = new ListViewItem() { UseItemStyleForSubItems = false, ImageIndex = lineInfo.IsActive ? 0 : 1 };

                lvi.SubItems.Add(lineInfo.FileName.Name + "  (" + lineInfo.FileName.PrettySmallName + ")");
                string lineText = lineInfo.FileLine.ToString();
                if (lineInfo.HasAsmOffset)
                {
                    lineText += ("." + lineInfo.AsmOffset.ToString());
                }
                lvi.SubItems.Add(lineText);
                lvi.SubItems.Add(lineInfo.HitCountCurrent.ToString());
                // Casts the trigger enum to an index into _hitCountTriggerText, so the enum values
                // must stay within that list's range.
                lvi.SubItems.Add(_hitCountTriggerText[(int)lineInfo.HitCountTrigger]);
                lvi.SubItems.Add(lineInfo.HitCountLimit.ToString());
                lvi.SubItems.Add(lineInfo.BkpntConditional);
                lvi.SubItems.Add(lineInfo.BkpntAction);

                // File and line are always shaded read-only; script breakpoints also shade
                // condition and action, which matches the click handler refusing to edit those
                // cells unless IsBkpntSource.
                lvi.SubItems[(int)BpColumns.BPC_FILE].BackColor = Lookup.ColorReadOnly;
                lvi.SubItems[(int)BpColumns.BPC_LINE].BackColor = Lookup.ColorReadOnly;
                if (lineInfo.LineType == LineInfo.Type.BkpntScript)
                {
                    lvi.SubItems[(int)BpColumns.BPC_CONDITION].BackColor = Lookup.ColorReadOnly;
                    lvi.SubItems[(int)BpColumns.BPC_ACTION].BackColor = Lookup.ColorReadOnly;
                }
                _bpList.Items.Add(lvi);

                BkpntSimple bkpntSimple = new BkpntSimple() { _lineInfo = lineInfo, _lvi = lvi };
                _bkpntSimpleList.Add(bkpntSimple);
            }
        }

        /// <summary>
        /// Zeroes the stored hit counts but does not touch the rows; the displayed counts change
        /// only on the next Refresh, which may replace them again from GetBkpntStatus.
        /// </summary>
        public override void Reset()
        {
            List<LineInfo> lineInfoList = LineInfoMgr.GetAllBkpnts();
            foreach (LineInfo lineInfo in lineInfoList)
            {
                // if there's an instance we want to zero the hit count
                lineInfo.HitCountCurrent = 0;
            }
        }

        //*****************************************************************************
        // Event handlers
        //*****************************************************************************

        private void BpList_SubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
        {
            // ignore clicks if rubber band copying breakpoints is going on
            bool controlKey = (Control.ModifierKeys & Keys.Control) == Keys.Control;
            // With any modifier key held, or the drag flag set, the click is left to list
            // selection and nothing is toggled or edited.
            bool altKey = (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
            bool shiftKey = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
            if (_isDragging || controlKey || altKey || shiftKey)
            {
                _isDragging = false;
                return;
            }

            ListViewItem lvi = e.Item;
            // A null result means the row has no record, so the click is ignored.
            BkpntSimple bkpntSimple = FindBkpntFromLVI(lvi);
            if (bkpntSimple == null)
            {
                return;
            }

            if (e.SubItem == (int)BpColumns.BPC_ENABLE)
            {
                // The image, the LineInfo and the driver copy are updated in that order so the row
                // reflects the new state immediately.
                bool active = !bkpntSimple._lineInfo.IsActive;
                lvi.ImageIndex = active ? 0 : 1;
                bkpntSimple._lineInfo.SetActiveStatus(active);
                // While code is being edited the push is skipped; the toggled state stays in the
                // LineInfo only.
                if (!RunMgr.IsEditingCode)
                {
                    LineInfoMgr.ReInsertAllLineInfoIntoDll();
                }
            }
            else if (e.SubItem == (int)BpColumns.BPC_FILE || e.SubItem == (int)BpColumns.BPC_LINE)
            {
                // jump to line in code
                UniversalFileType fileType = ProjectFile.GetFileType(bkpntSimple._lineInfo.FileName);
                // Files with an unknown type are opened as plain text so the jump still works.
                if (fileType == UniversalFileType.Invalid)
                {
                    fileType = UniversalFileType.Text;
                }
                // If the tab that PopFile yields is not an EditableFile, nothing scrolls.
                EditableFile editableFile =
                    TabPageMgr.FindTabPageInfo(TabPageMgr.PopFile(bkpntSimple._lineInfo.FileName, fileType)) as EditableFile;
                if (editableFile != null)
                {
                    // The view line depends on whether the editor shows mixed assembly, so it is
                    // computed from the editor rather than taken from FileLine.
                    int lineNum = bkpntSimple._lineInfo.GetViewLineNum(editableFile.MixedAssembly);
                    editableFile.ScrollToLine(lineNum);
                    // Returns focus to the list after the editor has scrolled.
                    _bpList.Focus();
                }
            }
            else if (e.SubItem == (int)BpColumns.BPC_HIT_TRIGGER)
            {
                // Must be assigned before SelectedIndex, because setting SelectedIndex raises
                // BpHitTrigger_SelectIndexChange, which writes into _bpEditBkpnt.
                _bpEditBkpnt = bkpntSimple;
                this._bpHitTriggerListBox.SelectedIndex = (int)bkpntSimple._lineInfo.HitCountTrigger;
                ((ListViewEx.ListViewEx)sender).StartEditing(this._bpHitTriggerListBox, e.Item, e.SubItem);
                return;
            }
            else
            {
                // Hit count and limit are always editable; condition and action only for source
                // breakpoints. Clicks on any other column start no editor.
                bool isLimitOrCount = e.SubItem == (int) BpColumns.BPC_HIT_COUNT || e.SubItem == (int) BpColumns.BPC_HIT_LIMIT;
                bool isScriptCondOrAction = bkpntSimple._lineInfo.IsBkpntSource && (e.SubItem == (int) BpColumns.BPC_CONDITION || e.SubItem == (int) BpColumns.BPC_ACTION);
                if (isLimitOrCount || isScriptCondOrAction)
                {
                    _bpEditBkpnt = bkpntSimple;
                    Control editControl = _bpEditors[e.SubItem];

                    // use a feature of ListViewEx to perform editing
                    ColumnHeader columnHeader = _bpList.Columns[e.SubItem];
                    TextBox textBox = editControl as TextBox;
                    if (textBox != null && columnHeader != null)
                    {
                        textBox.TextAlign = columnHeader.TextAlign;
                    }
                    ((ListViewEx.ListViewEx) sender).StartEditing(editControl, e.Item, e.SubItem);
                }
            }
        }

        /// <summary>
        /// Applies the edit to the breakpoint that the click handler stored in _bpEditBkpnt. A
        /// cancelled edit changes nothing and pushes nothing.
        /// </summary>
        private void BpList_SubItemEndEditing(object sender, ListViewEx.SubItemEndEditingEventArgs e)
        {
            if (e.Cancel)
            {
                return;
            }

            if (e.SubItem == (int)BpColumns.BPC_HIT_COUNT)
            {
                int val;
                // A zero return means the text parsed, and the value is stored and redisplayed; on
                // failure the cell text is put back to the stored value, so a bad entry never
                // reaches the LineInfo.
                if (AshUtil.GetDecOrHexInt(e.DisplayText, out val) == 0)
                {
                    _bpEditBkpnt._lineInfo.HitCountCurrent = val;
                    _bpEditBkpnt._lvi.SubItems[(int)BpColumns.BPC_HIT_COUNT].Text = val.ToString();
                }
                else
                {
                    _bpEditBkpnt._lvi.SubItems[(int)BpColumns.BPC_HIT_COUNT].Text = _bpEditBkpnt._lineInfo.HitCountCurrent.ToString();
                }
            }
            else if (e.SubItem == (int)BpColumns.BPC_HIT_LIMIT)
            {
                int val;
                if (AshUtil.GetDecOrHexInt(e.DisplayText, out val) == 0)
                {
                    _bpEditBkpnt._lineInfo.HitCountLimit = val;
                    _bpEditBkpnt._lvi.SubItems[(int)BpColumns.BPC_HIT_LIMIT].Text = val.ToString();
                }
                else
                {
                    _bpEditBkpnt._lvi.SubItems[(int)BpColumns.BPC_HIT_LIMIT].Text = _bpEditBkpnt._lineInfo.HitCountLimit.ToString();
                }
            }
            else if (e.SubItem == (int)BpColumns.BPC_CONDITION)
            {
                // Condition and action are stored exactly as typed, with no parsing.
                _bpEditBkpnt._lineInfo.BkpntConditional = e.DisplayText;
            }
            else if (e.SubItem == (int)BpColumns.BPC_ACTION)
            {
                _bpEditBkpnt._lineInfo.BkpntAction = e.DisplayText;
            }

            // The trigger column also reaches this point, with its value already stored by the
            // combo handler, so every committed edit is pushed here.
            if (!RunMgr.IsEditingCode)
            {
                LineInfoMgr.ReInsertAllLineInfoIntoDll();
            }
        }

        private void BpHitTrigger_SelectIndexChange(object sender, System.EventArgs e)
        {
            // Rejects -1 (no selection) and any index past the last trigger, so only a valid enum
            // value is stored.
            if (_bpHitTriggerListBox.SelectedIndex >= (int) LineInfo.BkpntHitTrigger.BHT_always &&
                _bpHitTriggerListBox.SelectedIndex < (int)LineInfo.BkpntHitTrigger.BHT_END)
            {
                _bpEditBkpnt._lineInfo.HitCountTrigger = (LineInfo.BkpntHitTrigger)_bpHitTriggerListBox.SelectedIndex;
            }
        }

        // user can change the column widths, but we'll restore certain column widths.
        // Do it this way since it appears that you can't disallow the user from changing
        // the column widths.
        private void BpList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Set only while the forced width assignment below runs.
            if (_bpCol0WidthChanging)
            {
                return;
            }

            if (e.ColumnIndex == (int)BpColumns.BPC_ENABLE)
            {
                _bpCol0WidthChanging = true;
                // The enable column is put back to its fixed width of 24 whatever width the user
                // dragged it to.
                _bpList.Columns[(int)BpColumns.BPC_ENABLE].Width = 24;
                _bpCol0WidthChanging = false;
            }
        }

        /// <summary>
        /// Delete with no modifiers removes every selected breakpoint from LineInfoMgr and then
        /// rebuilds the list once.
        /// </summary>
        private void BpList_HandleKeyDown(object sender, KeyEventArgs ea)
        {
            bool noModifier = !ea.Control && !ea.Alt && !ea.Shift;

            if (noModifier && (ea.KeyData == Keys.Delete))
            {
                // Selected rows are gathered first and then each is mapped back to its LineInfo
                // through FindBkpntFromLVI.
                List<ListViewItem> selectedLviList = new List<ListViewItem>();
                foreach (ListViewItem i in _bpList.Items)
                {
                    if (i.Selected)
                    {
                        selectedLviList.Add(i);
                    }
                }
                foreach (ListViewItem i in selectedLviList)
                {
                    LineInfoMgr.RemoveOneLineInfo(FindBkpntFromLVI(i)._lineInfo);
                }

                Refresh(RefreshType.Other);
            }
        }

        /// <summary>
        /// Indexed by column, in the same order as BpColumns.
        /// </summary>
        List<string> _subItemTooltips = new List<string>()
        {
            "Enable or disable breakpoint",
            "File where breakpoint is located",
            "File line on which breakpoint is located",
            "The number of times the breakpoint has been encountered and passed its condition check",
            "Trigger comparator between hit count and limit",
            "The limit for comparision against the hit count",
            "Conditional expression checked at breakpoint used to decide whether to actually stop execution",
            "Action to take if breakpoint stops execution (see action tag feature for available options)"
        };

        /// <summary>
        /// Remembers the column last under the pointer, so the tooltip is set only when the pointer
        /// moves into a different column; -1 means none yet.
        /// </summary>
        int lastSubItem = -1;
        private void BpList_MouseMove(object sender, MouseEventArgs e)
        {
            ListViewItem item;
            int subItem = _bpList.GetSubItemAt(e.X, e.Y, out item, false);
            if (lastSubItem == subItem)
            {
                return;
            }
            lastSubItem = subItem;
            // Anywhere outside a cell clears the tooltip instead of leaving the previous text.
            if (subItem < 0 || subItem >= _subItemTooltips.Count)
            {
                MainForm.SetToolTipText(_bpList, "");
                return;
            }
            MainForm.SetToolTipText(_bpList, _subItemTooltips[subItem]);
        }

        /// <summary>
        /// Linear search by reference through the records built by Refresh; returns null when the
        /// row is not one of them.
        /// </summary>
        private BkpntSimple FindBkpntFromLVI(ListViewItem lvi)
        {
            foreach (BkpntSimple b in _bkpntSimpleList)
            {
                if (b._lvi == lvi)
                {
                    return b;
                }
            }
            return null;
        }

        /// <summary>
        /// Pairs one breakpoint's LineInfo with the row showing it.
        /// </summary>
        class BkpntSimple
        {
            public LineInfo _lineInfo;
            public ListViewItem _lvi;
        }

        #region XMLSaveRestore

        /// <summary>
        /// Only the global ini stores this window's column layout; other XML types write nothing.
        /// </summary>
        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            if (xmlType == XmlType.GlobalIni)
            {
                DebugWindowColumns.SaveProjectColumns(writer, xmlType, _bpList);
            }
        }

        /// <summary>
        /// An empty element is consumed with one Read. Otherwise each child start element is
        /// handled and then skipped past. The first non-start node, the closing tag, is consumed,
        /// and the loop ends there.
        /// </summary>
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            if (xmlType == XmlType.GlobalIni)
            {
                reader.MoveToContent();
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                }
                else
                {
                    // move on to first element under lineInfo element
                    reader.Read();
                    while (!reader.EOF)
                    {
                        if (reader.IsStartElement())
                        {
                            string tagName = reader.Name;
                            switch (tagName)
                            {
                                // ColOrder and ColWidth are accepted but ignored; only Columns is
                                // restored.
                                case "ColOrder":
                                case "ColWidth":
                                    break;

                                case "Columns":
                                    DebugWindowColumns.RestoreProjectColumns(reader, _bpList);
                                    break;

                                default:
                                    break;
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
            }
        }

        #endregion

        /// <summary>
        /// The values double as column indices into the list and its sub-items; BPC_COL_CNT equals
        /// the number of columns, 8.
        /// </summary>
        private enum BpColumns
        {
            BPC_ENABLE,
            BPC_FILE,
            BPC_LINE,
            BPC_HIT_COUNT,
            BPC_HIT_TRIGGER,
            BPC_HIT_LIMIT,
            BPC_CONDITION,
            BPC_ACTION,
            BPC_COL_CNT
        }
    }
}

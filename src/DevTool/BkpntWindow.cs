/*
 * Hosts the complex-breakpoint list inside a debugger tab page, where each list row is itself a
 * Breakpoint and related rows form groups: a master row followed by the conditional rows below it,
 * up to the next master. The constructor builds the list view and wires its mouse, keyboard and
 * drag events, plus the shared Edit menu and popup menu items, to handlers here. Every edit
 * (create, modify, delete, cut, paste, drag-drop, combine, separate) changes the Items collection
 * or a row's master flag and then calls UpdateAllImages so each row's icon matches its new
 * position. Cut and copy keep duplicated breakpoints in an instance list and put only a marker
 * string on the clipboard, which paste checks before inserting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using ListViewEx;

namespace DevTool
{
    /// <summary>
    /// Complex Breakpoint window 
    /// </summary>
    public class BkpntWindow : TabPageInfo, IDisposable
    {
        #region Constructors
        /// <summary>
        /// Besides the layout, the constructor subscribes to menu items owned by the main form, so
        /// the cut, copy and paste handlers must check that this tab is active before acting.
        /// </summary>
        public BkpntWindow(TabPage tabPage, TabControl tabControl)
            : base(tabPage, TabPageMgr.TabType.Breakpoint, tabControl)
        {
            // Initialize Mru List
            if (BkpntMruList.Count <= 0)
            {
                // The MRU list is static, so the Count guard fills it only once for all windows:
                // one BkpntMru per ComplexBkpntType value, in enum order.
                foreach (ComplexBkpntType type in Enum.GetValues(typeof(ComplexBkpntType)))
                {
                    BkpntMru mru = new BkpntMru();
                    BkpntMruList.Add(mru);
                }
            }

            // Initialize Dev Tool specific object
            tabPage.Location = new System.Drawing.Point(4, 22);
            tabPage.Name = "BreakpointsTabPage";
            tabPage.Padding = new System.Windows.Forms.Padding(3);
            tabPage.Size = new System.Drawing.Size(678, 399);
            tabPage.TabIndex = 1;
            tabPage.Text = "Breakpoints";
            tabPage.UseVisualStyleBackColor = true;

            // AllowDrop and the ItemDrag, DragEnter, DragOver and DragDrop handlers together let
            // rows be moved by dragging them inside this same list.
            _listView = new ListViewEx.ListViewEx()
            {
                AllowColumnReorder = true,
                Dock = DockStyle.Fill,
                DoubleClickActivation = false,
                FullRowSelect = true,
                GridLines = true,
                Location = new Point(3, 3),
                Name = "_listView",
                Size = new Size(672, 393),
                TabIndex = 2,
                UseCompatibleStateImageBehavior = false,
                View = View.Details,
                HideSelection = false,
                AllowDrop = true,
                ContextMenuStrip = MainForm.Form.BkpntWindowPopupMenu
            };
            tabPage.Controls.Add(_listView);

            _listView.MouseMove += new MouseEventHandler(ListView1_MouseMove);
            _listView.SubItemClicked += WtList_SubItemClicked;
            _listView.DragDrop += HandleDragDrop;
            _listView.DragEnter += HandleDragEnter;
            _listView.ItemDrag += HandleItemDrag;
            _listView.DragOver += HandleDragOver;
            _listView.DoubleClick += HandleDoubleClick;
            _listView.KeyDown += ListView1_KeyDown;

            // Each command appears as two menu items, and both items of a pair share one handler.
            MainForm.Form.appMenuEditCut1.Click += HandleCutClick;
            MainForm.Form.appMenuEditCut2.Click += HandleCutClick;
            MainForm.Form.appMenuEditCopy1.Click += HandleCopyClick;
            MainForm.Form.appMenuEditCopy2.Click += HandleCopyClick;
            MainForm.Form.appMenuEditPaste1.Click += HandlePasteClick;
            MainForm.Form.appMenuEditPaste2.Click += HandlePasteClick;
            MainForm.Form.BkpntWindowPopupMenu.Opening += HandleComplexPopupMenuOpening;
            // All seven popup entries share HandleComplexPopupMenuItemClick, which tells them
            // apart by sender.
            MainForm.Form.disableBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;
            MainForm.Form.restartBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;
            MainForm.Form.createNewBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;
            MainForm.Form.addConditionBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;
            MainForm.Form.modifyBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;
            MainForm.Form.combineBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;
            MainForm.Form.separateBkpntToolStripMenuItem.Click += HandleComplexPopupMenuItemClick;

            // Both image lists point at the same shared breakpoint icons, so the icon shown by
            // each row does not depend on the view mode.
            _listView.SmallImageList = BkpntWindowImages.ImageList;
            _listView.LargeImageList = BkpntWindowImages.ImageList;

            // Builds the column headers. This must come before any rows are added, because
            // GetGridItemInfo maps a subitem index to a BreakpointColumn.
            ReloadTarget(_listView);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Starts the drag with the row under the mouse as data. The drop itself reads the current
        /// selection, not this payload.
        /// </summary>
        private void HandleItemDrag(object sender, ItemDragEventArgs e)
        {
            /* Start drag */
            _listView.DoDragDrop(e.Item, DragDropEffects.Link);
        }

        /// <summary>
        /// Clearing the remembered target makes the first DragOver after entry always run the
        /// DoDrop test.
        /// </summary>
        private void HandleDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Link;/* target accepts */
            _lastDragDstBkpnt = null;       // erase end target
        }

        /// <summary>
        /// Performs the real move only when the drop point hits a row cell; a drop on empty space
        /// or a header does nothing.
        /// </summary>
        private void HandleDragDrop(object sender, DragEventArgs e)
        {
            /* Convert the screen coordinates to client coordinates */
            Point clientPoint = _listView.PointToClient(new Point(e.X, e.Y));
            BreakpointColumn column;
            Breakpoint dstBkpnt;
            ListViewItem.ListViewSubItem subItem;
            if (GetGridItemInfo(clientPoint, out column, out dstBkpnt, out subItem) == PASSFAIL.PASS)
            {
                /* Drag and Drop Operation */
                DoDrop(dstBkpnt, false);
            }
        }

        /// <summary>
        /// The DoDrop test runs only when the pointer moves onto a different row, so a long hover
        /// over one row does not repeat the selection scan on every DragOver event.
        /// </summary>
        private void HandleDragOver(object sender, DragEventArgs e)
        {
            /* Convert the screen coordinates to client coordinates */
            Point clientPoint = _listView.PointToClient(new Point(e.X, e.Y));
            BreakpointColumn column;
            Breakpoint dstBkpnt;
            ListViewItem.ListViewSubItem subItem;

            if (GetGridItemInfo(clientPoint, out column, out dstBkpnt, out subItem) == PASSFAIL.PASS)
            {
                /* Drag and Drop target is a grid */
                if (_lastDragDstBkpnt != dstBkpnt)
                {
                    /* different target */
                    _lastDragDstBkpnt = dstBkpnt;
                    e.Effect = DoDrop(dstBkpnt, true) == PASSFAIL.PASS ? DragDropEffects.Move : DragDropEffects.None;
                }
            }
            else
            {
                /* not a Grid */
                _lastDragDstBkpnt = null;
                e.Effect = DragDropEffects.None;
            }
        }
        /// <summary>
        /// Validates or performs a drop of the selected rows onto dst. With isTestOnly true it only
        /// reports PASS or FAIL, which is how DragOver decides the cursor effect. The target must
        /// exist and must not be one of the dragged rows. If any dragged row is outer, dst itself
        /// must be outer or a last conditional. Example: dragging a selection that contains an
        /// outer row onto a row that is neither outer nor a last conditional returns FAIL.
        /// </summary>
        private PASSFAIL DoDrop(Breakpoint dst, bool isTestOnly)
        {
            /* initialize to failure */
            PASSFAIL ret = PASSFAIL.FAIL;

            /* Bad target check */
            if (dst != null && !dst.Selected)
            {
                /* get drag source */
                List<Breakpoint> dragList = GetSelectedBkpntList();
                /* count of destination */
                bool isOuterCount = false;
                // isOuterCount becomes true if at least one dragged row reports IsOuter.
                foreach (Breakpoint bkpnt in dragList)
                {
                    if (bkpnt.IsOuter())
                    {
                        isOuterCount = true;
                    }
                }
                if (dragList.Count > 0)
                {
                    bool isOuter = dst.IsOuter();
                    bool isLastConditional = dst.IsLastConditional();
                    if (!isOuterCount || isOuter || isLastConditional)
                    {
                        /* success! */
                        ret = PASSFAIL.PASS;

                        // Sorting must happen before RemoveGroupAndFixup, because IndexOf returns
                        // -1 once a row has left the list. Example: rows at index 5 and 2 compare
                        // as 5 - 2 = 3, so the row at index 2 comes first and the duplicates keep
                        // their on-screen order.
                        if (!isTestOnly)
                        {
                            /* sort the source in ascending order*/
                            dragList.Sort(delegate(Breakpoint b1, Breakpoint b2)
                            {
                                int index1 = _listView.Items.IndexOf(b1);
                                int index2 = _listView.Items.IndexOf(b2);
                                return index1 - index2;
                            });
                            /* special handler: combined conditional into outer */
                            bool isCombineCondition =
                                (dragList.Count == 1) &&
                                dragList[0].IsConditional() &&
                                dst.IsConditional() && !dst.IsLastConditional();
                            /* remove the drag source */
                            RemoveGroupAndFixup(dragList);
                            /* drop to destininaion */
                            DoDragOrPaste(dragList, dst);
                        }
                    }
                }
            }
            // Returns FAIL when dst is null, dst is selected, nothing is selected, or the outer
            // rule rejects the drop.
            return ret;
        }
        #endregion

        #region Public Member Functions

        /// <summary>
        /// Exposes the hosting tab page; the cut, copy and paste handlers compare the active tab
        /// against this page.
        /// </summary>
        public TabPage TabPage { get { return _tabPage; } }
        
        /// <summary>
        /// Static list shared by every window instance and filled with one entry per breakpoint
        /// type in the constructor.
        /// </summary>
        public static List<BkpntMru> BkpntMruList { get { return _bkpntMruList; } }

        #endregion
        #region Member Variables

        /// <summary>
        /// The row under the pointer at the last DragOver that hit a row, or null after DragEnter
        /// or when the pointer leaves the rows.
        /// </summary>
        Breakpoint _lastDragDstBkpnt;

        /// <summary>
        /// Duplicated rows taken at the last cut or copy. Paste inserts fresh duplicates of these,
        /// so one cut or copy can be pasted many times.
        /// </summary>
        List<Breakpoint> _bkpntCopyPasteList = new List<Breakpoint>();

        /* ToolTip Text */
        ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Text of the tooltip now on screen; ListView1_MouseMove redraws the tooltip only when the
        /// text changes.
        /// </summary>
        string _lastMyText = "";

        /* for storing Cut/Copy/Paste Complex Breakpoints */
        static List<BkpntMru> _bkpntMruList = new List<BkpntMru>();

        /* ListView contents */
        public const int _bkpntCombinedImageWidth = 64;
        /// <summary>
        /// Public so that code outside this class can size the combined breakpoint images, 64 by 16
        /// pixels.
        /// </summary>
        public const int _bkpntCombinedImageHeight = 16;
        ListViewEx.ListViewEx _listView;

        /* Copy & Paste */
        const string copyTag = "%%@@Complex Breakpoints@@%%";
        #endregion
        #region IDisposable Implementation

        /// <summary>
        /// Only the tooltip is released here; the list view belongs to the tab page's control tree.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip1.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region Overloaded Functions
        const string COMPLEX_BKPNT_STR = "ComplexBkpnt";
        const string COMPLEX_MRU_STR = "ComplexMru";

        #region File Autorestore
        /// <summary>
        /// Returning true asks the tab manager to include this window in the project even after the
        /// tab is closed.
        /// </summary>
        public override bool IsSaveToProjectWhenClosed()
        {
            return true;
        }

        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
        }

        /// <summary>
        /// Writes one element named name per breakpoint, and Breakpoint.SaveProject writes that
        /// element's content.
        /// </summary>
        private void SaveBreakpointList(XmlTextWriter writer, List<Breakpoint> bkpntList, string name)
        {
            foreach (Breakpoint bkpnt in bkpntList)
            {
                /* ProWatch element, only one child */
                writer.WriteStartElement(name);
                bkpnt.SaveProject(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads only for XmlType.FileRestore. An empty element is consumed and the method returns;
        /// otherwise every child element is skipped whole, and the first non-start token, the
        /// closing tag, is consumed. This leaves the reader just past this window's element for the
        /// caller.
        /// </summary>
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            if (xmlType == XmlType.FileRestore)
            {
                List<Breakpoint> autoBkpntList = new List<Breakpoint>();
                reader.MoveToContent();

                if (reader.IsEmptyElement)
                {
                    reader.Read();
                    return;
                }
                /* move within the tokens list */
                reader.Read();
                /* Target is a list of monitor locations */
                while (!reader.EOF)
                {
                    if (reader.IsStartElement())
                    {
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();
                        break;
                    }
                }
                // With a null destination, DoDragOrPaste appends to the end of the list.
                DoDragOrPaste(autoBkpntList, null);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Redraws every row's icon whatever refreshType is passed.
        /// </summary>
        public override void Refresh(RefreshType refreshType)
        {
            List<Breakpoint> copyList = GetAllBkpntList();
            foreach (Breakpoint bkpnt in copyList)
            {
                bkpnt.UpdateImage();
            }
        }
        #region Restore and Remove
        /// <summary>
        /// Removes all rows without any group fixup, which is fine because no row survives.
        /// </summary>
        public void RestoreDefault()
        {
            _listView.Items.Clear();
        }
        #endregion
        #region Save and Restore Project

        #endregion

        #region List View Event Handlers
        /// <summary>
        /// Only an unmodified key counts, so Ctrl+Delete or Shift+Insert are ignored here. Any
        /// exception is reported through Gasket.Bug rather than left to escape the UI event.
        /// </summary>
        private void ListView1_KeyDown(object sender, KeyEventArgs ea)
        {
            try
            {
                if (!ea.Control && !ea.Alt && !ea.Shift && ea.KeyData == Keys.Delete)
                {
                    /* Delete key */
                    List<Breakpoint> removeList = GetSelectedBkpntList();
                    // Promotes surviving conditionals before removal, then redraws every icon
                    // because group membership may have changed.
                    RemoveGroupAndFixup(removeList);
                    UpdateAllImages();
                }
                else if (!ea.Control && !ea.Alt && !ea.Shift && ea.KeyData == Keys.Insert)
                {
                    /* Insert key */
                    Breakpoint firstBkpnt = GetInsertTo();
                    // The new row takes the master or slave role of the insertion point. Inserting
                    // after the last conditional of a group creates another conditional of that
                    // group.
                    bool isSlave = (firstBkpnt != null) && firstBkpnt.IsSlave();
                    Create(firstBkpnt, isSlave);
                }
            }
            catch (System.Exception exc)
            {
                Gasket.Bug(exc, 2575434304u);
            }
        }

        /// <summary>
        /// Removes the given rows while keeping every group headed by a master. Before a master is
        /// removed, the rows below it are walked until the next master or the end of the list; the
        /// first row that is not being removed is made master and keeps the rest of the group.
        /// Example: rows M, C1, C2 with M and C1 removed: C1 is skipped because it is in the list,
        /// C2 becomes master, then M and C1 are removed.
        /// </summary>
        private void RemoveGroupAndFixup(List<Breakpoint> bkpntList)
        {
            /* trim the removeList down */
            foreach (Breakpoint bkpnt in bkpntList)
            {
                // Conditional rows need no fixup because removing them never leaves a group
                // without a head.
                if (bkpnt.IsMaster())
                {
                    /* validate the conditional list */
                    Breakpoint next = bkpnt;
                    while ((next = next.GetBreakpointBelow()) != null)
                    {
                        int nextIndex = _listView.Items.IndexOf(next);
                        if (next.IsMaster())
                        {
                            /* no more conditionals */
                            break;
                        }
                        if (bkpntList.IndexOf(next) < 0)
                        {
                            /* below item is NOT in the remove list, change next item master */
                            next.SetMaster(true);
                            break;
                        }
                        // Stops at the last row even if the walk has found no survivor.
                        if (nextIndex == _listView.Items.Count - 1)
                        {
                            break;
                        }
                    }
                }
                /* remove the indicated item */                
                _listView.Items.Remove(bkpnt);
            }
        }
        /// <summary>
        /// Builds the columns as Type, Explanation and Hit Count, then Channel only when an eTPU
        /// target exists and Target only for a multi-target project. Optional columns therefore
        /// shift the subitem indexes that follow them.
        /// </summary>
        private void ReloadTarget(ListView dst)
        {
            /* clear the previous headers */
            dst.Columns.Clear();

            /* Get the target type */
            ProjectFile.IsAnyTargetType(
                out IsAnyETpu isETpu,
                out IsAnyCpu32 isCpu32,
                out IsAnyMc33816 isMc33816,
                out IsAnyGtm isGtm,
                out int targetCount);

            /* create a new column header */
            AddColumnHeader(_listView, "Type", 70, HorizontalAlignment.Center);
            AddColumnHeader(_listView, "Explanation", 200, HorizontalAlignment.Left);
            AddColumnHeader(_listView, "Hit Count", 65, HorizontalAlignment.Center);
            if (isETpu == IsAnyETpu.Yes)
            {
                AddColumnHeader(_listView, "Channel", 75, HorizontalAlignment.Center);
            }
            if (ProjectFile.IsMultiTarget())
            {
                AddColumnHeader(_listView, "Target", 55, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// The header is added to the collection before its text, width and alignment are set;
        /// setting them afterwards still applies.
        /// </summary>
        private void AddColumnHeader(ListView dst, string name, int width, HorizontalAlignment alignment)
        {
            ColumnHeader header = new ColumnHeader();
            dst.Columns.Add(header);
            header.Text = name;
            header.Width = width;
            header.TextAlign = alignment;
        }

        /// <summary>
        /// Only a click with no Ctrl or Shift on the Type cell toggles the breakpoint. Ctrl alone
        /// or Shift alone count as selection gestures. Ctrl+Shift together equals neither value, so
        /// it is treated as a plain click.
        /// </summary>
        private void WtList_SubItemClicked(object sender, SubItemEventArgs e)
        {
            bool isModify = ((Control.ModifierKeys == Keys.Control) || (Control.ModifierKeys == Keys.Shift));
            BreakpointColumn colIndex = (BreakpointColumn)e.SubItem;

            Breakpoint bkpnt = e.Item as Breakpoint;
            if (bkpnt != null)
            {
                /* selected item was a Breakpoint */
                if (!isModify)
                {
                    /* single left click */
                    switch (colIndex)
                    {
                        case BreakpointColumn.Type:
                            bkpnt.Toggle();
                            break;
                        case BreakpointColumn.Explanation:
                            break;
                        case BreakpointColumn.HitCount:
                            break;
                        case BreakpointColumn.eTpuChannel:
                            break;
                        case BreakpointColumn.Target:
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    /* ctrl of shift click */
                }
            }
            /* Update image will toggle the status icon */
            UpdateAllImages();
        }

        /// <summary>
        /// Hit-tests the cursor position with ListViewEx.GetSubItemAt and opens the modify dialog
        /// only when the returned index is positive (-1 is no row).
        /// </summary>
        private void HandleDoubleClick(object sender, EventArgs e)
        {
            Point clientPoint = _listView.PointToClient(Cursor.Position);
            ListViewItem subItem;
            int itemIndex = _listView.GetSubItemAt(clientPoint.X, clientPoint.Y, out subItem, true);
            Breakpoint bkpnt = subItem as Breakpoint;
            if (itemIndex > 0)
            {
                /* pass the double click to the Modify function */
                Modify(bkpnt);
            }
        }
        #endregion
        #region Complex Breakpoint Window
        /// <summary>
        /// Opens the breakpoint dialog and inserts the result right after firstBkpnt, or at the end
        /// of the list when firstBkpnt is null. A conditional (isSlave) needs a row above it to
        /// belong to, so a null firstBkpnt with isSlave true is reported and nothing is created. If
        /// the dialog is cancelled or GetCurrentInfo fails, the list is untouched.
        /// </summary>
        private void Create(Breakpoint firstBkpnt, bool isSlave)
        {
            if (firstBkpnt == null)
            {
                if (isSlave)
                {
                    Gasket.Bug("Cannot create a conditional with no referenced master breakpoint");
                    return;
                }
            }
            /* Bkpnt specific initialization */
            bool isModify = false;
            /* create object */
            BkpntDialog dialog = new BkpntDialog(firstBkpnt, isModify);
            if (dialog.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
            {
                Breakpoint newBkpnt;
                string explanation;
                if (dialog.GetCurrentInfo(out newBkpnt, out explanation) == PASSFAIL.PASS)
                {
                    // Sets the master flag before the row is inserted, so UpdateAllImages draws
                    // the row in its final role.
                    newBkpnt.SetMaster(!isSlave);
                    if (firstBkpnt != null)
                    {
                        /* insert after the first breakpoint */
                        int itemIndex = _listView.Items.IndexOf(firstBkpnt);

                        _listView.Items.Insert(itemIndex + 1, newBkpnt);
                    }
                    else
                    {
                        /* nothing selected, insert to end */
                        _listView.Items.Add(newBkpnt);
                    }
                    // Every icon is redrawn, not just the new row, because inserting a row can
                    // change how its neighbours are drawn.
                    UpdateAllImages();
                }
            }
        }

        /// <summary>
        /// Edits the breakpoint in place with SetTo, so the row keeps its list position and is not
        /// re-inserted; only its own icon is redrawn afterwards.
        /// </summary>
        private void Modify(Breakpoint bkpnt)
        {
            /* Bkpnt specific initialization */
            const bool isModify = true;
            /* create object */
            BkpntDialog dialog = new BkpntDialog(bkpnt, isModify);
            if (dialog.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
            {
                Breakpoint newBkpnt;
                string explanation;
                if (dialog.GetCurrentInfo(out newBkpnt, out explanation) == PASSFAIL.PASS)
                {
                    bkpnt.SetTo(newBkpnt);
                    bkpnt.UpdateImage();
                }
            }
        }
        /// <summary>
        /// Sends the pointer coordinates to MainForm.ExplainDbg, then shows a tooltip made of the
        /// cell text, the column enum name and the header text. Showing it only when the text
        /// changes avoids redrawing the tooltip on every pixel of movement inside one cell.
        /// </summary>
        private void ListView1_MouseMove(object sender, MouseEventArgs e)
        {
            Point clientPoint = new Point(e.X, e.Y);
            MainForm.ExplainDbg("Mouse Move: " + clientPoint.X.ToString() + ", " + clientPoint.Y.ToString());

            BreakpointColumn column;
            Breakpoint breakpoint;
            ListViewItem.ListViewSubItem subItem;

            if (GetGridItemInfo(clientPoint, out column, out breakpoint, out subItem) == PASSFAIL.PASS)
            {
                /* Create the ToolTip and associate with the Form container. */
                string header = _listView.Columns[(int)column].ToString();
                string myText = subItem.Text.ToString() + " " + column.ToString() + ",  " + header;
                if (_lastMyText != myText)
                {
                    _lastMyText = myText;
                    toolTip1.Show(myText, _listView);
                }
            }
        }
        /// <summary>
        /// Maps a client point to the row, cell and column under it. PASS requires both a row and a
        /// subitem, and the column is the subitem's index cast to BreakpointColumn. Example: a
        /// point on the first cell gives index 0, which becomes (BreakpointColumn)0. On FAIL,
        /// breakpoint and subItem are null and column is BreakpointColumn.Target, so callers must
        /// check the result before using them.
        /// </summary>
        private PASSFAIL GetGridItemInfo(Point p, out BreakpointColumn column, out Breakpoint breakpoint, out ListViewItem.ListViewSubItem subItem)
        {
            PASSFAIL passFail = PASSFAIL.FAIL;
            /* return defaults, in case ret is not PASS */
            column = BreakpointColumn.Target;
            breakpoint = null;
            subItem = null;

            ListViewHitTestInfo info = _listView.HitTest(p.X, p.Y);
            if (info != null &&
                info.Item != null &&
                info.SubItem != null)
            {
                /* get the breakpoint */
                int subIndex = info.Item.SubItems.IndexOf(info.SubItem);
                if (subIndex >= 0)
                {
                    /* set the return values */
                    column = (BreakpointColumn)subIndex;
                    breakpoint = info.Item as Breakpoint;
                    subItem = info.SubItem;
                    passFail = PASSFAIL.PASS;
                }
            }
            return passFail;
        }
        #endregion

        #region Functions
        /// <summary>
        /// Returns the first selected row, or null when nothing is selected or that row is not a
        /// Breakpoint.
        /// </summary>
        public Breakpoint GetDstBkpnt()
        {
            /* Drag and Drop to a list, find the Complex Breakpoint */
            Breakpoint dstBkpnt = null;
            if (_listView.SelectedItems.Count > 0)
            {
                dstBkpnt = _listView.SelectedItems[0] as Breakpoint;
            }
            return dstBkpnt;
        }
        /// <summary>
        /// Rows come back in SelectedItems order. Rows that are not Breakpoint instances are left
        /// out, so the count can be lower than the number selected.
        /// </summary>
        public List<Breakpoint> GetSelectedBkpntList()
        {
            List<Breakpoint> bList = new List<Breakpoint>();
            foreach (ListViewItem item in _listView.SelectedItems)
            {
                Breakpoint bkpnt = item as Breakpoint;
                if (bkpnt != null)
                {
                    bList.Add(bkpnt);
                }
            }
            return bList;
        }
        private List<Breakpoint> GetAllBkpntList()
        {
            List<Breakpoint> bList = new List<Breakpoint>();
            foreach (ListViewItem item in _listView.Items)
            {
                Breakpoint bkpnt = item as Breakpoint;
                if (bkpnt != null)
                {
                    bList.Add(bkpnt);
                }
            }
            return bList;
        }
        /// <summary>
        /// Called after almost every change so each row's icon reflects its enabled state, hit
        /// count and master role.
        /// </summary>
        public void UpdateAllImages()
        {
            foreach (Breakpoint bkpnt in GetAllBkpntList())
            {
                bkpnt.UpdateImage();
            }
        }
        #endregion

        #region Inherited Functions
        /// <summary>
        /// Reset
        /// </summary>
        public override void Reset()
        {
            // Clears the hit count of every row, selected or not, then redraws all icons.
            foreach (Breakpoint bkpnt in GetAllBkpntList())
            {
                bkpnt.ResetHitCount();
            }
            UpdateAllImages();
        }
        /// <summary>
        /// Callback from command line interface: complex stop/restart [number|all]
        /// </summary>
        /// <param name="isRestart"></param>
        public void DisableRestartAll(bool isRestart)
        {
            // Acts on the selected rows only; isRestart picks Enable over Disable.
            foreach (Breakpoint bkpnt in GetSelectedBkpntList())
            {
                if (isRestart)
                {
                    bkpnt.Enable();
                }
                else
                {
                    bkpnt.Disable();
                }
            }
            UpdateAllImages();
        }

        /// <summary>
        /// Callback from command line interface: emu gocomplex [number|all]
        /// </summary>
        public void DbgIncrementHitCount()
        {
            // Raises the hit count on each selected row only.
            foreach (Breakpoint bkpnt in GetSelectedBkpntList())
            {
                bkpnt.DbgIncrementHitCount();
            }
            UpdateAllImages();
        }

        #endregion

        #region Cut & Copy & Paste

        /// <summary>
        /// The menu items are shared by every tab, so nothing happens unless this tab is active.
        /// The rows are copied before they are removed, so a paste can still restore them.
        /// </summary>
        private void HandleCutClick(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() == _tabPage)
            {
                PutComplexBreakpointsInClipboard();
                List<Breakpoint> removeList = GetSelectedBkpntList();
                RemoveGroupAndFixup(removeList);
                UpdateAllImages();
            }
        }

        private void HandleCopyClick(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() == _tabPage)
            {
                PutComplexBreakpointsInClipboard();
            }
        }

        /// <summary>
        /// The clipboard receives only copyTag; the breakpoints stay in _bkpntCopyPasteList. If
        /// another program replaces the clipboard text, IsComplexBreakpointsInClipboard returns
        /// false and paste does nothing.
        /// </summary>
        private void PutComplexBreakpointsInClipboard()
        {
            _bkpntCopyPasteList.Clear();

            foreach (Breakpoint bkpnt in GetSelectedBkpntList())
            {
                Breakpoint bCopy = bkpnt.Duplicate();
                _bkpntCopyPasteList.Add(bCopy);
            }
            Clipboard.SetText(copyTag);
        }

        /// <summary>
        /// Pastes after the last conditional of the first selected row's group, or at the end of
        /// the list when nothing is selected.
        /// </summary>
        private void HandlePasteClick(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() == _tabPage)
            {
                if (IsComplexBreakpointsInClipboard())
                {
                    Breakpoint dstBkpnt = GetInsertTo();
                    DoDragOrPaste(_bkpntCopyPasteList, dstBkpnt);
                }
            }
        }

        /* used by drag and paste */
        private void DoDragOrPaste(List<Breakpoint> copyList, Breakpoint dstBkpnt)
        {
            // Each inserted row becomes the next insertion point, so the copies stay in list
            // order. Example: dst at index 3 with copies A, B puts A at 4 and B at 5, not B at 4
            // and A at 5.
            foreach (Breakpoint bkpnt in copyList)
            {
                // Always inserts a new Duplicate rather than the given object, so the same source
                // list can be pasted again.
                Breakpoint copy = bkpnt.Duplicate();
                if (dstBkpnt != null)
                {
                    /* insert after the first breakpoint */
                    int itemIndex = _listView.Items.IndexOf(dstBkpnt);

                    _listView.Items.Insert(itemIndex + 1, copy);
                }
                else
                {
                    /* nothing selected, insert to end */
                    _listView.Items.Add(copy);
                }
                dstBkpnt = copy;
            }
            UpdateAllImages();
        }
        /// <summary>
        /// Compares the clipboard text exactly with copyTag; text from outside this window almost
        /// never equals it.
        /// </summary>
        private bool IsComplexBreakpointsInClipboard()
        {
            /* get clipboard contents */
            return (Clipboard.GetText(TextDataFormat.Text) == copyTag);
        }
        #endregion

        #region PopupMenus

        /// <summary>
        /// Enables popup entries from the selection just before the menu shows. currentBkpnt is set
        /// only for exactly one selected row; otherwise IndexOf(null) returns -1, upperBkpnt stays
        /// null and Combine is disabled. Combine needs one selected master with a row above it, and
        /// neither row may be a CbcExpression. Separate needs exactly one selected non-master row.
        /// </summary>
        private void HandleComplexPopupMenuOpening(object sender, CancelEventArgs e)
        {
            /* there are currently 3 selected Complex Breakpoints?, enable "create a condition" */
            List<Breakpoint> selectedList = GetSelectedBkpntList();
            int selectedCount = selectedList.Count;
            Breakpoint firstBkpnt = selectedCount > 0 ? selectedList[0] : null;
            Breakpoint lastBkpnt = selectedCount > 0 ? selectedList[selectedCount - 1] : null;
            Breakpoint currentBkpnt = selectedList.Count == 1 ? selectedList[0] : null;
            int currentIndex = _listView.Items.IndexOf(currentBkpnt);

            Breakpoint upperBkpnt = (currentIndex >= 1) ? _listView.Items[currentIndex - 1] as Breakpoint : null;            
            MainForm.Form.modifyBkpntToolStripMenuItem.Enabled = 
                (selectedCount == 1);
            MainForm.Form.disableBkpntToolStripMenuItem.Enabled = 
                (selectedCount >= 1);
            MainForm.Form.restartBkpntToolStripMenuItem.Enabled = 
                (selectedCount >= 1);
            MainForm.Form.createNewBkpntToolStripMenuItem.Enabled = 
                true;
            MainForm.Form.addConditionBkpntToolStripMenuItem.Enabled = 
                (selectedCount >= 1 && lastBkpnt != null && lastBkpnt.GetBkpntType() != ComplexBkpntType.CbcExpression);
            MainForm.Form.combineBkpntToolStripMenuItem.Enabled =
                (upperBkpnt != null && upperBkpnt.GetBkpntType() != ComplexBkpntType.CbcExpression && 
                    currentBkpnt != null && currentBkpnt.GetBkpntType() != ComplexBkpntType.CbcExpression && currentBkpnt.IsMaster());
            MainForm.Form.separateBkpntToolStripMenuItem.Enabled =
                (selectedCount == 1 && firstBkpnt != null && !firstBkpnt.IsMaster());
            MainForm.Form.cutBkpntToolStripMenuItem.Enabled = 
                (selectedCount >= 1);
            MainForm.Form.copyBkpntToolStripMenuItem.Enabled = 
                (selectedCount >= 1);
            MainForm.Form.modifyBkpntToolStripMenuItem.Enabled = 
                (selectedCount == 1);
        }

        /* insert a new Complex Breakpoint */
        /* RETURN: NULL -> Insert to start ELSE -> Master Breakpoint */
        private Breakpoint GetInsertTo()
        {
            /* there are currently 3 selected Complex Breakpoints?, enable "create a condition" */
            List<Breakpoint> selectedList = GetSelectedBkpntList();
            Breakpoint currentBkpnt = (selectedList.Count) > 0 ? selectedList[0] : null;

            if (currentBkpnt == null)
            {
                return null;
            }
            else 
            {
                Breakpoint lastCondition = currentBkpnt.GetLastConditional();
                return lastCondition;
            }
        }

        /// <summary>
        /// Reads the selection and the insertion point once, then dispatches on which shared menu
        /// item raised the click.
        /// </summary>
        private void HandleComplexPopupMenuItemClick(object sender, EventArgs e)
        {
            List<Breakpoint> selectedList = GetSelectedBkpntList();
            Breakpoint firstBkpnt = (selectedList.Count) > 0 ? selectedList[0] : null;
            /* insert at <first selected bkpnt>.GetLastConditional() */
            Breakpoint insertTo = GetInsertTo();

            /* check sender */
            if (sender == MainForm.Form.restartBkpntToolStripMenuItem)
            {
                DisableRestartAll(isRestart: true);
            }
            else if (sender == MainForm.Form.disableBkpntToolStripMenuItem)
            {
                DisableRestartAll(isRestart: false);
            }
            else if (sender == MainForm.Form.modifyBkpntToolStripMenuItem)
            {
                Modify(firstBkpnt);
            }
            else if (sender == MainForm.Form.createNewBkpntToolStripMenuItem)
            {
                /* first selected bkpnt will be the position to insert */
                Create(insertTo, false);
            }
            else if (sender == MainForm.Form.addConditionBkpntToolStripMenuItem)
            {
                /* first selected bkpnt will be the position to insert */
                Create(firstBkpnt, true);
            }
            else if (sender == MainForm.Form.combineBkpntToolStripMenuItem)
            {
                // Clearing the master flag joins the row to the group above it; the popup enables
                // this only for a single master with a row above.
                firstBkpnt.SetMaster(false);
                UpdateAllImages();
            }
            else if (sender == MainForm.Form.separateBkpntToolStripMenuItem)
            {
                // Setting the master flag starts a new group at this row, taking any conditionals
                // below it.
                firstBkpnt.SetMaster(true);
                UpdateAllImages();
            }
            else
            {
                Gasket.Bug("Unhandled Complex Breakpoint popup menu item event");
            }
        }
        #endregion
    }
}

/*
 * Lets the user drag a file tab to a new position or into another tab control, and handles drops
 * onto a tab area. A mouse press on a registered tab control remembers the selected tab and starts
 * a 400 ms timer. If the button is still down when the timer ticks, a drag of that TabPage begins;
 * releasing earlier cancels it. Drag-enter handlers offer Move only when the drag data holds a
 * TabPage. A drop on a tab control is forwarded to its parent Panel, which works out the tab index
 * under the cursor and either moves the dragged tab there or opens the dropped files and places
 * their tabs there. The timer and the pending tab are static and shared by every registered
 * control, and Init must run once so that the timer's tick handler is wired.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

namespace DevTool
{
    public static class DragAndDrop
    {
        /// <summary>
        /// Tab that was selected at mouse-down and is waiting for the timer; null when no press is
        /// pending. A single field serves all registered tab controls.
        /// </summary>
        public static TabPage _timerDragTabPage = null;
        /// <summary>
        /// One timer for all controls, so only one press can be pending at a time.
        /// </summary>
        private static Timer _dragTimer = new Timer();

        /// <summary>
        /// To be called when the application MainForm is created.
        /// </summary>
        public static void Init(MainForm form)
        {
            // Each call adds another handler, so Init is meant to run once per process.
            _dragTimer.Tick += new EventHandler(DragTimerTick);
            // The button must stay down this long before a press becomes a drag, so an ordinary
            // click that only selects a tab never starts one.
            _dragTimer.Interval = 400;                          // Milliseconds
        }

        /// <summary>
        /// To be called once for a given TabControl.
        /// </summary>
        public static void RegisterTabControl(TabControl tabControl)
        {
            // Without AllowDrop, DragEnter and DragDrop are never raised for this control.
            tabControl.AllowDrop = true;
            // The mouse-down and mouse-up pair arms and disarms the drag timer.
            tabControl.MouseDown += new MouseEventHandler(HandleMouseDown);
            tabControl.MouseUp += new MouseEventHandler(HandleMouseUp);
            tabControl.DragEnter += new DragEventHandler(TabControlDragEnter);
            tabControl.DragDrop += new DragEventHandler(TabControlDragDrop);
        }

        /// <summary>
        /// To be called once for a given associated Panel.
        /// </summary>
        public static void RegisterPanel(Panel panel)
        {
            // The panel is only a drop target; it gets no mouse handlers, so drags never start
            // from it.
            panel.AllowDrop = true;
            panel.DragEnter += new DragEventHandler(PanelDragEnter);
            panel.DragDrop += new DragEventHandler(PanelDragDrop);
        }

        private static void HandleMouseDown(object sender, MouseEventArgs e)
        {
            TabControl tabCtl = sender as TabControl;
            if (tabCtl != null)
            {
                // The dragged page is whatever tab is selected when the button goes down, not a
                // hit test at the cursor.
                _timerDragTabPage = tabCtl.SelectedTab;
                _dragTimer.Start();
            }
            else
            {
                Gasket.Bug("Drag mouse down not from a control?");
            }
        }

        private static void HandleMouseUp(object sender, MouseEventArgs e)
        {
            // A release before the interval elapses cancels the pending drag.
            _dragTimer.Stop();
            _timerDragTabPage = null;
        }

        private static void DragTimerTick(object sender, EventArgs e)
        {
            // Stopping first makes the tick fire once per press. DoDragDrop then runs its own loop
            // until the drag ends.
            _dragTimer.Stop();
            // The page must still be hosted by a tab control, because that control starts the
            // drag.
            if (_timerDragTabPage != null && _timerDragTabPage.Parent is TabControl)
            {
                (_timerDragTabPage.Parent as TabControl)
                    .DoDragDrop(_timerDragTabPage, DragDropEffects.Copy | DragDropEffects.Move);
                // Cleared after the drag completes, so a later stray tick reports rather than
                // re-dragging.
                _timerDragTabPage = null;
            }
            else
            {
                Gasket.Bug("Drag timer without drag TabPage?");
            }
        }

        /// <summary>
        /// Looks for a TabPage in the drag data by trying every offered format and then asking by
        /// type. An exception from a data object that cannot produce a format is swallowed, so the
        /// result is null and the drag is treated as not carrying a tab.
        /// </summary>
        private static TabPage GetDragTabPage(DragEventArgs e)
        {
            TabPage tabPg = null;
            try
            {
                // Stops at the first format whose data is a TabPage.
                foreach (string fmt in e.Data.GetFormats())
                {
                    tabPg = e.Data.GetData(fmt) as TabPage;
                    if (tabPg != null)
                    {
                        break;
                    }
                }

                if (tabPg == null)
                {
                    // Fallback lookup by type when no listed format yielded a TabPage.
                    tabPg = e.Data.GetData(typeof (TabPage)) as TabPage;
                }
            }
            catch
            {
                // Ignore exceptions occurring when checking for TabPage.
            }
            return tabPg;
        }

        /// <summary>
        /// Returns the paths for a drop. For a tab drag this is a one-element array holding that
        /// tab's file, if TabPageMgr knows the tab and its name is valid. Otherwise it is the
        /// Explorer file list. It returns null when neither applies, for example a tab with no
        /// TabPageInfo.
        /// </summary>
        public static string[] GetDropFiles(DragEventArgs e)
        {
            string[] droppedFiles = null;
            TabPage tabPg = GetDragTabPage(e);
            if (tabPg != null)
            {
                TabPageInfo tpInfo = TabPageMgr.FindTabPageInfo(tabPg);
                if (tpInfo != null)
                {
                    FileName fileName = tpInfo.GetFileName();
                    if (fileName.IsValidName())
                    {
                        droppedFiles = new string[] { fileName.Read() };
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // FileDrop data is an array of full paths, one per dropped file.
                droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
            }
            return droppedFiles;
        }

        /// <summary>
        /// Same rule as the tab control: only tab drags are offered Move; everything else gets
        /// None.
        /// </summary>
        private static void PanelDragEnter(object sender, DragEventArgs e)
        {
            if (GetDragTabPage(e) != null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private static void TabControlDragEnter(object sender, DragEventArgs e)
        {
            if (GetDragTabPage(e) != null)
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }


        /// <summary>
        /// Public so it can be hooked outside RegisterTabControl. The drop is handled only when the
        /// tab control sits directly inside a Panel; otherwise it is ignored. Any exception from
        /// moving tabs or opening files is caught and passed to Gasket.Bug instead of leaving this
        /// handler.
        /// </summary>
        public static void TabControlDragDrop(object sender, DragEventArgs ea)
        {
            try
            {
                TabControl tabControl = sender as TabControl;
                if (tabControl != null)
                {
                    Panel panel = tabControl.Parent as Panel;
                    if (panel != null)
                    {
                        PanelDragDrop(panel, ea);
                    }
                }
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 0x335D3BB0);
            }
        }

        /// <summary>
        /// Uses the first TabControl among the panel's children as the drop target.
        /// </summary>
        private static void PanelDragDrop(object sender, DragEventArgs e)
        {
            TabControl dropTabControl = null;
            foreach (Control ctl in (sender as Panel).Controls)
            {
                dropTabControl = ctl as TabControl;
                if (dropTabControl != null)
                {
                    break;
                }
            }

            // A panel without a tab control takes no drop.
            if (dropTabControl == null)
            {
                return;
            }

            // Computed from the cursor before any tab is removed, so the index refers to the tab
            // layout the user saw.
            int dropIndex = GetDropIndex(dropTabControl);
            string[] droppedFiles = GetDropFiles(e);
            TabPage dropTabPage = GetDragTabPage(e);

            // This branch runs when a TabPage is being dragged, or when there is no file list at
            // all; in the latter case dropTabPage is null and nothing happens.
            if (droppedFiles == null || dropTabPage != null)
            {
                // TAB-TO-TAB drag and drop case
                if (dropTabPage != null && dropTabPage.Parent != null)
                {
                    TabControl srcTabControl = dropTabPage.Parent as TabControl;
                    if (srcTabControl != null)
                    {
                        // Removing first shifts later indices and shrinks Count, hence the clamp.
                        // Example: with tabs A, B, C, dropping A past the last header gives
                        // dropIndex 3; after removal Count is 2, so A is inserted at 2 and becomes
                        // last.
                        srcTabControl.TabPages.Remove(dropTabPage);

                        dropIndex = Math.Min(dropIndex, dropTabControl.TabPages.Count);
                        dropTabControl.TabPages.Insert(dropIndex, dropTabPage);
                        dropTabControl.SelectedTab = dropTabPage;
                    }
                }
            }
            else
            {
                // EXPLORER-TO-CONTROL drag and drop case
                // Make sure we don't drop a "project" file with other files!
                FileName projFilename = null;
                // Takes the first existing file whose type counts as a project file and stops
                // there.
                foreach (string hdlr in droppedFiles)
                {
                    FileName fileName = new FileName(hdlr);
                    if (fileName.IsExist && LookupFileInfo.IsProjectFile(ProjectFile.GetFileType(fileName)))
                    {
                        projFilename = fileName;
                        break;
                    }
                }

                // Open a dropped Project file?
                if (projFilename != null)
                {
                    // A project opens only when it is the sole dropped file. If other files come
                    // with it, only the warning is shown and none of the files are opened.
                    if (droppedFiles.Length == 1)
                    {
                        MainForm.ChangeProject(projFilename, false, CancelAllowed.Yes);
                    }
                    else
                    {
                        Gasket.Warning(
                            "When dropping a Project file, only that single file can be dropped." + Environment.NewLine
                            + Environment.NewLine
                            + "Other files have been dropped along with the Project file.  This is not allowed."
                            );
                    }
                }
                else
                {
                    // No Project file dropped.  Pop each file.
                    foreach (string file in droppedFiles)
                    {
                        // FileInfo turns a possibly relative path into an absolute FullName.
                        FileInfo fileInfo = new FileInfo(file);

                        FileName fileName = new FileName(fileInfo.FullName);

                        UniversalFileType fileType = ProjectFile.GetFileType(fileName);
                        // Invalid, header and batch types are all opened as plain text.
                        if (
                            fileType == UniversalFileType.Invalid  ||
                            fileType == UniversalFileType.SourceH  ||
                            fileType == UniversalFileType.ConsoleBat
                            )
                        {
                            fileType = UniversalFileType.Text;
                        }
                        // PopFile returns the tab showing the file, which may live in any tab
                        // control, or null if no tab resulted.
                        TabPage popedTabPage = TabPageMgr.PopFile(fileName, fileType);

                        if (popedTabPage != null)
                        {
                            TabControl popedTabControl = popedTabPage.Parent as TabControl;
                            if (popedTabControl != null)
                            {
                                int srcIndex = popedTabControl.TabPages.IndexOf(popedTabPage);
                                // A tab already at the drop slot is left alone. dropIndex is not
                                // advanced, so with several files each later one is inserted in
                                // front of the earlier ones: dropping X then Y at index 1 yields
                                // Y, X.
                                if (popedTabControl != dropTabControl || srcIndex != dropIndex)
                                {
                                    popedTabControl.Controls.Remove(popedTabPage);

                                    // Clamped again because the removal may have shortened this
                                    // control's tab list.
                                    dropIndex = Math.Min(dropIndex, dropTabControl.TabPages.Count);
                                    dropTabControl.TabPages.Insert(dropIndex, popedTabPage);
                                    dropTabControl.SelectedTab = popedTabPage;
                                    // Gives the new tab's page focus as well as selecting it.
                                    popedTabPage.Select();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the cursor position to client coordinates and hit-tests each tab header
        /// rectangle. It returns the index of the header under the cursor, or TabPages.Count when
        /// none matches, which callers treat as appending at the end. Example: with 3 tabs and the
        /// cursor over the page body, the result is 3.
        /// </summary>
        private static int GetDropIndex(TabControl dropTabControl)
        {
            Point tabControlOffset = dropTabControl.PointToClient(Cursor.Position);
            int dropIndex;
            for (dropIndex = 0; dropIndex < dropTabControl.TabPages.Count; dropIndex++)
            {
                if (dropTabControl.GetTabRect(dropIndex).Contains(tabControlOffset))
                {
                    break;
                }
            }
            return dropIndex;
        }
    }
}

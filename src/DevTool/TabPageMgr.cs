/*
 * Keeps a static registry of every open page's TabPageInfo and decides how pages are created,
 * shown, docked, floated, hidden and closed across the main form's tab controls. The Create
 * methods and Activate build or attach pages and register them, and PopFile reuses a page with the
 * same file name before it creates one. EnterPage runs whenever a page gains focus and updates the
 * active page, the panel colors, the recently-used page order and the active state machine.
 * Closing asks about unsaved files first, while static tool pages are only detached and stay
 * registered. A last section keeps a bounded back/forward history of editor positions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace DevTool
{
    //
    // TabPageMgr -
    //
    public class TabPageMgr
    {
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Pages in most-recently-entered order. EnterPage moves a page to index 0, while
        /// RegisterTabPage appends a new page at the end, so registering alone does not make a page
        /// recent. FindOrCreateMemWinToViewAddress walks this list, so the newest matching memory
        /// window wins.
        /// </summary>
        private static List<TabPage> _orderedTabPageList    = new List<TabPage>();
        
        /// <summary>
        /// Context time from the previous ChangeContext call. Only ChangeContext writes it, so the
        /// ContextTime setter and PostBuildScript change _contextTime without it, and the next
        /// ChangeContext compares against this older value.
        /// </summary>
        private static BrateRen.U96 _lastContextTime = new BrateRen.U96();
        /// <summary>
        /// Current debug context time shared by all pages. GetContextTime hands out a new U96 built
        /// from it.
        /// </summary>
        private static BrateRen.U96 _contextTime     = new BrateRen.U96();

        /// <summary>
        /// Registry of every page passed to RegisterTabPage, in registration order until SortTabs
        /// reorders it. Non-static pages leave it when closed. Static pages stay in it with
        /// IsClosed set, so they can be shown again.
        /// </summary>
        public    static List<TabPageInfo>  _tabPageInfoList = new List<TabPageInfo>();
        
        /// <summary>
        /// State machine that the toolbox buttons act on. CreateStateMachine and EnterPage set it,
        /// and it is kept after its page is left.
        /// </summary>
        private static StateMachineGui _activeStateMachine = null;
        /// <summary>
        /// Page that last went through EnterPage. GetActiveTabPage hides it once it has no parent.
        /// </summary>
        private static TabPage         _activeTabPage       = null;

        /// <summary>
        /// Captured from the main panel when a manager is constructed.
        /// </summary>
        private static Color _unselectedPanelColor;


        //
        // All different tab types.
        //
        public enum TabType
        {
            /// <summary>
            /// IsStatic treats Project, Tool, Output, SettingsGrid, Watch, Breakpoint,
            /// LogicAnalyzer and TraceBuf as static. Pages of those types survive closing as hidden
            /// registry entries, and pages of every other type are destroyed.
            /// </summary>
            Project,
            Tool,
            Output,
            SettingsGrid,
            Watch,
            LogicAnalyzer,
            Breakpoint,
            StateMachine,
            Circuit,
            MemoryWindow,
            RegisterWindow,
            Register,
            Text,
            Source,
            Script,
            Vector,
            Html,
            TraceWin,       // Window that displays trace
            TraceBuf,       // Trace Buffer tool bar
            LocalVariable,
            ChannelFrame,
            ScriptVariable,
            CallStack,
            Invalid
        }

        /// <summary>
        /// Sets the time without touching _lastContextTime and without notifying any page. Only
        /// ChangeContext passes a change on to the pages.
        /// </summary>
        public static BrateRen.U96 ContextTime { set { _contextTime = value; } }

        //
        // Constructor
        //
        public TabPageMgr()
        {
            // Writes a static field, so each construction overwrites it. MainForm.Form and its
            // mainPanel must already exist.
            _unselectedPanelColor = MainForm.Form.mainPanel.BackColor;
        }


        //
        // PostBuildScript()
        //
        public static void PostBuildScript()
        {
            // After a build, these need to be recalculated the first time.
            _contextTime.SetToMax();
        }
        
        
        //
        // IsStatic()
        //
        public static bool IsStatic(TabPageInfo tpi)
        {
            // A static page keeps its TabPageInfo when closed. CloseAll and RemoveTabPage only
            // detach it and set IsClosed, so Activate or BuildOutputJustPop can re-add the same
            // page object later.
            TabType tt = tpi.Type;
            
            bool isStatic = tt == TabType.SettingsGrid || tt == TabType.Project || tt == TabType.Tool ||
                            tt == TabType.Output  || tt == TabType.Watch   || tt == TabType.Breakpoint  ||
                            tt == TabType.LogicAnalyzer || tt == TabType.TraceBuf;

            return isStatic;
        }        
        

        //
        // CloseAll() -
        //      This is used to close the current tabs when a new project is loaded,
        //      or when DevTool exits.
        //
        public static void CloseAll()
        {
            // List of files to be closed
            List<TabPageInfo> closeList = new List<TabPageInfo>();

            // Make a list of all open windows; just to be careful, don't
            //      iterate across the _tabPageInfoList that might be modified
            List<TabPageInfo> listCopy = new List<TabPageInfo>();
            foreach (TabPageInfo tpi in _tabPageInfoList)
                listCopy.Add(tpi);

            // Each page falls into one of three cases. Floating pages are closed through their
            // form and left in the registry here. Static pages are detached and marked closed.
            // Every other page is collected for full removal in the second loop.
            foreach (TabPageInfo tpi in listCopy)
            {
                // closes floating windows by closing their containing form
                if (tpi.IsFloating)
                {
                    // A floating page sits in a container whose parent is the floating Form, hence
                    // Parent.Parent. A page with no parent has no form to close.
                    if (tpi._tabPage.Parent != null)
                    {
                        Form floatingForm = tpi._tabPage.Parent.Parent as Form;
                        if (floatingForm != null)
                            floatingForm.Close();
                    }
                    continue;
                }

                // Static pages are only hidden.
                if (IsStatic(tpi))
                {
                    // IsClosed makes ShowHideWindowsInWorkshops skip this page instead of
                    // re-adding it to a control.
                    tpi.IsClosed = true;
                    Control c = tpi._tabPage.Parent;
                    if (c != null)
                        c.Controls.Remove(tpi._tabPage);
                    continue;
                }

                closeList.Add(tpi);
            }

            // Removal waits for this loop so that _tabPageInfoList does not change while the
            // snapshot loop decides what to close. No save question is asked anywhere in this
            // method.
            foreach (TabPageInfo tpi in closeList)
            {
                Control c = tpi._tabPage.Parent;
                if (c != null)
                    c.Controls.Remove(tpi._tabPage);

                // Also dropped from the recency list that FindOrCreateMemWinToViewAddress
                // searches.
                _orderedTabPageList.Remove(tpi._tabPage);

                tpi.Close();
                _tabPageInfoList.Remove(tpi);
            }
        }


        //
        // CloseActiveTabPage()
        //
        public static void CloseActiveTabPage()
        {
            try
            {
                // GetActiveTabPage returns null for a detached page, so nothing is closed then.
                // Any exception raised while closing goes to Gasket.Bug and is not passed to the
                // caller.
                TabPage activeTP = GetActiveTabPage();
                if (activeTP != null)
                    CloseOneTab(activeTP);
            }
            catch
            {
                Gasket.Bug("Exception while closing active tab page");
            }
        }


        //
        // CloseOneTab()
        //
        public static void CloseOneTab(TabPage tabPage)
        {
            // A page that is not registered is reported and otherwise ignored.
            TabPageInfo tpi = FindTabPageInfo(tabPage);
            if (tpi == null)
            {
                Gasket.Bug("Unable to find referenced window");
                return;
            }

            // For floating pages the only step is closing their form. The unsaved-file check in
            // CloseTabPages is not reached from this branch.
            if (tpi.IsFloating)
            {
                if (tpi._tabPage.Parent != null)
                {
                    Form floatingForm = tpi._tabPage.Parent.Parent as Form;
                    if (floatingForm != null)
                        floatingForm.Close();
                }
                return;
            }

            // Docked pages take the list-based path, so the unsaved-file question and panel
            // repainting work the same as when many pages close at once.
            List<TabPage> tabPages = new List<TabPage>();
            tabPages.Add(tabPage);
            CloseTabPages(tabPages);
        }


        // 
        // CloseTabPages()
        //      Closes one or more tabs passed in as the list parameter.  Closes the windows 
        //      regardless of where it resides - in a floating window or docked window. 
        //      This tab closing is very generic and can be called to close a single window
        //      or all windows.
        //
        public static YesNoAllDialog.Result CloseTabPages(List<TabPage> tabPages)
        {
            // Ok is returned when no file needs saving, so callers only see Cancel when the user
            // chose it.
            YesNoAllDialog.Result result = YesNoAllDialog.Result.Ok;
            List<FileName> fileSaveList = new List<FileName>();

            // For all editable files only
            foreach (TabPage tabPage in tabPages)
            {
                // First pass only gathers names, so all unsaved files are asked about in one
                // dialog before any page is touched.
                TabPageInfo tpi = FindTabPageInfo(tabPage);
                FileName fn = tpi.GetFileName();
                if (fn.IsValidName())
                {
                    if (tpi.IsWeakDirty)
                        fileSaveList.Add(fn);
                }
            }

            // Cancel returns before the second pass, so no page in the list is saved or closed.
            if (fileSaveList.Count >= 1)
            {
                YesNoAllDialog yna = new YesNoAllDialog(CancelAllowed.Yes);
                result = yna.ShowManyFiles(fileSaveList);
                if (result == YesNoAllDialog.Result.Cancel)
                    return result;
            }

            
            // Second pass saves the files that are still in fileSaveList, then detaches and
            // removes each page.
            foreach (TabPage tabPage in tabPages)
            {
                TabPageInfo tpi = FindTabPageInfo(tabPage);
                FileName fn = tpi.GetFileName();
                if (fn.IsValidName())
                {
                    // Pages are matched by name and not by object, so every page showing a listed
                    // file is saved.
                    foreach (FileName saveFn in fileSaveList)
                    {
                        if (fn.IsSameName(saveFn))
                            tpi.Save();
                    }
                }

                if (tpi.IsFloating && tabPage.Parent != null)
                {
                    // A form that is already closing is not closed again. Its page is skipped and
                    // does not reach RemoveTabPage here.
                    FloatingForm floatingForm = tabPage.Parent.Parent as FloatingForm;
                    if (floatingForm != null)
                    {
                        if (floatingForm.IsClosing)
                            continue;   // happens if close entire window group from forms close box X

                        floatingForm.Close();

                        // After its floating form closes, the page is selected in LastTabControl.
                        // The main form is restored if minimized, so that control can be seen.
                        tpi.LastTabControl.SelectedTab = tabPage;
                        if (MainForm.Form.WindowState == FormWindowState.Minimized)
                            MainForm.Form.RestoreFromMinimzied(MainForm.Form);
                    }
                }

                // The panel is looked up before the page is removed, because GetPanel finds it
                // through the page's parent TabControl.
                Panel panel = GetPanel(tabPage);

                TabControl tabControl = tabPage.Parent as TabControl;
                if (tabControl != null)
                {
                    tabControl.Controls.Remove(tabPage);

                    // A control left empty has its panel painted inactive, so it no longer shows
                    // the active color that EnterPage may have set.
                    if (tabControl.Controls.Count == 0 && panel != null)
                    {
                        panel.BackColor = Lookup.ColorInactivePanel;
                    }
                }

                // This runs after the page is detached. Static pages therefore reach RemoveTabPage
                // with no parent and keep their earlier LastTabControl.
                RemoveTabPage(tabPage);
            }

            return result;
        }


        //
        // RemoveTabPage()
        //
        public static void RemoveTabPage(TabPage removeTabPage)
        {
            // Unregistered pages are ignored. Every registered page is marked closed. Non-static
            // pages are also closed and dropped from the registry. Static pages stay and, if still
            // in a control, remember it as LastTabControl so they can be re-added there.
            TabPageInfo tabPageInfo = FindTabPageInfo(removeTabPage);
            if (tabPageInfo != null)
            {
                tabPageInfo.IsClosed = true;

                if (!IsStatic(tabPageInfo))
                {
                    tabPageInfo.Close();
                    _tabPageInfoList.Remove(tabPageInfo);
                }
                else if (removeTabPage.Parent != null)
                {
                    tabPageInfo.LastTabControl = removeTabPage.Parent as TabControl;
                }
            }
        }


        //
        // Close() - Close and remove any files pointed to by name.
        //
        public static void Close(FileName fileName)
        {
            // All pages whose file has the same name are collected first and closed afterwards, so
            // the registry does not change inside the search loop.
            List<TabPageInfo> removeList = new List<TabPageInfo>();

            // Search the list for the matching window name.
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                FileName tpiFilename = tpi.GetFileName();
                if (tpiFilename.IsValidName())
                {
                    if (fileName.IsSameName(tpiFilename))
                        removeList.Add(tpi);
                }
            }

            foreach (TabPageInfo tpi in removeList)
            {
                Control control = tpi._tabPage.Parent;
                if (control != null)
                {
                    // Cancel in this question only skips the save. The page is still closed
                    // afterwards.
                    if (tpi.IsWeakDirty)
                    {
                        FileName tpiFilename = tpi.GetFileName();
                        string question = string.Format("Save file  '{0}' before closing?", tpiFilename.Name);
                        if (MessageBox.Show(question, "Save File?", MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            tpi.Save();
                        }
                    }

                    if (tpi.IsFloating)
                    {
                        // Here control is the page's parent, so that control's own parent is the
                        // floating form.
                        FloatingForm floatingForm = control.Parent as FloatingForm;
                        if (floatingForm != null)
                            floatingForm.Close();
                    }
                    else
                    {
                        control.Controls.Remove(tpi._tabPage);
                    }
                }

                // Runs for every matched page, whether it is attached or not.
                tpi.Close();
                _tabPageInfoList.Remove(tpi);
            }
        }


        //
        // RegisterTabPage()
        //
        public static TabPageInfo RegisterTabPage(TabPageInfo tpi)
        {
            // The Enter handler routes focus changes to EnterPage. The Leave handler only looks
            // the page up.
            tpi._tabPage.Enter += new EventHandler(HandleEnterPage);
            tpi._tabPage.Leave += new EventHandler(LeavePage);

            // A menu set by the page's creator is kept. Only pages without one get the main form's
            // default menu.
            if (tpi._tabPage.ContextMenuStrip == null)
                tpi._tabPage.ContextMenuStrip = MainForm.Form.DefaultPopupMenu;

            _tabPageInfoList.Add(tpi);
            // Appended at the back, not the front: a page only becomes the most recent when
            // EnterPage runs.
            AddOrderedTabPage(tpi._tabPage, false);

            return tpi;
        }


        //
        // PopFileHighlightLine()  
        // 
        public static TabPageInfo PopFileHighlightLine(string fileNameStr, int line, int col, Color highlightColor)
        {
            TabPageInfo tabPageRetrieved = null;
            
            // Names are compared by full path only when the given name has one and the file
            // exists. Otherwise both names are cut down to the file name, so 'x.c' matches the
            // first open page for a file named x.c, whatever its folder.
            FileName fileName = new FileName(fileNameStr);
            bool isFullPath = false;
            if (fileName.IsFullPathIncluded() && fileName.IsExist)
                isFullPath = true;

            if (isFullPath == false)
                fileName.StripToFile();

            bool isFound = false;
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                FileName tpiFilename = tpi.GetFileName();
                if (tpiFilename.IsValidName())
                {
                    if (isFullPath == false)
                        tpiFilename.StripToFile();

                    if (tpiFilename.IsSameName(fileName))
                    {
                        isFound = true;

                        // Pop the found page.
                        UniversalFileType uft = ProjectFile.GetFileType(tpi.GetFileName());
                        // PopFile gets the page's own full name, because it refuses names without
                        // a full path.
                        PopFile(tpi.GetFileName(), uft);
                        try
                        {
                            // Update the window
                            EditableFile ef = tpi as EditableFile;
                            // A negative line skips scrolling. With a column of zero or more the
                            // cursor is placed there. With a negative column the whole line is
                            // highlighted and a failure is reported as info.
                            if (ef != null && line >= 0)
                            {
                                if (col >= 0)
                                {
                                    ef.ScrollAndSetCursor(line, col);
                                }
                                else
                                {
                                    if (ef.ScrollAndHighlight_DEPRECATE(line, highlightColor) != PASSFAIL.PASS)
                                    {
                                        Gasket.Info("Unable to scroll to this line");
                                    }
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            Gasket.Bug(x, 1986939255);
                        }

                        try
                        {
                            // ... or Pop the state machine version ...
                            StateMachineGui sm = tpi as StateMachineGui;
                            // A state machine page is highlighted with the same line instead. The
                            // as-casts turn each block into a no-op for other page types.
                            if (sm != null)
                                sm.ScrollAndHighlight(line, highlightColor);
                        }
                        catch (Exception x)
                        {
                            Gasket.Bug(x, 1161484691);
                        }

                        // Only this branch sets the result. When the file has to be opened below,
                        // null is returned even if a page was created.
                        tabPageRetrieved = tpi;
                        break;
                    }
                }
            }

            if (isFound == false)
            {
                // Open reloads the original string, because StripToFile above may have reduced
                // fileName to its bare name.
                fileName.Open(fileNameStr);

                // Might not contain the full path? -->  Try finding it.
                if (fileName.IsFullPathIncluded() == false)
                    fileName = ProjectFile.RemoveProjectRelative(fileName.Read());

                // Names are resolved in this order: the given path, then the
                // ProjectFile.RemoveProjectRelative form, then a search by
                // ProjectFile.FindNamedFile using the original string.
                if (fileName.IsExist == false)
                {
                    FileName foundFile = new FileName();
                    if (ProjectFile.FindNamedFile(fileNameStr, ref foundFile) == PASSFAIL.PASS)
                        fileName.Open(foundFile.Read());
                }

                UniversalFileType fileType = ProjectFile.GetFileType(fileName);

                // A header that the project types as a script is given the type SourceH. PopFile
                // then opens it in a source editor in edit2TabControl.
                if (LookupFileInfo.IsAnyScriptFile(fileType) && LookupFileInfo.GetFileTypeFromExtension(fileName) == UniversalFileType.SourceH)
                    fileType = UniversalFileType.SourceH;       // show as source code.

                TabPage TabPage = TabPageMgr.PopFile(fileName, fileType);

                try
                {
                    // Update the window 
                    EditableFile ef = GetTabPageInfo(TabPage) as EditableFile;
                    // Scrolling follows the same column rule as the found branch, but a failed
                    // highlight is not reported here.
                    if (ef != null && line >= 0)
                    { 
                        if (col >= 0)
                        {
                            ef.ScrollAndSetCursor(line, col);
                        }
                        else
                        {
                            ef.ScrollAndHighlight_DEPRECATE(line, highlightColor);
                        }
                        isFound = true;
                    }
                }
                catch (Exception x)
                {
                    Gasket.Bug(x, 3811004947);
                }
            }
            
            return tabPageRetrieved;
        }




        //
        // IsFileAndLineInView()
        //
        public static bool IsFileAndLineInView(string fileNameStr, int line, bool tabMustBeSelected)
        {
            // Uses the same name matching as PopFileHighlightLine, so only the first matching page
            // is checked.
            TabPageInfo tpiRetrieved = null;

            FileName fileName = new FileName(fileNameStr);
            bool isFullPath = false;
            if (fileName.IsFullPathIncluded() && fileName.IsExist)
                isFullPath = true;
            if (isFullPath == false)
                fileName.StripToFile();

            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                FileName tpiFilename = tpi.GetFileName();
                if (tpiFilename.IsValidName())
                {
                    if (isFullPath == false)
                        tpiFilename.StripToFile();

                    if (tpiFilename.IsSameName(fileName))
                    {
                        tpiRetrieved = tpi;
                        break;
                    }
                }
            }

            // Pop the found page.
            if (tpiRetrieved != null)
            {
                // Update the window
                EditableFile ef = tpiRetrieved as EditableFile;
                // Only editable files can answer. Any other page type, or no match at all, gives
                // false.
                if (ef != null)
                {
                    if (ef.IsLineInView(line) == false)
                        return false;
                    // With tabMustBeSelected the page must also be the selected tab of its
                    // control, so a line hidden behind another tab counts as not in view.
                    if (tabMustBeSelected && (tpiRetrieved._tabPage.Parent as TabControl).SelectedTab != tpiRetrieved._tabPage)
                        return false;
                    return true;
                }
            }

            return false;
        }


        //
        // BuildOutputClearAndPop()
        //
        public static TabPage BuildOutputClearAndPop()
        {
            OutputWindow.Clear();
            return BuildOutputJustPop();
        }


        //
        // BuildOutputJustPop()
        //
        public static TabPage BuildOutputJustPop()
        {
            // The output page is static, so it can exist while detached. In that case it is
            // re-added to output1TabControl and marked open again.
            TabPageInfo tpi = FindTabPageInfo(MainForm.Form.buildOutputTabPage);

            TabControl tabControl = MainForm.Form.buildOutputTabPage.Parent as TabControl;
            if (tabControl == null)
            {
                tabControl = MainForm.Form.output1TabControl;
                tabControl.Controls.Add(MainForm.Form.buildOutputTabPage);

                if (tpi != null)
                    tpi.IsClosed = false;
            }

            // A floating output window is popped in its own form and is not re-docked.
            if (tpi.IsFloating)
                tpi.PopWindow();

            MainForm.Form.buildOutputTabPage.Select();
            // The tab that was selected before the switch is returned, so a caller can switch back
            // to it. It is the output page itself if that page was already selected.
            TabPage active = tabControl.SelectedTab;
            tabControl.SelectedTab = MainForm.Form.buildOutputTabPage;

            return active;
        }


        //
        // FindTabPageInfo()
        //
        public static TabPageInfo FindTabPageInfo(TabPage tp)
        {
            // Linear search by reference. Returns null when the page was never registered or has
            // been removed.
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                if (tp == tpi._tabPage)
                    return tpi;
            }

            return null;
        }
        

        //
        // FindFirstTopmostPageOfType()
        //      Returns the first tab type that is the top window in
        //      any tab control. 
        //
        public static TabPageInfo FindFirstTopmostPageOfType(TabType tt)
        {
            // The active page wins when it has the wanted type. Otherwise registry order decides
            // among pages that are the first tab, TabPages[0], of their control, and that tab need
            // not be the selected one.
            TabPageInfo tpiActive = FindTabPageInfo(GetActiveTabPage());
            if (tpiActive != null && tpiActive.Type == tt)
                return tpiActive;

            // see if any control has that tab type at the top ...
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                TabControl tcontrol = tpi._tabPage.Parent as TabControl;
                if (tcontrol != null && tpi.Type == tt && tcontrol.TabPages[0] == tpi._tabPage)
                    return tpi;
            }
            
            return null;
        }


        // 
        // GetOpenFileList() - Return a file list of all files currently open.
        //          Used for:
        //                      1) Warn in Find In Files if about to search for a string in a file the
        //                          user refuses to save - because when saved, the search is silently invalidated.
        //                      2) typing reload all.
        // 
        public static List<FileName> GetOpenFileList()
        {
            // Only EditableFile pages are listed. Pages of other classes are left out even when
            // they have a file name.
            List<FileName> fileNameList = new List<FileName>();
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                if (tpi is EditableFile)
                {
                    FileName tpiFilename = tpi.GetFileName();
                    if (tpiFilename.IsValidName())
                        fileNameList.Add(tpiFilename);
                }
            }
        
            return fileNameList;
        }




        //
        // GetOpenListOfType() - used in ListDebug.cs for formatting output.
        //
        public static List<TabPageInfo> GetOpenListOfType(TabType type)
        {
            List<TabPageInfo> tabList = new List<TabPageInfo>();

            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                if (tpi.Type == type)
                    tabList.Add(tpi);
            }

            return tabList;
        }


        //
        // ChangeContext() -
        //
        public static void ChangeContext(TabPageInfo settingTabPageInfo, BrateRen.U96 contextTime, TraceData traceData)
        {
            // The new time is stored first. isTimeUpdated then compares it with the time given to
            // the previous call, using U96's != operator, and every page except the one that set
            // the context gets both values.
            _contextTime = contextTime;

            bool isTimeUpdated = _contextTime != _lastContextTime;
            _lastContextTime = _contextTime;

            // For all editable files ...
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                // Setting widget doesn't change it's own value at it's current cursor position !
                if (tpi != settingTabPageInfo)
                {
                    tpi.ContextChanged(traceData, isTimeUpdated);
                }
            }
        }


        //
        // GetContextTime() -
        //
        public static PASSFAIL GetContextTime(out BrateRen.U96 contextTime)
        {
            // A new U96 is built from the field instead of handing out the field itself. FAIL is
            // returned when that copy reports overflow, and the value is still filled in.
            contextTime = new BrateRen.U96(_contextTime);
            
            if (contextTime.IsOverflow())
                return PASSFAIL.FAIL;

            return PASSFAIL.PASS;
        }



        //
        //  GetOpenStateMachineList() - need the complete list of state machine
        //
        public static List<StateMachineGui> GetOpenStateMachineList()
        {
            // Pages are selected by Type and then cast, so any page registered with Type
            // StateMachine must be a StateMachineGui or the cast throws.
            List<StateMachineGui> smList = new List<StateMachineGui>();

            foreach(TabPageInfo tpi in _tabPageInfoList)
            {
                if(tpi.Type == TabType.StateMachine)
                    smList.Add ( (StateMachineGui) tpi);
            }

            return smList;
        }   


        //
        // FindFile()
        //
        public static TabPage FindFile(FileName findFileName)
        {
            // The stored name is rebuilt through new FileName(Read()) before comparing, as PopFile
            // does, and the first match wins. Null means no open page shows the file.
            TabPage ret = null;

            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                FileName tpiFilename = tpi.GetFileName();
                if (tpiFilename.IsValidName())
                {
                    FileName remadeFileName = new FileName(tpiFilename.Read());
                    if (remadeFileName.IsSameName(findFileName))
                    {
                        ret = tpi._tabPage;
                        break;
                    }
                }
            }

            return ret;
        }



        //
        // ReloadFile()
        //
        public static PASSFAIL ReloadFile(FileName reloadFile)
        {
            // Only the first page with the same name is reloaded. FAIL means either that no page
            // shows the file or that the user cancelled over unsaved changes. PASS means
            // ReloadFile ran.
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                FileName tpiFilename = tpi.GetFileName();
                if ( tpiFilename.IsValidName() )
                {
                    if (reloadFile.IsSameName(tpiFilename))
                    {
                        if (tpi.IsWeakDirty)
                        {
                            string title = "File Modified Outside and Inside DevTool";
                            if (MessageBox.Show(
                                            "File '" + reloadFile.Name + "' has changed on disk and been modified in DevTool - lose the DevTool changes by reloading?", 
                                            title, 
                                            MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                return PASSFAIL.FAIL;
                            }
                        }
                        tpi.ReloadFile();
                        return PASSFAIL.PASS;
                    }
                }
            }

            return PASSFAIL.FAIL;
        }




        //
        // PopFile()
        //      Given a file name string, will Pop the window that already exists.
        //
        public static TabPage PopFile(FileName popFileName, UniversalFileType fileType)
        {
            // Three checks run before any search: empty names and image files are refused, and a
            // name without a full path is reported as a bug. Callers must resolve relative names
            // first, as PopFileHighlightLine does.
            if ( popFileName.IsEmpty() )
                return null;

            if (LookupFileInfo.IsImageFile(fileType))
            {
                Gasket.Error("File  '" + popFileName.Name + "'  is an image file and therefore cannot be opened.");
                return null;
            }

            if (popFileName.IsFullPathIncluded() == false)
            {
                Gasket.Bug("File " + popFileName.Read() + " has not been fully specified");
                return null;
            }

            TabPage tabPage = null;
            TabControl tabControl = null;

            // Look for the type hierarchy for the sender (tab page)
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                // An existing page is reused. A docked page keeps its control. A detached page is
                // re-added to LastTabControl. If it has no LastTabControl, tabControl stays null
                // and the page is returned without being shown or entered.
                FileName tpiFileName = tpi.GetFileName();
                if (tpiFileName.IsValidName())
                {
                    if (new FileName(tpiFileName.Read()).IsSameName(popFileName))
                    {
                        tabPage = tpi._tabPage;
                        tabControl = tabPage.Parent as TabControl;

                        if (tabControl != null)
                            break;

                        tabControl = tpi.LastTabControl;
                        if (tabControl == null)
                            break;

                        tabControl.Controls.Add(tabPage);
                        break;
                    }
                }
            }

            // No open page matched, so a new page is built, and the file must exist on disk.
            if (tabPage == null)
            {
                // verify it exists
                if (popFileName.IsExist == false && tabPage == null)
                {
                    Gasket.Error("The following file does not exist" + System.Environment.NewLine + 
                               "and therefore cannot be opened for viewing:" + System.Environment.NewLine + 
                               System.Environment.NewLine 
                               + "    " + popFileName.Read());
                    return null;
                }

                // The branches are tried in order, so TreatAsSourceFileType and the C and assembly
                // checks win over every other type. edit1TabControl is the default target control.
                bool isSourceFileType = LookupFileInfo.TreatAsSourceFileType(popFileName);
                bool isGenericTextFileType = LookupFileInfo.IsGenericTextFileType(fileType);

                tabControl = MainForm.Form.edit1TabControl;
                if( (LookupFileInfo.IsCFile(fileType) ||  LookupFileInfo.IsAsmFile(fileType)) || isSourceFileType )
                {
                    // Headers and plain text that are treated as source go to edit2TabControl.
                    // Other source files stay in edit1TabControl.
                    if (fileType == UniversalFileType.SourceH || fileType == UniversalFileType.Text)
                        tabControl = MainForm.Form.edit2TabControl;

                    tabPage = TabPageMgr.CreateSourceFile(tabControl, popFileName, false, 0);
                }
                else if (isGenericTextFileType || fileType == UniversalFileType.MtdtBuild || fileType == UniversalFileType.ConsoleBat)
                {
                    // Generic text, MtdtBuild and ConsoleBat files open with the read-only warning
                    // enabled. Unknown types below open as text without it.
                    tabPage = TabPageMgr.CreateTextFile(tabControl, popFileName, 0, true);
                }
                else if (LookupFileInfo.IsAnyScriptFile(fileType))
                {
                    tabPage = TabPageMgr.CreateScriptFile(tabControl, popFileName, 0);
                }
                else if (LookupFileInfo.IsVectorFile(fileType))
                {
                    tabPage = TabPageMgr.CreateVectorFile(tabControl, popFileName, 0);
                }
                else if (LookupFileInfo.IsStateMachineFile(fileType))
                {
                    // The state machine kind comes only from the extension, compared without case.
                    // Any other extension is reported, no page is created, and null is returned.
                    StateMachine.StateMachineType smType = StateMachine.StateMachineType.Invalid;
                    if (AshUtil.StrEqualsCaseIgnore(popFileName.Extension, "ETpuSmXml"))
                        smType = StateMachine.StateMachineType.ETpuSM;
                    else if (AshUtil.StrEqualsCaseIgnore(popFileName.Extension, "Spd816SmXml"))
                        smType = StateMachine.StateMachineType.Spd816SM;
                    else
                        Gasket.Bug("Unsupported state machine type");
                    if (smType != StateMachine.StateMachineType.Invalid)
                        tabPage = TabPageMgr.CreateStateMachine(tabControl, popFileName, true, false, smType)._tabPage;
                }
                else if (fileType == UniversalFileType.Invalid)
                {
                    tabPage = TabPageMgr.CreateTextFile(tabControl, popFileName, 0, false);
                }
                else if (fileType == UniversalFileType.Html)
                {
                    tabControl = MainForm.Form.edit2TabControl;
                    tabPage = TabPageMgr.CreateHtmlWin(tabControl, popFileName, 0)._tabPage;
                }
                else
                {
                    Gasket.Bug("Missing Type, PopFile(); " + fileType.ToString());
                }
            }

            // A page is shown only when both a page and a control are known. If it is already the
            // selected tab, setting SelectedTab would change nothing, so the page gets focus
            // instead.
            if (tabPage != null && tabControl != null)
            {
                TabPageInfo tpi = FindTabPageInfo(tabPage);
                if (tabControl.SelectedTab == tabPage)
                    tpi.Focus();
                else
                    tabControl.SelectedTab = tabPage;

                // Floating pages are popped in their own form. Docked pages bring the main form
                // forward, restoring it first if it is minimized.
                if (tpi.IsFloating)
                {
                    tpi.PopWindow();
                }
                else
                {
                    if (MainForm.Form.WindowState == FormWindowState.Minimized)
                        MainForm.Form.RestoreFromMinimzied(MainForm.Form);
                    else
                        MainForm.Form.BringToFront();
                }
                // EnterPage is called directly, so the active page, the panel colors and the
                // recency order are updated here and not left to the page's Enter event.
                EnterPage(tpi);
            }

            return tabPage;
        }



        //
        // ReloadAllMixedAssembly()
        //
        public static void ReloadAllMixedAssembly()
        {
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                // Every editable page is told to reload its mixed assembly view. Other page types
                // are skipped by the cast.
                EditableFile ef = tpi as EditableFile;
                if (ef != null)
                    ef.ReloadMixedAsm();
            }
        }






        //
        // CreateSourceFile()
        //
        public static TabPage CreateSourceFile(TabControl tabControl, FileName fileName, bool isMixedAsm, int topLine)
        {
            // Always passes SourceC, so CreateEditableFile builds a source editor. isMixedAsm
            // marks the mixed assembly view as pending.
            return CreateEditableFile(UniversalFileType.SourceC, "Source Code", tabControl, fileName, isMixedAsm, topLine, false);
        }
 

        //
        // CreateTextFile()
        //
        public static TabPage CreateTextFile(TabControl tabControl, FileName fileName, int topLine, bool isWarnIfReadOnly)
        {
            // Uses the Text type with the Text tab type. isWarnIfReadOnly only affects the build
            // script warning.
            return CreateEditableFile(UniversalFileType.Text, "File", tabControl, fileName, false, topLine, isWarnIfReadOnly);
        }


        //
        // CreateScriptFile()
        //
        public static TabPage CreateScriptFile(TabControl tabControl, FileName fileName, int topLine)
        {
            // The default applies only when the project does not know the file. It starts as
            // PrimaryScriptETpu and is replaced by target 0's primary script type when the target
            // can be read and has one.
            UniversalFileType fileType = ProjectFile.GetFileType(fileName);

            // Must find most likely correct default type for file in order to 
            //      use the proper default colorization for undefined identifiers in the proper TT.
            if (fileType == UniversalFileType.Invalid)
            {
                fileType = UniversalFileType.PrimaryScriptETpu;

                string architectureName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(0, ref architectureName, ref targetType) == PASSFAIL.PASS)
                {
                    UniversalFileType primaryType = LookupTargetInfo.GetPrimaryScriptFileType(targetType);
                    if (primaryType != UniversalFileType.Invalid)
                        fileType = primaryType;
                }
            }

            return CreateEditableFile(fileType, "Script", tabControl, fileName, false, topLine, false);
        }


        //
        // CreateVectorFile()
        //
        public static TabPage CreateVectorFile(TabControl tabControl, FileName fileName, int topLine)
        {
            return CreateEditableFile(UniversalFileType.Vector, "Vector", tabControl, fileName, false, topLine, false);
        }


        //
        // CreateEditableFile()
        //
        private static TabPage CreateEditableFile(UniversalFileType fileType, string baseHintText, TabControl tabControl, FileName fileName, bool isMixedAsm, int topLine, bool isWarnIfReadOnly)
        {
            // The page is added to tabControl before its editor is built. Its tooltip shows the
            // hint text and the full file name.
            TabPage myTabPage = new TabPage();

            // Add in control order starting at the top
            tabControl.Controls.Add(myTabPage);

            myTabPage.Location = new System.Drawing.Point(4, 22);
            myTabPage.Padding = new System.Windows.Forms.Padding(3);
            myTabPage.Size = new System.Drawing.Size(177, 589);
            myTabPage.TabIndex = 0;

            myTabPage.ToolTipText = baseHintText + ": " + fileName.Read();
            myTabPage.UseVisualStyleBackColor = true;

            // Verify existance ...
            if (fileName.IsExist == false)
            {
                // A missing file is reported and null is returned, and no editor is built.
                Gasket.Error("Unable to open " + baseHintText + " " + fileName.Read());
                return null;
            }

            EditableFile ef = null;
            // The editor follows fileType: SourceC and SourceH get a source editor, script and
            // vector types get their own kinds, and any other type gets a plain text editor.
            if (fileType == UniversalFileType.SourceC ||
                fileType == UniversalFileType.SourceH)
            {
                ef = EditableFile.CreateSourceFile(myTabPage, fileName, tabControl);
                if (isMixedAsm)
                    ef.SetPendingMixedAsm();
            }
            else if (LookupFileInfo.IsAnyScriptFile(fileType))
            {
                ef = EditableFile.CreateScriptFile(myTabPage, fileName, tabControl);
            }
            else if (LookupFileInfo.IsVectorFile(fileType))
            {
                ef = EditableFile.CreateVectorFile(myTabPage, fileName, tabControl);
            }
            else 
            {
                if (fileType != UniversalFileType.Text)
                    Gasket.BelreZaOnlyBug("Missing fileType support, CreateEditableFile()");

                ef = new EditableFile(myTabPage, fileName, EditableFile.EditableFileType.Text, TabType.Text, tabControl);
            }

            // Register the editable file.
            RegisterTabPage(ef);

            // Make sure MtDt build files are always read only
            if (MainForm.IsReadOnlyBuildScript(fileName))
            {
                // Build scripts are made read-only whatever their file attributes. Other files
                // become read-only only when the file system's ReadOnly attribute is set.
                ef.MakeReadOnly(true);
                if (isWarnIfReadOnly)
                    Gasket.Warning("MtDt Build files prefixed with zzz_ \n" +
                                        "or located in the installation's BuildScripts sub-directory\n" +
                                        "are 'Read Only' and cannot be edited.");
            }
            else
            {
                // Also check for generic read-only files.
                FileInfo fi = new FileInfo(fileName.Read());
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    ef.MakeReadOnly(true);
            }
              
            // Scrolls so that topLine is at the top. PopFile always passes 0.
            ef.MakeTopLine(topLine);

            return myTabPage;
        }



        //
        // CreateStateMachine()
        //
        public static StateMachineGui CreateStateMachine(TabControl tabControl, FileName fileName, bool isActive, bool isCreate, StateMachine.StateMachineType smType)
        {
            // Unlike CreateEditableFile, this method registers the page before adding it to
            // tabControl.
            ZoomTabPage tabPage = new ZoomTabPage(50);

            StateMachineGui stateMachine = new StateMachineGui(tabPage, fileName, tabControl, smType);

            // Register the SM
            RegisterTabPage(stateMachine);

            // Add in control order starting at the top
            tabControl.Controls.Add(tabPage);
            tabPage.ToolTipText = "State Machine " + fileName.Read();

            // With isCreate, a new default machine is written to fileName. Otherwise the file is
            // read and then checked by CheckAndFix.
            if (isCreate)
            {
                stateMachine.SaveAs(fileName);      // save new default complete sm
            }
            else
            {

                stateMachine.RestoreFromFile(fileName);

                // The restored state machine may contain bad conditions in states, etc - fix them
                stateMachine.CheckAndFix();
            }

            // The new machine becomes active when asked to, or when no machine is active yet, so a
            // machine opened while none is active takes that role.
            if (isActive || GetActiveStateMachine() == null)
                TabPageMgr.SetActiveStateMachine(stateMachine);

            tabPage.Fit();
      
            return stateMachine;
        }



        //
        // CreateCircuit()
        //
        public static CircuitWin CreateCircuit(TabControl tabControl, FileName fileName, int option)
        {
            // Same register-then-add order as CreateStateMachine, with Fit called once the page is
            // in its control.
            ZoomTabPage tabPage = new ZoomTabPage(10);

            CircuitWin circuit = CircuitWin.CreateCircuitWin(tabPage, fileName, tabControl, option);

            // Register the circuit
            RegisterTabPage(circuit);

            // Add in control order starting at the top
            tabControl.Controls.Add(tabPage);

            tabPage.Fit();

            return circuit;
        }





        //
        // CreateDefaultMemWin() -
        //
        public static MemWinInfo CreateDefaultMemWin(TabControl tabControl, int targetIndex, int functionCode)
        {
            MemWinInfo memWinInfo = null;

            string architectureName = "";
            GasketTargetType targetType = GasketTargetType.GTT_INVALID;
            // Null is returned when either the target or its memory window info cannot be read. Of
            // the values from GetMemWinInfo, only the data element size and the address size are
            // used, and the text column starts off.
            if (Gasket.GetTarget(targetIndex, ref architectureName, ref targetType) == PASSFAIL.PASS)
            {
                UInt32 byteOffset, bytesPerDataElement, bytesPerAddress;
                int maskLsb;
                GasketSymbolMemoryType maskMemoryType;
                string accessMask;
                if (Gasket.GetMemWinInfo(targetType, functionCode, out byteOffset, out bytesPerDataElement, out bytesPerAddress, 
                                            out maskLsb, out maskMemoryType, out accessMask) == PASSFAIL.PASS)
                {
                    memWinInfo = TabPageMgr.CreateMemWin(tabControl, targetIndex, functionCode, bytesPerDataElement, bytesPerAddress, false);
                }
            }   

            return memWinInfo;
        }


        //
        // CreateMemWin()
        //
        public static MemWinInfo CreateMemWin(TabControl tabControl, int targetIndex, int functionCode, UInt32 bytesPerData, UInt32 bytesPerAddress, bool isTextOn)
        {
            // The MemoryWindow itself is the page added to tabControl, and MemWinInfo wraps it for
            // the registry. Relayout runs once the window is in the control.
            MemoryWindow memView = new MemoryWindow(targetIndex, functionCode, bytesPerData, bytesPerAddress, isTextOn);
            MemWinInfo memWinInfo = new MemWinInfo(memView, tabControl);

            // Register the memory window
            RegisterTabPage(memWinInfo);

            // Add in control order starting at the top
            tabControl.Controls.Add(memView);

            memView.Relayout();

            return memWinInfo;
        }



        //
        // DoInitialRegisterWindowScrolls()
        //
        public static void DoInitialRegisterWindowScrolls()
        {
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                // Only RegisterWindow pages are scrolled. All other pages are skipped by the cast.
                RegisterWindow rw = tpi as RegisterWindow;
                if (rw != null)
                    rw.DoInitialScroll();
            }
        }





        //
        // FindOrCreateMemWinToViewAddress()
        //
        public static void FindOrCreateMemWinToViewAddress(UInt32 addressIndex, int targetIndex, bool isBookmark)
        {
            const int DATA_MEMORY_MAIN_FUNC_CODE = 5;

            // Find  selected target existing Data Memory-Main window or create it ...
            MemoryWindow win = null;
            // Searches the recency list, so the most recently entered memory window for this
            // target and DATA_MEMORY_MAIN_FUNC_CODE is reused. win is reset to null for
            // non-matching windows, so a failed search ends with null.
            foreach (TabPage tp in _orderedTabPageList)
            {
                win = tp as MemoryWindow;
                if (win != null)
                {
                    if (win.IsTargetAndFuncCode(targetIndex, DATA_MEMORY_MAIN_FUNC_CODE))
                        break;
                    win = null;
                }
            }

            // A new window goes into output2TabControl.
            if (win == null)
            {
                // Data Memory-Main window didn't exist yet ...
                win = TabPageMgr.CreateDefaultMemWin(MainForm.Form.output2TabControl, targetIndex, DATA_MEMORY_MAIN_FUNC_CODE)._tabPage as MemoryWindow;
            }

            if (win != null)
            {
                // Need to Pop window if it's floating ...
                TabPageInfo tpi = TabPageMgr.FindTabPageInfo(win);
                // PopWindow is called whatever the page's floating state, and the window is then
                // scrolled to the address.
                if (tpi != null)
                    tpi.PopWindow();

                win.ScrollToDataAddress(addressIndex, isBookmark);
            }
        }


        //
        // CreateHtmlWin()
        //
        public static HtmlWindow CreateHtmlWin(TabControl tabControl, FileName fileName, int verticalScroll)
        {
            TabPage tabPage = new TabPage();      // NN - can't be ZoomTabPage or construction crashed. 

            // The html window is built around the plain page, registered, and then added to
            // tabControl.
            HtmlWindow htmlWin = new HtmlWindow(tabControl, tabPage, fileName, verticalScroll);

            // Register the html window
            RegisterTabPage(htmlWin);

            // Add in control order starting at the top
            tabControl.Controls.Add(tabPage);

            return htmlWin;
        }


        //
        // CreateTraceWin()
        //
        public static TraceWindow CreateTraceWin(TabControl tabControl)
        {
            TabPage tabPage = new TabPage();      // NN - can't be ZoomTabPage or construction crashed. 
            tabPage.ToolTipText = "Trace Window";

            // Same order as CreateHtmlWin: build around the page, register, then add to
            // tabControl.
            TraceWindow twin = TraceWindow.CreateTraceWindow(tabPage, tabControl);

            // Register the trace window
            RegisterTabPage(twin);

            // Add in control order starting at the top
            tabControl.Controls.Add(tabPage);

            return twin;
        }



        //
        // Activate()
        //      Shows a non-file type page.  
        //      Assume you know what page you need to hide/show and therefore do not 
        //      require hiding the controls in the these tabs other than to just find them.
        //
        public static TabPage Activate(TabControl tabControl, TabType type)
        {
            // Only seven tool types map to a page. Any other type leaves tabPage null, which is
            // reported, and null is returned.
            TabPage tabPage = null;
            if (type == TabType.Watch)
            {
                tabPage       = MainForm.Form.watchTabPage;
            }
            else if (type == TabType.Breakpoint)
            {
                tabPage       = MainForm.Form.breakpointsTabPage;
            }
            else if (type == TabType.Output)
            {
                tabPage       = MainForm.Form.buildOutputTabPage;
            }
            else if (type == TabType.LogicAnalyzer)            
            {
                tabPage       = MainForm.WaveformWindowTabPage;
            }
            else if (type == TabType.Tool)
            {
                tabPage       = MainForm.Form.toolsTabPage;
            }
            else if (type == TabType.Project)
            {
                tabPage       = MainForm.Form.projectTabPage;
            }
            else if (type == TabType.SettingsGrid)
            {
                tabPage       = MainForm.Form.SettingsTabPage;
            }

            // The page is marked open and entered before it is moved, so EnterPage sees it in its
            // old control, if it had one.
            TabPageInfo tpi = GetTabPageInfo(tabPage);
            if (tpi != null)
            {
                tpi.IsClosed = false;
                EnterPage(tpi);
            }

            if (tabPage == null)
            {
                Gasket.Bug("Invalid tab type passed to Activate();");
                return null;
            }

            // if already in a control, remove it ...
            if (tabPage.Parent != null)
            {
                // When tabControl is null, the page is left detached after this removal.
                TabControl tc = tabPage.Parent as TabControl;
                if (tc != null)
                    tc.Controls.Remove(tabPage);
            }

            if (tabControl != null)
                tabControl.Controls.Add(tabPage);

            return tabPage;
        }




        //
        // GetActiveTabPage()
        //
        public static TabPage GetActiveTabPage()
        {
            // A detached page counts as no active page.
            if (_activeTabPage == null || _activeTabPage.Parent == null)
                return null;

            return _activeTabPage;
        }


        //
        // GetActiveTabPageInfo()
        //
        public static TabPageInfo GetActiveTabPageInfo()
        {
            // Returns null when there is no attached active page.
            return FindTabPageInfo(GetActiveTabPage());
        }


        //
        // GetActiveOrOnlyTabPageInfo()
        //
        public static TabPageInfo GetActiveOrOnlyTabPageInfo(TabType tabType)
        {
            TabPageInfo tpiRet = null;
            
            TabPageInfo tpi = GetActiveTabPageInfo();
            // The active page is preferred. Otherwise a page is returned only when exactly one
            // page of that type is registered. For example, with two Source pages open and a Watch
            // page active, a request for Source returns null.
            if (tpi != null && tpi.Type == tabType)
            {
                tpiRet = tpi;
            }
            else
            {
                int count = 0;
                TabPageInfo tpiFound = null;
                foreach (TabPageInfo tp in _tabPageInfoList)
                {
                    if (tabType == tp.Type)
                    {
                        tpiFound = tp;
                        count++;
                    }
                }
                if (count == 1)
                    tpiRet = tpiFound;
            }
            
            return tpiRet;
        }


        //
        // GetActiveOrOnlyTopInTabControlTabPageInfo()
        //
        public static TabPageInfo GetActiveOrOnlyTopInTabControlTabPageInfo(TabType tabType)
        {
            TabPageInfo tpiRet = null;
            
            TabPageInfo tpi = GetActiveTabPageInfo();
            if (tpi != null && tpi.Type == tabType)
            {
                tpiRet = tpi;
            }
            else
            {
                // Same rule, but only pages that are the selected tab of a control are counted.
                // One selected Source page in edit1TabControl and another in edit2TabControl
                // therefore give null.
                int count = 0;
                TabPageInfo tpiFound = null;
                foreach (TabPageInfo tp in _tabPageInfoList)
                {
                    // Must be the top tab in tab control
                    if (tabType == tp.Type && tp._tabPage != null && tp._tabPage.Parent != null)
                    {
                        TabControl tabControl = tp._tabPage.Parent as TabControl;
                        if (tabControl != null && tabControl.SelectedTab == tp._tabPage)
                        {
                            tpiFound = tp;
                            count++;
                        }
                    }
                }
                if (count == 1)
                    tpiRet = tpiFound;
            }
            
            return tpiRet;
        }



        //
        // GetActiveStateMachine()
        //
        public static StateMachineGui GetActiveStateMachine()
        {
            return _activeStateMachine;
        }


        //
        // SetActiveStateMachine()
        //
        public static void SetActiveStateMachine(StateMachineGui sm)
        {
            _activeStateMachine = sm;
        }


        //
        // GetPanel()
        //
        public static Panel GetPanel(TabPage tp)
        {
            Panel panel = null;
            
            try
            {
                // Walks from the page to its TabControl and then to a Panel. A detached page, or
                // any other parent chain, gives null.
                if (tp != null)
                {
                    TabControl tabControl = tp.Parent as TabControl;
                    if (tabControl != null)
                    {
                        panel = tabControl.Parent as Panel;
                    }
                }
            }
            catch (Exception x)
            {
                Gasket.Bug(x, 4034233217);
            }

            return panel;
        }        


        //
        // HandleEnterPage()
        //
        private static void HandleEnterPage(object sender, EventArgs e)
        {
            // Enter events from pages that are no longer registered are ignored.
            TabPageInfo tpi = GetTabPageInfo(sender);
            if (tpi == null)
                return;

            EnterPage(tpi);
        }



        //
        // EnterPage()
        //
        public static void EnterPage(TabPageInfo tpi)
        {
            // The page moves to the front of the recency list, even when it is already the active
            // page.
            AddOrderedTabPage(tpi._tabPage, true);

            // The previous page's panel is painted inactive before the new page's panel is painted
            // active. When both pages share a panel, it ends up active.
            Panel panel = GetPanel(_activeTabPage);
            if (panel != null)
                panel.BackColor = Lookup.ColorInactivePanel;
            _activeTabPage = tpi._tabPage;
            TextSearchDlg.SetCurrentFile(tpi as EditableFile);          // sets to null if not a text file.
            panel = GetPanel(_activeTabPage);
            if (panel != null)
                panel.BackColor = Lookup.ColorActivePanel;

            // If window type is a state machine, then update the toolbar
            if (tpi.Type == TabType.StateMachine)
            {
                // Entering a state machine makes it the active machine and updates its toolbar
                // buttons.
                StateMachineGui sm = (StateMachineGui)tpi;
                SetActiveStateMachine(sm);
                sm.EnableDisableToolBtns();
            }
            // If there isn't an active state machine and the tool page is not active, hide the state machine
            else if (tpi.Type != TabType.Tool)
            {
                // Hide all the buttons if no sm is in view.   If a window is floating, you might not know which page supports analysis !
                StateMachineGui sm = null;
                // For pages other than Tool, the toolbox buttons stay enabled only if the active
                // machine is still the selected tab of its control; otherwise they get null.
                // Entering the Tool page leaves the buttons as they are.
                if (_activeStateMachine != null && _activeStateMachine._tabPage != null)
                {
                    // Would leave preview on when switching between a floating state machine and a floating tools window :(   Not on anymore
                    TabControl tc = _activeStateMachine._tabPage.Parent as TabControl;
                    if (tc != null && tc.SelectedTab == _activeStateMachine._tabPage)
                        sm = _activeStateMachine;
                }

                ToolBoxWindow.EnableDisableBtns(sm);
            }
        }



        //
        // AddOrderedTabPage()
        //
        public static void AddOrderedTabPage(TabPage tabPage, bool isAddToFront)
        {
            // Removing first keeps each page in the list once. For example, entering B with the
            // order [A,B,C] gives [B,A,C].
            if (_orderedTabPageList.IndexOf(tabPage) >= 0)
                _orderedTabPageList.Remove(tabPage);

            if (isAddToFront)
                _orderedTabPageList.Insert(0, tabPage);
            else
                _orderedTabPageList.Add(tabPage);
        }



        //
        // RemoveOrderedTabPage()
        //
        public static void RemoveOrderedTabPage(TabPage tabPage)
        {
            // Pages that are not in the list are ignored.
            if (_orderedTabPageList.IndexOf(tabPage) >= 0)
                _orderedTabPageList.Remove(tabPage);
        }


        //
        // GetOrderedTabPageList()
        //
        public static List<TabPage> GetOrderedTabPageList()
        {
            // The live list is returned, so a caller that changes it changes this manager's
            // recency order.
            return _orderedTabPageList;
        }


        //
        // LeavePage()
        //
        private static void LeavePage(object sender, EventArgs e)
        {
            GetTabPageInfo(sender);
        }


        //
        // GetTabPageInfo()
        //
        private static TabPageInfo GetTabPageInfo(object sender)
        {

            // A sender that is not a TabPage makes the cast throw. This is reported, and null is
            // returned.
            try
            {
                // Look for the type hierarchy for the sender (tab page)
                TabPage tp = (TabPage) sender;
                foreach (TabPageInfo tpi in _tabPageInfoList)
                {
                    if (tp == tpi._tabPage)
                        return tpi;
                }
            }
            catch
            {
                Gasket.Bug("Bad sender passed to GetTabPageInfo();");
            }

            return null;
        }



        //  Saves all tabs - but only handles "Editable Window Files', i.e. not settings.
        //      Files can come from any of the three tab controls (main, watch or build)
        public static YesNoAllDialog.Result SaveAllDirtyFiles(QueryUser queryUser, DirtyState dirtyState)
        {
            // When there is any target, the environment file name is always listed, whether it is
            // dirty or not.
            YesNoAllDialog.Result result = YesNoAllDialog.Result.Ok;
            List<FileName> fileNameList = new List<FileName>();
            
            // Environment needs to be included as a special case - where only targets have environment files.
            if (ProjectFile.IsAnyTarget())
                fileNameList.Add(MainForm.EnvironmentFileName);
            
            List<TabPageInfo> listCopy;    
            // Strongly dirty files are always listed. Weakly dirty files are listed only with
            // DirtyState.Weak, because && binds before ||.
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                FileName fn = tpi.GetFileName();
                if (fn.IsValidName())
                {
                    if (tpi.IsStrongDirty || dirtyState == DirtyState.Weak && tpi.IsWeakDirty)
                        fileNameList.Add(fn);
                }
            }

            // The dialog is shown only when the user is to be asked and something is listed.
            // YesButHideCancelButton removes the Cancel choice.
            if (queryUser != QueryUser.No)
            {
                if (fileNameList.Count > 0)
                {
                    YesNoAllDialog yna = new YesNoAllDialog(queryUser == QueryUser.YesButHideCancelButton ? CancelAllowed.No : CancelAllowed.Yes);
                    result = yna.ShowManyFiles(fileNameList);
                }
            }

            // Make a list of all open windows; just to be careful, don't
            // iterate across the _tabPageInfoList that might be modified
            listCopy = new List<TabPageInfo>();
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                listCopy.Add(tpi);
            }

            // Every page with a listed name is saved from the snapshot. The environment entry
            // saves any page with that name as well.
            foreach (FileName saveFileName in fileNameList)
            {
                foreach (TabPageInfo tpi in listCopy)
                {
                    FileName fileName = tpi.GetFileName();
                    if (saveFileName.IsSameName(fileName))
                        tpi.Save();
                }

                // Environment is special - only target's have them (not Companions) and are modified by other windows
                if (saveFileName.IsSameName(MainForm.EnvironmentFileName) && dirtyState == DirtyState.Weak)
                {
                    // The environment file itself is written only in Weak mode.
                    MainForm.SaveEnvironmentFile();
                    // Multiple files are being saved - this is likely before build, so remember the last project.
                    if (queryUser != QueryUser.No)
                    {
                        if (CmdLine.AutoRun || CmdLine.AutoBuild)
                        {
                            FileName fn = ProjectFile.GetProjectFileName();
                            MostRecentlyUsed mru = new MostRecentlyUsed();
                            mru.SetLastProjectName(fn, true);
                        }
                    }
                }
            }

            return result;
        }



        //
        // ShowHideWindowsInWorkshops()
        //
        public static void ShowHideWindowsInWorkshops()
        {
            // A page is shown when workshops are off or when its WorkshopMask has the active
            // workshop's bit. For workshop 3 that is the bit with value 8. Closed pages are never
            // touched.
            bool isActiveWorkshops = WorkshopMgr.IsEnabled;
            int workshop = WorkshopMgr.Active;

            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                if (tpi.IsClosed)
                    continue;

                bool isInWidgetTabHolder = (tpi._tabPage.Parent != null);
                bool isInWorkshopMask = (tpi.WorkshopMask & (1 << workshop)) != 0;

                bool show = !isActiveWorkshops | isInWorkshopMask;

                // undock it
                if (show && !isInWidgetTabHolder)
                {
                    // A page that should show but is detached is brought back: a floating one in a
                    // new FloatingForm, a docked one in its LastTabControl.
                    if (tpi.IsFloating)
                    {
                        FloatingForm floatingForm = new FloatingForm(tpi);
                        floatingForm.Show();
                    }
                    else
                    {
                        TabControl tabControl = tpi.LastTabControl;
                        if (tabControl == null)
                        {
                            MessageBox.Show("Bug in tab control " + tpi.Type.ToString());
                        }
                        else
                        {
                            tabControl.Controls.Add(tpi._tabPage);
                        }
                    }
                }
                else if (!show & isInWidgetTabHolder)
                {
                    // A page that should hide but is attached is removed: a floating one by
                    // closing its form, a docked one after its control is remembered in
                    // LastTabControl.
                    if (tpi.IsFloating)
                    {
                        if (tpi._tabPage.Parent != null)
                        {
                            Form floatingForm = tpi._tabPage.Parent.Parent as Form;
                            if (floatingForm != null)
                            {
                                tpi.IsFloating = false;     // Disable to allow auto hide when closed ..
                                floatingForm.Close();
                                tpi.IsFloating = true;      // Reenable auto display on open ...
                            }
                        }

                    }
                    else
                    {
                        TabControl tabControl = tpi._tabPage.Parent as TabControl;
                        if (tabControl != null)
                        {
                            tpi.LastTabControl = tabControl;
                            tabControl.Controls.Remove(tpi._tabPage);
                        }
                    }
                }
            }
        }

        //
        // DoPeriodicUpdate()
        //
        public static void DoPeriodicUpdate(int counter)
        {
            // Each page gets the same 50 ms goal by reference, in registry order, so a change one
            // page makes to it is what the next page receives.
            double goalTimeMs = 50.0;

            foreach (TabPageInfo tpi in _tabPageInfoList)
                tpi.DoPeriodicUpdate(counter, ref goalTimeMs);
        }


        
        //
        // ResetTabs()
        //
        public static void ResetTabs()
        {
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                // Every registered page is reset, closed static pages included.
                tpi.Reset();
            }
        }



        //
        // ClearAllInPages()
        //
        public static void ClearAllInPages()
        {
            // Clears InThisPage on every page, closed static pages included.
            foreach (TabPageInfo tpi in _tabPageInfoList)
                tpi.InThisPage = false;
        }


        //
        // SortTabs()
        //
        public static void SortTabs()
        {
            // Detached pages sort first, by type name. Pages in the same control sort by their
            // index there. Pages in different controls sort by control name, compared ordinally,
            // so a page in edit1TabControl comes before one in output1TabControl.
            _tabPageInfoList.Sort((t1, t2) =>
                {
                    int compare = 0;
                    TabControl leftTabControl = t1._tabPage.Parent as TabControl;
                    TabControl rightTabControl = t2._tabPage.Parent as TabControl;

                    if (leftTabControl == null && rightTabControl != null)
                        return -1;
                    if (rightTabControl == null && leftTabControl != null)
                        return 1;
                    
                    if (leftTabControl == null && rightTabControl == null)
                    {
                        String leftType = t1.Type.ToString();
                        String rightType = t2.Type.ToString();
                        compare = String.Compare(leftType, rightType, StringComparison.Ordinal);
                    }
                    else if (leftTabControl == rightTabControl)
                    {
                        int leftIndex = leftTabControl.Controls.IndexOf(t1._tabPage);
                        int rightIndex = leftTabControl.Controls.IndexOf(t2._tabPage);

                        compare = leftIndex - rightIndex;
                    }
                    else if (leftTabControl != null && rightTabControl != null)
                    {
                        String leftType = leftTabControl.Name.ToString();
                        String rightType = rightTabControl.Name.ToString();
                        compare = String.Compare(leftType, rightType, StringComparison.Ordinal);
                    }
                    else
                    {
                        Gasket.Bug("Missing TabPage sort case ???");
                    }
                    return compare;
                });

            // make sure logic analyzer sorts to top - will appear first in settings dlg for default trace buffer
            TabPageInfo logicAnalyzerTpi = null;
            foreach (TabPageInfo tpi in _tabPageInfoList)
            {
                if (tpi.Type == TabType.LogicAnalyzer)
                {
                    logicAnalyzerTpi = tpi;
                    break;
                }
            }
            if (logicAnalyzerTpi != null)
            {
                _tabPageInfoList.Remove(logicAnalyzerTpi);
                // The first LogicAnalyzer page is then moved to index 0, whatever position the
                // sort gave it.
                _tabPageInfoList.Insert(0, logicAnalyzerTpi);
            }
        }


        
        //---  Editor Context  ---//
        #region // context bookmarks

        private static volatile int _editorContextLockout = 0;
        /// <summary>
        /// Editor position history, newest entry at index 0, at most EditContextMaxSavePoints
        /// entries.
        /// </summary>
        private static List<EditorContextSavePoint> _editorContextSavePointList = new List<EditorContextSavePoint>();
        /// <summary>
        /// A newer line in the same view. It is kept outside the list until
        /// EditorContextNavigateBack adds it.
        /// </summary>
        private static EditorContextSavePoint _editorContextDirtyPoint = null;
        private const int EditContextMaxSavePoints = 20;
        /// <summary>
        /// -1 means no navigation is under way. Otherwise it is the list entry last shown by back,
        /// forward or index navigation, and the entries below it form the forward history.
        /// </summary>
        private static int _editorContextSavePointIndex = -1;

        /// <summary>
        /// One history entry: the file name string, line and column, in the form passed to
        /// PopFileHighlightLine.
        /// </summary>
        private class EditorContextSavePoint
        {
            public string _fileName;
            public int    _fileLine;
            public int    _fileColumn;

            public EditorContextSavePoint(string fn, int line, int col)
            {
                _fileName = fn;
                _fileLine = line;
                _fileColumn = col;
            }
        }

        //
        // EditorContextLockoutSet()
        //
        public static void EditorContextLockoutSet()
        {
            // Calls nest: EditorContextUpdate ignores updates until every Set has been matched by
            // a Release.
            _editorContextLockout++;
        }

        //
        // EditorContextLockoutRelease()
        //
        public static void EditorContextLockoutRelease()
        {
            _editorContextLockout--;
        }



        //
        // EditorContextReset()
        //
        public static void EditorContextReset()
        {
            // Both buttons are disabled because the history is now empty.
            _editorContextSavePointList.Clear();

            _editorContextDirtyPoint = null;

            _editorContextSavePointIndex = -1;

            MainForm.Form.toolStripSplitBtnEditContextBack.Enabled = false;     // alltimes must be a minmum to back past history
            MainForm.Form.toolStripBtnEditContextForward.Enabled = false;
        }

        //
        // EditorContextUpdate()
        //
        public static void EditorContextUpdate(string filename, int line, int col)
        {
            if (_editorContextLockout > 0) return;         // protiens against nested calls and re-entrancy

            bool      isNewFileOrMovedWithinSession       = false;
            bool      isOnlyLineChanges                   = false;

            // The new position is compared with the entry being navigated from, or with the newest
            // entry when no navigation is under way. It becomes a new entry when the file differs
            // or that entry's line is no longer in view. A different line that is still in view
            // only becomes the dirty point.
            EditorContextSavePoint savePoint = new EditorContextSavePoint(filename, line, col);
            if (_editorContextSavePointList.Count > 0)
            {
                EditorContextSavePoint savePoint0 = _editorContextSavePointIndex > 0 ?         // if not at beginning
                                                                            _editorContextSavePointList[_editorContextSavePointIndex] :   // use rear - "dirty rear"
                                                                            _editorContextSavePointList[0];                               // use the front - it's probably dirty.

                if (IsFileAndLineInView(savePoint0._fileName, savePoint0._fileLine, false) == false  || filename != savePoint0._fileName)
                {
                    isNewFileOrMovedWithinSession = true;
                }
                else if (savePoint0._fileLine != line)
                {
                    isOnlyLineChanges = true;
                }
            }
            else
            {
                isNewFileOrMovedWithinSession = true;
            }

            // Forward history is dropped before the insert. Example: the list [C,B,A] at index 2
            // plus a jump to D removes C and B, giving [D,A] with the index back at -1.
            if (isNewFileOrMovedWithinSession)
            {
                if (_editorContextSavePointIndex > 0)
                {
                    _editorContextSavePointList.RemoveRange(0, _editorContextSavePointIndex);
                }

                _editorContextSavePointIndex = -1;

                _editorContextSavePointList.Insert(0, savePoint);            
                MainForm.Form.toolStripBtnEditContextForward.Enabled = false;

                _editorContextDirtyPoint = null;

                // Trims the oldest entries: with 21 entries, the last one is removed.
                if (_editorContextSavePointList.Count > EditContextMaxSavePoints)
                {
                    _editorContextSavePointList.RemoveRange(EditContextMaxSavePoints, _editorContextSavePointList.Count - EditContextMaxSavePoints);
                }
            }
            else if (isOnlyLineChanges)
            {
                _editorContextDirtyPoint = savePoint;
                
            }

            // Back is enabled after every update that was not locked out, even when nothing was
            // recorded.
            MainForm.Form.toolStripSplitBtnEditContextBack.Enabled = true;
        }


        //
        // EditorContextGetSavePoints()
        //
        public static void EditorContextGetSavePoints(out List<string> savePoints, out int currentIndex)
        {
            // Labels are built from PrettySmallName, ', line ' and the line number, newest first,
            // so their positions match the indexes used by EditorContextNavigateIndex.
            currentIndex = _editorContextSavePointIndex;

            savePoints = new List<string>();
            foreach (EditorContextSavePoint esp in _editorContextSavePointList)
            {
                FileName fn = new FileName(esp._fileName);

                string s = fn.PrettySmallName + ", line " + esp._fileLine.ToString();
                savePoints.Add(s);
            }
        }


        //
        // EditorContextNavigateBack()
        //
        public static void EditorContextNavigateBack()
        {
            // The lockout stops PopFileHighlightLine below from recording this jump as a new
            // history point.
            EditorContextLockoutSet();

            // must also disable if dirty saves in history :(
            bool disableBackBtn = false;

            EditorContextSavePoint savePoint = null;
            
            // When navigation is already under way, this steps one entry older. At the oldest
            // entry the index stays there and no page is popped.
            if (_editorContextSavePointIndex >= 0)
            {
                // New way - from reverse list
                if (_editorContextSavePointIndex < _editorContextSavePointList.Count - 1)
                {
                    _editorContextSavePointIndex++;
                    savePoint = _editorContextSavePointList[_editorContextSavePointIndex];
                }
                else
                {
                    _editorContextSavePointIndex = _editorContextSavePointList.Count - 1;
                    AshUtil.BeepTheDumbUser();
                }

                _editorContextDirtyPoint = null;
            }
            else
            {
                // First time (reverse)
                if (_editorContextSavePointList.Count > 0)
                {
                    // On the first step back, this starts at the newest entry. It moves to the
                    // next older entry when the newest is already shown on a selected tab.
                    savePoint = _editorContextSavePointList[0];
                    _editorContextSavePointIndex = 0;

                    if (IsFileAndLineInView(savePoint._fileName, savePoint._fileLine, true))
                    {
                        if (_editorContextSavePointList.Count > 1)
                        {
                            savePoint = _editorContextSavePointList[1];
                            _editorContextSavePointIndex = 1;
                        }
                        _editorContextDirtyPoint = null;
                    }

                    // Restore the 'dirty bookmark'
                    if (_editorContextDirtyPoint != null)
                    {
                        // A pending dirty point is stored at the front, and the index moves with
                        // it so it still names the same entry. Example: with [B,A], B not in view
                        // and dirty point D, the list becomes [D,B,A] with index 1, and B is
                        // shown.
                        _editorContextSavePointList.Insert(0, _editorContextDirtyPoint);
                        _editorContextDirtyPoint = null;
                        _editorContextSavePointIndex++;
                    }

                    // disable navigational arrows if too short to help
                    if (_editorContextSavePointList.Count == 1)
                        disableBackBtn = true;
                }
            }

            if (savePoint != null)
                PopFileHighlightLine(savePoint._fileName, savePoint._fileLine, savePoint._fileColumn, Lookup.ColorInfo);       // only column support is in gui - to left of line

            // disableBackBtn drives the forward button here. That button is enabled after going
            // back unless the history holds just one entry.
            MainForm.Form.toolStripBtnEditContextForward.Enabled = !disableBackBtn;    // if false, forwards not enabled either 

            EditorContextLockoutRelease();
        }



        //
        // EditorContextNavigateForward()
        //
        public static void EditorContextNavigateForward()
        {
            EditorContextLockoutSet();

            // disable navigational arrows if too short to help
            bool disableForward = true;

            // Moves one entry newer. Example: index 2 goes to 1 and forward stays enabled. From 1
            // to 0 the newest entry is shown and forward is disabled. At index 0 or -1 nothing
            // moves and forward is disabled.
            if (_editorContextSavePointIndex > 0)
            {
                _editorContextSavePointIndex--;

                EditorContextSavePoint savePoint = _editorContextSavePointList[_editorContextSavePointIndex];
                if (savePoint != null)
                    PopFileHighlightLine(savePoint._fileName, savePoint._fileLine, savePoint._fileColumn, Lookup.ColorInfo);       // only column support is in gui - to left of line

                if (_editorContextSavePointIndex > 0)
                    disableForward = false;
            }

            MainForm.Form.toolStripBtnEditContextForward.Enabled = !disableForward;    

            EditorContextLockoutRelease();
        }



        //
        // EditorContextNavigateIndex()
        //
        public static void EditorContextNavigateIndex(int index)
        {
            // An out-of-range index pops nothing and leaves the stored index unchanged, but the
            // forward button is still set from index.
            if (index >= 0 && index < _editorContextSavePointList.Count)
            {
                _editorContextSavePointIndex = index;

                EditorContextSavePoint savePoint = _editorContextSavePointList[_editorContextSavePointIndex];
                if (savePoint != null)
                    PopFileHighlightLine(savePoint._fileName, savePoint._fileLine, savePoint._fileColumn, Lookup.ColorInfo);       // only column support is in gui - to left of line
            }


            // Forward is enabled for any index other than 0 when the history has more than one
            // entry.
            MainForm.Form.toolStripBtnEditContextForward.Enabled = (index != 0 && _editorContextSavePointList.Count > 1 );
        }


        #endregion

    }

}

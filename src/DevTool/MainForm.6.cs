/*
 * Sets up the main window's menus each time they open, showing, hiding, enabling, relabeling and
 * filling items according to the active target type, the run or edit state, the project's external
 * builds and the tab page that was right-clicked. UniversalPopupMenuOpening and
 * HandleAppMenuOpening2 are the entry points: they send each opening to a handler for that menu or
 * window, and separator cleanup runs afterwards. The recent-file and pop-to-front drop-downs are
 * rebuilt on every opening, and each item's Tag or tooltip carries what its click handler needs.
 * Tab controls are kept in the shared _tabControls list, which name lookup, unique naming and
 * repainting all walk. A status label shows an animated image whose build frames are limited by a
 * stopwatch and reset when scrolling ends.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Management;

namespace DevTool
{
    public partial class MainForm : Form
    {

        #region Event Handlers

        // This can't be static because it references controls from MainForm

        public void UniversalPopupMenuOpening(object sender, CancelEventArgs e)
        {
            TabControl tabControl;
            TabPage tabPage;
            ContextMenuStrip popupMenu;

            // GetPopupsInfo fills all three outputs from the sender: the tab control and page
            // under the click, and the menu strip that is opening. Everything below is chosen from
            // these.
            MenuUtility.GetPopupsInfo(sender, out tabControl, out tabPage, out popupMenu);

            // Find info on right clicked tab page if applcable
            TabPageInfo info = TabPageMgr.FindTabPageInfo(tabPage);

            // List of all the menu items to group together
            ToolStripMenuItem[] occupyWorkshopMenuItems = new ToolStripMenuItem[] 
            { 
                occupyWorkshopToolStripMenuItemCIW,                
                occupyWorkshopToolStripMenuItemCFW,
                occupyWorkshopToolStripMenuItemDFP,
                occupyWorkshopToolStripMenuItemLVW,
                occupyWorkshopToolStripMenuItemSMW,
                occupyWorkshopToolStripMenuItemTBC,
                occupyWorkshopToolStripMenuItemWVW,
                occupyWorkshopToolStripMenuItemWTW,
                occupyWorkshopToolStripMenuItemMWW,
                occupyWorkshopToolStripMenuItemTRC,
                occupyWorkshopToolStripMenuItemREG,
            };

            // Enable/Disables the actual menu items
            foreach (ToolStripMenuItem workshopMenuItem in occupyWorkshopMenuItems)
            {
                // Visibility follows the global workshop switch, while Enabled needs a tab page
                // that TabPageMgr knows about. When the click was not on a registered page, info
                // is null and the items show greyed out.
                workshopMenuItem.Visible = WorkshopMgr.IsEnabled;
                workshopMenuItem.Enabled = (info != null);
                workshopMenuItem.Text = "Occupy Workshop ...";
                workshopMenuItem.ToolTipText = "Configure the workshops in which this window will be visible and hidden";
            }

            // List of all the menu items for toggling float or dock to group together
            ToolStripMenuItem[] floatOrDockMenu = new ToolStripMenuItem[]
            {
                floatOrDockToolStripMenuItemCIW,                
                floatOrDockToolStripMenuItemCFW,
                floatOrDockToolStripMenuItemDFP,
                floatOrDockToolStripMenuItemLVW,
                floatOrDockToolStripMenuItemSMW,
                floatOrDockToolStripMenuItemTBC,
                floatOrDockToolStripMenuItemWVW,
                floatOrDockToolStripMenuItemWTW,
                floatOrDockToolStripMenuItemMWW,
                floatOrDockToolStripMenuItemTRC,
                floatOrDockToolStripMenuItemREG,
            };

            // Conditional state for toggling floating window menu
            if (info != null)
            {
                // Each window type has its own copy of the float/dock item, so all are relabeled
                // together. The label offers the opposite of the page's current state, so a
                // floating page offers "Dock This Window". When info is null the labels keep the
                // text from the previous opening.
                foreach (ToolStripMenuItem floatingMenu in floatOrDockMenu)
                {                    
                    if (info.IsFloating)
                    {
                        floatingMenu.Text = "Dock This Window";
                        floatingMenu.ToolTipText = "Move this window back to into the main DevTool application";
                    }
                    else
                    {
                        floatingMenu.Text = "Float This Window";
                        floatingMenu.ToolTipText = "Float this window so that it appears as a separate application (great for dual monitors!)";
                    }
                }
            }

            // The shared items are set first so that the window-specific handler below can still
            // adjust them, and only the handler for the opening menu runs. The page's info must
            // cast to that menu's window type; otherwise Gasket.Bug is reported and the
            // window-specific items are left as they were.
            if (popupMenu == channelFrameWindowPopupMenu)
            {
                ChannelFrameWindow channelFrame = info as ChannelFrameWindow;
                if (channelFrame != null)
                    channelFrame.CfMenu_Opening(sender, e);
                else
                    Gasket.Bug("Unable to find Channel Frame window on it's menu opening");

            }
            else if (popupMenu == CircuitWinPopupMenu)
            {
                CircuitWin circuitWin = info as CircuitWin;
                if (circuitWin != null)
                    circuitWin.HandleWinElementMenu_Opening();
                else
                    Gasket.Bug("Unable to find Circuit window on it's menu opening");
            }
            else if (popupMenu == DefaultPopupMenu)
            {
                // The default menu needs no window instance, so the form handles it itself with
                // the original sender and event arguments.
                HandleDefaultMenu_Opening(sender, e);
            }
            else if (popupMenu == localVarWindowPopupMenu)
            {
                LocalVariableWindow localVarWindow = info as LocalVariableWindow;
                if (localVarWindow != null)
                    localVarWindow.LvMenu_Opening(sender, e);
                else
                    Gasket.Bug("Unable to find Local Variable window on it's menu opening");

            }
            else if (popupMenu == StateMachinePopupMenu)
            {
                StateMachineGui stateMachine = info as StateMachineGui;

                if (stateMachine != null)
                    stateMachine.StateMachinePopupMenu_Opening(sender);
                else
                    Gasket.Bug("Unable to find the State Machine window on it's menu opening");

            }
            else if (popupMenu == TabControlPopupMenu)
            {
                // This menu belongs to the tab strip itself, because RegisterTabControl assigns it
                // as every registered control's ContextMenuStrip. It therefore gets the tab
                // control rather than a page.
                TabControlPopupMenu_Opening(tabControl);
            }
            else if (popupMenu == WatchWindowPopupMenu)
            {
                WatchWindow watchWindow = info as WatchWindow;
                if (watchWindow != null)
                    watchWindow.WatchWindowPopupMenu_Opening();
                else
                    Gasket.Bug("Unable to find Watch window on it's menu opening");
            }
            else if (popupMenu == WaveformWindowPopupMenu)
            {
                WaveformWindow waveformWindow = info as WaveformWindow;
                if (waveformWindow != null)
                    waveformWindow.WaveformWindowPopupMenu_Opening(sender, e);
                else
                    Gasket.Bug("Unable to find the waveform window on it's menu opening");

            }
            else if (popupMenu == traceWindowPopupMenu)
            {
                TraceWindow traceWindow = info as TraceWindow;
                if (traceWindow != null)
                    traceWindow.TraceWindowPopupMenu_Opening(sender, e);
                else
                    Gasket.Bug("Unable to find the traceWindow window on it's menu opening");
            }

            // Post processing on the menu items either way to remove unnecessary separators
            MenuUtility.CleanupPopupMenuSeparators(TabControlPopupMenu);
        }
        #endregion

        #region App Menu Opening ...

        // This can't be static because it references controls from MainForm
        private void HandleAppMenuOpening2(object sender)
        {
            // Post-parse for the cleanliness and conditional availaibity ...
            if (sender == appMenuFile)
            {
                // Senders are compared by reference with the top-level menu fields, so every
                // top-level menu routed here needs its own branch. An unknown sender only reaches
                // Gasket.Bug and nothing is updated.
                HandleAppMenuFileOpening();
            }
            else if (sender == appMenuEdit)
            {
                HandleAppMenuEditOpening();
            }
            else if (sender == appMenuBuild)
            {
                HandleAppMenuBuildOpening();
            }
            else if (sender == appMenuStep)
            {
                HandleAppMenuStepOpening();
            }
            else if (sender == appMenuRun)
            {
                HandleAppMenuRunOpening();
            }
            else if (sender == appMenuBkpnts)
            {
                HandleAppMenuBkpntsOpening();
            }
            else if (sender == appMenuView)
            {
                HandleAppMenuViewOpening();
            }
            else if (sender == appMenuOptions)
            {
                HandleAppMenuOptionsOpening();
            }
            else if (sender == appMenuHelp)
            {
                HandleAppMenuHelpOpening();
            }
            else
            {
                Gasket.Bug("HandleAppMenuOpening, missing menu for " + sender.ToString());
            }
        }
        #endregion

        #region Handle Menu Opening ...
        //
        // Handle the opening of the individual menus ...
        //
        private void HandleAppMenuFileOpening()
        {
            // The active target's name and type drive every visibility decision below. The project
            // file name is used both in the Save label and to keep the current project out of the
            // recent list.
            string targetStr = ProjectFile.GetActiveTargetStr();
            GasketTargetType targetType = ProjectFile.GetActiveTargetType();

            FileName targetFileName = ProjectFile.GetProjectFileName();
            appMenuFileProjectSave.Text = "Project, Save  '" + targetFileName.Name + "'";

            // The Open/Create helpers are called with IsDo.No, and only their PASS/FAIL result is
            // used here: each item is shown exactly when the call returns PASS for the active
            // target.
            appMenuFileOpenExistingExecutable.Visible = (OpenExecutable(targetStr, IsDo.No) == PASSFAIL.PASS);
            appMenuFileOpenExistingStateMachine.Visible = (OpenStateMachine(targetStr, IsDo.No) == PASSFAIL.PASS);
            appMenuFileCreateNewStateMachine.Visible = (CreateStateMachine(targetStr, IsDo.No) == PASSFAIL.PASS);

            bool vectorIsSupported = LookupTargetInfo.IsVectorSupported(targetType);
            appMenuFileOpenExistingVector.Visible = vectorIsSupported;

            appMenuFileOpenExistingStartupScript.Visible = LookupTargetInfo.IsStartupScriptSupported(targetType);

            UniversalFileType cUniFileType = LookupTargetInfo.GetCFileType(targetType);
            // The Create New items for C and assembly appear only when a sample file exists for
            // the target's C or default assembly file type. Header items are always offered.
            appMenuFileCreateNewCFile.Visible = CreateSampleFile.IsSampleFileAvailable(targetType, cUniFileType);

            UniversalFileType defaultAsmUniFileType = LookupTargetInfo.GetDefaultAsmFileType(targetType);
            appMenuFileCreateNewAsmFile.Visible = CreateSampleFile.IsSampleFileAvailable(targetType, defaultAsmUniFileType);
            appMenuFileOpenExistingHeaderCode.Visible = true;
            appMenuFileCreateNewHeaderFile.Visible = true;

            // Do some updating of the recent source files console menu drop down ...
            MostRecentlyUsed mru = new MostRecentlyUsed();

            // The recent-project list is cleared and rebuilt on every opening, so items never pile
            // up. An entry is skipped when it names the project that is already open or no longer
            // exists on disk. The full path becomes the tooltip, and OpenRecentProject handles the
            // click.
            appMenuFileProjectRecent.DropDownItems.Clear();
            List<string> projectList = mru.GetMostRecentProjectList();
            foreach (string projFilePathName in projectList)
            {
                FileName projFileName = new FileName(projFilePathName);
                if (!targetFileName.IsSameName(projFileName))
                {
                    if (projFileName.IsExist)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = projFileName.PrettySmallName;
                        item.ToolTipText = projFileName.Read();
                        item.Click += new EventHandler(OpenRecentProject);
                        appMenuFileProjectRecent.DropDownItems.Add(item);
                    }
                }
            }
            // When nothing is left, for example when the only recent project is the open one, the
            // submenu is disabled rather than showing an empty drop-down.
            appMenuFileProjectRecent.Enabled = (appMenuFileProjectRecent.DropDownItems.Count > 0);

            // ***************************
            // * most recent editable files
            // ***************************
            UniversalFileType[] editableFileTypeArray = {
				UniversalFileType.SourceC,
                UniversalFileType.PrimaryScriptETpu,
                UniversalFileType.Vector,
                UniversalFileType.Text
			};

            // Each editable type goes to one MRU drop-down, chosen by the first LookupFileInfo
            // test that matches, in the order source, script, vector, generic text. The full path
            // is stored both in the tooltip and in Tag.
            foreach (UniversalFileType uniFileType in editableFileTypeArray)
            {
                ToolStripMenuItem dropDown =
                    LookupFileInfo.IsSourceOrStateMachineFile(uniFileType) ? appMenuMRUSource :
                    LookupFileInfo.IsPrimaryScriptFile(uniFileType) ? appMenuMRUScript :
                    LookupFileInfo.IsVectorFile(uniFileType) ? appMenuMRUVector :
                    LookupFileInfo.IsGenericTextFileType(uniFileType) ? appMenuMRUOther :
                    null;

                // Clearing before refilling keeps the drop-down in step with the current MRU list.
                // Missing files are dropped, and a drop-down that ends up empty is disabled.
                dropDown.DropDownItems.Clear();
                List<string> editableList = mru.GetMostRecentEditableList(uniFileType);
                foreach (string uniFileName in editableList)
                {
                    FileName fileName = new FileName(uniFileName);
                    if (fileName.IsExist)
                    {
                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = fileName.PrettySmallName;
                        item.ToolTipText = "Open file " + fileName.Read();
                        item.Tag = fileName.Read();
                        item.Click += new EventHandler(OpenRecentEditableFile);
                        dropDown.DropDownItems.Add(item);
                    }
                }
                dropDown.Enabled = (dropDown.DropDownItems.Count > 0);
            }
            // ***************************
            // ***************************
            bool enableWriteTraceFile = false;
            // Writing the trace buffer is enabled only when an active or only trace window is
            // found and its DoWriteTraceToFile call, made with IsDo.No and an empty FileName,
            // returns PASS. Otherwise the item stays disabled.
            TraceWindow traceWindow = TabPageMgr.GetActiveOrOnlyTabPageInfo(TabPageMgr.TabType.TraceWin) as TraceWindow;
            if (traceWindow != null)
            {
                FileName fileName = new FileName();
                enableWriteTraceFile = (traceWindow.DoWriteTraceToFile(fileName, IsDo.No) == PASSFAIL.PASS);
            }
            appMenuFileWriteTraceBuffer.Enabled = enableWriteTraceFile;
        }

        private void HandleAppMenuEditOpening()
        {
            // All edit items follow one flag. While code is being edited, cut, paste, undo, redo
            // and indenting are enabled and Enter Edit Mode is disabled; otherwise it is the
            // reverse.
            bool isEdittingCode = RunMgr.IsEditingCode;

            appMenuEnterEditMode.Enabled = (!isEdittingCode);

            bool cutPasteIsEnabled = isEdittingCode;

            appMenuEditCut1.Enabled = cutPasteIsEnabled;
            appMenuEditCut2.Enabled = cutPasteIsEnabled;
            appMenuEditPaste1.Enabled = cutPasteIsEnabled;
            appMenuEditPaste2.Enabled = cutPasteIsEnabled;

            appMenuEditUndo.Enabled = cutPasteIsEnabled;
            appMenuEditRedo.Enabled = cutPasteIsEnabled;

            appMenuEditBlockIndent.Enabled = isEdittingCode;
            appMenuEditBlockUnIndent.Enabled = isEdittingCode;
        }

        private void HandleAppMenuBuildOpening()
        {
            // GetTarget fills the active target's name and type through ref parameters, which is
            // why both need starting values. The name, held in dummy, is reused below for
            // file-name checks and for matching against external build executables.
            GasketTargetType gasketTargetType = GasketTargetType.GTT_INVALID;
            string dummy = "";
            Gasket.GetTarget(Gasket.GetActiveTarget(), ref dummy, ref gasketTargetType);

            // Always visible, does not depend on target
            appMenuBuildReParsePrimaryScript.Visible = true;

            // Exe, Re-Load & Re-Parse, primary script, startup script & vector
            UniversalFileType primUniFileType = LookupTargetInfo.GetPrimaryScriptFileType(gasketTargetType);
            // Each re-parse item is enabled only when the project holds a valid file name of the
            // needed type for this target. The startup script and vector items are also hidden on
            // targets that do not support them.
            bool primScriptVal = ProjectFile.IsFileNameValid(dummy, primUniFileType);
            appMenuBuildReParsePrimaryScript.Enabled = primScriptVal;

            UniversalFileType startUniFileType = LookupTargetInfo.GetStartupScriptFileType(gasketTargetType);
            appMenuBuildReParseStartupScript.Visible = LookupTargetInfo.IsStartupScriptSupported(gasketTargetType);
            bool startScriptVal = ProjectFile.IsFileNameValid(dummy, startUniFileType);
            appMenuBuildReParseStartupScript.Enabled = startScriptVal;

            appMenuBuildReParseVector.Visible = LookupTargetInfo.IsVectorSupported(gasketTargetType);
            bool vectorVal = ProjectFile.IsFileNameValid(dummy, UniversalFileType.Vector);
            // Vector re-parse needs both target support and a valid vector file. The bool &
            // evaluates both sides and yields true only when both are true.
            appMenuBuildReParseVector.Enabled = (LookupTargetInfo.IsVectorSupported(gasketTargetType) & vectorVal);

            string exeStr = "";

            // Am I in external build mode?
            List<TargetRootTreeNode> extExeNameList = ProjectFile.GetExternalBuildExeNameList();
            // External build mode means at least one external executable is listed. With more than
            // one, Reload All is shown as well.
            bool isMultiple = extExeNameList.Count > 1;
            bool isExternalBuild = (extExeNameList.Count >= 1);
            bool isMatchFound = false;
            // The loop stops at the first name that matches the active target, ignoring case. If
            // none matches, exeStr is left holding the last node's name.
            foreach (TargetRootTreeNode node in extExeNameList)
            {
                exeStr = node.GetTargetName();
                if (AshUtil.StrEqualsCaseIgnore(dummy, exeStr))
                {
                    isMatchFound = true;
                    break;
                }
            }

            appMenuBuildReloadAllTargetExes.Visible = isMultiple;
            appMenuBuildReloadOneTargetExe.Visible = isExternalBuild;
            exeStr += "'s ";

            appMenuBuildReloadOneTargetExe.Enabled = true;
            // Worked cases: list [A, B] with A active gives an enabled "Reload A's Executable".
            // List [A, B] with C active gives a disabled "Reload Executable". List [A] with C
            // active still gives an enabled "Reload A's Executable". With an empty list the item
            // is hidden.
            if (isMultiple && !isMatchFound)
            {
                appMenuBuildReloadOneTargetExe.Enabled = false;
                exeStr = "";
            }
            appMenuBuildReloadOneTargetExe.Text = "Reload " + exeStr + "Executable";
        }

        private void ReloadExecutableFilesClick(object sender, EventArgs e)
        {
            string activeExe = ProjectFile.GetActiveTargetStr();
            bool onlyReloadTheActiveExe = (sender == appMenuBuildReloadOneTargetExe);
            List<TargetRootTreeNode> targetExeNames = ProjectFile.GetExternalBuildExeNameList();

            // With a single external executable, the "one" item reloads it even when its name
            // differs from the active target. This matches the enabled label that
            // HandleAppMenuBuildOpening shows in that case.
            if (targetExeNames.Count == 1)
            {
                onlyReloadTheActiveExe = false;
            }
            foreach (TargetRootTreeNode node in targetExeNames)
            {
                string nodeTargetName = node.GetTargetName();
                // Reload All passes every node. Reload One passes only the node whose name equals
                // the active target, ignoring case.
                if (!onlyReloadTheActiveExe || AshUtil.StrEqualsCaseIgnore(activeExe, nodeTargetName))
                {
                    bool dummy = false;
                    // Nodes are reloaded one at a time with BuildType.ReloadOnly. Whenever
                    // BuildOneTarget sets the ref flag, all mixed-assembly views are reloaded, so
                    // this can happen once per node.
                    ProjectFile.BuildOneTarget(node, ProjectFile.BuildType.ReloadOnly, ProjectFile.ReportToolsDir.No, ref dummy);
                    if (dummy)
                    {
                        TabPageMgr.ReloadAllMixedAssembly();
                    }
                }
            }
        }

        private void HandleAppMenuStepOpening()
        {
            GasketTargetType targetType = ProjectFile.GetActiveTargetType();

            // The thread items are shared by eTPU and MC33816 but labeled differently: eTPU steps
            // by thread, MC33816 by state. The angle items are eTPU only. For any other target all
            // of these are hidden, and their labels keep the last values set.
            bool isETpu = (targetType == GasketTargetType.GTT_SIM_ETPU);
            bool isMc33816 = (targetType == GasketTargetType.GTT_MC33816);

            appMenuItemThreadStart.Visible = isETpu | isMc33816;
            appMenuItemThreadEnd.Visible = isETpu | isMc33816;
            appMenuSeperatorStepThread.Visible = isETpu | isMc33816;

            if (isETpu)
            {
                appMenuItemThreadStart.Text = "Thread Start";
                appMenuItemThreadEnd.Text = "Thread End";
                appMenuItemThreadStart.ToolTipText = WorkshopMgr.ToolTipStrETpuStepThreadStart;
                appMenuItemThreadEnd.ToolTipText = WorkshopMgr.ToolTipStrETpuStepThreadEnd;
            }
            else if (isMc33816)
            {
                appMenuItemThreadStart.Text = "State Start";
                appMenuItemThreadEnd.Text = "State End";
                appMenuItemThreadStart.ToolTipText = WorkshopMgr.ToolTipStrMc33816StepStateStart;
                appMenuItemThreadEnd.ToolTipText = WorkshopMgr.ToolTipStrMc33816StepStateEnd;
            }

            appMenuItemAngleTick.Visible = isETpu;
            appMenuItemAngleToothTool.Visible = isETpu;
            appMenuItemAngleTeeth.Visible = isETpu;
            appMenuSeperatorStepAngle.Visible = isETpu;
        }

        private void HandleAppMenuRunOpening()
        {
            GasketTargetType targetType = ProjectFile.GetActiveTargetType();
            // The Goto Angle items are shown only for the simulated eTPU target.
            bool visible = (targetType == GasketTargetType.GTT_SIM_ETPU);

            appMenuRunGotoAngle.Visible = visible;
            appMenuRunGotoAngleFast.Visible = visible;
        }

        private void HandleAppMenuBkpntsOpening()
        {
            GasketTargetType targetType = ProjectFile.GetActiveTargetType();
        }

        /// <summary>
        /// Appends one file entry under parentMenuItem, with the short name as text, the full path
        /// as tooltip and HandleViewSourceFileClick as click handler.
        /// </summary>
        private void AddSubMenuFileItem(ToolStripMenuItem parentMenuItem, FileName sourceFileName)
        {
            // Create the menu item
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Text = sourceFileName.PrettySmallName;
            item.ToolTipText = sourceFileName.Read();
            item.Click += new EventHandler(HandleViewSourceFileClick);

            // The image is picked by the project's file type. eTPU and CPU32 assembly share the
            // asm image, state machine types are matched through LookupFileInfo, and any type not
            // listed gets no image.
            UniversalFileType sourceUniFileType = ProjectFile.GetFileType(sourceFileName);
            if (sourceUniFileType == UniversalFileType.SourceC)
            {
                item.Image = DevTool.Properties.Resources.ProjImageSourceC;
            }
            else if (sourceUniFileType == UniversalFileType.SourceAsmETpu)
            {
                item.Image = DevTool.Properties.Resources.ProjImageSourceAsm;
            }
            else if (sourceUniFileType == UniversalFileType.SourceAsmCpu32)
            {
                item.Image = DevTool.Properties.Resources.ProjImageSourceAsm;
            }
            else if (sourceUniFileType == UniversalFileType.SourceAsm816)
            {
                item.Image = DevTool.Properties.Resources.ProjImageSourceDfi;
            }
            else if (sourceUniFileType == UniversalFileType.SourceAsmGtm)
            {
                item.Image = DevTool.Properties.Resources.ProjImageGtm;
            }
            else if (LookupFileInfo.IsStateMachineFile(sourceUniFileType))
            {
                item.Image = DevTool.Properties.Resources.ProjImageSourceState;
            }
            else if (sourceUniFileType == UniversalFileType.SourceH)
            {
                item.Image = DevTool.Properties.Resources.ProjImageSourceH;
            }
            else if (sourceUniFileType == UniversalFileType.Html)
            {
                item.Image = DevTool.Properties.Resources.ProjImageHtml;
            }

            // Ensure non-existent files are disabled
            item.Enabled = sourceFileName.IsExist;

            // Add the menu item
            parentMenuItem.DropDownItems.Add(item);
        }

        /// <summary>
        /// Updates an address-space submenu for one target. Each child's Tag holds a function code.
        /// Codes that GetMemWinInfo accepts make their item visible, named and checked when the
        /// code equals checkFunctionCode; all other codes hide their item. Items are then reordered
        /// by the sort key GetMemWinInfo returns.
        /// </summary>
        public static void ShowHideCheckAddressSpaceMenuItems(ToolStripMenuItem rootMenuItem,
            int targetIndex, int checkFunctionCode, bool isEnabled)
        {
            uint dummy1;
            uint dummy2;
            uint dummy3;
            GasketSymbolMemoryType dummy4;
            string name;
            string dummyStr = "";
            GasketTargetType targetType = GasketTargetType.GTT_INVALID;

            // If GetTarget does not pass for targetIndex, the submenu is left exactly as it was.
            if (Gasket.GetTarget(targetIndex, ref dummyStr, ref targetType) == (uint)PASSFAIL.PASS)
            {
                List<ToolStripMenuItem> sortListBySortKey = new List<ToolStripMenuItem>();
                foreach (ToolStripMenuItem item in rootMenuItem.DropDownItems)
                {
                    // A missing or non-integer Tag yields -1, and the catch also covers a null
                    // Tag. Such items are reported, keep their current state and are left out of
                    // the sort list, so they stay ahead of the items that are reordered.
                    int functionCode = -1;
                    try
                    {
                        functionCode = int.Parse(item.Tag.ToString());
                    }
                    catch
                    {
                        functionCode = -1;
                    }
                    if (functionCode < 0)
                    {
                        Gasket.Bug("A menu item used for memory window does not have number tag");
                        // leave the menu item enabled no matter what!
                        continue;
                    }

                    // Valid tags are never negative, so passing -1 as checkFunctionCode leaves
                    // every item unchecked.
                    item.Enabled = (isEnabled);

                    int sortKey;
                    PASSFAIL index = Gasket.GetMemWinInfo(targetType, functionCode, out dummy1,
                        out dummy2, out dummy3, out sortKey, out dummy4, out name);
                    // Visible items take their display name from GetMemWinInfo. Hidden items still
                    // join the sort list, so the submenu keeps one order.
                    if (index == (uint)PASSFAIL.PASS)
                    {
                        item.Visible = true;
                        item.Text = name;
                        item.ToolTipText = "Switch to view the '" + name + "' address space";
                        item.Checked = (checkFunctionCode == functionCode);
                    }
                    else
                    {
                        item.Visible = false;
                    }
                    sortListBySortKey.Add(item);
                }

                // Sort the list based on 'Sort Key'
                sortListBySortKey.Sort((t1, t2) => 
                {
                    int t1FctCode = Convert.ToInt32(t1.Tag);
                    int t2FctCode = Convert.ToInt32(t2.Tag);

                    int t1SortKey = 0;
                    int t2SortKey = 0;                    
                    Gasket.GetMemWinInfo(targetType, t1FctCode, out dummy1, out dummy2, out dummy3, out t1SortKey, out dummy4, out name);
                    Gasket.GetMemWinInfo(targetType, t2FctCode, out dummy1, out dummy2, out dummy3, out t2SortKey, out dummy4, out name);

                    return t1SortKey - t2SortKey;
                });

                // Remove all the items from the list prior to re-adding ones after sorting
                foreach (ToolStripMenuItem item in sortListBySortKey)
                {
                    // Removing and then re-adding is what reorders the submenu. Add appends at the
                    // end, after any untagged items skipped above.
                    rootMenuItem.DropDownItems.Remove(item);
                }

                // Add the sorted list back into the drop down menu item
                foreach (ToolStripMenuItem item in sortListBySortKey)
                {
                    rootMenuItem.DropDownItems.Add(item);
                }
            }
        }

        private void HandleAppMenuOptionsOpening()
        {
            // ***************************
            // * source code options
            // ***************************
            EditableFile fileInfo = TabPageMgr.GetActiveOrOnlyTopInTabControlTabPageInfo(TabPageMgr.TabType.Source) as EditableFile;
            // The mixed-assembly toggle needs an editable source page that is active or the only
            // one in its tab control.
            appMenuOptionsToggleMixedAsm.Enabled = (fileInfo != null);

            // ***************************
            // * memory window options
            // ***************************

            TabPage activeTabPage = TabPageMgr.GetActiveTabPage();

            bool anyExternalBuild = ProjectFile.IsAnyExternalBuilds();
            // Source code search is offered only when the project has at least one external build.
            appMenuOptionsSourceCodeSearch.Visible = anyExternalBuild;

            // Address space
            MemoryWindow memoryWindow = activeTabPage as MemoryWindow;
            // All memory options below are enabled only when the active tab page is a memory
            // window. Without one, the address-space submenu is still filled for the active
            // target, with nothing checked.
            bool enabled = (memoryWindow != null);

            // If memory windows aren't set up yet then use the active target for user convenience
            int checkFunctionCode = (memoryWindow == null ? -1 : memoryWindow.FunctionCode);
            int targetIndex = (memoryWindow == null ? Gasket.GetActiveTarget() : memoryWindow.TargetIndex);
            ShowHideCheckAddressSpaceMenuItems(spaceToolStripMenuItem1, targetIndex, checkFunctionCode, enabled);

            // bytesPerData
            uint bytesPerData = (memoryWindow == null ? uint.MaxValue : memoryWindow.BytesPerData);
            // Enable different bytesPerData options (enabled/disabled for generic vs. memory windows)
            appMenuItemOption8bitsPerData.Enabled = enabled;
            appMenuItemOption16bitsPerData.Enabled = enabled;
            appMenuItemOption32bitsPerData.Enabled = enabled;

            // uint.MaxValue matches none of 1, 2 or 4, so without a memory window no width is
            // checked. A window with BytesPerData 2 checks only the 16-bit item.
            appMenuItemOption8bitsPerData.Checked = (bytesPerData == 1U);
            appMenuItemOption16bitsPerData.Checked = (bytesPerData == 2U);
            appMenuItemOption32bitsPerData.Checked = (bytesPerData == 4U);

            // bytesPerAddress
            uint bytesPerAddress = (memoryWindow == null ? uint.MaxValue : memoryWindow.BytesPerAddress);
            // Enable different bytesPerAddress options (enabled/disabled for generic vs. memory windows)
            appMenuItemOptionByteAddressing.Enabled = enabled;
            appMenuItemOptionWordAddressing.Enabled = enabled;
            appMenuItemOptionQuadAddressing.Enabled = enabled;

            // Addressing follows the same rule: 1, 2 or 4 bytes per address checks byte, word or
            // quad, and any other value leaves all three unchecked.
            appMenuItemOptionByteAddressing.Checked = (bytesPerAddress == 1U);
            appMenuItemOptionWordAddressing.Checked = (bytesPerAddress == 2U);
            appMenuItemOptionQuadAddressing.Checked = (bytesPerAddress == 4U);

            // Text or binary mode?
            bool textEnabled = (memoryWindow != null && memoryWindow.IsTextOn);
            // Enable different text options (enabled/disabled for generic vs. memory windows)
            appMenuItemOptionToggleText.Enabled = enabled;
            // Text mode is checked only for a memory window whose IsTextOn is set.
            appMenuItemOptionToggleText.Checked = textEnabled;
            appMenuItemOptionOpenScrollToDialog.Enabled = enabled;

            // ***************************
            // * trace options
            // ***************************
            bool traceEnabled = (OpenTraceOptionsDialog(false) == PASSFAIL.PASS);
            // Only the PASS/FAIL result of OpenTraceOptionsDialog(false) is used, and it decides
            // whether the trace options item is enabled.
            appMenuOptionsTrace.Enabled = traceEnabled;
        }

        private void HandleAppMenuHelpOpening()
        {
            IsAnyETpu dummy01;
            IsAnyCpu32 dummy02;
            IsAnyMc33816 dummy03;
            IsAnyGtm dummy04;
            int dummy05;
            // IsAnyTargetType reports through out parameters whether the project holds eTPU,
            // CPU32, MC33816 or GTM targets. Only the eTPU, MC33816 and GTM results are read
            // below, and each help topic is shown only when its family is present.
            ProjectFile.IsAnyTargetType(out dummy01, out dummy02, out dummy03, out dummy04, out dummy05);

            appMenuHelpeTPUCompiler.Visible = (dummy01 == IsAnyETpu.Yes);
            appMenuHelpeTPULinker.Visible = (dummy01 == IsAnyETpu.Yes);
            appMenuHelpeTPUStateMachine.Visible = (dummy01 == IsAnyETpu.Yes);
            appMenuHelpMc33816StateMachine.Visible = (dummy03 == IsAnyMc33816.Yes);
            appMenuHelpHwDebugger.Visible = (dummy03 == IsAnyMc33816.Yes);
            appMenuHelpAsmGtm.Visible = (dummy04 == IsAnyGtm.Yes);
            appMenuHelpAsm816.Visible = (dummy03 == IsAnyMc33816.Yes);
            assemblerReferenceManualToolStripMenuItem.Visible = (dummy01 == IsAnyETpu.Yes);

            // Test-script help is shown only when Gasket's computer check returns true.
            appMenuHelpTestScriptsHelp.Visible = Gasket.IsTeamBelreZaComputer();


            // Separators are cleaned after all visibility changes, because hiding items can leave
            // separators next to each other or at either end.
            MenuUtility.CleanupToolStripMenuSeparators(appMenuHelp);
        }

        #endregion

        #region Hide Unsupported Menu Items
        /// <summary>
        /// Hides a fixed set of breakpoint, view, options and help items with their separators. It
        /// only sets Visible to false, so any later code that sets Visible to true on these items
        /// shows them again.
        /// </summary>
        public void HideUnsupportedMenuItems()
        {
            //* BREAKPOINTS
            List<ToolStripItem> menuItemsToHide = new List<ToolStripItem>()
            {
                //complex
                this.appMenuBkpntsEnableAllComplex,
                this.appMenuBkpntsDisableAllComplex,
                this.appMenuBkpntsDeleteAllComplex,
                this.appMenuSeparatorComplexBkpnts,

                // VIEW Menu complex breakpoint Windows
                this.appMenuView_____ComplexBkpnts,
                this.appMenuView____________Timers,
                this.appMenuView________MotorModel,
                this.appMenuView___________Threads,

                //options mem tool
                this.appMenuOptionsMemTool,
                this.appMenuOptionsTimer,
                this.appMenuOptionsTimerSeparator,
                this.appMenuOptionsMemSeparator,

                this.appMenuHelpRegisterComputer,
                this.appMenuHelpRegisterComputerSeparator,
        };

            foreach (var menuItem in menuItemsToHide)
            {
                menuItem.Visible = false;
            }
        }
        #endregion

        #region Pop the currently selected source view window to the foreground
        /// <summary>
        /// When the simulation is running, tells the user and returns FAIL, so a caller can guard
        /// an action with one check. Otherwise returns PASS.
        /// </summary>
        private PASSFAIL CheckNotRuningAndWarn()
        {
            if (RunMgr.IsSimulationRunning)
            {
                Gasket.Info("This operation is not allowed while the simulator is running");
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// The counterpart for actions that need simulation: while in editing mode it shows the
        /// message and returns FAIL.
        /// </summary>
        private PASSFAIL CheckNotEdittingAndWarn()
        {
            if (RunMgr.IsEditingCode)
            {
                Gasket.Info("This operation is only allowed when simulating."
                    + System.Environment.NewLine
                    + "The IDE is currently in 'Editting' mode so this operation is not available");
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        #endregion

        /// <summary>
        /// Rebuilds the pop-to-front drop-down on every opening from TabPageMgr's list. Only pages
        /// that have a page object and currently sit in a parent are listed. Each item carries its
        /// TabPageInfo in Tag for the click handler.
        /// </summary>
        private void PopWindowDropDownBtn_DropDownOpening(object sender, EventArgs e)
        {
            popWindowDropDownBtn.DropDownItems.Clear();

            List<ToolStripItem> toolStripItemList = new List<ToolStripItem>();
            foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList)
            {
                if (tabPageInfo._tabPage != null && tabPageInfo._tabPage.Parent != null)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem()
                    {
                        Name = tabPageInfo._tabPage.Text,
                        Text = tabPageInfo._tabPage.Text,
                        Tag = tabPageInfo,
                    };
                    // File pages, meaning editable files and HTML windows, get their full path as
                    // tooltip and an image looked up by file suffix. Other windows get an image
                    // looked up by tab type. If the lookup fails, the item has no image.
                    if (IsTypeFile(tabPageInfo))
                    {
                        FileName fileName = tabPageInfo.GetFileName();
                        item.ToolTipText = "Pop to front: " + fileName.Read();

                        // Lookup & find the image
                        Bitmap image;
                        if (LookupMenuImage.FromFileSuffix(fileName, out image) == PASSFAIL.PASS)
                        {
                            item.Image = image;
                        }
                    }
                    else
                    {
                        // Lookup & find the image
                        Bitmap image;
                        if (LookupMenuImage.FromTabType(tabPageInfo.Type, out image) == PASSFAIL.PASS)
                        {
                            item.Image = image;
                        }
                    }

                    item.Click += new EventHandler(this.ViewWindow_MenuDropdownClick);
                    toolStripItemList.Add(item);
                }
            }
            // A single separator is added, and GetTypeSort places it between the file entries and
            // the other windows.
            ToolStripSeparator toolStripSep1 = new ToolStripSeparator();
            toolStripItemList.Add(toolStripSep1);

            // Sorting!
            toolStripItemList.Sort((ToolStripItem p1, ToolStripItem p2) =>
            {
                // Items are ordered files (0), then the separator (1), then other windows (2).
                // Ties are broken by file extension, then by text. For example, "main.c", "a.h"
                // and "b.c" sort as "b.c", "main.c", "a.h", because ".c" comes before ".h" and
                // "b.c" comes before "main.c".
                int typeDiff = (GetTypeSort(p1) - GetTypeSort(p2));
                if (typeDiff == 0)
                {
                    TabPageInfo info1 = p1.Tag as TabPageInfo;
                    if (info1 != null)
                    {
                        TabPageInfo info2 = p2.Tag as TabPageInfo;
                        if (info2 != null)
                        {
                            string fileExitName1 = info1.GetFileName().Extension;
                            string fileExitName2 = info2.GetFileName().Extension;

                            typeDiff = fileExitName1.CompareTo(fileExitName2);
                        }
                    }
                    if (typeDiff == 0) typeDiff = p1.Text.CompareTo(p2.Text);
                }
                return typeDiff;
            });

            foreach (var singleToolStrip in toolStripItemList)
            {
                popWindowDropDownBtn.DropDownItems.Add(singleToolStrip);
            }
        }

        /// <summary>
        /// Gives each drop-down item its sort rank: file pages first, then the separator, then
        /// everything else.
        /// </summary>
        private int GetTypeSort(ToolStripItem item)
        {
            if (IsTypeFile(item.Tag))
            {
                return 0;
            }
            if (item is ToolStripSeparator)
            {
                return 1;
            }
            return 2;
        }


        /// <summary>
        /// A page counts as a file when it is an EditableFile or an HtmlWindow. Null, or anything
        /// that is not a TabPageInfo, is not a file.
        /// </summary>
        private bool IsTypeFile(object o)
        {
            TabPageInfo info = o as TabPageInfo;
            return ((info is EditableFile) || (info is HtmlWindow));
        }

        /// <summary>
        /// The page is found through the item's Tag, so an item without a TabPageInfo tag does
        /// nothing. Otherwise PopWindow is called on that page.
        /// </summary>
        private void ViewWindow_MenuDropdownClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // Find the Tab Page Info for this item
            if (item != null)
            {
                TabPageInfo tabPageInfo = item.Tag as TabPageInfo;

                if (tabPageInfo != null)
                {
                    // Activate the window via the correct menu process
                    tabPageInfo.PopWindow();
                }
            }
        }

        #region Tab Controls ...

        //////////////////////////////////////////////////////////////////////////////////
        #region Tab Controls ...
        /// <summary>
        /// Tab Controls ...
        /// </summary>

        private void RegisterTabControl(TabControl tabControl)
        {
            // Adds the control to _tabControls, which GetTabControl, GetUniqueTabControlName and
            // InvalidateAllTabControls all walk. The mouse-down handler makes a click on a tab
            // select it, so the shared TabControlPopupMenu acts on the tab that was clicked.
            _tabControls.Add(tabControl);
            tabControl.MouseDown += new MouseEventHandler(HandleTabControlMouseDown);

            // ApplicationL Tab controls ...
            tabControl.ContextMenuStrip = TabControlPopupMenu;

            DragAndDrop.RegisterTabControl(tabControl);
        }

        private void UnRegisterTabControl(TabControl tabControl)
        {
            // Only removes the control from _tabControls. The handler, context menu and
            // drag-and-drop registration made in RegisterTabControl are not undone here.
            _tabControls.Remove(tabControl);
        }

        public TabControl GetTabControl(string ctrl)
        {
            // These are aliases: "outputTabControl" looks up "output1TabControl" and
            // "toolsTabControl" looks up "projectTabControl", both matched ignoring case.
            if (AshUtil.StrEqualsCaseIgnore(ctrl, "outputTabControl"))
            {
                ctrl = "output1TabControl";
            }
            if (AshUtil.StrEqualsCaseIgnore(ctrl, "toolsTabControl"))
            {
                ctrl = "projectTabControl";
            }
            // The name match here is case-sensitive, so "Output1TabControl" does not find
            // "output1TabControl". "InitialTabControl" falls back to projectTabControl only when
            // no registered control has that exact name. Any other unknown name reports a bug and
            // returns null.
            foreach (TabControl tabControl in _tabControls)
            {
                if (AshUtil.StrEqualsCaseSensitive(ctrl, tabControl.Name))
                {
                    return tabControl;
                }
            }
            if (AshUtil.StrEqualsCaseIgnore(ctrl, "InitialTabControl"))
            {
                return projectTabControl;
            }
            Gasket.Bug("Invalid string passed to GetTabControl()");
            return null;
        }

        private string GetUniqueTabControlName()
        {
            string name = "";
            // Candidates User_0, User_1 and so on are checked in order against every registered
            // name, ignoring case. For example, with User_0 and User_1 taken, User_2 is returned.
            for (int ii = 0; ii < 1000000; ii++)
            {
                bool uniqueIsOk = true;
                foreach (TabControl tabControl in _tabControls)
                {
                    name = "User_" + ii.ToString();
                    if (AshUtil.StrEqualsCaseIgnore(name, tabControl.Name))
                    {
                        uniqueIsOk = false;
                    }
                }
                if (uniqueIsOk)
                {
                    return name;
                }
            }
            // Reached only after a million candidates are all taken. A bug is reported and an
            // empty name is returned.
            Gasket.Bug("Unable to generate a unique tab control name");
            return "";
        }

        private void InvalidateAllTabControls()
        {
            foreach (TabControl tabControl in _tabControls)
            {
                // Marks each registered control for repainting on the next paint cycle.
                tabControl.Invalidate();
            }
        }
        private void HandleTabControlMouseDown(object sender, MouseEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            if (tabControl != null)
            {
                // Every tab whose rectangle contains the click point is selected, so any mouse
                // button picks the tab under the cursor.
                for (int ii = 0; ii < tabControl.TabCount; ii++)
                {
                    if (tabControl.GetTabRect(ii).Contains(e.Location))
                    {
                        tabControl.SelectTab(ii);
                    }
                }
            }
        }

        #endregion

        #region Run Image stuff ...
        /// <summary>
        /// Clears the remembered stop, run and edit flags and resets the build-image stopwatch, so
        /// the next status update starts with no prior state.
        /// </summary>
        public void RestoreDefaultUpdateIde()
        {
            _wasSimulationStopped = false;
            _wasSimulationRunning = false;
            _wasEditingCode = false;
            _buildImageStopWatch.Reset();
        }

        /// <summary>
        /// Static, so it can be called without a form reference; it reaches the label through
        /// _form. While running it shows the frame of _runImages at _runImageIndex, while paused
        /// the paused image, and otherwise the editing image.
        /// </summary>
        public static void UpdateIdeStatusImage()
        {
            ToolStripLabel statusImageLabel = _form.toolStripLabel1;

            Image image;
            if (RunMgr.IsSimulationRunning)
            {
                image = _runImages[_runImageIndex];
            }
            else
            {
                if (RunMgr.IsSimulationPaused)
                {
                    image = Properties.Resources.StatusPaused;
                }
                else if (!RunMgr.IsEditingCode)
                {
                    image = Properties.Resources.StatusEdittng;
                }
                else
                {
                    image = Properties.Resources.StatusEdittng;
                }
            }
            statusImageLabel.Image = image;
        }

        public void ScrollBuildImage(bool isEndScroll)
        {
            // The user can crank the speed up to 3 -- 4, sometimes too fast to see!
            // We want to slow it down if the action is occurring too fast
            // An poor man's version of TimingLoop function couldn't be implemented
            // to pause the action, so we use a stopwatch (clock) instead.
            if (!isEndScroll)
            {
                // Frames advance at most once every 100 ms. The first call finds the stopwatch
                // stopped and shows a frame at once, and later calls within 100 ms of the last
                // frame are ignored. For example, calls at 0, 40 and 120 ms show frames only at 0
                // and 120. With no build images nothing changes.
                if (!_buildImageStopWatch.IsRunning || _buildImageStopWatch.ElapsedMilliseconds > 100)
                {
                    if (_buildImages.Count > 0)
                    {
                        toolStripLabel1.Image = _buildImages[_buildImageIndex];
                        // The index wraps to 0 after the last frame, so with three images the
                        // order is 0, 1, 2, 0.
                        _buildImageIndex++;
                        if (_buildImageIndex >= _buildImages.Count)
                        {
                            _buildImageIndex = 0;
                        }
                        // Update repaints the invalidated areas at once, so the new frame appears
                        // even while the caller keeps the UI thread busy.
                        Update();

                        _buildImageStopWatch.Reset();
                        _buildImageStopWatch.Start();
                    }
                }
            }
            else
            {
                // Ending the scroll restores the image for the current run state and stops the
                // stopwatch. The next build therefore starts from frame 0 and shows its first
                // frame immediately.
                UpdateIdeStatusImage();
                _buildImageStopWatch.Stop();
                _buildImageIndex = 0;
            }
        }

        #endregion

        #endregion
        //////////////////////////////////////////////////////////////////////////////////
    }
}

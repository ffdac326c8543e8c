/*
 * Drives the main window's interactive behaviour for the development environment. The shared tab
 * page context menu is rebuilt on every opening by asking the active editable file for its include
 * file, help token and symbol under the cursor, and then showing only the items that apply.
 * Floating and docking of pages, timer markers, window-message file opening and symbol value
 * tooltips all hand their work to TabPageMgr, ProjectFile and the Gasket layer. Both closing paths
 * run ApplicationExitHandler, which offers to save dirty files before it stops simulation and
 * background work. Splitter ratios captured when a resize begins are reapplied on each size
 * change, so the panes keep their proportions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// This function is called when the Contex Menu (i.e. Popup Menu, i.e. Right Click) is invoked over any Tab Page.
        /// </summary>
        private void HandleDefaultMenu_Opening(object sender, CancelEventArgs e)
        {
            // The cast assumes the handler is attached only to ContextMenuStrip instances; any
            // other sender throws here, outside the try block below.
            var contextMenuStrip = (ContextMenuStrip)sender;
            TabPage tabPage = null;

            // This is needed because this event is shared, and could be
            // invoked at the TabPage level or at the WinForm control level.
            //
            // If a user right clicks on a raw control (forms, textbox, map, etc) within a page
            //      the 'SourceControl' is that control and its 'Parent' is the page.
            // Or if a user right clicks directly on the tab its self. 
            //      the 'SourceControl' is the page.

            try
            {
                // When SourceControl is null the first test fails and reading its Parent throws,
                // which the catch turns into a bug report and an early return, leaving every menu
                // item as the previous opening left it.
                if (contextMenuStrip.SourceControl is TabPage)
                {
                    // Invoked directly on the tab page
                    tabPage = (TabPage)contextMenuStrip.SourceControl;
                }
                else if (contextMenuStrip.SourceControl.Parent is TabPage)
                {
                    // Invoked on something within the tab page
                    tabPage = (TabPage)contextMenuStrip.SourceControl.Parent;
                }
            } catch
            {
                // Any failure to resolve the page ends the handler before a single item's
                // visibility is changed.
                Gasket.Bug("Problem finding tab page, exception");
                return;
            }

            // The screen cursor position is converted into the page's client coordinates and kept
            // in _popupLocation, so it outlives this handler; a page that was never resolved
            // aborts before any item is configured.
            if (tabPage != null)
                _popupLocation = tabPage.PointToClient(Cursor.Position);
            else
            {
                Gasket.Bug("Problem finding tab page, still null");
                return;
            }

            // Determine if we are running an editable script.
            var editingScript = RunMgr.IsEditingCode;

            // The currently active tab page:
            TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(tabPage);

            // The currently active tab page is of these types:
            bool tabPageInfoIsOutput = tabPageInfo is OutputWindow || tabPageInfo is EditableFile;
            // An unregistered page maps to TabType.Invalid, so every tab-type comparison further
            // down, such as the Output and StateMachine tests, comes out false.
            TabPageMgr.TabType tabType = (tabPageInfo == null) ? TabPageMgr.TabType.Invalid : tabPageInfo.Type;

            // ToolBox needed toolStriptabType:
            toolBoxPopupMenuItem.Visible = tabType == TabPageMgr.TabType.StateMachine;

            // Determine if this is a file we can simulate and edit.
            var tabPageInfoIsRunSimFile = tabPageInfo is EditableFile || tabPageInfo is StateMachineGui;

            // Can we save the file?
            var saveOption = (tabPageInfo.IsWeakDirty || tabPageInfo.IsStrongDirty);

            // Determine if we have an "Open File" option
            var editableFile = tabPageInfo as EditableFile;
            // The two flags differ: includeFileHookEnabled is true for any editable file and
            // drives the edit, breakpoint, cursor and close items below, while
            // haveIncludeFileOpenOption additionally requires the include file under the cursor to
            // exist.
            bool haveIncludeFileOpenOption = false;
            bool includeFileHookEnabled = false;
            if (editableFile != null)
            {
                includeFileHookEnabled = true;
                // The resolved include file is kept in a field rather than a local, so it is still
                // available after this handler returns.
                _popupMenuOpenFileName = editableFile.GetPopupIncludeFile();
                haveIncludeFileOpenOption = _popupMenuOpenFileName.IsExist;
                if (haveIncludeFileOpenOption)
                {
                    this.openFilePopupMenuItem.Text = "Open '" + _popupMenuOpenFileName.Name + "'";
                    // The item text shows only the Name, while the tooltip carries whatever Read()
                    // returns for the same file.
                    this.openFilePopupMenuItem.ToolTipText = _popupMenuOpenFileName.Read();
                    this.addToReferenceFolderPopupMenuItem.Text = "Add '" + _popupMenuOpenFileName.Name + "' to reference folder";
                    this.addToReferenceFolderPopupMenuItem.ToolTipText = _popupMenuOpenFileName.Read();
                }
            }
            // Both items are hidden whenever the page is not an editable file or the include file
            // does not exist, so text left over from an earlier opening is never visible.
            openFilePopupMenuItem.Visible = haveIncludeFileOpenOption;
            addToReferenceFolderPopupMenuItem.Visible = haveIncludeFileOpenOption;

            // Determine if we have an "open help" and "copy example" option:
            bool haveOpenHelpOption = false;
            bool haveScriptOpenHelpOption = false;
            if (editableFile != null)
            {
                // _helpTopic first holds the raw word under the cursor; for script files it is
                // replaced below by the documentation token, so afterwards it may hold either
                // form, and _helpTopicFileType records which kind of file produced it.
                _helpTopic = editableFile.GetHelpToken();

                if (AshUtil.IsValidStr(_helpTopic))
                {
                    // Script files are checked against the script syntax, keyed by the target
                    // derived from the file name; every other file type takes the instruction
                    // branch without checking that the word really is an instruction.
                    if (LookupFileInfo.IsAnyScriptFile(editableFile.FileType))
                    {
                        // Check for a valid script command
                        string docToken = _scriptSyntax.GetCommandHelpTopic(ScriptSyntax.GetScriptTargetFromFileName(editableFile.GetFileName()), _helpTopic);
                        // A null or empty documentation token means the word is not a known script
                        // command, so a script file then offers no help item at all.
                        if (docToken != null && docToken != "")
                        {
                            // We have a script command
                            this.openHelpOnAsmPopupMenuItem.Text = "Open help on script command '" + _helpTopic + "'";
                            this.openHelpOnAsmPopupMenuItem.ToolTipText = "Get help on script command  '" + _helpTopic + "'  in the DevTool manual";
                            // The menu text above is built from the clicked word before _helpTopic
                            // is overwritten with the documentation token; swapping these steps
                            // would show the token in the menu instead of the word.
                            _helpTopic = docToken;
                            _helpTopicFileType = editableFile.FileType;
                            haveScriptOpenHelpOption = true;
                        }
                    }
                    else
                    {
                        // We will assume we have a instruction for now since we don't have a basic syntax option.
                        this.openHelpOnAsmPopupMenuItem.Text = "Open help on instruction '" + _helpTopic + "'";
                        // The two help texts differ by manual: script commands point at the tool's
                        // manual, everything else at the assembler's manual.
                        this.openHelpOnAsmPopupMenuItem.ToolTipText = "Get help on instruction  '" + _helpTopic + "'  in the assembler's manual";
                        this.copyExampleAsmPopupMenuItem.Text = "Copy instruction example for '" + _helpTopic + "'";
                        this.copyExampleAsmPopupMenuItem.ToolTipText = "Copy instruction '" + _helpTopic + "'s example into the Windows clipboard for pasting into the source code";
                        _helpTopicFileType = editableFile.FileType;
                        // Only this branch sets haveOpenHelpOption, so "copy example" appears for
                        // non-script files only, while "open help" appears for both kinds.
                        haveOpenHelpOption = true;
                    }
                }
            }
            // Open help is shown when either branch succeeded; copy example only for the
            // instruction branch.
            openHelpOnAsmPopupMenuItem.Visible = haveOpenHelpOption || haveScriptOpenHelpOption;
            copyExampleAsmPopupMenuItem.Visible = haveOpenHelpOption;

            // Determine if we have a "goto definition" or "Find references
            bool haveGotoDefinitionOption = false;
            bool haveFindReferencesOption = false;
            if (editableFile != null)
            {
                // The current token is stored in the shared field here and read again further
                // down, so both blocks work from the same word.
                _symbolToken = editableFile.GetCurrentToken();
                string tok, def;
                int line;
                // The condition short-circuits: an empty token skips the file-line lookup, and a
                // failing line lookup skips the definition search. The line returned is passed on
                // incremented, so a line value of 41 is searched for as 42.
                if (_symbolToken != "" &&
                    editableFile.GetCurrentFileLine(out tok, out line) == PASSFAIL.PASS &&
                    ProjectFile.GetCodeDefinition(tok, line + 1, _symbolToken, out def, out _symbolDefFile, out _symbolDefLine, out _symbolTargetNode, out _symbolMacroDef, out _symbolDef))
                {
                    // Both options start on together once a definition is found; a dummy
                    // definition keeps "find references" but drops "goto definition".
                    haveGotoDefinitionOption = true;
                    haveFindReferencesOption = true;

                    // A definition flagged as dummy has nowhere to navigate to, so only the goto
                    // item is suppressed.
                    if (_symbolDef != null && _symbolDef._isdummydef)
                    {
                        haveGotoDefinitionOption = false;
                    }

                    // They clicked on a symbol such as a script variable.
                    gotoDefinitionPopupMenuItem.Text = "Goto '" + _symbolToken + "' Definition";
                    findReferencesPopupMenuItem.Text = "Find All '" + _symbolToken + "' References";
                }
            }
            // Visibility is set unconditionally so a non-editable page always hides both
            // navigation items.
            gotoDefinitionPopupMenuItem.Visible = haveGotoDefinitionOption;
            findReferencesPopupMenuItem.Visible = haveFindReferencesOption;

            // Determine if we have a symbol in the context menu to add to watch or wave window
            bool haveSymbolWatchOption = false;
            // The watch and wave options start false and are only raised by a successful symbol or
            // script variable lookup below.
            bool haveSymbolWaveOption = false;
            // haveSymHint receives the isFunction output of the tooltip lookup, so a function
            // symbol ends up hiding both the watch and the waveform items.
            bool haveSymHint = false;
            if (editableFile != null)
            {
                // The token is read again from the editor; the definition block above may have
                // left the field holding the same value, but this block does not rely on it.
                _symbolToken = editableFile.GetCurrentToken();
                if (_symbolToken != "")
                {
                    string tooltip, fname;
                    // Assembler and C files are resolved through the symbol tooltip lookup,
                    // primary script files through the script variable lookup; any other file type
                    // gets neither option.
                    if (LookupFileInfo.IsMc33816AsmFile(editableFile.FileType) ||
                        LookupFileInfo.IsGtmAsmFile(editableFile.FileType) ||
                        LookupFileInfo.IsCFile(editableFile.FileType))
                    {
                        // Only the success flag matters here; the tooltip text itself is
                        // discarded.
                        if (GetSymbolValTooltipFromName(editableFile.GetFileName(), _symbolToken, out tooltip, out haveSymHint))
                        {
                            haveSymbolWatchOption = haveSymbolWaveOption = true;
                            // _symbolIsScriptVar records which lookup matched, and the waveform
                            // duplicate check below compares it with each variable's IsScript
                            // flag.
                            _symbolIsScriptVar = false;
                        }
                    }
                    else if (LookupFileInfo.IsPrimaryScriptFile(editableFile.FileType) &&
                            GetScriptVarTooltipFromName(editableFile.GetFileName(), _symbolToken, out fname))
                    {
                        // A script variable found in a primary script file enables both options
                        // and marks the symbol as a script variable.
                        haveSymbolWatchOption = haveSymbolWaveOption = true;
                        _symbolIsScriptVar = true;
                    }

                    // If we are a GTM/MCOTA target, if the defaut channel is set, then we would only want
                    // to watch/waveform for variables that either don't have a channel associated with them,
                    // or that have a channel associated with them that matches the channel that is set.
                    // because we have multiple channels of the same file simulating a different channel might have different
                    // variable values, hence we want the user to select the channel they want much be selecting one 
                    // in the Register Window.
                    int preSelectedETpuChanNum;
                    // The returned code is ignored; only the channel number written to the out
                    // parameter is used in the match below.
                    Gasket.GetActiveETpuChan(out preSelectedETpuChanNum);

                    // Variables of the active target are scanned to see whether this symbol is
                    // already on the waveform, in which case only the wave item is withdrawn and
                    // the watch item stays.
                    var variables = Gasket.GetVariables(Gasket.GetActiveTarget());
                    foreach (var variable in variables)
                    {
                        // A variable counts as a duplicate when its name and script kind match and
                        // either it has no channel (a negative number, such as -1) or
                        // IsETpuChanNumMatch accepts it against the preselected channel; for
                        // example a channel 3 variable only matches when the helper accepts
                        // channel 3.
                        if (_symbolToken == variable.Name &&
                            (variable.ETpuChanNum < 0 || AshUtil.IsETpuChanNumMatch(preSelectedETpuChanNum, variable.ETpuChanNum)) &&
                            _symbolIsScriptVar == variable.IsScript)
                        {
                            // There is no break, so later matches simply set the flag false again;
                            // the result is the same whether one or several variables match.
                            haveSymbolWaveOption = false;
                        }
                    }

                    // If we have the watch option make the menu display the symbol they clicked on 
                    if (haveSymbolWatchOption && !haveSymHint)
                    {
                        // The item names the clicked symbol so the user sees exactly what will be
                        // added.
                        this.addSymbolWatchMenuItem.Text = "Add '" + _symbolToken + "' to Watch Window";
                    }
            
                    // If we have the wave option make the menu display the symbol they clicked on 
                    if (haveSymbolWaveOption && !haveSymHint)
                    {
                        // Waveform text is only rewritten when the symbol is not already shown on
                        // the waveform and is not a function.
                        this.addSymbolWaveformMenuItem.Text = "Add '" + _symbolToken + "' to Waveform Window";
                    }
                }
            }
            // Both items repeat the !haveSymHint test, so a function symbol hides them even though
            // its lookup succeeded.
            addSymbolWatchMenuItem.Visible = haveSymbolWatchOption && !haveSymHint;
            addSymbolWaveformMenuItem.Visible = haveSymbolWaveOption && !haveSymHint;


            // Toggle MIX ASM option for MC33816x, GTMx, MCOTAx
            bool isSource = (editableFile != null) && (editableFile.EditFileType == EditableFile.EditableFileType.Source);
            // Mixed assembly toggling is offered only for editable files whose edit type is
            // Source.
            this.toggleMixedAsmToolStripMenuItem.Visible = isSource;

            // Turn off "enable timers" and turn on it up int he other case
            this.timerPopupMenuItem.Visible = false;

            // Toggle breakpoint:
            this.toggleBreakpointToolStripMenuItem.Visible = includeFileHookEnabled;

            // Save Option
            this.savePopupMenuItem.Visible = tabPageInfoIsRunSimFile;
            // Save appears for editable files and state machine pages but is enabled only when the
            // page is weakly or strongly dirty.
            this.savePopupMenuItem.Enabled = saveOption;

            // Is "gotoCursor option" applicable?
            this.gotoCursorToolStripMenuItem.Visible = includeFileHookEnabled;

            // Can we close all but this (this could be the project view)
            this.closeAllButThisPopupMenuItem.Visible = includeFileHookEnabled;
            // Close items follow the editable-file flag, so pages that are not editable files show
            // neither close item in this menu.
            this.closeAllPopupMenuItem.Visible = includeFileHookEnabled;

            // Can do normal edit features:
            this.cutPopupMenuItem.Visible = includeFileHookEnabled;
            // Copy follows the output-or-editable test, unlike cut and paste, which need an
            // editable file; the Output page therefore offers copy alone.
            this.copyPopupMenuItem.Visible = tabPageInfoIsOutput;
            this.pastePopupMenuItem.Visible = includeFileHookEnabled;

            // Can do special Output Window commands:
            bool isOutputWin = tabType == TabPageMgr.TabType.Output;
            // The error navigation and clear items are shown only for the Output tab type.
            this.firstErrorPopupMenuItem.Visible = isOutputWin;
            this.previousErrorPopupMenuItem.Visible = isOutputWin;
            this.nextErrorPopupMenuItem.Visible = isOutputWin;
            this.lastErrorPopupMenuItem.Visible = isOutputWin;
            PopupMenuItemClearOutputWindow.Visible = isOutputWin;

            // Are we going to list applicable toggles?
            PopupMenuItemToggleListBuildOptions.Visible = isOutputWin;
            PopupMenuItemToggleListBuildTime.Visible = isOutputWin;

            // The toggle texts always describe the opposite of the current project setting, so
            // each click flips it; they are refreshed on every opening even while hidden.
            bool listBuildOptions = ProjectFile.OutputWindowListBuildOptions;
            PopupMenuItemToggleListBuildOptions.Text = listBuildOptions ? "Disable Build Options Listing" : "Enable Build Options Listing";
            bool listBuildTime = ProjectFile.OutputWindowListBuildTime;
            PopupMenuItemToggleListBuildTime.Text = listBuildTime ? "Disable Build Times Listing" : "Enable Build Times Listing";

            // The occupy item depends only on whether WorkshopMgr is enabled, not on the page
            // type.
            this.occupyWorkshopToolStripMenuItemDFP.Visible = WorkshopMgr.IsEnabled;

            // Cleanup separators here
            MenuUtility.CleanupPopupMenuSeparators(this.DefaultPopupMenu);
        }

        private void WatchWindowPopupMenu_Opening(object sender, CancelEventArgs e)
        {
            // The watch window menu has no per-item logic; only its separators are tidied before
            // display.
            MenuUtility.CleanupPopupMenuSeparators(this.WatchWindowPopupMenu);
        }

        private void ProjectMenuClick(object sender, EventArgs e)
        {
            // Project menu clicks are forwarded with the clicked item as sender, leaving the
            // choice of action to the project file object.
            _projectFile.HandleMenuClick(sender);
        }

        private void ToolBoxBtnClick(object sender, EventArgs e)
        {
            // Toolbox buttons are forwarded unchanged to the toolbox window.
            ToolBoxWindow.BtnClick(sender, e);
        }

        /// <summary>
        /// Floats a docked tab page into its own window, or docks a floating tab page back into its last tab control.
        /// </summary>
        private void FloatOrDockMenuItemClick(object sender, EventArgs e)
        {
            // The page is recovered from the popup that raised the click, then looked up in the
            // registry of tab page infos.
            TabPage tabPage = MenuUtility.GetPopupsTabPage(sender);
            TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(tabPage);
            // All three must hold; otherwise the handler falls through to the bug report at the
            // end.
            if (sender is ToolStripItem && tabPage != null && tabPageInfo != null)
            {
                // IsFloating decides the direction: floating pages are docked back, docked pages
                // are floated.
                if (tabPageInfo.IsFloating)
                {
                    if (tabPage.Parent != null)
                    {
                        // A floating page sits inside a container whose parent is the floating
                        // form, so the form is found two levels up.
                        System.Windows.Forms.Form floatingForm = tabPage.Parent.Parent as System.Windows.Forms.Form;
                        if (floatingForm != null)
                        {
                            // Dock it back into the tab control it came from
                            tabPageInfo.IsFloating = false;
                            // The page is moved into its last tab control before the floating form
                            // closes; closing a modeless form disposes its child controls, so
                            // doing it the other way round would dispose the page.
                            tabPageInfo.LastTabControl.Controls.Add(tabPage);
                            floatingForm.Close();
                            // Selecting the page after it is re-added brings the docked page to
                            // the front.
                            tabPageInfo.LastTabControl.SelectedTab = tabPage;
                            // When the main window is minimized it is restored, using its saved
                            // placement to choose between maximized and normal.
                            if (Form.WindowState == FormWindowState.Minimized)
                                Form.RestoreFromMinimzied(Form);
                        }
                    }
                }
                else
                {
                    // The new floating form is given the page info and shown modelessly, so the
                    // main window stays usable.
                    FloatingForm newFloatingForm = new FloatingForm(tabPageInfo);
                    newFloatingForm.Show();
                }
                // Tooltips are refreshed after either direction, because the page has changed
                // parents.
                tabPageInfo.FixToolTips();
                return;
            }
            // Reached when the sender is not a tool strip item or the page or its info could not
            // be found.
            Gasket.Bug("Unable to find tabpage item, FloatOrDockMenuItemClick()");
        }

        private void OccupyMenuItemClick(object sender, EventArgs e)
        {
            // The page is recovered from the popup sender in the same way as for float and dock.
            TabPage tabPage = MenuUtility.GetPopupsTabPage(sender);
            if (tabPage != null)
            {
                // The info looked up for the page is passed straight to the occupy dialog.
                WorkshopMgr.OpenOccupyDialog(TabPageMgr.FindTabPageInfo(tabPage));
                return;
            }
            // Reported when the popup's page could not be found.
            Gasket.Bug("Unable to find tabpage item, OccupyMenuItemClick();");
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs ea)
        {
            // Start and end markers bracket the closing work in the shutdown log.
            MasterLog.Delta(LogType.Shutdown, "START MainForm_FormClosing();");

            // Anything but Application.Exit() means the user is closing the app.
            if (ea.CloseReason != CloseReason.ApplicationExitCall)
                CmdLine.SetUserClosing();

            // cancel is decided entirely by the exit handler.
            bool cancel;
            ApplicationExitHandler(out cancel);
            // Setting Cancel keeps the main window open when the user cancelled the save prompt.
            ea.Cancel = cancel;

            MasterLog.Delta(LogType.Shutdown, "END   MainForm_FormClosing();");
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MasterLog.Delta(LogType.Shutdown, "START MainForm_FormClosed();");
            // Nothing happens between the two log entries; the handler only records that the form
            // closed.
            MasterLog.Delta(LogType.Shutdown, "END   MainForm_FormClosed();");
        }

        /// <summary>
        /// Cleans up the app when we handle the app closeing %99.
        /// It asks if we want to save any unsaved edits
        /// It closes the electronic program
        /// It shuts down the file watcher
        /// </summary>
        private void ApplicationExitHandler(out bool cancel)
        {
            // Prepare for app shutdown.
            _isShuttingDown = true;

            // Prepare for exit.
            cancel = false;

            // No user interface will be available if we are running a script and we have specified /Exit.  We thus
            // save all the dirty files without asking the user, and then exit.
            if (!CmdLine.IsScriptExit)
                if (TabPageMgr.SaveAllDirtyFiles(QueryUser.Yes, DirtyState.Weak) == YesNoAllDialog.Result.Cancel)
                {
                    // Cancelling returns before any shutdown step, so simulation, file watching
                    // and code references keep running. With script exit set, the prompt step is
                    // skipped entirely and shutdown continues straight on.
                    cancel = true;
                    return;
                }

            // The steps run in order: project close handling first, then stopping simulation, the
            // file watcher, code references and the syntax highlighting thread; an exception skips
            // the remaining steps.
            try
            {
                // Let's do some logging the (white box) log and (back box) output window...
                ProjectFile.HandleAppClose();

                // Close down the app.
                RunMgr.StopSimulation(true);
                // The file watcher is shut down after simulation has been stopped.
                ShutdownFileWatcher();
                _projectFile.ShutdownCodeReference();

                // The shared syntax highlighting thread is stopped last of all.
                EditableFile.StopSyntaxHighlightCommonThread();
            }
            catch (Exception ee)
            {
                // Any failure is reported, but cancel stays false, so the close still goes ahead.
                Gasket.Bug(ee, 3920970922u);
            }
        }

        /// <summary>
        /// This function is called every second, it update the clock on the lower right corner of the GUI.
        /// </summary>
        private void SecondsTimerTick(object sender, EventArgs e)
        {
            // A 24-hour format is used, so a tick at 2:05:09 pm shows "14:05:09".
            this.toolStripLabelClock.Text = DateTime.Now.ToString("HH:mm:ss");
        }

        /// <summary>
        /// This is called when the user selects the 'start timer', 'stop timer', or toggle. It
        /// determines which target, which timer num and if we are starting or stoping it.
        /// </summary>
        private void HandleTimerClick(Object sender, EventArgs ea)
        {
            // The outer try reports unexpected failures, for example a null Tag, as bugs rather
            // than letting them escape the handler.
            try
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                if (menuItem != null)
                {
                    // The Tag must be space-separated with at least three fields: field 0 is
                    // ignored, field 1 is the timer number, field 2 the action. A tag of "t 2 1"
                    // gives timer 2 and action 1.
                    string encoding = menuItem.Tag.ToString();
                    Regex reg = new Regex(" ", RegexOptions.CultureInvariant);
                    String[] infos = reg.Split(encoding);
                    int timerNum, startStop;
                    try
                    {
                        // A missing field throws IndexOutOfRangeException and a non-numeric one
                        // FormatException; a double space yields an empty field, which also fails.
                        // All of these end as the info message below.
                        timerNum = Convert.ToInt32(infos[1]);
                        startStop = Convert.ToInt32(infos[2]);
                    }
                    catch
                    {
                        Gasket.Info("HandleTimerClick, invalid encoding");
                        return;
                    }

                    // get the edit tab page
                    TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
                    // The timer change is applied to the active page, which must be an editable
                    // file; any other page gets an info message.
                    EditableFile editableFile = tabPageInfo as EditableFile;
                    if (editableFile == null)
                    {
                        Gasket.Info("A source code file must be active to perform this timer operation");
                        return;
                    }

                    // Action 0 sets a timer start marker, 1 a timer stop marker for the chosen
                    // timer number; any other value is reported as unsupported.
                    if (startStop == 0)
                        editableFile.ChangeTimerLineInfo(LineInfo.Type.TimerStart, timerNum);
                    else if (startStop == 1)
                        editableFile.ChangeTimerLineInfo(LineInfo.Type.TimerStop, timerNum);
                    else
                        Gasket.Bug("Timer enabling disabling not supported()");
                }
            }
            catch (Exception ex)
            {
                // Any unexpected exception is reported with the bug code and the click is
                // otherwise ignored.
                Gasket.Bug(ex, 3301602830u);
            }
        }

        /// <summary>
        /// This function is used for inter-process communication (IPC).  When you add a file to
        /// the project in the DevTool, it send em a message that there is a new file we want to open.
        /// Can be tested doing c ->add<- f from cmd prompt.  That function call is then routed to this named
        /// message.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            // 74 = WM_COPYDATA
            if (message.Msg == 74)
            {
                // Add the new project to the program
                SafeNativeMethods.COPYDATASTRUCT copyDataStruct = new SafeNativeMethods.COPYDATASTRUCT();
                // The lParam is marshalled into the COPYDATASTRUCT layout so the sender's data can
                // be read.
                copyDataStruct = (SafeNativeMethods.COPYDATASTRUCT)message.GetLParam(copyDataStruct.GetType());

                // Only messages whose dwData carries this tag are acted on; other copy-data
                // messages are ignored here but still reach the base handler.
                if ((int)copyDataStruct.dwData == 46463)
                {
                    // lpData is taken as a file path string.
                    FileName fileName = new FileName(copyDataStruct.lpData);
                    UniversalFileType type = ProjectFile.GetFileType(fileName);
                    // Files of unknown type fall back to text, so they can still be opened in an
                    // editor.
                    if (type == UniversalFileType.Invalid)
                        type = UniversalFileType.Text;

                    // Only viewable types are popped into a tab, and the main window is then
                    // activated so the user sees it.
                    if (LookupFileInfo.IsViewableFile(type))
                    {
                        TabPageMgr.PopFile(fileName, type);
                        this.Activate();
                    }
                }
            }

            // Return the message last.
            base.WndProc(ref message);
        }

        /// <summary>
        /// Sets the upper right tooltip to the given text.
        /// </summary>
        public static void Explain(string explanation)
        {
            // explanationLabel is static, so any code can update the label without a form
            // reference.
            explanationLabel.Text = explanation;
        }

        /// <summary>
        /// Debug printing hook - currently has no effect.
        /// </summary>
        public static void ExplainDbg(string explanation)
        {
        }

        /// <summary>
        /// Debug printing hook for the text change counts - currently has no effect.
        /// </summary>
        public static void ExplainCounts()
        {
        }

        /// <summary>
        /// Get the currently loaded project's file name.  Note, this does not mean it has to be opened in the DevTool.
        /// </summary>
        public static FileName ProjectFileName
        {
            // The name comes from the current project file object, whether or not that project is
            // open in a tab.
            get { return MainForm._projectFile.GetFileName(); }
        }

        /// <summary>
        /// This is called when we really are changing project file.
        /// Pre: Set up the IsLoading flag
        /// </summary>
        public static void ChangeProject(FileName newProjFileName, bool isSaveAs, CancelAllowed cancelAllowed)
        {
            // Make sure we are allowed to do a "Save-As" or opening a new project -
            // this will have to close the current project:
            if (TabPageMgr.SaveAllDirtyFiles(cancelAllowed == CancelAllowed.No ? QueryUser.No : QueryUser.Yes, DirtyState.Weak) == YesNoAllDialog.Result.Cancel)
                return;

            // Clear the output box
            OutputWindow.Clear();

            // Can't be empty
            if (!newProjFileName.IsValidName())
            {
                // The name is checked only after dirty files were saved and the output cleared, so
                // an invalid name still leaves the output window empty.
                Gasket.Bug("ChangeProject() called with invalid project file name");
                return;
            }

            // This changes the name on the GUI's project file, and saves the new project & triggers the Gasket.
            if (isSaveAs)
            {
                // I don't think we hit this very frequently anymore.
                MainForm._projectFile.Save(newProjFileName, true);
                // The save-as path returns at once: the project is re-saved under the new name and
                // no existence check or project switch follows.
                return;
            }

            // Don't allow a non existant project file to be opened:
            if (!newProjFileName.IsExist)
            {
                // A missing project file only produces a warning; the current project stays
                // loaded.
                Gasket.Warning("Unable to open the following project" + Environment.NewLine +
                               "because it does not exist:" + Environment.NewLine + Environment.NewLine +
                               "    " + newProjFileName.Read());
                // Returning here leaves the current project in place, although its dirty files
                // have already been saved and the output window cleared.
                return;
            }

            // Change to a new project
            Form.ChangeProject(allowCmdLineOverride:false, isLoadExistingFile:true, fileName:newProjFileName, dlg:null);

            // Register window scrolls are set up only after the project switch has finished.
            TabPageMgr.DoInitialRegisterWindowScrolls();
        }

        /// <summary>
        /// Set the environment's project file dirty.  Give an option to force the edit mode.
        /// </summary>
        public static void SetProjectDirty(DirtyState dirtyState, ForceEditMode forceEditMode)
        {
            // Nothing is done before a project object exists or while a project is loading, so
            // loading never marks the project dirty.
            if (MainForm._projectFile != null && !ProjectFile.IsLoading)
            {
                // Update the code references of every target.
                foreach (string target in ProjectFile.GetTargetNameList())
                {
                    // Every target's code references are refreshed before the dirty state changes,
                    // so the rebuilt tree reflects them.
                    _projectFile.UpdateTargetCodeReferences(target);
                }

                // Set the dirty state and rebuild the tree:
                MainForm._projectFile.ChangeDirty(dirtyState);

                // Only callers passing ForceEditMode.Yes stop a running simulation; other changes
                // leave it running.
                if (forceEditMode == ForceEditMode.Yes)
                {
                    // If we are running let's stop it and re-init.
                    // Some changes in a project cannot be applied if we don't do this.
                    RunMgr.ForceEditMode();
                }
            }
        }

        /// <summary>
        /// Gets the environment's project file name FileName:  Calls _projectFile.GetEnvironmentFileName(false);.
        /// </summary>
        public static FileName EnvironmentFileName
        {
            // The environment file name is obtained from the project file object with a false
            // argument.
            get { return MainForm._projectFile.GetEnvironmentFileName(false); }
        }

        /// <summary>
        /// This code causes the project file to save as if nothing changed. The project has the same file path name.
        /// </summary>
        public static void SaveEnvironmentFile()
        {
            // Re-use the old file name
            MainForm._projectFile.Save(MainForm.ProjectFileName, false);
        }

        /// <summary>
        /// Gets called when we are about to start a simulation, it does some prep
        /// </summary>
        public static PASSFAIL PrepareToSimulate()
        {
            // First update the project stuff
            if (ProjectFile.PrepareToSimulate() != PASSFAIL.PASS)
                return PASSFAIL.FAIL;

            // Then update all the open editors
            foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList)
            {
                // After the project check passes, every open editable file is prepared; other page
                // types are skipped.
                EditableFile editableFile = tabPageInfo as EditableFile;
                if (editableFile != null)
                {
                    // Editors are prepared only after the project step succeeded; a failing
                    // project step returns before any editor is touched.
                    editableFile.PrepareToSimulate();
                }
            }

            // Move all the line info into the DLL.
            LineInfoMgr.MoveAllLineInfoToValidLines();
            // Line info is first moved onto valid lines and then reinserted, so what is sent holds
            // the adjusted positions.
            LineInfoMgr.ReInsertAllLineInfoIntoDll();

            // PASS is returned once all the steps have run; only the project step can produce
            // FAIL.
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Called when we up simulation, it removes the BKPNTs, PCs, and CurrentScript lines
        /// </summary>
        public static void PrepareToEdit()
        {
            // Disable all PC and Current Script line(s)
            LineInfoMgr.GetAndDeleteAll(LineInfo.Type.PC, -1);
            // PC and current script markers are removed before the editors switch back to editing.
            LineInfoMgr.GetAndDeleteAll(LineInfo.Type.CurrentScript, -1);

            // Then update all the open editors
            foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList)
            {
                // Only editable files receive the edit preparation call.
                EditableFile editableFile = tabPageInfo as EditableFile;
                if (editableFile != null)
                {
                    // Each editor is switched back to editing before breakpoints are removed.
                    editableFile.PrepareToEdit();
                }
            }

            // Remove bkpnts from the database at the end to avoid some unneeded dialogs.
            Gasket.DeleteAllBkpnts();
        }

        public static string GetAppPath()
        {
            // The directory of the running executable is returned, not the current working
            // directory.
            string path = new FileInfo(Application.ExecutablePath).DirectoryName;
            return path;
        }

        public static bool IsReadOnlyBuildScript(FileName fileName)
        {
            // A build script counts as read-only when it lies in the application's BuildScripts
            // folder or is the special build script.
            bool r = IsInAppBuildScriptsDir(fileName);
            bool s = fileName.IsSpecial_ZZZ_BuildScript();
            return (r || s);
        }

        public static bool IsInAppBuildScriptsDir(FileName fileName)
        {
            // A copy is made so StripToFile does not alter the caller's FileName.
            FileName f = new FileName(fileName.Read());
            f.StripToFile();
            // The stripped copy's text is appended to the application's BuildScripts path, and the
            // result is compared with the original, so only a file actually in that folder
            // matches.
            FileName g = new FileName(MainForm.GetAppPath() + "\\BuildScripts\\" + f.Read());
            return g.IsSameName(fileName);
        }

        // Stops all operations and shuts down the app.
        public static void ExitWithErrorCode(string message, string messageTitle, int code, GasketMsgFont font)
        {
            // Log an exit message in the info log
            Gasket.TitleMessage(messageTitle, message, font); 
            string fileName;
            // The exit log option is recorded before shutting down; the returned file name is not
            // used.
            Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Record_Exit_log, "", out fileName);

            // Exit the app
            if (Application.MessageLoop)
            {
                // With a message loop running, the code is stored and Application.Exit closes
                // forms through their normal events, so FormClosing runs with
                // CloseReason.ApplicationExitCall; without a loop, Environment.Exit ends the
                // process at once.
                Environment.ExitCode = code;
                Application.Exit();
            }
            else
            {
                // Without a message loop the process ends immediately with the given code.
                Environment.Exit(code);
            }
        }

        public static void ExitWithoutError()
        {
            string fileName;
            // The exit log is recorded in the same way as for an error exit.
            Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Record_Exit_log, "", out fileName);

            if (Application.MessageLoop)
            {
                // Exit code 0 is stored first so Application.Exit finishes with it once the forms
                // have closed.
                Environment.ExitCode = 0;
                Application.Exit();
            }
            else
            {
                // Without a message loop the process ends at once with code 0.
                Environment.Exit(0);
            }
        }

        public static void SetToolTipText(Control c, string text)
        {
            // The static helper goes through _form, so that instance must already exist.
            _form.toolTip1.SetToolTip(c, text);
        }

        public static void SetProjectToolTipText(string text)
        {
            // Sets the project tab's tooltip through the same instance.
            _form.projectTabPage.ToolTipText = text;
        }

        public void EmptyWatchWindow()
        {
            // Every watch entry is removed from the watch window.
            _watchWindow.RemoveAllWatches();
        }

        //-----------------------------------------------------------------------------
        // This routine is used by the Register Window 
        // String formatting popup menu:
        //-----------------------------------------------------------------------------
        private void RegisterWindowPopupMenu_Click(Object sender, EventArgs e)
        {
            // Only register windows whose page is the active tab receive the formatting click.
            TabPage activeTab = TabPageMgr.GetActiveTabPage();

            foreach (TabPageInfo tpi in TabPageMgr.GetOpenListOfType(TabPageMgr.TabType.RegisterWindow))
            {
                RegisterWindow rw = tpi as RegisterWindow;
                // Each register window's own page is compared with the active one before the click
                // is forwarded.
                if (rw._tabPage == activeTab)
                    rw.HandleMenuClick(sender, e);
            }
        }

        public void RestoreDefaultWatchWindow()
        {
            // The watch window is re-initialized to its default state.
            this._watchWindow.Initialize();
        }

        /// <summary>
        /// User has cliked on Edit->Exit.  Kill the app now.
        /// </summary>
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The exit handler is called directly because Environment.Exit ends the process
            // without raising FormClosing, so the handler runs only once.
            bool cancel;
            ApplicationExitHandler(out cancel);

            // If the user did not cancel, we are now free to close.
            if (!cancel)
                Environment.Exit(-1);
        }

        /// <summary>
        /// This is called when the user clicks on Help->Command Line.
        /// </summary>
        private void AppMenuHelpCmdLine_Click(object sender, System.EventArgs e)
        {
            // The help text is shown in a fixed-width font of 100 characters per line, so the
            // aligned columns stay lined up.
            Gasket.TitleMessage("DevTool Command Line Options", CmdLine.GetHelpString(), GasketMsgFont.GMT_FontFixedWidth100CharsPerLine);
        }

        /// <summary>
        /// This is called when the user clicks on Help->About which brings up the about dialog.
        /// </summary>
        private void AppMenuHelpAbout_Click(object sender, System.EventArgs e)
        {
            // From the Help menu the dialog is always shown and its result is not acted on.
            OpenAboutDialog(false);
        }

        /// <summary>
        /// This function is called by the above event and by DevTool Launch.  It opens the About Dialog.  
        /// If DevTool launches and does not have a valid license or password it calls this and waits for the result.  
        /// If the user does not enter a valid password or license we exit the application.
        /// </summary>
        private void OpenAboutDialog(bool isDevToolLaunch)
        {
            // Let's open the about dialog.
            var about = new About(isDevToolLaunch);
            // From the menu, runLogic is true and the dialog always shows. At launch it shows only
            // when neither Argumyne nor IsFullLicense holds, and a result other than OK then exits
            // the process with -1.
            bool runLogic = !isDevToolLaunch;
            if ( (isDevToolLaunch && !about.Argumyne && !about.IsFullLicense) || runLogic)
            {
                if (about.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    // The exit condition is checked again after the dialog closes, so a non-OK
                    // result exits only at launch.
                    if (isDevToolLaunch && !about.Argumyne && !about.IsFullLicense)
                        Environment.Exit(-1);
                }
            }
        }

        private void ProjectTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Right-clicking does not select a tree node by default, so any button click selects
            // the clicked node before a menu acts on it.
            projectTreeView.SelectedNode = e.Node;
        }

        private void CloseToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            // Closes whichever tab page is currently active.
            TabPageMgr.CloseActiveTabPage();
        }

        private static void ChangeFont()
        {
            // Every registered page is updated, floating pages included.
            foreach (TabPageInfo tpi in TabPageMgr._tabPageInfoList)
            {
                tpi.ChangeFont();
            }
        }

        public void RestoreFromMinimzied(System.Windows.Forms.Form form)
        {
            // A placement flag value of 2 means the window returns to maximized when restored.
            const int WPF_RESTORETOMAXIMIZED = 2;

            var placement = new SafeNativeMethods.WINDOWPLACEMENT();
            // length must be set to the structure size before GetWindowPlacement fills it in.
            placement.length = Marshal.SizeOf(placement);
            SafeNativeMethods.GetWindowPlacement(form.Handle, ref placement);

            // The saved flag decides whether the restored window is maximized or normal.
            if ((placement.flags & WPF_RESTORETOMAXIMIZED) == WPF_RESTORETOMAXIMIZED)
                form.WindowState = FormWindowState.Maximized;
            else
                form.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// This is used for the symbol hint. It determines if we have a valid symbol value from the name
        /// using the gasket, or we can parse it from assembly.
        /// </summary>
        public static bool GetSymbolValFromName(int targetIndex, string name, bool hex, out string val, out string type)
        {
            // read symbold val from gasket
            int channelIndex = -1;
            // val and type start empty and keep those values when the read fails.
            val = "";
            type = "";
            string err = "";
            int lineNum = 0;
            int channelNum = 0;
            // A one-element list holding -1 is passed by reference together with a channel index
            // of -1 and a line number of 0.
            var val100pregs = new List<int> { -1 };
            string symUnclickedName;
            List<string> expandedNames;
            List<int> dfpFrame;
            // Only the return code decides the result; name is passed by reference and may be
            // changed by the call, and hex selects the display type.
            if (Gasket.GetSetSymbolByName(targetIndex, ref name, out symUnclickedName, ref val, ref type, ref err, channelIndex, ref channelNum, ref lineNum,
                                          out expandedNames, out dfpFrame,
                                          ((hex) ? GasketSymbolDisplayType.GSDT_DevTool_Hex : GasketSymbolDisplayType.GSDT_DevTool_default), ref val100pregs,
                                          GasketSymbolGetSet.GSGS_READ, GasketSymbolTypeHint.GSTH_None, -1, false) == PASSFAIL.PASS)
            {
                return (true);
            }
            return (false);
        }

        public static bool GetSymbolValTooltipFromName(FileName fname, string name, out string tooltipStr, out bool isFunction)
        {
            // Outputs start empty and false, so every early return gives an empty tooltip and no
            // function flag.
            tooltipStr = "";
            isFunction = false;

            // A null or empty name fails straight away.
            if (name == null || name == "")
                return false;

            // The whole name must be an identifier: the first match is compared with the name, so
            // "count" passes, while "9abc" (match "abc") and "a.b" (match "a") fail.
            Regex reg  = new Regex("[_a-zA-Z][_0-9a-zA-Z]*", RegexOptions.CultureInvariant);
            if (reg.Match(name).Value != name)
                return false;
            // The active target is the default; a file that belongs to the project may switch to
            // its own target below.
            int targetIndex = Gasket.GetActiveTarget();
            List<ProjectTreeNode> nodes = ProjectFile.GetFileNodes(fname);
            if (nodes != null && nodes.Count > 0)
            {
                string targetName = nodes[0].GetTargetNameFromParentage();
                int targetIndex2 = -1;
                // Up to 100 targets are scanned until GetTarget fails. The active index wins when
                // it matches; otherwise the last match does. With targets A, B, B and active index
                // 1 for a file in B, the scan stops at 1; with active index 0 it ends at 2.
                for (int i=0; i < 100; i++)
                {
                    string tn = "";
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(i, ref tn, ref targetType) != PASSFAIL.PASS)
                        break;
                    if (tn == targetName)
                    {
                        targetIndex2 = i;
                        if (targetIndex2 == targetIndex)
                            break;
                    }
                }
                if (targetIndex2 != -1)
                    targetIndex = targetIndex2;
            }
            string val, type;
            // The value is read twice, in default and in hex display; type ends up from the second
            // read.
            if (GetSymbolValFromName(targetIndex, name, false, out val, out type))
            {
                string hval;
                GetSymbolValFromName(targetIndex, name, true, out hval, out type);
                // A type string containing "function" sets isFunction, which callers use to hide
                // the watch and waveform items.
                if (type.Contains("function"))
                    isFunction = true;
                // The tooltip is "VAR" or "FUNCTION", then the name, the default and hex values
                // and a TYPE line; for example "VAR 'cnt' = 10 : " followed by the hex text.
                tooltipStr = (isFunction ? "FUNCTION '" : "VAR '") + name + "' = " + val + " : " + hval +((type!=null)? Environment.NewLine+"TYPE : '"+type+"'":"");
                return true;
            }

            // The tooltip stays empty when the first read fails.
            return false;
        }

        public static bool GetScriptVarTooltipFromName(FileName fname, string name, out string tooltipStr)
        {
            // The tooltip stays empty unless the script read succeeds.
            tooltipStr = "";

            // The same whole-identifier check applies as in the symbol tooltip.
            Regex reg = new Regex("[_a-zA-Z][_0-9a-zA-Z]*", RegexOptions.CultureInvariant);
            if (reg.Match(name).Value != name)
                return false;
            // The target index is resolved exactly as in the symbol tooltip lookup: active target
            // first, then the file's own target within the first 100.
            int targetIndex = Gasket.GetActiveTarget();
            List<ProjectTreeNode> nodes = ProjectFile.GetFileNodes(fname);
            if (nodes != null && nodes.Count > 0)
            {
                string targetName = nodes[0].GetTargetNameFromParentage();
                int targetIndex2 = -1;
                for (int i = 0; i < 100; i++)
                {
                    string tn = "";
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(i, ref tn, ref targetType) != PASSFAIL.PASS)
                        break;
                    if (tn == targetName)
                    {
                        targetIndex2 = i;
                        if (targetIndex2 == targetIndex)
                            break;
                    }
                }
                if (targetIndex2 != -1)
                    targetIndex = targetIndex2;
            }

            // The file path, the one-element list holding -1 and the empty strings are passed by
            // reference to the script symbol read.
            string fileName = fname.Read();
            var allowedVals = new List<int> { -1 };
            string val = "", type = "";
            string err = "";
            int lineInfo = 0;
            // The script symbol is read in default display form; only the return code decides
            // success.
            if (Gasket.GetSetScriptSymbolByName(targetIndex, ref fileName, ref name, ref err, ref allowedVals, ref val, ref type, ref lineInfo, GasketSymbolDisplayType.GSDT_DevTool_default, GasketSymbolGetSet.GSGS_READ) == PASSFAIL.PASS)
            {
                // Enum literals get a short tooltip without a TYPE line; every other type gets the
                // TYPE line added below.
                if (type.Contains("literal"))
                    tooltipStr = "ENUM LITERAL '" + name + "' = " + val;
                else
                {
                    // U32 values also show zero-padded hex, so "255" is followed by "
                    // (0x000000FF)".
                    if (type.Contains("U32"))
                    {
                        tooltipStr = "VAR '" + name + "' = " + val;
                        uint v;
                        if (UInt32.TryParse(val, out v))
                            tooltipStr += " (0x" + v.ToString("X8")+")";
                    }
                    else if (type.Contains("S32"))
                    {
                        tooltipStr = "VAR '" + name + "' = " + val;
                        int v;
                        if (Int32.TryParse(val, out v))
                            tooltipStr += " (0x" + v.ToString("X") + ")";
                    }
                    else
                        tooltipStr = "VAR '" + name + "' = " + val;
                    // Non-literal tooltips always end with the type on a new line.
                    tooltipStr += Environment.NewLine + "TYPE : '" + type + "'";
                }
                
                return true;
            }
            return false;
        }

        private void ProjectTabControl_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a tab control opens the settings dialog of its selected page, if
            // that page is registered.
            TabControl tabControl = sender as TabControl;
            if (tabControl != null)
            {
                TabPage selectedPage = tabControl.SelectedTab;
                if (selectedPage != null)
                {
                    TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(selectedPage);
                    if (tabPageInfo != null)
                    {
                        tabPageInfo.OpenSettingsDialog();
                    }
                }
            }
        }

        private void WatchTutorialVideo_Click(object sender, EventArgs e)
        {
            // The clicked menu item picks a page name; an unknown sender yields an empty string
            // and nothing is launched.
            string url = (sender == appMenuHelpTutorialProjects) ? "projects.html" :
                         (sender == appMenuHelpTutorialWaveformWindow) ? "waveform_window.html" :
                         (sender == appMenuHelpTutorialMultipleTargetSimulation) ? "multiple_target_simulation.html" :
                         (sender == appMenuHelpTutorialStateMachineETpuCode) ? "state_machine_etpu_code.html" : "";

            if (AshUtil.IsValidStr(url))
            {
                // Starting a process with a web address opens it in the default browser.
                System.Diagnostics.Process.Start("http://services.vendor.example/video_links/" + url);
            }
        }

        private void MainForm_Deactivate(object sender, EventArgs e)
        {
            // On deactivation the first docked page that holds the focus is remembered and told it
            // has been left; floating pages are skipped.
            _lastInThisPage = null;
            foreach (TabPageInfo t in TabPageMgr._tabPageInfoList)
            {
                if (!t.IsFloating && t.InThisPage)
                {
                    _lastInThisPage = t;
                    // HandleLeave receives the page info itself as its sender.
                    _lastInThisPage.HandleLeave(_lastInThisPage, e);
                    break;
                }
            }
        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
            // On activation the remembered page is re-entered and made current again in
            // TabPageMgr.
            if (_lastInThisPage != null)
            {
                _lastInThisPage.HandleEnter(_lastInThisPage, e);
                TabPageMgr.EnterPage(_lastInThisPage);
            }
        }

        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // Nothing is reapplied until a resize has begun and saved the ratios at least once.
            if (_splitterRatiosSaved)
            {
                try
                {
                    // Each distance is the saved ratio times the current size, clamped between
                    // Panel1MinSize and size minus Panel2MinSize; a height of 600 with a ratio of
                    // 0.25 gives 150 when that lies within the limits.
                    projectBtmSplitter.SplitterDistance = AshUtil.MinMaxInt(projectBtmSplitter.Panel1MinSize,
                                                                           (int)(projectBtmSplitter.Height * _projectBtmSplitterRatio),
                                                                           projectBtmSplitter.Height - projectBtmSplitter.Panel2MinSize);
                    projectRhtSplitter.SplitterDistance = AshUtil.MinMaxInt(projectRhtSplitter.Panel1MinSize,
                                                                           (int)(projectRhtSplitter.Width * _projectRhtSplitterRatio),
                                                                           projectRhtSplitter.Width - projectRhtSplitter.Panel2MinSize);
                    editSplitter.SplitterDistance = AshUtil.MinMaxInt(editSplitter.Panel1MinSize,
                                                                           (int)(editSplitter.Width * _editSplitterRatio),
                                                                           editSplitter.Width - editSplitter.Panel2MinSize);
                    outputSplitter.SplitterDistance = AshUtil.MinMaxInt(outputSplitter.Panel1MinSize,
                                                                           (int)(outputSplitter.Width * _outputSplitterRatio),
                                                                           outputSplitter.Width - outputSplitter.Panel2MinSize);
                }
                catch { }
            }
        }

        private void MainForm_ResizeBegin(object sender, EventArgs e)
        {
            // Nothing is saved until the splitters exist.
            if (projectBtmSplitter != null)
            {
                // A splitter that is not at least 10 pixels larger than its two minimum sizes
                // together keeps the previously saved ratios.
                int mrgn = 10;
                if ((projectBtmSplitter.Height < projectBtmSplitter.Panel1MinSize + projectBtmSplitter.Panel2MinSize + mrgn) ||
                    (projectRhtSplitter.Height < projectRhtSplitter.Panel1MinSize + projectRhtSplitter.Panel2MinSize + mrgn) ||
                    (editSplitter.Height < editSplitter.Panel1MinSize + editSplitter.Panel2MinSize + mrgn) ||
                    (outputSplitter.Height < outputSplitter.Panel1MinSize + outputSplitter.Panel2MinSize + mrgn) )
                {
                    return;
                }

                // Ratios are stored as fractions of the current size, so a distance of 150 in a
                // height of 600 becomes 0.25.
                _projectBtmSplitterRatio = (float)projectBtmSplitter.SplitterDistance / (float)projectBtmSplitter.Height;
                _projectRhtSplitterRatio = (float)projectRhtSplitter.SplitterDistance / (float)projectRhtSplitter.Width;
                _editSplitterRatio = (float)editSplitter.SplitterDistance / (float)editSplitter.Width;
                _outputSplitterRatio = (float)outputSplitter.SplitterDistance / (float)outputSplitter.Width;
                // Setting this flag enables the proportional reapplication in the size change
                // handler.
                _splitterRatiosSaved = true;
            }
        }

        private void toolStripBtnEditContextForward_Click(object sender, EventArgs e)
        {
            // Moves forward through the editor context history.
            TabPageMgr.EditorContextNavigateForward();
        }

        private void toolStripSplitBtnEditContextBack_DropDownOpening(object sender, EventArgs e)
        {
            // The list is rebuilt on every opening, so it always matches the current save points.
            this.toolStripSplitBtnEditContextBack.DropDownItems.Clear();
            List<string> list;
            int currentIndex;
            TabPageMgr.EditorContextGetSavePoints(out list, out currentIndex);
            int i = 0;
            foreach (string s in list)
            {
                // Each item reads "index : save point", and the current one gets " ***" appended;
                // the click handler relies on the index coming first.
                this.toolStripSplitBtnEditContextBack.DropDownItems.Add(i.ToString() + " : " + s + ((i == currentIndex) ? " ***" : ""));
                i++;
            }
        }
        private void toolStripSplitBtnEditContextBack_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            int index;
            // The first two characters are parsed: "3 : x" gives "3 ", which parses to 3 because
            // trailing white space is allowed, and "12 : x" gives 12.
            if (int.TryParse(e.ClickedItem.ToString().Substring(0, 2), out index))
            {
                TabPageMgr.EditorContextNavigateIndex(index);
            }
        }

        private void toolStripSplitBtnEditContextBack_ButtonClick(object sender, EventArgs e)
        {
            // The main part of the split button steps one save point back.
            TabPageMgr.EditorContextNavigateBack();
        }
    }
}

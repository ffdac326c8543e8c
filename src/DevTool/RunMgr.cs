/*
 * Turns run commands from menus and toolbars into Gasket step and run requests, and keeps a
 * background thread running the targets while the state is SimulationRunning. One instance, set in
 * the constructor, holds the state that all static members read, so the constructor must run
 * before any of them. A one-slot semaphore keeps every Gasket.SetToRunning call from overlapping
 * the thread's Gasket.RunObjectsForAwhile slices. A stop request that cannot take the semaphore at
 * once is deferred to the holder's next release. After each slice the thread invokes the IDE
 * update on the form's thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
    class RunMgr
    {
        /// <summary>
        /// Set by the constructor; the static state properties dereference it, so they throw
        /// NullReferenceException if read before a RunMgr exists.
        /// </summary>
        private static RunMgr _i = null;
        public enum IdeState { EditingCode, SimulationRunning, SimulationPaused, Invalid }
        IdeState _ideState;


        /// <summary>
        /// These remember the number style chosen in the last step-count dialogs, so the next
        /// dialog opens with it.
        /// </summary>
        static GetNumber.NumStyle _asmCountNumStyle       = GetNumber.NumStyle.PreferDec;
        static GetNumber.NumStyle _angleTeethCountNumStyle = GetNumber.NumStyle.PreferDec;

        public static bool IsSimulationRunning { get { return _i._ideState == IdeState.SimulationRunning; } }
        public static bool IsSimulationPaused { get { return _i._ideState == IdeState.SimulationPaused; } }
        public static bool IsEditingCode { get { return _i._ideState == IdeState.EditingCode; } }
        public static IdeState GetIdeState { get { return _i._ideState; } }

        static MySemaphore _semaphore = new MySemaphore();
        /// <summary>
        /// HandleRunCommand sets this when it starts the thread, and the thread reassigns it to
        /// itself on each pass.
        /// </summary>
        static Thread _simThread = null;
        public static Thread SimThread { get { return _simThread; } }

        /// <summary>
        /// Wraps a one-slot Semaphore and adds deferred stop handling. A stop request runs at once
        /// if the slot frees within 1 ms; otherwise it is left in flags for the current holder to
        /// carry out in Release.
        /// </summary>
        private class MySemaphore : IDisposable
        {
            private Semaphore _semaphore = new Semaphore(1, 1);
            /// <summary>
            /// Static and OR-accumulated: once any pending request asks for edit mode, a later
            /// pause request made before the stop is carried out cannot turn it into a pause.
            /// </summary>
            static bool _isEnterEditMode;
            static bool _stopRequested;

            protected virtual void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _semaphore.Dispose();
                }
            }

            public void Dispose()
            {
                Dispose (true);
                GC.SuppressFinalize(this);
            }

            public void WaitOne()
            {
                _semaphore.WaitOne();
            }

            public void WaitAndStopSimulation(bool isEnterEditMode)
            {
                // The flags are set before trying to acquire, so if the simulation thread holds
                // the slot, its Release sees them and stops the targets itself.
                _isEnterEditMode |= isEnterEditMode;
                _stopRequested = true;

                // Waits at most 1 ms, so the calling thread is not held up behind a running
                // simulation slice.
                if (_semaphore.WaitOne(1))
                {
                    _i._ideState = (isEnterEditMode) ? IdeState.EditingCode : IdeState.SimulationPaused;

                    // Can be false here if the holder's Release handled the request between
                    // setting the flag and acquiring the slot; that Release already sent the stop,
                    // so it is not sent twice.
                    if (_stopRequested)
                    {
                        Gasket.SetToRunning(GasketStepRun.GSR_STOP, -1, null, null, null, -1, false);
                    }

                    _stopRequested = false;
                    _isEnterEditMode = false;
                    _semaphore.Release();
                }
            }

            /// <summary>
            /// Carries out a stop that arrived while the slot was held, before freeing the slot, so
            /// no other Gasket call can come between the slice and the stop. For example, if Pause
            /// and then Enter Edit mode arrive during a slice, _isEnterEditMode is true here, the
            /// state becomes EditingCode and one GSR_STOP is sent.
            /// </summary>
            public void Release()
            {
                if (_stopRequested)
                {
                    _i._ideState = (_isEnterEditMode) ? IdeState.EditingCode : IdeState.SimulationPaused;
                    Gasket.SetToRunning(GasketStepRun.GSR_STOP, -1, null, null, null, -1, false);
                    _stopRequested = false;
                    _isEnterEditMode = false;
                }

                _semaphore.Release();
            }
        }

        /// <summary>
        /// Recent step counts offered in the step-N dialogs; the constructor resets them.
        /// </summary>
        public static SettingIntList _stepAsmCount = new SettingIntList("step_asm_multiple", 10);
        public static SettingIntList _stepAngleTeethCount = new SettingIntList("step_angle_teeth_multiple", 3);

        /// <summary>
        /// Appended to each simulation thread's name so that successive threads can be told apart.
        /// </summary>
        static Int32 _threadCntDbg = 0;

        // Goto Absolute Time/Ref to reset
        static BrateRen.U96 _gotoAbsTime = new BrateRen.U96();
        /// <summary>
        /// Targets for the goto-time commands; the time dialog writes into them, and they keep
        /// their values between commands.
        /// </summary>
        static BrateRen.U96 _gotoDeltaTime = new BrateRen.U96();
        /// <summary>
        /// Whether the last goto-angle was absolute; this decides which angle setting receives the
        /// dialog values and which command is sent.
        /// </summary>
        public static SettingBool _isGotoAbsAngle = new SettingBool("is_goto_abs_angle", false);
        public static SettingAngle _gotoAbsAngle = new SettingAngle("goto_absolute_angle", 1, 2, 3);
        public static SettingAngle _gotoDeltaAngle = new SettingAngle("goto_delta_angle", 4, 5, 6);

        public static void SetGotoAbsoluteTime(BrateRen.U96 time)
        {
            _gotoAbsTime = time;
        }

        /// <summary>
        /// Converts the stored 96-bit time to engineering units on every read, so the result
        /// follows the latest write into _gotoAbsTime.
        /// </summary>
        public static BrateRen.Engineering_Units GotoAbsTime
        {
            get
            {
                BrateRen.Engineering_Units ee;
                _gotoAbsTime.GetEngineeringUnits(out ee);
                return ee;
            }
        }


        public static BrateRen.Engineering_Units GotoDeltaTime
        {
            get
            {
                BrateRen.Engineering_Units ee;
                _gotoDeltaTime.GetEngineeringUnits(out ee);
                return ee;
            }
        }

        public RunMgr()
        {
            _i = this;

            // The state is written under the same semaphore that the simulation thread and stop
            // requests hold while they change it.
            _semaphore.WaitOne();
            _ideState = IdeState.EditingCode;
            _semaphore.Release();

            // Every new RunMgr returns the step counts and goto settings to their defaults.
            _stepAsmCount.Reset();
            _stepAngleTeethCount.Reset();
            _gotoAbsTime.WriteMicroSeconds(2250); // FREQ_2MS + 1/4ms for initial angular position
            _gotoDeltaTime.WriteMicroSeconds(10);  // 10us
            _isGotoAbsAngle.Reset();
            _gotoAbsAngle.Reset();
            _gotoDeltaAngle.Reset();
        }


        /// <summary>
        /// Matches the clicked menu item or toolbar button, by reference, to a GasketStepRun
        /// command and its arguments (count, target, file, function, line). In edit mode it then
        /// builds, prepares and resets the targets before sending the command. A sender with no
        /// matching branch ends at the Gasket.Bug branch.
        /// </summary>
        public static void HandleRunCommand(Object sender)
        {
            // These defaults mean a single step with no location; only the step-N, step-script and
            // goto-cursor branches change them.
            Int32 runNCount = 1;
            string tgtName = null, fileName = null, funcName = null;
            Int32 lineIndex = -1;
            bool isRawIndexSet = false; // this is used to convert a line number to a raw buffer index

            GasketStepRun runCmd = GasketStepRun.GSR_INVALID;

            if (sender == (Object)MainForm.Form.appMenuRunGo || sender == (Object)MainForm.Form.toolStripBtnGo)
            {
                runCmd = GasketStepRun.GSR_GO;
            }
            else if (sender == (Object)MainForm.Form.appMenuRunResetAndGo || sender == (Object)MainForm.Form.toolStripBtnResetAndGo ||
                     sender == (Object)MainForm.Form.appMenuRunReset || sender == (Object)MainForm.Form.toolStripBtnReset)
            {
                OutputWindow.Clear();
                string at = (ProjectFile.IsMultiTarget()) ? "all targets " : "";
                OutputWindow.OutputLines("Reset " + at + "at " + DateTime.Now.ToString("h:mm:ss.ff"));

                // Every dirty file is saved without asking before a reset; if any save fails, the
                // reset stops here.
                if (TabPageMgr.SaveAllDirtyFiles(QueryUser.No, DirtyState.Strong) != YesNoAllDialog.Result.Ok)
                {
                    OutputWindow.OutputLines("Unable to Save Files, Reset Aborted");
                    return;
                }

                if (sender == (Object)MainForm.Form.appMenuRunResetAndGo || sender == (Object)MainForm.Form.toolStripBtnResetAndGo)
                {
                    runCmd = GasketStepRun.GSR_RESET_AND_GO;
                }
                else
                {
                    runCmd = GasketStepRun.GSR_RESET;
                }

                TabPageMgr.ResetTabs();
                AnalogDataStorageMgr.Reset(); // must be called after 'Gasket.Reset
                
                // Skipped only for Reset-and-Go from edit mode; a plain Reset always comes here,
                // and so does Reset-and-Go during a simulation.
                if (!IsEditingCode || !(sender == (Object)MainForm.Form.appMenuRunResetAndGo || sender == (Object)MainForm.Form.toolStripBtnResetAndGo))
                {
                    // In edit mode both flags are forced true, so both kinds of file are reloaded;
                    // during a simulation they follow the project's reparse settings.
                    bool isResetScript = ProjectFile.ResetReparseScript || IsEditingCode; // Make a parse huge hit the first time through
                    bool isResetVector = ProjectFile.ResetReparseVector || IsEditingCode; // Make a parse huge hit the first time through

                    if (isResetScript || isResetVector)
                    {
                        ProjectFile.ReloadScriptAndVectorFiles(isResetScript, isResetScript, isResetVector);

                        // A plain Reset in edit mode stops after reloading and never starts the
                        // simulator.
                        if (IsEditingCode &&
                            !(sender == (Object)MainForm.Form.appMenuRunResetAndGo || sender == (Object)MainForm.Form.toolStripBtnResetAndGo))
                        {
                            return;
                        }
                    }
                }
            }
            else if (sender == (Object)MainForm.Form.appMenuRunPause || sender == (Object)MainForm.Form.toolStripBtnPause)
            {
                // Pause and Enter Edit mode only request a stop and return; they never reach
                // SetToRunning below.
                StopSimulation(false);
                return;
            }
            else if (sender == (Object)MainForm.Form.appMenuEnterEditMode || sender == (Object)MainForm.Form.toolStripBtnEnterIdeEditMode)
            {
                if (IsEditingCode)
                {
                    MainForm.Explain("Cannot terminate because already in 'Edit'/'Build' mode");
                    return;
                }

                StopSimulation(true);

                MainForm.Form.UpdateIde();
                return;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepOver || sender == (Object)MainForm.Form.toolStripBtnStepOver)
            {
                runCmd = GasketStepRun.GSR_STEP_OVER;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepInto || sender == (Object)MainForm.Form.toolStripBtnStepInto)
            {
                runCmd = GasketStepRun.GSR_STEP_INTO;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepOut  || sender == (Object)MainForm.Form.toolStripBtnStepOut)
            {
                runCmd = GasketStepRun.GSR_STEP_OUT;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepScript || sender == (Object)MainForm.Form.toolStripBtnStepScript)
            {
                runCmd = GasketStepRun.GSR_STEP_SCRIPT;
                string firstScriptBuild = "", activeScriptBuild = "";
                int firstScriptCnt = 0;
                int activeTgt = Gasket.GetActiveTarget();

                // Scans target indices until Gasket.GetTarget fails, up to 100 of them. It counts
                // the targets that have a primary script file and notes whether the active target
                // is one of them.
                for (int ii = 0; ii < 100; ii++)
                {
                    string buildTargetStr = "";
                    GasketTargetType dummyGtt = GasketTargetType.GTT_INVALID;

                    if (Gasket.GetTarget(ii, ref buildTargetStr, ref dummyGtt) != PASSFAIL.PASS)
                    {
                        break;
                    }

                    if (ProjectFile.GetPrimaryScriptFileName(buildTargetStr, false).IsValidName())
                    {
                        firstScriptBuild = buildTargetStr;
                        if (ii == activeTgt)
                        {
                            activeScriptBuild = buildTargetStr;
                        }
                        firstScriptCnt++;
                    }
                }

                // The active target wins if it has a script; otherwise there must be exactly one
                // scripted target. For example, if active target 1 has no script and only target 2
                // has one, target 2 is stepped; if targets 0 and 2 both have scripts, the command
                // is refused.
                if (AshUtil.IsValidStr(activeScriptBuild))
                {
                    tgtName = activeScriptBuild;
                }
                else if (firstScriptCnt == 1)
                {
                    tgtName = firstScriptBuild;
                }
                else
                {
                    Gasket.Info("Unable to step a script command" + Environment.NewLine +
                        "because the active target does not have a script commands file");
                    return;
                }
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepAssembly)
            {
                runCmd = GasketStepRun.GSR_STEP_ASSEMBLY;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepAssemblyN)
            {
                GetNumber gn = new GetNumber("Enter Assembly Step Count", "Enter the number of assembly instructions to step",
                    _stepAsmCount.GetList(), 1, int.MaxValue, GetNumber.Signage.Signed, _asmCountNumStyle,
                    GetNumber.InitialSelectAll.No, GetNumber.Usage.StepAssemblyCount);

                // Cancelling returns before anything runs; the count can range from 1 to
                // int.MaxValue.
                if (gn.ShowTopDialog(UnMinimizeMainForm.No) != DialogResult.OK)
                {
                    return;
                }

                _asmCountNumStyle = gn.GetNumStyle();
                runNCount = gn.Get();
                runCmd = GasketStepRun.GSR_STEP_ASSEMBLY;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemStepAnything || sender == (Object)MainForm.Form.toolStripBtnStepAnything)
            {
                runCmd = GasketStepRun.GSR_STEP_ANYTHING;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemThreadStart || sender == (Object)MainForm.Form.toolStripBtnStepThreadStart)
            {
                runCmd = GasketStepRun.GSR_STEP_THREAD_START;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemThreadEnd || sender == (Object)MainForm.Form.toolStripBtnStepThreadEnd)
            {
                runCmd = GasketStepRun.GSR_STEP_THREAD_END;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemAngleTick)
            {
                runCmd = GasketStepRun.GSR_STEP_ANGLE_TICK;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemAngleToothTool)
            {
                runCmd = GasketStepRun.GSR_STEP_ANGLE_TEETH;
            }
            else if (sender == (Object)MainForm.Form.appMenuItemAngleTeeth)
            {
                GetNumber gn = new GetNumber("Enter Angle Teeth",
                    "Enter the number of Angle Teeth to step", _stepAngleTeethCount.GetList(), 1, int.MaxValue, GetNumber.Signage.Signed, _angleTeethCountNumStyle,
                    GetNumber.InitialSelectAll.No, GetNumber.Usage.StepAngleTeethCount);

                if (gn.ShowTopDialog(UnMinimizeMainForm.No) != DialogResult.OK)
                {
                    return;
                }

                _angleTeethCountNumStyle = gn.GetNumStyle();
                runNCount = gn.Get();
                runCmd = GasketStepRun.GSR_STEP_ANGLE_TEETH;
            }
            else if (sender == (Object)MainForm.Form.appMenuRunGotoCursor || sender == (Object)MainForm.Form.gotoCursorToolStripMenuItem || sender == (Object)MainForm.Form.toolStripBtnGotoCursor)
            {
                bool isDataGood = false;
                TabPageInfo tpi = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
                if (tpi != null)
                {
                    // A state-machine tab supplies the active state name as funcName and leaves
                    // lineIndex at -1; other tabs supply a file and a line.
                    if (tpi is StateMachineGui)
                    {
                        StateMachineGui sm = tpi as StateMachineGui;
                        if (sm.GetActiveStateName(out funcName) == PASSFAIL.PASS)
                        {
                            fileName = sm.GetFileName().Read();
                            tgtName = ProjectFile.GetActiveTargetStr();

                            isDataGood = true;
                        }
                    }
                    else
                    {
                        if (tpi.GetFileInfo(ref fileName, ref lineIndex, ref isRawIndexSet) == PASSFAIL.PASS)
                        {
                            // Only a script tab can change the target, by looking up which target
                            // owns the script file.
                            tgtName = ProjectFile.GetActiveTargetStr(); // if we don't get a positive hit below, use the active target
                            if (tpi.Type == TabPageMgr.TabType.Script)
                            {
                                ProjectFile.FindScriptFilesTarget(new FileName(fileName), out tgtName);
                            }

                            // lineIndex is replaced only when Gasket.FindNearestValidLine passes;
                            // a raw buffer index is passed on unchanged.
                            if (!isRawIndexSet)
                            {
                                int index = lineIndex;
                                int bpOffset = -1;

                                if (Gasket.FindNearestValidLine(fileName, (tpi.Type != TabPageMgr.TabType.Script), ref index, ref bpOffset) == PASSFAIL.PASS)
                                {
                                    lineIndex = index;
                                }
                            }

                            isDataGood = true;
                        }
                    }
                }

                // Also reached when there is no active tab page or its file info cannot be read.
                if (!isDataGood)
                {
                    Gasket.Info("Unable to 'Goto Cursor' because no source file has been selected");
                    return;
                }

                runCmd = GasketStepRun.GSR_GOTO_CURSOR;
            }
            else if (sender == (Object)MainForm.Form.appMenuRunGotoAngle)
            {
                GotoAngleDlg gad = new GotoAngleDlg(_isGotoAbsAngle.Val); // Init value, not where it SHOULD be set

                if (gad.ShowTopDialog(UnMinimizeMainForm.No) != DialogResult.OK)
                {
                    return;
                }

                _isGotoAbsAngle.Val = gad.GotoAbsAngle; // Where it SHOULD be set
                // Only the angle setting for the chosen mode is written; the other one keeps its
                // earlier value.
                SettingAngle sa = (gad.GotoAbsAngle) ? _gotoAbsAngle : _gotoDeltaAngle;
                gad.RetrieveValues(sa);
                runCmd = (_isGotoAbsAngle.Val) ? GasketStepRun.GSR_GOTO_ABS_ANGLE : GasketStepRun.GSR_GOTO_DELTA_ANGLE;
            }
            else if (sender == (Object)MainForm.Form.appMenuRunGotoAngleFast || sender == (Object)MainForm.Form.toolStripBtnGotoAngleFast)
            {
                // The fast goto reuses the last stored delta angle without showing a dialog.
                runCmd = GasketStepRun.GSR_GOTO_DELTA_ANGLE;
            }
            else if (sender == (Object)MainForm.Form.appMenuRunGotoTime)
            {
                GotoTimeDlg gtd = new GotoTimeDlg();

                if (gtd.ShowTopDialog(UnMinimizeMainForm.No) != DialogResult.OK)
                {
                    return;
                }

                // Only the time for the chosen mode is overwritten; the other stored time is kept.
                if (gtd.IsGotoAbsTime)
                {
                    gtd.RetrieveTime(_gotoAbsTime);
                }
                else
                {
                    gtd.RetrieveTime(_gotoDeltaTime);
                }


                if (gtd.IsGotoAbsTime)
                {
                    runCmd = GasketStepRun.GSR_GOTO_ABS_TIME;
                }
                else
                {
                    runCmd = GasketStepRun.GSR_GOTO_DELTA_TIME;
                }

                MainForm._stopWatch1.ResetAndStart(); // if goto happens to suck ... you can still measure how long it takes 
            }
            else if (sender == (Object)MainForm.WaveformWindowTabPage)
            {
                runCmd = GasketStepRun.GSR_GOTO_ABS_TIME; // 0.0s, the beginning of time
            }
            else if (sender == (Object)MainForm.Form.appMenuItemGotoTimeFast || sender == (Object)MainForm.Form.toolStripBtnGotoTimeFast)
            {
                GotoTimeDlg gtd = new GotoTimeDlg();
                runCmd = GasketStepRun.GSR_GOTO_DELTA_TIME;
                gtd.RetrieveTime(_gotoDeltaTime);
            }
            else
            {
                // The bug is reported while holding the semaphore, so the report cannot overlap a
                // simulation slice.
                _semaphore.WaitOne();
                Gasket.Bug("This is not yet supported");
                _semaphore.Release();
                return;
            }

            // First make targets if necessary
            if (IsEditingCode)
            {
                // Stays PASS when the build is skipped.
                PASSFAIL makeResult = PASSFAIL.PASS;

                // AutoBuild and NoBuild skip the make once and are then cleared, so later commands
                // from edit mode do build.
                if (!CmdLine.AutoBuild && !CmdLine.NoBuild)
                {
                    makeResult = ProjectFile.BuildOrMakeAll(ProjectFile.BuildType.Make, ProjectFile.IsImpliedMake.Yes);

                    if (makeResult != PASSFAIL.PASS)
                    {
                        string str = "Make failed, operation aborted!";
                        OutputWindow.OutputLines(str);
                        MainForm.Explain(str);
                        return;
                    }
                }
                else
                {
                    CmdLine.AutoBuild = false;
                    CmdLine.NoBuild = false;
                }

                if (MainForm.PrepareToSimulate() != PASSFAIL.PASS)
                {
                    // In auto-run mode a failed preparation ends the program with exit code 1.
                    if (CmdLine.AutoRun)
                    {
                        MainForm.ExitWithErrorCode("Unable to simulate project for Auto-Run", 
                                                   "Auto-Run Failed", 
                                                   1,
                                                   GasketMsgFont.GMT_FontDefault);
                    }

                    return;
                }

                // The targets are always reset before the first command from edit mode, so Go from
                // edit mode runs from reset.
                _semaphore.WaitOne();
                PASSFAIL result = Gasket.SetToRunning(GasketStepRun.GSR_RESET, runNCount, tgtName, fileName, funcName, lineIndex, isRawIndexSet);
                _semaphore.Release();

                if (result != PASSFAIL.PASS)
                {
                    Gasket.Error("Unable to reset the targets prior to simulating!");
                    return;
                }

                if (makeResult == PASSFAIL.PASS && sender == (Object)MainForm.WaveformWindowTabPage)
                {
                    TabPageInfo di = TabPageMgr.FindTabPageInfo(MainForm.WaveformWindowTabPage);

                    if (di != null)
                    {
                        di.PopWindow();
                    }
                }
            }

            // The command is sent under the semaphore, so it never overlaps a RunObjectsForAwhile
            // slice on the simulation thread.
            _semaphore.WaitOne();
            PASSFAIL res = Gasket.SetToRunning(runCmd, runNCount, tgtName, fileName, funcName, lineIndex, isRawIndexSet);
            _semaphore.Release();

            // On failure the state and the thread are left as they were.
            if (res == PASSFAIL.PASS)
            {
                // Set the simulation state
                if (_i._ideState != RunMgr.IdeState.SimulationRunning)
                {
                    // A new thread is created only on the change into SimulationRunning; if the
                    // state is already running, the existing thread carries out the new command.
                    _i._ideState = IdeState.SimulationRunning;
                    MainForm.Form.UpdateIde();

                    // Kick off a simulation thread to really run the simulation
                    _simThread = AshUtil.CreateNewThread(TargetThread, "Run Target Thread " + _threadCntDbg);
                    _threadCntDbg++;
                }
            }
        }

        /// <summary>
        /// PASS means edit mode is already active or the user agreed to enter it; FAIL means the
        /// user declined.
        /// </summary>
        public static PASSFAIL QueryUserTerminateSimulation(string desiredActionStr)
        {
            if (IsEditingCode)
            {
                // Rare situation where a command is coming from a background thread
                // Do not bother user, command will go through
                return PASSFAIL.PASS;
            }

            string title = "Terminate the Simulation?";

            if (MessageBox.Show($"You are currently simulating." + Environment.NewLine + Environment.NewLine +
                                $"In order to  '{desiredActionStr}'  you must be in 'Edit' mode."                              + Environment.NewLine + Environment.NewLine +
                                $"Stop the simulation and enter 'Edit' mode?", title, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                // Takes the same path as the Enter Edit mode menu item, which stops the simulation
                // with isEnterEditMode true and then updates the IDE.
                HandleRunCommand(MainForm.Form.appMenuEnterEditMode);
                return PASSFAIL.PASS;
            }
            else
            {
                return PASSFAIL.FAIL;
            }
        }

        /// <summary>
        /// Blocks a second message box while one is open, because MessageBox.Show runs a modal
        /// message loop that can deliver another call here.
        /// </summary>
        static bool _SimTermActive = false;

        public static void ProjectDependencyTerminateSimulation(string depName, string action)
        {
            if (_SimTermActive)
            {
                return;
            }

            // Nothing is shown when no simulation is active.
            if (IsEditingCode)
            {
                return;
            }

            _SimTermActive = true;

            string t = "Terminate Simulation";
            MessageBox.Show("Project dependency '" + depName + "' has been " + action +
                            "; simulation will be stopped and DevTool will return to 'Edit' mode.", t, MessageBoxButtons.OK);

            _SimTermActive = false;
            // Brings the main form back to the front once the message box closes.
            MainForm.Form.Activate();
        }

        /// <summary>
        /// Leaves the simulation for edit mode without asking the user. The IDE update goes through
        /// Invoke, so the method can be called off the form's thread.
        /// </summary>
        public static PASSFAIL ForceEditMode()
        {
            PASSFAIL pf = PASSFAIL.FAIL;

            if (IsEditingCode)
            {
                pf = PASSFAIL.PASS;
            }
            else if (IsSimulationPaused || IsSimulationRunning)
            {
                // If the simulation thread holds the semaphore, this only records the request. The
                // state changes when the thread releases the semaphore, so right after this call
                // the state can still read as running.
                StopSimulation(true);

                try
                {
                    // Invoke blocks until the update has run on the form's thread; any exception
                    // from it is reported, not rethrown.
                    MainForm.Form.Invoke(MainForm.Form._updateIdeDelegate);
                }
                catch (Exception e)
                {
                    Gasket.Bug(e, 9826405u);
                }

                pf = PASSFAIL.PASS;
            }
            else
            {
                Gasket.Bug("Simulation is in an unknown state (???)");
            }

            return pf;
        }

        /// <summary>
        /// Returns without waiting for the stop; if the semaphore stays busy for more than 1 ms,
        /// the holder carries out the stop in its next Release.
        /// </summary>
        public static void StopSimulation(bool isEnterEditMode)
        {
            _semaphore.WaitAndStopSimulation(isEnterEditMode);
        }


        // **CRITICAL HIT CODE** do not puts stuff here that is not well designed /tested
        static void TargetThread()
        {
            bool dummy;
            // Waits in 10 ms steps until the main form exists and has a window handle, because the
            // Invoke below needs that handle.
            do
            {
                dummy = true;
                // Problem this can happen when switching UI Objects ... 
                if (MainForm.Form == null || !MainForm.Form.IsHandleCreated)
                {
                    dummy = false;
                    Thread.Sleep(10);
                }
            } while (!dummy);

            bool isRunning = true;

            while (isRunning)
            {
                // Each pass holds the semaphore for one RunObjectsForAwhile slice, so commands and
                // stop requests from the UI thread fall between slices.
                _semaphore.WaitOne();
                _simThread = Thread.CurrentThread;

                // Where we actually run target code
                if (Gasket.RunObjectsForAwhile() != PASSFAIL.PASS)
                {
                    // A failed slice ends the thread. The state drops from running to paused, but
                    // a paused or editing state already set by a stop is kept.
                    if (_i._ideState == IdeState.SimulationRunning)
                    {
                        _i._ideState = IdeState.SimulationPaused;
                    }

                    isRunning = false;
                }

                // Release also carries out any stop requested during the slice, before any other
                // waiter gets the semaphore.
                _semaphore.Release();

                try
                {
                    // The call is synchronous, so the thread waits for the IDE update before the
                    // next slice; a failure is reported but does not end the loop.
                    MainForm.Form.Invoke(MainForm.Form._updateIdeDelegate);
                }
                catch (Exception e)
                {
                    Gasket.Bug(e, 946864545u);
                }

                // Sleep so other threads may see updated data before we start munging on it again
                Thread.Sleep(0);
            }
        }
    }
}

/*
 * Refreshes the main window after each change of the simulation run state. It compares the paused,
 * running and editing flags with the values kept from the previous call, then refreshes every tab
 * page and the status bar. On a halt it walks the targets from index 0 until Gasket.GetTarget
 * fails (at most 100) to place PC and current-script markers and pop the relevant files.
 * ActivateHaltedTarget runs first when running ends, so later active-target lookups see the halted
 * target, and it can also end the application when a script reports its exit result.
 * GetHitScriptFileAndLine supplies a script location for a target that has none of its own, and
 * the accessors expose the form's shared windows, fonts and thread check.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
	/// <summary>
	/// The main DevTool Window form.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Called on run-state changes and repeatedly while running. Every decision depends on
        /// _wasSimulationStopped, _wasSimulationRunning and _wasEditingCode from the prior call.
        /// Those fields are written only at the end of the try block, so an exception partway
        /// through leaves them unchanged and the next call sees the same transition again.
        /// </summary>
        public void UpdateIde()
        {
            // The START and END log entries bracket the whole update; the END entry is still
            // written after an exception has been caught below.
            MasterLog.Delta(LogType.UpdateIde, "START UpdateIde");

            try
            {
                // Find out the sim run state, and whether it changed.
                bool isSimulationStopped = RunMgr.IsSimulationPaused;
                bool isSimulationRunning = RunMgr.IsSimulationRunning;
                bool isEditingCode = RunMgr.IsEditingCode;
                // Any one of the three flags differing from the previous call counts as a mode
                // change; going from running to paused flips two flags, but one alone is enough.
                bool didModeChange = isSimulationStopped != this._wasSimulationStopped ||
                                     isSimulationRunning != this._wasSimulationRunning ||
                                     isEditingCode != this._wasEditingCode;

                // When the targets stop running, make the halted target the active one.
                if (this._wasSimulationRunning == true && isSimulationRunning == false)
                {
                    // This runs before Gasket.GetActiveTarget on the next line, so the index read
                    // there already reflects a target that ActivateHaltedTarget made active on
                    // this halt.
                    ActivateHaltedTarget(); 
                }

                int activeTarget = Gasket.GetActiveTarget();
                // ToArray iterates a snapshot, so a tab page that adds to or removes from
                // _tabPageInfoList while handling the call cannot break this loop's enumeration.
                foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList.ToArray())
                {
                    tabPageInfo.ActiveTargetMaybeChanged(activeTarget);
                }

                
				// Going from not running to running gives Starting, and going from running
				// to not running gives Stopping. Every other call, including steady running and
				// switches between paused and editing, gives Other.
				TabPageInfo.RefreshType refreshType = ((isSimulationRunning == true && this._wasSimulationRunning == false) ? TabPageInfo.RefreshType.Starting :
                                                      ((isSimulationRunning == false && this._wasSimulationRunning == true) ? TabPageInfo.RefreshType.Stopping :
                                                                                                                              TabPageInfo.RefreshType.Other));
                foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList.ToArray())
                {
                    tabPageInfo.Refresh(refreshType);
                }

                bool rangeCheck;

                // Update the status bar thread number.
                string strThreadNum = "";
                // Each status-bar read follows the same pattern: on anything but PASS the label
                // shows "---", so a value from an earlier call is never left on screen.
                if ((int)WinElementMgr.GetSettingStr(SETTING_ACCESS_DATA_TYPE.REG_ACTIVE_THREAD, 0, ref strThreadNum, out rangeCheck) != (int)PASSFAIL.PASS)
                {
                    strThreadNum = "---";
                }
                this.toolStripLabelThread.Text = strThreadNum;

                // Update the status bar simulation ticks.
                string strTicksRtg = "";
                if ((int)WinElementMgr.GetSettingStr(SETTING_ACCESS_DATA_TYPE.REG_ANGLE_OR_CLOCK_TICKS, 0, ref strTicksRtg, out rangeCheck) != (int)PASSFAIL.PASS)
                {
                    strTicksRtg = "---";
                }
                this.toolStripLabelTicks.Text = strTicksRtg;

                // Update the status bar simulation steps.
                uint stepsSinceResetRtg = uint.MaxValue;
                string strStepsSinceReset = "---";
                // The label keeps "---" unless the read passes, so the uint.MaxValue starting
                // value is never displayed; a read of 1500 shows "Steps: 1500".
                if ((int)WinElementMgr.GetSettingU32(SETTING_ACCESS_DATA_TYPE.REG_STEPS_SINCE_RESET, 0, ref stepsSinceResetRtg, out rangeCheck) == (int)PASSFAIL.PASS)
                {
                    strStepsSinceReset = string.Format("{0}", stepsSinceResetRtg);
                }
                this.toolStripLabelSteps.Text = "Steps: " + strStepsSinceReset;

                // Update the status bar failures.
                uint scriptFailuresRtg = uint.MaxValue; uint behaviorFailuresRtg = uint.MaxValue;
                string strScriptPlusBehaviorFailures = "---";
                
                // Both counts must read PASS, or the label shows "---" for the pair. The &&
                // short-circuits, so the behavior count isn't read when the script read fails.
                // With 2 script and 0 behavior failures the label reads "S/B Failures 2, 0".
                if((int)WinElementMgr.GetSettingU32(SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_SCRIPT_FAILURES, 0, ref scriptFailuresRtg, out rangeCheck) == (int)PASSFAIL.PASS
                && (int)WinElementMgr.GetSettingU32(SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_BEHAVIOR_FAILURES, 0, ref behaviorFailuresRtg, out rangeCheck) == (int)PASSFAIL.PASS
                )
                {
                    strScriptPlusBehaviorFailures = string.Format("{0}, {1}", scriptFailuresRtg, behaviorFailuresRtg);
                }
                this.toolStripLabelFailures.Text = "S/B Failures " + strScriptPlusBehaviorFailures;

                // Update the status bar model Name.
                string strModelName = "";
                if ((int)WinElementMgr.GetSettingStr(SETTING_ACCESS_DATA_TYPE.REG_MODEL_NAME, 0, ref strModelName, out rangeCheck) != (int)PASSFAIL.PASS)
                {
                    strModelName = "---";
                }
                this.toolStripLabelModel.Text = strModelName;

                // Update the status bar time.
                string strTimeRtg = "";
                if ((int)WinElementMgr.GetSettingStr(SETTING_ACCESS_DATA_TYPE.REG_TARGET_TIME, 0, ref strTimeRtg, out rangeCheck) != (int)PASSFAIL.PASS)
                {
                    strTimeRtg = "---";
                }
                this.toolStripLabelSimTime.Text = strTimeRtg;

                // Update the type of target we're using.
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                // A negative active target means none is selected; the type then stays GTT_INVALID
                // and the invalid-target image is chosen.
                if (activeTarget >= 0)
                {
                    string targetServicePath = "";
                    Gasket.GetTarget(activeTarget, ref targetServicePath, ref targetType);
                }

                // The image is reassigned only when the target type differs from the one last
                // shown, so the repeated calls made while running don't reset it each time.
                if (this._lastTargetImageType != targetType)
                {
                    if (targetType == GasketTargetType.GTT_INVALID)
                    {
                        this.toolStripImageTarget.Image = DevTool.Properties.Resources.TargetImageInvalid;
                    }
                    else if (targetType == GasketTargetType.GTT_SIM_ETPU)
                    {
                        this.toolStripImageTarget.Image = DevTool.Properties.Resources.TargetImageETpu;
                    }
                    else if (targetType == GasketTargetType.GTT_SIM32)
                    {
                        this.toolStripImageTarget.Image = DevTool.Properties.Resources.TargetImageSim32;
                    }
                    else if (targetType == GasketTargetType.GTT_MC33816)
                    {
                        this.toolStripImageTarget.Image = DevTool.Properties.Resources.TargetImageMc33816;
                    }
                    else if (targetType == GasketTargetType.GTT_GTM)
                    {
                        this.toolStripImageTarget.Image = DevTool.Properties.Resources.TargetImageGtm;
                    }
                    else
                    {
                        Gasket.FatalBug("Missing target image, MainForm::MainForm();");
                    }
                    this._lastTargetImageType = targetType;
                }

                // didSimulationStop is true only on the first call after entering the paused
                // state. didSimulationStart is true on every call while running continues with no
                // mode change, not on the call where running begins. The marker loop below
                // therefore runs on a fresh halt and on each steady-running update.
                bool didSimulationStop = didModeChange && isSimulationStopped;
                bool didSimulationStart = isSimulationRunning && didModeChange == false;

                // When a target halts, ask the targets for the last PC in the main scripts and ucode, and
                // draw them.
                if (didSimulationStop || didSimulationStart)
                {
                    // The active target's workshop is popped only on a fresh halt, not on running
                    // updates.
                    if (didSimulationStop)
                    {
                        WorkshopMgr.PopActiveTargetsWorkshop();
                    }

                    int activeTargetIndex = Gasket.GetActiveTarget();

                    // Targets are numbered contiguously from 0; the first index for which
                    // GetTarget fails ends the scan, with 100 as a hard limit.
                    for (int targetIndex = 0; targetIndex < 100; targetIndex++)
                    {
                        bool isActiveTarget = targetIndex == activeTargetIndex;

                        string targetServicePath = ""; GasketTargetType loopTargetType = GasketTargetType.GTT_INVALID;
                        if (Gasket.GetTarget(targetIndex, ref targetServicePath, ref loopTargetType) == PASSFAIL.FAIL)
                            break;

                        // Delete the target's current script and PC before scanning them.
                        LineInfoMgr.GetAndDeleteAll(LineInfo.Type.PC, targetIndex);
                        // Clearing both markers up front means any target whose PC or script isn't
                        // re-marked below is left with no highlight from the previous halt.
                        LineInfoMgr.GetAndDeleteAll(LineInfo.Type.CurrentScript, targetIndex);

                        bool isHalted; string pcFileNameStr; int pcLineNum; int pcMixedLineNum;
                        string currentScriptFileNameStr; int currentScriptLineNum;
                        string stateMachineFileNameStr; string stateMachineProcessStr;
                        string setViewFileNameStr; string setViewLineStr; string primaryScriptFileNameStr;
                        GasketPopType popType; GasketScriptExitType scriptExitType;
                        Gasket.GetActiveInfo(targetServicePath,
                            out isHalted, out pcFileNameStr, out pcLineNum, out pcMixedLineNum,
                            out currentScriptFileNameStr, out currentScriptLineNum,
                            out stateMachineFileNameStr, out stateMachineProcessStr,
                            out setViewFileNameStr, out setViewLineStr,
                            out primaryScriptFileNameStr,
                            out popType, out scriptExitType);

                        // This stays -1 when the fallback lookup below finds no single script; in
                        // that case the script file string also stays unchanged.
                        int validScriptTargetIndex = -1;

                        // Find all the state machines open in Window Forms, and redraw them to
                        // reflect the PC and script movement.
                        foreach (StateMachineGui stateMachineGui in TabPageMgr.GetOpenStateMachineList())
                        {
                            stateMachineGui.Invalidate();
                        }

                        // When the target's state machine isn't open, the PC is popped in the source file instead.
                        if (didSimulationStop)
                        {
                            // On a fresh halt, a state-machine pop is kept only if the file
                            // resolves to a StateMachineGui tab. With GPT_StateMachine the file is
                            // popped first; otherwise only an already open tab counts. Without
                            // one, popType falls back to GPT_SourceFile, which makes the PC code
                            // below pop the PC source file instead.
                            bool haveStateMachine = false;
                            if (AshUtil.IsValidStr(stateMachineFileNameStr))
                            {
                                FileName stateMachineFileName = new FileName(stateMachineFileNameStr);
                                stateMachineFileName.MakeAbsolutePath();
                                UniversalFileType fileType = ProjectFile.GetFileType(stateMachineFileName);
                                if (TabPageMgr.FindTabPageInfo(popType == GasketPopType.GPT_StateMachine ? TabPageMgr.PopFile(stateMachineFileName, fileType) :
                                    TabPageMgr.FindFile(stateMachineFileName)) is StateMachineGui)
                                {
                                    haveStateMachine = true;
                                }
                            }
                            if (popType == GasketPopType.GPT_StateMachine && !haveStateMachine)
                            {
                                popType = GasketPopType.GPT_SourceFile;
                            }
                        }

                        // Found the pc file, get it on the screen.
                        EditableFile pcEditableFile = null;

                        // Highlight the PC of the active target.
                        if (AshUtil.IsValidStr(pcFileNameStr) && isActiveTarget)
                        {
                            // Only the active target's PC is re-marked; other targets end this
                            // pass with no PC marker, since theirs were deleted above.
                            FileName pcFileName = new FileName(pcFileNameStr);
                            pcFileName.MakeAbsolutePath();
                            UniversalFileType fileType = ProjectFile.GetFileType(pcFileName);
                            // An unrecognised file type falls back to Text, so the file can still
                            // be opened as a plain text page.
                            if (UniversalFileType.Invalid == fileType) fileType = UniversalFileType.Text;

                            // FindFile only looks among already open tabs, so pcPage can be null
                            // here.
                            TabPage pcPage = TabPageMgr.FindFile(pcFileName);

                            if (didSimulationStop)
                            {
                                bool doPopPcFile = false;
                                if (didSimulationStart)
                                {
                                    // When we resume (single step), the ide should pop to the
                                    // ucode file when it's already open.
                                    doPopPcFile = pcPage != null;
                                }
                                else if (isSimulationRunning == false && didModeChange)
                                {
                                    // On a fresh halt the PC file is popped only for source-file
                                    // or goto-time pops. For state-machine or script-file pops,
                                    // the PC is marked only if its file is already open.
                                    doPopPcFile = popType == GasketPopType.GPT_SourceFile || popType == GasketPopType.GPT_GotoTime;
                                }

                                if (doPopPcFile)
                                {
                                    pcPage = TabPageMgr.PopFile(pcFileName, fileType);
                                }
                            }

                            // The as cast yields null when there is no tab or the tab isn't an
                            // editable file; no PC marker is drawn then.
                            EditableFile pcPageEditableFile = TabPageMgr.FindTabPageInfo(pcPage) as EditableFile;
                            if (pcPageEditableFile != null)
                            {
                                int lineToShowUnprocessed = pcPageEditableFile.MixedAssemblyView ? pcMixedLineNum : pcLineNum;
                                pcPageEditableFile.ChangeLineInfo(LineInfo.Type.PC, lineToShowUnprocessed, -1, targetIndex, false);
                                pcPageEditableFile.ScrollToLine(lineToShowUnprocessed);
                            }

                            // The PC page is remembered only for source-file pops on a fresh halt,
                            // so that focus can be handed back to it after the script file has
                            // been scrolled.
                            if (didSimulationStop && popType == GasketPopType.GPT_SourceFile)
                            {
                                pcEditableFile = pcPageEditableFile;
                            }
                        }

                        // Select the script file to show, it's always a source file.
                        bool skip_fixupCurrentScriptHightlight = true;

                        // When the target has no script of its own, use the only script that hit.
                        if (popType == GasketPopType.GPT_ScriptFile && !AshUtil.IsValidStr(currentScriptFileNameStr))
                        {
                            // GetHitScriptFileAndLine overwrites the three refs only when exactly
                            // one target is stopped in a script. Otherwise
                            // currentScriptFileNameStr stays invalid, the script block below is
                            // skipped, and validScriptTargetIndex stays -1. The IsValidStr test
                            // below is what separates the two cases.
                            GetHitScriptFileAndLine(ref validScriptTargetIndex, ref currentScriptFileNameStr, ref currentScriptLineNum);
                        }
                        else
                        {
                            // In every other case the script marker belongs to the target being
                            // scanned.
                            validScriptTargetIndex = targetIndex;
                        }

                        if (AshUtil.IsValidStr(currentScriptFileNameStr))
                        {
                            FileName currentScriptFileName = new FileName(currentScriptFileNameStr);
                            currentScriptFileName.MakeAbsolutePath();
                            UniversalFileType currentScriptFileType = ProjectFile.GetFileType(currentScriptFileName);
                            if (UniversalFileType.Invalid == currentScriptFileType) currentScriptFileType = UniversalFileType.Text;

                            TabPage currentScriptPage; 
                            if (didSimulationStop)
                            {
                                // On a fresh halt the script file is popped only for the active
                                // target with a script-file pop; otherwise only an open tab is
                                // used. During a run the script file is never popped.
                                currentScriptPage = (popType == GasketPopType.GPT_ScriptFile && isActiveTarget) ?
                                    TabPageMgr.PopFile(currentScriptFileName, currentScriptFileType) :
                                    TabPageMgr.FindFile(currentScriptFileName);
                            }
                            else
                            {
                                currentScriptPage = TabPageMgr.FindFile(currentScriptFileName);
                            }

                            // Found the script file, get it on the screen.
                            EditableFile currentScriptEditableFile = TabPageMgr.FindTabPageInfo(currentScriptPage) as EditableFile;
                            // A negative line means no current script line, so no marker is drawn;
                            // the skip flag then stays true and the cleanup below runs.
                            if (currentScriptEditableFile != null && currentScriptLineNum >= 0)
                            {
                                skip_fixupCurrentScriptHightlight = false;
                                int anyTargetIndex = -1;
                                // Passing -1 as the target index matches a CurrentScript marker of
                                // any target. If one already sits on this line, no new one is
                                // added, so two targets stopped on the same script line show one
                                // marker. Otherwise the marker of the owning target, which may
                                // come from the fallback lookup, is moved here.
                                if (!LineInfoMgr.IsTypeAtFileLine(currentScriptEditableFile.UniqueFileIndex, LineInfo.Type.CurrentScript, anyTargetIndex, currentScriptLineNum))
                                {
                                    LineInfoMgr.GetAndDeleteAll(LineInfo.Type.CurrentScript, validScriptTargetIndex);
                                    currentScriptEditableFile.ChangeLineInfo(LineInfo.Type.CurrentScript, currentScriptLineNum, -1, validScriptTargetIndex, false);
                                }
                                currentScriptEditableFile.ScrollToLine(currentScriptLineNum);
                                if (pcEditableFile != null)
                                {
                                    // After the script file has been scrolled, keyboard focus goes
                                    // back to the PC source file remembered above.
                                    pcEditableFile.RichTextBox.Focus();
                                }
                            }
                        }

                        // When no current script got highlighted, erase it and move on.
                        if (skip_fixupCurrentScriptHightlight)
                        {
                            LineInfoMgr.GetAndDeleteAll(LineInfo.Type.CurrentScript, targetIndex);
                        }

                        if (popType == GasketPopType.GPT_GotoTime)
                        {
                            // This sits inside the target loop, so the waveform window is popped
                            // once for each target whose pop type is goto-time.
                            _waveformWindow.PopWindow();
                        }
                    }
                }

                // This block runs only on the call where a run-state flag changed.
                if (didModeChange)
                {
                    if (isEditingCode)
                    {
                        PrepareToEdit();
                    }

                    // Update the Start/Stop button status based on the sim running state.
                    string runStateText = isSimulationRunning == true ? "Target(s) are running" :
                                          isSimulationStopped == true ? "Target(s) are stopped" :
                                          isEditingCode == true ? "Edit Mode" : "Invalid IDE State";
                    // Running is tested first, then stopped, then editing; if none of the three is
                    // set, the tooltip reads "Invalid IDE State".
                    _form.toolStripLabel1.ToolTipText = runStateText;
                    UpdateIdeStatusImage();

                    // Pause, here and in the waveform window, is enabled only while running. Go
                    // and the three goto buttons are enabled while stopped or editing.
                    this.toolStripBtnPause.Enabled = isSimulationRunning;
                    _waveformWindow._pauseBtn.Enabled = isSimulationRunning;

                    this.toolStripBtnGo.Enabled = (isSimulationStopped || isEditingCode);
                    this.toolStripBtnGotoTimeFast.Enabled = (isSimulationStopped || isEditingCode);
                    this.toolStripBtnGotoAngleFast.Enabled = (isSimulationStopped || isEditingCode);
                    this.toolStripBtnGotoCursor.Enabled = (isSimulationStopped || isEditingCode);
                }
                else if (isSimulationRunning)
                {
                    // Each steady-running call advances the run animation by one frame and wraps
                    // around; with four images the index cycles 0, 1, 2, 3, 0. Control.Update
                    // paints the change at once instead of waiting for the message loop.
                    if (++_runImageIndex >= _runImages.Count) _runImageIndex = 0;
                    _form.toolStripLabel1.Image = _runImages[_runImageIndex];
                    _form.Update();
                }

                // If the simulation isn't running, choose the next target
                // type we'll open.
				if( isSimulationRunning == false )
				{
					// ChangeActiveTarget is called only when the project's active target type
					// differs from the last one seen, so repeated idle calls don't redo the
					// change.
					GasketTargetType activeTargetType = ProjectFile.GetActiveTargetType();
					{
						if (_lastActiveTargetType != activeTargetType)
						{
							_lastActiveTargetType = activeTargetType;
							WorkshopMgr.ChangeActiveTarget( activeTargetType );
						}
					}
				}

                // Saved last so that every comparison above used the previous call's values.
                this._wasSimulationStopped = isSimulationStopped;
                this._wasSimulationRunning = isSimulationRunning;
                this._wasEditingCode = isEditingCode;
            }
            catch (Exception e)
            {
                // Any exception is reported through Gasket.Bug with this fixed number and
                // swallowed, so the caller never sees it.
                Gasket.Bug(e, 3492166731u);
            }
            MasterLog.Delta(LogType.UpdateIde, "END   UpdateIde");
        }   // UpdateIde()


        /// <summary>
        /// If only "one" core/target halted in a script file,
        /// with only one current script file, it's the "primary" file...
        /// </summary>
        private PASSFAIL GetHitScriptFileAndLine(ref int validScriptTargetIndex, ref string validScriptFileNameStr, ref int validScriptLineNum)
        {
            // The result stays FAIL, and the refs untouched, unless exactly one qualifying target
            // is found.
            PASSFAIL passFail = PASSFAIL.FAIL;
            {
                int tempValidScriptTargetIndex = -1;
                string tempValidScriptFileNameStr   = "";
                int tempValidScriptLineNum          = -1;
                int numValidScriptsFound = 0;
                
                // For all targets (0,1,2,...n)
                for (int targetIndex = 0; targetIndex < 100; targetIndex++)
                {
                    string targetServicePath = ""; GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    PASSFAIL failp = Gasket.GetTarget(targetIndex, ref targetServicePath, ref targetType);
                    if (failp == PASSFAIL.FAIL)
                        break;

                    bool isHalted; string pcFileNameStr; int pcLineNum; int pcMixedLineNum;
                    string currentScriptFileNameStr; int currentScriptLineNum;
                    string stateMachineFileNameStr; string stateMachineProcessStr;
                    string setViewFileNameStr; string setViewLineStr; string primaryScriptFileNameStr;
                    GasketPopType popType; GasketScriptExitType scriptExitType;
                    Gasket.GetActiveInfo(targetServicePath,
                        out isHalted, out pcFileNameStr, out pcLineNum, out pcMixedLineNum,
                        out currentScriptFileNameStr, out currentScriptLineNum,
                        out stateMachineFileNameStr, out stateMachineProcessStr,
                        out setViewFileNameStr, out setViewLineStr,
                        out primaryScriptFileNameStr,
                        out popType, out scriptExitType);

                    // For all targets, find the target with a current script, and if the
                    // target's pop type is a ScriptFile type count it.
                    if (popType == GasketPopType.GPT_ScriptFile)
                    {
                        // Only targets with a script-file pop type, a valid script name and a
                        // non-negative line count; the halted flag is not consulted. The temp
                        // values keep the last such target. If targets 0 and 2 both qualify, the
                        // count is 2 and the result is FAIL; if only target 1 qualifies, its file,
                        // line and index are returned with PASS.
                        if (AshUtil.IsValidStr(currentScriptFileNameStr) && currentScriptLineNum >= 0)
                        {
                            numValidScriptsFound++;
                            tempValidScriptFileNameStr = currentScriptFileNameStr;
                            tempValidScriptLineNum = currentScriptLineNum;
                            tempValidScriptTargetIndex = targetIndex;
                        }                        
                    }
                }

                // If we found only one, it's the "primary one"...use 'em.
                if (numValidScriptsFound == 1)
                {
                    validScriptTargetIndex = tempValidScriptTargetIndex;
                    validScriptFileNameStr = tempValidScriptFileNameStr;
                    validScriptLineNum = tempValidScriptLineNum;
                    passFail = PASSFAIL.PASS;
                }
            }

            return passFail;
        }

        // Switch the target active in the workshop to the one that halted.
        private void ActivateHaltedTarget()
        {
            // This uses the same scan as UpdateIde: from index 0 until GetTarget fails, at most
            // 100 targets.
            for (int targetIndex = 0; targetIndex < 100; targetIndex++)
            {
                string targetServicePath = ""; GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                PASSFAIL failp = Gasket.GetTarget(targetIndex, ref targetServicePath, ref targetType);
                if (failp == PASSFAIL.FAIL)
                    break;

                bool isHalted; string pcFileNameStr; int pcLineNum; int pcMixedLineNum;
                string currentScriptFileNameStr; int currentScriptLineNum;
                string stateMachineFileNameStr; string stateMachineProcessStr;
                string setViewFileNameStr; string setViewLineStr; string primaryScriptFileNameStr;
                GasketPopType popType; GasketScriptExitType scriptExitType;
                Gasket.GetActiveInfo(targetServicePath,
                    out isHalted, out pcFileNameStr, out pcLineNum, out pcMixedLineNum,
                    out currentScriptFileNameStr, out currentScriptLineNum,
                    out stateMachineFileNameStr, out stateMachineProcessStr,
                    out setViewFileNameStr, out setViewLineStr,
                    out primaryScriptFileNameStr,
                    out popType, out scriptExitType);

                // When a script asks for it, exit the application with the script's exit code.
                if(scriptExitType == GasketScriptExitType.GSET_SCRIPT_EXIT_FAIL)
                {
                    // The exit code is recorded before Application.Exit. Exit returns to the
                    // caller, so the loop goes on over the remaining targets after asking the
                    // application to close; an exception from Exit is reported rather than passed
                    // on.
                    CmdLine.SetScriptExitCodeToFail();

                    MasterLog.Delta(LogType.UpdateIde, "BEFORE Application.Exit() FAIL");
                    try
                    {
                        Application.Exit();   
                    }
                    catch (Exception e)
                    {
                        Gasket.Bug(e, 3653462957u);
                    }
                    MasterLog.Delta(LogType.UpdateIde, "AFTER  Application.Exit() FAIL");
                }
                else if(scriptExitType == GasketScriptExitType.GSET_SCRIPT_EXIT_PASS)
                {
                    // This mirrors the failing case, recording a passing exit code before asking
                    // the application to close.
                    CmdLine.SetScriptExitCodeToPass();

                    MasterLog.Delta(LogType.UpdateIde, "BEFORE Application.Exit() PASS");
                    try
                    {
                        Application.Exit();   
                    }
                    catch (Exception e)
                    {
                        Gasket.Bug(e, 830193664u);
                    }
                    MasterLog.Delta(LogType.UpdateIde, "AFTER  Application.Exit() PASS");
                }

                // For all targets find the ones that are halted, and have bkpnt's associated
                // with them.
                if (isHalted == true)
                {
                    // Because the loop continues after a match, a later qualifying target
                    // overrides an earlier one. If targets 0 and 1 both stop at source-file
                    // breakpoints, target 1 ends up active.
                    bool doMakeActive = false;

                    // Most bkpnt's will halt in the editor main file.
                    if (popType == GasketPopType.GPT_SourceFile)
                    {
                        // A source-file halt activates the target directly, without going through
                        // doMakeActive, but only with a valid PC file and a non-negative line.
                        if (AshUtil.IsValidStr(pcFileNameStr) && pcLineNum >= 0)
                        {
							Gasket.SetActiveTarget( targetIndex );
						}
                    }

                    if (popType == GasketPopType.GPT_StateMachine)
                    {
                        if (AshUtil.IsValidStr(stateMachineFileNameStr) && AshUtil.IsValidStr(stateMachineProcessStr))
                        {
                            doMakeActive = true;
                        }
                    }

                    if (popType == GasketPopType.GPT_ScriptFile)
                    {
                        if (AshUtil.IsValidStr(currentScriptFileNameStr) && currentScriptLineNum >= 0) 
                        {
                            // A script-file halt switches the active target only when the project
                            // has several targets with primary script files; otherwise the active
                            // target is left as it is.
                            if (ProjectFile.IsMultipleTargetsWithPrimaryScriptFiles())
                            {
                                doMakeActive = true;
                            }
                        }
                    }

                    // Activate the target the user "sees" halted.
                    if (doMakeActive)
                    {
						Gasket.SetActiveTarget( targetIndex );
					}
                }
            }
        }    // ActivateHaltedTarget()

        //
        // Accessors
        //

        public TextSearchDlg TextSearchDlg
        {
            get { return _searchFile; }
        }

        public WatchWindow WatchWindowHandle
        {
            get { return _watchWindow; }
        }

        public static WaveformWindow WaveformWindowHandle
        {
            get { return _waveformWindow; }
        }

        public static TabPage WaveformWindowTabPage
        {
            // This reads through _waveformWindow, so it throws NullReferenceException if that
            // window hasn't been assigned yet.
            get { return WaveformWindowHandle._tabPage; }
        }

        public static BkpntWindowSimple BkpntWindowHandle
        {
            get { return _bkpntWindow; }
        }

        public static TabPage BkpntWindowTabPage
        {
            // This reads through _bkpntWindow, so it likewise throws if that window hasn't been
            // assigned.
            get { return BkpntWindowHandle._tabPage; }
        }

        public static TraceBuffer TraceLogBufferHandle
        {
            get { return _traceLogBuffer; }
        }

        public static MainForm Form
        {
            get { return _form; }
        }

        public static Size GlobalFontCharSize
        {
            get 
            {
                // MeasureText adds fixed padding to every measurement, so the width of "01" minus
                // the width of "0" cancels it and leaves one digit's width. If "0" measures 15 and
                // "01" measures 23, the width is 8; the height comes from the "0" measurement.
                Size size1 = TextRenderer.MeasureText("0", GlobalFont);
                Size size2 = TextRenderer.MeasureText("01", GlobalFont);
                int widthPriorChar = size1.Width;
                int charWidth = size2.Width - widthPriorChar;
                size1.Width = charWidth;
                return size1;
            }
        }

        public static Font GlobalFont 
        {
            get { return _globalFont; }
            // The setter stores the font, then calls ChangeFont so the new font is applied at
            // once; reading has no side effect.
            set { _globalFont = value; ChangeFont(); }
        }

        public static Font StateMachineFont
        {
            get { return _stateMachineFont; }
            // This setter also calls ChangeFont after storing, so a state-machine font change is
            // applied right away.
            set { _stateMachineFont = value; ChangeFont(); }
        }

        public static bool StateMachinePaintDisabled
        {
            get { return _stateMachinePaintDisabled; }
            set { _stateMachinePaintDisabled = value; }
        }

        public static bool IsShuttingDown
        {
            get { return _isShuttingDown; }
        }
        
        public static bool IsUserInterfaceThead()
        {
            // The check compares thread names only, so it is true for any thread whose Name equals
            // _userInterfaceThreadName.
            return Thread.CurrentThread.Name == _userInterfaceThreadName;
        }
    }   // MainForm
}

/*
 * Builds the main window's menus, popup menus, toolbar and status strip, and connects menu items
 * to their handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Windows.Forms;

namespace DevTool
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region WinForms Designer generated code
        /// <summary>
        /// Creates every control first and suspends layout, then InitializeComponentPart2 through
        /// InitializeComponentPart6 continue the setup begun here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.appMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileProjectRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuMRUSource = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuMRUScript = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuMRUVector = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuMRUOther = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuFileOpenExisting = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingProject = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingExecutable = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingSourceCode = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingStateMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingHeaderCode = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingPrimaryScript = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingStartupScript = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingVector = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingTextFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileOpenExistingLegacyProject = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileCreateNew = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileProjectNew = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileCreateNewCFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileCreateNewStateMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileCreateNewAsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileCreateNewHeaderFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileCreateNewTextFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileSaveFile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileSaveAllFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuFileProjectSave = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileProjectSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuFileWrite = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileWriteTraceBuffer = new System.Windows.Forms.ToolStripMenuItem();
            this.windowSnapshotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileWriteCodeCoverageStats = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileWriteCodeLoadReport = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuFileWriteSymbolTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator39 = new System.Windows.Forms.ToolStripSeparator();
            this.helpFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildAll = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildMake = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildCompile = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildReloadAllTargetExes = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildReloadOneTargetExe = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildSeparatorReParse = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuBuildReParsePrimaryScript = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildReParseStartupScript = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBuildReParseVector = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.helpBuildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditGotoError = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditGotoErrorFirst = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditGotoErrorPrevious = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditGotoErrorNext = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditGotoErrorLast = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditGotoLine = new System.Windows.Forms.ToolStripMenuItem();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditFind = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditFindInFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditFindRepeat = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditBookmarks = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditBookmarkToggle = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditBookmarkGotoNext = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditBookmarkDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator38 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuEditSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuEditCut1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditCopy1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditPaste1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditCut2 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditCopy2 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditPaste2 = new System.Windows.Forms.ToolStripMenuItem();
            this.copySnapshotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator37 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuEditBlockIndent = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuEditBlockUnIndent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuEnterEditMode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.helpEditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuStep = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemStepInto = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemStepOver = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemStepOut = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemStepScript = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuItemStepAssembly = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemStepAssemblyN = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemStepAnything = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeperatorStepThread = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuItemThreadStart = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemThreadEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeperatorStepAngle = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuItemAngleTick = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemAngleToothTool = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemAngleTeeth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.cursorToPCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.helpStepMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRun = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunGo = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunResetAndGo = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunReset = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunPause = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuRunGotoCursor = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunGotoTime = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemGotoTimeFast = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunGotoAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuRunGotoAngleFast = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.helpRunMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpnts = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsToggle = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsEnableAllSource = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsDisableAllSource = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsDeleteAllSource = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuBkpntsDeleteAllScript = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorComplexBkpnts = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuBkpntsEnableAllComplex = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsDisableAllComplex = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsDeleteAllComplex = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorBkpntMultiTarget = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuBkpntsAllTargets = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsAllTargetsEnableAllSource = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsAllTargetsDisableAllSource = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuBkpntsAllTargetsDeleteAllSource = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuBkpntsAllTargetsDeleteAllScript = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.helpBreakpointsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Source = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Script = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Vector = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_______AutoGenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView____________Config = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_________Registers = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Memory = new System.Windows.Forms.ToolStripMenuItem();
            this.fc0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____LocalVariables = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___ScriptVariables = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView______ChannelFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_____________Watch = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_________CallStack = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_______Breakpoints = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_____________Trace = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Timers = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorUserDefinedWindows = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView_UserDefinedWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView___HostIFRegisters = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_________Scheduler = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___ChannelHardware = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____GlobalCounters = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuViewPerformanceMonitor = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView________MotorModel = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorViewETpu = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView_______GtmTopLevel = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___________McsCtrl = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___________GtmAtom = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________GtmTom = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorViewGtm = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView_____DcDcConverter = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView__________Injector = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___________HBridge = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___LoadMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___LoadHighSideUnr = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView___LoadHighSideReg = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____LoadLowSideUnr = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____LoadLowSideReg = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorViewMc33816Loads = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView_____WaitTableRows = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView__________HsDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView__________LsDriver = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView______CurrentSense = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Busses = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________IoPins = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView______________Dacs = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuSeparatorViewMc33816 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView___________Threads = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_____LogicAnalyzer = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView_____ComplexBkpnts = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuView___________Project = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView__________Settings = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView__StateMachToolbox = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuView____________Output = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.helpViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsWorkshop = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsMessages = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsSourceCodeSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.logicAnalyzerToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuOptionsLogicAnalyzerOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsLogicAnalyzerCmds = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomTimeInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomTimeOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomTimeCursorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoMinMaxViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoMinMaxCursorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoMinMaxBufferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator41 = new System.Windows.Forms.ToolStripSeparator();
            this.snapToEarlierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.snapToLaterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateLeftCursorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateRightCursorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator42 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAboveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectBelowWaveformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveWaveformUpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.moveWaveformDownToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuOptionsMemTool = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsMemory = new System.Windows.Forms.ToolStripMenuItem();
            this.dataSizeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOption8bitsPerData = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOption16bitsPerData = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOption32bitsPerData = new System.Windows.Forms.ToolStripMenuItem();
            this.spaceToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc0ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc4ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc5ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc6ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fc7ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addressingToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOptionByteAddressing = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOptionWordAddressing = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOptionQuadAddressing = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuItemOptionToggleText = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator46 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuItemOptionOpenScrollToDialog = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsMemSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuOptionsToggleMixedAsm = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuOptionsTimerSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuOptionsTimer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.helpOptionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpContents = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpHwDebugger = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpDemos = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpReleaseNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpScriptCommands = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpTestScriptsHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpTechnicalSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpeTPUCompiler = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpeTPULinker = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpeTPUStateMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpMc33816StateMachine = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpAsmGtm = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpAsm816 = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.assemblerReferenceManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpAsmBelreza = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpETpuAsmLegacy = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpToolkit = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpVideoTutorials = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpTutorialProjects = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpTutorialWaveformWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpTutorialMultipleTargetSimulation = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpTutorialStateMachineETpuCode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuHelpCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpRegisterComputer = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpRegisterComputerSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.appMenuHelpCmdLine = new System.Windows.Forms.ToolStripMenuItem();
            this.appMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.WaveformWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openWaveformCfgDlgPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator59 = new System.Windows.Forms.ToolStripSeparator();
            this.moveToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToTopPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveToBottomPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator62 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator58 = new System.Windows.Forms.ToolStripSeparator();
            this.autoMinMaxViewPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoMinMaxCursorsPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoMinMaxBufferPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator44 = new System.Windows.Forms.ToolStripSeparator();
            this.equalizeHeightsPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turnWaveformOffPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator57 = new System.Windows.Forms.ToolStripSeparator();
            this.leftCursorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextCursorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightCursorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator61 = new System.Windows.Forms.ToolStripSeparator();
            this.currentCursorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deltaCursorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerAlignPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator60 = new System.Windows.Forms.ToolStripSeparator();
            this.enableDisableAutoScrollPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemWVW = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemWVW = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.addStateBtn = new System.Windows.Forms.Button();
            this.verticalAlignBtn = new System.Windows.Forms.Button();
            this.horizontalAlignBtn = new System.Windows.Forms.Button();
            this.closeToolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.popupMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.DefaultPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.firstErrorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.previousErrorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextErrorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lastErrorPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllButThisPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFilePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openHelpOnAsmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyExampleAsmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gotoDefinitionPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findReferencesPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSymbolWatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSymbolWaveformMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToReferenceFolderPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PopupMenuItemClearOutputWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.PopupMenuItemToggleListBuildOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.PopupMenuItemToggleListBuildTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mixeAsmPopuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.gotoCursorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleBreakpointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleMixedAsmToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutCopyPasteSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.cutPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pastePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.floatThisTabToolSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemDFP = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemDFP = new System.Windows.Forms.ToolStripMenuItem();
            this.addElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemSMW = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBoxPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addStatePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolStripLabelExplanation = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelFileAndLine = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelSimTime = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelClock = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripLabelThread = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelTicks = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelSteps = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelFailures = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripLabelModel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripImageTarget = new System.Windows.Forms.ToolStripStatusLabel();
            this.SettingsTabPage = new System.Windows.Forms.TabPage();
            this.ProjectImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnEditContextForward = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSaveAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepAnything = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepInto = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepOver = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepScript = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepThreadStart = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnStepThreadEnd = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnCursorToPc = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnGo = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnResetAndGo = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnGotoCursor = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnGotoTimeFast = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnGotoAngleFast = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnToggleBkpnt = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnEnableAllBkpnts = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDisableAllBkpnts = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDeleteAllBkpnts = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnToggleAsm = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnEnterIdeEditMode = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtn_RunTestBed = new System.Windows.Forms.ToolStripButton();
            this.usageProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.popWindowDropDownBtn = new System.Windows.Forms.ToolStripDropDownButton();
            this.ProjectPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addRefFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createRefFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildUsingCodeFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildUsingConsoleBatFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buildDisabledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addExistingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cFileAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.asmFileAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stateMachineAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewFileProjectPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewCSourceFile = new System.Windows.Forms.ToolStripMenuItem();
            this.stateMachineToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewAsmSourceFile = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.WatchWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nativeDisplayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decDisplayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hexDisplayMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.addWatchVariableAsWaveformMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewWatchVarInMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bookmarkWatchVarInMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.copyWatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteWatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteWatchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.nativeDisplayAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decDisplayAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hexDisplayAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.resetColumnsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.floatThisTabWatchSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemWTW = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemWTW = new System.Windows.Forms.ToolStripMenuItem();
            this.SettingsPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.useGlobalValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.doNotUseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.useDefToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.TabControlPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabControlPopupMenuCloseTabPage = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlPopupMenuCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlPopupMenuCloseAllButThis = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlPopupMenuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tabControlPopupMenuNewVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlPopupMenuNewHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlPopupMenuClosePanel = new System.Windows.Forms.ToolStripMenuItem();
            this.occupyWorkshopToolStripMenuItemTBC = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemTBC = new System.Windows.Forms.ToolStripMenuItem();
            this.CircuitWinPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoFitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.changeTitleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeDiagramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeElementToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.setToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value0ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value6ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value7ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value8ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value9ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value10ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value11ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value13ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value14ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.value15ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator43 = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemCIW = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemCIW = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.localVarWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nativeDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hexDisplayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator101 = new System.Windows.Forms.ToolStripSeparator();
            this.addLocalVariableAsWaveformMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLocalVarInMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bookmarkLocalVarInMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.nativeDisplayAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalDisplayallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hexDisplayallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.resetColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemLVW = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemLVW = new System.Windows.Forms.ToolStripMenuItem();
            this.StateMachinePopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gotoStateSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editStateCodeSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoFitSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorState = new System.Windows.Forms.ToolStripSeparator();
            this.delStateSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTransition = new System.Windows.Forms.ToolStripSeparator();
            this.addTransitionSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLoopbackSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reverseSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delTransitionSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorSmMisc = new System.Windows.Forms.ToolStripSeparator();
            this.copyTextSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesSmPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesSmPopupMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemSMW = new System.Windows.Forms.ToolStripMenuItem();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.projectTabControl = new System.Windows.Forms.TabControl();
            this.toolsTabPage = new System.Windows.Forms.TabPage();
            this.toolboxHelpText = new System.Windows.Forms.Label();
            this.stateMachineSettingsBtn = new System.Windows.Forms.Button();
            this.delStateBtn = new System.Windows.Forms.Button();
            this.addTransitionBtn = new System.Windows.Forms.Button();
            this.addLoopbackBtn = new System.Windows.Forms.Button();
            this.reverseTransitionBtn = new System.Windows.Forms.Button();
            this.deleteTransitionBtn = new System.Windows.Forms.Button();
            this.stateMachineHelpBtn = new System.Windows.Forms.Button();
            this.undoLogTextBox = new System.Windows.Forms.TextBox();
            this.projectTabPage = new System.Windows.Forms.TabPage();
            this.projectTreeView = new System.Windows.Forms.TreeView();
            this.buildOutputTabPage = new System.Windows.Forms.TabPage();
            this.buildOutputTextBox = new System.Windows.Forms.TextBox();
            this.watchTabPage = new System.Windows.Forms.TabPage();
            this.breakpointsTabPage = new System.Windows.Forms.TabPage();
            this.channelFrameWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.nativeDisplayToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalDisplayToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hexDisplayToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator102 = new System.Windows.Forms.ToolStripSeparator();
            this.addChannelFrameVariableAsWaveformMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewChanFrameVarInMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bookmarkChanFrameVarInMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.nativeDisplayAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalDisplayallToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hexDisplayallToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator40 = new System.Windows.Forms.ToolStripSeparator();
            this.resetColumnsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemCFW = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemCFW = new System.Windows.Forms.ToolStripMenuItem();
            this.memoryWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.scrollToAddressToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator49 = new System.Windows.Forms.ToolStripSeparator();
            this.toggleBookmarkMemWinPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextBookmarkMemWinPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllBookmarksMemWinPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator48 = new System.Windows.Forms.ToolStripSeparator();
            this.dataSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._8bitsPerWordMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._16bitsPerWordMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._32bitsPerWordMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc0PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc1PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc2PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc3PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc4PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc5PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc6PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fc7PopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addressingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byteAddressingMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wordAddressingMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quadWordAddressingMemWinMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toggleTextPopopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator45 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator47 = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemMWW = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemMWW = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
            this.BkpntWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disableBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator50 = new System.Windows.Forms.ToolStripSeparator();
            this.createNewBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addConditionBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.combineBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.separateBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator51 = new System.Windows.Forms.ToolStripSeparator();
            this.cutBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteBkpntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.traceWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toggleBookmarkTraceWinPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nextBookmarkTraceWinPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAllBookmarksTraceWinPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator52 = new System.Windows.Forms.ToolStripSeparator();
            this.ReRunToThisTracePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReRunToThreadStartPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReRunToWCThreadPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveWaveformWindowLeftCursorItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveWaveformWindowRightCursorItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator53 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllTracePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyTracePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToFileTracePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyFlyoverTextPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator54 = new System.Windows.Forms.ToolStripSeparator();
            this.viewInMemoryWindowPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator55 = new System.Windows.Forms.ToolStripSeparator();
            this.occupyWorkshopToolStripMenuItemTRC = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemTRC = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem27 = new System.Windows.Forms.ToolStripMenuItem();
            this.RegisterWindowPopupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutRwPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyRwPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteRwPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setEnumValuePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator56 = new System.Windows.Forms.ToolStripSeparator();
            this.changeWindowNamepupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineUpColumnsPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modePopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicateWindowPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewWindowPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.occupyWorkshopToolStripMenuItemREG = new System.Windows.Forms.ToolStripMenuItem();
            this.floatOrDockToolStripMenuItemREG = new System.Windows.Forms.ToolStripMenuItem();
            this.saveRwPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSplitBtnEditContextBack = new System.Windows.Forms.ToolStripSplitButton();
            this.MainMenu.SuspendLayout();
            this.WaveformWindowPopupMenu.SuspendLayout();
            this.DefaultPopupMenu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.ProjectPopupMenu.SuspendLayout();
            this.WatchWindowPopupMenu.SuspendLayout();
            this.SettingsPopupMenu.SuspendLayout();
            this.TabControlPopupMenu.SuspendLayout();
            this.CircuitWinPopupMenu.SuspendLayout();
            this.localVarWindowPopupMenu.SuspendLayout();
            this.StateMachinePopupMenu.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.projectTabControl.SuspendLayout();
            this.toolsTabPage.SuspendLayout();
            this.projectTabPage.SuspendLayout();
            this.buildOutputTabPage.SuspendLayout();
            this.channelFrameWindowPopupMenu.SuspendLayout();
            this.memoryWindowPopupMenu.SuspendLayout();
            this.BkpntWindowPopupMenu.SuspendLayout();
            this.traceWindowPopupMenu.SuspendLayout();
            this.RegisterWindowPopupMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu
            // 
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.appMenuFile,
            this.appMenuBuild,
            this.appMenuEdit,
            this.appMenuStep,
            this.appMenuRun,
            this.appMenuBkpnts,
            this.appMenuView,
            this.appMenuOptions,
            this.appMenuHelp});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(937, 24);
            this.MainMenu.TabIndex = 0;
            this.MainMenu.Text = "menuStrip1";
            // 
            // appMenuFile
            // 
            this.appMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.appMenuFileProjectRecent,
            this.appMenuMRUSource,
            this.appMenuMRUScript,
            this.appMenuMRUVector,
            this.appMenuMRUOther,
            this.toolStripSeparator30,
            this.appMenuFileOpenExisting,
            this.appMenuFileCreateNew,
            this.appMenuFileSaveFile,
            this.appMenuFileSaveAllFiles,
            this.closeToolStripMenuItem3,
            this.toolStripSeparator1,
            this.appMenuFileProjectSave,
            this.appMenuFileProjectSaveAs,
            this.toolStripSeparator29,
            this.appMenuFileWrite,
            this.toolStripSeparator39,
            this.helpFileMenuItem,
            this.exitToolStripMenuItem});
            this.appMenuFile.Name = "appMenuFile";
            this.appMenuFile.Size = new System.Drawing.Size(37, 20);
            this.appMenuFile.Text = "&File";
            this.appMenuFile.DropDownOpening += new System.EventHandler(this.HandleAppMenuOpening);
            // 
            // appMenuFileProjectRecent
            // 
            this.appMenuFileProjectRecent.Name = "appMenuFileProjectRecent";
            this.appMenuFileProjectRecent.Size = new System.Drawing.Size(264, 22);
            this.appMenuFileProjectRecent.Text = "Recent Project";
            // 
            // appMenuMRUSource
            // 
            this.appMenuMRUSource.Name = "appMenuMRUSource";
            this.appMenuMRUSource.Size = new System.Drawing.Size(264, 22);
            this.appMenuMRUSource.Text = "Recent Source";
            // 
            // appMenuMRUScript
            // 
            this.appMenuMRUScript.Name = "appMenuMRUScript";
            this.appMenuMRUScript.Size = new System.Drawing.Size(264, 22);
            this.appMenuMRUScript.Text = "Recent Script";
            // 
            // appMenuMRUVector
            // 
            this.appMenuMRUVector.Name = "appMenuMRUVector";
            this.appMenuMRUVector.Size = new System.Drawing.Size(264, 22);
            this.appMenuMRUVector.Text = "Recent Vector";
            // 
            // appMenuMRUOther
            // 
            this.appMenuMRUOther.Name = "appMenuMRUOther";
            this.appMenuMRUOther.Size = new System.Drawing.Size(264, 22);
            this.appMenuMRUOther.Text = "Recent Other File";
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(261, 6);
            // 
            // appMenuFileOpenExisting
            // 
            this.appMenuFileOpenExisting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.appMenuFileOpenExistingProject,
            this.appMenuFileOpenExistingExecutable,
            this.appMenuFileOpenExistingSourceCode,
            this.appMenuFileOpenExistingStateMachine,
            this.appMenuFileOpenExistingHeaderCode,
            this.appMenuFileOpenExistingPrimaryScript,
            this.appMenuFileOpenExistingStartupScript,
            this.appMenuFileOpenExistingVector,
            this.appMenuFileOpenExistingTextFile,
            this.appMenuFileOpenExistingLegacyProject});
            this.appMenuFileOpenExisting.Name = "appMenuFileOpenExisting";
            this.appMenuFileOpenExisting.Size = new System.Drawing.Size(264, 22);
            this.appMenuFileOpenExisting.Text = "Open Existing";
            // 
            // appMenuFileOpenExistingProject
            // 
            this.appMenuFileOpenExistingProject.Name = "appMenuFileOpenExistingProject";
            this.appMenuFileOpenExistingProject.Size = new System.Drawing.Size(169, 22);
            this.appMenuFileOpenExistingProject.Text = "Project";
            this.appMenuFileOpenExistingProject.ToolTipText = "Open an existing project";
            this.appMenuFileOpenExistingProject.Click += new System.EventHandler(this.AppMenuOpenProject_Click);
            // 
            // appMenuFileOpenExistingExecutable
            // 
            this.appMenuFileOpenExistingExecutable.Name = "appMenuFileOpenExistingExecutable";
            this.appMenuFileOpenExistingExecutable.Size = new System.Drawing.Size(169, 22);
            this.appMenuFileOpenExistingExecutable.Text = "Executable";
            this.appMenuFileOpenExistingExecutable.ToolTipText = "Open an existing Executable Image file";
            this.appMenuFileOpenExistingExecutable.Click += new System.EventHandler(this.AppMenuOpenExecutable_Click);
            // 
            // appMenuFileOpenExistingSourceCode
            // 
            this.appMenuFileOpenExistingSourceCode.Image = global::DevTool.Properties.Resources.ProjImageSourceText;
            this.appMenuFileOpenExistingSourceCode.Name = "appMenuFileOpenExistingSourceCode";
            this.appMenuFileOpenExistingSourceCode.Size = new System.Drawing.Size(169, 22);
            this.appMenuFileOpenExistingSourceCode.Text = "Source File";
            this.appMenuFileOpenExistingSourceCode.ToolTipText = "Open an existing Source Code file";
            this.appMenuFileOpenExistingSourceCode.Click += new System.EventHandler(this.AppMenuOpenSource_Click);
            // 
            // appMenuFileOpenExistingStateMachine
            // 
            this.appMenuFileOpenExistingStateMachine.Image = global::DevTool.Properties.Resources.ProjImageSourceState;
            this.appMenuFileOpenExistingStateMachine.Name = "appMenuFileOpenExistingStateMachine";
            this.appMenuFileOpenExistingStateMachine.Size = new System.Drawing.Size(169, 22);
            this.appMenuFileOpenExistingStateMachine.Text = "State Machine";
            this.appMenuFileOpenExistingStateMachine.ToolTipText = "Open an existing State Machine";
            this.appMenuFileOpenExistingStateMachine.Click += new System.EventHandler(this.AppMenuOpenStateMachine_Click);
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
            this.InitializeComponentPart6();
        }
        #endregion
    }
}

/*
 * Declares the main window's state: designer fields for the menus, toolbars, context menus, status
 * labels, split containers and tab controls, plus flags and splitter ratios that are kept between
 * events. MessageForwarder subclasses an owner form's window procedure and copies that form's
 * mouse and keyboard messages to a child form before the owner handles them. UpdateIdeDelegate and
 * ScreenMessageHandlerDelegate each keep a MainForm reference so that other code can write the
 * status-bar label or raise a message box. The message box path moves itself to the UI thread, and
 * _inBoundsSplitterWithinApp can silence it once. The static file-watcher collections are shared
 * by every MainForm instance.
 */
namespace DevTool
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Management;
    using System.Security.Principal;
    using System.Text;
    using System.Timers;
    using System.Windows.Forms;
    using DevToolEx;
    using Microsoft.Win32;
    using Timer = System.Timers.Timer;

    /// <summary>
    /// Application main window.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// These three lists are static, so one set of them exists for the whole process however
        /// many MainForm instances are created. None is given a value where it is declared, so each
        /// stays null until other code assigns it. Any use before that throws
        /// NullReferenceException.
        /// </summary>
        static List<FileWatcherInputData> _fileWatcherWorkerNodeList;
        static List<FileWatcherInputData> _fileWatcherWorkerTabList;
        /// <summary>
        /// Each entry of this list is itself a list of FileWatcherInputData, the same item type
        /// that the two lists above hold, so several groups of watcher inputs can be kept in one
        /// collection.
        /// </summary>
        static List<List<FileWatcherInputData>> _fileWatcherWorkerListList;

        /// <summary>
        /// This static StringBuilder is shared by every instance. It keeps whatever was appended
        /// until something clears or replaces it, so text builds up across uses unless it is reset
        /// first.
        /// </summary>
        static StringBuilder _fileWatcherCppDependStr;

        /// <summary>
        /// Both values are const double, so the compiler copies each one into every place it is
        /// used, and any arithmetic that involves them is done in floating point rather than
        /// integer math.
        /// </summary>
        const double ThrottleToPercent = 10d;
        const double CppTimeoutMs = 2000d;

        /// <summary>
        /// This is a one-shot suppression flag read by
        /// ScreenMessageHandlerDelegate.DisplayWithMessageBox. While it is true, the next message
        /// box request is dropped and the flag is reset to false, so exactly one message is lost
        /// each time it is set. The field is private, but the nested delegate classes can still
        /// reach it because a nested type may use its enclosing class's private members.
        /// </summary>
        private bool _inBoundsSplitterWithinApp;

        /// <summary>
        /// Routes all the key and mouse messages to the context tip form
        /// from owner form
        /// </summary>
        internal class MessageForwarder : System.Windows.Forms.NativeWindow,
            System.IDisposable
        {
            /// <summary>
            /// Handles to the form to which we are forwarding messages
            /// </summary>
            private readonly IntPtr _child;
            private readonly IntPtr _owner;
            /// <summary>
            /// The constructor reads both Handle properties once; in Windows Forms, reading Handle
            /// creates the window handle if it does not exist yet, and the forwarder keeps using
            /// those captured values afterwards. AssignHandle subclasses the owner window, so from
            /// here on every message the owner receives passes through WndProc below until Dispose
            /// releases it.
            /// </summary>
            public MessageForwarder(System.Windows.Forms.Control child, System.Windows.Forms.Form owner)
            {
                _child = child.Handle;
                _owner = owner.Handle;
                // Binds the parent (this) to the Windows Procedure
                AssignHandle(owner.Handle);
            }
            /// <summary>
            /// This method does the trick, any message processed by the parent and
            /// through WndProc are sent here.
            /// </summary>
            /// <param name="m">Message being routed from the owner form</param>
            protected override void WndProc(ref Message m)
            {
                // The message is routed to the child, if it exists
                if (_child != IntPtr.Zero)
                {
                    // Forward a copy of the message
                    uint uMsg = (uint)m.Msg;
                    // Only these messages are copied: presses, releases and double clicks of the
                    // left, right and middle buttons, the two non-client press messages, both
                    // wheel messages, and the key and character messages. Mouse moves, focus,
                    // paint and all other messages go to the owner alone. Nothing is consumed:
                    // base.WndProc still runs for every message, so the owner also handles
                    // forwarded input, and the child always sees it first.
                    if (uMsg == FastButton.WM_LBUTTONDOWN ||
                       uMsg == FastButton.WM_LBUTTONUP ||
                       uMsg == FastButton.WM_LBUTTONDBLCLK ||
                       uMsg == FastButton.WM_RBUTTONDOWN ||
                       uMsg == FastButton.WM_RBUTTONUP ||
                       uMsg == FastButton.WM_RBUTTONDBLCLK ||
                       uMsg == FastButton.WM_MBUTTONDOWN ||
                       uMsg == FastButton.WM_MBUTTONUP ||
                       uMsg == FastButton.WM_MBUTTONDBLCLK ||
                       uMsg == FastButton.WM_NCLBUTTONDOWN ||
                       uMsg == FastButton.WM_NCRBUTTONDOWN ||
                       uMsg == FastButton.WM_MOUSEWHEEL ||
                       uMsg == FastButton.WM_MOUSEHWHEEL ||
                       uMsg == FastButton.WM_KEYDOWN ||
                       uMsg == FastButton.WM_KEYUP ||
                       uMsg == FastButton.WM_CHAR ||
                       uMsg == FastButton.WM_SYSKEYDOWN ||
                       uMsg == FastButton.WM_SYSKEYUP)
                    {
                        // The message number, wParam and lParam go unchanged to the child handle
                        // captured in the constructor. The Message struct itself is not modified,
                        // so the owner's own processing afterwards sees the same values.
                        DevToolEx.FastButton.SendMessage(_child, m.Msg, m.WParam, m.LParam);
                    }
                }
                // And then to the parent's WndProc.
                base.WndProc(ref m);
            }
            #region IDisposable Members
            /// <summary>
            /// ReleaseHandle detaches this NativeWindow from the owner window, so messages stop
            /// passing through WndProc. Neither form is closed or disposed here. Once released,
            /// this object forwards nothing more; resuming needs a new MessageForwarder.
            /// </summary>
            public void Dispose()
            {
                // We do not dispose of any children since we can not
                // be sure that the communication was instigated by the
                // parent.
                ReleaseHandle();
            }

            #endregion
        }

        /// <summary>
        /// This small holder keeps a MainForm reference so that code outside the form can update
        /// the status-bar explanation label through one method instead of touching the control
        /// itself.
        /// </summary>
        public class UpdateIdeHolder
        {
            /// <summary>
            /// The field is readonly, so the form a helper works on is fixed at construction and
            /// cannot be redirected later.
            /// </summary>
            readonly MainForm _mainForm;
            /// <summary>
            /// No null check is made here, so a null form is stored as is and only fails later,
            /// when UpdatetStatusBar dereferences it.
            /// </summary>
            public UpdateIdeHolder(MainForm mainForm)
            {
                _mainForm = mainForm;
            }

            /// <summary>
            /// This writes the label text with no InvokeRequired check, unlike
            /// DisplayWithMessageBox. Windows Forms controls may only be touched from the thread
            /// that created them, so callers must already be on the UI thread.
            /// </summary>
            public void UpdatetStatusBar(string text)
            {
                _mainForm.toolStripLabelExplanation.Text = text;
            }
        }

        /// <summary>
        /// This follows the same holder pattern as UpdateIdeDelegate, and adds a message box path
        /// that a worker thread may call, because that path moves its own work onto the UI thread
        /// before showing anything.
        /// </summary>
        public class ScreenMessageHandlerHolder
        {
            readonly MainForm _mainForm;
            public ScreenMessageHandlerHolder(MainForm mainForm)
            {
                _mainForm = mainForm;
            }

            /// <summary>
            /// The three steps below must keep their order: first the suppression check, then the
            /// move to the UI thread, then the box itself.
            /// </summary>
            public void DisplayWithMessageBox(string text)
            {
                // The suppression check runs first, on whatever thread made the call and before
                // any marshalling. A set flag therefore drops this request and clears itself even
                // when the request came from a worker thread.
                if (_mainForm._inBoundsSplitterWithinApp)
                {
                    _mainForm._inBoundsSplitterWithinApp = false;
                    return;
                }
                // Off the UI thread, this method is called again on the UI thread through
                // Control.Invoke, which blocks the caller until the message box is dismissed. The
                // repeated call checks the flag once more, then finds InvokeRequired false and
                // shows the box.
                if (_mainForm.InvokeRequired)
                {
                    // A fresh ScreenMessageHandlerHolder is built for the call; it holds the
                    // same form, so it behaves exactly like this instance.
                    _mainForm.Invoke(new Action<string>(new ScreenMessageHandlerHolder(_mainForm).DisplayWithMessageBox), text);
                    return;
                }
                // Passing the form as owner makes the box modal to the main window and keeps it in
                // front of it. The call returns only when the user closes the box.
                MessageBox.Show(_mainForm,text, _mainForm._productName);
            }

            /// <summary>
            /// This is the same direct label write as UpdatetStatusBar, with the same UI-thread
            /// requirement; only the message box path marshals itself.
            /// </summary>
            public void DisplayStatusBar(string text)
            {
                _mainForm.toolStripLabelExplanation.Text = text;
            }
        }
        private const string LIGHT_PDF_VIEWER = "SumatraPDF.exe";
        private const string LIGHT_PDF_VIEWER_DST_CMD_LINE = "-named-dest";

        //stuff that is used at app startup, but is convenient to have them as class members
        //store F6 state: true if any break (bkpt/popup/trace hit/UI break), false if F6 off
        private bool _wasSimulationStopped;
        
        // keep track of edit window state and sim state for use in lost focus event handler
        private bool _wasSimulationRunning;
        private bool _wasEditingCode;

        // keep delay value between mouse left down, and drag start
        public const int WINDOW_DRAG_DELAY_MS = 330;

        private GasketTargetType _lastTargetImageType;
        /// <summary>
        /// This field is public and can be changed. DisplayWithMessageBox reads it each time as the
        /// message box caption, so whatever it holds when a message is shown is the title the user
        /// sees.
        /// </summary>
        public string _productName;
                
        //---------Control splitters-------
        /// <summary>
        /// Splitter that determines the heights of two project tabs (above) and output tabs (below)
        /// </summary>
        private SplitContainer projectBtmSplitter;

        /// <summary>
        /// Splitter that determines the widths of the IDE on left and simulator window (on right)
        /// </summary>
        private SplitContainer projectRhtSplitter;

        /// <summary>
        /// Splitter that determines the heights of Edit window (above) and project tabs below
        /// </summary>
        private SplitContainer outputSplitter;

        /// <summary>
        /// Splitter that determines the heights of Output window above and project tabs below
        /// </summary>
        private SplitContainer editSplitter;

        /// <summary>
        /// Tabs for the output window - left half width wise
        /// </summary>
        public TabControl output1TabControl;

        /// <summary>
        /// Tabs for the ouput window - right half width wise
        /// </summary>
        public TabControl output2TabControl;

        /// <summary>
        /// Tabs for the Edit window - left half width wise
        /// </summary>
        public TabControl edit1TabControl;

        /// <summary>
        /// Tabs for the Edit window - right half width wise
        /// </summary>
        public TabControl edit2TabControl;

        private TextSearchDlg _searchFile;
        private WatchWindow _watchWindow;  // Watch window
        /// <summary>
        /// The two static fields here, unlike the instance fields around them, are shared by all
        /// MainForm instances.
        /// </summary>
        private static UniversalFileType _helpTopicFileType;
        private static bool _symbolIsScriptVar;
        /// <summary>
        /// These two fields are public so that other code can reach the status-bar and message box
        /// helpers through the form. Each helper keeps its own MainForm reference and never reads
        /// these fields back.
        /// </summary>
        public UpdateIdeDelegate _updateIdeDelegate;
        public ScreenMessageHandlerDelegate _screenMessageHandlerDelegate;
        /// <summary>
        /// The forwarders are static, so each one lives with the process rather than with a form
        /// instance. While one is not disposed, it keeps its owner window subclassed; only Dispose,
        /// through ReleaseHandle, undoes that.
        /// </summary>
        private static MessageForwarder _codeTipListBoxMessageForwarder;
        private static MessageForwarder _codeTipDescriptionTextBoxMessageForwarder;

        /// <summary>
        /// There is one ratio per SplitContainer declared above: projectBtmSplitter,
        /// projectRhtSplitter, editSplitter and outputSplitter. Together with _splitterRatiosSaved
        /// they hold the stored layout. Changing a ratio field does not move its splitter until
        /// some code applies the value to the control.
        /// </summary>
        private float _projectBtmSplitterRatio;
        private float _projectRhtSplitterRatio;
        private float _editSplitterRatio;
        private float _outputSplitterRatio;

        /// <summary>
        /// Splitter ratios must be saved the first time BUT when a new project is opened, they must be saved again
        /// </summary>
        private bool _splitterRatiosSaved;

        /// <summary>
        /// Name of the user interface thread
        /// </summary>
        private const string _userInterfaceThreadName = "UI Thread";

        /// <summary>
        /// This is the container that the Windows Forms designer pattern uses for components that
        /// are not controls, such as timers, tool tips and image lists.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// From here to the end are the form's menus, toolbars, status labels, panels and context
        /// menus. Public fields can be read and changed by any class, for example to enable, check
        /// or hide an item. Private ones can only be reached from code inside MainForm, including
        /// its nested classes.
        /// </summary>
        private MenuStrip MainMenu;
        private ToolStripMenuItem appMenuFile;
        private ToolStripMenuItem appMenuFileOpenExisting;
        private ToolStripMenuItem appMenuFileOpenExistingExecutable;
        private ToolStripMenuItem appMenuFileOpenExistingSourceCode;
        private ToolStripMenuItem appMenuFileOpenExistingHeaderCode;
        private ToolStripMenuItem appMenuFileOpenExistingTextFile;
        private ToolStripMenuItem appMenuFileProjectRecent;
        private ToolStripMenuItem appMenuFileWrite;
        private ToolStripSeparator toolStripSeparator29;
        private ToolStripMenuItem helpFileMenuItem;
        private ToolStripMenuItem appMenuBuild;
        public ToolStripMenuItem appMenuBuildAll;
        private ToolStripMenuItem appMenuStep;
        public ToolStripMenuItem appMenuItemStepAssembly;
        private ToolStripSeparator appMenuSeperatorStepAngle;
        private ToolStripSeparator toolStripSeparator13;
        public ToolStripMenuItem cursorToPCToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem helpStepMenuItem;
        private ToolStripMenuItem appMenuRun;
        private ToolStripSeparator toolStripSeparator17;
        public ToolStripMenuItem appMenuItemGotoTimeFast;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem helpRunMenuItem;
        private ToolStripMenuItem appMenuBkpnts;
        public ToolStripMenuItem appMenuBkpntsToggle;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator appMenuSeparatorComplexBkpnts;
        private ToolStripSeparator appMenuSeparatorBkpntMultiTarget;
        private ToolStripMenuItem appMenuBkpntsAllTargets;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem helpBreakpointsMenuItem;
        /// <summary>
        /// Most of the appMenuView fields are public, so renaming any of them breaks every class
        /// outside MainForm that refers to it by name.
        /// </summary>
        public ToolStripMenuItem appMenuView;
        public ToolStripMenuItem appMenuView____________Script;
        public ToolStripMenuItem appMenuView_______AutoGenFile;
        private ToolStripSeparator toolStripSeparator2;
        public ToolStripMenuItem appMenuView____________Config;
        public ToolStripMenuItem appMenuView_________Registers;
        public ToolStripMenuItem appMenuView____________Memory;
        public ToolStripMenuItem appMenuView____LocalVariables;
        public ToolStripMenuItem appMenuView_____________Watch;
        public ToolStripMenuItem appMenuView_______Breakpoints;
        public ToolStripMenuItem appMenuView_____________Trace;
        public ToolStripMenuItem appMenuView____________Timers;
        private ToolStripSeparator toolStripSeparator4;
        public ToolStripSeparator appMenuSeparatorUserDefinedWindows;
        public ToolStripMenuItem appMenuView___HostIFRegisters;
        public ToolStripMenuItem appMenuView_________Scheduler;
        public ToolStripMenuItem appMenuView___ChannelHardware;
        public ToolStripMenuItem appMenuView____GlobalCounters;
        public ToolStripMenuItem appMenuViewPerformanceMonitor;
        public ToolStripMenuItem appMenuView________MotorModel;
        public ToolStripMenuItem appMenuView_______GtmTopLevel;
        public ToolStripMenuItem appMenuView___________McsCtrl;
        public ToolStripMenuItem appMenuView___________GtmAtom;
        public ToolStripMenuItem appMenuView____________GtmTom;
        private ToolStripSeparator appMenuSeparatorViewETpu;
        private ToolStripSeparator appMenuSeparatorViewGtm;
        public ToolStripMenuItem appMenuView___________Threads;
        public ToolStripMenuItem appMenuView_____LogicAnalyzer;
        public ToolStripMenuItem appMenuView_____ComplexBkpnts;
        private ToolStripSeparator toolStripSeparator3;
        public ToolStripMenuItem appMenuView__StateMachToolbox;
        public ToolStripMenuItem appMenuView____________Output;
        private ToolStripSeparator toolStripSeparator19;
        public ToolStripMenuItem helpViewMenuItem;
        private ToolStripMenuItem appMenuOptions;
        private ToolStripMenuItem appMenuOptionsWorkshop;
        public ToolStripMenuItem appMenuOptionsMessages;
        private ToolStripMenuItem appMenuOptionsTrace;
        private ToolStripMenuItem appMenuOptionsSourceCodeSearch;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem appMenuOptionsMemTool;
        public ToolStripMenuItem appMenuOptionsMemory;
        private ToolStripSeparator appMenuOptionsMemSeparator;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripMenuItem appMenuOptionsTimer;
        private ToolStripSeparator appMenuOptionsTimerSeparator;
        private ToolStripMenuItem helpOptionsMenuItem;
        private ToolStripMenuItem appMenuHelp;
        private ToolStripMenuItem appMenuHelpContents;
        private ToolStripMenuItem appMenuHelpHwDebugger;
        private ToolStripMenuItem appMenuHelpDemos;
        private ToolStripMenuItem appMenuHelpTestScriptsHelp;
        private ToolStripMenuItem appMenuHelpReleaseNotes;
        private ToolStripMenuItem appMenuHelpScriptCommands;
        private ToolStripMenuItem appMenuHelpTechnicalSupport;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem assemblerReferenceManualToolStripMenuItem;
        private ToolStripMenuItem appMenuHelpAsmBelreza;
        private ToolStripMenuItem appMenuHelpETpuAsmLegacy;
        private ToolStripMenuItem appMenuHelpeTPUCompiler;
        private ToolStripMenuItem appMenuHelpLicense;
        private ToolStripMenuItem appMenuHelpeTPULinker;
        private ToolStripMenuItem appMenuHelpToolkit;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripMenuItem appMenuHelpCheckForUpdates;
        private ToolStripMenuItem appMenuHelpRegisterComputer;
        private ToolStripSeparator appMenuHelpRegisterComputerSeparator;
        private ToolStripMenuItem appMenuHelpCmdLine;
        private ToolStripMenuItem appMenuHelpAbout;
        /// <summary>
        /// This public ToolTip is shared by the form. One ToolTip component can give tips to many
        /// controls through SetToolTip, so other classes can attach their tips here instead of
        /// creating their own.
        /// </summary>
        public ToolTip toolTip1;
        private ToolStripMenuItem popupMenuItemClose;
        /// <summary>
        /// Public context menus such as this one, ProjectPopupMenu, WatchWindowPopupMenu and the
        /// others below can be assigned to controls outside MainForm. A ContextMenuStrip appears
        /// wherever the control it is set on is right-clicked.
        /// </summary>
        public ContextMenuStrip DefaultPopupMenu;
        /// <summary>
        /// The name is fully qualified because the using alias at the top makes a bare Timer mean
        /// System.Timers.Timer. This Windows Forms timer raises Tick on the UI thread, while
        /// System.Timers.Timer raises Elapsed on a thread-pool thread by default, so swapping the
        /// two changes which thread the handler runs on.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Both UpdatetStatusBar and DisplayStatusBar write to this label. It is public, so any
        /// class can also write it directly, under the same UI-thread rule.
        /// </summary>
        public ToolStripStatusLabel toolStripLabelExplanation;
        public ToolStripStatusLabel toolStripLabelFileAndLine;
        public ToolStripStatusLabel toolStripLabelSimTime;
        /// <summary>
        /// Clock and F6 icon for which eTPU engine (if two) is F6; all in same box; visible in both halves
        /// </summary>
        public ToolStripStatusLabel toolStripLabelClock;
        private StatusStrip statusStrip1;
        public ToolStrip toolStrip1;
        /// <summary>
        /// These toolbar buttons for step, reset, run and pause are public. The menu items
        /// appMenuItemStepOver, appMenuRunReset, appMenuRunGo and appMenuRunPause further down are
        /// separate objects with no link in these fields, so Enabled or Checked state set on one is
        /// not reflected on the other.
        /// </summary>
        public ToolStripButton toolStripBtnStepOver;
        public ToolStripButton toolStripBtnReset;
        public ToolStripButton toolStripBtnGo;
        public ToolStripButton toolStripBtnPause;
        private ImageList ProjectImageList;        
        public ContextMenuStrip ProjectPopupMenu;
        private ToolStripMenuItem appMenuFileOpenExistingPrimaryScript;
        private ToolStripMenuItem appMenuFileOpenExistingStartupScript;
        private ToolStripMenuItem appMenuFileCreateNew;
        private ToolStripMenuItem appMenuFileCreateNewStateMachine;
        public ToolStripMenuItem editToolStripMenuItem;
        public ToolStripMenuItem compileToolStripMenuItem;
        public ToolStripMenuItem addExistingToolStripMenuItem;
        public ToolStripMenuItem createNewProjectToolStripMenuItem;
        public ToolStripMenuItem removeToolStripMenuItem;
        public ToolStripMenuItem closeToolStripMenuItem5;
        public ToolStripMenuItem addRefFileToolStripMenuItem;
        public ToolStripMenuItem createRefFileToolStripMenuItem;
        public ToolStripMenuItem renameToolStripMenuItem;
        public ToolStripMenuItem cFileAddMenuItem;
        public ToolStripMenuItem asmFileAddMenuItem;
        public ToolStripMenuItem stateMachineAddMenuItem;
        public ToolStripMenuItem changeToolStripMenuItem;
        public ToolStripMenuItem createNewFileProjectPopupMenuItem;
        public ToolStripMenuItem buildUsingConsoleBatFileToolStripMenuItem;
        public ToolStripMenuItem buildUsingCodeFolderToolStripMenuItem;
        public ToolStripMenuItem buildDisabledToolStripMenuItem;
        public ToolStripMenuItem buildToolStripMenuItem;
        public ToolStripButton toolStripBtnDeleteAllBkpnts;
        public ToolStripMenuItem appMenuFileSaveFile;
        public ToolStripMenuItem createNewAsmSourceFile;
        public ToolStripMenuItem stateMachineToolStripMenuItem2;
        public ToolStripMenuItem createNewCSourceFile;
        private ToolStripMenuItem appMenuEdit;
        private ToolStripMenuItem appMenuEditGotoError;
        /// <summary>
        /// The first, last, previous and next error commands exist twice: here as main-menu items,
        /// and again further down as firstErrorPopupMenuItem through lastErrorPopupMenuItem, each
        /// pair with its own state.
        /// </summary>
        public ToolStripMenuItem appMenuEditGotoErrorFirst;
        public ToolStripMenuItem appMenuEditGotoErrorLast;
        public ToolStripMenuItem appMenuEditGotoErrorPrevious;
        public ToolStripMenuItem appMenuEditGotoErrorNext;
        public ToolStripMenuItem appMenuEditSelectAll;
        public ToolStripMenuItem toolBoxPopupMenuItem;
        public ToolStripMenuItem addStatePopupMenuItem;
        public ToolStripMenuItem appMenuBuildCompile;
        public ToolStripMenuItem appMenuBuildReParsePrimaryScript;
        public ToolStripMenuItem appMenuBuildReParseStartupScript;
        public ToolStripMenuItem appMenuBuildReParseVector;
        /// <summary>
        /// Native, decimal and hex display choices come in a per-item form and an All form. The
        /// same set appears again in the local variable and channel frame popup menus under
        /// different field names, so a change to one set leaves the others as they were.
        /// </summary>
        public ToolStripMenuItem nativeDisplayMenuItem;
        public ToolStripMenuItem decDisplayMenuItem;
        public ToolStripMenuItem hexDisplayMenuItem;
        public ToolStripMenuItem copyWatchMenuItem;
        public ToolStripMenuItem pasteWatchMenuItem;
        public ToolStripMenuItem deleteWatchMenuItem;
        public ToolStripMenuItem nativeDisplayAllMenuItem;
        public ToolStripMenuItem decDisplayAllMenuItem;
        public ToolStripMenuItem hexDisplayAllMenuItem;
        public ToolStripMenuItem resetColumnsMenuItem;
        public ToolStripMenuItem closeMenuItem;
        public ContextMenuStrip WatchWindowPopupMenu;
        private ToolStripMenuItem appMenuEditBlockIndent;
        private ToolStripMenuItem appMenuEditBlockUnIndent;
        public ToolStripMenuItem appMenuView__________Settings;
        public TabPage SettingsTabPage;
        public ToolStripMenuItem settingsToolStripMenuItem1;
        public ContextMenuStrip SettingsPopupMenu;
        public ToolStripMenuItem closeToolStripMenuItem;
        public ToolStripMenuItem useGlobalValueToolStripMenuItem;
        public ToolStripMenuItem doNotUseToolStripMenuItem;
        public ToolStripMenuItem useDefToolStripMenuItem;
        private ImageList imageList1;
        public ToolStripMenuItem openFilePopupMenuItem;
        public ToolStripMenuItem openHelpOnAsmPopupMenuItem;
        public ToolStripMenuItem copyExampleAsmPopupMenuItem;
        /// <summary>
        /// toolStripBtnSaveAll is private while toolStripBtnSave is public, so only code inside
        /// MainForm can change the save-all button.
        /// </summary>
        private ToolStripButton toolStripBtnSaveAll;
        public ToolStripButton toolStripBtnSave;
        public ToolStripMenuItem appMenuEditGotoLine;
        private ToolStripMenuItem searchToolStripMenuItem;
        public ToolStripMenuItem appMenuEditReplace;
        public ToolStripMenuItem appMenuEditFindRepeat;
        public ToolStripMenuItem appMenuEditFind;
        public ToolStripMenuItem appMenuEditFindInFiles;
        private ToolStripMenuItem closeAllButThisPopupMenuItem;
        private ToolStripMenuItem closeAllPopupMenuItem;
        private ToolStripSeparator toolStripSeparator36;
        /// <summary>
        /// Cut, copy and paste exist as two numbered sets of menu items and again as popup items
        /// further down. Each is a separate object with its own Enabled state.
        /// </summary>
        public ToolStripMenuItem appMenuEditCut1;
        public ToolStripMenuItem appMenuEditCopy1;
        public ToolStripMenuItem appMenuEditPaste1;
        private ToolStripSeparator toolStripSeparator37;
        private ToolStripSeparator toolStripSeparator38;
        public ToolStripMenuItem appMenuEditCut2;
        public ToolStripMenuItem appMenuEditCopy2;
        public ToolStripMenuItem appMenuEditPaste2;
        private ToolStripSeparator toolStripSeparator39;
        public ToolStripMenuItem firstErrorPopupMenuItem;
        public ToolStripMenuItem previousErrorPopupMenuItem;
        public ToolStripMenuItem nextErrorPopupMenuItem;
        public ToolStripMenuItem lastErrorPopupMenuItem;
        /// <summary>
        /// Unlike the public status labels above, these can only be set from code in MainForm.
        /// </summary>
        private ToolStripStatusLabel toolStripImageTarget;
        private ToolStripStatusLabel toolStripLabelFailures;
        private ToolStripStatusLabel toolStripLabelThread;
        private ToolStripStatusLabel toolStripLabelTicks;
        private ToolStripStatusLabel toolStripLabelSteps;
        private ToolStripStatusLabel toolStripLabelModel;
        public ToolStripLabel toolStripLabel1;
        public ToolStripMenuItem appMenuRunGo;
        public ToolStripMenuItem appMenuRunPause;
        public ToolStripMenuItem appMenuRunReset;
        public ToolStripMenuItem appMenuRunResetAndGo;
        public ToolStripButton toolStripBtnStepInto;
        public ToolStripButton toolStripBtnStepOut;
        public ToolStripButton toolStripBtnResetAndGo;
        public ToolStripMenuItem appMenuItemStepInto;
        public ToolStripMenuItem appMenuItemStepOver;
        public ToolStripMenuItem appMenuItemStepOut;
        public ToolStripMenuItem appMenuItemStepAssemblyN;
        public ToolStripMenuItem appMenuItemStepAnything;
        public ToolStripMenuItem appMenuItemThreadStart;
        public ToolStripMenuItem appMenuItemThreadEnd;
        public ToolStripMenuItem appMenuItemAngleTick;
        public ToolStripMenuItem appMenuItemAngleTeeth;
        public ToolStripMenuItem appMenuRunGotoCursor;
        public ToolStripMenuItem appMenuRunGotoTime;
        public ToolStripButton toolStripBtnToggleBkpnt;
        public ToolStripButton toolStripBtnEnableAllBkpnts;
        public ToolStripButton toolStripBtnDisableAllBkpnts;
        public ToolStripButton toolStripBtnGotoCursor;
        public ToolStripButton toolStripBtnGotoTimeFast;
        public ToolStripButton toolStripBtnStepAnything;
        public ToolStripButton toolStripBtnStepScript;
        public ToolStripButton toolStripBtnStepThreadStart;
        public ToolStripButton toolStripBtnStepThreadEnd;
        public ToolStripButton toolStripBtnCursorToPc;
        public ToolStripButton toolStripBtnToggleAsm;
        /// <summary>
        /// Fields whose names begin occupyWorkshopToolStripMenuItem or floatOrDockToolStripMenuItem
        /// come in pairs that share a suffix, such as DFP, LVW, WTW, TBC, SMW, CFW, CIW, WVW, MWW,
        /// TRC and REG. Adding a window to this pattern means declaring both fields of its pair.
        /// </summary>
        private ToolStripMenuItem occupyWorkshopToolStripMenuItemDFP;
        public ToolStripMenuItem appMenuItemAngleToothTool;
        public ToolStripMenuItem appMenuRunGotoAngle;
        public ToolStripMenuItem appMenuRunGotoAngleFast;
        public ToolStripButton toolStripBtnGotoAngleFast;
        public ToolStripMenuItem appMenuItemStepScript;
        private ToolStripMenuItem helpEditMenuItem;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStripSeparator appMenuBuildSeparatorReParse;
        private ToolStripMenuItem helpBuildMenuItem;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripSeparator appMenuSeperatorStepThread;
        private ToolStripMenuItem cutPopupMenuItem;
        private ToolStripMenuItem copyPopupMenuItem;
        private ToolStripMenuItem pastePopupMenuItem;
        private ToolStripSeparator cutCopyPasteSeparator;
        private ToolStripMenuItem appMenuEditBookmarks;
        public ToolStripMenuItem appMenuEditBookmarkDeleteAll;
        public ToolStripMenuItem appMenuEditBookmarkToggle;
        public ToolStripMenuItem appMenuEditBookmarkGotoNext;
        private ToolStripMenuItem timerPopupMenuItem;
        private ToolStripSeparator toolStripSeparator24;
        public ToolStripMenuItem appMenuEditUndo;
        public ToolStripMenuItem appMenuEditRedo;
        public ToolStripMenuItem appMenuOptionsToggleMixedAsm;
        public ToolStripMenuItem appMenuView___________Project;
        /// <summary>
        /// The close, close all, close all but this, save, new vertical, new horizontal and close
        /// panel items named after this tab control popup are all private, so only MainForm code
        /// can enable or hide them.
        /// </summary>
        public ContextMenuStrip TabControlPopupMenu;
        private ToolStripMenuItem tabControlPopupMenuCloseTabPage;
        private ToolStripMenuItem tabControlPopupMenuCloseAll;
        private ToolStripMenuItem tabControlPopupMenuCloseAllButThis;
        private ToolStripMenuItem tabControlPopupMenuSave;
        public ToolStripSeparator logicAnalyzerToolStripSeparator;
        public ToolStripMenuItem appMenuOptionsLogicAnalyzerOptions;
        public ToolStripMenuItem appMenuOptionsLogicAnalyzerCmds;
        public ToolStripMenuItem zoomTimeInToolStripMenuItem;
        public ToolStripMenuItem zoomTimeOutToolStripMenuItem;
        public ToolStripMenuItem autoMinMaxViewToolStripMenuItem;
        public ToolStripMenuItem autoMinMaxCursorsToolStripMenuItem;
        public ToolStripMenuItem activateLeftCursorToolStripMenuItem;
        public ToolStripMenuItem activateRightCursorToolStripMenuItem;
        public ToolStripMenuItem zoomTimeCursorsToolStripMenuItem;
        public ToolStripMenuItem selectAboveToolStripMenuItem;
        public ToolStripMenuItem selectBelowWaveformToolStripMenuItem;
        public ToolStripMenuItem snapToEarlierToolStripMenuItem;
        public ToolStripMenuItem snapToLaterToolStripMenuItem;
        public ToolStripMenuItem appMenuBuildMake;
        public ToolStripMenuItem toggleMixedAsmToolStripMenuItem;
        public ToolStripSeparator mixeAsmPopuSeparator;
        /// <summary>
        /// Breakpoint commands are split by kind (source, script, complex) and by scope, and the
        /// AllTargets group repeats the source and script items. Every combination is its own
        /// field.
        /// </summary>
        public ToolStripMenuItem appMenuBkpntsDisableAllSource;
        public ToolStripMenuItem appMenuBkpntsEnableAllSource;
        public ToolStripMenuItem appMenuBkpntsDeleteAllScript;
        public ToolStripMenuItem appMenuBkpntsEnableAllComplex;
        public ToolStripMenuItem appMenuBkpntsDisableAllComplex;
        public ToolStripMenuItem appMenuBkpntsDeleteAllComplex;
        public ToolStripMenuItem appMenuBkpntsAllTargetsDisableAllSource;
        public ToolStripMenuItem appMenuBkpntsAllTargetsEnableAllSource;
        public ToolStripMenuItem appMenuBkpntsAllTargetsDeleteAllSource;
        public ToolStripMenuItem appMenuBkpntsAllTargetsDeleteAllScript;
        public ToolStripMenuItem appMenuBkpntsDeleteAllSource;
        public ToolStripMenuItem appMenuView______ChannelFrame;
        public ToolStripMenuItem appMenuView_____DcDcConverter;
        public ToolStripMenuItem appMenuView__________Injector;
        public ToolStripMenuItem appMenuView___________HBridge;
        public ToolStripMenuItem appMenuView___LoadMenu;
        public ToolStripMenuItem appMenuView___LoadHighSideUnr;
        public ToolStripMenuItem appMenuView___LoadHighSideReg;
        public ToolStripMenuItem appMenuView____LoadLowSideUnr;
        public ToolStripMenuItem appMenuView____LoadLowSideReg;
        public ToolStripSeparator appMenuSeparatorViewMc33816Loads;
        public ToolStripMenuItem appMenuView__________HsDriver;
        public ToolStripMenuItem appMenuView__________LsDriver;
        public ToolStripMenuItem appMenuView______CurrentSense;
        public ToolStripSeparator appMenuSeparatorViewMc33816;
        public ToolStripMenuItem appMenuView_____WaitTableRows;
        public ToolStripMenuItem appMenuView____________Vector;
        public ToolStripMenuItem appMenuView____________Busses;
        public ToolStripMenuItem appMenuFileProjectSave;
        public ToolStripMenuItem appMenuFileOpenExistingStateMachine;
        public ToolStripMenuItem appMenuFileOpenExistingVector;
        public ToolStripMenuItem appMenuFileOpenExistingLegacyProject;
        public ToolStripMenuItem appMenuFileWriteCodeCoverageStats;
        public ToolStripMenuItem appMenuFileWriteCodeLoadReport;
        public ToolStripMenuItem appMenuFileWriteSymbolTable;
        public ToolStripMenuItem appMenuFileWriteTraceBuffer;
        public ToolStripMenuItem appMenuFileProjectSaveAs;
        public ToolStripMenuItem appMenuFileSaveAllFiles;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem appMenuView____________Source;
        public ContextMenuStrip CircuitWinPopupMenu;
        public ToolStripMenuItem alignLeftToolStripMenuItem;
        public ToolStripMenuItem alignRightToolStripMenuItem;
        public ToolStripMenuItem modifyToolStripMenuItem;
        public ToolStripMenuItem fitToolStripMenuItem;
        public ToolStripMenuItem autoFitToolStripMenuItem;
        public ToolStripMenuItem removeElementToolStripMenuItem;
        public ToolStripMenuItem alignCenterToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// These are sixteen separate fields numbered 0 to 15. No array holds them, so code that
        /// wants one by number has to name each field itself.
        /// </summary>
        public ToolStripMenuItem value0ToolStripMenuItem;
        public ToolStripMenuItem value1ToolStripMenuItem;
        public ToolStripMenuItem value2ToolStripMenuItem;
        public ToolStripMenuItem value3ToolStripMenuItem;
        public ToolStripMenuItem value4ToolStripMenuItem;
        public ToolStripMenuItem value5ToolStripMenuItem;
        public ToolStripMenuItem value6ToolStripMenuItem;
        public ToolStripMenuItem value7ToolStripMenuItem;
        public ToolStripMenuItem value8ToolStripMenuItem;
        public ToolStripMenuItem value9ToolStripMenuItem;
        public ToolStripMenuItem value10ToolStripMenuItem;
        public ToolStripMenuItem value11ToolStripMenuItem;
        public ToolStripMenuItem value12ToolStripMenuItem;
        public ToolStripMenuItem value13ToolStripMenuItem;
        public ToolStripMenuItem value14ToolStripMenuItem;
        public ToolStripMenuItem value15ToolStripMenuItem;
        public ToolStripMenuItem addElementToolStripMenuItem;        
        private ToolStripMenuItem PopupMenuItemToggleListBuildOptions;
        private ToolStripMenuItem PopupMenuItemToggleListBuildTime;
        private ToolStripSeparator toolStripSeparator8;
        public ToolStripButton toolStripBtnEnterIdeEditMode;
        public ToolStripMenuItem appMenuEnterEditMode;
        public ToolStripMenuItem gotoCursorToolStripMenuItem;
        public ToolStripMenuItem toggleBreakpointToolStripMenuItem;
        public ToolStripMenuItem addWatchVariableAsWaveformMenuItem;
        public ToolStripSeparator toolStripSeparator9;
        public ToolStripSeparator toolStripSeparator11;
        public ToolStripSeparator toolStripSeparator6;
        public ToolStripSeparator toolStripSeparator61;
        public ToolStripMenuItem appMenuView____________IoPins;
        public ToolStripMenuItem appMenuView______________Dacs;
        public ContextMenuStrip localVarWindowPopupMenu;
        public ToolStripMenuItem nativeDisplayToolStripMenuItem;
        public ToolStripMenuItem decimalDisplayToolStripMenuItem;
        public ToolStripMenuItem hexDisplayToolStripMenuItem;
        public ToolStripSeparator toolStripSeparator101;
        public ToolStripMenuItem addLocalVariableAsWaveformMenuItem;
        public ToolStripMenuItem viewLocalVarInMemWinMenuItem;
        public ToolStripMenuItem bookmarkLocalVarInMemWinMenuItem;
        public ToolStripSeparator toolStripSeparator12;
        public ToolStripMenuItem nativeDisplayAllToolStripMenuItem;
        public ToolStripMenuItem decimalDisplayallToolStripMenuItem;
        public ToolStripMenuItem hexDisplayallToolStripMenuItem;
        public ToolStripSeparator toolStripSeparator28;
        public ToolStripMenuItem resetColumnsToolStripMenuItem;
        public ToolStripMenuItem closeToolStripMenuItem1;
        /// <summary>
        /// The four recent-file submenus, split by file kind, are private, so they can only be
        /// reached from MainForm code.
        /// </summary>
        private ToolStripMenuItem addToReferenceFolderPopupMenuItem;
        private ToolStripMenuItem appMenuMRUSource;
        private ToolStripMenuItem appMenuMRUScript;
        private ToolStripMenuItem appMenuMRUVector;
        private ToolStripMenuItem appMenuMRUOther;
        private ToolStripMenuItem appMenuBuildReloadAllTargetExes;
        private ToolStripMenuItem appMenuBuildReloadOneTargetExe;
        private ToolStripSeparator toolStripSeparator30;        
        /// <summary>
        /// The state machine popup items are public, and so are the toolbox buttons addStateBtn
        /// through reverseTransitionBtn further down. The two sets are separate objects, so
        /// enabling one does not affect the other.
        /// </summary>
        public ContextMenuStrip StateMachinePopupMenu;
        public ToolStripMenuItem propertiesSmPopupMenuItem;
        public ToolStripMenuItem fitSmPopupMenuItem;
        public ToolStripMenuItem autoFitSmPopupMenuItem;
        public ToolStripMenuItem editStateCodeSmPopupMenuItem;
        public ToolStripMenuItem copyTextSmPopupMenuItem;
        public ToolStripMenuItem reverseSmPopupMenuItem;
        public ToolStripMenuItem delStateSmPopupMenuItem;
        public ToolStripMenuItem addTransitionSmPopupMenuItem;
        public ToolStripMenuItem delTransitionSmPopupMenuItem;
        public ToolStripMenuItem addLoopbackSmPopupMenuItem;
        public ToolStripMenuItem gotoStateSmPopupMenuItem;
        private ToolStripSeparator toolStripSeparatorTransition;
        private ToolStripSeparator toolStripSeparatorState;
        private ToolStripSeparator toolStripSeparatorSmMisc;
        private ToolStripSeparator propertiesSmPopupMenuSeparator;
        public ToolStripMenuItem makeToolStripMenuItem;
        /// <summary>
        /// mainPanel is public, so other classes can add to or remove from its Controls collection.
        /// A control can have only one parent, so adding an existing control here removes it from
        /// its previous container.
        /// </summary>
        public Panel mainPanel;
        private TabControl projectTabControl;
        public TabPage toolsTabPage;
        public Button stateMachineSettingsBtn;
        public TextBox undoLogTextBox;
        public Button addStateBtn;
        public Button delStateBtn;
        public Button addTransitionBtn;
        public Button addLoopbackBtn;
        public Button deleteTransitionBtn;
        public Button reverseTransitionBtn;
        public TabPage projectTabPage;
        public TreeView projectTreeView;
        public TabPage buildOutputTabPage;
        private TextBox buildOutputTextBox;
        public TabPage watchTabPage;
        private ToolStripMenuItem tabControlPopupMenuNewVertical;
        private ToolStripMenuItem tabControlPopupMenuNewHorizontal;
        private ToolStripMenuItem tabControlPopupMenuClosePanel;
        private ToolStripSeparator tabControlSeparator1;
        public ToolStripMenuItem appMenuFileCreateNewAsmFile;
        public ToolStripMenuItem appMenuFileCreateNewCFile;
        public ToolStripMenuItem appMenuFileCreateNewHeaderFile;
        public ToolStripMenuItem appMenuFileCreateNewTextFile;
        private ToolStripMenuItem appMenuFileProjectNew;
        private ToolStripMenuItem appMenuFileOpenExistingProject;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemLVW;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemWTW;
        private ToolStripMenuItem occupyWorkshopToolStripMenuItemTBC;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemSMW;
        private ToolStripMenuItem exitToolStripMenuItem;
        public ContextMenuStrip channelFrameWindowPopupMenu;
        public ToolStripMenuItem nativeDisplayToolStripMenuItem1;
        public ToolStripMenuItem decimalDisplayToolStripMenuItem1;
        public ToolStripMenuItem hexDisplayToolStripMenuItem1;        
        public ToolStripMenuItem addChannelFrameVariableAsWaveformMenuItem;
        public ToolStripMenuItem viewChanFrameVarInMemWinMenuItem;
        public ToolStripMenuItem bookmarkChanFrameVarInMemWinMenuItem;        
        public ToolStripMenuItem nativeDisplayAllToolStripMenuItem1;
        public ToolStripMenuItem decimalDisplayallToolStripMenuItem1;
        public ToolStripMenuItem hexDisplayallToolStripMenuItem1;
        public ToolStripMenuItem resetColumnsToolStripMenuItem1;
        public ToolStripMenuItem closeToolStripMenuItem2;
        public ToolStripSeparator toolStripSeparator102;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemCFW;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemCIW;
        public ToolStripSeparator toolStripSeparator34;
        public ToolStripSeparator toolStripSeparator40;
        public ToolStripMenuItem savePopupMenuItem;
        public ToolStripMenuItem closeToolStripMenuItem3;
        public Button stateMachineHelpBtn;
        public Label toolboxHelpText;
        public ToolStripMenuItem appMenuHelpeTPUStateMachine;
        public ToolStripMenuItem appMenuHelpMc33816StateMachine;
        public ToolStripMenuItem appMenuHelpAsmGtm;
        public ToolStripMenuItem appMenuHelpAsm816;
        private ToolStripSeparator floatThisTabToolSeparator;
        private ToolStripMenuItem floatOrDockToolStripMenuItemSMW;
        public ToolStripSeparator floatThisTabWatchSeparator;
        public ToolStripMenuItem floatOrDockToolStripMenuItemWTW;
        public ToolStripMenuItem floatOrDockToolStripMenuItemLVW;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripSeparator toolStripSeparator23;
        public ToolStripMenuItem floatOrDockToolStripMenuItemCFW;
        private ToolStripMenuItem floatOrDockToolStripMenuItemTBC;
        public Button horizontalAlignBtn;
        public Button verticalAlignBtn;
        private ToolStripMenuItem windowSnapshotToolStripMenuItem;
        public ToolStripMenuItem copySnapshotToolStripMenuItem;
        public ToolStripMenuItem appMenuView___ScriptVariables;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripMenuItem closeToolStripMenuItem4;
        private ToolStripMenuItem closeToolStripMenuItem6;
        private ToolStripSeparator toolStripSeparator41;        
        private ToolStripSeparator toolStripSeparator42;
        /// <summary>
        /// The waveform popup items cover cursors, the auto min/max choices, moving waveforms, and
        /// docking. Most are public, so other classes can check or enable them to match the
        /// waveform window's state.
        /// </summary>
        public ContextMenuStrip WaveformWindowPopupMenu;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemWVW;
        public ToolStripMenuItem floatOrDockToolStripMenuItemWVW;
        public ToolStripMenuItem openWaveformCfgDlgPopupMenuItem;
        private ToolStripSeparator toolStripSeparator58;
        private ToolStripSeparator toolStripSeparator60;
        public ToolStripMenuItem autoMinMaxViewPopupMenuItem;
        public ToolStripMenuItem autoMinMaxCursorsPopupMenuItem;
        /// <summary>
        /// Auto min/max buffer exists both as this popup item and as
        /// autoMinMaxBufferToolStripMenuItem further down, next to the view and cursor variants
        /// declared earlier. Each is a separate object with its own Checked state.
        /// </summary>
        public ToolStripMenuItem autoMinMaxBufferPopupMenuItem;
        public ToolStripMenuItem moveWaveformUpToolStripMenuItem1;
        public ToolStripMenuItem moveWaveformDownToolStripMenuItem1;
        public ToolStripMenuItem equalizeHeightsPopupMenuItem;
        public ToolStripMenuItem turnWaveformOffPopupMenuItem;        
        private ToolStripSeparator toolStripSeparator57;
        public ToolStripMenuItem runToRightCursorPopupMenuItem;
        public ToolStripMenuItem centerAlignPopupMenuItem;
        public ToolStripMenuItem leftCursorPopupMenuItem;
        public ToolStripMenuItem contextCursorPopupMenuItem;
        public ToolStripMenuItem rightCursorPopupMenuItem;
        public ToolStripMenuItem currentCursorPopupMenuItem;
        public ToolStripMenuItem deltaCursorPopupMenuItem;
        public ToolStripMenuItem enableDisableAutoScrollPopupMenuItem;
        private ToolStripSeparator toolStripSeparator33;
        public ToolStripMenuItem autoMinMaxBufferToolStripMenuItem;
        public ToolStripSeparator toolStripSeparator44;
        public ToolStripMenuItem setToToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator35;
        public ToolStripMenuItem changeTitleToolStripMenuItem;
        public ToolStripMenuItem changeDiagramToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator43;
        public ToolStripMenuItem closeToolStripMenuItem7;
        public ToolStripMenuItem floatOrDockToolStripMenuItemCIW;
        public ToolStripMenuItem floatOrDockToolStripMenuItemDFP;
        private ToolStripMenuItem gotoDefinitionPopupMenuItem;
        private ToolStripMenuItem findReferencesPopupMenuItem;
        private ToolStripMenuItem addSymbolWatchMenuItem;
        private ToolStripMenuItem addSymbolWaveformMenuItem;
        public ContextMenuStrip memoryWindowPopupMenu;
        public ToolStripMenuItem pasteToolStripMenuItem;
        public ToolStripMenuItem toggleBookmarkMemWinPopupMenuItem;
        public ToolStripMenuItem nextBookmarkMemWinPopupMenuItem;
        public ToolStripMenuItem deleteAllBookmarksMemWinPopupMenuItem;
        /// <summary>
        /// The byte, word and quad addressing choices and the 8, 16 and 32 bit data sizes are
        /// declared three times: as memory window popup items here, as private submenu parents, and
        /// as the public appMenuItemOption items further down. The fields hold no link between the
        /// sets, so a choice shown as checked in one set is not checked in the others.
        /// </summary>
        public ToolStripMenuItem byteAddressingMemWinMenuItem;
        public ToolStripMenuItem wordAddressingMemWinMenuItem;
        public ToolStripMenuItem quadWordAddressingMemWinMenuItem;
        public ToolStripSeparator toolStripSeparator48;
        public ToolStripMenuItem addressingToolStripMenuItem;
        public ToolStripMenuItem dataSizeToolStripMenuItem;
        public ToolStripMenuItem _8bitsPerWordMemWinMenuItem;
        public ToolStripMenuItem _16bitsPerWordMemWinMenuItem;
        public ToolStripMenuItem _32bitsPerWordMemWinMenuItem;
        public ToolStripMenuItem toggleTextPopopMenuItem;
        public ToolStripMenuItem spaceToolStripMenuItem;
        /// <summary>
        /// Each of the three fc groups has eight items numbered 0 to 7. The popup group and the
        /// group with a trailing 1 are public; the group in between is private. Like the value
        /// items, they are separate fields with no array over them.
        /// </summary>
        public ToolStripMenuItem fc0PopupMenuItem;
        public ToolStripMenuItem fc1PopupMenuItem;
        public ToolStripMenuItem fc2PopupMenuItem;
        public ToolStripMenuItem fc3PopupMenuItem;
        public ToolStripMenuItem fc4PopupMenuItem;
        public ToolStripMenuItem fc5PopupMenuItem;
        public ToolStripMenuItem fc6PopupMenuItem;
        public ToolStripMenuItem fc7PopupMenuItem;
        public ToolStripSeparator toolStripSeparator45;
        public ToolStripMenuItem scrollToAddressToolStripMenuItem;
        private ToolStripMenuItem fc0ToolStripMenuItem;
        private ToolStripMenuItem fc1ToolStripMenuItem;
        private ToolStripMenuItem fc2ToolStripMenuItem;
        private ToolStripMenuItem fc3ToolStripMenuItem;
        private ToolStripMenuItem fc4ToolStripMenuItem;
        private ToolStripMenuItem fc5ToolStripMenuItem;
        private ToolStripMenuItem fc6ToolStripMenuItem;
        private ToolStripMenuItem fc7ToolStripMenuItem;
        private ToolStripMenuItem dataSizeToolStripMenuItem1;
        private ToolStripMenuItem spaceToolStripMenuItem1;
        private ToolStripMenuItem addressingToolStripMenuItem1;
        public ToolStripMenuItem appMenuItemOption8bitsPerData;
        public ToolStripMenuItem appMenuItemOption16bitsPerData;
        public ToolStripMenuItem appMenuItemOption32bitsPerData;
        public ToolStripMenuItem fc0ToolStripMenuItem1;
        public ToolStripMenuItem fc1ToolStripMenuItem1;
        public ToolStripMenuItem fc2ToolStripMenuItem1;
        public ToolStripMenuItem fc3ToolStripMenuItem1;
        public ToolStripMenuItem fc4ToolStripMenuItem1;
        public ToolStripMenuItem fc5ToolStripMenuItem1;
        public ToolStripMenuItem fc6ToolStripMenuItem1;
        public ToolStripMenuItem fc7ToolStripMenuItem1;
        public ToolStripMenuItem appMenuItemOptionByteAddressing;
        public ToolStripMenuItem appMenuItemOptionWordAddressing;
        public ToolStripMenuItem appMenuItemOptionQuadAddressing;
        public ToolStripMenuItem appMenuItemOptionToggleText;
        private ToolStripSeparator toolStripSeparator46;
        public ToolStripMenuItem appMenuItemOptionOpenScrollToDialog;
        public ToolStripSeparator toolStripSeparator49;
        public ToolStripMenuItem copyToolStripMenuItem;
        public ToolStripSeparator toolStripSeparator47;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemMWW;
        public ToolStripMenuItem floatOrDockToolStripMenuItemMWW;
        public ToolStripMenuItem closeToolStripMenuItem8;
        /// <summary>
        /// pasteBkpntToolStripMenuItem is private, while the cut and copy breakpoint items beside
        /// it are public, so only MainForm code can change the paste item.
        /// </summary>
        public ContextMenuStrip BkpntWindowPopupMenu;
        public ToolStripMenuItem disableBkpntToolStripMenuItem;
        public ToolStripMenuItem restartBkpntToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator50;
        public ToolStripMenuItem createNewBkpntToolStripMenuItem;
        public ToolStripMenuItem addConditionBkpntToolStripMenuItem;
        public ToolStripMenuItem modifyBkpntToolStripMenuItem;
        public ToolStripMenuItem combineBkpntToolStripMenuItem;
        public ToolStripMenuItem separateBkpntToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator51;
        public ToolStripMenuItem cutBkpntToolStripMenuItem;
        public ToolStripMenuItem copyBkpntToolStripMenuItem;
        private ToolStripMenuItem pasteBkpntToolStripMenuItem;
        public TabPage breakpointsTabPage;
        public ToolStripMenuItem viewWatchVarInMemWinMenuItem;
        public ToolStripMenuItem bookmarkWatchVarInMemWinMenuItem;         
        /// <summary>
        /// The trace popup offers re-running to a chosen trace line, to a thread start or to a
        /// thread item, plus bookmark, copy, select-all and write-to-file commands. Each is its own
        /// public field.
        /// </summary>
        public ContextMenuStrip traceWindowPopupMenu;
        public ToolStripMenuItem ReRunToThisTracePopupMenuItem;        
        private ToolStripSeparator toolStripSeparator52;
        public ToolStripMenuItem toggleBookmarkTraceWinPopupMenuItem;
        public ToolStripMenuItem nextBookmarkTraceWinPopupMenuItem;
        public ToolStripMenuItem deleteAllBookmarksTraceWinPopupMenuItem;
        private ToolStripSeparator toolStripSeparator53;        
        public ToolStripMenuItem copyTracePopupMenuItem;
        private ToolStripSeparator toolStripSeparator55;
        private ToolStripMenuItem floatOrDockToolStripMenuItemTRC;
        private ToolStripMenuItem occupyWorkshopToolStripMenuItemTRC;
        private ToolStripMenuItem closeToolStripMenuItem27;
        public ToolStripMenuItem selectAllTracePopupMenuItem;
        public ToolStripMenuItem writeToFileTracePopupMenuItem;
        public ToolStripMenuItem ReRunToWCThreadPopupMenuItem;
        public ToolStripMenuItem MoveWaveformWindowLeftCursorItem;
        public ToolStripMenuItem MoveWaveformWindowRightCursorItem;
        public ToolStripMenuItem ReRunToThreadStartPopupMenuItem;
        public ToolStripMenuItem copyFlyoverTextPopupMenuItem;
        private ToolStripSeparator toolStripSeparator54;
        public ToolStripMenuItem viewInMemoryWindowPopupMenuItem;
        private ToolStripMenuItem appMenuHelpVideoTutorials;
        private ToolStripMenuItem appMenuHelpTutorialProjects;
        private ToolStripMenuItem appMenuHelpTutorialWaveformWindow;
        private ToolStripMenuItem appMenuHelpTutorialMultipleTargetSimulation;
        private ToolStripMenuItem appMenuHelpTutorialStateMachineETpuCode;
        /// <summary>
        /// This progress bar is public. Its Value must stay between Minimum and Maximum; setting it
        /// outside that range throws ArgumentOutOfRangeException.
        /// </summary>
        public ToolStripProgressBar usageProgressBar;
        public ToolStripButton toolStripBtn_RunTestBed;

        public ContextMenuStrip RegisterWindowPopupMenu;
        public ToolStripMenuItem removePopupMenuItem;
        public ToolStripMenuItem cutRwPopupMenuItem;
        public ToolStripMenuItem copyRwPopupMenuItem;
        public ToolStripMenuItem pasteRwPopupMenuItem;
        public ToolStripMenuItem deletePopupMenuItem;
        public ToolStripMenuItem setEnumValuePopupMenuItem;
        public ToolStripSeparator toolStripSeparator56;
        public ToolStripMenuItem changeWindowNamepupMenuItem;
        public ToolStripMenuItem lineUpColumnsPopupMenuItem;
        public ToolStripMenuItem modePopupMenuItem;
        public ToolStripMenuItem duplicateWindowPopupMenuItem;
        public ToolStripMenuItem createNewWindowPopupMenuItem;
        public ToolStripMenuItem saveRwPopupMenuItem;
        public ToolStripMenuItem appMenuView_UserDefinedWindow;
        /// <summary>
        /// A ToolStripDropDownButton opens its drop-down when clicked and has no separate default
        /// action, unlike the ToolStripSplitButton at the end of this list.
        /// </summary>
        private ToolStripDropDownButton popWindowDropDownBtn;
        public ToolStripMenuItem occupyWorkshopToolStripMenuItemREG;
        public ToolStripMenuItem floatOrDockToolStripMenuItemREG;
        private ToolStripMenuItem PopupMenuItemClearOutputWindow;
        private ToolStripSeparator toolStripSeparator59;
        public ToolStripMenuItem moveToToolStripMenuItem;
        public ToolStripMenuItem moveToTopPopupMenuItem;
        public ToolStripMenuItem moveToBottomPopupMenuItem;
        private ToolStripSeparator toolStripSeparator62;
        public ToolStripMenuItem appMenuView_________CallStack;
        /// <summary>
        /// Forward is a plain ToolStripButton, so it raises only Click and has no list of targets.
        /// </summary>
        public ToolStripButton toolStripBtnEditContextForward;
        /// <summary>
        /// A ToolStripSplitButton has a button part that raises ButtonClick and an arrow part that
        /// opens its DropDownItems, so the back command has both a one-step action and a list. This
        /// button and the forward button are public, so other classes can enable or disable them.
        /// </summary>
        public ToolStripSplitButton toolStripSplitBtnEditContextBack;
    }
}

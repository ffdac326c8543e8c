/*
 * Shows the simulator's trace logs as a fixed number of text lines in a read-only rich text box,
 * with a narrow marker bar on the right that maps the whole log list onto its height. Position is
 * held in two integers, _firstLogNumInWindow (which can be negative, leaving placeholder lines
 * above log 0) and _currentWindowLine. Every key, wheel, pan, marker-bar or context change adjusts
 * them and then calls FillWindowText, which redraws every line, updates the buttons and can
 * publish a new context time to the other tabs. The selection is held as two unique ordered log
 * indices, so it survives changes to the enabled log list. Most actions come as a Do… method
 * taking IsDo: IsDo.No only reports whether the action is available, which sets button and popup
 * menu enablement, and IsDo.Yes also performs it. Rerun actions reset the simulation when the
 * target time is not later than the current time, then set a goto time and run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security;
using System.Windows.Forms;
using DevTool.Source.Forms;

namespace DevTool
{
    /// <summary>
    /// Built only through CreateTraceWindow, which calls ChangeFont after the constructor;
    /// FillWindowText needs the fonts and the window line count that ChangeFont sets up through
    /// DoResize.
    /// </summary>
    public class TraceWindow : TabPageInfo, IDisposable
    {
        public static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Open only between DoWriteTraceToFile starting a write and WriteDelegate,
        /// CloseStreamWriter or Dispose closing it; it is set back to null whenever it is closed.
        /// </summary>
        private StreamWriter _traceStreamWriter = null;
        private FileName _traceWriteFileName = new FileName();
        private ToolTip _toolTip = new ToolTip();
        private string _lastToolTipStr = "";           // to prevent flickering
        private int _currentWindowLine = -1;            // 0 based, can be -1 if not valid
        private Point _mouseDownScreenPoint = new Point(0, 0);
        private const int MAX_COPY_LINES = 1000;        // if fewer lines, then don't bother with progress bar
        private CheckBox _activeTargetBtn = new CheckBox();
        /// <summary>
        /// Accumulates clipboard text across CopyDelegate time slices; set to null when a copy
        /// finishes or is cancelled.
        /// </summary>
        private string _copyStr = "";
        /// <summary>
        /// Selection ends are stored as unique ordered log indices rather than log numbers, so the
        /// selection stays on the same logs when the enabled log list changes; equal values mean
        /// one selected log.
        /// </summary>
        private long _firstSelectedUniqueId = -1;       // -1 if not valid
        private long _lastSelectedUniqueId = -1;        // -1 if not valid
        private const int BTN_SPACING = 4;
        private const int GAP_WIDTH = 14;   // spacing between group of buttons
        private const int BTN_HEIGHT = 19;
        private const int BTN_TOP = 1;
        /// <summary>
        /// The logs currently shown, rebuilt from _traceDisplayEnabler whenever target or type
        /// enablement changes; almost every TraceBuffer lookup here takes this list, so a log
        /// number only has meaning relative to it.
        /// </summary>
        private List<TraceChannelList> _enabledLogList = new List<TraceChannelList>();
        /// <summary>
        /// Starts with _contextTraceView and gains bookmark views; DeleteAllBookmarks rebuilds it
        /// with just the context view, and the bookmark methods treat a count of 1 as having no
        /// bookmarks.
        /// </summary>
        private List<TraceView> _viewList = new List<TraceView>();
        private RichTextBox _richTextBox;
        /// <summary>
        /// Set by DoResize from measured line positions and stays 0 until the first resize, so all
        /// window line arithmetic relies on DoResize having run.
        /// </summary>
        private int _numWindowLines;    // number of lines this window can display
        /// <summary>
        /// Restored by PageUp when the cursor is on the last window line; recorded when a PageDown
        /// stops at the end of the list.
        /// </summary>
        private int _lastPageDownWindowLine;   // Win Line before the trace window was scrolled
        private int _lastPageUpWindowLine;
        private Point _selectStartPoint;
        private Point _selectEndPoint;
        /// <summary>
        /// _isMaybePanning is set by a plain left press and turns into _isPanning only if the pan
        /// timer fires while the mouse is still on the same line; mouse up clears both.
        /// </summary>
        private bool _isPanning;
        private bool _isMaybePanning;
        private bool _isShiftKeyPressedOnMouseDown;
        private DateTime _mouseDownTime;
        private int _startPanningFirstLogNumInWindow;
        private int _startPanningWindowLine;
        /// <summary>
        /// True while FillWindowText colours lines through Select calls, so HandleSelectionChanged
        /// leaves those selections alone.
        /// </summary>
        private bool _isInFillWindow;
        private PictureBox _markerPictureBox;
        private Font _boldFont;
        private Font _normalFont;
        private int _firstLogNumInWindow;
        /// <summary>
        /// Last view the user settled on, saved by MoveCurrentLine and by Refresh while running,
        /// and reapplied by RestorePreservedView after a resize or an enablement change.
        /// </summary>
        private TraceView _lastUserView;
        private TraceEnabler _traceDisplayEnabler;
        private int _btnCnt;
        private const TimeUnits DEFAULT_TIME_UNITS = TimeUnits.TimeUnitsUs;
        private TimeUnits _timeUnits = TimeUnits.TimeUnitsUs;
        private const int DEFAULT_LEADING_DIGITS = 6;
        private int _leadingDigits = DEFAULT_LEADING_DIGITS;
        private const int DEFAULT_TRAILING_DIGITS = 3;
        private int _trailingDigits = DEFAULT_TRAILING_DIGITS;

        /// <summary>
        /// Column switches passed to TraceData.GetLogStr for every displayed, copied or written
        /// line; SaveProject writes each one only when it differs from the initial value set here.
        /// </summary>
        private DisplayLogNum _displayLogNum = DisplayLogNum.No;
        private DisplayChan _displayChan = DisplayChan.Yes; // the whole point of a TraceWindow
        private DisplayClass _displayClass = DisplayClass.No;
        private DisplayThread _displayThread = DisplayThread.No;
        private DisplayCodeAddr _displayCodeAddr = DisplayCodeAddr.No;
        private DisplaySrlSgl _displaySrlSgl = DisplaySrlSgl.No;
        private DisplayRdWrAddr _displayRdWrAddr = DisplayRdWrAddr.No;
        private DisplayDisAsm _displayDisAsm = DisplayDisAsm.Yes; // initially Yes because of TracePipe data
        private const int DEFAULT_PADDING = 10;        // before calling ResetPadding(), must account for the display widths
        /// <summary>
        /// Passed by reference to GetLogStr for each displayed line, so its value carries from line
        /// to line until ResetPadding sets it again from the column options.
        /// </summary>
        private int _worstCasePadding = DEFAULT_PADDING;
        /// <summary>
        /// The one context view; it is updated in place with SetTo, so the reference held in
        /// _viewList stays valid.
        /// </summary>
        TraceView _contextTraceView = new TraceView(TraceViewType.Context);
        private Button _optionsBtn;
        private Button _prevThreadBtn;
        private Button _nextTheadBtn;
        private Button _prevLogBtn;
        private Button _nextLogBtn;
        private Button _runToThreadStartBtn;
        private Button _runToContextTimeBtn;
        private Button _runToProjectedTimeBtn;
        private Button _moveLftScopeCursorBtn;
        private Button _moveRhtScopeCursorBtn;
        private CheckBox _synchAutoScrollTraceCheckBox;
        private CheckBox _synchAutoScrollCodeCheckBox;
        /// <summary>
        /// Set once FillWindowTextWhileRunning has written its placeholder text, so later refreshes
        /// during the same run skip rewriting it; any normal fill or resize clears it.
        /// </summary>
        private bool _wasRuning = false;
        /// <summary>
        /// The disabled button whose tooltip HandleTabPageMouseMove is currently showing by hand.
        /// </summary>
        private Button _currentToolTipButton = null;
        private TraceData _lastTraceData = null;   // used to prevent unnecessary work when the simulation is running
        private Pen _hashPen = new Pen(Lookup.ColorTraceHashPen, 2 * 1);
        /// <summary>
        /// Marker bar geometry in pixels: GAP_Y is the top and bottom margin and half the height of
        /// the current-view band, and context and bookmark markers have their own heights.
        /// </summary>
        private const int GAP_Y = 5;
        private const int _currentMarkerHeight = 10;
        private const int _bookmarkMarkerHeight = 4;
        private const int _contextMarkerHeight = 2;
        private const int _clickablePixelsDistance = 5;
        private const int MARKER_SNAP_DISTANCE_Y = 15;  // number of pixels that the mouse's Y value can be from a marker's Y value and be a hit.
        /// <summary>
        /// Marker bar drag state, mirroring the pan state: _isMaybeScrolling is set after mouse
        /// down and becomes _isScrolling once the timer fires; the stopwatch throttles window moves
        /// while dragging.
        /// </summary>
        private bool _isScrolling = false;
        private TorveZo _scrollStopWatch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint); 
        private bool _isMaybeScrolling;
        /// <summary>
        /// Last view scrolled to; GotoNextBookmark continues from it.
        /// </summary>
        private TraceView _lastGotoNextView;
        /// <summary>
        /// One-shot timers: each is created with a 330 ms delay, and its own handler disposes it on
        /// the first tick.
        /// </summary>
        private System.Threading.Timer _panCallback;
        private System.Threading.Timer _scrollCallback;
        /// <summary>
        /// Log range spread over the marker bar height while drag-scrolling, limited to
        /// _maxScrollRange logs around the first window log so each pixel covers fewer logs.
        /// </summary>
        private int _scrollStartLogNum;
        private int _scrollMinLogNum;
        private int _scrollMaxLogNum;
        private int _maxScrollRange = 1 * 1024;

        private string _lastTooltipString = "";
        /// <summary>
        /// Static, so the AutoRun and NoEnvFile warning appears once per process rather than once
        /// per trace window.
        /// </summary>
        private static bool _autoRunNoEnvFileWarning = false;

        /// <summary>
        /// Parameterless delegate used to hand timer callbacks to the UI thread through
        /// BeginInvoke.
        /// </summary>
        private delegate void DelegateDefinition();

        /// <summary>
        /// Lays out a toolbar of image buttons and check boxes from left to right, using btnLeft as
        /// a running x position. It then places the rich text box below the toolbar and the marker
        /// picture box along the right edge, and wires all handlers. Target check boxes are made
        /// for every target, but they are only placed on the page when the project has more than
        /// one target.
        /// </summary>
        private TraceWindow(TabPage tabPage, TabControl defaultTabControl)
            : base(tabPage, TabPageMgr.TabType.TraceWin, defaultTabControl)
        {
            List<string> nameList = ProjectFile.GetTargetNameList();
            bool isMulti = 1 < nameList.Count;
            int borderRightSide = 10;
            int btnLeft = 1;
            tabPage.DoubleClick += OptionsBtn_Click;
            tabPage.Enter += HandleEnter;
            _viewList.Add(_contextTraceView);   // initially, the _viewList always contains the _contextTraceView

            // Main-form menu items are shared by every tab, so each trace window subscribes here
            // and Close unsubscribes the same set; the handlers check that this window is the
            // active tab before acting.
            MainForm.Form.appMenuEditCopy1.Click           += HandleCopyClick;
            MainForm.Form.appMenuEditCopy2.Click           += HandleCopyClick;
            MainForm.Form.copyTracePopupMenuItem.Click     += HandleCopyClick;
            MainForm.Form.selectAllTracePopupMenuItem.Click += HandleSelectAllClick;
            MainForm.Form.appMenuEditSelectAll.Click       += HandleSelectAllClick;
            MainForm.Form.writeToFileTracePopupMenuItem.Click += HandleWriteToFileClick;
            MainForm.Form.copyFlyoverTextPopupMenuItem.Click += HandleCopyFlyoverClick;
            MainForm.Form.viewInMemoryWindowPopupMenuItem.Click += HandleViewInMemoryWindowClick;
            
            // BOOKMARKS
            MainForm.Form.appMenuEditBookmarkToggle.Click            += ToggleBookmarkToolStripMenuItem_Click;
            MainForm.Form.toggleBookmarkTraceWinPopupMenuItem.Click  += ToggleBookmarkToolStripMenuItem_Click;
            MainForm.Form.nextBookmarkTraceWinPopupMenuItem.Click    += NextBookmarkToolStripMenuItem_Click;
            MainForm.Form.deleteAllBookmarksTraceWinPopupMenuItem.Click += HandleDeleteAllBookmarksMenuItemClick;

            // GO TO TIME 
            MainForm.Form.ReRunToThisTracePopupMenuItem.Click        += ReRunToThisTracePopupMenuItem_Click;
            MainForm.Form.ReRunToThreadStartPopupMenuItem.Click      += ReRunToThisThreadStartPopupMenuItem_Click;
            MainForm.Form.ReRunToWCThreadPopupMenuItem.Click         += ReRunToThisWcThreadPopupMenuItem_Click;

            // MOVE WAVEFORM WINDOW'S CURSORS TO THIS TIME
            MainForm.Form.MoveWaveformWindowLeftCursorItem.Click     += MoveCursorToThisPopupMenuItem_Click;
            MainForm.Form.MoveWaveformWindowRightCursorItem.Click    += MoveCursorToThisPopupMenuItem_Click;

            // START ADDING CONTROLS
            _optionsBtn = CreateOneBtn(
                Properties.Resources.TraceOptionsBtn,
                ref btnLeft, "Click here to open the 'Trace Options' dialog box", new EventHandler(OptionsBtn_Click));
            btnLeft += GAP_WIDTH;

            _synchAutoScrollTraceCheckBox = new CheckBox()
            {
                AutoSize = true,
                Checked = true,
                Location = new Point(btnLeft, BTN_TOP),
                Name = "Synch",
                Size = new System.Drawing.Size(MARKER_SNAP_DISTANCE_Y, BTN_HEIGHT),
                TabIndex = 8,
                Text = "Synch Trace",

                UseVisualStyleBackColor = true
            };
            string str =
                 "As the vertical (yellow) context cursor is scrolled in the waveform window," + NL +
                 "automatically scrolls this trace window to keep the 'Context Time' in view";
            _toolTip.SetToolTip(_synchAutoScrollTraceCheckBox, str);
            // Clicking a synch box goes through the same handler as the target boxes, which
            // rebuilds the log list, restores the preserved view and updates the tab text.
            _synchAutoScrollTraceCheckBox.Click += HandleTargetBtnClicked;
            _tabPage.Controls.Add(_synchAutoScrollTraceCheckBox);
            btnLeft += _synchAutoScrollTraceCheckBox.Width + 5; 

            _synchAutoScrollCodeCheckBox = new CheckBox()
            {
                AutoSize = true,
                Checked = true,
                Location = new Point(btnLeft, BTN_TOP),
                Name = "Synch",
                Size = new System.Drawing.Size(MARKER_SNAP_DISTANCE_Y, BTN_HEIGHT),
                TabIndex = 8,
                Text = "Synch Code"
                 
            };
            string str2 =
                 "Auto-scrolls the code to synch with the selected trace data from this window";
            _toolTip.SetToolTip(_synchAutoScrollCodeCheckBox, str2);
            _synchAutoScrollCodeCheckBox.UseVisualStyleBackColor =true;
            _synchAutoScrollCodeCheckBox.Click += HandleTargetBtnClicked;
            _tabPage.Controls.Add(_synchAutoScrollCodeCheckBox);
            btnLeft += _synchAutoScrollCodeCheckBox.Width;
            btnLeft += GAP_WIDTH;

            // log scroll buttons
            EventHandler scopeBtnEvent = new EventHandler(ScopeBtn_Click);
            // All four navigation buttons share ScopeBtn_Click, and FindLogBtn tells them apart by
            // reference.
            _prevThreadBtn = CreateOneBtn(Properties.Resources.FindPrevThreadStartBtn, ref btnLeft, "Scroll to the previous thread start", scopeBtnEvent);
            _nextTheadBtn  = CreateOneBtn(Properties.Resources.FindNextThreadStartBtn, ref btnLeft, "Scroll to the next thread start", scopeBtnEvent);
            _prevLogBtn    = CreateOneBtn(Properties.Resources.FindPrevSameBtn, ref btnLeft, "Scroll to the previous log of the same type as the currently-selected log", scopeBtnEvent);
            _nextLogBtn    = CreateOneBtn(Properties.Resources.FindNextSameBtn, ref btnLeft, "Scroll to the next log of the same type as the currently-selected log", scopeBtnEvent);
            btnLeft += GAP_WIDTH;

             // execute-btns
            EventHandler runToBtnsEvent = new EventHandler(RunToBtn_Click);
           // The run-to and cursor buttons share RunToBtn_Click, which dispatches on the sender
           // reference.
           _runToThreadStartBtn = CreateOneBtn(Properties.Resources.RunToThreadStart, ref btnLeft, "Run to the thread start time", runToBtnsEvent);
           _runToContextTimeBtn = CreateOneBtn(Properties.Resources.WaveformImageGotoContext, ref btnLeft, "Run to the context time", runToBtnsEvent);
           _runToProjectedTimeBtn = CreateOneBtn(Properties.Resources.RunToProjectedTime, ref btnLeft, "Run to the projected time", runToBtnsEvent);
            btnLeft += GAP_WIDTH;

           // Move Waveform Window's Cursor buttons
           _moveLftScopeCursorBtn = CreateOneBtn(Properties.Resources.MoveLeftCursorToTime, ref btnLeft, "move_to_projected_time", runToBtnsEvent);
           _moveRhtScopeCursorBtn = CreateOneBtn(Properties.Resources.MoveRightCursorToTime, ref btnLeft, "move_to_projected_time", runToBtnsEvent);

            // display specific target button
            _activeTargetBtn.AutoSize = true;
            _activeTargetBtn.Location = new Point(btnLeft, BTN_TOP);
            _activeTargetBtn.Name = "activeTargetBtn";
            _activeTargetBtn.Size = new System.Drawing.Size(MARKER_SNAP_DISTANCE_Y, BTN_HEIGHT);
            _activeTargetBtn.AutoSize = true;
            _activeTargetBtn.TabIndex = 2;
            _activeTargetBtn.TabStop = true;
            _activeTargetBtn.Text = "Active";
            _toolTip.SetToolTip(_activeTargetBtn, "Selects trace data display of just the active target");
            _activeTargetBtn.UseVisualStyleBackColor = true;
            _activeTargetBtn.CheckStateChanged += HandleActiveTargetBtnChanged;
            // With a single target, the Active box and the target boxes are created but never
            // added to the page, so they take no toolbar space; the enabler still receives the
            // full check box list.
            if (isMulti)
            {
                _tabPage.Controls.Add(_activeTargetBtn);
                btnLeft += _activeTargetBtn.Width + 5;
            }
            _activeTargetBtn.Checked = false;
            List<CheckBox> targetBtnList = new List<CheckBox>();
            foreach (string targetName in nameList)
            {
                CheckBox btn = new CheckBox();
                btn.AutoSize = true;
                btn.Checked = true;
                btn.Location = new Point(btnLeft, BTN_TOP);
                btn.Name = "target" + targetName + "Btn";
                btn.Size = new System.Drawing.Size(MARKER_SNAP_DISTANCE_Y, BTN_HEIGHT);
                btn.TabIndex = 8;
                btn.Text = targetName;
                string str4 = "Selects display of target  "+targetName+"'s  trace data";
                _toolTip.SetToolTip(btn, str4);
                btn.UseVisualStyleBackColor = true;
                btn.Click += HandleTargetBtnClicked;

                if (isMulti)
                {
                    _tabPage.Controls.Add(btn);
                    btnLeft += btn.Width + 5;
                }
                targetBtnList.Add(btn);
            }
            _traceDisplayEnabler = new TraceEnabler(targetBtnList);  

            // Only a horizontal scroll bar is shown: vertical movement is done by this class
            // through _firstLogNumInWindow, and the box only ever holds _numWindowLines lines.
            _richTextBox = new RichTextBox()
            {
                Location = new Point(1, BTN_TOP + BTN_HEIGHT + 1),
                Name = "aliasEdit",
                Size = new System.Drawing.Size(_tabPage.Width - borderRightSide - 2, _tabPage.Height - 1 - 1),
                TabIndex = 0,
                Visible = true,
                Multiline = true,
                WordWrap = false,
                ScrollBars = RichTextBoxScrollBars.ForcedHorizontal,
                ReadOnly = true,
                BackColor = Lookup.ColorTraceBackgroundColor,
                Anchor = AnchorStyles.Top |
                        AnchorStyles.Bottom |
                        AnchorStyles.Left |
                        AnchorStyles.Right,
                ContextMenuStrip = MainForm.Form.traceWindowPopupMenu
            };
            tabPage.Controls.Add(_richTextBox);

            // The marker bar is borderRightSide pixels wide at the right edge, the strip the text
            // box leaves free.
            int markerTop = 1;
            int markerBtm = _tabPage.Height - 2;

            int markerWidth = borderRightSide;
            int markerLeft = _tabPage.Width - markerWidth;

            _markerPictureBox = new PictureBox();
            _tabPage.Controls.Add(_markerPictureBox);
            _markerPictureBox.BackColor = Lookup.ColorTraceBackground;
            _markerPictureBox.Cursor = Cursors.Cross;
            _markerPictureBox.Location = new Point(markerLeft, markerTop);
            _markerPictureBox.Name = "pictureBox";
            _markerPictureBox.Size = new Size(markerWidth, markerBtm);
            _markerPictureBox.TabIndex = 21;
            _markerPictureBox.TabStop = false;
            _toolTip.SetToolTip(_markerPictureBox, "TBD");
            _markerPictureBox.Anchor = AnchorStyles.Top |
                AnchorStyles.Bottom |
                AnchorStyles.Right;
            _markerPictureBox.MouseMove += HandleMarkersMouseMove;
            _markerPictureBox.Paint += HandlePaintMarkers;
            _markerPictureBox.MouseDown += HandleMarkersMouseDown;
            _markerPictureBox.MouseUp += HandleMarkersMouseUp;

            _tabPage.Resize += HandleResize;

            // register event handlers
            _tabPage.MouseMove += HandleTabPageMouseMove;
            _richTextBox.MouseMove += HandleMouseMove;
            _richTextBox.MouseDown += HandleMouseDown;
            _richTextBox.MouseUp += HandleMouseUp;
            _richTextBox.KeyDown += HandleKeyDown;
            _richTextBox.SelectionChanged += HandleSelectionChanged;

            // The wheel is routed through KeystrokeHandler as PageUp or PageDown with a smaller
            // page size.
            _richTextBox.MouseWheel += HandleMouseWheel;

            // Enable the display of all trace types of every target.
            foreach (int targetIndex in ProjectFile.GetTargetIntList())
            {
                this._traceDisplayEnabler.EnableDisableAllTargetTraceTypes(targetIndex, true);
            }

            _enabledLogList = _traceDisplayEnabler.MakeAllEnabledLogList();
            SetTabPageText();

            // Shown at most once per process, when both command line options are set.
            if (CmdLine.AutoRun && CmdLine.NoEnvFile && !_autoRunNoEnvFileWarning)
            {
                _autoRunNoEnvFileWarning = true;
                Gasket.TitleMessage("Missing Trace Data Due to  '-AutoRun'  and  '-NoEnvFile'",
                                    "The trace data does not go back to the start of the simulation because " + 
                                    "the simulation was started with command line optons  '-AutoRun'  and  '-NoEnvFile'. " +
                                    "The simulation will need to be reset and rerun in order to view all of the trace data. ",
                                    GasketMsgFont.GMT_FontDefault);
            }
        }

        // This is called by Dispose()
        protected virtual void Dispose(bool disposing)
        {
            // Only managed objects are held, so nothing is released when disposing is false. The
            // writer close is wrapped so that a failing close or flush cannot stop the rest of
            // disposal.
            if (disposing)
            {
                // Release all Managed Objects.
                _richTextBox.Dispose();
                _toolTip.Dispose();
                _activeTargetBtn.Dispose();
                _markerPictureBox.Dispose();
                _boldFont.Dispose();
                _normalFont.Dispose();
                _synchAutoScrollTraceCheckBox.Dispose();
                _synchAutoScrollCodeCheckBox.Dispose();
                _hashPen.Dispose();
                if (_panCallback != null)
                {
                    _panCallback.Dispose();
                }
                if (_scrollCallback != null)
                {
                    _scrollCallback.Dispose();
                }

                if (_traceStreamWriter != null)
                {
                    try
                    {
                        _traceStreamWriter.Close();                    
                    }
                    catch
                    {
                        // DO NOTHING 
                    }
                    _traceStreamWriter = null;
                }
            }
        } // Dispose(bool disposing)

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unsubscribes exactly the main-form items the constructor subscribed to; any handler left
        /// attached would keep this window reacting to shared menu clicks after its tab closes. The
        /// option and navigation buttons are then disposed together with their images.
        /// </summary>
        public override void Close()
        {
            MainForm.Form.appMenuEditCopy1.Click               -= HandleCopyClick;
            MainForm.Form.appMenuEditCopy2.Click               -= HandleCopyClick;
            MainForm.Form.copyTracePopupMenuItem.Click         -= HandleCopyClick;
            MainForm.Form.selectAllTracePopupMenuItem.Click    -= HandleSelectAllClick;
            MainForm.Form.appMenuEditSelectAll.Click           -= HandleSelectAllClick;
            MainForm.Form.writeToFileTracePopupMenuItem.Click  -= HandleWriteToFileClick;
            MainForm.Form.copyFlyoverTextPopupMenuItem.Click   -= HandleCopyFlyoverClick;
            MainForm.Form.viewInMemoryWindowPopupMenuItem.Click -= HandleViewInMemoryWindowClick;

            // BOOKMARKS
            MainForm.Form.appMenuEditBookmarkToggle.Click           -= this.ToggleBookmarkToolStripMenuItem_Click;
            MainForm.Form.toggleBookmarkTraceWinPopupMenuItem.Click -= this.ToggleBookmarkToolStripMenuItem_Click;
            MainForm.Form.nextBookmarkTraceWinPopupMenuItem.Click   -= this.NextBookmarkToolStripMenuItem_Click;
            MainForm.Form.deleteAllBookmarksTraceWinPopupMenuItem.Click -= this.HandleDeleteAllBookmarksMenuItemClick;

            // GO TO TIME 
            MainForm.Form.ReRunToThisTracePopupMenuItem.Click        -= this.ReRunToThisTracePopupMenuItem_Click;
            MainForm.Form.ReRunToThreadStartPopupMenuItem.Click      -= this.ReRunToThisThreadStartPopupMenuItem_Click;
            MainForm.Form.ReRunToWCThreadPopupMenuItem.Click         -= this.ReRunToThisWcThreadPopupMenuItem_Click;

            // MOVE WAVEFORM WINDOW'S CURSORS TO THIS TIME
            MainForm.Form.MoveWaveformWindowLeftCursorItem.Click     -= MoveCursorToThisPopupMenuItem_Click;
            MainForm.Form.MoveWaveformWindowRightCursorItem.Click    -= MoveCursorToThisPopupMenuItem_Click;

            // dispose of buttons
            RemoveOneButton(_optionsBtn);
            RemoveOneButton(_prevThreadBtn);
            RemoveOneButton(_nextTheadBtn);
            RemoveOneButton(_prevLogBtn);
            RemoveOneButton(_nextLogBtn);
        }

        /// <summary>
        /// Creates a flat image button sized to its bitmap at btnLeft, adds it to the tab page and
        /// advances btnLeft by its width plus BTN_SPACING. Example: a 20 px wide image at btnLeft
        /// 30 leaves btnLeft at 54. The _btnCnt counter keeps the control names unique.
        /// </summary>
        private Button CreateOneBtn(Bitmap bitmap, ref int btnLeft, string toolTipText, EventHandler eventHandler)
        {
            Image resourceImage = bitmap;
            Button btn = new Button();
            btn.FlatAppearance.BorderSize = 0;
            btn.FlatStyle = FlatStyle.Flat;
            btn.Image = resourceImage;
            btn.Location = new Point(btnLeft, BTN_TOP);
            btn.Name = "Btn" + _btnCnt++.ToString();
            btn.Size = new System.Drawing.Size(resourceImage.Width, resourceImage.Height);
            btn.UseVisualStyleBackColor = false; // true gives a 3-d on mouse as if over the button
            _toolTip.SetToolTip(btn, toolTipText);
            btn.Click += eventHandler;
            _tabPage.Controls.Add(btn);
            btnLeft += btn.Width + BTN_SPACING;
            return btn;
        }
        /// <summary>
        /// Disposes the button image before the button, and accepts a null button or a null image.
        /// </summary>
        private void RemoveOneButton(Button b)
        {
            if (b != null)
            {
                if (b.Image != null)
                {
                    b.Image.Dispose();
                } 
                b.Dispose();
            }
        }

        public void HandleCopyFlyoverClick(object sender, EventArgs ea)
        {
            DoCopyFlyoverHint(IsDo.Yes);
        }

        public void HandleViewInMemoryWindowClick(object sender, EventArgs ea)
        {
            DoViewVariableInMemoryWindow(IsDo.Yes);
            ShowNotAvailableIfRunningMsg("'View in Memory Window'", IsDo.Yes);
        }

        public void HandleWriteToFileClick(object sender, EventArgs ea)
        {
            if (PASSFAIL.PASS != ShowNotAvailableIfRunningMsg("'Write to File'", IsDo.Yes))
            {
                return;
            }
            MainForm.CreateNewDialog("", UniversalFileType.TraceLog, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
        }

        public void HandleSelectAllClick(object sender, EventArgs ea)
        {
            DoSelectAll(IsDo.Yes);
        }

        public void HandleCopyClick(object sender, EventArgs ea)
        {
            // Refused while the simulation is running or when another tab is active; a message
            // appears only in the running case.
            if (PASSFAIL.PASS != ShowNotAvailableIfRunningMsg("'Copy'", IsDo.Yes))
            {
                return;
            }
            DoCopy(IsDo.Yes);
        }

        /// <summary>
        /// The menu item is shared, so only the trace window on the active tab responds; the time
        /// output is not needed here.
        /// </summary>
        private void ReRunToThisTracePopupMenuItem_Click(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() != _tabPage)
            {
                // Something is wrong, the mouse should be in this tab's page. User thinks he right-clicked here, and selected menu event(s)
                return;
            }
            BrateRen.U96 dummyTime;
            DoRerunToLog(out dummyTime, IsDo.Yes);
        }

        private void ReRunToThisThreadStartPopupMenuItem_Click(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() != _tabPage)
            {
                // Something is wrong, the mouse should be in this tab's page. User thinks he right-clicked here, and selected menu event(s)
                return;
            }
            BrateRen.U96 dummyTime;
            DoReRunToThisThreadStart(IsDo.Yes, out dummyTime);
        }

        private void ReRunToThisWcThreadPopupMenuItem_Click(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() != _tabPage)
            {
                // Something is wrong, the mouse should be in this tab's page. User thinks he right-clicked here, and selected menu event(s)
                return;
            }
            BrateRen.U96 dummyWcTime;
            DoReRunToWcThread(IsDo.Yes, out dummyWcTime);
        }

        private void MoveCursorToThisPopupMenuItem_Click(object sender, EventArgs e)
        {
            if (TabPageMgr.GetActiveTabPage() != _tabPage)
            {
                // Something is wrong, the mouse should be in this tab's page. User thinks he right-clicked here, and selected menu event(s)
                return;
            }
            // Both cursor menu items share this handler, and the sender decides which cursor
            // moves.
            VerticalCursor verticalCursor = sender == MainForm.Form.MoveWaveformWindowLeftCursorItem ? VerticalCursor.Left : VerticalCursor.Right;
            string dummyMenuText;
            string dummyToolTipText;
            DoMoveWaveformWindowCursor(IsDo.Yes, verticalCursor, out dummyMenuText, out dummyToolTipText);
        }

        // Returns PASS is "this" log exists and the simulator is stopped
        private PASSFAIL DoRerunToLog(out BrateRen.U96 contextTime, IsDo isDo)
        {
            // Uses the log on the current window line: contextTime gets its time and, for
            // IsDo.Yes, the simulation is reset and rerun to it. Fails while running, when another
            // tab is active for IsDo.Yes, or when the current line holds no log, such as a
            // placeholder line above log 0.
            contextTime = new BrateRen.U96();
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("R-Run to Log", isDo))
            {
                return PASSFAIL.FAIL;
            }
            PASSFAIL rtn = PASSFAIL.FAIL;
            TraceData mouseHoverTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (mouseHoverTraceData != null)
            {
                contextTime = mouseHoverTraceData.GetTime();
                if (IsDo.Yes == isDo)
                {
                    ResetAndRunToTime(contextTime, mouseHoverTraceData);
                }
                rtn = PASSFAIL.PASS;
            }
            return rtn;
        }

        /// <summary>
        /// Reruns the simulation to gotoTime. A time at or before the current time can only be
        /// reached from the start, so the simulation is reset first; a later time is reached by
        /// running on. Example: with the current time at 50 µs, a goto to 20 µs resets and a goto
        /// to 80 µs does not.
        /// </summary>
        private void DoGotoTime(BrateRen.U96 gotoTime)
        {
            BrateRen.U96 currentTime;
            Gasket.GetCurrentTime(out currentTime);

            if (gotoTime <= currentTime)
            {
                // Since the simulator is running to a time earlier than now, we need to do the only way
                // of running early, which is to do a Reset.
                RunMgr.HandleRunCommand(_form.toolStripBtnReset);
            }

            RunMgr.SetGotoAbsoluteTime(gotoTime); // This works on restart only because the simulation was reset just above.

            RunMgr.HandleRunCommand(MainForm.WaveformWindowTabPage);
            RunMgr.HandleRunCommand(MainForm.WaveformWindowTabPage);
        }

        // Returns PASS is the action for this button was taken (exact log time attainable)
        private PASSFAIL DoRerunToProjectedTime(IsDo isDo, out BrateRen.U96 projectedTime, out string toolTipStr)
        {
            // The projected time comes from the log itself, and its lookup can fail for some logs;
            // only a result other than FAIL triggers the goto, which goes straight to DoGotoTime
            // without the active-target prompt used by the other rerun actions.
            PASSFAIL rtn = PASSFAIL.FAIL;
            projectedTime = new BrateRen.U96();
            toolTipStr = "Goto projected time";
            TraceData mouseHoverTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (mouseHoverTraceData != null)
            {
                string dummyStr;
                rtn = mouseHoverTraceData.GetProjectedTime(out projectedTime, out dummyStr);
                if ((IsDo.Yes == isDo) && (PASSFAIL.FAIL != rtn))
                {
                    DoGotoTime(projectedTime);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Starting from the current log, finds the end of its thread and asks Gasket for the
        /// worst-case thread length at that thread's entry index, which yields wcTime. wcTime is
        /// preset to its maximum, so callers get a defined value when any step fails.
        /// </summary>
        private PASSFAIL DoReRunToWcThread(IsDo isDo, out BrateRen.U96 wcTime)
        {
            PASSFAIL rtnStatus = PASSFAIL.FAIL;
            wcTime = new BrateRen.U96();
            wcTime.SetToMax();
            if (RunMgr.IsSimulationRunning)
            {
                return PASSFAIL.FAIL;
            }
            TraceData mouseHoverTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (mouseHoverTraceData != null)
            {
                TraceData threadEndTraceData = mouseHoverTraceData.GetThreadEndTraceData();
                if (threadEndTraceData != null)
                {
                    int entryIndex = threadEndTraceData.GetEntryIndex();
                    int dummyThreadIndex;
                    int dummyChanNum;

                    if (PASSFAIL.PASS == Gasket.GetWorstCaseThreadLength(threadEndTraceData.TargetIndex, threadEndTraceData.ChanNum,
                                                                        entryIndex, out dummyThreadIndex, out dummyChanNum, out wcTime))
                    {
                        rtnStatus = PASSFAIL.PASS;
                        if (isDo == IsDo.Yes)
                        {
                            ResetAndRunToTime(wcTime, threadEndTraceData);
                        }
                    }
                }
            }
            return rtnStatus;
        }

        // returns PASS if a Goto Time can be done
        private PASSFAIL DoMoveWaveformWindowCursor(IsDo isDo, VerticalCursor verticalCursor, out string menuText, out string toolTipText)
        {
            // Builds the menu text and tooltip in every case, so the popup can show why the item
            // is unavailable. With a projected time, it builds a new WaveformWindowView that keeps
            // the left side time and width and puts the projected time on the chosen cursor, then
            // applies it. Example: cursors at 10 and 40 µs, a projected time of 25 µs and the Left
            // cursor give cursors at 25 and 40 µs.
            PASSFAIL rtnStatus = PASSFAIL.FAIL;
            string cursorStr =  verticalCursor == VerticalCursor.Left ? "Left" : "Right";

            menuText = "Move " + cursorStr + " Waveform Window Cursor";
            toolTipText = "This is unavailable for this type of trace log";
            if (RunMgr.IsSimulationRunning)
            {
                toolTipText = "This is unavailable while the simulator is running.";
                return PASSFAIL.FAIL;
            }
            TraceData currentTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (currentTraceData == null)
            {
                toolTipText = "This is unavailable because no trace data is selected";
                return rtnStatus;
            }

            BrateRen.U96 projectedTime = new BrateRen.U96();
            string dummyMenuPostfixStr;
            if (PASSFAIL.PASS == currentTraceData.GetProjectedTime(out projectedTime, out dummyMenuPostfixStr))
            {
                WaveformWindow waveformWindowHandle = MainForm.WaveformWindowHandle;
                WaveformWindowView currentWaveformWindowView = waveformWindowHandle.GetView();
   
                string projectedTimeStr = projectedTime.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
                menuText = "Move " + cursorStr +
                           " Cursor to " + projectedTimeStr;
                toolTipText = "Move the Waveform Window's " + cursorStr +
                              " vertical cursor to the 'Projected Match Time' (" + projectedTimeStr + ").";
                rtnStatus = PASSFAIL.PASS;

                if (isDo == IsDo.Yes)
                {
                    BrateRen.U96 newLftCursorTime = currentWaveformWindowView.LftCursorTime;
                    BrateRen.U96 newRhtCursorTime = currentWaveformWindowView.RhtCursorTime;

                    if (verticalCursor == VerticalCursor.Left)
                    {
                        newLftCursorTime = projectedTime;
                    }
                    else
                    {
                        newRhtCursorTime = projectedTime;
                    }
                    // Create a new View and keep everything the same as it was but use the desired cursor times
                    WaveformWindowView newWaveformWindowView =
                        new WaveformWindowView(currentWaveformWindowView.LftSideTime,
                                               currentWaveformWindowView.TimeWidth,
                                               newLftCursorTime,
                                               newRhtCursorTime);

                    waveformWindowHandle.SetView(newWaveformWindowView);
                }
            }
            return rtnStatus;
        }

        // Returns PASS if the action for this button was taken (exact log time attainable)
        private PASSFAIL DoReRunToThisThreadStart(IsDo isDo, out BrateRen.U96 threadStartTime)
        {
            // Walks from the current log to the thread start on the same channel and uses that
            // log's time. threadStartTime is preset to its maximum, so callers get a defined value
            // on failure.
            threadStartTime = new BrateRen.U96();
            threadStartTime.SetToMax();
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("Re-Run to Thread Start", isDo))
            {
                return PASSFAIL.FAIL;
            }
            PASSFAIL rtn = PASSFAIL.FAIL;
            if (RunMgr.IsSimulationRunning)
            {
                return PASSFAIL.FAIL;
            }
            TraceData mouseHoverTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (mouseHoverTraceData != null)
            {
                TraceData threadStartTraceData = mouseHoverTraceData.GetThreadStartTraceData(mouseHoverTraceData.ChanNum);
                if (threadStartTraceData != null)
                {
                    threadStartTime = threadStartTraceData.GetTime();
                    rtn = PASSFAIL.PASS;
                    if (IsDo.Yes == isDo)
                    {
                        ResetAndRunToTime(threadStartTime, threadStartTraceData);
                    }
                }
            }
            return rtn;
        }

        /// <summary>
        /// If the log belongs to a target other than the active one, asks whether to switch the
        /// active target first. Cancel keeps the active target unchanged, but the run still goes
        /// ahead.
        /// </summary>
        private void ResetAndRunToTime(BrateRen.U96 gotoTime, TraceData gotoTraceData)
        {
            int activeTargetIndex = Gasket.GetActiveTarget();
            if (gotoTraceData.TargetIndex != activeTargetIndex)
            {
                string activeTargetName = "???";
                GasketTargetType activeTargetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(activeTargetIndex, ref activeTargetName, ref activeTargetType);

                string gotoTargetName = "???";
                // activeTargetType only fills the ref parameter here; only the name is used.
                Gasket.GetTarget(gotoTraceData.TargetIndex, ref gotoTargetName, ref activeTargetType);
                if (DialogResult.OK == MessageBox.Show(NL + "The worst case thread occured in target  '" + gotoTargetName + "'" + NL + "which is not the active target." + NL + NL + "Change the active target to  '" + gotoTargetName + "'  before proceding?",
                                                @"Change to Active Target " + gotoTargetName + "?", MessageBoxButtons.OKCancel))
                {
                    Gasket.SetActiveTarget(gotoTraceData.TargetIndex);
                }                
            }
            DoGotoTime(gotoTime);
        }

        public override string ToString()
        {
            return _tabPage.ToString();
        }

        // this is called when the project file is saved.
        public override void SaveProject(System.Xml.XmlTextWriter writer, XmlType xmlType)
        {
            // Writes the attributes first, each only when it differs from its default, then a View
            // child element per bookmark and one Enablement element. RestoreProject reads them
            // back in this order, so the attributes must stay ahead of the child elements.
            if (XmlType.Project == xmlType)
            {
                ProjectFile.SaveXmlNonDefaultBool(writer, "active", _activeTargetBtn.Checked, false);

                if (DEFAULT_TIME_UNITS != TimeUnitSelect)
                {
                    writer.WriteAttributeString("TimeUnits", TimeUnitSelect.ToString());
                }
                ProjectFile.SaveXmlNonDefaultInt(writer, "LeadingDigits", DEFAULT_LEADING_DIGITS, LeadingDigits);
                ProjectFile.SaveXmlNonDefaultInt(writer, "TrailingDigits", DEFAULT_TRAILING_DIGITS, TrailingDigits);

                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayLogNum", DisplayLogNum, DisplayLogNum.No);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayChan", DisplayChan, DisplayChan.Yes);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayClass", DisplayClass, DisplayClass.No);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayThread", DisplayThread, DisplayThread.No);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayCodeAddr", DisplayCodeAddr, DisplayCodeAddr.No);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplaySrlSgl", DisplaySrlSgl, DisplaySrlSgl.No);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayRdWrAddr", DisplayRdWrAddr, DisplayRdWrAddr.No);
                ProjectFile.SaveXmlNonDefaultEnum(writer, "DisplayDisAsm", DisplayDisAsm, DisplayDisAsm.Yes);
   
                // Only bookmarks are saved; the context view is not written.
                foreach (TraceView view in _viewList)
                {
                    if (view.ViewType == TraceViewType.Bookmark)
                    {
                        writer.WriteStartElement("View");
                        view.SaveProject(writer);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteStartElement("Enablement");
                // Target check box states are left out in active-target mode, since Refresh then
                // derives enablement from the active target.
                bool saveTargetCheckboxes = !_activeTargetBtn.Checked;
                _traceDisplayEnabler.SaveProject(writer, xmlType, saveTargetCheckboxes);
                writer.WriteEndElement();
            }
        }

        // this is called when the project file is opened. It should NOT freeze of timer-tick the Simulation at this time
        public override void RestoreProject(System.Xml.XmlReader reader, XmlType xmlType)
        {
            // Missing attributes fall back to the same defaults SaveProject leaves out, so a
            // project saved with defaults restores to them.
            if (XmlType.Project == xmlType)
            {
                // This save in SaveProject() is a single write, so restore should have a single read.
                _activeTargetBtn.Checked = ProjectFile.ReadXmlBool(reader, false,"active");

                string restoreStr = ProjectFile.ReadXmlString(reader, DEFAULT_TIME_UNITS.ToString(), "TimeUnits");
                TimeUnitSelect = AshUtil.ParseEnum<TimeUnits>(restoreStr, DEFAULT_TIME_UNITS.ToString());

                LeadingDigits = ProjectFile.ReadXmlInt(reader, DEFAULT_LEADING_DIGITS, "LeadingDigits");
                TrailingDigits = ProjectFile.ReadXmlInt(reader, DEFAULT_TRAILING_DIGITS, "TrailingDigits");           

                DisplayLogNum = ProjectFile.ReadXmlEnum<DisplayLogNum>(reader, DisplayLogNum.No, "DisplayLogNum");
                DisplayChan = ProjectFile.ReadXmlEnum<DisplayChan>(reader, DisplayChan.Yes, "DisplayChan");
                DisplayClass = ProjectFile.ReadXmlEnum<DisplayClass>(reader, DisplayClass.No, "DisplayClass");
                DisplayThread = ProjectFile.ReadXmlEnum<DisplayThread>(reader, DisplayThread.No, "DisplayThread");
                DisplayCodeAddr = ProjectFile.ReadXmlEnum<DisplayCodeAddr>(reader, DisplayCodeAddr.No, "DisplayCodeAddr");
                DisplaySrlSgl = ProjectFile.ReadXmlEnum<DisplaySrlSgl>(reader, DisplaySrlSgl.No, "DisplaySrlSgl");
                DisplayRdWrAddr = ProjectFile.ReadXmlEnum<DisplayRdWrAddr>(reader, DisplayRdWrAddr.No, "DisplayRdWrAddr");
                DisplayDisAsm = ProjectFile.ReadXmlEnum<DisplayDisAsm>(reader, DisplayDisAsm.Yes, "DisplayDisAsm");

                // With the attributes read, the reader moves to the element content; an empty
                // element has no bookmarks or enablement to read.
                reader.MoveToContent();

                if (reader.IsEmptyElement) // read <line ... />
                {
                    reader.Read(); // read <line ... />, move to EOF or next element
                }
                else
                {
                    // loop here until end element
                    reader.Read();
                    // Each child start element is handled and then skipped as a whole, so a child
                    // reader that stops part way through its element cannot misalign the loop; the
                    // first end element ends this element.
                    while (!reader.EOF)
                    {
                        if (reader.IsStartElement())
                        {
                            if (AshUtil.StrEqualsCaseIgnore("View", reader.Name))
                            {
                                // A bookmark that fails to restore is dropped rather than added.
                                TraceView view = new TraceView(TraceViewType.Bookmark);
                                if (PASSFAIL.PASS == view.RestoreProject(reader))
                                {
                                    _viewList.Add(view);

                                }
                            }
                            else if (AshUtil.StrEqualsCaseIgnore("Enablement", reader.Name))
                            {
                                this._traceDisplayEnabler.RestoreProject(reader);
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
                // Padding depends on DisplayClass, which was just restored.
                ResetPadding();
            }
        }

        /// <summary>
        /// Another tab moved the context. The given log is looked up again in this window's enabled
        /// list and used only if the log at that number has the same time, because filtering can
        /// shift log numbers. Otherwise the log nearest the context time is used. Ignored while
        /// running.
        /// </summary>
        public override void ContextChanged(TraceData traceData, bool isTimeChanged)
        {
            if (RunMgr.IsSimulationRunning)
            {
                return;
            }
            TraceData newTraceData = null;
            if (traceData != null)
            {
                TraceData newestTraceData = TraceBuffer.FindNthLog(TraceBuffer.GetLogNumFromLog(traceData, _enabledLogList), _enabledLogList);
                if (newestTraceData != null)
                {
                    if (newestTraceData.GetTime() == traceData.GetTime())
                    {
                        newTraceData = newestTraceData;
                    }
                }
            }
            if (newTraceData == null)
            {
                // Finds the first log that occured at the context time.
                BrateRen.U96 currentTime;
                TabPageMgr.GetContextTime(out currentTime);
                newTraceData = TraceBuffer.FindNearestLog(currentTime, _enabledLogList);
            }
     
             if (newTraceData != null)
            {
                // With Synch Trace on, the context view moves to the log at its preferred window
                // line, and LockWindow keeps the window still when that log is already in the
                // middle band; with it off, only the colours are redrawn.
                if (SynchAutoScrollTraceWin)
                {
                    int alignedWindowLine = GetBoundedAlignedWindowLine(newTraceData);
                    TraceView foundOrNewContextTraceView = new TraceView(TraceViewType.Context,
                                                            newTraceData,
                                                            alignedWindowLine,
                                                            null);
                    _contextTraceView.SetTo(foundOrNewContextTraceView);
                    ScrollToView(foundOrNewContextTraceView, true, MoveContextLine.No, ScrollAlgorithm.LockWindow);
                    _richTextBox.Update();
                }
                else
                {
                    FillWindowText(MoveContextLine.No, SetMultiSelect.No);
                }
            }
        }

        /// <summary>
        /// Clearing both ids to -1 leaves no selection for IsMultipleLinesSelected and
        /// GetSelectionLogs.
        /// </summary>
        public override void Reset()
        {
            _firstSelectedUniqueId = _lastSelectedUniqueId = -1;
            ResetPadding();
        }

        /// <summary>
        /// Gives 5 by default and 21 when the class column is shown.
        /// </summary>
        public void ResetPadding()
        {
            bool using8Characters = (DisplayClass == DisplayClass.Yes);
            _worstCasePadding = 5 + (using8Characters ? 8 : 0) + (using8Characters ? 8 : 0);
        }

        /// <summary>
        /// The tab reads "Trace : name" only in multi-target projects with exactly one target
        /// enabled, and just "Trace" otherwise.
        /// </summary>
        private void SetTabPageText()
        {
            string str = "Trace";
            if (ProjectFile.IsMultiTarget())
            {
                List<int> enabledTargetIndexList = _traceDisplayEnabler.GetEnabledTargetIndexList();
                if (1 == enabledTargetIndexList.Count)
                {
                    int index = enabledTargetIndexList[0];
                    string targetName = ProjectFile.GetTargetNameList()[index];
                    str +=  " : "+ targetName;
                }
            }
            _tabPage.Text = str;
        }

        public bool IsMultiTargetEnabled()
        {
            List<int> result = _traceDisplayEnabler.GetEnabledTargetIndexList();
            return ( 1 < result.Count );
        }

        /// <summary>
        /// Rebuilds the log list and pins the window to the newest logs: with 500 logs and 30 lines
        /// the first window log becomes 470. While running, the current line goes to the bottom and
        /// the view is saved; once stopped, the saved view comes back only if active-target mode
        /// changed the enabled targets.
        /// </summary>
        public override void Refresh(RefreshType refreshType)
        {
            bool isRunningNow = RunMgr.IsSimulationRunning;

            bool didActiveTargetEnablementChange = false;
            if (_activeTargetBtn.Checked)
            {
                didActiveTargetEnablementChange =  _traceDisplayEnabler.EnableActiveTarget();
            }

            this._enabledLogList = _traceDisplayEnabler.MakeAllEnabledLogList();

            int numLogs = TraceBuffer.GetNumLogs(_enabledLogList);

            _firstLogNumInWindow = numLogs - _numWindowLines;

            if (isRunningNow)
            {
                _currentWindowLine = _numWindowLines - 1;
            }

            FillWindowText(MoveContextLine.No, SetMultiSelect.No);
            if (isRunningNow)
            {
                PreserveTheCurrentView();
            }
            else
            {
                if (didActiveTargetEnablementChange)
                {
                    RestorePreservedView();
                }
            }
            SetTabPageText();

            // ToolTip with the stored log statistics
            int numStoredLogString;
            double lastStoredLogStringPercentFull;
            string ikliStoredLogString;
            string ikliTooltop;
            double eliPercentFull;
            string ikliEliStoredLogString;
            string ikliEliToolTop;
            TraceBuffer.GetTotalStoredLogsInfo(out numStoredLogString, out lastStoredLogStringPercentFull, out ikliStoredLogString, out ikliTooltop, out eliPercentFull, out ikliEliStoredLogString, out ikliEliToolTop);
            string str = (eliPercentFull >= 100.0) ? ikliTooltop : ikliEliToolTop;

            _toolTip.SetToolTip(_tabPage, str);
            _tabPage.ToolTipText = "Trace Window" + Environment.NewLine + str;

            if (null != _markerPictureBox)
            {
                _markerPictureBox.Invalidate();
            }
        }

        private void PreserveTheCurrentView()
        {
            _lastUserView = GetView();
        }

        /// <summary>
        /// Without a saved view, just redraws at the current position.
        /// </summary>
        private void RestorePreservedView()
        {
            if (_lastUserView != null)
            {
                ScrollToView(_lastUserView, true, MoveContextLine.No, ScrollAlgorithm.DefaultAlignment);
                return;
            }
            FillWindowText(MoveContextLine.No, SetMultiSelect.No);
        }

        /// <summary>
        /// Captures the log on the current line together with that line, so ScrollToView can later
        /// put the same log back on the same line; null when the current line holds no log.
        /// </summary>
        public TraceView GetView()
        {
            TraceView view = null;
            TraceData traceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (traceData != null)
            {
                view = new TraceView(TraceViewType.Random,
                                     traceData,
                                     _currentWindowLine,
                                     null);
            }
            return view;
        }

        /// <summary>
        /// New fonts change the line height, so the window line count is measured again through
        /// DoResize; the bold and normal fonts are the ones FillWindowText applies to each line.
        /// </summary>
        public override void ChangeFont()
        {
            _richTextBox.Font = MainForm.GlobalFont;
            _boldFont = new Font(MainForm.GlobalFont, FontStyle.Bold);
            _normalFont = new Font(MainForm.GlobalFont, FontStyle.Regular);

            DoResize();
        }

        private void HandleResize(object sender, EventArgs e)
        {
            DoResize();
        }

        private void DoResize()
        {
            _richTextBox.Clear();


            int displayRectHeight = _richTextBox.DisplayRectangle.Height;
            int textHeight = TextRenderer.MeasureText("hello World", _richTextBox.Font).Height;

            bool isFirst = true;
            for (int lineNum = 0; lineNum < 200; lineNum++)
            {
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    _richTextBox.AppendText(NL);
                }
                _richTextBox.GetPositionFromCharIndex(0); // to fix a bug in .Net/RichBoxText, need this line or the rich text box scrolls 
                _richTextBox.AppendText("Line " + lineNum.ToString("00"));
                int firstCharIndex = _richTextBox.GetFirstCharIndexFromLine(lineNum);
                Point lastLinePoint = _richTextBox.GetPositionFromCharIndex(firstCharIndex);
                _richTextBox.AppendText(",  End=" + lastLinePoint.ToString());
                _richTextBox.AppendText(",  TextHeight=" + textHeight.ToString("0.00"));
                _richTextBox.AppendText(",  DisplayHeight=" + displayRectHeight.ToString());
                int nextLineY = textHeight + textHeight + lastLinePoint.Y + 3;
                _richTextBox.AppendText(",  NextLineY=" + nextLineY.ToString());
                if (nextLineY >= displayRectHeight)
                {
                    _numWindowLines = lineNum + 1;
                    _richTextBox.AppendText(",  NumLines=" + _numWindowLines.ToString());
                    break;
                }
            }

            // The line count may have changed, so the first window log is bounded again before the
            // saved view is restored.
            int numLogs = TraceBuffer.GetNumLogs(this._enabledLogList);
            BoundFirstWindowLine(numLogs);

            RestorePreservedView();

            _wasRuning = false;
        }

        /// <summary>
        /// A disabled button gets no mouse events, so the tab page under it receives the movement
        /// instead; this shows the disabled button's tooltip by hand for 2 s, once per button, and
        /// hides it when the mouse moves off.
        /// </summary>
        private void HandleTabPageMouseMove(object sender, MouseEventArgs e)
        {
            Button btn = _tabPage.GetChildAtPoint(e.Location) as Button;

            if ((btn != null) && !btn.Enabled && (btn != _currentToolTipButton))
            {
                string buttonToolTip = _toolTip.GetToolTip(btn);
                _toolTip.Show(buttonToolTip, btn, 0, btn.Bottom + 5, 2000);
                _currentToolTipButton = btn; // to keep track of the last tooltip button
            }
            else if ((_currentToolTipButton != null) && (_currentToolTipButton != btn))
            {
                _toolTip.Hide(_currentToolTipButton);
                _currentToolTipButton = null;
            }
        }

        private void BoundFirstWindowLine(int numLogs)
        {
            // make sure the window is scrolled in proper place
            int firstPossibleValue = 0 - _numWindowLines;
            int lastPossibleValue = numLogs - _numWindowLines;

            if (lastPossibleValue < 0)
            {
                _firstLogNumInWindow = lastPossibleValue;
            }
            else
            {
                _firstLogNumInWindow = AshUtil.MinMaxInt(firstPossibleValue, _firstLogNumInWindow, lastPossibleValue);
            }
        }

        /// <summary>
        /// Fills every line with a fixed notice once per run; _wasRuning stops it from being
        /// rewritten on each refresh while the run continues.
        /// </summary>
        private void FillWindowTextWhileRunning()
        {
            // user cannot scroll or move the cursor when running
            if (!_wasRuning)
            {
                _wasRuning = true;
                _richTextBox.Clear();

                bool isFirst = true;
                for (int i = 0; i < _numWindowLines; i++)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        _richTextBox.AppendText(NL);
                    }
                    _richTextBox.AppendText("Trace Data Cannot be Viewed While Simulation is Running");
                }
            }
        }

        /// <summary>
        /// Copies the rich text box's own selection only when the box has focus; exceptions are
        /// reported through Gasket.Bug.
        /// </summary>
        public void HandleCopy(object sender, EventArgs ea)
        {
            try
            {
                if (_richTextBox.Focused)
                {
                    _richTextBox.Copy();
                }
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 0x8B33CC38);
            }
        }

        /// <summary>
        /// Every trace window is subscribed to the same main-form menu items, so for IsDo.Yes this
        /// fails silently unless this window is the active tab. While the simulation runs it fails,
        /// showing a message only for IsDo.Yes, so availability checks stay quiet.
        /// </summary>
        private PASSFAIL ShowNotAvailableIfRunningMsg(string taskStr, IsDo isDo)
        {
            if ((TabPageMgr.GetActiveTabPageInfo() != this) && (IsDo.Yes == isDo))
            {
                // Something is wrong, the mouse should be in this tab's page. User thinks he right-clicked here, and selected menu event(s)
                return PASSFAIL.FAIL;
            }
            if (RunMgr.IsSimulationRunning)
            {
                if (isDo == IsDo.Yes)
                {
                    Gasket.Info("Cannot " + taskStr + " when the simulation is running.");
                }
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        public override void OpenSettingsDialog()
        {
            if (PASSFAIL.PASS != ShowNotAvailableIfRunningMsg("Open the Trace Options Dialog", IsDo.Yes))
            {
                return;
            }
            TraceWinDlg traceWinDlg = new TraceWinDlg(this);
            traceWinDlg.ShowTopDialog(UnMinimizeMainForm.No);
        }

        private void OptionsBtn_Click(object sender, EventArgs e)
        {
            OpenSettingsDialog();
        }

        /// <summary>
        /// Each button maps to the same Do method the popup menu uses, so button and menu behave
        /// alike.
        /// </summary>
        private void RunToBtn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn == _runToThreadStartBtn)
            {
                BrateRen.U96 dummyTime;
                DoReRunToThisThreadStart(IsDo.Yes, out dummyTime);
            }
            else if (btn == _runToContextTimeBtn)
            {
                BrateRen.U96 dummyTime;
                DoRerunToLog(out dummyTime, IsDo.Yes);
            }
            else if (btn == _runToProjectedTimeBtn)
            {
                BrateRen.U96 dummyTime;
                string dummyToolTipStr;
                DoRerunToProjectedTime(IsDo.Yes, out dummyTime, out dummyToolTipStr);
            }
            else if (btn == _moveLftScopeCursorBtn || btn == _moveRhtScopeCursorBtn)
            {
                VerticalCursor verticalCursor = (btn == _moveLftScopeCursorBtn) ? VerticalCursor.Left : VerticalCursor.Right;
                string dummyMenuText;
                string dummyToolTipText;
                DoMoveWaveformWindowCursor(IsDo.Yes, verticalCursor, out dummyMenuText, out dummyToolTipText);
            }
        }

        private void ScopeBtn_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                BrateRen.U96 dummyTime;
                FindLogBtn(btn, out dummyTime, IsDo.Yes);
            }
        }

        // Returns PASS if a previous/next log exists for this button
        private PASSFAIL FindLogBtn(Button btn, out BrateRen.U96 findTime, IsDo isDo)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            findTime = new BrateRen.U96();
            TimeBias timeBias = (btn == _prevThreadBtn || btn == _prevLogBtn) ? TimeBias.Earlier : TimeBias.Later;
            bool isThreadBtn = (btn == _prevThreadBtn || btn == _nextTheadBtn);
            TraceData currentTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (currentTraceData != null)
            {
                TraceType findTraceType = isThreadBtn ? TraceType.TRACE_TPU_THREAD_START : currentTraceData.TraceType;
                List<TraceChannelList> findLogList = _traceDisplayEnabler.MakeAllEnabledAndNotEmptyLogListOfType(findTraceType);
                findTime = currentTraceData.GetTime();
                TraceData foundTraceData = TraceBuffer.FindOlderOrNewerLog(findTime, timeBias, findLogList);
                if (foundTraceData != null)
                {
                    status = PASSFAIL.PASS;
                    if (IsDo.Yes == isDo)
                    {
                        // windowLine is negative or past the last line when the found log is off
                        // screen; the band check then fails and moves it to the aligned line.
                        int windowLine = TraceBuffer.GetLogNumFromLog(foundTraceData, _enabledLogList) - _firstLogNumInWindow;
                        int innerLockMin = _numWindowLines / 5;
                        if (windowLine != AshUtil.MinMaxInt(innerLockMin, windowLine, _numWindowLines - 1 - innerLockMin))
                        {
                            windowLine = GetBoundedAlignedWindowLine(foundTraceData);
                        }
                        TraceView view = new TraceView(TraceViewType.Random, foundTraceData, windowLine, null);
                        ScrollToView(view, true, MoveContextLine.Yes, ScrollAlgorithm.LockWindow);
                    }
                }
            }
            return status;
        }

        private void HandleEnter(object sender, EventArgs e)
        {
            if (_richTextBox != null)
            {
                _richTextBox.Focus();
            }
        }

        /// <summary>
        /// In active-target mode the target check boxes are greyed, and Refresh enables the active
        /// target.
        /// </summary>
        private void HandleActiveTargetBtnChanged(object sender, EventArgs e)
        {
            bool isActiveTargetOnly = _activeTargetBtn.Checked;
            _traceDisplayEnabler.MakeTargetCheckboxesGray(isActiveTargetOnly);
            RestorePreservedView();
        }

        private void HandleTargetBtnClicked(object sender, EventArgs e)
        {
            _enabledLogList = _traceDisplayEnabler.MakeAllEnabledLogList();
            RestorePreservedView();
            SetTabPageText();
        }

        public override void Select()
        {
            try
            {
                _richTextBox.Select();
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 0x747F99A8);
            }
        }

        /// <summary>
        /// Runs each action with IsDo.No to enable or disable its menu item, so enablement always
        /// matches what a click would do. The worst-case item tooltip gets the computed time, and
        /// the two cursor items take their text and tooltip from DoMoveWaveformWindowCursor.
        /// </summary>
        public void TraceWindowPopupMenu_Opening(object sender, CancelEventArgs e)
        {
            FileName dummyFileName = new FileName();
            MainForm.Form.copyTracePopupMenuItem.Enabled = (PASSFAIL.PASS == DoCopy(IsDo.No));
            MainForm.Form.selectAllTracePopupMenuItem.Enabled = (PASSFAIL.PASS == DoSelectAll(IsDo.No));
            MainForm.Form.writeToFileTracePopupMenuItem.Enabled = (PASSFAIL.PASS == DoWriteTraceToFile(dummyFileName, IsDo.No));
            MainForm.Form.copyFlyoverTextPopupMenuItem.Enabled = (PASSFAIL.PASS == DoCopyFlyoverHint(IsDo.No));
            MainForm.Form.viewInMemoryWindowPopupMenuItem.Enabled = (PASSFAIL.PASS == DoViewVariableInMemoryWindow(IsDo.No));

            // BOOKMARKS
            MainForm.Form.toggleBookmarkTraceWinPopupMenuItem.Enabled = (PASSFAIL.PASS == DoToggleBookmark(IsDo.No));
            MainForm.Form.nextBookmarkTraceWinPopupMenuItem.Enabled = (PASSFAIL.PASS == GotoNextBookmark(IsDo.No));
            MainForm.Form.deleteAllBookmarksTraceWinPopupMenuItem.Enabled = (PASSFAIL.PASS == DeleteAllBookmarks(IsDo.No));

            // GO TO TIME
            BrateRen.U96 dummyLogTime;
            MainForm.Form.ReRunToThisTracePopupMenuItem.Enabled = (PASSFAIL.PASS == DoRerunToLog(out dummyLogTime, IsDo.No));
            BrateRen.U96 dummyThreadStartTime;
            MainForm.Form.ReRunToThreadStartPopupMenuItem.Enabled = (PASSFAIL.PASS == DoReRunToThisThreadStart(IsDo.No, out dummyThreadStartTime));
            BrateRen.U96 wcTime;
            bool isWcAvailable = (PASSFAIL.PASS == DoReRunToWcThread(IsDo.No, out wcTime));
            MainForm.Form.ReRunToWCThreadPopupMenuItem.Enabled = isWcAvailable;
            BrateRen.Clock_String clockString = new BrateRen.Clock_String();
            string dummyStr;
            // Formatted with one leading digit and the window's units and trailing digits.
            string wcTimeStr = isWcAvailable ? clockString.ReadTimeStr(ref wcTime, TimeUnitSelect, 1, TrailingDigits,
                        IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out dummyStr) : "";
            MainForm.Form.ReRunToWCThreadPopupMenuItem.ToolTipText =
                "Resets the simulation and then run until the first occurance of the Worst Case (WC) thread" +
                (AshUtil.IsValidStr(wcTimeStr) ? " at " + wcTimeStr : "");

            // MOVE WAVEFORM WINDOW'S CURSORS TO THIS TIME
            string menuText;
            string toolTipText;
            bool isLeftAvailable = (PASSFAIL.PASS == DoMoveWaveformWindowCursor(IsDo.No, VerticalCursor.Left, out menuText, out toolTipText));
            MainForm.Form.MoveWaveformWindowLeftCursorItem.Enabled = isLeftAvailable;
            MainForm.Form.MoveWaveformWindowLeftCursorItem.Text = menuText;
            MainForm.Form.MoveWaveformWindowLeftCursorItem.ToolTipText = toolTipText;
            bool isRightAvailable = (PASSFAIL.PASS == DoMoveWaveformWindowCursor(IsDo.No, VerticalCursor.Right, out menuText, out toolTipText));
            MainForm.Form.MoveWaveformWindowRightCursorItem.Enabled = isRightAvailable;
            MainForm.Form.MoveWaveformWindowRightCursorItem.Text = menuText;
            MainForm.Form.MoveWaveformWindowRightCursorItem.ToolTipText = toolTipText;
        }

        /// <summary>
        /// Updates the line tooltip and, while panning, drags the window with the mouse. The
        /// tooltip is set only when its text changes, which avoids flicker.
        /// </summary>
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            if (RunMgr.IsSimulationRunning)
            {
                return;
            }
            int mouseLineNum = GetLineNumFromMouse();
            string toolTipStr = "";
            if (!RunMgr.IsSimulationRunning && !_isPanning)
            {
                int mouseLogNum = _firstLogNumInWindow + mouseLineNum;
                int maxLogNum = TraceBuffer.GetNumLogs(_enabledLogList) - 1;
                if (mouseLogNum == AshUtil.MinMaxInt(0, mouseLogNum, maxLogNum))
                {
                    TraceData traceData = TraceBuffer.FindNthLog(mouseLogNum, _enabledLogList);
                    if (traceData != null)
                    {
                        toolTipStr = traceData.GetToolTipStr(TimeUnitSelect, LeadingDigits, TrailingDigits);
                    }
                }
            }

            // moving to another line before the timer expires cancels the panning
            if (_isMaybePanning && mouseLineNum != _startPanningWindowLine)
            {
                _isMaybePanning = false;
                _isPanning = false;
                try
                {
                    _panCallback.Dispose();
                    _panCallback = null;
                }
                catch
                {
                }
            }

            if (_isPanning)
            {
                int numLogs = TraceBuffer.GetNumLogs(_enabledLogList);
                int maxLogNum = numLogs - 1;
                int deltaLines = mouseLineNum - _startPanningWindowLine;
                int newFirstLogNumInWindow = _startPanningFirstLogNumInWindow - deltaLines;
                int minFirstLogNum = Math.Min(0, 0 - _numWindowLines + 1 + maxLogNum);
                int maxFirstLogNum = numLogs - _numWindowLines;
                newFirstLogNumInWindow = AshUtil.MinMaxInt(minFirstLogNum, newFirstLogNumInWindow, maxFirstLogNum);
                int newWindowLine = _startPanningWindowLine + deltaLines;
                if (newFirstLogNumInWindow != _firstLogNumInWindow || newWindowLine != _currentWindowLine)
                {
                    _firstLogNumInWindow = newFirstLogNumInWindow;
                    _currentWindowLine = newWindowLine;
                    FillWindowText(MoveContextLine.No, SetMultiSelect.No);
                }
            }

            if (toolTipStr != _lastToolTipStr)
            {
                _toolTip.SetToolTip(_richTextBox, toolTipStr);
                _lastToolTipStr = toolTipStr;
            }
        }

        private int GetMaxLogNum()
        {
            return TraceBuffer.GetNumLogs(_enabledLogList) - 1;
        }

        public bool IsDisplayType(int targetIndex, TraceType traceType)
        {
            return _traceDisplayEnabler.IsTraceTypeEnabled(targetIndex, traceType);
        }

        public bool IsDisplayChan(int targetIndex, int chanNum)
        {
            return _traceDisplayEnabler.IsTraceChanEnabled(targetIndex, chanNum);
        }

        private bool IsMultipleLinesSelected()
        {
            return (_firstSelectedUniqueId != _lastSelectedUniqueId) &&
                   (_firstSelectedUniqueId != -1) &&
                   (_lastSelectedUniqueId != -1);
        }

        /// <summary>
        /// Moves the current line to the clicked line first. Shift extends the selection, a right
        /// click without a multi-line selection makes the clicked log the single selection, and a
        /// right click on a multi-line selection keeps it so the popup menu acts on it.
        /// </summary>
        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            if (RunMgr.IsSimulationRunning)
            {
                return;
            }
            int mouseLineNum = GetLineNumFromMouse();
            _isShiftKeyPressedOnMouseDown = (Control.ModifierKeys & Keys.Shift) != 0;
            bool isMultipleLinesSelected = IsMultipleLinesSelected();
            SetMultiSelect setMultiSelect = (_isShiftKeyPressedOnMouseDown ||
                                            (e.Button == MouseButtons.Right && !isMultipleLinesSelected))
                                            ? SetMultiSelect.Yes : SetMultiSelect.No;
            MoveCurrentLine(mouseLineNum, MoveContextLine.Yes, setMultiSelect);
            _richTextBox.Focus();

            // A plain left press may become a pan: the mouse is clipped to the text box and the
            // one-shot pan timer starts. If the mouse is still on the same line when it fires,
            // panning begins; moving to another line first cancels it in HandleMouseMove.
            if (e.Button == MouseButtons.Left && !_isShiftKeyPressedOnMouseDown)
            {
                // keep the mouse inside the text box while it may be panning
                Size size = _richTextBox.ClientRectangle.Size;
                Rectangle rectangle = new Rectangle(new Point(0, 0), size);
                Cursor.Clip = new Rectangle(_richTextBox.PointToScreen(rectangle.Location), rectangle.Size);
                _selectStartPoint = _mouseDownScreenPoint;
                _selectEndPoint = _selectStartPoint;
                _isPanning = false;
                _isMaybePanning = true;
                _startPanningFirstLogNumInWindow = _firstLogNumInWindow;
                _startPanningWindowLine = _currentWindowLine;
                _mouseDownTime = DateTime.Now;
                if (null != _panCallback)
                {
                    _panCallback.Dispose();
                }
                System.Threading.TimerCallback panDelegate = new System.Threading.TimerCallback(BeginPanningTimerHandler);
                _panCallback = new System.Threading.Timer(panDelegate, null, (int)(0.33 * 1000), 5 * 1000);
            }
        }

        /// <summary>
        /// A plain click that did not turn into a pan makes the clicked log the only selection, and
        /// if a range was selected before, the window is redrawn to remove its highlight. The
        /// cursor clip set on mouse down is always released.
        /// </summary>
        public void HandleMouseUp(object sender, MouseEventArgs e)
        {
            Cursor.Clip = Rectangle.Empty;
            _richTextBox.Cursor = Cursors.Default;
            if (!_isPanning && _isMaybePanning && !_isShiftKeyPressedOnMouseDown)
            {
                bool wasMultipleLinesSelected = (_firstSelectedUniqueId != _lastSelectedUniqueId) && (_firstSelectedUniqueId > -1);
                TraceData traceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
                if (traceData != null)
                {
                    _firstSelectedUniqueId = _lastSelectedUniqueId = traceData.GetUniqueOrderedLogIndex();
                }
                else
                {
                    _firstSelectedUniqueId = _lastSelectedUniqueId = -1;
                }
                if (wasMultipleLinesSelected)
                {
                    FillWindowText(MoveContextLine.No, SetMultiSelect.No);
                }
            }
            _isPanning = false;
            _isMaybePanning = false;
        }

        private void BeginPanning()
        {
            _isMaybePanning = false;
            _isPanning = true;
            _richTextBox.Cursor = Cursors.NoMoveVert;
        }

        /// <summary>
        /// Runs on a thread-pool thread from System.Threading.Timer, so the switch into panning is
        /// posted to the UI thread with BeginInvoke; the timer is then disposed so it fires only
        /// once.
        /// </summary>
        private void BeginPanningTimerHandler(object state)
        {
            if (_isMaybePanning)
            {
                _isMaybePanning = false;
                DelegateDefinition panningDelegate = new DelegateDefinition(BeginPanning);
                MainForm.Form.BeginInvoke(panningDelegate);
            }
            try
            {
                _panCallback.Dispose();
                _panCallback = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads Cursor.Position directly, so it also works from handlers that carry no mouse
        /// coordinates.
        /// </summary>
        private int GetLineNumFromMouse()
        {
            Point mousePoint = _richTextBox.PointToClient(Cursor.Position);
            int charIndex = _richTextBox.GetCharIndexFromPosition(mousePoint);
            return _richTextBox.GetLineFromCharIndex(charIndex);
        }

        private int GetLineNumFromRichTextBoxPoint(Point point)
        {
            int charIndex = _richTextBox.GetCharIndexFromPosition(point);
            return _richTextBox.GetLineFromCharIndex(charIndex);
        }

        /// <summary>
        /// Wheel up is PageUp and wheel down is PageDown; a zero delta becomes Space, which
        /// KeystrokeHandler leaves unhandled.
        /// </summary>
        public void HandleMouseWheel(object sender, MouseEventArgs e)
        {
            Keys key = (e.Delta > 0) ? Keys.PageUp : ((e.Delta < 0) ? Keys.PageDown : Keys.Space);
            KeystrokeHandler(key, SetMultiSelect.No, true);
        }

        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (KeystrokeHandler(e.KeyCode, SetMultiSelect.Yes, false))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// While panning, the drag would otherwise select text; FillWindowText's own Select calls
        /// are exempt through _isInFillWindow.
        /// </summary>
        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            if (_isPanning && !_isInFillWindow)
            {
                _richTextBox.SelectionLength = 0;
            }
        }

        // Returns true if the key was handled
        private bool KeystrokeHandler(Keys key, SetMultiSelect setMultiSelect, bool isMouseWheel)
        {
            // Handles only Up, Down, PageUp, PageDown, Home and End and reports any other key as
            // unhandled; while the simulation runs, these keys are swallowed without effect. Keys
            // move the current line inside the window first and scroll only at its edges. A wheel
            // page is a fifth of the window and at least one line, so 30 lines give wheel pages of
            // 6.
            bool isUp = (key == Keys.Up);
            bool isDown = (key == Keys.Down);
            bool isPageUp = (key == Keys.PageUp);
            bool isPageDown = (key == Keys.PageDown);
            bool isHome = (key == Keys.Home);
            bool isEnd = (key == Keys.End);
            if (!(isUp || isDown || isPageUp || isPageDown || isHome || isEnd))
            {
                return false;
            }
            if (RunMgr.IsSimulationRunning)
            {
                return true;
            }

            int numLogs = TraceBuffer.GetNumLogs(_enabledLogList);
            int lastFirstLogNum = numLogs - _numWindowLines;
            int newWindowLine = _currentWindowLine;
            int pageLines = _numWindowLines;
            if (isMouseWheel)
            {
                pageLines = AshUtil.MinMaxInt(1, _numWindowLines / 5, _numWindowLines);
            }

            if (isUp)
            {
                newWindowLine--;
                if (newWindowLine < 0)
                {
                    newWindowLine = 0;
                    if (_firstLogNumInWindow > 0)
                    {
                        _firstLogNumInWindow--;
                        FillWindowText(MoveContextLine.Yes, setMultiSelect);
                    }
                }
            }
            else if (isPageUp)
            {
                // PageUp from the last line returns to the line remembered when a PageDown stopped
                // at the end, instead of scrolling.
                if (_currentWindowLine == _numWindowLines - 1)
                {
                    newWindowLine = _lastPageDownWindowLine;
                }
                else
                {
                    _firstLogNumInWindow -= pageLines;
                    if (_firstLogNumInWindow < 0)
                    {
                        int minFirstLogNum = Math.Min(0, numLogs - pageLines);
                        if (_firstLogNumInWindow < minFirstLogNum)
                        {
                            _firstLogNumInWindow = minFirstLogNum;
                        }
                        if (_currentWindowLine > 0)
                        {
                            _lastPageUpWindowLine = _currentWindowLine;
                        }
                        newWindowLine = 0;
                    }
                    FillWindowText(MoveContextLine.Yes, setMultiSelect);
                }
            }
            else if (isDown)
            {
                newWindowLine++;
                if (newWindowLine >= _numWindowLines)
                {
                    newWindowLine--;
                    if (_firstLogNumInWindow < lastFirstLogNum)
                    {
                        _firstLogNumInWindow++;
                        FillWindowText(MoveContextLine.Yes, setMultiSelect);
                    }
                }
            }
            else if (isPageDown)
            {
                if (_currentWindowLine == 0)
                {
                    newWindowLine = _lastPageUpWindowLine;
                }
                else
                {
                    // Scrolling past the last full page stops at numLogs - _numWindowLines and
                    // moves the cursor to line pageLines - 1, remembering the old line for the
                    // next PageUp from the last line.
                    _firstLogNumInWindow += pageLines;
                    if (_firstLogNumInWindow > lastFirstLogNum)
                    {
                        if (_currentWindowLine < pageLines - 1)
                        {
                            _lastPageDownWindowLine = _currentWindowLine;
                        }
                        _firstLogNumInWindow = lastFirstLogNum;
                        newWindowLine = pageLines - 1;
                    }
                    FillWindowText(MoveContextLine.Yes, setMultiSelect);
                }
            }
            else if (isHome)
            {
                // Home and End act in two steps: the first press moves the cursor to the top or
                // bottom line, and a second press scrolls to the first or last log.
                if (_currentWindowLine != 0)
                {
                    newWindowLine = 0;
                }
                else if (_firstLogNumInWindow > 0)
                {
                    _firstLogNumInWindow = 0;
                    FillWindowText(MoveContextLine.Yes, setMultiSelect);
                }
            }
            else if (isEnd)
            {
                if (_currentWindowLine != _numWindowLines - 1)
                {
                    newWindowLine = _numWindowLines - 1;
                }
                else
                {
                    _firstLogNumInWindow = numLogs - _numWindowLines;
                    FillWindowText(MoveContextLine.Yes, setMultiSelect);
                }
            }
            else
            {
                Gasket.Bug("Trace Window key handled, but then not handled???");
            }

            if (newWindowLine >= 0 && newWindowLine < _numWindowLines)
            {
                MoveCurrentLine(newWindowLine, MoveContextLine.Yes, setMultiSelect);
            }
            return true;
        }

        /// <summary>
        /// Ignores lines outside the window. After redrawing, and when Synch Code is on and the
        /// marker bar is not being dragged, it shows the source line for the log's code address. It
        /// clears the target's context line markers, opens the file (treating unknown types as
        /// text), marks and scrolls to the line, using the mixed-assembly line number when the
        /// editor shows that view, and returns focus to the trace box. When no source line is
        /// found, context markers for all targets are cleared.
        /// </summary>
        private void MoveCurrentLine(int newLineNum, MoveContextLine moveContextLine, SetMultiSelect setMultiSelect)
        {
            if (newLineNum < 0 || newLineNum >= _numWindowLines)
            {
                return;
            }
            _currentWindowLine = newLineNum;
            FillWindowText(moveContextLine, setMultiSelect);

            int logNum = newLineNum + _firstLogNumInWindow;
            TraceData traceData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
            if (traceData != null && logNum >= 0 && !_isScrolling && SynchAutoScrollCode)
            {
                // scroll the source code to the code address of this log
                bool isCodeShown = false;
                uint codeAddress;
                if (PASSFAIL.PASS == traceData.GetCodeAddress(out codeAddress))
                {
                    int targetIndex = traceData.TargetIndex;
                    LineInfoMgr.GetAndDeleteAll(LineInfo.Type.Context, targetIndex);
                    string dummyStr1;
                    string dummyStr2;
                    string dummyStr3;
                    FileName fileName;
                    int lineNum;
                    int mixedLineNum;
                    string dummyInfoStr;
                    if (PASSFAIL.PASS == Gasket.GetCodeAddressInfo(targetIndex, codeAddress, out dummyStr1, out dummyStr2, out dummyStr3,
                                                                   out fileName, out lineNum, out mixedLineNum, out dummyInfoStr) &&
                        lineNum >= 0 && fileName.IsValidName())
                    {
                        UniversalFileType fileType = ProjectFile.GetFileType(fileName);
                        if (fileType == UniversalFileType.Invalid)
                        {
                            fileType = UniversalFileType.Text;
                        }
                        EditableFile editableFile = TabPageMgr.FindTabPageInfo(TabPageMgr.PopFile(fileName, fileType)) as EditableFile;
                        if (editableFile != null)
                        {
                            int scrollLineNum = editableFile.MixedAssemblyView ? mixedLineNum : lineNum;
                            editableFile.ChangeLineInfo(LineInfo.Type.Context, scrollLineNum, -1, targetIndex, false);
                            editableFile.ScrollToLine(scrollLineNum);
                            _richTextBox.Focus();
                            isCodeShown = true;
                        }
                    }
                }
                if (!isCodeShown)
                {
                    LineInfoMgr.GetAndDeleteAll(LineInfo.Type.Context, -1);
                    _richTextBox.Focus();
                }
            }
            // Only a real log becomes the preserved view, so placeholder lines never replace it.
            if (traceData != null && logNum >= 0)
            {
                PreserveTheCurrentView();
            }
        }

        /// <summary>
        /// Reads the time and target of a log number; for numbers outside the list the time stays
        /// default and the target stays -1.
        /// </summary>
        private PASSFAIL GetLogTime(int logNum, out BrateRen.U96 logTime, out int currentLogTargetIndex)
        {
            PASSFAIL status = PASSFAIL.PASS;
            logTime = new BrateRen.U96();
            currentLogTargetIndex = -1;
            int numLogs = TraceBuffer.GetNumLogs(_enabledLogList);
            if (logNum == AshUtil.MinMaxInt(0, logNum, numLogs - 1))
            {
                TraceData traceData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
                if (traceData != null)
                {
                    logTime = traceData.GetTime();
                    currentLogTargetIndex = traceData.TargetIndex;
                    status = PASSFAIL.PASS;
                }
            }
            return status;
        }

        /// <summary>
        /// Rewrites every window line from scratch. It bounds the first log, updates the selection
        /// when asked, records the new context when the current line moved, and refreshes the
        /// button states. It then fetches all visible logs in one call and appends and colours each
        /// line through rich text box selections. Window updates are locked meanwhile, so the box
        /// is painted once.
        /// </summary>
        private void FillWindowText(MoveContextLine moveContextLine, SetMultiSelect setMultiSelect)
        {
            if (RunMgr.IsSimulationRunning)
            {
                FillWindowTextWhileRunning();
                return;
            }
            _wasRuning = false;
            TorveZo lineStopWatch = new TorveZo(TorveZo.TimeUnit.US_NoDecimalPoint);
            _isInFillWindow = true;
            int currentLineCharIndex = -1;
            TraceData newContextTraceData = null;
            try
            {
                SafeNativeMethods.LockWindowUpdate(_richTextBox.Handle);
                // Target names appear in each line only when more than one target is enabled.
                bool showTarget = IsMultiTargetEnabled();
                int activeTargetIndex = Gasket.GetActiveTarget();
                int numLogs = TraceBuffer.GetNumLogs(_enabledLogList);
                int maxLogNum = numLogs - 1;
                BoundFirstWindowLine(numLogs);

                int currentLogNum = _firstLogNumInWindow + _currentWindowLine;
                BrateRen.U96 currentLogTime;
                int currentLogTargetIndex;
                bool isCurrentLogValid = (PASSFAIL.PASS == GetLogTime(currentLogNum, out currentLogTime, out currentLogTargetIndex));
                TraceData currentTraceData = TraceBuffer.FindNthLog(currentLogNum, _enabledLogList);
                if (currentTraceData != null)
                {
                    // Shift extends the selection from its anchor; without Shift the current log
                    // becomes both ends.
                    if (setMultiSelect == SetMultiSelect.Yes)
                    {
                        bool isShiftKeyPressed = (Control.ModifierKeys & Keys.Shift) != 0;
                        _lastSelectedUniqueId = currentTraceData.GetUniqueOrderedLogIndex();
                        if (!isShiftKeyPressed)
                        {
                            _firstSelectedUniqueId = _lastSelectedUniqueId;
                        }
                        ExplainSelection();
                    }
                    // The context time is set now, but the ChangeContext broadcast waits until the
                    // redraw is finished.
                    if (isCurrentLogValid && moveContextLine == MoveContextLine.Yes)
                    {
                        TabPageMgr.ContextTime = currentTraceData.GetTime();
                        newContextTraceData = currentTraceData;
                    }
                }
                EnableDisableButtons(currentTraceData);

                long selectLowerUniqueId = -1;
                long selectUpperUniqueId = -1;
                // Only a multi-log selection gets a highlight range; with a single selected log
                // both bounds stay -1.
                if (_firstSelectedUniqueId >= 0 && _firstSelectedUniqueId != _lastSelectedUniqueId)
                {
                    selectLowerUniqueId = Math.Min(_firstSelectedUniqueId, _lastSelectedUniqueId);
                    selectUpperUniqueId = Math.Max(_firstSelectedUniqueId, _lastSelectedUniqueId);
                }

                BrateRen.U96 contextTime;
                bool isContextTimeValid = (PASSFAIL.PASS == TabPageMgr.GetContextTime(out contextTime));

                // Log numbers below 0 are placeholders, so the fetch starts at 0. Example: first
                // log -15 in a 20-line window fetches 5 logs, 0 to 4.
                int firstListLogNum = Math.Max(0, _firstLogNumInWindow);
                int lastWindowLogNum = _firstLogNumInWindow + _numWindowLines - 1;
                int numListLogs = lastWindowLogNum + 1 - firstListLogNum;
                List<TraceData> logList;
                if (PASSFAIL.PASS != TraceBuffer.FindNthLogList(firstListLogNum, _enabledLogList, numListLogs, out logList))
                {
                    Gasket.Bug("Unable to get the log list");
                    TraceBuffer.FindNthLogList(firstListLogNum, _enabledLogList, numListLogs, out logList);
                    return;
                }

                _richTextBox.Clear();
                int listIndex = 0;
                // listIndex advances only on lines that show a real log, keeping it in step with
                // logList.
                for (int lineNum = 0; lineNum < _numWindowLines; lineNum++)
                {
                    lineStopWatch.ResetAndStart();
                    bool isBold = false;
                    Color backColor = Lookup.ColorTraceBackgroundColor;
                    Color textColor = Lookup.ColorTraceForegroundColor;
                    string logStr;
                    int textStartOffset = 0;
                    int logNum = _firstLogNumInWindow + lineNum;
                    if (logNum < 0 || maxLogNum < 0)
                    {
                        textColor = Lookup.ColorTraceNotAvailableText;
                        logStr = "No Available Trace";
                    }
                    else if (logNum > maxLogNum)
                    {
                        logStr = "Internal diagnostics error: beyond last log ???";
                        backColor = Color.DarkRed;
                        textColor = Color.White;
                    }
                    else
                    {
                        TraceData traceData = logList[listIndex++];
                        lineStopWatch.ReportDeltaAndContinue("FindNthLog");
                        if (traceData != null)
                        {
                            BrateRen.U96 logTime = traceData.GetTime();
                            int logTargetIndex = traceData.TargetIndex;
                            long uniqueId = traceData.GetUniqueOrderedLogIndex();
                            // Outside a multi-log selection both bounds are -1, so this is false
                            // for every real id.
                            bool isSelected = (uniqueId == AshUtil.MinMaxInt64(selectLowerUniqueId, uniqueId, selectUpperUniqueId));
                            bool isBookmarkTime = false;
                            bool isBookmarkLine = false;
                            // A bookmark at this time colours the line, and a bookmark at this
                            // time for the same target and trace type colours it more strongly.
                            foreach (TraceView view in _viewList)
                            {
                                if (view.ViewType == TraceViewType.Bookmark && view.TraceTime == logTime)
                                {
                                    isBookmarkTime = true;
                                    if (traceData.TargetIndex == view.TargetIndex && traceData.TraceType == view.TraceType)
                                    {
                                        isBookmarkLine = true;
                                    }
                                }
                            }
                            // Background colours below take the first match in this order:
                            // selection, bookmark line, bookmark time, current line, context time,
                            // same time and target as the current log, then active target in
                            // multi-target view.
                            string toolTipStr;
                            logStr = traceData.GetLogStr(showTarget, this._timeUnits, this._leadingDigits, this._trailingDigits,
                                    this.DisplayLogNum, this.DisplayChan, this.DisplayClass, this.DisplayThread,
                                    this.DisplayCodeAddr, this.DisplaySrlSgl, this.DisplayRdWrAddr,
                                    this.DisplayDisAsm,
                                    out toolTipStr, out textStartOffset, ref _worstCasePadding);

                            // background color
                            if (isSelected)
                            {
                                backColor = Lookup.ColorTraceMultiSelectBkgnd;
                            }
                            else if (isBookmarkLine)
                            {
                                backColor = Lookup.ColorTraceBookmarkLine;
                            }
                            else if (isBookmarkTime)
                            {
                                backColor = Lookup.ColorTraceBookmarkTime;
                            }
                            else if (lineNum == _currentWindowLine)
                            {
                                backColor = Lookup.ColorTraceCurrentWinLine;
                            }
                            else if (isContextTimeValid && logTime == contextTime)
                            {
                                backColor = Lookup.ColorTraceContext;
                            }
                            else if (logTime == currentLogTime && logTargetIndex == currentLogTargetIndex)
                            {
                                backColor = Lookup.ColorTraceSameTime;
                            }
                            else if (showTarget && activeTargetIndex == traceData.TargetIndex)
                            {
                                backColor = Lookup.ColorTraceActiveTarget;
                            }

                            // text color
                            if (traceData.TraceType == TraceType.TRACE_TPU_THREAD_START ||
                                traceData.TraceType == TraceType.TRACE_TPU_THREAD_END)
                            {
                                textColor = Lookup.ColorTraceThreadText;
                                isBold = true;
                                // Thread start and end lines are coloured from their first
                                // character, ignoring the offset GetLogStr returned; other types
                                // are coloured only from textStartOffset onward.
                                textStartOffset = 0;
                            }
                            else if (traceData.TraceType == TraceType.TRACE_MEM_RD)
                            {
                                textColor = Lookup.ColorTraceMemRdText;
                                isBold = true;
                            }
                            else if (traceData.TraceType == TraceType.TRACE_MEM_WR)
                            {
                                textColor = Lookup.ColorTraceMemWrText;
                                isBold = true;
                            }
                            else if (traceData.TraceType == TraceType.TRACE_ERROR)
                            {
                                textColor = Lookup.ColorTraceErrorText;
                                isBold = true;
                            }
                            else if (traceData.TraceType == TraceType.TRACE_TPU_EVENT_ARM ||
                                     traceData.TraceType == TraceType.TRACE_TPU_EVENT_SET ||
                                     traceData.TraceType == TraceType.TRACE_TPU_EVENT_CLR ||
                                     traceData.TraceType == TraceType.TRACE_TPU_CAPTURE ||
                                     traceData.TraceType == TraceType.TRACE_TPU_PIN_TOGGLE ||
                                     traceData.TraceType == TraceType.TRACE_TPU_NEGATE_SGL ||
                                     traceData.TraceType == TraceType.TRACE_EXCEPTION)
                            {
                                textColor = Lookup.ColorTraceEventText;
                                isBold = true;
                            }
                        }
                        else
                        {
                            logStr = "Internal diagnostics error: no log available ???";
                            backColor = Color.DarkRed;
                            textColor = Color.White;
                        }
                        string traceTypeStr = (traceData != null) ? traceData.TraceType.ToString() : "";
                        lineStopWatch.ReportDeltaAndContinue(traceTypeStr.PadLeft(23) + "  GetText");
                    }

                    // The newline is appended after colouring, so the selections cover only this
                    // line's text; the last line gets none, so the box holds exactly
                    // _numWindowLines lines.
                    string lineEndStr = (lineNum < _numWindowLines - 1) ? Environment.NewLine : "";
                    _richTextBox.AppendText(logStr);
                    lineStopWatch.ReportDeltaAndContinue("AppendText");
                    int firstCharIndex = _richTextBox.GetFirstCharIndexFromLine(lineNum);
                    if (lineNum == _currentWindowLine)
                    {
                        currentLineCharIndex = firstCharIndex;
                    }
                    // Text colour and font cover the line from textStartOffset, and the background
                    // covers the whole line.
                    _richTextBox.Select(firstCharIndex + textStartOffset, logStr.Length - textStartOffset);
                    _richTextBox.SelectionColor = textColor;
                    _richTextBox.SelectionFont = isBold ? _boldFont : _normalFont;
                    _richTextBox.Select(firstCharIndex, logStr.Length);
                    _richTextBox.SelectionBackColor = backColor;
                    _richTextBox.AppendText(lineEndStr);
                    lineStopWatch.ReportDeltaAndContinue("_richTextBox");
                }
            }
            finally
            {
                // Unlocking in finally means neither an exception nor the early return after a
                // failed fetch leaves the box frozen.
                SafeNativeMethods.LockWindowUpdate(IntPtr.Zero);
            }

            // Leaves the caret at the start of the current line with nothing selected.
            if (currentLineCharIndex >= 0)
            {
                _richTextBox.Select(currentLineCharIndex, 0);
            }
            if (_markerPictureBox != null)
            {
                _markerPictureBox.Invalidate();
                _markerPictureBox.Update();
            }
            _isInFillWindow = false;

            // The context broadcast comes last, after _isInFillWindow is cleared, so other tabs
            // react to a finished window.
            if (newContextTraceData != null)
            {
                TraceView contextView = new TraceView(TraceViewType.Context, newContextTraceData, _currentWindowLine, null);
                _contextTraceView.SetTo(contextView);
                TabPageMgr.ChangeContext(this, newContextTraceData.GetTime(), newContextTraceData);
            }
        }

        /// <summary>
        /// Skipped when the current log is the same object as last time, which saves the searches
        /// below when nothing moved. Each button is enabled by running its action with IsDo.No, and
        /// the run-to tooltips include the target time when it is available.
        /// </summary>
        private void EnableDisableButtons(TraceData currentTraceData)
        {
            if (_lastTraceData != null && _lastTraceData == currentTraceData)
            {
                return;
            }
            _lastTraceData = currentTraceData;

            _optionsBtn.Enabled = !RunMgr.IsSimulationRunning;

            string threadStartStr = "Run to thread start";
            BrateRen.U96 threadStartTime;
            _runToThreadStartBtn.Enabled = (PASSFAIL.PASS == DoReRunToThisThreadStart(IsDo.No, out threadStartTime));
            if (_runToThreadStartBtn.Enabled)
            {
                threadStartStr += " (" + threadStartTime.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes) + ")";
            }
            _toolTip.SetToolTip(_runToThreadStartBtn, threadStartStr);

            BrateRen.U96 dummyTime;
            _prevThreadBtn.Enabled = (PASSFAIL.PASS == FindLogBtn(_prevThreadBtn, out dummyTime, IsDo.No));
            _prevLogBtn.Enabled = (PASSFAIL.PASS == FindLogBtn(_prevLogBtn, out dummyTime, IsDo.No));
            _nextTheadBtn.Enabled = (PASSFAIL.PASS == FindLogBtn(_nextTheadBtn, out dummyTime, IsDo.No));
            _nextLogBtn.Enabled = (PASSFAIL.PASS == FindLogBtn(_nextLogBtn, out dummyTime, IsDo.No));

            string contextTimeStr = "Run to context time";
            BrateRen.U96 contextTime;
            _runToContextTimeBtn.Enabled = (PASSFAIL.PASS == DoRerunToLog(out contextTime, IsDo.No));
            if (_runToContextTimeBtn.Enabled)
            {
                contextTimeStr += " (" + contextTime.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes) + ")";
            }
            _toolTip.SetToolTip(_runToContextTimeBtn, contextTimeStr);

            bool isProjectedTimeAvailable = false;
            string projectedTimeStr = "projected time";
            TraceData traceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            if (traceData != null)
            {
                BrateRen.U96 projectedTime;
                isProjectedTimeAvailable = (PASSFAIL.PASS == traceData.GetProjectedTime(out projectedTime, out projectedTimeStr));
            }
            _toolTip.SetToolTip(_runToProjectedTimeBtn, "Run to " + projectedTimeStr);
            _runToProjectedTimeBtn.Enabled = isProjectedTimeAvailable;
            _toolTip.SetToolTip(_moveLftScopeCursorBtn, "Move the left cursor to the " + projectedTimeStr);
            _moveLftScopeCursorBtn.Enabled = isProjectedTimeAvailable;
            _toolTip.SetToolTip(_moveRhtScopeCursorBtn, "Move the right cursor to the " + projectedTimeStr);
            _moveRhtScopeCursorBtn.Enabled = isProjectedTimeAvailable;
        }

        /// <summary>
        /// Available only for a single memory read or write log with no multi-line selection; opens
        /// or finds a memory window at that log's address and target.
        /// </summary>
        private PASSFAIL DoViewVariableInMemoryWindow(IsDo isDo)
        {
           PASSFAIL status = PASSFAIL.FAIL;

            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("'View in Memory Window'", IsDo.Yes))
            {
                return PASSFAIL.FAIL;
            }
            TraceData currentTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            bool isMultipleLinesSelected = IsMultipleLinesSelected();
            if (currentTraceData != null && !isMultipleLinesSelected)
            {
                if (currentTraceData.TraceType == TraceType.TRACE_MEM_RD ||
                    currentTraceData.TraceType == TraceType.TRACE_MEM_WR)
                {
                    status = PASSFAIL.PASS;
                    uint address = currentTraceData.GetAddress();
                    int targetIndex = currentTraceData.TargetIndex;
                    if (IsDo.Yes == isDo)
                    {
                        bool isGotoWindowNoMatterWhat = false;
                        TabPageMgr.FindOrCreateMemWinToViewAddress(address, targetIndex, isGotoWindowNoMatterWhat);
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// The flyover text is the tooltip string GetLogStr produces for the current log. It is
        /// copied to the clipboard unchanged, then trimmed, split on either line ending and echoed
        /// to the output window as // comment lines.
        /// </summary>
        private PASSFAIL DoCopyFlyoverHint(IsDo isDo)
        {
            PASSFAIL status = PASSFAIL.FAIL;

            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("'Copy Flyover Hint'", IsDo.Yes))
            {
                return PASSFAIL.FAIL;
            }
            
            TraceData currentTraceData = TraceBuffer.FindNthLog(_firstLogNumInWindow + _currentWindowLine, _enabledLogList);
            bool isMultipleLinesSelected = IsMultipleLinesSelected();
            if (currentTraceData != null && !isMultipleLinesSelected)
            {
                bool showTarget = IsMultiTargetEnabled();
                int unused1 = -1;
                string toolTipStr = "";
                int unused2 = 0;
                currentTraceData.GetLogStr(showTarget, this._timeUnits, this._leadingDigits,
                    this._trailingDigits, this.DisplayLogNum, this.DisplayChan, this.DisplayClass,
                    this.DisplayThread, this.DisplayCodeAddr, this.DisplaySrlSgl,
                    this.DisplayRdWrAddr, this.DisplayDisAsm, out toolTipStr, out unused2, ref unused1);
                if (!AshUtil.IsValidStr(toolTipStr))
                {
                    if (IsDo.Yes == isDo)
                    {
                        Gasket.Info("No flyover text is available");                        
                    }
                }
                else
                {
                    status = PASSFAIL.PASS;
                    if (IsDo.Yes == isDo)
                    {
                        Clipboard.SetText(toolTipStr);
                        OutputWindow.OutputLines("//----------------------------");
                        toolTipStr = toolTipStr.Trim(); // there appears to be an extra "\n"
                        string[] toolTipStrArray = toolTipStr.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);                    
                        foreach (string lineStr in toolTipStrArray)
                        {
                            OutputWindow.OutputLines("// " + lineStr);
                        }
                        TabPageMgr.BuildOutputJustPop();
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Selects from the first to the last enabled log by their unique ids, so the selection
        /// also covers every log that is off screen.
        /// </summary>
        public PASSFAIL DoSelectAll(IsDo isDo)
        {
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("'Select All'", isDo))
            {
                return PASSFAIL.FAIL;
            }
            PASSFAIL status = PASSFAIL.FAIL;
            int maxLogNum = GetMaxLogNum();
            if (maxLogNum >= 0)
            {
                TraceData firstTraceData = TraceBuffer.FindNthLog(0, _enabledLogList);
                TraceData lastTraceData = TraceBuffer.FindNthLog(maxLogNum, _enabledLogList);
                if (firstTraceData != null && lastTraceData != null)
                {
                    status = PASSFAIL.PASS;
                    if (isDo == IsDo.Yes)
                    {
                        _firstSelectedUniqueId = firstTraceData.GetUniqueOrderedLogIndex();
                        _lastSelectedUniqueId = lastTraceData.GetUniqueOrderedLogIndex();
                        FillWindowText(MoveContextLine.No, SetMultiSelect.No);
                        ExplainSelection();
                    }
               }
            }
            return status;
        }

        /// <summary>
        /// Writes the selected range when more than one log is selected, and the whole enabled log
        /// list otherwise. After a header, the lines are written by WriteDelegate in time slices
        /// driven by ProgressDlg, which is shown modally only for more than MAX_COPY_LINES logs.
        /// Any exception is reported through Gasket.Bug and returns FAIL.
        /// </summary>
        public PASSFAIL DoWriteTraceToFile(FileName fileName, IsDo isDo)
        {
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("'Write to File'", IsDo.Yes))
            {
                return PASSFAIL.FAIL;
            }
            PASSFAIL isSello = PASSFAIL.FAIL;
            try
            {
                int selectStartLogNum;
                int selectEndLogNum;
                TraceData startTraceData;
                TraceData endTraceData;
                if (PASSFAIL.PASS == GetSelectionLogs(out selectStartLogNum, out selectEndLogNum, out startTraceData, out endTraceData))
                {
                    if (1 + (selectEndLogNum - selectStartLogNum) > 1)
                    {
                        isSello = PASSFAIL.PASS;
                    }
                }

                // if one log is selected, assume write all logs to file
                if (PASSFAIL.FAIL == isSello)
                {
                    selectStartLogNum = 0;
                    selectEndLogNum = GetMaxLogNum();
                    {
                        if (selectEndLogNum >= 0)
                        {
                            isSello = PASSFAIL.PASS;
                        }
                    }
                }
                if ((IsDo.Yes == isDo) && (PASSFAIL.PASS == isSello))
                {
                    // The stream stays open across WriteDelegate calls and is closed when the last
                    // log is written, on cancel, or on an error.
                    _traceWriteFileName.Open(fileName.Read());
                    _traceStreamWriter = new StreamWriter(_traceWriteFileName.Read(), false); // false = don;t append to file
                    _traceStreamWriter.WriteLine("// Trace file.");
                    _traceStreamWriter.WriteLine("// Copyright 1996 Example Tools, Inc.");
                    string timeDateStr = DateTime.Now.ToString("ddd MMM dd HH:mm:ss yyyy");
                    _traceStreamWriter.WriteLine("// " + timeDateStr);
                    _traceStreamWriter.WriteLine(""); // line feed

                    // Launch a Time Modal dialog
                    ProgressDlg progressDlg = new ProgressDlg("Writing Trace Data to File  '" + fileName.RawName + "'  ...",
                        selectStartLogNum, selectEndLogNum, WriteDelegate);
                    if (1 + (selectEndLogNum - selectStartLogNum) > MAX_COPY_LINES)
                    {
                        progressDlg.ShowDialog();
                    }
                }
            }
            catch (Exception e)
            {
                Gasket.Bug("Problems writing trace file: " + e.Message);
                isSello = PASSFAIL.FAIL;
            }
            return isSello;
        }

        /// <summary>
        /// Called repeatedly by the progress dialog with a time budget. It writes logs from logNum
        /// onward while the budget lasts, advancing logNum by reference so the next call resumes
        /// there. Returns true when every log through endLogNum is written or when writing stopped
        /// after a cancel or error, and false to be called again.
        /// </summary>
        private bool WriteDelegate(ref TorveZo stopWatch, TimeSpan duration, int startLogNum, ref int logNum, int endLogNum, out string progressStr, bool isCancel)
        {
            bool rtn = true;
            progressStr = "";
            try
            {
                if (isCancel)
                {
                    MainForm.Explain("Write cancelled by user");
                    CloseStreamWriter();
                }
                else
                {
                    bool showTarget = IsMultiTargetEnabled();
                    int prevLogTargetIndex = -1;
                    while (stopWatch.Elapsed < duration)
                    {
                        if (logNum <= endLogNum)
                        {
                            TraceData traceData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
                            if (traceData != null)
                            {
                                string logStr;
                                string toolTipStr;
                                int logTargetIndex;
                                logStr = traceData.GetLogStr(showTarget, this._timeUnits, this._leadingDigits, this._trailingDigits,
                                        this.DisplayLogNum, this.DisplayChan, this.DisplayClass, this.DisplayThread,
                                    this.DisplayCodeAddr, this.DisplaySrlSgl, this.DisplayRdWrAddr,
                                    this.DisplayDisAsm,
                                    out toolTipStr, out logTargetIndex, ref prevLogTargetIndex);

                                _traceStreamWriter.WriteLine(logStr); // Line Feed
                            }
                            logNum++;
                        }
                    }
                    rtn = (logNum > endLogNum);
                    int doneLogs = (logNum - startLogNum);
                    int maxLogs = (1 + endLogNum - startLogNum);
                    if (rtn)
                    {
                        MainForm.Explain(maxLogs.ToString() + " Trace Lines Written to File  '" + _traceWriteFileName.Read() + "'");
                        CloseStreamWriter();
                    }
                    // Example: start 0, end 1999 and logNum now 800 report "800 of 2000 Trace Logs
                    // Written".
                    progressStr = doneLogs.ToString() + " of " + maxLogs.ToString() + " Trace Logs Written";
                }
            }
            catch (Exception e)
            {
                Gasket.Bug("Problems encountered writing the file: " + e.Message);
                CloseStreamWriter();
                rtn = true;
            }
            return rtn;
        }

        private void CloseStreamWriter()
        {
            if (_traceStreamWriter != null)
            {
                try
                {
                    _traceStreamWriter.Close();                    
                }
                catch
                {
                    // DO NOTHING 
                }
                _traceStreamWriter = null;
            }
        }

        /// <summary>
        /// Copies the selection, including a single selected log, to the clipboard through
        /// CopyDelegate; without a valid selection nothing is copied. The failure message appears
        /// only for an attempted copy.
        /// </summary>
        private PASSFAIL DoCopy(IsDo isDo)
        {
            if (RunMgr.IsSimulationRunning)
            {
                return PASSFAIL.FAIL;
            }

            PASSFAIL status = PASSFAIL.FAIL;
            int selectStartLogNum;
            int selectEndLogNum;
            TraceData startTraceData;
            TraceData endTraceData;
            if (PASSFAIL.PASS == GetSelectionLogs(out selectStartLogNum, out selectEndLogNum, out startTraceData, out endTraceData))
            {
                int numSelectedLogs = 1 + (selectEndLogNum - selectStartLogNum);
                if (numSelectedLogs > 0)
                {
                    status = PASSFAIL.PASS;
                    if (IsDo.Yes == isDo)
                    {
                        // Launch a Time Modal dialog
                        ProgressDlg progressDlg = new ProgressDlg("Copying Trace Data to Windows' Clibboard ...",
                                selectStartLogNum, selectEndLogNum, CopyDelegate);
                        if (numSelectedLogs > MAX_COPY_LINES)
                        {
                            progressDlg.ShowDialog();
                        }
                    }
                }
            }
            if ((PASSFAIL.FAIL == status) && (IsDo.Yes == isDo))
            {
                MainForm.Explain("Unable to copy to the Windows' clipbard");
            }
            return status;
        }

        /// <summary>
        /// Works like WriteDelegate, but builds _copyStr in memory and sets the clipboard once at
        /// the end. String concatenation treats a null _copyStr as empty, so each copy starts from
        /// nothing after the last one cleared it.
        /// </summary>
        private bool CopyDelegate(ref TorveZo stopWatch, TimeSpan duration, int startLogNum, ref int logNum, int endLogNum, out string progressStr, bool isCancel)
        {
            bool rtn = true;
            progressStr = "";
            try
            {
                if (isCancel)
                {
                    MainForm.Explain("Copy cancelled by user");
                    _copyStr = null;
                }
                else
                {
                    bool showTarget = IsMultiTargetEnabled();
                    // A call that resumes after the first log starts with a newline, so lines from
                    // separate time slices stay apart.
                    string nextLinePrefix = (logNum > startLogNum) ? Environment.NewLine : "";
                    int prevLogTargetIndex = -1;
                    while (stopWatch.Elapsed < duration)
                    {
                        if (logNum <= endLogNum)
                        {
                            TraceData traceData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
                            if (traceData != null)
                            {
                                string logStr;
                                string toolTipStr;
                                int logTargetIndex;
                                logStr = traceData.GetLogStr(showTarget, this._timeUnits, this._leadingDigits, this._trailingDigits,
                                    this.DisplayLogNum, this.DisplayChan, this.DisplayClass, this.DisplayThread,
                                    this.DisplayCodeAddr, this.DisplaySrlSgl, this.DisplayRdWrAddr,
                                    this.DisplayDisAsm,
                                    out toolTipStr, out logTargetIndex, ref prevLogTargetIndex);
                                _copyStr += nextLinePrefix + logStr;
                                nextLinePrefix = Environment.NewLine;
                            }
                            logNum++;
                        }
                    }
                    rtn = (logNum > endLogNum);
                    int doneLogs = (logNum - startLogNum);
                    int maxLogs = (1 + endLogNum - startLogNum);
                    if (rtn)
                    {
                        Clipboard.SetText(this._copyStr);
                        MainForm.Explain(maxLogs.ToString() + " Trace lines (" + this._copyStr.Length.ToString() + " bytes) copied to the Windows' clipbard");
                        _copyStr = null;
                    }
                    progressStr = doneLogs.ToString() + " of " + maxLogs.ToString() + " Trace Logs Copied";
                }
            }
            catch (System.Exception e)
            {
                Gasket.Bug("Problems copying to the Windows' clipboard " + e.Message);
            }
            return rtn;
        }

        /// <summary>
        /// Turns the two selection ids into log numbers in the current enabled list, using the
        /// nearest newer log for each id, because the selected logs may since have been filtered
        /// out. Passes only when 0 &lt;= start &lt;= end &lt;= the last log number.
        /// </summary>
        private PASSFAIL GetSelectionLogs( out int startLogNum,
                                  out int endLogNum,
                                  out TraceData startTraceData,
                                  out TraceData endTraceData)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            startLogNum = endLogNum = -1;
            startTraceData = endTraceData = null;
            if (_firstSelectedUniqueId >= 0 && _lastSelectedUniqueId >= 0)
            {
                Int64 uniqueIdLower = Math.Min(_firstSelectedUniqueId, _lastSelectedUniqueId);
                Int64 uniqueIdUpper = Math.Max(_firstSelectedUniqueId, _lastSelectedUniqueId);

                startTraceData = TraceBuffer.FindNearestNewerLog(uniqueIdLower, _enabledLogList);
                endTraceData = TraceBuffer.FindNearestNewerLog(uniqueIdUpper, _enabledLogList);

                if (startTraceData != null && endTraceData != null)
                {
                    startLogNum = TraceBuffer.GetLogNumFromLog(startTraceData, _enabledLogList);
                    endLogNum = TraceBuffer.GetLogNumFromLog(endTraceData, _enabledLogList);

                    int maxLogNum = GetMaxLogNum();
                    if (startLogNum == AshUtil.MinMaxInt64(0, startLogNum, endLogNum) &&
                        endLogNum == AshUtil.MinMaxInt64(startLogNum, endLogNum, maxLogNum))
                    {
                        status = PASSFAIL.PASS;
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// For a multi-log selection, reports the count, the time span and the first and last times
        /// in the status area.
        /// </summary>
        private void ExplainSelection()
        {
            int unused1;
            int unused2;
            TraceData unused3;
            TraceData unused4;
            if (PASSFAIL.PASS == GetSelectionLogs(out unused1, out unused2, out unused3, out unused4))
            {
                int len = 1 + (unused2 - unused1);
                if (len > 1)
                {
                    BrateRen.Clock_String dummy = new BrateRen.Clock_String();
                    BrateRen.U96 time0 = unused3.GetTime();
                    string dummyStr;
                    string timeStr0 = dummy.ReadTimeStr(ref time0, this._timeUnits, 0, this._trailingDigits,
                        IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out dummyStr);
                    BrateRen.U96 time1 = unused4.GetTime();
                    string timeStr1 = dummy.ReadTimeStr(ref time1, this._timeUnits, 0, this._trailingDigits,
                        IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out dummyStr);
                    BrateRen.U96 timeSpanUnsigned = time1 - time0;

                    string timeSpanStr = dummy.ReadTimeStr(ref timeSpanUnsigned, this._timeUnits, 0, this._trailingDigits,
                        IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out dummyStr);

                    MainForm.Explain("Selected " + len.ToString() + " Trace Logs" +
                        ",   Spanning " + timeSpanStr +
                        ",   From " + timeStr0 + " To " + timeStr1);
                }
            }
        }
        public RichTextBox RichTextBox
        {
            get { return _richTextBox; }
        }

        public TraceEnabler TraceDisplayEnabler
        {
            get { return _traceDisplayEnabler; }
        }

        public TimeUnits TimeUnitSelect
        {
            get { return _timeUnits; }
            set { _timeUnits = value; }
        }

        public int LeadingDigits
        {
            get { return _leadingDigits; }
            set { _leadingDigits = value; }
        }

        public int TrailingDigits
        {
            get { return _trailingDigits; }
            set { _trailingDigits = value; }
        }

        public DisplayLogNum DisplayLogNum
        {
            get { return _displayLogNum; }
            set { _displayLogNum = value; }
        }
        public DisplayChan DisplayChan
        {
            get { return _displayChan; }
            set { _displayChan = value; }
        }
        public DisplayClass DisplayClass
        {
            get { return _displayClass; }
            set { _displayClass = value; }
        }
        public DisplayThread DisplayThread
        {
            get { return _displayThread; }
            set { _displayThread = value; }
        }
        public DisplayCodeAddr DisplayCodeAddr
        {
            get { return _displayCodeAddr; }
            set { _displayCodeAddr = value; }
        }
        public DisplaySrlSgl DisplaySrlSgl
        {
            get { return _displaySrlSgl; }
            set { _displaySrlSgl = value; }
        }
        public DisplayRdWrAddr DisplayRdWrAddr
        {
            get { return _displayRdWrAddr; }
            set { _displayRdWrAddr = value; }
        }
        public DisplayDisAsm DisplayDisAsm
        {
            get { return _displayDisAsm; }
            set { _displayDisAsm = value; }
        }
        /// <summary>
        /// Read straight from the toolbar check boxes, so they follow user clicks immediately.
        /// </summary>
        public bool SynchAutoScrollTraceWin
        {
            get  {return _synchAutoScrollTraceCheckBox.Checked;}
        }
        public bool SynchAutoScrollCode
        {
            get { return _synchAutoScrollCodeCheckBox.Checked; }
        }

        /// <summary>
        /// Types that start something go near the top of the window in GetBoundedAlignedWindowLine,
        /// leaving room for the logs after them; IsAlignBottom types go near the bottom.
        /// </summary>
        private bool IsAlignTop(TraceType traceType)
        {
            return (
            traceType == TraceType.TRACE_TPU_THREAD_START ||
            traceType == TraceType.TRACE_EXCEPTION ||
            traceType == TraceType.TRACE_TPU_PIN_TOGGLE ||
            traceType == TraceType.TRACE_TPU_EVENT_SET ||
            traceType == TraceType.TRACE_TPU_CAPTURE
            );
        }
        private bool IsAlignBottom(TraceType traceType)
        {
            return (
            traceType == TraceType.TRACE_TPU_THREAD_END ||
            traceType == TraceType.TRACE_FREE_RUN
            );
        }

        /// <summary>
        /// Keeps the view's own window line even when only a log at another time is found, since
        /// useDefaultAlignmentOnMismatch is false.
        /// </summary>
        public void RefreshEnablementAndScrollToView(TraceView view)
        {
            this._enabledLogList = this._traceDisplayEnabler.MakeAllEnabledLogList();
            this.ScrollToView(view, false, MoveContextLine.No, ScrollAlgorithm.DefaultAlignment);
        }

        /// <summary>
        /// The constructor is private, so every window is made here, with ChangeFont creating the
        /// fonts and measuring the line count before first use.
        /// </summary>
        public static TraceWindow CreateTraceWindow(TabPage tabPage, TabControl defaultTabControl)
        {
            TraceWindow traceWindow = new TraceWindow(tabPage, defaultTabControl);
            traceWindow.ChangeFont();
            return traceWindow;
        }

        /// <summary>
        /// MoveContextLine.Yes makes FillWindowText publish the current log as the new context;
        /// SetMultiSelect.Yes makes it update the selection ends from the current log.
        /// </summary>
        private enum MoveContextLine
        {
            Yes,
            No
        }

        private enum SetMultiSelect
        {
            Yes,
            No
        }

        /// <summary>
        /// LockWindow keeps a target log that is already in the middle band on its current line;
        /// DefaultAlignment always uses the view's line or the aligned line.
        /// </summary>
        private enum ScrollAlgorithm
        {
            DefaultAlignment,
            LockWindow
        }

        /// <summary>
        /// Places the log nearest the view's time on a chosen window line. Bookmark views that
        /// carry a waveform view also restore the waveform window. The line is the view's own when
        /// the time matched exactly or default alignment is off, and the type's aligned line
        /// otherwise; the first log is then capped so the window never runs past the newest log.
        /// </summary>
        private void ScrollToView(TraceView view, bool useDefaultAlignmentOnMismatch, MoveContextLine moveContextLine, ScrollAlgorithm scrollAlgorithm)
        {
            if (view == null)
            {
                return;
            }
            if (view != null && view.ViewType == TraceViewType.Bookmark && view.IsWaveformViewValid)
            {
                MainForm.ExplainDbg("Scrolling Waveform From View: " + view.ToString());
                MainForm.WaveformWindowHandle.SetView(view.WaveformWindowView);
            }
            _lastGotoNextView = view;
            TraceData traceData = TraceBuffer.FindNearestLogToView(view, _enabledLogList, TimeBias.EarlierOrLater);
            if (traceData != null)
            {
                if (scrollAlgorithm == ScrollAlgorithm.LockWindow)
                {
                    int lockCurrentWindowLine = TraceBuffer.GetLogNumFromLog(traceData, _enabledLogList) - _firstLogNumInWindow;

                    // if it is inside the lock region, keep it on its current window line
                    int innerLockCurrentMin = _numWindowLines / 5;
                    int innerLockCurrentMax = _numWindowLines - 1 - innerLockCurrentMin;
                    if (lockCurrentWindowLine == AshUtil.MinMaxInt(innerLockCurrentMin, lockCurrentWindowLine, innerLockCurrentMax))
                    {
                        view = new TraceView(view.ViewType, traceData, lockCurrentWindowLine, null);
                    }
                }

                int numLogs = TraceBuffer.GetNumLogs(_enabledLogList);

                int gotoLogNum = TraceBuffer.GetLogNumFromLog(traceData, _enabledLogList);
                int winLineNum;
                if (traceData.GetTime() == view.TraceTime || !useDefaultAlignmentOnMismatch)
                {
                    winLineNum = view.WindowLine;
                }
                else
                {
                    winLineNum = GetBoundedAlignedWindowLine(traceData);
                }
                int firstLogNumInOverlay = gotoLogNum - winLineNum;

                int lastPossibleValue = numLogs - _numWindowLines;
                _firstLogNumInWindow = Math.Min(firstLogNumInOverlay, lastPossibleValue);
                _currentWindowLine = gotoLogNum - _firstLogNumInWindow;
                if (_currentWindowLine >= _numWindowLines)
                {
                    _currentWindowLine = _numWindowLines - 1;
                }
                FillWindowText(moveContextLine, SetMultiSelect.No);
            }
            else
            {
                // When no log is found and the list is empty, the window still redraws to show
                // placeholders; otherwise it stays where it was.
                if (GetMaxLogNum() < 0)
                {
                    // there is no trace data to fill in the trace window
                    FillWindowText(moveContextLine, SetMultiSelect.No);
                }        
            }
        }

        /// <summary>
        /// Paints in layers: the selection range, the band around the current log, the hash lines
        /// from TraceBuffer at fractions of the bar height with every fourth one thick, and last
        /// the context and bookmark markers so they stay visible on top. Views with an overflowed
        /// time, or later than the simulator's current time, are not drawn.
        /// </summary>
        private void HandlePaintMarkers(object sender, PaintEventArgs e)
        {
            // window and context cursor
            bool isTimeAvailable;
            BrateRen.U96 currentTime;
            isTimeAvailable = (PASSFAIL.PASS == Gasket.GetCurrentTime(out currentTime));

            Graphics g = e.Graphics;

            using (SolidBrush contextBrush = new SolidBrush(Lookup.ColorTraceMarkersContext))
            {
                using (SolidBrush bookmarkBrush = new SolidBrush(Lookup.ColorTraceBookmark))
                {
                    using (SolidBrush currentViewBrush = new SolidBrush(Lookup.ColorTraceMarkersCurrentView))
                    {
                        // shade area between cursor selection
                        int selStartLogNum;
                        int selEndLogNum;
                        TraceData selStartTraceData;
                        TraceData traceData;
                        if (PASSFAIL.PASS == GetSelectionLogs(out selStartLogNum, out selEndLogNum, out selStartTraceData, out traceData))
                        {
                            if (selStartLogNum != selEndLogNum)
                            {
                                int markerY0;
                                int markerY1;
                                if (selStartLogNum >= 0 && selEndLogNum >= 0 &&
                                        PASSFAIL.PASS == LogNumToMarkerY(selStartLogNum, out markerY0) &&
                                        PASSFAIL.PASS == LogNumToMarkerY(selEndLogNum, out markerY1))
                                {
                                    using (SolidBrush multiSelSolidBrush = new SolidBrush(Lookup.ColorTraceMultiSelectColor))
                                    {
                                        Rectangle rectangle = new Rectangle(new Point(0, markerY0), new Size(this._markerPictureBox.Width, markerY1 - markerY0));
                                        g.FillRectangle(multiSelSolidBrush, rectangle);
                                    }
                                }
                            }
                        }
                        {
                            // current window lines
                            int topY;
                            int btmY;
                            if (PASSFAIL.PASS == GetWindowMarkerTopAndBtm(out topY, out btmY))
                            {
                                Rectangle rectangle = new Rectangle(new Point(0, topY),
                                                                new Size(this._markerPictureBox.Width, btmY - topY));
                                g.FillRectangle(currentViewBrush, rectangle);
                            }
                        }
                        {
                            // draw the hashes
                            int firstY;
                            int lastY;
                            if (PASSFAIL.PASS == GetMarkerMinYMaxY(out firstY, out lastY))
                            {
                                int yRange = lastY - firstY;

                                Pen majorPen = new Pen(Lookup.ColorMemWinHashMajor, 3 * 1);
                                Pen minorPen = new Pen(Lookup.ColorMemWinHashMajor, 1 * 1);
                                List<float> hashList = TraceBuffer.GetHashList();
                                int count = 0;
                                foreach (float hashFloat in hashList)
                                {
                                    // Example: first y 5, last y 200 and hash 0.25 draw at y 53.
                                    int hashY = firstY + (int)(yRange * hashFloat);
                                    if (hashY == AshUtil.MinMaxInt(firstY, hashY, lastY))
                                    {
                                        int x0 = 1;
                                        int x1 = _markerPictureBox.Width - 1 - x0;
                                        if (count % 4 == 0)
                                        {
                                            g.DrawLine(majorPen, x0, hashY, x1, hashY);
                                        }
                                        else
                                        {
                                            g.DrawLine(minorPen, x0, hashY, x1, hashY);
                                        }
                                    }
                                    count++;
                                }
                            }
                        }
                        // context and bookmarks cursors Do last so as to override the current window lines
                        foreach (TraceView view in this._viewList)
                        {
                            bool isContextView = (view.ViewType == TraceViewType.Context);
                            BrateRen.U96 viewTime = view.TraceTime;
                            if (viewTime.IsOverflow())
                            {
                                continue;
                            }
                            if (!isTimeAvailable || viewTime > currentTime)
                            {
                                continue;
                            }

                            TraceData viewTraceData = TraceBuffer.FindNearestLogToView(view, this._enabledLogList, TimeBias.Later);
                            if (viewTraceData == null)
                            {
                                continue;
                            }
                            int viewLogNum = TraceBuffer.GetLogNumFromLog(viewTraceData, this._enabledLogList);
                            int viewY;
                            if (PASSFAIL.PASS != LogNumToMarkerY(viewLogNum, out viewY))
                            {
                                continue;
                            }
                            int height = isContextView ? _contextMarkerHeight : _bookmarkMarkerHeight;
                            int halfHeight = height / 2;
                            // Markers are centred one pixel above the log's y.
                            Rectangle rectangle = new Rectangle(new Point(0, viewY - halfHeight - 1),
                                                                new Size(this._markerPictureBox.Width, height));
                            System.Drawing.Brush brush = isContextView ? (Brush)contextBrush : (Brush)bookmarkBrush;
                            g.FillRectangle(brush, rectangle);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While drag-scrolling, maps the mouse y onto the limited scroll range rather than the
        /// whole list, and moves the first window log there at most once every 10 ms while keeping
        /// the current line. Otherwise it shows the time of the log or marker under the mouse and
        /// switches to a hand cursor over a marker.
        /// </summary>
        private void HandleMarkersMouseMove(object sender, MouseEventArgs e)
        {
            Point mouseInMarkerPictureBoxPoint = this._markerPictureBox.PointToClient(Cursor.Position);
            string toolTipStr = "";
            if (_isScrolling)
            {
                float yRange = _markerPictureBox.Height - 1;
                float yPct = mouseInMarkerPictureBoxPoint.Y / yRange;
                float logRange = _scrollMaxLogNum - _scrollMinLogNum;
                // Example: range 4488 to 5512 on a bar 201 pixels high puts y 100 at fraction 0.5,
                // which is log 5000.
                int logNum = _scrollMinLogNum + (int)(yPct * logRange);
                TraceData traceData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
                if (null != traceData)
                {
                    BrateRen.U96 time = traceData.GetTime();
                    toolTipStr = WaveformWindow.MakeTimeString("", time) + ",  " + yPct.ToString("0.00");
                }
                if (_scrollStopWatch.ElapsedMilliseconds > (10 * 1))
                {
                    _firstLogNumInWindow = logNum;
                    MoveCurrentLine(this._currentWindowLine, MoveContextLine.Yes, SetMultiSelect.No);
                    _scrollStopWatch.ResetAndStart();
                }
            }
            else
            {
                {
                    TraceData traceData;
                    TraceView view;
                    if (PASSFAIL.PASS == GetLogFromMarkerY(mouseInMarkerPictureBoxPoint.Y, out traceData, out view))
                    {
                        string endStr;
                        if (null != view)
                        {
                            if (view.ViewType == TraceViewType.Bookmark)
                            {
                                endStr = ", Bookmark";
                            }
                            else if (view.ViewType == TraceViewType.Context)
                            {
                                endStr = ", Context";
                            }
                            else
                            {
                                endStr = "???";
                            }
                            this._markerPictureBox.Cursor = Cursors.Hand;
                            endStr += " (Click to view)";
                        }
                        else
                        {
                            this._markerPictureBox.Cursor = Cursors.Cross;
                            endStr = "";
                        }
                        toolTipStr = WaveformWindow.MakeTimeString("", traceData.GetTime()) + endStr;
                    }
                    else
                    {
                        toolTipStr = "This is the 'Markers' region" + NL +
                                    "Click in this region to quickly scroll to a location" + NL +
                                    "Hold the mouse button down to scroll";
                    }
                }
            }

            if (_lastTooltipString != toolTipStr)
            {
                _toolTip.SetToolTip(this._markerPictureBox, toolTipStr);
                _lastTooltipString = toolTipStr;
            }
        }

        /// <summary>
        /// A click on a marker scrolls to that view; a click elsewhere moves to the log under the
        /// mouse on its aligned line. Holding the button then starts drag-scrolling once the scroll
        /// timer fires.
        /// </summary>
        private void HandleMarkersMouseDown(object sender, MouseEventArgs e)
        {
            Point mouseInMarkerPictureBoxPoint = this._markerPictureBox.PointToClient(Cursor.Position);

            if (RunMgr.IsSimulationRunning)
            {
                return;
            }

            // goto mouse down location
            TraceData traceData;
            TraceView view;
            if (PASSFAIL.PASS == GetLogFromMarkerY(mouseInMarkerPictureBoxPoint.Y, out traceData, out view))
            {
                if (view != null)
                {
                    ScrollToView(view, true, MoveContextLine.No, ScrollAlgorithm.DefaultAlignment);
                }
                else
                {
                    int winLineNum = this.GetBoundedAlignedWindowLine(traceData);
                    this.BoundedMoveCurrentLine(traceData, winLineNum, SetMultiSelect.No); 
                }
            }

            // range of logs that can be scrolled through while the mouse button is held down
            int maxLogNum = TraceBuffer.GetNumLogs(_enabledLogList) - 1;

            _scrollStartLogNum = 0;
            _scrollMinLogNum = 0;
            _scrollMaxLogNum = maxLogNum;
            _scrollStartLogNum = _firstLogNumInWindow;
            // Long lists are limited to _maxScrollRange logs around the first window log. Example:
            // with last log 10000, first log 5000 gives 4488 to 5512, first log 200 gives 0 to
            // 1024, and first log 9900 overruns and is pulled back to 8976 to 10000.
            if ((_scrollMaxLogNum - _scrollMinLogNum) >= _maxScrollRange)
            {
                int logRange = _maxScrollRange / 2;
                if (logRange > _scrollStartLogNum)
                {
                    _scrollMinLogNum = 0;
                }
                else
                {
                    _scrollMinLogNum = _scrollStartLogNum - logRange;
                }
                _scrollMaxLogNum = _scrollMinLogNum + _maxScrollRange;
                if (_scrollMaxLogNum > maxLogNum || _scrollMaxLogNum < _scrollMinLogNum)
                {
                    _scrollMaxLogNum = maxLogNum;
                    _scrollMinLogNum = _scrollMaxLogNum - _maxScrollRange;
                }
            }

            _isScrolling = false;
            _isMaybeScrolling = true;
            if (null != _scrollCallback)
            {
                _scrollCallback.Dispose();
            }
            System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(BeginScrollingTimerHandler);
            _scrollCallback = new System.Threading.Timer(timerDelegate, null, (int)(0.33 * 1000), 5 * 1000);
        }

        /// <summary>
        /// Preferred line for a log: top-aligned types go to line _bookmarkMarkerHeight,
        /// bottom-aligned types the same number of lines above the last line, and others to the
        /// middle. Example: 30 lines give 4, 25 and 14, and a null log gives 15.
        /// </summary>
        private int GetBoundedAlignedWindowLine(TraceData traceData)
        {
            int preferredWindowLine = _numWindowLines / 2;
            if (traceData != null)
            {
                if (IsAlignTop(traceData.TraceType))
                {
                    preferredWindowLine = _bookmarkMarkerHeight;
                }
                else if (IsAlignBottom(traceData.TraceType))
                {
                    preferredWindowLine = _numWindowLines - 1 - _bookmarkMarkerHeight;
                }
                else
                {
                    preferredWindowLine = (_numWindowLines - 1) / 2;
                }
            }
            return preferredWindowLine;
        }

        private void BoundedMoveCurrentLine(TraceData traceData, int preferedWindowLineNum, SetMultiSelect setMultiSelect)
        {
            int logNum = TraceBuffer.GetLogNumFromLog(traceData, this._enabledLogList);
            _currentWindowLine = AshUtil.MinMaxInt(0, logNum, preferedWindowLineNum);
            logNum = logNum - _currentWindowLine;
            _firstLogNumInWindow = logNum;
            MoveCurrentLine(_currentWindowLine, MoveContextLine.Yes, setMultiSelect);
        }

        /// <summary>
        /// Ends any marker drag and releases the cursor clip set by BeginScrolling.
        /// </summary>
        private void HandleMarkersMouseUp(object sender, EventArgs e)
        {
            _isMaybeScrolling = false;
            _isScrolling = false;
            _scrollStopWatch.Stop();
            _markerPictureBox.Invalidate();
            Cursor.Clip = Rectangle.Empty;
        }

        /// <summary>
        /// Toggles by the context time, not by the current line: a bookmark at the context time is
        /// removed (the last matching one when several share it). Otherwise a bookmark is added for
        /// the log on the current line, together with a snapshot of the waveform window view, which
        /// ScrollToView restores later.
        /// </summary>
        public PASSFAIL DoToggleBookmark(IsDo isDo)
        {
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("Toggle Bookmark", isDo))
            {
                return PASSFAIL.FAIL;
            }

            PASSFAIL status = PASSFAIL.FAIL;
      
            BrateRen.U96 currentTime;
            TabPageMgr.GetContextTime(out currentTime);
            TraceView foundTraceView = null;
            foreach (TraceView traceView in _viewList)
            {
                if (traceView.ViewType == TraceViewType.Bookmark &&
                    traceView.TraceTime == currentTime)
                {
                    foundTraceView = traceView;
                }
            }
            if (foundTraceView != null)
            {
                status = PASSFAIL.PASS;
                if (IsDo.Yes == isDo)
                {
                    _viewList.Remove(foundTraceView);
                }
            }           
            else
            {
                // there was no bookmark, so add a new bookmark 
                int mouseHoverLogNum = _firstLogNumInWindow + _currentWindowLine;
                int numLogs = TraceBuffer.GetNumLogs(this._enabledLogList);
                int maxLogNum = numLogs - 1;
                // The current line must hold a real log, so placeholder lines cannot be
                // bookmarked.
                if (AshUtil.MinMaxInt(0, mouseHoverLogNum, maxLogNum) == mouseHoverLogNum && maxLogNum >= 0)
                {
                    TraceData selectedTraceData = TraceBuffer.FindNthLog(mouseHoverLogNum, this._enabledLogList);
                    if (selectedTraceData != null)
                    {
                        status = PASSFAIL.PASS;
                        if (IsDo.Yes == isDo)
                        {
                            WaveformWindowView waveformViewSnapshot =
                                   MainForm.WaveformWindowHandle.GetView();
                            _viewList.Insert(0, new TraceView(TraceViewType.Bookmark,
                                selectedTraceData, _currentWindowLine, waveformViewSnapshot)); // inserted at pos of 0, first to display
                        }
                    }
                }
            }

            if (PASSFAIL.PASS == status && (IsDo.Yes == isDo))
            {
                // update is useful if the "freeze" is pressed.
                FillWindowText(MoveContextLine.No, SetMultiSelect.No);
            }
            return status;
        }

        private void ToggleBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoToggleBookmark(IsDo.Yes);
        }

        private void NextBookmarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GotoNextBookmark(IsDo.Yes);
        }

        /// <summary>
        /// Takes the first view out, sorts the rest newest first and puts it back. It then walks
        /// the bookmarks not later than the current simulation time and picks the one after the
        /// last view visited, wrapping to the newest when the last visited was the oldest or is not
        /// found, so repeated calls step back in time. Example: bookmarks at 30, 20 and 10 µs with
        /// 20 last visited move to 10, and the next call wraps to 30.
        /// </summary>
        public PASSFAIL GotoNextBookmark(IsDo isDo)
        {
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("Goto Next Bookmark", isDo))
            {
                return PASSFAIL.FAIL;
            }

            PASSFAIL status = PASSFAIL.FAIL;

            BrateRen.U96 currentTime;
            if (_viewList.Count > 1 &&
                PASSFAIL.PASS == Gasket.GetCurrentTime(out currentTime))
            {
                TraceView contextView = (_viewList.Count > 0) ? _viewList[0] : null;
                if (contextView != null)
                {
                    _viewList.Remove(contextView);
                }
                // Newest first: the comparer returns 1 when the second time is later.
                _viewList.Sort((TraceView v1, TraceView v2) =>
                {
                    // cant be overflow here since you dont add overflow
                    BrateRen.U96 t1 = v1.TraceTime;
                    BrateRen.U96 t2 = v2.TraceTime;
                    if (t2 > t1)
                    {
                        return 1;
                    }
                    if (t1 > t2)
                    {
                        return -1;
                    }
                    return 0;
                });
                if (contextView != null)
                {
                    _viewList.Insert(0, contextView);
                }
                bool lastSearchFound = false;
                TraceView firstBookmark = null;
                foreach (TraceView traceView in _viewList)
                {
                    if (traceView.ViewType == TraceViewType.Bookmark)
                    {
                        BrateRen.U96 traceViewTime = traceView.TraceTime;
                        if (currentTime >= traceViewTime)
                        {
                            if (firstBookmark == null || lastSearchFound)
                            {
                                firstBookmark = traceView;  // support looping back to from the end 
                            }
                            if (this._lastGotoNextView == traceView)
                            {
                                lastSearchFound = true;
                            }
                            else if (lastSearchFound)
                            {
                                break;
                            }
                        }
                    }
                }
                if (firstBookmark != null)
                {
                    status = PASSFAIL.PASS;
                    if (IsDo.Yes == isDo)
                    {
                        ScrollToView(firstBookmark, true, MoveContextLine.No, ScrollAlgorithm.DefaultAlignment);
                    }
                }
            }

            if (PASSFAIL.PASS == status)
            {
                FillWindowText(MoveContextLine.No, SetMultiSelect.No);
            }

            return status;
        }

        private void HandleDeleteAllBookmarksMenuItemClick(object sender, EventArgs e)
        {
            DeleteAllBookmarks(IsDo.Yes);
        }

        /// <summary>
        /// More than one view means at least one bookmark exists; the list is rebuilt holding only
        /// the shared context view.
        /// </summary>
        public PASSFAIL DeleteAllBookmarks(IsDo isDo)
        {
            if (PASSFAIL.FAIL == ShowNotAvailableIfRunningMsg("Delete All Bookmarks", isDo))
            {
                return PASSFAIL.FAIL;
            }
            PASSFAIL status = PASSFAIL.FAIL;
            if (this._viewList.Count > 1)
            {
                status = PASSFAIL.PASS;
                if (isDo == IsDo.Yes)
                {
                    _viewList.Clear();
                    _viewList.Add(_contextTraceView);
                }
            }
            if (PASSFAIL.PASS == status && isDo == IsDo.Yes)
            {
                FillWindowText(MoveContextLine.No, SetMultiSelect.No);
            }
            return status;
        }

        /// <summary>
        /// Same one-shot pattern as the pan timer: posts BeginScrolling to the UI thread and
        /// disposes itself.
        /// </summary>
        private void BeginScrollingTimerHandler(object state)
        {
            if (_isMaybeScrolling)
            {
                _isMaybeScrolling = false;
                DelegateDefinition ScrollingDelegate = new DelegateDefinition(BeginScrolling);
                MainForm.Form.BeginInvoke(ScrollingDelegate);
            }
            try
            {
                _scrollCallback.Dispose();
                _scrollCallback = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clips the mouse to the marker bar so the drag cannot leave it, and restarts the
        /// stopwatch that throttles window moves.
        /// </summary>
        private void BeginScrolling()
        {
            _scrollStopWatch.ResetAndStart();
            Size size = this._markerPictureBox.Size;
            Rectangle rectangle = new Rectangle(new Point(0, 0), size);
            Cursor.Clip = new Rectangle(_tabPage.PointToScreen(_markerPictureBox.Location), rectangle.Size);
            _isMaybeScrolling = false;
            _isScrolling = true;
            this._tabPage.Cursor = Cursors.HSplit;
        }

        /// <summary>
        /// A band 2 * GAP_Y pixels high, centred on the current log's y (or on the newest log while
        /// running), shifted inward when it would cross the top or bottom. Example: centre y 3
        /// gives 0 to 10.
        /// </summary>
        private PASSFAIL GetWindowMarkerTopAndBtm(out int topY, out int btmY)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            topY = btmY = -1;
            int markerCenterLogNum;
            if (RunMgr.IsSimulationRunning)
            {
                markerCenterLogNum = TraceBuffer.GetNumLogs(_enabledLogList) - 1;
            }
            else
            {
                markerCenterLogNum = _firstLogNumInWindow + _currentWindowLine;
            }
            int markerCenterY;
            if (PASSFAIL.PASS == LogNumToMarkerY(markerCenterLogNum, out markerCenterY))
            {
                topY = markerCenterY - GAP_Y;
                btmY = markerCenterY + GAP_Y;
                if (topY < 0)
                {
                    // off-screen on top
                    topY = 0;
                    btmY = topY + GAP_Y + GAP_Y;
                }
                else if (btmY >= _markerPictureBox.Height)
                {
                    // off-screen on bottom
                    btmY = _markerPictureBox.Height - 1;
                    topY = btmY - GAP_Y - GAP_Y;
                }
                status = PASSFAIL.PASS;
            }
            return status;
        }

        /// <summary>
        /// Maps log numbers linearly onto the bar between the GAP_Y margins, clamping fractions
        /// outside 0 to 1. Example: a bar 205 pixels high (y 5 to 200) with last log 999 maps log
        /// 500 to y 102. Numbers above the last log fail.
        /// </summary>
        private PASSFAIL LogNumToMarkerY(int logNum, out int markerY)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            markerY = 0;
            try
            {
                {
                    int yMin;
                    int yMax;
                    if (PASSFAIL.PASS == GetMarkerMinYMaxY(out yMin, out yMax))
                    {
                        int yRange = yMax - yMin;
                        int maxLogNumInList = TraceBuffer.GetNumLogs(_enabledLogList) - 1;
                        if (logNum <= maxLogNumInList)
                        {
                            float fraction = ((float)logNum / (float)maxLogNumInList);
                            fraction = Math.Max(0, Math.Min(fraction, 1));
                            markerY = yMin + (int)(fraction * yRange);
                            markerY = Math.Max(0, Math.Min(markerY, _markerPictureBox.Height - 1));
                            status = PASSFAIL.PASS;
                        }
                    }
                }
            }
            catch
            {
                // DO NOTHING
            }
            return status;
        }

        /// <summary>
        /// Snaps to the nearest view marker within MARKER_SNAP_DISTANCE_Y pixels and returns that
        /// view too. Otherwise it maps y to a log and lets TraceBuffer.FindBestClickableLog choose
        /// from the unique index range covered by _clickablePixelsDistance pixels on either side.
        /// Fails when the current simulation time is unavailable.
        /// </summary>
        private PASSFAIL GetLogFromMarkerY(int markerY, out TraceData rtnTraceLogData, out TraceView rtnTraceView)
        {
            rtnTraceLogData = null;
            rtnTraceView = null;

            BrateRen.U96 currentTime;
            if (PASSFAIL.PASS != Gasket.GetCurrentTime(out currentTime))
            {
                return PASSFAIL.FAIL;
            }

            int shortestLengthY = Int32.MaxValue;
            TraceData shortestLengthTraceData = null;
            TraceView traceViewMatchingMouse = null;
            foreach (TraceView traceView in _viewList)
            {
                TraceData viewTraceData;
                int viewLogNum;
                int viewY;
                BrateRen.U96 viewTime = traceView.TraceTime;

                if (viewTime.IsOverflow())
                {
                    continue;
                }
                if (PASSFAIL.PASS != GetViewTraceData(traceView, out viewTraceData, out viewLogNum, out viewY))
                {
                    continue;
                }
                int lengthY = Math.Abs(viewY - markerY);
                if (lengthY < shortestLengthY && lengthY < MARKER_SNAP_DISTANCE_Y)
                {
                    shortestLengthY = lengthY;
                    shortestLengthTraceData = viewTraceData;
                    traceViewMatchingMouse = traceView;
                }
            }
            if (shortestLengthTraceData != null)
            {
                rtnTraceLogData = shortestLengthTraceData;
                rtnTraceView = traceViewMatchingMouse;
            }
            else
            {
                int logNum;
                if (PASSFAIL.PASS == MarkerYToLogNum(markerY, out logNum))
                {
                    rtnTraceLogData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
                }

                long uniqueLogIndexLower;
                long uniqueLogIndexUpper;
                if (rtnTraceLogData != null &&
                        PASSFAIL.PASS == MarkerYToLogIndex(markerY - _clickablePixelsDistance, out uniqueLogIndexLower) &&
                        PASSFAIL.PASS == MarkerYToLogIndex(markerY + _clickablePixelsDistance, out uniqueLogIndexUpper))
                {
                    long markerUniqueLogIndex = rtnTraceLogData.GetUniqueOrderedLogIndex();
                    long bestClickableIndex;
                    if (PASSFAIL.PASS == TraceBuffer.FindBestClickableLog(uniqueLogIndexLower,
                                            markerUniqueLogIndex, uniqueLogIndexUpper,
                                            this._enabledLogList, out bestClickableIndex))
                    {
                        TraceData foundTraceData = TraceBuffer.FindNearestNewerLog(bestClickableIndex, _enabledLogList);
                        if (foundTraceData != null)
                        {
                            rtnTraceLogData = foundTraceData;
                        }
                    }
                }
            }
            return (rtnTraceLogData != null) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }

        /// <summary>
        /// Inverse of LogNumToMarkerY: y is clamped to the margins and scaled to 0 through the last
        /// log. Needs at least two logs, since the last log number must be above 0. Example: y 102
        /// on a 5 to 200 bar with last log 999 gives log 496.
        /// </summary>
        private PASSFAIL MarkerYToLogNum(int markerY, out int logNum)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            logNum = -1;
            int yMin;
            int yMax;
            if (PASSFAIL.PASS == GetMarkerMinYMaxY(out yMin, out yMax))
            {
                int maxLogNum = TraceBuffer.GetNumLogs(_enabledLogList) - 1;
                if (maxLogNum > 0)
                {
                    markerY = AshUtil.MinMaxInt(yMin, markerY, yMax);
                    markerY -= yMin;
                    float yRange = yMax - yMin;
                    float yFraction = markerY / yRange;
                    logNum = (int)(maxLogNum * yFraction);
                    logNum = AshUtil.MinMaxInt(0, logNum, maxLogNum);
                    status = PASSFAIL.PASS;
                }
            }
            return status;
        }

        private PASSFAIL MarkerYToLogIndex(int markerY, out long logIndex)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            logIndex = -1;
            int logNum;
            if (PASSFAIL.PASS == MarkerYToLogNum(markerY, out logNum))
            {
                TraceData traceData = TraceBuffer.FindNthLog(logNum, _enabledLogList);
                if (traceData != null)
                {
                    logIndex = traceData.GetUniqueOrderedLogIndex();
                    status = PASSFAIL.PASS;
                }
            }
            return status;
        }

        /// <summary>
        /// Fails when the usable height is no more than twice _currentMarkerHeight, 20 pixels, so a
        /// bar 30 pixels high or less shows no markers.
        /// </summary>
        private PASSFAIL GetMarkerMinYMaxY( out int minY, out int maxY)
        {
            minY = GAP_Y;
            maxY = _markerPictureBox.Height - minY;
            if (maxY - minY <= (2 * _currentMarkerHeight))
            {
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Finds the log at or after the view's time in the enabled list, and its marker y; views
        /// with an overflowed time or no such log fail.
        /// </summary>
        private PASSFAIL GetViewTraceData( TraceView view, out TraceData viewTraceData, out int viewLogNum, out int viewY)
        {
            PASSFAIL status = PASSFAIL.FAIL;
            viewTraceData = null;
            viewLogNum = -1;
            viewY = -1;

            BrateRen.U96 preferedTime = view.TraceTime;
            if (preferedTime.IsOverflow())
            {
                return PASSFAIL.FAIL;
            }

            TraceData tempTraceData = TraceBuffer.FindNearestLogToView(view, _enabledLogList, TimeBias.Later);
            BrateRen.U96 actualTime = view.TraceTime;
            if (tempTraceData != null && !actualTime.IsOverflow() && actualTime == preferedTime)
            {
                viewTraceData = tempTraceData;
            }
            if (viewTraceData != null)
            {
                viewLogNum = TraceBuffer.GetLogNumFromLog(viewTraceData, this._enabledLogList);      
                if (viewLogNum >= 0 && PASSFAIL.FAIL != LogNumToMarkerY(viewLogNum, out viewY))
                {
                    status = PASSFAIL.PASS;
                }
            }
            return status;
        }
    } 
 }

/*
 * Builds the logic-analyzer tab and owns its drawing resources. The constructor clears the tab
 * page, sets the starting view and cursor times, creates the toolbar buttons, time labels, the
 * auto-scroll box, both scroll bars and one button per waveform slot. It then hooks mouse, paint,
 * size, key, drag and scroll events on every control and on the page, and attaches shared menu
 * handlers on the main form, before calling BuildWindow last. Pens and brushes live in fields and
 * are reused for every paint. Dispose frees the pens, the created brushes, the scroll bars and the
 * timers; Close detaches the main-form menu handlers and then calls Cleanup.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using BrateRen;

namespace DevTool
{
  public partial class WaveformWindow : TabPageInfo, IDisposable
  {
    public U96 MIN_TIME_WIDTH = new U96(0, 0, 1000000000); // 1 nsec, used at coarse simulation level
    public U96 MIN_TIME_DELTA = new U96(0, 0, 100000000); // .1 nsec, used at coarse and cycle accurate simulation levels
    /// <summary>
    /// Saved view positions. The index starts at -1, which is below any valid index of the empty
    /// list, so no save point is current until one is added.
    /// </summary>
    private List<WaveformContextSavePoint> _waveformContextSavePointList = new List<WaveformContextSavePoint>();
    private int _waveformContextSavePointIndex = -1;
    private string _lastToolTipStr = "";
    private Stopwatch _dragStopWatch = new Stopwatch();

    /// <summary>
    /// Fixed array of NUM_WAVEFORMS slots, each filled in the constructor with a button built from
    /// its slot index; the list below starts empty.
    /// </summary>
    private WaveformWindowButton[] _displayedWaveforms = new WaveformWindowButton[NUM_WAVEFORMS];
    private List<WaveformWindowButton> _hiddenWaveforms = new List<WaveformWindowButton>();

    /// <summary>
    /// Starts at Invalid until a real run state is recorded.
    /// </summary>
    private RunMgr.IdeState _lastState = RunMgr.IdeState.Invalid;
    /// <summary>
    /// The view is described by its left edge time and its width. The constructor starts these at
    /// zero and a non-zero width, with both cursors inside that span.
    /// </summary>
    private U96 _lftSideTime = new U96();
    private U96 _timeWidth = new U96();
    private U96 _lftCursorTime = new U96();
    private U96 _rhtCursorTime = new U96();
    private U96 _doubleClickTime = new U96();
    /// <summary>
    /// -1 is not a valid index into _displayedWaveforms, so it marks that no waveform is involved
    /// in a pending double click or drag.
    /// </summary>
    private int _doubleClickWaveformIndex = -1;
    /// <summary>
    /// Both timers are created here but stay disabled until code elsewhere enables them; their Tick
    /// events are wired in the constructor and they are freed in Dispose.
    /// </summary>
    private Timer _doubleClickTimer = new Timer();
    private Timer _waveformDragTimer = new Timer();
    private int _waveformDragIndex = -1;

    public string[] _chanNodeDataText = { "HSR", "LSR", "MRLE_A", "MRL_A", "MRLE_B", "MRL_B", "TDL_A", "TDL_B" };

    /// <summary>
    /// Fields set from Brushes.* use the framework's shared stock brushes and are never disposed
    /// here. Only the SolidBrush instances created in these fields are freed in Dispose.
    /// </summary>
    private Brush     _evenBrush = Brushes.AliceBlue;
    private Brush      _oddBrush = Brushes.White;
    private Brush  _selCtrlBrush = new SolidBrush(Color.FromArgb(208, 192, 192)); // Dark light red
    private Brush _evenCtrlBrush = new SolidBrush(Color.FromArgb(208, 208, 208)); // Dark light grey
    private Brush  _oddCtrlBrush = new SolidBrush(Color.FromArgb(216, 216, 208)); // Dark light yellow
    private Brush _evenOffBrush = new SolidBrush(Color.FromArgb(208, 208, 208));  // Dark light grey
    private Brush  _oddOffBrush = new SolidBrush(Color.FromArgb(216, 216, 208));  // Dark light yellow

    private Brush                 _unsBrush = Brushes.Black;
    private Brush                 _selBrush = Brushes.Crimson;
    private Brush       _labelBgndSelBrush = Brushes.LightPink;
    private Brush       _labelBgndUnsBrush = Brushes.LemonChiffon;
    private Brush _labelLftCursorTextBrush = Brushes.DarkBlue;
    private Brush _labelLftCursorFillBrush = new SolidBrush(Color.FromArgb(232, 224, 255));
    private Brush _labelRhtCursorTextBrush = Brushes.DarkGreen;
    private Brush _labelRhtCursorFillBrush = new SolidBrush(Color.FromArgb(232, 255, 224));
    private Brush _labelDeltaCursorTextBrush = Brushes.Black;
    private Brush _labelDeltaCursorFillBrush = Brushes.LightGray;
    private Brush _labelCurTimeCursorTextBrush = Brushes.Black;
    private Brush _labelCurTimeCursorFillBrush = Brushes.White;
    private Brush _labelContextCursorTextBrush = Brushes.Black;
    private Brush _labelContextCursorFillBrush = Brushes.Yellow;
    private Brush _labelEnumFillBrush = Brushes.White;

    /// <summary>
    /// Every pen in this block is created per instance and freed in Dispose, so a pen added here
    /// needs a matching Dispose call.
    /// </summary>
    private Pen   _selWavePen = new Pen(Color.Red, 2);
    private Pen   _unsWavePen = new Pen(Color.Black, 2);
    private Pen _lftSelCursorPen = new Pen(Color.Blue, 1);
    private Pen _lftUnsCursorPen = new Pen(Color.Blue, 1);
    private Pen _rhtSelCursorPen = new Pen(Color.Green, 1);
    private Pen _rhtUnsCursorPen = new Pen(Color.DarkGreen, 1);
    private Pen _lftHorzCursorPen = new Pen(Color.DarkGreen, 2);
    private Pen _rhtHorzCursorPen = new Pen(Color.Blue, 2);
    private Pen   _lftBoundPen = new Pen(Color.Blue, 3);
    private Pen   _rhtBoundPen = new Pen(Color.Green, 3);
    private Pen     _contextPen = new Pen(Color.Yellow, 3);
    private Pen   _goldWavePen = new Pen(Color.Yellow, 3);
    private Pen     _selCtrlPen = new Pen(Color.Maroon, 3);

    /// <summary>
    /// These grid pens get a dashed style in the constructor, because a field initializer cannot
    /// set DashStyle.
    /// </summary>
    private Pen _minorGridSelPen = new Pen(Color.FromArgb(255, 208, 208), 1); // Light red
    private Pen _minorGridUnsPen = new Pen(Color.LightGray, 1);
    private Pen _majorGridSelPen = new Pen(Color.FromArgb(255, 176, 160), 1.5f); // Dark light red
    private Pen _majorGridUnsPen = new Pen(Color.Gray, 1.5f);
    /// <summary>
    /// All eight slots are filled in the constructor. Dispose walks the whole array, so every slot
    /// must hold a pen.
    /// </summary>
    private Pen[] _eTpuChanStateBitPen = new Pen[8];
    private int _chan_width = 125;

    /// <summary>
    /// The order of steps matters. Controls are cleared, then all child controls are created, then
    /// mouse and drag handlers are attached by walking _tabPage.Controls, and BuildWindow runs only
    /// after every resource exists.
    /// </summary>
    public WaveformWindow(TabPage latPage, TabControl defaultTabControl) : base(latPage, TabPageMgr.TabType.LogicAnalyzer, defaultTabControl)
    {
      _i = this;

      MAX_TIME_WIDTH = new U96();
      MAX_TIME_WIDTH.WriteFemtoSeconds(MAX_SCOPE_TIME_WIDTH);

      InitMouseLookup();

      // Removes any controls already on the page, so the later walk over _tabPage.Controls
      // attaches handlers only to controls created by this constructor.
      _tabPage.Controls.Clear();

      _selWaveformIndex = 0;
      // Worked example: with the left side at 0 and a width of 8000000000000, the left cursor at
      // 2000000000000 sits a quarter of the way into the view and the right cursor at
      // 6000000000000 sits three quarters in.
      _timeWidth.WriteFemtoSeconds((double)8000000000000.0);
      _lftCursorTime.WriteFemtoSeconds((double)2000000000000.0);
      _rhtCursorTime.WriteFemtoSeconds((double)6000000000000.0);
      _lftSideTime.ResetU96();

      Size btnSize = new Size(25, BTN_HEIGHT);
      Size scrollBtnSize = new Size(25, SCROLL_HORZ_HEIGHT);

      // The timers start disabled, so their tick handlers cannot fire before the window is fully
      // built.
      _doubleClickTimer.Enabled = false;
      _doubleClickTimer.Tick += new EventHandler(EvDoubleClickTimerTick);

      _waveformDragTimer.Enabled = false;
      _waveformDragTimer.Tick += new EventHandler(EvWaveformDragTimerTick);

      // The page also subscribes EvPreviewKeyDown further down. Both handlers then run on every
      // key, in the order they were subscribed.
      _tabPage.PreviewKeyDown += HandlePreviewKeyDown;

      // The grid lines are drawn dashed for both the selected and the unselected waveform.
      _minorGridSelPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
      _minorGridUnsPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
      _majorGridSelPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
      _majorGridUnsPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

      // Only the back, forward and pause buttons are kept in fields; the code here keeps no
      // reference to the other buttons.
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_SETUP, Properties.Resources.ScopeSetup, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_HELP,  Properties.Resources.ScopeHelp, _tabPage, btnSize);

      _navBackBtn = new ClickButtonEx(MOUSE_PROXIMITY.BTN_CONTEXT_BACK, Properties.Resources.Backwards_16x, _tabPage , btnSize);
      _navForwardBtn = new ClickButtonEx(MOUSE_PROXIMITY.BTN_CONTEXT_FORWARD, Properties.Resources.Forwards_16x, _tabPage, btnSize);

      new ClickButtonEx(MOUSE_PROXIMITY.BTN_TIME_AUTO,           Properties.Resources.ScopeFindSignal, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_TIME_ZOOM_CURSORS,   Properties.Resources.ZoomTimeCursors, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN,        Properties.Resources.ZoomTimeIn, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT,       Properties.Resources.ZoomTimeOut, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_VIEW,   Properties.Resources.ScopeZoomBack, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_CURSORS,Properties.Resources.ZoomMinMaxCursors, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_IN,     Properties.Resources.ZoomMinMaxOut, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_OUT,    Properties.Resources.ZoomMinMaxIn, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_SNAP_LEFT,           Properties.Resources.ScopeSnapLeft, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_SNAP_SWAP,           Properties.Resources.ScopeSnapSwap, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_FIND_CURSORS,        Properties.Resources.ScopeFindCursors, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_SNAP_RIGHT,          Properties.Resources.ScopeSnapRight, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_RUN_TO_LEFT_VERT_CURSOR,  Properties.Resources.WaveformImageGotoLeft, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_RUN_TO_CONTEXT_VERT_CURSOR,Properties.Resources.WaveformImageGotoContext, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_RUN_TO_RIGHT_VERT_CURSOR, Properties.Resources.WaveformImageGotoRight, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_RUN_FOREVER, Properties.Resources.GoForever, _tabPage, btnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_RESET_AND_RUN_FOREVER, Properties.Resources.ResetAndGo, _tabPage, btnSize);
      _pauseBtn = new ClickButtonEx(MOUSE_PROXIMITY.BTN_PAUSE, Properties.Resources.Pause, _tabPage, btnSize);
      // Home and end use the horizontal scroll bar height instead of the toolbar button height.
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_HOME,                Properties.Resources.ScopeHome, _tabPage, scrollBtnSize);
      new ClickButtonEx(MOUSE_PROXIMITY.BTN_END,                 Properties.Resources.ScopeEnd, _tabPage, scrollBtnSize);

      // Each label is identified by its MOUSE_PROXIMITY value and is given the tab page.
      new LabelEx(MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_DELTA_TIME, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_DATA_START, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_CURRENT_TIME, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_RIGHT_EDGE_TIME, _tabPage);
      new LabelEx(MOUSE_PROXIMITY.TEXT_MOUSE, _tabPage);

      // Created here, before the handler walk below, so the check box also gets the shared mouse
      // handlers.
      _autoScrollCheckBox = new CheckBox() { Text = "Auto-Scroll" };
      _autoScrollCheckBox.CheckStateChanged += new EventHandler(HandleAutoScrollClick);
      MyToolTip.SetToolTip(_autoScrollCheckBox, "When enabled, the current simulation time is always kept in the view region");
      _tabPage.Controls.Add(_autoScrollCheckBox);

      // The left selected and unselected cursor pens share the same color and width, so only the
      // dot style set here tells them apart. The selected pens keep the default solid line.
      _lftUnsCursorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      _rhtUnsCursorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      _lftHorzCursorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
      _rhtHorzCursorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

      // Both scroll bars are added to the page before the handler walk, so they also receive the
      // shared mouse and drag handlers.
      _scrollVert = new VScrollBar();
      _scrollHorz = new HScrollBar();

      _tabPage.Controls.Add(_scrollVert);
      _tabPage.Controls.Add(_scrollHorz);

      _tabPage.BackColor = Color.LightGray;

      _eTpuChanStateBitPen[0] = new Pen(Color.Aquamarine, 1);
      _eTpuChanStateBitPen[1] = new Pen(Color.Bisque, 1);
      _eTpuChanStateBitPen[2] = new Pen(Color.Green, 1);
      _eTpuChanStateBitPen[3] = new Pen(Color.LightGreen, 1);
      _eTpuChanStateBitPen[4] = new Pen(Color.Blue, 1);
      _eTpuChanStateBitPen[5] = new Pen(Color.LightBlue, 1);
      _eTpuChanStateBitPen[6] = new Pen(Color.Orange, 1);
      _eTpuChanStateBitPen[7] = new Pen(Color.Fuchsia, 1);

      // If a slot were left out of the list above, this calls FatalBug at construction instead of
      // failing later in the Dispose loop.
      for (int i = 0; i < 8; i++)
      {
        if (_eTpuChanStateBitPen[i] == null) Gasket.FatalBug("Missing channel node state pin");
      }

      // The brushes here are stock Brushes.* objects. That is why Dispose frees only the Pen of
      // each entry.
      _enumPenAndBrush[0] = new PenAndBrush(new Pen(Color.Blue, 3), Brushes.Blue);
      _enumPenAndBrush[1] = new PenAndBrush(new Pen(Color.Brown, 3), Brushes.Brown);
      _enumPenAndBrush[2] = new PenAndBrush(new Pen(Color.Coral, 3), Brushes.Coral);
      _enumPenAndBrush[3] = new PenAndBrush(new Pen(Color.Crimson, 3), Brushes.Crimson);
      _enumPenAndBrush[4] = new PenAndBrush(new Pen(Color.DarkGreen, 3), Brushes.DarkGreen);
      _enumPenAndBrush[5] = new PenAndBrush(new Pen(Color.DarkOrchid, 3), Brushes.DarkOrchid);
      _enumPenAndBrush[6] = new PenAndBrush(new Pen(Color.DeepPink, 3), Brushes.DeepPink);
      _enumPenAndBrush[7] = new PenAndBrush(new Pen(Color.ForestGreen, 3), Brushes.ForestGreen);
      _enumPenAndBrush[8] = new PenAndBrush(new Pen(Color.GreenYellow, 3), Brushes.GreenYellow);
      _enumPenAndBrush[9] = new PenAndBrush(new Pen(Color.Indigo, 3), Brushes.Indigo);

      // Checks every entry up to VARIABLE_ENUM_COLOR_CNT; each one must carry both a brush and a
      // pen, or FatalBug is called.
      for (int i = 0; i < VARIABLE_ENUM_COLOR_CNT; i++)
      {
        if (_enumPenAndBrush[i].Brush == null) Gasket.FatalBug("Missing enumeration brush");
        if (_enumPenAndBrush[i].Pen == null) Gasket.FatalBug("Missing enumeration Pen");
      }

      // Each waveform button gets its slot index i and a reference back to this window.
      for (int i = 0; i < NUM_WAVEFORMS; i++)
      {
        _displayedWaveforms[i] = new WaveformWindowButton(_tabPage, i, this);
      }

      // Walks the controls present at this point, which is every one created above. A control
      // added later gets none of these mouse or drop handlers unless it is wired separately.
      foreach (Control c in _tabPage.Controls)
      {
        c.MouseMove += new MouseEventHandler(EvMouseMove);
        c.MouseDown += new MouseEventHandler(EvMouseDown);
        c.MouseUp += new MouseEventHandler(EvMouseUp);
        c.MouseHover += new EventHandler(EvMouseHover);
        c.MouseWheel += new MouseEventHandler(EvMouseWheel);
        c.MouseDoubleClick += new MouseEventHandler(EvMouseDoubleClick);
        c.AllowDrop = true;
        c.DragDrop += new System.Windows.Forms.DragEventHandler(EvDragDrop);
      }

      // The page itself is wired too, so clicks, wheel turns and double clicks on empty space
      // between controls reach the same handlers.
      _tabPage.MouseMove += new MouseEventHandler(EvMouseMove);
      _tabPage.MouseDown += new MouseEventHandler(EvMouseDown);
      _tabPage.MouseUp += new MouseEventHandler(EvMouseUp);
      _tabPage.MouseHover += new EventHandler(EvMouseHover);
      _tabPage.MouseWheel += new MouseEventHandler(EvMouseWheel);
      _tabPage.MouseDoubleClick += new MouseEventHandler(EvMouseDoubleClick);
      // All waveform drawing happens in the page's Paint handler; resizing the page goes through
      // EvSizeChanged.
      _tabPage.Paint += new PaintEventHandler(PaintLogicAnalyzer);
      _tabPage.SizeChanged += new System.EventHandler(EvSizeChanged);
      _tabPage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(EvPreviewKeyDown);

      // Drops onto the page background are accepted as well as drops onto child controls, and both
      // go to EvDragDrop.
      _tabPage.AllowDrop = true;
      _tabPage.DragDrop += new System.Windows.Forms.DragEventHandler(EvDragDrop);

      // Scroll fires only for user actions on the bar. ValueChanged also fires when code sets
      // Value, so both paths reach a handler.
      _scrollHorz.Scroll += new ScrollEventHandler(EvScrollHorz);
      _scrollHorz.ValueChanged += new EventHandler(EvScrollHorzValue);
      _scrollVert.ValueChanged += new EventHandler(EvScrollVertValue);

      // One handler serves all of these items, and it receives the clicked item as sender.
      _form.zoomTimeInToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.zoomTimeOutToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.zoomTimeCursorsToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxViewToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxCursorsToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.activateLeftCursorToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.activateRightCursorToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.selectAboveToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.selectBelowWaveformToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.snapToEarlierToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.snapToLaterToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.moveWaveformUpToolStripMenuItem1.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.moveWaveformDownToolStripMenuItem1.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.openWaveformCfgDlgPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxViewPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxCursorsPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxBufferPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxBufferToolStripMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.equalizeHeightsPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.turnWaveformOffPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.centerAlignPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);
      _form.enableDisableAutoScrollPopupMenuItem.Click += new System.EventHandler(HandleOptionsMenuClick);

      // The cursor time items in the popup menu go to a separate handler.
      _form.leftCursorPopupMenuItem.Click += new System.EventHandler(HandleTextTimeMenuClick);
      _form.contextCursorPopupMenuItem.Click += new System.EventHandler(HandleTextTimeMenuClick);
      _form.rightCursorPopupMenuItem.Click += new System.EventHandler(HandleTextTimeMenuClick);
      _form.currentCursorPopupMenuItem.Click += new System.EventHandler(HandleTextTimeMenuClick);
      _form.deltaCursorPopupMenuItem.Click += new System.EventHandler(HandleTextTimeMenuClick);

      // Move to top and move to bottom share a handler with the numbered Move To position items
      // built below.
      _form.moveToTopPopupMenuItem.Click += new System.EventHandler(HandleMoveWaveformMenuClick);
      _form.moveToBottomPopupMenuItem.Click += new System.EventHandler(HandleMoveWaveformMenuClick);
      // Right-clicking the page opens the waveform popup menu from the main form.
      _tabPage.ContextMenuStrip = _form.WaveformWindowPopupMenu;

      // Adds one item per displayed slot, with Tag holding the slot index; for example, with eight
      // slots the items run from "Move To position 0" to "Move To position 7" with Tags 0 to 7.
      for (int i = 0; i < _displayedWaveforms.Length; i++)
      {
        ToolStripMenuItem m = new ToolStripMenuItem()
        {
          Name = "MoveToPosition_" + i.ToString(),
          Size = new System.Drawing.Size(208, 22),
          Text = "Move To position " + i.ToString(),
          Tag = i,
        };
        m.Click += new System.EventHandler(HandleMoveWaveformMenuClick);
        MainForm.Form.moveToToolStripMenuItem.DropDownItems.Add(m);
      }

      // Runs last, after every control, pen, brush and handler above has been set up.
      BuildWindow(-1, false);
    }

    #region IDisposable Support
    /// <summary>
    /// With disposing true, frees every GDI+ pen and created brush, both scroll bars and both
    /// timers. With false nothing is touched, because managed objects must not be used on the
    /// finalizer path.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        _selWavePen.Dispose();
        _unsWavePen.Dispose();
        _lftSelCursorPen.Dispose();
        _lftUnsCursorPen.Dispose();
        _rhtSelCursorPen.Dispose();
        _rhtUnsCursorPen.Dispose();
        _lftHorzCursorPen.Dispose();
        _rhtHorzCursorPen.Dispose();
        _lftBoundPen.Dispose();
        _rhtBoundPen.Dispose();
        _contextPen.Dispose();
        _goldWavePen.Dispose();
        _selCtrlPen.Dispose();
        _minorGridSelPen.Dispose();
        _minorGridUnsPen.Dispose();
        _majorGridSelPen.Dispose();
        _majorGridUnsPen.Dispose();
        _scrollVert.Dispose();
        _scrollHorz.Dispose();

        // Relies on all eight pens being set in the constructor, which that constructor checks.
        foreach (Pen p in _eTpuChanStateBitPen)
          p.Dispose();

        // Only the pens are freed; the brushes in these entries are shared stock brushes.
        foreach (PenAndBrush pb in _enumPenAndBrush)
          pb.Pen.Dispose();

        // Disposing the timers stops them, so no tick handler runs after this.
        _doubleClickTimer.Dispose();
        _waveformDragTimer.Dispose();

        // These are exactly the SolidBrush fields created by this class; the Brushes.* fields are
        // left alone.
        _selCtrlBrush.Dispose();
        _evenCtrlBrush.Dispose();
        _oddCtrlBrush.Dispose();
        _evenOffBrush.Dispose();
        _oddOffBrush.Dispose();
        _labelLftCursorFillBrush.Dispose();
        _labelRhtCursorFillBrush.Dispose();
      }
    }

    // This code added by Visual Basic to correctly implement the disposable pattern.
    public void Dispose()
    {
      // Do not change this code.  Put cleanup code in Dispose(ByVal disposing As Boolean) above.
      Dispose(true);
      // Dispose has already freed the resources, so the runtime skips finalization for this
      // object.
      GC.SuppressFinalize(this);
    }
    #endregion

    /// <summary>
    /// Runs on every CheckStateChanged but acts only when the box becomes checked; unchecking
    /// leaves the view where it is.
    /// </summary>
    public void HandleAutoScrollClick(Object sender, EventArgs e)
    {
      if (_autoScrollCheckBox.CheckState == CheckState.Checked)
      {
        ScrollHorz(7, true);
      }
    }

    /// <summary>
    /// Detaches the main-form menu handlers before Cleanup, since the main form outlives this tab
    /// and its menu items would otherwise keep calling into this window.
    /// </summary>
    public override void Close()
    {
      // Removing with a new delegate instance works because delegate removal matches on target
      // object and method, not on the delegate instance.
      _form.zoomTimeInToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.zoomTimeOutToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.zoomTimeCursorsToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxViewToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxCursorsToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.activateLeftCursorToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.activateRightCursorToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.selectAboveToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.selectBelowWaveformToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.snapToEarlierToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.snapToLaterToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.moveWaveformUpToolStripMenuItem1.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.moveWaveformDownToolStripMenuItem1.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.openWaveformCfgDlgPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxViewPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxCursorsPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxBufferPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.autoMinMaxBufferToolStripMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.equalizeHeightsPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.turnWaveformOffPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.leftCursorPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.runToRightCursorPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.centerAlignPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);
      _form.enableDisableAutoScrollPopupMenuItem.Click -= new System.EventHandler(HandleOptionsMenuClick);

      // Runs after the menu handlers are detached, so no menu click reaches this window during or
      // after cleanup.
      Cleanup();
    }
}
}

/*
 * Shows simulated signal traces on a tab page. The constructor creates the buttons, labels and
 * scroll bars, BuildWindow lays them out and fixes _scopeRect, and PaintLogicAnalyzer asks Gasket
 * for the node data lying between the times under the left and right edges of that rectangle. The
 * visible span is _lftSideTime plus _timeWidth, and GetTimeFromX and GetXFromTime convert between
 * that span and pixel columns for painting, mouse and keyboard handling alike. Mouse handlers set
 * _dragCursor on press, track the drag on move and commit it on release. Vertical position lives
 * in _scrollVert, whose Minimum holds the visible channel count. SaveProject and RestoreProject
 * share one XML layout.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

namespace DevTool
   {
   /// <summary>
   /// Overrides Reset, Refresh, SaveProject, RestoreProject and IsSaveToProjectWhenClosed from
   /// TabPageInfo. The _tabPage it draws on and the static _form that owns the menus are not
   /// declared here, so they come from that base.
   /// </summary>
   public class LogicAnalyzerWindow : TabPageInfo
      {
      /// <summary>
      /// Sent to the tab page's own handle from EvMouseMove once the pointer has moved more than
      /// two pixels. Windows Forms raises MouseHover only once until the pointer leaves, so this
      /// message restarts hover tracking and lets EvMouseHover update the tooltip at the new
      /// position.
      /// </summary>
      const uint WM_MOUSELEAVE = 0x2A3;
      /// <summary>
      /// Size of the static _discreteEnumPen array. Enumerated discrete values pick their pen by
      /// value modulo this count, so value 13 uses pen 3. EvMouseMove also uses it as the pixel
      /// distance from either time cursor inside which splitter and range hit tests are skipped.
      /// </summary>
      private const int DISCRETE_ENUM_COLOR_CNT = 10;
      /// <summary>
      /// Fixed number of channel slots. _scopeChanList, every per-channel loop, the clamps on
      /// _selChanNum and the vertical scroll range are all sized from this value.
      /// </summary>
      public const int NUM_SCOPE_CHANNELS = 30;
      /// <summary>
      /// Pixel gap between the bottom of the scope area and the row holding the horizontal scroll
      /// bar.
      /// </summary>
      private const int SPACER = 2;
      /// <summary>
      /// Starting MinHeight that the constructor gives every channel. RestoreProject and the height
      /// drag can later change each channel's value.
      /// </summary>
      public const int DEFAULT_CHAN_HEIGHT = 31;
      private const int DEFAULT_CHAN_WIDTH = 140;
      /// <summary>
      /// Lower bound on channel height while a splitter is dragged. EvMouseMove keeps the pointer
      /// at least this far below the channel's top, and EvMouseHover's overflow splitter test also
      /// uses it.
      /// </summary>
      private const int MIN_CHAN_HEIGHT = 25;
      /// <summary>
      /// Lower bound for _chan_width. During a DRAG_CHAN_WIDTH drag the pointer is held at or right
      /// of this x, and EvMouseUp copies that x into _chan_width.
      /// </summary>
      private const int MIN_CHAN_WIDTH = 140;
      private const int BTN_HEIGHT = 20;
      /// <summary>
      /// Width reserved at the right edge for _scrollVert. BuildWindow subtracts it, plus a 2-pixel
      /// margin, from the scope width.
      /// </summary>
      private const int SCROLL_VERT_WIDTH = 13;
      /// <summary>
      /// Height of the horizontal scroll row. It is also the divisor that GetLftCursorX and
      /// GetRghtCursorX use to place an off-view cursor beyond the scope edge, and the amount
      /// trimmed from the channel name controls.
      /// </summary>
      private const int SCROLL_HORZ_HEIGHT = 16;
      /// <summary>
      /// Pseudo scroll code passed to ScrollHorz after a zoom or an explicit view change. It lies
      /// outside the ScrollEventType values, so ScrollHorz treats it only as "no scroll movement":
      /// it clamps cursors and width, repositions the thumb and repaints.
      /// </summary>
      private const int SB_ZOOM = 999;
      /// <summary>
      /// Upper and lower limits on _timeWidth as read by ReadUnits. ScrollHorz applies them at its
      /// end, so any zoom or cursor-zoom that overshoots is pulled back into range there.
      /// </summary>
      private const double MAX_SCOPE_TIME_WIDTH = 1e+18;
      private const double MIN_SCOPE_TIME_WIDTH = 1e+06;
      /// <summary>
      /// Sentinel discrete value meaning "no data for this interval". DrawOneDiscreteChannel draws
      /// no segment for it, and EvMouseHover treats it as unavailable.
      /// </summary>
      private const float DN_INVALID_VALUE = 123456.66f;

      /// <summary>
      /// True only between a right-click inside the scope area and the matching EvMouseUp. While it
      /// is set, the empty _hiddenContextMenu stands in for the default popup on the tab page.
      /// </summary>
      private bool _hiddenContextMenuEnabled;
      private ContextMenuStrip _hiddenContextMenu;
      /// <summary>
      /// Values of the selected analog or discrete channel at each cursor time, filled in by
      /// WriteOneTime. The delta label subtracts them only when both valid flags are set. The flags
      /// are recomputed on every cursor-label write.
      /// </summary>
      private float _lftCursorValue;
      private float _rhtCursorValue;
      private bool _lftCursorValueValid;
      private bool _rhtCursorValueValid;
      /// <summary>
      /// Index of the highlighted channel, always kept within 0..NUM_SCOPE_CHANNELS-1. It controls
      /// the selection bracket, the auto-range button, keyboard snapping and which channel's values
      /// appear beside the cursor times.
      /// </summary>
      private int _selChanNum;
      /// <summary>
      /// 0 means the left cursor is active and 1 means the right one. UnswazzleCursors flips it
      /// with ^= 1 when the two cursors trade places, so the same physical cursor stays selected.
      /// </summary>
      private int _selCursorNum;
      /// <summary>
      /// Last thumb value that ScrollHorz processed. The next call subtracts it from the live
      /// value, and the sign of the result gives the scroll direction.
      /// </summary>
      private int _scroll_horz_position;
      /// <summary>
      /// EvScrollHorz records the user scroll type here and sets the flag, and EvScrollHorzValue
      /// consumes it once. Programmatic writes to _scrollHorz.Value, such as those in BuildWindow
      /// and ScrollHorz, therefore do not scroll the view again.
      /// </summary>
      private bool _isScrollEvent;
      private int _scrollEvent;
      /// <summary>
      /// Current drag mode. EvMouseDown sets it from the pointer shape or position, EvMouseMove and
      /// the paint code consult it, and EvMouseUp commits the drag and puts it back to
      /// DRAG_CURSOR_OFF.
      /// </summary>
      private DRAG_CURSOR _dragCursor;
      /// <summary>
      /// Time picked up when a draggable time label is pressed. EvMouseUp applies it to whichever
      /// label or scope position the pointer is released over.
      /// </summary>
      private BrateRen.U96 _dragTime;
      private int _dragChanWidthX;
      private int _dragChanHeightY;
      /// <summary>
      /// Channel whose bottom splitter is under the pointer. EvMouseMove records it when it shows
      /// the HSplit cursor, and EvMouseUp later resizes that channel.
      /// </summary>
      private int _dragChanHeightNum;
      /// <summary>
      /// Range-label drag state. EvMouseMove picks the channel and which end of its range is being
      /// moved. EvMouseDown snapshots the channel's range into the two values so each move
      /// recomputes from that snapshot rather than from the previous move.
      /// </summary>
      private int _dragRangeNum;
      private bool _dragMaxRange;
      private bool _dragMinRange;
      private float _dragMaxRangeVal;
      private float _dragMinRangeVal;
      /// <summary>
      /// Set to 1 on entry to EvMouseMove and back to 0 at its end. Any nested call made while it
      /// is 1 returns at once, which keeps the pointer repositioning and SendMessage calls from
      /// being handled twice.
      /// </summary>
      private int _mouse_reentrance_flag;
      private VScrollBar _scrollVert;
      private HScrollBar _scrollHorz;
      private Label _timeLeftText;
      private Label _mouseText;
      private Label _timeRightText;
      private Label _cursorLeftText;
      private Label _cursorRightText;
      private Label _cursorDeltaText;
      private Label _dataStartText;
      private Label _contextText;
      private Label _currentTimeText;
      private System.Windows.Forms.Button _homeBtn;
      private System.Windows.Forms.Button _endBtn;
      private System.Windows.Forms.Button _zoomInBtn;
      private System.Windows.Forms.Button _zoomOutBtn;
      private System.Windows.Forms.Button _zoomCursorsBtn;
      private System.Windows.Forms.Button _autoRangeViewBtn;
      private System.Windows.Forms.Button _helpBtn;
      private System.Windows.Forms.Button _setupBtn;
      private System.Windows.Forms.Button _findSignalBtn;
      private System.Windows.Forms.ToolTip _zoomInBtnTip;
      private System.Windows.Forms.ToolTip _zoomOutBtnTip;
      private System.Windows.Forms.ToolTip _zoomCursorsBtnTip;
      private System.Windows.Forms.ToolTip _autoRangeViewBtnTip;
      private System.Windows.Forms.ToolTip _helpBtnTip;
      private System.Windows.Forms.ToolTip _setupBtnTip;
      private System.Windows.Forms.ToolTip _findSignalBtnTip;
      private System.Windows.Forms.CheckBox _autoScrollCBox;
      private System.Windows.Forms.ToolTip _autoScrollTip;
      private System.Windows.Forms.ToolTip _chanNodeDataTip;
      /// <summary>
      /// Time label formatting options. _timeDisplaySelect 1 shows clock ticks of target
      /// _clkTargetIndex. Otherwise _timeUnitSelect picks microseconds (0), nanoseconds (1) or
      /// clock ticks (any other value).
      /// </summary>
      private int _timeDisplaySelect;
      private int _clkTargetIndex;
      private int _timeUnitSelect;

      private LogicAnalyzerBuffer[] _buffer = new LogicAnalyzerBuffer[5];
      /// <summary>
      /// Pixel area in which traces are drawn, recomputed by BuildWindow. Its left and right edges
      /// define the time-to-x mapping, paint output is clipped to it, and most hit tests are made
      /// against it.
      /// </summary>
      private Rectangle _scopeRect = default(Rectangle);
      /// <summary>
      /// Current time at the previous RefreshSim, whose x becomes the left edge of the next strip
      /// RefreshSim invalidates. Reset sets it to zero.
      /// </summary>
      private BrateRen.U96 _lastSimDrawTime = new BrateRen.U96();
      private Scope_Chan_List[] _scopeChanList = new Scope_Chan_List[NUM_SCOPE_CHANNELS];
      private RunMgr.IdeState _lastState = RunMgr.IdeState.Invalid;
      /// <summary>
      /// The view covers _lftSideTime to _lftSideTime + _timeWidth. The cursor times are kept in
      /// order with left ≤ right by EvMouseUp and UnswazzleCursors.
      /// </summary>
      private BrateRen.U96 _lftSideTime = new BrateRen.U96();
      private BrateRen.U96 _timeWidth = new BrateRen.U96();
      private BrateRen.U96 _lftCursorTime = new BrateRen.U96();
      private BrateRen.U96 _rhtCursorTime = new BrateRen.U96();
      /// <summary>
      /// Pointer position at the last hover reset. It gives the 2-pixel hysteresis before
      /// WM_MOUSELEAVE is sent again.
      /// </summary>
      private Point _lastMousePos = default(Point);
      /// <summary>
      /// Receives the previous left side and width before zooms and jumps that change the view.
      /// </summary>
      private Zoom_Back _zoomBack = new Zoom_Back();
      /// <summary>
      /// One name per bit of a digital channel's chan state. EvMouseHover joins the names of the
      /// set bits, so bits 0 and 3 give "HSR, MRL_A".
      /// </summary>
      public string[] _chanNodeDataText = new string[] { "HSR", "LSR", "MRLE_A", "MRL_A", "MRLE_B", "MRL_B", "TDL_A", "TDL_B" };
      /// <summary>
      /// Row backgrounds alternate by channel index: odd indices get white and even indices get
      /// AliceBlue.
      /// </summary>
      private Brush _oddBrush = Brushes.White;
      private Pen _oddPen = new Pen(Color.White, 1.0F);
      private Brush _evenBrush = Brushes.AliceBlue;
      private Pen _evenPen = new Pen(Color.AliceBlue, 1.0F);
      private Pen _selWavePen = new Pen(Color.Red, 1.0F);
      private Pen _unsWavePen = new Pen(Color.Black, 1.0F);
      private Pen _lftSelCursorPen = new Pen(Color.Blue, 1.0F);
      private Pen _lftUnsCursorPen = new Pen(Color.DarkBlue, 1.0F);
      private Pen _rhtSelCursorPen = new Pen(Color.Green, 1.0F);
      private Pen _rhtUnsCursorPen = new Pen(Color.DarkGreen, 1.0F);
      /// <summary>
      /// Solid light-green line drawn under the dotted right cursor, so the gaps in the dotted pen
      /// still show a pale trace.
      /// </summary>
      private Pen _rhtBckCursorPen = new Pen(Color.LightGreen, 1.0F);
      private Pen _lftBoundPen = new Pen(Color.Blue, 3.0F);
      private Pen _rhtBoundPen = new Pen(Color.Green, 3.0F);
      /// <summary>
      /// Wide pale line marking the context time. It is drawn only when the time falls inside the
      /// view.
      /// </summary>
      private Pen _contextPen = new Pen(Color.LightYellow, 3.0F);
      /// <summary>
      /// Wide yellow pen for behavior-layer digital data. That layer is drawn before the real
      /// trace, so the real trace lies on top.
      /// </summary>
      private Pen _goldWavePen = new Pen(Color.Yellow, 3.0F);
      /// <summary>
      /// One pen per behavior bit. Bit i of the masked chan state is drawn with _cnsPen[i] in
      /// DrawOneDigitalChannel.
      /// </summary>
      private Pen[] _cnsPen = new Pen[8];
      /// <summary>
      /// Pixel width of the channel name column. It is also the x of the scope area's left edge, so
      /// changing it moves every time-to-x mapping after the next BuildWindow.
      /// </summary>
      private int _chan_width = DEFAULT_CHAN_WIDTH;
      /// <summary>
      /// Digit counts passed to ReadTimeStr when time labels are formatted in time units.
      /// </summary>
      private int _timeLeadingDigits = 1;
      private int _timeTrailingDigits = 3;
      private uint[] _threadGroupMasks = new uint[] { 1, 2, 4, 8, 16, 32, 64, 128 };

      /// <summary>
      /// These accessors only read and write the backing fields. The labels pick up a change when
      /// WriteOneTime next runs, which happens on every paint.
      /// </summary>
      public int TimeDisplaySelect
         {
         get { return _timeDisplaySelect; }
         set { _timeDisplaySelect = value; }
         }

      public int ClkTargetIndex
         {
         get { return _clkTargetIndex; }
         set { _clkTargetIndex = value; }
         }

      public int TimeUnitSelect
         {
         get { return _timeUnitSelect; }
         set { _timeUnitSelect = value; }
         }

      public int TimeLeadingDigits
         {
         get { return _timeLeadingDigits; }
         set { _timeLeadingDigits = value; }
         }

      public int TimeTrailingDigits
         {
         get { return _timeTrailingDigits; }
         set { _timeTrailingDigits = value; }
         }

      /// <summary>
      /// Builds every child control, hooks all events, then lays the page out once. Layout depends
      /// on _tabPage's size and is redone on every size change.
      /// </summary>
      public LogicAnalyzerWindow(TabPage latPage, TabControl defaultTabControl) : base(latPage, TabPageMgr.TabType.LogicAnalyzer, defaultTabControl)
         {
         // flat the buffers so we are forced to ask for them as needed,
         // to guarantee any previous buffering is invalid after a run
         for (int i = 0; i < _buffer.Length; i++)
            _buffer[i] = null;

         // Removes whatever the page held before, so only the controls created below remain.
         _tabPage.Controls.Clear();

         _selChanNum = 0;
         _selCursorNum = 0;
         // Starting view runs from zero to 8e12 units, with the cursors at the quarter and
         // three-quarter points: 2e12 / 8e12 = 0.25 and 6e12 / 8e12 = 0.75.
         _timeWidth.WriteUnits(8.0e12);
         _lftCursorTime.WriteUnits(2.0e12);
         _rhtCursorTime.WriteUnits(6.0e12);
         _lftSideTime.ResetU96();

         _hiddenContextMenuEnabled = false;
         _hiddenContextMenu = new ContextMenuStrip();

         _homeBtn = new System.Windows.Forms.Button();
         _homeBtn.Image = Properties.Resources.ScopeHome;
         _homeBtn.FlatStyle = FlatStyle.Flat;

         _endBtn = new System.Windows.Forms.Button();
         _endBtn.Image = Properties.Resources.ScopeEnd;
         _endBtn.FlatStyle = FlatStyle.Flat;

         _zoomInBtn = new System.Windows.Forms.Button();
         _zoomInBtn.Image = Properties.Resources.ScopeZoomIn;
         _zoomInBtn.FlatStyle = FlatStyle.Flat;
         _zoomInBtnTip = new System.Windows.Forms.ToolTip();
         _zoomInBtnTip.SetToolTip(_zoomInBtn, "Zoom in to view a smaller area of the waveforms");

         _zoomOutBtn = new System.Windows.Forms.Button();
         _zoomOutBtn.Image = Properties.Resources.ScopeZoomOut;
         _zoomOutBtn.FlatStyle = FlatStyle.Flat;
         _zoomOutBtnTip = new System.Windows.Forms.ToolTip();
         _zoomOutBtnTip.SetToolTip(_zoomOutBtn, "Zoom out to view a larger area of the waveforms");

         _zoomCursorsBtn = new System.Windows.Forms.Button();
         _zoomCursorsBtn.Image = Properties.Resources.ScopeZoomCursors;
         _zoomCursorsBtn.FlatStyle = FlatStyle.Flat;
         _zoomCursorsBtnTip = new System.Windows.Forms.ToolTip();
         _zoomCursorsBtnTip.SetToolTip(_zoomCursorsBtn, "Zoom to view the portion of the waveforms between the two vertical cursors");

         _autoRangeViewBtn = new System.Windows.Forms.Button();
         _autoRangeViewBtn.Image = Properties.Resources.ScopeZoomBack;
         _autoRangeViewBtn.FlatStyle = FlatStyle.Flat;
         _autoRangeViewBtnTip = new System.Windows.Forms.ToolTip();
         _autoRangeViewBtnTip.SetToolTip(_autoRangeViewBtn, "Auto-adjust the active channel range based upon data in view");
 
         _helpBtn = new System.Windows.Forms.Button();
         _helpBtn.Image = Properties.Resources.ScopeHelp;
         _helpBtn.FlatStyle = FlatStyle.Flat;
         _helpBtnTip = new System.Windows.Forms.ToolTip();
         _helpBtnTip.SetToolTip(_helpBtn, "Open the 'Waveform Window' section of the help manual");

         _setupBtn = new System.Windows.Forms.Button();
         _setupBtn.Image = Properties.Resources.ScopeSetup;
         _setupBtn.FlatStyle = FlatStyle.Flat;
         _setupBtnTip = new System.Windows.Forms.ToolTip();
         _setupBtnTip.SetToolTip(_setupBtn, "Open the 'Waveform Window' configuration dialog");

         _findSignalBtn = new System.Windows.Forms.Button();
         _findSignalBtn.Image = Properties.Resources.ScopeFind;
         _findSignalBtn.FlatStyle = FlatStyle.Flat;
         _findSignalBtnTip = new System.Windows.Forms.ToolTip();
         _findSignalBtnTip.SetToolTip(_findSignalBtn, "Zoom to a view with current time and a reasonable amount of waveform activity (find signal)");

         _autoScrollCBox = new System.Windows.Forms.CheckBox();
         _autoScrollCBox.Text = "Auto-Scroll";
         _autoScrollTip = new System.Windows.Forms.ToolTip();
         _autoScrollTip.SetToolTip(_autoScrollCBox, "When enabled, the current simulation time is always kept in the view region");

         _chanNodeDataTip = new System.Windows.Forms.ToolTip();

         // Only the right cursor pens are dotted, so the two cursors can be told apart even where
         // their colours look alike.
         _rhtSelCursorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
         _rhtUnsCursorPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

         _timeLeftText = new Label();
         _timeLeftText.BackColor = Color.Transparent;
         _mouseText = new Label();
         _mouseText.BackColor = Color.Transparent;
         _timeRightText = new Label();
         _timeRightText.BackColor = Color.Transparent;
         _cursorLeftText = new Label();
         _cursorLeftText.BackColor = Color.Transparent;
         _cursorRightText = new Label();
         _cursorRightText.BackColor = Color.Transparent;
         _cursorDeltaText = new Label();
         _cursorDeltaText.BackColor = Color.Transparent;
         _dataStartText = new Label();
         _dataStartText.BackColor = Color.Transparent;
         _contextText = new Label();
         _contextText.BackColor = Color.Transparent;
         _currentTimeText = new Label();
         _currentTimeText.BackColor = Color.Transparent;
         _scrollVert = new VScrollBar();
         _scrollHorz = new HScrollBar();

         _tabPage.Controls.Add(_homeBtn);
         _tabPage.Controls.Add(_endBtn);
         _tabPage.Controls.Add(_zoomInBtn);
         _tabPage.Controls.Add(_zoomOutBtn);
         _tabPage.Controls.Add(_zoomCursorsBtn);
         _tabPage.Controls.Add(_autoRangeViewBtn);
         _tabPage.Controls.Add(_helpBtn);
         _tabPage.Controls.Add(_setupBtn);
         _tabPage.Controls.Add(_findSignalBtn);
         _tabPage.Controls.Add(_autoScrollCBox);
         _tabPage.Controls.Add(_cursorLeftText);
         _tabPage.Controls.Add(_cursorRightText);
         _tabPage.Controls.Add(_cursorDeltaText);
         _tabPage.Controls.Add(_dataStartText);
         _tabPage.Controls.Add(_contextText);
         _tabPage.Controls.Add(_currentTimeText);
         _tabPage.Controls.Add(_timeLeftText);
         _tabPage.Controls.Add(_mouseText);
         _tabPage.Controls.Add(_timeRightText);
         _tabPage.Controls.Add(_scrollVert);
         _tabPage.Controls.Add(_scrollHorz);
         
         _tabPage.BackColor = Color.LightGray;

         // Pen i colours behavior bit i. There are eight entries to match the eight bits that
         // ChanStateMask and chan state carry.
         _cnsPen[0] = new Pen(Color.Aquamarine, 1.0F);
         _cnsPen[1] = new Pen(Color.Bisque, 1.0F);
         _cnsPen[2] = new Pen(Color.Green, 1.0F);
         _cnsPen[3] = new Pen(Color.LightGreen, 1.0F);
         _cnsPen[4] = new Pen(Color.Blue, 1.0F);
         _cnsPen[5] = new Pen(Color.LightBlue, 1.0F);
         _cnsPen[6] = new Pen(Color.Orange, 1.0F);
         _cnsPen[7] = new Pen(Color.Fuchsia, 1.0F);

         // _discreteEnumPen is static, so each construction replaces the pens that
         // GetDiscreteEnumPen and every instance use.
         _discreteEnumPen[0] = new Pen(Color.Blue, 3.0F);
         _discreteEnumPen[1] = new Pen(Color.Brown, 3.0F);
         _discreteEnumPen[2] = new Pen(Color.Coral, 3.0F);
         _discreteEnumPen[3] = new Pen(Color.Crimson, 3.0F);
         _discreteEnumPen[4] = new Pen(Color.DarkGreen, 3.0F);
         _discreteEnumPen[5] = new Pen(Color.DarkOrchid, 3.0F);
         _discreteEnumPen[6] = new Pen(Color.DeepPink, 3.0F);
         _discreteEnumPen[7] = new Pen(Color.ForestGreen, 3.0F);
         _discreteEnumPen[8] = new Pen(Color.GreenYellow, 3.0F);
         _discreteEnumPen[9] = new Pen(Color.Indigo, 3.0F);

         // Each channel slot gets its own name control on the tab page. Clicking it routes through
         // EvChanSelect to the channel setup dialog.
         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            _scopeChanList[i] = new Scope_Chan_List(_tabPage, i, this);
            _scopeChanList[i].Click += new System.EventHandler(this.EvChanSelect);
            _scopeChanList[i].MinHeight = DEFAULT_CHAN_HEIGHT;
            }
 
         // Buttons that zoom or scroll call into ScrollHorz or ScopeZoom, which repaint. Every
         // handler returns focus to the tab page so the arrow keys keep working.
         _homeBtn.Click += new System.EventHandler(this.EvHomeBtnHit);
         _endBtn.Click += new System.EventHandler(this.EvEndBtnHit);
         _zoomInBtn.Click += new System.EventHandler(this.EvZoomInBtnHit);
         _zoomOutBtn.Click += new System.EventHandler(this.EvZoomOutBtnHit);
         _zoomCursorsBtn.Click += new System.EventHandler(this.EvZoomCursorsBtnHit);
         _autoRangeViewBtn.Click += new System.EventHandler(this.EvAutoRangeBtnHit);
         _helpBtn.Click += new System.EventHandler(this.EvHelpBtnHit);
         _setupBtn.Click += new System.EventHandler(this.EvSetupBtnHit);
         _findSignalBtn.Click += new System.EventHandler(this.EvFindSignalBtnHit);
         _autoScrollCBox.Click += new System.EventHandler(this.EvAutoScrollHit);
         _scrollHorz.Scroll += new ScrollEventHandler(this.EvScrollHorz);
         _scrollHorz.ValueChanged += new System.EventHandler(this.EvScrollHorzValue);
         _scrollVert.ValueChanged += new System.EventHandler(this.EvScrollVertValue);
         // The tab page itself takes the paint, size, mouse, wheel and key events. Paint runs
         // PaintLogicAnalyzer and every size change reruns BuildWindow.
         _tabPage.Paint += new System.Windows.Forms.PaintEventHandler(this.PaintLogicAnalyzer);
         _tabPage.SizeChanged += new System.EventHandler(this.EvSizeChanged);
         _tabPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _tabPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _tabPage.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _tabPage.MouseHover += new System.EventHandler(this.EvMouseHover);
         _tabPage.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.EvMouseWheel);
         _tabPage.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.EvPreviewKeyDown);

         // The time labels forward their mouse events to the same handlers as the page. The
         // handlers check sender, and convert Control.MousePosition into page coordinates whenever
         // the sender is a label.
         _timeLeftText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _timeLeftText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _timeLeftText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _timeLeftText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         _timeRightText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _timeRightText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _timeRightText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _timeRightText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         _cursorLeftText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _cursorLeftText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _cursorLeftText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _cursorLeftText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         _cursorDeltaText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _cursorDeltaText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _cursorDeltaText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _cursorDeltaText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         _cursorRightText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _cursorRightText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _cursorRightText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _cursorRightText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         _dataStartText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _dataStartText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _dataStartText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _dataStartText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);
         
         _contextText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _contextText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _contextText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _contextText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         _currentTimeText.MouseMove += new System.Windows.Forms.MouseEventHandler(this.EvMouseMove);
         _currentTimeText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EvMouseDown);
         _currentTimeText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EvMouseUp);
         _currentTimeText.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.EvMouseDoubleClick);

         // Main-form menu items are routed to HandleOptionsMenuClick, which dispatches on the
         // clicked item to the same actions as the buttons and arrow keys.
         TabPageInfo._form.zoomTimeInToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.zoomTimeOutToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.zoomTimeCursorsToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.autoMinMaxViewToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.activateLeftCursorToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.activateRightCursorToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.selectAboveToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.selectBelowWaveformToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.snapToEarlierToolStripMenuItem.Click += this.HandleOptionsMenuClick;
         TabPageInfo._form.snapToLaterToolStripMenuItem.Click += this.HandleOptionsMenuClick;

         // At this point _scrollVert has Value 0 and Minimum 0, so GetFirstChan returns 0 and
         // layout starts from channel 0.
         BuildWindow(-1, false);
         }

      #region DLL imports (stdc)

      /// <summary>
      /// Used only by EvMouseMove to send WM_MOUSELEAVE to the tab page's handle.
      /// </summary>
      [DllImport("user32.dll", EntryPoint = "SendMessage")]
      static extern IntPtr SendMessage(IntPtr controlHandle, uint message, IntPtr param1, IntPtr param2);

      #endregion // DLL imports (stdc)

      /// <summary>
      /// Walks target indices from 0 until Gasket.GetTarget fails (100 at most). For each target it
      /// turns on every log group except counters, then resets every channel slot. It neither
      /// rebuilds the layout nor repaints.
      /// </summary>
      public void RestoreDefault()
         {
         for (int i = 0; i < 100; i++)
            {
            string name = "";
            GasketTargetType tt = GasketTargetType.GTT_INVALID;
            if (Gasket.GetTarget(i, ref name, ref tt) != PASSFAIL.PASS)
               break;
            Gasket.EnableDisableLogGroup(i, NODE_GROUP.TCRCLK_NODE_GROUP, true);
            Gasket.EnableDisableLogGroup(i, NODE_GROUP.THREAD_NODE_GROUP, true);
            Gasket.EnableDisableLogGroup(i, NODE_GROUP.COUNTERS_NODE_GROUP, false);
            Gasket.EnableDisableLogGroup(i, NODE_GROUP.ANGLE_NODE_GROUP, true);
            Gasket.EnableDisableLogGroup(i, NODE_GROUP.CHANNEL_NODE_GROUP, true);
            }

         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            _scopeChanList[i].Reset();
            }
         }

      /// <summary>
      /// After an RT-ETPU simulation run there is no reason to save the gasketed data
      /// because the data is already in the binary shardlib buffer. It is too time
      /// consuming to string data in a second memory structure. It just doesn't make
      /// sense.
      /// </summary>
      public override void Reset()
         {
         // Discrete channels are switched off here. PaintLogicAnalyzer calls SetDiscreteNodeText
         // for each unavailable discrete channel on every paint, so each one comes back once
         // Gasket reports data for it again.
         for (int i = 0; i < LogicAnalyzerWindow.NUM_SCOPE_CHANNELS; i++)
            {
            if (this._scopeChanList[i].IsDiscrete)
               {
               // put all the discrete channels in an off state until new data comes in
               this._scopeChanList[i].Unavailable = true;				
               }
            }
         // With the last draw time back at zero, the next RefreshSim invalidates from the x of
         // time zero up to the new current time.
         this._lastSimDrawTime.ResetU96();
         // flat the buffers so we are forced to ask for them as needed,
         // to guarantee any previous buffering is invalid after a run
         for (int i = 0; i < _buffer.Length; i++)
            _buffer[i] = null;
         }

      /// <summary>
      /// The index is not range-checked here; it must be 0..NUM_SCOPE_CHANNELS-1.
      /// </summary>
      public void ResetScopeChannel(int index)
         {
         _scopeChanList[index].Reset();
         }

      /// <summary>
      /// Replaces the view and both cursors at once. ScrollHorz(SB_ZOOM) then pulls the cursors
      /// back into the view where needed, clamps the width, moves the thumb and repaints.
      /// </summary>
      public PASSFAIL SetWidthAndCursors(BrateRen.U96 lft, BrateRen.U96 width, BrateRen.U96 lftCursor, BrateRen.U96 rhtCursor)
         {
         _lftSideTime = lft;
         _timeWidth = width;
         _lftCursorTime = lftCursor;
         _rhtCursorTime = rhtCursor;
         ScrollHorz(SB_ZOOM);
         return PASSFAIL.PASS; // currently always passes
         }

      /// <summary>
      /// Puts a digital signal into the first free slot, where a free slot is one whose Text is
      /// "[OFF]". It returns FAIL when all thirty slots are used or when the name is not among the
      /// target's node names. It does not rebuild or repaint.
      /// </summary>
      public PASSFAIL AddDigitalWaveform(int targetIndex, string name)
         {
         // find an available waveform slot
         int availSlot = 0;
         for (; availSlot < NUM_SCOPE_CHANNELS; availSlot++)
            {
            if (_scopeChanList[availSlot].Text == "[OFF]")
               break;
            }
         if (availSlot == NUM_SCOPE_CHANNELS)
            return PASSFAIL.FAIL;

         // find the passed signal name in the logic analyzer nodal names so we have
         // a node number we can use...
         List<string> allNames;
         List<int> allNodeNums;
         List<bool> allPolarities;
         Gasket.GetAllNodeData(targetIndex, out allNames, out allNodeNums, out allPolarities);

         int index = 0;
         for (; index < allNames.Count; index++)
            {
            if (allNames[index] == name)
               break;
            }
         if (index == allNames.Count)
            return PASSFAIL.FAIL;

         // if we're a negative node, then we want our positive node giving us the text, but the negative
         // node giving us the waveform
         string waveformAlias = "";
         // For an entry whose polarity flag is true, the raw name becomes that of the first
         // false-polarity entry sharing its node number. If no such entry exists, the raw name
         // stays "". Otherwise the name itself is used.
         if (allPolarities[index])
            {
            for (int i = 0; i < allNames.Count; i++)
               {
               if (allNodeNums[index] == allNodeNums[i] && !allPolarities[i])
                  {
                  waveformAlias = allNames[i];
                  break;
                  }
               }
            }
         else
            {
            waveformAlias = name;
            }

         // Reset clears any earlier configuration. A mask of 0xFF enables all eight behavior bits.
         // The caller's name becomes the alias, which is the value FindDigitalWaveform matches on
         // later.
         _scopeChanList[availSlot].Reset();
         _scopeChanList[availSlot].ChanStateMask = 0xFF;
         _scopeChanList[availSlot].SetNodeNum(allNodeNums[index]);
         _scopeChanList[availSlot].SetNodeName(waveformAlias, name);
         _scopeChanList[availSlot].Unavailable = false;
         return PASSFAIL.PASS;
         }

      /// <summary>
      /// Resumable search. waveformNum is both where the search starts and, on PASS, the matching
      /// slot, so a caller continuing the scan must step past it first. On FAIL waveformNum ends at
      /// NUM_SCOPE_CHANNELS and nodeNum is -1.
      /// </summary>
      private PASSFAIL FindDigitalWaveform(int targetIndex, string name, ref int waveformNum, out int nodeNum)
         {
         nodeNum = -1;
         while (waveformNum < NUM_SCOPE_CHANNELS)
            {
            if (_scopeChanList[waveformNum].TargetIndex == targetIndex 
            &&  _scopeChanList[waveformNum].Alias == name)
               {
               nodeNum = _scopeChanList[waveformNum].GetNodeNum();
               return PASSFAIL.PASS;
               }
            waveformNum++;
            }
         return PASSFAIL.FAIL;
         }

      /// <summary>
      /// Keeps the slot's alias, which the user sees and saves refer to, and rebinds only its raw
      /// name and node number.
      /// </summary>
      private void UpdateDigitalWaveform(int waveformNum, int newNodeNum, string newRawName)
         {
         _scopeChanList[waveformNum].SetNodeName(newRawName, _scopeChanList[waveformNum].Alias);
         _scopeChanList[waveformNum].SetNodeNum(newNodeNum);
         }

      /// <summary>
      /// For every name Gasket lists with a true polarity flag, finds each same-target slot using
      /// that name as alias and whose node number differs, then asks the user whether to rebind it.
      /// One dialog appears per mismatching slot. For example, an alias bound to node 3 that Gasket
      /// now lists at node 5 can be moved to node 5.
      /// </summary>
      public void CheckForNodeAssociationChanges(int targetIndex)
         {
         List<string> allNames;
         List<int> allNodeNums;
         List<bool> allPolarities;
         Gasket.GetAllNodeData(targetIndex, out allNames, out allNodeNums, out allPolarities);

         for (int n = 0; n < allNames.Count; n++)
            {
            // only the negative polarity nodes are checked
            if (!allPolarities[n])
               continue;

            // pos restarts at 0 for every node name and is advanced past each match, so all slots
            // sharing the alias get checked.
            int pos = 0;
            int nn;
            while (FindDigitalWaveform(targetIndex, allNames[n], ref pos, out nn) == PASSFAIL.PASS)
               {
               if (nn != allNodeNums[n])
                  {
                  // we'd like to provide a better alias than the raw signal name, so find
                  // a positive polarity node that has the same node number
                  string newRawName = null;
                  // The replacement raw name is the first false-polarity entry with the new node
                  // number. If none exists, newRawName stays null and a Yes answer changes
                  // nothing.
                  int i;
                  for (i = 0; i < allNames.Count; i++)
                     {
                     if (allNodeNums[i] == allNodeNums[n] && allPolarities[i] == false)
                        {
                        newRawName = allNames[i];
                        break;
                        }
                     }
                  string mbText = $"The vector node '{allNames[n]}' for pin '{newRawName}' does not match the same-named waveform channel pin, update it?";
                  DialogResult mbRes = MessageBox.Show(mbText, "Update waveform node?", MessageBoxButtons.YesNo);
                  if (mbRes == DialogResult.Yes && newRawName != null)
                     UpdateDigitalWaveform(pos, allNodeNums[n], newRawName);
                  }
               pos++;
               }
            }
         }

      /// <summary>
      /// With auto-scroll on, ScrollHorz(Last) first places the current time near the right edge.
      /// Invalidate followed by Update then repaints the scope area before returning.
      /// </summary>
      public void Refresh()
         {
         if (_autoScrollCBox.Checked)
            ScrollHorz((int)ScrollEventType.Last);

         _tabPage.Invalidate(_scopeRect);
         _tabPage.Update();
         }

      /// <summary>
      /// Repaints only the vertical strip between the x of the previous call's time and the x of
      /// the current time. If the last draw was at x 300 and now maps to 340, only columns 300..339
      /// are invalidated, which keeps repaints cheap during long runs.
      /// </summary>
      public void RefreshSim()
         {
         BrateRen.U96 curTime;
         Gasket.GetCurrentTime(out curTime);
         // Both x values are taken before _lastSimDrawTime is updated and before any auto-scroll
         // moves the view. When the end button does fire, ScrollHorz invalidates the whole page
         // anyway.
         int lastLeftEdgeX = (int)GetXFromTime(_lastSimDrawTime);
         int curLeftEdgeX = (int)GetXFromTime(curTime);
         _lastSimDrawTime = curTime;

         // this somewhat hackish logic is needed for RT-ETPU simulations
         // that take forever to run and the user may want to watch the
         // progress of the run through the simulation...
         if (_autoScrollCBox.Checked)
            {
            // The jump only happens once the current time has moved past the right edge. The end
            // button's handler puts it back at 90% of the width.
            if (_lftSideTime + _timeWidth < curTime)
               _endBtn.PerformClick();
            }

         Rectangle invalidRect = new Rectangle(
            lastLeftEdgeX, 
            _scopeRect.Y,
            curLeftEdgeX - lastLeftEdgeX,
            _scopeRect.Height);

         _tabPage.Invalidate(invalidRect);
         _tabPage.Update();
         }

      /// <summary>
      /// Lays out every control from the page size and the channel heights, then decides which
      /// channel slots are shown. When isLockFirstChan is false, firstChanNum is ignored and the
      /// first channel comes from _scrollVert. Ends with a full invalidate.
      /// </summary>
      public void BuildWindow(int firstChanNum, bool isLockFirstChan)
         {
         int bottom = _tabPage.Height;
         int right = _tabPage.Width;
         int leftMargin = _chan_width;
         // Scope width is what remains after the name column, a 2-pixel margin and the vertical
         // scroll bar.
         int childWidth = right - leftMargin - 2 - LogicAnalyzerWindow.SCROLL_VERT_WIDTH;
         int topMargin = 2;
         int vertScrollX = right - LogicAnalyzerWindow.SCROLL_VERT_WIDTH - 2;

         // Buttons are 35 pixels wide in three columns starting at x 8, 51 and 94: 35/4 = 8, then
         // 8 + 35 + 8 = 51, then 51 + 35 + 8 = 94.
         int leftX = 35;
         int lft_btnLeft = leftX / 4;
         int ctr_btnLeft = lft_btnLeft + leftX + leftX / 4;
         int rht_btnLeft = ctr_btnLeft + leftX + leftX / 4;

         // The nine time labels form three rows by three columns under the scope, each
         // childWidth/3 wide. They are stacked upward from the page bottom in steps of font height
         // + 2.
         int col2 = leftMargin;
         int col3 = leftMargin + childWidth / 3;
         int col4 = leftMargin + 2 * childWidth / 3;

         int y = bottom - 2 - _cursorLeftText.Font.Height;
         _cursorLeftText.Location = new System.Drawing.Point(col2, y);
         _cursorDeltaText.Location = new System.Drawing.Point(col3, y);
         _cursorRightText.Location = new System.Drawing.Point(col4, y);

         y -= (2 + _cursorLeftText.Font.Height);
         _dataStartText.Location = new System.Drawing.Point(col2, y);
         _contextText.Location = new System.Drawing.Point(col3, y);
         _currentTimeText.Location = new System.Drawing.Point(col4, y);

         y -= (2 + _cursorLeftText.Font.Height);
         _timeLeftText.Location = new System.Drawing.Point(col2, y);
         _mouseText.Location = new System.Drawing.Point(col3, y);
         _timeRightText.Location = new System.Drawing.Point(col4, y);

         _cursorLeftText.Width = childWidth / 3;
         _cursorDeltaText.Width = childWidth / 3;
         _cursorRightText.Width = childWidth / 3;
         _dataStartText.Width = childWidth / 3;
         _contextText.Width = childWidth / 3;
         _currentTimeText.Width = childWidth / 3;
         _timeLeftText.Width = childWidth / 3;
         _mouseText.Width = childWidth / 3;
         _timeRightText.Width = childWidth / 3;

         int curBottom;
         // y is now the top of the horizontal scroll row, one SPACER above the highest label row.
         y = y - (SCROLL_HORZ_HEIGHT + SPACER);

         Size childSize = new Size(leftX, BTN_HEIGHT);
         int btnBottom = bottom - 2 - BTN_HEIGHT;
         _helpBtn.Location = new System.Drawing.Point(lft_btnLeft, btnBottom);
         _helpBtn.Size = childSize;

         _autoRangeViewBtn.Location = new System.Drawing.Point(ctr_btnLeft, btnBottom);
         _autoRangeViewBtn.Size = childSize;

         _zoomOutBtn.Location = new System.Drawing.Point(rht_btnLeft, btnBottom);
         _zoomOutBtn.Size = childSize;

         // Auto-range only has meaning for channels with a value range, so the button follows the
         // selected channel's kind.
         if (_scopeChanList[_selChanNum].IsAnalog || _scopeChanList[_selChanNum].IsDiscrete)
            _autoRangeViewBtn.Enabled = true;
         else
            _autoRangeViewBtn.Enabled = false;

         // Button rows are stacked 22 pixels apart, which is BTN_HEIGHT plus 2.
         btnBottom -= 22;
         _findSignalBtn.Location = new System.Drawing.Point(lft_btnLeft, btnBottom);
         _findSignalBtn.Size = childSize;

         _zoomCursorsBtn.Location = new System.Drawing.Point(ctr_btnLeft, btnBottom);
         _zoomCursorsBtn.Size = childSize;

         _zoomInBtn.Location = new System.Drawing.Point(rht_btnLeft, btnBottom);
         _zoomInBtn.Size = childSize;

         btnBottom -= 22;
         int checkboxBottom = btnBottom - 4;
         _setupBtn.Location = new System.Drawing.Point(lft_btnLeft, checkboxBottom);
         _setupBtn.Size = childSize;
         _autoScrollCBox.Location = new System.Drawing.Point(ctr_btnLeft, checkboxBottom);
         // The checkbox fills the rest of the name column from the middle button column; with the
         // default width of 140 that is 140 - 51 = 89 pixels.
         _autoScrollCBox.Size = new Size(_chan_width - ctr_btnLeft, _cursorLeftText.Height);

         // The scope area ends above whichever is higher, the scroll row or the top button row, so
         // neither overlaps the traces.
         curBottom = Math.Min(y, btnBottom);
         int scopeBottom = curBottom - SPACER - 1;

         // Starting slot for the fit calculation below. It is either the caller's locked channel
         // or the first channel currently encoded in _scrollVert.
         int pos = isLockFirstChan
            ? firstChanNum
            : GetFirstChan();

         // make sure the minimum height channels the buildwindow is attempting to build with
         // will actually fit in the working viewing area
         int numChans = 0;
         int totalMinHeight = 0;
         bool doneFlag = false;
         // Counts channels from pos downward until their summed MinHeight exceeds the available
         // height. The channel that overflows is still counted and shown clipped. If every
         // remaining channel fits, pos is walked back toward 0 to use the spare room. For example,
         // with 200 pixels, 31-pixel channels and pos 25: channels 25..29 total 155, then 24 gives
         // 186 and 23 gives 217, so the result is pos 23 and 7 channels.
         while (!doneFlag)
            {
            int j;
            for (j = pos; j < NUM_SCOPE_CHANNELS; j++)
               {
               totalMinHeight += _scopeChanList[j].MinHeight;
               numChans++;

               // the whole channel will not fit within the provided window, quit
               if (totalMinHeight > scopeBottom - topMargin)
                  {
                  doneFlag = true;
                  break;
                  }
               }

            // the first channel (starting with the provided starting channel) plus all the rest
            // will fit; however there may be space left at the bottom to back a few channels up
            if (!doneFlag)
               {
               while (pos != 0)
                  {
                  pos--;
                  totalMinHeight += _scopeChanList[pos].MinHeight;
                  numChans++;
                  if (totalMinHeight > scopeBottom - topMargin)
                     break;
                  }
               doneFlag = true;
               }
            }

         // scopeRect is used to define a hot spot over which to drag the cursors in the old
         // user-drawn era but is still used to clip the graphics to render with respect
         // to unviewable areas within the active pane
         _scopeRect.Location = new System.Drawing.Point(_chan_width, topMargin);
         // The height uses scopeBottom, so a channel extending below it is clipped by the paint
         // code rather than overlapping the controls.
         _scopeRect.Width = childWidth;
         _scopeRect.Height = scopeBottom - topMargin;

         // Home and end buttons are half a button wide and sit at the two ends of the scroll row.
         // The horizontal scroll bar fills the gap between them.
         _homeBtn.Location = new System.Drawing.Point(_chan_width, curBottom);
         _homeBtn.Size = new Size(leftX / 2, SCROLL_HORZ_HEIGHT);
         _endBtn.Location = new System.Drawing.Point(_scopeRect.Right - leftX / 2, curBottom);
         _endBtn.Size = _homeBtn.Size;
         _scrollHorz.SetBounds(_chan_width + leftX / 2, curBottom, childWidth - leftX, SCROLL_HORZ_HEIGHT);

         // initial position should be in the center
         _isScrollEvent = false;
         _scroll_horz_position = 5000;
         _scrollHorz.Minimum = 0;
         _scrollHorz.Maximum = 10000;
         _scrollHorz.Value = _scroll_horz_position;
         // ScrollHorz only uses the sign of the thumb change for arrow and track clicks, so small
         // changes of 1 and 2 are enough. The thumb returns to the middle value 5000 on every
         // layout.
         _scrollHorz.SmallChange = 1;
         _scrollHorz.LargeChange = 2;
         _scrollVert.SetBounds(vertScrollX, topMargin, SCROLL_VERT_WIDTH, scopeBottom - topMargin);
         // Minimum stores the visible count and Value stores first + count, so GetFirstChan =
         // Value - Minimum. Windows Forms caps user scrolling at Maximum - LargeChange + 1 =
         // NUM_SCOPE_CHANNELS, so the first channel can reach at most 30 - numChans and the last
         // page stays full. With 7 channels the range is 7..36, user scrolling stops at 30, and
         // the first channel is then 23.
         _scrollVert.Minimum = numChans;
         _scrollVert.Maximum = NUM_SCOPE_CHANNELS + numChans - 1;
         _scrollVert.SmallChange = 1;
         _scrollVert.LargeChange = Math.Max(1, numChans);

         // snap the first pos to our new scroll window, position appropriately,
         // but keep the last pos the same
         int last = AshUtil.MinMaxInt(0, pos + numChans - 1, NUM_SCOPE_CHANNELS - 1);
         if (numChans == 0) // odd case where client size is 0x0
            {
            pos = 0;
            last = 0;
            }
         // If the value differs, this raises ValueChanged, and EvScrollVertValue then runs
         // BuildWindow again starting from the first channel stored here.
         _scrollVert.Value = pos + numChans;

         // determine which Scope_Channel_List windows need to be hidden
         // and manage all the hiding for height calculations
         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            // Hidden channels also hide their range labels, so no labels are left over from an
            // earlier layout.
            bool hide = !(((i >= pos) && (i <= last)));
            _scopeChanList[i].Visible = !hide;
            if (hide)
               _scopeChanList[i].HideRangeValues();
            }

         // adjust the minimum heights for the windows being shown to fit
         // in the available client area
         int curTop = 0;
         // Positions each visible slot's name control from the scope top down, passing its top and
         // bottom y. The last one can extend past _scopeRect.Bottom; paint clips it and
         // EvMouseMove offers a splitter at the clipped edge.
         for (int i = 0; i < GetNumChans(); i++)
            {
            int next = curTop + _scopeChanList[i + pos].MinHeight;
            int top = curTop + _scopeRect.Top;
            int heightEnd = next + _scopeRect.Top;

            _scopeChanList[i + pos].MoveWindow(4, top, _chan_width - SCROLL_HORZ_HEIGHT, heightEnd, _scopeRect);

            curTop = next;
            }
         _tabPage.Invalidate();
         }

      /// <summary>
      /// Paints in layers: text labels, decorations outside the scope area, row backgrounds,
      /// context line, cursors, then the traces. Every trace is limited to the columns in both the
      /// clip rectangle and _scopeRect. Channels that are unassigned, scrolled out of view or
      /// unavailable are skipped.
      /// </summary>
      public void PaintLogicAnalyzer(object sender, System.Windows.Forms.PaintEventArgs e)
         {
         int lftCursorX = GetLftCursorX();
         int rhtCursorX = GetRghtCursorX();
         // The context pointer sits 4 pixels inside the active cursor, on the side facing the
         // other cursor.
         int contextPointerX = _selCursorNum == 0
            ? lftCursorX + 4
            : rhtCursorX - 4;

         // The label text is rebuilt on every paint, so times and cursor values follow any change
         // to the view or the simulation.
         WriteOneTime("", ref _timeLeftText);
         WriteOneTime("", ref _timeRightText);
         WriteOneTime("Current Time:   ", ref _currentTimeText);
         WriteOneTime("Data Start:   ", ref _dataStartText);

         WriteMouseAndCursorTimes();

         // when the client is too small to display the entire waveform rect
         if (!_scopeRect.Contains(e.ClipRectangle))
            {
            int cursLeft = AshUtil.MinMaxInt(_scopeRect.Left - 7, lftCursorX, _scopeRect.Right - 7);
            int cursRight = AshUtil.MinMaxInt(_scopeRect.Left + 7, rhtCursorX, _scopeRect.Right + 7);
            e.Graphics.DrawLine(_rhtUnsCursorPen, new Point(cursLeft, 1), new Point(cursRight, 1));

            Pen pen = (_selCursorNum == 0) ? _lftBoundPen : _rhtBoundPen;
            int left = AshUtil.MinMaxInt(_scopeRect.Left, contextPointerX - 7, _scopeRect.Right);
            int right = AshUtil.MinMaxInt(_scopeRect.Left, contextPointerX + 7, _scopeRect.Right);
            e.Graphics.DrawLine(pen, left, 1, right, 1);
            e.Graphics.DrawLine(pen, left, _scopeRect.Bottom, right, _scopeRect.Bottom);

            // draw a bracket on both sides of selected channel
            for (int chanCounter = 0; chanCounter < LogicAnalyzerWindow.NUM_SCOPE_CHANNELS; chanCounter++)
               {
               // Brackets are drawn just outside the scope area on both sides, and only when the
               // selected channel is in the visible range.
               if (chanCounter == _selChanNum && IsSelChannelVisible())
                  {
                  int top = _scopeChanList[chanCounter].GetTop() + 1;
                  int btm = _scopeChanList[chanCounter].GetBtm() - 2;
                  int lftX = _scopeRect.Left - 2;
                  int rhtX = _scopeRect.Right + 1;

                  e.Graphics.DrawLine(_lftBoundPen, lftX, top, lftX, btm);
                  e.Graphics.DrawLine(_lftBoundPen, rhtX, top, rhtX, btm);
                  }
               }
            }

         int startX;
         int stopX;
         Rectangle windowRect = e.ClipRectangle;
         // startX and stopX are the overlap of the invalidated region and the scope area. Every
         // draw helper confines itself to these columns.
         startX = Math.Max(windowRect.Left, _scopeRect.Left);
         stopX = Math.Min(e.ClipRectangle.Right, _scopeRect.Right);

         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            // Tries each paint to rebind a discrete channel that had no data, without adding
            // symbols. A channel whose data has arrived since Reset becomes drawable in this same
            // paint.
            if (_scopeChanList[i].Unavailable && _scopeChanList[i].IsDiscrete)
               {
               SetDiscreteNodeText(_scopeChanList[i].TargetIndex, _scopeChanList[i].RawName, _scopeChanList[i].Alias, i, false);
               }
            if (GetNodeNumFromChanNum(i) != (int)NODE_NUM.INVALID_NODE
             && i >= GetFirstChan()
             && i <= GetLastChan()
             && !_scopeChanList[i].Unavailable)
               {
               int endY = _scopeChanList[i].GetBtm();
               if (endY > _scopeRect.Bottom)
                  endY = _scopeRect.Bottom;
               // Background height is trimmed at the scope bottom, so a clipped last channel does
               // not paint over the controls below.
               e.Graphics.FillRectangle((i & 1) == 1 ? _oddBrush : _evenBrush,
                  new Rectangle(startX, _scopeChanList[i].GetTop(), stopX - startX, endY - _scopeChanList[i].GetTop()));
               }
            }

         bool drawContextPtr = true;
         WriteOneTime("Context: ", ref _contextText);
         // For the context label, FindMyStaticTime returns Gasket's context time, and its
         // draggable flag is reused here to decide whether the pointer line is drawn. The line
         // only appears when that time lies within the view.
         if (FindMyStaticTime(ref _contextText, out var time, out drawContextPtr, out var value, out var valueUnits, out var valueValid) == PASSFAIL.PASS)
            {
            if (drawContextPtr)
               {
               if (_lftSideTime <= time && time <= _lftSideTime + _timeWidth)
                  {
                  int timeX = (int)GetXFromTime(time);
                  e.Graphics.DrawLine(_contextPen, timeX, _scopeRect.Top, timeX, _scopeRect.Bottom);
                  }
               }
            }

         // only draw the left cursor if it's within the range or to the left
         if (_dragCursor != DRAG_CURSOR.DRAG_CURSOR_LFT
          && lftCursorX >= _scopeRect.Left)
            e.Graphics.DrawLine(_selCursorNum == 0 ? _lftSelCursorPen : _lftUnsCursorPen, lftCursorX, _scopeRect.Top - 2, lftCursorX, _scopeRect.Bottom);

         // only draw the right cursor if it's within the range or to the right
         if (_dragCursor != DRAG_CURSOR.DRAG_CURSOR_RHT
          && rhtCursorX <= _scopeRect.Right)
            {
            e.Graphics.DrawLine(_rhtBckCursorPen, rhtCursorX, _scopeRect.Top - 2, rhtCursorX, _scopeRect.Bottom + 2);
            e.Graphics.DrawLine(_selCursorNum == 1 ? _rhtSelCursorPen : _rhtUnsCursorPen, rhtCursorX, _scopeRect.Top - 2, rhtCursorX, _scopeRect.Bottom + 2);
            }

         // ok start drawing data...
         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            if ((GetNodeNumFromChanNum(i) != (int)NODE_NUM.INVALID_NODE)
             && (i >= GetFirstChan())
             && (i <= GetLastChan())
             && !_scopeChanList[i].Unavailable)
               {
               // Analog and discrete channels have their own draw helpers and never draw behavior
               // data.
               if (_scopeChanList[i].IsAnalog)
                  {
                  Pen pen = (i == _selChanNum ? _selWavePen : _unsWavePen);
                  DrawOneAnalogChannel(e.Graphics, ref pen, ref _scopeChanList[i], startX, stopX);
                  continue;
                  }
               if (_scopeChanList[i].IsDiscrete)
                  {
                  Pen pen = (i == _selChanNum ? _selWavePen : _unsWavePen);
                  DrawOneDiscreteChannel(e.Graphics, ref pen, ref _scopeChanList[i], startX, stopX);
                  continue;
                  }

               // only draw the behavioral data if it's enabled in software and the logic analyzer window is listening for behaviour on this node
               if (IsDoDrawChanBehaviorData(i))
                  DrawOneDigitalChannel(e.Graphics, ref _goldWavePen, ref _scopeChanList[i], startX, stopX, GasketNodeDataType.GNDT_BEHAVIOR);

               Pen unsPen = (i == _selChanNum ? _selWavePen : _unsWavePen);
               DrawOneDigitalChannel(e.Graphics, ref unsPen, ref _scopeChanList[i], startX, stopX, GasketNodeDataType.GNDT_REAL);
               }
            }

         _lastState = RunMgr.GetIdeState;
         }

      /// <summary>
      /// Draws one digital trace from the state at or before startX through the state after stopX.
      /// Each pin change gives a vertical edge, and the previous level gives a horizontal line up
      /// to it. Optional colored lines show which behavior bits are set. doBehavior is false for
      /// the behavior layer itself and when the channel's mask is zero.
      /// </summary>
      public void DrawOneDigitalChannel(Graphics g, ref Pen pen, ref Scope_Chan_List scopeChannel, int startX, int stopX, GasketNodeDataType gndt)
         {
         int nodeNum = scopeChannel.GetNodeNum();
         int stateMask = (int)scopeChannel.ChanStateMask;
         bool doBehavior = gndt != GasketNodeDataType.GNDT_BEHAVIOR
            && stateMask != 0;

         AshData.NodeState beforeState = new AshData.NodeState(nodeNum);
         AshData.NodeState curState = new AshData.NodeState(nodeNum);
         AshData.NodeState afterState = new AshData.NodeState(nodeNum);

         // set and hold a window over the scope area while painting all data
         int nState_chanTop = scopeChannel.GetTop() + 2;
         int nState_chanBtm = scopeChannel.GetBtm() - 4;
         int previousDrawnLeftX = -1;
         int endY = scopeChannel.GetBtm();
         if (endY > _scopeRect.Bottom)
            endY = _scopeRect.Bottom;
         // The clip stays on the Graphics object until the next channel's helper replaces it. It
         // keeps this trace inside its own row and inside the scope area.
         g.Clip = new Region(new Rectangle(startX, scopeChannel.GetTop() + 1, stopX - startX, endY - scopeChannel.GetTop() - 2));

         // determine the state of the starting time
         BrateRen.U96 timeOfStartX = GetTimeFromX((uint)startX);
         // No data at or before the start time, and no index at all, means there is nothing to
         // draw for this channel.
         if (Gasket.GetDigitalNodeByTime(scopeChannel.TargetIndex, gndt, GasketNodeRoundTime.GNRT_ROUND_EARLIER, doBehavior, ref timeOfStartX, ref beforeState) == PASSFAIL.FAIL
         &&  beforeState.ReadIndex() < 0)
            return;
         Gasket.GetNodeByIndex(scopeChannel.TargetIndex, gndt, GasketNodeNextIndex.GNNI_PREVIOUS, stateMask, ref beforeState);

         // determine the last valid entry
         BrateRen.U96 timeOfStopX = GetTimeFromX((uint)stopX);
         // afterState marks where the walk below stops. If the lookup fails, it keeps its initial
         // state and the walk instead ends when GetNodeByIndex fails.
         if (Gasket.GetDigitalNodeByTime(scopeChannel.TargetIndex, gndt, GasketNodeRoundTime.GNRT_ROUND_LATER, doBehavior, ref timeOfStopX, ref afterState) == PASSFAIL.PASS)
            Gasket.GetNodeByIndex(scopeChannel.TargetIndex, gndt, GasketNodeNextIndex.GNNI_NEXT, stateMask, ref afterState);

         // validate current time
         BrateRen.U96 curTime;
         Gasket.GetCurrentTime(out curTime);
         // If the view starts after the current time, or ends before the first known state,
         // nothing is drawn. If the current time falls inside the view, drawing stops at its x.
         if (curTime < timeOfStartX
         || timeOfStopX < beforeState.ReadTime())
            return;
         if (curTime < timeOfStopX)
            stopX = (int)GetXFromTime(curTime);

         // insure the waveform will not try to be painted outside the viewable region
         {
         // When the first known state is later than the left edge, drawing starts at its x rather
         // than at the edge.
         BrateRen.U96 time = beforeState.ReadTime();
         if (timeOfStartX < time)
            startX = (int)GetXFromTime(time);
         }
         int lastDrawX = startX;

         // when a plus sign is on the node, the plus will restore the full byte
         int[] nibbleDrawX = new int[8];
         if (doBehavior)
            {
            for (int i = 0; i < 8; i++)
               nibbleDrawX[i] = lastDrawX;
            }

         // go through every node in our drawing window region, top to bottom
         UInt32 lastPinState = beforeState.ReadPinState();
         {
         // curState starts as a copy of beforeState's fields, so the first GetNodeByIndex call
         // advances from the starting state.
         BrateRen.U96 time = beforeState.ReadTime();
         curState.Set(beforeState.ReadIndex(), ref time, beforeState.ReadPinState());
         curState.SetChanState(beforeState.ReadChanState());
         }
         PASSFAIL pf;
         // Each pass advances curState one entry and compares it with beforeState. At the end of
         // the pass beforeState takes curState's fields, so each comparison is between consecutive
         // states.
         do
            {
            pf = Gasket.GetNodeByIndex(scopeChannel.TargetIndex, gndt, GasketNodeNextIndex.GNNI_NEXT, stateMask, ref curState);

            // exit if we're outside of currently valid nodes
            if (curTime < curState.ReadTime())
               break;

            // Only a pin change at or before the right-edge time produces an edge. Behavior-only
            // changes fall through to the bit drawing below.
            if (!beforeState.IsPinStateEqual(ref curState)
            && curState.ReadTime() <= timeOfStopX)
               {
               lastPinState = curState.ReadPinState();
               
               // draw the node if it is within our viewing area
               if (timeOfStartX <= curState.ReadTime())
                  {
                  BrateRen.U96 time = curState.ReadTime();
                  int pinDrawX = (int)GetXFromTime(time);
                  
                  // write the vertical line or not
                  if (previousDrawnLeftX != pinDrawX)
                     {
                     // vertical edge is always drawn, reguardless of pin state...
                     g.DrawLine(pen, pinDrawX, nState_chanTop, pinDrawX, nState_chanBtm);
                     previousDrawnLeftX = pinDrawX;
                     }

                  // conditionally draw the horizontal
                  if (lastDrawX != pinDrawX)
                     {
                     // horizontal is only drawn if there is an associated edge
                     int drawY = beforeState.ReadPinState() == 0 ? nState_chanBtm : nState_chanTop;
                     int maxStopX = pinDrawX < stopX ? pinDrawX : stopX;
                     g.DrawLine(pen, lastDrawX, drawY, maxStopX, drawY);

                     lastDrawX = pinDrawX;
                     } // horz draw
                  } // in range to draw
               } // if state has changed

            if (doBehavior)
               {
               // For bit i, a 0→1 change records where its line starts, and a 1→0 change draws the
               // line at row i+1 of nine equal steps. With top 12 and bottom 39 the step is 3, so
               // bit 0 lies at y 15 and bit 7 at y 36.
               UInt32 beforeBytes = beforeState.ReadChanState() & scopeChannel.ChanStateMask;
               UInt32 afterBytes = curState.ReadChanState() & scopeChannel.ChanStateMask;
               int endX;
               if (curState.ReadTime() <= timeOfStopX)
                  endX = (int)GetXFromTime(curState.ReadTime());
               else
                  endX = stopX;

               // endX is clamped to the drawing columns, so a state beyond the right edge ends its
               // bit lines at stopX.
               endX = AshUtil.MinMaxInt(startX, endX, stopX);
               double intervalY = (nState_chanBtm - nState_chanTop) / 9.0;
               for (int i = 0; i < 8; i++)
                  {
                  if ((beforeBytes & ((uint)1 << i)) == 0 && (afterBytes & ((uint)1 << i)) != 0)
                     {
                     // normal to plus
                     nibbleDrawX[i] = endX;
                     }
                  else if ((beforeBytes & ((uint)1 << i)) != 0 && (afterBytes & ((uint)1 << i)) == 0)
                     {
                     // plus to normal
                     int drawY = nState_chanTop + (int)(intervalY * (i + 1));
                     g.DrawLine(_cnsPen[i], nibbleDrawX[i], drawY, endX, drawY);
                     }
                  }
               }

            BrateRen.U96 tmpTime = curState.ReadTime();
            beforeState.Set(curState.ReadIndex(), ref tmpTime, curState.ReadPinState());
            beforeState.SetChanState(curState.ReadChanState());

            }
         // The walk ends when no further entry exists or when it reaches the entry found after the
         // right edge.
         while (pf == PASSFAIL.PASS 
         && !afterState.IsSameIndex(ref curState));

         // draw the horizontal line extending from the last edge to the end of the viewing window
         int tmpStopX = lastPinState == 0 ? nState_chanBtm : nState_chanTop;
         g.DrawLine(pen, lastDrawX, tmpStopX, stopX, tmpStopX);
         // Bits still set after the last state are drawn out to the right end from the x where
         // they turned on.
         if (doBehavior)
            {
            UInt32 lastBytes = curState.ReadChanState() & scopeChannel.ChanStateMask;
            double intervalY = (nState_chanBtm - nState_chanTop) / 9.0;
            for (int i = 0; i < 8; i++)
               {
               if ((lastBytes & ((uint)1 << i)) != 0 && nibbleDrawX[i] < stopX)
                  {
                  int drawY = nState_chanTop + (int)(intervalY * (i + 1));
                  g.DrawLine(_cnsPen[i], nibbleDrawX[i], drawY, stopX, drawY);
                  }
               }
            }
         }

      /// <summary>
      /// Draws a polyline through successive analog samples, scaled so the range low sits at the
      /// channel bottom and the range high at its top. The first sample is found at or before the
      /// left edge and the last at or after the right edge, so lines enter and leave the view.
      /// </summary>
      public void DrawOneAnalogChannel(Graphics g, ref Pen pen, ref Scope_Chan_List scopeChannel, int startX, int stopX)
         {
         int nodeNum = scopeChannel.GetNodeNum();
         scopeChannel.UpdateRangeLabels();

         // set and hold a window over the scope area while painting node
         int nState_chanTop = scopeChannel.GetTop() + 2;
         int nState_chanBtm = scopeChannel.GetBtm() - 4;
         float nState_chanHeight = (float)(nState_chanBtm - nState_chanTop);

         int endY = scopeChannel.GetBtm();
         if (endY > _scopeRect.Bottom)
            endY = _scopeRect.Bottom;
         g.Clip = new Region(new Rectangle(startX, scopeChannel.GetTop() + 1, stopX - startX, endY - scopeChannel.GetTop() - 2));

         scopeChannel.GetRange(out var high, out var lows);

         float beforeValue = 0;
         BrateRen.U96 timeOfFirstNode = GetTimeFromX((uint)startX);
         int index = -1;
         BrateRen.U96 timeOfBeforeEdge = null;
         bool isBefore = false;
         // The starting sample is the last one at or before the left time. If there is none, the
         // first one after it is used. If neither exists, there is nothing to draw.
         if (AnalogDataStorageMgr.GetAnalogNodeByTime(scopeChannel.TargetIndex, timeOfFirstNode, GasketNodeRoundTime.GNRT_ROUND_EARLIER, nodeNum, 0, ref index, ref beforeValue, ref timeOfBeforeEdge) == PASSFAIL.FAIL)
            {
            if (AnalogDataStorageMgr.GetAnalogNodeByTime(scopeChannel.TargetIndex, timeOfFirstNode, GasketNodeRoundTime.GNRT_ROUND_LATER, nodeNum, 0, ref index, ref beforeValue, ref timeOfFirstNode) == PASSFAIL.FAIL)
               return;
            }
         else
            {
            // A start sample before the left side time lies off-screen to the left, and its x is
            // computed by mirroring below.
            if (timeOfBeforeEdge < _lftSideTime)
               isBefore = true; // only one node to draw, and it exists off to the left of our window

            timeOfFirstNode = timeOfBeforeEdge;
            }

         float afterValue = 0;
         BrateRen.U96 timeOfLastNode = GetTimeFromX((uint)stopX);
         int originalStopX = stopX;
         BrateRen.U96 originalTimeOfLastNode = new BrateRen.U96(timeOfLastNode);
         int node2Index = -1;
         BrateRen.U96 timeOfAfterEdge = null;
         bool isAfter = false;
         {
         // determine the last valid entry
         if (AnalogDataStorageMgr.GetAnalogNodeByTime(scopeChannel.TargetIndex, timeOfLastNode, GasketNodeRoundTime.GNRT_ROUND_LATER, nodeNum, 0, ref node2Index, ref afterValue, ref timeOfAfterEdge) == PASSFAIL.FAIL)
            {
            if (AnalogDataStorageMgr.GetAnalogNodeByTime(scopeChannel.TargetIndex, timeOfLastNode, GasketNodeRoundTime.GNRT_ROUND_EARLIER, nodeNum, 0, ref node2Index, ref afterValue, ref timeOfLastNode) == PASSFAIL.FAIL)
               return; // a valid first node must exist to get here, so this is a bug that's ignored...
            isAfter = true;
            }
         else
            {
            timeOfLastNode = timeOfAfterEdge;
            }
         }
         // stopX becomes the end sample's x, which may lie beyond the right edge. The clip hides
         // whatever falls outside.
         stopX = (int)GetXFromTime(timeOfLastNode);

         // work through the rest of the nodes to draw, remmebering the last drawn
         // node because the design presumes data drawing operates on a edge's
         // values, not an edge's values with respect to previous state
         int lastTimeX;
         // GetXFromTime cannot return an x left of the scope, so the start sample's time is
         // mirrored about the left edge and its x reflected back. With left edge 140, an 800-pixel
         // width spanning 8e12, and a sample 1e12 before the view, the mirrored time maps to 240
         // and the result is 280 - 240 = 40.
         if (isBefore)
            {
            BrateRen.U96 time = _lftSideTime + (_lftSideTime - timeOfFirstNode);
            lastTimeX = 2 * _scopeRect.Left - (int)GetXFromTime(time);
            }
         else
            {
            lastTimeX = (int)GetXFromTime(timeOfFirstNode);
            }
         // y = bottom - (value - low) / (high - low) * height. With range 0..10, value 2.5 and
         // height 27 this is bottom - 6, since 6.75 is truncated.
         int lastDataY = nState_chanBtm - (int)(((beforeValue - lows) / (high - lows)) * nState_chanHeight);

         BrateRen.U96 timeOfAfterBefore = new BrateRen.U96();
         int n = index;
         // Steps sample by sample from the start index to the end index. On the last step the end
         // sample's value and stopX are used, so the line finishes exactly on the point computed
         // above.
         while (n != node2Index)
            {
            if (AnalogDataStorageMgr.GetAnalogNodeByIndex(scopeChannel.TargetIndex, GasketNodeNextIndex.GNNI_NEXT, nodeNum, 0, ref n, ref beforeValue, ref timeOfAfterBefore) == PASSFAIL.FAIL)
               {
               Gasket.Bug("Scope's analog paint loop entered with invalid bounds???");
               break;
               }

            int lastX = lastTimeX;
            int lastY = lastDataY;
            lastTimeX = (int)GetXFromTime(timeOfAfterBefore);
            if (n == node2Index)
               {
               lastTimeX = stopX;
               beforeValue = afterValue;
               }

            lastDataY = nState_chanBtm - (int)(((beforeValue - lows) / (high - lows)) * nState_chanHeight);

            // embed code into a try/catch so an RTETPU simulation can abort
            // cleanly when the shared library runs out of buffers
            if (lastX != lastTimeX || lastY != lastDataY)
               {
               try
                  {
                  g.DrawLine(pen, lastX, lastY, lastTimeX, lastDataY);
                  }
               catch
                  {
                  }
               }
            }


         // for analog data it is desirable to draw the last data square to the now time
         if (isAfter)
            {
            if (AnalogDataStorageMgr.GetAnalogNodeLastData(scopeChannel.TargetIndex, nodeNum, 0, ref afterValue, ref timeOfAfterBefore) == PASSFAIL.PASS)
               {
               int afterStopX = (int)GetXFromTime(timeOfAfterBefore);
               int drawDataY = nState_chanBtm - (int)(((afterValue - lows) / (high - lows)) * nState_chanHeight);
               try
                  {
                  g.DrawLine(pen, lastTimeX, lastDataY, afterStopX, drawDataY);

                  // if the simulation has ended then draw to the current time (used
                  // for restoring a save later on)
                  BrateRen.U96 curTime;
                  Gasket.GetCurrentTime(out curTime);
                  if (curTime < originalTimeOfLastNode)
                     originalStopX = (int)GetXFromTime(curTime);

                  if (originalStopX > afterStopX)
                     g.DrawLine(pen, afterStopX, drawDataY, originalStopX, drawDataY);
                  }
               catch
                  {
                  }
               }
            }
         }

      /// <summary>
      /// Draws a discrete trace as steps: each value is held horizontally until the next change,
      /// then a vertical joins it to the new value. Enumerated channels color each step by value,
      /// and DN_INVALID_VALUE intervals are left blank.
      /// </summary>
      public void DrawOneDiscreteChannel(Graphics g, ref Pen pen, ref Scope_Chan_List scopeChannel, int startX, int stopX)
         {
         // update the nodenum if it's in the unavailable state
         SetDiscreteNodeText(scopeChannel.TargetIndex, scopeChannel.RawName, scopeChannel.Alias, scopeChannel.GetScopeNum(), false);
         if (scopeChannel.GetNodeNum() == -1)
            return;

         int nodeNum = scopeChannel.GetNodeNum();
         scopeChannel.UpdateRangeLabels();

         // set and hold a window over the scope area while painting node
         int nState_chanTop = scopeChannel.GetTop() + 2;
         int nState_chanBtm = scopeChannel.GetBtm() - 4;
         float nState_chanHeight = (float)(nState_chanBtm - nState_chanTop);

         int endY = scopeChannel.GetBtm();
         if (endY > _scopeRect.Bottom)
            endY = _scopeRect.Bottom;
         g.Clip = new Region(new Rectangle(startX, scopeChannel.GetTop() + 1, stopX - startX, endY - scopeChannel.GetTop() - 2));

         scopeChannel.GetRange(out var high, out var lows);
         // A zero or inverted range is widened to 0.001 so the y formula below never divides by
         // zero.
         if (high <= lows)
            high = lows + 0.001f;

         float beforeValue = 0;
         BrateRen.U96 timeOfFirstNode = GetTimeFromX((uint)startX);
         int index = -1;
         BrateRen.U96 timeOfBeforeEdge = null;
         bool isBefore = false;
         if (Gasket.GetVariableStateByTime(scopeChannel.TargetIndex, timeOfFirstNode, GasketNodeRoundTime.GNRT_ROUND_EARLIER, nodeNum, ref index, ref beforeValue, ref timeOfBeforeEdge, false, out var eTemp) == PASSFAIL.FAIL)
            {
            if (Gasket.GetVariableStateByTime(scopeChannel.TargetIndex, timeOfFirstNode, GasketNodeRoundTime.GNRT_ROUND_LATER, nodeNum, ref index, ref beforeValue, ref timeOfFirstNode, false, out eTemp) == PASSFAIL.FAIL)
               return;
            }
         else
            {
            if (timeOfBeforeEdge < _lftSideTime)
               isBefore = true; // only one node to draw, and it exists off to the left of our window

            timeOfFirstNode = timeOfBeforeEdge;
            }

         float afterValue = 0;
         BrateRen.U96 timeOfLastNode = GetTimeFromX((uint)stopX);
         int node2Index = -1;
         BrateRen.U96 timeOfAfterEdge = null;
         bool isAfter = false;
         BrateRen.U96 time;
         // Without a later state, isAfter is set and the end time is the right-edge time, or the
         // current time when that is earlier. Because the fallback lookup writes into
         // timeOfAfterEdge, timeOfLastNode is not moved to that earlier state.
         if (Gasket.GetVariableStateByTime(scopeChannel.TargetIndex, timeOfLastNode, GasketNodeRoundTime.GNRT_ROUND_LATER, nodeNum, ref node2Index, ref afterValue, ref timeOfAfterEdge, false, out eTemp) != PASSFAIL.PASS)
            {
            if (Gasket.GetVariableStateByTime(scopeChannel.TargetIndex, timeOfLastNode, GasketNodeRoundTime.GNRT_ROUND_EARLIER, nodeNum, ref node2Index, ref afterValue, ref timeOfAfterEdge, false, out eTemp) == PASSFAIL.FAIL)
               return; // a valid first node must exist to get here, so this is a bug that's ignored...
            isAfter = true;
            
            Gasket.GetCurrentTime(out time);
            if (time < timeOfLastNode)
               timeOfLastNode = time;
            }
         else
            {
            timeOfLastNode = timeOfAfterEdge;
            }

         stopX = (int)GetXFromTime(timeOfLastNode);

         // work through the rest of the nodes to draw, remmebering the last drawn
         // node because the design presumes data drawing operates on a edge's
         // values, not an edge's values with respect to previous state
         int lastTimeX;
         if (isBefore)
            {
            time = _lftSideTime + (_lftSideTime - timeOfFirstNode);
            lastTimeX = 2 * _scopeRect.Left - (int)GetXFromTime(time);
            }
         else
            {
            lastTimeX = (int)GetXFromTime(timeOfFirstNode);
            }
         int lastDataY = nState_chanBtm - (int)(((beforeValue - lows) / (high - lows)) * nState_chanHeight);

         BrateRen.U96 timeOfAfterBefore = new BrateRen.U96();
         int n = index;
         while (n != node2Index)
            {
            // prevValue is the value held during the segment that ends at the state about to be
            // read.
            float prevValue = beforeValue;

            if (Gasket.GetVariableState(scopeChannel.TargetIndex, GasketNodeNextIndex.GNNI_NEXT, nodeNum, ref n, ref beforeValue, ref timeOfAfterBefore) == PASSFAIL.FAIL)
               {
               Gasket.Bug("Scope's analog paint loop entered with invalid bounds???");
               break;
               }

            int lastX = lastTimeX;
            int lastY = lastDataY;
            lastTimeX = (int)GetXFromTime(timeOfAfterBefore);

            lastDataY = nState_chanBtm - (int)(((beforeValue - lows) / (high - lows)) * nState_chanHeight);

            if (lastX != lastTimeX || lastY != lastDataY)
               {
               Pen tmpPen = pen;
               // Enumerated values pick a pen by value modulo DISCRETE_ENUM_COLOR_CNT, so value 12
               // uses pen 2. The vertical edge always uses the channel's own pen.
               if (scopeChannel.DataType == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
                  {
                  tmpPen = _discreteEnumPen[(uint)prevValue % DISCRETE_ENUM_COLOR_CNT];
                  }
               // An invalid held value draws no horizontal line. The vertical is drawn only when
               // both sides of the step are valid.
               if (prevValue != DN_INVALID_VALUE)
                  g.DrawLine(tmpPen, lastX, lastY, lastTimeX, lastY);
               if (prevValue != DN_INVALID_VALUE && beforeValue != DN_INVALID_VALUE)
                  g.DrawLine(pen, lastTimeX, lastY, lastTimeX, lastDataY);
               }
            }


         // draw the last data value out to the end of the available data
         if (isAfter && beforeValue != DN_INVALID_VALUE)
            {
            Pen tmpPen = pen;
            if (scopeChannel.DataType == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
               {
               tmpPen = _discreteEnumPen[(uint)beforeValue % DISCRETE_ENUM_COLOR_CNT];
               }
            g.DrawLine(tmpPen, lastTimeX, lastDataY, stopX, lastDataY);
            }
         }

      /// <summary>
      /// Tracks the pointer: it picks the pointer shape used later by EvMouseDown and EvMouseHover,
      /// keeps drags confined to their regions, applies live range and cursor changes, and rewrites
      /// the mouse and cursor labels. Label-sourced events only choose between the drag-ready and
      /// default pointers.
      /// </summary>
      public void EvMouseMove(object sender, MouseEventArgs ea)
         {
         if (_mouse_reentrance_flag == 0)
            _mouse_reentrance_flag = 1;
         else
            return;

         // Over a label, the drag-ready pointer appears only when that label's time can be
         // dragged. Exceptions are reported through Gasket.Bug rather than thrown.
         if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_OFF && sender != _tabPage)
            {
            bool valCheckFlag = false;
            try
               {
               if (sender is Label lab)
                  {
                  if (FindMyStaticTime(ref lab, out var time, out valCheckFlag, out var value, out var valueUnits, out var valueValid) == PASSFAIL.PASS)
                     {
                     if (valCheckFlag)
                        _tabPage.Cursor = new Cursor(new MemoryStream(Properties.Resources.CursorReadyDrag));
                     }
                  }
               }
            catch (Exception ex)
               {
               Gasket.Bug(ex.Message + " ID-8B32F7B7");
               }
            if (!valCheckFlag)
               {
               _tabPage.Cursor = Cursors.Default;
               }
            }
         else if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_OFF)
            {
            // A 4-pixel strip just left of the scope area, alongside it vertically, is the name
            // column splitter.
            if (ea.Location.X < _scopeRect.Left
            &&  ea.Location.X >= _scopeRect.Left - 4
            &&  ea.Location.Y >= _scopeRect.Top
            &&  ea.Location.Y <= _scopeRect.Bottom)
               {
               _tabPage.Cursor = Cursors.VSplit;
               }
            else
               {
               bool chanCursor = false;
               bool rangeCursor = false;

               // is the mouse pointer hovering over a channel splitter?
               if (ea.Location.Y <= _scopeRect.Bottom)
                  {
                  int lftCurs = GetLftCursorX();
                  int rhtCurs = GetRghtCursorX();

                  // Splitter and range hits are tested only when the pointer is more than 10
                  // pixels from both cursors, so pressing near a cursor always grabs the cursor.
                  if (Math.Abs(ea.Location.X - lftCurs) > DISCRETE_ENUM_COLOR_CNT
                  && Math.Abs(ea.Location.X - rhtCurs) > DISCRETE_ENUM_COLOR_CNT)
                     {
                     for (int i = GetFirstChan(); i < GetFirstChan() + GetNumChans(); i++)
                        {
                        // The pointer within 2 pixels of a visible channel's bottom edge arms a
                        // height drag of that channel.
                        if (ea.Location.X > _scopeRect.Left
                        &&  ea.Location.X < _scopeRect.Right
                        &&  ea.Location.Y > _scopeChanList[i].GetBtm() - 2
                        &&  ea.Location.Y < _scopeChanList[i].GetBtm() + 2)
                           {
                           chanCursor = true;
                           _dragChanHeightNum = i;
                           _tabPage.Cursor = Cursors.HSplit;
                           break;
                           }

                        // hovering over the bottom edge of a channel that extends past the scope area?
                        if (ea.Location.X > _scopeRect.Left
                        &&  ea.Location.X < _scopeRect.Right
                        &&  _scopeChanList[i].GetBtm() > _scopeRect.Bottom
                        &&  ea.Location.Y >= _scopeRect.Bottom - 2
                        &&  _scopeRect.Bottom - _scopeChanList[i].GetTop() > MIN_CHAN_HEIGHT)
                           {
                           chanCursor = true;
                           _dragChanHeightNum = i;
                           _tabPage.Cursor = Cursors.HSplit;
                           break;
                           }

                        // hovering over analog waveform range labels?
                        if (_scopeChanList[i].IsAnalog || _scopeChanList[i].IsDiscrete)
                           {
                           // Range handles sit in the 40 pixels beside the left scope edge. A
                           // 5-pixel band just above the edge from GetMinRangeLabelTopEdge arms
                           // _dragMinRange; a band just below the edge from
                           // GetMaxRangeLabelBottomEdge arms _dragMaxRange.
                           if (ea.Location.X > _scopeRect.Left
                           &&  ea.Location.X <= _scopeRect.Left + 40)
                              {
                              // over the top range?
                              if (ea.Location.Y >= _scopeChanList[i].GetMinRangeLabelTopEdge() - 5
                              &&  ea.Location.Y < _scopeChanList[i].GetMinRangeLabelTopEdge())
                                 {
                                 rangeCursor = true;
                                 _tabPage.Cursor = Cursors.NoMoveVert;
                                 _dragRangeNum = i;
                                 _dragMinRange = true;
                                 _dragMaxRange = false;
                                 break;
                                 }

                              // over the bottom range?
                              if (ea.Location.Y > _scopeChanList[i].GetMaxRangeLabelBottomEdge()
                              &&  ea.Location.Y <= _scopeChanList[i].GetMaxRangeLabelBottomEdge() + 5)
                                 {
                                 rangeCursor = true;
                                 _tabPage.Cursor = Cursors.NoMoveVert;
                                 _dragRangeNum = i;
                                 _dragMinRange = false;
                                 _dragMaxRange = true;
                                 break;
                                 }
                              }
                           }

                        // Channels lie top to bottom in index order, so the scan stops at the
                        // first channel whose bottom is below the pointer.
                        if (ea.Location.Y < _scopeChanList[i].GetBtm())
                           break;
                        }
                     }
                  }

               if (!chanCursor && !rangeCursor)
                  _tabPage.Cursor = Cursors.Default;

               // Moves of two pixels or less do not restart hover tracking, so the tooltip is not
               // reset by small jitter.
               if (Math.Abs(ea.Location.X - _lastMousePos.X) > 2 || Math.Abs(ea.Location.Y - _lastMousePos.Y) > 2) 
                  {
                  _lastMousePos = ea.Location;
                  SendMessage((sender as TabPage).Handle, WM_MOUSELEAVE, IntPtr.Zero, IntPtr.Zero);
                  }
               }
            }

         Point mousePoint;
         // Label events carry label-relative coordinates, so for them the position is recomputed
         // in tab page coordinates.
         if (sender == _tabPage) // event raised from this application tabpage
            mousePoint = ea.Location;
         else // event raised from outside this application tabpage
            mousePoint = _tabPage.PointToClient(Control.MousePosition);

         if (!_scopeRect.Contains(mousePoint))
            {
            // While a cursor is dragged, the system pointer is moved back onto the scope area
            // whenever it leaves, which keeps the cursor time within the view.
            if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_RHT || _dragCursor == DRAG_CURSOR.DRAG_CURSOR_LFT)
               {
               bool didOOB = false;
               if (mousePoint.X < _scopeRect.Left)
                  {
                  didOOB = true;
                  mousePoint.X = _scopeRect.Left;
                  }
               else if (mousePoint.X > _scopeRect.Right)
                  {
                  didOOB = true;
                  mousePoint.X = _scopeRect.Right;
                  }

               if (mousePoint.Y < _scopeRect.Top)
                  {
                  didOOB = true;
                  mousePoint.Y = _scopeRect.Top;
                  }
               else if (mousePoint.Y > _scopeRect.Bottom)
                  {
                  didOOB = true;
                  mousePoint.Y = _scopeRect.Bottom;
                  }

               if (didOOB)
                  Cursor.Position = _tabPage.PointToScreen(mousePoint);
               }
            }

         // Width drags keep x between MIN_CHAN_WIDTH and the scope's right edge, which is the
         // value EvMouseUp will store as the column width.
         if (_dragCursor == DRAG_CURSOR.DRAG_CHAN_WIDTH)
            {
            bool didOOB = false;
            if (mousePoint.X < MIN_CHAN_WIDTH)
               {
               didOOB = true;
               mousePoint.X = MIN_CHAN_WIDTH;
               }
            else if (mousePoint.X > _scopeRect.Right)
               {
               didOOB = true;
               mousePoint.X = _scopeRect.Right;
               }
            if (mousePoint.Y < _scopeRect.Top)
               {
               didOOB = true;
               mousePoint.Y = _scopeRect.Top;
               }
            else if (mousePoint.Y > _scopeRect.Bottom)
               {
               didOOB = true;
               mousePoint.Y = _scopeRect.Bottom;
               }

            if (didOOB)
               Cursor.Position = _tabPage.PointToScreen(mousePoint);
            }
         else if (_dragCursor == DRAG_CURSOR.DRAG_CHAN_HEIGHT)
            {
            bool didOOB = false;
            if (mousePoint.X < _scopeRect.Left)
               {
               didOOB = true;
               mousePoint.X = _scopeRect.Left;
               }
            else if (mousePoint.X > _scopeRect.Right)
               {
               didOOB = true;
               mousePoint.X = _scopeRect.Right;
               }
            if (mousePoint.Y < _scopeChanList[_dragChanHeightNum].GetTop() + MIN_CHAN_HEIGHT)
               {
               didOOB = true;
               mousePoint.Y = _scopeChanList[_dragChanHeightNum].GetTop() + MIN_CHAN_HEIGHT;
               }
            else if (mousePoint.Y > _scopeRect.Bottom)
               {
               didOOB = true;
               mousePoint.Y = _scopeRect.Bottom;
               }

            if (didOOB)
               Cursor.Position = _tabPage.PointToScreen(mousePoint);
            }
         else if (_dragCursor == DRAG_CURSOR.DRAG_CHAN_RANGE)
            {
            bool didOOB = false;
            if (mousePoint.X < _scopeRect.Left)
               {
               didOOB = true;
               mousePoint.X = _scopeRect.Left;
               }
            else if (mousePoint.X > _scopeRect.Right)
               {
               didOOB = true;
               mousePoint.X = _scopeRect.Right;
               }
            if (mousePoint.Y < _scopeChanList[_dragRangeNum].GetTop())
               {
               didOOB = true;
               mousePoint.Y = _scopeChanList[_dragRangeNum].GetTop();
               }
            else if (mousePoint.Y > _scopeChanList[_dragRangeNum].GetBtm())
               {
               didOOB = true;
               mousePoint.Y = _scopeChanList[_dragRangeNum].GetBtm();
               }

            if (didOOB)
               Cursor.Position = _tabPage.PointToScreen(mousePoint);

            int lftEdge = 0;
            int rhtEdge = 0;
            // The dragged end maps linearly from its band to the range snapshot: value = (rhtEdge
            // - y) * (max - min) / (rhtEdge - lftEdge) + min. For a band 50..70 over range 0..10
            // with the pointer at 60, the value is 5. Because it always starts from the snapshot
            // taken at press, moves do not compound.
            if (_dragMinRange)
               {
               lftEdge = _scopeChanList[_dragRangeNum].GetTop();
               rhtEdge = _scopeChanList[_dragRangeNum].GetMinRangeLabelTopEdge();
               mousePoint.Y = Math.Max(lftEdge + 1, mousePoint.Y);
               }
            else if (_dragMaxRange)
               {
               lftEdge = _scopeChanList[_dragRangeNum].GetMaxRangeLabelBottomEdge();
               rhtEdge = _scopeChanList[_dragRangeNum].GetBtm();
               mousePoint.Y = Math.Min(rhtEdge - 1, mousePoint.Y);
               }

            float rangeMult = (_dragMaxRangeVal - _dragMinRangeVal) / (rhtEdge - lftEdge);
            float mouseVal = (float)((rhtEdge - mousePoint.Y) * rangeMult) + _dragMinRangeVal;

            if (_dragMinRange)
               _scopeChanList[_dragRangeNum].SetOverrideRange(_dragMaxRangeVal, mouseVal);
            else if (_dragMaxRange)
               _scopeChanList[_dragRangeNum].SetOverrideRange(mouseVal, _dragMinRangeVal);
            _scopeChanList[_dragRangeNum].UpdateRangeLabels();
            }
         else if (_dragCursor != DRAG_CURSOR.DRAG_CURSOR_OFF)
            {
            BrateRen.U96 t = GetTimeFromX((uint)mousePoint.X);

            if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_LFT)
               {
               // Pushing one cursor past the other sets the two to the same time and hands the
               // drag to the other cursor. The pointer time is then applied to whichever cursor is
               // now being dragged, so the left ≤ right order holds during the drag.
               if (_rhtCursorTime < t)
                  {
                  _lftCursorTime = new BrateRen.U96(_rhtCursorTime);
                  _dragCursor = DRAG_CURSOR.DRAG_CURSOR_RHT;
                  }
               }
            else if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_RHT)
               {
               if (t < _lftCursorTime)
                  {
                  _rhtCursorTime = new BrateRen.U96(_lftCursorTime);
                  _dragCursor = DRAG_CURSOR.DRAG_CURSOR_LFT;
                  }
               }

            if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_LFT)
               _lftCursorTime = t;
            else if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_RHT)
               _rhtCursorTime = t;
            }

         // Labels are rewritten on every move, so the mouse and cursor times follow the pointer
         // even while the dragged cursor line is not drawn.
         WriteMouseAndCursorTimes();

         _mouse_reentrance_flag = 0;
         }

      /// <summary>
      /// Sets the tooltip from the pointer shape chosen by EvMouseMove. Otherwise it shows the
      /// value of the channel under the pointer at the pointer's time. Times at or after the
      /// current simulation time show nothing, and the tip is cleared when nothing applies.
      /// </summary>
      private void EvMouseHover(object sender, System.EventArgs e)
         {
         Point mousePoint = _tabPage.PointToClient(Control.MousePosition);
         if (sender == _tabPage && (mousePoint.X > _scopeRect.Left && mousePoint.X < _scopeRect.Right))
            {
            bool wantsToolTip = false;
            if (_tabPage.Cursor == Cursors.NoMoveVert)
               {
               if (_dragMaxRange)
                  {
                  _chanNodeDataTip.SetToolTip(_tabPage, "Adjust range maximum");
                  }
               else
                  {
                  _chanNodeDataTip.SetToolTip(_tabPage, "Adjust range minimum");
                  }
               wantsToolTip = true;
               }
            else if (_tabPage.Cursor == Cursors.HSplit)
               {
               _chanNodeDataTip.SetToolTip(_tabPage, "Adjust channel height ^");
               wantsToolTip = true;
               }
            else
               {
               for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
                  {
                  if (_scopeChanList[i].Visible
                  &&  _scopeChanList[i].GetNodeNum() != -1
                  &&  mousePoint.Y > _scopeChanList[i].GetTop()
                  &&  mousePoint.Y < _scopeChanList[i].GetBtm())
                     {
                     BrateRen.U96 mouseBeforeTime = GetTimeFromX((uint)mousePoint.X);
                     BrateRen.U96 curTime;
                     Gasket.GetCurrentTime(out curTime);
                     // Analog values are looked up with extrapolation at the pointer time and
                     // shown with two decimals and the channel's unit name.
                     if (_scopeChanList[i].IsAnalog)
                        {
                        int index = -1;
                        float value = 0;
                        BrateRen.U96 timeAfterEdge = null;
                        if (mouseBeforeTime < curTime)
                           {
                           if (AnalogDataStorageMgr.GetAnalogNodeByTime(_scopeChanList[i].TargetIndex, mouseBeforeTime, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, _scopeChanList[i].GetNodeNum(), 0, ref index, ref value, ref timeAfterEdge) == PASSFAIL.PASS)
                              {
                              string hintString = value.ToString("F2") + " " + _scopeChanList[i].UnitName;
                              _chanNodeDataTip.SetToolTip(_tabPage, hintString);
                              wantsToolTip = true;
                              }
                           }
                        }
                     else if (_scopeChanList[i].IsDiscrete)
                        {
                        int lastIndex = -1;
                        float beforeValue = 0;
                        BrateRen.U96 timeOfBeforeEdge = null;
                        if (mouseBeforeTime < curTime)
                           {
                           // Discrete values come from the last state at or before the pointer
                           // time. For enumerated channels the lookup also returns a name, which
                           // is shown in place of the number when it is non-empty.
                           if (Gasket.GetVariableStateByTime(_scopeChanList[i].TargetIndex, mouseBeforeTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, _scopeChanList[i].GetNodeNum(), ref lastIndex, ref beforeValue, ref timeOfBeforeEdge, _scopeChanList[i].DataType == DISCRETE_NODE_DATA_TYPES.DN_Enumerated, out var numStr) == PASSFAIL.PASS)
                              {
                              string hintString;
                              if (beforeValue == DN_INVALID_VALUE)
                                 {
                                 hintString = "unavailable";
                                 wantsToolTip = true;
                                 }
                              else if (_scopeChanList[i].DataType == DISCRETE_NODE_DATA_TYPES.DN_Float)
                                 {
                                 hintString = beforeValue.ToString("F2");
                                 _chanNodeDataTip.SetToolTip(_tabPage, hintString);
                                 wantsToolTip = true;
                                 }
                              else if (_scopeChanList[i].DataType == DISCRETE_NODE_DATA_TYPES.DN_Integer)
                                 {
                                 hintString = ((int)beforeValue).ToString();
                                 _chanNodeDataTip.SetToolTip(_tabPage, hintString);
                                 wantsToolTip = true;
                                 }
                              else if (_scopeChanList[i].DataType == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
                                 {
                                 if (numStr != null && numStr != "")
                                    {
                                    hintString = numStr;
                                    }
                                 else
                                    {
                                    hintString = ((int)beforeValue).ToString();
                                    }
                                 _chanNodeDataTip.SetToolTip(_tabPage, hintString);
                                 wantsToolTip = true;
                                 }
                              }
                           }
                        }
                     else
                        {
                        // For digital channels the tip lists the names of the set bits in the chan
                        // state masked by the channel's ChanStateMask. A zero chan state gives no
                        // tip.
                        AshData.NodeState curState = new AshData.NodeState(_scopeChanList[i].GetNodeNum());
                        if (mouseBeforeTime < curTime
                        &&  Gasket.GetDigitalNodeByTime(_scopeChanList[i].TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeRoundTime.GNRT_ROUND_EARLIER, true, ref mouseBeforeTime, ref curState) == PASSFAIL.PASS
                        &&  curState.ReadChanState() != 0)
                           {
                           uint chanMask = curState.ReadChanState() & _scopeChanList[i].ChanStateMask;
                           string hintString = "";
                           for (int j = 0; j < 8; j++)
                              {
                              if (((1 << j) & chanMask) != 0)
                                 {
                                 hintString += _chanNodeDataText[j];
                                 chanMask &= ~((uint)1 << j);
                                 if (chanMask == 0)
                                    break;
                                 hintString += ", ";
                                 }
                              }
                           _chanNodeDataTip.SetToolTip(_tabPage, hintString);
                           wantsToolTip = true;
                           }
                        }
                     }
                  }
               }
            if (!wantsToolTip)
               _chanNodeDataTip.SetToolTip(_tabPage, "");
            }
         }

      /// <summary>
      /// Handles presses. A left press starts a drag, chosen by pointer shape, by position inside
      /// the scope, or by the label under the pointer, or it selects a channel in the name column.
      /// A right press inside the scope runs the simulation to the clicked time.
      /// </summary>
      public void EvMouseDown(object sender, MouseEventArgs ea)
         {
         // insure the tab control switches controllers but does not report as hotkeys
         // like ctrl-u so the HandleOptionsMenu will switch cases
         TabControl parent = _tabPage.Parent as TabControl;
         // Selecting or focusing the tab page ensures the arrow keys and HandleOptionsMenuClick
         // apply to this window.
         if (parent != null && parent.SelectedTab != this._tabPage)
            {
            _tabPage.Select();
            }
         else
            {
            if (_tabPage != null)
               _tabPage.Focus();
            }

         if (ea.Button == MouseButtons.Left)
            {
            // Drag modes follow the pointer shape that the last EvMouseMove chose, so the press
            // acts on the same splitter or range handle the user saw highlighted.
            if (_tabPage.Cursor == Cursors.VSplit)
               {
               _dragChanWidthX = ea.Location.X;
               _dragCursor = DRAG_CURSOR.DRAG_CHAN_WIDTH;
               return;
               }
            else if (_tabPage.Cursor == Cursors.HSplit)
               {
               _dragChanHeightY = ea.Location.Y;
               _dragCursor = DRAG_CURSOR.DRAG_CHAN_HEIGHT;
               return;
               }
            else if (_tabPage.Cursor == Cursors.NoMoveVert)
               {
               _dragCursor = DRAG_CURSOR.DRAG_CHAN_RANGE;
               // The range is snapshotted now. Every later move computes the new end from this
               // fixed pair.
               _scopeChanList[_dragRangeNum].GetRange(out _dragMaxRangeVal, out _dragMinRangeVal);
               return;
               }

            if (_scopeRect.Contains(ea.Location))
               {
               _tabPage.Cursor = new Cursor(new MemoryStream(Properties.Resources.CursorInScope));

               int curX;
               // Comparing 2x with the sum of the cursor x values picks the nearer cursor. With
               // cursors at 200 and 400, a press at 299 drags the left cursor and one at 300 drags
               // the right.
               if (2 * ea.Location.X < GetLftCursorX() + GetRghtCursorX())
                  {
                  // drag whichever cursor is closer to the mouse
                  _dragCursor = DRAG_CURSOR.DRAG_CURSOR_LFT;
                  curX = GetLftCursorX();
                  }
               else
                  {
                  _dragCursor =  DRAG_CURSOR.DRAG_CURSOR_RHT;
                  curX = GetRghtCursorX();
                  }

               // Invalidating a 4-pixel strip around the grabbed cursor erases its line, since
               // paint skips the dragged cursor.
               if (_scopeRect.Contains(curX, _scopeRect.Top + 1))
                  {
                  _tabPage.Invalidate(new Rectangle(curX - 2, _scopeRect.Top, 4, _scopeRect.Height));
                  _tabPage.Update();
                  }
               return;
               }
            else
               {
               // outside of scope rect... check for the select channel bracket display nearest mouse click,
               // label clicking or nothing...
               if (sender == _tabPage)
                  {
                  // A press in the name column selects the first visible channel whose bottom is
                  // at or below the pointer, then repaints to move the bracket.
                  if (ea.Location.X < _scopeRect.Left && ea.Location.Y < _scopeRect.Bottom)
                     {
                     // look through all the channels for a bracket to draw
                     for (int i = GetFirstChan(); i < GetFirstChan() + GetNumChans(); i++)
                        {
                        if (ea.Location.Y <= _scopeChanList[i].GetBtm())
                           {
                           _selChanNum = i;
                           _tabPage.Invalidate();
                           if (_scopeChanList[_selChanNum].IsAnalog || _scopeChanList[_selChanNum].IsDiscrete)
                              _autoRangeViewBtn.Enabled = true;
                           else
                              _autoRangeViewBtn.Enabled = false;
                           break;
                           }
                        }
                     return;
                     }
                  }

               // see if hovering over an X time indicator
               try
                  {
                  bool valueValid = false;
                  // Pressing a label whose time is draggable starts a DRAG_TIME drag carrying that
                  // time.
                  if (sender is Label lab)
                     {
                     if (FindMyStaticTime(ref lab, out var time, out valueValid, out var value, out var valueUnits, out var valueIsDoubleClickable) == PASSFAIL.PASS)
                        {
                        if (valueValid)
                           {
                           _tabPage.Cursor = new Cursor(new MemoryStream(Properties.Resources.CursorDragging));
                           _dragTime = time;
                           _dragCursor = DRAG_CURSOR.DRAG_TIME;
                           }
                        }
                     }
                  }
               catch (Exception ex)
                  {
                  Gasket.Bug(ex.Message + " ID-E548DE4B");
                  }
               }
            }

         if (ea.Button == MouseButtons.Right)
            {
            // ignore if past scope window
            MainForm._stopWatch1.ResetAndStart();
            // Right presses outside the scope area leave the default popup in place.
            if (!_scopeRect.Contains(ea.Location))
               return;

            _hiddenContextMenuEnabled = true;

            _tabPage.ContextMenuStrip = _hiddenContextMenu;

            BrateRen.U96 gotoTime = GetTimeFromX((uint)ea.Location.X);
            DoGotoTime(gotoTime);
            }
         }

      /// <summary>
      /// Commits the drag started in EvMouseDown. Width and height drags rebuild the layout. Cursor
      /// drags set the time under a release point held just inside the scope. Time drags apply the
      /// carried time to the label or scope position where they end. The drag mode is then cleared
      /// and the page fully repainted.
      /// </summary>
      private void EvMouseUp(object sender, MouseEventArgs e)
         {
         if (e.Button == MouseButtons.Left)
            {
            if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_OFF)
               return;

            Point endPoint;
            if (sender == _tabPage)
               endPoint = e.Location; // event raised from this application tabpage
            else
               endPoint = _tabPage.PointToClient(Control.MousePosition); // event raised from outside this application tabpage

            if (_dragCursor == DRAG_CURSOR.DRAG_CHAN_WIDTH)
               {
               // EvMouseMove has already held the pointer between MIN_CHAN_WIDTH and the scope's
               // right edge, so the stored width stays in that range.
               _chan_width = endPoint.X;
               BuildWindow(-1, false);
               }
            else if (_dragCursor == DRAG_CURSOR.DRAG_CHAN_HEIGHT)
               {
               _scopeChanList[_dragChanHeightNum].MinHeight = endPoint.Y - _scopeChanList[_dragChanHeightNum].GetTop();
               BuildWindow(-1, false);
               }
            else // otherwise it's one of the cursors
               {
               // The release x is held one pixel inside the scope edges so the cursor time stays
               // within the view.
               int clipX;
               if (endPoint.X <= _scopeRect.Left)
                  clipX = _scopeRect.Left + 1;
               else if (endPoint.X >= _scopeRect.Right)
                  clipX = _scopeRect.Right - 1;
               else
                  clipX = endPoint.X;

               if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_LFT)
                  {
                  _selCursorNum = 0;
                  _lftCursorTime = GetTimeFromX((uint)clipX);
                  }
               else if (_dragCursor == DRAG_CURSOR.DRAG_CURSOR_RHT)
                  {
                  _selCursorNum = 1;
                  _rhtCursorTime = GetTimeFromX((uint)clipX);
                  }
               else if (_dragCursor == DRAG_CURSOR.DRAG_TIME 
               && _scopeRect.Contains(endPoint))
                  {
                  // A time dropped on the scope area that lies outside the view is first brought
                  // into view. The previous view goes to _zoomBack.
                  if (_dragTime < _lftSideTime || _lftSideTime + _timeWidth < _dragTime)
                     {
                     _zoomBack.Push(_lftSideTime, _timeWidth);
                     PutTimeIntoView(_dragTime);
                     }
                  }

               // sometimes the cursors are swazzled, correct that here
               if (_rhtCursorTime < _lftCursorTime)
                  {
                  BrateRen.U96 tTime = new BrateRen.U96(_lftCursorTime);
                  _lftCursorTime = _rhtCursorTime;
                  _rhtCursorTime = tTime;
                  }

               if (_dragCursor == DRAG_CURSOR.DRAG_TIME)
                  {
                  Label mb;
                  if (!_scopeRect.Contains(endPoint) && FindMyStaticFromPoint(_tabPage.PointToScreen(endPoint), out mb) == PASSFAIL.PASS)
                     {
                     // Dropping on the left time label makes the dragged time the new left edge.
                     if (mb == _timeLeftText && _lftSideTime != _dragTime)
                        {
                        _zoomBack.Push(_lftSideTime, _timeWidth);
                        _lftSideTime = _dragTime;
                        }
                     else if (mb == _timeRightText)
                        {
                        // moving the right time right will only change the width, not
                        // the left time
                        if (_dragTime <= _timeWidth || _lftSideTime != _dragTime - _timeWidth)
                           {
                           _zoomBack.Push(_lftSideTime, _timeWidth);
                           if (_dragTime <= _timeWidth)
                              _timeWidth = _dragTime;
                           _lftSideTime = _dragTime - _timeWidth;
                           }
                        }
                     else if (mb == _cursorLeftText)
                        {
                        _lftCursorTime = _dragTime;
                        }
                     else if (mb == _cursorRightText)
                        {
                        _rhtCursorTime = _dragTime;
                        }
                     else if (mb == _currentTimeText)
                        {
                        DoGotoTime(_dragTime);
                        }

                     UnswazzleCursors();
                     BuildWindow(-1, false);
                     }
                  else if (_scopeRect.Contains(endPoint))
                     {
                     DoGotoTime(_dragTime);

                     UnswazzleCursors();
                     BuildWindow(-1, false);
                     }
                  }
               } // else - drag cursor

            _dragCursor = DRAG_CURSOR.DRAG_CURSOR_OFF;
            _tabPage.Cursor = Cursors.Default;
            _tabPage.Invalidate();
            _tabPage.Update();
            }
         else if (e.Button == MouseButtons.Right)
            {
            // Puts the default popup back after a right-click that installed the empty one.
            if (_hiddenContextMenuEnabled)
               _tabPage.ContextMenuStrip = TabPageInfo._form.DefaultPopupMenu;
            _hiddenContextMenuEnabled = false;
            }
         }

      /// <summary>
      /// Double-clicking a label whose time is draggable runs the simulation to that time.
      /// </summary>
      private void EvMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs ea)
         {
         if (ea.Button == MouseButtons.Left)
            {
            // see if hovering over an X time indicator
            try
               {
               bool isDraggable = false;
               if (sender is Label lab)
                  {
                  if (FindMyStaticTime(ref lab, out var time, out isDraggable, out var value, out var valueUnits, out var valueValid) == PASSFAIL.PASS)
                     {
                     if (isDraggable)
                        DoGotoTime(time);
                     }
                  }
               }
            catch (Exception ex)
               {
               Gasket.Bug(ex.Message + " ID-79717310");
               }
            }
         }

      /// <summary>
      /// Moves the selection one channel up or down, clamped to 0..29, and scrolls so it stays
      /// visible. When moving below the last visible channel, the new first channel is sel -
      /// visible count + 1: with 7 visible and channel 7 selected from first 0, the first becomes
      /// 1.
      /// </summary>
      private void EvUpDownKey(bool upKey)
         {
         _selChanNum = upKey
            ? _selChanNum - 1
            : _selChanNum + 1;
         _selChanNum = AshUtil.MinMaxInt(0, _selChanNum, NUM_SCOPE_CHANNELS - 1);

         if (_selChanNum < GetFirstChan())
            {
            // SetFirstChan's Value change already rebuilds through EvScrollVertValue when the
            // value differs; the explicit call rebuilds regardless.
            SetFirstChan(_selChanNum);
            BuildWindow(-1, false);
            }
         else if (_selChanNum > GetLastChan())
            {
            SetFirstChan(_selChanNum - GetNumChans() + 1);
            BuildWindow(-1, false);
            }

         _tabPage.Invalidate();

         if (_scopeChanList[_selChanNum].IsAnalog || _scopeChanList[_selChanNum].IsDiscrete)
            _autoRangeViewBtn.Enabled = true;
         else
            _autoRangeViewBtn.Enabled = false;
         }

      /// <summary>
      /// Switches the active cursor, clamped, so repeated left presses stay on cursor 0 and
      /// repeated right presses stay on cursor 1.
      /// </summary>
      private void EvLftRhtFieldKey(bool lftKey)
         {
         // change the selected field
         _selCursorNum = lftKey
            ? _selCursorNum - 1
            : _selCursorNum + 1;
         _selCursorNum = AshUtil.MinMaxInt(0, _selCursorNum, 1);

         _tabPage.Invalidate();
         }

      /// <summary>
      /// Snaps the active cursor to the selected channel's previous or next transition, then
      /// scrolls it into view and repaints. With transitions at 10, 20 and 30 and the cursor at 20,
      /// right gives 30 and left gives 10. Analog channels are ignored.
      /// </summary>
      private void EvLftRhtKey(bool lftKey)
         {
         // don't do anything for analog waveforms
         if (_scopeChanList[_selChanNum].IsAnalog)
            return;

         BrateRen.U96 orgTime = (_selCursorNum == 0)
            ? new BrateRen.U96(_lftCursorTime)
            : new BrateRen.U96(_rhtCursorTime);
         int nodeIndex = _scopeChanList[_selChanNum].GetNodeNum();
         GasketNodeRoundTime rnd = lftKey
            ? GasketNodeRoundTime.GNRT_ROUND_EARLIER
            : GasketNodeRoundTime.GNRT_ROUND_LATER;

         if (_scopeChanList[_selChanNum].IsDiscrete)
            {
            int lastIndex = -1;
            float beforeValue = 0;
            BrateRen.U96 timeOfBeforeEdge = null;
            if (Gasket.GetVariableStateByTime(_scopeChanList[_selChanNum].TargetIndex, orgTime, rnd, nodeIndex, ref lastIndex, ref beforeValue, ref timeOfBeforeEdge, false, out var eTemp) != PASSFAIL.PASS)
               {
               // if the node didn't exist and we're forcing to the left, there could be a node on the right
               if (!lftKey || Gasket.GetVariableStateByTime(_scopeChanList[_selChanNum].TargetIndex, orgTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, nodeIndex, ref lastIndex, ref beforeValue, ref timeOfBeforeEdge, false, out eTemp) != PASSFAIL.PASS)
                  return;
               }

            // if we're going to the left (down) this node could be before the current cursor...skip ahead
            if (lftKey == false)
               {
               // The forward lookup can return a state at the cursor itself, so states are stepped
               // forward until one lies strictly later. If none does, the cursor moves to the
               // current time.
               while (timeOfBeforeEdge <= orgTime)
                  {
                  if (Gasket.GetVariableState(_scopeChanList[_selChanNum].TargetIndex, GasketNodeNextIndex.GNNI_NEXT, nodeIndex, ref lastIndex, ref beforeValue, ref timeOfBeforeEdge) != PASSFAIL.PASS)
                     break;
                  }

               if (orgTime < timeOfBeforeEdge)
                  {
                  orgTime = timeOfBeforeEdge;
                  }
               else
                  {
                  BrateRen.U96 curTime;
                  Gasket.GetCurrentTime(out curTime);
                  orgTime = curTime;
                  }

               if (_selCursorNum == 0)
                  _lftCursorTime = orgTime;
               else
                  _rhtCursorTime = orgTime;
               }
            else
               {
               bool bail = false;
               // Going back, states are stepped backward until one lies strictly before the
               // cursor. If the start of data is reached first, nothing moves.
               while (orgTime <= timeOfBeforeEdge)
                  {
                  if (Gasket.GetVariableState(_scopeChanList[_selChanNum].TargetIndex, GasketNodeNextIndex.GNNI_PREVIOUS, nodeIndex, ref lastIndex, ref beforeValue, ref timeOfBeforeEdge) != PASSFAIL.PASS)
                     {
                     bail = true;
                     break;
                     }
                  }

               if (bail)
                  return;

               if (_selCursorNum == 0)
                  _lftCursorTime = timeOfBeforeEdge;
               else
                  _rhtCursorTime = timeOfBeforeEdge;
               }

            }
         else // otherwise a digital channel
            {
            AshData.NodeState nodeState = new AshData.NodeState(nodeIndex);
            BrateRen.U96 curTime;
            Gasket.GetCurrentTime(out curTime);

            // Digital snapping walks the real data with the channel's state mask. orgTime is
            // passed by ref to GetNodeByTime, so it may come back changed before the comparisons
            // below.
            int stateMask = (int)_scopeChanList[_selChanNum].ChanStateMask;
            bool doBehavior = stateMask != 0;
            if (Gasket.GetDigitalNodeByTime(_scopeChanList[_selChanNum].TargetIndex, GasketNodeDataType.GNDT_REAL, rnd, doBehavior, ref orgTime, ref nodeState) != PASSFAIL.PASS)
               {
               // if the node didn't exist and we're forcing to the left, there could be a node on the right
               if (!lftKey || Gasket.GetDigitalNodeByTime(_scopeChanList[_selChanNum].TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeRoundTime.GNRT_ROUND_EARLIER, doBehavior, ref orgTime, ref nodeState) != PASSFAIL.PASS)
                  return;
               }

            // if we're going to the left (down) this node could be before the current cursor...skip ahead
            if (lftKey == false)
               {
               while (nodeState.ReadTime() <= orgTime)
                  {
                  if (Gasket.GetNodeByIndex(_scopeChanList[_selChanNum].TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeNextIndex.GNNI_NEXT, stateMask, ref nodeState) != PASSFAIL.PASS)
                     break;
                  }

               if (orgTime < nodeState.ReadTime())
                  {
                  orgTime = nodeState.ReadTime();
                  }
               else
                  {
                  orgTime = curTime;
                  }

               if (_selCursorNum == 0)
                  _lftCursorTime = orgTime;
               else
                  _rhtCursorTime = orgTime;
               }
            else
               {
               bool bail = false;
               while (orgTime <= nodeState.ReadTime())
                  {
                  if (Gasket.GetNodeByIndex(_scopeChanList[_selChanNum].TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeNextIndex.GNNI_PREVIOUS, stateMask, ref nodeState) != PASSFAIL.PASS)
                     {
                     bail = true;
                     break;
                     }
                  }

               if (bail)
                  return;

               orgTime = nodeState.ReadTime();

               if (_selCursorNum == 0)
                  _lftCursorTime = orgTime;
               else
                  _rhtCursorTime = orgTime;
               }
            }

         // The cursor may have landed outside the view. Its time is brought 10% inside the nearer
         // edge, then the cursor order is restored.
         PutTimeIntoView(orgTime);

         UnswazzleCursors();
         _tabPage.Invalidate();
         _tabPage.Update();
         }

      /// <summary>
      /// Copies the selected channel's height to every assigned channel of the same kind. Analog
      /// and discrete channels count as one kind and digital as the other. The layout is then
      /// rebuilt with the first channel kept.
      /// </summary>
      private void EvEqualKey()
         {
         // set all to the height of the selected channel
         int newHeight = _scopeChanList[_selChanNum].MinHeight;
         if (_scopeChanList[_selChanNum].IsAnalog || _scopeChanList[_selChanNum].IsDiscrete)
            {
            for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
               {
               if (_scopeChanList[i].GetNodeNum() != -1)
                  {
                  if (_scopeChanList[i].IsAnalog || _scopeChanList[i].IsDiscrete)
                     _scopeChanList[i].MinHeight = newHeight;
                  }
               }
            }
         else
            {
            for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
               {
               if (_scopeChanList[i].GetNodeNum() != -1)
                  {
                  if (!_scopeChanList[i].IsAnalog && !_scopeChanList[i].IsDiscrete)
                     _scopeChanList[i].MinHeight = newHeight;
                  }
               }
            }
         BuildWindow(GetFirstChan(), true);
         }

      /// <summary>
      /// Each wheel event moves the selection by exactly one channel, however large Delta is.
      /// </summary>
      private void EvMouseWheel(object sender, MouseEventArgs e)
         {
         if (e.Delta > 0)
            {
            EvUpDownKey(true);
            }
         else if (e.Delta < 0)
            {
            EvUpDownKey(false);
            }
         }

      /// <summary>
      /// Marking the arrow and plus keys as input keys stops Windows Forms from using them for
      /// focus navigation, so they reach these handlers. With Ctrl held, left and right switch the
      /// active cursor instead of snapping it.
      /// </summary>
      private void EvPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
         {
         switch (e.KeyCode)
            {
            case System.Windows.Forms.Keys.Down:
               e.IsInputKey = true;
               EvUpDownKey(false);
               break;
            case System.Windows.Forms.Keys.Up:
               e.IsInputKey = true;
               EvUpDownKey(true);
               break;
            case System.Windows.Forms.Keys.Left:
               e.IsInputKey = true;
               if (e.Control)
                  EvLftRhtFieldKey(true);
               else
                  EvLftRhtKey(true);
               break;
            case System.Windows.Forms.Keys.Right:
               e.IsInputKey = true;
               if (e.Control)
                  EvLftRhtFieldKey(false);
               else
                  EvLftRhtKey(false);
               break;
            case System.Windows.Forms.Keys.Oemplus:
               e.IsInputKey = true;
               EvEqualKey();
               break;
            default:
               break;
            }
         }

      /// <summary>
      /// Keeps the current first channel on resize, while more or fewer channels become visible
      /// below it.
      /// </summary>
      private void EvSizeChanged(object sender, EventArgs e)
         {
         BuildWindow(GetFirstChan(), true);
         }

      /// <summary>
      /// Opens the modal setup dialog for the clicked channel slot. A minimized main form is
      /// restored first so the dialog can be seen.
      /// </summary>
      private void EvChanSelect(object sender, EventArgs e)
         {
         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            if (sender == _scopeChanList[i])
               {
               // resurrect MainForm and Logic Analyzer window if it was minimzed, otherwise we can't bring it into view
               if (MainForm.Form.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                  {
                  MainForm.Form.RestoreFromMinimzied(MainForm.Form);
                  }

               LogicAnalyzerChannelDlg dlg = new LogicAnalyzerChannelDlg(TabPageInfo._form, this, _scopeChanList[i]);
               dlg.ShowDialog();

               // manual focus loss because the logic analyzer window has been minimized
               _tabPage.Focus();
               _tabPage.Invalidate();
               break;
               }
            }
         }

      private void EvGarvevanHit(object sender, EventArgs e)
         {
         _tabPage.Focus();
         _tabPage.Invalidate();
         }

      /// <summary>
      /// Menu commands reuse the button click handlers or the keyboard handlers, so each action
      /// behaves the same from any input. Unknown senders are reported through Gasket.Bug.
      /// </summary>
      private void HandleOptionsMenuClick(object sender, EventArgs e)
         {
         if (sender == TabPageInfo._form.zoomTimeInToolStripMenuItem)
            {
            _zoomInBtn.PerformClick();
            }
         else if (sender == TabPageInfo._form.zoomTimeOutToolStripMenuItem)
            {
            _zoomOutBtn.PerformClick();
            }
         else if (sender == TabPageInfo._form.zoomTimeCursorsToolStripMenuItem)
            {
            _zoomCursorsBtn.PerformClick();
            }
         else if (sender == TabPageInfo._form.autoMinMaxViewToolStripMenuItem)
            {
            _autoRangeViewBtn.PerformClick();
            }
         else if (sender == TabPageInfo._form.activateLeftCursorToolStripMenuItem)
            {
            EvLftRhtFieldKey(true);
            }
         else if (sender == TabPageInfo._form.activateRightCursorToolStripMenuItem)
            {
            EvLftRhtFieldKey(false);
            }
         else if (sender == TabPageInfo._form.selectAboveToolStripMenuItem)
            {
            EvUpDownKey(true);
            }
         else if (sender == TabPageInfo._form.selectBelowWaveformToolStripMenuItem)
            {
            EvUpDownKey(false);
            }
         else if (sender == TabPageInfo._form.snapToEarlierToolStripMenuItem)
            {
            EvLftRhtKey(true);
            }
         else if (sender == TabPageInfo._form.snapToLaterToolStripMenuItem)
            {
            EvLftRhtKey(false);
            }
         else
            {
            Gasket.Bug("Unknown Menu Click Source,HandleOptionsMenuClick()");
            }
         _tabPage.Focus();
         }

      /// <summary>
      /// Home sets the left side to zero and End places the current time at 90% of the width, both
      /// through ScrollHorz.
      /// </summary>
      private void EvHomeBtnHit(object sender, EventArgs e)
         {
         ScrollHorz((int)ScrollEventType.First);
         _tabPage.Focus();
         }

      private void EvEndBtnHit(object sender, EventArgs e)
         {
         ScrollHorz((int)ScrollEventType.Last);
         _tabPage.Focus();
         }

      /// <summary>
      /// Zooms to the cursor span plus a margin of span/64 on each side. Cursors at 2e12 and 6e12
      /// give margin 6.25e10, left side 1.9375e12 and width 4.125e12. A left cursor closer to zero
      /// than the margin starts the view at zero. Equal cursors give width 0, which ScrollHorz
      /// raises to MIN_SCOPE_TIME_WIDTH.
      /// </summary>
      private void EvZoomCursorsBtnHit(object sender, EventArgs e)
         {
         _zoomBack.Push(_lftSideTime, _timeWidth);
         _timeWidth = _rhtCursorTime - _lftCursorTime;
         BrateRen.U96 halfWidth = new BrateRen.U96(_timeWidth);
         halfWidth /= 64;
         if (_lftCursorTime < halfWidth)
            {
            _lftSideTime.ResetU96();
            }
         else
            {
            _lftSideTime = _lftCursorTime - halfWidth;
            }
         _timeWidth = _timeWidth + halfWidth + halfWidth;

         ScrollHorz(SB_ZOOM);
         _tabPage.Focus();
         }

      /// <summary>
      /// Sets the selected channel's override range from the data currently in view, using
      /// GetRangeMinMaxValues without allData.
      /// </summary>
      private void EvAutoRangeBtnHit(object sender, EventArgs e)
         {
         if (_scopeChanList[_selChanNum].IsDiscrete || _scopeChanList[_selChanNum].IsAnalog)
            {
            if (this.GetRangeMinMaxValues(_scopeChanList[_selChanNum].TargetIndex, _scopeChanList[_selChanNum].RawName, _scopeChanList[_selChanNum].IsAnalog, _scopeChanList[_selChanNum].IsDiscrete, false, out var minval, out var maxval) == true)
               {
               _scopeChanList[_selChanNum].SetOverrideRange(minval, maxval);
               _tabPage.Invalidate();
               }
            }
         _tabPage.Focus();
         }

      private void EvHelpBtnHit(object sender, EventArgs e)
         {
         MainForm.Form.OpenHelp2(this, null);
         _tabPage.Focus();
         }

      /// <summary>
      /// Opens the modal options dialog, restoring a minimized main form first. The dialog's
      /// changes show at the next paint.
      /// </summary>
      private void EvSetupBtnHit(object sender, EventArgs e)
         {
         // resurrect MainForm and Logic Analyzer window if it was minimzed, otherwise we can't bring it into view
         if (MainForm.Form.WindowState == FormWindowState.Minimized)
            {
            MainForm.Form.RestoreFromMinimzied(MainForm.Form);
            }

         LogicAnalyzerOptionsDlg dlg = new LogicAnalyzerOptionsDlg(TabPageInfo._form, this);
         dlg.ShowDialog();

         // manual focus loss because the logic analyzer window has been minimized
         _tabPage.Focus();
         }

      /// <summary>
      /// Spans the view from the oldest data time of the selected channel (zero on failure) to the
      /// current time. ScrollHorz(Last) then sets the left side to current -
      /// width + width/10. From 1e12 to 11e12 the width is 10e12 and the view becomes 2e12..12e12.
      /// </summary>
      private void EvFindSignalBtnHit(object sender, EventArgs e)
         {
         BrateRen.U96 firstDataTime;
         Scope_Chan_List sel = _scopeChanList[_selChanNum];
         WAVEFORM_TYPE waveformType = sel.IsAnalog ? WAVEFORM_TYPE.AnalogVoltage : (sel.IsDiscrete ? WAVEFORM_TYPE.VariableNormal : WAVEFORM_TYPE.Digital);
         if (Gasket.GetOldestDataTime(sel.TargetIndex, waveformType, sel.GetNodeNum(), 0, out firstDataTime) == PASSFAIL.FAIL || firstDataTime == null)
            {
            firstDataTime = new BrateRen.U96(0, 0, 0);
            }
         Gasket.GetCurrentTime(out var lastDataTime);
         _lftSideTime = firstDataTime;
         _timeWidth = lastDataTime - firstDataTime;
         ScrollHorz((int)ScrollEventType.Last);
         _tabPage.Focus();
         }

      private void EvZoomInBtnHit(object sender, EventArgs e)
         {
         ScopeZoom(true);
         _tabPage.Focus();
         }

      private void EvZoomOutBtnHit(object sender, EventArgs e)
         {
         ScopeZoom(false);
         _tabPage.Focus();
         }

      /// <summary>
      /// The checkbox keeps its own Checked state, which Refresh and RefreshSim read. This handler
      /// only restores focus.
      /// </summary>
      private void EvAutoScrollHit(object sender, EventArgs e)
         {
         _tabPage.Focus();
         }

      /// <summary>
      /// Records user scroll actions of the arrow, track and thumb-drag kinds. EvScrollHorzValue
      /// applies each one once, when the value actually changes.
      /// </summary>
      private void EvScrollHorz(object sender, ScrollEventArgs e)
         {
         if (e.Type == ScrollEventType.LargeDecrement || e.Type == ScrollEventType.LargeIncrement
            || e.Type == ScrollEventType.SmallDecrement || e.Type == ScrollEventType.SmallIncrement
            || e.Type == ScrollEventType.ThumbTrack)
            {
            _scrollEvent = (int)e.Type;
            _isScrollEvent = true;
            }
         }

      /// <summary>
      /// The flag is cleared before ScrollHorz runs, so the Value ScrollHorz writes raises
      /// ValueChanged without scrolling again.
      /// </summary>
      private void EvScrollHorzValue(object sender, EventArgs e)
         {
         if (_isScrollEvent)
            {
            _isScrollEvent = false;
            ScrollHorz(_scrollEvent);
            }
         }

      /// <summary>
      /// Any vertical scroll value change rebuilds the layout with the new first channel.
      /// </summary>
      private void EvScrollVertValue(object sender, EventArgs e)
         {
         BuildWindow(-1, false);
         }

      #region ThreadGroups Interface
      /// <summary>
      /// Thread group masks are held by Gasket. These pass-throughs are what SaveProject and
      /// RestoreProject use.
      /// </summary>
      public PASSFAIL GetThreadGroupMask(int targetIndex, THREAD_GROUP tg, out UInt32 mask)
         {
         return Gasket.GetThreadGroupMask(targetIndex, tg, out mask);
         }

      public PASSFAIL SetThreadGroupMask(int targetIndex, THREAD_GROUP tg, UInt32 mask)
         {
         return Gasket.SetThreadGroupMask(targetIndex, tg, mask);
         }
      #endregion // ThreadGroups Interface

      #region Drawing Interface
      /// <summary>
      /// Builds one label's text: the annotation followed by the label's time from
      /// FindMyStaticTime, formatted as clock ticks or time units. A failed lookup leaves only the
      /// annotation. Cursor labels may add the selected channel's value at that cursor, the delta
      /// label the difference of those values, and the mouse label the value under the pointer.
      /// </summary>
      public void WriteOneTime(string annotation, ref Label ctrl)
         {
         BrateRen.U96 t;
         bool isDraggable;
         float value;
         string unitName;
         bool valueValid;
         PASSFAIL pf = FindMyStaticTime(ref ctrl, out t, out isDraggable, out value, out unitName, out valueValid);

         int l, d;
         // 0 selects microseconds, 1 nanoseconds and any other value picoseconds.
         BASE_TIME bt = _timeUnitSelect == 0 ? BASE_TIME.BASE_US
            : (_timeUnitSelect == 1 ? BASE_TIME.BASE_NS : BASE_TIME.BASE_PS);
         l = _timeLeadingDigits;
         d = _timeTrailingDigits;
         string timeStr;
         if (pf == PASSFAIL.FAIL)
            timeStr = annotation;
         else if (_timeDisplaySelect == 1)
            {
            // Clock-tick display converts the time with the femtoseconds-per-clock figure Gasket
            // reports for target _clkTargetIndex.
            BrateRen.Clock_String cs = new BrateRen.Clock_String();
            BrateRen.Clock_Data cd = new BrateRen.Clock_Data();
            Gasket.GetFemtosecondsPerClock(_clkTargetIndex, out var fs);
            cd.SetFemtoSecondsPerClockTick(fs);
            cd.SetUnitsTo(t.GetMost(), t.GetMiddle(), t.GetLeast());
            timeStr = annotation + cs.ReadClockTicksNoComma(ref cd);
            }
         else
            {
            BrateRen.Clock_String cs = new BrateRen.Clock_String();
            timeStr = cs.ReadTimeStr(ref t, bt, l, d, BrateRen.INC_UNITS.NO_UNITS, BrateRen.INC_COMMA.YES_COMMA, out var bstr);
            timeStr = annotation + timeStr + " " + bstr;
            }

         // For analog and discrete selections, each cursor label appends the channel's value at
         // the cursor and stores it for the delta label. Cursors at or after the current time get
         // no value and leave their valid flag false.
         if (ctrl == _cursorLeftText
             || ctrl == _cursorRightText)
            {
            if (_scopeChanList[_selChanNum].IsAnalog || _scopeChanList[_selChanNum].IsDiscrete)
               {
               BrateRen.U96 curTime;
               if (ctrl == _cursorLeftText)
                  {
                  _lftCursorValueValid = false;
                  curTime = _lftCursorTime;
                  }
               else
                  {
                  _rhtCursorValueValid = false;
                  curTime = _rhtCursorTime;
                  }

               BrateRen.U96 simTime;
               Gasket.GetCurrentTime(out simTime);

               if (curTime < simTime)
                  {
                  int index = -1;

                  float curValue = 0;
                  BrateRen.U96 timeAfterEdge = null;
                  string enumValue = "";
                  PASSFAIL pff;
                  if (_scopeChanList[_selChanNum].IsAnalog)
                     {
                     pff = AnalogDataStorageMgr.GetAnalogNodeByTime(_scopeChanList[_selChanNum].TargetIndex, curTime, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, _scopeChanList[_selChanNum].GetNodeNum(), 0, ref index, ref curValue, ref timeAfterEdge);
                     }
                  else
                     {
                     pff = Gasket.GetVariableStateByTime(_scopeChanList[_selChanNum].TargetIndex, curTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, _scopeChanList[_selChanNum].GetNodeNum(), ref index, ref curValue, ref timeAfterEdge, true, out enumValue);
                     }

                  if (pff == PASSFAIL.PASS)
                     {
                     string hintString = "";

                     if (_scopeChanList[_selChanNum].IsAnalog)
                        {
                        hintString = curValue.ToString("F2") + " " + _scopeChanList[_selChanNum].UnitName;
                        }
                     else if (_scopeChanList[_selChanNum].DataType == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
                        {
                        hintString = enumValue;
                        }
                     else if (_scopeChanList[_selChanNum].DataType == DISCRETE_NODE_DATA_TYPES.DN_Float)
                        {
                        hintString = curValue.ToString("F2");
                        }
                     else if (_scopeChanList[_selChanNum].DataType == DISCRETE_NODE_DATA_TYPES.DN_Integer)
                        {
                        hintString = curValue.ToString();
                        }
                     timeStr += ", " + hintString;

                     if (ctrl == _cursorLeftText)
                        {
                        _lftCursorValue = curValue;
                        _lftCursorValueValid = true;
                        }
                     else
                        {
                        _rhtCursorValue = curValue;
                        _rhtCursorValueValid = true;
                        }
                     }
                  }
               }
            }

         // WriteMouseAndCursorTimes writes the left and right cursor labels before this one, so
         // the delta uses values from the same pass.
         if (ctrl == _cursorDeltaText)
            {
            if (_scopeChanList[_selChanNum].IsAnalog || _scopeChanList[_selChanNum].IsDiscrete)
               {
               if (_lftCursorValueValid && _rhtCursorValueValid)
                  {
                  float deltaTime = _rhtCursorValue - _lftCursorValue;
                  string hintString = "";
                  if (_scopeChanList[_selChanNum].IsAnalog)
                     {
                     hintString = deltaTime.ToString("F2") + " " + _scopeChanList[_selChanNum].UnitName;
                     }
                  else if (_scopeChanList[_selChanNum].DataType == DISCRETE_NODE_DATA_TYPES.DN_Float)
                     {
                     hintString = deltaTime.ToString("F2");
                     }
                  else if (_scopeChanList[_selChanNum].DataType == DISCRETE_NODE_DATA_TYPES.DN_Integer)
                     {
                     hintString = deltaTime.ToString();
                     }
                  if (hintString != "")
                     timeStr += ", " + hintString;
                  }
               }
            }

         // Only the mouse label shows a value under the pointer: FindMyStaticTime reports it when
         // the pointer lies over a channel that can turn its y into a value.
         bool doVal = (ctrl == _mouseText) ? valueValid : false;
         if (doVal)
            {
            string hintString = value.ToString("F2") + " " + unitName;
            timeStr += ", " + hintString;
            }

         // draw it
         ctrl.Text = timeStr;
         }

      /// <summary>
      /// The order matters: both cursor labels must be written before the delta label, which reads
      /// the values they store.
      /// </summary>
      public void WriteMouseAndCursorTimes()
         {
         WriteOneTime("Left Cursor: ", ref _cursorLeftText);
         WriteOneTime("Right Cursor: ", ref _cursorRightText);
         WriteOneTime("Delta Cursor:   ", ref _cursorDeltaText);
         WriteOneTime("Mouse: ", ref _mouseText);
         }

      /// <summary>
      /// Maps each label to the time it displays. Every label is draggable except the mouse label,
      /// and the context label takes Gasket's own flag. The mouse label and unknown labels return
      /// FAIL with a zero time, the mouse label only when the pointer is outside the scope area.
      /// </summary>
      public PASSFAIL FindMyStaticTime(ref Label s, out BrateRen.U96 time, out bool isDraggable,
         out float value, out string valUnitNameStr, out bool valueValid)
         {
         valueValid = false;
         value = 0;
         valUnitNameStr = "";
         isDraggable = true;
         if (s == _timeLeftText)
            {
            time = new BrateRen.U96(_lftSideTime);
            }
         else if (s == _mouseText)
            {
            isDraggable = false;
            Point mousePoint = _tabPage.PointToClient(Control.MousePosition);

            if (!_scopeRect.Contains(mousePoint))
               {
               time = new BrateRen.U96();
               return PASSFAIL.FAIL;
               }

            time = GetTimeFromX((uint)mousePoint.X);

            // when the mouse is in the scope area check any channel is in a settable state
            Scope_Chan_List chan = GetScopeChanFromY(mousePoint.Y);
            if (chan != null)
               {
               valueValid = (chan.GetValFromY(mousePoint.Y, ref value) == PASSFAIL.PASS);
               if (valueValid)
                  valUnitNameStr = chan.UnitName;
               }
            }
         else if (s == _timeRightText)
            {
            time = _lftSideTime + _timeWidth;
            }
         else if (s == _cursorLeftText)
            {
            time = new BrateRen.U96(_lftCursorTime);
            }
         else if (s == _cursorDeltaText)
            {
            // The delta label's time is right cursor minus left cursor, which cursor ordering
            // keeps non-negative.
            time = _rhtCursorTime - _lftCursorTime;
            }
         else if (s == _cursorRightText)
            {
            time = new BrateRen.U96(_rhtCursorTime);
            }
         else if (s == _dataStartText)
            {
            // The data start is the earliest real state Gasket finds for the selected channel's
            // target, searching earlier from time zero. If nothing is found the time stays zero.
            time = new BrateRen.U96();
            AshData.NodeState tns = new AshData.NodeState(0);
            if (Gasket.GetDigitalNodeByTime(_scopeChanList[_selChanNum].TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeRoundTime.GNRT_ROUND_EARLIER, false, ref time, ref tns) == PASSFAIL.PASS
               || tns.ReadIndex() >= 0)
               time = tns.ReadTime();
            }
         else if (s == _contextText)
            {
            TabPageMgr.GetContextTime(out time);
            }
         else if (s == _currentTimeText)
            {
            Gasket.GetCurrentTime(out time);
            }
         else
            {
            isDraggable = false;
            time = new BrateRen.U96();
            return PASSFAIL.FAIL;
            }
         return PASSFAIL.PASS;
         }

      /// <summary>
      /// Hit-tests a screen point against each label's client area and returns the first match in
      /// list order, or FAIL with a null label.
      /// </summary>
      private PASSFAIL FindMyStaticFromPoint(Point screen_point, out Label label)
         {
         List<Label> labels = new List<Label>();
         labels.Add(_timeLeftText);
         labels.Add(_mouseText);
         labels.Add(_timeRightText);
         labels.Add(_cursorLeftText);
         labels.Add(_cursorDeltaText);
         labels.Add(_cursorRightText);
         labels.Add(_dataStartText);
         labels.Add(_contextText);
         labels.Add(_currentTimeText);

         label = null;
         foreach (var lab in labels)
            {
            Point pointInRef = lab.PointToClient(screen_point);
            if (lab.ClientRectangle.Contains(pointInRef))
               {
               label = lab;
               return PASSFAIL.PASS;
               }
            }
         return PASSFAIL.FAIL;
         }

      public Rectangle GetScopeRect()
         {
         return _scopeRect;
         }
      #endregion // Drawing Interface

      #region helpers
      /// <summary>
      /// Binds a channel slot to the analog node with the given node number, copying its unit name,
      /// default range and names. With no match, the slot is left Unavailable and FAIL is returned.
      /// </summary>
      private PASSFAIL SetAnalogNodeText(int targetIndex, string alias, int nodeNum, int scopeChan)
         {
         _scopeChanList[scopeChan].Unavailable = true;
         _scopeChanList[scopeChan].TargetIndex = targetIndex;

         AnalogNodeData analog = AnalogDataStorageMgr.GetNodeList().Find(a => (int)a.NodeNum == nodeNum);
         if (analog != null)
            {
            _scopeChanList[scopeChan].UnitName = LookupUnit.UnitNameShort(analog.Unit);
            _scopeChanList[scopeChan].IsAnalog = true;
            _scopeChanList[scopeChan].Unavailable = false;
            _scopeChanList[scopeChan].DefaultMinValue = analog.MinValue;
            _scopeChanList[scopeChan].DefaultMaxValue = analog.MaxValue;
            _scopeChanList[scopeChan].SetNodeNum(nodeNum);
            _scopeChanList[scopeChan].SetNodeName(analog.DefaultName, alias);
            return PASSFAIL.PASS;
            }
         return PASSFAIL.FAIL;
         }

      /// <summary>
      /// Binds a channel slot to the named discrete node, copying its data type, default range,
      /// node number and names. The slot becomes Unavailable when Gasket reports no data for it. If
      /// the name is unknown and doAdd is set, the slot's saved symbol details are used to add the
      /// symbol, then the lookup is retried. The names are set on every path, so an unresolved
      /// channel still shows its name.
      /// </summary>
      private PASSFAIL SetDiscreteNodeText(int targetIndex, string nodeName, string alias, int scopeChan, bool doAdd)
         {
         // Marked unavailable first, so every failed path below leaves the channel undrawn.
         _scopeChanList[scopeChan].Unavailable = true;
         _scopeChanList[scopeChan].TargetIndex = targetIndex;

         Gasket.VariableDataHolder variable = Gasket.GetVariables(targetIndex).Find(v => v.Name == nodeName);
         if (variable != null)
            {
            _scopeChanList[scopeChan].IsDiscrete = true;
            _scopeChanList[scopeChan].Unavailable = !variable.IsAvailable;
            _scopeChanList[scopeChan].DataType = variable.DataType;
            _scopeChanList[scopeChan].DefaultMinValue = variable.MinValue;
            _scopeChanList[scopeChan].DefaultMaxValue = variable.MaxValue;
            _scopeChanList[scopeChan].SetNodeNum(variable.NodeNum);
            _scopeChanList[scopeChan].SetNodeName(nodeName, alias);
            return PASSFAIL.PASS;
            }

         if (doAdd)
            {
            int chanHint = _scopeChanList[scopeChan].SymbolChannelHint;
            if (Gasket.AddWaveformVariable(targetIndex, _scopeChanList[scopeChan].SymbolBaseName, nodeName, _scopeChanList[scopeChan].SymbolSymPath, ref chanHint, false, false, false, true, false, out _, out _) == PASSFAIL.PASS)
               {
               variable = Gasket.GetVariables(targetIndex).Find(v => v.Name == nodeName);
               if (variable != null)
                  {
                  _scopeChanList[scopeChan].IsDiscrete = true;
                  _scopeChanList[scopeChan].Unavailable = !variable.IsAvailable;
                  _scopeChanList[scopeChan].DataType = variable.DataType;
                  _scopeChanList[scopeChan].DefaultMinValue = variable.MinValue;
                  _scopeChanList[scopeChan].DefaultMaxValue = variable.MaxValue;
                  _scopeChanList[scopeChan].SetNodeNum(variable.NodeNum);
                  _scopeChanList[scopeChan].SetNodeName(nodeName, alias);
                  return PASSFAIL.PASS;
                  }
               _scopeChanList[scopeChan].SetNodeName(nodeName, alias);
               return PASSFAIL.FAIL;
               }
            _scopeChanList[scopeChan].SetNodeName(nodeName, alias);
            return PASSFAIL.FAIL;
            }
         _scopeChanList[scopeChan].SetNodeName(nodeName, alias);
         return PASSFAIL.FAIL;
         }

      #endregion // helpers

      #region TabPageInfo Interface
      /// <summary>
      /// Sets the current settings in place on the designated logic analyzer scope channel
      /// including the scope channel alias associated with the supplied target index
      /// </summary>
      /// <param name="targetIndex">the specified target being queried</param>
      /// <param name="scopeChan">the specified scope channel being queried</param>
      /// <param name="rawName">the raw pin name in use</param>
      /// <param name="alias">the alias assigned to this raw pin name written to designate the vector to the scope</param>
      /// <param name="nodeNum">the node number assigned to the scope channel</param>
      /// <param name="isAnalog">if the pin is associated with an analog channel</param>
      /// <param name="isDiscrete">if the pin is associated with a discrete channel</param>
      /// <param name="chanHint">indicates which emios channel the pin is associated if the pin/channel is discrete</param>
      /// <returns></returns>
      public PASSFAIL GetScopeChannelNames(int targetIndex, int scopeChan, out string rawName, out string alias, out int nodeNum, out bool isAnalog, out bool isDiscrete, out int chanHint)
         {
         rawName = "";
         alias = "";
         nodeNum = -1;
         isAnalog = false;
         isDiscrete = false;
         chanHint = -1;

         // Fails for slots that are off, unbound or on another target. Only matching slots fill
         // the out values.
         if (_scopeChanList[scopeChan].Alias == "[OFF]"
          || _scopeChanList[scopeChan].GetNodeNum() == (int)NODE_NUM.INVALID_NODE
          || _scopeChanList[scopeChan].TargetIndex != targetIndex)
            return PASSFAIL.FAIL;

         rawName = _scopeChanList[scopeChan].RawName;
         alias = _scopeChanList[scopeChan].Alias;
         nodeNum = _scopeChanList[scopeChan].GetNodeNum();
         isAnalog = _scopeChanList[scopeChan].IsAnalog;
         isDiscrete = _scopeChanList[scopeChan].IsDiscrete;
         chanHint = _scopeChanList[scopeChan].SymbolChannelHint;
         return PASSFAIL.PASS;
         }

      /// <summary>
      /// Parses through Gasket nodal names searching for the preferred alias (matching symbol prefixes)
      /// having an associated __ch#?_eTPU node number and the same scope channel alias 
      /// </summary>
      /// <param name="targetIndex">the specified target being queried</param>
      /// <param name="cnl">a list of all the standard TPU channel names</param>
      public void GetETpuChannelNames(int targetIndex, out List<string> cnl)
         {
         cnl = new List<string>();

         // look through all the associated nodes of data + logic analyzer channel names for this target index to build a list
         Gasket.GetAllNodeData(targetIndex, out var allNames, out var allNodeNums, out var allPolarities);

         for (int iteration = 0; iteration < 32; iteration++)
            {
            bool hdwAligned = false;

            // first check for any __PORT ch0 node data...
            if (iteration == 0)
               {
               for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
                  {
                  if (!_scopeChanList[i].IsDiscrete
                   && !_scopeChanList[i].IsAnalog
                   && _scopeChanList[i].TargetIndex == targetIndex
                   && _scopeChanList[i].GetNodeNum() == (int)NODE_NUM.ETPU_FIRST_INPUT_PIN_NODE
                   && _scopeChanList[i].RawName != _scopeChanList[i].Alias)
                     {
                     cnl.Add(_scopeChanList[i].Alias);
                     hdwAligned = true;
                     break;
                     }
                  }

               // if a channel has been loaded from an SDA capture file
               if (hdwAligned == false)
                  {
                  for (int i = 0; i < allNames.Count; i++)
                     {
                     if (allPolarities[i] && allNodeNums[i] == (int)NODE_NUM.ETPU_FIRST_INPUT_PIN_NODE)
                        {
                        cnl.Add(allNames[i]);
                        hdwAligned = true;
                        break;
                        }
                     }
                  }

               // Once channel 0 has a _PORT name, the rest of the search is skipped, so channel 0
               // gets no second entry.
               if (hdwAligned)
                  continue; // jump to the next lower etpu hdw numbered channel
               }

            // first check for a pre-assigned alias which also has an associated node number...
            for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
               {
               if (!_scopeChanList[i].IsDiscrete
                && !_scopeChanList[i].IsAnalog
                && _scopeChanList[i].TargetIndex == targetIndex
                && _scopeChanList[i].GetNodeNum() == iteration)
                  {
                  cnl.Add(_scopeChanList[i].Alias);
                  hdwAligned = true;
                  break;
                  }
               }
            if (!hdwAligned)
               {
               // if a node was not found by looking through the waveform channel aliases, check the basic digital waveform node
               // aliases to see if one is found within the range of TPU node numbers
               for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
                  {
                  if (!_scopeChanList[i].IsDiscrete
                   && !_scopeChanList[i].IsAnalog
                   && _scopeChanList[i].TargetIndex == targetIndex
                   && _scopeChanList[i].GetNodeNum() == 32 + iteration)
                     {
                     cnl.Add(_scopeChanList[i].Alias);
                     hdwAligned = true;
                     break;
                     }
                  }
               if (!hdwAligned)
                  {
                  // if an hardware aligned channel has not already been assigned, look through all TPU node data
                  // to see if a node number can also be matched to the desired first part of the name pattern...
                  for (int i = 0; i < allNames.Count; i++)
                     {
                     if (allPolarities[i] && allNodeNums[i] == iteration)
                        {
                        cnl.Add(allNames[i]);
                        hdwAligned = true;
                        break;
                        }
                     }

                  // finally perform the same check on psedo TPU channels
                  if (!hdwAligned)
                     {
                     for (int i = 0; i < allNames.Count; i++)
                        {
                        if (allPolarities[i] && allNodeNums[i] == 32 + iteration)
                           {
                           cnl.Add(allNames[i]);
                           hdwAligned = true;
                           break;
                           }
                        }
                     }
                  }

               // if no channel has been found by any of the above means, allows the mapping quad 
               // to be easily filled in with their channel hardware name
               if (!hdwAligned)
                  {
                  cnl.Add("_ch" + iteration.ToString());
                  }
               }
            }
         }

      /// <summary>
      /// Returns the TPU or SPECIAL channel name assigned to the logic analyzer window
      /// given a specific channel number
      /// </summary>
      /// <param name="chanNum">the ETPU channel number</param>
      /// <returns></returns>
      public string GetETpuChannelName(int targetIndex, int chanNum)
         {
         // The name list is rebuilt from Gasket on every call. An index outside 0..31 returns "".
         GetETpuChannelNames(targetIndex, out var eTpuChans);
         if (chanNum < 0 || chanNum >= eTpuChans.Count)
            return "";
         return eTpuChans[chanNum];
         }

      /// <summary>
      /// Returns the TPU or SPECIAL channel number assigned to the logic analyzer window
      /// given a particular channel name, chanName
      /// </summary>
      /// <param name="chanName">the pin name being searched for</param>
      public int GetETpuChannelNumber(int targetIndex, string chanName)
         {
         // Returns the first channel whose name matches exactly, or -1 when none does. The name
         // list is rebuilt on each call.
         int chanNum = -1;

         // look through all our channel names
         GetETpuChannelNames(targetIndex, out var eTpuChans);

         // see if any channel has an alias matching the passed in name
         for (int i = 0; i < eTpuChans.Count; i++)
            {
            if (eTpuChans[i] == chanName)
               {
               chanNum = i;
               break;
               }
            }

         return chanNum;
         }

      /// <summary>
      /// Returns the time values currently displayed to the user in
      /// the logic analyzer window
      /// </summary>
      /// <param name="leftSide">the first visible time</param>
      /// <param name="rightSide">the last visible time</param>
      public void GetScopeTimes(ref BrateRen.U96 leftSide, ref BrateRen.U96 rightSide)
         {
         // Both ref values are overwritten without being read, so callers may pass null.
         leftSide = _lftSideTime;
         rightSide = _lftSideTime + _timeWidth;
         }

      #endregion // TabPageInfo Interface

      /// <summary>
      /// Applies a scroll action, then enforces view rules. Arrow actions move the view by width/5,
      /// track clicks by a full width, thumb drags in proportion to the thumb's movement, and the
      /// default step is width/10. The left side never goes below zero or past endTime. Afterwards
      /// the thumb is positioned from the left side, cursors outside the view are pulled to its
      /// edges, the width is clamped and the page repainted.
      /// </summary>
      private void ScrollHorz(int set)
         {
         // Only the sign of delta counts for arrow and track actions; thumb drags use its size.
         // Actions that set the left side directly zero it.
         int delta = _scrollHorz.Value - _scroll_horz_position;

         BrateRen.U96 moveVal, endTime, after, curTime;
         Gasket.GetCurrentTime(out curTime);
         moveVal = new BrateRen.U96(_timeWidth);
         moveVal /= 10;
         // endTime is the largest left side: current - width + width/10, which places the current
         // time at 90% of the view. When the current time is less than one width it is zero.
         if (curTime < _timeWidth)
            endTime = new BrateRen.U96();
         else
            endTime = curTime - _timeWidth + moveVal;

         switch (set)
            {
            // A thumb drag moves by the same fraction of the scrollable time as the thumb moved of
            // 10000. With current time 100e12 and width 8e12, moving the thumb 1000 moves the view
            // 9.2e12.
            case (int)ScrollEventType.ThumbTrack:
               after = new BrateRen.U96(curTime);
               if (_timeWidth < after)
                  {
                  after -= _timeWidth;
                  moveVal = after.GetRatio((double)delta / 10000.0);
                  }
               else
                  {
                  delta = 0;
                  _lftSideTime.ResetU96();
                  }
               break;

            case (int)ScrollEventType.First:
               delta = 0;
               _lftSideTime.ResetU96();
               break;

            case (int)ScrollEventType.Last:
               delta = 0;
               _lftSideTime = endTime;
               break;

            case (int)ScrollEventType.SmallDecrement:
            case (int)ScrollEventType.SmallIncrement:
               moveVal = new BrateRen.U96(_timeWidth);
               moveVal /= 5;
               break;

            case (int)ScrollEventType.LargeDecrement:
            case (int)ScrollEventType.LargeIncrement:
               moveVal = new BrateRen.U96(_timeWidth);
               break;

            case SB_ZOOM:
               delta = 0;
               break;

            default:
               break;
            }

         if (delta < 0)
            {
            // Scrolling back stops at zero instead of going below it.
            if (_lftSideTime <= moveVal)
               _lftSideTime.ResetU96();
            else
               _lftSideTime -= moveVal;
            }
         else if (delta > 0)
            {
            _lftSideTime += moveVal;

            if (endTime < _lftSideTime)
               _lftSideTime = endTime;
            }

         // The thumb reflects the left side as a fraction of endTime, scaled to 0..10000.
         double ratio = _lftSideTime.GetRatio(ref endTime);
         ratio *= 10000.0;
         ratio = AshUtil.MinMaxDouble(0.0, ratio, 10000.0);
         _scrollHorz.Value = (int)ratio;

         // A right cursor before the view is pulled to its left edge, and a left cursor past the
         // view to its right edge, so both stay reachable.
         if (_rhtCursorTime < _lftSideTime)
            _rhtCursorTime = new BrateRen.U96(_lftSideTime);
         if (_lftSideTime + _timeWidth < _lftCursorTime)
            _lftCursorTime = _lftSideTime + _timeWidth;
         // The width is clamped after the left side and the thumb have been set, and the clamped
         // width takes effect from the next paint.
         if (_timeWidth.ReadUnits() > MAX_SCOPE_TIME_WIDTH)
            _timeWidth.WriteUnits(MAX_SCOPE_TIME_WIDTH);
         if (_timeWidth.ReadUnits() < MIN_SCOPE_TIME_WIDTH)
            _timeWidth.WriteUnits(MIN_SCOPE_TIME_WIDTH);

         _tabPage.Invalidate();
         // The value just written becomes the baseline for the next delta.
         _scroll_horz_position = _scrollHorz.Value;
         }

      /// <summary>
      /// Divides or multiplies the width by 4 around the active cursor when it is in view,
      /// otherwise around the view's center. The previous view is pushed first. With width 8e12 and
      /// the cursor at 2e12, zooming in gives width 2e12 and left side 1e12.
      /// </summary>
      private void ScopeZoom(bool zoomIn)
         {
         _zoomBack.Push(_lftSideTime, _timeWidth);

         BrateRen.U96 centerTime, halfWidth;
         BrateRen.U96 cursorTime = _selCursorNum == 0
            ? new BrateRen.U96(_lftCursorTime)
            : new BrateRen.U96(_rhtCursorTime);
         halfWidth = new BrateRen.U96(_timeWidth);
         halfWidth /= 2;
         if (_lftSideTime <= cursorTime
         && cursorTime <= _lftSideTime + _timeWidth)
            {
            centerTime = new BrateRen.U96(cursorTime);
            }
         else
            {
            centerTime = _lftSideTime + halfWidth;
            }

         if (zoomIn)
            _timeWidth /= 4;
         else
            _timeWidth *= 4;

         halfWidth = new BrateRen.U96(_timeWidth);
         halfWidth /= 2;
         _lftSideTime = centerTime - halfWidth;

         ScrollHorz(SB_ZOOM);
         }

      /// <summary>
      /// Finds the data range of a named node over the current view, or over all data when allData
      /// is set. The out parameters come in the order max, min. Analog ranges are padded by 5% of
      /// their span on each side, so 2..6 becomes 1.8..6.2. A flat result has its maximum raised by
      /// 1. Returns false when the node or its data is not found.
      /// </summary>
      public bool GetRangeMinMaxValues(int targetIndex, string nodeName, bool isAnalog, bool isDiscrete, bool allData, out float maxVal, out float minVal)
         {
         maxVal = 0;
         minVal = 0;

         int numPoints = 0;
         DISCRETE_NODE_DATA_TYPES temp4 = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
         bool availableData = true; // unavailable means it was in the .spo and not the delogged data
         // All data spans from time zero to the current time; otherwise the view's times are used.
         BrateRen.U96 timeLeft = null;
         BrateRen.U96 timeRight = null;
         GetScopeTimes(ref timeLeft, ref timeRight);
         if (allData)
            {
            timeLeft = new BrateRen.U96();
            Gasket.GetCurrentTime(out timeRight);
            }
         if (isAnalog)
            {
            AnalogNodeData analog = AnalogDataStorageMgr.GetNodeList().Find(a => a.DefaultName == nodeName);
            if (analog != null)
               {
               if (availableData)
                  {
                  if (AnalogDataStorageMgr.GetAnalogNodeDataRange(targetIndex, (int)analog.NodeNum, analog.Instance, timeLeft, timeRight, out minVal, out maxVal, out numPoints) == PASSFAIL.PASS)
                     {
                     // add 5% to the data range
                     float space = maxVal - minVal;
                     maxVal += 0.05f * space;
                     minVal -= 0.05f * space;

                     // ensure it's not a flatline
                     if (maxVal == minVal)
                        maxVal += 1;
                     return true;
                     }
                  }
               }
            }
         else
            {
            Gasket.VariableDataHolder variable = Gasket.GetVariables(targetIndex).Find(v => v.Name == nodeName);
            if (variable != null)
               {
               availableData = variable.IsAvailable;
               if (availableData)
                  {
                  if (Gasket.GetVariableMinMax(targetIndex, variable.NodeNum, timeLeft, timeRight, ref minVal, ref maxVal, ref numPoints, ref temp4) == PASSFAIL.PASS)
                     {
                     if (maxVal == minVal)
                        maxVal += 1;
                     return true;
                     }
                  }
               }
            }

         return false;
         }

      /// <summary>
      /// Runs the simulation to the given time. A target earlier than the current time first
      /// triggers the reset command, so the run starts again from the beginning.
      /// </summary>
      private void DoGotoTime(BrateRen.U96 gotoTime)
         {
         // snap back to start before running if the goto time is 'before' the current sim time
         BrateRen.U96 curTime;
         Gasket.GetCurrentTime(out curTime);
         if (gotoTime < curTime)
            RunMgr.HandleRunCommand(TabPageInfo._form.toolStripBtnReset);

         // set up an absolute time; the run command issued below then continues until that time
         // is reached.
         RunMgr.SetGotoAbsoluteTime(gotoTime);

         // run until the check performed in the run step is satisfied
         RunMgr.HandleRunCommand(MainForm.WaveformWindowTabPage);
         }

      /// <summary>
      /// Swaps the cursor times when they are out of order and flips _selCursorNum. With left 7,
      /// right 3 and cursor 0 active, the result is left 3, right 7 and cursor 1 active: the same
      /// physical cursor stays selected.
      /// </summary>
      private void UnswazzleCursors()
         {
         if (_lftCursorTime <= _rhtCursorTime)
            return;

         BrateRen.U96 t = new BrateRen.U96(_lftCursorTime);
         _lftCursorTime = _rhtCursorTime;
         _rhtCursorTime = t;

         _selCursorNum ^= 1;
         }

      private bool IsValidChan(int c)
         {
         return c >= 0 && c < NUM_SCOPE_CHANNELS;
         }

      /// <summary>
      /// An out-of-range index reports INVALID_NODE instead of indexing the array.
      /// </summary>
      private int GetNodeNumFromChanNum(int chanNum)
         {
         if (!IsValidChan(chanNum))
            return (int)NODE_NUM.INVALID_NODE;
         return _scopeChanList[chanNum].GetNodeNum();
         }

      /// <summary>
      /// Follows the encoding set up in BuildWindow: Value holds first + count, and Minimum holds
      /// the visible count.
      /// </summary>
      private int GetFirstChan()
         {
         return _scrollVert.Value - GetNumChans();
         }

      private int GetLastChan()
         {
         return AshUtil.MinMaxInt(0, GetFirstChan() + GetNumChans() - 1, NUM_SCOPE_CHANNELS - 1);
         }

      private int GetNumChans()
         {
         return _scrollVert.Minimum;
         }

      /// <summary>
      /// Clamping keeps Value within Minimum..Maximum, since first + count ≤ 29 + count = Maximum.
      /// Setting it raises ValueChanged when it differs, which rebuilds the layout.
      /// </summary>
      private void SetFirstChan(int newFirstChan)
         {
         newFirstChan = AshUtil.MinMaxInt(0, newFirstChan, NUM_SCOPE_CHANNELS - 1);
         _scrollVert.Value = newFirstChan + GetNumChans();
         }

      /// <summary>
      /// True when clamping the selection into the visible range leaves it unchanged.
      /// </summary>
      private bool IsSelChannelVisible()
         {
         int firstChan = GetFirstChan();
         return (_selChanNum == AshUtil.MinMaxInt(firstChan, _selChanNum, firstChan + GetNumChans() - 1));
         }

      /// <summary>
      /// If a node has behavioral data, and that's what the scope channel wants displayed, return true
      /// </summary>
      /// <param name="scopeChanNum"></param>
      /// <returns></returns>
      private bool IsDoDrawChanBehaviorData(int scopeChanNum)
         {
         // Behavior data is drawn only when the channel has it enabled and Gasket reports behavior
         // data available for its node.
         int nodeNum = _scopeChanList[scopeChanNum].GetNodeNum();

         if (!_scopeChanList[scopeChanNum].GarvevanEnable)
            return false;

         Gasket.GetNodeBehaviorAvailable(_scopeChanList[scopeChanNum].TargetIndex, (NODE_NUM)nodeNum, out var doDrawMasks);
         return doDrawMasks;
         }

      /// <summary>
      /// A cursor before the view returns a point width/16 left of the scope, which paint treats as
      /// hidden. One after the view returns the right edge. With an 800-pixel scope the off-view
      /// point is 50 pixels beyond the edge.
      /// </summary>
      private int GetLftCursorX()
         {
         if (_lftCursorTime < _lftSideTime)
            return _scopeRect.Left - _scopeRect.Width / SCROLL_HORZ_HEIGHT;
         else if (_lftSideTime + _timeWidth < _lftCursorTime)
            return _scopeRect.Right;
         return (int)GetXFromTime(_lftCursorTime);
         }

      /// <summary>
      /// Mirror of GetLftCursorX: a right cursor after the view is placed width/16 beyond the right
      /// edge, and one before it is drawn on the left edge.
      /// </summary>
      private int GetRghtCursorX()
         {
         if (_lftSideTime + _timeWidth < _rhtCursorTime)
            return _scopeRect.Right + _scopeRect.Width / SCROLL_HORZ_HEIGHT;
         else if (_rhtCursorTime < _lftSideTime)
            return _scopeRect.Left;
         return (int)GetXFromTime(_rhtCursorTime);
         }

      /// <summary>
      /// Leaves the view alone when the time is already visible. Otherwise the time is placed 10%
      /// inside the nearer edge. With width 8e12 and the view at 0..8e12, time 20e12 gives left
      /// side 12.8e12, putting the time at 90%. A time within a tenth of a width of zero gives left
      /// side zero.
      /// </summary>
      private void PutTimeIntoView(BrateRen.U96 time)
         {
         BrateRen.U96 sideView = new BrateRen.U96(_timeWidth);
         sideView /= 10;

         if (time < _lftSideTime)
            {
            if (sideView < time)
               _lftSideTime = time - sideView;
            else
               _lftSideTime.ResetU96();
            }
         else if (_lftSideTime + _timeWidth < time)
            {
            _lftSideTime = time - _timeWidth + sideView;
            }

         _tabPage.Invalidate();
         }

      /// <summary>
      /// t = left side + width * (x - scope left) / scope width. With scope 140..940, x 540 maps to
      /// the left side plus half the width. Math.Max keeps a zero-width scope from dividing by
      /// zero.
      /// </summary>
      private BrateRen.U96 GetTimeFromX(uint x)
         {
         double ratio = (double)x - _scopeRect.Left;
         ratio /= Math.Max(_scopeRect.Right - _scopeRect.Left, 1);
         BrateRen.U96 newTime = _timeWidth.GetRatio(ratio);
         newTime += _lftSideTime;
         return newTime;
         }

      /// <summary>
      /// Inverse of GetTimeFromX, returning the scope's left edge plus the time's fraction of the
      /// width times the scope width. The result is unsigned, which is why DrawOneAnalogChannel and
      /// DrawOneDiscreteChannel mirror times that lie left of the view.
      /// </summary>
      private uint GetXFromTime(BrateRen.U96 time)
         {
         int width = _scopeRect.Right - _scopeRect.Left;
         time -= _lftSideTime;
         double ratio = time.GetRatio(ref _timeWidth);
         uint newX = (uint)(ratio * width);
         newX = (uint)_scopeRect.Left + newX;
         return newX;
         }

      /// <summary>
      /// Writes the view, the display options, each target's thread group masks and every assigned
      /// channel. RestoreProject reads back these same element and attribute names.
      /// </summary>
      public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
         {
         if (xmlType == XmlType.SAVE_PROJECT_XML)
            {
            writer.WriteStartElement("ScopeSettings");
            writer.WriteAttributeString("selected_channel", _selChanNum.ToString());
            writer.WriteAttributeString("selected_cursor", _selCursorNum.ToString());
            writer.WriteAttributeString("auto_scroll", _autoScrollCBox.Checked.ToString());
            writer.WriteAttributeString("first_chan", this.GetFirstChan().ToString());
            writer.WriteAttributeString("width", this._chan_width.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("ScopeTimes");
            {
            writer.WriteStartElement("LeftSide");
            // Each time is stored as its three 32-bit words, most significant first, so it
            // round-trips exactly.
            writer.WriteAttributeString("word_a", _lftSideTime.GetMost().ToString());
            writer.WriteAttributeString("word_b", _lftSideTime.GetMiddle().ToString());
            writer.WriteAttributeString("word_c", _lftSideTime.GetLeast().ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Width");
            writer.WriteAttributeString("word_a", _timeWidth.GetMost().ToString());
            writer.WriteAttributeString("word_b", _timeWidth.GetMiddle().ToString());
            writer.WriteAttributeString("word_c", _timeWidth.GetLeast().ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("LeftCursor");
            writer.WriteAttributeString("word_a", _lftCursorTime.GetMost().ToString());
            writer.WriteAttributeString("word_b", _lftCursorTime.GetMiddle().ToString());
            writer.WriteAttributeString("word_c", _lftCursorTime.GetLeast().ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("RightCursor");
            writer.WriteAttributeString("word_a", _rhtCursorTime.GetMost().ToString());
            writer.WriteAttributeString("word_b", _rhtCursorTime.GetMiddle().ToString());
            writer.WriteAttributeString("word_c", _rhtCursorTime.GetLeast().ToString());
            writer.WriteEndElement();
            }
            writer.WriteEndElement();

            writer.WriteStartElement("ClocksTimeOptions");
            {
            writer.WriteAttributeString("select", _timeDisplaySelect.ToString());
            writer.WriteAttributeString("clk_target", _clkTargetIndex.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("TimeDisplayOptions");
            {
            writer.WriteAttributeString("select", _timeUnitSelect.ToString());
            writer.WriteAttributeString("leading_digits", _timeLeadingDigits.ToString());
            writer.WriteAttributeString("trailing_digits", _timeTrailingDigits.ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement("ThreadGroups");
            {
            // One element per target, named after it, with its index and its eight group masks.
            // The loop stops at the first index Gasket.GetTarget rejects.
            for (int i = 0; i < 100; i++)
               {
               string name = "";
               GasketTargetType tt = GasketTargetType.GTT_INVALID;
               if (Gasket.GetTarget(i, ref name, ref tt) != PASSFAIL.PASS)
                  break;

               writer.WriteStartElement(name);
               writer.WriteAttributeString("index", i.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_A, out var mask);
               writer.WriteAttributeString("group_a", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_B, out mask);
               writer.WriteAttributeString("group_b", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_C, out mask);
               writer.WriteAttributeString("group_c", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_D, out mask);
               writer.WriteAttributeString("group_d", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_E, out mask);
               writer.WriteAttributeString("group_e", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_F, out mask);
               writer.WriteAttributeString("group_f", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_G, out mask);
               writer.WriteAttributeString("group_g", mask.ToString());

               GetThreadGroupMask(i, THREAD_GROUP.THREAD_GROUP_H, out mask);
               writer.WriteAttributeString("group_h", mask.ToString());

               writer.WriteEndElement();
               }
            }
            writer.WriteEndElement();

            // The ScopeChannels element is opened only once a channel is assigned, so a project
            // with no channels has none.
            bool startedChannelNode = false;
            for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
               {
               string name = _scopeChanList[i].RawName;
               if (AshUtil.StrEqualsUns(name, "[OFF]"))
                  continue;

               if (!startedChannelNode)
                  {
                  writer.WriteStartElement("ScopeChannels");
                  startedChannelNode = true;
                  }

               writer.WriteStartElement("ScopeChan");
               {
               writer.WriteAttributeString("index", i.ToString());
               writer.WriteAttributeString("name", _scopeChanList[i].RawName);
               writer.WriteAttributeString("alias", _scopeChanList[i].Alias);
               writer.WriteAttributeString("node_num", _scopeChanList[i].GetNodeNum().ToString());

               writer.WriteAttributeString("target", _scopeChanList[i].TargetIndex.ToString());
               writer.WriteAttributeString("garvevan", _scopeChanList[i].GarvevanEnable.ToString());
               writer.WriteAttributeString("height", _scopeChanList[i].MinHeight.ToString());
               writer.WriteAttributeString("chan_state_mask", _scopeChanList[i].ChanStateMask.ToString());

               if (_scopeChanList[i].IsAnalog)
                  writer.WriteAttributeString("is_analog", true.ToString());

               if (_scopeChanList[i].IsDiscrete)
                  {
                  writer.WriteAttributeString("is_discrete", true.ToString());

                  // A discrete channel still without data saves the symbol details it was restored
                  // with. An available one saves what Gasket reports for its node. Either way,
                  // RestoreProject can add the symbol again through SetDiscreteNodeText.
                  if (_scopeChanList[i].Unavailable)
                     {
                     if (_scopeChanList[i].SymbolBaseName != null)
                        writer.WriteAttributeString("sym_base_name", _scopeChanList[i].SymbolBaseName);
                     if (_scopeChanList[i].SymbolChannelHint != -1)
                        writer.WriteAttributeString("sym_chan_hint", _scopeChanList[i].SymbolChannelHint.ToString());

                     if (_scopeChanList[i].SymbolSymPath != null)
                        {
                        string str = "";
                        // The symbol path is written as a comma list ending in -1: a path of 2 and
                        // 5 becomes "2,5,-1". The loop relies on that trailing -1 to stop.
                        for (int k = 0; _scopeChanList[i].SymbolSymPath[k] != -1; k++)
                           str += _scopeChanList[i].SymbolSymPath[k].ToString() + ",";
                        str += "-1";
                        writer.WriteAttributeString("sym_path", str);
                        }
                     }
                  else
                     {
                     if (Gasket.GetVariableNodeExtendedData(_scopeChanList[i].TargetIndex, _scopeChanList[i].GetNodeNum(), out var bsname, out var ar, out var chanIndex, out _) == PASSFAIL.PASS)
                        {
                        writer.WriteAttributeString("sym_base_name", bsname);
                        string str = "";
                        for (int k = 0; ar[k] != -1; k++)
                           str += ar[k].ToString() + ",";
                        str += "-1";
                        writer.WriteAttributeString("sym_path", str);
                        writer.WriteAttributeString("sym_chan_hint", chanIndex.ToString());
                        }
                     }
                  }

               // Range limits are written only for user overrides. Otherwise the channel keeps its
               // default range when restored.
               if (_scopeChanList[i].OverrideRange)
                  {
                  _scopeChanList[i].GetOverrideRange(out var maxval, out var minval);
                  writer.WriteAttributeString("max_value", maxval.ToString());
                  writer.WriteAttributeString("min_value", minval.ToString());
                  }
               }
               writer.WriteEndElement(); // ScopeChan
               }

            if (startedChannelNode)
               writer.WriteEndElement();
            }
         }

      /// <summary>
      /// Resets every channel slot, then reads child elements in any order, skipping unknown ones.
      /// It finishes with Reset and BuildWindow so the restored first channel and column width take
      /// effect. Options in a malformed attribute set are ignored where the parse is inside try
      /// blocks.
      /// </summary>
      public override void RestoreProject(System.Xml.XmlReader reader, XmlType xmlType)
         {
         if (xmlType == XmlType.SAVE_PROJECT_XML)
            {
            for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
               {
               _scopeChanList[i].Reset();
               }

            reader.MoveToContent();
            if (reader.IsEmptyElement)
               {
               reader.Read(); // move past <chlists />
               return;
               }

            reader.Read();
            while (!reader.EOF)
               {
               if (reader.IsStartElement())
                  {
                  switch (reader.Name)
                     {
                     default:
                        reader.Skip();
                        break;

                     case "ScopeSettings":
                        {
                        try
                           {
                           this._selChanNum = int.Parse(reader.GetAttribute("selected_channel"));
                           this._selCursorNum = int.Parse(reader.GetAttribute("selected_cursor"));
                           _autoScrollCBox.Checked = bool.Parse(reader.GetAttribute("auto_scroll"));
                           // SetFirstChan only stores the first channel in _scrollVert. The final
                           // BuildWindow reads it back with GetFirstChan.
                           SetFirstChan(int.Parse(reader.GetAttribute("first_chan")));
                           int width;
                           if (int.TryParse(reader.GetAttribute("width"), out width))
                              this._chan_width = width;
                           }
                        catch
                           {
                           }
                        reader.Skip();
                        }
                        break;

                     case "ScopeTimes":
                        {
                        reader.MoveToContent();
                        if (reader.IsEmptyElement)
                           {
                           reader.Read(); // if the channel is empty (meaning unused) move past <ScopeTimes />
                           return;
                           }

                        reader.Read();
                        // Reads the four time elements in any order. Each case Skips to the next
                        // sibling, and the end tag breaks out of the loop.
                        while (!reader.EOF)
                           {
                           if (reader.IsStartElement())
                              {
                              switch (reader.Name)
                                 {
                                 default:
                                    reader.Skip();
                                    break;
                                 case "LeftSide":
                                    {
                                    UInt32 most = UInt32.Parse(reader.GetAttribute("word_a"));
                                    UInt32 middle = UInt32.Parse(reader.GetAttribute("word_b"));
                                    UInt32 least = UInt32.Parse(reader.GetAttribute("word_c"));
                                    this._lftSideTime = new BrateRen.U96(most, middle, least);
                                    reader.Skip();
                                    }
                                    break;

                                 case "Width":
                                    {
                                    UInt32 most = UInt32.Parse(reader.GetAttribute("word_a"));
                                    UInt32 middle = UInt32.Parse(reader.GetAttribute("word_b"));
                                    UInt32 least = UInt32.Parse(reader.GetAttribute("word_c"));
                                    this._timeWidth = new BrateRen.U96(most, middle, least);
                                    reader.Skip();
                                    }
                                    break;

                                 case "LeftCursor":
                                    {
                                    UInt32 most = UInt32.Parse(reader.GetAttribute("word_a"));
                                    UInt32 middle = UInt32.Parse(reader.GetAttribute("word_b"));
                                    UInt32 least = UInt32.Parse(reader.GetAttribute("word_c"));
                                    this._lftCursorTime = new BrateRen.U96(most, middle, least);
                                    reader.Skip();
                                    }
                                    break;

                                 case "RightCursor":
                                    {
                                    UInt32 most = UInt32.Parse(reader.GetAttribute("word_a"));
                                    UInt32 middle = UInt32.Parse(reader.GetAttribute("word_b"));
                                    UInt32 least = UInt32.Parse(reader.GetAttribute("word_c"));
                                    this._rhtCursorTime = new BrateRen.U96(most, middle, least);
                                    reader.Skip();
                                    }
                                    break;
                                 }
                              }
                           else
                              {
                              reader.Read();
                              break;
                              }
                           }
                        reader.Skip();
                        }
                        break;
                     case "ClocksTimeOptions":
                        {
                        try
                           {
                           _timeDisplaySelect = int.Parse(reader.GetAttribute("select"));
                           _clkTargetIndex = int.Parse(reader.GetAttribute("clk_target"));
                           }
                        catch
                           {
                           }
                        reader.Skip();
                        }
                        break;
                     case "TimeDisplayOptions":
                        {
                        try
                           {
                           _timeUnitSelect = int.Parse(reader.GetAttribute("select"));
                           _timeLeadingDigits = int.Parse(reader.GetAttribute("leading_digits"));
                           _timeTrailingDigits = int.Parse(reader.GetAttribute("trailing_digits"));
                           }
                        catch
                           {
                           }
                        reader.Skip();
                        }
                        break;

                     case "ThreadGroups":
                        {
                        reader.MoveToContent();
                        if (reader.IsEmptyElement)
                           {
                           reader.Read(); // if the channel is empty (meaning unused) move past <chlists />
                           return;
                           }

                        reader.Read();
                        while (!reader.EOF)
                           {
                           if (reader.IsStartElement())
                              {
                              // Masks are applied to the target by its saved index, not by the
                              // element's name. Absent or malformed masks leave that group
                              // unchanged.
                              int index = int.Parse(reader.GetAttribute("index"));

                              if (UInt32.TryParse(reader.GetAttribute("group_a"), out var group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_A, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_b"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_B, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_c"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_C, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_d"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_D, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_e"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_E, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_f"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_F, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_g"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_G, group_a);
                              if (UInt32.TryParse(reader.GetAttribute("group_h"), out group_a))
                                 SetThreadGroupMask(index, THREAD_GROUP.THREAD_GROUP_H, group_a);

                              reader.Skip();
                              }
                           else
                              {
                              reader.Read();
                              break;
                              }
                           }
                        reader.Skip();
                        }
                        break;

                     // This element is skipped without being read.
                     case "SignalNameOverrides":
                        {
                        reader.MoveToContent();
                        reader.Skip();
                        reader.Skip();
                        }
                        break;

                     // note: the main while loop already caught the premise that the reader has an element
                     case "ScopeChannels":
                        {
                        reader.MoveToContent();
                        if (reader.IsEmptyElement)
                           {
                           reader.Read(); // if the channel is empty (meaning unused) move past <chlists />
                           return;
                           }

                        reader.Read();
                        while (!reader.EOF)
                           {
                           if (reader.IsStartElement())
                              {
                              switch (reader.Name)
                                 {
                                 case "ScopeChan":
                                    {
                                    try
                                       {
                                       // The node number must parse for a channel to be restored.
                                       // Any exception drops just this channel and moves on to the
                                       // next.
                                       int i = int.Parse(reader.GetAttribute("index"));
                                       if (int.TryParse(reader.GetAttribute("node_num"), out var tNodeNum))
                                          {
                                          _scopeChanList[i].SetNodeNum(tNodeNum);
                                          string rawName = reader.GetAttribute("name");
                                          string alias = reader.GetAttribute("alias");

                                          int targetIndex;
                                          if (int.TryParse(reader.GetAttribute("target"), out targetIndex))
                                             _scopeChanList[i].TargetIndex = targetIndex;

                                          bool isFmtd;
                                          bool isDiscrete;
                                          if (bool.TryParse(reader.GetAttribute("is_analog"), out isFmtd))
                                             _scopeChanList[i].IsAnalog = true;
                                          if (bool.TryParse(reader.GetAttribute("is_discrete"), out isDiscrete))
                                             _scopeChanList[i].IsDiscrete = true;

                                          _scopeChanList[i].SymbolBaseName = reader.GetAttribute("sym_base_name");
                                          string symSymPath = reader.GetAttribute("sym_path");
                                          // The parsed list keeps the trailing -1, so
                                          // SaveProject's -1-terminated loop can write it out
                                          // again.
                                          if (symSymPath != null && symSymPath != "")
                                             {
                                             string[] parts = symSymPath.Split(',');
                                             List<int> symPathList = new List<int>();
                                             foreach (string part in parts)
                                                {
                                                int num = -1;
                                                int.TryParse(part, out num);
                                                symPathList.Add(num);
                                                }
                                             _scopeChanList[i].SymbolSymPath = symPathList;
                                             }
                                          int symChanHint;
                                          if (int.TryParse(reader.GetAttribute("sym_chan_hint"), out symChanHint))
                                             _scopeChanList[i].SymbolChannelHint = symChanHint;

                                          // Analog channels rebind by node number, and discrete
                                          // channels by name, adding the symbol if Gasket lacks
                                          // it. Plain digital channels just take their names and
                                          // are marked available.
                                          if (_scopeChanList[i].IsAnalog)
                                             SetAnalogNodeText(targetIndex, alias, tNodeNum, i);
                                          else if (_scopeChanList[i].IsDiscrete)
                                             SetDiscreteNodeText(targetIndex, rawName, alias, i, true);
                                          else
                                             {
                                             _scopeChanList[i].SetNodeName(rawName, alias);
                                             _scopeChanList[i].Unavailable = false;
                                             }

                                          bool garvevan;
                                          if (bool.TryParse(reader.GetAttribute("garvevan"), out garvevan))
                                             _scopeChanList[i].GarvevanEnable = garvevan;
                                          int height;
                                          if (int.TryParse(reader.GetAttribute("height"), out height))
                                             _scopeChanList[i].MinHeight = height;

                                          UInt32 stateMask;
                                          if (UInt32.TryParse(reader.GetAttribute("chan_state_mask"), out stateMask))
                                             _scopeChanList[i].ChanStateMask = stateMask;

                                          float maxval, minval;
                                          if (float.TryParse(reader.GetAttribute("max_value"), out maxval) && float.TryParse(reader.GetAttribute("min_value"), out minval))
                                             _scopeChanList[i].SetOverrideRange(maxval, minval);
                                          }
                                       }
                                    catch
                                       {
                                       }
                                    reader.Skip();
                                    }
                                    break;

                                 default:
                                    reader.Skip();
                                    break;
                                 }
                              }
                           else
                              {
                              reader.Read(); // need to trap && reader.LocalName="ScopeChannels" element before completely breaking out
                              break;
                              }
                           }
                        reader.Skip();
                        }
                        break;
                     }
                  }
               else
                  {
                  reader.Read(); // need to trap && reader.LocalName="ScopeChannels" element before completely breaking out
                  break;
                  }
               }

            // Reset marks discrete channels without data as unavailable and clears the buffers.
            // BuildWindow then lays out with the restored width, heights and first channel.
            Reset();
            BuildWindow(-1, false);
            }
         }

      public override bool IsSaveToProjectWhenClosed()
         {
         return true;
         }

      /// <summary>
      /// Shares the static pen table. Value 23 gives pen 3.
      /// </summary>
      public static Pen GetDiscreteEnumPen(int val)
         {
         return _discreteEnumPen[val % DISCRETE_ENUM_COLOR_CNT];
         }

      /// <summary>
      /// Returns the first channel, in index order, whose IsYInChan accepts y, or null when none
      /// does.
      /// </summary>
      private Scope_Chan_List GetScopeChanFromY(int y)
         {
         for (int i = 0; i < NUM_SCOPE_CHANNELS; i++)
            {
            Scope_Chan_List chan = _scopeChanList[i];
            if (chan.IsYInChan(y))
               return chan;
            }
         return null;
         }

      /// <summary>
      /// Static, so every instance shares these pens; each constructor refills them.
      /// </summary>
      private static Pen[] _discreteEnumPen = new Pen[DISCRETE_ENUM_COLOR_CNT];
      }
   }

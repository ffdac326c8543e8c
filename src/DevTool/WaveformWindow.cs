/*
 * Records and replays a bounded history of the waveform window's view: time width, left-edge time,
 * both cursor times, which waveform sits in each slot, and each waveform's min/max and height. It
 * also builds a table that gives each mouse-proximity kind its hover cursor, drag cursor, clip
 * type, control state name and tooltip text. After each view change, WaveformContextUpdate
 * compares the live state with a working snapshot, merges a run of changes of the same kind into
 * one step, and pushes steps onto a newest-first list capped at 32 entries. The back and forward
 * methods move an index through that list, restore a snapshot and set the two navigation buttons'
 * enabled state. While they do this they hold a lockout counter, so the rebuild they cause is not
 * recorded as a new change. The rest declares drag, scroll and layout fields and constants.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using BrateRen;

namespace DevTool {
  public partial class WaveformWindow : TabPageInfo, IDisposable {

    #region waveform context save point support

    /// <summary>
    /// Upper bound on saved history entries; after each push, entries beyond it are cut from the
    /// end of the list, which holds the oldest states.
    /// </summary>
    private const int WaveformContextMaxSavePoints = 32;
    /// <summary>
    /// Snapshot of the most recently seen state, not yet in the list. Null means there is no
    /// baseline, so the next Update only takes one. Its _type records which kind of change produced
    /// it, so a further change of the same kind overwrites it instead of adding a step.
    /// </summary>
    private WaveformContextSavePoint _waveformContextSavePointWorking;
    /// <summary>
    /// Nesting counter: while it is above zero, WaveformContextUpdate records nothing. The navigate
    /// methods raise it around their restore.
    /// </summary>
    private volatile int _waveformContextLockout = 0;

    /// <summary>
    /// Set and Release must be paired. Because this is a count and not a flag, nested sections
    /// re-enable recording only when the outermost Release runs.
    /// </summary>
    private void WaveformContextLockoutSet() {
      _waveformContextLockout++;
    }

    private void WaveformContextLockoutRelease() {
      _waveformContextLockout--;
    }

    /// <summary>
    /// Drops all history and the baseline, marks the position as the live state (-1) and disables
    /// both buttons. The closing Update call finds a null working snapshot and so only takes a
    /// fresh baseline of the current view.
    /// </summary>
    public void WaveformContextReset() {
      _waveformContextSavePointList.Clear();
      _waveformContextSavePointWorking = null;
      _waveformContextSavePointIndex = -1;
      _navBackBtn.Enabled = false;
      _navForwardBtn.Enabled = false;
      WaveformContextUpdate();
    }

    /// <summary>
    /// Call after any view change. With no baseline it stores one and returns. Otherwise it
    /// classifies the change by a fixed priority: time width, then left-edge time, then the left
    /// and right cursor times, then waveform order, min/max and height. The first test that differs
    /// decides the type, and INVALID afterwards means nothing tracked has changed.
    /// </summary>
    public void WaveformContextUpdate() {
      if (_waveformContextLockout > 0) {
        return;
      }
      WaveformContextSavePointType newType = WaveformContextSavePointType.INVALID;
      //
      if (_waveformContextSavePointWorking == null) {
        // The baseline is typed INVALID. No real change type equals that, so the first classified
        // change always pushes the baseline instead of overwriting it.
        _waveformContextSavePointWorking = new WaveformContextSavePoint(newType, _lftSideTime, _timeWidth, _lftCursorTime, _rhtCursorTime, _displayedWaveforms, GetTopVisibleWaveformIndex());
      } else {
        //
        if (_timeWidth < _waveformContextSavePointWorking._timeWidth) {
          newType = WaveformContextSavePointType.ZOOM_IN;
        } else if (_timeWidth > _waveformContextSavePointWorking._timeWidth) {
          newType = WaveformContextSavePointType.ZOOM_OUT;
        } else if (_lftSideTime < _waveformContextSavePointWorking._lftSideTime && _scrollDueToAutoScroll == false) {
          newType = WaveformContextSavePointType.SCROLL_LEFT;
        } else if (_lftSideTime > _waveformContextSavePointWorking._lftSideTime && _scrollDueToAutoScroll == false) {
          newType = WaveformContextSavePointType.SCROLL_RIGHT;
        } else if (_lftCursorTime != _waveformContextSavePointWorking._lftCursorTime) {
          newType = WaveformContextSavePointType.LEFT_CURSOR;
        } else if (_rhtCursorTime != _waveformContextSavePointWorking._rhtCursorTime) {
          newType = WaveformContextSavePointType.RIGHT_CURSOR;
        } else {
          // Compares each slot's displayed waveform with the one captured in the snapshot. Any
          // mismatch means traces were moved or swapped between slots.
          for (int waveformIndex = 0; waveformIndex < NUM_WAVEFORMS; waveformIndex++) {
            if (_displayedWaveforms[waveformIndex] != _waveformContextSavePointWorking._waveforms[waveformIndex]) {
              newType = WaveformContextSavePointType.WAVEFORM_ORDER;
            }
          }
          //
          if (newType == WaveformContextSavePointType.INVALID) {
            // Only waveforms that support min/max are compared. GetEffectiveMinMax yields the
            // values currently in force; the auto flag it also returns is not used here.
            for (int waveformIndex = 0; waveformIndex < NUM_WAVEFORMS; waveformIndex++) {
              if (_displayedWaveforms[waveformIndex].IsMinMaxSupported) {
                bool autoMinMaxEnabled;
                float min;
                float max;
                _displayedWaveforms[waveformIndex].GridLines.GetEffectiveMinMax(out autoMinMaxEnabled, out min, out max);
                if (min != _waveformContextSavePointWorking._min[waveformIndex] || max != _waveformContextSavePointWorking._max[waveformIndex]) {
                  newType = WaveformContextSavePointType.WAVEFORM_MIN_MAX;
                }
              }
            }
          }
          //
          if (newType == WaveformContextSavePointType.INVALID) {
            // Height is tested last, so a change that both reorders traces and resizes one is
            // recorded as WAVEFORM_ORDER.
            for (int waveformIndex = 0; waveformIndex < NUM_WAVEFORMS; waveformIndex++) {
              if (_displayedWaveforms[waveformIndex].WaveformHeight != _waveformContextSavePointWorking._height[waveformIndex]) {
                newType = WaveformContextSavePointType.WAVEFORM_HEIGHT;
              }
            }
          }
        }
        //
        if (newType != WaveformContextSavePointType.INVALID) {
          // Same kind as the previous change: the working snapshot is overwritten. Three zoom-ins
          // in a row therefore become one history step, and going back past it lands on the state
          // before the first of them.
          if (newType == _waveformContextSavePointWorking._type) {
            _waveformContextSavePointWorking = new WaveformContextSavePoint(newType, _lftSideTime, _timeWidth, _lftCursorTime, _rhtCursorTime, _displayedWaveforms, GetTopVisibleWaveformIndex());
          } else {
            // An index above zero means the user had navigated back. Entries 0 to index-1 are the
            // newer states ahead of that position, and they are dropped so the new change starts a
            // fresh forward path. Example: index 2 removes entries 0 and 1.
            if (_waveformContextSavePointIndex > 0) {
              _waveformContextSavePointList.RemoveRange(0, _waveformContextSavePointIndex);
            }
            // The outgoing working snapshot, which is the state left by the previous run of
            // changes or the baseline, becomes the newest entry. A snapshot of the current state,
            // tagged with the new type, becomes the working one.
            _waveformContextSavePointList.Insert(0, _waveformContextSavePointWorking);
            _waveformContextSavePointWorking = new WaveformContextSavePoint(newType, _lftSideTime, _timeWidth, _lftCursorTime, _rhtCursorTime, _displayedWaveforms, GetTopVisibleWaveformIndex());
            // -1 marks being at the live state rather than at a position inside the list.
            _waveformContextSavePointIndex = -1;
            // Keeps only the newest entries. Example: with 33 entries, RemoveRange(32, 1) drops
            // the single oldest one.
            if (_waveformContextSavePointList.Count > WaveformContextMaxSavePoints) {
              _waveformContextSavePointList.RemoveRange(WaveformContextMaxSavePoints, _waveformContextSavePointList.Count - WaveformContextMaxSavePoints);
            }
            _navBackBtn.Enabled = true;
            _navForwardBtn.Enabled = false;
          }
        }
      }
    }

    /// <summary>
    /// Steps toward older entries. From the live state it first pushes the working snapshot, so
    /// forward can return to it, and then restores the former newest entry, now at index 1.
    /// Example: with list [A, B] and working C, one back gives [C, A, B] at index 1 and restores A.
    /// A second back moves to index 2 and restores B.
    /// </summary>
    public void WaveformContextNavigateBack() {
      if (_navBackBtn.Enabled == false) {
        return;
      }
      // Without the lockout, the restore's rebuild would reach WaveformContextUpdate and be
      // recorded as a new change, which would cut away the forward entries.
      WaveformContextLockoutSet();
      bool updateForwardBtn = false;
      bool updateBackBtn = false;
      WaveformContextSavePoint wcsp = null;
      //
      if (_waveformContextSavePointIndex >= 0) {
        // Already inside the list: move one entry older if there is one.
        if (_waveformContextSavePointIndex < (_waveformContextSavePointList.Count - 1)) {
          _waveformContextSavePointIndex++;
          wcsp = _waveformContextSavePointList[_waveformContextSavePointIndex];
        } else {
          // At the oldest entry, wcsp stays null so nothing is restored; this press only disables
          // the back button.
          _waveformContextSavePointIndex = (_waveformContextSavePointList.Count - 1);
          updateBackBtn = true;
        }
        // Clearing the working snapshot makes the next Update take a new baseline instead of
        // comparing against a state that no longer matches the view.
        _waveformContextSavePointWorking = null;
      } else {
        //   
        if (_waveformContextSavePointList.Count > 0) {
          wcsp = _waveformContextSavePointList[0];
          if (_waveformContextSavePointWorking != null) {
            _waveformContextSavePointList.Insert(0, _waveformContextSavePointWorking);
            _waveformContextSavePointWorking = null;
            _waveformContextSavePointIndex = 1;
          } else {
            // With no working snapshot there is nothing to keep for forward, so index 0 restores
            // list[0] directly.
            _waveformContextSavePointIndex = 0;
          }
          // Count can be 1 only on the path without an insert. At index 0 there is then nothing
          // newer to return to, so forward is disabled.
          if (_waveformContextSavePointList.Count == 1) {
            updateForwardBtn = true;
          }
        }
      }
      WaveformContextRestore(wcsp);
      //
      _navBackBtn.Enabled = !updateBackBtn;
      _navForwardBtn.Enabled = !updateForwardBtn;
      WaveformContextLockoutRelease();
    }

    /// <summary>
    /// Steps toward newer entries by decrementing the index and restoring that entry. Forward stays
    /// enabled only while the index is still above zero. Back is always re-enabled, because an
    /// older entry exists after any forward step. At index 0 or below nothing is restored and
    /// forward is disabled.
    /// </summary>
    public void WaveformContextNavigateForward() {
      if (_navForwardBtn.Enabled == false) {
        return;
      }
      WaveformContextLockoutSet();
      //
      bool updateForwardBtn = true;
      //
      if (_waveformContextSavePointIndex > 0) {
        _waveformContextSavePointIndex--;
        WaveformContextSavePoint wcsp = _waveformContextSavePointList[_waveformContextSavePointIndex];
        WaveformContextRestore(wcsp);
        // As in back navigation, the next Update starts from a fresh baseline.
        _waveformContextSavePointWorking = null;
        //
        if (_waveformContextSavePointIndex > 0) {
          updateForwardBtn = false;
        }
      }
      //
      _navBackBtn.Enabled = true;
      _navForwardBtn.Enabled = !updateForwardBtn;
      //
      WaveformContextLockoutRelease();
    }

    /// <summary>
    /// A null snapshot is ignored. Time values are copied into the existing time objects with
    /// CopyDataTo rather than by replacing the fields. Each slot gets its saved waveform first,
    /// then that waveform gets its saved min/max (only where supported) and height. BuildWindow
    /// then rebuilds the view, using the saved top visible waveform index.
    /// </summary>
    private void WaveformContextRestore(WaveformContextSavePoint wcsp) {
      if (wcsp == null) {
        return;
      }
      //
      wcsp._timeWidth.CopyDataTo(_timeWidth);
      wcsp._lftSideTime.CopyDataTo(_lftSideTime);
      wcsp._lftCursorTime.CopyDataTo(_lftCursorTime);
      wcsp._rhtCursorTime.CopyDataTo(_rhtCursorTime);
      for (int waveformIndex = 0; waveformIndex < NUM_WAVEFORMS; waveformIndex++) {
        _displayedWaveforms[waveformIndex] = wcsp._waveforms[waveformIndex];
        if (_displayedWaveforms[waveformIndex].IsMinMaxSupported) {
          _displayedWaveforms[waveformIndex].GridLines.SetMinMax(wcsp._min[waveformIndex], wcsp._max[waveformIndex]);
        }
        _displayedWaveforms[waveformIndex].SetWaveformHeight(wcsp._height[waveformIndex]);
      }
      BuildWindow(wcsp._topIndex, true);
    }

    /// <summary>
    /// Bundles only the left-edge time, time width and both cursor times. Unlike a save point, it
    /// leaves out waveform order, min/max and heights.
    /// </summary>
    public WaveformWindowView GetView() {
      return new WaveformWindowView(_lftSideTime, _timeWidth, _lftCursorTime, _rhtCursorTime);
    }

    /// <summary>
    /// Assigns the view's four values directly to the fields rather than through CopyDataTo, then
    /// invalidates the tab page so it repaints.
    /// </summary>
    public void SetView(WaveformWindowView view) {
      _lftSideTime = view.LftSideTime;
      _timeWidth = view.TimeWidth;
      _lftCursorTime = view.LftCursorTime;
      _rhtCursorTime = view.RhtCursorTime;
      _tabPage.Invalidate();
    }

    #endregion // waveform context save point support

    #region drag waveform support methods

    private const int FUDGE = 4;
    private const int FUDGE_2X = 8;

    private WaveformWindowButton _dragWaveform = null;
    private bool _isDragWaveformsReordered = false;

    private Control _disabledControlShowingToolTip = null;

    private Point _lastMouseMovePoint;

    #endregion // drag waveform support methods

    #region resize drag support methods

    private bool _tempEndDrag = false;

    private const int DRAGGED_FOR_AWHILE_TIME = 250;

    //
    // constants
    //

    private const float WHEEL_MIN_MAX_FACTOR = 0.25f;

    #endregion // resize drag support methods

    #region unedited original source
    
    private const float DEFAULT_TIME_WIDTH_MICROSECONDS = 100;
    /// <summary>
    /// Sentinel meaning no waveform; -1 lies outside the slot range 0 to NUM_WAVEFORMS-1.
    /// </summary>
    public const int INVALID_WAVEFORM_INDEX = -1;
    public const uint DEFAULT_ETPU_CHANNEL_MASK = 0x000000FF;
    public const uint INVALID_ETPU_CHANNEL_MASK = 0xBAD1BAD1;  // use this value in structures to indicate 'bad data'
    public const bool DEFAULT_SNAP_TO_ETPU_CHAN_FLAGS = false;
    public const bool DEFAULT_SHOW_BEHAVIOR_VERIFICATION = true;
    public const bool DEFAULT_SHOW_GRIDLINES = true;
    public const bool DEFAULT_SHOW_HORIZONTAL_CURSORS = true;
    public const float INVALID_MIN_MAX_VAL = -1.0f;
    public const string OFF_STR = "[OFF]";
    /// <summary>
    /// Fixed slot count. Every per-waveform loop in the save-point code runs over exactly this many
    /// slots, so the displayed-waveform array and each snapshot's arrays must hold at least 30
    /// entries.
    /// </summary>
    public const int NUM_WAVEFORMS = 30;
    public const int DOUBLE_CLICK_ACTIVE_TIME = 2000;           // from double-click, miliseconds of "extra help tool-tips"

    // Waveform Window
    public U96 MAX_TIME_WIDTH;
    private const int HIGHLIGHT_WIDTH = 7; // note lower numbers get tight to adjacent waveforms and wider get tightish to edges of waveforms
    private const double MAX_SCOPE_TIME_WIDTH = 1.0e15;
    private const double MIN_SCOPE_TIME_WIDTH = 1.0e6;

    /// <summary>
    /// These public tooltip strings are also used as row text in the proximity table that
    /// InitMouseLookup builds.
    /// </summary>
    public const string toolTipAutoMinMaxBufferStr =   "Auto-adjust the 'Min' and 'Max' to bound the entire waveform ('visible' and 'not-visible')";
    public const string toolTipAutoMinMaxViewStr =     "Auto-adjust the 'Min' and 'Max' to bound just the visible portion of the waveform";
    public const string toolTipAutoMinMaxCursorsStr =  "Auto-adjust the 'Min' and 'Max' to bound the portion of the waveform that is between the vertical cursors";
    public const string toolTipZoomCursorTimeStr =     "Zoom (time) the portion of the waveforms between the two vertical cursors";
    public const string toolTipZoomInTimeStr =         "Zoom in to view a smaller (less time) area of the waveforms";
    public const string toolTipZoomOutTimeStr =        "Zoom out to view a larger (more time) area of the waveforms";
    public const string toolTipHorizontalScrollStr =   "Adjust time using mouse-wheel";
    public const string toolTipVerticalScrollStr =     "Change active waveform using wheel-mouse";

    #endregion // unedited original source

    #region structures


    #endregion // structures

    private static WaveformWindow _i;

    private Rectangle _scopeRect;

    private Point _waveformDragStartPoint;
    private float _waveformDragMin;
    private float _waveformDragMax;
    private U96 _waveformDragLftTime;
    private AmplitudeDrag _amplitudeDrag;
    private float _amplitudeDragMin;
    private float _amplitudeDragVal;
    private float _amplitudeDragMax;

    private int _selWaveformIndex;
    private VerticalCursor _selVerticalCursor;

    // mouse wheel - vert and horiz scroll paging
    private int _scroll_horz_position;

    private bool _isScrollEvent;
    private int _scrollEvent;

    private MOUSE_PROXIMITY _dragCursor;

    private int _mouse_reentrance_flag;

    /// <summary>
    /// Win32 message number of WM_MOUSELEAVE.
    /// </summary>
    private const uint WM_MOUSELEAVE = 0x02A3;

    private VScrollBar _scrollVert;
    private HScrollBar _scrollHorz;

    private CheckBox _autoScrollCheckBox;
    /// <summary>
    /// WaveformContextUpdate reads this flag. While it is set, left-edge time changes are not
    /// recorded as scroll steps.
    /// </summary>
    private bool _scrollDueToAutoScroll;

    public ClickButtonEx _pauseBtn;

    /// <summary>
    /// Each button's Enabled state also acts as the guard for its navigate method, which returns at
    /// once while the button is disabled.
    /// </summary>
    public ClickButtonEx _navBackBtn;
    public ClickButtonEx _navForwardBtn;

    #region drawing constants

    private const int VARIABLE_ENUM_COLOR_CNT = 10;

    public const int DEFAULT_WAVEFORM_HEIGHT = 31;
    private const int BTN_HEIGHT     = 20;
    private const int BTN_WIDTH      = 25;
    private const int BTN_SPACER     = (1 * 5);
    private const int BTN_LITTLE_GAP = (1 * 2);
    private const int BTN_MID_GAP    = (1 * 5);
    private const int BTN_BIG_GAP    = (2 * 6);

    private const int MIN_WAVEFORM_HEIGHT = 25;
    private const int MIN_WAVEFORM_WIDTH = 125;

    private const int SPACER = (1 * 2);

    public const int SCROLL_VERT_WIDTH = 13;
    private const int SCROLL_HORZ_HEIGHT = 16;

    private const int SB_ZOOM = 999;
    private const float DN_INVALID_VALUE = 123456.66f;

    #endregion // drawing constants

    #region static ui_find

    /// <summary>
    /// Rebuilds the proximity table. Clearing the list first means a second call replaces the rows
    /// instead of appending to them. Rows must be added in the numeric order of MOUSE_PROXIMITY,
    /// starting with OFF, because the check at the end requires each row's Proximity to equal its
    /// position in the list.
    /// </summary>
    private static void InitMouseLookup() {
      _mouseLookupList.Clear();

      // These cursors are created from resource bytes through a MemoryStream. The same three
      // cursor objects are shared by several rows below.
      Cursor cursorInScopeDrag = new Cursor(new MemoryStream(Properties.Resources.CursorReadyDrag));
      Cursor cursorInScopeDragging = new Cursor(new MemoryStream(Properties.Resources.CursorDragging));
      Cursor cursorInScope = new Cursor(new MemoryStream(Properties.Resources.CursorInScope));
      // Two-line tooltip texts are joined with Environment.NewLine.
      string tiscTodDebugTimeDprecated = "Double-click to run to this time" + Environment.NewLine + "Use the mouse-wheel zoom time in/out (left-aligned)";
      string tiscTodDebugTimeDprecated2 = "Double-click to run to this time" + Environment.NewLine + "Use the mouse-wheel zoom time in/out (right aligned)";
      string autoScrollStr = "When checked: locks the waveform to the currently-displayed simulation time region" + Environment.NewLine + "When not checked: always show the latest simulation data";
      string navHome = "Click to view the earliest section of the waveform" + Environment.NewLine + "Mouse-wheel changes the far-left-edge display time";
      string navEnd = "Click to view the most recent section of the waveform" + Environment.NewLine + "Mouse-wheel changes the far-right-edge display time";
      string ttContextTimeText = "This is the 'Context' time set by clicking on a trace log in the trace window." + Environment.NewLine + "Double click to reset and run the simulation to this point in time";
      string ttCurrentTime = "This displays the current simulation time." + Environment.NewLine + "Double click to reset and run the simulation to this point in time";

      // mouse is up, normal state
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.OFF,                              "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          ""));

      //
      // vertical cursors
      //
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT,            "",                                Cursors.Cross,             cursorInScope,           ClipType.Scope,         "Left vertical cursor"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT,           "",                                Cursors.Cross,             cursorInScope,           ClipType.Scope,         "Right vertical cursor"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT,         "",                                Cursors.Cross,             cursorInScope,           ClipType.Scope,         "Context vertical cursor"));

      // Rows with a non-empty control state name share names such as RESIZE_HEIGHT_WIDTH or
      // RESIZE_TIME_MANUAL across related proximities.
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.WAVEFORM_WIDTH,                  "RESIZE_HEIGHT_WIDTH",             Cursors.VSplit,            Cursors.VSplit,          ClipType.BoundedWaveWidth,         "Adjust waveforms widths'"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.WAVEFORM_HEIGHT,                 "RESIZE_HEIGHT_WIDTH",             Cursors.HSplit,            Cursors.HSplit,          ClipType.BoundedWaveHeight,        "Adjust waveform height ^"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.SIGNAL_AMPLITUDE,                "RESIZE_MIN_MAX_MANUAL",           Cursors.HSplit,            Cursors.HSplit,          ClipType.BoundedAmplitude,         "adjust_amplitude"));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.RESET_AND_GOTO,                  "RUNNING",                         Cursors.Default,           Cursors.Default,         ClipType.None,          "reset_and_run_to_time"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.GOTO,                            "RUNNING",                         Cursors.Default,           Cursors.Default,         ClipType.None,          "run_to_time"));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME,             "RESIZE_TIME_MANUAL",              Cursors.PanWest,           Cursors.Default,         ClipType.None,          "This is the time corresponding to the far left edge of the waveforms"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_MOUSE,                      "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "This displays the simulation time corresponding to the mouse location in the waveform"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_RIGHT_EDGE_TIME,            "RESIZE_TIME_MANUAL",              Cursors.PanEast,           Cursors.Default,         ClipType.None,          "This is the time corresponding to the far right edge of the waveforms"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_DATA_START,                 "",                                Cursors.Default,           Cursors.Default,         ClipType.Win,           "This is the time of the active-waveforms very first data point"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT,          "",                                cursorInScopeDrag,         cursorInScopeDragging,   ClipType.Win,           ttContextTimeText));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_CURRENT_TIME,               "RUNNING",                         cursorInScopeDrag,         cursorInScopeDragging,   ClipType.Win,           ttCurrentTime));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME,      "RESIZE_TIME_MANUAL",              Cursors.PanWest,           cursorInScopeDragging,   ClipType.Win,           tiscTodDebugTimeDprecated));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_DELTA_TIME,                 "SNAPPING",                        Cursors.NoMoveHoriz,       Cursors.No,              ClipType.Win,           "This displays the simulation time difference between the two vertical cursors"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME,     "RESIZE_TIME_MANUAL",              Cursors.PanEast,           cursorInScopeDragging,   ClipType.Win,           tiscTodDebugTimeDprecated2));

      //
      // buttons
      //
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_SETUP,                       "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Open the 'Waveform Window' configuration dialog"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_HELP,                        "",                                Cursors.Help,              Cursors.Help,            ClipType.Win,           "Open the 'Waveform Window' section of the help manual"));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_AUTO_SCROLL,                 "AUTO_SCROLL",                     Cursors.Default,           Cursors.Default,         ClipType.None,          autoScrollStr));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_CONTEXT_BACK,                "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Navigate to previous context (zoom/scroll/cursors/etc.)"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_CONTEXT_FORWARD,             "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Navigate to next newer context (zoom/scroll/cursors/etc.)"));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_TIME_AUTO,                   "RESIZE_TIME_AUTO",                Cursors.Default,           Cursors.Default,         ClipType.None,          "Zoom to a view with current time and a reasonable amount of waveform activity (find signal)"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_TIME_ZOOM_CURSORS,           "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          toolTipZoomCursorTimeStr));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN,                "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          toolTipZoomInTimeStr));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT,               "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          toolTipZoomOutTimeStr));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_VIEW,           "RESIZE_MIN_MAX_AUTO",             Cursors.Default,           Cursors.Default,         ClipType.None,          toolTipAutoMinMaxViewStr));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_CURSORS,        "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          toolTipAutoMinMaxCursorsStr));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_IN,             "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Increase the maximum and decrease the miniumum to make the waveform look smaller"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_OUT,            "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Decrease the maximum and increase the miniumum make the waveform look bigger"));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_SNAP_LEFT,                   "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Move the selected vertical cursor to the next pin transition to the left"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_SNAP_SWAP,                   "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Change the selected vertical cursor"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_FIND_CURSORS,                "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Bring the vertical cursors into view"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_SNAP_RIGHT,                  "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Move the selected vertical cursor to the next pin transition to the right"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_RUN_TO_LEFT_VERT_CURSOR,     "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Resets (if needed) and runs the simulation to the Left Vertical Cursor's time"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_RUN_TO_CONTEXT_VERT_CURSOR,  "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Resets (if needed) and runs the simulation to the Context Vertical Cursor's time"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_RUN_TO_RIGHT_VERT_CURSOR,    "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Resets (if needed) and runs the simulation to the Right Vertical Cursor's time"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_RUN_FOREVER,                 "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Run forever"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_RESET_AND_RUN_FOREVER,       "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Reset and run forever"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_PAUSE,                       "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          "Pause"));

      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_HOME,                        "",                                Cursors.PanWest,           Cursors.Default,         ClipType.None,          navHome));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.BTN_END,                         "",                                Cursors.PanEast,           Cursors.Default,         ClipType.None,          navEnd));

      //
      // min/max values
      //
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.MIN_VERT_VAL,                    "RESIZE_MIN_MAX_MANUAL",           Cursors.PanSouth,          Cursors.No,              ClipType.None,          "Adjust minimum using mouse-wheel"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.MAX_VERT_VAL,                    "RESIZE_MIN_MAX_MANUAL",           Cursors.PanNorth,          Cursors.No,              ClipType.None,          "Adjust maximum using mouse-wheel"));

      //
      // control area
      //
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.CTRL_BUTTON,                     "HelpWaveformChooseSignal",        Cursors.Default,           Cursors.SizeNS,          ClipType.CtrlArea,      "Click to set ... or drag"));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.CTRL_AREA,                       "",                                Cursors.Default,           Cursors.Default,         ClipType.None,          toolTipVerticalScrollStr));

      //
      // scrollbars:
      //
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.SCROLL_HORIZONTAL,               "",                                Cursors.NoMoveHoriz,       Cursors.Default,         ClipType.None,          toolTipHorizontalScrollStr));
      _mouseLookupList.Add(new MouseLookup(MOUSE_PROXIMITY.SCROLL_VERTICAL,                 "",                                Cursors.NoMoveVert,        Cursors.Default,         ClipType.None,          toolTipVerticalScrollStr));

      // Compares each row's Proximity with its position in the list. A missing row shifts every
      // later row down by one, so the first mismatch is reported through Gasket.Bug with that
      // row's proximity name, and checking stops there.
      int countDebug = 0;
      foreach (MouseLookup ds in _mouseLookupList) {
        
        if (countDebug != (int) ds.Proximity) {
          Gasket.Bug("Missing/extra mouse proximity listings, " + ds.Proximity.ToString());
          return;
        }

        countDebug++;
      }
    }

    #endregion // static ui_find
  }
}

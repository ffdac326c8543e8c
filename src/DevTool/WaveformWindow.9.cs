/*
 * Keeps a visible time window, a left-edge time plus a width, and moves it two ways: ScrollHorz
 * handles scrollbar steps and ZoomTimeInOut zooms around an anchor chosen by mouse proximity.
 * GetZoomedTimeWidth clamps the new width, and LeftAlign keeps the left edge from going below
 * zero. The two vertical cursor times feed auto-ranging, which runs GetAutoRangeMinMax and then
 * GetMinMax against analog or variable storage, and they also feed run-to-time through DoGotoTime.
 * Waveforms move between the fixed displayed slots and the hidden list: TurnWaveformOff copies a
 * displayed waveform into a matching or new hidden entry, and CleanupUnusedSignals drops or
 * retargets hidden entries by searching the targets. Nested helper types tie each on-screen label
 * or button to a MOUSE_PROXIMITY value and its lookup entry, and save points snapshot the view and
 * per-waveform ranges.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrateRen;

namespace DevTool
{
    public partial class WaveformWindow : TabPageInfo, IDisposable
    {
        //
        // Strutures and enums
        //
        private class WaveformContextSavePoint
        {
            /// <summary>
            /// A snapshot of the view: the kind of change, the window edges, both cursor times and,
            /// per slot, the waveform, its effective range and its height.
            /// </summary>
            public WaveformContextSavePointType _type;
            public U96 _lftSideTime;
            public U96 _timeWidth;
            public U96 _lftCursorTime;
            public U96 _rhtCursorTime;
            /// <summary>
            /// These arrays are indexed in parallel by slot number, 0 to NUM_WAVEFORMS-1; the
            /// waveform slots hold references to the same button objects the window shows.
            /// </summary>
            public WaveformWindowButton[] _waveforms = new WaveformWindowButton[NUM_WAVEFORMS];
            public float[] _min = new float[NUM_WAVEFORMS];
            public float[] _max = new float[NUM_WAVEFORMS];
            public int[] _height = new int[NUM_WAVEFORMS];
            public int _topIndex;

            public WaveformContextSavePoint(WaveformContextSavePointType type, U96 lftSide, U96 width, U96 lftCursor,
                U96 rhtCursor, WaveformWindowButton[] waveforms, int topIndex)
            {
                _type = type;
                // Each time is wrapped in a freshly constructed U96, so the snapshot does not
                // share the window's own time objects.
                _lftSideTime = new U96(lftSide);
                _timeWidth = new U96(width);
                _lftCursorTime = new U96(lftCursor);
                _rhtCursorTime = new U96(rhtCursor);
                // The waveforms argument must have at least NUM_WAVEFORMS non-null entries, or
                // this loop throws.
                for (int i = 0; i < NUM_WAVEFORMS; i++)
                {
                    _waveforms[i] = waveforms[i];
                    if (waveforms[i].IsMinMaxSupported)
                    {
                        bool dummyIsAutoMinMax;
                        // Only the effective range is kept; whether it was auto-ranged is
                        // discarded.
                        waveforms[i].GridLines.GetEffectiveMinMax(out dummyIsAutoMinMax, out _min[i], out _max[i]);
                    }
                    else
                    {
                        // Waveforms without min/max support get a fixed 0 to 1 range, so every
                        // slot still holds a pair.
                        _min[i] = 0f;
                        _max[i] = 1f;
                    }
                    _height[i] = waveforms[i].WaveformHeight;
                }
                _topIndex = topIndex;
            }
        }

        public enum Align { Closest, Center, WithinOne = Closest };

        //
        // Private members
        //
        /// <summary>
        /// The public enum MOUSE_PROXIMITY and public class MouseLookup are to prevent the user
        /// from changing the MOUSE_PROXIMITY value without considering the other class members
        /// such as MoveCursor.
        /// </summary>
        public enum MOUSE_PROXIMITY
        {
            /// <summary>
            /// The trailing numbers are the implicit ordinal values; inserting a member shifts
            /// every later value.
            /// </summary>
            OFF, //  0 
            VERTICAL_CURSOR_LEFT, //  1 
            VERTICAL_CURSOR_RIGHT, //  2 
            VERTICAL_CURSOR_CONTEXT, //  3 
            WAVEFORM_WIDTH, //  4 
            WAVEFORM_HEIGHT, //  5 
            SIGNAL_AMPLITUDE, //  6 
            RESET_AND_GOTO, //  7 
            GOTO, //  8 
            TEXT_LEFT_EDGE_TIME, //  9 
            TEXT_MOUSE, // 10
            TEXT_RIGHT_EDGE_TIME, // 11
            TEXT_DATA_START, // 12
            TEXT_CONTEXT_TIME_TEXT, // 13
            TEXT_CURRENT_TIME, // 14
            TEXT_LEFT_VERT_CURSOR_TIME, // 15
            TEXT_DELTA_TIME, // 16
            TEXT_RIGHT_VERT_CURSOR_TIME, // 17
            BTN_SETUP, // 18
            BTN_HELP, // 19
            BTN_AUTO_SCROLL, // 20
            BTN_CONTEXT_BACK, // 21
            BTN_CONTEXT_FORWARD, // 22
            BTN_TIME_AUTO, // 23
            BTN_TIME_ZOOM_CURSORS, // 24
            BTN_TIME_ZOOM_IN, // 25
            BTN_TIME_ZOOM_OUT, // 26
            BTN_MIN_MAX_AUTO_VIEW, // 27
            BTN_MIN_MAX_AUTO_CURSORS, // 28
            BTN_MIN_MAX_ZOOM_IN, // 29
            BTN_MIN_MAX_ZOOM_OUT, // 30
            BTN_SNAP_LEFT, // 31
            BTN_SNAP_SWAP, // 32
            BTN_FIND_CURSORS, // 33
            BTN_SNAP_RIGHT, // 34
            BTN_RUN_TO_LEFT_VERT_CURSOR, // 35
            BTN_RUN_TO_CONTEXT_VERT_CURSOR, // 36
            BTN_RUN_TO_RIGHT_VERT_CURSOR, // 37
            BTN_RUN_FOREVER, // 38
            BTN_RESET_AND_RUN_FOREVER, // 39
            BTN_PAUSE, // 40
            BTN_HOME, // 41
            BTN_END, // 42
            MIN_VERT_VAL, // 43
            MAX_VERT_VAL, // 44
            CTRL_BUTTON, // 45
            CTRL_AREA, // 46
            SCROLL_HORIZONTAL, // 47
            SCROLL_VERTICAL, // 48

            // Names GetProximity uses for zones above: no zone, the width bar left of the scope,
            // and the band around the signal line in the waveform area.
            NONE = OFF,
            LAST_WAVE_PLUS_RESIZ_BAR = WAVEFORM_WIDTH,
            LOWER_HORIZONTAL_CROSSUP = SIGNAL_AMPLITUDE,
        };
        /// <summary>
        /// INVALID is first, so it is the value a default-initialised field of this type holds.
        /// </summary>
        private enum WaveformContextSavePointType
        {
            INVALID,
            ZOOM_IN,
            ZOOM_OUT,
            SCROLL_LEFT,
            SCROLL_RIGHT,
            LEFT_CURSOR,
            RIGHT_CURSOR,
            WAVEFORM_ORDER,
            WAVEFORM_MIN_MAX,
            WAVEFORM_HEIGHT
        };
        /// <summary>
        /// Label tagged with a MOUSE_PROXIMITY value; the constructor takes its tooltip from that
        /// proximity's lookup entry and adds the label to the given parent.
        /// </summary>
        public class LabelEx : Label
        {
            private MOUSE_PROXIMITY _proximity;
            public MOUSE_PROXIMITY GetProximity()
            {
                return _proximity;
            }

            public LabelEx(MOUSE_PROXIMITY proximity, Control parent)
            {
                BackColor = Color.Transparent;
                AutoSize = true;
                _proximity = proximity;

                MouseLookup lookup = GetMouseLookup(proximity);
                MyToolTip.SetToolTip(this, lookup.ToolTipText);

                parent.Controls.Add(this);

                // Only these four time readouts get hover highlighting; every other label keeps
                // its transparent background.
                if (proximity == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME ||
                    proximity == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME ||
                    proximity == MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT ||
                    proximity == MOUSE_PROXIMITY.TEXT_CURRENT_TIME)
                {
                    MouseEnter += LabelEx_MouseEnter;
                    MouseLeave += LabelEx_MouseLeave;
                }
            }

            private void LabelEx_MouseLeave(object sender, EventArgs e)
            {
                // On leave the label takes the parent's colour rather than Transparent, so after
                // the first hover its background is the parent's colour.
                BackColor = Parent.BackColor;
            }

            private void LabelEx_MouseEnter(object sender, EventArgs e)
            {
                BackColor = SystemColors.ControlDark;
            }
        }

        /// <summary>
        /// Flat, borderless image button tagged with a MOUSE_PROXIMITY value; it gets its tooltip
        /// and parent the same way LabelEx does.
        /// </summary>
        public class ClickButtonEx : Button
        {
            private MOUSE_PROXIMITY _proximity;
            public MOUSE_PROXIMITY GetProximity()
            {
                return _proximity;
            }

            public ClickButtonEx(MOUSE_PROXIMITY proximity, Image btnImage, Control parent, Size size)
            {
                _proximity = proximity;
                Image = btnImage;
                FlatStyle = FlatStyle.Flat;
                FlatAppearance.BorderSize = 0;
                Size = size;
                MouseLookup lookup = GetMouseLookup(proximity);
                MyToolTip.SetToolTip(this, lookup.ToolTipText);
                parent.Controls.Add(this);
            }
        }

        /// <summary>
        /// Each MouseLookup entry carries one of these values as the clip region tied to its
        /// proximity.
        /// </summary>
        public enum ClipType
        {
            None,
            Scope,
            BoundedWaveHeight,
            BoundedAmplitude,
            BoundedWaveWidth,
            CtrlArea,
            Win,
        };

        /// <summary>
        /// MOUSE_PROXIMITY and MouseLookup are to prevent someone from changing the MOUSE_PROXIMITY
        /// value without considering the other class members such as MoveCursor.  Public
        /// read-only properties are provided to read the Proximity value (there is no public
        /// write for this).
        /// </summary>
        public class MouseLookup
        {
            private MOUSE_PROXIMITY _proximity;
            public MOUSE_PROXIMITY Proximity
            {
                get { return _proximity; }
            }

            private readonly string _helpTopic;
            public string HelpTopic
            {
                get { return _helpTopic; }
            }

            private readonly Cursor _moveCursor;
            public Cursor MoveCursor
            {
                get { return _moveCursor; }
            }

            private readonly Cursor _dragCursor;
            public Cursor DragCursor
            {
                get { return _dragCursor; }
            }

            private readonly string _toolTipText;
            public string ToolTipText
            {
                get { return _toolTipText; }
            }

            private readonly ClipType _clipType;
            public ClipType Clip
            {
                get { return _clipType; }
            }

            /// <summary>
            /// Parameter order differs from field order: the help topic is second and the tooltip
            /// text last, so callers must pass them in that order.
            /// </summary>
            public MouseLookup(MOUSE_PROXIMITY proximity, string helpTopic, Cursor moveCursor, Cursor dragCursor,
                ClipType clipType, string toolTipText)
            {
                _proximity = proximity;
                _moveCursor = moveCursor;
                _dragCursor = dragCursor;
                _clipType = clipType;
                _toolTipText = toolTipText;
                _helpTopic = helpTopic;
            }

            /// <summary>
            /// Lists and the debugger show an entry by its proximity name.
            /// </summary>
            public override string ToString()
            {
                return _proximity.ToString();
            }
        }

        public enum AmplitudeDrag
        {
            None,
            Top,
            Bottom,
            ZoomIn,
            ZoomOut
        }

        /// <summary>
        /// Static, so every window shares one set of lookup entries.
        /// </summary>
        private static List<MouseLookup> _mouseLookupList = new List<MouseLookup>();

        private static readonly string NL = Environment.NewLine;

        private static ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// The set argument chooses how a scrollbar move becomes a time step. delta is the change
        /// in scrollbar value since the last call, taken against _scroll_horz_position, which is
        /// refreshed at the end so the next call measures from here.
        /// </summary>
        private void ScrollHorz(int set, bool isAutoScroll)
        {
            // Only the sign of delta picks the direction, except under LARGE_WIN_INCR, where its
            // size also scales the step.
            int delta = _scrollHorz.Value - _scroll_horz_position;
            _scrollDueToAutoScroll = isAutoScroll;

            // Callers pass these codes as set; 999 zeroes delta, so only the clamps and the slider
            // sync run.
            const int SMALL_BIG_SCR_INCR = 0;
            const int SMALL_BIG_SCR_DECR = 1;
            const int FUDGE_SCROLL_RIGHT_MAX2 = 2;
            const int FUDGE_SCROLL_LEFT_MAX2 = 3;
            const int LARGE_WIN_INCR_ORIG = 4;
            const int LARGE_WIN_INCR = 5;
            const int PG_DOWN = 6;
            const int PG_UP = 7;
            const int SMALL_BIG_INCR_ZERO = 999;
            const double SLIDER_MIN = 0;
            const double SLIDER_MAX = 10000;

            U96 inc;
            U96 curTime;
            U96 maxBufferTimeWidth = new U96(0, 0, 1000000000);

            // A width below this value is raised to it, with a beep, before any scrolling maths.
            if (_timeWidth < maxBufferTimeWidth)
            {
                _timeWidth = maxBufferTimeWidth;
                AshUtil.BeepTheDumbUser();
            }

            U96 _lftMaxSideTime;

            Gasket.GetCurrentTime(out curTime);

            // Calculate width of scrollbar depending on time width of waveform
            inc = new U96(_timeWidth);
            // The default step is a tenth of the width, for example width 100 gives a step of 10.
            inc /= 10;

            // The rightmost allowed left edge puts current time a tenth of the width in from the
            // right edge. Example: current 500, width 100 gives 410, so the view is 410 to 510;
            // current 95 gives 95+10-100 = 5; current 50 gives 0.
            if (curTime < _timeWidth)
            {
                if (_timeWidth - curTime < inc)
                {
                    _lftMaxSideTime = curTime + inc - _timeWidth;
                }
                else
                {
                    _lftMaxSideTime = new U96();
                }
            }
            else
            {
                _lftMaxSideTime = curTime - _timeWidth + inc;
            }

            switch (set)
            {
                case LARGE_WIN_INCR:
                    curTime = new U96(curTime);
                    // This branch runs only when current time is past one width. The step is
                    // delta/10000 of (current minus width), for example current 500, width 100,
                    // delta 2000 gives 400*0.2 = 80. Otherwise the view jumps to time zero.
                    if (_timeWidth < curTime)
                    {
                        curTime -= _timeWidth;
                        inc = curTime.GetRatio((1.0 * delta) / SLIDER_MAX);
                    }
                    else
                    {
                        delta = 0;
                        _lftSideTime.ResetU96();
                    }
                    break;
                // PG_DOWN jumps the left edge to zero, while PG_UP jumps to the rightmost allowed
                // edge; both zero delta so no further step is applied.
                case PG_DOWN:
                    delta = 0;
                    _lftSideTime.ResetU96();
                    break;
                case PG_UP:
                    delta = 0;
                    _lftSideTime = _lftMaxSideTime;
                    break;
                case SMALL_BIG_SCR_INCR:
                case SMALL_BIG_SCR_DECR:
                    inc = new U96(_timeWidth);
                    inc /= 10;
                    break;
                case FUDGE_SCROLL_RIGHT_MAX2:
                case FUDGE_SCROLL_LEFT_MAX2:
                    // The fudge codes step a whole window width instead of a tenth.
                    inc = new U96(_timeWidth);
                    break;
                case SMALL_BIG_INCR_ZERO:
                    delta = 0;
                    break;
                // LARGE_WIN_INCR_ORIG, and any unlisted code, keeps the tenth-width step.
                case LARGE_WIN_INCR_ORIG:
                    break;
            }


            if (delta < 0)
            {
                // Moving left stops at zero instead of subtracting past it.
                if (_lftSideTime <= inc)
                {
                    _lftSideTime.ResetU96();
                }
                else
                {
                    _lftSideTime -= inc;
                }
            }
            else if (delta > 0)
            {
                _lftSideTime += inc;

                // Moving right stops at the rightmost allowed left edge.
                if (_lftMaxSideTime < _lftSideTime)
                {
                    _lftSideTime = _lftMaxSideTime;
                }
            }

            // The slider shows the left edge as a fraction of the rightmost allowed edge, scaled
            // to 0..10000 and clamped. Example: left 205 of 410 gives 5000.
            double ratio = _lftSideTime.GetRatio(ref _lftMaxSideTime);
            ratio *= SLIDER_MAX;
            ratio = AshUtil.MinMaxDouble(SLIDER_MIN, ratio, SLIDER_MAX);
            _scrollHorz.Value = (int)ratio;

            // The code to properly guard against Zoom In and Zoom Out to the max limits is complex, so do
            // 'casting', i.e., simple checks here.  The alternative is to start on this complex code
            // for each of Zoom In/Out/FitScreen in each of Menu/Waveform Right Click/Waveform Page button.
            if (_timeWidth.ReadUnits() > MAX_SCOPE_TIME_WIDTH) // 1 second
            {
                _timeWidth.WriteFemtoSeconds(MAX_SCOPE_TIME_WIDTH);
            }

            if (_timeWidth.ReadUnits() < MIN_SCOPE_TIME_WIDTH) // 1 nanosecond
            {
                _timeWidth.WriteFemtoSeconds(MIN_SCOPE_TIME_WIDTH);
            }

            // The width clamps above run after the slider value is set, and the repaint comes
            // after them.
            _tabPage.Invalidate();
            _scroll_horz_position = _scrollHorz.Value;
        }

        private static PenAndBrush[] _enumPenAndBrush = new PenAndBrush[10];

        private class PenAndBrush
        {
            private readonly Pen _pen;
            private readonly Brush _brush;

            public Pen Pen
            {
                get { return _pen; }
            }

            public Brush Brush
            {
                get { return _brush; }
            }

            public PenAndBrush(Pen pen, Brush brush)
            {
                _pen = pen;
                _brush = brush;
            }
        }

        /// <summary>
        /// These display settings are static, so every waveform window shares one copy.
        /// </summary>
        private static bool _isDisplayClocks = false;
        private static int _clkTargetIndex = 0;
        private static TimeUnits _timeUnitSelect = TimeUnits.TimeUnitsUs;
        private static int _timeLeadingDigits = 1;
        private static int _timeTrailingDigits = 3;
        private static int _bkpnt = 0;

        /// <summary>
        /// The proximity picks the anchor time that must stay at a fixed spot in the view. The step
        /// is a tenth of the width for the wheel and half the width otherwise, never below
        /// MIN_TIME_DELTA. GetZoomedTimeWidth gives the new width and LeftAlign places the left
        /// edge.
        /// </summary>
        private void ZoomTimeInOut(bool isZoomIn, MOUSE_PROXIMITY proximity, bool isSpecialDoubleClickZoom, bool isMouseWheel)
        {
            // The width is raised to the minimum first so delta is not derived from a width that
            // is too small.
            _timeWidth = AshUtil.MaxU96(_timeWidth, MIN_TIME_WIDTH);
            // Example: width 100 gives delta 10 for the wheel, so zooming in yields 90; a button
            // gives delta 50, so zooming in yields 50.
            U96 delta = isMouseWheel ? _timeWidth / 10 : _timeWidth / 2;
            delta = AshUtil.MaxU96(delta, MIN_TIME_DELTA);

            // The old edges and width are kept so that a zoom that changes nothing can be detected
            // below.
            U96 oldLeftSide = _lftSideTime;
            U96 oldRightSide = _lftSideTime + _timeWidth;
            U96 oldWidth = _timeWidth;

            U96 curTime;
            Gasket.GetCurrentTime(out curTime);

            bool isFitTime = (proximity == MOUSE_PROXIMITY.BTN_HOME ||
                proximity == MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME);
            bool isSimStopTime = (proximity == MOUSE_PROXIMITY.BTN_END ||
                proximity == MOUSE_PROXIMITY.TEXT_RIGHT_EDGE_TIME);
            bool isWinTime = (proximity == MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN ||
                proximity == MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT);

            if (isSpecialDoubleClickZoom)
            {
                // This is just zoom in to where the user double clicked, so no additional zoom checks needed.
                Point pt = _tabPage.PointToClient(Cursor.Position);
                GetTimeFromX((uint)pt.X); // sets _doubleClickTime
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                // The left edge is placed so the clicked time stays under the pointer. Example:
                // pointer 25% across the scope with new width 80 gives remain 20, so left =
                // clicked time - 20.
                double ratio = (float)(pt.X - _scopeRect.Left) / _scopeRect.Width;
                U96 remain = _timeWidth.GetRatio(ratio);
                _lftSideTime = LeftAlign(remain, _doubleClickTime);

                // Drawing the time cursor at this point doesn't look good, so stop the timer and start over.
                _doubleClickTimer.Stop();
                // Restarting the timer delays the next double-click handling by a full interval.
                _doubleClickTimer.Start();
            }
            else if (isWinTime)
            {
                // The zoom buttons centre on the middle of the view, but never later than current
                // time. Example: left 200, width 100, current 230 gives anchor 230; a new width of
                // 50 gives left 205.
                U96 mid = _lftSideTime + _timeWidth/2;
                U96 rhtSide = AshUtil.MinU96(curTime, mid);
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                U96 remain = _timeWidth/2;
                _lftSideTime = LeftAlign(remain, rhtSide);
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME)
            {
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                // The left cursor ends up a tenth of the width in from the left edge.
                U96 remain = _timeWidth / 10;
                _lftSideTime = LeftAlign(remain, _lftCursorTime);
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_DELTA_TIME)
            {
                // The cursors' midpoint ends up at the centre of the view.
                U96 halfVcursor = (_lftCursorTime + _rhtCursorTime)/2;
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                U96 remain = _timeWidth/2;
                _lftSideTime = LeftAlign(remain, halfVcursor);
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME)
            {
                // Ratio matches ScrollHorz PG_UP/PG_DOWN, but Cursor is closer to center (9/10 vs 1/2).
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                // The right cursor ends up nine tenths across the view.
                U96 remain = _timeWidth - _timeWidth / 10;
                _lftSideTime = LeftAlign(remain, _rhtCursorTime);
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT)
            {
                U96 contextTime;
                var target = (int)TabPageMgr.GetContextTime(out contextTime);

                // If the context time lookup does not succeed, nothing changes, so the unchanged
                // check below beeps.
                if (target == (int)PASSFAIL.PASS)
                {
                    _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                    U96 remain = _timeWidth - (_timeWidth / 2);
                    _lftSideTime = LeftAlign(remain, contextTime);
                }
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_CURRENT_TIME)
            {
                // Ratio matches ScrollHorz PG_UP/PG_DOWN, but Cursor is closer to center (9/10 vs 1/2).
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                // Example: width 100, current 500 gives left 410, the same left edge ScrollHorz
                // allows at most.
                U96 remain = _timeWidth - (_timeWidth / 10);
                _lftSideTime = LeftAlign(remain, curTime);
            }
            else if (isFitTime)
            {
                // The old right edge stays fixed while the width changes. If the new width is
                // larger than that edge, the view starts at zero and the width shrinks to the old
                // right edge, for example old right 150 with new width 200 gives left 0, width
                // 150.
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
                if (_timeWidth > oldRightSide)
                {
                    _lftSideTime = new U96(0u, 0u, 0u);
                    _timeWidth = oldRightSide;
                }
                else
                {
                    _lftSideTime = oldRightSide - _timeWidth;
                }
            }
            else if (isSimStopTime)
            {
                // Only the width changes, so the left edge holds and the view grows or shrinks on
                // the right.
                _timeWidth = GetZoomedTimeWidth(isZoomIn, delta);
            }
            else
            {
                Gasket.Bug("Unsupported mouse-wheel time event");
            }

            // When nothing moved, for example zooming in at MIN_TIME_WIDTH, the user gets a beep
            // and no repaint.
            if (_lftSideTime == oldLeftSide && _timeWidth == oldWidth)
            {
                AshUtil.BeepTheDumbUser();
                return;
            }

            _tabPage.Invalidate();
        }

        /// <summary>
        /// This reads _timeWidth but does not assign it; callers store the returned width.
        /// </summary>
        private U96 GetZoomedTimeWidth(bool isZoomIn, U96 delta)
        {
            U96 ret;
            if (isZoomIn)
            {
                // delta (computed above) is limited by MIN_TIME_DELTA and MIN_TIME_WIDTH
                // so no need to constrain here.
                ret = AshUtil.MaxU96(MIN_TIME_WIDTH, _timeWidth - delta);
            }
            else
            {
                // delta (computed above) is limited by MIN_TIME_DELTA and _timeWidth,
                // but not MAX_TIME_WIDTH, so do so now.
                ret = AshUtil.MinU96(MAX_TIME_WIDTH, _timeWidth + delta);
            }
            return ret;
        }

        /// <summary>
        /// Returns alignPoint minus alignWidth, so alignPoint sits alignWidth in from the left
        /// edge. It clamps to zero when that would start before zero, for example point 30 with
        /// width 50 gives 0.
        /// </summary>
        private U96 LeftAlign(U96 alignWidth, U96 alignPoint)
        {
            U96 ret;
            if (alignWidth > alignPoint)
            {
                ret = new U96(0u, 0u, 0u);
            }
            else
            {
                ret = alignPoint - alignWidth;
            }
            return ret;
        }

        /// <summary>
        /// The span comes from autoMinMaxType: between the cursors, across the visible view, or
        /// from zero to current time for the whole buffer. Any other type reports Bug and queries
        /// the freshly constructed start and end times.
        /// </summary>
        public PASSFAIL GetAutoRangeMinMax(int targetIndex, int nodeNum, int instance,
            WAVEFORM_TYPE waveformType, AUTO_MIN_MAX autoMinMaxType, out float min, out float max)
        {
            U96 startTime = new U96();
            U96 endTime = new U96();

            if (autoMinMaxType == AUTO_MIN_MAX.VERTICAL_CURSORS)
            {
                startTime = _lftCursorTime;
                endTime = _rhtCursorTime;
            }
            else if (autoMinMaxType == AUTO_MIN_MAX.VIEW)
            {
                startTime = _lftSideTime;
                endTime = _lftSideTime + _timeWidth;
            }
            else if (autoMinMaxType == AUTO_MIN_MAX.BUFFER)
            {
                startTime.ResetU96();
                Gasket.GetCurrentTime(out endTime);
            }
            else
            {
                Gasket.Bug("Unsupported AUTO_MIN_MAX type encountered, GetAutoRangeMinMax()");
            }

            int numPoints;
            DISCRETE_NODE_DATA_TYPES dataType;
            GetMinMax(targetIndex, nodeNum, instance,
                waveformType, startTime, endTime, out min, out max, out numPoints, out dataType);
            // The result depends on numPoints alone: at least two samples give PASS.
            PASSFAIL ret = numPoints >= 2 ? PASSFAIL.PASS : PASSFAIL.FAIL;

            if (ret == PASSFAIL.PASS)
            {
                bool isAnalog = SignalsNames.IsAnalogWaveform(waveformType);

                if (isAnalog)
                {
                    // For analog only, widen the range by 5% on each side.
                    float range = max - min;
                    // Example: min 0, max 10 gives range 10, so the result is -0.5 to 10.5.
                    max = max + (0.05f * range);
                    min = min - (0.05f * range);
                }

                // tmpMax records max before rationalizing so the check below can tell whether it
                // moved; the first flag is true only for digital data that is not float.
                float tmpMax = max;

                AshUtil.RationalizeMinMax(
                    !(isAnalog) && (dataType != DISCRETE_NODE_DATA_TYPES.DN_Float),
                    true, ref min, ref max);

                // Only non-float digital data whose max was changed by rationalizing gets the
                // extra 1.
                if (!isAnalog && tmpMax != max && dataType != DISCRETE_NODE_DATA_TYPES.DN_Float)
                {
                    // Digital wants no white space on top of wave.
                    max += 1;
                }
            }

            return ret;
        }

        public void SetUnusedNames(List<WaveformWindowButton> unusedNames)
        {
            // The list reference itself is stored, so later hiding and cleanup edit the caller's
            // list.
            _hiddenWaveforms = unusedNames;
        }

        /// <summary>
        /// Each hidden waveform is looked up in targets 0 to 99, stopping at the first index
        /// GetTarget rejects. A match in the waveform's own target ends the search. Otherwise the
        /// last match wins, for example own target 2 with matches at 0 and 3 retargets it to 3.
        /// With no match the waveform is removed.
        /// </summary>
        public void CleanupUnusedSignals()
        {
            // Removals are collected first because removing from _hiddenWaveforms inside its
            // foreach would throw.
            List<WaveformWindowButton> removeSignals = new List<WaveformWindowButton>();

            foreach (WaveformWindowButton oneWaveform in _hiddenWaveforms)
            {
                string rawName = oneWaveform.RawName;
                bool isAnalog = SignalsNames.IsAnalogVoltageWaveform(oneWaveform.GetWaveformType());
                bool isVariable = SignalsNames.IsVariableWaveform(oneWaveform.GetWaveformType());

                int foundTargetIndex = -1;
                for (int targetIndex = 0; targetIndex < 100; targetIndex++)
                {
                    // Access targets only if PASSFAIL.PASS, not GetTargetsNodeNumFromName
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    string targUpdate = null;
                    PASSFAIL passfail = Gasket.GetTarget(targetIndex, ref targUpdate, ref targetType);
                    if (passfail != PASSFAIL.PASS)
                    {
                        break;
                    }

                    int nodeNum;
                    int targetVarType;
                    PASSFAIL result = SignalsNames.GetTargetsNodeNumFromName(targetIndex, rawName, isVariable, isAnalog, out nodeNum, out targetVarType);

                    if (result == PASSFAIL.PASS)
                    {
                        foundTargetIndex = targetIndex;
                        if (foundTargetIndex == oneWaveform.TargetIndex)
                        {
                            break;
                        }
                    }
                }

                // The loop leaves foundTargetIndex at -1 only when no target matched the name.
                if (foundTargetIndex < 0)
                {
                    // The node is not found in any target, so remove it from the hidden window.
                    removeSignals.Add(oneWaveform);
                }
                else if (foundTargetIndex != oneWaveform.TargetIndex)
                {
                    oneWaveform.OverrideTargetIndex(foundTargetIndex);
                }
            }

            foreach (WaveformWindowButton oneWaveform in removeSignals)
            {
                _hiddenWaveforms.Remove(oneWaveform);
            }
        }

        private int GetWaveformIndex(WaveformWindowButton oneWaveform)
        {
            // Returns the slot number, or -1 when the button is not displayed.
            int waveformIndex = -1;

            for (int i = 0; i < NUM_WAVEFORMS; i++)
            {
                // Must use reference equals because there could be two variable
                // waveforms with the same name.
                if (ReferenceEquals(_displayedWaveforms[i], oneWaveform))
                {
                    waveformIndex = i;
                    break;
                }
            }
            return waveformIndex;
        }

        public PASSFAIL GetMinMax(int targetIndex, int nodeNum, int instance, WAVEFORM_TYPE waveformType, U96 startTime, U96 endTime,
            out float min, out float max, out int numPoints, out DISCRETE_NODE_DATA_TYPES dataType)
        {
            // The outputs start as -1, 0 and DN_Unknown. A reversed span, or a type that is
            // neither analog nor variable, returns FAIL with these values. The analog path leaves
            // dataType as DN_Unknown.
            PASSFAIL ret = PASSFAIL.FAIL;
            min = max = -1;
            numPoints = 0;
            dataType = DISCRETE_NODE_DATA_TYPES.DN_Unknown;

            if (startTime <= endTime)
            {
                if (SignalsNames.IsAnalogWaveform(waveformType))
                {
                    ret = AnalogDataStorageMgr.GetAnalogNodeDataRange(targetIndex, nodeNum, instance, startTime, endTime, out min, out max, out numPoints);
                }
                else if (SignalsNames.IsVariableWaveform(waveformType))
                {
                    ret = Gasket.GetVariableMinMax(targetIndex, nodeNum, startTime, endTime, ref min,
                        ref max, ref numPoints, ref dataType);
                }

                // Even a PASS from storage becomes FAIL when no samples were found.
                if (numPoints <= 0)
                {
                    ret = PASSFAIL.FAIL;
                }
            }
            return ret;
        }

        private void DoGotoTime(U96 gotoTime)
        {
            // Can't control Run while sim is already running.
            if (RunMgr.IsSimulationRunning)
            {
                return;
            }

            U96 currentTime;
            Gasket.GetCurrentTime(out currentTime);

            // The reset is issued before the goto time is set, and the run command comes last,
            // with the waveform tab page as its source.
            if (gotoTime <= currentTime)
            {
                // If the goto time is not later than the time now, "force" reset of sim.
                RunMgr.HandleRunCommand(TabPageInfo._form.toolStripBtnReset);
            }

            RunMgr.SetGotoAbsoluteTime(gotoTime);
            RunMgr.HandleRunCommand(MainForm.WaveformWindowTabPage);
        }

        /// <summary>
        /// Left and Right set their cursor directly, while Context goes through TabPageMgr. The
        /// time is then scrolled into view and the cursors are kept ordered.
        /// </summary>
        private void SetVerticalCursorToTimeAndUnswazzle(U96 time, VerticalCursor verticalCursor)
        {
            if (verticalCursor == VerticalCursor.Left)
            {
                _lftCursorTime = time;
            }
            else if (verticalCursor == VerticalCursor.Right)
            {
                _rhtCursorTime = time;
            }
            else if (verticalCursor == VerticalCursor.Context)
            {
                TabPageMgr.ChangeContext(this, time, null);
            }

            // Bring the time into view.
            PutTimeIntoView(time, Align.Closest);

            // Make sure the left cursor is lower.
            if (_rhtCursorTime < _lftCursorTime)
            {
                U96 swap = new U96(_lftCursorTime);
                _lftCursorTime = _rhtCursorTime;
                _rhtCursorTime = swap;

                _selVerticalCursor = _selVerticalCursor == VerticalCursor.Left ? VerticalCursor.Right : VerticalCursor.Left;
            }
        }

        private void TurnSelectedWaveformOff()
        {
            // This hides whichever displayed slot _selWaveformIndex points at.
            WaveformWindowButton oldWaveform = _displayedWaveforms[_selWaveformIndex];
            TurnWaveformOff(oldWaveform);
        }

        public void RemoveVariableWaveform(int targetIndex, int nodeNum)
        {
            // TurnWaveformOff modifies the List, so make a secondary list to use for enumeration.
            List<WaveformWindowButton> removeVariables = new List<WaveformWindowButton>();

            // Only displayed waveforms are matched, by target and node number. Each match is
            // hidden, which keeps its data in the hidden list, before the symbol is removed.
            foreach (WaveformWindowButton oneWaveform in GetWaveformNameList(IncludeHiddenWaveforms.No_))
            {
                if (oneWaveform.IsVariable && (oneWaveform.TargetIndex == targetIndex &&
                    (oneWaveform.GetNodeNum() == nodeNum)))
                {
                    removeVariables.Add(oneWaveform);
                }
            }

            foreach (WaveformWindowButton oneWaveform in removeVariables)
            {
                TurnWaveformOff(oneWaveform);
            }

            Gasket.RemoveVariableWaveformSymbol(targetIndex, nodeNum);
        }

        private void TurnWaveformOff(WaveformWindowButton waveform)
        {
            WaveformWindowButton foundWaveform = null;
            // A hidden entry counts as the same signal when type, target and case-sensitive raw
            // name all match; reusing it keeps hiding the same signal twice from adding a
            // duplicate.
            foreach (WaveformWindowButton oneWaveform in _hiddenWaveforms)
            {
                if (waveform.GetWaveformType() == oneWaveform.GetWaveformType() &&
                    waveform.TargetIndex == oneWaveform.TargetIndex &&
                    AshUtil.StrEqualsCaseSensitive(waveform.RawName, oneWaveform.RawName))
                {
                    foundWaveform = oneWaveform;
                    break;
                }
            }

            if (foundWaveform == null)
            {
                foundWaveform = new WaveformWindowButton();
                _hiddenWaveforms.Add(foundWaveform);
            }

            // Data is copied before SetToOff, so the hidden copy keeps the waveform's settings;
            // only the waveform's own rectangle is repainted.
            waveform.CopyDataTo(foundWaveform);
            waveform.SetToOff();
            _tabPage.Invalidate(waveform.WaveRect);
        }

        public PASSFAIL FindFirstOffChannel(out WaveformWindowButton oneWaveform)
        {
            PASSFAIL ret = PASSFAIL.FAIL;
            oneWaveform = null;

            // On FAIL the out value is the last slot examined, not null, so callers must check the
            // result.
            for (int i = 0; i < NUM_WAVEFORMS; i++)
            {
                oneWaveform = _displayedWaveforms[i];
                if (oneWaveform.IsOff)
                {
                    ret = PASSFAIL.PASS;
                    break;
                }
            }
            return ret;
        }

        public void HandlePreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Plus and minus on both the keypad and the main keys click the zoom menu items, so
            // keys and menu take one path. Setting IsInputKey makes the control receive the key as
            // input.
            switch (e.KeyCode)
            {
                case Keys.Add:
                case Keys.Oemplus:
                    TabPageInfo._form.zoomTimeInToolStripMenuItem.PerformClick();
                    e.IsInputKey = true;
                    break;
                case Keys.Subtract:
                case Keys.OemMinus:
                    TabPageInfo._form.zoomTimeOutToolStripMenuItem.PerformClick();
                    e.IsInputKey = true;
                    break;
            }
        }
    }
}

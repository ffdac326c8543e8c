/*
 * Works out which part of the waveform tab lies under the mouse and reacts to wheel, move and drop
 * events based on that. GetProximity turns a client point into a single MOUSE_PROXIMITY value. It
 * does this by testing the time cursors, the left name strip, each visible waveform's bottom bar
 * and min/max corners, the child controls and the scroll bars. It also returns the waveform row
 * and time found under the point. EvMouseWheel and EvMouseMove call it first and then branch on
 * the result. The wheel zooms time, nudges value limits, zooms amplitude, moves the selection or
 * scrolls. The move handler sets the mouse cursor and tooltip, then continues whatever drag the
 * shared _dragCursor field names, using drag-start state in the _amplitudeDrag* and _waveformDrag*
 * fields that must already be set.
 */
using BrateRen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DevTool
{
    public partial class WaveformWindow : TabPageInfo, IDisposable
    {
        #region Mouse know how

        /// <summary>
        /// Computes many independent hit flags, then picks the first true one in a fixed priority
        /// order, so overlapping zones always resolve the same way. rtnWaveform ends as the last
        /// visible waveform whose vertical band holds the point, or as the bar owner when the
        /// result is WAVEFORM_HEIGHT. cursorTime comes straight from GetWaveformFromMouseLocation.
        /// </summary>
        private MOUSE_PROXIMITY GetProximity(Point point, out WaveformWindowButton rtnWaveform, out U96 cursorTime)
        {
            rtnWaveform = null;

            int oneUsed = 0;
            bool lftCursor_MaxExists, rhtCursor_MinExists;
            // Only findWaveform and oneUsed are used below; they gate the lower cross-up test, and
            // a negative oneUsed turns that test off.
            WaveformWindowButton findWaveform = GetWaveformFromMouseLocation(out lftCursor_MaxExists, out rhtCursor_MinExists, out cursorTime, out oneUsed);

            #region Calculate mouse proximity to these art-work's

            // LastNodePlusResiz Bar
            bool lastNodePlusResizBar = point.X == AshUtil.MinMaxInt(_scopeRect.Left - 8, point.X, _scopeRect.Left) && point.Y == AshUtil.MinMaxInt(_scopeRect.Top, point.Y, _scopeRect.Bottom);

            // Lower Horizontal Cross-up
            bool lowerHorizontalCrossUp = false;
            // The cross-up band spans 8 pixels above and below oneUsed. Here and below, comparing
            // a coordinate with MinMaxInt(low, coordinate, high) is the range test: equality means
            // the coordinate already lies between the two bounds.
            if (findWaveform != null && oneUsed >= 0)
            {
                lowerHorizontalCrossUp = point.Y == AshUtil.MinMaxInt(oneUsed - 8, point.Y, oneUsed + 8);
            }

            // Vertical Cursors Left/Right/Context
            int vcxLeft = GetVerticalCursorX(VerticalCursor.Left);
            // Pixel X of each cursor; these can fall outside the scope when the cursor time is
            // scrolled out of view.
            int vcxRight = GetVerticalCursorX(VerticalCursor.Right);
            int vcxContext = GetVerticalCursorX(VerticalCursor.Context);

            bool lhtCursorTxt, rhtCursorTxt;

            // A left cursor scrolled off to the left gets its grab zone pinned to the first 8
            // pixels inside the scope, so it can still be grabbed. Example: with the scope's left
            // edge at 100 and the cursor at 40, the zone is 100..108. Otherwise the zone is 8
            // pixels either side of the cursor.
            if (vcxLeft < _scopeRect.Left)
            {
                lhtCursorTxt = point.X == AshUtil.MinMaxInt(_scopeRect.Left, point.X, _scopeRect.Left + 8);
            }
            else
            {
                lhtCursorTxt = point.X == AshUtil.MinMaxInt(vcxLeft - 8, point.X, vcxLeft + 8);
            }

            // Mirror of the left case: a right cursor past the scope's right edge is grabbed in
            // the last 8 pixels of the scope.
            if (vcxRight > _scopeRect.Right)
            {
                rhtCursorTxt = point.X == AshUtil.MinMaxInt(_scopeRect.Right - 8, point.X, _scopeRect.Right);
            }
            else
            {
                rhtCursorTxt = point.X == AshUtil.MinMaxInt(vcxRight - 8, point.X, vcxRight + 8);
            }

            // both vertical cursor zones over-lapping
            if (lhtCursorTxt && rhtCursorTxt)
            {
                // assume 1/2 way is good enough for better gui behavior
                int dlt = (vcxLeft + vcxRight) / 2;
                // Example: with the left cursor at 200 and the right at 210, the zones overlap and
                // the midpoint is 205. X 203 keeps only the left cursor; X 207 keeps only the
                // right.
                if (point.X < dlt)
                {
                    rhtCursorTxt = false;
                }
                else
                {
                    lhtCursorTxt = false;
                }
            }

            // Context Cursor
            bool contextCursorTxt = point.X == AshUtil.MinMaxInt(vcxContext - 4, point.X, vcxContext + 4);

            // Both Cursors Move/Drag
            bool movCursorVert = false;

            // Left Cursor Move/Drag
            bool movLhtCursorVert = false;

            // Right Cursor Move/Drag
            bool movRhtCursorVert = false;

            // Up Down Wheel
            bool upDnWheel = false;

            // Go-to before/after the current time
            bool goToCursor = false;
            bool resetAndGoToCursor = false;

            // Inside the scope the three move flags take the left, right and context zone flags in
            // that order. The priority chain below maps them to VERTICAL_CURSOR_LEFT,
            // VERTICAL_CURSOR_RIGHT and VERTICAL_CURSOR_CONTEXT.
            if (_scopeRect.Contains(point))
            {
                movCursorVert = lhtCursorTxt;
                movLhtCursorVert = rhtCursorTxt;
                movRhtCursorVert = contextCursorTxt;

                // While no simulation runs, every point in the scope is a go-to target. Left of
                // the current-time X it is GOTO; at or right of it, RESET_AND_GOTO. While
                // simulating, neither flag is ever set.
                if (!RunMgr.IsSimulationRunning)
                {
                    U96 g_currentTime;
                    Gasket.GetCurrentTime(out g_currentTime);

                    int g_curTimeX = (int)GetXFromTime(g_currentTime);
                    if (point.X < g_curTimeX)
                    {
                        goToCursor = true;
                    }
                    else
                    {
                        resetAndGoToCursor = true;
                    }
                }
            }
            else
            {
                // Outside the scope, the strip from x 0 to the scope's left edge, as tall as the
                // scope and starting at y 0, is the control area the wheel uses to move the
                // selection.
                Rectangle nameRect = new Rectangle(0, 0, _scopeRect.Left, _scopeRect.Height);
                upDnWheel = nameRect.Contains(point);
            }

            // Check Proximity to all Waveforms
            bool rszHeight = false;
            bool rszMaxVal = false;
            bool rszMinVal = false;
            bool insideWaveform = false;
            WaveformWindowButton vWaveform = null;

            // Visible slots are tested for band, containment, bottom bar and min/max corners. Each
            // match overwrites earlier ones, so the last matching waveform in slot order wins.
            // Hidden slots are skipped except for the one just after the last visible slot.
            for (int k = 0; k < NUM_WAVEFORMS; k++)
            {
                WaveformWindowButton nextOne = _displayedWaveforms[k];
                if (nextOne.Visible)
                {
                    // The bottom is clipped to the scope, so a waveform that runs past the scope
                    // is resized at its visible edge.
                    int btm = System.Math.Min(nextOne.GetBtm(), _scopeRect.Bottom);
                    int top = nextOne.GetTop();

                    // (vertical-ish top, bottom, main-most) Proximity & Containment
                    if (point.Y == AshUtil.MinMaxInt(top, point.Y, btm))
                    {
                        rtnWaveform = nextOne;
                    }
                    Rectangle rect = new Rectangle(nextOne.Left, nextOne.Top, nextOne.Width, nextOne.Height);
                    if (rect.Contains(point))
                    {
                        insideWaveform = true;
                    }

                    // Resize Height Bottom Bar (vertical-ish)
                    if (point.Y == AshUtil.MinMaxInt(btm - 4, point.Y, btm + 4))
                    {
                        // The resize bar reaches 4 pixels either side of the clipped bottom;
                        // vWaveform records whose bar it is.
                        rszHeight = true;
                        vWaveform = nextOne;

                        // for cases where the line between waveforms is within a cross-point
                        if (lowerHorizontalCrossUp)
                        {
                            // assume 1/2 way is good enough for better gui behavior
                            int dlt = (btm + oneUsed) / 2;
                            // Example: with the bottom at 300 and oneUsed at 304, the midpoint is
                            // 302. Y 303 keeps the cross-up and Y 301 keeps the resize bar, so
                            // only one of the two can win.
                            if (point.Y > dlt)
                            {
                                rszHeight = false;
                            }
                            else
                            {
                                lowerHorizontalCrossUp = false;
                            }
                        }
                    }

                    // (horizontal-ish) Min/Max Containment & Proximity
                    if (nextOne.WaveRect.Contains(point) && nextOne.IsMinMaxSupported)
                    {
                        // The min and max corners are the leftmost 50 pixels of the wave area,
                        // within BTN_HEIGHT of its bottom (min) or top (max). If the area is
                        // shorter than twice BTN_HEIGHT, both can hold, and the waveform's
                        // vertical middle splits them. These flags are assigned, not combined, so
                        // a later waveform containing the point replaces them.
                        int maxLftWaveformX = nextOne.WaveRect.Left + 50;
                        int minBtmWaveformY = BTN_HEIGHT;
                        rszMinVal = (point.X < maxLftWaveformX && point.Y > nextOne.WaveRect.Bottom - minBtmWaveformY);
                        rszMaxVal = (point.X < maxLftWaveformX && point.Y < nextOne.WaveRect.Top + minBtmWaveformY);
                        if (rszMinVal && rszMaxVal)
                        {
                            int dlt = nextOne.GetVerticalMiddle();
                            if (point.Y > dlt)
                            {
                                rszMaxVal = false;
                            }
                            else
                            {
                                rszMinVal = false;
                            }
                        }
                    }
                }

                // waveformAdd below last(visible)
                else if (k == GetLastVisibleWaveformIndex() + 1 && k < NUM_WAVEFORMS)
                {
                    // The first hidden slot right after the last visible one offers an
                    // add-waveform bar within 4 pixels of the scope bottom. It applies only when
                    // the point is inside the scope and more than 35 pixels remain below the last
                    // visible waveform. It returns that hidden slot as the resize target.
                    if (point.Y == AshUtil.MinMaxInt(_scopeRect.Bottom - 4, point.Y, _scopeRect.Bottom + 4))
                    {
                        WaveformWindowButton last = _displayedWaveforms[GetLastVisibleWaveformIndex()];
                        int spaceLeftAfterLast = _scopeRect.Bottom - last.GetBtm();
                        if (_scopeRect.Contains(point) && spaceLeftAfterLast > 35)
                        {
                            // Resize Height Bottom Bar (vertical-ish) for adding a next waveform
                            rszHeight = true;
                            rtnWaveform = _displayedWaveforms[GetLastVisibleWaveformIndex() + 1];
                            vWaveform = rtnWaveform;
                        }
                    }
                }
            }

            ClickButtonEx foundCtrlButton = null;
            LabelEx foundCtrlLabel = null;

            // The first child control holding the point that is a ClickButtonEx or LabelEx ends
            // the search. Other control types are passed over.
            foreach (Control ctrl in _tabPage.Controls)
            {
                if (AshUtil.IsPointInControl(ctrl, point))
                {
                    ClickButtonEx foundCtrlBtn = ctrl as ClickButtonEx;
                    if (foundCtrlBtn != null)
                    {
                        foundCtrlButton = foundCtrlBtn;
                        break;
                    }
                    LabelEx foundLabel = ctrl as LabelEx;
                    if (foundLabel != null)
                    {
                        foundCtrlLabel = foundLabel;
                        break;
                    }
                }
            }

            // Proximity
            MOUSE_PROXIMITY proximity;

            #region Proximity

            // Precedence runs from a found button, to a found label (each reports its own
            // proximity), to the horizontal scroll bar, the vertical scroll bar, and the
            // auto-scroll checkbox (reported as CTRL_BUTTON). Only after all of these does the
            // flag chain decide.
            if (foundCtrlButton == null)
            {
                if (foundCtrlLabel == null)
                {
                    if (!AshUtil.IsPointInControl(_scrollHorz, point))
                    {
                        if (!AshUtil.IsPointInControl(_scrollVert, point))
                        {
                            if (!AshUtil.IsPointInControl(_autoScrollCheckBox, point))
                            {
                                // Min/max corners beat everything. Being inside a waveform control
                                // (SIGNAL_AMPLITUDE) beats the cursor zones and resize bars. GOTO
                                // and RESET_AND_GOTO, set for every scope point when not
                                // simulating, lose only to the entries above them. The last three
                                // entries catch cursor zones lying outside the scope.
                                proximity =
                                    rszMaxVal ? MOUSE_PROXIMITY.MAX_VERT_VAL :
                                    rszMinVal ? MOUSE_PROXIMITY.MIN_VERT_VAL :
                                    insideWaveform ? MOUSE_PROXIMITY.SIGNAL_AMPLITUDE :
                                    lastNodePlusResizBar ? MOUSE_PROXIMITY.LAST_WAVE_PLUS_RESIZ_BAR :
                                    movCursorVert ? MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT :
                                    movLhtCursorVert ? MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT :
                                    movRhtCursorVert ? MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT :
                                    rszHeight ? MOUSE_PROXIMITY.WAVEFORM_HEIGHT :
                                    lowerHorizontalCrossUp ? MOUSE_PROXIMITY.LOWER_HORIZONTAL_CROSSUP :
                                    goToCursor ? MOUSE_PROXIMITY.GOTO :
                                    resetAndGoToCursor ? MOUSE_PROXIMITY.RESET_AND_GOTO :
                                    upDnWheel ? MOUSE_PROXIMITY.CTRL_AREA :
                                    lhtCursorTxt ? MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT :
                                    rhtCursorTxt ? MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT :
                                    contextCursorTxt ? MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT :
                                    MOUSE_PROXIMITY.NONE;
                            }
                            else
                            {
                                proximity = MOUSE_PROXIMITY.CTRL_BUTTON;
                            }
                        }
                        else
                        {
                            proximity = MOUSE_PROXIMITY.SCROLL_VERTICAL;
                        }
                    }
                    else
                    {
                        proximity = MOUSE_PROXIMITY.SCROLL_HORIZONTAL;
                    }
                }
                else
                {
                    proximity = foundCtrlLabel.GetProximity();
                }
            }
            else
            {
                proximity = foundCtrlButton.GetProximity();
            }

            #endregion

            // Resize Height Waveform need it's info(WaveformWindowButton)

            #region Assign Both Resize Height, First Waveform Plus Sign top

            if (proximity == MOUSE_PROXIMITY.WAVEFORM_HEIGHT)
            {
                // For WAVEFORM_HEIGHT the returned waveform is replaced by the one whose bottom
                // bar was hit, which can differ from the band containing the point. Without one,
                // Gasket.Bug is called and the band's waveform is returned unchanged.
                if (vWaveform != null)
                {
                    rtnWaveform = vWaveform;
                    return proximity;
                }

                Gasket.Bug("resizing height but no above waveform?");
            }

            #endregion

            return proximity;

            #endregion
        }

        /// <summary>
        /// File names in the drop are passed on, with the event, to DragAndDrop.TabControlDragDrop
        /// for the tab's parent. Only when there are none is the effect set to Copy.
        /// </summary>
        private void EvDragDrop(object sender, DragEventArgs e)
        {
            string[] dropNames = DragAndDrop.GetDropFiles(e);
            if (dropNames != null)
            {
                DragAndDrop.TabControlDragDrop(_tabPage.Parent, e);
                return;
            }
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Uses the screen cursor position converted to tab coordinates rather than e.Location.
        /// After classifying it, exactly one action runs: time zoom, min/max nudge, amplitude zoom
        /// inside the scope, selection move, or horizontal scroll. A positive Delta counts as
        /// rolling up.
        /// </summary>
        private void EvMouseWheel(object sender, MouseEventArgs e)
        {
            Point point = _tabPage.PointToClient(Cursor.Position);

            bool rollPositive = (e.Delta > 0);
            U96 cursorTime;
            WaveformWindowButton waveform;
            MOUSE_PROXIMITY proximity = GetProximity(point, out waveform, out cursorTime);

            bool minValsMove = proximity == MOUSE_PROXIMITY.MIN_VERT_VAL;
            bool maxValsMove = proximity == MOUSE_PROXIMITY.MAX_VERT_VAL;
            // WAVEFORM_HEIGHT counts only left of the scope, in the name strip. Over a resize bar
            // inside the scope, the wheel falls through to the amplitude zoom branch instead.
            bool resizeMove = (proximity == MOUSE_PROXIMITY.WAVEFORM_HEIGHT && point.X < _scopeRect.Left)
                || proximity == MOUSE_PROXIMITY.CTRL_AREA || proximity == MOUSE_PROXIMITY.CTRL_BUTTON
                || proximity == MOUSE_PROXIMITY.SCROLL_VERTICAL;
            bool isSpecialClickTimeZoom = IsSpecialDoubleClickTimeZoom(point);
            // The time zoom applies over the special double-click zone or any of the time texts
            // and the zoom, home and end buttons; rolling up zooms in.
            bool zoom = isSpecialClickTimeZoom ||
                    proximity == MOUSE_PROXIMITY.TEXT_CURRENT_TIME ||
                    proximity == MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN ||
                    proximity == MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT ||
                    proximity == MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT ||
                    proximity == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME ||
                    proximity == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME ||
                    proximity == MOUSE_PROXIMITY.TEXT_DELTA_TIME ||
                    proximity == MOUSE_PROXIMITY.BTN_HOME ||
                    proximity == MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME ||
                    proximity == MOUSE_PROXIMITY.BTN_END ||
                    proximity == MOUSE_PROXIMITY.TEXT_RIGHT_EDGE_TIME;

            if (zoom)
            {
                bool zoomIn = rollPositive;
                ZoomTimeInOut(zoomIn, proximity, isSpecialClickTimeZoom, true);
            }
            else if (minValsMove | maxValsMove)
            {
                if (waveform != null)
                {
                    bool isDontCare;
                    float oldMin;
                    float oldMax;
                    // The step is a fixed fraction of the current effective range, so each notch
                    // moves the limit proportionally to the zoom.
                    waveform.GridLines.GetEffectiveMinMax(out isDontCare, out oldMin, out oldMax);

                    // mouse wheel moves min/max by a fixed fraction of the current range
                    float incr = (oldMax - oldMin) * WaveformWindow.WHEEL_MIN_MAX_FACTOR;

                    // In case where min-max = 0, 1.0 range the 25% would be used as-is eg. 0, 0.25, 0.50. This would not be useful.
                    if (waveform.IsVariable && waveform.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float && incr <= 1)
                    {
                        // Non-float variables step by at least one whole unit. If the range is
                        // already exactly one unit wide and the move would raise min or lower max,
                        // the step becomes 0 and a beep sounds, because the range would collapse.
                        incr = 1f;

                        // value range is [x,x+1]?
                        bool maxOutOfBoundsCase = (rollPositive && minValsMove) || (!rollPositive && maxValsMove);
                        if (oldMax == oldMin + 1 && maxOutOfBoundsCase)
                        {
                            incr = 0;
                            AshUtil.BeepTheDumbUser();
                        }
                    }

                    // Rolling down negates the step, so the chosen limit moves down.
                    if (!rollPositive)
                    {
                        incr = -1 * incr;
                    }

                    if (minValsMove)
                    {
                        oldMin += incr;
                    }
                    if (maxValsMove)
                    {
                        oldMax += incr;
                    }

                    bool isProxyMin = (minValsMove);
                    // RationalizeMinMax is told whether the values are whole-number variables and
                    // whether min was the end moved. Only the waveform's own area is then
                    // repainted.
                    AshUtil.RationalizeMinMax(waveform.IsVariable && waveform.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float, isProxyMin, ref oldMin, ref oldMax);
                    waveform.GridLines.SetMinMax(oldMin, oldMax);

                    _tabPage.Invalidate(waveform.WaveRect);
                }
            }
            else
            {
                // Any other point in the scope zooms the amplitude of the waveform under it;
                // rolling down passes true as zoomInMinVals.
                if (_scopeRect.Contains(point))
                {
                    bool zoomInMinVals = !rollPositive;
                    EvZoomMinMax(waveform, zoomInMinVals);
                }
                else if (resizeMove)
                {
                    EvMoveSelectionUpDn(rollPositive);
                }
                else if (proximity == MOUSE_PROXIMITY.SCROLL_HORIZONTAL)
                {
                    // A copy of the left edge is kept so a no-change can be detected. Each notch
                    // scrolls one tenth of the visible time width, and scrolling back stops at
                    // zero. Example: with a width of 1000 the step is 100, so a left edge of 50
                    // goes to 0, and a left edge already at 0 stays put and beeps.
                    U96 originalLftTime = new U96(_lftSideTime);
                    U96 inc = _timeWidth / 10;

                    if (rollPositive)
                    {
                        _lftSideTime += inc;
                    }
                    else if (_lftSideTime > inc)
                    {
                        _lftSideTime -= inc;
                    }
                    else
                    {
                        _lftSideTime = new U96(0, 0, 0);
                    }

                    if (originalLftTime == _lftSideTime)
                    {
                        AshUtil.BeepTheDumbUser();
                    }
                    else
                    {
                        _tabPage.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// True over the name strip or a control button.
        /// </summary>
        private bool IsInWaveformCfgArea(MOUSE_PROXIMITY proximity)
        {
            return (proximity == MOUSE_PROXIMITY.CTRL_AREA || proximity == MOUSE_PROXIMITY.CTRL_BUTTON);
        }

        /// <summary>
        /// Sets the mouse cursor shape and tooltip for the point, then advances whichever drag
        /// _dragCursor names: a vertical time cursor, reordering a waveform button, stretching
        /// amplitude, or panning.
        /// </summary>
        public void EvMouseMove(object sender, MouseEventArgs ea)
        {
            Point mouseMovePoint = _tabPage.PointToClient(Cursor.Position);
            // This raw-X time feeds only the eTPU flags lookup; the tooltip times come from
            // cursorTime returned by GetProximity.
            U96 eventTime = GetTimeFromX((uint)mouseMovePoint.X);

            // Ignore repeated moves to the same point while simulating
            if (RunMgr.IsSimulationRunning)
            {
                // Only while simulating are repeated events at an unchanged point dropped, and
                // only then is _lastMouseMovePoint updated.
                if (_lastMouseMovePoint == mouseMovePoint)
                {
                    return;
                }
                _lastMouseMovePoint = mouseMovePoint;
            }

            #region Make sure we're done before (or initializing)

            // A nonzero flag makes a nested call return at once. Every path below reaches the
            // reset at the end, so any early return added below must clear the flag too.
            if (_mouse_reentrance_flag == 0)
            {
                _mouse_reentrance_flag = 1;
            }
            else
            {
                return;
            }

            #endregion

            WaveformWindowButton node;

            U96 cursorTime;
            MOUSE_PROXIMITY proximity = GetProximity(mouseMovePoint, out node, out cursorTime);
            MouseLookup mouseLookup = GetMouseLookup(proximity);

            // The shape changes only when no drag is active, so a drag keeps the shape it started
            // with. Digital waveforms show an I-beam over their amplitude area.
            if (_dragCursor == MOUSE_PROXIMITY.NONE)
            {
                _tabPage.Cursor = mouseLookup.MoveCursor;
                if (proximity == MOUSE_PROXIMITY.SIGNAL_AMPLITUDE && node != null && node.IsDigital)
                {
                    _tabPage.Cursor = Cursors.IBeam;
                }
            }

            bool isGoTo = (proximity == MOUSE_PROXIMITY.GOTO);
            bool isResetAndGoTo = (proximity == MOUSE_PROXIMITY.RESET_AND_GOTO);
            bool isGoToOrResetAndGoTo = (isGoTo || isResetAndGoTo);
            string ss;

            // Over a go-to zone the tooltip is empty while a waveform is being dragged. A time
            // after the current simulation time offers to simulate to it. Otherwise it shows the
            // time, plus pulse width for digital waveforms and the eTPU flags.
            if (isGoToOrResetAndGoTo)
            {
                // If the goto, is in the future, we're going to simulate!
                U96 g_currentTime;
                Gasket.GetCurrentTime(out g_currentTime);

                bool goToIsOutToHereA = (cursorTime > g_currentTime);

                string waveformTxt = (node == null ? "" : node.Text);
                if (IsDraggingWaveform())
                {
                    ss = "";
                }
                else if (goToIsOutToHereA)
                {
                    ss = MakeTimeString("", cursorTime) + " " + waveformTxt + Environment.NewLine
                    + "Right-click mouse to simulate to here";
                }
                else
                {
                    string etpuETPUFlags = "";
                    int placeHolder;
                    // The flags text gets its leading space only when the lookup returns
                    // STATUS_OK.
                    if (GetSmallETpuFlagsString(node, eventTime, ref etpuETPUFlags, out placeHolder) == PASSFAIL.PASS)
                    {
                        etpuETPUFlags = " " + etpuETPUFlags;
                    }

                    string toolTipText = "";
                    if (node != null && node.IsDigital)
                    {
                        toolTipText = ",   " + node.Text + ": " + GetPulseWidthStr(node, cursorTime, false);
                    }
                    ss = MakeTimeString("", cursorTime) + toolTipText + etpuETPUFlags;
                }
            }
            else if (proximity == MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT)
            {
                ss = MakeTimeString("", _lftCursorTime) + " (left vertical cursor)";
            }
            else if (proximity == MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT)
            {
                ss = MakeTimeString("", _rhtCursorTime) + " (right vertical cursor)";
            }
            else if (proximity == MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT)
            {
                U96 ct;
                TabPageMgr.GetContextTime(out ct);
                ss = MakeTimeString("", ct) + " (context vertical cursor)";
            }
            else if (proximity == MOUSE_PROXIMITY.SIGNAL_AMPLITUDE)
            {
                ss = GetWaveformString(node);
            }
            else
            {
                ss = mouseLookup.ToolTipText;
            }

            #region Set tool tips

            // The tooltip is reset only when its text changes, compared case-sensitively, and the
            // disabled-control handling below runs only then as well.
            if (!AshUtil.StrEqualsCaseSensitive(_lastToolTipStr, ss))
            {
                _toolTip.SetToolTip(_tabPage, ss);
                _lastToolTipStr = ss;

                // special case for tool tips on disabled controls
                Control ctrlUnderMouse = _tabPage.GetChildAtPoint(ea.Location);
                // For a disabled child control, its MyToolTip text is shown manually just under
                // the control and remembered. It is hidden once the point is no longer over any
                // child control, and only one such tooltip is shown at a time.
                if (ctrlUnderMouse != null)
                {
                    if (!ctrlUnderMouse.Enabled && _disabledControlShowingToolTip == null)
                    {
                        string myTT = WaveformWindow.MyToolTip.GetToolTip(ctrlUnderMouse);
                        WaveformWindow.MyToolTip.Show(myTT, ctrlUnderMouse, 1, ctrlUnderMouse.Bottom + 5);
                        _disabledControlShowingToolTip = ctrlUnderMouse;
                    }
                }
                else
                {
                    if (_disabledControlShowingToolTip != null)
                    {
                        WaveformWindow.MyToolTip.Hide(_disabledControlShowingToolTip);
                        _disabledControlShowingToolTip = null;
                    }
                }
            }

            #endregion

            // dragging a vertical cursor
            if (_dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT ||
                    _dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT ||
                    _dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT)
            {
                U96 newTime = GetTimeFromX((uint)mouseMovePoint.X);

                // Flip left/right if cursor is moved past each other and repeat the movement in the other direction
                if (_dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT && _rhtCursorTime < newTime)
                {
                    // If one cursor is dragged past the other, the dragged cursor takes the
                    // other's old time and the drag continues as the other cursor, so left never
                    // exceeds right. Example: with left at 10 and right at 20, dragging left to 25
                    // sets left to 20 and moves right to 25.
                    _lftCursorTime = new U96(_rhtCursorTime);
                    _dragCursor = MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT;
                }
                else if (_dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT && newTime < _lftCursorTime)
                {
                    _rhtCursorTime = new U96(_lftCursorTime);
                    _dragCursor = MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT;
                }

                // Move cursor further
                if (_dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT)
                {
                    _lftCursorTime = newTime;
                    _selVerticalCursor = VerticalCursor.Left;
                }
                else if (_dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT)
                {
                    _rhtCursorTime = newTime;
                    _selVerticalCursor = VerticalCursor.Right;
                }
                else if (_dragCursor == MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT)
                {
                    // The context cursor moves through TabPageMgr.ChangeContext, and Update paints
                    // pending changes at once before the full invalidate.
                    TabPageMgr.ChangeContext(this, newTime, null);
                    _selVerticalCursor = VerticalCursor.Context;
                    _tabPage.Update();
                }

                _tabPage.Invalidate();
            }
            else if (_dragCursor == MOUSE_PROXIMITY.CTRL_BUTTON)
            {
                // The dragged button is centered vertically on the mouse. When ReOrder reports a
                // swap, the reorder is recorded and the button and mouse are repositioned to
                // match.
                if (_dragWaveform == null)
                {
                    Gasket.Bug("Mouse-down on waveform button without waveform?");
                }
                else
                {
                    int top = _dragWaveform.Top;
                    int lf = _dragWaveform.Left;

                    int moving_y = mouseMovePoint.Y - _dragWaveform.Height / 2;
                    Point dragPoint = new Point(lf, moving_y);
                    _dragWaveform.Location = dragPoint;

                    if (ReOrder(_dragWaveform))
                    {
                        _isDragWaveformsReordered = true;
                        _dragWaveform.MinimizeButtonMovement(top);
                        _dragWaveform.CenterMouseInButton(_tabPage);
                    }
                }
            }
            else if (_dragCursor == MOUSE_PROXIMITY.SIGNAL_AMPLITUDE)
            {
                if (node != null && node.IsMinMaxSupported)
                {
                    if (_amplitudeDrag != AmplitudeDrag.None)
                    {
                        // Uses the range and grabbed value saved when the drag started. For a top
                        // drag, the recomputed end is the anchor plus the start span times the
                        // grabbed value's start fraction, divided by the mouse's fraction of the
                        // wave height. Example: span 10, grabbed fraction 0.5, mouse fraction 0.25
                        // gives 10·0.5/0.25 = 20. Clamping that fraction to 0.05..1.05 keeps the
                        // divisor positive and away from zero.
                        float minMaxDiff = _amplitudeDragMax - _amplitudeDragMin;

                        int max_y = node.GetMaxValuesY();
                        int currentY = mouseMovePoint.Y;
                        int min_y = node.GetMinValuesY();

                        float dy = min_y - max_y;

                        bool isDontCare;
                        float max;
                        float min;
                        node.GridLines.GetEffectiveMinMax(out isDontCare, out max, out min);

                        if (_amplitudeDrag == AmplitudeDrag.Top)
                        {
                            float diff = (_amplitudeDragVal - _amplitudeDragMin) / minMaxDiff;
                            float newVal = (min_y - currentY) / dy;
                            newVal = (float)AshUtil.MinMaxDouble(0.05, newVal, 1.05);
                            min = max + minMaxDiff * diff / newVal;
                        }
                        else if (_amplitudeDrag == AmplitudeDrag.Bottom)
                        {
                            float diff = (_amplitudeDragMax - _amplitudeDragVal) / minMaxDiff;
                            float newVal = (currentY - max_y) / dy;
                            newVal = (float)AshUtil.MinMaxDouble(0.05, newVal, 1.05);
                            max = min - minMaxDiff * diff / newVal;
                        }
                        else
                        {
                            Gasket.Bug("Unsupported Waveform Amplitude Drag Type");
                        }

                        // Convert.ToInt32 on a float rounds to the nearest whole number, with
                        // halves going to the even one.
                        if (node.IsVariable)
                        {
                            // Convert to signed integer (will round up)
                            min = Convert.ToInt32(min);
                            max = Convert.ToInt32(max);
                        }

                        bool sizingFromMax = _amplitudeDrag == AmplitudeDrag.Bottom;
                        AshUtil.RationalizeMinMax(node.IsVariable && node.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float, sizingFromMax, ref max, ref min);
                        node.GridLines.SetMinMax(max, min);
                        _tabPage.Invalidate(node.WaveRect);
                    }
                }
            }
            else if (isGoToOrResetAndGoTo && node != null && IsDraggingWaveform())
            {
                #region Drag Left/Right

                // Panning is skipped when the time width is at max units or too large for a float.
                // The pixel drag over the wave width, times the time width, gives the shift.
                // Example: 50 pixels right on a 500-pixel area with width 1000 moves the left edge
                // 100 earlier, stopping at zero.
                if (!_timeWidth.IsMaxUnits)
                {
                    double dTimeWidthUnits = _timeWidth.ReadUnits();
                    if (dTimeWidthUnits < float.MaxValue)
                    {
                        float timeWidthUnits = (float)dTimeWidthUnits;

                        int deltaX = _waveformDragStartPoint.X - mouseMovePoint.X;
                        float initialNetWidth = node.WaveRect.Width;
                        float normalDelta = deltaX / initialNetWidth;

                        bool timesVeryDone;
                        if (normalDelta < 0)
                        {
                            timesVeryDone = true;
                            normalDelta = -normalDelta;
                        }
                        else
                        {
                            timesVeryDone = false;
                        }

                        float deltaDragWidth = normalDelta * timeWidthUnits;

                        U96 dragTime = new U96();
                        dragTime.WriteFemtoSeconds(deltaDragWidth);

                        if (timesVeryDone)
                        {
                            if (dragTime > _waveformDragLftTime)
                            {
                                _lftSideTime = new U96(0, 0, 0);
                            }
                            else
                            {
                                _lftSideTime = _waveformDragLftTime - dragTime;
                            }
                        }
                        else
                        {
                            _lftSideTime = _waveformDragLftTime + dragTime;
                        }
                    }
                }
                #endregion

                #region Drag Up/Down

                // Moving the mouse up shifts both limits down by the same share of the saved
                // range, so the span is kept. Example: 20 pixels up on a 100-pixel band with range
                // 0..10 gives -2..8.
                if (node.IsMinMaxSupported)
                {
                    int deltaY = _waveformDragStartPoint.Y - mouseMovePoint.Y;
                    float netWaveHeight = node.GetBtm() - node.GetTop();
                    float normalDeltaDragHeight = deltaY / netWaveHeight;
                    float origDeltaValue = _waveformDragMax - _waveformDragMin;
                    float deltaValue = normalDeltaDragHeight * origDeltaValue;
                    float newMin = _waveformDragMin - deltaValue;
                    float newMax = _waveformDragMax - deltaValue;

                    AshUtil.RationalizeMinMax(node.IsVariable && node.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float, true, ref newMin, ref newMax);
                    node.GridLines.SetMinMax(newMin, newMax);
                }
                #endregion

                _tabPage.Invalidate();
            }
            // Cleared on every path that got past the re-entry check, allowing the next event to
            // run.
            _mouse_reentrance_flag = 0;
        }

        #endregion
    }
}

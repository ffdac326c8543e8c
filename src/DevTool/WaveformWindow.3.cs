/*
 * Turns mouse and timer events on the waveform tab page into cursor drags, waveform resizing and
 * reordering, zooming, run commands and tooltip text. Each handler first sorts the pointer
 * position into a MOUSE_PROXIMITY zone with GetProximity, then uses GetMouseLookup for that zone's
 * drag cursor, clip region and help topic. Mouse down records the zone in _dragCursor, confines
 * the pointer with Cursor.Clip and may start _waveformDragTimer; mouse up reads _dragCursor to
 * finish the gesture, then clears both. Double clicks arm _doubleClickTimer, whose tick clears the
 * highlighted waveform again, and the string builders below produce hover text from stored analog,
 * variable and digital node data.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AshData;
using BrateRen;
using Timer = System.Windows.Forms.Timer;

namespace DevTool
{
    public partial class WaveformWindow : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Handles a press in any zone: brings the tab forward, may select the waveform under the
        /// pointer, then for the left button stores the zone in _dragCursor for EvMouseUp, clips
        /// the pointer and runs the zone's button action; a right press inside the scope runs to
        /// the clicked time.
        /// </summary>
        public void EvMouseDown(object sender, MouseEventArgs ea)
        {
            // Reads the live screen pointer position and converts it to tab-page coordinates
            // rather than using ea.Location, so the hit test uses the same frame as _scopeRect and
            // the waveform rectangles.
            Point p = _tabPage.PointToClient(Cursor.Position);

            // When the tab page is not the selected tab of its TabControl, selecting it is enough
            // to bring it forward; otherwise it only takes focus.
            var tabCtrl = _tabPage.Parent as TabControl;
            if(tabCtrl != null && tabCtrl.SelectedTab != _tabPage)
            {
                _tabPage.Select();
            }
            else
            {
                // I think the better choice is to Focus to this window which
                // selects the tab anyway.
                _tabPage?.Focus();
            }

            WaveformWindow.MOUSE_PROXIMITY prox;
            WaveformWindowButton waveform;
            BrateRen.U96 mouseTime;

            // GetProximity also returns the waveform under the pointer (null when there is none)
            // and the time under the pointer, which the amplitude branch below uses.
            prox = GetProximity(p, out waveform, out mouseTime);
            WaveformWindow.MouseLookup ml = GetMouseLookup(prox);

            bool isLeftButton = (ea.Button == MouseButtons.Left);
            bool isRightButton = (ea.Button == MouseButtons.Right);
            // Both flags are read before any selection change below, so they describe the waveform
            // that was selected before this click.
            bool wasOffInvisible = !IsWaveformIndexVisible(_selWaveformIndex);
            bool wasOff = IsWaveformIndexOff( _selWaveformIndex);

            // Restarts the stopwatch that EvMouseUp reads to tell a click on a control button from
            // a drag of it (more than 250 ms counts as a drag).
            _dragStopWatch.Reset();
            _dragStopWatch.Start();
            _isDragWaveformsReordered = false;

            // Grabbing the height grip of a waveform that is not visible first resizes it to fill
            // the space from the waveform above down to the scope bottom.
            if(waveform != null && !waveform.Visible)
                if (prox == MOUSE_PROXIMITY.WAVEFORM_HEIGHT)
                {
                    int separatorIndex = GetWaveformIndex(waveform);
                    if (separatorIndex >= 1)
                    {
                        WaveformWindowButton higherWaveform = _displayedWaveforms[separatorIndex - 1];
                        // Example: if the waveform above ends at y 300 and the scope bottom is at
                        // y 500, the height becomes 500 - 300 - 1 = 199. Index 0 has no waveform
                        // above, so it is skipped.
                        int width = _scopeRect.Bottom - higherWaveform.GetBtm() - 1;
                        waveform.SetWaveformHeight(width);
                        BuildWindow(-1, false);
                    }

                }

            // On a left button down away from the vertical cursors, acquire the waveform.
            if (waveform != null)
            {
                // A select click is any left press not on a vertical cursor, or a right press on a
                // waveform's control area or button, so left-dragging a vertical cursor leaves the
                // selection as it was.
                bool isSelectClick = ((prox != MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT
                    && prox != MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT
                    && prox != MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT) && isLeftButton) ||
                    ((prox == MOUSE_PROXIMITY.CTRL_AREA || prox == MOUSE_PROXIMITY.CTRL_BUTTON) && isRightButton);

                // If on an unselectable waveform, select the waveform.
                bool needsSelect = wasOffInvisible || wasOff;

                if (isSelectClick || needsSelect)
                {
                    int index = GetWaveformIndex(waveform);
                    // Waveforms that are off are only selected through their height grip or
                    // configuration area.
                    if (!IsWaveformIndexOff(index) || prox == MOUSE_PROXIMITY.WAVEFORM_HEIGHT || IsInWaveformCfgArea(prox))
                    {
                        SelectActiveChannel(_displayedWaveforms[index]);
                    }
                }
            }

            if (ea.Button == MouseButtons.Left)
            {
                // Holds the pressed zone until EvMouseUp, which treats OFF as no drag in progress.
                _dragCursor = prox;
                _tabPage.Cursor = ml.DragCursor;

                Rectangle clipRect;
                // Picks the rectangle, in tab-page coordinates, to which the pointer is confined
                // for the drag; the lookup entry for the zone decides which shape applies.
                if(ml.Clip == ClipType.Win )
                {
                    clipRect = _tabPage.ClientRectangle;
                }
                else if(ml.Clip == ClipType.Scope)
                {
                    clipRect = _scopeRect;
                }
                else if(ml.Clip == ClipType.BoundedWaveHeight)
                {
                    // The height grip cannot go higher than 25 pixels below the waveform's top, so
                    // a height drag that begins on this waveform normally ends with a height of at
                    // least 25.
                    int clipTop = waveform.GetTop() + 25;
                    int clipBottom = _scopeRect.Bottom;
                    int clipRight = _tabPage.ClientRectangle.Width;
                    int clipLeft = 0;
                    int clipHeight = clipBottom - clipTop;
                    clipRect = new Rectangle(clipLeft, clipTop, clipRight, clipHeight);
                }
                else if(ml.Clip == ClipType.BoundedAmplitude)
                {
                    // Null when not over a waveform.
                    if(waveform == null)
                    {
                        clipRect = new Rectangle(new Point(0,0), _tabPage.ClientRectangle.Size);
                    }
                    else
                    {
                        int clipTop = waveform.GetTop();
                        int clipBottom = Math.Min(waveform.GetBtm(),_scopeRect.Bottom);
                        // A 2-pixel-wide column at the press point allows only vertical motion:
                        // with p.X = 300 the pointer stays between x 299 and 300, limited to the
                        // waveform's height and the scope bottom.
                        int clipLeft = p.X - 1;
                        int clipWidth = 2;
                        int clipHeight = clipBottom - clipTop;
                        clipRect = new Rectangle(clipLeft, clipTop, clipWidth, clipHeight);
                    }
                }
                else if(ml.Clip == ClipType.BoundedWaveWidth)
                {
                    // The width divider can move from MIN_WAVEFORM_WIDTH to half the client width;
                    // with a client width of 800 the right limit is x 400. Max keeps the width at
                    // least 1 when half the client is narrower than the minimum.
                    int clipLeft = MIN_WAVEFORM_WIDTH;
                    int clipWidth = Math.Max(_tabPage.ClientRectangle.Width/2 - clipLeft, 1);
                    clipRect = new Rectangle(clipLeft, _scopeRect.Top, clipWidth, _scopeRect.Height);
                }
                else if (ml.Clip == ClipType.CtrlArea)  
                {
                    // Null when not over a waveform.
                    if (waveform == null)
                    {
                        clipRect = new Rectangle(new Point(0, 0), _tabPage.ClientRectangle.Size);
                    }
                    else
                    {
                        // Keeps the pointer within the middle half of the control button's width
                        // and a vertical band inside the scope, so a reorder drag cannot leave the
                        // list. Example: Left 0 and Width 100 give x 25 to 74.
                        int clipLeft = waveform.Left + waveform.Width / 4;
                        int clipWidth = waveform.Width / 2;
                        int clipTop = _scopeRect.Top + waveform.Height / 2 - 1;
                        int clipBottom = _scopeRect.Bottom - waveform.Height / 2 + 4 + 1;
                        clipRect = new Rectangle(clipLeft, clipTop, clipWidth, clipBottom - clipTop);
                    }
                }
                else if (ml.Clip == ClipType.None)
                {
                    clipRect = Rectangle.Empty;
                }
                else
                {
                    Gasket.Bug("Unsupported clip type");
                    clipRect = Rectangle.Empty;
                }

                // Cursor.Clip takes screen coordinates, so the rectangle's corner is converted
                // from tab-page coordinates; an Empty rectangle leaves the pointer free. EvMouseUp
                // and EvMouseDoubleClick release the clip.
                if (clipRect != Rectangle.Empty)
                    Cursor.Clip = new Rectangle(_tabPage.PointToScreen(clipRect.Location), clipRect.Size);
            
                if (prox == MOUSE_PROXIMITY.CTRL_BUTTON)
                { 
                    // Remembers which waveform is being moved so EvMouseUp can pass it to
                    // PostReOrder.
                    _dragWaveform = waveform;
                    _dragWaveform.CenterMouseInButton(_tabPage);
                }

                if (prox == MOUSE_PROXIMITY.BTN_SETUP)
                {
                    OpenSettingsDialog();
                }
                else if (prox == MOUSE_PROXIMITY.BTN_HELP)
                {
                    // Complete this action on mouse up.
                }
                else if (prox == MOUSE_PROXIMITY.BTN_AUTO_SCROLL)
                {
                    // Setup, auto-scroll, context navigation and find-signal act at once on the
                    // press; help alone waits for the release.
                    _autoScrollCheckBox.Checked = !_autoScrollCheckBox.Checked;
                }
                else if(prox == MOUSE_PROXIMITY.BTN_CONTEXT_BACK)
                {
                    WaveformContextNavigateBack();
                }
                else if(prox == MOUSE_PROXIMITY.BTN_CONTEXT_FORWARD)
                {
                    WaveformContextNavigateForward();
                }
                else if (prox == MOUSE_PROXIMITY.BTN_TIME_AUTO)
                {
                    EvFindSignalBtnHit();
                }

                if (prox == MOUSE_PROXIMITY.BTN_TIME_ZOOM_CURSORS)
                {
                    EvZoomCursorsBtnHit();
                }
                else if (prox == MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN)
                {
                    EvZoomTimeInBtnHit();
                }
                else if (prox == MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT)
                {
                    EvZoomTimeOutBtnHit();
                }

                if (prox == MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_VIEW)
                {
                    AutoMinMax(AUTO_MIN_MAX.VIEW);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_CURSORS)
                {
                    AutoMinMax(AUTO_MIN_MAX.VERTICAL_CURSORS);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_IN)
                {
                    // The min/max zoom buttons act on the selected waveform, not on the one under
                    // the pointer; the selection step above usually makes them the same.
                    WaveformWindowButton selectedWaveform = _displayedWaveforms[_selWaveformIndex];
                    EvZoomMinMax(selectedWaveform, false);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_OUT)
                {
                    WaveformWindowButton selectedWaveform = _displayedWaveforms[_selWaveformIndex];
                    EvZoomMinMax(selectedWaveform, true);
                }

                if (prox == MOUSE_PROXIMITY.BTN_RUN_TO_LEFT_VERT_CURSOR)
                {
                    DoGotoTime(_lftCursorTime);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_RUN_TO_CONTEXT_VERT_CURSOR)
                {
                    // Runs to the context time only when the tab page manager reports one;
                    // otherwise the button does nothing.
                    if (TabPageMgr.GetContextTime(out U96 contextTime) == PASSFAIL.PASS) DoGotoTime(contextTime);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_RUN_TO_RIGHT_VERT_CURSOR)
                {
                    DoGotoTime(_rhtCursorTime);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_RUN_FOREVER)
                {
                    // The run buttons go through the main form's toolbar buttons, so they follow
                    // the same command path as the toolbar.
                    RunMgr.HandleRunCommand(_form.toolStripBtnGo);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_RESET_AND_RUN_FOREVER)
                {
                    RunMgr.HandleRunCommand(_form.toolStripBtnResetAndGo);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_PAUSE)
                {
                    // Pause is ignored while the window's own pause button is disabled.
                    if (_pauseBtn.Enabled) RunMgr.HandleRunCommand(_form.toolStripBtnPause);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_SNAP_LEFT)
                {
                    SnapLftRightKey(SnapDir.Left, _selVerticalCursor);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_SNAP_SWAP)
                {
                    // Toggles which vertical cursor the snap buttons move; any value other than
                    // Right becomes Right.
                    _selVerticalCursor = (VerticalCursor)((_selVerticalCursor == VerticalCursor.Right)
                        ? VerticalCursor.Left : VerticalCursor.Right);
                    _tabPage.Invalidate();
                }
                else if (prox == WaveformWindow.MOUSE_PROXIMITY.BTN_FIND_CURSORS)
                {
                    WaveformWindowView view = GetView();
                    // Places both cursors a tenth of the view width in from each edge. Example: a
                    // width that ReadUnits gives as 1000 yields a 100 femtosecond offset, so the
                    // cursors sit at left side + 100 and left side + width - 100.
                    double viewTimeWidth = view.TimeWidth.ReadUnits();

                    BrateRen.U96 tp10 = new U96();
                    tp10.WriteFemtoSeconds(viewTimeWidth * .1);
                    _lftCursorTime = view.LftSideTime + tp10;
                    _rhtCursorTime = view.LftSideTime + view.TimeWidth - tp10;
                    _tabPage.Invalidate();
                }
                else if (prox == MOUSE_PROXIMITY.BTN_SNAP_RIGHT)
                {
                    SnapLftRightKey(SnapDir.Right, _selVerticalCursor);
                }
                else if (prox == MOUSE_PROXIMITY.BTN_HOME)
                {
                    EvHomeBtnHit();
                }
                else if (prox == MOUSE_PROXIMITY.BTN_END)
                { 
                    EvEndBtnHit();
                }
                else if(prox == WaveformWindow.MOUSE_PROXIMITY.SIGNAL_AMPLITUDE)
                {
                    // The amplitude drag mode stays None unless the waveform supports min/max, its
                    // effective range can be read and a value exists at the pointer time.
                    _amplitudeDrag = AmplitudeDrag.None;

                    if(waveform != null)
                    {
                        // Check for Min/Max support before getting...
                        if (waveform.IsMinMaxSupported)
                        {
                            waveform.GridLines.GetEffectiveMinMax(out bool effIsCoarse, out _amplitudeDragMin, out _amplitudeDragMax);

                            if (GetValueByTime(waveform, mouseTime, out _amplitudeDragVal) == PASSFAIL.PASS)
                            {
                                bool isAboveMiddle = true;
                                U96 viewRightTime = _lftSideTime + _timeWidth;
                                if (IsValueAboveVisibleMedian(waveform, _amplitudeDragVal, ref isAboveMiddle) == PASSFAIL.PASS)
                                {
                                    // Pressing on a value above the visible median selects
                                    // zoom-out, and pressing on one at or below it selects
                                    // zoom-in.
                                    _amplitudeDrag = isAboveMiddle ? AmplitudeDrag.ZoomOut : AmplitudeDrag.ZoomIn;
                                }
                            }
                        }
                    }
                }
                else if (prox == WaveformWindow.MOUSE_PROXIMITY.GOTO || prox == WaveformWindow.MOUSE_PROXIMITY.RESET_AND_GOTO)
                {
                    if(waveform != null)
                    {
                        // A range of -1 to -1 marks a waveform without min/max support, whose drag
                        // is then time-only.
                        _waveformDragMin = -1;
                        _waveformDragMax = -1;

                        // Check for Min/Max support before getting...
                        if(waveform.IsMinMaxSupported)
                        {
                            waveform.GridLines.GetEffectiveMinMax(out bool effectiveIsCoarse, out _waveformDragMin, out _waveformDragMax);
                        }

                        _waveformDragStartPoint = p;
                        // Get value by time uses relative time offset, so help out and make a copy of the absolute time.
                        _waveformDragLftTime = new BrateRen.U96(_lftSideTime);

                        // The drag only begins when EvWaveformDragTimerTick fires; a release first
                        // lets EvMouseUp stop the timer, so a quick click never starts a waveform
                        // drag.
                        _waveformDragTimer.Interval = 330; // Ignores if release comes within x milliseconds.
                        _waveformDragTimer.Stop();
                        _waveformDragTimer.Start();
                        _waveformDragTimer.Enabled = true;
                    }
                }
            }

            if(ea.Button == MouseButtons.Right)
            {
                if(_scopeRect.Contains(p))
                {
                    // A right press inside the scope runs the simulation to the time under the
                    // pointer.
                    U96 rightClickTime = GetTimeFromX((uint)ea.Location.X);
                    DoGotoTime(rightClickTime);
                }
            }
        }

        /// <summary>
        /// Finishes the gesture begun in EvMouseDown, using the zone stored in _dragCursor and the
        /// zone where the button was released.
        /// </summary>
        public void EvMouseUp(object sender, MouseEventArgs e)
        {
            Point p = _tabPage.PointToClient(Cursor.Position);

            // Always releases the pointer clip and ends any waveform drag, even when no left drag
            // was in progress.
            Cursor.Clip = Rectangle.Empty;
            _waveformDragIndex = -1;

            WaveformWindow.MOUSE_PROXIMITY prox;
            WaveformWindowButton waveform;
            BrateRen.U96 mouseTime;
            prox = GetProximity(p, out waveform, out mouseTime);

            WaveformWindow.MouseLookup ml = GetMouseLookup(prox);
            U96 currentTime;
            // Current and context times are read up front because a dropped time label may carry
            // either of them.
            Gasket.GetCurrentTime(out currentTime);
            U96 contextTime;
            TabPageMgr.GetContextTime(out contextTime);

            if (e.Button == MouseButtons.Left)
            {
                // With no drag recorded, the handler stops here and does not reset the cursor or
                // repaint.
                if (_dragCursor == MOUSE_PROXIMITY.OFF)
                    return;                          

                // Release button clicked and in time text does a jump or change
                bool isTextDragCursor =
                    _dragCursor == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME ||
                    _dragCursor == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME ||
                    _dragCursor == MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT ||
                    _dragCursor == MOUSE_PROXIMITY.TEXT_CURRENT_TIME;

                BrateRen.U96 currentTime2;
                // Picks the time that belongs to the dragged time label; it is null for any other
                // drag, and the branches below only use it when isTextDragCursor is true.
                currentTime2 = _dragCursor == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME ? this._lftCursorTime :
                               _dragCursor == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME ? _rhtCursorTime :
                               _dragCursor == MOUSE_PROXIMITY.TEXT_CURRENT_TIME ? currentTime :
                               _dragCursor == MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT ? contextTime : null;

                // Zones counted as the chart area: a time label dropped on any of them runs to
                // that label's time.
                bool isInChart = prox == WaveformWindow.MOUSE_PROXIMITY.WAVEFORM_HEIGHT
                    || prox == WaveformWindow.MOUSE_PROXIMITY.VERTICAL_CURSOR_LEFT
                    || prox == WaveformWindow.MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT
                    || prox == WaveformWindow.MOUSE_PROXIMITY.VERTICAL_CURSOR_RIGHT
                    || prox == WaveformWindow.MOUSE_PROXIMITY.SIGNAL_AMPLITUDE
                    || prox == WaveformWindow.MOUSE_PROXIMITY.GOTO
                    || prox == WaveformWindow.MOUSE_PROXIMITY.RESET_AND_GOTO;

                // Drag by the text.
                bool isOnTimeText = (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME ||
                    prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME ||
                    prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_CURRENT_TIME ||
                    prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT);

                bool isGoto = (prox == WaveformWindow.MOUSE_PROXIMITY.GOTO || prox == WaveformWindow.MOUSE_PROXIMITY.RESET_AND_GOTO);

                if (_dragCursor == MOUSE_PROXIMITY.BTN_HELP)
                {
                    string helpFileKeyWithScreen = "HELP_WIN_WAVEFORM";
                    // The help topic comes from the lookup entry for the zone under the pointer at
                    // release, and the HELP_WIN_WAVEFORM key names the waveform screen.
                    string helpFileKey = ml.HelpTopic;
                    MainForm.Form.OpenHelp2(this, helpFileKeyWithScreen, helpFileKey);
                    _tabPage.Focus();
                }
                else if (_dragCursor == WaveformWindow.MOUSE_PROXIMITY.CTRL_BUTTON)
                {
                    // Set isDragChange to suppress click events.
                    bool isChange = (_dragStopWatch.ElapsedMilliseconds > 250);
                    // Moving the waveform during the drag or holding the button for more than 250
                    // ms marks it as a drag, which PostReOrder uses to suppress the click
                    // behaviour.
                    bool isDragChange = _isDragWaveformsReordered || isChange;
                    PostReOrder(_dragWaveform, isDragChange);
                }
                else if(_dragCursor == WaveformWindow.MOUSE_PROXIMITY.WAVEFORM_WIDTH)
                {
                    // The x position at release becomes the new boundary between the waveform
                    // names and the plot area.
                    _chan_width = p.X;
                    BuildWindow(-1, false);
                }
                else if(_dragCursor == WaveformWindow.MOUSE_PROXIMITY.WAVEFORM_HEIGHT)
                {
                    // The new height is the distance from the selected waveform's top to the
                    // release point. Example: top at y 100 and release at y 160 give a height of
                    // 60.
                    Int32 top = p.Y - _displayedWaveforms[_selWaveformIndex].GetTop();
                    _displayedWaveforms[_selWaveformIndex].SetWaveformHeight(top);
                    BuildWindow(-1, false);
                }
                else if (isTextDragCursor && isInChart)
                {
                    // If old location not visible and new time not in view,
                    // find new location to put the time in view.
                    if (currentTime2 < _lftSideTime || _lftSideTime + _timeWidth < currentTime2)
                    {
                        // Scrolls first when the label's time is outside the view, so the run-to
                        // target is visible.
                        PutTimeIntoView(currentTime2, Align.Closest);
                    }

                    DoGotoTime(currentTime2);
                }
                else if (isTextDragCursor && isOnTimeText)
                {
                    // A time label dropped on another time label gives its time to the target:
                    // left or right cursor, or the context, while the current time is left
                    // unchanged.
                    if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME)
                    {
                        _lftCursorTime = currentTime2;
                    }
                    else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME)
                    {
                        _rhtCursorTime = currentTime2;
                    }
                    else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_CURRENT_TIME)
                    {
                        // Read only, so ignore time changes.
                    }
                    else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT)
                    {
                        TabPageMgr.ChangeContext(this, currentTime2, null);
                    }
                    else
                    {
                        Gasket.Bug("Missing handler, dropping time text");
                    }
                    // Very Important :
                    // Switch Ensure Left < Right
                    if (_rhtCursorTime < _lftCursorTime)
                    {
                        U96 temp = new U96(_lftCursorTime);
                        _lftCursorTime = _rhtCursorTime;
                        _rhtCursorTime = temp;
                    }
                }
                else if (isGoto)
                {
                    // A release before the 330 ms timer fires stops it, so the press was a plain
                    // click and no drag starts.
                    _waveformDragTimer.Stop();
                    _waveformDragTimer.Enabled = false;
                }

                // Clears the drag state, restores the arrow cursor, and Update repaints at once
                // rather than waiting for the message queue.
                _dragCursor = WaveformWindow.MOUSE_PROXIMITY.OFF;
                _tabPage.Cursor = Cursors.Default;
                _tabPage.Invalidate();
                _tabPage.Update();
            }
        }

        /// <summary>
        /// Runs the same hit test on hover as the click handlers.
        /// </summary>
        private void EvMouseHover(object sender, EventArgs e)
        {
            Point p = _tabPage.PointToClient(Cursor.Position);

            WaveformWindow.MOUSE_PROXIMITY prox;
            WaveformWindowButton waveform;
            BrateRen.U96 mouseTime;
            prox = GetProximity(p, out waveform, out mouseTime);

        }

        /// <summary>
        /// A left double click on a waveform inside the scope marks that waveform and time for a
        /// time zoom for a limited period; on a time label it runs to the label's time.
        /// </summary>
        private void EvMouseDoubleClick(object sender, MouseEventArgs ea)
        {
            Point p = _tabPage.PointToClient(Cursor.Position);

            WaveformWindow.MOUSE_PROXIMITY prox;
            WaveformWindowButton waveform;
            BrateRen.U96 mouseTime;
            prox = GetProximity(p, out waveform, out mouseTime);

            WaveformWindow.MouseLookup ml = GetMouseLookup(prox);
            bool isSpecialZoom = _scopeRect.Contains(p) && waveform != null;

            // Releases any clip left by the first click of the double click.
            Cursor.Clip = Rectangle.Empty;

            if (ea.Button == MouseButtons.Left)
            {
                if (isSpecialZoom)
                {
                    // Stores the time and waveform that IsSpecialDoubleClickTimeZoom and the paint
                    // code use while the timer runs, and repaints only that waveform's plot
                    // rectangle.
                    _doubleClickTime = mouseTime;
                    _doubleClickWaveformIndex = GetWaveformIndex(waveform);
                    _tabPage.Invalidate(waveform.WaveRect);
                    _doubleClickTimer.Interval = DOUBLE_CLICK_ACTIVE_TIME; // Expires after 2 seconds.
                    _doubleClickTimer.Stop();
                    _doubleClickTimer.Start();
                    _doubleClickTimer.Enabled = true;
                }
                else
                {                    
                    U96 currentTime, contextTime;
                    Gasket.GetCurrentTime(out currentTime);

                    try
                    {
                        // Only label controls carry their own zone; double clicks from other
                        // senders outside the special zoom case do nothing.
                        LabelEx le = sender as LabelEx;
                        if (le != null)
                        {
                            prox = le.GetProximity();

                            U96 newTime = new U96(0, 0, 0);
                            if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME)
                            {
                                newTime = _lftCursorTime;
                            }
                            else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME)
                            {
                                newTime = _rhtCursorTime;
                            }
                            else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_CURRENT_TIME)
                            {
                                newTime = currentTime;
                            }
                            else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT)
                            {
                                if (TabPageMgr.GetContextTime(out contextTime) == PASSFAIL.PASS)
                                {
                                    newTime = contextTime;
                                }
                            }
                            else if (prox == WaveformWindow.MOUSE_PROXIMITY.TEXT_DELTA_TIME)
                            {
                                // The delta label runs forward from the current time by the cursor
                                // spacing. Example: cursors at 200 and 500 with the current time
                                // at 1000 give a target of 1300; a zero or negative spacing only
                                // beeps.
                                BrateRen.U96 delta = _rhtCursorTime - _lftCursorTime;
                                if (delta > new BrateRen.U96(0, 0, 0))
                                {
                                    newTime = currentTime + delta;
                                }
                                else
                                {
                                    AshUtil.BeepTheDumbUser();
                                }

                            }

                            // The target starts at zero, so labels that produce no time and a
                            // context time that cannot be read cause no run.
                            if (newTime > new U96(0, 0, 0))
                            {
                                DoGotoTime(newTime);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading label times is reported through Gasket.Bug
                        // rather than escaping the event handler.
                        Gasket.Bug(ex, 0xFD9C9084);
                    }
                }
            }
        }

        /// <summary>
        /// Fires once after the double-click period: clears the stored waveform index so the
        /// special zoom state ends, disables itself and repaints that waveform.
        /// </summary>
        private void EvDoubleClickTimerTick(object sender, EventArgs e)
        {
            // Clamping to 0..29 keeps the array access in range if the stored index is -1 or out
            // of range.
            int index = AshUtil.MinMaxInt(0, _doubleClickWaveformIndex, 29);
            WaveformWindowButton waveform = _displayedWaveforms[index];
            _doubleClickWaveformIndex = -1;
            _doubleClickTimer.Enabled = false;
            _tabPage.Invalidate(waveform.WaveRect);
        }

        /// <summary>
        /// Runs when the pointer is held on a waveform past the 330 ms delay: marks the selected
        /// waveform as being dragged, shows the hand cursor and confines the pointer to the
        /// waveform's plot area.
        /// </summary>
        private void EvWaveformDragTimerTick(object sender, EventArgs e)
        {
            _waveformDragIndex = _selWaveformIndex;
            WaveformWindowButton waveform = _displayedWaveforms[_waveformDragIndex];

            _waveformDragTimer.Enabled = false; // Expired.
            _tabPage.Cursor = Cursors.Hand;

            // Converts the press x position to an absolute time by adding the view's left side
            // time, so it can be compared with the time at the view's right edge.
            U96 leftClickTime = GetTimeFromX((uint)_waveformDragStartPoint.X) + _lftSideTime;
            int leftClip = waveform.WaveRect.Left;
            int rightClip = waveform.WaveRect.Right;
            U96 viewTimeWidth = _lftSideTime + _timeWidth;

            if (leftClickTime < viewTimeWidth)
            {
                // When that time is before the right edge, the pointer may go no further right
                // than 2 pixels past the press position's x.
                rightClip = Math.Min(rightClip, (int)GetXFromTime(leftClickTime) + 2);
            }

            int topClip = waveform.WaveRect.Top;
            // The clip height stops at the scope bottom and is at least 1 pixel.
            int clipHeight = Math.Max(Math.Min(waveform.WaveRect.Bottom, _scopeRect.Bottom) - topClip, 1);

            // If not analog, then supports only time drag.
            if (!waveform.IsMinMaxSupported)
            {
                // Waveforms without min/max support get a 4-pixel band around the middle of the
                // button's bounds. Example: Top 100 and Bottom 140 give y 118 to 121, so only
                // horizontal motion remains.
                topClip = (waveform.Top + waveform.Bottom) / 2 - 2;
                clipHeight = 4;
            }

            int clipWidth = rightClip - leftClip;
            Rectangle cursorClip = new Rectangle(leftClip, topClip, clipWidth, clipHeight);
            // Converts the clip to screen coordinates as Cursor.Clip requires; EvMouseUp releases
            // it.
            Cursor.Clip = new Rectangle(_tabPage.PointToScreen(cursorClip.Location), cursorClip.Size);
        }

        /// <summary>
        /// True only while _waveformDragIndex lies in 0..29; EvMouseUp sets it to -1, which makes
        /// this false.
        /// </summary>
        private bool IsDraggingWaveform()
        {
            return  _waveformDragIndex == AshUtil.MinMaxInt(0, _waveformDragIndex, 29);
        }

        /// <summary>
        /// True while the double-click timer has a waveform marked and the point is inside the
        /// scope.
        /// </summary>
        private bool IsSpecialDoubleClickTimeZoom(Point point)
        {
            return _scopeRect.Contains(point) &&
                !(_doubleClickWaveformIndex == -1);
        }

        // Returns the WaveformWindow.MouseLookup for the given mouse proximity.
        public static WaveformWindow.MouseLookup GetMouseLookup(WaveformWindow.MOUSE_PROXIMITY proximity)
        {
            // Linear search over the lookup table; the first entry with a matching zone wins.
            foreach (WaveformWindow.MouseLookup ml in _mouseLookupList)
            {
                if (ml.Proximity == proximity)
                {
                    return ml;
                }
            }
            // An unknown zone logs a warning and falls back to the first table entry, so callers
            // always get a lookup.
            Gasket.Warning("Unable to find mouse lookup from proximity?");
            return _mouseLookupList[0];
        }

        /// <summary>
        /// Passes the selected index and its neighbour above or below to ReverseScopeWaveforms,
        /// then selects the neighbour slot so the selection follows the moved waveform.
        /// </summary>
        private void EvMoveWaveformUpDn(bool upKey)
        {
            int start = upKey ? _selWaveformIndex - 1 : _selWaveformIndex + 1;
            // Clamping to 0..29 makes the neighbour index equal the selected index at the ends of
            // the list (for example, up from index 0).
            start = AshUtil.MinMaxInt(0, start, 29);

            ReverseScopeWaveforms(start, _selWaveformIndex);
            SelectActiveChannel(_displayedWaveforms[start]);
        }

        /// <summary>
        /// Builds the hover text for a waveform from the stored value at the pointer time; a null
        /// waveform gives an empty string.
        /// </summary>
        private string GetWaveformString(WaveformWindowButton waveform)
        {
            string toolTipStr;

            if(waveform == null)
            {
                // Mouse not over a waveform.
                return "";
            }

            Point p = _tabPage.PointToClient(Cursor.Position);
            BrateRen.U96 mouseTime = GetTimeFromX((uint)p.X);
            BrateRen.U96 currentTime;
            Gasket.GetCurrentTime(out currentTime);

            if (waveform.IsAnalog)
            {
                toolTipStr = "Analog Signal";
                // Values are only looked up for times before the current simulation time; later
                // times keep the generic label.
                if (mouseTime < currentTime )
                {
                    int returnTimeIndex = -1;
                    float analogValue = 0.0f;
                    BrateRen.U96 returnTime = null;
                    var status = AnalogDataStorageMgr.GetAnalogNodeByTime( waveform.TargetIndex, mouseTime,
                        GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, waveform.GetNodeNum(),  waveform.Instance, 
                        ref returnTimeIndex, ref analogValue, ref returnTime); 
                    if( status == PASSFAIL.PASS )
                    {
                        ANALOG_UNIT unit = waveform.GetUnit();
                        // Example: an analog value of 3.14159 is shown with two decimals as "3.14"
                        // followed by the unit's long name.
                        toolTipStr = analogValue.ToString("F2") + " " + LookupUnit.UnitNameLong(unit);
                    }
                }  

            }
            else if (waveform.IsVariable)
            {
                toolTipStr = "Waveform Variable";
                if (mouseTime < currentTime )
                {
                    int returnTimeIndex = -1;
                    float variableValue = 0.0f;
                    BrateRen.U96 returnTime = null;
                    // Enumerated variables ask the lookup for their enum text, which is handled
                    // below.
                    bool isMktimeEnum = (waveform.GetVariableDataType() == DISCRETE_NODE_DATA_TYPES.DN_Enumerated);
                    string enumText;
                    var status = Gasket.GetVariableStateByTime(waveform.TargetIndex, mouseTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER,
                        waveform.GetNodeNum(), ref returnTimeIndex, ref variableValue, ref returnTime,
                        isMktimeEnum, out enumText);
                    if (status == PASSFAIL.PASS)
                    {
                        DISCRETE_NODE_DATA_TYPES type = waveform.GetVariableDataType();
                        // The invalid-value marker is checked before any formatting, so it never
                        // appears as a number.
                        if (variableValue == DN_INVALID_VALUE)
                        {
                            toolTipStr = "unavailable";
                        }
                        else if (type == DISCRETE_NODE_DATA_TYPES.DN_Float)
                        {
                            // G4 keeps four significant digits: 12.3456 is shown as "12.35".
                            toolTipStr = variableValue.ToString("G4");
                        }
                        else if (type == DISCRETE_NODE_DATA_TYPES.DN_Integer)
                        {
                            // Integer variables are stored as floats and cast back, which drops
                            // any fraction.
                            toolTipStr = ((Int32)variableValue).ToString();
                        }
                        else if (type == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
                        {
                            if (enumText != null && enumText != "")
                            {
                                // This marker text means the value is a channel number: -1 shows
                                // INACTIVE; otherwise the channel's name is looked up, giving "5 :
                                // name", or just "5" when the name is empty.
                                if (enumText == "__C#_EVAL_CHAN_ENUM__")
                                {
                                    if ((int)variableValue == -1)
                                    {
                                        toolTipStr = "INACTIVE";
                                    }
                                    else
                                    {
                                        toolTipStr = ETpuChannelNames.GetOneETpuChanName(waveform.TargetIndex, (int)variableValue, ETpuChannelNames.Flavor.Thin);
                                        if (toolTipStr == "") 
                                        {
                                            toolTipStr = ((int)variableValue).ToString();
                                        }
                                        else
                                        {
                                            toolTipStr = ((int)variableValue).ToString() + " : " + toolTipStr;
                                        }
                                    }

                                }
                                else
                                {
                                    toolTipStr = enumText;
                                }
                            }
                            else
                            {
                                // An enumerated value with no enum text is shown as a plain
                                // integer.
                                toolTipStr = ((Int32)variableValue).ToString();
                            }
                        }
                    }
                }
            }
            else if (waveform.IsDigital)
            {
                // Default the string value is the waveform name.
                toolTipStr = waveform.Text;

                AshData.NodeState newNode = new AshData.NodeState(waveform.GetNodeNum ());
                // Digital waveforms add the pulse or level description only when a node exists at
                // or before the pointer time and that time is before the current time.
                if (mouseTime < currentTime && Gasket.GetDigitalNodeByTime(waveform.TargetIndex, GasketNodeDataType.GNDT_REAL,
                    GasketNodeRoundTime.GNRT_ROUND_EARLIER, true, ref mouseTime, ref newNode) == PASSFAIL.PASS)
                {
                    // Override string to include pin state
                    toolTipStr = toolTipStr + ": " +    GetPulseWidthStr(waveform, mouseTime, true);

                    // Now handle small channel flag values.
                    if (waveform.IsChanMaskSupported())
                    {
                        // The "display-enabled " qualifier is added when some bits of
                        // DEFAULT_ETPU_CHANNEL_MASK are masked off, so the text then describes
                        // only the flags shown.
                        string disabled = IsAllETpuFlagsEnabled(waveform) ? "" : "display-enabled ";

                        // Only the flags enabled in the waveform's mask count; a zero mask adds no
                        // flag text at all.
                        uint chanState = newNode.ReadChanState() & waveform.ETpuChanStateMask;
                        if (waveform.ETpuChanStateMask != 0 && chanState == 0)
                        {
                            toolTipStr = toolTipStr + ",  all " + disabled + "eTPU Channel Flags are '0'";
                        }
                        else if (waveform.ETpuChanStateMask != 0)
                        {
                            toolTipStr += ",  ";
                            int numSet;
                            // Appends the names of the set flags; numSet chooses the singular or
                            // plural wording, as in "a, b display-enabled channel flags are set".
                            GetSmallETpuFlagsString(waveform, mouseTime, ref toolTipStr,out numSet);
                            string suffix = (numSet > 1) ? "channel flags are set" : "channel flag is set";
                            toolTipStr = toolTipStr + " " +  disabled + suffix;
                        }
                    }
                }
            }
            else if (waveform.IsOff)
            {
                toolTipStr = "This waveform is off";
            }
            else
            {
                toolTipStr = "";
                Gasket.Bug("Unsupported waveform type getting tooltip.");
            }

            return toolTipStr;
        }

        // Search the waveform
        private string GetPulseWidthStr(WaveformWindowButton waveform,  BrateRen.U96 mouseTime, bool isVerbose)
        {
            // Given a point, get the width from the scope waveform.
            string toolTipStr = "";

            // Find the up or down pulse widths
            GasketNodeDataType dataType = GasketNodeDataType.GNDT_REAL;
            // The value 0 is passed as the direction argument of each GetNodeByIndex call below.
            int direction = 0;  // Previous
            AshData.NodeState node = new AshData.NodeState(waveform.GetNodeNum ());
            AshData.NodeState prevValidNode = new AshData.NodeState(waveform.GetNodeNum());
            BrateRen.U96 lftTime = new BrateRen.U96();
            // Both edges start at the maximum time and are replaced by node times when those can
            // be found.
            lftTime.SetToMax();

            BrateRen.U96 rhtTime = new BrateRen.U96();
            rhtTime.SetToMax();

            bool isValidPulse = true;

            // Finds the node at or before the pointer time; its pin state is the level being
            // measured and its time is the starting left edge.
            if (Gasket.GetDigitalNodeByTime(waveform.TargetIndex, dataType, GasketNodeRoundTime.GNRT_ROUND_EARLIER,
                false, ref mouseTime, ref node) == PASSFAIL.PASS)
            {
                uint pinState = node.ReadPinState();
                lftTime = node.ReadTime();

                // Keeps a copy of this node so the search for the right edge starts from it,
                // because the backward step below changes node.
                prevValidNode.Set(node.ReadIndex(), ref lftTime, node.ReadPinState());

                // Peek to the left time to see if its the same pinState.
                // If same state, then it must not be an initial state.
                if (Gasket.GetNodeByIndex(waveform.TargetIndex,
                    dataType, GasketNodeNextIndex.GNNI_PREVIOUS, direction, ref node) == PASSFAIL.PASS)
                {
                    uint testPinState = node.ReadPinState();
                    // Moves the left edge back only when the previous node has the same pin state.
                    if (pinState == testPinState)
                    {
                        lftTime = node.ReadTime();
                    }
                }
                else
                {
                    // Left side of an initial state for the given pin state.
                    // Peek one time tick away from the first node to emulate one node back prior to beginning.
                    AshData.NodeState tickAwayNode = new AshData.NodeState(waveform.GetNodeNum());
                    BrateRen.U96 tickAwayTime = new BrateRen.U96();
                    // With no earlier node, reads the state at the reset time value; if it
                    // matches, the level has held since the start, so the span is measured from
                    // that reset value and reported as a level rather than a pulse.
                    tickAwayTime.ResetU96();

                    if (Gasket.GetDigitalNodeByTime(waveform.TargetIndex, dataType, GasketNodeRoundTime.GNRT_ROUND_EARLIER, false,
                        ref tickAwayTime, ref tickAwayNode) == PASSFAIL.PASS)
                    {
                        uint tickAwayPinState = tickAwayNode.ReadPinState();
                        if( tickAwayPinState == pinState)
                        {
                            lftTime.ResetU96();
                            isValidPulse = false;
                        }
                    }
               }

                // The right edge is the next node after the copied one; when there is none and the
                // current time can be read, the current time is used and the result becomes a
                // level.
                if (Gasket.GetNodeByIndex(waveform.TargetIndex,
                    dataType, GasketNodeNextIndex.GNNI_NEXT, direction, ref prevValidNode) == PASSFAIL.PASS)
                {
                    rhtTime = prevValidNode.ReadTime();
                }
                else if (Gasket.GetCurrentTime(out rhtTime) != PASSFAIL.PASS)
                {
                    rhtTime.SetToMax();
                }
                else
                {
                    // Unable to correctly evaluate pulse width.
                    isValidPulse = false;
                }

                // Text is built only when neither edge is in overflow; otherwise an empty string
                // is returned.
                if( !lftTime.IsOverflow() && !rhtTime.IsOverflow())
                {
                    BrateRen.U96 dt = rhtTime - lftTime;
                    string dtStr = MakeTimeString("", dt);

                    if (!isVerbose)
                    {
                        // The short form appends an arrow: down for a low level, up for a high
                        // one.
                        string suffix = (pinState == 0) ? "\u2193" : "\u2191";
                        toolTipStr = dtStr + (suffix);
                    }
                    else if (isValidPulse)
                    {
                        // Verbose text says "low pulse" or "HIGH pulse" when both edges are real
                        // transitions, and "low for" or "HIGH for" when one edge is the start or
                        // the current time.
                        toolTipStr = dtStr + ((pinState == 0) ? " low pulse" : " HIGH pulse");
                    }
                    else
                    {
                        toolTipStr = ((pinState == 0) ? "low for " : "HIGH for ") + dtStr;
                    }
                }
            }

            return toolTipStr;
        }

        /// <summary>
        /// True only when every bit of DEFAULT_ETPU_CHANNEL_MASK is also set in the waveform's
        /// channel mask.
        /// </summary>
        private bool IsAllETpuFlagsEnabled(WaveformWindowButton waveform)
        {
            uint chanMask = waveform.ETpuChanStateMask;
            uint fiveChans = DEFAULT_ETPU_CHANNEL_MASK;
            return (chanMask & fiveChans) == fiveChans;
        }

        // Set the sub digits of 8 ETPU_CHANNEL_FLAGS, returns number of digits set
        private PASSFAIL GetSmallETpuFlagsString(WaveformWindowButton waveform,
            BrateRen.U96 mouseTime, ref string toolTipStr, out int numSet)
        {
            // The result stays FAIL unless at least one enabled flag is set at the pointer time.
            PASSFAIL pass = PASSFAIL.FAIL;
            numSet = 0;
            if (waveform != null && waveform.IsDigital)
            {
                BrateRen.U96 currentTime;
                Gasket.GetCurrentTime(out currentTime);

                AshData.NodeState newNode = new AshData.NodeState(waveform.GetNodeNum());
                if (mouseTime < currentTime &&
                    Gasket.GetDigitalNodeByTime(waveform.TargetIndex,GasketNodeDataType.GNDT_REAL,
                    GasketNodeRoundTime.GNRT_ROUND_EARLIER, true, ref mouseTime, ref newNode) == PASSFAIL.PASS &&
                    waveform.IsChanMaskSupported())
                {
                    // Keeps only the flags enabled in the waveform's mask before the names are
                    // listed.
                    uint chanState = newNode.ReadChanState() & waveform.ETpuChanStateMask;
                    if (waveform.ETpuChanStateMask != 0 && chanState != 0)
                    {
                        for (int i = 0; i < 8; i++)
                        {
                            // Bits 0 to 7 map in order to the entries of _chanNodeDataText.
                            // Example: a masked state of binary 101 appends entries 0 and 2
                            // separated by ", " and sets numSet to 2.
                            if ((((int)1 << (i)) & (int)chanState) != 0)
                            {
                                string conjunction = (numSet > 0) ? ", " : "";
                                toolTipStr = toolTipStr + conjunction + _chanNodeDataText[i];
                                chanState &= ~((uint)1 << (i));
                                numSet++;
                            }
                        }
                        pass = PASSFAIL.PASS;
                    }
                }
            }
            return pass;
        }
    }
}

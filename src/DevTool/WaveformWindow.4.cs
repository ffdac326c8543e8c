/*
 * Works out the value of each digital, analog and variable waveform at a given time and places
 * value labels for the left, right, delta, current-time and context cursors so that they avoid
 * each other and the trace. It also handles selection, keyboard and drag reordering, height
 * equalizing and vertical scrolling of the waveform list. Shared state is the _displayedWaveforms
 * array, _selWaveformIndex, the _scrollVert scroll bar (whose Minimum holds the visible count) and
 * the visible time window _lftSideTime.._lftSideTime + _timeWidth. DrawLabels gets values through
 * GetLabelInfo, which calls GetValueByTime, and places each label with GetLabelRect,
 * SeparateHorizontally and VerticalFindOpenRect before drawing it.
 */
using AshData;
using BrateRen;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using VScrollBar = System.Windows.Forms.VScrollBar;




using NodeState = AshData.NodeState;

namespace DevTool
{
    public partial class WaveformWindow : TabPageInfo, IDisposable
    {
        #region value updates
        /// <summary>
        /// Returns the waveform's value at the given time through value, which stays 0 when the
        /// method fails. It fails for times after the current simulation time, for waveforms that
        /// are off, and when the data lookup fails, so callers can use PASS to decide whether a
        /// label is drawn at all.
        /// </summary>
        PASSFAIL GetValueByTime
        (
        WaveformWindowButton waveform,
        BrateRen.U96   time,
        out float   value
        )
        {
            value = 0.0f;
            PASSFAIL retVal = PASSFAIL.FAIL;
            BrateRen.U96 currentTime;
            // The current simulation time is the latest time that has data, so later requests are
            // rejected before any lookup.
            Gasket.GetCurrentTime(out currentTime);

            if (time > currentTime)
            {
                retVal = PASSFAIL.FAIL;
            }
            else if (waveform.IsOff)
            {
                retVal = PASSFAIL.FAIL;
            }
            else if (waveform.IsDigital)
            {
                NodeState ns = new NodeState(waveform.GetNodeNum());
                // Rounding earlier gives the pin state at or before the requested time, which is
                // the level a digital trace holds between transitions.
                if (Gasket.GetDigitalNodeByTime(waveform.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeRoundTime.GNRT_ROUND_EARLIER, true, ref time, ref ns) == PASSFAIL.PASS)
                {
                    value = (float)ns.ReadPinState();
                    retVal = PASSFAIL.PASS;
                }
            }
            else if (waveform.IsAnalog)
            {
                int chan = -1;
                BrateRen.U96 retCalcTime = null;
                // Analog data is looked up with extrapolation instead of rounding earlier, so a
                // time between two samples still yields a value.
                if (AnalogDataStorageMgr.GetAnalogNodeByTime(waveform.TargetIndex, time, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, waveform.GetNodeNum(), waveform.Instance, ref chan, ref value, ref retCalcTime) == PASSFAIL.PASS)
                {
                    retVal = PASSFAIL.PASS;
                }
               
            }
            else if (waveform.IsVariable)
            {
                int chan = -1;
                BrateRen.U96 retCalcTime = null;
                // Enumerated variables ask the lookup for their string form as well, although only
                // the numeric value is returned here.
                bool isEnum = waveform.GetVariableDataType() == DISCRETE_NODE_DATA_TYPES.DN_Enumerated;
                string strValue;
                if (Gasket.GetVariableStateByTime(waveform.TargetIndex, time, GasketNodeRoundTime.GNRT_ROUND_EARLIER, waveform.GetNodeNum(), ref chan, ref value, ref retCalcTime, isEnum, out strValue) == PASSFAIL.PASS)
                {
                    // A sample equal to DN_INVALID_VALUE is reported as FAIL even though the
                    // lookup itself passed, so no label is drawn for it.
                    if (value == DN_INVALID_VALUE)
                    {
                        retVal = PASSFAIL.FAIL;
                    }
                    else
                    {
                        retVal = PASSFAIL.PASS;
                    }

                }
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Moves the selection one slot up or down. The index is clamped to 0..NUM_WAVEFORMS - 1,
        /// so pressing up on slot 0 reselects slot 0 and the view does not change.
        /// </summary>
        void EvMoveSelectionUpDn(bool upKey)
        {
            int newVal = (upKey) ? _selWaveformIndex - 1 : _selWaveformIndex + 1;
            newVal = AshUtil.MinMaxInt(0, newVal, NUM_WAVEFORMS - 1);

            SelectActiveChannel(_displayedWaveforms[newVal]);
        }

        /// <summary>
        /// Records the button's slot as the selection, scrolls it fully into view and updates the
        /// auto-range buttons and the menu items that depend on position. The select/move-above
        /// items are disabled on slot 0 and the select/move-below items on the last slot, matching
        /// the clamping in EvMoveSelectionUpDn and the limits in ReOrder.
        /// </summary>
        public void SelectActiveChannel(WaveformWindowButton waveformWindowButton)
        {
            _selWaveformIndex = GetWaveformIndex(waveformWindowButton);
            MakeWaveformFullyVisible(_selWaveformIndex);

            this.EnableDisableAllAutoRangeButtons();
            bool enable;

            enable = (_selWaveformIndex != 0);
            _form.selectAboveToolStripMenuItem.Enabled = enable;
            _form.moveWaveformUpToolStripMenuItem1.Enabled = enable;

            enable = (_selWaveformIndex != NUM_WAVEFORMS - 1);
            _form.selectBelowWaveformToolStripMenuItem.Enabled = enable;
            _form.moveWaveformDownToolStripMenuItem1.Enabled = enable;
        }

        /// <summary>
        /// Gives every waveform of the same kind as the selected one (off, digital, or
        /// analog-or-variable) the selected waveform's height. Analog and variable count as one
        /// kind, so equalizing an analog trace also resizes variable traces. The window is then
        /// rebuilt while keeping the current top slot.
        /// </summary>
        void EqualizeWaveformHeights()
        {
            WaveformWindowButton active = _displayedWaveforms[_selWaveformIndex];
            int newHeight = active.WaveformHeight;
            for (int i = 0; i < NUM_WAVEFORMS; ++i)
            {
                WaveformWindowButton chkWaveform = _displayedWaveforms[i];
                if (chkWaveform.GetNodeNum() == -1)
                {
                    continue; // not a valid data point (i.e. at end of array)
                }
                bool doIt = ((active.IsOff && chkWaveform.IsOff) ||
                             (active.IsDigital && chkWaveform.IsDigital) ||
                             (active.IsAnalogOrVariable && chkWaveform.IsAnalogOrVariable));
                if (doIt)
                {
                    chkWaveform.SetWaveformHeight(newHeight);
                }
            }
            BuildWindow(GetTopVisibleWaveformIndex(), true);
        }

        #region Cursor movement
        /// <summary>
        /// Finds the visible waveform under the mouse and, when its value at the mouse time can be
        /// read, the pixel Y of the signal at that time. signalY stays -1 when there is no value.
        /// The loop does not stop at the first hit, so if two waveform rectangles contain the point
        /// the later slot wins.
        /// </summary>
        WaveformWindowButton GetWaveformFromMouseLocation(out bool isInScopeRect, out bool isBeforeSimEndTime, out BrateRen.U96 cursorTime, out int signalY)
        {
            signalY = -1;

            // "PointToClient" method transforms the cursor position into client coordinates
            Point pointPos = _tabPage.PointToClient(Cursor.Position);
            // The mouse X is converted to a time before the hit test, so cursorTime is returned
            // even when the mouse is outside every waveform.
            cursorTime = GetTimeFromX((uint)pointPos.X);

            isInScopeRect = false;
            isBeforeSimEndTime = false;
            WaveformWindowButton activeWaveformWindowButton = null;
            isInScopeRect = (_scopeRect.Contains(pointPos)); // is mouse in scopeRect

            BrateRen.U96 currentTime;
            Gasket.GetCurrentTime(out currentTime);

            // The comparison is strict, so a mouse exactly at the current simulation time gets no
            // signal Y.
            isBeforeSimEndTime = currentTime > cursorTime;

            for (int i = 0; i < NUM_WAVEFORMS; ++i)
            {
                // go thru the list
                WaveformWindowButton waveform = _displayedWaveforms[i];
                if (!waveform.Visible)
                {
                    continue;
                }

                // is mouse between top and bottom of channel
                if (waveform.WaveRect.Contains(pointPos))
                {
                    activeWaveformWindowButton = waveform;

                    float val = 0.0f;
                    int chan = -1;
                    BrateRen.U96 calcTime = null;

                    bool haveValue = false;
                    if (waveform.IsAnalog && isBeforeSimEndTime)
                    {
                        if (AnalogDataStorageMgr.GetAnalogNodeByTime(waveform.TargetIndex, cursorTime, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, waveform.GetNodeNum(), waveform.Instance, ref chan, ref val, ref calcTime) == PASSFAIL.PASS)
                        {
                            haveValue = true;
                        }
                    }
                    else if (waveform.IsVariable && isBeforeSimEndTime)
                    {
                        string strValue;
                        if (Gasket.GetVariableStateByTime(waveform.TargetIndex, cursorTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, waveform.GetNodeNum(), ref chan, ref val, ref calcTime, false, out strValue) != PASSFAIL.FAIL)
                        {
                            haveValue = true;
                        }
                    }
                    // check Digital Type
                    else if (waveform.IsDigital && isBeforeSimEndTime)
                    {
                        NodeState ns = new NodeState(waveform.GetNodeNum());
                        if (Gasket.GetDigitalNodeByTime(waveform.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeRoundTime.GNRT_ROUND_EARLIER, false, ref cursorTime, ref ns) != PASSFAIL.FAIL)
                        {
                            bool isHigh = ns.ReadPinState() != 0;
                            // Digital traces snap to the waveform's max-value Y when the pin is
                            // high and to its min-value Y when it is low, instead of going through
                            // the linear mapping below.
                            signalY = (int)(isHigh ? waveform.GetMaxValuesY() : waveform.GetMinValuesY());
                        }
                    }

                    // use the value to calc Y
                    if (haveValue)
                    {
                        bool isVisible;
                        float min, max;
                        waveform.GridLines.GetEffectiveMinMax(out isVisible, out min, out max);
                        try
                        {
                            // Maps the value linearly between the grid's effective max (top) and
                            // min (bottom). Example: min 0, max 10, val 7.5 gives ratio 0.25; with
                            // top 100 and height 40, signalY = 100 + 0.25 * 40 = 110.
                            float ratio = (max - val) / (max - min);
                            signalY = (int)(waveform.GetTop() + (ratio * waveform.WaveformHeight));
                        }
                        catch
                        {
                            Gasket.Bug("Min/Max divide by zero bug");
                        }
                    }
                }
            }
            return activeWaveformWindowButton;

        }//GetWaveformFromMouseLocation()

        /// <summary>
        /// Reports through isAbove whether chkValue lies above most of the waveform's values in the
        /// visible time window. Analog waveforms are handed to AnalogDataStorageMgr in full.
        /// Variable waveforms are walked state by state here, and PASS is returned only when at
        /// least one in-range state was seen.
        /// </summary>
        public PASSFAIL IsValueAboveVisibleMedian(WaveformWindowButton waveform, float chkValue, ref bool isAbove)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            int aboveCount = 0;
            int belowCount = 0;

            // we'll use this to hold the time of the variable's state
            BrateRen.U96 calcTime = new BrateRen.U96();
            int chan = -1;
            float val = -1.0f;

            // we'll use these for average
            float sum = 0.0f;
            int count = 0;

            bool isVisible;
            float min, max;
            waveform.GridLines.GetEffectiveMinMax(out isVisible, out min, out max);

            // The window runs from the left edge of the view to the left edge plus the visible
            // time width, the same span the scope draws.
            BrateRen.U96 leftTime = _lftSideTime;
            BrateRen.U96 rightTime = _lftSideTime + _timeWidth;

            int targetNum = waveform.GetNodeNum();

            if (waveform.IsAnalog)
            {
                retVal = AnalogDataStorageMgr.IsValueAboveVisibleMedian(waveform.TargetIndex, (ANALOG_NODE_NUM)targetNum, waveform.Instance, chkValue, min, max, leftTime, rightTime, out isAbove);
                return retVal;
            }

            if (waveform.IsVariable)
            {
                bool getStartTimeVar = false;
                string strValue;
                // The walk starts from the state at or before the left edge; when there is none it
                // falls back to the first state after it, so a variable whose data begins inside
                // the window still gets a start point.
                if (Gasket.GetVariableStateByTime(waveform.TargetIndex, leftTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, targetNum, ref chan, ref val, ref calcTime, false, out strValue) == PASSFAIL.PASS)
                {
                    getStartTimeVar = true;
                }
                else
                {
                    if (Gasket.GetVariableStateByTime(waveform.TargetIndex, leftTime, GasketNodeRoundTime.GNRT_ROUND_LATER, targetNum, ref chan, ref val, ref calcTime, false, out strValue) == PASSFAIL.PASS)
                    {
                        getStartTimeVar = true;
                    }
                }

                if (getStartTimeVar)
                {
                    while (Gasket.GetVariableState(waveform.TargetIndex, GasketNodeNextIndex.GNNI_NEXT, targetNum, ref chan, ref val, ref calcTime) == PASSFAIL.PASS)
                    {
                        // only count the value if it's within the vertical max/min values
                        if (val == AshUtil.MinMaxFloat(min, val, max))
                        {
                            if (val > chkValue)
                            {
                                ++aboveCount;
                            }
                            else
                            {
                                if (val < chkValue)
                                {
                                    ++belowCount;
                                }
                            }
                            sum += val;
                            ++count;
                        }
                        // States are followed with GNNI_NEXT until one at or past the right edge has
                        // been processed, so the last counted state may lie just beyond the
                        // window.
                        if (calcTime >= rightTime)
                        {
                            break;
                        }
                    }
                }
            }
            // A clear majority decides. Example: values 2, 8, 9 with chkValue 5 give above 2 and
            // below 1, so isAbove is true. On a tie the average decides: values 2, 5, 8 give above
            // 1 and below 1, the average is 5, and 5 > 5 is false.
            if (aboveCount != belowCount)
            {
                if (aboveCount > 0 || belowCount > 0)
                {
                    retVal = PASSFAIL.PASS;
                    isAbove = aboveCount > belowCount;
                }
            }
            else
            {
                // use avg
                if (count > 0)
                {
                    float avg = sum / count;
                    isAbove = avg > chkValue;
                    retVal = PASSFAIL.PASS;
                }
            }
            return retVal;
        }
        #endregion

        /// <summary>
        /// Scrolls so that the given waveform is fully visible and then selects it. For each
        /// candidate first slot i, the inner loop adds heights from i onward and checks whether the
        /// target slot is reached before the scope height is exceeded. A target above the current
        /// top keeps the last fitting i, which is the target itself, so it lands at the top. A
        /// target below stops at the first fitting i, so it lands as low as possible.
        /// </summary>
        public void SelectAndMakeVisible(WaveformWindowButton waveformWindowButton)
        {
            int saveFirstIndex = GetTopVisibleWaveformIndex();
            int index = GetWaveformIndex(waveformWindowButton);
            bool isIndexNearTop;
            if (IsWaveformIndexVisible(index) == false)
            {
                isIndexNearTop = saveFirstIndex > index;
                int firstVisible = -1;

                for (int i = 0; i < NUM_WAVEFORMS; i++)
                {
                    // go thru the list
                    bool isFull = false;
                    int totalHeight = 0;
                    for (int j = i; j < NUM_WAVEFORMS; ++j)
                    {
                        // total the true heights
                        totalHeight += _displayedWaveforms[j].WaveformHeight;
                        if (totalHeight > _scopeRect.Height)
                        {
                            break;
                        }
                        if (j == index)
                        {
                            isFull = true;
                            break;
                        }
                    }
                    // Example for a target below: with heights 40 and a scope 130 high, target
                    // slot 9 first fits from i = 7 (40 + 40 + 40 = 120), so slot 7 becomes the
                    // top.
                    if (isFull && isIndexNearTop)
                    {
                        firstVisible = i;
                    }
                    else
                    {
                        if (isFull && isIndexNearTop == false)
                        {
                            firstVisible = i;
                            break;
                        }
                    }
                }

                // firstVisible stays -1 only when no run of slots ending at the target fits, for
                // example when the target alone is taller than the scope.
                if (firstVisible >= 0)
                {
                    SetFirstChan(firstVisible);
                }
                else
                {
                    Gasket.Bug("Bug in scrolling a waveform into view");
                }
            }
            _selWaveformIndex = index;
            BuildWindow(-1, false);
        }

        public bool IsSelected(WaveformWindowButton waveform)
        {
            bool retVal = false;
            if (waveform != null)
            {
                retVal = GetWaveformIndex(waveform) == _selWaveformIndex;
            }
            return retVal;
        }

        /// <summary>
        /// Steps the vertical scroll bar by one slot, clamped to its Minimum..Maximum range.
        /// Because Minimum equals the number of visible waveforms, Value never drops below it and
        /// the top index computed by GetTopVisibleWaveformIndex is never negative.
        /// </summary>
        public void ScrollVerticalByOne(bool isUp)
        {
            int value = isUp ? _scrollVert.Value - 1 : _scrollVert.Value + 1;
            _scrollVert.Value = AshUtil.MinMaxInt(_scrollVert.Minimum, value, _scrollVert.Maximum);
        }


        #region Reordering

        /// <summary>
        /// Called while a waveform button is being moved; it swaps the button with its neighbour
        /// once the button's top edge is more than 4 pixels above its slot, or its bottom edge is
        /// past the slot bottom plus 4 (limited by the scope's bottom edge). It returns whether a
        /// move or scroll took place. It does nothing while _tempEndDrag is set.
        /// </summary>
        public bool ReOrder(WaveformWindowButton movingWaveform)
        {
            bool isMoving = false; // is being moved?

            if (_tempEndDrag)
            {
                return isMoving; // oil and water don't mix, dragging up and down by mouse and key here at same time
            }

            int waveformIdx = GetWaveformIndex(movingWaveform); // where are you?

            // The lower limit is whichever is smaller: just inside the scope's bottom edge plus
            // the 4-pixel allowance, or the slot's own bottom plus 4. A button on the bottom row
            // can therefore trigger a move without leaving the scope area.
            int totalBtm = Math.Min((_scopeRect.Bottom + 4) - 1, movingWaveform.GetBtm() + 4);

            bool mustMoveUp = movingWaveform.Top < movingWaveform.GetTop() - 4; // beyond a little fudge to allow for borders/rounding (or something)
            bool mustMoveDn = movingWaveform.Bottom > totalBtm; // beyond a little fudge to allow for borders/rounding (or something)

            if (mustMoveDn && mustMoveUp)
            {
                Gasket.Bug("scope button is both above and below scope area?");
            }
            else
            {
                if (mustMoveUp)
                {
                    if (waveformIdx > 0) // can't move up past first (0)
                    {
                        // When the button is the top visible slot, the view scrolls up first so
                        // that the slot it moves into is on screen.
                        if (waveformIdx == GetTopVisibleWaveformIndex())
                        {
                            ScrollVerticalByOne(true);
                        }
                        ReverseScopeWaveforms(waveformIdx, waveformIdx - 1);
                        isMoving = true;
                    }

                }
                else if (mustMoveDn)
                {
                    if (waveformIdx != NUM_WAVEFORMS - 1) // can't move down past last
                    {
                        // When the button is the last visible slot, only the view scrolls on this
                        // call; the swap waits for a later call in which the button again lies
                        // past its slot bottom.
                        if (waveformIdx == GetLastVisibleWaveformIndex())
                        {
                            ScrollVerticalByOne(false);
                        }
                        else
                        {
                            ReverseScopeWaveforms(waveformIdx, waveformIdx + 1);
                        }
                        isMoving = true;
                    }
                }
            }
            return isMoving;
        }

        /// <summary>
        /// Exchanges two slots in _displayedWaveforms and makes slot B the selection, so the moved
        /// button stays selected in its new slot, then rebuilds the window keeping the same top
        /// slot.
        /// </summary>
        void ReverseScopeWaveforms(int waveformAIndex, int waveformBIndex)
        {
            WaveformWindowButton tmp = _displayedWaveforms[waveformAIndex];
            _displayedWaveforms[waveformAIndex] = _displayedWaveforms[waveformBIndex];
            _displayedWaveforms[waveformBIndex] = tmp;
            // After the swap the button in slot B is the one that was in slot A, so selecting it
            // also scrolls it into view and updates the move/select menu items for its new
            // position.
            SelectActiveChannel(_displayedWaveforms[waveformBIndex]); // so _selWaveformIndex now points to waveformBIndex
            _selWaveformIndex = waveformBIndex;

            BuildWindow(GetTopVisibleWaveformIndex(), true);

            if (waveformAIndex > BTN_HEIGHT || waveformBIndex > BTN_HEIGHT)
            {
                _bkpnt++;
            }
        }

        /// <summary>
        /// Finishes a reorder by making the moved button's slot the selection and rebuilding. When
        /// the button was clicked rather than dragged, it opens the signal options dialog for that
        /// waveform; on OK every tab page is refreshed and the waveform context is reset.
        /// </summary>
        public void PostReOrder(WaveformWindowButton movingWaveform, bool isDragged)
        {
            _selWaveformIndex = GetWaveformIndex(movingWaveform);
            BuildWindow(GetTopVisibleWaveformIndex(), true);

            if (!isDragged)
            {
                ProjectFile.LoadAllVectorFilesIfNeeded();
                // Clearing the clip rectangle lets the mouse reach the modal dialog when it has
                // been confined during a drag.
                Cursor.Clip = System.Drawing.Rectangle.Empty;
                WaveformSignalOptionsDlg waveformSignalOptionsDlg = new WaveformSignalOptionsDlg(_form, this, movingWaveform);
                if (waveformSignalOptionsDlg.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
                {
                    foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList)
                    {
                        tabPageInfo.Refresh(RefreshType.Other);
                    }
                    WaveformContextReset();
                }
                _tabPage.Focus();
                _tabPage.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Indirect way to move the scrollbar
        /// Sets _lftSideTime to where the time will fall within the waveform scopeRect
        /// Will align with the middle of the entire scopeRect if "Middle" is used
        /// Will align a tenth of a width in from the nearer edge of the scopeRect if "WithinOne" is used
        /// Only moves it enough to make it visible. In other words, only does anything if time is not already visible.
        /// </summary>
        void PutTimeIntoView(BrateRen.U96 time, Align align)
        {
            // offTime is a tenth of the view width for WithinOne and half of it otherwise. Example
            // with _timeWidth 1000 and WithinOne: offTime 100; time 250 with left edge 400 gives a
            // new left edge of 150; time 1500 with left edge 0 gives 1500 - 1000 + 100 = 600,
            // which puts the time 100 in from the right edge.
            BrateRen.U96 offTime = new BrateRen.U96(_timeWidth);

            offTime = align == Align.WithinOne ? offTime / 10 : offTime / 2;

            if (time < _lftSideTime)
            {
                // When the time is closer to zero than offTime, the left edge is reset to zero,
                // because U96 subtraction cannot go below zero.
                if (offTime < time)
                {
                    _lftSideTime = time - offTime;
                }
                else
                {
                    _lftSideTime.ResetU96();
                }
            }
            else
            {
                if (_lftSideTime + _timeWidth < time)
                {
                    _lftSideTime = time - _timeWidth + offTime;
                }
            }

            _tabPage.Invalidate();
        }

        #region Private functions
        bool IsSelChannelVisible()
        {
            return IsWaveformIndexVisible(_selWaveformIndex);
        }

        /// <summary>
        /// Checks whether the slot lies within the visible range from the top slot through top +
        /// count - 1, using the fact that MinMaxInt returns the index unchanged only when it lies
        /// inside that range. This counts slots only and does not check that the last one fits
        /// completely.
        /// </summary>
        bool IsWaveformIndexVisible(int waveformIndex)
        {
            int topVisibleIndex = GetTopVisibleWaveformIndex();
            return (waveformIndex == AshUtil.MinMaxInt(topVisibleIndex, waveformIndex, topVisibleIndex + GetNumVisibleWaveforms() - 1));
        }

        /// <summary>
        /// Any exception while reading the slot, such as an index outside the array, yields false
        /// instead of propagating.
        /// </summary>
        bool IsWaveformIndexOff(int waveformIndex)
        {
            bool waveformIsOff = false;
            try
            {
                waveformIsOff = _displayedWaveforms[waveformIndex].IsOff;
            }
            catch
            {
            }
            return waveformIsOff;
        }

        /// <summary>
        /// Adds waveform heights from the given first slot downward and returns true only if the
        /// checked slot is reached before the total exceeds the scope height. A checked slot above
        /// the first slot is never reached and returns false.
        /// </summary>
        bool IsWaveformFullyVisible(int firstWaveformIndex, int chkWaveormIndex)
        {
            bool retVal = false;
            int totalHeight = 0;
            for (int i = firstWaveformIndex; i < NUM_WAVEFORMS; i++)
            {
                // go thru the list
                WaveformWindowButton waveform = _displayedWaveforms[i];
                totalHeight += waveform.WaveformHeight;
                if (totalHeight > _scopeRect.Height)
                {
                    break;
                }
                if (i == chkWaveormIndex)
                {
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The scroll bar encodes the view so that Value minus Minimum is the top slot. Example:
        /// Minimum 5 and Value 7 give a top slot of 2 and a last visible slot of 6.
        /// </summary>
        int GetTopVisibleWaveformIndex()
        {
            return _scrollVert.Value - GetNumVisibleWaveforms();
        }

        int GetLastVisibleWaveformIndex()
        {
            // The result is clamped to the array, so near the end of the list the last visible
            // slot is NUM_WAVEFORMS - 1 even when fewer slots remain than the visible count.
            return AshUtil.MinMaxInt(0, GetTopVisibleWaveformIndex() + GetNumVisibleWaveforms() - 1, (NUM_WAVEFORMS - 1));
        }

        /// <summary>
        /// The scroll bar's Minimum is used to store the number of visible waveforms, which every
        /// scroll calculation in this class depends on.
        /// </summary>
        int GetNumVisibleWaveforms()
        {
            return _scrollVert.Minimum;
        }

        /// <summary>
        /// Inverse of GetTopVisibleWaveformIndex: slot 3 with 5 visible sets Value to 8. The slot
        /// is clamped to the array first, but the resulting Value is not checked against the scroll
        /// bar's Maximum here.
        /// </summary>
        void SetFirstChan(int newFirstChan)
        {
            newFirstChan = AshUtil.MinMaxInt(0, newFirstChan, NUM_WAVEFORMS - 1);
            int scrollerDiff = GetNumVisibleWaveforms();
            _scrollVert.Value = newFirstChan + scrollerDiff;
        }
        #endregion  // Private functions

        #region Waveform Context
        /// <summary>
        /// Snapshots the waveform setup so that RestoreOriginalWaveformStates can put it back
        /// later. Every displayed button is copied into a new button through CopyDataTo, so the
        /// list is independent of later edits to the displayed buttons.
        /// </summary>
        public void GetOriginalWaveformStates(out List<WaveformWindowButton> originalWaveforms, out List<WaveformWindowButton> originalUnusedWaveforms)
        {
            originalWaveforms = new List<WaveformWindowButton>();
            foreach (WaveformWindowButton waveformWindowButton in _displayedWaveforms)
            {
                WaveformWindowButton deepCopy = new WaveformWindowButton();
                waveformWindowButton.CopyDataTo(deepCopy);
                originalWaveforms.Add(deepCopy);
            }

            originalUnusedWaveforms = new List<WaveformWindowButton>();
            foreach (WaveformWindowButton waveformWindowButton in _hiddenWaveforms)
            {
                WaveformWindowButton deepCopy = new WaveformWindowButton();
                waveformWindowButton.CopyDataTo(deepCopy);
                originalUnusedWaveforms.Add(waveformWindowButton);
            }
        }

        /// <summary>
        /// Copies the snapshot back into the existing displayed buttons by position, so the list
        /// must not be longer than _displayedWaveforms. The hidden list is replaced by the
        /// snapshot's entries.
        /// </summary>
        public void RestoreOriginalWaveformStates(List<WaveformWindowButton> originalWaveforms, List<WaveformWindowButton> originalUnusedWaveforms)
        {
            int i = 0;
            foreach (WaveformWindowButton waveformWindowButton in originalWaveforms)
            {
                WaveformWindowButton targetWaveform = _displayedWaveforms[i++];
                waveformWindowButton.CopyDataTo(targetWaveform);
            }

            _hiddenWaveforms.Clear();
            foreach (WaveformWindowButton waveformWindowButton in originalUnusedWaveforms)
            {
                _hiddenWaveforms.Add(waveformWindowButton);
            }
        }
        #endregion // Waveform Context

        #region Draw Element Values (Left Max, Right Max, Left Cursor, Right Cursor, Cursor Delta)
        /// <summary>
        /// Draws every label for one waveform: min and max scale values at the bottom and top left,
        /// then the cursor value labels. Labels are placed in a fixed order and each later one
        /// avoids the rectangles of those already placed: left and right first, then delta, current
        /// time and context. Each label's own keep-out rectangle, which covers the trace's value
        /// range under the label, is also avoided, so labels do not cover the signal.
        /// </summary>
        private void DrawLabels(Graphics g, Font font, Brush textBrush, Brush textFillBrush, WaveformWindowButton waveform, float min, float max)
        {
            BrateRen.U96 currentTime;
            Gasket.GetCurrentTime(out currentTime);

            //Draw MIN/MAX labels for the waveform
            int labelHeight = font.Height;

            if (waveform.IsMinMaxSupported)
            {
                int labelX = waveform.WaveRect.Left;
                // The min label sits one pixel above the waveform's bottom edge and the max label
                // one pixel below its top edge.
                int labelY = waveform.WaveRect.Bottom - labelHeight - 1;
                int labelYTop = waveform.WaveRect.Top + 1;
                bool supressUnits = true;
                bool scaleAsTime = false;

                string minLabelStr = waveform.GetLabelStr(min, scaleAsTime, supressUnits);
                waveform.UpdateOneLabel(g, font, textBrush, textFillBrush, minLabelStr, labelX, labelY);

                string maxLabelStr = waveform.GetLabelStr(max, scaleAsTime, supressUnits);
                waveform.UpdateOneLabel(g, font, textBrush, textFillBrush, maxLabelStr, labelX, labelYTop);
            }

            float lftCursorVal = 0.0f;
            float rhtCursorVal = 0.0f;
            float curTimeCursorVal = 0.0f;
            float contextCursorVal = 0.0f;
            Rectangle lftCursorKeepOutRect = Rectangle.Empty;
            Rectangle deltaCursorKeepOutRect = Rectangle.Empty;
            Rectangle rhtCursorKeepOutRect = Rectangle.Empty;
            Rectangle curTimeCursorKeepOutRect = Rectangle.Empty;

            Brush lftCursorTextBrush = _labelLftCursorTextBrush;
            Brush deltaCursorTextBrush = _labelDeltaCursorTextBrush;
            Brush rhtCursorTextBrush = _labelRhtCursorTextBrush;
            Brush curTimeCursorTextBrush = _labelCurTimeCursorTextBrush;
            Brush contextCursorTextBrush = _labelContextCursorTextBrush;

            Brush lftCursorFillBrush = _labelLftCursorFillBrush;
            Brush deltaCursorFillBrush = _labelDeltaCursorFillBrush;
            Brush rhtCursorFillBrush = _labelRhtCursorFillBrush;
            Brush curTimeCursorFillBrush = _labelCurTimeCursorFillBrush;
            Brush contextCursorFillBrush = _labelContextCursorFillBrush;

            bool isValidLftCursor = GetLabelInfo(g, font, waveform, currentTime, MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME, out string lftLabelStr, out Rectangle lftKeepOutRect, ref lftCursorVal, ref lftCursorTextBrush, ref lftCursorFillBrush) == PASSFAIL.PASS;
            bool isValidRhtCursor = GetLabelInfo(g, font, waveform, currentTime, MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME,      out string rhtLabelStr, out Rectangle rhtKeepOutRect, ref rhtCursorVal, ref rhtCursorTextBrush, ref rhtCursorFillBrush) == PASSFAIL.PASS;

            // The left label's rectangle is placed above or below its trace range, whichever is
            // closer to the cursor value's Y.
            if (isValidLftCursor)
            {
                waveform.GetYFromVal(min, max, lftCursorVal, out int lftY);
                lftCursorKeepOutRect = GetLabelRect(waveform, lftY, lftKeepOutRect);
            }

            // Right and delta labels are drawn only when both cursors have values. The left and
            // right rectangles are pushed apart horizontally before the delta label looks for
            // space between them.
            if (isValidLftCursor && isValidRhtCursor)
            {
                waveform.GetYFromVal(min, max, rhtCursorVal, out int rhtY);
                rhtCursorKeepOutRect = GetLabelRect(waveform, rhtY, rhtKeepOutRect);

                SeparateHorizontally(waveform, ref lftCursorKeepOutRect, ref rhtCursorKeepOutRect);

                // The delta value is passed into GetLabelInfo through val, because the delta case
                // does not look up a value itself.
                float cursorDelta = rhtCursorVal - lftCursorVal;
                bool isValidDelta = GetLabelInfo(g, font, waveform, currentTime, MOUSE_PROXIMITY.TEXT_DELTA_TIME, out string deltaLabelStr, out Rectangle deltaKeepOutRect, ref cursorDelta, ref deltaCursorTextBrush, ref deltaCursorFillBrush) == PASSFAIL.PASS;
                if (isValidDelta)
                {
                    // The delta label aims at the Y of the average of the two cursor values, so it
                    // sits between the left and right labels.
                    float avgCursorVal = (rhtCursorVal + lftCursorVal) / 2f;
                    waveform.GetYFromVal(min, max, avgCursorVal, out int avgY);
                    deltaCursorKeepOutRect = new Rectangle(deltaKeepOutRect.Left, avgY - labelHeight/2, deltaKeepOutRect.Width, labelHeight);

                    List<Rectangle> keepOutRects = new List<Rectangle>() { deltaKeepOutRect, lftCursorKeepOutRect, rhtCursorKeepOutRect };
                    VerticalFindOpenRect(waveform, avgY, keepOutRects, ref deltaCursorKeepOutRect);

                    waveform.UpdateOneLabel(g, font, _labelDeltaCursorTextBrush, _labelDeltaCursorFillBrush, deltaLabelStr, deltaCursorKeepOutRect.X, deltaCursorKeepOutRect.Y);
                }

                // The right label is drawn only after the delta label has been placed, although
                // the delta placement has already taken its rectangle into account.
                waveform.UpdateOneLabel(g, font, rhtCursorTextBrush, rhtCursorFillBrush, rhtLabelStr, rhtCursorKeepOutRect.X, rhtCursorKeepOutRect.Y);
            }

            if (isValidLftCursor)
            {
                waveform.UpdateOneLabel(g, font, lftCursorTextBrush, lftCursorFillBrush, lftLabelStr, lftCursorKeepOutRect.Left, lftCursorKeepOutRect.Top);
            }

            // Cursor Current Time Label (blue) 
            bool isValidCurTimeCursor = GetLabelInfo(g, font, waveform, currentTime, MOUSE_PROXIMITY.TEXT_CURRENT_TIME, out string curTimeLabelStr, out Rectangle curTimeKeepOutRect, ref curTimeCursorVal, ref curTimeCursorTextBrush, ref curTimeCursorFillBrush) == PASSFAIL.PASS;
            if (isValidCurTimeCursor)
            {
                waveform.GetYFromVal(min, max, curTimeCursorVal, out int curTimeY);
                // The current-time label aims at the Y of its value and avoids its own keep-out
                // rectangle plus the left, right and delta label rectangles. Cursors that were not
                // drawn leave Rectangle.Empty entries in the list.
                List<Rectangle> keepOutRects = new List<Rectangle>() { curTimeKeepOutRect, lftCursorKeepOutRect, rhtCursorKeepOutRect, deltaCursorKeepOutRect };
                curTimeCursorKeepOutRect = new Rectangle(curTimeKeepOutRect.Left, curTimeY - labelHeight / 2, curTimeKeepOutRect.Width, labelHeight);
                VerticalFindOpenRect(waveform, curTimeY, keepOutRects, ref curTimeCursorKeepOutRect);

                waveform.UpdateOneLabel(g, font, curTimeCursorTextBrush, curTimeCursorFillBrush, curTimeLabelStr, curTimeCursorKeepOutRect.X, curTimeCursorKeepOutRect.Y);
            }

            // Cursor Context Label (orange)
            if (GetLabelInfo(g, font, waveform, currentTime, MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT, out string contextLabelStr, out Rectangle contextKeepOutRect, ref contextCursorVal, ref contextCursorTextBrush, ref contextCursorFillBrush) == PASSFAIL.PASS)
            {
                waveform.GetYFromVal(min, max, contextCursorVal, out int contextY);
                List<Rectangle> keepOutRects = new List<Rectangle>() { contextKeepOutRect, lftCursorKeepOutRect, rhtCursorKeepOutRect, deltaCursorKeepOutRect, curTimeCursorKeepOutRect };
                // The context label starts from the above-or-below choice of GetLabelRect and is
                // moved only if that spot collides with an earlier label.
                Rectangle idealContextRect = GetLabelRect(waveform, contextY, contextKeepOutRect);
                VerticalFindOpenRect(waveform, contextY, keepOutRects, ref idealContextRect);
                waveform.UpdateOneLabel(g, font, contextCursorTextBrush, contextCursorFillBrush, contextLabelStr, idealContextRect.X, idealContextRect.Y);
            }
        }

        /// <summary>
        /// When the two cursor label rectangles overlap, splits the overlap evenly between them,
        /// then shifts both together so they stay inside the waveform's rectangle. Example: left
        /// Right 110 and right Left 100 give offset (1 + 110 - 100) / 2 = 5, so the left moves to
        /// Right 105 and the right to Left 105, and they no longer intersect because Right is
        /// exclusive. Vertical positions are not changed.
        /// </summary>
        private void SeparateHorizontally(WaveformWindowButton waveform, ref Rectangle lftRect, ref Rectangle rhtRect)
        {
            if (lftRect.IntersectsWith(rhtRect))
            {
                int offset = (1 + lftRect.Right - rhtRect.Left) / 2;

                lftRect.Offset(0 - offset, 0);
                rhtRect.Offset(offset, 0);

                offset = waveform.WaveRect.Left - lftRect.Left;
                if (offset > 0)
                {
                    lftRect.Offset(offset, 0);
                    rhtRect.Offset(offset, 0);
                }

                // The right-edge correction runs after the left-edge one, so when both labels are
                // too wide for the waveform the right edge wins and the left label may start
                // before WaveRect.Left.
                offset = rhtRect.Right - waveform.WaveRect.Right;
                if (offset > 0)
                {
                    lftRect.Offset(0 - offset, 0);
                    rhtRect.Offset(0 - offset, 0);
                }
            }
        }

        /// <summary>
        /// Moves rect vertically to a free spot nearest idealY. If rect already avoids every
        /// keep-out rectangle and lies inside the waveform, it is left unchanged. Otherwise the
        /// candidates are the spots directly above and directly below each keep-out rectangle; the
        /// free one whose nearer edge is closest to idealY wins. The X and size of rect never
        /// change.
        /// </summary>
        private void VerticalFindOpenRect(WaveformWindowButton waveform, int idealY, List<Rectangle> keepOutRectList, ref Rectangle rect)
        {
            if (IsAnyOverlap(waveform, rect, keepOutRectList) == false)
            {
                // Ideal rectangle doesn't overlap
                return;
            }

            int x       = rect.Left;
            int width   = rect.Width;
            int height  = rect.Height;
            // The starting distance of 10000 pixels is larger than any waveform height, so any
            // free candidate beats it.
            int shortestDistance = 10000;

            // Just have to get it in touching range (first guess)
            int middleY = ( waveform.GetTop() + waveform.GetBtm() - height ) / 2;
            rect = new Rectangle(x, middleY, width, height);

            // Ideal rectangle overlaps, so find shortest alternative
            foreach (Rectangle keepOutRect in keepOutRectList)
            {
                // Above keepOutRect
                Rectangle aboveRect = new Rectangle(x, keepOutRect.Top - height, width, height);
                int dist = Math.Abs(idealY - aboveRect.Bottom);
                if ((dist < shortestDistance) && (IsAnyOverlap(waveform, aboveRect, keepOutRectList) == false))
                {
                    rect = aboveRect;
                    shortestDistance = dist;
                }

                // Below keepOutRect
                Rectangle belowRect = new Rectangle(x, keepOutRect.Bottom + 1, width, height);
                dist = Math.Abs(idealY - belowRect.Top);
                if ((dist < shortestDistance) && (IsAnyOverlap(waveform, belowRect, keepOutRectList) == false))
                {
                    rect = belowRect;
                    shortestDistance = dist;
                }
            }
        }

        /// <summary>
        /// Returns true when rect overlaps any keep-out rectangle or is not strictly inside the
        /// waveform's top and bottom. A rect touching the waveform's edge therefore counts as
        /// overlapping, which keeps labels off the borders.
        /// </summary>
        private bool IsAnyOverlap(WaveformWindowButton waveform, Rectangle rect, List<Rectangle> keepOutRectList)
        {
            bool retVal = true; // default is fail, probably offscreen
            if ((rect.Top > waveform.GetTop()) && (rect.Bottom < waveform.GetBtm()))
            {
                // Within waveform's rectangle
                retVal = false;  // false is success, no overlap

                foreach (Rectangle keepOut in keepOutRectList)
                {
                    if (rect.IntersectsWith(keepOut))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        #endregion //Draw Element Values (Left Max, Right Max, Left Cursor, Right Cursor, Cursor Delta)

        #region Get all Values

        /// <summary>
        /// Works out the label text, the value and a keep-out rectangle for one cursor kind, and
        /// returns PASS only when the cursor time is at or before the current time and a value and
        /// trace range could be found. Left, right, current-time and context cursors read their own
        /// value; the delta case takes val as given and uses the midpoint of the two cursor times.
        /// The two brush parameters are replaced only for enumerated variable values, which get a
        /// per-value text colour.
        /// </summary>
        private PASSFAIL GetLabelInfo(Graphics g, Font font, WaveformWindowButton waveform, BrateRen.U96 currentTime, MOUSE_PROXIMITY proximity, out string labelStr, out Rectangle keepOutRect, ref float val, ref Brush enumFillBrush, ref Brush enumTextBrush)
        {
            labelStr = "";
            keepOutRect = Rectangle.Empty;
            BrateRen.U96 time;
            bool isValidTime;
            bool isCursor = false;
            bool isCurrentTime = false;
            if (proximity == MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME)
            {
                isCursor = true;
                time = _lftCursorTime;
                isValidTime = GetValueByTime(waveform, time, out val) == PASSFAIL.PASS;
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME)
            {
                isCursor = true;
                time = _rhtCursorTime;
                isValidTime = GetValueByTime(waveform, time, out val) == PASSFAIL.PASS;
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_DELTA_TIME)
            {
                time = (_lftCursorTime + _rhtCursorTime) / 2U;
                isValidTime = true;
            }
            else if (proximity == MOUSE_PROXIMITY.TEXT_CURRENT_TIME)
            {
                isCurrentTime = true;
                isCursor = true;
                time = currentTime;
                isValidTime = GetValueByTime(waveform, time, out val) == PASSFAIL.PASS;
            }
            else if (proximity == MOUSE_PROXIMITY.VERTICAL_CURSOR_CONTEXT)
            {
                isCursor = true;
                // The context time comes from TabPageMgr; when none is set, no value lookup is
                // tried and the label is skipped.
                isValidTime = TabPageMgr.GetContextTime(out time) == PASSFAIL.PASS;
                if (isValidTime)
                {
                    isValidTime = GetValueByTime(waveform, time, out val) == PASSFAIL.PASS;
                }
            }
            else
            {
                time = new BrateRen.U96();
                Gasket.Bug("Unsupported MOUSE_PROXIMITY, GetLabelInfo()");
                isValidTime = false;
            }

            PASSFAIL retVal = PASSFAIL.FAIL;

            if ((time <= currentTime) && isValidTime)
            {
                int xPos;
                // A cursor time outside the visible window is pinned to the nearer edge of the
                // waveform, so its label stays on screen at that edge.
                if (time <= _lftSideTime)
                {
                    xPos = waveform.WaveRect.Left;
                }
                else if (time >= _lftSideTime + _timeWidth)
                {
                    xPos = waveform.WaveRect.Right;
                }
                else
                {
                    xPos = (int)GetXFromTime(time);
                }

                // the value changes as we scroll
                // the value changes as we zoom
                // the min/max changes too

                if (SignalsNames.IsVariableWaveform(waveform.GetWaveformType()) && isCursor)
                {
                    int chan = -1;
                    float frameVal = 0.0f;
                    BrateRen.U96 calcTime = null;
                    if ((Gasket.GetVariableStateByTime(waveform.TargetIndex, time, GasketNodeRoundTime.GNRT_ROUND_EARLIER, waveform.GetNodeNum(), ref chan, ref frameVal, ref calcTime, true, out string strValue) == PASSFAIL.PASS) && AshUtil.IsValidStr(strValue))
                    {
                        // When the variable lookup returns this marker string, frameVal is treated
                        // as a channel number: -1 shows INACTIVE and other values are turned into
                        // a channel name. The colour brushes change only when that name is not
                        // empty.
                        if (strValue == "__C#_EVAL_CHAN_ENUM__")
                        {
                            if ((int)frameVal == -1)
                            {
                                labelStr = "INACTIVE";
                            }
                            else
                            {
                                labelStr = ETpuChannelNames.GetOneETpuChanName(waveform.TargetIndex, (int)frameVal, ETpuChannelNames.Flavor.Thin);
                            }
                            if (labelStr != "")
                            {
                                enumTextBrush = GetVariableEnumBrush((int)frameVal);
                                enumFillBrush = _labelEnumFillBrush;
                            }
                        }
                        else
                        {
                            labelStr = strValue;
                            enumTextBrush = GetVariableEnumBrush((int)frameVal);
                            enumFillBrush = _labelEnumFillBrush;
                        }
                    }
                }


                // Without an enumerated string, the numeric value is formatted the same way as the
                // min and max labels, with units suppressed.
                if (AshUtil.IsValidStr(labelStr) == false)
                {
                    labelStr = waveform.GetLabelStr(val, false, true);
                }
                SizeF size = g.MeasureString(labelStr, font);

                // Cursor labels are centred on their X, while the current-time label starts at its
                // X so that it extends to the right of the current-time line. Either way the left
                // edge is clamped so the whole label width fits inside WaveRect.
                int left = isCurrentTime ? xPos : (int)(xPos - (size.Width / 2f));
                left = AshUtil.MinMaxInt(waveform.WaveRect.Left, left, (int)(waveform.WaveRect.Right - size.Width));

                int right = (int)(left + size.Width);

                // The times under the label's left and right edges bound the stretch of trace
                // whose value range the label must avoid.
                BrateRen.U96 leftSideTime = GetTimeFromX((uint)left);
                BrateRen.U96 rightSideTime = GetTimeFromX((uint)right);

                // When the current-time label fits to the right of the current-time line there is
                // no drawn trace under it, so the keep-out becomes a one-pixel-high line near the
                // value at the current time instead of a trace range.
                bool isMarkerOut = isCurrentTime && (xPos + size.Width < waveform.WaveRect.Right);

                waveform.GridLines.GetEffectiveMinMax(out bool isVisible, out float min, out float max);

                if (isMarkerOut)
                {
                    // Put keepOutRect near sim time
                    float simTimeVal;
                    if (GetValueByTime(waveform, currentTime, out simTimeVal) == PASSFAIL.PASS)
                    {
                        waveform.GetYFromVal(min, max, simTimeVal, out int simTimeY);
                        // The Y is moved down by half the label height and clamped so that a label
                        // of full height still fits above the waveform's bottom edge.
                        simTimeY = AshUtil.MinMaxInt(waveform.WaveRect.Top, (int)(simTimeY + size.Height / 2f), (int)(waveform.WaveRect.Bottom - size.Height));
                        keepOutRect = new Rectangle(left, simTimeY, (int)size.Width, 1);
                        retVal = PASSFAIL.PASS;
                    }
                }
                else
                {
                    // keepOutRect is range of y-Values
                    if (GetMinMax(waveform.TargetIndex, waveform.GetNodeNum(), waveform.Instance, waveform.GetWaveformType(), leftSideTime, rightSideTime, out float minTime, out float maxTime, out int hiChan, out DISCRETE_NODE_DATA_TYPES dnDataType) == PASSFAIL.PASS)
                    {
                        // Larger values map to smaller Y, so the max value gives the top of the
                        // keep-out and the min value gives its bottom. The height is at least 1 so
                        // a flat trace still yields a rectangle that can be intersected.
                        waveform.GetYFromVal(min, max, maxTime, out int waveYTop);
                        waveform.GetYFromVal(min, max, minTime, out int waveYBottom);
                        int height = Math.Max(waveYBottom - waveYTop, 1);

                        keepOutRect = new Rectangle(left, waveYTop, (int)size.Width, height);
                        retVal = PASSFAIL.PASS;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Picks a label rectangle of font height directly above or directly below the keep-out
        /// rectangle. Above is chosen when it stays below the waveform's top and either idealY is
        /// no farther from the keep-out top than from its bottom, or below would not fit. Otherwise
        /// below is used if it fits above the waveform's bottom, and when neither fits the label is
        /// centred vertically in the waveform.
        /// </summary>
        private Rectangle GetLabelRect(WaveformWindowButton waveform, int idealY, Rectangle keepOutRect)
        {
            int labelHeight = _tabPage.Font.Height;
            int keepOutTop = keepOutRect.Top;
            int topY = keepOutTop - labelHeight;
            int keepOutBottom = keepOutRect.Bottom;
            int btmY = keepOutBottom;
            int offsetTop = Math.Abs(idealY - keepOutTop);
            int offsetBtm = Math.Abs(idealY - keepOutBottom);
            // Example: keep-out Top 40, Bottom 60, label height 13 and idealY 45 give distances 5
            // and 15, so above (Y 27) is preferred as long as 27 is below WaveRect.Top.
            bool isCloserTop = offsetTop <= offsetBtm;

            Rectangle topRect            = new Rectangle(keepOutRect.Left, topY, keepOutRect.Width, labelHeight);
            Rectangle btmRect            = new Rectangle(keepOutRect.Left, btmY, keepOutRect.Width, labelHeight);
            Rectangle middleRect;

            bool isMiddleOccupied = topRect.Top > waveform.WaveRect.Top;
            bool isMiddleOpen     = btmRect.Bottom < waveform.WaveRect.Bottom;

            if ((isMiddleOccupied && (isCloserTop || (isMiddleOpen == false))))
            {
                middleRect = topRect;
            }
            else
            {
                if (isMiddleOpen)
                {
                    middleRect = btmRect;
                }
                else
                {
                    int middleY = (waveform.GetTop() + waveform.GetBtm() - labelHeight) / 2;
                    middleRect = new Rectangle(keepOutRect.Left, middleY, keepOutRect.Width, labelHeight);
                }
            }

            return middleRect;
        }
        #endregion //Get all Values
    }
}

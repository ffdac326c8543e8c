/*
 * Keeps a compressed rolling history of one analog signal in a fixed ring of 100,000 preallocated
 * time/value points, and answers time-based queries used to draw it. StoreNewAnalogData treats the
 * newest slot, at _index - 1, as a pending point that each new sample overwrites while the signal
 * keeps its slope or value. It commits that point by moving on to the next slot when the slope,
 * sign, flatness or timestamp changes. FindNodeStateByTime binary-searches the ring in time order,
 * and GetNextIndex and GetPreviousIndex walk it, stopping at _index; the drawing, range and median
 * queries are built on these. Reset must run before the first sample, because it sets the pending
 * point and the first-sample state.
 */
using System.Collections.Generic;
using System.Linq;
using BrateRen;

namespace DevTool
{
    /// <summary>
    /// One slot of the ring; slot objects are reused in place and only their fields are rewritten.
    /// </summary>
    internal class AnalogDataPoint
    {
        public float _value;
        public U96 _time = new U96();
    }

    /// <summary>
    /// Holds the analog node data of each instance.
    /// </summary>
    internal class AnalogNodeParent
    {
        /// <summary>
        /// One entry per instance; the array is created with every slot null, to be filled by the
        /// caller.
        /// </summary>
        public readonly AnalogNodeData[] _analogNodeData;

        public AnalogNodeParent(int numInstances)
        {
            _analogNodeData = new AnalogNodeData[numInstances];
        }
    }

    /// <summary>
    /// Allow to keep a rollover window of analog data points.
    /// </summary>
    internal class AnalogNodeData
    {
        public string DefaultName { get; }
        public ANALOG_NODE_NUM NodeNum { get; }
        public int Instance { get; }
        public ANALOG_UNIT Unit { get; }
        public float MinValue { get; }
        public float MaxValue { get; }
        public List<GasketTargetType> SupportedTargetTypes { get; }
        public DlgGroup DialogGroup { get; }
        public string ToolTipStr { get; }
        public bool IsOverrideName
        {
            get
            {
                return (_overrideNameList.Count > 0);
            }
        }

        /// <summary>
        /// An exact, case-sensitive match against the override name list.
        /// </summary>
        public bool IsOverrideNameMatch(string chkName)
        {
            return (_overrideNameList.Contains(chkName));
        }
        private List<string> _overrideNameList = new List<string>();    // full list of similar names

        /// <summary>
        /// The slope, in value per U96 unit from ReadUnits, of the segment the pending point is
        /// extending. It changes only when a point is committed, so a gradual drift builds up until
        /// it leaves the 2% band.
        /// </summary>
        private double _lastSlope;

        //
        // Temperature data goes past 2000 points, so...make it 100,000.
        // Total cost is roughly 12 bytes underneath the hood per element.
        //
        private const int _analogDataPointsSize = 100000;

        /// <summary>
        /// This array is to be treated as an array of empty objects whose state is reset to Reset() it.
        /// </summary>
        private readonly AnalogDataPoint[] _analogDataPoints = new AnalogDataPoint[_analogDataPointsSize];

        /// <summary>
        /// The data points from one point to the next either get aggregated
        /// by slope or they get squished in time, or they have identical value and time, in which case
        /// they get skipped.
        /// </summary>
        private AnalogDataPoint _lastIncomingPoint;

        /// <summary>
        /// The next slot to commit into; the newest stored sample is at _index - 1, and after a
        /// rollover slot _index holds the oldest.
        /// </summary>
        private int _index;

        /// <summary>
        /// If this flag is true, the first element in the array _analogDataPoints[] will
        /// not be the earliest point in time, and therefore, when fetching oldest points,
        /// _analogDataPoints[0] is wrong.  _analogDataPoints[_index] is right.
        /// </summary>
        private bool _rolloverHappened;

        /// <summary>
        /// If true, do not do any processing, just carry two points
        /// of the same time or same value.  As soon as we add a third
        /// that we should look at, we have a slope and can determine
        /// which points, if any, to store or drop.
        /// </summary>
        private bool _twoOrLessInBuffer;

        /// <summary>
        /// Same thing for value aggregation
        /// </summary>
        private bool _wasSameValue;

        /// <summary>
        /// Whether the previous sample shared its timestamp with the one before it; if so, the next
        /// sample with a different time is forced to commit.
        /// </summary>
        private bool _wasSameTime;

        public AnalogNodeData(string defaultName, ANALOG_NODE_NUM nodeNum, int instance, ANALOG_UNIT unit, float minValue, float maxValue,
                              GasketTargetType[] supportedTargetTypes, DlgGroup dialogGroup, string toolTipStr)
        {
            DefaultName = defaultName;
            NodeNum = nodeNum;
            Instance = instance;
            Unit = unit;
            MinValue = minValue;
            MaxValue = maxValue;
            // ToList copies the array, so later changes to the caller's array do not reach this
            // list; a null array throws here.
            SupportedTargetTypes = supportedTargetTypes.ToList<GasketTargetType>();
            DialogGroup = dialogGroup;
            ToolTipStr = toolTipStr;

            //
            // Allocation out of the way
            //
            for (int ii = 0; ii < _analogDataPointsSize; ii++)
            {
                _analogDataPoints[ii] = new AnalogDataPoint();
            }
        }

        /// <summary>
        /// Not quite an init, because the arrays are fixed sizes and must be
        /// allocated once before init.
        /// </summary>
        public void Reset()
        {
            // These counters are static, so resetting any one signal zeroes the totals shared by
            // all signals; the slope and peak counters are left unchanged.
            _storeCnt = _skipStoreCnt = 0;
            _rolloverHappened = false;
            _twoOrLessInBuffer = true;

            //
            //  Pretending this is an artificial point in the array, new first element.
            //
            _lastIncomingPoint = _analogDataPoints[0];
            // Slot 0 stays in the searched range 0 to _index - 1, so its reset time is reported as
            // the oldest time until a rollover.
            _lastIncomingPoint._time.ResetU96();
            _lastIncomingPoint._value = 0.0f;
            _index = 1;    // start one index after the artificial point

            //
            // Clear data
            //
            for (int ii = 0; ii < 100; ii++)
            {
                // Only the first 100 slots are cleared. Older contents further on remain, but are
                // never read: before a rollover, searches and walks stop at _index - 1.
                _analogDataPoints[ii]._time.ResetU96();
                _analogDataPoints[ii]._value = float.PositiveInfinity;
            }

            // Clearing both flags sends the samples after the first one down the slope-comparison
            // path.
            _wasSameValue = false;
            _wasSameTime = false;
        }

        // This is called inside DataCollectionMgr::EtpuVectorIsInR96s() by _analogMethodsToAllowProcessRegister96s[iiToo]()
        public void StoreNewAnalogData(U96 time, float value)
        {
            #region REMOVING TIME AND SLOPE WHEN POSSIBLE

            // If 
            // A) two, repeated points, remove one by agreeing to wait until we reach 
            //    a third point, a different point, and then save the middle point
            //    in that case.
            // B) the _lastIncomingPoint (The point we were about to store) look at the next
            //    point and see if we should skip the last incoming point.
            bool sameValue = (_lastIncomingPoint._value == value);
            // Both comparisons are against the pending point, which holds the previous sample, not
            // against the last committed point.
            bool sameTime = (_lastIncomingPoint._time == time);
            // In the first-sample phase, samples at the pending point's time only overwrite slot
            // 0. The first sample at a different time sets the starting slope and moves the
            // pending point to slot 1, leaving _index at 2.
            if (true == _twoOrLessInBuffer)
            {
                //
                // Only record the first change.
                // 
                if (sameTime == false)
                {
                    _twoOrLessInBuffer = false;

                    // Store the previous data that we have been waiting on. Our new current point.
                    U96 deltaTime = time - _lastIncomingPoint._time;
                    double deltaVal = value - _lastIncomingPoint._value;
                    _lastSlope = deltaVal / deltaTime.ReadUnits();
                    _lastIncomingPoint = _analogDataPoints[_index++];
                }
                // else We are waiting on one more data point to determine slope to skip or not to skip. Nothing here yet.
            }
            else
            {
                // The first repeat of a timestamp opens a new slot, so the values before and after
                // the step both survive at that time and are drawn as a vertical edge. Further
                // samples at the same time overwrite that new slot.
                if (sameTime == true)
                {
                    //
                    // You're not allowed to have the same time for this feature to work, even with different values.
                    //
                    if (_wasSameTime == false)
                    {
                        _lastIncomingPoint = _analogDataPoints[_index];
                        if (++_index == _analogDataPointsSize)
                        {
                            _index = 0;
                            _rolloverHappened = true;
                        }
                    }
                }
                else if (sameValue && (_wasSameValue && (false == _wasSameTime)))
                {
                    // Same value again: the pending point just slides forward in time.
                }
                //
                // If we get to this point, check for a slope change to
                // determine the proper setting for _index.
                //
                else
                {
                    U96 deltaTime = time - _lastIncomingPoint._time;
                    // The slope from the pending point to the incoming sample, in value per U96
                    // unit.
                    double newSlope = (value - _lastIncomingPoint._value) / deltaTime.ReadUnits();
                    bool slopeChange = false;
                    if (_wasSameTime)
                    {
                        slopeChange = true;    // after a same time, the pending point must be stored
                    }

                    //
                    // Check for +- 2% slope change. 
                    //
                    if (newSlope != 0)
                    {
                        // For example, a _lastSlope of 1.0 and a newSlope of 1.01 give a ratio of
                        // about 0.990, inside the band, so the pending point is overwritten; a
                        // newSlope of 1.03 gives about 0.971 and commits. A _lastSlope of zero
                        // gives a ratio of zero and also commits.
                        double ratio = System.Math.Abs(_lastSlope / newSlope);
                        if ((ratio < 0.98) || (ratio > 1.02))
                        {
                            _slopeChangeCnt++;
                            slopeChange = true;
                        }
                    }
                    // The ratio above uses absolute values, so a sign flip of equal size stays
                    // inside the band; this test catches it.
                    if (((newSlope > 0.0) && (_lastSlope < 0.0)) || ((newSlope < 0.0) && (_lastSlope > 0.0)))
                    {
                        //
                        // peak inflection
                        //
                        _peakDetectCnt++;
                        slopeChange = true;
                    }
                    // Covers the start and end of a flat stretch; when newSlope is zero, the ratio
                    // test above is skipped entirely.
                    if ((newSlope != 0.0 && _lastSlope == 0.0) || (newSlope == 0.0 && _lastSlope != 0.0))
                    {
                        //
                        // change from or to a flat line
                        //
                        slopeChange = true;
                    }

                    //
                    // If a slope change is reported, update the _lastSlope estimate, store the current (about to be changed) 
                    // incoming point, and check for _index rollover.
                    // 
                    if (true == slopeChange)
                    {
                        // Committing leaves the previous sample in its slot as a vertex and takes
                        // the next slot for the new one; wrapping to 0 makes the ring start
                        // overwriting its oldest points.
                        _lastSlope = newSlope;
                        _lastIncomingPoint = _analogDataPoints[_index];
                        if (++_index == _analogDataPointsSize)
                        {
                            _index = 0;
                            _rolloverHappened = true;
                        }
                    }
                }
            }

            // Whichever slot is pending now receives the sample; without a commit, this overwrites
            // the newest stored point and extends its segment.
            _lastIncomingPoint._time = time;    // So next time around, all data has been updated

            #endregion REMOVING TIME AND SLOPE WHEN POSSIBLE

            _lastIncomingPoint._value = value;
            // Kept for the next call's flat-run and repeated-time tests.
            _wasSameValue = sameValue;
            _wasSameTime = sameTime;
        }

        /// <summary>
        /// Draw one of the possibly many analog waveforms down in the waveform pane
        /// </summary>
        public void DrawOneAnalogWaveform(AnalogWaveformDrawer analogWaveformDrawer, int targetIndex, int startX, int stopX)
        {
            // Update startX
            U96 dataPointTime = analogWaveformDrawer.GetTimeFromX((uint)startX);
            bool forzareToEdge = false;
            int findStartIndex;
            U96 adjustTime_S;
            float adjustValue_S;

            // The start point is the last stored point at or before the left pixel's time; if the
            // data begins later, the first point after that time is used and drawing starts there.
            if (PASSFAIL.FAIL == FindNodeStateByTime(dataPointTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, out findStartIndex, out adjustTime_S, out adjustValue_S))
            {
                if (PASSFAIL.FAIL == FindNodeStateByTime(dataPointTime, GasketNodeRoundTime.GNRT_ROUND_LATER, out findStartIndex, out dataPointTime, out adjustValue_S))
                {
                    return;    // No data at all in this range!
                }
            }
            else
            {
                // A start point earlier than the left edge is off-screen, so its x is found by
                // reflection below.
                if (adjustTime_S < analogWaveformDrawer.LftEdgeTime)
                {
                    forzareToEdge = true;
                }
                dataPointTime = adjustTime_S;
            }

            // Update stopX
            U96 linesTo = analogWaveformDrawer.GetTimeFromX((uint)stopX);
            int saveTheX = stopX;

            bool forzareToRhtEdge = false;
            int indexEnd;
            U96 adjustTime_E;
            float adjustValue_E;

            // The end point is the first stored point at or after the right pixel's time. When the
            // data ends sooner, the newest earlier point is used, and the tail beyond it is drawn
            // after the loop.
            if (PASSFAIL.FAIL == FindNodeStateByTime(linesTo, GasketNodeRoundTime.GNRT_ROUND_LATER, out indexEnd, out adjustTime_E, out adjustValue_E))
            {
                if (PASSFAIL.FAIL == FindNodeStateByTime(linesTo, GasketNodeRoundTime.GNRT_ROUND_EARLIER, out indexEnd, out linesTo, out adjustValue_E))
                {
                    return;    // no data at all in this range.
                }
                forzareToRhtEdge = true;
            }
            else
            {
                linesTo = adjustTime_E;
            }
            stopX = analogWaveformDrawer.GetXFromTime(linesTo);

            //
            //  Calculate x
            //
            int x;
            if (forzareToEdge)
            {
                // The off-screen time is mirrored to the right of the left edge, converted to x,
                // and the x is reflected back: with LftEdgeX 0 and the mirrored time landing at x
                // 30, x becomes -30.
                U96 rtpTime = analogWaveformDrawer.LftEdgeTime + (analogWaveformDrawer.LftEdgeTime - dataPointTime);
                x = 2 * analogWaveformDrawer.LftEdgeX - analogWaveformDrawer.GetXFromTime(rtpTime);
                analogWaveformDrawer.SetFirstX(x);
            }
            else
            {
                x = analogWaveformDrawer.GetXFromTime(dataPointTime);
                analogWaveformDrawer.SetFirstX(x);
            }

            //
            //  Calculate y
            //
            int y = analogWaveformDrawer.GetYFromValue(adjustValue_S);
            analogWaveformDrawer.SetFirstY(y);

            //
            //  Draw the middle 
            //
            int iterIndex = findStartIndex;
            // Draws a segment to each following stored point; the end point is drawn at stopX and
            // ends the loop, and otherwise GetNextIndex failing at the newest point ends it.
            while (GetNextIndex(ref iterIndex) == PASSFAIL.PASS)
            {
                AnalogDataPoint analogDataPoint = _analogDataPoints[iterIndex];

                x = analogWaveformDrawer.GetXFromTime(analogDataPoint._time);
                if (iterIndex == indexEnd)
                {
                    x = stopX;
                    adjustValue_S = adjustValue_E;
                }
                int newY = analogWaveformDrawer.GetYFromValue(analogDataPoint._value);
                analogWaveformDrawer.DrawLine(x, newY);
                if (iterIndex == indexEnd)
                {
                    break;
                }
            }

            //
            //  Calculate or guess what occurs between the last earlier vector and the right edge of where the data was.
            //
            U96 lastTime;
            // The data ended before the right edge: draw to the newest stored point, then on to
            // saveTheX. That last line is drawn at the height extrapolated for the earlier of now
            // and the right edge time, or level when extrapolation fails.
            if (forzareToRhtEdge)
            {
                if (PASSFAIL.PASS == GetLastReportedTimeAndValue(out lastTime, out adjustValue_E))
                {
                    int lowerX = analogWaveformDrawer.GetXFromTime(lastTime);
                    int lowerY = analogWaveformDrawer.GetYFromValue(adjustValue_E);
                    int upperY = lowerY;

                    try
                    {
                        analogWaveformDrawer.DrawLine(lowerX, lowerY);

                        U96 now;
                        Gasket.GetCurrentTime(out now);
                        U96 currX = AshUtil.MinU96(now, analogWaveformDrawer.RhtEdgeTime);
                        saveTheX = x;
                        if (PASSFAIL.PASS == FindNodeStateByTime(currX, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, out int foundIndex, out U96 newDataPointTime, out float value))
                        {
                            upperY = analogWaveformDrawer.GetYFromValue(value);
                        }
                        // Draws only when saveTheX lies to the right of the newest point's x, so
                        // the line never runs backwards.
                        if (saveTheX > lowerX)
                        {
                            analogWaveformDrawer.DrawLine(saveTheX, upperY);
                        }
                    }
                    catch
                    {
                        //
                        // if you cannot draw the actual line, usually because of pop-ups or reseting vector data
                        // just keep going, which is to just display all but this last line.
                        //
                    }
                }
            }

            //
            //  Draw to buffer to prepare for screen refresh (and speed it up using the buffer)
            //
            analogWaveformDrawer.Unbuffer();
        }

        /// <summary>
        /// Desired time has a time region of min resolution into this. So state
        /// can be determined.
        /// </summary>
        /// <param name="findTime"></param>
        /// <param name="rtnIndex">Which index to find the actual time.</param>
        /// <param name="rtnTime">If exact match was found, the time of the state.</param>
        /// <param name="rtnValue">If there was a match, the value if that time.</param>
        public PASSFAIL FindNodeStateByTime(U96 findTime, GasketNodeRoundTime rt, out int rtnIndex, out U96 rtnTime, out float rtnValue)
        {
            // Returns the stored point nearest findTime according to the rounding mode. Earlier
            // gives the last point at or before findTime and Later the first point at or after it.
            // Extrapolate gives a value interpolated between neighbours, or projected past the
            // newest point, with rtnTime set to findTime. rtnIndex is set even on FAIL.
            PASSFAIL rtnVal = PASSFAIL.FAIL;
            rtnTime = new U96();
            rtnValue = 0f;

            /// 
            /// Binary search
            ///
            int lowerIndex, upperIndex;

            // After a rollover the ring holds two ascending runs, with slots _index to the end
            // older than slots 0 to _index - 1, so a time before slot 0 is searched only in the
            // older run. The search relies on samples having arrived in time order.
            if (_rolloverHappened && (findTime < _analogDataPoints[0]._time))
            {
                lowerIndex = _index;
                upperIndex = _analogDataPointsSize - 1;
            }
            else
            {
                lowerIndex = 0;
                upperIndex = _index - 1;
            }
            rtnIndex = upperIndex;
            if (upperIndex < 0)
            {
                return (PASSFAIL.FAIL);
            }

            // Using the upper middle (the +1) keeps the loop moving when two indices remain. The
            // search ends on the last slot whose time is not after findTime, or on the range's
            // first slot when every time is later. For example, with times 10, 20 and 30 in slots
            // 0 to 2 and a findTime of 25, middle 1 sets lower to 1, then middle 2 sets upper to
            // 1, giving slot 1.
            while (upperIndex > lowerIndex)
            {
                int middle = (lowerIndex + upperIndex + 1) / 2;
                if (findTime < _analogDataPoints[middle]._time)
                {
                    upperIndex = middle - 1;
                }
                else
                {
                    lowerIndex = middle;
                }
            }
            rtnIndex = upperIndex;

            /// 
            ///  Test and calculate rounding, to be absolutely certain we have rounded the right way.
            ///
            if ((rt == GasketNodeRoundTime.GNRT_ROUND_LATER) && (_analogDataPoints[rtnIndex]._time < findTime))
            {
                // Later rounding steps one slot forward; at the newest point GetNextIndex refuses,
                // the index stays, and the checks below then fail.
                GetNextIndex(ref rtnIndex);
            }
            if (_analogDataPoints[rtnIndex]._time == findTime)
            {
                rtnVal = PASSFAIL.PASS;
            }
            else if ((rt == GasketNodeRoundTime.GNRT_ROUND_EARLIER) && (_analogDataPoints[rtnIndex]._time <= findTime))
            {
                rtnVal = PASSFAIL.PASS;
            }
            else if ((rt == GasketNodeRoundTime.GNRT_ROUND_LATER) && (findTime <= _analogDataPoints[rtnIndex]._time))
            {
                rtnVal = PASSFAIL.PASS;
            }
            rtnTime = _analogDataPoints[rtnIndex]._time;
            rtnValue = _analogDataPoints[rtnIndex]._value;

            // Interpolation example: with neighbour values 2.0 and 4.0 and a ratio of 0.5 from the
            // two time deltas, the result is 3.0. When there is no later slot, the previous and
            // current slots form the segment that is projected past its end.
            if ((rt == GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE) && (rtnVal != PASSFAIL.PASS))
            {
                U96 indexTime_S = _analogDataPoints[rtnIndex]._time;
                U96 saveTime = findTime;
                U96 indexTime_E = new U96();
                float indexValue_S = _analogDataPoints[rtnIndex]._value;
                float indexValue_E = indexValue_S;

                int nextIndex = rtnIndex;
                int prevIndex = rtnIndex;
                if (GetNextIndex(ref nextIndex) == PASSFAIL.PASS)
                {
                    indexTime_E = _analogDataPoints[nextIndex]._time;
                    indexValue_E = _analogDataPoints[nextIndex]._value;
                    rtnVal = PASSFAIL.PASS;
                }
                else if (GetPreviousIndex(ref prevIndex) == PASSFAIL.PASS)
                {
                    if (prevIndex != nextIndex)
                    {
                        indexTime_S = _analogDataPoints[prevIndex]._time;
                        indexValue_S = _analogDataPoints[prevIndex]._value;
                        indexTime_E = _analogDataPoints[nextIndex]._time;
                        indexValue_E = _analogDataPoints[nextIndex]._value;
                        rtnVal = PASSFAIL.PASS;
                    }
                }
                U96 timeDeltaShort = (saveTime - indexTime_S);
                U96 timeDeltaLong = (indexTime_E - indexTime_S);
                // Interpolation applies only when findTime falls inside the segment, meaning its
                // distance from the segment start is shorter than the segment itself.
                if ((rtnVal == PASSFAIL.PASS) && (timeDeltaShort < timeDeltaLong))
                {
                    float ratio = (float)timeDeltaShort.GetRatio(ref timeDeltaLong);
                    float lowerToUpper = (indexValue_S + ((indexValue_E - indexValue_S) * ratio));
                    rtnValue = lowerToUpper;
                    rtnTime = findTime;
                    rtnVal = PASSFAIL.PASS;
                }
                else if ((rtnVal == PASSFAIL.PASS) && (indexTime_S < indexTime_E) && (indexTime_E < saveTime))
                {
                    timeDeltaShort = (saveTime - indexTime_E);
                    float ratio = (float)timeDeltaShort.GetRatio(ref timeDeltaLong);

                    float stretch = (indexValue_E - indexValue_S);
                    float lowerToUpper = indexValue_E + stretch * ratio;
                    rtnValue = lowerToUpper;
                    rtnTime = findTime;
                    rtnVal = PASSFAIL.PASS;
                }
                else
                {
                    // Any other case, including a findTime before the segment's start, makes
                    // extrapolation fail.
                    rtnVal = PASSFAIL.FAIL;
                }
            }
            return (rtnVal);
        }

        /// <summary>
        /// Get the signal range over some time duration.
        /// </summary>
        public void GetSignalRangeOverTime(U96 startTime, U96 endTime, out float max, out float min, out int numPoints)
        {
            // These sentinels stay in place, with numPoints 0, when the start time cannot be
            // resolved.
            max = -1e10f;
            min = 1e10f;
            numPoints = 0;

            int indexStart;
            U96 rtnTimeS;
            float stateValueS;
            if (PASSFAIL.FAIL == FindNodeStateByTime(startTime, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, out indexStart, out rtnTimeS, out stateValueS))
            {
                return;
            }
            numPoints = 1;
            min = max = stateValueS;

            int indexEnd;
            U96 rtnTimeE;
            float stateValueE;
            // The end value can widen min and max, but it is not counted in numPoints; only the
            // start value and the stored points after it are counted.
            if (FindNodeStateByTime(endTime, GasketNodeRoundTime.GNRT_ROUND_EXTRAPOLATE, out indexEnd, out rtnTimeE, out stateValueE) == PASSFAIL.PASS)
            {
                DoMinMaxThing(ref min, ref max, stateValueE);
            }
            // Walks the stored points from the start slot to the end slot, stopping early if the
            // newest point is reached first.
            while (indexStart != indexEnd)
            {
                if (GetNextIndex(ref indexStart) == PASSFAIL.PASS)
                {
                    numPoints++;
                    DoMinMaxThing(ref min, ref max, _analogDataPoints[indexStart]._value);
                    if (indexStart == indexEnd)
                    {
                        break;
                    }
                    continue;
                }
                break;
            }
        }

        public PASSFAIL IsValueAboveVisibleMedian(float chkValue, float visibleMin, float visibleMax, U96 startTime, U96 stopTime, out bool isAbove)
        {
            PASSFAIL pf = PASSFAIL.FAIL;

            ///
            /// Find the starting index...
            /// 
            bool firstLoopCondition = false;
            int indexIter;
            U96 rtnTimeDontCare;
            float rtnValue;
            // Starts from the last point at or before startTime, or from the first point after it
            // when the data starts later; if neither exists, the loop does not run and the result
            // is FAIL.
            if (PASSFAIL.PASS == FindNodeStateByTime(startTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, out indexIter, out rtnTimeDontCare, out rtnValue))
            {
                firstLoopCondition = true;
            }
            else if (PASSFAIL.PASS == FindNodeStateByTime(startTime, GasketNodeRoundTime.GNRT_ROUND_LATER, out indexIter, out rtnTimeDontCare, out rtnValue))
            {
                firstLoopCondition = true;
            }
            int males = 0;
            int females = 0;

            float sumVisAvg = 0f;
            int cntVisAvg = 0;
            while (firstLoopCondition)
            {
                AnalogDataPoint analogDataPoint = _analogDataPoints[indexIter];
                rtnValue = analogDataPoint._value;
                if (analogDataPoint._time >= stopTime)
                {
                    break;
                }
                else
                {
                    // A value counts as visible when AshUtil.MinMaxFloat returns it unchanged
                    // against the visible bounds. Values equal to chkValue add to neither males
                    // nor females, but they do enter the average.
                    if (rtnValue == AshUtil.MinMaxFloat(visibleMin, rtnValue, visibleMax))
                    {
                        if (rtnValue > chkValue)
                        {
                            males++;
                        }
                        else if (rtnValue < chkValue)
                        {
                            females++;
                        }
                        sumVisAvg += rtnValue;
                        cntVisAvg++;

                    }
                }
                firstLoopCondition = (PASSFAIL.PASS == GetNextIndex(ref indexIter));
            }


            isAbove = false;
            // The majority decides, and on a tie the visible average decides. For example, with a
            // chkValue of 4, values 1, 5 and 6 give males 2 and females 1, so isAbove is true.
            // Values 3 and 5 tie and their average of 4 is not above, so isAbove is false with
            // PASS.
            if (males != females)
            {
                isAbove = (males > females);
                pf = PASSFAIL.PASS;
            }
            else if (cntVisAvg > 0)
            {
                float visAvg = sumVisAvg / cntVisAvg;
                isAbove = (visAvg > chkValue);
                pf = PASSFAIL.PASS;
            }
            return (pf);
        }

        public U96 GetOldestTime()
        {
            // Before a rollover, slot 0 (the point set by Reset) is the oldest; afterwards it is
            // slot _index, the next slot to be overwritten.
            int indexIter = 0;
            if (_rolloverHappened)
            {
                indexIter = _index;
            }
            return (_analogDataPoints[indexIter]._time);
        }

        private bool DoMinMaxThing(ref float min, ref float max, float newVal)
        {
            bool rtnVal = false;

            if (newVal < min)
            {
                min = newVal;
                rtnVal = true;
            }
            if (newVal > max)
            {
                max = newVal;
            }
            return (rtnVal);
        }

        /// <summary>
        /// Steps forward with wrap-around but refuses to land on _index, the next write slot. In
        /// that case it leaves index unchanged and returns FAIL, so forward walks end at the newest
        /// point, _index - 1.
        /// </summary>
        private PASSFAIL GetNextIndex(ref int index)
        {
            int prevIndex = index;
            if (++index == _analogDataPointsSize)
            {
                index = 0;
            }
            if (index == _index)
            {
                index = prevIndex;
                return (PASSFAIL.FAIL);
            }
            return (PASSFAIL.PASS);
        }

        private PASSFAIL GetPreviousIndex(ref int index)
        {
            int prevIndex = index;
            // Before a rollover, slot 0 is the oldest point and nothing lies behind it.
            if ((index == 0) && (false == _rolloverHappened))
            {
                return (PASSFAIL.FAIL);
            }
            if (index == 0)
            {
                index = _analogDataPointsSize - 1;
            }
            else
            {
                index--;
            }
            // Landing on _index also fails, and the index is restored.
            if (index == _index)
            {
                index = prevIndex;
                return (PASSFAIL.FAIL);
            }
            return (PASSFAIL.PASS);
        }

        /// <summary>
        /// Steps index one sample forward or back as GetNextIndex and GetPreviousIndex do, then
        /// reports the sample at the resulting index.
        /// </summary>
        public PASSFAIL GetNodeStateByIndex(GasketNodeNextIndex nextType, ref int index, out U96 time, out float value)
        {
            PASSFAIL pf = (nextType == GasketNodeNextIndex.GNNI_NEXT) ? GetNextIndex(ref index) : GetPreviousIndex(ref index);
            time = _analogDataPoints[index]._time;
            value = _analogDataPoints[index]._value;
            return pf;
        }

        public PASSFAIL GetLastReportedTimeAndValue(out U96 time, out float value)
        {
            PASSFAIL pf = PASSFAIL.PASS;

            // The newest point sits just before _index, or in the last slot when _index has just
            // wrapped to 0.
            if (_index > 0)
            {
                time = _analogDataPoints[_index - 1]._time;
                value = _analogDataPoints[_index - 1]._value;
            }
            else if (_rolloverHappened)
            {
                time = _analogDataPoints[_analogDataPointsSize - 1]._time;
                value = _analogDataPoints[_analogDataPointsSize - 1]._value;
            }
            else
            {
                // A freshly constructed instance that has not yet been Reset has _index 0 and no
                // rollover, so it ends up here.
                time = new U96();
                value = 0.0f;
                pf = PASSFAIL.FAIL;
            }

            return (pf);
        }

        /// <summary>
        /// ToString override.
        /// </summary>
        /// <returns>ToString() of object as a string.</returns>
        public override string ToString()
        {
            return (DefaultName + ",  index=" + _index.ToString() +
                   ",  min=" + MinValue.ToString() +
                   ",  max=" + MaxValue.ToString() + 
                   ",  node=" + NodeNum.ToString() +
                   ",  units=" + Unit.ToString()
                   );
        }

        #region STATISTICS

        private static readonly string NL = System.Environment.NewLine;
        /// <summary>
        /// These counters are shared by every instance, not kept per signal.
        /// </summary>
        public static long _storeCnt = 0;
        public static long _skipStoreCnt = 0;
        public static long _slopeChangeCnt = 0;
        public static long _inflectionZeroChangeCnt = 0;
        public static long _peakDetectCnt = 0;

        #endregion STATISTICS
    }
}

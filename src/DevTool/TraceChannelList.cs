/*
 * Keeps a channel's trace entries in one list that every search treats as sorted both by log index
 * and by time. Each lookup is a List.BinarySearch with a shared index or time comparer, followed
 * by a short step or walk from the insertion point. The index lookups and PurgeOlderLogs all rest
 * on the same insertion-point rule, and the purge reuses FindDataLog to choose where to cut. The
 * time lookups differ in how they settle a miss: walking to a strictly earlier or later entry,
 * walking back while keeping the smallest gap, or choosing between the two neighbours of the
 * insertion point.
 */
using System;
using System.Collections.Generic;

namespace DevTool{

    public class TraceChannelList {
        private int _targetIndex;
        public int TargetIndex {
            get { return _targetIndex; }
        }
        private bool _isChannelSupported;
        public bool IsChannelSupported() {
            return _isChannelSupported;
        }
        private TraceType _type;
        public TraceType TraceType {
            get { return _type; }
        }
        private int _chanNum;
        public int ChanNum {
            get { return _chanNum; }
        }

        /// <summary>
        /// Every BinarySearch here needs this list ordered by the comparer it is given, so anything
        /// that adds entries must keep both index order and time order; otherwise the search
        /// results are unspecified.
        /// </summary>
        public List<TraceData> _traceLogList = new List<TraceData>();
        public int Count {
            get { return _traceLogList.Count; }
        }
        private BrateRen.U96 _oldestPurgedLog = new BrateRen.U96();
        //---------------------------------------------------
        private static TraceIndexComparer _indexComparer = new TraceIndexComparer();
        private static TraceTimeComparer _timeComparer = new TraceTimeComparer();

        public TraceChannelList(int targetIndex, TraceType type, bool isChannelSupported, int chanNum) {
            _targetIndex = targetIndex;
            _isChannelSupported = isChannelSupported;
            _type = type;
            _chanNum = chanNum;
        }

        public override string ToString() {
            return TraceType.ToString() + ", Cnt=" + _traceLogList.Count.ToString() + "  [Chan="+ _chanNum.ToString() + "]";
        }
        //-------------------------------------------------
        public void Reset() {
            _traceLogList.Clear();
            _oldestPurgedLog.ResetU96();
        }

        /// <summary>
        /// BinarySearch returns a match's position, or the complement of the insertion point on a
        /// miss. Either way the result is the number of entries before that point. For example,
        /// with indexes [10,20,30], a search for 25 gives ~2, so 2 is returned; a search for 20
        /// gives 1.
        /// </summary>
        public int GetNumberOlder(long searchIndex) {
            TraceData srch = new TraceData(searchIndex);
            int indexFound = _traceLogList.BinarySearch(srch, _indexComparer);
            if (indexFound < 0) {
                indexFound = ~indexFound;
            }
            return indexFound;
        }

        /// <summary>
        /// Returns the exact match or else the first entry with a larger index. With [10,20,30], 25
        /// yields 30 and 35 yields null, because the insertion point equals Count.
        /// </summary>
        public TraceData FindDataLog(long searchIndex) {
            TraceData foundDataLog = null;
            if (_traceLogList.Count > 0) {
                TraceData srch = new TraceData(searchIndex);
                int indexFound = _traceLogList.BinarySearch(srch, _indexComparer);
                if (indexFound < 0) {
                    indexFound = ~indexFound;
                }
                if (indexFound < _traceLogList.Count) {
                    foundDataLog = _traceLogList[indexFound];
                }
            }
            return foundDataLog;
        }

        public TraceData FindOlderOrNewerLog(BrateRen.U96 findTime, TimeBias timeBias) {
            TraceData foundTime = null;
            if (_traceLogList.Count > 0) {
                TraceData srch = new TraceData(findTime);
                int indexFound = _traceLogList.BinarySearch(srch, _timeComparer);    // Look for exact match based on _timeComparer
                if (indexFound < 0) {                                                // A negative value 
                    indexFound = ~indexFound;                                        //   indicates not found including where to insert to keep time sorted
                    // When findTime is after every entry, the insertion point is Count; for
                    // Earlier the walk must start from the last entry, or the loop would never
                    // run.
                    if ((indexFound == _traceLogList.Count) && (_traceLogList.Count > 0) && (timeBias == TimeBias.Earlier)) {
                        indexFound = _traceLogList.Count - 1;
                    }
                }

                // The walk steps away from entries whose time equals findTime or lies on the wrong
                // side. With times [1,3,5] and findTime 3, Earlier moves from 3 to 1 and returns
                // 1, while Later moves from 3 to 5 and returns 5. Falling off either end leaves
                // null.
                while (indexFound < _traceLogList.Count && indexFound >= 0) {
                    TraceData tl = _traceLogList[indexFound];
                    BrateRen.U96 testTime = tl.GetTime();
                    if ((timeBias == TimeBias.Earlier) && (testTime >= findTime)){
                        indexFound--;
                    }else if ((timeBias == TimeBias.Later) && (findTime >= testTime)) {
                        indexFound++;
                    }else if (timeBias == TimeBias.EarlierOrLater) {
                        Gasket.Bug("TraceData.FindOlderOrNewerLog() does not support TimeBias.EarlierOrLater");
                    } else {
                        foundTime = tl;
                        break;
                    }
                }
            }
            return foundTime;
        }

        /// <summary>
        /// bestDeltaTime is both input and output: an entry is returned only if its gap is smaller
        /// than the value passed in, and the gap is then written back. If findTime is after every
        /// entry, the insertion point is Count and null is returned.
        /// </summary>
        public TraceData FindNearestLog(BrateRen.U96 findTime, ref BrateRen.U96 bestDeltaTime) {
            TraceData bestTl = null;
            if (_traceLogList.Count > 0) {
                TraceData srch = new TraceData(findTime);
                int indexFound = _traceLogList.BinarySearch(srch, _timeComparer);    // Look for exact match based on _timeComparer
                if (indexFound < 0) {                                                // A negative value 
                    indexFound = ~indexFound;                                        //   indicates not found including where to insert to keep time sorted
                }
                if (indexFound < _traceLogList.Count && indexFound >= 0) {
                    TraceData tl = _traceLogList[indexFound];
                    BrateRen.U96 logTime = tl.GetTime();
                    if (logTime == findTime) {
                        bestDeltaTime.SetUnitsTo(0, 0, 0);
                        bestTl = tl;
                    } else if (logTime > findTime) {
                        // Go back one at a time until we find a log not later than findTime
                        while (indexFound > 0 && (logTime > findTime)) {
                            tl = _traceLogList[indexFound];
                            logTime = tl.GetTime();
                            BrateRen.U96 testTime = logTime > findTime ? logTime - findTime : findTime - logTime;
                            if (testTime < bestDeltaTime) {
                                bestDeltaTime = testTime;
                                bestTl = tl;
                            }
                            --indexFound;
                        }
                    } else {
                        // Reached only if the list is not time-sorted, because the insertion point
                        // never holds an earlier time.
                        Gasket.Bug("Unexpected result, TraceTypeList.FindNearestLog()");
                    }
                }
            }
            return bestTl;
        }

        /// <summary>
        /// largerIndex comes from the first entry whose index is at least idealLogIndex, and
        /// smallerIndex from the entry before it; each stays -1 when that position falls outside
        /// 0..finalIndex. With indexes [10,20,30] and 25, they come from the entries 30 and 20.
        /// </summary>
        public void FindLogIndexes(long idealLogIndex, out long smallerIndex, out long largerIndex) {
            int finalIndex = _traceLogList.Count - 1;
            smallerIndex = -1;
            largerIndex = -1;
            int nextOlderLogIndex = GetNumberOlder(idealLogIndex);
            int prevOlderLogIndex = nextOlderLogIndex - 1;
            if (nextOlderLogIndex == AshUtil.MinMaxInt(0, nextOlderLogIndex, finalIndex)) {
                largerIndex = _traceLogList[nextOlderLogIndex].GetUniqueOrderedLogIndex();
            }
            if (prevOlderLogIndex == AshUtil.MinMaxInt(0, prevOlderLogIndex, finalIndex)) {
                smallerIndex = _traceLogList[prevOlderLogIndex].GetUniqueOrderedLogIndex();
            }
        }
        public TraceData FindDataLogTime(BrateRen.U96 searchTime, TimeBias timeBias) {
            TraceData foundTl = null;
            if (_traceLogList.Count > 0) {
                // A probe that carries only the search time, because the time comparer is used.
                TraceData srch = new TraceData(0);
                srch.SetTime(searchTime);
                int indexFound = _traceLogList.BinarySearch(srch, _timeComparer);    // Look for exact match based on _timeComparer
                if (indexFound < 0) {                                                // A negative value 
                    indexFound = ~indexFound;                                        //   indicates not found including where to insert to keep time sorted
                }

                // On a miss the entry at the insertion point is the next later one. Same and Later
                // keep it, Earlier takes the entry before it, and EarlierOrLater asks NearestLog.
                // With times [1,3,5] and searchTime 4, Earlier gives 3, and EarlierOrLater gives 5
                // on the tie.
                if (indexFound < _traceLogList.Count) {
                    foundTl = _traceLogList[indexFound];
                    if (timeBias != TimeBias.Same && foundTl.GetTime() != searchTime) {
                        // A miss before the first entry returns null for every bias except Same.
                        if (indexFound == 0) {
                            foundTl = null;
                        } else {
                            // Log entry closest to specified time
                            TraceData earlierLog = _traceLogList[indexFound - 1];
                            if (timeBias == TimeBias.Earlier) {
                                foundTl = earlierLog;
                            } else if (timeBias == TimeBias.EarlierOrLater) {
                                foundTl = NearestLog(earlierLog, searchTime, foundTl);
                            }
                        }
                    }
                } else if (indexFound == _traceLogList.Count && timeBias != TimeBias.Same) {
                    foundTl = (indexFound == 0) ? null : _traceLogList[indexFound - 1];
                }
            }
            return foundTl;
        }

        /// <summary>
        /// Expects earlierLog at or before searchTime and laterLog at or after it, so both
        /// differences are gaps; a tie goes to laterLog.
        /// </summary>
        public static TraceData NearestLog(TraceData earlierLog, BrateRen.U96 searchTime, TraceData laterLog) {
            BrateRen.U96 earlierDelta = searchTime - earlierLog.GetTime();
            BrateRen.U96 laterDelta = laterLog.GetTime() - searchTime;
            return (earlierDelta < laterDelta) ? earlierLog : laterLog;
        }

        /// <summary>
        /// Removes everything up to and including the entry FindDataLog picks. With [10,20,30], 20
        /// leaves [30], 25 removes all three, and 35 finds nothing, so the list is cleared.
        /// </summary>
        public void PurgeOlderLogs(long searchIndex) {
            TraceData earlierTl = FindDataLog(searchIndex);
            if (earlierTl != null) {
                int index = _traceLogList.IndexOf(earlierTl);
                _traceLogList.RemoveRange(0, index + 1);
            } else {
                if (_traceLogList.Count > 0) {
                    _traceLogList.Clear();
                }
            }
        }
    }
}

/*
 * Holds captured analyzer samples in a fixed-size ring. Update would write each new sample at
 * _index, and once the ring is full wrap around and overwrite the oldest; the current library
 * streams no such samples, so Update reads none. GetNodeByTime binary-searches the time-ordered samples for the
 * last one at or before a time, and can step one sample later. GetNodeByIndex walks from a
 * NodeState's stored index to the next or previous change of the node's bit or masked channel
 * state. Both fill the caller's NodeState with index, timestamp and pin bit, using private
 * stepping helpers that stop at the oldest sample and never step onto the write slot.
 */
using System.Linq;
using System.Windows.Forms;

namespace DevTool
{
    class LogicAnalyzerBuffer
    {
        /// <summary>
        /// One captured sample: its timestamp, the basic data read one bit per node, and two
        /// extended words giving channel state for nodes 0 to 15 and 16 to 31.
        /// </summary>
        public struct NodeStamp
        {
            public BrateRen.U96 _timeStamp;
            public AshData.U128 _basicNodeData;
            public AshData.U128 _extendedNodeDataLow;
            public AshData.U128 _extendedNodeDataHigh;
        }
        int _targetIndex;
        /// <summary>
        /// Next slot Update writes; after rollover it also holds the oldest sample, so ring order
        /// runs from _index to the end, then from 0 to _index - 1.
        /// </summary>
        int _index;
        bool _rolloverHappened;
        int _size;
        NodeStamp[] _buffer;
        /// <summary>
        /// Cursor into the driver's data, passed back to GetAnalyzerData so each call resumes where
        /// the last one ended.
        /// </summary>
        int _dllIndex;

        public LogicAnalyzerBuffer(int targetIndex, int size)
        {
            _targetIndex = targetIndex;
            _size = size;
            _buffer = new NodeStamp[size];
            Reset();
        }

        /// <summary>
        /// Stored samples are not cleared; they are ignored because, until rollover, searches only
        /// look at slots below _index.
        /// </summary>
        public void Reset()
        {
            _index = 0;
            _rolloverHappened = false;
            _dllIndex = 0; // things from beginning
        }

        public void Update()
        {
            int newDllIndex = _dllIndex;
            BrateRen.U96 curStamp = null;
            AshData.U128 basicData = null, basicExtLow = null, basicExtHigh = null;
                // The current library streams no analyzer samples (it hands out digital states one
                // node at a time through Gasket.GetDigitalNodeByTime), so there is no sample to
                // read and the ring stays as it is.
                bool isSampleRead = false;
                while (isSampleRead)

            {
                _dllIndex = newDllIndex;
                _buffer[_index]._timeStamp = curStamp;
                _buffer[_index]._basicNodeData = basicData;
                _buffer[_index]._extendedNodeDataLow = basicExtLow;
                _buffer[_index]._extendedNodeDataHigh = basicExtHigh;
                _index++;
                // Wrapping at _size sets the rollover flag, after which new samples overwrite the
                // oldest.
                if (_index == _size)
                {
                    _index = 0;
                    _rolloverHappened = true;
                }
            }
        }

        // find a nearby node by time

        // nodeState must be set as FULL TIME, FINAL state

        public PASSFAIL GetNodeByTime(GasketNodeRoundTime roundType, bool getChanState, ref BrateRen.U96 refTime, ref AshData.NodeState nodeState)
        {
            int first, last;
            if (_rolloverHappened && refTime < _buffer[0]._timeStamp) // check if overflow
            {
                // if the buffer has 'rolled over', we have to find based on which side we're on
                // if the supplied rel-time is less than the first/earliest index, then it must
                // be that the check-point is in the current side of the buffer - i.e. earlier in the list
                // after rolling - else we can search the entire buffers since the supplied time must
                // be stored on the other side of the buffer
                first = _index; // they've gone over the top
                last = _size - 1;
                // Rounding mid up keeps first = mid from looping forever when last = first + 1,
                // and the search ends on the last slot at or before refTime. For example, times
                // 10, 20, 30 with refTime 25 give mid 1 (first becomes 1), then mid 2 (30 > 25, so
                // last becomes 1), and slot 1 is chosen.
                while (first < last)
                {
                    int mid = (last + first + 1) / 2; // way, i was having problem on whether it was "+1" or "-1"
                    if (refTime < _buffer[mid]._timeStamp)
                        last = mid - 1;
                    else
                        first = mid;
                }
            }
            else // our index is before the end index, so search like-normal, no overflow
            {
                first = 0; // they've not gone over the top
                // With no samples _index is 0, so last is -1 and the check below fails the call.
                last = _index - 1;
                while (first < last)
                {
                    int mid = (last + first + 1) / 2; // way, i was having problem on whether it was "+1" or "-1"
                    if (refTime < _buffer[mid]._timeStamp)
                        last = mid - 1;
                    else
                        first = mid;
                }
            }

            if (last < 0) // none were found before target time boundary
                return PASSFAIL.FAIL;
            
            //we have found a time that is before target, so we want to round UP if set
            if (roundType == GasketNodeRoundTime.GNRT_ROUND_LATER && _buffer[last]._timeStamp < refTime)
            {
                // Steps to the following sample, e.g. from 20 to 30 for refTime 25; at the newest
                // sample the step is refused and last stays put, so the pass test below fails.
                GetNextIndex(ref last);
            }
            // PASS only if the chosen sample lies on the requested side of refTime; if refTime
            // precedes every sample, the search still lands on the earliest one, which fails for
            // ROUND_EARLIER.
            PASSFAIL pf = (roundType == GasketNodeRoundTime.GNRT_ROUND_EARLIER && (_buffer[last]._timeStamp <= refTime)) || (roundType == GasketNodeRoundTime.GNRT_ROUND_LATER && (refTime <= _buffer[last]._timeStamp)) ? PASSFAIL.PASS : PASSFAIL.FAIL;
            // nodeState is filled even when pf is FAIL, with the pin bit for the node number it
            // already holds.
            nodeState.Set(last, ref _buffer[last]._timeStamp, _buffer[last]._basicNodeData.ReadBit(nodeState.ReadNodeNum()));
            if (getChanState)
                nodeState.SetChanState(GetChanNodeState(last, nodeState.ReadNodeNum()));

            return pf;
        }

        public PASSFAIL GetNodeByIndex(GasketNodeNextIndex nextType, int getChanState, ref AshData.NodeState nodeState)
        {
            // nodeState must be set to value of prior / next / hold
            if (nextType == GasketNodeNextIndex.GNNI_PREVIOUS)
            {
                // Starts from the index a previous lookup stored and steps back until the node's
                // pin bit differs from nodeState, or, when getChanState is nonzero, until the
                // channel state masked by it differs.
                int goBackIndex = nodeState.ReadIndex();
                bool bSameVal = true;
                uint newPinState = nodeState.ReadPinState();
                while (bSameVal && GetPreviousIndex(ref goBackIndex) == PASSFAIL.PASS)
                {
                    // match on other channels?
                    bSameVal = nodeState.ReadPinState() == ( newPinState = _buffer[goBackIndex]._basicNodeData.ReadBit(nodeState.ReadNodeNum()));
                    if (getChanState != 0)
                    {
                        uint newChanState = 0;
                        if ((nodeState.ReadChanState() & getChanState) != ((newChanState =  GetChanNodeState(goBackIndex, nodeState.ReadNodeNum())) & getChanState))
                        {
                            nodeState.SetChanState(newChanState);
                            bSameVal = false;
                        }
                    }

                }

                // Still equal means the walk reached the oldest sample without a change, and
                // nodeState keeps its index and time.
                if (bSameVal) // not found
                    return PASSFAIL.FAIL;

                nodeState.Set(goBackIndex, ref _buffer[goBackIndex]._timeStamp, newPinState); // found tentatively updated value!
            }
            else
            {
                // Mirror of the backward walk, stopping before the write slot instead of at the
                // oldest sample.
                int goForwardIndex = nodeState.ReadIndex();
                bool bSameVal = true;
                uint newPinState = nodeState.ReadPinState();
                while (bSameVal && GetNextIndex(ref goForwardIndex) == PASSFAIL.PASS)
                {
                    bSameVal = nodeState.ReadPinState() == ( newPinState = _buffer[goForwardIndex]._basicNodeData.ReadBit(nodeState.ReadNodeNum()));
                    if (getChanState != 0)
                    {
                        uint newChanState = 0;
                        if ((nodeState.ReadChanState() & getChanState) != ((newChanState = GetChanNodeState(goForwardIndex, nodeState.ReadNodeNum())) & getChanState))
                        {
                            nodeState.SetChanState(newChanState);
                            bSameVal = false;
                        }
                    }
                }

                if (bSameVal) // not found
                    return PASSFAIL.FAIL;

                nodeState.Set(goForwardIndex, ref _buffer[goForwardIndex]._timeStamp, newPinState); // found tentatively updated value!
            }
            return PASSFAIL.PASS;
        }

        // these methods work only locally inside of 'LogicAnalyzerBuffer'!

        private int GetOldestIndex()
        {
            // Before rollover slot 0 is the oldest; after it, the write slot _index holds the
            // oldest surviving sample.
            if (!_rolloverHappened)
                return 0;
            return _index;
        }

        // index is modified always, but if sticking at end of list, it reutrns PASSFAIL.FAIL

        private PASSFAIL GetNextIndex(ref int index)
        {
            // Steps one slot forward with wrap; landing on _index would reach the slot Update
            // writes next, so index is restored and FAIL returned. For example, with size 8 and
            // _index 3, index 2 stays 2.
            int oldIndex = index;
            if (++index >= _size)
                index = 0;
            if (index == _index) // caught up with 'head' (possible!) - we MAY catch up with _index end
            {
                index = oldIndex;
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        // index is modified always, but if sticking at 'oldest' index, it returns PASSFAIL.FAIL

        private PASSFAIL GetPreviousIndex(ref int index)
        {
            int oldIndex = index;
            // At the oldest slot, index is left alone and the unchanged value signals FAIL;
            // otherwise slot 0 wraps to _size - 1, which can only happen after rollover because
            // slot 0 is the oldest before it.
            if (index != GetOldestIndex())
                index = index == 0 ? _size - 1 : index - 1;
            if (index == oldIndex)
                return PASSFAIL.FAIL;
            return PASSFAIL.PASS;
        }


        // down and dirty, not very clean
        private uint GetChanNodeState(int index, int nodeNum)
        {
            // Keeps node numbers 0 to 31: nodes 0 to 15 read an 8-bit word from the low extended
            // word and 16 to 31 from the high one. For example, node 20 reads word 4 of the high
            // half, and node 37 masks to 5 in the low half.
            nodeNum &= 31; // ignore over-read bits
            if (nodeNum < 16)
                return _buffer[index]._extendedNodeDataLow.Read8BitWord(nodeNum);
            return _buffer[index]._extendedNodeDataHigh.Read8BitWord(nodeNum - 16);
        }
    }
}

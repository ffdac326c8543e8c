/*
 * Builds the per-target trace storage tree. A TraceTargetList holds one TraceTypeList per trace
 * type, and each TraceTypeList holds one TraceChannelList per channel: 32 when
 * TraceEnabler.IsChannelSupported allows channels for that target type and trace type, otherwise
 * one. Counting and resetting walk down this tree to the channel lists.
 */
using System;
using System.Collections.Generic;


namespace DevTool
{
    // ******************************************************************************************
    // this is a list of single target type entries, for example
    // _targetTraceList is a list of single trace type entries for one Target.

    class TraceTargetList
    {
        public List<TraceTypeList> _targetTraceList = new List<TraceTypeList>();

        /// <summary>
        /// Every TraceType except TRACE_INVALID and GENERIC_TRACE_NUM_TYPES gets a list, and all of
        /// them share the same target index.
        /// </summary>
        public TraceTargetList(int targetIndex, GasketTargetType targetType)
        {
            _targetTraceList.Clear();
            foreach (TraceType traceType in Enum.GetValues(typeof(TraceType)))
                if (traceType != TraceType.GENERIC_TRACE_NUM_TYPES && traceType != TraceType.TRACE_INVALID)
                    _targetTraceList.Add(new TraceTypeList(targetIndex, traceType, targetType));
        }

        /// <summary>
        /// Relies on the constructor having added at least one type list.
        /// </summary>
        public int TargetIndex { get { return _targetTraceList[0].TargetIndex; } }  // every one in the list has the same target, so just look at the first one.
    }


    // ******************************************************************************************
    // this is a list of all trace types *for one target*
    // for some target types there is as many a 32 channels so there are a lot of entries in this list
    public class TraceTypeList
    {
        private int _targetIndex;
        private GasketTargetType _targetType;
        private TraceType _traceType;
        public TraceChannelList[] _traceChannelLists;

        public int TargetIndex { get { return _targetIndex; } }
        public GasketTargetType TargetType { get { return _targetType; } }
        public TraceType TraceType { get { return _traceType; } }

        public TraceTypeList(int targetIndex, TraceType traceType, GasketTargetType targetType)
        {
            _targetIndex = targetIndex;
            _traceType = traceType;
            _targetType = targetType;

            bool isChanSupported = TraceEnabler.IsChannelSupported(targetType, traceType);
            // Example: an eTPU target with TRACE_OPCODE_FETCH gets 32 channel lists numbered 0 to
            // 31, while the same type on another target type gets a single list, channel 0.
            int channelCount = ChannelSupported ? 32 : 1;

            _traceChannelLists = new TraceChannelList[channelCount];  // one for each channel, or a single one if channels are not supported

            for (int chanType = 0; chanType < channelCount; chanType++)
                _traceChannelLists[chanType] = new TraceChannelList(targetIndex, traceType, isChanSupported, chanType);
        }

        public override string ToString()
        {
            return TraceType.ToString() + ", " + Count.ToString();
        }

        public bool ChannelSupported { get { return TraceEnabler.IsChannelSupported(TargetType, TraceType); } }

        /// <summary>
        /// Sums the channel lists' counts, giving the number of entries of this type across all
        /// channels.
        /// </summary>
        public int Count  // returns the count of all traces in all channels for this target
        {
            get
            {
                int countResult = 0;

                foreach (TraceChannelList traceChannelList in _traceChannelLists)
                {
                    countResult += traceChannelList.Count;
                }

                return countResult;
            }
        }

        /// <summary>
        /// Resets each channel list in place; the array and the channel count stay the same.
        /// </summary>
        public void Reset()
        {
            foreach (TraceChannelList traceChannelList in _traceChannelLists)
            {
                traceChannelList.Reset();
            }
        }



    }

}

/*
 * Where a walk along one digital node's recorded edges stands: the node, the index of the
 * current record (-1 until one is found), its time, the pin state and the channel state. The time
 * is copied in and out, so the record and the caller never share a U96.
 */
using BrateRen;

namespace AshData
{
    public class NodeState
    {
        private readonly int _nodeNum;
        private int _index = -1;
        private readonly U96 _time = new U96();
        private uint _pinState;
        private uint _chanState;

        public NodeState(int nodeNum)
        {
            _nodeNum = nodeNum;
        }

        public int ReadNodeNum() { return _nodeNum; }
        public int ReadIndex() { return _index; }
        public uint ReadPinState() { return _pinState; }
        public uint ReadChanState() { return _chanState; }

        public U96 ReadTime()
        {
            return new U96(_time);
        }

        public void Set(int index, ref U96 time, uint pinState)
        {
            _index = index;
            time.CopyDataTo(_time);
            _pinState = pinState;
        }

        public void SetChanState(uint chanState)
        {
            _chanState = chanState;
        }

        public bool IsPinStateEqual(ref NodeState other)
        {
            return _pinState == other._pinState;
        }

        public bool IsSameIndex(ref NodeState other)
        {
            return _index == other._index;
        }
    }
}

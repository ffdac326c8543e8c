/*
 * Keeps a bounded last-in, first-out history of timeline views, each a left-edge time and a width,
 * so zooms can be undone one step at a time.
 */
using System.Windows.Forms;
using BrateRen;

namespace DevTool
{
    class Zoom_Back_Data
    {
        public U96 _leftSideTime;
        public U96 _timeWidth;
        
        public Zoom_Back_Data()
        {
            _leftSideTime = new U96();
            _timeWidth = new U96();
        }

        public Zoom_Back_Data(U96 l, U96 w)
        {
            _leftSideTime = new U96(l);
            _timeWidth = new U96(w);
        }
    }
    
    class Zoom_Back
    {
        private const int SCOPE_ZOOM_BACK_SIZE = 5;

        private Zoom_Back_Data[] _zoomBackData;
        private int _index;

        public Zoom_Back()
        {
            _zoomBackData = new Zoom_Back_Data[SCOPE_ZOOM_BACK_SIZE];
            _index = 0;
        }

        public void Push(U96 leftSideTime, U96 timeWidth)
        {
            // When all five slots are full, the oldest entry is dropped by shifting the rest down
            // one slot, so a sixth push keeps views two to six.
            if (_index == SCOPE_ZOOM_BACK_SIZE)
            {
                for (int i = 0; i < SCOPE_ZOOM_BACK_SIZE - 1; i++)
                {
                    _zoomBackData[i] = _zoomBackData[i + 1];
                }
                _index -= 1;
            }
            _zoomBackData[_index] = new Zoom_Back_Data(leftSideTime, timeWidth);
            _index++;
        }

        public void Pop(ref U96 leftSideTime, ref U96 timeWidth)
        {
            // With no history left, the ref arguments keep whatever the caller passed in.
            if (_index == 0) return;
            _index--;
            leftSideTime = _zoomBackData[_index]._leftSideTime;
            timeWidth = _zoomBackData[_index]._timeWidth;
        }
    }

}

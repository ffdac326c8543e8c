/*
 * Holds one displayed trace position: a view type, trace time, target index, trace type, window
 * line and an optional waveform window. A position is built from a TraceData record, copied from
 * another view with SetTo, or reset with InvalidateAll. SaveProject stores it as XML attributes
 * and RestoreProject reads it back using the same names. Context views keep their time in a single
 * static value shared by all instances, so the TraceTime getter and SetTo use it instead of the
 * instance field.
 */
using System.Xml;

namespace DevTool
{
    // trace view - encapsulates user observable attributes that define the current displayed context
    // I believe it is correct to say these tags are used for traces, regardless of right or left nav panel
    // They are not used for bookmarks, which have their own bookmark flags in the trace rectangle.

    public class TraceView                                 // TraceView.cs
    {
        private int _targetIndex;
        private TraceType _traceType;
        private int _windowLine;
        private TraceViewType _viewType;
        /// <summary>
        /// Null means there is no waveform window. SaveProject writes its attributes only when it
        /// is set, and InvalidateAll does not clear it.
        /// </summary>
        private WaveformWindowView _waveformWindowView = null;


        public int TargetIndex { get { return _targetIndex; } }
        public TraceType TraceType { get { return _traceType; } }
        public int WindowLine { get { return _windowLine; } }
        public TraceViewType ViewType { get { return _viewType; } }
        public WaveformWindowView WaveformWindowView { get { return _waveformWindowView; } }
        public bool IsWaveformViewValid { get { return _waveformWindowView != null; } }

        /// <summary>
        /// This is a reference type (GetOneTime can set one to null), so assigning it from another
        /// view shares the object. The constructors and WriteTimeOnly make a copy instead.
        /// </summary>
        private BrateRen.U96 _traceTime = new BrateRen.U96();


        // //////////////////////////////////////////////////////////////////////
        public TraceView(TraceViewType viewType)
        {
            // InvalidateAll runs first, so every field except the view type and waveform window
            // starts in its invalid state.
            InvalidateAll();
            _viewType = viewType;
        }

        // //////////////////////////////////////////////////////////////////////
        public TraceView(TraceViewType viewType, TraceData traceData, int windowLine, WaveformWindowView waveformWindowView)
        {
            InvalidateAll();

            _viewType = viewType;
            // Stores a new U96 built from the record's time.
            _traceTime = new BrateRen.U96(traceData.GetTime());
            _targetIndex = traceData.TargetIndex;
            _traceType = traceData.TraceType;
            _windowLine = windowLine;
            _waveformWindowView = waveformWindowView;
        }

        // //////////////////////////////////////////////////////////////////////
        public override string ToString()
        {
            string waveformWindowStr = "";
            if (_waveformWindowView != null)
                waveformWindowStr = "  Waveform: " + _waveformWindowView.ToString();

            // Uses TraceTime, so Context views print the shared context time.
            return _viewType.ToString() + " " + WaveformWindow.MakeTimeString("", TraceTime) + " " + this.TraceType.ToString() + " Target: " + _targetIndex.ToString() + " Line: " + _windowLine.ToString() + waveformWindowStr;
        }

        // //////////////////////////////////////////////////////////////////////
        public void InvalidateAll()
        {
            // Resets only the time, line, target and type; the view type and any waveform window
            // are kept.
            _traceTime.SetToMax();
            _windowLine = -1;
            _targetIndex = -1;
            _traceType = TraceType.TRACE_INVALID;
        }

        // //////////////////////////////////////////////////////////////////////
        public void SaveProject(XmlTextWriter writer)
        {
            // Writes attributes only, so the caller must have an element open. Each 96-bit time is
            // stored as three uint parts: most, middle and least.
            writer.WriteAttributeString("target", _targetIndex.ToString());
            writer.WriteAttributeString("line", _windowLine.ToString());
            writer.WriteAttributeString("most", _traceTime._most.ToString());
            writer.WriteAttributeString("middle", _traceTime._middle.ToString());
            writer.WriteAttributeString("least", _traceTime._least.ToString());
            writer.WriteAttributeString("type", _traceType.ToString());
            // Four waveform times follow, each split into the same three parts. RestoreProject
            // needs all twelve attributes to rebuild the window.
            if (_waveformWindowView != null && IsWaveformViewValid)
            {
                // single time values
                writer.WriteAttributeString("lftSideMost", _waveformWindowView.LftSideTime._most.ToString());
                writer.WriteAttributeString("lftSideMiddle", _waveformWindowView.LftSideTime._middle.ToString());
                writer.WriteAttributeString("lftSideLeast", _waveformWindowView.LftSideTime._least.ToString());
                writer.WriteAttributeString("widthMost", _waveformWindowView.TimeWidth._most.ToString());
                writer.WriteAttributeString("widthMiddle", _waveformWindowView.TimeWidth._middle.ToString());
                writer.WriteAttributeString("widthLeast", _waveformWindowView.TimeWidth._least.ToString());
                writer.WriteAttributeString("lftCursorMost", _waveformWindowView.LftCursorTime._most.ToString());
                writer.WriteAttributeString("lftCursorMiddle", _waveformWindowView.LftCursorTime._middle.ToString());
                writer.WriteAttributeString("lftCursorLeast", _waveformWindowView.LftCursorTime._least.ToString());
                writer.WriteAttributeString("rhtCursorMost", _waveformWindowView.RhtCursorTime._most.ToString());
                writer.WriteAttributeString("rhtCursorMiddle", _waveformWindowView.RhtCursorTime._middle.ToString());
                writer.WriteAttributeString("rhtCursorLeast", _waveformWindowView.RhtCursorTime._least.ToString());
            }
        }

        // //////////////////////////////////////////////////////////////////////
        public PASSFAIL RestoreProject(XmlReader reader)
        {
            // Stays FAIL unless the trace time parses and the target index is in range. A throw
            // from any parse also leaves FAIL, and the fields set before it keep their new values.
            PASSFAIL passFail = PASSFAIL.FAIL;

            _viewType = TraceViewType.Bookmark; // earlier Waveforms had been restored as bookmarks - now we use their own xml type
            int tgtCnt = ProjectFile.GetTargetCount();

            try
            {
                // int.Parse throws on a missing or non-numeric attribute, and the empty catch
                // turns that into FAIL.
                _targetIndex = int.Parse(reader.GetAttribute("target"));
                _windowLine = int.Parse(reader.GetAttribute("line"));

                bool passTraceTime = GetOneTime(reader, "most", "middle", "least", out _traceTime) == PASSFAIL.PASS;

                string traceTypeAttr = reader.GetAttribute("type");
                // An unknown type name falls back to TRACE_INVALID instead of failing.
                _traceType = AshUtil.ParseEnum<TraceType>(traceTypeAttr, TraceType.TRACE_INVALID);

                BrateRen.U96 lftSide, width, lftCursorTime, rhtCursorTime;
                // The waveform window is rebuilt only when all four times parse. Otherwise the
                // existing window is kept, and this does not affect the result.
                if (_viewType == TraceViewType.Bookmark &&
                    GetOneTime(reader, "lftSideMost", "lftSideMiddle", "lftSideLeast", out lftSide) == PASSFAIL.PASS &&
                    GetOneTime(reader, "widthMost", "widthMiddle", "widthLeast", out width) == PASSFAIL.PASS &&
                    GetOneTime(reader, "lftCursorMost", "lftCursorMiddle", "lftCursorLeast", out lftCursorTime) == PASSFAIL.PASS &&
                    GetOneTime(reader, "rhtCursorMost", "rhtCursorMiddle", "rhtCursorLeast", out rhtCursorTime) == PASSFAIL.PASS)
                {
                    _waveformWindowView = new WaveformWindowView(lftSide, width, lftCursorTime, rhtCursorTime);
                }

                // The index is compared with MinMaxInt over 0 to the target count minus one, so a
                // saved index outside the current project's targets gives FAIL.
                if (passTraceTime && _targetIndex == AshUtil.MinMaxInt(0, _targetIndex, tgtCnt - 1))
                    passFail = PASSFAIL.PASS;
            }
            catch
            { }

            return passFail;
        }

        // //////////////////////////////////////////////////////////////////////
        private PASSFAIL GetOneTime(XmlReader reader, string mostStr, string middleStr, string leastStr, out BrateRen.U96 time)
        {
            // If any part is missing or malformed, uint.Parse throws, time stays null and FAIL is
            // returned.
            PASSFAIL passFail = PASSFAIL.FAIL;
            time = null;
            try
            {
                uint most = uint.Parse(reader.GetAttribute(mostStr));
                uint middle = uint.Parse(reader.GetAttribute(middleStr));
                uint least = uint.Parse(reader.GetAttribute(leastStr));
                time = new BrateRen.U96(most, middle, least);

                passFail = PASSFAIL.PASS;
            }
            catch
            { }
            return passFail;
        }

        // //////////////////////////////////////////////////////////////////////
        public void SetTo(TraceView srcView)
        {
            // A Context view puts the source time into the static value shared by every view, and
            // other views store it in their own field. Either way the object is shared with the
            // source, not copied.
            if (ViewType == TraceViewType.Context)
            {
                _contextTime = srcView._traceTime;
            }
            else
            {
                _traceTime = srcView._traceTime;
            }

            _windowLine = srcView._windowLine;
            _targetIndex = srcView._targetIndex;
            _traceType = srcView._traceType;
        }

        // //////////////////////////////////////////////////////////////////////
        public void WriteTimeOnly(BrateRen.U96 newTime)  // show context
        {
            // update the view objects
            InvalidateAll();

            // Stored as a copy, so later changes to newTime do not reach this view.
            _traceTime = new BrateRen.U96(newTime);
        }

        // ***********************************************************************
        public BrateRen.U96 TraceTime
        {
            get
            {
                // Context views return the shared object itself. Other views return a new copy, so
                // callers cannot change this view's time through the result.
                if (ViewType == TraceViewType.Context)
                    return _contextTime;

                return new BrateRen.U96(_traceTime);
            }
        }

        // ///////////////////////
        private static BrateRen.U96 _contextTime = new BrateRen.U96();

    }
}

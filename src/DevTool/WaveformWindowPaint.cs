/*
 * Paints the waveform tab and converts between screen pixels and simulation time. Only channels
 * inside the visible index range are considered. The first pass draws row backdrops, control
 * strips and the double-click hint. The vertical cursors go on top of that. A second pass then
 * draws each row's gridlines, horizontal cursor bars, labels and trace, each clipped to that row.
 * Traces are drawn by walking recorded nodes from the edge at or before the left pixel to the edge
 * at or after the right pixel, never past the current simulation time; GetTimeFromX and
 * GetXFromTime map pixels across _scopeRect to the span starting at _lftSideTime.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Linq;

namespace DevTool
{
    using static Gasket;
    using static AshUtil;
    using U96 = BrateRen.U96;
    using NodeState = AshData.NodeState;

    public partial class WaveformWindow : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Paint handler. The order of the three stages is what layers the picture: backdrops
        /// first, then cursor lines over them, then traces over the cursors. The Graphics clip is
        /// replaced per row during the trace pass and is left at the last row's region when the
        /// method returns.
        /// </summary>
        public void PaintLogicAnalyzer(object sender, PaintEventArgs e)
        {            
            Font scopeFont = _tabPage.Font;
            int fontHgt = (int)scopeFont.GetHeight(e.Graphics);

            // call build once for each displayed waveform            
            for (int chanNum = 0; chanNum < NUM_WAVEFORMS; chanNum++)
            {
                // Grid lines are rebuilt for every waveform, not just the visible ones, using the
                // font's pixel height so label spacing follows the current font.
                _displayedWaveforms[chanNum].GridLines.Build(fontHgt);
            }

            // smalll list of channels actually worried about
            List<WaveformWindowButton> visibleCandidateWaveforms = new List<WaveformWindowButton>();
            // Unchanged copy of the invalidated area, used in the trace pass to decide which rows
            // need redrawing.
            Rectangle clipRect1 = new Rectangle(e.ClipRectangle.Location, e.ClipRectangle.Size);

            // cache list, worry only about what we will find onscreen        
            for (int chanNum = 0; chanNum < NUM_WAVEFORMS; chanNum++)
            {
                WaveformWindowButton waveform = _displayedWaveforms[chanNum];
                // The visible index range is inclusive at both ends, so the top and last visible
                // rows are both kept.
                if (chanNum >= GetTopVisibleWaveformIndex()
                    && chanNum <= GetLastVisibleWaveformIndex())
                {
                    visibleCandidateWaveforms.Add(waveform);
                }
            }

            // do we need to draw any of the cursor lines, which this will tell us
            bool areCursorLinesVis = AreOverlappingRectangles(_scopeRect, e.ClipRectangle);
            // Left and right cursor positions are pinned inside the scope even when their times
            // are off screen; the context cursor instead comes back as -1 when off screen, which
            // is why it is later tested with contextX > 0.
            int lftCursorX = GetVerticalCursorX(VerticalCursor.Left);
            int rhtCursorX = GetVerticalCursorX(VerticalCursor.Right);
            int contextX = GetVerticalCursorX(VerticalCursor.Context);
            WriteMouseAndCursorTimes();

            // When the invalidated area reaches outside the scope, the bar at VerticalCursorTop is
            // redrawn, spanning from the left cursor to the right cursor in the selected cursor's
            // colour.
            if (!_scopeRect.Contains(e.ClipRectangle))
            {
                // L/R cursor extends waveform ctrl to left/right of waveform window
                Pen pn = (_selVerticalCursor == VerticalCursor.Left) ? _lftHorzCursorPen : _rhtHorzCursorPen;
                int xl = MinMaxInt(_scopeRect.Left - 7, lftCursorX, _scopeRect.Right - 7);
                int xr = MinMaxInt(_scopeRect.Left - 7, rhtCursorX, _scopeRect.Right + 7);
                e.Graphics.DrawLine(pn, xl, VerticalCursorTop, xr, VerticalCursorTop);

                // the drag-able |<= line the left of waveform ctrl
                int newLeftPos = (xl != xr) ? ((_selVerticalCursor == VerticalCursor.Left) ? (lftCursorX + 4) : (rhtCursorX - 4)) : (lftCursorX);                
                Pen boundPn = (_selVerticalCursor == VerticalCursor.Left) ? _lftBoundPen : _rhtBoundPen;
                int xll = MinMaxInt(_scopeRect.Left - 7, newLeftPos - 7, _scopeRect.Right - 7);
                int xrr = MinMaxInt(_scopeRect.Left + 7, newLeftPos + 7, _scopeRect.Right + 7);
                // The same 14-px marker is drawn at the top bar and again at the scope bottom.
                e.Graphics.DrawLine(boundPn, xll, VerticalCursorTop, xrr, VerticalCursorTop);
                e.Graphics.DrawLine(boundPn, xll, _scopeRect.Bottom, xrr, _scopeRect.Bottom);
            }

            // determine effective left and right limits of waveform data
            int effectiveLftX = Math.Max(e.ClipRectangle.Left, _scopeRect.Left);
            int effectiveRhtX = Math.Min(e.ClipRectangle.Right, _scopeRect.Right);

            // backdrop's draw first, then cursor lines draw on top.
            foreach (WaveformWindowButton renderWaveform in visibleCandidateWaveforms)
            {
                int chanNum = GetWaveformIndex(renderWaveform);
                bool isEvenWaveform = (chanNum & 1) == 1; // isEven will be 0 based, therefore... 2nd waveform %2= 1
                bool isOnWaveform = !renderWaveform.IsOff;
                bool isSelectedWaveform = chanNum == _selWaveformIndex;

                // A zero height means this row's control strip is outside the invalidated area and
                // is left alone.
                Rectangle ctrlRect = Rectangle.Intersect(renderWaveform.CtrlRect, e.ClipRectangle);
                if (ctrlRect.Height > 0)
                {
                    // because selected, draw waveform CTRL in different outline color 
                    if (ctrlRect.Bottom > _scopeRect.Bottom) {
                        // Trims the strip so a partly scrolled row never paints below the scope.
                        ctrlRect.Height = (_scopeRect.Bottom - ctrlRect.Top);
                    }
                    // Selection wins over parity, so the selected row's strip keeps one colour
                    // whatever its index.
                    var brushToDraw = isSelectedWaveform ? _selCtrlBrush : isEvenWaveform ? _evenCtrlBrush : _oddCtrlBrush;
                    e.Graphics.FillRectangle(brushToDraw, ctrlRect);
                    if (isSelectedWaveform){
                        int ctrlBndXBnd = _scopeRect.Left - 2; // |<left> i like this left hand space, to break label color hue, vs. waveform-color hue
                        e.Graphics.DrawLine(_selCtrlPen, ctrlBndXBnd, ctrlRect.Top, ctrlBndXBnd, ctrlRect.Bottom);
                    }
                }

                Rectangle waveRect = Rectangle.Intersect(renderWaveform.WaveRect, e.ClipRectangle);
                // Rows scrolled out of the invalidated area are skipped before any fill, so
                // neither backdrop nor hint is painted for them.
                if (waveRect.Height <= 0) {
                    // this condition is ok while panning around our list of waveforms
                    // se we want to "skip" data in our backdrop printing
                    continue;
                }
                
                // A second trim keeps the backdrop inside the scope as well as inside the clip.
                waveRect = Rectangle.Intersect(waveRect, _scopeRect);
                // Four fills: parity picks the shade pair, and the on/off state picks bright or
                // dimmed within it.
                Brush waveBrush = (isEvenWaveform && isOnWaveform) ? _evenBrush
                                : (!isEvenWaveform && isOnWaveform) ? _oddBrush
                                : (isEvenWaveform && !isOnWaveform) ? _evenOffBrush
                                : _oddOffBrush;
                e.Graphics.FillRectangle(waveBrush, waveRect);

                // write message to user to help with behaviors
                Brush textBrush = isSelectedWaveform ? _selBrush : _unsBrush;
                // The hint appears only on the row that was double-clicked. It is centred on the
                // double-click time but kept at least 5 px right of the row's left edge.
                if (_doubleClickWaveformIndex == chanNum)
                {
                    string msg = "Use mouse-wheel to zoom time";
                    int msgX = (int)GetXFromTime(_doubleClickTime);
                    var msgSz = e.Graphics.MeasureString(msg, scopeFont);
                    int msgWid2 = (int)(msgSz.Width / 2);
                    int msgHgt2 = scopeFont.Height / 2;
                    int msgLftX = Math.Max(renderWaveform.WaveRect.Left + 5, msgX - msgWid2);
                    // Vertically the text sits half a line above centre. Example: row top 100,
                    // height 60, font height 14 gives 100 + 23 - 7 = 116.
                    int msgTopY = renderWaveform.WaveRect.Top + (renderWaveform.WaveRect.Height - scopeFont.Height) / 2 - msgHgt2;
                    e.Graphics.DrawString(msg, scopeFont, textBrush, msgLftX, msgTopY);                    
                }
            }

            // draw context cursor, if available, first
            if (areCursorLinesVis) {
                // The context line is skipped when off screen; an x of exactly 0 is treated the
                // same way.
                if (contextX > 0){  
                    e.Graphics.DrawLine(_contextPen, contextX, _scopeRect.Top, contextX, _scopeRect.Bottom);
                }
                // When both cursors fall on one pixel only the selected one is drawn, so the
                // shared line shows the selection colour.
                bool areLftVisible = (lftCursorX != rhtCursorX) || _selVerticalCursor == VerticalCursor.Left;  // always show left
                bool areRhtVisible = (lftCursorX != rhtCursorX) || _selVerticalCursor == VerticalCursor.Right;  // special case solo
                if (areLftVisible) {
                    Pen lftP = _selVerticalCursor == VerticalCursor.Left ? _lftSelCursorPen : _lftUnsCursorPen;
                    // Cursor lines run from the top bar to one pixel below the scope bottom so
                    // they meet the lower drag marker.
                    e.Graphics.DrawLine(lftP, lftCursorX, VerticalCursorTop, lftCursorX, _scopeRect.Bottom + 1);
                }
                if (areRhtVisible) {
                    Pen rhtP = _selVerticalCursor == VerticalCursor.Right ? _rhtSelCursorPen : _rhtUnsCursorPen;
                    e.Graphics.DrawLine(rhtP, rhtCursorX, VerticalCursorTop, rhtCursorX, _scopeRect.Bottom + 1);
                }
            }

            // draw visible waveform
            foreach (WaveformWindowButton renderWaveform in visibleCandidateWaveforms)
            {                        
                // further reduce our visible subset of changes, so we only work the needed
                Rectangle waveRect = renderWaveform.WaveRect;            
                // Rows not touching the invalidated area draw nothing but still reach
                // WaveformContextUpdate, as drawn rows do.
                bool changeNeeded = (waveRect.IntersectsWith(clipRect1));   
                if (!changeNeeded) {
                    WaveformContextUpdate();
                    continue;
                }
                
                // clip one last time, to exclude surrounding window message boxes
                int clipW = effectiveRhtX - effectiveLftX;
                // Height runs from the row top to whichever is higher, the row bottom or the scope
                // bottom. Example: row 300 to 360 with the scope ending at 340 gives a clip height
                // of 40.
                int clipH = Math.Min(renderWaveform.GetBtm(), _scopeRect.Bottom) - renderWaveform.GetTop();
                            
                // all draws will be limited to bounds defined below
                e.Graphics.Clip = new Region(new Rectangle(effectiveLftX, renderWaveform.GetTop(), clipW, clipH));

                int chanNum = GetWaveformIndex(renderWaveform);
                bool isSelectedWaveform = chanNum == _selWaveformIndex;
                
                // min/max achored and supported
                float maxv = -1f;
                // The -1 defaults never reach DrawHorizontalCursor, which is only called when
                // min/max is supported and the real range has been fetched.
                float minv = -1f;
                if (renderWaveform.IsMinMaxSupported)
                {
                    renderWaveform.GridLines.GetEffectiveMinMax(out bool isAutoScale, out minv, out maxv);
                }
                
                Brush brush = isSelectedWaveform ? _selBrush : _unsBrush;
                Brush bgBrush = isSelectedWaveform ? _labelBgndSelBrush : _labelBgndUnsBrush;

                // drawing takes place in following order, first gridlines ...
                bool isGridlineWaveform = renderWaveform.IsAnalog || renderWaveform.IsVariable;
                // Gridlines belong only to analog and variable rows, and only when the row has
                // them switched on.
                if (isGridlineWaveform && renderWaveform.IsShowGridlines){  // ... this is the gridlines part
                    DrawAnalogGrid(e.Graphics, scopeFont, brush, renderWaveform, isSelectedWaveform);
                }

                // ... then horz-bars, if any         
                bool isMinMaxAchored = renderWaveform.IsMinMaxSupported;
                if (isMinMaxAchored && renderWaveform.IsShowHorizontalCursors)
                {
                    // Both bars use the selected-cursor pens whichever cursor is selected, and
                    // each sits at the row's value at that cursor's time.
                    DrawHorizontalCursor(e.Graphics, _lftCursorTime, _lftSelCursorPen, renderWaveform, minv, maxv);
                    DrawHorizontalCursor(e.Graphics, _rhtCursorTime, _rhtSelCursorPen, renderWaveform, minv, maxv);
                }

                // ... then update any labels, if any
                if (isGridlineWaveform)
                {
                    DrawLabels(e.Graphics, scopeFont, brush, bgBrush, renderWaveform, minv, maxv);                
                }
                
                // ... and the line itself, last of all
                Pen pen = isSelectedWaveform ? _selWavePen : _unsWavePen;            
                // A row switched off, or whose data is not available, gets a status message
                // instead of a trace.
                bool isUnavailableWave = renderWaveform.IsOff || !renderWaveform.IsAvailable();
                if (isUnavailableWave)
                {
                    string errMsg = renderWaveform.IsOff ? "Off" : "Not Available";
                    // The clip is widened back to the whole row so the message is not cut by the
                    // scope-limited region.
                    e.Graphics.Clip = new Region(renderWaveform.WaveRect);
                    int errTextLftX = renderWaveform.WaveRect.Left + 50;
                    // Text starts 50 px into the row and is centred vertically on it.
                    int errTextTopY = (renderWaveform.WaveRect.Top + renderWaveform.WaveRect.Bottom - fontHgt) / 2;
                    Brush errTextBrush = isSelectedWaveform ? _selBrush : _unsBrush;
                    e.Graphics.DrawString(errMsg, scopeFont, errTextBrush, errTextLftX, errTextTopY);      
                }
                else if (renderWaveform.IsAnalog)
                {                                
                    DrawOneAnalogWaveform(e.Graphics, pen, renderWaveform, effectiveLftX, effectiveRhtX);
                }
                else if (renderWaveform.IsVariable)
                {
                    DrawOneVariableWaveform(e.Graphics, pen, renderWaveform, effectiveLftX, effectiveRhtX);
                }
                else if (renderWaveform.IsDigital)
                {                
                    // The behaviour overlay is drawn before the real trace with the gold pen, so
                    // the real trace lands on top where the two agree.
                    if (IsDoDrawBehaviorData(chanNum)){
                        DrawOneDigitalWaveform(
                            e.Graphics, 
                            _goldWavePen, 
                            _displayedWaveforms[chanNum],
                            effectiveLftX, 
                            effectiveRhtX, 
                            GasketNodeDataType.GNDT_BEHAVIOR
                        );
                    }

                    DrawOneDigitalWaveform(
                        e.Graphics, 
                        pen, 
                        _displayedWaveforms[chanNum],
                        effectiveLftX, 
                        effectiveRhtX, 
                        GasketNodeDataType.GNDT_REAL
                    );
                }
                else {
                    // Any other row type is reported and nothing is drawn for it.
                    Gasket.Bug("Invalid Waveform draw type");
                }

                WaveformContextUpdate();
            }

            // Records the IDE run state at the end of every paint.
            _lastState = RunMgr.GetIdeState;
        }
        
        /// <summary>
        /// Draws a square-wave trace for one pin. It locates the node at or before the start pixel
        /// and steps one back, then locates the end node at or after the stop pixel and steps one
        /// further. Walking forward, it draws a vertical line at each pin-state change and a
        /// horizontal line at the level held before it. When enabled, up to eight masked
        /// channel-state bits are drawn as coloured horizontal bars, each in its own band of the
        /// row, from the node where the bit rises to the node where it falls.
        /// </summary>
        public void DrawOneDigitalWaveform(Graphics g, Pen pen, WaveformWindowButton waveform, int startX, int stopX, GasketNodeDataType gndt)
        {
            int nodeNum = waveform.GetNodeNum();
            int etpuChanMask = (int)waveform.ETpuChanStateMask;
            // Channel-state bars need real data (never behaviour data), support on the row, and a
            // non-zero mask.
            bool doDrawEtpuBits = (gndt != GasketNodeDataType.GNDT_BEHAVIOR) && waveform.IsETpuChanStateSupported && (etpuChanMask != 0);

            NodeState currNs = new NodeState(nodeNum);
            NodeState tmpNs = new NodeState(nodeNum);
            // currNs holds the last node consumed, tmpNs is the probe that advances, and prevNs
            // serves as the end marker for the walk.
            NodeState prevNs = new NodeState(nodeNum);

            U96 stratTime = GetTimeFromX((uint)startX);
            // A failed lookup is tolerated as long as some node index was found; a negative index
            // means the channel has no nodes at all, so nothing is drawn.
            if (GetDigitalNodeByTime(waveform.TargetIndex, gndt, GasketNodeRoundTime.GNRT_ROUND_EARLIER, doDrawEtpuBits, ref stratTime, ref currNs) == PASSFAIL.FAIL)
            {
                if (currNs.ReadIndex() < 0)
                {
                    // not even one edge was found, let's abort now
                    return;
                }
            }
            // go back one because we're always searching for changes
            GetNodeByIndex(waveform.TargetIndex, gndt, GasketNodeNextIndex.GNNI_PREVIOUS, etpuChanMask, ref currNs);
            // marge it forward if we don't have the next edge
            U96 stopTime = GetTimeFromX((uint)stopX);
            // On success prevNs is stepped once more, so the walk also consumes the first node
            // past the window and the last level reaches the right edge.
            if (GetDigitalNodeByTime(waveform.TargetIndex, gndt, GasketNodeRoundTime.GNRT_ROUND_LATER, doDrawEtpuBits, ref stopTime, ref prevNs) == PASSFAIL.PASS)
            {
                // success means not final value, move ahead
                GetNodeByIndex(waveform.TargetIndex, gndt, GasketNodeNextIndex.GNNI_NEXT, etpuChanMask, ref prevNs);
            }

            GetCurrentTime(out U96 curTime);
            // If the window starts after the current simulation time there is nothing recorded to
            // draw.
            if (curTime < stratTime)
            {
                // Do not waste time drawing future before it occurs - curTime was set to  beginning of time or <current time> by StartTestMode() in test_exec.cpp.
                return;
            }
            // stopTime is passed by ref to the lookup above; if even the first node comes after
            // it, the window holds no data.
            if (stopTime < currNs.ReadTime())
            {
                // don't go off the left hand side
                return;
            }
            // Pulls the right end back to the pixel of the current time so nothing is drawn into
            // the future.
            if (curTime < stopTime)
            {
                // don't go off the right hand side, or into the future
                stopX = (int)GetXFromTime(curTime);
            }
            // clipping the waveform with Min/Max times
            U96 leftTime = currNs.ReadTime();
            // When the first node is later than the window start, drawing begins at that node
            // rather than at the window's left edge.
            if (stratTime < leftTime)
            {
                startX = (int)GetXFromTime(leftTime);
            }
            // track pin color's last drawn, to eliminate edges when no change occurs
            int lastEdgeX = -1;
            // Pixel where the current level's horizontal segment begins.
            int prevX = startX;

            // One start pixel per channel-state bit, seeded with the start pixel so bits already
            // set at the left edge are drawn from there.
            int[] etpuChanLastX = new int[8];
            if (doDrawEtpuBits)
            {            
                for (int i = 0; i < 8; i++)
                {
                    etpuChanLastX[i] = prevX;
                }
            }
             
            // loop back, loop forward, these times are key for DO loop test that follows
            uint prevState = currNs.ReadPinState();
            leftTime = currNs.ReadTime();
            // The probe starts as a copy of currNs, so the first step compares the starting node
            // with its successor.
            tmpNs.Set(currNs.ReadIndex(), ref leftTime, currNs.ReadPinState());
            tmpNs.SetChanState(currNs.ReadChanState());

            // main loop, traverse display, calls to Gasket required
            PASSFAIL e = PASSFAIL.PASS;
            while (true)
            {
                // The result is only tested at the bottom of the loop, so the node just reached is
                // still processed before the loop exits.
                e = GetNodeByIndex(waveform.TargetIndex, gndt, GasketNodeNextIndex.GNNI_NEXT, etpuChanMask, ref tmpNs);
                // A node later than now ends the walk without being drawn.
                if (curTime < tmpNs.ReadTime())
                {
                    // don't go off the right hand side, or into the future
                    break;
                }
                else if (!currNs.IsPinStateEqual(ref tmpNs) && (tmpNs.ReadTime() <= stopTime))
                {
                    // this will accomplish two different things
                    // 1) not everything gets buffered to UI, and as a result,
                    //    we can't assume that every device clock cycle tries to draw itself.

                    // 2) also this condition precedes a check below for blank eTPU bits.
                    
                    prevState = tmpNs.ReadPinState();
                    // Changes before the start time update prevState but draw nothing, since they
                    // lie left of the window.
                    if (stratTime <= tmpNs.ReadTime())
                    {
                        int tmpX = (int)GetXFromTime(tmpNs.ReadTime());
                        // Several changes landing on one pixel produce a single vertical edge.
                        if (lastEdgeX != tmpX)
                        {
                            g.DrawLine(pen, tmpX, waveform.GetMaxValuesY(), tmpX, waveform.GetMinValuesY());
                            lastEdgeX = tmpX;
                        }
                        if (prevX != tmpX)
                        {
                            // The horizontal segment uses currNs, the level held before this edge,
                            // and is capped at stopX. Example: low from x=120 and an edge at x=150
                            // gives a low line from 120 to 150, then the vertical at 150.
                            int y = ((currNs.ReadPinState() == 0) ? waveform.GetMinValuesY() : waveform.GetMaxValuesY());
                            int x = (tmpX < stopX) ? tmpX : stopX;
                            g.DrawLine(pen, prevX, y, x, y);
                            prevX = tmpX;
                        }
                    }
                }
                if (doDrawEtpuBits)
                {
                    // Bits are compared between the node held so far and the probe node, under the
                    // row's mask.
                    uint prevEtpuState = currNs.ReadChanState() & waveform.ETpuChanStateMask;
                    uint nextEtpuState = tmpNs.ReadChanState() & waveform.ETpuChanStateMask;
                    int x;  // note, this x var can roam beyond our bounds, to force a draw to left or right hand littoral as required.
                    if (tmpNs.ReadTime() <= stopTime)
                    {
                        x = (int)GetXFromTime(tmpNs.ReadTime());
                    }
                    else
                    {
                        x = stopX; // if the end node is past our drawing zone, we need to still paint bit edge into furture, for those lucky enough to have ch bits enabled.
                    }
                    x = MinMaxInt(startX, x, stopX); // < for those bits returning from the void, we can project them back from start of our window
                    
                    // The row height is split into nine steps and bit i sits i+1 steps below the
                    // top. Example: max Y 100 and min Y 190 give 10 px per step, so bit 0 is at
                    // 110 and bit 7 at 180.
                    double chDelta = (waveform.GetMinValuesY() - waveform.GetMaxValuesY()) / 9.0;
                    for (int i = 0; i < 8; i++)
                    {
                        if ((prevEtpuState & (1 << i)) == 0 && (nextEtpuState & (1 << i)) != 0)
                        {
                            // A rising bit only records where its bar starts; the bar is drawn
                            // once the bit falls or the walk ends.
                            etpuChanLastX[i] = x;
                        }
                        else if ((prevEtpuState & (1 << i)) != 0 && (nextEtpuState & (1 << i)) == 0)
                        {
                            int y = waveform.GetMaxValuesY() + (int)(chDelta * (i + 1));
                            g.DrawLine(_eTpuChanStateBitPen[i], etpuChanLastX[i], y, x, y);
                        }
                    }
                }
                
                leftTime = tmpNs.ReadTime();
                // currNs takes over the probe's node, so the next comparison treats this node as
                // the previous state.
                currNs.Set(tmpNs.ReadIndex(), ref leftTime, tmpNs.ReadPinState());
                currNs.SetChanState(tmpNs.ReadChanState());
                // The walk stops once a step fails or the probe reaches the end marker set up
                // before the loop.
                if (e != PASSFAIL.PASS || prevNs.IsSameIndex(ref tmpNs) == true)
                {
                    break;
                }
            }
            // prevState is the last level seen inside the window; it is extended from the last
            // edge out to stopX even when nothing changed.
            int y2 = ((prevState == 0) ? waveform.GetMinValuesY() : waveform.GetMaxValuesY());
            g.DrawLine(pen, prevX, y2, stopX, y2);  // if no value change since last pixel, but we still need to redraw line out to edge of scope
            if (doDrawEtpuBits)
            {
                uint nextEtpuState = tmpNs.ReadChanState() & waveform.ETpuChanStateMask;
                double chDelta2 = (waveform.GetMinValuesY() - waveform.GetMaxValuesY()) / 9.0;            
                for (int i = 0; i < 8; i++)
                {
                    // Bits still set after the last node are drawn out to stopX, provided their
                    // bar started left of it.
                    if ((nextEtpuState & (1 << i)) != 0 && etpuChanLastX[i] < stopX)
                    {
                        int y = waveform.GetMaxValuesY() + (int)(chDelta2 * (i + 1));
                        g.DrawLine(_eTpuChanStateBitPen[i], etpuChanLastX[i], y, stopX, y); // if no final edge found, draw all the way to the END
                    }
                }
            }
        }

        /// <summary>
        /// Builds an AnalogWaveformDrawer covering the full scope width and this row's value band,
        /// with the current time window and effective value range. It then hands the pixel range to
        /// AnalogDataStorageMgr, which does the actual drawing.
        /// </summary>
        public void DrawOneAnalogWaveform(Graphics g, Pen pen, WaveformWindowButton waveform, int startX, int stopX)
        {
            ANALOG_NODE_NUM analogNum = (ANALOG_NODE_NUM)waveform.GetNodeNum();
            int analogInstance = waveform.Instance;
            int maxY = waveform.GetMaxValuesY();
            int minY = waveform.GetMinValuesY();
            
            waveform.GridLines.GetEffectiveMinMax(out bool isAutoScale, out float minValue, out float maxValue);
            // The height is minY - maxY because the Y of the minimum value is the larger screen
            // coordinate.
            Rectangle waveRect = new Rectangle(_scopeRect.Left, maxY, _scopeRect.Width, minY - maxY);
            AnalogWaveformDrawer drawer = new AnalogWaveformDrawer(g, pen, waveRect, _lftSideTime, _timeWidth, minValue, maxValue);
            int scopeChanNum = waveform.TargetIndex;

            AnalogDataStorageMgr.DrawOneAnalogWaveform(drawer, scopeChanNum, analogNum, analogInstance, startX, stopX);
        }

        /// <summary>
        /// Draws a variable as a step trace. The start node is the one at or before the left pixel,
        /// or else the first after it. The end node is the one at or after the right pixel, or else
        /// the last before it, in which case the final value is extended as a fake edge. Between
        /// the two it draws a horizontal line at each held value, then a vertical line to the next.
        /// </summary>
        public void DrawOneVariableWaveform(Graphics g, Pen pen, WaveformWindowButton waveform, int startX, int stopX)
        {
            // A negative node number is reported and nothing is drawn.
            if (waveform.GetNodeNum() < 0)
            {
                Gasket.Bug("Waveform-variable has disappered but still being asked to draw it???"); // this can happen when table columns lose their types
                return;
            }

            // drawing bounds near Y-axis
            int variableNum = waveform.GetNodeNum();
            int maxY = waveform.GetMaxValuesY();
            int minY = waveform.GetMinValuesY();
            float deltaY = minY - maxY;  // Y is backwards, because it's 0 at top   

            // get the current autoscale values
            waveform.GridLines.GetEffectiveMinMax(out bool isAutoScale, out float minV, out float maxV);
            if (maxV <= minV)
            {
                Gasket.Bug("Minv >= maxv, DrawOneVariableWaveform");
            }

            // lft point on scope's graph, find most-recent-edge to the left
            float value = 0;
            U96 curTime = GetTimeFromX((uint)startX);
            int lo = -1;
            U96 anonTime = null;
            // FKA_ST is set when the start node lies left of the window, which changes how its x
            // is computed below.
            bool FKA_ST = false;
            // lo receives the start node's index and anonTime its time; the index walk below
            // begins from lo.
            PASSFAIL result = Gasket.GetVariableStateByTime(waveform.TargetIndex, curTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, variableNum, ref lo, ref value, ref anonTime, false, out string ignored);
            if (result == PASSFAIL.FAIL)
            {
                // The fallback writes the found node's time straight into curTime.
                result = Gasket.GetVariableStateByTime(waveform.TargetIndex, curTime, GasketNodeRoundTime.GNRT_ROUND_LATER, variableNum, ref lo, ref value, ref curTime, false, out ignored);
                if (result == PASSFAIL.FAIL)
                {
                    // true for state machine discrete, when the model is not running, is OK
                    return;  // again, this can legit occur with those state machines, so I've recoded with mindfulness
                }
            }
            else
            {
                if (anonTime < _lftSideTime)
                {
                    FKA_ST = true;
                }
                curTime = anonTime;
            }

            // rht point on scope's graph, find most-recent-edge to the right
            U96 tmpTime = GetTimeFromX((uint)stopX);
            int hi = -1;
            float v2 = 0;
            U96 t2 = null;
            bool fakeFutureEdge = false;

            // hi receives the end node's index; the walk below runs until currIdx reaches it.
            if (Gasket.GetVariableStateByTime(waveform.TargetIndex, tmpTime, GasketNodeRoundTime.GNRT_ROUND_LATER, variableNum, ref hi, ref v2, ref t2, false, out ignored) != PASSFAIL.PASS)
            {
                // fail means final value
                result = Gasket.GetVariableStateByTime(waveform.TargetIndex, tmpTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, variableNum, ref hi, ref v2, ref t2, false, out ignored);
                if (result == PASSFAIL.FAIL)
                {
                    return;
                }
                // With no node past the right edge, the last known value is extended to the right.
                fakeFutureEdge = true;  // render the wave to the right edge of the scope, even if we're watching a stale value when the target system is not running
                Gasket.GetCurrentTime(out U96 nowTime);
                // The extension stops at the current simulation time if that comes before the
                // window's right edge.
                if (nowTime < tmpTime)
                {
                    tmpTime = nowTime;  // clip the wave to NOW, which gives us isReview spirit while paused
                }
            }
            else
            {
                tmpTime = t2;
            }
            // stopX becomes the end node's pixel, or the pixel for now or the window's right edge
            // when extending.
            stopX = (int)GetXFromTime(tmpTime);

            // set first two points, ending with initial pivot
            int x;
            if (FKA_ST)
            {
                // Mirrors the start node around the left edge: time2 is as far right of
                // _lftSideTime as the node is left of it, and its pixel is reflected back.
                // Example: left edge at 50 and time2 at 80 gives x = 20, 30 px left of the edge,
                // without converting a time earlier than _lftSideTime.
                var time2 = _lftSideTime + (_lftSideTime - curTime);
                x = 2 * _scopeRect.Left - (int)GetXFromTime(time2);
            }
            else
            {
                x = (int)GetXFromTime(curTime);
            }
            int y = maxY - (int)((value - minV) / (maxV - minV) * deltaY);
            // Clamps the scaled value into -4096..4096 so values far off the chart still yield
            // bounded pixel coordinates.
            y = MinMaxInt(-4096, y, 4096);

            U96 iterTime = new U96();

            // main loop, traverse display, calls to Gasket required
            int currIdx = lo;
            while (currIdx != hi)
            {
                float prev_val = value;
                // Each step advances currIdx and returns the next value and time; a failure inside
                // the known bounds is reported and ends the walk.
                if (Gasket.GetVariableState(waveform.TargetIndex, GasketNodeNextIndex.GNNI_NEXT, variableNum, ref currIdx, ref value, ref iterTime) == PASSFAIL.FAIL)
                {
                    Bug("Scope's analog paint loop entered with invalid bounds???");
                    break;
                }
                int tempx = x;
                int tempy = y;
                x = (int)GetXFromTime(iterTime);
                y = maxY - (int)((value - minV) / (maxV - minV) * deltaY);
                y = MinMaxInt(-4096, y, 4096);
                // Nothing is drawn when the next node lands on the same point.
                if (tempx != x || tempy != y)
                {
                    Pen graphPen = pen;
                    if (waveform.GetVariableDataType() == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
                    {
                        // Enumerated variables colour each horizontal segment by the value held
                        // along it, which is the previous value.
                        graphPen = GetVariableEnumPen((int)prev_val);
                    }
                    // Segments holding DN_INVALID_VALUE are left blank, and the vertical join is
                    // drawn only when both ends are valid.
                    if (prev_val != DN_INVALID_VALUE)
                    {
                        g.DrawLine(graphPen, tempx, tempy, x, tempy);
                    }
                    if ((prev_val != DN_INVALID_VALUE) && (value != DN_INVALID_VALUE))
                    {
                        g.DrawLine(pen, x, tempy, x, y);
                    }
                }
            } // end paint loop 

            // set final two points up to the right side of the waveform window
            if (fakeFutureEdge && (value != DN_INVALID_VALUE))
            {
                Pen graphPen = pen;
                if (waveform.GetVariableDataType() == DISCRETE_NODE_DATA_TYPES.DN_Enumerated)
                {
                    graphPen = GetVariableEnumPen((int)value);
                }
                g.DrawLine(graphPen, x, y, stopX, y);
            }
        }

        /// <summary>
        /// Draws horizontal gridlines across the row, but only when GetGridLineList returns 0.
        /// Lines are coloured by minor or major and by selection. Major lines, and lines forced to
        /// show a label, get a value label at the right edge.
        /// </summary>
        void DrawAnalogGrid(Graphics g, Font font, Brush brush, WaveformWindowButton waveform, bool isSelectedWaveform)
        {
            waveform.GridLines.GetEffectiveMinMax(out bool isAutoScale, out float actMin, out float actMax);
            Brush bBgndBrush = isSelectedWaveform ? _labelBgndSelBrush : _labelBgndUnsBrush;

            if (0 == waveform.GridLines.GetGridLineList(out var gridLines, out string minStr, out string maxStr))  // if an empty list, nothing to do
            {
                int lftX = waveform.WaveRect.Left;
                int rhtX = waveform.WaveRect.Right;

                foreach (GridLine gridLine in gridLines)
                {
                    // Pen choice covers the four minor/major and selected/unselected pairs; a line
                    // that is neither minor nor major gets null.
                    Pen gridPen = (!isSelectedWaveform && gridLine.IsMinor) ? _minorGridUnsPen : 
                                  (!isSelectedWaveform && gridLine.IsMajor) ? _majorGridUnsPen : 
                                  ((isSelectedWaveform && gridLine.IsMinor) ? _minorGridSelPen : 
                                  ((isSelectedWaveform && gridLine.IsMajor) ? _majorGridSelPen : null));

                    float v = gridLine.Value;
                    waveform.GetYFromVal(actMin, actMax, v, out int y);
                    g.DrawLine(gridPen, lftX, y, rhtX, y);

                    bool isMajor = gridLine.IsMajor;
                    bool isForceDisplayLabel = gridLine.IsForceDisplayLabel;
                    if (isMajor || isForceDisplayLabel)
                    {
                        bool isDiv = false;
                        bool isFont = (isMajor);
                        string labelStr = waveform.GetLabelStr(v, isFont, isDiv);

                        SizeF labelSz = g.MeasureString(labelStr, font);
                        float labelRhtX = rhtX - labelSz.Width / 2;
                        int labelTopY = y - (int)(labelSz.Height / 2);
                        // The label is centred on its line but held 1 px inside the row. Example:
                        // row 100 to 160, label height 14 and line at y=102 gives 95, clamped to
                        // 101.
                        labelTopY = MinMaxInt(waveform.WaveRect.Top + 1, labelTopY, waveform.WaveRect.Bottom - (int)labelSz.Height - 1);

                        // Places the label's right edge at the row's right edge. Example: rhtX 800
                        // and width 40 give labelRhtX 780 and a left x of 761.
                        int labelLftX = (int)(1 + labelRhtX - labelSz.Width / 2);
                        waveform.UpdateOneLabel(g, font, brush, bBgndBrush, labelStr, labelLftX, labelTopY);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a horizontal bar across the row at the waveform's value at the given time; if
        /// either the value lookup or the pixel conversion fails, nothing is drawn.
        /// </summary>
        void DrawHorizontalCursor(Graphics g, U96 time, Pen pen, WaveformWindowButton waveform, float min, float max)
        {
            if ((PASSFAIL)GetValueByTime(waveform, time, out float data) == PASSFAIL.PASS)
            {
                if ((PASSFAIL)waveform.GetYFromVal(min, max, data, out int valY) == PASSFAIL.PASS)
                {
                    int lft = waveform.WaveRect.Left;
                    int rht = waveform.WaveRect.Right;
                    g.DrawLine(pen, lft, valY, rht, valY);
                }
            }
        }

        /// <summary>
        /// True only when the row has behaviour verification turned on and behaviour data is
        /// reported available for its node.
        /// </summary>
        bool IsDoDrawBehaviorData(int scopeChanNum)
        {
            int nodeNum = _displayedWaveforms[scopeChanNum].GetNodeNum();
            if (!_displayedWaveforms[scopeChanNum].IsShowBehaviorVerification)
            {
                return false;
            }
            Gasket.GetNodeBehaviorAvailable(_displayedWaveforms[scopeChanNum].TargetIndex, (NODE_NUM)nodeNum, out bool isAvail);
            return isAvail;
        }

        // same legend as before, but we don't need to "unpack" new Pen or Brush every time its used
        public static Pen GetVariableEnumPen(int val)
        {
            // C# % keeps the sign of the dividend, so negative values are shifted back into range.
            // Example: with a count of 8, -3 % 8 is -3, giving index 5.
            int penLegendIdx = (val % VARIABLE_ENUM_COLOR_CNT);
            if (penLegendIdx < 0)
            {
                penLegendIdx += VARIABLE_ENUM_COLOR_CNT;
            }
            return _enumPenAndBrush[penLegendIdx].Pen;
        }

        public static Brush GetVariableEnumBrush(int val)
        {
            // Uses the same index mapping as the pen, so a value's brush and pen share one colour
            // entry.
            int penLegendIdx = (val % VARIABLE_ENUM_COLOR_CNT);
            if (penLegendIdx < 0)
            {
                penLegendIdx += VARIABLE_ENUM_COLOR_CNT;
            }
            return _enumPenAndBrush[penLegendIdx].Brush;
        }

        // Return pixel x form 'this.cursorTime[VerticalCursor]'
        // Adjust x if the cursor is not within visible range.
        // Return -1 if VerticalCursor.Context cursor is not within visible range.
        int GetVerticalCursorX(VerticalCursor verticalCursor)
        {
            // Right edge time of the visible window, used to pin the left and right cursors.
            U96 rhtSideTime = _lftSideTime + _timeWidth;
            U96 cursorTime;
            int x;

            if (verticalCursor == VerticalCursor.Left)
            {
                cursorTime = _lftCursorTime;
            }
            else if (verticalCursor == VerticalCursor.Right)
            {
                cursorTime = _rhtCursorTime;
            }
            else if (verticalCursor == VerticalCursor.Context)
            {
                int contextX = -1;
                if (TabPageMgr.GetContextTime(out cursorTime) == PASSFAIL.PASS)
                {
                    U96 lftsideTime = _lftSideTime + _timeWidth;
                    // MinMaxU96 clamps into the inclusive window; equality means the context time
                    // was already inside it.
                    if (cursorTime == MinMaxU96(_lftSideTime, cursorTime, lftsideTime))
                    {
                        contextX = (int)GetXFromTime(cursorTime);
                    }
                }
                return contextX;
            }
            else
            {
                Gasket.Bug("Invalid vertical cursor type");
                return -1;
            }

            // Off-screen cursor times are pinned to the scope's first pixel or to its last pixel,
            // Right - 1.
            if (cursorTime <= _lftSideTime)
            {
                x = _scopeRect.Left;
            }
            else if (cursorTime >= rhtSideTime)
            {
                x = _scopeRect.Right - 1;
            }
            else
            {
                x = (int)GetXFromTime(cursorTime);
            }

            return x;
        }

        // Convert pixel x to time
        U96 GetTimeFromX(uint x)
        {
            // Fraction of the scope width, with the width held at least 1 to avoid dividing by
            // zero. Example: Left 50, Right 850 and x 450 give 0.5, so the result is the left time
            // plus half the time width.
            double ratio = x - _scopeRect.Left;
            ratio /= Math.Max(_scopeRect.Right - _scopeRect.Left, 1);
            return _timeWidth.GetRatio(ratio) + _lftSideTime;
        }

        // Convert time to pixel x
        uint GetXFromTime(U96 time)
        {
            // The inverse mapping: the offset from the left time as a fraction of the time width,
            // times the pixel width, truncated. Example: halfway with an 800-px scope at Left 50
            // gives 450.
            int width = _scopeRect.Right - _scopeRect.Left;

            time -= _lftSideTime;

            uint x = (uint)(time.GetRatio(ref _timeWidth) * width);
            return (uint)_scopeRect.Left + x;
        }

        /// <summary>
        /// This window is always saved to the project when closed.
        /// </summary>
        public override bool IsSaveToProjectWhenClosed()
        {
            return true;
        }
    }
}

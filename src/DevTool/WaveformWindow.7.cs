/*
 * Lays out and drives the waveform page: a scope rectangle of stacked signal rows, three rows of
 * time labels under it, a toolbar strip above it, and horizontal and vertical scroll bars.
 * Controls are found by their MOUSE_PROXIMITY tag, by scanning the tab page's control list each
 * time, so layout code depends on every tagged button and label being present. BuildWindow
 * computes the scope rectangle first; label, scroll bar and row positions are all derived from it,
 * and it is rerun after resizes and row changes. The cursor fields (_lftCursorTime,
 * _rhtCursorTime, _selVerticalCursor) and the selected row index _selWaveformIndex are shared by
 * the layout, menu-update, run-caption and keyboard snap code. Snapping asks Gasket for the
 * previous or next recorded change on the selected row and then moves the chosen cursor there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    public partial class WaveformWindow :  TabPageInfo, IDisposable
    {
        //
        //Context Methods...
        //
        public ClickButtonEx GetClickButton(MOUSE_PROXIMITY proximity)
        {
            // Linear scan of the tab page's controls; the first ClickButtonEx whose proximity
            // matches wins. If none matches, Gasket.Bug is called and null is returned, so callers
            // that set Location straight away would throw NullReferenceException.
            Control found = null;

            foreach (Control c in _tabPage.Controls)
            {
                ClickButtonEx tmp = c as ClickButtonEx;
                if (tmp != null && tmp.GetProximity() == proximity)
                {
                    found = tmp;
                    break;
                }
            }
            if (found == null)
            {
                Gasket.Bug("Unable to find click button?");
            }

            return found as ClickButtonEx;
        }

        public LabelEx GetLabel(MOUSE_PROXIMITY proximity)
        {
            // Same first-match scan as GetClickButton, but for LabelEx controls, with the same
            // null result when no label carries the requested proximity.
            Control found = null;

            foreach (Control c in _tabPage.Controls)
            {
                LabelEx tmp = c as LabelEx;
                if (tmp != null && tmp.GetProximity() == proximity)
                {
                    found = tmp;
                    break;
                }
            }
            if (found == null)
            {
                Gasket.Bug("Unable to find Label?");
            }

            return found as LabelEx;
        }

        public void RestoreDefault()
        {
            // Time display goes back to microseconds, with 1 leading and 3 trailing digits; these
            // are the static settings that UpdateDllTimeSettings later pushes to Gasket.
            DisplayClocks = false;
            ClkTargetIndex = 0;
            TimeUnitSelect = TimeUnits.TimeUnitsUs;
            TimeLeadingDigits = 1;
            TimeTrailingDigits = 3;
            // Every target in the project has its clock, thread and angle log groups switched on,
            // so all three kinds of data are logged again after a restore.
            foreach (int targetIndex in ProjectFile.GetTargetIntList())
            {
                //Set the clock to on.                 
                Gasket.EnableDisableLogGroup(targetIndex, NODE_GROUP.TCRCLK_NODE_GROUP, true);

                //Set the Thread to on.                
                Gasket.EnableDisableLogGroup(targetIndex, NODE_GROUP.THREAD_NODE_GROUP, true);

                //Set the Angles to on.                
                Gasket.EnableDisableLogGroup(targetIndex, NODE_GROUP.ANGLE_NODE_GROUP, true);
            }
            // Every row slot is reset, visible or not, because the loop runs over all
            // NUM_WAVEFORMS entries.
            for (int i = 0; i < NUM_WAVEFORMS; i++)
            {
                _displayedWaveforms[i].Reset();
            }
       }

        public PASSFAIL SetWidthAndCursors(BrateRen.U96 lft, BrateRen.U96 width, BrateRen.U96 lftCursor, BrateRen.U96 rhtCursor)
        {
   
            _lftSideTime = lft;
            _timeWidth = width;
            _lftCursorTime = lftCursor;
            _rhtCursorTime = rhtCursor;
            // The four fields are stored first because ScrollHorz reads them when it applies the
            // SB_ZOOM step; the result is always PASS.
            ScrollHorz(SB_ZOOM, false);

            return PASSFAIL.PASS;
        }

        public PASSFAIL AddOneLegacyWaveform(int targetIndex, string name)
        {
            PASSFAIL rc = PASSFAIL.FAIL;
            WaveformWindowButton selButton;
            const PASSFAIL PASS = PASSFAIL.PASS;
            // The call fails when there is no free (off) row, and then nothing is added and FAIL
            // is returned. Otherwise selButton is the free row that will receive the signal.
            if (FindFirstOffChannel(out selButton) == PASS)
            {
                //Check REAL and VECTOR THEN USE 
                var digitalNodeList = Gasket.GetDigitalNodeData(targetIndex);
                foreach (var u in digitalNodeList)
                {
                    if (u.Name == name)
                    {
                        string builtInName = null;
                        NODE_NUM nodeNum = u.NodeNum;
                        // A vector-override entry shares its node number with a plain entry. The
                        // plain entry's name is looked up as the built-in name. For example, an
                        // override named "X" on node 7 takes the name of the non-override entry on
                        // node 7.
                        if (u.IsVectorOverride)
                        {
                            foreach (var v in digitalNodeList)
                            {
                                if (nodeNum == v.NodeNum && (!v.IsVectorOverride))
                                {
                                    builtInName = v.Name;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            builtInName = name;
                        }
                        // No plain entry exists for an override's node number. The break leaves
                        // the loop with rc still FAIL, and the free row is left untouched.
                        if (builtInName == null)
                        {
                            Gasket.Bug("Problems converting a legacy signal");
                            break;
                        }
                        // New rows start with the default channel state mask; a background entry
                        // is added and the trace is marked dirty, because this path never runs
                        // during startup.
                        uint etpuChanStateMask = DEFAULT_ETPU_CHANNEL_MASK;

                        //Not during startup
                        bool isAddBackground = true;
                        bool isMakeTraceDirty = true;
                        // Both the resolved built-in name and the caller's name are passed, so for
                        // a non-override signal the two strings are equal.
                        selButton.SetToDigital(targetIndex, nodeNum, builtInName, name, etpuChanStateMask, isAddBackground, isMakeTraceDirty);
                        rc = PASSFAIL.PASS;
                        break;
                    }
                }
            }

            return rc;
        }

        string GetBuiltInName(List<Gasket.DigitalNodeDataHolder> digitalNodeList, NODE_NUM nodeNum)
        {
            // Returns the name of the first non-override entry with this node number, or null when
            // only override entries, or none, use it.
            foreach (var u in digitalNodeList)
            {
                if ((!u.IsVectorOverride)  && nodeNum == u.NodeNum)
                {
                   return u.Name;
                }
            }

            return null;
        }

        public void PostVectorReloadFixup(int targetIndex)
        {
            // The node list is read once and filtered down to override entries, so the per-row
            // loop below only compares names against overrides.
            List<Gasket.DigitalNodeDataHolder> digitalNodeList = Gasket.GetDigitalNodeData(targetIndex);
            List<Gasket.DigitalNodeDataHolder> vectorOverrideOnly = new List<Gasket.DigitalNodeDataHolder>();
            foreach (var u in digitalNodeList)
            {
                if (u.IsVectorOverride)
                {
                    vectorOverrideOnly.Add(u);
                }
            }

            // Hidden rows are included, so signals scrolled out of view are fixed up too.
            foreach (var waveform in GetWaveformNameList(IncludeHiddenWaveforms.Yes))
            {
                // Only digital rows marked as vector overrides on this target are rebound; every
                // row, whatever its kind or target, still gets UpdateNodeName at the bottom of the
                // loop.
                if (waveform.IsDigital && waveform.VectorOverride && waveform.TargetIndex == targetIndex)
                {
                    bool found = false;
                    string builtInName = null;
                    {
                        string waveformName = waveform.Text;
                        foreach (var u in vectorOverrideOnly)
                        {
                            // Names are matched case-insensitively, so "Foo" on a row finds "FOO"
                            // in the reloaded list.
                            if (!AshUtil.StrEqualsCaseIgnore(u.Name, waveformName))
                            {
                                continue;
                            }
                            found = true;
                            // A match whose node number is unchanged still counts as found, so the
                            // row keeps its override status.
                            if (waveform.GetNodeNum() == ((int)u.NodeNum))
                            {//Nothing to do
                                continue;
                            }
                            //The node num changed fixup const name and tooltip
                            builtInName = GetBuiltInName(digitalNodeList,u.NodeNum);
                            if (AshUtil.IsValidStr(builtInName))
                            {
                                waveform.SetNodeNum((int)u.NodeNum, builtInName);
                                waveform.MakeToolTipString();
                            }
                        }
                        if (!found)
                        {//Remove the vector override-ness from this sucker.
                            // The override name has disappeared. The row is realiased to the
                            // built-in name of the node number it already holds.
                            builtInName = GetBuiltInName(digitalNodeList, ((NODE_NUM)waveform.GetNodeNum()));
                            waveform.SetAlias(builtInName, true);
                            
                        }
                    }
                }

                waveform.UpdateNodeName();
            }


        }
        //
        //Event Handler Methods...
        //
        public override void Refresh(RefreshType refreshType)
        {
            // RefreshType.NoRefresh does nothing at all: no scrolling, no button updates and no
            // repaint.
            if (refreshType == RefreshType.NoRefresh)
            {
                return;
            }
            // Auto-scroll moves the view only while a run is in progress or on the refresh that
            // reports stopping, so a paused view stays where the user left it.
            if (_autoScrollCheckBox.Checked)
            {
                if ((RunMgr.IsSimulationRunning || refreshType == RefreshType.Stopping))
                {
                    ScrollHorz(7, true);
                }
            }
            // Button and menu enable states follow the selected row and the context time on every
            // real refresh.
            EnableDisableAllAutoRangeButtons();

            // Only the scope rectangle is invalidated, leaving toolbar and labels unpainted.
            // Update then forces the repaint to happen now rather than when the message queue gets
            // to it.
            _tabPage.Invalidate(_scopeRect);
            _tabPage.Update();
        }
        public override void ContextChanged(TraceData traceData, bool isTimeChanged)
        {
            // Context changes are ignored during a run, so auto-scroll is not fought by
            // re-centering; a null trace also returns early.
            if (traceData == null || RunMgr.IsSimulationRunning)
            {
                return;
            }
            BrateRen.U96 contextTime = traceData.GetTime();
            PutTimeIntoView(contextTime, Align.Center);
        }
        public static void UpdateDllTimeSettings()
        {
            // The settings are static, so one call applies the same unit and digit counts for
            // every waveform page.
            Gasket.SetTimeDisplaySettings(TimeUnitSelect, TimeLeadingDigits, TimeTrailingDigits);
        }
        public void BuildWindow(int firstChanNum, bool isLockFirstChan)
        {
            // Worked layout example: tab height 400 and label font height 13 give scope_bot 398,
            // row1Text 385, row2Text 370 and row3Text 355. Row 1 is the bottom label row and row 3
            // the top one, each 2 pixels apart.
            const int CONTROL_OVERLAP = 2;
            int scopeWindowHeight = _tabPage.Height;
            int scopeWindowWidth = _tabPage.Width;

            int scope_left = _chan_width;
            int scope_width = scopeWindowWidth - scope_left - CONTROL_OVERLAP - SCROLL_VERT_WIDTH;
            int scope_top = 24;
            int scope_bot = scopeWindowHeight - CONTROL_OVERLAP;

            int scrollLeft = scopeWindowWidth - SCROLL_VERT_WIDTH - CONTROL_OVERLAP;

            // Leaves room for three button heights, each followed by a 2-pixel gap, above the
            // bottom edge; the home and end buttons sit at this height.
            int scrollBottom = scope_bot - BTN_HEIGHT - CONTROL_OVERLAP - BTN_HEIGHT - CONTROL_OVERLAP - BTN_HEIGHT - CONTROL_OVERLAP;

            int text_height = GetLabel(MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME).Font.Height;

            int row1Text = scope_bot - text_height;
            int row2Text = row1Text - CONTROL_OVERLAP - text_height;
            int row3Text = row2Text - CONTROL_OVERLAP - text_height;

            // The horizontal scroll bar sits at the higher of the bottom label row and
            // scrollBottom, so it never overlaps either one.
            int scrollHorzTop = Math.Min(row1Text, scrollBottom);
            // The scope stops 3 pixels above the scroll bar, since CONTROL_OVERLAP / 2 is integer
            // division and gives 1.
            int scope_bot2 = scrollHorzTop - CONTROL_OVERLAP - CONTROL_OVERLAP / 2;




            //
            // The scope_left, scope_top, scope_width and scope_height delimit the actual scope
            //
            _scopeRect.Location = new Point(scope_left, scope_top);
            _scopeRect.Width = scope_width;
            _scopeRect.Height = scope_bot2 - scope_top;
            // Labels form three columns at the left edge, one third and two thirds of the scope
            // width. For example, a width of 900 puts them at scope_left, +300 and +600.
            GetLabel(MOUSE_PROXIMITY.TEXT_LEFT_EDGE_TIME).Location = new Point(scope_left, row3Text);
            GetLabel(MOUSE_PROXIMITY.TEXT_MOUSE).Location = new Point(scope_left + scope_width / 3, row3Text);
            GetLabel(MOUSE_PROXIMITY.TEXT_RIGHT_EDGE_TIME).Location = new Point(scope_left + (scope_width * 2 / 3), row3Text);

            GetLabel(MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME).Location = new Point(scope_left, row1Text);
            GetLabel(MOUSE_PROXIMITY.TEXT_DELTA_TIME).Location = new Point(scope_left + scope_width / 3, row1Text);
            GetLabel(MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME).Location = new Point(scope_left + (scope_width * 2 / 3), row1Text);

            GetLabel(MOUSE_PROXIMITY.TEXT_DATA_START).Location = new Point(scope_left, row2Text);
            GetLabel(MOUSE_PROXIMITY.TEXT_CONTEXT_TIME_TEXT).Location = new Point(scope_left + scope_width / 3, row2Text);
            GetLabel(MOUSE_PROXIMITY.TEXT_CURRENT_TIME).Location = new Point(scope_left + (2 * scope_width / 3), row2Text);

            int horizontalOverrun = 0;
            // FAIL means the auto-scroll checkbox ended at or past the page's right edge. The
            // second call shifts everything left by the overrun measured on the first pass, and
            // its own result is ignored.
            if (PositionTopButtons(scope_left, ref horizontalOverrun) == PASSFAIL.FAIL)
            {
                // horizontalOverrun is how much we moved to the left to keep the rightmost
                // controls from being off the window.  Must run this function twice because
                //  we don't have the height available to us on the first pass.
                PositionTopButtons(scope_left, ref horizontalOverrun);
            }

            //We use the original column  for both of these 
            GetClickButton(MOUSE_PROXIMITY.BTN_HOME).Location = new Point(_scopeRect.Left, scrollBottom);
            // The end button sits 25 pixels in from the scope's right edge; the horizontal scroll
            // bar fills the gap between it and the home button.
            GetClickButton(MOUSE_PROXIMITY.BTN_END).Location = new Point(_scopeRect.Right - 25, scrollBottom);

            // With isLockFirstChan the caller's row becomes the top row. Otherwise the current top
            // row is kept, which is why callers that changed it via SetFirstChan pass -1 and
            // false.
            int firstWaveformIndex = (isLockFirstChan ? firstChanNum : GetTopVisibleWaveformIndex());

            int num_viewable_waveforms = CalculalateNumViewableWaveforms(firstWaveformIndex);

            num_viewable_waveforms = num_viewable_waveforms + 1 - 1;
            
            // The scroll bar starts 25 pixels after the scope's left edge and is 51 pixels
            // narrower than the scope, leaving space for the home and end buttons.
            _scrollHorz.SetBounds(scope_left + 25, scrollHorzTop, scope_width - 25 - 25 - 1, SCROLL_HORZ_HEIGHT);





            // The horizontal bar is recentred at 5000 of a 0 to 10000 range on every rebuild, so
            // its thumb position never holds an absolute time.
            _isScrollEvent = false;
            _scroll_horz_position = 5000;
            _scrollHorz.Minimum = 0;
            _scrollHorz.Maximum = 10000;
            _scrollHorz.Value = _scroll_horz_position;
            _scrollHorz.SmallChange = 1;
            _scrollHorz.LargeChange = 2;
            _scrollVert.SetBounds(scrollLeft, scope_top, SCROLL_VERT_WIDTH, scope_bot2 - scope_top);
            // Value encodes the top row as top index plus the viewable count. Example: 5 viewable
            // rows with row 3 on top gives Value 8.
            _scrollVert.Minimum = num_viewable_waveforms;
            _scrollVert.Maximum = NUM_WAVEFORMS + num_viewable_waveforms - 1;
            _scrollVert.SmallChange = 1;
            // LargeChange equals the viewable count, so a page click moves one screenful. In
            // WinForms the user can reach at most Maximum - LargeChange + 1, which is
            // NUM_WAVEFORMS here, so the top row can go no lower than NUM_WAVEFORMS minus the
            // viewable count.
            _scrollVert.LargeChange = Math.Max(1, num_viewable_waveforms);
            // The last visible index is clamped to the range 0 to NUM_WAVEFORMS - 1, so a top row
            // near the end cannot index past the array.
            int lastWaveformIndex = AshUtil.MinMaxInt(0, (firstWaveformIndex + num_viewable_waveforms - 1), (NUM_WAVEFORMS - 1));
            if (num_viewable_waveforms == 0)
            {
                firstWaveformIndex = 0;
                lastWaveformIndex = 0;
            }
            _scrollVert.Value = firstWaveformIndex + num_viewable_waveforms;

            MyToolTip.SetToolTip(_scrollHorz, toolTipHorizontalScrollStr);
            MyToolTip.SetToolTip(_scrollVert, toolTipVerticalScrollStr);



            //
            // Set the individual waveforms and their scope rect locations...
            //
            const int chan_left = 4;
            int chan_top = 0;
            // Rows outside the first-to-last range are hidden. Visible rows are stacked from the
            // scope top by adding up their heights. Example: heights 40 and 60 give window spans
            // scopeTop+0 to +40 and scopeTop+40 to +100.
            for (int i = 0; i < NUM_WAVEFORMS; i++)
            {
                bool isInvisible = (i < firstWaveformIndex || i > lastWaveformIndex);
                _displayedWaveforms[i].Visible = !isInvisible;
                if (!isInvisible)
                {
                    bool isActiveChan = (i == _selWaveformIndex);
                    int chan_bot = chan_top + _displayedWaveforms[i].WaveformHeight;
                    int chan_win_top = chan_top + _scopeRect.Top;
                    int chan_win_bot = chan_bot + _scopeRect.Top;
                    _displayedWaveforms[i].MoveWindow(chan_left, chan_win_top, _chan_width - SCROLL_HORZ_HEIGHT, chan_win_bot, _scopeRect, isActiveChan);
                    // The scope's left edge was set from _chan_width at the top of this method;
                    // Gasket.Bug reports any mismatch between the two.
                    if (_chan_width != _scopeRect.Left)
                    {
                        Gasket.Bug("_chan_width !=  _scopeRect.Left");
                    }
                    chan_top = chan_bot;
                }
            }
            // The whole page is invalidated, not just the scope, because labels, buttons and
            // scroll bars may all have moved.
            _tabPage.Invalidate();
        }

        private PASSFAIL PositionTopButtons(int scope_left, ref int horizontalOverrun)
        {
            // Buttons are 27 pixels apart, with BTN_BIG_GAP added between groups; the swap and
            // find-cursor buttons use 30-pixel steps instead.
            const int BTN_STEP = 27;
            int xOrigin = 1;
            // Example: scope_left 150 with a first-pass overrun of 30 starts the strip at 120. The
            // start is clamped to 1, so an overrun larger than scope_left cannot push buttons past
            // the left edge.
            int xStart = scope_left -  horizontalOverrun;
            if (xStart < 1)
            {
                xStart = 1;
            }
            GetClickButton(MOUSE_PROXIMITY.BTN_SETUP).Location = new Point(xStart, xOrigin);
            // The xStart += inside each Point both advances the position and uses the new value,
            // so each button lands one step right of the previous one.
            GetClickButton(MOUSE_PROXIMITY.BTN_HELP).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_CONTEXT_BACK).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_CONTEXT_FORWARD).Location = new Point(xStart += BTN_STEP, xOrigin);

            xStart += BTN_BIG_GAP;
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_VIEW).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_CURSORS).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_IN).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_OUT).Location = new Point(xStart += BTN_STEP, xOrigin);

            xStart += BTN_BIG_GAP;
            GetClickButton(MOUSE_PROXIMITY.BTN_TIME_AUTO).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_TIME_ZOOM_CURSORS).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_TIME_ZOOM_OUT).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_TIME_ZOOM_IN).Location = new Point(xStart += BTN_STEP, xOrigin);

            xStart += BTN_BIG_GAP;
            GetClickButton(MOUSE_PROXIMITY.BTN_SNAP_LEFT).Location = new Point(xStart += BTN_STEP, xOrigin);

            GetClickButton(MOUSE_PROXIMITY.BTN_SNAP_SWAP).Location = new Point(xStart += 30, xOrigin);

            GetClickButton(MOUSE_PROXIMITY.BTN_FIND_CURSORS).Location = new Point(xStart += 30, xOrigin);

            GetClickButton(MOUSE_PROXIMITY.BTN_SNAP_RIGHT).Location = new Point(xStart += BTN_STEP, xOrigin);

            xStart += BTN_BIG_GAP;
            GetClickButton(MOUSE_PROXIMITY.BTN_RUN_TO_LEFT_VERT_CURSOR).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_RUN_TO_CONTEXT_VERT_CURSOR).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_RUN_TO_RIGHT_VERT_CURSOR).Location = new Point(xStart += BTN_STEP, xOrigin);

            xStart += BTN_BIG_GAP;
            GetClickButton(MOUSE_PROXIMITY.BTN_RUN_FOREVER).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_RESET_AND_RUN_FOREVER).Location = new Point(xStart += BTN_STEP, xOrigin);
            GetClickButton(MOUSE_PROXIMITY.BTN_PAUSE).Location = new Point(xStart += BTN_STEP, xOrigin);

            xStart += BTN_BIG_GAP;

            int context_or_ok_label_height = GetLabel(MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME).Height;

            _autoScrollCheckBox.Location = new Point(xStart += BTN_STEP, xOrigin);
            // Width 1 is a placeholder and the height matches the label height; AutoSize then
            // sizes the checkbox to its text, and that sets the Right edge measured below.
            _autoScrollCheckBox.Size = new Size(1, context_or_ok_label_height);
            _autoScrollCheckBox.AutoSize = true;

            // The overrun is measured from the checkbox because it is the rightmost control.
            // Example: Right 1030 on a page 1000 wide gives 30, which is returned as FAIL.
            horizontalOverrun = (_autoScrollCheckBox.Right - _tabPage.Width);
            return (horizontalOverrun >= 0) ? PASSFAIL.FAIL : PASSFAIL.PASS;

        }

        private int CalculalateNumViewableWaveforms(int firstWaveformIndex)
        {
            int num_viewable_waveforms = 0;
            int totalHeight = 0;
            // Rows are counted from the first index while their running height total still fits.
            // Example: scope height 200 and rows of 80 give totals 80, 160 and 240, so 2 rows fit.
            for (int i = 0; i < NUM_WAVEFORMS; i++)
            {
                if (i >= firstWaveformIndex)
                {
                    totalHeight += _displayedWaveforms[i].WaveformHeight;
                    if (totalHeight > _scopeRect.Height)
                    {
                        break;
                    }
                    num_viewable_waveforms++;
                }
            }

            if (num_viewable_waveforms == 0)
            {
                // The count is at least 1, so a top row taller than the scope is still shown,
                // clipped, and the vertical scroll bar keeps a nonzero range.
                num_viewable_waveforms = 1;
            }
            return num_viewable_waveforms;
        }

        private void EnableDisableAllAutoRangeButtons()
        {
            // Every enable and visible state below follows the selected row, _selWaveformIndex.
            WaveformWindowButton w = _displayedWaveforms[_selWaveformIndex];
            bool enableMinMaxView = w.IsEnableAutoRange(AUTO_MIN_MAX.VIEW);
            bool autoMinMaxVerticalCursors = w.IsEnableAutoRange(AUTO_MIN_MAX.VERTICAL_CURSORS);
            bool enableAutoBufferCheckBox = w.IsEnableAutoRange(AUTO_MIN_MAX.BUFFER);
            bool isAnalogOrVar = w.IsAnalog || w.IsVariable;
            BrateRen.U96 contextLocal;
            // Run-to-context is enabled only when TabPageMgr reports a context time; the time
            // value itself is not used here.
            bool isContextConfigure = (TabPageMgr.GetContextTime(out contextLocal) == PASSFAIL.PASS);
            
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_VIEW).Enabled = enableMinMaxView;
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_AUTO_CURSORS).Enabled = autoMinMaxVerticalCursors;
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_IN).Enabled = isAnalogOrVar;
            GetClickButton(MOUSE_PROXIMITY.BTN_MIN_MAX_ZOOM_OUT).Enabled = isAnalogOrVar;
            GetClickButton(MOUSE_PROXIMITY.BTN_RUN_TO_CONTEXT_VERT_CURSOR).Enabled = isContextConfigure;


            _form.autoMinMaxViewToolStripMenuItem.Enabled = enableMinMaxView;
            _form.autoMinMaxCursorsToolStripMenuItem.Enabled = autoMinMaxVerticalCursors;
            _form.autoMinMaxBufferToolStripMenuItem.Enabled = enableAutoBufferCheckBox;

            _form.autoMinMaxViewPopupMenuItem.Enabled = enableMinMaxView;
            _form.autoMinMaxCursorsPopupMenuItem.Enabled = autoMinMaxVerticalCursors;
            _form.autoMinMaxBufferPopupMenuItem.Enabled = enableAutoBufferCheckBox;


            string analogOrDigitalStr;
            
            // Auto min/max menu items are hidden for digital and off rows and shown for all
            // others. The same choice picks the word used in the equalize-heights caption.
            if (w.IsDigital || w.IsOff)
            {
                _form.autoMinMaxViewToolStripMenuItem.Visible = false;
                _form.autoMinMaxCursorsToolStripMenuItem.Visible = false;
                _form.autoMinMaxBufferToolStripMenuItem.Visible = false;
                _form.autoMinMaxViewPopupMenuItem.Visible = false;
                _form.autoMinMaxCursorsPopupMenuItem.Visible = false;
                _form.autoMinMaxBufferPopupMenuItem.Visible = false;
                analogOrDigitalStr = (w.IsOff ? "Off" : "Digital");
            }
            else
            {

                _form.autoMinMaxViewToolStripMenuItem.Visible = true;
                _form.autoMinMaxCursorsToolStripMenuItem.Visible = true;
                _form.autoMinMaxBufferToolStripMenuItem.Visible = true;
                _form.autoMinMaxViewPopupMenuItem.Visible = true;
                _form.autoMinMaxCursorsPopupMenuItem.Visible = true;
                _form.autoMinMaxBufferPopupMenuItem.Visible = true;
                analogOrDigitalStr = "Analog and Discrete";
            }
            

            // Example: with an analog row selected, the caption reads "Equalize Analog and
            // Discrete Heights".
            _form.equalizeHeightsPopupMenuItem.Text = "Equalize " + analogOrDigitalStr + " Heights";
            _form.equalizeHeightsPopupMenuItem.ToolTipText = "Adjust the heights of all the " + analogOrDigitalStr + " waveforms " + NL
                                                             + "such that they are all equal to the selected " + NL
                                                             + "'" + w.Text + "'  waveform.";

            // The popup item's check mark and tooltip both mirror the checkbox, and the tooltip
            // describes what selecting it would do next.
            _form.enableDisableAutoScrollPopupMenuItem.Checked = _autoScrollCheckBox.Checked;
            string enableDisabledStr = (_autoScrollCheckBox.Checked ? "Enabled" : "Disabled");
            string enableDisableActionStr = (_autoScrollCheckBox.Checked ? "Select this option to DISABLE auto-scrolling " + NL
                                                                           + "such that the waveforms will stays at a time range, " + NL
                                                                           + "regardless of whether not the most recent data is visible."
                                                                    : "Select this option to ENABLE auto-scrolling " + NL
                                                                           + "such that the waveforms automatically scrolls, " + NL
                                                                           + "thus keeping the most recent data visible.");

            _form.enableDisableAutoScrollPopupMenuItem.ToolTipText = "Auto-Scroll is currently " + enableDisabledStr + NL + enableDisableActionStr;
        }

        
        private void GetLeftContextRght(
        out string lftCursorRunMenuStr, out string contextTimeRunMenuStr, out string rhtCursorRunMenuStr, 
        out string lftCursorRunToolTipStr, out string contextCursorRunToolTipStr, out string rhtCursorRunToolTipStr, 
        out bool enableRunMenuItems, out bool enableRunContextMenuItems)
        {
            const string lft_original_menu = "Run to Left Cursor Time", context_original_menu = "Run to the Context Time", rht_original_menu = "Run to Right Cursor Time";
            const string lft_original_tool_tip = "Run to Left Cursor Time", context_original_tip = "Run to the Context Time", rht_original_tip = "Run to Right Cursor Time";

            // Outputs start as plain captions with both enable flags false. That is the result
            // whenever a run is in progress or the current time cannot be read.
            lftCursorRunMenuStr = lft_original_menu;
            contextTimeRunMenuStr = context_original_menu;
            rhtCursorRunMenuStr = rht_original_menu;


            lftCursorRunToolTipStr = lft_original_tool_tip;
            contextCursorRunToolTipStr = context_original_tip;
            rhtCursorRunToolTipStr = rht_original_tip;
            enableRunContextMenuItems = false;
            enableRunMenuItems = false;

            BrateRen.U96 current;
            if ((!RunMgr.IsSimulationRunning) && Gasket.GetCurrentTime(out current) == PASSFAIL.PASS)
            {   //If runnable...then add more detail to strings
                enableRunMenuItems = true;

                {//Modify the strings so they fit the description of what will happen based on where the current simulation run time is...
                    BrateRen.Clock_String dummy = new BrateRen.Clock_String();
                    // A target at or before the current simulation time can only be reached by
                    // restarting. Example: current time 5 ms and left cursor 3 ms gives "Reset and
                    // Run to Left Cursor Time".
                    if (_lftCursorTime <= current)
                    {
                        lftCursorRunMenuStr = "Reset and " + lftCursorRunMenuStr;
                        lftCursorRunToolTipStr = "Reset and " + lftCursorRunToolTipStr;
                    }
                    if (_rhtCursorTime <= current)
                    {
                        rhtCursorRunMenuStr = "Reset and " + rhtCursorRunMenuStr;
                        rhtCursorRunToolTipStr = "Reset and " + rhtCursorRunToolTipStr;

                    }
                    BrateRen.U96 contextLocal;
                    // The context caption changes only when a context time exists, and then it
                    // also sets enableRunContextMenuItems.
                    if ((TabPageMgr.GetContextTime(out contextLocal) == PASSFAIL.PASS))
                    {
                        enableRunContextMenuItems = true;
                        if (contextLocal <= current)
                        {
                            contextTimeRunMenuStr = "Reset and " + contextTimeRunMenuStr;
                            contextCursorRunToolTipStr = "Reset and " + contextCursorRunToolTipStr;
                        }
                        string timeStr = contextLocal.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
                        contextCursorRunToolTipStr = contextCursorRunToolTipStr + ", " + timeStr;
                    }


                    // Tooltips, but not menu captions, get the target time in default units after
                    // a comma.
                    string timeStr1 = _lftCursorTime.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
                    string timeStr2 = _rhtCursorTime.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
                    lftCursorRunToolTipStr = lftCursorRunToolTipStr + ", " + timeStr1;
                    rhtCursorRunToolTipStr = rhtCursorRunToolTipStr + ", " + timeStr2;
                }
            }

        }

        /// <summary>
        /// This makes the channel identified by makeVisibleWaveformIndex fully visible by changing
        /// the index of the first channel as necessary. If there is no action necessary...the waveform
        /// in question is already visible, then the view will not be changed.
        /// </summary>
        /// <param name="makeVisibleWaveformIndex"></param>
        private void MakeWaveformFullyVisible(int makeVisibleWaveformIndex)
        {
            // The top row is already the requested one, so only a repaint is needed.
            if (makeVisibleWaveformIndex == GetTopVisibleWaveformIndex()) { _tabPage.Invalidate(); return; }
            // A row above the view becomes the new top row. SetFirstChan must come first because
            // BuildWindow(-1, false) rebuilds from the current top index.
            if (makeVisibleWaveformIndex < GetTopVisibleWaveformIndex())
            {
                //Top waveform needs to move to the selected waveform if not already visible.
                SetFirstChan(makeVisibleWaveformIndex);
                BuildWindow(-1, false);      //force rebuild from other point of view...

            }
            else if (!(IsWaveformFullyVisible(GetTopVisibleWaveformIndex(), makeVisibleWaveformIndex)))
            {//Bottom-justify the waveform
                int i = 0;
                // The pre-increment starts the search at top index 1. It picks the first top index
                // from which the row is fully visible; when none is found before the limit, i ends
                // at NUM_WAVEFORMS - 1.
                while ((i=i+1) < (NUM_WAVEFORMS - 1))
                {
                    if (i == 18 && makeVisibleWaveformIndex == 29) { ++_bkpnt; }
                    if (IsWaveformFullyVisible(i, makeVisibleWaveformIndex)) 
                    {
                        break; 
                    }
                }
                SetFirstChan(i);
                BuildWindow(-1, false);      //force rebuild from other point of view...
            }
            _tabPage.Invalidate();
        }
        //
        // Keyboard related stuff...
        //
        //
        private void EvLftRhtFieldKey(bool lftKey) //left or right
        {
            // Ctrl+Left or Ctrl+Right only chooses which vertical cursor later snaps apply to; the
            // repaint shows the new selection.
            _selVerticalCursor = (lftKey ? VerticalCursor.Left : VerticalCursor.Right);
            _tabPage.Invalidate();
        }

        private void EvLftRhtKey(SnapDir snapDir)
        {
            SnapLftRightKey(snapDir, _selVerticalCursor);
        }

        private void SnapLftRightKey(SnapDir snapDir, VerticalCursor verticalCursor)
        {   // Snap Context to Left or Right..
            // Logic to find either next edge before (left) or after (right) Context (left/right/ok) Cursor...
            WaveformWindowButton w = _displayedWaveforms[_selWaveformIndex];
            // Analog rows have no discrete edges to snap to, so the key is ignored.
            if(w.IsAnalog)
            {
                return;
            }
            BrateRen.U96 currentCursorTime;
            switch (verticalCursor)
            {//Run the appropriate cursor
                case VerticalCursor.Left:
                {
                    // A new U96 is built from the cursor field. The ResetU96 call near the end
                    // acts on the local in place, and this keeps the stored cursor object out of
                    // it.
                    currentCursorTime = new BrateRen.U96(_lftCursorTime);
                    break;
                }
                case VerticalCursor.Right:
                {
                    currentCursorTime = new BrateRen.U96(_rhtCursorTime);
                    break;
                }
                case VerticalCursor.Context:
                {
                    // The PASS/FAIL result is ignored; whatever time GetContextTime writes is the
                    // starting point.
                    TabPageMgr.GetContextTime(out currentCursorTime);
                    break;
                }
                default:
                {
                    currentCursorTime = new BrateRen.U96();
                    break;
                }
            }
            BrateRen.U96 current;
            Gasket.GetCurrentTime(out current);
            bool foundEnd = false;  //If at the start or end, the cursor will not be re-positioned, but will change to the other cursor type.
            int nodeNum = w.GetNodeNum();
            // Left snaps round toward earlier samples and right snaps toward later ones, for both
            // the variable and the discrete searches.
            GasketNodeRoundTime roundDir = (snapDir == SnapDir.Left) ? GasketNodeRoundTime.GNRT_ROUND_EARLIER: GasketNodeRoundTime.GNRT_ROUND_LATER;
            
            // Moving right from at or past the current time does no search. The left cursor hands
            // off to the right cursor and selects it; the right and context cursors keep their
            // time.
            if (currentCursorTime >= current && snapDir == SnapDir.Right)
            {//Cursor is at the end...unless the cursor is the context cursor, we move to the right cursor...
                if (verticalCursor == VerticalCursor.Left)
                {
                    currentCursorTime = _rhtCursorTime;
                    verticalCursor = VerticalCursor.Right;
                    _selVerticalCursor = VerticalCursor.Right;
                }
            }
            else if (currentCursorTime > current && snapDir == SnapDir.Left)
            {//Left cursor should never be past the end, force it to the end
                currentCursorTime = current;
            }
            else if(w.IsVariable)
            {
                int index = -1;
                float uselessValue = 0.0f;        //We just want time...
                BrateRen.U96 timeHit = null;
                string useless;
                // GetVariableStateByTime fills index and timeHit, which act as the iterator that
                // GetVariableState then steps from; the value and text outputs are unused.
                if (Gasket.GetVariableStateByTime(w.TargetIndex, currentCursorTime, roundDir, nodeNum, ref index, ref uselessValue, ref timeHit, false, out useless) == PASSFAIL.FAIL)
                {	//Let's try again at earlier since the node state is up-to-date even though we are beyond the write cursor.
                    if (snapDir == SnapDir.Left)
                    {
                        Gasket.GetVariableStateByTime(w.TargetIndex, currentCursorTime, GasketNodeRoundTime.GNRT_ROUND_EARLIER, nodeNum, ref index, ref uselessValue, ref timeHit, false, out useless);
                    }
                }
                if (snapDir == SnapDir.Right)
                {
                    // Steps forward until a sample is strictly later than the cursor. Example:
                    // cursor at 10 us, first hit 10 us, next hit 14 us, so the cursor moves to 14
                    // us. If nothing later exists, the cursor moves to the current time.
                    while (timeHit <= currentCursorTime)
                    {   //We haven't found the time yet
                        if (Gasket.GetVariableState(w.TargetIndex, GasketNodeNextIndex.GNNI_NEXT, nodeNum, ref index, ref uselessValue, ref timeHit) == PASSFAIL.FAIL)
                        {
                            break;  //end of the line...
                        }
                    }
                    //Will Context = that one found, or just stay where it is?
                    if (currentCursorTime < timeHit)
                    {
                        currentCursorTime = timeHit;
                    }
                    else
                    {
                        currentCursorTime = current;
                    }
                }
                else if (snapDir == SnapDir.Left)
                {

                    // Steps backward until a sample is strictly earlier than the cursor. Running
                    // off the start sets foundEnd, and the cursor is then reset by ResetU96 below.
                    while (currentCursorTime <= timeHit)
                    {
                        if (Gasket.GetVariableState(w.TargetIndex, GasketNodeNextIndex.GNNI_PREVIOUS, nodeNum, ref index, ref uselessValue, ref timeHit) == PASSFAIL.FAIL)
                        {
                            foundEnd = true;
                            break;  //end of the line...
                        }
                    }
                    if (!foundEnd)
                    {
                        currentCursorTime = timeHit;
                    }
                }
            }
            else
            {	//Discrete Signals
                AshData.NodeState nodeLocal = new AshData.NodeState(nodeNum);
                int flags = (int) w.ETpuChanStateMask;
                // The ETpu state mask filters which edges count only when the row enables snapping
                // to those flags. A nonzero mask also makes the time search snap to frames.
                if(!w.IsSnapToETpuChanFlags) { flags = 0; }
                bool isSnapToETpuFrame = (flags != 0);
                BrateRen.U96 searchTime = currentCursorTime;
                // On success both currentCursorTime and nodeLocal are replaced with the matched
                // edge, so searchTime keeps the original time for the fallback.
                bool foundStuff = (Gasket.GetDigitalNodeByTime(w.TargetIndex, GasketNodeDataType.GNDT_REAL, roundDir, isSnapToETpuFrame, ref currentCursorTime, ref nodeLocal) == PASSFAIL.PASS);
                bool resetStateIterator = false;
                if (!foundStuff)
                {//didn't find it even though we are pretty sure there is something there...
                 //search back further...
                    currentCursorTime = searchTime;
                    if (snapDir == SnapDir.Left)
                    {
                        if (Gasket.GetDigitalNodeByTime(w.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeRoundTime.GNRT_ROUND_EARLIER, isSnapToETpuFrame, ref currentCursorTime, ref nodeLocal) == PASSFAIL.FAIL)
                        {   //We are at the LEFT end of the line!
                            // Even the earlier-rounded search failed, so there is no edge to the
                            // left and the cursor is left exactly where it was.
                            return;
                        }
                        //We have found an edge that is earlier in time than than what we are looking
                        resetStateIterator = true;
                    }
                }
                if (snapDir == SnapDir.Right)
                {
                    // Steps forward until an edge is strictly after the cursor; running out of
                    // edges sets foundEnd, which moves the cursor to the current time.
                    while (nodeLocal.ReadTime() <= currentCursorTime)
                    {//We haven't found the time yet
                        if (Gasket.GetNodeByIndex(w.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeNextIndex.GNNI_NEXT, flags, ref nodeLocal) == PASSFAIL.FAIL)
                        {   //We are at the RIGHT end of the line!
                            foundEnd = true;
                            break;
                        }
                    }
                }
                else if (snapDir == SnapDir.Left)
                {

                    // earlierTimeCheck records the edge found before walking back. !foundStuff
                    // forces at least one backward step even when that edge is already earlier
                    // than the cursor.
                    BrateRen.U96 earlierTimeCheck = nodeLocal.ReadTime();
                    while (currentCursorTime <= nodeLocal.ReadTime() || !foundStuff)
                    {   //currentCursorTime has not been found
                        foundStuff = true;
                        if (Gasket.GetNodeByIndex(w.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeNextIndex.GNNI_PREVIOUS, flags, ref nodeLocal) == PASSFAIL.FAIL)
                        {   //We may be at the LEFT end of the line!
                            foundEnd = true;
                            break;
                        }
                    }
                    // After a fallback search, one forward step is taken. If it lands on the
                    // fallback edge, nodeLocal stays there; otherwise it steps back to the edge
                    // the walk ended on. && ensures no step is taken without the fallback.
                    if (resetStateIterator && (Gasket.GetNodeByIndex( w.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeNextIndex.GNNI_NEXT, flags, ref nodeLocal) == PASSFAIL.PASS) && earlierTimeCheck != nodeLocal.ReadTime()  )
                    {
                        Gasket.GetNodeByIndex(w.TargetIndex, GasketNodeDataType.GNDT_REAL, GasketNodeNextIndex.GNNI_PREVIOUS, flags, ref nodeLocal);
                    }
                } 
                if (!foundEnd)
                {
                    // Without an end condition the cursor takes the time of the edge that
                    // nodeLocal now holds.
                    currentCursorTime = nodeLocal.ReadTime();
                }
            }
            // Both operands are bool, so & gives the same result as && here. A left snap off the
            // start resets the cursor time, and a right snap off the end puts it at the current
            // time.
            if (snapDir == SnapDir.Left & foundEnd)
            {
                currentCursorTime.ResetU96();
            }
            if (snapDir == SnapDir.Right & foundEnd)
            {
                currentCursorTime = current;
            }
            // The move is applied to whichever cursor is now active, which may have switched from
            // left to right above, and repainted at once.
            SetVerticalCursorToTimeAndUnswazzle(currentCursorTime, verticalCursor);
            _tabPage.Invalidate();
            _tabPage.Update();
        }

        private void EvPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // isControlLocal and e.Control are the same flag, captured once at the start.
            bool isControlLocal = e.Control;
            switch (e.KeyCode)
            {
                case Keys.Down:
                {
                    // Setting IsInputKey makes WinForms pass arrow keys to the control as input
                    // instead of using them to move focus.
                    e.IsInputKey = true;
                    
                    if (isControlLocal)
                    {
                        // Ctrl+Up and Ctrl+Down move the selected row itself; plain arrows move
                        // only the selection.
                        EvMoveWaveformUpDn(false);  // various index adjusting and update()s
                    }
                    else
                    {
                        EvMoveSelectionUpDn(false); // waveform index adjusting and stuff
                    }
                    break;
                }
                case Keys.Up:
                {
                    e.IsInputKey = true;

                    if (isControlLocal)
                    {
                        EvMoveWaveformUpDn(true);   
                    }
                    else
                    {
                        EvMoveSelectionUpDn(true);
                    }
                    break;
                }
                case Keys.Left:
                {
                    e.IsInputKey = true;
                    if (e.Control)
                    {
                        EvLftRhtFieldKey(true);
                    }
                    else
                    {
                        // Plain Left and Right snap the currently selected vertical cursor to the
                        // previous or next edge on the selected row.
                        EvLftRhtKey(SnapDir.Left);
                    }
                    break;
                }
                case Keys.Right:
                {
                    e.IsInputKey = true;

                    if (e.Control)
                    {
                        EvLftRhtFieldKey(false);
                    }
                    else
                    {
                        EvLftRhtKey(SnapDir.Right);
                    }
                    break;
                }
                case Keys.Oemplus:
                {
                    // The +/= key, Keys.Oemplus, equalizes row heights, the same action offered by
                    // the equalize-heights popup item.
                    e.IsInputKey = true;

                    EqualizeWaveformHeights();
                    break;
                }
            }
        }

        private void EvSizeChanged(object sender, EventArgs e)
        {
            // A resize keeps the current top row locked and recomputes every position from the new
            // page size.
            BuildWindow(GetTopVisibleWaveformIndex(), true);
        }
    }
}

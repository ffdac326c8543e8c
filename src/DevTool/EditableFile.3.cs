/*
 * Keeps an editor tab's rich text box in step with its per-line markers: line background colors,
 * breakpoint and bookmark sidebars beside the text, and a marker strip at its right edge. All of
 * them read the same line-info list from LineInfoMgr, keyed by _uniqueFileIndex. A marker's view
 * line comes from GetViewLineNum(MixedAssembly), so every position shifts when the mixed assembly
 * view inserts or removes lines. Recoloring and toggling run between matched push/pop calls and a
 * matched _disableChangeIsDirtyCnt increment and decrement, which must stay balanced. The file
 * also handles paste, breakpoint and bookmark toggles, and the keyword and pattern lists for each
 * file type.
 */
using DevTool.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// RichEdit with sidebar, breakpoints, syntax highlighting, and
    /// support for this and windowed-mode dual monitor support.
    /// 
    /// Left sidebar contains Breakpoint icon and assemly-line combo-box,
    /// Right sidebar has Bookmark icon.
    /// 
    /// This Richtext box  supports BackColor per line,
    /// then allows Keyword coloring per cell); this coloring is independent.
    ///  
    /// Assumptions: No more than 1 breakpoint per logical file line of source.
    /// 
    /// Handled in this object:
    ///   Control-Key copy-paste.
    ///   Line coloring: trail of PC's; line coloring of break points.
    /// </summary>
    public partial class EditableFile : TabPageInfo
    {
        /// <summary>
        /// Recolors one view line's background from its highest-priority marker and updates the
        /// sidebar image for that line. It selects from the line's first character up to, but not
        /// including, the last character before the next line. For the last line
        /// GetFirstCharIndexFromLine(viewLineNum + 1) returns -1, so vChars is not positive and the
        /// line keeps its color. A negative line number returns at once.
        /// </summary>
        public void ColorOneViewLine  (int viewLineNum)
        {
            if (viewLineNum < 0)
                return;

            // Paired with the decrement at the end of the method. The selection and color change
            // made here must not count as an edit of the file.
            _disableChangeIsDirtyCnt++;
            // Paired with PopScreenViewMaybeEnable below. The temporary selection must not move
            // the visible part of the text.
            PushScreenViewDisableScroll(true);

            int vStartIndex = _richTextBox.GetFirstCharIndexFromLine(viewLineNum);
            int vEndIndex = _richTextBox.GetFirstCharIndexFromLine(viewLineNum + 1);
            int vChars = vEndIndex - vStartIndex;
            if (vChars > 0)
            {
                _richTextBox.Select(vStartIndex, vChars - 1);
                // Timer and search markers show only in the sidebars and the marker strip. For
                // those colors the line falls back to the box's own background color.
                Color vColor = GetPriorityLineColor(viewLineNum);
                if (vColor == LineInfo.TimerStartColor ||
                    vColor == LineInfo.TimerStopColor  ||
                    vColor == LineInfo.SearchColor)  // do not color these lines...
                {
                    vColor = _richTextBox.BackColor;
                }
                _richTextBox.SelectionBackColor = vColor;
                _keyDownCount++;  //FIX this is sketchy, but it prevents a lot of unwanted thread interactions
                _dbgCnt++;

                LineInfo vInfo;  //pc, bkpnt contexts, and bkpnt, along with lowest priority
                LineInfo vInfo2; //bookmark contexts and bookmark, along with higher priority
                GetPrioritySidebars(viewLineNum, out vInfo, out vInfo2);
                // With a breakpoint-type sidebar but no bookmark, any overlaid image is cleared.
                // With a bookmark, the bookmark's icon becomes the background image of the
                // breakpoint sidebar, so one box shows both. BringToFront then keeps that sidebar
                // above any other sidebar placed at the same spot.
                if (vInfo != null && vInfo.SideBar != null)
                {
                    if (vInfo2 == null)  //if no bookmark, put back breakpoint color
                    {
                        if (vInfo.SideBar.BackgroundImage != null)
                        {
                            vInfo.SideBar.BackgroundImage = null; //not sure caller wants this, performance
                        }
                    }
                    else if (vInfo2 != null && vInfo2.SideBar != null)
                    {
                        vInfo.SideBar.BackgroundImage = vInfo2.SideBar.Image;
                    }
                    vInfo.SideBar.BringToFront();
                }
            }
            PopScreenViewMaybeEnable();
            _disableChangeIsDirtyCnt--;
            // The marker strip is repainted even when the line had no characters to color.
            _markerPictureBox.Invalidate();
        }
        /// <summary>
        /// Returns early while IsScrollDisabled reports true. Otherwise it moves the sidebars to
        /// the current scroll position and repaints the coverage and marker boxes.
        /// </summary>
        public void RefreshAll()
        {
            if (IsScrollDisabled())
                return;

            MoveSidebars();
            _coveragePictureBox.Refresh();  //yellow covered lines
            _markerPictureBox.Refresh();   //of rtb
        }

        private void MoveSidebars()
        {
            int offset = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));
            int topLine = _richTextBox.GetLineFromCharIndex(offset);
            Point point0 = _richTextBox.GetPositionFromCharIndex(offset);

            Point pointN = new Point(0, _richTextBox.ClientRectangle.Height);
            offset = _richTextBox.GetCharIndexFromPosition(pointN);
            int bottomLine = _richTextBox.GetLineFromCharIndex(offset);
            Point point9 = _richTextBox.GetPositionFromCharIndex(offset);

            int totalVisible = (bottomLine - topLine);
            // With one or no visible lines there is no span to interpolate. This return also
            // prevents a division by zero below.
            if (totalVisible <= 0)
                return;

            // Multiplying before dividing in the interpolation below keeps integer precision.
            int viewSize = point9.Y - point0.Y;

            List<LineInfo> infoArray = GetLineInfoArray();
            foreach (LineInfo info in infoArray)
            {
                PictureBox side = info.SideBar;
                if (side != null)
                {
                    int viewLineNum = info.GetViewLineNum(MixedAssembly);
                    // Sidebars for lines scrolled out of view are hidden rather than placed
                    // outside the text area.
                    if (viewLineNum < topLine ||
                        viewLineNum > bottomLine)
                    {
                        side.Visible = false;
                    }
                    else
                    {
                        int lineNth = viewLineNum - topLine;
                        int topWithScroll =
                            lineNth * viewSize / totalVisible 
                            + _richTextBox.Top 
                            + point0.Y;
                        side.Top = topWithScroll;
                        // Each sidebar sits one pixel to the left of the rich text box.
                        side.Left = _richTextBox.Left - side.Width - 1;
                        if (!side.Visible)
                        {
                            side.Visible = true;
                        }
                    }
                }
            }//foreach

        }

        /// <summary>
        /// Returns only the line infos of this file, looked up by its unique index.
        /// </summary>
        List<LineInfo> GetLineInfoArray () 
        { 
            return LineInfoMgr.Get(_uniqueFileIndex); 
        }

        /// <summary>
        /// The marker strip's two modes show disjoint sets. Search mode shows only search hits, and
        /// normal mode shows every marker except search hits.
        /// </summary>
        bool IsSearchSkip (LineInfo lineInfo)
        {
            if (_isMarkerSearchOn && !lineInfo.IsSearch) return true;
            if (!_isMarkerSearchOn && lineInfo.IsSearch) return true;
            return false;
        }

        /// <summary>
        /// Lines the marker strip up with the right edge of the rich text box and shrinks it by one
        /// scroll-arrow height at top and bottom. Each line info becomes a bar at the Y that
        /// LineInfo.GetY computes from its view line, the strip height and the view line count.
        /// </summary>
        void HandlePaintMarkers (object sender, PaintEventArgs e)
        {
            int top = _richTextBox.Top + SystemInformation.VerticalScrollBarArrowHeight;
            int height = _richTextBox.ClientRectangle.Height - 2 * SystemInformation.VerticalScrollBarArrowHeight;
            int width = _markerPictureBox.Width;
            int left = _richTextBox.Right + 1;
            if (_markerPictureBox.Left != left)
                _markerPictureBox.Left = left;
            if (_markerPictureBox.Top != top)
                _markerPictureBox.Top = top;
            if (_markerPictureBox.Height != height)
                _markerPictureBox.Height = height;

            int pageHeight = _markerPictureBox.Height;

            // Lines.Length counts view lines, including inserted assembly lines when mixed view is
            // on. This matches the line numbers that GetViewLineNum(MixedAssembly) returns.
            int viewLinesCnt = _richTextBox.Lines.Length;

            Graphics gr = e.Graphics;
            IsSideBar sideBar = IsSideBar.Yes;
            SolidBrush pcBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.PC        , sideBar));
            SolidBrush contextBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.Context , sideBar));
            SolidBrush bkpntBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.BkpntSource, sideBar));
            SolidBrush bookmarkBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.Bookmark   , sideBar));
            SolidBrush timerStartBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.TimerStart  , sideBar));
            SolidBrush timerStopBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.TimerStop   , sideBar));
			SolidBrush searchBrush = new SolidBrush(LineInfo.GetColor(LineInfo.Type.Search    , sideBar));
            List<LineInfo> infoArray = GetLineInfoArray();
            foreach (LineInfo info in infoArray)
            {
                if (IsSearchSkip(info))
                    continue; //when searching, displays only search hits

                int vLineNum = info.GetViewLineNum(this.MixedAssembly);
                int yLoc = LineInfo.GetY(vLineNum, pageHeight, viewLinesCnt);
                Rectangle rect = new Rectangle(0, yLoc, width, LineInfo.MarkerHeight);

                // The checks run in priority order and each stops at its first match. A line info
                // that is both a breakpoint and a bookmark is drawn only with the breakpoint
                // color.
                if (info.IsPc)
                {
                    gr.FillRectangle(pcBrush, rect);
                    continue;
                }
                else if (info.IsCurrentScript)
                {
                    gr.FillRectangle(pcBrush, rect);
                    continue;
                }
                else if (info.IsContext)
                {
                    gr.FillRectangle(contextBrush, rect);
                    continue;
                }
                else if (info.IsAnyBkpnt)
                {
                    gr.FillRectangle(bkpntBrush, rect);
                    continue;
                }
                else if (info.IsBookmark)
                {
                    gr.FillRectangle(bookmarkBrush, rect);
                    continue;
                }
                else if (info.IsTimerStart)
                {
                    gr.FillRectangle(timerStartBrush, rect);
                    continue;
                }
                else if (info.IsTimerStop)
                {
                    gr.FillRectangle(timerStopBrush, rect);
                    continue;
                }
                else if (info.IsSearch)
                {
                    gr.FillRectangle(searchBrush, rect);
                    continue;
                }
            }//foreach
        }

        /// <summary>
        /// Scrolls to the marker nearest the click, or to the proportional line when no marker is
        /// close enough. bestScore starts at the tolerance, so only a marker strictly closer than
        /// that many pixels is chosen.
        /// </summary>
        private void HandleMarkersClick (object sender, MouseEventArgs e)
        {
            LineInfo closestInfo = null;
            const int ABS_PIXEL_TOLERANCE = AUTOCOMPLETE_HISTORY_BUFFER_LENGTH;
            int bestScore = ABS_PIXEL_TOLERANCE;

            int pageHeight = _markerPictureBox.Height;
            int pageLines = _richTextBox.Lines.Length;
            List<LineInfo> infoArray = GetLineInfoArray();
            foreach (LineInfo info in infoArray)
            {
                // Uses the same filter as painting, so only markers that are visible can be
                // picked.
                if (IsSearchSkip(info)) 
                    continue; //ignore non-search

                int vLineNum = info.GetViewLineNum(this.MixedAssembly);
				int yLoc = LineInfo.GetY(vLineNum, pageHeight, pageLines);
                int score = Math.Abs(yLoc - e.Y);
                if (score < bestScore)
                {
                    bestScore = score;
                    closestInfo = info;
                }
            }

            int heightInLines = 5;
            int toolMid = -1;
            if (closestInfo != null)
            {
                toolMid = closestInfo.GetViewLineNum(this.MixedAssembly);
            }
            else
            {
                toolMid = (int)(((float)e.Y / (float)_markerPictureBox.Height) * pageLines);
            }

            //TID select line above bkup
            int topViewLine = AshUtil.MinMaxInt(0, toolMid - heightInLines, pageLines - 1);
            // Scrolling to the caret on a line five lines above the target makes the target appear
            // below the top edge with some context above it.
            int topCharIndex = _richTextBox.GetFirstCharIndexFromLine(topViewLine);
            _richTextBox.Select(topCharIndex, 0);
            _richTextBox.ScrollToCaret();

            //TID=selct line 
            toolMid = AshUtil.MinMaxInt(0, toolMid, pageLines - 1);
            // After scrolling, the caret moves to the target line itself. The view line was passed
            // through AshUtil.MinMaxInt with bounds 0 and pageLines - 1.
            int midCharIndex = _richTextBox.GetFirstCharIndexFromLine(toolMid);
            int selLen = 0;
            // For a search hit, the hit's own offset and length within the line are selected, not
            // just the line start.
            if (closestInfo != null && closestInfo.IsSearch)
            {
                midCharIndex += closestInfo.SelectionOffset;
                selLen = closestInfo.SelectionLength;
            }
            _richTextBox.Select(midCharIndex, selLen);
        }

        void ToggleMarkerSearch ()
        {
            // Flips between search-hit markers and normal markers.
            SetMarkersAndUpdate(!_isMarkerSearchOn);
        }
        public void SetMarkersAndUpdate (bool setMarkersToSearch)
        {
            // Sets the mode that IsSearchSkip reads, then swaps the toggle icon and tooltip to
            // match. Refreshing the strip applies the new filter at once.
            _isMarkerSearchOn = setMarkersToSearch;
            Bitmap img = _isMarkerSearchOn ? Resources.SearchOn : Resources.SearchOff;
            _searchPictureBox.Image = img;
            string msg = _isMarkerSearchOn ?  "Viewing all instances of the last searched texted, click to disable" :
                                              "Viewing normal markers, click to view all last-searched text (if available)";
            _toolTip.SetToolTip(_searchPictureBox, msg);
            _markerPictureBox.Refresh();
        }
        /// <summary>
        /// Toggling off and then on again rebuilds the interleaved assembly from the file on disk.
        /// It does nothing when MixedAssemblyView is false.
        /// </summary>
        public void ReloadMixedAsm ()
        {
            if (MixedAssemblyView)
            {
                ToggleMixedAsm();
                ToggleMixedAsm();
            }
        }
        /// <summary>
        /// Runs a deferred toggle once. The flag is cleared before the attempt, so a toggle that
        /// throws is reported through Gasket.Bug and not retried.
        /// </summary>
        public void ToggleMixedAsmIfPending ()
        {
            if (_pendingMixedAsm)
            {
                _pendingMixedAsm = false;
                {
                    //use coord top left
                    int charIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 5));
                    // Moves the caret to the first visible character. The toggle's caret
                    // restoration then keeps the current top of the view in place.
                    _richTextBox.Select(charIndex, 0);
                }
                try
                {
                    ToggleMixedAsm();
                }
                catch (Exception e)
                {
                    Gasket.Bug(e, 1485433861);
                }
            }
        }
        /// <summary>
        /// Switches between plain source and mixed assembly view. The caret's position relative to
        /// the top of the view and its column and selection are kept across the switch. Non-source
        /// files are always refused. Entering the mixed view is also refused while IsWeakDirty is
        /// true, because the inserted assembly would not match the edited text.
        /// </summary>
        public void ToggleMixedAsm ()  //inserts and removes lines containing the instructions
        {
            bool inThisPage = this.InThisPage;
            if (EditFileType != EditableFileType.Source)
            {
                string caption = "Mixed Assembly View Not Allowed";
                System.Windows.Forms.MessageBox.Show(
                    "Only source code files can be viewed as Mixed Assembly", caption);
                return;
            }
            if (!_mixedAssembly.IsEnabled && IsWeakDirty)
            {
                string caption = "Mixed Assembly View Not Allowed";
                System.Windows.Forms.MessageBox.Show(
                    "Modified source code files cannot be viewed as Mixed Assembly; save and rebuild first", caption);
                return;
            }
            if (!_mixedAssembly.IsEnabled && _syntaxHighlightThreadActive)
            {
                SetSyntaxHighlightDirtyAll(true);  //abort
            }
			
            // Painting stays suspended until PopSuspendPainting below. The many intermediate
            // recolors are therefore not drawn one by one.
            PushSuspendPainting();//suspend repainting... assume atomic with above from now on
            _disableChangeIsDirtyCnt++;
            //tricky syntax highlighting selction remembering...
            int charCaretIx = _richTextBox.SelectionStart;
            int viewCaretLine = _richTextBox.GetLineFromCharIndex(charCaretIx);
            int caretSkipLineCnt = _mixedAssembly.FindNearestSourceLine(viewCaretLine);
            int charTopIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 5));
            int viewTopLine = _richTextBox.GetLineFromCharIndex(charTopIndex);
            int topSkipLineCnt = Math.Max(0, caretSkipLineCnt - viewTopLine);
            int charCol = 0;
            int charLen = 0;
            // The column and selection length are kept only when the caret is on a source line
            // itself. From an assembly line the caret lands at the start of the matching source
            // line with nothing selected.
            if (caretSkipLineCnt == viewCaretLine)
            {
                int charLineStart = _richTextBox.GetFirstCharIndexFromLine(viewCaretLine);
                charCol = charCaretIx - charLineStart;
                charLen = _richTextBox.SelectionLength;
            }
            // The file line is read before the toggle changes the view-to-file mapping, then
            // mapped back afterwards with GetViewLineFromFileLine.
            int fileLine = _mixedAssembly.GetFileLineFromViewLine(viewCaretLine);
            //=============OOOO..============= primary code
            _mixedAssembly.Toggle(_fileName.Read());
            // Back in plain source view, only lines that have line infos are recolored. A repeat
            // of the previous info's file line is skipped, so consecutive infos on one line color
            // it once. Syntax highlighting for the whole file is then requeued.
            if (!_mixedAssembly.IsEnabled)
            {
                //restore line colors
                int lastFileLine = -1;
                foreach (LineInfo info in GetLineInfoArray())  //paints only lines having line info
                {
                    int fileLineAgain = info.FileLine;
                    if (fileLineAgain != lastFileLine)
                    {
                        ColorOneViewLine(fileLineAgain);
                    }
                    lastFileLine = fileLineAgain;
                }
                SetSyntaxHighlightDirtyAll(false);
            }
            else  //mixed assembly now, recolor the asm lines
            {
                // The whole background is reset to white. Line infos are moved onto lines that
                // exist in the mixed view before any of them are recolored.
                _richTextBox.BackColor = Color.White;  //paintAll
                LineInfoMgr.MoveAllFilesLineInfoToValidLines(_uniqueFileIndex);
                foreach (LineInfo info in GetLineInfoArray())
                {
                    if (info.HasAsmOffset)
                    {
                        int lineFirst = info.GetViewLineNum(this.MixedAssembly);
                        ColorOneViewLine(lineFirst);
                        for (; lineFirst > 0 && _mixedAssembly.IsViewLineAssembly(lineFirst); lineFirst--)
                        {
                        }//find first block line

                        //set block lines
                        for (ColorOneViewLine(lineFirst), lineFirst--;
                             lineFirst >= 0 && _mixedAssembly.IsViewLineAssembly(lineFirst);
                             ColorOneViewLine(lineFirst), lineFirst--)
                        {
                        }
                    }
                }
            }//if mixedAssemblyView...==OOOO..=============
            _disableChangeIsDirtyCnt--;
            PopSuspendPainting();  //allow repainting

            // Sidebars and strips are placed only after painting resumes, because RefreshAll reads
            // the final layout.
            RefreshAll();

            // Caret restoration runs only when the caret was not on the very first character
            // before the toggle.
            if (charCaretIx != 0)
            {
                //go back same relative position and highlight
                int newCaretViewLine = _mixedAssembly.GetViewLineFromFileLine(fileLine, -1);
                int newTopViewLine = Math.Max(0, newCaretViewLine - topSkipLineCnt);
                charTopIndex = _richTextBox.GetFirstCharIndexFromLine(newTopViewLine);
                _richTextBox.Select(charTopIndex, 0);
                _richTextBox.ScrollToCaret();
                int newCharLineStart = _richTextBox.GetFirstCharIndexFromLine(newCaretViewLine);
                // GetFirstCharIndexFromLine returns -1 for a line that does not exist. In that
                // case the selection is left at the new top line.
                if (newCharLineStart >= 0)
                {
                    _richTextBox.Select(newCharLineStart + charCol, charLen);
                }
                // Focus is taken only if this tab was in view when the toggle began.
                if (inThisPage)
                {
                    _richTextBox.Focus();
                }
            }
        }

        //adjusts the tentatively unchanged LineInfomation (i.e. can preserve after editing)
        private void CheckAndPurgeLineInfo(int maxFileLine)
        {
            // Removes every line info whose file line changes when passed through
            // AshUtil.MinMaxInt with bounds 0 and maxFileLine. It then reports the removed lines
            // in one message, numbered from 1. The first eight numbers are listed. The ninth
            // removal appends an "and more" note, and later removals add nothing to the text.
            string remFilesBreaks = "";
            int viewLinesCnt = _richTextBox.Lines.Length;
            List<LineInfo> lineInfoEnumerable = GetLineInfoArray();
            int cnt = 0;
            foreach (LineInfo info in lineInfoEnumerable)
            {
                int fileLine = info.FileLine;
                if (fileLine != AshUtil.MinMaxInt(0, fileLine, maxFileLine))
                {
                    LineInfoMgr.Remove(info);
                    cnt++;
                    if (cnt <= 9)
                    {
                        if (cnt == 9)
                        {
                            remFilesBreaks += ", ... , (and more)";
                        }
                        else
                        {
                            if (cnt > 1)
                                remFilesBreaks += ", ";
                            remFilesBreaks += (fileLine + 1).ToString();
                        }
                    }
                }
            }
            if (cnt > 0)
            {
                MainForm.Explain(
                    "Invalid Breakpoints and/or Bookmarks were found at lines " + remFilesBreaks);
            }
        }

        /// <summary>
        /// Scrolls so that topLine is at the top, then restores the user's selection. It returns
        /// without scrolling for a negative line, for the line already at the top, and for the line
        /// just below it.
        /// </summary>
        private void ScrollToTopViewableLine(int topLine)  //0-based line
        {
            if (topLine < 0) //unknown
                return;
            //ScrollToTopLeft
            int charIndexPre = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));
            int viewLinePre = _richTextBox.GetLineFromCharIndex(charIndexPre);
            if (topLine == viewLinePre)
                return;
            if (topLine == viewLinePre + 1)
            {
                return;  //to avoid unneeded ScrollToCaret()
            }

            //save user setting
            int savedCharIndex = _richTextBox.SelectionStart;
            int savedLen = _richTextBox.SelectionLength;

            //ScrollToTopLeft
            int charIndex = _richTextBox.GetFirstCharIndexFromLine(topLine);
            // A line past the end gives -1, and then nothing is scrolled and the selection is left
            // untouched.
            if (charIndex >= 0)
            {
                _richTextBox.Select(charIndex, 0);
                _richTextBox.ScrollToCaret();

                //restore user setting
                _richTextBox.Select(savedCharIndex, savedLen);
            }
        }

        /// <summary>
        /// Pastes clipboard text over the selection and leaves the caret after it with nothing
        /// selected. It does nothing unless focus is inside this rich text box or the edit check
        /// declines.
        /// </summary>
        public void HandlePaste (object sender, EventArgs e)
        {
            if (!_richTextBox.ContainsFocus ) 
                return;

            if (CheckEditAbility("Paste Text", QueryUser.Yes) != PASSFAIL.PASS)
                return;

            // Each CRLF pair becomes a single CR, so every pasted line break is one character.
            string pasteText = Clipboard.GetText(TextDataFormat.Text); //unicode?
            //fix newlines from windows to unix
            pasteText = pasteText.Replace("\r\n", "\r");

            // The undo record is made before the box text changes, while the selection it replaces
            // is still in place.
            RecordRedoUndoReplace(pasteText);
            _richTextBox.SelectedText = pasteText;
            _richTextBox.SelectionStart += _richTextBox.SelectionLength;
            // The pasted length is stored for the text-changed handling that follows.
            _textDirtyPasteLength = pasteText.Length;
            _richTextBox.SelectionLength = 0;
        }
        public void RecordRedoUndoReplace (string pasteText)
        {
            _undoRedo.Paste(pasteText);
        }
       
        /// <summary>
        /// Breakpoints are script breakpoints on a Script tab, and on any other non-Source tab
        /// whose file type is a script type. A Source tab always gets source breakpoints. Example:
        /// a script file opened in a tab of another type yields BkpntScript.
        /// </summary>
        public LineInfo.Type GetFileBkpntType ()
        {
            var scriptFile = LookupFileInfo.IsAnyScriptFile(ProjectFile.GetFileType(GetFileName()));
            var IsScript = Type == TabPageMgr.TabType.Script || (Type != TabPageMgr.TabType.Source && scriptFile);
            LineInfo.Type vType = IsScript ? LineInfo.Type.BkpntScript : LineInfo.Type.BkpntSource;
            return vType;
        }
        /// <summary>
        /// Shared handler for the breakpoint and bookmark toggle commands. Only the tab currently
        /// in view acts. The three breakpoint senders map to this file's breakpoint type, the
        /// bookmark toggle maps to Bookmark, and any other sender maps to Invalid. The toggle
        /// applies to the view line that holds the caret.
        /// </summary>
        void HandleLineInfoEvent(object sender, EventArgs e)
        {
            if (!InThisPage)
                return;
            LineInfo.Type bkpntType = GetFileBkpntType();
            LineInfo.Type type =
                sender == _form.appMenuBkpntsToggle ? bkpntType :
                sender == _form.toolStripBtnToggleBkpnt ? bkpntType :
                sender == _form.toggleBreakpointToolStripMenuItem ? bkpntType :
                sender == _form.appMenuEditBookmarkToggle ? LineInfo.Type.Bookmark :
                LineInfo.Type.Invalid;
            int charIndex = _richTextBox.SelectionStart;
            int charLen = _richTextBox.SelectionLength;
            int viewLineNum = _richTextBox.GetLineFromCharIndex(charIndex);
            ChangeLineInfo(type, viewLineNum, -1, -1, false);
        }

        /// <summary>
        /// Builds a Source-type editor tab and queues a syntax highlighting pass over the whole
        /// file.
        /// </summary>
        public static EditableFile CreateSourceFile(
            TabPage tabPage, FileName fileName, TabControl defaultTabControl)
        {
            EditableFile fileInfo = new EditableFile(tabPage, fileName
                , EditableFile.EditableFileType.Source, TabPageMgr.TabType.Source
                , defaultTabControl);
            fileInfo.SetSyntaxHighlightDirtyAll(false); //false (repaint all idle time)
            return fileInfo;
        }
        //sets keywordList_source, nodeList_source
        string[] GetKeywordList_source(UniversalFileType type)
        {
            // Returns null when the file name is not valid. Otherwise the file type chooses the
            // list: one keyword set for SourceAsmETpu, one for SourceAsm816, and a C-style set for
            // every other type.
            if (!_fileName.IsValidName())
            {
                return null;
            }
            string[] keywordList_source = null;
            if (type == UniversalFileType.SourceAsmETpu)
            {
                keywordList_source = new string[]{ "using", "nop", "standard", "alternate"
                , "for", "while", "goto"
                , "alu", "ram", "seq", "chan"
                , "_eTPU_class", "thread_table", "JumpTable",};
            }
            else if (type == UniversalFileType.SourceAsm816)
            {
                keywordList_source = new string[]{
"add", "addi", "and", "bias",  "chth", "cp", "cwef", "cwer",
"dfcsct", "dfsct", "endiag", "endiaga", "endiags", "iconf",
"iret", "jarf", "jarr", "jcrf", "jcrr",
"jfbkf", "jfbkr", "jmpf", "jmpr", "jocf", "jocr", "joidf", "joidr", "joslf", "joslr", "jsrf", "jsrr", "jtsf", "jtsr",
"ldca", "ldcd", "ldirh", "ldirl", "ldjr1", "ldjr2", "load", "mul", "muli",
"not", "or", "rdspi", "reqi", "rfs", "rstreg", "rstsl", "sh32l", "sh32li", "sh32r", "sh32ri", "shl", "shl8", "shli", "shls", "shlsi", "shr", "shr8", "shri", "shrs", "shrsi",
"slab", "slfbk", "slsa", "stab", "stadc", "stal", "stcrb", "stcrt", "stdcctl", "stdm", "stdrm", "steoa", "stf", "stfw", "stgn", "stirq", "sto", "stoc", "store", "stos", "stslew", "stsrb", "sub", "subi", "swap", "toc2", "toint",
"wait", "wrspi", "xor",  "_ISR", "LOAD_IR", "JUMP", "JUMP_ARITHMETIC", "JUMP_CONTROL", "JUMP_STATUS", "JUMP_START", "JUMP_CONDITION", "JUMP_FEEDBACK", "JUMP_CORE_ID", "CALL", "CREATE_WAIT_ENTRY",  "__NO_HELP_KEYWORD_BOUNDARY__",  "sint16", "uint16", "databank",};
            }
            else
            {
                keywordList_source = new string[]{ "char", "_Bool", "float", "double", "_Complex", "void",
"int", "int8", "int16", "int24", "int32", "int8_t", "int16_t", "int24_t", "int32_t", "uint8_t", "uint16_t", "uint24_t", "uint32_t",
"fract8", "fract16", "fract24", "fract32", "fract8_t", "fract16_t", "fract24_t", "ufract8_t", "ufract16_t", "ufract24_t",
"long", "short", "signed", "unsigned", "extern", "static", "typedef", "auto", "register", "const", "volatile", "restrict",
"_ENGINE", "enum", "struct", "union", "inline", "sizeof", "for", "while", "goto", "else", "if", "switch", "return", "break", "continue", "case", "default", "do",
"_eTPU_class", "_eTPU_thread", "_eTPU_fragment",
"_eTPU_entry_table", "_eTPU_state_switch", "_eTPU_state_switch_enum", "_eTPU_matches_disabled", "_eTPU_matches_enabled", "_eTPU_preload_low", "_eTPU_preload_high",};
            }
            return keywordList_source;
        }
        //may set nodeList_source, else empty
        string[] GetNodeList_source(UniversalFileType type)
        {
            // Returns null when the file name is not valid. The entries are regular-expression
            // patterns, such as decimal and hex numbers and operand names, and the file type
            // chooses the set in the same way as the keyword list.
            if (!_fileName.IsValidName())
            {
                return null;
            }
            string[] nodeList_source = null;
            if (type == UniversalFileType.SourceAsmETpu)
            {
                nodeList_source = new string[] { "X", "[0-9]+", "0x[0-9a-fA-F]+" };
            }
            else if (type == UniversalFileType.SourceAsm816)
            {
                nodeList_source = new string[] { "[0-9]+", "[0-9]+", "[0-9a-fA-F]+[hH]",  
                    "hs[1-5]?", "ls[1-7]?", "hs2s", "hs4s", "all", "lv[1-8]", "hs[1-5](v|s)", "ls[1-6]v",
                    "[_]?f([0-9]|1[0-5])", "b([0-9]|1[0-5])", "undef", "keep", "off", "on", "toggle", "[_]?ofs", "[_]?rst", "[_]?vb", "c[1-4]",   
                    "always", "row[1-5][1-5]?[1-5]?[1-5]?[1-5]?", "start[1-6][1-6]?[1-6]?[1-6]?[1-6]?[1-6]?",   
                    "r[0-5]", "ir", "mh", "ml", "ar", "aux", "jr[0-1]", "cnt[1-5]", "eoc[1-5]", "flag", "cr", "sr", "spi_data", "dac_sssc", "dac_ossc", "dac_ssoc", "dac_osoc", "dac4h4n", "spi_add", "irq", "rxtx", "sync",   
                    "async", "null", "dac", "offset", "full", "word", "low", "high", "swap", "keep", "bsoff", "bson", "bsneutral", "nomask", "mask", "manual", "auto",     
                    "sssc", "ossc", "ssoc", "osoc", "normal", "fast", "gain(5\\.8|8\\.7|12\\.6|19\\.4)", "tc[1-4]", "[_]?start", "_sc[1-3](v|s)", "sc[1-3]v",     
                    "opd", "ovs", "uns", "ovu", "unu", "sgn", "zero", "mloss", "mover", "all1", "all0", "aritl", "arith", "carry", "conv",   
                    "csh", "[_]?cur([1-3]|4l|4h|4n)", "[_]?ocur", "dac([1-3]|4l)", "diag(on|off)", "NA", "none", "continue", "restart", "seq(0|1)"  };
            }
            else
            {
                nodeList_source = new string[] { "[0-9]+", "0x[0-9a-fA-F]+" };
            }
            return nodeList_source;
        }

        //will set symbolList_source
        string[] GetSymbolList_source(UniversalFileType type)
        {
            string[] symbolList_source = null;
            return symbolList_source;
        }
        /// <summary>
        /// Builds a Script-type editor tab and queues a syntax highlighting pass over the whole
        /// file.
        /// </summary>
        public static EditableFile CreateScriptFile(
            TabPage tabPage, FileName fileName, TabControl defaultTabControl)
        {
            EditableFile fileInfo = new EditableFile(tabPage, fileName
                , EditableFile.EditableFileType.Script, TabPageMgr.TabType.Script
                , defaultTabControl);
            fileInfo.SetSyntaxHighlightDirtyAll(false); //false (repaint all idle time)
            return fileInfo;
        }
        //sets keywordList_script
        string[] GetKeywordList_script(UniversalFileType type)
        {
            // The same script keywords are returned for every file type.
            return new string[] { "S32", "U32", "F64"
            , "goto", "if", "else", "while", "for", "break", "continue", "do", "switch", "case", "default" };
        }
        //sets nodeList_script
        string[] GetNodeList_script(UniversalFileType type)
        {
            // Script files recognize decimal and 0x-prefixed hex numbers.
            return new string[] { "[0-9]+", "0x[0-9a-fA-F]+" };
        }
        //sets symbolList_script
        string[] GetSymbolList_script(UniversalFileType type)
        {
            // Script symbols are the command names of the shared script syntax on MainForm.
            return MainForm._scriptSyntax.GetCmdList();
        }

        //accessors
        public RichTextBox RichTextBox { get { return _richTextBox; } }
        /// <summary>
        /// Write-only: the replace code sets this, and it is read elsewhere in the class.
        /// </summary>
        public bool ChangeFromReplace { set { _changeFromReplace = value; } }
        public UniversalFileType FileType { get { return _fileType; } }
        public EditableFileType EditFileType { get { return _editFileType; } }
        public ToolTip ToolTip { get { return _toolTip; } }

        //=========== ctor ====================
        public static EditableFile CreateTextFile(
            TabPage tabPage, FileName fileName, TabControl defaultTabControl)
        {
            // Builds a Text-type editor on a Source tab, so GetFileBkpntType gives source
            // breakpoints. Unlike the source and script factories, it queues no syntax
            // highlighting pass.
            return new EditableFile(tabPage, fileName,
                EditableFile.EditableFileType.Text, TabPageMgr.TabType.Source,
                defaultTabControl);
        }
    }// class
} //namespace

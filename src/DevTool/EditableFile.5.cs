/*
 * Editing support for one open source, script or vector tab that wraps a rich text box: it
 * generates, renames, disables and locates state-machine template blocks, scrolls and highlights
 * lines, and produces hover tooltips and help tokens. The four template methods share one pattern:
 * pick the StateTemplate whose smt matches, format its strings with the state name, type and (for
 * ETpuSM) the file's raw prefix, then search the box text with those strings as regex patterns.
 * Text edits go through the selection (SelectionStart, SelectionLength, SelectedText), so the
 * template and rename methods save the caller's selection first and restore it or scroll to the
 * change afterwards. Only the edited character range is re-highlighted, and the template methods
 * report what they did to the output window. Tooltips come from MouseMove, which is throttled and
 * cached by line and field, while help and token lookups read the word under the screen cursor on
 * demand.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DevTool
{
    public partial class EditableFile : TabPageInfo, IDisposable
    {
	    /// <summary>
	    /// Dispatches on the tab's EditFileType to the matching node-list builder; any other file
	    /// type gives null, so callers must handle a null array.
	    /// </summary>
	    public virtual string[] GetNodeList(UniversalFileType type)
	    {
		    switch (EditFileType)
		    {
			    case EditableFileType.Source:
				    return GetNodeList_source(type);
			    case EditableFileType.Script:
				    return GetNodeList_script(type);
			    case EditableFileType.Vector:
				    return GetNodeList_vector(type);
		    }
		    return null;
	    }

	    /// <summary>
	    /// Same dispatch as GetNodeList but for symbol lists; a file type outside Source, Script
	    /// and Vector returns null.
	    /// </summary>
	    public virtual string[] GetSymbolList(UniversalFileType type)
	    {
		    switch (EditFileType)
		    {
			    case EditableFileType.Source:
				    return GetSymbolList_source(type);
			    case EditableFileType.Script:
				    return GetSymbolList_script(type);
			    case EditableFileType.Vector:
				    return GetSymbolList_vector(type);
		    }
		    return null;
	    }

        /// <summary>
        /// Prevents extra screen repainting
        /// </summary>
        private void StopRepaint() 
        { 
            // WM_SETREDRAW with false freezes painting of the box so a batch of edits doesn't
            // redraw after each one.
            SafeNativeMethods.SendMessage(_richTextBox.Handle, (int)WM.SETREDRAW, false, IntPtr.Zero);            
            // Saves the current event mask into _eventMask; StartRepaint writes this saved value
            // back, so the two calls must be paired in order.
            _eventMask = SafeNativeMethods.SendMessage(_richTextBox.Handle, (int)EmMisc.EM_GETEVENTMASK, false, IntPtr.Zero); 
        }

        /// <summary> 
        /// Must be called after StopRepaint()
        /// </summary>
        private void StartRepaint() 
        { 
            // Restores the event mask saved by StopRepaint before redraw is re-enabled, then
            // WM_SETREDRAW true lets the box paint again.
            SafeNativeMethods.SendMessage(_richTextBox.Handle, (int)EmMisc.EM_SETEVENTMASK, false, _eventMask);
            SafeNativeMethods.SendMessage(_richTextBox.Handle, (int)WM.SETREDRAW, true, IntPtr.Zero);
            _richTextBox.Invalidate(); // Calls Invalidate() which forces full window redraw
        }

	    /// <summary>
	    /// Appends a new state block to the end of the file: a blank line, the delimiter, the begin
	    /// comment, the type-specific body with a placeholder line, the end comment and the
	    /// delimiter again. It then scrolls there, re-highlights only the appended range and
	    /// selects the placeholder so the user can type over it.
	    /// </summary>
	    public void AddNewStateTemplate(StateMachine.StateMachineType smt, string name, string stateType)
	    {
		    string stateTypeLower = stateType.ToLower(CultureInfo.InvariantCulture);

		    StateTemplate template = null;
		    // Linear search for the first template whose smt equals the requested type; later
		    // duplicates in _stateTemplateList are never used.
		    for (int i = 0; i < _stateTemplateList.Length; i++)
		    {
			    if (smt == _stateTemplateList[i].smt)
			    {
				    template = _stateTemplateList[i];
				    break;
			    }
		    }
		    // With no template for this state machine type the method changes nothing and writes
		    // no output line.
		    if (template == null)
		    {
			    return;
		    }

		    // The block starts with a line break so the delimiter never joins the last existing
		    // line of the file.
		    string newText = "";
		    newText += Environment.NewLine;
		    newText += template.delimiterCommentLine + Environment.NewLine;
		    newText += String.Format(template.beginCommentLine, stateTypeLower, name) + Environment.NewLine;

		    int cursorOffset = 0;
		    int cursorLen = 0;
		    // For a type that has a template but is neither Spd816SM nor ETpuSM, only the comment
		    // and delimiter lines are written, and the cursor offset and length stay zero.
		    if (smt == StateMachine.StateMachineType.Spd816SM)
		    {
			    // startTemplate
			    newText += String.Format(template.startTemplate, name);
			    // The offset is counted from the start of the appended block and taken before the
			    // placeholder is added; later it becomes prevLen + cursorOffset, and the selection
			    // length is the placeholder's length.
			    cursorOffset = newText.Length - 3;
			    string msg = " // <replace with user state code starting on this line>";
			    cursorLen = msg.Length;
			    newText += msg + Environment.NewLine;
			    newText += String.Format(template.endTemplate, name) + Environment.NewLine;
		    }
		    else if (smt == StateMachine.StateMachineType.ETpuSM)
		    {
			    // The ETpuSM templates take three arguments: the file's raw prefix, the state name
			    // and the state type as given, not lower-cased.
			    string prefix = _fileName.GetRawPrefix();

			    // startTemplate
			    newText += String.Format(template.startTemplate, prefix, name, stateType) + Environment.NewLine + "{" + Environment.NewLine;
			    // Taken after the opening brace line is appended and before the placeholder, so it
			    // is measured back from the end of the brace line.
			    cursorOffset = newText.Length - 5;
			    string msg = "// <begin user state code here>";
			    cursorLen = msg.Length;
			    newText += msg + Environment.NewLine;
			    newText += "}" + Environment.NewLine + String.Format(template.endTemplate, prefix, name, stateType) + Environment.NewLine;
		    }

		    newText += String.Format(template.endCommentLine, stateTypeLower, name) + Environment.NewLine;
		    newText += template.delimiterCommentLine + Environment.NewLine;

		    // Length of the text before the append; it marks where the new block begins, for
		    // scrolling, highlighting and the final selection.
		    int prevLen = _richTextBox.Text.Length;
		    _richTextBox.Text += newText;

		    // Line holding the first appended character; because the block starts with a line
		    // break, the delimiter lands one line below it.
		    int newTemplateLine = _richTextBox.GetLineFromCharIndex(prevLen);
		    ScrollToLine(newTemplateLine);
		    // Only the characters from prevLen to the new end are re-highlighted, so the cost
		    // depends on the block size rather than the file size.
		    DoSyntaxHighlightHandler(prevLen, _richTextBox.Text.Length, false);

		    // Leave cursor in position of user code
		    _richTextBox.SelectionStart = prevLen + cursorOffset;
		    _richTextBox.SelectionLength = cursorLen;

            // The reported number is three lines past the line where the append began, in
            // one-based numbering.
            OutputWindow.OutputLines("SMC INFO \"" + _fileName.Name + "\" line " + (newTemplateLine + 3).ToString() +
                ":  Added new state template '" + name + "'");
	    }

        /// <summary>
        /// Renames one state in place by finding and replacing four pieces in order: the begin
        /// comment, the start label or start template, the end template and the end comment. Each
        /// search runs on the text as left by the previous replacement. Pieces that aren't found
        /// are skipped, so a partial template is renamed as far as it matches.
        /// </summary>
        public void UpdateStateTemplate(StateMachine.StateMachineType smt, string oldName, string oldStateType, string newName, string newStateType)
        {
		    string oldStateTypeLower = oldStateType.ToLower(CultureInfo.InvariantCulture);
            string newStateTypeLower = newStateType.ToLower(CultureInfo.InvariantCulture);

		    StateTemplate template = null;
		    for (int i = 0; i < _stateTemplateList.Length; i++)
		    {
			    if (smt == _stateTemplateList[i].smt)
			    {
				    template = _stateTemplateList[i];
				    break;
			    }
		    }
		    if (template == null)
		    {
			    return;
		    }

		    // Save current informaton
		    int oldSelectionStart = _richTextBox.SelectionStart;
		    int oldSelectionLen = _richTextBox.SelectionLength;

		    // For Spd816SM a backslash is put before the formatted begin comment, so its first
		    // character is escaped in the regex pattern; the ETpuSM comment is used as a pattern
		    // unchanged.
		    string oldStartCmtStr = ((smt == StateMachine.StateMachineType.Spd816SM) ? @"\" : "") + String.Format(template.beginCommentLine, oldStateTypeLower, oldName);
		    string newStartCmtStr = String.Format(template.beginCommentLine, newStateTypeLower, newName);

		    string oldStartStr = "";
		    string newStartStr = "";
		    if (smt == StateMachine.StateMachineType.Spd816SM)
		    {
			    // \b requires a word boundary before the name, so renaming "Idle" finds "Idle:"
			    // but not the tail of "FastIdle:". The replacement text is plain and needs no
			    // boundary marker.
			    oldStartStr = @"\b" + oldName + ":"; // oldName:
			    newStartStr = newName + ":"; // newName:
		    }
		    else if (smt == StateMachine.StateMachineType.ETpuSM)
		    {
			    string prefix = _fileName.GetRawPrefix();
			    // The old start line is rebuilt from the template with the old name and type, so
			    // it only matches if the file still holds the exact text the template produced.
			    oldStartStr = @"\b" + String.Format(template.startTemplate, prefix, oldName, oldStateType);
			    newStartStr = String.Format(template.startTemplate, prefix, newName, newStateType);
		    }

		    string oldEndStr = "";
		    string newEndStr = "";
		    if (smt == StateMachine.StateMachineType.Spd816SM)
		    {
			    oldEndStr = @"\b" + String.Format(template.endTemplate, oldName);
			    newEndStr = String.Format(template.endTemplate, newName);
		    }
		    else if (smt == StateMachine.StateMachineType.ETpuSM)
		    {
			    string prefix = _fileName.GetRawPrefix();
			    oldEndStr = @"\b" + String.Format(template.endTemplate, prefix, oldName, oldStateType);
			    newEndStr = String.Format(template.endTemplate, prefix, newName, newStateType);
		    }

		    string oldEndCmtStr = ((smt == StateMachine.StateMachineType.Spd816SM) ? @"\" : "") + String.Format(template.endCommentLine, oldStateTypeLower, oldName);
		    string newEndCmtStr = String.Format(template.endCommentLine, newStateTypeLower, newName);

		    // Rename region begin comment line
            int minIdx = 1000000;
            int maxIdx = -1;
		    int newTemplateLine = -1;
            
            // The formatted template text is used directly as a regex pattern, and Match returns
            // only the first occurrence in the whole text.
            Regex oldStartCmtRegex = new Regex(oldStartCmtStr, RegexOptions.CultureInvariant);
            Match mm1 = oldStartCmtRegex.Match(_richTextBox.Text);
            if (mm1.Success)
            {
			    _richTextBox.SelectionStart = mm1.Index;
			    _richTextBox.SelectionLength = mm1.Value.Length;
                _richTextBox.SelectedText = newStartCmtStr;

			    // The line of the first piece that is found becomes the scroll target and the line
			    // number that is reported.
			    newTemplateLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
                // The range is built from match positions in the text before each replacement,
                // with old lengths, while the new text may be longer or shorter.
                minIdx = Math.Min(minIdx, mm1.Index);
                maxIdx = Math.Max(maxIdx, mm1.Index + mm1.Value.Length);
            }

            // Rename label
            Regex oldStartRegex = new Regex(oldStartStr, RegexOptions.CultureInvariant);
            Match mm2 = oldStartRegex.Match(_richTextBox.Text);
            if (mm2.Success)
            {
			    _richTextBox.SelectionStart = mm2.Index;
			    _richTextBox.SelectionLength = mm2.Value.Length;
                _richTextBox.SelectedText = newStartStr;

                // Only set here if the begin comment wasn't found, so the earliest piece that was
                // found is the one scrolled to.
                if (newTemplateLine == -1)
			    {
				    newTemplateLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
			    }
                minIdx = Math.Min(minIdx, mm2.Index);
                maxIdx = Math.Max(maxIdx, mm2.Index + mm2.Value.Length);
            }

            // Rename end label
            Regex oldEndRegex = new Regex(oldEndStr, RegexOptions.CultureInvariant);
            Match mm3 = oldEndRegex.Match(_richTextBox.Text);
            if (mm3.Success)
            {
			    _richTextBox.SelectionStart = mm3.Index;
			    _richTextBox.SelectionLength = mm3.Value.Length;
                _richTextBox.SelectedText = newEndStr;

                if (newTemplateLine == -1)
			    {
				    newTemplateLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
			    }
                minIdx = Math.Min(minIdx, mm3.Index);
                maxIdx = Math.Max(maxIdx, mm3.Index + mm3.Value.Length);
            }

            // Rename region end comment line
            Regex oldEndCmtRegex = new Regex(oldEndCmtStr, RegexOptions.CultureInvariant);
            Match mm4 = oldEndCmtRegex.Match(_richTextBox.Text);
            if (mm4.Success)
            {
			    _richTextBox.SelectionStart = mm4.Index;
			    _richTextBox.SelectionLength = mm4.Value.Length;
                _richTextBox.SelectedText = newEndCmtStr;

                if (newTemplateLine == -1)
			    {
				    newTemplateLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
			    }
                minIdx = Math.Min(minIdx, mm4.Index);
                maxIdx = Math.Max(maxIdx, mm4.Index + mm4.Value.Length);
            }

            // Restore prior information
		    if (newTemplateLine == -1)
		    {
			    // When nothing matched, the caller's selection is put back so the rename leaves no
			    // trace; otherwise the view moves to the renamed block.
			    _richTextBox.SelectionStart = oldSelectionStart;
			    _richTextBox.SelectionLength = oldSelectionLen;
		    }
		    else
		    {
			    ScrollToLine(newTemplateLine);
		    }

            // maxIdx stays -1 unless a piece was replaced, so highlighting only runs after a
            // change.
            if (maxIdx > 0)
            {
			    DoSyntaxHighlightHandler(minIdx, maxIdx, false);
		    }

            if (newTemplateLine != -1)
            {
                // The output line is written only when at least one piece was renamed; its number
                // is newTemplateLine plus two.
                OutputWindow.OutputLines("SMC INFO \"" + _fileName.Name + "\" line " + (newTemplateLine + 2).ToString() +
                    ": Change state name from '" + oldName + "' to '" + newName + "'");
            }
        }


	    /// <summary>
	    /// Disables a state by wrapping its begin and end comment lines with the template's
	    /// beginDisable and endDisable text; the code between them is left untouched. Begin and end
	    /// are searched separately, so a missing end still gets the begin marker.
	    /// </summary>
	    public void CommentOutStateTemplate(StateMachine.StateMachineType smt, string name, string stateType)
	    {
		    string stateTypeLower = stateType.ToLower(CultureInfo.InvariantCulture);

		    StateTemplate template = null;
		    for (int i = 0; i < _stateTemplateList.Length; i++)
		    {
			    if (smt == _stateTemplateList[i].smt)
			    {
				    template = _stateTemplateList[i];
				    break;
			    }
		    }
		    if (template == null)
		    {
			    return;
		    }

            // Comment out line
		    string startCmtStr = ((smt == StateMachine.StateMachineType.Spd816SM) ? @"\" : "") + String.Format(template.beginCommentLine, stateTypeLower, name);
		    // As in the rename, Spd816SM patterns get a leading backslash so the comment's first
		    // character is taken literally by the regex.
		    string endCmtStr = ((smt == StateMachine.StateMachineType.Spd816SM) ? @"\" : "") + String.Format(template.endCommentLine, stateTypeLower, name);

		    // Save current informaton
		    int oldSelectionStart = _richTextBox.SelectionStart;
		    int oldSelectionLen = _richTextBox.SelectionLength;
            
            int minIdx = 1000000;
            int maxIdx = -1;
		    int newTemplateLine = -1;

		    // Comment out region begin comment line
            Regex startCmtRegex = new Regex(startCmtStr, RegexOptions.CultureInvariant);
            Match mm1 = startCmtRegex.Match(_richTextBox.Text);
            if (mm1.Success)
            {
			    _richTextBox.SelectionStart = mm1.Index;
			    _richTextBox.SelectionLength = mm1.Value.Length;
                // The matched begin comment is kept and the disable marker is put on its own line
                // above it.
                _richTextBox.SelectedText = template.beginDisable + Environment.NewLine + mm1.Value;

                newTemplateLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
                minIdx = Math.Min(minIdx, mm1.Index);
                // The range is widened by the marker's length so the inserted text is also
                // re-highlighted.
                maxIdx = Math.Max(maxIdx, mm1.Index + mm1.Value.Length + template.beginDisable.Length);
            }

            // Comment out region end comment line
            Regex endCmtRegex = new Regex(endCmtStr, RegexOptions.CultureInvariant);
            Match mm2 = endCmtRegex.Match(_richTextBox.Text);
            if (mm2.Success)
            {
			    _richTextBox.SelectionStart = mm2.Index;
			    _richTextBox.SelectionLength = mm2.Value.Length;
                // The end comment is kept and the closing disable marker is placed on the line
                // after it.
                _richTextBox.SelectedText = mm2.Value + Environment.NewLine + template.endDisable;

			    if (newTemplateLine == -1)
			    {
				    newTemplateLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
			    }
                minIdx = Math.Min(minIdx, mm2.Index);
                maxIdx = Math.Max(maxIdx, mm2.Index + mm2.Value.Length + template.endDisable.Length);
            }

            // Restore prior information
		    if (newTemplateLine == -1)
		    {
			    _richTextBox.SelectionStart = oldSelectionStart;
			    _richTextBox.SelectionLength = oldSelectionLen;
		    }
		    else
		    {
			    ScrollToLine(newTemplateLine);
		    }

            if (maxIdx > 0)
            {
			    DoSyntaxHighlightHandler(minIdx, maxIdx, false);
		    }

		    if (newTemplateLine != -1)
		    {
			    OutputWindow.OutputLines("SMC INFO \"" + _fileName.Name + "\" line " + (newTemplateLine + 2).ToString() +
				    ": Comment out state '" + name + "'");
		    }
	    }

	    /// <summary>
	    /// Finds the start of a state in the box, using the same start pattern as
	    /// IsExistStateTemplate, then scrolls to it and highlights that line. With moveCursor it
	    /// also puts a caret at the match and focuses the editor. No match means nothing happens.
	    /// </summary>
	    public void ScrollToStateTemplate(StateMachine.StateMachineType smt, string name, string stateType, bool moveCursor)
	    {
		    string stateTypeLower = stateType.ToLower(CultureInfo.InvariantCulture);

		    StateTemplate template = null;
		    for (int i = 0; i < _stateTemplateList.Length; i++)
		    {
			    if (smt == _stateTemplateList[i].smt)
			    {
				    template = _stateTemplateList[i];
				    break;
			    }
		    }
		    if (template == null)
		    {
			    return;
		    }

            // Find with region start
		    string posStr = "";
		    if (smt == StateMachine.StateMachineType.Spd816SM)
		    {
			    // Spd816SM states are found by their label, for example "Idle:" with a word
			    // boundary before it.
			    posStr = @"\b" + name + ":"; // oldName:
		    }
		    else if (smt == StateMachine.StateMachineType.ETpuSM)
		    {
			    string prefix = _fileName.GetRawPrefix();
			    posStr = @"\b" + String.Format(template.startTemplate, prefix, name, stateType);
		    }

            Regex startRegex = new Regex(posStr, RegexOptions.CultureInvariant);
            Match mm = startRegex.Match(_richTextBox.Text);
		    if (mm.Success)
		    {
			    // The match line is a line of the box; in mixed assembly view it is mapped back to
			    // the source file line before highlighting.
			    int lineRawMixedAsm = _richTextBox.GetLineFromCharIndex(mm.Index);
			    int lineRawFile = lineRawMixedAsm;
			    if (MixedAssemblyView)
			    {
				    lineRawFile = _mixedAssembly.GetFileLineFromMixedAsmLine(lineRawMixedAsm);
			    }

			    // Called with a file line, which is why the mixed-view line is converted first.
			    ScrollAndHighlight_DEPRECATE(lineRawFile, Lookup.ColorInfo);

                // Leave the cursor at the start position in the editor
                if (moveCursor)
                {
                    // A zero-length selection at the match start leaves a caret there without
                    // selecting text.
                    _richTextBox.SelectionStart = mm.Index;
                    _richTextBox.SelectionLength = 0;
                    _richTextBox.Focus();
                }
		    }
	    }

        /// <summary>
        /// Reports whether the state's start label or start template appears anywhere in the box
        /// text, using the same pattern as ScrollToStateTemplate; a missing template for the type
        /// gives false.
        /// </summary>
        public bool IsExistStateTemplate(StateMachine.StateMachineType smt, string name, string stateType)
        {
		    string stateTypeLower = stateType.ToLower(CultureInfo.InvariantCulture);

		    StateTemplate template = null;
		    for (int i = 0; i < _stateTemplateList.Length; i++)
		    {
			    if (smt == _stateTemplateList[i].smt)
			    {
				    template = _stateTemplateList[i];
				    break;
			    }
		    }
		    if (template == null)
		    {
			    return false;
		    }

            // Find with region start
		    string posStr = "";
		    if (smt == StateMachine.StateMachineType.Spd816SM)
		    {
			    posStr = @"\b" + name + ":"; // oldName:
		    }
		    else if (smt == StateMachine.StateMachineType.ETpuSM)
		    {
			    string prefix = _fileName.GetRawPrefix();
			    posStr = @"\b" + String.Format(template.startTemplate, prefix, name, stateType);
		    }

            Regex startRegex = new Regex(posStr, RegexOptions.CultureInvariant);
            Match mm = startRegex.Match(_richTextBox.Text);
            // Only the first match is tested, so one occurrence is enough for true.
            if (mm.Success) return true;
            return false;
        }

	    /// <summary>
	    /// Replaces every occurrence of oldName that follows a word boundary with newName, then
	    /// restores the caller's selection. Only the start of the name is bounded, so identifiers
	    /// beginning with oldName also change, for example "FooTimer" becomes "BarTimer" when
	    /// renaming "Foo" to "Bar".
	    /// </summary>
	    public void RenameStateMachine(string oldName, string newName)
	    {
		    int selectionStart = _richTextBox.SelectionStart;
		    int selectionLen = _richTextBox.SelectionLength;

            // Rename appropriate state machine pieces
            string rename1Str = @"\b" + oldName;
            // oldName is placed in the pattern unescaped, so characters in it are read with their
            // regex meaning.
            Regex rename1Regex = new Regex(rename1Str, RegexOptions.CultureInvariant);
            MatchCollection rename1Mc = rename1Regex.Matches(_richTextBox.Text);
            for (int i = rename1Mc.Count - 1; i >= 0; i--) // We have to go backwards to not break subsequent pointers as we do the replacement
            {
                Match mm = rename1Mc[i];
                _richTextBox.SelectionStart = mm.Index;
                _richTextBox.SelectionLength = mm.Value.Length;
                // Example: matches at 10 and 50 with "Foo" becoming "FooBar"; replacing at 50
                // first keeps index 10 valid, whereas replacing at 10 first would move the second
                // match to 53.
                _richTextBox.SelectedText = newName;
            }

		    // The restored selection uses the old indices, so after replacements earlier in the
		    // text it may cover shifted characters.
		    _richTextBox.SelectionStart = selectionStart;
		    _richTextBox.SelectionLength = selectionLen;
	    }

	    public void MakeReadOnly(bool isReadOnly)
	    {
            _readOnly = true;
		    _richTextBox.BackColor = Lookup.ColorReadOnly;
	    }

        /// <summary>
        /// Scrolls only when the line is outside the middle half of the visible lines, and then
        /// moves the view so the line sits about a quarter of a screen below the top. Lines already
        /// in view near the top or bottom of short texts are left where they are.
        /// </summary>
        public void ScrollToLine(int line)
        {
            // The first and last visible lines come from the characters at the top-left and
            // bottom-right corners of the client area.
            int firstCharIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));
            int firstLine = _richTextBox.GetLineFromCharIndex(firstCharIndex);

            Point rDualPoint = new Point(_richTextBox.ClientSize.Width, _richTextBox.ClientSize.Height);
            int lastCharIndex = _richTextBox.GetCharIndexFromPosition(rDualPoint);
            int lastLine = _richTextBox.GetLineFromCharIndex(lastCharIndex);

            int visibleLines = lastLine - firstLine;
            int marginLines = (int)(0.25 * visibleLines);

            int firstLineWithMargin = firstLine + marginLines;
            int lastLineWithMargin = firstLine + (int)(0.75 * visibleLines);
            // The line is treated as in view when MinMaxInt returns it unchanged from the band
            // limits.
            int desiredLine = AshUtil.MinMaxInt(firstLineWithMargin, line, lastLineWithMargin);
            if (line == desiredLine)
            {
                return;
            }

            int rectLine = line - marginLines;

            // View under new scheme
            int minLine = Math.Max(0, rectLine);

            // Never scroll off bottom view (this usually is not helpful and creates an unpleasant situation)
            if (firstLine == minLine)
            {
                return;
            }

            // Handle case where text is too small to scroll, but we don't want to reset to them top
            // Here we want to see the entire text in the panel and don't scroll up
            if ((lastCharIndex + 1 >= _richTextBox.TextLength) && (line > firstLineWithMargin))
            {
                return;
            }

            // GetFirstCharIndexFromLine returns -1 for a line past the end, and then no scrolling
            // is done.
            int idx = _richTextBox.GetFirstCharIndexFromLine(minLine);
            if (idx >= 0)
            {
                _richTextBox.Select(idx, 0);
                _richTextBox.ScrollToCaret();
            }
        }

        public bool IsLineInView(int line)
        {
            int firstCharIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));
            int firstLine = _richTextBox.GetLineFromCharIndex(firstCharIndex);

            Point rDualPoint = new Point(_richTextBox.ClientSize.Width, _richTextBox.ClientSize.Height);
            int lastCharIndex = _richTextBox.GetCharIndexFromPosition(rDualPoint);
            int lastLine = _richTextBox.GetLineFromCharIndex(lastCharIndex);

            int visibleLines = lastLine - firstLine;
            int marginLines = (int)(0.1 * visibleLines);

            int firstLineWithMargin = firstLine + marginLines;
            int lastLineWithMargin = firstLine + (int)(0.9 * visibleLines);
            int viewLine = _mixedAssembly.GetViewLineFromFileLine(line, -1); // Convert line to mixed view line (unneeded file view line is ignored)
            // True exactly when MinMaxInt leaves the view line unchanged, meaning it lies inside
            // the band.
            int desiredLine = AshUtil.MinMaxInt(firstLineWithMargin, viewLine, lastLineWithMargin);
            if (viewLine == desiredLine)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts the caret at the start of the given line and scrolls it into view. Out-of-range
        /// lines are clamped to the first or last line first.
        /// </summary>
        public void MakeTopLine(int line)
        {
            // Adjust for line bounds
            int maxIdx = _richTextBox.Lines.Length - 1;
            // With an empty box Lines.Length is 0, so maxIdx is -1 and the line is then raised to
            // 0.
            line = Math.Min(line, maxIdx);
            if (line < 0)
            {
                line = 0;
            }

            int idx = _richTextBox.GetFirstCharIndexFromLine(line);
            if (idx >= 0)
            {
                _richTextBox.Select(idx, 0);
                _richTextBox.ScrollToCaret();
            }
            else
            {
                // Only reached when the clamped line still has no character index.
                Gasket.Bug("Unable to scroll the file line, ..., it is not valid!");
            }
        }

        /// <summary>
        /// Sets the background color of one whole line without moving the user's selection.
        /// Out-of-range line numbers are ignored.
        /// </summary>
        public void HighlightLine(int line, System.Drawing.Color color)
        {
            // The counter is raised for the whole method and lowered on both exit paths so it
            // always returns to its earlier value.
            _disableChangeIsDirtyCnt++;

            if (line < 0 || line >= _richTextBox.Lines.Length)
            {
                _disableChangeIsDirtyCnt--;
                return;
            }

            int selStart = _richTextBox.SelectionStart;
            int selLen = _richTextBox.SelectionLength;

            int idxStart = _richTextBox.GetFirstCharIndexFromLine(line);
            string lineText = _richTextBox.Lines[line];

            // The selection covers the line's characters but not its line break, so only the text
            // of the line is colored.
            _richTextBox.Select(idxStart, lineText.Length);
            _richTextBox.SelectionBackColor = color;
            _keyDownCount++; // Enable _richTextBox_SelectionChanged re-color

            // Restores the selection saved before coloring so the caret ends where it was.
            _richTextBox.Select(selStart, selLen);

            _disableChangeIsDirtyCnt--;
        }

        /// <summary>
        /// Pastes only the plain-text clipboard format, so formatting from the clipboard isn't
        /// brought into the file. Nothing happens unless the editor has focus.
        /// </summary>
        public void PasteText(object sender, System.EventArgs e)
        {
            if (_richTextBox.ContainsFocus)
            {
                // DataFormats.GetFormat("Text") selects the plain text clipboard format.
                _richTextBox.Paste(DataFormats.GetFormat("Text"));
            }
        }

        /// <summary>
        /// Like PasteText, it only acts while the editor has focus, so the shared handler does
        /// nothing when another control is active.
        /// </summary>
        public void SelectAll(object sender, System.EventArgs e)
        {
            if (_richTextBox.ContainsFocus)
            {
                _richTextBox.SelectAll();
            }
        }

        /// <summary>
        /// Spd816 allowed characters for define strings
        /// </summary>
        private bool IsWordChar(char c)
        {
            // Only ASCII letters, digits and underscore count; for example 'é' or '-' return
            // false.
            if (c >= 'a' && c <= 'z') return true;
            if (c >= 'A' && c <= 'Z') return true;
            if (c >= '0' && c <= '9') return true;
            if (c == '_') return true;
            return false;
        }

        /// <summary>
        /// Builds the hover tooltip for the word under the mouse. Checks run at most once per 100
        /// ms, and a new tooltip is computed only when the line or the field index changes. The
        /// source depends on the file kind: assembly tooltips plus symbol values for GTM and
        /// microcode, symbol values for C, and command and parameter hints for scripts followed by
        /// code definitions.
        /// </summary>
        private void MouseMove(object sender, MouseEventArgs e)
        {
            // Time in milliseconds that must pass between two tooltip checks; faster mouse events
            // return at once.
            const double REFRESH_ON_NEW_LINE_TOOLTIP_MSDELAY = 100;
            TimeSpan ts = DateTime.Now - _lastToolTipCheckTime;
            if (ts.TotalMilliseconds < REFRESH_ON_NEW_LINE_TOOLTIP_MSDELAY)
            {
                return;
            }
            _lastToolTipCheckTime = DateTime.Now;

            FileName f = GetFileName();
            UniversalFileType ft = ProjectFile.GetFileType(f);
            // Files of other kinds get no tooltip at all.
            if (!LookupFileInfo.IsMc33816AsmFile(ft) && !LookupFileInfo.IsGtmAsmFile(ft) && !LookupFileInfo.IsCFile(ft)
                && !LookupFileInfo.IsAnyScriptFile(ft))
            {
                return;
            }

            int xPos = e.X;
            // The mouse position is shifted up by the box's Top before it is turned into a
            // character index.
            int yPos = e.Y - _richTextBox.Top;

            // charPos is the column in the line, found as the character index under the mouse
            // minus the index of the line's first character.
            int idx = _richTextBox.GetCharIndexFromPosition(new Point(xPos, yPos));
            int line = _richTextBox.GetLineFromCharIndex(idx);
            int lineIdx = _richTextBox.GetFirstCharIndexFromLine(line);
            int charPos = idx - lineIdx;
            string lineTxt = "";
            // A failing line lookup leaves lineTxt empty, which yields no fields and ends the
            // method below.
            try
            {
                lineTxt = _richTextBox.Lines[line];
            }
            catch
            {
            }

            // Run through fields (space delimited text) in line to see which one of them matches the mouse position
            Regex fieldRegex = new Regex(@"[\w\:]+", RegexOptions.CultureInvariant); // Note: Colon character needed for enum definitions
            // Fields are runs of word characters and colons; for example "s1::Run = 3" gives
            // fields "s1::Run" and "3".
            MatchCollection fieldMc = fieldRegex.Matches(lineTxt);
            int fieldIdx = -1;
            int fIdx = 0;
            string fieldText = "";
            foreach (Match mm in fieldMc)
            {
                int startIdx = mm.Index;
                int endIdx = mm.Length + startIdx;
                // The end index is included, so a mouse just past the last character still selects
                // that field; for example charPos 4 in "LOAD r1" picks "LOAD".
                if (charPos == AshUtil.MinMaxInt(startIdx, charPos, endIdx))
                {
                    fieldIdx = fIdx;
                    fieldText = mm.Value;
                    break;
                }
                fIdx++;
            }

            // Hovering over spaces or punctuation leaves no field and changes no tooltip.
            if (fieldText == "")
            {
                return;
            }

            // Check for the asm, GTM, and script syntax
            bool testGtmAssembly = false;
            // In mixed assembly view with a GTM active target, assembly lines get GTM tooltips
            // even though the file is not a GTM assembly file.
            if (this.MixedAssemblyView)
            {
                int id = Gasket.GetActiveTarget();
                string path = "???";
                GasketTargetType currentTargetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(id, ref path, ref currentTargetType);
                if ((currentTargetType == GasketTargetType.GTT_GTM) && this.MixedAssembly.IsViewLineAssembly(line))
                {
                    testGtmAssembly = true;
                }
            }
            // Caching the line and field index means moving within the same word doesn't rebuild
            // the tooltip.
            if ((_lastToolTipLine != line) || (_lastToolTipField != fieldIdx))
            {
                _lastToolTipLine = line;
                _lastToolTipField = fieldIdx;
                // Text from "//" on is removed before the assembly tooltip lookups; fieldText was
                // taken from the full line, so a word inside a comment still gets symbol lookups.
                int commentPos = lineTxt.IndexOf(@"//");
                if (commentPos >= 0) // Shorten to after any comment character sequence
                {
                    lineTxt = lineTxt.Substring(0, commentPos); // Remove comment teext
                }
                string toolTipText = "";

                // Check for GTM target specific syntax
                if (LookupFileInfo.IsGtmAsmFile(ft) || testGtmAssembly)
                {
                    // The GTM assembly helper fills toolTipText from the line and column; symbol
                    // values found afterwards are put above it, separated by a blank line.
                    MainForm._gtmAsm.GetToolTipText(lineTxt, charPos, out toolTipText);

                    // Check for user enum/macro/int syntax
                    {
                        string valToolTip;
                        bool definedValue;
                        // When both a symbol value and an assembly tooltip exist, the value comes
                        // first, for example "X = 5", a blank line, then the instruction help.
                        if (MainForm.GetSymbolValTooltipFromName(f, fieldText, out valToolTip, out definedValue))
                        {
                            if (toolTipText == "")
                            {
                                toolTipText = valToolTip;
                            }
                            else
                            {
                                toolTipText = valToolTip + Environment.NewLine + Environment.NewLine + toolTipText;
                            }
                        }

                        // Finally check for symbols defined in the ctl files (keep after others to let these override (do not display more than one tooltip at a time))
                        string symbolVal, symbolCmnt;
                        int definePort;
                        TargetRootTreeNode definedTarget;
                        MacroDefinition macroDef;
                        SymbolDefinition symbolDef;
                        if ((toolTipText == "") && ProjectFile.GetCodeDefinition(_fileName.Read(), line + 1, fieldText, out symbolVal, out symbolCmnt, out definePort, out definedTarget, out macroDef, out symbolDef))
                        {
                            toolTipText = symbolVal;
                        }
                    }
                }

                // Check for Microcode syntax
                else if (LookupFileInfo.IsMc33816AsmFile(ft))
                {
                    // Same layering as the GTM branch, but using the microcode assembly helper.
                    MainForm._mc33816Asm.GetToolTipText(lineTxt, charPos, out toolTipText);

                    // Check for user enum/macro/int syntax
                    {
                        string valToolTip;
                        bool definedValue;
                        if (MainForm.GetSymbolValTooltipFromName(f, fieldText, out valToolTip, out definedValue))
                        {
                            if (toolTipText == "")
                            {
                                toolTipText = valToolTip;
                            }
                            else
                            {
                                toolTipText = valToolTip + Environment.NewLine + Environment.NewLine + toolTipText;
                            }
                        }
                        string symbolVal, symbolCmnt;
                        int definePort;
                        TargetRootTreeNode definedTarget;
                        MacroDefinition macroDef;
                        SymbolDefinition symbolDef;
                        if ((toolTipText == "") && ProjectFile.GetCodeDefinition(_fileName.Read(), line + 1, fieldText, out symbolVal, out symbolCmnt, out definePort, out definedTarget, out macroDef, out symbolDef))
                        {
                            toolTipText = symbolVal;
                        }
                    }
                }

                // Check for C syntax
                else if (LookupFileInfo.IsCFile(ft))
                {
                    // Check for user enum/macro/int syntax
                    string valToolTip;
                    bool definedValue;
                    // For C files a symbol value is used if found; otherwise the code definition
                    // lookup for this line is tried.
                    if (MainForm.GetSymbolValTooltipFromName(f, fieldText, out valToolTip, out definedValue))
                    {
                        toolTipText = valToolTip;
                    }
                    else
                    {
                        string symbolVal, symbolCmnt;
                        int definePort;
                        TargetRootTreeNode definedTarget;
                        MacroDefinition macroDef;
                        SymbolDefinition symbolDef;
                        if (ProjectFile.GetCodeDefinition(_fileName.Read(), line + 1, fieldText, out symbolVal, out symbolCmnt, out definePort, out definedTarget, out macroDef, out symbolDef))
                        {
                            toolTipText = symbolVal;
                        }
                    }
                }

                // Check for Script syntax
                else if (LookupFileInfo.IsAnyScriptFile(ft))
                {
                    // Counts extra lines joined in for multi-line script statements; the joining
                    // stops at MAX_SCRIPT_PARAM_CNT.
                    int numLinesParsed = 0;

                    // Check for user enum/macro/int syntax
                    string valToolTip;
                    if (MainForm.GetScriptVarTooltipFromName(f, fieldText, out valToolTip))
                    {
                        toolTipText = valToolTip;
                    }
                    else
                    {
                        // Allow multi-line parsing
                        bool forceParse = true;
                        int startPos = 0;
                        int lineParse = line;
                        int parseNum = -1;
                        // Re-parses the growing statement text until no step asks for another
                        // pass. A pass is asked for when a call under the cursor lacks its close
                        // group, when the cursor is inside a nested call that is not a known
                        // command, or when a line continuation above is joined.
                        while (forceParse)
                        {
                            forceParse = false;
                            // Parsing starts at startPos, which is zero or just past an opening
                            // bracket when a nested call is searched.
                            MatchCollection mc2 = _scriptRegex.Matches(lineTxt, startPos);
                            bool checkForLineContinuation = false;
                            foreach (Match mm2 in mc2)
                            {
                                Group close = mm2.Groups["funcClose"];

                                //--Priority 1
                                if ((mm2.Index <= charPos) && (charPos <= mm2.Index + mm2.Length))
                                {
                                    // Groups of the script regex: the command name, its opening
                                    // bracket, the first parameter and the later parameters, whose
                                    // repeated captures give each one.
                                    Group command = mm2.Groups["scriptCommand"];
                                    Group open = mm2.Groups["funcOpen"];
                                    Group param0 = mm2.Groups["scriptParam0"];
                                    Group paramN = mm2.Groups["scriptParamN"];
                                    List<string> paramList = new List<string>();
                                    if (param0.Success)
                                    {
                                        paramList.Add(param0.Value.Trim());
                                    }
                                    for (int ii = 0; ii < paramN.Captures.Count; ++ii)
                                    {
                                        paramList.Add(paramN.Captures[ii].Value.Trim());
                                    }
                                    // An unclosed call with more parameters than the last pass saw
                                    // pulls in the next line and parses again; parseNum stops
                                    // repeated joins once a pass adds no parameters.
                                    if ((paramList.Count > parseNum) && !close.Success)
                                    {
                                        parseNum = paramList.Count;
                                        string more = "";
                                        try
                                        {
                                            // The next line is joined with a trailing space; a
                                            // line starting with '#' or '//' is treated as empty,
                                            // and reading past the last line leaves more empty.
                                            more = _richTextBox.Lines[++lineParse] + " "; // Reset more if we couldn't get extra string
                                            string temp = more.Trim();
                                            if (temp.Length > 1)
                                            {
                                                if ((temp[0] == '#') || ((temp[0] == '/') && (temp[1] == '/'))) // Skip a comment line
                                                {
                                                    more = "";
                                                }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        lineTxt = lineTxt + more; // Extend string to next line using a space as white space
                                        // Once the join limit is reached the loop stops with
                                        // forceParse still false.
                                        if (numLinesParsed++ >= MAX_SCRIPT_PARAM_CNT)
                                        {
                                            break; // paramList.Count should have enough context (do not allow too many)
                                        }
                                        forceParse = true;
                                        break;
                                    }
                                    // With the cursor on the command name the tooltip describes
                                    // the command itself, with parameter index -1.
                                    if (command.Success && command.Index <= charPos && charPos <= command.Index + command.Length)
                                    {
                                        toolTipText = MainForm._scriptSyntax.GetToolTip(ScriptSyntax.GetScriptTargetFromFileName(_fileName), command.Value, "", -1, paramList);
                                    }
                                    else if (command.Success && open.Success && !MainForm._scriptSyntax.IsCmd(ScriptSyntax.GetScriptTargetFromFileName(_fileName), command.Value))
                                    {
                                        // The word before the bracket is not a known command, so
                                        // parsing restarts just after the bracket to find the call
                                        // that contains the cursor.
                                        startPos = open.Index + 1;
                                        forceParse = true;
                                        break;
                                    }
                                    else
                                    {
                                        // Parse thru command parameter list to find syntax hints
                                        int cmdParamCnt = MainForm._scriptSyntax.GetCmdParamCntReadAdjusted(ScriptSyntax.GetScriptTargetFromFileName(_fileName), command.Value);
                                        // pttmType counts parameter positions from 1 so it can be
                                        // compared with the command's parameter count; for example
                                        // with a count of 2 only the first two parameters get
                                        // hints.
                                        int pttmType = 1; // Commands are type zero which is skipped
                                        if (param0.Success && param0.Index <= charPos && charPos <= param0.Index + param0.Length && pttmType <= cmdParamCnt)
                                        {
                                            toolTipText = MainForm._scriptSyntax.GetToolTip(ScriptSyntax.GetScriptTargetFromFileName(_fileName), command.Value, param0.Value.Trim(), 0, paramList);
                                        }
                                        else
                                        {
                                            for (int ii = 0; ii < paramN.Captures.Count; ++ii)
                                            {
                                                // The parameter index passed to GetToolTip is ii +
                                                // 1, since param0 is index 0.
                                                pttmType++;
                                                if (paramN.Captures[ii].Index <= charPos && charPos <= paramN.Captures[ii].Index + paramN.Captures[ii].Length && pttmType <= cmdParamCnt)
                                                {
                                                    toolTipText = MainForm._scriptSyntax.GetToolTip(ScriptSyntax.GetScriptTargetFromFileName(_fileName), command.Value, paramN.Captures[ii].Value.Trim(), ii + 1, paramList);
                                                }
                                            }
                                        }
                                    }
                                }
                            
                                //--Priority 2
                                if (charPos < mm2.Index)
                                { // Stop searching to save some CPU time
                                    break;
                                }
                                if (close.Success) // Check for extraneous close line (don't have it be the current selected item in code)
                                {
                                    checkForLineContinuation = true;
                                }
                            }
                            // When nothing matched on the joined text, the previous line is
                            // prepended to catch a statement that started higher up; a seen close
                            // group or a non-positive line prevents this.
                            if ((toolTipText == "") && !forceParse && (line > 0) && !checkForLineContinuation) // Check for line continuation before this point in the code
                            {
                                // line is moved up here, and the code definition lookup below uses
                                // this changed line.
                                --line;
                                string lineUpTxt = _richTextBox.Lines[line] + " ";
                                string temp = lineUpTxt.Trim();
                                if (temp.Length > 1)
                                {
                                    if ((temp[0] == '#') || ((temp[0] == '/') && (temp[1] == '/'))) // Stop at a comment line
                                    {
                                        break;
                                    }
                                }
                                lineTxt = lineUpTxt + lineTxt; // Extend string to next line using a space as white space
                                // Example: prepending "run(a, " (7 characters) moves column 3 of
                                // the original line to column 10 of the joined text.
                                charPos += lineUpTxt.Length; // Keep string parse position in sync with added chars
                                if (numLinesParsed++ < MAX_SCRIPT_PARAM_CNT) // Don't allow too many lines to be parsed
                                {
                                    forceParse = true;
                                }
                                startPos = 0;
                            }
                        }
                    }

                    {
                        // Priority 3
                        string symbolVal, symbolCmnt;
                        int definePort;
                        TargetRootTreeNode definedTarget;
                        MacroDefinition macroDef;
                        SymbolDefinition symbolDef;
                        // Runs for every script hover: a non-empty code definition either becomes
                        // the tooltip or is put above the script hint as "MACRO 'name' = value".
                        if (ProjectFile.GetCodeDefinition(_fileName.Read(), line + 1, fieldText, out symbolVal, out symbolCmnt, out definePort, out definedTarget, out macroDef, out symbolDef))
                        {
                            if ((symbolVal != null) && (symbolVal != ""))
                            {
                                if (toolTipText == "")
                                {
                                    toolTipText = symbolVal;
                                }
                                else
                                {
                                    toolTipText = "MACRO '" + fieldText + "' = " + symbolVal + Environment.NewLine + Environment.NewLine + toolTipText;
                                }
                            }
                        }
                    }
                }

                // Make it a popup
                if (_lastToolTipStr != toolTipText)
                {
                    // The tooltip control is updated only when the text differs, and g_toolTipCnt
                    // counts these updates; an empty string is also set, which clears the tooltip.
                    _lastToolTipStr = toolTipText;
                    this.ToolTip.SetToolTip(_richTextBox, _lastToolTipStr);
                    g_toolTipCnt++;
                }
            }
        }

        /// <summary>
        /// Return current token while mouse is hovering
        /// </summary>
        public string GetHelpToken()
        {
            // Returns the help keyword under the screen cursor for microcode assembly and primary
            // script files in source or script tabs, or an empty string. Script files return the
            // word itself; assembly words must match the keyword list.
            string helpKeyword = "";

            // Get keyword in view if over branch box
            if ((this.Type == TabPageMgr.TabType.Source) || (this.Type == TabPageMgr.TabType.Script))
            {
                if (LookupFileInfo.IsMc33816AsmFile(this.FileType) || LookupFileInfo.IsPrimaryScriptFile(this.FileType))
                {
                    Point rPos = this._richTextBox.PointToClient(Cursor.Position);
                    int idx = this._richTextBox.GetCharIndexFromPosition(rPos);
                    int line = this._richTextBox.GetLineFromCharIndex(idx);
                    int lineIdx = this._richTextBox.GetFirstCharIndexFromLine(line);
                    int charPos = idx - lineIdx;
                    string text = this._richTextBox.Lines[line];
                    // The list is searched in order up to the boundary marker, so entries after it
                    // are never offered as help keywords.
                    string[] keywordList = GetKeywordList(UniversalFileType.SourceAsm816); // search order matters (command)
                    Regex fieldRegex = new Regex(@"[_A-Za-z0-9]+", RegexOptions.CultureInvariant);
                    MatchCollection fieldMc = fieldRegex.Matches(text);
                    foreach (Match mm in fieldMc)
                    {
                        string fieldText = mm.Value;
                        if ((mm.Index <= charPos) && ((mm.Index + fieldText.Length) >= charPos))
                        {
                            if (LookupFileInfo.IsPrimaryScriptFile(this.FileType))
                            {
                                helpKeyword = fieldText;
                                break;
                            }
                            // Later matching entries overwrite earlier ones, so the last match
                            // before the boundary wins, and the list's spelling is returned rather
                            // than the text's.
                            foreach (string keyword in keywordList)
                            {
                                if (keyword == "__NO_HELP_KEYWORD_BOUNDARY__")
                                {
                                    break;
                                }
                                // The case-insensitive comparison lets "load" in the text return
                                // "LOAD" when the list holds that spelling.
                                if (AshUtil.StrEqualsCaseIgnore(fieldText, keyword))
                                {
                                    helpKeyword = keyword;
                                }
                            }
                        }
                        // Fields are in text order, so once one starts after the cursor no later
                        // one can contain it.
                        if (mm.Index > charPos)
                        { // Stop searching to save some CPU time
                            break;
                        }
                    }
                }
            }
            return helpKeyword;
        }

        /// <summary>
        /// Return current token while mouse is hovering
        /// </summary>
        public string GetCurrentToken()
        {
            // Returns the word of letters, digits and underscores under the screen cursor in
            // source, script or vector tabs, or an empty string; a position right after a word
            // still returns that word.
            string curToken = "";

            // Get keyword in view if over branch box
            if ((this.Type == TabPageMgr.TabType.Source) || (this.Type == TabPageMgr.TabType.Script) || (this.Type == TabPageMgr.TabType.Vector))
            {
                Point rPos = this._richTextBox.PointToClient(Cursor.Position);
                int idx = this._richTextBox.GetCharIndexFromPosition(rPos);
                int line = this._richTextBox.GetLineFromCharIndex(idx);
                int lineIdx = this._richTextBox.GetFirstCharIndexFromLine(line);
                int charPos = idx - lineIdx;
                string text = this._richTextBox.Lines[line];
                Regex fieldRegex = new Regex(@"[_A-Za-z0-9]+", RegexOptions.CultureInvariant);
                MatchCollection fieldMc = fieldRegex.Matches(text);
                foreach (Match mm in fieldMc)
                {
                    string fieldText = mm.Value;
                    // Both ends are included, so with "abc" at 0 a cursor column of 3 returns
                    // "abc".
                    if ((mm.Index <= charPos) && ((mm.Index + fieldText.Length) >= charPos))
                    {
                        curToken = fieldText;
                        break;
                    }
                    if (mm.Index > charPos)
                    { // Stop searching to save some CPU time
                        break;
                    }
                }
            }
            return curToken;
        }

        /// <summary>
        /// Return current line in view if mouse is hovering (not yet supported in single file move only)
        /// </summary>
        public PASSFAIL GetCurrentFileLine(out string filename, out int line)
        {
            // Outputs stay null and -1 when FAIL is returned for other tab types.
            filename = null;
            line = -1;
            if ((this.Type == TabPageMgr.TabType.Source) || (this.Type == TabPageMgr.TabType.Script) || (this.Type == TabPageMgr.TabType.Vector))
            {
                Point rPos = this._richTextBox.PointToClient(Cursor.Position);
                int idx = this._richTextBox.GetCharIndexFromPosition(rPos);
                // The line is the zero-based line of the box under the mouse, not mapped through
                // the mixed assembly view.
                line = this._richTextBox.GetLineFromCharIndex(idx);
                filename = _fileName.Read();
                return PASSFAIL.PASS;
            }
            return PASSFAIL.FAIL;
        }

	    private void MouseDoubleClick(Object sender, MouseEventArgs e)
	    {
		    string txt = _richTextBox.SelectedText;

            int start, len;
            // The expanded selection range is worked out from the mouse event and then replaces
            // the selection made by the double click.
            GetExpandedSelection(out start, out len, e);

		    _richTextBox.SelectionStart = start;
            _richTextBox.SelectionLength = len;

		    // A space key event is passed to start the auto-complete session for the newly
		    // selected word.
		    KeyPressEventArgs arg = new KeyPressEventArgs(' ');
		    StartUpdateAutoCompleteSession(arg, true);
	    }
    }
}

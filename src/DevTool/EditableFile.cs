/*
 * Provides code completion and bulk-edit view preservation for an editor tab built around a rich
 * text box. SetupCodeCompletionWindow sorts the candidates with ImprovedAlnumCompare and fills the
 * shared list box on MainForm. It preselects an item from prefix matches and the
 * most-recently-used history, and records where the typed prefix starts and what it is.
 * ApplyAutoComplete later reads that state to replace the prefix with the chosen item, add a
 * separator that depends on file type, field position and the trailing-semicolon flag, and then
 * either restart completion for the next field or close the list. Two nesting counters let callers
 * wrap bulk edits: PushScreenViewDisableScroll/PopScreenViewMaybeEnable and
 * PushSuspendPainting/PopSuspendPainting each act only on the outermost call, so every Push must
 * be matched by a Pop.
 */
using System;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Management;


namespace DevTool
{
    #region EditableFile

	public partial class EditableFile : TabPageInfo, IDisposable
	{
        protected bool        _readOnly;
        protected int         _textDirtyOffset;
        protected bool        _textDirtyDirty;
        protected int         _textDirtyStartOffset;
        protected int         _textDirtyTriggerOffset;
        protected bool        _textDirtyFirstPass;
        protected int         _textDirtyPasteLength;
        protected int         _textDirtySavedStart;
        protected int         _textDirtySavedEnd;
        private bool        _changeFromReplace;
        /// <summary>
        /// Marked volatile, so a read on one thread is not served from a cached copy and sees
        /// writes made by another thread.
        /// </summary>
        private volatile bool _syntaxHighlightThreadActive;
        private volatile bool _syntaxHighlightThreadStop;
        private volatile int  _keyDownCount;
        private UniversalFileType _fileType;
        private EditableFileType  _editFileType;
        private GetNumber.NumStyle _gotoLineNumStyle;
        private ProjectDependencyStatus _projectDependencyStatus;
        private ToolTip _toolTip;
        protected int _disableChangeIsDirtyCnt;
        private IntPtr _eventMask;
        private StringBuilder _CCout_str;
        private const double CppTimeoutMs = 2000;
        private bool _pendingMixedAsm;
        private int g_toolTipCnt;
        private bool _isMarkerSearchOn;
        private MixedAssembly _mixedAssembly;
        private const int MAX_SCRIPT_PARAM_CNT = 16;

        #region Varibles_And_Subclasses_And_Enums
        //Varibles & structures
        private bool _pushScreenViewIsFocused;
        /// <summary>
        /// Nesting depth for PushScreenViewDisableScroll/PopScreenViewMaybeEnable; the view is
        /// saved when it goes from 0 to 1 and restored when it goes from 1 back to 0.
        /// </summary>
        private int _pushScreenViewPushCnt;
        private bool _pushScreenViewSaveRestoreSelection;// We grab selection when we start, yet should we restore when we leave?
        /// <summary>
        /// Nesting depth for PushSuspendPainting/PopSuspendPainting, with the same outermost-only
        /// rule as the screen-view counter.
        /// </summary>
        private int _pushSuspendPaintingPushCnt;

        /// <summary>
        /// Scroll position captured by EM_GETSCROLLPOS on the outermost PushSuspendPainting and
        /// written back by the matching Pop.
        /// </summary>
        private Point _ScrollPoint;
        /// <summary>
        /// Event mask read on the outermost PushSuspendPainting and restored with EM_SETEVENTMASK
        /// by the matching Pop.
        /// </summary>
        private IntPtr _EventMask;
        #endregion Variables_And_Subclasses_And_Enums


        /// <summary>
        /// Nested calls only raise the counter, so inner callers cannot overwrite the state saved
        /// by the outermost one. Example: Push, Push, Pop, Pop saves once on the first Push and
        /// restores once on the last Pop.
        /// </summary>
        public void PushScreenViewDisableScroll(bool isSaveRestoreSelection)
        {
            // The post-increment tests the old value, so this block runs only when no push was
            // already active.
            if (_pushScreenViewPushCnt++ == 0)
            {
                _pushScreenViewSaveRestoreSelection = isSaveRestoreSelection;
                if (isSaveRestoreSelection)
                {
                    _pushScreenViewStart = _richTextBox.SelectionStart;
                    _pushScreenViewLength = _richTextBox.SelectionLength;
                }
                _pushScreenViewIsFocused = _richTextBox.Focused;
                // Save current position
                int _toplineindex = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));
                _pushScreenViewTopLine = _richTextBox.GetLineFromCharIndex(_toplineindex);

                // wParam 1 asks the control to hide the selection highlight while the caller moves
                // the selection during the edit.
                SafeNativeMethods.SendMessage(_richTextBox.Handle, 1087u /* EM_HIDESELECTION */, 1, 0);
                StopRepaint();	// hides margin drawing
            }
        }


        /// <summary>
        /// Undoes PushScreenViewDisableScroll, but only when the outermost level is popped; inner
        /// pops just lower the counter.
        /// </summary>
        public void PopScreenViewMaybeEnable()
        {
            // An unmatched pop is reported, and the counter is forced to 1 so this call still runs
            // the restore and the decrement below leaves it at 0 instead of going negative.
            if (_pushScreenViewPushCnt <= 0)
            {
                Gasket.Bug("_pushScreenViewPushCnt < -, PopScreenViewMaybeEnable()");
                _pushScreenViewPushCnt = 1;
            }
            if (_pushScreenViewPushCnt == 1)
            {
                // The selection is put back only if the outermost push asked for it, because only
                // then were the start and length captured.
                if (_pushScreenViewSaveRestoreSelection)
                {
                    // Make sure our special event handling was put back before adjusting screen.
                    _richTextBox.SelectionStart  = _pushScreenViewStart;
                    _richTextBox.SelectionLength = _pushScreenViewLength;
                }
                // The scroll happens after the selection is restored, because setting the
                // selection can scroll the control and would otherwise undo the restored top line.
                ScrollToTopViewableLine(_pushScreenViewTopLine);
                // wParam 0 shows the selection highlight again, undoing the hide done by the
                // outermost push.
                SafeNativeMethods.SendMessage(_richTextBox.Handle, 1087u /* EM_HIDESELECTION */, 0, 0);

                StartRepaint();	// hides margin drawing
                // Focus is given back only if the box had it when the outermost push ran, so a
                // bulk edit never pulls focus from another control.
                if (_pushScreenViewIsFocused)
                {
                    _richTextBox.Focus();
                }
            }
            _pushScreenViewPushCnt--;
        }


        /// <summary>
        /// Freezes redraw of the rich text box and saves its selection, scroll position and event
        /// mask, so a long run of edits does not repaint or jump the view; nesting works as for the
        /// screen-view pair.
        /// </summary>
        public void PushSuspendPainting()
        {
            // If this was the first push, save our index.
            if (_pushSuspendPaintingPushCnt++ == 0)
            {
                _SuspendIndex = _richTextBox.SelectionStart;
                _SuspendLength = _richTextBox.SelectionLength;

                // WM_SETREDRAW does NOT handle Scrolling Control-Scroll position stuff very well.  :-(
                SafeNativeMethods.SendMessage(_richTextBox.Handle, SafeNativeMethods.EM_GETSCROLLPOS, 0, ref _ScrollPoint);
                // Suspend Painting like we're going to reformat all the text.
                // Stop redrawing:
                SafeNativeMethods.SendMessage(_richTextBox.Handle, SafeNativeMethods.WM_SETREDRAW, 0, IntPtr.Zero);
                // The returned mask is kept so that PopSuspendPainting can hand the same
                // notifications back to the control.
                _EventMask = (IntPtr)SafeNativeMethods.SendMessage(_richTextBox.Handle, 1083 /* EM_GETEVENTMASK */, 0, IntPtr.Zero);
            }
        }


        /// <summary>
        /// On the outermost pop, the selection, scroll position, event mask and redraw flag are
        /// restored in that order, and then a repaint is forced.
        /// </summary>
        public void PopSuspendPainting()
        {
            // Same underflow handling as PopScreenViewMaybeEnable: the counter is forced to 1 so
            // this pop restores once and ends at 0.
            if (_pushSuspendPaintingPushCnt <= 0)
            {
                Gasket.Bug("_pushSuspendPaintingPushCnt < -, PopSuspendPaintingMaybeEnable()");
                _pushSuspendPaintingPushCnt = 1;    // Clean it up.. so it works properly this cycle with the following decrement below.
            }
            // The selection is reapplied before the scroll position, since Select can scroll to
            // the caret and the saved scroll point must win.
            if (_pushSuspendPaintingPushCnt == 1)
            {
                // Make sure our special event handling was put back before adjusting scroll position and LockWindowUpdate value.
                _richTextBox.Select(_SuspendIndex, _SuspendLength);
                // WM_SETREDRAW does NOT handle Scrolling Control-Scroll position stuff very well.  :-(
                SafeNativeMethods.SendMessage(_richTextBox.Handle, SafeNativeMethods.EM_SETSCROLLPOS, 0, ref _ScrollPoint);

                // Start redrawing:
                SafeNativeMethods.SendMessage(_richTextBox.Handle, SafeNativeMethods.EM_SETEVENTMASK, 0, _EventMask);
                // Turning WM_SETREDRAW back on does not repaint anything that changed while it was
                // off, so Invalidate is needed to redraw the edited text.
                SafeNativeMethods.SendMessage(_richTextBox.Handle, SafeNativeMethods.WM_SETREDRAW, 1, IntPtr.Zero);

                _richTextBox.Invalidate();
            }
            _pushSuspendPaintingPushCnt--;
        }

        /// <summary>
        /// Changes HideSelection, which makes the control scroll to the caret, while the selection
        /// and scroll position are held by the suspend-painting pair.
        /// </summary>
        public void SetHideSelectionNoScroll(bool hide)
        {
            PushSuspendPainting();
            _richTextBox.HideSelection = hide;
            PopSuspendPainting();
        }



        /// <summary>
        /// True while either kind of push is active, letting other code avoid scrolling in the
        /// middle of a bulk edit.
        /// </summary>
        public bool IsScrollDisabled() { return _pushSuspendPaintingPushCnt > 0 || _pushScreenViewPushCnt > 0; }

        #region AutoComplete

        /// <summary>
        /// Set when completion works on an existing selection; ApplyAutoComplete then replaces the
        /// selection and adds no separator.
        /// </summary>
        bool _codeTipIsEdit;
        bool _codeTipIsScriptCmdComplete;
        /// <summary>
        /// Set after a completion is inserted so that the following keystroke handling can tell the
        /// text came from completion; _codeTipEditCompletionKeyStroke records whether that
        /// completion was in edit mode.
        /// </summary>
        bool _codeTipCompletionKeystroke;
        bool _codeTipEditCompletionKeyStroke;
        /// <summary>
        /// Caps both most-recently-used lists at 25 entries. SetupCodeCompletionWindow also uses it
        /// as the "no history hit yet" value of its history rank.
        /// </summary>
        const     int AUTOCOMPLETE_HISTORY_BUFFER_LENGTH = 25;

        /// <summary>
        /// Set by CalculateAutoTextColonNeeded and read by ApplyAutoComplete, so that a last
        /// assembler field does not get a second ';'.
        /// </summary>
        private bool _isAlreadyTrailingSemicolon;

        /// <summary>
        /// Typed prefix and its absolute start in the text, both recorded by
        /// SetupCodeCompletionWindow; ApplyAutoComplete selects this range so that the chosen item
        /// replaces the prefix.
        /// </summary>
        private string _codeTipEntryString;
        private int    _codeTipEntryPosition;
        
        /// <summary>
        /// Returns true when text was inserted or the session was ended by a keystroke, and false
        /// when there was nothing to apply. viaKeystroke is true when a typed character ends
        /// completion; separators are then left to that character, and only a script command is
        /// flagged in _codeTipIsScriptCmdComplete.
        /// </summary>
        public bool ApplyAutoComplete(bool viaKeystroke)
		{
			string matchStr;
            bool isLastField;
            
            _codeTipIsScriptCmdComplete = false;
            
			// First case: a real list item is selected, the list reports a match, and the item is
			// not a placeholder field that still needs editing.
			if (MainForm._codeTipListBox.SelectedItem != null && MainForm._codeTipIsMatch && !MainForm._codeTipIsEditField)
			{
                // Choose the range to replace: the current selection in edit mode, otherwise the
                // typed prefix, otherwise an empty range at the caret.
                if (_codeTipIsEdit && _richTextBox.SelectionLength > 0)
                {
                    _codeTipEntryPosition = _richTextBox.SelectionStart;
                }
                else if (_codeTipEntryString.Length != 0)
                {
                    _richTextBox.SelectionStart = _codeTipEntryPosition;
                    _richTextBox.SelectionLength = _codeTipEntryString.Length;	// select self EntryString
                }
                else
                {
                    _codeTipEntryPosition = _richTextBox.SelectionStart;
                }
                matchStr = MainForm._codeTipListBox.SelectedItem.ToString();
                // A negative field index means an instruction name rather than a parameter, so the
                // choice goes to the instruction history. Removing the item first moves it to the
                // front instead of storing it twice.
                if (MainForm._codeTipInstrField < 0)
                {
                    _codeTipInstrHistoryList.Remove(matchStr);
                    _codeTipInstrHistoryList.Insert(0, matchStr);
                    // Keeps only the 25 most recent entries by dropping the oldest ones at the
                    // end.
                    while (_codeTipInstrHistoryList.Count > EditableFile.AUTOCOMPLETE_HISTORY_BUFFER_LENGTH)
                    {
                        _codeTipInstrHistoryList.RemoveAt(_codeTipInstrHistoryList.Count - 1);
                    }
                }
                else
                {
                    _codeTipParamHistoryList.Remove(matchStr);
                    _codeTipParamHistoryList.Insert(0, matchStr);
                    while (_codeTipParamHistoryList.Count > EditableFile.AUTOCOMPLETE_HISTORY_BUFFER_LENGTH)
                    {
                        _codeTipParamHistoryList.RemoveAt(_codeTipParamHistoryList.Count - 1);
                    }
                }

                isLastField = false;
                if (!_codeTipIsEdit)
                {
                    // A primary script command gets "(" so that its parameters can follow.
                    // Example: choosing a command by mouse or Enter inserts the command name
                    // followed by "(".
                    if (LookupFileInfo.IsPrimaryScriptFile(MainForm._codeTipFileType) &&
                        MainForm._codeTipInstrField < 0 && MainForm._scriptSyntax.IsCmd(ScriptSyntax.GetScriptTargetFromFileName(_fileName), matchStr))
                    {
                        if (viaKeystroke)
                        {
                            _codeTipIsScriptCmdComplete = true;
                        }
                        else
                        {
                            matchStr += "(";
                        }
                    }
                    else if (!viaKeystroke)
                    {
                        // Script parameters are closed with ");" when this is the last field and
                        // followed by "," otherwise. Example: typing "mo" at offset 10 and
                        // choosing "mov" for a middle field inserts "mov," over offsets 10 to 11
                        // and leaves the caret at 14.
                        if (LookupFileInfo.IsPrimaryScriptFile(FileType))
                        {
                            if ((isLastField = IsLastField(MainForm._codeTipInstr)))
                            {
                                matchStr += ");";
                            }
                            else
                            {
                                matchStr += ",";
                            }
                        }
                        else if (LookupFileInfo.IsMc33816AsmFile(FileType))
                        {
                            // Assembler operands are separated by a space, and the last one ends
                            // with ";" unless a semicolon already follows on the line.
                            if ((isLastField = IsLastField(MainForm._codeTipInstr)))
                            {
                                if (!_isAlreadyTrailingSemicolon)
                                {
                                    matchStr += ";";
                                }
                            }
                            else
                            {
                                matchStr += " ";
                            }
                        }
                    }
                }

                // The text is recorded in the undo history before it is inserted into the box, so
                // the insertion can be undone.
                _undoRedo.Paste(matchStr);
                _richTextBox.SelectedText = matchStr;

                // The caret is placed after the inserted text, counted from the entry position
                // rather than the old caret, because the replaced prefix may have had a different
                // length.
                _richTextBox.SelectionStart  = _codeTipEntryPosition + matchStr.Length;
                _richTextBox.SelectionLength = 0;

                _codeTipCompletionKeystroke = true;
                _codeTipEditCompletionKeyStroke = _codeTipIsEdit;

                if (viaKeystroke)
                {
                    CloseCodeCompletionWindow();
                }
                else if (!isLastField)
                {
                    // Look for another match at the next field with the remaining string.
                    KeyPressEventArgs ev = new KeyPressEventArgs(' ');
                    StartUpdateAutoCompleteSession(ev, false);
                }
                else
                {
                    CloseCodeCompletionWindow();
                }

				return true;
			}
			else if (_codeTipEntryString.Trim().Length != 0)
			{
                if (!viaKeystroke)
                {
                    isLastField = false;
                    matchStr = "";
                    if (!_codeTipIsEdit)
                    {
                        if (LookupFileInfo.IsPrimaryScriptFile(MainForm._codeTipFileType) &&
                            MainForm._codeTipInstrField < 0 && MainForm._scriptSyntax.IsCmd(ScriptSyntax.GetScriptTargetFromFileName(_fileName), matchStr))
                        {
                            matchStr = "(";
                        }
                        else if (LookupFileInfo.IsPrimaryScriptFile(FileType))
                        {
                            if ((isLastField = IsLastField(MainForm._codeTipInstr)))
                            {
                                matchStr = ");";
                            }
                            else
                            {
                                matchStr = ",";
                            }
                        }
                        else if (LookupFileInfo.IsMc33816AsmFile(FileType) || LookupFileInfo.IsGtmAsmFile(FileType))
                        {
                            if ((isLastField = IsLastField(MainForm._codeTipInstr)))
                            {
                                matchStr = ";";
                            }
                            else
                            {
                                matchStr = " ";
                            }
                        }
                    }
                    // An empty separator means nothing is inserted, so the undo history gets no
                    // empty entry.
                    if (matchStr != "")
                    {
                        _undoRedo.Paste(matchStr);
                        _richTextBox.SelectedText = matchStr;
                        _richTextBox.SelectionLength = 0;
                    }

                    _codeTipCompletionKeystroke = true;
                    _codeTipEditCompletionKeyStroke = _codeTipIsEdit;

                    if (!isLastField)
                    {
                        // Look for another match at the next field with the remaining string.
                        KeyPressEventArgs ev = new KeyPressEventArgs(' ');
                        StartUpdateAutoCompleteSession(ev, false);
                    }
                    else
                    {
                        CloseCodeCompletionWindow();
                    }
                }
                else // viaKeystroke
                {
                    _codeTipCompletionKeystroke = true;
                    _codeTipEditCompletionKeyStroke = _codeTipIsEdit;
                    CloseCodeCompletionWindow();
                }

				return true;
			}
			else
			{
				MainForm.EnableCodeTipListBox();
				_richTextBox.Focus();
				_codeTipIsEdit = false;
				return false;
			}
		}

        /// <summary>
        /// Looks at the text after the last regex match on the line and sets
        /// _isAlreadyTrailingSemicolon if a ';' comes before any other non-blank character.
        /// Example: a tail of "  ;" sets it and a tail of " x;" does not; with no matches the flag
        /// stays false.
        /// </summary>
        private void CalculateAutoTextColonNeeded(string lineStr, MatchCollection matches)
        {
            int i, z;
            char c;
            Match m;

            _isAlreadyTrailingSemicolon = false;

            i = matches.Count;
            
            if (i > 0)
            {
                m = matches[i - 1];
                // The scan starts right after the last match, so anything inside the recognized
                // expressions is ignored.
                i = m.Index + m.Length;     // Settle on position right after last recognized expression.
                string s = lineStr.Substring(i);
                if (s.Length > 0)
                {
                    z = s.Length;
                    for (i = 0; i < z; i++)
                    {
                        c = s[i];
                        if (c == ';')
                        {
                            _isAlreadyTrailingSemicolon = true;
                        }
                        else if (!Char.IsWhiteSpace(c))
                        {
                            // The first non-blank character that is not ';' ends the scan, so a
                            // later ';' does not count.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the parameter count of instrName from the syntax for this file type and reports
        /// whether the current field index is the last one. Example: with 3 fields, field index 2
        /// gives 2+1 &gt;= 3, so true. An unknown instruction or file type gives false.
        /// </summary>
        private bool IsLastField(string instrName)
        {
            bool result = false;
            string targetName = ScriptSyntax.GetScriptTargetFromFileName(_fileName);
            int numFields;
            if (LookupFileInfo.IsMc33816AsmFile(FileType) && MainForm._mc33816Asm.GetAutoCompleteParamCount(instrName, out numFields) == PASSFAIL.PASS ||
                LookupFileInfo.IsGtmAsmFile(FileType) && MainForm._gtmAsm.GetAutoCompleteParamCount(instrName, out numFields) == PASSFAIL.PASS ||
                LookupFileInfo.IsPrimaryScriptFile(FileType) && MainForm._scriptSyntax.GetAutoCompleteParamCount(targetName, instrName, out numFields) == PASSFAIL.PASS)
            {
                if (MainForm._codeTipInstrField + 1 >= numFields)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Comparison for natural order: case is ignored and digit runs compare by numeric value,
        /// so "item2" sorts before "item10". Null sorts before any string.
        /// </summary>
        private static int ImprovedAlnumCompare(string x, string y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // Same case, please!
            x = x.ToLower(System.Globalization.CultureInfo.InvariantCulture);
            y = y.ToLower(System.Globalization.CultureInfo.InvariantCulture);

            // Check for any numbers or not.
            Regex digitExpr = new Regex("[0-9]+", RegexOptions.CultureInvariant);
            // Strings with no digits at all are compared ordinally after lowercasing.
            if (!digitExpr.IsMatch(x) && !digitExpr.IsMatch(y))
            {
                return String.Compare(x, y, StringComparison.Ordinal);
            }

            // Check for any digits embedded within Alpha.
            int xIndex = 0;
            int yIndex = 0;

            while (true)
            {
                // End condition, everything is the same.
                if (xIndex + 1 > x.Length && yIndex + 1 > y.Length)
                {
                    return 0;
                }

                // If one is past its end or the other, then do a simple long-form compare.
                if (xIndex + 1 > x.Length)      // Unequal sizes, and we're past x's end, x is shorter.
                {
                    return -1;
                }

                if (yIndex + 1 > y.Length)      // Unequal sizes, and we're past y's end, y is shorter.
                {
                    return 1;
                }

                // Now get the next segments of digits in both strings and convert to integers for a comparison.
                if (Char.IsDigit(x[xIndex]) && Char.IsDigit(y[yIndex]))
                {
                    string xdigStr = x.Substring(xIndex);
                    string ydigStr = y.Substring(yIndex);

                    xdigStr = digitExpr.Match(xdigStr).Value;
                    ydigStr = digitExpr.Match(ydigStr).Value;

                    int xdigInt;
                    int ydigInt;

                    if (Int32.TryParse(xdigStr, out xdigInt) && Int32.TryParse(ydigStr, out ydigInt))
                    {
                        if (xdigInt > ydigInt)
                        {
                            return 1;
                        }
                        else if (ydigInt > xdigInt)
                        {
                            return -1;
                        }
                    }

                    // Both indexes are moved to the last digit of their run, and the shared
                    // increment below moves them past it.
                    while (xIndex + 1 < x.Length && Char.IsDigit(x[xIndex + 1]))
                    {
                        xIndex++;
                    }

                    while (yIndex + 1 < y.Length && Char.IsDigit(y[yIndex + 1]))
                    {
                        yIndex++;
                    }
                }
                else
                { // We're not on digits, and we're not at the end of either string.
                    // A digit against a non-digit puts the digit first, so "1a" sorts before "ba".
                    if (Char.IsDigit(x[xIndex]))
                    {
                        return -1;
                    }

                    if (Char.IsDigit(y[yIndex]))
                    {
                        return 1;
                    }

                    // Characters are compared by code unit; both strings were already lowercased.
                    if (x[xIndex] > y[yIndex])
                    {
                        return 1;
                    }

                    if (y[yIndex] > x[xIndex])
                    {
                        return -1;
                    }
                }

                // Continue comparison. (This is most optimized for when strings are nearly the same.)
                xIndex++;
                yIndex++;
            }
        }

        /// <summary>
        /// Fills the list box and picks the item to preselect. The order of preference is: the
        /// prefix match ranked most recent in history, then an exact-length match, then the middle
        /// of the prefix-match range. The list is placed near the caret, and the entry position and
        /// prefix are recorded for ApplyAutoComplete. Always returns false.
        /// </summary>
        private bool SetupCodeCompletionWindow(List<string> codeTipOptionList, string instrName, int firstCharPosition, string fieldStr, int fieldStart, int fieldCnt, Point cursorPos)
        {
            codeTipOptionList.Sort(ImprovedAlnumCompare);

            bool foundAtLeastOneMatch = false;
            bool matchCaseMatch = false;
            int previousMatch = -1;
            int nextMatch = -1;
            int listLocationOfBestHistoryMatch = -1;
            // A rank equal to the buffer length means no history hit yet; a lower value is the
            // best (most recent) history position found so far.
            int historyIndex = EditableFile.AUTOCOMPLETE_HISTORY_BUFFER_LENGTH;

            MainForm._codeTipListBox.Items.Clear();
            foreach (string code in codeTipOptionList)
            {
                int listIndex = MainForm._codeTipListBox.Items.Add(code);
                
                // Once an exact-length match is found, later items are only added to the list and
                // no longer compared.
                if (!matchCaseMatch && fieldStr != "")
                {
                    string altCode = code.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    // Only the first fieldStr.Length characters of the candidate are compared,
                    // which turns this into a prefix test.
                    if (altCode.Length > fieldStr.Length)
                    {
                        altCode = altCode.Substring(0, fieldStr.Length);
                    }

                    int altResult = String.Compare(altCode, fieldStr.ToLower(System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal);
                    // An item that sorts before the prefix moves the default selection forward, so
                    // with no prefix match the selection lands next to where the prefix would
                    // sort.
                    if (altResult < 0)
                    {
                        listLocationOfBestHistoryMatch = listIndex;
                    }
                    else if (altResult == 0)
                    {
                        if (code.Length == fieldStr.Length)
                        {
                            matchCaseMatch = true;
                        }

                        foundAtLeastOneMatch = true;

                        // The first prefix match becomes the selection until a history hit
                        // overrides it.
                        if (historyIndex == EditableFile.AUTOCOMPLETE_HISTORY_BUFFER_LENGTH)
                        {
                            listLocationOfBestHistoryMatch = listIndex;
                        }

                        if (!matchCaseMatch)
                        {
                            // Searching logic
                            int localIndex = 0;
                            if (fieldCnt < 0)
                            {
                                // Instruction name not parameter.
                                foreach (string s in _codeTipInstrHistoryList)
                                {
                                    // The scan stops once it passes the best rank already found,
                                    // so a later list item replaces the selection only if it is
                                    // more recent in history.
                                    if (localIndex > historyIndex)
                                    {
                                        // No need to continue on, we found the best we can already.
                                        break;
                                    }

                                    if (AshUtil.StrEqualsCaseSensitive(s, code))
                                    {
                                        historyIndex = localIndex;
                                        listLocationOfBestHistoryMatch = listIndex;
                                        break;
                                    }

                                    localIndex++;
                                }
                            }
                            else
                            {
                                // Parameter not Instruction name.
                                foreach (string s in _codeTipParamHistoryList)
                                {
                                    if (localIndex > historyIndex)
                                    {
                                        // No need to continue on, we found the best we can already.
                                        break;
                                    }

                                    if (AshUtil.StrEqualsCaseSensitive(s, code))
                                    {
                                        historyIndex = localIndex;
                                        listLocationOfBestHistoryMatch = listIndex;
                                        break;
                                    }

                                    localIndex++;
                                }
                            }
                        }

                        // previousMatch and nextMatch end up as the first and last prefix matches
                        // in the sorted list.
                        if (previousMatch < 0)
                        {
                            previousMatch = listIndex;
                        }

                        nextMatch = listIndex;
                    }
                }

                // Don't look if we're after index 0, we're just looking for the past val position, and we're using brackets.
                if (fieldCnt >= 0 && fieldStr == "")
                {
                    int localIndex = 0;
                    foreach (string s in _codeTipParamHistoryList)
                    {
                        if (localIndex > historyIndex)
                        {
                            // No need to continue on, we found the best we can already.
                            break;
                        }

                        if (AshUtil.StrEqualsCaseSensitive(s, code))
                        {
                            historyIndex = localIndex;
                            listLocationOfBestHistoryMatch = listIndex;
                            foundAtLeastOneMatch = true;
                            break;
                        }

                        localIndex++;
                    }
                }

                // With no history hit and no exact match, the middle of the match range is chosen.
                // Example: matches at indexes 0 to 2 give (0+2)/2 = 1.
                if (!matchCaseMatch & foundAtLeastOneMatch && historyIndex == EditableFile.AUTOCOMPLETE_HISTORY_BUFFER_LENGTH)
                {
                    listLocationOfBestHistoryMatch = (previousMatch + nextMatch) / 2;
                }
            }

            if (listLocationOfBestHistoryMatch < 0)
            {
                listLocationOfBestHistoryMatch = 0;
            }

            bool needfields = false;
            // An item containing "<" is a placeholder that still needs editing, so it is marked as
            // an edit field and not as a match that can be applied.
            if (listLocationOfBestHistoryMatch < codeTipOptionList.Count && codeTipOptionList[listLocationOfBestHistoryMatch].Contains("<"))
            {
                needfields = true;
            }

            // The list is positioned only when it opens or when the prefix is empty, so it does
            // not jump while the user keeps typing in one field.
            if (!MainForm._codeTipListBox.Visible || fieldStr == "")
            {
                // Move it down a line for the cursor postion?
                cursorPos.Y += AUTOCOMPLETE_HISTORY_BUFFER_LENGTH;

                // Since we're modifying the location of the window based on size, we need to screw with the i.Location directly after the above stuff.
                Point screenPoint = _richTextBox.PointToScreen(cursorPos);
                Point mainPoint = MainForm.Form.PointToClient(screenPoint);     // We want it in local coordinates

                // Is this going to run off the client space?
                if (MainForm.Form.ClientSize.Width < mainPoint.X + MainForm._codeTipListBox.Width +
                    MainForm._codeTipDescriptionTextBox.Width)
                {
                    mainPoint.X = mainPoint.X -
                        (mainPoint.X + MainForm._codeTipListBox.Width +
                        MainForm._codeTipDescriptionTextBox.Width - MainForm.Form.ClientSize.Width);
                }

                // Set location for AutoComplete listBox.
                MainForm._codeTipListBox.Location = mainPoint;

                // Where do I put the tool tip window?  Let's put it to the right of the list box
                Point tipPoint = new Point(mainPoint.X, mainPoint.Y);
                tipPoint.X += MainForm._codeTipListBox.Size.Width;
                MainForm._codeTipDescriptionTextBox.Location = tipPoint;

                // Clears any remembered selection, because the list is being opened fresh.
                MainForm._codeTipSelectIndex = -1;
            }
            MainForm._lastControl = _richTextBox;
            MainForm._codeTipListBox.BringToFront();
            MainForm._codeTipInstr = instrName;
            MainForm._codeTipInstrField = fieldCnt;
            MainForm._codeTipDescriptionTextBox.Text = "";
            MainForm._codeTipDescriptionTextBox.BringToFront();
            // A match can be applied if something matched or if nothing was typed, but never for a
            // placeholder item.
            MainForm._codeTipIsMatch = (foundAtLeastOneMatch || fieldStr.Length == 0) && !needfields;
            MainForm._codeTipIsEditField = needfields;
            MainForm._codeTipFileType = FileType;
            MainForm._codeTipFileName = _fileName;
            MainForm._codeTipTab = this;
            MainForm.EnableCodeTipListBox();
            // fieldStart is taken as relative to firstCharPosition, so their sum is the absolute
            // offset at which ApplyAutoComplete replaces the prefix.
            _codeTipEntryPosition = firstCharPosition + fieldStart;
            _codeTipEntryString = fieldStr;

            // Resetting this shouldn't be a problem since it only shows we lost focus, 
            // and we should have been coming back to _richTextBox if we haven't already
            // because selected in AS_KeyDown or _codeTipListBox_MouseClick prior to reaching
            // this point anyway.
            _richTextBox.Focus();


            // no matches, let's not hi-jack the window.
            if (foundAtLeastOneMatch || (!foundAtLeastOneMatch && fieldStr.Length < 2))
            {
                MainForm._codeTipListBox.SelectedIndex = listLocationOfBestHistoryMatch;
                MainForm._codeTipSelectIndex = listLocationOfBestHistoryMatch;
            }
            else
            {
                // Restore "no matches" case.

                int codeTipListCount = MainForm._codeTipListBox.Items.Count;

                int selectItem = MainForm._codeTipSelectIndex;

                if (selectItem >= 0)
                {
                    if (MainForm._codeTipListBox.Parent == null)
                    {
                        Gasket.Bug("Using _codeTipListBox when not open?");
                    }
                    else
                    {
                        // The remembered index is used only if clamping it to the list bounds
                        // leaves it unchanged, meaning it lies inside the list.
                        if (selectItem != AshUtil.MinMaxInt(0, selectItem, codeTipListCount - 1))
                        {
                            Gasket.Bug("Setting selected _codeTipListBox index outside valid range?");
                        }
                        else
                        {
                            MainForm._codeTipListBox.SelectedIndex = MainForm._codeTipSelectIndex;
                        }
                    }
                }
                else
                {
                    MainForm._codeTipListBox.SelectedIndex = 0;
                }
            }

			return false;
        }


        /// <summary>
        /// Clears edit mode together with disabling the list, so the next session does not start in
        /// edit mode.
        /// </summary>
        private void CloseCodeCompletionWindow()
        {
            _codeTipIsEdit = false;
            MainForm.DisableCodeTipListBox();
        }

        #endregion AutoComplete

        #region Code Coverage

        private Coverage _lastToolTipCoverage;
        private const int COVERAGE_INDENT = 10;
        private bool _changingIndent;
        private Regex _commentExpr;
        private Regex _commentInsideExpr;
        private Regex _outerExpr; 
        private Regex _getOneLineExpr;
        private Regex _lineContExpr;
        private Regex _preProcCondExpr;
        private Regex _preProcCondIf0Expr;
        private Regex _preProcCondEndifExpr;
        private Regex _findLabelDefExpr;
        private Regex _labelNameExpr;
        private Regex _labelListExpr;
        private string _rtbInStr;
        private string _textInStr;      // the plain text _rtbInStr holds
        private string _rtbOutStr;
        private ProcessStartInfo _cppPSI;
        private const int MAX_CHAR_IN_FILE = 10000000;

        #endregion Code Coverage

    }

    #endregion EditableFile
}

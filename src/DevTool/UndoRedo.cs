/*
 * Records every edit of a RichTextBox as OneLog entries, newest first, and replays them to undo
 * and redo. The editing entry points (KeyStroke, the Enter, hash and close-brace helpers, Cut,
 * Paste, the tab and indent methods, FileSave) each take a fresh group id and call CreateLog.
 * CreateLog discards any undone entries, stamps the first visible line and trims the log.
 * Consecutive typed characters and consecutive deletes are merged into a single entry. Undo walks
 * forward from _logIndex and Redo walks back; both stop at a group boundary, pass through
 * file-save markers and mark the file clean when they do. Every change widens a pending
 * syntax-highlight range and notes added or deleted line spans, which the host reads through the
 * GetAndReset methods and flushes with CheckAndApplySyntaxHighlight.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
	/// <summary>
	/// UndoRedo maintains a log of the text file being edited in RichTextBox.
	/// Every keystroke, copy, paste, cut, tab, untab, indent block, unindent,
	/// file save, insert and deletion is stored as undo info in a log, so that
	/// the editor can undo lots of steps. The history is kept to 250 entries.
	/// To increase performance, a typed letter is appended to the existing add log
	/// instead of creating a new log for every letter. When you Undo, the log entry
	/// is reversed by the fastest possible edit, i.e. selecting just the affected text
	/// and deleting it or pasting it back in, instead of rewriting the entire text.
	/// </summary>
	class UndoRedo
	{
		#region Class Variables
		/// <summary>
		/// Owning file; Undo and Redo call it to mark the file clean when they pass a file-save
		/// marker.
		/// </summary>
		private EditableFile  _ef;
		/// <summary>
		/// Handle to the RichTextBox. Obviously, the easiest way would be to select
		/// the entire text field and paste the entire original text in place to undo
		/// the editing. This does work, but is an order of magnitude slower than this
		/// log based editing undo/redo system implemented here.
		/// </summary>
		private RichTextBox _richTextBox;
		/// <summary>
		/// Optional text box that ReportLog fills with a dump of the log; null turns the dump off.
		/// </summary>
		private TextBox     _logBox;
		/// <summary>
		/// Set when an edit or replay adds or removes a newline; read and cleared by
		/// IsRedrawCurrentLineAndReset.
		/// </summary>
		private bool        _isRedrawCurrentLine;
		
		/// <summary>
		/// Stopwatchs for timing the speed of various parts of the editing. Undo/Redo
		/// were extremely slow when first written, and this class has undergone serious
		/// optimization to perform well.
		/// </summary>
		private ToolStripStatusLabel stopwatch1Label;
		private ToolStripStatusLabel stopwatch2Label;
		private ToolStripStatusLabel stopwatch3Label;
		
		/// <summary>
		/// Last group id handed out. Each new operation increments it, and entries sharing an id
		/// are undone or redone together; merged keystrokes keep the id of the entry they join.
		/// </summary>
		private int _lastGroupId;
		
		/// <summary>
		/// List of everything that has been done to this rchtextbox control,
		/// This log can be traversed forward and backwards, undoing and redoing.
		/// </summary>
		private List<OneLog> _log = new List<OneLog>();
		/// <summary>
		/// This is the current location in the log.
		/// The log contains 25-100 entries (or more), each containing a single element,
		/// like '(', or a large mutiple character cut-paste, like a hundred characters.
		/// This is _the number_ that is keeping track of where we are, this is the _one_
		/// all updates are derived from.
		/// </summary>
		private int _logIndex;
		/// <summary>
		/// If not -1, the start line of an Add to richtextbox. This works with added since
		/// if any changes to the richtext happen, deleted will be used, so it is highly
		/// unlikely that added and deleted will ever be in use at the same time, the
		/// exception to this being a huge selection deletion which is part of a huge
		/// addition.
		/// </summary>
		private int _addedStartLine = -1;
		/// <summary>
		/// End line of the added range, or -1; Undo, Redo, Enter and Paste set it to the start line
		/// plus the number of newlines added.
		/// </summary>
		private int _addedEndLine = -1;
		/// <summary>
		/// First visible line stored with the replayed entry, or -1; handed out together with the
		/// added range.
		/// </summary>
		private int _addedTopLine = -1;
		
		/// <summary>
		/// If not -1, the start line of an delete from richtextbox
		/// </summary>
		private int _deletedStartLine = -1;
		/// <summary>
		/// End line of the deleted range, or -1; only multi-line deletions leave a range here.
		/// </summary>
		private int _deletedEndLine = -1;
		/// <summary>
		/// First visible line stored with the entry whose text Undo or Redo removed, or -1.
		/// </summary>
		private int _deletedTopLine = -1;
		
		/// <summary>
		/// Whether the selection replaced by a typed character ended in a newline; set by
		/// LogDeletedSelection and read and cleared by GetAndResetNewlineFixup.
		/// </summary>
		private DoEndOfSelectonNewlineFixup _doEndOfSelectonNewlineFixup = DoEndOfSelectonNewlineFixup.No;
		
		/// <summary>
		/// DoSyntaxHighlight is a delegate for a method in parent that syntax highlights.
		/// Undo is called in reverse with notes on what dirty area on the screen needs
		/// to be re-examined relative to syntax highlighting, this is stored in the 
		/// _syntaxHighlightStart/End variables.
		/// </summary>
		public delegate void DoSyntaxHighlight(int start, int end, bool overrideAll);
		/// <summary>
		/// Raised only by CheckAndApplySyntaxHighlight, and always with overrideAll false.
		/// </summary>
		public event DoSyntaxHighlight _doSyntaxHighlight;
		
		/// <summary>
		/// See notes on _doSyntaxHightlight.
		/// </summary>
		bool _syntaxHighlight;
		/// <summary>
		/// Bounds of the pending dirty range; meaningful only while _syntaxHighlight is true, after
		/// which UpdateSyntaxHighlight widens them instead of replacing them.
		/// </summary>
		int _syntaxHighlightStart;
		int _syntaxHighlightEnd;
		
		/// <summary>
		/// All the stopwatch stuff
		/// </summary>
		private readonly TorveZo _stopwatch1 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
		private readonly TorveZo _stopwatch2 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
		private readonly TorveZo _stopwatch3 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
		
		/// <summary>
		/// Log length that triggers trimming in CreateLog; Cut also passes it to
		/// Clipboard.SetDataObject as the retry delay in milliseconds.
		/// </summary>
		const int MAX_BUFFER_SIZE = 250;
		private const DoDeleteBackspaceBugFixDbg _doDeleteBackspaceBugFixDbg = DoDeleteBackspaceBugFixDbg.Yes;
		#endregion
		
		/// <summary>
		/// Returns the trimmed text of the newest entry when it ends in a letter, digit or
		/// underscore, and null otherwise or when the log is empty. The entry's type and undo state
		/// are not checked, so a paste or deletion ending in a word character also counts.
		/// </summary>
		public string GetCurrentTextLog() {
			string ret = null;
			
			// The length test guards the last-character read, since a file-save marker holds an
			// empty string.
			if (_log.Count > 0 && _log[0]._string.Length > 0) {
				if (IsTextChar(_log[0]._string[_log[0]._string.Length - 1])) {
					ret = _log[0]._string.Trim();
				} else {
					ret = null;
				}
			} else {
				ret = null;
			}
			
			return ret;
		}
		
		/// <summary>
		/// Empties the history and clears pending line ranges and the newline fixup; _lastGroupId,
		/// the cached top line and the pending syntax range are left as they are.
		/// </summary>
		public void Reset() {
			_deletedStartLine = _deletedEndLine = _addedStartLine = _addedEndLine = -1;
			_addedTopLine     = _deletedTopLine = -1;
			_doEndOfSelectonNewlineFixup = DoEndOfSelectonNewlineFixup.No;
			
			_logIndex = 0;
			_log.Clear();
			if (_logBox != null) {
				_logBox.Text = "";
			}
		}
				
		/// <summary>
		/// Must be called before any other method, since nearly every method reads _richTextBox,
		/// and Undo and Redo call _ef.
		/// </summary>
		public void SetTextBox(EditableFile parentEF, RichTextBox richText, TextBox logBox, ToolStripStatusLabel label1, ToolStripStatusLabel label2, ToolStripStatusLabel label3) {
			_ef = parentEF;
			_richTextBox = richText;
			_logBox = logBox;
			stopwatch1Label = label1;
			stopwatch2Label = label2;
			stopwatch3Label = label3;
		}
		
		
		/// <summary>
		/// Undo/Redo use recommendation for how much of surrounding area on the screen needs to be
		/// examined to decide if this group of lines needs SyntaxHighlight.
		/// </summary>
		/// <param name="startLine"></param>
		/// <param name="endLine"></param>
		/// <param name="topLine"></param>
		public void GetAndResetDeletedLines(out int startLine, out int endLine, out int topLine) {
			// Read-and-clear handoff: after this call the range is -1 until the next multi-line
			// deletion, so each range is reported only once.
			startLine = _deletedStartLine;
			endLine   = _deletedEndLine;
			topLine   = _deletedTopLine;
			_deletedStartLine = _deletedEndLine = _deletedTopLine = -1;
		}
		
		/// <summary>
		/// Returns the pending flag and resets it to No, so it is reported once per typed
		/// replacement.
		/// </summary>
		public DoEndOfSelectonNewlineFixup GetAndResetNewlineFixup() {
			DoEndOfSelectonNewlineFixup ret = _doEndOfSelectonNewlineFixup;
			_doEndOfSelectonNewlineFixup = DoEndOfSelectonNewlineFixup.No;
			return ret;
		}
		
		/// <summary>
		/// Same read-and-clear handoff as the deleted range, for text inserted by Enter, Paste,
		/// Undo of a deletion or Redo of an addition.
		/// </summary>
		public void GetAndResetAddedLines(out int startLine, out int endLine, out int topLine) {
			startLine         = _addedStartLine;
			endLine           = _addedEndLine;
			topLine           = _addedTopLine;
			_addedStartLine   = _addedEndLine = _addedTopLine = -1;
		}
		
		/// <summary>
		/// Before modifying the richtext record the affected region. This way post editing,
		/// we know which part of richtext had editing and the rehighlight syntax.
		/// </summary>
		/// <returns></returns>
		public IsMultiLine OnDeleteRecordSelectionStartAndEnd() {
			// Records the lines spanned by the current selection, using the index just past its
			// last character. A selection of "abc\n" from 0 therefore ends on the next line and
			// counts as multi-line. A single-line selection leaves both fields -1 and returns No;
			// the text itself is not changed here.
			int start = _richTextBox.SelectionStart;
			int end   = _richTextBox.SelectionStart + _richTextBox.SelectionLength;
			_deletedStartLine = _richTextBox.GetLineFromCharIndex(start);
			_deletedEndLine   = _richTextBox.GetLineFromCharIndex(end);
			IsMultiLine ret = _deletedStartLine == _deletedEndLine ? IsMultiLine.No : IsMultiLine.Yes;
			if (IsMultiLine.No == ret) {
				_deletedStartLine = _deletedEndLine = -1;
			}
			return ret;
		}
		
		/// <summary>
		/// Returns whether a newline was added or removed since the last call, and clears the flag.
		/// </summary>
		public bool IsRedrawCurrentLineAndReset() {
			bool ret           = _isRedrawCurrentLine;
			_isRedrawCurrentLine = false;
			return ret;
		}
		
		/// <summary>
		/// Undo is wacky complicated. Read the method and the component methods again and again
		/// until you understand how it works.
		/// The general algorithm is to walk backwords until you find a 'start of group' marker
		/// i.e. a log started with some kind of typing and copy/paste is one large fast operation.
		/// Then a situation like add '(' into C# code will match and added '(' will have to be
		/// deleted. This does not happen often.
		/// </summary>
		public void Undo() {
			// Can't undo no log anything anywho
			if (_logIndex >= _log.Count) {
				// _logIndex counts entries already undone from the front; when it reaches the
				// count there is nothing older to undo.
				SystemSounds.Beep.Play();
				return;
			}
			
			OneLog logEntry, next;
			// Newest entries sit at index 0, so moving _logIndex up walks back in time. The loop
			// keeps going while the next entry is a file-save marker or shares this entry's
			// non-negative group id. A block indent therefore undoes all its lines in one call,
			// while a word typed as one merged entry undoes in one step.
			do {
				// The _logIndex is where the log is up to, is not a blocking index to the
				// log itself, it does not throw anything away. When things are undone 
				// and then a new edit is done, then the undo log unwond from where you
				// are to the index (when there is an 'undo' done) and then makes a new
				// log beginning there. This index represents something you did before.
				logEntry = _log[_logIndex++];
				
				// Reaching the marker means the text now matches the saved file again.
				if (logEntry.IsFileSave) {
					// Whenever a file is just loaded or just saved mark the edit log stack.
					// When the file is dirty when this log is hit mark it clean
					_ef.ChangeDirty(DirtyState.Clean);

					// Fall thru and do break check before continuing.
				
				} else if (logEntry.IsAddOrPaste) {
					// When something has been added or pasted the previous statement is
					// removed, i.e. hit 'x', log records that 'x' was added and this
					// this section does the undo by deleting that text.
					UpdateSyntaxHighlight(logEntry._start, logEntry._start + 1);
					// Select the inserted text and remove it; the deleted line range is recorded
					// just before the removal so the host can re-highlight it.
					_richTextBox.SelectionStart  = logEntry._start;
					_richTextBox.SelectionLength = logEntry._string.Length;
					OnDeleteRecordSelectionStartAndEnd();
					_deletedTopLine   = logEntry._topLine;
					// An entry containing newlines changes the line count, so the current line has
					// to be redrawn.
					if (logEntry.NumLines > 0) {
						_isRedrawCurrentLine = true;
					}
					_richTextBox.SelectedText = "";
				
				} else if (logEntry.IsAnyDelete) {
					// If this is a delete special case get special handling.
					// Basically stop on any edit, do the edit, and then artificialy mark
					// as if a cut and paste was done so that undo works properly.
					UpdateSyntaxHighlight(logEntry._start, logEntry._start + logEntry._string.Length);
					// Reinsert the deleted text at its original position with an empty selection
					// and record its lines as added, then reselect the restored text.
					_richTextBox.SelectionStart  = logEntry._start;
					_richTextBox.SelectionLength = 0;
					if (logEntry.NumLines > 0) {
						_addedStartLine = _richTextBox.GetLineFromCharIndex(logEntry._start);
						_addedEndLine   = _addedStartLine + logEntry.NumLines;
					}
					_addedTopLine       = logEntry._topLine;
					// SelectionLength is zero here, so the appended SelectedText is empty and only
					// the logged string is inserted.
					_richTextBox.SelectedText = logEntry._string + _richTextBox.SelectedText;
					_richTextBox.SelectionStart  = logEntry._start;
					_richTextBox.SelectionLength = logEntry._string.Length;
				} else {
					MessageBox.Show("Unsupported UndoRedo log type encountered in 'Undo'");
				}
				
				// End of log case, if we are at end get out of loop and finish updates
				if (_logIndex >= _log.Count) {
					break;
				}
				
				// Now the end of a group case is handled, said group is an indivisble series
				// of operations that are undone groupwise, not one at a time, like tabbing
				// unindent, or is stopped undone when there is a change. Typing text is undone
				// character by character immediately
				next = _log[_logIndex];
			} while (next.IsFileSave || (logEntry.GroupId >= 0 && logEntry.GroupId == next.GroupId));
		} // End Undo


		/// <summary>
		/// Mirror inverse of Undo
		/// </summary>
		public void Redo() {
			
			// There is nothing to 'redo' since the undo state has been reset to nada by typing
			if (_logIndex <= 0) {
				// Zero means nothing is undone, so there is nothing to redo; the index is clamped
				// to zero.
				_logIndex = 0;
				SystemSounds.Beep.Play();
				return;
			}

			// Each pass steps _logIndex down and reapplies that entry, so entries are redone
			// oldest first, the reverse of Undo.
			do {
				OneLog logEntry = _log[--_logIndex];
				if (logEntry.IsFileSave) {
					_ef.ChangeDirty(DirtyState.Clean);
				
				} else if (logEntry.IsAddOrPaste) {
					// Redo of an addition inserts the logged string at its start and reports its
					// lines as added.
					UpdateSyntaxHighlight(logEntry._start, logEntry._start + logEntry._string.Length);
					_richTextBox.SelectionStart = logEntry._start;
					_richTextBox.SelectionLength = 0;
					if (logEntry.NumLines > 0) {
						_addedStartLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
						_addedEndLine   = _addedStartLine + logEntry.NumLines;
					}
					_addedTopLine       = logEntry._topLine;
					_richTextBox.SelectedText = logEntry._string;
				
				} else if (logEntry.IsAnyDelete) {
					// Redo of a deletion selects the logged length at the start and removes it,
					// recording the deleted lines.
					UpdateSyntaxHighlight(logEntry._start, logEntry._start+1);
					_richTextBox.SelectionStart  = logEntry._start;
					_richTextBox.SelectionLength = logEntry._string.Length;
					OnDeleteRecordSelectionStartAndEnd();
					_deletedTopLine     = logEntry._topLine;
					_richTextBox.SelectedText = "";
					
				} else {
					MessageBox.Show("Unsupported UndoRedo log type encountered in 'Redo'");
				}
				
				if (_logIndex <= 0) {
					break;
				}
				
				// A file-save marker never ends a redo, so the loop goes on to the entry after it.
				// Otherwise the loop stops when the next newer entry is in a different group or
				// this entry has a negative id.
				if (!logEntry.IsFileSave) {
					OneLog next = _log[_logIndex - 1];
					if (!next.IsFileSave && (logEntry.GroupId < 0 || logEntry.GroupId != next.GroupId)) {
						break;
					}
				}
			} while (true);
		} // End ReDo	

		/// <summary>
		/// Rewrites the debug text box with one line per entry, newest first: type, start, length,
		/// top line, group and the escaped text.
		/// </summary>
		private void ReportLog() {
			if (_logBox != null) {
				_logBox.Text = "";
				int maxTabsToShow = 25;
				foreach (OneLog log in _log) {
					string type = log.IsAdd ? "ADD" : (log.IsPaste ? "PASTE" : (log.IsDelBuf ? "DEL BUF" : (log.IsDelBackspace ? "DEL BACKSPACE" : (log.IsDelForward ? "DEL FORWARD" : (log.IsFileSave ? "FILE SAVE MARKER" : "!!! INVALID !!!"))) ));
					string str  = log._string;
					AshUtil.AddEscapeSequences(ref str);
					string line = string.Format("{0} At={1}, len={2}, top={3} Id={4}: '{5}'\r\n", type, log._start, log.Length, log._topLine, log.GroupId, str);

					_logBox.Text += line;

					// The post-decrement compares 25 down to -1, so at most 27 entries are shown.
					if (maxTabsToShow-- < 0) {
						break;
					}
				}
			}
		} // ReportLog
		
		/// <summary>
		/// Logs the current selection as a DelBuf entry before it is replaced; the text is not
		/// changed here, and nothing happens for an empty selection.
		/// </summary>
		private void LogDeletedSelection(int groupId, CheckEndOfSelNewlineFixup checkEndOfSelNewlineFixup) {
			if (_richTextBox.SelectionLength > 0) {
				string str = _richTextBox.SelectedText;
				
				if (checkEndOfSelNewlineFixup == CheckEndOfSelNewlineFixup.Yes) {
					// Only typed characters ask for the fixup, which records whether the replaced
					// selection ended in a newline.
					_doEndOfSelectonNewlineFixup = AshUtil.IsSelTextLastCharNewline(_richTextBox) ? DoEndOfSelectonNewlineFixup.Yes : DoEndOfSelectonNewlineFixup.No;
				}

				OneLog log = CreateLog(OneLog.LogType.DelBuf, str, _richTextBox.SelectionStart, groupId);
				// A selection containing newlines changes the line count, so the current line
				// needs redrawing.
				if (log.NumLines > 0) {
					_isRedrawCurrentLine = true;
				}
				IsMultiLine mret = OnDeleteRecordSelectionStartAndEnd();
				if (IsMultiLine.No == mret) {
					_deletedStartLine = _deletedEndLine = -1;
				}
			}
		}

		/// <summary>
		/// Only one marker is kept: the previous one is removed before a new one goes at the front
		/// in its own group with an empty string. CreateLog also discards any undone entries at
		/// this point.
		/// </summary>
		public void FileSave() {
			OneLog log = _log.Find(delegate(OneLog chk) { return chk.IsFileSave; } );
			if (log != null) {
				_log.Remove(log);
			}
			
			// This creates a marker indicating the file is clean.
			CreateLog(OneLog.LogType.FileSave, "", 0, ++_lastGroupId);
		} // FileSave

		/// <summary>
		/// Standard keystroke
		/// </summary>
		public void KeyStroke(char key) {
			// Typing discards undone entries first, so redo is no longer possible after any key,
			// including Escape, which then returns.
			RemoveUndoneLogs();

			// ESC is not processed
			if (key == (char)27)
				return;
			
			// A selection is about to be replaced, so its start is marked dirty.
			if (_richTextBox.SelectionLength > 0) {
				UpdateSyntaxHighlight(_richTextBox.SelectionStart, _richTextBox.SelectionStart+1);
			}
			
			bool doCreate = true;
			// Character codes 8 and 127 are backspace and delete; '\r' is Enter.
			bool isBackspace = key == 8;
			bool isDelete    = key == 127;
			bool isNewLine   = key == '\r';
			// Only ordinary characters check whether the selection they replace ended in a
			// newline.
			CheckEndOfSelNewlineFixup checkEndOfSelNewlineFixup = isDelete || isBackspace || isNewLine ? CheckEndOfSelNewlineFixup.No : CheckEndOfSelNewlineFixup.Yes;
			// A fresh group id is used for any new entry; an appended character keeps the id of
			// the entry it joins.
			int groupId = ++_lastGroupId;
			// Any selection is logged as deleted first, which puts a DelBuf at the front and so
			// prevents merging below.
			LogDeletedSelection(groupId, checkEndOfSelNewlineFixup);

			// Add letter to existing log if this letter is being added right after the last letter.
			// This reduces huge numbers of logs being created for a simple sequence test
			if (_log.Count > 0 && _log[0].IsAdd) {
				OneLog log = _log[0];
				int startRich = _richTextBox.SelectionStart;
				bool isAppend = (log._start + log._string.Length) == startRich;
				char lastLogChar = log._string[log._string.Length - 1];

				if (IsTextChar(lastLogChar) && !IsTextChar(key)) {
					isAppend = false;
				}
				
				if (isBackspace || isDelete) {
					isAppend = false;
				}

				if (isAppend) {
					// Append and store away a single character
					log._string += key.ToString();
					doCreate = false;
					
					// Syntax Highlighting, if event that may enable or disable syntax highlighting
					// occured then rehighlight everything from here to the end since it is likely
					// that everything thereafter is different.
					if (key == '*' ||
					   (lastLogChar == '/' && key == '/') || (lastLogChar == '*' && key == '/') || (IsTextChar(lastLogChar) == false && IsTextChar(key) == true)) {
						if ((_richTextBox.SelectionStart < _richTextBox.Text.Length) && key == '/') {
							if (_richTextBox.Text[_richTextBox.SelectionStart] == '*' || lastLogChar == '*') {
								UpdateSyntaxHighlight(startRich, _richTextBox.Text.Length);
							}
						}
						UpdateSyntaxHighlight(startRich, startRich+1);
					}
				}
			}

			// Backspace removes the character before the caret. Nothing is logged here when a
			// selection exists, since it was logged above, or when the caret is at 0.
			if (isBackspace) {
				int from = _richTextBox.SelectionStart-1;
				UpdateSyntaxHighlight(from, from + 1);
				if (_richTextBox.SelectionLength == 0 && from >= 0) {
					string str = _richTextBox.Text.Substring(from, 1);
					// Deleting a comment delimiter can change highlighting up to the end of the
					// text.
					if (str == "/" || str == "*") {
						UpdateSyntaxHighlight(from, _richTextBox.Text.Length);
					}
					
					if (str == "\r" || str == "\n") {
						_isRedrawCurrentLine = true;
						if (_deletedStartLine < 0) {
							// Unless a selection already set the range, the final values span from
							// the line before the caret to the caret's line, the two lines the
							// newline joined.
							int fromRich = _richTextBox.SelectionStart;
							_deletedStartLine = _richTextBox.GetLineFromCharIndex(fromRich);
							_deletedEndLine   = _deletedStartLine;
							_deletedEndLine     = _richTextBox.GetLineFromCharIndex(fromRich);
							_deletedStartLine   = _deletedEndLine - 1;
						}
					}
					bool doLog = true;
					// Backspace merging: the newest entry must be a backspace run that began right
					// after this character, so the character is prepended and the start moves
					// back. Backspacing over "xy" logs "y" at 1, then "xy" at 0. A word character
					// always joins; any other character joins only a run that starts with a
					// non-word character.
					if (_log.Count > 0 && _log[0].IsDelBackspace) {
						if (_log[0]._start == from + 1) {
							try {
								char  logChar    = _log[0]._string[0];
								if (IsTextChar(str[0]) || !IsTextChar(logChar)) {
									_log[0]._string = str + _log[0]._string;
									_log[0]._start = from;
									doLog = false;
								}
							} catch (System.Exception e) {
								Gasket.Bug(e, 0x8c80ed6du);
							}
						}
					}
					if (doLog) {
						CreateLog(OneLog.LogType.DelBackspace, str, from, groupId);
					}
				}
			}

			// Undo/Redo on delete key
			if (isDelete) {
				// Forward delete removes the character at the caret; nothing is logged with a
				// selection or at the end of the text.
				int from = _richTextBox.SelectionStart;
				UpdateSyntaxHighlight(from, from + 1);
				if (_richTextBox.SelectionLength == 0 && from < _richTextBox.Text.Length) {
					string str = _richTextBox.Text.Substring(from, 1);
					if (str == "/" || str == "*") {
						UpdateSyntaxHighlight(from, _richTextBox.Text.Length);
					}
					
					if (str == "\r" || str == "\n") {
						// Account for extra syntax highlight region special case.
						_isRedrawCurrentLine = true;
						// The final range spans the caret line and the next one, which the removed
						// newline joins.
						int fromRich = _richTextBox.SelectionStart;
						_deletedStartLine = _richTextBox.GetLineFromCharIndex(fromRich) + 1;
						_deletedEndLine   = _deletedStartLine;
						_deletedEndLine     = _richTextBox.GetLineFromCharIndex(fromRich) + 1;
						_deletedStartLine   = _deletedEndLine - 1;
					}
					bool doLog = true;
					// Forward deletes keep the same start because the text closes up at the caret,
					// so each character is appended; the word rule matches backspace but is tested
					// against the run's last character.
					if (_log.Count > 0 && _log[0].IsDelForward) {
						if (_log[0]._start == from) {
							char  thisChar   = _log[0]._string[_log[0]._string.Length - 1];
							if (IsTextChar(str[0]) || !IsTextChar(thisChar)) {
								_log[0]._string = _log[0]._string + str;
								doLog = false;
							}
						}
					}
					if (doLog) {
						CreateLog(OneLog.LogType.DelForward, str, from, groupId);
					}
				}
			}

			// Keep track of Added. If there were some modifications to line positions like newline
			// additions non-contiguous modification the line that was 'added' will be far behind
			// where newlines were inserted with the normal keystroke method (which is extremely
			// expensive performance). The method for newline insert is required by undo.
			// Undo But this does not run into add/delete ever occuring simultaneously in practice
			// unless you cut a 100,000 line selection and then type enter 100,000 times, in
			// which case add/delete undo are handled like one sequence.
			if (key == '\r') {
				// Enter adds one line after the caret line.
				int fromRich = _richTextBox.SelectionStart;
				_addedStartLine = _richTextBox.GetLineFromCharIndex(fromRich);
				_addedEndLine   = _addedStartLine + 1;
			}

			// Backspaces and deletes already are logged.
			if (isBackspace || isDelete) {
				// Backspace and delete were logged above, or not at all, so no Add entry is made
				// for them.
				doCreate = false;
			}

			if (doCreate) {
				// Any other key that was not merged becomes a new Add entry at the caret position.
				CreateLog(OneLog.LogType.Add, key.ToString(), _richTextBox.SelectionStart, groupId);
			}
			  
			ReportLog();
		}

		/// <summary>
		/// Handle the 'tab' generation
		/// </summary>
		public void KeyPressEnter(TabPageMgr.TabType tabType) {
			// Indents the caret's line to match the line above it, minus whatever whitespace the
			// caret's line already has.
			int startChar = _richTextBox.SelectionStart;
			int line      = _richTextBox.GetLineFromCharIndex(startChar);
			string str    = _richTextBox.Lines[line];

			// Scan to first non-white space character
			int start;
			bool isCloseCurly = false;
			bool isFirstNonWhitespaceCharacter = true;
			// start becomes the caret line's leading whitespace length, and isCloseCurly records
			// whether its first non-blank character is '}'. A blank line counts as having no
			// indent.
			for (start = 0; start < str.Length; start++) {
				char c = str[start];
				if (!Char.IsWhiteSpace(c)) {
					isFirstNonWhitespaceCharacter = false;
					if (c != '}') {
						break;
					}
					isCloseCurly = true;
					break;
				}
			}
			if (isFirstNonWhitespaceCharacter) {
				start = 0;
			}
			
			if ((--line) < 0) {
				line = 0;
				startChar = 0;
			}

			// Scan to first non-whitespace character on last line
			str = _richTextBox.Lines[line];
			int begin;
			// begin becomes the indent of the line above.
			for (begin = 0; begin < str.Length; begin++) {
				if (!Char.IsWhiteSpace(str[begin])) {
					break;
				}
			}
			
			// If there are questionable items in the 'close bracket' when return is hit try them.
			begin -= start;
			// begin now holds only the indent still missing; a caret line that is already indented
			// deeper gets none.
			if (begin < 0) {
				begin = 0;
			}

			// If in a class or method add a tab
			string appendStr = "";
			if (tabType == TabPageMgr.TabType.Source ||
				tabType == TabPageMgr.TabType.Script ||
				tabType == TabPageMgr.TabType.Vector) {
				// For code tabs, an opening brace at the end of the line above, ignoring trailing
				// whitespace, adds one more level of EditorSpacesPerTab spaces. With 4 per tab, a
				// line above of "    if (x) {" and an empty caret line give 4 + 4 = 8 spaces.
				int end = str.Length - 1;
				while (end >= 0) {
					char c = str[end];
					if (Char.IsWhiteSpace(c)) {
						end--;
					} else if (c != '{') {
						break;
					} else {
						int len = ProjectFile.EditorSpacesPerTab;
						while (len-- > 0) {
							appendStr += " ";
						}
						break;
					}
				}
			}
			
			// Add a tab of whitespace
			if (begin > 0 || appendStr.Length > 0) {
				int groupId = ++_lastGroupId;
				// Keep the first begin characters of the line above, all whitespace, so the
				// inserted indent copies its mix of tabs and spaces.
				if (str.Length > begin) {
					str = str.Remove(begin);
				}
				str += appendStr;
				
				// Find end of "class {" / "method {" and add one more "tab".
				if (isCloseCurly == true) {
					if (str.Length > ProjectFile.EditorSpacesPerTab) {
						str.Remove(str.Length - ProjectFile.EditorSpacesPerTab);
					} else {
						str = "";
					}
				}

				// The indent is logged as a Paste in its own group and inserted at the caret, so
				// one undo removes it.
				if (str != "") {
					int startRich = _richTextBox.SelectionStart;
					CreateLog(OneLog.LogType.Paste, str, startRich, groupId);
					_richTextBox.SelectedText = str;
				}
			} // begin len
			  
			ReportLog();
		} // KeyPressEnter
		
		
		
		/// <summary>
		/// We need to be smart about adjusting blank line spaces (no text) according to
		/// how much text is indented on the next line with text. This happens if the user
		/// is on a blank line and types indented text, like typing C# comments.
		/// </summary>
		public void KeyPressHash(TabPageMgr.TabType tabType) {
			// With a selection, the '#' simply replaces it.
			if (_richTextBox.SelectionLength > 0) {
				KeyStroke('#');
				return;
			}

			if (tabType == TabPageMgr.TabType.Source ||
				tabType == TabPageMgr.TabType.Script ||
				tabType == TabPageMgr.TabType.Vector) {
				// Code tabs only: when everything before the caret on its line is whitespace, that
				// whitespace is removed first so the '#' lands in column 0. For example, "    |"
				// loses its 4 spaces, then '#' is typed.
				int curr = _richTextBox.SelectionStart;
				
				// Desired indent is indent of next line that has text
				int currLine = _richTextBox.GetLineFromCharIndex(curr);
				int index    = _richTextBox.GetFirstCharIndexFromLine(currLine);
				int diff     = curr - index;
				try {
					string str   = _richTextBox.Lines[currLine];

					// Trim to only the white space before and including the cursor
					if (diff < str.Length) {
						// Keep only the text before the caret.
						str = str.Remove(diff);
					}
					
					// See whether cursor is on a blank line with indent before the cursor
					bool hasWhiteSpace = (str.Length > 0) ? true : false;
					for (int start = 0; start < str.Length; start++) {
						if (!Char.IsWhiteSpace(str[start])) {
							hasWhiteSpace = false;
							break;
						}
					}
					
					// Replace desire indent with whitespace, undo log it, and continue as planned
					if (hasWhiteSpace == true) {
						// The removal is logged as a backspace in its own group, separate from the
						// '#' keystroke, so undo restores the two steps one at a time.
						int groupId = ++_lastGroupId;
						CreateLog(OneLog.LogType.DelBackspace, str, _richTextBox.SelectionStart-str.Length, groupId);
						_richTextBox.SelectionStart = _richTextBox.SelectionStart-str.Length;
						_richTextBox.SelectionLength = str.Length;
						_richTextBox.SelectedText = "";
					}
				} catch {
				}
			}
			KeyStroke('#');
		}
		
		/// <summary>
		/// If pressing a close brace on the first or second column and there is only whitespace
		/// above, delete two levels of indent and undo log it if the brace is about to be typed.
		/// </summary>
		public void KeyPressCloseBrace(TabPageMgr.TabType tabType) {
			// Code tabs only; other tab types just type the brace.
			if (tabType == TabPageMgr.TabType.Source ||
				tabType == TabPageMgr.TabType.Script ||
				tabType == TabPageMgr.TabType.Vector) {
				
				// BEGIN Trim to all the whitespace before the insert/cursor position.
				string str = null;
				try {
					// str becomes the part of the caret's line before the caret, clamped to the
					// line length; any failure yields null.
					int curr     = _richTextBox.SelectionStart;
					int currLine = _richTextBox.GetLineFromCharIndex(curr);
					     str     = _richTextBox.Lines[currLine];
					int index    = _richTextBox.GetFirstCharIndexOfCurrentLine();
					     str     = str.Substring(0, Math.Max(Math.Min(curr - index, str.Length), 0));
				} catch {
					str = null;
				}
				
				// If there is no whitespace in line, bail out and just do normal curly insert
				if (str == null || str.Length <= 0 || (str.Length < ProjectFile.EditorSpacesPerTab && str[str.Length - 1] != '\t')) {
					KeyStroke('}');
					return;
				}

				// Determine whether the string is all whitespace
				bool hasWhiteSpace = true;
				for (int start = 0; start < str.Length; start++) {
					if (!Char.IsWhiteSpace(str[start])) {
						hasWhiteSpace = false;
						break;
					}
				}
				
				// If all whitespace, undo log and delete the whitespace, and then add the '}'
				if (hasWhiteSpace == true) {
					// s2 is one indent level taken from the end of the prefix: it collects the
					// last character up to EditorSpacesPerTab times and stops after a tab. With 4
					// per tab, "        |" gives 4 spaces, leaving 4 before the '}'.
					string s2 = "";
					int    len     = ProjectFile.EditorSpacesPerTab;
					int    strPos  = str.Length - 1;
					while (len-- > 0) {
						s2 += str[strPos];
						if (str[strPos] == '\t') {
							break;
						}
					}
					// The removal is logged as a backspace in its own group before the brace
					// keystroke, then taken out of the text.
					int groupId = ++_lastGroupId;
					CreateLog(OneLog.LogType.DelBackspace, s2, _richTextBox.SelectionStart-s2.Length, groupId);
					_richTextBox.SelectionStart = _richTextBox.SelectionStart-s2.Length;
					_richTextBox.SelectionLength = s2.Length;
					_richTextBox.SelectedText = "";
				}
			}
			KeyStroke('}');
		}

		public void CursorMove() {
			// While nothing is undone and the newest entry is a typed run, a cursor move flushes
			// highlighting for that run. The start and length of the last flushed run are
			// remembered, so repeated moves over an unchanged run do nothing.
			if (_logIndex == 0 && _log.Count > 0 && _log[0].IsAdd == true) {
				// However on every cursor move, don't keep resetting the syntax highlight process.
				if (_log[0]._start != _lastCursorMoveSyntaxHighlightStart || _log[0]._string.Length != _lastCursorMoveSyntaxHighlightLength) {
					UpdateSyntaxHighlight(_log[0]._start, _log[0]._start + _log[0]._string.Length);
					_lastCursorMoveSyntaxHighlightStart   = _log[0]._start;
					_lastCursorMoveSyntaxHighlightLength = _log[0]._string.Length;
					CheckAndApplySyntaxHighlight();
				}
			}
		}
		
		/// <summary>
		/// Store away the copy into log and windows clipboard/
		/// </summary>
		public void Cut() {
			// The selection is logged as deleted first, then copied to the clipboard and removed
			// from the text.
			int groupId = ++_lastGroupId;
			LogDeletedSelection(groupId, CheckEndOfSelNewlineFixup.No);
			string str = _richTextBox.SelectedText;
			if (str != null && str.Length > 0) {
				int clen = str.Length;
				try {
					// This gets some kind of memory error all the time.
					Clipboard.Clear();
					// Clipboard.SetDataObject with copy false retries 5 times, MAX_BUFFER_SIZE
					// milliseconds apart.
					Clipboard.SetDataObject(str, false, 5, MAX_BUFFER_SIZE);
				} catch {
					Gasket.Bug("UndoRedo::Cut Exception on windows' clipboard (???)");
				}
				// The clipboard text is read back and compared by length with the cut text.
				int clipboardSize = Clipboard.GetText(TextDataFormat.Text).Length;
				if (clen != clipboardSize) MessageBox.Show("Windows Error", "The windows clipboad failed on 'Cut'");
				_richTextBox.SelectedText = "";
			}
		} // Cut

		/// <summary>
		/// Store away the paste into log and undo/redo buffer. Process wich lines have changed
		/// due to added text.
		/// </summary>
		/// <param name="pasteText"></param>
		public void Paste(string pasteText) {
			// Any replaced selection is logged as deleted, then the pasted string as a Paste at
			// the selection start. Both share one group, so one undo restores both; this method
			// does not insert the text.
			int groupId = ++_lastGroupId;
			LogDeletedSelection(groupId, CheckEndOfSelNewlineFixup.No);
			OneLog log = CreateLog(OneLog.LogType.Paste, pasteText, _richTextBox.SelectionStart, groupId);
			if (log.NumLines > 0) {
				// Pasted newlines are reported as added lines from the start line downward.
				int fromRich = _richTextBox.SelectionStart;
				_addedStartLine = _richTextBox.GetLineFromCharIndex(fromRich);
				_addedEndLine   = _addedStartLine + log.NumLines;
			}
			ReportLog();
		} // Paste
		
		/// <summary>
		/// Splits on '\n' only, so any '\r' stays at the end of its piece; an empty block gives one
		/// empty string.
		/// </summary>
		private string[] ConvertBlockToLines(string block) {
			return Regex.Split(block, "\n", RegexOptions.CultureInvariant);
		}
		
		/// <summary>
		/// Inserts spaces up to the next tab stop and logs them as one Add. With 4 per tab and the
		/// caret in column 6, 4 - 6 % 4 = 2 spaces move it to column 8; from column 8 a full 4 are
		/// added.
		/// </summary>
		private void TabKeystrokeUsingSpaces() {
			RemoveUndoneLogs();
			int groupId = ++_lastGroupId;
			LogDeletedSelection(groupId, CheckEndOfSelNewlineFixup.No);
			string str    = "";
			int startRich = _richTextBox.SelectionStart;
			int line      = _richTextBox.GetLineFromCharIndex(startRich);
			int len       = ProjectFile.EditorSpacesPerTab;
			int index     = _richTextBox.GetFirstCharIndexFromLine(line);
			int start     = startRich - index;
			int end       = len - start % len;
			for (int i = 0; i < end; i++) {
				str += " ";
			}
			// Setting SelectedText replaces any selection, which was logged as DelBuf in the same
			// group, so undo restores both.
			_richTextBox.SelectedText = str;
			CreateLog(OneLog.LogType.Add, str, startRich, groupId);
			ReportLog();
		}
		
		/// <summary>
		/// Indent or unindent a single or block of lines, indent with tab, unindent with backtab.
		/// </summary>
		public PASSFAIL BlockIndentUnIndentTab(bool isIndent, bool isTabAble) {
			// endRich is the last selected character, or the caret for an empty selection, so a
			// selection that ends right after a newline does not reach the next line.
			int startRich = _richTextBox.SelectionStart;
			int endRich   = startRich + _richTextBox.SelectionLength - 1;
			if (endRich < startRich) {
				endRich = startRich;
			}
			int startLine = _richTextBox.GetLineFromCharIndex(startRich);
			int endLine   = _richTextBox.GetLineFromCharIndex(endRich);
			// isLastNewline means the selection ends in a newline; texts under two characters
			// never count.
			bool isLastNewline = AshUtil.IsSelTextLastCharNewline(_richTextBox) && !(_richTextBox.TextLength < 2);

			// A plain Tab on one line without a trailing newline is not a block indent. With tab
			// characters enabled, FAIL is returned and nothing changes; otherwise spaces to the
			// next tab stop are typed.
			if (startLine == endLine && isIndent == true && isTabAble == true && isLastNewline == false) {
				if (ProjectFile.EditorUseTabChar == true) {
					return PASSFAIL.FAIL;
				} else {
					TabKeystrokeUsingSpaces();
					return PASSFAIL.PASS;
				}
			}
			
			int tabLength       = ProjectFile.EditorSpacesPerTab;
			string[] endLines   = null;
			int startLineCharPos = _richTextBox.GetFirstCharIndexFromLine(startLine);
			int offsetPos       = startRich - startLineCharPos;
			
			// All line edits share one group id, so one Undo reverses the whole block.
			int groupId = ++_lastGroupId;
			for (int currLine = startLine; currLine <= endLine; ++currLine)
			{
				int startCharPos = _richTextBox.GetFirstCharIndexFromLine(currLine);
				// Indent inserts Lookup.TabString at the start of every line that is not empty.
				// Line starts are reread from the text box on each pass, so earlier inserts do not
				// throw positions off.
				if (isIndent == true && _richTextBox.Text[startCharPos] != '\n' && _richTextBox.Text[startCharPos] != '\r') {
					_richTextBox.SelectionStart  = startCharPos;
					_richTextBox.SelectionLength = 0;
					string paste = Lookup.TabString;
					_richTextBox.SelectedText = paste;
					CreateLog(OneLog.LogType.Paste, paste, startCharPos, groupId);
					
				} else if (isIndent == false) {
					// The block text is split once, before any deletion, from the selection start
					// to the start of the line after endLine; piece i belongs to line startLine +
					// i.
					if (endLines == null){
						int endCharPos = _richTextBox.GetFirstCharIndexFromLine(endLine+1);
						_richTextBox.SelectionStart = startRich;
						int len = endCharPos - startRich;
						_richTextBox.SelectionLength = len;
						string s2 = _richTextBox.SelectedText;
						endLines = ConvertBlockToLines(s2);
					}
					int iii = currLine - startLine;
					string str = endLines[iii];
					_richTextBox.SelectionStart = startCharPos;
					
					int strPos = 0;
					int strEnd = str.Length;
					// Remove at most one level: up to tabLength spaces, or spaces up to and
					// including the first tab. With 4 per tab, "  \tx" loses 3 characters and "
					// x" loses 4.
					while (strPos < tabLength && strPos < strEnd) {
						char c = str[strPos];
						if (c != ' ' && c != '\t') {
							break;
						}
						strPos++;
						if (c == '\t') {
							break;
						}
					}
					if (strPos > 0) {
						_richTextBox.SelectionLength = strPos;
						string s2 = _richTextBox.SelectedText;
						// Logged as DelBuf before the removal so Undo can put it back.
						CreateLog(OneLog.LogType.DelBuf, s2, startCharPos, groupId);
						_richTextBox.SelectedText = "";
					}
				} // indent/unindent
			}
			
			// select the lines after the inserts/deletes.
			if (startLine != endLine) {
				// Several lines: select them whole, from the first line's start to the end of the
				// last line's text.
				startRich = _richTextBox.GetFirstCharIndexFromLine(startLine);
				endRich   = _richTextBox.GetFirstCharIndexFromLine(endLine);
				endRich += _richTextBox.Lines[endLine].Length;
				_richTextBox.SelectionStart  = startRich;
				int len = Math.Max(0, endRich - startRich);
				_richTextBox.SelectionLength = len;
			} else {
				// One line: restore the caret column, then move it by one tab width in the
				// direction of the edit, never below 0.
				_richTextBox.SelectionStart  = startLineCharPos + offsetPos;
				_richTextBox.SelectionStart  = Math.Max(0, _richTextBox.SelectionStart + ((isIndent == true) ? tabLength : -tabLength));
				_richTextBox.SelectionLength = Math.Max(0, endRich - startRich);
			}
			ReportLog();
			return PASSFAIL.PASS;
		} // BlockIndentUnIndentTab

		/// <summary>
		/// Replace leading tabs with a number of spaces and back again.
		/// </summary>
		/// <param name="isTabToSpace"></param>
		public PASSFAIL IndentTabSpaceSwap(bool isTabToSpace) {
			// The caret's line and column are saved so the caret can be restored at the end.
			int startRich  = _richTextBox.SelectionStart;
			int startLine  = _richTextBox.GetLineFromCharIndex(startRich);
			int startChar  = _richTextBox.GetFirstCharIndexFromLine(startLine);
			int startPos   = startRich - startChar;
			int tabSize    = ProjectFile.EditorSpacesPerTab;

			// Without a selection every line is converted; with one, only the lines from the
			// selection start to the character just past its end.
			int firstLine = 0;
			int lastLine  = _richTextBox.Lines.Length - 1;

			int lastLineNum = lastLine;
			
			// Every replacement shares one group id, so one Undo reverses the whole conversion.
			int groupId = ++_lastGroupId;
			if (_richTextBox.SelectionLength > 0) {
				firstLine = _richTextBox.GetLineFromCharIndex(startRich);
				lastLine  = _richTextBox.GetLineFromCharIndex((startRich + _richTextBox.SelectionLength));
			}
			for (int currLine = firstLine; currLine <= lastLine; currLine++) {
				int startCharPos  = _richTextBox.GetFirstCharIndexFromLine(currLine);
				int endCharPos;
				// endCharPos is the next line's start, or the text end on the last line.
				if (currLine != lastLineNum) {
					endCharPos = _richTextBox.GetFirstCharIndexFromLine(currLine+1);
				} else {
					endCharPos = _richTextBox.Text.Length;
				}
				
				int  strEnd      = 0;
				bool isSpace     = false;
				bool isTab       = false;
				// Scans leading spaces and tabs; strEnd is the index of the first other character,
				// including a line break, and stays 0 if none is found.
				for (int strPos = 0; strPos < (endCharPos - startCharPos); strPos++) {
					char c = _richTextBox.Text[startCharPos + strPos];
					if (c == ' ') {
						isSpace = true;
					} else if (c == '\t') {
						isTab = true;
					} else {
						strEnd = strPos;
						break;
					}
				}
				
				if (isTabToSpace == true && isTab == true)
				{
					// Tabs to spaces: the leading run is logged as deleted, each tab becomes
					// EditorSpacesPerTab spaces and spaces are kept, then the result is written
					// back and logged as a paste.
					_richTextBox.SelectionStart  = startCharPos;
					_richTextBox.SelectionLength = strEnd;
					string s2 = _richTextBox.SelectedText;
					CreateLog(OneLog.LogType.DelBuf, s2, startCharPos, groupId);

					string strAfter = "";
					for (int temp = 0; temp < tabSize; temp++) {
						strAfter  += " ";
					}

					string s3 = "";
					for (int iii = 0; iii < s2.Length; iii++) {
						if (s2[iii] == ' ') {
							s3 += " ";
						} else if (s2[iii] == '\t') {
							s3 += strAfter;
						}
					}
					_richTextBox.SelectedText = s3;
					CreateLog(OneLog.LogType.Paste, s3, startCharPos, groupId);
					
				} else if (isTabToSpace == false && isSpace == true) {
					// Spaces to tabs: every EditorSpacesPerTab spaces in a row become one tab, and
					// spaces left over before a tab or at the end stay spaces. With 4 per tab, 6
					// spaces become a tab plus 2 spaces, and "  \t" stays as it is.
					_richTextBox.SelectionStart  = startCharPos;
					_richTextBox.SelectionLength = strEnd;
					string s2 = _richTextBox.SelectedText;
					CreateLog(OneLog.LogType.DelBuf, s2, startCharPos, groupId);
					string tabString = "\t";
					string s3 = "";
					int emit  = 0;
					for (int iii = 0; iii < s2.Length; iii++) {
						if (s2[iii] == ' ') {
							emit++;
							if (emit == tabSize) {
								s3 += tabString;
								emit = 0;
							}
						} else if (s2[iii] == '\t') {
							if (emit != 0) {
								for (int temp = 0; temp < emit; temp++) {
									s3 += " ";
								}
								emit = 0;
							}
							s3 += tabString;
						}
					}
					if (emit != 0) {
						for (int temp = 0; temp < emit; temp++) {
							s3 += " ";
						}
					}
					_richTextBox.SelectedText = s3;
					CreateLog(OneLog.LogType.Paste, s3, startCharPos, groupId);
				}
			} // for currline
			// Positions after the edited lines shift, but line starts are reread on each pass; the
			// caret returns to its old column on the start line.
			startChar               = _richTextBox.GetFirstCharIndexFromLine(startLine);
			_richTextBox.SelectionStart  = startChar + startPos;
			_richTextBox.SelectionLength = 0;
			return PASSFAIL.PASS;
		}
		
		/// <summary>
		/// Used to distinguish text ad-hoc in the C# class text editor. Do not use .NET
		/// Framework based liabraries where possible since those slow the system down.
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		private bool IsTextChar(char c) {
			// Only ASCII letters, digits and underscore count; every other character, including
			// non-ASCII letters, separates words when merging entries.
			if (c >= 'a' && c <= 'z' ||
			    c >= 'A' && c <= 'Z' ||
			    c >= '0' && c <= '9' ||
			    c == '_') {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// If you hit undo and _logIndex changes and then start typing, the undone but not
		/// redone logs have to be removed since otherwise a bunch of older junk would get
		/// thrown in, re-checonfigured, and the log growing beyond 125 max in size would
		/// not occurin a timely manner which would elongate the history available in UndoRedo.
		/// </summary>
		private void RemoveUndoneLogs() {
			// Undone entries sit at indexes 0 to _logIndex - 1 and are removed from the front, but
			// when the oldest undone entry is the file-save marker it is kept. For example, _log
			// [A, B, Save, C] with _logIndex 3 becomes [Save, C].
			if (_logIndex > 0 && _logIndex <= _log.Count && _log[_logIndex - 1].IsFileSave) {
				_logIndex--; // Undo/Redo File save log has to be undone
			}
			// Afterwards _logIndex is 0, so the front of the log is the current state.
			while (_logIndex > 0) {
				_logIndex--;
				OneLog log = _log[0];
				_log.Remove(log);
			}
		}
		
		private OneLog CreateLog(OneLog.LogType type, string str, int startChar, int groupId) {
			// Marks the new entry's range dirty, plus the typed run at the front, so that run's
			// highlighting is flushed along with this change.
			if (type != OneLog.LogType.FileSave) {
				UpdateSyntaxHighlight(startChar, startChar + str.Length);
				if (_logIndex == 0 && _log.Count > 0 && _log[0].IsAdd) {
					UpdateSyntaxHighlight(_log[0]._start, _log[0]._start + _log[0]._string.Length);
				}
			}

			// Undone entries are dropped before the insert, so the new entry always lands at index
			// 0 with _logIndex 0.
			OneLog log = new OneLog(type, str, startChar, groupId);
			RemoveUndoneLogs();

			// The first visible line, read at client point (0,0), is captured once per group and
			// reused for every entry in it, so all entries of a group carry the top line seen when
			// the group began.
			if (_bufferedGroupTopLine < 0 || _bufferedGroupId < 0 || groupId != _bufferedGroupId) {
				Point point                             = new Point(0, 0);
				int charPos                             = _richTextBox.GetCharIndexFromPosition(point);
				_bufferedGroupTopLine = _richTextBox.GetLineFromCharIndex(charPos);
				_bufferedGroupId      = groupId;
			}
			log._topLine = _bufferedGroupTopLine;
			
			_log.Insert(0, log);
			
			// Remove whole groups if the max size is exceeded.
			bool first = true;
			// Trimming removes entries from the oldest end and does not stop at the limit. Below
			// MAX_BUFFER_SIZE it stops only when the next entry's group differs from the one just
			// removed, so whole groups go, and it always stops below 125 entries. For example, 251
			// entries whose oldest three are group 7, followed by group 8, end at 248.
			int groupIdRemembered = -1;
			bool isOverMax = _log.Count > MAX_BUFFER_SIZE;
			while (isOverMax) {
				OneLog toRemove                        = _log[_log.Count - 1];
				
				if (first == true) {
					groupIdRemembered = toRemove.GroupId;
					first             = false;
				}
				
				if (_log.Count < MAX_BUFFER_SIZE && toRemove.GroupId != groupIdRemembered) {
					break;
				}
				
				if (_log.Count < 125) {
					break;
				}

				_log.Remove(toRemove);
				groupIdRemembered = toRemove.GroupId;
			}

			return log;
		}
		/// <summary>
		/// Top line captured for group _bufferedGroupId; -1 until the first entry is created.
		/// </summary>
		private int _bufferedGroupTopLine = -1;
		private int _bufferedGroupId      = -1;
		
		/// <summary>
		/// Start and length of the typed run last flushed by CursorMove.
		/// </summary>
		private int _lastCursorMoveSyntaxHighlightStart   = -1;
		private int _lastCursorMoveSyntaxHighlightLength = -1;		
		
		/// <summary>
		/// Widens the pending dirty range to cover start to end, or starts a new one. For example,
		/// (10, 11) then (5, 8) leaves (5, 11).
		/// </summary>
		private void UpdateSyntaxHighlight(int start, int end) {
			if (_syntaxHighlight == true) {
				if (start < _syntaxHighlightStart) {
					_syntaxHighlightStart = start;
				}
				if (end > _syntaxHighlightEnd) {
					_syntaxHighlightEnd = end;
				}
			} else {
				_syntaxHighlightStart = start;
				_syntaxHighlightEnd = end;
				_syntaxHighlight = true;
			}
		} // UpdateSyntaxHighlight

		
		/// <summary>
		/// Raises _doSyntaxHighlight once with the union of all ranges since the last flush, then
		/// clears the flag so the next update starts a new range.
		/// </summary>
		public void CheckAndApplySyntaxHighlight() {
			if (_syntaxHighlight) {
				_syntaxHighlight = false;
				_doSyntaxHighlight(_syntaxHighlightStart, _syntaxHighlightEnd, false);
			}
		}
	} // UndoRedo
}

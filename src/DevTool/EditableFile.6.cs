/*
 * Handles user interaction for an editor tab. Mouse, key and menu handlers pass edits through
 * CheckEditAbility and the shared _undoRedo object before the RichTextBox changes its text.
 * HandleTextChanged then uses the deleted and added line ranges that _undoRedo recorded to shift,
 * drop and recolor LineInfo markers. GetPopupIncludeFile turns the selection, or the include or
 * load line under the mouse, into a FileName and tries it against several folders. Find, replace
 * and marker search go through TextSearchDlg, and mixed-assembly view maps view lines to file
 * lines and blocks undo and replace.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace DevTool
{
	public partial class EditableFile : TabPageInfo, IDisposable
	{
		/// <summary>
		/// Gives a dependency check three states, so a check not yet run is kept apart from its No
		/// and Yes results.
		/// </summary>
		enum ProjectDependencyStatus
		{
			NotChecked,
			No,
			Yes,
		}
		/// <summary>
		/// Widens the caret, or the character under the mouse when e is given, to the whole run of
		/// word characters around it. Example: in "int foo;" with the caret on the second 'o',
		/// start backs up to 'f' and end advances to the last 'o', so len is 3. If that character
		/// is not a word character, start stays there and len keeps the current selection length.
		/// </summary>
		public void GetExpandedSelection(out int start, out int len, MouseEventArgs e)
		{
			start = _richTextBox.SelectionStart;
			len = _richTextBox.SelectionLength;
			// A caret at the end of the text has no character under it, so step back one; on empty
			// text this gives -1 and the method returns below.
			if (start >= _richTextBox.Text.Length)
				start -= 1;
			if (start < 0)
				return;
			if (e != null)
			{
				Point pos = new Point(e.X, e.Y);
				// The mouse position replaces the caret as the anchor of the word.
				start = _richTextBox.GetCharIndexFromPosition(pos);
			}
			if (IsWordChar(_richTextBox.Text[start]))
			{
				int end = start;
				while (start > 0 && IsWordChar(_richTextBox.Text[start - 1]))
					start--;
				// Scans forward while the next character is a word character, stopping at the last
				// index so Text[end + 1] stays in range.
				for (int i = _richTextBox.Text.Length - 1; end < i && IsWordChar(_richTextBox.Text[end + 1]); end++)
					;
				len = end - start + 1;
			}
		}

		/// <summary>
		/// Closes code completion and focuses the editor, then prepares the selection for
		/// right-click commands and records a cursor move for undo grouping.
		/// </summary>
		private void MouseDown(object sender, MouseEventArgs e)
		{
			CloseCodeCompletionWindow();
			if (_richTextBox != null)
				_richTextBox.Focus();

			// If right-mouse-button, and have no selection, than mouse down
			// should remove any prior (possibly confusing) selection that
			// may be present (simplifies right-click maintenance, is a problem
			// because whenever below right-click context menu code is run, it
			// is always operating on a selection).
			if (e.Button == MouseButtons.Right && _richTextBox.SelectionLength == 0)
			{
				// A right click with no selection moves the caret to the click point, so the
				// context menu acts on that spot.
				int start = _richTextBox.GetCharIndexFromPosition(e.Location);
				_richTextBox.SelectionStart = start;
				_richTextBox.SelectionLength = 0;
			}

			// Handle undo/redo (which best at beginning of function to handle extra undoes) --- begin
			_undoRedo.CursorMove();
			// Handle undo/redo (which best at beginning of function to handle extra undoes) --- end

			if (_richTextBox.SelectionLength > 0)
			{
				// A click whose location falls inside the coverage picture box's client rectangle
				// leaves g_start unchanged.
				Point loc = e.Location;
				Rectangle rect = _coveragePictureBox.ClientRectangle;
				if (rect.Contains(loc))
					return;
				// Records where the existing selection starts.
				g_start = _richTextBox.SelectionStart;
			}
		}

		private void MouseUp(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Returns the file a popup should open. It takes the selected text if there is any,
		/// otherwise the name from the first include or load_*_isr pattern that matches the line
		/// under the mouse exactly once. It then tries that name against a series of folders and
		/// returns the first candidate that exists. If nothing resolves, the raw name is returned,
		/// and an existing relative name is resolved against the working directory.
		/// </summary>
		public FileName GetPopupIncludeFile()
		{
			string lineStr = _richTextBox.SelectedText;
			FileName popupFn = new FileName();
			bool foundHelper = false;
			if (lineStr.Length > 0)
			{
				try
				{
					// Any exception while parsing the selection closes popupFn.
					popupFn.Open(lineStr);
					popupFn.RemoveRelativePath(_fileName, popupFn);
				}
				catch
				{
					popupFn.Close();
				}
			}
			else if (_richTextBox.Text.Length > 0)
			{
				// With no selection, the line under the current mouse pointer is examined, not the
				// caret line.
				Point mouseLocation = Cursor.Position;
				mouseLocation = _richTextBox.PointToClient(mouseLocation);
				int charIndex = _richTextBox.GetCharIndexFromPosition(mouseLocation);
				int lineIndex = _richTextBox.GetLineFromCharIndex(charIndex);
				lineStr = _richTextBox.Lines[lineIndex];

				// The regexes are checked in the preferred search order
				Regex regexAngle = new Regex("#include\\s+<[a-zA-Z0-9.:\\\\_ ]+>", RegexOptions.CultureInvariant);
				Regex regexQuote = new Regex("#include\\s+\"[a-zA-Z0-9.:\\\\_]+\"", RegexOptions.CultureInvariant);
				Regex regexChanIsr = new Regex("load_chan_isr\\s*\\(\\s*\"(?<chanIsrScript>[a-zA-Z0-9.:\\\\_]+)\"", RegexOptions.CultureInvariant);
				Regex regexDataIsr = new Regex("load_data_isr\\s*\\(\\s*\"(?<dataIsrScript>[a-zA-Z0-9.:\\\\_]+)\"", RegexOptions.CultureInvariant);
				Regex regexGlobalIsr = new Regex("load_exception_isr\\s*\\(\\s*\"(?<globalIsrScript>[a-zA-Z0-9.:\\\\_]+)\"", RegexOptions.CultureInvariant);
				// A pattern is used only when it matches exactly once on the line, and the first
				// such pattern in the order below wins.
				MatchCollection mcAngle = regexAngle.Matches(lineStr);
				MatchCollection mcQuote = regexQuote.Matches(lineStr);
				MatchCollection mcChanIsr = regexChanIsr.Matches(lineStr);
				MatchCollection mcDataIsr = regexDataIsr.Matches(lineStr);
				MatchCollection mcGlobalIsr = regexGlobalIsr.Matches(lineStr);
				
				if (mcAngle.Count == 1)
				{
					// Only the angle-bracket form sets foundHelper. A bracketed name is then
					// looked up in the current file's folder only after every search path and
					// include folder has failed.
					Regex regexRemoveOuterChar = new Regex("<[a-zA-Z0-9.:\\\\_ ]+>", RegexOptions.CultureInvariant);
					Match m = regexRemoveOuterChar.Match(lineStr);
					popupFn.Open(AshUtil.RemoveOuterChars(m.ToString()));
					foundHelper = true;
				}
				else if (mcQuote.Count == 1)
				{
					// The quote pattern is rebuilt to match just the quoted name, which now may
					// also contain spaces, so the outer quotes can be stripped.
					regexQuote = new Regex("\"[a-zA-Z0-9.:\\\\_ ]+\"", RegexOptions.CultureInvariant);
					Match m = regexQuote.Match(lineStr);
					popupFn.Open(AshUtil.RemoveOuterChars(m.ToString()));
				}
				else if (mcChanIsr.Count == 1)
                {
					// The load_*_isr forms take the script name straight from their named capture
					// group.
					Group chanIsrScriptGroup = mcChanIsr[0].Groups["chanIsrScript"];
					popupFn.Open(chanIsrScriptGroup.Value);
				}
				else if (mcDataIsr.Count == 1)
                {
					Group DataIsrScriptGroup = mcDataIsr[0].Groups["dataIsrScript"];
					popupFn.Open(DataIsrScriptGroup.Value);
                }
				else if (mcGlobalIsr.Count == 1)
                {
					Group globalIsrScriptGroup = mcGlobalIsr[0].Groups["globalIsrScript"];
					popupFn.Open(globalIsrScriptGroup.Value);
				}
			}
			// No name was found, so the empty FileName is returned.
			if (popupFn.IsEmpty() == true)
				return popupFn;

			// Better Intellisense, seems to work perfectly far as I can tell - begin
			FileName helperFn = new FileName();
			// Quoted and script names are first resolved with RemoveRelativePath against the
			// current file.
			if (foundHelper == false)
			{
				helperFn.RemoveRelativePath(_fileName, popupFn);
				if (helperFn.IsExist)
					return helperFn;
			}
			// Every project node holding this file is checked; trn keeps the target root of the
			// first node for the tools include lookup below.
			List<ProjectTreeNode> fileNodes = ProjectFile.GetFileNodes(_fileName);
			TargetRootTreeNode trn = null;
			foreach (ProjectTreeNode pstn in fileNodes)
			{
				if (trn == null)
					trn = pstn.GetTargetRootNodeFromParentage();
				// Only nodes whose build tool is ETEC_CC or a GNU CPU32 tool contribute their
				// header search paths.
				if (pstn.BuildTool == BuildTool.ETEC_CC || LookupBuildToolInfo.IsBuildGnuCpu32(pstn.BuildTool))
				{
					foreach (string searchPath in pstn._ccIncHeaderSearchPaths.GetUniqueStringList())
					{
						FileName relPathFn = new FileName(searchPath);
						if (LookupBuildToolInfo.IsBuildGnuCpu32(pstn.BuildTool))
						{
						    // For the GNU tool, a search path without a full path is made absolute
						    // before the name is resolved against it.
						    if (relPathFn.IsFullPathIncluded() == false)
						    	relPathFn.MakeAbsolutePath();
						    relPathFn.AddTrailingSlash();
						    helperFn.RemoveRelativePath(relPathFn, popupFn);
						}
						else
						{
						  // For the other tool, the search path is first taken relative to the
						  // current file, and the include name is then resolved against it.
						  relPathFn.AddTrailingSlash();
						  relPathFn.RemoveRelativePath(_fileName, relPathFn);
						  helperFn.RemoveRelativePath(relPathFn, popupFn);
						}
						if (helperFn.IsExist)
							return helperFn;
					}
				}
			}

			// C sources and headers also try the target's tools include folder; trn is still null
			// here when no project node holds the file.
			UniversalFileType ft = ProjectFile.GetFileType(_fileName);
			bool isSourceFile = false;
			if (ft == UniversalFileType.SourceC || ft == UniversalFileType.SourceH)
			{
				isSourceFile = true;
				FileName NdsToolsIncludeDir = ProjectFile.GetToolsIncludeDir(trn);
				helperFn.RemoveRelativePath(NdsToolsIncludeDir, popupFn);
				if (helperFn.IsExist)
					return helperFn;
			}
			// The Include folder beside the executable is searched for files that are not C
			// sources or headers, and for any file whose first project node uses a GNU CPU32 tool.
			if (isSourceFile == false || (fileNodes.Count > 0 &&
			                             LookupBuildToolInfo.IsBuildGnuCpu32(fileNodes[0].BuildTool)))
			{
				// If source file being opened, don't need to search library includes
				// unless is is toolchain file (that I made following the "semi-standard").
				FileName toolchainDir = new FileName(Application.ExecutablePath);
				toolchainDir.StripToDir();
				// Builds the executable's directory plus Include\ as the search folder.
				toolchainDir.Open(toolchainDir.Read() + @"Include\");
				helperFn.RemoveRelativePath(toolchainDir, popupFn);
				if (helperFn.IsExist)
					return helperFn;
			}

			FileName fullFn;
			// FindIncludedFile is the last general lookup; on PASS its full name is returned.
			if (HighteUtil.FindIncludedFile(popupFn, out fullFn) == PASSFAIL.PASS)
			{
				helperFn = fullFn;
				return helperFn;
			}

			// Better Intellisense, seems to work perfectly far as I can tell - end

			if (foundHelper == true)
			{
				// Angle-bracket names fall back to the current file's folder only here, after all
				// include folders have failed.
				helperFn.RemoveRelativePath(_fileName, popupFn);
				if (helperFn.IsExist)
					return helperFn;
			}

			// Failures passthru, here, on purpose
			if (popupFn.IsExist && popupFn.IsFullPathIncluded() == false)
			{
				// This needs to be made FileExt() independent - begin
				FileName tempFn  = new FileName("Temp.tmp");
				// This needs to be made FileExt() independent - end
				tempFn.MakeCwd("Temp", "tmp");
				// tempFn names Temp.tmp in the working directory, so resolving against it turns
				// the relative name into a working-directory path.
				popupFn.RemoveRelativePath(tempFn, popupFn);
			}
			return popupFn;
		}

		/// <summary>
		/// Dropped files are handed to the parent tab control; the drop effect is then always set
		/// to None.
		/// </summary>
		private void DragDrop(object sender, DragEventArgs e)
		{
			if (DragAndDrop.GetDropFiles(e) != null)
			{
				DragAndDrop.TabControlDragDrop(_tabPage.Parent, e);
			}
			e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// If marker search is off and no Search markers exist, runs the prepared search over the
		/// whole text and marks each matching line; marker search is then toggled.
		/// </summary>
		private void HandleMarkerSearchClick(object sender, EventArgs e)
		{
			if (_richTextBox.ContainsFocus == false)
				return;

			// If there is no marker search, than do search now, which will then put up markers
			// in search your code to line up with search result.
			if (_isMarkerSearchOn == false
			    && LineInfoMgr.GetAllOfType(LineInfo.Type.Search, _uniqueFileIndex).Count <= 0)
			{
				TextSearchDlg.PrepareSearch(this);
				MatchCollection mc = TextSearchDlg.GetMatchCollection(_richTextBox.Text, 0);
				// Markers are placed only for 1 to 100 matches; no match, or more than 100, opens
				// the Find dialog instead.
				if (mc != null && mc.Count > 0 && mc.Count <= 100)
				{
					// Old Search markers are cleared first, so only the current matches stay
					// marked.
					LineInfoMgr.RemoveAllLineInfoType(LineInfo.Type.Search, _uniqueFileIndex);
					foreach (Match m in mc)
					{
						int charIndex = m.Index;
						int lineNum = _richTextBox.GetLineFromCharIndex(charIndex);
						int lineLength = m.Length;
						int lineCharIndex = _richTextBox.GetFirstCharIndexFromLine(lineNum);
						// Marks the line that holds the start of the match.
						ChangeLineInfo(LineInfo.Type.Search, lineNum, -1, -1, false);
					}
				}
				else
				{
					HandleFind(sender, e);
				}
			}
			ToggleMarkerSearch();
		}
		
		private void HandleFind(object sender, EventArgs e)
		{
			// Ignored unless this editor's tab is the active tab page.
			if (TabPageMgr.GetActiveTabPage() != _tabPage)
				return;
			TextSearchDlg.Run(TextSearchDlg.Operation.Find, this, TextSearchDlg.UpdateSearchText.Yes);
		}

		private void HandleReplace(object sender, EventArgs e)
		{
			if (TabPageMgr.GetActiveTabPage() != _tabPage)
				return;
			// Replace needs edit permission and, in mixed-assembly view, the user's consent to
			// switch to source-only view.
			PASSFAIL retv = CheckEditAbility("Replace Text", QueryUser.Yes);
			if (retv != PASSFAIL.PASS)
				return;
			TextSearchDlg.PrepareSearch(this);
			if (_mixedAssembly.IsEnabled)
			{
				if (QueryUserViewSourceOnly() == PASSFAIL.FAIL)
					return;
			}
			TextSearchDlg.Run(TextSearchDlg.Operation.Replace, this, TextSearchDlg.UpdateSearchText.Yes);
		}

		private void HandleFindAgain(object sender, EventArgs e)
		{
			if (_richTextBox.ContainsFocus == false)
				return;
			TextSearchDlg.RepeatLastSearch(this);
		}
		
		public void HandleCut(object sender, EventArgs e)
		{
			if (InThisPage == false)
				return;
			PASSFAIL retv = CheckEditAbility("Cut Text", QueryUser.Yes);
			if (retv != PASSFAIL.PASS)
				return;
			// Cut goes through _undoRedo so that it is recorded for undo.
			_undoRedo.Cut();
		}

		public void HandleCopy(object sender, EventArgs e)
		{
			// Copy skips the page and edit checks that cut and paste make.
			RichTextBoxCopy(_richTextBox);
		}
		
		private void HandleToggleMixedAsmClick(object sender, EventArgs e)
		{
			if (InThisPage == false)
				return;
			ToggleMixedAsm();
		}

		/// <summary>
		/// Reports the file name, the caret's zero-based view line (a mixed-assembly line when that
		/// view is on) and the view mode; always returns PASS.
		/// </summary>
		public override PASSFAIL GetFileInfo(ref string fnStr, ref int viewLineNum, ref bool isMixedAsm)
		{
			fnStr = GetFileName().Read();
			int charIndex = _richTextBox.SelectionStart;
			viewLineNum = _richTextBox.GetLineFromCharIndex(charIndex);
			isMixedAsm = MixedAssemblyView;
			return PASSFAIL.PASS;
		}
		
		private void HandleUndoRedoClick(object sender, EventArgs e)
		{
			if (InThisPage == false)
				return;

			// Undo and redo are refused with a beep in mixed-assembly view.
			if (_mixedAssembly.IsEnabled)
			{
				System.Media.SystemSounds.Beep.Play();
				return;
			}

			// The menu item that raised the event picks undo or redo; any other sender does
			// nothing.
			if (sender == _form.appMenuEditUndo)
			{
				PASSFAIL retv = CheckEditAbility("Undo", QueryUser.Yes);
				if (retv != PASSFAIL.PASS)
					return;
				_undoRedo.Undo();
			}
			else if (sender == _form.appMenuEditRedo)
			{
				PASSFAIL retv = CheckEditAbility("Redo", QueryUser.Yes);
				if (retv != PASSFAIL.PASS)
					return;
				_undoRedo.Redo();
			}
		}
		
		private void HandleMouseClickToggleBreakpoint(object sender, MouseEventArgs e)
		{
			// e.Y is shifted by the text box's Top and x is fixed at 0, so only the clicked row
			// decides the line.
			int y = e.Y - _richTextBox.Top;
			int mouseCharIdx = _richTextBox.GetCharIndexFromPosition(new Point(0, y));
			int mouseLine = _richTextBox.GetLineFromCharIndex(mouseCharIdx);

			LineInfo.Type bkpt_type = GetFileBkpntType();
			// Passes that view line to ChangeLineInfo with the breakpoint type for this file.
			ChangeLineInfo(bkpt_type, mouseLine, -1, -1, true);
		}

		private void HandleGotoLineNum(object sender, EventArgs e)
		{
			if (_richTextBox.ContainsFocus == false)
				return;
			int charPos = _richTextBox.SelectionStart;
			int curLnNum_raw = _richTextBox.GetLineFromCharIndex(charPos);
			// In mixed-assembly view, the caret line and the last line are mapped from view lines
			// to file lines before they are offered in the dialog.
			int curLnNum = (MixedAssemblyView) ? _mixedAssembly.GetFileLineFromMixedAsmLine(curLnNum_raw) : curLnNum_raw;
			int maxLnNum_raw = _richTextBox.Lines.Length - 1;
			int maxLnNum = (MixedAssemblyView) ? _mixedAssembly.GetFileLineFromMixedAsmLine(maxLnNum_raw) : maxLnNum_raw;
			GetNumber getNumber = new GetNumber("Enter Line Number", "Source Code Line Number", _gotoLineNumCount.GetList(), 1, maxLnNum,
			                                                           GetNumber.Signage.Signed, _gotoLineNumStyle,
			                                                           GetNumber.InitialSelectAll.Yes, GetNumber.Usage.GotoLineNum);
			DialogResult result = getNumber.ShowTopDialog(UnMinimizeMainForm.No);
			if (result != System.Windows.Forms.DialogResult.OK)
				return;
			_gotoLineNumStyle = getNumber.GetNumStyle();
			// The one-based entry becomes zero-based (for example, 12 becomes 11). In mixed view
			// it is then mapped to the view line of that file line at assembly offset 0.
			curLnNum = getNumber.Get() - 1;
			curLnNum_raw = (MixedAssemblyView) ? _mixedAssembly.GetMixedAsmLineFromFileLineAndAsmOffset(curLnNum, 0) : curLnNum;
			ScrollToLine(curLnNum_raw);
			// The caret goes to the start of the target line with nothing selected.
			charPos = _richTextBox.GetFirstCharIndexFromLine(curLnNum_raw);
			_richTextBox.SelectionStart = charPos;
			_richTextBox.SelectionLength = 0;
		}

		/// <summary>
		/// Returns PASS when already in source-only view or when the user agrees to switch, in
		/// which case ToggleMixedAsm is called here; Cancel returns FAIL.
		/// </summary>
		private PASSFAIL QueryUserViewSourceOnly()
		{
			if (_mixedAssembly.IsEnabled == false)
				return PASSFAIL.PASS;
			string caption = "Switch to 'Source-Only' View?";
			string message = String.Format("File {0} is currently in 'Mixed-Assembly' view'" + Environment.NewLine +
			                               "and therefore cannot be modified." + Environment.NewLine + Environment.NewLine +
			                               "To edit this file the view needs to be changed to 'Source-Only'" + Environment.NewLine + Environment.NewLine +
			                               "Switch to 'Source Only' View?", _fileName.Name);
			DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.OKCancel);
			if (result == DialogResult.OK)
			{
				ToggleMixedAsm();
				return PASSFAIL.PASS;
			}
			return PASSFAIL.FAIL;
		}
		
		/// <summary>
		/// Runs before the text box handles a key. It toggles insert mode and gives auto-complete
		/// and cursor keys the first chance at the key. It then blocks edits when the file is
		/// read-only or not editable, and reports Enter, Backspace and Delete to _undoRedo before
		/// the text changes.
		/// </summary>
		private void HandleKeyDown(object Sender, KeyEventArgs e)
		{
			if (_richTextBox.ReadOnly)
				return;

			// These modifier-only key combinations are ignored.
			if (e.KeyData == (Keys.Shift | Keys.ShiftKey) || e.KeyData == (Keys.Control | Keys.LButton | Keys.ShiftKey))
				return;

			if (e.KeyData == Keys.Insert)
			{
				// Overwrite mode keeps a one-character selection at the caret, so typing replaces
				// that character; insert mode clears it.
				_insertMode = !_insertMode;
				if (_insertMode == false)
					_richTextBox.SelectionLength = 1;
				else
					_richTextBox.SelectionLength = 0;
				return;
			}
			if (HandleKeyDownAutoComplete(Sender, ref e))
				return;

			_keyDownCount++;

			if (_insertMode == false)
			{
				if (e.KeyData == Keys.Left)
				{
					_richTextBox.SelectionStart -= 1;
				}
				else if (e.KeyData == (Keys.Shift | Keys.Space | Keys.MButton | Keys.LButton))
				{
					if (_richTextBox.SelectionLength == 1)
					{
						// Sets the one-character range with its ends swapped through EM_EXSETSEL,
						// which SelectionStart and SelectionLength cannot express.
						SafeNativeMethods.CHARRANGE chrsel = new SafeNativeMethods.CHARRANGE();
						chrsel.cpMin = _richTextBox.SelectionStart + 1;
						chrsel.cpMax = _richTextBox.SelectionStart;
						SafeNativeMethods.SendMessage(_richTextBox.Handle, SafeNativeMethods.EM_EXSETSEL, IntPtr.Zero, ref chrsel);
					}
				}
				else if (e.KeyData == Keys.Down || e.KeyData == Keys.Up || e.KeyData == Keys.Next || e.KeyData == Keys.Prior)
				{
					// Adjust carat line when have selection being made, to prevent arrow key from changing everything
					int lineIdx = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
					int lineCharIndex = _richTextBox.GetFirstCharIndexFromLine(lineIdx);
					if (_richTextBox.SelectionStart != lineCharIndex)
						_richTextBox.SelectionStart -= 1;
				}
			}
			
			// When a cursor key is handled, code completion closes and a cursor move is recorded
			// for undo grouping.
			if (HandleCursorControl(e, _richTextBox))
			{
				CloseCodeCompletionWindow();
				_undoRedo.CursorMove();
				return;
			}

			if (e.KeyData == Keys.Escape)
			{
				CloseCodeCompletionWindow();
				e.Handled = true;
				return;
			}

			if (_readOnly)
			{
				e.Handled = true;
				return;
			}

			// Delete first checks without asking and then asks below with a "Delete Text" caption;
			// every other key asks at once.
			QueryUser queryUser = (e.KeyData == Keys.Delete) ? QueryUser.No : QueryUser.Yes;
			PASSFAIL retv = CheckEditAbility(null, queryUser);
			if (retv == PASSFAIL.FAIL)
			{
				e.Handled = true;
				return;
			}

			if (e.KeyValue == '\f')
				e.Handled = true;  // Handled by special code in KeyPress

			// Enter and Backspace are reported to _undoRedo at key-down, before the text box
			// changes the text.
			if (e.KeyValue == '\r')
				_undoRedo.KeyStroke('\r');

			if (e.KeyData == Keys.Back)
				_undoRedo.KeyStroke('\b');

			if (e.KeyData == Keys.Delete)
			{
				retv = CheckEditAbility("Delete Text", QueryUser.Yes);
				if (retv != PASSFAIL.PASS)
				{
					e.Handled = true;
					return;
				}
				// Delete is recorded as the DEL character.
				_undoRedo.KeyStroke('\x7f');

				// Doesn not seem like I should be doing this, 
				// but doing this for delete only seems to well behave,
				// "acting more like other text editors"
				// This is so turning on/off highlight has nothing to do with registering undo/redo.
				if (_richTextBox.SelectedText.Length > 0)
				{
					_richTextBox.SelectedText = "";
					e.Handled = true;
				}
			}

			// Turn off backspace word delete, not important
			if (e.KeyData == (Keys.Back | Keys.Control))
				e.Handled = true;

			// Turn off delete word delete, not important
			if (e.KeyData == (Keys.Control | Keys.Delete))
				e.Handled = true;

			// Ctrl+L, Ctrl+E and Ctrl+R are swallowed so the RichTextBox does not apply its
			// paragraph alignment shortcuts.
			if (e.KeyData == (Keys.L | Keys.Control))
				e.Handled = true;

			if (e.KeyData == (Keys.E | Keys.Control))
				e.Handled = true;

			if (e.KeyData == (Keys.R | Keys.Control))
				e.Handled = true;
		}

		/// <summary>
		/// Handles typed characters after HandleKeyDown. It checks that the file can be edited and
		/// lets auto-complete take the key. It turns Tab into a block indent or unindent, records
		/// ordinary characters for undo, and calls _undoRedo's handlers for Enter, '#' and '}'.
		/// </summary>
		private void HandleKeyPress(object sender, KeyPressEventArgs e)
		{
			if (_readOnly || e.KeyChar == 27)  // 27 = escape
			{
				e.Handled = true;
				return;
			}

			PASSFAIL retv = CheckEditAbility(null, QueryUser.Yes);
			if (retv != PASSFAIL.PASS)
			{
				e.Handled = true;
				return;
			}

			HandleKeyPressAutoComplete(sender, ref e);
			if (e.Handled)
				return;

			// Make tab make multiline blocks of text, with indent/unindent functionality
			if (e.KeyChar == '\t')
			{
				Keys state = System.Windows.Forms.Control.ModifierKeys;
				// Only Shift on its own unindents; Ctrl+Shift+Tab still indents.
				bool doIndentElseUnIndent = (state != Keys.Shift);  // Shift + Tab = UnIndent
				// The view is pushed with scrolling off around the block edit and restored
				// afterwards.
				PushScreenViewDisableScroll(false);
				retv = _undoRedo.BlockIndentUnIndentTab(doIndentElseUnIndent, true);
				PopScreenViewMaybeEnable();
				// If the block routine fails, the tab falls through and is recorded as an ordinary
				// character.
				if (retv == PASSFAIL.PASS)
				{
					e.Handled = true;
					return;
				}
			}

			// These characters skip KeyStroke here. Enter and Backspace were already recorded in
			// HandleKeyDown, Enter, '#' and '}' have their own handlers below, and ^E and ^R are
			// dropped.
			bool isCtl_A_control_char = (e.KeyChar == '\f' || e.KeyChar == '\b' || e.KeyChar == '\r' || e.KeyChar == '#' || e.KeyChar == '}'
			                             || e.KeyChar == ('E' & 0x1F)        // This is to prevent control+key input ^E,^R converted to gibberish
			                             || e.KeyChar == ('R' & 0x1F)
			                            );
			if (isCtl_A_control_char == false)
				_undoRedo.KeyStroke(e.KeyChar);

			bool is_backspace = e.KeyChar == '\b';
			if (isCtl_A_control_char == false || is_backspace)
				// Backspace is a singular exception, where it still should make the autoComplete call, eg, it can't be ignored.
				StartUpdateAutoCompleteSession(e, false);

			if (e.KeyChar == '\r')
			{
				_undoRedo.KeyPressEnter(Type);
			}

			if (e.KeyChar == '#')
			{
				_undoRedo.KeyPressHash(Type);
			}

			if (e.KeyChar == '}')
			{
				_undoRedo.KeyPressCloseBrace(Type);
			}
		}

		/// <summary>
		/// Runs after every text change. It applies a pending newline fixup and marks the file
		/// dirty. It then reapplies syntax highlighting and shifts, drops and recolors LineInfo
		/// markers using the line ranges _undoRedo recorded for the edit.
		/// </summary>
		private void HandleTextChanged(object sender, EventArgs e)
		{
			// When _undoRedo asks for it, the one character at the caret is deleted.
			DoEndOfSelectonNewlineFixup fixup = _undoRedo.GetAndResetNewlineFixup();
			if (fixup == DoEndOfSelectonNewlineFixup.Yes)
			{
				int i = _richTextBox.SelectionStart;
				_richTextBox.Select(i, 1);
				_richTextBox.SelectedText = "";
			}
			// Dirty marking happens before the early returns, so it still applies while scrolling
			// is disabled.
			if (_disableChangeIsDirtyCnt == 0)
				ChangeDirty(DirtyState.Strong);
			if (IsScrollDisabled())
				return;
			++MainForm._dbgTextChangedCount;
			MainForm.ExplainCounts();

			if (_changingIndent)
			{
				return;
			}

			// A positive counter suppresses highlighting and marker updates; a negative one is
			// reported and reset to zero.
			if (_disableChangeIsDirtyCnt != 0)
			{
				if (_disableChangeIsDirtyCnt < 0)
				{
					Gasket.Bug("_disableChangeIsDirtyCnt<0, HandleTextChanged()");
					_disableChangeIsDirtyCnt = 0;
				}
				return;
			}
			
			if (_disableChangeIsDirtyCnt == 0)
				_undoRedo.CheckAndApplySyntaxHighlight();
			int startLn;
			int endLn;
			int viewTopLn;

			_undoRedo.GetAndResetDeletedLines(out startLn, out endLn, out viewTopLn);
			if (startLn >= 0)
			{
				// Markers to delete are collected first and removed after the loop.
				List<LineInfo> deleteStack = new List<LineInfo>();
				int lineShift = endLn - startLn;
				List<LineInfo> lineInfoArray = GetLineInfoArray();
				if (_mixedAssembly.IsEnabled)
				{
					Gasket.Bug("Editing file when in mixed asm view, [2]?");
				}
				foreach (LineInfo li in lineInfoArray)
				{
					if (li.FileLine >= endLn)
					{
						li.MoveLine(0 - lineShift);
					}
					else if (li.FileLine >= startLn)
					{
						deleteStack.Add(li);
					}
				}
				foreach (LineInfo li in deleteStack)
				{
					li.RemoveSidebar();
					LineInfoMgr.Remove(li);
				}
				RefreshAll();
			}
			ScrollToTopViewableLine(viewTopLn);
			
			_undoRedo.GetAndResetAddedLines(out startLn, out endLn, out viewTopLn);
			if (startLn >= 0)
			{
				int lineShift = endLn - startLn;
				foreach (LineInfo li in GetLineInfoArray())
				{
					if (_mixedAssembly.IsEnabled)
					{
						Gasket.Bug("Editing file when in mixed asm view, [1]?");
					}
					if (li.FileLine >= startLn)
						li.MoveLine(lineShift);
				}
				RefreshAll();
			}
			ScrollToTopViewableLine(viewTopLn);
			
			// startLn now comes from the added range. Each line from startLn through endLn gets
			// the text box's background color, and the caller's selection is restored afterwards.
			if (startLn >= 0)
			{
				// This resets color in whole document, presumably for some reason by shifting...
				int currSelStart = _richTextBox.SelectionStart;
				int currSelLength = _richTextBox.SelectionLength;
				int startLnCharIdx = _richTextBox.GetFirstCharIndexFromLine(startLn);
				for (int i = startLn; i <= endLn; ++i)
				{
					int nextLnCharIdx = _richTextBox.GetFirstCharIndexFromLine(i + 1);
					int localLength = nextLnCharIdx - startLnCharIdx;
					_richTextBox.Select(startLnCharIdx, localLength);
					_richTextBox.SelectionBackColor = _richTextBox.BackColor;
					startLnCharIdx = nextLnCharIdx;
					++_keyDownCount;
				}
				_richTextBox.Select(currSelStart, currSelLength);
			}
			
			// Recolors the caret line when _undoRedo flags it, then restores the selection that
			// was there before.
			if (_undoRedo.IsRedrawCurrentLineAndReset())
			{
				int charPos = _richTextBox.SelectionStart;
				int charLength = _richTextBox.SelectionLength;
				int lineNum = _richTextBox.GetLineFromCharIndex(charPos);
				ColorOneViewLine(lineNum);
				_richTextBox.Select(charPos, charLength);
			}
			return;
		}

		/// <summary>
		/// Closes code completion only when focus has gone somewhere other than the editor or the
		/// code tip controls, and no screen-view push is pending.
		/// </summary>
		private void LostFocus(object sender, EventArgs e)
		{
			// If these are focused, than do nothing (prevent codecompletion from regaining focus)
			if (MainForm._codeTipListBox.Focused || MainForm._codeTipDescriptionTextBox.Focused || _richTextBox.Focused)
				return;
			
			// Or if the code complete window is not focused, then pushscreen view
			// happening (code tip screwy behavior somewhere)
			if (_pushScreenViewPushCnt != 0)
				return;

			CloseCodeCompletionWindow();
		}

		/// <summary>
		/// Each scroll calls RefreshAll unless scrolling is disabled.
		/// </summary>
		private void HandleVerticalScroll(object sender, EventArgs e)
		{
			if (IsScrollDisabled())
				return;
			++MainForm._dbgScrollCount;
			MainForm.ExplainCounts();
			RefreshAll();
			return;
		}

		// SelectionChanged called in response to TextChanged, because when there is no
		// funky input (like cut/paste), but only single characters typed, will get notifications
		// that way, and need to sync and hide some text.
		private void SelectionChanged(object sender, EventArgs e)
		{
			if (IsScrollDisabled())
				return;
			++MainForm._dbgSelectionChangedCount;
			MainForm.ExplainCounts();

			int charIndex = _richTextBox.SelectionStart;
			int viewLineNum = _richTextBox.GetLineFromCharIndex(charIndex);  // view line also happens to equal source code line.
			int firstCharIndexOfLine = _richTextBox.GetFirstCharIndexFromLine(viewLineNum);
			// column is one-based, so a caret on the first character of a line gives 1.
			int column = 1 + charIndex - firstCharIndexOfLine;

			int fileLineNum = (MixedAssemblyView) ? _mixedAssembly.GetFileLineFromViewLine(viewLineNum) : viewLineNum;
			TabPageMgr.EditorContextUpdate(_fileName.Read(), fileLineNum, column - 1);

			TabPageInfo._form.toolStripLabelFileAndLine.Text = String.Format("Line {0}.{1}", fileLineNum + 1, column);
			if (MixedAssemblyView)
				TabPageInfo._form.toolStripLabelFileAndLine.Text += "  (" + (viewLineNum + 1) + ")";

			// Restores overwrite mode's one-character selection after any caret move.
			if (_insertMode == false && _richTextBox.SelectionLength == 0)
			{
				_richTextBox.SelectionLength = 1;
			}
		}

		/// <summary>
		/// Builds a Vector-type editor for the tab and passes false to SetSyntaxHighlightDirtyAll
		/// before returning it.
		/// </summary>
		public static EditableFile CreateVectorFile(TabPage tabPage, FileName fileName, TabControl defaultTabControl)
		{
			EditableFile lastFile = new EditableFile(tabPage, fileName, EditableFileType.Vector, TabPageMgr.TabType.Vector, defaultTabControl);
			lastFile.SetSyntaxHighlightDirtyAll(false);
			return lastFile;
		}

		// ScintSourceCode.cs related functions - begin
		static private string cmdRegex = @"((?<targetName>[a-zA-Z_][a-zA-Z0-9_]*)\s*\.\s*)?(?<scriptCommand>[a-zA-Z_][a-zA-Z0-9_]*)\s*";
		static private string funcOpenRegex = @"(?<funcOpen>\()\s*";
		/// <summary>
		/// The first parameter cannot start with whitespace, a comma or ')', and runs up to the
		/// next comma.
		/// </summary>
		static private string param0Regex = @"\s*(?<scriptParam0>[^\s,)][^,]*)";
		/// <summary>
		/// Each further parameter follows a comma and may be empty while it is still being typed.
		/// </summary>
		static private string paramNRegex = @"(\s*(?<scriptParamDelimiterN>,\s*)(?<scriptParamN>[^\s,)][^,]*)?)*";
		static private string funcCloseRegex = @"\s*(?<funcClose>\)\s*)";
		/// <summary>
		/// The alternatives run from the most complete call to the least complete: closed call,
		/// open parameter list, one parameter, empty parentheses, open parenthesis only, and bare
		/// command name. The first alternative that matches is used, so a partly typed "foo.bar(1,"
		/// still matches, with its target, command and parameter in named groups.
		/// </summary>
		static private Regex _scriptRegex =
			new Regex("(" + cmdRegex + funcOpenRegex + param0Regex + paramNRegex + funcCloseRegex + ")" + "|" +
			          "(" + cmdRegex + funcOpenRegex + param0Regex + paramNRegex + ")" + "|" +
			          "(" + cmdRegex + funcOpenRegex + param0Regex + ")" + "|" +
			          "(" + cmdRegex + funcOpenRegex + funcCloseRegex + ")" + "|" +
			          "(" + cmdRegex + funcOpenRegex + ")" + "|" +
			          "(" + cmdRegex + ")"
			          , RegexOptions.CultureInvariant);
		// ScintSourceCode.cs related functions - end

		static private int s_bkpnt = -1;

		private string[] GetKeywordList_vector(UniversalFileType type)
		{
			// Entries such as "ch[0-9]*.(in|out)" are regular expression patterns rather than
			// literal words.
			return new string[] {"frequency", "node", "group", "state", "wave", "end", "ch[0-9]*.(in|out)"};
		}
		
		private string[] GetNodeList_vector(UniversalFileType type)
		{
			return new string[] {"ch[0-9]*.(in|out)", "ThreadsGroup[A-Z]"};
		}
		
		private string[] GetSymbolList_vector(UniversalFileType type)
		{
			// Vector files have no symbol list, and callers receive null.
			return null;
		}

		/// <summary>
		/// Holds the comment-line and template strings for one state machine type, all set through
		/// the constructor.
		/// </summary>
		private class StateTemplate
		{
			public StateMachine.StateMachineType smt;
			public string delimiterCommentLine;
			public string beginCommentLine;
			public string endCommentLine;
			public string startTemplate;
			public string endTemplate;
			public string beginDisable;
			public string endDisable;
			public StateTemplate(StateMachine.StateMachineType s, string dcl, string bcl, string ecl, string st, string et, string bd, string ed)
			{
				smt = s;
				delimiterCommentLine = dcl;
				beginCommentLine = bcl;
				endCommentLine = ecl;
				startTemplate = st;
				endTemplate = et;
				beginDisable = bd;
				endDisable = ed;
			}
		}

		private delegate void Function_bool(bool success);
		
		/// <summary>
		/// These fields are static, so the highlight thread, its event, its work list and its lock
		/// are shared by every EditableFile instance.
		/// </summary>
		private static Thread _syntaxHighlightCommonThread = null;
		private static AutoResetEvent _syntaxHighlightCommonEvent = new AutoResetEvent(false);
		private static ThreadSafeList<EditableFile> _syntaxHighlightWorkList = new ThreadSafeList<EditableFile>();
		private static volatile bool _syntaxHighlightCommonShutdown = false;
		private static object _syntaxHighlightCriticalSection = new object();
		private static int _syntaxMergeCount = 0;

		public static int _dbgCnt = 0;

		public enum EditableFileType { Text, Source, Script, Vector };
		
		/// <summary>
		/// Setting-backed list stored under the key "goto_line_num" whose values are given to the
		/// goto-line dialog; because it is static, all editors share it.
		/// </summary>
		public static SettingIntList _gotoLineNumCount = new SettingIntList("goto_line_num", 10);
	} // public class EditableFile
} // namespace DevTool

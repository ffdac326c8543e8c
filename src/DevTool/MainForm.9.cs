/*
 * Handles the main window's user events: the code-completion tip list, keyboard and menu commands,
 * and the tab popup menus. The tip list handlers read fields that are set elsewhere: the current
 * instruction, the field index, the file type and name, and the match flag. They send each lookup
 * to the script syntax table or to one of the two assembler tables, depending on the file type.
 * The popup handlers depend on _popupMenuOpenFileName, _helpTopic and the _symbol fields being
 * filled before the menu opens. Most commands first check that a project is loaded, then hand the
 * work to TabPageMgr, RunMgr, ProjectFile or LineInfoMgr.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DevTool
{
	public partial class MainForm : Form
	{
        #region User event handlers
        /// <summary>
        /// Recentres the list around the new selection, then builds the description for the
        /// selected item and writes it into the description box.
        /// </summary>
        void CodeTipListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Setting SelectedIndex below raises this event again. The flag makes those nested
			// calls return at once, so only the outer call builds the tip.
			if (_codeTipIgnoreSelectIndex) {
				return;
			}
			// The offset is half the number of visible rows, minus one. Example: a list 160 pixels
			// high with 16-pixel items shows 10 rows, so the offset is 160/16/2-1 = 4.
			int _OFFSET = _codeTipListBox.Height / _codeTipListBox.GetItemHeight(0) / 2 - 1;
			_codeTipIgnoreSelectIndex = true;
			// Each jump is clamped to the range 0 to Count-1. Example: with offset 4 and a
			// selection of 20, the list selects 16, then 24, then 20 again.
			int _TOP_INDEX = _codeTipListBox.SelectedIndex;
			// This one-two-three sequence move enures scroll bar is centered on the selected item
			_codeTipListBox.SelectedIndex = Math.Max(0, _TOP_INDEX - _OFFSET);
			_codeTipListBox.SelectedIndex = Math.Min(_codeTipListBox.Items.Count - 1, _TOP_INDEX + _OFFSET);
			_codeTipListBox.SelectedIndex = _TOP_INDEX;
			_codeTipIgnoreSelectIndex = false;
            string _LHS_TEXT = _codeTipInstr;
			// A negative field index means the instruction itself is being chosen, so the selected
			// item becomes the left-hand text. Otherwise the stored instruction is the left side
			// and the selected item is the value for that field.
			if (_codeTipInstrField < 0) {
				_LHS_TEXT = (string)_codeTipListBox.SelectedItem;
			}
            // The script target is derived from the file name. It is used only on the script
            // branch.
            string _LOOKUP_TARGET = ScriptSyntax.GetScriptTargetFromFileName(_codeTipFileName);
            string _TIP;
            // Assembler files use their own tables. Every other file type falls through to the
            // script syntax.
            if (LookupFileInfo.IsMc33816AsmFile(_codeTipFileType)) {
                _TIP = _mc33816Asm.GetAutoCompleteDescription(_LHS_TEXT, (string)_codeTipListBox.SelectedItem, _codeTipInstrField);
            } else if (LookupFileInfo.IsGtmAsmFile(_codeTipFileType)) {
                _TIP = _gtmAsm.GetAutoCompleteDescription(_LHS_TEXT, (string)_codeTipListBox.SelectedItem, _codeTipInstrField);
            } else {
                _TIP = _scriptSyntax.GetAutoCompleteDescription(_LOOKUP_TARGET, _LHS_TEXT, (string)_codeTipListBox.SelectedItem, _codeTipInstrField);
                ScriptCommandParameter _CMD_PARAM;
                // For scripts, the parameter at the current field can add enum and bit-layout
                // lines under the description.
                var _PCP = _scriptSyntax.GetCmdParam(_LOOKUP_TARGET, _LHS_TEXT, _codeTipInstrField, out _CMD_PARAM);
                if (_PCP == PASSFAIL.PASS && _CMD_PARAM != null) {
                    string _ENUM_SYMBOL_TEXT = (string)_codeTipListBox.SelectedItem;
                    ScriptEnumeration _ENUM_DEF = _CMD_PARAM.GetEnumForTarget(_LOOKUP_TARGET);
                    if (_ENUM_DEF != null && _ENUM_SYMBOL_TEXT != null && _ENUM_SYMBOL_TEXT != "") {
                        var _ENUM_LIT = _ENUM_DEF.FindLiteral(_ENUM_SYMBOL_TEXT);
                        if (_ENUM_LIT != null) {
                            // Shows the literal's raw value, then that value shifted left by the
                            // parameter's bit offset, in hex. Example: value 3 with offset 4 gives
                            // 3 << 4 = 0x30.
                            string _ENUM_INFO = string.Format("[enum val = {0}, after offset applied = 0x{1:X}]", _ENUM_LIT._value, _ENUM_LIT._value << _CMD_PARAM._offset);
                            _TIP = _TIP + Environment.NewLine + _ENUM_INFO;
                        }
                    }
                    // The bit-field line appears only when the size or the offset is nonzero.
                    if (_CMD_PARAM._offset > 0 || _CMD_PARAM._size > 0) {
                        _TIP = _TIP + Environment.NewLine + "[bits : size=" + _CMD_PARAM._size.ToString() + ", offset=" + _CMD_PARAM._offset.ToString() + "]";
                    }
                }
            }
            _codeTipDescriptionTextBox.Text = _TIP;
			// Changing the selection moves focus into the list. Focus is handed back to
			// _lastControl when it is set.
			if (_lastControl != null) {
				_lastControl.Focus();
			}
		}

        void CodeTipListBox_Click(object sender, EventArgs e)
        {
            // An item containing '<' is treated as a field to fill in rather than a literal match.
            // The two flags are always set opposite to each other, and DrawItem uses
            // _codeTipIsMatch to choose how the selection is painted.
            if (_codeTipListBox.SelectedItem.ToString().Contains("<")) {
                _codeTipIsMatch = false;
                _codeTipIsEditField = true;
            } else {
                _codeTipIsMatch = true;
                _codeTipIsEditField = false;
            }
        }

        void CodeTipListBox_DoubleClick(object sender, EventArgs e)
        {
            // Sets the same flags as a single click, then applies the completion through
            // _codeTipTab.
            if (_codeTipListBox.SelectedItem.ToString().Contains("<")) {
                _codeTipIsMatch = false;
                _codeTipIsEditField = true;
            } else {
                _codeTipIsMatch = true;
                _codeTipIsEditField = false;
            }
            _codeTipTab.ApplyAutoComplete(false);
        }
		// https://stackoverflow.com/questions/8495956/c-sharp-listbox-bold-non-selected-item
		void CodeTipListBox_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
            // Index is -1 when there is no item to draw.
            if (e.Index < 0) {
                return;
            }
			bool _IS_LISTBOX_ITEM_SELECTED = false;
            bool _IS_NON_MATCH_SELECTED = false;
			// When the selection is not a match, the Selected bit is cleared with XOR and the back
			// color is set to the fore color. DrawBackground then paints no highlight and the text
			// stays black. When it is a match, the normal highlight stays and the text is drawn in
			// white.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected) {
                if (!_codeTipIsMatch) {
                    e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index, e.State ^ DrawItemState.Selected, e.ForeColor, e.ForeColor);
                } else {
                    _IS_NON_MATCH_SELECTED = true;
                }
                _IS_LISTBOX_ITEM_SELECTED = true;
			}
			e.DrawBackground();
            Brush _BRUSH = _IS_NON_MATCH_SELECTED ? Brushes.White : Brushes.Black;
            e.Graphics.DrawString(_codeTipListBox.Items[e.Index].ToString(), e.Font, _BRUSH, e.Bounds, StringFormat.GenericDefault);
			// A dotted black frame marks the selected row in both cases. Its height is one less
			// than the row's, because DrawRectangle covers one pixel beyond the given height; this
			// keeps the bottom edge inside the row.
			Pen _PEN = new Pen(Brushes.Black);
			_PEN.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			if (_IS_LISTBOX_ITEM_SELECTED) {
                Rectangle _RECT = new Rectangle(e.Bounds.Location, new Size(e.Bounds.Width, e.Bounds.Height - 1));
                e.Graphics.DrawRectangle(_PEN, _RECT);
			}
		}
		// https://stackoverflow.com/questions/5606831/show-tooltip-on-mouse-hover-of-items-in-a-listbox
        void CodeTipListBox_MouseMove(object sender, MouseEventArgs e)
        {
            ListBox _LIST_BOX_CONTROL = (ListBox)sender;
            Point _MOUSE_ABS = new Point(e.X, e.Y);
            // IndexFromPoint returns -1 when the pointer is not over an item, which sends control
            // to the else branch.
            int _MOUSE_INDEX = _LIST_BOX_CONTROL.IndexFromPoint(_MOUSE_ABS);
            if (_MOUSE_INDEX >= 0 && _MOUSE_INDEX < _LIST_BOX_CONTROL.Items.Count) {
                // Save info for tooltip, proceesing is not fast, cache info until cursor changes listbox items        
                if (_codeTipLastHintIndex != _MOUSE_INDEX || _codeTipLastHintField != _codeTipInstrField) {
                    string _RHS_TEXT = _LIST_BOX_CONTROL.Items[_MOUSE_INDEX].ToString();
                    // With no stored instruction, the hovered item is itself the instruction and
                    // the field text is empty. Otherwise the stored instruction is the left side
                    // and the hovered item is the field value.
                    string _LHS_TEXT = _codeTipInstr == "" ? _RHS_TEXT : _codeTipInstr;
                    string _RHS_FIELD_TEXT = _codeTipInstr == "" ? "" : _RHS_TEXT;
                    string _TIP = "";
                    // Only primary script files get script tooltips here, while the description
                    // handler above sends every non-assembler type to the script syntax. Other
                    // types get an empty tip.
                    if (LookupFileInfo.IsPrimaryScriptFile(_codeTipFileType)) {
                        _TIP = _scriptSyntax.GetToolTip(ScriptSyntax.GetScriptTargetFromFileName(_codeTipFileName), _LHS_TEXT, _RHS_FIELD_TEXT, _codeTipInstrField, new List<string>());
                    } else if (LookupFileInfo.IsMc33816AsmFile(_codeTipFileType)) {
                        _TIP = _mc33816Asm.GetToolTip(_LHS_TEXT, _RHS_FIELD_TEXT, _codeTipInstrField);
                    } else if (LookupFileInfo.IsGtmAsmFile(_codeTipFileType)) {
                        _TIP = _gtmAsm.GetToolTip(_LHS_TEXT, _RHS_FIELD_TEXT, _codeTipInstrField);
                    }
                    Form.toolTip1.SetToolTip(_LIST_BOX_CONTROL, _TIP);
                    _codeTipLastHintIndex = _MOUSE_INDEX;
                    _codeTipLastHintField = _codeTipInstrField;
                    return;
                }
            } else {
                // Leaving the items clears the tooltip and resets the cached pair to -1, so
                // entering any row again rebuilds its tip.
                Form.toolTip1.SetToolTip(_LIST_BOX_CONTROL, "");
                _codeTipLastHintIndex = -1;
                _codeTipLastHintField = -1;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Ctrl+R restarts the run: a running simulation is paused first, then reset. Returning
            // true keeps the key from reaching the focused control. All other keys take the normal
            // path.
            if (keyData == (Keys.R | Keys.Control)) {
                if (RunMgr.IsSimulationRunning) {
                    RunMgr.HandleRunCommand(toolStripBtnPause);
                }
                RunMgr.HandleRunCommand(toolStripBtnReset);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

		void SaveAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Saves every dirty file without asking the user.
			TabPageMgr.SaveAllDirtyFiles(QueryUser.No, DirtyState.Weak);
		}

		void AppMenuFileOpenExistingLegacyProject_Click(object sender, System.EventArgs e)
		{
			// Opens the dialog for a legacy project, with the warning and the reference-folder
			// prompt both turned off.
			OpenDialog("", UniversalFileType.ProjectLegacy, EnableWarning.No, IsPromptIfRefFolder.No);
		}

		void AppMenuFileProjectSave_Click(object sender, EventArgs e)
		{
			// The save is dropped unless the simulation environment check passes. The text passed
			// in names the action for that check.
			if (LookupProductsInfo.CheckSimEnvironment("save the project") != PASSFAIL.PASS) {
				return;
			}
			_projectFile.Save();
		}

		void AppMenuFileProjectSaveAs_Click(object sender, System.EventArgs e)
		{
			if (LookupProductsInfo.CheckSimEnvironment("save the project") != PASSFAIL.PASS) {
				return;
			}
			// The project file type comes from the current product. The dialog starts from the
			// current project name when that file or its files directory exists; otherwise it
			// starts from an empty FileName. The dialog is opened in rename mode.
			var _FILE_TYPE = LookupProductsInfo.ProjectFileType(LookupProductsInfo.GetProduct());
			var _FILE_NAME = new FileName(); // Set to "" default full path
			var _PROJ_FILE_NAME = ProjectFile.GetProjectFileName();
			if (_PROJ_FILE_NAME.IsExist || _PROJ_FILE_NAME.IsFilesDirExist) {
				_FILE_NAME.Open(_PROJ_FILE_NAME.Read()); // Keep same name as opened (or legacy project)
			}
			CreateNewDialog("", _FILE_TYPE, IsForRename.Yes, _FILE_NAME, IsPromptIfRefFolder.Yes);
		}

		void OpenRecentProject(object sender, EventArgs e)
		{
			// Recent-project menu items hold the full path in ToolTipText. A missing file only
			// reports an error, and the current project stays loaded.
			var _FILE_NAME = new FileName(((ToolStripMenuItem)sender).ToolTipText);
			if (!_FILE_NAME.IsExist) {
				Gasket.Error("Unable to open the following project file" + Environment.NewLine + "because it does not exist" + Environment.NewLine + Environment.NewLine + "    " + _FILE_NAME.Read());
			} else {
				ChangeProject(_FILE_NAME, false, CancelAllowed.Yes);
			}
		}

		void HandleViewSourceFileClick(object sender, System.EventArgs e)
		{
			var _FILE_NAME = new FileName(((ToolStripMenuItem)sender).ToolTipText);
			if (!_FILE_NAME.IsExist) {
				Gasket.Error("Unable to open the following project file" + Environment.NewLine + "because it does not exist:" + Environment.NewLine + Environment.NewLine + "    " + _FILE_NAME.Read());
			} else {
				// The file opens in a tab whose type ProjectFile derives from the file name.
				UniversalFileType _FILE_TYPE = ProjectFile.GetFileType(_FILE_NAME);
				TabPageMgr.PopFile(_FILE_NAME, _FILE_TYPE);
			}
		}

		void OpenRecentEditableFile(object sender, EventArgs e)
        {
			// Recent editable files keep their path in Tag, not in ToolTipText.
			FileName _FILE_NAME = new FileName(((ToolStripMenuItem)sender).Tag.ToString());
			if (!_FILE_NAME.IsExist) {
				Gasket.Error("Unable to open the following file because it does not exist:" + Environment.NewLine + Environment.NewLine + "    " + _FILE_NAME.Read());
			} else {
				UniversalFileType _FILE_TYPE = ProjectFile.GetFileType(_FILE_NAME);
				// Invalid, header and batch types are all opened as plain text.
				switch (_FILE_TYPE) {
				case UniversalFileType.Invalid:
				case UniversalFileType.SourceH:
				case UniversalFileType.ConsoleBat:
					_FILE_TYPE = UniversalFileType.Text;
					break;
				}
				TabPageMgr.PopFile(_FILE_NAME, _FILE_TYPE);
			}
		}
        
		void HandleAppMenuBuildClick(object sender, EventArgs e)
        {
			if (ProjectFile.CheckAndWarnIfNoProjectLoaded() != PASSFAIL.PASS) {
				return;
			}
			ProjectFile.HandleBuildMenuClick(sender);
		}

		void FindInFiles(object sender, EventArgs e)
		{
			// The dialog is told to update its search text only when the active tab is an editable
			// file. Otherwise a null file is passed.
			var _CUR_FILE = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage()) as EditableFile;
			var _UPDATE = (_CUR_FILE == null)
					? TextSearchDlg.UpdateSearchText.No
					: TextSearchDlg.UpdateSearchText.Yes;
            TextSearchDlg.Run(TextSearchDlg.Operation.FindInFiles, _CUR_FILE, _UPDATE);
		}

		void BlockIndentToolStripMenuItem_Click(object sender, EventArgs e)
        {
			// One handler serves both menu items: the indent item indents, and any other sender
			// unindents.
			bool _IS_INDENT = (sender == appMenuEditBlockIndent);
			TabPageInfo _TAB = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
			if (_TAB != null)
				_TAB.BlockIndentUnIndent(_IS_INDENT);
		}

		void AppMenuCopySnapshotToClipboard(object sender, EventArgs e)
		{
			// With no active tab, a bug is reported and nothing is copied.
			var _TAB = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
			if (_TAB == null) {
				Gasket.Bug("No tab page active?");
				return;
			}
			_TAB.OutputImage(null);
		}

		/// <summary>
		/// Memory and trace windows keep their own bookmarks, so the active tab is checked for each
		/// of them in turn. Only when neither is active are all line bookmarks deleted through
		/// LineInfoMgr. The memory window is tested on the TabPage, the trace window on its
		/// TabPageInfo.
		/// </summary>
		void HandleDeleteAllBookmarks(object sender, EventArgs e)
		{
			// See https://stackoverflow.com/questions/3923094/is-there-a-better-way-to-type-check-when-in-c-sharp
			var _MEM_WIN = TabPageMgr.GetActiveTabPage() as MemoryWindow;
			if (_MEM_WIN != null) {
				_MEM_WIN.DeleteAllBookmarks();
				return;
			}
			var _TRACE_WIN = TabPageMgr.GetActiveTabPageInfo() as TraceWindow;
			if (_TRACE_WIN != null) {
				_TRACE_WIN.DeleteAllBookmarks(IsDo.Yes);
				return;
			}
			LineInfoMgr.GetAndDeleteAll(LineInfo.Type.Bookmark, -1);
		}

		/// <summary>
		/// Goes to the next bookmark in the same order as the delete handler: memory window first,
		/// then trace window, then source bookmarks.
		/// </summary>
		void HandleGotoNextBookmark(object sender, EventArgs ea)
		{
			// See https://stackoverflow.com/questions/3923094/is-there-a-better-way-to-type-check-when-in-c-sharp
			var _MEM_WIN = TabPageMgr.GetActiveTabPage() as MemoryWindow;
			if (_MEM_WIN != null) {
				_MEM_WIN.GotoNextBookmark();
				return;
			}
			var _TRACE_WIN = TabPageMgr.GetActiveTabPageInfo() as TraceWindow;
			if (_TRACE_WIN != null) {
				_TRACE_WIN.GotoNextBookmark(IsDo.Yes);
				return;
			}
			LineInfo _FIRST_BP = LineInfoMgr.GetNextBookmark();
			if (_FIRST_BP == null) {
				Gasket.Info("There are no bookmarks");
				return;
			}
			FileName _FILE = _FIRST_BP.FileName;
			UniversalFileType _FILE_TYPE = ProjectFile.GetFileType(_FILE);
			// The bookmark's file is opened or brought forward. Nothing more happens if no page
			// comes back.
			TabPage _PAGE = TabPageMgr.PopFile(_FILE, _FILE_TYPE);
			if (_PAGE != null) {
				TabPageInfo _TAB = TabPageMgr.FindTabPageInfo(_PAGE);
				try {
					EditableFile _TEXT_TAB = _TAB as EditableFile;
					if (_TEXT_TAB != null) {
						// Position bookmark ~middle of screen, HandleGotoLine has odd behavior
						int _VIEWLINE = _FIRST_BP.GetViewLineNum(_TEXT_TAB.MixedAssembly);
						_TEXT_TAB.MakeTopLine(_VIEWLINE - 5);
					}
				} catch (Exception fatal) {
					Gasket.Bug(fatal, 0x9637F55C);
				}
			}
		}

		void HandleAppMenuRunClick(object sender, EventArgs e)
        {
			if (ProjectFile.CheckAndWarnIfNoProjectLoaded() != PASSFAIL.PASS) {
				return;
			}
			// The stopwatch restarts on every run command that passes the project check.
			_stopWatch1.ResetAndStart();
			RunMgr.HandleRunCommand(sender);
		}

        void HandleAppMenuRunTestBedClick(object sender, EventArgs e)
        {
			// Runs the hardware tester from the application's directory. Its argument is the file
			// named after the active target's primary script with the TestBedGtm extension, and
			// its working directory is the script's folder. WaitProcess is given a 10-second
			// limit; any result other than PASS, or any exception, makes the final line FAIL.
			PASSFAIL _RESULT = PASSFAIL.PASS;
			OutputWindow.Clear();
			try {
				FileName _PROGRAM = FileName.ExeName;
				// The tester path is the application's own executable path with the file name
				// replaced.
				_PROGRAM.MakeNewFilename(_PROGRAM, "GtmHwTester.exe");
				var _INFO = new FileInfo(_PROGRAM.Read());
				ProcessStartInfo _START_INFO = new ProcessStartInfo(_PROGRAM.Read());
				var _PRIMARY_FILE = ProjectFile.GetPrimaryScriptFileName(ProjectFile.GetActiveTargetName(), false);
				var _TEST_BED = new FileName(_PRIMARY_FILE.Read());
				_TEST_BED.MakeNewExtension(_TEST_BED, "TestBedGtm");
				_START_INFO.Arguments = _TEST_BED.Name;
				OutputWindow.OutputLines("Running TestBed file '" + _TEST_BED.Name + "' ...");
				var _WORKING_DIR = new FileName(_PRIMARY_FILE.Read());
				// Stripping to the directory and removing the trailing slash turns the script's
				// path into its folder path.
				_WORKING_DIR.StripToDir();
				_WORKING_DIR.RemoveTrailingSlash();
				_START_INFO.WorkingDirectory = _WORKING_DIR.Read();
				string _PROCESS_STR = "TestBed"; 
				int _TIMEOUT_LIMIT_SECONDS = 10;
				WaitProcess _PROCESS = new WaitProcess();
				if (_PROCESS.Run(_START_INFO, _TIMEOUT_LIMIT_SECONDS, _PROCESS_STR, BuildTool.None) != PASSFAIL.PASS) {
					_RESULT = PASSFAIL.FAIL;
				}
			} catch (Exception _FATAL) {
				Gasket.Bug(_FATAL, 0x27A68C5A);
				_RESULT = PASSFAIL.FAIL;
			}
			string _TESTBED_OUT_STR = (_RESULT == PASSFAIL.PASS) ? "PASS" : "FAIL";
			OutputWindow.OutputLines("TestBed Result:  " + _TESTBED_OUT_STR);
		}

        void HandleAppMenuCursorToPcClick(object sender, EventArgs e)
        {
			if (ProjectFile.CheckAndWarnIfNoProjectLoaded() != PASSFAIL.PASS) {
				return;
			}
			HandleAppMenuCursorToPcClick2();
		}

		void HandleAppMenuBkpntCmd(object sender, EventArgs e)
        {
			// Breakpoint commands need a loaded project and, through CheckNotRuningAndWarn, a
			// stopped simulation.
			if (ProjectFile.CheckAndWarnIfNoProjectLoaded() != PASSFAIL.PASS) {
				return;
			}
			if (CheckNotRuningAndWarn() != PASSFAIL.PASS) {
				return;
			}
			LineInfoMgr.HandleBkpntCommand(sender);
		}

		public void HandleAppMenuViewClick(object sender, EventArgs e)
		{
			HandleAppMenuViewClick2(sender);
		}

		void HandleOpenWorkshopOptionsClick(object sender, EventArgs e)
        {
			WorkshopMgr.OpenOptionsDialog();
		}

		void HandleOpenSourceCodeSearchDlgClick(object sender, EventArgs e)
        {
			// A new search dialog is created on every click.
			var _DLG = new SourceCodeSearchDlg();
			_DLG.ShowTopDialog(UnMinimizeMainForm.No);
		}

        void HandleOpenWaveformOptionsClick(object sender, EventArgs e)
        {
			OpenWaveformOptionsDialog();
		}

		void AppMenuOptionsToggleMixedAsm_Click(object sender, EventArgs e)
		{
			// Acts on the active source tab, or on the only top source tab. A tab that is not an
			// editable file is ignored.
			var _TAB = TabPageMgr.GetActiveOrOnlyTopInTabControlTabPageInfo(TabPageMgr.TabType.Source);
			EditableFile _CUR_FILE = _TAB as EditableFile;
			if (_CUR_FILE != null) {
				_CUR_FILE.ToggleMixedAsm();
			}
		}

        // Will return near Form, but not off screen
        public static Point GetValidLocation()
        {
            // Starts from (0,0). If the form does not exist yet the point becomes (20,20). When
            // the form is minimized, RestoreBounds is used because a minimized window's Location
            // lies far off screen. An exception while reading the form leaves (0,0). Each
            // coordinate is then bounded by the edges of the screen that contains the point.
            Point _LOC = new Point(0, 0);
            try {
				if (_form == null) {
					_LOC = new Point(20, 20);
				} else if (_form.WindowState == FormWindowState.Minimized) {
                    _LOC = _form.RestoreBounds.Location;
                } else {
                    _LOC = _form.Location;
                }
            } catch (Exception fatal) {
                Gasket.Bug(fatal, 0x8DC0D3BE);
            }
            Screen SCREEN = Screen.FromPoint(_LOC);
            Rectangle RECT_WORKING = SCREEN.Bounds;
            _LOC.X = AshUtil.MinMaxInt(RECT_WORKING.Left, _LOC.X, RECT_WORKING.Right);
            _LOC.Y = AshUtil.MinMaxInt(RECT_WORKING.Top, _LOC.Y, RECT_WORKING.Bottom);
            return _LOC;
        }

        public void OpenWaveformOptionsDialog()
        {
            // Only OK applies the dialog. The clock target, time units, digit counts and display
            // mode are copied into WaveformWindow's static settings, and DisplayClocks is the
            // inverse of the time-display choice. Then the window is refreshed and the DLL time
            // settings are updated.
            var _DLG = new WaveformWindowOptionsDlg(_waveformWindow);
            var _RESULT = (_DLG.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK);
            if (_RESULT) {
                WaveformWindow.ClkTargetIndex = _DLG.GetClockTargetIndex();
                WaveformWindow.TimeUnitSelect = _DLG.GetTimeUnits();
                WaveformWindow.TimeLeadingDigits = _DLG.GetLeadingDigits();
                WaveformWindow.TimeTrailingDigits = _DLG.GetTrailingDigits();
                WaveformWindow.DisplayClocks = !_DLG.IsTimeDisplay();
				_waveformWindow.Refresh(TabPageInfo.RefreshType.Other);
                WaveformWindow.UpdateDllTimeSettings();
            }
        }

        void HandleOpenTraceOptionsClick(object sender, EventArgs e)
        {
            OpenTraceOptionsDialog(isDoOpen: true);
        }

		PASSFAIL OpenTraceOptionsDialog(bool isDoOpen)
        {
            // Returns PASS only when a trace window is the topmost page of its type and the
            // simulation is stopped. With isDoOpen false, it only checks and opens nothing.
            PASSFAIL _PC_RESULT = PASSFAIL.FAIL;
            var _TRACE_WINS = TabPageMgr.FindFirstTopmostPageOfType(TabPageMgr.TabType.TraceWin);
            var _TRACE_WIN = _TRACE_WINS as TraceWindow;
            if (_TRACE_WIN != null && !RunMgr.IsSimulationRunning) {
                _PC_RESULT = PASSFAIL.PASS;
                if (isDoOpen) {
                    _TRACE_WIN.OpenSettingsDialog();
                }
			}
			return _PC_RESULT;
        }

		void OpenHelp(object sender, EventArgs e)
		{
			OpenHelp2(sender);
		}

		void HandleAppMenuOpening(object sender, EventArgs e)
		{
			HandleAppMenuOpening2(sender);
		}

		void HandleCheckForUpdates(object sender, EventArgs e)
		{
			CheckForUpdatesDlg.Run(ForceOpenDialog.Yes);
		}

		void CloseWindowClick(object sender, EventArgs e)
		{
			// The tab page is found from the popup menu that raised the click.
			var _TAB_PAGE = MenuUtility.GetPopupsTabPage(sender);
			if (_TAB_PAGE == null) {
				Gasket.Bug("Unable to find tab page from sender, CloseWindowClick()???");
			} else {
				TabPageMgr.CloseOneTab(_TAB_PAGE);
			}
		}

		void CloseAToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Passing null as the page to keep means every page in the clicked control closes.
			TabControl _TAB_CLICKED_ON = MenuUtility.GetPopupsTabControl(sender);
			if (_TAB_CLICKED_ON == null) {
				Gasket.Bug("Unable to find the parent tab control, closeAll()");
			} else {
				CloseAllButThis(_TAB_CLICKED_ON, null);
			}
		}

		void CloseAllButThisToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TabControl _TAB_CLICKED_ON = MenuUtility.GetPopupsTabControl(sender);
			TabPage _TAB_KEEP_OPEN = MenuUtility.GetPopupsTabPage(sender);
			if (_TAB_CLICKED_ON == null) {
				Gasket.Bug("Unable to find the parent tab control, closeAll()");
			} else {
				CloseAllButThis(_TAB_CLICKED_ON, _TAB_KEEP_OPEN);
			}
		}

		void CloseAllButThis(TabControl tc, TabPage keepOpenTabPage)
		{
            try {
                // Pages are collected first and closed together, so the TabPages collection is not
                // changed while it is being enumerated. A null keepOpenTabPage matches no page, so
                // all pages are closed.
                List<TabPage> _TABS_TO_CLOSE = new List<TabPage>();
                foreach (TabPage _TAB_PAGE in tc.TabPages) {
                    if (_TAB_PAGE != keepOpenTabPage) {
                        _TABS_TO_CLOSE.Add(_TAB_PAGE);
                    }
                }
                TabPageMgr.CloseTabPages(_TABS_TO_CLOSE);
            } catch (Exception fatal) {
                Gasket.Bug(fatal, 0xDD5D39CC);
            }
		}

		void OpenFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Unknown types open as text. A file typed as a script whose extension marks it as a
			// header is opened as a header.
			if (_popupMenuOpenFileName.IsExist) {
				var _FILE_TYPE = ProjectFile.GetFileType(_popupMenuOpenFileName);
				if (_FILE_TYPE == UniversalFileType.Invalid)
					_FILE_TYPE = UniversalFileType.Text;
				if (LookupFileInfo.IsAnyScriptFile(_FILE_TYPE)
					&& LookupFileInfo.GetFileTypeFromExtension(_popupMenuOpenFileName) == UniversalFileType.SourceH)
					_FILE_TYPE = UniversalFileType.SourceH;
				TabPageMgr.PopFile(_popupMenuOpenFileName, _FILE_TYPE);
			} else {
				System.Windows.Forms.MessageBox.Show("Unable to open the following file:" + Environment.NewLine + _popupMenuOpenFileName.Read(), "Unable to Open File");
			}
		}

		void OpenHelpOnInstructionToolStripMenuItem_Click(object sender, EventArgs e)
        {
			if (AshUtil.IsValidStr(_helpTopic)) {
				var _HTOPIC = "";
				// Only topics from SourceAsm816 files get the underscore prefix; the others pass
				// through unchanged.
				if (_helpTopicFileType == UniversalFileType.SourceAsm816)
					_HTOPIC = "_" + _helpTopic; // chapter 9 is prepended with "_" top fix duplicates
				else
					_HTOPIC = _helpTopic;
				OpenHelp2(sender, _HTOPIC);
			} else {
				Gasket.Bug("Popup help instruction action when none available");
			}
		}

		void CopyInstructionExampleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (AshUtil.IsValidStr(_helpTopic)) {
				string _EXAMPLE_STR;
				// The example always comes from the _mc33816Asm table, whatever the file type, and
				// nothing is copied if the lookup fails. The text is set as Unicode, then read
				// back, and a length mismatch is reported as a bug.
				if (_mc33816Asm.GetExampleText(_helpTopic, out _EXAMPLE_STR) == PASSFAIL.PASS) {
					var _COUNT_OUT = _EXAMPLE_STR.Length;
					var _DATA = new DataObject();
					_DATA.SetText(_EXAMPLE_STR, TextDataFormat.UnicodeText);
					Clipboard.Clear();
					Clipboard.SetDataObject(_DATA);
					ExplainDbg("Copied to clipboard " + _COUNT_OUT.ToString());
					var _COUNT_IN = Clipboard.GetText(TextDataFormat.Text).Length;
					if (_COUNT_OUT != _COUNT_IN) {
						Gasket.Bug("Windows Error, the windows clipboad failed on 'Copy'");
					}
				}
			} else {
				Gasket.Bug("Popup help instruction action when none available");
			}
		}

		void GotoDefinitionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (AshUtil.IsValidStr(_symbolToken)) {
				// Opens the definition file with the stored line reduced by one, and highlights it
				// in the info color.
				TabPageMgr.PopFileHighlightLine(_symbolDefFile, _symbolDefLine - 1, -1, Lookup.ColorInfo);
			} else {
				Gasket.Bug("Popup goto symbol definition action when none available");
			}
		}

		void FindReferencesPopupMenuItem_Click(object sender, EventArgs e)
		{
			// A symbol definition takes precedence over a macro definition. Both need a target
			// node.
			if (_symbolTargetNode != null && _symbolDef != null) {
				ProjectFile.OutputAllSymbolReferences(_symbolTargetNode, _symbolDef);
			} else if (_symbolTargetNode != null && _symbolMacroDef != null) {
				ProjectFile.OutputAllMacroReferences(_symbolTargetNode, _symbolMacroDef);
			} else {
				Gasket.Bug("Popup find symbol references action when none available");
			}
		}

		void AddSymbolWatchMenuItem_Click(object sender, EventArgs e)
		{
            // Does nothing when there is no watch window. The symbol is watched on the active
            // target.
            if (WatchWindowHandle == null) {
                return;
            }
			int _ACTIVE_TARGET = Gasket.GetActiveTarget();
            WatchWindowHandle.AddWatch(_ACTIVE_TARGET, _symbolToken);
		}

		void AddSymbolWaveformMenuItem_Click(object sender, EventArgs e)
        {
			int _ACTIVE_TARGET = Gasket.GetActiveTarget();
			var _SUBSCRIPT_VALUES = new List<int> { -1 }; // To avoid a token lookup which might have side effects
			var _SUB_VAR_NODE_NUM = -1;
			int _VAR_NODE_NUM;
			bool _ADD_RTN_EXISTS;
            // Adds _symbolToken as a waveform variable on the active target. _VAR_NODE_NUM
            // receives its node number, which is used below to find the variable's data.
            PASSFAIL _APU_RESULT = Gasket.AddWaveformVariable(_ACTIVE_TARGET, _symbolToken, _symbolToken, _SUBSCRIPT_VALUES, ref _SUB_VAR_NODE_NUM, _symbolIsScriptVar, false, false, false, false, out _VAR_NODE_NUM, out _ADD_RTN_EXISTS);
            if (_APU_RESULT != PASSFAIL.PASS) {
                return;
            }
            // Success, now get options?
            var _WAVE_WIN = WaveformWindowHandle;
            WaveformWindowButton _WAVE_SIGNAL;
            // A free channel is needed. Without one, the variable stays added but no signal is
            // assigned to it.
            _APU_RESULT = _WAVE_WIN.FindFirstOffChannel(out _WAVE_SIGNAL);
            if (_APU_RESULT != PASSFAIL.PASS) {
                Gasket.Info("There are no unused waveform slots in the waveform window" + Environment.NewLine + "you will need to use one of the existing slots.");
                return;
            }
            List<Gasket.VariableDataHolder> _WAVE_VARS = Gasket.GetVariables(_ACTIVE_TARGET);
            foreach (Gasket.VariableDataHolder _WAVE_VAR in _WAVE_VARS) {
                // The variable list is searched by node number. GetScopeInfo fills in the scale,
                // offset, units and display options, starting from the defaults set here, before
                // the channel is bound to the variable and scrolled into view.
                if (_VAR_NODE_NUM == _WAVE_VAR.NodeNum) {
                    uint _DFLT_COLOR = 0xBAD1BAD1;
                    bool _RADIX_SIGNED = false;
                    bool _RADIX_DECIMAL = true;
                    bool _FLTTYPE_SCALER = true;
                    bool _FLTUNIT_PERCENT = true;
                    string _SCOPE_FOLDER;
                    bool _ENABLE_UNITS;
                    float _REQ_SCALE, _REQ_OFFSET;
                    WaveformSignalOptionsDlg.GetScopeInfo(_WAVE_WIN.GetWaveformNameList(IncludeHiddenWaveforms.Yes), _ACTIVE_TARGET, _WAVE_VAR.NodeNum, _WAVE_VAR.Name, _WAVE_VAR.GetWaveformType(), out _SCOPE_FOLDER, out _ENABLE_UNITS, out _REQ_SCALE, out _REQ_OFFSET, ref _DFLT_COLOR, ref _RADIX_SIGNED, ref _RADIX_DECIMAL, ref _FLTTYPE_SCALER, ref _FLTUNIT_PERCENT);
                    _WAVE_SIGNAL.SetToVariable(_ACTIVE_TARGET, _VAR_NODE_NUM, _WAVE_VAR.Name, _WAVE_VAR.Name, _SUBSCRIPT_VALUES, _symbolIsScriptVar, false, false, _ENABLE_UNITS, _REQ_SCALE, _REQ_OFFSET, _FLTTYPE_SCALER, _FLTUNIT_PERCENT);
                    _WAVE_WIN.SelectAndMakeVisible(_WAVE_SIGNAL);
                    break;
                }
            }
        }

		void AddToReferenceFolderStripMenuItem_Click(object sender, EventArgs e)
		{
			if (_popupMenuOpenFileName.IsExist) {
				_projectFile.AddToReferenceFolder(_popupMenuOpenFileName.Read());
			} else {
				MessageBox.Show("Unable to find the following file:\n" + _popupMenuOpenFileName.Read(), "Unable to add the file to the reference folder");
			}
			// Close runs on both paths, unlike the open-file handler, which leaves the name in
			// place.
			_popupMenuOpenFileName.Close();
		}

		void HandleMessagesOptionsClick(object sender, EventArgs e)
        {
			var _DLG = new MessagesDlg();
			_DLG.ShowTopDialog(UnMinimizeMainForm.No);
        }

        void HandleToggleListBuildOptions(object sender, EventArgs e)
        {
            // Flips the option between 0 and 1; any other value becomes 0. The settings grid is
            // then updated.
            ProjectFile._globalOutputWindowBuildOptions.OptionIndex = 
                ProjectFile._globalOutputWindowBuildOptions.OptionIndex == 0 ? 1 : 0;
            _projectFile.SetSettingsGrid(IsPop.No);
        }

        void HandleToggleListBuildTimes(object sender, EventArgs e)
        {
            // Same toggle as the build options, applied to the build-time listing.
            ProjectFile._globalOutputWindowBuildTime.OptionIndex =
                ProjectFile._globalOutputWindowBuildTime.OptionIndex == 0 ? 1 : 0;
            _projectFile.SetSettingsGrid(IsPop.No);
        }

		void HandleClearOutputWindow(object sender, EventArgs e)
		{
			OutputWindow.Clear();
		}

		void CutCopyPastePopupMenuItem_Click(object sender, EventArgs e)
		{
            // The tab comes from the popup that raised the click. Editable files accept cut, copy
            // and paste, output windows accept only copy, and other tab types are ignored.
            var _TAB = TabPageMgr.FindTabPageInfo(MenuUtility.GetPopupsTabPage(sender));
			EditableFile _EDIT_TAB = _TAB as EditableFile;
			if (_EDIT_TAB != null) {
				if (sender == cutPopupMenuItem) {
                    _EDIT_TAB.HandleCut(sender, e);
				} else if (sender == copyPopupMenuItem) {
                    _EDIT_TAB.HandleCopy(sender, e);
				} else if (sender == pastePopupMenuItem) {
                    _EDIT_TAB.HandlePaste(sender, e);
				} else {
					Gasket.Bug("Missing popup menu handler, EditableFile");
				}
			} else {
				OutputWindow _OUTPUT_TAB = _TAB as OutputWindow;
				if (_OUTPUT_TAB != null) {
					if (sender == copyPopupMenuItem) {
                        _OUTPUT_TAB.HandleCopy(sender, e);
					} else {
						Gasket.Bug("Missing popup menu handler, outputWindow");
					}
				}
			}
		}

		void HandleCircuitPopupMenuClick(object sender, EventArgs e)
		{
			CircuitWin.HandleClick(sender);
		}
		#endregion
	}
}

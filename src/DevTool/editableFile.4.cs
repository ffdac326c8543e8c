/*
 * Runs one source-editor tab: a plain-text RichTextBox with a search indicator and a marker strip
 * to its right and a coverage gutter placed inside the text box's left edge. The constructor
 * builds that layout, hooks the control and main-menu events, registers the file with LineInfoMgr,
 * loads the text and then refreshes markers and sidebars. _disableChangeIsDirtyCnt is raised and
 * lowered in pairs around every programmatic text or format change so those changes do not mark
 * the file dirty. Load, save and reload each record the disk write time in LastWriteTimestampUtc,
 * and ShowFileChangedMessage chooses between saving, reloading and closing when the disk copy
 * changes. CheckEditAbility blocks edits for build files, in mixed assembly view, and while a
 * simulation that depends on the file is running or paused. Close removes every handler the
 * constructor added to shared main-form items and disposes the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DevTool
{
    public partial class EditableFile : TabPageInfo, IDisposable
    {
        private int _pushScreenViewTopLine = -1;
        private int _pushScreenViewStart = -1;
        private int _pushScreenViewLength = -1;

        private int _SuspendIndex = -1;
        private int _SuspendLength = -1;

        private List<string> _codeTipInstrHistoryList = new List<string>();
        private List<string> _codeTipParamHistoryList = new List<string>();

        private bool _isCoverageEnabledDbg = true;
        private int _firstCoverageLine = -1, _lastCoverageLine = -1;
        private int _firstCoverageLineTop = -1, _lastCoverageLineTop = -1;

        private List<string> _labels = new List<string>();
        private List<string> _labelsThreadSafe = new List<string>();

        protected bool _textDirty = true;
        protected int _textDirtyEndOffset = 10000000;

        private UndoRedo _undoRedo = new UndoRedo();
        private bool _isPcAddedLast = true;

        private int _uniqueFileIndex = -1;

        private TorveZo _stopwatch1 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        private TorveZo _stopwatch2 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        private TorveZo _stopwatch3 = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        protected RichTextBox _richTextBox = new RichTextBox();
        protected PictureBox _searchPictureBox = new PictureBox();
        protected PictureBox _markerPictureBox = new PictureBox();
        protected PictureBox _coveragePictureBox = new PictureBox();

        protected bool _insertMode = true;

        private FileName _fileName = new FileName();

        private Timer _toolTipTimer = new Timer();
        private TorveZo _toolTipStopWatch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
        private int _lastActiveTarget = -1;

        /// <summary>
        /// One template per state machine type, each holding a separator line, start and end banner
        /// formats, begin and end marker formats, and an "#if 0"/"#endif" pair; the eTPU variant's
        /// marker formats take three placeholders where the other takes one.
        /// </summary>
        EditableFile.StateTemplate[] _stateTemplateList = new StateTemplate[] {
            new EditableFile.StateTemplate(StateMachine.StateMachineType.Spd816SM,
                "//=============================================================================", "//------  start of {0} '{1}'", "//------  end of {0} '{1}'",
                "{0}:", "AUTOGEN_{0}_STATE_EPILOGUE", "#if 0", "#endif"),
             new EditableFile.StateTemplate(StateMachine.StateMachineType.ETpuSM,
                "//=============================================================================", "//-----  start of {0} '{1}'", "//-----  end of {0} '{1}'",
                "{0}__{1}__BEGIN_{2}", "{0}__{1}__END_{2}", "#if 0", "#endif"),
        };

        private int _lastToolTipLine = -1;
        private int _lastToolTipField = -1;
        private string _lastToolTipStr = "";
        private DateTime _lastToolTipCheckTime = DateTime.Now;
        private int g_start = -1;

        //The caller of this function expects a normal exit from this function to mean the file was found and loaded
        public EditableFile(TabPage tabPage, FileName fileName, EditableFileType editFileType,
            TabPageMgr.TabType tabType,
            TabControl defaultTabControl)
            : base(tabPage, tabType, defaultTabControl)
        {

            // The mixed source and assembly view helper keeps a reference back to this tab;
            // ReloadFile replaces it with a fresh one, which drops any assembly view state.
            _mixedAssembly = new MixedAssembly(this);

            _toolTip = new ToolTip();

            // increasing to 30 seconds - used by mouse-over variable check to display variable
            _toolTip.AutoPopDelay = 30000;

            // how long to wait before showing the tooltip
            _toolTip.InitialDelay = 500;
            // Delay before a new tooltip appears when the pointer moves from one tooltip-bearing
            // control to another, in milliseconds.
            _toolTip.ReshowDelay = 100;

            // The path string is loaded into this tab's own FileName instance, and the tab title
            // and all later file operations read from that instance.
            _fileName.Open(fileName.Read());

            // The most-recently-used entry is updated only for interactive sessions, not when
            // running from the command line in auto-run mode.
            if(false == CmdLine.AutoRun)
            {
                MostRecentlyUsed mostRecentlyUsed = new MostRecentlyUsed();
                mostRecentlyUsed.SetLastEditableFileName(fileName);
            }

            // Suppresses dirty marking for the whole setup, including the file load below; the
            // matching decrement comes only after the sidebars are positioned, so every step in
            // between must leave the counter balanced.
            _disableChangeIsDirtyCnt++;

            tabPage.Text = _fileName.Name;

            tabPage.Controls.Add(_richTextBox);
            tabPage.Controls.Add(_searchPictureBox);
            tabPage.Controls.Add(_markerPictureBox);

            // The coverage gutter and the marker strip are both COVERAGE_INDENT wide, so one width
            // drives both sidebars and the text indent.
            const int COVERAGE_INDENT_FIELD = 0;
            const int COVERAGE_INDENT_WIDTH = COVERAGE_INDENT;

            const int MARKER_WIDTH = COVERAGE_INDENT;

            /***************** rich text box region ***************/
            const int RTB_INDENT = 16;

            /***************** search picturebox region ***************/
            int SEARCH_INDENT_X = 1 + tabPage.Width - MARKER_WIDTH;
            // The search indicator is a fixed 16-pixel-high box at the very top of the right-hand
            // sidebar column, above the marker strip.
            const int SEARCH_INDENT_Y = 0;
            const int SEARCH_WIDTH = COVERAGE_INDENT;
            const int SEARCH_HEIGHT = 16;

            // The text box spans from x 16 to the sidebar column. For example, with a 800-pixel
            // tab and a 12-pixel indent, the sidebar starts at x 789 and the text box is 774 wide,
            // so its right edge at 16 + 774 = 790 reaches one pixel into that column.
            int RTB_WIDTH = 1 + SEARCH_INDENT_X - RTB_INDENT;

            /***************** marker picturebox region ***************/
            int scrollvert = SystemInformation.VerticalScrollBarArrowHeight;
            int MARKER_INDENT = scrollvert;
            // The marker strip starts one scroll-arrow height down and is two arrow heights
            // shorter than the tab; with a 600-pixel tab and 17-pixel arrows it sits at y 17 and
            // is 566 high.
            int MARKER_HEIGHT = tabPage.Height - 2 * scrollvert;


            /*
             * redo rich text box region
             */
            _richTextBox.Font = MainForm.GlobalFont; ;
            // Anchored on all four sides so it grows with the tab, while the two sidebars anchored
            // top-right stay pinned to the right edge.
            _richTextBox.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom)
                                        | AnchorStyles.Left)
                                        | AnchorStyles.Right)
                                        );
            _richTextBox.Location = new System.Drawing.Point(RTB_INDENT, 0);
            _richTextBox.Name = "richTextBox1";
            _richTextBox.Size = new System.Drawing.Size(RTB_WIDTH, tabPage.Height - 1);
            _richTextBox.TabIndex = 0;
            _richTextBox.Text = "";
            // With wrapping off, each text line is exactly one RichTextBox line, which the
            // line-index lookups used for scrolling, highlighting and visible-line queries depend
            // on.
            _richTextBox.WordWrap = false;


            _richTextBox.AcceptsTab = true;
            _richTextBox.ContextMenuStrip = _form.DefaultPopupMenu;
            _richTextBox.AllowDrop = true;
            _richTextBox.DetectUrls = false;
            // Indents text two pixels past the coverage gutter, which is placed inside the text
            // box at x 0 and would otherwise cover the first characters.
            _richTextBox.SelectionIndent = COVERAGE_INDENT_WIDTH + 2;

            // Lets the text box accept dragged text itself; the DragDrop handler runs in addition
            // to that built-in behaviour.
            _richTextBox.EnableAutoDragDrop = true;
            _richTextBox.DragDrop += new DragEventHandler(DragDrop);

            _richTextBox.VScroll += HandleVerticalScroll;
            _richTextBox.SelectionChanged += SelectionChanged;
            _richTextBox.TextChanged += HandleTextChanged;
            _richTextBox.KeyDown += HandleKeyDown;
            _richTextBox.KeyPress += HandleKeyPress;
            _richTextBox.MouseDoubleClick += MouseDoubleClick;
            _richTextBox.MouseDown += MouseDown;
            _richTextBox.MouseUp += MouseUp;
            _richTextBox.MouseMove += MouseMove;
            _richTextBox.LostFocus += LostFocus;

            /*
             * search marker region
             */
            _searchPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _searchPictureBox.Location = new Point(SEARCH_INDENT_X, SEARCH_INDENT_Y);
            _searchPictureBox.Name = "SearchPictureBox";
            _searchPictureBox.Size = new Size(SEARCH_WIDTH, SEARCH_HEIGHT);
            _searchPictureBox.TabIndex = 26;
            _searchPictureBox.TabStop = false;

            _isMarkerSearchOn = true;
            SetMarkersAndUpdate(false);

            _searchPictureBox.DoubleClick += HandleFind;
            _searchPictureBox.Click += HandleMarkerSearchClick;

            /*
             * regular marker region
             */
            _markerPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // The marker strip shares the tab background so that only drawn markers stand out.
            _markerPictureBox.BackColor = _tabPage.BackColor;
            _markerPictureBox.Cursor = Cursors.Cross;
            _markerPictureBox.Location = new System.Drawing.Point(SEARCH_INDENT_X, MARKER_INDENT);
            _markerPictureBox.Name = "_markerPictureBox";
            _markerPictureBox.Size = new System.Drawing.Size(MARKER_WIDTH, MARKER_HEIGHT);
            _markerPictureBox.TabIndex = 18;
            _markerPictureBox.TabStop = false;
            _toolTip.SetToolTip(_markerPictureBox, "These are code markers");
            _markerPictureBox.MouseClick += HandleMarkersClick;
            _markerPictureBox.Paint += HandlePaintMarkers;

            /* coverage picturebox  - added to richTextbox */
            ((System.ComponentModel.ISupportInitialize)(_coveragePictureBox)).BeginInit();
            _coveragePictureBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                                           | AnchorStyles.Left);

            {
                _coveragePictureBox.Location = new Point(COVERAGE_INDENT_FIELD, 0);
                _coveragePictureBox.Name = "CoveragePictureBox";
                _coveragePictureBox.Size = new System.Drawing.Size(COVERAGE_INDENT_WIDTH, _richTextBox.Height);
                _coveragePictureBox.TabIndex = 22;
                _coveragePictureBox.TabStop = false;

                // The gutter is a child of the text box, not of the tab page; PrepareToEdit
                // removes it and PrepareToSimulate adds it back, so it is shown from construction
                // until the first switch to editing.
                _richTextBox.Controls.Add(_coveragePictureBox);
            }

            ((System.ComponentModel.ISupportInitialize)(_coveragePictureBox)).EndInit();

            // Must follow the font assignment above, because the tab stops are measured from the
            // current font.
            ReCreateTabArray();

            /*
             * set up event handlers
             */
            _tabPage.MouseClick += HandleMouseClickToggleBreakpoint;

            // These main-form menu items are shared by every editor tab, and each tab adds its own
            // handlers here; Close removes exactly this set, so any handler added here must also
            // be removed there or it keeps firing for a closed tab.
            _form.appMenuEditSelectAll.Click += SelectAll;
            _form.appMenuEditUndo.Click += HandleUndoRedoClick;
            _form.appMenuEditRedo.Click += HandleUndoRedoClick;
            _form.appMenuEditFind.Click += HandleFind;
            _form.appMenuEditReplace.Click += HandleReplace;
            _form.appMenuEditFindRepeat.Click += HandleFindAgain;

            _form.appMenuEditCut1.Click += HandleCut;
            _form.appMenuEditCut2.Click += HandleCut;
            _form.appMenuEditCopy1.Click += HandleCopy;
            _form.appMenuEditCopy2.Click += HandleCopy;
            _form.appMenuEditPaste1.Click += HandlePaste;
            _form.appMenuEditPaste2.Click += HandlePaste;

            _form.toggleMixedAsmToolStripMenuItem.Click += HandleToggleMixedAsmClick;

            /* context, breakpoints, etc.  */
            _form.appMenuEditGotoLine.Click += HandleGotoLineNum;

            _form.appMenuBkpntsToggle.Click += HandleLineInfoEvent;
            _form.toggleBreakpointToolStripMenuItem.Click += HandleLineInfoEvent;
            _form.toolStripBtnToggleBkpnt.Click += HandleLineInfoEvent;

            _form.appMenuEditBookmarkToggle.Click += HandleLineInfoEvent;


            /*
             * created info objects for this guy
             */

            FileName fn = new FileName(_fileName.Read());
            fn.StripToDir();

            // Records the disk write time of the file just opened; if the file info cannot be
            // read, the current time is stored instead.
            try
            {
                FileInfo fi = new FileInfo(_fileName.Read());
                LastWriteTimestampUtc = fi.LastWriteTimeUtc;
            }
            catch
            {
                LastWriteTimestampUtc = DateTime.Now;
            }

            ToolStripStatusLabel l = _form.toolStripLabelExplanation;
            // Binds undo and redo to this tab's text box, passing the explanation status label for
            // all three label parameters; the syntax highlight event lets undo and redo request
            // rehighlighting.
            _undoRedo.SetTextBox(this, _richTextBox, null, l, l, l);
            _undoRedo._doSyntaxHighlight += DoSyntaxHighlightHandler;

            /*
             * read in file or create, and register it if we can
             */

            _uniqueFileIndex = LineInfoMgr.RegisterFile(_fileName);

            _coveragePictureBox.Paint += new PaintEventHandler(HandlePaintCoverage);
            _coveragePictureBox.MouseMove += new MouseEventHandler(HandleMouseMoveCoverage);

            /*
             * actually try to read in the file
             */

            int lastLineNum = -1;
            // A load failure only raises a warning: construction continues with empty text and
            // lastLineNum stays at -1, which is then passed to CheckAndPurgeLineInfo.
            try
            {
                _richTextBox.LoadFile(_fileName.Read(), RichTextBoxStreamType.PlainText);
                lastLineNum = _richTextBox.Lines.Length - 1;
            }
            catch (System.Exception e)
            {
                Gasket.Warning(e.Message);
            }

            // The same call Save makes after writing the file, here made right after loading, so
            // the just-loaded text is the undo history's saved point.
            _undoRedo.FileSave();

            // Line info is purged against the loaded line count before the refresh, fixed up after
            // it, and the sidebars are placed last, all still under dirty suppression.
            CheckAndPurgeLineInfo(lastLineNum);

            RefreshAll();

            FixupLineInfo();

            MoveSidebars();

            _disableChangeIsDirtyCnt--;

            /* just to be safe - some situations, like crash, loses, but later fail */

            UniversalFileType type = ProjectFile.GetFileType(_fileName);
            // Syntax highlighting is set up only after the dirty counter is released, using the
            // type derived from the file name together with the caller's editor type.
            InitializeSyntaxHighlighting(type, editFileType);
        }

        /* used for detructor */
        protected virtual void Dispose(bool disposing)
        {
            // Controls are disposed only on an explicit Dispose; when called from the finalizer,
            // managed objects may already be finalized and are left alone.
            if (disposing)
            {
                _richTextBox.Dispose();
                _searchPictureBox.Dispose();
                _markerPictureBox.Dispose();
                _coveragePictureBox.Dispose();
                _toolTipTimer.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EditableFile()
        {
            Dispose(false);
        }

        public string GetText()
        {
            return _richTextBox.Text;
        }

        public void ReCreateTabArray()
        {
            // Selecting all text to apply tab stops counts as a change, so it is wrapped in dirty
            // suppression and the caller's selection is saved first and restored afterwards.
            _disableChangeIsDirtyCnt++;

            /* record the state */
            int pos = _richTextBox.SelectionStart;
            int len = _richTextBox.SelectionLength;

            int fontsize = (int)_richTextBox.Font.Size;
            string spaces = Lookup.SpacesPerTabStr(ProjectFile.EditorSpacesPerTab);

            string spaces2 = spaces + spaces;

            Size onesize = System.Windows.Forms.TextRenderer.MeasureText(spaces, _richTextBox.Font);
            Size twosize = System.Windows.Forms.TextRenderer.MeasureText(spaces2, _richTextBox.Font);

            const int OFFSET = 0;

            // Measuring one and two copies of the tab's spaces and taking the difference removes
            // the fixed padding TextRenderer adds. For example, 40 and 72 pixels give a 32-pixel
            // tab, and a 10-point font then yields stops at 10, 42, 74 and so on.
            int tabwidth = twosize.Width - onesize.Width;
            int[] array = new int[AUTOCOMPLETE_HISTORY_BUFFER_LENGTH];

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = fontsize + OFFSET + (tabwidth * i);
            }

            // SelectionTabs applies only to selected text, so the whole text is selected before
            // the stops are set.
            _richTextBox.SelectAll();
            _richTextBox.SelectionTabs = array;

            _richTextBox.SelectionStart = pos;
            _richTextBox.SelectionLength = len;

            _disableChangeIsDirtyCnt--;
        }

        #region Virtual Basef Class Overrides
        public override void Refresh(RefreshType refreshType)
        {
            // Any refresh type other than NoRefresh triggers a full refresh; finer distinctions
            // are not made here.
            if (RefreshType.NoRefresh == refreshType)
            {
                return;
            }

            RefreshAll();
        }

        /* called from block indent and unindent, tab to space, and space to tab */
        public override void BlockIndentUnIndent(bool isIndent)
        {
            // The bulk indent edit runs between a push and a pop of the screen view, in that
            // order, so the visible position is saved before the edit and restored after.
            PushScreenViewDisableScroll(false);
            _undoRedo.BlockIndentUnIndentTab(isIndent, false);
            PopScreenViewMaybeEnable();
        }

        public override void IndentTabSpaceSwap(bool isTabToSpace)
        {
            // Same push, edit, pop order as block indent, here around converting leading tabs and
            // spaces.
            PushScreenViewDisableScroll(false);
            _undoRedo.IndentTabSpaceSwap(isTabToSpace);
            PopScreenViewMaybeEnable();
        }


        #endregion

        #region File Modification Auto Detection: Warning, Taking Snapshots

        public void ShowFileChangedMessage()
        {
            // GetFileName returns a fresh FileName, so the existence checks below query the disk
            // at the moment they run.
            FileName fileName = GetFileName();

            /* do file delete check first */
            if (false == fileName.IsExist)
            {
                const string title = "File Deleted Outside DevTool";
                string message = "File '" + fileName.Name +
                    "' has been deleted on disk but was open in DevTool - save the DevTool version [OK] or close/lose the file [Cancel]?";
                // The dialog blocks, and the file can reappear while it is open, so existence is
                // checked again afterwards and a reappeared file is treated as a normal change.
                DialogResult dialogResult = MessageBox.Show(message, title, MessageBoxButtons.OKCancel);

                /* it isn't really deleted, it's just temporarily gone */
                if (fileName.IsExist)
                {
                    FileChangedMessage();
                }
                else
                {
                    // OK saves the editor copy back to disk, and the tab is closed only if that
                    // save fails; Cancel closes the tab and its text is lost.
                    if (dialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        if (PASSFAIL.PASS == Save())
                        {
                            OutputWindow.OutputLines("FILE SAVED : '" + fileName.Name + "'");
                        }
                        else
                        {
                            OutputWindow.OutputLines("FILE SAVE FAILED : '" + fileName.Name + "' closed/lost");
                            TabPageMgr.CloseOneTab(_tabPage);
                        }
                    }
                    else
                    {
                        /* close the tab - delete, or cancel - close */
                        TabPageMgr.CloseOneTab(_tabPage);
                    }
                }
                // Returns the main window to the front after the dialog, whatever the choice.
                MainForm.Form.BringToFront();
            }
            else
            {
                FileChangedMessage();
            }
        }

        private void FileChangedMessage()
        {
            FileName fileName = GetFileName();
            // With unsaved edits the user chooses: Cancel reloads from disk and discards the
            // edits, OK saves and overwrites the disk copy. Without edits the disk copy is
            // reloaded silently, and a failed reload produces no message.
            if (IsWeakDirty)
            {
                const string title = "File Modified Outside and Inside DevTool";
                if (MessageBox.Show("File '" + fileName.Name + "' has changed on disk and been modified in DevTool - keep changes(will be saved to disk) [OK], or lose the DevTool changes by reloading [Cancel]?", title, MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                {
                    if (PASSFAIL.PASS == ReloadFile())
                    {
                        OutputWindow.OutputLines("FILE RELOAD : '" + fileName.Name + "' reloaded into editor");
                    }
                }
                else
                {
                    Save(); // sets is dirty false
                }
            }// if(IsWeakDirty) - file changed notification
            else /* file changed - auto reload */
            {
                if (PASSFAIL.PASS == ReloadFile())
                {
                    OutputWindow.OutputLines("FILE RELOAD : '" + fileName.Name + "' reloaded into editor");
                }
            }

        }

        #endregion

        #region Supporting Edit Ability
        private PASSFAIL CheckEditAbility(string desiredActionString, QueryUser queryUser)
        {
            // Returns PASS when editing may go ahead and FAIL when it is blocked; queryUser
            // decides only whether the user is shown a dialog, never the result.
            PASSFAIL returnValue = PASSFAIL.FAIL;

            // Build files are never editable, whatever the simulation state.
            if (UniversalFileType.MtdtBuild == ProjectFile.GetFileType(_fileName))
            {
                /* allow caller to not require query */
                if ((int)QueryUser.Yes == (int)queryUser)
                {
                    const string title = "Cannot edit Mtdt Build Files";
                    MessageBox.Show("Mtdt Build build files cannot be editted", title, MessageBoxButtons.OK);
                }
                return PASSFAIL.FAIL;
            }
            else
                if (_mixedAssembly.IsEnabled)
                {
                    /* create query for user - should always have separate object, not within virtual base class */
                    /* allow caller to not require query */
                    if ((int)QueryUser.Yes == (int)queryUser)
                    {
                        QueryUserViewSourceOnly();
                    }
                    return PASSFAIL.FAIL;
                }
                else
                {
                    bool isEditPrevented = false;
                    // Outside a simulation isEditPrevented stays false and the edit is allowed.
                    if (RunMgr.IsSimulationPaused || RunMgr.IsSimulationRunning)
                    {
                        // The dependency answer is cached in _projectDependencyStatus, so
                        // IsFileAProjectDependency is called at most once until PrepareToSimulate
                        // resets the cache to NotChecked.
                        if (ProjectDependencyStatus.No == _projectDependencyStatus)
                        {
                            isEditPrevented = false;
                        }
                        else
                            if (ProjectDependencyStatus.Yes == _projectDependencyStatus)
                            {
                                isEditPrevented = true;
                            }
                            else
                            {
                                isEditPrevented = MainForm.Form.IsFileAProjectDependency(_fileName);

                                if (isEditPrevented)
                                {
                                    _projectDependencyStatus = ProjectDependencyStatus.Yes;
                                }
                                else
                                {
                                    _projectDependencyStatus = ProjectDependencyStatus.No;
                                }
                            }
                    }
                    // A running simulation that depends on the file always yields FAIL, even if
                    // the user agrees to end it in the query, so the edit has to be retried
                    // afterwards.
                    if (isEditPrevented && RunMgr.IsSimulationRunning)
                    {
                        /* allow caller to not require query */
                        if ((int)QueryUser.Yes == (int)queryUser)
                        {
                            /* a default is also required to work - if the EditableFile was not created through AddFile() none exists */
                            if (null == desiredActionString)
                            {
                                desiredActionString = "Edit";
                            }

                            /* calls component - must handle exceptions */
                            RunMgr.QueryUserTerminateSimulation(desiredActionString);
                        }
                        return PASSFAIL.FAIL;
                    }
                    else
                        if (isEditPrevented && RunMgr.IsSimulationPaused)
                        {
                            if ((int)QueryUser.Yes == (int)queryUser)
                            {
                                RunMgr.StopSimulation(true);
                                MainForm.Form.UpdateIde();
                                PrepareToEdit();
                                _richTextBox.Focus();
                            }
                            returnValue = PASSFAIL.PASS;
                        }
                        else
                        {
                            returnValue = PASSFAIL.PASS;
                        }
                }

            return returnValue;
        }
        #endregion

        #region XR Tracking
        /// Deprecated
        public PASSFAIL ScrollAndHighlight_DEPRECATE(int fileLine, Color highlightColor)
        {
            PASSFAIL returnValue = PASSFAIL.FAIL;

            _disableChangeIsDirtyCnt++;
            try
            {
                // The file line is turned into a view line so the right row is found even in mixed
                // assembly view.
                int viewLine = _mixedAssembly.GetViewLineFromFileLine(fileLine, -1);

                if (viewLine != AshUtil.MinMaxInt(0, viewLine, _richTextBox.Lines.Length - 1))
                {
                    returnValue = PASSFAIL.FAIL;
                }
                else
                {
                    // The editor context lockout surrounds the whole clear, scroll and highlight
                    // sequence.
                    TabPageMgr.EditorContextLockoutSet();

                    // Any previous highlight is cleared by painting the whole text in the normal
                    // background before the one line is coloured.
                    _richTextBox.SelectAll();
                    _richTextBox.SelectionBackColor = _richTextBox.BackColor;

                    /* don't allow change dirty event to fire from black background operation */
                    _keyDownCount++;

                    /* scroll the line up to the top of the screen, start even when mixed assembly view enabled */
                    ScrollToLine(viewLine);

                    int startIndex = _richTextBox.GetFirstCharIndexFromLine(viewLine);
                    string text = _richTextBox.Lines[viewLine];

                    _richTextBox.Select(startIndex, text.Length);
                    _richTextBox.SelectionBackColor = highlightColor;

                    /* reinstate change dirty event  - doesn't change this anyway*/
                    _keyDownCount++;

                    TabPageMgr.EditorContextLockoutRelease();

                    // The selection collapses to the start of the highlighted line, leaving the
                    // caret there and the colour in place.
                    _richTextBox.Select(startIndex, 0);

                    returnValue = PASSFAIL.PASS;
                }
            }
            catch (Exception exception)
            {
                // Exceptions are reported with a fixed identifier, and the dirty counter is still
                // decremented below, so it stays balanced on failure.
                Gasket.Bug(exception, 1479264831u);
            }
            _disableChangeIsDirtyCnt--;

            return returnValue;
        }

        public PASSFAIL ScrollAndSetCursor(int line, int col)
        {
            PASSFAIL pass = PASSFAIL.FAIL;

            _disableChangeIsDirtyCnt++;

            try
            {
                // Same file-to-view line mapping and range check as the highlight method, without
                // any colouring.
                int viewLine = _mixedAssembly.GetViewLineFromFileLine(line, -1);

                if (viewLine != AshUtil.MinMaxInt(0, viewLine, _richTextBox.Lines.Length - 1))
                {
                    pass = PASSFAIL.FAIL;
                }
                else
                {
                    ScrollToLine(viewLine);

                    int startIndex = _richTextBox.GetFirstCharIndexFromLine(viewLine);
                    // col counts characters from the start of the view line and is added without a
                    // check against the line length.
                    startIndex += col;

                    _richTextBox.Select(startIndex, 0);
                    pass = PASSFAIL.PASS;
                }
            }
            catch (System.Exception)
            {
            }

            // Exceptions are swallowed and leave the result FAIL; the counter is decremented
            // either way.
            _disableChangeIsDirtyCnt--;

            return pass;
        }

        public void TouchFileAtCursor()
        {
            // Collapses any selection to its start, leaving the caret where the selection began.
            int index = _richTextBox.SelectionStart;
            _richTextBox.Select(index, 0);
        }
        #endregion

        public void ClearMixedAssembly()
        {
            _mixedAssembly.ClearMixedAssembly();
        }

        public void PrepareToSimulate()
        {
            // PrepareToSimulate is called on the mixed view helper before anything else here.
            _mixedAssembly.PrepareToSimulate(); // don't touch asm - that's use dependent - just turn off

            // Clears the cached dependency answer so CheckEditAbility asks again during the new
            // simulation.
            _projectDependencyStatus = ProjectDependencyStatus.NotChecked;

            /* add the marker graphic */
            if (-1 == _richTextBox.Controls.IndexOf(_coveragePictureBox))
            {
                _richTextBox.Controls.Add(_coveragePictureBox);
                _coveragePictureBox.Height = _richTextBox.Height;
            }
        }

        public override void ActiveTargetMaybeChanged(int activeTargetIndex)
        {
            // Only a change of target does anything; since _lastActiveTarget starts at -1, the
            // first call with any other index always acts.
            if (_lastActiveTarget != activeTargetIndex)
            {
                _lastActiveTarget = activeTargetIndex;

                /* have to refresh local assembly if it were being displayed */
                if (_mixedAssembly.IsEnabled)
                {
                    // Turning the mixed view off and on again rebuilds the assembly lines for the
                    // new target; when the view is off only the tables are updated.
                    ToggleMixedAsm(); // turn off
                    ToggleMixedAsm(); // turn back on - refreshes instruction area
                }
                else
                {
                    _mixedAssembly.UpdateAsmTables();
                }
            }
        }

        public void PrepareToEdit()
        {
            /* remove the marker graphic */
            if (-1 != _richTextBox.Controls.IndexOf(_coveragePictureBox))
            {
                _richTextBox.Controls.Remove(_coveragePictureBox);
            }

            // Repaints the marker strip for the edit state.
            _markerPictureBox.Invalidate();
        }

        public override bool IsSaveAble()
        {
            /* can't save these files - may have to add others */
            if (!_richTextBox.ReadOnly)
            {
                return true;
            }

            return false;
        }

        public override PASSFAIL Save()
        {
            PASSFAIL returnValue = PASSFAIL.FAIL;

            FileName fileName = GetFileName();

            // Despite its name, wasDisabled is true when the mixed view is on; it is turned off
            // first so only the source text reaches the file, and turned back on after the loop.
            bool wasDisabled = MixedAssemblyView;

            if (true == wasDisabled)
            {
                ToggleMixedAsm();
            }

            // Retries until the write succeeds or the user cancels the "locked" dialog, which
            // leaves the result FAIL.
            while (PASSFAIL.FAIL == returnValue)
            {
                try
                {
                    /* some AutoCode file generators hold onto the file */
                    lock (MainForm.Form.FileWatcherLock)
                    {
                        _richTextBox.SaveFile(fileName.Read(), RichTextBoxStreamType.PlainText);

                        FileInfo fi = new FileInfo(fileName.Read());
                        LastWriteTimestampUtc = fi.LastWriteTimeUtc;

                        /* any files - the file we saved, or the ones it references (code completion, autocode, etc.) might be used by code completion */
                        foreach (ProjectTreeNode curNode in ProjectFile.GetFileNodes(fileName))
                        {
                            curNode.DependencyInfoListValid = false;
                            curNode.DependencyInfoList = null;
                        }
                        foreach (ProjectTreeNode curNode in ProjectFile.GetAllDependencyReferencedNodes(fileName))
                        {
                            curNode.DependencyInfoListValid = false;
                            curNode.DependencyInfoList = null;
                        }

                        MainForm.Form.UpdateDependencyInfo(fileName, LastWriteTimestampUtc);
                    }
                    ChangeDirty(DirtyState.Clean);

                    _undoRedo.FileSave();
                    returnValue = PASSFAIL.PASS;
                }
                catch
                {
                }// try - catch

                if (PASSFAIL.FAIL == returnValue)
                {
                    const string title = "File is Locked";

                    if (System.Windows.Forms.MessageBox.Show("The following file is in use by another application and therefore cannot be saved." + System.Environment.NewLine + System.Environment.NewLine +
                                                    "    " + fileName.Read() + System.Environment.NewLine + System.Environment.NewLine +
                                                    "Close the file in the application in which it is open." + System.Environment.NewLine, title,
                                                    System.Windows.Forms.MessageBoxButtons.OKCancel) != System.Windows.Forms.DialogResult.OK)
                    {
                        break;
                    }
                }

            }// while(true) - till pass or user quits

            if (PASSFAIL.PASS == returnValue)
            {
                // The code reference update starts only after a successful save.
                MainForm.Form.StartCodeReferenceUpdateIfDependency(fileName);
            }

            if (true == wasDisabled)
            {
                ToggleMixedAsm();
            }

            return returnValue;
        }

        /* used for other types of views, ie svnreview/diff view - file changed messages, etc. */
        public override PASSFAIL ReloadFile()
        {
            try
            {
                /* reload destroys ASM view */
                _mixedAssembly = new MixedAssembly(this);

                // Focus, selection and top line are captured before the text is replaced so they
                // can be restored afterwards.
                bool hasFocus = InThisPage;
                int start = _richTextBox.SelectionStart;
                int length = _richTextBox.SelectionLength;
                int topLine = GetTopVisibleLine(false);

                /* throws the same exceptions as the string constructor */
                string fileText = "";

                // A read failure returns FAIL before the text box is touched, so the editor keeps
                // its current text.
                try
                {
                    fileText = System.IO.File.ReadAllText(_fileName.Read());
                    System.IO.FileInfo fi = new System.IO.FileInfo(_fileName.Read());
                    LastWriteTimestampUtc = fi.LastWriteTimeUtc;
                }
                catch
                {
                    return PASSFAIL.FAIL;
                }

                // Replacing the text is wrapped in dirty suppression; the clean state is then set
                // explicitly below.
                _disableChangeIsDirtyCnt++;
                RichTextBox.Text = fileText;
                _disableChangeIsDirtyCnt--;

                // The top line is restored before the selection, so selecting does not scroll the
                // view away from it.
                MakeTopLine(topLine);

                _richTextBox.Select(start, length);

                if (hasFocus)
                {
                    _richTextBox.Focus();
                }

                ChangeDirty(DirtyState.Clean);
                // The whole new text is marked for rehighlighting.
                SetSyntaxHighlightDirtyAll(false);

                return PASSFAIL.PASS;
            }
            catch (Exception exception)
            {
                Gasket.Bug(exception, 2201071963u);
            }
            return PASSFAIL.PASS;
        }

        public override FileName GetFileName()
        {
            return new FileName(_fileName.Read());
        }

        /* top and bottom visible lines are no longer dependent on active selection */
        public override int GetTopVisibleLine(bool isFileLine)
        {
            /* optionally return file lines when in mixed assembly view mode */

            // +4 gets rid of 3 extra top lines that shows up in some cases - 4 might be more than need be but doesn't matter
            int firstCharIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 4));
            int rawLine = _richTextBox.GetLineFromCharIndex(firstCharIndex);

            /* switch the line if mixed assembly view is enabled */
            int returnLine = rawLine;

            // File lines are returned only when the mixed view is on and the caller asks for them;
            // otherwise the raw view line is returned.
            if (_mixedAssembly.IsEnabled && isFileLine)
            {
                returnLine = _mixedAssembly.GetFileLineFromMixedAsmLine(rawLine);
            }

            return returnLine;
        }

        public override int GetBottomVisibleLine()
        {
            int height = _richTextBox.Height;
            // Probes a point 20 pixels above the bottom edge; the result is always a view line and
            // is never mapped to a file line.
            int lastCharIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, height - 20));
            return _richTextBox.GetLineFromCharIndex(lastCharIndex);
        }

        public override PASSFAIL GetSelection(out int startPos, out int len, out string selText)
        {
            startPos = _richTextBox.SelectionStart;
            selText = _richTextBox.SelectedText;

            // The selected text is cut first to AUTOCOMPLETE_HISTORY_BUFFER_LENGTH characters and
            // then at the first line break.
            int count = AUTOCOMPLETE_HISTORY_BUFFER_LENGTH;

            if (selText.Length > count)
            {
                selText = selText.Remove(count);
            }

            // this make another file change event happen - which gets checked so auto-complete will stop after first line 
            int idxR = selText.IndexOf('\n');
            int idxN = selText.IndexOf('\r');

            // For "abc\r\ndef" the two indexes are 4 and 3, so both are found and Min gives 3,
            // leaving "abc" with length 3; when only one is found, Max picks it because the other
            // is -1.
            if ((idxR >= 0) || (idxN >= 0))
            {
                if ((idxR >= 0) && (idxN >= 0))
                {
                    count = Math.Min(idxR, idxN);
                }
                else
                {
                    count = Math.Max(idxR, idxN);
                }
                selText = selText.Remove(count);
            }

            // len reports the trimmed text's length and may be shorter than the real selection;
            // startPos is never changed.
            len = selText.Length;

            return PASSFAIL.PASS;
        }

        public override void SetSelection(int startPos, int len, string selText)
        {
            // endpos is the index of the last character; the selection's end has to lie at or
            // before it.
            int endpos = _richTextBox.Text.Length - 1;

            /* does nothing if parameters are not valid */
            if (startPos == AshUtil.MinMaxInt(0, startPos, endpos) &&
                (len >= 0) &&
                (startPos + len) == Math.Min(startPos + len, endpos))
            {
                _richTextBox.Select(startPos, len);
                string matchtext = _richTextBox.SelectedText;

                // If the text now at that position differs from selText, compared
                // case-sensitively, only the caret is placed at startPos and nothing stays
                // selected.
                if (!AshUtil.StrEqualsCaseSensitive(selText, matchtext))
                {
                    _richTextBox.SelectionLength = 0;
                }
            }
        }

        public override void Focus()
        {
            // Control.Select gives the text box input focus.
            _richTextBox.Select();
        }

        public override void Close()
        {
            // Removes exactly the handlers the constructor added to shared main-form items, so
            // they stop firing for this tab.
            _form.appMenuEditSelectAll.Click -= SelectAll;

            _form.appMenuEditUndo.Click -= HandleUndoRedoClick;
            _form.appMenuEditRedo.Click -= HandleUndoRedoClick;

            _form.appMenuEditFind.Click -= HandleFind;
            _form.appMenuEditReplace.Click -= HandleReplace;
            _form.appMenuEditFindRepeat.Click -= HandleFindAgain;

            _form.appMenuEditCut1.Click -= HandleCut;
            _form.appMenuEditCut2.Click -= HandleCut;

            _form.appMenuEditCopy1.Click -= HandleCopy;
            _form.appMenuEditCopy2.Click -= HandleCopy;

            _form.appMenuEditPaste1.Click -= HandlePaste;
            _form.appMenuEditPaste2.Click -= HandlePaste;

            _form.toggleMixedAsmToolStripMenuItem.Click -= HandleToggleMixedAsmClick;

            _form.appMenuEditGotoLine.Click -= HandleGotoLineNum;

            _form.appMenuBkpntsToggle.Click -= HandleLineInfoEvent;
            _form.toggleBreakpointToolStripMenuItem.Click -= HandleLineInfoEvent;
            _form.toolStripBtnToggleBkpnt.Click -= HandleLineInfoEvent;

            _form.appMenuEditBookmarkToggle.Click -= HandleLineInfoEvent;

            _searchPictureBox.DoubleClick -= HandleFind;
            _searchPictureBox.Click -= HandleMarkerSearchClick;

            // Each sidebar's image is disposed with its box, and the field is set to null
            // afterwards.
            if (_searchPictureBox != null)
            {
                if (_searchPictureBox.Image != null)
                {
                    _searchPictureBox.Image.Dispose();
                }
                _searchPictureBox.Dispose();
            }
            _searchPictureBox = null;

            _markerPictureBox.MouseClick -= HandleMarkersClick;
            _markerPictureBox.Paint -= HandlePaintMarkers;

            if (_markerPictureBox != null)
            {
                if (_markerPictureBox.Image != null)
                {
                    _markerPictureBox.Image.Dispose();
                }
                _markerPictureBox.Dispose();
            }
            _markerPictureBox = null;

            _coveragePictureBox.Paint -= new PaintEventHandler(HandlePaintCoverage);
            _coveragePictureBox.MouseMove -= new MouseEventHandler(HandleMouseMoveCoverage);

            if (_coveragePictureBox != null)
            {
                if (_coveragePictureBox.Image != null)
                {
                    _coveragePictureBox.Image.Dispose();
                }
                _coveragePictureBox.Dispose();
            }
            _coveragePictureBox = null;

            // After Close the text box and all three sidebars are null, so no member that uses
            // them may run again.
            _richTextBox.Dispose();
            _richTextBox = null;

            /* only for destruction */
            _commentExpr = null;
            _commentInsideExpr = null;
            _outerExpr = null;
            _getOneLineExpr = null;
            _lineContExpr = null;

            _preProcCondExpr = null;
            _preProcCondIf0Expr = null;
            _preProcCondEndifExpr = null;

            _findLabelDefExpr = null;
            _labelNameExpr = null;
            _labelListExpr = null;

            _CCout_str = null;

            // Cleanup is always the final step of Close.
            Cleanup();
        }

        public override void ChangeFont()
        {
            // The font is swapped under dirty suppression because formatting the text raises
            // change events.
            _disableChangeIsDirtyCnt++;
            _richTextBox.Font = MainForm.GlobalFont;
            _disableChangeIsDirtyCnt--;

            /* must be done after wrapping of tabs */
            if (_mixedAssembly.IsEnabled)
            {
                ToggleMixedAsm(); // turn off
                ToggleMixedAsm(); // turn back on - refreshes instruction area
            }
            else
            {
                SetSyntaxHighlightDirtyAll(false);
            }
        }

        /* this is the way to go for keywords and code tips - had some problems with constructor inside constructor - resetting values */

        #region Get Source Helpers
        public virtual string[] GetKeywordList(UniversalFileType type)
        {
            // The branch depends on this tab's EditFileType, not on type, which is only passed
            // through to the chosen helper.
            switch (EditFileType)
            {
                case EditableFileType.Source:
                    {
                        return GetKeywordList_source(type);
                    }
                case EditableFileType.Script:
                    {
                        return GetKeywordList_script(type);
                    }
                case EditableFileType.Vector:
                    {
                        return GetKeywordList_vector(type);
                    }
                // Any other editor type gets null, so callers have to handle a missing list.
                default:
                    {
                        return null;
                    }
            }
        }

        #endregion
    }
}

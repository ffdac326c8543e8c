/*
 * Implements one shared find-and-replace window. Static entry points such as Run, RepeatLastSearch
 * and UpdateSearchMarkers first record the active editor through SetCurrentFile, then forward to
 * the single instance held in _this. Find and Replace in one file work directly on the editor's
 * RichTextBox, using a Regex that GetMatchCollection builds from the find text and option boxes.
 * Find in Files first builds a list of files (project tree, open tabs, a directory glob or the
 * current file, plus optional #include targets), then walks that list from a timer in short time
 * slices and writes hit lines to the output window. The option boxes and the four combo-box
 * histories are written to the project XML and read back from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace DevTool
{
    public class TextSearchDlg : Form
    {
        /// <summary>
        /// Caps on a multi-file search: the file list is cut to MAX_SEARCH_FILES entries, and
        /// output stops once MAX_FOUND_SEARCH_LINES hit lines have been written.
        /// </summary>
        private const int MAX_SEARCH_FILES        = 1000000;
        private const int MAX_FOUND_SEARCH_LINES  = 10000;
        /// <summary>
        /// The timer fires every 50 ms and each tick works for about 45 ms at most, checked after
        /// each scanned line. The rest of each period lets the UI handle input such as the Stop
        /// Find click.
        /// </summary>
        private const int SEARCH_LOOP_INTERVAL_MS = 50;
        private const int SEARCH_LOOP_DURATION_MS = 45;

        /// <summary>
        /// Search-loop state kept between timer ticks: the file list, the index of the file being
        /// searched, and the character offset in that file's text where the next tick resumes its
        /// line scan.
        /// </summary>
        private List<FileName>  _fileNameList;
        private int             _currentFileNameIndex;
        private int             _currentFileTextIndex;
        /// <summary>
        /// Totals for the whole multi-file run: hit lines written and matches counted.
        /// RunInMultipleFiles resets both, and the closing summary line reports them.
        /// </summary>
        private int             _linesCount;
        private int             _foundCount;
        /// <summary>
        /// Flags gathered while the file list is built or the search runs. SearchLoop turns them
        /// into warning lines after the last file.
        /// </summary>
        private bool            _isMaxSearchFilesHit;
        private bool            _isMaxSearchLines;
        private bool            _isAnyNotSearchableIncludeFiles;
        private bool            _anyIncludeFileNoExist;
        /// <summary>
        /// Re-entrancy guard. It is set while a tick is scanning, so any tick raised during that
        /// work returns at once. It is cleared when a tick yields or the loop ends.
        /// </summary>
        private bool            _isInLoop;
        /// <summary>
        /// Per-file state that InitializeNewFileSearch resets: matches reported so far, whether
        /// text and matches still need loading, the cached matches and text, the mixed-assembly and
        /// viewable flags, and the 1-based number of the next line to scan.
        /// </summary>
        private int             _fileMatchCnt;
        private bool            _startNewFile;
        private MatchCollection _searchMatches;
        private string          _foundText;
        private bool            _isMixedAsm;
        private bool            _isViewable;
        private int             _lineNum;
        /// <summary>
        /// _findAllInProgess turns the Next button into a stop button. That button sets
        /// _cancelFindAll, and the next tick checks it. The two saved fields hold Next's state so
        /// CleanupAndEndSearchLoop can put it back.
        /// </summary>
        private bool            _findAllInProgess;
        private bool            _cancelFindAll;
        private bool            _nextBtnEnableStatus;
        private bool            _nextBtnVisibleStatus;

        /// <summary>
        /// The Windows Forms timer raises Tick on the UI thread, so SearchLoop can touch controls
        /// directly. _lineRegex matches one line together with its \n or \r\n terminator. A final
        /// line with no terminator is not matched; the scan handles it separately.
        /// </summary>
        private System.Windows.Forms.Timer _searchLoopTimer = new System.Windows.Forms.Timer();
        private Regex _lineRegex = new Regex(".*\r?\n|\r", RegexOptions.CultureInvariant);

        /// <summary>
        /// These are static so the mode and the active file persist across the static entry points.
        /// _lastEditableFile lets Run react only when the active file changes.
        /// _lastCheckedMultiFileBtn restores the last multi-file scope. _this is the one dialog
        /// instance and stays null until the constructor runs.
        /// </summary>
        private static Operation     _operation                = Operation.Find;
        /// <summary>
        /// While false, SetCurrentFile ignores every call; RunInMultipleFiles clears it while the
        /// output window is cleared and brought forward.
        /// </summary>
        private static bool          _editableFileChangeEnable = true;
        private static EditableFile  _editableFile             = null;
        private static EditableFile  _lastEditableFile         = null;
        private static RadioButton   _lastCheckedMultiFileBtn  = null;
        private static TextSearchDlg _this                     = null;

        /// <summary>
        /// Registers this instance as the one every static entry point forwards to; before this
        /// runs, those entry points only record state or return.
        /// </summary>
        public TextSearchDlg()
        {
            InitializeComponent();
            _this = this;
            DiagnosticTest();
        } // constructor

        //***************************************************************
        public static void PrepareSearch(EditableFile ef)
        {
            // Records the active file even when the dialog does not exist yet, so the first Run
            // already knows which editor to use.
            SetCurrentFile(ef);
            
            if (_this == null)
                return;

            _this.PrepareSearch();
        } // PrepareSearch()

        //***************************************************************
        private void PrepareSearch()
        {
            // A find text the user already typed is left alone. Only an empty box takes the newest
            // history entry, which PushComboBoxText keeps at index 0.
            try
            {
                string searchText = findComboBox.Text;
                if ((searchText != null) && (searchText.Length > 0))
                    return;

                if (findComboBox.Items.Count > 0)
                    findComboBox.SelectedItem = findComboBox.Items[0];

                searchText = findComboBox.Text;
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 786006078);
            }
        } // PrepareSearch()

        //***************************************************************
        public static void SetCurrentFile(EditableFile ef)
        {
            // Returns early when changes are disabled or the same editor is passed again, so
            // repeated calls from the editor leave the window and its owner unchanged.
            try
            {
                if (!_editableFileChangeEnable)
                    return;

                if (ReferenceEquals(_editableFile, ef))
                    return;

                _editableFile = ef;

                string strFileName = "None";
                if (_editableFile != null)
                {
                    if (_this != null)
                    {
                        // Makes the top-level form that hosts the file's tab page the dialog's
                        // owner, so the dialog stays above that form. Owner is assigned only when
                        // it differs.
                        Form currForm    = _editableFile._tabPage.FindForm();

                        if (!ReferenceEquals(_this.Owner, currForm))
                        {
                            _this.Owner = currForm;
                        } // if                      
                    } // if

                    FileName fileName = _editableFile.GetFileName();

                    // The status bar shows 'File: None' when the file has no valid name.
                    if (fileName.IsValidName())
                        strFileName = fileName.PrettySmallName;

                   if (_this != null)
                       _this.statusBarLabel.Text = "File: " + strFileName;
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2727077318);
            }
        } // SetCurrentFile()

        //***************************************************************
        //***************************************************************
        public enum Operation {Find, FindInFiles, Replace}
        public enum UpdateSearchText {Yes, No}

        //***************************************************************
        public static void Run(Operation op, EditableFile ef, UpdateSearchText updateSearchText)
        {
            // The mode is stored before the dialog check, so a Run call made before the dialog
            // exists still sets the mode that ShowHideAll uses later.
            _operation = op;

            SetCurrentFile(ef);
            if (_this == null)
                return;

            _this.Run(updateSearchText);
        } // Run()

        //***************************************************************
        private void Run(UpdateSearchText updateSearchText)
        {   
            try
            {
                // Acts only when the active file changes: a script or vector file ticks the
                // matching project-search box, so a later project search covers that kind of file.
                // Staying in the same file keeps whatever the user set.
                if (_editableFile != null)
                {
                    if (!ReferenceEquals(_editableFile, _lastEditableFile))
                    {
                        if (_editableFile.EditFileType == EditableFile.EditableFileType.Script)
                            scriptsChkBox.Checked = true;
                        if (_editableFile.EditFileType == EditableFile.EditableFileType.Vector)
                            vectorsChkBox.Checked = true;
                    }

                    _lastEditableFile = _editableFile;
                }

                // The dialog is moved before it is shown, so it first appears away from the editor
                // text.
                MoveAwayFromSelection();

                if (!Visible)
                    Show();

                ShowHideAll();

                // Seeds both combo boxes from the editor: the current selection, or if nothing is
                // selected, the range GetExpandedSelection returns. That range is also selected in
                // the editor so the user sees what was taken. An empty result changes nothing,
                // because PushComboBoxText ignores invalid strings.
                if ((updateSearchText == UpdateSearchText.Yes) && (_editableFile != null))
                {
                    RichTextBox richTextBox = _editableFile.RichTextBox;
                    string      selectText  = richTextBox.SelectedText;

                    if (selectText.Length <= 0)
                    {
                        int selectPosn;
                        int selectLen;
                        _editableFile.GetExpandedSelection(out selectPosn, out selectLen, null);
                        if (selectLen > 0)
                        {
                            richTextBox.SelectionStart  = selectPosn;
                            richTextBox.SelectionLength = selectLen;
                            selectText = richTextBox.SelectedText;
                        } // if
                    } // if

                    PushComboBoxText(findComboBox, selectText);
                    PushComboBoxText(replaceComboBox, selectText);
                }

                findComboBox.Select();
                
                // Re-highlights every match of the new find text in the whole file.
                if (_editableFile != null)
                {
                    UpdateSearchMarkers(_editableFile.RichTextBox.Text, _editableFile);
                    _editableFile.SetMarkersAndUpdate(true);
                } // if

                findComboBox.Focus();
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2537098687);
            }
        } // Run()

        //***************************************************************
        public static void RepeatLastSearch(EditableFile ef)
        {
            // Makes ef current first, so F3-style repeats search the editor the key was pressed
            // in.
            SetCurrentFile(ef);

            if (_this == null)
                return;

            _this.RepeatLastSearch();
        } // RepeatLastSearch

        //***************************************************************
        private void RepeatLastSearch()
        {
            // In Replace mode a repeat reopens the dialog without re-reading the selection.
            // Otherwise it searches again for the current text, or shows the dialog when there is
            // nothing to search for.
            if (_operation == Operation.Replace)
            {
                Run(_operation, _editableFile, UpdateSearchText.No);
                return;
            }

            if (findComboBox.Text.Length > 0)
            {
                RunOnce();
            } // if
            else
            {
                Run(UpdateSearchText.No);
            } // if
        } // RepeatLastSearch()

        //***************************************************************
        private void ShowHideAll()
        {   
            try
            {
                // Setting Checked raises CheckedChanged, so HandleScopeBtnChange may run
                // ShowHideAll again from inside this call; the nested call sets a button that is
                // already checked, which raises no further event. Find and Replace force the
                // current-file scope. Find in Files restores the last multi-file scope, defaulting
                // to project files.
                if ((_operation == Operation.Find) || (_operation == Operation.Replace))
                    currentFileBtn.Checked = true;
                else if (_lastCheckedMultiFileBtn != null)
                    _lastCheckedMultiFileBtn.Checked = true;
                else
                    filesInProjectBtn.Checked = true;

                bool isAnyReplace = IsAnyReplace();
                replaceLabel.Visible     = isAnyReplace;
                replaceComboBox.Visible  = isAnyReplace;
                replaceAllBtn.Visible    = isAnyReplace;
                smartReplaceChkBox.Visible = isAnyReplace;

                // Next, Replace and the current-file scope need an open editor, so they are hidden
                // without one. Next is disabled in Find in Files mode, where Enter and Find All
                // start the search.
                nextBtn.Visible = (_editableFile != null);
                nextBtn.Enabled = (_operation != Operation.FindInFiles);
                currentFileBtn.Visible = (_editableFile != null);
                replaceBtn.Visible = (_editableFile != null);

                // 'List None Found' is shown only when more than one file can be searched. The
                // directory, file-type and project-only options appear only with their own scope.
                listNoneFoundChkBox.Visible = (!currentFileBtn.Checked || includedFilesChkbox.Checked);
                directoryComboBox.Visible   = filesInDirectoryBtn.Checked;
                subDirectoriesChkBox.Visible = filesInDirectoryBtn.Checked;
                fileTypesLabel.Visible      = filesInDirectoryBtn.Checked;
                fileTypesComboBox.Visible   = filesInDirectoryBtn.Checked;
                refFolderChkBox.Visible     = filesInProjectBtn.Checked;
                scriptsChkBox.Visible       = filesInProjectBtn.Checked;
                vectorsChkBox.Visible       = filesInProjectBtn.Checked;

                includedFilesChkbox.Visible = !IsAnyReplace();

                // The title follows the mode; an unmatched mode gives an empty title, which is
                // reported.
                Text = (_operation == Operation.Find)            ? "Find Text" :
                       (_operation == Operation.FindInFiles)     ? "Find Text in Multiple Files" :
                       (_operation == Operation.Replace)         ? "Find and Replace Text" : "";
                if (!AshUtil.IsValidStr(Text))
                    Gasket.Bug("Missing title support, search files dialog");
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2051100789);
            }
        } // ShowHideAll()

        //***************************************************************
        private Rectangle GetScreenRect(Control c)
        {   
            // Takes the screen position of the control's client point (1,1) and the control's
            // outer size. If the conversion throws, the fixed 600 by 300 rectangle at (1,1) is
            // returned, so callers still get a usable value.
            Rectangle screenRect = new Rectangle(1, 1, 600, 300);
            try
            {   
                Point controlLocation = new Point(1, 1);
                Point screenLocation = c.PointToScreen(controlLocation);
                screenRect = new Rectangle(screenLocation.X, screenLocation.Y, c.Width, c.Height);
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 1488318663);
            }
            return screenRect;
        } // GetScreenRect()

        //***************************************************************
        private void MoveAwayFromSelection()
        {   
            // Don't cover the text with the 'find and replace screen
            
            try
            {
                if (_editableFile == null)
                    return;

                if (_editableFile._tabPage == null)
                    return;

                // First keeps the dialog on the monitor that shows the tab page, then moves it
                // only if it overlaps the editor's tab control.
                AshUtil.BoundInMonitor(this, _editableFile._tabPage);

                Control tabControl          = _editableFile._tabPage.Parent;
                Point   tabControlScreenPt  = tabControl.PointToScreen(tabControl.Location);
                Point   tabControlScreenPt2 = tabControlScreenPt + tabControl.Size;
                Rectangle tabControlRect    = GetScreenRect(tabControl);
                Rectangle screenRect        = GetScreenRect(this);
                if (!AshUtil.AreOverlappingRectangles(tabControlRect, screenRect))
                    return;

                Screen     currScreen = Screen.FromPoint(tabControl.PointToScreen(Point.Empty));
                if (currScreen == null)
                    return;

                Form formParent = _editableFile._tabPage.FindForm();
                if (formParent == null)
                    return;

                Point pt = formParent.Location;

                // Prefers a spot right of the tab control. If the dialog would pass the right edge
                // of that screen, it goes to the left instead; if that passes the left edge, x
                // becomes the screen width minus the dialog width. The top lines up with the tab
                // control.
                int x = tabControl.Right + tabControlScreenPt.X;
                int screenRight = pt.X + formParent.Width;

                if (x + Width > currScreen.Bounds.Right)
                {
                    x = tabControlScreenPt.X - this.Width;
                    if (x < currScreen.Bounds.Left)
                        x = currScreen.Bounds.Width - this.Width;
                } // if

                int y = tabControl.Top + tabControlScreenPt.Y;
                Location = new Point(x, y);
                
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2388229006);
            }
        } // MoveAwayFromSelection()

        //***************************************************************
        private bool IsAnyReplace()
        {
            return (_operation == Operation.Replace);
        } // IsAnyReplace()

        //***************************************************************
        private bool IsMultipleFiles()
        {
            return (_operation == Operation.FindInFiles);
        } // IsMultipleFiles()

        //***************************************************************
        private PASSFAIL CheckFindThisTextAndWarn()
        {
            // Empty or invalid find text warns the user and returns FAIL, so callers stop before
            // building a Regex.
            PASSFAIL passFail = PASSFAIL.PASS;

            if (!AshUtil.IsValidStr(findComboBox.Text))
            {
                Gasket.Warning("There must be valid text in the 'Find this' combo box");
                passFail = PASSFAIL.FAIL;
            } // if

            return passFail;
        } // CheckFindThisTextAndWarn()

        //***************************************************************
        private MatchCollection RunOnce()
        {
            // Finds the next match after the editor selection, selects it and reports its number.
            // Returns the file's whole match list. Returns null when the find text is invalid, the
            // user declines to stop the simulation, the search is multi-file, or the pattern does
            // not compile.
            MatchCollection ret = null;
            if (CheckFindThisTextAndWarn() != PASSFAIL.PASS)
                return ret;

            // Replace edits the file, so the user is asked to end a running simulation first;
            // declining aborts.
            if (IsAnyReplace())
            {
                if (RunMgr.QueryUserTerminateSimulation("Replace Text") != PASSFAIL.PASS)
                    return ret;
            }

            // Find in Files has no single 'next' match, so it starts the timed search and returns
            // null.
            if (IsMultipleFiles())
            {
                RunInMultipleFiles();
                return ret;
            }

            // Single file search

            MainForm.Explain("Unable to find text");

            if ((_operation != Operation.Find) && (_operation != Operation.Replace))
            {
                Gasket.Bug("Only operation 'find in current file' is currently supported");
                return ret;
            }

            PushAllComboBoxes();

            if (_editableFile != null)
            {
                RichTextBox richTextBox = _editableFile.RichTextBox;
                // A null list means an invalid pattern; the method returns before the selection
                // changes.
                ret = GetMatchCollection(richTextBox.Text, 0);
                if (ret == null)
                    return ret;

                int poundCaret          = -1;
                int firstMatchCaret     = -1;
                List<int> lineList      = new List<int>();
                int     startSelPoint   = richTextBox.SelectionStart;
                int     endSelPoint     = startSelPoint + richTextBox.SelectedText.Length;
                int matchCnt = 0;
                int matchCntPound = 0;
                int matchFoundLength = -1;
                // Each match is counted. The first match is kept for wrap-around, and the first
                // match that starts after the selection start and ends after the selection end
                // becomes the next hit. Example: matches at 10, 50 and 90 (length 5) with
                // selection 50-55: 10 and 50 do not start after 50, so 90 is picked and reported
                // as instance 3 of 3.
                foreach (Match match in ret)
                {
                    int lineIndex = richTextBox.GetLineFromCharIndex(match.Index);
                    if (lineList.IndexOf(lineIndex) < 0)
                        lineList.Add(lineIndex);
                    ++matchCnt;
                    if (firstMatchCaret < 0)
                    {
                        firstMatchCaret = match.Index;
                        matchFoundLength = match.Value.Length;
                    } // if

                    if ((match.Index > startSelPoint) && ((match.Index + match.Value.Length) > endSelPoint))
                    {
                        if (poundCaret < 0)
                        {
                            matchCntPound = matchCnt;
                            poundCaret = match.Index;
                            matchFoundLength = match.Value.Length;
                        } // if
                    }  // if
                } // foreach


                // No match at all beeps. A match found only before the selection also beeps and
                // wraps to the first match, reported as instance 1. In the example above with the
                // selection at 90-95, nothing comes later, so the caret wraps to 10.
                if (firstMatchCaret < 0)
                {
                    System.Media.SystemSounds.Beep.Play();
                }
                else if (poundCaret < 0)
                {
                    System.Media.SystemSounds.Beep.Play();
                    poundCaret = firstMatchCaret;
                    matchCntPound = 1;
                }
                // Scrolls before selecting so the hit is on screen, then moves the dialog off the
                // new selection. The line in the message is 1-based.
                if (poundCaret >= 0)
                {
                    int line = richTextBox.GetLineFromCharIndex(poundCaret);
                    _editableFile.ScrollToLine(line);
                    richTextBox.SelectionStart = poundCaret;
                    richTextBox.SelectionLength = matchFoundLength;

                    MoveAwayFromSelection();
                    MainForm.Explain(string.Format("Found text instance {0} of {1} at line {2}", matchCntPound, matchCnt, line+1));
                } // if
            } // if

            return ret;
        } // RunOnce()

        //***************************************************************
        private PASSFAIL WarnIfNoEditableFileOrMixedAssembly()
        {
            // Replace needs a real editor buffer: no active file, or a file in mixed-assembly
            // view, tells the user and returns FAIL.
            if (_editableFile == null)
            {
                Gasket.Info("An editable file must be active to perform this operation");
                return PASSFAIL.FAIL;
            } // if
            
            if (_editableFile.MixedAssemblyView)
            {
                Gasket.Info("This function is not available 'Mixed-Assembly View");
                return PASSFAIL.FAIL;
            } // if

            return PASSFAIL.PASS;
        } // WarnIfNoEditableFileOrMixedAssembly()

        //***************************************************************
        private PASSFAIL WarnIfSearchIncludedFilesInvalid(string operationStr)
        {
            // When the included-files option is on and shown, it is switched off with a notice and
            // the operation goes ahead on the current file; the result is PASS in both branches,
            // so callers continue.
            if (includedFilesChkbox.Checked && includedFilesChkbox.Visible)
            {
                Gasket.Info("Operation '" + operationStr + "' with 'Search Included Files' selected " + Environment.NewLine + "is not allowed. Search of included files is being disabled.");
                includedFilesChkbox.Checked = false;
                return PASSFAIL.PASS;
            } // if

            return PASSFAIL.PASS;
        } // WarnIfSearchIncludedFilesInvalid()

        //***************************************************************
        private void PushAllComboBoxes()
        {   
            // Saves every non-empty box text to its history before a single-file search.
            if (AshUtil.IsValidStr(findComboBox.Text))
                PushComboBoxText(findComboBox, findComboBox.Text);
            if (AshUtil.IsValidStr(replaceComboBox.Text))
                PushComboBoxText(replaceComboBox, replaceComboBox.Text);
            if (AshUtil.IsValidStr(fileTypesComboBox.Text))
                PushComboBoxText(fileTypesComboBox, fileTypesComboBox.Text);
            if (AshUtil.IsValidStr(directoryComboBox.Text))
                PushComboBoxText(directoryComboBox, directoryComboBox.Text);
        } // PushAllComboBoxes()

        //***************************************************************
        private static void PushComboBoxText(ComboBox comboBox, string str)
        {   
            // Keeps a most-recently-used list: the string is added or moved to index 0 and becomes
            // the box text. Example: items [b, a] and pushing a gives [a, b] with text a; pushing
            // c then gives [c, a, b]. The drop-down is widened to the widest item but never
            // narrower than the box, and items past the 20th are dropped from the end. Invalid
            // strings change nothing.
            try
            {
                bool textMatch = true;
                if (AshUtil.IsValidStr(str))
                {
                    if (!comboBox.Items.Contains(str))
                        comboBox.Items.Insert(0, str);

                    if (textMatch)
                    {   
                        if (comboBox.Items.IndexOf(str) != 0)
                        {
                            comboBox.Items.Remove(str);
                            comboBox.Items.Insert(0, str);
                        }
                        comboBox.Text = str;
                    }

                    int longestContent = comboBox.Width;
                    foreach (var item in comboBox.Items)
                    {
                        int textWidth = TextRenderer.MeasureText(item.ToString(), comboBox.Font).Width;
                        if (textWidth > longestContent)
                            longestContent = textWidth;
                    }
                    comboBox.DropDownWidth = longestContent;

                    while (comboBox.Items.Count > 20)
                        comboBox.Items.RemoveAt(comboBox.Items.Count - 1);
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 3137658278);
            }
        } // PushComboBoxText()
        
        //***************************************************************
        private void NextBtn_Click(object sender, EventArgs e)
        {
            // During Find All this button reads 'Stop Find'. A click only sets the cancel flag,
            // and the next timer tick acts on it.
            if (_findAllInProgess)
            {
                _cancelFindAll = true;
                return;
            } // if

            if (WarnIfSearchIncludedFilesInvalid("Next") != PASSFAIL.PASS)
                return;

            RunOnce();
        } // NextBtn_Click()

        //***************************************************************
        private void HandleReplaceBtnClick(object sender, EventArgs e)
        {
            // Replace needs an editable buffer, so a missing file or mixed-assembly view stops
            // here before any text is read.
            if (WarnIfNoEditableFileOrMixedAssembly() != PASSFAIL.PASS)
                return;

            if (WarnIfSearchIncludedFilesInvalid("Replace") != PASSFAIL.PASS)
                return;

            string findStr    = findComboBox.Text;
            string replaceStr = replaceComboBox.Text;

            if (AshUtil.IsValidStr(findStr))
                PushComboBoxText(findComboBox, findStr);

            if (AshUtil.IsValidStr(replaceStr))
            {
                PushComboBoxText(replaceComboBox, replaceStr);
                // Smart-replacement escapes are expanded after the raw text goes into history, so
                // the history keeps what the user typed.
                replaceStr = GetReplacementText();
            } // if

            RichTextBox richTextBox = _editableFile.RichTextBox;

            // Outside Replace mode, the first click only switches the dialog to Replace mode and
            // focuses the replacement box; no text changes.
            if (!IsAnyReplace())
            {
                if ((_operation == Operation.Find) || (_operation == Operation.FindInFiles))
                    _operation = Operation.Replace;
                else if (_operation != Operation.Replace)
                {
                    Gasket.Bug("Unexpected operation, replace btn click");
                    return;
                } // if

                ShowHideAll();
                replaceComboBox.Focus();
                return;
            } // if

            // The selection is replaced only when it equals the find text, with case handled as
            // the Case Sensitive box says. In practice that is the hit the last RunOnce selected;
            // otherwise the click just moves to the next hit. The change is recorded for undo
            // before the edit. The replacement is left selected so RunOnce searches past it.
            string selectedText = richTextBox.SelectedText;
            
            bool matchFoundReplaceSelected = false;
            if (caseSensitiveChkBox.Checked)
                matchFoundReplaceSelected = AshUtil.StrEqualsCaseSensitive(selectedText, findStr);
            else
                matchFoundReplaceSelected = AshUtil.StrEqualsCaseIgnore(selectedText, findStr);

            if (matchFoundReplaceSelected)
            {
                _editableFile.ChangeFromReplace = true;
                _editableFile.RecordRedoUndoReplace(replaceStr);

                // perform replacement
                int selectIndex = richTextBox.SelectionStart;

                richTextBox.SelectedText = replaceStr;
                richTextBox.Select(selectIndex, replaceStr.Length);
            } // if

            RunOnce();
        } // HandleReplaceBtnClick()

        //***************************************************************
        private void HandleReplaceAllClick(object sender, EventArgs ev) 
        {   
            // Replaces every match in one pass and keeps the user's caret, selection and top line
            // where they were relative to the text.
            if (WarnIfNoEditableFileOrMixedAssembly() != PASSFAIL.PASS)
                return;

            if (WarnIfSearchIncludedFilesInvalid("Replace All") != PASSFAIL.PASS)
                return;

            string replaceText = GetReplacementText();

            int replaceTextLength = replaceText.Length;

            RichTextBox richTextBox = _editableFile.RichTextBox;

            int caratRetain    = richTextBox.SelectionStart;
            int selectRetain   = richTextBox.SelectionLength;
            int topLine = _editableFile.GetTopVisibleLine(false);


            // RunOnce returns matches for the text before any replacement, so each match index
            // must be shifted by the total length change of the earlier replacements.
            MatchCollection matches = RunOnce();
            if (matches == null)
                return;

            int matchCount = 0;
            int offset = 0;
            int addToOffset = 0;
            // Example: find 'ab', replace 'xyz', matches at 0 and 5. The first is replaced at 0
            // and the offset becomes 1 (3 - 2). The second is then replaced at 5 + 1 = 6.
            foreach (Match foundMatch in matches)
            {
                int matchIndex    = foundMatch.Index;
                int matchLength   = foundMatch.Value.Length;

                int newOffset     = matchIndex + offset;

                richTextBox.SelectionStart  = newOffset;
                richTextBox.SelectionLength = matchLength;
                addToOffset                 = replaceText.Length - richTextBox.SelectedText.Length;
                offset                     += addToOffset;

                _editableFile.ChangeFromReplace = true;
                _editableFile.RecordRedoUndoReplace(replaceText);

                richTextBox.SelectedText    = replaceText;

                int selectRetainEnd      = caratRetain + selectRetain;

                int matchIndexEnd = newOffset + matchLength;
                 
                // The caret and selection saved before the loop follow the edits. A replaced match
                // that overlaps the saved range makes the replacement the new selection. A match
                // before the caret moves the caret by that replacement's length change.
                bool areOverlapping = ((newOffset < selectRetainEnd) && (matchIndexEnd > caratRetain));

                ++matchCount;

                if (areOverlapping)
                {
                    selectRetain = replaceTextLength;
                    caratRetain  = newOffset;
                }
                else if (newOffset < caratRetain)
                {
                    caratRetain += addToOffset;
                }
            } // foreach

            // Restores the original top line, then the adjusted selection. Setting the selection
            // is guarded in case it falls outside the edited text.
            _editableFile.MakeTopLine(topLine);

            try
            {
                richTextBox.SelectionStart  = caratRetain;
                richTextBox.SelectionLength = selectRetain;
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 1784730028);
            }

        } // HandleReplaceAllClick()
                        
        //***************************************************************
        //***************************************************************
        private void SearchFile_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {   
            // KeyPreview is on, so these keys arrive before the focused control sees them. The
            // find text is read first so the mode switches below can restore it after ShowHideAll.
            string currFindText = findComboBox.Text;

            // Enter or F3 runs the search for the current mode. Find in Files starts the timed
            // search. Otherwise the Replace or Next button is clicked in code, the highlight
            // markers are refreshed, and focus returns to the box the user was typing in.
            if ((e.KeyData == Keys.Return) || (e.KeyCode == Keys.F3))
            {   
                ComboBox boxToRetainFocus = (_operation == Operation.Replace)
                                          ? replaceComboBox
                                          : findComboBox;

                e.Handled = true;
                if (_operation == Operation.FindInFiles)
                {
                    RunInMultipleFiles();
                }
                else if (_editableFile != null)
                {
                    RichTextBox richTextBox = _editableFile.RichTextBox;
                    Button btnToRetainFocus = (_operation == Operation.Replace)
                                            ? replaceBtn
                                            : nextBtn
                                            ;
                    btnToRetainFocus.PerformClick();

                    UpdateSearchMarkers(richTextBox.Text, _editableFile);

                    _editableFile.SetMarkersAndUpdate(true);
                } // if

                Focus();
                ActiveControl = boxToRetainFocus;

            } // if
            else if (e.KeyData == Keys.Escape)
            {
                HideButtonClick(sender, e);
            } // else if
            else if (e.Control && (e.KeyCode == Keys.F))
            {   
                // Ctrl+Shift+F selects Find in Files and Ctrl+F selects Find. Ctrl+H below selects
                // Replace, but only with an editable file that is not in mixed-assembly view.
                if (e.Shift)
                    _operation = Operation.FindInFiles;
                else
                    _operation = Operation.Find;

                ShowHideAll();
                findComboBox.Text = currFindText;
                findComboBox.Focus();
            } // else if
            else if (e.Control && (e.KeyCode == Keys.H))
            {   
                if (WarnIfNoEditableFileOrMixedAssembly() != PASSFAIL.PASS)
                    return;
                
                _operation = Operation.Replace;
                ShowHideAll();
                findComboBox.Text = currFindText;
                replaceComboBox.Focus();
            } // else if

        } // SearchFile_KeyDown()

        //***************************************************************
        private void SearchFile_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                e.Handled = true; // Disable 'ding' sound 
        } // SearchFile_KeyPress()

        //***************************************************************
        private void HandleFindComboBoxSelChanged(object sender, EventArgs e)
        {   
            // Picking an entry from the find history re-highlights the file. SetMarkersAndUpdate
            // gets false while ProjectFile.IsLoading is set.
            if (_editableFile != null)
            {
                RichTextBox richTextBox = _editableFile.RichTextBox;
                string rtfText = richTextBox.Text; // This is no longer used but may be in the future
                
                UpdateSearchMarkers(richTextBox.Text, _editableFile);

                _editableFile.SetMarkersAndUpdate(!ProjectFile.IsLoading);
                findComboBox.Focus();
            } // if
        } // HandleFindComboBoxSelChanged()

        //***************************************************************
        private void HandleDirectoryBtnClick(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description += " Source Code Search Directory";
            // GetAndCleanDirectoryList makes sure the directory box has text, so the folder
            // browser opens at the box's directory.
            FileName fileName = GetAndCleanDirectoryList();
            dlg.SelectedPath = fileName.Read();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Choosing a folder also checks Files in Directory, which through
                // HandleScopeBtnChange switches to Find in Files mode.
                filesInDirectoryBtn.Checked = true;
                string currDir = dlg.SelectedPath;
                PushComboBoxText(directoryComboBox, currDir);
            } // if
        } // HandleDirectoryBtnClick()

        //***************************************************************
        private void HandleScopeBtnChange(object sender, EventArgs e)
        {
            // Each radio change fires twice: once for the button being cleared and once for the
            // one being set. Only the button being set is handled. Any multi-file scope switches
            // to Find in Files and is remembered for ShowHideAll. Going back to the current file
            // returns to Find, while Find and Replace stay as they are.
            RadioButton radBtn = sender as RadioButton;
            if (!radBtn.Checked)
                return;

            if (radBtn == null)
                Gasket.Bug("Invalid button, HandleScopeBtnChange");
            else if (!ReferenceEquals(radBtn, currentFileBtn))
            {
                _lastCheckedMultiFileBtn = radBtn;
                _operation = Operation.FindInFiles;
                MainForm.Explain("Files Search mode is 'Find in Files'");
            } // if
            else if (ReferenceEquals(radBtn, currentFileBtn) && (_operation == Operation.FindInFiles))
            {
                _operation = Operation.Find;
                MainForm.Explain("Files Search mode is 'Find'");
            } // if
            else if (ReferenceEquals(radBtn, currentFileBtn) && (_operation == Operation.Find))
            {}
            else if (ReferenceEquals(radBtn, currentFileBtn) && (_operation == Operation.Replace))
            {}
            else
                Gasket.Bug("Invalid state, Scope Button Change");

            ShowHideAll();

        } // HandleScopeBtnChange()

        //***************************************************************
        private void HandleFindAllBtn(object sender, EventArgs e)
        {
            RunInMultipleFiles();
        } // HandleFindAllBtn()

        //***************************************************************
        private void HideButtonClick(object sender, EventArgs e)
        {
            // Clears the search markers and hides the editor selection. The form is hidden, not
            // closed, so the single instance and its state survive.
            if (_editableFile != null)
            {
                _editableFile.SetMarkersAndUpdate(false);
                _editableFile.RichTextBox.HideSelection = true;
            } // if

            Hide();
        } // HideButtonClick()

        //***************************************************************
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is turned into hiding. While the form has an owner, the owner is reset to
            // the main form before hiding. Without an owner, only a user close is cancelled, so
            // other close reasons let the form close.
            if (Owner != null)
            {
                e.Cancel = true;
                Owner = MainForm.Form;
                HideButtonClick(sender, e);
                return;
            } // if

            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                HideButtonClick(sender, e);
            } // if
        } // HandleFormClosing()

        //***************************************************************
        private void SearchFilesDlg_Load(object sender, EventArgs e)
        {

        } // SearchFilesDlg_Load()

        //***************************************************************
        //***************************************************************
        private void InitializeNewFileSearch()
        {   
            // Resets per-file state before moving to the next file. _lineNum starts at 1 because
            // output lines are numbered from 1. _startNewFile makes the next step load that file's
            // text and matches.
            _currentFileTextIndex = 0;
            _fileMatchCnt = 0;
            _lineNum = 1;

            _startNewFile = true;
            _isMixedAsm = false;
            _isViewable = false;
        }

        //***************************************************************
        private void InitAndStartSearchLoop()
        {
            // Disables Find All and the replace buttons for the run and turns Next into a visible,
            // enabled 'Stop Find' button, saving its previous state. The Tick handler is attached
            // here and detached in CleanupAndEndSearchLoop. Removing it with a new delegate works
            // because delegates for the same instance method compare equal, so handlers do not
            // pile up across runs.
            _findAllInProgess = true;
            _cancelFindAll    = false;
            _isInLoop         = false;

            findAllBtn.Enabled = false;

            _nextBtnEnableStatus  = nextBtn.Enabled;
            _nextBtnVisibleStatus = nextBtn.Visible;
            nextBtn.Text    = "Stop Find";
            nextBtn.Enabled = true;
            nextBtn.Visible = true;

            replaceBtn.Enabled    = false;
            replaceAllBtn.Enabled = false;

            _searchLoopTimer.Tick    += new EventHandler(SearchLoop);
            _searchLoopTimer.Interval = SEARCH_LOOP_INTERVAL_MS;
            _searchLoopTimer.Start();
        } // InitAndStartSearchLoop()

        //***************************************************************
        private void CleanupAndEndSearchLoop()
        {
            // Undoes InitAndStartSearchLoop: buttons come back, Next gets its saved state and
            // text, and the handler is detached before the timer stops.
            _findAllInProgess = false;

            findAllBtn.Enabled    = true;
            replaceBtn.Enabled    = true;
            replaceAllBtn.Enabled = true;

            nextBtn.Enabled = _nextBtnEnableStatus;
            nextBtn.Visible = _nextBtnVisibleStatus;
            nextBtn.Text    = "Next";

            _searchLoopTimer.Tick -= new EventHandler(SearchLoop);
            _searchLoopTimer.Stop();
            _isInLoop = false;
        } // CleanupAndEndSearchLoop()

        //***************************************************************
        private void SearchLoop(object sender, EventArgs e)
        {
            // One timer tick of Find All. It walks _fileNameList from _currentFileNameIndex,
            // writes each hit line to the output window, and returns early when its time slice
            // runs out. The saved file index, text offset, match count and line number let the
            // next tick continue where this one stopped. After the last file it prints warnings
            // and a summary and stops the timer.
            if (_isInLoop)
                return;

            // Cancel is checked only here, between ticks, so a stop takes effect at the next tick.
            if (_cancelFindAll)
            {
                CleanupAndEndSearchLoop();
                OutputWindow.OutputLines("Find All canceled");
                return;
            } // if

            _isInLoop = true;

            while (_currentFileNameIndex < _fileNameList.Count)
            {
                FileName currFileName = _fileNameList[_currentFileNameIndex];
                if (_isMaxSearchLines)
                    break;

                // The name shown in the output window is project relative where possible
                FileName displayFileName = new FileName(currFileName.Read());
                string relativeName = ProjectFile.MakeProjectRelative(currFileName);
                if (AshUtil.IsValidStr(relativeName))
                    displayFileName.Open(relativeName);

                // Text and matches are loaded only at the start of a file. Resumed ticks reuse the
                // cached _foundText and _searchMatches.
                if (_startNewFile)
                    _foundText = GetFileText(currFileName, true, out _isMixedAsm, out _isViewable);

                // A file that cannot be read (GetFileText returned null) is skipped.
                if (_foundText == null)
                {
                    ++_currentFileNameIndex;
                    InitializeNewFileSearch();
                    continue;
                } // if

                if (AshUtil.IsValidStr(_foundText))
                {
                    if (_startNewFile)
                    {
                        // A null match list means the pattern did not compile, so the whole run
                        // ends, since every file would fail the same way.
                        _searchMatches = GetMatchCollection(_foundText, _currentFileTextIndex);
                        if (_searchMatches == null)
                        {
                            CleanupAndEndSearchLoop();
                            return;
                        } // if

                        // A file judged not viewable is not listed line by line. If it has any
                        // match, one line says so and it counts as one found instance, however
                        // many matches it holds.
                        if (!_isViewable)
                        {
                            bool matchFoundNotViewable = false;
                            foreach (Match foreachMatch in _searchMatches)
                            {
                                matchFoundNotViewable = true;
                                break;
                            } // foreach

                            if (matchFoundNotViewable)
                            {
                                ++_foundCount;
                                OutputWindow.OutputLines(displayFileName.Read() + ": match found in non-viewable file");
                            } // if

                            ++_currentFileNameIndex;
                            InitializeNewFileSearch();
                            continue;
                        } // if

                        // _foundCount takes the file's total match count at once, even if the line
                        // cap later stops output part-way through the file.
                        _foundCount += _searchMatches.Count;
                        _startNewFile = false;
                    } // if

                    // Matching lines restart at _currentFileTextIndex, the end of the last line
                    // consumed, so a resumed tick does not report earlier lines again.
                    bool isMoreMatches = (_fileMatchCnt < _searchMatches.Count) && !_isMaxSearchLines;
                    if (isMoreMatches)
                    {
                        // Yield to the UI once the time slice is used up
                        TimeSpan     maxDuration = new TimeSpan(0, 0, 0, 0, SEARCH_LOOP_DURATION_MS);
                        TorveZo stopWatch   = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
                        stopWatch.Start();

                        // matchIndex is the start of the next unreported match in this file.
                        int matchIndex = _searchMatches[_fileMatchCnt].Index;
                        MatchCollection lineMatches = _lineRegex.Matches(_foundText, _currentFileTextIndex);
                        int lastLineNum  = -1;
                        int lineEndIndex = 0;

                        // For each line, every match that starts before the line's end is
                        // consumed, and the line is written once however many matches it holds.
                        // Example: matches at 3 and 7 on a line spanning 0-12 write that line once
                        // and advance _fileMatchCnt by 2.
                        foreach (Match lineMatch in lineMatches)
                        {
                            _currentFileTextIndex = lineMatch.Index + lineMatch.Length;
                            lineEndIndex = _currentFileTextIndex;

                            while (matchIndex < lineEndIndex)
                            {
                                if (lastLineNum != _lineNum)
                                {
                                    string fileTextLine = lineMatch.Value;

                                    // In mixed-assembly view, the view line is passed 0-based to
                                    // the editor's mapping, which returns a file line and possibly
                                    // a second line number, ascLineNum. -1 means there is none.
                                    // Both numbers are shown 1-based. Without an open editor for
                                    // the file, the view line itself is shown.
                                    if (_isMixedAsm)
                                    {
                                        int asmLineNum = _lineNum;
                                        int ascLineNum = -1;
                                        EditableFile ef = TabPageMgr.FindTabPageInfo(TabPageMgr.FindFile(currFileName)) as EditableFile;
                                        if (ef != null)
                                            ef.MixedAssembly.GetFileAndOffsetLineFromViewLine(_lineNum - 1, out asmLineNum, out ascLineNum);

                                        if (ascLineNum == -1)
                                            OutputWindow.OutputLines(displayFileName.Read() + ":" + (asmLineNum + 1) + ": " + fileTextLine);
                                        else
                                            OutputWindow.OutputLines(displayFileName.Read() + ":" + (asmLineNum + 1) + ":" + (ascLineNum + 1) + ": " + fileTextLine);
                                    } // if
                                    else
                                    {
                                        OutputWindow.OutputLines(displayFileName.Read() + ":" + _lineNum + ": " + fileTextLine);
                                    } // else

                                    lastLineNum = _lineNum;
                                    ++_linesCount;

                                    // Reaching the line cap sets _isMaxSearchLines, which ends
                                    // this file's scan and the outer loop.
                                    if (_linesCount >= MAX_FOUND_SEARCH_LINES)
                                        _isMaxSearchLines = true;
                                } // if

                                ++_fileMatchCnt;
                                isMoreMatches = (_fileMatchCnt < _searchMatches.Count) && !_isMaxSearchLines;
                                if (!isMoreMatches)
                                    break;

                                matchIndex = _searchMatches[_fileMatchCnt].Index;
                            } // while

                            if (!isMoreMatches)
                                break;

                            ++_lineNum;

                            // Yields only after a whole line has been processed, once the slice
                            // has passed. _isInLoop is cleared so the next tick resumes.
                            if (stopWatch.Elapsed > maxDuration)
                            {
                                _isInLoop = false;
                                return;
                            } // if
                        } // foreach

                        // A match on the last line, which has no line terminator
                        if (isMoreMatches)
                        {
                            // lineEndIndex is the end of the last terminated line, so everything
                            // after it is the final, unterminated line.
                            string lastLine = _foundText.Remove(0, lineEndIndex);
                            OutputWindow.OutputLines(displayFileName.Read() + ":" + _lineNum + ": " + lastLine);
                            ++_linesCount;
                        } // if
                    } // if
                } // if

                // 'None found in file' is written only for a file with no reported match. It is
                // not written when searching just the current file without includes, nor when List
                // None Found is shown but unchecked.
                if (!((currentFileBtn.Checked && !includedFilesChkbox.Checked) || (listNoneFoundChkBox.Visible && !listNoneFoundChkBox.Checked))
                && (_fileMatchCnt == 0))
                {
                    OutputWindow.OutputLines("None found in file '" + displayFileName.Read() + "' ...");
                } // if

                ++_currentFileNameIndex;
                InitializeNewFileSearch();
            } // while

            // Warnings come from flags set while the list was built or the lines were capped, and
            // are printed once, after the last file.
            if (_anyIncludeFileNoExist)
                OutputWindow.OutputLines("WARNING: Some included files could not be found");

            if (_isAnyNotSearchableIncludeFiles && includedFilesChkbox.Checked && includedFilesChkbox.Visible)
                OutputWindow.OutputLines("WARNING: Some searched files did not suppport search of any '#include <filename>' files");

            if (_isMaxSearchFilesHit)
                OutputWindow.OutputLines("WARNING: Maximum search file count exceeded so some files were skipped");

            if (_isMaxSearchLines)
                OutputWindow.OutputLines("WARNING: Maximum search files exceeded, some files and/or portions of files were skipped");

            // The file count is the size of the list after trimming and include expansion.
            OutputWindow.OutputLines(string.Format("{0} instances found in {1} lines of {2} files {3}", _foundCount, _linesCount, _fileNameList.Count, AshUtil.GetConciseCurrentTime()));

            CleanupAndEndSearchLoop();
        } // SearchLoop()

        //***************************************************************
        private PASSFAIL RunInMultipleFiles()
        {   
            // Builds the file list for the chosen scope, optionally adds included files, then
            // starts the timed search. Both cap flags are reset first so warnings from an earlier
            // run do not repeat.
            _isMaxSearchFilesHit = false;
            _isMaxSearchLines = false;
            if (CheckFindThisTextAndWarn() != PASSFAIL.PASS)
                return PASSFAIL.FAIL;

            // While the output window is cleared and brought forward, SetCurrentFile ignores
            // calls, so the search keeps its editor file instead of switching to the output page.
            _editableFileChangeEnable = false;
            TabPageMgr.BuildOutputClearAndPop();
            _editableFileChangeEnable = true;

            _linesCount = 0;
            _foundCount = 0;

            PushComboBoxText(findComboBox,     findComboBox.Text);
            PushComboBoxText(replaceComboBox,  replaceComboBox.Text);
            PushComboBoxText(directoryComboBox, directoryComboBox.Text);
            PushComboBoxText(fileTypesComboBox, fileTypesComboBox.Text);

            _fileNameList = new List<FileName>();

            if (filesInProjectBtn.Checked)
            {
                GetFilesInProject(_fileNameList);
            }
            else if (openFilesBtn.Checked)
            {
                // TabPageMgr's list of open files replaces the list just created.
                _fileNameList = TabPageMgr.GetOpenFileList();
            }
            else if (filesInDirectoryBtn.Checked)
            {
                // An empty result with sub-directories off offers to turn that option on and
                // search again. The list is still empty, so the second pass does not duplicate
                // entries.
                GetFilesInDirectory(_fileNameList);

                if ((_fileNameList.Count == 0) && (!subDirectoriesChkBox.Checked))
                {
                    DialogResult result = System.Windows.Forms.MessageBox.Show("No files match the file types criteria in the ONLY directory being searched!" + System.Environment.NewLine + System.Environment.NewLine +
                                                                                "Oddly, the 'search sub directories' option is not selected." + System.Environment.NewLine + System.Environment.NewLine + 
                                                                                "Would you like to enable the 'search sub directories' option and try again?", 
                                                                                "Search Subdirectories?", MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {   
                        subDirectoriesChkBox.Checked = true;
                        GetFilesInDirectory(_fileNameList);
                    }
                    else
                    {
                        return PASSFAIL.FAIL;
                    }
                } // if

                if (_fileNameList.Count == 0)
                {
                    Gasket.Info("No files match the file types criteria");
                    return PASSFAIL.FAIL;
                } // if
            } // else if
            else if (currentFileBtn.Checked)
            {
                // The current-file scope still goes through the timed loop, as a list of one file,
                // so included files can be added to it.
                if (_editableFile == null)
                {
                    Gasket.Info("A file must be selected to perform this operation");
                    return PASSFAIL.FAIL;
                }

                FileName tempFileName = new FileName(_editableFile.GetFileName().Read());
                _fileNameList.Add(tempFileName);
            }
            else
            {
                Gasket.Bug("Missing button support, RunInMultipleFiles();");
            } // else

            // Trimming to MAX_SEARCH_FILES sets _isMaxSearchFilesHit, which also skips the include
            // scan below.
            if (ThrottleFiles(_fileNameList) != PASSFAIL.PASS)
                _isMaxSearchFilesHit = true;

               
            // Search included files

            _isAnyNotSearchableIncludeFiles = false;
            _anyIncludeFileNoExist = false;
            // Include expansion looks only at files already in the list, not at the included files
            // themselves. For each file with a searchable suffix, ProjectFile.GetIncludedFiles is
            // tried first; if it fails, the file's text is scanned for #include lines. Files
            // without such a suffix set the warning flag. The loop stops once the found includes
            // plus the list would exceed MAX_SEARCH_FILES.
            if (includedFilesChkbox.Checked && includedFilesChkbox.Visible && !_isMaxSearchFilesHit)
            {
                List<FileName> newIncludesList = new List<FileName>();
                foreach (FileName foreachFileName in _fileNameList)
                {
                    if (!LookupFileInfo.IsSearchableIncludeFileSuffix(foreachFileName))
                        _isAnyNotSearchableIncludeFiles = true;

                    else
                    {
                        PASSFAIL passFail = ProjectFile.GetIncludedFiles(foreachFileName, newIncludesList);
                        
                        if (passFail != PASSFAIL.PASS)
                        {   
                            bool anyIncludeFileNoExist;
                            GetIncludedFilesSimple(foreachFileName, newIncludesList, out anyIncludeFileNoExist);
                            if (anyIncludeFileNoExist)
                                _anyIncludeFileNoExist = true;
                        }

                        if ((newIncludesList.Count + _fileNameList.Count) > MAX_SEARCH_FILES)
                        {
                            _isMaxSearchFilesHit = true;
                            break;
                        } // if
                    } // else
                } // foreach
                FileName.Combine(newIncludesList, _fileNameList);
            } // if

                // The loop starts at the first file with fresh per-file state, so the first tick
                // loads that file.
                _currentFileNameIndex = 0;
                InitializeNewFileSearch();

                InitAndStartSearchLoop();
                return PASSFAIL.FAIL;
        } // RunInMultipleFiles()

        //***************************************************************
        private PASSFAIL GetFilesInDirectory(List<FileName> fileNameList)
        {
            // A directory that does not exist returns FAIL with the list unchanged;
            // RunInMultipleFiles then reports that no files matched.
            PASSFAIL        passFail = PASSFAIL.PASS;
            FileName        dirFileName   = new FileName(directoryComboBox.Text);

            if (!dirFileName.IsDirExist)
                return PASSFAIL.FAIL;

            bool anySearchTypes = false;
            // The file types text is split on semicolons, commas and spaces, and each piece is
            // used as a glob pattern; for example, '*.c,*.h' gives '*.c' and '*.h'. A file matched
            // by two patterns is added once for each pattern.
            string[] strSearchTokens = Regex.Split(fileTypesComboBox.Text, ";|,| ", RegexOptions.CultureInvariant);;

            foreach (string foreachToken in strSearchTokens)
            {
                DirectoryInfo dmtdtDir  = new DirectoryInfo(dirFileName.Read());
                try
                {
                    SearchOption searchSubDirs = subDirectoriesChkBox.Checked ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                    FileInfo[] info = dmtdtDir.GetFiles(foreachToken, searchSubDirs);
                    foreach (FileInfo foreachInfo in info)
                    {
                        FileName fileName = new FileName(foreachInfo.FullName);

                        fileNameList.Add(fileName);
                    } // foreach
                    // anySearchTypes records that at least one pattern ran without error. If none
                    // did, the user is told the file types are not valid; otherwise the file types
                    // text goes into history.
                    anySearchTypes = true;
                } // try
                catch
                {
                    Gasket.Info("Errors encountered searching for files");
                    passFail = PASSFAIL.FAIL;
                } // catch

            } // foreach

            if (!anySearchTypes)
            {
                Gasket.Warning("The 'File Types' is not valid.  Valid types:  *.c,*.h (searches all .c and .h files)");
                passFail = PASSFAIL.FAIL;
            }
            else
            {
                string tempStr = fileTypesComboBox.Text;
                PushComboBoxText(fileTypesComboBox, tempStr);
            } // if

            return passFail;
        } // GetFilesInDirectory()

        //***************************************************************
        private PASSFAIL GetFilesInProject(List<FileName> fileNameList)
        {   
            // Walks each build target's tree: the build folder's code and reference files, the
            // executable node's files, and, if their boxes are ticked, the primary and startup
            // scripts and the vector file. The reference folder is then added once for all
            // targets. AddOneSearchFile drops missing files and duplicates, so a file shared by
            // targets is searched once.
            List<string> projectFileNameList = ProjectFile.GetTargetNameList();
            foreach (string targetName in projectFileNameList)
            {
                TargetRootTreeNode targetNode = ProjectFile.FindTargetStructure(targetName);

                // Files target structure - files
                foreach (TreeNode treeNode in targetNode._folderBuild.Nodes)
                {
                    CodeOrRefFileTreeNode fileNode = treeNode as CodeOrRefFileTreeNode;
                    if (fileNode == null)
                        continue;

                    // For a build-state-machine tool node with exactly one child, the child's file
                    // is searched instead of the node's own file.
                    if (LookupBuildToolInfo.IsBuildStateMachine(fileNode.BuildTool))
                    {
                        if (fileNode.Nodes.Count == 1)
                        {
                            CodeOrRefFileTreeNode outputFileNode = fileNode.Nodes[0] as CodeOrRefFileTreeNode;
                            if (outputFileNode != null)
                                fileNode = outputFileNode;
                        } // if
                    } // if

                    AddOneSearchFile(fileNode.GetFileName(), fileNameList);
                } // foreach

                // Files target structure - dependent/executable node
                foreach (TreeNode treeNode in targetNode._exeTreeNode.Nodes)
                {
                    ProjectTreeNode projTreeNode = treeNode as ProjectTreeNode;
                    if (projTreeNode == null)
                        continue;

                    AddOneSearchFile(projTreeNode.GetFileName(), fileNameList);
                } // foreach

    
                // Scripts target structure
                if (scriptsChkBox.Checked)
                {
                    if (targetNode._primaryScriptTreeNode != null)
                        AddOneSearchFile(targetNode._primaryScriptTreeNode.GetFileName(), fileNameList);

                    if (targetNode._startupScriptTreeNode != null)
                        AddOneSearchFile(targetNode._startupScriptTreeNode.GetFileName(), fileNameList);

                } // if

                // Vector target structure
                if (vectorsChkBox.Checked)
                {
                    if (targetNode._vectorTreeNode != null)
                        AddOneSearchFile(targetNode._vectorTreeNode.GetFileName(), fileNameList);
                } // if
            } // foreach

            // Reference folder structure
            if (refFolderChkBox.Checked)
            {
                foreach (TreeNode treeNode in ProjectFile.FolderRef.Nodes)
                {
                    CodeOrRefFileTreeNode fileNode = treeNode as CodeOrRefFileTreeNode;
                    if (fileNode == null)
                        continue;

                    AddOneSearchFile(fileNode.GetFileName(), fileNameList);
                } // foreach
            } // if


            return PASSFAIL.PASS;
        } // GetFilesInProject()

        //***************************************************************
        private void AddOneSearchFile(string fileNameStr, List<FileName> fileNameList)
        {
            // Ignores invalid names and files that do not exist. FileName.IsSameName detects
            // duplicates, so the list holds each file once.
            if (AshUtil.IsValidStr(fileNameStr))
            {
                FileName fileName = new FileName(fileNameStr);
                if (fileName.IsExist
                && (fileNameList.Find(chk => chk.IsSameName(fileName)) == null))
                {
                    fileNameList.Add(fileName);
                } // if
            } // if
        } // AddOneSearchFile()

        //***************************************************************
        private FileName GetAndCleanDirectoryList()
        {
            // Collect the non existent directories of the combo list

            List<object> directoryStrInvalidList = new List<object>();
            foreach (object foreachStr in directoryComboBox.Items)
            {
                bool directoryValid = true;
                string foreachStrStr = foreachStr as string;
                if (foreachStrStr != null)
                {
                    FileName fileName = new FileName(foreachStrStr);

                    if (fileName.IsDirExist)
                        directoryValid = false;
                }

                if (directoryValid)
                    directoryStrInvalidList.Add(foreachStr);
            } // foreach

            // Setup an initial directory - the project directory

            if (!AshUtil.IsValidStr(directoryComboBox.Text))
            {
                // An empty directory box is filled with the project's directory, without a
                // trailing slash. If that still leaves no valid text, the user's documents folder
                // is used.
                FileName fileName = ProjectFile.GetProjectFileName();
                fileName.StripToDir();
                fileName.RemoveTrailingSlash();
                PushComboBoxText(directoryComboBox, fileName.Read());
            } // if

            // Setup an initial directory - the user documents area

            if (!AshUtil.IsValidStr(directoryComboBox.Text))
            {
                string userDoc  = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                PushComboBoxText(directoryComboBox, userDoc);
            } // if

            // Returns whatever the box now holds; the folder browser starts there.
            FileName ret = new FileName(directoryComboBox.Text);
            return ret;
        } // GetAndCleanDirectoryList()

        //***************************************************************
        private PASSFAIL ThrottleFiles(List<FileName> fileNameList)
        {   
            // Keeps the first MAX_SEARCH_FILES entries. For example, 1,000,005 files lose the last
            // 5 and FAIL is returned, which the caller treats as 'limit hit'.
            int maxSearchFiles = MAX_SEARCH_FILES;

            int removeCount = fileNameList.Count - maxSearchFiles;
            if (removeCount > 0)
            {
                fileNameList.RemoveRange(maxSearchFiles, removeCount);
                return PASSFAIL.FAIL;
            } // if

            return PASSFAIL.PASS;
        } // ThrottleFiles()

        //***************************************************************
        private static string GetFileText(FileName fileName, bool isWarnUserIfNoExist, out bool isMixedAsm, out bool isViewable)
        {
            // Uses the text of an open EditableFile tab when there is one, and otherwise reads the
            // file from disk. A read failure warns the user and returns null, which callers treat
            // as 'skip this file'. isMixedAsm is set only for an open tab whose mixed-assembly
            // view is enabled.
            string foundText = null;

            isMixedAsm = false;

            EditableFile ef = TabPageMgr.FindTabPageInfo(TabPageMgr.FindFile(fileName)) as EditableFile;
            if (ef != null)
            {
                if (ef.MixedAssembly.IsEnabled)
                    isMixedAsm = true;
            }

            if ((TabPageMgr.FindTabPageInfo(TabPageMgr.FindFile(fileName)) != null) && (ef != null))
            {
                foundText = ef.GetText();
            } // if
            else
            {
                // Not opened as a tab page

                try
                {
                    foundText = System.IO.File.ReadAllText(fileName.Read());
                }
                catch
                {
                    string warnStr = "Unable to read the following file:" + Environment.NewLine +
                                        Environment.NewLine +
                                        "    " + fileName.Read() + Environment.NewLine;
                    Gasket.Warning(warnStr);
                } // catch
            }

            // Viewability comes from the extension table, except for executables and object files.
            // Those count as viewable unless a character of 128 or above occurs. In that case its
            // position and up to 200 characters starting 100 before it are printed, and a failed
            // Substring near either end of the text is ignored.
            UniversalFileType uft = LookupFileInfo.GetFileTypeFromExtension(fileName);
            isViewable = LookupFileInfo.IsViewableFile(uft);

            if (LookupFileInfo.IsInternalOrExternalBuildExeFile(uft) && (foundText != null))
            {
                isViewable = true;
                int charIndex = 0;
                foreach (char ch in foundText)
                {
                    if (ch >= 128)
                    {
                        OutputWindow.OutputLines(fileName.Read() + ": found non-ASCII char at " + charIndex);
                        try
                        {
                            string str = foundText.Substring(charIndex-100, 200);
                            OutputWindow.OutputLines(str);
                        }
                        catch {}
                        isViewable = false;
                        break;
                    }
                    ++charIndex;
                }
            }

            return foundText;
        } // GetFileText()
        //***************************************************************
        public static PASSFAIL UpdateSearchMarkers(string textToSearch, EditableFile ef)
        {   
            // Null ef returns FAIL. Otherwise ef becomes the current file, so markers are placed
            // in the editor whose text was passed.
            PASSFAIL returnValue = PASSFAIL.FAIL;
            if (ef != null)
            {
                SetCurrentFile(ef);

                if (_this == null)
                    return returnValue;

                returnValue = _this.UpdateSearchMarkers(textToSearch);
            } // if

            return returnValue;
        } // UpdateSearchMarkers()

        //***************************************************************
        private PASSFAIL UpdateSearchMarkers(string textToSearch)
        {
            PASSFAIL returnValue = PASSFAIL.FAIL;
            try
            {   
                // Removes this file's old search markers, then adds one per match, but only when
                // there are 1 to 99 matches; a more common text leaves the file unmarked. Each
                // marker needs a line and a column. For example, a match at character 57 on a line
                // whose first character is at 50 gets column 7.
                if (_editableFile == null)
                    return returnValue;

                int uniqueFileIndex = _editableFile.UniqueFileIndex;
                LineInfoMgr.RemoveAllLineInfoType(LineInfo.Type.Search, uniqueFileIndex);

                MatchCollection matchCollection = GetMatchCollection(textToSearch, 0);
                if ((matchCollection != null) && (matchCollection.Count > 0) && (matchCollection.Count < 100))
                {
                    // All marker additions happen between PushScreenViewDisableScroll and
                    // PopScreenViewMaybeEnable; a new call that changes the view belongs inside
                    // that pair.
                    _editableFile.PushScreenViewDisableScroll(false);
                    foreach (Match match in matchCollection)
                    {
                        int      matchIndex         = match.Index;
                        int      matchLineStart     = _editableFile.RichTextBox.GetLineFromCharIndex(matchIndex);
                        int      matchLength        = match.Length;
                        int      matchAbsoluteIndex = _editableFile.RichTextBox.GetFirstCharIndexFromLine(matchLineStart);
                        int      matchCharStart     = matchIndex - matchAbsoluteIndex;

                        _editableFile.AddSearchLineInfo(matchLineStart, matchCharStart, matchLength);
                    } // foreach
                    _editableFile.PopScreenViewMaybeEnable();
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 81177211);
            }

            return returnValue;
        } // UpdateSearchMarkers()

        //***************************************************************
        private static PASSFAIL GetIncludedFilesSimple(FileName fileName, List<FileName> fileNameList, out bool anyIncludeFileNoExist)
        {
            // NOTE: this method relies on simple pattern matching and does not account
            // c-source code nuances that would cause this search to fail

            PASSFAIL passFail = PASSFAIL.PASS;
            anyIncludeFileNoExist = false;
            
            // Matches '#include' at the start of the text or right after a line break, then
            // whitespace and a name in quotes or angle brackets, captured as group 'include'. For
            // example, '#include <stdio.h>' yields 'stdio.h'. Leading spaces before '#' are not
            // matched. The line-break alternatives are needed because without Multiline, ^ matches
            // only at the start of the text.
            string includeFileNameRegExStr = "(^|\\r\\n|\\r|\\n)\\#include[\\s]+((\"(?<include>.*)\")|(<(?<include>.*)>))";
            
            Regex includeFileRegEx = new Regex(
                        includeFileNameRegExStr,
                        RegexOptions.CultureInvariant);

            try
            {   
                // A full path is required because include names are resolved relative to this
                // file's location.
                if (!fileName.IsFullPathIncluded())
                {
                    Gasket.Bug("Partially qualified filename, GetIncludedFilesSimple()");
                    return PASSFAIL.FAIL;
                }

                if (!fileName.IsExist)
                    return PASSFAIL.FAIL;

                // Get Text from file
                bool isMixedAsm;
                bool isViewable;
                string currFileText = GetFileText(fileName, true, out isMixedAsm, out isViewable);

                if (currFileText == null)
                    return PASSFAIL.FAIL;

                MatchCollection includeMatchCollecton = includeFileRegEx.Matches(currFileText);

                // Find the #include statements
                foreach (Match foreachMatch in includeMatchCollecton)
                {
                    // Create a fileName object and do a relative path lookup
                    string str = foreachMatch.Groups["include"].Value;
                    FileName fileNameSearch = new FileName(str);
                    // RemoveRelativePath resolves the include name against the including file.
                    // Only resolved names that exist are added; a resolved name that does not
                    // exist sets anyIncludeFileNoExist.
                    PASSFAIL passFailLookup = fileNameSearch.RemoveRelativePath(fileName, fileNameSearch);

                    // If the include file is found add it to the output list
                    if (passFailLookup == PASSFAIL.PASS)
                    {   
                        // Paranoia - the include file should only be added if it exists
                        if (fileNameSearch.IsExist)
                            fileNameList.Add(fileNameSearch);
                        else
                            anyIncludeFileNoExist = true;
                    } // if
                } // foreach
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 975374770);
            }

            return passFail;
        } // GetIncludedFilesSimple()

        //***************************************************************
        public static MatchCollection GetMatchCollection(string textToSearch, int startIndex)
        {   
            // Builds the Regex from the dialog's current settings on every call: case-insensitive
            // unless Case Sensitive is ticked. In plain-text mode, UnLiteralize escapes the find
            // text and adds word boundaries for Whole Word, so Whole Word has no effect in regex
            // mode. Returns null when the dialog does not exist, when the pattern does not compile
            // (after a message box), or when matching throws. Matching starts at startIndex.
            MatchCollection ret = null;

            if (_this != null)
            {   
                RegexOptions regexOption =  _this.caseSensitiveChkBox.Checked
                                         ? RegexOptions.CultureInvariant
                                         : (RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

                
                string strReg = _this.findComboBox.Text;
                int textToSearchLen = _this.findComboBox.Text.Length;

                if (!_this.regularExpressionChkBox.Checked)
                    strReg = UnLiteralize(strReg, _this.wholeWordChkBox.Checked);
                
                Regex regEx;
                try
                {
                    regEx = new Regex(strReg, regexOption);
                }
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Invalid regular expression");
                    return ret;
                }
                

                try
                {
                    ret = regEx.Matches(textToSearch, startIndex);
                }
                catch (Exception ex)
                {
                    Gasket.Bug(ex, 3848698874);
                }
            } // if

            return ret;


        } // GetMatchCollection()

        //***************************************************************
        private static string UnLiteralize(string expr, bool enforceWholeWord)
        {
            // Escapes regex metacharacters with a backslash. For whole-word search, it wraps the
            // span from the first to the last letter, digit or underscore in \b. Example: '(x)'
            // becomes '\(x\)', and with Whole Word '\(\bx\b\)', so the boundaries sit inside the
            // escaped brackets. 'a.b' with Whole Word becomes '\ba\.b\b'. Text with no letter,
            // digit or underscore gets no boundaries.
            int idxStart = -1;
            int idxEnd = -1;

            char[] regExChar = new char[] { '\\', '^', '$', '*', '+', '?', '.', '|', '{', '[', '(', ')' };

            String result = "";

            foreach (char ch in expr)
            {
                bool isCharFormatted = ch == '_' || char.IsLetterOrDigit(ch);
                bool convert = false;

                foreach (char regExEntry in regExChar)
                {
                    if (ch == regExEntry)
                        convert = true;
                }

                if (convert)
                    result += "\\" + ch;
                else
                    result += ch;

                if (isCharFormatted)
                {
                    // idxStart and idxEnd are positions in the escaped result, not in expr, so the
                    // \b insertion lands correctly after escapes have lengthened the text.
                    int idxCurr = result.Length;

                    if (idxStart < 0)
                        idxStart = idxCurr - 1;

                    idxEnd = idxCurr;
                } // if
            } // foreach

            try
            {
                if (enforceWholeWord && (idxStart >= 0))
                {
                    String beginText = result.Substring(0, idxStart);
                    String textToWholeWord = result.Substring(idxStart, idxEnd - idxStart);
                    String lastText = result.Substring(idxEnd);
                    result = beginText + "\\b" + textToWholeWord + "\\b" + lastText;
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 1316933641);
            } // catch

            return result;
        } // UnLiteralize() 

        //***************************************************************
        private string GetReplacementText()
        {
            // Escape conversion applies only when Smart Replacement is both ticked and visible,
            // and it is visible only in Replace mode.
            string ret = replaceComboBox.Text;
            
            if (smartReplaceChkBox.Checked && smartReplaceChkBox.Visible)
                ret = ConvertTabAndCr(ret);
            
            return ret;
            
        } // GetReplacementText()

        //***************************************************************
        private static string ConvertTabAndCr(string startStr)
        {
            // Splits on backslashes. A token that follows an escaping backslash has a leading 't'
            // turned into a tab or a leading 'n' into Environment.NewLine; any other token keeps
            // its backslash. Example: backslash-t backslash-t Happy splits into '', 't', 'tHappy'
            // and gives TAB TAB Happy. 'a', two backslashes, 'nb' splits into 'a', '', 'nb' and
            // gives 'a', one backslash, 'nb'.
            string[] tokenList = startStr.Split('\\');
            string convertStr = "";
            bool foundGrantSlash = false;
            bool first = true;
            foreach (string foreachToken in tokenList)
            {
                if (foundGrantSlash)
                {
                    if (foreachToken.Length == 0)
                    {
                        convertStr += "\\";
                    }
                    else if ((foreachToken.Length > 0) && (foreachToken[0] == 't'))
                    {
                        convertStr += "\t" + foreachToken.Remove(0,1);
                    }
                    else if ((foreachToken.Length > 0) && (foreachToken[0] == 'n'))
                    {
                        convertStr += Environment.NewLine + foreachToken.Remove(0,1);
                    }
                    else
                    {
                        convertStr += "\\" + foreachToken;
                    }
                }
                else
                {
                    convertStr += foreachToken;
                }
                // foundGrantSlash marks the next token as preceded by an escaping backslash. It is
                // true after any non-empty token and after an empty first token (text that starts
                // with a backslash). It is false after an empty token elsewhere, which is the
                // doubled-backslash case.
                foundGrantSlash = ((foreachToken.Length != 0) || (first && (foreachToken.Length == 0)));
                first = false;
            } // foreach

            return convertStr;
        } // ConvertTabAndCr()

        //***************************************************************
        private static PASSFAIL DiagnosticTest()
        {   
            // Self-check run from the constructor. It feeds ConvertTabAndCr five strings covering
            // doubled tab escapes, escaped backslashes, a newline escape, a single tab escape and
            // plain text, and compares each with its expected output. It then runs the include
            // scan on a fixed file path.
            PASSFAIL passFail = PASSFAIL.PASS;
            string str1    = "\\t\\tHappy";
            string str1Gold = "\t\tHappy";
            if (ConvertTabAndCr(str1) != str1Gold)
                passFail = PASSFAIL.FAIL;

            string str2    = "Happy \\\\to be a \\\\nome abcdefghijklmnopqrstuvwxyz";
            string str2Gold = "Happy \\to be a \\nome abcdefghijklmnopqrstuvwxyz";
            if (ConvertTabAndCr(str2) != str2Gold)
                passFail = PASSFAIL.FAIL;

            string str3     = "Happy to be a \\nome abcdefghijklmnopqrstuvwxyz";
            string str3Gold = "Happy to be a " + Environment.NewLine + "ome abcdefghijklmnopqrstuvwxyz";
            if (ConvertTabAndCr(str3) != str3Gold)
                passFail = PASSFAIL.FAIL;

            string str4     = "Happy \\to be a nome abcdefghijklmnopqrstuvwxyz";
            string str4Gold = "Happy \to be a nome abcdefghijklmnopqrstuvwxyz";
            if (ConvertTabAndCr(str4) != str4Gold)
                passFail = PASSFAIL.FAIL;

            string str5     = "Happy to be a nome abcdefghijklmnopqrstuvwxyz";
            string str5Gold = "Happy to be a nome abcdefghijklmnopqrstuvwxyz";
            if (ConvertTabAndCr(str5) != str5Gold)
                passFail = PASSFAIL.FAIL;

            // Test 'GetIncludedFilesSimple'
            List<FileName> _testFileNameList = new List<FileName>();
            bool anyIncludeFileNoExist;
            // The fixed path is made absolute on this system (a drive-letter path is relative
            // where paths have no drive letters), so the scan only finds the file missing.
            FileName testFileName = new FileName("C:\\CdMtdt\\DemoETpuSet2_EngineDemo\\ETEC_fs_func_set.c");
            testFileName.MakeAbsolutePath();
            GetIncludedFilesSimple(testFileName, _testFileNameList, out anyIncludeFileNoExist);

            return passFail;
        } // DiagnosticTest()

        //***************************************************************
        //***************************************************************
        public static void SaveProject(System.Xml.XmlTextWriter writer)
        {
            // Each ticked option is written as an attribute with the value 'true', and unticked
            // options are omitted. RestoreProject treats any present attribute as ticked. The four
            // histories follow as child elements.
            try
            {
                if (_this != null)
                {
                    if (_this.caseSensitiveChkBox.Checked)
                        writer.WriteAttributeString("case", "true");

                    if (_this.wholeWordChkBox.Checked)
                        writer.WriteAttributeString("word", "true");

                    if (_this.regularExpressionChkBox.Checked)
                        writer.WriteAttributeString("regex", "true");

                    if (_this.includedFilesChkbox.Checked)
                        writer.WriteAttributeString("include", "true");

                    if (_this.subDirectoriesChkBox.Checked)
                        writer.WriteAttributeString("sub_dirs", "true");

                    if (_this.refFolderChkBox.Checked)
                        writer.WriteAttributeString("ref_folder", "true");

                    if (_this.scriptsChkBox.Checked)
                        writer.WriteAttributeString("scripts", "true");

                    if (_this.vectorsChkBox.Checked)
                        writer.WriteAttributeString("vectors", "true");

                    if (_this.smartReplaceChkBox.Checked)
                        writer.WriteAttributeString("smart_replace", "true");

                    if (_this.listNoneFoundChkBox.Checked)
                        writer.WriteAttributeString("list_none_found", "true");
                   
                    SaveProjectComboBox(writer, _this.findComboBox, "find");
                    SaveProjectComboBox(writer, _this.replaceComboBox, "replace");
                    SaveProjectComboBox(writer, _this.directoryComboBox, "directory");
                    SaveProjectComboBox(writer, _this.fileTypesComboBox, "file_types");
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2363835872);
            }
        } // SaveProject()

        //***************************************************************
        public static void RestoreProject(System.Xml.XmlReader reader)
        {
            try
            {
                // Order matters: the project directory and default file types are pushed before
                // the saved entries, and Items.Add appends those after them, so the defaults head
                // the lists.
                if (_this != null)
                {   
                    // This ensures that the project dir is the first on the list
                    FileName fileName = MainForm.ProjectFileName;
                    if (fileName.IsValidName())
                    {
                        fileName.StripToDir();
                        PushComboBoxText(_this.directoryComboBox, fileName.Read());
                    }

                    // Add default file types depending on the project's target types
                    IsAnyETpu isAnyETpu;
                    IsAnyCpu32 isAnyCpu32;
                    IsAnyMc33816 isAnyMc33816;
                    IsAnyGtm isAnyGtm;
                    int numPopups;
                    ProjectFile.IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out numPopups);
                    // Pushes go to index 0, so the last push of a block ends up first: the first
                    // block leaves '*.c,*.h', '*.ETpuCommand', '*.Vector'. If the second block
                    // also runs, '*.Vector' moves back to the top before the new entries, giving
                    // '*.psc,*.def,*.h', '*.Spd816Command', '*.Vector', '*.c,*.h',
                    // '*.ETpuCommand'.
                    if ((isAnyCpu32 == IsAnyCpu32.No) || (isAnyETpu == IsAnyETpu.No))
                    {
                        PushComboBoxText(_this.fileTypesComboBox, "*.Vector");
                        PushComboBoxText(_this.fileTypesComboBox, "*.ETpuCommand");
                        PushComboBoxText(_this.fileTypesComboBox, "*.c,*.h");
                    }
                    if (isAnyMc33816 == IsAnyMc33816.No)
                    {
                        PushComboBoxText(_this.fileTypesComboBox, "*.Vector");
                        PushComboBoxText(_this.fileTypesComboBox, "*.Spd816Command");
                        PushComboBoxText(_this.fileTypesComboBox, "*.psc,*.def,*.h");
                    }

                    // A missing attribute unticks its box, so options from a previous project do
                    // not carry over.
                    _this.caseSensitiveChkBox.Checked = (reader.GetAttribute("case") != null);
                    _this.wholeWordChkBox.Checked = (reader.GetAttribute("word") != null);
                    _this.regularExpressionChkBox.Checked = (reader.GetAttribute("regex") != null);
                    _this.includedFilesChkbox.Checked = (reader.GetAttribute("include") != null);
                    _this.subDirectoriesChkBox.Checked = (reader.GetAttribute("sub_dirs") != null);
                    _this.refFolderChkBox.Checked = (reader.GetAttribute("ref_folder") != null);
                    _this.scriptsChkBox.Checked = (reader.GetAttribute("scripts") != null);
                    _this.vectorsChkBox.Checked = (reader.GetAttribute("vectors") != null);
                    _this.smartReplaceChkBox.Checked = (reader.GetAttribute("smart_replace") != null);
                    _this.listNoneFoundChkBox.Checked = (reader.GetAttribute("list_none_found") != null);

                    // An empty options element has no history, so it is read past and the method
                    // returns. Otherwise the loop reads child elements until the first node that
                    // is not a start element, the end tag, which is consumed before leaving.
                    reader.MoveToContent();

                    if (reader.IsEmptyElement)
                    {
                        reader.Read();
                        return;
                    } // if

                    reader.Read();
                    while (!reader.EOF)
                    {
                        if (!reader.IsStartElement())
                        {
                            reader.Read();
                            break;
                        } // if

                        // Unknown child names are ignored, and reader.Skip moves past each child
                        // and its content. Saved find, replace and directory entries are appended
                        // only if absent. A saved file type that is already present is moved to
                        // the end. Example: defaults [c, E, V] and saved [V, c] give [E, V, c].
                        switch (reader.Name)
                        {
                        case "find":
                            {
                                string readStr = reader.GetAttribute("val");
                                if (AshUtil.IsValidStr(readStr))
                                {
                                    if (_this.findComboBox.Items.IndexOf(readStr) < 0)
                                        _this.findComboBox.Items.Add(readStr);
                                } // if
                                break;
                            } // case
                        case "replace":
                            {
                                string readStr = reader.GetAttribute("val");
                                if (AshUtil.IsValidStr(readStr))
                                {
                                    if (_this.replaceComboBox.Items.IndexOf(readStr) < 0)
                                        _this.replaceComboBox.Items.Add(readStr);
                                } // if
                                break;
                            } // case
                        case "directory":
                            {
                                string readStr = reader.GetAttribute("val");
                                if (AshUtil.IsValidStr(readStr))
                                {
                                    if (_this.directoryComboBox.Items.IndexOf(readStr) < 0)
                                        _this.directoryComboBox.Items.Add(readStr);
                                } // if
                                break;
                            } // case
                        case "file_types":
                            {
                                string readStr = reader.GetAttribute("val");
                                if (AshUtil.IsValidStr(readStr))
                                {
                                    if (_this.fileTypesComboBox.Items.IndexOf(readStr) >= 0)
                                        _this.fileTypesComboBox.Items.Remove(readStr);

                                    _this.fileTypesComboBox.Items.Add(readStr);
                                } // if
                                break;
                            } // case

                        } // switch

                        reader.Skip();
                    } // while

                            // The replace box shows its first history entry.
                            if (_this.replaceComboBox.Items.Count > 0)
                                _this.replaceComboBox.Text = _this.replaceComboBox.Items[0].ToString();
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2490827454);
            }
        } // RestoreProject()

        //***************************************************************
        public static void RestoreDefault()
        {
            try
            {
                // Empties all four histories and their texts; the option boxes are left as they
                // are.
                if (_this != null)
                {
                    // Clear all lists

                    _this.findComboBox.Text = "";
                    _this.findComboBox.Items.Clear();

                    _this.replaceComboBox.Text = "";
                    _this.replaceComboBox.Items.Clear();

                    _this.directoryComboBox.Text = "";
                    _this.directoryComboBox.Items.Clear();

                    _this.fileTypesComboBox.Text = "";
                    _this.fileTypesComboBox.Items.Clear();
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 2063960631);
            }
        } // RestoreDefault()

        //***************************************************************
        public static void AfterProjectLoad()
        {
            try
            {
                // Puts the dialog's right edge at the main form's right edge, and its top at the
                // main form's top plus the main panel's offset plus the tool strip's height.
                if (_this != null)
                {
                    int xPos = MainForm.Form.Right;
                    _this.Left = xPos - _this.Width;

                    int yPos = MainForm.Form.Location.Y; // physical
                    int yPos2 = MainForm.Form.mainPanel.Location.Y;
                    int yPos3 = MainForm.Form.toolStrip1.Height;
                    _this.Top = yPos + yPos2 + yPos3;

                    // Empty boxes take their first history entry. The file types selection is
                    // cleared so its text is not shown highlighted.
                    if ((_this.findComboBox.Items.Count > 0) && !AshUtil.IsValidStr(_this.findComboBox.Text))
                        _this.findComboBox.Text = _this.findComboBox.Items[0].ToString();

                    if ((_this.replaceComboBox.Items.Count > 0) && !AshUtil.IsValidStr(_this.replaceComboBox.Text))
                        _this.replaceComboBox.Text = _this.replaceComboBox.Items[0].ToString();

                    if ((_this.directoryComboBox.Items.Count > 0) && !AshUtil.IsValidStr(_this.directoryComboBox.Text))
                        _this.directoryComboBox.Text = _this.directoryComboBox.Items[0].ToString();

                    if ((_this.fileTypesComboBox.Items.Count > 0) && !AshUtil.IsValidStr(_this.fileTypesComboBox.Text))
                        _this.fileTypesComboBox.Text = _this.fileTypesComboBox.Items[0].ToString();

                    _this.fileTypesComboBox.SelectionStart  = 0;
                    _this.fileTypesComboBox.SelectionLength = 0;
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 516172537);
            }
        } // AfterProjectLoad()

        //***************************************************************
        private static void SaveProjectComboBox(System.Xml.XmlTextWriter writer, ComboBox comboBox, string tag)
        {
            // The current text is pushed first, so it is saved as the newest entry. Only items of
            // 1 to 80 characters are written. The count check runs before the increment, so at
            // most 21 elements are written.
            try
            {
                if (_this != null)
                {
                    string tempStr = comboBox.Text;
                    if (AshUtil.IsValidStr(tempStr))
                        PushComboBoxText(comboBox, tempStr);

                    int validEntries = 0;
                    foreach (string foreachStr in comboBox.Items)
                    {
                        if ((foreachStr != null)
                        && (foreachStr.Length > 0)
                        && (foreachStr.Length <= 80))
                        {
                            if (validEntries > 20)
                                break;
                            ++validEntries;

                            writer.WriteStartElement(tag);
                            writer.WriteAttributeString("val", foreachStr);
                            writer.WriteEndElement();

                        } // if
                    } // foreach
                } // if
            } // try
            catch (Exception ex)
            {
                Gasket.Bug(ex, 568925209);
            }
        } // SaveProjectComboBox()

        //***************************************************************
        //***************************************************************
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, which owns the tool tip component.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. KeyPreview routes keys to
        /// SearchFile_KeyDown and SearchFile_KeyPress before the focused control gets them. The
        /// manual start position lets MoveAwayFromSelection and AfterProjectLoad place the form.
        /// All four scope radio buttons share HandleScopeBtnChange.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextSearchDlg));
            this.findComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.replaceLabel = new System.Windows.Forms.Label();
            this.replaceComboBox = new System.Windows.Forms.ComboBox();
            this.caseSensitiveChkBox = new System.Windows.Forms.CheckBox();
            this.wholeWordChkBox = new System.Windows.Forms.CheckBox();
            this.regularExpressionChkBox = new System.Windows.Forms.CheckBox();
            this.smartReplaceChkBox = new System.Windows.Forms.CheckBox();
            this.nextBtn = new System.Windows.Forms.Button();
            this.replaceBtn = new System.Windows.Forms.Button();
            this.replaceAllBtn = new System.Windows.Forms.Button();
            this.directoryBtn = new System.Windows.Forms.Button();
            this.hideBtn = new System.Windows.Forms.Button();
            this.scopeGroupBox = new System.Windows.Forms.GroupBox();
            this.filesInDirectoryBtn = new System.Windows.Forms.RadioButton();
            this.openFilesBtn = new System.Windows.Forms.RadioButton();
            this.filesInProjectBtn = new System.Windows.Forms.RadioButton();
            this.currentFileBtn = new System.Windows.Forms.RadioButton();
            this.includedFilesChkbox = new System.Windows.Forms.CheckBox();
            this.directoryComboBox = new System.Windows.Forms.ComboBox();
            this.optionsGroupBox = new System.Windows.Forms.GroupBox();
            this.listNoneFoundChkBox = new System.Windows.Forms.CheckBox();
            this.vectorsChkBox = new System.Windows.Forms.CheckBox();
            this.scriptsChkBox = new System.Windows.Forms.CheckBox();
            this.refFolderChkBox = new System.Windows.Forms.CheckBox();
            this.subDirectoriesChkBox = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.fileTypesComboBox = new System.Windows.Forms.ComboBox();
            this.findAllBtn = new System.Windows.Forms.Button();
            this.fileTypesLabel = new System.Windows.Forms.Label();
            this.searchDialogStatusStrip = new System.Windows.Forms.StatusStrip();
            this.statusBarLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.scopeGroupBox.SuspendLayout();
            this.optionsGroupBox.SuspendLayout();
            this.searchDialogStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // findComboBox
            // 
            this.findComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.findComboBox.FormattingEnabled = true;
            this.findComboBox.Location = new System.Drawing.Point(77, 12);
            this.findComboBox.MaxDropDownItems = 21;
            this.findComboBox.Name = "findComboBox";
            this.findComboBox.Size = new System.Drawing.Size(388, 21);
            this.findComboBox.TabIndex = 0;
            this.toolTip1.SetToolTip(this.findComboBox, "The text to search for");
            this.findComboBox.SelectedIndexChanged += new System.EventHandler(this.HandleFindComboBoxSelChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Find this:";
            // 
            // replaceLabel
            // 
            this.replaceLabel.AutoSize = true;
            this.replaceLabel.Location = new System.Drawing.Point(3, 42);
            this.replaceLabel.Name = "replaceLabel";
            this.replaceLabel.Size = new System.Drawing.Size(73, 13);
            this.replaceLabel.TabIndex = 2;
            this.replaceLabel.Text = "Replacement:";
            // 
            // replaceComboBox
            // 
            this.replaceComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceComboBox.FormattingEnabled = true;
            this.replaceComboBox.Location = new System.Drawing.Point(77, 39);
            this.replaceComboBox.MaxDropDownItems = 21;
            this.replaceComboBox.Name = "replaceComboBox";
            this.replaceComboBox.Size = new System.Drawing.Size(388, 21);
            this.replaceComboBox.TabIndex = 3;
            this.toolTip1.SetToolTip(this.replaceComboBox, "The replacement text");
            // 
            // caseSensitiveChkBox
            // 
            this.caseSensitiveChkBox.AutoSize = true;
            this.caseSensitiveChkBox.Location = new System.Drawing.Point(18, 20);
            this.caseSensitiveChkBox.Name = "caseSensitiveChkBox";
            this.caseSensitiveChkBox.Size = new System.Drawing.Size(96, 17);
            this.caseSensitiveChkBox.TabIndex = 6;
            this.caseSensitiveChkBox.Text = "Case Sensitive";
            this.toolTip1.SetToolTip(this.caseSensitiveChkBox, "Specifies if match should occur exact case match");
            this.caseSensitiveChkBox.UseVisualStyleBackColor = true;
            // 
            // wholeWordChkBox
            // 
            this.wholeWordChkBox.AutoSize = true;
            this.wholeWordChkBox.Location = new System.Drawing.Point(18, 42);
            this.wholeWordChkBox.Name = "wholeWordChkBox";
            this.wholeWordChkBox.Size = new System.Drawing.Size(86, 17);
            this.wholeWordChkBox.TabIndex = 7;
            this.wholeWordChkBox.Text = "Whole Word";
            this.toolTip1.SetToolTip(this.wholeWordChkBox, "Determines if match should occur only a whole words");
            this.wholeWordChkBox.UseVisualStyleBackColor = true;
            // 
            // regularExpressionChkBox
            // 
            this.regularExpressionChkBox.AutoSize = true;
            this.regularExpressionChkBox.Location = new System.Drawing.Point(18, 64);
            this.regularExpressionChkBox.Name = "regularExpressionChkBox";
            this.regularExpressionChkBox.Size = new System.Drawing.Size(117, 17);
            this.regularExpressionChkBox.TabIndex = 8;
            this.regularExpressionChkBox.Text = "Regular Expression";
            this.toolTip1.SetToolTip(this.regularExpressionChkBox, "Determines if the search text should be treated as 'Regular Expressions'.  Also dDetermines if /t /r and /n in the replacement text are 'Tab' and 'Carriage Return' and 'New Line' characters.");
            this.regularExpressionChkBox.UseVisualStyleBackColor = true;
            // 
            // smartReplaceChkBox
            // 
            this.smartReplaceChkBox.AutoSize = true;
            this.smartReplaceChkBox.Location = new System.Drawing.Point(18, 86);
            this.smartReplaceChkBox.Name = "smartReplaceChkBox";
            this.smartReplaceChkBox.Size = new System.Drawing.Size(119, 17);
            this.smartReplaceChkBox.TabIndex = 8;
            this.smartReplaceChkBox.Text = "Smart Replacement";
            this.toolTip1.SetToolTip(this.smartReplaceChkBox, "Determines if the replacement text should convert '\\t' to TAB and '\\n' to NEWLINE characters (either \\r\\n or \\n as appropriate)");
            this.smartReplaceChkBox.UseVisualStyleBackColor = true;
            // 
            // nextBtn
            // 
            this.nextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nextBtn.Location = new System.Drawing.Point(330, 213);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(135, 23);
            this.nextBtn.TabIndex = 10;
            this.nextBtn.Text = "Next";
            this.toolTip1.SetToolTip(this.nextBtn, "Find the next text, skipping any replacement");
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // replaceBtn
            // 
            this.replaceBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceBtn.Location = new System.Drawing.Point(330, 242);
            this.replaceBtn.Name = "replaceBtn";
            this.replaceBtn.Size = new System.Drawing.Size(135, 23);
            this.replaceBtn.TabIndex = 11;
            this.replaceBtn.Text = "Replace";
            this.toolTip1.SetToolTip(this.replaceBtn, "Replace the last-found text with the replacement text and find the next instance of the search text");
            this.replaceBtn.UseVisualStyleBackColor = true;
            this.replaceBtn.Click += new System.EventHandler(this.HandleReplaceBtnClick);
            // 
            // replaceAllBtn
            // 
            this.replaceAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceAllBtn.Location = new System.Drawing.Point(330, 271);
            this.replaceAllBtn.Name = "replaceAllBtn";
            this.replaceAllBtn.Size = new System.Drawing.Size(135, 23);
            this.replaceAllBtn.TabIndex = 12;
            this.replaceAllBtn.Text = "Replace All";
            this.toolTip1.SetToolTip(this.replaceAllBtn, "Replace all instances of the Search text with the Replacement text");
            this.replaceAllBtn.UseVisualStyleBackColor = true;
            this.replaceAllBtn.Click += new System.EventHandler(this.HandleReplaceAllClick);
            // 
            // directoryBtn
            // 
            this.directoryBtn.Location = new System.Drawing.Point(12, 120);
            this.directoryBtn.Name = "directoryBtn";
            this.directoryBtn.Size = new System.Drawing.Size(64, 23);
            this.directoryBtn.TabIndex = 13;
            this.directoryBtn.Text = "Directory";
            this.toolTip1.SetToolTip(this.directoryBtn, "Open the 'Directories' dialog box");
            this.directoryBtn.UseVisualStyleBackColor = true;
            this.directoryBtn.Click += new System.EventHandler(this.HandleDirectoryBtnClick);
            // 
            // hideBtn
            // 
            this.hideBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.hideBtn.Location = new System.Drawing.Point(330, 300);
            this.hideBtn.Name = "hideBtn";
            this.hideBtn.Size = new System.Drawing.Size(135, 23);
            this.hideBtn.TabIndex = 14;
            this.hideBtn.Text = "Hide";
            this.toolTip1.SetToolTip(this.hideBtn, "Hide (close) this Search Files dialog");
            this.hideBtn.UseVisualStyleBackColor = true;
            this.hideBtn.Click += new System.EventHandler(this.HideButtonClick);
            // 
            // scopeGroupBox
            // 
            this.scopeGroupBox.Controls.Add(this.filesInDirectoryBtn);
            this.scopeGroupBox.Controls.Add(this.openFilesBtn);
            this.scopeGroupBox.Controls.Add(this.filesInProjectBtn);
            this.scopeGroupBox.Controls.Add(this.currentFileBtn);
            this.scopeGroupBox.Location = new System.Drawing.Point(12, 66);
            this.scopeGroupBox.Name = "scopeGroupBox";
            this.scopeGroupBox.Size = new System.Drawing.Size(453, 45);
            this.scopeGroupBox.TabIndex = 15;
            this.scopeGroupBox.TabStop = false;
            this.scopeGroupBox.Text = "Scope";
            // 
            // filesInDirectoryBtn
            // 
            this.filesInDirectoryBtn.AutoSize = true;
            this.filesInDirectoryBtn.Location = new System.Drawing.Point(335, 18);
            this.filesInDirectoryBtn.Name = "filesInDirectoryBtn";
            this.filesInDirectoryBtn.Size = new System.Drawing.Size(102, 17);
            this.filesInDirectoryBtn.TabIndex = 3;
            this.filesInDirectoryBtn.Text = "Files in Directory";
            this.toolTip1.SetToolTip(this.filesInDirectoryBtn, "Specifies that all files in a directory get searched");
            this.filesInDirectoryBtn.UseVisualStyleBackColor = true;
            this.filesInDirectoryBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // openFilesBtn
            // 
            this.openFilesBtn.AutoSize = true;
            this.openFilesBtn.Location = new System.Drawing.Point(238, 18);
            this.openFilesBtn.Name = "openFilesBtn";
            this.openFilesBtn.Size = new System.Drawing.Size(75, 17);
            this.openFilesBtn.TabIndex = 2;
            this.openFilesBtn.Text = "Open Files";
            this.toolTip1.SetToolTip(this.openFilesBtn, "Specifies that all files that are currently open in the IDE get searched");
            this.openFilesBtn.UseVisualStyleBackColor = true;
            this.openFilesBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // filesInProjectBtn
            // 
            this.filesInProjectBtn.AutoSize = true;
            this.filesInProjectBtn.Location = new System.Drawing.Point(124, 18);
            this.filesInProjectBtn.Name = "filesInProjectBtn";
            this.filesInProjectBtn.Size = new System.Drawing.Size(92, 17);
            this.filesInProjectBtn.TabIndex = 1;
            this.filesInProjectBtn.Text = "Files in project";
            this.toolTip1.SetToolTip(this.filesInProjectBtn, "Specifies that all 'Source Code', 'Vector', and 'Script' files in the project get searched");
            this.filesInProjectBtn.UseVisualStyleBackColor = true;
            this.filesInProjectBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // currentFileBtn
            // 
            this.currentFileBtn.AutoSize = true;
            this.currentFileBtn.Checked = true;
            this.currentFileBtn.Location = new System.Drawing.Point(24, 18);
            this.currentFileBtn.Name = "currentFileBtn";
            this.currentFileBtn.Size = new System.Drawing.Size(78, 17);
            this.currentFileBtn.TabIndex = 0;
            this.currentFileBtn.TabStop = true;
            this.currentFileBtn.Text = "Current File";
            this.toolTip1.SetToolTip(this.currentFileBtn, "Specifies that only the currently-active file get searched");
            this.currentFileBtn.UseVisualStyleBackColor = true;
            this.currentFileBtn.CheckedChanged += new System.EventHandler(this.HandleScopeBtnChange);
            // 
            // includedFilesChkbox
            // 
            this.includedFilesChkbox.AutoSize = true;
            this.includedFilesChkbox.Location = new System.Drawing.Point(157, 42);
            this.includedFilesChkbox.Name = "includedFilesChkbox";
            this.includedFilesChkbox.Size = new System.Drawing.Size(128, 17);
            this.includedFilesChkbox.TabIndex = 16;
            this.includedFilesChkbox.Text = "Search Included Files";
            this.toolTip1.SetToolTip(this.includedFilesChkbox, "Determines files included in the files being searched also get searched (think #include <FileName>) Note that only files with recognized suffixes get searched.");
            this.includedFilesChkbox.UseVisualStyleBackColor = true;
            // 
            // directoryComboBox
            // 
            this.directoryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.directoryComboBox.DropDownWidth = 303;
            this.directoryComboBox.FormattingEnabled = true;
            this.directoryComboBox.Location = new System.Drawing.Point(82, 122);
            this.directoryComboBox.MaxDropDownItems = 21;
            this.directoryComboBox.Name = "directoryComboBox";
            this.directoryComboBox.Size = new System.Drawing.Size(383, 21);
            this.directoryComboBox.TabIndex = 17;
            this.toolTip1.SetToolTip(this.directoryComboBox, "Include sub-directories in the directory search");
            // 
            // optionsGroupBox
            // 
            this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.optionsGroupBox.Controls.Add(this.listNoneFoundChkBox);
            this.optionsGroupBox.Controls.Add(this.vectorsChkBox);
            this.optionsGroupBox.Controls.Add(this.scriptsChkBox);
            this.optionsGroupBox.Controls.Add(this.refFolderChkBox);
            this.optionsGroupBox.Controls.Add(this.subDirectoriesChkBox);
            this.optionsGroupBox.Controls.Add(this.caseSensitiveChkBox);
            this.optionsGroupBox.Controls.Add(this.wholeWordChkBox);
            this.optionsGroupBox.Controls.Add(this.includedFilesChkbox);
            this.optionsGroupBox.Controls.Add(this.regularExpressionChkBox);
            this.optionsGroupBox.Controls.Add(this.smartReplaceChkBox);
            this.optionsGroupBox.Location = new System.Drawing.Point(12, 176);
            this.optionsGroupBox.Name = "optionsGroupBox";
            this.optionsGroupBox.Size = new System.Drawing.Size(304, 152);
            this.optionsGroupBox.TabIndex = 18;
            this.optionsGroupBox.TabStop = false;
            this.optionsGroupBox.Text = "Options";
            // 
            // listNoneFoundChkBox
            // 
            this.listNoneFoundChkBox.AutoSize = true;
            this.listNoneFoundChkBox.Location = new System.Drawing.Point(157, 130);
            this.listNoneFoundChkBox.Name = "listNoneFoundChkBox";
            this.listNoneFoundChkBox.Size = new System.Drawing.Size(108, 17);
            this.listNoneFoundChkBox.TabIndex = 22;
            this.listNoneFoundChkBox.Text = "List 'None Found'";
            this.toolTip1.SetToolTip(this.listNoneFoundChkBox, "Determines if a project's vector files get searched");
            this.listNoneFoundChkBox.UseVisualStyleBackColor = true;
            // 
            // vectorsChkBox
            // 
            this.vectorsChkBox.AutoSize = true;
            this.vectorsChkBox.Location = new System.Drawing.Point(157, 108);
            this.vectorsChkBox.Name = "vectorsChkBox";
            this.vectorsChkBox.Size = new System.Drawing.Size(99, 17);
            this.vectorsChkBox.TabIndex = 21;
            this.vectorsChkBox.Text = "Search Vectors";
            this.toolTip1.SetToolTip(this.vectorsChkBox, "Determines if a project's vector files get searched");
            this.vectorsChkBox.UseVisualStyleBackColor = true;
            // 
            // scriptsChkBox
            // 
            this.scriptsChkBox.AutoSize = true;
            this.scriptsChkBox.Location = new System.Drawing.Point(157, 86);
            this.scriptsChkBox.Name = "scriptsChkBox";
            this.scriptsChkBox.Size = new System.Drawing.Size(95, 17);
            this.scriptsChkBox.TabIndex = 19;
            this.scriptsChkBox.Text = "Search Scripts";
            this.toolTip1.SetToolTip(this.scriptsChkBox, "Determines if a project's script files get searched");
            this.scriptsChkBox.UseVisualStyleBackColor = true;
            // 
            // refFolderChkBox
            // 
            this.refFolderChkBox.AutoSize = true;
            this.refFolderChkBox.Location = new System.Drawing.Point(157, 64);
            this.refFolderChkBox.Name = "refFolderChkBox";
            this.refFolderChkBox.Size = new System.Drawing.Size(145, 17);
            this.refFolderChkBox.TabIndex = 18;
            this.refFolderChkBox.Text = "Search Reference Folder";
            this.toolTip1.SetToolTip(this.refFolderChkBox, "Determines if files in the reference folder get searched");
            this.refFolderChkBox.UseVisualStyleBackColor = true;
            // 
            // subDirectoriesChkBox
            // 
            this.subDirectoriesChkBox.AutoSize = true;
            this.subDirectoriesChkBox.Location = new System.Drawing.Point(157, 20);
            this.subDirectoriesChkBox.Name = "subDirectoriesChkBox";
            this.subDirectoriesChkBox.Size = new System.Drawing.Size(135, 17);
            this.subDirectoriesChkBox.TabIndex = 17;
            this.subDirectoriesChkBox.Text = "Search Sub Directories";
            this.toolTip1.SetToolTip(this.subDirectoriesChkBox, "Determines if files in subdirectories also get searched");
            this.subDirectoriesChkBox.UseVisualStyleBackColor = true;
            // 
            // fileTypesComboBox
            // 
            this.fileTypesComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileTypesComboBox.FormattingEnabled = true;
            this.fileTypesComboBox.Location = new System.Drawing.Point(82, 149);
            this.fileTypesComboBox.MaxDropDownItems = 21;
            this.fileTypesComboBox.Name = "fileTypesComboBox";
            this.fileTypesComboBox.Size = new System.Drawing.Size(383, 21);
            this.fileTypesComboBox.TabIndex = 19;
            this.toolTip1.SetToolTip(this.fileTypesComboBox, "Specify file suffixes to search. Example: *.c,*.h searches all C and Header files");
            // 
            // findAllBtn
            // 
            this.findAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.findAllBtn.Location = new System.Drawing.Point(330, 182);
            this.findAllBtn.Name = "findAllBtn";
            this.findAllBtn.Size = new System.Drawing.Size(135, 23);
            this.findAllBtn.TabIndex = 21;
            this.findAllBtn.Text = "Find All";
            this.toolTip1.SetToolTip(this.findAllBtn, "Find all instances of the search text, placing the results in the output window");
            this.findAllBtn.UseVisualStyleBackColor = true;
            this.findAllBtn.Click += new System.EventHandler(this.HandleFindAllBtn);
            // 
            // fileTypesLabel
            // 
            this.fileTypesLabel.AutoSize = true;
            this.fileTypesLabel.Location = new System.Drawing.Point(21, 152);
            this.fileTypesLabel.Name = "fileTypesLabel";
            this.fileTypesLabel.Size = new System.Drawing.Size(55, 13);
            this.fileTypesLabel.TabIndex = 20;
            this.fileTypesLabel.Text = "File Types";
            // 
            // searchDialogStatusStrip
            // 
            this.searchDialogStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusBarLabel});
            this.searchDialogStatusStrip.Location = new System.Drawing.Point(0, 355);
            this.searchDialogStatusStrip.Name = "searchDialogStatusStrip";
            this.searchDialogStatusStrip.Size = new System.Drawing.Size(477, 22);
            this.searchDialogStatusStrip.TabIndex = 22;
            this.searchDialogStatusStrip.Text = "statusStrip1";
            // 
            // statusBarLabel
            // 
            this.statusBarLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusBarLabel.Name = "statusBarLabel";
            this.statusBarLabel.Size = new System.Drawing.Size(68, 17);
            this.statusBarLabel.Text = "_active_file_";
            // 
            // TextSearchDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 377);
            this.Controls.Add(this.searchDialogStatusStrip);
            this.Controls.Add(this.findAllBtn);
            this.Controls.Add(this.fileTypesLabel);
            this.Controls.Add(this.fileTypesComboBox);
            this.Controls.Add(this.optionsGroupBox);
            this.Controls.Add(this.directoryComboBox);
            this.Controls.Add(this.scopeGroupBox);
            this.Controls.Add(this.hideBtn);
            this.Controls.Add(this.directoryBtn);
            this.Controls.Add(this.replaceAllBtn);
            this.Controls.Add(this.replaceBtn);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.replaceComboBox);
            this.Controls.Add(this.replaceLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.findComboBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchFilesDlg";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Search Files";
            this.Load += new System.EventHandler(this.SearchFilesDlg_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SearchFile_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchFile_KeyDown);
            this.scopeGroupBox.ResumeLayout(false);
            this.scopeGroupBox.PerformLayout();
            this.optionsGroupBox.ResumeLayout(false);
            this.optionsGroupBox.PerformLayout();
            this.searchDialogStatusStrip.ResumeLayout(false);
            this.searchDialogStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Search options are read straight from these controls whenever a step needs them. During
        /// Find All, a change to the find text or an option box therefore takes effect from the
        /// next file loaded.
        /// </summary>
        private System.Windows.Forms.ComboBox findComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label replaceLabel;
        private System.Windows.Forms.ComboBox replaceComboBox;
        private System.Windows.Forms.CheckBox caseSensitiveChkBox;
        private System.Windows.Forms.CheckBox wholeWordChkBox;
        private System.Windows.Forms.CheckBox regularExpressionChkBox;
        private System.Windows.Forms.CheckBox smartReplaceChkBox;
        private System.Windows.Forms.Button nextBtn;
        private System.Windows.Forms.Button replaceBtn;
        private System.Windows.Forms.Button replaceAllBtn;
        private System.Windows.Forms.Button directoryBtn;
        private System.Windows.Forms.Button hideBtn;
        private System.Windows.Forms.GroupBox scopeGroupBox;
        private System.Windows.Forms.RadioButton filesInDirectoryBtn;
        private System.Windows.Forms.RadioButton openFilesBtn;
        private System.Windows.Forms.RadioButton filesInProjectBtn;
        private System.Windows.Forms.RadioButton currentFileBtn;
        private System.Windows.Forms.CheckBox includedFilesChkbox;
        private System.Windows.Forms.ComboBox directoryComboBox;
        private System.Windows.Forms.GroupBox optionsGroupBox;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox fileTypesComboBox;
        private System.Windows.Forms.Label fileTypesLabel;
        private System.Windows.Forms.CheckBox subDirectoriesChkBox;
        private System.Windows.Forms.CheckBox scriptsChkBox;
        private System.Windows.Forms.CheckBox refFolderChkBox;
        private System.Windows.Forms.CheckBox vectorsChkBox;
        private System.Windows.Forms.Button findAllBtn;
        private System.Windows.Forms.CheckBox listNoneFoundChkBox;
        private System.Windows.Forms.StatusStrip searchDialogStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel statusBarLabel;
    } // TextSearchDlg
} // DevTool

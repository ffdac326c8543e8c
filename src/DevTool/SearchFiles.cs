/*
 * Implements the find, find-in-files and replace dialog as one form whose behaviour depends on the
 * _operation mode and the checked scope radio button. Run, RepeatLastSearch, the scope handler and
 * the keyboard shortcuts set _operation and _editableFile, and ShowHideAll then shows the controls
 * and title for that state. RunOnce searches the current editor's text and selects the next hit.
 * RunInMultipleFiles builds a file list for the scope, can add #include targets, and writes each
 * matching line to the output window. Both use GetMatchCollection, which builds one Regex from the
 * Find text and the options. Histories are kept newest-first by PushComboBoxText and stored in the
 * project XML by SaveProject and RestoreProject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace DevTool
{
    public partial class SearchFiles : Form
    {
        /// <summary>
        /// Upper bound on files in one multi-file search. ThrottleFiles cuts the list to this
        /// count, and the included-files expansion stops once the listed files plus the found
        /// includes pass it.
        /// </summary>
        private const int MAX_SEARCH_FILES = 199;
        /// <summary>
        /// Once this many matching lines have been written, RunInMultipleFiles stops placing
        /// further matches, searches no later file and prints a warning.
        /// </summary>
        private const int MAX_FOUND_SEARCH_LINES = 999;
        /// <summary>
        /// History length for each combo box. PushComboBoxText drops the oldest entries beyond it.
        /// </summary>
        private const int MAX_COMBO_BOX_COUNT = 20;

        /// <summary>
        /// Dialog mode. It picks the window title, whether the replace controls are shown, and
        /// whether a search goes to RunOnce or RunInMultipleFiles. Invalid is the value until Run
        /// or a shortcut sets a mode.
        /// </summary>
        public enum Operation {
            Invalid,
            Find,
            FindInFiles,
            Replace
        };

        public SearchFiles()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Records the file to search. When the Find box is empty it selects the first history
        /// item, so that a later search has text.
        /// </summary>
        public void PrepareSearch(EditableFile ef)
        {
            _editableFile = ef;
            string s = findComboBox.Text;
            if (s == null || s.Length <= 0) {
                if (findComboBox.Items.Count > 0) {
                    findComboBox.SelectedItem = findComboBox.Items[0];
                }
                s = findComboBox.Text;
            }
        }

        /// <summary>
        /// Called as the active editor changes. The call is ignored while _editableFileChangeEnable
        /// is false, which RunInMultipleFiles sets only around TabPageMgr.BuildOutputClearAndPop,
        /// so a file change reported during that call leaves _editableFile as it was.
        /// </summary>
        public void SetCurrentFile(EditableFile ef)
        {
            if (_editableFileChangeEnable) {
                _editableFile = ef;
            }
        }

        /// <summary>
        /// Shows the dialog for an operation. Find and Replace force the Current File scope. Find
        /// in Files restores the last multi-file scope chosen, or Files in project if none has been
        /// chosen. With isResetBoxes the editor's selected text goes to both histories. If nothing
        /// is selected, the range GetExpandedSelection reports is used instead. Search markers are
        /// then rebuilt for the whole file.
        /// </summary>
        public void Run(Operation op, EditableFile ef, bool isResetBoxes)
        {
            _operation = op;
            _editableFile = ef;

            if (op == Operation.Find || op == Operation.Replace) {
                currentFileBtn.Checked = true;
            }
            else if (_lastCheckedMultiFileBtn != null) {
                _lastCheckedMultiFileBtn.Checked = true;
            }
            else {
                filesInProjectBtn.Checked = true;
            }

            // Positioned before it becomes visible, so it does not first appear over the editor.
            MoveAwayFromSelection();
            Visible = true;
            // Must come after the scope button is set above, because several controls' visibility
            // depends on which radio button is checked.
            ShowHideAll();

            if (isResetBoxes && _editableFile != null) {
                RichTextBox rtb = _editableFile.RichTextBox;
                string searchText = rtb.SelectedText;
                if (searchText.Length <= 0) {
                    int offset, len;
                    // With no selection, the code selects the range returned by
                    // GetExpandedSelection so that its text can be read through SelectedText.
                    _editableFile.GetExpandedSelection(out offset, out len, null);
                    if (len > 0) {
                        int selStart = rtb.SelectionStart;
                        rtb.SelectionStart = offset;
                        rtb.SelectionLength = len;
                        searchText = rtb.SelectedText;
                    }
                }
                // The same text goes into both boxes, so the Replacement box starts out equal to
                // Find.
                PushComboBoxText(findComboBox, searchText);
                PushComboBoxText(replaceComboBox, searchText);
            }
            findComboBox.Select();

            if (_editableFile != null) {
                RichTextBox rtb = _editableFile.RichTextBox;
                string fileText = rtb.Text;
                // Marks every hit in the file, not only those after the caret.
                UpdateSearchMarkers(fileText, _editableFile);
                _editableFile.SetMarkersAndUpdate(true);
            }
            findComboBox.Focus();
        }

        /// <summary>
        /// Repeats the previous action. Replace mode always reopens the dialog rather than
        /// replacing. Find or Find in Files with text in the Find box searches again at once
        /// without showing the dialog, and an empty Find box reopens it. A first call with no
        /// earlier operation behaves as Find.
        /// </summary>
        public void RepeatLastSearch(EditableFile ef)
        {
            _editableFile = ef;

            if (_operation == Operation.Invalid) {
                _operation = Operation.Find;
            }
            if (_operation == Operation.Replace) {
                Run(_operation, ef, false);
            }
            else if (findComboBox.Text.Length > 0) {
                // RunOnce sends Find in Files on to RunInMultipleFiles itself.
                RunOnce();
            }
            else {
                Run(_operation, ef, false);
            }
        }

        /// <summary>
        /// Brings control visibility and the title in line with _operation, _editableFile and the
        /// scope radio buttons. Call it after changing any of these.
        /// </summary>
        private void ShowHideAll() {
            bool isAnyReplace = IsAnyReplace();

            replaceLabel.Visible = isAnyReplace;
            replaceComboBox.Visible = isAnyReplace;
            replaceAllBtn.Visible = isAnyReplace;
            smartReplaceChkBox.Visible = isAnyReplace;

            // Next, Current File and Replace need an editor, so they are hidden when no file is
            // active.
            nextBtn.Visible = (_editableFile != null);
            currentFileBtn.Visible = (_editableFile != null);
            replaceBtn.Visible = (_editableFile != null);

            // The 'List None Found' option is offered only when more than one file may be
            // searched: a scope other than the current file, or included files turned on.
            listNoneFoundChkBox.Visible = (!currentFileBtn.Checked || includedFilesChkbox.Checked);

            directoryComboBox.Visible = filesInDirectoryBtn.Checked;
            subDirectoriesChkBox.Visible = filesInDirectoryBtn.Checked;
            fileTypesLabel.Visible = filesInDirectoryBtn.Checked;
            fileTypesComboBox.Visible = filesInDirectoryBtn.Checked;

            refFolderChkBox.Visible = filesInProjectBtn.Checked;
            scriptsChkBox.Visible = filesInProjectBtn.Checked;
            vectorsChkBox.Visible = filesInProjectBtn.Checked;

            // Hidden in Replace mode. WarnIfSearchIncludedFilesInvalid and RunInMultipleFiles test
            // Visible as well as Checked, so a hidden but checked box has no effect there.
            includedFilesChkbox.Visible = !IsAnyReplace();

            // Invalid maps to an empty title, which the check below reports.
            Text = (
                _operation == Operation.Find ? "Find Text" :
                _operation == Operation.FindInFiles ? "Find Text in Multiple Files" :
                _operation == Operation.Replace ? "Find and Replace Text" :
                "");
            // Fires only for an operation value that has no title above.
            if (!AshUtil.IsValidStr(Text)) {
                Gasket.Bug("Missing title support, search files dialog");
            }
        }

        /// <summary>
        /// Screen rectangle whose origin is the control's client point (1,1) and whose size is the
        /// control's outer size. It is used only for the overlap test in MoveAwayFromSelection.
        /// </summary>
        private Rectangle GetScreenRect(Control c) {
            Point relativePoint = new Point(1, 1);
            Point screenPoint = c.PointToScreen(relativePoint);
            Rectangle screenRect = new Rectangle(screenPoint.X, screenPoint.Y, c.Width, c.Height);
            return screenRect;
        }

        /// <summary>
        /// Keeps the dialog on its monitor. If it overlaps the parent control of the editor's tab
        /// page, it moves beside that control: to its right if it fits on the primary screen, else
        /// to its left, else against the primary screen's right edge. The top is aligned with the
        /// control.
        /// </summary>
        private void MoveAwayFromSelection()
        {
            AshUtil.BoundInMonitor(this);
            if (_editableFile == null) {
                return;
            }

            Control p = _editableFile._tabPage.Parent;
            Point selectionPoint = p.PointToScreen(p.Location);
            Point selectionPointEnd = selectionPoint + p.Size;

            Rectangle rect = GetScreenRect(p);
            Rectangle rect2 = GetScreenRect(this);
            if (!AshUtil.AreOverlappingRectangles(rect, rect2)) {
                return;
            }

            Point locationMainForm = MainForm.Form.Location;
            // Example: selectionPoint.X 100 and p.Right 800 give 900. A 480-wide dialog on a
            // 1280-wide screen does not fit (900+480 > 1280), so the code tries 100-480 = -380.
            // That is negative, so the dialog goes to 1280-480 = 800.
            int leftPoint = p.Right + selectionPoint.X;
            int leftPointMainForm = locationMainForm.X;
            int selectionLength = MainForm.Form.Width;

            if (leftPoint + Width > Screen.PrimaryScreen.Bounds.Width) {
                leftPoint = selectionPoint.X - Width;
                if (leftPoint < 0) {
                    leftPoint = Screen.PrimaryScreen.Bounds.Width - Width;
                }
            }
            int topPoint = p.Top + selectionPoint.Y;
            Location = new Point(leftPoint, topPoint);
        }

        private bool IsAnyReplace()
        {
            bool isReplace = (_operation == Operation.Replace);
            return isReplace;
        }

        private bool IsMultipleFiles()
        {
            bool isMultipleFiles = (
                _operation == Operation.FindInFiles);
            return isMultipleFiles;
        }

        /// <summary>
        /// Warns and returns FAIL when the Find box has no valid text. RunOnce and
        /// RunInMultipleFiles both call it before anything else.
        /// </summary>
        private PASSFAIL CheckFindThisTextAndWarn()
        {
            PASSFAIL isValid = PASSFAIL.PASS;
            string s = findComboBox.Text;
            if (!AshUtil.IsValidStr(s)) {
                Gasket.Warning("There must be valid text in the 'Find this' combo box");
                isValid = PASSFAIL.FAIL;
            }
            return isValid;
        }

        /// <summary>
        /// Finds the next match after the current selection in the editor, wrapping to the first
        /// match with a beep, then selects it and reports 'instance N of M'. Returns the file's
        /// full match collection, which HandleReplaceAllClick replaces in. Returns null when the
        /// Find text is invalid, the user declines the Replace prompt, the pattern does not
        /// compile, or the search went to RunInMultipleFiles.
        /// </summary>
        private MatchCollection RunOnce()
        {
            PASSFAIL passFail = CheckFindThisTextAndWarn();
            if (passFail != PASSFAIL.PASS) {
                return null;
            }

            // In Replace mode the user is asked through RunMgr.QueryUserTerminateSimulation before
            // anything changes. Any answer but PASS aborts.
            if (IsAnyReplace() &&
                RunMgr.QueryUserTerminateSimulation("Replace Text") != PASSFAIL.PASS) {
                return null;
            }

            if (IsMultipleFiles()) {
                RunInMultipleFiles();
                return null;
            }
            // Shown first. It stays only if no match is selected below, because a hit replaces it
            // with the found message.
            MainForm.Explain("Unable to find text");

            if (_operation != Operation.Find &&
                _operation != Operation.Replace) {

                Gasket.Bug("Only operation 'find in current file' is currently supported");
                return null;
            }

            // History is updated before searching, so the searched text sits at the front.
            PushAllComboBoxes();

            MatchCollection matches = null;
            if (_editableFile != null) {
                RichTextBox rtb = _editableFile.RichTextBox;
                matches = GetMatchCollection(rtb.Text);
                if (matches == null) {
                    return null;
                }

                // found is the first match that starts after the selection start and ends after
                // the selection end. fist_found is the first match in the file, kept for wrapping
                // around. occurrence is the 1-based position of the chosen match among all
                // matches.
                int found = -1;
                int fist_found = -1;
                List<int> linesHit = new List<int>();
                int sel = rtb.SelectionStart;
                int selend = sel + rtb.SelectedText.Length;
                int count = 0;
                int occurrence = 0;
                int length = -1;

                foreach (Match m in matches) {
                    int ln = rtb.GetLineFromCharIndex(m.Index);
                    if (linesHit.IndexOf(ln) < 0) {
                        linesHit.Add(ln);
                    }

                    count++;
                    if (fist_found < 0) {
                        fist_found = m.Index;
                        length = m.Value.Length;
                    }
                    int index = m.Index;
                    // Example: a selection 10..15 holds the previous hit. The match at 10 is
                    // skipped because its index is not greater than 10, so a match at 40 becomes
                    // found. If it is the third match in the file, occurrence is 3.
                    if (index > sel) {
                        int indexend = m.Index + m.Value.Length;
                        if (indexend > selend) {
                            if (found < 0) {
                                occurrence = count;
                                found = m.Index;
                                length = m.Value.Length;
                            }
                        }
                    }
                }

                // No match anywhere: the code only beeps, and the selection is left as it is.
                if (fist_found < 0) {
                    SystemSounds.Beep.Play();
                }
                else if (found < 0) {
                    SystemSounds.Beep.Play();
                    found = fist_found;
                    occurrence = 1;
                }

                // The code scrolls before selecting so the match is in view. ln is 0-based, hence
                // the +1 in the message.
                if (found >= 0) {
                    int ln = rtb.GetLineFromCharIndex(found);
                    _editableFile.ScrollToLine(ln);
                    rtb.SelectionStart = found;
                    rtb.SelectionLength = length;
                    // The dialog moves if it now covers the editor.
                    MoveAwayFromSelection();
                    string s = string.Format(
                        "Found text instance {0} of {1} at line {2}",
                        occurrence, count, (ln + 1));
                    MainForm.Explain(s);
                }
            }

            return matches;
        }

        /// <summary>
        /// Replace and Ctrl+H need an active editor that is not in Mixed-Assembly View. Either case
        /// shows a message and returns FAIL.
        /// </summary>
        private PASSFAIL WarnIfNoEditableFileOrMixedAssembly()
        {
            if (_editableFile == null) {
                Gasket.Info("An editable file must be active to perform this operation");
                return PASSFAIL.FAIL;
            }
            if (_editableFile.MixedAssemblyView) {
                Gasket.Info("This function is not available 'Mixed-Assembly View");
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Never fails. A checked and visible 'Search Included Files' box is reported and
        /// unchecked, and the calling operation then goes on.
        /// </summary>
        private PASSFAIL WarnIfSearchIncludedFilesInvalid(string operationStr)
        {
            if (includedFilesChkbox.Checked && includedFilesChkbox.Visible) {
                Gasket.Info(
                    "Operation '" + operationStr + "' with 'Search Included Files' selected " + Environment.NewLine +
                    "is not allowed. Search of included files is being disabled.");
                includedFilesChkbox.Checked = false;
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Pushes the current text of all four boxes onto their histories, skipping blank ones.
        /// </summary>
        private void PushAllComboBoxes()
        {
            if (AshUtil.IsValidStr(findComboBox.Text)) {
                PushComboBoxText(findComboBox, findComboBox.Text);
            }
            if (AshUtil.IsValidStr(replaceComboBox.Text)) {
                PushComboBoxText(replaceComboBox, replaceComboBox.Text);
            }
            if (AshUtil.IsValidStr(fileTypesComboBox.Text)) {
                PushComboBoxText(fileTypesComboBox, fileTypesComboBox.Text);
            }
            if (AshUtil.IsValidStr(directoryComboBox.Text)) {
                PushComboBoxText(directoryComboBox, directoryComboBox.Text);
            }
        }

        /// <summary>
        /// Moves str to the front of the history, inserting it if new, and makes it the box text.
        /// It then widens the drop-down to the longest item and trims the list to
        /// MAX_COMBO_BOX_COUNT. Blank strings are ignored. Example: [a,b,c] with b gives [b,a,c]. A
        /// new d gives [d,a,b,c]. With 20 items already present, the oldest is dropped.
        /// </summary>
        private void PushComboBoxText(ComboBox comboBox, string str)
        {
            const bool isOnlyMoveToFrotAlreadyInList = true;

            if (AshUtil.IsValidStr(str)) {
                if (!comboBox.Items.Contains(str)) {
                    // Items.Contains compares with Equals, so entries that differ only in case are
                    // kept apart.
                    comboBox.Items.Insert(0, str);
                }

                if (isOnlyMoveToFrotAlreadyInList) {
                    // Move the item to the front of the list
                    int index = comboBox.Items.IndexOf(str);
                    if (index != 0) {
                        comboBox.Items.Remove(str);
                        comboBox.Items.Insert(0, str);
                    }
                    comboBox.Text = str;
                }

                // Resize drop down list if necessary
                int largestSize = comboBox.Width;
                // The drop-down width never goes below the box width.
                foreach (Object o in comboBox.Items) {
                    int itemSize = TextRenderer.MeasureText(
                        o.ToString(), comboBox.Font).Width;
                    if (itemSize > largestSize) {
                        largestSize = itemSize;
                    }
                }
                comboBox.DropDownWidth = largestSize;

                // Remove items at end of list... 
                while (comboBox.Items.Count > MAX_COMBO_BOX_COUNT) {
                    // Removes from the end, which holds the least recently pushed items.
                    comboBox.Items.RemoveAt(comboBox.Items.Count - 1);
                }
            }
        }

        /// <summary>
        /// Next unchecks a visible included-files option before searching once.
        /// </summary>
        private void nextBtn_Click(object sender, EventArgs e)
        {
            if (WarnIfSearchIncludedFilesInvalid("Next") != PASSFAIL.PASS) {
                return;
            }
            RunOnce();
        }

        /// <summary>
        /// When the dialog is not yet in Replace mode, the first click only switches to Replace and
        /// shows its controls. In Replace mode, if the selection equals the Find text under the
        /// case option, it is replaced and the new text selected. RunOnce then moves to the next
        /// match.
        /// </summary>
        private void HandleReplaceBtnClick(object sender, EventArgs e)
        {
            if (WarnIfNoEditableFileOrMixedAssembly() != PASSFAIL.PASS) {
                return;
            }
            if (WarnIfSearchIncludedFilesInvalid("Replace") != PASSFAIL.PASS) {
                return;
            }

            string searchText = findComboBox.Text;
            string replaceText = replaceComboBox.Text;
            if (AshUtil.IsValidStr(searchText)) {
                PushComboBoxText(findComboBox, searchText);
            }

            if (AshUtil.IsValidStr(replaceText)) {
                PushComboBoxText(replaceComboBox, replaceText);
                // The raw typed text is stored in history first, so the history keeps the typed
                // backslash sequences and only the text used is converted.
                replaceText = GetReplacementText();
            }

            RichTextBox rtb = _editableFile.RichTextBox;

            // Outside Replace mode, Find and FindInFiles switch to Replace. Any other value is
            // reported and nothing changes.
            if (!IsAnyReplace()) {
                if (_operation == Operation.Find ||
                    _operation == Operation.FindInFiles) {

                    _operation = Operation.Replace;
                }
                else if (_operation != Operation.Replace) {
                    Gasket.Bug("Unexpected operation, replace btn click");
                    return;
                }
                ShowHideAll();
                replaceComboBox.Focus();
                return;
            }

            string sel = rtb.SelectedText;
            // Compares with the plain Find text, not the regex, under the same case rule as the
            // search.
            bool isCaseSel = caseSensitiveChkBox.Checked ?
                AshUtil.StrEqualsCaseSensitive(sel, searchText) :
                AshUtil.StrEqualsCaseIgnore(sel, searchText);
            if (isCaseSel) {
                // The replace flag and the undo record are set before SelectedText is assigned.
                // HandleReplaceAllClick uses the same order.
                _editableFile.ChangeFromReplace = true;
                _editableFile.RecordRedoUndoReplace(replaceText);
                int savedSelectionStart = rtb.SelectionStart;
                rtb.SelectedText = replaceText;
                // Reselecting the replacement makes RunOnce search after it. Example: replacing
                // 'foo' with 'foofoo' at 10 selects 10..16. The inner 'foo' at 13 ends at 16,
                // which is not past 16, so it is not matched again.
                rtb.Select(savedSelectionStart, replaceText.Length);
            }
            RunOnce();
        }

        /// <summary>
        /// Gets every match in the file from RunOnce, then replaces them in order, shifting each
        /// later index by the running length change in sofar. Example: 'ab' replaced with 'xyz' at
        /// indexes 3 and 10; the first replacement adds 1, so the second is made at 11. The top
        /// visible line and the selection are restored afterwards, with the selection start shifted
        /// for each replacement before it.
        /// </summary>
        private void HandleReplaceAllClick(object sender, EventArgs ev)
        {
            if (WarnIfNoEditableFileOrMixedAssembly() != PASSFAIL.PASS) {
                return;
            }
            if (WarnIfSearchIncludedFilesInvalid("Replace All") != PASSFAIL.PASS) {
                return;
            }

            string replace = GetReplacementText();
            int replaceLen = replace.Length;
            RichTextBox rtb = _editableFile.RichTextBox;

            int top = _editableFile.GetTopVisibleLine(false);
            int selStart = rtb.SelectionStart;
            int selLen = rtb.SelectionLength;
            // RunOnce also prompts in Replace mode, moves the selection and may beep. A null
            // result means nothing is replaced.
            MatchCollection matchCollection = RunOnce();
            if (matchCollection == null) {
                return;
            }

            int sofar = 0;
            int addedLength = 0;
            foreach (Match match in matchCollection) {
                int index = match.Index;
                int length = match.Value.Length;
                rtb.SelectionStart = index + sofar;
                rtb.SelectionLength = length;
                // The length change of this replacement, positive when the replacement is longer
                // than the matched text.
                addedLength = replace.Length - rtb.SelectedText.Length;
                sofar += addedLength;

                _editableFile.ChangeFromReplace = true;
                _editableFile.RecordRedoUndoReplace(replace);
                rtb.SelectedText = replace;

                if (index < selStart) {
                    selStart += addedLength;
                }
            }

            // Restores the view to the top line recorded before replacing.
            _editableFile.MakeTopLine(top);
            try {
                rtb.SelectionStart = selStart;
                // addedLength keeps the value from the last replacement. An exception from setting
                // the selection is caught and passed to Gasket.Bug rather than thrown on.
                rtb.SelectionLength = selLen + addedLength;
            }
            catch (Exception ex) {
                Gasket.Bug(ex.Message + " ID-5C82C2F2");
            }
        }

        /// <summary>
        /// KeyPreview is on, so this sees keys before the focused control. Enter or F3 runs the
        /// mode's action: Find All for Find in Files, otherwise a click on Replace or Next followed
        /// by a marker refresh, and then focus goes back to the box being typed in. Escape hides
        /// the dialog. Ctrl+F and Ctrl+Shift+F switch to Find or Find in Files, and Ctrl+H switches
        /// to Replace. findText is read first and written back after ShowHideAll.
        /// </summary>
        private void SearchFile_KeyDown(object sender, KeyEventArgs e)
        {
            string findText = findComboBox.Text;
            if (e.KeyData == Keys.Return || e.KeyCode == Keys.F3) {
                ComboBox cb = (_operation == Operation.Replace)
                    ? replaceComboBox
                    : findComboBox;
                // Marked handled so the key is not also processed by the focused combo box.
                e.Handled = true;
                if (_operation == Operation.FindInFiles) {
                    RunInMultipleFiles();
                }
                else if (_editableFile != null) {
                    RichTextBox richTextBox = _editableFile.RichTextBox;
                    Button button = (_operation == Operation.Replace)
                        ? replaceBtn
                        : nextBtn;
                    button.PerformClick();
                    string fileText = richTextBox.Text;
                    UpdateSearchMarkers(fileText, _editableFile);
                    _editableFile.SetMarkersAndUpdate(true);
                }
                // Focusing the form and then setting ActiveControl returns focus to the box after
                // the button click.
                Focus();
                ActiveControl = cb;
            }
            else if (e.KeyData == Keys.Escape) {
                HideButtonClick(sender, e);
            }
            else if (e.Control && e.KeyCode == Keys.F) {
                if (e.Shift) {
                    _operation = Operation.FindInFiles;
                }
                else {
                    _operation = Operation.Find;
                }
                ShowHideAll();
                findComboBox.Text = findText;
                findComboBox.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.H) {
                if (WarnIfNoEditableFileOrMixedAssembly() != PASSFAIL.PASS) {
                    return;
                }
                _operation = Operation.Replace;
                ShowHideAll();
                findComboBox.Text = findText;
                replaceComboBox.Focus();
            }
        }

        /// <summary>
        /// Swallows the Enter character, since KeyDown has already run the search for it.
        /// </summary>
        private void SearchFile_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Choosing a Find history item rebuilds the file's search markers for that text.
        /// </summary>
        private void HandleFindComboBoxSelChanged(object sender, EventArgs e)
        {
            if (_editableFile != null) {
                RichTextBox rtb = _editableFile.RichTextBox;
                string fileText = rtb.Text;
                UpdateSearchMarkers(rtb.Text, _editableFile);
                _editableFile.SetMarkersAndUpdate(true);

                // Keep focus on the Find combobox... 
                // See HandleScopeBtnChange...
                findComboBox.Focus();
            }
        }

        /// <summary>
        /// Opens a folder picker that starts at the directory from GetAndCleanDirectoryList.
        /// Choosing a folder switches the scope to Files in Directory and puts the folder at the
        /// front of the directory history.
        /// </summary>
        private void HandleDirectoryBtnClick(object sender, EventArgs e)
        {
            if (MainForm.Form.WindowState == FormWindowState.Minimized) {
                MainForm.Form.RestoreFromMinimzied(MainForm.Form);
            }
            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description += " Source Code Search Directory";
            FileName directoryFileName = GetAndCleanDirectoryList();
            folderDialog.SelectedPath = directoryFileName.Read();
            if (folderDialog.ShowDialog() == DialogResult.OK) {
                // Checking this button raises HandleScopeBtnChange, which switches to Find in
                // Files.
                filesInDirectoryBtn.Checked = true;
                string selectedDirectory = folderDialog.SelectedPath;
                PushComboBoxText(directoryComboBox, selectedDirectory);
            }
        }

        /// <summary>
        /// CheckedChanged fires for both the button being unchecked and the one being checked, and
        /// only the checked one is handled. A multi-file scope is remembered for Run and switches
        /// to Find in Files. Current File turns Find in Files back into Find and leaves Find and
        /// Replace unchanged.
        /// </summary>
        private void HandleScopeBtnChange(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (!rb.Checked) {
                return;
            }

            if (rb == null) {
                Gasket.Bug("Invalid button, HandleScopeBtnChange");
            }
            else if (rb != currentFileBtn) {
                _lastCheckedMultiFileBtn = rb;
                _operation = Operation.FindInFiles;
                MainForm.Explain("Files Search mode is 'Find in Files'");
            }
            // Restore Find in current file mode
            else if (rb == currentFileBtn && _operation == Operation.FindInFiles) {
                _operation = Operation.Find;
                MainForm.Explain("Files Search mode is 'Find'");
            }
            // Already in Find in current file mode
            else if (rb == currentFileBtn && _operation == Operation.Find) {
                // Do nothing
            }
            // Restore Replace in current file mode
            else if (rb == currentFileBtn && _operation == Operation.Replace) {
                // Do nothing
            }
            else {
                Gasket.Bug("Invalid state, Scope Button Change");
            }
            ShowHideAll();

            // Do NOT set the focus to findComboBox here, because
            // when in Replace search text mode the focus needs to
            // stay on this text box, else it may be too hard to use.
            // See HandleFindComboBoxSelChanged
        }

        /// <summary>
        /// Find All always goes through RunInMultipleFiles, so with Current File checked it
        /// searches that one file and lists the hits in the output window.
        /// </summary>
        private void HandleFindAllBtn(object sender, EventArgs e)
        {
            RunInMultipleFiles();
        }

        /// <summary>
        /// Clears the editor's search markers and hides its selection highlight. The form is then
        /// hidden, not closed, so its state is kept for the next Run.
        /// </summary>
        private void HideButtonClick(object sender, EventArgs e)
        {
            if (_editableFile != null) {
                _editableFile.SetMarkersAndUpdate(false);
                _editableFile.RichTextBox.HideSelection = true;
            }
            Hide();
        }

        /// <summary>
        /// A close by the user is cancelled and turned into a hide, which keeps the form alive.
        /// Other close reasons go ahead.
        /// </summary>
        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                HideButtonClick(sender, e);
            }
        }

        public PASSFAIL UpdateSearchMarkers(string textToSearch, EditableFile ef)
        {
            if (ef == null) {
                return PASSFAIL.FAIL;
            }

            PASSFAIL ret = PASSFAIL.FAIL;
            try {
                int fileKey = _editableFile.UniqueFileIndex;
                LineInfoMgr.RemoveAllLineInfoType(LineInfo.Type.Search, fileKey);
                MatchCollection matchCollection = GetMatchCollection(textToSearch);
                if (    matchCollection != null && 
                        matchCollection.Count > 0 &&
                        matchCollection.Count < 100) {

                    // The Push and Pop calls bracket the marker loop.
                    ef.PushScreenViewDisableScroll(false);

                    foreach (Match match in matchCollection) {
                        int index = match.Index;
                        int lineNum = ef.RichTextBox.GetLineFromCharIndex(index);
                        int length = match.Length;
                        int lineStart = ef.RichTextBox.GetFirstCharIndexFromLine(lineNum);
                        int offset = index - lineStart;
                        ef.AddSearchLineInfo(lineNum, offset, length);
                    }
                    
                    ef.PopScreenViewMaybeEnable();    
                }
           }
            catch (Exception e) {
                Gasket.Bug(e.Message + " ID-12C73C10");
            }
            return ret;
        }

        /// <summary>
        /// Used when ProjectFile.GetIncludedFiles fails. It reads the file's text, finds each
        /// #include "x" or #include &lt;x&gt; at a line start, and passes every path through
        /// RemoveRelativePath with the including file. Paths that resolve and exist are added to
        /// fileNameList; a resolved path that does not exist sets anyIncludeFileNoExist. Only
        /// direct includes are read. Fails for a partly qualified name, a missing file or
        /// unreadable text.
        /// </summary>
        private PASSFAIL GetIncludedFilesSimple(FileName fileName, List<FileName> fileNameList, out bool anyIncludeFileNoExist)
        {
            PASSFAIL retval = PASSFAIL.PASS;
            anyIncludeFileNoExist = false;

            if (!fileName.IsFullPathIncluded()) {
                Gasket.Bug("Partially qualified filename, GetIncludedFilesSimple()");
                return PASSFAIL.FAIL;
            }

            if (!fileName.IsExist) {
                return PASSFAIL.FAIL;
            }

            bool isMixedAsm = false;
            // The text comes from the open editor when the file is open, else from disk.
            string fileText = GetFileText(fileName, true, out isMixedAsm);
            if (fileText == null) {
                return PASSFAIL.FAIL;
            }

            // 'regularIncludes' should match on: #include  "abc.h"   #include <C:\cde\def\fgf.h>
            // 'regularIncludes' should not match on:  #include  <stdio.h
            // 'regularIncludes' should not match on:  Sta#include <stdio.h
            // 'regularIncludes' should not match on:  #include \rstdio.h
            string patternIncludeRegular = @"(^|\r\n|\r|\n)\#include[\s]+((""(?<include>.*)"")|(<(?<include>.*)>))";
            // Both alternatives name their group include, so g.Value is the path without quotes or
            // brackets. CultureInvariant is the only option, so matching is case-sensitive and ^
            // anchors only at the start of the text. The line-break alternatives cover every later
            // line.
            Regex regExInludeReg = new Regex(patternIncludeRegular, RegexOptions.CultureInvariant);
            try {
                MatchCollection matchesReg = regExInludeReg.Matches(fileText);
                foreach (Match m in matchesReg) {
                    Group g = m.Groups["include"];
                    string path = g.Value;
                    FileName f = new FileName(path);
                    if (f.RemoveRelativePath(fileName, f) == PASSFAIL.PASS) {
                        if (f.IsExist) {
                            fileNameList.Add(f);
                        }
                        else {
                            anyIncludeFileNoExist = true;
                        }
                    }
                }
            }
            catch (Exception e) {
                Gasket.Bug(e.Message + " ID-E278EA0C");
            }

            return retval;
        }

        /// <summary>
        /// Builds the search Regex from the Find box. Plain text has its special characters escaped
        /// and, with Whole Word, is wrapped in \b. With Regular Expression checked, the text is
        /// used as typed and Whole Word has no effect. IgnoreCase is added unless Case Sensitive is
        /// checked. A pattern that fails to compile shows a message box and returns null. Example:
        /// literal 'a.b' with Whole Word becomes \ba\.b\b.
        /// </summary>
        public MatchCollection GetMatchCollection(string textToSearch)
        {
            MatchCollection matches = null;
            RegexOptions options =
            caseSensitiveChkBox.Checked ?
                RegexOptions.CultureInvariant :
                RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;

            string findStr = findComboBox.Text;
            int findTextLength = findComboBox.Text.Length;
            if (!regularExpressionChkBox.Checked) {
                findStr = UnLiteralize(findStr);
                if (wholeWordChkBox.Checked) {
                    findStr = @"\b" + findStr + @"\b";
                }
            }
            Regex regEx;
            try {
                regEx = new Regex(findStr, options);
            }
            catch {
                MessageBox.Show("Invalid regular expression");
                return matches;
            }

            try {
                matches = regEx.Matches(textToSearch);
            }
            catch (Exception e) {
                Gasket.Bug(e.Message + " ID-81BAD874");
            }
            return matches;
        }

        /// <summary>
        /// Puts a backslash before each listed metacharacter so the text matches as written.
        /// Example: 'x(1)+y' becomes x\(1\)\+y.
        /// </summary>
        private string UnLiteralize(string expr)
        {
            char[] specChar = new char[] {
            '\\', '^', '$', '*', '+', '?', '.', '|', '{', '[', '(',  ')'};
            string outexpr = "";
            char ch;
            bool found;
            foreach (char ch2 in expr) {
                ch = ch2;
                found = false;
                foreach (char sc in specChar) {
                    if (ch == sc) {
                        found = true;
                    }
                }
                if (found) {
                    outexpr += "\\" + ch;
                }
                else {
                    outexpr += ch;
                }
            }
            return outexpr;
        }

        /// <summary>
        /// Converts \t and \n only when Smart Replacement is both checked and visible, and
        /// ShowHideAll shows it only in Replace mode.
        /// </summary>
        private string GetReplacementText()
        {
            string replacementText = replaceComboBox.Text;
            if (smartReplaceChkBox.Checked && smartReplaceChkBox.Visible) {
                replacementText = ConvertTabAndCr(replacementText);
            }
            return replacementText;
        }

        /// <summary>
        /// Splits on backslashes and rebuilds the string. A part following a single backslash that
        /// starts with t or n has that letter turned into a tab or Environment.NewLine. Any other
        /// part keeps its backslash, and a doubled backslash gives one literal backslash whose next
        /// part is copied as is. Example: \t\tHappy splits into '', 't', 'tHappy' and yields two
        /// tabs and Happy. Happy \\to gives 'Happy \to' with a literal backslash.
        /// </summary>
        private string ConvertTabAndCr(string startStr)
        {
            string[] strArray = startStr.Split(new char[] { '\\' });

            string endStr = "";
            bool isAfterBackslash = false;
            bool isFirst = true;
            foreach (string part in strArray) {
                if (isAfterBackslash) {
                    if (part.Length == 0) {
                        endStr = endStr + @"\";
                    }
                    else if ((part.Length > 0) && (part[0] == 't')) {
                        endStr = endStr + "\t" + part.Remove(0, 1);
                    }
                    else if ((part.Length > 0) && (part[0] == 'n')) {
                        endStr = endStr + Environment.NewLine + part.Remove(0, 1);
                    }
                    else {
                        endStr = endStr + @"\" + part;
                    }
                }
                else {
                    endStr = endStr + part;
                }
                // After the first part (even an empty one, meaning the string began with a
                // backslash) and after every non-empty part, the next part follows a backslash.
                // After an empty later part, which is the second half of a doubled backslash, it
                // does not, so that part is copied literally.
                isAfterBackslash = (part.Length != 0) || (isFirst && (part.Length == 0));
                isFirst = false;
            }
            return endStr;
        }

        /// <summary>
        /// Checks ConvertTabAndCr against five expected strings: leading tab escapes, doubled
        /// backslashes kept as single literal ones, a newline escape, a single tab escape and plain
        /// text. Returns FAIL if any differs. It also runs GetIncludedFilesSimple on a fixed path,
        /// and that result does not affect the return value.
        /// </summary>
        public PASSFAIL DiagnosticTest()
        {
            PASSFAIL retVal = PASSFAIL.PASS;
            string startStr = @"\t\tHappy";
            string goldStr = "\t\tHappy";
            string endStr = ConvertTabAndCr(startStr);
            if (endStr != goldStr) {
                retVal = PASSFAIL.FAIL;
            }

            startStr = @"Happy \\to be a \\nome abcdefghijklmnopqrstuvwxyz";
            goldStr = @"Happy \to be a \nome abcdefghijklmnopqrstuvwxyz";
            endStr = ConvertTabAndCr(startStr);
            if (endStr != goldStr) {
                retVal = PASSFAIL.FAIL;
            }

            startStr = @"Happy to be a \nome abcdefghijklmnopqrstuvwxyz";
            goldStr = "Happy to be a " + Environment.NewLine + "ome abcdefghijklmnopqrstuvwxyz";
            endStr = ConvertTabAndCr(startStr);
            if (endStr != goldStr) {
                retVal = PASSFAIL.FAIL;
            }

            startStr = @"Happy \to be a nome abcdefghijklmnopqrstuvwxyz";
            goldStr = "Happy \to be a nome abcdefghijklmnopqrstuvwxyz";
            endStr = ConvertTabAndCr(startStr);
            if (endStr != goldStr) {
                retVal = PASSFAIL.FAIL;
            }

            startStr = @"Happy to be a nome abcdefghijklmnopqrstuvwxyz";
            goldStr = @"Happy to be a nome abcdefghijklmnopqrstuvwxyz";
            endStr = ConvertTabAndCr(startStr);
            if (endStr != goldStr) {
                retVal = PASSFAIL.FAIL;
            }

            List<FileName> fileNameList = new List<FileName>();
            FileName fileName = new FileName(@"C:\CdMtdt\DemoETpuSet2_EngineDemo\ETEC_fs_func_set.c");
            bool anyIncludeFileNoExist;
            GetIncludedFilesSimple(fileName, fileNameList, out anyIncludeFileNoExist);

            return retVal;
        }

        /// <summary>
        /// Writes each checked option as a 'true' attribute on the current element and omits
        /// unchecked ones, then writes child elements for the four histories. XmlTextWriter accepts
        /// attributes only before child content, so the attributes must come first.
        /// </summary>
        public void SaveProject(XmlTextWriter writer)
        {
            if (caseSensitiveChkBox.Checked) {
                writer.WriteAttributeString("case", "true");
            }
            if (wholeWordChkBox.Checked) {
                writer.WriteAttributeString("word", "true");
            }
            if (regularExpressionChkBox.Checked) {
                writer.WriteAttributeString("regex", "true");
            }
            if (includedFilesChkbox.Checked) {
                writer.WriteAttributeString("include", "true");
            }
            if (subDirectoriesChkBox.Checked) {
                writer.WriteAttributeString("sub_dirs", "true");
            }
            if (refFolderChkBox.Checked) {
                writer.WriteAttributeString("ref_folder", "true");
            }
            if (scriptsChkBox.Checked) {
                writer.WriteAttributeString("scripts", "true");
            }
            if (vectorsChkBox.Checked) {
                writer.WriteAttributeString("vectors", "true");
            }
            if (smartReplaceChkBox.Checked) {
                writer.WriteAttributeString("smart_replace", "true");
            }
            if (listNoneFoundChkBox.Checked) {
                writer.WriteAttributeString("list_none_found", "true");
            }

            // Each call first pushes the box's current text, so the current text is saved as the
            // first entry.
            SaveProjectComboBox(writer, findComboBox, "find");
            SaveProjectComboBox(writer, replaceComboBox, "replace");
            SaveProjectComboBox(writer, directoryComboBox, "directory");
            SaveProjectComboBox(writer, fileTypesComboBox, "file_types");
        }

        /// <summary>
        /// Seeds the directory history with the project folder and the file-type history with
        /// patterns for the project's targets. It then reads the option attributes, where presence
        /// means checked, and the find, replace, directory and file_types children, appending
        /// values not already listed in file order. The reader must be on the element written by
        /// SaveProject and ends past that element's end tag.
        /// </summary>
        public void RestoreProject(XmlReader reader)
        {
            FileName fileName = MainForm.ProjectFileName;
            // Pushed, so the project folder becomes the front item and the box text.
            if (fileName.IsValidName()) {
                fileName.StripToDir();
                PushComboBoxText(directoryComboBox, fileName.Read());
            }

            IsAnyETpu isAnyETpu; IsAnyCpu32 isAnyCpu32; IsAnyMc33816 isAnyMc33816; IsAnyGtm isAnyGtm;
            int objFileNameTypes;
            ProjectFile.IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out objFileNameTypes);
            bool isAnyTgtTc = isAnyETpu == IsAnyETpu.Yes, isAnyTgtCold = isAnyCpu32 == IsAnyCpu32.Yes, isAnyTgtArm = isAnyMc33816 == IsAnyMc33816.Yes;
            // Each push goes to the front, so the pattern pushed last ends up first and becomes
            // the box text. If both groups apply, the second group's list comes first.
            if (isAnyTgtCold || isAnyTgtTc) {
                PushComboBoxText(fileTypesComboBox, "*.Vector");
                PushComboBoxText(fileTypesComboBox, "*.ETpuCommand");
                PushComboBoxText(fileTypesComboBox, "*.c,*.h");
            }
            if (isAnyTgtArm) {
                PushComboBoxText(fileTypesComboBox, "*.Vector");
                PushComboBoxText(fileTypesComboBox, "*.Spd816Command");
                PushComboBoxText(fileTypesComboBox, "*.psc,*.def,*.h");
            }

            // A missing attribute means unchecked, matching SaveProject, which writes only checked
            // options.
            caseSensitiveChkBox.Checked = (reader.GetAttribute("case") != null);
            wholeWordChkBox.Checked = (reader.GetAttribute("word") != null);
            regularExpressionChkBox.Checked = (reader.GetAttribute("regex") != null);
            includedFilesChkbox.Checked = (reader.GetAttribute("include") != null);
            subDirectoriesChkBox.Checked = (reader.GetAttribute("sub_dirs") != null);
            refFolderChkBox.Checked = (reader.GetAttribute("ref_folder") != null);
            scriptsChkBox.Checked = (reader.GetAttribute("scripts") != null);
            vectorsChkBox.Checked = (reader.GetAttribute("vectors") != null);
            smartReplaceChkBox.Checked = (reader.GetAttribute("smart_replace") != null);
            listNoneFoundChkBox.Checked = (reader.GetAttribute("list_none_found") != null);

            reader.MoveToContent();

            if (reader.IsEmptyElement) {
                reader.Read(); // Consume empty element and advance
                return;
            }
            else {
                reader.Read(); // Consume element but do not advance
                // Each child element is read and skipped as a whole. The first node that is not a
                // start element, normally the parent's end tag, is consumed and ends the loop.
                while (!reader.EOF) {
                    if (reader.IsStartElement()) {
                        switch (reader.Name) {
                            case "find":
                                {
                                    string str = reader.GetAttribute("val");
                                    if (AshUtil.IsValidStr(str) &&
                                        findComboBox.Items.IndexOf(str) < 0) {
                                        // Items are appended, so the saved order (front first) is
                                        // kept after any seeded entries. Values already present
                                        // are not added twice.
                                        findComboBox.Items.Add(str);
                                    }
                                }
                                break;
                            case "replace":
                                {
                                    string str = reader.GetAttribute("val");
                                    if (AshUtil.IsValidStr(str) &&
                                        replaceComboBox.Items.IndexOf(str) < 0) {
                                        replaceComboBox.Items.Add(str);
                                    }
                                }
                                break;
                            case "directory":
                                {
                                    string str = reader.GetAttribute("val");
                                    if (AshUtil.IsValidStr(str) &&
                                        directoryComboBox.Items.IndexOf(str) < 0) {
                                        directoryComboBox.Items.Add(str);
                                    }
                                }
                                break;
                            case "file_types":
                                {
                                    string str = reader.GetAttribute("val");
                                    if (AshUtil.IsValidStr(str) &&
                                        fileTypesComboBox.Items.IndexOf(str) < 0) {
                                        fileTypesComboBox.Items.Add(str);
                                    }
                                }
                                break;
                        }
                        reader.Skip(); // Consume the element and advance
                    }
                    else {
                        // In case of text node or whatever unexpected thing,
                        // consume it and advance
                        reader.Read();
                        break;
                    }
                }
            }
            // Set to top of list by pushing the first item in the list...
            if (replaceComboBox.Items.Count > 0) {
                // Only the Replacement text is set here. AfterProjectLoad fills any other box that
                // is still empty.
                replaceComboBox.Text = replaceComboBox.Items[0].ToString();
            }
        }

        /// <summary>
        /// Empties all four histories and their text. The option check boxes keep their state.
        /// </summary>
        public void RestoreDefault()
        {
            findComboBox.Text = "";
            findComboBox.Items.Clear();

            replaceComboBox.Text = "";
            replaceComboBox.Items.Clear();

            directoryComboBox.Text = "";
            directoryComboBox.Items.Clear();

            fileTypesComboBox.Text = "";
            fileTypesComboBox.Items.Clear();
        }

        /// <summary>
        /// Places the dialog flush with the main form's right edge and below its panel top plus the
        /// toolbar height. Each box whose text is empty gets its first history item.
        /// </summary>
        public void AfterProjectLoad()
        {
            int x = MainForm.Form.Right;
            Left = x - Width;
            int y = MainForm.Form.Location.Y + MainForm.Form.mainPanel.Location.Y + MainForm.Form.toolStrip1.Height;
            Top = y;

            if (findComboBox.Items.Count > 0) {
                if (!AshUtil.IsValidStr(findComboBox.Text)) {
                    findComboBox.Text = findComboBox.Items[0].ToString();
                }
            }
            if (replaceComboBox.Items.Count > 0) {
                if (!AshUtil.IsValidStr(replaceComboBox.Text)) {
                    replaceComboBox.Text = replaceComboBox.Items[0].ToString();
                }
            }
            if (directoryComboBox.Items.Count > 0) {
                if (!AshUtil.IsValidStr(directoryComboBox.Text)) {
                    directoryComboBox.Text = directoryComboBox.Items[0].ToString();
                }
            }
            if (fileTypesComboBox.Items.Count > 0) {
                if (!AshUtil.IsValidStr(fileTypesComboBox.Text)) {
                    fileTypesComboBox.Text = fileTypesComboBox.Items[0].ToString();
                }
            }

            // Leaves the caret at the start of the file types text with nothing selected.
            fileTypesComboBox.SelectionStart = 0;
            fileTypesComboBox.SelectionLength = 0;
        }

        /// <summary>
        /// Pushes the box's text so it is saved first, then writes one &lt;tag val="..."&gt;
        /// element per item 1 to 80 characters long. count is post-incremented before the compare,
        /// so the 22nd qualifying item sees 21 &gt; 20 and stops the loop, and at most 21 elements
        /// are written.
        /// </summary>
        private void SaveProjectComboBox(XmlTextWriter writer, ComboBox comboBox, string tag)
        {
            string s = comboBox.Text;
            if (AshUtil.IsValidStr(s)) {
                PushComboBoxText(comboBox, s);
            }
            int count = 0;
            foreach (string str in comboBox.Items) {
                if ((str != null) && (str.Length > 0) && (str.Length <= 80)) {
                    if (count++ > MAX_COMBO_BOX_COUNT) {
                        break;
                    }
                    writer.WriteStartElement(tag);
                    writer.WriteAttributeString("val", str);
                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// False only while RunInMultipleFiles calls TabPageMgr.BuildOutputClearAndPop.
        /// SetCurrentFile ignores calls while it is false.
        /// </summary>
        private bool _editableFileChangeEnable = true;

        /// <summary>
        /// Current dialog mode. It is Invalid until Run or a shortcut sets it.
        /// </summary>
        private Operation _operation;
        /// <summary>
        /// Editor searched by single-file operations and given search markers. When it is null,
        /// Next, Replace and Current File are hidden.
        /// </summary>
        private EditableFile _editableFile;
        /// <summary>
        /// Last multi-file scope button checked, restored by Run for Find in Files. It is null
        /// until one is chosen.
        /// </summary>
        private RadioButton _lastCheckedMultiFileBtn;

        /// <summary>
        /// Clears and shows the output pane, builds a file list for the chosen scope, caps it at
        /// MAX_SEARCH_FILES and can add included files. For each file it writes 'name:line: text'
        /// once for every line holding a match, plus an optional 'None found' line. Warnings and a
        /// total follow. Line numbers come from walking a line-splitting regex alongside the
        /// ascending match indexes.
        /// </summary>
        private PASSFAIL RunInMultipleFiles()
        {
            bool isSearchLimitExceeded = false;
            bool isLineLimitExceeded = false;

            PASSFAIL passFail = CheckFindThisTextAndWarn();
            if (passFail != PASSFAIL.PASS) {
                return PASSFAIL.FAIL;
            }

            _editableFileChangeEnable = false;
            TabPageMgr.BuildOutputClearAndPop();
            _editableFileChangeEnable = true;

            int numLinesFound = 0;
            int numInstancesFound = 0;

            // Pushed without a blank check, since PushComboBoxText ignores blank text itself.
            PushComboBoxText(findComboBox, findComboBox.Text);
            PushComboBoxText(replaceComboBox, replaceComboBox.Text);
            PushComboBoxText(directoryComboBox, directoryComboBox.Text);
            PushComboBoxText(fileTypesComboBox, fileTypesComboBox.Text);

            List<FileName> fileNameList = new List<FileName>();
            if (filesInProjectBtn.Checked) {
                GetFilesInProject(fileNameList);
            }
            else if (openFilesBtn.Checked) {
                // Replaces the list object with the open-file list.
                fileNameList = TabPageMgr.GetOpenFileList();
            }
            else if (filesInDirectoryBtn.Checked) {
                GetFilesInDirectory(fileNameList);
                // An empty non-recursive directory search offers one retry with subdirectories.
                // Declining ends the search.
                if (fileNameList.Count == 0 && !subDirectoriesChkBox.Checked) {
                    if (MessageBox.Show(
                        "No files match the file types criteria in the ONLY directory being searched!" + 
                            Environment.NewLine +
                            Environment.NewLine + 
                        "Oddly, the 'search sub directories' option is not selected." +
                            Environment.NewLine +
                            Environment.NewLine + 
                        "Would you like to enable the 'search sub directories' option and try again?" ,
                        "Search Subdirectories?",
                        MessageBoxButtons.YesNo) == DialogResult.Yes) {

                        subDirectoriesChkBox.Checked = true;
                        // The retry appends to the same list, which is still empty at this point.
                        GetFilesInDirectory(fileNameList);
                    }
                    else {
                        return PASSFAIL.FAIL;
                    }
                }
                if (fileNameList.Count == 0) {
                    Gasket.Info("No files match the file types criteria");
                    return PASSFAIL.FAIL;
                }
            }
            else if (currentFileBtn.Checked) {
                if (_editableFile == null) {
                    Gasket.Info("A file must be selected to perform this operation");
                    return PASSFAIL.FAIL;
                }
                FileName f = new FileName(_editableFile.GetFileName().Read());
                fileNameList.Add(f);
            }
            else {
                Gasket.Bug("Missing button support, RunInMultipleFiles();");
            }

            // Truncation sets isSearchLimitExceeded, which also skips the included-files step
            // below.
            if (ThrottleFiles(fileNameList) != PASSFAIL.PASS) {
                isSearchLimitExceeded = true;
            }

            // Handle "Search Included Files" option...
            bool isAnyExtSearchUnavail = false;
            bool anyIncludeFileNoExist = false;
            // Includes are gathered for each file whose suffix Lookup accepts, first with
            // ProjectFile.GetIncludedFiles and, when that fails, with the direct #include scan.
            // Rejected suffixes are flagged for a warning. Example: 150 listed files and 60
            // includes make 210 > 199, so expansion stops and the limit warning is printed.
            if (includedFilesChkbox.Checked &&
                includedFilesChkbox.Visible &&
                !isSearchLimitExceeded) {

                List<FileName> searchedFileNameList = new List<FileName>();
                foreach (FileName f in fileNameList) {
                    if (!LookupFileInfo.IsSearchableIncludeFileSuffix(f)) {
                        isAnyExtSearchUnavail = true;
                        continue;
                    }

                    if (ProjectFile.GetIncludedFiles(f, searchedFileNameList) != PASSFAIL.PASS) {
                        bool isIncludeFileNoExist;
                        GetIncludedFilesSimple(f, searchedFileNameList, out isIncludeFileNoExist);
                        if (isIncludeFileNoExist) {
                            anyIncludeFileNoExist = true;
                        }
                    }

                    // Limit total files to search...
                    int totalFilesToSearch = searchedFileNameList.Count + fileNameList.Count;
                    if (totalFilesToSearch > MAX_SEARCH_FILES) {
                        isSearchLimitExceeded = true;
                        break;
                    }
                }
                // The gathered includes go with fileNameList to FileName.Combine before the search
                // loop.
                FileName.Combine(searchedFileNameList, fileNameList);
            }

            // Line splitter used to map match indexes to line numbers. A line ending in \n matches
            // with its ending. The final unterminated line gets no match, so the block after the
            // walk prints it.
            Regex rgx = new Regex(@".*\r?\n|\r", RegexOptions.CultureInvariant);
            foreach (FileName f in fileNameList) {
                if (isLineLimitExceeded) {
                    break;
                }

                int numReplacementsThisFile = 0;
                // fileName is the display name. When ProjectFile.MakeProjectRelative returns a
                // path, it is opened into fileName and that form appears in the output lines.
                FileName fileName = new FileName(f.Read());
                string project_relative = ProjectFile.MakeProjectRelative(f);
                if (AshUtil.IsValidStr(project_relative)) {
                    fileName.Open(project_relative);
                }

                bool isMixedAsm = false;
                // Open files are read from their editor, which also reports whether they are shown
                // as mixed assembly.
                string fileText = GetFileText(f, true, out isMixedAsm);
                if (fileText == null) {
                    continue;
                }
                if (AshUtil.IsValidStr(fileText)) {
                    MatchCollection matchCollection = GetMatchCollection(fileText);
                    // numReplacementsThisFile counts the matches already placed on lines and
                    // indexes the next one. No text is changed here.
                    bool isMatchCollection = (
                        matchCollection != null &&
                        numReplacementsThisFile < matchCollection.Count &&
                        !isLineLimitExceeded);
                    if (isMatchCollection) {
                        numInstancesFound += matchCollection.Count;
                        // index is the start of the next unplaced match. Regex matches come in
                        // ascending order.
                        int index = matchCollection[numReplacementsThisFile].Index;

                        MatchCollection mc = rgx.Matches(fileText);

                        int lastFoundLine = -1;
                        int lineCount = 1;
                        int lastMatchIndex = 0;
                        // Lines are walked in order, and every match starting before the current
                        // line's end belongs to that line. The line is printed once however many
                        // matches it holds. Example: lines 'ab\n' (end 3) and 'cab\n' (end 7),
                        // with 'ab' matched at 0 and 4, give 'name:1: ab' and 'name:2: cab'.
                        foreach (Match m in mc) {
                            lastMatchIndex = m.Index + m.Length;
                            while (index < lastMatchIndex) {
                                if (lastFoundLine != lineCount) {
                                    string matchStr = m.Value;

                                    // In a mixed-assembly view the 0-based view line (lineCount -
                                    // 1) is mapped through the open editor to a source line and,
                                    // for an assembly line, an offset. The output is
                                    // 'name:src:asm: text' or 'name:src: text', and the mapped
                                    // values are printed plus one.
                                    if (isMixedAsm == true) {
                                        int mixedAsmFileLine = lineCount;
                                        int mixedAsmAsmLine = -1;
                                        TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(
                                                                            TabPageMgr.FindFile(f));
                                        EditableFile ef = tabPageInfo as EditableFile;
                                        if (ef != null) {
                                            ef.MixedAssembly.GetFileAndOffsetLineFromViewLine(
                                                    lineCount - 1,
                                                    out mixedAsmFileLine,
                                                    out mixedAsmAsmLine);
                                        }

                                        if (mixedAsmAsmLine == -1) {
                                            OutputWindow.OutputLines(
                                                fileName.Read() + ":" +
                                                (mixedAsmFileLine + 1).ToString() + ": " +
                                                matchStr);
                                        }
                                        else {
                                            OutputWindow.OutputLines(
                                                fileName.Read() + ":" +
                                                (mixedAsmFileLine + 1).ToString() + ":" +
                                                (mixedAsmAsmLine + 1).ToString() + ": " +
                                                matchStr);
                                        }
                                    }
                                    else {
                                        OutputWindow.OutputLines(
                                            fileName.Read() + ":" +
                                            lineCount.ToString() + ": " +
                                            matchStr);
                                    }
                                    lastFoundLine = lineCount;
                                    ++numLinesFound;
                                    // Once the line cap is reached, the match loop ends and the
                                    // file loop stops before the next file.
                                    if (numLinesFound >= MAX_FOUND_SEARCH_LINES) {
                                        isLineLimitExceeded = true;
                                    }
                                }
                                ++numReplacementsThisFile;
                                isMatchCollection = (
                                    numReplacementsThisFile < matchCollection.Count &&
                                    !isLineLimitExceeded);
                                if (!isMatchCollection) {
                                    break;
                                }
                                index = matchCollection[numReplacementsThisFile].Index;
                            }
                            // Line walking stops once every match is placed or the cap is hit.
                            // lineCount then still holds the last printed line.
                            if (!isMatchCollection) {
                                break;
                            }
                            ++lineCount;
                        }
                        // Matches still unplaced lie past the last line break, on the final
                        // unterminated line. That line is printed once, from lastMatchIndex to the
                        // end of the text.
                        if (isMatchCollection) {
                            string subStr = fileText.Remove(0, lastMatchIndex);
                            OutputWindow.OutputLines(
                                fileName.Read() + ":" + lineCount.ToString() + ": " + subStr);
                            lastFoundLine = lineCount;
                            ++numLinesFound;
                        }
                    }
                }

                // A file with no matches gets a 'None found' line, except in a current-file-only
                // search without includes, or when 'List None Found' is shown but unchecked.
                bool isOkToWarn = (
                    !(currentFileBtn.Checked &&
                      !includedFilesChkbox.Checked) &&
                    !(listNoneFoundChkBox.Visible &&
                      !listNoneFoundChkBox.Checked));
                if (isOkToWarn && numReplacementsThisFile == 0) {
                    OutputWindow.OutputLines("None found in file '" + fileName.Read() + "' ...");
                }
            }

            // numFiles counts the final list, included files too. numInstancesFound counts every
            // match in each searched file, even matches not printed after the line cap.
            int numFiles = fileNameList.Count;
            if (anyIncludeFileNoExist) {
                OutputWindow.OutputLines("WARNING: Some included files could not be found");
            }
            if (isAnyExtSearchUnavail && includedFilesChkbox.Checked && includedFilesChkbox.Visible) {
                OutputWindow.OutputLines("WARNING: Some searched files did not suppport search of any '#include <filename>' files");
            }

            if (isSearchLimitExceeded) {
                OutputWindow.OutputLines("WARNING: Maximim search file count exceeded so some files were skipped");
            }
            if (isLineLimitExceeded) {
                OutputWindow.OutputLines("WARNING: Maximim search files exceeded, some files and/or portions of files were skipped");
            }

            string message = string.Format(
                "{0} instances found in {1} lines of {2} files",
                numInstancesFound,
                numLinesFound,
                numFiles);
            OutputWindow.OutputLines(message);

            return PASSFAIL.FAIL;
        }

        /// <summary>
        /// Splits the File Types text on semicolons, commas and spaces, then appends the files
        /// matching each pattern in the directory box's folder, recursing when Search Sub
        /// Directories is checked. A missing folder returns FAIL with nothing added, and
        /// RunInMultipleFiles then sees an empty list. Example: '*.c,*.h' gives the patterns '*.c'
        /// and '*.h'.
        /// </summary>
        private PASSFAIL GetFilesInDirectory(List<FileName> fileNameList)
        {
            PASSFAIL ret = PASSFAIL.PASS;
            FileName dn = new FileName(directoryComboBox.Text);
            if (!dn.IsDirExist) {
                return PASSFAIL.FAIL;
            }

            bool fileTypesIsValid = false;
            string[] fileTypeArray = Regex.Split(fileTypesComboBox.Text, ";|,| ",
                            RegexOptions.CultureInvariant);
            foreach (string fileType in fileTypeArray) {
                DirectoryInfo dirInfo = new DirectoryInfo(dn.Read());
                FileInfo[] files = null;
                try {
                    SearchOption recurse = 
                        subDirectoriesChkBox.Checked ? 
                        SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

                    // If GetFiles throws for a pattern, the error is reported and the remaining
                    // patterns still run.
                    files = dirInfo.GetFiles(fileType, recurse);
                    foreach (FileInfo fileInfo in files) {
                        FileName oneFileName = new FileName(fileInfo.FullName);
                        fileNameList.Add(oneFileName);
                    }
                    fileTypesIsValid = true;
                }
                catch {
                    Gasket.Info("Errors encountered searching for files");
                    ret = PASSFAIL.FAIL;
                }
            }

            // A pattern that matches nothing still counts as valid. The warning appears only when
            // every pattern threw.
            if (!fileTypesIsValid) {
                Gasket.Warning(
                    "The 'File Types' is not valid.  Valid types:" +
                    "  *.c,*.h (searches all .c and .h files)");

                ret = PASSFAIL.FAIL;
            }
            else {
                // Don't push fileTypesComboBox if invalid...
                string fileTypes = fileTypesComboBox.Text;
                // The text is pushed to history only after at least one pattern worked.
                PushComboBoxText(fileTypesComboBox, fileTypes);
            }
            return ret;
        }

        /// <summary>
        /// For every target it collects build-folder code files, files under the executable node,
        /// and optionally script, startup script and vector files. It then adds reference-folder
        /// files when that option is on. AddOneSearchFile drops blanks, missing files and
        /// duplicates. A build node whose BuildTool passes LookupBuildToolInfo.IsBuildStateMachine and has exactly
        /// one CodeFileTreeNode child contributes the child's file instead of its own.
        /// </summary>
        private PASSFAIL GetFilesInProject(List<FileName> fileNameList)
        {
            List<string> targetNameList = ProjectFile.GetTargetNameList();
            foreach (string targetName in targetNameList) {
                TargetRootTreeNode targetRootTreeNode = ProjectFile.FindTargetStructure(targetName);
                foreach (TreeNode node in targetRootTreeNode._folderBuild.Nodes) {
                    CodeFileTreeNode codeFileTreeNode = node as CodeFileTreeNode;
                    if (codeFileTreeNode != null) {
                        if (LookupBuildToolInfo.IsBuildStateMachine(codeFileTreeNode.BuildTool)) {
                            if (codeFileTreeNode.Nodes.Count == 1) {
                                CodeFileTreeNode childNode = codeFileTreeNode.Nodes[0] as CodeFileTreeNode;
                                if (childNode != null) {
                                    codeFileTreeNode = childNode; // Direct operations to child node
                                }
                            }
                        }
                        AddOneSearchFile(codeFileTreeNode.GetFileName(), fileNameList);
                    }
                }

                foreach (TreeNode node in targetRootTreeNode._exeTreeNode.Nodes) {
                    ProjectTreeNode projectTreeNode = node as ProjectTreeNode;
                    if (projectTreeNode != null) {
                        AddOneSearchFile(projectTreeNode.GetFileName(), fileNameList);
                    }
                }

                if (scriptsChkBox.Checked) {
                    if (targetRootTreeNode._primaryScriptTreeNode != null) {
                        AddOneSearchFile(targetRootTreeNode._primaryScriptTreeNode.GetFileName(), fileNameList);
                    }
                    if (targetRootTreeNode._startupScriptTreeNode != null) {
                        AddOneSearchFile(targetRootTreeNode._startupScriptTreeNode.GetFileName(), fileNameList);
                    }
                }

                if (vectorsChkBox.Checked && targetRootTreeNode._vectorTreeNode != null) {
                    AddOneSearchFile(targetRootTreeNode._vectorTreeNode.GetFileName(), fileNameList);
                }
            }

            if (refFolderChkBox.Checked) {
                foreach (TreeNode node in ProjectFile.FolderRef.Nodes) {
                    CodeFileTreeNode codeFileTreeNode = node as CodeFileTreeNode;
                    if (codeFileTreeNode != null) {
                        AddOneSearchFile(codeFileTreeNode.GetFileName(), fileNameList);
                    }
                }
            }

            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Adds a non-blank name only if the file exists and no entry already has the same name by
        /// IsSameName. List order is the order in which names were first seen.
        /// </summary>
        private void AddOneSearchFile(string fileNameStr, List<FileName> fileNameList)
        {
            if (AshUtil.IsValidStr(fileNameStr)) {
                FileName fileName = new FileName(fileNameStr);
                if (fileName.IsExist) {
                    // Remove duplicates...
                    FileName f = fileNameList.Find(delegate(FileName chk)
                    { return chk.IsSameName(fileName); });
                    if (f == null) {
                        fileNameList.Add(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the folder picker's start directory: the directory box text, else the project
        /// file's folder, else the user's Personal folder. A fallback is pushed to the history when
        /// it is used.
        /// </summary>
        private FileName GetAndCleanDirectoryList()
        {
            List<object> removeItemList = new List<object>();
            foreach (object o in directoryComboBox.Items) {
                bool removeIt = true;
                string path = o as string;
                if (path != null) {
                    FileName fn = new FileName(path);
                    if (fn.IsDirExist) {
                        removeIt = false;
                    }
                }
                if (removeIt) {
                    removeItemList.Add(o);
                }
            }
            if (!AshUtil.IsValidStr(directoryComboBox.Text)) {
                FileName fn = ProjectFile.GetProjectFileName();
                fn.StripToDir();
                fn.RemoveTrailingSlash();
                PushComboBoxText(directoryComboBox, fn.Read());
            }
            if (!AshUtil.IsValidStr(directoryComboBox.Text)) {
                string fn = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                PushComboBoxText(directoryComboBox, fn);
            }
            FileName fileName = new FileName(directoryComboBox.Text);
            return fileName;
        }

        /// <summary>
        /// Keeps the first MAX_SEARCH_FILES entries and returns FAIL if any were dropped. Example:
        /// 250 files give numFilesExceeded 51, so RemoveRange(199, 51) leaves 199.
        /// </summary>
        private PASSFAIL ThrottleFiles(List<FileName> fileNameList)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            int maxFiles = MAX_SEARCH_FILES;
            int numFilesFound = fileNameList.Count;
            int numFilesExceeded = numFilesFound - maxFiles;
            if (numFilesExceeded > 0) {
                fileNameList.RemoveRange(maxFiles, numFilesExceeded);
                passFail = PASSFAIL.FAIL;
            }
            return passFail;
        }

        /// <summary>
        /// Takes the text from the open editor's GetText when the file has one and reports whether
        /// that editor has mixed assembly enabled. Otherwise it reads the file from disk, and on a
        /// read failure warns and returns null.
        /// </summary>
        private string GetFileText(FileName fileName, bool isWarnUserIfNoExist, out bool isMixedAsm)
        {
            string fileText = null;
            isMixedAsm = false;

            TabPage tabPage = TabPageMgr.FindFile(fileName);
            TabPageInfo tabPageInfo = TabPageMgr.FindTabPageInfo(tabPage);
            EditableFile ef = tabPageInfo as EditableFile;
            if (ef != null && ef.MixedAssembly.IsEnabled) {
                isMixedAsm = true;
            }

            if (tabPageInfo != null && ef != null) {
                fileText = ef.GetText();
            }
            else {
                try {
                    // ReadAllText honours a byte order mark and otherwise decodes as UTF-8.
                    fileText = System.IO.File.ReadAllText(fileName.Read());
                }
                catch {
                    Gasket.Warning(
                        "Unable to read the following file:" +
                        Environment.NewLine + Environment.NewLine +
                        "    " + fileName.Read() +
                        Environment.NewLine);
                }
            }
            return fileText;
        }
    }
}

/*
 * Runs a single hideable find-and-replace window over one rich text box and its EditableFile,
 * which Run, PrepareSearch or RepeatLastSearch must set before any button, key or combo box event
 * uses them. Every search goes through GetMatchCollection, which turns the find box and the three
 * check boxes into a Regex over the whole box text. RunOnce selects the next hit after the caret,
 * UpdateSearchMarkers turns all hits into line markers, and the replace handlers edit the
 * selection in place. The _operation field decides which controls show and whether RunOnce may
 * run, and replacing needs the code editing mode from RunMgr. The find and replace histories live
 * in the two combo boxes, newest first, and are written to and read back from the project XML
 * along with the check box states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;

namespace DevTool
{
    /// <summary>
    /// When the user closes the window it is only hidden, so this one instance keeps its histories
    /// and options between uses.
    /// </summary>
    public class SearchFile : Form
    {
        /// <summary>
        /// RunOnce acts only on Find and Replace; the other values still change which controls show
        /// or give the unsupported title, but they reach MainForm.Bug when a search runs.
        /// </summary>
        public enum Operation
        {
            Invalid,
            Find,
            Replace,
            FindInFiles,
            ReplaceInFiles,
        };

        /// <summary>
        /// Starts as Invalid; RepeatLastSearch turns that into Find, and ShowHideAll gives it the
        /// unsupported title.
        /// </summary>
        private Operation _operation = Operation.Invalid;
        /// <summary>
        /// The target editor and its file wrapper are replaced on each Run, PrepareSearch or
        /// RepeatLastSearch, and most handlers use them without a null check, so one of those calls
        /// must come first.
        /// </summary>
        private RichTextBox _richTextBox;
        private EditableFile _editableFile;
        /// <summary>
        /// Used only to keep the window's placement inside the main form's right edge.
        /// </summary>
        private MainForm _form;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox findComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label replaceLabel;
        private System.Windows.Forms.ComboBox replaceComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox scopeComboBox;
        private System.Windows.Forms.CheckBox caseSensitiveChkBox;
        private System.Windows.Forms.CheckBox wholeWordChkBox;
        private System.Windows.Forms.CheckBox regularExpressionChkBox;
        private System.Windows.Forms.Button nextBtn;
        private System.Windows.Forms.Button replaceBtn;
        private System.Windows.Forms.Button replaceAllBtn;
        private System.Windows.Forms.Button directoryBtn;
        private System.Windows.Forms.Button hideBtn;

        public SearchFile(MainForm form)
        {
            InitializeComponent();
            _form = form;

            // The scope list holds only the current document entry, which ShowHideAll selects for
            // Find and Replace.
            scopeComboBox.Items.Add(new SearchScope(SearchScope.Scope.ThisFile, "Current Document"));
        }

        /// <summary>
        /// Points the dialog at a new editor without showing it; if the find box is empty, it shows
        /// the top history entry, such as the first one loaded by RestoreProject.
        /// </summary>
        public void PrepareSearch(RichTextBox rtb, EditableFile ef)
        {
            _richTextBox = rtb;
            _editableFile = ef;

            string a = findComboBox.Text;
            if (a == null || (a.Length <= 0))
            {
                if (findComboBox.Items.Count > 0)
                {
                    findComboBox.SelectedItem = findComboBox.Items[0];
                }
                a = findComboBox.Text;
            }
        }

        // Run from Edit Menu ALT-CTRL-F or H
        public void Run(Operation op, EditableFile ef, RichTextBox rtb, bool isResetBoxes)
        {
            // The window is shown and the mode is switched first, because ShowHideAll reads
            // _operation to pick the visible controls and the title.
            Visible = true;
            _operation = op;
            _richTextBox = rtb;
            _editableFile = ef;

            ShowHideAll();
            // With isResetBoxes, the seed text is the selection or, if there is none, the word the
            // EditableFile expands around the caret; the same text is pushed into both the find
            // and replace histories.
            if (isResetBoxes)
            {
                string s = "";
                s = _richTextBox.SelectedText;
                if (s.Length <= 0)  // Grab word under cursor if no selection
                {
                    int index, length;
                    _editableFile.GetExpandedSelection(out index, out length, null);

                    if (length > 0)
                    {
                        // Highlight the word under the cursor 
                        // to allow setting the box from GetLastSelection
                        int indexSave = _richTextBox.SelectionStart;
                        // The word is read by selecting it briefly; the caret is then put back
                        // with an empty selection, so any earlier selection length is dropped.
                        _richTextBox.SelectionStart = index;
                        _richTextBox.SelectionLength = length;
                        s = _richTextBox.SelectedText;

                        // Un-highlight after getting last selection
                        _richTextBox.SelectionStart = indexSave;
                        _richTextBox.SelectionLength = 0;
                    }
                }
                PushComboBoxText(findComboBox, s);
                PushComboBoxText(replaceComboBox, s);
            }
            findComboBox.Select();
            // Places the window beside the editor before it takes focus; selection-hiding is
            // turned off here and turned back on in hideBtn_Click.
            MoveAwayFromSelection();
            if (_editableFile != null) 
            { 
                _editableFile.SetHideSelectionNoScroll(false);
            }
            findComboBox.Focus();
        }

        // If we are not searching directories, we treat all searches as if they
        // are 'find all', highlighting all the finds in the current document.
        public PASSFAIL UpdateSearchMarkers()
        {
            // The Search markers are redrawn only for 1 to 99 hits; with none, with 100 or more,
            // or with an invalid pattern, the earlier markers stay as they were.
            PASSFAIL rc = PASSFAIL.FAIL;
            System.Text.RegularExpressions.MatchCollection matchCollection = GetMatchCollection();
            if (matchCollection != null)
            {
                if ((matchCollection.Count > 0)&&(matchCollection.Count<100))
                {
                    int uniqueFileIndex = _editableFile.UniqueFileIndex;
                    // This file's old Search markers are cleared first so that only the current
                    // pattern's hits show, and the screen view push and pop bracket the batch of
                    // additions.
                    LineInfoMgr.RemoveAllLineInfoType(LineInfo.Type.Search, uniqueFileIndex);
                    _editableFile.PushScreenViewDisableScroll(false);

                    foreach (System.Text.RegularExpressions.Match match in matchCollection)
                    {
                        int rtbSelectionStart = match.Index;    
                        int line = _richTextBox.GetLineFromCharIndex(rtbSelectionStart);    
                        int rtbSelectionLength = match.Length;
                        int lineRtbSelectionStart = _richTextBox.GetFirstCharIndexFromLine(line);
                        // Markers are stored as a line plus a column: a hit at char 125 on a line
                        // starting at char 120 becomes column 5, with the match length.
                        int lineSelectionStart = rtbSelectionStart - lineRtbSelectionStart;
                        _editableFile.AddSearchLineInfo(line, lineSelectionStart, rtbSelectionLength);
                    }
                    _editableFile.PopScreenViewMaybeEnable();
                }
            }
            return rc;
        }

        // CTRL-F3 Repeat last find
        public void RepeatLastSearch(EditableFile ef, RichTextBox rtb)
        {
            _editableFile = ef;
            _richTextBox = rtb;

            // Before any dialog use there is no operation yet, so the repeat key acts as a plain
            // find.
            if (_operation == Operation.Invalid)
            {
                _operation = Operation.Find;
            }
            // Replace is never repeated silently; the dialog is reshown without resetting the
            // boxes so the user confirms it.
            if (_operation == Operation.Replace)
            {
                // Reshow the dialog
                Run(_operation, ef, rtb, false);
            }
            else
            {
                // Do the FIND or show dialog
                if (findComboBox.Text.Length > 0)
                {
                    // With find text present, the next hit is selected without showing the window;
                    // an empty box opens the dialog instead.
                    RunOnce();
                }
                else
                {
                    Run(_operation, ef, rtb, false);
                }
            }
        }

        private void nextBtn_Click(object sender, EventArgs e)
        {
            RunOnce();
        }

        private void replaceBtn_Click(object sender, EventArgs e)
        {
            // Replacing is refused in mixed assembly view before anything else, including the
            // switch into Replace mode.
            if (WarnIfMixedAssembly()== PASSFAIL.FAIL)
            {
                return;
            }

            // The first click from Find mode only reveals the replace controls and focuses the
            // replacement box; no text changes.
            if (_operation != Operation.Replace)
            {
                _operation = Operation.Replace;
                ShowHideAll();
                replaceComboBox.Focus();
                return;
            }

            // If selection found (at last time search clicked) is case sensitive with the destination replace,
            // replace the text.
            String selText = _richTextBox.SelectedText;
            // Only a selection equal to the find box text, compared by AshUtil.StrEqualsSigned, is
            // replaced, so a click after the caret has moved elsewhere leaves other text alone;
            // RunOnce then selects the next hit after the caret.
            String fc = findComboBox.Text;
            if (fc != null && AshUtil.StrEqualsSigned(selText, fc))
            {
                _richTextBox.SelectedText = replaceComboBox.Text;
            }

            RunOnce();
        }

        private void replaceAllBtn_Click(object sender, EventArgs e)
        {
            if (WarnIfMixedAssembly() == PASSFAIL.FAIL)
            {
                return;
            }

            // The top visible line and the selection are saved so the editor returns to the same
            // place after the edits.
            int topVisibleLine = _editableFile.GetTopVisibleLine(false);
            int indexSave = _richTextBox.SelectionStart;
            int lengthSave = _richTextBox.SelectionLength;

            // RunOnce supplies the hits and also moves the selection; it returns null when
            // replacing is not allowed or the pattern fails. The collection was built from a
            // string taken before any edit, so every match index refers to the original text.
            MatchCollection matchCollection = RunOnce();
            if (matchCollection == null)
            {
                return ;
            }

            // Running total of how much the replacements have grown or shrunk the text, added to
            // each later original index. Example: find ab, replace xyz, hits at 4 and 10; the
            // first edit at 4 adds 1, so the second is written at 11.
            int lengthAccumulator = 0;   // Since we are editing, this needs to be accumulated.
            foreach (Match match in matchCollection)
            {
                int index = match.Index;
                int length = match.Value.Length;

                _richTextBox.SelectionStart = index + lengthAccumulator;
                _richTextBox.SelectionLength = length;
                int lengthAfter = replaceComboBox.Text.Length - _richTextBox.SelectedText.Length;
                lengthAccumulator += lengthAfter;
                _richTextBox.SelectedText = replaceComboBox.Text;
                // The saved caret is shifted by each size change made before it, so it stays on
                // the same character; in the example above, a caret at 20 ends at 22.
                if (index < indexSave)   // Curve indexSave so we replace after this point
                {
                    indexSave += lengthAfter;
                }
            }
            _editableFile.MakeTopLine(topVisibleLine);
            _richTextBox.SelectionStart = indexSave;
            _richTextBox.SelectionLength = lengthSave;
        }

        /// <summary>
        /// The replace controls show only for the two replace operations; for Find and Replace the
        /// scope is forced to the current document entry, and any other operation gets the
        /// unsupported title.
        /// </summary>
        private void ShowHideAll()
        {
            bool replace = _operation == Operation.Replace || _operation == Operation.ReplaceInFiles;
            replaceLabel.Visible = replace;
            replaceComboBox.Visible = replace;
            replaceAllBtn.Visible = replace;
            foreach (SearchScope s in scopeComboBox.Items)
            {
                if (_operation == Operation.Find || _operation == Operation.Replace)
                {
                    if (s.Type == SearchScope.Scope.ThisFile)
                    {
                        scopeComboBox.SelectedItem = s;
                    }
                }
            }

            Text = ((_operation == Operation.Find) ? "Find Text" :
                    ((_operation == Operation.Replace) ? "Find and Replace Text" :
                     "Un-Supported Search"));
        }

        // Push the new text to the top of the combobox.
        // In the list already, remove and re-add, otherwise simply add and ,rotate off any excess

        private void PushComboBoxText(ComboBox comboBox, string newText)
        {
            // Moves the box's current text to the top of the list, then puts the new text above
            // it, so the list runs newest first; texts of 100 or more characters are not listed.
            // Example: items b, a with text a and new text c give c, a, b and show c.
            try
            {
                String oldText = comboBox.Text;
                bool newIsInvalid = !AshUtil.IsValidStr(newText);
                bool oldIsInvalid = !AshUtil.IsValidStr(oldText);
                // Nothing happens only when both texts fail AshUtil.IsValidStr; an invalid new
                // text still lets the current text be pushed, which SaveProjectComboBox relies on
                // by passing an empty string.
                if (newIsInvalid)
                {
                    if (oldIsInvalid)
                    {
                        return;
                    }
                }

                // Reset oldest entry
                int oldLen = oldText.Length;
                // When the current text is empty or too long, the box shows its top entry instead.
                if ((oldLen > 0) && (oldLen < 100))
                {
                    comboBox.Items.Remove(oldText);
                    comboBox.Items.Insert(0, oldText);
                    comboBox.Text = oldText;
                }
                else
                {
                    if (comboBox.Items.Count > 0)
                    {
                        comboBox.Text = comboBox.Items[0].ToString();
                    }
                }

                // Set latest entry to top of list
                int length = newText.Length;
                if ((length > 0) && (length < 100))
                {
                    comboBox.Items.Remove(newText);
                    comboBox.Items.Insert(0, newText);
                    // An entry that fails IsValidStr may still be listed, but it is never put in
                    // the edit field.
                    if (!newIsInvalid)
                    {
                        comboBox.Text = newText;
                    }
                }
            }
            catch
            {
                Gasket.Bug("Pushing search box combo box text not working ???");
            }
        }

        private void MoveAwayFromSelection()
        {
            // Places the window to the right of the editor when it fits before the main form's
            // right edge. Otherwise it goes to the left of the editor, or, if that falls below
            // zero, at the main form's width minus the window's width. The top always lines up
            // with the editor.
            Point screenPointRTB = _richTextBox.PointToScreen(_richTextBox.Location);
            Point screenPointParent = _form.PointToScreen(_form.Location);

            int x = _richTextBox.Right + screenPointRTB.X;
            int x2 = screenPointParent.X + _form.Width;
            if ((x + this.Width) > x2)
            {
                x = screenPointRTB.X - (this.Width);
                if (x < 0)
                {
                    x = _form.Width - this.Width;
                }
            }

            int y = _richTextBox.Top + screenPointRTB.Y;
            this.Location = new System.Drawing.Point(x, y);
        }

        public MatchCollection RunOnce()
        {
            // Avoid toggling the editing flag if
            // -they can't because of actual editing
            // -they can't because of just reviewing
            // -they can't because of infrequent multiple user issues
            if ((_operation == Operation.Replace) && !RunMgr.IsEditingCode)
            {
                RunMgr.QueryUserTerminateSimulation("Replace Text");
                return null;
            }

            // Default message, replaced below when text is found
            MainForm.Explain("Unable to find text");     

            if (_operation == Operation.Find || _operation == Operation.Replace)
            {
                MatchCollection matchCollection = GetMatchCollection();
                if (matchCollection == null)
                {
                    return null;
                }
                // indexFirst holds the first hit in the text and indexBest the first hit starting
                // strictly after the caret; positionCounter ends as the total number of hits.
                int indexBest = -1;
                int indexFirst = -1;
                List<int> matchLines = new List<int>();
                int positionCounter = 0;
                int positionBest = 0;

                int indexLength = -1;
                foreach (Match match in matchCollection)
                {
                    int line = _richTextBox.GetLineFromCharIndex(match.Index);
                    if (matchLines.IndexOf(line) < 0)
                    {
                        matchLines.Add(line);
                    }
                    positionCounter++;

                    if (indexFirst < 0)
                    {
                        indexFirst = match.Index;
                        indexLength = match.Value.Length;
                    }

                    // The test is strictly after, so a hit already selected at the caret is passed
                    // over and Next advances. Example: a caret at 50 with hits at 10, 50 and 80
                    // picks 80, reported as instance 3 of 3.
                    if (match.Index > _richTextBox.SelectionStart && indexBest < 0)
                    {
                        positionBest = positionCounter;
                        indexBest = match.Index;
                        indexLength = match.Value.Length;
                    }
                }

                // Loop around to the beginning if the best one is not found,
                // Beep to indicate that we looped around.
                if (indexFirst < 0)
                {
                    // With no hits at all, it beeps and leaves the default message and the
                    // selection unchanged.
                    System.Media.SystemSounds.Beep.Play();
                }
                else if (indexBest < 0)
                {
                    // With no hit after the caret, it wraps to the first hit, reported as instance
                    // 1.
                    System.Media.SystemSounds.Beep.Play();
                    indexBest = indexFirst;
                    positionBest = 1;
                }
                if (indexBest >= 0)
                {
                    int line = _richTextBox.GetLineFromCharIndex(indexBest);
                    _editableFile.ScrollToLine(line);
                    _richTextBox.SelectionStart = indexBest;
                    _richTextBox.SelectionLength = indexLength;
                    MoveAwayFromSelection();
                    // Lines are shown counting from one, while GetLineFromCharIndex counts from
                    // zero.
                    string s = String.Format("Found text instance {0} of {1} at line {2}", positionBest, positionCounter, line + 1);
                    MainForm.Explain(s);
                }
                return matchCollection;
            }

            // Any other operation ends here and returns null without searching.
            Gasket.Bug("Only operation 'find in current file' is currently supported");

            return null;

        }

        public MatchCollection GetMatchCollection()
        {
            MatchCollection matchCollection = null;

            // Case is ignored unless the box is checked. In plain mode the text is escaped first
            // and Whole Word wraps it in \b anchors, so a.b becomes \ba\.b\b; in regex mode the
            // text is used as typed and Whole Word has no effect.
            RegexOptions regexOptions = (caseSensitiveChkBox.Checked ? RegexOptions.None : RegexOptions.IgnoreCase);
            string pattern = findComboBox.Text;
            if (regularExpressionChkBox.Checked == false)
            {
                pattern = UnLiteralize(pattern);
                if (wholeWordChkBox.Checked)
                {
                    pattern = "\\b" + pattern + "\\b";
                }
            }
            Regex regex;
            try
            {
                // If the Regex constructor rejects the pattern, a message is shown and null is
                // returned, which every caller treats as no search.
                regex = new Regex(pattern, regexOptions);
            }
            catch
            {
                MessageBox.Show("Invalid regular expression");
                return matchCollection;
            }

            try
            {
                // Matches run over a string copy of the whole text; any exception here also yields
                // null.
                matchCollection = regex.Matches(_richTextBox.Text);
            }
            catch
            {
            }

            return matchCollection;
        }

        // We do not want to use regular regular expressions,
        // since we want the user to think of this as a simple
        // FIND/REPLACE TEXT search.
        // Here we 'un-do' all the special regular expressions symbols 
        // by inserting a leading '\' before the special characters.
        // This 'un' regular expressions the requested search expression.
        // Search online 'special characters in regular expressions'
        // for differing opinions on the complete set of charcters:
        // Here is the set my resource chose:   [ \ ^ $ * + ? . ( ) | { } [ ]
        // Escaping a regular character has no meeting, so if our set is smaller so be it.
        private string UnLiteralize(string expr)
        {
            // Each char in this set gets a leading backslash, and every other char is copied as it
            // is. Example: x+1 becomes x\+1, and a(b) becomes a\(b\).
            char[]     charSet = new char[12]
            {  
               '\\', '^', '$', '*', '+', '?', '.', '|', '{', '[', '(', ')' 
            };
            
            string s = "";
            char c;
            bool isSpecial;
            foreach (char cs in expr)
            {
                c = cs;
                isSpecial = false;
                foreach (char sp in charSet)
                {
                    if (sp == cs)
                    {
                        isSpecial = true;
                    }
                }

                if (isSpecial)
                {
                    s += "\\" + c;
                }
                else
                {
                    s += c;
                }

            }

            return s;
        }

        private void SearchFile_KeyDown(object sender, KeyEventArgs e)
        {
            string findText = findComboBox.Text;
            // KeyPreview lets the form see Return before the combo box does; Return runs the
            // button for the current mode and then refreshes the hit markers.
            if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                if (_operation == Operation.Replace)
                {
                    replaceBtn.PerformClick();
                }
                else
                {
                    nextBtn.PerformClick();
                }
                UpdateSearchMarkers();
            }
            else if (e.KeyData == Keys.Escape)
            {
                hideBtn_Click(sender, e);
            }
            else if (e.Control && e.KeyCode == Keys.F)
            {
                // Ctrl+F and Ctrl+H switch modes inside the dialog and write the find text
                // captured at entry back into the box after ShowHideAll.
                _operation = Operation.Find;
                ShowHideAll();
                findComboBox.Text = findText;
                findComboBox.Focus();
            }
            else if (e.Control && e.KeyCode == Keys.H)
            {
                _operation = Operation.Replace;
                ShowHideAll();
                findComboBox.Text = findText;
                replaceComboBox.Focus();
            }
        }

        // Swallow the return key press, which is handled in KeyDown
        private void SearchFile_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The Return character is marked handled here as well, so it is not passed on as a
            // typed character after KeyDown has acted on it.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        public void SaveProject(System.Xml.XmlTextWriter writer)
        {
            // Options are written only when checked, as attributes of the element the writer is
            // in; they must come before the child elements that SaveProjectComboBox writes.
            if (caseSensitiveChkBox.Checked)
            {
                writer.WriteAttributeString("case", "true");
            }
            if (wholeWordChkBox.Checked)
            {
                writer.WriteAttributeString("word", "true");
            }
            if (regularExpressionChkBox.Checked)
            {
                writer.WriteAttributeString("regex", "true");
            }

            SaveProjectComboBox(writer, findComboBox, "find");
            SaveProjectComboBox(writer, replaceComboBox, "replace");
        }

        private void SaveProjectComboBox(System.Xml.XmlTextWriter writer, ComboBox comboBox, string tag)
        {
            // Pushing an empty string moves the box's current text into its list so it gets saved;
            // the empty string itself is never listed.
            PushComboBoxText(comboBox, ""); // Just don't save nulls

            // The check runs before the count goes up, so only the first 21 entries are looked at;
            // entries that are empty or over 80 characters are skipped but still counted.
            int maxItems = 0;
            foreach (string s in comboBox.Items)
            {
                // Just limit this to a few fine items
                if (maxItems++ > 20)
                {
                    break;
                }
                if (s != null && s.Length > 0 && s.Length <= 80)
                {
                    writer.WriteStartElement(tag);
                    writer.WriteAttributeString("val", s);
                    writer.WriteEndElement();
                }
            }
        }

        public void RestoreProject(XmlReader reader)
        {
            // An option is on when its attribute is present, whatever its value, which matches
            // SaveProject writing it only when checked.
            if (reader.GetAttribute("case") == null)
            {
                caseSensitiveChkBox.Checked = false;
            }
            else
            {
                caseSensitiveChkBox.Checked = true;
            }

            if (reader.GetAttribute("word") == null)
            {
                wholeWordChkBox.Checked = false;
            }
            else
            {
                wholeWordChkBox.Checked = true;
            }

            if (reader.GetAttribute("regex") == null)
            {
                regularExpressionChkBox.Checked = false;
            }
            else
            {
                regularExpressionChkBox.Checked = true;
            }

            // An empty element holds no history; reading past it leaves the reader after this
            // element.
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.Read();

            // Each find or replace child appends its val in file order, so the newest saved entry
            // stays first. Skip moves past the child, and IsStartElement passes over whitespace.
            // The first node that is not a start element, the closing tag, is read past and ends
            // the loop.
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    string s;
                    switch (reader.Name)
                    {
                        case "find":
                            s = reader.GetAttribute("val");
                            findComboBox.Items.Add(s);
                            break;
                        case "replace":
                            s = reader.GetAttribute("val");
                            replaceComboBox.Items.Add(s);
                            break;
                        default: break;
                    }
                    reader.Skip();
                }
                else
                {
                    reader.Read();
                    break;
                }

            } // eof
            // Only the replace box text is set here; the find box gets its top entry when
            // PrepareSearch finds it empty.
            if (replaceComboBox.Items.Count > 0)
            {
                replaceComboBox.Text = replaceComboBox.Items[0].ToString();
            }
        }

        private void findComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a history entry redraws the markers at once; _editableFile must already
            // have been set by Run or PrepareSearch.
            UpdateSearchMarkers();

            // Higlight all the stuff we find in the current view of the file
            _editableFile.SetMarkersAndUpdate(true);
            findComboBox.Focus();
        }

        private void hideBtn_Click(object sender, EventArgs e)
        {
            // Hiding turns selection-hiding back on and clears the markers in the editor.
            if (_editableFile != null)
            {
                _editableFile.SetHideSelectionNoScroll(true);
                _editableFile.SetMarkersAndUpdate(false);
            }
            Hide();
        }

        private void SearchFile_FormClosing(object sender, FormClosingEventArgs e)
        {
            // User clicked 'X'.  Since we don't want this to actually close, simply hide it here.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                hideBtn_Click(sender, e);
            }
        }

        // If we are looking at the assembly in Mixed View, 
        // it is confusing or just wrong to try to handle replaces.
        private PASSFAIL WarnIfMixedAssembly()
        {
            // Both replace buttons call this so they stop before changing any text in mixed
            // assembly view.
            if (_editableFile.MixedAssemblyView)
            {
                String s = "This function is not available with the window in 'Mixed-Assembly View" + Environment.NewLine;
                Gasket.Info(s);
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The designer layout sets KeyPreview, which routes keys to SearchFile_KeyDown first, and
        /// a manual start position, which lets MoveAwayFromSelection set the location.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SearchFile));
            this.findComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.replaceLabel = new System.Windows.Forms.Label();
            this.replaceComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.scopeComboBox = new System.Windows.Forms.ComboBox();
            this.caseSensitiveChkBox = new System.Windows.Forms.CheckBox();
            this.wholeWordChkBox = new System.Windows.Forms.CheckBox();
            this.regularExpressionChkBox = new System.Windows.Forms.CheckBox();
            this.nextBtn = new System.Windows.Forms.Button();
            this.replaceBtn = new System.Windows.Forms.Button();
            this.replaceAllBtn = new System.Windows.Forms.Button();
            this.directoryBtn = new System.Windows.Forms.Button();
            this.hideBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // findComboBox
            // 
            this.findComboBox.FormattingEnabled = true;
            this.findComboBox.Location = new System.Drawing.Point(77, 12);
            this.findComboBox.MaxDropDownItems = 20;
            this.findComboBox.Name = "findComboBox";
            this.findComboBox.Size = new System.Drawing.Size(311, 21);
            this.findComboBox.TabIndex = 0;
            this.findComboBox.SelectedIndexChanged += new System.EventHandler(this.findComboBox_SelectedIndexChanged);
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
            this.replaceComboBox.FormattingEnabled = true;
            this.replaceComboBox.Location = new System.Drawing.Point(77, 39);
            this.replaceComboBox.MaxDropDownItems = 20;
            this.replaceComboBox.Name = "replaceComboBox";
            this.replaceComboBox.Size = new System.Drawing.Size(311, 21);
            this.replaceComboBox.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(35, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Scope:";
            // 
            // scopeComboBox
            // 
            this.scopeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.scopeComboBox.FormattingEnabled = true;
            this.scopeComboBox.Location = new System.Drawing.Point(77, 66);
            this.scopeComboBox.Name = "scopeComboBox";
            this.scopeComboBox.Size = new System.Drawing.Size(230, 21);
            this.scopeComboBox.TabIndex = 5;
            // 
            // caseSensitiveChkBox
            // 
            this.caseSensitiveChkBox.AutoSize = true;
            this.caseSensitiveChkBox.Location = new System.Drawing.Point(22, 106);
            this.caseSensitiveChkBox.Name = "caseSensitiveChkBox";
            this.caseSensitiveChkBox.Size = new System.Drawing.Size(96, 17);
            this.caseSensitiveChkBox.TabIndex = 6;
            this.caseSensitiveChkBox.Text = "Case Sensitive";
            this.caseSensitiveChkBox.UseVisualStyleBackColor = true;
            // 
            // wholeWordChkBox
            // 
            this.wholeWordChkBox.AutoSize = true;
            this.wholeWordChkBox.Location = new System.Drawing.Point(22, 129);
            this.wholeWordChkBox.Name = "wholeWordChkBox";
            this.wholeWordChkBox.Size = new System.Drawing.Size(86, 17);
            this.wholeWordChkBox.TabIndex = 7;
            this.wholeWordChkBox.Text = "Whole Word";
            this.wholeWordChkBox.UseVisualStyleBackColor = true;
            // 
            // regularExpressionChkBox
            // 
            this.regularExpressionChkBox.AutoSize = true;
            this.regularExpressionChkBox.Location = new System.Drawing.Point(22, 152);
            this.regularExpressionChkBox.Name = "regularExpressionChkBox";
            this.regularExpressionChkBox.Size = new System.Drawing.Size(117, 17);
            this.regularExpressionChkBox.TabIndex = 8;
            this.regularExpressionChkBox.Text = "Regular Expression";
            this.regularExpressionChkBox.UseVisualStyleBackColor = true;
            // 
            // nextBtn
            // 
            this.nextBtn.Location = new System.Drawing.Point(283, 106);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(105, 23);
            this.nextBtn.TabIndex = 10;
            this.nextBtn.Text = "Next";
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // replaceBtn
            // 
            this.replaceBtn.Location = new System.Drawing.Point(283, 135);
            this.replaceBtn.Name = "replaceBtn";
            this.replaceBtn.Size = new System.Drawing.Size(105, 23);
            this.replaceBtn.TabIndex = 11;
            this.replaceBtn.Text = "Replace";
            this.replaceBtn.UseVisualStyleBackColor = true;
            this.replaceBtn.Click += new System.EventHandler(this.replaceBtn_Click);
            // 
            // replaceAllBtn
            // 
            this.replaceAllBtn.Location = new System.Drawing.Point(283, 164);
            this.replaceAllBtn.Name = "replaceAllBtn";
            this.replaceAllBtn.Size = new System.Drawing.Size(105, 23);
            this.replaceAllBtn.TabIndex = 12;
            this.replaceAllBtn.Text = "Replace All";
            this.replaceAllBtn.UseVisualStyleBackColor = true;
            this.replaceAllBtn.Click += new System.EventHandler(this.replaceAllBtn_Click);
            // 
            // directoryBtn
            // 
            this.directoryBtn.Location = new System.Drawing.Point(313, 66);
            this.directoryBtn.Name = "directoryBtn";
            this.directoryBtn.Size = new System.Drawing.Size(75, 23);
            this.directoryBtn.TabIndex = 13;
            this.directoryBtn.Text = "Directory...";
            this.directoryBtn.UseVisualStyleBackColor = true;
            // 
            // hideBtn
            // 
            this.hideBtn.Location = new System.Drawing.Point(283, 193);
            this.hideBtn.Name = "hideBtn";
            this.hideBtn.Size = new System.Drawing.Size(105, 23);
            this.hideBtn.TabIndex = 14;
            this.hideBtn.Text = "Hide";
            this.hideBtn.UseVisualStyleBackColor = true;
            this.hideBtn.Click += new System.EventHandler(this.hideBtn_Click);
            // 
            // SearchFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 222);
            this.Controls.Add(this.hideBtn);
            this.Controls.Add(this.directoryBtn);
            this.Controls.Add(this.replaceAllBtn);
            this.Controls.Add(this.replaceBtn);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.regularExpressionChkBox);
            this.Controls.Add(this.wholeWordChkBox);
            this.Controls.Add(this.caseSensitiveChkBox);
            this.Controls.Add(this.scopeComboBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.replaceComboBox);
            this.Controls.Add(this.replaceLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.findComboBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SearchFile";
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SearchFile_KeyPress);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchFile_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchFile_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

    // Enumeration of items which can be revealed are listed in bit allocation sequence
    public enum Coverage : int   // Bit Descriptions - Same as Bits in CSimulate::setSourceControlFlags
    {
        /// <summary>
        /// Invalid is zero, so a default Coverage value reads as Invalid.
        /// </summary>
        Invalid = 0,
        None   = 1 ,     // CSimulate::setSourceNone  0x0100   Not covered
        BranchNone = 2,  // CSimulate::setSourceBranchTakenNone          -only used by GetCoverageType
        SrcPartial  = 3, // Some lines covered                           -only used by GetCoverageType
        AsmBranchTaken  = 4,   // CSimulate::setSourceBranchTakenSome   0x0400   
        AsmNonBranchTaken = 5, // CSimulate::setSourceMostlyCovered     0x0200   
        All = 6,         // CSimulate::setSourceCompletelyCovered 0x0800   
    };


    /// <summary>
    /// Entries for the scope combo box; ToString returns Title, so the box shows the title text.
    /// </summary>
    public class SearchScope
    {
        public enum Scope
        {
           Invalid,
           ThisFile,
           OpenFiles,
           Directory,
        };
        private Scope _scope;
        private string _title;

        public String Title
        {
            get { return _title; }
        }
        public SearchScope.Scope Type
        {
            get { return _scope; }
        }

        public SearchScope(Scope scope, string title)
        {
            _scope = scope;
            _title = title;
        }

        public override string ToString()
        {
            return Title;
        }

    }
}

/*
 * Edits one setting's list of values as lines in a multiline text box, reading from and writing
 * back to the LocalSetting with the override flag given to the constructor. TextBox1_KeyDown does
 * copy and paste itself. TextBox1_KeyPress admits only the characters the setting's subtype
 * allows: digits and minus for whole numbers, identifier characters for definitions, and path
 * characters for file lists. When the form closes by any means but the cancel button,
 * GetMultiList_FormClosing first refuses invalid file names. It then drops bad entries, normalises
 * definitions, removes duplicates and stores the result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Text.RegularExpressions;


namespace DevTool
{
    public partial class GetMultiList : TopDialog {
        LocalSetting _localSetting = null;
        /// <summary>
        /// Set by the cancel button's Click handler; it tells GetMultiList_FormClosing to skip
        /// validation and saving.
        /// </summary>
        bool _isCancel = false;
        /// <summary>
        /// Passed to both GetStringList and SetStringList, so reads and writes use the same list.
        /// </summary>
        bool _isLocalOverride = true;

        static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);

        public GetMultiList(LocalSetting localSetting, bool isLocalOverride) {
            InitializeComponent();
            SetInitialLocation();
            _localSetting = localSetting;
            _isLocalOverride = isLocalOverride;
            this.Text = _localSetting.SettingName;
            textBox1.Clear();
            // Each value becomes one line ending in CRLF, so the text ends with an empty line, and
            // the caret is placed after it.
            foreach (string line in _localSetting.GetStringList(_isLocalOverride)) {
                textBox1.Text += line + "\r\n" ;
            }
            textBox1.Select(textBox1.Text.Length, 0);
        }

        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize) {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        /// <summary>
        /// Any close not flagged by _isCancel validates and saves, including closes not made
        /// through a button.
        /// </summary>
        private void GetMultiList_FormClosing(object sender, FormClosingEventArgs e) {
            if (_isCancel) {
                return;
            }

            // Every invalid name gets its own message before the close is refused, so the user
            // sees them all at once.
            bool invalidFilename = false;
            foreach (string line in textBox1.Lines) {
                if (line.Length > 0 && _localSetting.SubType == SettingSubType.MultiFileList) {
                    FileName fileName = new FileName(line);
                    if (!fileName.IsValidName()) {
                        MessageBox.Show("The following filename is invalid\n" + line, "Invalid File Name!");
                        invalidFilename = true;
                    }
                }
            }

            if (invalidFilename) {
                // Keeps the dialog open with nothing stored.
                e.Cancel = true;
                return;
            }

            {
                List<string> stringList = new List<string>();
                foreach (string line in textBox1.Lines) {
                    // Empty lines are dropped for every subtype.
                    if (line.Length > 0) {
                        string unique = line;
                        bool isUnique = true;
                        if (_localSetting.SubType == SettingSubType.MultiIntList) {
                            // A line that Convert.ToInt32 rejects, such as "abc" or a value beyond
                            // Int32 range, is discarded; an accepted line is stored as typed, not
                            // reformatted.
                            try {
                                Convert.ToInt32(line);
                            } catch {
                                isUnique = false;
                            }
                        } else if (_localSetting.SubType == SettingSubType.MultiDefineList) {
                            isUnique = false;
                            // The first run of identifier characters is taken as the name, and a
                            // line with none is dropped.
                            MatchCollection matchCollection = new Regex("[a-zA-Z_]+([a-zA-Z0-9_]+)?", RegexOptions.CultureInvariant).Matches(unique);
                            if (matchCollection.Count > 0) {
                                string eliminateSpaces = matchCollection[0].ToString();
                                string value = "";
                                if (eliminateSpaces.Length < unique.Length) {
                                    value = unique.Substring(eliminateSpaces.Length);
                                }

                                // The rest becomes "=value" with spaces trimmed: "DEBUG" gives
                                // "DEBUG=", "LEVEL 3" gives "LEVEL=3", and "LEVEL=3" stays as it
                                // is.
                                if (value.Length > 0 && value[0] == '=') {
                                    value = value.Trim();
                                } else {
                                    value = "=" + value.Trim();
                                }
                                unique = eliminateSpaces + value;
                                isUnique = true;
                            }
                        }

                        if (isUnique) {
                            // Duplicates are compared after normalisation by exact, case-sensitive
                            // match, and the first occurrence keeps its place.
                            if (!stringList.Contains(unique)) {
                                stringList.Add(unique);
                            }
                        }
                    }
                }
                // Replaces the stored list, so lines removed in the editor are removed from the
                // setting.
                _localSetting.SetStringList(_isLocalOverride, stringList);
            }
        }

        int cnt = 0;
        private void TextBox1_KeyDown(object sender, KeyEventArgs e) {
            bool ctrl = (e.Modifiers & Keys.Control) == Keys.Control;
            bool shift = (e.Modifiers & Keys.Shift) == Keys.Shift;
            bool alt = (e.Modifiers & Keys.Alt) == Keys.Alt;
            bool insert = (e.Modifiers & Keys.Insert) == Keys.Insert;
            cnt++;
            MainForm.ExplainDbg("DOWN: " + ((ctrl) ? "Control " : "")
                            + ((shift) ? "Shift " : "")
                            + ((alt) ? "Alt " : "")
                            + ((insert) ? "Ins " : "")
                            + "Val=" + e.KeyValue + "  Data=" + e.KeyData + "  Cnt=" + cnt++ + "  ");

            // Insert, arrow, Home, End and Delete keys return unhandled, so the text box acts on
            // them as usual.
            if (e.KeyData == Keys.Insert) {
                return;
            }

            if ((e.KeyData == Keys.Down)
                || (e.KeyData == Keys.Left)
                || (e.KeyData == Keys.Right)
                || (e.KeyData == Keys.Up)) {
                return;
            }
            if ((e.KeyData == Keys.Home)
             || (e.KeyData == Keys.End)
             || (e.KeyData == Keys.Delete)) {
                return;
            }

            // Copy is done here: the selection goes to the clipboard only when there is one, and
            // the key is always marked handled.
            if ((e.Control && e.KeyCode == Keys.Insert) || (e.Control && e.KeyCode == Keys.C)) {
                if (textBox1.SelectedText.Length > 0) {
                    Clipboard.SetText(textBox1.SelectedText);
                }
                e.Handled = true;
                return;
            }

            // Paste is done here rather than by the text box. For whole-number lists only digit
            // runs are inserted, each on its own line, so "12, -3 x45" inserts "12", "3" and "45"
            // and loses the minus sign.
            if ((e.Shift && e.KeyValue == 45) || ((e.Control && e.KeyValue == 86))) {
                string text = null;
                if (Clipboard.ContainsText(TextDataFormat.Text)) {
                    text = Clipboard.GetText(TextDataFormat.Text);
                    Clipboard.SetText(text, TextDataFormat.Text);
                    
                    if (_localSetting.SubType == SettingSubType.MultiIntList) {
                        Regex regex = new Regex("[0-9]+", RegexOptions.CultureInvariant);
                        foreach (Match match in regex.Matches(text)) {
                            textBox1.Paste(match.ToString() + "\r\n");
                        }
                    } else {
                        textBox1.Paste(text);
                    }
                }
                e.Handled = true;
                return;
            }



            // Remaining Shift or Control combinations return unhandled; any other key is marked
            // handled here.
            if (e.Shift) return;

            if (e.Control) {
                return;
            }

            e.Handled = true;
        }

        private void TextBox1_KeyPress(object sender, KeyPressEventArgs e) {

            // Carriage return and backspace pass for every subtype.
            if (e.KeyChar == 13 || e.KeyChar == 8) {
                return;
            }

            // This Control character is swallowed so it is never inserted as text.
            if ((Control.ModifierKeys.HasFlag(Keys.Control) && e.KeyChar == 22)) {
                e.Handled = true;
                return;
            }


            if (_localSetting.SubType == SettingSubType.MultiIntList) {
                if (Char.IsDigit(e.KeyChar)) {
                    return;
                }

                if (e.KeyChar == '-') {
                    return;
                }

                // A comma starts a new line, so typing "1,2" gives two entries.
                if (e.KeyChar == ',') {
                    textBox1.SelectedText = Environment.NewLine;
                    e.Handled = true;
                    return;
                }

            } else if (_localSetting.SubType == SettingSubType.MultiDefineList) {
                if (Char.IsLetter(e.KeyChar) || e.KeyChar == '_') {
                    return;
                }
                // A character other than a letter or underscore is accepted anywhere except at the
                // start of a line, so a name cannot begin with a digit or a space.
                if (!Char.IsLetter(e.KeyChar) && e.KeyChar != '_') {
                    try {
                        //first character on a new line?
                        int currSelectStartCharIndex = textBox1.SelectionStart;
                        int i1 = textBox1.GetLineFromCharIndex(currSelectStartCharIndex);
                        int i2 = textBox1.GetFirstCharIndexOfCurrentLine();
                        if (currSelectStartCharIndex != i2) {
                            return;
                        }
                    } catch {}

                }
            } else if (_localSetting.SubType == SettingSubType.MultiFileList) {
                // File lists accept letters, digits and the path characters listed below;
                // everything else is discarded.
                if (Char.IsLetterOrDigit(e.KeyChar)) {
                    return;
                }
                if (e.KeyChar == ':') return;
                if (e.KeyChar == '_') return;
                if (e.KeyChar == ' ') return;
                if (e.KeyChar == '\\') return;
                if (e.KeyChar == '/') return;
                if (e.KeyChar == '.') return;
            } else {
                // An unsupported subtype is reported through Gasket.Bug, and its characters are
                // still refused.
                Gasket.Bug("Missing type support, textBox1_KeyPress();");
            }

            // Any character not accepted above is discarded.
            e.Handled = true;
            return;

        }

        private void CancelBtn_Click(object sender, EventArgs e) {
            _isCancel = true;
        }
    }
}

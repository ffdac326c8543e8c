/*
 * Shows one setting of a register as editable text and writes edits back into the register's bits.
 * AshRefresh reads the setting through Gasket and formats it by field type: trimmed text, a file
 * name, a signed decimal, padded hex, or an enumeration name with its hover text. The key handlers
 * (PreviewKeyDown, then KeyDown, then KeyPress, then KeyUp) share the _discardNextKeyPress flag,
 * which KeyDown sets so that KeyPress swallows characters it has already handled. Edits mark the
 * field dirty, and Commit parses the text and calls WriteValueToGasket, which does a
 * read-modify-write of the field's bits. A double-click steps to the next value and writes it at
 * once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DevTool {
    // ......................................................................
    // FieldTextBox - Contains a widget, element, the user can interpret.
    // ......................................................................
    public class FieldTextBox : TopElement {
        // FIELD TEXT BOX
        private readonly int _column = -1;
        /// <summary>
        /// Selector value passed to every Gasket access through the Option property; the
        /// constructor always replaces this initializer with elementInfo.GetOption().
        /// </summary>
        private readonly int _option = 0x0BADF00D;

        /// <summary>
        /// Set by SetElementDirty and cleared at the start of Commit, so each edit is written at
        /// most once.
        /// </summary>
        private bool _isDirty;
        /// <summary>
        /// Baseline text recorded by MarkInitialText; ColorizeOne compares against it to pick the
        /// "changed" foreground colour.
        /// </summary>
        private string _initialText = "";
        /// <summary>
        /// Last colours applied by ColorizeOne, kept so ForeColor and BackColor are assigned only
        /// when the computed colour differs from these.
        /// </summary>
        private Color _lastForegroundColor = Color.FromArgb(11, 10, 13);
        private Color _lastBackgroundColor = Color.FromArgb(11, 10, 13);
        /// <summary>
        /// Last hover text pushed to the shared tooltip, compared in SetToolTip to skip repeat
        /// calls.
        /// </summary>
        private string _lastToolTip = "";
        private ElementInfo _elementInfo;
        /// <summary>
        /// Name/value pairs held for other code; names match case-insensitively and SetAttribute
        /// keeps one entry per name.
        /// </summary>
        private List<NameAndVal> _attributeList = new List<NameAndVal>();
        /// <summary>
        /// Set by HandleField_KeyDown for each key and read by FieldTextBox_KeyPress, which
        /// swallows the character when it is true.
        /// </summary>
        private bool _discardNextKeyPress;

        public int Column {
            get { return _column; }
        }

        // ------------------------------------------------------------------
        //  MakeIdStr
        // ------------------------------------------------------------------
        public static string MakeIdStr(int row, int column) {
            // Example: row 3, column 7 gives "Row3Col7".
            return "Row" + row.ToString() + "Col" + column.ToString();
        }

        // ------------------------------------------------------------------
        //  GetIdStr
        // ------------------------------------------------------------------
        public string GetIdStr() {
            // Builds this field's id from the row held by the base element and the column passed
            // to the constructor.
            return MakeIdStr(Row, _column);
        }

        // ------------------------------------------------------------------
        //  Option
        // ------------------------------------------------------------------
        public int Option {
            get {
                // Starts from the stored option; the two selector flags below can each override
                // part or all of it, and both may apply in turn.
                int option = _option;

                // Check if selector bits overridden by cluster or channel selector fields.
                if (IsChanSel) {
                    // A channel selector field replaces the whole option with the window's current
                    // channel index, so any bits from the stored option are dropped.
                    option = ParentWin.ChannelIndex;  // Inherit channel sel from channel selector.
                    // Indices outside 0..31 are mapped to 32 instead of being passed on unchanged.
                    if (option > 31 || option < 0) {
                        option = 32;  // The 'User Nonsense" value
                    }
                }

                if (IsClusterSel) {
                    // Only the low four bits of the cluster index are kept, so cluster 0x13
                    // becomes 3.
                    int cluster = ParentWin.ClusterIndex & 0x0F;
                    // Clears bits 16..19 and then inserts the cluster there. Example: option
                    // 0x00000005 with cluster 3 becomes 0x00030005.
                    option &= ~0x000F0000;  // Zero out cluster index bits.
                    option |= cluster << 16;  // Shift cluster into position.
                }

                return option;
            }
        }

        // ------------------------------------------------------------------
        //  IsDirty
        // ------------------------------------------------------------------
        public bool IsDirty {
            get { return _isDirty; }
        }

        // ------------------------------------------------------------------
        //  SetElementDirty
        // ------------------------------------------------------------------
        private void SetElementDirty() {
            // Called on Enter and on hex digit overtype. SetElementTextFromValue does not mark the
            // field dirty, so pasted or lettered values are written only after Enter.
            _isDirty = true;
        }

        // ------------------------------------------------------------------
        //  GetElementInfo
        // ------------------------------------------------------------------
        public ElementInfo GetElementInfo {
            get { return _elementInfo; }
        }

        // ------------------------------------------------------------------
        //  IsEditable
        // ------------------------------------------------------------------
        public bool IsEditable {
            // This and the accessors below forward to the ElementInfo given to the constructor;
            // _elementInfo must not be null when they are read.
            get { return _elementInfo.IsEditable; }
        }

        // ------------------------------------------------------------------
        //  IsEnumeration
        // ------------------------------------------------------------------
        public bool IsEnumeration {
            get { return _elementInfo.IsEnumeration; }
        }

        // ------------------------------------------------------------------
        //  EnumerationArray
        // ------------------------------------------------------------------
        public ValAndToolTip[] EnumerationArray {
            get { return _elementInfo.EnumerationArray; }
        }

        // ------------------------------------------------------------------
        //  SettingType, FieldType, RegConvert, FuncCode, BitShift
        // ------------------------------------------------------------------
        private SETTING_ACCESS_DATA_TYPE SettingType {
            get { return _elementInfo.SettingType; }
        }

        private RegisterWindow.FieldType FieldType {
            get { return _elementInfo.FieldType; }
        }

        private RegConvert RegConvert {
            get { return _elementInfo.RegConvert; }
        }

        private FuncCode FuncCode {
            get { return _elementInfo.FuncCode; }
        }

        private int BitShift {
            get { return _elementInfo.BitShift; }
        }

        // ------------------------------------------------------------------
        //  GetToolTipStr
        // ------------------------------------------------------------------
        private string GetToolTipStr {
            get { return _elementInfo.ToolTipStr; }
        }

        // ------------------------------------------------------------------
        //  IsNumber
        // ------------------------------------------------------------------
        private bool IsNumber() {
            return _elementInfo.IsNumber();
        }

        // ------------------------------------------------------------------
        //  GetValuePad
        // ------------------------------------------------------------------
        private PASSFAIL GetValuePad(out int padChars) {
            return _elementInfo.GetValuePad(out padChars);
        }

        // ------------------------------------------------------------------
        //  LookupEnumeratedVal
        // ------------------------------------------------------------------
        private PASSFAIL LookupEnumeratedVal(string str, out int val) {
            return _elementInfo.LookupEnumeratedVal(str, out val);
        }

        // ------------------------------------------------------------------
        //  GetEnumValFromLetter
        // ------------------------------------------------------------------
        private PASSFAIL GetEnumValFromLetter(char letter, int currentVal, out int val) {
            return _elementInfo.GetEnumValFromLetter(letter, currentVal, out val);
        }

        // ------------------------------------------------------------------
        //  LookupEnumerationTextAndToolTip
        // ------------------------------------------------------------------
        private PASSFAIL LookupEnumerationTextAndToolTip(int val, out string str, out string toolTip) {
            return _elementInfo.LookupEnumerationTextAndToolTip(val, out str, out toolTip);
        }

        // ------------------------------------------------------------------
        //  GetNextValue
        // ------------------------------------------------------------------
        private PASSFAIL GetNextValue(ref uint val) {
            return _elementInfo.GetNextValue(ref val);
        }

        public bool IsClusterSel {
            get {
                return _elementInfo.IsClusterSel;
            }
        }

        public bool IsTargetSel {
            get {
                return _elementInfo.IsTargetSel;
            }
        }

        public bool IsChanSel {
            get {
                return _elementInfo.IsChanSel;
            }
        }

        // ------------------------------------------------------------------
        //  FieldTextBox - Ctor
        // ------------------------------------------------------------------
        public FieldTextBox(RegisterWindow parentWin, ElementInfo elementInfo, int row, int column) 
            : base(parentWin, row) {
            // Stores the element description before anything reads the forwarding properties
            // below.
            _elementInfo = elementInfo;
            // Replaces the field initializer, so Option always starts from the element's own
            // value.
            _option = elementInfo.GetOption();

            // These handlers share _discardNextKeyPress: KeyDown decides, KeyPress enforces, and
            // KeyUp handles auto-advance once the key is released.
            GotFocus += new EventHandler(_element_GotFocus);
            DoubleClick += new EventHandler(_element_DoubleClick);
            PreviewKeyDown += new PreviewKeyDownEventHandler(HandleField_PreviewKeyDown);
            KeyDown += new KeyEventHandler(HandleField_KeyDown);
            KeyPress += new KeyPressEventHandler(FieldTextBox_KeyPress);
            KeyUp += new KeyEventHandler(_FieldTextBox_KeyUp);

            _column = column;
        }

        // ------------------------------------------------------------------
        //  GetAttribute()
        // ------------------------------------------------------------------
        public string GetAttribute(string nameStr) {
            // Scans the whole list, so if duplicates were added directly, the last match wins;
            // returns null when no name matches.
            string val = null;
            foreach (var nameAndVal in _attributeList) {
                if (AshUtil.StrEqualsCaseIgnore(nameStr, nameAndVal.Name)) {
                    val = nameAndVal.Val;
                }
            }
            return val;
        }

        // ------------------------------------------------------------------
        //  RemoveAttribute()
        // ------------------------------------------------------------------
        public void RemoveAttribute(string nameStr) {
            // Matches are collected first and removed afterwards, because removing from
            // _attributeList while iterating it would throw.
            var removeList = new List<NameAndVal>();
            foreach (var nameAndVal in _attributeList) {
                if (AshUtil.StrEqualsCaseIgnore(nameStr, nameAndVal.Name)) {
                    removeList.Add(nameAndVal);
                }
            }

            foreach (var nameAndVal in removeList) {
                _attributeList.Remove(nameAndVal);
            }
        }

        // ------------------------------------------------------------------
        //  SetAttribute()
        // ------------------------------------------------------------------
        public void SetAttribute(string nameStr, string valStr) {
            // Removing first keeps a single entry per name, compared without regard to case.
            RemoveAttribute(nameStr);
            _attributeList.Add(new NameAndVal(nameStr, valStr));
        }

        // ------------------------------------------------------------------
        //  SetFieldAttributes()
        // ------------------------------------------------------------------
        public void SetFieldAttributes(List<NameAndVal> addList) {
            // Applies each pair through SetAttribute, so later pairs with the same name replace
            // earlier ones.
            foreach (var nameAndVal in addList) {
                this.SetAttribute(nameAndVal.Name, nameAndVal.Val);
            }
        }

        // ------------------------------------------------------------------
        //  HandleField_PreviewKeyDown()
        // ------------------------------------------------------------------
        public void HandleField_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e) { 
            // Treat Tab as an input key so the field handles it itself. 
            if (e.KeyData == Keys.Tab ) { 
                // Without this flag WinForms would use Tab to move focus before KeyDown runs; with
                // it, GetKeystrokeInfo can report Tab as a navigation direction.
                e.IsInputKey = true; 
            } 
        }

        // ------------------------------------------------------------------
        // HandleField_KeyDown()
        // ------------------------------------------------------------------
        private void HandleField_KeyDown(Object sender, KeyEventArgs e) {
            // Reset for every key so a swallow decision from the previous keystroke never carries
            // over.
            _discardNextKeyPress = false;

            int keystrokeCode;
            IsCut isCut;
            IsCopy isCopy;
            IsPaste isPaste;
            IsEnter isEnter;
            IsDelete isDelete;
            IsSafeAscii isAscii;
            IsDecNum isDecNum;
            IsHexNum isHexNum;
            NavDir navDir;

            // Sorts the key into the categories tested below; the order of those tests sets
            // precedence (build mode, delete, paste, navigation, modifiers, Enter, enumeration,
            // hex digit).
            AshUtil.GetKeystrokeInfo(e, out keystrokeCode, out isCut, out isCopy, 
                out isPaste, out isEnter, out isDelete, out isAscii, out isDecNum, 
                out isHexNum, out navDir);

            // Navigation keys are still allowed in build mode; every other key is swallowed.
            if (ParentWin.IsBuildMode && navDir == NavDir.Invalid) {
                // Avoid any character or delete activity in build mode.
                _discardNextKeyPress = true;
                return;
            }

            // Delete and backspace style keys are always swallowed, so the field's character count
            // never shrinks.
            if (isDelete != IsDelete.No_) {
                _discardNextKeyPress = true;
                return;
            }

            // Paste is handled entirely here, and the native paste is never used: the clipboard
            // text is parsed and formatted through SetElementTextFromValue.
            if (isPaste == IsPaste.Yes) {
                string pasteText = Clipboard.GetText(TextDataFormat.Text);
                // Trimming lets "  0x1F \r\n" match the anchored pattern below.
                pasteText = pasteText.Trim();
                // The paste format is a number optionally prepended with "0x" or "-".
                string pastePat = @"^((0x)?(?<hex>[A-F0-9]+)|(?<neg>-[0-9]+))$";
                Regex pasteRx = new Regex(pastePat, RegexOptions.IgnoreCase);
                // The pattern is anchored with ^ and $, so at most one match can occur; anything
                // else, for example "12 34", is ignored without change.
                MatchCollection pasteMatchCol = pasteRx.Matches(pasteText);
                if (pasteMatchCol.Count == 1) {
                    Match pasteMatch = pasteMatchCol[0];
                    if (pasteMatch.Length == pasteText.Length) {
                        Group hexGroup = pasteMatch.Groups["hex"];
                        Group negGroup = pasteMatch.Groups["neg"];
                        if (hexGroup.Success) {
                            try {
                                string hexStr = hexGroup.ToString();
                                // Keeps only the last eight hex digits. Example: "123456789" has
                                // adjust 1 and becomes "23456789".
                                int adjust = hexStr.Length - 8;
                                if (adjust > 0) {
                                    hexStr = hexStr.Substring(adjust);
                                }
                                // Base-16 conversion of up to eight digits fits in Int32, and
                                // values from 80000000 upward come out negative, for example
                                // FFFFFFFF gives -1.
                                int pasteVal = Convert.ToInt32(hexStr, 16);
                                SetElementTextFromValue(pasteVal);
                            } catch {
                                // Ignore it if there is a conversion error. 
                            }
                        }
                        else if (negGroup.Success) {
                            try {
                                // Only the negative decimal form reaches here; the value is then
                                // masked or range-checked in SetElementTextFromValue. Example:
                                // "-1" in an 8-bit hex field shows as "FF".
                                int pasteVal = Convert.ToInt32(negGroup.ToString(), 10);
                                SetElementTextFromValue(pasteVal);
                            } catch {
                                // Ignore it if there is a conversion error. 
                            }
                        }
                    }
                }
                // Swallowed whether or not the paste parsed, so clipboard text never lands in the
                // box raw.
                _discardNextKeyPress = true;
                return;
            }

            // Arrow, Tab and similar keys move focus through the parent window instead of editing
            // text.
            if (navDir != NavDir.Invalid) {
                ParentWin.GotoNextElement(this, navDir);
                // Only left and right are marked handled so the text box does not also move its
                // caret; the other directions are left to normal processing.
                if (navDir == NavDir.Left || navDir == NavDir.Right) {
                    e.Handled = true;
                }
                _discardNextKeyPress = true;
                return;
            }

            // Other modified keys (copy, cut and shortcuts) get default handling, and their
            // characters are not swallowed.
            if (e.Control || e.Alt) {
                return;
            }

            // Enter marks the field dirty before Commit, because Commit does nothing on a clean
            // field.
            if (isEnter == IsEnter.Yes) {
                SetElementDirty();
                Commit();
                _discardNextKeyPress = true;
                return;
            }

            UInt32 maxVal;
            // Enumeration fields never take typed text: a hex digit picks the value directly, and
            // a letter steps through the names.
            if (IsEnumeration && IsEditable) {
                maxVal = LimitTable.GetMax(FieldType);
                // A digit larger than the field's maximum is ignored. Example: with a maximum of
                // 3, typing 5 changes nothing.
                if (isHexNum == IsHexNum.Yes && keystrokeCode <= maxVal) {
                    SetElementTextFromValue(keystrokeCode);
                }
                else if (isAscii == IsSafeAscii.Yes) {
                    // The current value is recovered from the shown name so the letter lookup can
                    // continue on from it.
                    int oldVal, newVal;
                    LookupEnumeratedVal(this.Text, out oldVal);
                    if (GetEnumValFromLetter((Char)e.KeyCode, oldVal, out newVal) == PASSFAIL.PASS) {
                        SetElementTextFromValue(newVal);
                    }
                }
                // Swallowed in all enumeration cases, so the raw character never appears in the
                // box.
                _discardNextKeyPress = true;
                return;
            }

            // Plain hex fields are edited by overtyping one character at the caret, so the text
            // keeps its padded width.
            if (IsNumber() && !IsEnumeration && IsEditable && isHexNum == IsHexNum.Yes) {
                int padChars;
                int caretPos;
                bool isFirstChar, isLastChar;
                // Fails when the element has no pad width, and the key then falls through to the
                // final swallow rule.
                if (GetCaretInfo(out padChars, out caretPos, out isFirstChar, out isLastChar) == PASSFAIL.PASS) {
                    try {
                        string text = this.Text;
                        // Example: text "00A5", caret 1, key 7 gives "0" + "7" + "A5" = "07A5",
                        // and the caret moves on to 2.
                        string firstHalf = text.Substring(0, caretPos);
                        string mid = keystrokeCode.ToString("X");
                        string secondHalf = text.Substring(caretPos + 1);
                        string newText = firstHalf + mid + secondHalf;
                        this.Text = newText;
                        SetElementDirty();
                        // The last character has been typed, so the value is parsed, committed,
                        // and focus moves to the next field.
                        if (caretPos >= newText.Length - 1) {
                            // Parsed as unsigned so an 8-digit value such as "FFFFFFFF" converts
                            // without overflow.
                            UInt32 newVal = Convert.ToUInt32(newText, 16);
                            if (newVal > LimitTable.GetMax(FieldType)) {
                                this.Text = newVal.ToString("X");
                            }
                            // The field was just marked dirty, so Commit writes the new value.
                            Commit();
                            ParentWin.GotoNextElement(this, NavDir.Next);
                        }
                        else {  // More chars yet to be entered.
                            // Moves the caret past the overtyped digit, ready for the next
                            // keystroke.
                            RegisterWindow.SetCaretPosition(this, (caretPos + 1));
                        }
                        // Set only after the edit succeeds; if an exception skips it, the final
                        // swallow rule is not reached either, because of the return below.
                        _discardNextKeyPress = true;
                    } catch {
                        // Ignore any errors.  
                    }
                    // Returns whether or not the edit threw, so the character rule below applies
                    // only when caret info was unavailable.
                    return;
                }
            }

            // Block weird chars from the text box (inc. unsupported ctl chars).
            _discardNextKeyPress = isHexNum != IsHexNum.Yes;  
        }

        // ------------------------------------------------------------------
        // FieldTextBox_KeyPress
        // ------------------------------------------------------------------
        private void FieldTextBox_KeyPress(Object sender, KeyPressEventArgs e) {
            // Handled here drops the character before the text box inserts it; KeyDown has already
            // applied any effect.
            if (_discardNextKeyPress) { 
                e.Handled = true; 
            }
        }

        // ------------------------------------------------------------------
        // _FieldTextBox_KeyUp - Handles End-of-text auto advance.
        // ------------------------------------------------------------------
        private void _FieldTextBox_KeyUp(Object sender, KeyEventArgs e) {
            int padChars, caretPos;
            bool isFirstChar, isLastChar;

            // After a key is released on a numeric field, a caret at or past the pad width means
            // the field is full, so it is committed.
            if ((LimitTable.IsNumber(FieldType) && 
                GetCaretInfo(out padChars, out caretPos, out isFirstChar, out isLastChar) ==
                PASSFAIL.PASS) && caretPos >= padChars ) {
                // Commit returns at once unless a prior step marked the field dirty, so releasing
                // a navigation key at the end of a field writes nothing.
                this.Commit();
                // Enumeration fields stay focused so letters can keep stepping through names.
                if (!IsEnumeration) {
                    ParentWin.GotoNextElement(this, NavDir.Next);
                }
            }
        }

        // ------------------------------------------------------------------
        // GetCaretInfo()
        // ------------------------------------------------------------------
        public PASSFAIL GetCaretInfo(out int padChars, out int caretPos, out bool isFirstChar, out bool isLastChar) {
            PASSFAIL result = PASSFAIL.FAIL;

            // Outputs are preset to -1 and false so callers see defined values when the element
            // has no pad width.
            padChars = caretPos = -1;
            isFirstChar = isLastChar = false;
            
            // The pad width is the number of characters a full value occupies and is used by
            // callers as the end-of-field position.
            if (GetValuePad(out padChars) == PASSFAIL.PASS) {
                // SelectionStart is the caret index: 0 means before the first character, and
                // Text.Length means after the last.
                caretPos = SelectionStart;
                isFirstChar = caretPos == 0;
                isLastChar = (SelectionStart == this.Text.Length);

                result = PASSFAIL.PASS;
            }
            return result;
        } // GetCaretInfo 


        // ==========================================================================
        // Commit()
        // ==========================================================================
        public void Commit() {
            // Clean fields are skipped, so repeated commits from KeyUp and Enter write only once
            // per edit.
            if (!IsDirty) {
                return;
            }
            // Cleared before parsing, so a value that fails to parse is not retried on the next
            // commit.
            _isDirty = false;

            if (IsEditable) {
                // See if the text contains an enumeration, otherwise it's presumed a hex number.
                int val = -1;
                string str = this.Text;
                // Enumeration text must match a known name; an unknown name returns without
                // writing.
                if (IsEnumeration) {
                    if (LookupEnumeratedVal(str, out val) != PASSFAIL.PASS) {
                        return;
                    }
                } else
                if (LimitTable.IsNumber(FieldType)) {
                    try {
                        // Non-enumeration numbers are always read as hex, matching the padded hex
                        // shown by AshRefresh and SetElementTextFromValue.
                        val = Convert.ToInt32(str, 16);
                    } catch {
                        Gasket.Bug("Unable to parse element's value??? " + FieldType.ToString());
                        return;
                    }
                } else {
                    Gasket.Bug("Missing commit logic ??? " + FieldType.ToString());
                }
                
                // The parsed signed value is reinterpreted as unsigned, and WriteValueToGasket
                // then merges it into the field's bits.
                WriteValueToGasket((UInt32)val);

                // Let the managed app know the values have been updated.
                MainForm.Form.UpdateIde();
            }
        }

        // ==========================================================================
        // AshRefresh()
        // ==========================================================================
        public void AshRefresh(out bool isSizeChanged) {
            // The old length is captured so the caller can learn whether the field's width
            // changed.
            int textLen = this.Text.Length;
            var textBoxText = "";
            // Static hover text from the element; enumeration hover text is placed ahead of it
            // below, and a run-time tooltip replaces it.
            string textBoxToolTip = GetToolTipStr;

            SETTING_ACCESS_DATA_TYPE settingType = this.SettingType;

            // The holder carries the selector option (with channel and cluster overrides),
            // function code and band for the read.
            Gasket.RegAccessDataHolder regAccessData = 
                new Gasket.RegAccessDataHolder(Option, this.FuncCode, this.Band);

            int tgtIndex = ParentWin.TargetIndex;
            // Str is trimmed while StrFull keeps its surrounding whitespace; a failed read shows
            // "---".
            if (FieldType == RegisterWindow.FieldType.Str || FieldType == RegisterWindow.FieldType.StrFull) {
                // Read the data...
                if (Gasket.SettingAccess(tgtIndex, settingType, REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData) == PASSFAIL.PASS) {
                    textBoxText = regAccessData._string;
                } else {
                    textBoxText = "---";
                }

                // Remove any leading or trailing whitespace.
                if (FieldType == RegisterWindow.FieldType.Str) {
                    textBoxText = textBoxText.Trim();
                }
            } else
            if (FieldType == RegisterWindow.FieldType.fileName) {
                // Read the data...
                if (Gasket.SettingAccess(tgtIndex, settingType, REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData) == PASSFAIL.PASS) {
                    // The file name is shown only when the holder reports a valid name; otherwise
                    // a fixed placeholder is shown.
                    if (regAccessData._fileName.IsValidName()) {
                        textBoxText = regAccessData._fileName.Read();
                    } else {
                        textBoxText = "-No File Loaded-";
                    }
                } else {
                    textBoxText = "---";
                }

                // Remove any leading or trailing whitespace.
                textBoxText = textBoxText.Trim();
            } else 
            if (LimitTable.IsNumber(FieldType)) {
                // Sets the hex width and the width of the dash placeholder used when the read or
                // lookup fails.
                int padChars;
                GetValuePad(out padChars);

                // Read the data...
                if (Gasket.SettingAccess(tgtIndex, settingType, REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData) == PASSFAIL.PASS) {
                    // Preset so any unmatched branch leaves a defined value.
                    UInt32 val = UInt32.MaxValue;
                    // In this mode the holder already has each width split out, so the field type
                    // picks the matching data member with no shift or mask.
                    if (RegConvert == RegConvert.None) {
                        if (FieldType == RegisterWindow.FieldType.U1) {
                            val = regAccessData.data_1;
                        } else if (FieldType == RegisterWindow.FieldType.U2) {
                            val = regAccessData.data_2;
                        } else if (FieldType == RegisterWindow.FieldType.U3) {
                            val = regAccessData.data_3;
                        } else if (FieldType == RegisterWindow.FieldType.U4) {
                            val = regAccessData.data_4;
                        } else if (FieldType == RegisterWindow.FieldType.U5) {
                            val = regAccessData.data_5;
                        } else if (FieldType == RegisterWindow.FieldType.U6) {
                            val = regAccessData.data_6;
                        } else if (FieldType == RegisterWindow.FieldType.U7) {
                            val = regAccessData.data_7;
                        } else if (FieldType == RegisterWindow.FieldType.U8) {
                            val = regAccessData.data_8;
                        } else if (FieldType == RegisterWindow.FieldType.U9) {
                            val = regAccessData.data_9;
                        } else if (FieldType == RegisterWindow.FieldType.U10) {
                            val = regAccessData.data_10;
                        } else if (FieldType == RegisterWindow.FieldType.U16) {
                            val = regAccessData.data_16;
                        } else if (FieldType == RegisterWindow.FieldType.U24) {
                            val = regAccessData.data_24;
                        } else if (FieldType == RegisterWindow.FieldType.U27) {
                            val = regAccessData.data_32;
                        } else if (FieldType == RegisterWindow.FieldType.U32) {
                            val = regAccessData.data_32;
                        } else if (FieldType == RegisterWindow.FieldType.Int) {
                            val = regAccessData.data_32;
                        } else {
                            Gasket.FatalBug("Unsupported data type, FieldElement::AshRefresh()" + FieldType.ToString());
                        }
                    } else if (RegConvert == RegConvert.U32) {
                        // The field sits inside a wider word: shift it down, then mask to the
                        // field width. Example: data 0x12345678, shift 8, mask 0xFF gives 0x56.
                        val = regAccessData.data_32;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else if (RegConvert == RegConvert.U24) {
                        val = regAccessData.data_24;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else if (RegConvert == RegConvert.U16) {
                        val = regAccessData.data_16;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else if (RegConvert == RegConvert.U8) {
                        val = regAccessData.data_8;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else {
                        Gasket.FatalBug("Unsupported data type, Element::AshRefresh()" + FieldType.ToString());
                    }

                    // Turn the value from the byte vector into a string...
                    // Signed decimal numbers.
                    if (FieldType == RegisterWindow.FieldType.Int) {
                        // The unsigned value is reinterpreted as signed, so 0xFFFFFFFF shows as
                        // -1.
                        textBoxText = ((int)val).ToString();
                    } else 
                    // Hexadecimal numbers.
                    if (!IsEnumeration) {
                        // Zero-padded to the element width. Example: 0x56 with padChars 4 shows
                        // "0056".
                        string format = "X" + padChars.ToString();
                        textBoxText = val.ToString(format);
                    } else 
                    // Enumerations...
                    {
                        string toolTipStr;
                        // The enumeration name becomes the text, and its hover text is placed
                        // ahead of the element's own hover text.
                        if (LookupEnumerationTextAndToolTip((int)val, out textBoxText, out toolTipStr) == PASSFAIL.PASS) {
                            if (AshUtil.IsValidStr(toolTipStr)) {
                                string appendStr = " ";
                                try {
                                    string newLine = System.Environment.NewLine;
                                    // Splitting on the characters of NewLine gives a trailing
                                    // empty part when the hover text ends with a line break.
                                    string[] toolTipParts = toolTipStr.Split(newLine.ToCharArray());
                                    // If the hover text already ends with a line break, no space
                                    // separator is added.
                                    if (toolTipParts.Length > 0 && toolTipParts[toolTipParts.Length - 1] == "") {
                                        appendStr = "";
                                    }
                                } catch {
                                    // Ignore any parse errors, at worst the "hover" might show 
                                    // multiple lines in the hover text.
                                }
                                textBoxToolTip = toolTipStr + appendStr + textBoxToolTip;
                            }
                        } else {
                            // Unknown enumeration values show as dashes of the field width.
                            // Example: padChars 3 gives "---".
                            textBoxText = "".PadRight(padChars);
                            textBoxText = textBoxText.Replace(' ', '-');
                        }
                    }
                } else {
                    // A failed read also shows dashes, so a field's width stays the same whether
                    // or not the read succeeded.
                    textBoxText = "".PadRight(padChars);
                    textBoxText = textBoxText.Replace(' ', '-');
                }
            } else {
                Gasket.FatalBug("Unsupported element type, FieldElement::AshRefresh()" + FieldType.ToString());
            }

            string rtTooltip;
            // A run-time tooltip from the read replaces all hover text built above.
            if (regAccessData.GetRunTimeTooltip(out rtTooltip) == PASSFAIL.PASS) {
                textBoxToolTip = rtTooltip;
            }

            // SetToolTip skips the update when the text matches the cached value.
            if (textBoxToolTip != null) {
                SetToolTip(textBoxToolTip);
            }
            // Setting Text here does not mark the field dirty; only the key handlers do that.
            this.Text = textBoxText;

            // Compares lengths only, so a change in content at the same width reports false.
            isSizeChanged = (this.Text.Length != textLen);
            ColorizeOne();
        }

        /// <summary>
        /// Places the first matching enumeration entry's hover text, then a newline, ahead of
        /// toolTipText; entries with empty hover text are skipped.
        /// </summary>
        private PASSFAIL GetValueAndToolTipText(UInt32 val, ref string toolTipText) {
            PASSFAIL result = PASSFAIL.FAIL;
            if (EnumerationArray != null) {
                foreach (var valAndToolTip in EnumerationArray) {
                    if (valAndToolTip.Val == val && AshUtil.IsValidStr(valAndToolTip.ToolTipStr)) {
                        // Stops at the first match, so an ambiguous value uses the earliest entry.
                        toolTipText = valAndToolTip.ToolTipStr + RegisterWindow.NL + toolTipText;
                        result = PASSFAIL.PASS;
                        break;
                    }
                }
            }

            return result;
        }

        private void SetToolTip(string newToolTipText) {
            // Compared without regard to case against the cached text, so matching text does not
            // call into the shared tooltip again.
            if (!AshUtil.StrEqualsCaseIgnore(newToolTipText, _lastToolTip)) {
                ParentWin.ToolTip.SetToolTip(this, newToolTipText);
                _lastToolTip = newToolTipText;
            }
        }

        // Force the hover text on an element instance to update
        public void ForceToolTipUpdate() {
            // Clearing the cache makes SetToolTip see a difference and push the same text again;
            // empty hover text is left alone.
            if (AshUtil.IsValidStr(_lastToolTip)) {
                string toolTipHolder = _lastToolTip;
                _lastToolTip = "";
                SetToolTip(toolTipHolder);
            }
        }

        /// <summary>
        /// The colour depends on build mode, focus, editability and whether the text differs from
        /// the baseline from MarkInitialText.
        /// </summary>
        public override void ColorizeOne() {
            bool isFocused = Focused;

            // Give user feedback when a field is changed but not committed...
            bool isChanged = !AshUtil.StrEqualsCaseIgnore(this.Text, _initialText);

            // In build mode, focus alone picks the foreground; otherwise text that differs from
            // the baseline uses the changed colour.
            var fgColor = ParentWin.IsBuildMode && !isFocused ? Lookup.ColorRegWinForegroundFieldStatic :
                          ParentWin.IsBuildMode &&  isFocused ? Lookup.ColorRegWinForegroundFieldFocussed :
                                                    isChanged ? Lookup.ColorRegWinForegroundFieldChanged : 
                                                                Lookup.ColorRegWinForegroundFieldSim;

            // In build mode, focus picks the background; otherwise focus wins, then editable
            // versus static.
            var bgColor = ParentWin.IsBuildMode && !isFocused ? Lookup.ColorRegWinBackgroundFieldStatic :
                          ParentWin.IsBuildMode &&  isFocused ? Lookup.ColorRegWinBackgroundFieldFocussed :
                          isFocused                           ? Lookup.ColorRegWinBackgroundFieldUns : 
                          IsEditable                          ? Lookup.ColorRegWinBackgroundFieldEditable : Lookup.ColorRegWinBackgroundFieldStatic;

            // Properties are assigned only when a colour changes, which avoids repainting the
            // control on every refresh.
            if (fgColor != _lastForegroundColor || bgColor != _lastBackgroundColor) {
                ForeColor = fgColor;
                BackColor = bgColor;
                _lastForegroundColor = fgColor;
                _lastBackgroundColor = bgColor;
            }
        }

        /// <summary>
        /// Blocks value changes in build mode and shows the window's warning.
        /// </summary>
        private PASSFAIL VerifyEditMode() {
            if (ParentWin.IsBuildMode) {
                RegisterWindow.BuildModeWarning();
                return PASSFAIL.FAIL;
            }

            return PASSFAIL.PASS;
        }

        // ------------------------------------------------------------------
        // _element_DoubleClick()
        // ------------------------------------------------------------------
        private void _element_DoubleClick(object sender, EventArgs e) {
            UInt32 val;
            // The checks short-circuit in order, so no read happens in build mode or on a
            // read-only field, and a failed read or a missing next value writes nothing.
            if (VerifyEditMode() == PASSFAIL.PASS && LimitTable.IsValid(FieldType) && IsEditable &&
                ReadValueFromGasket(out val) == PASSFAIL.PASS && GetNextValue(ref val) == PASSFAIL.PASS) {
                // The next value is written straight to the device; the text updates on a later
                // refresh, and the dirty flag is left unchanged.
                WriteValueToGasket(val);
                // The managed app needs to know the value has been updated.
                MainForm.Form.UpdateIde();
            }
        }

        // Return : PASS - If the Gasket provided valid data. If data valid, sets val (ref).
        private PASSFAIL ReadValueFromGasket(out UInt32 val) {
            PASSFAIL result = PASSFAIL.FAIL;
            // A negative target index returns FAIL with val left at UInt32.MaxValue.
            val = UInt32.MaxValue;

            int tgtIndex = ParentWin.TargetIndex;
            if (tgtIndex >= 0) {
                // Read the data...
                Gasket.RegAccessDataHolder regAccessData = new Gasket.RegAccessDataHolder(Option, FuncCode, Band);
                if (Gasket.SettingAccess(tgtIndex, SettingType, REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData) == PASSFAIL.PASS) {
                    // Same selection as AshRefresh: the split-out member for this width, with
                    // UInt32.MaxValue for any other type.
                    if (RegConvert == RegConvert.None) {
                        val = FieldType == RegisterWindow.FieldType.U1 ? regAccessData.data_1 :
                              FieldType == RegisterWindow.FieldType.U2 ? regAccessData.data_2 :
                              FieldType == RegisterWindow.FieldType.U3 ? regAccessData.data_3 :
                              FieldType == RegisterWindow.FieldType.U4 ? regAccessData.data_4 :
                              FieldType == RegisterWindow.FieldType.U5 ? regAccessData.data_5 :
                              FieldType == RegisterWindow.FieldType.U6 ? regAccessData.data_6 :
                              FieldType == RegisterWindow.FieldType.U7 ? regAccessData.data_7 :
                              FieldType == RegisterWindow.FieldType.U8 ? regAccessData.data_8 :
                              FieldType == RegisterWindow.FieldType.U9 ? regAccessData.data_9 :
                              FieldType == RegisterWindow.FieldType.U10 ? regAccessData.data_10 :
                              FieldType == RegisterWindow.FieldType.U16 ? regAccessData.data_16 :
                              FieldType == RegisterWindow.FieldType.U24 ? regAccessData.data_24 :
                              FieldType == RegisterWindow.FieldType.U27 ? regAccessData.data_32 :
                              FieldType == RegisterWindow.FieldType.Int ? regAccessData.data_32 :
                FieldType == RegisterWindow.FieldType.U32 ? regAccessData.data_32 : UInt32.MaxValue;
                    } else if (RegConvert == RegConvert.U32) {
                        // Extracts the field from the word: data 0x12345678, shift 8, mask 0xFF
                        // gives 0x56.
                        val = regAccessData.data_32;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else if (RegConvert == RegConvert.U24) {
                        val = regAccessData.data_24;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else if (RegConvert == RegConvert.U16) {
                        val = regAccessData.data_16;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else if (RegConvert == RegConvert.U8) {
                        val = regAccessData.data_8;
                        int shift = BitShift;
                        UInt32 mask = LimitTable.GetMask(FieldType);
                        val = (val >> shift) & mask;
                    } else {
                        Gasket.Bug("Missing case, ReadValueFromGasket()");
                    }
                    result = PASSFAIL.PASS;
                }
            }

            return result;
        }

        /// <summary>
        /// For the U32, U24, U16 and U8 conversions the register is read first, so bits outside the
        /// field keep their device values; the write result is returned.
        /// </summary>
        public PASSFAIL WriteValueToGasket(UInt32 wrVal) {
            PASSFAIL result = PASSFAIL.FAIL;
            int tgtIndex = ParentWin.TargetIndex;
            // A negative target index skips both the read and the write and returns FAIL.
            if (tgtIndex >= 0) {
                // Read the data & modify it...
                Gasket.RegAccessDataHolder regAccessData = 
                    new Gasket.RegAccessDataHolder(Option, FuncCode, Band);
                if (RegConvert == RegConvert.U32) {
                    // Read, modify a field and write-back.
                    Gasket.SettingAccess(tgtIndex, SettingType, 
                        REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData);
                    UInt32 origData = regAccessData.data_32;
                    UInt32 testMask = LimitTable.GetMask(FieldType);
                    int shift = BitShift;
                    // The mask moved to the field's position marks the bits to replace.
                    UInt32 clearMask = (UInt32)(testMask << shift);
                    // Extra high bits in the new value are dropped by the mask before the shift.
                    UInt32 newDataBits = (UInt32)((wrVal & testMask) << shift);
                    // Example: original 0x12345678, mask 0xFF, shift 8, value 0xAB gives clear
                    // mask 0xFF00, new bits 0xAB00, and result 0x1234AB78.
                    wrVal = origData & ~clearMask;
                    wrVal |= newDataBits;
                } else if (RegConvert == RegConvert.U24) {
                    // Read, modify a field and write-back.
                    Gasket.SettingAccess(tgtIndex, SettingType, 
                        REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData);
                    UInt32 origData = regAccessData.data_24;
                    UInt32 testMask = LimitTable.GetMask(FieldType);
                    int shift = BitShift;
                    UInt32 clearMask = (UInt32)(testMask << shift);
                    UInt32 newDataBits = (UInt32)((wrVal & testMask) << shift);
                    wrVal = origData & ~clearMask;
                    wrVal |= newDataBits;
                } else if (RegConvert == RegConvert.U16 || RegConvert == RegConvert.U8) {
                    // Read, modify a field and write-back.
                    Gasket.SettingAccess(tgtIndex, SettingType, 
                        REG_ACCESS_TYPE.REG_ACCESS_READ, ref regAccessData);
                    UInt32 origData = (RegConvert == RegConvert.U16) ? regAccessData.data_16 : regAccessData.data_8;
                    UInt32 testMask = LimitTable.GetMask(FieldType);
                    int shift = BitShift;
                    UInt32 clearMask = (UInt32)(testMask << shift);
                    UInt32 newDataBits = (UInt32)((wrVal & testMask) << shift);
                    wrVal = origData & ~clearMask;
                    wrVal |= newDataBits;
                } else if (RegConvert != RegConvert.None) {
                    Gasket.Bug("'RegisterWindowElement.WriteValueToGasket();', Missing data conversion handler: " +
                        RegConvert.ToString());
                } 
                // The merged word is copied into every width member of the holder before the
                // write; in the split-out mode the value is written as given.
                regAccessData.SetAllValues(wrVal);
                result = Gasket.SettingAccess(tgtIndex, SettingType,
                    REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref regAccessData);
            }

            return result;
        }

        // ------------------------------------------------------------------
        // _element_GotFocus()
        // ------------------------------------------------------------------
        private void _element_GotFocus(object sender, EventArgs e) {
            // Recolours every element in the panel, so the field that lost focus also drops its
            // focused colours.
            GetPanel().ColorizeAll(ParentWin.IsSimMode); 
        }

        // ------------------------------------------------------------------
        // MarkInitialText()
        // ------------------------------------------------------------------
        public void MarkInitialText() {
            // Later edits are compared against this text to show the "changed" colour until the
            // baseline is taken again.
            _initialText = this.Text;
        }

        // ------------------------------------------------------------------
        // SetElementTextFromValue()
        // ------------------------------------------------------------------
        public void SetElementTextFromValue(int val) {
            // Only numeric field types are handled; text and file-name fields are left unchanged.
            if (LimitTable.IsNumber(FieldType)) {
                if (IsEnumeration) {
                    string outStr, toolTip;
                    // Clamping to the type's minimum and maximum and comparing with the original
                    // accepts only values in range. Example: with range 0..3, 5 clamps to 3 and is
                    // rejected; negative values never match.
                    if (val == AshUtil.MinMaxUint(LimitTable.GetMin(FieldType), (uint)val, LimitTable.GetMax(FieldType)) &&
                       LookupEnumerationTextAndToolTip(val, out outStr, out toolTip) == PASSFAIL.PASS) {
                        Text = outStr;
                        ColorizeOne();
                    }
                } else {
                    // Bits beyond the field width are dropped. Example: -1 in an 8-bit field
                    // becomes 0xFF.
                    int mask = (int)LimitTable.GetMask(FieldType);
                    val = val & mask;
                    int padChars;
                    if (GetValuePad(out padChars) == PASSFAIL.PASS) {
                        // Formatted with the same zero padding as AshRefresh, so the caret logic
                        // sees a full-width value.
                        string lbl = val.ToString("X" + padChars.ToString());
                        this.Text = lbl;
                    }
                }
            }
        } // SetElementTextFromValue 
    } // FieldTextBox 
    // ......................................................................
    // FieldTextBox - Contains a widget, element, the user can interpret.
    // ......................................................................


    // ======================================================================
    // NewlineTextBox
    // ======================================================================
    public class NewlineTextBox : TopElement {
        /// <summary>
        /// Row -1 places this filler outside the numbered rows; the single space gives it some
        /// content.
        /// </summary>
        public NewlineTextBox(RegisterWindow parentWin) : base(parentWin, -1) {
            this.Text = " ";
        }

        /// <summary>
        /// Left empty so panel-wide recolouring does not change this filler.
        /// </summary>
        public override void ColorizeOne() { }
    }


    // ==================================================================
    // ValAndToolTip class
    // ==================================================================
    public class ValAndToolTip {
        /// <summary>
        /// Immutable entry that pairs an enumeration value with its display name and optional hover
        /// text; Val is what GetValueAndToolTipText compares.
        /// </summary>
        private readonly int _val;
        private readonly string _enumValStr;
        private readonly string _toolTipStr;

        public int Val {
            get { return _val; }
        }

        public string EnumValStr {
            get { return _enumValStr; }
        }

        public string ToolTipStr {
            get { return _toolTipStr; }
        }

        /// <summary>
        /// The fields are read-only and set only here, so entries can be shared between fields
        /// without changing.
        /// </summary>
        public ValAndToolTip(int val, string enumValStr, string toolTipStr) {
            _val = val;
            _enumValStr = enumValStr;
            _toolTipStr = toolTipStr;
        }
    }
} // namespace DevTool 

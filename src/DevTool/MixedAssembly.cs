/*
 * Builds and queries a table that lets an editor show a source file with its generated assembly
 * interleaved between the source lines. LoadMixedAssembly walks the mixed listing through a handle
 * and can insert each assembly line into the RichTextBox. For every mixed-view line it records in
 * _mixedAsmList the source line that line belongs to, and assembly lines repeat the number of the
 * source line above them. All lookups read that table: a line whose entry equals the previous
 * entry is assembly, and counting equal entries gives its offset. Toggle switches the view, while
 * PrepareToSimulate and UpdateAsmTables rebuild the table without touching the text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace DevTool {
    public class MixedAssembly {
        private EditableFile _editableFile;
        /// <summary>
        /// Flipped only by Toggle; while false, callers pass file lines, and only the search
        /// methods still consult the table.
        /// </summary>
        private bool _isMixed;
        private RichTextBox RichTextBox { get { return _editableFile.RichTextBox; } }

        public bool IsEnabled { get { return _isMixed; } }

        private List<int> _mixedAsmList = new List<int>();
        private static int s_bkpnt = -1;

        public MixedAssembly(EditableFile editableFile) { _editableFile = editableFile; }
        public void ClearMixedAssembly() { _mixedAsmList.Clear(); }
        /// <summary>
        /// With the mixed view on, the line is mapped through the table, and an out-of-range line
        /// is clamped to the nearest end after being reported. With the view off, view and file
        /// lines are the same.
        /// </summary>
        public int GetFileLineFromViewLine(int viewLine) {
            int ret = viewLine;
            if (IsEnabled) {
                int range = AshUtil.MinMaxInt(0, ret, _mixedAsmList.Count - 1);
                if (ret != range) {
                    Gasket.Bug("Out of range view line encountered, GetFileLineFromViewLine();");
                    ret = range;
                    viewLine = _mixedAsmList.Count - 1;
                } else {
                    ret = _mixedAsmList[viewLine];
                }
            }
            return ret;
        }
        /// <summary>
        /// asmOffset stays -1 for a source line; for an assembly line it is the 0-based position
        /// under its source line.
        /// </summary>
        public void GetFileAndOffsetLineFromViewLine(int viewLine, out int fileLine, out int asmOffset) {
            fileLine = viewLine;
            asmOffset = -1;
            if (IsEnabled) {
                int range = AshUtil.MinMaxInt(0, fileLine, _mixedAsmList.Count - 1);
                if (fileLine != range) {
                    Gasket.Bug("Out of range view line encountered, GetFileLineFromViewLine();");
                    fileLine = range;
                } else {
                    fileLine = _mixedAsmList[viewLine];
                }
                for (int iDownCount = viewLine - 1; (iDownCount >= 0) && (_mixedAsmList[iDownCount] == fileLine); iDownCount--) { asmOffset++; }
            }
        }
        /// <summary>
        /// Inverse of GetFileAndOffsetLineFromViewLine; mixedAsmLine is the assembly offset, and -1
        /// selects the source line itself.
        /// </summary>
        public int GetViewLineFromFileLine(int fileLine, int mixedAsmLine) {
            int ret = fileLine;
            if (IsEnabled) { ret = GetMixedAsmLineFromFileLineAndAsmOffset(fileLine, mixedAsmLine); }
            return ret;
        }
        /// <summary>
        /// Works whenever a table is loaded, whatever the view; an empty table maps lines to
        /// themselves.
        /// </summary>
        public int GetFileLineFromMixedAsmLine(int asmLine) {
            if (_mixedAsmList.Count == 0) return asmLine;
            if (asmLine != AshUtil.MinMaxInt(0, asmLine, _mixedAsmList.Count - 1)) {
                MessageBox.Show("GetSourceLineFromAsmLine();", "Diagnostics Error");
                return 0;
            }
            return _mixedAsmList[asmLine];
        }
        public int GetMixedAsmLineFromFileLineAndAsmOffset(int fileLine, int asmOffset) {
            if (_mixedAsmList.Count <= 0) return fileLine;
            if (fileLine == 55) { s_bkpnt++; }
            int iMax = _mixedAsmList.Count - 1;
            // The last entry holds the highest source line, which bounds fileLine.
            int numLines = _mixedAsmList[iMax];
            if (fileLine > numLines || fileLine < 0) {
                MessageBox.Show("GetMixedAsmLineFromSourceLine(); out of range", "Diagnostics Error");
                return 0;
            }
            // IndexOf finds the first matching entry, which is the source line itself because its
            // assembly lines follow it.
            int retLine = _mixedAsmList.IndexOf(fileLine);
            if (asmOffset >= 0) {
                for (; retLine < iMax && !IsMixedAsmLineAssembly(retLine + 1); retLine++) { }
                retLine++;
                for (int i = 0; i < asmOffset; i++) {
                    if (!IsMixedAsmLineAssembly(retLine + 1)) { break; }
                    retLine++;
                }
            }
            return retLine;
        }
        /// <summary>
        /// True both for a source line followed by assembly and for every assembly line, because
        /// either one shares its entry with a neighbour.
        /// </summary>
        public bool HasMixedAsmLineAssociatedCode(int mixedAsmLine) {
            if (_mixedAsmList.Count <= 0) return false;
            if (mixedAsmLine != AshUtil.MinMaxInt(0, mixedAsmLine, _mixedAsmList.Count - 1)) { return false; }
            int curLine = _mixedAsmList[mixedAsmLine];
            int branchUpLine = mixedAsmLine - 1;
            if ((branchUpLine >= 0) && _mixedAsmList[branchUpLine] == curLine) { return true; }
            int branchDownLine = mixedAsmLine + 1;
            if ((branchDownLine < _mixedAsmList.Count) && _mixedAsmList[branchDownLine] == curLine) { return true; }
            return false;
        }
        public bool IsViewLineAssembly(int viewLine) {
            if (!IsEnabled) { return false; }
            if (viewLine != AshUtil.MinMaxInt(1, viewLine, _mixedAsmList.Count - 1)) { return false; }
            int prevLine = _mixedAsmList[viewLine - 1];
            int curLine = _mixedAsmList[viewLine];
            return (prevLine == curLine);
        }
        /// <summary>
        /// Same test as IsViewLineAssembly without the view check, so the search methods can use it
        /// while the mixed view is off.
        /// </summary>
        public bool IsMixedAsmLineAssembly(int mixedAsmAsmLine) {
            if (mixedAsmAsmLine != AshUtil.MinMaxInt(1, mixedAsmAsmLine, _mixedAsmList.Count - 1)) { return false; }
            int prevLine = _mixedAsmList[mixedAsmAsmLine - 1];
            int curLine = _mixedAsmList[mixedAsmAsmLine];
            return (prevLine == curLine);
        }
        /// <summary>
        /// Checks distances 0, 1, 2 and so on, first above and then below the clamped line, and
        /// returns the first non-assembly line, so the line above wins a tie.
        /// </summary>
        public int FindNearestSourceLine(int viewLine) {
            if (!IsEnabled) { return viewLine; }
            int iMax = _mixedAsmList.Count - 1;
            int newView = AshUtil.MinMaxInt(0, viewLine, iMax);
            for (int i = 0; i < iMax; i++) {
                if (!IsViewLineAssembly(newView - i)) { newView -= i; break; }
                if (!IsViewLineAssembly(newView + i)) { newView += i; break; }
            }
            return newView;
        }
        /// <summary>
        /// Returns the mixed index of the nearest source line that has assembly below it, or that
        /// line's file number when the view is off. It returns -1 when the scans find no assembly.
        /// </summary>
        public int FindNearestSourceLineWithAssembly(int viewLine) {
            int iMax = _mixedAsmList.Count - 1;
            if (_mixedAsmList.Count <= 0) return viewLine;
            int oldIdx = viewLine;
            if (!IsEnabled) {
                // With the view off, viewLine is a file line, so it is turned into its table index
                // first.
                oldIdx = _mixedAsmList.IndexOf(viewLine);
                if (AshUtil.MinMaxInt(0, oldIdx, iMax) != oldIdx) {
                    Gasket.Bug("Unable to find the source code line in the mixed-asm table");
                    return viewLine;
                }
            }
            int newIdx = oldIdx;
            // Looks forward for the first assembly line; if none remains, the start point is
            // restored for the backward scan.
            for (; !IsMixedAsmLineAssembly(newIdx) && newIdx < iMax; newIdx++) { }
            if (!IsMixedAsmLineAssembly(newIdx)) {
                newIdx = oldIdx;
            }
            for (; (!IsMixedAsmLineAssembly(newIdx)) && newIdx > 0; newIdx--) { }
            bool needToClimb = false;
            while (IsMixedAsmLineAssembly(newIdx)) { newIdx--; needToClimb = true; }
            viewLine = newIdx;
            if (needToClimb && !IsEnabled) { viewLine = _mixedAsmList[newIdx]; }
            return (needToClimb) ? viewLine : -1;
        }
        /// <summary>
        /// Moves viewLine onto an assembly line of the block that FindNearestSourceLineWithAssembly
        /// picks, going no further than the original line, and counts asmOffset from 0.
        /// </summary>
        public void FindNearestAssemblyLine(ref int viewLine, ref int asmOffset) {
            if (_mixedAsmList.Count <= 0) return;
            int iMax = _mixedAsmList.Count - 1;
            int oldIdx = viewLine;
            int newIdx = FindNearestSourceLineWithAssembly(viewLine);
            if (!IsEnabled) {
                // Both values are file lines here; IndexOf turns them into table indices, and a
                // failed lookup leaves both references unchanged.
                oldIdx = _mixedAsmList.IndexOf(oldIdx);
                newIdx = _mixedAsmList.IndexOf(newIdx);
                if ((AshUtil.MinMaxInt(0, oldIdx, iMax) != oldIdx) || (AshUtil.MinMaxInt(0, newIdx, iMax) != newIdx)) {
                    Gasket.Bug("unable to find a source line in the asm table, FindNearestAssemblyLine();");
                    return;
                }
            }
            asmOffset = 0;
            for (newIdx++; newIdx < oldIdx; newIdx++) {
                if (!IsMixedAsmLineAssembly(newIdx + 1)) { break; }
                asmOffset++;
            }
            viewLine = newIdx;
            if (!IsEnabled) { viewLine = _mixedAsmList[viewLine]; }
        }
        /// <summary>
        /// Tables built here carry no text, so the box keeps showing plain source.
        /// </summary>
        public void PrepareToSimulate() {
            if (IsEnabled) return;
            LoadMixedAssembly(false);
        }
        public void UpdateAsmTables() { LoadMixedAssembly(false); }
        /// <summary>
        /// Turning the view off reloads the file as plain text, which drops the inserted assembly
        /// lines.
        /// </summary>
        public void Toggle(string fileName) {
            _isMixed = !_isMixed;

            if (IsEnabled) {
                LoadMixedAssembly(true);
            } else {
                RichTextBox.LoadFile(fileName, RichTextBoxStreamType.PlainText);
            }
        }

        /// <summary>
        /// When isUpdateRichTextBox is true, assembly text is fetched and inserted. Otherwise only
        /// IsMixedAsmLineViaHandle is asked, and an empty string marks an assembly line without
        /// fetching any text.
        /// </summary>
        private void LoadMixedAssembly(bool isUpdateRichTextBox) {
            TorveZo asw = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
            asw.ResetAndStart();
            string targetName = ProjectFile.GetActiveTargetStr();
            RichTextBox rtb = RichTextBox;
            _mixedAsmList.Clear();
            int numLines = rtb.Lines.Length;
            int curLine = 0;
            bool isMixedAsmAvailable;
            int handle;
            isMixedAsmAvailable = GetMixedAsmHandle(targetName, out handle);
            int mixedLine = 0;
            while (true) {
                string asm;
                // Without a handle every line counts as source, and the table becomes 0 to
                // numLines-1.
                if (!isMixedAsmAvailable) {
                    asm = null;
                } else if (isUpdateRichTextBox) {
                    asm = GetMixedAsmLineViaHandle(handle, mixedLine);
                } else {
                    asm = (IsMixedAsmLineViaHandle(handle, mixedLine) ? ("") : (null));
                }
                bool isSourceLine = (asm == null);
                // Assembly lines take curLine - 1, the source line already passed, because curLine
                // was advanced after that line.
                _mixedAsmList.Add(isSourceLine ? curLine : (curLine - 1));
                if (asm == null) {
                    curLine++;
                } else {
                    if (isUpdateRichTextBox) {
                        // Line mixedLine of the box is still the next source line, so inserting
                        // before it keeps box line numbers equal to table indices.
                        int sourcePosition = rtb.GetFirstCharIndexFromLine(mixedLine);
                        rtb.SelectionStart = sourcePosition;
                        rtb.SelectionLength = 0;
                        // The colours are set on the empty selection first so that the inserted
                        // text takes them.
                        rtb.SelectionColor = Lookup.ColorMixedAsm;
                        rtb.SelectionBackColor = System.Drawing.Color.White;
                        rtb.SelectedText = asm + Environment.NewLine;
                    }
                }
                // Stops once every source line is counted, so assembly after the last source line
                // is never read; an empty box still yields one entry.
                if (curLine >= numLines) { break; }
                mixedLine++;
            }
        }
        public bool IsLoaded() { return _mixedAsmList.Count > 0; }

        #region   little gaskets to files now JAPI without exposing LCI too  ___/#025c4244\___
        string GetMixedAsmLine(string targetName, int mixedLine) {
            FileName fileName = _editableFile.GetFileName();
            return Gasket.GetMixedAsmLine(targetName, fileName.Read(), mixedLine);
        }
        bool GetMixedAsmHandle(string targetName, out int handle) {
            FileName fileName = _editableFile.GetFileName();
            return (Gasket.GetMixedAsmHandle(targetName, fileName.Read(), out handle) == PASSFAIL.PASS);
        }
        string GetMixedAsmLineViaHandle(int handle, int mixedLine) {
            return Gasket.GetMixedAsmLineViaHandle(handle, mixedLine);
        }
        bool IsMixedAsmLineViaHandle(int handle, int mixedLine) {
            bool ret;
            // A failed query is treated as a source line.
            return (Gasket.IsMixedAsmLineViaHandle(handle, mixedLine, out ret) == PASSFAIL.FAIL) ? false : ret;
        }
        #endregion
    }
}

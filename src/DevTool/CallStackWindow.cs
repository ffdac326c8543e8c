/*
 * Shows the call stack of one simulation target, one frame per row, with the current frame last.
 * Five parallel lists hold each row's function, file, line, code address and frame address.
 * RefreshCallStack asks Gasket for frames by row index until a call fails, and refills the rows
 * and the backing lists together. Selecting a row runs SelectContext, which resolves the frame's
 * code address, opens its source file, marks the line with a Context LineInfo, tells Gasket which
 * context is selected, and updates the IDE. A _selectedTargetIndex of -1 means the window follows
 * the active target; any other value pins it to a target chosen through the combo box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;


namespace DevTool
{
    class CallStackWindow : TabPageInfo, IDisposable
    {
        /// <summary>
        /// The target whose call stack is read and whose Context markers are set.
        /// </summary>
        private int _targetIndex;
        /// <summary>
        /// -1 means follow the active target through ActiveTargetMaybeChanged; otherwise the window
        /// is pinned to this target.
        /// </summary>
        private int _selectedTargetIndex;

        private bool _isMultiTarget;

        // target selection if chip has multi-targets (REM, STM)
        private Label   _csTargetLabel;
        /// <summary>
        /// Created only when more than one simulation target exists.
        /// </summary>
        private ComboBox _csTargetComboBox;

        // controls and etc
        private const int     MAX_COLUMN_CNT = 5;
        private ListViewEx.ListViewEx  _csList;
        private ColumnHeader[]         _csColumns = new ColumnHeader[MAX_COLUMN_CNT];

        private Font _csFont = new Font("Courier New", 8.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

        // maintain these itmes in a list that parallels
        // the list view so we can match to the edited contexts
        private List<string> _functionNames = new List<string>();
        /// <summary>
        /// Index i in each of these lists belongs to row i of _csList; they are cleared and
        /// refilled only in RefreshCallStack.
        /// </summary>
        private List<string> _fileNames = new List<string>();
        private List<int>    _lineNumbers = new List<int>();
        private List<uint>   _codeAddress = new List<uint>();
        private List<uint> _frameAddress = new List<uint>();

        public Control GetListView() { return _csList; }

        #region ConstructorDestructor

        /// <summary>
        /// A windowTargetIndex of -1 lets the constructor pick the first simulation target.
        /// </summary>
        public CallStackWindow(TabPage tabPage, TabControl defaultTabControl, int windowTargetIndex) : base(tabPage, TabPageMgr.TabType.CallStack, defaultTabControl)
        {
            _targetIndex = windowTargetIndex;

            // determine the number of sim targets
            // and default to first sim target if there are more than one,
            // otherwise default to REM/STM
            int simTargets = 0;
            // Walks target indexes until Gasket.GetTarget fails, with a cap of 100. For targets 0
            // = other, 1 = SIM32 and 2 = SIM_ETPU with windowTargetIndex -1, _targetIndex becomes
            // 1, simTargets becomes 2 and the window is multi-target.
            for (int i = 0; i < 100; ++i)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if ((int)Gasket.GetTarget(i, ref targetName, ref targetType) != (int)PASSFAIL.PASS)
                {
                    break;
                }

                if (targetType == GasketTargetType.GTT_SIM_ETPU || targetType == GasketTargetType.GTT_SIM32)
                {
                    simTargets++;
                    if (_targetIndex == -1)
                    {
                        _targetIndex = i;
                    }
                }
            }

            if (simTargets > 1)
            {
                _isMultiTarget = true;
            }
            else
            {
                _isMultiTarget = false;
            }
            // With several simulation targets the passed index is kept, so -1 means follow the
            // active target; with one or none, the window is pinned to _targetIndex.
            _selectedTargetIndex = _isMultiTarget ? windowTargetIndex : _targetIndex;

            // CreateTargetSelect fills verticalStart so the list can be placed below the selector;
            // without a selector it stays 0.
            int verticalStart = 0;
            int verticalOffset = 0;
            if (_isMultiTarget)
            {
                List<GasketTargetType> targetTypes = new List<GasketTargetType>() {GasketTargetType.GTT_SIM_ETPU, GasketTargetType.GTT_SIM32};
                TargetChanSelect.CreateTargetSelect(_tabPage, 0, ref _selectedTargetIndex, targetTypes, false, 
                    ref _csTargetLabel, ref _csTargetComboBox, ref verticalStart, ref verticalOffset);
                _csTargetComboBox.SelectedIndexChanged += new System.EventHandler(this.CallStack_TargetComboBox_SelectedIndexChanged);
            }

            _csList = new ListViewEx.ListViewEx();
            tabPage.Controls.Add(_csList);
            _csColumns[0] = new System.Windows.Forms.ColumnHeader();
            _csColumns[1] = new System.Windows.Forms.ColumnHeader();
            _csColumns[2] = new System.Windows.Forms.ColumnHeader();
            _csColumns[3] = new System.Windows.Forms.ColumnHeader();
            _csColumns[4] = new System.Windows.Forms.ColumnHeader();
            _csList.Anchor =
                ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            ColumnHeader[] columnHeaders = new ColumnHeader[MAX_COLUMN_CNT];
            for (int i = 0; i < MAX_COLUMN_CNT; ++i)
            {
                columnHeaders[i] = _csColumns[i];
            }

            _csList.Columns.AddRange(columnHeaders);
            _csList.GridLines = true;

            _csList.Location = new System.Drawing.Point(0, verticalStart);
            _csList.Name = "listView1";
            _csList.Size = new System.Drawing.Size(_tabPage.Size.Width - 2, _tabPage.Size.Height - 2 - verticalStart);
            _csList.TabIndex = 0;
            _csList.UseCompatibleStateImageBehavior = false;
            // HideSelection false keeps the chosen frame highlighted after focus moves to the
            // source editor; MultiSelect false allows only one frame at a time.
            _csList.HideSelection = false;
            _csList.MultiSelect = false;
            _csList.View = System.Windows.Forms.View.Details;
            _csColumns[0].Text = "Function Name";
            _csColumns[0].Width = 300;
            _csColumns[1].Text = "File Name";
            _csColumns[1].Width = 200;
            _csColumns[2].Text = "Line";
            _csColumns[2].Width = 60;
            _csColumns[3].Text = "Code Address";
            _csColumns[3].Width = 100;
            _csColumns[4].Text = "Stack Frame";
            _csColumns[4].Width = 100;

            _csList.DoubleClickActivation = false;

            _csList.Font = _csFont;

            _csColumns[2].TextAlign = HorizontalAlignment.Right;
            _csColumns[3].TextAlign = HorizontalAlignment.Right;
            _csColumns[4].TextAlign = HorizontalAlignment.Right;

            _csList.SelectedIndexChanged += new System.EventHandler(CallStack_SelectedIndexChanged);
            _csList.SubItemClicked += new ListViewEx.SubItemEventHandler(CallStack_SubItemClicked);

            _csList.ShowItemToolTips = true;

            // The tab name is set before the first fill, and the fill selects the current frame.
            SetTabName();

            RefreshCallStack(true);
        }

        // link callstack view to the code
        static bool SelectContextActive = false;
        /// <summary>
        /// Shows the code line of the selected frame, or of the last (current) frame when nothing
        /// is selected.
        /// </summary>
        void CallStack_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The flag is static, so while any call stack window runs SelectContext, selection
            // changes in every window are ignored.
            if (SelectContextActive)
            {
                return;
            }

            ListView.SelectedIndexCollection lines = _csList.SelectedIndices;
            if (lines.Count > 0)
            {
                // a context can be the same across files for optimized code due because when you go to a different line
                // you would also flip to a different file
                SelectContextActive = true;
                SelectContext(lines[0]);
                SelectContextActive = false;
            }
            else
            {
                if (_csList.Items.Count > 0)
                {
                    SelectContextActive = true;
                    SelectContext(_csList.Items.Count - 1);
                    SelectContextActive = false;
                }
            }
        }

        void CallStack_SubItemClicked(object sender, ListViewEx.SubItemEventArgs e)
        {
            // Re-runs the selection logic so that clicking an already selected row shows its line
            // again.
            CallStack_SelectedIndexChanged(sender, new EventArgs());
        }

        // completely re-populate windows filled with data from the platform driver about multiple targets
        void CallStack_TargetComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int oldSelectedTargetIndex = _selectedTargetIndex;
            // Combo entry 0 means follow the active target; any other entry is matched by name
            // against the target list to find its index.
            if (_csTargetComboBox.SelectedIndex == 0)
            {
                _selectedTargetIndex = -1;
            }
            else
            {
                string targetName = (string)_csTargetComboBox.SelectedItem;
                for (int i = 0; i < 100; ++i)
                {
                    string temp = "";
                    GasketTargetType tt = GasketTargetType.GTT_INVALID;
                    if ((int)Gasket.GetTarget(i, ref temp, ref tt) != (int)PASSFAIL.PASS)
                    {
                        break;
                    }

                    if (targetName == temp)
                    {
                        _selectedTargetIndex = _targetIndex = i;
                        break;
                    }
                }
            }

            // Only a real change of target renames the tab and reloads the stack.
            if (oldSelectedTargetIndex != _selectedTargetIndex)
            {
                SetTabName();
                RefreshCallStack(true);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _csFont.Dispose();
                _csList.Dispose();
            }
        }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Only runs the base Cleanup; the list and font are released by Dispose.
        /// </summary>
        public override void Close() { Cleanup(); }

        /// <summary>
        /// Multi-target projects show the target's name in the tab; with -1 the active target's
        /// name is used. The return of GetTarget is not checked, so a failed lookup leaves the name
        /// empty.
        /// </summary>
        private void SetTabName()
        {
            if (ProjectFile.IsMultiTarget())
            {
                int targetIndex = _selectedTargetIndex;
                if (targetIndex == -1)
                {
                    targetIndex = Gasket.GetActiveTarget();
                }
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(targetIndex, ref targetName, ref targetType);
                _tabPage.Text = "Call Stack : " + targetName;
            }
            else
            {
                _tabPage.Text = "Call Stack";
            }
        }

        #region Refresh

        // this is how we update the callstack when stopping at a breakpoint
        public override void Refresh(TabPageInfo.RefreshType refreshType)
        {
            // Single-step starts are ignored. Otherwise the stack is reloaded only while the
            // simulation is running or paused, and the current frame is selected only on Stopping.
            if (refreshType == RefreshType.StartingSingleStep)
            {
                return;
            }

            if (RunMgr.IsSimulationRunning || RunMgr.IsSimulationPaused)
            {
                RefreshCallStack(refreshType == RefreshType.Stopping);
            }
        }

        /// <summary>
        /// Static and set around MainForm.Form.UpdateIde in SelectContext, so the refresh that
        /// UpdateIde triggers cannot clear and rebuild the list in the middle of a selection.
        /// </summary>
        static bool skipRefresh = false;
        public void RefreshCallStack(bool selectCurrentFrame)
        {
            // prevent re-entry when calling MainForm.UpdateIde() within this function
            if (skipRefresh)
            {
                return;
            }

            SetToolTipText(_targetIndex);

            // create simple lists to back up the ListView
            int lineNum = 0;
            _csList.Items.Clear();

            // remove data from back-up data storage
            _functionNames.Clear();
            _fileNames.Clear();
            _lineNumbers.Clear();
            _codeAddress.Clear();
            _frameAddress.Clear();

            string functionName;
            string fileName;
            int lineNumber;
            uint codeAddress;
            uint frameAddress;
            // Row index lineNum is the frame index passed to the driver; the first non-success
            // return ends the list, so an empty stack leaves the list empty.
            while ((int)Gasket.GetCallStackContextByLine(_targetIndex, lineNum, out functionName, out fileName,
                out lineNumber, out codeAddress, out frameAddress) == (int)PASSFAIL.PASS)
            {
                _functionNames.Add(functionName);
                _fileNames.Add(fileName);
                _lineNumbers.Add(lineNumber);
                _codeAddress.Add(codeAddress);
                _frameAddress.Add(frameAddress);

                ListViewItem lvi = new ListViewItem(functionName);
                lvi.SubItems.Add(fileName);
                lvi.SubItems.Add(lineNumber.ToString());
                // Addresses are shown as lowercase hex with a 0x prefix, so 6700 shows as
                // "0x1a2c".
                lvi.SubItems.Add("0x" + codeAddress.ToString("x"));
                lvi.SubItems.Add("0x" + frameAddress.ToString("x"));

                _csList.Items.Add(lvi);

                lineNum += 1;
            }

            // With three frames, Items[2] is selected as the current frame.
            if (selectCurrentFrame && lineNum > 0)
            {
                // select the last entry which is the current frame
                _csList.Items[lineNum - 1].Selected = true;
            }
        }

        // call back from active target changed
        public override void ActiveTargetMaybeChanged(int activeTargetIndex)
        {
            // don't track active when running
            if (RunMgr.IsSimulationRunning)
            {
                return;
            }

            // user has chosen a particular target from the window's target select
            if (_selectedTargetIndex != -1)
            {
                return;
            }

            if (activeTargetIndex == _targetIndex)
            {
                return;
            }

            _targetIndex = activeTargetIndex;
            SetTabName();
            RefreshCallStack(true);
        }
        #endregion

        /// <summary>
        /// Indices outside the backing lists do nothing, since the rows may have been rebuilt after
        /// the index was taken.
        /// </summary>
        private void SelectContext(int lineNum)
        {
            if (lineNum < _functionNames.Count)
            {
                // if we're processing a regular click then we can safely assume either the lineNum is correct,
                // or we can get around the problem of a course address being duplicated across files.
                // Get the context information from the driver and match with our backup information using the displayed values.

                uint codeAddress = _codeAddress[lineNum];
                uint frameAddress = _frameAddress[lineNum];
                bool foundLine = false;

                // delete existing, insert in order specified by the detail list
                LineInfoMgr.GetAndDeleteAll(LineInfo.Type.Context, _targetIndex);

                // pump back the line information of the current context to highlight the code
                string functionName;
                string rawFileName;
                string assemblyFileName;
                FileName decodedFileName;
                int lineNumber;
                int mixedAsmLineNumber;
                string jumpToLabel;
                if ((int)Gasket.GetCodeAddressInfo(_targetIndex, codeAddress, out functionName, out rawFileName,
                                        out assemblyFileName, out decodedFileName, out lineNumber,
                                        out mixedAsmLineNumber, out jumpToLabel) == (int)PASSFAIL.PASS)
                {
                    // A negative line or an invalid decoded file name means there is no source to
                    // show, which leads to the not-found path below.
                    if (lineNumber >= 0 && decodedFileName.IsValidName())
                    {
                        UniversalFileType fileType = ProjectFile.GetFileType(decodedFileName);
                        if (fileType == UniversalFileType.Invalid)
                        {
                            fileType = UniversalFileType.Text;
                        }
                        EditableFile editableFile =
                            TabPageMgr.FindTabPageInfo(TabPageMgr.PopFile(decodedFileName, fileType)) as EditableFile;
                        if (editableFile != null)
                        {
                            // Uses the mixed-assembly line number when that editor shows mixed
                            // assembly, so the marker lands on the matching row.
                            int lineNumberToShow = editableFile.MixedAssemblyView ? mixedAsmLineNumber : lineNumber;
                            editableFile.ChangeLineInfo(LineInfo.Type.Context, lineNumberToShow, -1, _targetIndex,
                                                        false);
                            editableFile.ScrollToLine(lineNumberToShow);
                            _csList.Focus();
                            foundLine = true;

                            // The tab tooltip says local variable windows show this context's
                            // variables; the driver is told the context only after the line has
                            // been shown.
                            Gasket.SetCallStackContext(_targetIndex, codeAddress, frameAddress);
                            skipRefresh = true;
                            MainForm.Form.UpdateIde();
                            skipRefresh = false;
                        }
                    }
                }

                // When no line could be shown, Context markers are removed with -1 in place of
                // _targetIndex and no context is sent to the driver.
                if (!foundLine)
                {
                    LineInfoMgr.GetAndDeleteAll(LineInfo.Type.Context, -1);
                    _csList.Focus();

                    return;
                }
            }
        }
        #region XML
        /// <summary>
        /// In multi-target projects the target's name is appended to the tab tooltip; otherwise the
        /// appended part is left out.
        /// </summary>
        public void SetToolTipText(int targetIndex)
        {
            string targetName = "";
            if (ProjectFile.IsMultiTarget())
            {
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(targetIndex, ref targetName, ref targetType);
            }
            if (AshUtil.IsValidStr(targetName))
            {
                targetName = Environment.NewLine + "for the active target (currently '" + targetName + "')";
            }

            _tabPage.ToolTipText = "call stack window displays the call stack and" +
                Environment.NewLine + "selection of a context will show the associated code line" +
                Environment.NewLine + "and local variable window(s) will display variables of the context" + targetName;
        }

        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            if (xmlType == XmlType.GlobalIni)
            {
                // Writes -1 when the window follows the active target, or the pinned index
                // otherwise.
                writer.WriteAttributeString("target", _selectedTargetIndex.ToString());
                DebugWindowColumns.SaveProjectColumns(writer, xmlType, _csList);
            }
        }

        /// <summary>
        /// Reads the same layout as the breakpoint window: an empty element is consumed with one
        /// Read, only Columns is restored, and the closing tag ends the loop.
        /// </summary>
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            if (xmlType == XmlType.GlobalIni)
            {
                reader.MoveToContent();
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                }
                else
                {
                    // move on to first element under lineInfo element
                    reader.Read();
                    while (!reader.EOF)
                    {
                        if (reader.IsStartElement())
                        {
                            string tagName = reader.Name;
                            switch (tagName)
                            {
                                case "ColOrder":
                                case "ColWidth":
                                    break;

                                case "Columns":
                                    DebugWindowColumns.RestoreProjectColumns(reader, _csList);
                                    break;

                                default:
                                    break;
                            }
                            reader.Skip();
                        }
                        else
                        {
                            reader.Read();
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}

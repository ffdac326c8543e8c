/*
 * Shows the variables in the channel frame of one simulated eTPU target and channel as a tab, and
 * keeps that list in step with the simulator through Gasket calls. The constructor counts eTPU
 * targets to decide whether a target picker is needed, builds the list, editors and channel
 * picker, and fills the list once with RefreshChanVars. The picker handlers, Refresh and
 * ActiveTargetMaybeChanged update the target and channel indexes and the tab name first, then call
 * RefreshChanVars again. A selected target or channel of -1 means follow the simulator's active
 * target or current channel. Popup menu items belong to the shared main form, so their clicks
 * reach one static handler that forwards to the instance whose list was last right-clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;
using ListViewEx;

namespace DevTool
{
    /// <summary>
    /// Owns its list view, editors, pickers and font, and disposes them. Row contents, value
    /// formatting and scope or enum lookups are delegated to the SymbolTree in _vars.
    /// </summary>
    internal class ChannelFrameWindow : TabPageInfo, IDisposable
    {
        // Selected target names and indexes and symbols
        private SymbolTree _vars;

        // _targetIndex & _channelIndex correlates to the current target and channel
        // while _selectedTargetIndex & _channelIndex correlates with panel selected target and channel displayed.
        private int _targetIndex;
        /// <summary>
        /// Effective channel used for every frame query and channel-name lookup. -1 means no
        /// channel is active, and the tab then shows "[none active]".
        /// </summary>
        private int _channelIndex;
        /// <summary>
        /// -1 means follow the simulator's active target, which GetCurrentTargetIndex and
        /// SetTabName read again on each use. Any other value pins the tab to that target.
        /// </summary>
        private int _selectedTargetIndex;
        /// <summary>
        /// -1 means follow the current channel that SetTabName reads from the REG_TPU_CHAN
        /// register. Any other value pins the tab to that channel and is copied into _channelIndex.
        /// </summary>
        private int _selectedChannelIndex;
        /// <summary>
        /// Set only when more than one eTPU target exists. Only then is the target picker created,
        /// so _cfTargetLabel and _cfTargetComboBox stay null otherwise.
        /// </summary>
        private bool _isMultiTarget;

        // ChannelFrameWindow column data (GUI)
        private const int MAX_COLUMN_CNT = 5;
        /// <summary>
        /// Holds five columns in this order: icon, Symbol, Value, Type, Address. Handlers address
        /// columns by these indexes, with 0 for expand or collapse and 2 for value edits.
        /// </summary>
        private ListViewEx.ListViewEx _cfList;
        /// <summary>
        /// Holds one editor per column, indexed by sub-item number when editing starts. Every slot
        /// holds the same text box.
        /// </summary>
        private Control[] _cfEditors;
        private TextBoxCopyPaste _cfEdit;
        private ComboBox _cfCombo;
        /// <summary>
        /// Row whose enum value is being picked. _cfCombo_SelectedIndexChanged writes the picked
        /// value to this row.
        /// </summary>
        private ListViewItem _cfComboActiveLVI;
        /// <summary>
        /// True while the enum combo is the active editor. The end-edit handler then skips its own
        /// write, because the combo has already written the value.
        /// </summary>
        private bool _cfEditEnum;
        private ColumnHeader[] _cfColumns = new ColumnHeader[MAX_COLUMN_CNT];
        private System.Drawing.Font _cfFont = new System.Drawing.Font( "Courier New", 8.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
        /// <summary>
        /// Guards against re-entry: setting column 0's width inside CfList_ColumnWidthChanged
        /// raises that event again.
        /// </summary>
        private bool _cfCol0WidthChanging;

        // For multi-target
        private Label _cfTargetLabel;
        /// <summary>
        /// Null when only one eTPU target exists. Dispose checks for null before disposing it.
        /// </summary>
        private ComboBox _cfTargetComboBox;
        private Label _cfChannelLabel;
        private ComboBox _cfChannelComboBox;

        // When popup menu is opened/closed, pass the reference in from one static handler
        // to another to avoid cross linking of events between multiple class instances.
        private static ChannelFrameWindow _cfw;
        private static ChannelFrameWindow _cfw2;

        // One time init portion
        static private bool oneTimeInitDone = false;

        /// <summary>
        /// Gives callers the list control itself, for example to focus it or test it as an event
        /// source.
        /// </summary>
        public Control GetListView()
        {
            return _cfList;
        }

        /// <summary>
        /// A windowTargetIndex of -1 asks for the first eTPU target. For example, if targets 0 and
        /// 2 are both eTPU and -1 is passed, _targetIndex becomes 0, _isMultiTarget becomes true
        /// and _selectedTargetIndex stays -1 (follow active). With a single eTPU target at index 2,
        /// both indexes become 2.
        /// </summary>
        public ChannelFrameWindow(TabPage cftPage, TabControl defaultTabControl, int windowTargetIndex, int chanIndex)
            : base(cftPage, TabPageMgr.TabType.ChannelFrame, defaultTabControl)
        {
            _targetIndex = windowTargetIndex;

            // Determine if multi-thread support should be added
            int etpuTargetsFound = 0;
            // Targets are numbered from 0 with no gaps. The scan stops at the first index where
            // GetTarget returns non-zero, and never checks more than 100 targets.
            for (int targetIndex = 0; targetIndex < 100; targetIndex++)
            {
                string targetName = "";
                GasketTargetType type = GasketTargetType.GTT_INVALID;

                if (Gasket.GetTarget(targetIndex, ref targetName, ref type) != 0)
                    break;

                if (type == GasketTargetType.GTT_SIM_ETPU)
                {
                    etpuTargetsFound++;

                    // Use first ETPU target if none exists
                    if (_targetIndex == -1)
                        _targetIndex = targetIndex;
                }
            }
            if (etpuTargetsFound > 1)
            {
                _isMultiTarget = true;
            }
            else
            {
                _isMultiTarget = false;
            }

            _channelIndex = chanIndex;
            // A single-target project is pinned to the target found above. A multi-target one
            // keeps the caller's value, so -1 still means follow the active target.
            _selectedTargetIndex = _isMultiTarget ? windowTargetIndex : _targetIndex;
            _selectedChannelIndex = chanIndex;
            // Runs before the list is built because it only needs _tabPage. It may also replace
            // _channelIndex with the register's current channel when the selected channel is -1.
            SetTabName();

            // Channel Frame Window Initialization
            // -----------------------------------
            this._cfList = new ListViewEx.ListViewEx();
            _tabPage.Controls.Add(this._cfList);
            int cftWindowYOffset = 0;
            int channelCfComboBoxXOffset = 0;

            if (_isMultiTarget == true)
            {
                // Returns, through the ref parameters, the height used by the target row and the x
                // position where the channel picker should start. The channel picker therefore
                // sits to the right of the target picker, and the list sits below both.
                TargetChanSelect.CreateTargetSelect(_tabPage, 0, ref _selectedTargetIndex, new List<GasketTargetType>(new GasketTargetType[] { GasketTargetType.GTT_SIM_ETPU }),
                    false, ref _cfTargetLabel, ref _cfTargetComboBox, ref cftWindowYOffset /*output*/, ref channelCfComboBoxXOffset /*output*/);

                this._cfTargetComboBox.SelectedIndexChanged += new System.EventHandler(CfTargetComboBox_SelectedIndexChanged);
            }

            // Adds its own height to cftWindowYOffset. The list is then placed and sized from that
            // offset so it starts below the pickers.
            TargetChanSelect.CreateChannelSelect(_tabPage, channelCfComboBoxXOffset, ref _cfChannelLabel, ref _cfChannelComboBox,
                ref cftWindowYOffset /*output*/, ref channelCfComboBoxXOffset /*not used*/);

            this._cfChannelComboBox.SelectedIndexChanged += new System.EventHandler(CfChannelComboBox_SelectedIndexChanged);
            // Fills the channel picker for the target index passed in and selects the current
            // channel entry. Changing the selection later raises
            // CfChannelComboBox_SelectedIndexChanged.
            TargetChanSelect.ConfigureChannelSelect(windowTargetIndex, _selectedChannelIndex, _cfChannelComboBox);

            this._cfEdit = new TextBoxCopyPaste();
            _tabPage.Controls.Add(this._cfEdit);
            //
            // lvEdit
            //
            this._cfEdit.Location = new System.Drawing.Point(330, 73);
            this._cfEdit.Name = "lvEdit";
            this._cfEdit.Size = new System.Drawing.Size(100, 20);
            this._cfEdit.TabIndex = 0;
            this._cfEdit.Visible = false;

            // Editor for enums
            this._cfCombo = new ComboBox();
            _tabPage.Controls.Add(this._cfCombo);
            this._cfCombo.Visible = false;
            this._cfCombo.TabIndex = 0;
            this._cfCombo.SelectedIndexChanged += new System.EventHandler(this._cfCombo_SelectedIndexChanged);
            // Allows a long enum list to show up to 33 entries before it scrolls.
            this._cfCombo.MaxDropDownItems = 33;

            // Channel Frame Window
            // --------------------
            //
            // _cfList
            //
            int colCount = 5;
            this._cfColumns[0] = new ColumnHeader();
            this._cfColumns[1] = new ColumnHeader();
            this._cfColumns[2] = new ColumnHeader();
            this._cfColumns[3] = new ColumnHeader();
            this._cfColumns[4] = new ColumnHeader();
            this._cfList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            ColumnHeader[] colHeaders = new ColumnHeader[colCount];

            for (int i = 0; i < colCount; i++)
            {
                colHeaders[i] = _cfColumns[i];
            }

            this._cfList.Columns.AddRange(colHeaders);
            this._cfList.GridLines = true;
            this._cfList.Location = new System.Drawing.Point(0, cftWindowYOffset);
            this._cfList.Name = "listView1";
            // Leaves a two-pixel margin and subtracts the picker height, so the list fills the
            // rest of the tab. The anchors set above keep it sized when the tab resizes.
            this._cfList.Size = new System.Drawing.Size(this._tabPage.Size.Width - 2,
                this._tabPage.Size.Height - 2 - cftWindowYOffset);
            this._cfList.TabIndex = 0;
            this._cfList.UseCompatibleStateImageBehavior = false;
            this._cfList.View = System.Windows.Forms.View.Details;

            // _cfList column headers
            this._cfColumns[0].Text = "";
            this._cfColumns[0].Width = 24;
            this._cfColumns[1].Text = "Symbol";
            this._cfColumns[1].Width = 150;
            this._cfColumns[2].Text = "Value";
            this._cfColumns[2].Width = 90;
            this._cfColumns[3].Text = "Type";
            this._cfColumns[3].Width = 115;
            this._cfColumns[4].Text = "Address";
            this._cfColumns[4].Width = 85;

            _cfEditors = new Control[] { _cfEdit, _cfEdit, _cfEdit, _cfEdit, _cfEdit };
            _cfList.DoubleClickActivation = false;
            // Clicking a cell, not double-clicking it, is what starts the toggle or edit in
            // CfList_SubItemClicked.
            _cfList.SubItemClicked += new SubItemEventHandler(CfList_SubItemClicked);
            _cfList.SubItemEndEditing += new ListViewEx.SubItemEndEditingEventHandler(CfList_SubItemEndEditing);
            _cfList.SubItemRightMouseUp += new SubItemRightMouseUpHandler(CfList_SubItemRightMouseUp);
            _cfList.ColumnWidthChanged +=new ColumnWidthChangedEventHandler(CfList_ColumnWidthChanged);
            _cfList.ShowItemToolTips = true;
            _cfList.Font = this._cfFont;
            _cfColumns[2].TextAlign = HorizontalAlignment.Right;
            _cfColumns[4].TextAlign = HorizontalAlignment.Right;
            _cfEdit.Font = this._cfFont;
            _cfCombo.Font = this._cfFont;

            // Expand/Collapse images for symbol list
            ImageList imgList = new ImageList();
            imgList.Images.Add(Properties.Resources.Plus);
            imgList.Images.Add(Properties.Resources.Minus);
            imgList.Images.Add(Properties.Resources.Leaf);
            _cfList.SmallImageList = imgList;

            // Context menus
            // -------------
            _cfList.ContextMenuStrip = _form.channelFrameWindowPopupMenu;
            _cfEdit.ContextMenuStrip = _form.channelFrameWindowPopupMenu;
            _cfCombo.ContextMenuStrip = _form.channelFrameWindowPopupMenu;

            // The menu items are shared by every instance, so their Click handlers are attached
            // only once for the whole process. Attaching them per instance would run a click once
            // per open tab. The static handler then picks the right instance.
            if (oneTimeInitDone == false)
            {
                _form.nativeDisplayToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.decimalDisplayToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.hexDisplayToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.addChannelFrameVariableAsWaveformMenuItem.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.viewChanFrameVarInMemWinMenuItem.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.addChannelFrameVariableAsWaveformMenuItem.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.bookmarkChanFrameVarInMemWinMenuItem.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);

                // Channel Frame Whole Window
                _form.nativeDisplayAllToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.decimalDisplayallToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.hexDisplayallToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.resetColumnsToolStripMenuItem1.Click += new System.EventHandler(ChannelFrameWindowPopupMenu_Click);
                _form.closeToolStripMenuItem2.Click += new EventHandler(ChannelFrameWindowPopupMenu_Click);

                oneTimeInitDone = true;
            }

            // Drag and Drop controls
            // ----------------------
            _cfList.AllowDrop = true;
            // Accepts both file icons, which are passed on to the tab control, and text values
            // dropped onto a variable row.
            _cfList.DragOver += new DragEventHandler(DragOver);
            _cfList.DragDrop += new DragEventHandler(DragDrop);

            // Populate chan frame window
            // --------------------------
            _vars = new SymbolTree(_cfList, -1, -1, false, false, true, false);
            RefreshChanVars();
        }

        #region IDisposable Implementation

        //Implement IDisposable.
        protected virtual void Dispose(bool disposing)
        {
            // Releases the controls and the font this instance created. The target picker exists
            // only in multi-target mode, so it is checked for null.
            if (disposing)
            {
                _cfFont.Dispose();
                _cfList.Dispose();
                _cfEdit.Dispose();
                _cfCombo.Dispose();

                // For multi-target
                if (_cfTargetComboBox != null)
                    _cfTargetComboBox.Dispose();
                _cfChannelComboBox.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // Take yourself off the finalization queue
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion IDisposable Implementation

        // Close -- here for polymorphism only
        public override void Close()
        {
            // Releases the tab's resources through the base class Cleanup.
            Cleanup();
        }

        /// <summary>
        /// Resolves the follow-active case: with _selectedTargetIndex at -1 it asks Gasket for the
        /// active target. Otherwise it returns _targetIndex, which the target picker handler sets
        /// together with the selection.
        /// </summary>
        private int GetCurrentTargetIndex()
        {
            if (_selectedTargetIndex == -1)
                return Gasket.GetActiveTarget();
            return _targetIndex;
        }

        // SetTabName - should normally occur after a half second wait to avoid window redraw problems.
        private void SetTabName()
        {
            // Only multi-target projects add the target name to the tab
            if (ProjectFile.IsMultiTarget())
            {
                // Rereads the active target when the tab follows it, so the title names the target
                // actually shown.
                if (_selectedTargetIndex == -1)
                    _targetIndex = Gasket.GetActiveTarget();
                string oneTargetName = "";
                GasketTargetType type = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(_targetIndex, ref oneTargetName, ref type);
                _tabPage.Text = "Channel Frame : " + oneTargetName;
            }
            else
            {
                _tabPage.Text = "Channel Frame";
            }

            // Add eTPU target channel name (TCR code in beginning)
            string chanName = "[unknown]";
            // When following the current channel, the channel is read from the REG_TPU_CHAN
            // register's data_5 field. If the read fails, _channelIndex becomes -1 and the title
            // ends in "[none active]".
            if (_selectedChannelIndex == -1)
            {
                Gasket.RegAccessDataHolder rad = new Gasket.RegAccessDataHolder(0);
                if (PASSFAIL.PASS == (Gasket.SettingAccess(_targetIndex, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN,
                    REG_ACCESS_TYPE.REG_ACCESS_READ, ref rad)))
                {
                    _channelIndex = (int)rad.data_5;
                }
                else
                {
                    chanName = "[none active]";
                    _channelIndex = -1;
                }
            }
            // A pinned channel, or one just read from the register, is replaced by its standard
            // eTPU channel name. Otherwise "[unknown]" or "[none active]" is kept.
            if (_channelIndex != -1)
                chanName = ETpuChannelNames.GetOneETpuChanName(_targetIndex, _channelIndex, ETpuChannelNames.Flavor.Standard);
            _tabPage.Text += " : " + chanName;
        }

        private void CfTargetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entry 0 of the target picker means follow the active target. Other entries are
            // matched by name against the eTPU targets. If no name matches, the selection is left
            // unchanged.
            int current = _selectedTargetIndex;
            if (_cfTargetComboBox.SelectedIndex == 0)
            {
                _selectedTargetIndex = -1;
            }
            else
            {
                // Update the Tabs working Target
                string newChanName = (string)_cfTargetComboBox.SelectedItem;
                for (int targetIndex = 0; targetIndex < 100; targetIndex++)
                {
                    string targetName = "";
                    GasketTargetType type = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(targetIndex, ref targetName, ref type) != 0)
                        break;
                    if (type == GasketTargetType.GTT_SIM_ETPU &&
                        newChanName == targetName)
                    {
                        _selectedTargetIndex = _targetIndex = targetIndex;
                        break;
                    }
                }
            }

            // Nothing is relisted unless the target really changed. _vars.Clear runs before
            // RefreshChanVars, so no rows from the old target are reused by index.
            if (current != _selectedTargetIndex)
            {
                TargetChanSelect.ConfigureChannelSelect(_selectedTargetIndex, _selectedChannelIndex, _cfChannelComboBox);
                SetTabName();

                // Refresh variables
                _vars.Clear();
                RefreshChanVars();
            }
        }

        private void CfChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Entry 0 of the channel picker maps to -1, which means follow the current channel.
            // Entry n maps to channel n-1, so entry 3 pins channel 2.
            int current = _cfChannelComboBox.SelectedIndex - 1;
            if (_selectedChannelIndex != current)
            {
                _selectedChannelIndex = _channelIndex = current;
                SetTabName();

                // Refresh variables
                _vars.Clear();
                RefreshChanVars();
            }
        }

        // Public methods
        //

        // Refresh - called when the RefreshOneTab() timer fires and forces a refresh of this tab
        public override void Refresh(TabPageInfo.RefreshType refreshType)
        {
            // A value-only refresh just marks the values for update and leaves the row set alone.
            // A full refresh relists the frame only while the simulation is running or paused.
            if (refreshType == RefreshType.Values) // val updates only
                _vars.MarkAllValues();
            else if (RunMgr.IsSimulationRunning || RunMgr.IsSimulationPaused)
            {
                SetTabName();
                // While paused, the channel picker is resynchronised, because the channel read at
                // start may have been a default one.
                if (RunMgr.IsSimulationPaused) //Make sure channel is updated, might get default channel when started.
                    TargetChanSelect.ConfigureChannelSelect(_selectedTargetIndex, _selectedChannelIndex, _cfChannelComboBox);
                RefreshChanVars();
            }
            else if (refreshType == RefreshType.Other)
            {
                // Sets the Working TGT and CHAN
                SetTabName();
                TargetChanSelect.ConfigureChannelSelect(_selectedTargetIndex, _selectedChannelIndex, _cfChannelComboBox);
            }
        }

        /// <summary>
        /// Relists only when all three hold: the simulation is stopped, the tab follows the active
        /// target, and the active target differs from the one shown. Otherwise the call returns
        /// without changing anything.
        /// </summary>
        public override void ActiveTargetMaybeChanged(int activeTargetIndex)
        {
            // Don't care about target being active if simulation is running.
            // The sim sets the current target and channel...
            if (RunMgr.IsSimulationRunning)
                return;

            // HOST has a current target and channel value that are not unused currently.
            if (_selectedTargetIndex != -1)
                return;

            // Nothing changed?
            if (activeTargetIndex == _targetIndex)
                return;

            // Update effective target and channel, relist
            _targetIndex = activeTargetIndex;
            TargetChanSelect.ConfigureChannelSelect(_selectedTargetIndex, _selectedChannelIndex, _cfChannelComboBox);
            SetTabName();

            // Refresh variables
            _vars.Clear();
            RefreshChanVars();
            return;
        }

        // Called when code reload finishes.
        // Does not reset values, nor add variables, that is only done when switching targets
        // or channels.
        public void HandleCodeReloaded()
        {
            // Nothing to do here.
        }

        // SetToolTipText - set the ToolTipText on the tab with the specified target index which is used as a key.
        // Can't find a way to make the chanel select combo box do this themselves.
        public void SetToolTipText(Int32 targetIndex)
        {
            // Stays empty for single-target projects, so the tooltip then names only the channel.
            string targetName = "";

            // Only multi-target projects add the target name
            if (ProjectFile.IsMultiTarget())
            {
                GasketTargetType type = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(targetIndex, ref targetName, ref type);
            }

            if (targetName.IsValidStr())
                targetName = Environment.NewLine + "for the target '" + targetName + "'";

            // A negative _channelIndex gives "[none active]". Otherwise the standard channel name
            // is looked up for the given target.
            string chanName = (_channelIndex >= 0)
                ? ETpuChannelNames.GetOneETpuChanName(targetIndex, _channelIndex, ETpuChannelNames.Flavor.Standard)
                : "[none active]";
            _tabPage.ToolTipText =
                "Channel frame window " + Environment.NewLine +
                "automatically displays all variables that are in the channel frame of '" +
                chanName + "'" + targetName;
        }

        /// <summary>
        /// Reconciles the list with the current frame by position. The frame's variables are
        /// fetched through a handle that is released at the end, and existing top-level rows are
        /// renamed in place instead of being rebuilt, so the list is not cleared on each refresh.
        /// </summary>
        public void RefreshChanVars()
        {
            // Always use selected x-coord info
            _targetIndex = GetCurrentTargetIndex();
            SetToolTipText(_targetIndex);
            int frameCount = 0;
            uint frameHandle = 0;
            // Number of top-level rows before this refresh. It decides which frame entries reuse a
            // row and which append one.
            int currentVarCount = _vars.GetTopLevelSymbolCount(); //Scope nodes
            Gasket.GetLocalVariableHandle(_targetIndex, _channelIndex, false, ref frameCount, ref frameHandle);

            // Stop updates if this is Lah debug mode and there are no lah symbols.
            BrateRen.U96 zeroU96 = new BrateRen.U96(0, 0, 0);
            BrateRen.U96 curTime;
            Gasket.GetCurrentTime(out curTime);
            // With no frame variables and the simulated time still at zero, there is nothing to
            // show yet. The list is disabled and left unchanged.
            if (frameCount == 0 && curTime == zeroU96)
            {
                _cfList.Enabled = false;
                return;
            }
            _cfList.Enabled = true;

            // If a frame index fails to read, its row is left as it was. Rows below the existing
            // count reuse row i; the rest are appended as new symbols.
            for (int i = 0; i < frameCount; i++)
            {
                string name;
                bool flagA, flagB;
                if (Gasket.GetLocalVariableByIndex(_targetIndex, frameHandle, i, out name, out flagA, out flagB) == PASSFAIL.PASS)
                {
                    ListViewItem lvi;
                    if (i < currentVarCount)
                        _vars.UpdateItemName(lvi = _vars.GetTopLevelLviFromIndex(i), name, true);
                    else
                        lvi = _vars.AddSymbol(name, _targetIndex, _channelIndex, /*autosize*/false, /*isScopeNode*/false,  /*targetIndex*/ -1, /*chanIndex*/ -1, null);
                    // Ties each row to the channel whose frame it came from, including reused
                    // rows.
                    _vars.UpdateItemChanHint(lvi, _channelIndex);
                }
            }

            // Remove Extra symbols
            for (int i = currentVarCount - 1; i >= frameCount; i--)
            {
                // Rows beyond the new frame count are blanked rather than removed. For example,
                // with 5 rows and a new frame of 3 variables, rows 0 to 2 are renamed and rows 4
                // then 3 get an empty name. With 7 variables, rows 0 to 4 are renamed and two rows
                // are added.
                _vars.UpdateItemName(_vars.GetTopLevelLviFromIndex(i), "", true);
            }

            // The handle must be released on the same target it was taken from. Values are then
            // read for every row in one pass.
            Gasket.ReleaseLocalVariableHandle(_targetIndex, frameHandle);
            _vars.RefreshAllValues();
        }


        // ExpandCollapseItem - expand or collapses a symbol branch and update icons
        public void ExpandCollapseItem(ListViewItem lvi)
        {
            _vars.ExpandCollapseItem(lvi);
        }

        // CfList_SubItemClicked - handles clicks on the sub item display, to allow users to edit the values
        private void CfList_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // Expand / collapse items
            if (e.SubItem == 0)
            {
                // The icon column toggles the branch. Other columns fall through to the value
                // check, which only acts on column 2.
                ExpandCollapseItem(e.Item);
            }
            // Only the Value column of an editable symbol opens an editor. Enum symbols get the
            // combo and everything else gets the text box.
            if (e.SubItem == 2 && _vars.IsValueEditable(e.Item))
            {
                List<string> enumNames;
                List<int> enumValues;
                if (_vars.GetEnumDataForSymbol(e.Item, out enumNames, out enumValues))
                {
                    // The combo is rebuilt for each edit. The entry whose name equals the cell's
                    // current text is preselected, so the combo opens on the current value.
                    _cfCombo.Items.Clear();
                    foreach (string enumName in enumNames)
                    {
                        int curEnumIndex = _cfCombo.Items.Add(enumName);
                        if (enumName == e.Item.SubItems[e.SubItem].Text)
                            _cfCombo.SelectedIndex = curEnumIndex;
                    }

                    // Records the row only after the list is built, and the change handler writes
                    // to the recorded row.
                    _cfComboActiveLVI = e.Item;
                    _cfEditEnum = true;
                    ((ListViewEx.ListViewEx)sender).StartEditing(_cfCombo, e.Item, e.SubItem);
                }
                else
                {
                    // Tells the end-edit handler to write the typed text itself.
                    _cfEditEnum = false;
                    ((ListViewEx.ListViewEx)sender).StartEditing(_cfEditors[e.SubItem], e.Item, e.SubItem);
                }
            }
        }

        /// <summary>
        /// Writes the enum value as soon as a choice is made, without waiting for editing to end.
        /// The names and values lists run in parallel, so index 2 in the combo writes
        /// enumValues[2].
        /// </summary>
        private void _cfCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<string> enumNames;
            List<int> enumValues;
            if (_vars.GetEnumDataForSymbol(_cfComboActiveLVI, out enumNames, out enumValues))
            {
                int curEnumIndex = _cfCombo.SelectedIndex;
                // A SelectedIndex of -1 means no entry is chosen, and nothing is written.
                if (curEnumIndex >= 0)
                    _vars.UpdateItemValue(_cfComboActiveLVI, enumValues[curEnumIndex].ToString());
            }
        }

        // CfList_SubItemEndEditing - event handler for editing end
        private void CfList_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            // A cancelled edit writes nothing. Only a non-enum Value edit writes the typed text
            // here, and SymbolTree.UpdateItemValue receives it as typed.
            if (e.Cancel)
                return;

            // Validate value, or allow enum change
            if (e.SubItem == 2 && !_cfEditEnum)
                _vars.UpdateItemValue(e.Item, e.DisplayText);
        }

        // CfList_SubItemRightMouseUp - sets up channel frame window popup menu
        private void CfList_SubItemRightMouseUp(object sender, SubItemRightMouseUpArgs e)
        {
            // ContextMenuStrip.Show returns right away. The instance is therefore parked in _cfw2
            // for the static click handler, and _cfw is cleared.
            _cfw = this;
            _form.channelFrameWindowPopupMenu.Show(_cfList, e.Pt);
            _cfw2 = _cfw;
            _cfw = null;
        }

        // ChannelFrameWindowPopupMenu_Click - static event handler; calls right instance method based
        // on value of _cfw, which gets the reference passed in from the static CfSubItemRightMouseUp handler.
        private static void ChannelFrameWindowPopupMenu_Click(object sender, EventArgs e)
        {
            // Forwards one click to the parked instance, then clears it. A menu opened some other
            // way finds _cfw2 null and does nothing.
            if(_cfw2 != null)
                _cfw2.CfMenu_Click(sender, e);
            _cfw2 = null;
        }

        // Set popup menu items correctly so handlers will do the right things
        private List<ListViewItem> GetSelectedItemList()
        {
            // Collects the selected rows in list order. An empty list means the menu was opened on
            // no selection.
            List<ListViewItem> lviList = new List<ListViewItem>();
            foreach (ListViewItem lvi in _cfList.Items)
            {
                if (lvi.Selected)
                    lviList.Add(lvi);
            }
            return lviList;
        }

        /// <summary>
        /// Rebuilds the shared popup menu for this tab each time it opens. Visibility, checks and
        /// enabled state are set here, while CfMenu_Click performs the chosen action.
        /// </summary>
        public void CfMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            List<ListViewItem> lvis = GetSelectedItemList();
            // The display type is worked out from all selected rows. The check marks set further
            // down tick only the format that matches it.
            GasketSymbolDisplayType type = _vars.GetSelectedItemType(lvis);

            // Make selected variable menu items active/inactive and select only if all items selected are the same
            if (lvis.Count == 0)
            {
                // With nothing selected, only the whole-window format commands, reset columns and
                // close are offered.
                _form.nativeDisplayToolStripMenuItem1.Visible = false;
                _form.decimalDisplayToolStripMenuItem1.Visible = false;
                _form.hexDisplayToolStripMenuItem1.Visible = false;
                _form.nativeDisplayAllToolStripMenuItem1.Visible = true;
                _form.decimalDisplayallToolStripMenuItem1.Visible = true;
                _form.hexDisplayallToolStripMenuItem1.Visible = true;
                _form.resetColumnsToolStripMenuItem1.Visible = true;
                _form.closeToolStripMenuItem2.Visible = true;
                _form.addChannelFrameVariableAsWaveformMenuItem.Visible = false; //  No selected
            }
            else
            {
                // With a selection, the per-variable format commands replace the whole-window
                // ones.
                _form.nativeDisplayToolStripMenuItem1.Visible = true;
                _form.decimalDisplayToolStripMenuItem1.Visible = true;
                _form.hexDisplayToolStripMenuItem1.Visible = true;
                _form.nativeDisplayAllToolStripMenuItem1.Visible = false;
                _form.decimalDisplayallToolStripMenuItem1.Visible = false;
                _form.hexDisplayallToolStripMenuItem1.Visible = false;
                _form.resetColumnsToolStripMenuItem1.Visible = true;
                _form.closeToolStripMenuItem2.Visible = true;

                // Counting stops at the second selected row, because only "one" versus "more than
                // one" matters.
                int numSelected = 0;
                bool multipleSelected = false;
                foreach (ListViewItem lvi in _cfList.Items)
                {
                    if (lvi.Selected)
                    {
                        numSelected++;
                        if (numSelected > 1)
                        {
                            multipleSelected = true;
                            break;
                        }
                    }
                }

                if (multipleSelected == false)
                {
                    // Setup for adding and removing scope variables
                    bool alreadyAdded = IsSelectedSymbolAlreadyAdded();
                    bool addedOk = false;

                    if (!alreadyAdded)
                    {
                        // Runs the scope add as a dry run, with errors not shown. Its result,
                        // together with alreadyAdded, decides how SetAddSymbolMenuItem presents
                        // the waveform item.
                        bool isSkipAdd = true;
                        addedOk = (AddSelectedSymbolToScope(isSkipAdd) == PASSFAIL.PASS);
                    }
                    SignalsNames.SetAddSymbolMenuItem(_form.addChannelFrameVariableAsWaveformMenuItem, alreadyAdded, addedOk);
                }
                else
                {
                    _form.addChannelFrameVariableAsWaveformMenuItem.Visible = false;
                }
            }

            // Global settings so setup is the same on all lists
            // -------------------------------------------------
            _form.nativeDisplayToolStripMenuItem1.Checked = (type == GasketSymbolDisplayType.GSDT_DevTool_default);
            // Ticks the native, decimal or hex command that matches the display type computed from
            // the selection.
            _form.decimalDisplayToolStripMenuItem1.Checked = (type == GasketSymbolDisplayType.GSDT_decimal);
            _form.hexDisplayToolStripMenuItem1.Checked = (type == GasketSymbolDisplayType.GSDT_hex);

            // Cleanup enabled command menu items
            bool isViewOk = false;
            bool isBookmarkOk = false;
            // With both flags false, this only enables or disables the memory window items and
            // sets their tooltips from the selection; it opens nothing.
            ViewInMemoryWindow(isViewOk, isBookmarkOk);
            MenuUtility.CleanupPopupMenuSeparators(_form.channelFrameWindowPopupMenu);
        }


        /// <summary>
        /// Returns the selected rows in list order, like GetSelectedItemList.
        /// </summary>
        private List<ListViewItem> GetSelectedVariables()
        {
            List<ListViewItem> lvis = new List<ListViewItem>();
            foreach (ListViewItem lvi in _cfList.Items)
            {
                if (lvi.Selected)
                    lvis.Add(lvi);
            }
            return lvis;
        }

        // Popup Menu: View in Memory Window and add a bookmark.
        private void ViewInMemoryWindow(bool isDoView, bool isBookmark)
        {
            // Acts only when exactly one row is selected. The address is taken from the first cell
            // text that ParseVarWinAddr accepts, which usually means the Address column.
            UInt32 address = 0;
            bool addrFound = false;
            string viewInMemWindowText = "View Variable in the Memory Window";
            string bookmarkInMemWindowText = "Bookmark Variable in the Memory Window";

            // Update if only one thing is selected and if so, look for a target, memory type and an address.
            List<ListViewItem> lvis = GetSelectedVariables();
            if (lvis.Count == 1)
            {
                ListViewItem lvi = lvis[0];
                 // Get Memory qualifier and address
                ProjectFile.GetTargetNameList();
                // Once an address is found, the remaining cells are skipped, so the first
                // parseable cell wins.
                foreach (ListViewItem.ListViewSubItem subitem in lvi.SubItems)
                {
                    if (addrFound == false)
                    {
                        string val = subitem.Text;
                        if (AshUtil.ParseVarWinAddr(val, out address) == PASSFAIL.PASS)
                        {
                            addrFound = true;
                            continue;
                        }
                    }
                }
            }

            bool menuEnabled = false;
            if (addrFound == true)
            {
                int targetIndex = GetCurrentTargetIndex();
                menuEnabled = true;
                // Shows the address in hex. An address of 420 gives the suffix "  [Address 0x1A4]"
                // on both tooltips.
                string suffix = "  [Address 0x" + address.ToString("X") + "]";
                viewInMemWindowText = viewInMemWindowText + suffix;
                bookmarkInMemWindowText = bookmarkInMemWindowText + suffix;
                // Opens or reuses a memory window at the address for the resolved target, and also
                // bookmarks it when isBookmark is true.
                if (isDoView == true)
                    TabPageMgr.FindOrCreateMemWinToViewAddress(address, targetIndex, isBookmark);
            }
            // Both memory commands are disabled unless exactly one selected row has a parseable
            // address.
            _form.viewChanFrameVarInMemWinMenuItem.Enabled = menuEnabled;
            _form.bookmarkChanFrameVarInMemWinMenuItem.Enabled = menuEnabled;
            _form.viewChanFrameVarInMemWinMenuItem.ToolTipText = viewInMemWindowText;
            _form.bookmarkChanFrameVarInMemWinMenuItem.ToolTipText = bookmarkInMemWindowText;
        }

        /// <summary>
        /// Returns false when SymbolTree reports no single selected symbol. Otherwise it asks
        /// whether that symbol is already a scope node.
        /// </summary>
        private bool IsSelectedSymbolAlreadyAdded()
        {
            ListViewItem lvi;
            int subItemIndex;

            if (_vars.GetSelectedSymbolInfo(_cfList, out lvi ,out subItemIndex) != PASSFAIL.PASS)
                return false;

            Gasket.VariableDataHolder vdh = null;
            return _vars.IsSelectedSymbolAlreadyScopeNode(lvi, subItemIndex, ref vdh);
        }

        /// <summary>
        /// Adds the selected symbol as a scope waveform, or removes it, through
        /// AddOrRemoveSymbolScopeNode. With isSkipAdd true it only reports whether this would
        /// succeed, and no error message is shown.
        /// </summary>
        private PASSFAIL AddSelectedSymbolToScope(bool isSkipAdd)
        {
            PASSFAIL passFail = PASSFAIL.FAIL;
            ListViewItem lvi;
            int subItemIndex;

            if (_vars.GetSelectedSymbolInfo(_cfList, out lvi, out subItemIndex) == PASSFAIL.PASS)
            {
                string errorMessage;
                passFail = _vars.AddOrRemoveSymbolScopeNode(lvi, subItemIndex, isSkipAdd, out errorMessage);
                // An error box appears only for a real add that failed. Dry runs from the
                // menu-opening handler fail silently.
                if (passFail == PASSFAIL.FAIL &&  isSkipAdd == false)
                    MessageBox.Show(errorMessage);
            }
            return passFail;
        }

        // Handle one column wider
        private void CfList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Ignores the event raised by the width reset below.
            if (_cfCol0WidthChanging)
                return;

            // Column 0 is an icon, disable width change
            if (e.ColumnIndex == 0)
            {
                // Any change to column 0 is undone, keeping the icon column at 24 pixels.
                _cfCol0WidthChanging = true;
                _cfColumns[0].Width = 24;
                _cfCol0WidthChanging = false;
            }
        }

        // CfMenu_Click - channel frame window and scope menu handler
        // ------------------------------------------------------------
        private void CfMenu_Click(object sender, EventArgs e)
        {
            // Close tab
            if (sender == _form.closeToolStripMenuItem2)
            {
                // Closing goes through TabPageMgr, which owns the tab's removal.
                TabPageMgr.CloseOneTab(_tabPage);
            }

            // Reset columns
            else if (sender == _form.resetColumnsToolStripMenuItem1)
            {
                // Restores the constructor's widths for the first four columns.
                _cfColumns[0].Width = 24;
                _cfColumns[1].Width = 150;
                _cfColumns[2].Width = 90;
                _cfColumns[3].Width = 115;
            }

            // Add to scope watch window
            else if (sender == _form.addChannelFrameVariableAsWaveformMenuItem)
            {
                // A real add. A failure shows its error message.
                bool isSkipAdd = false;
                AddSelectedSymbolToScope(isSkipAdd);
            }

            // Change display mode of variable (native, decimal, hex)
            else if (sender == _form.nativeDisplayToolStripMenuItem1 ||
                      sender == _form.decimalDisplayToolStripMenuItem1 ||
                      sender == _form.hexDisplayToolStripMenuItem1)
            {
                // The format is applied to every selected row, and each row is refreshed so its
                // text shows the new format right away.
                List<ListViewItem> lviList = new List<ListViewItem>();
                foreach (ListViewItem lvi in _cfList.Items)
                {
                    if (lvi.Selected)
                        lviList.Add(lvi);
                }

                if (sender == (object)_form.nativeDisplayToolStripMenuItem1)
                {
                    foreach (ListViewItem lvi in lviList)
                    {
                        _vars.SetDisplayFormat(lvi, GasketSymbolDisplayType.GSDT_DevTool_default);
                        _vars.RefreshItem(lvi);
                    }
                }
                else if (sender == (object)_form.decimalDisplayToolStripMenuItem1)
                {
                    foreach (ListViewItem lvi in lviList)
                    {
                        _vars.SetDisplayFormat(lvi, GasketSymbolDisplayType.GSDT_decimal);
                        _vars.RefreshItem(lvi);
                    }
                }
                else if (sender == (object)_form.hexDisplayToolStripMenuItem1)
                {
                    foreach (ListViewItem lvi in lviList)
                    {
                        _vars.SetDisplayFormat(lvi, GasketSymbolDisplayType.GSDT_hex);
                        _vars.RefreshItem(lvi);
                    }
                }
            }
            // Add to memory window and view
            else if(sender == _form.viewChanFrameVarInMemWinMenuItem ||
                        sender == _form.bookmarkChanFrameVarInMemWinMenuItem )
            {
                // Switch to memory window and view variable
                bool isDoView = true;
                // Both memory commands share one path. Only the bookmark flag differs.
                bool isBookmark = sender == _form.bookmarkChanFrameVarInMemWinMenuItem;
                ViewInMemoryWindow(isDoView, isBookmark);
            }
            // Change display mode of all variables (native, decimal, hex)
            else
            {
                if (sender == (object)_form.nativeDisplayAllToolStripMenuItem1)
                {
                    // The whole-window format commands reach this final branch because every other
                    // sender has already been matched above. The format applies to every symbol,
                    // and the values are read again once afterwards.
                    _vars.SetDisplayFormatAll(GasketSymbolDisplayType.GSDT_DevTool_default);
                }
                else if (sender == (object)_form.decimalDisplayallToolStripMenuItem1)
                {
                    _vars.SetDisplayFormatAll(GasketSymbolDisplayType.GSDT_decimal);
                }
                else if (sender == (object)_form.hexDisplayallToolStripMenuItem1)
                {
                    _vars.SetDisplayFormatAll(GasketSymbolDisplayType.GSDT_hex);
                }
                _vars.RefreshAllValues();
            }
        }

        // DragAndDrop - allows dropping items onto the window

        private void DragOver(object sender, DragEventArgs e)
        {
            // File icons are always accepted. Text is accepted only when GetDragItem places the
            // pointer within the list.
            if (DragAndDrop.GetDropFiles(e) != null) // Dragging file icons?
            {
                e.Effect = DragDropEffects.Move;
            }
            else
            {
                int itemIndex = -1;
                int subItemIndex = -1;
                if (GetDragItem(e, ref itemIndex, ref subItemIndex) == PASSFAIL.PASS)
                    e.Effect = DragDropEffects.Move;
                else
                    e.Effect = DragDropEffects.None;
            }
        }

        private void DragDrop(object sender, DragEventArgs e)
        {
            if (DragAndDrop.GetDropFiles(e) != null) // Dragging file icons?
            {
                // Dropped files are handed to the tab control's own drop handling, and the list is
                // not touched.
                DragAndDrop.TabControlDragDrop(_tabPage.Parent, e);
                return;
            }

            // Text drops report a Copy effect, although DragOver offered Move.
            e.Effect = DragDropEffects.Copy;
            int itemIndex = -1;
            int subItemIndex = -1;
            if (GetDragItem(e, ref itemIndex /*output*/, ref subItemIndex /*output*/) == PASSFAIL.PASS)
            {
                string s = (string)e.Data.GetData(DataFormats.Text);
                // Only text that reads as hex or decimal is written. Any other text is ignored.
                if (s.IsHex() || s.IsDec())
                {
                    // The value is written to the row under the pointer whichever column it was
                    // dropped on. No row under the pointer leaves itemIndex at -1, so nothing is
                    // written.
                    if (itemIndex >= 0)
                    {
                        ListViewItem lvi = _cfList.Items[itemIndex];
                        _vars.UpdateItemValue(lvi, s);
                    }
                }
            }
        }

        // GetDragItem - determines if a drag is over a ChannelFrame variable/value cell, and returns
        // references to it and to whatever is being dragged over it
        private PASSFAIL GetDragItem(DragEventArgs e, ref int itemIndex, ref int subItemIndex)
        {
            // Both outputs start at -1. They stay there whenever no specific cell is hit, even
            // when PASS is returned.
            itemIndex = -1;
            subItemIndex = -1;

            try
            {
                // Requires text data and at least one row. Anything else returns FAIL.
                if (e.Data.GetDataPresent(DataFormats.Text) &&
                    _cfList != null && _cfList.Items.Count > 0)
                {
                    // Convert screen point to window client point
                    System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
                    pt = _cfList.PointToClient(pt);

                    // Is the mouse pt in the item list?  Item list is at least the first item high.
                    int tmpIntR = _cfList.Items[0].Position.Y + 1;
                    if (_cfList.GetItemAt(pt.X, tmpIntR) != null)
                    {
                        itemIndex = -1;
                        subItemIndex = -1;
                        ListViewItem targetLVI = _cfList.GetItemAt(pt.X, pt.Y);
                        // The last row is never reported as a target. The pointer must also be
                        // over an actual row.
                        if (targetLVI != null && targetLVI.Index < _cfList.Items.Count - 1)  // Must grab value item while in the value column...
                        {
                            // Just dragging in non writable columns is fine.
                            var tmpPt = new System.Drawing.Point(e.X, e.Y);
                            tmpPt = _cfList.PointToClient(tmpPt);
                            ListViewItem.ListViewSubItem targetSubItem = targetLVI.GetSubItemAt(tmpPt.X, tmpPt.Y);
                            if (targetSubItem != null)
                            {
                                itemIndex = targetLVI.Index;
                                subItemIndex = targetLVI.SubItems.IndexOf(targetSubItem);
                            }
                        }
                        // PASS only means the pointer is within the list's columns. Callers must
                        // still check itemIndex before using a row.
                        return PASSFAIL.PASS;
                    }
                }
            }
            catch (Exception exc)
            {
                // Reports any exception with its fixed code and then returns FAIL, so a drag never
                // throws out of the handler.
                Gasket.Bug(exc, 0x4DEE2BD6);
            }
            return PASSFAIL.FAIL;
        }


        /// <summary>
        /// Only the custom project section is written. It holds the selected target and channel (-1
        /// for follow) and the column layout.
        /// </summary>
        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            switch (xmlType)
            {
                case XmlType.Custom:
                    {
                        // Target
                        writer.WriteAttributeString("target", _selectedTargetIndex.ToString());
                        // The selected channel is saved, not _channelIndex, so a follow-current
                        // tab stays in follow mode after reload.
                        writer.WriteAttributeString("channel", _selectedChannelIndex.ToString());
                        DebugWindowColumns.SaveProjectColumns(writer, xmlType, _cfList);

                        break;
                    }
            }
        }

        /// <summary>
        /// Only the column layout is read back here. The target and channel attributes written by
        /// SaveProject are not read in this method.
        /// </summary>
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            switch (xmlType)
            {
                case XmlType.Custom:
                    {
                        // An empty element has no children, so it is stepped over and nothing is
                        // restored.
                        reader.MoveToContent();        // from doc header to project tag
                        if (reader.IsEmptyElement)
                        {
                            reader.Read();
                            break;
                        }

                        // Reads child elements until the first node that is not a start tag, which
                        // is treated as the section's closing tag.
                        reader.Read();  // Expecting opening project tag.
                        while (!reader.EOF)
                        {
                            if (reader.IsStartElement())        // Start tags only
                            {
                                string tag = reader.Name;
                                // ColOrder and ColWidth are recognised but ignored, and the Skip
                                // below steps over them.
                                if (tag == "ColOrder" ||
                                    tag == "ColWidth")
                                {
                                }
                                // Column info
                                else if (tag == "Columns")
                                {
                                    DebugWindowColumns.RestoreProjectColumns(reader, _cfList);
                                }
                                // Moves past the element just handled, including its children, so
                                // the loop sees the next sibling.
                                reader.Skip();
                            }
                            else     // The closing tag for ChankFrameTag - were done so break out
                            {
                                // Consumes the closing tag so the caller continues after this
                                // section.
                                reader.Read();
                                break;
                            }
                        }
                        break;
                    }
            }
        }
    }
}

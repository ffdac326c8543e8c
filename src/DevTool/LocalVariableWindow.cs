/*
 * Shows the variables in the current context of one simulation target as expandable rows, and lets
 * the user edit, reformat, drop values on, bookmark or view those rows in memory, and add them to
 * the scope. A SymbolTree owns the rows. This class decides which target is shown and which
 * variable names feed the tree, then routes the list's click, edit, menu and drag events into it.
 * The target index is either fixed by the drop-down or, when the selection is -1, follows the
 * active target. All instances share one set of popup menu items on the form, so a static field
 * routes each menu click to the window that was right-clicked last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using ListViewEx;
using System.Xml;

namespace DevTool
{
    internal class LocalVariableWindow : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Owns the list rows, their values and their display formats. RefreshLocalVars renames and
        /// reuses its top-level rows by position instead of rebuilding them.
        /// </summary>
        SymbolTree _vars = null;

        /// <summary>
        /// True for the script-variable flavour, which has no Address column and queries script
        /// variables instead of locals.
        /// </summary>
        bool _isScriptVarWindow;
        /// <summary>
        /// Target whose variables are currently listed. RefreshLocalVars refreshes it from
        /// GetCurrentTargetIndex on every rebuild.
        /// </summary>
        int _targetIndex;
        /// <summary>
        /// -1 means follow the active target. Any other value is a target pinned by the drop-down,
        /// or the only eligible target.
        /// </summary>
        int _selectedTargetIndex;
        /// <summary>
        /// True when more than one target qualifies, which is the only case where the target
        /// drop-down is created.
        /// </summary>
        bool _isMultiTarget;

        /// <summary>
        /// Icon, Symbol, Value, Type and Address. Script windows show only the first four.
        /// </summary>
        const int MAX_COLUMN_CNT = 5;
        ListViewEx.ListViewEx _lvList = null;

        /// <summary>
        /// Holds all five headers even in script windows, so code indexing column 4 still finds a
        /// header.
        /// </summary>
        ColumnHeader[] _lvColumns = new ColumnHeader[MAX_COLUMN_CNT];
        /// <summary>
        /// Indexed by sub-item number, so StartEditing can pick an editor per column. All five
        /// slots hold the same text box.
        /// </summary>
        Control[] _lvEditors = null;
        TextBoxCopyPaste _lvEdit = null;
        ComboBox _lvCombo = null;
        /// <summary>
        /// Row being edited through the enum combo. The combo's selection handler writes to this
        /// row, not to the list selection.
        /// </summary>
        ListViewItem _lvComboActiveLVI;
        /// <summary>
        /// Set while the enum combo is the active editor, so that the end-of-edit handler does not
        /// also write the combo's text as a value.
        /// </summary>
        bool _lvEditEnum;
        /// <summary>
        /// Re-entrancy guard: resetting column 0's width raises ColumnWidthChanged again.
        /// </summary>
        bool _lvCol0WidthChanging;
        Font _lvFont = new Font("Courier New", 8, FontStyle.Regular, GraphicsUnit.Point, 0);
        Label _lvTargetLabel = null;
        ComboBox _lvTargetComboBox = null;

        /// <summary>
        /// Set only while the popup menu is being shown from a right-click. It is copied to _lvw2
        /// and then cleared.
        /// </summary>
        static LocalVariableWindow _lvw;
        /// <summary>
        /// Window that receives the next click on the shared popup menu items.
        /// LocalVariableWindowPopupMenu_Click clears it after one dispatch.
        /// </summary>
        static LocalVariableWindow _lvw2;
        /// <summary>
        /// Static, so the shared form menu items get the static click handler attached only once,
        /// however many windows are created.
        /// </summary>
        static bool oneTimeInitDone;

        public Control GetListView()
        {
            return _lvList;
        }

        // Creation ///////////////////////////////////////////////////////////////

        public static LocalVariableWindow CreateLocalVariableWindow(TabPage wtPage, TabControl defaultTabControl, int windowTargetIndex, bool isScriptVarWindow)
        {
            // The constructor only builds controls. The initial Refresh either fills the list,
            // when a simulation is running or paused, or only sets the tab tooltip.
            LocalVariableWindow lvw = new LocalVariableWindow(wtPage, defaultTabControl, windowTargetIndex, isScriptVarWindow);
            lvw.Refresh(RefreshType.Other);
            return lvw;
        }

        /// <summary>
        /// Picks the target first, because the tab name, the drop-down and the column set all
        /// depend on it. It then creates the list, the hidden editors, the columns, the menu wiring
        /// and the drag handlers, and builds the SymbolTree last, once the list exists.
        /// </summary>
        private LocalVariableWindow(TabPage wtPage, TabControl defaultTabControl, int windowTargetIndex, bool isScriptVarWindow)
            : base(wtPage, isScriptVarWindow ? TabPageMgr.TabType.ScriptVariable : TabPageMgr.TabType.LocalVariable, defaultTabControl)
        {
            _targetIndex = windowTargetIndex;

            // see how many targets support scripting
            int scriptableTargetCnt = 0;
            // Target indexes are contiguous. The first index that GetTarget rejects ends the scan,
            // and 100 is only an upper bound.
            for (int i = 0; i < 100; i++)
            {
                String targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(i, ref targetName, ref targetType) != PASSFAIL.PASS)
                {
                    break;
                }

                // Local windows count only eTPU-sim and SIM32 targets, while script windows count
                // every target. Example: targets [SIM32, GTM, SIM_ETPU] with windowTargetIndex -1
                // give a count of 2 and _targetIndex 0 for a local window.
                if ((targetType == GasketTargetType.GTT_SIM_ETPU) ||
                    (targetType == GasketTargetType.GTT_SIM32) ||
                    isScriptVarWindow)
                {
                    scriptableTargetCnt++;
                    // if no target specified, use first target of this type
                    if (_targetIndex == -1)
                    {
                        _targetIndex = i;
                    }
                }
            }

            // determine how many target choices - do we want target field at top of this window?
            if (scriptableTargetCnt > 1)
            {
                _isMultiTarget = true;
            }
            else
            {
                _isMultiTarget = false;
            }

            // With several choices, the requested index is kept as is, so -1 stays "follow active
            // target". With one choice, the window is pinned to the single eligible target found
            // above.
            if (_isMultiTarget == true)
            {
                _selectedTargetIndex = windowTargetIndex;
            }
            else
            {
                _selectedTargetIndex = _targetIndex;
            }

            _isScriptVarWindow = isScriptVarWindow;

            if (_isScriptVarWindow)
            {
                wtPage.Text = "Script Variables";
                // Script windows must have a real target even when no target qualified and none
                // was passed in, so they fall back to index 0.
                if (_selectedTargetIndex < 0)
                {
                    _selectedTargetIndex = 0;
                }
            }
            else
            {
                wtPage.Text = "Local Variables";
            }

            // allocate window controls

            this._lvList = new ListViewEx.ListViewEx();         // for displaying list of variables
            // The list is added to the page before SetTabName and target selection, which place
            // controls relative to the page.
            _tabPage.Controls.Add(_lvList);                             // add window to its page

            // set display tab name

            this.SetTabName();

            // create and locate controls (not all controls are always visible)

            int lvListYPositionBuffer = 0;
            int lvCol0Width = 0;

            // Script windows also offer MC33816 and GTM targets in the drop-down.
            // CreateTargetSelect fills the label and combo and returns the vertical space they
            // take, which pushes the list down.
            if (_isMultiTarget)
            {
                List<GasketTargetType> foo = new List<GasketTargetType>
                {
                    GasketTargetType.GTT_SIM_ETPU,
                    GasketTargetType.GTT_SIM32
                };
                if (_isScriptVarWindow)
                {
                    foo.Add(GasketTargetType.GTT_MC33816);
                    foo.Add(GasketTargetType.GTT_GTM);
                }
                TargetChanSelect.CreateTargetSelect(_tabPage, 0, ref _selectedTargetIndex, foo, _isScriptVarWindow, ref _lvTargetLabel, ref _lvTargetComboBox, ref lvListYPositionBuffer, ref lvCol0Width);
                _lvTargetComboBox.SelectedIndexChanged += LvTargetComboBox_SelectedIndexChanged;
            }

            // allocate 'reusable' edit boxes

            _lvEdit = new ListViewEx.TextBoxCopyPaste();
            _tabPage.Controls.Add(_lvEdit);
            // The editors start hidden. ListViewEx.StartEditing positions and shows one over the
            // clicked cell, so this location is only an initial placement.
            _lvEdit.Location = new System.Drawing.Point(330, 73);
            _lvEdit.Name = "lvEdit";
            _lvEdit.Size = new System.Drawing.Size(100, 20);
            _lvEdit.TabIndex = 0;
            _lvEdit.Visible = false;

            _lvCombo = new ComboBox();
            _tabPage.Controls.Add(_lvCombo);
            _lvCombo.Visible = false;
            _lvCombo.TabIndex = 0;
            // Selecting an enum name writes its value at once. No end-of-edit step is involved for
            // enums.
            _lvCombo.SelectedIndexChanged += new System.EventHandler(_lvCombo_SelectedIndexChanged);
            _lvCombo.MaxDropDownItems = 33;

            // allocate columns

            int columnCnt = MAX_COLUMN_CNT;
            // Dropping the last column works because Address is the fifth header. Only the first
            // columnCnt headers are added to the list.
            if (isScriptVarWindow)
            {
                columnCnt = MAX_COLUMN_CNT - 1; // we don't display the Address column
            }
            _lvColumns[0] = new System.Windows.Forms.ColumnHeader();
            _lvColumns[1] = new System.Windows.Forms.ColumnHeader();
            _lvColumns[2] = new System.Windows.Forms.ColumnHeader();
            _lvColumns[3] = new System.Windows.Forms.ColumnHeader();
            _lvColumns[4] = new System.Windows.Forms.ColumnHeader();

            // make control that shows all the variables

            this._lvList.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;

            System.Windows.Forms.ColumnHeader[] cols = new ColumnHeader[columnCnt];
            for (int i = 0; i < columnCnt; i++)
            {
                cols[i] = _lvColumns[i];
            }
            this._lvList.Columns.AddRange(cols);
            this._lvList.GridLines = true;
            this._lvList.Location = new System.Drawing.Point(0, lvListYPositionBuffer);
            this._lvList.Name = "listView1";
            this._lvList.Size = new System.Drawing.Size(this._tabPage.Size.Width - 2, this._tabPage.Size.Height - 2 - lvListYPositionBuffer);
            this._lvList.TabIndex = 0;
            this._lvList.UseCompatibleStateImageBehavior = false;
            this._lvList.View = System.Windows.Forms.View.Details;

            // set column parameters

            _lvColumns[0].Text = "";
            _lvColumns[0].Width = 24;

            _lvColumns[1].Text = "Symbol";
            _lvColumns[1].Width = 150;

            _lvColumns[2].Text = "Value";
            _lvColumns[2].Width = 90;

            _lvColumns[3].Text = "Type";
            _lvColumns[3].Width = 115;

            _lvColumns[4].Text = "Address";
            _lvColumns[4].Width = 85;

            // start "for editing" wiring now that windows controls are created

            _lvEditors = new Control[5] { _lvEdit, _lvEdit, _lvEdit, _lvEdit, _lvEdit };
            _lvList.DoubleClickActivation = false;
            // DoubleClickActivation is false, so a single click on a cell raises SubItemClicked,
            // which expands a row or starts an edit.
            _lvList.SubItemClicked += new SubItemEventHandler(LvList_SubItemClicked);
            _lvList.SubItemEndEditing += new SubItemEndEditingEventHandler(LvList_SubItemEndEditing);
            _lvList.SubItemRightMouseUp += LvList_SubItemRightMouseUp;
            _lvList.ColumnWidthChanged += new ColumnWidthChangedEventHandler(LvList_ColumnWidthChanged);

            _lvList.ShowItemToolTips = true;  // this gives us a floating description for each const symbol

            // finish up

            _lvList.Font = _lvFont;
            _lvColumns[2].TextAlign = System.Windows.Forms.HorizontalAlignment.Right; // right justify values
            _lvColumns[4].TextAlign = System.Windows.Forms.HorizontalAlignment.Right; // right justfiy addresses
            _lvEdit.Font = _lvFont;
            _lvCombo.Font = _lvFont;

            // add icons

            ImageList imgList = new ImageList();
            // Image order matters to SymbolTree's row icons: 0 plus, 1 minus, 2 leaf.
            imgList.Images.Add(Properties.Resources.Plus);
            imgList.Images.Add(Properties.Resources.Minus);
            imgList.Images.Add(Properties.Resources.Leaf);
            _lvList.SmallImageList = imgList;

            // The text box and combo share the list's popup menu, so right-clicking while editing
            // shows the same options.
            _lvList.ContextMenuStrip = _form.localVarWindowPopupMenu;
            _lvEdit.ContextMenuStrip = _form.localVarWindowPopupMenu;
            _lvCombo.ContextMenuStrip = _form.localVarWindowPopupMenu;

            // The menu items belong to the shared form. Subscribing per instance would run the
            // static handler once per window for every click.
            if (oneTimeInitDone == false)
            {
                _form.nativeDisplayToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.decimalDisplayToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.hexDisplayToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.addLocalVariableAsWaveformMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.viewLocalVarInMemWinMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.bookmarkLocalVarInMemWinMenuItem.Click += LocalVariableWindowPopupMenu_Click;

                _form.nativeDisplayAllToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.decimalDisplayallToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.hexDisplayallToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.resetColumnsToolStripMenuItem.Click += LocalVariableWindowPopupMenu_Click;
                _form.closeToolStripMenuItem1.Click += LocalVariableWindowPopupMenu_Click;

                oneTimeInitDone = true;
            }

            // handle drop

            _lvList.AllowDrop = true;
            // Text dropped on a Value cell becomes that variable's new value. Dropped files are
            // passed to the tab system.
            _lvList.DragOver += new DragEventHandler(DragOver);
            _lvList.DragDrop += new DragEventHandler(DragDrop);

            // finish initialization of ui-independent internal data structures

            _vars = new SymbolTree(_lvList, -1, -1, false, isScriptVarWindow, true, true); // ..., isTopLevelSelectable, isTopLevelAllowMenuExpand, isTopLevelAllowMenuExpandAll
        }

        /// <summary>
        /// Only managed control and font objects are released, and only on an explicit Dispose. The
        /// target combo exists only in multi-target windows, so it may be null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release the native unmanaged resources. 

                _lvFont.Dispose();
                _lvList.Dispose();
                _lvEdit.Dispose();
                _lvCombo.Dispose();
                if (_lvTargetComboBox != null)
                {
                    _lvTargetComboBox.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);        
        }

        /// <summary>
        /// Dispose runs before the fields are nulled, because it uses them. Cleanup from the base
        /// class runs last.
        /// </summary>
        public override void Close()
        {
            Dispose();

            // Set large fields to null.
            _vars = null;

            _lvFont = null;
            _lvList = null;
            _lvEdit = null;
            _lvCombo = null;
            _lvTargetComboBox = null;

            Cleanup();
        }

        // general

        private int GetCurrentTargetIndex()
        {
            // -1 means the window follows whatever target is active now. Otherwise _targetIndex
            // holds the pinned or drop-down target.
            if (_selectedTargetIndex == -1)
            {
                return Gasket.GetActiveTarget();
            }
            else
            {
                return _targetIndex;
            }
        }

        private void SetTabName()
        {
            // The target name appears only in multi-target projects. A -1 selection is resolved to
            // the active target's name at the time of the call.
            if (ProjectFile.IsMultiTarget() == true)
            {
                int i = _selectedTargetIndex;
                if (i == -1)
                {
                    i = Gasket.GetActiveTarget();
                }
                // set tab title
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(i, ref targetName, ref targetType);
                _tabPage.Text = (_isScriptVarWindow ? "Script " : "Local ") + "Variables : " + targetName;
            }
            else
            {
                _tabPage.Text = (_isScriptVarWindow ? "Script " : "Local ") + "Variables";
            }
        }

        private void LvTargetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saved so that picking the already-shown target, or a name that matches no target,
            // causes no clear and rebuild.
            int oldSelectedTargetIndex = _selectedTargetIndex;

            if (_lvTargetComboBox.SelectedIndex == 0) // choice is 'Active Target' which maps to an index of -1
            {
                _selectedTargetIndex = -1;
            }
            else
            {
                string foo = (string)_lvTargetComboBox.SelectedItem;
                // The drop-down holds target names, so the index is found by matching names over
                // the contiguous target range. A match pins both the selection and the target
                // shown.
                for (int i = 0; i < 100; i++)
                {
                    string targetName = "";
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(i, ref targetName, ref targetType) != PASSFAIL.PASS)
                    {
                        break;
                    }

                    if (foo == targetName)
                    {
                        _selectedTargetIndex = _targetIndex = i;
                        break;
                    }
                }
            }           

            // refresh window if target change actually caused a target change
            if (oldSelectedTargetIndex != _selectedTargetIndex)
            {
                // The tree is cleared before the rebuild, because RefreshLocalVars reuses rows by
                // position and would otherwise rename the old target's rows in place.
                SetTabName();
                _vars.Clear();
                RefreshLocalVars();
            }
        }

        public override void Refresh(RefreshType refreshType)
        {
            // RefreshValues keeps the rows and only marks their values stale. Every other refresh
            // type rebuilds the name list or the tooltip.
            if (refreshType == RefreshType.RefreshValues)
            {
                // mark all known variables to ensure they get updated on next check
                _vars.MarkAllValues();
            }
            else
            {
                // if simulation running, SimEvent::functionEntry will refresh list when program counter enters a new function
                if (RunMgr.IsSimulationRunning || RunMgr.IsSimulationPaused)
                {
                    // A rebuild needs a live or paused context to query variables from. When no
                    // simulation is running, only the tooltip is refreshed.
                    RefreshLocalVars();
                }
                else
                {
                    // if not simulating, we update list when user clicks on Sim::Info
                    HandleCodeReloaded();
                }
            }
        }

        public override void ActiveTargetMaybeChanged(int activeTargetIndex)
        {
            // While running, function-entry events drive the refreshes, so target switches are
            // ignored here.
            if (RunMgr.IsSimulationRunning)
            {
                return;
            }

            // if active target changed, this defines our target unless it is overriden by target drop-down
            if (_selectedTargetIndex != -1)
            {
                // do nothing else if we are overriding target with a manual setting
                return;
            }

            // Rebuilding only on a real change avoids clearing expanded rows and user formats for
            // nothing.
            if (activeTargetIndex == _targetIndex)
            {
                // do nothing - no change 
                return;
            }

            // The tab name, the cleared tree and the rebuild all use the new active target.
            _targetIndex = activeTargetIndex;

            SetTabName();

            _vars.Clear();
            RefreshLocalVars();
        }

        public void HandleCodeReloaded()
        {
            // Uses the active target's name, since this path runs when no simulation context
            // exists.
            SetToolTipText(Gasket.GetActiveTarget());
        }

        public void SetToolTipText(int targetIndex)
        {
            // Example, multi-target with target "A": "Local variable window", newline,
            // "automatically displays all 'Local' variables that are in the current context",
            // newline, "for the active target (currently 'A')".
            String localScriptType = _isScriptVarWindow ? "Script" : "Local";

            String targetName = "";
            // Single-target projects leave the name empty, and the tooltip then drops the "for the
            // active target" clause.
            if (ProjectFile.IsMultiTarget() == true)
            {
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(targetIndex, ref targetName, ref targetType);
            }

            if (AshUtil.IsValidStr(targetName))
            {
                targetName = Environment.NewLine + "for the active target (currently '" + targetName + "')";
            }

            _tabPage.ToolTipText = localScriptType + " variable window " + Environment.NewLine +
                "automatically displays all '" + localScriptType + "' variables that are in the current context" + targetName;
        }

        public void RefreshLocalVars()
        {
            // Resolves -1 to the active target first, so every query below and the tooltip use one
            // fixed index.
            _targetIndex = GetCurrentTargetIndex();
            GasketTargetType targetType = ProjectFile.GetTargetType(_targetIndex);

            SetToolTipText(_targetIndex);

            // set up for possible processing of locals in etpu sim chan channel context

            int chanIndex = -1;
            // chanIndex stays -1 unless the target is an eTPU sim and its current channel register
            // can be read.
            Gasket.RegAccessDataHolder rdh = new Gasket.RegAccessDataHolder(0);
            if ((targetType == GasketTargetType.GTT_SIM_ETPU) &&
                (Gasket.SettingAccess(_targetIndex, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN, REG_ACCESS_TYPE.REG_ACCESS_READ, ref rdh) == PASSFAIL.PASS))
            {
                // The channel number is taken from data_5 of the register read. Local rows flagged
                // as channel variables receive it as a lookup hint.
                chanIndex = (int)rdh.data_5;
            }

            // query Gasket for list of active variable names

            int localCnt = 0;
            uint localHandle = 0;
            // Row count before this refresh. Positions below it are renamed, positions at or above
            // it are added.
            int topLevelSymbolCnt = _vars.GetTopLevelSymbolCount();

            // The handle opened here is released at the end of this method. localCnt is how many
            // names it yields.
            if (_isScriptVarWindow)
            {
                Gasket.GetScriptVariableHandle(_targetIndex, false, ref localCnt, ref localHandle);
            }
            else
            {
                Gasket.GetLocalVariableHandle(_targetIndex, -1, true, ref localCnt, ref localHandle);
            }

            // update existing variables, add new, setting up to handle chan context separately

            for (int i = 0; i < localCnt; i++)
            {
                string varName;
                bool isChanVar = false;
                PASSFAIL pf;

                if (_isScriptVarWindow)
                {
                    GasketSymbolType symType;
                    bool isFinished;
                    pf = Gasket.GetScriptVariableByIndex(_targetIndex, localHandle, i, out varName, out symType, out isFinished);
                }
                else
                {
                    bool isCRC;
                    pf = Gasket.GetLocalVariableByIndex(_targetIndex, localHandle, i, out varName, out isChanVar, out isCRC);
                }

                if (pf == PASSFAIL.PASS)
                {
                    // Example: 5 existing rows and localCnt 3 rename rows 0-2 here. With localCnt
                    // 7, rows 0-4 are renamed and rows 5-6 are added.
                    if (i < topLevelSymbolCnt)
                    {
                        // update existing variable
                        ListViewItem lviChange = _vars.GetTopLevelLviFromIndex(i);
                        // Rows are matched by position, not by name, so a renamed slot keeps its
                        // row object while showing a new variable.
                        _vars.UpdateItemName(lviChange, varName, true);
                    }
                    else
                    {
                        // new variable
                        _vars.AddSymbol(varName, _targetIndex, -1, false, false, -1, -1, null);
                    }

                    // update hint if is a chan var
                    if (isChanVar == true)
                    {
                        // Only the local query reports isChanVar. Script rows never get a channel
                        // hint.
                        ListViewItem lviChange = _vars.GetTopLevelLviFromIndex(i);
                        _vars.UpdateItemChanHint(lviChange, chanIndex);
                    }
                }
            }

            // query Gasket for list of active chan channel context variable names

            int chanLocalCnt = 0;
            // Channel-context locals follow the plain locals in the list, so their positions start
            // at localCnt. The channel register is read again here.
            if (_isScriptVarWindow == false &&
                targetType == GasketTargetType.GTT_SIM_ETPU &&
                Gasket.SettingAccess(_targetIndex, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN, REG_ACCESS_TYPE.REG_ACCESS_READ, ref rdh) == PASSFAIL.PASS)
            {
                int targetChan = (int)rdh.data_5;

                uint chanHandle = 0;
                Gasket.GetLocalVariableHandle(_targetIndex, targetChan, true, ref chanLocalCnt, ref chanHandle);

                // update existing variables, add new, setting up to handle chan context separately
                for (int i = 0; i < chanLocalCnt; i++)
                {
                    string varName;
                    bool isTPURelative, isCRC;
                    PASSFAIL passFail = Gasket.GetLocalVariableByIndex(_targetIndex, chanHandle, i, out varName, out isTPURelative, out isCRC);

                    if (passFail == PASSFAIL.PASS)
                    {
                        // Example: localCnt 3 and 5 existing rows put channel local 0 in row 3 and
                        // channel local 1 in row 4. A third channel local would be added as a new
                        // row.
                        if (i + localCnt < topLevelSymbolCnt)
                        {
                            // update existing variable
                            ListViewItem lviChange = _vars.GetTopLevelLviFromIndex(i + localCnt);
                            _vars.UpdateItemName(lviChange, varName, true);
                            _vars.SetItemChanHint(lviChange, targetChan); // chan is known has chan local, just set up for lookups
                        }
                        else
                        {
                            // new variable
                            _vars.AddSymbol(varName, _targetIndex, targetChan, false, false, -1, -1, null);
                        }
                    }
                }
            }

            // remove deleted variables, note range is empty range if no deleted variables
            int firstDeletedI = localCnt + chanLocalCnt;
            // Every row at or past localCnt+chanLocalCnt is stale. Example: 6 rows with 3+1 names
            // clear rows 5 and 4. Working down from the last index means each removal leaves the
            // indexes still to be visited unchanged.
            for (int i = topLevelSymbolCnt - 1; i >= firstDeletedI; i--)
            {
                ListViewItem lviChange = _vars.GetTopLevelLviFromIndex(i);
                _vars.UpdateItemName(lviChange, "", true); // with true, causes unused lvi to be deleted from lvw and added to a freePool for re-use
            }

            // we are finished with the variable handle, do some cleanup
            if (_isScriptVarWindow)
            {
                // Only the main handle is released here. The channel handle from the eTPU branch
                // is not passed to a release call.
                Gasket.ReleaseScriptVariableHandle(_targetIndex, localHandle);
            }
            else
            {
                Gasket.ReleaseLocalVariableHandle(_targetIndex, localHandle);
            }

            // After names change, every row's value is read again, so renamed slots show their new
            // variables' values.
            _vars.RefreshAllValues();
        }


        // event handlers

        public void ExpandCollapseItem(ListViewItem lvi)
        {
            // Kept public so other code can toggle a row without a click.
            _vars.ExpandCollapseItem(lvi);
        }

        /// <summary>
        /// Column 0 toggles expansion. Column 2 starts an edit, but only when SymbolTree says the
        /// value is writable. Clicks in the other columns do nothing.
        /// </summary>
        void LvList_SubItemClicked(object sender, SubItemEventArgs e)
        {
            // handle expander

            if (e.SubItem == 0)
            {
                ExpandCollapseItem(e.Item);
            }

            // if we aren't on the expander, see if we need to pop up a drop-down edit window for enums

            else if (e.SubItem == 2 &&
                _vars.IsValueEditable(e.Item))
            {
                // test if value is an enum
                List<String> enumNames;
                List<int> enumValues;
                // Enums get a combo that preselects the current name by exact text match. If the
                // displayed text matches no name, nothing is preselected.
                if (_vars.GetEnumDataForSymbol(e.Item, out enumNames, out enumValues))
                {
                    // it is an enum
                    _lvCombo.Items.Clear();
                    foreach (String enumName in enumNames)
                    {
                        int i = _lvCombo.Items.Add(enumName);
                        if (enumName == e.Item.SubItems[e.SubItem].Text)
                        {
                            _lvCombo.SelectedIndex = i;
                        }
                    }
                    // Recorded so the combo's selection handler knows which row to write,
                    // independent of the list's selection.
                    _lvComboActiveLVI = e.Item;

                    // init
                    _lvEditEnum = true;

                    // activate
                    ((ListViewEx.ListViewEx)sender).StartEditing(_lvCombo, e.Item, e.SubItem);
                }
                else
                {
                    // it is not an enum - let editor directly edit value
                    _lvEditEnum = false;
                    ((ListViewEx.ListViewEx)sender).StartEditing(_lvEditors[e.SubItem], e.Item, e.SubItem);
                }
            }
        }

        void _lvCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            List<String> enumNames;
            List<int> enumValues;
            // Enum data is looked up again for the active row. The selected combo position indexes
            // enumValues, so names and values are read as parallel lists. Example: picking the
            // second name writes enumValues[1], as decimal text.
            if (_vars.GetEnumDataForSymbol(_lvComboActiveLVI, out enumNames, out enumValues))
            {
                int src = _lvCombo.SelectedIndex;
                if (src >= 0)
                {
                    _vars.UpdateItemValue(_lvComboActiveLVI, enumValues[src].ToString());
                }
            }
        }

        void LvList_SubItemEndEditing(object sender, SubItemEndEditingEventArgs e)
        {
            // Cancelled edits, cells other than Value, and enum edits are ignored here. Enums were
            // already written by the combo.
            if (e.Cancel == false &&
                e.SubItem == 2 &&
                _lvEditEnum == false)
            {
                _vars.UpdateItemValue(e.Item, e.DisplayText);
            }
        }

        /// <summary>
        /// Saves this window in the static slot before showing the shared menu, so the static click
        /// handler can send the chosen item back to this instance.
        /// </summary>
        void LvList_SubItemRightMouseUp(object sender, SubItemRightMouseUpArgs e)
        {
            // show popup menu
            _lvw = this;
            _form.localVarWindowPopupMenu.Show(_lvList, e.Pt);
            _lvw2 = _lvw;
            _lvw = null;
        }

        /// <summary>
        /// Static because it is attached once to form-level items. Clearing _lvw2 after dispatch
        /// means a click with no recorded window does nothing.
        /// </summary>
        static private void LocalVariableWindowPopupMenu_Click(object sender, EventArgs e)
        {
            if (_lvw2 != null)
            {
                _lvw2.LvMenu_Click(sender, e);
            }
            _lvw2 = null;
        }

        private List<ListViewItem> GetSelectedItemList()
        {
            // Builds the selection by scanning every row, which works the same whatever the list's
            // multi-select setting.
            List<ListViewItem> rv = new List<ListViewItem>();
            foreach (ListViewItem lvi in _lvList.Items)
            {
                if (lvi.Selected == true)
                {
                    rv.Add(lvi);
                }
            }
            return rv;
        }

        /// <summary>
        /// An empty selection shows the window-wide "all" formats, reset and close. A selection
        /// shows per-item formats and the scope item. The memory items are labelled and enabled in
        /// every case, and separators are tidied last.
        /// </summary>
        public void LvMenu_Opening(object sender, CancelEventArgs e)
        {
            // get selected items
            List<ListViewItem> lviS = GetSelectedItemList();

            // test types of selected items
            GasketSymbolDisplayType gsdt = _vars.GetSelectedItemType(lviS);

            // based on selected items, hide or show various menu items
            if (lviS.Count == 0)
            {
                // don't provide display type options
                _form.nativeDisplayToolStripMenuItem.Visible = false;
                _form.decimalDisplayToolStripMenuItem.Visible = false;
                _form.hexDisplayToolStripMenuItem.Visible = false;
                // show local window options
                _form.nativeDisplayAllToolStripMenuItem.Visible = true;
                _form.decimalDisplayallToolStripMenuItem.Visible = true;
                _form.hexDisplayallToolStripMenuItem.Visible = true;
                _form.resetColumnsToolStripMenuItem.Visible = true;
                _form.closeToolStripMenuItem1.Visible = true;
                // don't provide symbol operations
                _form.addLocalVariableAsWaveformMenuItem.Visible = false;
            }
            else
            {
                // provide display type options
                _form.nativeDisplayToolStripMenuItem.Visible = true;
                _form.decimalDisplayToolStripMenuItem.Visible = true;
                _form.hexDisplayToolStripMenuItem.Visible = true;
                // don't show local window options
                _form.nativeDisplayAllToolStripMenuItem.Visible = false;
                _form.decimalDisplayallToolStripMenuItem.Visible = false;
                _form.hexDisplayallToolStripMenuItem.Visible = false;
                // show local window operations
                _form.resetColumnsToolStripMenuItem.Visible = true;
                _form.closeToolStripMenuItem1.Visible = true;
                // provide symbol operations
                _form.addLocalVariableAsWaveformMenuItem.Visible = true;

                // count selected (symbol) items
                int numItemsSelected = 0;
                // Stops counting at two, because only "one" versus "more than one" matters.
                bool haveMultipleItemsSelected = false;
                foreach (ListViewItem lvi in _lvList.Items)
                {
                    if (lvi.Selected)
                    {
                        numItemsSelected++;
                        if (numItemsSelected > 1)
                        {
                            haveMultipleItemsSelected = true;
                            break;
                        }
                    }
                }

                // _lvList doesn't actually allow Multi-selection, but we check here in case that changes in the Future
                if (!haveMultipleItemsSelected)
                {
                    // show symbol operations
                    _form.addLocalVariableAsWaveformMenuItem.Visible = true;

                    // An already-added symbol skips the dry run below and is labelled as already
                    // in the scope.
                    bool isSelectedItemAlreadyScopeNode = IsSelectedSymbolAlreadyAdded();

                    bool isSelectedItemScopeNode = false;
                    if (!isSelectedItemAlreadyScopeNode)
                    {
                        // use add as a test - but skip the actual add
                        bool skipAdd = true;
                        // Dry run with skipAdd true: PASS only says the symbol could be added.
                        // Nothing changes and no message box appears.
                        isSelectedItemScopeNode = (AddSelectedSymbolToScope(skipAdd) == PASSFAIL.PASS);
                    }

                    //adjust menu item
                    SignalsNames.SetAddSymbolMenuItem(_form.addLocalVariableAsWaveformMenuItem, isSelectedItemAlreadyScopeNode, isSelectedItemScopeNode);
                }
                else
                {
                    // don't show symbol operations
                    _form.addLocalVariableAsWaveformMenuItem.Visible = false;
                }
            }

            // checkmark the active display type (if any)
            _form.nativeDisplayToolStripMenuItem.Checked = (gsdt == GasketSymbolDisplayType.GSDT_DevTool_default);
            _form.decimalDisplayToolStripMenuItem.Checked = (gsdt == GasketSymbolDisplayType.GSDT_decimal);
            _form.hexDisplayToolStripMenuItem.Checked = (gsdt == GasketSymbolDisplayType.GSDT_hex);

            // we allow address to be viewed in memory window if enabled
            bool isDoView = false;
            bool isBookmark = false;
            // With isDoView false, nothing opens. This call only sets the enabled state and
            // tooltips of the two memory menu items.
            ViewInMemoryWindow(isDoView, isBookmark);

            // clean up unused separators
            MenuUtility.CleanupPopupMenuSeparators(_form.localVarWindowPopupMenu);
        }

        List<ListViewItem> GetSelectedVariables()
        {
            // Collects the selected rows in list order.
            List<ListViewItem> lviS = new List<ListViewItem>();
            foreach (ListViewItem lvi in _lvList.Items)
            {
                if (lvi.Selected == true)
                {
                    lviS.Add(lvi);
                }
            }
            return lviS;
        }
        /// <summary>
        /// Shared by menu opening, which only labels the items, and menu click, which opens the
        /// window. Both take the address from the selected row's cell text the same way, so the
        /// label and the action agree.
        /// </summary>
        void ViewInMemoryWindow(bool isDoView, bool isBookmark)
        {
            UInt32 address = 0; // if this variable isn't set to something real, our test to see if we need to open a new window will fail

            // count selected (variable) items
            bool validSitRefFound = false;
            const string baseNM1 = "View Variable in the Memory Window";
            const string baseNM2 = "Bookmark Variable in the Memory Window";
            string nameModifier1 = "";
            string nameModifier2 = "";
            List<ListViewItem> lviS = GetSelectedVariables(); 
            // Needs exactly one selected row. Its cells are scanned in order and the first text
            // that parses as an address wins.
            if (lviS.Count == 1)
            {
                ListViewItem lviAddrCheck = lviS[0];
                ProjectFile.GetTargetNameList();
                foreach (ListViewItem.ListViewSubItem sit in lviAddrCheck.SubItems)
                {
                    string str = sit.Text;
                    // The flag short-circuits later parses, so a later cell can't overwrite the
                    // address already found.
                    if (validSitRefFound == false &&
                        AshUtil.ParseVarWinAddr(str, out address) == PASSFAIL.PASS)
                    {
                        validSitRefFound = true;
                    }
                }
            }

            // we allow address to be viewed in memory window if enabled
            bool enableMemWinView = false;
            if (validSitRefFound)
            {
                // The memory window opens on the target this window shows, resolving -1 to the
                // active target.
                int targetIndex = GetCurrentTargetIndex();
                enableMemWinView = true;
                // Example: address 0x1F0 gives the tooltip "View Variable in the Memory Window
                // [Address 0x1F0]". X formatting prints uppercase hex without leading zeros.
                nameModifier1 = "  [Address 0x" + address.ToString("X") + "]";
                nameModifier2 = nameModifier1;
                if (isDoView)
                {
                    TabPageMgr.FindOrCreateMemWinToViewAddress(address, targetIndex, isBookmark);
                }
            }
            nameModifier1 = baseNM1 + nameModifier1;
            nameModifier2 = baseNM2 + nameModifier2;
            // With no parsable address, both items are disabled and their tooltips hold just the
            // base text.
            _form.viewLocalVarInMemWinMenuItem.Enabled = enableMemWinView;
            _form.bookmarkLocalVarInMemWinMenuItem.Enabled = enableMemWinView;
            _form.viewLocalVarInMemWinMenuItem.ToolTipText = nameModifier1;
            _form.bookmarkLocalVarInMemWinMenuItem.ToolTipText = nameModifier2;
        }

        /// <summary>
        /// Keeps the icon column at a fixed 24 pixels. The flag stops the resize below from
        /// recursing through this handler.
        /// </summary>
        void LvList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // don't let this cause a loop
            if (_lvCol0WidthChanging)
            {
                return;
            }

            if (e.ColumnIndex == 0)
            {
                // don't allow user to change the width of icon column
                _lvCol0WidthChanging = true;
                _lvColumns[0].Width = 24;
                _lvCol0WidthChanging = false;
            }
        }
        /// <summary>
        /// Runs on the window that was right-clicked, via the static dispatcher. The sender
        /// identifies which shared menu item was chosen.
        /// </summary>
        private void LvMenu_Click(object sender, EventArgs e)
        {
            if (sender == _form.closeToolStripMenuItem1)
            {
                TabPageMgr.CloseOneTab(_tabPage);
            }

            else if (sender == _form.resetColumnsToolStripMenuItem)
            {
                // Restores the widths set in the constructor for the first four columns.
                _lvColumns[0].Width = 24;
                _lvColumns[1].Width = 150;
                _lvColumns[2].Width = 90;
                _lvColumns[3].Width = 115;
            }
            else if (sender == _form.addLocalVariableAsWaveformMenuItem)
            {
                // A real add or remove. On failure, AddSelectedSymbolToScope shows the reason to
                // the user.
                bool skipAdd = false;
                AddSelectedSymbolToScope(skipAdd);
            }
            else if (sender == _form.nativeDisplayToolStripMenuItem ||
                sender == _form.decimalDisplayToolStripMenuItem ||
                sender == _form.hexDisplayToolStripMenuItem)
            {
                // get selected items
                List<ListViewItem> lviS = new List<ListViewItem>();
                // The per-item format is applied only to the selected rows, each refreshed right
                // after so its text matches the new format.
                foreach (ListViewItem lviLoop in _lvList.Items)
                {
                    if (lviLoop.Selected == true)
                    {
                        lviS.Add(lviLoop);
                    }
                }

                if (sender == _form.nativeDisplayToolStripMenuItem)
                {
                    foreach (ListViewItem lviLoop in lviS)
                    {
                        // update the item
                        _vars.SetDisplayFormat(lviLoop, GasketSymbolDisplayType.GSDT_DevTool_default);

                        // refresh the item to reflect changes
                        _vars.RefreshItem(lviLoop);
                    }
                }
                else if (sender == _form.decimalDisplayToolStripMenuItem)
                {
                    foreach (ListViewItem lviLoop in lviS)
                    {
                        // update the item
                        _vars.SetDisplayFormat(lviLoop, GasketSymbolDisplayType.GSDT_decimal);

                        // refresh the item to reflect changes
                        _vars.RefreshItem(lviLoop);
                    }
                }
                else if (sender == _form.hexDisplayToolStripMenuItem)
                {
                    foreach (ListViewItem lviLoop in lviS)
                    {
                        // update the item
                        _vars.SetDisplayFormat(lviLoop, GasketSymbolDisplayType.GSDT_hex);

                        // refresh the item to reflect changes
                        _vars.RefreshItem(lviLoop);
                    }
                }
            }
            else if (sender == _form.viewLocalVarInMemWinMenuItem ||
                sender == _form.bookmarkLocalVarInMemWinMenuItem)
            {
                // View and Bookmark differ only in the bookmark flag passed down to the memory
                // window.
                bool isDoView = true;
                bool isBookmark = (sender == _form.bookmarkLocalVarInMemWinMenuItem) ? true : false;
                this.ViewInMemoryWindow(isDoView, isBookmark);
            }
            else
            {
                // Any sender not matched above lands here. The "all" items reformat every row, and
                // the list values are refreshed in every case.
                if (sender == _form.nativeDisplayAllToolStripMenuItem)
                {
                    _vars.SetDisplayFormatAll(GasketSymbolDisplayType.GSDT_DevTool_default);
                }
                else if (sender == _form.decimalDisplayallToolStripMenuItem)
                {
                    _vars.SetDisplayFormatAll(GasketSymbolDisplayType.GSDT_decimal);
                }
                else if (sender == _form.hexDisplayallToolStripMenuItem)
                {
                    _vars.SetDisplayFormatAll(GasketSymbolDisplayType.GSDT_hex);
                }

                // refresh the list to reflect changes
                _vars.RefreshAllValues();
            }
        }

        /// <summary>
        /// False when no symbol is selected, which makes the menu-opening code fall through to the
        /// dry-run add test.
        /// </summary>
        private bool IsSelectedSymbolAlreadyAdded()
        {
            // get the symbol associated with the itemIndex/subitemIndex of right mouse click
            ListViewItem selectedLvi;
            int subItemIndex;
            // Locates the selected row and the cell whose symbol the menu acts on.
            if (_vars.GetSelectedSymbolInfo(_lvList, out selectedLvi, out subItemIndex) != PASSFAIL.PASS)
            {
                return false;
            }
            Gasket.VariableDataHolder selectedVdh = null;
            return _vars.IsSelectedSymbolAlreadyScopeNode(selectedLvi, subItemIndex, ref selectedVdh);
        }
        /// <summary>
        /// Returns FAIL when nothing is selected. Otherwise it returns SymbolTree's result, which
        /// either adds or removes the scope node, or with skipAdd only tests it.
        /// </summary>
        private PASSFAIL AddSelectedSymbolToScope(bool skipAdd)
        {
            PASSFAIL rv = PASSFAIL.FAIL;

            // get the symbol associated with the itemIndex/subitemIndex of right mouse click
            ListViewItem selectedLvi;
            int subItemIndex;
            if (_vars.GetSelectedSymbolInfo(_lvList, out selectedLvi, out subItemIndex) == PASSFAIL.PASS)
            {
                string failReason;
                rv = _vars.AddOrRemoveSymbolScopeNode(selectedLvi, subItemIndex, skipAdd, out failReason);
                // The message box is shown only for real attempts, so the dry runs made while the
                // menu opens stay silent.
                if (rv == PASSFAIL.FAIL && skipAdd == false)
                {
                    MessageBox.Show(failReason);
                }
            }

            return rv;
        }

        // drag and drop 

        private void DragOver(object sender, DragEventArgs e)
        {
            // if files are being dragged over us, let Tab Control manage the drop

            object foo = DragAndDrop.GetDropFiles(e);
            // Files are accepted here so the tab system can take them on drop.
            if (foo != null)
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            int newValueDropItemIndex = -1;
            int newValueDropSubItemIndex = -1;
            // Copy is shown whenever GetDragItem passes, even over a gap with no row. The drop
            // handler checks the row index again.
            if (GetDragItem(e, ref newValueDropItemIndex, ref newValueDropSubItemIndex) == PASSFAIL.PASS)
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void DragDrop(object sender, DragEventArgs e)
        {
            // if it has file name info, assume it is the DnD for tab system

            object foo = DragAndDrop.GetDropFiles(e);
            // File drops are handed to the tab system's handler on the tab control that holds this
            // page.
            if (foo != null)
            {
                DragAndDrop.TabControlDragDrop(_tabPage.Parent, e);
                return;
            }

            // if we are dropping new value for variable, drop it here

            e.Effect = DragDropEffects.Copy;

            int itemIndex = -1;
            int subItemIndex = -1;
            // Only text that reads as hex or decimal is written, so a drag of arbitrary text can't
            // set a value.
            if (GetDragItem(e, ref itemIndex, ref subItemIndex) == PASSFAIL.PASS)
            {
                String dragItemText = (String)e.Data.GetData(DataFormats.Text);
                if (AshUtil.IsHex(dragItemText) || AshUtil.IsDec(dragItemText))
                {
                    // GetDragItem can pass with index -1, when the pointer lies within the columns
                    // but over no accepted row, so that case is skipped.
                    if (itemIndex >= 0)
                    {
                        ListViewItem lvi = _lvList.Items[itemIndex];
                        _vars.UpdateItemValue(lvi, dragItemText);
                    }
                }
            }
        }

        /// <summary>
        /// PASS means text is being dragged over the horizontal span of the rows. The indexes are
        /// set only when a cell of an accepted row lies under the pointer, and otherwise stay -1.
        /// </summary>
        private PASSFAIL GetDragItem(DragEventArgs e, ref int itemIndex, ref int subItemIndex)
        {
            itemIndex = subItemIndex = -1;
            try
            {
                if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text) &&
                    _lvList != null &&
                    _lvList.Items.Count > 0)
                {
                    Point pt = new Point(e.X, e.Y);
                    pt = _lvList.PointToClient(pt);
                    // Probes at the first row's height with the pointer's X. A hit proves that X
                    // falls inside a column, whatever the pointer's Y is.
                    int testY = _lvList.Items[0].Position.Y + 1;
                    int testX = pt.X;
                    if (_lvList.GetItemAt(testX, testY) != null)
                    {
                        itemIndex = -1;
                        subItemIndex = -1;
                        ListViewItem lvi = _lvList.GetItemAt(pt.X, pt.Y);
                        if (lvi != null)
                        {
                            // block area below list, but allow area in line after title
                            if (lvi.Index < _lvList.Items.Count - 1)
                            {
                                // The last row is never accepted as a drop target, so dropping on
                                // it or below it leaves the indexes at -1.
                                Point pt2 = new Point(e.X, e.Y);
                                pt2 = _lvList.PointToClient(pt2);
                                ListViewItem.ListViewSubItem subItem = lvi.GetSubItemAt(pt2.X, pt2.Y);
                                if (subItem != null)
                                {
                                    itemIndex = lvi.Index;
                                    subItemIndex = lvi.SubItems.IndexOf(subItem);
                                }
                            }
                        }
                        // Returns PASS once the X probe hit, even when no cell was found.
                        return PASSFAIL.PASS;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Gasket.Bug(ex, 2526284585u); 
            }
            return PASSFAIL.FAIL;
        }

        // project file
        public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
            // Templates store nothing. Otherwise the target attribute keeps the raw selection, so
            // -1 is saved as "follow active target", followed by the column layout.
            if (xmlType == XmlType.TEMPLATE)
            {
                // don't save anything
            }
            else
            {

                // save target index for this local window

                writer.WriteAttributeString("target", _selectedTargetIndex.ToString());

                // save columns

                DebugWindowColumns.SaveProjectColumns(writer, xmlType, _lvList);
            }
        }

        /// <summary>
        /// Templates restore nothing. Otherwise the reader walks the window element's children and
        /// hands the Columns child to the column restorer.
        /// </summary>
        public override void RestoreProject(XmlReader reader, XmlType xmlType)
        {
            if (xmlType == XmlType.TEMPLATE)
            {
                // don't restore anything
            }
            else
            {
                reader.MoveToContent();
                // A self-closing element has no children, so the reader reads past it and stops.
                if (reader.IsEmptyElement == true)
                {
                    reader.Read(); // settings element end tag
                    return;
                }
                // Moves into the first child.
                reader.Read(); // setting element start tag

                // Each child start tag is handled and then skipped as a whole. The parent's end
                // tag is read past and ends the loop.
                while (!reader.EOF)
                {
                    if (reader.IsStartElement())
                    {
                        switch (reader.Name)
                        {
                            // columns for local variable window

                            case "Columns":
                                DebugWindowColumns.RestoreProjectColumns(reader, _lvList);
                                break;

                            default:
                                break;
                        }

                        // Skip moves past the whole child, whether or not the restorer consumed
                        // part of it, so unknown children are passed over.
                        reader.Skip();
                    }
                    else
                    {
                        // Reaching a non-start node here means the parent's end tag, so the reader
                        // reads past it and restoring ends.
                        reader.Read();
                        break;
                    }
                }
            }
        }
    }
}

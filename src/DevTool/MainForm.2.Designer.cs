using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    public partial class MainForm : System.Windows.Forms.Form
    {
		private void InitializeComponentPart5()
		{
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Node0");
			this.WatchWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.nativeDisplayMenuItem,
						this.decDisplayMenuItem,
						this.hexDisplayMenuItem,
						this.toolStripSeparator26,
						this.addWatchVariableAsWaveformMenuItem,
						this.viewWatchVarInMemWinMenuItem,
						this.bookmarkWatchVarInMemWinMenuItem,
						this.toolStripSeparator6,
						this.copyWatchMenuItem,
						this.pasteWatchMenuItem,
						this.deleteWatchMenuItem,
						this.toolStripSeparator9,
						this.nativeDisplayAllMenuItem,
						this.decDisplayAllMenuItem,
						this.hexDisplayAllMenuItem,
						this.toolStripSeparator11,
						this.resetColumnsMenuItem,
						this.closeMenuItem,
						this.floatThisTabWatchSeparator,
						this.occupyWorkshopToolStripMenuItemWTW,
						this.floatOrDockToolStripMenuItemWTW});
			this.WatchWindowPopupMenu.Name = "WatchWindowPopupMenu";
			this.WatchWindowPopupMenu.Size = new System.Drawing.Size(269, 386);
			this.WatchWindowPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
			// 
			// nativeDisplayMenuItem
			// 
			this.nativeDisplayMenuItem.Name = "nativeDisplayMenuItem";
			this.nativeDisplayMenuItem.Size = new System.Drawing.Size(268, 22);
			this.nativeDisplayMenuItem.Text = "Native Display";
			this.nativeDisplayMenuItem.ToolTipText = "Display the value in the native format, as determined by the underlying type";
			// 
			// decDisplayMenuItem
			// 
			this.decDisplayMenuItem.Name = "decDisplayMenuItem";
			this.decDisplayMenuItem.Size = new System.Drawing.Size(268, 22);
			this.decDisplayMenuItem.Text = "Decimal Display";
			this.decDisplayMenuItem.ToolTipText = "Display the value in decimal format";
			// 
			// hexDisplayMenuItem
			// 
			this.hexDisplayMenuItem.Name = "hexDisplayMenuItem";
			this.hexDisplayMenuItem.Size = new System.Drawing.Size(268, 22);
			this.hexDisplayMenuItem.Text = "Hex Display";
			this.hexDisplayMenuItem.ToolTipText = "Display the value in hexadecimal format";
			// 
			// toolStripSeparator26
			// 
			this.toolStripSeparator26.Name = "toolStripSeparator26";
			this.toolStripSeparator26.Size = new System.Drawing.Size(265, 6);
			// 
			// addWatchVariableAsWaveformMenuItem
			// 
			this.addWatchVariableAsWaveformMenuItem.Name = "addWatchVariableAsWaveformMenuItem";
			this.addWatchVariableAsWaveformMenuItem.Size = new System.Drawing.Size(268, 22);
			this.addWatchVariableAsWaveformMenuItem.Text = "Add_Variable_To_Waveform_Window";
			this.addWatchVariableAsWaveformMenuItem.ToolTipText = "Add this variable to the list of discrete nodes that can displayed in the wavefor" +
					"m window";
			// 
			// viewWatchVarInMemWinMenuItem
			// 
			this.viewWatchVarInMemWinMenuItem.Name = "viewWatchVarInMemWinMenuItem";
			this.viewWatchVarInMemWinMenuItem.Size = new System.Drawing.Size(268, 22);
			this.viewWatchVarInMemWinMenuItem.Text = "view_var_text";
			this.viewWatchVarInMemWinMenuItem.ToolTipText = "view_var_tool_tip";
			// 
			// bookmarkWatchVarInMemWinMenuItem
			// 
			this.bookmarkWatchVarInMemWinMenuItem.Name = "bookmarkWatchVarInMemWinMenuItem";
			this.bookmarkWatchVarInMemWinMenuItem.Size = new System.Drawing.Size(268, 22);
			this.bookmarkWatchVarInMemWinMenuItem.Text = "bookmark_var_text";
			this.bookmarkWatchVarInMemWinMenuItem.ToolTipText = "bookmark_var_tool_tip";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(265, 6);
			// 
			// copyWatchMenuItem
			// 
			this.copyWatchMenuItem.Name = "copyWatchMenuItem";
			this.copyWatchMenuItem.Size = new System.Drawing.Size(268, 22);
			this.copyWatchMenuItem.Text = "Copy Watch";
			this.copyWatchMenuItem.ToolTipText = "Copy the watch item(s) for pasting elsewhere";
			// 
			// pasteWatchMenuItem
			// 
			this.pasteWatchMenuItem.Name = "pasteWatchMenuItem";
			this.pasteWatchMenuItem.Size = new System.Drawing.Size(268, 22);
			this.pasteWatchMenuItem.Text = "Paste Watch";
			this.pasteWatchMenuItem.ToolTipText = "Paste the watch item";
			// 
			// deleteWatchMenuItem
			// 
			this.deleteWatchMenuItem.Name = "deleteWatchMenuItem";
			this.deleteWatchMenuItem.Size = new System.Drawing.Size(268, 22);
			this.deleteWatchMenuItem.Text = "Delete Watch";
			this.deleteWatchMenuItem.ToolTipText = "Remove item from watch list";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(265, 6);
			// 
			// nativeDisplayAllMenuItem
			// 
			this.nativeDisplayAllMenuItem.Name = "nativeDisplayAllMenuItem";
			this.nativeDisplayAllMenuItem.Size = new System.Drawing.Size(268, 22);
			this.nativeDisplayAllMenuItem.Text = "Native Display (all)";
			this.nativeDisplayAllMenuItem.ToolTipText = "Display all values in the native format, as determined by the underlying type";
			// 
			// decDisplayAllMenuItem
			// 
			this.decDisplayAllMenuItem.Name = "decDisplayAllMenuItem";
			this.decDisplayAllMenuItem.Size = new System.Drawing.Size(268, 22);
			this.decDisplayAllMenuItem.Text = "Decimal Display (all)";
			this.decDisplayAllMenuItem.ToolTipText = "Display all values in decimal format";
			// 
			// hexDisplayAllMenuItem
			// 
			this.hexDisplayAllMenuItem.Name = "hexDisplayAllMenuItem";
			this.hexDisplayAllMenuItem.Size = new System.Drawing.Size(268, 22);
			this.hexDisplayAllMenuItem.Text = "Hex Display (all)";
			this.hexDisplayAllMenuItem.ToolTipText = "Display all values in hexadecimal format";
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(265, 6);
			// 
			// resetColumnsMenuItem
			// 
			this.resetColumnsMenuItem.Name = "resetColumnsMenuItem";
			this.resetColumnsMenuItem.Size = new System.Drawing.Size(268, 22);
			this.resetColumnsMenuItem.Text = "Reset Columns";
			this.resetColumnsMenuItem.ToolTipText = "Reset column widths to inital values";
			// 
			// closeMenuItem
			// 
			this.closeMenuItem.Name = "closeMenuItem";
			this.closeMenuItem.Size = new System.Drawing.Size(268, 22);
			this.closeMenuItem.Text = "Close";
			this.closeMenuItem.ToolTipText = "Close the watch window";
			// 
			// floatThisTabWatchSeparator
			// 
			this.floatThisTabWatchSeparator.Name = "floatThisTabWatchSeparator";
			this.floatThisTabWatchSeparator.Size = new System.Drawing.Size(265, 6);
			// 
			// occupyWorkshopToolStripMenuItemWTW
			// 
			this.occupyWorkshopToolStripMenuItemWTW.Name = "occupyWorkshopToolStripMenuItemWTW";
			this.occupyWorkshopToolStripMenuItemWTW.Size = new System.Drawing.Size(268, 22);
			this.occupyWorkshopToolStripMenuItemWTW.Text = "occupy_workshop_text";
			this.occupyWorkshopToolStripMenuItemWTW.ToolTipText = "occupy_workshop_tooltip";
			this.occupyWorkshopToolStripMenuItemWTW.Click += new System.EventHandler(this.OccupyMenuItemClick);
			// 
			// floatOrDockToolStripMenuItem
			// 
			this.floatOrDockToolStripMenuItemWTW.Name = "floatOrDockToolStripMenuItemWTW";
			this.floatOrDockToolStripMenuItemWTW.Size = new System.Drawing.Size(268, 22);
			this.floatOrDockToolStripMenuItemWTW.Text = "float_or_dock";
			this.floatOrDockToolStripMenuItemWTW.ToolTipText = "float_or_dock";
			this.floatOrDockToolStripMenuItemWTW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
			// 
			// SettingsPopupMenu
			// 
			this.SettingsPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.useGlobalValueToolStripMenuItem,
						this.doNotUseToolStripMenuItem,
						this.useDefToolStripMenuItem,
						this.closeToolStripMenuItem});
			this.SettingsPopupMenu.Name = "SettingsPopupMenu";
			this.SettingsPopupMenu.Size = new System.Drawing.Size(166, 92);
			// 
			// useGlobalValueToolStripMenuItem
			// 
			this.useGlobalValueToolStripMenuItem.Name = "useGlobalValueToolStripMenuItem";
			this.useGlobalValueToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
			this.useGlobalValueToolStripMenuItem.Text = "Use Global Value";
			// 
			// doNotUseToolStripMenuItem
			// 
			this.doNotUseToolStripMenuItem.Name = "doNotUseToolStripMenuItem";
			this.doNotUseToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
			this.doNotUseToolStripMenuItem.Text = "Do Not Use";
			// 
			// useDefToolStripMenuItem
			// 
			this.useDefToolStripMenuItem.Name = "useDefToolStripMenuItem";
			this.useDefToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
			this.useDefToolStripMenuItem.Text = "Use Default Value";
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
			this.closeToolStripMenuItem.Text = "Close";
			this.closeToolStripMenuItem.ToolTipText = "Close the currently-active window";
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// TabControlPopupMenu
			// 
			this.TabControlPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.tabControlPopupMenuCloseTabPage,
						this.tabControlPopupMenuCloseAll,
						this.tabControlPopupMenuCloseAllButThis,
						this.tabControlPopupMenuSave,
						this.tabControlSeparator1,
						this.tabControlPopupMenuNewVertical,
						this.tabControlPopupMenuNewHorizontal,
						this.tabControlPopupMenuClosePanel,
						this.occupyWorkshopToolStripMenuItemTBC,
						this.floatOrDockToolStripMenuItemTBC});
			this.TabControlPopupMenu.Name = "contextMenuStrip1";
			this.TabControlPopupMenu.Size = new System.Drawing.Size(196, 208);
			this.TabControlPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
			// 
			// tabControlPopupMenuCloseTabPage
			// 
			this.tabControlPopupMenuCloseTabPage.Name = "tabControlPopupMenuCloseTabPage";
			this.tabControlPopupMenuCloseTabPage.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuCloseTabPage.Text = "&Close";
			this.tabControlPopupMenuCloseTabPage.Click += new System.EventHandler(this.HandleTabControlPopupMenuEvent);
			// 
			// tabControlPopupMenuCloseAll
			// 
			this.tabControlPopupMenuCloseAll.Name = "tabControlPopupMenuCloseAll";
			this.tabControlPopupMenuCloseAll.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuCloseAll.Text = "Close &All";
			this.tabControlPopupMenuCloseAll.Click += new System.EventHandler(this.HandleTabControlPopupMenuEvent);
			// 
			// tabControlPopupMenuCloseAllButThis
			// 
			this.tabControlPopupMenuCloseAllButThis.Name = "tabControlPopupMenuCloseAllButThis";
			this.tabControlPopupMenuCloseAllButThis.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuCloseAllButThis.Text = "Close &All But This";
			this.tabControlPopupMenuCloseAllButThis.Click += new System.EventHandler(this.HandleTabControlPopupMenuEvent);
			// 
			// tabControlPopupMenuSave
			// 
			this.tabControlPopupMenuSave.Image = DevTool.Properties.Resources.saveHS;
			this.tabControlPopupMenuSave.Name = "tabControlPopupMenuSave";
			this.tabControlPopupMenuSave.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuSave.Text = "&Save";
			this.tabControlPopupMenuSave.Click += new System.EventHandler(this.HandleTabControlPopupMenuEvent);
			// 
			// tabControlSeparator1
			// 
			this.tabControlSeparator1.Name = "tabControlSeparator1";
			this.tabControlSeparator1.Size = new System.Drawing.Size(192, 6);
			// 
			// tabControlPopupMenuNewVertical
			// 
			this.tabControlPopupMenuNewVertical.Image = DevTool.Properties.Resources.TileVertical;
			this.tabControlPopupMenuNewVertical.Name = "tabControlPopupMenuNewVertical";
			this.tabControlPopupMenuNewVertical.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuNewVertical.Text = "New Vertical Panel";
			this.tabControlPopupMenuNewVertical.Click += new System.EventHandler(this.CreateNewPanel_Click);
			// 
			// tabControlPopupMenuNewHorizontal
			// 
			this.tabControlPopupMenuNewHorizontal.Image = DevTool.Properties.Resources.TileHorizontal;
			this.tabControlPopupMenuNewHorizontal.Name = "tabControlPopupMenuNewHorizontal";
			this.tabControlPopupMenuNewHorizontal.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuNewHorizontal.Text = "New Horizontal Panel";
			this.tabControlPopupMenuNewHorizontal.Click += new System.EventHandler(this.CreateNewPanel_Click);
			//
			// tabControlPopupMenuClosePanel
			//
			this.tabControlPopupMenuClosePanel.Name = "tabControlPopupMenuClosePanel";
			this.tabControlPopupMenuClosePanel.Size = new System.Drawing.Size(195, 22);
			this.tabControlPopupMenuClosePanel.Text = "Close Panel";
			this.tabControlPopupMenuClosePanel.Click += new System.EventHandler(this.ClosePanel_Click);
			//
			// occupyWorkshopToolStripMenuItem
			//
			this.occupyWorkshopToolStripMenuItemTBC.Name = "occupyWorkshopToolStripMenuItemTBC";
			this.occupyWorkshopToolStripMenuItemTBC.Size = new System.Drawing.Size(195, 22);
			this.occupyWorkshopToolStripMenuItemTBC.Text = "occupy_workshop_text";
			this.occupyWorkshopToolStripMenuItemTBC.ToolTipText = "occupy_workshop_tooltip";
			this.occupyWorkshopToolStripMenuItemTBC.Click += new System.EventHandler(this.OccupyMenuItemClick);
			// 
			// floatOrDockToolStripMenuItem
			// 
			this.floatOrDockToolStripMenuItemTBC.Name = "floatOrDockToolStripMenuItemTBC";
			this.floatOrDockToolStripMenuItemTBC.Size = new System.Drawing.Size(195, 22);
			this.floatOrDockToolStripMenuItemTBC.Text = "float_or_dock";
			this.floatOrDockToolStripMenuItemTBC.ToolTipText = "float_or_dock";
			this.floatOrDockToolStripMenuItemTBC.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
			// 
			// CircuitWinPopupMenu
			// 
			this.CircuitWinPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.fitToolStripMenuItem,
						this.autoFitToolStripMenuItem,
						this.toolStripSeparator35,
						this.changeTitleToolStripMenuItem,
						this.changeDiagramToolStripMenuItem,
						this.addElementToolStripMenuItem,
						this.alignLeftToolStripMenuItem,
						this.alignCenterToolStripMenuItem,
						this.alignRightToolStripMenuItem,
						this.removeElementToolStripMenuItem,
						this.toolStripSeparator5,
						this.setToToolStripMenuItem,
						this.modifyToolStripMenuItem,
						this.toolStripSeparator43,
						this.occupyWorkshopToolStripMenuItemCIW,
						this.floatOrDockToolStripMenuItemCIW,
						this.closeToolStripMenuItem7});
			this.CircuitWinPopupMenu.Name = "CircuitWinPopupMenu";
			this.CircuitWinPopupMenu.Size = new System.Drawing.Size(196, WINDOW_DRAG_DELAY_MS);
			this.CircuitWinPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
			// 
			// fitToolStripMenuItem
			// 
			this.fitToolStripMenuItem.Name = "fitToolStripMenuItem";
			this.fitToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.fitToolStripMenuItem.Text = "Fit";
			this.fitToolStripMenuItem.ToolTipText = "Automatically resize the circuit to fill the window";
			this.fitToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// autoFitToolStripMenuItem
			// 
			this.autoFitToolStripMenuItem.Checked = true;
			this.autoFitToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoFitToolStripMenuItem.Name = "autoFitToolStripMenuItem";
			this.autoFitToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.autoFitToolStripMenuItem.Text = "Auto Fit";
			this.autoFitToolStripMenuItem.ToolTipText = "When the window is resized, automatically resize the circuit to fill the window";
			this.autoFitToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// toolStripSeparator35
			// 
			this.toolStripSeparator35.Name = "toolStripSeparator35";
			this.toolStripSeparator35.Size = new System.Drawing.Size(192, 6);
			// 
			// changeTitleToolStripMenuItem
			// 
			this.changeTitleToolStripMenuItem.Name = "changeTitleToolStripMenuItem";
			this.changeTitleToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.changeTitleToolStripMenuItem.Text = "Change Title";
			this.changeTitleToolStripMenuItem.ToolTipText = "Change the \'Title\' (name) of the currently-active window";
			this.changeTitleToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// changeDiagramToolStripMenuItem
			// 
			this.changeDiagramToolStripMenuItem.Name = "changeDiagramToolStripMenuItem";
			this.changeDiagramToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.changeDiagramToolStripMenuItem.Text = "Change Diagram";
			this.changeDiagramToolStripMenuItem.ToolTipText = "Change the Circuit Diagram";
			this.changeDiagramToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// alignLeftToolStripMenuItem
			// 
			this.alignLeftToolStripMenuItem.Name = "alignLeftToolStripMenuItem";
			this.alignLeftToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.alignLeftToolStripMenuItem.Text = "Align Left";
			this.alignLeftToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// alignCenterToolStripMenuItem
			// 
			this.alignCenterToolStripMenuItem.Name = "alignCenterToolStripMenuItem";
			this.alignCenterToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.alignCenterToolStripMenuItem.Text = "Align Center";
			this.alignCenterToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// alignRightToolStripMenuItem
			// 
			this.alignRightToolStripMenuItem.Name = "alignRightToolStripMenuItem";
			this.alignRightToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.alignRightToolStripMenuItem.Text = "Align Right";
			this.alignRightToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// removeElementToolStripMenuItem
			// 
			this.removeElementToolStripMenuItem.Name = "removeElementToolStripMenuItem";
			this.removeElementToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.removeElementToolStripMenuItem.Text = "Remove";
			this.removeElementToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(192, 6);
			// 
			// setToToolStripMenuItem
			// 
			this.setToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.value0ToolStripMenuItem,
						this.value1ToolStripMenuItem,
						this.value2ToolStripMenuItem,
						this.value3ToolStripMenuItem,
						this.value4ToolStripMenuItem,
						this.value5ToolStripMenuItem,
						this.value6ToolStripMenuItem,
						this.value7ToolStripMenuItem,
						this.value8ToolStripMenuItem,
						this.value9ToolStripMenuItem,
						this.value10ToolStripMenuItem,
						this.value11ToolStripMenuItem,
						this.value12ToolStripMenuItem,
						this.value13ToolStripMenuItem,
						this.value14ToolStripMenuItem,
						this.value15ToolStripMenuItem});
			this.setToToolStripMenuItem.Name = "setToToolStripMenuItem";
			this.setToToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.setToToolStripMenuItem.Text = "Set To";
			// 
			// value0ToolStripMenuItem
			// 
			this.value0ToolStripMenuItem.Name = "value0ToolStripMenuItem";
			this.value0ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value0ToolStripMenuItem.Text = "value 0";
			this.value0ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value1ToolStripMenuItem
			// 
			this.value1ToolStripMenuItem.Name = "value1ToolStripMenuItem";
			this.value1ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value1ToolStripMenuItem.Text = "value 1";
			this.value1ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value2ToolStripMenuItem
			// 
			this.value2ToolStripMenuItem.Name = "value2ToolStripMenuItem";
			this.value2ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value2ToolStripMenuItem.Text = "value 2";
			this.value2ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value3ToolStripMenuItem
			// 
			this.value3ToolStripMenuItem.Name = "value3ToolStripMenuItem";
			this.value3ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value3ToolStripMenuItem.Text = "value 3";
			this.value3ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value4ToolStripMenuItem
			// 
			this.value4ToolStripMenuItem.Name = "value4ToolStripMenuItem";
			this.value4ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value4ToolStripMenuItem.Text = "value 4";
			this.value4ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value5ToolStripMenuItem
			// 
			this.value5ToolStripMenuItem.Name = "value5ToolStripMenuItem";
			this.value5ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value5ToolStripMenuItem.Text = "value 5";
			this.value5ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value6ToolStripMenuItem
			// 
			this.value6ToolStripMenuItem.Name = "value6ToolStripMenuItem";
			this.value6ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value6ToolStripMenuItem.Text = "value 6";
			this.value6ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value7ToolStripMenuItem
			// 
			this.value7ToolStripMenuItem.Name = "value7ToolStripMenuItem";
			this.value7ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value7ToolStripMenuItem.Text = "value 7";
			this.value7ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value8ToolStripMenuItem
			// 
			this.value8ToolStripMenuItem.Name = "value8ToolStripMenuItem";
			this.value8ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value8ToolStripMenuItem.Text = "value 8";
			this.value8ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value9ToolStripMenuItem
			// 
			this.value9ToolStripMenuItem.Name = "value9ToolStripMenuItem";
			this.value9ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value9ToolStripMenuItem.Text = "value 9";
			this.value9ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value10ToolStripMenuItem
			// 
			this.value10ToolStripMenuItem.Name = "value10ToolStripMenuItem";
			this.value10ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value10ToolStripMenuItem.Text = "value 10";
			this.value10ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value11ToolStripMenuItem
			// 
			this.value11ToolStripMenuItem.Name = "value11ToolStripMenuItem";
			this.value11ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value11ToolStripMenuItem.Text = "value 11";
			this.value11ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value12ToolStripMenuItem
			// 
			this.value12ToolStripMenuItem.Name = "value12ToolStripMenuItem";
			this.value12ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value12ToolStripMenuItem.Text = "value 12";
			this.value12ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value13ToolStripMenuItem
			// 
			this.value13ToolStripMenuItem.Name = "value13ToolStripMenuItem";
			this.value13ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value13ToolStripMenuItem.Text = "value 13";
			this.value13ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value14ToolStripMenuItem
			// 
			this.value14ToolStripMenuItem.Name = "value14ToolStripMenuItem";
			this.value14ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value14ToolStripMenuItem.Text = "value 14";
			this.value14ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// value15ToolStripMenuItem
			// 
			this.value15ToolStripMenuItem.Name = "value15ToolStripMenuItem";
			this.value15ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.value15ToolStripMenuItem.Text = "value 15";
			this.value15ToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// modifyToolStripMenuItem
			// 
			this.modifyToolStripMenuItem.Name = "modifyToolStripMenuItem";
			this.modifyToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
			this.modifyToolStripMenuItem.Text = "Modify";
			this.modifyToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// toolStripSeparator43
			// 
			this.toolStripSeparator43.Name = "toolStripSeparator43";
			this.toolStripSeparator43.Size = new System.Drawing.Size(192, 6);
			// 
			// occupyWorkshopToolStripMenuItem
			// 
			this.occupyWorkshopToolStripMenuItemCIW.Name = "occupyWorkshopToolStripMenuItemCIW";
			this.occupyWorkshopToolStripMenuItemCIW.Size = new System.Drawing.Size(195, 22);
			this.occupyWorkshopToolStripMenuItemCIW.Text = "occupy_workshop_text";
			this.occupyWorkshopToolStripMenuItemCIW.ToolTipText = "occupy_workshop_tooltip";
			this.occupyWorkshopToolStripMenuItemCIW.Click += new System.EventHandler(this.OccupyMenuItemClick);
			// 
			// floatOrDockToolStripMenuItem
			// 
			this.floatOrDockToolStripMenuItemCIW.Name = "floatOrDockToolStripMenuItemCIW";
			this.floatOrDockToolStripMenuItemCIW.Size = new System.Drawing.Size(195, 22);
			this.floatOrDockToolStripMenuItemCIW.Text = "float_or_dock";
			this.floatOrDockToolStripMenuItemCIW.ToolTipText = "float_or_dock";
			this.floatOrDockToolStripMenuItemCIW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
			// 
			// closeToolStripMenuItem7
			// 
			this.closeToolStripMenuItem7.Name = "closeToolStripMenuItem7";
			this.closeToolStripMenuItem7.Size = new System.Drawing.Size(195, 22);
			this.closeToolStripMenuItem7.Text = "Close";
			this.closeToolStripMenuItem7.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
			// 
			// localVarWindowPopupMenu
			// 
			this.localVarWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.nativeDisplayToolStripMenuItem,
						this.decimalDisplayToolStripMenuItem,
						this.hexDisplayToolStripMenuItem,
						this.toolStripSeparator101,
						this.addLocalVariableAsWaveformMenuItem,
						this.viewLocalVarInMemWinMenuItem,
						this.bookmarkLocalVarInMemWinMenuItem,
						this.toolStripSeparator12,
						this.nativeDisplayAllToolStripMenuItem,
						this.decimalDisplayallToolStripMenuItem,
						this.hexDisplayallToolStripMenuItem,
						this.toolStripSeparator28,
						this.resetColumnsToolStripMenuItem,
						this.closeToolStripMenuItem1,
						this.toolStripSeparator22,
						this.occupyWorkshopToolStripMenuItemLVW,
						this.floatOrDockToolStripMenuItemLVW});
			this.localVarWindowPopupMenu.Name = "localVarWindowPopupMenu";
			this.localVarWindowPopupMenu.Size = new System.Drawing.Size(269, 314);
			this.localVarWindowPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
			// 
			// nativeDisplayToolStripMenuItem
			// 
			this.nativeDisplayToolStripMenuItem.Name = "nativeDisplayToolStripMenuItem";
			this.nativeDisplayToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.nativeDisplayToolStripMenuItem.Text = "Native Display";
			this.nativeDisplayToolStripMenuItem.ToolTipText = "Display the value in the native format, as determined by the underlying type";
			// 
			// decimalDisplayToolStripMenuItem
			// 
			this.decimalDisplayToolStripMenuItem.Name = "decimalDisplayToolStripMenuItem";
			this.decimalDisplayToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.decimalDisplayToolStripMenuItem.Text = "Decimal Display";
			this.decimalDisplayToolStripMenuItem.ToolTipText = "Display the value in decimal format";
			// 
			// hexDisplayToolStripMenuItem
			// 
			this.hexDisplayToolStripMenuItem.Name = "hexDisplayToolStripMenuItem";
			this.hexDisplayToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.hexDisplayToolStripMenuItem.Text = "Hex Display";
			this.hexDisplayToolStripMenuItem.ToolTipText = "Display the value in hexadecimal format";
			// 
			// toolStripSeparator101
			// 
			this.toolStripSeparator101.Name = "toolStripSeparator101";
			this.toolStripSeparator101.Size = new System.Drawing.Size(265, 6);
			// 
			// addLocalVariableAsWaveformMenuItem
			// 
			this.addLocalVariableAsWaveformMenuItem.Name = "addLocalVariableAsWaveformMenuItem";
			this.addLocalVariableAsWaveformMenuItem.Size = new System.Drawing.Size(268, 22);
			this.addLocalVariableAsWaveformMenuItem.Text = "Add_Variable_To_Waveform_Window";
			this.addLocalVariableAsWaveformMenuItem.ToolTipText = "Add this variable to the list of discrete nodes that can displayed in the wavefor" +
			    "m window";
			// 
			// viewLocalVarInMemWinMenuItem
			// 
			this.viewLocalVarInMemWinMenuItem.Name = "viewLocalVarInMemWinMenuItem";
			this.viewLocalVarInMemWinMenuItem.Size = new System.Drawing.Size(268, 22);
			this.viewLocalVarInMemWinMenuItem.Text = "view_var_text";
			this.viewLocalVarInMemWinMenuItem.ToolTipText = "view_var_tool_tip";
			// 
			// bookmarkLocalVarInMemWinMenuItem
			// 
			this.bookmarkLocalVarInMemWinMenuItem.Name = "bookmarkLocalVarInMemWinMenuItem";
			this.bookmarkLocalVarInMemWinMenuItem.Size = new System.Drawing.Size(268, 22);
			this.bookmarkLocalVarInMemWinMenuItem.Text = "bookmark_var_text";
			this.bookmarkLocalVarInMemWinMenuItem.ToolTipText = "bookmark_var_tool_tip";
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(265, 6);
			// 
			// nativeDisplayAllToolStripMenuItem
			// 
			this.nativeDisplayAllToolStripMenuItem.Name = "nativeDisplayAllToolStripMenuItem";
			this.nativeDisplayAllToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.nativeDisplayAllToolStripMenuItem.Text = "Native Display (all)";
			this.nativeDisplayAllToolStripMenuItem.ToolTipText = "Display all values in the native format, as determined by the underlying type";
			// 
			// decimalDisplayallToolStripMenuItem
			// 
			this.decimalDisplayallToolStripMenuItem.Name = "decimalDisplayallToolStripMenuItem";
			this.decimalDisplayallToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.decimalDisplayallToolStripMenuItem.Text = "Decimal Display (all)";
			this.decimalDisplayallToolStripMenuItem.ToolTipText = "Display all values in decimal format";
			// 
			// hexDisplayallToolStripMenuItem
			// 
			this.hexDisplayallToolStripMenuItem.Name = "hexDisplayallToolStripMenuItem";
			this.hexDisplayallToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.hexDisplayallToolStripMenuItem.Text = "Hex Display (all)";
			this.hexDisplayallToolStripMenuItem.ToolTipText = "Display all values in hexadecimal format";
			// 
			// toolStripSeparator28
			// 
			this.toolStripSeparator28.Name = "toolStripSeparator28";
			this.toolStripSeparator28.Size = new System.Drawing.Size(265, 6);
			// 
			// resetColumnsToolStripMenuItem
			// 
			this.resetColumnsToolStripMenuItem.Name = "resetColumnsToolStripMenuItem";
			this.resetColumnsToolStripMenuItem.Size = new System.Drawing.Size(268, 22);
			this.resetColumnsToolStripMenuItem.Text = "Reset Columns";
			this.resetColumnsToolStripMenuItem.ToolTipText = "Reset column widths to inital values";
			// 
			// closeToolStripMenuItem1
			// 
			this.closeToolStripMenuItem1.Name = "closeToolStripMenuItem1";
			this.closeToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.closeToolStripMenuItem1.Text = "Close";
			this.closeToolStripMenuItem1.ToolTipText = "Close this local variable window";
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(265, 6);
			// 
			// occupyWorkshopToolStripMenuItem
			// 
			this.occupyWorkshopToolStripMenuItemLVW.Name = "occupyWorkshopToolStripMenuItemLVW";
			this.occupyWorkshopToolStripMenuItemLVW.Size = new System.Drawing.Size(268, 22);
			this.occupyWorkshopToolStripMenuItemLVW.Text = "occupy_workshop_text";
			this.occupyWorkshopToolStripMenuItemLVW.ToolTipText = "occupy_workshop_tooltip";
			this.occupyWorkshopToolStripMenuItemLVW.Click += new System.EventHandler(this.OccupyMenuItemClick);
			// 
			// floatOrDockToolStripMenuItem
			// 
			this.floatOrDockToolStripMenuItemLVW.Name = "floatOrDockToolStripMenuItemLVW";
			this.floatOrDockToolStripMenuItemLVW.Size = new System.Drawing.Size(268, 22);
			this.floatOrDockToolStripMenuItemLVW.Text = "float_or_dock";
			this.floatOrDockToolStripMenuItemLVW.ToolTipText = "float_or_dock";
			this.floatOrDockToolStripMenuItemLVW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
			// 
			// StateMachinePopupMenu
			// 
			this.StateMachinePopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.gotoStateSmPopupMenuItem,
						this.editStateCodeSmPopupMenuItem,
						this.fitSmPopupMenuItem,
						this.autoFitSmPopupMenuItem,
						this.toolStripSeparatorState,
						this.addStatePopupMenuItem,
						this.delStateSmPopupMenuItem,
						this.toolStripSeparatorTransition,
						this.addTransitionSmPopupMenuItem,
						this.addLoopbackSmPopupMenuItem,
						this.reverseSmPopupMenuItem,
						this.delTransitionSmPopupMenuItem,
						this.toolStripSeparatorSmMisc,
						this.copyTextSmPopupMenuItem,
						this.toolBoxPopupMenuItem,
						this.propertiesSmPopupMenuItem,
						this.propertiesSmPopupMenuSeparator,
						this.occupyWorkshopToolStripMenuItemSMW,
						this.floatOrDockToolStripMenuItemSMW,
						this.closeToolStripMenuItem6});
			this.StateMachinePopupMenu.Name = "StateMachinePopupMenu";
			this.StateMachinePopupMenu.Size = new System.Drawing.Size(206, 380);
			this.StateMachinePopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
			// 
			// gotoStateSmPopupMenuItem
			// 
			this.gotoStateSmPopupMenuItem.Name = "gotoStateSmPopupMenuItem";
			this.gotoStateSmPopupMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
			this.gotoStateSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.gotoStateSmPopupMenuItem.Text = "Goto State";
			this.gotoStateSmPopupMenuItem.ToolTipText = "goto_state";
			this.gotoStateSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// editStateCodeSmPopupMenuItem
			// 
			this.editStateCodeSmPopupMenuItem.Name = "editStateCodeSmPopupMenuItem";
			this.editStateCodeSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.editStateCodeSmPopupMenuItem.Text = "Edit State Code";
			this.editStateCodeSmPopupMenuItem.ToolTipText = "edit_state_code";
			this.editStateCodeSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// fitSmPopupMenuItem
			// 
			this.fitSmPopupMenuItem.Name = "fitSmPopupMenuItem";
			this.fitSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.fitSmPopupMenuItem.Text = "Fit";
			this.fitSmPopupMenuItem.ToolTipText = "_fit_";
			this.fitSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// autoFitSmPopupMenuItem
			// 
			this.autoFitSmPopupMenuItem.Checked = true;
			this.autoFitSmPopupMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.autoFitSmPopupMenuItem.Name = "autoFitSmPopupMenuItem";
			this.autoFitSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.autoFitSmPopupMenuItem.Text = "Auto Fit";
			this.autoFitSmPopupMenuItem.ToolTipText = "_auto_fit_";
			this.autoFitSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// toolStripSeparatorState
			// 
			this.toolStripSeparatorState.Name = "toolStripSeparatorState";
			this.toolStripSeparatorState.Size = new System.Drawing.Size(202, 6);
			// 
			// delStateSmPopupMenuItem
			// 
			this.delStateSmPopupMenuItem.Name = "delStateSmPopupMenuItem";
			this.delStateSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.delStateSmPopupMenuItem.Text = "Delete State";
			this.delStateSmPopupMenuItem.ToolTipText = "delete_this_item";
			this.delStateSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// toolStripSeparatorTransition
			// 
			this.toolStripSeparatorTransition.Name = "toolStripSeparatorTransition";
			this.toolStripSeparatorTransition.Size = new System.Drawing.Size(202, 6);
			// 
			// addTransitionSmPopupMenuItem
			// 
			this.addTransitionSmPopupMenuItem.Name = "addTransitionSmPopupMenuItem";
			this.addTransitionSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.addTransitionSmPopupMenuItem.Text = "Add Transition";
			this.addTransitionSmPopupMenuItem.ToolTipText = "add_transition";
			this.addTransitionSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// addLoopbackSmPopupMenuItem
			// 
			this.addLoopbackSmPopupMenuItem.Name = "addLoopbackSmPopupMenuItem";
			this.addLoopbackSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.addLoopbackSmPopupMenuItem.Text = "Add Loopback Transition";
			this.addLoopbackSmPopupMenuItem.ToolTipText = "add_loopback_transition";
			this.addLoopbackSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// reverseSmPopupMenuItem
			// 
			this.reverseSmPopupMenuItem.Name = "reverseSmPopupMenuItem";
			this.reverseSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.reverseSmPopupMenuItem.Text = "Reverse Transition";
			this.reverseSmPopupMenuItem.ToolTipText = "reverse_transition_direction";
			this.reverseSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// delTransitionSmPopupMenuItem
			// 
			this.delTransitionSmPopupMenuItem.Name = "delTransitionSmPopupMenuItem";
			this.delTransitionSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.delTransitionSmPopupMenuItem.Text = "Delete Transition";
			this.delTransitionSmPopupMenuItem.ToolTipText = "del_transition";
			this.delTransitionSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// toolStripSeparatorSmMisc
			// 
			this.toolStripSeparatorSmMisc.Name = "toolStripSeparatorSmMisc";
			this.toolStripSeparatorSmMisc.Size = new System.Drawing.Size(202, 6);
			// 
			// copyTextSmPopupMenuItem
			// 
			this.copyTextSmPopupMenuItem.Image = DevTool.Properties.Resources.CopyHS;
			this.copyTextSmPopupMenuItem.Name = "copyTextSmPopupMenuItem";
			this.copyTextSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.copyTextSmPopupMenuItem.Text = "Copy Text";
			this.copyTextSmPopupMenuItem.ToolTipText = "Copy the name to the windows copy/paste buffer";
			this.copyTextSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// propertiesSmPopupMenuItem
			// 
			this.propertiesSmPopupMenuItem.Name = "propertiesSmPopupMenuItem";
			this.propertiesSmPopupMenuItem.Size = new System.Drawing.Size(205, 22);
			this.propertiesSmPopupMenuItem.Text = "Properties ...";
			this.propertiesSmPopupMenuItem.ToolTipText = "open_properties_dialog";
			this.propertiesSmPopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
			//
			//propertiesSmPopupMenuSeparator
			//
			this.propertiesSmPopupMenuSeparator.Name = "propertiesSmPopupMenuSeparator";
			this.propertiesSmPopupMenuSeparator.Size = new System.Drawing.Size(202, 6);
			//
			//occupyWorkshopToolStripMenuItem
			//
			this.occupyWorkshopToolStripMenuItemSMW.Name = "occupyWorkshopToolStripMenuItemSMW";
			this.occupyWorkshopToolStripMenuItemSMW.Size = new System.Drawing.Size(205, 22);
			this.occupyWorkshopToolStripMenuItemSMW.Text = "occupy_workshop_text";
			this.occupyWorkshopToolStripMenuItemSMW.ToolTipText = "occupy_workshop_tooltip";
			this.occupyWorkshopToolStripMenuItemSMW.Click += new System.EventHandler(this.OccupyMenuItemClick);
			// 
			// mainPanel
			// 
			this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mainPanel.Controls.Add(this.projectTabControl);
			this.mainPanel.Location = new System.Drawing.Point(0, 49);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.Size = new System.Drawing.Size(937, 513);
			this.mainPanel.TabIndex = 8;
			// 
			// projectTabControl
			// 
			this.projectTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.projectTabControl.Controls.Add(this.toolsTabPage);
			this.projectTabControl.Controls.Add(this.projectTabPage);
			this.projectTabControl.Controls.Add(this.buildOutputTabPage);
			this.projectTabControl.Controls.Add(this.watchTabPage);
			this.projectTabControl.Controls.Add(this.breakpointsTabPage);
			this.projectTabControl.Location = new System.Drawing.Point(0, 0);
			this.projectTabControl.Name = "projectTabControl";
			this.projectTabControl.SelectedIndex = 0;
			this.projectTabControl.ShowToolTips = true;
			this.projectTabControl.Size = new System.Drawing.Size(937, 513);
			this.projectTabControl.TabIndex = 1;
			this.projectTabControl.DoubleClick += new System.EventHandler(this.ProjectTabControl_DoubleClick);
			// 
			// toolsTabPage
			// 
			this.toolsTabPage.AutoScroll = true;
			this.toolsTabPage.Controls.Add(this.toolboxHelpText);
			this.toolsTabPage.Controls.Add(this.stateMachineSettingsBtn);
			this.toolsTabPage.Controls.Add(this.addStateBtn);
			this.toolsTabPage.Controls.Add(this.delStateBtn);
			this.toolsTabPage.Controls.Add(this.addTransitionBtn);
			this.toolsTabPage.Controls.Add(this.addLoopbackBtn);
			this.toolsTabPage.Controls.Add(this.reverseTransitionBtn);
			this.toolsTabPage.Controls.Add(this.deleteTransitionBtn);
			this.toolsTabPage.Controls.Add(this.horizontalAlignBtn);
			this.toolsTabPage.Controls.Add(this.verticalAlignBtn);
			this.toolsTabPage.Controls.Add(this.stateMachineHelpBtn);
			this.toolsTabPage.Controls.Add(this.undoLogTextBox);
			this.toolsTabPage.Location = new System.Drawing.Point(4, 22);
			this.toolsTabPage.Name = "toolsTabPage";
			this.toolsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.toolsTabPage.Size = new System.Drawing.Size(929, 487);
			this.toolsTabPage.TabIndex = 0;
			this.toolsTabPage.Text = "Toolbox";
			this.toolsTabPage.UseVisualStyleBackColor = true;
			// 
			// toolboxHelpText
			// 
			this.toolboxHelpText.AutoSize = true;
			this.toolboxHelpText.Location = new System.Drawing.Point(1, 5);
			this.toolboxHelpText.Name = "toolboxHelpText";
			this.toolboxHelpText.Size = new System.Drawing.Size(35, 13);
			this.toolboxHelpText.TabIndex = 19;
			this.toolboxHelpText.Text = "label1";
			// 
			// stateMachineSettingsBtn
			// 
			this.stateMachineSettingsBtn.BackColor = System.Drawing.SystemColors.ControlDark;
			this.stateMachineSettingsBtn.FlatAppearance.BorderSize = 0;
			this.stateMachineSettingsBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.stateMachineSettingsBtn.Location = new System.Drawing.Point(0, 29);
			this.stateMachineSettingsBtn.Name = "stateMachineSettingsBtn";
			this.stateMachineSettingsBtn.Size = new System.Drawing.Size(173, 23);
			this.stateMachineSettingsBtn.TabIndex = 17;
			this.stateMachineSettingsBtn.Text = "State Machine Settings";
			this.stateMachineSettingsBtn.UseVisualStyleBackColor = false;
			this.stateMachineSettingsBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// delStateBtn
			// 
			this.delStateBtn.Location = new System.Drawing.Point(0, 95);
			this.delStateBtn.Name = "delStateBtn";
			this.delStateBtn.Size = new System.Drawing.Size(173, 23);
			this.delStateBtn.TabIndex = 2;
			this.delStateBtn.Text = "Delete State";
			this.delStateBtn.UseVisualStyleBackColor = true;
			this.delStateBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// addTransitionBtn
			// 
			this.addTransitionBtn.Enabled = false;
			this.addTransitionBtn.Location = new System.Drawing.Point(0, 134);
			this.addTransitionBtn.Name = "addTransitionBtn";
			this.addTransitionBtn.Size = new System.Drawing.Size(173, 23);
			this.addTransitionBtn.TabIndex = 4;
			this.addTransitionBtn.Text = "Add Transition";
			this.addTransitionBtn.UseVisualStyleBackColor = true;
			this.addTransitionBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// addLoopbackBtn
			// 
			this.addLoopbackBtn.Location = new System.Drawing.Point(0, 161);
			this.addLoopbackBtn.Name = "addLoopbackBtn";
			this.addLoopbackBtn.Size = new System.Drawing.Size(173, 23);
			this.addLoopbackBtn.TabIndex = 14;
			this.addLoopbackBtn.Text = "Add Loopback";
			this.addLoopbackBtn.UseVisualStyleBackColor = true;
			this.addLoopbackBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// reverseTransitionBtn
			// 
			this.reverseTransitionBtn.Enabled = false;
			this.reverseTransitionBtn.Location = new System.Drawing.Point(0, 188);
			this.reverseTransitionBtn.Name = "reverseTransitionBtn";
			this.reverseTransitionBtn.Size = new System.Drawing.Size(173, 23);
			this.reverseTransitionBtn.TabIndex = 5;
			this.reverseTransitionBtn.Text = "Reverse Transition Direction";
			this.reverseTransitionBtn.UseVisualStyleBackColor = true;
			this.reverseTransitionBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// deleteTransitionBtn
			// 
			this.deleteTransitionBtn.Enabled = false;
			this.deleteTransitionBtn.Location = new System.Drawing.Point(0, 215);
			this.deleteTransitionBtn.Name = "deleteTransitionBtn";
			this.deleteTransitionBtn.Size = new System.Drawing.Size(173, 23);
			this.deleteTransitionBtn.TabIndex = 6;
			this.deleteTransitionBtn.Text = "Delete Transition";
			this.deleteTransitionBtn.UseVisualStyleBackColor = true;
			this.deleteTransitionBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
			// 
			// stateMachineHelpBtn
			// 
			this.stateMachineHelpBtn.Location = new System.Drawing.Point(0, 320);
			this.stateMachineHelpBtn.Name = "stateMachineHelpBtn";
			this.stateMachineHelpBtn.Size = new System.Drawing.Size(173, 23);
			this.stateMachineHelpBtn.TabIndex = 18;
			this.stateMachineHelpBtn.Text = "State Machine Help";
			this.stateMachineHelpBtn.UseVisualStyleBackColor = true;
			this.stateMachineHelpBtn.Click += new System.EventHandler(this.OpenHelp);
			// 
			// undoLogTextBox
			// 
			this.undoLogTextBox.Location = new System.Drawing.Point(0, 388);
			this.undoLogTextBox.Multiline = true;
			this.undoLogTextBox.Name = "undoLogTextBox";
			this.undoLogTextBox.Size = new System.Drawing.Size(169, 55);
			this.undoLogTextBox.TabIndex = 16;
			// 
			// projectTabPage
			// 
			this.projectTabPage.Controls.Add(this.projectTreeView);
			this.projectTabPage.Location = new System.Drawing.Point(4, 22);
			this.projectTabPage.Name = "projectTabPage";
			this.projectTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.projectTabPage.Size = new System.Drawing.Size(929, 487);
			this.projectTabPage.TabIndex = 1;
			this.projectTabPage.Text = "Project";
			this.projectTabPage.UseVisualStyleBackColor = true;
			// 
			// projectTreeView
			// 
			this.projectTreeView.AllowDrop = true;
			this.projectTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.projectTreeView.BackColor = System.Drawing.Color.White;
			this.projectTreeView.ContextMenuStrip = this.ProjectPopupMenu;
			this.projectTreeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.projectTreeView.HideSelection = false;
			this.projectTreeView.ImageIndex = 0;
			this.projectTreeView.ImageList = this.ProjectImageList;
			this.projectTreeView.Location = new System.Drawing.Point(3, 3);
			this.projectTreeView.Name = "projectTreeView";
			treeNode1.Name = "Node0";
			treeNode1.Text = "Node0";
			this.projectTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
						treeNode1});
			this.projectTreeView.SelectedImageIndex = 2;
			this.projectTreeView.ShowNodeToolTips = true;
			this.projectTreeView.Size = new System.Drawing.Size(926, 488);
			this.projectTreeView.TabIndex = 0;
			this.projectTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ProjectTreeView_NodeMouseClick);
			// 
			// buildOutputTabPage
			// 
			this.buildOutputTabPage.Controls.Add(this.buildOutputTextBox);
			this.buildOutputTabPage.Location = new System.Drawing.Point(4, 22);
			this.buildOutputTabPage.Name = "buildOutputTabPage";
			this.buildOutputTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.buildOutputTabPage.Size = new System.Drawing.Size(929, 487);
			this.buildOutputTabPage.TabIndex = 2;
			this.buildOutputTabPage.Text = "Output";
			this.buildOutputTabPage.ToolTipText = "Output from the Build, Parsing of Vector, Script, etc Files";
			this.buildOutputTabPage.UseVisualStyleBackColor = true;
			// 
			// buildOutputTextBox
			// 
			this.buildOutputTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.buildOutputTextBox.ContextMenuStrip = this.DefaultPopupMenu;
			this.buildOutputTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buildOutputTextBox.HideSelection = false;
			this.buildOutputTextBox.Location = new System.Drawing.Point(0, 3);
			this.buildOutputTextBox.Multiline = true;
			this.buildOutputTextBox.Name = "buildOutputTextBox";
			this.buildOutputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.buildOutputTextBox.Size = new System.Drawing.Size(929, 488);
			this.buildOutputTextBox.TabIndex = 0;
			this.buildOutputTextBox.WordWrap = false;
			// 
			// watchTabPage
			//
			this.watchTabPage.Location = new System.Drawing.Point(4, 22);
			this.watchTabPage.Name = "watchTabPage";
			this.watchTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.watchTabPage.Size = new System.Drawing.Size(929, 487);
			this.watchTabPage.TabIndex = 3;
			this.watchTabPage.Text = "Watch";
			this.watchTabPage.ToolTipText = "Global, local, and channel from windows";
			this.watchTabPage.UseVisualStyleBackColor = true;
			//
			// breakpointsTabPage
			//
			this.breakpointsTabPage.Location = new System.Drawing.Point(4, 22);
			this.breakpointsTabPage.Name = "breakpointsTabPage";
			this.breakpointsTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.breakpointsTabPage.Size = new System.Drawing.Size(929, 487);
			this.breakpointsTabPage.TabIndex = 4;
			this.breakpointsTabPage.Text = "Breakpoints";
			this.breakpointsTabPage.ToolTipText = "Displays all breakpoints and allows advanced configuration";
			this.breakpointsTabPage.UseVisualStyleBackColor = true;
			//
			// channelFrameWindowPopupMenu
			//
			this.channelFrameWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.nativeDisplayToolStripMenuItem1,
						this.decimalDisplayToolStripMenuItem1,
						this.hexDisplayToolStripMenuItem1,
						this.toolStripSeparator102,
						this.addChannelFrameVariableAsWaveformMenuItem,
						this.viewChanFrameVarInMemWinMenuItem,
						this.bookmarkChanFrameVarInMemWinMenuItem,
						this.toolStripSeparator34,
						this.nativeDisplayAllToolStripMenuItem1,
						this.decimalDisplayallToolStripMenuItem1,
						this.hexDisplayallToolStripMenuItem1,
						this.toolStripSeparator40,
						this.resetColumnsToolStripMenuItem1,
						this.closeToolStripMenuItem2,
						this.toolStripSeparator23,
						this.occupyWorkshopToolStripMenuItemCFW,
						this.floatOrDockToolStripMenuItemCFW});
			this.channelFrameWindowPopupMenu.Name = "channelFrameWindowPopupMenu";
			this.channelFrameWindowPopupMenu.Size = new System.Drawing.Size(269, 314);
			this.channelFrameWindowPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening );
			// 
			// nativeDisplayToolStripMenuItem1
			// 
			this.nativeDisplayToolStripMenuItem1.Name = "nativeDisplayToolStripMenuItem1";
			this.nativeDisplayToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.nativeDisplayToolStripMenuItem1.Text = "Native Display";
			this.nativeDisplayToolStripMenuItem1.ToolTipText = "Display the value in the native format, as determined by the underlying type";
			// 
			// decimalDisplayToolStripMenuItem1
			// 
			this.decimalDisplayToolStripMenuItem1.Name = "decimalDisplayToolStripMenuItem1";
			this.decimalDisplayToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.decimalDisplayToolStripMenuItem1.Text = "Decimal Display";
			this.decimalDisplayToolStripMenuItem1.ToolTipText = "Display the value in decimal format";
			// 
			// hexDisplayToolStripMenuItem1
			// 
			this.hexDisplayToolStripMenuItem1.Name = "hexDisplayToolStripMenuItem1";
			this.hexDisplayToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.hexDisplayToolStripMenuItem1.Text = "Hex Display";
			this.hexDisplayToolStripMenuItem1.ToolTipText = "Display the value in hexadecimal format";
			// 
			// toolStripSeparator102
			// 
			this.toolStripSeparator102.Name = "toolStripSeparator102";
			this.toolStripSeparator102.Size = new System.Drawing.Size(265, 6);
			// 
			// addChannelFrameVariableAsWaveformMenuItem
			// 
			this.addChannelFrameVariableAsWaveformMenuItem.Name = "addChannelFrameVariableAsWaveformMenuItem";
			this.addChannelFrameVariableAsWaveformMenuItem.Size = new System.Drawing.Size(268, 22);
			this.addChannelFrameVariableAsWaveformMenuItem.Text = "Add_Variable_To_Waveform_Window";
			this.addChannelFrameVariableAsWaveformMenuItem.ToolTipText = "Add this variable to the list of discrete nodes that can displayed in the wavefor" +
			    "m window";
			// 
			// viewChanFrameVarInMemWinMenuItem
			// 
			this.viewChanFrameVarInMemWinMenuItem.Name = "viewChanFrameVarInMemWinMenuItem";
			this.viewChanFrameVarInMemWinMenuItem.Size = new System.Drawing.Size(268, 22);
			this.viewChanFrameVarInMemWinMenuItem.Text = "view_var_text";
			this.viewChanFrameVarInMemWinMenuItem.ToolTipText = "view_var_tool_tip";
			// 
			// bookmarkChanFrameVarInMemWinMenuItem
			// 
			this.bookmarkChanFrameVarInMemWinMenuItem.Name = "bookmarkChanFrameVarInMemWinMenuItem";
			this.bookmarkChanFrameVarInMemWinMenuItem.Size = new System.Drawing.Size(268, 22);
			this.bookmarkChanFrameVarInMemWinMenuItem.Text = "bookmark_var_text";
			this.bookmarkChanFrameVarInMemWinMenuItem.ToolTipText = "bookmark_var_tool_tip";
			// 
			// toolStripSeparator34
			// 
			this.toolStripSeparator34.Name = "toolStripSeparator34";
			this.toolStripSeparator34.Size = new System.Drawing.Size(265, 6);
			// 
			// nativeDisplayAllToolStripMenuItem1
			// 
			this.nativeDisplayAllToolStripMenuItem1.Name = "nativeDisplayAllToolStripMenuItem1";
			this.nativeDisplayAllToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.nativeDisplayAllToolStripMenuItem1.Text = "Native Display (all)";
			this.nativeDisplayAllToolStripMenuItem1.ToolTipText = "Display all values in the native format, as determined by the underlying type";
			// 
			// decimalDisplayallToolStripMenuItem1
			// 
			this.decimalDisplayallToolStripMenuItem1.Name = "decimalDisplayallToolStripMenuItem1";
			this.decimalDisplayallToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.decimalDisplayallToolStripMenuItem1.Text = "Decimal Display (all)";
			this.decimalDisplayallToolStripMenuItem1.ToolTipText = "Display all values in decimal format";
			// 
			// hexDisplayallToolStripMenuItem1
			// 
			this.hexDisplayallToolStripMenuItem1.Name = "hexDisplayallToolStripMenuItem1";
			this.hexDisplayallToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.hexDisplayallToolStripMenuItem1.Text = "Hex Display (all)";
			this.hexDisplayallToolStripMenuItem1.ToolTipText = "Display all values in hexadecimal format";
			// 
			// toolStripSeparator40
			// 
			this.toolStripSeparator40.Name = "toolStripSeparator40";
			this.toolStripSeparator40.Size = new System.Drawing.Size(265, 6);
			// 
			// resetColumnsToolStripMenuItem1
			// 
			this.resetColumnsToolStripMenuItem1.Name = "resetColumnsToolStripMenuItem1";
			this.resetColumnsToolStripMenuItem1.Size = new System.Drawing.Size(268, 22);
			this.resetColumnsToolStripMenuItem1.Text = "Reset Columns";
			this.resetColumnsToolStripMenuItem1.ToolTipText = "Reset column widths to inital values";
			// 
			// closeToolStripMenuItem2
			// 
			this.closeToolStripMenuItem2.Name = "closeToolStripMenuItem2";
			this.closeToolStripMenuItem2.Size = new System.Drawing.Size(268, 22);
			this.closeToolStripMenuItem2.Text = "Close";
			this.closeToolStripMenuItem2.ToolTipText = "Close this channel frame window";
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(265, 6);
			// 
			// occupyWorkshopToolStripMenuItem
			// 
			this.occupyWorkshopToolStripMenuItemCFW.Name = "occupyWorkshopToolStripMenuItemCFW";
			this.occupyWorkshopToolStripMenuItemCFW.Size = new System.Drawing.Size(268, 22);
			this.occupyWorkshopToolStripMenuItemCFW.Text = "occupy_workshop_text";
			this.occupyWorkshopToolStripMenuItemCFW.ToolTipText = "occupy_workshop_tooltip";
			this.occupyWorkshopToolStripMenuItemCFW.Click += new System.EventHandler(this.OccupyMenuItemClick);
			// 
			// floatOrDockToolStripMenuItem
			// 
			this.floatOrDockToolStripMenuItemCFW.Name = "floatOrDockToolStripMenuItemCFW";
			this.floatOrDockToolStripMenuItemCFW.Size = new System.Drawing.Size(268, 22);
			this.floatOrDockToolStripMenuItemCFW.Text = "float_or_dock";
			this.floatOrDockToolStripMenuItemCFW.ToolTipText = "float_or_dock";
			this.floatOrDockToolStripMenuItemCFW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
			// 
			// memoryWindowPopupMenu
			// 
			this.memoryWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.scrollToAddressToolStripMenuItem,
						this.toolStripSeparator49,
						this.toggleBookmarkMemWinPopupMenuItem,
						this.nextBookmarkMemWinPopupMenuItem,
						this.deleteAllBookmarksMemWinPopupMenuItem,
						this.toolStripSeparator48,
						this.dataSizeToolStripMenuItem,
						this.spaceToolStripMenuItem,
						this.addressingToolStripMenuItem,
						this.toggleTextPopopMenuItem,
						this.toolStripSeparator45,
						this.copyToolStripMenuItem,
						this.pasteToolStripMenuItem,
						this.toolStripSeparator47,
						this.occupyWorkshopToolStripMenuItemMWW,
						this.floatOrDockToolStripMenuItemMWW,
						this.closeToolStripMenuItem8});
			this.memoryWindowPopupMenu.Name = "memoryWindowPopupMenu";
			this.memoryWindowPopupMenu.Size = new System.Drawing.Size(251, 314);
			this.memoryWindowPopupMenu.Opening += new CancelEventHandler(this.UniversalPopupMenuOpening);
			// 
			// scrollToAddressToolStripMenuItem
			// 
			this.scrollToAddressToolStripMenuItem.Name = "scrollToAddressToolStripMenuItem";
			this.scrollToAddressToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.scrollToAddressToolStripMenuItem.Text = "Scroll to Address ...";
			this.scrollToAddressToolStripMenuItem.ToolTipText = "Open a dialog to enter an address to which to scroll into view";
			// 
			// toolStripSeparator49
			// 
			this.toolStripSeparator49.Name = "toolStripSeparator49";
			this.toolStripSeparator49.Size = new System.Drawing.Size(247, 6);
			// 
			// toggleBookmarkMemWinPopupMenuItem
			// 
			this.toggleBookmarkMemWinPopupMenuItem.Image = DevTool.Properties.Resources.SidebarBookmark;
			this.toggleBookmarkMemWinPopupMenuItem.Name = "toggleBookmarkMemWinPopupMenuItem";
			this.toggleBookmarkMemWinPopupMenuItem.ShortcutKeys = Keys.Control | Keys.K;
			this.toggleBookmarkMemWinPopupMenuItem.Size = new System.Drawing.Size(250, 22);
			this.toggleBookmarkMemWinPopupMenuItem.Text = "Toggle Bookmark";
			this.toggleBookmarkMemWinPopupMenuItem.ToolTipText = "Toggle a bookmark at the cursor's address between \'On\' and \'Off\'";
			// 
			// nextBookmarkMemWinPopupMenuItem
			// 
			this.nextBookmarkMemWinPopupMenuItem.Name = "nextBookmarkMemWinPopupMenuItem";
			this.nextBookmarkMemWinPopupMenuItem.ShortcutKeys = Keys.Control | Keys.J;
			this.nextBookmarkMemWinPopupMenuItem.Size = new System.Drawing.Size(250, 22);
			this.nextBookmarkMemWinPopupMenuItem.Text = "Goto Next Bookmark";
			this.nextBookmarkMemWinPopupMenuItem.ToolTipText = "Scroll the memory window to the next bookmarked location";
			// 
			// deleteAllBookmarksMemWinPopupMenuItem
			// 
			this.deleteAllBookmarksMemWinPopupMenuItem.Name = "deleteAllBookmarksMemWinPopupMenuItem";
			this.deleteAllBookmarksMemWinPopupMenuItem.ShortcutKeys = Keys.Control | Keys.Alt | Keys.K;
			this.deleteAllBookmarksMemWinPopupMenuItem.Size = new System.Drawing.Size(250, 22);
			this.deleteAllBookmarksMemWinPopupMenuItem.Text = "Delete All Bookmarks";
			this.deleteAllBookmarksMemWinPopupMenuItem.ToolTipText = "Delete all the poor bookmarks leaving them wondering, \'if I had been a source cod" +
			    "e bookmark instead of a memory window bookmark would I still exist?\'";
			// 
			// toolStripSeparator48
			// 
			this.toolStripSeparator48.Name = "toolStripSeparator48";
			this.toolStripSeparator48.Size = new System.Drawing.Size(247, 6);
			// 
			// dataSizeToolStripMenuItem
			// 
			this.dataSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this._8bitsPerWordMemWinMenuItem,
						this._16bitsPerWordMemWinMenuItem,
						this._32bitsPerWordMemWinMenuItem});
			this.dataSizeToolStripMenuItem.Name = "dataSizeToolStripMenuItem";
			this.dataSizeToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.dataSizeToolStripMenuItem.Text = "Data Size";
			// 
			// _8bitsPerWordMemWinMenuItem
			// 
			this._8bitsPerWordMemWinMenuItem.Name = "_8bitsPerWordMemWinMenuItem";
			this._8bitsPerWordMemWinMenuItem.Size = new System.Drawing.Size(167, 22);
			this._8bitsPerWordMemWinMenuItem.Text = "8 Bit Data Words";
			this._8bitsPerWordMemWinMenuItem.ToolTipText = "Set each data word to display 1 byte (8 bits)";
			// 
			// _16bitsPerWordMemWinMenuItem
			// 
			this._16bitsPerWordMemWinMenuItem.Name = "_16bitsPerWordMemWinMenuItem";
			this._16bitsPerWordMemWinMenuItem.Size = new System.Drawing.Size(167, 22);
			this._16bitsPerWordMemWinMenuItem.Text = "16 Bit Data Words";
			this._16bitsPerWordMemWinMenuItem.ToolTipText = "Set each data word to display 2 byts (16 bits)";
			// 
			// _32bitsPerWordMemWinMenuItem
			// 
			this._32bitsPerWordMemWinMenuItem.Name = "_32bitsPerWordMemWinMenuItem";
			this._32bitsPerWordMemWinMenuItem.Size = new System.Drawing.Size(167, 22);
			this._32bitsPerWordMemWinMenuItem.Text = "32 Bit Data Words";
			this._32bitsPerWordMemWinMenuItem.ToolTipText = "Set each data word to display 4 bytes (32 bits)";
			// 
			// spaceToolStripMenuItem
			// 
			this.spaceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.fc0PopupMenuItem,
						this.fc1PopupMenuItem,
						this.fc2PopupMenuItem,
						this.fc3PopupMenuItem,
						this.fc4PopupMenuItem,
						this.fc5PopupMenuItem,
						this.fc6PopupMenuItem,
						this.fc7PopupMenuItem});
			this.spaceToolStripMenuItem.Name = "spaceToolStripMenuItem";
			this.spaceToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.spaceToolStripMenuItem.Text = "Space";
			// 
			// fc0PopupMenuItem
			// 
			this.fc0PopupMenuItem.Name = "fc0PopupMenuItem";
			this.fc0PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc0PopupMenuItem.Tag = "0";
			this.fc0PopupMenuItem.Text = "fc0";
			// 
			// fc1PopupMenuItem
			// 
			this.fc1PopupMenuItem.Name = "fc1PopupMenuItem";
			this.fc1PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc1PopupMenuItem.Tag = "1";
			this.fc1PopupMenuItem.Text = "fc1";
			// 
			// fc2PopupMenuItem
			// 
			this.fc2PopupMenuItem.Name = "fc2PopupMenuItem";
			this.fc2PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc2PopupMenuItem.Tag = "2";
			this.fc2PopupMenuItem.Text = "fc2";
			// 
			// fc3PopupMenuItem
			// 
			this.fc3PopupMenuItem.Name = "fc3PopupMenuItem";
			this.fc3PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc3PopupMenuItem.Tag = "3";
			this.fc3PopupMenuItem.Text = "fc3";
			// 
			// fc4PopupMenuItem
			// 
			this.fc4PopupMenuItem.Name = "fc4PopupMenuItem";
			this.fc4PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc4PopupMenuItem.Tag = "4";
			this.fc4PopupMenuItem.Text = "fc4";
			// 
			// fc5PopupMenuItem
			// 
			this.fc5PopupMenuItem.Name = "fc5PopupMenuItem";
			this.fc5PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc5PopupMenuItem.Tag = "5";
			this.fc5PopupMenuItem.Text = "fc5";
			// 
			// fc6PopupMenuItem
			// 
			this.fc6PopupMenuItem.Name = "fc6PopupMenuItem";
			this.fc6PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc6PopupMenuItem.Tag = "6";
			this.fc6PopupMenuItem.Text = "fc6";
			// 
			// fc7PopupMenuItem
			// 
			this.fc7PopupMenuItem.Name = "fc7PopupMenuItem";
			this.fc7PopupMenuItem.Size = new System.Drawing.Size(90, 22);
			this.fc7PopupMenuItem.Tag = "7";
			this.fc7PopupMenuItem.Text = "fc7";
			// 
			// addressingToolStripMenuItem
			// 
			this.addressingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
						this.byteAddressingMemWinMenuItem,
						this.wordAddressingMemWinMenuItem,
						this.quadWordAddressingMemWinMenuItem});
			this.addressingToolStripMenuItem.Name = "addressingToolStripMenuItem";
			this.addressingToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
			this.addressingToolStripMenuItem.Text = "Addressing";
			// 
			// byteAddressingMemWinMenuItem
			// 
			this.byteAddressingMemWinMenuItem.Name = "byteAddressingMemWinMenuItem";
			this.byteAddressingMemWinMenuItem.Size = new System.Drawing.Size(165, 22);
			this.byteAddressingMemWinMenuItem.Text = "Byte Addressing";
			this.byteAddressingMemWinMenuItem.ToolTipText = "Use standard byte addressing such each address lsb represents 1 byte";
			// 
			// wordAddressingMemWinMenuItem
			// 
			this.wordAddressingMemWinMenuItem.Name = "wordAddressingMemWinMenuItem";
		}
    }
}

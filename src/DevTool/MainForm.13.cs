/*
 * Menus share handlers: OccupyMenuItemClick, FloatOrDockMenuItemClick and
 * UniversalPopupMenuOpening serve several views, and every register-view item goes to
 * RegisterWindowPopupMenu_Click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DevTool.Properties;
using Resources = DevTool.Properties.Resources;
using System.Drawing.Drawing2D;

namespace DevTool
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Custom code
        /// <summary>
        /// The closing ResumeLayout and PerformLayout calls must stay last, so that layout runs
        /// once after every property is set.
        /// </summary>
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            // 
            // wordAddressingMemWinMenuItem
            // 
            this.wordAddressingMemWinMenuItem.Size = new System.Drawing.Size(165, 22);
            this.wordAddressingMemWinMenuItem.Text = "Word Addressing";
            this.wordAddressingMemWinMenuItem.ToolTipText = "Use word indexed addressing such each address lsb represents 2 bytes";
            // 
            // quadWordAddressingMemWinMenuItem
            // 
            this.quadWordAddressingMemWinMenuItem.Name = "quadWordAddressingMemWinMenuItem";
            this.quadWordAddressingMemWinMenuItem.Size = new System.Drawing.Size(165, 22);
            this.quadWordAddressingMemWinMenuItem.Text = "Quad Addressing";
            this.quadWordAddressingMemWinMenuItem.ToolTipText = "Use quad indexed addressing such each address lsb represents 4 bytes";
            // 
            // toggleTextPopopMenuItem
            // 
            this.toggleTextPopopMenuItem.Name = "toggleTextPopopMenuItem";
            this.toggleTextPopopMenuItem.Size = new System.Drawing.Size(250, 22);
            this.toggleTextPopopMenuItem.Text = "Toggle Text";
            this.toggleTextPopopMenuItem.ToolTipText = "Toggles the display of the text between 'Visible' and 'Hidden'";
            // 
            // toolStripSeparator45
            // 
            this.toolStripSeparator45.Name = "toolStripSeparator45";
            this.toolStripSeparator45.Size = new System.Drawing.Size(247, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::DevTool.Properties.Resources.CopyHS;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.ToolTipText = "Copy the contents of one or more memory locations into the Windows\' clipboard";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::DevTool.Properties.Resources.PasteHS;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.ToolTipText = "paste_data";
            // 
            // toolStripSeparator47
            // 
            this.toolStripSeparator47.Name = "toolStripSeparator47";
            this.toolStripSeparator47.Size = new System.Drawing.Size(247, 6);
            // 
            // occupyWorkshopToolStripMenuItemMWW
            // 
            this.occupyWorkshopToolStripMenuItemMWW.Name = "occupyWorkshopToolStripMenuItemMWW";
            this.occupyWorkshopToolStripMenuItemMWW.Size = new System.Drawing.Size(250, 22);
            this.occupyWorkshopToolStripMenuItemMWW.Text = "occupy_workshop_text";
            this.occupyWorkshopToolStripMenuItemMWW.Click += new System.EventHandler(this.OccupyMenuItemClick);
            // 
            // floatOrDockToolStripMenuItemMWW
            // 
            this.floatOrDockToolStripMenuItemMWW.Name = "floatOrDockToolStripMenuItemMWW";
            this.floatOrDockToolStripMenuItemMWW.Size = new System.Drawing.Size(250, 22);
            this.floatOrDockToolStripMenuItemMWW.Text = "float_or_dock";
            this.floatOrDockToolStripMenuItemMWW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
            // 
            // closeToolStripMenuItem8
            // 
            this.closeToolStripMenuItem8.Name = "closeToolStripMenuItem8";
            this.closeToolStripMenuItem8.Size = new System.Drawing.Size(250, 22);
            this.closeToolStripMenuItem8.Text = "Close";
            this.closeToolStripMenuItem8.ToolTipText = "Close this \'Memory\' window";
            this.closeToolStripMenuItem8.Click += new System.EventHandler(this.CloseToolStripMenuItem3_Click);
            // 
            // BkpntWindowPopupMenu
            // 
            this.BkpntWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disableBkpntToolStripMenuItem,
            this.restartBkpntToolStripMenuItem,
            this.toolStripSeparator50,
            this.createNewBkpntToolStripMenuItem,
            this.addConditionBkpntToolStripMenuItem,
            this.modifyBkpntToolStripMenuItem,
            this.combineBkpntToolStripMenuItem,
            this.separateBkpntToolStripMenuItem,
            this.toolStripSeparator51,
            this.cutBkpntToolStripMenuItem,
            this.copyBkpntToolStripMenuItem,
            this.pasteBkpntToolStripMenuItem});
            this.BkpntWindowPopupMenu.Name = "contextMenuStrip1";
            this.BkpntWindowPopupMenu.Size = new System.Drawing.Size(189, 236);
            // 
            // disableBkpntToolStripMenuItem
            // 
            this.disableBkpntToolStripMenuItem.Name = "disableBkpntToolStripMenuItem";
            this.disableBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.disableBkpntToolStripMenuItem.Text = "Disable";
             // 
            // restartBkpntToolStripMenuItem
            // 
            this.restartBkpntToolStripMenuItem.Name = "restartBkpntToolStripMenuItem";
            this.restartBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.restartBkpntToolStripMenuItem.Text = "Restart";
             // 
            // toolStripSeparator50
            // 
            this.toolStripSeparator50.Name = "toolStripSeparator50";
            this.toolStripSeparator50.Size = new System.Drawing.Size(185, 6);
            // 
            // createNewBkpntToolStripMenuItem
            // 
            this.createNewBkpntToolStripMenuItem.Name = "createNewBkpntToolStripMenuItem";
            this.createNewBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.createNewBkpntToolStripMenuItem.Text = "Create New ...";
            // 
            // addConditionBkpntToolStripMenuItem
            // 
            this.addConditionBkpntToolStripMenuItem.Name = "addConditionBkpntToolStripMenuItem";
            this.addConditionBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.addConditionBkpntToolStripMenuItem.Text = "Add Condition ...";
            // 
            // modifyBkpntToolStripMenuItem
            // 
            this.modifyBkpntToolStripMenuItem.Name = "modifyBkpntToolStripMenuItem";
            this.modifyBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.modifyBkpntToolStripMenuItem.Text = "Modify ...";
            // 
            // combineBkpntToolStripMenuItem
            // 
            this.combineBkpntToolStripMenuItem.Name = "combineBkpntToolStripMenuItem";
            this.combineBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.combineBkpntToolStripMenuItem.Text = "Combine With Above";
             // 
            // separateBkpntToolStripMenuItem
            // 
            this.separateBkpntToolStripMenuItem.Name = "separateBkpntToolStripMenuItem";
            this.separateBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.separateBkpntToolStripMenuItem.Text = "Separate From Above";
            // 
            // toolStripSeparator51
            // 
            this.toolStripSeparator51.Name = "toolStripSeparator51";
            this.toolStripSeparator51.Size = new System.Drawing.Size(185, 6);
            // 
            // cutBkpntToolStripMenuItem
            // 
            this.cutBkpntToolStripMenuItem.Name = "cutBkpntToolStripMenuItem";
            this.cutBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.cutBkpntToolStripMenuItem.Text = "Cut";
             // 
            // copyBkpntToolStripMenuItem
            // 
            this.copyBkpntToolStripMenuItem.Name = "copyBkpntToolStripMenuItem";
            this.copyBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.copyBkpntToolStripMenuItem.Text = "Copy";
             // 
            // pasteBkpntToolStripMenuItem
            // 
            this.pasteBkpntToolStripMenuItem.Name = "pasteBkpntToolStripMenuItem";
            this.pasteBkpntToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.pasteBkpntToolStripMenuItem.Text = "Paste";
             // 
            // traceWindowPopupMenu
            // 
            this.traceWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toggleBookmarkTraceWinPopupMenuItem,
            this.nextBookmarkTraceWinPopupMenuItem,
            this.deleteAllBookmarksTraceWinPopupMenuItem,
            this.toolStripSeparator52,
            this.ReRunToThisTracePopupMenuItem,
            this.ReRunToThreadStartPopupMenuItem,
            this.ReRunToWCThreadPopupMenuItem,
            this.MoveWaveformWindowLeftCursorItem,
            this.MoveWaveformWindowRightCursorItem,
            this.toolStripSeparator53,
            this.selectAllTracePopupMenuItem,
            this.copyTracePopupMenuItem,
            this.writeToFileTracePopupMenuItem,
            this.copyFlyoverTextPopupMenuItem,
            this.toolStripSeparator54,
            this.viewInMemoryWindowPopupMenuItem,
            this.toolStripSeparator55,
            this.occupyWorkshopToolStripMenuItemTRC,
            this.floatOrDockToolStripMenuItemTRC,
            this.closeToolStripMenuItem27});
            this.traceWindowPopupMenu.Name = "memoryWindowPopupMenu";
            this.traceWindowPopupMenu.Size = new System.Drawing.Size(251, 380);
            this.traceWindowPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
            // 
            // toggleBookmarkTraceWinPopupMenuItem
            // 
            this.toggleBookmarkTraceWinPopupMenuItem.Image = global::DevTool.Properties.Resources.SidebarBookmark;
            this.toggleBookmarkTraceWinPopupMenuItem.Name = "toggleBookmarkTraceWinPopupMenuItem";
            this.toggleBookmarkTraceWinPopupMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.K;
            this.toggleBookmarkTraceWinPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.toggleBookmarkTraceWinPopupMenuItem.Text = "Toggle Bookmark";
            this.toggleBookmarkTraceWinPopupMenuItem.ToolTipText = "Toggle a bookmark between \'On\' and \'Off\'";
             // 
            // nextBookmarkTraceWinPopupMenuItem
            // 
            this.nextBookmarkTraceWinPopupMenuItem.Name = "nextBookmarkTraceWinPopupMenuItem";
            this.nextBookmarkTraceWinPopupMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J;
            this.nextBookmarkTraceWinPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.nextBookmarkTraceWinPopupMenuItem.Text = "Goto Next Bookmark";
            this.nextBookmarkTraceWinPopupMenuItem.ToolTipText = "Scroll the memory window to the next bookmarked location";
            // 
            // deleteAllBookmarksTraceWinPopupMenuItem
            // 
            this.deleteAllBookmarksTraceWinPopupMenuItem.Name = "deleteAllBookmarksTraceWinPopupMenuItem";
            this.deleteAllBookmarksTraceWinPopupMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | (System.Windows.Forms.Keys.K | System.Windows.Forms.Keys.Control)|System.Windows.Forms.Keys.Alt;
            this.deleteAllBookmarksTraceWinPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.deleteAllBookmarksTraceWinPopupMenuItem.Text = "Delete All Bookmarks";
            this.deleteAllBookmarksTraceWinPopupMenuItem.ToolTipText = "Delete all the poor bookmarks leaving them wondering, \'if I had been a source cod" +
    "e bookmark instead of a memory window bookmark would I still exist?\'";
             // 
            // toolStripSeparator52
            // 
            this.toolStripSeparator52.Name = "toolStripSeparator52";
            this.toolStripSeparator52.Size = new System.Drawing.Size(247, 6);
            // 
            // ReRunToThisTracePopupMenuItem
            // 
            this.ReRunToThisTracePopupMenuItem.Name = "ReRunToThisTracePopupMenuItem";
            this.ReRunToThisTracePopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.ReRunToThisTracePopupMenuItem.Text = "Re-Run to Here";
            this.ReRunToThisTracePopupMenuItem.ToolTipText = "Resets the simulation and then run until the time of this log";
             // 
            // ReRunToThreadStartPopupMenuItem
            // 
            this.ReRunToThreadStartPopupMenuItem.Name = "ReRunToThreadStartPopupMenuItem";
            this.ReRunToThreadStartPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.ReRunToThreadStartPopupMenuItem.Text = "Re-Run to Thread Start";
            this.ReRunToThreadStartPopupMenuItem.ToolTipText = "Resets the simulation and then run until the start of this log\'s thread";
            // 
            // ReRunToWCThreadPopupMenuItem
            // 
            this.ReRunToWCThreadPopupMenuItem.Name = "ReRunToWCThreadPopupMenuItem";
            this.ReRunToWCThreadPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.ReRunToWCThreadPopupMenuItem.Text = "Re-Run to WC Thread";
            this.ReRunToWCThreadPopupMenuItem.ToolTipText = "re_run_to_wc_thread";
             // 
            // MoveWaveformWindowLeftCursorItem
            // 
            this.MoveWaveformWindowLeftCursorItem.Name = "MoveWaveformWindowLeftCursorItem";
            this.MoveWaveformWindowLeftCursorItem.Size = new System.Drawing.Size(250, 22);
            this.MoveWaveformWindowLeftCursorItem.Text = "move_waveform_window_cursor";
            this.MoveWaveformWindowLeftCursorItem.ToolTipText = "move_waveform_window_cursor";
            // 
            // MoveWaveformWindowRightCursorItem
            // 
            this.MoveWaveformWindowRightCursorItem.Name = "MoveWaveformWindowRightCursorItem";
            this.MoveWaveformWindowRightCursorItem.Size = new System.Drawing.Size(250, 22);
            this.MoveWaveformWindowRightCursorItem.Text = "move_waveform_window_cursor";
            this.MoveWaveformWindowRightCursorItem.ToolTipText = "move_waveform_window_cursor";
            // 
            // toolStripSeparator53
            // 
            this.toolStripSeparator53.Name = "toolStripSeparator53";
            this.toolStripSeparator53.Size = new System.Drawing.Size(247, 6);
            // 
            // selectAllTracePopupMenuItem
            // 
            this.selectAllTracePopupMenuItem.Name = "selectAllTracePopupMenuItem";
            this.selectAllTracePopupMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A;
            this.selectAllTracePopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.selectAllTracePopupMenuItem.Text = "Select All";
            this.selectAllTracePopupMenuItem.ToolTipText = "Select all trace logs";
            // 
            // copyTracePopupMenuItem
            // 
            this.copyTracePopupMenuItem.Image = global::DevTool.Properties.Resources.CopyHS;
            this.copyTracePopupMenuItem.Name = "copyTracePopupMenuItem";
            this.copyTracePopupMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
            this.copyTracePopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.copyTracePopupMenuItem.Text = "Copy";
            this.copyTracePopupMenuItem.ToolTipText = "Copy one or lines of trace data into the Windows\' clipboard";
            // 
            // writeToFileTracePopupMenuItem
            // 
            this.writeToFileTracePopupMenuItem.Name = "writeToFileTracePopupMenuItem";
            this.writeToFileTracePopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.writeToFileTracePopupMenuItem.Text = "Write Trace Data to a File ...";
            this.writeToFileTracePopupMenuItem.ToolTipText = "Write the contents (or selection) of this trace window to a file";
             // 
            // copyFlyoverTextPopupMenuItem
            // 
            this.copyFlyoverTextPopupMenuItem.Name = "copyFlyoverTextPopupMenuItem";
            this.copyFlyoverTextPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.copyFlyoverTextPopupMenuItem.Text = "Copy Flyover Text";
            this.copyFlyoverTextPopupMenuItem.ToolTipText = "Copy the \'Flyover Text\' into the Output Window and the Windows\' Clipboard";
            // 
            // toolStripSeparator54
            // 
            this.toolStripSeparator54.Name = "toolStripSeparator54";
            this.toolStripSeparator54.Size = new System.Drawing.Size(247, 6);
            // 
            // viewInMemoryWindowPopupMenuItem
            // 
            this.viewInMemoryWindowPopupMenuItem.Name = "viewInMemoryWindowPopupMenuItem";
            this.viewInMemoryWindowPopupMenuItem.Size = new System.Drawing.Size(250, 22);
            this.viewInMemoryWindowPopupMenuItem.Text = "view_var_tool_tip";
            this.viewInMemoryWindowPopupMenuItem.ToolTipText = "View the Data Read or Data Write address in the memory window";
            // 
            // toolStripSeparator55
            // 
            this.toolStripSeparator55.Name = "toolStripSeparator55";
            this.toolStripSeparator55.Size = new System.Drawing.Size(247, 6);
            // 
            // occupyWorkshopToolStripMenuItemTRC
            // 
            this.occupyWorkshopToolStripMenuItemTRC.Name = "occupyWorkshopToolStripMenuItemTRC";
            this.occupyWorkshopToolStripMenuItemTRC.Size = new System.Drawing.Size(250, 22);
            this.occupyWorkshopToolStripMenuItemTRC.Text = "occupy_workshop_text";
            this.occupyWorkshopToolStripMenuItemTRC.ToolTipText = "occupy_workshop_tooltip";
            this.occupyWorkshopToolStripMenuItemTRC.Click += new System.EventHandler(this.OccupyMenuItemClick);
            // 
            // floatOrDockToolStripMenuItemTRC
            // 
            this.floatOrDockToolStripMenuItemTRC.Name = "floatOrDockToolStripMenuItemTRC";
            this.floatOrDockToolStripMenuItemTRC.Size = new System.Drawing.Size(250, 22);
            this.floatOrDockToolStripMenuItemTRC.Text = "float_or_dock";
            this.floatOrDockToolStripMenuItemTRC.ToolTipText = "float_or_dock";
            this.floatOrDockToolStripMenuItemTRC.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
            // 
            // closeToolStripMenuItem27
            // 
            this.closeToolStripMenuItem27.Name = "closeToolStripMenuItem27";
            this.closeToolStripMenuItem27.Size = new System.Drawing.Size(250, 22);
            this.closeToolStripMenuItem27.Text = "Close";
            this.closeToolStripMenuItem27.ToolTipText = "Close this \'Trace\' window";
            this.closeToolStripMenuItem27.Click += new System.EventHandler(this.CloseWindowClick);
            // 
            // RegisterWindowPopupMenu
            // 
            this.RegisterWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removePopupMenuItem,
            this.cutRwPopupMenuItem,
            this.copyRwPopupMenuItem,
            this.pasteRwPopupMenuItem,
            this.deletePopupMenuItem,
            this.setEnumValuePopupMenuItem,
            this.toolStripSeparator56,
            this.changeWindowNamepupMenuItem,
            this.lineUpColumnsPopupMenuItem,
            this.modePopupMenuItem,
            this.duplicateWindowPopupMenuItem,
            this.createNewWindowPopupMenuItem,
            this.occupyWorkshopToolStripMenuItemREG,
            this.floatOrDockToolStripMenuItemREG,
            this.saveRwPopupMenuItem});
            this.RegisterWindowPopupMenu.Name = "RegisterWindowPopupMenu";
            this.RegisterWindowPopupMenu.Size = new System.Drawing.Size(199, 318);
            this.RegisterWindowPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
            // 
            // removePopupMenuItem
            // 
            this.removePopupMenuItem.Name = "removePopupMenuItem";
            this.removePopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.removePopupMenuItem.Text = "Remove";
            this.removePopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // cutRwPopupMenuItem
            // 
            this.cutRwPopupMenuItem.Image = global::DevTool.Properties.Resources.CutHS;
            this.cutRwPopupMenuItem.Name = "cutRwPopupMenuItem";
            this.cutRwPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.cutRwPopupMenuItem.Text = "Cut";
            this.cutRwPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // copyRwPopupMenuItem
            // 
            this.copyRwPopupMenuItem.Image = global::DevTool.Properties.Resources.CopyHS;
            this.copyRwPopupMenuItem.Name = "copyRwPopupMenuItem";
            this.copyRwPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.copyRwPopupMenuItem.Text = "Copy";
            this.copyRwPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // pasteRwPopupMenuItem
            // 
            this.pasteRwPopupMenuItem.Image = global::DevTool.Properties.Resources.PasteHS;
            this.pasteRwPopupMenuItem.Name = "pasteRwPopupMenuItem";
            this.pasteRwPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.pasteRwPopupMenuItem.Text = "Paste";
            this.pasteRwPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // deletePopupMenuItem
            // 
            this.deletePopupMenuItem.Name = "deletePopupMenuItem";
            this.deletePopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.deletePopupMenuItem.Text = "Delete";
            this.deletePopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // setEnumValuePopupMenuItem
            // 
            this.setEnumValuePopupMenuItem.Name = "setEnumValuePopupMenuItem";
            this.setEnumValuePopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.setEnumValuePopupMenuItem.Text = "Set Value";
            this.setEnumValuePopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // toolStripSeparator56
            // 
            this.toolStripSeparator56.Name = "toolStripSeparator56";
            this.toolStripSeparator56.Size = new System.Drawing.Size(195, 6);
            // 
            // changeWindowNamepupMenuItem
            // 
            this.changeWindowNamepupMenuItem.Name = "changeWindowNamepupMenuItem";
            this.changeWindowNamepupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.changeWindowNamepupMenuItem.Text = "Change Window Name";
            this.changeWindowNamepupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // lineUpColumnsPopupMenuItem
            // 
            this.lineUpColumnsPopupMenuItem.Name = "lineUpColumnsPopupMenuItem";
            this.lineUpColumnsPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.lineUpColumnsPopupMenuItem.Text = "Line Up Columns";
            this.lineUpColumnsPopupMenuItem.ToolTipText = "Lines up the fields with those in the top-selected row";
            this.lineUpColumnsPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // modePopupMenuItem
            // 
            this.modePopupMenuItem.Name = "modePopupMenuItem";
            this.modePopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.modePopupMenuItem.Text = "set_edit_or_build_mode";
            this.modePopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // duplicateWindowPopupMenuItem
            // 
            this.duplicateWindowPopupMenuItem.Name = "duplicateWindowPopupMenuItem";
            this.duplicateWindowPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.duplicateWindowPopupMenuItem.Text = "Duplicate Window";
            this.duplicateWindowPopupMenuItem.ToolTipText = "Create a brand-new User-Defined Window using this window as a starting point";
            this.duplicateWindowPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // createNewWindowPopupMenuItem
            // 
            this.createNewWindowPopupMenuItem.Name = "createNewWindowPopupMenuItem";
            this.createNewWindowPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.createNewWindowPopupMenuItem.Text = "Create New Window";
            this.createNewWindowPopupMenuItem.ToolTipText = "Create a brand new User-Defined window starting from scratch";
            this.createNewWindowPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            // 
            // occupyWorkshopToolStripMenuItemREG
            // 
            this.occupyWorkshopToolStripMenuItemREG.Name = "occupyWorkshopToolStripMenuItemREG";
            this.occupyWorkshopToolStripMenuItemREG.Size = new System.Drawing.Size(198, 22);
            this.occupyWorkshopToolStripMenuItemREG.Text = "occupy_workshop_text";
            this.occupyWorkshopToolStripMenuItemREG.Click += new System.EventHandler(this.OccupyMenuItemClick);
            // 
            // floatOrDockToolStripMenuItemREG
            // 
            this.floatOrDockToolStripMenuItemREG.Name = "floatOrDockToolStripMenuItemREG";
            this.floatOrDockToolStripMenuItemREG.Size = new System.Drawing.Size(198, 22);
            this.floatOrDockToolStripMenuItemREG.Text = "float_or_dock";
            this.floatOrDockToolStripMenuItemREG.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
            // 
            // saveRwPopupMenuItem
            // 
            this.saveRwPopupMenuItem.Image = global::DevTool.Properties.Resources.saveHS;
            this.saveRwPopupMenuItem.Name = "saveRwPopupMenuItem";
            this.saveRwPopupMenuItem.Size = new System.Drawing.Size(198, 22);
            this.saveRwPopupMenuItem.Text = "Save";
            this.saveRwPopupMenuItem.Click += new System.EventHandler(this.RegisterWindowPopupMenu_Click);
            this.toolStripSplitBtnEditContextBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitBtnEditContextBack.Enabled = false;
            this.toolStripSplitBtnEditContextBack.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSplitBtnEditContextBack.Image")));
            this.toolStripSplitBtnEditContextBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSplitBtnEditContextBack.Name = "toolStripSplitBtnEditContextBack";
            this.toolStripSplitBtnEditContextBack.Size = new System.Drawing.Size(32, 23);
            this.toolStripSplitBtnEditContextBack.Text = "toolStripSplitButton1";
            this.toolStripSplitBtnEditContextBack.ToolTipText = "Navigate Backward Editor Context";
            this.toolStripSplitBtnEditContextBack.ButtonClick += new System.EventHandler(this.toolStripSplitBtnEditContextBack_ButtonClick);
            this.toolStripSplitBtnEditContextBack.DropDownOpening += new System.EventHandler(this.toolStripSplitBtnEditContextBack_DropDownOpening);
            this.toolStripSplitBtnEditContextBack.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripSplitBtnEditContextBack_DropDownItemClicked);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(937, 588);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.statusStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MainMenu;
            this.Name = "MainForm";
            this.Text = "BELREZA Development Tool";
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.HandleFormShown);
            this.ResizeBegin += new System.EventHandler(this.MainForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            this.WaveformWindowPopupMenu.ResumeLayout(false);
            this.DefaultPopupMenu.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ProjectPopupMenu.ResumeLayout(false);
            this.WatchWindowPopupMenu.ResumeLayout(false);
            this.SettingsPopupMenu.ResumeLayout(false);
            this.TabControlPopupMenu.ResumeLayout(false);
            this.CircuitWinPopupMenu.ResumeLayout(false);
            this.localVarWindowPopupMenu.ResumeLayout(false);
            this.StateMachinePopupMenu.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.projectTabControl.ResumeLayout(false);
            this.toolsTabPage.ResumeLayout(false);
            this.toolsTabPage.PerformLayout();
            this.projectTabPage.ResumeLayout(false);
            this.buildOutputTabPage.ResumeLayout(false);
            this.buildOutputTabPage.PerformLayout();
            this.channelFrameWindowPopupMenu.ResumeLayout(false);
            this.memoryWindowPopupMenu.ResumeLayout(false);
            this.BkpntWindowPopupMenu.ResumeLayout(false);
            this.traceWindowPopupMenu.ResumeLayout(false);
            this.RegisterWindowPopupMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

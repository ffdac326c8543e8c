using System.ComponentModel;
namespace DevTool
{
	public partial class MainForm
	{
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		
        private void InitializeComponentPart4()
		{
            System.ComponentModel.ComponentResourceManager c_ComponentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

            autoMinMaxCursorsPopupMenuItem.Text = "Auto-Range Cursors";
            autoMinMaxCursorsPopupMenuItem.ToolTipText = "Auto_min_max_cursors";
            //
            // autoMinMaxBufferPopupMenuItem
            // 
            this.autoMinMaxBufferPopupMenuItem.Name = "autoMinMaxBufferPopupMenuItem";
            this.autoMinMaxBufferPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.autoMinMaxBufferPopupMenuItem.Text = "Auto-Range Buffer";
            this.autoMinMaxBufferPopupMenuItem.ToolTipText = "Auto_min_max_buffer";
            // 
            // toolStripSeparator44
            // 
            this.toolStripSeparator44.Name = "toolStripSeparator44";
            this.toolStripSeparator44.Size = new System.Drawing.Size(216, 6);
            // 
            // equalizeHeightsPopupMenuItem
            // 
            this.equalizeHeightsPopupMenuItem.Name = "equalizeHeightsPopupMenuItem";
            this.equalizeHeightsPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.equalizeHeightsPopupMenuItem.Text = "equalize_waveform_heights";
            this.equalizeHeightsPopupMenuItem.ToolTipText = "equalize_waveform_heights_tooltip";
            // 
            // turnWaveformOffPopupMenuItem
            // 
            this.turnWaveformOffPopupMenuItem.Image = global::DevTool.Properties.Resources.WaveformImageOff;
            this.turnWaveformOffPopupMenuItem.Name = "turnWaveformOffPopupMenuItem";
            this.turnWaveformOffPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.turnWaveformOffPopupMenuItem.Text = "Set to 'Off'";
            this.turnWaveformOffPopupMenuItem.ToolTipText = "turn_the_waveform_off";
            // 
            // toolStripSeparator57
            // 
            this.toolStripSeparator57.Name = "toolStripSeparator57";
            this.toolStripSeparator57.Size = new System.Drawing.Size(216, 6);
            // 
            // leftCursorPopupMenuItem
            // 
            this.leftCursorPopupMenuItem.Image = global::DevTool.Properties.Resources.WaveformImageLeftCursor;
            this.leftCursorPopupMenuItem.Name = "leftCursorPopupMenuItem";
            this.leftCursorPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.leftCursorPopupMenuItem.Text = "left_cursor_time";
            this.leftCursorPopupMenuItem.ToolTipText = "left_cursor_time";
            // 
            // contextCursorPopupMenuItem
            // 
            this.contextCursorPopupMenuItem.Image = global::DevTool.Properties.Resources.WaveformImageContextCursor;
            this.contextCursorPopupMenuItem.Name = "contextCursorPopupMenuItem";
            this.contextCursorPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.contextCursorPopupMenuItem.Text = "context_cursor_time";
            this.contextCursorPopupMenuItem.ToolTipText = "context_cursor_time";
            // 
            // rightCursorPopupMenuItem
            // 
            this.rightCursorPopupMenuItem.Image = global::DevTool.Properties.Resources.WaveformImageRightCursor;
            this.rightCursorPopupMenuItem.Name = "rightCursorPopupMenuItem";
            this.rightCursorPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.rightCursorPopupMenuItem.Text = "right_cursor_time";
            this.rightCursorPopupMenuItem.ToolTipText = "right_cursor_time";
            // 
            // toolStripSeparator61
            // 
            this.toolStripSeparator61.Name = "toolStripSeparator61";
            this.toolStripSeparator61.Size = new System.Drawing.Size(216, 6);
            // 
            // currentCursorPopupMenuItem
            // 
            this.currentCursorPopupMenuItem.Name = "currentCursorPopupMenuItem";
            this.currentCursorPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.currentCursorPopupMenuItem.Text = "current_cursor_time";
            this.currentCursorPopupMenuItem.ToolTipText = "current_cursor_time";
            // 
            // deltaCursorPopupMenuItem
            // 
            this.deltaCursorPopupMenuItem.Name = "deltaCursorPopupMenuItem";
            this.deltaCursorPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.deltaCursorPopupMenuItem.Text = "delta_cursor_time";
            this.deltaCursorPopupMenuItem.ToolTipText = "delta_cursor_time";
            // 
            // centerAlignPopupMenuItem
            // 
            this.centerAlignPopupMenuItem.Name = "centerAlignPopupMenuItem";
            this.centerAlignPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.centerAlignPopupMenuItem.Text = "center_align_cursor_time";
            this.centerAlignPopupMenuItem.ToolTipText = "center_align_cursor_time";
            // 
            // toolStripSeparator60
            // 
            this.toolStripSeparator60.Name = "toolStripSeparator60";
            this.toolStripSeparator60.Size = new System.Drawing.Size(216, 6);
            // 
            // enableDisableAutoScrollPopupMenuItem
            // 
            this.enableDisableAutoScrollPopupMenuItem.Name = "enableDisableAutoScrollPopupMenuItem";
            this.enableDisableAutoScrollPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            this.enableDisableAutoScrollPopupMenuItem.Text = "Auto-Scroll";
            this.enableDisableAutoScrollPopupMenuItem.ToolTipText = "enable_disable_auto_scroll";
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.toolStripSeparator33.Size = new System.Drawing.Size(216, 6);
            // 
            // occupyWorkshopToolStripMenuItemWVW
            // 
            this.occupyWorkshopToolStripMenuItemWVW.Name = "occupyWorkshopToolStripMenuItemWVW";
            this.occupyWorkshopToolStripMenuItemWVW.Size = new System.Drawing.Size(219, 22);
            this.occupyWorkshopToolStripMenuItemWVW.Text = "float_or_dock";
            this.occupyWorkshopToolStripMenuItemWVW.ToolTipText = "float_or_dock";
            this.occupyWorkshopToolStripMenuItemWVW.Click += new System.EventHandler(this.OccupyMenuItemClick);
            // 
            // floatOrDockToolStripMenuItemWVW
            // 
            this.floatOrDockToolStripMenuItemWVW.Name = "floatOrDockToolStripMenuItemWVW";
            this.floatOrDockToolStripMenuItemWVW.Size = new System.Drawing.Size(219, 22);
            this.floatOrDockToolStripMenuItemWVW.Text = "occupy_workshop_text";
            this.floatOrDockToolStripMenuItemWVW.ToolTipText = "occupy_workshop_tooltip";
            this.floatOrDockToolStripMenuItemWVW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
            // 
            // closeToolStripMenuItem4
            // 
            this.closeToolStripMenuItem4.Name = "closeToolStripMenuItem4";
            this.closeToolStripMenuItem4.Size = new System.Drawing.Size(219, 22);
            this.closeToolStripMenuItem4.Text = "Close";
            this.closeToolStripMenuItem4.ToolTipText = "Close this \'Waveform\' window";
            this.closeToolStripMenuItem4.Click += new System.EventHandler(this.CloseWindowClick);
            // 
            // addStateBtn
            // 
            this.addStateBtn.Location = new System.Drawing.Point(0, 68);
            this.addStateBtn.Name = "addStateBtn";
            this.addStateBtn.Size = new System.Drawing.Size(173, 23);
            this.addStateBtn.TabIndex = 1;
            this.addStateBtn.Text = "Add State";
            this.toolTip1.SetToolTip(this.addStateBtn, "adds_state_machine_state");
            this.addStateBtn.UseVisualStyleBackColor = true;
            this.addStateBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
            // 
            // verticalAlignBtn
            // 
            this.verticalAlignBtn.Location = new System.Drawing.Point(0, 254);
            this.verticalAlignBtn.Name = "verticalAlignBtn";
            this.verticalAlignBtn.Size = new System.Drawing.Size(173, 23);
            this.verticalAlignBtn.TabIndex = 3;
            this.verticalAlignBtn.Text = "Vertical Align";
            this.toolTip1.SetToolTip(this.verticalAlignBtn, "Vertically aligns all selected states to the same horizontal position as the mast" +
                    "er selected state.");
            this.verticalAlignBtn.UseVisualStyleBackColor = true;
            this.verticalAlignBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
            // 
            // horizontalAlignBtn
            // 
            this.horizontalAlignBtn.Location = new System.Drawing.Point(0, 281);
            this.horizontalAlignBtn.Name = "horizontalAlignBtn";
            this.horizontalAlignBtn.Size = new System.Drawing.Size(173, 23);
            this.horizontalAlignBtn.TabIndex = 20;
            this.horizontalAlignBtn.Text = "Horizontal Align";
            this.toolTip1.SetToolTip(this.horizontalAlignBtn, "Horizontally aligns all selected states to the same vertical position as the mas" +
                    "ter selected state.");
            this.horizontalAlignBtn.UseVisualStyleBackColor = true;
            this.horizontalAlignBtn.Click += new System.EventHandler(this.ToolBoxBtnClick);
            // 
            // closeToolStripMenuItem6
            // 
            this.closeToolStripMenuItem6.Name = "closeToolStripMenuItem6";
            this.closeToolStripMenuItem6.Size = new System.Drawing.Size(205, 22);
            this.closeToolStripMenuItem6.Text = "Close";
            this.closeToolStripMenuItem6.ToolTipText = "Close this \'State Machine\' window";
            this.closeToolStripMenuItem6.Click += new System.EventHandler(this.CloseWindowClick);
            // 
            // popupMenuItemClose
            // 
            this.popupMenuItemClose.Name = "popupMenuItemClose";
            this.popupMenuItemClose.Size = new System.Drawing.Size(281, 22);
            this.popupMenuItemClose.Text = "&Close";
            this.popupMenuItemClose.ToolTipText = "Close the currently-active window";
            this.popupMenuItemClose.Click += new System.EventHandler(this.CloseWindowClick);
            // 
            // DefaultPopupMenu
            // 
            this.DefaultPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firstErrorPopupMenuItem,
            this.previousErrorPopupMenuItem,
            this.nextErrorPopupMenuItem,
            this.lastErrorPopupMenuItem,
            this.savePopupMenuItem,
            this.popupMenuItemClose,
            this.closeAllPopupMenuItem,
            this.closeAllButThisPopupMenuItem,
            this.openFilePopupMenuItem,
            this.openHelpOnAsmPopupMenuItem,
            this.copyExampleAsmPopupMenuItem,
            this.gotoDefinitionPopupMenuItem,
            this.findReferencesPopupMenuItem,
            this.addSymbolWatchMenuItem,
            this.addSymbolWaveformMenuItem,
            this.addToReferenceFolderPopupMenuItem,
            this.PopupMenuItemClearOutputWindow,
            this.PopupMenuItemToggleListBuildOptions,
            this.PopupMenuItemToggleListBuildTime,
            this.mixeAsmPopuSeparator,
            this.gotoCursorToolStripMenuItem,
            this.toggleBreakpointToolStripMenuItem,
            this.toggleMixedAsmToolStripMenuItem,
            this.timerPopupMenuItem,
            this.cutCopyPasteSeparator,
            this.cutPopupMenuItem,
            this.copyPopupMenuItem,
            this.pastePopupMenuItem,
            this.floatThisTabToolSeparator,
            this.occupyWorkshopToolStripMenuItemDFP,
            this.floatOrDockToolStripMenuItemDFP});
            this.DefaultPopupMenu.Name = "DefaultPopupMenu";
            this.DefaultPopupMenu.Size = new System.Drawing.Size(282, 638);
            this.DefaultPopupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.UniversalPopupMenuOpening);
            // 
            // firstErrorPopupMenuItem
            // 
            this.firstErrorPopupMenuItem.Name = "firstErrorPopupMenuItem";
            this.firstErrorPopupMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.firstErrorPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.firstErrorPopupMenuItem.Text = "First";
            this.firstErrorPopupMenuItem.ToolTipText = "Open the file and scroll to the FIRST \'Error\', \'Warning\', or \'Info\' line";
            // 
            // previousErrorPopupMenuItem
            // 
            this.previousErrorPopupMenuItem.Name = "previousErrorPopupMenuItem";
            this.previousErrorPopupMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.previousErrorPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.previousErrorPopupMenuItem.Text = "Previous";
            this.previousErrorPopupMenuItem.ToolTipText = "Open the file and scroll to the PREVIOUS \'Error\', \'Warning\', or \'Info\' line";
            // 
            // nextErrorPopupMenuItem
            // 
            this.nextErrorPopupMenuItem.Name = "nextErrorPopupMenuItem";
            this.nextErrorPopupMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.nextErrorPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.nextErrorPopupMenuItem.Text = "Next";
            this.nextErrorPopupMenuItem.ToolTipText = "Open the file and scroll to the NEXT \'Error\', \'Warning\', or \'Info\' line";
            // 
            // lastErrorPopupMenuItem
            // 
            this.lastErrorPopupMenuItem.Name = "lastErrorPopupMenuItem";
            this.lastErrorPopupMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Control)));
            this.lastErrorPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.lastErrorPopupMenuItem.Text = "Last";
            this.lastErrorPopupMenuItem.ToolTipText = "Open the file and scroll to the LAST \'Error\', \'Warning\', or \'Info\' line";
            // 
            // savePopupMenuItem
            // 
            this.savePopupMenuItem.Image = global::DevTool.Properties.Resources.saveHS;
            this.savePopupMenuItem.Name = "savePopupMenuItem";
            this.savePopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.savePopupMenuItem.Text = "Save";
            this.savePopupMenuItem.ToolTipText = "Save the currently-active file";
            // 
            // closeAllPopupMenuItem
            // 
            this.closeAllPopupMenuItem.Name = "closeAllPopupMenuItem";
            this.closeAllPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.closeAllPopupMenuItem.Text = "Close &All";
            this.closeAllPopupMenuItem.ToolTipText = "Close all windows in the current pane";
            this.closeAllPopupMenuItem.Click += new System.EventHandler(this.CloseAToolStripMenuItem_Click);
            // 
            // closeAllButThisPopupMenuItem
            // 
            this.closeAllButThisPopupMenuItem.Name = "closeAllButThisPopupMenuItem";
            this.closeAllButThisPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.closeAllButThisPopupMenuItem.Text = "Close &All But This";
            this.closeAllButThisPopupMenuItem.ToolTipText = "Close all windows in the current pane except the currently-active one";
            this.closeAllButThisPopupMenuItem.Click += new System.EventHandler(this.CloseAllButThisToolStripMenuItem_Click);
            // 
            // openFilePopupMenuItem
            // 
            this.openFilePopupMenuItem.Name = "openFilePopupMenuItem";
            this.openFilePopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.openFilePopupMenuItem.Text = "Open File ...";
            this.openFilePopupMenuItem.ToolTipText = "Open a file into the IDE";
            this.openFilePopupMenuItem.Click += new System.EventHandler(this.OpenFileToolStripMenuItem_Click);
            // 
            // openHelpOnAsmPopupMenuItem
            // 
            this.openHelpOnAsmPopupMenuItem.Name = "openHelpOnAsmPopupMenuItem";
            this.openHelpOnAsmPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.openHelpOnAsmPopupMenuItem.Text = "Open help on \'Asm816\'";
            this.openHelpOnAsmPopupMenuItem.ToolTipText = "Open help on an \'Asm816\' instruction";
            this.openHelpOnAsmPopupMenuItem.Click += new System.EventHandler(this.OpenHelpOnInstructionToolStripMenuItem_Click);
            // 
            // copyExampleAsmPopupMenuItem
            // 
            this.copyExampleAsmPopupMenuItem.Name = "copyExampleAsmPopupMenuItem";
            this.copyExampleAsmPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.copyExampleAsmPopupMenuItem.Text = "Copy the \'Asm816\' instruction example";
            this.copyExampleAsmPopupMenuItem.ToolTipText = "Copy the \'Asm816\' instruction example for pasting into the source code file";
            this.copyExampleAsmPopupMenuItem.Click += new System.EventHandler(this.CopyInstructionExampleToolStripMenuItem_Click);
            // 
            // gotoDefinitionPopupMenuItem
            // 
            this.gotoDefinitionPopupMenuItem.Name = "gotoDefinitionPopupMenuItem";
            this.gotoDefinitionPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.gotoDefinitionPopupMenuItem.Text = "Goto \'Symbol\' Definition";
            this.gotoDefinitionPopupMenuItem.ToolTipText = "Go to the file and line of the symbol definition.";
            this.gotoDefinitionPopupMenuItem.Click += new System.EventHandler(this.GotoDefinitionToolStripMenuItem_Click);
            // 
            // findReferencesPopupMenuItem
            // 
            this.findReferencesPopupMenuItem.Name = "findReferencesPopupMenuItem";
            this.findReferencesPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.findReferencesPopupMenuItem.Text = "Find All \'Symbol\' References";
            this.findReferencesPopupMenuItem.ToolTipText = "Find and display all the symbol references in the Output Window";
            this.findReferencesPopupMenuItem.Click += new System.EventHandler(this.FindReferencesPopupMenuItem_Click);
            // 
            // addSymbolWatchMenuItem
            // 
            this.addSymbolWatchMenuItem.Name = "addSymbolWatchMenuItem";
            this.addSymbolWatchMenuItem.Size = new System.Drawing.Size(281, 22);
            this.addSymbolWatchMenuItem.Text = "Add  \'Symbol\' to Watch Window";
            this.addSymbolWatchMenuItem.ToolTipText = "Add the symbol (variable) to the watch window.";
            this.addSymbolWatchMenuItem.Click += new System.EventHandler(this.AddSymbolWatchMenuItem_Click);
            // 
            // addSymbolWaveformMenuItem
            // 
            this.addSymbolWaveformMenuItem.Name = "addSymbolWaveformMenuItem";
            this.addSymbolWaveformMenuItem.Size = new System.Drawing.Size(281, 22);
            this.addSymbolWaveformMenuItem.Text = "Add  \'Symbol\' to Waveform Window";
            this.addSymbolWaveformMenuItem.ToolTipText = "Add the symbol (variable) to the waveform window to track its value graphically.";
            this.addSymbolWaveformMenuItem.Click += new System.EventHandler(this.AddSymbolWaveformMenuItem_Click);
            // 
            // addToReferenceFolderPopupMenuItem
            // 
            this.addToReferenceFolderPopupMenuItem.Name = "addToReferenceFolderPopupMenuItem";
            this.addToReferenceFolderPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.addToReferenceFolderPopupMenuItem.Text = "Add File \'\' to Reference Folder";
            this.addToReferenceFolderPopupMenuItem.ToolTipText = "Add the currently-active file to the Project\'s \'Reference Folder\'";
            this.addToReferenceFolderPopupMenuItem.Click += new System.EventHandler(this.AddToReferenceFolderStripMenuItem_Click);
            // 
            // PopupMenuItemClearOutputWindow
            // 
            this.PopupMenuItemClearOutputWindow.Name = "PopupMenuItemClearOutputWindow";
            this.PopupMenuItemClearOutputWindow.Size = new System.Drawing.Size(281, 22);
            this.PopupMenuItemClearOutputWindow.Text = "Clear Output Window";
            this.PopupMenuItemClearOutputWindow.Click += new System.EventHandler(this.HandleClearOutputWindow);
            // 
            // PopupMenuItemToggleListBuildOptions
            // 
            this.PopupMenuItemToggleListBuildOptions.Name = "PopupMenuItemToggleListBuildOptions";
            this.PopupMenuItemToggleListBuildOptions.Size = new System.Drawing.Size(281, 22);
            this.PopupMenuItemToggleListBuildOptions.Text = "Toggle List Build Options";
            this.PopupMenuItemToggleListBuildOptions.ToolTipText = "Toggle between \'Enable\' and \'Disable\' of the listing of the \'Build Options\' in the" +
                " output window";
            this.PopupMenuItemToggleListBuildOptions.Click += new System.EventHandler(this.HandleToggleListBuildOptions);
            // 
            // PopupMenuItemToggleListBuildTime
            // 
            this.PopupMenuItemToggleListBuildTime.Name = "PopupMenuItemToggleListBuildTime";
            this.PopupMenuItemToggleListBuildTime.Size = new System.Drawing.Size(281, 22);
            this.PopupMenuItemToggleListBuildTime.Text = "Toggle List Build Times";
            this.PopupMenuItemToggleListBuildTime.ToolTipText = "Toggle between \'Enable\' and \'Disable\' of the listing of the \'Build Times\' in the o" +
                "utput window";
            this.PopupMenuItemToggleListBuildTime.Click += new System.EventHandler(this.HandleToggleListBuildTimes);
            // 
            // mixeAsmPopuSeparator
            // 
            this.mixeAsmPopuSeparator.Name = "mixeAsmPopuSeparator";
            this.mixeAsmPopuSeparator.Size = new System.Drawing.Size(278, 6);
            // 
            // gotoCursorToolStripMenuItem
            // 
            this.gotoCursorToolStripMenuItem.Image = global::DevTool.Properties.Resources.GotoCurser;
            this.gotoCursorToolStripMenuItem.Name = "gotoCursorToolStripMenuItem";
            this.gotoCursorToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F4;
            this.gotoCursorToolStripMenuItem.Size = new System.Drawing.Size(281, 22);
            this.gotoCursorToolStripMenuItem.Text = "Goto Cursor";
            this.gotoCursorToolStripMenuItem.ToolTipText = "Run the simulation until the current line in the currenly-active window is reach" +
                "ed, then stop";
            this.gotoCursorToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toggleBreakpointToolStripMenuItem
            // 
            this.toggleBreakpointToolStripMenuItem.Image = global::DevTool.Properties.Resources.BkpntToggle;
            this.toggleBreakpointToolStripMenuItem.Name = "toggleBreakpointToolStripMenuItem";
            this.toggleBreakpointToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.toggleBreakpointToolStripMenuItem.Size = new System.Drawing.Size(281, 22);
            this.toggleBreakpointToolStripMenuItem.Text = "Toggle Breakpoint";
            this.toggleBreakpointToolStripMenuItem.ToolTipText = "Toggle the breakpoint between \'Off\' and \'On\' for the current line in the current" +
                "ly-active file";
            // 
            // toggleMixedAsmToolStripMenuItem
            // 
            this.toggleMixedAsmToolStripMenuItem.Image = global::DevTool.Properties.Resources.ToggleSourceAsm;
            this.toggleMixedAsmToolStripMenuItem.Name = "toggleMixedAsmToolStripMenuItem";
            this.toggleMixedAsmToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control)));
            this.toggleMixedAsmToolStripMenuItem.Size = new System.Drawing.Size(281, 22);
            this.toggleMixedAsmToolStripMenuItem.Text = "Toggle Mixed Assembly";
            this.toggleMixedAsmToolStripMenuItem.ToolTipText = "Toggle the view of the currently active source code file between \'Source-Only\' an" +
                "d \'Mixed Source and Assembly\'";
            // 
            // timerPopupMenuItem
            // 
            this.timerPopupMenuItem.Name = "timerPopupMenuItem";
            this.timerPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.timerPopupMenuItem.Text = "Timer";
            // 
            // cutCopyPasteSeparator
            // 
            this.cutCopyPasteSeparator.Name = "cutCopyPasteSeparator";
            this.cutCopyPasteSeparator.Size = new System.Drawing.Size(278, 6);
            // 
            // cutPopupMenuItem
            // 
            this.cutPopupMenuItem.Image = global::DevTool.Properties.Resources.CutHS;
            this.cutPopupMenuItem.Name = "cutPopupMenuItem";
            this.cutPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.cutPopupMenuItem.Text = "Cut";
            this.cutPopupMenuItem.ToolTipText = "Cut (delete) the current selection and put it into the system copy/paste buffer";
            this.cutPopupMenuItem.Click += new System.EventHandler(this.CutCopyPastePopupMenuItem_Click);
            // 
            // copyPopupMenuItem
            // 
            this.copyPopupMenuItem.Image = global::DevTool.Properties.Resources.CopyHS;
            this.copyPopupMenuItem.Name = "copyPopupMenuItem";
            this.copyPopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.copyPopupMenuItem.Text = "Copy";
            this.copyPopupMenuItem.ToolTipText = "Copy the current selection into the system copy/paste buffer";
            this.copyPopupMenuItem.Click += new System.EventHandler(this.CutCopyPastePopupMenuItem_Click);
            // 
            // pastePopupMenuItem
            // 
            this.pastePopupMenuItem.Image = global::DevTool.Properties.Resources.PasteHS;
            this.pastePopupMenuItem.Name = "pastePopupMenuItem";
            this.pastePopupMenuItem.Size = new System.Drawing.Size(281, 22);
            this.pastePopupMenuItem.Text = "Paste";
            this.pastePopupMenuItem.ToolTipText = "Paste the text from the system\'s copy/paste buffer into file at the current locat" +
                "ion, over-writing any selected text";
            this.pastePopupMenuItem.Click += new System.EventHandler(this.CutCopyPastePopupMenuItem_Click);
            // 
            // floatThisTabToolSeparator
            // 
            this.floatThisTabToolSeparator.Name = "floatThisTabToolSeparator";
            this.floatThisTabToolSeparator.Size = new System.Drawing.Size(278, 6);
            // 
            // occupyWorkshopToolStripMenuItemDFP
            // 
            this.occupyWorkshopToolStripMenuItemDFP.Name = "occupyWorkshopToolStripMenuItemDFP";
            this.occupyWorkshopToolStripMenuItemDFP.Size = new System.Drawing.Size(281, 22);
            this.occupyWorkshopToolStripMenuItemDFP.Text = "occupy_workshop_text";
            this.occupyWorkshopToolStripMenuItemDFP.ToolTipText = "occupy_workshop_tooltip";
            this.occupyWorkshopToolStripMenuItemDFP.Click += new System.EventHandler(this.OccupyMenuItemClick);
            // 
            // floatOrDockToolStripMenuItemDFP
            // 
            this.floatOrDockToolStripMenuItemDFP.Name = "floatOrDockToolStripMenuItemDFP";
            this.floatOrDockToolStripMenuItemDFP.Size = new System.Drawing.Size(281, 22);
            this.floatOrDockToolStripMenuItemDFP.Text = "float_or_dock";
            this.floatOrDockToolStripMenuItemDFP.ToolTipText = "float_or_dock";
            this.floatOrDockToolStripMenuItemDFP.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
            // 
            // addElementToolStripMenuItem
            // 
            this.addElementToolStripMenuItem.Name = "addElementToolStripMenuItem";
            this.addElementToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.addElementToolStripMenuItem.Text = "Add Element";
            this.addElementToolStripMenuItem.ToolTipText = "Add an element to the currently-active Circuit Diagram";
            this.addElementToolStripMenuItem.Click += new System.EventHandler(this.HandleCircuitPopupMenuClick);
            // 
            // floatOrDockToolStripMenuItemSMW
            // 
            this.floatOrDockToolStripMenuItemSMW.Name = "floatOrDockToolStripMenuItemSMW";
            this.floatOrDockToolStripMenuItemSMW.Size = new System.Drawing.Size(205, 22);
            this.floatOrDockToolStripMenuItemSMW.Text = "float_or_dock";
            this.floatOrDockToolStripMenuItemSMW.ToolTipText = "float_or_dock";
            this.floatOrDockToolStripMenuItemSMW.Click += new System.EventHandler(this.FloatOrDockMenuItemClick);
            // 
            // toolBoxPopupMenuItem
            // 
            this.toolBoxPopupMenuItem.Name = "toolBoxPopupMenuItem";
            this.toolBoxPopupMenuItem.Size = new System.Drawing.Size(205, 22);
            this.toolBoxPopupMenuItem.Text = "View Tool Box";
            this.toolBoxPopupMenuItem.ToolTipText = "pop_tool_box_window";
            this.toolBoxPopupMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // addStatePopupMenuItem
            // 
            this.addStatePopupMenuItem.Name = "addStatePopupMenuItem";
            this.addStatePopupMenuItem.Size = new System.Drawing.Size(205, 22);
            this.addStatePopupMenuItem.Text = "Add State";
            this.addStatePopupMenuItem.ToolTipText = "adds_state_machine_state";
            this.addStatePopupMenuItem.Click += new System.EventHandler(this.ToolBoxBtnClick);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.SecondsTimerTick);
            // 
            // toolStripLabelExplanation
            // 
            this.toolStripLabelExplanation.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelExplanation.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelExplanation.Name = "toolStripLabelExplanation";
            this.toolStripLabelExplanation.Size = new System.Drawing.Size(435, 20);
            this.toolStripLabelExplanation.Spring = true;
            this.toolStripLabelExplanation.Text = "Explanation";
            // 
            // toolStripLabelFileAndLine
            // 
            this.toolStripLabelFileAndLine.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelFileAndLine.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelFileAndLine.Name = "toolStripLabelFileAndLine";
            this.toolStripLabelFileAndLine.Size = new System.Drawing.Size(79, 20);
            this.toolStripLabelFileAndLine.Text = "File And Line";
            this.toolStripLabelFileAndLine.ToolTipText = "Shows the source code line, in \'Mixed View\' the view line is in parantheses";
            // 
            // toolStripLabelSimTime
            // 
            this.toolStripLabelSimTime.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelSimTime.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelSimTime.Name = "toolStripLabelSimTime";
            this.toolStripLabelSimTime.Size = new System.Drawing.Size(60, 20);
            this.toolStripLabelSimTime.Text = "Sim Time";
            // 
            // toolStripLabelClock
            // 
            this.toolStripLabelClock.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelClock.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelClock.Name = "toolStripLabelClock";
            this.toolStripLabelClock.Size = new System.Drawing.Size(41, 20);
            this.toolStripLabelClock.Text = "Clock";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelExplanation,
            this.toolStripLabelFileAndLine,
            this.toolStripLabelThread,
            this.toolStripLabelTicks,
            this.toolStripLabelSteps,
            this.toolStripLabelFailures,
            this.toolStripLabelModel,
            this.toolStripImageTarget,
            this.toolStripLabelSimTime,
            this.toolStripLabelClock});
            this.statusStrip1.Location = new System.Drawing.Point(0, 563);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(937, 25);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripLabelThread
            // 
            this.toolStripLabelThread.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelThread.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelThread.Name = "toolStripLabelThread";
            this.toolStripLabelThread.Size = new System.Drawing.Size(47, 20);
            this.toolStripLabelThread.Text = "Thread";
            // 
            // toolStripLabelTicks
            // 
            this.toolStripLabelTicks.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelTicks.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelTicks.Name = "toolStripLabelTicks";
            this.toolStripLabelTicks.Size = new System.Drawing.Size(37, 20);
            this.toolStripLabelTicks.Text = "Ticks";
            // 
            // toolStripLabelSteps
            // 
            this.toolStripLabelSteps.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelSteps.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelSteps.Name = "toolStripLabelSteps";
            this.toolStripLabelSteps.Size = new System.Drawing.Size(39, 20);
            this.toolStripLabelSteps.Text = "Steps";
            // 
            // toolStripLabelFailures
            // 
            this.toolStripLabelFailures.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelFailures.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelFailures.Name = "toolStripLabelFailures";
            this.toolStripLabelFailures.Size = new System.Drawing.Size(51, 20);
            this.toolStripLabelFailures.Text = "Failures";
            // 
            // toolStripLabelModel
            // 
            this.toolStripLabelModel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripLabelModel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripLabelModel.Name = "toolStripLabelModel";
            this.toolStripLabelModel.Size = new System.Drawing.Size(45, 20);
            this.toolStripLabelModel.Text = "Model";
            // 
            // toolStripImageTarget
            // 
            this.toolStripImageTarget.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripImageTarget.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.toolStripImageTarget.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripImageTarget.Image = global::DevTool.Properties.Resources.TargetImageInvalid;
            this.toolStripImageTarget.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripImageTarget.Name = "toolStripImageTarget";
            this.toolStripImageTarget.Size = new System.Drawing.Size(88, 20);
            this.toolStripImageTarget.Text = "Image Target";
            // 
            // SettingsTabPage
            // 
            this.SettingsTabPage.ImeMode = System.Windows.Forms.ImeMode.On;
            this.SettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.SettingsTabPage.Name = "SettingsTabPage";
            this.SettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.SettingsTabPage.Size = new System.Drawing.Size(246, 363);
            this.SettingsTabPage.TabIndex = 0;
            this.SettingsTabPage.Text = "Settings";
            this.SettingsTabPage.ToolTipText = "This is the \'Settings\' Tab Page";
            this.SettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // ProjectImageList
            // 
            this.ProjectImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(c_ComponentResourceManager.GetObject("ProjectImageList.ImageStream")));
            this.ProjectImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.ProjectImageList.Images.SetKeyName(0, "ScopeZoomBack.bmp");
            this.ProjectImageList.Images.SetKeyName(1, "ScriptFast.bmp");
            this.ProjectImageList.Images.SetKeyName(2, "VectorsFast.bmp");
            this.ProjectImageList.Images.SetKeyName(3, "AutoBuildFast.bmp");
            this.ProjectImageList.Images.SetKeyName(4, "BuildFast.bmp");
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitBtnEditContextBack,
            this.toolStripBtnEditContextForward,
            this.toolStripBtnSave,
            this.toolStripBtnSaveAll,
            this.toolStripBtnStepAnything,
            this.toolStripBtnStepInto,
            this.toolStripBtnStepOver,
            this.toolStripBtnStepOut,
            this.toolStripBtnStepScript,
            this.toolStripBtnStepThreadStart,
            this.toolStripBtnStepThreadEnd,
            this.toolStripBtnCursorToPc,
            this.toolStripBtnGo,
            this.toolStripBtnResetAndGo,
            this.toolStripBtnReset,
            this.toolStripBtnPause,
            this.toolStripBtnGotoCursor,
            this.toolStripBtnGotoTimeFast,
            this.toolStripBtnGotoAngleFast,
            this.toolStripBtnToggleBkpnt,
            this.toolStripBtnEnableAllBkpnts,
            this.toolStripBtnDisableAllBkpnts,
            this.toolStripBtnDeleteAllBkpnts,
            this.toolStripBtnToggleAsm,
            this.toolStripBtnEnterIdeEditMode,
            this.toolStripBtn_RunTestBed,
            this.usageProgressBar,
            this.toolStripLabel1,
            this.popWindowDropDownBtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(937, 26);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripBtnEditContextForward
            // 
            this.toolStripBtnEditContextForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEditContextForward.Enabled = false;
            this.toolStripBtnEditContextForward.Image = ((System.Drawing.Image)(c_ComponentResourceManager.GetObject("toolStripBtnEditContextForward.Image")));
            this.toolStripBtnEditContextForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnEditContextForward.Name = "toolStripBtnEditContextForward";
            this.toolStripBtnEditContextForward.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnEditContextForward.Text = "toolStripButton1";
            this.toolStripBtnEditContextForward.ToolTipText = "Navigate Forward Editor Context";
            this.toolStripBtnEditContextForward.Click += new System.EventHandler(this.toolStripBtnEditContextForward_Click);
            // 
            // toolStripBtnSave
            // 
            this.toolStripBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSave.Image = global::DevTool.Properties.Resources.saveHS;
            this.toolStripBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnSave.Name = "toolStripBtnSave";
            this.toolStripBtnSave.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnSave.Text = "toolStripButton9";
            this.toolStripBtnSave.ToolTipText = "Save (Ctrl+S)";
            // 
            // toolStripBtnSaveAll
            // 
            this.toolStripBtnSaveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSaveAll.Image = global::DevTool.Properties.Resources.SaveAllHS;
            this.toolStripBtnSaveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnSaveAll.Name = "toolStripBtnSaveAll";
            this.toolStripBtnSaveAll.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnSaveAll.Text = "toolStripButton10";
            this.toolStripBtnSaveAll.ToolTipText = "Save All (Ctrl+Shift+S)";
            this.toolStripBtnSaveAll.Click += new System.EventHandler(this.SaveAllToolStripMenuItem_Click);
            // 
            // toolStripBtnStepAnything
            // 
            this.toolStripBtnStepAnything.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepAnything.Image = global::DevTool.Properties.Resources.StepAnything;
            this.toolStripBtnStepAnything.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepAnything.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripBtnStepAnything.Name = "toolStripBtnStepAnything";
            this.toolStripBtnStepAnything.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepAnything.Text = "toolStripButton1";
            this.toolStripBtnStepAnything.ToolTipText = "Step Anything (Ctrl+F7)";
            this.toolStripBtnStepAnything.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnStepInto
            // 
            this.toolStripBtnStepInto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepInto.Image = global::DevTool.Properties.Resources.StepInto;
            this.toolStripBtnStepInto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepInto.Name = "toolStripBtnStepInto";
            this.toolStripBtnStepInto.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepInto.Text = "toolStripButton1";
            this.toolStripBtnStepInto.ToolTipText = "Step Into (F7)";
            this.toolStripBtnStepInto.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnStepOver
            // 
            this.toolStripBtnStepOver.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepOver.Image = global::DevTool.Properties.Resources.StepOver;
            this.toolStripBtnStepOver.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepOver.Name = "toolStripBtnStepOver";
            this.toolStripBtnStepOver.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepOver.Text = "toolStripButton2";
            this.toolStripBtnStepOver.ToolTipText = "Step Over (F8)";
            this.toolStripBtnStepOver.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnStepOut
            // 
            this.toolStripBtnStepOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepOut.Image = global::DevTool.Properties.Resources.StepOut;
            this.toolStripBtnStepOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepOut.Name = "toolStripBtnStepOut";
            this.toolStripBtnStepOut.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepOut.Text = "toolStripButton3";
            this.toolStripBtnStepOut.ToolTipText = "Step Out";
            this.toolStripBtnStepOut.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnStepScript
            // 
            this.toolStripBtnStepScript.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepScript.Image = global::DevTool.Properties.Resources.StepScript;
            this.toolStripBtnStepScript.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepScript.Name = "toolStripBtnStepScript";
            this.toolStripBtnStepScript.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepScript.Text = "toolStripButton6";
            this.toolStripBtnStepScript.ToolTipText = "Step Script Command (Shift+F8)";
            this.toolStripBtnStepScript.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnStepThreadStart
            // 
            this.toolStripBtnStepThreadStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepThreadStart.Image = global::DevTool.Properties.Resources.StepThreadStart;
            this.toolStripBtnStepThreadStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepThreadStart.Name = "toolStripBtnStepThreadStart";
            this.toolStripBtnStepThreadStart.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepThreadStart.Text = "toolStripButton6";
            this.toolStripBtnStepThreadStart.ToolTipText = "Step Thread Start (Ctrl+T)";
            this.toolStripBtnStepThreadStart.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnStepThreadEnd
            // 
            this.toolStripBtnStepThreadEnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnStepThreadEnd.Image = global::DevTool.Properties.Resources.StepThreadEnd;
            this.toolStripBtnStepThreadEnd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnStepThreadEnd.Name = "toolStripBtnStepThreadEnd";
            this.toolStripBtnStepThreadEnd.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnStepThreadEnd.Text = "toolStripButton6";
            this.toolStripBtnStepThreadEnd.ToolTipText = "Step Thread End (Ctrl+Shift+T)";
            this.toolStripBtnStepThreadEnd.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnCursorToPc
            // 
            this.toolStripBtnCursorToPc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnCursorToPc.Image = global::DevTool.Properties.Resources.CursorToPc;
            this.toolStripBtnCursorToPc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnCursorToPc.Name = "toolStripBtnCursorToPc";
            this.toolStripBtnCursorToPc.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnCursorToPc.Text = "toolStripButton6";
            this.toolStripBtnCursorToPc.ToolTipText = "Pop the Window with the Current Program Counter Line and Scroll into View";
            this.toolStripBtnCursorToPc.Click += new System.EventHandler(this.HandleAppMenuCursorToPcClick);
            // 
            // toolStripBtnGo
            // 
            this.toolStripBtnGo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnGo.Image = global::DevTool.Properties.Resources.GoForever;
            this.toolStripBtnGo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnGo.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripBtnGo.Name = "toolStripBtnGo";
            this.toolStripBtnGo.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnGo.Text = "toolStripButton6";
            this.toolStripBtnGo.ToolTipText = "Go (F9)";
            this.toolStripBtnGo.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnResetAndGo
            // 
            this.toolStripBtnResetAndGo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnResetAndGo.Image = global::DevTool.Properties.Resources.ResetAndGo;
            this.toolStripBtnResetAndGo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnResetAndGo.Name = "toolStripBtnResetAndGo";
            this.toolStripBtnResetAndGo.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnResetAndGo.Text = "toolStripButton5";
            this.toolStripBtnResetAndGo.ToolTipText = "Reset and Go (Ctrl+F9)";
            this.toolStripBtnResetAndGo.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnReset
            // 
            this.toolStripBtnReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnReset.Image = global::DevTool.Properties.Resources.Reset;
            this.toolStripBtnReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnReset.Name = "toolStripBtnReset";
            this.toolStripBtnReset.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnReset.Text = "toolStripButton4";
            this.toolStripBtnReset.ToolTipText = "Reset (Ctrl+R)";
            this.toolStripBtnReset.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnPause
            // 
            this.toolStripBtnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnPause.Image = global::DevTool.Properties.Resources.Pause;
            this.toolStripBtnPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnPause.Name = "toolStripBtnPause";
            this.toolStripBtnPause.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnPause.Text = "toolStripButton7";
            this.toolStripBtnPause.ToolTipText = "Pause";
            this.toolStripBtnPause.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnGotoCursor
            // 
            this.toolStripBtnGotoCursor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnGotoCursor.Image = global::DevTool.Properties.Resources.GotoCurser;
            this.toolStripBtnGotoCursor.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnGotoCursor.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripBtnGotoCursor.Name = "toolStripBtnGotoCursor";
            this.toolStripBtnGotoCursor.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnGotoCursor.Text = "toolStripButton6";
            this.toolStripBtnGotoCursor.ToolTipText = "Goto Cursor (F4)";
            this.toolStripBtnGotoCursor.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnGotoTimeFast
            // 
            this.toolStripBtnGotoTimeFast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnGotoTimeFast.Image = global::DevTool.Properties.Resources.GotoTime;
            this.toolStripBtnGotoTimeFast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnGotoTimeFast.Name = "toolStripBtnGotoTimeFast";
            this.toolStripBtnGotoTimeFast.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnGotoTimeFast.Text = "toolStripButton6";
            this.toolStripBtnGotoTimeFast.ToolTipText = "Goto \'Delta\' Time (Set in the \'Goto Time ...\' Dialog)";
            this.toolStripBtnGotoTimeFast.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnGotoAngleFast
            // 
            this.toolStripBtnGotoAngleFast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnGotoAngleFast.Image = global::DevTool.Properties.Resources.GotoAngle;
            this.toolStripBtnGotoAngleFast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnGotoAngleFast.Name = "toolStripBtnGotoAngleFast";
            this.toolStripBtnGotoAngleFast.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnGotoAngleFast.Text = "toolStripButton6";
            this.toolStripBtnGotoAngleFast.ToolTipText = "Goto \'Delta\' Angle (Set in the \'Goto Angle ...\' Dialog)";
            this.toolStripBtnGotoAngleFast.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtnToggleBkpnt
            // 
            this.toolStripBtnToggleBkpnt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnToggleBkpnt.Image = global::DevTool.Properties.Resources.BkpntToggle;
            this.toolStripBtnToggleBkpnt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnToggleBkpnt.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripBtnToggleBkpnt.Name = "toolStripBtnToggleBkpnt";
            this.toolStripBtnToggleBkpnt.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnToggleBkpnt.Text = "toolStripButton8";
            this.toolStripBtnToggleBkpnt.ToolTipText = "Toggle Breakpoint at the Current Source Code Line";
            // 
            // toolStripBtnEnableAllBkpnts
            // 
            this.toolStripBtnEnableAllBkpnts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEnableAllBkpnts.Image = global::DevTool.Properties.Resources.BkpntEnable;
            this.toolStripBtnEnableAllBkpnts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnEnableAllBkpnts.Name = "toolStripBtnEnableAllBkpnts";
            this.toolStripBtnEnableAllBkpnts.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnEnableAllBkpnts.Text = "toolStripButton8";
            this.toolStripBtnEnableAllBkpnts.ToolTipText = "Enable all Source Code Breakpoints";
            this.toolStripBtnEnableAllBkpnts.Click += new System.EventHandler(this.HandleAppMenuBkpntCmd);
            // 
            // toolStripBtnDisableAllBkpnts
            // 
            this.toolStripBtnDisableAllBkpnts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDisableAllBkpnts.Image = global::DevTool.Properties.Resources.BkpntDisable;
            this.toolStripBtnDisableAllBkpnts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDisableAllBkpnts.Name = "toolStripBtnDisableAllBkpnts";
            this.toolStripBtnDisableAllBkpnts.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnDisableAllBkpnts.Text = "toolStripButton8";
            this.toolStripBtnDisableAllBkpnts.ToolTipText = "Disable all Source Code Breakpoints";
            this.toolStripBtnDisableAllBkpnts.Click += new System.EventHandler(this.HandleAppMenuBkpntCmd);
            // 
            // toolStripBtnDeleteAllBkpnts
            // 
            this.toolStripBtnDeleteAllBkpnts.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnDeleteAllBkpnts.Image = global::DevTool.Properties.Resources.BkpntDelete;
            this.toolStripBtnDeleteAllBkpnts.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnDeleteAllBkpnts.Name = "toolStripBtnDeleteAllBkpnts";
            this.toolStripBtnDeleteAllBkpnts.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnDeleteAllBkpnts.Text = "toolStripButton8";
            this.toolStripBtnDeleteAllBkpnts.ToolTipText = "Delete All Source Code Breakpoints";
            this.toolStripBtnDeleteAllBkpnts.Click += new System.EventHandler(this.HandleAppMenuBkpntCmd);
            // 
            // toolStripBtnToggleAsm
            // 
            this.toolStripBtnToggleAsm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnToggleAsm.Image = global::DevTool.Properties.Resources.ToggleSourceAsm;
            this.toolStripBtnToggleAsm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnToggleAsm.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripBtnToggleAsm.Name = "toolStripBtnToggleAsm";
            this.toolStripBtnToggleAsm.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnToggleAsm.Text = "toolStripButton6";
            this.toolStripBtnToggleAsm.ToolTipText = "Toggle the Source Code Window between Source-Only and Mixed-Source-Assembly View";
            this.toolStripBtnToggleAsm.Click += new System.EventHandler(this.AppMenuOptionsToggleMixedAsm_Click);
            // 
            // toolStripBtnEnterIdeEditMode
            // 
            this.toolStripBtnEnterIdeEditMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEnterIdeEditMode.Image = global::DevTool.Properties.Resources.EnterEditIdeMode;
            this.toolStripBtnEnterIdeEditMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnEnterIdeEditMode.Name = "toolStripBtnEnterIdeEditMode";
            this.toolStripBtnEnterIdeEditMode.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtnEnterIdeEditMode.Text = "toolStripButton6";
            this.toolStripBtnEnterIdeEditMode.ToolTipText = "Terminate the simulation and put the IDE into \'Edit\' mode";
            this.toolStripBtnEnterIdeEditMode.Click += new System.EventHandler(this.HandleAppMenuRunClick);
            // 
            // toolStripBtn_RunTestBed
            // 
            this.toolStripBtn_RunTestBed.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtn_RunTestBed.Image = ((System.Drawing.Image)(c_ComponentResourceManager.GetObject("toolStripBtn_RunTestBed.Image")));
            this.toolStripBtn_RunTestBed.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_RunTestBed.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripBtn_RunTestBed.Name = "toolStripBtn_RunTestBed";
            this.toolStripBtn_RunTestBed.Size = new System.Drawing.Size(23, 23);
            this.toolStripBtn_RunTestBed.Text = "toolStripButton6";
            this.toolStripBtn_RunTestBed.ToolTipText = "Run the test in the \'TestBed\' hardware";
            this.toolStripBtn_RunTestBed.Click += new System.EventHandler(this.HandleAppMenuRunTestBedClick);
            // 
            // usageProgressBar
            // 
            this.usageProgressBar.Margin = new System.Windows.Forms.Padding(20, 3, 1, 4);
            this.usageProgressBar.Name = "usageProgressBar";
            this.usageProgressBar.Size = new System.Drawing.Size(40, 19);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel1.Image = global::DevTool.Properties.Resources.StatusEdittng;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(20, 1, 0, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(42, 23);
            this.toolStripLabel1.Text = "toolStripLabel1";
            // 
            // popWindowDropDownBtn
            // 
            this.popWindowDropDownBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.popWindowDropDownBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.popWindowDropDownBtn.Image = global::DevTool.Properties.Resources.WindowSelect;
            this.popWindowDropDownBtn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.popWindowDropDownBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.popWindowDropDownBtn.Name = "popWindowDropDownBtn";
            this.popWindowDropDownBtn.Size = new System.Drawing.Size(48, 23);
            this.popWindowDropDownBtn.Text = "Select a window to view from the list of open windows shown below";
            this.popWindowDropDownBtn.DropDownOpening += new System.EventHandler(this.PopWindowDropDownBtn_DropDownOpening);
            // 
            // ProjectPopupMenu
            // 
            this.ProjectPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addRefFileToolStripMenuItem,
            this.createRefFileToolStripMenuItem,
            this.makeToolStripMenuItem,
            this.buildToolStripMenuItem,
            this.buildUsingCodeFolderToolStripMenuItem,
            this.buildUsingConsoleBatFileToolStripMenuItem,
            this.changeToolStripMenuItem,
            this.buildDisabledToolStripMenuItem,
            this.compileToolStripMenuItem,
            this.addExistingToolStripMenuItem,
            this.createNewFileProjectPopupMenuItem,
            this.editToolStripMenuItem,
            this.createNewProjectToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.renameToolStripMenuItem,
            this.closeToolStripMenuItem5,
            this.settingsToolStripMenuItem1});
            this.ProjectPopupMenu.Name = "ProjectPopupMenu";
            this.ProjectPopupMenu.Size = new System.Drawing.Size(206, 378);
            // 
            // addRefFileToolStripMenuItem
            // 
            this.addRefFileToolStripMenuItem.Name = "addRefFileToolStripMenuItem";
            this.addRefFileToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.addRefFileToolStripMenuItem.Text = "Add Existing File ...";
            this.addRefFileToolStripMenuItem.ToolTipText = "Add an existing referenced file";
            this.addRefFileToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // createRefFileToolStripMenuItem
            // 
            this.createRefFileToolStripMenuItem.Name = "createRefFileToolStripMenuItem";
            this.createRefFileToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.createRefFileToolStripMenuItem.Text = "Create new File ...";
            this.createRefFileToolStripMenuItem.ToolTipText = "Create a new referenced file";
            this.createRefFileToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // makeToolStripMenuItem
            // 
            this.makeToolStripMenuItem.Name = "makeToolStripMenuItem";
            this.makeToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.makeToolStripMenuItem.Text = "Make";
            this.makeToolStripMenuItem.ToolTipText = "Make this file, rebuilding only those files that are out of date";
            this.makeToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // buildToolStripMenuItem
            // 
            this.buildToolStripMenuItem.Name = "buildToolStripMenuItem";
            this.buildToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.buildToolStripMenuItem.Text = "_build_";
            this.buildToolStripMenuItem.ToolTipText = "Forced Build, rebuilding all files regardless of whether or not they are out of d" +
                "ate";
            this.buildToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // buildUsingCodeFolderToolStripMenuItem
            // 
            this.buildUsingCodeFolderToolStripMenuItem.Name = "buildUsingCodeFolderToolStripMenuItem";
            this.buildUsingCodeFolderToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.buildUsingCodeFolderToolStripMenuItem.Text = "Build using \'Build Folder\'";
            this.buildUsingCodeFolderToolStripMenuItem.ToolTipText = "Change to the \'internal\' build mode in which the files in the \'Build Folder\' are u" +
                "sed to create the executable image";
            this.buildUsingCodeFolderToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // buildUsingConsoleBatFileToolStripMenuItem
            // 
            this.buildUsingConsoleBatFileToolStripMenuItem.Name = "buildUsingConsoleBatFileToolStripMenuItem";
            this.buildUsingConsoleBatFileToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.buildUsingConsoleBatFileToolStripMenuItem.Text = "Build using Console .Bat";
            this.buildUsingConsoleBatFileToolStripMenuItem.ToolTipText = "Change to the \'External\' build mode where a \'.BAT\' file is called to create the " +
                "executable image";
            this.buildUsingConsoleBatFileToolStripMenuItem.Visible = false;
            this.buildUsingConsoleBatFileToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // changeToolStripMenuItem
            // 
            this.changeToolStripMenuItem.Name = "changeToolStripMenuItem";
            this.changeToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.changeToolStripMenuItem.Text = "Change File ...";
            this.changeToolStripMenuItem.ToolTipText = "Change this file";
            this.changeToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // buildDisabledToolStripMenuItem
            // 
            this.buildDisabledToolStripMenuItem.Name = "buildDisabledToolStripMenuItem";
            this.buildDisabledToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.buildDisabledToolStripMenuItem.Text = "Do not build";
            this.buildDisabledToolStripMenuItem.ToolTipText = "Do not build, instead use the existing executable image file as-is";
            this.buildDisabledToolStripMenuItem.Visible = false;
            this.buildDisabledToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // compileToolStripMenuItem
            // 
            this.compileToolStripMenuItem.Image = global::DevTool.Properties.Resources.Compile;
            this.compileToolStripMenuItem.Name = "compileToolStripMenuItem";
            this.compileToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.compileToolStripMenuItem.Text = "_cc_asm_";
            this.compileToolStripMenuItem.ToolTipText = "_compile_or_assemble_this_file";
            this.compileToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // addExistingToolStripMenuItem
            // 
            this.addExistingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cFileAddMenuItem,
            this.asmFileAddMenuItem,
            this.stateMachineAddMenuItem});
            this.addExistingToolStripMenuItem.Name = "addExistingToolStripMenuItem";
            this.addExistingToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.addExistingToolStripMenuItem.Text = "Add Existing";
            // 
            // cFileAddMenuItem
            // 
            this.cFileAddMenuItem.Image = global::DevTool.Properties.Resources.ProjImageSourceC;
            this.cFileAddMenuItem.Name = "cFileAddMenuItem";
            this.cFileAddMenuItem.Size = new System.Drawing.Size(149, 22);
            this.cFileAddMenuItem.Text = "\'C\' File";
            this.cFileAddMenuItem.ToolTipText = "Add an existing \'C\' file to the project";
            this.cFileAddMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // asmFileAddMenuItem
            // 
            this.asmFileAddMenuItem.Image = global::DevTool.Properties.Resources.ProjImageSourceAsm;
            this.asmFileAddMenuItem.Name = "asmFileAddMenuItem";
            this.asmFileAddMenuItem.Size = new System.Drawing.Size(149, 22);
            this.asmFileAddMenuItem.Text = "Assembly File";
            this.asmFileAddMenuItem.ToolTipText = "Add an existing \'Assembly\' file to the project";
            this.asmFileAddMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // stateMachineAddMenuItem
            // 
            this.stateMachineAddMenuItem.Image = global::DevTool.Properties.Resources.ProjImageSourceState;
            this.stateMachineAddMenuItem.Name = "stateMachineAddMenuItem";
            this.stateMachineAddMenuItem.Size = new System.Drawing.Size(149, 22);
            this.stateMachineAddMenuItem.Text = "State Machine";
            this.stateMachineAddMenuItem.ToolTipText = "Add an existing \'State Machine\' to the project";
            this.stateMachineAddMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // createNewFileProjectPopupMenuItem
            // 
            this.createNewFileProjectPopupMenuItem.Name = "createNewFileProjectPopupMenuItem";
            this.createNewFileProjectPopupMenuItem.Size = new System.Drawing.Size(205, 22);
            this.createNewFileProjectPopupMenuItem.Text = "Create New ...";
            this.createNewFileProjectPopupMenuItem.ToolTipText = "Create a new Primary Script file";
            this.createNewFileProjectPopupMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Image = global::DevTool.Properties.Resources.Edit;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.ToolTipText = "Open this file for editting";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // createNewProjectToolStripMenuItem
            // 
            this.createNewProjectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createNewCSourceFile,
            this.stateMachineToolStripMenuItem2,
            this.createNewAsmSourceFile});
            this.createNewProjectToolStripMenuItem.Name = "createNewProjectToolStripMenuItem";
            this.createNewProjectToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.createNewProjectToolStripMenuItem.Text = "Create New";
            this.createNewProjectToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // createNewCSourceFile
            // 
            this.createNewCSourceFile.Name = "createNewCSourceFile";
            this.createNewCSourceFile.Size = new System.Drawing.Size(149, 22);
            this.createNewCSourceFile.Text = "\'C\' File";
            this.createNewCSourceFile.ToolTipText = "Create a new \'C\' source code file";
            this.createNewCSourceFile.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // stateMachineToolStripMenuItem2
            // 
            this.stateMachineToolStripMenuItem2.Image = global::DevTool.Properties.Resources.ProjImageSourceState;
            this.stateMachineToolStripMenuItem2.Name = "stateMachineToolStripMenuItem2";
            this.stateMachineToolStripMenuItem2.Size = new System.Drawing.Size(149, 22);
            this.stateMachineToolStripMenuItem2.Text = "State Machine";
            this.stateMachineToolStripMenuItem2.ToolTipText = "Create a new \'State Machine\'";
            this.stateMachineToolStripMenuItem2.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // createNewAsmSourceFile
            // 
            this.createNewAsmSourceFile.Image = global::DevTool.Properties.Resources.ProjImageSourceAsm;
            this.createNewAsmSourceFile.Name = "createNewAsmSourceFile";
            this.createNewAsmSourceFile.Size = new System.Drawing.Size(149, 22);
            this.createNewAsmSourceFile.Text = "Assembly File";
            this.createNewAsmSourceFile.ToolTipText = "Create a new \'Assembly\' file";
            this.createNewAsmSourceFile.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.ToolTipText = "Remove this file";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.renameToolStripMenuItem.Text = "Rename";
            this.renameToolStripMenuItem.ToolTipText = "Rename this file";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // closeToolStripMenuItem5
            // 
            this.closeToolStripMenuItem5.Name = "closeToolStripMenuItem5";
            this.closeToolStripMenuItem5.Size = new System.Drawing.Size(205, 22);
            this.closeToolStripMenuItem5.Text = "Close";
            this.closeToolStripMenuItem5.ToolTipText = "Close this file";
            this.closeToolStripMenuItem5.Click += new System.EventHandler(this.ProjectMenuClick);
            // 
            // settingsToolStripMenuItem1
            // 
            this.settingsToolStripMenuItem1.Image = global::DevTool.Properties.Resources.ProjImageIdeOptions;
            this.settingsToolStripMenuItem1.Name = "settingsToolStripMenuItem1";
            this.settingsToolStripMenuItem1.Size = new System.Drawing.Size(205, 22);
            this.settingsToolStripMenuItem1.Text = "Settings";
            this.settingsToolStripMenuItem1.ToolTipText = "Open the \'Settings\' window";
            this.settingsToolStripMenuItem1.Click += new System.EventHandler(this.ProjectMenuClick);
        }
    }
}

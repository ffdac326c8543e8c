/*
 * Fills in the main window's menu dropdowns. For each menu item field it sets the icon from the
 * project's resources, the Name key, the initial size, the caption with its & mnemonic, the
 * tooltip and any shortcut key, then subscribes the Click handler. Parent items get their children
 * through DropDownItems.AddRange, and the array order there is the order shown on screen. The
 * top-level Build, Edit, Step, Run, Breakpoints and View menus share one DropDownOpening handler,
 * and most commands go to a few shared dispatchers (open file, build, run, breakpoint, write file,
 * view, help), which must therefore tell items apart by the sender they receive. The only state
 * touched is the form's own item fields, which must already be constructed before
 * InitializeComponentPart2 runs, and the method must run only once per form because every += adds
 * another subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevTool.Properties;



namespace DevTool   {
	public partial class MainForm : Form
	{
		/// <summary>
		/// Configures items on existing fields of this form and creates no items itself. Every
		/// statement dereferences a field, so each one must already hold a constructed
		/// ToolStripItem, or the first null one throws NullReferenceException and leaves the later
		/// items unconfigured. A second call would not reset anything: it would subscribe every
		/// Click and DropDownOpening handler again, so each click or menu opening would run its
		/// handler twice.
		/// </summary>
		private void InitializeComponentPart2 ()   {
			// Reads this form's own resource set, located through the MainForm type. In this
			// method it is used once, for the Startup Script tooltip, and it becomes unreachable
			// when the method returns, because no field keeps it.
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));

			// appMenuFileOpenExistingHeaderCode
			appMenuFileOpenExistingHeaderCode.Image = Resources.ProjImageSourceH;
			// Name matches the field name, so a lookup by key in a ToolStripItemCollection,
			// through Find or the string indexer, finds this item under the same string. Renaming
			// the field without renaming this string breaks that link.
			appMenuFileOpenExistingHeaderCode.Name = "appMenuFileOpenExistingHeaderCode";
			// Width 169 is shared by every Open Existing entry so the rows line up. Height 22 is
			// the row height of every dropdown item in this method; top-level menu bar items use
			// 20 and separators use 6.
			appMenuFileOpenExistingHeaderCode.Size = new System.Drawing.Size(169, 22);
			appMenuFileOpenExistingHeaderCode.Text = "Header File";
			appMenuFileOpenExistingHeaderCode.ToolTipText = "Open an existing Header file";
			// OpenFileMenuClick serves the Header, Primary Script, Startup Script, Vector and Text
			// File entries, five items in all. The handler receives the clicked item as sender and
			// must branch on it to know which kind of file to open. A new Open Existing entry
			// wired to it needs its own case there.
			appMenuFileOpenExistingHeaderCode.Click += new EventHandler(OpenFileMenuClick);

			// appMenuFileOpenExistingPrimaryScript
			appMenuFileOpenExistingPrimaryScript.Image = Resources.ProjImageScript;
			appMenuFileOpenExistingPrimaryScript.Name = "appMenuFileOpenExistingPrimaryScript";
			appMenuFileOpenExistingPrimaryScript.Size = new System.Drawing.Size(169, 22);
			appMenuFileOpenExistingPrimaryScript.Text = "Primary Script File";
			appMenuFileOpenExistingPrimaryScript.ToolTipText = "Open an existing Primary Script Commands file";
			appMenuFileOpenExistingPrimaryScript.Click += new EventHandler(OpenFileMenuClick);

			// appMenuFileOpenExistingStartupScript
			appMenuFileOpenExistingStartupScript.Image = Resources.ProjImageStartup;
			appMenuFileOpenExistingStartupScript.Name = "appMenuFileOpenExistingStartupScript";
			appMenuFileOpenExistingStartupScript.Size = new System.Drawing.Size(169, 22);
			appMenuFileOpenExistingStartupScript.Text = "Startup Script File";
			// Unlike its siblings, this tooltip comes from the resource set, looked up by this
			// exact key string. If the key is absent, GetString returns null and the item shows no
			// tooltip. If the item is renamed, this key and the resource entry must be changed
			// together.
			appMenuFileOpenExistingStartupScript.ToolTipText = resources.GetString("appMenuFileOpenExistingStartupScript.ToolTipText");
			appMenuFileOpenExistingStartupScript.Click += new EventHandler(OpenFileMenuClick);

			// appMenuFileOpenExistingVector
			appMenuFileOpenExistingVector.Image = Resources.ProjImageVector;
			appMenuFileOpenExistingVector.Name = "appMenuFileOpenExistingVector";
			appMenuFileOpenExistingVector.Size = new System.Drawing.Size(169, 22);
			appMenuFileOpenExistingVector.Text = "Vector File";
			appMenuFileOpenExistingVector.ToolTipText = "Open an existing Vector file";
			appMenuFileOpenExistingVector.Click += new EventHandler(OpenFileMenuClick);

			// appMenuFileOpenExistingTextFile
			appMenuFileOpenExistingTextFile.Name = "appMenuFileOpenExistingTextFile";
			appMenuFileOpenExistingTextFile.Size = new System.Drawing.Size(169, 22);
			appMenuFileOpenExistingTextFile.Text = "Text File";
			appMenuFileOpenExistingTextFile.ToolTipText = "Open an existing Text file";
			appMenuFileOpenExistingTextFile.Click += new EventHandler(OpenFileMenuClick);

			// appMenuFileOpenExistingLegacyProject
			appMenuFileOpenExistingLegacyProject.Name = "appMenuFileOpenExistingLegacyProject";
			appMenuFileOpenExistingLegacyProject.Size = new System.Drawing.Size(169, 22);
			appMenuFileOpenExistingLegacyProject.Text = "Legacy Project";
			appMenuFileOpenExistingLegacyProject.ToolTipText = "Open an existing legacy 'MtDt' Project File";
			// Legacy Project goes to its own handler instead of OpenFileMenuClick, so changes to
			// the shared open logic do not reach legacy project loading, and the reverse holds
			// too.
			appMenuFileOpenExistingLegacyProject.Click += new System.EventHandler(AppMenuFileOpenExistingLegacyProject_Click);

			// appMenuFileCreateNew
			appMenuFileCreateNew.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuFileProjectNew       ,
				appMenuFileCreateNewCFile   ,
				appMenuFileCreateNewStateMachine,
				appMenuFileCreateNewAsmFile ,
				appMenuFileCreateNewHeaderFile,
				appMenuFileCreateNewTextFile
			});
			// The Create New children are put into the submenu before their own properties are set
			// below. This works because AddRange stores the same object references, and the
			// property values assigned afterwards are the ones used when the submenu is drawn.
			appMenuFileCreateNew.Name = "appMenuFileCreateNew";
			// 264 is the File dropdown's item width, shared with Save File, Close, the Project
			// items, Write and Help. The Create New children use their own narrower width of 151.
			appMenuFileCreateNew.Size = new System.Drawing.Size(264, 22);
			appMenuFileCreateNew.Text = "Create New";

			// appMenuFileProjectNew
			appMenuFileProjectNew.Name = "appMenuFileProjectNew";
			appMenuFileProjectNew.Size = new System.Drawing.Size(151, 22);
			appMenuFileProjectNew.Text = "Project, ...";
			appMenuFileProjectNew.ToolTipText = "Create a brand new project";
			appMenuFileProjectNew.Click += new System.EventHandler(AppMenuCreateNewProject_Click);

			// appMenuFileCreateNewCFile
			appMenuFileCreateNewCFile.Image = Resources.ProjImageSourceC;
			appMenuFileCreateNewCFile.Name = "appMenuFileCreateNewCFile";
			appMenuFileCreateNewCFile.Size = new System.Drawing.Size(151, 22);
			appMenuFileCreateNewCFile.Text = "'C' File";
			appMenuFileCreateNewCFile.ToolTipText = "Create a new 'C' Source Code file";
			// Every Create New entry has a dedicated handler. Unlike the Open Existing group,
			// which shares OpenFileMenuClick, none of these handlers needs to test the sender to
			// know which kind of file to create.
			appMenuFileCreateNewCFile.Click += new EventHandler(AppMenuCreateCFile_Click);

			// appMenuFileCreateNewStateMachine
			appMenuFileCreateNewStateMachine.Image = Resources.ProjImageSourceState;
			appMenuFileCreateNewStateMachine.Name = "appMenuFileCreateNewStateMachine";
			appMenuFileCreateNewStateMachine.Size = new System.Drawing.Size(151, 22);
			appMenuFileCreateNewStateMachine.Text = "State Machine";
			appMenuFileCreateNewStateMachine.ToolTipText = "Create a new State Machine";
			appMenuFileCreateNewStateMachine.Click += new EventHandler(AppMenuCreateStateMachine_Click);

			// appMenuFileCreateNewAsmFile
			appMenuFileCreateNewAsmFile.Image = Resources.ProjImageSourceAsm;
			appMenuFileCreateNewAsmFile.Name = "appMenuFileCreateNewAsmFile";
			appMenuFileCreateNewAsmFile.Size = new System.Drawing.Size(151, 22);
			appMenuFileCreateNewAsmFile.Text = "Assembly File";
			appMenuFileCreateNewAsmFile.ToolTipText = "Create a new assembly file";
			appMenuFileCreateNewAsmFile.Click += new EventHandler(AppMenuCreateMc33816AsmFile_Click);

			// appMenuFileCreateNewHeaderFile
			appMenuFileCreateNewHeaderFile.Image = Resources.ProjImageSourceH;
			appMenuFileCreateNewHeaderFile.Name = "appMenuFileCreateNewHeaderFile";
			appMenuFileCreateNewHeaderFile.Size = new System.Drawing.Size(151, 22);
			appMenuFileCreateNewHeaderFile.Text = "'H' Header File";
			appMenuFileCreateNewHeaderFile.ToolTipText = "Create a new 'H' Header file";
			appMenuFileCreateNewHeaderFile.Click += new System.EventHandler(AppMenuCreateHeader_Click);

			// appMenuFileCreateNewTextFile
			appMenuFileCreateNewTextFile.Name = "appMenuFileCreateNewTextFile";
			appMenuFileCreateNewTextFile.Size = new System.Drawing.Size(151, 22);
			appMenuFileCreateNewTextFile.Text = "Text File";
			appMenuFileCreateNewTextFile.ToolTipText = "Create a new text or other file";
			appMenuFileCreateNewTextFile.Click += new System.EventHandler(AppMenuCreateTextFile_Click);

			// appMenuFileSaveFile
			appMenuFileSaveFile.Image = Resources.saveHS;
			appMenuFileSaveFile.Name = "appMenuFileSaveFile";
			// A shortcut set on the item itself works through the menu strip even while the
			// dropdown is closed, and pressing it raises the same Click event that a mouse click
			// on the item raises.
			appMenuFileSaveFile.ShortcutKeys = Keys.S | Keys.Control;
			appMenuFileSaveFile.Size = new System.Drawing.Size(264, 22);
			appMenuFileSaveFile.Text = "Save File";
			appMenuFileSaveFile.ToolTipText = "Save a file";

			// appMenuFileSaveAllFiles
			appMenuFileSaveAllFiles.Image = Resources.SaveAllHS;
			appMenuFileSaveAllFiles.Name = "appMenuFileSaveAllFiles";
			// Keys values combine with |. The modifier bits Shift, Control and Alt lie above the
			// key code, so one Keys value holds the key and all its modifiers, here S with Shift
			// and Control. The ShortcutKeys setter throws InvalidEnumArgumentException for a
			// combination that is not a valid shortcut, so an edit here can fail at run time while
			// the form loads.
			appMenuFileSaveAllFiles.ShortcutKeys = Keys.S | Keys.Shift | Keys.Control;
			appMenuFileSaveAllFiles.Size = new System.Drawing.Size(264, 22);
			appMenuFileSaveAllFiles.Text = "Save All Modified Files";
			appMenuFileSaveAllFiles.ToolTipText = "Save all modified files";
			// Save All uses SaveAllToolStripMenuItem_Click. Its shortcut differs from Save File
			// only by the Shift modifier, Ctrl+S against Ctrl+Shift+S.
			appMenuFileSaveAllFiles.Click += new EventHandler(SaveAllToolStripMenuItem_Click);

			// closeToolStripMenuItem3
			closeToolStripMenuItem3.Name = "closeToolStripMenuItem3";
			// Ctrl+F4 shares the F4 key with Goto Cursor (plain F4), Goto Delta Time Fast
			// (Shift+F4) and Goto Angle (Ctrl+Alt+F4) in the Run menu. Only the modifier keeps
			// these four commands apart, so a changed F4 modifier must not collide with the
			// others.
			closeToolStripMenuItem3.ShortcutKeys = Keys.F4 | Keys.Control;
			closeToolStripMenuItem3.Size = new System.Drawing.Size(264, 22);
			closeToolStripMenuItem3.Text = "Close";
			closeToolStripMenuItem3.ToolTipText = "Close the active window";
			closeToolStripMenuItem3.Click += new EventHandler(CloseToolStripMenuItem3_Click);

			// toolStripSeparator1
			toolStripSeparator1.Name = "toolStripSeparator1";
			// Separators are 6 pixels high and 3 pixels narrower than the items of their dropdown:
			// 261 against 264 here. The same 3-pixel gap holds in every dropdown in this method.
			toolStripSeparator1.Size = new System.Drawing.Size(261, 6);

			// appMenuFileProjectSave
			appMenuFileProjectSave.Name = "appMenuFileProjectSave";
			appMenuFileProjectSave.Size = new System.Drawing.Size(264, 22);
			appMenuFileProjectSave.Text = "Project, Save";
			appMenuFileProjectSave.ToolTipText = "Save the currently-open project";
			appMenuFileProjectSave.Click += new System.EventHandler(AppMenuFileProjectSave_Click);

			// appMenuFileProjectSaveAs
			appMenuFileProjectSaveAs.Name = "appMenuFileProjectSaveAs";
			appMenuFileProjectSaveAs.Size = new System.Drawing.Size(264, 22);
			appMenuFileProjectSaveAs.Text = "Project, Save As ...";
			appMenuFileProjectSaveAs.ToolTipText = "Save the currently-open project to a differently file";
			appMenuFileProjectSaveAs.Click += new System.EventHandler(AppMenuFileProjectSaveAs_Click);

			// toolStripSeparator29
			toolStripSeparator29.Name = "toolStripSeparator29";
			toolStripSeparator29.Size = new System.Drawing.Size(261, 6);

			// appMenuFileWrite
			appMenuFileWrite.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuFileWriteTraceBuffer ,
				windowSnapshotToolStripMenuItem ,
				appMenuFileWriteCodeCoverageStats ,
				appMenuFileWriteCodeLoadReport ,
				appMenuFileWriteSymbolTable
			});
			// The ampersand makes W the mnemonic, so typing W while the File dropdown is open
			// selects Write. The Write submenu's children all use width 216.
			appMenuFileWrite.Name = "appMenuFileWrite";
			appMenuFileWrite.Size = new System.Drawing.Size(264, 22);
			appMenuFileWrite.Text = "&Write";

			// appMenuFileWriteTraceBuffer
			appMenuFileWriteTraceBuffer.Name = "appMenuFileWriteTraceBuffer";
			appMenuFileWriteTraceBuffer.Size = new System.Drawing.Size(216, 22);
			appMenuFileWriteTraceBuffer.Text = "Write Trace Data to a File ...";
			appMenuFileWriteTraceBuffer.ToolTipText = "Write the contents (or selection) of the trace window to a file. (Note that a trace window must be the active window.)";
			// AppMenuWriteFile_Click serves Trace Data, Code Coverage Statistics, Code Load Report
			// and Symbol Table, so it must branch on the sender to decide what to write. Window
			// Snapshot, though in the same submenu, goes to AppMenuCreateSnapshotFile_Click
			// instead.
			appMenuFileWriteTraceBuffer.Click += new System.EventHandler(AppMenuWriteFile_Click);

			// windowSnapshotToolStripMenuItem
			windowSnapshotToolStripMenuItem.Image = Resources.Snapshot;
			windowSnapshotToolStripMenuItem.Name = "windowSnapshotToolStripMenuItem";
			windowSnapshotToolStripMenuItem.Size = new System.Drawing.Size(216, 22);
			windowSnapshotToolStripMenuItem.Text = "Window Snapshot ...";
			windowSnapshotToolStripMenuItem.ToolTipText = "Write a snapshot image of the window to file";
			windowSnapshotToolStripMenuItem.Click += new System.EventHandler(AppMenuCreateSnapshotFile_Click);

			// appMenuFileWriteCodeCoverageStats
			appMenuFileWriteCodeCoverageStats.Name = "appMenuFileWriteCodeCoverageStats";
			appMenuFileWriteCodeCoverageStats.Size = new System.Drawing.Size(216, 22);
			// "C&overage" puts the mnemonic on o, while Code Load Report and Symbol Table use C
			// and S. The three letters stay distinct inside the Write submenu. Two items sharing a
			// mnemonic would make the key cycle between them instead of choosing one.
			appMenuFileWriteCodeCoverageStats.Text = "Code C&overage Statistics ...";
			appMenuFileWriteCodeCoverageStats.ToolTipText = "Write the Code Coverage Statistics to a file";
			appMenuFileWriteCodeCoverageStats.Click += new System.EventHandler(AppMenuWriteFile_Click);

			// appMenuFileWriteCodeLoadReport
			appMenuFileWriteCodeLoadReport.Name = "appMenuFileWriteCodeLoadReport";
			appMenuFileWriteCodeLoadReport.Size = new System.Drawing.Size(216, 22);
			appMenuFileWriteCodeLoadReport.Text = "&Code Load Report ...";
			appMenuFileWriteCodeLoadReport.ToolTipText = "Write a Code Load Report to a file";
			appMenuFileWriteCodeLoadReport.Click += new System.EventHandler(AppMenuWriteFile_Click);

			// appMenuFileWriteSymbolTable
			appMenuFileWriteSymbolTable.Name = "appMenuFileWriteSymbolTable";
			appMenuFileWriteSymbolTable.Size = new System.Drawing.Size(216, 22);
			appMenuFileWriteSymbolTable.Text = "&Symbol Table ...";
			appMenuFileWriteSymbolTable.ToolTipText = "Write the symbol table to a file";
			appMenuFileWriteSymbolTable.Click += new System.EventHandler(AppMenuWriteFile_Click);

			// toolStripSeparator39
			toolStripSeparator39.Name = "toolStripSeparator39";
			toolStripSeparator39.Size = new System.Drawing.Size(261, 6);

			// helpFileMenuItem
			helpFileMenuItem.Image = Resources.Help;
			helpFileMenuItem.Name = "helpFileMenuItem";
			helpFileMenuItem.Size = new System.Drawing.Size(264, 22);
			helpFileMenuItem.Text = "&Help";
			helpFileMenuItem.ToolTipText = "Get help on the 'File' Menu";
			// OpenHelp is the Click handler for the Help entry of the File, Build, Edit, Step, Run
			// and Breakpoints menus. It must work out from the sender which menu's help it was
			// asked for.
			helpFileMenuItem.Click += new EventHandler(OpenHelp);

			// exitToolStripMenuItem
			exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			exitToolStripMenuItem.Size = new System.Drawing.Size(264, 22);
			exitToolStripMenuItem.Text = "Exit";
			exitToolStripMenuItem.Click += new EventHandler(ExitToolStripMenuItem_Click);

			// appMenuBuild
			appMenuBuild.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuBuildAll             ,
				appMenuBuildMake            ,
				appMenuBuildCompile         ,
				appMenuBuildReloadAllTargetExes ,
				appMenuBuildReloadOneTargetExe  ,
				appMenuBuildSeparatorReParse,
				appMenuBuildReParsePrimaryScript,
				appMenuBuildReParseStartupScript,
				appMenuBuildReParseVector   ,
				toolStripSeparator31        ,
				helpBuildMenuItem
			});
			// Top-level items sit on the menu bar and use height 20, like Edit, Step, Run,
			// Breakpoints and View. Their widths, from 39 for Edit to 81 for Breakpoints, follow
			// the length of each caption.
			appMenuBuild.Name = "appMenuBuild";
			appMenuBuild.Size = new System.Drawing.Size(46, 20);
			appMenuBuild.Text = "&Build";
			// HandleAppMenuOpening runs each time this dropdown is about to appear, before its
			// items are painted. The same handler is wired to Build, Edit, Step, Run, Breakpoints
			// and View, so it has to tell the menus apart by sender. Any state it sets on items
			// shows in the dropdown being opened.
			appMenuBuild.DropDownOpening += new EventHandler(HandleAppMenuOpening);

			// appMenuBuildAll
			appMenuBuildAll.Name = "appMenuBuildAll";
			appMenuBuildAll.ShortcutKeys = Keys.B | Keys.Shift | Keys.Control;
			appMenuBuildAll.Size = new System.Drawing.Size(256, 22);
			appMenuBuildAll.Text = "Build &All";
			appMenuBuildAll.ToolTipText = "Build All Code, compiling/assembling/linking regardless of whether or not files are out of date";
			// HandleAppMenuBuildClick serves Build All, Make, Compile and the three Re-Parse
			// entries, six items in all, so it branches on the sender. The two reload entries in
			// the same menu go to ReloadExecutableFilesClick instead.
			appMenuBuildAll.Click += new EventHandler(HandleAppMenuBuildClick);

			// appMenuBuildMake
			appMenuBuildMake.Name = "appMenuBuildMake";
			appMenuBuildMake.ShortcutKeys = Keys.M | Keys.Shift | Keys.Control;
			appMenuBuildMake.Size = new System.Drawing.Size(256, 22);
			appMenuBuildMake.Text = "&Make";
			appMenuBuildMake.ToolTipText = "Compile source files that have changed, link if needed";
			appMenuBuildMake.Click += new EventHandler(HandleAppMenuBuildClick);

			// appMenuBuildCompile
			appMenuBuildCompile.Image = Resources.Compile;
			appMenuBuildCompile.Name = "appMenuBuildCompile";
			// Alt+F9 shares the F9 key with Go (plain F9) and Reset And Go (Ctrl+F9) in the Run
			// menu. Only the modifier separates compiling from starting execution.
			appMenuBuildCompile.ShortcutKeys = Keys.F9 | Keys.Alt;
			appMenuBuildCompile.Size = new System.Drawing.Size(256, 22);
			appMenuBuildCompile.Text = "&Compile";
			appMenuBuildCompile.ToolTipText = "Compile/Assemble One File";
			appMenuBuildCompile.Click += new EventHandler(HandleAppMenuBuildClick);

			// appMenuBuildReloadAllTargetExes
			appMenuBuildReloadAllTargetExes.Name = "appMenuBuildReloadAllTargetExes";
			// X appears with three modifier sets in this method: Ctrl+Alt+X reloads all
			// executables, Ctrl+Shift+X reloads one, and Ctrl+X is Cut. A change to either reload
			// shortcut must keep clear of plain Ctrl+X.
			appMenuBuildReloadAllTargetExes.ShortcutKeys = Keys.X | Keys.Control | Keys.Alt;
			appMenuBuildReloadAllTargetExes.Size = new System.Drawing.Size(256, 22);
			appMenuBuildReloadAllTargetExes.Text = "Reload All Executables";
			appMenuBuildReloadAllTargetExes.ToolTipText = "Reload all executables for targets that use an external batch file to build the executable code image.";
			appMenuBuildReloadAllTargetExes.Click += new EventHandler(ReloadExecutableFilesClick);

			// appMenuBuildReloadOneTargetExe
			appMenuBuildReloadOneTargetExe.Name = "appMenuBuildReloadOneTargetExe";
			appMenuBuildReloadOneTargetExe.ShortcutKeys = Keys.X | Keys.Shift | Keys.Control;
			appMenuBuildReloadOneTargetExe.Size = new System.Drawing.Size(256, 22);
			appMenuBuildReloadOneTargetExe.Text = "reload_executable";
			appMenuBuildReloadOneTargetExe.ToolTipText = "Reload the active target's exectuable code image (note that this is only available if the code is built using an external batch file.";
			// ReloadExecutableFilesClick is shared by Reload All and Reload One, so whether one
			// target or all targets are reloaded depends only on which item arrives as sender.
			appMenuBuildReloadOneTargetExe.Click += new EventHandler(ReloadExecutableFilesClick);

			// appMenuBuildSeparatorReParse
			appMenuBuildSeparatorReParse.Name = "appMenuBuildSeparatorReParse";
			appMenuBuildSeparatorReParse.Size = new System.Drawing.Size(253, 6);

			// appMenuBuildReParsePrimaryScript
			appMenuBuildReParsePrimaryScript.Image = Resources.ProjImageScript;
			appMenuBuildReParsePrimaryScript.Name = "appMenuBuildReParsePrimaryScript";
			appMenuBuildReParsePrimaryScript.Size = new System.Drawing.Size(256, 22);
			appMenuBuildReParsePrimaryScript.Text = "Re-Parse Primary Script";
			appMenuBuildReParsePrimaryScript.ToolTipText = "Re-Parse and Reload the Primary Script file (Use Ctrl+R when editing)";
			appMenuBuildReParsePrimaryScript.Click += new EventHandler(HandleAppMenuBuildClick);

			// appMenuBuildReParseStartupScript
			appMenuBuildReParseStartupScript.Image = Resources.ProjImageStartup;
			appMenuBuildReParseStartupScript.Name = "appMenuBuildReParseStartupScript";
			appMenuBuildReParseStartupScript.Size = new System.Drawing.Size(256, 22);
			appMenuBuildReParseStartupScript.Text = "Re-Parse Startup Script";
			appMenuBuildReParseStartupScript.ToolTipText = "Re-Parse and Reload the Startup Script file (Use Ctrl+R when editing)";
			appMenuBuildReParseStartupScript.Click += new EventHandler(HandleAppMenuBuildClick);

			// appMenuBuildReParseVector
			appMenuBuildReParseVector.Image = Resources.ProjImageVector;
			appMenuBuildReParseVector.Name = "appMenuBuildReParseVector";
			appMenuBuildReParseVector.Size = new System.Drawing.Size(256, 22);
			appMenuBuildReParseVector.Text = "Re-Parse Vector";
			appMenuBuildReParseVector.ToolTipText = "Re-Parse and Reload the script file (Use Ctrl+R when editing)";
			appMenuBuildReParseVector.Click += new EventHandler(HandleAppMenuBuildClick);

			// toolStripSeparator31
			toolStripSeparator31.Name = "toolStripSeparator31";
			toolStripSeparator31.Size = new System.Drawing.Size(253, 6);

			// helpBuildMenuItem
			helpBuildMenuItem.Image = Resources.Help;
			helpBuildMenuItem.Name = "helpBuildMenuItem";
			helpBuildMenuItem.Size = new System.Drawing.Size(256, 22);
			helpBuildMenuItem.Text = "&Help";
			helpBuildMenuItem.ToolTipText = "Get Help on the 'Build' Menu";
			helpBuildMenuItem.Click += new EventHandler(OpenHelp);

			// appMenuEdit
			appMenuEdit.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuEditGotoError,
				appMenuEditGotoLine ,
				searchToolStripMenuItem ,
				appMenuEditBookmarks,
				toolStripSeparator38,
				appMenuEditSelectAll,
				toolStripSeparator36,
				appMenuEditCut1,
				appMenuEditCopy1,
				appMenuEditPaste1,
				appMenuEditCut2,
				appMenuEditCopy2,
				appMenuEditPaste2,
				copySnapshotToolStripMenuItem,
				toolStripSeparator24,
				appMenuEditUndo     ,
				appMenuEditRedo     ,
				toolStripSeparator37,
				appMenuEditBlockIndent ,
				appMenuEditBlockUnIndent ,
				toolStripSeparator8,
				appMenuEnterEditMode,
				toolStripSeparator16, helpEditMenuItem
			});
			// The Edit dropdown's items use width 219 and its separators 216. The AddRange order
			// above fixes the on-screen order, including the hidden Cut1/Copy1/Paste1 rows placed
			// just before their visible twins.
			appMenuEdit.Name = "appMenuEdit";
			appMenuEdit.Size = new System.Drawing.Size(39, 20);
			appMenuEdit.Text = "&Edit";
			appMenuEdit.DropDownOpening += new EventHandler(HandleAppMenuOpening);

			// appMenuEditGotoError
			appMenuEditGotoError.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuEditGotoErrorFirst   ,
				appMenuEditGotoErrorPrevious,
				appMenuEditGotoErrorNext    ,
				appMenuEditGotoErrorLast
			});
			// Goto Error, Find and Bookmarks act only as submenu parents. Hovering over them opens
			// their children, so only their name, size and caption are set here.
			appMenuEditGotoError.Name = "appMenuEditGotoError";
			appMenuEditGotoError.Size = new System.Drawing.Size(219, 22);
			appMenuEditGotoError.Text = "Goto Error";

			// appMenuEditGotoErrorFirst
			appMenuEditGotoErrorFirst.Name = "appMenuEditGotoErrorFirst";
			// Keys.MButton | Keys.Space is 4 | 32 = 36, which is the code of Keys.Home. With Shift
			// and Control added, this item's shortcut is Ctrl+Shift+Home.
			appMenuEditGotoErrorFirst.ShortcutKeys = Keys.MButton | Keys.Space | Keys.Shift | Keys.Control;
			appMenuEditGotoErrorFirst.Size = new System.Drawing.Size(200, 22);
			appMenuEditGotoErrorFirst.Text = "First";
			appMenuEditGotoErrorFirst.ToolTipText = "Goto the first build or parse error listed in the Output Window";

			// appMenuEditGotoErrorPrevious
			appMenuEditGotoErrorPrevious.Name = "appMenuEditGotoErrorPrevious";
			// Keys.RButton | Keys.MButton | Keys.Space is 2 | 4 | 32 = 38, the code of Keys.Up, so
			// this shortcut is Ctrl+Shift+Up.
			appMenuEditGotoErrorPrevious.ShortcutKeys = Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift | Keys.Control;
			appMenuEditGotoErrorPrevious.Size = new System.Drawing.Size(200, 22);
			appMenuEditGotoErrorPrevious.Text = "Previous";
			appMenuEditGotoErrorPrevious.ToolTipText = "Goto the previous build or parse error listed in the Output Window";

			// appMenuEditGotoErrorNext
			appMenuEditGotoErrorNext.Name = "appMenuEditGotoErrorNext";
			// Keys.Back | Keys.Space is 8 | 32 = 40, the code of Keys.Down, so this shortcut is
			// Ctrl+Shift+Down.
			appMenuEditGotoErrorNext.ShortcutKeys = Keys.Back | Keys.Space | Keys.Shift | Keys.Control;
			appMenuEditGotoErrorNext.Size = new System.Drawing.Size(200, 22);
			appMenuEditGotoErrorNext.Text = "Next";
			appMenuEditGotoErrorNext.ToolTipText = "Goto the next build or parse error listed in the Output Window";

			// appMenuEditGotoErrorLast
			appMenuEditGotoErrorLast.Name = "appMenuEditGotoErrorLast";
			// Keys.LButton | Keys.RButton | Keys.Space is 1 | 2 | 32 = 35, the code of Keys.End.
			// The four Goto Error entries are therefore Ctrl+Shift with Home, Up, Down and End.
			appMenuEditGotoErrorLast.ShortcutKeys = Keys.LButton | Keys.RButton | Keys.Space | Keys.Shift | Keys.Control;
			appMenuEditGotoErrorLast.Size = new System.Drawing.Size(200, 22);
			appMenuEditGotoErrorLast.Text = "Last";
			appMenuEditGotoErrorLast.ToolTipText = "Goto the last build or parse error listed in the Output Window";

			// appMenuEditGotoLine
			appMenuEditGotoLine.Name = "appMenuEditGotoLine";
			appMenuEditGotoLine.ShortcutKeys = Keys.N | Keys.Control;
			appMenuEditGotoLine.Size = new System.Drawing.Size(219, 22);
			appMenuEditGotoLine.Text = "Goto Line ...";
			appMenuEditGotoLine.ToolTipText = "Goto a line in the current file";

			// searchToolStripMenuItem
			searchToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuEditFind,
				appMenuEditFindInFiles ,
				appMenuEditReplace,
				appMenuEditFindRepeat
			});
			searchToolStripMenuItem.Name = "searchToolStripMenuItem";
			searchToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
			searchToolStripMenuItem.Text = "Find";

			// appMenuEditFind
			appMenuEditFind.Image = Resources.Search;
			appMenuEditFind.Name = "appMenuEditFind";
			// Ctrl+F searches the current file and Ctrl+Shift+F searches in files. Adding Shift
			// widens the scope of the search.
			appMenuEditFind.ShortcutKeys = Keys.F | Keys.Control;
			appMenuEditFind.Size = new System.Drawing.Size(208, 22);
			appMenuEditFind.Text = "Find";
			appMenuEditFind.ToolTipText = "Search for text in the current file";

			// appMenuEditFindInFiles
			appMenuEditFindInFiles.Name = "appMenuEditFindInFiles";
			appMenuEditFindInFiles.ShortcutKeys = Keys.F | Keys.Shift | Keys.Control;
			appMenuEditFindInFiles.Size = new System.Drawing.Size(208, 22);
			appMenuEditFindInFiles.Text = "Find in Files";
			appMenuEditFindInFiles.ToolTipText = "Search for text in multiple files";
			// Find in Files is bound straight to FindInFiles rather than to a shared dispatcher,
			// so that method needs no sender test.
			appMenuEditFindInFiles.Click += new EventHandler(FindInFiles);

			// appMenuEditReplace
			appMenuEditReplace.Image = Resources.Replace;
			appMenuEditReplace.Name = "appMenuEditReplace";
			appMenuEditReplace.ShortcutKeys = Keys.H | Keys.Control;
			appMenuEditReplace.Size = new System.Drawing.Size(208, 22);
			appMenuEditReplace.Text = "Replace";
			appMenuEditReplace.ToolTipText = "Replace text in current file";

			// appMenuEditFindRepeat
			appMenuEditFindRepeat.Name = "appMenuEditFindRepeat";
			// Function keys are valid shortcuts without a modifier. That is why F3 here, and F2,
			// F4, F7, F8 and F9 elsewhere, can stand alone, while letter keys in this method
			// always carry Control.
			appMenuEditFindRepeat.ShortcutKeys = Keys.F3;
			appMenuEditFindRepeat.Size = new System.Drawing.Size(208, 22);
			appMenuEditFindRepeat.Text = "Repeat";
			appMenuEditFindRepeat.ToolTipText = "Repeat last find or replace operation";

			// appMenuEditBookmarks
			appMenuEditBookmarks.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuEditBookmarkToggle   ,
				appMenuEditBookmarkGotoNext ,
				appMenuEditBookmarkDeleteAll
			});
			appMenuEditBookmarks.Name = "appMenuEditBookmarks";
			appMenuEditBookmarks.Size = new System.Drawing.Size(219, 22);
			appMenuEditBookmarks.Text = "Bookmarks";

			// appMenuEditBookmarkToggle
			appMenuEditBookmarkToggle.Image = Resources.SidebarBookmark;
			appMenuEditBookmarkToggle.Name = "appMenuEditBookmarkToggle";
			// Ctrl+K toggles one bookmark and Ctrl+Alt+K deletes all of them. Only the Alt
			// modifier separates a single toggle from removing every bookmark.
			appMenuEditBookmarkToggle.ShortcutKeys = Keys.K | Keys.Control;
			appMenuEditBookmarkToggle.Size = new System.Drawing.Size(188, 22);
			appMenuEditBookmarkToggle.Text = "Toggle";
			appMenuEditBookmarkToggle.ToolTipText = "Toggle bookmark at cursor location";

			// appMenuEditBookmarkGotoNext
			appMenuEditBookmarkGotoNext.Name = "appMenuEditBookmarkGotoNext";
			appMenuEditBookmarkGotoNext.ShortcutKeys = Keys.J | Keys.Control;
			appMenuEditBookmarkGotoNext.Size = new System.Drawing.Size(188, 22);
			appMenuEditBookmarkGotoNext.Text = "Goto Next";
			appMenuEditBookmarkGotoNext.ToolTipText = "Goto next bookmark";
			// Goto Next and Delete All each have a dedicated handler, so neither has to inspect
			// the sender.
			appMenuEditBookmarkGotoNext.Click += new System.EventHandler(HandleGotoNextBookmark);

			// appMenuEditBookmarkDeleteAll
			appMenuEditBookmarkDeleteAll.Name = "appMenuEditBookmarkDeleteAll";
			appMenuEditBookmarkDeleteAll.ShortcutKeys = Keys.K | Keys.Control | Keys.Alt;
			appMenuEditBookmarkDeleteAll.Size = new System.Drawing.Size(188, 22);
			appMenuEditBookmarkDeleteAll.Text = "Delete All";
			appMenuEditBookmarkDeleteAll.ToolTipText = "Delete all bookmarks";
			appMenuEditBookmarkDeleteAll.Click += new System.EventHandler(HandleDeleteAllBookmarks);

			// toolStripSeparator38
			toolStripSeparator38.Name = "toolStripSeparator38";
			toolStripSeparator38.Size = new System.Drawing.Size(216, 6);

			// appMenuEditSelectAll
			appMenuEditSelectAll.Name = "appMenuEditSelectAll";
			// A is used with three modifier sets: Ctrl+A selects all, Ctrl+Shift+A runs one angle
			// tooth, and Ctrl+Alt+A opens the multi-tooth dialog in the Step menu.
			appMenuEditSelectAll.ShortcutKeys = Keys.A | Keys.Control;
			appMenuEditSelectAll.Size = new System.Drawing.Size(219, 22);
			appMenuEditSelectAll.Text = "Select All";
			appMenuEditSelectAll.ToolTipText = "Select all items or text in the current window";

			// toolStripSeparator36
			toolStripSeparator36.Name = "toolStripSeparator36";
			toolStripSeparator36.Size = new System.Drawing.Size(216, 6);

			// appMenuEditCut1
			appMenuEditCut1.Image = Resources.CutHS;
			appMenuEditCut1.Name = "appMenuEditCut1";
			// Keys.RButton | Keys.MButton | Keys.Back | Keys.Space is 2 | 4 | 8 | 32 = 46, the
			// code of Keys.Delete, so this Cut carries Shift+Delete.
			appMenuEditCut1.ShortcutKeys = Keys.RButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift;
			appMenuEditCut1.Size = new System.Drawing.Size(219, 22);
			appMenuEditCut1.Text = "Cut";
			appMenuEditCut1.ToolTipText = "Cut";
			// Hidden, so the dropdown shows only the Cut, Copy and Paste rows that use Ctrl+X,
			// Ctrl+C and Ctrl+V. These three hidden rows repeat the same captions and icons with
			// the Delete and Insert based key combinations.
			appMenuEditCut1.Visible = false;

			// appMenuEditCopy1
			appMenuEditCopy1.Image = Resources.CopyHS;
			appMenuEditCopy1.Name = "appMenuEditCopy1";
			// Keys.LButton | Keys.MButton | Keys.Back | Keys.Space is 1 | 4 | 8 | 32 = 45, the
			// code of Keys.Insert, so this Copy carries Ctrl+Insert.
			appMenuEditCopy1.ShortcutKeys = Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Control;
			appMenuEditCopy1.Size = new System.Drawing.Size(219, 22);
			appMenuEditCopy1.Text = "Copy";
			appMenuEditCopy1.ToolTipText = "Copy";
			appMenuEditCopy1.Visible = false;

			// appMenuEditPaste1
			appMenuEditPaste1.Image = Resources.PasteHS;
			appMenuEditPaste1.Name = "appMenuEditPaste1";
			// The same 45, Keys.Insert, is used here with Shift instead of Control, giving
			// Shift+Insert for Paste.
			appMenuEditPaste1.ShortcutKeys = Keys.LButton | Keys.MButton | Keys.Back | Keys.Space | Keys.Shift;
			appMenuEditPaste1.Size = new System.Drawing.Size(219, 22);
			appMenuEditPaste1.Text = "Paste";
			appMenuEditPaste1.ToolTipText = "Paste";
			appMenuEditPaste1.Visible = false;

			// appMenuEditCut2
			appMenuEditCut2.Image = Resources.CutHS;
			appMenuEditCut2.Name = "appMenuEditCut2";
			// These are the visible Cut, Copy and Paste rows, on Ctrl+X, Ctrl+C and Ctrl+V. Their
			// icons are the same resources as the hidden trio above, so only the shortcut differs
			// between each pair.
			appMenuEditCut2.ShortcutKeys = Keys.X | Keys.Control;
			appMenuEditCut2.Size = new System.Drawing.Size(219, 22);
			appMenuEditCut2.Text = "Cut";
			appMenuEditCut2.ToolTipText = "Cut";

			// appMenuEditCopy2
			appMenuEditCopy2.Image = Resources.CopyHS;
			appMenuEditCopy2.Name = "appMenuEditCopy2";
			appMenuEditCopy2.ShortcutKeys = Keys.C | Keys.Control;
			appMenuEditCopy2.Size = new System.Drawing.Size(219, 22);
			appMenuEditCopy2.Text = "Copy";
			appMenuEditCopy2.ToolTipText = "Copy";

			// appMenuEditPaste2
			appMenuEditPaste2.Image = Resources.PasteHS;
			appMenuEditPaste2.Name = "appMenuEditPaste2";
			appMenuEditPaste2.ShortcutKeys = Keys.V | Keys.Control;
			appMenuEditPaste2.Size = new System.Drawing.Size(219, 22);
			appMenuEditPaste2.Text = "Paste";
			appMenuEditPaste2.ToolTipText = "Paste";

			// copySnapshotToolStripMenuItem
			copySnapshotToolStripMenuItem.Image = Resources.Snapshot;
			copySnapshotToolStripMenuItem.Name = "copySnapshotToolStripMenuItem";
			// Ctrl+Alt+C puts a window image on the clipboard through
			// AppMenuCopySnapshotToClipboard. File > Write > Window Snapshot uses the same
			// Snapshot icon but a different handler, which writes the image to a file.
			copySnapshotToolStripMenuItem.ShortcutKeys = Keys.C | Keys.Control | Keys.Alt;
			copySnapshotToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
			copySnapshotToolStripMenuItem.Text = "Copy Snapshot";
			copySnapshotToolStripMenuItem.ToolTipText = "Copy a snapshot image of the window to the clipboard";
			copySnapshotToolStripMenuItem.Click += new System.EventHandler(AppMenuCopySnapshotToClipboard);

			// toolStripSeparator24
			toolStripSeparator24.Name = "toolStripSeparator24";
			toolStripSeparator24.Size = new System.Drawing.Size(216, 6);

			// appMenuEditUndo
			appMenuEditUndo.Name = "appMenuEditUndo";
			// Ctrl+Z and Ctrl+Y are set on the menu items, so pressing either raises the item's
			// Click event.
			appMenuEditUndo.ShortcutKeys = Keys.Z | Keys.Control;
			appMenuEditUndo.Size = new System.Drawing.Size(219, 22);
			appMenuEditUndo.Text = "Undo";
			appMenuEditUndo.ToolTipText = "Under the previous edit operation in the active file";

			// appMenuEditRedo
			appMenuEditRedo.Name = "appMenuEditRedo";
			appMenuEditRedo.ShortcutKeys = Keys.Y | Keys.Control;
			appMenuEditRedo.Size = new System.Drawing.Size(219, 22);
			appMenuEditRedo.Text = "Redo";
			appMenuEditRedo.ToolTipText = "Redo the previously-undone edit operation in the active file";

			// toolStripSeparator37
			toolStripSeparator37.Name = "toolStripSeparator37";
			toolStripSeparator37.Size = new System.Drawing.Size(216, 6);

			// appMenuEditBlockIndent
			appMenuEditBlockIndent.Name = "appMenuEditBlockIndent";
			appMenuEditBlockIndent.Size = new System.Drawing.Size(219, 22);
			appMenuEditBlockIndent.Text = "Block Indent";
			appMenuEditBlockIndent.ToolTipText = "Indents the selected text lines";
			// BlockIndentToolStripMenuItem_Click serves both Block Indent and Block UnIndent, so
			// the direction of the shift can only come from which item is the sender. Neither item
			// has a shortcut key.
			appMenuEditBlockIndent.Click += new System.EventHandler(BlockIndentToolStripMenuItem_Click);

			// appMenuEditBlockUnIndent
			appMenuEditBlockUnIndent.Name = "appMenuEditBlockUnIndent";
			appMenuEditBlockUnIndent.Size = new System.Drawing.Size(219, 22);
			appMenuEditBlockUnIndent.Text = "BlockUnIndent";
			appMenuEditBlockUnIndent.ToolTipText = "Un-indents the selected text lines";
			appMenuEditBlockUnIndent.Click += new System.EventHandler(BlockIndentToolStripMenuItem_Click);

			// toolStripSeparator8
			toolStripSeparator8.Name = "toolStripSeparator8";
			toolStripSeparator8.Size = new System.Drawing.Size(216, 6);

			// appMenuEnterEditMode
			appMenuEnterEditMode.Image = Resources.EnterEditIdeMode;
			appMenuEnterEditMode.Name = "appMenuEnterEditMode";
			appMenuEnterEditMode.ShortcutKeys = Keys.F2 | Keys.Control;
			appMenuEnterEditMode.Size = new System.Drawing.Size(219, 22);
			appMenuEnterEditMode.Text = "Enter Edit Mode";
			appMenuEnterEditMode.ToolTipText = "Terminate the simulation and put the IDE into 'Edit' mode";
			// Enter Edit Mode sits in the Edit menu but goes to HandleAppMenuRunClick, the
			// dispatcher for the Step and Run menus, so that handler must recognise this item as
			// well. Ctrl+F2 sits next to F2, Shift+F2 and Ctrl+Alt+F2, which the Breakpoints menu
			// uses.
			appMenuEnterEditMode.Click += new System.EventHandler(HandleAppMenuRunClick);

			// toolStripSeparator16
			toolStripSeparator16.Name = "toolStripSeparator16";
			toolStripSeparator16.Size = new System.Drawing.Size(216, 6);

			// helpEditMenuItem
			helpEditMenuItem.Image = Resources.Help;
			helpEditMenuItem.Name = "helpEditMenuItem";
			helpEditMenuItem.Size = new System.Drawing.Size(219, 22);
			helpEditMenuItem.Text = "Help";
			helpEditMenuItem.ToolTipText = "Get Help on the 'Edit' Menu";
			helpEditMenuItem.Click += new EventHandler(OpenHelp);

			// appMenuStep
			appMenuStep.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuItemStepInto,
				appMenuItemStepOver ,
				appMenuItemStepOut  ,
				appMenuItemStepScript ,
				toolStripSeparator32,
				appMenuItemStepAssembly,
				appMenuItemStepAssemblyN,
				appMenuItemStepAnything,
				appMenuSeperatorStepThread,
				appMenuItemThreadStart,
				appMenuItemThreadEnd,
				appMenuSeperatorStepAngle,
				appMenuItemAngleTick,
				appMenuItemAngleToothTool,
				appMenuItemAngleTeeth,
				toolStripSeparator13,
				cursorToPCToolStripMenuItem,
				toolStripSeparator14,
				helpStepMenuItem
			});
			// The Step dropdown's items use width 225 and its separators 222.
			appMenuStep.Name = "appMenuStep";
			appMenuStep.Size = new System.Drawing.Size(42, 20);
			appMenuStep.Text = "&Step";
			appMenuStep.DropDownOpening += new System.EventHandler(HandleAppMenuOpening);

			// appMenuItemStepInto
			appMenuItemStepInto.Image = Resources.StepInto;
			appMenuItemStepInto.Name = "appMenuItemStepInto";
			// The step keys are F7 for Into, F8 for Over, Ctrl+Alt+F8 for Out, Shift+F8 for Script
			// and Ctrl+F7 for Anything. Into and Anything share F7, and the other three share F8.
			appMenuItemStepInto.ShortcutKeys = Keys.F7;
			appMenuItemStepInto.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepInto.Text = "&Into";
			appMenuItemStepInto.ToolTipText = "Step Code ... Enter Any Called Function";
			// HandleAppMenuRunClick receives every stepping, thread, angle, run, reset, pause and
			// goto entry, plus Enter Edit Mode. It tells them apart only by sender, so any item
			// newly routed to it needs a matching case there.
			appMenuItemStepInto.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemStepOver
			appMenuItemStepOver.Image = Resources.StepOver;
			appMenuItemStepOver.Name = "appMenuItemStepOver";
			appMenuItemStepOver.ShortcutKeys = Keys.F8;
			appMenuItemStepOver.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepOver.Text = "&Over";
			appMenuItemStepOver.ToolTipText = "Step Over Code, Skipping any Called Function";
			appMenuItemStepOver.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemStepOut
			appMenuItemStepOut.Image = Resources.StepOut;
			appMenuItemStepOut.Name = "appMenuItemStepOut";
			appMenuItemStepOut.ShortcutKeys = Keys.F8 | Keys.Control | Keys.Alt;
			appMenuItemStepOut.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepOut.Text = "O&ut";
			appMenuItemStepOut.ToolTipText = "Step Code, Exitting Any Called Function";
			appMenuItemStepOut.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemStepScript
			appMenuItemStepScript.Image = Resources.StepScript;
			appMenuItemStepScript.Name = "appMenuItemStepScript";
			appMenuItemStepScript.ShortcutKeys = Keys.F8 | Keys.Shift;
			appMenuItemStepScript.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepScript.Text = "Script";
			appMenuItemStepScript.ToolTipText = "Step One Script Command";
			appMenuItemStepScript.Click += new System.EventHandler(HandleAppMenuRunClick);

			// toolStripSeparator32
			toolStripSeparator32.Name = "toolStripSeparator32";
			toolStripSeparator32.Size = new System.Drawing.Size(222, 6);

			// appMenuItemStepAssembly
			appMenuItemStepAssembly.Name = "appMenuItemStepAssembly";
			// Ctrl+O steps one assembly instruction. Ctrl+Alt+O is the variant whose tooltip
			// describes asking for a count first.
			appMenuItemStepAssembly.ShortcutKeys = Keys.O | Keys.Control;
			appMenuItemStepAssembly.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepAssembly.Text = "Assembly";
			appMenuItemStepAssembly.ToolTipText = "Step One Assembly Instruction";
			appMenuItemStepAssembly.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemStepAssemblyN
			appMenuItemStepAssemblyN.Name = "appMenuItemStepAssemblyN";
			appMenuItemStepAssemblyN.ShortcutKeys = Keys.O | Keys.Control | Keys.Alt;
			appMenuItemStepAssemblyN.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepAssemblyN.Text = "Assembly, N, ...";
			appMenuItemStepAssemblyN.ToolTipText = "Step Multiple Assembly Instructions, First openning Dialog to Specify Count";
			appMenuItemStepAssemblyN.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemStepAnything
			appMenuItemStepAnything.Image = Resources.StepAnything;
			appMenuItemStepAnything.Name = "appMenuItemStepAnything";
			appMenuItemStepAnything.ShortcutKeys = Keys.F7 | Keys.Control;
			appMenuItemStepAnything.Size = new System.Drawing.Size(225, 22);
			appMenuItemStepAnything.Text = "Anything";
			appMenuItemStepAnything.ToolTipText = "Step Anything ... Script, Assembly or System Clock";
			appMenuItemStepAnything.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuSeperatorStepThread
			appMenuSeperatorStepThread.Name = "appMenuSeperatorStepThread";
			appMenuSeperatorStepThread.Size = new System.Drawing.Size(222, 6);

			// appMenuItemThreadStart
			appMenuItemThreadStart.Image = Resources.StepThreadStart;
			appMenuItemThreadStart.Name = "appMenuItemThreadStart";
			// Ctrl+T and Ctrl+Shift+T are the thread start and end steps. Both use separate icon
			// resources and the shared run dispatcher.
			appMenuItemThreadStart.ShortcutKeys = Keys.T | Keys.Control;
			appMenuItemThreadStart.Size = new System.Drawing.Size(225, 22);
			appMenuItemThreadStart.Text = "Thread Start";
			appMenuItemThreadStart.ToolTipText = "overriden";
			appMenuItemThreadStart.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemThreadEnd
			appMenuItemThreadEnd.Image = Resources.StepThreadEnd;
			appMenuItemThreadEnd.Name = "appMenuItemThreadEnd";
			appMenuItemThreadEnd.ShortcutKeys = Keys.T | Keys.Shift | Keys.Control;
			appMenuItemThreadEnd.Size = new System.Drawing.Size(225, 22);
			appMenuItemThreadEnd.Text = "Thread End";
			appMenuItemThreadEnd.ToolTipText = "overriden";
			appMenuItemThreadEnd.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuSeperatorStepAngle
			appMenuSeperatorStepAngle.Name = "appMenuSeperatorStepAngle";
			appMenuSeperatorStepAngle.Size = new System.Drawing.Size(222, 6);

			// appMenuItemAngleTick
			appMenuItemAngleTick.Name = "appMenuItemAngleTick";
			// F10 with Ctrl+Shift is the only F10 binding in this method, used for the single
			// angle tick.
			appMenuItemAngleTick.ShortcutKeys = Keys.F10 | Keys.Shift | Keys.Control;
			appMenuItemAngleTick.Size = new System.Drawing.Size(225, 22);
			appMenuItemAngleTick.Text = "Angle Tick";
			appMenuItemAngleTick.ToolTipText = "Run One Angle Tick";
			appMenuItemAngleTick.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemAngleToothTool
			appMenuItemAngleToothTool.Name = "appMenuItemAngleToothTool";
			appMenuItemAngleToothTool.ShortcutKeys = Keys.A | Keys.Shift | Keys.Control;
			appMenuItemAngleToothTool.Size = new System.Drawing.Size(225, 22);
			appMenuItemAngleToothTool.Text = "Angle Tooth";
			appMenuItemAngleToothTool.ToolTipText = "Run one Angle Tooth";
			appMenuItemAngleToothTool.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemAngleTeeth
			appMenuItemAngleTeeth.Name = "appMenuItemAngleTeeth";
			appMenuItemAngleTeeth.ShortcutKeys = Keys.A | Keys.Control | Keys.Alt;
			appMenuItemAngleTeeth.Size = new System.Drawing.Size(225, 22);
			appMenuItemAngleTeeth.Text = "Angle Teeth, ...";
			appMenuItemAngleTeeth.ToolTipText = "Run Multiple Angle Teeth, Openning Dialog to Specify Count";
			appMenuItemAngleTeeth.Click += new System.EventHandler(HandleAppMenuRunClick);

			// toolStripSeparator13
			toolStripSeparator13.Name = "toolStripSeparator13";
			toolStripSeparator13.Size = new System.Drawing.Size(222, 6);

			// cursorToPCToolStripMenuItem
			cursorToPCToolStripMenuItem.Image = Resources.CursorToPc;
			cursorToPCToolStripMenuItem.Name = "cursorToPCToolStripMenuItem";
			// Keys.Space | Keys.Control is Ctrl+Space. Cursor To PC has its own handler,
			// HandleAppMenuCursorToPcClick, instead of the run dispatcher.
			cursorToPCToolStripMenuItem.ShortcutKeys = Keys.Space | Keys.Control;
			cursorToPCToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			cursorToPCToolStripMenuItem.Text = "Cursor To PC";
			cursorToPCToolStripMenuItem.ToolTipText = "Opens the source code file and scrolls to the line associated with the program counter";
			cursorToPCToolStripMenuItem.Click += new System.EventHandler(HandleAppMenuCursorToPcClick);

			// toolStripSeparator14
			toolStripSeparator14.Name = "toolStripSeparator14";
			toolStripSeparator14.Size = new System.Drawing.Size(222, 6);

			// helpStepMenuItem
			helpStepMenuItem.Image = Resources.Help;
			helpStepMenuItem.Name = "helpStepMenuItem";
			helpStepMenuItem.Size = new System.Drawing.Size(225, 22);
			helpStepMenuItem.Text = "Help";
			helpStepMenuItem.ToolTipText = "Get Help on the 'Step' Menu";
			helpStepMenuItem.Click += new EventHandler(OpenHelp);

			// appMenuRun
			appMenuRun.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuRunGo        ,
				appMenuRunResetAndGo,
				appMenuRunReset     ,
				appMenuRunPause     ,
				toolStripSeparator17,
				appMenuRunGotoCursor ,
				appMenuRunGotoTime  ,
				appMenuItemGotoTimeFast,
				appMenuRunGotoAngle ,
				appMenuRunGotoAngleFast,
				toolStripSeparator18, helpRunMenuItem
			});
			appMenuRun.Name = "appMenuRun";
			appMenuRun.Size = new System.Drawing.Size(40, 20);
			appMenuRun.Text = "&Run";
			appMenuRun.DropDownOpening += new System.EventHandler(HandleAppMenuOpening);

			// appMenuRunGo
			appMenuRunGo.Image = Resources.GoForever;
			appMenuRunGo.Name = "appMenuRunGo";
			// Plain F9 starts execution and Ctrl+F9 resets first. Together with Alt+F9 for
			// Compile, the F9 key has three roles separated only by modifiers.
			appMenuRunGo.ShortcutKeys = Keys.F9;
			appMenuRunGo.Size = new System.Drawing.Size(237, 22);
			appMenuRunGo.Text = "&Go";
			appMenuRunGo.ToolTipText = "Go!";
			appMenuRunGo.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuRunResetAndGo
			appMenuRunResetAndGo.Image = Resources.ResetAndGo;
			appMenuRunResetAndGo.Name = "appMenuRunResetAndGo";
			appMenuRunResetAndGo.ShortcutKeys = Keys.F9 | Keys.Control;
			appMenuRunResetAndGo.Size = new System.Drawing.Size(237, 22);
			appMenuRunResetAndGo.Text = "R&eset And Go";
			appMenuRunResetAndGo.ToolTipText = "Reset, then Go!";
			appMenuRunResetAndGo.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuRunReset
			appMenuRunReset.Image = Resources.Reset;
			appMenuRunReset.Name = "appMenuRunReset";
			// Ctrl+R is Reset. The Re-Parse tooltips in the Build menu also name Ctrl+R for use
			// while editing.
			appMenuRunReset.ShortcutKeys = Keys.R | Keys.Control;
			appMenuRunReset.Size = new System.Drawing.Size(237, 22);
			appMenuRunReset.Text = "&Reset";
			appMenuRunReset.ToolTipText = "Reset";
			appMenuRunReset.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuRunPause
			appMenuRunPause.Image = Resources.Pause;
			appMenuRunPause.Name = "appMenuRunPause";
			// Pause sets an icon but no shortcut key, so it is reached through the menu, its
			// mnemonic P or any button that triggers the same item.
			appMenuRunPause.Size = new System.Drawing.Size(237, 22);
			appMenuRunPause.Text = "&Pause";
			appMenuRunPause.ToolTipText = "Pause";
			appMenuRunPause.Click += new System.EventHandler(HandleAppMenuRunClick);

			// toolStripSeparator17
			toolStripSeparator17.Name = "toolStripSeparator17";
			toolStripSeparator17.Size = new System.Drawing.Size(234, 6);

			// appMenuRunGotoCursor
			appMenuRunGotoCursor.Image = Resources.GotoCurser;
			appMenuRunGotoCursor.Name = "appMenuRunGotoCursor";
			appMenuRunGotoCursor.ShortcutKeys = Keys.F4;
			appMenuRunGotoCursor.Size = new System.Drawing.Size(237, 22);
			appMenuRunGotoCursor.Text = "Goto &Cursor";
			appMenuRunGotoCursor.ToolTipText = "Goto the Source Code or Assembly Line Associated with the Cursor";
			appMenuRunGotoCursor.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuRunGotoTime
			appMenuRunGotoTime.Name = "appMenuRunGotoTime";
			// Goto Time has no shortcut while its Fast variant uses Shift+F4. In the angle pair it
			// is the other way round: Goto Angle uses Ctrl+Alt+F4 and Goto Delta Angle Fast has
			// none.
			appMenuRunGotoTime.Size = new System.Drawing.Size(237, 22);
			appMenuRunGotoTime.Text = "Goto &Time ...";
			appMenuRunGotoTime.ToolTipText = "Goto a Time, Openning a Dialog to Specify the Time to Stop";
			appMenuRunGotoTime.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuItemGotoTimeFast
			appMenuItemGotoTimeFast.Image = Resources.GotoTime;
			appMenuItemGotoTimeFast.Name = "appMenuItemGotoTimeFast";
			appMenuItemGotoTimeFast.ShortcutKeys = Keys.F4 | Keys.Shift;
			appMenuItemGotoTimeFast.Size = new System.Drawing.Size(237, 22);
			appMenuItemGotoTimeFast.Text = "Goto Delta T&ime, Fast";
			appMenuItemGotoTimeFast.ToolTipText = "Goto 'Delta' Time (Set in the 'Goto Time ...' Dialog)";
			appMenuItemGotoTimeFast.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuRunGotoAngle
			appMenuRunGotoAngle.Name = "appMenuRunGotoAngle";
			appMenuRunGotoAngle.ShortcutKeys = Keys.F4 | Keys.Control | Keys.Alt;
			appMenuRunGotoAngle.Size = new System.Drawing.Size(237, 22);
			appMenuRunGotoAngle.Text = "Goto &Angle ...";
			appMenuRunGotoAngle.ToolTipText = "Goto an Angle, Openning a Dialog to Specify the Angle to Stop";
			appMenuRunGotoAngle.Click += new System.EventHandler(HandleAppMenuRunClick);

			// appMenuRunGotoAngleFast
			appMenuRunGotoAngleFast.Image = Resources.GotoAngle;
			appMenuRunGotoAngleFast.Name = "appMenuRunGotoAngleFast";
			appMenuRunGotoAngleFast.Size = new System.Drawing.Size(237, 22);
			appMenuRunGotoAngleFast.Text = "Goto &Delta Angle, Fast";
			appMenuRunGotoAngleFast.ToolTipText = "Goto 'Delta' Time (Set in the 'Goto Time ...' Dialog)";
			appMenuRunGotoAngleFast.Click += new System.EventHandler(HandleAppMenuRunClick);

			// toolStripSeparator18
			toolStripSeparator18.Name = "toolStripSeparator18";
			toolStripSeparator18.Size = new System.Drawing.Size(234, 6);

			// helpRunMenuItem
			helpRunMenuItem.Image = Resources.Help;
			helpRunMenuItem.Name = "helpRunMenuItem";
			helpRunMenuItem.Size = new System.Drawing.Size(237, 22);
			helpRunMenuItem.Text = "&Help";
			helpRunMenuItem.ToolTipText = "Get Help on the 'Run' Menu";
			helpRunMenuItem.Click += new EventHandler(OpenHelp);

			// appMenuBkpnts
			appMenuBkpnts.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuBkpntsToggle ,
				appMenuBkpntsEnableAllSource ,
				appMenuBkpntsDisableAllSource ,
				appMenuBkpntsDeleteAllSource ,
				toolStripSeparator7,
				appMenuBkpntsDeleteAllScript ,
				appMenuSeparatorComplexBkpnts,
				appMenuBkpntsEnableAllComplex ,
				appMenuBkpntsDisableAllComplex ,
				appMenuBkpntsDeleteAllComplex ,
				appMenuSeparatorBkpntMultiTarget,
				appMenuBkpntsAllTargets,
				toolStripSeparator15, helpBreakpointsMenuItem
			});
			// The ampersand puts the mnemonic on p. At 81 this is the widest top-level item, and
			// its dropdown items use width 237 with separators 234.
			appMenuBkpnts.Name = "appMenuBkpnts";
			appMenuBkpnts.Size = new System.Drawing.Size(81, 20);
			appMenuBkpnts.Text = "Break&points";
			appMenuBkpnts.DropDownOpening += new System.EventHandler(HandleAppMenuOpening);

			// appMenuBkpntsToggle
			appMenuBkpntsToggle.Image = Resources.BkpntToggle;
			appMenuBkpntsToggle.Name = "appMenuBkpntsToggle";
			// F2 toggles, Shift+F2 enables all source breakpoints and Ctrl+Alt+F2 disables them.
			// Delete All Source has no key, so removing every source breakpoint always takes a
			// menu selection.
			appMenuBkpntsToggle.ShortcutKeys = Keys.F2;
			appMenuBkpntsToggle.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsToggle.Text = "&Set (Toggle)";
			appMenuBkpntsToggle.ToolTipText = "Toggle Breakpoint at the Current Source Code Line";

			// appMenuBkpntsEnableAllSource
			appMenuBkpntsEnableAllSource.Image = Resources.BkpntEnable;
			appMenuBkpntsEnableAllSource.Name = "appMenuBkpntsEnableAllSource";
			appMenuBkpntsEnableAllSource.ShortcutKeys = Keys.F2 | Keys.Shift;
			appMenuBkpntsEnableAllSource.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsEnableAllSource.Text = "Enable All Source";
			appMenuBkpntsEnableAllSource.ToolTipText = "Enable All Source Code Breakpoints";
			// HandleAppMenuBkpntCmd receives all eleven enable, disable and delete entries: seven
			// in this dropdown and four under All Targets. It must separate them by sender,
			// including the difference between the current-target and all-target versions of the
			// same action.
			appMenuBkpntsEnableAllSource.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuBkpntsDisableAllSource
			appMenuBkpntsDisableAllSource.Image = Resources.BkpntDisable;
			appMenuBkpntsDisableAllSource.Name = "appMenuBkpntsDisableAllSource";
			appMenuBkpntsDisableAllSource.ShortcutKeys = Keys.F2 | Keys.Control | Keys.Alt;
			appMenuBkpntsDisableAllSource.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsDisableAllSource.Text = "Disable All Source";
			appMenuBkpntsDisableAllSource.ToolTipText = "Disable All Source Breakpoints";
			appMenuBkpntsDisableAllSource.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuBkpntsDeleteAllSource
			appMenuBkpntsDeleteAllSource.Image = Resources.BkpntToggle;
			appMenuBkpntsDeleteAllSource.Name = "appMenuBkpntsDeleteAllSource";
			appMenuBkpntsDeleteAllSource.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsDeleteAllSource.Text = "Delete All Source";
			appMenuBkpntsDeleteAllSource.ToolTipText = "Delete All Source Code Breakpoints";
			appMenuBkpntsDeleteAllSource.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// toolStripSeparator7
			toolStripSeparator7.Name = "toolStripSeparator7";
			toolStripSeparator7.Size = new System.Drawing.Size(234, 6);

			// appMenuBkpntsDeleteAllScript
			appMenuBkpntsDeleteAllScript.Name = "appMenuBkpntsDeleteAllScript";
			appMenuBkpntsDeleteAllScript.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsDeleteAllScript.Text = "Delete All Script";
			appMenuBkpntsDeleteAllScript.ToolTipText = "Delete all Script Breakpoints";
			appMenuBkpntsDeleteAllScript.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuSeparatorComplexBkpnts
			appMenuSeparatorComplexBkpnts.Name = "appMenuSeparatorComplexBkpnts";
			appMenuSeparatorComplexBkpnts.Size = new System.Drawing.Size(234, 6);

			// appMenuBkpntsEnableAllComplex
			appMenuBkpntsEnableAllComplex.Name = "appMenuBkpntsEnableAllComplex";
			appMenuBkpntsEnableAllComplex.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsEnableAllComplex.Text = "EnableAll Complex";
			appMenuBkpntsEnableAllComplex.ToolTipText = "Enable All Complex Breakpoints";
			appMenuBkpntsEnableAllComplex.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuBkpntsDisableAllComplex
			appMenuBkpntsDisableAllComplex.Name = "appMenuBkpntsDisableAllComplex";
			appMenuBkpntsDisableAllComplex.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsDisableAllComplex.Text = "Disable All Complex";
			appMenuBkpntsDisableAllComplex.ToolTipText = "Disable All Complex Breakpoints";
			appMenuBkpntsDisableAllComplex.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuBkpntsDeleteAllComplex
			appMenuBkpntsDeleteAllComplex.Name = "appMenuBkpntsDeleteAllComplex";
			appMenuBkpntsDeleteAllComplex.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsDeleteAllComplex.Text = "Delete All Complex";
			appMenuBkpntsDeleteAllComplex.ToolTipText = "Delete All Complex Breakpoints";
			appMenuBkpntsDeleteAllComplex.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuSeparatorBkpntMultiTarget
			appMenuSeparatorBkpntMultiTarget.Name = "appMenuSeparatorBkpntMultiTarget";
			appMenuSeparatorBkpntMultiTarget.Size = new System.Drawing.Size(234, 6);

			// appMenuBkpntsAllTargets
			appMenuBkpntsAllTargets.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuBkpntsAllTargetsEnableAllSource ,
				appMenuBkpntsAllTargetsDisableAllSource ,
				appMenuBkpntsAllTargetsDeleteAllSource ,
				toolStripSeparator10,
				appMenuBkpntsAllTargetsDeleteAllScript
			});
			// The All Targets children use width 168 with a separator of 165. They repeat the
			// source enable, disable and delete actions and the script delete action, but have no
			// complex breakpoint entries.
			appMenuBkpntsAllTargets.Name = "appMenuBkpntsAllTargets";
			appMenuBkpntsAllTargets.Size = new System.Drawing.Size(237, 22);
			appMenuBkpntsAllTargets.Text = "All Targets";

			// appMenuBkpntsAllTargetsEnableAllSource
			appMenuBkpntsAllTargetsEnableAllSource.Name = "appMenuBkpntsAllTargetsEnableAllSource";
			appMenuBkpntsAllTargetsEnableAllSource.Size = new System.Drawing.Size(168, 22);
			appMenuBkpntsAllTargetsEnableAllSource.Text = "Enable All Source";
			appMenuBkpntsAllTargetsEnableAllSource.ToolTipText = "Enable All Source Code Breakpoints in All Targets";
			appMenuBkpntsAllTargetsEnableAllSource.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuBkpntsAllTargetsDisableAllSource
			appMenuBkpntsAllTargetsDisableAllSource.Name = "appMenuBkpntsAllTargetsDisableAllSource";
			appMenuBkpntsAllTargetsDisableAllSource.Size = new System.Drawing.Size(168, 22);
			appMenuBkpntsAllTargetsDisableAllSource.Text = "Disable All Source";
			appMenuBkpntsAllTargetsDisableAllSource.ToolTipText = "Disable All Source Code Breakpoints in All Targets";
			appMenuBkpntsAllTargetsDisableAllSource.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// appMenuBkpntsAllTargetsDeleteAllSource
			appMenuBkpntsAllTargetsDeleteAllSource.Name = "appMenuBkpntsAllTargetsDeleteAllSource";
			appMenuBkpntsAllTargetsDeleteAllSource.Size = new System.Drawing.Size(168, 22);
			appMenuBkpntsAllTargetsDeleteAllSource.Text = "Delete All Source";
			appMenuBkpntsAllTargetsDeleteAllSource.ToolTipText = "Delete All Source Code Breakpoints in All Targets";
			appMenuBkpntsAllTargetsDeleteAllSource.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// toolStripSeparator10
			toolStripSeparator10.Name = "toolStripSeparator10";
			toolStripSeparator10.Size = new System.Drawing.Size(165, 6);

			// appMenuBkpntsAllTargetsDeleteAllScript
			appMenuBkpntsAllTargetsDeleteAllScript.Name = "appMenuBkpntsAllTargetsDeleteAllScript";
			appMenuBkpntsAllTargetsDeleteAllScript.Size = new System.Drawing.Size(168, 22);
			appMenuBkpntsAllTargetsDeleteAllScript.Text = "Delete All Script";
			appMenuBkpntsAllTargetsDeleteAllScript.ToolTipText = "Delete All Script Breakpoints in All Targets";
			appMenuBkpntsAllTargetsDeleteAllScript.Click += new System.EventHandler(HandleAppMenuBkpntCmd);

			// toolStripSeparator15
			toolStripSeparator15.Name = "toolStripSeparator15";
			toolStripSeparator15.Size = new System.Drawing.Size(234, 6);

			// helpBreakpointsMenuItem
			helpBreakpointsMenuItem.Image = Resources.Help;
			helpBreakpointsMenuItem.Name = "helpBreakpointsMenuItem";
			helpBreakpointsMenuItem.Size = new System.Drawing.Size(237, 22);
			helpBreakpointsMenuItem.Text = "Help";
			helpBreakpointsMenuItem.ToolTipText = "Get Help on the 'Breakpoints' Menu";
			helpBreakpointsMenuItem.Click += new EventHandler(OpenHelp);

			// appMenuView
			appMenuView.DropDownItems.AddRange(new ToolStripItem[]{
				appMenuView____________Source,
				appMenuView____________Script ,
				appMenuView____________Vector ,
				appMenuView_______AutoGenFile,
				toolStripSeparator2,
				appMenuView____________Config,
				appMenuView_________Registers,
				appMenuView____________Memory,
				appMenuView____LocalVariables ,
				appMenuView___ScriptVariables ,
				appMenuView______ChannelFrame ,
				appMenuView_____________Watch,
				appMenuView_________CallStack ,
				appMenuView_______Breakpoints ,
				appMenuView_____________Trace ,
				appMenuView____________Timers ,
				appMenuSeparatorUserDefinedWindows,
				appMenuView_UserDefinedWindow ,
				toolStripSeparator4           ,
				appMenuView___HostIFRegisters ,
				appMenuView_________Scheduler ,
				appMenuView___ChannelHardware ,
				appMenuView____GlobalCounters ,
				appMenuViewPerformanceMonitor ,
				appMenuView________MotorModel ,
				appMenuSeparatorViewETpu      ,
				appMenuView_______GtmTopLevel ,
				appMenuView___________McsCtrl ,
				appMenuView___________GtmAtom ,
				appMenuView____________GtmTom ,
				appMenuSeparatorViewGtm       ,
				appMenuView_____DcDcConverter ,
				appMenuView__________Injector ,
				appMenuView___________HBridge ,
				appMenuView___LoadMenu        ,
				appMenuSeparatorViewMc33816Loads ,
				appMenuView_____WaitTableRows ,
				appMenuView__________HsDriver ,
				appMenuView__________LsDriver ,
				appMenuView______CurrentSense ,
				appMenuView____________Busses ,
				appMenuView____________IoPins ,
				appMenuView______________Dacs ,
				appMenuSeparatorViewMc33816   ,
				appMenuView___________Threads ,
				appMenuView_____LogicAnalyzer ,
				appMenuView_____ComplexBkpnts ,
				toolStripSeparator3,
				appMenuView___________Project ,
				appMenuView__________Settings, appMenuView__StateMachToolbox ,
				appMenuView____________Output,
				toolStripSeparator19, helpViewMenuItem
			});
			// The View dropdown uses width 263 with separators 260. The AddRange above fixes the
			// order of every View entry, separators included.
			appMenuView.Name = "appMenuView";
			appMenuView.Size = new System.Drawing.Size(44, 20);
			appMenuView.Text = "&View";
			appMenuView.DropDownOpening += new System.EventHandler(HandleAppMenuOpening);

			// appMenuView____________Source
			appMenuView____________Source.Name = "appMenuView____________Source";
			appMenuView____________Source.Size = new System.Drawing.Size(263, 22);
			appMenuView____________Source.Text = "Source File";

			// appMenuView____________Script
			appMenuView____________Script.Image = Resources.ProjImageScript;
			appMenuView____________Script.Name = "appMenuView____________Script";
			appMenuView____________Script.Size = new System.Drawing.Size(263, 22);
			appMenuView____________Script.Text = "Script";
			appMenuView____________Script.ToolTipText = "View the Script Commands File";
			// HandleAppMenuViewClick is shared by Script and Vector, so it must use the sender to
			// pick which file's view to show.
			appMenuView____________Script.Click += new System.EventHandler(HandleAppMenuViewClick);

			// appMenuView____________Vector
			appMenuView____________Vector.Image = Resources.ProjImageVector;
			appMenuView____________Vector.Name = "appMenuView____________Vector";
			appMenuView____________Vector.Size = new System.Drawing.Size(263, 22);
			appMenuView____________Vector.Text = "Vector";
			appMenuView____________Vector.ToolTipText = "View the Vector file";
			appMenuView____________Vector.Click += new System.EventHandler(HandleAppMenuViewClick);

			// appMenuView_______AutoGenFile
			appMenuView_______AutoGenFile.Name = "appMenuView_______AutoGenFile";
			appMenuView_______AutoGenFile.Size = new System.Drawing.Size(263, 22);
			appMenuView_______AutoGenFile.Text = "Auto-Generated Files";

			// toolStripSeparator2
			toolStripSeparator2.Name = "toolStripSeparator2";
			// The last separator here follows the file views and comes before the configuration
			// and debug windows in the AddRange order, with the 3-pixel narrower width of 260.
			toolStripSeparator2.Size = new System.Drawing.Size(260, 6);
		}
	}
}

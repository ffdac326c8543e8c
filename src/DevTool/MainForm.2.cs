/*
 * Drives the main window's application menu and the background file watcher. When the View menu
 * opens, it relabels the vector and script items, rebuilds the source and generated-file submenus,
 * and filters items by the active target type. A View click is mapped either to a register-style
 * window type or to a fixed or newly created tab page, which a shared tail attaches, enters and
 * pops. The Open, Create and Write handlers choose a UniversalFileType from the sender or the
 * target and pass it to OpenDialog or CreateNewDialog. A timer handler and a worker thread take
 * turns: each tick consumes the worker's last results, then fills new input lists under
 * FileWatcherLock and signals the worker through _fileWatcherEvent.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Management;
using System.IO;



namespace DevTool
{
public partial class MainForm : Form
{

// =============  A P P   M E N U   ====================================================================
private void HandleAppMenuViewOpening()
{
	// Times the phases of building the menu; each ReportAndContinue logs the time since the last
	// report, and StopAndReport at the end closes the measurement.
	TorveZo	sw				= new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);                
	sw.Start();
	// Type and name are read once and reused for the label lookups, the visibility filter and the
	// user-defined window menu.
	GasketTargetType	type		= ProjectFile.GetActiveTargetType();
	string				targetName	= ProjectFile.GetActiveTargetStr();


	// That vector-file item
	FileName	fn			= ProjectFile.GetVectorFileName(targetName, false);
	// Text is reset to its base label on every opening so names from earlier openings don't pile
	// up; a name is appended only when the lookup returned a valid name.
	appMenuView____________Vector.Text = "Vector File";
	if (fn.IsValidName())
	{
		appMenuView____________Vector.Text += "  '" + fn.Name + "'";
	}

	// fn is reused for the primary script, with the same reset-then-append pattern as the vector
	// item.
	fn = ProjectFile.GetPrimaryScriptFileName(targetName, false);
	appMenuView____________Script.Text = "Script File";
	if (fn.IsValidName())
	{
		appMenuView____________Script.Text += "  '" + fn.Name + "'";
	}



	// Re-populate list of loaded source files
	appMenuView____________Source.DropDownItems.Clear();
	// InsertStateMachineList modifies the list through ref, so state machine files appear in the
	// Source submenu and also feed the generated-file lookup below.
	List<FileName>	fileNameList	= ProjectFile.GetLoadedSourceFileListFromGasket(targetName);
	ProjectFile.InsertStateMachineList(targetName, ref fileNameList);
	foreach (FileName fileName in fileNameList)
	{
		AddSubMenuFileItem(appMenuView____________Source, fileName);
	}
	sw.ReportAndContinue("Generating auto-defined files list" + NL);



	// Re-populate list of target-created files
	appMenuView_______AutoGenFile.DropDownItems.Clear();
	// The created-file list is derived from fileNameList, so it must run after the source list,
	// state machines included, is complete.
	List<FileName> fileList					= ProjectFile.GetActiveTargetsCreatedFileList(fileNameList);
	foreach (FileName fileName in fileList)
	{
		AddSubMenuFileItem(appMenuView_______AutoGenFile, fileName);
	}
	// The submenu is hidden when empty; for example, zero created files gives Count 0 and Visible
	// false.
	bool	visible			= (appMenuView_______AutoGenFile.DropDownItems.Count > 0);
	appMenuView_______AutoGenFile.Visible = visible;
	
	
	// Enable / disable address space items
	int		activeTarget	= Gasket.GetActiveTarget();
	// Shows, hides or checks the memory address-space items for the active target before the
	// general visibility pass.
	ShowHideCheckAddressSpaceMenuItems(appMenuView____________Memory, activeTarget, -1, true);
	
	
	sw.ReportAndContinue("Setting visibility" + NL);
	
	// Enable / Disable items
	foreach (object item in MainForm.Form.appMenuView.DropDownItems)
	{
		// Only ToolStripMenuItem entries are filtered; separators and other item kinds give null
		// from the cast and keep their current visibility.
		ToolStripMenuItem	tsmi	= item as ToolStripMenuItem;
		if (tsmi != null)
		{
			// Visibility depends only on the menu item and the active target type.
			bool	isVisible	= ViewMenuLookup.IsVisible(tsmi, type);
			tsmi.Visible	= isVisible;
		}
	}


	sw.ReportAndContinue("Building U.D. menu" + NL);
	sw.ReportAndContinue("Building U.D. menu" + NL);


	// User-Defined Windows	
	RegisterWindow.BuildMenu(appMenuView_UserDefinedWindow, OpenUserDefinedWindow_Click, type);
	// Runs after every visibility change above, so it works on the menu's final state.
	MenuUtility.CleanupToolStripMenuSeparators(appMenuView);
	sw.ReportAndContinue("Built.1 UD Menu" + NL);
	sw.ReportAndContinue("Built.2 UD Menu" + NL);
	
	sw.StopAndReport("Done openning menu");
}



//-------------------------------------------------------------------------------------------------
private void OpenUserDefinedWindow_Click(object sender, EventArgs e)
{
	// RegisterWindow.BuildMenu installs this handler on its entries; the MenuInfo in Tag names the
	// file. Senders that aren't menu items, or items without a MenuInfo, are ignored.
	ToolStripMenuItem	menuItem	= sender as ToolStripMenuItem;
	if (menuItem != null)
	{
		RegisterWindow.MenuInfo	info	= menuItem.Tag as RegisterWindow.MenuInfo;
		if (info != null)
		{
			int				targetIdx		= Gasket.GetActiveTarget();
			GasketTargetType	targetType		= ProjectFile.GetActiveTargetType();
			// Fixed arguments: processor index 1, custom window -1, address space 0. The window
			// type is FTWT_INVALID, and the name from info._fileName is passed instead.
			int				targetProcIdx	= 1;
			int				customWindowIdx	= -1;
			int				addressSpaceIdx	= 0;
			// The tab control is looked up by name; if none is found, no window is created.
			TabControl			tabControl		= _form.GetTabControl("edit2TabControl");
            if (tabControl != null)
			{
				RegisterWindow rw = RegisterWindow.CreateRegisterWindow(tabControl, info._fileName.Name, FAST_TEXT_WIN_TYPE.FTWT_INVALID, targetProcIdx,
																			targetType, targetIdx, customWindowIdx, addressSpaceIdx);
				if ((rw != null) && (rw._tabPage != null))
				{
					// The tab is selected in whichever control actually holds the page, taken from
					// its Parent rather than assumed to be tabControl.
					TabControl tc = rw._tabPage.Parent as TabControl;
					if (tc != null)
					{
						tc.SelectedTab = rw._tabPage;
					}
				}
			}
		}
	}
}



//-------------------------------------------------------------------------------------------------
public void HandleAppMenuViewClick2(object sender)
{
	// The whole handler is wrapped so that any exception is reported through Gasket.Bug with a
	// numeric identifier instead of escaping the menu event.
	try
	{
		int					targetIdx	= Gasket.GetActiveTarget();
		string				targetName	= ProjectFile.GetTargetNameFast(targetIdx);
		GasketTargetType	targetType	= ProjectFile.GetTargetType(targetIdx);
		
		
		// Senders that map to a register-style window type take this first branch; every other
		// sender gives FTWT_INVALID and falls through to the identity comparisons.
		FAST_TEXT_WIN_TYPE	wType		= ViewMenuLookup.WindowType(sender);
		TabPage             tabPage		= null;
		TabControl			tabControl	= null;
		if (wType != FAST_TEXT_WIN_TYPE.FTWT_INVALID)
		{
			// Types that allow target selection set targetIdx to -1; the check just below replaces
			// any negative index with the active target before the window is created.
			if (RegisterWindowLookup.AllowTargetSelect(wType))
			{
				targetIdx	= -1;
			}

			// Scheduler, host-interface and counters windows open in output2TabControl; every
			// other register-style type opens in edit2TabControl.
			tabControl		= (	(wType == FAST_TEXT_WIN_TYPE.FTWT_SCHEDULER	) ||
								(wType == FAST_TEXT_WIN_TYPE.FTWT_HOST_INTERFACE) ||
								(wType == FAST_TEXT_WIN_TYPE.FTWT_COUNTERS	) ) ? output2TabControl : edit2TabControl;
			int targetProcIdx	= -1;
			string customInfoStr= "";
			int addressSpaceIdx	= 0;
			if (targetIdx < 0)
			{
				targetIdx = Gasket.GetActiveTarget();
			}
			RegisterWindow rw	= RegisterWindow.CreateRegisterWindow(tabControl, customInfoStr, wType, targetProcIdx,
																			targetType, targetIdx, targetProcIdx, addressSpaceIdx);
			tabPage				= rw._tabPage;
		}
		else if (sender == appMenuView____________Script)
		{
			// true is passed here (ask for the file when it is missing); if the file is absent, nothing opens. Both file
			// branches return directly because PopFile displays the file, so they skip the shared
			// tab-page tail.
			FileName fn = ProjectFile.GetPrimaryScriptFileName(targetName, true);
			if (!fn.IsExist)
			{
				return;
			}
			UniversalFileType	fileType	= LookupTargetInfo.GetPrimaryScriptFileType(targetType);
			TabPageMgr.PopFile(fn, fileType);
			return;
		}
		else if (sender == appMenuView____________Vector)
		{
			FileName fn = ProjectFile.GetVectorFileName(targetName, true);
			if (!fn.IsExist)
			{
				return;
			}
			TabPageMgr.PopFile(fn, UniversalFileType.Vector);
			return;
		}
		else if (sender == appMenuView_____________Watch)
		{
			// Watch, breakpoints, output, logic analyzer, project and settings reuse one
			// long-lived page each; a detached page is re-added to its control in the tail below.
			tabPage		= watchTabPage;
			tabControl	= output2TabControl;
		}
		else if (sender == appMenuView_________CallStack)
		{
			// Call stack, local variables and channel frame create a new TabPage on each click and
			// register a new window object, so FindTabPageInfo in the tail can find it.
			TabPage tp = new TabPage();
			output1TabControl.Controls.Add(tp);
			TabPageMgr.RegisterTabPage(new CallStackWindow(tp, output1TabControl, Gasket.GetActiveTarget()));
			tabPage		= tp;
			tabControl	= output1TabControl;
		}
		else if (sender == appMenuView_______Breakpoints)
		{
			tabPage		= breakpointsTabPage;
			tabControl	= output1TabControl;
		}
		else if ((sender == appMenuView____LocalVariables) || (sender == appMenuView___ScriptVariables))
		{
			TabPage tabPg = new TabPage();
			output2TabControl.Controls.Add(tabPg);
			// One window class serves both local and script variables; the bool is true only for
			// the script-variables item.
			TabPageMgr.RegisterTabPage(LocalVariableWindow.CreateLocalVariableWindow(tabPg, output2TabControl, targetIdx, sender == appMenuView___ScriptVariables));
			tabPage		= tabPg;
			tabControl	= output2TabControl;
		}
		else if (sender == appMenuView______ChannelFrame)
		{
			TabPage	tabPg		= new TabPage();
			output2TabControl.Controls.Add(tabPg);
			TabPageMgr.RegisterTabPage(new ChannelFrameWindow(tabPg, output2TabControl, -1, -1));
			tabPage		= tabPg;
			tabControl	= output2TabControl;
		}
		else if (sender == appMenuView____________Output)
		{
			tabPage		= buildOutputTabPage;
			tabControl	= output1TabControl;
		}
		else if (sender == appMenuView_____________Trace)
		{
			// TabPageMgr creates the trace window and returns its info object, whose page is used
			// here.
			tabPage		= TabPageMgr.CreateTraceWin(edit2TabControl)._tabPage;
			tabControl	= edit2TabControl;
		}
		else if (sender == appMenuView_____LogicAnalyzer)
		{
			tabPage		= WaveformWindowTabPage;
			tabControl	= output1TabControl;
		}
		else if (sender == appMenuView___________Project)
		{
			tabPage		= projectTabPage;
			tabControl	= projectTabControl;
		}
		else if ((sender == appMenuView__StateMachToolbox) || (sender == toolBoxPopupMenuItem))
		{
			TabPageInfo tpi	= TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
			if (tpi != null)
			{
				TabPageMgr.TabType	activeFileType	 = tpi.Type;
			}
			// The View item and the toolbox popup item both lead to the same tools page in
			// projectTabControl.
			tabPage			= toolsTabPage;
			tabControl		= projectTabControl;
		}
		else if ((sender == appMenuView__________Settings) || (sender == settingsToolStripMenuItem1))
		{
			tabPage			= SettingsTabPage;
			tabControl		= edit2TabControl;
		}
		else if (	(sender == appMenuView________MotorModel		) || (sender == appMenuView_____DcDcConverter		) ||
					(sender == appMenuView__________Injector		) || (sender == appMenuView___________HBridge		) ||
					(sender == appMenuView___LoadHighSideUnr		) || (sender == appMenuView___LoadHighSideReg		) ||
					(sender == appMenuView____LoadLowSideUnr		) || (sender == appMenuView____LoadLowSideReg		) ||
					(sender == appMenuView__________HsDriver		) || (sender == appMenuView__________LsDriver		) ||
					(sender == appMenuView______CurrentSense		)	)
		{
			// Maps each circuit-model menu item to a fixed model file name; the final empty string
			// is reached only by senders outside the enclosing condition.
			string filename =	(sender == appMenuView________MotorModel	) ? "zzz_MotorModel.CircuitXml"				: ((sender == appMenuView_____DcDcConverter		) ? "zzz_DcDcConverter.CircuitXml"				:
								(sender == appMenuView__________Injector	) ? "zzz_Injector.CircuitXml"				: ((sender == appMenuView___________HBridge		) ? "zzz_HBridge.CircuitXml"					:
								(sender == appMenuView___LoadHighSideUnr	) ? "zzz_LoadHighSide.CircuitXml"			: ((sender == appMenuView___LoadHighSideReg		) ? "zzz_LoadHighSideRegulated.CircuitXml"	:
								(sender == appMenuView____LoadLowSideUnr	) ? "zzz_LoadLowSide.CircuitXml"			: ((sender == appMenuView____LoadLowSideReg		) ? "zzz_LoadLowSideRegulated.CircuitXml"		:
								(sender == appMenuView__________HsDriver	) ? "zzz_HighSideDriver.CircuitXml"			: ((sender == appMenuView__________LsDriver		) ? "zzz_LowSideDriver.CircuitXml"			:
								(sender == appMenuView______CurrentSense	) ? "zzz_CurrentSenseBlock.CircuitXml"		: "")))));
			FileName fn = new FileName(filename);
			// fn goes through RemoveCircuitDirRelative before the existence test, so the test sees
			// whatever that call leaves in fn.
			ProjectFile.RemoveCircuitDirRelative(fn);
			if (fn.IsExist)
			{
				tabPage		= TabPageMgr.CreateCircuit(edit2TabControl, fn, 0)._tabPage;
				tabControl	= edit2TabControl;
			}
			else
			{
				// A missing model file is reported and the handler returns without opening a tab.
				Gasket.Bug("The following model file does not exist: " + fn.Name);
				return;
			}
		}
		else if ((sender == fc0ToolStripMenuItem) || (sender == fc1ToolStripMenuItem) ||
					(sender == fc2ToolStripMenuItem) || (sender == fc3ToolStripMenuItem) ||
					(sender == fc4ToolStripMenuItem) || (sender == fc5ToolStripMenuItem) ||
					(sender == fc6ToolStripMenuItem) || (sender == fc7ToolStripMenuItem))
		{
			// Memory items fc0 to fc7 carry their address-space index as text in Tag; for example,
			// Tag "3" parses to 3. A null or non-numeric Tag throws inside the try and becomes -1,
			// which is reported.
			ToolStripMenuItem tsmi	= sender as ToolStripMenuItem;
			if (tsmi != null)
			{
				int					addressSpaceIdx	= -1;
				try
				{
					addressSpaceIdx	= Int32.Parse(tsmi.Tag.ToString());
				}
				catch
				{
					addressSpaceIdx	= -1;
				}
				if (addressSpaceIdx < 0)
				{
					Gasket.Bug("A menu item used for memory window does not have number tag, HandleAppMenuViewClick2();");
				}
				else
				{
					// The memory window is created in output2TabControl for the selected address
					// space; a null result leaves tabPage null.
					TabPageInfo tpi = TabPageMgr.CreateDefaultMemWin(output2TabControl, targetIdx, addressSpaceIdx);
					if (tpi != null)
					{
						tabPage		= tpi._tabPage;
					}
				}
			}
		}

		// Shared tail: a detached page is re-attached first, then its TabPageInfo is looked up,
		// marked open, entered and popped. Attaching has to come before EnterPage and PopWindow.
		if (tabPage != null)
		{
			if (tabPage.Parent == null)
			{
				tabControl.Controls.Add(tabPage);
			}
			TabPageInfo tpi = TabPageMgr.FindTabPageInfo(tabPage);
			if (tpi == null)
			{
				Gasket.Bug("Unable to find TabPageInfo");
			}
			else
			{
				// Clearing IsClosed makes a page that was closed earlier count as open again.
				tpi.IsClosed	= false;
				TabPageMgr.EnterPage(tpi);
				tpi.PopWindow();
			}
		}
		else
		{
			// Reached when no branch produced a page, such as a memory item whose tag didn't parse
			// or a sender no branch lists.
			string msg = tabPage == null ? "Unknown" : tabPage.ToString();
			Gasket.Bug("A window of type '" + msg + "' is missing support");
		}
	}
	catch (Exception xc)
	{
		Gasket.Bug(xc, 1226279582u);
	}
}



//-------------------------------------------------------------------------------------------------
private void AppMenuOpenProject_Click(object sender, EventArgs e)
{
	// The project dialog starts from the last project file type used and passes no target name.
	UniversalFileType	fileType = LookupFileInfo.GetLastProjectFileType();
	OpenDialog("", fileType, EnableWarning.No, IsPromptIfRefFolder.Yes);
}

private void AppMenuOpenExecutable_Click(object sender, EventArgs e)
{
	string targetName = ProjectFile.GetActiveTargetStr();
	OpenExecutable(targetName, IsDo.Yes);
}

/// <summary>
/// Returns PASS only when the target's executable type is ExternalBuildExe; IsDo.No lets a caller
/// ask this without opening any dialog. Every other type returns FAIL and opens nothing.
/// </summary>
private PASSFAIL OpenExecutable(string targetName, IsDo isDo)
{
	PASSFAIL		ret		= PASSFAIL.FAIL;

	FileName		fileName;
	UniversalFileType	fileType;
	bool			isETecImage;
	// GetExeInfo fills three outputs; only fileType decides the result here.
	ProjectFile.GetExeInfo(targetName, out fileName, out fileType, out isETecImage);

	if (fileType == UniversalFileType.ExternalBuildExe)
	{
		ret			= PASSFAIL.PASS;
		if (isDo == IsDo.Yes)
		{
			OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
			// The notice is shown after OpenDialog returns.
			Gasket.Info	(	"You have specified an executable image file " + Environment.NewLine +
							"that is created from a batch (.BAT) file." + Environment.NewLine + Environment.NewLine +
							"However the batch file is completely under your control" + Environment.NewLine +
							"and it is your responsibility to ensure that the batch file creates" + Environment.NewLine +
							"the executable image that that you just specified.");
		}
	}
	return ret;
}

private void AppMenuOpenSource_Click(object sender, EventArgs e)
{
	string	targetName	= ProjectFile.GetActiveTargetStr();
	bool	isETec		= ProjectFile.IsAnyETpuTargetUsingETec();
	// The default source type comes from the target type, which is resolved from the active
	// target's name.
	UniversalFileType fileType	= LookupTargetInfo.GetDefaultSourceFileType(ProjectFile.GetTargetTypeFromName(targetName));
	OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
}

private void AppMenuOpenStateMachine_Click(object sender, EventArgs e)
{
	string targetName = ProjectFile.GetActiveTargetStr();
	OpenStateMachine(targetName, IsDo.Yes);
}

/// <summary>
/// Same pattern as OpenExecutable: PASS exactly when the target supports state machines, and the
/// dialog opens only for IsDo.Yes.
/// </summary>
private PASSFAIL OpenStateMachine(string targetName, IsDo isDo)
{
	PASSFAIL			ret			= PASSFAIL.FAIL;
	GasketTargetType	targetType	= ProjectFile.GetTargetTypeFromName(targetName);
	if (LookupTargetInfo.IsStateMachineSupported(targetType))
	{
		ret						= PASSFAIL.PASS;
		if (isDo == IsDo.Yes)
		{
			UniversalFileType fileType	= LookupTargetInfo.GetStateMachineFileType(targetType);
			OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
		}
	}
	return ret;
}

private void OpenFileMenuClick(object sender, EventArgs e)
{
	string				targetName	= ProjectFile.GetActiveTargetStr();
	GasketTargetType	targetType	= ProjectFile.GetActiveTargetType();
	UniversalFileType	primaryFileType	= LookupTargetInfo.GetPrimaryScriptFileType(targetType);
	UniversalFileType	startFileType	= LookupTargetInfo.GetStartupScriptFileType(targetType);
	// Maps each Open Existing item to a file type; unlisted senders become Invalid and are
	// reported instead of opening a dialog.
	UniversalFileType	fileType		=	(sender == appMenuFileOpenExistingPrimaryScript) ? primaryFileType :
											(sender == appMenuFileOpenExistingStartupScript) ? startFileType :
											(sender == appMenuFileOpenExistingVector) ? UniversalFileType.Vector :
											(sender == appMenuFileOpenExistingHeaderCode) ? UniversalFileType.SourceH :
											(sender == appMenuFileOpenExistingTextFile) ? UniversalFileType.Text : UniversalFileType.Invalid;
	if (fileType != UniversalFileType.Invalid)
	{
		OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
	}
	else
	{
		Gasket.Bug("Unknown Menu Click Source, OpenFileMenuClick();");
	}
}



//=================  C R E A T E     P R O J E C T   ==============================================
//------------------------------------------------------------------------------------------------
private void AppMenuCreateNewProject_Click(object sender, EventArgs e)
{
	// Cancelling the dialog changes nothing; on OK, both the chosen project file name and the
	// dialog itself go to ChangeProject.
	CreateNewProjectDlg npd			= new CreateNewProjectDlg();
	DialogResult		dlgResult	= npd.ShowTopDialog(UnMinimizeMainForm.No);
	if (dlgResult != System.Windows.Forms.DialogResult.OK)
	{
		return;
	}

	this.ChangeProject(false, false, npd.ProjectFileName, npd);
}



//==================  C R E A T E    S O U R C E  ==========================================
//------------------------------------------------------------------------------------------------
private void AppMenuCreateETecFunction_Click(object sender, EventArgs e )
{
	string			targetName	= ProjectFile.GetActiveTargetStr();

	// An empty FileName is passed as the rename source because IsForRename.No is set.
	CreateNewDialog(targetName, UniversalFileType.SourceC, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
}



//------------------------------------------------------------------------------------------------
private void AppMenuCreateLegacyFunction_Click(object sender, EventArgs e)
{
	string targetName = ProjectFile.GetActiveTargetStr();
	CreateNewDialog(targetName, UniversalFileType.SourceC, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
}



//===================  C R E A T E   A S M   F I L E  ===================================
private void AppMenuCreateStateMachine_Click(object sender, EventArgs e)
{
	string targetName = ProjectFile.GetActiveTargetStr();
	CreateStateMachine(targetName, IsDo.Yes);
}

/// <summary>
/// Mirrors OpenStateMachine, calling CreateNewDialog instead of OpenDialog; IsDo.No only reports
/// whether state machines are supported.
/// </summary>
private PASSFAIL CreateStateMachine(string targetName, IsDo isDo)
{
	PASSFAIL			ret			= PASSFAIL.FAIL;
	GasketTargetType	targetType	= ProjectFile.GetTargetTypeFromName(targetName);

	if (LookupTargetInfo.IsStateMachineSupported(targetType))
	{
		ret						= PASSFAIL.PASS;
		if (isDo == IsDo.Yes)
		{
			UniversalFileType fileType	= LookupTargetInfo.GetStateMachineFileType(targetType);
			CreateNewDialog(targetName, fileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
		}
	}
	return ret;
}



//==============  C R E A T E   C   F I L E  ===========================================
private void AppMenuCreateCFile_Click(object sender, EventArgs e)
{
	string targetName = ProjectFile.GetActiveTargetStr();
	CreateNewDialog(targetName, UniversalFileType.SourceC, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
}



//=========================  C R E A T E   A S M    F I L E ================================
private void AppMenuCreateMc33816AsmFile_Click(object sender, EventArgs e)
{
	string				targetName	= ProjectFile.GetActiveTargetStr();
	// The assembly file type is chosen from the active target's type.
	UniversalFileType	fileType	= LookupTargetInfo.GetDefaultAsmFileType(ProjectFile.GetTargetTypeFromName(targetName));
	CreateNewDialog(targetName, fileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
}



//==============  C R E A T E   H E A D E R  =====================

private void AppMenuCreateHeader_Click(object sender, EventArgs e)
{
	// Headers and text files are created with an empty target name.
	CreateNewDialog("", UniversalFileType.SourceH, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
}



//================ C R E A T E   T E X T    F I L E ==============
private void AppMenuCreateTextFile_Click(object sender, EventArgs e)
{
	CreateNewDialog("", UniversalFileType.Text, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
}



//==============  M E M   W R I T E   F I L E  =====================
//------------------------------------------------------------------------------------------------
private void AppMenuWriteFile_Click(object sender, EventArgs e)
{
	string				targetName	= ProjectFile.GetActiveTargetStr();
	// Maps each Write item to a report or dump file type; any other sender becomes Invalid and is
	// reported.
	UniversalFileType	fileType	=	(sender == appMenuFileWriteCodeCoverageStats	) ? UniversalFileType.CodeCoverageStatsReport: 
										(sender == appMenuFileWriteCodeLoadReport		) ? UniversalFileType.CodeLoadReport		: 
										(sender == appMenuFileWriteSymbolTable			) ? UniversalFileType.SymbolTableReport	: 
										(sender == appMenuFileWriteTraceBuffer			) ? UniversalFileType.TraceLog				: UniversalFileType.Invalid;
	if (fileType != UniversalFileType.Invalid)
	{
		CreateNewDialog(targetName, fileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
	}
	else
	{
		Gasket.Bug("Unknown Menu Click Source, OpenFileMenuClick();");
	}
}



private void AppMenuCreateSnapshotFile_Click(object sender, EventArgs e)
{
	string				targetName		= ProjectFile.GetActiveTargetStr();
	// The dialog starts from the last image type used. If the returned path exists afterwards, its
	// extension's type is stored when it is an image type; for example, saving with a different
	// image extension makes that type the next default.
	UniversalFileType	fileType		= MostRecentlyUsed.GetLastImageFileType();
	FileName			fn				= new FileName(CreateNewDialog(targetName, fileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes));
	if (fn.IsExist)
	{
		UniversalFileType	newType			= LookupFileInfo.GetFileTypeFromExtension(fn);
		if (LookupFileInfo.IsImageFile(newType))
		{
			MostRecentlyUsed.SetLastImageFileType(newType);
		}
	}
}



/// <summary>
/// Exposes the lock object that the timer handler holds while building the worker's input lists
/// from tree nodes and open tabs.
/// </summary>
public object FileWatcherLock
{
	get
	{
		return _fileWatcherLock;
	}
}


/// <summary>
/// UI-timer tick. The active flag stops re-entry, and a new batch is prepared only when the worker
/// is idle and shutdown has not been requested.
/// </summary>
private void HandleFileWatcherTimer(object sender, EventArgs e)
{
	MasterLog.Delta(LogType.FileWatcher, "START HandleFileWatcherTimer();");
	if (_fileWatcherTimerHandlerActive)
	{
		return;
	}
	_fileWatcherTimerHandlerActive = true;

	// This handler sets _fileWatcherThreadActive to true when it hands over a batch; while it
	// stays true, each tick only sets and clears the guard.
	if (!_fileWatcherThreadActive && !_fileWatcherShutdown)
	{
		if (_fileWatcherThread == null)
		{
			// The worker thread is created on the first tick that finds it null, running
			// FileWatcherWorker.
			_fileWatcherThread = AshUtil.CreateNewThread(FileWatcherWorker, "File Dep/Watcher Thread");
		}

		// We finished processing the last batch; finish up.
		if (_fileWatcherDepRefreshList != null)
		{
            // Results from the previous batch are handled here on the timer's thread, in order:
            // dependency refresh, changed files, deleted files, then node images.
            foreach (FileName fn in _fileWatcherDepRefreshList)
            {
                FileDepRefreshHandler(fn);
            }
		}
		if (_fileWatcherChangedList != null)
		{
            foreach (FileName fn in _fileWatcherChangedList)
            {
                FileChangedHandler(fn);
            }
		}
		if (_fileWatcherDeletedList != null)
		{
            foreach (FileName fn in _fileWatcherDeletedList)
            {
                FileDeletedHandler(fn);
            }
		}
		if (_fileWatcherNodeImageUpdate)
		{
			UpdateAllNodeImagesAndTypesHandler();
		}

		// The result lists are cleared so each batch is consumed once.
		_fileWatcherDepRefreshList	= null;
		_fileWatcherChangedList		= null;
		_fileWatcherDeletedList		= null;
		_fileWatcherNodeImageUpdate	= false;

		// Start processing the next batch
		_fileWatcherWorkerNodeList	= new List<FileWatcherInputData>();
		_fileWatcherWorkerTabList	= new List<FileWatcherInputData>();
		// Two input lists are built, one for tree nodes and one for open tabs; the list-of-lists
		// holds both.
		_fileWatcherWorkerListList	= new List<List<FileWatcherInputData>>()
		{
			_fileWatcherWorkerNodeList, _fileWatcherWorkerTabList
		};

		// The lock is held while both input lists are filled.
		lock (FileWatcherLock)
		{
			foreach (ProjectTreeNode ptn in ProjectFile.GetAllVisibleNodes())
			{
				// Nodes without a file name, children of reference folders and build-executable
				// nodes are not watched.
				if ((ptn.GetFileName() != null) && !ptn.IsReferenceFolderChild && !ptn.IsInternalOrExternalBuildExe)
				{
					TargetRootTreeNode	root	 = ptn.GetTargetRootNodeFromParentage();
					if (root != null)
					{
						ProcessStartInfo	cppDependProcInfo	= null;
						FileName			fnode				= new FileName(ptn.GetFileName());
						if (fnode.IsValidName())
						{
							// If we haven't yet gotten a dependency list for this node, get it and add it as
							// a *special case* because we don't want to check it for changes; we just got it.
							if ((ptn.DependencyInfoList == null) && fnode.IsExist)
							{
								// First-time dependency gathering: target file nodes other than
								// the console batch file get their dependent files, and code or
								// reference nodes get their include files. cppDependProcInfo keeps
								// the value from the last of these calls that ran.
								TargetFileTreeNode		tftn		= ptn as TargetFileTreeNode;
								if ((tftn != null) && !tftn.IsTheConsoleBat)
								{
									List<FileName>	primaryList;
									MakeMgr.GetTargetFileDependentFileList(root, tftn, out primaryList, true, out cppDependProcInfo);
								}
								CodeOrRefFileTreeNode	crfn		= ptn as CodeOrRefFileTreeNode;
								if (crfn != null)
								{
									List<FileName>	secondaryList;
									MakeMgr.GetInternalCompileOrAssemblyIncludeFileList(root, crfn, out secondaryList, true, out cppDependProcInfo);
								}
								// Special entry built from the node's file name alone, carrying
								// the dependency process info.
								DependencyInfo	depInfoNode	= new DependencyInfo(ptn.GetFileName());
								FileWatcherInputData.AddFileToList(_fileWatcherWorkerNodeList, depInfoNode, cppDependProcInfo, ptn, null);	// Special entry
							}
							else if (ptn.DependencyInfoList == null)
							{
								// Invalidate the node's .DependencyInfoList
								ptn.DependencyInfoListValid = false;
							}
							else if (ptn.DependencyInfoList != null)
							{
								// For a node that already has a list, only its first
								// DependencyInfo is queued; the loop stops after adding it.
								bool	isFirst	= true;
								foreach (DependencyInfo di in ptn.DependencyInfoList)
								{
									if (isFirst)
									{
										FileWatcherInputData.AddFileToList(_fileWatcherWorkerNodeList, di, null, ptn, null);
										isFirst	= false;
										break;
									}
								}
							}
						}
					}
				}
			}


			// Every open editable file and HTML window is queued with its last-write UTC
			// timestamp.
			foreach (TabPageInfo tabPageMgrTpi in TabPageMgr._tabPageInfoList)
			{
				EditableFile	edf	= tabPageMgrTpi as EditableFile;
				if (edf != null)
				{
					DependencyInfo	di	= new DependencyInfo(edf.GetFileName(), edf.LastWriteTimestampUtc);
					FileWatcherInputData.AddFileToList(_fileWatcherWorkerTabList, di, null, null, tabPageMgrTpi);
				}

				HtmlWindow	hw				= tabPageMgrTpi as HtmlWindow;
				if (hw != null)
				{
					DependencyInfo	di	= new DependencyInfo(hw.GetFileName(), hw.LastWriteTimestampUtc);
					FileWatcherInputData.AddFileToList(_fileWatcherWorkerTabList, di, null, null, tabPageMgrTpi);
				}
			}
		}

		// Start thread handling pending work if not shutdown
		if (!_fileWatcherShutdown)
		{
			// The active flag is set before signalling, so the next tick won't start another
			// batch; Set wakes the worker waiting on the event.
			_fileWatcherThreadActive = true;
			_fileWatcherEvent.Set();
		}
	}

	_fileWatcherTimerHandlerActive = false;
	MasterLog.Delta(LogType.FileWatcher, "END   HandleFileWatcherTimer();");
}

/// <summary>
/// Order matters: stopping the timer prevents new batches, the shutdown flag comes before Set so
/// the woken worker sees it, and Join waits only for a live thread.
/// </summary>
public void ShutdownFileWatcher()
{
	// Disable the file watcher
	MasterLog.Delta(LogType.FileWatcher, "START ShutdownFileWatcher();");
	_fileWatcherTimer.Stop();

	// Handle thread kill
	_fileWatcherShutdown = true;
	_fileWatcherEvent.Set();
	if (_fileWatcherThread != null)
	{
		if (_fileWatcherThread.IsAlive)
		{
			_fileWatcherThread.Join();
		}
	}
	MasterLog.Delta(LogType.FileWatcher, "END   ShutdownFileWatcher();");
}

/// <summary>
/// True when any target has the file either as a node's own file or in a node's dependency list.
/// </summary>
public bool IsFileAProjectDependency(FileName changedFile)
{
	foreach (string str in ProjectFile.GetTargetNameList())
	{
		if (IsFileATargetDependency(str, changedFile))
		{
			return true;
		}
	}
	return false;
}

/// <summary>
/// Scans every visible node on each call, keeping only nodes whose root target name matches; with N
/// targets, the caller scans the tree N times.
/// </summary>
private bool IsFileATargetDependency(string targetName, FileName changedFile)
{
	foreach (ProjectTreeNode ptn in ProjectFile.GetAllVisibleNodes())
	{
		if ((ptn.GetFileName() != null) && !ptn.IsReferenceFolderChild && !ptn.IsInternalOrExternalBuildExe)
		{
			TargetRootTreeNode root = ptn.GetTargetRootNodeFromParentage();
			if ((root != null) && (root.GetTargetName() == targetName))
			{
				FileName fn = new FileName(ptn.GetFileName());
				// A node's own file is checked before its dependency list.
				if (fn.IsSameName(changedFile))
				{
					return true;
				}
				if (DependencyInfo.IsFileAlreadyInList(changedFile, ptn.DependencyInfoList))
				{
					return true;
				}
			}
		}
	}
	return false;
}

/// <summary>
/// True only when one node's dependency list holds both files.
/// </summary>
private bool AreFilesDependencyRelated(FileName changedfile, FileName fn)
{
	foreach (ProjectTreeNode ptnSearchTree in ProjectFile.GetAllVisibleNodes())
	{
		if (DependencyInfo.IsFileAlreadyInList(changedfile, ptnSearchTree.DependencyInfoList) &&
			DependencyInfo.IsFileAlreadyInList(fn, ptnSearchTree.DependencyInfoList))
		{
			return true;
		}
	}

	return false;
}

/// <summary>
/// The same file can appear in many nodes' dependency lists; every matching entry is returned, not
/// just the first.
/// </summary>
private List<DependencyInfo> GetAllDependencyReferences(FileName changedFile)
{
	List<DependencyInfo> ret = new List<DependencyInfo>();

	foreach (ProjectTreeNode ptnSearchTree in ProjectFile.GetAllVisibleNodes())
	{
		if (ptnSearchTree.DependencyInfoList != null)
		{
			foreach (DependencyInfo dependInfo in ptnSearchTree.DependencyInfoList)
			{
				if (dependInfo.IsSameFileAs(changedFile))
				{
					ret.Add(dependInfo);
				}
			}
		}
	}
	return ret;
}



/// <summary>
/// Sets the new timestamp on every matching entry, so each node that records the file sees the same
/// time.
/// </summary>
public void UpdateDependencyInfo(FileName fileName, DateTime ts)
{
    foreach (DependencyInfo info in GetAllDependencyReferences(fileName))
    {
        info.SetInfo(ts);
    }
}

/// <summary>
/// Handler for redirected process output. Null or empty lines, including the null Data that marks
/// the end of the stream, are skipped; each other line is appended with a newline to the shared
/// static builder.
/// </summary>
private static void CppOutputHandler(Object sendingProcess, DataReceivedEventArgs outLine)
{
	if (!String.IsNullOrEmpty(outLine.Data))
	{
		_fileWatcherCppDependStr.Append(outLine.Data + Environment.NewLine);
	}
}
}
}

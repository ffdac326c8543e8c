/*
 * Manages the project tree shown in a tab. The constructor picks the startup project (the command
 * line first, then the most recently used one), wires the tree and menu events and the
 * setting-change delegates, and sets the project name. Loading happens between BeforeProjectLoad,
 * which resets state and rebuilds the fixed top nodes, and AfterProjectLoad, which settles the
 * dirty state. Files reach target subtrees through SetTargetFileName or the command-line
 * overrides. PrepareToSimulate walks every target to load the required files and reports any that
 * are missing or failed. The tree view and much of the state are static, shared by these instance
 * and static methods.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Management;
using System.Threading;
using System.Linq;
using static DevTool.CmdLine;
using static DevTool.EnvSettings;
using static Gasket;
using static DevTool.LookupBuildToolInfo;
using static DevTool.LookupFileInfo;
using static DevTool.LookupTargetInfo;
using static DevTool.MostRecentlyUsed;
using static DevTool.RunMgr;
using static DevTool.SettingsGrid;
using static DevTool.TabPageInfo;
using static DevTool.TabPageMgr;
using static DevTool.WorkshopMgr;
using static AshUtil;

using static DevTool.EnvSettings.EtpuAsmSyntax;
using static DevTool.Lookup;
using static DevTool.MakeMgr;
using static DevTool.ProjectFile.NodeType;
using DevTool.Properties;

namespace DevTool
{
    partial class ProjectFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// This is a Windows Forms timer, so its Tick runs on the UI thread. The constructor sets a
        /// two-second interval and attaches UpdateTargetListTimer_Tick, but does not start it.
        /// </summary>
        System.Windows.Forms.Timer _updateTargetListTimer = new System.Windows.Forms.Timer();
        List<string> _updateTargetList = new List<string>();
        /// <summary>
        /// Created in the non-signaled state and owned by this instance. Dispose(bool) releases it.
        /// </summary>
        AutoResetEvent _codeReferenceEvent = new AutoResetEvent(false);

        /// <summary>
        /// The tree view goes into a field that the static helpers below also walk. Constructing
        /// another instance therefore changes the tree they all see.
        /// </summary>
        public ProjectFile(System.Windows.Forms.TabPage tabPage, System.Windows.Forms.TreeView projectTreeView, System.Windows.Forms.TabControl defaultTabControl)
            : base(tabPage, TabPageMgr.TabType.Project, defaultTabControl)
        {
            _projectTreeView = projectTreeView;

            // Every global build-script setting is put into save phase 0 before the startup
            // project name is set below.
            _globalBuildScriptDefineETpu.SetToSavePhase0();
            _globalBuildScriptDefineCpu32.SetToSavePhase0();
            _globalBuildScriptDefineSpd816.SetToSavePhase0();
            _globalBuildScriptDefineGtm.SetToSavePhase0();
            _globalBuildScriptDefines.SetToSavePhase0();
            _globalBuildScriptGtmConfig.SetToSavePhase0();
            // Only the defines setting gets the reload-warning delegate. Its changes go through
            // ProjectFileReloadWarningDelegate instead of the editor or reset handlers wired
            // further down.
            _globalBuildScriptDefines._onChangeDelegate = _globalBuildScriptDefines.ProjectFileReloadWarningDelegate;

            // command line project takes precedence over the most recently used one
            FileName startupFn = new FileName();
            // A null CmdLine.ProjectFileName means no project was named on the command line, so
            // the most recently used name is opened instead.
            if (CmdLine.ProjectFileName != null)
            {
                startupFn.Open(CmdLine.ProjectFileName.Read());
            }
            else
            {
                MostRecentlyUsed mru = new MostRecentlyUsed();
                startupFn.Open(mru.GetLastProjectName());
            }
            // Sets the name, window title and working directory for the chosen file.
            SetProjectFileName(startupFn.Read());

            // Handlers are attached once per constructed instance. A second instance on the same
            // tree view would attach them again, and each event would then run twice.
            _form.ProjectPopupMenu.Opening += ProjectPopupMenu_Opening;
            projectTreeView.DoubleClick += HandleDoubleClick;
            projectTreeView.KeyDown += HandleKeyDown;
            projectTreeView.BeforeCollapse += BeforeCollapse;
            projectTreeView.BeforeExpand += BeforeExpand;
            projectTreeView.DragDrop += DragDrop;
            projectTreeView.DragLeave += DragLeave;
            projectTreeView.DragOver += DragOver;
            projectTreeView.ItemDrag += ItemDrag;
            projectTreeView.AfterSelect += ProjectTreeView_AfterSelect;

            // Editor and reset setting changes notify this instance through delegates. A change to
            // the tool-directory setting triggers the executable-extension recheck in
            // Mc33816ToolChangedDelegate.
            _globalEditorUseTabChar._onChangeDelegate = EditorSettingsChangedDelegate;
            _globalEditorSpacePerTab._onChangeDelegate = EditorSettingsChangedDelegate;
            _globalEditorViewCoverage._onChangeDelegate = EditorSettingsChangedDelegate;
            _globalResetInitGlobalVarsPerElfFile._onChangeDelegate = ResetSettingsChangedDelegate;
            _globalResetInitDataMemory._onChangeDelegate = ResetSettingsChangedDelegate;
            _globalResetInitAluRegs._onChangeDelegate = ResetSettingsChangedDelegate;
            _globalResetInitTcrxCounters._onChangeDelegate = ResetSettingsChangedDelegate;
            _globalAsm816ToolsDir._onChangeDelegate = Mc33816ToolChangedDelegate;

            // The interval is in milliseconds.
            _updateTargetListTimer.Interval = 2000;
            _updateTargetListTimer.Tick += UpdateTargetListTimer_Tick;
        }

        public static void HandleAppClose()
        {
        }

        /// <summary>
        /// Close only runs Cleanup. The timer and the event are released by Dispose, not here.
        /// </summary>
        public override void Close()
        {
            Cleanup();
        }

        /// <summary>
        /// The project name is shared static state. The new name is opened into _projFileName, its
        /// short form goes into the window title and the tool tip, and Gasket is told about the
        /// file if it exists. The process working directory is then moved to the project's folder,
        /// so relative names resolve from there. A missing folder shows a warning and leaves the
        /// working directory unchanged; an exception from the directory change is reported through
        /// Bug and not rethrown.
        /// </summary>
        static void SetProjectFileName(string newFileNameStr)
        {
            _projFileName.Open(newFileNameStr);
            _form.Text = _form._productName + " - " + _projFileName.PrettySmallName;
            MainForm.SetProjectToolTipText("Project: " + newFileNameStr);

            // Gasket is called only for a file that already exists, so a name not yet on disk is
            // never passed as GFT_LegacyProject. legacyFnStr is a separate variable because DoFile
            // takes it by ref and could replace it, while newFileNameStr is still needed below.
            if (_projFileName.IsExist)
            {
                string legacyFnStr = newFileNameStr;
                Gasket.DoFile("", ref legacyFnStr, GasketFileType.GFT_LegacyProject, GasketFileAction.GFA_Save, -1);
            }

            try
            {
                // make the project's directory the current working directory
                FileName dirName = new FileName(newFileNameStr);
                dirName.StripToDir();
                if (dirName.IsDirExist)
                {
                    // SetCurrentDirectory changes the working directory of the whole process,
                    // which affects every relative path resolved afterwards.
                    Directory.SetCurrentDirectory(dirName.Read());
                }
                else
                {
                    MessageBox.Show(
                        "Unable to open the following project " + Environment.NewLine +
                        Environment.NewLine +
                        "   " + newFileNameStr + Environment.NewLine +
                        Environment.NewLine +
                        "because the following directory does not exists:" + Environment.NewLine +
                        Environment.NewLine +
                        dirName.Read(),
                        "Warning");
                }
            }
            catch
            {
                // Only a text goes to Bug here; the caught exception itself is discarded.
                Bug("Unable to change CWD");
            }
        }

        /// <summary>
        /// Releases the code-reference event and the target-list timer, and only when disposing is
        /// true; with false nothing is freed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _codeReferenceEvent.Dispose();
                _updateTargetListTimer.Dispose();
            }
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drag-and-drop defaults are restored before the project settings. BeforeProjectLoad calls
        /// this after the new project name has been set.
        /// </summary>
        public void RestoreDefaults()
        {
            RestoreDefaultProjectDragAndDrop();
            RestoreDefaultProjectSettings();
        }

        /// <summary>
        /// Resets the version strings to placeholders and the command-line override flags.
        /// _lastActiveTargetIndex becomes -1, so the next ActiveTargetMaybeChanged always recolors
        /// the targets. With a non-null fileName the name is set and recorded as most recent before
        /// the defaults are restored; with null the current name stays. The tree is then cleared,
        /// and the IDE Options node and the MtDt build node are recreated at the top.
        /// </summary>
        public void BeforeProjectLoad(bool allowCmdLineOverride, FileName fileName)
        {
            _isNewerDevToolThanProjectOrEnvFile = true;
            _projFileVersionStr = "Version ???";
            _envFileVersionStr = "Version ???";

            _lastActiveTargetIndex = -1;
            _allowCmdLineOverride = allowCmdLineOverride;
            _didCmdLineOverride = false;

            if (fileName != null)
            {
                // this must be done before Restore defaults because of settings handling
                SetProjectFileName(fileName.Read());

                MostRecentlyUsed mru = new MostRecentlyUsed();
                mru.SetLastProjectName(fileName, false); // don't allow dup checking
            }

            RestoreDefaults();

            // Clearing removes every target subtree and the reference folder. Until the project
            // contents are added, only the two fixed nodes created next remain.
            _projectTreeView.Nodes.Clear();
            ProjectTreeNode.CreateProjectTreeNode(_projectTreeView.Nodes, "IDE Options", "Time Options TT", IdeOptions, BuildTool.Invalid, null, true);
            _mtdtBuildNode = new TargetFileTreeNode(_projectTreeView.Nodes, "", "MtDt Build File", MtdtBuild, null, true);
            // The BestDirectory instance is not kept; it is constructed only for what its
            // constructor does.
            new BestDirectory();
        }

        /// <summary>
        /// The order matters. The reset delegate runs first, then the dirty state is forced to
        /// Clean so that loading does not count as an edit. If a command-line file override was
        /// applied during the load, the state is raised to Strong so the changed project is treated
        /// as modified.
        /// </summary>
        public void AfterProjectLoad()
        {
            ResetSettingsChangedDelegate();
            ChangeDirty(DirtyState.Clean);
            if (_didCmdLineOverride)
                ChangeDirty(DirtyState.Strong);
        }

        /// <summary>
        /// For each top-level target root with an internal build, the link node's file extension is
        /// set to elf when IsBelreZaMc33816Asm returns true and to bin otherwise. For example,
        /// out.bin becomes out.elf when the check returns true. The tree's selected node is saved
        /// first and restored at the end.
        /// </summary>
        public void Mc33816ToolChangedDelegate() // old MuA changed the extension of the executable image + handle internal MUA selected
        {
            System.Windows.Forms.TreeNode saveTreeNode = _projectTreeView.SelectedNode;

            foreach (System.Windows.Forms.TreeNode treeNode in _projectTreeView.Nodes)
            {
                if (treeNode is TargetRootTreeNode rootTreeNode)
                {
                    if (rootTreeNode.IsInternalBuild)
                    {
                        bool isBelreZa = IsBelreZaMc33816Asm(rootTreeNode);

                        // Two FileName objects are kept so that the original name can still be
                        // compared after the copy gets its new extension.
                        FileName inLinkTreeFn = new FileName(rootTreeNode._linkTreeNode.GetFileName());
                        FileName outLinkTreeFn = new FileName(inLinkTreeFn.Read());

                        if (isBelreZa)
                            outLinkTreeFn.MakeNewExtension(outLinkTreeFn, "elf");
                        else
                            outLinkTreeFn.MakeNewExtension(outLinkTreeFn, "bin");

                        // SetFileName is called only when the name actually changed, so a target
                        // already using the right extension is left untouched.
                        if (!outLinkTreeFn.IsSameName(inLinkTreeFn))
                            rootTreeNode._linkTreeNode.SetFileName(outLinkTreeFn.Read());
                    }
                }
            }
            _projectTreeView.SelectedNode = saveTreeNode;
        }

        public Control ProjectTreeView()
        {
            return _projectTreeView;
        }

        public static string ProjFileVersionStr
        {
            get { return _projFileVersionStr; }
        }

        public static string EnvFileVersionStr
        {
            get { return _envFileVersionStr; }
        }

        public static FolderTreeNode FolderRef
        {
            get { return _folderRef; }
        }

        public static object CodeRefLock
        {
            get { return _codeRefLock; }
        }

        // reading the flag clears it
        public static bool TestAndClrIsDfiConvertedInProjectFlag
        {
            // This is a one-shot read: the first read after a conversion returns true, and later
            // reads return false until the flag is set again.
            get
            {
                bool isConverted = _isDfiConvertedInProject;
                _isDfiConvertedInProject = false;
                return isConverted;
            }
        }

        /// <summary>
        /// True between a StartLoad call and the next StopLoad call.
        /// </summary>
        public static bool IsLoading
        {
            get { return _isLoadingProject; }
        }

        public static void StartLoad()
        {
            _isLoadingProject = true;
        }

        public static void StopLoad()
        {
            _isLoadingProject = false;
        }

        // for project saving (value not used)
        public static void RegisterSetting(PersistentSetting setting)
        {
            // Names are compared ignoring case, so "Foo" and "FOO" count as the same setting and
            // trigger FatalBug.
            string newName = setting.Name;

            // check for duplicates !!!
            if (_settingList.Find(s => StrEqualsCaseIgnore(s.Name, newName)) != null)
            {
                FatalBug("Duplicate setting name!!! " + newName);
            }

            _settingList.Add(setting); // put on list for saving
        }

        // :settings AfterSelect --- calls SetSettingsGrid (IsPop.No)
        void ProjectTreeView_AfterSelect(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // The settings grid is refreshed without popping the settings window forward. In a
            // multi-target project, selecting a target root also acts like clicking that target's
            // workshop button, using the index found from the target's name.
            SetSettingsGrid(IsPop.No);
            if (IsMultiTarget())
            {
                if (_projectTreeView.SelectedNode is TargetRootTreeNode targetNode)
                {
                    MimicWorkshopBtnClick(GetTargetIndexFromName(targetNode.GetTargetName()));
                }
            }
        }

        /// <summary>
        /// Clears the grid and lets the selected project node fill it. With IsPop.Yes the settings
        /// page is also brought forward. A floating page raises the form that hosts it; a docked
        /// page restores the main window if it is minimized, or raises it otherwise. Any exception
        /// is reported through Bug and not rethrown.
        /// </summary>
        public override void SetSettingsGrid(IsPop isPop)
        {
            try
            {
                SettingsGrid.ClearSettings();

                // select project level settings when clicking on the project tree
                if (_projectTreeView.SelectedNode is ProjectTreeNode projTreeNode)
                {
                    projTreeNode.SetSettingsGrid();
                }

                // do this in both places to deal with project and tool settings selected at project level
                if (isPop == IsPop.Yes)
                {
                    TabPageInfo tabPageInfo = FindTabPageInfo(MainForm.Form.SettingsTabPage);
                    tabPageInfo.PopWindow(); // pop to front

                    if (tabPageInfo.IsFloating)
                    {
                        if (tabPageInfo._tabPage.Parent != null)
                        {
                            // A floating page's form is its tab page's grandparent. If that
                            // control is not a Form, the page is not raised.
                            if (tabPageInfo._tabPage.Parent.Parent is Form titleBarForm)
                            {
                                titleBarForm.BringToFront();
                            }
                        }
                    }
                    else
                    {
                        if (MainForm.Form.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                            MainForm.Form.RestoreFromMinimzied(MainForm.Form);
                        else
                            MainForm.Form.BringToFront(); // in case in tray
                    }
                }
            }
            catch (Exception ex)
            {
                Bug(ex, 1543746751);
            }
        }

        /// <summary>
        /// Returns a new FileName built from the stored string, so a caller can change it without
        /// touching _projFileName.
        /// </summary>
        public static FileName GetProjectFileName()
        {
            return new FileName(_projFileName.Read());
        }

        public override FileName GetFileName()
        {
            return new FileName(_projFileName.Read());
        }

        public override bool IsSaveAble()
        {
            return true;
        }

        // returns PASS if open is Okay
        public PASSFAIL SetTargetFileName(string targetName, UniversalFileType fileType, string fn)
        {
            // With no target (FindTargetStructure returns null), the file type decides what
            // happens. A project file switches the project. An MtDt build file creates the target
            // structure and then sets the MtDt node. Generic text or HTML goes to the reference
            // folder. With a target, script types must first pass QueryUserIfNotFirstTarget, and a
            // cancel there is the only way to get FAIL. Afterwards, a primary, startup or vector
            // file on a target marks the project strongly dirty; other target files and MtDt files
            // mark it weakly dirty; targetless reference files leave it unchanged.
            PASSFAIL passStatus = PASSFAIL.PASS;

            // find the target structure by name
            TargetRootTreeNode targetTree = FindTargetStructure(targetName);

            if (targetTree == null) // means no default / Invalid target was passed - so handle targetless cases
            {
                bool isSourceFile = IsGenericTextFileType(fileType);
                bool isHtmlFile = (fileType == UniversalFileType.Html);
                if (IsProjectFile(fileType))
                {
                    MainForm.ChangeProject(new FileName(fn), false, CancelAllowed.Yes);
                }
                else if (fileType == UniversalFileType.MtdtBuild)
                {
                    CreateTargetStructure();
                    _mtdtBuildNode.SetFileName(fn);
                }
                else if (isSourceFile || isHtmlFile)
                {
                    AddToReferenceFolder(fn);
                }
                else
                {
                    Bug("Unknown Target-less file type, SetTargetFileName()");
                }
            }
            else // Handle files w/ a target
            {
                // This test comes first, so a script the user declines never reaches the primary
                // or startup branches. An accepted script continues down the else-if chain.
                if (IsAnyScriptFile(fileType) && QueryUserIfNotFirstTarget(targetName, fileType) != PASSFAIL.PASS)
                {
                    passStatus = PASSFAIL.FAIL;
                }
                else if (IsInternalBuildExeFile(fileType))
                    targetTree._linkTreeNode.SetFileName(fn);

                else if (fileType == UniversalFileType.ExternalBuildExe)
                    targetTree._exeTreeNode.SetFileName(fn);

                else if (IsPrimaryScriptFile(fileType))
                {
                    // Some targets have no primary script node. A null node is reported through
                    // Bug instead of being used.
                    if (targetTree._primaryScriptTreeNode != null)
                    {
                        targetTree._primaryScriptTreeNode.SetFileName(fn);
                        targetTree._primaryScriptTreeNode.LoadFile();
                    }
                    else
                    {
                        Bug("Attempt detected to assign a Primary Script file in a non-supporting target");
                    }
                }
                else if (IsStartupScriptFile(fileType))
                {
                    if (targetTree._startupScriptTreeNode != null)
                    {
                        targetTree._startupScriptTreeNode.SetFileName(fn);
                        targetTree._startupScriptTreeNode.LoadFile();
                    }
                    else
                    {
                        Bug("Attempt detected to assign a Startup Script file in a non-supporting target");
                    }
                }
                else if (IsVectorFile(fileType))
                {
                    if (targetTree._vectorTreeNode != null)
                    {
                        targetTree._vectorTreeNode.SetFileName(fn);
                        targetTree._vectorTreeNode.LoadFile();
                    }
                    else
                    {
                        Bug("Attempt detected to assign a vector file in a non-supporting target");
                    }
                }
                else if (fileType == UniversalFileType.ConsoleBat)
                    targetTree._consoleBatNode.SetFileName(fn);

                else if (IsSourceOrStateMachineFile(fileType))
                {
                    // Source and state machine files are added only for internal builds; for an
                    // external build nothing is added to the tree.
                    if (targetTree.IsInternalBuild)
                        AddSourceToInternalBuildFolder(targetTree, fileType, fn);
                }
                else
                {
                    Bug("Unknown Target file type, SetTargetFileName()");
                }
            }
            
            // Project files are left out because ChangeProject has already replaced the project.
            // Each arm also tests targetTree, because the targetless branch reaches this point
            // too.
            if ( ! IsProjectFile(fileType) && passStatus == PASSFAIL.PASS)
            {
                DirtyState dirty = 
                    (IsPrimaryScriptFile(fileType) && targetTree != null) ? DirtyState.Strong :
                    (IsStartupScriptFile(fileType) && targetTree != null) ? DirtyState.Strong :
                    (IsVectorFile(fileType) && targetTree != null) ? DirtyState.Strong :
                    (targetTree != null) ? DirtyState.Weak :
                    (fileType == UniversalFileType.MtdtBuild) ? DirtyState.Weak  :
                     DirtyState.Clean;

                if( dirty != DirtyState.Clean)
                    MainForm.SetProjectDirty(dirty, ForceEditMode.Yes);
            }
            return passStatus;
        } // end function SetTargetFileName

        /// <summary>
        /// Returns PASS without asking when the file type is neither a primary nor a startup script
        /// (after a warning), or when the target is at index 0. For any other index the user must
        /// press OK; Cancel gives FAIL, and SetTargetFileName then leaves the file unassigned.
        /// </summary>
        PASSFAIL QueryUserIfNotFirstTarget(string targetName, UniversalFileType fileType)
        {
            int targetIndex = GetTargetIndexFromName(targetName);
            GasketTargetType targetType = GetTargetTypeFromName(targetName);
            string fileHelpName = IsPrimaryScriptFile(fileType) ? "Primary Script" :
                                  IsStartupScriptFile(fileType) ? "Startup Script" : null;

            if (!IsValidStr(fileHelpName))
            {
                Warning("Unsupported file type, WarnIfNotFirstTarget");
                return PASSFAIL.PASS;
            }

            // One target type is called "Core" instead of "Target" in the dialog text.
            string targetHelpName = (targetType == GasketTargetType.GTT_MC33816) ? "Core" : "Target";
            string warnTitle = "Non-Standard " + targetHelpName + " for " + fileHelpName + " File";

            string warnStr =
                fileHelpName + " files are normally only loaded into the first target." + Environment.NewLine +
                Environment.NewLine +
                "However, you are loading a " + fileHelpName + " file into a " + targetHelpName + Environment.NewLine +
                "that is not the first " + targetHelpName + "." + Environment.NewLine +
                Environment.NewLine +
                "This works, but is not recommended." + Environment.NewLine +
                Environment.NewLine +
                "Note that script commands can be directed to a specific target" + Environment.NewLine +
                "in multi-target simulations by prefacing the command " + Environment.NewLine +
                "with <TargetnName>. as follows:" + Environment.NewLine +
                Environment.NewLine +
                "\teTPU_A.verify_val(\"Last5Positions[0]\", \"==\", \"0xAABBCCDD\");" + Environment.NewLine +
                Environment.NewLine +
                "Are you sure you want to do this?";

            // The || short-circuits, so the first target (index 0) never sees the dialog.
            if (targetIndex == 0 || MessageBox.Show(warnStr, warnTitle, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                return PASSFAIL.PASS;
            }

            return PASSFAIL.FAIL;
        }

        /// <summary>
        /// All outputs get defaults first, so an unknown targetName yields an empty FileName,
        /// Invalid and build disabled. Otherwise the build kind picks the node: an internal build
        /// reports the link node's file as InternalBuildExe, and an external build reports the exe
        /// node's file as ExternalBuildExe.
        /// </summary>
        public static void GetExeInfo(string targetName, out FileName fileName, out UniversalFileType fileType, out bool isBuildEnabled)
        {
            fileName = new FileName();
            fileType = UniversalFileType.Invalid;
            isBuildEnabled = false;

            TargetRootTreeNode targetTree = FindTargetStructure(targetName);
            if (targetTree != null)
            {
                if (targetTree.IsInternalBuild)
                {
                    fileName.Open(targetTree._linkTreeNode.GetFileName());
                    fileType = UniversalFileType.InternalBuildExe;
                }
                else
                {
                    fileName.Open(targetTree._exeTreeNode.GetFileName());
                    fileType = UniversalFileType.ExternalBuildExe;
                }

                isBuildEnabled = targetTree.IsBuildEnabled;
            }
        }

        /// <summary>
        /// Refuses to run while the simulator is running, which is judged by the current time
        /// differing from a freshly constructed BrateRen.U96. Otherwise every vector file directly
        /// under a target root is reloaded. An editor copy with strong unsaved changes is saved
        /// first, so the reload reads the edited text. Nested folders are not searched. The result
        /// is FAIL only in the running case.
        /// </summary>
        public static PASSFAIL LoadAllVectorFilesIfNeeded()
        {
            BrateRen.U96 currentTime;
            GetCurrentTime(out currentTime);
            if (currentTime != new BrateRen.U96()) // see if simulator is running
                return PASSFAIL.FAIL;

            PASSFAIL passStatus = PASSFAIL.PASS;
            foreach (System.Windows.Forms.TreeNode projectNode in _projectTreeView.Nodes)
            {
                if (projectNode is TargetRootTreeNode targetTree)
                {
                    foreach(object node in projectNode.Nodes )
                    {
                        if(node is TargetFileTreeNode targetFile)
                        {
                            if( targetFile.IsTheVectorFile )
                            {
                                // When the file is not open in any tab, the 'as' cast yields null
                                // and the file is loaded from disk as it stands.
                                EditableFile editableFile = FindTabPageInfo(FindFile(new FileName(targetFile.GetFileName()))) as EditableFile;
                                if( editableFile != null )
                                {
                                    if( editableFile.IsStrongDirty )
                                        editableFile.Save();  // in case unsaved changes were in an open/loaded vector file
                                }
                                targetFile.LoadFile();
                            }
                        }
                    }
                }
            }

            return passStatus;
        }


        /// <summary>
        /// For each external-build target, the exe name goes through Gasket's open action as
        /// GFT_Exe. The exe node is then reloaded and its subtree rebuilt, so a change in the
        /// source code search shows up in the tree.
        /// </summary>
        public static void SourceCodeSearchChanged()
        {
            foreach(TargetRootTreeNode target in GetExternalBuildExeNameList())
            {
                string tn = target.GetTargetName(); // free floating target name...
                string fn = target._exeTreeNode.GetFileName();
                GasketFileType cfn = GasketFileType.GFT_Exe;
                Gasket.DoFile(tn, ref fn, cfn, GasketFileAction.GFA_Open, -1);
                target._exeTreeNode.LoadFile();
                RebuildExternalExecutableNode(target._exeTreeNode);
            }
        }

        // returns PASS if Okay to simulate
        public static PASSFAIL PrepareToSimulate()
        {
            // Targets are visited in tree order. isSingleOrFirstTarget is cleared after the first
            // one, so only the first target must name a primary script. For each must-have node
            // (primary script, startup script, vector file, executable), an empty name is an error
            // for the first target's primary script or for an executable, and is skipped for
            // startup and vector files. A set name is loaded. A node still in alert after loading
            // adds its file to the message. All problems are collected into one error.
            PASSFAIL passStatus = PASSFAIL.PASS;
            string errorStr = "Unable to simulate" + Environment.NewLine;

            bool isSingleOrFirstTarget = true;

            foreach (System.Windows.Forms.TreeNode node in _projectTreeView.Nodes)
            {
                if(node is TargetRootTreeNode targetTree)
                {
                    foreach(System.Windows.Forms.TreeNode child in node.Nodes)
                    {
                        System.Windows.Forms.TreeNode tempNode = (System.Windows.Forms.TreeNode)child;
                        // An internal-build folder is not checked itself. The target's GetCodeNode
                        // result is checked in its place.
                        if (child is FolderTreeNode folder && folder.IsInternalBuildFolder)
                            tempNode = targetTree.GetCodeNode();

                        if (tempNode is TargetFileTreeNode asTargetFileTreeNode)
                        {
                            TargetFileTreeNode targetTreeNode = asTargetFileTreeNode;
                            bool isMustHaveFile =   targetTreeNode.IsThePrimaryScript || targetTreeNode.IsInternalOrExternalBuildExe ||
                                                    targetTreeNode.IsTheStartupScript || targetTreeNode.IsTheVectorFile;
                            if(isMustHaveFile)
                            {
                                string fileNameStr = targetTreeNode.GetFileName();
                                if(!IsValidStr(fileNameStr))
                                {
                                    // For example, with two targets where only the first names a
                                    // primary script, the second target's empty primary name
                                    // reaches the continue below and adds no error.
                                    if(targetTreeNode.IsThePrimaryScript && isSingleOrFirstTarget)
                                        errorStr += "No Primary Script Command file has been specified";
                                    else if( ! isSingleOrFirstTarget && targetTreeNode.IsThePrimaryScript )
                                        continue; // only single or first target must supply a script file
                                    else if(targetTreeNode.IsInternalOrExternalBuildExe)
                                        errorStr += "No executable image file has been specified";
                                    else if(targetTreeNode.IsTheStartupScript || targetTreeNode.IsTheVectorFile)
                                        continue; // must have script or user has intentionally removed it
                                    else
                                        errorStr += "No '???????' file has been specified";
                                    // Only the error arms reach this line; the continue arms skip
                                    // both this newline and setting FAIL.
                                    errorStr += Environment.NewLine;
                                    passStatus = PASSFAIL.FAIL;
                                }
                                else
                                {
                                    // LoadFile runs before IsAlert is read, so the alert check
                                    // reflects this load.
                                    targetTreeNode.LoadFile();
                                    if (targetTreeNode.IsThePrimaryScript || targetTreeNode.IsTheStartupScript || targetTreeNode.IsTheVectorFile)
                                    {
                                        // For scripts and vector files, the list of files they
                                        // depend on is gathered and stored with SavePreprocessList
                                        // under the target's name and the file's name.
                                        GetTargetFileDependentFileList(targetTree, targetTreeNode, out List<FileName> scrFileList, false, out _);
                                        string targetName = targetTree.GetTargetNameFromParentage();
                                        FileName scrFileName = new FileName(targetTreeNode.GetFileName());
                                        SavePreprocessList(targetName, scrFileName, scrFileList);
                                    }

                                    if(targetTreeNode.IsAlert)
                                    {
                                        // The first problem reads "because ..."; when an earlier
                                        // node has already failed, "and ..." continues the same
                                        // sentence.
                                        errorStr += (passStatus == PASSFAIL.PASS ? "because" : "and");
                                        errorStr += " the following file has not loaded correctly:" + Environment.NewLine;
                                        errorStr += Environment.NewLine + "    " + fileNameStr + Environment.NewLine;
                                        passStatus = PASSFAIL.FAIL;
                                    }
                                }
                            }
                        }
                    }
                    // The flag is cleared after every target root, whatever it contains. A first
                    // target with no file nodes still uses up the "first" slot.
                    isSingleOrFirstTarget = false;
                }
            }

            if (passStatus != PASSFAIL.PASS)
            {
                TabPageMgr.BuildOutputJustPop();
                errorStr +=
                    Environment.NewLine +
                    "This needs to be fixed before proceeding";
                Error(errorStr);
            }

            return passStatus;
        }

        /// <summary>
        /// Rejects a null target or an external build through Bug. Otherwise it rejects a file
        /// already in the build folder, then picks the build tool from the file type and the target
        /// type. For example, SourceC on a GTT_SIM_ETPU target gives ETEC_CC and on GTT_SIM32 gives
        /// GNUC; SourceC on any other target falls through to Invalid and is reported. Returns the
        /// new node, or null on any failure.
        /// </summary>
        ProjectTreeNode AddSourceToInternalBuildFolder(TargetRootTreeNode targetTree, UniversalFileType fileType, string fn)
        {
            ProjectTreeNode newNode = null; // for node selection outside of this function
            if (targetTree == null || targetTree.IsExternalBuild)
            {
                Bug("Adding source in an external build??? AddSource()");
            }
            else
            {
                FileName fileName = new FileName(fn);
                GasketTargetType targetType = targetTree.GetTargetType();
                if (CheckForFileAndWarn(targetTree._folderBuild, fileName) == PASSFAIL.PASS)
                {
                    BuildTool buildTool =
                        (fileType == UniversalFileType.SourceC && targetType == GasketTargetType.GTT_SIM_ETPU) ? BuildTool.ETEC_CC :
                        (fileType == UniversalFileType.SourceC && targetType == GasketTargetType.GTT_SIM32) ? BuildTool.GNU_CC_CPU32 :
                        (fileType == UniversalFileType.SourceAsm816) ? BuildTool.ASM816 :
                        (fileType == UniversalFileType.SourceAsmGtm) ? BuildTool.ASM_GTM :
                        (fileType == UniversalFileType.SourceAsmCpu32) ? BuildTool.GNU_AS_CPU32 : 
                        (fileType == UniversalFileType.SourceAsmETpu) ? BuildTool.ETEC_ASM :
                        (fileType == UniversalFileType.StateMachineETpu) ? BuildTool.SMC_ETPU :
                        (fileType == UniversalFileType.StateMachineSpd816) ? BuildTool.SMC_SPD816 :
                        BuildTool.Invalid;
                    if (buildTool == BuildTool.Invalid)
                    {
                        Bug("Unknown file type, AddSource()");
                    }
                    else
                    {
                        FolderTreeNode folderBuild = targetTree._folderBuild;
                        newNode = CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode(folderBuild.Nodes, buildTool, fileName, folderBuild);
                    }
                }
            }
            return newNode;
        }

        // public for interoperability with the old ASM->project 'pro' file message (deprecate in a year after release of this)
        public ProjectTreeNode AddToReferenceFolder(string fn)
        {
            ProjectTreeNode newNode = null;
            FileName fileName = new FileName(fn); // no need to perform GasketFileAction.GFA_Open here, so don't need GetAbsoluteFn()
            fileName.MakeAbsolutePath();
            if (CheckForFileAndWarn(_folderRef, fileName) != PASSFAIL.PASS)
                return null;

            newNode = CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode(_folderRef.Nodes, BuildTool.None, fileName, _folderRef);
            _folderRef.Expand();
            return newNode;
        }

        /// <summary>
        /// Scans only the folder's direct children. On the first name match, that node is tinted
        /// with the error color during the Error call, its color is put back, and FAIL is returned.
        /// The cast requires every child to be a ProjectTreeNode; any other node type throws
        /// InvalidCastException.
        /// </summary>
        PASSFAIL CheckForFileAndWarn(FolderTreeNode folderNode, FileName fileName)
        {
            foreach (Object obj in folderNode.Nodes)
            {
                ProjectTreeNode projNode = (ProjectTreeNode)obj;
                FileName duplFileName = new FileName(projNode.GetFileName());

                if (fileName.IsSameName(duplFileName))
                {
                    Color asmChangedBackColor = projNode.BackColor;
                    projNode.BackColor = Lookup.ColorError;

                    Error("File  '" + fileName.Read() + "' is already in the " + folderNode.Text);

                    projNode.BackColor = asmChangedBackColor;
                    return PASSFAIL.FAIL;
                }
            }

            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Uses the same name match as CheckForFileAndWarn but without any message. The loop does
        /// not stop early, and the result only says whether any child matched.
        /// </summary>
        public bool IsInReferenceFolder(string fileNameStr)
        {
            bool isInRefFolder = false;

            FileName fileName = new FileName(fileNameStr);
            foreach (Object obj in _folderRef.Nodes)
            {
                ProjectTreeNode projNode = (ProjectTreeNode)obj;
                FileName duplFileName = new FileName(projNode.GetFileName());

                if (fileName.IsSameName(duplFileName))
                {
                    isInRefFolder = true;
                }
            }

            return isInRefFolder;
        }

        // inserts all the state machine source files from the appropriate target structure
        public static void InsertStateMachineList(string targetName, ref List<FileName> sourceFileList)
        {
            // Only files that exist are added. Each is inserted at index 0, so state machine files
            // end up ahead of the caller's entries and in reverse folder order: a folder [a, b]
            // applied to the list [x] gives [b, a, x].
            TargetRootTreeNode targetTree = FindTargetStructure(targetName);
            if (targetTree != null)
            {
                foreach (object obj in targetTree._folderBuild.Nodes)
                {
                    if (obj is CodeOrRefFileTreeNode codeFile && IsBuildStateMachine(codeFile.BuildTool))
                    {
                        FileName fileName = new FileName(codeFile.GetFileName());
                        if (fileName.IsExist)
                            sourceFileList.Insert(0, fileName);
                    }
                }
            }
        }

        // :nodecolor (targetName)
        public override void ActiveTargetMaybeChanged(int activeTargetIndex) // only at edit / build time, not simulation
        {
            // Nothing is done during simulation, in a single-target project, or when the index
            // equals the last one seen. BeforeProjectLoad resets that value to -1, so the first
            // call after a load always recolors.
            if (RunMgr.IsSimulationRunning == true) // don't mess up when in simulation
                return;

            if (!IsMultiTarget())
                return;

            if (_lastActiveTargetIndex == activeTargetIndex) // no change necessary
                return;

            _lastActiveTargetIndex = activeTargetIndex;
            System.Windows.Forms.TreeNode activeNode = _projectTreeView.SelectedNode; // save active node from deselect
            _projectTreeView.SelectedNode = null; // temporary force non-select to avoid switching views
            string activeTargetName = "";
            GasketTargetType dummyTargetType = GasketTargetType.GTT_INVALID;
            // Gasket fills in the active target's name by ref; the type is only passed because the
            // call requires it.
            Gasket.GetTarget(activeTargetIndex, ref activeTargetName, ref dummyTargetType);

            foreach (System.Windows.Forms.TreeNode node in _projectTreeView.Nodes)
            {
                if (node is TargetRootTreeNode targetRootTreeNode)
                {
                    string nodeTargetName = targetRootTreeNode.GetTargetName();
                    // Names are matched ignoring case. Every other target root goes back to white.
                    Color backColor = StrEqualsCaseIgnore(activeTargetName, nodeTargetName) ? Lookup.ColorActiveTargetInProject : Color.White;
                    targetRootTreeNode.BackColor = backColor;
                }
            }

            // Reselecting a target root would raise AfterSelect, whose handler can call
            // MimicWorkshopBtnClick. Only nodes that are not target roots are restored.
            if ( ! ( activeNode is TargetRootTreeNode))
                _projectTreeView.SelectedNode = activeNode;  // restore active node not at target level
        }

        // This function forces the target background color of a target structure in the project view on top of the "Not Modified" 
        // or "Not Saved" colors.  This call by the node will be forgotten on next actual position change.
        public static void ColorAllDescendents(System.Windows.Forms.TreeNode node, Color color)
        {
            node.BackColor = color;
            foreach (object child in node.Nodes)
            {
                System.Windows.Forms.TreeNode childNode = (System.Windows.Forms.TreeNode)child;

                ColorAllDescendents(childNode, color);
            }
        }

        /// <summary>
        /// Depth-first search that matches node text ignoring case. It does not stop at a hit, so
        /// with duplicate texts the last match in traversal order stays selected. A matching node's
        /// own children are not searched.
        /// </summary>
        public void RestoreSelectedNode(System.Windows.Forms.TreeNodeCollection nodes, string nameStr)
        {
            foreach (System.Windows.Forms.TreeNode node in nodes)
            {
                if (StrEqualsCaseIgnore(node.Text, nameStr))
                {
                    _projectTreeView.SelectedNode = node;
                }
                else if (node.Nodes.Count > 0)
                {
                    RestoreSelectedNode(node.Nodes, nameStr);
                }
            }
        }

        // used in ASM to override last saved Ash/TECGRAF syntax
        public static void OverrideEtpuAsmSyntax(bool isBelreZa)
        {
            foreach (System.Windows.Forms.TreeNode node in _projectTreeView.Nodes)
            {
                try
                {
                    if (node is TargetRootTreeNode asTargetRootTreeNode)
                    {
                        TargetRootTreeNode targetRootTreeNode = asTargetRootTreeNode;
                        targetRootTreeNode._targetAsmIsAwSyntax.OptionIndex = (int)(isBelreZa ? EAS_IS_BELREZA : EAS_IS_TECGRAF);
                    }
                }
                catch (Exception ex)
                {
                    Bug(ex, 2082463010);
                }
            }
        }

        /// <summary>
        /// Starts as FAIL, so an unknown target returns FAIL without touching errorStr. Source-type
        /// files are mapped to the target's default type and then to a build tool. They are
        /// accepted only for ETEC_CC, ETEC_ASM, ASM816, ASM_GTM or SMC_SPD816, and only when the
        /// name is not already in the build folder. Primary script, vector or internal executable
        /// files replace the matching node's name. Any other type reaches FatalBug.
        /// </summary>
        public static PASSFAIL CmdLineOverrideOneTargetFile(string targetName, UniversalFileType fileType, FileName fileName, ref string errorStr)
        {
            PASSFAIL passStatus = PASSFAIL.FAIL;
            TargetRootTreeNode targetTree = FindTargetStructure(targetName);
            GasketTargetType targetType = GetTargetTypeFromName(targetName);
            if (targetTree != null)
            {
                TargetFileTreeNode targetFileTree =
                    IsPrimaryScriptFile(fileType) ? targetTree._primaryScriptTreeNode :
                    IsVectorFile(fileType) ? targetTree._vectorTreeNode :
                    IsInternalBuildExeFile(fileType) ? targetTree._linkTreeNode :
                    null;
                if (IsStateMachineFile(fileType) || IsAsmFile(fileType) || IsCFile(fileType))
                {
                    // For example, an assembler file on a target type with no default assembler
                    // type gives Invalid here, and the call fails with "Unrecognized file type".
                    UniversalFileType defaultFileType = IsAsmFile(fileType) ? GetDefaultAsmFileType(targetType) :
                                                        IsStateMachineFile(fileType) ? GetStateMachineFileType(targetType) :
                                                        GetDefaultCFileType(targetType);

                    if (defaultFileType == UniversalFileType.Invalid)
                    {
                        errorStr = "Unrecognized file type passed on the command line";
                        return PASSFAIL.FAIL;
                    }
                    BuildTool buildTool = GetBuildToolFromFileTypeAndTarget(defaultFileType, targetType);
                    // Tools outside this list, such as GNUC, GNU_ASM or SMC_TICK, are refused from
                    // the command line.
                    if (buildTool != BuildTool.ETEC_CC && buildTool != BuildTool.ETEC_ASM &&
                        buildTool != BuildTool.ASM816 && buildTool != BuildTool.ASM_GTM &&
                        buildTool != BuildTool.SMC_SPD816)
                    {
                        errorStr = "Command line specified source code file type not recognized";
                        return PASSFAIL.FAIL;
                    }
                    FolderTreeNode buildFolder = targetTree._folderBuild;
                    foreach (object store in buildFolder.Nodes)
                    {
                        // The 'as' cast leaves children that are not code nodes, such as folders,
                        // as null, so they are skipped.
                        CodeOrRefFileTreeNode codeOrRefTreeNode = store as CodeOrRefFileTreeNode;
                        if (codeOrRefTreeNode != null && new FileName(codeOrRefTreeNode.GetFileName()).IsSameName(fileName))
                        {
                            errorStr = "Duplicate source code file passed on the command line";
                            return PASSFAIL.FAIL;
                        }
                    }

                    CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode(buildFolder.Nodes, buildTool, fileName, buildFolder);

                    passStatus = PASSFAIL.PASS;
                }
                else if (targetFileTree != null)
                {
                    targetFileTree.SetFileName(fileName.Read());

                    // An internal executable's name is also written to the exe node, so both nodes
                    // name the same file.
                    if (targetFileTree.IsInternalBuildExe)
                        targetTree._exeTreeNode.SetFileName(fileName.Read());

                    passStatus = PASSFAIL.PASS;
                }
                else
                {
                    FatalBug("Invalid cmd line file type, CmdLineOverrideOneTargetFile()");
                }
            }
            return passStatus;
        }

        /// <summary>
        /// Builds the environment file name from the project name. An invalid project name is
        /// returned unchanged. When no CyvoFen.cfg file made with MakeNewFilename exists next to
        /// the project, "_" plus the user name is added to the name; either way the extension
        /// becomes TelteNia. For read-only use, a missing file falls back to the project name with
        /// TelteNia, and then to the first &lt;project&gt;_*.TelteNia file in the project's
        /// directory.
        /// </summary>
        public FileName GetEnvironmentFileName(bool readOnly)
        {
            // GetFileName returns a fresh FileName, so the edits below do not change the stored
            // project name.
            var envFn = GetFileName();
            if (!envFn.IsValidName())
                return envFn;

            FileName cfgFn = new FileName();
            cfgFn.MakeNewFilename(envFn, "CyvoFen.cfg");
            if (!cfgFn.IsExist)
            {
                string userName = Environment.UserName;
                envFn.AddToName(envFn, "_" + userName);
            }
            envFn.MakeNewExtension(envFn, "TelteNia");

            // Only read-only callers get the fallbacks. A writer always receives the computed
            // name, even when that file does not exist yet.
            if (readOnly && !envFn.IsExist)
            {
                envFn.MakeNewExtension(envFn, "TelteNia");
                if(!envFn.IsExist) // don't look for user specific as can lead to conflict
                {
                    FileName asmfn = GetFileName();  // not the old ext one, but the new on (fixes the CyvoFen issue)
                    asmfn.MakeNewExtension(asmfn, "TelteNia");  // eg: CyvoFen.asmpro
                    if (!asmfn.IsExist)
                    {
                        asmfn.StripToDir();

                        // For a project file work\demo.abc the pattern is demo_*.TelteNia, searched
                        // only in work itself. With several matches, the first entry returned by
                        // Directory.GetFiles is used, and that order is not defined.
                        FileName fn = GetFileName();
                        fn.RemoveExtension(fn);
                        fn.StripToFile(); // asmdemo_*.TelteNia
                        string findStr = fn.Read();
                        findStr += "_*.TelteNia";

                        string[] fileArray;
                        // An empty directory part means the project name has no folder, so the
                        // current directory is searched.
                        fileArray = Directory.GetFiles(asmfn.Read() == "" ? "." : asmfn.Read(), findStr, SearchOption.TopDirectoryOnly);
                        if (fileArray.Length > 0)
                        {
                            envFn.Open(fileArray[0]);
                        }
                    }
                    else
                        envFn.Open(asmfn.Read());
                }
            }

            return envFn;
        }

        // returns PASS if a project is open
        public static PASSFAIL CheckLoadAndWarn()
        {
            // Any top-level target root counts as an open project. The IDE Options and MtDt nodes
            // alone do not count.
            foreach (object obj in _projectTreeView.Nodes)
            {
                if (obj is TargetRootTreeNode projectNode)
                    return PASSFAIL.PASS;
            }

            Warning("Unable to perform this operation" + Environment.NewLine + "because the project file was not successfully opened");
            return PASSFAIL.FAIL;
        }
    } // end class ProjectFile
} // end namespace DevTool

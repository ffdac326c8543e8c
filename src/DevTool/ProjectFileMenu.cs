/*
 * Handles the project tree's right-click menu. ProjectPopupMenu_Opening runs first: it selects the
 * node under the cursor and sets which items are visible, enabled, checked and labelled for that
 * node. HandleMenuClick then runs the clicked item by comparing the sender against each menu item
 * on _form. Both read the same selected node from _projectTreeView and get its file name, file
 * type, owning target name and target type from the node's parentage. RenameNodesFile runs twice
 * per rename: as a dry run with IsDo.No while the menu opens, to enable the Rename item, and with
 * IsDo.Yes when it is clicked, to move files on disk. After that move, ChangeReferences and
 * RenameStateMachineNode update the tree nodes and the open editors, while ChangeBuildScript
 * replaces the Mtdt build script and reloads the project from it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    internal partial class ProjectFile : TabPageInfo
    {
        ///////////////////////////////////////////////////////////////////////////////
        ///////////////////////////////////////////////////////////////////////////////
        /// Right-click menu items
        ///
        public void HandleMenuClick(object sender)
        {
            // Everything below works on _projectTreeView.SelectedNode rather than on a click
            // position, so it relies on ProjectPopupMenu_Opening having already moved the
            // selection to the right-clicked node.
            ProjectTreeNode selectedProjectTreeNode = _projectTreeView.SelectedNode as ProjectTreeNode;

            if (selectedProjectTreeNode == null)
            {
                Gasket.Info("Be sure to have a node selected before right-clicking, ...");
                return;
            }

            // These values are computed for every menu item, even for items that use none of them.
            // targetName is found by walking up the node's parents, so a file deep inside a folder
            // still resolves to its owning target.
            FileName fileName                   = new FileName(selectedProjectTreeNode.GetFileName());
            UniversalFileType fileType  = selectedProjectTreeNode.FileType;
            string targetName  = selectedProjectTreeNode.GetTargetNameFromParentage();
            GasketTargetType targetType = GetTargetTypeFromName(targetName);
            // Unlike targetName, this uses the node's own GetTargetName. isRoot is true only when
            // that target sits at index 0, and it is passed to TargetRootTreeNode.Close in the
            // Close branch.
            bool isRoot         = (GetTargetIndexFromName(selectedProjectTreeNode.GetTargetName()) == 0);
            selectedProjectTreeNode.GetTargetNodeTypeFromParentage();
            // The state machine file type depends on the target type and is shared by the create
            // and the add state machine items.
            UniversalFileType rawStateMachineFileType = LookupTargetInfo.GetStateMachineFileType(targetType);

            if (sender == _form.editToolStripMenuItem)
            {
                try
                {
                    // Unsupported files, the console .bat file and C headers are opened with
                    // UniversalFileType.Text instead of their own type. Every other type is opened
                    // as itself.
                    if (fileType == UniversalFileType.Invalid || selectedProjectTreeNode.IsTheConsoleBat ||
                        fileType == UniversalFileType.SourceH)
                    {
                        fileType = UniversalFileType.Text;
                    }
                    TabPageMgr.PopFile(fileName, fileType);
                }
                catch (Exception e)
                {
                    // A failure while opening is reported through Gasket.Bug with a fixed numeric
                    // tag and does not leave the menu handler.
                    Gasket.Bug(e, 2836083352);
                }
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.buildUsingCodeFolderToolStripMenuItem)
            {
                // Code-folder build turns internal build on and enables the build, then marks the
                // project dirty with DirtyState.Strong and ForceEditMode.Yes.
                TargetRootTreeNode rootNode = FindTargetStructure(targetName);
                rootNode.IsInternalBuild = true;
                rootNode.IsBuildEnabled = true;
                MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
            }
            else if (sender == _form.buildUsingConsoleBatFileToolStripMenuItem)
            {
                // Same as the code-folder item except that IsInternalBuild is cleared, so the
                // target is built from its console .bat file.
                TargetRootTreeNode rootNode = FindTargetStructure(targetName);
                rootNode.IsInternalBuild = false;
                rootNode.IsBuildEnabled = true;
                MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
            }
            else if (sender == _form.buildDisabledToolStripMenuItem)
            {
                // This item toggles. An enabled build becomes disabled, and a disabled build
                // becomes enabled again with its internal or external choice left as it was.
                TargetRootTreeNode rootNode = FindTargetStructure(targetName);
                if (rootNode.IsBuildEnabled)
                {
                    rootNode.IsBuildEnabled = false;
                }
                else
                {
                    rootNode.IsBuildEnabled = true;
                    if (!rootNode.IsInternalBuild)
                    {
                        rootNode.IsInternalBuild = false;
                    }
                }
                // If Expand throws, for example when _folderBuild is null, the empty catch ignores
                // it, so the project is still marked dirty below.
                try
                {
                    // For some reason, there are times when the build nodes disappear, so make sure they are visible
                    rootNode.Expand();
                    rootNode._folderBuild.Expand();
                }
                catch
                {
                }
                // Unlike the two build-mode items, this one uses ForceEditMode.No.
                MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.No);
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.removeToolStripMenuItem)
            {
                try
                {
                    // isReferenceFile is false whenever the parent is not a FolderTreeNode,
                    // because the cast then gives null.
                    FolderTreeNode selectedProjectFolderTreeNode = selectedProjectTreeNode.Parent as FolderTreeNode;
                    bool isReferenceFile = (selectedProjectFolderTreeNode != null ? selectedProjectFolderTreeNode.IsReferenceFolder : false);

                    TargetRootTreeNode rootNode = FindTargetStructure(targetName);
                    // A console .bat node is not taken out of the tree; only its file name is
                    // emptied, so the target keeps the node.
                    if (!isReferenceFile && fileType == UniversalFileType.ConsoleBat)
                    {
                        rootNode._consoleBatNode.SetFileName("");
                        MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                    }
                    else if (rootNode == null || isReferenceFile)
                    {
                        // Reference files, and files whose target cannot be found, are only
                        // detached from their parent folder, and the project gets a weak dirty
                        // mark.
                        selectedProjectFolderTreeNode.Nodes.Remove(selectedProjectTreeNode);
                        MainForm.SetProjectDirty(DirtyState.Weak, ForceEditMode.No);
                    }
                    else
                    {
                        // For other files, any preprocess tied to the node is dropped first. If
                        // one was dropped, RunMgr terminates the dependent simulation with the
                        // reason text.
                        if (MakeMgr.RemoveAnyPreprocess((targetName), selectedProjectTreeNode))    // Handle the case of preprocess removal
                        {
                            RunMgr.ProjectDependencyTerminateSimulation(selectedProjectTreeNode.GetFileName(), "removed from the project");
                        }
                        _projectTreeView.Nodes.Remove(selectedProjectTreeNode);
                        MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                    }

                    // fileName was captured before anything above changed the node. So the tab
                    // closed here is the one for the file's old name, even for a console .bat
                    // whose node name was just cleared.
                    if (fileName.IsValidName())
                    {
                        TabPageMgr.Close(fileName);
                    }
                }
                catch (Exception e)
                {
                    Gasket.Bug(e, 3341435302);
                }
            }
            else if (sender == _form.closeToolStripMenuItem5)
            {
                // Close is shown only for the primary script, startup script and vector file
                // nodes, as set in ProjectPopupMenu_Opening.
                TargetRootTreeNode rootNode = FindTargetStructure(targetName);

                // Closing needs a TargetFileTreeNode. Any other node type is reported as a bug and
                // nothing changes.
                TargetFileTreeNode targetFileNode = selectedProjectTreeNode as TargetFileTreeNode;
                if (targetFileNode == null)
                {
                    Gasket.Bug("Only file nodes can be closed ???");
                    return;
                }

                // Preprocess removal runs before Close, while the node still holds the file name
                // that is handed to RunMgr.
                if (MakeMgr.RemoveAnyPreprocess((targetName), selectedProjectTreeNode))    // Handle the case of preprocess removal
                {
                    RunMgr.ProjectDependencyTerminateSimulation(selectedProjectTreeNode.GetFileName(), "removed from the project");
                }

                // The target root closes the file node; isRoot tells it whether this is the first
                // target.
                rootNode.Close(targetFileNode, isRoot);

                if (fileName.IsValidName())
                {
                    TabPageMgr.Close(fileName);
                }

                MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
            }
            ///////////////////////////////////////////////////////
            /////////  Change create a different/new file /////////
            ///////////////////////////////////////////////////////
            else if (sender == _form.changeToolStripMenuItem && selectedProjectTreeNode.IsMtdtBuild)
            {
                // A new FileName is passed, and ChangeBuildScript asks for a script with an open
                // dialog whenever its argument does not exist on disk.
                FileName tempFileName = new FileName();
                ChangeBuildScript(tempFileName);
            }
            else if (sender == _form.changeToolStripMenuItem)
            {
                // The current name is copied before any dialog runs, so it can be compared with
                // the node's name afterwards to tell whether the dialog changed it.
                FileName tempFileName = new FileName(fileName.Read());

                TargetRootTreeNode rootNode = FindTargetStructure(targetName);
                if (selectedProjectTreeNode.IsInternalBuildExe)
                {
                    // For an MC33816 target, an internal build executable may report Unsupported.
                    // It is given InternalBuildExe so the create dialog gets a usable type.
                    if (fileType == UniversalFileType.Invalid && (rootNode.TargetType == GasketTargetType.GTT_MC33816))
                    {
                        fileType = UniversalFileType.InternalBuildExe;
                    }
                    MainForm.CreateNewDialog(targetName, fileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
                }
                else if (
                    fileType == UniversalFileType.ExternalBuildExe ||
                    LookupFileInfo.IsVectorFile(fileType) ||
                    fileType == UniversalFileType.ConsoleBat ||
                    LookupFileInfo.IsAnyScriptFile(fileType)
                    )
                {
                    // External executables, vector files, the console .bat and script files are
                    // replaced through an open dialog for the target.
                    MainForm.OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
                }

                {
                    // The node is read again after the dialog. If its name changed, the old file's
                    // tab is closed and the node briefly gets its old name back. This lets
                    // preprocess removal and simulation termination act on the old file, and then
                    // the new name is restored.
                    FileName newFileName = new FileName(selectedProjectTreeNode.GetFileName());
                    if (!newFileName.IsSameName(tempFileName))
                    {
                        TabPageMgr.Close(tempFileName);
                        selectedProjectTreeNode.OverrideFileName(tempFileName.Read());
                        if (MakeMgr.RemoveAnyPreprocess((targetName), selectedProjectTreeNode))    // Handle the case of preprocess removal
                        {
                            RunMgr.ProjectDependencyTerminateSimulation(selectedProjectTreeNode.GetFileName(), "renamed");
                        }
                        selectedProjectTreeNode.OverrideFileName(newFileName.Read());
                    }
                }
            }

            ///////////////////////////////////////////////////////
            /////////  Create a new and immediately use it /////////
            ///////////////////////////////////////////////////////
            else if (sender == _form.createNewFileProjectPopupMenuItem)
            {
                // The created file becomes the target's file of this type only if it exists and
                // SetTargetFileName passes. Only then is it opened in an editor.
                fileName.Open(MainForm.CreateNewDialog(targetName, fileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes));
                if (fileName.IsExist && (SetTargetFileName(targetName, fileType, fileName.Read()) == PASSFAIL.PASS))
                {
                    TabPageMgr.PopFile(fileName, fileType);
                }
            }
            ///////////////////////////////////////////////////////
            ///////////   Project Folder Right-Click   ////////////
            ///////////////////////////////////////////////////////
            else if (sender == _form.createNewAsmSourceFile)
            {
                // The assembler file type differs per target, so it is looked up from the target
                // type rather than fixed.
                UniversalFileType defaultAsmFileType = LookupTargetInfo.GetDefaultAsmFileType(targetType);
                MainForm.CreateNewDialog(targetName, defaultAsmFileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
            }
            else if (sender == _form.createNewCSourceFile)
            {
                MainForm.CreateNewDialog(targetName, UniversalFileType.SourceC, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
            }
            else if (sender == _form.stateMachineToolStripMenuItem2)
            {
                MainForm.CreateNewDialog(targetName, rawStateMachineFileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
            }
            else if (sender == _form.buildToolStripMenuItem || sender == _form.makeToolStripMenuItem)
            {
                TabPage targetTabPage;
                // Nothing is built unless PreBuild passes.
                if (PreBuild("Build Target", out targetTabPage) == PASSFAIL.PASS)
                {
                    TargetRootTreeNode rootNode = FindTargetStructure(targetName);
                    // Make passes BuildType.Make and Build passes BuildType.Force. BuildOneTarget
                    // may set isReloadWorkshop, and in that case all mixed assemblies are
                    // reloaded.
                    BuildType mode = (sender == _form.makeToolStripMenuItem ? BuildType.Make : BuildType.Force);
                    bool isReloadWorkshop = false;
                    BuildOneTarget(rootNode, mode, ReportToolsDir.Yes, ref isReloadWorkshop);
                    if (isReloadWorkshop == true)
                    {
                        TabPageMgr.ReloadAllMixedAssembly();
                    }
                }
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.compileToolStripMenuItem)
            {
                try
                {
                    // Compile is only shown for nodes whose BuildTool is one of the six tools
                    // listed in ProjectPopupMenu_Opening. A node that is not code reaching here is
                    // reported as a bug instead of being built.
                    CodeOrRefFileTreeNode fileNode = selectedProjectTreeNode as CodeOrRefFileTreeNode;
                    if (fileNode == null)
                    {
                        Gasket.Bug("Non code project node with 'Compile' or 'Assemble' visible???");
                    }
                    else
                    {
                        ReportToolsDir reportToolsDir = ReportToolsDir.Yes;
                        BuildOneCodeFileNode(fileNode, "Build Node", ref reportToolsDir);
                    }
                }
                catch (Exception e)
                {
                    Gasket.Bug(e, 2150429516);
                }
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.addRefFileToolStripMenuItem) 
            {
                // Reference files are added as plain text, with no warning and no reference-folder
                // prompt, and the selected folder is then expanded.
                MainForm.OpenDialog(targetName, UniversalFileType.Text, EnableWarning.No, IsPromptIfRefFolder.No);
                selectedProjectTreeNode.Expand();
            }
            else if (sender == _form.createRefFileToolStripMenuItem)
            {
                MainForm.CreateNewDialog(targetName, UniversalFileType.Text, IsForRename.No, new FileName(), IsPromptIfRefFolder.No);
                selectedProjectTreeNode.Expand();
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.cFileAddMenuItem)
            {
                // After the open dialog, ExpandFolderBuild is called for the target so its build
                // folder is shown expanded.
                MainForm.OpenDialog(targetName, UniversalFileType.SourceC, EnableWarning.No, IsPromptIfRefFolder.Yes);
                ExpandFolderBuild(targetName);
            }
            else if (sender == _form.asmFileAddMenuItem)
            {
                UniversalFileType defaultAsmFileType = LookupTargetInfo.GetDefaultAsmFileType(targetType);
                MainForm.OpenDialog(targetName, defaultAsmFileType, EnableWarning.No, IsPromptIfRefFolder.Yes);
                ExpandFolderBuild(targetName);
            }
            else if (sender == _form.stateMachineAddMenuItem)
            {
                MainForm.OpenDialog(targetName, rawStateMachineFileType, EnableWarning.No, IsPromptIfRefFolder.Yes);
                ExpandFolderBuild(targetName);
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.settingsToolStripMenuItem1)
            {
                // Settings reuses the main form's view handler with the same sender and then pops
                // up the settings grid.
                _form.HandleAppMenuViewClick2(sender);
                SetSettingsGrid(IsPop.Yes);
            }
            ///////////////////////////////////////////////////////
            else if (sender == _form.renameToolStripMenuItem)
            {
                string renameErrorMessage;
                // RenameNodesFile now runs with IsDo.Yes. A FAIL shows its message, while a
                // cancelled dialog returns PASS with an empty message and shows nothing.
                if (RenameNodesFile(selectedProjectTreeNode, (targetName), fileName, fileType, IsDo.Yes, out renameErrorMessage) == PASSFAIL.FAIL)
                {
                    Gasket.Info(renameErrorMessage);
                    return;
                }
            }
            else
            {
                // Any item wired to this handler but not matched above is reported with the
                // sender's ToString text.
                Gasket.Bug("Missing Project Menu Handler: '" + sender.ToString() + "'");
            }
        }
        
        ///////////////////////////////////////////////////////////////////////////////
        private void ProjectPopupMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e1) 
        {
            // Runs before the menu is shown. Senders that are not a ContextMenuStrip, or menus not
            // opened from a TreeView, leave every item as it was.
            ContextMenuStrip popupMenu = sender as ContextMenuStrip;
            if (popupMenu == null)
            {
                return;
            }

            TreeView callingTreeView = popupMenu.SourceControl as TreeView;
            if (callingTreeView == null)
            {
                return;
            }

            // The cursor position is converted to tree coordinates. The node there becomes
            // selected only if the point lies inside its label bounds, so a right-click on blank
            // space beside a label keeps the previous selection.
            System.Drawing.Point clickedPoint = System.Windows.Forms.Cursor.Position;
            clickedPoint = callingTreeView.PointToClient(clickedPoint);

            ProjectTreeNode nodeClicked = callingTreeView.GetNodeAt(clickedPoint) as ProjectTreeNode;
            if (nodeClicked != null && nodeClicked.Bounds.Contains(clickedPoint))
            {
                callingTreeView.SelectedNode = nodeClicked;
            }

            // With no selected project node, the items keep the state they were given the last
            // time the menu opened.
            ProjectTreeNode selectedProjectTreeNode = callingTreeView.SelectedNode as ProjectTreeNode;
            if (selectedProjectTreeNode == null)
            {
                return;
            }

            UniversalFileType fileType                  = selectedProjectTreeNode.FileType;
            string targetName                           = selectedProjectTreeNode.GetTargetNameFromParentage();
            GasketTargetType targetType                 = GetTargetTypeFromName(targetName);
            // This flag drives the build and build-mode items. It is true for an internal or
            // external build executable node and for any target node.
            bool isExeOrLinkOrTarget                    = (selectedProjectTreeNode.IsInternalOrExternalBuildExe || LookupTargetInfo.IsTargetNode(selectedProjectTreeNode.NodeType));
            FileName fileName                           = new FileName(selectedProjectTreeNode.GetFileName());

            // Close is visible only for the primary script, startup script and vector nodes, and
            // it is enabled only when they hold a valid file name.
            _form.closeToolStripMenuItem5.Visible                     = selectedProjectTreeNode.IsThePrimaryScript || selectedProjectTreeNode.IsTheStartupScript || selectedProjectTreeNode.IsTheVectorFile;
            _form.closeToolStripMenuItem5.Enabled                     = fileName.IsValidName();
            _form.editToolStripMenuItem.Enabled             = fileName.IsValidName();
            _form.addRefFileToolStripMenuItem.Visible       = selectedProjectTreeNode.IsReferenceFolder;
            _form.createRefFileToolStripMenuItem.Visible    = selectedProjectTreeNode.IsReferenceFolder;
            _form.addExistingToolStripMenuItem.Visible      = selectedProjectTreeNode.IsInternalBuildFolder;
            // The add items follow what the target type supports. The create items for asm and C
            // also need a sample file to be available for that target and file type.
            _form.cFileAddMenuItem.Visible = LookupTargetInfo.IsCSupported(targetType);
            _form.asmFileAddMenuItem.Visible = LookupTargetInfo.IsAsmSupported(targetType);
            _form.stateMachineAddMenuItem.Visible = LookupTargetInfo.IsStateMachineSupported(targetType);
            
            UniversalFileType asmFileType = LookupTargetInfo.GetDefaultAsmFileType(targetType);
            _form.createNewAsmSourceFile.Visible = CreateSampleFile.IsSampleFileAvailable(targetType, asmFileType);
            UniversalFileType cFileType = LookupTargetInfo.GetCFileType(targetType);
            _form.createNewCSourceFile.Visible = CreateSampleFile.IsSampleFileAvailable(targetType, cFileType);
            _form.stateMachineToolStripMenuItem2.Visible = LookupTargetInfo.IsStateMachineSupported(targetType);

            ///////////////////////////////////////////////////////
            _form.editToolStripMenuItem.Visible     = selectedProjectTreeNode.NodeType == ProjectFile.NodeType.MtdtBuild             ||
                                                      selectedProjectTreeNode.NodeType == ProjectFile.NodeType.PrimaryScript         ||
                                                      selectedProjectTreeNode.NodeType == ProjectFile.NodeType.StartupScript         ||
                                                      selectedProjectTreeNode.NodeType == ProjectFile.NodeType.Vector                ||
                                                      selectedProjectTreeNode.NodeType == ProjectFile.NodeType.ConsoleBat            ||
                                                      selectedProjectTreeNode.NodeType == ProjectFile.NodeType.FolderChildFile;

            // Remove is offered only for plain folder children that are neither state machine
            // sources nor external build code.
            _form.removeToolStripMenuItem.Visible   = selectedProjectTreeNode.NodeType == ProjectFile.NodeType.FolderChildFile     &&
                                                      !selectedProjectTreeNode.IsStateMachineSource                                  &&
                                                      !selectedProjectTreeNode.IsExternalBuildCode;

            // Make and Build share one visibility rule, set by the chained assignment.
            _form.makeToolStripMenuItem.Visible  =
            _form.buildToolStripMenuItem.Visible =  isExeOrLinkOrTarget ||
                                                    selectedProjectTreeNode.IsTheConsoleBat ||
                                                    selectedProjectTreeNode.IsInternalBuildFolder;
            // The Build label tells the user whether building runs the .bat file. A node with no
            // target root keeps the label from the previous opening.
            TargetRootTreeNode rootNode = selectedProjectTreeNode.GetTargetRootNodeFromParentage();
            if (rootNode != null)
            {
                bool isExternalBuild = rootNode.IsExternalBuild;
                _form.buildToolStripMenuItem.Text = (isExternalBuild ? "Build (Run the '.Bat' file)" : "Build");
            }

            bool isInternalBuildSupported       = LookupTargetInfo.IsInternalBuildSupported(targetType);
            // The two build-mode choices also need internal build support for the target type, but
            // Build Disabled is shown for any executable or target node.
            _form.buildUsingCodeFolderToolStripMenuItem.Visible     = isExeOrLinkOrTarget & isInternalBuildSupported;
            _form.buildUsingConsoleBatFileToolStripMenuItem.Visible = isExeOrLinkOrTarget & isInternalBuildSupported;
            _form.buildDisabledToolStripMenuItem.Visible            = isExeOrLinkOrTarget;

            if (isExeOrLinkOrTarget)
            {
                TargetRootTreeNode rootNode2 = selectedProjectTreeNode.GetTargetRootNodeFromParentage();
                if (rootNode2 == null)
                {
                    Gasket.Bug("Unable to get target from node, isExeOrLinkOrTarget");
                }
                else
                {
                    // Exactly one of the three items ends up checked. Code folder is checked when
                    // the build is internal and enabled, batch file when it is external and
                    // enabled, and disabled when the build is off.
                    _form.buildUsingCodeFolderToolStripMenuItem.Checked = rootNode2.IsInternalBuild && rootNode2.IsBuildEnabled;
                    _form.buildUsingConsoleBatFileToolStripMenuItem.Checked = !rootNode2.IsInternalBuild && rootNode2.IsBuildEnabled;
                    _form.buildDisabledToolStripMenuItem.Checked = !rootNode2.IsBuildEnabled;
                }
            }

            // Change is offered for the single-file slots of a target: the Mtdt build, the
            // executables, the console .bat, the two scripts and the vector file.
            _form.changeToolStripMenuItem.Visible = selectedProjectTreeNode.IsMtdtBuild || selectedProjectTreeNode.IsExternalBuildExe || selectedProjectTreeNode.IsInternalBuildExe ||
                selectedProjectTreeNode.IsTheConsoleBat || selectedProjectTreeNode.IsThePrimaryScript || selectedProjectTreeNode.IsTheStartupScript ||
                selectedProjectTreeNode.IsTheVectorFile;

            BuildTool buildTool = selectedProjectTreeNode.BuildTool;
            // Compile is limited to these six build tools. Its label, tooltip and icon switch to
            // Assemble when LookupBuildToolInfo reports an assembler.
            _form.compileToolStripMenuItem.Visible      =   (
                                                                buildTool == BuildTool.ETEC_ASM ||
                                                                buildTool == BuildTool.ETEC_CC ||
                                                                buildTool == BuildTool.GNU_AS_CPU32 ||
                                                                buildTool == BuildTool.GNU_CC_CPU32 ||
                                                                buildTool == BuildTool.SMC_ETPU ||
                                                                buildTool == BuildTool.SMC_SPD816
                                                            );
            bool isAssembler = LookupBuildToolInfo.IsAssembler(buildTool);
            string compileText = (isAssembler ? "Assemble" : "Compile");
            _form.compileToolStripMenuItem.Text         = compileText;
            _form.compileToolStripMenuItem.ToolTipText  = compileText + " this file";
            _form.compileToolStripMenuItem.Image        = (isAssembler ? DevTool.Properties.Resources.Assemble : DevTool.Properties.Resources.Compile);
            _form.createNewFileProjectPopupMenuItem.Visible   = selectedProjectTreeNode.IsThePrimaryScript || selectedProjectTreeNode.IsTheStartupScript || selectedProjectTreeNode.IsTheVectorFile;
            // The tooltip names the kind of file to create. The last fallback text can only be set
            // when the item is hidden, because visibility needs one of the same three flags.
            _form.createNewFileProjectPopupMenuItem.ToolTipText = (selectedProjectTreeNode.IsThePrimaryScript ? "Create a new Primary Script file" :
                                                            (selectedProjectTreeNode.IsTheStartupScript ? "Create a new Startup Script file" :
                                                            (selectedProjectTreeNode.IsTheVectorFile ? "Create a new Vector file" : "???")));
            _form.createNewProjectToolStripMenuItem.Visible = selectedProjectTreeNode.IsInternalBuildFolder;

            _form.settingsToolStripMenuItem1.Visible    = true;

            _form.renameToolStripMenuItem.Visible       = selectedProjectTreeNode.IsRenameSupported;
            string renameErrorMessage;
            // A dry run of the rename with IsDo.No decides whether Rename is enabled. It runs
            // every time the menu opens and stops before any dialog or file move.
            bool isRenamable = (RenameNodesFile(selectedProjectTreeNode, targetName, fileName, fileType, IsDo.No, out renameErrorMessage) == PASSFAIL.PASS);
            _form.renameToolStripMenuItem.Enabled = isRenamable;

            // Separator cleanup runs last so it sees the final visibility of every item.
            MenuUtility.CleanupPopupMenuSeparators(_form.ProjectPopupMenu);
        }

        ///////////////////////////////////////////////////////////////////////////////
        private PASSFAIL ChangeBuildScript(FileName fn)
        {
            // Returns FAIL when the project file does not exist, when the user cancels the
            // warning, or when no script is picked. Otherwise it returns the result of running the
            // chosen script.
            PASSFAIL rc = PASSFAIL.FAIL;
            FileName projectName = GetProjectFileName();
            if (!projectName.IsExist)
            {
                MessageBox.Show("The Mtdt build script cannot be changed when the project name is not valid", "WARNING", MessageBoxButtons.OK);
                return PASSFAIL.FAIL;
            }

            // Preempt to make user last chance preserve their work!
            if (MessageBox.Show(
                "YOU WILL LOSE YOUR PROJECT SETTINGS IF YOU PROCEED\n" +
                "\n" +
                "This command is only used when changing to a different build script.\n" +
                "\n" + 
                "When modifying an MtDt build script, do the following:\n" +
                "      1) Modify the MtDt build file\n" +
                "      2) Close this application\n" +
                "      3) Re-open this application\n" +
                "\n" +
                "Is it ok to continue??",  "WARNING", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
            {
                return PASSFAIL.FAIL;
            }

            if (!fn.IsExist)
            {
                // The dialog's result replaces fn. If the user picks nothing, fn still does not
                // exist and the method returns FAIL with the project untouched.
                fn = MainForm.OpenDialog("", UniversalFileType.MtdtBuild, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
            }
            if (fn.IsExist)
            {
                // Dirty files are saved, asking the user, before BeforeProjectLoad re-initializes
                // the project state, so unsaved edits are offered for saving first.
                TabPageMgr.SaveAllDirtyFiles(QueryUser.Yes, DirtyState.Weak);
                OutputWindow.Clear();
                OutputWindow.OutputLines("Running the 'Mtdt Build Script'");

                MainForm.Form.BeforeProjectLoad(true, projectName);              // Re-initialize internal variable
                GasketFileType gasketFileType   = GasketFileType.GFT_MtdtBuild;
                UniversalFileType fileType      = UniversalFileType.MtdtBuild;
                GasketFileAction fileAction     = GetReportFileAction();
                string myFileName                = fn.Read();
                int reason               = -1;
                // The script is run by Gasket.DoFile with reason -1, and the file name is passed
                // by ref. The next line records fn as the Mtdt build file whether or not the run
                // passed.
                rc = Gasket.DoFile(null, ref myFileName, gasketFileType, fileAction, reason);
                SetTargetFileName("", fileType, fn.Read());

                ///////////////////////////////////////////////

                if (rc != PASSFAIL.PASS)
                {
                    // On failure, the project tab is shown and the project is marked clean before
                    // the error is reported. On success, MiddleProjectLoad and
                    // ClickOpenProjectWindows finish the load.
                    MainForm.Form.appMenuView___________Project.PerformClick();// Display the project tab in the File Viewer
                    ChangeDirty(DirtyState.Clean);
                    Gasket.Error("Errors encountered reading the Mtdt build script file:" + System.Environment.NewLine + System.Environment.NewLine + "    " + fn.Read());
                }
                else
                {
                    OutputWindow.OutputLines("Success running  '" + fn.Read() + "'");
                    MainForm.Form.MiddleProjectLoad();
                    MainForm.Form.ClickOpenProjectWindows();
                }

                WorkshopMgr workshopMgr = new WorkshopMgr();
                // Both outcomes reset the workshop to its defaults and select the Mtdt build node.
                WorkshopMgr.SetToDefault();
                _projectTreeView.SelectedNode = _mtdtBuildNode;
            }
            return rc;
        }   // ChangeBuildScript
        
        ///////////////////////////////////////////////////////////////////////////////
        private static PASSFAIL RenameNodesFile(ProjectTreeNode baseNode, string targetName, FileName oldFileName, UniversalFileType fileType, IsDo isDoRename, out string errorMessage)
        {
            // Every tree node that refers to oldFileName is renamed together. With no matching
            // node, the rename fails at once, in both dry-run and real mode.
            List<ProjectTreeNode> projectTreeNodeList = GetFileNodes(oldFileName);
            if (projectTreeNodeList.Count <= 0)
            {
                errorMessage = "No files match this name";
                return PASSFAIL.FAIL;
            }

            ///////////////////////////////
            if (baseNode.IsReferenceFolderChild)
            {
                // A reference-folder file is refused when a state machine file, given the
                // reference file's extension, has the same name as that reference file. This
                // blocks renaming a file that shares its base name with a state machine.
                List<ProjectTreeNode> stateMachineNodeList = GetStateMachineNodes(oldFileName);
                foreach (ProjectTreeNode projectTreeNode in stateMachineNodeList)
                {
                    FileName testFileName = new FileName((projectTreeNode as CodeOrRefFileTreeNode).GetFileName());
                    FileName testFileName2 = new FileName(testFileName.Read());
                    if (testFileName2.MakeNewExtension(testFileName2, oldFileName.Extension) == PASSFAIL.PASS && oldFileName.IsSameName(testFileName2))
                    {
                        errorMessage = "File  '" + oldFileName.Name + "'  in the reference folder that you are trying to rename matches state machine file '" + testFileName.Name + "'  and therefore cannot be renamed.";
                        return PASSFAIL.FAIL;
                    }
                }
            }

            ///////////////////////////////
            bool  isOldFileExist  = oldFileName.IsExist;
            // childFileName0 and childFileNode0 hold a state machine's current child code file,
            // and childFileName1 holds its new name. headerFileName0 and headerFileName1 hold the
            // old and new header names, which are filled only for eTPU targets.
            FileName childFileName0 = new FileName();
            FileName childFileName1 = new FileName();
            CodeOrRefFileTreeNode childFileNode0 = null;
            FileName headerFileName0 = new FileName();
            FileName headerFileName1 = new FileName();
            foreach (ProjectTreeNode projectTreeNode in projectTreeNodeList)
            {
                // Every matching node must support rename. The old file must exist on disk, except
                // for internal build executables, which may be missing.
                if (projectTreeNode.IsRenameSupported == false)
                {
                    errorMessage = "Rename aborted becase files of type  '" + fileType.ToString() + "'  cannot be renamed.";
                    return PASSFAIL.FAIL;
                }

                if (!(isOldFileExist || projectTreeNode.IsInternalBuildExe))
                {
                    errorMessage = "Unable to rename the following file" + System.Environment.NewLine + "because it does not appear to exist:" + System.Environment.NewLine + System.Environment.NewLine + "    " + oldFileName.Read();
                    return PASSFAIL.FAIL;
                }

                FileName child0;
                // If several matching nodes are state machines, they must all name the same child
                // code file, or the rename fails with both names.
                if (projectTreeNode.GetStateMachineChildFileName(out child0) == PASSFAIL.PASS)
                {
                    if (childFileName0.IsValidName() && !child0.IsSameName(childFileName0))
                    {
                        errorMessage = "The state machine being renamed exists in two places but their code files mis-match:  " + childFileName0.Read() + "'  and  '" + child0.Read();
                        return PASSFAIL.FAIL;
                    }
                    projectTreeNode.GetStateMachineChildNode(out childFileNode0);
                    childFileName0.Open(child0.Read());
                }
            }

            ///////////////////////////////
            // Patch problem with references folders users: C vs. H vs. ASM (elf)
            UniversalFileType referencesFileType = fileType;
            // Unsupported reference-folder files use the Text type for the rename dialog only. The
            // extension rules further down still test the original fileType.
            if (baseNode.IsReferenceFolderChild && fileType == UniversalFileType.Invalid)
            {
                referencesFileType = UniversalFileType.Text;
            }

            // Dry-run mode stops here, before any dialog or disk change. Reaching this line means
            // every check so far passed.
            if (isDoRename == IsDo.No)
            {
                errorMessage = "";
                return PASSFAIL.PASS;
            }

            ///////////////////////////////////////////////
            FileName newFileName = new FileName(MainForm.CreateNewDialog(targetName, referencesFileType, IsForRename.Yes, oldFileName, IsPromptIfRefFolder.Yes));
            if (!newFileName.IsValidName())
            {
                errorMessage = "";
                return PASSFAIL.PASS;
            }

            // The dialog may already have changed files on disk. isForceRename is true when the
            // old file existed before the dialog, is gone now, and the new file exists. In that
            // case the later checks let the new file exist and skip the move.
            bool isOldFileStillExist = oldFileName.IsExist;
            bool isNewFileExist = newFileName.IsExist;
            bool isForceRename = (isOldFileExist && !isOldFileStillExist) && isNewFileExist;

            ///////////////////////////////////////////////

            foreach (ProjectTreeNode projectTreeNode in projectTreeNodeList)
            {
                // Code files outside reference folders must keep their extension. The comparison
                // ignores case, so changing only the case of the extension is allowed.
                CodeOrRefFileTreeNode fileNode = projectTreeNode as CodeOrRefFileTreeNode;
                if (fileNode != null)
                {
                    if (!fileNode.IsReferenceFolderChild && !AshUtil.StrEqualsCaseIgnore(newFileName.Extension, oldFileName.Extension))
                    {
                        errorMessage = "Rename fails because a code file cannot change extensions";
                        return PASSFAIL.FAIL;
                    }
                }
            }

            if (childFileName0.IsValidName())
            {
                // The child's new name is the new base name with the child's own extension. For
                // example, renaming to pump with child motor.c gives pump.c, and on eTPU targets
                // motor.h becomes pump.h.
                childFileName1.MakeNewExtension(newFileName, childFileName0.Extension);
                if (childFileNode0 != null && childFileNode0.GetTargetNodeTypeFromParentage() == ProjectFile.NodeType.TargetETpu)
                {
                    headerFileName0.MakeNewExtension(childFileName0, "h");
                    headerFileName1.MakeNewExtension(childFileName1, "h");
                }
            }

            // Special case: rename every time to make sure the save (rename!!!) works
            if (LookupFileInfo.IsInternalBuildExeFile(fileType))
            {
                // Internal build executables are forced to end in elf. Text and Unsupported files
                // get the old extension back, using a case-sensitive comparison, so those renames
                // can only change the base name.
                if (!AshUtil.StrEqualsCaseIgnore(newFileName.Extension, "elf"))
                {
                    newFileName.MakeNewExtension(newFileName, "elf");
                }
            }
            else if (fileType == UniversalFileType.Text && newFileName.Extension != oldFileName.Extension)
            {
                newFileName.MakeNewExtension(newFileName, oldFileName.Extension);
            }
            else if (fileType == UniversalFileType.Invalid && newFileName.Extension != oldFileName.Extension)
            {
                newFileName.MakeNewExtension(newFileName, oldFileName.Extension);
            }

            ///////////////////////////////////////////////
            // Don't allow the rename to continue if there is a name collision
            if (newFileName.IsExist && (fileType != UniversalFileType.InternalBuildExe && !isForceRename))
            {
                // An existing file with the new name stops the rename, unless the type is
                // InternalBuildExe or the dialog already did the move.
                errorMessage = "Rename fails because a file named  '" + newFileName.Name + "'  already exists";
                return PASSFAIL.FAIL;
            }

            ///////////////////////////////////////////////
            // Close those tab page windows for the files impacted by this change

            List<System.Windows.Forms.TabPage> tabPagesToClose = new List<System.Windows.Forms.TabPage>();

            // Every open tab showing a matching file, the state machine's child code file or its
            // header is collected once. These tabs are all closed before any file is moved.
            foreach (ProjectTreeNode projectTreeNode in projectTreeNodeList)
            {
                FileName fn1 = new FileName(projectTreeNode.GetFileName());

                foreach (TabPageInfo tabPageInfo in TabPageMgr._tabPageInfoList)
                {
                    FileName fn0 = tabPageInfo.GetFileName();
                    if (fn0.IsValidName()
                        && ((fn0.IsSameName(fn1))
                         || (childFileNode0 != null && fn0.IsSameName(childFileName0))
                         || (childFileNode0 != null && fn0.IsSameName(headerFileName0))))
                    {
                        if (!tabPagesToClose.Contains(tabPageInfo._tabPage))
                        {
                            tabPagesToClose.Add(tabPageInfo._tabPage);
                        }
                    }
                }
            }

            // Handles case where close window is modified but not saved!
            TabPageMgr.CloseTabPages(tabPagesToClose);

            ///////////////////////////////////////////////
            // Note: 2nd condition required to force 'Write' of 'intenal build' '.elf' executable since rename duplicate??
            bool isRenamableElf = (LookupFileInfo.IsInternalBuildExeFile(fileType)
                                && !oldFileName.IsExist);
            // When this is true, the new file may already exist and the main file is not moved
            // again below.
            bool isRenamableElf2 = isForceRename;
            bool isNonStrictChildFileRename = isRenamableElf || isRenamableElf2;

            // The old child code file must exist and its new name must not. Otherwise the rename
            // stops before anything is moved on disk.
            if (childFileName0.IsValidName())
            {
                if (!childFileName0.IsExist)
                {
                    errorMessage = "Cannot rename because the state machine's child (code) file  '" + childFileName0.Read() + "'  because it does not exist";
                    return PASSFAIL.FAIL;
                }
            }

            if (newFileName.IsExist && !isNonStrictChildFileRename)
            {
                errorMessage = "Cannot rename to  '" + newFileName.Read() + "'  because it already exists." + System.Environment.NewLine + "Use 'Change File' rather than 'Rename File'";
                return PASSFAIL.FAIL;
            }

            if (childFileName1.IsValidName() && childFileName1.IsExist)
            {
                errorMessage = "Cannot rename the state machine because the new child's source code file '" + childFileName1.Read() + "'  already exists";
                return PASSFAIL.FAIL;
            }

            ///////////////////////////////////////////////

            try
            {
                // Moves run in the order main file, child code file, header. Any exception ends
                // the method with FAIL before any tree reference is changed.
                if (!isNonStrictChildFileRename) // already done in this case
                {
                    System.IO.File.Move(oldFileName.Read(), newFileName.Read());
                }

                if (childFileName0.IsValidName())
                {
                    if (childFileName0.IsExist)
                    {
                        System.IO.File.Move(childFileName0.Read(), childFileName1.Read());
                        if (headerFileName0.IsValidName() && headerFileName0.IsExist)
                        {
                            System.IO.File.Move(headerFileName0.Read(), headerFileName1.Read());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                errorMessage = "Error renaming file  '" + childFileName0.Read() + "'  to file  '" + childFileName1.Read() + e.Message;
                return PASSFAIL.FAIL;
            }

            // Rename all corresponding master nodes
            ChangeReferences(oldFileName, newFileName);

            // Child and header references are updated only when new names were worked out above,
            // that is, for state machines and, for headers, only on eTPU targets.
            if (childFileName1.IsValidName())
            {
                ChangeReferences(childFileName0, childFileName1);
            }
            if (headerFileName1.IsValidName())
            {
                ChangeReferences(headerFileName0, headerFileName1);
            }

            // At this point, we also need to change the 'child' file name in the nodes corresponding to the state machine
            if (childFileNode0 != null && childFileName1.IsValidName())
            {
                // Last, the state machine's name is changed inside its child code file, and inside
                // its header on eTPU targets.
                RenameStateMachineNode(childFileNode0, childFileName0, childFileName1);
            }

            errorMessage = "";
            return PASSFAIL.PASS;
        }   // RenameNodesFile
        
        ///////////////////////////////////////////////////////////////////////////////
        private static PASSFAIL RenameStateMachineNode(ProjectTreeNode smChildNode, FileName oldFileName, FileName newFileName)
        {
            // RenameStateMachine is given the RawName of the old and new child file names, not
            // their full paths.
            string oldName  = oldFileName.RawName;
            string newName  = newFileName.RawName;

            // Source state machine code file name
            FileName fileName_C = new FileName(smChildNode.GetFileName());
            // PopFile opens or shows the child's code file, and its result is used to find the
            // tab's info. Only an EditableFile gets the name replaced and is saved at once.
            EditableFile editableFile1 = TabPageMgr.FindTabPageInfo(
                TabPageMgr.PopFile(fileName_C, smChildNode.FileType)) as EditableFile;
            if (editableFile1 != null)
            {
                editableFile1.RenameStateMachine(oldName, newName);
                editableFile1.Save();
            }

            // On eTPU targets, the matching .h file is opened as SourceH and gets the same rename
            // and save.
            if (smChildNode.GetTargetNodeTypeFromParentage() == ProjectFile.NodeType.TargetETpu)
            {
                fileName_C.MakeNewExtension(fileName_C, "h");
                EditableFile editableFile9 = TabPageMgr.FindTabPageInfo(
                    TabPageMgr.PopFile(fileName_C, UniversalFileType.SourceH)) as EditableFile;
                if (editableFile9 != null)
                {
                    editableFile9.RenameStateMachine(oldName, newName);
                    editableFile9.Save();
                }
            }
            // Always returns PASS, even when neither file could be edited.
            return PASSFAIL.PASS;
        }   // RenameStateMachineNode
        
        ///////////////////////////////////////////////////////////////////////////////
        private static void ChangeReferences(FileName oldFileName, FileName newFileName)
        {
            // If either name is invalid, this is reported as a bug and no node changes.
            if (!oldFileName.IsValidName() || !newFileName.IsValidName())
            {
                Gasket.Bug("neither name is valid in ChangeReferences()???");
                return;
            }

            // Target file nodes take the new name directly. Code and reference nodes are changed
            // with their current BuildTool kept. In both cases, any preprocess on the old name is
            // dropped first.
            List<ProjectTreeNode> projectNodeList = GetFileNodes(oldFileName);
            foreach (ProjectTreeNode projectNode in projectNodeList)
            {
                string targetName = projectNode.GetTargetNameFromParentage();

                TargetFileTreeNode targetFileNode = projectNode as TargetFileTreeNode;
                if (targetFileNode != null)
                {
                    if (MakeMgr.RemoveAnyPreprocess((targetName), targetFileNode))    // Handle the case of preprocess removal
                    {
                        RunMgr.ProjectDependencyTerminateSimulation(projectNode.GetFileName(), "renamed");
                    }
                    targetFileNode.SetFileName(newFileName.Read());
                }
                else
                {
                    CodeOrRefFileTreeNode fileNode = projectNode as CodeOrRefFileTreeNode;
                    if (fileNode != null)
                    {
                        if (MakeMgr.RemoveAnyPreprocess((targetName), fileNode))    // Handle the case of preprocess removal
                        {
                            RunMgr.ProjectDependencyTerminateSimulation(projectNode.GetFileName(), "renamed");
                        }
                        fileNode.Change(fileNode.BuildTool, newFileName);

                        CodeOrRefFileTreeNode childFileNode;
                        if (fileNode.GetStateMachineChildNode(out childFileNode) == PASSFAIL.PASS)
                        {
                        }
                    }
                    else
                    {
                        Gasket.Bug("Missing rename handler for the node itself!");
                    }
                }

                // Reference-folder children leave the dirty state alone. Script and vector nodes
                // set a weak dirty mark, and internal build folder children set a strong one.
                if (!projectNode.IsReferenceFolderChild)
                {
                    if (projectNode.IsTheVectorFile || projectNode.IsThePrimaryScript || projectNode.IsTheStartupScript)
                    {
                        MainForm.SetProjectDirty(DirtyState.Weak, ForceEditMode.Yes);
                    }
                    else if (projectNode.IsInternalBuildFolderChild) // Do a full make without asking
                    {
                        MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                    }
                }
            }
        }   // ChangeReferences
    }   // class ProjectFile
}   // namespace DevTool

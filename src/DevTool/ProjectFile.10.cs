/*
 * Turns the project's build options into build defines, runs the build script, and then rebuilds
 * the project tree from the targets the script declared. It also converts file names between fully
 * qualified, project-relative, build-script-relative and circuit-directory-relative forms, and
 * handles Delete/Insert keys and double clicks on tree nodes. RunBuildScriptCreateTargetStructure
 * must finish its defines before Gasket.DoFile, because the script is read with them in place. The
 * tree it builds through CreateTargetStructure is what FindTargetStructure, the key handler and
 * the double-click handler later search by target name. The mouse-down, expand and collapse
 * handlers share the _treeDoubleClick flag, so a double click opens or builds an entry without
 * toggling it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

namespace DevTool
{
    partial class ProjectFile : TabPageInfo, IDisposable
    {
    //////////////////////////////////////
    // Build Targets
    //////////////////////////////////////

        public PASSFAIL RunBuildScriptCreateTargetStructure(FileName fileName)
        {
            // Starts as PASS and turns to FAIL only when the script cannot be read; the tree is
            // still rebuilt and checked in that case.
            PASSFAIL passFail = PASSFAIL.PASS;

            TraceBuffer.PreBuildScript();

            _mtdtBuildNode.SetFileName(fileName.Read());

            // Each pick list contributes its selected option as "NAME 1" unless that option is one
            // of the two placeholder texts; the bare name is also kept in _buildScriptDefines.
            List<GlobalBuildScriptDefinePickList> gbsds = new List<GlobalBuildScriptDefinePickList>();
            gbsds.Add(_globalBuildScriptDefineETpu);
            gbsds.Add(_globalBuildScriptDefineCpu32);
            gbsds.Add(_globalBuildScriptDefineSpd816);
            gbsds.Add(_globalBuildScriptDefineGtm);

            foreach (GlobalBuildScriptDefinePickList def in gbsds)
            {
                string str = def.Options[def.OptionIndex];
                if (!AshUtil.StrEqualsCaseIgnore(str, NO_BUILD_OPTIONS_AVAILABLE) &&
                    !AshUtil.StrEqualsCaseIgnore(str, NO_BUILD_OPTIONS_SELECTED))
                {
                    Gasket.AddBuildDefine(str + " 1");
                    _buildScriptDefines.Add(str);
                }
            }

            // Despite its name, this is true whenever the user entered any free-form define, not
            // only when one is malformed.
            bool userDefineError = _globalBuildScriptDefines._strList.Count > 0;
            foreach (string str in _globalBuildScriptDefines._strList)
            {
                // Splits a user define into identifier-like tokens, each with its trailing
                // whitespace. "DEBUG" gives one match and is sent as "DEBUG 1". "FOO 3" gives "FOO
                // " and "3" and is sent unchanged, with "FOO " (trailing space included) recorded.
                // An entry with no word characters gives no match and is dropped.
                Regex reg = new Regex(@"[_a-zA-Z0-9]+\s*", RegexOptions.CultureInvariant);
                MatchCollection matchCol = reg.Matches(str);

                if (matchCol.Count == 1)
                {
                    Gasket.AddBuildDefine(str + " 1");
                    _buildScriptDefines.Add(matchCol[0].Value);
                }
                else if (matchCol.Count > 1)
                {
                    Gasket.AddBuildDefine(str);
                    _buildScriptDefines.Add(matchCol[0].Value);
                }
            }

            // A register-definition file is passed on only when one is set and it differs from the
            // fixed default name compared below.
            string gtmRegDefFileName = _globalBuildScriptGtmConfig._gtmRegDefFileName.Read();
            if (AshUtil.IsValidStr(gtmRegDefFileName) &&
                !AshUtil.StrEqualsCaseIgnore(gtmRegDefFileName, "zzz_renesasIp305MemMap.GtmRegDef"))
            {
                // Doubles each backslash so the path survives as a quoted string define. For
                // example, C:\a\b.GtmRegDef becomes GTM_REG_DEF_FILE "C:\\a\\b.GtmRegDef".
                gtmRegDefFileName = gtmRegDefFileName.Replace(@"\", @"\\");
                Gasket.AddBuildDefine(@"GTM_REG_DEF_FILE "+ '"' + gtmRegDefFileName + '"');
            }

            // cnt counts every list entry, configured or not, so a cluster number always matches
            // the entry's position in the list.
            int cnt = 0;
            foreach (string str in _globalBuildScriptGtmConfig._strList)
            {
                // Each entry is parsed as hexadecimal, and Convert.ToInt32 throws on text that is
                // not hex. A cluster is emitted only when bit 0x100 and at least one of the low
                // eight bits are set. "1FF" at position 0 gives GTM_CLUSTER_0_CHANS 1FF, while
                // "100" or "0FF" gives nothing.
                int val = Convert.ToInt32(str, 16);
                bool tomIsConfigured    = (val & 0x100) != 0;
                bool atomIsConfigured   = (val & 0x0FF) != 0;
                bool isConfigured       = tomIsConfigured && atomIsConfigured;
                if (isConfigured)
                    Gasket.AddBuildDefine("GTM_CLUSTER_" + cnt.ToString()+ "_CHANS " + str);
                cnt++;
            }

            // A define is emitted only when the RAM size differs from 12288.
            int gtmRamSize = _globalBuildScriptGtmConfig.IntVal;
            if (gtmRamSize != 12288)
                Gasket.AddBuildDefine("GTM_RAM_SIZE " + gtmRamSize.ToString());

            if (userDefineError)
            {
                // Before the script is read, the show-warnings setting is passed with isNew false;
                // the matching call after DoFile passes isNew true.
                int ideSettings = (int)IDE_IS_SETTINGS.IIS_SHOW_WARNINGS;
                bool isNew = false;
                bool isSet, isIdeDefault;
                Gasket.GetSetIdeIsSetting((IDE_IS_SETTINGS)ideSettings, true, out isSet, ref isNew, out isIdeDefault);
            }

            string mtdtBuildFileName = fileName.Read();
            // Reads the script, or saves its report, depending on the save-report option.
            GasketFileAction gfa = GetReportFileAction();
            if (Gasket.DoFile("", ref mtdtBuildFileName, GasketFileType.GFT_MtdtBuild, gfa, -1) != PASSFAIL.PASS)
            {
                // On a read failure the project is marked clean before the error box is shown.
                ChangeDirty(DirtyState.Clean);
                Gasket.Error("Errors encountered reading the Mtdt build script file:" + Environment.NewLine + Environment.NewLine + "    " + mtdtBuildFileName);
                passFail = PASSFAIL.FAIL;
            }

            if (userDefineError)
            {
                int ideSettings = (int)IDE_IS_SETTINGS.IIS_SHOW_WARNINGS;
                bool isNew = true;
                bool isSet, isIdeDefault;
                Gasket.GetSetIdeIsSetting((IDE_IS_SETTINGS)ideSettings, true, out isSet, ref isNew, out isIdeDefault);
            }

            // Runs even after a failed read, so the tree always reflects whatever targets the
            // script left registered.
            CreateTargetStructure();

            if (passFail == PASSFAIL.PASS)
                SetDefaultETpuTypeAndCodeSize();

            // A walk from the top with a null parent counts nodes whose parent links disagree; any
            // nonzero count is reported as one bug.
            int failureCnt = 0;
            CheckTargetStructure(null, _projectTreeView.Nodes, ref failureCnt);
            if (failureCnt != 0)
                Gasket.Bug("Invalid target structure " + failureCnt.ToString());


            TraceBuffer.PostBuildScript();
            TabPageMgr.PostBuildScript();

            return passFail;
        }

        /// <summary>
        /// Option index 0 means open; any other index means save.
        /// </summary>
        GasketFileAction GetReportFileAction()
        {
            if (_globalBuildScriptSaveReport.OptionIndex != 0)
                return GasketFileAction.GFA_Save;
            else
                return GasketFileAction.GFA_Open;
        }

        /// <summary>
        /// Copies the eTPU settings the script loaded into the first eTPU target's option lists, as
        /// their values and as their new defaults. Only that first target is handled, and the
        /// method returns after it.
        /// </summary>
        void SetDefaultETpuTypeAndCodeSize()
        {
            // Targets are probed by index up to 100, and the first index that GetTarget rejects
            // ends the scan.
            for (int targetIndx = 0; targetIndx < 100; targetIndx++)
            {
                string targetName = null;
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(targetIndx, ref targetName, ref targetType) != PASSFAIL.PASS)
                    break;

                if (targetType == GasketTargetType.GTT_SIM_ETPU)
                {
                    bool source482;
                    int codeSize;
                    if (Gasket.GetLoadedETpuInfo(targetName, out source482, out codeSize) != PASSFAIL.PASS)
                        break;

                    TargetRootTreeNode targetRootTNC = FindTargetStructure(targetName);
                    // source482 true selects option index 1, false selects index 0.
                    int optIndx = source482 ? 1 : 0;
                    targetRootTNC._targetETpuTarget.OptionIndex = optIndx;
                    targetRootTNC._targetETpuTarget.OverrideDefaultOptionIndex(optIndx);

                    string[] codeSizeOption = targetRootTNC._targetLinkCodeSize.Options;
                    foreach (string option in codeSizeOption)
                    {
                        int val = 0;
                        try
                        {
                            // The first space-separated token of each code-size option is read as
                            // hex. An option whose first token is 4000 matches a loaded code size
                            // of 16384. A parse failure is reported, and the loop moves on to the
                            // next option.
                            val = Convert.ToInt32(option.Split(' ')[0], 16);
                            if (val == codeSize)
                            {
                                // There is no break, so when several options share the value, the
                                // last match is the one left selected; IndexOf returns the first
                                // equal string.
                                int optionIndx = Array.IndexOf(codeSizeOption, option);
                                targetRootTNC._targetLinkCodeSize.OverrideDefaultOptionIndex(optionIndx);
                                targetRootTNC._targetLinkCodeSize.OptionIndex = optionIndx;
                            }
                        }
                        catch (Exception e)
                        {
                            Gasket.Bug(e, 587075251);
                        }
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Clears and rebuilds the target and reference-folder nodes from the targets the build
        /// script registered, then prunes the build-script lists to the target kinds that exist.
        /// </summary>
        void CreateTargetStructure()
        {
            // delete old trees, if any ...
            List<ProjectTreeNode> candidateProjectTreeNodesForDeletion = new List<ProjectTreeNode>();
            // Candidates are collected first and removed afterwards, because removing from Nodes
            // while enumerating it would invalidate the enumerator. Only top-level target and
            // reference-folder nodes are removed; other top-level nodes stay.
            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                ProjectTreeNode pNode = node as ProjectTreeNode;
                if (pNode != null && (pNode.IsTarget || pNode.IsReferenceFolder))
                    candidateProjectTreeNodesForDeletion.Add(pNode);
            }
            foreach (ProjectTreeNode node in candidateProjectTreeNodesForDeletion)
                _projectTreeView.Nodes.Remove(node);

            bool startupScriptCreated = false;
            // The first pass only creates every root node. The second pass finds each one by name
            // through FindTargetStructure, so it depends on this pass being complete.
            for (int targetIndx = 0; targetIndx < 100; targetIndx++)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(targetIndx, ref targetName, ref targetType) != PASSFAIL.PASS)
                    break;

                NodeType projNodeType = LookupTargetInfo.GetProjectNodeType(targetType);
                new TargetRootTreeNode(targetName, _projectTreeView.Nodes, projNodeType);
            }

            int etpuCnt = 0;
            for (int targetIndx = 0; targetIndx < 100; targetIndx++)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;

                if (Gasket.GetTarget(targetIndx, ref targetName, ref targetType) != PASSFAIL.PASS)
                    break;

                if (targetType == GasketTargetType.GTT_SIM_ETPU)
                    etpuCnt++;

                // A target gets a startup script when it supports one and the previous target did
                // not get one. Supporting, supporting, non-supporting, supporting gives true,
                // false, false, true.
                bool createStartupScript = LookupTargetInfo.IsStartupScriptSupported(targetType) && !startupScriptCreated;
                startupScriptCreated     = createStartupScript;
                // Only the target at index 0 is initialised with isAnyMtSupported set.
                bool isAnyMtSupported    = targetIndx == 0;

                TargetRootTreeNode targetRootTN = FindTargetStructure(targetName);
                targetRootTN.TargetRootCompleteInitialization(targetType, isAnyMtSupported, createStartupScript);

                // Only the third and later eTPU targets have their link code size written here
                // from the loaded info; the first is handled by SetDefaultETpuTypeAndCodeSize
                // after a successful read.
                if (etpuCnt > 2)
                {
                    bool source482;
                    int codeSize;
                    if (Gasket.GetLoadedETpuInfo(targetName, out source482, out codeSize) == PASSFAIL.PASS)
                    {
                        string[] codeSizeOptions = targetRootTN._targetLinkCodeSize.Options;
                        foreach (string option in codeSizeOptions)
                        {
                            int val = 0;
                            try
                            {
                                // The match works the same way as in
                                // SetDefaultETpuTypeAndCodeSize, but it writes through
                                // _linkTreeNode with WriteOption(index, false) and stops at the
                                // first match.
                                val = Convert.ToInt32(option.Split(' ')[0], 16);
                                if (val == codeSize)
                                {
                                    int optionIndx = Array.IndexOf(codeSizeOptions, option);
                                    targetRootTN._linkTreeNode._linkCodeSize.WriteOption(optionIndx, false);
                                    break;
                                }
                            }
                            catch (Exception e)
                            {
                                Gasket.Bug(e, 2816411745);
                            }
                        }
                    }
                }

                // Internal build is switched off for target types that do not support it.
                if (!LookupTargetInfo.IsInternalBuildSupported(targetRootTN.GetTargetType()))
                    targetRootTN.IsInternalBuild = false;
            }

            // Created after all targets, so the reference folder is the last node added at top
            // level.
            _folderRef = new FolderTreeNode(_projectTreeView.Nodes, "Reference Folder", "Files in this folder are for reference only - do NOT get built", NodeType.FolderRef, null, null);

            IsAnyETpu isAnyETpu;
            IsAnyCpu32 isAnyCpu32;
            IsAnyMc33816 isAnyMc33816;
            IsAnyGtm isAnyGtm;
            // The four flags reflect the target types the script declared, so lists for absent
            // kinds are removed.
            IsAnyTargetTypeFromBuildScript(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm);

            _mtdtBuildNode.RemoveUnusedBuildScriptLists(isAnyETpu, isAnyCpu32, isAnyMc33816, isAnyGtm);

            AnalogDataStorageMgr.Init();
        }

        /// <summary>
        /// Recursively checks that every node is a ProjectTreeNode and that GetParentTreeNode
        /// agrees with the real parent. For each target root it also checks where its fixed
        /// children sit. Each mismatch adds one to failureCnt.
        /// </summary>
        void CheckTargetStructure(TreeNode parent, TreeNodeCollection nodes, ref int failureCnt)
        {
            foreach (TreeNode thisNode in nodes)
            {
                ProjectTreeNode projectTN   = thisNode as ProjectTreeNode;
                TargetRootTreeNode targetRN = thisNode as TargetRootTreeNode;

                try
                {
                    if (projectTN == null)
                        Gasket.Bug("A treeNode is not a ProjectTreeNode???");
                    else
                    {
                        // A disagreement with the TreeView's own Parent is reported as a bug at
                        // once. A disagreement with GetParentTreeNode is only counted.
                        if (projectTN.Parent != parent)
                            Gasket.Bug("Bad project TreeNode");
                        if (projectTN.GetParentTreeNode() != parent)
                            failureCnt++;
                    }

                    if (targetRN != null)
                    {
                        TargetFileTreeNode startupScript = targetRN._startupScriptTreeNode;
                        TargetFileTreeNode vectorFileTN  = targetRN._vectorTreeNode;

                        // The primary script, executable and console batch nodes must be direct
                        // children of the target. The startup script and vector file are checked
                        // only when present. The link node must sit under the build folder, which
                        // must sit under the target.
                        if (targetRN != targetRN._primaryScriptTreeNode.GetParentTreeNode())
                            failureCnt++;
                        if (startupScript != null && targetRN != startupScript.GetParentTreeNode())
                            failureCnt++;
                        if (vectorFileTN != null && targetRN != vectorFileTN.GetParentTreeNode())
                            failureCnt++;
                        if (targetRN != targetRN._exeTreeNode.GetParentTreeNode())
                            failureCnt++;
                        if (targetRN != targetRN._consoleBatNode.GetParentTreeNode())
                            failureCnt++;
                        if (targetRN._folderBuild != targetRN._linkTreeNode.GetParentTreeNode())
                            failureCnt++;
                        if (targetRN != targetRN._folderBuild.GetParentTreeNode())
                            failureCnt++;
                    }

                    // The recursion is inside the try, so an exception on a node skips that node's
                    // subtree but not its later siblings.
                    CheckTargetStructure(thisNode, thisNode.Nodes, ref failureCnt);
                }
                catch
                {
                    Gasket.Bug("Catch in  CheckTargetStructure()");
                }
            }
        }

        /// <summary>
        /// Resolves a name relative to the project file's location. When the project file name is
        /// not valid, the name comes back unchanged.
        /// </summary>
        static public FileName RemoveProjectRelative(string fileNameStr)
        {
            FileName fileName = new FileName(fileNameStr);
            FileName prFileName = new FileName(_projFileName.Read());
            if (prFileName != null && prFileName.IsValidName())
                fileName.RemoveRelativePath(prFileName, fileName);
            return fileName;
        }

        /// <summary>
        /// Resolves a build-script name to a full path. A bare file name is first tried against the
        /// build-scripts directory, and then any name is tried against the project file.
        /// </summary>
        static public FileName MakeFullyQualifiedBuildScriptFileName(string fileNameStr)
        {
            FileName fileName = new FileName(fileNameStr);
            FileName bsDirFileName = new FileName();
            if (!fileName.IsPathIncluded())
                bsDirFileName.RemoveRelativePath(FileName.BuildScriptsDir, fileName); // Make it fully qualified (frame file relative)
            FileName prFileName = GetProjectFileName();
            prFileName.RemoveRelativePath(prFileName, fileName); // Make it fully qualified (Proj file relative)

            // When the name is still not fully qualified, the build-scripts candidate wins if that
            // file exists, then the project candidate. Otherwise the name is returned unresolved.
            if (!fileName.IsFullPathIncluded())
            {
                if (bsDirFileName.IsExist)
                    fileName.Open(bsDirFileName.Read());
                else if (prFileName.IsExist)
                    fileName.Open(prFileName.Read());
            }
            return fileName;
        }

        /// <summary>
        /// Chooses the shortest stored form of a build-script path: the bare name, then a path
        /// relative to the project file, then the full path.
        /// </summary>
        static public string MakeBuildScriptRelativeFileName(FileName fullyQualifiedFileName)
        {
            if (!fullyQualifiedFileName.IsFullPathIncluded())
                Gasket.Warning("Missing fully-qualified filename in MakeBuildScriptRelativeFileName();");
            // Only the file name is compared, so any file of the same name in the build-scripts
            // directory is chosen. For example, C:\p\x.bs becomes "x.bs" if x.bs exists there.
            FileName bsDirFileName = new FileName(FileName.BuildScriptsDir.Read() + fullyQualifiedFileName.Name);

            // If a frame file with the same name exists, then use it ...
            if (bsDirFileName.IsExist)
                return bsDirFileName.Name;

            FileName prFileName = GetProjectFileName();
            // When MakeRelativePath succeeds, prFileName holds the relative result that is
            // returned.
            if (prFileName.MakeRelativePath(prFileName, fullyQualifiedFileName) == FileName.CompareRelativeness.FOUND_CHOICE1)
                return prFileName.Read(); // Project file relative
            return fullyQualifiedFileName.Read(); // Fully qualified ...
        }

        /// <summary>
        /// Gives the name relative to the project file when the project name is valid, and
        /// otherwise the full name.
        /// </summary>
        static public string MakeProjectRelative(FileName startNameStr)
        {
            FileName fileName = new FileName(startNameStr.Read());
            FileName prFileName = new FileName(_projFileName.Read());
            if (prFileName.IsValidName())
                fileName.MakeRelativePath(prFileName, fileName);
            return fileName.Read();
        }

        /// <summary>
        /// Makes the name relative only when it shares a directory with the project file, and then
        /// returns the short display form.
        /// </summary>
        static public string MakePrettyProjectRelative(FileName startNameStr)
        {
            FileName fileName = new FileName(startNameStr.Read());
            FileName prFileName = new FileName(_projFileName.Read());

            if (prFileName.IsValidName() && fileName.IsAnyCommonSubdirs(prFileName))
                fileName.MakeRelativePath(prFileName, fileName);
            return fileName.PrettySmallName;
        }

        /// <summary>
        /// Prefixes the executable's directory plus "Circuits\" to the stored name. The object
        /// passed in is changed and returned.
        /// </summary>
        static public FileName RemoveCircuitDirRelative(FileName circuitFileName)
        {
            FileName execDir = new FileName(Application.ExecutablePath);
            execDir.StripToDir();
            circuitFileName.Open(execDir.Read() + @"Circuits\" + circuitFileName.Read());
            return circuitFileName;
        }

        /// <summary>
        /// Strips the name to its file part only when it lies directly in the executable's Circuits
        /// directory; other paths are left as they are. The argument itself is changed.
        /// </summary>
        static public FileName MakeCircuitDirRelative(FileName circuitFileName)
        {
            FileName execDir = new FileName(Application.ExecutablePath);
            execDir.StripToDir();
            FileName fileName2 = new FileName(execDir.Read() + @"Circuits\" + circuitFileName.Name);
            if (circuitFileName.IsSameName(fileName2))
                circuitFileName.StripToFile();
            return circuitFileName;
        }

        /// <summary>
        /// Does nothing when no target of that name exists in the tree.
        /// </summary>
        void ExpandFolderBuild(string targetName)
        {
            TargetRootTreeNode targetRootTNC = FindTargetStructure(targetName);
            if (targetRootTNC != null)
                targetRootTNC._folderBuild.Expand();
        }

        /// <summary>
        /// HandleMouseDown sets the flag on a double click. The next expand or collapse is
        /// cancelled and the flag cleared, so a double click acts on the node without toggling it.
        /// </summary>
        void BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            if (_treeDoubleClick)
            {
                e.Cancel = true;
                _treeDoubleClick = false;
            }
        }

        void BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (_treeDoubleClick)
            {
                e.Cancel = true;
                _treeDoubleClick = false;
            }
        }

        /// <summary>
        /// Runs before the expand or collapse that the same click would trigger. A single click
        /// clears any flag left over from a double click that toggled nothing.
        /// </summary>
        void HandleMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
            {
                _treeDoubleClick = true;
            }
            else
                _treeDoubleClick = false;
        }

        /// <summary>
        /// Delete and Insert with no modifier act on the selected project node. Script, executable
        /// and console-batch nodes open a file dialog for either key, Insert on folders adds files,
        /// and Delete removes a node held directly in a folder.
        /// </summary>
        void HandleKeyDown(object sender, KeyEventArgs ea)
        {
            try
            {
                bool isDelete = !ea.Control && !ea.Alt && !ea.Shift && ea.KeyData == Keys.Delete;
                bool isInsert = !ea.Control && !ea.Alt && !ea.Shift && ea.KeyData == Keys.Insert;
                if ( (isDelete || isInsert) && _projectTreeView.SelectedNode is ProjectTreeNode )
                {
                    ProjectTreeNode projectTN = _projectTreeView.SelectedNode as ProjectTreeNode;
                    string targetName = projectTN.GetTargetNameFromParentage();
                    GasketTargetType targetType = GetTargetTypeFromName(targetName);

                    // The executable branches, the script branches and the console-batch branch
                    // react to Delete as well as Insert.
                    if (projectTN.IsInternalBuildExe)
                    {
                        MainForm.CreateNewDialog(targetName, projectTN.FileType, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
                        return;
                    }
                    else if (projectTN.IsExternalBuildExe)
                    {
                        UniversalFileType uft = UniversalFileType.ExternalBuildExe;
                        MainForm.OpenDialog(targetName, uft, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
                        return;
                    }
                    else if (projectTN.IsInternalBuildFolder && isInsert)
                    {
                        MainForm.OpenDialog(targetName, UniversalFileType.SourceC, EnableWarning.No, IsPromptIfRefFolder.Yes);
                        projectTN.Expand();
                        return;
                    }
                    else if (projectTN.IsInternalBuildCode && isInsert)
                    {
                        // An untyped node falls back to the target's default C type, then to its
                        // default assembler type.
                        UniversalFileType fileType = projectTN.FileType;
                        if (fileType == UniversalFileType.Invalid)
                            fileType = LookupTargetInfo.GetDefaultCFileType(targetType);
                        if (fileType == UniversalFileType.Invalid)
                            fileType = LookupTargetInfo.GetDefaultAsmFileType(targetType);

                        MainForm.OpenDialog(targetName, fileType, EnableWarning.No, IsPromptIfRefFolder.Yes);
                        // This branch does not return, so control reaches the removal step below;
                        // that step acts only on Delete, and Insert is the only key that reaches
                        // this branch.
                        ExpandFolderBuild(targetName);
                    }
                    else if (projectTN.IsReferenceFolderOrChild && isInsert)
                    {
                        MainForm.OpenDialog(targetName, UniversalFileType.Text, EnableWarning.No, IsPromptIfRefFolder.No);
                        projectTN.Expand();
                        return;
                    }
                    else if (projectTN.IsThePrimaryScript)
                    {
                        // After the dialog, a script whose file name changed has the old file's
                        // tab closed, so no editor stays open on the replaced file.
                        FileName oldFileName = new FileName(projectTN.GetFileName());
                        MainForm.OpenDialog(targetName, projectTN.FileType, EnableWarning.No, IsPromptIfRefFolder.Yes);
                        FileName newFileName = new FileName(projectTN.GetFileName());
                        if(!newFileName.IsSameName(oldFileName))
                            TabPageMgr.Close(oldFileName);
                        return;
                    }
                    else if (projectTN.IsTheStartupScript)
                    {
                        FileName oldFileName = new FileName(projectTN.GetFileName());
                        MainForm.OpenDialog(targetName, projectTN.FileType, EnableWarning.No, IsPromptIfRefFolder.Yes);
                        FileName newFileName = new FileName(projectTN.GetFileName());
                        if(!newFileName.IsSameName(oldFileName))
                            TabPageMgr.Close(oldFileName);
                        return;
                    }
                    else if (projectTN.IsTheVectorFile)
                    {
                        FileName oldFileName = new FileName(projectTN.GetFileName());
                        MainForm.OpenDialog(targetName, UniversalFileType.Vector, EnableWarning.No, IsPromptIfRefFolder.Yes);
                        FileName newFileName = new FileName(projectTN.GetFileName());
                        if(!newFileName.IsSameName(oldFileName))
                            TabPageMgr.Close(oldFileName);
                        return;
                    }
                    else if (projectTN.IsTheConsoleBat)
                    {
                        MainForm.OpenDialog(targetName, UniversalFileType.ConsoleBat, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
                    }

                    // Removal applies only to nodes whose direct parent is a FolderTreeNode, and
                    // only after the prompt is not cancelled.
                    FolderTreeNode parentFolder = projectTN.Parent as FolderTreeNode;
                    if (parentFolder != null)
                    {
                        if (isDelete)
                        {
                            FileName fileName = new FileName(projectTN.GetFileName());
                            if (MessageBox.Show(
                                    string.Format("Are you sure you want to remove file '{0}'\n", fileName.Name) 
                                  + string.Format("from '{0}'?\n", parentFolder.Text), 
                                    "Remove File  ...  Are You Sure?", 
                                    MessageBoxButtons.OKCancel) != DialogResult.Cancel)
                            {
                                parentFolder.Nodes.Remove(projectTN);
                                TabPageMgr.Close(fileName);

                                // Removing from the reference folder marks the project weakly
                                // dirty without edit mode. Removing from a build folder marks it
                                // strongly dirty and forces edit mode.
                                if (parentFolder.IsReferenceFolder)
                                    MainForm.SetProjectDirty(DirtyState.Weak, ForceEditMode.No);
                                else
                                    MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in the handler is reported through Gasket.Bug instead of escaping
                // the event.
                Gasket.Bug(e, 4177244526);
            }
        }

        /// <summary>
        /// Opens, builds or prompts for the double-clicked node. The branch order matters, because
        /// special nodes are handled before the generic file cases at the end.
        /// </summary>
        void HandleDoubleClick(object sender, EventArgs e)
        {
            ProjectTreeNode projectTN = _projectTreeView.SelectedNode as ProjectTreeNode;
            if (projectTN == null)
                return;

            string targetName                 = projectTN.GetTargetNameFromParentage();
            FileName fileName                 = new FileName(projectTN.GetFileName());
            NodeType parentProjectType        = projectTN.GetTargetNodeTypeFromParentage();

            UniversalFileType uftFileType;
            // Nodes under a target use their own file type. Other nodes derive one from node type
            // and file name, and fall back to their own type when that yields Any.
            if (parentProjectType != NodeType.Invalid)
                uftFileType = projectTN.FileType;
            else
                uftFileType = LookupFileInfo.ProjectNode2UFT(projectTN.NodeType, fileName);
            if (uftFileType == UniversalFileType.Invalid)
                uftFileType = projectTN.FileType;

            // Nodes that stand for an editable file; they are opened when the file exists and
            // reported when a valid name is missing.
            bool isChildren = projectTN.IsThePrimaryScript
                           || projectTN.IsTheStartupScript
                           || projectTN.IsTheVectorFile
                           || projectTN.IsInternalBuildCode
                           || projectTN.IsExternalBuildCode 
                           || projectTN.IsReferenceFolderChild
                           || projectTN.IsStateMachineXml
                           || projectTN.IsStateMachineSource;

            bool isMyTargetScript = projectTN.IsExternalBuildExe || projectTN.IsThePrimaryScript || projectTN.IsTheStartupScript || projectTN.IsTheVectorFile;

            if (projectTN.IsIdeOptions)
            {
                TabPageInfo._form.HandleAppMenuViewClick2(TabPageInfo._form.settingsToolStripMenuItem1);
                SetSettingsGrid(IsPop.No);
                return;
            }
            else if (projectTN.IsMtdtBuild)
            {
                // Passes an invalid, empty FileName to ChangeBuildScript.
                FileName fileName2 = new FileName(); // Invalid
                ChangeBuildScript(fileName2);
                return;
            }
            else if (projectTN.IsReferenceFolder)
            {
                MainForm.OpenDialog(targetName, UniversalFileType.Text, EnableWarning.No, IsPromptIfRefFolder.No);
                projectTN.Expand();
                return;
            }
            else if (projectTN.IsInternalBuildFolder || projectTN.IsTarget)
            {
                TabPage callersTP;
                // Builds the target with a forced build; when any new object file was built, every
                // mixed-assembly tab is reloaded.
                if (PreBuild("Build Target", out callersTP) == PASSFAIL.PASS)
                {
                    TargetRootTreeNode targetRootTNC = FindTargetStructure(targetName);
                    bool atLeastOneNewObjectFileBuilt = false;
                    BuildOneTarget(targetRootTNC, BuildType.Force, ReportToolsDir.Yes, ref atLeastOneNewObjectFileBuilt);
                    if (atLeastOneNewObjectFileBuilt)
                        TabPageMgr.ReloadAllMixedAssembly();
                }
                return;
            }
            else if (projectTN.IsTheConsoleBat)
            {
                // A missing or invalid batch file opens a chooser, with the explanatory message
                // and the warning only when the name itself is valid.
                if (!fileName.IsExist || !fileName.IsValidName())
                {
                    if (fileName.IsValidName())
                        MessageBox.Show( "The following build batch file does not exist, you will need to specify a different one" + Environment.NewLine + Environment.NewLine
                                       + "   " + fileName.Read(), 
                                         "The Build Batch File Does Not Exist", 
                                         MessageBoxButtons.OK);
                    EnableWarning ew = fileName.IsValidName() ? EnableWarning.Yes : EnableWarning.No;
                    MainForm.OpenDialog(targetName, UniversalFileType.ConsoleBat, ew, IsPromptIfRefFolder.Yes);
                    return;
                }

                TabPage callersTP;
                // When PreBuild fails, nothing more happens, because the if/else chain is already
                // past the other branches.
                if (PreBuild("Run Build Batch File", out callersTP) == PASSFAIL.PASS)
                {
                    bool atLeastOneNewObjectFileBuilt = false;
                    TargetRootTreeNode targetRootTNC = projectTN.GetTargetRootNodeFromParentage();
                    if (targetRootTNC == null)
                    {
                        Gasket.Bug("Unable to get target from node, ConsoleBat");
                        return;
                    }
                    ExternalBuildAndLoadOneTarget(targetRootTNC, BuildType.Force, ref atLeastOneNewObjectFileBuilt);
                    return;
                }
            }
            else if (projectTN.IsInternalBuildExe)
            {
                MainForm.CreateNewDialog(targetName, UniversalFileType.InternalBuildExe, IsForRename.No, new FileName(), IsPromptIfRefFolder.Yes);
                return;
            }
            else if (projectTN.IsExternalBuildExe)
            {
                MainForm.OpenDialog(targetName, UniversalFileType.ExternalBuildExe, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
                return;
            }
            else if (isChildren && fileName.IsExist)
            {
                // A reference-folder file that is not HTML and is not also held in a build folder
                // is opened by its detected type, or as text when none is detected.
                if (projectTN.IsReferenceFolderChild && uftFileType != UniversalFileType.Html)
                {
                    if (GetNonReferenceFolderFileNodes(fileName).Count <= 0)
                    {
                        uftFileType = GetFileType(fileName);
                        if (uftFileType == UniversalFileType.Invalid)
                            uftFileType = UniversalFileType.Text;
                    }
                }
                TabPageMgr.PopFile(fileName, uftFileType);
            }
            else if (isMyTargetScript && !fileName.IsExist)
            {
                MainForm.OpenDialog(targetName, uftFileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
            }
            else if (isChildren && fileName.IsValidName())
            {
                MessageBox.Show( "The following file does not exist and therefore cannot be opened in the editor:" + Environment.NewLine + Environment.NewLine
                               + "   " + fileName.Read(), 
                                 "The File Does Not Exist", 
                                 MessageBoxButtons.OK);
            }
            else
                MessageBox.Show( "Double click is not supported for this project element, sorry and best of luck.", 
                                 "Double Click Not Supported", 
                                 MessageBoxButtons.OK);
        }
    }
}

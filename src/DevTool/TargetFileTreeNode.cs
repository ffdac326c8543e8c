/*
 * Holds a project target's file as a tree node. It stores the file path and labels the node from
 * it. For an internal-build executable, it also derives the linker output files and the target
 * root's output and object directories from the executable's location. SetFileName handles path
 * changes and asks the target root node to show the node once a path is set. LoadFile later
 * resolves the node's file type and opens the file in the debugger through Gasket for the named
 * target. It sets the node's alert on failure and notifies the register-symbol, waveform and
 * tab-page consumers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    class TargetFileTreeNode : ProjectTreeNode
    {
        /// <summary>
        /// Current path. GetFileName, OverrideFileName, IsFileNameValid and LoadFile all read or
        /// replace this one object, and SetFileName reopens it before computing any label or
        /// derived path.
        /// </summary>
        FileName _fileName = new FileName();

        public TargetFileTreeNode(TreeNodeCollection nodes, string targetName, string toolTipBase, ProjectFile.NodeType imageIndex, ProjectTreeNode parentProjectTreeNode, bool isAdd) :
            base(nodes, toolTipBase, imageIndex, BuildTool.Invalid, parentProjectTreeNode, isAdd)
        {
            // Placeholder label, kept until SetFileName gives the node a real path.
            Text = toolTipBase + ": <Not Specified>";
            _targetName = targetName;
        }

        public override String GetFileName()
        {
            return _fileName.Read();
        }

        public override void OverrideFileName(String fn)
        {
            _fileName.Open(fn);
        }

        /// <summary>
        /// Reports whether the file exists on disk, not merely whether the name is well formed.
        /// </summary>
        public Boolean IsFileNameValid()
        {
            return _fileName.IsExist;
        }

        /// <summary>
        /// Order matters here: the project-dirty check compares the new name against the old path
        /// before _fileName is reopened, and every label and derived setting below is computed from
        /// the new path.
        /// </summary>
        public void SetFileName(String fileNameStr)
        {
            if (ProjectFile.IsLoading == false)
            {
                FileName newFileName = new FileName(fileNameStr);
                if (newFileName.IsSameName(_fileName) == true)
                {
                    // Seems like a fair indication that we
                    // don't want a forced Weak set because
                    // it takes too long to do project loaded checks
                    // on all consumers of the project data,
                    // however the developer is making
                    // link file location changes, so we
                    // want to let Form1.UnsavedChanges()
                    // know of this change so the user doesn't
                    // have to modify the project, close the
                    // project, and have an opportunity to
                    // make a save.
                    MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                }
            }
            _fileName.Open(fileNameStr);
            if (AshUtil.IsValidStr(fileNameStr) == true)
            {
                FileName target = new FileName(fileNameStr);
                // The label shows only the file part of the path, while the tool tip keeps the
                // full path.
                target.StripToFile();
                ToolTipText = _toolTipBase + ": " + _fileName.Read();
                Text = target.Read();
                if (IsInternalBuildExe == true) Text = "Link: " + Text;
                // A node without a Parent is not attached to the tree, so the target root is asked
                // to show it. A console batch node under a root whose build is disabled is passed
                // enable = false, and an external-build executable under an internal-build root is
                // left alone.
                if (Parent == null)
                {
                    if (GetParentTreeNode() != null)
                    {
                        TargetRootTreeNode rootNode = GetTargetRootNodeFromParentage();
                        Boolean enable = true;
                        if (rootNode != null)
                            if (rootNode.IsBuildEnabled == false)
                                if (_nodeType == ProjectFile.NodeType.ConsoleBat)
                                    enable = false;
                        if (rootNode != null && !((rootNode.IsInternalBuild == true) && (IsExternalBuildExe)))
                            rootNode.ShowHideNode(_nodeType, enable);
                    }
                }
            }
            else
            {
                String str = _toolTipBase + ": <Not Specified>";
                ToolTipText = str;
                Text = str;
            }
            // Internal-build executables derive the linker output names from their own path. Each
            // setting keeps a user's custom path unless that path still matched the old default or
            // is not a valid name.
            if (IsInternalBuildExe == true)
            {
                List<LocalSetting> ls = new List<LocalSetting>();
                ls.Add(_linkAnaFileName);
                ls.Add(_linkListingFileName);
                ls.Add(_linkDefinesFileName);
                ls.Add(_linkStructFileName);
                ls.Add(_linkIDataFileName);
                ls.Add(_linkScmFileName);
                ls.Add(_linkMapFileName);
                foreach (LocalSetting l in ls)
                {
                    String base_fname_ext = l.BaseNameExt;
                    FileName default_file = l.DefaultFile;
                    FileName local_file = new FileName(l.LocalFileName);
                    // Captured before the default is recomputed, so it records whether the user's
                    // local path was still following the previous default.
                    Boolean is_same_name = default_file.IsSameName(local_file);
                    default_file.Open(_fileName.Read());
                    // Directory settings take the executable's directory. File settings take the
                    // executable's path without its extension, with the setting's BaseNameExt
                    // added.
                    if (l.SubType == SettingSubType.FileDirectory)
                    {
                        default_file.StripToDir();
                    }
                    else
                    {
                        default_file.RemoveExtension(default_file);
                        default_file.AddToName(default_file, base_fname_ext);
                    }
                    if (is_same_name == true || local_file.IsValidName() == false)
                    {
                        l.LocalFileName = l.DefaultFile.Read();
                    }
                }
                // _outputPathName.LocalFileName
                TargetRootTreeNode rootNode = GetTargetRootNodeFromParentage();
                if (rootNode != null)
                {
                    // The output directory is always reset to the executable's directory, with no
                    // check for a custom value.
                    rootNode._outputPathName.DefaultFile.Open(_fileName.Read());
                    rootNode._outputPathName.DefaultFile.StripToDir();
                    rootNode._outputPathName.LocalFileName = rootNode._outputPathName.DefaultFile.Read();
                    // _objectPathName.LocalFileName
                    LocalSetting objLs = rootNode._objectPathName;
                    FileName default_file = objLs.DefaultFile;
                    FileName local_file = new FileName(objLs.LocalFileName);
                    Boolean is_same_name = default_file.IsSameName(local_file);
                    default_file.Open(_fileName.Read());
                    default_file.StripToDir();
                    // Object files default to an obj subdirectory beside the executable and follow
                    // the same keep-custom rule as the linker settings.
                    default_file.Open(default_file.Read() + "obj\\");
                    if (is_same_name == true || local_file.IsValidName() == false)
                        objLs.LocalFileName = objLs.DefaultFile.Read();
                }
                // Refreshes the displayed settings after the derived paths have changed.
                SetSettingsGrid();
            }
        }
        public override String GetTargetName()
        {
            return _targetName;
        }

        ///
        // Load the node's file and set or clear its alert.
        ///
        public PASSFAIL LoadFile()
        {
            PASSFAIL status = PASSFAIL.PASS;
            // Both type lookups must succeed before anything is opened. A failed lookup is
            // reported as a bug and returns FAIL without changing the node's alert.
            UniversalFileType uft = LookupFileInfo.ProjectNode2UFT(NodeType, _fileName);
            if (uft == UniversalFileType.Invalid)
            {
                Gasket.Bug("Unable to get the project node's UniversalFileType");
                return PASSFAIL.FAIL;
            }
            GasketFileType gft = LookupFileInfo.UFTToGasket(uft);
            if (gft == GasketFileType.GFT_INVALID)
            {
                Gasket.Bug("Unable to get the project node's GasketFileType");
                return PASSFAIL.FAIL;
            }
            // A missing file sets the alert and fails, but only script and vector files also print
            // an error to the output window.
            if (_fileName.IsExist == false)
            {
                if (gft == GasketFileType.GFT_PrimaryScript ||
                    gft == GasketFileType.GFT_StartupScript)
                {
                    OutputWindow.OutputLines("SCRIPT ERROR \"" + _fileName.Read() + "\" does not exist");
                }
                else if (gft == GasketFileType.GFT_Vector)
                {
                    OutputWindow.OutputLines("VECTOR ERROR \"" + _fileName.Read() + "\" does not exist");
                }
                SetOrClearAlert(true);
                return PASSFAIL.FAIL;
            }
            String fn = GetFileName();
            String targetName = GetTargetName();
            // The path is passed by ref to Gasket.DoFile, and the alert mirrors whether the open
            // succeeded.
            if (Gasket.DoFile(targetName, ref fn, gft,
                                GasketFileAction.GFA_Open,-1) != DevTool.PASSFAIL.PASS)
            {
                SetOrClearAlert(true);
                status = PASSFAIL.FAIL;
            }
            else
            {
                SetOrClearAlert(false);
            }
            List<String> tgtList = ProjectFile.GetTargetNameList();
            // The target id is the target name's position in the project's target list; for
            // example, list [A, B, C] with target B gives 1. A name not in the list yields the
            // list's count.
            int tgtId = 0;
            foreach (String tgt in tgtList)
            {
                if (tgt == targetName)
                    break;
                tgtId++;
            }
            ProjectFile.NodeType ix = GetTargetNodeTypeFromParentage();
            // Register symbols are added for an MC33816 target executable whatever the open result
            // was.
            if (gft == GasketFileType.GFT_Exe && ix == ProjectFile.NodeType.TargetMc33816)
            {
                MainForm._scriptSyntax.AddRegisterSymbols(tgtId, "MC33816");
            }
            // Last, let interested parties know that a file
            // you may know about changed.
            if ((gft == GasketFileType.GFT_Vector) &&
                (status == PASSFAIL.PASS))
            {
                // Only a successfully opened vector file triggers the waveform fixup and a refresh
                // of every open tab page.
                MainForm.WaveformWindowHandle.PostVectorReloadFixup(tgtId);
                foreach (TabPageInfo tpi in TabPageMgr._tabPageInfoList)
                {
                    tpi.Refresh(TabPageInfo.RefreshType.Other);
                }
            }
            return status;
        }
    }
}

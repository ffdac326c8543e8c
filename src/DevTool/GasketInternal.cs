/*
 * Models one build target in the project tree as a root node. Its children are the script files,
 * an optional vector file, and either a build folder holding the link node (internal build) or an
 * executable image and console batch node (external build). The constructor only names the node.
 * TargetRootCompleteInitialization must run next: it creates the per-target settings list and
 * child nodes, and ends by selecting the internal build. The IsInternalBuild and IsBuildEnabled
 * setters and ShowHideNode then add and remove those children in place, while Close, CopyBuild,
 * GetBatchFileName and GetStartupScript read or clear the file names the children hold.
 */
namespace DevTool
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using System.Management;
    

    /// <summary>
    /// Folder node under a target that keeps its own target name rather than deriving one; here it
    /// is the build folder that parents the link node.
    /// </summary>
    internal class FolderTreeNode : ProjectTreeNode
    {
        /// <summary>
        /// The tooltip goes to the base constructor and the visible caption is assigned afterwards
        /// from text.
        /// </summary>
        public FolderTreeNode(TreeNodeCollection nodes, string text, string tooltip,  ProjectFile.NodeType type, string targetName, ProjectTreeNode parentProjectTreeNode) : base(nodes, tooltip, type, BuildTool.Invalid, parentProjectTreeNode, true)
        {
            this.Text = text;
            this._targetName = targetName;
        }

        /// <summary>
        /// Returns the name given at construction without consulting the parent node.
        /// </summary>
        public override string GetTargetName()
        {
            return _targetName;
        }
    }

    /// <summary>
    /// Subclass of TreeNode, added the target name stuff.
    /// </summary>
    internal class TargetRootTreeNode : ProjectTreeNode
    {
        /// <summary>
        /// The script and vector nodes sit directly under this target; _startupScriptTreeNode and
        /// _vectorTreeNode stay null when the target type does not support them.
        /// </summary>
        public TargetFileTreeNode _primaryScriptTreeNode;
        public TargetFileTreeNode _startupScriptTreeNode;
        public TargetFileTreeNode _vectorTreeNode;
        /// <summary>
        /// _exeTreeNode and _consoleBatNode are in Nodes only for an external build, and
        /// _folderBuild only for an internal one; the IsInternalBuild setter swaps them.
        /// </summary>
        public TargetFileTreeNode _exeTreeNode;
        public TargetFileTreeNode _consoleBatNode;
        /// <summary>
        /// _linkTreeNode always lives under _folderBuild, so it leaves and rejoins the tree
        /// together with the folder.
        /// </summary>
        public TargetFileTreeNode _linkTreeNode;
        public FolderTreeNode _folderBuild;

        // The following are here to centralize the definition of all target specific settings
        public List<GlobalSetting> _targetSettings;
        /// <summary>
        /// This field and every setting field through _targetBuildBatTimeoutSeconds stay null until
        /// TargetRootCompleteInitialization creates them.
        /// </summary>
        public GlobalSettingBool _targetIsBuildStrict;
        public GlobalSettingPickList _targetETpuTarget;
        public GlobalSettingPickList _targetVerbosity;
        public GlobalSettingText _targetCmdArgString;        
        public GlobalSettingMulti _targetAsmWarnDisable;
        public GlobalSettingBool _targetAsmIsAwSyntax;
        public GlobalSettingInt _targetCcMessageLimit;
        public GlobalSettingMulti _targetIncHeaderSearchPaths;
        public GlobalSettingMulti _targetCcDefines;
        public GlobalSettingPickList _targetCcStaticDataPacking;
        public GlobalSettingPickList _targetCcArrayDataPacking;
        public GlobalSettingPickList _targetCcStructDataPacking;
        public GlobalSettingBool _targetCAnsi;
        public GlobalSettingBool _targetCcSignedChar;
        public GlobalSettingPickList _targetCcModel;
        public GlobalSettingBool _targetPassParamByReg;
        public GlobalSettingMulti _targetCcWarnDisable;
        public GlobalSettingMulti _targetLinkWarnDisable;
        public GlobalSettingBool _targetLinkNoErrorLib;
        public GlobalSettingBool _targetLinkNoEntryTableDbg;
        public GlobalSettingBool _targetLinkOutputDataSegDbg;
        public GlobalSettingFileChoices _targetLinkListingFileChoice;
        public GlobalSettingFileName _targetLinkListingFileName;
        public GlobalSettingBool _targetLinkLstExludeAddr;
        public GlobalSettingPickList _targetLinkEndianChoice;
        public GlobalSettingFileChoices _targetLinkDefinesFileChoice;
        public GlobalSettingFileName _targetLinkDefinesFileName;
        public GlobalSettingFileChoices _targetLinkStructFileChoice;
        public GlobalSettingFileName _targetLinkStructFileName;
        public GlobalSettingBool _targetLinkAwac;
        public GlobalSettingFileChoices _targetLinkIDataFileChoice;
        public GlobalSettingFileName _targetLinkIDataFileName;
        public GlobalSettingFileChoices _targetLinkScmFileChoice;
        public GlobalSettingFileName _targetLinkScmFileName;
        public GlobalSettingFileChoices _targetLinkAnaFileChoice;
        public GlobalSettingFileName _targetLinkAnaFileName;
        public GlobalSettingFileChoices _targetLinkCipherFileChoice;
        public GlobalSettingFileName _targetLinkCipherFileName;
        public GlobalSettingFileChoices _targetLinkCreateLegacyAsmChoice;
        public GlobalSettingFileName _targetLinkCreateLegacyAsmFileName;
        public GlobalSettingFileChoices _targetLinkMapFileChoice;
        public GlobalSettingFileName _targetLinkMapFileName;
        public GlobalSettingFileChoices _targetLinkWclFileChoice;
        public GlobalSettingFileName _targetLinkWclFileName;
        public GlobalSettingFileChoices _targetbuildFolderPreBuildBatFileChoice;
        public GlobalSettingFileName _targetbuildFolderPreBuildBatFileName;
        public GlobalSettingFileChoices _targetbuildFolderPostBuildBatFileChoice;
        public GlobalSettingFileName _targetbuildFolderPostBuildBatFileName;
        public GlobalSettingText _targetLinkMnemonic;
        public GlobalSettingBool _targetLinkData8;
        public GlobalSettingBool _targetLinkFillOpcodeSel;
        public GlobalSettingInt _targetLinkFillOpcodeVal;
        public GlobalSettingPickList _targetLinkEntryTableAddr;
        public GlobalSettingPickList _targetLinkCodeSize;
        public GlobalSettingBool _targetLinkIsDisableOpt;
        public GlobalSettingInt _targetLinkNetworkRetry;
        public GlobalBuildToolDirPickList _targetETecToolsDir;
        public GlobalBuildToolDirPickList _targetAsm816ToolsDir;
        public GlobalBuildToolDirPickList _targetSmcToolsDir;
        public GlobalSettingFileName _targetOutputPathName;
        public GlobalSettingFileName _targetObjectPathName;
        public GlobalSettingFileName _targetSmAutoCodePathName;
        public GlobalSettingInt _targetBuildBatTimeoutSeconds;

        /// <summary>
        /// Starts true, but the child nodes only match the mode once the setter has run, which
        /// TargetRootCompleteInitialization does at its end.
        /// </summary>
        private bool _isInternalBuild = true;
        /// <summary>
        /// Always the inverse of IsInternalBuild and has no setter of its own.
        /// </summary>
        public bool IsExternalBuild
        {
            get { return !_isInternalBuild; }
        }
        public bool IsInternalBuild
        {
            get { return _isInternalBuild; }
            // Removes all three mode-dependent nodes before re-adding the ones for the new mode,
            // so repeated sets never put a node in the collection twice or keep nodes from the old
            // mode. Re-added nodes go to the end of Nodes, after the script and vector nodes.
            set
            {
                _isInternalBuild = value;
                Nodes.Remove(_exeTreeNode);
                Nodes.Remove(_consoleBatNode);
                Nodes.Remove(_folderBuild);
                if (!_isInternalBuild)
                {
                    Nodes.Add(_exeTreeNode);
                    Nodes.Add(_consoleBatNode);
                }
                else
                {
                    Nodes.Add(_folderBuild);
                }
                SetTargetNodeText();
            }
        }

        private bool _isBuildEnabled = true;
        /// <summary>
        /// Disabling removes the console batch node and adds the suffix to the caption. Enabling
        /// again only restores the caption and does not put the console node back; ShowHideNode or
        /// the IsInternalBuild setter can do that.
        /// </summary>
        public bool IsBuildEnabled
        {
            get { return _isBuildEnabled; }
            set
            {
                _isBuildEnabled = value;
                if (!_isBuildEnabled) Nodes.Remove(_consoleBatNode);
                SetTargetNodeText();
            }
        }

        /// <summary>
        /// Creates a root node with no parent, and SetTargetNodeText replaces the placeholder
        /// caption at once. No settings or child nodes exist until TargetRootCompleteInitialization
        /// is called.
        /// </summary>
        public TargetRootTreeNode(string targetName, TreeNodeCollection nodes, ProjectFile.NodeType nodeType) : base(nodes, "", nodeType, BuildTool.Invalid, null, true)
        {
            this.Text = "TBD TARGET";
            this._targetName = targetName;
            this.SetTargetNodeText();
        }

        /// <summary>
        /// Builds this target's settings and child nodes. isFirstTarget and isAddStartupScript are
        /// passed on to the script and vector node constructors. targetType decides which optional
        /// nodes exist, which build tool the link node uses, and whether the GTM name check runs.
        /// </summary>
        public void TargetRootCompleteInitialization(GasketTargetType targetType, bool isFirstTarget, bool isAddStartupScript)
        {

            #region COMMON TARGET SETTINGS

            #region COMMON COMPILE TARGET SETTINGS
            // A fresh list on each call. Every setting below receives it as its first argument,
            // and ConfigureSettings runs only after the last one is built.
            _targetSettings = new List<GlobalSetting>();

            _targetIsBuildStrict = new GlobalSettingBool(_targetSettings, "strict_build", "Strict (Treat warnings as errors)", SettingStorage.Project, false, new string[] { "Off (Warnings are warnings)", "On (Warnings are errors)" });

            // Default index 0 selects eTPU1.
            _targetETpuTarget = new GlobalSettingPickList(_targetSettings, "etpu_target", "eTPU Target Type", SettingStorage.Project, 0, new string[] { "eTPU1", "eTPU2" });
            // Default index 2 selects the entry "2".
            _targetVerbosity = new GlobalSettingPickList(_targetSettings, "verbosity", "Message Verbosity", SettingStorage.Project, 2, new string[] { "0 (No console output)", "1", "2", "3", "4", "5", "6", "7", "8", "9 (Most verbose)" });
            _targetCmdArgString = new GlobalSettingText(_targetSettings, "cmd_arg", "Command Argument String", SettingStorage.Project);
            _targetAsmWarnDisable = new GlobalSettingMulti(_targetSettings, SettingSubType.MultiIntList, "asm_wd", "Disable Specific Assembler Warnings", SettingStorage.Project);

            _targetAsmIsAwSyntax = new GlobalSettingBool(_targetSettings, "asm_use_aw_syntax", "Assembly Syntax", SettingStorage.Project, false, new string[] { "Assemble using 'Legacy' syntax", "Assemble using 'BELREZA' syntax" });

            // Default 50 within 1 to 1000; the trailing pair are the low and high bounds, as the
            // fill opcode value's Int32.MinValue and Int32.MaxValue pair shows.
            _targetCcMessageLimit = new GlobalSettingInt(_targetSettings, SettingSubType.IntDecimal, "msg_limit", "Message Limit", SettingStorage.Project, 50, 1, 1000);
            _targetIncHeaderSearchPaths = new GlobalSettingMulti(_targetSettings, SettingSubType.MultiFileList, "search_path", "Included Header File Search Paths", SettingStorage.Project);
            _targetCcDefines = new GlobalSettingMulti(_targetSettings, SettingSubType.MultiDefineList, "macro_def", "Macro Definition (#defines)", SettingStorage.Project);
            _targetCcStaticDataPacking = new GlobalSettingPickList(_targetSettings, "static_pack", "Static Data Packing (channel Frame)", SettingStorage.Project, 0, new string[] { "PACKTIGHT: Pack data as tightly as possible", "FASTACCESS: pack data for optimal speed" });
            _targetCcArrayDataPacking = new GlobalSettingPickList(_targetSettings, "array_pack", "Array Data Packing", SettingStorage.Project, 0, new string[] { "PACKTIGHT: Pack data as tightly as possible", "FASTACCESS: pack data for optimal speed" });
            _targetCcStructDataPacking = new GlobalSettingPickList(_targetSettings, "struct_pack", "Structure Data Packing", SettingStorage.Project, 0, new string[] { "PACKTIGHT: Pack data as tightly as possible", "FASTACCESS: pack data for optimal speed", "LEGACY: mimic data packing similar to legacy tools" });
            _targetCAnsi = new GlobalSettingBool(_targetSettings, "c_ansi", "ANSI Mode", SettingStorage.Project, false, new string[] { "Off (Fastest, tightest packing)", "On (Enforce ANSI behavior with structure & array packing)" });
            _targetCcSignedChar = new GlobalSettingBool(_targetSettings, "signed_char", "Signed Char", SettingStorage.Project, false, new string[] { "Treat 'char' variables as unsigned (default)", "Treat 'char' variables as signed" });
            _targetCcModel = new GlobalSettingPickList(_targetSettings, "pgm_model", "Programming Model", SettingStorage.Project, 0, new string[] { "Stack", "Global Scratchpad (tightest & fastest, do not use in certain cases.)", "Engine Scratchpad (eTPU2 and above only)" });
            _targetPassParamByReg = new GlobalSettingBool(_targetSettings, "param_by_reg", "Pass Parameters by Register in Scratchpad Mode", SettingStorage.Project, false, new string[] { "Off", "On" });

            #endregion

            #region COMMON LINK TARGET SETTINGS

            _targetCcWarnDisable = new GlobalSettingMulti(_targetSettings, SettingSubType.MultiIntList, "cc_wd", "Disable Specific Compiler Warnings", SettingStorage.Project);
            _targetLinkWarnDisable = new GlobalSettingMulti(_targetSettings, SettingSubType.MultiIntList, "link_wd", "Disable Specific Linker Warnings", SettingStorage.Project);
            _targetLinkNoErrorLib = new GlobalSettingBool(_targetSettings, "no_err_lib", "Disable Import of the Default Error Handling Library", SettingStorage.Project, false, new string[] { "Enabled (Error library is included)", "Disabled (No error lib - memory fill is zero)" });
            _targetLinkNoEntryTableDbg = new GlobalSettingBool(_targetSettings, "no_entry_dbg", "Suppress Entry Table Debug Data", SettingStorage.Project, false, new string[] { "Generate entry table debug data", "Don't generate entry table debug data" });
            _targetLinkOutputDataSegDbg = new GlobalSettingBool(_targetSettings, "yes_data_seg", "Output a global data segment in the .Elf file", SettingStorage.Project, false, new string[] { "Do not output a global data segment", "Output a global data segment" });

            // Default index 2 selects "Put in output directory".
            _targetLinkListingFileChoice = new GlobalSettingFileChoices(_targetSettings, "lst_choice", "Listing  files options", SettingStorage.Project, 2, new string[] { "Do not generate", "Put in source directory(s)", "Put in output directory", "Specify output directory" });
            _targetLinkListingFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileDirectory, "lst_dir", "Listing files directory", SettingStorage.Project, "", ".lst");
            _targetLinkLstExludeAddr = new GlobalSettingBool(_targetSettings, "lst_addr", "Address and opcode in .LST files", SettingStorage.Project, false, new string[] { "Include address and opcode info", "Exclude address and opcode info" });
            _targetLinkEndianChoice = new GlobalSettingPickList(_targetSettings, "endian_choice", "Host auto-code endian options", SettingStorage.Project, 0, new string[] { "Big endian", "Multi-endian support" });
            // Settings for generated files use ProjectFile._fileOptions with FileWrite names and
            // default to index 1; only the legacy ASM choice defaults to 0.
            _targetLinkDefinesFileChoice = new GlobalSettingFileChoices(_targetSettings, "defines_choice", "Auto-defines header file options", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkDefinesFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "defines_name", "Auto-defines header file name", SettingStorage.Project, "Auto-defines (*.h)|*.h", "_defines.h");
            _targetLinkStructFileChoice = new GlobalSettingFileChoices(_targetSettings, "struct_choice", "Auto-struct header file options", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkStructFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "struct_name", "Auto-struct header file name", SettingStorage.Project, "Auto-struct (*.h)|*.h", "_struct.h");
            _targetLinkAwac = new GlobalSettingBool(_targetSettings, "awac", "Enable generation of AW Auto-Code", SettingStorage.Project, false, new string[] { "Disabled", "Enabled (files will be generated)" });
            _targetLinkIDataFileChoice = new GlobalSettingFileChoices(_targetSettings, "idata_choice", "Initialized data file options", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkIDataFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "idata_name", "Initialized data file names (.c/.h)", SettingStorage.Project, "Initialized data (*.c/.h)|*.c", "_idata.c");
            _targetLinkScmFileChoice = new GlobalSettingFileChoices(_targetSettings, "scm_choice", "Shared Code Memory (SCM) file options", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkScmFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "scm_name", "Shared SCM file names (.c/.h)", SettingStorage.Project, "Shared Code Memory (*.c/.h)|*.c", "_scm.c");
            _targetLinkAnaFileChoice = new GlobalSettingFileChoices(_targetSettings, "ana_choice", "Analyses file option", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkAnaFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "ana_name", "Analyses file name", SettingStorage.Project, "Analyses (*.html)|*.html", "_ana.html");
            _targetLinkCipherFileChoice = new GlobalSettingFileChoices(_targetSettings, "cipher_choice", "Cipher key file option", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkCipherFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "cipher_name", "Cipher key file name", SettingStorage.Project, "Cipher Key (*.key)|*.key", ".key");
            _targetLinkCreateLegacyAsmChoice = new GlobalSettingFileChoices(_targetSettings, "legacy_asm_choice", "Legacy ASM file option", SettingStorage.Project, 0, ProjectFile._fileOptions);
            _targetLinkCreateLegacyAsmFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "legacy_asm_name", "Legacy ASM file name", SettingStorage.Project, "Legacy ASM (*.asm)|*.asm", ".asm");
            _targetLinkMapFileChoice = new GlobalSettingFileChoices(_targetSettings, "map_choice", "Code and data Map file options", SettingStorage.Project, 1, ProjectFile._fileOptions);
            _targetLinkMapFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileWrite, "map_name", "Code and data Map file name", SettingStorage.Project, "Map (*.map)|*.map", ".map");
            // Files that are read rather than generated (worst case latency and the pre- and
            // post-build batch files) use ProjectFile._rdFileOptions with FileRead names and
            // default to index 0.
            _targetLinkWclFileChoice = new GlobalSettingFileChoices(_targetSettings, "wcl_choice", "Worst Case Latency file options", SettingStorage.Project, 0, ProjectFile._rdFileOptions);
            _targetLinkWclFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileRead, "wcl_name", "Worst Case Latency file name", SettingStorage.Project, "Worst Case Latency (*.wcl)|*.wcl", ".wcl");
            _targetbuildFolderPreBuildBatFileChoice = new GlobalSettingFileChoices(_targetSettings, "pre_build_bat_choice", "Pre build console '.BAT' file options", SettingStorage.Project, 0, ProjectFile._rdFileOptions);
            _targetbuildFolderPreBuildBatFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileRead, "pre_build_bat_name", "Pre build console '.Bat' file name", SettingStorage.Project, "Pre build console (*.bat)|*.bat", ".bat");
            _targetbuildFolderPostBuildBatFileChoice = new GlobalSettingFileChoices(_targetSettings, "post_build_bat_choice", "Post build console '.BAT' file options", SettingStorage.Project, 0, ProjectFile._rdFileOptions);
            _targetbuildFolderPostBuildBatFileName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileRead, "post_build_bat_name", "Post build console '.Bat' file name", SettingStorage.Project, "Post build console (*.bat)|*.bat", ".bat");
            _targetLinkMnemonic = new GlobalSettingText(_targetSettings, "mnemonic", "Global Mnemonic", SettingStorage.Project);

            _targetLinkData8 = new GlobalSettingBool(_targetSettings, "data8", "Data Size 8-bit Override (SCM & IData files)", SettingStorage.Project, false, new string[] { "Output as 32-bit Data", "Output as 8-bit Data" });

            _targetLinkFillOpcodeSel = new GlobalSettingBool(_targetSettings, "fill_opcode_sel", "Fill Opcode Select", SettingStorage.Project, false, new string[] { "Jump to ErrorLib", "Specify Fill Opcode Value" });
            // Accepts any Int32 and is shown in hex.
            _targetLinkFillOpcodeVal = new GlobalSettingInt(_targetSettings, SettingSubType.IntHex, "fill_opcode_val", "Fill Opcode Value", SettingStorage.Project, 0x6FFFFEBF, Int32.MinValue, Int32.MaxValue);
            // Entry i is i × 0x800, from 0x000 to 0xF800 in 32 steps; default index 0 gives 0x000.
            _targetLinkEntryTableAddr = new GlobalSettingPickList(_targetSettings, "entry_addr", "Entry Table Base Address", SettingStorage.Project, 0, new string[] { "0x000", "0x800", "0x1000", "0x1800", "0x2000   (8K)", "0x2800", "0x3000", "0x3800", "0x4000  (16K)", "0x4800", "0x5000", "0x5800", "0x6000  (24K)", "0x6800", "0x7000", "0x7800", "0x8000  (32K)", "0x8800", "0x9000", "0x9800", "0xA000  (40K)", "0xA800", "0xB000", "0xB800", "0xC000  (48K)", "0xC800", "0xD000", "0xD800", "0xE000  (56K)", "0xE800", "0xF000", "0xF800" });
            // Entry i is (i + 1) × 0x800, from 0x800 to 0x10000 in 32 steps; default index 2 gives
            // 0x1800.
            _targetLinkCodeSize = new GlobalSettingPickList(_targetSettings, "code_size", "SCM Code Size (bytes)", SettingStorage.Project, 2, new string[] { "0x800", "0x1000", "0x1800", "0x2000   (8K)", "0x2800", "0x3000", "0x3800", "0x4000  (16K)", "0x4800", "0x5000", "0x5800", "0x6000  (24K)", "0x6800", "0x7000", "0x7800", "0x8000  (32K)", "0x8800", "0x9000", "0x9800", "0xA000  (40K)", "0xA800", "0xB000", "0xB800", "0xC000  (48K)", "0xC800", "0xD000", "0xD800", "0xE000  (56K)", "0xE800", "0xF000", "0xF800", "0x10000 (64K)" });
            _targetLinkIsDisableOpt = new GlobalSettingBool(_targetSettings, "dis_opt", "Disable Optimizations", SettingStorage.Project, false, new string[] { "Enable optimizations", "Disable optimizations" });
            // Default 0 within 0 to 1000 seconds.
            _targetLinkNetworkRetry = new GlobalSettingInt(_targetSettings, SettingSubType.IntDecimal, "network_retry", "Network Retry Time (Seconds)", SettingStorage.Project, 0, 0, 1000);
            #endregion

            #region COMMON GLOBAL SETTINGS
            // These are here because they are target specific
            _targetETecToolsDir = new GlobalBuildToolDirPickList(_targetSettings, "etec_dir", "ETEC Tools Directory", SettingStorage.Project, true);
            _targetAsm816ToolsDir = new GlobalBuildToolDirPickList(_targetSettings, "ausy_dir", "Assembler Tools Directory", SettingStorage.Project, false);
            _targetSmcToolsDir = new GlobalBuildToolDirPickList(_targetSettings, "smc_dir", "SMC Tools Directory", SettingStorage.Project, false);

            _targetOutputPathName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileDirectory, "output_dir", "Executable/output directory", SettingStorage.Project, "", ".elf");
            _targetObjectPathName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileDirectory, "obj_dir", "Object (intermediate) file directory", SettingStorage.Project, "", ".eao");
            _targetSmAutoCodePathName = new GlobalSettingFileName(_targetSettings, SettingSubType.FileDirectory, "smauto_dir", "State machine auto-generated code directory", SettingStorage.Project, "", ".h");
            // Default 60 within 1 to 28800 seconds.
            _targetBuildBatTimeoutSeconds = new GlobalSettingInt(_targetSettings, SettingSubType.IntDecimal, "build_bat_timeout_seconds", "Build .BAT Timeout (seconds)", SettingStorage.Project, 60, 1, 28800);
            #endregion
            ConfigureSettings();

            // Fall back to the default state machine auto-code directory when none (or the default) is set
            LocalSetting smAutoCodeSetting = _smAutoCodePathName;
            // isDefault is computed from the untouched default before MakeCwd, StripToDir and
            // AddTrailingSlash reshape defaultFile into a directory path, so the comparison uses
            // the default as stored.
            FileName defaultFile = smAutoCodeSetting.DefaultFile;
            FileName localFile = new FileName(smAutoCodeSetting.LocalFileName);
            bool isDefault = defaultFile.IsSameName(localFile);
            defaultFile.MakeCwd("dummy", "txt");
            defaultFile.StripToDir();
            defaultFile.AddTrailingSlash();
            // The stored path is replaced when it equals the default or fails IsValidName;
            // otherwise a user-chosen directory is kept.
            if (isDefault || !localFile.IsValidName())
            {
                smAutoCodeSetting.LocalFileName = smAutoCodeSetting.DefaultFile.Read();
            }
            #endregion

            // Create the various target-specific nodes
            _primaryScriptTreeNode = new TargetFileTreeNode(this.Nodes, this._targetName, "Primary Script Commands File", ProjectFile.NodeType.PrimaryScript, this, isFirstTarget);
            // Startup script and vector nodes exist only for target types that LookupTargetInfo
            // reports as supporting them; otherwise the fields stay null.
            if (LookupTargetInfo.IsStartupScriptSupported(targetType))
            {
                _startupScriptTreeNode = new TargetFileTreeNode(this.Nodes, this._targetName, "Startup Script Commands File", ProjectFile.NodeType.StartupScript, this, isAddStartupScript);
            }
            if (LookupTargetInfo.IsVectorSupported(targetType))
            {
                _vectorTreeNode = new TargetFileTreeNode(this.Nodes, this._targetName, "Vector File", ProjectFile.NodeType.Vector, this, isFirstTarget);
            }
            _folderBuild = new FolderTreeNode(this.Nodes, "Build Folder", "Build Code Folder - Files in this folder get built", ProjectFile.NodeType.FolderCode, this._targetName, this);
            // The link node is a child of _folderBuild, not of this target. Its build tool is
            // looked up from the InternalBuildExe file type and targetType in the initializer
            // after construction.
            _linkTreeNode = new TargetFileTreeNode(_folderBuild.Nodes, this._targetName, "Link", ProjectFile.NodeType.InternalBuildExe, _folderBuild, true)
            {
                BuildTool = LookupBuildToolInfo.GetBuildToolFromFileTypeAndTarget(UniversalFileType.InternalBuildExe, targetType),
            };
            // Both external-build nodes are created even though only the internal layout is shown
            // at first; the IsInternalBuild setter below removes and re-adds them.
            _exeTreeNode = new TargetFileTreeNode(this.Nodes, this._targetName, "Executable Image File", ProjectFile.NodeType.ExternalBuildExe, this, true);
            _consoleBatNode = new TargetFileTreeNode(this.Nodes, this._targetName, "Console '.bat' File", ProjectFile.NodeType.ConsoleBat, this, true);


            _folderBuild.Expand();
            // Everything the IsInternalBuild setter touches exists by this point; setting it
            // earlier would pass null nodes to Nodes.Remove and Nodes.Add.
            this.Expand();

            // Default to internal build (this will also set up the _folderBuild node in the Nodes)
            this.IsInternalBuild = true;

            // A GTM target's name must hold ClusterN_ChanN so the cluster and channel can be parsed out of it
            if(targetType == GasketTargetType.GTT_GTM)
            {
                // For a GTM target the name must contain ClusterN_ChanN. For example,
                // Cluster1_Chan8 parses but fails the channel range 0 to 7, and a name without the
                // pattern fails to parse. Either case calls Gasket.Bug without stopping
                // initialization.
                int clusterNum, chanNum;
                if(PASSFAIL.PASS != GetGtmClusterAndChanFromName(_targetName, out clusterNum, out chanNum) || (clusterNum < 0 || chanNum < 0 || chanNum > 7))
                {
                    Gasket.Bug("Unable to parse a GTM target's Name to get the cluster and channel.");
                }
            }
        }

        /// <summary>
        /// The caption is "Target: " plus the name, with "   (build disabled)" appended when
        /// building is off, e.g. "Target: Eng0   (build disabled)".
        /// </summary>
        private void SetTargetNodeText()
        {
            this.Text = "Target: " + _targetName;
            if (!this.IsBuildEnabled)
            {
                this.Text += "   (build disabled)";
            }
        }

        public override string GetTargetName()
        {
            return _targetName;
        }

        /*
         * Returns pointer to the code node, either the fake one for internal build, or the real one.
         */
        public TargetFileTreeNode GetCodeNode()
        {
            // The link node returned for internal builds sits under the build folder, not directly
            // in this node's Nodes.
            if (!this.IsInternalBuild) return _exeTreeNode;
            return _linkTreeNode;
        }

        /// <summary>
        /// A disabled build reports 0 in place of the order LookupTargetInfo gives for the target
        /// type.
        /// </summary>
        public int GetCompileOrder()
        {
            int compileOrder = LookupTargetInfo.GetEnabledCompileOrder(this.TargetType);
            if (!this.IsBuildEnabled) compileOrder = 0;
            return compileOrder;
        }

        /// <summary>
        /// Parses cluster and channel numbers from a target name, matching the case-sensitive
        /// pattern anywhere in the string. For example, "Eng_Cluster2_Chan5" gives 2 and 5 with
        /// PASS. A name with two such patterns, or none, gives FAIL with both outputs left at -1.
        /// </summary>
        public static PASSFAIL GetGtmClusterAndChanFromName(string name, out int clusterNum, out int chanNum)
        {
            PASSFAIL pf = PASSFAIL.FAIL;

            // Outputs start at -1, so any failure before conversion leaves them negative.
            clusterNum = chanNum = -1;
            try
            {
                Regex rgx = new Regex("Cluster(?<clusterNum>[0-9]+)_Chan(?<chanNum>[0-9]+)", RegexOptions.CultureInvariant);
                MatchCollection matches = rgx.Matches(name);
                if (matches.Count == 1)
                {
                    Group clusterNumGrp = matches[0].Groups["clusterNum"];
                    Group chanNumGrp = matches[0].Groups["chanNum"];
                    // Only digit runs reach here, so the values cannot be negative. A digit run
                    // too long for Int32 throws and is caught below; clusterNum may then already
                    // hold its value while chanNum stays -1, and the result is FAIL.
                    clusterNum = Convert.ToInt32(clusterNumGrp.ToString());
                    chanNum = Convert.ToInt32(chanNumGrp.ToString());

                    if (clusterNum >= 0 && chanNum >= 0)
                    {
                        pf = PASSFAIL.PASS;
                    }
                }
            }
            catch // swallow it
            {
            }
            return pf;
        }


        /// <summary>
        /// Derives the type from this node's NodeType through LookupTargetInfo rather than from
        /// stored state.
        /// </summary>
        public GasketTargetType GetTargetType()
        {
            return LookupTargetInfo.GetProjectTargetNodeType(this.NodeType);
        }

        /// <summary>
        /// Inserts or removes a console batch, primary script or vector node, keeping the order
        /// PrimaryScript, StartupScript, Vector, FolderCode, ConsoleBat. Any other type, or a null
        /// vector node on a target without vectors, calls Gasket.Bug and changes nothing.
        /// </summary>
        public void ShowHideNode(ProjectFile.NodeType nodeType, bool isShow)
        {
            TargetFileTreeNode node;

            switch (nodeType)
            {
                case ProjectFile.NodeType.ConsoleBat:
                    node = _consoleBatNode;
                    break;
                case ProjectFile.NodeType.PrimaryScript:
                    node = _primaryScriptTreeNode;
                    break;
                case ProjectFile.NodeType.Vector:
                    node = _vectorTreeNode;
                    break;
                default:
                    node = null;
                    break;
            }
            if (node == null)
            {
                Gasket.Bug("A file of type " + nodeType.ToString() + " is not supported for ShowHideNode()");
                return;
            }
            // A node counts as shown when it has a parent, so showing a shown node or hiding a
            // hidden one does nothing.
            bool isShown = node.Parent != null;

            if (isShow && !isShown)
            {
                List<ProjectFile.NodeType> sortList = new List<ProjectFile.NodeType>() { ProjectFile.NodeType.PrimaryScript, ProjectFile.NodeType.StartupScript, ProjectFile.NodeType.Vector, ProjectFile.NodeType.FolderCode, ProjectFile.NodeType.ConsoleBat };
                // For each child, walking sortList sets isNodeTypeFound once the type being
                // inserted is reached, so the first child whose type sits at or after that
                // position gives the index. For example, inserting Vector among PrimaryScript and
                // FolderCode skips PrimaryScript, which comes earlier, and takes index 1 from
                // FolderCode.
                int index = -1;
                foreach (TreeNode tn in this.Nodes)
                {
                    ProjectTreeNode childNode = tn as ProjectTreeNode;
                    bool isNodeTypeFound = false;
                    foreach (ProjectFile.NodeType orderNodeType in sortList)
                    {
                        if (nodeType == orderNodeType)
                        {
                            isNodeTypeFound = true;
                        }
                        if (childNode.NodeType == orderNodeType && index < 0 && isNodeTypeFound)
                        {
                            index = this.Nodes.IndexOf(tn);
                        }
                    }
                }

                // If no child sorts at or after the inserted type, including children whose types
                // are outside sortList, the node is appended at the end.
                if (index < 0) index = this.Nodes.Count;
                this.Nodes.Insert(index, node);
            }
            else if (!isShow && isShown)
            {
                this.Nodes.Remove(node);
            }
        }

        /// <summary>
        /// Closes the file held by a script or vector node and then clears its name. The node stays
        /// visible for the first target and is hidden for the others.
        /// </summary>
        public void Close(TargetFileTreeNode fileNode, bool isFirstTarget)
        {
            string targetName = fileNode.GetTargetNameFromParentage();
            string fileName = fileNode.GetFileName();
            if (AshUtil.IsValidStr(fileName))
            {
                // First see what kind of file this is
                GasketFileType type = (fileNode.IsThePrimaryScript ? GasketFileType.GFT_PrimaryScript : fileNode.IsTheStartupScript ? GasketFileType.GFT_StartupScript : fileNode.IsTheVectorFile ? GasketFileType.GFT_Vector : GasketFileType.GFT_INVALID);
                // Primary script, startup script and vector flags are tested in that order of
                // precedence. Any other node calls Gasket.Bug and closes nothing.
                if (type == GasketFileType.GFT_INVALID)
                {
                    Gasket.Bug("Bad node type for closing");
                }
                else
                {
                    // DoFile takes fileName by ref and may rewrite the local copy; the node's name
                    // is cleared below either way.
                    Gasket.DoFile(targetName, ref fileName, type, GasketFileAction.GFA_Close, -1);
                }
            }
            if (!isFirstTarget)
            {
                this.ShowHideNode(fileNode.NodeType, false);
            }
            // Runs even when the name was invalid or the type unknown, so the node always ends
            // with an empty file name.
            fileNode.SetFileName("");
        }

        /// <summary>
        /// Copies only the active build node's file name and the build mode from src; settings and
        /// script nodes are not copied. The mode setter then rebuilds this target's child nodes to
        /// match.
        /// </summary>
        public void CopyBuild(TargetRootTreeNode src)
        {
            if (src.IsInternalBuild)
            {
                _linkTreeNode.SetFileName(src._linkTreeNode.GetFileName());
                IsInternalBuild = true;
            }
            else
            {
                _exeTreeNode.SetFileName(src._exeTreeNode.GetFileName());
                IsInternalBuild = false;
                // The external branch completes the copy and then calls Gasket.Bug.
                Gasket.Bug("External builds not fully supported in hardware debugger");
            }
        }

        /// <summary>
        /// True when the node for the current mode (link or executable) holds a file name that
        /// AshUtil.IsValidStr rejects; the other mode's node is not checked.
        /// </summary>
        public bool BuildNeedsFixup()
        {
            if (IsInternalBuild)
            {
                if (!AshUtil.IsValidStr(_linkTreeNode.GetFileName())) return true;
                return false;
            }
            else
            {
                if (!AshUtil.IsValidStr(_exeTreeNode.GetFileName())) return true;
                return false;
            }
        }

        /// <summary>
        /// Returns the pre- or post-build batch file from the build folder's settings. The FileName
        /// stays unopened when the build is external, the matching choice is still its default, or
        /// the stored name fails AshUtil.IsValidStr. It also stays unopened when runBatchType is
        /// neither PreBuild nor PostBuild, since both flags are then false. For example, PostBuild
        /// with a non-default post-build choice and a valid name opens that name.
        /// </summary>
        public FileName GetBatchFileName(RunBatchType runBatchType)
        {
            FileName resultFile = new FileName();
            bool checkPreBuild = (runBatchType == RunBatchType.PreBuild ? true : false);
            bool checkPostBuild = (runBatchType == RunBatchType.PostBuild ? true : false);
            string checkFileName = (checkPreBuild ? _folderBuild._buildFolderPreBuildBatFileName.LocalFileName :
                                    checkPostBuild ? _folderBuild._buildFolderPostBuildBatFileName.LocalFileName : "");

            // The non-short-circuit & still evaluates both IsDefault calls, but only the side
            // whose flag is true can pass.
            if (IsInternalBuild && (((!_folderBuild._buildFolderPreBuildBatFileChoice.IsDefault()) & checkPreBuild) || ((!_folderBuild._buildFolderPostBuildBatFileChoice.IsDefault()) & checkPostBuild)) && AshUtil.IsValidStr(checkFileName))
            {
                resultFile.Open(checkFileName);
            }
            return resultFile;
        }

        /// <summary>
        /// FAIL when the target type has no startup script node or its file name fails IsValidName.
        /// fileName is always a new FileName, opened only when the node exists.
        /// </summary>
        public PASSFAIL GetStartupScript(out FileName fileName)
        {
            PASSFAIL pf = PASSFAIL.FAIL;
            fileName = new FileName();
            if (_startupScriptTreeNode != null)
            {
                fileName.Open(this._startupScriptTreeNode.GetFileName());
                pf = (fileName.IsValidName() ? PASSFAIL.PASS : PASSFAIL.FAIL);
            }
            return pf;
        }

    }

} // namespace DevTool

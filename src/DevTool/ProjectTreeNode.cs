/*
 * Wraps a Windows Forms TreeNode with a node type and a build tool, and at construction builds the
 * list of settings that the settings grid shows for the node. The constructor inserts the node,
 * sets its icon from the node type and, except for TargetRootTreeNode, calls ConfigureSettings.
 * ConfigureSettings wraps each setting around the owning TargetRootTreeNode's value, found by
 * walking the stored parent chain, or around the ProjectFile global when there is no owning
 * target, then picks the settings and enablers that fit this node's type and build tool.
 * SetSettingsGrid later hands those lists to SettingsGrid. The Is* properties derive the node's
 * role from its own type, its build tool or its tree parent's type, and FileType combines them
 * into the UniversalFileType used during compile.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// This class automatically registers a treenode that is added to the project tree
    /// </summary>
    internal class ProjectTreeNode : System.Windows.Forms.TreeNode
    {
        protected string _targetName;
        /// <summary>
        /// Holds the tooltip exactly as passed to the constructor.
        /// </summary>
        protected string _toolTipBase;
        /// <summary>
        /// Set once in the constructor and exposed read-only through NodeType; its integer value is
        /// also used as the node's image index.
        /// </summary>
        protected ProjectFile.NodeType _nodeType;
        /// <summary>
        /// Can be replaced through the BuildTool setter, but _settings is built from it only once,
        /// in the constructor, so a later change does not add or remove grid settings.
        /// </summary>
        protected BuildTool _buildTool;

        /// <summary>
        /// These LocalSetting fields stay null until ConfigureSettings assigns them, so on
        /// TargetRootTreeNode instances, which skip that call, they remain null; each wraps the
        /// matching target setting or the matching ProjectFile global.
        /// </summary>
        public LocalSetting _isStrict;
        public LocalSetting _eTpuTarget;
        public LocalSetting _verbosity;
        public LocalSetting _cmdArgString;
        public LocalSetting _asmIsAwSyntax;
        public LocalSetting _asmWarnDis;
        public LocalSetting _ccMessageLimit;
        public LocalSetting _ccIncHeaderSearchPaths;
        public LocalSetting _ccDefines;
        public LocalSetting _ccStaticDataPacking;
        public LocalSetting _ccArrayDataPacking;
        public LocalSetting _ccStructDataPacking;
        public LocalSetting _cAnsi;
        public LocalSetting _ccSignedChar;
        public LocalSetting _ccModel;
        public LocalSetting _ccPassParamByReg;
        public LocalSetting _ccWarnDis;
        public LocalSetting _linkWarnDis;
        public LocalSetting _linkNoErrorLib;
        public LocalSetting _linkNoEntryTableDbg;
        public LocalSetting _linkOutputDataSegDbg;
        public LocalSetting _linkListingFileChoice;
        public LocalSetting _linkListingFileName;
        public LocalSetting _linkLstExludeAddr;
        public LocalSetting _linkEndianChoice;
        public LocalSetting _linkDefinesFileChoice;
        public LocalSetting _linkDefinesFileName;
        public LocalSetting _linkStructFileChoice;
        public LocalSetting _linkStructFileName;
        public LocalSetting _linkAwac;
        public LocalSetting _linkIDataFileChoice;
        public LocalSetting _linkIDataFileName;
        public LocalSetting _linkScmFileChoice;
        public LocalSetting _linkScmFileName;
        public LocalSetting _linkAnaFileChoice;
        public LocalSetting _linkAnaFileName;
        public LocalSetting _linkCipherFileChoice;
        public LocalSetting _linkCipherFileName;
        public LocalSetting _linkCreateLegacyAsmFileChoice;
        public LocalSetting _linkCreateLegacyAsmFileName;
        public LocalSetting _linkMapFileChoice;
        public LocalSetting _linkMapFileName;
        public LocalSetting _linkWclFileChoice;
        public LocalSetting _linkWclFileName;
        public LocalSetting _buildFolderPreBuildBatFileChoice;
        public LocalSetting _buildFolderPreBuildBatFileName;
        public LocalSetting _buildFolderPostBuildBatFileChoice;
        public LocalSetting _buildFolderPostBuildBatFileName;
        public LocalSetting _linkMnemonic;
        public LocalSetting _linkData8;
        public LocalSetting _linkFillOpcodeSel;
        public LocalSetting _linkFillOpcodeVal;
        public LocalSetting _linkEntryTableAddr;
        public LocalSetting _linkCodeSize;
        public LocalSetting _linkIsDisableOpt;
        public LocalSetting _linkNetworkRetry;
        public LocalSetting _etecToolsDir;
        public LocalSetting _ausyToolsDir;
        public LocalSetting _smcToolsDir;
        public LocalSetting _outputPathName;
        public LocalSetting _objectPathName;
        public LocalSetting _smAutoCodePathName;
        public LocalSetting _buildBatTimeoutSeconds;

        // Creates a project tree node that uses the project popup menu
        public static ProjectTreeNode CreateProjectTreeNode(TreeNodeCollection nodes, string text, string tooltip, ProjectFile.NodeType nodeType, BuildTool buildTool, ProjectTreeNode parentProjectTreeNode, bool isAdd)
        {
            // The object initializer runs only after the constructor has already inserted the node
            // and configured its settings, so Text, ToolTipText and the popup menu are not yet set
            // while that work happens.
            ProjectTreeNode toReturn =
                new ProjectTreeNode(nodes, tooltip, nodeType, buildTool, parentProjectTreeNode, isAdd)
                    {Text = text, ToolTipText = tooltip, ContextMenuStrip = MainForm.Form.ProjectPopupMenu};
            return toReturn;
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these always wrap ProjectFile
        /// globals, never a target's value, and they exist on every node, including
        /// TargetRootTreeNode.
        /// </summary>
        public LocalSetting _buildScriptDefineETpu = new LocalSetting(ProjectFile._globalBuildScriptDefineETpu);
        public LocalSetting _buildScriptDefineCpu32 = new LocalSetting(ProjectFile._globalBuildScriptDefineCpu32);
        public LocalSetting _buildScriptDefineSpd816 = new LocalSetting(ProjectFile._globalBuildScriptDefineSpd816);
        public LocalSetting _buildScriptDefineGtm = new LocalSetting(ProjectFile._globalBuildScriptDefineGtm);
        public LocalSetting _buildScriptDefines = new LocalSetting(ProjectFile._globalBuildScriptDefines);
        public LocalSetting _buildScriptGtmConfig = new LocalSetting(ProjectFile._globalBuildScriptGtmConfig);
        public LocalSetting _buildScriptSaveReport = new LocalSetting(ProjectFile._globalBuildScriptSaveReport);

        /// <summary>
        /// IDE option settings are likewise bound to globals; ConfigureSettings shows them only on
        /// the IdeOptions node.
        /// </summary>
        public LocalSetting _ideOptionUseTabChar = new LocalSetting(ProjectFile._globalEditorUseTabChar);
        public LocalSetting _ideOptionSpacesPerTab = new LocalSetting(ProjectFile._globalEditorSpacePerTab);
        public LocalSetting _ideOptionFont = new LocalSetting(ProjectFile._globalFont);
        public LocalSetting _ideOptiomSMFont = new LocalSetting(ProjectFile._globalSMFont);
        public LocalSetting _ideOptionAutoComplete = new LocalSetting(ProjectFile._globalEditorAutoCompleteEnable);
        public LocalSetting _ideOptionViewCoverage = new LocalSetting(ProjectFile._globalEditorViewCoverage);
        public LocalSetting _ideOptionListBuildOption = new LocalSetting(ProjectFile._globalOutputWindowBuildOptions);
        public LocalSetting _ideOptionListBuildTime = new LocalSetting(ProjectFile._globalOutputWindowBuildTime);

        /// <summary>
        /// Reset and reparse settings are bound to globals too; only the IdeOptions node, the
        /// primary script or the vector file adds them to _settings.
        /// </summary>
        public LocalSetting _resetOptionInitGlobalVarsPerElf = new LocalSetting(ProjectFile._globalResetInitGlobalVarsPerElfFile);
        public LocalSetting _resetOptionDataMemory = new LocalSetting(ProjectFile._globalResetInitDataMemory);
        public LocalSetting _resetOptionAluRegs = new LocalSetting(ProjectFile._globalResetInitAluRegs);
        public LocalSetting _resetOptionTcrxCounters = new LocalSetting(ProjectFile._globalResetInitTcrxCounters);

        public LocalSetting _reparseScriptOnReset = new LocalSetting(ProjectFile._globalReparseScriptOnReset);
        public LocalSetting _reparseVectorOnReset = new LocalSetting(ProjectFile._globalReparseVectorOnReset);


		// Custom constructor to determine the project node type
        protected ProjectTreeNode(TreeNodeCollection nodes, string tooltip, ProjectFile.NodeType nodeType, BuildTool buildTool, ProjectTreeNode parentProjectTreeNode, bool isAdd)
        {
            _nodeType = nodeType;
            _buildTool = buildTool;
            _toolTipBase = tooltip;
			// Keeps an internal build exe node last among its siblings: with three nodes whose
			// last is an internal build exe, insertIndex drops from 3 to 2 and the new node goes
			// in front of it. With an empty collection the index stays 0.
			int insertIndex = nodes.Count;
			if (nodes.Count > 0)
			{
				ProjectTreeNode toTest = nodes[nodes.Count - 1] as ProjectTreeNode;
				// The as-cast yields null for plain TreeNode entries, so a last sibling of another
				// node class never shifts the index.
				if (null != toTest && toTest.IsInternalBuildExe)
					insertIndex -= 1;
			}
            // Must be assigned before ConfigureSettings, because the parentage walks follow this
            // stored field and not TreeNode.Parent.
            _parentProjectTreeNode = parentProjectTreeNode;
			// With isAdd false the node sits in no collection, so Parent is null and properties
			// that read Parent (IsInternalBuildFolderChild, IsExternalBuildCode,
			// IsStateMachineSource) report false until the node is placed somewhere.
			if (isAdd)
            	nodes.Insert(insertIndex, this);

			ProjectFile.NodeType temp = nodeType;
			// The node type enum values are used directly as image-list indices; SetOrClearAlert
			// relies on the same mapping to switch to the alert variants.
			SelectedImageIndex = (int)temp;
			ImageIndex = (int)temp;
            // A TargetRootTreeNode keeps an empty _settings list and null setting fields, because
            // it skips ConfigureSettings here.
            if ((this is TargetRootTreeNode) == false)
                ConfigureSettings();
        }



        /// <summary>
        /// Readonly and set only in the constructor, so GetParentTreeNode always returns the parent
        /// given at creation, even if the node is later moved in the tree.
        /// </summary>
        readonly private ProjectTreeNode _parentProjectTreeNode;


        /// <summary>
        /// The order of Add calls below is the order in which SetSettingsGrid passes settings to
        /// the grid; _enablers pairs a choice setting with the values that relate it to a dependent
        /// setting.
        /// </summary>
        public List<LocalSetting> _settings = new List<LocalSetting>();
        public List<Enabler> _enablers = new List<Enabler>();
        /// <summary>
        /// Runs once from the constructor: it first binds every build-related setting to a target
        /// or global source, then appends to _settings and _enablers only those that fit this
        /// node's build tool, node type and owning target type.
        /// </summary>
        protected void ConfigureSettings()
        {
            // Only eTPU and MC33816 target nodes count here; GTM and other target types are left
            // out of the output and state-machine path settings below.
            bool isTargetTriggerNode = (_nodeType == ProjectFile.NodeType.TargetETpu) || (_nodeType == ProjectFile.NodeType.TargetMc33816);

            // The walk starts at this node itself, so a node that is itself a TargetRootTreeNode
            // would find itself.
            TargetRootTreeNode rootTargetNode = GetTargetRootNodeFromParentage();

            // Every line below repeats one pattern: with no owning target the LocalSetting wraps
            // the ProjectFile global, otherwise it wraps the owning target's setting of the same
            // meaning.
            _isStrict = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalIsBuildStrict : rootTargetNode._targetIsBuildStrict);
            _eTpuTarget = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalETpuTarget : rootTargetNode._targetETpuTarget);
            _verbosity = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalVerbosity : rootTargetNode._targetVerbosity);
            _cmdArgString = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCmdArgString : rootTargetNode._targetCmdArgString);
            _asmIsAwSyntax = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalAsmIsAwSyntax : rootTargetNode._targetAsmIsAwSyntax);
            _asmWarnDis = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalAsmWarnDisable : rootTargetNode._targetAsmWarnDisable);
            _ccMessageLimit = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcMessageLimit : rootTargetNode._targetCcMessageLimit);
            _ccIncHeaderSearchPaths = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalIncHeaderSearchPaths : rootTargetNode._targetIncHeaderSearchPaths);
            _ccDefines = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcDefines : rootTargetNode._targetCcDefines);
            _ccStaticDataPacking = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcStaticDataPacking : rootTargetNode._targetCcStaticDataPacking);
            _ccArrayDataPacking = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcArrayDataPacking : rootTargetNode._targetCcArrayDataPacking);
            _ccStructDataPacking = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcStructDataPacking : rootTargetNode._targetCcStructDataPacking);
            _cAnsi = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCAnsi : rootTargetNode._targetCAnsi);
            _ccSignedChar = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcSignedChar : rootTargetNode._targetCcSignedChar);
            _ccModel = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcModel : rootTargetNode._targetCcModel);
            _ccPassParamByReg = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalPassParamByReg : rootTargetNode._targetPassParamByReg);
            _ccWarnDis = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalCcWarnDisable : rootTargetNode._targetCcWarnDisable);
            _linkWarnDis = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkWarnDisable : rootTargetNode._targetLinkWarnDisable);
            _linkNoErrorLib = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkNoErrorLib : rootTargetNode._targetLinkNoErrorLib);
            _linkNoEntryTableDbg = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkNoEntryTableDbg : rootTargetNode._targetLinkNoEntryTableDbg);
            _linkOutputDataSegDbg = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkOutputDataSegDbg : rootTargetNode._targetLinkOutputDataSegDbg);
            _linkListingFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkListingFileChoice : rootTargetNode._targetLinkListingFileChoice);
            _linkListingFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkListingFileName : rootTargetNode._targetLinkListingFileName);
            _linkLstExludeAddr = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkLstExludeAddr : rootTargetNode._targetLinkLstExludeAddr);
            _linkEndianChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkEndianChoice : rootTargetNode._targetLinkEndianChoice);
            _linkDefinesFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkDefinesFileChoice : rootTargetNode._targetLinkDefinesFileChoice);
            _linkDefinesFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkDefinesFileName : rootTargetNode._targetLinkDefinesFileName);
            _linkStructFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkStructFileChoice : rootTargetNode._targetLinkStructFileChoice);
            _linkStructFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkStructFileName : rootTargetNode._targetLinkStructFileName);
            _linkAwac = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkAwac : rootTargetNode._targetLinkAwac);
            _linkIDataFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkIDataFileChoice : rootTargetNode._targetLinkIDataFileChoice);
            _linkIDataFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkIDataFileName : rootTargetNode._targetLinkIDataFileName);
            _linkScmFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkScmFileChoice : rootTargetNode._targetLinkScmFileChoice);
            _linkScmFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkScmFileName : rootTargetNode._targetLinkScmFileName);
            _linkAnaFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkAnaFileChoice : rootTargetNode._targetLinkAnaFileChoice);
            _linkAnaFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkAnaFileName : rootTargetNode._targetLinkAnaFileName);
            _linkCipherFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkCipherFileChoice : rootTargetNode._targetLinkCipherFileChoice);
            _linkCipherFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkCipherFileName : rootTargetNode._targetLinkCipherFileName);
            _linkCreateLegacyAsmFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkCreateLegacyAsmChoice : rootTargetNode._targetLinkCreateLegacyAsmChoice);
            _linkCreateLegacyAsmFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkCreateLegacyAsmFileName : rootTargetNode._targetLinkCreateLegacyAsmFileName);
            _linkMapFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkMapFileChoice : rootTargetNode._targetLinkMapFileChoice);
            _linkMapFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkMapFileName : rootTargetNode._targetLinkMapFileName);
            _linkWclFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkWclFileChoice : rootTargetNode._targetLinkWclFileChoice);
            _linkWclFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkWclFileName : rootTargetNode._targetLinkWclFileName);
            _buildFolderPreBuildBatFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalbuildFolderPreBuildBatFileChoice : rootTargetNode._targetbuildFolderPreBuildBatFileChoice);
            _buildFolderPreBuildBatFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalbuildFolderPreBuildBatFileName : rootTargetNode._targetbuildFolderPreBuildBatFileName);
            _buildFolderPostBuildBatFileChoice = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalbuildFolderPostBuildBatFileChoice : rootTargetNode._targetbuildFolderPostBuildBatFileChoice);
            _buildFolderPostBuildBatFileName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalbuildFolderPostBuildBatFileName : rootTargetNode._targetbuildFolderPostBuildBatFileName);
            _linkMnemonic = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkMnemonic : rootTargetNode._targetLinkMnemonic);
            _linkData8 = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkData8 : rootTargetNode._targetLinkData8);
            _linkFillOpcodeSel = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkFillOpcodeSel : rootTargetNode._targetLinkFillOpcodeSel);
            _linkFillOpcodeVal = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkFillOpcodeVal : rootTargetNode._targetLinkFillOpcodeVal);
            _linkEntryTableAddr = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkEntryTableAddr : rootTargetNode._targetLinkEntryTableAddr);
            _linkCodeSize = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkCodeSize : rootTargetNode._targetLinkCodeSize);
            _linkIsDisableOpt = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkIsDisableOpt : rootTargetNode._targetLinkIsDisableOpt);
            _linkNetworkRetry = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalLinkNetworkRetry : rootTargetNode._targetLinkNetworkRetry);
            _etecToolsDir = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalETecToolsDir : rootTargetNode._targetETecToolsDir);
            _ausyToolsDir = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalAsm816ToolsDir : rootTargetNode._targetAsm816ToolsDir);
            _smcToolsDir = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalSmcToolsDir : rootTargetNode._targetSmcToolsDir);
            _outputPathName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalOutputPathName : rootTargetNode._targetOutputPathName);
            _objectPathName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalObjectPathName : rootTargetNode._targetObjectPathName);
            _smAutoCodePathName = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalSmAutoCodePathName : rootTargetNode._targetSmAutoCodePathName);
            _buildBatTimeoutSeconds = new LocalSetting((null == rootTargetNode) ? ProjectFile._globalBuildBatTimeoutSeconds : rootTargetNode._targetBuildBatTimeoutSeconds);

            // drop down setting choices and enablers

            ProjectFile.NodeType targetNodeTypeFromParentage = GetTargetNodeTypeFromParentage();
            // The target type comes from the nearest node in the stored parent chain whose type is
            // a target; for a node outside any target it is Invalid, so all three flags are false.
            bool IsAnEtpuFile = (ProjectFile.NodeType.TargetETpu == targetNodeTypeFromParentage);
            bool IsAnMc33816File = (ProjectFile.NodeType.TargetMc33816 == targetNodeTypeFromParentage);
            bool IsGtmTarget = (ProjectFile.NodeType.TargetGtm == targetNodeTypeFromParentage);

            // Compiler and assembler nodes, plus the internal build exe of an eTPU target (which
            // represents the link step), get the shared strictness, target, verbosity and argument
            // settings.
            if ((BuildTool.ETEC_ASM == this.BuildTool)
             || (BuildTool.ETEC_CC == this.BuildTool)
             || (IsInternalBuildExe && IsAnEtpuFile))
            {
                _settings.Add(_isStrict);
                _settings.Add(_eTpuTarget);
                _settings.Add(_verbosity);
                _settings.Add(_cmdArgString);
            }
            // State-machine build tools show only verbosity and the extra argument string.
            if ((BuildTool.SMC_ETPU == this.BuildTool) || (BuildTool.SMC_SPD816 == this.BuildTool))
            {
                _settings.Add(_verbosity);
                _settings.Add(_cmdArgString);
            }
            // Assembler nodes add include paths, defines and assembler syntax and warning
            // settings.
            if (BuildTool.ETEC_ASM == this.BuildTool)
            {
                _settings.Add(_ccIncHeaderSearchPaths);
                _settings.Add(_ccDefines);
                _settings.Add(_asmIsAwSyntax);
                _settings.Add(_asmWarnDis);
            }
            // Compiler nodes get the full compile list; its order here is the order the grid
            // shows.
            if (BuildTool.ETEC_CC == this.BuildTool)
            {
                _settings.Add(_ccMessageLimit);
                _settings.Add(_ccIncHeaderSearchPaths);
                _settings.Add(_ccDefines);
                _settings.Add(_ccStaticDataPacking);
                _settings.Add(_ccArrayDataPacking);
                _settings.Add(_ccStructDataPacking);
                _settings.Add(_cAnsi);
                _settings.Add(_ccSignedChar);
                _settings.Add(_ccModel);
                // Cleared before the setting is added, so the pass-by-register setting still
                // appears but without the local enable ability.
                _ccPassParamByReg._isLocalCellEnableAble = false; // not supported anymore
                _settings.Add(_ccPassParamByReg);
                _settings.Add(_ccWarnDis);
            }
            // The CPU32 tools only take include paths and defines.
            if ((BuildTool.GNU_AS_CPU32 == this.BuildTool) || (BuildTool.GNU_CC_CPU32 == this.BuildTool))
            {
                _settings.Add(_ccIncHeaderSearchPaths);
                _settings.Add(_ccDefines);
            }
            // Link settings for the internal build exe of an MC33816 or GTM target; the cipher and
            // legacy-asm pairs are added only for MC33816, the rest are common to both.
            if (IsInternalBuildExe && (IsAnMc33816File || IsGtmTarget))
            {
                // UTE and GTM link
                if (IsAnMc33816File)
                {
                    _settings.Add(_linkCipherFileChoice);
                    _settings.Add(_linkCipherFileName);
                    // Each Enabler takes the controlling choice, the enum values cast to int, and
                    // the dependent setting; here the cipher file name is tied to the EnterName
                    // choice only.
                    _enablers.Add(new Enabler(_linkCipherFileChoice, new int[] { (int)ProjectFile.LinkCipherFileChoice.EnterName }, _linkCipherFileName));
                }
                _settings.Add(_ccDefines);
                _settings.Add(_ccIncHeaderSearchPaths);
                _settings.Add(_linkMnemonic);
                _settings.Add(_verbosity);
                if (IsAnMc33816File)
                {
                    _settings.Add(_linkCreateLegacyAsmFileChoice);
                    _settings.Add(_linkCreateLegacyAsmFileName);
                    _enablers.Add(new Enabler(_linkCreateLegacyAsmFileChoice, new int[] { (int)ProjectFile.LinkLegacyFileChoice.EnterName }, _linkCreateLegacyAsmFileName));
                }
                _settings.Add(_linkWarnDis);
                _settings.Add(_isStrict);
                _settings.Add(_cmdArgString);
            }
            // The full link option list for the internal build exe of an eTPU target.
            if (IsInternalBuildExe && IsAnEtpuFile)
            {
                // eTPU link
                _settings.Add(_linkWarnDis);
                _settings.Add(_linkNoErrorLib);
                _settings.Add(_linkNoEntryTableDbg);
                _settings.Add(_linkOutputDataSegDbg);
                _settings.Add(_linkListingFileChoice);
                _settings.Add(_linkListingFileName);
                _settings.Add(_linkLstExludeAddr);
                // Two enablers share the listing choice: the exclude-address setting is tied to
                // EntireFile, HalfWordListing and FullMemoryListing, while the listing file name
                // is tied to FullMemoryListing alone.
                _enablers.Add(new Enabler(_linkListingFileChoice, new int[] { (int)ProjectFile.LinkListingFileChoice.EntireFile, (int)ProjectFile.LinkListingFileChoice.HalfWordListing, (int)ProjectFile.LinkListingFileChoice.FullMemoryListing }, _linkLstExludeAddr));
                _enablers.Add(new Enabler(_linkListingFileChoice, new int[] { (int)ProjectFile.LinkListingFileChoice.FullMemoryListing }, _linkListingFileName));
                _settings.Add(_linkEndianChoice);
                _settings.Add(_linkDefinesFileChoice);
                _settings.Add(_linkDefinesFileName);
                // Most file-output pairs below follow one shape: a choice setting, a name setting
                // and an enabler that ties the name to the EnterName value.
                _enablers.Add(new Enabler(_linkDefinesFileChoice, new int[] { (int)ProjectFile.LinkDefinesFileChoice.EnterName }, _linkDefinesFileName));
                _settings.Add(_linkStructFileChoice);
                _settings.Add(_linkStructFileName);
                _enablers.Add(new Enabler(_linkStructFileChoice, new int[] { (int)ProjectFile.LinkStructFileChoice.EnterName }, _linkStructFileName));
                _settings.Add(_linkAwac);
                _settings.Add(_linkIDataFileChoice);
                _settings.Add(_linkIDataFileName);
                _enablers.Add(new Enabler(_linkIDataFileChoice, new int[] { (int)ProjectFile.LinkIDataFileChoice.EnterName }, _linkIDataFileName));
                _settings.Add(_linkScmFileChoice);
                _settings.Add(_linkScmFileName);
                _enablers.Add(new Enabler(_linkScmFileChoice, new int[] { (int)ProjectFile.LinkScmFileChoice.EnterName }, _linkScmFileName));
                _settings.Add(_linkAnaFileChoice);
                _settings.Add(_linkAnaFileName);
                _enablers.Add(new Enabler(_linkAnaFileChoice, new int[] { (int)ProjectFile.LinkAnaFileChoice.EnterName }, _linkAnaFileName));
                _settings.Add(_linkMapFileChoice);
                _settings.Add(_linkMapFileName);
                _enablers.Add(new Enabler(_linkMapFileChoice, new int[] { (int)ProjectFile.LinkMapFileChoice.EnterName }, _linkMapFileName));
                _settings.Add(_linkWclFileChoice);
                _settings.Add(_linkWclFileName);
                // The WCL pair is keyed to WithName rather than EnterName.
                _enablers.Add(new Enabler(_linkWclFileChoice, new int[] { (int)ProjectFile.LinkWclFileChoice.WithName }, _linkWclFileName));
                _settings.Add(_linkMnemonic);
                _settings.Add(_linkData8);
                _settings.Add(_linkFillOpcodeSel);
                _settings.Add(_linkFillOpcodeVal);
                // The fill opcode value is tied to the WithConstants selection.
                _enablers.Add(new Enabler(_linkFillOpcodeSel, new int[] { (int)ProjectFile.LinkFillOpcode.WithConstants }, _linkFillOpcodeVal));
                _settings.Add(_linkEntryTableAddr);
                _settings.Add(_linkCodeSize);
                _settings.Add(_linkIsDisableOpt);
                _settings.Add(_linkNetworkRetry);
            }
            // Internal build folders get pre-build and post-build batch file pairs, each name tied
            // to the LocalSetting choice value.
            if (_nodeType == ProjectFile.NodeType.FolderCode)
            {
                _settings.Add(_buildFolderPreBuildBatFileChoice);
                _settings.Add(_buildFolderPreBuildBatFileName);
                _enablers.Add(new Enabler(_buildFolderPreBuildBatFileChoice, new int[] { (int)ProjectFile.PeAndPostBatFileChoice.LocalSetting }, _buildFolderPreBuildBatFileName));
                _settings.Add(_buildFolderPostBuildBatFileChoice);
                _settings.Add(_buildFolderPostBuildBatFileName);
                _enablers.Add(new Enabler(_buildFolderPostBuildBatFileChoice, new int[] { (int)ProjectFile.PeAndPostBatFileChoice.LocalSetting }, _buildFolderPostBuildBatFileName));
            }
            // For target-typed nodes: the tools directory shown depends on the target type, and
            // its local enable ability is turned off.
            if (LookupTargetInfo.IsTargetNode(_nodeType))
            {
                if (_nodeType == ProjectFile.NodeType.TargetMc33816)
                {
                    _ausyToolsDir._isLocalCellEnableAble = false;
                    _settings.Add(_ausyToolsDir);
                }
                else if (_nodeType == ProjectFile.NodeType.TargetETpu)
                {
                    _etecToolsDir._isLocalCellEnableAble = false;
                    _settings.Add(_etecToolsDir);
                }
                // Marked read-only on every target node, but added to the grid only for eTPU and
                // MC33816 targets.
                _outputPathName.ReadOnly = true;
                if (isTargetTriggerNode)
                    _settings.Add(_outputPathName);
                // The object path appears only for eTPU targets.
                if (_nodeType == ProjectFile.NodeType.TargetETpu)
                    _settings.Add(_objectPathName);
                if (isTargetTriggerNode)
                    _settings.Add(_smAutoCodePathName);
            }

            // Build script settings lose their local enable ability on every node, whether or not
            // they are shown; only the MtdtBuild node shows them, and RemoveUnusedBuildScriptLists
            // later trims the per-target lists.
            _buildScriptDefineETpu._isLocalCellEnableAble = false;
            _buildScriptDefineCpu32._isLocalCellEnableAble = false;
            _buildScriptDefineSpd816._isLocalCellEnableAble = false;
            _buildScriptDefineGtm._isLocalCellEnableAble = false;
            _buildScriptDefines._isLocalCellEnableAble = false;
            _buildScriptGtmConfig._isLocalCellEnableAble = false;
            _buildScriptSaveReport._isLocalCellEnableAble = false;
            if (_nodeType == ProjectFile.NodeType.MtdtBuild)
            {
                _settings.Add(_buildScriptGtmConfig);
                _settings.Add(_buildScriptDefineETpu);
                _settings.Add(_buildScriptDefineCpu32);
                _settings.Add(_buildScriptDefineSpd816);
                _settings.Add(_buildScriptDefineGtm);
                _settings.Add(_buildScriptDefines);
                _settings.Add(_buildScriptSaveReport);
            }

            // Same treatment for the IDE option settings, which only the IdeOptions node shows.
            _ideOptionUseTabChar._isLocalCellEnableAble = false;
            _ideOptionSpacesPerTab._isLocalCellEnableAble = false;
            _ideOptionFont._isLocalCellEnableAble = false;
            _ideOptiomSMFont._isLocalCellEnableAble = false;
            _ideOptionAutoComplete._isLocalCellEnableAble = false;
            _ideOptionViewCoverage._isLocalCellEnableAble = false;
            _ideOptionListBuildOption._isLocalCellEnableAble = false;
            _ideOptionListBuildTime._isLocalCellEnableAble = false;
            if (_nodeType == ProjectFile.NodeType.IdeOptions)
            {
                IsAnyETpu isAnyEtpu;
                IsAnyCpu32 isAnyCpu32;
                IsAnyMc33816 isAnyMc33816;
                IsAnyGtm isAnyGtm;
                // Only isAnyEtpu is consulted here; the CPU32, MC33816 and GTM results are not
                // used by this block.
                ProjectFile.IsAnyTargetTypeFromBuildScript(out isAnyEtpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm);
                _settings.Add(_ideOptionUseTabChar);
                _settings.Add(_ideOptionSpacesPerTab);
                _settings.Add(_ideOptionFont);
                _settings.Add(_ideOptiomSMFont);
                _settings.Add(_ideOptionAutoComplete);
                _settings.Add(_ideOptionViewCoverage);
                _settings.Add(_ideOptionListBuildOption);
                _settings.Add(_ideOptionListBuildTime);
                _settings.Add(_resetOptionInitGlobalVarsPerElf);
                _settings.Add(_resetOptionDataMemory);
                // Any value other than No, not just a positive answer, keeps the ALU register and
                // TCR counter reset options in the list.
                if (IsAnyETpu.No != isAnyEtpu)
                {
                    _settings.Add(_resetOptionAluRegs);
                    _settings.Add(_resetOptionTcrxCounters);
                }
            }

            // The console batch node shows its timeout and argument string.
            if (_nodeType == ProjectFile.NodeType.ConsoleBat)
            {
                _settings.Add(_buildBatTimeoutSeconds);
                _settings.Add(_cmdArgString);
            }

            // The reparse settings are cleared on every node; since node types are exclusive, at
            // most one of them is added.
            _reparseScriptOnReset._isLocalCellEnableAble = false;
            _reparseVectorOnReset._isLocalCellEnableAble = false;
            if (IsThePrimaryScript)
            {
                _settings.Add(_reparseScriptOnReset);
            }
            else if (IsTheVectorFile)
            {
                _settings.Add(_reparseVectorOnReset);
            }
        }

        /// <summary>
        /// Takes the same four answers ProjectFile.IsAnyTargetTypeFromBuildScript produces and
        /// drops the define lists for target kinds that answer No; it only edits _settings, so the
        /// grid reflects it the next time SetSettingsGrid runs.
        /// </summary>
        public void RemoveUnusedBuildScriptLists(IsAnyETpu isAnyETpu, IsAnyCpu32 isAnyCpu32, IsAnyMc33816 isAnyMc33816, IsAnyGtm isAnyGtm)
        {
            // Any node other than the build script reports through Gasket.Bug and changes nothing.
            if (ProjectFile.NodeType.MtdtBuild != _nodeType)
            {
                Gasket.Bug("Can only call this on a build script");
                return;
            }
            // List.Remove does nothing when the item is already gone, so repeated calls are
            // harmless.
            if (IsAnyETpu.No == isAnyETpu)
                _settings.Remove(_buildScriptDefineETpu);
            if (IsAnyCpu32.No == isAnyCpu32)
                _settings.Remove(_buildScriptDefineCpu32);
            if (IsAnyMc33816.No == isAnyMc33816)
                _settings.Remove(_buildScriptDefineSpd816);
            // A No for GTM removes both the GTM config and the GTM define list.
            if (IsAnyGtm.No == isAnyGtm)
            {
                _settings.Remove(_buildScriptGtmConfig);
                _settings.Remove(_buildScriptDefineGtm);
            }
        }

        /// <summary>
        /// Gets the project tree node type (PfNodeType).
        /// </summary>
        public ProjectFile.NodeType NodeType { get { return _nodeType; } }

        /// <summary>
        /// routed to overridden ProjectFile.PfFileNode.GetFileName() (or whoever);
        /// returns NULL or an "" if there isn't one
        /// </summary>
        /// <returns></returns>
        public virtual string GetFileName()
        {
            // The base node has no file; callers must handle both null and an empty string from
            // overrides.
            return null;
        }

        /// <summary>
        /// The base implementation ignores the name; only derived nodes that own a file do anything
        /// with it.
        /// </summary>
        public virtual void OverrideFileName(string fn)
        {
        }

        /// <summary>
        /// routed to overridden ProjectFile.PfTargetNode.GetTargetName();
        /// returns NULL or an "" if there isn't one
        /// </summary>
        /// <returns></returns>
        public virtual string GetTargetName()
        {
            // The base node has no target name; GetTargetNameFromParentage skips nodes whose
            // result is not valid.
            return null;
        }

        /// <summary>
        /// Setting this does not rerun ConfigureSettings, so the settings list keeps reflecting the
        /// build tool given at construction.
        /// </summary>
        public BuildTool BuildTool { get { return _buildTool; } set { _buildTool = value; } }

        public GasketTargetType TargetType
        {
            get
            {
                // Derived from the owning TargetRootTreeNode; with no owner in the stored parent
                // chain the result is GTT_INVALID.
                TargetRootTreeNode ownerTarget = GetTargetRootNodeFromParentage();
                if (null == ownerTarget)
                    return GasketTargetType.GTT_INVALID;
                return ownerTarget.GetTargetType();
            }
        }

        /// <summary>
        /// This property is used to calculated the UniversalFileType during compile.
        /// </summary>
        public UniversalFileType FileType
        {
            get
            {
                // Order matters: the first matching case wins, so for example an internal build
                // exe under a GTM target yields InternalBuildExe before any other test runs.
                GasketTargetType owningTT = TargetType; /// don't trust BuildTarget(); /// but also, there is no default TargetType
                UniversalFileType uft;
                if ((GasketTargetType.GTT_GTM == owningTT) && IsInternalBuildExe)
                    uft = UniversalFileType.InternalBuildExe;
                else if ((GasketTargetType.GTT_MC33816 == owningTT) && IsInternalBuildExe)
                    uft = UniversalFileType.InternalBuildExe;
                else if (IsInternalBuildFolderChild || IsStateMachineSource)
                    uft = LookupBuildToolInfo.GetFileTypeFromTargetAndBuildTool(owningTT, _buildTool);
                else if (IsExternalBuildCode)
                {
                    // Files under an external build exe are typed by extension, and an
                    // unrecognized extension falls back to SourceC; a file named with an unknown
                    // suffix is therefore compiled as C.
                    UniversalFileType guessUft = LookupFileInfo.GetFileTypeFromExtension(new FileName(GetFileName()));
                    if (guessUft == UniversalFileType.Invalid)
                        guessUft = UniversalFileType.SourceC;
                    uft = guessUft;
                }
                else
                    uft = IsMtdtBuild ? UniversalFileType.MtdtBuild :
                        IsThePrimaryScript ? LookupTargetInfo.GetPrimaryScriptFileType(owningTT) :
                        IsTheStartupScript ? LookupTargetInfo.GetStartupScriptFileType(owningTT) :
                        IsTheVectorFile ? LookupTargetInfo.GetVectorFileType(owningTT) :
                        IsInternalBuildExe ? UniversalFileType.InternalBuildExe :
                        IsExternalBuildExe ? UniversalFileType.ExternalBuildExe :
                        IsTheConsoleBat ? UniversalFileType.ConsoleBat :
                        IsReferenceFolderChild ? LookupFileInfo.GetFileTypeFromExtension(new FileName(GetFileName())) : UniversalFileType.Invalid;
                return uft;
            }
        }


        public bool IsIdeOptions { get { return NodeType == ProjectFile.NodeType.IdeOptions; } }

        /// <summary>
        /// True when the build tool is one of the state-machine tools, independent of node type.
        /// </summary>
        public bool IsAnyStateMachine { get { return LookupBuildToolInfo.IsBuildStateMachine(_buildTool); } }

        /// <summary>
        /// Passes only when a state-machine child node exists and its file name is valid; on
        /// failure fileName is an empty FileName, never null.
        /// </summary>
        public PASSFAIL GetStateMachineChildFileName(out FileName fileName)
        {
            PASSFAIL rc = PASSFAIL.FAIL;
            fileName = new FileName();
            CodeOrRefFileTreeNode childCodeNode;
            if (PASSFAIL.PASS == GetStateMachineChildNode(out childCodeNode))
            {
                fileName = new FileName(childCodeNode.GetFileName());
                if (fileName.IsValidName())
                    rc = PASSFAIL.PASS;
            }
            return rc;
        }
        public PASSFAIL GetStateMachineChildNode(out CodeOrRefFileTreeNode childCodeNode)
        {
            PASSFAIL rc = PASSFAIL.FAIL;
            childCodeNode = null;
            // Only the first child is considered, and only when this node's build tool is a
            // state-machine tool.
            if (IsAnyStateMachine && (0 < Nodes.Count))
            {
                childCodeNode = Nodes[0] as CodeOrRefFileTreeNode;
                if (null != childCodeNode)
                    rc = PASSFAIL.PASS;
            }
            return rc;
        }
        public bool IsStateMachineXml
        {
            // True only for a state-machine node whose first child is a CodeOrRefFileTreeNode.
            get
            {
                CodeOrRefFileTreeNode childCodeNode;
                bool rc = (PASSFAIL.PASS == GetStateMachineChildNode(out childCodeNode));
                return rc;
            }
        }
        public bool IsStateMachineSource
        {
            get
            {
                // Reads the live TreeNode.Parent, so a node not yet inserted, or whose parent is
                // not a CodeOrRefFileTreeNode, is never a state-machine source.
                CodeOrRefFileTreeNode parent = Parent as CodeOrRefFileTreeNode;
                bool rc = ((null != parent) && (parent.IsStateMachineXml));
                return rc;
            }
        }

        /// <summary>
        /// These role checks depend only on the node type, so they are stable from construction on.
        /// </summary>
        public bool IsTarget { get { return LookupTargetInfo.IsTargetNode(NodeType); } }
        public bool IsThePrimaryScript { get { return NodeType == ProjectFile.NodeType.PrimaryScript; } }
        public bool IsTheStartupScript { get { return NodeType == ProjectFile.NodeType.StartupScript; } }
        public bool IsTheVectorFile { get { return NodeType == ProjectFile.NodeType.Vector; } }

		public bool IsInternalBuildFolder { get { return NodeType == ProjectFile.NodeType.FolderCode; } }
		/// <summary>
		/// Requires both membership in an internal build folder and one of the listed compile or
		/// assemble tools; a folder child with any other tool is not internal build code.
		/// </summary>
		public bool IsInternalBuildCode { get { return ((IsInternalBuildFolderChild)
				&& ((_buildTool == BuildTool.ETEC_ASM)
					 || (_buildTool == BuildTool.ETEC_CC)
					 || (_buildTool == BuildTool.GNU_AS_CPU32)
					 || (_buildTool == BuildTool.GNU_CC_CPU32)
					 || (_buildTool == BuildTool.ASM816)
					 || (_buildTool == BuildTool.ASM_GTM)
				));
		}
		}
		public bool IsInternalBuildFolderChild
		{
			get
			{
				// Uses TreeNode.Parent, unlike the parentage walks, which use the stored parent.
				ProjectTreeNode parent = Parent as ProjectTreeNode;
				bool rc = (null != parent) && (parent.NodeType == ProjectFile.NodeType.FolderCode);
				return rc;
			}
		}
		public bool IsInternalBuildFolderOrFolderChild { get { return IsInternalBuildFolder || IsInternalBuildFolderChild; } }
 
        public bool IsReferenceFolder { get { return NodeType == ProjectFile.NodeType.FolderRef; } }

        /// <summary>
        /// A child of a reference folder; like the other child checks it reads the live Parent and
        /// is false for a node that is not in the tree.
        /// </summary>
        public bool IsReferenceFolderChild
        {
            get
            {
                ProjectTreeNode parent = Parent as ProjectTreeNode;
                bool rc = (null != parent) && (parent.NodeType == ProjectFile.NodeType.FolderRef);
                return rc;
            }
        }

        public bool IsReferenceFolderOrChild { get { return IsReferenceFolder || IsReferenceFolderChild; } }

        public bool IsInternalBuildExe { get { return NodeType == ProjectFile.NodeType.InternalBuildExe; } }
        public bool IsExternalBuildExe { get { return NodeType == ProjectFile.NodeType.ExternalBuildExe; } }
        /// <summary>
        /// A node counts as external build code when its live parent is an external build exe node,
        /// regardless of its own type.
        /// </summary>
        public bool IsExternalBuildCode
        {
            get
            {
                ProjectTreeNode parent = Parent as ProjectTreeNode;
                bool rc = (null != parent) && (parent.NodeType == ProjectFile.NodeType.ExternalBuildExe);
                return rc;
            }
        }
        public bool IsInternalOrExternalBuildExe { get { return IsInternalBuildExe || IsExternalBuildExe; } }
        /// <summary>
        /// Reflects the last value passed to SetOrClearAlert; starts false.
        /// </summary>
        public bool IsAlert { get { return _isAlert; } }

        public bool IsTheConsoleBat { get { return NodeType == ProjectFile.NodeType.ConsoleBat; } }
        public bool IsMtdtBuild { get { return NodeType == ProjectFile.NodeType.MtdtBuild; } }

        public bool IsRenameSupported
        {
            get
            {
                // Rename is allowed for files in reference and internal build folders and for the
                // exe, script, vector and console batch nodes.
                bool rc = IsReferenceFolderChild || IsInternalBuildFolderChild || IsInternalBuildExe ||
                    IsThePrimaryScript || IsTheStartupScript || IsTheVectorFile || IsTheConsoleBat;
                // A state-machine source is never renamable, even when it sits in an internal
                // build folder.
                if (IsStateMachineSource)
                    rc = false;
                return rc;
            }
        }

        public void SetSettingsGrid()
        {
            // The column label is "Target Value" only when the node has an owning target and is
            // neither the primary script nor the vector file, which always show "Global Value".
            string toFormat = "Global Value";
            if ((null != GetTargetRootNodeFromParentage()) && (!IsThePrimaryScript) && (!IsTheVectorFile))
                toFormat = "Target Value";
            SettingsGrid.AddSettings(_settings, _enablers, new FileName(GetFileName()), toFormat);
        }

        public string GetTargetNameFromParentage()
        {
            // Walks this node and then the stored parents, returning the first target name
            // AshUtil.IsValidStr accepts, or null when none does.
            for (ProjectTreeNode iter = this; null != iter; iter = iter.GetParentTreeNode())
            {
                ProjectTreeNode toTest = iter as ProjectTreeNode;
                if (null != toTest)
                {
                    string rc = toTest.GetTargetName();
                    if (AshUtil.IsValidStr(rc))
                        return rc;
                }
            }
            return null;
        }
        public ProjectFile.NodeType GetTargetNodeTypeFromParentage()
        {
            // Returns the type of the nearest target-typed node, starting with this node, or
            // Invalid if the chain has none.
            for (ProjectTreeNode iter = this; null != iter; iter = iter.GetParentTreeNode())
            {
                ProjectTreeNode toTest = iter as ProjectTreeNode;
                if (null != toTest)
                    if (LookupTargetInfo.IsTargetNode(toTest.NodeType))
                        return toTest.NodeType;
            }
            return ProjectFile.NodeType.Invalid;
        }

        public TargetRootTreeNode GetTargetRootNodeFromParentage()
        {
            TargetRootTreeNode rc = null;
            // Stops at the first TargetRootTreeNode in the stored parent chain; returns null when
            // the chain ends without one.
            for (ProjectTreeNode iter = this; null != iter; iter = iter.GetParentTreeNode())
            {
                rc = iter as TargetRootTreeNode;
                if (null != rc)
                    break;
            }
            return rc;
        }

        bool _isAlert = false;
        public void SetOrClearAlert(bool isSetAlert)
        {
            _isAlert = isSetAlert;
			// Only external and internal build exes, the primary script and the vector file have
			// alert icons; other node types record the flag but keep their icon.
			if (IsExternalBuildExe)
            	ImageIndex = isSetAlert ? (int)ProjectFile.NodeImage.ExeAlert : (int)ProjectFile.NodeType.ExternalBuildExe;
			else if (IsInternalBuildExe)
            	ImageIndex = isSetAlert ? (int)ProjectFile.NodeImage.LinkAlert : (int)ProjectFile.NodeType.InternalBuildExe;
			else if (_nodeType == ProjectFile.NodeType.PrimaryScript)
            	ImageIndex = isSetAlert ? (int)ProjectFile.NodeImage.ScriptAlert : (int)ProjectFile.NodeType.PrimaryScript;
			else if (_nodeType == ProjectFile.NodeType.Vector)
            	ImageIndex = isSetAlert ? (int)ProjectFile.NodeImage.VectorAlert : (int)ProjectFile.NodeType.Vector;

			// Kept equal to ImageIndex so the icon does not change when the node is selected.
			SelectedImageIndex = ImageIndex;
        }

        public void UpdateImageWhenFileTypeChanges(UniversalFileType uft)
        {
            // Only nodes without a build tool take their icon from the file type; nodes with a
            // build tool keep their current image.
            if (BuildTool.None == this.BuildTool)
            {
                int imageIndex = LookupFileInfo.GetProjectTreeNodeImageIndex(uft);
                ImageIndex = SelectedImageIndex = imageIndex;
            }
        }


        public ProjectTreeNode GetParentTreeNode()
        {
            // Returns the parent given at construction, which can differ from TreeNode.Parent when
            // the node was created with isAdd false or moved later.
            return _parentProjectTreeNode;
        }

        #region Code Reference Support

        /// <summary>
        /// The list fields start empty rather than null, but their setters accept any reference,
        /// including null.
        /// </summary>
        private List<MacroDefinition> _codeReferenceMacroDefList = new List<MacroDefinition>();
        private List<MacroReference> _codeReferenceMacroList = new List<MacroReference>();
        /// <summary>
        /// Starts null until a scope definition is assigned.
        /// </summary>
        private ScopeReference _codeReferenceScopeSymbolDef = null;
        private List<SymbolReference> _codeReferenceSymbolList = new List<SymbolReference>();

        /// <summary>
        /// Macro Definition Reference List
        /// the MacroReference.RawReference is the macro name (for sorting)
        /// </summary>
        public List<MacroDefinition> CodeReferenceMacroDefList
        {
            get
            {
                return _codeReferenceMacroDefList;
            }
            set
            {
                // Replaces the list reference; callers holding the old list do not see later
                // changes.
                _codeReferenceMacroDefList = value;
            }
        }

        /// <summary>
        /// Macro Reference List
        /// The MacroReference.RawReference is the macro name (for sorting) and is displayed in TEXT_MACRO_PANE
        /// </summary>
        public List<MacroReference> CodeReferenceMacroList
        {
            get
            {
                return _codeReferenceMacroList;
            }
            set
            {
                // Swaps the whole reference rather than copying items into the existing list.
                _codeReferenceMacroList = value;
            }
        }


        /// <summary>
        /// Scope Symbol Definition Reference/Location
        /// </summary>
        public ScopeReference CodeReferenceScopeSymbolDef
        {
            get
            {
                return _codeReferenceScopeSymbolDef;
            }
            set
            {
                // Stores the reference as given; no copy is made and null is accepted.
                _codeReferenceScopeSymbolDef = value;
            }
        }


        /// <summary>
        /// Symbol Reference List
        /// </summary>
        public List<SymbolReference> CodeReferenceSymbolList
        {
            get
            {
                return _codeReferenceSymbolList;
            }
            set
            {
                // Like the other reference lists, the new list simply replaces the old one.
                _codeReferenceSymbolList = value;
            }
        }

        #endregion


        #region Dependency Info Support

        /// <summary>
        /// Starts true, so a node counts as having a valid dependency list until code sets it
        /// false.
        /// </summary>
        bool _dependencyInfoValidListGenerated = true; /// assume it's here to simplify logic	
		public bool DependencyInfoListValid
		{
			get
			{
				return _dependencyInfoValidListGenerated;
			}
			set
			{
				_dependencyInfoValidListGenerated = value;
			}
		}

        /// <summary>
        /// Starts null and stays null until assigned, even though DependencyInfoListValid starts
        /// true, so readers must check for null.
        /// </summary>
        List<DependencyInfo> _dependencyInfoList = null;
		public List<DependencyInfo> DependencyInfoList 
		{
			get
			{
				return _dependencyInfoList;
			}
			set
			{
				// The setter stores the reference as given without touching
				// DependencyInfoListValid, so both must be updated together.
				_dependencyInfoList = value;
			}
		}

        #endregion
    }
}

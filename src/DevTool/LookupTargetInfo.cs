/*
 * Defines the read-only row types behind LookupTargetInfo's per-target tables, with one class per
 * table. A holds source, C, state-machine and assembler file types; B holds build, vector and
 * debug-format flags and the project target node; C holds script file types, tag and script names;
 * E holds build order, node type and tree image; F holds the GARVEVAN flag. Each row is filled once
 * through its constructor and then only read. Every row also carries its GasketTargetType so the
 * diagnostics can confirm that the row at index (int)targetType belongs to that target.
 */
using System.Windows.Forms;

namespace DevTool
{
    internal partial class LookupTargetInfo
    {
        #region TargetType_A
        /// <summary>
        /// Row of the A table. The default source type is kept apart from the C and assembler
        /// types, so a target can default to assembler and still accept C; the GTM row does this,
        /// defaulting to SourceAsmGtm with SourceC as its C type.
        /// </summary>
        private class TargetTypeInfo_A
        {
            readonly private UniversalFileType _defaultSourceFileType;
            readonly private CFiles _cSupported;
            readonly private UniversalFileType _cFileType;
            readonly private GasketTargetType _targetType;
            readonly private UniversalFileType _stateMachineFileType;
            readonly private UniversalFileType _asmFileType;

            public UniversalFileType DefaultSourceFileType
            {
                get { return _defaultSourceFileType; }
            }

            public bool IsCSupported
            {
                // Only CFiles.Yes counts as supported; any other value of the private enum reads
                // as false.
                get { return _cSupported == CFiles.Yes; }
            }

            public UniversalFileType C_FileType
            {
                get { return _cFileType; }
            }

            public GasketTargetType GetTargetType
            {
                get { return _targetType; }
            }

            /// <summary>
            /// Support is derived rather than stored: a target has state machines exactly when its
            /// state-machine file type is not Invalid. So the MC33816 row, with StateMachineSpd816,
            /// yields true, and the GTM row yields false.
            /// </summary>
            public bool IsStateMachineSupported
            {
                get { return GetStateMachineFileType != UniversalFileType.Invalid; }
            }

            public UniversalFileType GetStateMachineFileType
            {
                get { return _stateMachineFileType; }
            }

            public UniversalFileType GetAsmFileType
            {
                get { return _asmFileType; }
            }

            /// <summary>
            /// Arguments arrive in the same column order as Add_A. All fields are readonly, so a
            /// row cannot change after the static table setup creates it.
            /// </summary>
            public TargetTypeInfo_A(
                UniversalFileType defaultSourceFileType,
                 CFiles cSupported,
                 UniversalFileType cFileType,
                 GasketTargetType targetType,
                 UniversalFileType stateMachineFileType,
                 UniversalFileType asmFileType)
            {
                _targetType = targetType;
                _cSupported = cSupported;
                _defaultSourceFileType = defaultSourceFileType;
                _cFileType = cFileType;
                _asmFileType = asmFileType;
                _stateMachineFileType = stateMachineFileType;
            }
        }
        #endregion  // TargetType_A

        #region TargetType_B
        /// <summary>
        /// Row of the B table. The three Yes/No_ columns are stored as private enums and turned
        /// into bools by the properties below.
        /// </summary>
        private class TargetTypeInfo_B
        {
            readonly private InternalBuild _internalBuildSupported;
            readonly private Vector _vectorSupported;
            readonly private Elf _elfSupported;
            readonly private GasketTargetType _targetType;
            readonly private ProjectFile.NodeType _projectTargetNodeType;

            public bool IsInternalBuildSupported
            {
                get { return _internalBuildSupported == InternalBuild.Yes; }
            }

            public bool IsVectorSupported
            {
                get { return _vectorSupported == Vector.Yes; }
            }

            public bool IsElfSupported
            {
                get { return _elfSupported == Elf.Yes; }
            }

            public GasketTargetType GetTargetType
            {
                get { return _targetType; }
            }

            /// <summary>
            /// GetProjectTargetNodeType scans for this value to map a project node back to its
            /// target, and the first row with a matching node type wins.
            /// </summary>
            public ProjectFile.NodeType ProjectTargetNodeType
            {
                get { return _projectTargetNodeType; }
            }

            public TargetTypeInfo_B(
                InternalBuild internalBuildSupported,
                Vector vectorSupported,
                Elf elfSupported,
                GasketTargetType targetType,
                ProjectFile.NodeType projectTargetNodeType)
            {
                _internalBuildSupported = internalBuildSupported;
                _elfSupported = elfSupported;
                _vectorSupported = vectorSupported;
                _targetType = targetType;
                _projectTargetNodeType = projectTargetNodeType;
            }
        }
        #endregion // TargetType_B

        #region TargetType_C
        /// <summary>
        /// Row of the C table: two script file types plus three strings per target. The strings are
        /// the tag matched case-insensitively by GetTargetTypeFromTagStr, the name scripts use for
        /// their TGT_ declaration, and the resource file name of the script declarations header.
        /// </summary>
        private class TargetTypeInfo_C
        {
            readonly private GasketTargetType _targetType;
            readonly private StartupScript _startupScript;
            readonly private UniversalFileType _primaryScriptFileType;
            readonly private UniversalFileType _startupScriptFileType;
            readonly private string _targetTag;
            readonly private string _scriptTargetname;
            readonly private string _scriptDeclFileNameStr;

            public GasketTargetType GetTargetType
            {
                get { return _targetType; }
            }

            /// <summary>
            /// Only StartupScript.Yes reports support. The eTPU row sets No_ yet still names a
            /// startup script file type, so this flag and the file type answer different questions.
            /// </summary>
            public bool IsStartupScriptSupported
            {
                get { return _startupScript == StartupScript.Yes; }
            }

            public UniversalFileType PrimaryScriptFileType
            {
                get { return _primaryScriptFileType; }
            }

            public UniversalFileType StartupScriptFileType
            {
                get { return _startupScriptFileType; }
            }

            public string TargetTag
            {
                get { return _targetTag; }
            }

            public string ScriptTargetname
            {
                get { return _scriptTargetname; }
            }

            public string ScriptDeclFileNameStr
            {
                get { return _scriptDeclFileNameStr; }
            }

            /// <summary>
            /// Takes targetType first, whereas Add_C takes startupScript first and reorders the
            /// arguments before calling here.
            /// </summary>
            public TargetTypeInfo_C(
                GasketTargetType targetType,
                StartupScript startupScript,
                UniversalFileType primaryScriptFileType,
                UniversalFileType startupScriptFileType,
                string targetTag,
                string scriptTargetname,
                string scriptDeclFileNameStr)
            {
                _targetType = targetType;
                _startupScript = startupScript;
                _primaryScriptFileType = primaryScriptFileType;
                _startupScriptFileType = startupScriptFileType;
                _targetTag = targetTag;
                _scriptTargetname = scriptTargetname;
                _scriptDeclFileNameStr = scriptDeclFileNameStr;
            }
        }
        #endregion // TargetType_C

        #region TargetType_E
        /// <summary>
        /// Row of the E table holding build order, project node type and waveform tree image for
        /// one target.
        /// </summary>
        private class TargetTypeInfo_E
        {
            readonly private GasketTargetType _targetType;
            readonly private int _buildOrder;
            readonly private ProjectFile.NodeType _nodeType;
            readonly private WaveformTreeNodeImage _waveformTreeNodeImage;

            public GasketTargetType GetTargetType
            {
                get { return _targetType; }
            }
            /// <summary>
            /// Plain integer from the table: GTT_INVALID 0, GTT_SIM32 1, GTT_SIM_ETPU 2,
            /// GTT_MC33816 3, GTT_GTM 4.
            /// </summary>
            public int BuildOrder
            {
                get { return _buildOrder; }
            }
            public ProjectFile.NodeType NodeType
            {
                get { return _nodeType; }
            }
            public WaveformTreeNodeImage WaveformTreeNodeImage
            {
                get { return _waveformTreeNodeImage; }
            }
            public TargetTypeInfo_E(
                GasketTargetType targetType,
                int buildOrder,
                ProjectFile.NodeType nodeType,
                WaveformTreeNodeImage waveformTreeNodeImage)
            {
                _targetType = targetType;
                _buildOrder = buildOrder;
                _nodeType = nodeType;
                _waveformTreeNodeImage = waveformTreeNodeImage;
            }
        }
        #endregion // TargetType_E

        #region TargetType_F
        /// <summary>
        /// Row of the F table, holding only the GARVEVAN flag; only IsGarvevanSupported.Yes reads as true,
        /// and the eTPU and GTM rows are the ones set to Yes.
        /// </summary>
        private class TargetTypeInfo_F
        {
            readonly private GasketTargetType _targetType;
            readonly private IsGarvevanSupported _isGARVEVANSupported;

            public GasketTargetType GetTargetType
            {
                get { return _targetType; }
            }

            public bool IsGARVEVANSupported
            {
                get { return _isGARVEVANSupported == IsGarvevanSupported.Yes; }
            }

            public TargetTypeInfo_F(
                GasketTargetType targetType,
                IsGarvevanSupported isGARVEVANSupported)
            {
                _targetType = targetType;
                _isGARVEVANSupported = isGARVEVANSupported;
            }
        }
        #endregion // TargetType_F
    }
}

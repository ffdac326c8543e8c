/*
 * Builds five parallel per-target tables once in the static constructor and answers target
 * questions by indexing them with (int)targetType. Each table must therefore hold exactly one row
 * per GasketTargetType value, in the enum's numeric order, starting with GTT_INVALID.
 * RunInternalDiagnostics checks that invariant and the presence of each target's script
 * declarations resource, reporting any mismatch through Gasket.FatalBug. Most queries are a single
 * list index. The reverse lookups from node type or tag string scan a table and fall back to
 * GTT_INVALID, and the script declarations text is read from an embedded resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace DevTool
{
    internal partial class LookupTargetInfo
    {
        #region Locals
        /// <summary>
        /// Filled only by the Add_ helpers during the static constructor, and nothing removes rows.
        /// A row's index is therefore fixed by the order in which its Add_ call ran.
        /// </summary>
        private static List<TargetTypeInfo_A> _targetTypeInfoList_A = new List<TargetTypeInfo_A>();
        private static List<TargetTypeInfo_B> _targetTypeInfoList_B = new List<TargetTypeInfo_B>();
        private static List<TargetTypeInfo_C> _targetTypeInfoList_C = new List<TargetTypeInfo_C>();
        private static List<TargetTypeInfo_E> _targetTypeInfoList_E = new List<TargetTypeInfo_E>();
        private static List<TargetTypeInfo_F> _targetTypeInfoList_F = new List<TargetTypeInfo_F>();
        #endregion // Locals

        #region Init
        /// <summary>
        /// Runs once, before any static member is first used, so every lookup sees complete tables.
        /// Within each block the calls must follow GasketTargetType's numeric order, because a
        /// row's list index is its position here. Adding a target means adding one row to each of
        /// the five blocks at the same position.
        /// </summary>
        static LookupTargetInfo()
        {
            // **** LookupTargetType_A ****
            //
            //    UniversalFileType defaultSourceFileType,
            //    CFiles cSupported,
            //    UniversalFileType cFileType,
            //    GasketTargetType targetType,
            //    UniversalFileType stateMachineFileType,
            //    UniversalFileType asmFileType)

            Add_A(UniversalFileType.Invalid, CFiles.No_,  UniversalFileType.Invalid, GasketTargetType.GTT_INVALID,     UniversalFileType.Invalid,           UniversalFileType.Invalid);
            Add_A(UniversalFileType.SourceC, CFiles.Yes,  UniversalFileType.SourceC, GasketTargetType.GTT_SIM_ETPU,    UniversalFileType.StateMachineETpu,  UniversalFileType.SourceAsmETpu);
            Add_A(UniversalFileType.SourceC, CFiles.Yes,  UniversalFileType.SourceC, GasketTargetType.GTT_SIM32,       UniversalFileType.Invalid,           UniversalFileType.Invalid);
            // MC33816 has no C support, so its C file type is Invalid and its default source is
            // its assembler type.
            Add_A(UniversalFileType.SourceAsm816, CFiles.No_, UniversalFileType.Invalid,GasketTargetType.GTT_MC33816, UniversalFileType.StateMachineSpd816,  UniversalFileType.SourceAsm816);
            Add_A(UniversalFileType.SourceAsmGtm, CFiles.Yes, UniversalFileType.SourceC,GasketTargetType.GTT_GTM,      UniversalFileType.Invalid,           UniversalFileType.SourceAsmGtm);

            // **** LookupTargetType_B ****
            //
            //    InternalBuild internalBuildSupported,
            //    Vector vectorSupported,
            //    Elf elfSupported,
            //    GasketTargetType targetType,
            //    ProjectFile.NodeType  projectTargetNodeType

            Add_B(InternalBuild.No_, Vector.No_,  Elf.No_,  GasketTargetType.GTT_INVALID,     ProjectFile.NodeType.Invalid);
            Add_B(InternalBuild.Yes, Vector.Yes,  Elf.Yes,  GasketTargetType.GTT_SIM_ETPU,    ProjectFile.NodeType.TargetETpu);
            Add_B(InternalBuild.Yes, Vector.No_,  Elf.Yes,  GasketTargetType.GTT_SIM32,       ProjectFile.NodeType.TargetSim32);
            Add_B(InternalBuild.Yes, Vector.Yes,  Elf.Yes,  GasketTargetType.GTT_MC33816,     ProjectFile.NodeType.TargetMc33816);
            Add_B(InternalBuild.Yes, Vector.Yes,  Elf.Yes,  GasketTargetType.GTT_GTM,         ProjectFile.NodeType.TargetGtm);

            // **** LookupTargetType_C ****
            //
            // StartupScript startupScript,
            // GasketTargetType targetType,
            // UniversalFileType primaryScriptFileType,
            // UniversalFileType startupScriptFileType,
            // string targetTag,
            // string scriptTargetname,
            // string scriptDeclFileNameStr",
            Add_C(StartupScript.No_,  GasketTargetType.GTT_INVALID,     UniversalFileType.Invalid,              UniversalFileType.Invalid,                 "",      "",             "");
            // eTPU is the one real target marked StartupScript.No_. IsStartupScriptSupported
            // therefore returns false for it, while GetStartupScriptFileType still returns
            // StartupScriptETpu.
            Add_C(StartupScript.No_,  GasketTargetType.GTT_SIM_ETPU,    UniversalFileType.PrimaryScriptETpu,    UniversalFileType.StartupScriptETpu,       "eTpu",  "ETPU_SIM",     "ScriptDecls_ETPU_SIM.h");
            Add_C(StartupScript.Yes,  GasketTargetType.GTT_SIM32,       UniversalFileType.PrimaryScriptCpu32,   UniversalFileType.StartupScriptCpu32,      "Cpu32", "SIM32",        "ScriptDecls_SIM32.h");
            Add_C(StartupScript.Yes,  GasketTargetType.GTT_MC33816,     UniversalFileType.PrimaryScriptMc33816, UniversalFileType.StartupScriptMc33816,    "Mc33816","MC33816",     "ScriptDecls_MC33816.h");
            Add_C(StartupScript.Yes,  GasketTargetType.GTT_GTM,         UniversalFileType.PrimaryScriptGtm,     UniversalFileType.StartupScriptMc33816,    "Gtm",   "GTM",          "ScriptDecls_GTM.h");


            // **** LookupTargetType_E ****
            //
            // GasketTargetType targetType,
            // int buildOrder,
            // ProjectFile.NodeType  type
            Add_E(GasketTargetType.GTT_INVALID,     0, ProjectFile.NodeType.Invalid,         WaveformTreeNodeImage.Invalid);
            // Build order does not follow table order: GTT_SIM32 gets 1 and GTT_SIM_ETPU gets 2,
            // although the eTPU row comes first.
            Add_E(GasketTargetType.GTT_SIM_ETPU,    2, ProjectFile.NodeType.TargetETpu,      WaveformTreeNodeImage.TargetETpu);
            Add_E(GasketTargetType.GTT_SIM32,       1, ProjectFile.NodeType.TargetSim32,     WaveformTreeNodeImage.TargetCpu32);
            Add_E(GasketTargetType.GTT_MC33816,     3, ProjectFile.NodeType.TargetMc33816,   WaveformTreeNodeImage.TargetMc33816);
            Add_E(GasketTargetType.GTT_GTM,         4, ProjectFile.NodeType.TargetGtm,       WaveformTreeNodeImage.TargetGtm);

            // **** LookupTargetType_F ****
            //
            //    GasketTargetType targetType,
            //    IsGarvevanSupported isGARVEVANSupported
            Add_F(GasketTargetType.GTT_INVALID,     IsGarvevanSupported.No);
            Add_F(GasketTargetType.GTT_SIM_ETPU,    IsGarvevanSupported.Yes);
            Add_F(GasketTargetType.GTT_SIM32,       IsGarvevanSupported.No);
            Add_F(GasketTargetType.GTT_MC33816,     IsGarvevanSupported.No);
            Add_F(GasketTargetType.GTT_GTM,         IsGarvevanSupported.Yes);
        }
        #endregion// Init
        /// <summary>
        /// Verify tables and report a fatal bug for missing or inconsistent pieces
        /// </summary>
        public static void RunInternalDiagnostics()
        {
            int count = 0;
            // Enum.GetValues yields the values sorted by numeric value, so the loop visits indexes
            // in the order the tables were filled, and count ends as the number of enum members.
            // Each target except GTT_INVALID must also yield declarations text that
            // AshUtil.IsValidStr accepts; GetScriptDeclarationsStr returns empty text when its
            // resource cannot be read.
            foreach(GasketTargetType targetType in Enum.GetValues(typeof(GasketTargetType)))
            {
                // Does this target have enough text to pass to the reader?
                if (!AshUtil.IsValidStr(GetScriptDeclarationsStr(targetType)) && targetType != GasketTargetType.GTT_INVALID)
                    Gasket.FatalBug("LookupTargetType(), unable to read the script reader: " + targetType.ToString());

                // has it been inserted into the tables in the correct order?
                try
                {
                    // Indexing throws if a table is shorter than the enum, and the catch below
                    // reports that case as missing. When the row exists but names another target,
                    // the row order is wrong.
                    if (_targetTypeInfoList_A[(int)targetType].GetTargetType != targetType)
                        Gasket.FatalBug("Out of order target type info, LookupTargetType_A():" + targetType.ToString());

                    if (_targetTypeInfoList_B[(int)targetType].GetTargetType != targetType)
                        Gasket.FatalBug("Out of order target type info, LookupTargetType_B():" + targetType.ToString());

                    if (_targetTypeInfoList_C[(int)targetType].GetTargetType != targetType)
                        Gasket.FatalBug("Out of order target type info, LookupTargetType_C():" + targetType.ToString());

                    if (_targetTypeInfoList_E[(int)targetType].GetTargetType != targetType)
                        Gasket.FatalBug("Out of order target type info, LookupTargetType_E():" + targetType.ToString());

                    if (_targetTypeInfoList_F[(int)targetType].GetTargetType != targetType)
                        Gasket.FatalBug("Out of order target type info, LookupTargetType_F():" + targetType.ToString());
                }
                catch
                {
                    // Catches any exception from the five index operations for this target. The
                    // checks after the one that threw are skipped, so only the first short table
                    // is reported.
                    Gasket.FatalBug("Missing target type info, LookupTargetType():" + targetType.ToString());
                }

                // Counts every enum member, including GTT_INVALID, so count equals the number of
                // rows each table must have.
                count++;
            }

            // Is the table the same size as the enum?
            if (count != _targetTypeInfoList_A.Count)
                Gasket.FatalBug("Extra target type info A, LookupTargetType()");

            // The loop only proves each table is long enough. These Count comparisons catch rows
            // beyond the last enum value, e.g. a sixth Add_B row when the enum has five members.
            if (count != _targetTypeInfoList_B.Count)
                Gasket.FatalBug("Extra target type info B, LookupTargetType()");

            if (count != _targetTypeInfoList_C.Count)
                Gasket.FatalBug("Extra target type info C, LookupTargetType()");

            if (count != _targetTypeInfoList_E.Count)
                Gasket.FatalBug("Extra target type info E, LookupTargetType()");

            if (count != _targetTypeInfoList_F.Count)
                Gasket.FatalBug("Extra target type info F, LookupTargetType()");
        }

        #region TargetType_B
        public static bool IsInternalBuildSupported(GasketTargetType targetType)
        {
            // As with every indexed lookup here, a targetType outside the table range makes the
            // List indexer throw ArgumentOutOfRangeException, and nothing in these methods catches
            // it.
            return _targetTypeInfoList_B[(int)targetType].IsInternalBuildSupported;
        }

        // UniversalFileType is in case we need to add more criteria other than switching on target alone
        public static bool IsElfSupported(GasketTargetType targetType, UniversalFileType fileType)
        {
            // The answer comes from the B table alone; fileType takes no part in it.
            return _targetTypeInfoList_B[(int)targetType].IsElfSupported;
        }

        // UniversalFileType is in case we need to add more criteria other than switching on target alone
        public static bool IsByteCraftCodSupported(GasketTargetType targetType, UniversalFileType fileType)
        {
            // Decided by a fixed pair, not a table: true only for GTT_SIM_ETPU together with
            // ExternalBuildExe. The same target with any other file type gives false.
            return (targetType == GasketTargetType.GTT_SIM_ETPU && fileType == UniversalFileType.ExternalBuildExe);
        }

        // UniversalFileType is in case we need to add more criteria other than switching on target alone
        public static bool IsCoffSupported(GasketTargetType targetType, UniversalFileType fileType)
        {
            // True only for GTT_SIM32 with ExternalBuildExe.
            return (targetType == GasketTargetType.GTT_SIM32 && fileType == UniversalFileType.ExternalBuildExe);
        }

        // UniversalFileType is in case we need to add more criteria other than switching on target alone
        public static bool IsGtmAsmLogSupported(GasketTargetType targetType, UniversalFileType fileType)
        {
            // True only for GTT_GTM with ExternalBuildExe.
            return (targetType == GasketTargetType.GTT_GTM && fileType == UniversalFileType.ExternalBuildExe);
        }
        #endregion // TargetType_B

        #region TargetType_A
        public static bool IsCSupported(GasketTargetType targetType)
        {
            return _targetTypeInfoList_A[(int)targetType].IsCSupported;
        }

        public static bool IsAsmSupported(GasketTargetType targetType)
        {
            // Assembler support is inferred from the A row's assembler type not being Invalid;
            // GTT_SIM32 is the one real target that yields false.
            return _targetTypeInfoList_A[(int)targetType].GetAsmFileType != UniversalFileType.Invalid;
        }

        public static bool IsStateMachineSupported(GasketTargetType targetType)
        {
            return _targetTypeInfoList_A[(int)targetType].IsStateMachineSupported;
        }

        public static UniversalFileType GetCFileType(GasketTargetType targetType)
        {
            // Derived from the C flag rather than read from the A row's C file type column: a
            // supported target always gets SourceC, and every other target gets Invalid.
            if (IsCSupported(targetType))
                return UniversalFileType.SourceC;
            else
                return UniversalFileType.Invalid;
        }
        #endregion // TargetType_A

        #region TargetType_C
        public static bool IsVectorSupported(GasketTargetType targetType)
        {
            return _targetTypeInfoList_B[(int)targetType].IsVectorSupported;
        }

        public static GasketTargetType GetProjectTargetNodeType(ProjectFile.NodeType nodeType)
        {
            // Linear scan in which the first matching row wins, e.g. NodeType.TargetMc33816
            // returns GTT_MC33816. A node type found in no row falls through to GTT_INVALID.
            foreach (TargetTypeInfo_B info in _targetTypeInfoList_B)
            {
                if(nodeType == info.ProjectTargetNodeType)
                    return info.GetTargetType;
            }
            return GasketTargetType.GTT_INVALID;
        }

        public static string GetTargetTagStr(GasketTargetType targetType)
        {
            return _targetTypeInfoList_C[(int)targetType].TargetTag;
        }

        public static GasketTargetType GetTargetTypeFromTagStr(string tagStr)
        {
            // Compares through AshUtil.StrEqualsCaseIgnore, e.g. "GTM" matches the row tagged
            // "Gtm" and returns GTT_GTM. When no row matches, the result is GTT_INVALID.
            foreach (TargetTypeInfo_C info in _targetTypeInfoList_C)
            {
                if (AshUtil.StrEqualsCaseIgnore(tagStr, info.TargetTag))
                    return info.GetTargetType;
            }
            return GasketTargetType.GTT_INVALID;
        }

        #endregion // TargetType_C

        #region TargetType_C_Assets
        /// <summary>
        /// Script Readers need a name for a TGT_ declaration, this returns that name.
        /// </summary>
        public static string GetScriptTargetNameStr(GasketTargetType targetType)
        {
            // The name scripts use in their TGT_ declaration, e.g. "MC33816" for GTT_MC33816.
            return _targetTypeInfoList_C[(int)targetType].ScriptTargetname;
        }

        /// <summary>
        /// Script Reader need a c/h pair of ScriptDeclarations, this returns the H file.
        /// The file contains declaration of the reader's TGT_ value.
        /// </summary>
        public static string GetScriptDeclarationsStr(GasketTargetType targetType)
        {
            // Starts empty, so any failure below returns empty text; RunInternalDiagnostics
            // reports that for every target except GTT_INVALID.
            string scriptText = "";

            try
            {
                // Read the resource
                TargetTypeInfo_C info = _targetTypeInfoList_C[(int)targetType];
                // The resource name is the namespace and folder prefix plus the row's file name,
                // e.g. "DevTool.Samples.ScriptDecls_GTM.h" for GTT_GTM.
                string resPath = "DevTool.Samples." + info.ScriptDeclFileNameStr;
                // GetManifestResourceStream returns null for an unknown name, and StreamReader
                // throws on a null stream, so a missing resource lands in the empty catch below.
                System.IO.StreamReader sr = new System.IO.StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resPath));
                scriptText = sr.ReadToEnd();
                sr.Close();
            }
            catch
            { }

            return scriptText;
        }
        #endregion // TargetType_C_Assets

        #region TargetType_A
        /// <summary>
        /// Returns the default assembler file type created by a new project
        /// </summary>
        public static UniversalFileType GetDefaultAsmFileType(GasketTargetType targetType)
        {
            // Returns Invalid for targets without an assembler, such as GTT_SIM32; IsAsmSupported
            // tests exactly this value.
            return _targetTypeInfoList_A[(int)targetType].GetAsmFileType;
        }

        /// <summary>
        /// Returns the default C file type created by a new project
        /// </summary>
        public static UniversalFileType GetDefaultCFileType(GasketTargetType targetType)
        {
            return _targetTypeInfoList_A[(int)targetType].C_FileType;
        }

        public static UniversalFileType GetDefaultSourceFileType(GasketTargetType targetType)
        {
            // GTT_MC33816 and GTT_GTM default to their assembler types, while GTT_SIM_ETPU and
            // GTT_SIM32 default to SourceC.
            return _targetTypeInfoList_A[(int)targetType].DefaultSourceFileType;
        }

        /// <summary>
        /// Returns the state machine file type
        /// </summary>
        public static UniversalFileType GetStateMachineFileType(GasketTargetType targetType)
        {
            // Returns Invalid when the target has no state machines; IsStateMachineSupported is
            // true exactly when this value is not Invalid.
            return _targetTypeInfoList_A[(int)targetType].GetStateMachineFileType;
        }

        #endregion // TargetType_A

        #region TargetType_C_2
        /// <summary>
        /// Returns the script file type for the primary script, can be Invalid
        /// </summary>
        public static UniversalFileType GetPrimaryScriptFileType(GasketTargetType targetType)
        {
            return _targetTypeInfoList_C[(int)targetType].PrimaryScriptFileType;
        }

        /// <summary>
        /// Returns the script file type for the startup script, can be Invalid
        /// </summary>
        public static UniversalFileType GetStartupScriptFileType(GasketTargetType targetType)
        {
            return _targetTypeInfoList_C[(int)targetType].StartupScriptFileType;
        }

        /// <summary>
        /// Startup script is optional.
        /// </summary>
        public static bool IsStartupScriptSupported(GasketTargetType targetType)
        {
            return _targetTypeInfoList_C[(int)targetType].IsStartupScriptSupported;
        }
        #endregion // TargetType_C_2

        #region TargetType_B_2
        /// <summary>
        /// Returns the vector file type
        /// </summary>
        public static UniversalFileType GetVectorFileType(GasketTargetType targetType)
        {
            // Returns UniversalFileType.Vector for every target, including those where
            // IsVectorSupported is false, so support has to be checked separately.
            return UniversalFileType.Vector;
        }

        #endregion // TargetType_B_2

        #region TargetType_E
        /// <summary>
        /// Core build order (not all cores support GARVEVAN)
        /// </summary>
        public static int GetEnabledCompileOrder(GasketTargetType targetType)
        {
            // Read straight from the E table, e.g. 4 for GTT_GTM.
            return _targetTypeInfoList_E[(int)targetType].BuildOrder;
        }

        /// <summary>
        /// Target node type
        /// </summary>
        public static ProjectFile.NodeType GetProjectNodeType(GasketTargetType targetType)
        {
            return _targetTypeInfoList_E[(int)targetType].NodeType;
        }

        /// <summary>
        /// Waveform tree node image
        /// </summary>
        public static WaveformTreeNodeImage GetWaveformTreeNodeImage(GasketTargetType targetType)
        {
            return _targetTypeInfoList_E[(int)targetType].WaveformTreeNodeImage;
        }

        #endregion// TargetType_E

        #region TargetType_F
        public static bool IsGARVEVANSupported(GasketTargetType targetType)
        {
            // True only where the F row is Yes, which with the present rows means GTT_SIM_ETPU and
            // GTT_GTM.
            return _targetTypeInfoList_F[(int)targetType].IsGARVEVANSupported;
        }
        #endregion // TargetType_F

        /// <summary>
        /// Returns true is this is one of the ProjectTargetNode types.
        /// </summary>
        public static bool IsTargetNode(ProjectFile.NodeType type)
        {
            bool found = false;
            // Scans every E row without stopping early, so found ends true when any row's node
            // type equals type.
            foreach (TargetTypeInfo_E info in _targetTypeInfoList_E)
            {
                if (info.NodeType == type)
                    found = true;
            }

            return found;
        }

        #region TargetType_A
        /// <summary>
        /// Each column gets its own Yes/No_ enum, so a row's flags read as named values, and a flag
        /// passed in the wrong column position will not compile.
        /// </summary>
        private enum CFiles
        {
            Yes,
            No_
        }

        private static void Add_A(
            UniversalFileType defaultSourceFileType,
            CFiles cSupported,
            UniversalFileType cFileType,
            GasketTargetType targetType,
            UniversalFileType stateMachineFileType,
            UniversalFileType asmFileType)
        {
            // Appends, so the new row's index equals the number of earlier Add_A calls.
            _targetTypeInfoList_A.Add(new TargetTypeInfo_A(
                defaultSourceFileType, cSupported, cFileType, targetType, stateMachineFileType, asmFileType));
        }

        #endregion // TargetType_A

        #region TargetType_B
        private enum InternalBuild
        {
            Yes,
            No_
        }

        private enum Vector
        {
            Yes,
            No_
        }

        private enum Elf
        {
            Yes,
            No_
        }

        private static void Add_B(
            InternalBuild internalBuildSupported, 
            Vector vectorSupported,
            Elf elfSupported,
            GasketTargetType targetType,
            ProjectFile.NodeType projectTargetNodeType)
        {
            // Appends to the B table; the row's index is its position among the Add_B calls.
            _targetTypeInfoList_B.Add(new TargetTypeInfo_B(
                internalBuildSupported, vectorSupported, elfSupported, targetType, projectTargetNodeType));
        }
        #endregion // TargetType_B

        #region TargetType_C
        private enum StartupScript
        {
            Yes,
            No_
        }

        static private void Add_C(
            StartupScript startupScript,
            GasketTargetType targetType,
            UniversalFileType primaryScriptFileType,
            UniversalFileType startupScriptFileType,
            string targetTag, 
            string scriptTargetname, 
            string scriptDeclFileNameStr)
        {
            // Reorders the arguments into the constructor's order, which puts targetType first.
            _targetTypeInfoList_C.Add(new TargetTypeInfo_C(
                targetType, startupScript, primaryScriptFileType, startupScriptFileType, targetTag, scriptTargetname, scriptDeclFileNameStr));
        }
        #endregion // TargetType_C 

        #region TargetType_E
        static private void Add_E(
            GasketTargetType targetType,
            int buildOrder,
            ProjectFile.NodeType nodeType,
            WaveformTreeNodeImage waveformTreeNodeImage)
        {
            // Appends to the E table in call order, so the row's index is its position among the
            // Add_E calls.
            _targetTypeInfoList_E.Add(
                new TargetTypeInfo_E(targetType, buildOrder, nodeType, waveformTreeNodeImage));
        }
        #endregion // TargetType_E 

        #region TargetType_F
        static private void Add_F(
            GasketTargetType targetType,
            IsGarvevanSupported isGARVEVANSupported)
        {
            // Appends to the F table in call order, which RunInternalDiagnostics checks against
            // the enum.
            _targetTypeInfoList_F.Add(new TargetTypeInfo_F(targetType, isGARVEVANSupported));
        }

        #endregion TargetType_F
    }
}

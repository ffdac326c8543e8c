/*
 * Holds two static tables describing every build tool and answers queries against them. Table A
 * ties each tool to its category, target and source file type. It is searched to pick the tool for
 * a file on a target, or the file type for a tool. Table B holds each tool's tree icon,
 * descriptions and stage name. The static constructor fills both tables once, in BuildTool enum
 * order, so a row's position is its key and most getters index straight by the tool's integer
 * value. Before any lookup runs, the constructor checks table A's order and that its file type and
 * target pairs are unique.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    // LookupBuildToolInfo -- This class Primarily enables the ability to look-up various details about a BuildTool
    // This class has been divided into 'section A' and 'section B' in order to facilatate having all the data
    // visible at once side-by-side and also to facilitate an easier-to-read Constructor.
    class LookupBuildToolInfo
    {
        /// <summary>
        /// Row n must describe the BuildTool whose integer value is n; the static constructor stops
        /// with a FatalBug if any row breaks this.
        /// </summary>
        static private List<BuildToolInfo_A> _buildToolsList_A;
        /// <summary>
        /// Indexed the same way as table A, so the Add_B calls must also follow BuildTool enum
        /// order, one row per tool.
        /// </summary>
        static private List<BuildToolInfo_B> _buildToolsList_B;

        // This class is named after one of it's members, and thus LookupBuildToolInfo.BuildToolInfo_A.BuildTool will be a bit confusing, but unfortunatly it is hard to escape
        public class BuildToolInfo_A
        {
            private BuildTool _buildTool;
            private BuildToolType _buildToolType;
            private UniversalFileType _fileType;
            private GasketTargetType _targetType;
            public BuildTool GetBuildTool { get { return _buildTool; } }
            /// <summary>
            /// Only the ASM_, CC__ and SMC_ rows set one of these three flags; LINK and None rows
            /// report false for all of them.
            /// </summary>
            public bool Assemble { get { return _buildToolType == BuildToolType.ASM_; } }
            public bool Compile { get { return _buildToolType == BuildToolType.CC__; } }
            public bool StateMachine { get { return _buildToolType == BuildToolType.SMC_; } }
            public UniversalFileType GetFileType { get { return _fileType; } }
            public GasketTargetType GetTargetType { get { return _targetType; } }
            public BuildToolInfo_A(BuildToolType buildToolType, BuildTool buildTool, GasketTargetType targetType, UniversalFileType fileType)
            {
                _buildToolType = buildToolType;
                _buildTool = buildTool;
                _targetType = targetType;
                _fileType = fileType;
            }

            public override string ToString()
            {
                return "Tool=" + _buildTool.ToString() + ",  Type=" + _buildToolType.ToString()
                + ",  Target=" + _targetType.ToString() + ",  FileType=" + _fileType.ToString();
            }

        }

        // This class is named after one of it's members, and thus LookupBuildToolInfo.BuildToolInfo_A.BuildTool will be a bit confusing, but unfortunatly it is hard to escape
        public class BuildToolInfo_B
        {
            private BuildTool _buildTool;
            /// <summary>
            /// GetImageIndex returns this as its integer value.
            /// </summary>
            private ProjectFile.NodeImage _imageIndex;
            private string _shortDescription;
            private string _longDescription;
            private string _stageName;
            public BuildTool GetBuildTool { get { return _buildTool; } }
            public ProjectFile.NodeImage ImageIndex { get { return _imageIndex; } }
            public string ShortDescription { get { return _shortDescription; } }
            public string LongDescription { get { return _longDescription; } }
            public string StageName { get { return _stageName; } }

            public BuildToolInfo_B(BuildTool buildTool, ProjectFile.NodeImage imageIndex, string shortDescription, string longDescription, string stageName)
            {
                _buildTool = buildTool;
                _imageIndex = imageIndex;
                _stageName = stageName;
                _shortDescription = shortDescription;
                _longDescription = longDescription;
            }
        }

        // BuildToolType -- A category of build tools, subdivided (cantoned?) by target and file type.
        public enum BuildToolType { ASM_, CC__, SMC_, LINK, None };

        /// <summary>
        /// Runs once, before the class is first used, so every static getter sees both tables
        /// already filled and checked.
        /// </summary>
        static LookupBuildToolInfo()
        {
            _buildToolsList_A = new List<BuildToolInfo_A>();
            _buildToolsList_B = new List<BuildToolInfo_B>();

            // The Invalid row must come first and the None row last, so that each sits at its own
            // enum value; both use the Invalid file type and target.
            Add_A(BuildToolType.None, BuildTool.Invalid, GasketTargetType.GTT_INVALID, UniversalFileType.Invalid);

            Add_A(BuildToolType.ASM_, BuildTool.ETEC_ASM, GasketTargetType.GTT_SIM_ETPU, UniversalFileType.SourceAsmETpu);
            Add_A(BuildToolType.ASM_, BuildTool.ASM816, GasketTargetType.GTT_MC33816, UniversalFileType.SourceAsm816);
            Add_A(BuildToolType.ASM_, BuildTool.ASM_GTM, GasketTargetType.GTT_GTM, UniversalFileType.SourceAsmGtm);

            // A file type can serve several targets: SourceC appears here for ETEC_CC and again
            // for GNU_CC_CPU32, and only the target tells them apart.
            Add_A(BuildToolType.CC__, BuildTool.ETEC_CC, GasketTargetType.GTT_SIM_ETPU, UniversalFileType.SourceC);

            Add_A(BuildToolType.SMC_, BuildTool.SMC_ETPU, GasketTargetType.GTT_SIM_ETPU, UniversalFileType.StateMachineETpu);
            Add_A(BuildToolType.SMC_, BuildTool.SMC_SPD816, GasketTargetType.GTT_MC33816, UniversalFileType.StateMachineSpd816);

            Add_A(BuildToolType.LINK, BuildTool.ETEC_LINK, GasketTargetType.GTT_SIM_ETPU, UniversalFileType.InternalBuildExe);

            Add_A(BuildToolType.ASM_, BuildTool.GNU_AS_CPU32, GasketTargetType.GTT_SIM32, UniversalFileType.SourceAsmCpu32);
            Add_A(BuildToolType.CC__, BuildTool.GNU_CC_CPU32, GasketTargetType.GTT_SIM32, UniversalFileType.SourceC);
            Add_A(BuildToolType.LINK, BuildTool.GNU_LD_CPU32, GasketTargetType.GTT_SIM32, UniversalFileType.InternalBuildExe);

            Add_A(BuildToolType.None, BuildTool.None, GasketTargetType.GTT_INVALID, UniversalFileType.Invalid);

            Add_B(BuildTool.Invalid, ProjectFile.NodeImage.VectorAlert, "ShortDescription", "LongDescription", "StageName");
            Add_B(BuildTool.ETEC_ASM, ProjectFile.NodeImage.SourceAsm, "Asm", "ETEC Assembly", "Assemble");
            Add_B(BuildTool.ASM816, ProjectFile.NodeImage.SourceAsm, "Asm", "MC33816 Assembly", "Assemble");
            Add_B(BuildTool.ASM_GTM, ProjectFile.NodeImage.SourceAsm, "Asm", "GTM Assembly", "Assemble");
            Add_B(BuildTool.ETEC_CC, ProjectFile.NodeImage.SourceC, "CC", "ETEC Compile", "Compile");
            Add_B(BuildTool.SMC_ETPU, ProjectFile.NodeImage.SourceState, "SMC", "ETPU State Machine", "SMC Compile");
            Add_B(BuildTool.SMC_SPD816, ProjectFile.NodeImage.SourceState, "SMC", "MC33816 State Machine", "SMC Compile");
            Add_B(BuildTool.ETEC_LINK, ProjectFile.NodeImage.LinkAlert, "Link", "MC33816 Link", "Link");
            Add_B(BuildTool.GNU_AS_CPU32, ProjectFile.NodeImage.SourceAsm, "Asm", "GNU CPU32 Assembly", "Assemble");
            Add_B(BuildTool.GNU_CC_CPU32, ProjectFile.NodeImage.SourceC, "CC", "GNU CPU32 Compile", "Compile");
            Add_B(BuildTool.GNU_LD_CPU32, ProjectFile.NodeImage.LinkAlert, "Link", "GNU CPU32 Link", "Link");
            // The None row has empty strings, so asking for BuildTool.None's descriptions or stage
            // name gives empty text rather than an out-of-range index.
            Add_B(BuildTool.None, ProjectFile.NodeImage.FileText, "", "", "");


            // Sanity check
            // For each of the build tools types make sure these exists an entry and that the index is the same as they type.
            int i = 0;
            // Enum.GetValues returns the values sorted by value, so i and b advance together, and
            // entry i must carry tool i.
            foreach (BuildTool b in Enum.GetValues(typeof(BuildTool)))
            {
                BuildToolInfo_A entry = _buildToolsList_A[i];
                if ((int)entry.GetBuildTool != i)
                    Gasket.FatalBug("Out of order entry from table 'LookupBuildToolInfo::<>_buildTools " + b.ToString());
                // The reverse lookup must give back the same tool, which shows no two rows share a
                // file type and target. Row 0 (Invalid) is exempt because its pair also matches
                // the None row, and the last match wins, so the lookup returns None for it. The
                // None row's lookup returns None and passes.
                if ((LookupBuildToolInfo.GetBuildToolFromFileTypeAndTarget(entry.GetFileType, entry.GetTargetType) != b) && ((int)b != 0))
                    Gasket.FatalBug("non-unique 'build tool'/'file type'/'target type' found, LookupBuildToolInfo(); " + b.ToString());
                i++;
            }
            // Catches rows past the last enum value, which the loop never visits.
            if (i != _buildToolsList_A.Count)
                Gasket.FatalBug("Extra entries in table 'LookupBuildToolInfo::<>_buildTools");
        }

        /// <summary>
        /// Scans every row and keeps the last match, so when two rows share a pair the later one
        /// wins. Example: SourceC with GTT_SIM32 gives GNU_CC_CPU32, and with GTT_SIM_ETPU gives
        /// ETEC_CC; an unmatched pair gives None.
        /// </summary>
        public static BuildTool GetBuildToolFromFileTypeAndTarget(UniversalFileType fileType, GasketTargetType targetType)
        {
            BuildTool buildTool = BuildTool.None;

            foreach (BuildToolInfo_A boz in _buildToolsList_A)
                if (fileType == boz.GetFileType && targetType == boz.GetTargetType)
                    buildTool = boz.GetBuildTool;

            // A 0 result, which the table check makes BuildTool.Invalid, is reported as None, so
            // callers see a single value for no tool.
            if (buildTool == 0)
                buildTool = BuildTool.None;

            return buildTool;
        }

        /// <summary>
        /// Works the other way from the search above: it keeps the last row matching both target
        /// and tool, or Invalid when none does. Example: GTT_MC33816 with SMC_SPD816 gives
        /// StateMachineSpd816.
        /// </summary>
        public static UniversalFileType GetFileTypeFromTargetAndBuildTool(GasketTargetType targetType, BuildTool buildTool)
        {
            UniversalFileType fileType = UniversalFileType.Invalid;

            foreach (BuildToolInfo_A boz in _buildToolsList_A)
                if (targetType == boz.GetTargetType && buildTool == boz.GetBuildTool)
                    fileType = boz.GetFileType;

            return fileType;
        }

        /// <summary>
        /// Indexes table A directly by the tool's value, relying on the order the constructor
        /// checked; a value past the table's end makes List throw ArgumentOutOfRangeException.
        /// </summary>
        public static bool IsBuildStateMachine(BuildTool buildTool)
        {
            return _buildToolsList_A[(int)buildTool].StateMachine;
        }

        public static bool IsAssembler(BuildTool buildTool)
        {
            return _buildToolsList_A[(int)buildTool].Assemble;
        }

        public static bool IsBuildETpuEtec(BuildTool buildTool)         // For ETPU2+ these are the original Asm, CC, and Link routines avalable from the ETPU Compiler package.
        {
            switch (buildTool)
            {
                case BuildTool.ETEC_ASM:
                case BuildTool.ETEC_CC:
                case BuildTool.ETEC_LINK:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Matches only the three GNU CPU32 tools, whose rows all use target GTT_SIM32.
        /// </summary>
        public static bool IsBuildGnuCpu32(BuildTool buildTool)
        {
            switch (buildTool)
            {
                case BuildTool.GNU_AS_CPU32:
                case BuildTool.GNU_CC_CPU32:
                case BuildTool.GNU_LD_CPU32:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsBuildMc33816Asm(BuildTool buildTool)
        {
            if (buildTool == BuildTool.ASM816)
                return true;
            return false;
        }

        /// <summary>
        /// Accepts both MC33816 tools, the assembler and the SPD816 state machine compiler, while
        /// IsBuildMc33816Asm accepts only the assembler.
        /// </summary>
        public static bool IsAnyMc33816(BuildTool buildTool)
        {
            if (buildTool == BuildTool.ASM816 || buildTool == BuildTool.SMC_SPD816)
                return true;
            return false;
        }

        /// <summary>
        /// Reads table B by the tool's value and hands back the NodeImage as a plain int.
        /// </summary>
        public static int GetImageIndex(BuildTool buildTool)
        {
            return (int)_buildToolsList_B[(int)buildTool].ImageIndex;
        }

        public static string GetShortDescription(BuildTool buildTool)
        {
            return _buildToolsList_B[(int)buildTool].ShortDescription;
        }

        public static string GetLongDescription(BuildTool buildTool)
        {
            return _buildToolsList_B[(int)buildTool].LongDescription;
        }

        /// <summary>
        /// Several tools share a stage name: all three assemblers give "Assemble", and both state
        /// machine compilers give "SMC Compile".
        /// </summary>
        public static string GetBuildStageName(BuildTool buildTool)
        {
            return _buildToolsList_B[(int)buildTool].StageName;
        }



        /// <summary>
        /// Appends in call order; a row's position comes only from that order, never from the tool
        /// passed in.
        /// </summary>
        static private void Add_A(BuildToolType buildToolType, BuildTool buildTool, GasketTargetType targetType, UniversalFileType fileType)
        {
            _buildToolsList_A.Add(new BuildToolInfo_A(buildToolType, buildTool, targetType, fileType));
        }

        static private void Add_B(BuildTool buildTool, ProjectFile.NodeImage imageIndex, string shortDescription, string longDescription, string stageName)
        {
            _buildToolsList_B.Add(new BuildToolInfo_B(buildTool, imageIndex, shortDescription, longDescription, stageName));
        }
    }

}

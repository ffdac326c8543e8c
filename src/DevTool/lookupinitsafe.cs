/*
 * Turns file names into file types and build tools with static, stateless lookups. Each method
 * looks only at the extension, lower-cased with the invariant culture, or at the type it is given.
 * Callers can use them at any time, without any table being set up first. A name is typed by
 * GetFileType, and the type is then sorted by the Is... predicates or mapped to a build tool by
 * GetBuildToolFromFileType.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    class LookupInitSafe
    {
        public static UniversalFileType GetFileType(FileName fileName)
        {
            // Lower-casing with the invariant culture makes MAIN.C and main.c both match "c",
            // whatever the user's locale.
            string extensionString = fileName.Extension.ToLower(System.Globalization.CultureInfo.InvariantCulture);

            switch (extensionString)
            {
                // Several extensions may share one type, and each project extension gives its own project type.
                case "etpuideproj": return UniversalFileType.ProjectETpu;
                case "fullsysideproj": return UniversalFileType.ProjectFullSys;
                case "spd816ideproj": return UniversalFileType.ProjectMc33816;
                case "cpu32ideproj": return UniversalFileType.ProjectCpu32;
                case "elf": return UniversalFileType.InternalBuildExe;
                case "cod": return UniversalFileType.ExternalBuildExe;
                case "mtdtbuild": return UniversalFileType.MtdtBuild;
                case "bat": return UniversalFileType.ConsoleBat;
                case "etpucommand": return UniversalFileType.PrimaryScriptETpu;
                case "cpu32command": return UniversalFileType.PrimaryScriptCpu32;
                case "spd816command": return UniversalFileType.PrimaryScriptMc33816;
                case "vector": return UniversalFileType.Vector;
                case "smc": return UniversalFileType.StateMachineETpu;
                case "etpusmxml": return UniversalFileType.StateMachineETpu;
                case "spd816smxml": return UniversalFileType.StateMachineSpd816;
                case "c": return UniversalFileType.SourceC;
                case "cpp": return UniversalFileType.SourceC;
                case "sta": return UniversalFileType.SourceAsmETpu;
                case "dfi": return UniversalFileType.SourceAsm816;
                // psc shares the type of dfi, so IsMc33816Asm and the DFI highlighting also apply
                // to .psc files.
                case "psc": return UniversalFileType.SourceAsm816;
                case "h": return UniversalFileType.SourceH;
                case "hpp": return UniversalFileType.SourceH;
                case "coverage": return UniversalFileType.CodeCoverageStatsReport;
                case "codereport": return UniversalFileType.CodeLoadReport;
                case "symtable": return UniversalFileType.SymbolTableReport;
                case "trace": return UniversalFileType.TraceLog;
                case "png": return UniversalFileType.ImagePng;
                case "bmp": return UniversalFileType.ImageBmp;
                case "jpg": return UniversalFileType.ImageJpg;
                case "gif": return UniversalFileType.ImageGif;
                case "emf": return UniversalFileType.ImageEmf;
                case "html": return UniversalFileType.Html;
                case "htm": return UniversalFileType.Html;
                case "txt": return UniversalFileType.Text;
                case "lst": return UniversalFileType.Text;
                case "map": return UniversalFileType.Text;
                case "report": return UniversalFileType.Text;
                case "def": return UniversalFileType.Text;
                case "gnu": return UniversalFileType.Text;
            }

            // Any unlisted extension, including an empty one, gives Invalid.
            return UniversalFileType.Invalid;
        }

        /// <summary>
        /// Accepts only the three listed project extensions, in any letter case.
        /// </summary>
        public static bool IsLegacyProjectFileName(FileName legacyFileName)
        {

            string extensionString = legacyFileName.Extension.ToLower(System.Globalization.CultureInfo.InvariantCulture);

            if ((extensionString == "sim32project") || (extensionString == "etpusimproject") || (extensionString == "etpusyssimproject"))
            {
                return true;
            }

            return false;
        }

        public static bool IsAshEnvFileName(FileName ashEnvFileName)
        {

            string extensionString = ashEnvFileName.Extension.ToLower(System.Globalization.CultureInfo.InvariantCulture);

            if ((extensionString == "ashenv"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for SourceAsm816, so it covers both .dfi and .psc names.
        /// </summary>
        public static bool IsMc33816Asm(UniversalFileType fileType)
        {
            bool IsDfiFile = fileType == UniversalFileType.SourceAsm816;

            return IsDfiFile;
        }

        public static bool IsCFile(UniversalFileType fileType)
        {
            // Headers count too, so .h and .hpp answer true along with .c and .cpp.
            bool IsCFile = fileType == UniversalFileType.SourceC || fileType == UniversalFileType.SourceH;

            return IsCFile;
        }

        public static bool IsScriptFile(UniversalFileType fileType)
        {
            bool IsScriptFile = LookupFileInfo.IsPrimaryScriptFile(fileType);

            return IsScriptFile;
        }


        // all files that have types that open in devtool are editable
        public static bool IsEditableFile(UniversalFileType fileType)
        {
            // Project, Vector, images, HTML and the report types are not in this list, so they
            // answer false.
            bool isEditableFile = fileType == UniversalFileType.MtdtBuild || fileType == UniversalFileType.ConsoleBat ||
                                  LookupFileInfo.IsPrimaryScriptFile(fileType) || LookupFileInfo.IsStartupScriptFile(fileType) || 
                                  fileType == UniversalFileType.StateMachineETpu || fileType == UniversalFileType.StateMachineSpd816 ||
                                  fileType == UniversalFileType.SourceC || fileType == UniversalFileType.SourceAsmETpu || 
                                  fileType == UniversalFileType.SourceAsm816 || fileType == UniversalFileType.SourceH || 
                                  fileType == UniversalFileType.Text;

            return isEditableFile;
        }

        //
        // all of the 'C', assembly, and DFI files.
        //
        public static bool TreatAsSourceFileType(FileName fileName)
        {
            string extensionString = fileName.Extension.ToLower(System.Globalization.CultureInfo.InvariantCulture);

            switch (extensionString)
            {
                case "c": return true;
                case "sta": return true;
                case "psc": return true;
                case "dfi": return true;

                case "h": return true;
                case "cpp": return true;
                case "hpp": return true;
            }

            return false;
        }


        public static BuildTool GetBuildToolFromFileType(UniversalFileType fileType, GasketTargetType targetType)
        {

            // Types with no case here, such as SourceH or Text, fall through to None.
            switch (fileType)
            {
                case UniversalFileType.StateMachineETpu:
                    return BuildTool.SMC_ETPU;

                case UniversalFileType.StateMachineSpd816:
                    return BuildTool.SMC_SPD816;

                case UniversalFileType.SourceC:
                    // A C file gets ETEC_CC only for GTT_SIM_ETPU; for any other target the break
                    // leads to None.
                    if (targetType == GasketTargetType.GTT_SIM_ETPU)
                    {
                        return BuildTool.ETEC_CC;
                    }

                    break;

                case UniversalFileType.SourceAsmETpu:
                    return BuildTool.ETEC_ASM;

                case UniversalFileType.SourceAsm816:
                    return BuildTool.ASM816;
            }

            return BuildTool.None;
        }
    }

}

/*
 * Declares, as static fields of the partial ProjectFile class, the catalog of persistent settings
 * for build, compile, link, editor, IDE and reset behavior, plus project-wide state and the enums
 * for build kinds and project-tree nodes. Each setting is built with a key, a display label, a
 * storage scope (Project, Environment or Registry), a default and, for choice kinds, its option
 * labels. Every setting constructor receives the shared _globalSettings list, so that list is
 * declared first: static field initializers run in textual order, and a setting declared above it
 * would be handed null. The option arrays _fileOptions and _rdFileOptions come before the choices
 * that reuse them for the same reason.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// A 'project file' stores all the paths and settings associated with one
    /// or more 'build targets'.  The user can open multiple project files.
    /// </summary>
    partial class ProjectFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Platform line break, fixed once per process and shared by every part of this partial
        /// class.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        // Static, global persistent settings
        // ------------------------------------------------------------------------
        private static List<GlobalSetting> _globalSettings = new List<GlobalSetting>();

        // Build 'Target'
        public static GlobalSettingBool _globalIsBuildStrict = new GlobalSettingBool(_globalSettings, "strict_build",
            "Strict (Treat warnings as errors)", SettingStorage.Project, false,
            new string[] { "Off (Warnings are warnings)", "On (Warnings are errors)" });

        /// <summary>
        /// The default is a position in the option array, so 0 means "eTPU1"; reordering the array
        /// changes which target an index names.
        /// </summary>
        public static GlobalSettingPickList _globalETpuTarget = new GlobalSettingPickList(_globalSettings, "etpu_target",
            "eTPU Target Type", SettingStorage.Project, 0, new string[] { "eTPU1", "eTPU2" });

        /// <summary>
        /// Ten levels with default index 2, which picks the label "2"; position and shown level
        /// match only while the array stays in 0 to 9 order.
        /// </summary>
        public static GlobalSettingPickList _globalVerbosity = new GlobalSettingPickList(_globalSettings, "verbosity",
            "Message Verbosity", SettingStorage.Project, 2,
             new string[] { "0 (No console output)", "1", "2", "3", "4", "5", "6", "7", "8", "9 (Most verbose)" });

        // Build 'Target', Shared
        public static GlobalSettingText _globalCmdArgString = new GlobalSettingText(_globalSettings, "cmd_arg",
            "Command Argument String", SettingStorage.Project);

        // Assembler only
        public static GlobalSettingMulti _globalAsmWarnDisable = new GlobalSettingMulti(_globalSettings,
            SettingSubType.MultiIntList, "asm_wd", "Disable Specific Assembler Warnings", SettingStorage.Project);

        /// <summary>
        /// Chooses between the two assembly syntaxes named in its labels, with false as the
        /// default.
        /// </summary>
        public static GlobalSettingBool _globalAsmIsAwSyntax = new GlobalSettingBool(_globalSettings, "asm_use_aw_syntax",
            "Assembly Syntax", SettingStorage.Project, false, new string[] { "Assemble using 'Legacy' syntax", "Assemble using 'BELREZA' syntax" });

        // C Compiler only
        public static GlobalSettingInt _globalCcMessageLimit = new GlobalSettingInt(_globalSettings, SettingSubType.IntDecimal,
            "msg_limit", "Message Limit", SettingStorage.Project, 50, 1, 1000);

        /// <summary>
        /// MultiFileList kind holds several paths rather than one, and like the other multi
        /// settings it takes no default argument.
        /// </summary>
        public static GlobalSettingMulti _globalIncHeaderSearchPaths = new GlobalSettingMulti(_globalSettings, SettingSubType.MultiFileList,
            "search_path", "Included Header File Search Paths", SettingStorage.Project);

        /// <summary>
        /// Shares its MultiDefineList kind and its display label with _globalBuildScriptDefines
        /// further down. Only the distinct keys "macro_def" and "build_script_def" keep the two
        /// apart.
        /// </summary>
        public static GlobalSettingMulti _globalCcDefines = new GlobalSettingMulti(_globalSettings, SettingSubType.MultiDefineList,
            "macro_def", "Macro Definition (#defines)", SettingStorage.Project);

        /// <summary>
        /// The static, array and structure packing lists all default to index 0, PACKTIGHT. Only
        /// the structure list adds a third option, so index 2 is valid there and not here.
        /// </summary>
        public static GlobalSettingPickList _globalCcStaticDataPacking = new GlobalSettingPickList(_globalSettings, "static_pack",
            "Static Data Packing (channel Frame)", SettingStorage.Project, 0,
            new string[] { "PACKTIGHT: Pack data as tightly as possible", "FASTACCESS: pack data for optimal speed" });

        /// <summary>
        /// Same two options and default as static packing, but kept under its own key "array_pack",
        /// so each is stored and changed separately.
        /// </summary>
        public static GlobalSettingPickList _globalCcArrayDataPacking = new GlobalSettingPickList(_globalSettings, "array_pack",
            "Array Data Packing", SettingStorage.Project, 0,
            new string[] { "PACKTIGHT: Pack data as tightly as possible", "FASTACCESS: pack data for optimal speed" });

        /// <summary>
        /// The third option, LEGACY, exists only for structures, so this array has one more entry
        /// than the other two packing lists.
        /// </summary>
        public static GlobalSettingPickList _globalCcStructDataPacking = new GlobalSettingPickList(_globalSettings, "struct_pack",
            "Structure Data Packing", SettingStorage.Project, 0,
            new string[] { "PACKTIGHT: Pack data as tightly as possible", "FASTACCESS: pack data for optimal speed", "LEGACY: mimic data packing similar to legacy tools"  });

        /// <summary>
        /// Defaults to off. Its "On" label ties this mode to the structure and array packing
        /// choices above.
        /// </summary>
        public static GlobalSettingBool _globalCAnsi = new GlobalSettingBool(_globalSettings, "c_ansi",
            "ANSI Mode", SettingStorage.Project, false, new string[] { "Off (Fastest, tightest packing)", "On (Enforce ANSI behavior with structure & array packing)" });

        /// <summary>
        /// Default false matches the first label, which marks unsigned 'char' as the default.
        /// </summary>
        public static GlobalSettingBool _globalCcSignedChar = new GlobalSettingBool(_globalSettings, "signed_char",
            "Signed Char", SettingStorage.Project, false, new string[] { "Treat 'char' variables as unsigned (default)", "Treat 'char' variables as signed" });

        /// <summary>
        /// Default index 0 is "Stack". The "eTPU2 and above" limit on index 2 is stated only in the
        /// label text here, not tied to _globalETpuTarget in these declarations.
        /// </summary>
        public static GlobalSettingPickList _globalCcModel = new GlobalSettingPickList(_globalSettings, "pgm_model",
            "Programming Model", SettingStorage.Project, 0,
           new string[] { "Stack",
                          "Global Scratchpad (tightest & fastest, do not use in certain cases.)",
                          "Engine Scratchpad (eTPU2 and above only)" });

        /// <summary>
        /// Its label restricts it to scratchpad mode, meaning the "Global Scratchpad" and "Engine
        /// Scratchpad" model options of _globalCcModel.
        /// </summary>
        public static GlobalSettingBool _globalPassParamByReg = new GlobalSettingBool(_globalSettings, "param_by_reg",
            "Pass Parameters by Register in Scratchpad Mode", SettingStorage.Project, false, new string[] { "Off", "On" });

        // Linker only
        public static GlobalSettingMulti _globalCcWarnDisable = new GlobalSettingMulti(_globalSettings,
            SettingSubType.MultiIntList, "cc_wd", "Disable Specific Compiler Warnings", SettingStorage.Project);

        /// <summary>
        /// Like the compiler and assembler warning lists, this is a MultiIntList kind, holding a
        /// list of integers rather than one value.
        /// </summary>
        public static GlobalSettingMulti _globalLinkWarnDisable = new GlobalSettingMulti(_globalSettings,
            SettingSubType.MultiIntList, "link_wd", "Disable Specific Linker Warnings", SettingStorage.Project);

        /// <summary>
        /// The second label says the memory fill becomes zero without the error library. This
        /// relates to _globalLinkFillOpcodeSel, whose first option jumps to ErrorLib.
        /// </summary>
        public static GlobalSettingBool _globalLinkNoErrorLib = new GlobalSettingBool(_globalSettings, "no_err_lib",
            "Disable Import of the Default Error Handling Library", SettingStorage.Project, false,
            new string[] { "Enabled (Error library is included)", "Disabled (No error lib - memory fill is zero)" });

        /// <summary>
        /// Defaults to false, so entry table debug data is generated unless the user turns it off.
        /// </summary>
        public static GlobalSettingBool _globalLinkNoEntryTableDbg = new GlobalSettingBool(_globalSettings, "no_entry_dbg",
            "Suppress Entry Table Debug Data", SettingStorage.Project, false, 
            new string[] { "Generate entry table debug data", "Don't generate entry table debug data"  });

        /// <summary>
        /// Key "yes_data_seg" is stored as false by default, giving "Do not output a global data
        /// segment".
        /// </summary>
        public static GlobalSettingBool _globalLinkOutputDataSegDbg = new GlobalSettingBool(_globalSettings, "yes_data_seg",
            "Output a global data segment in the .Elf file", SettingStorage.Project, false,
            new string[] { "Do not output a global data segment", "Output a global data segment" });

        /// <summary>
        /// Four choices with default index 2, "Put in output directory". The directory itself is
        /// held by _globalLinkListingFileName, declared next.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkListingFileChoice = new GlobalSettingFileChoices(_globalSettings, "lst_choice",
            "Listing  files options", SettingStorage.Project, 2,
            new string[] { "Do not generate", "Put in source directory(s)", "Put in output directory", "Specify output directory" });

        /// <summary>
        /// FileDirectory kind with an empty filter string and ".lst" as its extension argument; it
        /// names a folder rather than a single file.
        /// </summary>
        public static GlobalSettingFileName _globalLinkListingFileName = new GlobalSettingFileName(_globalSettings,
             SettingSubType.FileDirectory,"lst_dir", "Listing files directory", SettingStorage.Project, "", ".lst");

        /// <summary>
        /// Default false matches the first label, "Include address and opcode info".
        /// </summary>
        public static GlobalSettingBool _globalLinkLstExludeAddr = new GlobalSettingBool(_globalSettings, "lst_addr",
            "Address and opcode in .LST files", SettingStorage.Project, false,
            new string[] { "Include address and opcode info", "Exclude address and opcode info" });

        /// <summary>
        /// Default index 0 selects "Big endian" for the generated host code.
        /// </summary>
        public static GlobalSettingPickList _globalLinkEndianChoice = new GlobalSettingPickList(_globalSettings, "endian_choice",
            "Host auto-code endian options", SettingStorage.Project, 0, new string[] { "Big endian", "Multi-endian support" });

        /// <summary>
        /// Three option labels shared by every write-file choice below. Since all of those choices
        /// index into this one array, editing it relabels all of them at once.
        /// </summary>
        public static string[] _fileOptions = new string[] { "Do not generate", "Use default file name", "Specify file name" };
        /// <summary>
        /// Two option labels shared by the choices for files that are read rather than written: the
        /// worst-case latency file and the pre- and post-build batch files.
        /// </summary>
        public static string[] _rdFileOptions = new string[] { "Do not use", "Specify file name" };

        /// <summary>
        /// Default index 1, "Use default file name". The name to use when index 2 is picked is kept
        /// in _globalLinkDefinesFileName.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkDefinesFileChoice = new GlobalSettingFileChoices(_globalSettings, "defines_choice",
            "Auto-defines header file options", SettingStorage.Project, 1, _fileOptions);

        /// <summary>
        /// The filter follows the "description|pattern" form used by Windows Forms file dialogs.
        /// "_defines.h" is the default name suffix.
        /// </summary>
        public static GlobalSettingFileName _globalLinkDefinesFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "defines_name", "Auto-defines header file name", SettingStorage.Project,
            "Auto-defines (*.h)|*.h", "_defines.h");

        /// <summary>
        /// Same options and default as the defines choice, paired with _globalLinkStructFileName
        /// below.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkStructFileChoice = new GlobalSettingFileChoices(_globalSettings, "struct_choice",
            "Auto-struct header file options", SettingStorage.Project, 1, _fileOptions);

        public static GlobalSettingFileName _globalLinkStructFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "struct_name", "Auto-struct header file name", SettingStorage.Project,
            "Auto-struct (*.h)|*.h", "_struct.h");

        /// <summary>
        /// Off by default, so the AW auto-code generation stays off unless it is enabled here.
        /// </summary>
        public static GlobalSettingBool _globalLinkAwac = new GlobalSettingBool(_globalSettings, "awac",
            "Enable generation of AW Auto-Code", SettingStorage.Project, false, new string[] { "Disabled", "Enabled (files will be generated)" });

        /// <summary>
        /// Default index 1, "Use default file name". It is paired with _globalLinkIDataFileName and
        /// affected by the 8-bit override _globalLinkData8.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkIDataFileChoice = new GlobalSettingFileChoices(_globalSettings, "idata_choice",
            "Initialized data file options", SettingStorage.Project, 1, _fileOptions);

        /// <summary>
        /// The label mentions .c and .h files, but the filter pattern and default suffix name only
        /// the .c file.
        /// </summary>
        public static GlobalSettingFileName _globalLinkIDataFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "idata_name", "Initialized data file names (.c/.h)", SettingStorage.Project,
            "Initialized data (*.c/.h)|*.c", "_idata.c");

        /// <summary>
        /// Default index 1, "Use default file name". Paired with _globalLinkScmFileName and also
        /// covered by the _globalLinkData8 override.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkScmFileChoice = new GlobalSettingFileChoices(_globalSettings, "scm_choice",
            "Shared Code Memory (SCM) file options", SettingStorage.Project, 1, _fileOptions);

        public static GlobalSettingFileName _globalLinkScmFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "scm_name", "Shared SCM file names (.c/.h)", SettingStorage.Project,
            "Shared Code Memory (*.c/.h)|*.c", "_scm.c");

        /// <summary>
        /// Same file options as the other outputs; its file is written as HTML, as the filter at
        /// _globalLinkAnaFileName shows.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkAnaFileChoice = new GlobalSettingFileChoices(_globalSettings, "ana_choice",
            "Analyses file option", SettingStorage.Project, 1, _fileOptions);

        public static GlobalSettingFileName _globalLinkAnaFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "ana_name", "Analyses file name", SettingStorage.Project,
            "Analyses (*.html)|*.html", "_ana.html");

        /// <summary>
        /// Default index 1, "Use default file name", with the ".key" suffix set by
        /// _globalLinkCipherFileName.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkCipherFileChoice = new GlobalSettingFileChoices(_globalSettings, "cipher_choice",
            "Cipher key file option", SettingStorage.Project, 1, _fileOptions);

        public static GlobalSettingFileName _globalLinkCipherFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "cipher_name", "Cipher key file name", SettingStorage.Project,
            "Cipher Key (*.key)|*.key", ".key");

        /// <summary>
        /// Unlike most write-file choices, this one defaults to index 0, "Do not generate".
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkCreateLegacyAsmChoice = new GlobalSettingFileChoices(_globalSettings, "legacy_asm_choice",
            "Legacy ASM file option", SettingStorage.Project, 0, _fileOptions);

        public static GlobalSettingFileName _globalLinkCreateLegacyAsmFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "legacy_asm_name", "Legacy ASM file name", SettingStorage.Project,
            "Legacy ASM (*.asm)|*.asm", ".asm");

        /// <summary>
        /// Default index 1, "Use default file name", giving a ".map" file unless the user picks a
        /// name.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkMapFileChoice = new GlobalSettingFileChoices(_globalSettings, "map_choice",
            "Code and data Map file options", SettingStorage.Project, 1, _fileOptions);

        public static GlobalSettingFileName _globalLinkMapFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileWrite,
            "map_name", "Code and data Map file name", SettingStorage.Project,
            "Map (*.map)|*.map", ".map");

        /// <summary>
        /// Built from _rdFileOptions, so index 0 is "Do not use" and index 1 is "Specify file
        /// name". There is no default-name option here.
        /// </summary>
        public static GlobalSettingFileChoices _globalLinkWclFileChoice = new GlobalSettingFileChoices(_globalSettings, "wcl_choice",
            "Worst Case Latency file options", SettingStorage.Project, 0, _rdFileOptions);

        /// <summary>
        /// FileRead kind, unlike the FileWrite outputs above, matching a file the user supplies.
        /// </summary>
        public static GlobalSettingFileName _globalLinkWclFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileRead,
            "wcl_name", "Worst Case Latency file name", SettingStorage.Project,
            "Worst Case Latency (*.wcl)|*.wcl", ".wcl");

        // Build Folder
        public static GlobalSettingFileChoices _globalbuildFolderPreBuildBatFileChoice = new GlobalSettingFileChoices(_globalSettings, "pre_build_bat_choice",
            "Pre build console '.BAT' file options", SettingStorage.Project, 0, _rdFileOptions);

        /// <summary>
        /// Both batch choices default to index 0, "Do not use". Their run time is bounded by
        /// _globalBuildBatTimeoutSeconds.
        /// </summary>
        public static GlobalSettingFileName _globalbuildFolderPreBuildBatFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileRead,
            "pre_build_bat_name", "Pre build console '.Bat' file name", SettingStorage.Project,
            "Pre build console (*.bat)|*.bat", ".bat");

        /// <summary>
        /// Same read-file options as the pre-build choice, paired with
        /// _globalbuildFolderPostBuildBatFileName.
        /// </summary>
        public static GlobalSettingFileChoices _globalbuildFolderPostBuildBatFileChoice = new GlobalSettingFileChoices(_globalSettings, "post_build_bat_choice",
            "Post build console '.BAT' file options", SettingStorage.Project, 0, _rdFileOptions);

        public static GlobalSettingFileName _globalbuildFolderPostBuildBatFileName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileRead,
            "post_build_bat_name", "Post build console '.Bat' file name", SettingStorage.Project,
            "Post build console (*.bat)|*.bat", ".bat");

        /// <summary>
        /// Free text with no default argument, like _globalCmdArgString.
        /// </summary>
        public static GlobalSettingText _globalLinkMnemonic = new GlobalSettingText(_globalSettings, "mnemonic",
            "Global Mnemonic", SettingStorage.Project);

        /// <summary>
        /// Per its label, this switches the SCM and IData outputs from 32-bit to 8-bit data.
        /// </summary>
        public static GlobalSettingBool _globalLinkData8 = new GlobalSettingBool(_globalSettings, "data8",
            "Data Size 8-bit Override (SCM & IData files)", SettingStorage.Project, false,
            new string[] { "Output as 32-bit Data", "Output as 8-bit Data" });

        /// <summary>
        /// Index 0 jumps to ErrorLib. Index 1 makes _globalLinkFillOpcodeVal the fill value.
        /// </summary>
        public static GlobalSettingBool _globalLinkFillOpcodeSel = new GlobalSettingBool(_globalSettings, "fill_opcode_sel",
            "Fill Opcode Select", SettingStorage.Project, false, new string[] { "Jump to ErrorLib", "Specify Fill Opcode Value" });

        /// <summary>
        /// IntHex kind whose range is the full int span, so any 32-bit pattern is accepted. The
        /// default is written as a hex literal.
        /// </summary>
        public static GlobalSettingInt _globalLinkFillOpcodeVal = new GlobalSettingInt(_globalSettings, SettingSubType.IntHex,
            "fill_opcode_val", "Fill Opcode Value", SettingStorage.Project, 0x6FFFFEBF, int.MinValue, int.MaxValue);

        /// <summary>
        /// 32 options from "0x000" to "0xF800" in steps of 0x800, so index i names i*0x800. For
        /// example, index 4 gives 4*0x800 = 0x2000. Some labels carry extra text such as "(8K)".
        /// </summary>
        public static GlobalSettingPickList _globalLinkEntryTableAddr = new GlobalSettingPickList(_globalSettings, "entry_addr",
            "Entry Table Base Address", SettingStorage.Project,
            0, new string[] { "0x000", "0x800", "0x1000", "0x1800", "0x2000   (8K)", "0x2800", "0x3000", "0x3800",
                "0x4000  (16K)", "0x4800", "0x5000", "0x5800", "0x6000  (24K)", "0x6800", "0x7000", "0x7800", "0x8000  (32K)", "0x8800",
                "0x9000", "0x9800", "0xA000  (40K)", "0xA800", "0xB000", "0xB800", "0xC000  (48K)", "0xC800", "0xD000", "0xD800", "0xE000  (56K)",
                "0xE800", "0xF000", "0xF800" });

        /// <summary>
        /// 32 options from "0x800" to "0x10000", so index i names (i+1)*0x800. The default index 2
        /// gives 3*0x800 = 0x1800.
        /// </summary>
        public static GlobalSettingPickList _globalLinkCodeSize = new GlobalSettingPickList(_globalSettings, "code_size",
            "SCM Code Size (bytes)", SettingStorage.Project,
           2, new string[] { "0x800", "0x1000", "0x1800", "0x2000   (8K)", "0x2800", "0x3000", "0x3800",
                "0x4000  (16K)", "0x4800", "0x5000", "0x5800", "0x6000  (24K)", "0x6800", "0x7000", "0x7800", "0x8000  (32K)", "0x8800",
                "0x9000", "0x9800", "0xA000  (40K)", "0xA800", "0xB000", "0xB800", "0xC000  (48K)", "0xC800", "0xD000", "0xD800", "0xE000  (56K)",
                "0xE800", "0xF000", "0xF800", "0x10000 (64K)" });

        /// <summary>
        /// Default false keeps optimizations on, matching the first label.
        /// </summary>
        public static GlobalSettingBool _globalLinkIsDisableOpt = new GlobalSettingBool(_globalSettings, "dis_opt",
            "Disable Optimizations", SettingStorage.Project, false,
            new string[] { "Enable optimizations", "Disable optimizations" });

        /// <summary>
        /// Decimal value from 0 to 1000 seconds, with a default of 0.
        /// </summary>
        public static GlobalSettingInt _globalLinkNetworkRetry = new GlobalSettingInt(_globalSettings,  SettingSubType.IntDecimal,
            "network_retry", "Network Retry Time (Seconds)", SettingStorage.Project, 0, 0, 1000);

        // Shared by multiple file types
        public static GlobalBuildToolDirPickList _globalETecToolsDir = new GlobalBuildToolDirPickList(_globalSettings, "etec_dir",
            "ETEC Tools Directory", SettingStorage.Project, true);

        /// <summary>
        /// The ETEC directory is the only tool-directory list built with true as its last argument;
        /// this one and the SMC list pass false.
        /// </summary>
        public static GlobalBuildToolDirPickList _globalAsm816ToolsDir = new GlobalBuildToolDirPickList(_globalSettings, "ausy_dir",
            "Assembler Tools Directory", SettingStorage.Project, false);

        public static GlobalBuildToolDirPickList _globalSmcToolsDir = new GlobalBuildToolDirPickList(_globalSettings, "smc_dir",
            "SMC Tools Directory", SettingStorage.Project, false);

        /// <summary>
        /// Output folder for ".elf" files. Object and state-machine code folders follow the same
        /// FileDirectory pattern with ".eao" and ".h".
        /// </summary>
        public static GlobalSettingFileName _globalOutputPathName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileDirectory,
            "output_dir", "Executable/output directory", SettingStorage.Project, "", ".elf");

        public static GlobalSettingFileName _globalObjectPathName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileDirectory, 
            "obj_dir", "Object (intermediate) file directory", SettingStorage.Project, "", ".eao");

        public static GlobalSettingFileName _globalSmAutoCodePathName = new GlobalSettingFileName(_globalSettings, SettingSubType.FileDirectory, 
            "smauto_dir", "State machine auto-generated code directory", SettingStorage.Project, "", ".h");

        // Bottom of 'Build' tab in environment settings
        public static GlobalSettingBool _globalReparseScriptOnReset = new GlobalSettingBool(_globalSettings, 
            "reparse_script_on_reset", "Reparse Script on Reset", SettingStorage.Environment, false,
            new string[] { "Only re-parse if changed", "Always re-Parse on reset" });

        /// <summary>
        /// Both reparse settings use Environment storage rather than Project, even though they
        /// appear among build settings.
        /// </summary>
        public static GlobalSettingBool _globalReparseVectorOnReset = new GlobalSettingBool(_globalSettings, 
            "reparse_vector_on_reset", "Reparse Vector on Reset", SettingStorage.Environment, false,
            new string[] { "Only re-parse if changed", "Always re-Parse on reset" });

        /// <summary>
        /// One define pick list per GasketTargetType: eTPU, CPU32, MC33816 and GTM. Each has its
        /// own key, so every target keeps its own choice.
        /// </summary>
        public static GlobalBuildScriptDefinePickList _globalBuildScriptDefineETpu = new GlobalBuildScriptDefinePickList(_globalSettings, 
                 "build_script_define_etpu", "Build Script Define eTPU", SettingStorage.Project, GasketTargetType.GTT_SIM_ETPU);

        public static GlobalBuildScriptDefinePickList _globalBuildScriptDefineCpu32 = new GlobalBuildScriptDefinePickList(_globalSettings, 
                 "build_script_define_cpu32", "Build Script Define CPU32", SettingStorage.Project, GasketTargetType.GTT_SIM32);

        public static GlobalBuildScriptDefinePickList _globalBuildScriptDefineSpd816 = new GlobalBuildScriptDefinePickList(_globalSettings, 
                 "build_script_define_spd816", "Build Script Define MC33816", SettingStorage.Project, GasketTargetType.GTT_MC33816);

        public static GlobalBuildScriptDefinePickList _globalBuildScriptDefineGtm = new GlobalBuildScriptDefinePickList(_globalSettings,
                 "build_script_define_gtm", "Build Script Define GTM", SettingStorage.Project, GasketTargetType.GTT_GTM);

		public static GlobalSettingMulti _globalBuildScriptDefines = new GlobalSettingMulti(_globalSettings, SettingSubType.MultiDefineList,
				 "build_script_def", "Macro Definition (#defines)", SettingStorage.Project);

        /// <summary>
        /// Custom dialog setting for GTM cluster and MCS channel configuration, stored per project.
        /// </summary>
        public static GlobalSettingCustomDlg _globalBuildScriptGtmConfig = new GlobalSettingCustomDlg(_globalSettings, SettingType.GtmConfigDlg,
            SettingSubType.GtmConfig, "gtm_cfg", "Cluster and MCS Channel Configuration for the GTM", SettingStorage.Project);

        /// <summary>
        /// Of the settings declared here, this is the only one stored with SettingStorage.Registry.
        /// </summary>
        public static GlobalSettingBool _globalBuildScriptSaveReport = new GlobalSettingBool(_globalSettings, 
            "build_script_save_report", "Save the Mtdt Build Script Report file", SettingStorage.Registry, false,
            new string[] { "Discard the MtDt Build Script report file", "Save the MtDt Build Script report file" });

        // Editor
        public static GlobalSettingBool _globalEditorUseTabChar = new GlobalSettingBool(_globalSettings, "ide_use_tabs",
            "Editor's Use of Tabs", SettingStorage.Environment, true,
            new string[] { "Use the tab character", "Use spaces in place of tabs" });

        /// <summary>
        /// Seven options from "2" to "8", so index i names i+2 spaces. The default index 2 gives 4.
        /// </summary>
        public static GlobalSettingPickList _globalEditorSpacePerTab = new GlobalSettingPickList(_globalSettings, "spaces_per_tab",
            "Spaces per Tab", SettingStorage.Environment, 2, new string[] { "2", "3", "4", "5", "6", "7", "8" });

        /// <summary>
        /// On by default, so coverage shows in source files unless hidden.
        /// </summary>
        public static GlobalSettingBool _globalEditorViewCoverage = new GlobalSettingBool(_globalSettings, "ide_view_coverage",
            "View code coverage in source code files", SettingStorage.Environment, true,
            new string[] { "Hide Coverage", "Show Coverage" });

        // IDE stuff, managed here for efficiency
        public static GlobalSettingBool _globalOutputWindowBuildOptions = new GlobalSettingBool(_globalSettings, "ide_list_build_cmd_line",
            "List the 'Build' Options in the Output Window", SettingStorage.Environment, false,
            new string[] { "Don't list Build Options", "List Build Options" });

        /// <summary>
        /// Off by default, like the build options listing above it.
        /// </summary>
        public static GlobalSettingBool _globalOutputWindowBuildTime = new GlobalSettingBool(_globalSettings, "ide_list_build_time",
            "List the 'Build Time' in the Output Window", SettingStorage.Environment, false,
            new string[] { "Don't list the Build Time", "List the Build Time" });

        /// <summary>
        /// Both fonts use the FontDlg custom dialog. Only their sub-types and keys keep the editor
        /// font apart from the state-machine font.
        /// </summary>
        public static GlobalSettingCustomDlg _globalFont = new GlobalSettingCustomDlg(_globalSettings, SettingType.FontDlg, SettingSubType.FontText,
            "ide_font", "Font for Editor, Output, Sim View Windows", SettingStorage.Environment);

        public static GlobalSettingCustomDlg _globalSMFont = new GlobalSettingCustomDlg(_globalSettings, SettingType.FontDlg, SettingSubType.FontStateMachine,
           "state_machine_font", "Font for State Machines", SettingStorage.Environment);

        /// <summary>
        /// On by default, covering both code and script auto-complete.
        /// </summary>
        public static GlobalSettingBool _globalEditorAutoCompleteEnable = new GlobalSettingBool(_globalSettings, "ide_auto_complete_enable",
            "Auto-Complete Enable", SettingStorage.Environment, true,
            new string[] { "Disable code/script auto-complete", "Enable code/script auto-complete" });

        // Scrip Build Maintenance
        public static GlobalSettingBool _globalResetInitGlobalVarsPerElfFile = new GlobalSettingBool(_globalSettings, 
             "init_global_vars_per_elf", "On Reset, Initialize Global Variables per 'Elf' file", SettingStorage.Project, false,
             new string[] { "No, don't initialize", "Yes, initialize" });

        /// <summary>
        /// The three reset pick lists share the same three labels and default to index 1, "Set to
        /// Zero".
        /// </summary>
        public static GlobalSettingPickList _globalResetInitDataMemory = new GlobalSettingPickList(_globalSettings, "init_data_memory",
            "On Reset, Initialize Data Memory", SettingStorage.Project, 1, new string[] { "Don't change", "Set to Zero", "Randomize for more robust testing" });

        /// <summary>
        /// Its label limits it to eTPU, as with the TCR counter list below.
        /// </summary>
        public static GlobalSettingPickList _globalResetInitAluRegs = new GlobalSettingPickList(_globalSettings, "init_alu_regs",
            "On Reset, Initialize ALU Registers (eTPU Only)", SettingStorage.Project, 1, new string[] { "Don't change", "Set to Zero", "Randomize for more robust testing" });

        public static GlobalSettingPickList _globalResetInitTcrxCounters = new GlobalSettingPickList(_globalSettings, "init_tcrx_counters",
            "On Reset, Initialize TCR1 and TCR2 Counters (eTPU Only)", SettingStorage.Project, 1, new string[] { "Don't change", "Set to Zero", "Randomize for more robust testing" });

        /// <summary>
        /// Decimal seconds from 1 to 28800, with a default of 60. The upper bound equals 8 hours (8
        /// × 3600).
        /// </summary>
        public static GlobalSettingInt _globalBuildBatTimeoutSeconds = new GlobalSettingInt(_globalSettings, SettingSubType.IntDecimal,
            "build_bat_timeout_seconds", "Build .BAT Timeout (seconds)", SettingStorage.Project, 60, 1, 28800);

        /// <summary>
        /// Static like the fields below, so one value is shared by every ProjectFile instance.
        /// </summary>
        static FileName _projFileName = new FileName ();
        /// <summary>
        /// Starts null, so code reading it must allow for that until it is assigned.
        /// </summary>
        static System.Windows.Forms.TreeView _projectTreeView = null;
        static TargetFileTreeNode _mtdtBuildNode = null;
        /// <summary>
        /// Starts true, unlike the other static flags here, which start false.
        /// </summary>
        static bool _isNewerDevToolThanProjectOrEnvFile = true;
        static string _projFileVersionStr = "";
        static string _envFileVersionStr = "";
        static FolderTreeNode _folderRef = null;

        /// <summary>
        /// Three build kinds: Force, Make and ReloadOnly.
        /// </summary>
        public enum BuildType
        {
            Force,
            Make,
            ReloadOnly
        }

        /// <summary>
        /// A two-valued enum in place of a bool, so call sites read as Yes or No.
        /// </summary>
        public enum IsImpliedMake
        {
            Yes,
            No
        }

        /// <summary>
        /// Explicit values 15 to 25 fix each member's integer, so adding or reordering members
        /// doesn't change existing values.
        /// </summary>
        public enum NodeImage
        {
            ExeAlert = 15,
            LinkAlert = 16,
            ScriptAlert = 17,
            VectorAlert = 18,
            SourceState = 19,
            SourceC = 20,
            SourceAsm = 21,
            SourceDfi = 22,
            SourceH = 23,
            FileText = 24,
            FileHtml = 25
        }

        /// <summary>
        /// Implicit values run from 0 (IdeOptions) to 15 (Invalid). Inserting a member before
        /// Invalid renumbers every later member.
        /// </summary>
        public enum NodeType
        {
            IdeOptions,
            MtdtBuild,
            TargetETpu,
            TargetSim32,
            TargetMc33816,
            TargetGtm,
            PrimaryScript,
            StartupScript,
            Vector,
            InternalBuildExe,
            ExternalBuildExe,
            ConsoleBat,
            FolderCode,
            FolderRef,
            FolderChildFile,
            Invalid
        }

        /// <summary>
        /// Another two-valued enum used instead of a bool argument.
        /// </summary>
        public enum ReportToolsDir
        {
            Yes,
            No
        }

        /// <summary>
        /// A static list separate from _globalSettings, holding PersistentSetting items rather than
        /// GlobalSetting ones.
        /// </summary>
        static List<PersistentSetting> _settingList = new List<PersistentSetting>();

        /// <summary>
        /// Private and static, so any lock taken on it is shared by all ProjectFile instances.
        /// </summary>
        static private object _codeRefLock = new Object();

        /// <summary>
        /// Public, static and mutable, so any code can add to or clear this one shared list.
        /// </summary>
        public static List<string> _buildScriptDefines = new List<string>();
        static bool _isDfiConvertedInProject = false;
        /// <summary>
        /// Starts false; like the flag above it, it is shared by every instance.
        /// </summary>
        static bool _isLoadingProject = false;

    }
}

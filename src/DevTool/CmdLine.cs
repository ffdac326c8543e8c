/*
 * Parses the process command line once, in the constructor, into a singleton whose values other
 * code reads through static properties. Each Get helper scans the arguments for its own prefix,
 * stores the value and marks the argument used; any argument still unmarked afterwards is reported
 * as invalid, with the help text. The project file is looked up twice: silently first, so log
 * paths can be resolved against it, then for real after the help check. Cross-option rules are
 * checked last. DoMiddleProjectOverrides and DoLateProjectOverrides later apply the collected
 * overrides to the loaded project, and script results and error flags combine into the exit code.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;


namespace DevTool
{
    /// <summary>
    /// All option state lives in the instance held in _i, and every public static member reads
    /// through _i, so the constructor must have run before any of them is used; a second
    /// construction replaces the instance they read.
    /// </summary>
    class CmdLine
    {
        private readonly string NL = Environment.NewLine;

        /// <summary>
        /// The constructor assigns this as its very first step, so the static getters already work
        /// while the constructor is still checking cross-option rules.
        /// </summary>
        private static CmdLine _i = null;

        /// <summary>
        /// Help is recognised only when a whole argument equals one of these three strings exactly,
        /// with case counting, so '-H' is not help and ends up as an unknown option.
        /// </summary>
        private const string CMD_LINE_PRINT_HELP1              = "-h";
        private const string CMD_LINE_PRINT_HELP2              = "-?";
        private const string CMD_LINE_PRINT_HELP3              = "?";
        /// <summary>
        /// Options without a value, from here through -ForceDemoIde plus -q and -NetworkCheckin,
        /// must match a whole argument, ignoring case; a trailing character makes them unknown.
        /// </summary>
        private const string CMD_LINE_I_ACCEPT_LICENSE         = "-IAcceptLicense";
        private const string CMD_LINE_AUTO_RUN                 = "-AutoRun";
        private const string CMD_LINE_AUTO_BUILD               = "-AutoBuild";
        private const string CMD_LINE_NO_BUILD                 = "-NoBuild";
        private const string CMD_LINE_NO_ENV_FILE              = "-NoEnvFile";
        private const string CMD_LINE_RUN_MIMIMIZED            = "-Minimize";
        /// <summary>
        /// Options ending in '=' carry a value after the sign, and each helper takes everything
        /// after the prefix as the value, including further '=' or '@' characters.
        /// </summary>
        private const string CMD_LINE_ENABLE_BUILD             = "-EnableCodeBuild=";
        private const string CMD_LINE_WARNING_SUPPRESS         = "-ws=";
        private const string CMD_LINE_TEST_CHECK_UPDAtE        = "-TestCheckUpdate";
        /// <summary>
        /// Besides the full prefix, the helpers also accept the prefix minus its '=': for
        /// '-pfoo.prj' the three-character compare of '-pf' against '-p=' fails, the shortened
        /// compare of '-p' succeeds, and the value starts at index 2, giving 'foo.prj'.
        /// </summary>
        private const string CMD_LINE_PROJECT_FILE_NAME        = "-p=";
        private const string CMD_LINE_SCRIPT_FILE_NAME         = "-s=";
        /// <summary>
        /// Because of that shortened match, any argument starting with '-v' would be read as a
        /// vector file, which is why GetVectorMacros must run before GetVectorFileOptions in the
        /// constructor.
        /// </summary>
        private const string CMD_LINE_VECTOR_FILE_NAME         = "-v=";
        private const string CMD_LINE_SCRIPT_DEFINE            = "-d=";
        private const string CMD_LINE_BUILD_DEFINE             = "-bd=";
        private const string CMD_LINE_COMPILER_DEFINE          = "-ccd=";
        /// <summary>
        /// '-vd=X' read by the vector file helper would give the file name 'd=X', so this option
        /// has to be consumed first.
        /// </summary>
        private const string CMD_LINE_VECTOR_DEFINE            = "-vd=";
        /// <summary>
        /// Only the first -lf5= argument is taken; the helper stops after it, so a second one stays
        /// unused and is reported as invalid.
        /// </summary>
        private const string CMD_LINE_LOG_FILE_NAME            = "-lf5=";
        private const string CMD_LINE_LOG_MODE                 = "-lfm=";
        private const string CMD_LINE_QUIET_TO_LOG             = "-q";
        private const string CMD_LINE_TEST_NAME                = "-tn=";
        private const string CMD_LINE_BUILD_LOG_FILE_NAME      = "-blf5=";
        private const string CMD_LINE_NETWORK_LICENSE_RETRY    = "-NetworkRetry=";
        /// <summary>
        /// The checkout value is not checked here; it is passed as text to Gasket, and the help
        /// text describes its expected date and time layout.
        /// </summary>
        private const string CMD_LINE_NETWORK_LICENSE_CHECKOUT = "-NetworkCheckout=";
        private const string CMD_LINE_NETWORK_LICENSE_CHECKIN  = "-NetworkCheckin";
        private const string CMD_LINE_FORCE_DEMO_ETEC          = "-ForceDemoEtec";
        private const string CMD_LINE_FORCE_DEMO_IDE           = "-ForceDemoIde";
        private const string CMD_LINE_C_FILE_NAME              = "-cc=";
        private const string CMD_LINE_ASM_FILE_NAME            = "-asm=";
        /// <summary>
        /// Both this option and CMD_LINE_SYNTAX_ETPU_ASM begin with '-s', which the script helper's
        /// shortened '-s' match would swallow, so their helpers run before GetScriptFileOptions.
        /// </summary>
        private const string CMD_LINE_STATE_MACHINE_FILE_NAME  = "-sm=";
        private const string CMD_LINE_SYNTAX_ETPU_ASM          = "-SyntaxETpuAsm=";
        private const string CMD_LINE_EXE_FILE_NAME            = "-exe=";

        /// <summary>
        /// Holds one entry per command-line argument after the executable path, in order; it stays
        /// empty when the constructor is given false.
        /// </summary>
        private List<Arg> _args = new List<Arg>();
        /// <summary>
        /// InvalidOptionHandler dereferences this argument, so every failing helper sets it before
        /// returning FAIL, and the leftover loop sets it before calling the handler.
        /// </summary>
        private Arg _badArg;
        /// <summary>
        /// Set only when the single argument is an existing file that is not an option and was not
        /// already taken as the project file.
        /// </summary>
        private FileName _doubleClickedFileName;
        private FileName _projectFileName;
        private List<string> _scriptFiles = new List<string>();
        private List<string> _vectorFiles = new List<string>();
        private List<string> _cSourceFiles = new List<string>();
        private List<string> _asmSourceFiles = new List<string>();
        private List<string> _stateMachineSourceFiles = new List<string>();
        private List<string> _linkFiles = new List<string>();
        /// <summary>
        /// Script and vector macro lists hold finished '#define' lines, while _compilerDefines
        /// keeps the raw '&lt;macro&gt;=&lt;val&gt;' text; all three are public fields as well as
        /// being exposed through properties.
        /// </summary>
        public List<string> _scriptMacros = new List<string>();
        public List<string> _vectorMacros = new List<string>();
        public List<string> _compilerDefines = new List<string>();
        /// <summary>
        /// Only the first -bd= argument is stored; the helper stops after accepting one.
        /// </summary>
        private string _buildDefine;
        private FileName _logFileName;
        private string _testName;
        private FileName _buildLogFileName;
        private bool _logModeTestSuite;
        private bool _quietMode;
        private bool _autoBuild;
        private bool _autoRun;
        private bool _iAcceptLicense;
        /// <summary>
        /// NORMAL means no script result has been recorded; the pass and fail setters move it to
        /// the other two values.
        /// </summary>
        private enum AshExitCode { NORMAL, SCRIPT_PASS, SCRIPT_FAIL }
        private AshExitCode _exitCode;
        private bool _noEnvFile;
        private bool _runMimized;
        private bool _testCheckUpdate;
        private bool _noBuild;
        private bool _forceDemoEtec;
        private bool _forceDemoIde;
        private string _networkCheckout;
        private bool _networkCheckin;
        /// <summary>
        /// Stays Invalid unless GetETpuAsmSyntax accepts one of the two named values, and Invalid
        /// means the project's own setting is kept.
        /// </summary>
        private SyntaxETpuAsm _etpuAsmSyntax = SyntaxETpuAsm.Invalid;

        /// <summary>
        /// Filled from every -ws= argument, so several of them add up rather than replacing each
        /// other.
        /// </summary>
        private List<int> _warningSuppressionList = new List<int>();
        /// <summary>
        /// Receives the raw text of every -EnableCodeBuild= argument, without any check of its
        /// contents and keeping duplicates.
        /// </summary>
        public List<string> _targetBuildEnables = new List<string>();

        /// <summary>
        /// Shown for a help request and appended to every InvalidOptionHandler message;
        /// GetHelpString puts a newline in front of it.
        /// </summary>
        private static readonly string CMD_LINE_HELP_STRING =
                              "COMMAND LINE OPTIONS"                                                                                                                 + Environment.NewLine +
            " -h, -?, ?              Prints this list of command line options"                                                                                  + Environment.NewLine +
            " -p=<ProjectFile>       Loads the specified project file"                                                                                          + Environment.NewLine +
            " -s=<ScriptFile>        Loads the specified script file (single target)"                                                                           + Environment.NewLine +
            " -s=<Target>@@<Script>  Loads a script file into a specific target"                                                                                + Environment.NewLine +
            " -ccd=<Macro>=<Val>     Passes a macro with value to the compiler"                                                                                 + Environment.NewLine +               
            " -d=<Macro>             Passes a macro to the script file(s) preprocessing"                                                                        + Environment.NewLine +
            " -d=<Macro>=<Val>       Passes a macro w/ value to the script file(s) preprocessing"                                                               + Environment.NewLine +
            " -bd=<Macro>            Passes a build define macro (determines the simulation target)"                                                            + Environment.NewLine +
            " -v=<VectorFile>        Loads the specified vector file (single target)"                                                                           + Environment.NewLine +
            " -v=<Target>@@<Vector>  Loads a vector file into a specific target"                                                                                + Environment.NewLine +
            " -vd=<Macro>            Passes a macro to the vector file(s) preprocessing"                                                                        + Environment.NewLine +
            " -lf5=<LogResultsFile>  Logs dialog messages to file (for regression tests)"                                                                       + Environment.NewLine +
            " -lfm=<mode>            Puts logging in specified mode"                                                                                            + Environment.NewLine +
            "                        (TestSuite => causes verification expected/found messages to be logged)"                                                   + Environment.NewLine +
            " -tn=<TestName>         Name of the test - used in output logging"                                                                                 + Environment.NewLine +
            " -q                     Quiet, no dialog boxes at all (does not impede logging)"                                                                   + Environment.NewLine +
            " -blf5=<BldOutputFile>  If using AutoBuild, place build output in specified file"                                                                  + Environment.NewLine +
            " -ws=<ID1,ID2,...>      Suppress IDE Warnings (e.g., '-ws=112' disables 'Missing Source Code' warning)"                                            + Environment.NewLine +
            " -AutoBuild             Startup by building the project before doing anything else"                                                                + Environment.NewLine +
            " -AutoRun               Startup running automatically"                                                                                             + Environment.NewLine +
            " -NoBuild               Disable the 'compile' and 'link' on internal builds"                                                                       + Environment.NewLine +
            " -NoEnvFile             Run without loading the environment file (.AshEnv)"                                                                        + Environment.NewLine +
            " -Minimize              Run 'minimized' (hidden) freeing your computer for other things"                                                           + Environment.NewLine +
            " -NetworkRetry=<Val>    Will try to attain a nework license for up to <Val> seconds"                                                               + Environment.NewLine +
            " -NetworkCheckout=<Val> Checks out a network license until the specified date and time"                                                            + Environment.NewLine +
            "                        Date/Time Format: YYYY:MM:DD:HH:MM"                                                                                        + Environment.NewLine +
            "                        Example: -NetworkCheckout=2016:10:11:15:22"                                                                                + Environment.NewLine +
            " -NetworkCheckin        Returns a checked out license to the network license server"                                                               + Environment.NewLine;
            

        /// <summary>
        /// Appended after the main help block only when Gasket.IsTeamBelreZaComputer returns true
        /// at the moment GetHelpString is called.
        /// </summary>
        private static readonly string CMD_LINE_HELP_STRING_BELREZA_ONLY =
                              Environment.NewLine +
                              Environment.NewLine + 
                              "INTERNAL BELREZA ONLY OPTIONS (forward/backware compatability is not guaranteed)" + Environment.NewLine + 
                              Environment.NewLine +
                              " -cc=<CFile>               Make this 'C' file part of the build "                                                     + Environment.NewLine +
                              " -cc=<Target>@@<CFile>     Same as the above but for a specific target"                                               + Environment.NewLine +
                              " -ccd=<Macro>              Pass the macro to the compiler on autobuild "                                              + Environment.NewLine +
                              " -asm=<AsmFile>            Make this Assembly file part of the build"                                                 + Environment.NewLine +
                              " -asm=<Target>@@<AsmFile>  Same as the above but for a specific target"                                               + Environment.NewLine +
                              " -sm=<SMFile>              Make this state machine file part of the build"                                           + Environment.NewLine +
                              " -sm=<Target>@@<SMFile>    Same as the above but for a specific target"                                               + Environment.NewLine +
                              " -exe=<ExeFile>            Override the executable image file (both internal and external builds)"                   + Environment.NewLine +
                              " -exe=<ExeFile>@@<ExeFile> Same as the above but for a specific target"                                               + Environment.NewLine +
                              Environment.NewLine +
                              " NOTE1: Both -AutoBuild and -AutoRun must be specified for the above options to work" + Environment.NewLine + 
                              Environment.NewLine +
                              " NOTE2: -cc, -asm, -exe options should only be used in special cases" + Environment.NewLine + 
                              Environment.NewLine +
                              " NOTE3: -cc and -asm rules:" + Environment.NewLine +
                              "        (1) Source files specified with -cc or -asm will get the properties" + Environment.NewLine + 
                              "            of the first source file in the project" + Environment.NewLine + 
                              "        (2) The link,exe output file's base name will be named based on the first argument" + Environment.NewLine + 
                              "            same base plus extension from existing link output" + Environment.NewLine + 
                              "        (3) If model is multi-target, the target specifier must be used" + Environment.NewLine + 
                              "        (4) The source file path is project file location relative" + Environment.NewLine;

        /// <summary>
        /// FileName values stay null when their option was not given, and that null is how the
        /// constructor's rule checks and other callers test whether the option is present.
        /// </summary>
        public static FileName   DoubleClickedFileName  { get { return _i._doubleClickedFileName; } }
        public static FileName   ProjectFileName        { get { return _i._projectFileName; } }
        /// <summary>
        /// The macro and define getters return the stored lists themselves, so anything a caller
        /// adds or removes is seen by every later reader.
        /// </summary>
        public static List<string> ScriptMacros          { get { return _i._scriptMacros; } }
        public static List<string> VectorMacros          { get { return _i._vectorMacros; } }
        public static List<string> CompilerDefines       { get { return _i._compilerDefines; } }
        public static string     BuildDefine            { get { return _i._buildDefine; } }
        public static FileName   LogFileName            { get { return _i._logFileName; } }
        public static string     TestName               { get { return _i._testName; } }
        public static FileName   BuildLogFileName       { get { return _i._buildLogFileName; } }
        /// <summary>
        /// The first getter is true for only one of the two accepted syntax values; the second is
        /// true for either, since the field stays Invalid unless an option matched.
        /// </summary>
        public static bool       IsBelreZaEtpuAsmSyntax { get { return _i._etpuAsmSyntax == SyntaxETpuAsm.BelreZa; } }
        public static bool       IsEtpuAsmSyntaxOverriden        { get { return _i._etpuAsmSyntax != SyntaxETpuAsm.Invalid; } }
        public static bool       LogModeTestSuite       { get { return _i._logModeTestSuite; } }
        public static bool       QuietMode              { get { return _i._quietMode; } }
        public static List<int>  WarningSuppressionList { get { return _i._warningSuppressionList; } }

        /// <summary>
        /// AutoBuild, IAcceptLicense and NoBuild can also be set after parsing; the constructor's
        /// rule checks used whatever values were parsed from the command line.
        /// </summary>
        public static bool AutoBuild { set { _i._autoBuild = value; } get { return _i._autoBuild; } }
        public static bool AutoRun { get { return _i._autoRun; } }
        public static bool IAcceptLicense { set { _i._iAcceptLicense = value; } get { return _i._iAcceptLicense; } }

        /// <summary>
        /// A pass is recorded only when no result was recorded before: from NORMAL it becomes
        /// SCRIPT_PASS, while from SCRIPT_PASS or SCRIPT_FAIL it becomes SCRIPT_FAIL.
        /// </summary>
        public static void SetScriptExitCodeToPass()  { _i._exitCode = (_i._exitCode == AshExitCode.NORMAL) ? AshExitCode.SCRIPT_PASS : AshExitCode.SCRIPT_FAIL; }
        /// <summary>
        /// A failure overrides any earlier result, and after it SetScriptExitCodeToPass can only
        /// keep SCRIPT_FAIL.
        /// </summary>
        public static void SetScriptExitCodeToFail()  { _i._exitCode = AshExitCode.SCRIPT_FAIL; }
        /// <summary>
        /// True once either setter has run, so callers can tell a script-driven run from one with
        /// no script result.
        /// </summary>
        public static bool IsScriptExit               { get { return _i._exitCode == AshExitCode.SCRIPT_PASS || _i._exitCode == AshExitCode.SCRIPT_FAIL; } }
                                                      
        /// <summary>
        /// These four flags are static, not fields of _i, so they belong to the process rather than
        /// to a CmdLine instance, and the shown code only ever sets them to true.
        /// </summary>
        static bool _isUserClosing    = false;        //all 4 must all be false for us to return 0 (normal exit code)
        static bool _isAnyGasketBug   = false;
        static bool _isAnyGasketError = false;
        static bool _isAnyGasketWarning = false;
        
        public static void SetUserClosing()           { _isUserClosing    = true; }
        public static void SetGasketBug()             { _isAnyGasketBug   = true; }
        public static void SetGasketError()           { _isAnyGasketError = true; }
        public static void SetGasketWarning()         { _isAnyGasketWarning = true; }
        /// <summary>
        /// Example: after SetScriptExitCodeToPass and no flags set this returns 0; if
        /// SetGasketWarning was also called, or no script result was ever recorded so the code
        /// stays NORMAL, it returns 1.
        /// </summary>
        public static int  ExitCode                   { get { return (_i._exitCode == AshExitCode.SCRIPT_PASS && !_isUserClosing && !_isAnyGasketBug && !_isAnyGasketError && !_isAnyGasketWarning) ? 0 : 1; } }

        public static bool NoEnvFile                  { get { return _i._noEnvFile; } }
        public static bool RunMimized                 { get { return _i._runMimized; } }
        public static bool TestCheckUpdate            { get { return _i._testCheckUpdate; } }

        public static bool NoBuild { set { _i._noBuild = value; } get { return _i._noBuild; } }
        public static bool ForceDemoEtec              { get { return _i._forceDemoEtec; } }
        public static bool ForceDemoIde               { get { return _i._forceDemoIde; } }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public static List<string> GetTargetBuildEnabledList() { return _i._targetBuildEnables;  }

        /// <summary>
        /// Static, unlike the other option values. It keeps the text exactly as typed once it
        /// parses as an integer, so '-NetworkRetry=30' stores "30", and it stays null when the
        /// option is absent.
        /// </summary>
        static string _networkRetry = null;
        public static string NetworkRetry             { get { return _networkRetry; } }
        public static string NetworkCheckout          { get { return _i._networkCheckout; } }
        public static bool   NetworkCheckin           { get { return _i._networkCheckin; } }
        

        /// <summary>
        /// Parsing runs in a fixed order: a silent project lookup, then logging options, which
        /// Gasket needs early, then network licence actions, the help check, the real project
        /// lookup, the remaining helpers, the leftover-argument check and finally the cross-option
        /// rules.
        /// </summary>
        public CmdLine(bool isEnable)
        {
            _i = this;

            // With false, no arguments are collected, so every helper finds nothing and all values
            // keep their defaults, though the rule checks and Gasket calls below still run.
            if (isEnable)
            {
                bool firstPass = true;                          // skip the first string - its the exe path and name
                foreach (string commandLineArg in Environment.GetCommandLineArgs())
                {
                    if (!firstPass)
                    {
                        // Each argument is wrapped so helpers can mark it used; the wrappers keep
                        // command-line order, which decides which occurrence a single-take helper
                        // accepts.
                        _args.Add(new Arg(commandLineArg));
                    }
                    firstPass = false;
                }
            }

            // GetProjectFileName() must be run first since the 'get' routines must assume _projectFileName is valid
            GetProjectFileName(firstPass:true, fileName: ref _projectFileName);

            // On this first pass GetProjectFileName neither marks its argument used nor reports
            // errors, and its FAIL result is ignored; it only fills _projectFileName when the
            // named project exists, so GetLogFile and GetBuildLogFile can resolve relative paths
            // against it.
            if (GetLogFile()       == PASSFAIL.FAIL) InvalidOptionHandler();
            if (GetBuildLogFile()  == PASSFAIL.FAIL) InvalidOptionHandler();
            // Only 'TestSuite' is accepted as a mode value; anything else fails here and is
            // reported with the help text.
            if (GetLogMode()       == PASSFAIL.FAIL) InvalidOptionHandler();
            // Quiet mode is parsed early because its value is passed to Gasket right below, before
            // any later option could raise a dialog.
            if (GetRunQuiet()      == PASSFAIL.FAIL) InvalidOptionHandler();

            // must be early for proper logging initialization - RunQuiet() and LogFile()
            string value;
            // Quiet and test-suite mode are always passed, as "1" or "0", while the log file
            // option is passed only when -lf5= was given; the returned value is not used for these
            // three calls.
            Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Run_Quiet, QuietMode ? "1" : "0", out value);
            if (LogFileName != null)
                Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Log_File, LogFileName.Read(), out value);
            Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Log_Mode_Test_Suite, LogModeTestSuite ? "1" : "0", out value);

            // Each network helper that fails has already set _badArg, so InvalidOptionHandler can
            // name the offending argument.
            if (GetNetworkRetry()    == PASSFAIL.FAIL) { InvalidOptionHandler(); }
            if (GetNetworkCheckout() == PASSFAIL.FAIL) { InvalidOptionHandler(); }
            if (GetNetworkCheckin()  == PASSFAIL.FAIL) { InvalidOptionHandler(); }
            // Check-in and checkout are mutually exclusive and are rejected together before either
            // is sent to Gasket.
            if (NetworkCheckin && NetworkCheckout != null) InvalidCmdLineHandler("-networkCheckin and -networkCheckout cannot be specified simultaneosuly");

            // The retry time is handed to Gasket only when given, and it goes before any checkout
            // or check-in so those calls run with it in place.
            if (NetworkRetry != null) Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Network_Retry, NetworkRetry, out value);

            // For checkout, a zero return from Gasket is passed to ExitWithErrorCode with code 0
            // and anything else with code 1; in both cases the text Gasket placed in value becomes
            // the message.
            if (NetworkCheckout != null)
            {
                if (Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Network_Checkout, NetworkCheckout, out value) == 0) MainForm.ExitWithErrorCode(value, "Network Checkout", 0, GasketMsgFont.GMT_FontDefault);
                else                                                                                                  MainForm.ExitWithErrorCode(value, "Network Checkout", 1, GasketMsgFont.GMT_FontDefault);
            }
            // Check-in follows the same pattern with the fixed value "1", with code 0 on a zero
            // return and 1 otherwise.
            if (NetworkCheckin)
            {
                if (Gasket.SetCmdLineOption(GasketCmdLineOption.GCLO_Network_Checkin, "1", out value) == 0) MainForm.ExitWithErrorCode(value, "Network Checkin", 0, GasketMsgFont.GMT_FontDefault);
                else                                                                                       MainForm.ExitWithErrorCode(value, "Network Checkin", 1, GasketMsgFont.GMT_FontDefault);
            }

            // Test for helps request (do this before bad arg test because _badArg indeterminate if help request)
            foreach (Arg arg in _args)  
            {
                // Any one of the three help strings anywhere on the line wins, even when other
                // arguments are malformed, because this runs before the project check and the
                // leftover check.
                if (arg.Get == CMD_LINE_PRINT_HELP1 || arg.Get == CMD_LINE_PRINT_HELP2 || arg.Get == CMD_LINE_PRINT_HELP3)
                    MainForm.ExitWithErrorCode(GetHelpString(), "DevTool Command Line Options", 1, GasketMsgFont.GMT_FontFixedWidth100CharsPerLine);
            }

            // We want the 'Help' to be returned rather than a bad 
            // project file name, so the GetProjectFileName() is mostly 
            // done after the help test.  This mostly provides the loading 
            // of a nonexiststing project file to be done similar to AoO
            if (GetProjectFileName(firstPass: false, fileName: ref _projectFileName) == PASSFAIL.FAIL)
            {
                if (_projectFileName != null && _projectFileName.IsValidName())
                    MainForm.ExitWithErrorCode("The following project file that was passed on the command line does not exist:" + NL + NL + "    " + _projectFileName.Read(), "Project File Does Not Exist", 1, GasketMsgFont.GMT_FontDefault);
                else
                    InvalidOptionHandler();
            }

            // Must follow the second project lookup: a lone project argument is already marked
            // used by then, so it is not also taken as a double-clicked file.
            if (GetDoubleClickedFileName(ref _doubleClickedFileName) == PASSFAIL.FAIL)        InvalidOptionHandler();
            // The C, asm and state-machine helpers compare their full prefix including '=', so
            // '-ccd=' arguments are not taken as C files and are left for GetCompilerDefines.
            if (GetCFiles()                 == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetAsmFiles()               == PASSFAIL.FAIL)        InvalidOptionHandler();
            // Runs before GetScriptFileOptions; otherwise '-sm=x' would match the script helper's
            // shortened '-s' compare and become the script file 'm=x'.
            if (GetStateMachineFiles()      == PASSFAIL.FAIL)        InvalidOptionHandler();
            // Also before the script helper, because the syntax option begins with '-s' and would
            // otherwise be consumed as a script file.
            if (GetETpuAsmSyntax()          == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetScriptFileOptions()      == PASSFAIL.FAIL)        InvalidOptionHandler();
            // Before GetVectorFileOptions, for the same reason: '-vd=X' would otherwise become the
            // vector file 'd=X'.
            if (GetVectorMacros()           == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetVectorFileOptions()      == PASSFAIL.FAIL)        InvalidOptionHandler();
            // Collects -exe= values into _linkFiles, which DoMiddleProjectOverrides applies to the
            // build executable file type.
            if (GetLinkFile()               == PASSFAIL.FAIL)        InvalidOptionHandler();
            // The build define helper also has a shortened '-bd' match, but -blf5= arguments are
            // already consumed by GetBuildLogFile and so are skipped here as used.
            if (GetBuildDefine()            == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetScriptMacros()           == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetCompilerDefines()        == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetBuildEnables()           == PASSFAIL.FAIL)        InvalidOptionHandler();
            // The whole-word options are handled together; each is matched against the full
            // argument, so their order relative to the prefix helpers does not matter.
            if (GetSingletons()             == PASSFAIL.FAIL)        InvalidOptionHandler();
            if (GetTestName()               == PASSFAIL.FAIL)        InvalidOptionHandler();
            // Warning IDs must all parse as integers, otherwise the whole -ws= argument is
            // rejected.
            if (GetWarningSuppression()     == PASSFAIL.FAIL)        InvalidOptionHandler();

            // Every argument that no helper marked as used is an error; the first one found is
            // reported.
            foreach (Arg arg in _args)
            {
                if (!arg._isUsed)
                {
                    _badArg = arg;
                    // An unused argument that is longer than one of these prefixes and starts with
                    // it, ignoring case, gets a message suggesting that prefix, an '=' and the
                    // rest of the argument.
                    foreach (string compareStr in new string[] { "-p",             "-s",
                                                                 "-v",             "-ccd",
                                                                 "-d",             "-bd",
                                                                 "-lf5",           "-lfm",  
                                                                 "-tn",            "-ws",
                                                                 "-NetworkRetry",  "-NetworkCheckout"})
                    {
                        // be careful about overflow
                        if (compareStr.Length < arg.Get.Length) 
                        {
                            try
                            {
                                string sameFrontText = arg.Get.Substring(0, compareStr.Length);
                                if (AshUtil.StrEqualsCaseIgnore(compareStr, sameFrontText))
                                {
                                     string errMsg = "The DevTool-required equals sign (=)  may be missing." + Environment.NewLine +
                                                     Environment.NewLine + "Try this:" + Environment.NewLine +
                                                     "    " +  compareStr + "=" + arg.Get.Substring(compareStr.Length) + Environment.NewLine;
                                    _badArg._errorMsg = errMsg;
                                    break;
                                }

                            }
                            catch (Exception ex)
                            {
                                // An exception from the substring or the comparison is passed to
                                // Gasket.Bug with this fixed number instead of being thrown from
                                // the constructor.
                                Gasket.Bug(ex, 1273856503u);
                            }
                        }
                    }

                    // Called for every unused argument, whether or not a missing-equals hint was
                    // found, so the message falls back to the generic invalid-option text when
                    // _errorMsg is empty.
                    InvalidOptionHandler();
                }
            }


            // Quiet mode accepts either -AutoRun or -AutoBuild, while the source override rule
            // below demands both.
            bool autoRun = AutoRun || AutoBuild;
            // Overrides from -cc=, -asm= or -sm= are only allowed together with both -AutoRun and
            // -AutoBuild.
            if (IsSourceFileSpecified())
            {
                if (!AutoRun || !AutoBuild)
                    InvalidCmdLineHandler("Source file overrides can only be specified when using -AutoRun and -AutoBuild");
            }

            // Quiet mode needs an automatic start and a log file, since with no dialogs the log is
            // the only place messages can go.
            if (QuietMode)
            {
                if (!autoRun || LogFileName == null)
                    InvalidCmdLineHandler("Run quiet mode can only be specified with both -AutoRun and logging (-lf5=<>)");
            }

            // Test-suite logging is meaningless without a log file and is rejected on its own.
            if (LogModeTestSuite && LogFileName == null)
                InvalidCmdLineHandler("Test Suite log mode can only be specified when logging is enabled (-lf5=<>)");

            // A build log file is only valid with -AutoBuild; -AutoRun alone is not enough.
            if (BuildLogFileName != null && !AutoBuild)
                InvalidCmdLineHandler("Build logging can only be specified when -AutoBuild is also specified");

            // Must be done in this early constructor to keep the demo dialog controlled
            if (ForceDemoIde) Gasket.ForceDemo();
        }



        /// <summary>
        /// Uses _i._badArg, which callers must set first. A helper-supplied _errorMsg replaces the
        /// generic "invalid or unknown" sentence, and the help text is appended in both cases.
        /// </summary>
        private static void InvalidOptionHandler()
        {
            string errMsg = "Invalid or unknown option \"" + _i._badArg.Get + "\" encountered, or file not found.";
            if (AshUtil.IsValidStr(_i._badArg._errorMsg)) 
                errMsg = "An error was encounted with the following command line option:" + Environment.NewLine + "    " + _i._badArg.Get + Environment.NewLine + Environment.NewLine + _i._badArg._errorMsg;

            errMsg = errMsg + GetHelpString();
            MainForm.ExitWithErrorCode(errMsg, "Invalid Command Line", 1, GasketMsgFont.GMT_FontFixedWidth100CharsPerLine);
        }

        /// <summary>
        /// Built on each call, so the Gasket machine check decides every time whether the second
        /// block is included.
        /// </summary>
        public static string GetHelpString()
        {
            string helpStr = Environment.NewLine + CMD_LINE_HELP_STRING;
            if (Gasket.IsTeamBelreZaComputer())
                helpStr += CMD_LINE_HELP_STRING_BELREZA_ONLY;

            return helpStr;
        }

        /// <summary>
        /// Unlike InvalidOptionHandler, the message goes out without the help text and without
        /// referring to _badArg, because these are rule or combination errors rather than one bad
        /// argument.
        /// </summary>
        private static void InvalidCmdLineHandler(string message)
        {
            MainForm.ExitWithErrorCode(message, "Invalid Command Line", 1, GasketMsgFont.GMT_FontDefault);
        }

        /// <summary>
        /// Applies the collected -s=, -v=, -cc=, -asm=, -sm= and -exe= values to the project target
        /// by target. Target names and counts are read from ProjectFile and Gasket at call time,
        /// and any rule break goes to InvalidCmdLineHandler.
        /// </summary>
        public static void DoMiddleProjectOverrides()
        {
            // With more than one target every entry must name its target with '@@'; with one
            // target a plain file name is allowed.
            bool hasMutipleTargets = ProjectFile.GetTargetCount() > 1;
            foreach (UniversalFileType fileType in new UniversalFileType[] {UniversalFileType.PrimaryScriptETpu,
                                                                            UniversalFileType.Vector,
                                                                            UniversalFileType.SourceC,
                                                                            UniversalFileType.SourceAsmETpu,
                                                                            UniversalFileType.StateMachineETpu,
                                                                            UniversalFileType.InternalBuildExe})
            {
                // These three conditional chains must stay in step with each other and with the
                // array above; a new file type needs an entry in all of them, or srcList,
                // fileDescript or cmdLineOpt comes out null.
                List<string> srcList =  LookupFileInfo.IsPrimaryScriptFile(fileType) ? _i._scriptFiles : 
                                        LookupFileInfo.IsVectorFile(fileType)        ? _i._vectorFiles : 
                                        LookupFileInfo.IsCFile(fileType)             ? _i._cSourceFiles : 
                                        LookupFileInfo.IsAsmFile(fileType)           ? _i._asmSourceFiles :
                                        LookupFileInfo.IsStateMachineFile(fileType)  ? _i._stateMachineSourceFiles :  
                                        LookupFileInfo.IsInternalBuildExeFile(fileType) ? _i._linkFiles : null;

                string fileDescript =   LookupFileInfo.IsPrimaryScriptFile(fileType) ? "script" : 
                                        LookupFileInfo.IsVectorFile(fileType)        ? "vector" : 
                                        LookupFileInfo.IsCFile(fileType)             ? "'c' source code" : 
                                        LookupFileInfo.IsAsmFile(fileType)           ? "asm source code" : 
                                        LookupFileInfo.IsStateMachineFile(fileType)  ? "state machine" : 
                                        LookupFileInfo.IsInternalBuildExeFile(fileType) ? "link" : null;

                // The exe option text is chosen with IsInternalOrExternalBuildExeFile, while the
                // list and description use IsInternalBuildExeFile.
                string cmdLineOpt    =  LookupFileInfo.IsPrimaryScriptFile(fileType)    ? CMD_LINE_SCRIPT_FILE_NAME : 
                                        LookupFileInfo.IsVectorFile(fileType)           ? CMD_LINE_VECTOR_FILE_NAME : 
                                        LookupFileInfo.IsCFile(fileType)                ? CMD_LINE_C_FILE_NAME : 
                                        LookupFileInfo.IsAsmFile(fileType)              ? CMD_LINE_ASM_FILE_NAME : 
                                        LookupFileInfo.IsStateMachineFile(fileType)     ? CMD_LINE_STATE_MACHINE_FILE_NAME : 
                                        LookupFileInfo.IsInternalOrExternalBuildExeFile(fileType) ? CMD_LINE_EXE_FILE_NAME : null;

                // Reset for each file type, so one script and one vector per target are allowed at
                // the same time.
                List<string> createdTargetListToCatchDuplicates = new List<string>();

                if (srcList == null || fileDescript == null || cmdLineOpt == null)
                    Gasket.Bug("Missing parameter, DoProjectOverrides()");

                foreach (string srcStr in srcList)
                {
                    FileName srcTargetFileName = new FileName();
                    
                    // 'etpu_a@@prog.x' splits into "etpu_a", "" and "prog.x", three parts; a
                    // single '@' gives two parts and the whole string is then treated as the file
                    // name.
                    string[] targetFilePair = srcStr.Split('@');
                    bool fullDelim = targetFilePair.Length == 3;
                        
                    string target = "";
                    string optionPreface = " '" + cmdLineOpt + srcStr + "' ";

                    // A multi-target project without the full '@@' form is rejected outright,
                    // before any file check.
                    if (hasMutipleTargets && !fullDelim)
                        InvalidCmdLineHandler("Command line option  '" + cmdLineOpt + srcStr + "'  is missing a target name  (e.g. " + cmdLineOpt +  "etpu_a@@<filename>)");

                    else if (fullDelim)
                    {
                        // In the full form the third part is the file and the first part the
                        // target, which must match a Gasket target name, ignoring case.
                        srcTargetFileName.Open(targetFilePair[2]);
                        target = targetFilePair[0];
                        if(!IsValidTargetName(target))
                            InvalidCmdLineHandler("The target  '" + target + "'  specified in command line " + optionPreface + " is not valid");
                    }
                    else
                    {
                        // Single-target form: the target is whatever Gasket reports at index 0.
                        srcTargetFileName.Open(srcStr);
                        
                        GasketTargetType tempTargetType = GasketTargetType.GTT_INVALID;
                        // A nonzero return means there is no target, so the loop stops and no
                        // further entries of this file type are applied.
                        if (Gasket.GetTarget(0, ref target, ref tempTargetType) != 0) 
                            break; //not a project with targets
                    }

					// C, asm and state-machine files may be given several times per target, since
					// each adds a source file; scripts, vectors and exe files may appear only once
					// per target, so two plain '-s=' entries in a single-target project are
					// reported as duplicates.
					if (!LookupFileInfo.IsCFile(fileType) && !LookupFileInfo.IsAsmFile(fileType) && !LookupFileInfo.IsStateMachineFile(fileType) 
                        && AshUtil.IsStringInListUns(target, createdTargetListToCatchDuplicates))                   
                        InvalidCmdLineHandler("Duplicate " + fileDescript + " specified by command line " + optionPreface);

                    // Added after the check, so the second entry for the same target is the one
                    // reported.
                    createdTargetListToCatchDuplicates.Add(target);

                    // MakeCwd builds the base for RemoveRelativePath, so relative override paths
                    // are taken from the current working directory.
                    FileName modelDirFN = new FileName();
                    modelDirFN.MakeCwd("fn", "ext");
                        
                    srcTargetFileName.RemoveRelativePath(modelDirFN, srcTargetFileName);
                    // The exe file is the only type not checked for existence, since it may not
                    // exist yet; all others must already exist.
                    if (!LookupFileInfo.IsInternalBuildExeFile(fileType) && !srcTargetFileName.IsExist) // for NoBuild, the link file is the only file which we don't check for
                        InvalidCmdLineHandler("Non-existent " + fileDescript + " file specified in command line: " + optionPreface);

                    string dualCoreSameCodeTarget = null;
                    // For the same-code dual-core file types an override on a Core0 target is
                    // copied to its Core1 partner, but only when that partner is a real target
                    // name.
                    if (LookupFileInfo.IsDualCoreSameCodeFileType(fileType))
                    {
                        // yes, we explicitly define only two combinations of exclusive pairs because no one can 
                        // give us a 'strategy' to handle all combinations - maybe it is overkill and we should just hard wire for dual core
                        if (AshUtil.StrEqualsCaseIgnore("Ch1_Core0", target) && IsValidTargetName("Ch1_Core1"))
                        {
                            dualCoreSameCodeTarget = "Ch1_Core1";
                        }
                        else if (AshUtil.StrEqualsCaseIgnore("Ch2_Core0", target) && IsValidTargetName("Ch2_Core1"))
                        {
                            dualCoreSameCodeTarget = "Ch2_Core1";
                        }
                    }
                        
                    // Default message shown if ProjectFile leaves the text unchanged when it
                    // reports a failure.
                    string fullDescription = "Unknown error";

                    // A nonzero return rejects the option, with ProjectFile's description followed
                    // by the quoted option text.
                    if (ProjectFile.CmdLineOverrideOneTargetFile(target, fileType, srcTargetFileName, ref fullDescription) != 0)
                        InvalidCmdLineHandler(fullDescription + " " + optionPreface);

                    if (dualCoreSameCodeTarget != null)
                    { 
                        // The partner target gets the same file, and its failure is reported with
                        // the same option text, since the user named only the Core0 target.
                        if (ProjectFile.CmdLineOverrideOneTargetFile(dualCoreSameCodeTarget, fileType, srcTargetFileName, ref fullDescription) != 0)
                            InvalidCmdLineHandler(fullDescription + " " + optionPreface);
                    }
                }
            }
        }
        /// <summary>
        /// Applies the syntax override only when GetETpuAsmSyntax accepted a value; the argument
        /// picks which of the two syntaxes is forced.
        /// </summary>
        public static void DoLateProjectOverrides()
        {
            if (IsEtpuAsmSyntaxOverriden) ProjectFile.OverrideEtpuAsmSyntax(IsBelreZaEtpuAsmSyntax);
        }

        /// <summary>
        /// These predicates only test whether the lists are empty; the entries themselves are
        /// checked later by DoMiddleProjectOverrides.
        /// </summary>
        public static bool IsScriptFileSpecified()
        {
            return (_i._scriptFiles.Count > 0);
        }

        public static bool IsVectorFileSpecified()
        {
            return (_i._vectorFiles.Count > 0);
        }

        /// <summary>
        /// Used by the constructor to insist on both -AutoRun and -AutoBuild when any source file
        /// override is given.
        /// </summary>
        public static bool IsSourceFileSpecified()
        {
            return (_i._cSourceFiles.Count > 0 || _i._asmSourceFiles.Count > 0 || _i._stateMachineSourceFiles.Count > 0);
        }
        public static bool IsLinkFileSpecified()
        {
            return (_i._linkFiles.Count > 0);
        }

        /// <summary>
        /// Wraps one command-line argument with the used flag that drives leftover detection and an
        /// optional message that InvalidOptionHandler shows instead of the generic text.
        /// </summary>
        private class Arg 
        {
            private readonly string _str;
            /// <summary>
            /// Set by whichever helper consumes the argument; any argument still false after all
            /// helpers is reported as invalid.
            /// </summary>
            public  bool _isUsed;
            public  string _errorMsg;
            public Arg(string str)
            {
                _str = str;
            }
            public string Get
            {
                get { return _str; }
            }
            /// <summary>
            /// Produces text such as "-q,  USED" plus any error message, for inspecting the
            /// argument list.
            /// </summary>
            public override string ToString() 
            {
                string temp = _str + ",  " + (_isUsed ? "USED" : "NOT USED");
                if (_errorMsg != null) temp += "ERROR:  " + _errorMsg;
                return temp;
            }
        }



        #region private helper functions
        /// <summary>
        /// The two usable names also serve as the accepted option values, through ToString, so
        /// renaming a member changes what the command line accepts; Invalid marks "not given".
        /// </summary>
        enum SyntaxETpuAsm { BelreZa, Legacy, Invalid };

        /// <summary>
        /// Walks Gasket targets from index 0 until GetTarget returns nonzero, at most 100 of them,
        /// and compares each name to the argument, ignoring case.
        /// </summary>
        private static bool IsValidTargetName(string targetName)
        {
            for (int i = 0; i < 100; i++)
            {
                string temp = "";
                GasketTargetType tempType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(i, ref temp, ref tempType) != 0) 
					break;

				if (AshUtil.StrEqualsCaseIgnore(targetName, temp)) 
					return true;
            }
            return false;
        }

        /// <summary>
        /// Looks for a '-p=' argument first, and failing that treats a lone argument as a possible
        /// project or environment file. With firstPass true it never marks arguments used or sets
        /// _badArg; fileName is changed only on success, or on a failed second pass with a
        /// well-formed name.
        /// </summary>
        private static PASSFAIL GetProjectFileName(bool firstPass, ref FileName fileName)
        {
            Arg arg = null;
            FileName tempFileName = new FileName();
            bool isPrefaceGood = false;
            // Only unused arguments are examined, so on the second pass an argument consumed by an
            // earlier helper cannot be taken as the project.
            if (_i._args.Count >= 1)
            {
                foreach (Arg argIter in _i._args)
                {
                    if (!argIter._isUsed)
                    {
                        int projArgLen = CMD_LINE_PROJECT_FILE_NAME.Length;
                        try
                        {
                            if (projArgLen <= argIter.Get.Length)
                            {
                                // Guarded by the length check above, so an argument shorter than
                                // the prefix never reaches Substring.
                                string projArg = argIter.Get.Substring(0, projArgLen);

                                // accept upper or lower case for preface
                                if (AshUtil.StrEqualsCaseIgnore(projArg, CMD_LINE_PROJECT_FILE_NAME) || AshUtil.StrEqualsCaseIgnore(projArg, 0, CMD_LINE_PROJECT_FILE_NAME, 0, --projArgLen))
                                {
                                    // The base comes from MakeCwd, so a relative '-p=' path is
                                    // taken from the current working directory.
                                    FileName autoFileNameName = new FileName();
                                    autoFileNameName.MakeCwd("x", "txt");
                                    tempFileName.Open(argIter.Get.Substring(projArgLen));
                                    tempFileName.RemoveRelativePath(autoFileNameName, tempFileName);
                                    arg = argIter;
                                    // An explicit '-p=' counts as a project file whatever its
                                    // extension.
                                    isPrefaceGood = true;
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception while examining one argument goes to Gasket.Bug and the
                            // scan goes on with the next argument.
                            Gasket.Bug(ex, 4070172664u);
                        }
                    }
                }
            }

            // Becomes true when a lone argument has one of the two simulation project extensions
            // checked below, which are accepted even if the general project-type lookup does not
            // know them.
            bool isSimSetup = false;
            // With no '-p=' and exactly one argument, that argument may be a project file opened
            // directly, for example by double-clicking it.
            if (arg == null && _i._args.Count == 1)
            {
                arg = _i._args[0];
                tempFileName.Open(arg.Get);

                isSimSetup = (AshUtil.StrEqualsCaseIgnore(tempFileName.Extension, "ETpuSimProject") ||
                              AshUtil.StrEqualsCaseIgnore(tempFileName.Extension, "ETpuSysSimProject"));

                FileName projectFileName = new FileName();
                projectFileName.MakeCwd("x", "txt");
                tempFileName.RemoveRelativePath(projectFileName, tempFileName);

                // For a lone argument only the extension decides whether it is a project; a
                // non-project file is left for GetDoubleClickedFileName.
                isPrefaceGood = false;
            }

            // A lone environment file is mapped to the project beside it by trying each known
            // project extension on the same path.
            if (AshUtil.StrEqualsCaseIgnore(tempFileName.Extension, "AshEnv") && _i._args.Count == 1)
            {
                // With user name 'user1', 'C:\w\proj_user1.AshEnv' contains the suffix
                // '_user1.AshEnv' at index 9, so basename becomes 'C:\w\proj.AshEnv'.
                string suf = "_" + Environment.UserName + "." + tempFileName.Extension;
                string pname = tempFileName.Read();
                int index = pname.IndexOf(suf, StringComparison.OrdinalIgnoreCase);
                FileName basename = new FileName();
                // The suffix is looked for case-insensitively, and an index of 0 or none leaves
                // basename empty.
                if (index > 0)
                    basename.Open(pname.Substring(0, index) + ".AshEnv");

                // For each extension, the same-named project is tried before the one from the
                // user-free base name, and the first that exists replaces tempFileName.
                foreach (string extListItem in LookupFileInfo.GetDevToolProjectSuffixList())
                {
                    FileName pf = new FileName();
                    pf.MakeNewExtension(tempFileName, extListItem);
                    if (pf.IsExist)
                    {
                        tempFileName.Open(pf.Read());
                        break;
                    }
                    FileName bn = new FileName();
                    bn.MakeNewExtension(basename, extListItem);
                    if (bn.IsExist)
                    {
                        tempFileName.Open(bn.Read());
                        break;
                    }
                }
            }



            // A file counts as a project by its extension's file type, by an explicit '-p='
            // prefix, or by a simulation setup extension.
            bool fileTypeIsProjectFile = LookupFileInfo.IsProjectFile(LookupFileInfo.GetFileTypeFromExtension(tempFileName)) || isPrefaceGood || isSimSetup;

            // Without a project candidate the method returns PASS and leaves fileName untouched,
            // so a missing '-p=' is not an error.
            if (arg != null && fileTypeIsProjectFile) 
            {
                if (arg != null && tempFileName.IsExist)
                {
                    // Marking only on the second pass leaves the argument visible to the later
                    // lookup after the help check.
                    if (!firstPass) 
                        arg._isUsed = true;

                    fileName = tempFileName;
                    return PASSFAIL.PASS;
                }
                else
                {
                    if (!firstPass) 
                    {
                        // The error is recorded only on the second pass, so the silent first pass
                        // never reports a missing file ahead of a help request.
                        _i._badArg = arg;
                        _i._badArg._errorMsg = "The following file does not exist:" + Environment.NewLine + Environment.NewLine + "    " + tempFileName.Read() 
                                            + Environment.NewLine;
                        // A well-formed name is handed back even though the file is missing, which
                        // lets the constructor choose its specific "does not exist" message.
                        if (tempFileName.IsValidName())
                            fileName = tempFileName;
                    }
                    return PASSFAIL.FAIL;
                }
            }
            else 
            {
                return PASSFAIL.PASS;
            }
        }
        /// <summary>
        /// Applies only when exactly one argument was given and it is still unused after the
        /// project lookup. A non-option argument must name an existing file; a missing one fails
        /// with it as _badArg.
        /// </summary>
        private static PASSFAIL GetDoubleClickedFileName(ref FileName fileName)
        {
            if (_i._args.Count == 1 && !_i._args[0]._isUsed)
            {
                Arg arg = _i._args[0];
                string str = arg.Get;
                // An empty argument or one starting with '-' is left alone here and is judged by
                // the leftover check instead.
                if (str.Length > 0 && str[0]  != '-')
                {
                    FileName tempFileName = new FileName(str);
                    if (tempFileName.IsExist)
                    {
                        arg._isUsed = true;

                        fileName = new FileName();
                        FileName autoFileNameName = new FileName();
                        autoFileNameName.MakeCwd("x", "txt");
                        // The stored name is the existing file made absolute against the current
                        // working directory through RemoveRelativePath.
                        fileName.RemoveRelativePath(autoFileNameName, tempFileName);
                    }
                    else
                    {
                        _i._badArg = arg;
                        return PASSFAIL.FAIL;
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        private static PASSFAIL GetScriptFileOptions()
        {
            foreach(Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int scriptLen = CMD_LINE_SCRIPT_FILE_NAME.Length;
                    try
                    {
                        if (scriptLen <= argIter.Get.Length)
                        {
                            string fileArg = argIter.Get.Substring(0, scriptLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(fileArg, CMD_LINE_SCRIPT_FILE_NAME) || AshUtil.StrEqualsCaseIgnore(fileArg, 0, CMD_LINE_SCRIPT_FILE_NAME, 0, --scriptLen))
                            {
                                _i._scriptFiles.Add(argIter.Get.Substring(scriptLen));
                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception while examining one argument is passed to Gasket.Bug and
                        // the scan continues, so the method still returns PASS.
                        Gasket.Bug(ex, 962990784u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Collects every -v= argument the same way the script helper does, with the same shortened
        /// '-v' match, which is why vector macros must be read first.
        /// </summary>
        private static PASSFAIL GetVectorFileOptions()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_VECTOR_FILE_NAME.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string fileArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(fileArg, CMD_LINE_VECTOR_FILE_NAME) || AshUtil.StrEqualsCaseIgnore(fileArg, 0, CMD_LINE_VECTOR_FILE_NAME, 0, --argLen))
                            {
                                _i._vectorFiles.Add(argIter.Get.Substring(argLen));
                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 4054837914u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Collects every -exe= argument into _linkFiles; the value may again carry a '@@' target
        /// prefix.
        /// </summary>
        private static PASSFAIL GetLinkFile()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_EXE_FILE_NAME.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string fileArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(fileArg, CMD_LINE_EXE_FILE_NAME) || AshUtil.StrEqualsCaseIgnore(fileArg, 0, CMD_LINE_EXE_FILE_NAME, 0, --argLen))
                            {
                                _i._linkFiles.Add(argIter.Get.Substring(argLen));
                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 269710810u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Takes only the first -bd= argument and requires a C-style identifier: '-bd=MY_CHIP'
        /// passes, while '-bd=1CHIP' or '-bd=' fails and becomes _badArg.
        /// </summary>
        private static PASSFAIL GetBuildDefine()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_BUILD_DEFINE.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string buildDefArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(buildDefArg, CMD_LINE_BUILD_DEFINE) || AshUtil.StrEqualsCaseIgnore(buildDefArg, 0, CMD_LINE_BUILD_DEFINE, 0, --argLen))
                            {
                                string buildDefine = argIter.Get.Substring(argLen);

                                // The pattern allows a letter or underscore followed by letters,
                                // digits and underscores, with nothing else before or after.
                                Regex reType = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$", RegexOptions.CultureInvariant);
                                if (!reType.IsMatch(buildDefine))
                                {    
                                    _i._badArg = argIter;
                                    return PASSFAIL.FAIL;
                                }
                                _i._buildDefine = buildDefine;
                                
                                argIter._isUsed = true;

                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2972665083u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Accepts every -ccd= argument. Only the text before the first '=' must be an identifier,
        /// and the full '&lt;macro&gt;=&lt;val&gt;' text is stored unchanged: '-ccd=FOO=3' stores
        /// "FOO=3", while '-ccd=3=FOO' fails.
        /// </summary>
        private static PASSFAIL GetCompilerDefines()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_COMPILER_DEFINE.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string compDefArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(compDefArg, CMD_LINE_COMPILER_DEFINE) || AshUtil.StrEqualsCaseIgnore(compDefArg, 0, CMD_LINE_COMPILER_DEFINE, 0, --argLen))
                            {
                                string compDefine = argIter.Get.Substring(argLen);

                                // of the form "<macro>=<val>"
                                string[] typeMacroVal = compDefine.Split('=');

                                Regex reType = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$",RegexOptions.CultureInvariant);
                                // For '-ccd=FOO' with no '=' the whole value is the macro name, so
                                // a bare macro passes this check too.
                                if (!reType.IsMatch(typeMacroVal[0]))
                                {    
                                    _i._badArg = argIter;
                                    return PASSFAIL.FAIL;
                                }
                                
                                _i._compilerDefines.Add(compDefine);

                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 4251619859u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        
        /// <summary>
        /// Every -EnableCodeBuild= argument is accepted as given, including an empty value.
        /// </summary>
        private static PASSFAIL GetBuildEnables()
        {            
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_ENABLE_BUILD.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string buildDefArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(buildDefArg, CMD_LINE_ENABLE_BUILD) || AshUtil.StrEqualsCaseIgnore(buildDefArg, 0, CMD_LINE_ENABLE_BUILD, 0, --argLen))
                            {
                                string buildTarget = argIter.Get.Substring(argLen);
                                _i._targetBuildEnables.Add(buildTarget); 

                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 3958260639u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Turns each -d= argument into a preprocessor line after checking that the macro name is
        /// an identifier; a failure returns at once with that argument as _badArg.
        /// </summary>
        private static PASSFAIL GetScriptMacros()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_SCRIPT_DEFINE.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string scriptDefArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(scriptDefArg, CMD_LINE_SCRIPT_DEFINE) || AshUtil.StrEqualsCaseIgnore(scriptDefArg, 0, CMD_LINE_SCRIPT_DEFINE, 0, --argLen))
                            {
                                // string is of form "-d=<macro>=<val>"
                                string scriptDefine = argIter.Get.Substring(argLen);

                                // of the form "<macro>=<val>"
                                string[] macroTypeVal = scriptDefine.Split('=');

                                Regex reType = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$", RegexOptions.CultureInvariant);
                                if (!reType.IsMatch(macroTypeVal[0]))
                                {
                                    _i._badArg = argIter;
                                    return PASSFAIL.FAIL;
                                }

                                string directive;
                                // A bare macro gets the value 1: '-d=DEBUG' becomes '#define DEBUG
                                // 1'.
                                if (macroTypeVal.Length == 1)
                                {
                                    directive = "#define " + scriptDefine + " 1";
                                }
                                else
                                {
                                    // Everything after the first '=' is kept as the value, so
                                    // '-d=MODE=a=b' becomes '#define MODE a=b'.
                                    directive = "#define " + macroTypeVal[0] + " " + scriptDefine.Substring(macroTypeVal[0].Length + 1);
                                }
                                
                                _i._scriptMacros.Add(directive);

                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2523799084u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Same conversion as the script macros, for -vd= arguments: '-vd=FAST' becomes '#define
        /// FAST 1'.
        /// </summary>
        private static PASSFAIL GetVectorMacros()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_VECTOR_DEFINE.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string scriptDefArg = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(scriptDefArg, CMD_LINE_VECTOR_DEFINE) || AshUtil.StrEqualsCaseIgnore(scriptDefArg, 0, CMD_LINE_VECTOR_DEFINE, 0, --argLen))
                            {
                                // string is of form "-vd=<macro>=<val>"
                                string vectDefine = argIter.Get.Substring(argLen);

                                // of the form "<macro>=<val>"
                                string[] macroVal = vectDefine.Split('=');

                                Regex reType = new Regex(@"^[a-zA-Z_][a-zA-Z0-9_]*$", RegexOptions.CultureInvariant);
                                if (!reType.IsMatch(macroVal[0]))
                                {
                                    _i._badArg = argIter;
                                    return PASSFAIL.FAIL;
                                }

                                string directive;
                                if (macroVal.Length == 1)
                                {
                                    directive = "#define " + vectDefine + " 1";
                                }
                                else
                                {
                                    directive = "#define " + macroVal[0] + " " + vectDefine.Substring(macroVal[0].Length + 1);
                                }

                                _i._vectorMacros.Add(directive);

                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 831151495u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        
        /// <summary>
        /// Matches '-q' only as a whole argument, ignoring case, and stops at the first match, so a
        /// second '-q' stays unused and is rejected by the leftover check.
        /// </summary>
        private static PASSFAIL GetRunQuiet()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed && AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_QUIET_TO_LOG))
                {
                    if (_i._quietMode)
                    {
                        DuplicateArgError(argIter.Get);
                    }
                    _i._quietMode = true;
                    argIter._isUsed = true;
                    break;
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Checks every unused argument against each whole-word option, with no early stop, so any
        /// number of different singletons can be given together.
        /// </summary>
        private static PASSFAIL GetSingletons()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_FORCE_DEMO_ETEC))
                    {
                        // A repeat is reported through DuplicateArgError but still marked used, so
                        // it is not reported a second time as an unknown option.
                        if (_i._forceDemoEtec)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._forceDemoEtec = true;
                        argIter._isUsed = true;
                    }
                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_FORCE_DEMO_IDE))
                    {
                        if (_i._forceDemoIde)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._forceDemoIde = true;
                        argIter._isUsed = true;
                    }
                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_AUTO_RUN))
                    {
                        if (_i._autoRun)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._autoRun = true;
                        argIter._isUsed = true;
                    }

                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_NO_ENV_FILE))
                    {
                        if (_i._noEnvFile)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._noEnvFile = true;
                        argIter._isUsed = true;
                    }
                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_RUN_MIMIMIZED))
                    {
                        if (_i._runMimized)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._runMimized = true;
                        argIter._isUsed = true;
                    }
                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_TEST_CHECK_UPDAtE))
                    {
                        if (_i._testCheckUpdate)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._testCheckUpdate = true;
                        argIter._isUsed = true;
                    }
                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_NO_BUILD))
                    {
                        if (_i._noBuild)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._noBuild = true;
                        argIter._isUsed = true;
                    }
                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_AUTO_BUILD))
                    {
                        if (_i._autoBuild)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._autoBuild = true;
                        argIter._isUsed = true;
                    }

                    else if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_I_ACCEPT_LICENSE))
                    {
                        if (_i._iAcceptLicense)
                        {
                            DuplicateArgError(argIter.Get);
                        }
                        _i._iAcceptLicense = true;
                        argIter._isUsed = true;
                    }
                }
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Reports the repeat through Gasket.Error and returns; the caller goes on to set the flag
        /// again, so the option stays in effect.
        /// </summary>
        private static void DuplicateArgError(string duplicateArg)
        {
            Gasket.Error("The following command line argument is a duplicate:" + Environment.NewLine + Environment.NewLine +
                         "    " + duplicateArg + Environment.NewLine + Environment.NewLine + 
                         "This argument is only allowed to appear on the command line once." + Environment.NewLine);
        }

        /// <summary>
        /// Takes the first -lf5= argument and picks the base for a relative name in this order: the
        /// project found on the silent first pass, else the most recently used project if its
        /// folder exists, else the current working directory.
        /// </summary>
        private static PASSFAIL GetLogFile()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int logFileArgLen = CMD_LINE_LOG_FILE_NAME.Length;
                    try
                    {
                        if (logFileArgLen <= argIter.Get.Length)
                        {
                            string logFileArg = argIter.Get.Substring(0, logFileArgLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(logFileArg, CMD_LINE_LOG_FILE_NAME) || AshUtil.StrEqualsCaseIgnore(logFileArg, 0, CMD_LINE_LOG_FILE_NAME, 0, --logFileArgLen))
                            { 
                                // The name after the prefix is used as given; whether the file
                                // exists is not checked, since a log file may not exist yet.
                                FileName tempFileName = new FileName(argIter.Get.Substring(logFileArgLen));
                                if (ProjectFileName != null)
                                {
                                    tempFileName.RemoveRelativePath(ProjectFileName, tempFileName); // no relative path is single filename (rare only)
                                }
                                else                                                              
                                {
                                    // Read only when no project was named, so a log file can be
                                    // given on its own, for example together with a lone
                                    // double-clicked file.
                                    MostRecentlyUsed mru = new MostRecentlyUsed();
                                    FileName lastProjectName = new FileName(mru.GetLastProjectName());
                                    if (lastProjectName.IsFilesDirExist)
                                    {
                                        tempFileName.RemoveRelativePath(lastProjectName, tempFileName);// ... or the log file to Mru Project wiith filname then assume it's in the same directory as the last project
                                    }
                                    else
                                    {
                                        // Last fallback: only the bare name and extension are kept
                                        // and placed in the current working directory.
                                        tempFileName.MakeCwd(tempFileName.Name, tempFileName.Extension); // ...last resort put it in the same directory (rare since logs come after a project is opened)
                                    }
                                }
                                _i._logFileName = tempFileName;
                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2861927529u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Resolves the -blf5= build log path with the same three-step base rule as GetLogFile; the
        /// constructor later rejects it unless -AutoBuild is also given.
        /// </summary>
        private static PASSFAIL GetBuildLogFile()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int logFileArgLen = CMD_LINE_BUILD_LOG_FILE_NAME.Length;
                    try
                    {
                        if (logFileArgLen <= argIter.Get.Length)
                        {
                            string logFileArg = argIter.Get.Substring(0, logFileArgLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(logFileArg, CMD_LINE_BUILD_LOG_FILE_NAME) || AshUtil.StrEqualsCaseIgnore(logFileArg, 0, CMD_LINE_BUILD_LOG_FILE_NAME, 0, --logFileArgLen))
                            { 
                                FileName tempFileName = new FileName(argIter.Get.Substring(logFileArgLen));
                                if (ProjectFileName != null)
                                {
                                    tempFileName.RemoveRelativePath(ProjectFileName, tempFileName); // no relative path is single filename (rare only)
                                }
                                else                                                             
                                {
                                    MostRecentlyUsed mru = new MostRecentlyUsed();
                                    FileName lastProjectName = new FileName(mru.GetLastProjectName());
                                    if (lastProjectName.IsFilesDirExist)
                                    {
                                        tempFileName.RemoveRelativePath(lastProjectName, tempFileName);// ... or the log file to Mru Project wiith filname then assume it's in the same directory as the last project
                                    }
                                    else
                                    {
                                        tempFileName.MakeCwd(tempFileName.Name, tempFileName.Extension); // ...last resort put it in the same directory (rare since logs come after a project is opened)
                                    }
                                }
                                _i._buildLogFileName = tempFileName;
                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2861927530u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Unlike most helpers, the compare uses the full prefix including '=', with no shortened
        /// fallback, so '-ccd=' arguments are not taken here and a missing '=' is not accepted.
        /// </summary>
        private static PASSFAIL GetCFiles()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_C_FILE_NAME.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length && AshUtil.StrEqualsCaseIgnore(argIter.Get.Substring(0, argLen), 0, CMD_LINE_C_FILE_NAME, 0, argLen))
                        {
                            string cFile = argIter.Get.Substring(argLen);
                            FileName nameExt = new FileName(cFile);

                            _i._cSourceFiles.Add(cFile);
                            argIter._isUsed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2239943318u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Same full-prefix match as the C helper; an asm value with the DFI extension is rejected
        /// through ExitWithErrorCode before it can be stored.
        /// </summary>
        private static PASSFAIL GetAsmFiles()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_ASM_FILE_NAME.Length;
                    try
                    {                        
                        if (argLen <= argIter.Get.Length && AshUtil.StrEqualsCaseIgnore(argIter.Get.Substring(0, argLen), 0, CMD_LINE_ASM_FILE_NAME, 0, argLen))
                        {
                            string asmFile = argIter.Get.Substring(argLen);
                            FileName nameExt = new FileName(asmFile);

                            if (AshUtil.StrEqualsCaseIgnore(nameExt.Extension, "DFI"))
                                MainForm.ExitWithErrorCode("Legacy '.DFI' files cannot be specified on the command line." + Environment.NewLine + "Use  '.PSC'  files instead.", "Command Line", 1, GasketMsgFont.GMT_FontDefault);

                            _i._asmSourceFiles.Add(asmFile);
                            argIter._isUsed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 345715017u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Collects -sm= values with the full-prefix match; like the other source lists, these are
        /// only allowed with both -AutoRun and -AutoBuild.
        /// </summary>
        private static PASSFAIL GetStateMachineFiles()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_STATE_MACHINE_FILE_NAME.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length && AshUtil.StrEqualsCaseIgnore(argIter.Get.Substring(0, argLen), 0, CMD_LINE_STATE_MACHINE_FILE_NAME, 0, argLen))
                        {
                            string smFile = argIter.Get.Substring(argLen);
                            FileName nameExt = new FileName(smFile);

                            _i._stateMachineSourceFiles.Add(smFile);
                            argIter._isUsed = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 3118688354u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Takes the first -lfm= argument and accepts only 'TestSuite', ignoring case; any other
        /// value fails with that argument as _badArg, and it is not marked used.
        /// </summary>
        private static PASSFAIL GetLogMode()
        {
            foreach(Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int logModeArgLen = CMD_LINE_LOG_MODE.Length;
                    try
                    {
                        if (logModeArgLen <= argIter.Get.Length)
                        {
                            string logModeArg = argIter.Get.Substring(0,logModeArgLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(logModeArg, CMD_LINE_LOG_MODE) || AshUtil.StrEqualsCaseIgnore(logModeArg, 0, CMD_LINE_LOG_MODE, 0, --logModeArgLen))
                            {
                                if (AshUtil.StrEqualsCaseIgnore(argIter.Get.Substring(logModeArgLen), "TestSuite" ))
                                {
                                    _i._logModeTestSuite = true;
                                }
                                else  
                                {
                                    _i._badArg = argIter;
                                    return PASSFAIL.FAIL;
                                }
                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 1016474822u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Takes the first -tn= argument as the test name without checking it, so an empty name is
        /// accepted.
        /// </summary>
        private static PASSFAIL GetTestName()
        {
            foreach(Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int testNameLen = CMD_LINE_TEST_NAME.Length;
                    try
                    {
                        if (testNameLen <= argIter.Get.Length)
                        {
                            string testNameArg = argIter.Get.Substring(0, testNameLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(testNameArg, CMD_LINE_TEST_NAME) || AshUtil.StrEqualsCaseIgnore(testNameArg, 0, CMD_LINE_TEST_NAME, 0, --testNameLen))
                            {
                                _i._testName = argIter.Get.Substring(testNameLen);
                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 306584951u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        //-SyntaxETpuAsm=BelreZa || -SyntaxETpuAsm=Legacy
        private static PASSFAIL GetETpuAsmSyntax()
        {
            // Unlike the other helpers, a bad value is still marked used and the loop ends before
            // returning FAIL, so the leftover check cannot replace the specific message stored in
            // _errorMsg.
            PASSFAIL retVal = PASSFAIL.PASS;
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int argLen = CMD_LINE_SYNTAX_ETPU_ASM.Length;
                    try
                    {
                        if (argLen <= argIter.Get.Length)
                        {
                            string cmdLineOption = argIter.Get.Substring(0, argLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(cmdLineOption, CMD_LINE_SYNTAX_ETPU_ASM) || AshUtil.StrEqualsCaseIgnore(cmdLineOption, 0, CMD_LINE_SYNTAX_ETPU_ASM, 0, --argLen))
                            {
                                string syntaxArg = argIter.Get.Substring(argLen);
                                if (AshUtil.StrEqualsCaseIgnore(syntaxArg, SyntaxETpuAsm.BelreZa.ToString()))
                                {
                                    _i._etpuAsmSyntax = SyntaxETpuAsm.BelreZa;
                                }
                                else if (AshUtil.StrEqualsCaseIgnore(syntaxArg, SyntaxETpuAsm.Legacy.ToString()))
                                {
                                    _i._etpuAsmSyntax = SyntaxETpuAsm.Legacy;
                                }
                                else
                                {
                                    // Lists the two accepted forms, built from the option text and
                                    // the enum names, so the message stays in step with what the
                                    // comparison above accepts.
                                    string errMsg = "Invalid option specified in the  '" + CMD_LINE_SYNTAX_ETPU_ASM + "'  command line." + Environment.NewLine
                                        + " Valid Options:  '" + CMD_LINE_SYNTAX_ETPU_ASM + SyntaxETpuAsm.BelreZa.ToString() + "'  and  '"
                                        + CMD_LINE_SYNTAX_ETPU_ASM + SyntaxETpuAsm.Legacy.ToString() + "'" + Environment.NewLine;

                                    _i._badArg = argIter;
                                    _i._badArg._errorMsg = errMsg;
                                    retVal = PASSFAIL.FAIL;
                                }
                                // Reached on success and on failure alike, so only the first
                                // syntax option is ever examined.
                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2815408935u);
                    }
                }
            }
           
            return retVal;
        }

        // -ws=<ID1,ID2, id3, 4, 5, ... etc>
        private static PASSFAIL GetWarningSuppression()
        {
            // Accepts every -ws= argument and adds all of its IDs; any part that does not parse as
            // an integer rejects the whole argument, even after earlier IDs were added.
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int suppressArgLen = CMD_LINE_WARNING_SUPPRESS.Length;
                    try
                    {
                        if (suppressArgLen <= argIter.Get.Length)
                        {
                            string suppressArg = argIter.Get.Substring(0, suppressArgLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(suppressArg, CMD_LINE_WARNING_SUPPRESS) || AshUtil.StrEqualsCaseIgnore(suppressArg, 0, CMD_LINE_WARNING_SUPPRESS, 0, --suppressArgLen))
                            {
                                // '-ws=112,113' yields 112 and 113; '-ws=112,' leaves an empty
                                // last part that fails to parse, while a space beside a comma is
                                // tolerated by Int32.TryParse.
                                string[] suppressNumStrList = argIter.Get.Substring(suppressArgLen).Split(',');
                                foreach (string suppressNumStr in suppressNumStrList)
                                {
                                    int suppressNum;
                                    if (!Int32.TryParse(suppressNumStr, out suppressNum))
                                    {
                                        _i._badArg = argIter;
                                        return PASSFAIL.FAIL;
                                    }
                                    _i._warningSuppressionList.Add(suppressNum);
                                }
                                argIter._isUsed = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2575309625u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Takes the first -NetworkRetry= argument and requires an integer, which the help text
        /// describes as seconds; the text is kept in the static _networkRetry for Gasket.
        /// </summary>
        private static PASSFAIL GetNetworkRetry()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int networkRetryLen = CMD_LINE_NETWORK_LICENSE_RETRY.Length;
                    try
                    {
                        if (networkRetryLen <= argIter.Get.Length)
                        {
                            string networkRetryArg = argIter.Get.Substring(0, networkRetryLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(networkRetryArg, CMD_LINE_NETWORK_LICENSE_RETRY) || AshUtil.StrEqualsCaseIgnore(networkRetryArg, 0, CMD_LINE_NETWORK_LICENSE_RETRY, 0, --networkRetryLen))
                            {
                                string networkRetry = argIter.Get.Substring(networkRetryLen);
                                int numRetries;
                                // The parsed number only validates the text, so a negative value
                                // such as '-5' passes here.
                                if (!Int32.TryParse(networkRetry, out numRetries))
                                {
                                    _i._badArg = argIter;
                                    return PASSFAIL.FAIL;
                                }
                                _networkRetry = networkRetry;

                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 1487553239u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Stores the first -NetworkCheckout= value unchecked; the constructor hands it to Gasket,
        /// and Gasket's return code decides the exit code.
        /// </summary>
        private static PASSFAIL GetNetworkCheckout()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    int networkCheckoutLen = CMD_LINE_NETWORK_LICENSE_CHECKOUT.Length;
                    try
                    {
                        if (networkCheckoutLen <= argIter.Get.Length)
                        {
                            string networkCheckoutArg = argIter.Get.Substring(0, networkCheckoutLen);

                            // accept upper or lower case for equality test
                            if (AshUtil.StrEqualsCaseIgnore(networkCheckoutArg, CMD_LINE_NETWORK_LICENSE_CHECKOUT) || AshUtil.StrEqualsCaseIgnore(networkCheckoutArg, 0, CMD_LINE_NETWORK_LICENSE_CHECKOUT, 0, --networkCheckoutLen))
                            {
                                _i._networkCheckout = argIter.Get.Substring(networkCheckoutLen);

                                argIter._isUsed = true;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Gasket.Bug(ex, 2988579487u);
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Sets the check-in flag from the first whole-argument match, ignoring case; a second
        /// '-NetworkCheckin' stays unused and is rejected by the leftover check.
        /// </summary>
        private static PASSFAIL GetNetworkCheckin()
        {
            foreach (Arg argIter in _i._args)
            {
                if (!argIter._isUsed)
                {
                    if (AshUtil.StrEqualsCaseIgnore(argIter.Get, CMD_LINE_NETWORK_LICENSE_CHECKIN))
                    {
                        _i._networkCheckin = true;
                        argIter._isUsed = true;
                        break;
                    }
                }
            }
            return PASSFAIL.PASS;
        }
        #endregion
    }// class
}// namespace

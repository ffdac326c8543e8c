/*
 * The simulator library's entry points, the half of SafeNativeMethods that Gasket.cs calls (the
 * Win32 half is SafeNativeMethods.cs). Conventions, as the wrappers use them: every string travels
 * as a NUL-terminated byte[] buffer the library may write into; ref arguments are in/out; int[]
 * symbol paths end with -1; enums go as their int value; bool is a 4-byte BOOL; most calls return
 * PASSFAIL. On Windows the library is gasket.dll; on Linux the stand-in built from stubs/sim is
 * loaded as libgasket.so from the program's folder.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms.GasketWindowsForms;

namespace DevTool
{
    internal static partial class SafeNativeMethods
    {
        /// <summary>
        /// The name has no extension, so the runtime adds the platform's own prefix and suffix when
        /// it probes for the library. Every import below names this constant, so changing it moves
        /// all the entry points at once. Each one also declares Cdecl, which must match how the
        /// library exports its functions; on 32-bit x86 a mismatch leaves the stack unbalanced
        /// after each call.
        /// </summary>
        private const string Simulator = "gasket";

        // Licence and product

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL force_demo();

        /// <summary>
        /// Nine scalar results come back through ref arguments and six text results through byte[]
        /// buffers. bufLength is the only length passed for those six buffers.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_license_info(
            ref bool isTeamBelreZaComputer, ref bool isFullLicense, ref int invoiceNum,
            ref uint maintenanceStart, ref uint maintenanceEnd, ref uint releaseDate,
            ref uint versionHi, ref uint versionLo, ref uint versionChar,
            byte[] product, byte[] user, byte[] licenseType, byte[] releaseDateStr,
            byte[] defaultDemo, byte[] installSubDir, int bufLength);

        /// <summary>
        /// The answer comes back only through the ref flag. get_license_info also reports a flag of
        /// the same name.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_belreza_computer(bool unused, ref bool isTeamBelreZaComputer);

        /// <summary>
        /// productType is a plain int rather than an enum, so the caller supplies the number
        /// directly.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_product_type(int productType);

        /// <summary>
        /// productName goes in as a NUL-terminated buffer. status and type come back through ref
        /// enums, which the library writes as ints.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_product_license_info(byte[] productName, ref LICENSE_STATUS status, ref LICENSE_TYPE type);

        // Handlers, messages, command line and IDE settings

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_handlers(FuncPtrType_ScreenMessageHandler screenHandler,
            FuncPtrType_ChkDevToolHandler chkDevToolHandler, FuncPtrType_StoreNewAnalogData storeNewAnalogData);

        /// <summary>
        /// The marshaler turns each delegate into a native function pointer, and that pointer does
        /// not keep the delegate alive. The caller must therefore hold references to these
        /// delegates, and to those given to set_handlers, for as long as the library may call them
        /// back.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_trace_handler(TraceLogMain traceLogMain, TraceLogPrint traceLogPrint);

        /// <summary>
        /// Returns the screen handler's answer (a GasketMsgRtn).
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern int make_message(byte[] msg1, byte[] msg2, GasketMsgMake msgMake, GasketMsgFont msgFont);

        /// <summary>
        /// option picks which command-line setting optionStr carries. The library's reply is
        /// written into the response buffer.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_cmd_line_option(GasketCmdLineOption option, byte[] optionStr, byte[] response);

        /// <summary>
        /// Each call passes a single define, so a list of defines takes one call per entry.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_build_define(byte[] define);

        /// <summary>
        /// isSet picks between storing and reading the setting. The three ref flags, default,
        /// non-command-line and true, go both ways in the same call.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_set_ide_is_setting(IDE_IS_SETTINGS setting, bool isSet,
            ref bool defaultVal, ref bool nonCmdLineVal, ref bool trueVal);

        /// <summary>
        /// For one setting, the library reports through the ref flag whether it counts as a
        /// dev-tool alert.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_is_dev_tool_alert(IDE_IS_SETTINGS setting, ref bool isDevToolAlert);

        /// <summary>
        /// Ties one setting to the place a message was disabled: a tab name, a row number and a
        /// warning suppression id.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_message_disable_info(IDE_IS_SETTINGS setting, byte[] tabName, int row, int warningSuppressionId);

        /// <summary>
        /// Turns a setting's text name into its IDE_IS_SETTINGS value and default flag. The other
        /// setting calls take that enum, not the name.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL lookup_ide_is_setting(byte[] name, ref IDE_IS_SETTINGS setting, ref bool defaultVal);

        /// <summary>
        /// All three values are plain ints: the time units and the counts of leading and trailing
        /// digits.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_time_display_settings(int timeUnits, int leadingDigits, int trailingDigits);

        // Files, targets, run control and time

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL do_file(byte[] targetName, byte[] fileName, GasketFileType fileType,
            GasketFileAction fileAction, int indexOrChannel);

        /// <summary>
        /// searchOrder and isProject are ref arguments, so one call both passes them in and
        /// receives the library's values for the file at index.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL do_source_code_search(byte[] targetName, byte[] fileName, GasketFileAction fileAction,
            int index, ref int searchOrder, ref bool isProject);

        /// <summary>
        /// Reports the name and target type of the target at targetIndex.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_target_info(int targetIndex, byte[] name, ref GasketTargetType targetType);

        /// <summary>
        /// One entry point both reads and changes the active target. isGet selects the direction,
        /// and targetIndex carries the index in whichever direction that is.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_set_active_target(ref int targetIndex, bool isGet);

        /// <summary>
        /// The channel number comes back through the ref int.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_active_etpu_chan(ref int chanNum);

        /// <summary>
        /// One call returns the halt flag, the source, mixed-listing and script positions, the
        /// state-machine names, and the pop and exit kinds for the named target. None of its eight
        /// text buffers comes with a length.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_active_info(byte[] targetName, ref bool isHalted,
            byte[] srcFileName, ref int srcLine, ref int mixedLine, byte[] scriptFileName, ref int scriptLine,
            byte[] stateMachineFileName, byte[] stateName, byte[] currentStateName, byte[] previousStateName,
            byte[] lastTransitionName, ref GasketPopType popType, ref GasketScriptExitType scriptExitType);

        /// <summary>
        /// stepRun picks the kind of run. count, the file, state and line, the time from
        /// kiloseconds down to nanoseconds, and the angle in cycles, degrees and hundredths are all
        /// passed on every call, whatever stepRun selects.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_to_running(GasketStepRun stepRun, int count, byte[] targetName,
            byte[] fileName, byte[] stateName, int fileLine, bool isMixedAsm,
            int ks, int sec, int ms, int us, int ns, int angleCycles, int angleDegrees, int angleHundredths);

        /// <summary>
        /// PASS while the simulation keeps running, FAIL once it has stopped.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL run_objects_for_awhile();

        /// <summary>
        /// timeType picks which time is read. The value comes back split across three 32-bit words
        /// named most, middle and least.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_time(GasketTimeType timeType, int targetIndex, ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// The target's femtoseconds per clock comes back as a single uint.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_femtoseconds_per_clock(int targetIndex, ref uint femtoseconds);

        /// <summary>
        /// For one channel and entry index, this returns a step count, a RAM count and a time,
        /// given in the same three-word form as get_time.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_worst_case_thread_length(int targetIndex, int chanNum, int entryIndex,
            ref int steps, ref int rams, ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// transition is the input. The library writes its explanation text into the second buffer.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL lookup_spd816_sm_transition_explanation(byte[] transition, byte[] explanation);

        /// <summary>
        /// The ETPU2 flag and the code size for the named target come back through ref arguments.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_loaded_etpu_info(byte[] targetName, ref bool isETpu2, ref int codeSize);

        /// <summary>
        /// subId names the part. The code and data sizes and three variant flags come back through
        /// ref arguments.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_etpu_mem_sizes(byte[] subId, ref int codeSize, ref int dataSize,
            ref bool isDualETpu, ref bool isETpu2, ref bool isETpu2P);

        /// <summary>
        /// Reports numClusters for the register definition file named in the buffer.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_gtm_reg_def_file_info(byte[] fileName, ref int numClusters);

        // Source view: mixed assembly, coverage, breakpoints, call stack, code addresses

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_mixed_asm_line(byte[] targetName, byte[] fileName, byte[] asmLine, int mixedLine);

        /// <summary>
        /// Returns a handle for one target and file, so the _via_handle calls below can fetch lines
        /// without passing both names each time.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_mixed_asm_handle(byte[] targetName, byte[] fileName, ref int handle);

        /// <summary>
        /// Gives the same result as get_mixed_asm_line, but keyed by the handle from
        /// get_mixed_asm_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_mixed_asm_line_via_handle(int handle, byte[] asmLine, int mixedLine);

        /// <summary>
        /// Tests whether mixedLine in the handle's listing is an assembly line, without copying out
        /// any text.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL is_mixed_asm_line_via_handle(int handle, int mixedLine, ref bool isAsmLine);

        /// <summary>
        /// Coverage for one mixed line comes back as a uint of flags.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_coverage(byte[] targetName, byte[] fileName, int mixedLine, ref uint flags);

        /// <summary>
        /// fileLine and asmOffset are in/out: they go in as the requested spot and come back moved
        /// to the nearest valid one. isSource picks source or listing lines, the same pair of
        /// choices add_breakpoint takes.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL find_nearest_valid_line(byte[] fileName, bool isSource, ref int fileLine, ref int asmOffset);

        /// <summary>
        /// handle is an input chosen by the caller, not a result. It is the key that
        /// get_breakpoint_status later takes. Activity, the three hit counts, the condition and the
        /// action are all set in this single call.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_breakpoint(byte[] fileName, int fileLine, bool isSource, int asmOffset, bool isActive,
            int hitCountCurrent, int hitCountTrigger, int hitCountLimit, byte[] condExpr, byte[] action, int handle);

        /// <summary>
        /// Returns the current hit count of the breakpoint added under this handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_breakpoint_status(int handle, ref int hitCountCurrent);

        /// <summary>
        /// Takes no handle; one call removes every breakpoint.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL delete_all_breakpoints();

        /// <summary>
        /// The call data for the given line is written into callData, which has no length argument.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_call_stack_by_line(int targetIndex, int line, byte[] callData);

        /// <summary>
        /// callDepth picks a frame. The pcAddr and frameAddr it returns are exactly the pair that
        /// set_call_stack_context takes.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_call_stack_context_by_line(int targetIndex, int callDepth, byte[] funcName,
            byte[] fileName, ref int lineNum, ref uint pcAddr, ref uint frameAddr);

        /// <summary>
        /// Moves the context to the frame named by a pc and frame address pair, such as
        /// get_call_stack_context_by_line returns.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_call_stack_context(int targetIndex, uint pcAddr, uint frameAddr);

        /// <summary>
        /// Describes one code address: the disassembly, the opcode value and format as text, the
        /// source file, both line numbers and a line string.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_code_address_info(int targetIndex, uint address, byte[] disAsm,
            byte[] opcodeVal, byte[] opcodeFormat, byte[] fileName, ref int fileLine, ref int mixedFileLine, byte[] fileLineStr);

        /// <summary>
        /// Two text results for one address: an outer-function match and an exact-address match.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_code_symbol_by_address(int targetIndex, uint address, byte[] outerFunctionMatch, byte[] exactAddrMatch);

        /// <summary>
        /// functionNum comes back here and is the key get_etpu_function_name takes. strLen is
        /// passed along with the three text buffers.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_etpu_function_info(int targetIndex, int channelNum, uint threadStartAddr,
            ref uint functionNum, byte[] functionName, byte[] threadName, byte[] activityInfo, int strLen);

        /// <summary>
        /// Looks up only the name, keyed by a function number. strLen is passed along with the
        /// buffer.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_etpu_function_name(int targetIndex, uint functionNum, byte[] functionName, int strLen);

        // Memory, registers and settings

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_mem_win_info(GasketTargetType targetType, int funcCode,
            ref uint maxAddress, ref uint bytesPerData, ref uint bytesPerAddress, ref int menuOrder,
            ref GasketSymbolMemoryType symbolMemoryType, byte[] name, int bufLength);

        /// <summary>
        /// winType selects which text window is produced for the target and channel. bufLength is
        /// passed along with the text buffer.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_fast_text_win(int targetIndex, int chanIndex, int winType, byte[] text, int bufLength);

        /// <summary>
        /// isRead picks read or write, and data carries the value in either direction as a uint.
        /// isValid comes back as a flag.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL read_write_memory(int targetIndex, uint address, int funcCode, int numBytes,
            bool isRead, ref bool isValid, ref uint data);

        /// <summary>
        /// settingType and accessType select what is accessed and how. Every ref uint, flag and
        /// option is passed on every call, so each needs an assignable variable even when the
        /// chosen setting uses none of them, as C# requires for ref.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL setting_access(int targetIndex, SETTING_ACCESS_DATA_TYPE settingType,
            REG_ACCESS_TYPE accessType, int funcCode,
            ref uint data_1, ref uint data_2, ref uint data_3, ref uint data_4, ref uint data_5,
            ref uint data_6, ref uint data_7, ref uint data_8, ref uint data_9, ref uint data_10,
            ref uint data_16, ref uint data_24, ref uint data_32,
            ref bool isActiveRow, ref bool isSupported, ref uint option,
            byte[] str, byte[] fileName, byte[] runtimeToolTip);

        /// <summary>
        /// Maps one address to a GTM location: register type, module type, cluster, channel and
        /// array index. The module type it returns is the key that get_gtm_module_info takes.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_gtm_control_symbol_by_address(int targetIndex, int funcCode, uint address,
            ref SETTING_ACCESS_DATA_TYPE registerType, ref GTM_MODULE_TYPE moduleType,
            ref int clusterNum, ref int channelNum, ref int arrayIndex);

        /// <summary>
        /// For one module type, this returns the cluster count and channels per cluster, plus
        /// mnemonic and description text.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_gtm_module_info(GTM_MODULE_TYPE moduleType, ref int clusterCnt,
            ref int channelPerClusterCnt, byte[] mnemonic, byte[] description);

        /// <summary>
        /// Returns the mask for one address on the target.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_mc33816_address_mask(int targetIndex, uint address, ref uint mask);

        // Symbols: variables, types, enumerations

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_set_symbol_by_name(int targetIndex,
            byte[] name, byte[] baseName, byte[] val, byte[] type, byte[] address,
            int chanHint, ref int isChanVar, ref int canExpand, ref uint enumAddress,
            GasketSymbolDisplayType format, int[] symPath, GasketSymbolGetSet readWrite,
            GasketSymbolTypeHint typeHint, int option, bool usePoppableContext);

        /// <summary>
        /// enumAddress is the value the symbol calls return. This call opens a handle over that
        /// enumeration's literals and gives their count. Each literal is then read with
        /// get_enum_literal_by_index, and the handle is ended with release_enum_literal_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_enum_literal_handle(uint enumAddress, ref int count, ref uint literalHandle);

        /// <summary>
        /// Returns one literal's name and int value, selected by index under a handle from
        /// get_enum_literal_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_enum_literal_by_index(uint literalHandle, int index, byte[] name, ref int value);

        /// <summary>
        /// Ends a handle obtained from get_enum_literal_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL release_enum_literal_handle(uint literalHandle);

        /// <summary>
        /// Looks up by address instead of by name. actualAddress and actualSize come back alongside
        /// the text results, and readWrite again picks the direction.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_set_symbol_by_address(int targetIndex, uint address, bool getBaseMember,
            ref uint actualAddress, ref uint actualSize, byte[] name, byte[] val, byte[] type, byte[] addressOut,
            ref int chanHint, ref int isChanVar, ref int canExpand, ref uint enumAddress,
            GasketSymbolDisplayType format, int[] symPath, GasketSymbolGetSet readWrite,
            GasketSymbolTypeHint typeHint, int option);

        /// <summary>
        /// The script-side lookup takes the script's fileName and returns fullName. Unlike the
        /// by-name call, it takes no channel or type hint.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_set_script_symbol_by_name(int targetIndex, byte[] fileName,
            byte[] name, byte[] fullName, int[] symPath, byte[] val, byte[] type, ref int canExpand,
            GasketSymbolDisplayType format, GasketSymbolGetSet readWrite);

        /// <summary>
        /// Opens a handle over the local variables of chanNum and returns their count. It is used
        /// together with get_local_variable_by_index and release_local_variable_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_local_variable_handle(int targetIndex, int chanNum, bool chanMustBeActive,
            ref int symCnt, ref uint handle);

        /// <summary>
        /// Returns one local's name and flags, selected by index under a handle from
        /// get_local_variable_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_local_variable_by_index(int targetIndex, uint handle, int index,
            byte[] name, ref int isChanVar, ref int canExpand);

        /// <summary>
        /// Ends a handle from get_local_variable_handle, for the same targetIndex it was opened
        /// with.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL release_local_variable_handle(int targetIndex, uint handle);

        /// <summary>
        /// Opens a handle over the global variables of one storage class, with register variables
        /// optionally included, and returns their count.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_global_variable_handle(int targetIndex, int storageClass, bool includeRegVars,
            ref int symCnt, ref uint handle);

        /// <summary>
        /// Returns one global's name and expand flag, selected by index under a handle from
        /// get_global_variable_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_global_variable_by_index(int targetIndex, uint handle, int index,
            byte[] name, ref int canExpand);

        /// <summary>
        /// Ends a handle from get_global_variable_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL release_global_variable_handle(int targetIndex, uint handle);

        /// <summary>
        /// Opens a handle over script variables; getAllDefs widens the set. Their count comes back
        /// in symCnt.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_script_variable_handle(int targetIndex, bool getAllDefs, ref int symCnt, ref uint handle);

        /// <summary>
        /// Returns one script variable's name, symbol type and expand flag, selected by index under
        /// its handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_script_variable_by_index(int targetIndex, uint handle, int index,
            byte[] name, ref GasketSymbolType type, ref int canExpand);

        /// <summary>
        /// Ends a handle from get_script_variable_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL release_script_variable_handle(int targetIndex, uint handle);

        /// <summary>
        /// typeId comes back and is the value that add_struct_union_member and add_global_symbol
        /// take. The type must therefore be added before its members.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_struct_union_type(int targetIndex, byte[] fileName, byte[] typeName,
            bool isStruct, uint byteSize, ref uint typeId);

        /// <summary>
        /// structUnionTypeId is the typeId from add_struct_union_type. memberTypeId names the
        /// member's own type, and offset and size place the member within the type.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_struct_union_member(int targetIndex, uint structUnionTypeId, byte[] memberName,
            bool isBitfield, GasketSymbolType symbolType, uint memberTypeId, uint offset, uint size);

        /// <summary>
        /// typeId comes back and is the value that add_enumeration_literal takes as enumTypeId.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_enumeration_type(int targetIndex, byte[] fileName, byte[] typeName,
            uint byteSize, ref uint typeId);

        /// <summary>
        /// Adds one literal name and its int value per call.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_enumeration_literal(int targetIndex, uint enumTypeId, byte[] literalName, int value);

        /// <summary>
        /// typeId comes from one of the add_ type calls. The storage class, symbol type and address
        /// mode enums are passed alongside it.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_global_symbol(int targetIndex, byte[] fileName, byte[] name,
            GasketSymbolStorageClass storageClass, GasketSymbolType symbolType, GasketSymbolAddressMode addressMode,
            uint typeId, uint address);

        /// <summary>
        /// Opens a handle over the target's timers and returns their count.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_timer_handle(int targetIndex, ref int timerCnt, ref uint handle);

        /// <summary>
        /// Returns one timer's name, selected by index under a handle from get_timer_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_timer_by_index(int targetIndex, uint handle, int index, byte[] name);

        /// <summary>
        /// Ends a handle from get_timer_handle.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL release_timer_handle(int targetIndex, uint handle);

        // Scripts

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL is_script_command_valid(int cmdIndex, byte[] cmdName, byte[] scriptTargetList, int paramCnt);

        /// <summary>
        /// Checks a single parameter of command cmdIndex against the paramType text.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL is_script_command_param_valid(int cmdIndex, int paramIndex, byte[] paramType);

        // Waveforms, nodes and trace

        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_oldest_data_time(int targetIndex, WAVEFORM_TYPE waveformType, int nodeNum,
            ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// The reference time goes in by value as three words. roundType chooses how it is matched,
        /// and the node's states and time come back by ref.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_node_by_time(int targetIndex, GasketNodeDataType dataType,
            uint refMost, uint refMiddle, uint refLeast, GasketNodeRoundTime roundType, int nodeNum, int getChanState,
            ref int state, ref uint pinState, ref uint chanState, ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// nextType says how to step from index. pinStateIn and chanStateIn go in by value, while
        /// the states and time found come back by ref.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_node_by_index(int targetIndex, GasketNodeDataType dataType, GasketNodeNextIndex nextType,
            int index, int nodeNum, int getChanState, uint pinStateIn, uint chanStateIn,
            ref int state, ref uint pinState, ref uint chanState, ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// Returns the latest waveform activity time for one node, as three words.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_recent_waveform_activity_time(int targetIndex, NODE_NUM nodeNum,
            ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// Reports through the ref flag whether behaviour data exists for the node.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_node_behavior_available(int targetIndex, NODE_NUM nodeNum, ref bool available);

        /// <summary>
        /// Starts a walk over the node data. The name returned here is what get_next_node_data
        /// takes as prevName.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_first_node_data(int targetIndex, byte[] name, ref int nodeNum, ref bool isVectorOverride);

        /// <summary>
        /// Each call passes in the name from the call before it and receives the next name and node
        /// number.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_next_node_data(int targetIndex, byte[] prevName, byte[] name,
            ref int nodeNum, ref bool isVectorOverride);

        /// <summary>
        /// nodeNum comes back and is what remove_discrete_node_symbol and the node queries take.
        /// chanNum and isChanVar are in/out, and the other flags go in by value.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL add_discrete_node_symbol(int targetIndex, byte[] name, byte[] fullName, int[] symPath,
            ref int chanNum, ref bool isChanVar, bool isScript, bool isStateMachine, bool isInternalNode,
            bool forceAdd, bool isSkipAdd, ref int nodeNum);

        /// <summary>
        /// nodeNum is a number from add_discrete_node_symbol or get_discrete_node_by_index.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL remove_discrete_node_symbol(int targetIndex, int nodeNum);

        /// <summary>
        /// Returns one entry by index: its names, node number, data type, maximum then minimum, and
        /// the flags describing the node.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_discrete_node_by_index(int targetIndex, int index, byte[] name, byte[] baseName,
            ref int nodeNum, ref DISCRETE_NODE_DATA_TYPES dataType, ref float maxValue, ref float minValue,
            ref bool isAvailable, ref int chanHint, ref bool isScript, ref bool isStateMachineNode,
            ref bool isInternalNode, ref bool isStatic);

        /// <summary>
        /// For a node number, returns the base name, symPath, channel hint and script flag; symPath
        /// is passed as an int[].
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_discrete_node_extended_data(int targetIndex, int nodeNum, byte[] baseName,
            int[] symPath, ref int chanHint, ref bool isScript);

        /// <summary>
        /// The search time goes in by value. The value, index and time found come back by ref, and
        /// getEnumName is passed together with the enumName buffer.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_discrete_node_state_by_time(int targetIndex, uint findMost, uint findMiddle,
            uint findLeast, GasketNodeRoundTime roundType, int nodeNum, ref int index, ref float value,
            ref uint most, ref uint middle, ref uint least, bool getEnumName, byte[] enumName);

        /// <summary>
        /// startIndex goes in by value and nextType gives the direction. The index and value
        /// reached come back by ref.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_discrete_node_state_by_index(int targetIndex, GasketNodeNextIndex nextType, int nodeNum,
            int startIndex, ref int index, ref float value, ref uint most, ref uint middle, ref uint least);

        /// <summary>
        /// The maximum comes before the minimum.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_discrete_node_data_range(int targetIndex, int nodeNum,
            uint startMost, uint startMiddle, uint startLeast, uint endMost, uint endMiddle, uint endLeast,
            ref float maxValue, ref float minValue, ref int numPoints, ref DISCRETE_NODE_DATA_TYPES dataType);

        /// <summary>
        /// Enables or disables logging for a whole node group with one flag.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL enable_disable_log_group(int targetIndex, NODE_GROUP group, bool isEnable);

        /// <summary>
        /// Reads a thread group's mask; set_thread_group_mask writes the same mask back.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_thread_group_mask(int targetIndex, THREAD_GROUP threadGroup, ref uint mask);

        /// <summary>
        /// Writes a thread group's mask by value; get_thread_group_mask reads it.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL set_thread_group_mask(int targetIndex, THREAD_GROUP threadGroup, uint mask);

        /// <summary>
        /// isGet picks read or store. chanMask goes in by value, while the validity and support
        /// flags and isDeviceWide come back by ref.
        /// </summary>
        [DllImport(Simulator, CallingConvention = CallingConvention.Cdecl)]
        public static extern PASSFAIL get_set_trace(bool isGet, int targetIndex, TraceType traceType,
            ref bool isValidType, ref bool isStoreEnabled, uint chanMask, ref bool isChanSupported,
            ref IsDeviceWide isDeviceWide);
    }
}

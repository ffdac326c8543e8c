/*
 * Enumerations that cross the boundary between Gasket and the simulator library. They are passed
 * as their underlying int, so the numbers here are the ones both sides agree on. Where the code
 * fixes a value (a table indexed by the enum, a literal sent in place of a member, a count) the
 * value is given explicitly; the rest follow in declaration order from zero.
 */

/// <summary>
/// Target kinds of the simulated system. LookupTargetInfo indexes five tables by (int)type and its
/// start-up check requires exactly these five members, GTT_INVALID first.
/// </summary>
public enum GasketTargetType
{
    GTT_INVALID = 0,
    GTT_SIM_ETPU = 1,
    GTT_SIM32 = 2,
    GTT_MC33816 = 3,
    GTT_GTM = 4,
}

/// <summary>
/// Kinds of file that do_file opens, closes, saves or names.
/// </summary>
public enum GasketFileType
{
    GFT_INVALID = 0,
    GFT_MtdtApp,
    GFT_MtdtBuild,
    GFT_LegacyProject,
    GFT_PrimaryScript,
    GFT_StartupScript,
    GFT_Vector,
    GFT_StateMachine,
    GFT_Source,
    GFT_Exe,
    GFT_CodeCoverageStats,
    GFT_CodeLoad,
    GFT_SymbolTable,
    GFT_TraceBuffer,
}

public enum GasketFileAction
{
    GFA_Open = 0,
    GFA_Close,
    GFA_Save,
    GFA_GetName,
}

/// <summary>
/// Value formats for symbol reads. The names GSDT_decimal, GSDT_hex and GSDT_float are stored in
/// project files through ToString, so their spelling is fixed.
/// </summary>
public enum GasketSymbolDisplayType
{
    GSDT_Invalid = 0,
    GSDT_DevTool_default,
    GSDT_DevTool_Hex,
    GSDT_decimal,
    GSDT_hex,
    GSDT_float,
}

public enum GasketSymbolGetSet
{
    GSGS_READ = 0,
    GSGS_WRITE,
}

/// <summary>
/// What symbols an address space has; GSTT_NO_SYMBOLS is the preset of GetMemWinInfo.
/// </summary>
public enum GasketSymbolMemoryType
{
    GSTT_NO_SYMBOLS = 0,
    GSMT_CODE_SYMBOLS,
    GSMT_CODE_AND_DATA_SYMBOLS,
    GSMT_CONTROL_SYMBOLS,
    GSMT_BUS_MASTER_SYMBOLS,
}

public enum GasketSymbolTypeHint
{
    GSTH_None = 0,
}

public enum GasketSymbolType
{
    GST_unknown = 0,
    GST_U16,
    GST_U32,
    GST_S32,
    GST_F64,
    GST_Enum,
    GST_Struct,
    GST_Union,
    GST_Pointer,
}

public enum GasketSymbolStorageClass
{
    GSSC_None = 0,
}

public enum GasketSymbolAddressMode
{
    GSAM_SPI = 0,
}

/// <summary>
/// Run commands armed by set_to_running.
/// </summary>
public enum GasketStepRun
{
    GSR_INVALID = 0,
    GSR_GO,
    GSR_RESET,
    GSR_RESET_AND_GO,
    GSR_STOP,
    GSR_STEP_OVER,
    GSR_STEP_INTO,
    GSR_STEP_OUT,
    GSR_STEP_SCRIPT,
    GSR_STEP_ASSEMBLY,
    GSR_STEP_ANYTHING,
    GSR_STEP_THREAD_START,
    GSR_STEP_THREAD_END,
    GSR_STEP_ANGLE_TICK,
    GSR_STEP_ANGLE_TEETH,
    GSR_GOTO_CURSOR,
    GSR_GOTO_ABS_TIME,
    GSR_GOTO_DELTA_TIME,
    GSR_GOTO_ABS_ANGLE,
    GSR_GOTO_DELTA_ANGLE,
}

public enum GasketTimeType
{
    GTT_CURRENT_TIME = 0,
    GTT_ETPU_TCR1_COUNTER_PERIOD,
}

public enum GasketCmdLineOption
{
    GCLO_Auto_Run = 0,
    GCLO_Build_Define,
    GCLO_Script_Define,
    GCLO_Vector_Define,
    GCLO_Warning_Suppress,
    GCLO_Test_Name,
    GCLO_Run_Quiet,
    GCLO_Log_File,
    GCLO_Log_Mode_Test_Suite,
    GCLO_Network_Retry,
    GCLO_Network_Checkout,
    GCLO_Network_Checkin,
    GCLO_Record_Exit_log,
}

/// <summary>
/// Message kinds for make_message and the screen handler. Gasket sends the literal 2 with the
/// title "Internal Bug", so GMM_WARNING_BUG is 2.
/// </summary>
public enum GasketMsgMake
{
    GMM_MESSAGE = 0,
    GMM_WARNING = 1,
    GMM_WARNING_BUG = 2,
    GMM_ERROR = 3,
    GMM_FATAL_BUG = 4,
    GMM_MESSAGE_AND_TITLE = 5,
    GMM_MESSAGE_HAS_OK_BUTTON_ONLY = 6,
    GMM_ERROR_CAUSE_BUILD_OUTPUT_TO_JUST_POP = 7,
    GMM_MESSAGE_CAUSE_EXPLAIN_TAB_TO_POP = 8,
}

/// <summary>
/// Gasket sends the literal 0 as the default font.
/// </summary>
public enum GasketMsgFont
{
    GMT_FontDefault = 0,
    GMT_FontFixedWidth100CharsPerLine = 1,
    GMT_FOR_USER_SOURCE_VIEW = 2,
}

/// <summary>
/// The user's answer to a screen message, returned to the library as an int.
/// </summary>
public enum GasketMsgRtn
{
    GMR_RtnOk = 0,
    GMR_RtnCancel = 1,
    GMR_RtnContinue = 2,
}

/// <summary>
/// What the IDE pops when a target halts.
/// </summary>
public enum GasketPopType
{
    GPT_INVALID = 0,
    GPT_SourceFile,
    GPT_ScriptFile,
    GPT_StateMachine,
    GPT_GotoTime,
}

public enum GasketScriptExitType
{
    GSET_INVALID = 0,
    GSET_SCRIPT_EXIT_PASS,
    GSET_SCRIPT_EXIT_FAIL,
}

/// <summary>
/// The product variant told to the library; the same values as DevTool.ProductType.
/// </summary>
public enum GasketProductType
{
    GPRT_Invalid = 0,
    GPRT_ETpuIde = 1,
    GPRT_Cpu32Ide = 2,
    GPRT_Mc33816Ide = 3,
    GPRT_GtmIde = 4,
    GPRT_FullSysIde = 5,
}

/// <summary>
/// MC33816 global-variable classes for get_global_variable_handle.
/// </summary>
public enum GasketMc33816VarStorageClass
{
    GMVSC_DATABANKS = 0,
    GMVSC_GPRS,
    GMVSC_IMMEDIATE_VARS,
    GMVSC_INDEXED_VARS,
    GMVSC_SPECIALMODULE_VARS,
}

/// <summary>
/// Coverage of one mixed line. Gasket compares the whole flag word, so a word with two flags set
/// reads as off.
/// </summary>
public enum COVERAGE_FLAG : uint
{
    COVERAGE_OFF = 0,
    COVERAGE_ALL_HIT = 0x01,
    COVERAGE_ENTRY_INFERRED_HIT = 0x02,
    COVERAGE_C_HIT_PARTIAL = 0x04,
    COVERAGE_ASM_BRANCH_TRUE_HIT = 0x08,
    COVERAGE_ASM_BRANCH_FALSE_HIT = 0x10,
    COVERAGE_BRANCH_NO_HIT = 0x20,
    COVERAGE_INSTR_NO_HIT = 0x40,
}

/// <summary>
/// Data types of discrete (variable) waveform nodes.
/// </summary>
public enum DISCRETE_NODE_DATA_TYPES
{
    DN_Unknown = 0,
    DN_Integer,
    DN_Float,
    DN_Enumerated,
}

/// <summary>
/// GTM modules named in window definition files (@@ASH@@MODULETYPE@@) and returned for GTM
/// control addresses.
/// </summary>
public enum GTM_MODULE_TYPE
{
    GTM_MODULE_INVALID = 0,
    GTM_MODULE_TOM,
    GTM_MODULE_ATOM,
}

/// <summary>
/// Function codes (address spaces) named by register fields. Valid function codes are never
/// negative, and a missing one parses as the zero value, so Invalid sits below them.
/// </summary>
public enum FuncCode
{
    Invalid = -1,
    eTpuCtrl = 7,
}

/// <summary>
/// Analog nodes pushed by the library through StoreNewAnalogData. AnalogDataStorageMgr keeps slot
/// k for the node whose value is k, registering them in this order; ANALOG_NODE_CNT follows them.
/// </summary>
public enum ANALOG_NODE_NUM
{
    MC33816_DC_DC_V_BOOST = 0,
    MC33816_DC_DC_V_BATT = 1,
    MC33816_DC_DC_V_DRIVER = 2,
    MC33816_DC_DC_I_INDUCTOR = 3,
    MC33816_DC_DC_I_CAPACITOR = 4,
    MC33816_DC_DC_I_SENSE = 5,
    MC33816_DC_DC_I_LOAD = 6,
    MC33816_DAC_1_VOLTAGE = 7,
    MC33816_DAC_2_VOLTAGE = 8,
    MC33816_DAC_3_VOLTAGE = 9,
    MC33816_DAC_4L_VOLTAGE = 10,
    MC33816_DAC_4H_VOLTAGE = 11,
    MC33816_DAC_4NEG_VOLTAGE = 12,
    MC33816_BOOST_DAC_VOLTAGE = 13,
    MC33816_SENSE1_VOLTS = 14,
    MC33816_SENSE2_VOLTS = 15,
    MC33816_SENSE3_VOLTS = 16,
    MC33816_SENSE4_VOLTS = 17,
    MC33816_INECTOR1_AMPS = 18,
    MC33816_INECTOR2_AMPS = 19,
    MC33816_INECTOR3_AMPS = 20,
    MC33816_INECTOR4_AMPS = 21,
    MC33816_INECTOR5_AMPS = 22,
    MC33816_INECTOR6_AMPS = 23,
    MC33816_INECTOR7_AMPS = 24,
    MC33816_INECTOR8_AMPS = 25,
    MC33816_HBRIDGE1_AMPS = 26,
    MC33816_HBRIDGE2_AMPS = 27,
    MC33816_HS1_AMPS = 28,
    MC33816_HS2_AMPS = 29,
    MC33816_HS3_AMPS = 30,
    MC33816_HS4_AMPS = 31,
    MC33816_HS5_AMPS = 32,
    MC33816_LS1_AMPS = 33,
    MC33816_LS2_AMPS = 34,
    MC33816_LS3_AMPS = 35,
    MC33816_LS4_AMPS = 36,
    MC33816_LS5_AMPS = 37,
    MC33816_LS6_AMPS = 38,
    MC33816_LS7_AMPS = 39,
    ETPU_MOTOR_ANGLE = 40,
    ANALOG_NODE_CNT = 41,
}

/// <summary>
/// LookupUnit holds one row per unit at the unit's value, in this order. AnalogUnits answers
/// AU_UNIT_LESS when no row matches, which SignalsNames reads as AU_NONE.
/// </summary>
public enum ANALOG_UNIT
{
    AU_INVALID = 0,
    AU_VOLTS = 1,
    AU_AMPS = 2,
    AU_DEGREES = 3,
    AU_UNIT_LESS = 4,
    AU_NONE = AU_UNIT_LESS,
}

/*
 * Trace records (TraceData.cs): the library packs these into the p0..p3 words of TraceLogMain.
 */

/// <summary>
/// Which counter a TCR2 change record reports (_p1).
/// </summary>
public enum COUNTER_TICK_TYPE
{
    COUNTER_TICK_TYPE_TCR2 = 0,
    COUNTER_TICK_TYPE_TOOTH,
    COUNTER_TICK_TYPE_ANGLE,
}

/// <summary>
/// Angle mode of a TCR2 change record (_p3); disabled adds no text.
/// </summary>
public enum ETPU_ANGLE_MODE
{
    ETPU_ANGLE_MODE_DISABLED = 0,
    ETPU_ANGLE_MODE_NORMAL,
    ETPU_ANGLE_MODE_HIGH_RATE,
    ETPU_ANGLE_MODE_HALT,
}

/// <summary>
/// Exception records (_p1).
/// </summary>
public enum EXCEPTION_TYPE
{
    EXCEPTION_BUS_ERROR = 0,
    EXCEPTION_ADDR_FAULT,
    EXCEPTION_LEGAL_ILLEGAL,
    EXCEPTION_ILLEGAL_ILLEGAL,
    EXCEPTION_A_F_LINE_FAULT,
    EXCEPTION_BKPNT_INSTR,
    EXCEPTION_CHK_CHK2,
    EXCEPTION_ZERO_DIVIDE,
    EXCEPTION_PRIV_VIOL,
    EXCEPTION_FRAME_ERROR,
    EXCEPTION_INTR,
    EXCEPTION_TRAP,
    EXCEPTION_ILLEGAL_INSTR,
    EXCEPTION_NEIGHBOR_MCS_CHAN_WR_PROTECTED,
}

/// <summary>
/// GTM ARU access kind, bits 28-30 of _p1.
/// </summary>
public enum ARU_TYPE
{
    ARU_BLOCKED_READ_START = 0,
    ARU_UNBLOCKED_READ_START,
    ARU_READ_DONE,
    ARU_BLOCKED_WRITE_START,
    ARU_UNBLOCKED_WRITE_START,
    ARU_WRITE_DONE,
}

/// <summary>
/// ARU source, bits 12-23 of _p1.
/// </summary>
public enum ARU_SOURCE
{
    ARU_SRC_TIM0 = 0,
    ARU_SRC_MCS0,
}

/// <summary>
/// ARU destination, bits 0-11 of _p1.
/// </summary>
public enum ARU_DESTINATION
{
    ARU_DST_MCS0 = 0,
    ARU_DST_ATOM0,
}

/// <summary>
/// GTM MCS error records (_p1); GMEI_NO_ERROR reports the error cleared.
/// </summary>
public enum GTM_MCS_ERROR_ID
{
    GMEI_NO_ERROR = 0,
    GMEI_ECC,
    GMEI_MEMORY_OVERFLOW,
    GMEI_INVALID_OPCODE,
    GMEI_DIVIDE_BY_ZERO,
    GMEI_BAD_ADJACENT_REG_WRITE,
    GMEI_PROTECTED_MEM_WRITE,
    GMEI_INVALID_BUS_MASTER_ACCESS,
}

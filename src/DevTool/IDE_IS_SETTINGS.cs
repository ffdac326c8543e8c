/*
 * Numbers every option and alert switch of the environment as one run of consecutive integers,
 * bracketed by MIN_IDE_IS_SETTING and MAX_IDE_IS_SETTING. Only MIN and the derived count have
 * explicit values. Every other member takes the value of the line above plus one, so its number
 * depends only on where it stands. In order, the members cover reset actions, load and verify
 * switches, general alerts, alerts grouped by chip prefix, per-chip reset options, and view and
 * memory-window preferences. NUM_IDE_IS_SETTING is computed from the two brackets, so it follows
 * any insertion without being edited.
 */
namespace DevTool
{
    public enum IDE_IS_SETTINGS
    {
        /// <summary>
        /// Valid settings lie strictly between the brackets. ON_RESET_REREAD_SCRIPT is 11235 and
        /// SETTING_OBSOLETE_DO_NOT_USE is 11425, so a range test must exclude MIN and MAX
        /// themselves.
        /// </summary>
        MIN_IDE_IS_SETTING = 11234,	// used for is_setting dialogs
        /// <summary>
        /// The ON_RESET run holds six members. ON_RESET_BEHAVIOR_FAILURE_CLEAR and
        /// ON_RESET_DATA_RAM_RANDOM take their slots in the same run, whether or not they carry the
        /// internal-api note.
        /// </summary>
        ON_RESET_REREAD_SCRIPT,	/* only supported for internal api calls */
        ON_RESET_RE_WRITE_CODE,	/* only supported for internal api calls */
        ON_RESET_DATA_RAM_ZERO,	/* only supported for internal api calls */
        ON_RESET_DATA_RAM_RANDOM,	/* only supported for internal api calls */
        ON_RESET_BEHAVIOR_FAILURE_CLEAR,
        ON_RESET_CLEAR_SCRIPT_FAILURE,	/* only supported for internal api calls */
        ELF_LOAD_GLOBAL_DATA,	/* load unproteced global image data */
        CONTINUOUS_VERIFY_ON,
        /// <summary>
        /// The ALERT_ON_ members without a chip prefix run up to ALERT_ON_ZERO_DIVIDE. The prefixed
        /// groups that follow continue the same numbering, with no gap between them.
        /// </summary>
        ALERT_ON_BEHAVIOR_FAILURE,
        ALERT_ON_OBSOLETE_SET_FREQ_SCRIPT,
        ALERT_ON_OBSOLETE_VERIFY_VERSION_SCRIPT,
        ALERT_ON_SCRIPT_FAILURE,
        ALERT_ON_BAD_AT_TIME_SCRIPT,
        ALERT_ON_BAD_U32_ADDR_SCRIPT,
        ALERT_ON_BAD_U24_ADDR_SCRIPT,
        ALERT_ON_BAD_U16_ADDR_SCRIPT,
        ALERT_ON_BAD_WR_SCRIPT,
        ALERT_ON_CODE_LOAD_FAILURE,
        ALERT_ON_VECTOR_LOAD_FAILURE,
        ALERT_ON_COVERAGE_FAILURE,
        ALERT_ON_NON_ASCII_SCRIPT,
        ALERT_ON_PRINT_PASS_SCRIPT,	/* used by scripts to indicate pass */
        ALERT_ON_MISSING_SOURCE,
        ALERT_ON_CHANNEL_CODE_MISMATCH,
        ALERT_ON_UNSUPPORTED_SCRIPT_FOR_SPI_EXPORT,
        ALERT_ON_SCRIPT_IMPLICIT_CAST,
        ALERT_ON_SCRIPT_OUT_OF_RANGE_CAST,
        ALERT_ON_EXECUTING_IN_ERROR_HANDLER,
        ALERT_ON_SCRIPT_LONG_EXECUTION,
        ALERT_ON_BUS_ERROR,
        ALERT_ON_ADDR_ERROR,
        ALERT_ON_BKPNT_INSTR,
        ALERT_ON_PRIV_VIOL,
        ALERT_ON_FRAME_ERROR,
        ALERT_ON_BAD_BCD_NUM,
        ALERT_ON_ZERO_IARB,
        ALERT_ON_DUPLICATE_IARB,
        ALERT_ON_DOUBLE_BUS_FAULT,
        ALERT_ON_CHK_CHK2,
        ALERT_ON_BAD_CHK2_CMP2_PAIR,
        ALERT_ON_LEGAL_ILLEGAL,
        ALERT_ON_ILLEGAL_ILLEGAL,
        ALERT_ON_A_F_LINE_FAULT,
        ALERT_ON_ZERO_DIVIDE,
        /// <summary>
        /// The GTM_ALERT_ON_ group has twenty members, from GTM_ALERT_ON_UN_IMPLEMENTED_INSTR to
        /// GTM_ALERT_ON_MRDIO_INTO_RSX_REGISTER.
        /// </summary>
        GTM_ALERT_ON_UN_IMPLEMENTED_INSTR,
        GTM_ALERT_ON_BAD_CALL_JMP_RTN_ADDR,
        GTM_ALERT_ON_BAD_CALL_STACK_POINTER,
        GTM_ALERT_ON_BAD_OPERAND,
        GTM_ALERT_ON_STACK_OVERFLOW_UNDERFLOW,
        GTM_ALERT_ON_BLOCKED_XOREG_ACCESS,
        GTM_ALERT_ON_EXECUTING_OUTSIDE_LOADED_CODE_IMAGE,
        GTM_ALERT_ON_EXECUTING_OUTSIDE_CODE_DEVICE_BOUNDS,
        GTM_ALERT_ON_INVALID_DATA_ACCESS,
        GTM_ALERT_ON_DATA_ACCESS_OUTSIDE_MCS_RAM_BOUNDS,
        GTM_ALERT_ON_RESERVED_VALUE,
        GTM_ALERT_ON_TOP_LEVEL_GTM_RF_PROTECT_ENABLED,
        GTM_ALERT_ON_WRITING_READ_ONLY_REGISTER,
        GTM_ALERT_ON_WURM_FROM_HELL,
        GTM_ALERT_ON_UN_CREATED_MCS_CHAN_ENABLED,
        GTM_ALERT_ON_R4_RESULT_ON_DIVIDE_OR_MULTIPLY,
        GTM_ALERT_ON_MULU_THEN_WAIT_OR_MASTER_BUS,
        GTM_ALERT_ON_BAD_BUS_MASTER_ACCESS,
        GTM_ALERT_ON_NONSENSICAL_OPCODE,
        GTM_ALERT_ON_MRDIO_INTO_RSX_REGISTER,
        /// <summary>
        /// This group of sixty-four alerts also contains members spelled MC33861_ and MC33916_.
        /// They are numbered by position like their neighbours, so code that picks this group by
        /// name prefix would miss them, while a numeric range would include them.
        /// </summary>
        MC33816_ALERT_ON_UN_INIT_JUMP_REG,
        MC33816_ALERT_ON_UN_INIT_SUBROUTINE_RTN_REG,
        MC33816_ALERT_ON_UN_INIT_BASE_ADDR_REG,
        MC33816_ALERT_ON_OUT_OF_BOUNDS_RAM_ACCESS,
        MC33816_ALERT_ON_OUT_OF_BOUNDS_CODE_ACCESS,
        MC33816_ALERT_ON_INVALID_OPCODE,
        MC33816_ALERT_ON_WR_CTRL_BITS_WHEN_RD_ONLY,
        MC33816_ALERT_ON_AR_REGISTER_WR,
        MC33816_ALERT_ON_NEW_OP_WHILE_STILL_BUSY,
        MC33816_ALERT_MH_ML_ACCESS_WHILE_STILL_BUSY,
        MC33816_ALERT_SHIFT_VALUE_OUT_OF_RANGE,
        MC33816_ALERT_ON_ALU_WRITE_OF_SHIFTER_DST,
        MC33816_ALERT_ON_ALU_DURING_SHIFT_OR_MULTIPLY,
        MC33816_ALERT_ON_CLOCK_FAULT,
        MC33816_ALERT_ON_EXE_NOT_ENABLED,
        MC33816_ALERT_ON_SECOND_CORE_DISABLED,
        MC33816_ALERT_ON_CODE_WIDTH_TOO_SMALL,
        MC33816_ALERT_ON_CHECKSUM_FAILURE,
        MC33816_ALERT_ON_UN_INIT_WAIT_TABLE_ROW,
        MC33816_ALERT_ON_UN_INIT_TIMER,
        MC33816_ALERT_ON_DISABLED_START_PINS,
        MC33816_ALERT_ON_WAITING_FOR_UNWRITTEN_DAC,
        MC33816_ALERT_ON_WAITING_FOR_UNSETTLED_DAC,
        MC33816_ALERT_ON_WAITING_FOR_UNSETTLED_OPAMP,
        MC33816_ALERT_ON_BAD_CREATE_WAIT_TABLE_ROW,
        MC33816_ALERT_ON_WAIT_FOR_UNDEFINED_SHORTCUT,
        MC33816_ALERT_ON_REQI_ON_INTR_ACTIVE,
        MC33816_ALERT_ON_IRET_ON_NO_INTR_ACTIVE,
        MC33816_ALERT_ON_SECOND_START_INTR_BEFORE_FIRST_DONE,
        MC33816_ALERT_ON_UNWRITTEN_ISR_HANDER_ADDR,
        MC33816_ALERT_ON_CURRENT_SHORTCUT,
        MC33816_ALERT_ON_BLOCKED_SET_ADC_MODE,
        MC33816_ALERT_ON_BLOCKED_SET_AMPLIFIER_GAIN,
        MC33816_ALERT_ON_BLOCKED_SET_COMPENSATION,
        MC33816_ALERT_ON_BLOCKED_CURRENT_DAC_WRITE,
        MC33816_ALERT_ON_VBOOST_DAC_WRITE_BLOCKED,
        MC33816_ALERT_ON_OUTPUT_DRIVER_WRITE_BLOCKED,
        MC33816_ALERT_ON_OUTPUT_DRIVER_SLEW_RATE_BLOCKED,
        MC33816_ALERT_ON_OUTPUT_DRIVER_BIAS_BLOCKED,
        MC33816_ALERT_ON_OUTPUT_DRIVER_FEEDBACK_BLOCKED,
        MC33816_ALERT_ON_DIAG_INTR_EN_DIS_BLOCKED,
        MC33816_ALERT_ON_BAD_SHORTCUT,
        MC33816_ALERT_ON_LOW_SIDE_DRIVER_VSRC_DIAGNOSTICS,
        MC33816_ALERT_ON_MULTI_BANKS_LS_DRIVER_ON,
        MC33816_ALERT_ON_VSRC_CHECK_ON_LOW_SIDE_DRIVERS,
        MC33816_ALERT_ON_HBRIDGE_DRIVERS_SHORT,
        MC33816_ALERT_ON_HBRIDGE_HS_DRIVERS_BOOST_SUPPLY,
        MC33861_ALERT_ON_HS_LOAD_SUPPLY_MISMATCH,
        MC33861_ALERT_ON_HS_LOAD_DRIVERS_BOOST_SUPPLY,
        MC33816_ALERT_ON_ZERO_COMPENSATION_WITH_CURRENT,
        MC33916_ALERT_ON_MODE_ANALOG_TO_DIGITAL_NOT_SUPPORTED,
        MC33916_ALERT_ON_ZERO_CAL_ALREADY_UNDERWAY,
        MC33916_ALERT_ON_PRIOR_ZERO_CAL_NOT_STOPPED,
        MC33816_ALERT_ON_DAC_WR_DURING_AUTO_CAL,
        MC33916_ALERT_ON_PRIOR_ZERO_CAL_GAIN_NOT_MAX,
        MC33916_ALERT_ON_ZERO_CAL_TERMINATED_EARLY,
        MC33816_ALERT_ON_VBOOST_OVERVOLTAGE,
        MC33816_ALERT_ON_VBOOST_DAC_OUT_OF_RANGE,
        MC33816_ALERT_ON_BACKDOOR_SPI_BAD_ADDRESS,
        MC33816_ALERT_ON_BACKDOOR_SPI_WR_ADDR_WR_TOO_SOON,
        MC33816_ALERT_ON_BACKDOOR_SPI_WR_DATA_WR_TOO_SOON,
        MC33816_ALERT_ON_BACKDOOR_SPI_RD_ADDR_WR_TOO_SOON,
        MC33816_ALERT_ON_BACKDOOR_SPI_RD_DATA_WR_TOO_SOON,
        MC33816_ALERT_ON_BACKDOOR_SPI_RD_DATA_RD_TOO_SOON,
        /// <summary>
        /// Only two TPU_ alerts exist; they separate the MC33816 group from the ETPU_ group.
        /// </summary>
        TPU_ALERT_ON_HSR_SET_WHEN_SET,
        TPU_ALERT_ON_LSR_SET_WHEN_SET,
        /// <summary>
        /// The ETPU_ run has forty-seven members, from ETPU_ALERT_ON_ETPU2_CODE_ETPU1_MODEL through
        /// ETPU_ALERT_ON_DEPRECATED_BEH_VER_SCRIPT.
        /// </summary>
        ETPU_ALERT_ON_ETPU2_CODE_ETPU1_MODEL,
        ETPU_ALERT_ON_B_BUS_IGNORED,
        ETPU_ALERT_ON_SEMAPHORE_LOCKED,
        ETPU_ALERT_ON_RESERVED_FIELD,
        ETPU_ALERT_ON_INVALID_ENTRY,
        ETPU_ALERT_ON_ENTRY_MISMATCH,
        ETPU_ALERT_ON_INVALID_DATA_ACCESS,
        ETPU_ALERT_ON_INVALID_OPCODE_FETCH,
        ETPU_ALERT_ON_BAD_CALL_RETURN,
        ETPU_ALERT_ON_DOUBLE_CALL,
        ETPU_ALERT_ON_SET_MRLE_WITH_MRL_SET,
        ETPU_ALERT_ON_UN_INITIALIZED_UDCM,
        ETPU_ALERT_ON_RACE_CONDITION,
        ETPU_ALERT_ON_BAD_TCR2CTL,
        ETPU_ALERT_ON_BAD_TCR1CTL,
        ETPU_ALERT_ON_OUTPUT_PIN_EVENT,
        ETPU_ALERT_ON_SHARED_SUBSYSTEM_EVENT,
        ETPU_ALERT_ON_BAD_OFFDATAR_WR,
        ETPU_ALERT_ON_BAD_MEM_SIZE,
        ETPU_ALERT_ON_CIN_IGNORED,
        ETPU_ALERT_ON_LAST_IPH_AND_HOLD_TOGETHER,
        ETPU_ALERT_ON_IPH_AND_TICKS,
        ETPU_ALERT_ON_IPH_THEN_TICKS,
        ETPU_ALERT_ON_IPH_THEN_LAST,
        ETPU_ALERT_ON_TPR_LAST_DOUBLE_SET,
        ETPU_ALERT_ON_ANGLE_OVERFLOW,
        ETPU_ALERT_ON_AM_CHANGED_ON_GTBE_SET,
        ETPU_ALERT_ON_TCR2CTL_CH0_IPAC_MISMATCH,
        ETPU_ALERT_ON_MAC_BAD_ACCESS,
        ETPU_ALERT_ON_MAC_SAMPLE_FLAGS,
        ETPU_ALERT_ON_MAC_EARLY_ACCESS,
        ETPU_ALERT_ON_MAC_BAD_BINV_CIN_COMBO,
        /// <summary>
        /// These four reset options sit inside the ETPU_ alert run but carry no ALERT_ON_ in their
        /// names. Each register kind has a zero and a random member, like the data RAM pair near
        /// the top.
        /// </summary>
        ETPU_TCRX_ZERO_ON_RESET,
        ETPU_TCRX_RANDOM_ON_RESET,
        ETPU_REGS_ZERO_ON_RESET,
        ETPU_REGS_RANDOM_ON_RESET,
        ETPU_ALERT_ON_WRITING_READ_ONLY_TCR1,
        ETPU_ALERT_ON_WRITING_READ_ONLY_TCR2,
        ETPU_ALERT_ON_TCR1_CLIENT_AND_ANGLE_MODE,
        ETPU_ALERT_ON_TCR2_CLIENT_AND_ANGLE_MODE,
        ETPU_ALERT_ON_INVALID_RESOURCE_SERVER,
        ETPU_ALERT_ON_BAD_RESOLVER_AD_DMA_ADDR,
        ETPU_ALERT_ON_LINK_TO_NON_EXISTANT_ENGINE,
        ETPU_ALERT_ON_MATCH_SET_WITHOUT_MRLE_DISABLE,
        ETPU_ALERT_ON_MATCH_RESET_WITHOUT_MRLE_DISABLE,
        ETPU_ALERT_ON_BAD_WD_OR_LAT_MON_CFG,
        ETPU_ALERT_ON_DEPRECATED_BEH_VER_SCRIPT,
        /// <summary>
        /// From here to MEM_WIN_TOOTH_MULTIPLE_HEX the members are IDE view and display preferences
        /// rather than alerts. They still count toward NUM_IDE_IS_SETTING.
        /// </summary>
        IDE_UPDATE_WHILE_RUNNING,
        VIEW_TOOLBAR,
        VIEW_STATUSBAR,
        DRAW_COVERAGE_ON,
        POP_TO_HALTED_TARGET_WORKSHOP,
        IDE_AUTO_OPEN_SRC_WIN,
        IDE_DEFAULT_TRACE_PARSEABLE,
        IDE_VIEW_ANGLE,	/* Angle Engine Support Feature */
        IDE_USE_ETEC_CPP,
        /// <summary>
        /// The four MEM_WIN_ members share the _HEX suffix and sit next to each other.
        /// </summary>
        MEM_WIN_BASE_ADDR_HEX,
        MEM_WIN_CURSER_ADDR_HEX,
        MEM_WIN_STEP_MULTIPLE_HEX,
        MEM_WIN_TOOTH_MULTIPLE_HEX,
        /// <summary>
        /// This member still holds a slot. Removing it would drop MAX_IDE_IS_SETTING to 11425 and
        /// NUM_IDE_IS_SETTING to 190, and renumber IDE_IS_SETTINGS_INVALID. Inserting a member
        /// anywhere above MAX likewise renumbers every later member, so any setting kept elsewhere
        /// as a raw number would then name a different setting.
        /// </summary>
        SETTING_OBSOLETE_DO_NOT_USE,
        MAX_IDE_IS_SETTING,
        /// <summary>
        /// At 11427 this value lies above MAX, so it fails the MIN to MAX range test and is not
        /// counted.
        /// </summary>
        IDE_IS_SETTINGS_INVALID,
        /// <summary>
        /// 11428, above MAX like INVALID, so the messages dialog never lists it. The build script run
        /// (RunBuildScriptCreateTargetStructure) turns it off while a script with user defines is
        /// read and back on afterwards.
        /// </summary>
        IIS_SHOW_WARNINGS,
        /// <summary>
        /// Worked value: 11426 - 11234 - 1 = 191, the number of members strictly between the
        /// brackets. Subtracting MIN_IDE_IS_SETTING + 1 from a setting gives an index from 0 to
        /// 190; for example, ON_RESET_DATA_RAM_ZERO at 11237 gives 2. The count itself is 191, far
        /// below MIN, so it never equals a setting.
        /// </summary>
        NUM_IDE_IS_SETTING = MAX_IDE_IS_SETTING - MIN_IDE_IS_SETTING - 1,
    }
}

/*
 * Declares the small option enums the GUI passes around: yes/no switches for editing and number
 * formatting, licence kinds, log categories, memory and register access kinds, cursor moves,
 * script flags, and the trace node numbering of three chip families. Most of these rely on
 * implicit numbering, so their first member is 0. That first member is also what an unset field or
 * default() of the type holds. NODE_NUM differs: its families reuse the same numbers, and paired
 * FIRST_ and LAST_ members give inclusive bounds over runs of nodes.
 */
namespace DevTool
{
    /// <summary>
    /// In each two-member switch the first member is 0. An unset IsCopy, IsCut, IsPaste or similar
    /// field therefore reads as Yes, and likewise TimeCommasYes and TimeUnitsYes, unless it is set
    /// to the second member.
    /// </summary>
    public enum IncludeCommas { TimeCommasYes, TimeCommasNo };
    public enum IncludeUnits { TimeUnitsYes, TimeUnitsNo };
    public enum IsCopy { Yes, No_ };
    public enum IsCut { Yes, No_ };
    public enum IsDecNum { Yes, No_ };
    /// <summary>
    /// IsDelete numbers Forward 0, Backward 1, Selected 2 and No_ 3. Here the no-delete member is
    /// last, so a default IsDelete is Forward, not No_.
    /// </summary>
    public enum IsDelete { Forward, Backward, Selected, No_ };
    public enum IsDeviceWide { IDW_Yes, IDW_No_ };
    public enum IsEnter { Yes, No_ };
    public enum IsHexNum { Yes, No_ };
    /// <summary>
    /// IsLine spells its second member No, while its neighbours use No_.
    /// </summary>
    public enum IsLine { Yes, No };
    public enum IsPaste { Yes, No_ };
    public enum IsSafeAscii { Yes, No_ };
    /// <summary>
    /// Demo is 0, evaluation 1 and full 2, so an unset status is the demo one. In LICENSE_TYPE,
    /// node lock is 0.
    /// </summary>
    public enum LICENSE_STATUS { LS_DEMO_LICENSE, LS_EVAL_LICENSE, LS_FULL_LICENSE };
    public enum LICENSE_TYPE { LT_NODE_LOCK, LT_DONGLE, LT_NETWORK };
    /// <summary>
    /// Min and Default are both 1 and compare equal, so ToString of 1 may give either name. The
    /// named range runs from 1 to 12 inclusive, while an unset LeadingDigits is 0, below Min.
    /// </summary>
    public enum LeadingDigits { TimeLeadingDigitsMin = 1, TimeLeadingDigitsDefault = 1, TimeLeadingDigitsMax = 12 };
    public enum LogType { Program, SyntaxThread, FileWatcher, CodeRefs, Startup, Shutdown, UpdateIde, Gui };
    /// <summary>
    /// The numeric suffix of the UNUSED names is not their value. UNUSED_0 and UNUSED_1 are 0 and
    /// 1, READ_8 to READ_128 are 2 to 7, UNUSED_3 and UNUSED_4 are 8 and 9, and WRITE_8 to
    /// WRITE_128 are 10 to 15. Each write sits exactly 8 above the read of the same width; for
    /// example, READ_32 is 5 and WRITE_32 is 13.
    /// </summary>
    public enum MEM_ACCESS_TYPE {
        UNUSED_MEM_ACCESS_TYPE_0,
        UNUSED_MEM_ACCESS_TYPE_1,
        READ_8,
        READ_16,
        READ_24,
        READ_32,
        READ_64,
        READ_128,
        UNUSED_MEM_ACCESS_TYPE_3,
        UNUSED_MEM_ACCESS_TYPE_4,
        WRITE_8,
        WRITE_16,
        WRITE_24,
        WRITE_32,
        WRITE_64,
        WRITE_128,
        /// <summary>
        /// At 16 this counts every slot, unused ones included, so an array indexed by
        /// MEM_ACCESS_TYPE needs 16 entries. Being last and implicit, it grows with any member
        /// added above it.
        /// </summary>
        NUM_MEM_ACCESS_TYPES
    };
    public enum NODE_GROUP { TCRCLK_NODE_GROUP, ANGLE_NODE_GROUP, THREAD_NODE_GROUP, INVALID_NODE_GROUP, COUNTERS_NODE_GROUP, CHANNEL_NODE_GROUP };
    /// <summary>
    /// Numbers are shared between families. 0 is GTM_TIM0_INPUT_PIN, MC33816_FLAG0_NODE and
    /// ETPU_FIRST_INPUT_PIN_NODE at once, and 80 is both MC33816_CURRENT_1_COMPARATOR_OUT and
    /// ETPU_GARVEVAN_ERROR_NODE. A value therefore names a node only together with its chip family.
    /// Aliases cannot be told apart by ToString, and two with the same value cannot both be case
    /// labels in one switch.
    /// </summary>
    public enum NODE_NUM { GTM_TIM0_INPUT_PIN,
                           GTM_FIRST_TIM = GTM_TIM0_INPUT_PIN,
                           GTM_LAST_TIM  = GTM_TIM0_INPUT_PIN,
                           /// <summary>
                           /// An implicit member follows the value of the member just above it,
                           /// here GTM_LAST_TIM at 0, so this one is 1. GTM pins and GTM GARVEVAN pins
                           /// both span 0 to 1.
                           /// </summary>
                           GTM_ATOM0_OUTPUT_PIN,
                           GTM_FIRST_ATOM = GTM_ATOM0_OUTPUT_PIN,
                           GTM_LAST_ATOM  = GTM_ATOM0_OUTPUT_PIN,
                           GTM_FIRST_PIN = GTM_FIRST_TIM,
                           GTM_LAST_PIN  = GTM_LAST_ATOM,
                           GTM_FIRST_GARVEVAN_PIN = GTM_FIRST_PIN,
                           GTM_LAST_GARVEVAN_PIN  = GTM_LAST_PIN,
                           /// <summary>
                           /// Channel n of MCS0 is 16 + n, so CH5 is 21 and the run ends at 23. The
                           /// two GTM GARVEVAN nodes then take 24 and 25.
                           /// </summary>
                           GTM_MCS0_CH0_ACTIVE = 16,
                           GTM_MCS0_CH1_ACTIVE,
                           GTM_MCS0_CH2_ACTIVE,
                           GTM_MCS0_CH3_ACTIVE,
                           GTM_MCS0_CH4_ACTIVE,
                           GTM_MCS0_CH5_ACTIVE,
                           GTM_MCS0_CH6_ACTIVE,
                           GTM_MCS0_CH7_ACTIVE,
                           GTM_FIRST_MCS_CHAN_ACTIVE = GTM_MCS0_CH0_ACTIVE,
                           GTM_LAST_MCS_CHAN_ACTIVE  = GTM_MCS0_CH7_ACTIVE,
                           GTM_GARVEVAN_ERROR_NODE = 24,
                           GTM_GARVEVAN_DIFF_NODE,
                           /// <summary>
                           /// MC33816 restarts at 0. The flags are 0 to 2. START1 follows
                           /// MC33816_LAST_FLAG at 3 and START6 is 8, then IRQB, OA_1, OA_2 and DBG
                           /// take 9 to 12.
                           /// </summary>
                           MC33816_FLAG0_NODE = 0,
                           MC33816_FLAG1_NODE,
                           MC33816_FLAG2_NODE,
                           MC33816_FIRST_FLAG = MC33816_FLAG0_NODE,
                           MC33816_LAST_FLAG  = MC33816_FLAG2_NODE,
                           MC33816_START1_NODE,
                           MC33816_START2_NODE,
                           MC33816_START3_NODE,
                           MC33816_START4_NODE,
                           MC33816_START5_NODE,
                           MC33816_START6_NODE,
                           MC33816_FIRST_START = MC33816_START1_NODE,
                           MC33816_LAST_START  = MC33816_START6_NODE,
                           MC33816_IRQB_NODE,
                           MC33816_OA_1_NODE,
                           MC33816_OA_2_NODE,
                           MC33816_DBG_NODE,
                           /// <summary>
                           /// DRVEN is 16 and RESETB 17, and 13 to 15 are unnamed for this chip.
                           /// MC33816_FIRST_PIN to MC33816_LAST_PIN spans 0 to 17, so a loop over
                           /// that range also visits those three numbers.
                           /// </summary>
                           MC33816_DRVEN_NODE = 16,
                           MC33816_RESETB_NODE,
                           /// <summary>
                           /// The low-side gates are 21 to 27 and the high-side gates 41 to 45,
                           /// both outside the 0 to 17 pin range.
                           /// </summary>
                           MC33816_LS1_G_NODE = 21,
                           MC33816_LS2_G_NODE,
                           MC33816_LS3_G_NODE,
                           MC33816_LS4_G_NODE,
                           MC33816_LS5_G_NODE,
                           MC33816_LS6_G_NODE,
                           MC33816_LS7_G_NODE,
                           MC33816_FIRST_LS_DRIVER = MC33816_LS1_G_NODE,
                           MC33816_LAST_LS_DRIVER  = MC33816_LS7_G_NODE,
                           MC33816_HS1_G_NODE = 41,
                           MC33816_HS2_G_NODE,
                           MC33816_HS3_G_NODE,
                           MC33816_HS4_G_NODE,
                           MC33816_HS5_G_NODE,
                           MC33816_FIRST_HS_DRIVER = MC33816_HS1_G_NODE,
                           MC33816_LAST_HS_DRIVER  = MC33816_HS5_G_NODE,
                           /// <summary>
                           /// The current comparators take 80 to 85 inclusive, bounded by the
                           /// FEEDBACK pair below.
                           /// </summary>
                           MC33816_CURRENT_1_COMPARATOR_OUT = 80,
                           MC33816_CURRENT_2_COMPARATOR_OUT,
                           MC33816_CURRENT_3_COMPARATOR_OUT,
                           MC33816_CURRENT_4L_COMPARATOR_OUT,
                           MC33816_CURRENT_4H_COMPARATOR_OUT,
                           MC33816_CURRENT_4NEG_COMPARATOR_OUT,
                           MC33816_FIRST_CURRENT_FEEDBACK = MC33816_CURRENT_1_COMPARATOR_OUT,
                           MC33816_LAST_CURRENT_FEEDBACK  = MC33816_CURRENT_4NEG_COMPARATOR_OUT,
                           /// <summary>
                           /// The wait-active nodes are 86 + 2 × (channel − 1) + core; for example,
                           /// CH2_CORE0 is 88. The start-event nodes repeat the pattern from 90, so
                           /// CH2_CORE1 is 93.
                           /// </summary>
                           MC33816_WAIT_ACTIVE_CH1_CORE0 = 86,
                           MC33816_WAIT_ACTIVE_CH1_CORE1,
                           MC33816_WAIT_ACTIVE_CH2_CORE0,
                           MC33816_WAIT_ACTIVE_CH2_CORE1,
                           MC33816_FIRST_WAIT_ACTIVE = MC33816_WAIT_ACTIVE_CH1_CORE0,
                           MC33816_LAST_WAIT_ACTIVE  = MC33816_WAIT_ACTIVE_CH2_CORE1,
                           MC33816_START_EVENT_NODE_CH1_CORE0 = 90,
                           MC33816_START_EVENT_NODE_CH1_CORE1,
                           MC33816_START_EVENT_NODE_CH2_CORE0,
                           MC33816_START_EVENT_NODE_CH2_CORE1,
                           MC33816_FIRST_START_EVENT_NODE = MC33816_START_EVENT_NODE_CH1_CORE0,
                           MC33816_LAST_START_EVENT_NODE  = MC33816_START_EVENT_NODE_CH2_CORE1,
                           /// <summary>
                           /// The DC-DC control pair is 94 and 95.
                           /// </summary>
                           MC33816_DCDC_MODE_NODE = 94,
                           MC33816_BOOST_COMPARATOR_OUT,
                           MC33816_FIRST_DC_DC_CONTROL = MC33816_DCDC_MODE_NODE,
                           MC33816_LAST_DC_DC_CONTROL  = MC33816_BOOST_COMPARATOR_OUT,
                           /// <summary>
                           /// The terminal nodes are 100 + 8 × (channel − 1) + 4 × core + (counter
                           /// − 1). For example, COUNTER3_TERMINAL_CH2_CORE1 is 100 + 8 + 4 + 2 =
                           /// 114, and the last is 115.
                           /// </summary>
                           MC33816_COUNTER1_TERMINAL_CH1_CORE0 = 100,
                           MC33816_COUNTER2_TERMINAL_CH1_CORE0,
                           MC33816_COUNTER3_TERMINAL_CH1_CORE0,
                           MC33816_COUNTER4_TERMINAL_CH1_CORE0,
                           MC33816_COUNTER1_TERMINAL_CH1_CORE1,
                           MC33816_COUNTER2_TERMINAL_CH1_CORE1,
                           MC33816_COUNTER3_TERMINAL_CH1_CORE1,
                           MC33816_COUNTER4_TERMINAL_CH1_CORE1,
                           MC33816_COUNTER1_TERMINAL_CH2_CORE0,
                           MC33816_COUNTER2_TERMINAL_CH2_CORE0,
                           MC33816_COUNTER3_TERMINAL_CH2_CORE0,
                           MC33816_COUNTER4_TERMINAL_CH2_CORE0,
                           MC33816_COUNTER1_TERMINAL_CH2_CORE1,
                           MC33816_COUNTER2_TERMINAL_CH2_CORE1,
                           MC33816_COUNTER3_TERMINAL_CH2_CORE1,
                           MC33816_COUNTER4_TERMINAL_CH2_CORE1,
                           MC33816_FIRST_COUNTER_TERMINAL = MC33816_COUNTER1_TERMINAL_CH1_CORE0,
                           MC33816_LAST_COUNTER_TERMINAL  = MC33816_COUNTER4_TERMINAL_CH2_CORE1,
                           /// <summary>
                           /// This follows MC33816_LAST_COUNTER_TERMINAL, so the error node is 116
                           /// and the diff node 117.
                           /// </summary>
                           MC33816_GARVEVAN_ERROR_NODE,
                           MC33816_GARVEVAN_DIFF_NODE,
                           MC33816_FIRST_PIN = MC33816_FLAG0_NODE,
                           MC33816_LAST_PIN  = MC33816_RESETB_NODE,
                           /// <summary>
                           /// eTPU restarts at 0. Input nodes are 0 to 31 and output nodes 32 to
                           /// 63, so an input and output at the same offset differ by 32; for
                           /// example, input 5 pairs with output 37.
                           /// </summary>
                           ETPU_FIRST_INPUT_PIN_NODE  = 0,
                           ETPU_LAST_INPUT_PIN_NODE   = ETPU_FIRST_INPUT_PIN_NODE + 31,
                           ETPU_FIRST_OUTPUT_PIN_NODE = 32,
                           ETPU_LAST_OUTPUT_PIN       = ETPU_FIRST_OUTPUT_PIN_NODE + 31,
                           ETPU_TCRCLK_NODE           = 64,
                           ETPU_GARVEVAN_ERROR_NODE        = 80,
                           ETPU_GARVEVAN_DIFF_NODE,
                           ETPU_FIRST_GARVEVAN_NODE = ETPU_GARVEVAN_ERROR_NODE,
                           ETPU_LAST_GARVEVAN_NODE  = ETPU_GARVEVAN_DIFF_NODE,
                           /// <summary>
                           /// The angle range runs from 99 to 107 inclusive, and 101 to 103 are
                           /// unnamed, so a FIRST to LAST loop also visits them.
                           /// </summary>
                           ETPU_PLL_ANGLE_TICK_NODE   = 99,
                           ETPU_PLL_TOOTH_TICK_NODE   = 100,
                           ETPU_TPR_LAST              = 104,
                           ETPU_TPR_HOLD              = 105,
                           ETPU_TPR_DUMMY_TEETH       = 106,
                           ETPU_TPR_IPH               = 107,
                           ETPU_FIRST_ANGLE_NODE      = ETPU_PLL_ANGLE_TICK_NODE,
                           ETPU_LAST_ANGLE_NODE       = ETPU_TPR_IPH,
                           /// <summary>
                           /// TST at 112 and IDLE at 113 lie below ETPU_FIRST_THREAD_NODE. A FIRST
                           /// to LAST thread range therefore covers only groups A to H, 114 to 121.
                           /// </summary>
                           ETPU_THREADS_TST           = 112,
                           ETPU_THREADS_IDLE          = 113,
                           ETPU_THREADS_GROUP_A       = 114,
                           ETPU_THREADS_GROUP_B       = 115,
                           ETPU_THREADS_GROUP_C       = 116,
                           ETPU_THREADS_GROUP_D       = 117,
                           ETPU_THREADS_GROUP_E       = 118,
                           ETPU_THREADS_GROUP_F       = 119,
                           ETPU_THREADS_GROUP_G       = 120,
                           ETPU_THREADS_GROUP_H       = 121,
                           ETPU_FIRST_THREAD_NODE     = ETPU_THREADS_GROUP_A,
                           ETPU_LAST_THREAD_NODE      = ETPU_THREADS_GROUP_H,
                           /// <summary>
                           /// At 128 this lies above every other member, the highest being 121, so
                           /// it matches no node of any family.
                           /// </summary>
                           INVALID_NODE = 128
                         };
    /// <summary>
    /// CtrlHome is 0 and is the default; Invalid is last at 9.
    /// </summary>
    public enum NavDir { CtrlHome, Home, Up, Left, Next, Right, Down, End, CtrlEnd, Invalid };
    public enum Number { Yes, No_ };
    /// <summary>
    /// PASS is 0, so an unset result reads as a pass.
    /// </summary>
    public enum PASSFAIL { PASS, FAIL };
    public enum PIN_TYPE_TRACE { PIN_TYPE_INPUT, PIN_TYPE_OUTPUT, PIN_TYPE_IO, PIN_TYPE_TCRCLK, PIN_TYPE_INVALID };
    /// <summary>
    /// RAB_Invalid is 0, so an unset band reads as invalid. REG_ACCESS_TYPE instead puts its
    /// invalid member last at 2 and defaults to REG_ACCESS_READ.
    /// </summary>
    public enum REG_ACCESS_BAND { RAB_Invalid, RAB_Normal, GtmDeviceModuleAtom, GtmDeviceModuleTim };
    public enum REG_ACCESS_TYPE { REG_ACCESS_READ, REG_ACCESS_WRITE, REG_ACCESS_INVALID };
    /// <summary>
    /// None is 0, and the named widths then shrink as the value rises, from U32 at 1 to U8 at 4.
    /// </summary>
    public enum RegConvert { None, U32, U24, U16, U8 };
    public enum RegWinMode { Sim, Build };
    /// <summary>
    /// Each flag is its own bit, so flags combine with | and are tested with &amp;; for example,
    /// SXF_internal | SXF_write_reg is 5. The enum has no Flags attribute, so ToString of 5 gives
    /// "5" rather than names. A further flag needs an unused bit, 8, to stay distinguishable.
    /// </summary>
    public enum SCRIPT_XML_FLAGS { SXF_default = 0, SXF_internal = 1, SXF_skip_arg0 = 2, SXF_write_reg = 4};
}

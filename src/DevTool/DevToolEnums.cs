/*
 * Enumerations used only inside the IDE: state-machine conditionals, complex breakpoint kinds and
 * tests, and the register-window flags. Conditional is ordered by category, because the code
 * classifies a conditional by the exclusive range between two members it falls in, and reaches
 * the user-defined state conditionals as s_cond_a plus an offset.
 */
namespace DevTool
{
    /// <summary>
    /// FindConditional matches the names from and to by. Events lie between none and jump_state
    /// (and between established and bootstrap1), flag conditionals between open_phases and
    /// verr_fail, host service requests between stable and imon, and the four user-defined state
    /// conditionals between at_power_limit and ntc_gt80. The MC33816 (Idj) categories are bounded by
    /// badpin_flt, hw_flt, dac_flt, ri_present, above_ii_limit, vsense_above_vo_lim,
    /// vs_plus_vinmon_above_vo_lim, i_sense_ri_above_ii_lim and iout_gt_i_lim. NumberOfConditional
    /// sizes the per-conditional alias array.
    /// </summary>
    public enum Conditional
    {
        invalid = 0,
        and,
        none,
        established,
        tdl_a,
        tdl_b,
        mrl_a,
        mrl_b,
        lsr,
        bootstrap1,
        jump_state,
        force_state,
        open_phases,
        fm_0,
        fm_1,
        verr_fail,
        stable,
        hsr_1,
        hsr_2,
        hsr_3,
        hsr_4,
        hsr_5,
        hsr_6,
        hsr_7,
        imon,
        at_power_limit,
        s_cond_a,
        s_cond_b,
        s_cond_c,
        s_cond_d,
        ntc_gt80,
        badpin_flt,
        hw_flt,
        dac_flt,
        ri_present,
        above_ii_limit,
        vsense_above_vo_lim,
        vs_plus_vinmon_above_vo_lim,
        i_sense_ri_above_ii_lim,
        iout_gt_i_lim,
        by,
        NumberOfConditional,
    }

    /// <summary>
    /// Complex breakpoint kinds; the breakpoint window keeps one MRU entry and one set of images per
    /// kind, in this order.
    /// </summary>
    public enum ComplexBkpntType
    {
        CbcSourceLine,
        CbcExpression,
        CbcVariable,
        CbcEvent,
        CbcThread,
        CbcAngle,
        CbcInputOutputPin,
        CbcVoltage,
        CbcCurrent,
        CBC_TCRCLK_PIN,
        CBC_OUTPUT_PIN,
        CBC_INPUT_PIN,
        CBC_GLOBAL_PRAM1,
        CBC_GLOBAL_PRAM24,
        CBC_CHAN_FLAG,
        CBC_ENTRY,
        CBC_HSR,
        CBC_ACTIVE_CHAN,
        CBC_PROGRAM_COUNTER,
    }

    /// <summary>
    /// Comparison of a complex breakpoint value; stored by its operator string.
    /// </summary>
    public enum COMPLEX_BKPNT_TEST
    {
        CBT_INVALID = 0,
        CBT_EQUAL,
        CBT_NOT_EQUAL,
        CBT_GREATER,
        CBT_GREATER_EQUAL,
        CBT_LESS,
        CBT_LESS_EQUAL,
    }

    public enum Editable
    {
        Yes,
        No_,
    }

    /// <summary>
    /// How a register window definition is made: a new one, a duplicate, or the name and tooltip of
    /// an existing one changed.
    /// </summary>
    public enum FromScratch
    {
        Yes,
        No,
        No_,
        Modify,
    }
}

/*
 * Builds the catalogue of register-window elements that each simulated target can show, and
 * answers lookups against it. The static constructor nests ElementInfo entries and value-label
 * arrays into MenuList groups, each tagged with target types and a WindowSelect. It then walks the
 * groups, stamps each element and registers it in a sorted element-to-targets map, expanding
 * OptionType-driven elements into per-value submenus. RunDiagnostics then checks that entries
 * sharing a setting agree on targets. The map validates window elements and resolves saved ones, a
 * second table ties predefined window files to window and target types, and the master list drives
 * context-menu building.
 */
using System.Linq;

namespace DevTool
{
    // --------------------------------
    internal class RegisterWindowLookup
    {
        private enum ProductionState   { Yes = 0, No_ = 1 };

        /// <summary>
        /// Static field initializers run in textual order, so NL must stay declared above every
        /// string that concatenates it. A string built before NL is set would join a null, which C#
        /// treats as empty text, and its tooltip would quietly lose its line breaks.
        /// Environment.NewLine is not a compile-time constant, which is also why those strings are
        /// static readonly rather than const.
        /// </summary>
        private static readonly string NL = System.Environment.NewLine;

                                          /// <summary>
                                          /// Address of the module configuration register in the
                                          /// FuncCode.eTpuCtrl space. The 'Module Config Register'
                                          /// and 'Global Timebase Enable' entries in the master
                                          /// list write this value as the literal 0x000u rather
                                          /// than naming the constant, so changing it here does not
                                          /// move them; the two have to be kept in step by hand.
                                          /// </summary>
                                          public  const uint   ETPUMCR_ADDR                     = 0x000;
                                          /// <summary>
                                          /// Address of the entry-table register in the same
                                          /// FuncCode.eTpuCtrl space. It is the one address
                                          /// constant the master list references by name, for the
                                          /// U5 'Entry Table Base' field at offset 0.
                                          /// </summary>
                                          public  const uint   ETPUECR_ADDR                     = 0x014;
        /// <summary>
        /// Tooltip for the U16 'Watchdog Max Count' field, which reads REG_ETPU_WATCHDOG_TIMER_REG
        /// with RegConvert.U32 and offset 0. The same register also has the WDM and WMO fields at
        /// offsets 30 and 28.
        /// </summary>
        private static readonly string ETPU_WATCHDOG_CNT_STR     = "WDTR.WDCNT - Watchdog Count, This field indicates the maximum number of microcycles allowed" + NL +
                                                                   "for a thread (in thread length mode)" + NL + "or a sequence of threads (in busy length mode)" + NL +
                                                                   "before the current running thread is forced to end.";
        /// <summary>
        /// Tooltip for the U5 'Monitored Channel' field at offset 16 of the latency monitor
        /// configuration register; five bits give codes 0 to 31.
        /// </summary>
        private static readonly string ETPU_MONCHAN_STR           = "MONCHAN - When the latency monitor is configured for channel mode," + NL +
                                                                   "this field selects which channel has the latency monitored." + NL +
                                                                   "MONCHAN has no meaning in priority mode.";
        /// <summary>
        /// Tooltip for the U16 'Maximum Latency' field at offset 0 of the latency monitor
        /// configuration register. Its value range is 0 to 65535 microcycles, and 0 carries the
        /// special meaning the text describes.
        /// </summary>
        private static readonly string ETPU_MAX_LATENCY_STR        = "MAXLAT - Sets the maximum latency monitored, in microcycles, " + NL +
                                                                  "before a latency timeout. If MAXLAT=0, the latency keeps on " + NL +
                                                                  "being counted and measured, but the comparison with MAXLAT asserts" + NL +
                                                                  " neither ETPUMCR bit LTO1/2 nor issues a Global Exception";
        /// <summary>
        /// Unlike its neighbours this text contains no NL, so it can be a compile-time const;
        /// adding a line break through NL would force it back to static readonly. It is the tooltip
        /// of the read-only 'Service Grant Latch' entry in the eTPU Scheduler group.
        /// </summary>
        private const string ETPU_SGL_TOOL_TIP_STR      = "SGL - Set once a channel has been serviced, thereby preventing this channel from being serviced twice " +
                                                                   "before all other channels at the same priority level (that are requesting service) from being serviced " +
                                                                   "once.";
        /// <summary>
        /// Shared tooltip of both latency monitor count entries: the read-only U32 'Latency Monitor
        /// Register' view and the editable U16 'Latency Monitor Measurement' view of
        /// REG_ETPU_LATENCY_MONITOR_CNT_REG. An edit here changes both.
        /// </summary>
        private static readonly string ETPU_MEASURED_LATENCY_STR  = "This read-only field holds the value of the greatest latency measured," + NL +
                                                                   "in microcycles, since reset or the latest clear. " + NL +
                                                                   "When the value is greater than the maximum specified " + NL +
                                                                   "in the ETPULMnCR field MAXLAT and MAXLAT value is not zero," + NL +
                                                                   "a Global Exception is issued and the ETPUMCR bit LTO1 (engine 1) or LTO2(engine 2) is set";
        /// <summary>
        /// Tooltip shared by the read-only 'Idle Config Register' entry and the 'Latency Monitor
        /// Config' entry in the Performance Monitor group, so editing it changes the hover text of
        /// both.
        /// </summary>
        private static readonly string eTpuIdlerRegStr            = "IDLER - Idle Config Register, continuously counts microcycles " + NL +
                                                                   "in which the microengine is not busy with channel service." + NL +
                                                                   " It can be used to measure the microengine utilization" + NL +
                                                                   "by rating the count measured during a period of time" + NL +
                                                                   "to the number of microcycles contained in the period." + NL +
                                                                   "The Idle counter does not count microcycles when the engine is" +
                                                                   "stopped, or is in TST or halt states.";
        /// <summary>
        /// Tooltip of the string-typed 'TCR1 Prescaler (DEC)' entry, which shows the resulting
        /// divide. Per the text the divide is TCR1P+1: a field value of 0 divides by 1, and 255
        /// divides by 256.
        /// </summary>
        private static readonly string eTpuTbcrTcr1pDecStr        = "TBCR.TCR1P (decimal) - TCR1 is clocked from the output of a prescaler." + NL +
                                                                   "The input to the prescaler is the internal eTPU clock divided by 2," + NL +
                                                                   "eTPU clock, or the output of TCRCLK filter." + NL +
                                                                   "The prescaler divides this input by (TCR1P+1)," + NL +
                                                                   "thereby allowing frequency divisions from 1 up to 256";
        /// <summary>
        /// Same explanation for the editable 'TCR1 Prescaler (HEX)' entry, a U8 field at offset 0
        /// of the timebase configuration register. Eight bits cap TCR1P at 255, which is where the
        /// stated upper divide of 256 comes from.
        /// </summary>
        private static readonly string eTpuTbcrTcr1pHexStr        = "TBCR.TCR1P (hexidecimal) - TCR1 is clocked from the output of a prescaler." + NL +
                                                                   "The input to the prescaler is the internal eTPU clock divided by 2," + NL +
                                                                   "eTPU clock, or the output of TCRCLK filter." + NL +
                                                                   "The prescaler divides this input by (TCR1P+1)," + NL +
                                                                   "thereby allowing frequency divisions from 1 up to 256";
        /// <summary>
        /// Tooltip for the U3 stack-pointer count field read from REG_GTM_STA. Three bits hold 0
        /// through 7, which is why 7 is the value at which a further PUSH or CALL overflows.
        /// </summary>
        private static readonly string gtmMcsSpCntStr            = "Channel's stack depth. Incremented on a CALL or PUSH, decremented on a RET or POP." + NL +
                                                                    "On an overflow or underflow the MCS channel's STK_ERR_IRQ signal is raised." + NL +
                                                                    "An overflow occurs when:" + NL +
                                                                    "    This value is at 7" + NL +
                                                                    "    and 'Halt on stack overflow' (HLT_SP_OFL) is enabled" + NL + 
                                                                    "    and a PUSH or CALL is executed." + NL +
                                                                    "MCS[i]_CH[x]_CTRL.SP_CNT";
        /// <summary>
        /// Shared tooltip of the 'Function Mode Bit 0 (FM0)' and 'Function Mode Bit 1 (FM1)'
        /// entries in the channel hardware group.
        /// </summary>
        private static readonly string etpuFunctionModeBitsStr   = "Function mode bits are 'read-only' by the eTPU and are written by the host CPU." + NL +
                                                                    "These bits (FM0 and FM1) are typically used to set a channel-specific operational mode " + NL +
                                                                    "that does not change after initialization.";
        /// <summary>
        /// Shared tooltip of the 'Channel Flag0' and 'Channel Flag1' entries in the channel
        /// hardware group; both entries use flagClrSetOptions for their value labels.
        /// </summary>
        private static readonly string etpuChannelFlagsStr       = "Channel flags are can be both read and written by the eTPU and can set a thread's start address." + NL +
                                                                    "These flags (Channel Flag0 and Channel Flag1) are typically used to hold the channel state " + NL +
                                                                    "that does not change between threads." + NL 
                                                                   +"Think 'State Machine!'";

        // list of all register window base elements
        private static readonly MenuList[] _allElementsMasterMenuList;

        //---------------------------------------------------------------------
        static RegisterWindowLookup()
        {
            // Each ValAndToolTip pairs a raw field value with the label shown for it and its hover
            // text. These three labels belong to the U2 'Reg Write Protection Field'; two bits
            // allow four codes, and code 3 has no entry in this table.
            ValAndToolTip[] wrProtOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Off", "No register write protection activated."),
                new ValAndToolTip(1, "Predecessor Disabled", "Predecessor MCS channel cannot write to its RS[y] registers."),
                new ValAndToolTip(2, "Own Disabled", "Current MCS channel cannot write to its own R[y] registers.")
            };
            // Labels for HLT_SP_OFL, the single bit at offset 17 of the MCS control and status
            // register. Value 0 lets a stack counter over/underflow pass without halting, and
            // value 1 disables the channel.
            ValAndToolTip[] haltOnStackOverflowOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "No Halt", "No halt on MCS-channel stack pointer counter over/underflow."),
                new ValAndToolTip(1, "HALT!", "MCS-channel is halted (disabled) if a stack pointer counter overflow or underflow occurs.")
            };
            // Common prefix for the scheduler-channel tooltips below. Each entry appends its own
            // channel number, so value 3 reads '...applies MCS Channel 3'.
            string scdChanTipStr = "The sheduler algorithm set by 'MCS[i]_CTRL_STAT.SCD_MODE' applies MCS Channel ";
            // One label for each of the sixteen codes of the U4 'Scheduler Channel' field at
            // offset 8, so every value the field can hold maps to text. Codes 8 through 15 carry
            // an extra note marking them invalid; value 12, for example, shows 'MCS Chan 12' with
            // the invalid suffix in its tooltip.
            ValAndToolTip[] scdChanOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "MCS Chan 0", scdChanTipStr + "0"),
                new ValAndToolTip(1, "MCS Chan 1", scdChanTipStr + "1"),
                new ValAndToolTip(2, "MCS Chan 2", scdChanTipStr + "2"),
                new ValAndToolTip(3, "MCS Chan 3", scdChanTipStr + "3"),
                new ValAndToolTip(4, "MCS Chan 4", scdChanTipStr + "4"),
                new ValAndToolTip(5, "MCS Chan 5", scdChanTipStr + "5"),
                new ValAndToolTip(6, "MCS Chan 6", scdChanTipStr + "6"),
                new ValAndToolTip(7, "MCS Chan 7", scdChanTipStr + "7"),
                new ValAndToolTip(8, "MCS Chan 8", scdChanTipStr + "8 ... which is invalid"),
                new ValAndToolTip(9, "MCS Chan 9", scdChanTipStr + "9 ... which is invalid"),
                new ValAndToolTip(10, "MCS Chan 10", scdChanTipStr + "10 ... which is invalid"),
                new ValAndToolTip(11, "MCS Chan 11", scdChanTipStr + "11 ... which is invalid"),
                new ValAndToolTip(12, "MCS Chan 12", scdChanTipStr + "12 ... which is invalid"),
                new ValAndToolTip(13, "MCS Chan 13", scdChanTipStr + "13 ... which is invalid"),
                new ValAndToolTip(14, "MCS Chan 14", scdChanTipStr + "14 ... which is invalid"),
                new ValAndToolTip(15, "MCS Chan 15", scdChanTipStr + "15 ... which is invalid")
            };
            // Labels for the U2 'Scheduling Mode' field at offset 0 of the control and status
            // register, covering all four codes. Every tooltip ends in NL, which leaves a trailing
            // blank line in the hover text.
            ValAndToolTip[] scdModeOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Accelerated Scheduling", "All active MCS channels numbered less than or equal to 'SCD_CH' are scheduled." + NL +
                                                               "Suspended MCS channels' slots are given to active and prioritized channels." + NL +
                                                               "MCS channels numbered above SCD_CH do not execute." + NL),
                new ValAndToolTip(1, "Round Robin Scheduling", "All channels numbered Less than or equal to 'SCD_CH' are scheduled, even when inactive." + NL +
                                                               "MCS channels numbered above SCD_CH do not execute." + NL),
                new ValAndToolTip(2, "Single Priority Scheduling", "Channel SCD_CH is given maximum priority." + NL +
                                                                   "Other channels are only scheduled if SCD_CH is suspended." + NL +
                                                                   "Lockout occurs if the prioritized channel is never suspended." + NL),
                new ValAndToolTip(3, "Multiple Priority Scheduling", "Channels 0 to 'SCD_CH' are assigned priority based on their channel number," + NL +
                                                                     "with the lowest numbered channel having the highest priority." + NL +
                                                                     "Only the lowest-numbered, non-suspended channel executes." + NL +
                                                                     "Non prioritize channels (numbered above SCD_CH)" + NL +
                                                                     "execute only if all non priority channels are suspended, " + NL +
                                                                     "and all have equal priority." + NL +
                                                                     "Lockout occurs when prioritized channels are never all suspended at once." + NL)
            };
            // Pending/not-pending labels shared by the three IRQ_NOTIFY bits at offsets 0, 1 and
            // 2. The leading space in ' PENDING!' is part of the label text.
            ValAndToolTip[] irqPendingOptions = new ValAndToolTip[] { new ValAndToolTip(0, "not pending", "The interrupt to the host CPU is not pending."), new ValAndToolTip(1, " PENDING!", "The interrupt to the host CPU is pending.") };
            // Labels for the U2 IRQ_MODE field, covering all four codes. The tooltips are empty,
            // so only the label is shown.
            ValAndToolTip[] irqModeOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Level mode", ""), new ValAndToolTip(1, "Pulse mode", ""), new ValAndToolTip(2, "Pulse-Notify mode", ""), new ValAndToolTip(3, "Single-Pulse mode", "") };
            // Labels for the U3 'Error Source ID' field at offset 20. The eight entries cover
            // every three-bit code, with 0 meaning no error has been recorded.
            ValAndToolTip[] errSrcIdOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "None", "No HW generated Error occurred."),
                new ValAndToolTip(1, "ECC", "Detected ECC error."),
                new ValAndToolTip(2, "Memory Overflow", "Detected memory overflow."),
                new ValAndToolTip(3, "Invalid opcode", "Detected invalid opcode."),
                new ValAndToolTip(4, "Divide by zero", "Divide by zero."),
                new ValAndToolTip(5, "Write to protected channel", "Invalid register write access to GPR from write protected channel."),
                new ValAndToolTip(6, "Write to protected region", "Invalid memory write access to protected memory region."),
                new ValAndToolTip(7, "Bad Bus Master access", "Invalid AEI bus master access.")
            };
            // General clear/set labels whose tooltips spell out the raw bit value. They are used
            // by the GTM Z, C, N and V flags, the MRLE bits of a channel, several flags of the
            // injector-driver target, and the expanded module configuration entry.
            ValAndToolTip[] clrSetOptions = new ValAndToolTip[] { new ValAndToolTip(0, "clr", "Cleared [0]."), new ValAndToolTip(1, "SET", "Set [1].") };
            // Clear/set labels padded so that both are six characters wide, used for the channel's
            // Link Service Latch. The padding keeps the displayed value the same width in either
            // state.
            ValAndToolTip[] clrSetPaddedOptions = new ValAndToolTip[] { new ValAndToolTip(0, "   clr", ""), new ValAndToolTip(1, "SET   ", "") };
            // Disabled/enabled labels without tooltips, used for RF_PROT in the GTM top-level
            // group and for the Output Driver Enable bit of a channel.
            ValAndToolTip[] disabledEnabledOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Disabled", ""), new ValAndToolTip(1, " ENABLED", "") };
            // Disabled/enabled labels whose tooltips add the raw bit value. They are used by the
            // IRQ_EN and EIRQ_EN bits, EN_XOREG and HLT_AEIM_ERR.
            ValAndToolTip[] disabledEnabledTipOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Disabled", "Disabled [0]"), new ValAndToolTip(1, "ENABLED", "Enabled [1]") };
            // Labels for EN_TIM_FOUT, bit 24 of the control and status register. It decides
            // whether reading MCS[i]_CTRG returns the internal trigger state (0) or the TIM output
            // register (1).
            ValAndToolTip[] timFoutOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "MCS", "Reading MCS[i]_CTRG returns the state of the internal trigger register (normal operation)."),
                new ValAndToolTip(1, "TIM", "Reading MCS[i]_CTRG returns the Timer Input Module's TIM[i]_CH[x]_F_OUT register (overriden operation).")
            };
            // Labels for MCR.GTBE. Here the disabled state (0) is the one written in capitals.
            ValAndToolTip[] gtbeOptions = new ValAndToolTip[] { new ValAndToolTip(0, "DISABLED", ""), new ValAndToolTip(1, "enabled", "") };
            // Labels for the TCR1CS bit at offset 13. It is read together with the U2 TCR1CTL
            // field at offset 14 to describe the TCR1 clock source.
            ValAndToolTip[] tcr1ClockSourceOptions = new ValAndToolTip[] { new ValAndToolTip(0, "system clock/2", ""), new ValAndToolTip(1, "system clock/1", "") };
            // Labels shared by the four counter-select bits of a channel (capture A/B and match
            // A/B): 0 selects TCR1 and 1 selects TCR2.
            ValAndToolTip[] tcrSelectOptions = new ValAndToolTip[] { new ValAndToolTip(0, "TCR1", ""), new ValAndToolTip(1, "TCR2", "") };
            // Labels for the two GTE/EQU comparator bits of a channel: 0 shows '>=' and 1 shows
            // '=='.
            ValAndToolTip[] gteEquOptions = new ValAndToolTip[] { new ValAndToolTip(0, ">=", ""), new ValAndToolTip(1, "==", "") };
            // Disable/enable labels in which 0 means Disable and 1 means ENABLE, used for 'Disable
            // Matches In Thread' and the TCCEA continuous-capture bit. Compare
            // enableDisableOptions below, which maps the same two values the other way round.
            ValAndToolTip[] disableEnableOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Disable", ""), new ValAndToolTip(1, " ENABLE", "") };
            // Labels for the U3 input pin action fields IPAC A and IPAC B. All eight codes are
            // listed, including the reserved code 6 and code 7, which is shown as Disabled.
            ValAndToolTip[] ipacOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Do not detect transitions", ""),
                new ValAndToolTip(1, "Detect rising edge only", ""),
                new ValAndToolTip(2, "Detect falling edge only", ""),
                new ValAndToolTip(3, "Detect both edges", ""),
                new ValAndToolTip(4, "Detect input signal 0 on Match", ""),
                new ValAndToolTip(5, "Detect input signal 1 on Match", ""),
                new ValAndToolTip(6, "reserved", ""),
                new ValAndToolTip(7, "Disabled", "")
            };
            // Labels for the U3 output pin action fields OPAC A and OPAC B, one for each three-bit
            // code.
            ValAndToolTip[] opacOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Do not change output signal", ""),
                new ValAndToolTip(1, "Match sets output signal high", ""),
                new ValAndToolTip(2, "Match sets output signal low", ""),
                new ValAndToolTip(3, "Match toggles output signal", ""),
                new ValAndToolTip(4, "Transition sets output signal low", ""),
                new ValAndToolTip(5, "Transition sets output signal high", ""),
                new ValAndToolTip(6, "Transition toggles output signal", ""),
                new ValAndToolTip(7, "Nil", "")
            };
            // Labels for the U4 PDCM field, one for each of its sixteen codes. Code 10 is labelled
            // as the user-defined mode, and the 'UDCM Setting' submenu that follows the PDCM entry
            // lists the UDCM bits.
            ValAndToolTip[] pdcmOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Either Match, Blocking, Single Transition", ""),
                new ValAndToolTip(1, "Either Match, Blocking, Double Transition", ""),
                new ValAndToolTip(2, "Either Match, Non-Blocking, Single Transition", ""),
                new ValAndToolTip(3, "Either Match, Non-Blocking, Double Transition", ""),
                new ValAndToolTip(4, "MatchB Request, Single Transition", ""),
                new ValAndToolTip(5, "MatchB Request, Double Transition", ""),
                new ValAndToolTip(6, "Both Match, Single Transition", ""),
                new ValAndToolTip(7, "Both Match, Double Transition", ""),
                new ValAndToolTip(8, "Ordered Mode with MatchB, Single Transition", ""),
                new ValAndToolTip(9, "Ordered Mode with MatchB, Double Transition", ""),
                new ValAndToolTip(10, "User-Defined (UDCM, eTPU-2 only)", ""),
                new ValAndToolTip(11, "Reserved", ""),
                new ValAndToolTip(12, "Single Match, Single Transition", ""),
                new ValAndToolTip(13, "Single Match, Double Transition", ""),
                new ValAndToolTip(14, "Single Match Enhanced Mode, Single Transition", ""),
                new ValAndToolTip(15, "Nil", "")
            };
            // Labels for the U2 MSR field of the UDCM submenu. Unlike most arrays, these labels
            // carry the numeric code as a prefix, so the raw value shows next to its meaning.
            ValAndToolTip[] msrOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "0: Match threads are disabled", "Match Service Request threads are disabled"),
                new ValAndToolTip(1, "1: Match threads on Match B only", "Match Service Request threads occur on Match B only"),
                new ValAndToolTip(2, "2: Match threads on second match", "Match Service Request threads occur on second match"),
                new ValAndToolTip(3, "3: Match threads on both matches", "Match Service Request threads occur on both matches")
            };
            // The single-bit UDCM arrays from here on share one pattern: one label for code 0 and
            // one for code 1, each prefixed with its number, and empty tooltips because the
            // element's own tooltip carries the explanation.
            ValAndToolTip[] mcapOptions = new ValAndToolTip[] { new ValAndToolTip(0, "0: Cross Action Unit 'Capture on Match' disabled", ""), new ValAndToolTip(1, "1: Cross Action Unit 'Capture on Match' ENABLED", "") };
            // M1ET: with code 1, both transition detection latches start disabled and MRL-A
            // enables them.
            ValAndToolTip[] m1etOptions = new ValAndToolTip[] { new ValAndToolTip(0, "0: TDL-A and TDL-B NOT enabled by MRL-A", ""), new ValAndToolTip(1, "1: TDL's initially disabled, enabled by MRL-A", "") };
            ValAndToolTip[] m1em2Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: MRL-B not enabled by MRL-A", ""), new ValAndToolTip(1, "1: MRL-B initially disabled, enabled by MRL-A", "") };
            // M1BM2: code 1 means that MRL-A being set clears MRLE-B and cancels Match B.
            // m2bm1Options on the next line is its mirror image for the opposite action unit.
            ValAndToolTip[] m1bm2Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: MRL-A being set does NOT block MRL-B", ""), new ValAndToolTip(1, "1: Setting of MRL-A --> Clears MRLE-B & Cancels Match B", "") };
            ValAndToolTip[] m2bm1Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: MRL-B being set does NOT block MRL-A", ""), new ValAndToolTip(1, "1: Setting of MRL-B --> Clears MRLE-A & Cancels Match A", "") };
            ValAndToolTip[] m2btOptions = new ValAndToolTip[] { new ValAndToolTip(0, "0: MRL-B does not block transitions", ""), new ValAndToolTip(1, "1: MRL-B blocks transition detection", "") };
            ValAndToolTip[] t1bm1Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: TDL-A does not block Match A", ""), new ValAndToolTip(1, "1: TDL-A blocks Match A", "") };
            ValAndToolTip[] t2bm1Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: TDL-B does not block Match A", ""), new ValAndToolTip(1, "1: TDL-B blocks Match A", "") };
            // TBM2: unlike its neighbours, both codes describe a blocking source; the bit selects
            // whether TDL-A (0) or TDL-B (1) blocks MRL-B.
            ValAndToolTip[] tbm2Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: TDL-A Blocks MRL-B", ""), new ValAndToolTip(1, "1: TDL-B Blocks MRL-B", "") };
            ValAndToolTip[] t1et2Options = new ValAndToolTip[] { new ValAndToolTip(0, "0: Independent TDL-A/TDL-B", ""), new ValAndToolTip(1, "1: TDL-A being Set, Enables TDL-B", "") };
            ValAndToolTip[] tsrOptions = new ValAndToolTip[] { new ValAndToolTip(0, "0: Service Request on 1'st Transition", ""), new ValAndToolTip(1, "1: Service Request on 2'nd Transition", "") };
            // TCAP: here 0 is the capturing setting and 1 turns TDL capture off.
            ValAndToolTip[] tcapOptions = new ValAndToolTip[] { new ValAndToolTip(0, "0: Cross Action unit capture on 1'st TDL", ""), new ValAndToolTip(1, "1: No Cross-Action unit TDL capture", "") };
            // Client/server labels for RSC2 (bit 14); rsc1Options below is the TCR1 twin, for bit
            // 30.
            ValAndToolTip[] rsc2Options = new ValAndToolTip[] { new ValAndToolTip(0, "TCR2 resource assignment is CLIENT", ""), new ValAndToolTip(1, "TCR2 resource assignment is SERVER", "") };
            // Enable labels for REN2 (bit 15); ren1Options below is the TCR1 twin, for bit 31. The
            // trailing space after ENABLED makes both labels the same length.
            ValAndToolTip[] ren2Options = new ValAndToolTip[] { new ValAndToolTip(0, "TCR2 client/server operation DISABLED", ""), new ValAndToolTip(1, "TCR2 client/server operation ENABLED ", "") };
            ValAndToolTip[] rsc1Options = new ValAndToolTip[] { new ValAndToolTip(0, "TCR1 resource assignment is CLIENT", ""), new ValAndToolTip(1, "TCR1 resource assignment is SERVER", "") };
            ValAndToolTip[] ren1Options = new ValAndToolTip[] { new ValAndToolTip(0, "TCR1 client/server operation DISABLED", ""), new ValAndToolTip(1, "TCR1 client/server operation ENABLED ", "") };
            // Labels for WDTR.WMO, bit 28 of the watchdog timer register. The trailing space makes
            // 'ENABLED ' the same length as 'DISABLED'.
            ValAndToolTip[] wmoOptions = new ValAndToolTip[] { new ValAndToolTip(0, "DISABLED", ""), new ValAndToolTip(1, "ENABLED ", "") };
            // Labels for the U2 TCR1CTL field at offset 14, padded to one common width. They are
            // read together with TCR1CS (tcr1ClockSourceOptions) to give the actual TCR1 clock
            // source.
            ValAndToolTip[] tcr1CtlOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "external TCRCLK pin     ", ""),
                new ValAndToolTip(1, "internal timebase clock ", ""),
                new ValAndToolTip(2, "TCR1 clock source       ", ""),
                new ValAndToolTip(3, "Frozen                  ", "")
            };
            // Labels for the U2 angle mode field at offset 25. Code 0 turns angle mode off, and
            // codes 1 to 3 each select its input.
            ValAndToolTip[] angleModeOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "ETPU ANGLE mode (EAC) is DISABLED              ", ""),
                new ValAndToolTip(1, "ETPU ANGLE mode (EAC) is ENABLED - Input=TCRCLK", ""),
                new ValAndToolTip(2, "ETPU ANGLE mode (EAC) is ENABLED - Input=CH1   ", ""),
                new ValAndToolTip(3, "ETPU ANGLE mode (EAC) is ENABLED - Input=CH2   ", "")
            };
            // Labels for the U2 TCRF filter field at offset 27. They cross the clock choice
            // (system clock/2 or the channel's filter clock) with the sampling mode; code 2, for
            // example, is system clock/2 with integration.
            ValAndToolTip[] tcrfOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "system clock/2, 2-sample mode           ", ""),
                new ValAndToolTip(1, "channel's filter clock, 2-sample mode   ", ""),
                new ValAndToolTip(2, "system clock/2, integration mode        ", ""),
                new ValAndToolTip(3, "channel's filter clock, integration mode", "")
            };
            // These labels are used twice, for the U2 'STAC ID 1, Usage' view at offset 24 and the
            // 'STAC ID 2, Usage' view at offset 8. Each of those also has a U4 'Val' view at the
            // same offset, so the same bits show once as a named choice and once as a raw number.
            ValAndToolTip[] stacIdOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "eTPU_A TCR1 Server ID", ""),
                new ValAndToolTip(1, "eTPU_B TCR1 Server ID", ""),
                new ValAndToolTip(2, "eTPU_A TCR2 Server ID", ""),
                new ValAndToolTip(3, "eTPU_B TCR2 Server ID", "")
            };
            // Labels for the U2 'TCR1 Resource Server, Usage' view at offset 16, which the master
            // list places next to a raw U4 view of the same offset.
            ValAndToolTip[] srv1Options = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "TCR1 resource server is eTPU_A TCR1", ""),
                new ValAndToolTip(1, "TCR1 resource server is eTPU_B TCR1", ""),
                new ValAndToolTip(2, "TCR1 resource server is eTPU_A TCR2", ""),
                new ValAndToolTip(3, "TCR1 resource server is eTPU_B TCR2", "")
            };
            // Labels for the U2 'TCR2 Resource Server, Usage' view at offset 0, paired in the same
            // way with a raw U4 view.
            ValAndToolTip[] srv2Options = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "TCR2 resource server is eTPU_A TCR1", ""),
                new ValAndToolTip(1, "TCR2 resource server is eTPU_B TCR1", ""),
                new ValAndToolTip(2, "TCR2 resource server is eTPU_A TCR2", ""),
                new ValAndToolTip(3, "TCR2 resource server is eTPU_B TCR2", "")
            };
            // Labels for the U2 WDM field at offset 30 of the watchdog timer register; code 1 is
            // reserved.
            ValAndToolTip[] wdmOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "disabled      ", ""),
                new ValAndToolTip(1, "reserved      ", ""),
                new ValAndToolTip(2, "thread length ", ""),
                new ValAndToolTip(3, "busy length   ", "")
            };
            // Labels for the U2 LMM field at offset 30 of the latency monitor configuration
            // register; code 3 is reserved.
            ValAndToolTip[] lmmOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "disabled      ", ""),
                new ValAndToolTip(1, "channel mode  ", ""),
                new ValAndToolTip(2, "priority mode ", ""),
                new ValAndToolTip(3, "reserved      ", "")
            };
            // Labels for the U3 SRSEL field at offset 24. Each label pairs a combination of
            // service request sources with a priority reading, and the combinations marked
            // reserved are still listed so that every three-bit code has text.
            ValAndToolTip[] srselOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "no SRs / reserved               ", ""),
                new ValAndToolTip(1, "link SRs / low priority         ", ""),
                new ValAndToolTip(2, "channel SRs / medium priority   ", ""),
                new ValAndToolTip(3, "link and channel SRs / reserved ", ""),
                new ValAndToolTip(4, "host SRs / high priority        ", ""),
                new ValAndToolTip(5, "link and host SRs / reserved    ", ""),
                new ValAndToolTip(6, "channel and host SRs / reserved ", ""),
                new ValAndToolTip(7, "all SRs / reserved              ", "")
            };
            // One-letter labels for ETCS, bit 24 of the channel configuration register: S for
            // standard (0) and A for alternate (1), as the element's tooltip spells out.
            ValAndToolTip[] etcsOptions = new ValAndToolTip[] { new ValAndToolTip(0, "S", ""), new ValAndToolTip(1, "A", "") };
            // One-letter labels for ETPD, bit 25 of the channel configuration register: i for the
            // input pin (0) and O for the output pin (1).
            ValAndToolTip[] etpdOptions = new ValAndToolTip[] { new ValAndToolTip(0, "i", ""), new ValAndToolTip(1, "O", "") };
            // Two-character labels for the U2 CPR priority field at offset 28: code 0 shows ' -',
            // then codes 1 to 3 show lo, Me and HI.
            ValAndToolTip[] priorityOptions = new ValAndToolTip[] { new ValAndToolTip(0, " -", ""), new ValAndToolTip(1, "lo", ""), new ValAndToolTip(2, "Me", ""), new ValAndToolTip(3, "HI", "") };
            // Labels for the U3 TCR2CTL field at offset 29 of the timebase configuration register,
            // so the field spans bits 29 to 31. All eight codes are labelled and padded to one
            // width.
            ValAndToolTip[] tcr2CtlOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "system clock/8 gated by external TCRCLK signal", ""),
                new ValAndToolTip(1, "rising external TCRCLK Signal                 ", ""),
                new ValAndToolTip(2, "falling external TCRCLK Signal                ", ""),
                new ValAndToolTip(3, "rising and falling external TCRCLK Signal     ", ""),
                new ValAndToolTip(4, "system clock/8 not gated                      ", ""),
                new ValAndToolTip(5, "internal timebase source                      ", ""),
                new ValAndToolTip(6, "TCR2==6, reserved                             ", ""),
                new ValAndToolTip(7, "Frozen (except as red-line client)            ", "")
            };
            // Plain 0/1 labels, used for the read-only Drive enable and Reset B lines of the
            // injector-driver target and for its per-core flag pin values.
            ValAndToolTip[] zeroOneOptions = new ValAndToolTip[] { new ValAndToolTip(0, "0", ""), new ValAndToolTip(1, "1", "") };
            // No/Yes labels, used by most single-bit flags of the injector-driver 'ar' register.
            ValAndToolTip[] noYesOptions = new ValAndToolTip[] { new ValAndToolTip(0, "No ", ""), new ValAndToolTip(1, "Yes", "") };
            // Labels for the supervisor/user bit at offset 13 of the 32-bit CPU status register: 0
            // shows User and 1 shows Supv.
            ValAndToolTip[] userSupvOptions = new ValAndToolTip[] { new ValAndToolTip(0, "User", ""), new ValAndToolTip(1, "Supv", "") };
            // Clear/set labels with no tooltips, with the same text as clrSetOptions. They are
            // used for the execution unit and MDU flags, the channel latches, and the read-only
            // counter comparator bits.
            ValAndToolTip[] flagClrSetOptions = new ValAndToolTip[] { new ValAndToolTip(0, "clr", ""), new ValAndToolTip(1, "SET", "") };
            // Low/HIGH labels for pin and comparator states, including the TCR2 pin, a channel's
            // input and output pins, and every DAC comparator output.
            ValAndToolTip[] lowHighOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Low ", ""), new ValAndToolTip(1, "HIGH", "") };
            // Inverted mapping: 0 shows ENABLE and 1 shows Disable. It is used for fields whose
            // set state disables something, the priority passing disable and Service Request
            // Inhibit bits, so a raw 1 reads as Disable.
            ValAndToolTip[] enableDisableOptions = new ValAndToolTip[] { new ValAndToolTip(0, " ENABLE", ""), new ValAndToolTip(1, "Disable", "") };
            // Off/On labels for the continuous behaviour verification setting in the eTPU
            // Configuration group.
            ValAndToolTip[] offOnOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Off", ""), new ValAndToolTip(1, "On ", "") };
            // Free/Locked labels passed with the semaphore entry. That entry has
            // OptionType.eTpuSemaphore, so ConfigureOneMenuList expands it from
            // OptionList.GetValAndToolTipList, not from this array.
            ValAndToolTip[] semaphoreOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Free", ""), new ValAndToolTip(1, "Locked", "") };
            // Labels for the two read-only capability bits in the eTPU Configuration group, which
            // report whether a feature is supported by the simulated version.
            ValAndToolTip[] supportedOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Not Supported", ""), new ValAndToolTip(1, "Supported", "") };
            // Labels for TPR.LAST, bit 15 of the 16-bit tooth program register, which is read with
            // RegConvert.U16.
            ValAndToolTip[] lastToothOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Not the last tooth", ""), new ValAndToolTip(1, "Is last tooth - reset TCR2 Tooth Counter on the tooth", "") };
            // Labels for the U3 missing-tooth count. Three bits allow 0 to 7 missing teeth, each
            // with its own singular or plural wording.
            ValAndToolTip[] missingToothOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "0 missing teeth", ""),
                new ValAndToolTip(1, "1 missing tooth", ""),
                new ValAndToolTip(2, "2 missing teeth", ""),
                new ValAndToolTip(3, "3 missing teeth", ""),
                new ValAndToolTip(4, "4 missing teeth", ""),
                new ValAndToolTip(5, "5 missing teeth", ""),
                new ValAndToolTip(6, "6 missing teeth", ""),
                new ValAndToolTip(7, "7 missing teeth", "")
            };
            // Labels for TPR.IPH, bit 12 of the tooth program register.
            ValAndToolTip[] insertToothOptions = new ValAndToolTip[] { new ValAndToolTip(0, "No operation", ""), new ValAndToolTip(1, "Insert dummy physical tooth", "") };
            // Labels for TPR.HOLD, bit 11 of the tooth program register.
            ValAndToolTip[] holdToothOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Normal operation", ""), new ValAndToolTip(1, "Force EAC to halt until detection of a physical tooth", "") };
            // Labels for the read-only start state bit of the injector-driver target.
            ValAndToolTip[] startStateOptions = new ValAndToolTip[] { new ValAndToolTip(0, "inactive", ""), new ValAndToolTip(1, "ACTIVE", "") };
            // Labels for the read-only start mode bit. They spell out that mode 1 latches the
            // start pin states until the 'rstsl' instruction clears them.
            ValAndToolTip[] startModeOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Transparent (the pin states that form the start event are not latched ... transparent)", ""),
                new ValAndToolTip(1, "Latched (Smart - pin states are latched on the start event going active, cleared by instr 'rstsl')", "")
            };
            // Labels for the U2 DAC access mode. Each names the mode and, in parentheses, the
            // register bit ranges it involves, padded so that the second column lines up.
            ValAndToolTip[] dacModeOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "NULL   (Off)                /(7..0:VBoost)", ""),
                new ValAndToolTip(1, "DAC    (7..0:DAC)           /(7..0:DacH)", ""),
                new ValAndToolTip(2, "OFFSET (13..8:Comp)         /(11..8:DacNeg)", ""),
                new ValAndToolTip(3, "FULL   (13..8:Comp,7..0:DAC)/(11..8:DacNeg,7..0:DacH)", "")
            };
            // Labels for ar.CS, bit 14 of the flags register: 0 is Negative and 1 is Positive.
            ValAndToolTip[] signOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Negative", ""), new ValAndToolTip(1, "Positive", "") };
            // Labels for the two-bit ar.A1 A0 field at offset 11, that is bits 11 and 12. They
            // choose signed or unsigned arithmetic, with or without saturation; code 3, for
            // example, is unsigned with saturation.
            ValAndToolTip[] arithModeOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "2's complement NO overflow saturation", ""),
                new ValAndToolTip(1, "2's complement WITH overflow saturation", ""),
                new ValAndToolTip(2, "Unsigned, NO overflow saturation", ""),
                new ValAndToolTip(3, "Unsigned, WITH overflow saturation", "")
            };
            // Labels for ar.OD, bit 0 of the flags register: 0 is in progress and 1 is complete.
            ValAndToolTip[] progressOptions = new ValAndToolTip[] { new ValAndToolTip(0, "in progress", ""), new ValAndToolTip(1, "complete", "") };
            // Labels for the XM RAM access selection bit: 0 is ADDR_BASE and 1 is IR.
            ValAndToolTip[] xmRamAccessOptions = new ValAndToolTip[] { new ValAndToolTip(0, "ADDR_BASE", ""), new ValAndToolTip(1, "  IR", "") };
            // Labels for the U2 data RAM read mode, one for each code; code 0 is the default of
            // reading both bytes.
            ValAndToolTip[] dataRamReadModeOptions = new ValAndToolTip[]
            {
                new ValAndToolTip(0, "Read both bytes (default)", ""),
                new ValAndToolTip(1, "Read just lower byte, upper byte=0", ""),
                new ValAndToolTip(2, "Read just upper byte, lower byte=0", ""),
                new ValAndToolTip(3, "Swap bytes when reading", "")
            };
            // Labels for the SPI backdoor address mode bit, padded so that both labels have the
            // same length.
            ValAndToolTip[] spiBackdoorOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Use the 'spi_add' register", ""), new ValAndToolTip(1, "Use the    'ir'   register", "") };
            // The four flag-pin label arrays from here on go with elements of
            // OptionType.Mc33816PinNum, so ConfigureOneMenuList expands each of those elements
            // through OptionList rather than through these pairs.
            ValAndToolTip[] pinRoleOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Norm", ""), new ValAndToolTip(1, "Gen", "") };
            ValAndToolTip[] pinDirOptions = new ValAndToolTip[] { new ValAndToolTip(0, "Out", ""), new ValAndToolTip(1, "In", "") };
            ValAndToolTip[] pinInvertOptions = new ValAndToolTip[] { new ValAndToolTip(0, "no", ""), new ValAndToolTip(1, "YES", "") };
            ValAndToolTip[] pinValOptions = new ValAndToolTip[] { new ValAndToolTip(0, "lo", ""), new ValAndToolTip(1, "HI", "") };
            // Gain labels for the U2 gain fields of DAC1 to DAC4, one for each code from 0 (5.8x)
            // to 3 (19.3x), padded to equal width.
            ValAndToolTip[] dacGainOptions = new ValAndToolTip[] { new ValAndToolTip(0, " 5.8x", ""), new ValAndToolTip(1, " 8.7x", ""), new ValAndToolTip(2, "12.6x", ""), new ValAndToolTip(3, "19.3x", "") };

            // Collects every GasketTargetType except GTT_INVALID. The result is the target list of
            // the 'System Settings' group, which therefore appears for every valid target.
            var targetTypeList = new System.Collections.Generic.List<GasketTargetType>();
            // Enum.GetValues yields every declared value, so a target type added to the enum joins
            // the System Settings group without any change here.
            foreach (GasketTargetType targetType in System.Enum.GetValues(typeof(GasketTargetType)))
            {
                if (targetType != GasketTargetType.GTT_INVALID)
                    targetTypeList.Add(targetType);
            }
            GasketTargetType[] allTargetTypes = targetTypeList.ToArray();

            // Master list. Each top-level MenuList names a group, its WindowSelect, the target
            // types that may show it, and its items: ElementInfo entries, nested MenuLists and
            // separators. Many entries share one setting and differ only in FieldType, RegConvert
            // and the integer after it, giving several bitfield views of one register. Nested
            // groups carry no target list of their own; they take the list of their top-level
            // group, which RunDiagnostics then checks across groups.
            _allElementsMasterMenuList = new MenuList[]
        {// The order here is significant!!!
            //It's the order in which the element shows up on the Right-From-Root menu
            //
         //---------------------------------------------------------------------------------------
         new MenuList("System Settings", WindowSelect.TargetNoChan__, allTargetTypes,
                      new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_SYSTEM_FREQ,                  "System Frequency",      ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_CLOCKS_SINCE_RESET,           "Clocks Since Reset",    ""),
                      new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_CODE_AND_DATA_USAGE,          "Code and Data Info",                                                                "Code and data usage and availability information, if available"                                ),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_COMPILER_NAME_STR,            "Compiler Name",         ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_COMPILER_TARGET_STR,          "Compiler Target",       ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MTDT_BUILD_VERSION_STRING,               "Build Version",         ""),
                      new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U32,      SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_SCRIPT_FAILURES,            "Script Failure Count",  ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U32,      SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_BEHAVIOR_FAILURES,          "Behavior Failures",                                                                 "Count of the number of 'Behavior Verification' failures"),
                      new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_CODE_FILE_NAME, "Code File Name", "Executable Image (code) file name, e.g., 'MyCode.elf'"),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_SCRIPT_FILE_NAME,             "Script File",                                                                       ""),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_SCRIPT_STARTUP_NAME,          "Script Startup",                                                                    ""),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_SCRIPT_REPORT_FILE_NAME,       "Script Report File",                                                                ""),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_VECTOR_FILE_NAME,              "Vector File",                                                                        ""),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_MASTER_BEHAVIOR_FILE_NAME_X,   "Behavior Verification File", "Behavior Verification (.BV) File Name"),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_APP_FILE_NAME,                           "Simulator Exe File",         "The filename of the currently-executing simulator program on your computer"),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_IDE_PROJECT_FILE_NAME,                  "Project File",         ""),
         new ElementInfo(RegisterWindow.FieldType.fileName, SETTING_ACCESS_DATA_TYPE.REG_IDE_MTDT_BUILD_FILE_NAME,               "Mtdt Build File",         "This file builds the simulation environment defining things such as the number of " +
                                                                                                                                                                                 "targets, the memory map, etc.")
        ), new MenuList(MenuItemType.Separator),

         //---------------------------------------------------------------------------------------
         new MenuList("GTM Top Level", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_GTM},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32, 0,  SETTING_ACCESS_DATA_TYPE.REG_GTM_GLOB_CTRL,  "RST and FORCINT protection", "RF_PROT - Enables or Disables SW interrupt FORCINT, and SW RAM reset functionality", disabledEnabledOptions, OptionType.Invalid)
         ),


         //---------------------------------------------------------------------------------------
         new MenuList("MCS Config Registers", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_GTM},
         new ElementInfo(Editable.No_,   RegisterWindow.FieldType.U3, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CHAN_NUM,  "MCS Channel Number",  "Multi Channel Sequencer (MCS) Index within the channel (which one of the eight)."),
    
         new MenuList("MCS[i] CH[x] Control", 
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3,  RegConvert.U24, 0x10, SETTING_ACCESS_DATA_TYPE.REG_GTM_STA,  "Stack pointer counter value" + NL +  "MCS[i]_CH[x]_.SP_CNT",  gtmMcsSpCntStr),
           new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL, "CTRL Register",  "MCS Channel Control Register (similar to 'STA' but missing 'MON' bit)" +  NL + "MCS[i]_CH[x]_CTRL")
        ),

         //---------------------------------------------------------------------------------------
        new MenuList("Interrupt", 
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_NOTIFY,          "Notify Interrupt request by MCS",    "Notify Interrupt request by MCS-channel to the host CPU." + NL + "MCS[i]_CH[x]_IRQ_NOTIFY.MCS_IRQ", irqPendingOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_NOTIFY,          "Notify Stack counter overflow/underflow",    "Notify Stack counter overflow/underflow interrupt on the MCS channel to the host CPU" + NL + "MCS[i]_CH[x]_IRQ_NOTIFY.STK_ERR_IRQ", irqPendingOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x2, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_NOTIFY,          "Notify MCS error interrupt.",    "Notify MCS channel ERROR interrupt to the host CPU." + NL + "MCS[i]_CH[x]_IRQ_NOTIFY.ERR_IRQ", irqPendingOptions, OptionType.Invalid),
           new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_EN,          "Enable Interrupt request by MCS",    "Enable Interrupt request by MCS-channel to the host CPU." + NL + "MCS[i]_CH[x]_IRQ_ENABLE.MCS_IRQ_EN", disabledEnabledTipOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_EN,          "Enable Stack counter overflow/underflow",    "Enable Stack counter overflow/underflow interrupt on the MCS channel to the host CPU" + NL + "MCS[i]_CH[x]_IRQ_ENABLE.STK_ERR_IRQ_EN", disabledEnabledTipOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x2, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_EN,          "Enable MCS error interrupt.",    "Enable MCS channel ERROR interrupt to the host CPU." + NL + "MCS[i]_CH[x]_IRQ_ENABLE.ERR_IRQ_EN", disabledEnabledTipOptions, OptionType.Invalid),
           new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_EIRQ_EN,          "Error Interrupt request by MCS",    "Error Interrupt request by MCS-channel to the host CPU." + NL + "MCS[i]_CH[x]_IRQ_ENABLE.MCS_EIRQ_EN", disabledEnabledTipOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_EIRQ_EN,          "Error Stack counter overflow/underflow",    "Error Stack counter overflow/underflow interrupt on the MCS channel to the host CPU" + NL + "MCS[i]_CH[x]_IRQ_ENABLE.STK_ERR_EIRQ_EN", disabledEnabledTipOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 0x2, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_EIRQ_EN,          "Error MCS error interrupt.",    "Error MCS channel ERROR interrupt to the host CPU." + NL + "MCS[i]_CH[x]_IRQ_ENABLE.ERR_EIRQ_EN", disabledEnabledTipOptions, OptionType.Invalid),
           new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,   RegConvert.U32,  0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_MODE,         "Interrupt Mode",              "Interrupt Mode" + NL + "MCS[i]_CH[x]_IRQ_MODE.IRQ_MODE", irqModeOptions, OptionType.Invalid),
           new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  RegConvert.U32,  0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_NOTIFY,         "Interrupt Notification Register", "Interrupt Notification Register" + NL + "MCS[i]_CH[x]_IRQ_NOTIFY"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  RegConvert.U32,  0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_EN,             "Interrupt Enable Register",       "Interrupt Enable Register" + NL + "MCS[i]_CH[x]_IRQ_EN"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  RegConvert.U32,  0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_FORCINT,        "Force Interrupt Register",        "Force Interrupt Register" + NL + "MCS[i]_CH[x]_IRQ_FORCINT"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  RegConvert.U32,  0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_IRQ_MODE,           "Interrupt Mode Cfg Register",     "Interrupt Mode Configuration Register" + NL + "MCS[i]_CH[x]_IRQ_MODE"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  RegConvert.U32,  0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_EIRQ_EN,           "Error Interrupt Enable Register", "Error Interrupt Enable Register" + NL + "MCS[i]_CH[x]_EIRQ_EN")
        ),

         //---------------------------------------------------------------------------------------
        new MenuList("MCS[i] Control and Status", 
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,   RegConvert.U32,   0, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Scheduling Mode",           "Sets the MCS channel scheduling mode." + NL + "MCS[i]_CTRL_STAT.SCD_MODE", scdModeOptions, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4,   RegConvert.U32,   8, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Scheduler Channel",       "Sets the MCS channel that the scheduling algorithm applies to." + NL + "MCS[i]_CTRL_STAT.SCD_CH", scdChanOptions, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32,  17,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Halt on stack overflow", "Configures behavior on MCS-channel stack pointer counter over/underflow" +  NL + " MCS[i]_CTRL_STAT.HLT_SP_OFL", haltOnStackOverflowOptions, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3,   RegConvert.U32, 20, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Error Source ID",  "Indicates the source of any error" + NL + "MCS[i]_CTRL_STAT.ERR_SRC_ID", errSrcIdOptions, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "TIM_FOUT Read Enablement", "Controls if reads of CTREG are redirected such that the TIM FOUT signal is read instead." + NL + "MCS[i]_CTRL_STAT.EN_TIM_FOUT", timFoutOptions, OptionType.Invalid),
            
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 25,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Adjacent 'RSx' Register Enablement", NL + "MCS[i]_CTRL_STAT.EN_XOREG", disabledEnabledTipOptions, OptionType.Invalid),

            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, 26,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Halt on Bus Master Error", "Halt on a 'generic bus master interface' bus (AEI) error" +        NL + "MCS[i]_CTRL_STAT.HLT_AEIM_ERR", disabledEnabledTipOptions, OptionType.Invalid),

            new MenuList(MenuItemType.Separator),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,   SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRL_STAT, "Control and Status Register", "Various cluster-wide Control and Status settings" + NL + "MCS[i]_CTRL_STAT")  
        ),
        new MenuList(MenuItemType.Separator),

         //---------------------------------------------------------------------------------------
        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_ADJACENT_WR_PROTECT,   "Reg Write Protection Field",    "Controls access to General Purpose Registers (r0-r7 and rs0-rs7)" + NL + "MCS[i]_REG_PROT.WR_PROT", wrProtOptions, OptionType.Invalid),
        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_REG_PROT,  "Reg Write Protection Register",    "Controls access to General Purpose Registers (r0-r7 and rs0-rs7)" + NL + "MCS[i]_REG_PROT.WR_PROT"),
                      new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_ERR,                  "MCSi Error",                     "Indicates if there is an error on the MCSi channel corresponding to the bit position. Setting the bit clears the error" + NL + "MCS[i]_ERR"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CAT,                  "Cancel ARU Transfer",    "Cancels any pending ARU transfer thereby allowing the MCS to continue executing" + NL + "MCS[i]_CAT"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CWT,                  "Cancel WURM Instruction", "Cancels any pending WURM instruction thereby allowing the MCS to continue executing" + NL + "MCS[i]_CWT")
        ),

         //---------------------------------------------------------------------------------------
         new MenuList("MCS Registers", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_GTM},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_PC,                 "Program Counter", "Byte addresss of the current program counter"), 
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_GTM_WAIT_STR,                               "MCS Channel State", "Indicates the state of the MCS Channel"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R,                  "General Purpose Register", null,  null,  OptionType.GtmReg),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS,                 "Adjacent MCS Register",  "The adjacent MCS's MCS Register",  null,  OptionType.GtmAdjacentReg),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8,    SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_MHB,               "Memory High Byte (MHB)", "For 24-bit accesses to/from 32-bit registers, this are the mystery bits 24-31 ... like Big Foot or DB Cooper"),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_Z,                    "Zero Flag (Z)", "MCS[i]_CH[x]_CTRL.Z", clrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_C,                    "Carry Flag (C)", "MCS[i]_CH[x]_CTRL.C", clrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_N,                    "Negative Flag (N)", "MCS[i]_CH[x]_CTRL.N", clrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_V,                    "Overflow Flag (V)", "MCS[i]_CH[x]_CTRL.V", clrSetOptions, OptionType.Invalid),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ALU_A_BUS_SOURCE,       "ALU's A-Bus Source",    "ALU's A-Bus Source (an internal node within the Arithmetic Unit)"),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ALU_B_BUS_SOURCE,       "ALU's B-Bus Source",    "ALU's B-Bus Source (an internal node within the Arithmetic Unit)"),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ALU_RESULT_DEST,         "ALU's Result Bus",      "ALU's Result Bus (an internal node within the Arithmetic Unit)"),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_STA,                    "STA Register",          "MCS Status Register (similar to 'MCS[i]_CTRL' but adds 'MON' bit)" + NL + "MCS[i]_CTRL"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_ACB,                    "ACB Register",          "MCS Advance Routing Unit Register"         + NL + "MCS[i]_ACB"),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRG,               "CTRG Register",         "CTRG (Clear Trigger) Register"             + NL + "MCS[i]_CTRG"    ),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_STRG,               "STRG Register",         "STRG (Set Trigger) Register"               + NL + "MCS[i]_STRG"    ),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_GMI0,                    "GTMI0 Register",         "GTM Interrupt Register 0."),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_GMI1,                    "GTMI1 Register",         "GTM Interrupt Register 1."),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_DSTA,                    "DSTA Register",         "DPLL Status Register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_DSTAX,                   "DSTAX Register",        "DPLL Extended Status Register"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U27, SETTING_ACCESS_DATA_TYPE.REG_GTM_TS0,                     "TS0 Register",          "Time Base Unit's (TBU) 'Timestamp 0' Timer"  ),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_TS1,                     "TS1 Register",          "Time Base Unit's (TBU) 'Timestamp 1' Timer"  ),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_TS2,                     "TS2 Register",          "Time Base Unit's (TBU) 'Timestamp 2' Timer"  )
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("ATOM Registers", WindowSelect.ClusterAndChan, new GasketTargetType[]{GasketTargetType.GTT_GTM},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ATOM_CN0, "Counter Register",      "ATOM[i] channel[x] Counter Register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ATOM_CM0, "Compare Register 0",  "ATOM[i] channel[x] Compare Register 0"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ATOM_SR0, "Shadow Register 0",   "ATOM[i] channel[x] Shadow Register 0"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ATOM_CM1, "Compare Register 1",  "ATOM[i] channel[x] Compare Register 1"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_GTM_ATOM_SR1, "Shadow Register 1",   "ATOM[i] channel[x] Shadow Register 1")
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("TOM Registers", WindowSelect.ClusterAndChan, new GasketTargetType[]{GasketTargetType.GTT_GTM},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_GTM_TOM_CN0, "Counter Register",      "TOM[i] channel[x] Counter Register"  ),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_GTM_TOM_CM0, "Compare Register 0",  "TOM[i] channel[x] Compare Register 0"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_GTM_TOM_SR0, "Shadow Register 0",   "TOM[i] channel[x] Shadow Register 0" ),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_GTM_TOM_CM1, "Compare Register 1",  "TOM[i] channel[x] Compare Register 1"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_GTM_TOM_SR1, "Shadow Register 1",   "TOM[i] channel[x] Shadow Register 1" )
         ),
         new MenuList(MenuItemType.Separator),

         //---------------------------------------------------------------------------------------
         new MenuList("eTPU Configuration", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATEST_THREAD_INFO, "Latest Thread Info", "Displays the number of steps, clocks, and RAM accesses of the current (or last-active) thread"),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_ALL_THREADS_ACTIVE,   "Execution Unit Activity", "Performance information such as thread activity, WCTL, WCL, etc."),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TPU_ACTIVE_CHAN_INFO,      "Last Active Channels", "Indicates the 'CHAN' register value at execution of the last four instructions"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.Str,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_VERSION, "eTPU Version", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,   RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_SCM_OFFDATAR_SUPPORTED, "SCM OFFDATA Supported", "Indicates if the ability to set the effective opcode on out-of-range code fetches is supported by this eTPU Version",                  supportedOptions, OptionType.Invalid),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,   RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_ETPD_SUPPORTED,        "ETPD Supported",         "Indicates if the currently-simulated eTPU Supports the entry-table pin direction setting (ETPUCxCR.ETPD)", supportedOptions, OptionType.Invalid),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_SEMAPHORE_IS_LOCKED,  "Semaphore Lock", "Semaphores only apply between eTPU engines. There are no CPU/eTPU Semaphores.", semaphoreOptions, OptionType.eTpuSemaphore),

         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Str, RegConvert.None, 0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_SEMAPHORE_LOCK_INFO, "Semaphore Explanation", "Semaphore Explanation, information including which eTPU Engine and channel locked the semaphore", null, OptionType.eTpuSemaphore),

             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16,  RegConvert.U32, 0,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_ENTRY_BASE_ADDR,      "Entry Base Addr",        "Address of the Entry Table"),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U5,   RegConvert.U32, FuncCode.eTpuCtrl, ETPUECR_ADDR,  0,  "Entry Table Base",      "Base address within the code space where the active entry table is located"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_ENGINE_BASE_ADDR,     "Engine Base Addr",            "The Base Address for memory private to the eTPU Engine"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U16,  RegConvert.U32, 0, SETTING_ACCESS_DATA_TYPE.REG_TPU_CURRENT_PC,              "Current Program Counter", "Address where the Execution Unit is executing"),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   SETTING_ACCESS_DATA_TYPE.REG_PRIORITY_PASSING_DISABLEx,  "Reg Priority Passing Disable", "Indicates if the schedule's 'Priority Passing' mechanism is disabled", enableDisableOptions, OptionType.Invalid),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.None, 0, SETTING_ACCESS_DATA_TYPE.REG_TPU_TCR2_PIN,             "TCR2 Pin",                       "Current state ('1' or '0') of the TCR2 input pin", lowHighOptions, OptionType.Invalid),

             new MenuList(MenuItemType.Separator),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,   RegConvert.U32, FuncCode.eTpuCtrl, 0x000u, -1,  "Module Config Register",        "Note that only some of the ETPUMCR's settings are found here.", clrSetOptions, OptionType.eTpuMcr),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  SETTING_ACCESS_DATA_TYPE.REG_TARGET_CONTINUOUS_BEHAVIOR_ON,     "Continuous Behavior Verifiction",              "Indicates if behaviour verification is currently enabled.", offOnOptions, OptionType.Invalid)

         ),

         //---------------------------------------------------------------------------------------
         new MenuList("eTPU Channel Host Interface Registers", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U5,     RegConvert.U32, 16,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "Function",              "CFS - Channel Function Select (PWM, CRANK, GPIO, Etc.)", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,     RegConvert.U32, 28,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "Priority",              "CPR - Channel Priority", priorityOptions, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3,     RegConvert.U32,  0,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_HSR_REG,        "Service Request",       "HSR - Host CPU Service Request", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,     RegConvert.U32,  0,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_STATUS_REG,     "Mode",                  "FM - Function Mode Bits", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "Entry Table Condition Select", "ETCS - Entry Table Condition Select, Standard or Alternate", etcsOptions, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 25,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "Entry Table Pin Direction",    "ETPD - Entry Table Pin Direction, Determines if the channel's input pin or output in is used for the entry table logic", etpdOptions, OptionType.eTpuChan_B),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 31,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_STATUS_REG,     "Interrupt Status",      "CISR - Channel Interrupt Request, indicates if the channel has a pending interrupt to the host CPU", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 31,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "Interrupt Enable",      "CIER - Channel Interrupt Enable, indicates if an asserted channel interrupt is enabled to interrupt the host CPU ", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 30,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_STATUS_REG,     "Interrupt Overflow",    "CIOR - Channel Interrupt Overflow, indicates if a second channel interrupt occured before the first channel interrupt was handled by the host CPU", null, OptionType.eTpuChan_B),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 23,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_STATUS_REG,     "Data Transfer Request", "CDTRSR - Channel Data Transfer Request Status", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 30,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "Data Transfer Enable",  "CDTRER - Channel Data Transfer Request Enable", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 22,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_STATUS_REG,     "Data Transfer Overflow", "CDTROSR - Channel Data Transfer Request Overflow Status", null, OptionType.eTpuChan_B),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_WDSR_REG,         "Watchdog Status","WDSR - Watchdog Status Register", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     RegConvert.U32, 26,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CONFIG_REG,     "SSMAE",                 "Shared Subsystem Microengine Access Enable", null, OptionType.eTpuChan_B)
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("eTPU Scheduler", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_SRL, "Service Request Latch",       "SRL - Set when a channel requests service to the scheduler", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_SGL, "Service Grant Latch",         ETPU_SGL_TOOL_TIP_STR, null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.Yes,  RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_LSR, "Link Service Request",        "LSR", null, OptionType.eTpuChan_B),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_MTSR,"Match/Tran Service Request",  "MTSR - Match and Transition Service Request", null, OptionType.eTpuChan_B),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TPU_TIME_SLOT, "Time Slot",  "")
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("eTPU Counters", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
             new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32, RegConvert.U32, FuncCode.eTpuCtrl, 0x000u,  0,  "Module Config Register",        "MCR - Module Configuration Register"),
             new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U32, FuncCode.eTpuCtrl, 0x000u,  0,  "Global Timebase Enable",        "MCR.GTBE - Global Timebase Enable", gtbeOptions, OptionType.Invalid),
         new MenuList(MenuItemType.Separator),
         
         new MenuList("Timebase Configuration",
                new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG, "Timebase Config Register"),

           new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, RegConvert.U32, 29, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG, "TCR2 Clock/Gate Control",          "TBCR.TCR2CTL - TCR2 Clock/Gate Control",     tcr2CtlOptions, OptionType.Invalid),
           new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TCR2CTL_VALIDITY,                                                           "TCR2 Validity",                              "Verbose explanation of the various settings that control detected crank tooth edge"),

           new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32, 27, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG, "TCRCLK Signal Filter Control", "TBCR.TCRF - TCRCLK Signal Filter Control", tcrfOptions, OptionType.Invalid),
           new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32, 25, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG, "Angle Mode Selection",          "TBCR.AM - Angle Mode Selection",         angleModeOptions, OptionType.Invalid),

           new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TCR2_DIVIDE,                                                               "TCR2 Prescaler (DEC)",           "TBCR.TCR2P (Decimal) The resulting (decimal) prescaler divide based on the 1 + the TBCR.TCRP field"),
           new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U6, RegConvert.U32, 16, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG,"TCR2 Prescaler (HEX)","TBCR.TCR2P (Hexadecimal)- sets the TCR2's divide when NOT in angle mode"),

           new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32, 14, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG,
                        "TCR1 Control", "TBCR.TCR1CTL - Together with TBCR.TCR1CS sets the clock source for TCR1", tcr1CtlOptions, OptionType.Invalid),

           new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32, 13, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG,
                        "TCR1 Clock Source", "TBCR.TCR1CS - Together with TBCR.TCR1CTL sets the clock source for TCR1", tcr1ClockSourceOptions, OptionType.Invalid),
           
           new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TCR1_DIVIDE,                                                                                   "TCR1 Prescaler (DEC)",       eTpuTbcrTcr1pDecStr),
               new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, RegConvert.U32, 0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TIMEBASE_CFG_REG,   "TCR1 Prescaler (HEX)",   eTpuTbcrTcr1pHexStr),
           new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TCR1_PERIOD_STR, "TCR1 Explanation",      "Provides and explanation of what controls the TCR1 Counters")
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("STAC Configuration",
                new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "STAC Config Register",      "REDCR - Red Line STAC Configuration Register"),

            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32,  31, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "Client/Server Enable 1",        "REDCR.REN1 - TCR1 Resource1 Client/Server Operation Enable Bits", ren1Options, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32,  30, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "Client/Server Assignment 1",     "REDCR.RSC1 - TCR1 Resource Server/Client Assignment Bits", rsc1Options, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32,  24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "STAC ID 1, Usage",              "REDCR.SERVER_ID1 - STAC Identification 1", stacIdOptions, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4, RegConvert.U32,  24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "STAC ID 1, Val",                "REDCR.SERVER_ID1 - STAC Identification 1"),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32,  16, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "TCR1 Resource Server, Usage",    "REDCR.SRV1 - TCR1 Resource Server", srv1Options, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4, RegConvert.U32,  16, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "TCR1 Resource Server, Val",      "REDCR.SRV1 - TCR1 Resource Server"),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32,  15, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "Client/Server Enable 2",        "REDCR.REN2 - TCR2 Resource1 Client/Server Operation Enable Bits", ren2Options, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32,  14, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "Client/Server Assignment 2",     "REDCR.RSC2 - TCR2 Resource Server/Client Assignment Bits", rsc2Options, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32,   8, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "STAC ID 2, Usage",              "REDCR.SERVER_ID2 - STAC Identification 2", stacIdOptions, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4, RegConvert.U32,   8, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "STAC ID 2, Val",                "REDCR.SERVER_ID2 - STAC Identification 2"),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32,   0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "TCR2 Resource Server, Usage",    "REDCR.SRV2 - TCR1 Resource Server", srv2Options, OptionType.Invalid),
            new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4, RegConvert.U32,   0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_STAC_BUS_CFG_REG, "TCR2 Resource Server, Val",      "REDCR.SRV2 - TCR1 Resource Server")
         ),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TOOTH_PGM,             "Tooth Program Register",        "TPR - This execution register controls various aspects of angle mode"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U16, 15,   SETTING_ACCESS_DATA_TYPE.REG_ETPU_TOOTH_PGM,    "Last Tooth",                    "TPR.LAST - Resets the TCR2 counter on the next crank tooth",     lastToothOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, RegConvert.U32,  0,   SETTING_ACCESS_DATA_TYPE.REG_ETPU_MISSCNT,       "Missing Tooth Count",           "TPR.MSCNT - Sets the upcoming physical teeth to be missing (gap) teeth", missingToothOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U16, 12,   SETTING_ACCESS_DATA_TYPE.REG_ETPU_TOOTH_PGM,    "Insert Physical Tooth",         "TPR.IPH - Insert Physical Tooth ... injects an extra physical tooth using software" , insertToothOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U16, 11,   SETTING_ACCESS_DATA_TYPE.REG_ETPU_TOOTH_PGM,    "Hold Tooth",                    "TPR.HOLD - rejects the last-detected physical tooth", holdToothOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U10, RegConvert.U16, 0,   SETTING_ACCESS_DATA_TYPE.REG_ETPU_TOOTH_PGM,    "Ticks Per Tooth",               "TPR.TICKS - sets the ratio of angle (TCR2) ticks per crank tooth"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TICK_RATE,            "Tick Rate Register",            "TRR - Controls how often Angle (TCR2) ticks occur by setting the count of TCR1 increments in each TCR2 increment"),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U16, RegConvert.U32, 0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TICK_RATE_INTEGER,"Tick Rate, Integer",         "TRR.Integer - Integer part of TCR1 clocks in one angle tick"),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U9, RegConvert.U24, 0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TICK_RATE,        "Tick Rate, Fraction",         "TRR.Fractrion Fractional part of TCR1 clocks in one angle tick"),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_ETPU_TICK_RATE_CNT,        "TCR1's Until Next TCR2",         "TCR1 Increments until the next Angle (TCR2) Increment"),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_TCR1S_PER_TCR2,     "Angle TCR1's Per TCR2", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_TICK_PERIOD_STR, "Angle Tick Period", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_TOOTH_PERIOD_STR,          "Angle Tooth Period", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_ROTATION_STR,                  "Angle Rotation Explanation", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_RPM_STR,                            "Angle RPM Explanation", ""),

             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CURRENT_PLL_ROTATIONS, "Current PLL Rotations", ""),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CURRENT_PLL_TOOTH_TICKS, "Current PLL Tooth Ticks", ""),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_ETPU_PLL_TEETH_PER_ROTATIONS, "PLL Teeth Per Rotations", ""),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CURRENT_PLL_ANGLE_TICKS, "Current PLL Angle Ticks", ""),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_TICKS_PER_TOOTH, "Angle Ticks Per Tooth", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_PLL_CURRENT_ANGLE,               "PLL Current Angle", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_PLL_TOTAL_ANGLE,                    "PLL Total Angle", ""),

             new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_MODE_STR1,    "Angle Mode Explanation 1", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_ANGLE_MODE_STR2,    "Angle Mode Explanation 2", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_AM_TOOTH_DETECT_WINDOW,    "Tooth Detect Window",      "TCRCLK Physical Tooth Detection Window"),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_ETPU_AM_LAST_TOOTH_WINDOW,     "Last Tooth Window", "")
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("Performance Monitor", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_WATCHDOG_TIMER_REG,          "Watchdog Timer Register", "Watchdog Timer Register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32, 30, SETTING_ACCESS_DATA_TYPE.REG_ETPU_WATCHDOG_TIMER_REG,     "Watchdog Timer",                       "WDTR.WDM - Watchdog Timer Register", wdmOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.U32, 28, SETTING_ACCESS_DATA_TYPE.REG_ETPU_WATCHDOG_TIMER_REG,     "Watchdog Monitor",                      "WDTR.WMO - Watchdog Monitor Operation", wmoOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, RegConvert.U32, 0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_WATCHDOG_TIMER_REG,    "Watchdog Max Count",                    ETPU_WATCHDOG_CNT_STR),

             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U32, SETTING_ACCESS_DATA_TYPE.REG_ETPU_IDLE_REG,                   "Idle Config Register", eTpuIdlerRegStr),

             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes,  RegisterWindow.FieldType.U32, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CFG_REG,       "Latency Monitor Config",    eTpuIdlerRegStr),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.U32, 30, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CFG_REG,    "Latency Monitor Mode",      "LMM - Latency Monitor Mode", lmmOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, RegConvert.U32, 24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CFG_REG,    "Service Request Selection", "SRSEL - Service Request Selection", srselOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U5, RegConvert.U32, 16, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CFG_REG,    "Monitored Channel", ETPU_MONCHAN_STR),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, RegConvert.U32, 0, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CFG_REG,   "Maximum Latency",       ETPU_MAX_LATENCY_STR),

             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U32, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CNT_REG,        "Latency Monitor Register",  ETPU_MEASURED_LATENCY_STR),
         new ElementInfo(Editable.Yes,  RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_ETPU_LATENCY_MONITOR_CNT_REG,        "Latency Monitor Measurement",    ETPU_MEASURED_LATENCY_STR)
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("eTPU AU Registers", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_P_23_0,       "P Register",       "Bits 23-0 of the 32-bit 'P' register, also used for 24-bit,and 32-bit DATA memory I/O Operations"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, RegConvert.U32, 24,  SETTING_ACCESS_DATA_TYPE.REG_TPU_P_ALL,      "P_31_24 Register", "Bits 31-24 of the 32-bit 'P' register, also used for 8-bit and 32-bit DATA memory I/O Operations"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_TPU_DIOB,         "Diob Register",    "The general purposes 'DIOB' register, also used for 24-bit DATA memory I/O Operations"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_TPU_SR,           "SR Register",      "General Purpose 'SR' register which is also also for some weird shift operations"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_TPU_A,            "A Register",       "General purpose 'A' register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_B,            "B Register",       "General purpose 'B' register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_C,            "C Register",       "General purpose 'C' register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_D,            "D Register",       "General purpose 'D' register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_MACH,         "MDU's 'MACH' Register",        "MDU's High (most significant) Register"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_MACL,         "MDU's 'MACL' Register",        "MDU's Low (least significant) Register"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U5,   SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN,             "Chan Register"     ),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_ERTA,            "ERTA Register",    "The Event Register (ERTA) Transfers information between the 'Action Unit A' within the channel hardware and the execution unit"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_ERTB,            "ERTB Register",    "The Event Register (ERTB) Transfers information between the 'Action Unit B' within the channel hardware and the execution unit"),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U16,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_RAR_ADDR,       "RAR Register",     "The Return Address Register (RAR) holds the address from which the current function was called (if any)"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8,   SETTING_ACCESS_DATA_TYPE.REG_TPU_LINK,             "Link Register",    "The LINK register is used to generate a link on another channel (but does NOT indicate the channel that generated an incoming link!)"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_TPU_TCR1_CNTR,        "TCR1 Counter",     "The TCR1 Counter is generally used to track time, with each increment representing a specific duration"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_TPU_TCR2_CNTR,        "TCR2 Counter",     "The TCR2 Counter can be used to track engine angle"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_A_BUS,          "A Bus",            "The Execution Unit's A-Bus Input"),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_B_BUS,          "B Bus",            "The Execution Unit's B-Bus Input"),
         new ElementInfo(Editable.No_,  RegisterWindow.FieldType.U24,  SETTING_ACCESS_DATA_TYPE.REG_ETPU_RESULT,        "Result Bus",       "The Execution Unit's Result-Bus Output"),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_TPU_PLA_Z,       "Z Flag",           "The execution unit's 'Zero' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_TPU_PLA_C,       "C Flag",           "The execution unit's 'Carry' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_TPU_PLA_N,       "N Flag",           "The execution unit's 'Negative' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_TPU_PLA_V,       "V Flag",           "The execution unit's 'Overflow' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MZ,         "MDU Z Flag",       "The Multiply Divide Unit's (MDU) 'Zero' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MC,         "MDU C Flag",       "The Multiply Divide Unit's (MDU) 'Carry' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MN,         "MDU N Flag",       "The Multiply Divide Unit's (MDU) 'Negative' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MV,         "MDU V Flag",       "The Multiply Divide Unit's (MDU) 'Overflow' Flag", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MBSY,       "MDU Busy Flag",    "The Multiply Divide Unit's (MDU) 'Busy' Flag indicates if the last multiply/Divide operation has completed.", flagClrSetOptions, OptionType.Invalid),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_TPU_PLA_LSL,     "LSL Flag",         "The Execution Unit's Link Service Latch (LSL) indicates if there was a pending incoming Link Event at the beginning of the thread", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MRL_A,      "MRL-A Flag",       "The Execution Unit's Match Recognition Latch A (MRL-A) indicates if there was a pending match event at the beginning of the thread on Action Unit A", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_MRL_B,      "MRL-B Flag",       "The Execution Unit's Match Recognition Latch B (MRL-B) indicates if there was a pending match event at the beginning of the thread on Action Unit B", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_TDL_A,      "TDL-A Flag",       "The Execution Unit's Transition Detection Latch A (TDL-A) indicates if there was a pending transition event at the beginning of the thread on Action Unit A", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_TDL_B,      "TDL-B Flag",       "The Execution Unit's Transition Detection Latch B (TDL-B) indicates if there was a pending transition event at the beginning of the thread on Action Unit B", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_PLA_FM0,    "FM0 Flag",         "The Function Mode 0 Flag is controlled by the Host CPU and is read-only for the eTPU.  It's state is latched at the start of the thread.", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_PLA_FM1,    "FM1 Flag",         "The Function Mode 1 Flag is controlled by the Host CPU and is read-only for the eTPU.  It's state is latched at the start of the thread.", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_PSTO,       "Current Output Pin", "Indicates the Output Pin's CURRENT state (PSTO)", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_PSTI,       "Current Input Pin", "Indicates the Input Pin's CURRENT state (PSTI)", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_PSS,        "Latched Input Pin", "Indicates the Input Pin's state (PSS) latched  at the beginning of the thread (or last channel register write)", flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,     SETTING_ACCESS_DATA_TYPE.REG_ETPU_PRSS,       "Event Input Pin", "Indicates the Input Pin's 'Event' pin state (PRSS) ... holds the input pin state at the time of the last Match or Transition event", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U32, 0,  SETTING_ACCESS_DATA_TYPE.REG_TPU_P_ALL, "P Bits 31-24 Flags", null,  null,  OptionType.eTpuP_31_24_Flags)
                        ),

         //---------------------------------------------------------------------------------------
         new MenuList("eTPU Channel Hardware", WindowSelect.TargetAndChan_, new GasketTargetType[]{GasketTargetType.GTT_SIM_ETPU},
         new MenuList("Configuration",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_IPAC_A,               "Input Pin Action A",        "IPAC A - Sets the input pin edge(s) to be detected by action unit A", ipacOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_IPAC_B,               "Input Pin Action B",        "IPAC B - Sets the input pin edge(s) to be detected by action unit B", ipacOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_OPAC_A,               "Output Pin Action A",       "OPAC A - Sets the output pin edge(s) to be detected by action unit A", opacOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U3, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_OPAC_B,               "Output Pin Action B",       "OPAC B - Sets the output pin edge(s) to be detected by action unit B", opacOptions, OptionType.Invalid),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CAPTURE_A_COUNTER,     "Capture A Counter",      "TBS - Sets which counter, TCR1 or TCR2, is captured on match or transition events on action unit A", tcrSelectOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CAPTURE_B_COUNTER,     "Capture B Counter",      "TBS - Sets which counter, TCR1 or TCR2, is captured on match or transition events on action unit B", tcrSelectOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MATCH_A_COUNTER,       "Match A Counter",        "TBS - Sets which counter, TCR1 or TCR2, is used for match recognition on action unit A", tcrSelectOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MATCH_B_COUNTER,       "Match B Counter",        "TBS - Sets which counter, TCR1 or TCR2, is used for match recognition on action unit B", tcrSelectOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_GTE_EQU1_COUNTER,      "GTE/EQU A",              "TBS - For match recognition by the match comparator, determines if 'greater than or equals to' or 'equals only' is used on action unit A", gteEquOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_GTE_EQU2_COUNTER,      "GTE/EQU B",              "TBS - For match recognition by the match comparator, determines if 'greater than or equals to' or 'equals only' is used on action unit B", gteEquOptions, OptionType.Invalid),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN_SRI,                     "Service Request Inhibit",      "SRI - Sets if match and transition events get routed to the scheduled for servicing.  Does not affect HSR and LINK events", enableDisableOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16,SETTING_ACCESS_DATA_TYPE.REG_ETPU_DATA_ADDR,               "Channel Frame Address",     "Address in the data RAM of each channel's own private memory"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN_DISABLE_MATCH,         "Disable Matches In Thread",    "Sets if matches are disabled for the duration of the thread.  Note that this affects only the active channel.", disableEnableOptions, OptionType.Invalid),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN_TCCEA,                    "Continuous Capture",       "TCCEA - Sets if a new capture occurs on every detected transition, or if only the first transition time is captured", disableEnableOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_ODE,                      "Output Driver Enable",     "ODE - Used only on coldfire.  Disables the output driver", disabledEnabledOptions, OptionType.Invalid)
                        ),
         new MenuList("State",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MATCH_A,               "Match Register A",          "Sets the time/angle at which a match will occur on action unit A"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MATCH_B,               "Match Register B",          "Sets the time/angle at which a match will occur on action unit B"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CAPTURE_A,             "Capture Register A",        "The time/angle of the last (match or transtion caused) capture on action unit A"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U24, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CAPTURE_B,             "Capture Register B",        "The time/angle of the last (match or transtion caused) capture on action unit B"),
                        new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MATCH_DELTA_A,        "Delta Match A",             "Difference between the current time/angle and the scheduled time/angle match on action unit A"),
                        new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MATCH_DELTA_B,        "Delta Match B",             "Difference between the current time/angle and the scheduled time/angle match on action unit B"),
                        new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CAPTURE_DELTA_A,      "Delta Capture A",           "Difference between the current time/angle and the last captured time/angle match on action unit A"),
                        new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_CAPTURE_DELTA_B,      "Delta Capture B",           "Difference between the current time/angle and the last captured time/angle match on action unit B"),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MRLE_A,                 "MRLE A",                    "Enables recognition of a match on action unit A", clrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MRLE_B,                 "MRLE B",                    "Enables recognition of a match on action unit B", clrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MRL_A,                  "MRL A",                     "Gets set when a match event occurs on action unit a", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_MRL_B,                  "MRL B",                     "Gets set when a match event occurs on action unit b", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_TDL_A,                  "TDL A",                     "Gets set when a input pin transition has been detected by action unit A", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_TDL_B,                  "TDL B",                     "Gets set when a input pin transition has been detected by action unit B", flagClrSetOptions, OptionType.Invalid)
                        ),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_INPUT_PIN,                   "Channel's Input Pin",                  "", lowHighOptions, OptionType.Invalid),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_0_INPUT_PIN,       "Channel 0's Input Pin",                ""),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_OUTPUT_PIN,                  "Channel's Output Pin",                 "", lowHighOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN_LSL,                          "Link Service Latch",                   "LSL - Indicates if there is a pending (incoming) link for this channel", clrSetPaddedOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN_FLAG0_BIT,                    "Channel Flag0",                        etpuChannelFlagsStr, flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN_FLAG1_BIT,                    "Channel Flag1",                        etpuChannelFlagsStr, flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_FM0,                          "Function Mode Bit 0 (FM0)",            etpuFunctionModeBitsStr, flagClrSetOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_FM1,                          "Function Mode Bit 1 (FM1)",            etpuFunctionModeBitsStr, flagClrSetOptions, OptionType.Invalid),
             new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_ONE_THREAD_ACTIVE,                             "Last Thread Info", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_ETPU_WORST_CASE_THREAD_INFO,                        "Worst Case Thread Info", ""),
             new MenuList(MenuItemType.Separator),


         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4, SETTING_ACCESS_DATA_TYPE.REG_ETPU_CHAN_PDCM,                         "PDCM",                                    "PDCM - Pre defined channel mode. Sets a variety of match, transition, capture, and thread-response behaviors.", pdcmOptions, OptionType.Invalid),
                        new MenuList("UDCM Setting",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, SETTING_ACCESS_DATA_TYPE.REG_PDCM_MSR,                         "Match Service Request",                   "MSR - Sets thread response to match events", msrOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_MCAP,                        "Match Captures",                          "MCAP - Sets if captures occurs on a match event", mcapOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_M1ET,                        "Match A Enables Trans",                   "M1ET = Sets if transition detection is initially disabled, then enabled on a match event on action unit A", m1etOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_M1EM2,                       "Match A Enables Match B",                 "M1EM2 - Sets if match recognition on action unit B is initially blocked, but becomes enabled on a match on action unit A", m1em2Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_M1BM2,                       "Match A Blocks Match B",                  "M1BM2 - Sets if match recognition on Action Unit A blocks match recognition on action unit B", m1bm2Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_M2BM1,                       "Match B Blocks Match A",                  "M2BM1 - Sets if match recognitin on action uni B Blocks match recognition on action unit A ", m2bm1Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_M2BT,                       "Match B Blocks Trans",                    "M2BT - Sets if match recognition on action unit B blocks transition detection ", m2btOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_T1BM1,                       "Trans A Blocks Match A",                  "T1BM1 - Sets if transition detection on action unit A blocks match recognition on action unit A", t1bm1Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_T2BM1,                       "Trans B Blocks Match A",                  "T2BM1 -Sets if transition detection on action unit B blocks match recognition on action unit A ", t2bm1Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_TBM2,                       "Trans Blocks Match B",                    "TBM2 - Sets if transition detection on action unit B blocks match recognition on action unit B", tbm2Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_T1ET2,                      "Trans A Enables Trans B",                 "T1ET2 - Sets if transition detection on action unit B is initially disabled, becomes enabled when a transition is detected on action unit A", t1et2Options, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_TSR,                        "Trans Service Request",                   "TSR - Sets if transition detection results in a thread", tsrOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, SETTING_ACCESS_DATA_TYPE.REG_PDCM_TCAP,                       "Trans Capture" ,                          "TCAP - Sets if transition detection causes a capture of time/angle into the the capture register", tcapOptions, OptionType.Invalid)
                        )

         ),
         new MenuList(MenuItemType.Separator),

         //---------------------------------------------------------------------------------------
         new MenuList("CPU Registers", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM32},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_PC,    "Program Counter"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_VBR,   "Vector Base Register (VBR)"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_SSP,   "Supervisor Stack Pointer (SSP)"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_USP,   "User Stack Pointer (SSP)"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_SFC,   "Sfc"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_DFC,   "Dfc"),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A0,    "A0"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D0,    "D0"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A1,    "A1"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D1,    "D1"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A2,    "A2"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D2,    "D2"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A3,    "A3"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D3,    "D3"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A4,    "A4"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D4,    "D4"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A5,    "A5"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D5,    "D5"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A6,    "A6"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D6,    "D6"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_A7,    "A7"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U32,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_D7,    "D7"),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U8,    4,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_CCR, "Extend Flag (X)",  "Ccr"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U8,    3,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_CCR, "Negative Flag (N)","Ccr"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U8,    2,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_CCR, "Zero Flag (Z)"    ,"Ccr"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U8,    1,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_CCR, "Overflow Flag (V)","Ccr"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U8,    0,  SETTING_ACCESS_DATA_TYPE.REG_CPU32_CCR, "Carry Flag (C)"   ,"Ccr"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16,   SETTING_ACCESS_DATA_TYPE.REG_CPU32_SR,     "Status Register (SR)"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,    RegConvert.U16, 13, SETTING_ACCESS_DATA_TYPE.REG_CPU32_SR, "Supervisor/User State", "Indicates if the CPU is currently exeucuting at the supervisor or at the user priviledge", userSupvOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4,    RegConvert.U16,  8, SETTING_ACCESS_DATA_TYPE.REG_CPU32_SR,     "Interrupt Priority Mask")
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("CPU Busses", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_SIM32},
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_INSTR_STR,              "Instruction Name", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_SUB_INSTR_STR,          "Sub Instruction Name", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_INSTR_SIZE_STR,         "Instruction Size"      , ""),

         new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_A_BUS_SRC,          "A-Bus Source", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_BUS_A_OPERAND_STR,      "A-Bus Operand", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_BUS_A_FUNC_CODE_STR,    "A-Bus Space", ""),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_B_BUS_SRC,          "B-Bus Source", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_B_BUS_DST,          "B-Bus Destination", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_BUS_B_OPERAND_STR,      "B-Bus Operand", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_CPU_BUS_B_FUNC_CODE_STR,    "B-Bus Space", ""),
         new MenuList(MenuItemType.Separator),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_CPU_INSTR_FETCH_CLKS,   "Instruction Fetch Clocks", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_A_BUS_LOAD_CLKS,   "A-Bus Load Clocks", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_B_BUS_LOAD_CLKS,   "B-Bus Load Clocks", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_INSTR_EXE_CLKS,    "Instruction Execution Clocks", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int, SETTING_ACCESS_DATA_TYPE.REG_CPU_SIM_B_BUS_STORE_CLKS,   "B-Bus Store Clocks", "")
         ),
         new MenuList(MenuItemType.Separator),

         new MenuList(MenuItemType.Separator),
         //---------------------------------------------------------------------------------------
         new MenuList("MC33816 Config", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_MC33816},
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CORE_NAME,                         "Core Name", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CORE_FREQUENCY,                    "Core Frequency", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U16,   SETTING_ACCESS_DATA_TYPE.REG_MC33816_PC,                "Program Counter", "Byte addresss of the current program counter"),

         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_LAST_WAIT,                          "Wait row condition", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.Int,   SETTING_ACCESS_DATA_TYPE.REG_MC33816_THREAD_STEP_CNT,   "Thread step count", "The number of steps in the current or last thread"),

         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_OUTPUT_DRIVER_SHORTCUT1,           "Output Driver Shortcut 1", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_OUTPUT_DRIVER_SHORTCUT2,           "Output Driver Shortcut 2", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_OUTPUT_DRIVER_SHORTCUT3,           "Output Driver Shortcut 3", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CURRENT_SENSE_SHORTCUT,            "Shortcut current sens", ""),
             new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_START_STATE,       "Start State", "", startStateOptions, OptionType.Invalid),
             new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_START_MODE,        "Start Mode", "", startModeOptions, OptionType.Invalid),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_START_PINS_ENABLES,                "Start pins enables", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_START_PINS_RAW,                    "Start pins raw", ""),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_START_PINS_LATCHED,                "Start pins latched", ""),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_DRVEN,                 "Drive enable", "", zeroOneOptions, OptionType.Invalid),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_RESETB,                "Reset B", "", zeroOneOptions, OptionType.Invalid)
         ),

         //---------------------------------------------------------------------------------------
         new MenuList("MC33816 Registers", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_MC33816},
         new MenuList("Core Registers",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_RO,       "R0"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_R1,       "R1"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_R2,       "R2"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_R3,       "R3"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_R4,       "R4"),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_IR,       "IR"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_MH,       "MH"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_ML,       "ML"),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG,      "Flag"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CR,        "CR"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SR,        "SR")
                        ),

         new MenuList("Inter Core Com",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_RXTX_CH1_UC0,    "RXTX Ch1 UC0", "Inter core communications registers"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_RXTX_CH1_UC1,    "RXTX Ch1 UC1", "Inter core communications registers"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_RXTX_CH2_UC0,    "RXTX Ch2 UC0", "Inter core communications registers"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_RXTX_CH2_UC1,    "RXTX Ch2 UC1", "Inter core communications registers")
                        ),

         new MenuList("Counters",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CNT1,    "Current Count 1", "Current counter CNT value"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CNT2,    "Current Count 2", "Current counter CNT value"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CNT3,    "Current Count 3", "Current counter CNT value"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CNT4,    "Current Count 4", "Current counter CNT value"),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_EOC1,    "EOC1", "Counter End Of Count"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_EOC2,    "EOC2", "Counter End Of Count"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_EOC3,    "EOC3", "Counter End Of Count"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_EOC4,    "EOC4", "Counter End Of Count"),
                        new MenuList(MenuItemType.Separator),
                        new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,  RegConvert.U16,  0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_COUNTER_COMPARATOR,    "Counter Comparitor 1", "", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,  RegConvert.U16,  1, SETTING_ACCESS_DATA_TYPE.REG_MC33816_COUNTER_COMPARATOR,    "Counter Comparitor 2", "", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,  RegConvert.U16,  2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_COUNTER_COMPARATOR,    "Counter Comparitor 3", "", flagClrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,  RegConvert.U16,  3, SETTING_ACCESS_DATA_TYPE.REG_MC33816_COUNTER_COMPARATOR,    "Counter Comparitor 4", "", flagClrSetOptions, OptionType.Invalid)
                        ),

         new MenuList("DAC's",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_MODE,    "DAC Access Mode", "", dacModeOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_SSSC, "DAC SSSC"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_OSSC, "DAC OSSC"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_SSOC, "DAC SSOC"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_OSOC, "DAC OSOC"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_4H4N, "DAC 4H4N")
                        ),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SPI_ADD,               "SPI Address"),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_SPI_DATA,              "SPI Data"),

         new MenuList("Code Addresses",
                        new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AUX_LABEL,  "AUX Label", ""),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_AUX,           "AUX Address"),
                        new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_IRQ_LABEL,  "IRQ Label", ""),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_IRQ,           "IRQ Address"),
                        new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_JR1_LABEL,  "JR1 Label", ""),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_JR1,           "JR1 Address"),
                        new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_MC33816_JR2_LABEL,  "JR2 Label", ""),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_JR2,           "JR2 Address")
                        ),

         new MenuList("Flags",

                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16,   SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,               "Flags"),

                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16, 14,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.CS" , "", signOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16, 10,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.MN" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  9,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.MM" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,  RegConvert.U16, 11,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.A1 A0","", arithModeOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16, 13,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.C"  , "", clrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  6,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.RZ" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  5,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.FS" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  4,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.UU" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  3,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.UO" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  2,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.SU" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  1,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.SO" , "", noYesOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16, 15,     SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.SB" , "", clrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,  RegConvert.U16,  8,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.MO" , "", clrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1,  RegConvert.U16,  7,   SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.ML" , "", clrSetOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  RegConvert.U16,  0,    SETTING_ACCESS_DATA_TYPE.REG_MC33816_AR,      "ar.OD" , "", progressOptions, OptionType.Invalid)
                        ),

         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U16, SETTING_ACCESS_DATA_TYPE.REG_MC33816_XM_INDEXED_ADDR,    "XM Indexed Address", ""),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_XM_RAM_ACCESS_SELECTION, "XM RAM Access Select", "", xmRamAccessOptions, OptionType.Invalid),
         new ElementInfo(RegisterWindow.FieldType.Str, SETTING_ACCESS_DATA_TYPE.REG_TARGET_NAME, "Target Name", ""),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_DATA_RAM_READ_MODE, "Data RAM Read Mode", "", dataRamReadModeOptions, OptionType.Invalid),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_SPI_BACKDOOR_ADDR_REG_MODE, "SPI Backdoor Addr Mode", "", spiBackdoorOptions, OptionType.Invalid)
        ),  
         new MenuList(MenuItemType.Separator),

         new MenuList("MC33816 Wait Rows", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_MC33816},
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_MC33816_WAIT_TABLE_ROW_1,    "Row 1", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_MC33816_WAIT_TABLE_ROW_2,    "Row 2", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_MC33816_WAIT_TABLE_ROW_3,    "Row 3", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_MC33816_WAIT_TABLE_ROW_4,    "Row 4", ""),
         new ElementInfo(RegisterWindow.FieldType.Str,      SETTING_ACCESS_DATA_TYPE.REG_MC33816_WAIT_TABLE_ROW_5,    "Row 5", "")
         ),

         new MenuList(MenuItemType.Separator),
         new MenuList("MC33816 Flag Pins", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_MC33816},
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_PIN_ROLE,          "Role", "", pinRoleOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_PIN_DIR,           "Direction", "", pinDirOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_PIN_INVERT,        "Invert", "", pinInvertOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_PIN_VAL,           "Value", "", pinValOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_CH1_CORE0_VAL,      "CH1 Core0", "", zeroOneOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_CH1_CORE1_VAL,      "CH1 Core1", "", zeroOneOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_CH2_CORE0_VAL,      "CH2 Core0", "", zeroOneOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_CH2_CORE1_VAL,      "CH2 Core1", "", zeroOneOptions, OptionType.Mc33816PinNum),
         new ElementInfo(Editable.No_, RegisterWindow.FieldType.U1, RegConvert.None, 0,  SETTING_ACCESS_DATA_TYPE.REG_MC33816_FLAG_ANDED_VAL,         "And'ed CHs and Cores", "", zeroOneOptions, OptionType.Mc33816PinNum)
         ),

         new MenuList(MenuItemType.Separator),

         new MenuList("MC33816 Dacs", WindowSelect.TargetNoChan__, new GasketTargetType[]{GasketTargetType.GTT_MC33816},
         new MenuList("DAC1",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_VAL,    "DAC1 Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_VOLTAGE,             "DAC1 Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_CURRENT_THRESHOLD,  "DAC1 Current Threshold"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_SENSE_I,            "DAC1 Current Sense"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_COMPARATOR_OUT,        "DAC1 Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_GAIN,                  "DAC1 Gain", "", dacGainOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_RESISTANCE,         "DAC1 Resistance"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_SETTLE_TIME,        "DAC1 Settling Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_SETTLING,          "DAC1 Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_FILTER_TIME,       "DAC1 Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_FILTER_STATE,      "DAC1 State"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_BUFFERED_VAL, "DAC1 Buffered Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC1_CALIBRATION_STATE,  "DAC1 Calibration")
                        ),

         new MenuList("DAC2",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_VAL,    "DAC2 Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_VOLTAGE,             "DAC2 Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_CURRENT_THRESHOLD,  "DAC2 Current Threshold"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_SENSE_I,            "DAC2 Current Sense"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_COMPARATOR_OUT,        "DAC2 Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_GAIN,                  "DAC2 Gain", "", dacGainOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_RESISTANCE,         "DAC2 Resistance"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_SETTLE_TIME,        "DAC2 Settling Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_SETTLING,          "DAC2 Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_FILTER_TIME,       "DAC2 Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_FILTER_STATE,      "DAC2 State"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_BUFFERED_VAL, "DAC2 Buffered Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC2_CALIBRATION_STATE,  "DAC2 Calibration")
                        ),

         new MenuList("DAC3",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_VAL,    "DAC3 Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_VOLTAGE,             "DAC3 Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_CURRENT_THRESHOLD,  "DAC3 Current Threshold"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_SENSE_I,            "DAC3 Current Sense"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_COMPARATOR_OUT,        "DAC3 Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_GAIN,                  "DAC3 Gain", "", dacGainOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_RESISTANCE,         "DAC3 Resistance"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_SETTLE_TIME,        "DAC3 Settling Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_SETTLING,          "DAC3 Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_FILTER_TIME,       "DAC3 Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_FILTER_STATE,      "DAC3 State"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_BUFFERED_VAL, "DAC3 Buffered Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC3_CALIBRATION_STATE,  "DAC3 Calibration")
                        ),

         new MenuList("DAC4L",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_VAL,    "DAC4L Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_DAC_OUTPUT_VOLTAGE,    "DAC4L Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4LOW_CURRENT_THRESHOLD,     "DAC4L Current Threshold"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_SENSE_I,                  "DAC4 Current Sense"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_COMPARATOR_OUT,        "DAC4L Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U2, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_GAIN,                  "DAC4 Gain", "", dacGainOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_RESISTANCE,         "DAC4 Resistance"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_SETTLE_TIME,       "DAC4L Settling Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_SETTLING,         "DAC4L Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_FILTER_TIME,      "DAC4L Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_FILTER_STATE,     "DAC4L State"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_BUFFERED_VAL, "DAC4L Buffered Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4L_CALIBRATION_STATE, "DAC4L Calibration")
                        ),

         new MenuList("DAC4H",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_VAL,    "DAC4H Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_DAC_OUTPUT_VOLTAGE,   "DAC4H Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4HIGH_CURRENT_THRESHOLD,    "DAC4H Current Threshold"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4H_COMPARATOR_OUT,        "DAC4H Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4H_SETTLE_TIME,       "DAC4H Settling Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4H_SETTLING,         "DAC4H Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4H_FILTER_TIME,      "DAC4H Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4H_FILTER_STATE,     "DAC4H State")
                        ),

         new MenuList("DAC4Neg",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U4, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_VAL,    "DAC4Neg Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_DAC_OUTPUT_VOLTAGE,    "DAC4Neg Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_CUR4NEG_CURRENT_THRESHOLD,     "DAC4Neg Current Threshold"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_NEG_COMPARATOR_OUT,        "DAC4Neg Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_NEG_SETTLE_TIME,    "DAC4Neg Settling Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_NEG_SETTLING,      "DAC4Neg Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_NEG_FILTER_TIME,   "DAC4Neg Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC4_NEG_FILTER_STATE,  "DAC4Neg State")
                        ),

         new MenuList("DAC VBoost",
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U8, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_VBOOST_VAL,    "DAC Vboost Val"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_DAC_OUTPUT_VOLTAGE,        "DAC Vboost Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_DAC_THRESHOLD_VOLTAGE,     "DAC Vboost Threshold Voltage"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_BOOST_VOLTAGE,                  "DAC Vboost Voltage"),
                        new ElementInfo(Editable.Yes, RegisterWindow.FieldType.U1, RegConvert.None,   0, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_VBOOST_COMPARATOR_OUT,        "DAC Vboost Comparator out", "", lowHighOptions, OptionType.Invalid),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DC_DC_DIVIDE_DIVIDER,         "DAC Vboost DC DC Divider"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_VBOOST_SETTLING,          "DAC Vboost Settling"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_VBOOST_FILTER_TIME,       "DAC Vboost Filter Time"),
                        new ElementInfo(RegisterWindow.FieldType.StrFull, SETTING_ACCESS_DATA_TYPE.REG_MC33816_DAC_VBOOST_FILTER_STATE,      "DAC Vboost State")
                        )
         ),

        new MenuList(MenuItemType.Separator),
    };

            // Walks the finished master list exactly two levels deep: the items of each top-level
            // group, and the items of its direct nested MenuLists. An ElementInfo nested a third
            // level down would never be stamped or registered.
            foreach (MenuList menuList in _allElementsMasterMenuList)
            {
                // Top-level separators carry no targets or items, so they are skipped.
                if (menuList.IsSeparator == false)
                {
                    // The target types and WindowSelect come from the top-level group and are
                    // handed on to nested items too, which is how nested groups take them.
                    GasketTargetType[] targetTypes = menuList.TargetTypes;
                    WindowSelect windowSelect = menuList.TargetSel;
                    // Each item is tried with 'as' against both types. A separator at this level
                    // is a MenuList that is neither configured nor walked into.
                    foreach (object subItem in menuList.MenuSubItemList)
                    {
                        MenuList subMenuList = subItem as MenuList;
                        ElementInfo elementInfo = subItem as ElementInfo;
                        // A direct element is configured against the top-level group, so an option
                        // expansion replaces it inside that group.
                        if (elementInfo != null)
                            ConfigureOneMenuList(menuList, elementInfo, targetTypes, windowSelect);
                        else if (subMenuList != null && subMenuList.IsSeparator == false)
                        {
                            // Items of a nested group are configured against the nested group
                            // itself, so ChangeItem swaps an expanded element in place within the
                            // submenu. Separators and deeper MenuLists at this level are ignored.
                            foreach (object subSubItem in subMenuList.MenuSubItemList)
                            {
                                ElementInfo subElementInfo = subSubItem as ElementInfo;
                                if (subElementInfo != null)
                                    ConfigureOneMenuList(subMenuList, subElementInfo, targetTypes, windowSelect);
                            }
                        }
                    }
                }
            }
            // Runs only after every element has been registered, because it checks the complete
            // sorted map.
            RunDiagnostics();
        }

        //---------------------------------------------------------------------
        public static void ConfigureOneMenuList(MenuList menuList, ElementInfo elementInfo,
                                                 GasketTargetType[] targetTypes, WindowSelect windowSelect)
        {
            // Stamps the element with its group's WindowSelect, then registers it in
            // _sortedElementAndTargetList with the group's target list. An element with
            // OptionType.Invalid is registered as it is. Any other OptionType is expanded:
            // OptionList supplies value/tooltip pairs, each non-null pair becomes a Duplicate that
            // is registered separately, and null pairs become separators. The original element is
            // then replaced in menuList by a submenu of those duplicates under its own MenuName. A
            // failed registration is reported, not thrown.
            elementInfo.SetTargetAndChanSelect(windowSelect);
            var type = elementInfo.SettingType;

            try
            {
                // Any inline ValAndToolTip array given to the element plays no part in this
                // choice; only OptionType decides between plain registration and expansion.
                if (elementInfo.OptionType == OptionType.Invalid)
                    _sortedElementAndTargetList.Add(elementInfo, new ElementAndTarget { _elementInfo = elementInfo, _targetList = targetTypes });
                else
                {
                    var settingType = elementInfo.SettingType;
                    string menuName;
                    // menuName comes back from OptionList together with the pairs and is handed to
                    // every Duplicate.
                    var valAndToolTipList = OptionList.GetValAndToolTipList(elementInfo.OptionType, out menuName);
                    var elementInfoList = new System.Collections.Generic.List<object>();
                    MenuList optionMenu;

                    // The order of the returned pairs becomes the order of the generated submenu.
                    foreach (var valAndToolTip in valAndToolTipList)
                    {
                        // A null entry in the option list marks a separator position in the
                        // generated submenu rather than a value.
                        if (valAndToolTip != null)
                        {
                            // Each duplicate is a separate key in the sorted map, so a later
                            // lookup by ElementInfo can find the exact value-specific entry. Each
                            // one carries the same target list as its source.
                            ElementInfo elementInfoWithValues = elementInfo.Duplicate(valAndToolTip, menuName);
                            _sortedElementAndTargetList.Add(elementInfoWithValues, new ElementAndTarget { _elementInfo = elementInfoWithValues, _targetList = targetTypes });
                            elementInfoList.Add(elementInfoWithValues);
                        }
                        else
                            elementInfoList.Add(new MenuList(MenuItemType.Separator));
                    }

                    // The generated submenu takes the source element's menu name, WindowSelect and
                    // targets. For example, 'General Purpose Register' with OptionType.GtmReg
                    // becomes a submenu of that name holding one entry per pair that OptionList
                    // returns.
                    optionMenu = new MenuList(elementInfo.MenuName, windowSelect, targetTypes, elementInfoList.ToArray());
                    // ChangeItem swaps the source element for the submenu in its parent group. In
                    // this branch the source element itself is never registered; only its
                    // duplicates are.
                    menuList.ChangeItem(elementInfo, optionMenu);
                }
            }
            catch
            {
                // Any exception in the try lands here, and the message reports it as a duplicate
                // key, the failure SortedList.Add raises for an equal element. The report text
                // starts with the setting name, for example 'REG_X, Addr=0x14, Bit=0' for an
                // address-based entry at ETPUECR_ADDR.
                System.Diagnostics.Debug.WriteLine(elementInfo.SettingType);

                string debugStr = elementInfo.SettingType.ToString();
                uint addr;
                // The address and bit shift are appended only when the element returns PASS for
                // them, so an element with no address and no shift yields just its setting name.
                if (elementInfo.GetAddr(out addr) == PASSFAIL.PASS)
                    debugStr += ", Addr=0x" + addr.ToString("X");

                int bitShift;
                if (elementInfo.GetBitShift(out bitShift) == PASSFAIL.PASS)
                    debugStr += ", Bit=" + bitShift.ToString();
                // The text also goes to the clipboard so it can be pasted from the bug report. The
                // method then returns normally, leaving the element unregistered; for an expanded
                // element, earlier duplicates stay registered while the parent menu is left
                // unchanged.
                System.Windows.Forms.Clipboard.SetText(debugStr);
                Gasket.Bug("Duplicate KEY!!! in newly-added Register Window Base Element, " + NL + debugStr);
            }
        }

        /// <summary>
        /// Element-to-targets map, filled by ConfigureOneMenuList and read by CheckWindowTarget,
        /// LookupElementInfo and RunDiagnostics. Although it is declared after the static
        /// constructor, it is set up first, because C# runs all static field initialisers before
        /// the static constructor body. Keys are ordered by ElementInfo's own comparison, which
        /// SortedList needs.
        /// </summary>
        private static System.Collections.Generic.SortedList< ElementInfo, ElementAndTarget> _sortedElementAndTargetList = new System.Collections.Generic.SortedList<ElementInfo, ElementAndTarget>();

        /// <summary>
        /// Value stored for each registered element: the element instance itself, so that a lookup
        /// with an equal probe returns the stored instance, and the targets of its top-level group.
        /// </summary>
        private class ElementAndTarget
        {
            /// <summary>
            /// The registered element; for an expanded option this is the per-value duplicate, not
            /// the source element.
            /// </summary>
            public ElementInfo _elementInfo;
            /// <summary>
            /// Assigned the top-level group's array by reference, so all elements of one group
            /// share the same array instance.
            /// </summary>
            public GasketTargetType[] _targetList;
            //---------------------------------------------------------------------
            public override string ToString()
            {
                // Builds text such as 'REG_GTM_MCS_PC, GTT_GTM': the setting followed by each
                // target, separated by commas.
                string rtrnStr = _elementInfo.SettingType.ToString();
                foreach (var target in _targetList)
                    rtrnStr += ", " + target.ToString();
                return rtrnStr;
            }
        }

        /// <summary>
        /// One row of the predefined-window table: a window definition file name, the window type
        /// it opens as, and the target type that window belongs to.
        /// </summary>
        private class PredefinedRegWinInfo
        {
           /// <summary>
           /// File name only, with no directory; LookupFileName adds the predefined windows
           /// directory.
           /// </summary>
           public string _fileNameStr;
           public FAST_TEXT_WIN_TYPE _winType;
           public GasketTargetType _targetType;

           public PredefinedRegWinInfo(string fileNameStr, FAST_TEXT_WIN_TYPE winType, GasketTargetType targetType)
           {
               _fileNameStr = fileNameStr;
               _winType = winType;
               _targetType = targetType;
           }
        }

        /// <summary>
        /// Predefined window table. A window type appears once for each target type that supports
        /// it; FTWT_REGISTER, for example, has four rows, each with its own file. LookupWinInfo
        /// requires exactly one row per target and window type pair, and GetPredefinedTargetList
        /// finds the targets of a type by scanning rows, so adding support means adding a row here.
        /// </summary>
        private static readonly PredefinedRegWinInfo[] _winTypeFileNameList = new PredefinedRegWinInfo[]
               {
        new PredefinedRegWinInfo(""                               , FAST_TEXT_WIN_TYPE.FTWT_INVALID          , GasketTargetType.GTT_INVALID    ),
        new PredefinedRegWinInfo("eTpuConfig.WinDef"              , FAST_TEXT_WIN_TYPE.FTWT_CONFIG           , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo("Cpu32Config.WinDef"             , FAST_TEXT_WIN_TYPE.FTWT_CONFIG           , GasketTargetType.GTT_SIM32      ),
        new PredefinedRegWinInfo("Mc33816Config.WinDef"           , FAST_TEXT_WIN_TYPE.FTWT_CONFIG           , GasketTargetType.GTT_MC33816    ),
        
        new PredefinedRegWinInfo("GtmConfig.WinDef"               , FAST_TEXT_WIN_TYPE.FTWT_CONFIG           , GasketTargetType.GTT_GTM        ),

        new PredefinedRegWinInfo("eTpuRegisters.WinDef"           , FAST_TEXT_WIN_TYPE.FTWT_REGISTER         , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo("Cpu32Registers.WinDef"          , FAST_TEXT_WIN_TYPE.FTWT_REGISTER         , GasketTargetType.GTT_SIM32      ),
        new PredefinedRegWinInfo("Mc33816Registers.WinDef"        , FAST_TEXT_WIN_TYPE.FTWT_REGISTER         , GasketTargetType.GTT_MC33816    ),
        new PredefinedRegWinInfo("GtmRegisters.WinDef"            , FAST_TEXT_WIN_TYPE.FTWT_REGISTER         , GasketTargetType.GTT_GTM        ),

        new PredefinedRegWinInfo(""                               , FAST_TEXT_WIN_TYPE.FTWT_TIMERS           , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo(""                               , FAST_TEXT_WIN_TYPE.FTWT_TIMERS           , GasketTargetType.GTT_SIM32      ),
        new PredefinedRegWinInfo(""                               , FAST_TEXT_WIN_TYPE.FTWT_TIMERS           , GasketTargetType.GTT_MC33816    ),
        new PredefinedRegWinInfo(""                               , FAST_TEXT_WIN_TYPE.FTWT_TIMERS           , GasketTargetType.GTT_GTM        ),

        new PredefinedRegWinInfo("GtmTopLevel.WinDef"             , FAST_TEXT_WIN_TYPE.FTWT_GTM_TOP_LEVEL    , GasketTargetType.GTT_GTM        ),
        new PredefinedRegWinInfo("GtmMcsConfig.WinDef"            , FAST_TEXT_WIN_TYPE.FTWT_MCS_CTRL         , GasketTargetType.GTT_GTM        ),
        new PredefinedRegWinInfo("GtmAtom.WinDef"                 , FAST_TEXT_WIN_TYPE.FTWT_GTM_ATOM         , GasketTargetType.GTT_GTM        ),
        new PredefinedRegWinInfo("GtmTom.WinDef"                  , FAST_TEXT_WIN_TYPE.FTWT_GTM_TOM          , GasketTargetType.GTT_GTM        ),

        new PredefinedRegWinInfo("Mc33816WaitRows.WinDef"         , FAST_TEXT_WIN_TYPE.FTWT_WAIT_ROWS        , GasketTargetType.GTT_MC33816    ),
        new PredefinedRegWinInfo("Mc33816FlagPins.WinDef"         , FAST_TEXT_WIN_TYPE.FTWT_IO_PINS          , GasketTargetType.GTT_MC33816    ),
        new PredefinedRegWinInfo("Mc33816Dacs.WinDef"             , FAST_TEXT_WIN_TYPE.FTWT_DACS             , GasketTargetType.GTT_MC33816    ),

        new PredefinedRegWinInfo("eTpuHostInterface.WinDef"       , FAST_TEXT_WIN_TYPE.FTWT_HOST_INTERFACE   , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo("eTpuScheduler.WinDef"           , FAST_TEXT_WIN_TYPE.FTWT_SCHEDULER        , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo("eTpuChannelHardware.WinDef"     , FAST_TEXT_WIN_TYPE.FTWT_CHANNEL          , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo("eTpuGlobalCounters.WinDef"      , FAST_TEXT_WIN_TYPE.FTWT_COUNTERS         , GasketTargetType.GTT_SIM_ETPU   ),
        new PredefinedRegWinInfo("eTpuPerformanceMonitor.WinDef"  , FAST_TEXT_WIN_TYPE.FTWT_PERFORMANCE_MONITOR  , GasketTargetType.GTT_SIM_ETPU   ),

        new PredefinedRegWinInfo("Cpu32Busses.WinDef"             , FAST_TEXT_WIN_TYPE.FTWT_BUSSES           , GasketTargetType.GTT_SIM32      ),
       };

        /// <summary>
        /// Maps a predefined window file name to its window type and to the targets, among those
        /// the project supports, that have a window of that type. The first row whose name matches,
        /// ignoring case, sets winType; a second scan collects every row of that type whose target
        /// is in the project list, in table order. Example: 'ETPUREGISTERS.WINDEF' gives
        /// FTWT_REGISTER, and a project with GTT_SIM_ETPU and GTT_GTM gets [GTT_SIM_ETPU, GTT_GTM].
        /// PASS is returned on any name match, even if no row survives the filter.
        /// </summary>
        public static PASSFAIL GetPredefinedTargetList(FileName fileName,
                                                      out FAST_TEXT_WIN_TYPE winType,
                                                      out System.Collections.Generic.List<GasketTargetType> targetList)
        {
            // The outputs start as FAIL, FTWT_INVALID and an empty, non-null list, which is what
            // callers see when no row matches.
            PASSFAIL rtrn = PASSFAIL.FAIL;
            winType = FAST_TEXT_WIN_TYPE.FTWT_INVALID;
            targetList = new System.Collections.Generic.List<GasketTargetType>();

            foreach (var info in _winTypeFileNameList)
            {
                if (AshUtil.StrEqualsCaseIgnore(fileName.Name, info._fileNameStr))
                {
                    winType = info._winType;
                    // Fetched only after a name has matched, and only once per call.
                    System.Collections.Generic.List<GasketTargetType> supportedTargetList = DevTool.ProjectFile.GetTargetTypeList();

                    foreach (var info2 in _winTypeFileNameList)
                    {
                        if (info2._winType == winType)
                        {
                            GasketTargetType gtt = info2._targetType;
                            // Rows of the matched type whose target the project lacks are left
                            // out.
                            if (supportedTargetList.Contains(gtt))
                                targetList.Add(info2._targetType);
                        }
                    }
                    rtrn = PASSFAIL.PASS;
                    // Stops at the first matching file name; later rows with the same name are not
                    // consulted.
                    break;
                }
            }
            return rtrn;
        }

        /// <summary>
        /// Maps a file name to its window type alone, with the same case-insensitive comparison.
        /// The loop has no break, so when several rows match, the winType of the last one is kept.
        /// </summary>
        public static PASSFAIL LookupPredefinedType(FileName fileName, out FAST_TEXT_WIN_TYPE winType)
        {
            PASSFAIL rtrn = PASSFAIL.FAIL;
            winType = FAST_TEXT_WIN_TYPE.FTWT_INVALID;

            foreach (var info in _winTypeFileNameList)
            {
                if (AshUtil.StrEqualsCaseIgnore(fileName.Name, info._fileNameStr))
                {
                    winType = info._winType;
                    rtrn = PASSFAIL.PASS;
                }
            }
            return rtrn;
        }

        /// <summary>
        /// True only when exactly one table row pairs this target with this window type, as
        /// LookupWinInfo decides. For example, (GTT_MC33816, FTWT_DACS) is true and (GTT_SIM32,
        /// FTWT_DACS) is false.
        /// </summary>
        public static bool IsSupported(GasketTargetType targetType, FAST_TEXT_WIN_TYPE winType)
        {
            PredefinedRegWinInfo winInfo;
            PASSFAIL pf = LookupWinInfo(targetType, winType, out winInfo);
            return (pf == PASSFAIL.PASS);
        }

        /// <summary>
        /// Scans the whole table and counts the rows that match both the window type and the
        /// target. Zero matches or more than one fail. On failure winInfo may still hold the last
        /// match, so callers use it only after PASS.
        /// </summary>
        private static PASSFAIL LookupWinInfo(GasketTargetType targetType, FAST_TEXT_WIN_TYPE winType, out PredefinedRegWinInfo winInfo)
        {
            int found = 0;
            winInfo = null;
            foreach (var info in _winTypeFileNameList)
            {
                if (info._winType == winType && info._targetType == targetType)
                {
                    winInfo = info;
                    found++;
                }
            }
            if (winInfo == null || found != 1)
                return PASSFAIL.FAIL;
            return PASSFAIL.PASS;
        }

        /// <summary>
        /// Builds the full path of the predefined window file for a target and window type: the
        /// predefined windows directory, a trailing slash, then the row's file name. On FAIL,
        /// fileName is a fresh FileName built by its default constructor.
        /// </summary>
        public static PASSFAIL LookupFileName(GasketTargetType targetType, FAST_TEXT_WIN_TYPE winType, out FileName fileName)
        {
            PASSFAIL rtrn = PASSFAIL.FAIL;
            fileName = new FileName();
            PredefinedRegWinInfo winInfo;
            if (LookupWinInfo(targetType, winType, out winInfo) == PASSFAIL.PASS)
            {
                // Starts from FileName.DevToolPredefinedWindowsDir; the slash is added before the
                // name is appended so the two parts are separated.
                fileName = FileName.DevToolPredefinedWindowsDir;
                fileName.AddTrailingSlash();
                fileName.AddToName(fileName, winInfo._fileNameStr);
                rtrn = PASSFAIL.PASS;
            }
            return rtrn;
        }

        /// <summary>
        /// True when at least two current targets may show this window type. Targets are fetched by
        /// index from Gasket.GetTarget, stopping at the first index that does not return PASS or
        /// after 100 indices, and each one is tested with ViewMenuLookup.AllowTargetSelect.
        /// Example: three targets of which two allow the window give a count of 2, so true; with
        /// only one allowed the result is false.
        /// </summary>
        public static bool AllowTargetSelect(FAST_TEXT_WIN_TYPE winType)
        {
            int numTarget = 0;
            for (int ii = 0; ii < 100; ii++)
            {
                // Scratch outputs for GetTarget; only the type is used.
                string temp = ""; GasketTargetType tempType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(ii, ref temp, ref tempType) != PASSFAIL.PASS)
                    break;
                if (ViewMenuLookup.AllowTargetSelect(tempType, winType))
                    numTarget++;
            }
            return (numTarget >= 2);
        }

        /// <summary>
        /// Checks a window element against the target it is shown on. The element's ElementInfo is
        /// looked up in the sorted map. If it is found, the target type must be in its list, or a
        /// mismatch message is set; if it is not found, the message explains that the element will
        /// be discarded. errorMsg is always assigned, so callers can show it on FAIL.
        /// </summary>
        public static PASSFAIL CheckWindowTarget(FieldTextBox fieldElement, GasketTargetType targetType, out string errorMsg)
        {
            errorMsg = "";
            ElementAndTarget target;
            // TryGetValue matches by ElementInfo comparison, not by reference, so an element built
            // elsewhere can find its registered twin.
            if (_sortedElementAndTargetList.TryGetValue(fieldElement.GetElementInfo, out target) == true)
            {
                if (target._targetList.Contains(targetType) == false)
                    errorMsg = "Target type mismatch, " + "RegisterWindowLookup.CheckWindowTarget();";
            }
            else
                errorMsg = "A window element could not be found and will be discarded. This normally occurs when an older DevTool Simulator opens a " + GetWindowSourceStr(RegisterWindow.RegWinSource.UserDefined) + " file generated by a newer DevTool Simulator version.";

            // The result is read back from errorMsg through AshUtil.IsValidStr rather than kept in
            // a separate flag; both failure branches set non-empty text.
            if (AshUtil.IsValidStr(errorMsg) == false)
                return PASSFAIL.PASS;
            return PASSFAIL.FAIL;
        }

        //--------------------------------------------------------------------
        public static string GetWindowSourceStr(RegisterWindow.RegWinSource source)
        {
            // Display name for a window source, used inside the discard message of
            // CheckWindowTarget. Any other enum value falls through to a placeholder name.
            switch (source)
            {
                case RegisterWindow.RegWinSource.UserDefined: return "User-Defined Window";
                case RegisterWindow.RegWinSource.Predefined:  return "Predefined Window";
                default:                                      return "???? Window";
            }
        }

        //---------------------------------------------------------------------
        public static void RunDiagnostics()
        {
            // Consistency pass over the sorted map. Each entry is compared only with the one just
            // before it; when both have the same SettingType, their target lists must hold the
            // same members and the same count. Example: an entry with targets [GTT_GTM] followed
            // by one of the same setting with [GTT_GTM, GTT_SIM32] differs in length and is
            // reported. Entries for one setting that are not adjacent in sort order are never
            // compared.
            try
            {
                // A placeholder with a null element means there is no predecessor yet, so the
                // first entry is never compared.
                ElementAndTarget prevEle = new ElementAndTarget { _elementInfo = null, _targetList = null };
                foreach (var element in _sortedElementAndTargetList)
                {
                    ElementAndTarget currentEle = element.Value;

                    // The test is equal SettingType, not equal keys. Bitfield views of one
                    // register share a SettingType while being distinct keys, and those are
                    // exactly the pairs compared here.
                    if (prevEle._elementInfo != null && currentEle._elementInfo.SettingType == prevEle._elementInfo.SettingType)
                    {
                        GasketTargetType[] currentTargtList = currentEle._targetList;
                        GasketTargetType[] prevTargtList = prevEle._targetList;
                        // A length check plus one-way containment: every current target must
                        // appear in the previous list, and the counts must match. For lists
                        // without repeated targets, this means both lists hold the same set in any
                        // order.
                        bool mismatchFound = (currentTargtList.Length != prevTargtList.Length);
                        foreach (var currentTarg in currentTargtList)
                        {
                            // Contains on an array here is the System.Linq extension, which is
                            // what the using directive brings in.
                            if (prevTargtList.Contains(currentTarg) == false)
                                mismatchFound = true;
                        }
                        // A mismatch is only reported through Gasket.Bug; the map is left
                        // unchanged and the scan carries on.
                        if (mismatchFound == true)
                            Gasket.Bug("Settings target type mismatch in 'RegisterWindowLookup.Diagnostics' " + currentEle._elementInfo.SettingType.ToString());
                    }
                    // The predecessor advances on every entry, whatever its setting.
                    prevEle = currentEle;
                }
            }
            #region ----------------------------------- catch ---------------------------------
            catch (System.Exception exc)
            {
                // Any exception during the scan is handed to Gasket.Bug, so it does not escape
                // into the static constructor that calls this method.
                Gasket.Bug(exc, 0x2c69f423);
            } 
            #endregion
        }

        /// <summary>
        /// Rebuilds an ElementInfo from saved name/value pairs and returns the registered instance
        /// that compares equal to it, or null when none does. The returned object is the one from
        /// the master list, with its menu name, tooltip and options, not the probe.
        /// </summary>
        public static ElementInfo LookupElementInfo(System.Collections.Generic.List<NameAndVal> list)
        {
            ElementInfo rtrn = null;
            ElementInfo searchElementInfo = new ElementInfo(list);
            ElementAndTarget target;
            if (_sortedElementAndTargetList.TryGetValue(searchElementInfo, out target) == true)
                rtrn = target._elementInfo;
            return rtrn;
        }

        /// <summary>
        /// Inserts the master list's groups into contextMenu, starting at index, for one target
        /// type. Groups whose TargetTypes lack the target are skipped, and every inserted item
        /// advances index, so groups keep master-list order. For example, with index 2 the 'System
        /// Settings' group, which lists every target, goes in at 2 and the separator after it at 3.
        /// operationName prefixes every group title, and eventHandler receives clicks on element
        /// items.
        /// </summary>
        public static void MakeMenu(System.Windows.Forms.ContextMenuStrip contextMenu, int index, string operationName, System.EventHandler eventHandler, GasketTargetType targetType)
        {
            foreach (MenuList menuListPrototype in _allElementsMasterMenuList)
            {
                // A top-level separator is inserted even when the groups around it are hidden for
                // this target, so the menu can show several separators in a row.
                if (menuListPrototype.IsSeparator)
                {
                    var toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
                    contextMenu.Items.Insert(index++, toolStripSeparator);
                }
                else
                {
                    // True whenever the group lists this target type, whatever the group's
                    // WindowSelect.
                    bool isChannelTarget = menuListPrototype.TargetTypes.Contains(targetType);
                    if (isChannelTarget == true)
                        MakeSubMenu(menuListPrototype, contextMenu.Items, index++, operationName, eventHandler);
                }        
            }
        }
        
        /// <summary>
        /// Creates one titled item for a group at the given position, then fills its dropdown in
        /// item order. Separators become ToolStripSeparators, nested MenuLists recurse and are
        /// appended at the current end of the dropdown, and ElementInfo entries become clickable
        /// items. Anything else is reported with Gasket.Bug and left out.
        /// </summary>
        private static void MakeSubMenu(MenuList MenuList, System.Windows.Forms.ToolStripItemCollection collection, int index, string operationName, System.EventHandler eventHandler)
        {
            // The title is the trimmed operation name, a space, and the group name: ' Add ' with
            // 'CPU Registers' gives 'Add CPU Registers'. Nested groups get the same prefix, for
            // example 'Add Interrupt'.
            string menuTitle = operationName.Trim() + " " + MenuList.MenuName;

            // Group items carry a fixed marker string in Tag, while the element items below carry
            // their ElementInfo.
            var parentMenuItem = new System.Windows.Forms.ToolStripMenuItem()
            {
                Name = menuTitle,
                Size = new System.Drawing.Size(152, 22),
                Text = menuTitle,
                Tag = "@@ASH@@REMOVE@@"
            };

            // This is the only place index is used. The increment after it does not reach the
            // caller, which advances its own index by one per group.
            collection.Insert(index++, parentMenuItem);

            foreach (var subMenuListItem in MenuList.MenuSubItemList)
            {
                var elementInfo = subMenuListItem as ElementInfo;
                if (elementInfo != null)
                {
                    var settingAccessDataType = elementInfo.SettingType;
                }

                MenuList MenuListItem = subMenuListItem as MenuList;
                // The separator case is tested before the general MenuList case because a
                // separator is also a MenuList and would otherwise recurse as an empty group.
                if (MenuListItem != null && MenuListItem.IsSeparator == true)
                {
                    var toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
                    parentMenuItem.DropDownItems.Add(toolStripSeparator);
                }
                else if (MenuListItem != null)
                {
                    // A nested group is appended at the current end of the dropdown, so it appears
                    // where it sits in the group's item list.
                    int loc = parentMenuItem.DropDownItems.Count;
                    MakeSubMenu(MenuListItem, parentMenuItem.DropDownItems, loc, operationName, eventHandler);
                }
                else if (elementInfo != null)
                {
                    // Each element item shows its MenuName, keeps the ElementInfo in Tag, and
                    // shows ToolTipStr on hover.
                    var toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem()
                    {
                        Name = elementInfo.MenuName,
                        Size = new System.Drawing.Size(152, 22),
                        Text = elementInfo.MenuName,
                        Tag = elementInfo,
                        ToolTipText = elementInfo.ToolTipStr
                    };
                    // The handler is wrapped in a new EventHandler. On a click, the sender passed
                    // to it is this menu item, whose Tag holds the ElementInfo.
                    toolStripMenuItem.Click += new System.EventHandler(eventHandler.Invoke);
                    parentMenuItem.DropDownItems.Add(toolStripMenuItem);
                }
                else
                    Gasket.Bug("Un-identified menu item found: " + subMenuListItem.ToString());
            }
        }

        //---------------------------------------------------------------------
        public static void MakeSubMenu(System.Windows.Forms.ToolStripMenuItem subItem, 
                                       System.Collections.Generic.List<ValAndToolTip> valAndToolTipList,
                                       System.EventHandler eventHandler)
        {
            // Fills an existing menu item with one child per value/tooltip pair, in list order.
            // Each child shows EnumValStr, holds the raw value in Tag rather than an ElementInfo,
            // and calls eventHandler with itself as sender on a click. An empty list adds nothing.
            // Each entry is dereferenced, so the list must hold no null entries, unlike the
            // OptionList lists that ConfigureOneMenuList walks.
            foreach (var valAndToolTip in valAndToolTipList)
            {
                var toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem()
                {
                    Name = valAndToolTip.EnumValStr,
                    Size = new System.Drawing.Size(152, 22),
                    Text = valAndToolTip.EnumValStr,
                    Tag = valAndToolTip.Val,
                    ToolTipText = valAndToolTip.ToolTipStr
                };
                // Wired the same way as the element items of the private overload: the sender is
                // this child, and its Tag holds the value.
                toolStripMenuItem.Click += new System.EventHandler(eventHandler.Invoke);
                subItem.DropDownItems.Add(toolStripMenuItem);
            }
        }
    }
}

/*
 * Supplies tooltip text for the digital waveform signals of each target type. It also answers
 * lookup questions about one waveform signal (vector name, node number, eTPU channel, min/max,
 * data type, unit, availability, variable kind) by scanning the node lists that Gasket and
 * AnalogDataStorageMgr return for a target index. The static constructor builds one tooltip list
 * per target type once, and GetDigitalToolTipText picks the list by GasketTargetType and returns
 * the first entry whose node matches. The other lookups first classify the WAVEFORM_TYPE with the
 * small Is...Waveform predicates at the end, then search only the digital, analog or variable list
 * that fits, with a fixed default when nothing matches. SetAddSymbolMenuItem sets a context menu
 * item's text, tooltip and enabled state from two flags.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    internal class SignalsNames
    {
        public const int MOTOR_CNT = 4;

        /// <summary>
        /// Pairs a digital node number with its tooltip text; both are fixed at construction, so
        /// entries in the lists never change once built.
        /// </summary>
        private class DigitalName
        {
            private readonly NODE_NUM _nodeNum;
            private readonly string _toolTipText;

            public NODE_NUM NodeNum { get { return _nodeNum; } }
            public string ToolTipText { get { return _toolTipText; } }

            public DigitalName(NODE_NUM nodeNum, string toolTipText)
            {
                _nodeNum = nodeNum;
                _toolTipText = toolTipText;
            }
        }

        /// <summary>
        /// Analog counterpart of DigitalName, keyed by ANALOG_NODE_NUM instead of NODE_NUM.
        /// </summary>
        private class AnalogName
        {
            private readonly ANALOG_NODE_NUM _nodeNum;
            private readonly string _toolTipText;

            public ANALOG_NODE_NUM NodeNum { get { return _nodeNum; } }
            public string ToolTipText { get { return _toolTipText; } }

            public AnalogName(ANALOG_NODE_NUM nodeNum, string toolTipText)
            {
                _nodeNum = nodeNum;
                _toolTipText = toolTipText;
            }
            /// <summary>
            /// Formats as the node's enum text, a comma, two spaces, then the tooltip, for example
            /// "X,  some text" for a node named X.
            /// </summary>
            public override string ToString()
            {
                return this.NodeNum.ToString() + ",  " + _toolTipText;
            }
        }

        /// <summary>
        /// One tooltip table per target type, each searched linearly by node number, so the first
        /// entry for a node wins within a list. The same NODE_NUM value can carry different text in
        /// different lists: GTM_TIM0_INPUT_PIN is a TIM input in the GTM list and "Flag 0" in the
        /// MC33816 list.
        /// </summary>
        private static readonly List<DigitalName> _eTpuDigitalNames;
        private static readonly List<DigitalName> _sim32DigitalNames;
        private static readonly List<DigitalName> _mc33816DigitalNames;
        private static readonly List<DigitalName> _gtmDigitalNames;

        /// <summary>
        /// Runs once before any static member is first used, so the lists are complete before
        /// GetDigitalToolTipText reads them; the order of the Add calls sets the search order.
        /// </summary>
        static SignalsNames()
        {
            _eTpuDigitalNames = new List<DigitalName>();
            _sim32DigitalNames = new List<DigitalName>();
            _mc33816DigitalNames = new List<DigitalName>();
            _gtmDigitalNames = new List<DigitalName>();

            // Relies on the channel input and output nodes being consecutive in NODE_NUM from
            // ETPU_FIRST_INPUT_PIN_NODE and ETPU_FIRST_OUTPUT_PIN_NODE: chan 5 gives each first
            // node + 5. The loop adds 64 entries, input before
            // output for each channel.
            for (int chan = 0; chan < 32; ++chan)
            {
                NODE_NUM inNode = (NODE_NUM)(NODE_NUM.ETPU_FIRST_INPUT_PIN_NODE + chan);
                NODE_NUM outNode = (NODE_NUM)(NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE + chan);
                _eTpuDigitalNames.Add(new DigitalName(inNode, "eTPU channel " + chan + " input Pin"));
                _eTpuDigitalNames.Add(new DigitalName(outNode, "eTPU channel " + chan + " output Pin"));
            }
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.ETPU_TCRCLK_NODE, "eTPU TCR Clock Pin"));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_1_COMPARATOR_OUT, "Enhanced Behavior Verification (GARVEVAN) error indicator." + System.Environment.NewLine + "An error is when any signal does not match the pre-recorded value in the gold file." + System.Environment.NewLine + "Note that there is a tolerance set by 'set_ebehavior_pin_tolerance();' script command."));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_2_COMPARATOR_OUT, "Enhanced Behavior Verification (GARVEVAN) 'Difference' indicator." + System.Environment.NewLine + "Signal is high when there is a mismatch between the signal and the pre-recorded signal value in the gold file."));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.ETPU_PLL_ANGLE_TICK_NODE, "eTPU Least Significant Bit (LSB) of the TCR2 Counter"));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER1_TERMINAL_CH1_CORE0, "eTPU Least Significant Bit (LSB) of the crankshaft tooth counter"));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER1_TERMINAL_CH1_CORE1, "eTPU angle mode LAST indictor." + System.Environment.NewLine + "Signal is high when microcode has set the Tooth Program register's 'LAST' field (TPR.LAST)" + System.Environment.NewLine + "indicating that, on the next PLL tooth, the TCR2 counter value will get reset to zero."));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER2_TERMINAL_CH1_CORE1, "eTPU angle mode HOLD indicator" + System.Environment.NewLine + "Signal is high when microcode has set the Tooth Program register's 'HOLD' field (TPR.HOLD)" + System.Environment.NewLine + "thereby halting the TCR2 counter until the next physical tool." + System.Environment.NewLine + "This puts the PLL angle back by one engine tooth effectively negating an errant tooth."));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER3_TERMINAL_CH1_CORE1, "eTPU angle mode DUMMY indicator." + System.Environment.NewLine + "Signal is high when microcode has set the Tooth Program register's 'DUMMY_TOOTH' field (TPR.DUMMY_TOOTH)" + System.Environment.NewLine + "thereby accomodating a missing camshaft tooth." + System.Environment.NewLine + "When the PLL angle reached the next tooth, instead of stopping to wait for a physical tooth," + System.Environment.NewLine + "The PLL.DUMMY_TOOTH is decremented and the PLL continues incrementing the TCR2 counter." ));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER4_TERMINAL_CH1_CORE1, "eTPU angle mode 'Insert Physical Tooth' (IPH) indicator" + System.Environment.NewLine + "Signal is high when microcode has set the Tooth Program register's 'Insert Physical Tooth' field (TPR.IPH)" + System.Environment.NewLine + "thereby making up for a missed camshaft tooth." + System.Environment.NewLine + "by forwarding the tcr2 counter by the number of TCR2 counts in each camshaft tooth."));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER1_TERMINAL_CH2_CORE1, "eTPU Time Slot Transition (TST) indicator, signal is high when in a time slot transition"));
            _eTpuDigitalNames.Add(new DigitalName(NODE_NUM.MC33816_COUNTER2_TERMINAL_CH2_CORE1, "eTPU 'Idle' indicator, signal is high when the microsequencer is idle (not executing code"));
            // Thread group nodes must be consecutive from ETPU_THREADS_GROUP_A to
            // ETPU_THREADS_GROUP_H; the letter is the node's offset added to 'A', so the node at
            // offset 2 is labelled "C".
            for (int i = (int)NODE_NUM.ETPU_THREADS_GROUP_A; i <= (int)NODE_NUM.ETPU_THREADS_GROUP_H; ++i)
            {
                NODE_NUM num = (NODE_NUM)i;
                char c = (char)('A' + i - (int)NODE_NUM.ETPU_THREADS_GROUP_A);
                _eTpuDigitalNames.Add(new DigitalName(num, "eTPU Thread Group " + c + System.Environment.NewLine + "Signal is high when code is executing on any of the channels belonging to this thread group."));
            }
            
            // GTM entries are listed one by one: TIM 0, ATOM 0, the eight MCS 0 channel activity
            // nodes and the two GARVEVAN indicators.
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_TIM0_INPUT_PIN, "GTM TIM 0 Input Pin"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_ATOM0_OUTPUT_PIN, "GTM ATOM 0 Output Pin"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH0_ACTIVE, "GTM MCS 0 Channel 0 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH1_ACTIVE, "GTM MCS 0 Channel 1 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH2_ACTIVE, "GTM MCS 0 Channel 2 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH3_ACTIVE, "GTM MCS 0 Channel 3 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH4_ACTIVE, "GTM MCS 0 Channel 4 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH5_ACTIVE, "GTM MCS 0 Channel 5 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH6_ACTIVE, "GTM MCS 0 Channel 6 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH7_ACTIVE, "GTM MCS 0 Channel 7 Activity indicator"));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_GARVEVAN_ERROR_NODE, "Enhanced Behavior Verification (GARVEVAN) error indicator." + System.Environment.NewLine + "An error is when any signal does not match the pre-recorded value in the gold file." + System.Environment.NewLine + "Note that there is a tolerance set by 'set_ebehavior_pin_tolerance();' script command."));
            _gtmDigitalNames.Add(new DigitalName(NODE_NUM.GTM_GARVEVAN_DIFF_NODE, "Enhanced Behavior Verification (GARVEVAN) 'Difference' indicator." + System.Environment.NewLine + "Signal is high when there is a mismatch between the signal and the pre-recorded signal value in the gold file."));

            // Flags 0 and 1 share NODE_NUM values with entries in the GTM list, but the lists are
            // separate, so each target type shows its own text for the same value.
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.GTM_TIM0_INPUT_PIN, "MC33816 Flag 0"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.GTM_ATOM0_OUTPUT_PIN, "MC33816 Flag 1"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_FLAG2_NODE, "MC33816 Flag 2"));
            // Numbers each start pin from 1: START1 gives "Start 1" and START6 gives "Start
            // 6"; the six nodes must be consecutive in NODE_NUM.
            for (int i = (int)NODE_NUM.MC33816_START1_NODE; i <= (int)NODE_NUM.MC33816_START6_NODE; ++i)
            {
                NODE_NUM num = (NODE_NUM)i;
                int num2 = 1 + (i - (int)NODE_NUM.MC33816_START1_NODE);
                _mc33816DigitalNames.Add(new DigitalName(num, "MC33816 Start " + num2 + " pin"));
            }
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_IRQB_NODE, "MC33816 Interrupt request to the host MCU pin"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_OA_1_NODE, "MC33816 Output Analog #1 (OA_1) pin when configured as a digital signal"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_OA_2_NODE, "MC33816 Output Analog #2 (OA_2) pin when configured as a digital signal"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_DBG_NODE, "MC33816 Output Debug (DBG) pin when configured as a digital signal"));
            // Drive enable and reset pins also reuse node values that appear with other text in
            // the GTM list.
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH0_ACTIVE, "MC33816 Drive Enable (DRVEN) pin. When low, all drivers are forced to their 'off' state"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.GTM_MCS0_CH1_ACTIVE, "MC33816 Reset (RESETB) pin. When low, the MC33816 is forced into reset"));
            // Same 1-based numbering for the seven low-side pins LS1 to LS7; the high-side loop
            // below does the same for HS1 to HS5.
            for (int i = (int)NODE_NUM.MC33816_LS1_G_NODE; i <= (int)NODE_NUM.MC33816_LS7_G_NODE; ++i)
            {
                NODE_NUM num = (NODE_NUM)i;
                int num2 = 1 + (i - (int)NODE_NUM.MC33816_LS1_G_NODE);
                _mc33816DigitalNames.Add(new DigitalName(num, "MC33816 low side driver #" + num2 + " gate driver pin (drives the power mosfet's GATE pin)"));
            }
            for (int i = (int)NODE_NUM.MC33816_HS1_G_NODE; i <= (int)NODE_NUM.MC33816_HS5_G_NODE; ++i)
            {
                NODE_NUM num = (NODE_NUM)i;
                int num2 = 1 + (i - (int)NODE_NUM.MC33816_HS1_G_NODE);
                _mc33816DigitalNames.Add(new DigitalName(num, "MC33816 high side driver #" + num2 + " gate driver pin (drives the power mosfet's GATE pin)"));
            }
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_1_COMPARATOR_OUT, "MC33816 current sense block #1, comparator output.  High when the current across the current sense resistor exceeds the programmed threshold."));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_2_COMPARATOR_OUT, "MC33816 current sense block #2, comparator output.  High when the current across the current sense resistor exceeds the programmed threshold."));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_3_COMPARATOR_OUT, "MC33816 current sense block #3, comparator output.  High when the current across the current sense resistor exceeds the programmed threshold."));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_4L_COMPARATOR_OUT, "MC33816 current sense block #4 (low), comparator output.  High when the current across the current sense resistor exceeds the programmed threshold."));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_4H_COMPARATOR_OUT, "MC33816 current sense block #4 (high), comparator output.  High when the current across the current sense resistor exceeds the programmed threshold."));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_CURRENT_4NEG_COMPARATOR_OUT, "MC33816 current sense block #4 (negative), comparator output." + System.Environment.NewLine + "High when the current across the current sense resistor exceeds the programmed threshold." + System.Environment.NewLine + "Note that this is used to detect a shorted load on the BOOST voltage supply" + System.Environment.NewLine + "which only works when the VBoost capacitor is connected to ground THROUGH the sense resistor!"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_DCDC_MODE_NODE, "MC33816 DC to DC mode indicator." + System.Environment.NewLine + "When high indicates that LS7's Gate pin is under hardware control" + System.Environment.NewLine + "turning OFF when the current through current sense 4's sense resistor is ABOVE the threshold programmed in the 4H comparator" + System.Environment.NewLine + "and turning ON when the current through current sense 4's sense resistor is BELOW the threshold programmed in the 4L comparator" + System.Environment.NewLine + "When low, indicates that the LS7's gate is under microcode control"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_BOOST_COMPARATOR_OUT, "MC33816 'Boost' comparator output." + System.Environment.NewLine + "When high, indicates the VBoost voltage is above it's programmed threshold." + System.Environment.NewLine + "When low, indicates the VBoost voltage is below it's programmed threshold."));
            // Four passes, one per index i, each adding a wait indicator, a start event indicator
            // and four counter terminal entries, 24 entries in all. WAIT_ACTIVE_CH1_CORE0 + i and
            // START_EVENT_NODE_CH1_CORE0 + i assume those node groups are consecutive as well.
            for (int i = 0; i < 4; ++i)
            {
                NODE_NUM num = (NODE_NUM)(NODE_NUM.MC33816_WAIT_ACTIVE_CH1_CORE0 + i);
                _mc33816DigitalNames.Add(new DigitalName(num, "MC33816 'Wait' indicator. When high, the core is idle (not executing code) because it is at a 'wait' instruction."));
                NODE_NUM num2 = (NODE_NUM)(NODE_NUM.MC33816_START_EVENT_NODE_CH1_CORE0 + i);
                _mc33816DigitalNames.Add(new DigitalName(num2, "MC33816 start event indicator. When high indicates that the core's programmed 'start event' has occurred"));
                for (int j = 0; j < 4; ++j)
                {
                    // Counter nodes are taken as a block of 16 laid out four per index i: i = 2, j
                    // = 3 gives offset (2 << 2) + 3 = 11 from COUNTER1_TERMINAL_CH1_CORE0,
                    // labelled "Counter 4".
                    NODE_NUM num3 = (NODE_NUM)(NODE_NUM.MC33816_COUNTER1_TERMINAL_CH1_CORE0 + ((i << 2) + j));
                    _mc33816DigitalNames.Add(new DigitalName(num3, "Signal is high when 'Counter " + (j + 1) + "' has reached it's terminal count (EOC)."));
                }
            }
            // These two nodes are present, so the lookup succeeds, with text telling the user the
            // indicator is not supported.
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_GARVEVAN_ERROR_NODE, "NOT SUPPORTED IN SCOPE"));
            _mc33816DigitalNames.Add(new DigitalName(NODE_NUM.MC33816_GARVEVAN_DIFF_NODE, "NOT SUPPORTED IN SCOPE"));
        }
        /// <summary>
        /// Returns the stored name of a digital node only when that node is flagged
        /// IsVectorOverride; any other type, an unflagged node or no match gives an empty string.
        /// </summary>
        public static string GetVectorName(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            string vectorName = "";
            if (type == WAVEFORM_TYPE.Digital) // No vector for variables
            {
                List<Gasket.DigitalNodeDataHolder> digitalNodeData = Gasket.GetDigitalNodeData(targetIndex);
                foreach (Gasket.DigitalNodeDataHolder nh in digitalNodeData)
                {
                    if (nodeNum == (int)nh.NodeNum && nh.IsVectorOverride)
                    {
                        vectorName = nh.Name;
                        break;
                    }
                }
            }
            return vectorName;
        }
        /// <summary>
        /// Returns the eTPU channel number stored with the first variable record whose node
        /// matches, or -1 for non-variable types and unmatched nodes.
        /// </summary>
        public static int GetWaveformVariablesETpuChanNum(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            int retChannelNum = -1;
            if (IsVariableWaveform(type))
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nodeNum == nh.NodeNum)
                    {
                        retChannelNum = nh.ETpuChanNum;
                        break;
                    }
                }
            }
            return retChannelNum;
        }
        /// <summary>
        /// Returns the first matching variable record itself, or null for non-variable types or no
        /// match, so callers must check for null before use.
        /// </summary>
        public static Gasket.VariableDataHolder GetWaveformVariableData(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            Gasket.VariableDataHolder retVarData = null;
            if (IsVariableWaveform(type))
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nodeNum == nh.NodeNum)
                    {
                        retVarData = nh;
                        break;
                    }
                }
            }
            return retVarData;
        }
        /// <summary>
        /// Always clears toolTipStr first, so a caller never keeps text from an earlier call. The
        /// result is PASS only when the node is found in the list for the given target type.
        /// </summary>
        public static PASSFAIL GetDigitalToolTipText(GasketTargetType targetType, NODE_NUM nodeNum, ref string toolTipStr)
        {
            PASSFAIL pf = PASSFAIL.FAIL;
            toolTipStr = "";
            List<DigitalName> dns;
            switch (targetType)
            {
                case GasketTargetType.GTT_GTM:
                    dns = _gtmDigitalNames;
                    break;
                case GasketTargetType.GTT_MC33816:
                    dns = _mc33816DigitalNames;
                    break;
                case GasketTargetType.GTT_SIM32:
                    dns = _sim32DigitalNames;
                    break;
                case GasketTargetType.GTT_SIM_ETPU:
                    dns = _eTpuDigitalNames;
                    break;
                // Any other target type, including GTT_INVALID, has no list; this is reported
                // through Gasket.Bug and the result stays FAIL.
                default:
                    dns = null;
                    break;
            }
            if (dns == null)
            {
                Gasket.Bug("Missing name, SignalNames.GetDigitalToolTipText()");
            }
            else
            {
                foreach (DigitalName dn in dns)
                {
                    if (nodeNum == dn.NodeNum)
                    {
                        toolTipStr = dn.ToolTipText;
                        pf = PASSFAIL.PASS;
                        break;
                    }
                }
            }
            return pf;
        }
        /// <summary>
        /// Maps three legacy digital signal names to their per-target form by prefixing a
        /// channel/core tag chosen from the target's name. For example, "_WAIT" on target
        /// "Ch2_Core1" becomes "_CH2_UC1_WAIT".
        /// </summary>
        public static string ConvertObsoletName(string name, int targetIndex, bool isVariable, bool isAnalog)
        {
            if (!isVariable && !isAnalog)
            {
                // Variables, analog signals, any other name, a failed target lookup or an
                // unrecognized target name all return the name unchanged.
                if (name == "_CNTR1.Terminal" || name == "_WAIT" || name == "_START_EVENT")
                {
                    string targetName = "";
                    GasketTargetType type = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(targetIndex, ref targetName, ref type) == PASSFAIL.PASS)
                    {
                        string tmpPrefix;
                        if (targetName == "Ch1_Core0")
                            tmpPrefix = "_CH1_UC0";
                        else if (targetName == "Ch1_Core1")
                            tmpPrefix = "_CH1_UC1";
                        else if (targetName == "Ch2_Core0")
                            tmpPrefix = "_CH2_UC0";
                        else if (targetName == "Ch2_Core1")
                            tmpPrefix = "_CH2_UC1";
                        else
                            tmpPrefix = null;
                        if (tmpPrefix != null)
                            name = tmpPrefix + name;
                    }
                }
            }
            return name;
        }
        /// <summary>
        /// Finds the node number for a signal name. Digital signals are matched against node names;
        /// analog signals are matched against their default names, which also supply the instance.
        /// Variables (isVariable without isAnalog) are not searched, so they always give FAIL with
        /// nodeNum -1. When isAnalog is true, the analog list is used whatever isVariable says.
        /// </summary>
        public static PASSFAIL GetTargetsNodeNumFromName(int targetIndex, string findName, bool isVariable, bool isAnalog, out int nodeNum, out int instance)
        {
            nodeNum = -1;
            instance = 0;
            if (!isVariable && !isAnalog)
            {
                List<Gasket.DigitalNodeDataHolder> digitalNodeData = Gasket.GetDigitalNodeData(targetIndex);
                foreach (Gasket.DigitalNodeDataHolder nh in digitalNodeData)
                {
                    // Names are compared through AshUtil.StrEqualsCaseIgnore, and the first
                    // matching node stops the search.
                    if (AshUtil.StrEqualsCaseIgnore(findName, nh.Name))
                    {
                        nodeNum = (int)nh.NodeNum;
                        break;
                    }
                }
            }
            else if (isAnalog)
            {
                List<AnalogNodeData> analogNodeData = AnalogDataStorageMgr.GetAnalogSignalData(targetIndex);
                foreach (AnalogNodeData nh in analogNodeData)
                {
                    if (AshUtil.StrEqualsCaseIgnore(findName, nh.DefaultName))
                    {
                        nodeNum = (int)nh.NodeNum;
                        instance = nh.Instance;
                        break;
                    }
                }
            }
            // Success is judged only by nodeNum having been set to a non-negative value; instance
            // stays 0 for digital matches.
            if (nodeNum < 0)
                return PASSFAIL.FAIL;
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Outputs -1 for both min and max when nothing matches. The loops do not break, so when
        /// several records share a node number, the last one's limits are kept.
        /// </summary>
        public static void GetDefaultMinMaxValues(int targetIndex, int nodeNum, WAVEFORM_TYPE type, out float min, out float max)
        {
            min = max = -1;
            bool found = false;
            if (IsAnalogWaveform(type))
            {
                List<AnalogNodeData> analogNodeData = AnalogDataStorageMgr.GetAnalogSignalData(targetIndex);
                foreach (AnalogNodeData nh in analogNodeData)
                {
                    if ((int)nh.NodeNum == nodeNum)
                    {
                        min = nh.MinValue;
                        max = nh.MaxValue;
                        found = true;
                    }
                }
            }
            else if (IsVariableWaveform(type))
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        min = nh.MinValue;
                        max = nh.MaxValue;
                        found = true;
                    }
                }
            }
            else
            {
                // Digital and Off types reach this branch, and since found stays false they are
                // also reported again by the not-found check below.
                Gasket.Bug("GetDefaultMinMaxValues() called on non variable, non-analog");
            }
            if (!found && !IsVariableWaveform(type)) // Local variables may not be found
            {
                Gasket.Bug("Unable to find signals min/max");
            }
        }
        /// <summary>
        /// Returns the data type of the first matching variable, or DN_Unknown for non-variable
        /// types and no match.
        /// </summary>
        public static DISCRETE_NODE_DATA_TYPES GetDiscreteDataType(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            DISCRETE_NODE_DATA_TYPES retDataType = DISCRETE_NODE_DATA_TYPES.DN_Unknown;
            if (IsVariableWaveform(type))
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        retDataType = nh.DataType;
                        break;
                    }
                }
            }
            return retDataType;
        }
        /// <summary>
        /// Only VariableNormal waveforms consult the stored variable record. For the script, state
        /// machine and internal types the answer comes straight from the type, and a VariableNormal
        /// node with no record gives false.
        /// </summary>
        public static bool IsScriptVariable(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            bool ret = IsVariableScriptWaveform(type); // Default for new waveforms
            if (type == WAVEFORM_TYPE.VariableNormal)
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        ret = nh.IsScript;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Same scheme as IsScriptVariable, reading IsStateMachineNode from the matching record.
        /// </summary>
        public static bool IsStateMachineVariable(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            bool ret = IsVariableStateMachineWaveform(type); // Default for new waveforms
            if (type == WAVEFORM_TYPE.VariableNormal)
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        ret = nh.IsStateMachineNode;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Same scheme as IsScriptVariable, reading IsInternalNode from the matching record.
        /// </summary>
        public static bool IsInternalVariable(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            bool ret = IsVariableInternalWaveform(type); // Default for new waveforms
            if (type == WAVEFORM_TYPE.VariableNormal)
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        ret = nh.IsInternalNode;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// For variables, the result is whatever list Gasket.GetVariableNodeExtendedData assigns to
        /// its out parameter, in place of the empty list created above; the base name, instance and
        /// state flag it also returns are discarded. Non-variables get an empty list.
        /// </summary>
        public static List<int> GetSymbolSymPath(int targetIndex, int nodeNum, bool isVariable)
        {
            List<int> symPath = new List<int>();
            if (isVariable) // Variable symbol
            {
                string baseName;
                int instance;
                bool isState;
                Gasket.GetVariableNodeExtendedData(targetIndex, nodeNum, out baseName, out symPath,
                    out instance, out isState);
            }
            return symPath;
        }
        /// <summary>
        /// GARVEVAN support and channel mask support differ only in the final flag passed to
        /// WaveformSignalOptionsDlg.IsETpuInputOrOutputPin. Both are false for non-digital types or
        /// when the target cannot be looked up.
        /// </summary>
        public static bool IsGarvevanSupported(int targetIndex, int nodeNum, WAVEFORM_TYPE waveformType)
        {
            bool isSupported = false;
            if (waveformType == WAVEFORM_TYPE.Digital)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(targetIndex, ref targetName, ref targetType) == PASSFAIL.PASS)
                {
                    isSupported = WaveformSignalOptionsDlg.IsETpuInputOrOutputPin(targetType, (NODE_NUM)nodeNum, true);
                }
            }
            return isSupported;
        }
        public static bool IsChanMaskSupported(int targetIndex, int nodeNum, WAVEFORM_TYPE waveformType)
        {
            bool isSupported = false;
            if (waveformType == WAVEFORM_TYPE.Digital)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(targetIndex, ref targetName, ref targetType) == PASSFAIL.PASS)
                {
                    isSupported = WaveformSignalOptionsDlg.IsETpuInputOrOutputPin(targetType, (NODE_NUM)nodeNum, false);
                }
            }
            return isSupported;
        }
        /// <summary>
        /// Returns the SymbolBaseName of the first matching variable, or an empty string for
        /// non-variables and no match.
        /// </summary>
        public static string GetSymbolBaseName(int targetIndex, int nodeNum, bool isVariable)
        {
            string baseName = "";
            if (isVariable) // Variable symbol
            {
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        baseName = nh.SymbolBaseName;
                        break;
                    }
                }
            }
            return baseName;
        }
        /// <summary>
        /// Off waveforms are never available and digital and analog ones always are. Variables take
        /// the IsAvailable flag from their record; a variable with no record is reported and
        /// treated as unavailable.
        /// </summary>
        public static bool IsAvailable(int targetIndex, int nodeNum, WAVEFORM_TYPE type)
        {
            bool avail = true; // Default = available except special cases below
            if (IsOffWaveform(type))
            {
                avail = false;
            }
            else if (IsVariableWaveform(type))
            {
                bool found = false;
                avail = false;
                List<Gasket.VariableDataHolder> varNodeData = Gasket.GetVariables(targetIndex);
                foreach (Gasket.VariableDataHolder nh in varNodeData)
                {
                    if (nh.NodeNum == nodeNum)
                    {
                        avail = nh.IsAvailable;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    Gasket.Bug("Unable to find availability of a waveform variable");
                }
            }
            return avail;
        }
        /// <summary>
        /// The unit implied by the waveform type wins. Only when LookupUnit gives AU_NONE is the
        /// node's stored unit used, and a node missing from the analog list is reported and leaves
        /// AU_NONE.
        /// </summary>
        public static ANALOG_UNIT GetUnit(int targetIndex, ANALOG_NODE_NUM analogNodeNum, WAVEFORM_TYPE type)
        {
            ANALOG_UNIT unit = LookupUnit.AnalogUnits(type);
            if (unit == ANALOG_UNIT.AU_NONE)
            {
                bool found = false;
                List<AnalogNodeData> analogNodeData = AnalogDataStorageMgr.GetAnalogSignalData(targetIndex);
                foreach (AnalogNodeData nh in analogNodeData)
                {
                    if (nh.NodeNum == analogNodeNum)
                    {
                        unit = nh.Unit;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    Gasket.Bug("Unable to lookup analog unit");
                }
            }
            return unit;
        }

        #region SetAddSymbolMenuItem
        /// <summary>
        /// The item is always made visible. An already added symbol always gets an enabled remove
        /// action. Otherwise the view action is enabled only when isCanBeAdded, and its tooltip
        /// explains why when it is not.
        /// </summary>
        public static void SetAddSymbolMenuItem(ToolStripMenuItem addSymbolMenuItem, bool isSymbolAlreadyAdded, bool isCanBeAdded)
         {
             addSymbolMenuItem.Visible = true;
             if (isSymbolAlreadyAdded)
             {
                 addSymbolMenuItem.Text = "Remove Variable From Waveform Window";
                 addSymbolMenuItem.ToolTipText = "This variable is already in the waveform window"
                     + System.Environment.NewLine + "Removing it will cause the simulation to run a bit faster";
                 addSymbolMenuItem.Enabled = true;
             }
             else
             {
                 addSymbolMenuItem.Text = "View Variable In Waveform Window";
                 addSymbolMenuItem.Enabled = isCanBeAdded;
                 // The conditional operator binds looser than +, so the whole two-line explanation
                 // forms the false branch and the true branch stays the short text.
                 addSymbolMenuItem.ToolTipText = isCanBeAdded ? "View this variable in the waveform window"
                     : "This variable cannot be added to the waveform window at the moment."
                     + System.Environment.NewLine + "The simulation may need to be run a bit ... perhaps until this variable is in the currrent scope.";
             }
         }
        #endregion

		/// <summary>
		/// Classification helpers used by the lookups above, each comparing against one
		/// WAVEFORM_TYPE value or a group of them.
		/// </summary>
		public static bool IsDigitalWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.Digital; }

        /// <summary>
        /// The analog group covers voltage, current and degrees; lookups use it to choose the
        /// AnalogDataStorageMgr list.
        /// </summary>
        public static bool IsAnalogWaveform(WAVEFORM_TYPE type) { return IsAnalogVoltageWaveform(type) || IsAnalogCurrentWaveform(type) || IsAnalogAngleWaveform(type); }
        public static bool IsAnalogVoltageWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.AnalogVoltage; }
        public static bool IsAnalogCurrentWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.AnalogCurrent; }
        public static bool IsAnalogAngleWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.AnalogDegrees; }

        /// <summary>
        /// The variable group covers normal, state machine, script and internal; lookups use it to
        /// choose the Gasket variable list.
        /// </summary>
        public static bool IsVariableWaveform(WAVEFORM_TYPE type) { return IsVariableNormalWaveform(type) || IsVariableStateMachineWaveform(type) || IsVariableScriptWaveform(type) || IsVariableInternalWaveform(type); }
        public static bool IsVariableNormalWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.VariableNormal; }
        public static bool IsVariableStateMachineWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.VariableStateMachine; }
        public static bool IsVariableScriptWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.VariableScript; }
        public static bool IsVariableInternalWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.VariableInternal; }

        /// <summary>
        /// Off waveforms fall in neither group, which is why IsAvailable tests for them first.
        /// </summary>
        public static bool IsOffWaveform(WAVEFORM_TYPE type) { return type == WAVEFORM_TYPE.Off; }
    }
}

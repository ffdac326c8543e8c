/*
 * Keeps one fixed table of analog signals, indexed by their ANALOG_NODE_NUM value, and the
 * timestamped samples each signal collects. The static constructor registers every signal once
 * through AddNodes and then calls Reset, so every instance starts empty before any public method
 * can run. Each public method resolves a (node number, instance) pair through GetAnalogNode, which
 * returns null for anything unregistered. Most methods then forward the work to the matching
 * AnalogNodeData, covering storing samples, drawing, time lookup, range queries, names and
 * tooltips. All state is static and shared by every caller, and nothing here locks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevTool
{
    /// <summary>
    /// Static-only manager: every member is static, so the whole program shares one set of analog
    /// signals.
    /// </summary>
    class AnalogDataStorageMgr
    {
        static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Slot k holds the signal whose enum value is k, or null until AddNodes fills it; the
        /// constructor registers exactly 41 signals, one per slot.
        /// </summary>
        private static readonly AnalogNodeParent[] _analogNodeParents = new AnalogNodeParent[41];

        // Add code here as new analog nodes are added
        static void AddNodes(string defaultName, ANALOG_NODE_NUM nodeNum, int numInstances, ANALOG_UNIT unit, float minValue, float maxValue, GasketTargetType[] supportedTargetTypes, DlgGroup dialogGroup, string toolTipStr)
        {
            // The enum value is used directly as the array index, so a node number outside 0..40
            // throws IndexOutOfRangeException on the next line rather than reaching the checks.
            int nodeNumInt = (int)nodeNum;

            // Validate data submitted by the developer before storing it away.
            if (_analogNodeParents[nodeNumInt] != null)
            {
                // Each node number may be registered once; a second AddNodes call for the same
                // enum hits this check because the slot is already filled.
                Gasket.FatalBug("The following analog node has already been added: " + nodeNum.ToString());
            }
            // Math.Max(n, 1) differs from n only when n is below 1, so this rejects zero and
            // negative counts; for example n = 0 gives Max = 1, which is not equal to 0.
            if (numInstances != Math.Max(numInstances, 1))
            {
                Gasket.FatalBug("There must be at least one instance of this signal: " + nodeNum.ToString());
            }

            // For this signal, create all the AnalogNodeData objects needed, one for each instance.
            AnalogNodeParent a = new AnalogNodeParent(numInstances);
            // The parent goes into the table before its instances are built; the loop below fills
            // every element, so no null instance is left behind.
            _analogNodeParents[nodeNumInt] = a;
            for (int ii = 0; ii < numInstances; ii++)
            {
                // All instances share the same name, unit, range, target types, group and tooltip;
                // only the instance index ii differs.
                a._analogNodeData[ii] = new AnalogNodeData(defaultName, nodeNum, ii, unit, minValue, maxValue, supportedTargetTypes, dialogGroup, toolTipStr);
            }
        }

        static int _dbgCnt = 0;

        /// <summary>
        /// This function must be called at startup. (Actually, it just triggers the class static constructor which does
        /// all the inititialization.)
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// This is a static constructor. It runs once the first time the class is accessed by the program.
        /// </summary>
        static AnalogDataStorageMgr()
        {
            #region GasketArrayLiterals
            // Create a variable for each targettype
            GasketTargetType[] sim = new[] { GasketTargetType.GTT_SIM_ETPU };
            // These arrays give the target type that each signal supports: chip signals use mc,
            // and the simulated motor signals use sim.
            GasketTargetType[] mc = new[] { GasketTargetType.GTT_MC33816 };

            // The two numbers after the unit are the minimum and maximum values for the signal,
            // here 67.5 to 72.5 volts.
            AddNodes("_DCDC_V_BOOST", ANALOG_NODE_NUM.MC33816_DC_DC_V_BOOST, 1, ANALOG_UNIT.AU_VOLTS, 67.5F, 72.5F, mc, DlgGroup.Mc33816DcDcConverter, "DC/DC Converter's VBoost voltage");
            AddNodes("_DCDC_V_BATT", ANALOG_NODE_NUM.MC33816_DC_DC_V_BATT, 1, ANALOG_UNIT.AU_VOLTS, 7.5F, 16F, mc, DlgGroup.Mc33816DcDcConverter, "Battery voltage");
            AddNodes("_DCDC_V_DRIVER", ANALOG_NODE_NUM.MC33816_DC_DC_V_DRIVER, 1, ANALOG_UNIT.AU_VOLTS, -10F, 80F, mc, DlgGroup.Mc33816DcDcConverter, "DC/DC Converter's voltage across the driver");
            AddNodes("_DCDC_I_INDUCTOR", ANALOG_NODE_NUM.MC33816_DC_DC_I_INDUCTOR, 1, ANALOG_UNIT.AU_AMPS, 0F, 1F, mc, DlgGroup.Mc33816DcDcConverter, "DC/DC Converter's current through the inductor");
            AddNodes("_DCDC_I_CAPACITOR", ANALOG_NODE_NUM.MC33816_DC_DC_I_CAPACITOR, 1, ANALOG_UNIT.AU_AMPS, -1F, 1F, mc, DlgGroup.Mc33816DcDcConverter, "DC/DC Converter's capacitor current");
            AddNodes("_DCDC_I_SENSE", ANALOG_NODE_NUM.MC33816_DC_DC_I_SENSE, 1, ANALOG_UNIT.AU_AMPS, -0.1F, 0.4F, mc, DlgGroup.Mc33816DcDcConverter, "DC/DC Converter's current through the sense resistor");
            AddNodes("_DCDC_I_LOAD", ANALOG_NODE_NUM.MC33816_DC_DC_I_LOAD, 1, ANALOG_UNIT.AU_AMPS, -0.1F, 0.4F, mc, DlgGroup.Mc33816DcDcConverter, "DC/DC Converter's load current");

            AddNodes("DAC_1_V", ANALOG_NODE_NUM.MC33816_DAC_1_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "DAC 1 output voltage (Channel 1, Core 0)");
            AddNodes("DAC_2_V", ANALOG_NODE_NUM.MC33816_DAC_2_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "DAC 2 output voltage (Channel 1, Core 1)");
            AddNodes("DAC_3_V", ANALOG_NODE_NUM.MC33816_DAC_3_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "DAC 3 output voltage (Channel 2, Core 0)");
            AddNodes("DAC_4L_V", ANALOG_NODE_NUM.MC33816_DAC_4L_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "DAC 4L output voltage (sets the lower threshold)");
            AddNodes("DAC_4H_V", ANALOG_NODE_NUM.MC33816_DAC_4H_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "DAC 4H output voltage (sets the upper threshold)");
            AddNodes("DAC_NEG_V", ANALOG_NODE_NUM.MC33816_DAC_4NEG_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "DAC 4NEG output voltage (sets the negative threshold)");
            AddNodes("BOOST_DAC_V", ANALOG_NODE_NUM.MC33816_BOOST_DAC_VOLTAGE, 1, ANALOG_UNIT.AU_VOLTS, 0F, 2.5F, mc, DlgGroup.Mc33816Dac, "VBoost DAC output voltage");

            AddNodes("_SENSE1V", ANALOG_NODE_NUM.MC33816_SENSE1_VOLTS, 1, ANALOG_UNIT.AU_VOLTS, 0F, 1F, mc, DlgGroup.Mc33816CurrentSense, "Voltage across the current sense resistor of Channel 1 Core 0");
            AddNodes("_SENSE2V", ANALOG_NODE_NUM.MC33816_SENSE2_VOLTS, 1, ANALOG_UNIT.AU_VOLTS, 0F, 1F, mc, DlgGroup.Mc33816CurrentSense, "Voltage across the current sense resistor of Channel 1 Core 1");
            AddNodes("_SENSE3V", ANALOG_NODE_NUM.MC33816_SENSE3_VOLTS, 1, ANALOG_UNIT.AU_VOLTS, 0F, 1F, mc, DlgGroup.Mc33816CurrentSense, "Voltage across the current sense resistor of Channel 2 Core 0");
            AddNodes("_SENSE4V", ANALOG_NODE_NUM.MC33816_SENSE4_VOLTS, 1, ANALOG_UNIT.AU_VOLTS, 0F, 1F, mc, DlgGroup.Mc33816CurrentSense, "Voltage across the current sense resistor of Channel 2 Core 1");

            AddNodes("_INJECTOR1A", ANALOG_NODE_NUM.MC33816_INECTOR1_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #1 current");
            AddNodes("_INJECTOR2A", ANALOG_NODE_NUM.MC33816_INECTOR2_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #2 current");
            AddNodes("_INJECTOR3A", ANALOG_NODE_NUM.MC33816_INECTOR3_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #3 current");
            AddNodes("_INJECTOR4A", ANALOG_NODE_NUM.MC33816_INECTOR4_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #4 current");
            AddNodes("_INJECTOR5A", ANALOG_NODE_NUM.MC33816_INECTOR5_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #5 current");
            AddNodes("_INJECTOR6A", ANALOG_NODE_NUM.MC33816_INECTOR6_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #6 current");
            AddNodes("_INJECTOR7A", ANALOG_NODE_NUM.MC33816_INECTOR7_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #7 current");
            AddNodes("_INJECTOR8A", ANALOG_NODE_NUM.MC33816_INECTOR8_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Injector, "Injector #8 current");

            AddNodes("_HBRIDGE1A", ANALOG_NODE_NUM.MC33816_HBRIDGE1_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816HBridge, "HBridge #1 current");
            AddNodes("_HBRIDGE2A", ANALOG_NODE_NUM.MC33816_HBRIDGE2_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816HBridge, "HBridge #2 current");

            AddNodes("_LOAD_HS1", ANALOG_NODE_NUM.MC33816_HS1_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load HS #1 current");
            AddNodes("_LOAD_HS2", ANALOG_NODE_NUM.MC33816_HS2_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load HS #2 current");
            AddNodes("_LOAD_HS3", ANALOG_NODE_NUM.MC33816_HS3_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load HS #3 current");
            AddNodes("_LOAD_HS4", ANALOG_NODE_NUM.MC33816_HS4_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load HS #4 current");
            AddNodes("_LOAD_HS5", ANALOG_NODE_NUM.MC33816_HS5_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load HS #5 current");

            AddNodes("_LOAD_LS1", ANALOG_NODE_NUM.MC33816_LS1_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #1 current");
            AddNodes("_LOAD_LS2", ANALOG_NODE_NUM.MC33816_LS2_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #2 current");
            AddNodes("_LOAD_LS3", ANALOG_NODE_NUM.MC33816_LS3_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #3 current");
            AddNodes("_LOAD_LS4", ANALOG_NODE_NUM.MC33816_LS4_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #4 current");
            AddNodes("_LOAD_LS5", ANALOG_NODE_NUM.MC33816_LS5_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #5 current");
            AddNodes("_LOAD_LS6", ANALOG_NODE_NUM.MC33816_LS6_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #6 current");
            AddNodes("_LOAD_LS7", ANALOG_NODE_NUM.MC33816_LS7_AMPS, 1, ANALOG_UNIT.AU_AMPS, 0F, 10F, mc, DlgGroup.Mc33816Load, "Load LS #7 current");


            /**********************************************************************
            *   The following nodes are only registered by the simulation
            **********************************************************************/
            int NUM_MOTORS = 4;
            // The only multi-instance signal: four instances, reached as instance 0 to 3 of
            // ETPU_MOTOR_ANGLE; instance 4 or more resolves to null in GetAnalogNode.
            AddNodes("_MOTOR_ANGLE", ANALOG_NODE_NUM.ETPU_MOTOR_ANGLE, NUM_MOTORS, ANALOG_UNIT.AU_DEGREES, 0F, 360F, sim, DlgGroup.eTpuMotor, "Motor Angle");
            #endregion
            // Runs after every AddNodes call so that Reset, which walks GetNodeList, reaches every
            // registered instance.
            Reset();
        }


        /// <summary>
        /// Flattens the table in enum order and then instance order, skipping unregistered slots;
        /// the motor angle adds its four instances in a row, so 41 slots give 44 entries.
        /// </summary>
        public static List<AnalogNodeData> GetNodeList()
        {
            // Build the list of all AnalogNodeData objects (one for each and every analog signal)
            List<AnalogNodeData> nodeList = new List<AnalogNodeData>();
            foreach (AnalogNodeParent cur1 in _analogNodeParents)
            {
                if (cur1 != null)
                {
                    foreach (AnalogNodeData cur in cur1._analogNodeData)
                    {
                        nodeList.Add(cur);
                    }
                }
            }
            return nodeList;
        }


        /// <summary>
        /// Reset all analog nodes to their starting, empty state.
        /// </summary>
        public static void Reset()
        {
            // Clears the debug counter together with the signal data, so both start from zero
            // after a reset.
            _dbgCnt = 0;
            // Builds a fresh list on each call; Reset depends on GetNodeList to reach every
            // instance of every registered signal.
            List<AnalogNodeData> list = GetNodeList();
            foreach (AnalogNodeData cur in list)
            {
                cur.Reset();
            }
        }


        /// <summary>
        /// The three 32-bit words are passed to BrateRen.U96 as most, middle and least significant
        /// parts; a sample for an unknown node or instance is dropped without any error.
        /// </summary>
        public static void StoreNewAnalogData(ANALOG_NODE_NUM nodeNum, int instance, uint most, uint middle, uint least, float value)
        {
            AnalogNodeData adata = GetAnalogNode(nodeNum, instance);
            if (adata != null)
            {
                adata.StoreNewAnalogData(new BrateRen.U96(most, middle, least), value);
            }
        }


        /// <summary>
        /// Unknown nodes or instances draw nothing; the pixel span startX..stopX is handed on
        /// unchanged.
        /// </summary>
        public static void DrawOneAnalogWaveform(AnalogWaveformDrawer analogWaveformDrawer, int targetIndex, ANALOG_NODE_NUM nodeNum, int instance, int startX, int stopX)
        {
            // This function is called by the Waveforms tab context->OnPaint function
            AnalogNodeData adata = GetAnalogNode(nodeNum, instance);
            if (adata != null)
            {
                adata.DrawOneAnalogWaveform(analogWaveformDrawer, targetIndex, startX, stopX);
            }
        }


        /// <summary>
        /// On PASS, index, value and timeStamp describe the found sample; on FAIL, index and value
        /// keep the caller's values while timeStamp is always replaced.
        /// </summary>
        public static PASSFAIL GetAnalogNodeByTime(int targetIndex, BrateRen.U96 findTime, GasketNodeRoundTime roundType, int nodeNum, int instance, ref int index, ref float value, ref BrateRen.U96 timeStamp)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            // timeStamp is reset before the lookup, so a failed lookup never returns the caller's
            // previous timestamp.
            timeStamp = new BrateRen.U96();

            // The int node number is cast to the enum without a range check; an out-of-range value
            // makes GetAnalogNode return null, so the pattern match fails and FAIL is returned.
            if (GetAnalogNode((ANALOG_NODE_NUM)nodeNum, instance) is AnalogNodeData adata)
            {
                // A failed lookup leaves retVal at FAIL.
                if (adata.FindNodeStateByTime(findTime, roundType, out int outIndex, out BrateRen.U96 foundTimeStamp, out float foundValue) == PASSFAIL.PASS)
                {
                    index = outIndex;
                    value = foundValue;
                    timeStamp = foundTimeStamp;
                    retVal = PASSFAIL.PASS;
                }
            }

            return retVal;
        }



        /// <summary>
        /// Steps from index to the next or previous stored sample; on PASS, index, value and
        /// timeStamp describe that sample, and on FAIL all three keep the caller's values.
        /// </summary>
        public static PASSFAIL GetAnalogNodeByIndex(int targetIndex, GasketNodeNextIndex nextType, int nodeNum, int instance, ref int index, ref float value, ref BrateRen.U96 timeStamp)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            if (GetAnalogNode((ANALOG_NODE_NUM)nodeNum, instance) is AnalogNodeData adata)
            {
                int newIndex = index;
                if (adata.GetNodeStateByIndex(nextType, ref newIndex, out BrateRen.U96 foundTimeStamp, out float foundValue) == PASSFAIL.PASS)
                {
                    index = newIndex;
                    value = foundValue;
                    timeStamp = foundTimeStamp;
                    retVal = PASSFAIL.PASS;
                }
            }
            return retVal;
        }

        /// <summary>
        /// The newest stored sample; on FAIL value and timeStamp keep the caller's values.
        /// </summary>
        public static PASSFAIL GetAnalogNodeLastData(int targetIndex, int nodeNum, int instance, ref float value, ref BrateRen.U96 timeStamp)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            if (GetAnalogNode((ANALOG_NODE_NUM)nodeNum, instance) is AnalogNodeData adata
                && adata.GetLastReportedTimeAndValue(out BrateRen.U96 lastTime, out float lastValue) == PASSFAIL.PASS)
            {
                value = lastValue;
                timeStamp = lastTime;
                retVal = PASSFAIL.PASS;
            }
            return retVal;
        }

        public static PASSFAIL IsValueAboveVisibleMedian(int targetIndex, ANALOG_NODE_NUM nodeNum, int instance, float chkValue, float visibleMin, float visibleMax, BrateRen.U96 startTime, BrateRen.U96 stopTime, out bool isAbove)
        {
            // The result and isAbove come straight from the node's own IsValueAboveVisibleMedian,
            // which gets the visible min/max and the time window.
            return GetAnalogNode(nodeNum, instance).IsValueAboveVisibleMedian(chkValue, visibleMin, visibleMax, startTime, stopTime, out isAbove);
        }


        public static PASSFAIL GetAnalogNodeDataRange(int targetIndex, int nodeNum, int instance, BrateRen.U96 startTime, BrateRen.U96 endTime, out float minValue, out float maxValue, out int numPoints)
        {
            // The node's range over startTime..endTime fills the out values, and numPoints is the
            // number of samples it counted.
            GetAnalogNode((ANALOG_NODE_NUM)nodeNum, instance).GetSignalRangeOverTime(startTime, endTime, out maxValue, out minValue, out numPoints);

            return PASSFAIL.PASS;
        }


        /// <summary>
        /// This function is only called by the XmlLogger to fill in a log file
        /// </summary>
        /// <param name="targetIndex"></param>
        /// <returns></returns>
        public static List<AnalogNodeData> GetAnalogSignalData(int targetIndex)
        {
            // Returns the same list for any targetIndex: every instance of every registered
            // signal, in GetNodeList order.
            return GetNodeList();
        }


        public static PASSFAIL LookupNameFromAnalogNode(ANALOG_NODE_NUM node, int instance, out string name)
        {
            // A failed lookup still sets name to "INVALID NAME", so callers that ignore the result
            // get a readable placeholder.
            name = "INVALID NAME";
            PASSFAIL retVal = PASSFAIL.FAIL;
            AnalogNodeData analogNodeData = GetAnalogNode(node, instance);
            if (analogNodeData != null)
            {
                name = analogNodeData.DefaultName;
                retVal = PASSFAIL.PASS;
            }

            return retVal;
        }


        // This function is only called by the target for banks. All other references to the analog node will be through a LogicNodeData object
        public static PASSFAIL LookupAnalogNodeFromName(string name, GasketTargetType type, out ANALOG_NODE_NUM analogNodeNum)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            // ANALOG_NODE_CNT is returned when no name matches, so a caller that ignores FAIL gets
            // an out-of-table value.
            analogNodeNum = ANALOG_NODE_NUM.ANALOG_NODE_CNT;
            List<AnalogNodeData> list = GetNodeList();
            foreach (AnalogNodeData cur in list)
            {
                // First match wins in GetNodeList order; since all instances share one
                // DefaultName, only the node number is returned and the instance that matched is
                // not reported.
                if (name == cur.DefaultName || cur.IsOverrideNameMatch(name))
                {
                    analogNodeNum = cur.NodeNum;
                    retVal = PASSFAIL.PASS;
                    break;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Returns null when the node or instance is not registered, so callers must check for null
        /// before using the time.
        /// </summary>
        public static BrateRen.U96 GetOldestTime(int targetIndex, ANALOG_NODE_NUM nodeNum, int instance)
        {
            BrateRen.U96 time = null;
            AnalogNodeData adata = GetAnalogNode(nodeNum, instance);
            if (adata != null)
            {
                time = adata.GetOldestTime();
            }

            return time;
        }


        /// <summary>
        /// Single point of lookup for every public method; a failed lookup gives null instead of an
        /// exception.
        /// </summary>
        static AnalogNodeData GetAnalogNode(ANALOG_NODE_NUM nodeNum, int instance)
        {
            try
            {
                // An unregistered slot throws NullReferenceException, and a bad node number or
                // instance throws IndexOutOfRangeException; the catch turns both into null.
                return _analogNodeParents[(int)nodeNum]._analogNodeData[instance];
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// toolTipStr is passed by ref and is left unchanged on FAIL, so the caller's default text
        /// remains.
        /// </summary>
        public static PASSFAIL GetAnalogToolTipText(ANALOG_NODE_NUM analogNodeNum, int instance, ref string toolTipStr)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            AnalogNodeData analogNodeData = GetAnalogNode(analogNodeNum, instance);
            if (analogNodeData != null)
            {
                toolTipStr = analogNodeData.ToolTipStr;
                retVal = PASSFAIL.PASS;
            }

            return retVal;
        }
    }
}

/*
 * Holds the table that maps digital signal names to NODE_NUM values for each target; the static
 * constructor builds it once and then checks it. Runs of numbered signals come from
 * AddIndexedNodes, which builds each name from a prefix, an index and a suffix and pairs it with
 * one value of a contiguous NODE_NUM range. Single signals are added directly. LookupNameFromNode
 * and LookupNodeFromName both search linearly on the target plus the node or the name, and take
 * the first match. RunDiagnostics checks every NODE_NUM against the table, the tooltip names and a
 * name round trip, and reports problems only through Gasket.Warning.
 */
using System;
using System.Collections.Generic;

namespace DevTool
{
    internal class LookupNodeInfo
    {
        static LookupNodeInfo()
        {
            _nodeDataList = new List<NodeData>();

            // The count comes only from the numeric distance between the two enum members, so the
            // names flag0, flag1 and so on follow the enum values in order, starting from the
            // first member named here.
            AddIndexedNodes(GasketTargetType.GTT_MC33816, "flag", "", 0, NODE_NUM.GTM_TIM0_INPUT_PIN, NODE_NUM.MC33816_FLAG2_NODE);
            // With an offset of 1, and if START1 to START6 are six consecutive values, this yields
            // start1 through start6.
            AddIndexedNodes(GasketTargetType.GTT_MC33816, "start", "", 1, NODE_NUM.MC33816_START1_NODE, NODE_NUM.MC33816_START6_NODE);

            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "irqb", NODE_NUM.MC33816_IRQB_NODE));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "oa_1", NODE_NUM.MC33816_OA_1_NODE));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "oa_2", NODE_NUM.MC33816_OA_2_NODE));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "dbg", NODE_NUM.MC33816_DBG_NODE));

            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "drven", NODE_NUM.GTM_MCS0_CH0_ACTIVE));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "resetb", NODE_NUM.GTM_MCS0_CH1_ACTIVE));

            // The "_g" suffix gives names such as ls1_g and ls2_g, as many as the range count
            // allows.
            AddIndexedNodes(GasketTargetType.GTT_MC33816, "ls", "_g", 1, NODE_NUM.GTM_MCS0_CH5_ACTIVE, NODE_NUM.MC33816_LS7_G_NODE);
            AddIndexedNodes(GasketTargetType.GTT_MC33816, "hs", "_g", 1, NODE_NUM.MC33816_HS1_G_NODE, NODE_NUM.MC33816_HS5_G_NODE);
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "comparator_1_out", NODE_NUM.MC33816_CURRENT_1_COMPARATOR_OUT));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "comparator_2_out", NODE_NUM.MC33816_CURRENT_2_COMPARATOR_OUT));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "comparator_3_out", NODE_NUM.MC33816_CURRENT_3_COMPARATOR_OUT));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "comparator_4l_out", NODE_NUM.MC33816_CURRENT_4L_COMPARATOR_OUT));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "comparator_4h_out", NODE_NUM.MC33816_CURRENT_4H_COMPARATOR_OUT));
            _nodeDataList.Add(new NodeData(GasketTargetType.GTT_MC33816, "comparator_4neg_out", NODE_NUM.MC33816_CURRENT_4NEG_COMPARATOR_OUT));

            // The PASSFAIL result is not kept; a failing check shows up only as warnings during
            // type initialization.
            RunDiagnostics();
        }

        #region INTERNAL METHODS

        /// <summary>
        /// For every NODE_NUM member, its name prefix selects a target and repeated table rows for
        /// that target and node are flagged. Failed tooltip lookups are gathered into one warning,
        /// and every name found in the table must map back to the same node. The method returns
        /// FAIL only for round-trip failures.
        /// </summary>
        private static PASSFAIL RunDiagnostics()
        {
            PASSFAIL rtnVal = PASSFAIL.PASS;
            int maxNodeNumVal = -1;  // start off negative so that signals set equal to zero will be counted by the tool
            foreach (NODE_NUM nodeNum in Enum.GetValues(typeof(NODE_NUM)))
            {
                maxNodeNumVal = Math.Max(maxNodeNumVal, (int)nodeNum);
            }

            // Test for duplicated signal names, and mis-semantics...
            string validationErrorStr = "";
            // Collects one line per failed tooltip lookup, so they are reported together after the
            // loop.
            string toolTipTextDupStr = "";
            string[] nodeNumNames = Enum.GetNames(typeof(NODE_NUM));

            foreach (string sigName in nodeNumNames)
            {
                NODE_NUM nodeNum;
                // The names come from Enum.GetNames, so this parse always finds the member.
                Enum.TryParse(sigName, out nodeNum);

                GasketTargetType target;
                // The target is inferred from the member name's prefix; for example,
                // MC33816_IRQB_NODE belongs to GTT_MC33816.
                if (sigName.StartsWith("ETPU_"))
                {
                    target = GasketTargetType.GTT_SIM_ETPU;
                }
                else if (sigName.StartsWith("CPU32_"))
                {
                    target = GasketTargetType.GTT_SIM32;
                }
                else if (sigName.StartsWith("MC33816_"))
                {
                    target = GasketTargetType.GTT_MC33816;
                }
                else if (sigName.StartsWith("GTM_"))
                {
                    target = GasketTargetType.GTT_GTM;
                }
                else
                {
                    target = GasketTargetType.GTT_INVALID;
                    // INVALID_NODE is the one unprefixed member skipped silently; any other
                    // unprefixed member gets a warning and is still checked under GTT_INVALID.
                    if (nodeNum == NODE_NUM.INVALID_NODE)
                    {
                        continue;
                    }
                    Gasket.Warning("Ill-formed NODE_NUM name,  '" + nodeNum.ToString() + "'  LookupNodeInfo.Diagnostics()");
                }

                int nodeDataMatches = 0;
                foreach (NodeData nodeData in _nodeDataList)
                {
                    if (nodeNum == nodeData.NodeNum && target == nodeData.TargetType)
                    {
                        // Any match after the first means the same target and node appear twice in
                        // the table, and each extra occurrence raises a warning.
                        if (nodeDataMatches != 0)
                        {
                            Gasket.Warning("Missing node in table,  '" + nodeData.Name + "'  LookupNodeInfo.Diagnostics()");
                        }
                        nodeDataMatches++;
                    }
                }

                string toolTip = "";
                // A failed GetDigitalToolTipText is collected for the duplicate report below; it
                // does not make the diagnostics fail.
                if (SignalsNames.GetDigitalToolTipText(target, nodeNum, ref toolTip) == PASSFAIL.FAIL)
                {
                    toolTipTextDupStr = toolTipTextDupStr + "   SignalNames." + target.ToString() + ":" + sigName + NL;
                    // Not a terrible error.
                }
            }
            if (validationErrorStr.Length > 0 || toolTipTextDupStr.Length > 0)
            {
                Gasket.Warning("Duplicate(s) detected in LookupNodeInfo table:" + NL + toolTipTextDupStr);
            }

            // LookupNodeFromName returns the first row with a given name. So if two rows under one
            // target shared a name, one node would map back to the other and trigger the mismatch
            // warning.
            foreach (NODE_NUM nodeEnum in Enum.GetValues(typeof(NODE_NUM)))
            {
                foreach (GasketTargetType targetEnum in Enum.GetValues(typeof(GasketTargetType)))
                {
                    string name;
                    // Most node and target pairs have no row, so FAIL is the usual outcome here.
                    if (LookupNameFromNode(nodeEnum, targetEnum, out name) == PASSFAIL.FAIL)
                    {
                        // Not an error because there are gaps in the enum values.
                    }
                    else
                    {
                        // Do a round trip on the test...
                        NODE_NUM rtrNodeNum;
                        if (LookupNodeFromName(name, targetEnum, out rtrNodeNum) == PASSFAIL.FAIL)
                        {
                            Gasket.Warning("Unable to lookup name from node num, LookupNodeInfo.Diagnostics()");
                            rtnVal = PASSFAIL.FAIL;
                        }
                        else if (nodeEnum != rtrNodeNum)
                        {
                            Gasket.Warning("node num mismatch, LookupNodeInfo.Diagnostics()");
                            rtnVal = PASSFAIL.FAIL;
                        }
                    }
                }
            }
            return (rtnVal);
        }

        private static void AddIndexedNodes(GasketTargetType targetType, string baseNameAStr, string baseNameBStr,
                                            int indexOffset, NODE_NUM firstNodeNum, NODE_NUM lastNodeNum)
        {
            // The range is inclusive: members valued 10 and 15 give cnt 6, and a last member below
            // the first gives zero or less, which adds nothing.
            int cnt = (int)lastNodeNum - (int)firstNodeNum + 1;
            AddIndexedNodes(targetType, baseNameAStr, baseNameBStr, indexOffset, firstNodeNum, cnt);
        }

        private static void AddIndexedNodes(GasketTargetType targetType, string baseNameAStr, string baseNameBStr, 
                                            int indexOffset, NODE_NUM firstNodeNum, int cnt)
        {
            for (int ii = 0; ii < cnt; ii++)
            {
                // For example, prefix "hs", index 0 with offset 1 and suffix "_g" gives "hs1_g".
                string nameStr = baseNameAStr + (ii + indexOffset).ToString() + baseNameBStr;
                // Each name takes the next consecutive integer after firstNodeNum, cast back to
                // NODE_NUM whether or not a member has that value.
                NODE_NUM nodeNum = (NODE_NUM)((int)firstNodeNum + ii);
                _nodeDataList.Add(new NodeData(targetType, nameStr, nodeNum));
            }

        }
        #endregion INTERNAL METHODS

        #region INTERFACE METHODS

        /// <summary>
        /// return "???" if the target/node pair is not there
        /// </summary>
        /// <param name="name"></param>
        /// <param name="SigNum"></param>
        public static PASSFAIL LookupNameFromNode(NODE_NUM nodeNum, GasketTargetType targetType, out string name)
        {
            // FAIL and "???" are the results when no row matches.
            PASSFAIL rtnVal = PASSFAIL.FAIL;
            name = "???";
            foreach (NodeData nodeData in _nodeDataList)
            {
                if (nodeData.TargetType == targetType &&
                    nodeNum == nodeData.NodeNum)
                {
                    name = nodeData.Name;
                    rtnVal = PASSFAIL.PASS;
                    // The first match wins, so with repeated rows the later ones are never
                    // returned.
                    break;
                }
            }
            return (rtnVal);
        }

        /// <summary>
        /// Linear search.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="SigNum"></param>
        public static PASSFAIL LookupNodeFromName(string name, GasketTargetType targetType, out NODE_NUM nodeNum)
        {
            PASSFAIL rtnVal = PASSFAIL.FAIL;
            // INVALID_NODE is returned together with FAIL; the name comparison is exact and
            // case-sensitive.
            nodeNum = NODE_NUM.INVALID_NODE;
            foreach (NodeData nodeData in _nodeDataList)
            {
                if (nodeData.TargetType == targetType &&
                    name == nodeData.Name)
                {
                    nodeNum = nodeData.NodeNum;
                    rtnVal = PASSFAIL.PASS;
                    break;
                }
            }
            return (rtnVal);
        }

        #endregion INTERFACE METHODS

        #region INSTANCE MEMBERS

        private static readonly string NL = Environment.NewLine;

        /// <summary>
        /// Readonly fixes only the reference; the rows are added by the static constructor before
        /// any lookup can run.
        /// </summary>
        private static readonly List<NodeData> _nodeDataList;

        #endregion INSTANCE MEMBERS
    }
}

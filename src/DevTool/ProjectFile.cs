/*
 * Answers questions about the project's build targets and the files in the project tree, and
 * queues background refreshes of code references per target. Target facts come from two places:
 * the Gasket calls, which are probed by index from 0 up to 100 until one fails, and the top-level
 * TargetRootTreeNode entries of the shared static _projectTreeView. File lookups walk the tree
 * through AddVisibleNodes and compare names with FileName.IsSameName. When several nodes hold the
 * same file, NodeTargetSortHelper decides which one wins. UpdateTargetCodeReferences adds target
 * names to a debounced queue, and UpdateTargetListTimer_Tick hands one target at a time to a
 * lazily created worker thread, using volatile flags and _codeReferenceEvent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
    internal partial class ProjectFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Tool directory for BuildTool.ETEC_CC of the target last handed to the worker. It is set
        /// on the timer tick just before the worker is woken.
        /// </summary>
        private FileName _projectEtecCcToolPath;
        /// <summary>
        /// Nodes for the worker to process: the target root, its source nodes, its scripts and its
        /// vector file. A new list is built for every handover, so the worker never sees a list
        /// that is still being filled.
        /// </summary>
        private List<ProjectTreeNode> _codeReferenceNodeList;
        /// <summary>
        /// Set once by ShutdownCodeReference and never cleared here. Volatile because the timer
        /// handler and the worker thread both read it.
        /// </summary>
        private volatile bool _codeReferenceShutdown;
        private Thread _codeReferenceThread;
        /// <summary>
        /// True from the moment a target is handed to the worker. The tick loop hands over no
        /// further target while it is set.
        /// </summary>
        private volatile bool _codeReferenceThreadActive;
        /// <summary>
        /// Reentrancy guard for UpdateTargetListTimer_Tick, so a nested or overlapping tick returns
        /// at once instead of dequeuing a second target.
        /// </summary>
        private volatile bool _codeReferenceTimerHandlerActive;
        private const double CppTimeoutMs = 2000;
        private const double CcTimeoutMs = 2000;
        private StringBuilder _CppMacroRef_str;
        private StringBuilder _CcSymbolRef_str;

        public static string GetActiveTargetName()
        {
            // A negative active index is passed straight to GetTarget. Whatever name GetTarget
            // leaves in the ref argument is returned, and "" if GetTarget leaves it unchanged.
            int rtnTargetId = Gasket.GetActiveTarget();

            string rtnTargetName = "";
            GasketTargetType rtnTargetType = GasketTargetType.GTT_INVALID;
            Gasket.GetTarget(rtnTargetId, ref rtnTargetName, ref rtnTargetType);

            return rtnTargetName;
        }

        /// <summary>
        /// Counts targets by probing indices from 0 until GetTarget fails, so only a run of
        /// consecutive indices is counted. For example, targets at 0, 1 and 2 make index 3 fail and
        /// the result is 3. The result is capped at 100.
        /// </summary>
        public static int GetTargetCount()
        {
            // Strange things happen if we don't sanity check the parameters
            const int maxCount = 100;

            int rtnCnt = 0;
            for (int targetId = 0; targetId < maxCount; targetId++)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                PASSFAIL res = Gasket.GetTarget(targetId, ref targetName, ref targetType);
                if (res == PASSFAIL.FAIL)
                {
                    break;
                }
                rtnCnt++;
            }
            
            return rtnCnt;
        }

        /// <summary>
        /// Looks only at the top-level tree nodes. A null tree view means the project UI is not
        /// built yet, which reads as no targets.
        /// </summary>
        public static bool IsAnyTarget()
        {
            if (_projectTreeView == null)
            {
                return false;
            }


            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                if (node as TargetRootTreeNode != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when at least two top-level nodes are TargetRootTreeNode, regardless of their
        /// types.
        /// </summary>
        public static bool IsMultiTarget()
        {
            int targetCnt = 0;

            if (_projectTreeView == null)
            {
                return false;
            }

            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                if (node as TargetRootTreeNode != null)
                {
                    targetCnt++;
                }
            }

            return targetCnt > 1;
        }

        public static bool IsMultiTargetOfType(GasketTargetType type)
        {
            // Maps the Gasket target type to the tree's NodeType so that it can be compared with
            // TargetRootTreeNode.NodeType. A missing mapping is logged and reported as not
            // multi-target.
            ProjectFile.NodeType projectNodeType = LookupTargetInfo.GetProjectNodeType(type);
            if (projectNodeType == ProjectFile.NodeType.Invalid)
            {
                Gasket.Bug("Missing lookup, GasketTargetType to NodeType");
                return false;
            }

            int nodeTargetCnt = 0;

            if (_projectTreeView == null)
            {
                return false;
            }

            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                TargetRootTreeNode targetNode = node as TargetRootTreeNode;
                if (targetNode != null)
                {
                    if (targetNode.NodeType == projectNodeType)
                    {
                        nodeTargetCnt++;
                    }
                }
            }

            // Needs two or more targets of this one type; one target of each of two types gives
            // false.
            return nodeTargetCnt > 1;
        }

        /// <summary>
        /// Scans the top-level target nodes and reports which of the four families are present.
        /// targetTypeCnt counts distinct families, not targets: two eTPU targets and one CPU32
        /// target give isAnyETpu = Yes, isAnyCpu32 = Yes and targetTypeCnt = 2. Every output is set
        /// before the null check, so callers always get No/0 when there is no tree.
        /// </summary>
        public static void IsAnyTargetType(out IsAnyETpu isAnyETpu, out IsAnyCpu32 isAnyCpu32, out IsAnyMc33816 isAnyMc33816, out IsAnyGtm isAnyGtm, out int targetTypeCnt)
        {
            isAnyETpu = IsAnyETpu.No;
            isAnyCpu32 = IsAnyCpu32.No;
            isAnyMc33816 = IsAnyMc33816.No;
            isAnyGtm = IsAnyGtm.No;
            targetTypeCnt = 0;

            if (_projectTreeView == null)
            {
                return;
            }

            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                TargetRootTreeNode targetNode = node as TargetRootTreeNode;
                if (targetNode != null)
                {
                    // The type is taken from the node's parentage here, while GetTargetTypeCount
                    // reads targetNode.NodeType directly.
                    ProjectFile.NodeType projectNodeType = targetNode.GetTargetNodeTypeFromParentage();
                    if (projectNodeType == ProjectFile.NodeType.TargetETpu)
                    {
                        // The count goes up only on the first sighting of a family, because the
                        // flag is still No at that point.
                        if (isAnyETpu == IsAnyETpu.No)
                        {
                            targetTypeCnt++;
                        }
                        isAnyETpu = IsAnyETpu.Yes;
                    }
                    else if (projectNodeType == ProjectFile.NodeType.TargetSim32)
                    {
                        if (isAnyCpu32 == IsAnyCpu32.No)
                        {
                            targetTypeCnt++;
                        }
                        isAnyCpu32 = IsAnyCpu32.Yes;
                    }
                    else if (projectNodeType == ProjectFile.NodeType.TargetMc33816)
                    {
                        if (isAnyMc33816 == IsAnyMc33816.No)
                        {
                            targetTypeCnt++;
                        }
                        isAnyMc33816 = IsAnyMc33816.Yes;
                    }
                    else if (projectNodeType == ProjectFile.NodeType.TargetGtm)
                    {
                        if (isAnyGtm == IsAnyGtm.No)
                        {
                            targetTypeCnt++;
                        }
                        isAnyGtm = IsAnyGtm.Yes;
                    }
                }
            }
        }

        /// <summary>
        /// Returns each Gasket target type once, in order of first appearance. Every name is
        /// resolved again through GetTargetTypeFromName, which rescans the targets from index 0.
        /// </summary>
        public static List<GasketTargetType> GetTargetTypeList()
        {
            var rtnList = new List<GasketTargetType>();

            foreach (string targetName in GetTargetNameList())
            {
                GasketTargetType targetType = GetTargetTypeFromName(targetName);

                if (!rtnList.Contains(targetType))
                {
                    rtnList.Add(targetType);
                }
            }

            return rtnList;
        }

        /// <summary>
        /// Returns FAIL when there is no active target (negative index) or when GetTarget fails for
        /// it. In both cases name and type keep the empty and GTT_INVALID defaults set above,
        /// unless GetTarget wrote to them.
        /// </summary>
        public static PASSFAIL GetActiveTargetInfo(out int index, out string name, out GasketTargetType type)
        {
            PASSFAIL rtnCode = PASSFAIL.FAIL;

            type = GasketTargetType.GTT_INVALID;
            name = "";
            index = Gasket.GetActiveTarget();
            if (index >= 0)
            {
                if (Gasket.GetTarget(index, ref name, ref type) == PASSFAIL.PASS)
                {
                    rtnCode = PASSFAIL.PASS;
                }
            }

            return rtnCode;
        }

        /// <summary>
        /// Short display label per type. Any type not listed, GTT_INVALID included, gives "(???)".
        /// </summary>
        public static string GetTargetTypeName(GasketTargetType type)
        {
            switch (type)
            {
                case GasketTargetType.GTT_MC33816: return "Core";
                case GasketTargetType.GTT_SIM32: return "CPU";
                case GasketTargetType.GTT_SIM_ETPU: return "Engine";
            }

            return "(???)";
        }

        /// <summary>
        /// Yields GTT_INVALID when GetTarget fails for the index. The ref type is copied out only
        /// on PASS.
        /// </summary>
        public static GasketTargetType GetTargetType(int targetIndex)
        {
            GasketTargetType targetType = GasketTargetType.GTT_INVALID;

            string targetName = null;
            GasketTargetType type = GasketTargetType.GTT_INVALID;
            if (Gasket.GetTarget(targetIndex, ref targetName, ref type) == PASSFAIL.PASS)
            {
                targetType = type;
            }

            return targetType;
        }

        /// <summary>
        /// Case-insensitive linear search over the Gasket targets. The first match wins, and an
        /// unknown name gives GTT_INVALID. tgtName is passed by ref and overwritten on every probe.
        /// </summary>
        public static GasketTargetType GetTargetTypeFromName(string targetName)
        {
            GasketTargetType targetTypeRtn = GasketTargetType.GTT_INVALID;

            string tgtName = null;
            for (int tgtIdx = 0; tgtIdx < 100; tgtIdx++)
            {
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(tgtIdx, ref tgtName, ref targetType) == PASSFAIL.FAIL)
                {
                    break;
                }
                if (AshUtil.StrEqualsCaseIgnore(tgtName, targetName))
                {
                    targetTypeRtn = targetType;
                    break;
                }
            }

            return targetTypeRtn;
        }

        /// <summary>
        /// Same search as GetTargetTypeFromName, but yields the Gasket index. -1 means the name was
        /// not found within the first run of consecutive indices.
        /// </summary>
        public static int GetTargetIndexFromName(string targetName)
        {
            int rtnIndex = -1;

            string tgtName = null;
            for (int tgtIdx = 0; tgtIdx < 100; tgtIdx++)
            {
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(tgtIdx, ref tgtName, ref targetType) == PASSFAIL.FAIL)
                {
                    break;
                }
                if (AshUtil.StrEqualsCaseIgnore(tgtName, targetName))
                {
                    rtnIndex = tgtIdx;
                    break;
                }
            }

            return rtnIndex;
        }

        /// <summary>
        /// Ignores the PASS/FAIL result, so callers get "" when there is no active target.
        /// </summary>
        public static string GetActiveTargetStr()
        {
            int index;
            string name;
            GasketTargetType type;
            GetActiveTargetInfo(out index, out name, out type);
            return (name);
        }

        /// <summary>
        /// GTT_INVALID when no target is active. Otherwise GetTarget's ref result is returned
        /// without checking its return code.
        /// </summary>
        public static GasketTargetType GetActiveTargetType()
        {
            GasketTargetType rtnType = GasketTargetType.GTT_INVALID;
            int tgtIdx = Gasket.GetActiveTarget();
            if (tgtIdx >= 0)
            {
                string targetName = "";
                Gasket.GetTarget(tgtIdx, ref targetName, ref rtnType);
            }
            return rtnType;
        }

        /// <summary>
        /// Yields the indices 0..n-1 of the consecutive targets Gasket reports, capped at 100
        /// entries.
        /// </summary>
        public static List<int> GetTargetIntList()
        {
            var rtnTargets = new List<int>();

            for (int i = 0; i < 100; i++)
            {
                string name = "";
                GasketTargetType type = GasketTargetType.GTT_INVALID;

                if (Gasket.GetTarget(i, ref name, ref type) == PASSFAIL.FAIL)
                {
                    break;
                }
                rtnTargets.Add(i);
            }

            return rtnTargets;
        }

        /// <summary>
        /// Reads the tree, not Gasket, so it needs no Gasket call. The index counts only
        /// TargetRootTreeNode entries among the top-level nodes, so other top-level nodes do not
        /// shift it. Out-of-range indices give "".
        /// </summary>
        public static string GetTargetNameFast(int targetIndex)
        {
            int itemCount = 0;

            // This logic depends on the sorted order of the nodes (component node?)
            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                try
                {
                    TargetRootTreeNode targetNode = node as TargetRootTreeNode;
                    if (targetNode != null)
                    {
                        if (targetIndex == itemCount)
                        {
                            return (targetNode.GetTargetName());
                        }
                        
                        itemCount++;
                    }
                }
                catch (Exception ex)
                {
                    // A node that throws is logged and skipped. The loop goes on, and itemCount is
                    // not advanced for that node.
                    Gasket.Bug(ex, 0x8e9544ca);
                }
            }
            
            return ("");
        }

        /// <summary>
        /// Names in Gasket index order, so position i in the list matches target index i.
        /// </summary>
        public static List<string> GetTargetNameList()
        {
            var rtnList = new List<string>();

            for (int i = 0; i < 100; i++)
            {
                string name = "";
                GasketTargetType type = GasketTargetType.GTT_INVALID;

                if (Gasket.GetTarget(i, ref name, ref type) == PASSFAIL.FAIL)
                {
                    break;
                }

                rtnList.Add(name);
            }

            return rtnList;
        }

        /// <summary>
        /// True when the tree holds targets of at least two different families, for example one
        /// eTPU and one MC33816 target. Two targets of the same family give false.
        /// </summary>
        public static bool IsMultiAsymetricTarget()
        {
            IsAnyETpu isAnyETpu;
            IsAnyCpu32 isAnyCpu32;
            IsAnyMc33816 isAnyMc33816;
            IsAnyGtm isAnyGtm;
            int targetTypeCnt;
            IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out targetTypeCnt);

            return targetTypeCnt > 1;
        }

        // Careful.  "Asymmetric" target
        public static void GetTargetTypeCount(out int eTpuCnt, out int sim32Cnt, out int mc33816Cnt, out int GtmCnt, out int typeCnt)
        {
            // All five outputs are set to zero together. Per-family counts count targets, and
            // typeCnt counts families seen at least once. This method reads _projectTreeView
            // without a null check, unlike IsAnyTargetType.
            eTpuCnt = sim32Cnt = mc33816Cnt = GtmCnt = typeCnt = 0;

            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                TargetRootTreeNode targetNode = node as TargetRootTreeNode;
                if (targetNode != null)
                {
                    if (targetNode.NodeType == NodeType.TargetMc33816)
                    {
                        if (mc33816Cnt == 0)
                        {
                            typeCnt++;
                        }
                        mc33816Cnt++;
                    }
                    else if (targetNode.NodeType == NodeType.TargetETpu)
                    {
                        if (eTpuCnt == 0)
                        {
                            typeCnt++;
                        }
                        eTpuCnt++;
                    }
                    else if (targetNode.NodeType == NodeType.TargetSim32)
                    {
                        if (sim32Cnt == 0)
                        {
                            typeCnt++;
                        }
                        sim32Cnt++;
                    }
                    else if (targetNode.NodeType == NodeType.TargetGtm)
                    {
                        if (GtmCnt == 0)
                        {
                            typeCnt++;
                        }
                        GtmCnt++;
                    }
                }
            }
        }

        /// <summary>
        /// Looks the target up in the tree by name, case-insensitively. An unknown name is logged
        /// and treated as not external.
        /// </summary>
        public static bool IsTargetExternalBuild(string targetName)
        {
            TargetRootTreeNode targetNode = FindTargetStructure(targetName);
            if (targetNode != null)
            {
                return targetNode.IsExternalBuild;
            }

            Gasket.Bug("Unable find target from name, IsTargetInternalBuild()");
            return false;
        }

        public static bool IsAnyAnalogSignalTargetType()
        {
            IsAnyETpu isAnyETpu;
            IsAnyCpu32 isAnyCpu32;
            IsAnyMc33816 isAnyMc33816;
            IsAnyGtm isAnyGtm;
            int targetTypeCnt;
            IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out targetTypeCnt);

            // Only an MC33816 target makes this true; the other flags and the count are ignored.
            return isAnyMc33816 == IsAnyMc33816.Yes;
        }

        public static bool IsAnyGtmTarget()
        {
            IsAnyETpu isAnyETpu;
            IsAnyCpu32 isAnyCpu32;
            IsAnyMc33816 isAnyMc33816;
            IsAnyGtm isAnyGtm;
            int targetTypeCnt;
            IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out targetTypeCnt);

            return isAnyGtm == IsAnyGtm.Yes;
        }

        public static bool IsAnyETpuTarget()
        {
            IsAnyETpu isAnyETpu;
            IsAnyCpu32 isAnyCpu32;
            IsAnyMc33816 isAnyMc33816;
            IsAnyGtm isAnyGtm;
            int targetTypeCnt;
            IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out targetTypeCnt);

            return isAnyETpu == IsAnyETpu.Yes;
        }

        /// <summary>
        /// True when any target is an eTPU node that is both an internal build and build-enabled.
        /// The names come from Gasket, and each is resolved to its tree node.
        /// </summary>
        public static bool IsAnyETpuTargetUsingETec()
        {
            foreach (string targetName in GetTargetNameList())
            {
                TargetRootTreeNode targetNode = FindTargetStructure(targetName);
                if (targetNode.NodeType == NodeType.TargetETpu)
                {
                    if(targetNode.IsInternalBuild)
                    {
                        if (targetNode.IsBuildEnabled)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike IsAnyTargetType, this reads the Gasket target list instead of the tree, so it
        /// reflects the loaded build script even before the tree exists. An unrecognised type is
        /// logged and the scan goes on with the next index.
        /// </summary>
        public static void IsAnyTargetTypeFromBuildScript(out IsAnyETpu isAnyETpu, out IsAnyCpu32 isAnyCpu32, out IsAnyMc33816 isAnyMc33816, out IsAnyGtm isAnyGtm)
        {
            isAnyETpu = IsAnyETpu.No;
            isAnyCpu32 = IsAnyCpu32.No;
            isAnyMc33816 = IsAnyMc33816.No;
            isAnyGtm = IsAnyGtm.No;

            // Iterate the targets of the current build script
            for (int tgtIdx = 0; tgtIdx < 100; tgtIdx++)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;

                PASSFAIL res = Gasket.GetTarget(tgtIdx, ref targetName, ref targetType);
                if (res == PASSFAIL.FAIL)
                {
                    break;
                }

                if (targetType == GasketTargetType.GTT_SIM_ETPU)
                {
                    isAnyETpu = IsAnyETpu.Yes;
                }
                else if (targetType == GasketTargetType.GTT_SIM32)
                {
                    isAnyCpu32 = IsAnyCpu32.Yes;
                }
                else if (targetType == GasketTargetType.GTT_MC33816)
                {
                    isAnyMc33816 = IsAnyMc33816.Yes;
                }
                else if (targetType == GasketTargetType.GTT_GTM)
                {
                    isAnyGtm = IsAnyGtm.Yes;
                }
                else
                {
                    Gasket.Bug("Type missing from build script routine");
                }
            }
        }

        public bool GtmClusterChanDisabledInDefine(string targetName)
        {
            bool rtnDisabled = false;

            int cluster, chan;
            // The cluster and channel are parsed out of the target name. A name that doesn't parse
            // leaves the result false, that is, not disabled.
            if (TargetRootTreeNode.GetGtmClusterAndChanFromName(targetName, out cluster, out chan) == PASSFAIL.PASS)
            {
                List<string> list = _globalBuildScriptGtmConfig._strList;
                // A cluster beyond the configured list also counts as not disabled.
                if (list.Count > cluster)
                {
                    // Each list entry is parsed as a hex mask. Bit 8 (0x100) marks the cluster as
                    // used and bit chan marks the channel. For example, "105" is 0x105, with bits
                    // 8, 2 and 0 set: channel 2 is enabled, and channel 1 is disabled because bit
                    // 1 is clear.
                    int mask = System.Convert.ToInt32(list[cluster], 16);
                    bool isClusterUsed = ((mask & 0x100) != 0);
                    bool isChanUsed = ((mask & (1 << chan)) != 0);
                    rtnDisabled = !(isClusterUsed && isChanUsed);
                }
            }

            return rtnDisabled;
        }

        /// <summary>
        /// Case-insensitive match on the target name of top-level TargetRootTreeNode entries. The
        /// first match is returned, or null if none matches. A node whose name lookup throws is
        /// logged and skipped.
        /// </summary>
        public static TargetRootTreeNode FindTargetStructure(string targetName)
        {
            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                try
                {
                    TargetRootTreeNode targetNode = node as TargetRootTreeNode;
                    if (targetNode != null)
                    {
                        string nodeTargetName = targetNode.GetTargetName();
                        if (AshUtil.StrEqualsCaseIgnore(targetName, nodeTargetName))
                        {
                            return targetNode;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Gasket.Bug(ex, 0x7c1fdd17);
                }
            }

            return null;
        }

        /// <summary>
        /// Lower numbers sort first. A folder child outside a reference folder is 1, a vector is 3.
        /// Everything else is 100, including folder children inside a reference folder.
        /// </summary>
        private static int NodeTargetSortPriority(ProjectTreeNode ptn)
        {
            switch (ptn.NodeType)
            {
                case NodeType.Vector:
                    return 3;

                case NodeType.FolderChildFile:
                    if (!ptn.IsReferenceFolderChild)
                    {
                        return 1;
                    }
                    break;
            }

            return 100;
        }

        private static void NodeTargetSortHelper(List<ProjectTreeNode> ptnList)
        {
            if (ptnList == null)
            {
                return;
            }

            // Lists of 0 or 1 entries need no ordering and are left as they are.
            if (ptnList.Count < 2)
            {
                return;
            }

            // Sort order is complex
            ptnList.Sort(delegate(ProjectTreeNode p1, ProjectTreeNode p2)
            {
                // 1) Order by the owning target-build
                string t1 = p1.GetTargetNameFromParentage();
                string t2 = p2.GetTargetNameFromParentage();
                // When the owning target names differ, the first node is placed first whenever t1
                // is a valid string. The second node is placed first when only t2 is valid. The
                // active-target test decides only when neither name is valid.
                if (t1 != t2)
                {
                    if (AshUtil.IsValidStr(t1))
                    {
                        return -1;
                    }

                    if (AshUtil.IsValidStr(t2))
                    {
                        return 1;
                    }

                    if (ProjectFile.GetActiveTargetName() == t1)
                    {
                        return -1;
                    }

                    return 1;
                }

                // 2) Prioritized by node type, if file is in multiple folders
                int n1 = NodeTargetSortPriority(p1);
                // Same owning target: the order follows the priority difference. For example, a
                // FolderChildFile (1) against a Vector (3) gives -2, so the folder child comes
                // first.
                int n2 = NodeTargetSortPriority(p2);
                return n1 - n2;
            });
        }

        // Determine the file type from either name or contents of the file
        public static UniversalFileType GetFileType(FileName fileName)
        {
            // Get the node types associated with the file name
            var nodeList = GetFileNodes(fileName);

            // If the file has been added to the project
            if (nodeList.Count > 0)
            {
                // Picks the preferred node among those holding this exact file. Its type is
                // trusted only when the node sits under a target.
                NodeTargetSortHelper(nodeList);

                ProjectTreeNode node = nodeList[0];
                if (node.GetTargetNameFromParentage() != null)
                {
                    return node.FileType;
                }
            }

            // This is useful for trees that have the same file but different types
            // (ex .fsm with three child nodes or .c with a .h child node)
            var depList = GetNodeDependenciesFromFile(fileName);
            // Falls back to nodes that list this file as a dependency. A .h file found only as a
            // dependency of a .c node is still reported as SourceH, and any other dependency takes
            // the dependent node's type.
            if (depList != null)
            {
                if (depList.Count > 0)
                {
                    NodeTargetSortHelper(depList);

                    // This is a .h, but is a child of a .c.
                    if (depList[0].FileType == UniversalFileType.SourceC)
                    {
                        if (LookupFileInfo.GetFileTypeFromExtension(fileName) == UniversalFileType.SourceH)
                        {
                            return UniversalFileType.SourceH;
                        }
                    }

                    return depList[0].FileType;
                }
            }

            // couldn't find with exact filename, guess with extension
            var rtnType = LookupFileInfo.GetFileTypeFromExtension(fileName);
            // When neither the tree nor the dependencies decide, the extension decides if it maps
            // to a known type.
            if (rtnType != UniversalFileType.Invalid)
            {
                return rtnType;
            }

            // This could return undefined type
            if (nodeList != null)
            {
                // Reached only when the file is in the tree under no target, has no dependents and
                // has an unknown extension; the first sorted node's type is then used.
                // GetFileNodes never returns null, so the null check never fires.
                if (nodeList.Count > 0)
                {
                    return nodeList[0].FileType;
                }
            }

            return UniversalFileType.Invalid;
        }

        // Return all the nodes that are visible in the Project GUI
        public static List<ProjectTreeNode> GetAllVisibleNodes()
        {
            var rtnList = new List<ProjectTreeNode>();
            // Depth-first collection starting from the top-level nodes. The order follows the
            // tree.
            AddVisibleNodes(rtnList, _projectTreeView.Nodes);
            return rtnList;
        }

        // Return a filtered list representing all the visible nodes that contain a file
        public static List<ProjectTreeNode> GetFileNodes(FileName fileName)
        {
            // First get all the visible nodes
            var nodeList = GetAllVisibleNodes();

            // Now filter them down by name
            var rtnList = new List<ProjectTreeNode>();
            // A null or invalid name yields an empty list, never null.
            if (fileName != null && fileName.IsValidName())
            {
                foreach (ProjectTreeNode node in nodeList)
                {
                    string nodeFileNameStr = node.GetFileName();
                    FileName nodeFileName = new FileName(nodeFileNameStr);

                    if (fileName.IsSameName(nodeFileName))
                    {
                        rtnList.Add(node);
                    }
                }
            }

            return rtnList;
        }

        /// <summary>
        /// Nodes whose dependency list holds the changed file. The break keeps each node in the
        /// list at most once, even if the file appears in its dependencies more than once.
        /// </summary>
        public static List<ProjectTreeNode> GetAllDependencyReferencedNodes(FileName changedFile)
        {
            var rtnList = new List<ProjectTreeNode>();

            var nodeList = GetAllVisibleNodes();
            foreach(ProjectTreeNode node in nodeList)
            {
                if (node.DependencyInfoList != null)
                {
                    foreach (DependencyInfo info in node.DependencyInfoList)
                    {
                        if (info.IsSameFileAs(changedFile))
                        {
                            rtnList.Add(node);
                            break;
                        }
                    }
                }
            }

            return rtnList;
        }

        // This is a little bit different, since we are re-using the old file node list
        // and only returning the refreshed nodes that contain the changed file dependencies
        public static List<ProjectTreeNode> GetNodeDependenciesFromFile(FileName changedFile)
        {
            var rtnList = new List<ProjectTreeNode>();

            var nodeList = GetAllVisibleNodes();
            foreach (ProjectTreeNode node in nodeList)
            {
                // The membership test is delegated to DependencyInfo.IsFileAlreadyInList, which is
                // handed each node's DependencyInfoList as is, null included.
                if (DependencyInfo.IsFileAlreadyInList(changedFile, node.DependencyInfoList))
                {
                    rtnList.Add(node);
                }
            }

            return rtnList;
        }

        // This is a filesystem search, only used in file-open operations from various places.
        public static PASSFAIL FindNamedFile(string rawFileNameStr, ref FileName rtnFileName)
        {
            FileName rawFileName = new FileName(rawFileNameStr);
            if (rawFileName.IsEmpty())
            {
                return PASSFAIL.FAIL;
            }
            // Only the file part is compared, so a name given with any directory matches a tree
            // entry with the same file name.
            rawFileName.StripToFile();

            // Matches against file names held by the tree, at two depths. First come the
            // grandchildren of each top-level node, then that node's children themselves. The
            // first match returns its full stored path through rtnFileName.
            foreach (TreeNode nodeA in _projectTreeView.Nodes)
            {
                foreach (TreeNode nodeB in nodeA.Nodes)
                {
                    // First, look at the direct children of targets
                    foreach (TreeNode nodeC in nodeB.Nodes)
                    {
                        ProjectTreeNode node = nodeC as ProjectTreeNode;
                        if (node != null)
                        {
                            FileName nodeFileName = new FileName(node.GetFileName());
                            nodeFileName.StripToFile();

                            if (rawFileName.IsSameName(nodeFileName))
                            {
                                rtnFileName.Open(node.GetFileName());
                                return PASSFAIL.PASS;
                            }
                        }
                    }

                    // second, look the omni-folders (Build/Debug/etc)
                    ProjectTreeNode omniNode = nodeB as ProjectTreeNode;
                    if (omniNode != null)
                    {
                        FileName nodeFileName = new FileName(omniNode.GetFileName());
                        nodeFileName.StripToFile();

                        if (rawFileName.IsSameName(nodeFileName))
                        {
                            rtnFileName.Open(omniNode.GetFileName());
                            return PASSFAIL.PASS;
                        }
                    }
                }
            }

            return PASSFAIL.FAIL;
        }

        /// <summary>
        /// Same as GetFileNodes, minus nodes whose IsReferenceFolderChild is set.
        /// </summary>
        public static List<ProjectTreeNode> GetNonReferenceFolderFileNodes(FileName fileName)
        {
            var nodeList = GetFileNodes(fileName);

            // Now exclude the special reference folder children
            var rtnList = new List<ProjectTreeNode>();
            foreach (ProjectTreeNode node in nodeList)
            {
                if (!node.IsReferenceFolderChild)
                {
                    rtnList.Add(node);
                }
            }

            return rtnList;
        }

        /// <summary>
        /// Target names are compared with ==, so the case must match exactly. If several nodes of
        /// one target hold the file, an error is logged and the last one found is returned.
        /// </summary>
        public static ProjectTreeNode GetTargetFileNode(string targetName, FileName fileName)
        {
            ProjectTreeNode foundNode = null;

            var nodeList = GetAllVisibleNodes();
            foreach (ProjectTreeNode node in nodeList)
            {
                if (node.GetTargetNameFromParentage() == targetName)
                {
                    string nodeFileNameStr = node.GetFileName();
                    FileName nodeFileName = new FileName(nodeFileNameStr);

                    if (fileName.IsSameName(nodeFileName))
                    {
                        if (foundNode != null)
                        {
                            Gasket.Error("Multiple target nodes have the same filename");
                        }

                        foundNode = node;
                    }
                }
            }

            return foundNode;
        }

        /// <summary>
        /// Never asks the user. It only checks whether the stored name for that file type is valid.
        /// </summary>
        public static bool IsFileNameValid(string targetName, UniversalFileType fileType)
        {
            FileName result = GetFileName(targetName, fileType, false);
            return (result.IsValidName());
        }

        /// <summary>
        /// Only primary-script, startup-script and vector types map to a target node. Any other
        /// type, or an unknown target, returns an empty FileName.
        /// </summary>
        public static FileName GetFileName(string targetName, UniversalFileType fileType, bool isQueryUserIfInvalid)
        {
            FileName rtnFileName = new FileName();

            TargetRootTreeNode targetNode = FindTargetStructure(targetName);
            if (targetNode != null)
            {
                TargetFileTreeNode fileNode = null;

                if (LookupFileInfo.IsPrimaryScriptFile(fileType))
                {
                    fileNode = targetNode._primaryScriptTreeNode;
                }
                else if (LookupFileInfo.IsStartupScriptFile(fileType))
                {
                    fileNode = targetNode._startupScriptTreeNode;
                }
                else if (LookupFileInfo.IsVectorFile(fileType))
                {
                    fileNode = targetNode._vectorTreeNode;
                }

                if(fileNode != null)
                {
                    rtnFileName.Open(fileNode.GetFileName());
                    // When asking is allowed and the stored file doesn't exist, the user is shown
                    // the file dialog. The name is then read again from the node, which the dialog
                    // may have changed.
                    if (!rtnFileName.IsExist & isQueryUserIfInvalid)
                    {
                        MainForm.OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);

                        rtnFileName.Open(fileNode.GetFileName()); // refresh node
                    }
                }
            }

            return rtnFileName;
        }

        /// <summary>
        /// Recursive search through a folder and all its descendants for a node holding the same
        /// file name.
        /// </summary>
        private bool IsFileInFolder(FileName fileName, TreeNodeCollection folderNodes)
        {
            foreach (ProjectTreeNode node in folderNodes)
            {
                string nodeFileNameStr = node.GetFileName();
                FileName nodeFileName = new FileName(nodeFileNameStr);

                if (nodeFileName.IsSameName(fileName))
                {
                    return true;
                }
                if (IsFileInFolder(fileName, node.Nodes))
                {
                    return true;
                }
            }

            return false;
        }

        public static List<FileName> GetLoadedSourceFileListFromGasket(string targetStr)
        {
            var rtnList = new List<FileName>();

            // Probes Gasket's source-file list by index until GetName fails, capped at 100. Names
            // without a full path are logged and skipped, so list positions can differ from Gasket
            // indices.
            for (int i = 0; i < 100; i++)
            {
                string value = "";
                PASSFAIL res = Gasket.DoFile(targetStr, ref value, GasketFileType.GFT_Source, GasketFileAction.GFA_GetName, i);
                if (res == PASSFAIL.FAIL)
                {
                    break;
                }

                FileName valueFileName = new FileName(value);
                if (!valueFileName.IsFullPathIncluded())
                {
                    Gasket.Bug("File name missing fully qualified path");
                    continue;
                }

                rtnList.Add(valueFileName);
            }

            return rtnList;
        }

        /// <summary>
        /// Counts only direct children of the build folder that are code or reference file nodes.
        /// Nested nodes and other node kinds are not counted.
        /// </summary>
        public static int GetSourceFileCount(TargetRootTreeNode targetNode)
        {
            int rtnCnt = 0;

            foreach (TreeNode node in targetNode._folderBuild.Nodes)
            {
                CodeOrRefFileTreeNode srcNode = node as CodeOrRefFileTreeNode;
                if (srcNode != null)
                {
                    rtnCnt++;
                }
            }

            return rtnCnt;
        }

        public static List<ProjectTreeNode> GetStateMachineNodes(FileName fileName)
        {
            List<ProjectTreeNode> rtnList = new List<ProjectTreeNode>();

            // Searches the whole tree from the top-level nodes.
            AddStateMachineNodes(rtnList, fileName, _projectTreeView.Nodes);

            return rtnList;
        }

        /// <summary>
        /// Counts state-machine nodes among the direct children of each target's build folder. Zero
        /// when the tree does not exist.
        /// </summary>
        public static int GetStateMachineCount()
        {
            int rtnCount = 0;

            if (_projectTreeView == null)
            {
                return 0;
            }

            foreach (TreeNode targetNode in _projectTreeView.Nodes)
            {
                TargetRootTreeNode trNode = targetNode as TargetRootTreeNode;
                if (trNode != null)
                {
                    foreach (TreeNode sfNode in trNode._folderBuild.Nodes)
                    {
                        ProjectTreeNode ptNode = sfNode as ProjectTreeNode;
                        if (ptNode != null)
                        {
                            if (ptNode.IsAnyStateMachine)
                            {
                                rtnCount++;
                            }
                        }
                    }
                }
            }

            return rtnCount;
        }

        /// <summary>
        /// Counts targets whose primary script node holds a non-empty file name. True only for two
        /// or more such targets.
        /// </summary>
        public static bool IsMultipleTargetsWithPrimaryScriptFiles()
        {
            int fileCnt = 0;

            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                TargetRootTreeNode targetRootNode = node as TargetRootTreeNode;
                if (targetRootNode != null)
                {
                    if (AshUtil.IsValidStr(targetRootNode._primaryScriptTreeNode.GetFileName()))
                    {
                        fileCnt++;
                    }
                }
            }

            return fileCnt > 1;
        }

        /// <summary>
        /// Defaults to the active target with FAIL. When several targets use the same primary
        /// script, the active one is preferred; otherwise the last match wins. For example, with
        /// targets A, B and C all using the script: if B is active the loop stops at B, and if no
        /// match is active the result is C.
        /// </summary>
        public static PASSFAIL FindScriptFilesTarget(FileName scriptFileName, out string targetName)
        {
            List<string> targetNameList = ProjectFile.GetTargetNameList();

            string activeTargetName = GetActiveTargetStr();
            targetName = activeTargetName;

            PASSFAIL rtnFlag = PASSFAIL.FAIL;

            foreach (string nameTemp in targetNameList)
            {
                FileName scriptName = GetPrimaryScriptFileName(nameTemp, false);
                if (scriptName.IsSameName(scriptFileName))
                {
                    targetName = nameTemp;

                    // Short cut evaluation
                    rtnFlag = PASSFAIL.PASS;
                    if (AshUtil.StrEqualsCaseIgnore(nameTemp, activeTargetName))
                    {
                        break;
                    }
                }
            }

            return rtnFlag;
        }

        /// <summary>
        /// Resolves the target's Gasket type, maps it to its primary script file type and then uses
        /// the same node lookup as GetFileName.
        /// </summary>
        public static FileName GetPrimaryScriptFileName(string targetName, bool isQueryUserIfInvalid)
        {
            GasketTargetType targetType = GetTargetTypeFromName(targetName);

            UniversalFileType fileType = LookupTargetInfo.GetPrimaryScriptFileType(targetType);

            return GetFileName(targetName, fileType, isQueryUserIfInvalid);
        }

        public static FileName GetVectorFileName(string targetName, bool isQueryUserIfInvalid)
        {
            return GetFileName(targetName, UniversalFileType.Vector, isQueryUserIfInvalid);
        }

        public static bool IsAnyExternalBuilds()
        {
            // True when at least one target is an external build.
            return GetExternalBuildExeNameList().Count >= 1;
        }

        /// <summary>
        /// Yields the target nodes themselves, not exe names: every top-level target whose
        /// IsInternalBuild is false.
        /// </summary>
        public static List<TargetRootTreeNode> GetExternalBuildExeNameList()
        {
            var exeList = new List<TargetRootTreeNode>();

            foreach (TreeNode node in _projectTreeView.Nodes)
            {
                TargetRootTreeNode targetNode = node as TargetRootTreeNode;
                if(targetNode != null)
                {
                    if(!targetNode.IsInternalBuild)
                    {
                        exeList.Add(targetNode);
                    }
                }
            }

            return exeList;
        }

        /// <summary>
        /// Recursion stops at any node that is not a ProjectTreeNode, so nothing below such a node
        /// is collected.
        /// </summary>
        private static void AddVisibleNodes(List<ProjectTreeNode> list, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                ProjectTreeNode projectNode = node as ProjectTreeNode;
                if (projectNode != null)
                {
                    list.Add(projectNode);
                    AddVisibleNodes(list, node.Nodes);
                }
            }
        }

        /// <summary>
        /// Collects the state-machine roots (source or XML) whose file matches the query once the
        /// node's name is given the query's extension. For example, a query for "motor.h" matches a
        /// node for "motor.fsm", because only the base path has to agree. The search goes on into
        /// every ProjectTreeNode's children.
        /// </summary>
        private static void AddStateMachineNodes(List<ProjectTreeNode> list, FileName fileName, TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node as ProjectTreeNode != null)
                {
                    // This is the .fsm or .fsx root, must be exactly a CodeReference file, not ETPU or Verify
                    CodeOrRefFileTreeNode codeFileNode = node as CodeOrRefFileTreeNode;
                    if (codeFileNode != null)
                    {
                        if (codeFileNode.IsStateMachineSource || codeFileNode.IsStateMachineXml)
                        {
                            FileName nodeFileName = new FileName(codeFileNode.GetFileName());
                            nodeFileName.MakeNewExtension(nodeFileName, fileName.Extension);

                            if (fileName.IsSameName(nodeFileName))
                            {
                                list.Add(codeFileNode as ProjectTreeNode);
                            }
                        }
                    }

                    AddStateMachineNodes(list, fileName, node.Nodes);
                }
            }
        }

        /// <summary>
        /// Debounced request. Each call restarts the timer's countdown, so a burst of calls is
        /// handled only once the calls stop for a full timer interval. A target already queued is
        /// not added again.
        /// </summary>
        public void UpdateTargetCodeReferences(string targetName)
        {
            _updateTargetListTimer.Stop(); // cancel timeout
            _updateTargetListTimer.Start(); // reset count down

            if (!_updateTargetList.Contains(targetName))
            {
                _updateTargetList.Add(targetName);
            }
        }

        /// <summary>
        /// Runs on the UI thread when the debounce timer fires. The loop hands over at most one
        /// target per pass: setting _codeReferenceThreadActive ends the loop, and the restarted
        /// timer brings the next target on a later tick. The loop also stops on shutdown or when
        /// the main form has no handle.
        /// </summary>
        private void UpdateTargetListTimer_Tick(object sender, EventArgs e)
        {
            MasterLog.Delta(LogType.CodeRefs, "START CodeRef UpdateTargetListTimer_Tick");

            if (_codeReferenceTimerHandlerActive)
            {
                return;
            }
            _codeReferenceTimerHandlerActive = true;

            while (!_codeReferenceThreadActive && !_codeReferenceShutdown && MainForm.Form.IsHandleCreated)
            {
                // The timer is stopped first. If the queue turns out empty, or the last queued
                // target is missing, the loop leaves with the timer stopped and nothing pending.
                _updateTargetListTimer.Stop();
                if (_updateTargetList.Count == 0)
                {
                    break;
                }

                // Lazy create thread
                if (_codeReferenceThread == null)
                {
                    // The worker is created only once and reused for every later target.
                    _codeReferenceThread = AshUtil.CreateNewThread(UpdateAllCodeReferencesForTarget, "Code Reference Thread");
                }

                // Export the next target in the queue
                string targetName = _updateTargetList[0];
                // Removed before lookup, so a target that no longer exists is dropped rather than
                // retried.
                _updateTargetList.RemoveAt(0);

                _codeReferenceNodeList = new List<ProjectTreeNode>();

                // Grab all the definitions and scripts
                TargetRootTreeNode targetNode = FindTargetStructure(targetName);
                // An unknown target is skipped and the loop tries the next queued name.
                if (targetNode == null)
                {
                    continue;
                }
                _codeReferenceNodeList.Add(targetNode);

                TreeNodeCollection sourceFileList;
                // Internal builds take their sources from the build folder, external builds from
                // the exe node's children.
                if (targetNode.IsInternalBuild)
                {
                    sourceFileList = targetNode._folderBuild.Nodes;
                }
                else
                {
                    sourceFileList = targetNode._exeTreeNode.Nodes;
                }

                if(sourceFileList != null)
                {
                    foreach (TreeNode ex in sourceFileList)
                    {
                        CodeOrRefFileTreeNode ce = ex as CodeOrRefFileTreeNode;
                        if (ce != null)
                        {
                            if (ce.IsAnyStateMachine)
                            {
                                // Not clear why this works, but apparently individual SM/SX files are not child nodes.
                                CodeOrRefFileTreeNode child = ce.Nodes[0] as CodeOrRefFileTreeNode;
                                // For a state-machine node only its first child is queued, never
                                // the state-machine node itself.
                                if (child != null)
                                {
                                    _codeReferenceNodeList.Add(child);
                                }
                            }
                            else
                            {
                                _codeReferenceNodeList.Add(ce);
                            }
                        }

                        // External build source nodes are queued directly. This check is separate
                        // from the one above, so a node matching both types would be queued twice.
                        ExternalBuildSourceFileNode ep = ex as ExternalBuildSourceFileNode;
                        if (ep != null)
                        {
                            _codeReferenceNodeList.Add(ep);
                        }
                    }
                }

                // Always add scripts for both integrated and external targets.
                if (targetNode._primaryScriptTreeNode != null)
                {
                    // A script node is queued only when it holds a valid file name, and this
                    // applies to both internal and external targets.
                    if (targetNode._primaryScriptTreeNode.IsFileNameValid())
                    {
                        _codeReferenceNodeList.Add(targetNode._primaryScriptTreeNode);
                    }
                }
                if (targetNode._startupScriptTreeNode != null)
                {
                    if (targetNode._startupScriptTreeNode.IsFileNameValid())
                    {
                        _codeReferenceNodeList.Add(targetNode._startupScriptTreeNode);
                    }
                }

                // Also add vector file
                if (targetNode._vectorTreeNode != null)
                {
                    // The vector file is queued only when its node holds a valid file name.
                    if (targetNode._vectorTreeNode.IsFileNameValid())
                    {
                        _codeReferenceNodeList.Add(targetNode._vectorTreeNode);
                    }
                }

                // Get decent tool dir too
                _projectEtecCcToolPath = GetToolDir(targetNode, BuildTool.ETEC_CC);

                // Break out if requested
                if (_codeReferenceShutdown)
                {
                    // Checked after the list is built so that shutdown never wakes the worker with
                    // a new target. The thread-active flag stays clear in that case.
                    break;
                }

                // Let it loose
                _codeReferenceThreadActive = true;
                // The node list and tool path are assigned before the flag and the event, so they
                // are ready when the worker wakes. The timer is then restarted so that later queue
                // entries are picked up.
                _codeReferenceEvent.Set();

                // Restart the timer
                _updateTargetListTimer.Start();
            }

            // Cleared on every exit except the early return, so the next tick can run again.
            _codeReferenceTimerHandlerActive = false;

            MasterLog.Delta(LogType.CodeRefs, "END   CodeRef UpdateTargetListTimer_Tick");
        }

        /// <summary>
        /// Stops new handovers, raises the shutdown flag and then signals the event so that a
        /// worker waiting on it wakes and can see the flag. It then blocks the caller until the
        /// worker thread ends. The flag is set before the signal so the worker cannot wake without
        /// seeing it.
        /// </summary>
        public void ShutdownCodeReference()
        {
            MasterLog.Delta(LogType.CodeRefs, "START CodeRef ShutdownCodeReference();");

            _updateTargetListTimer.Stop();
            _codeReferenceShutdown = true;
            _codeReferenceEvent.Set();
            if (_codeReferenceThread != null)
            {
                if (_codeReferenceThread.IsAlive)
                {
                    _codeReferenceThread.Join();
                }
            }

            MasterLog.Delta(LogType.CodeRefs, "END   CodeRef ShutdownCodeReference();");
        }

        /// <summary>
        /// Public display texts. Any code comparing against them matches only this exact wording.
        /// </summary>
        public const string DO_NOT_USE_STR = "Do not use";
        public const string NO_BUILD_OPTIONS_AVAILABLE = "<No Build Options Available>";
        public const string NO_BUILD_OPTIONS_SELECTED = "<None>";

        private static bool _stopBuildFlag;

        #region Drag and Drop

        private ProjectTreeNode _dragNode;

        #endregion

        #region UI stuff

        private int _lastActiveTargetIndex; // for retaining the selected index whenever file menu is re-opened
        private bool _treeDoubleClick; // allow some node selection (.elf) to be a true double-click if required
        private bool _allowCmdLineOverride; // allow the command line to override disabled verify files

        public bool _didCmdLineOverride;

        #endregion
    }
}

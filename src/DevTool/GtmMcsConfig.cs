/*
 * Lets the user edit, for one timer module, the register definition file, the code and data RAM
 * size, and one enablement word per cluster, whose bits 0 to 7 enable the eight MCS channels and
 * whose bit 8 enables the cluster. Initialize must be called first. It keeps the originals for
 * change detection, repairs the inputs through ForceValid, fills the RAM and file lists, and then
 * builds the cluster list, channel list and tree from the enablement strings. The working state is
 * held in _changedChannelStatesList as one integer per cluster. The check box handlers edit it,
 * UpdateTreeView mirrors it in the tree, and GetStringList turns it back into hex strings for
 * GetConfig, IsGtmConfigChanged and IsAnyMcsEnabled. Edits are reported to the owner through
 * McsChanConfigChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// This class provides the GUI for the user to specify the following for each GTM that was flagged with isMcsAccessAllowed:
    ///      GTM Register Definitions: On a per GTM basis, allows user to select a specific GTM revision by selecting the GTM Register Definition file.
    ///      GTM MCS RAM Size: On a per GTM basis, allows user to select the size of the MCS code and data memory.
    ///      Cluster Enablement: On a per GTM basis, allows user to enable/disable MCS in each cluster.
    ///      Channel Evablement: On a per GTM basis, allows user to enable/disable each MCS channel within each cluster that has been enabled.
    /// </summary>
    public partial class GtmMcsConfig : UserControl
    {
        public const int GTM_RAM_SIZE_RENESAS_IP_353 = 0x3000; // GTM code and data RAM size in Renesas IP 353, size must be a multiple of 1024.
        public const string GTM_RENESAS_IP_353_FILE = "zzz_renesasIp305MemMap.GtmRegDef";
        public const string GTM_CHANNEL3_ENABLEMENT = "0x108";

        /// <summary>
        /// The value 0x108 sets bit 8 (cluster enabled) and bit 3 (channel 3), so cluster 0 starts
        /// with exactly one channel running.
        /// </summary>
        public const string GTM_DEFAULT_CLUSTER0_CHANNEL_ENABLEMENT = "0x108";
        /// <summary>
        /// No cluster bit and no channel bits, so the cluster and all of its channels start
        /// disabled.
        /// </summary>
        public const string GTM_DEFAULT_NON_CLUSTER0_CHANNEL_ENABLEMENT = "0x000";
        public const int GTM_RAM_SIZE_MIN = 0x1800; // 0x1800 = 6x1024
        public const int GTM_RAM_SIZE_DEFAULT = 0x3000; // Defaulting to 12K value for 'Renesas IP-353'.
        public const int GTM_RAM_SIZE_MAX = 0x8000; // pessimistically 0x8000 = 32x1024.
        /// <summary>
        /// With these limits the range loops produce 27 sizes: (0x8000 - 0x1800) / 0x400 = 26
        /// steps, plus the minimum.
        /// </summary>
        public const int GTM_RAM_SIZE_STEP = 0x0400; // Renesas IP-353 allows between 6k - 32k in 1k increments.
        public const string GTM_DEFAULT_REG_DEF_FILE = "zzz_renesasIp305MemMap.GtmRegDef";
        /// <summary>
        /// The eight channels map to the low eight bits of an enablement value, which is why
        /// channel values are masked with 0xff.
        /// </summary>
        public const int GTM_MCS_CHANNELS_PER_CLUSTER = 8; // corresponds to GTM_MCS_CH_PER_MCS
        public const int GTM_DEFAULT_MAX_CHANNEL_COUNT = 7;
        public const int GTM_MAX_CLUSTERS = 10; // corresponds to GTM_MAX_NUM_MCS
        /// <summary>
        /// Fallback cluster count, used when no register definition file is selected or the file
        /// reports no usable cluster count.
        /// </summary>
        public const int GTM_DEFAULT_CLUSTER_COUNT = 7;
        public const int GTM_DEFAULT_RAM_SIZE = GTM_RAM_SIZE_DEFAULT; // See GTM_RAM_SIZE_DEFAULT
        /// <summary>
        /// This is static, so every instance of this control shares the last selected cluster
        /// index, and it survives rebuilding the lists. It is reused only while it is still in
        /// range.
        /// </summary>
        static int _lastSelectedCluster = 0;
        private int _originalGtmRamSize;
        /// <summary>
        /// Built from the incoming name before ForceValid runs, so a file that was replaced by the
        /// default shows up as a change.
        /// </summary>
        private FileName _originalGtmRegDefFile;
        /// <summary>
        /// Assigned the caller's list itself, so any padding that ForceValid then adds to that list
        /// is part of what IsGtmConfigChanged compares against.
        /// </summary>
        private List<string> _originalStatesList = new List<string>();
        /// <summary>
        /// Working enablement indexed by cluster number, where bits 0 to 7 are channels and bit 8
        /// is the cluster enable. InitializeClustersAndChannels fills it and the check box handlers
        /// edit it.
        /// </summary>
        private List<int> _changedChannelStatesList = new List<int>();
        /// <summary>
        /// True while Initialize fills the file list, so selecting a file there does not make
        /// GtmFileListBox_SelectedIndexChanged rebuild the clusters before the enablement list is
        /// ready.
        /// </summary>
        private bool _inInit = false;
        /// <summary>
        /// Combo box item for one RAM size. GetConfig and the preset handler read the integer size
        /// back from _ramSize.
        /// </summary>
        private class RamSizeItem
        {
            public int _ramSize;

            public RamSizeItem(int ramSize)
            {
                this._ramSize = ramSize;
            }

            public override string ToString()
            {
                // Shows the size as four hex digits and whole kilobytes. For example, 0x1800 gives
                // "0x1800  (6k)", and 0x3000 gives "0x3000  (12k)" followed by the preset marker
                // because it equals the preset size.
                return "0x" + this._ramSize.ToString("X4") + "  (" + (this._ramSize / GTM_RAM_SIZE_STEP).ToString() + "k)" + ((this._ramSize == GTM_RAM_SIZE_RENESAS_IP_353) ? " Default Renesas IP 153" : "");
            }
        }

        /// <summary>
        /// File list item that pairs a register definition file with the cluster count read from
        /// it. GetMaxClusterCount uses that count to size the cluster list.
        /// </summary>
        private class GtmRegDefFileItem
        {
            public FileName _fileName;
            public int _numClusters;

            public GtmRegDefFileItem(string fileNameStr, int numClusters)
            {
                this._fileName = new FileName(fileNameStr);
                this._numClusters = numClusters;
            }
            public override string ToString()
            {
                return this._fileName.PrettySmallName;
            }
        }
        /// <summary>
        /// When purgeExcess is Yes and the list contains more items then supported by the GTM Regéister definition file.
        /// </summary>
        public enum PurgeExcess { Yes, No }

        /// <summary>
        /// Constructor.
        /// </summary>
        public GtmMcsConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This gets called when the user has made changes to the GTM MCS configuration.
        /// </summary>
        public event EventHandler McsChanConfigChanged;

        #region Methods
        /// <summary>
        /// Initializes the forms controls and the GTM MCS configuration.
        /// </summary>
        /// <param name="gtmRegDefFile">Specifies the selected GTM Register Definition File for this GTM.</param>
        /// <param name="clusterChannelEnablementList">Specifies the 'MCS_channel_enablement' for each cluster.</param>
        /// <param name="gtmRamSize">Specifies the GTM code and data RAM size.</param>
        public void Initialize(FileName gtmRegDefFile, List<string> clusterChannelEnablementList, int gtmRamSize)
        {
            // Set before any list is filled, so the file selection that AddGtmRegDefFile makes
            // below is ignored by the list's change handler.
            _inInit = true;
            this._originalGtmRamSize = gtmRamSize;
            this._originalGtmRegDefFile = new FileName(gtmRegDefFile.Read());
            this._originalStatesList = clusterChannelEnablementList;

            // ForceValid checks and also fixes the existing configuration.
            string errorStr;
            // ForceValid repairs the arguments in place. A FAIL only means something was repaired:
            // its messages go to Gasket.Bug and initialization goes on with the repaired values.
            if (this.ForceValid(ref gtmRegDefFile, ref clusterChannelEnablementList, ref gtmRamSize, out errorStr) != PASSFAIL.PASS)
            {
                Gasket.Bug(errorStr);
            }

            this.ExplanationTextBox.Text = "The GTM has many Clusters.  Within each cluster there is a Multi Channel Sequencer (MCS).  Additionally, pipelining allows each MCS to act as up to eight independent processing Channels. Simulation speed improves when unused MCS channels are disabled. " + System.Environment.NewLine + System.Environment.NewLine +
                "All MCS Channel processing within a Cluster can be enabled/disabled within the 'Cluster Enablement' (above). " + System.Environment.NewLine + System.Environment.NewLine +
                "Invididual Channels within each enabled Cluster can be enabled/disabled within 'Channel Enablement' (above).";

            this.ramSizeComboBox.Items.Clear();
            // After ForceValid the size is always one of these steps, so exactly one item ends up
            // selected.
            for (int i = GTM_RAM_SIZE_MIN; i <= GTM_RAM_SIZE_MAX; i += GTM_RAM_SIZE_STEP)
            {
                int index = this.ramSizeComboBox.Items.Add(new RamSizeItem(i));
                if (gtmRamSize == i)
                {
                    this.ramSizeComboBox.SelectedIndex = index;
                }
            }

            this.gtmFileListBox.Items.Clear();
            // Every register definition file in the build scripts folder is listed without being
            // selected. AddGtmRegDefFile skips any file whose info cannot be read.
            System.IO.DirectoryInfo directory = new System.IO.DirectoryInfo(FileName.BuildScriptsDir.Read());
            foreach (System.IO.FileInfo file in directory.GetFiles("*.GtmRegDef"))
            {
                FileName f = new FileName(file.FullName);
                this.AddGtmRegDefFile(f, IsSelect.No);
            }

            // AddGtmRegDefFile needs a full path, so a bare name is placed in the build scripts
            // folder before the file is added or found again in the list.
            if (!gtmRegDefFile.IsFullPathIncluded())
            {
                gtmRegDefFile.MakeNewFilename(FileName.BuildScriptsDir, gtmRegDefFile.Name);
            }
            this.AddGtmRegDefFile(gtmRegDefFile, IsSelect.Yes);
            // Cleared before the clusters are built. When the last selected cluster is in range,
            // the selection made in InitializeClustersAndChannels runs the cluster handler, which
            // fills the channel list and tree and raises McsChanConfigChanged.
            _inInit = false;
            this.InitializeClustersAndChannels(clusterChannelEnablementList);
        }
        /// <summary>
        /// Returns true when the GTM configuration, including the MCS Channel Enablement and GTM File Name has changed.
        /// </summary>
        public bool IsGtmConfigChanged()
        {
            bool isChanged = false;
            FileName gtmRegDefFile;
            List<string> channelEnablementList;
            int ramSize;
            this.GetConfig(out gtmRegDefFile, out channelEnablementList, out ramSize);
            if (!(gtmRegDefFile.IsSameName(this._originalGtmRegDefFile)))
            {
                isChanged = true;
            }

            // The current list is cut to the selected file's cluster count, so a file with a
            // different count than the original list counts as a change.
            int currentCount = channelEnablementList.Count;
            int originalCount = this._originalStatesList.Count;
            if (currentCount != originalCount)
            {
                isChanged = true;
            }
            else
            {
                // Entries are compared as plain text. The current strings use the format of
                // GetStringList, which is "0x" followed by at least two hex digits.
                for (int i = 0; i < currentCount; i++)
                {
                    if (channelEnablementList[i] != this._originalStatesList[i])
                    {
                        isChanged = true;
                    }
                }
            }
            return isChanged;
        }
        /// <summary>
        /// This gets the users current configuration.
        /// </summary>
        /// <param name="gtmRegDefFileName"></param>
        /// <param name="channelEnablementList"></param>
        /// <param name="ramSize"></param>
        public void GetConfig(out FileName gtmRegDefFileName, out List<string> channelEnablementList, out int ramSize)
        {
            // Requires a selected file. With none, the as cast yields null and reading _fileName
            // throws.
            GtmRegDefFileItem gtmRegDefFileItem = (this.gtmFileListBox.SelectedItem as GtmRegDefFileItem);
            gtmRegDefFileName = gtmRegDefFileItem._fileName;
            channelEnablementList = this.GetStringList(PurgeExcess.Yes);

            // Falls back to the default size when no combo item is selected, for example when text
            // was typed into the combo box instead of picked.
            ramSize = GTM_RAM_SIZE_DEFAULT;
            RamSizeItem ramSizeItem = (this.ramSizeComboBox.SelectedItem as RamSizeItem);
            if (ramSizeItem != null)
            {
                ramSize = ramSizeItem._ramSize;
            }
        }

        /// <summary>
        /// Returns true when at least one MCS is enabled for this GTM.
        /// </summary>
        public bool IsAnyMcsEnabled()
        {
            bool isAnyMcsEnabled = false;
            List<string> stringList = this.GetStringList(PurgeExcess.Yes);
            for (int i = 0, count = stringList.Count; i < count; i++) // for each cluster
            {
                int rawEnablementVal, chanEnablementVal;
                bool isClusterEnabled;
                this.GetClusterAndChannelEnablement(stringList, i, out rawEnablementVal, out isClusterEnabled, out chanEnablementVal);
                // A cluster counts only when bit 8 is set and at least one of bits 0 to 7 is set.
                // For example, "0x108" qualifies, while "0x08" (channel kept but cluster
                // unchecked) and "0x100" do not.
                if (isClusterEnabled && (chanEnablementVal != 0))
                {
                    isAnyMcsEnabled = true;
                }
            }
            return isAnyMcsEnabled;
        }

        // ForceValid() is called by Initialize().
        // The intent of this method is to ensure that all data is valid. 
        private PASSFAIL ForceValid(ref FileName gtmRegDefFile, ref List<string> clusterChannelEnablementList, ref int actualRamSize, out string errorStr)
        {
            errorStr = "";
            // Repairs run in this order: name, existence, cluster count, padding, at least one
            // channel, RAM size. Each repair except the cluster count adds a message to errorStr.
            if (!gtmRegDefFile.IsValidName())
            {
                gtmRegDefFile.Open(GTM_RENESAS_IP_353_FILE);
                errorStr += "The GTM Register Definition file was invalid. The default file will be used instead. " + System.Environment.NewLine + System.Environment.NewLine;
            }

            if (!(ProjectFile.MakeFullyQualifiedBuildScriptFileName(gtmRegDefFile.Read()).IsExist))
            {
                errorStr += "The GTM Register Definition file does not exist. The default file will be used instead. " + System.Environment.NewLine + System.Environment.NewLine;
                gtmRegDefFile.Open(GTM_RENESAS_IP_353_FILE);
            }

            int numClusters; // Get num clusters from specified gtmRegDefFile, if present.
            PASSFAIL passFail = Gasket.GetGtmRegDefFileInfo(ProjectFile.MakeFullyQualifiedBuildScriptFileName(gtmRegDefFile.Read()), out numClusters);
            // No message is added here, so a file without a usable cluster count silently falls
            // back to 7 clusters.
            if ((passFail != PASSFAIL.PASS) || (numClusters <= 0)) // Not present, use default of 7.
            {
                numClusters = GTM_DEFAULT_CLUSTER_COUNT;
            }

            // Pads but never trims. An empty list with 7 clusters becomes "0x108" followed by six
            // "0x000". A list that already has 3 entries gets four "0x000" and keeps its own first
            // entry.
            while (clusterChannelEnablementList.Count < numClusters)
            {
                if (clusterChannelEnablementList.Count == 0)
                {
                    clusterChannelEnablementList.Add(GTM_DEFAULT_CLUSTER0_CHANNEL_ENABLEMENT);
                }
                else
                {
                    clusterChannelEnablementList.Add(GTM_DEFAULT_NON_CLUSTER0_CHANNEL_ENABLEMENT);
                }
            }

            int enabledClusterCount, enabledChannelCount;
            GetClusterAndChannelCount(clusterChannelEnablementList, out enabledClusterCount, out enabledChannelCount);
            // Only channels in enabled clusters count. A list of "0x0FF" entries (channel bits
            // set, cluster bits clear) therefore also counts as zero, and cluster 0 is overwritten
            // with "0x108".
            if (enabledChannelCount <= 0)
            {
                clusterChannelEnablementList[0] = GTM_DEFAULT_CLUSTER0_CHANNEL_ENABLEMENT;
                errorStr += "Not a single channel in any cluster was enabled. One channel is enabled. " + System.Environment.NewLine + System.Environment.NewLine;
            }

            bool isActualRamSizeSupported = false;
            // Only exact steps from 0x1800 to 0x8000 are accepted. For example, 0x3000 passes,
            // while 0x3100 or 0x1400 is replaced by 0x3000.
            for (int i = GTM_RAM_SIZE_MIN; i <= GTM_RAM_SIZE_MAX; i += GTM_RAM_SIZE_STEP)
            {
                if (actualRamSize == i)
                {
                    isActualRamSizeSupported = true;
                }
            }
            if (!(isActualRamSizeSupported))
            {
                errorStr += "The specified GTM Code and Data RAM size is invalid. The default RAM size will be used instead. " + System.Environment.NewLine + System.Environment.NewLine;
                actualRamSize = GTM_RAM_SIZE_DEFAULT;
            }

            // Trim removes the trailing newlines. Any text left means something was repaired,
            // which returns FAIL even though the ref arguments are now usable.
            errorStr = errorStr.Trim();
            if (errorStr.Length != 0)
            {
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }
        /// <summary>
        /// Counts the channels whose bit is set inside clusters that have bit 8 set, and the
        /// clusters that have at least one such channel. For example, "0x108" and "0x0FF" give 1
        /// cluster and 1 channel, because the second entry lacks bit 8. Convert.ToInt32 with base
        /// 16 accepts the "0x" prefix, and an entry that is not hex throws here.
        /// </summary>
        public static void GetClusterAndChannelCount(List<string> clusterChannelEnablementList, out int clusterCnt, out int channelCnt)
        {
            clusterCnt = channelCnt = 0;
            foreach (string chanEnableStr in clusterChannelEnablementList)
            {
                int enablementValue = Convert.ToInt32(chanEnableStr, 16);
                bool isClusterEnabled = ((enablementValue & 0x0100) != 0);
                bool isAtLeastOneChanEnabled = false;
                for (int i = 0; i < GTM_MCS_CHANNELS_PER_CLUSTER; i++)
                {
                    if ((((1 << i) & enablementValue) != 0) && isClusterEnabled)
                    {
                        isAtLeastOneChanEnabled = true;
                        channelCnt++;
                    }
                }
                if (isAtLeastOneChanEnabled && isClusterEnabled)
                {
                    clusterCnt++;
                }
            }
        }
        /// <summary>
        /// Rebuilds the cluster list, the tree roots and the working state from the strings, for as
        /// many clusters as the selected file supports. Entries past that count are dropped, and
        /// missing ones become zero (cluster off, no channels). The roots start without channel
        /// nodes, which UpdateTreeView adds later.
        /// </summary>
        private void InitializeClustersAndChannels(List<string> clusterChannelEnablementList)
        {
            this.gtmMcsCfgTreeView.Nodes.Clear();

            this.clusterListBox.Items.Clear();
            this.channelListBox.Items.Clear();
            this._changedChannelStatesList.Clear();

            uint maxClusterCount = this.GetMaxClusterCount();
            for (int i = 0; i < maxClusterCount; i++)
            {
                int rawEnablementVal;
                bool isClusterEnabled;
                int chanEnablementVal;
                this.GetClusterAndChannelEnablement(clusterChannelEnablementList, i, out rawEnablementVal, out isClusterEnabled, out chanEnablementVal);

                string clusterListBoxItem = "Cluster " + i.ToString();
                this.clusterListBox.Items.Add(clusterListBoxItem);
                // i is also the item's index, because the list was just cleared.
                this.clusterListBox.SetItemChecked(i, isClusterEnabled); // get checked state

                this._changedChannelStatesList.Add(rawEnablementVal);

                // Treeview
                System.Windows.Forms.TreeNode rootNode;
                rootNode = new System.Windows.Forms.TreeNode("Cluster " + i.ToString());
                rootNode.ForeColor = System.Drawing.Color.Black;
                rootNode.ImageIndex = 0;
                rootNode.SelectedImageIndex = 0;
                this.gtmMcsCfgTreeView.Nodes.Add(rootNode);
            }

            // The list was just cleared, so this assignment changes the index and raises the
            // cluster handler, which stores the check state and refreshes the channel list and
            // tree.
            if (_lastSelectedCluster < this.clusterListBox.Items.Count) // restore last selected cluster
            {
                this.clusterListBox.SelectedIndex = _lastSelectedCluster;
            }
            // Also called directly, so the channel list matches a cluster even when no selection
            // was restored.
            this.SetChannelState(); // Restore each channel state from the changedChannelstateList.
        }
        /// <summary>
        /// Pass in a cluster number and this returns rawEnablementVal, isClusterEnabled, and chanEnablementVal that
        /// correspond to it. Zero is returned for each out variable when an exception is encountered in the
        /// processing.
        /// </summary>
        private void GetClusterAndChannelEnablement(List<string> clusterChannelEnablementList, int clusterNum, out int rawEnablementVal, out bool isClusterEnabled, out int chanEnablementVal)
        {
            // For example, "0x108" gives raw 0x108, channel bits 0x08 (channel 3 only) and cluster
            // enabled. An index past the end or a non-hex string leaves all three outputs at zero
            // or false through the catch.
            rawEnablementVal = chanEnablementVal = 0;
            isClusterEnabled = false;
            try
            {
                string enablementHexStr = clusterChannelEnablementList[clusterNum];
                rawEnablementVal = Convert.ToInt32(enablementHexStr, 16);
                chanEnablementVal = rawEnablementVal & 0xff;
                isClusterEnabled = ((rawEnablementVal & 0x0100) != 0);
            }
            catch
            {
            }
        }
        /// <summary>
        /// If the path of the gtmRegDef file is not already included in the list, the path will be fixed up and the path added to the list.
        /// If the isSelect is Yes, the gtmRegDefFile will be selected.
        /// </summary>
        private void AddGtmRegDefFile(FileName gtmRegDefFile, IsSelect isSelect)
        {
            if (!gtmRegDefFile.IsFullPathIncluded())
            {
                Gasket.Bug("GTM Register Config File missing full path in AddGtmFile();");
            }
            else
            {
                // Entries are matched with IsSameName. If several match, the last one found wins.
                int foundIndex = -1;
                foreach (GtmRegDefFileItem grd in this.gtmFileListBox.Items)
                {
                    if (grd._fileName.IsSameName(gtmRegDefFile))
                    {
                        foundIndex = this.gtmFileListBox.Items.IndexOf(grd);
                    }
                }

                // A new entry is added only when no match exists and the file's info can be read,
                // so an unreadable file is neither added nor selected.
                if (foundIndex < 0)
                {
                    int numClusters;
                    PASSFAIL passFail = Gasket.GetGtmRegDefFileInfo(gtmRegDefFile, out numClusters);
                    if (passFail == PASSFAIL.PASS)
                    {
                        foundIndex = this.gtmFileListBox.Items.Add(new GtmRegDefFileItem(gtmRegDefFile.Read(), numClusters));
                    }
                }
                if ((isSelect == IsSelect.Yes) && (foundIndex >= 0))
                {
                    this.gtmFileListBox.SelectedIndex = foundIndex;
                }
            }
        }
        /// <summary>
        /// Shows the selected cluster's eight channels with check states taken from
        /// _changedChannelStatesList. The cluster index is passed through AshUtil.MinMaxInt with
        /// bounds 0 and the last index, and is written back when it differs.
        /// </summary>
        private void SetChannelState()
        {
            if (this.clusterListBox.Items.Count > 0)
            {
                int max = this.clusterListBox.Items.Count - 1;
                int clusterIndex = AshUtil.MinMaxInt(0, this.clusterListBox.SelectedIndex, max);
                if (clusterIndex != this.clusterListBox.SelectedIndex)
                {
                    this.clusterListBox.SelectedIndex = clusterIndex;
                }

                CheckState state = this.clusterListBox.GetItemCheckState(clusterIndex);
                bool isMcsEnabled = (state == CheckState.Checked);
                this.channelListBox.Enabled = isMcsEnabled;
                // Clearing first keeps each item index equal to its channel number. For an
                // unchecked cluster the list stays empty and disabled.
                this.channelListBox.Items.Clear(); // Changing number of items so clear listBox, select max items, also clear selected items.

                if (isMcsEnabled == true) // (Re)Initialize items.
                {
                    // for each entry in this.channelListBox.Items . . .
                    int enablement = _changedChannelStatesList[clusterIndex];
                    int maxChanCnt = GTM_MCS_CHANNELS_PER_CLUSTER;
                    for (int i = 0; i < maxChanCnt; i++)
                    {
                        string str = "Cluster " + clusterIndex.ToString() + ", MCS Channel " + i.ToString();
                        this.channelListBox.Items.Add(str);
                        // For example, an enablement of 0x108 checks only "MCS Channel 3".
                        CheckState checkState = ((enablement & (1 << i)) == 0) ? CheckState.Unchecked : CheckState.Checked;
                        this.channelListBox.SetItemCheckState(i, checkState);
                    }
                }

                // Stored so the next InitializeClustersAndChannels can restore this selection.
                _lastSelectedCluster = clusterIndex;
            }
        }
        /// <summary>
        /// Turns the working integers back into "0x" hex strings with at least two digits, so 0x108
        /// gives "0x108" and 0x008 gives "0x08". With PurgeExcess.Yes the output stops after the
        /// selected file's cluster count. With No every stored entry is returned, even when the
        /// newly selected file supports fewer clusters.
        /// </summary>
        private List<string> GetStringList(PurgeExcess purgeExcess)
        {
            uint maxClusterCount = this.GetMaxClusterCount();
            uint addedCnt = 0;

            List<string> retStrList = new List<string>();
            // In Cluster case this does a foreach into _changedChannelStatesList.
            foreach (int chanEnableStatus in _changedChannelStatesList)
            {
                string retStr = "0x" + chanEnableStatus.ToString("X2");
                retStrList.Add(retStr);
                if (purgeExcess == PurgeExcess.Yes)
                {
                    if (++addedCnt >= maxClusterCount)
                    {
                        break;
                    }
                }
            }
            return retStrList;
        }
        private FileName GetRegDefFileName()
        {
            return (this.gtmFileListBox.SelectedItem as GtmRegDefFileItem)._fileName;
        }
        /// <summary>
        /// Builds a channel mask from a cluster node's children, one bit per channel number. Each
        /// child's Tag must hold an int, as the nodes made by UpdateTreeView do, or the cast
        /// throws.
        /// </summary>
        private int GetTreeViewEnablement(System.Windows.Forms.TreeNode clusterTreeNode)
        {
            int enablement = 0;
            foreach (object obj in clusterTreeNode.Nodes)
            {
                System.Windows.Forms.TreeNode treeNode = (System.Windows.Forms.TreeNode)obj;
                int chan = (int)treeNode.Tag;
                enablement |= (1 << chan);
            }
            return enablement;
        }
        //-----------------------
        // Updates what is displayed in the TreeView when the user makes a change, 
        // so that the visual display matches the stored values in _changedChannelStateList.
        private void UpdateTreeView()
        {
            // The tree roots and the cluster list items are created together in
            // InitializeClustersAndChannels, so one index names the same cluster in the tree, the
            // cluster list and _changedChannelStatesList.
            int index = 0; // This is the index of _changedChannelStatesList.

            // for each Node/Cluster in TreeView . . .
            foreach (System.Windows.Forms.TreeNode treeNode in this.gtmMcsCfgTreeView.Nodes)
            {
                if (this.clusterListBox.GetItemCheckState(index) == CheckState.Unchecked)
                {
                    treeNode.Nodes.Clear(); // clear the nodes.
                }
                else
                {
                    int rawEnablementVal2 = this._changedChannelStatesList[index];

                    int enablement = this.GetTreeViewEnablement(treeNode);
                    // For an enabled cluster the stored value carries bit 8, which no channel node
                    // adds. This comparison therefore differs and the channel nodes are rebuilt on
                    // every call.
                    if (rawEnablementVal2 != enablement)
                    {
                        treeNode.Nodes.Clear();

                        for (int i = 0; i < GTM_MCS_CHANNELS_PER_CLUSTER; i++)
                        {
                            if (((1 << i) & rawEnablementVal2) != 0)
                            {
                                System.Windows.Forms.TreeNode channelTreeNode;
                                channelTreeNode = new System.Windows.Forms.TreeNode("Channel " + i.ToString());
                                channelTreeNode.ForeColor = System.Drawing.Color.Red;
                                channelTreeNode.Tag = i;
                                channelTreeNode.ImageIndex = 1;
                                channelTreeNode.SelectedImageIndex = 1;

                                treeNode.Nodes.Add(channelTreeNode);
                            }
                        }

                        int enablement2 = this.GetTreeViewEnablement(treeNode);
                        // Checks that the rebuilt nodes match the channel bits, with bit 8 masked
                        // off.
                        if (enablement2 != (rawEnablementVal2 & 0xff))
                        {
                            Gasket.Bug("Diagnostic tree view enablement fails");
                        }
                    }
                }
                treeNode.Expand();
                index++;
            }
            // Requires a selected cluster, because a SelectedIndex of -1 would make the Nodes
            // indexer throw.
            int clusterIndex = this.clusterListBox.SelectedIndex;

            System.Windows.Forms.TreeNode selectedTreeNode = this.gtmMcsCfgTreeView.Nodes[clusterIndex];
            this.gtmMcsCfgTreeView.SelectedNode = selectedTreeNode;
        }
        /// <summary>
        /// Uses the selected file's cluster count, or 7 when no file is selected.
        /// </summary>
        private uint GetMaxClusterCount()
        {
            uint maxClusterCount = GTM_DEFAULT_CLUSTER_COUNT;
            GtmRegDefFileItem gtmRegDefFileItem = (this.gtmFileListBox.SelectedItem as GtmRegDefFileItem);
            if (gtmRegDefFileItem != null)
            {
                maxClusterCount = (uint)gtmRegDefFileItem._numClusters;
            }
            return maxClusterCount;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Looks up the preset file among the listed files by case-insensitive name. The variable
        /// is reset to null after each miss, so it is non-null after the loop only on a match.
        /// </summary>
        private void SetToRenesasIp353Btn_Click(object sender, EventArgs e)
        {
            GtmRegDefFileItem renesasGtmRegDef = null;
            foreach (Object o in this.gtmFileListBox.Items)
            {
                renesasGtmRegDef = (o as GtmRegDefFileItem);
                if ((renesasGtmRegDef != null) &&
                    (AshUtil.StrEqualsCaseIgnore(GTM_RENESAS_IP_353_FILE, renesasGtmRegDef._fileName.Name)))
                {
                    break;
                }
                renesasGtmRegDef = null;
            }

            if (renesasGtmRegDef == null)
            {
                Gasket.Bug("Unable to find the Renesas IP 135 File, perhaps it was not installed?");
                return;
            }
            // Selecting a different file raises GtmFileListBox_SelectedIndexChanged, which
            // rebuilds the clusters from the current enablement, so the channel settings are kept.
            this.gtmFileListBox.SelectedItem = renesasGtmRegDef;

            // Then selects the preset RAM size, which is one of the 27 listed steps.
            foreach (Object o in this.ramSizeComboBox.Items)
            {
                RamSizeItem ramSizeItem = o as RamSizeItem;
                if ((ramSizeItem != null) &&
                    (ramSizeItem._ramSize == GTM_RAM_SIZE_RENESAS_IP_353))
                {
                    this.ramSizeComboBox.SelectedItem = o;
                    break;
                }
            }

            MessageBox.Show(
                @"Note that only the 'GTM Register Definition File' and the 'MCS RAM Size' are affected. The cluster and channel enablement remain unchanged! However, it is best to disable unused clusters and channels to improve simulation speed and performance.",
                @"Cluster and Channel Enablement Is Unchanged!");
        }

        private void GtmFileListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._inInit)
            {
                return;
            }
            // Passes every stored entry, so the clusters are rebuilt for the new file's cluster
            // count from the edits made so far rather than from the original strings.
            List<string> clusterChannelEnablementList = this.GetStringList(PurgeExcess.No);
            this.InitializeClustersAndChannels(clusterChannelEnablementList);
        }

        private void ClusterListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this._inInit)
            {
                return;
            }
            int clusterIndex = this.clusterListBox.SelectedIndex;

            // _changedChannelStatesList == GTM_MCS_CHAN_ENABLEMENT[index]
            // index is the cluster id value

            int enablement = this._changedChannelStatesList[clusterIndex];

            // Compute the correct enablement for this cluster.
            if (this.clusterListBox.GetItemCheckState(clusterIndex) == CheckState.Checked)
            {
                // Only bit 8 changes and the channel bits are kept. For example, 0x108 becomes
                // 0x008 when unchecked and returns to 0x108 when checked again.
                enablement |= 0x0100;
            }
            else
            {
                enablement &= (~0x0100);
            }
            this._changedChannelStatesList[clusterIndex] = enablement;

            // SetChannelState first refreshes the channel list for the selected cluster, then
            // UpdateTreeView redraws every cluster from the updated state.
            this.SetChannelState();
            this.UpdateTreeView();
            if (McsChanConfigChanged != null)
            {
                McsChanConfigChanged(this, e);
            }
        }

        private void ChannelListBox_SelectedValueChanged(object sender, EventArgs e)
        {
            if (this._inInit)
            {
                return;
            }
            // Fewer than eight items means SetChannelState is clearing or refilling the list, or
            // the cluster is unchecked. Reading eight check states would then go out of range.
            if (this.channelListBox.Items.Count < GTM_MCS_CHANNELS_PER_CLUSTER)
            {
                return;
            }
            // Rebuilds the whole word from the check boxes. For example, channels 0 and 3 checked
            // in a checked cluster give 0x001 | 0x008 | 0x100 = 0x109.
            int enablement = 0;

            int maxChanCnt = GTM_MCS_CHANNELS_PER_CLUSTER;
            for (int i = 0; i < maxChanCnt; i++)
            {
                if (this.channelListBox.GetItemCheckState(i) == CheckState.Checked)
                {
                    enablement |= (1 << i);
                }
            }

            int clusterIndex = this.clusterListBox.SelectedIndex;

            if (this.clusterListBox.GetItemCheckState(clusterIndex) == CheckState.Checked)
            {
                enablement |= (0x0100);
            }

            _changedChannelStatesList[clusterIndex] = enablement;
            this.UpdateTreeView();
            if (McsChanConfigChanged != null)
            {
                McsChanConfigChanged(this, e);
            }
        }
        /// <summary>
        /// The chosen file may lie outside the build scripts folder and is added only when its
        /// cluster count can be read. Selecting it through AddGtmRegDefFile rebuilds the clusters
        /// for its count.
        /// </summary>
        private void SelectCustomFileButton_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = @"GTM Register Definition Files (*.GtmRegDef)|*.GtmRegDef";
            openFileDialog.InitialDirectory = FileName.BuildScriptsDir.Read();
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileName gtmRegDefFile = new FileName(openFileDialog.FileName);
                int numClusters;
                PASSFAIL passFail = Gasket.GetGtmRegDefFileInfo(gtmRegDefFile, out numClusters);
                if (passFail == PASSFAIL.PASS)
                {
                    this.AddGtmRegDefFile(gtmRegDefFile, IsSelect.Yes);
                }
            }
        }

        /// <summary>
        /// Tells AddGtmRegDefFile whether to select the file after adding it or finding it in the
        /// list.
        /// </summary>
        private enum IsSelect { Yes, No }
        #endregion

    }
}

/*
 * Keeps one static catalogue of warning settings and shows it as a tabbed dialog. Each entry is a
 * checkbox tied to an IDE_IS_SETTINGS value, a tab group and a unique command-line suppression id.
 * The static constructor builds the catalogue and the tab-name table once, then cross-checks them
 * against the TabType enum and Gasket. Every dialog instance re-parents those same checkbox
 * objects onto its tab pages, lays them out and loads their state through
 * Gasket.GetSetIdeIsSetting. Which tabs appear, which settings are saved and which checkboxes are
 * placed all follow from the same ProjectFile.IsAnyTargetType answers. SaveIdeIsSettings and
 * RestoreIdeIsSettings move values to and from the project XML, and OkBtn_Click writes the
 * checkboxes back.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace DevTool
{
    /// <summary>
    /// Also works as a static lookup that needs no instance. LookupId, IsMsgBoxSetting and
    /// SetDllHowToDisableMessages read only the static catalogue. The static constructor has filled
    /// that catalogue before any of them can run.
    /// </summary>
    public class MessagesDlg : TopDialog
    {
        // BEGIN *******************  Static Fields ***********************
        // The static fields are initialized in the static constructor.
        static List<OneSetting> _settingsList;
        /// <summary>
        /// Indexed by (int)TabType. The static constructor adds entries in enum order and then
        /// checks that entry i holds the TabType whose value is i.
        /// </summary>
        static List<TabNameLookup> _tabNameLookup;
        /// <summary>
        /// Tab index last clicked in any instance, -1 until the first click. It outlives each
        /// dialog, so the next one can reopen on the same tab position when that position still
        /// exists.
        /// </summary>
        static int _lastSelectedIndex;
        /// <summary>
        /// Set to the most recently constructed dialog and returned by Dlg. Nothing in this class
        /// clears it when the dialog closes.
        /// </summary>
        static MessagesDlg _i;
        static int cnt;
        /// <summary>
        /// A single instance handed to the base class through GetSavedLocatonAndSize, so every
        /// dialog instance reads and keeps the same stored location and size.
        /// </summary>
        static SavedLocatonAndSize _savedLocatonAndSize;
        // END   *******************  Static Fields ***********************

        // BEGIN *******************  Static Properties ***********************
        public static MessagesDlg Dlg { get { return _i; } }
        // END   *******************  Static Properties ***********************

        // BEGIN *******************  Static Methods ***********************
        public static void SetDllHowToDisableMessages()
        {
            // Reports every catalogue entry to Gasket.SetMessageDisableInfo: its enum value, tab
            // caption, row within its tab and suppression id. Tab and row are computed from the
            // catalogue alone, so they are sent even for groups whose tab a dialog would hide.
            // GetRow rescans the catalogue for each entry, so the whole loop makes about n squared
            // comparisons.
            foreach (OneSetting oneSetting in _settingsList)
            {
                string tabName = GetTabName(oneSetting.TabType);
                TabType tabType = oneSetting.TabType;
                int row = GetRow(oneSetting);
                Gasket.SetMessageDisableInfo(oneSetting._ideIsSetting, tabName, row, oneSetting._warningSuppressionId);
            }
        }

        /// <summary>
        /// Returns the zero-based position of oneSetting among the catalogue entries with the same
        /// TabType, counting only those added before it. For ALERT_ON_ZERO_DIVIDE (id 104), the
        /// earlier General entries are 101, 102 and 103, so its row is 3. The first ETpuMdu entry
        /// (id 230) gets row 0. Controls go onto a tab in catalogue order, 20 pixels apart starting
        /// at y = 10, so row 3 appears at y = 70. If oneSetting is not in the list, the loop runs
        /// to the end and returns the size of its whole group.
        /// </summary>
        private static int GetRow(OneSetting oneSetting)
        {
            int sum = 0;
            foreach (OneSetting setting in _settingsList)
            {
                if (oneSetting == setting)
                {
                    break;
                }
                if (oneSetting.TabType == setting.TabType)
                {
                    sum++;
                }
            }
            return sum;
        }

        /// <summary>
        /// Maps a command-line suppression id back to its setting by linear search and takes the
        /// first match; the static constructor checks that ids are unique. An id that no entry
        /// carries, such as 229 or 603, yields IDE_IS_SETTINGS_INVALID.
        /// </summary>
        public static IDE_IS_SETTINGS LookupId(int id)
        {
            foreach (OneSetting oneSetting in _settingsList)
            {
                if (oneSetting._warningSuppressionId == id)
                {
                    return oneSetting._ideIsSetting;
                }
            }
            return IDE_IS_SETTINGS.IDE_IS_SETTINGS_INVALID;
        }

        /// <summary>
        /// True only for enum values that have a catalogue entry. Values never added to
        /// _settingsList return false, even if they are valid IDE_IS_SETTINGS members.
        /// </summary>
        public static bool IsMsgBoxSetting(IDE_IS_SETTINGS chkIdeIsSetting)
        {
            foreach (OneSetting oneSetting in _settingsList)
            {
                if (oneSetting._ideIsSetting == chkIdeIsSetting)
                {
                    return true;
                }
            }
            return false;
        }
        // END   *******************  Static Methods ***********************

        // BEGIN *******************  Utility class to map between tabPage typeEnum and the text ***********************
        class TabNameLookup
        {
            /// <summary>
            /// Immutable pair. Its caption is what GetTabName returns, and what the dialog
            /// constructor compares with each designer TabPage.Text.
            /// </summary>
            private readonly string _tabName;
            private readonly TabType _tabType;

            public string TabName
            {
                get { return _tabName; }
            }

            public TabType TabType
            {
                get { return _tabType; }
            }

            public TabNameLookup(TabType tabType, string tabName)
            {
                _tabName = tabName;
                _tabType = tabType;
            }
        }
        // END   *******************  Utility class to map between tabPage typeEnum and the text ***********************

        // BEGIN *******************  Utility class for one setting **************
        class OneSetting : CheckBox
        {
            /// <summary>
            /// Shared by all instances so each checkbox gets a distinct Name: checkBox0, checkBox1
            /// and so on, in catalogue order, because the catalogue is the only place these
            /// checkboxes are created.
            /// </summary>
            static int _cnt;

            /// <summary>
            /// Fixed at construction. GetRow, the family tests and the constructor's tab choice all
            /// group entries by this value.
            /// </summary>
            readonly TabType _tabType;
            /// <summary>
            /// The setting this checkbox reads and writes through Gasket.GetSetIdeIsSetting. Its
            /// enum member name is also the XML element name used by SaveIdeIsSettings.
            /// </summary>
            public IDE_IS_SETTINGS _ideIsSetting;
            public TabType TabType
            {
                get { return _tabType; }
            }
            /// <summary>
            /// Every constructor call overwrites this -1 initializer with the caller's id.
            /// </summary>
            public int _warningSuppressionId = -1;

            /// <summary>
            /// Attaches a hint that gives the command-line form of the id; for id 104 the text ends
            /// with '-ws=104'. The dialog constructor calls this each time it places the checkbox
            /// on a tab.
            /// </summary>
            public void SetToolTipText(ToolTip toolTip)
            {
                toolTip.SetToolTip(this,
                    "This message can also be disabled on the command line using the option '-ws=" + _warningSuppressionId + "'");
            }

            public OneSetting(TabType tabType, int warningSuppressionId, IDE_IS_SETTINGS oneSetting, string str)
            {
                _tabType = tabType;
                _ideIsSetting = oneSetting;
                _warningSuppressionId = warningSuppressionId;
                AutoSize = true;
                Name = "checkBox" + _cnt++;
                Size = new Size(80, 17);
                // The visible caption appends the id in parentheses, after two spaces. Example:
                // 'Divide by zero' with id 104 shows as 'Divide by zero  (104)'.
                Text = str + "  (" + warningSuppressionId + ")";
                UseVisualStyleBackColor = true;
            }
        }
        // END   *******************  Utility class for one setting **************

        // BEGIN *******************  Static Constructor ***********************
        const string gtmMultiplyLowerWordOverrwrite =
            "The Multiply/Divide lower word result will be overwritten by the upper word result because the R4 is specified to hold the result.";

        /// <summary>
        /// Members take the values 0 to 15 in declaration order, and those values are also indexes
        /// into _tabNameLookup. A new member therefore needs five matching changes: a lookup entry
        /// added at the same position, a case in GetTabPage, a branch in the constructor's tab-page
        /// choice, a place in one of the Is...Setting tests, and a designer tab page.
        /// </summary>
        enum TabType
        {
            General,
            ETpuGeneral,
            ETpuMdu,
            ETpuAngle,
            ETpuMotorControl,
            ETpuStacBus,
            Cpu32,
            Mc33816Core,
            Mc33816Wait,
            Mc33816Intr,
            Mc33816AccessRights,
            Mc33816OutputDriver,
            Mc33816CurrentSense,
            Mc33816VBoost,
            Mc33816BackdoorSpi,
            GTM,
        }

        /// <summary>
        /// Runs once, before the first use of any static member or the first instance. It fills the
        /// tab-name table and the catalogue, then runs three consistency checks that report through
        /// Gasket.Bug: lookup order, unique suppression ids, and agreement with Gasket about which
        /// enum values are covered. An exception thrown here becomes a TypeInitializationException
        /// and leaves the whole class unusable.
        /// </summary>
        static MessagesDlg()
        {
            MasterLog.Delta(LogType.Startup, "Message Dlg Static Init; Start");
            _settingsList = new List<OneSetting>();
            _tabNameLookup = new List<TabNameLookup>();
            _lastSelectedIndex = -1;
            _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

            // This will put them in the same order as the TabType enum.
            _tabNameLookup.Add(new TabNameLookup(TabType.General, "General"));
            _tabNameLookup.Add(new TabNameLookup(TabType.ETpuGeneral, "eTPU General"));
            _tabNameLookup.Add(new TabNameLookup(TabType.ETpuMdu, "eTPU MDU"));
            _tabNameLookup.Add(new TabNameLookup(TabType.ETpuAngle, "eTPU Angle"));
            _tabNameLookup.Add(new TabNameLookup(TabType.ETpuMotorControl, "eTPU Motor Control"));
            _tabNameLookup.Add(new TabNameLookup(TabType.ETpuStacBus, "eTPU STAC Bus"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Cpu32, "CPU"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816Core, "MC33816 Core"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816Wait, "MC33816 Wait"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816Intr, "MC33816 Interrupts"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816AccessRights, "MC33816 Access Rights"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816OutputDriver, "MC33816 Output Driver"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816CurrentSense, "MC33816 Current Sense"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816VBoost, "MC33816 VBoost"));
            _tabNameLookup.Add(new TabNameLookup(TabType.Mc33816BackdoorSpi, "MC33816 SPI Backdoor"));
            _tabNameLookup.Add(new TabNameLookup(TabType.GTM, "GTM"));
            // Enforces the invariant that entry (int)tabType is tabType. With 16 members and 16
            // entries in matching order, nothing is reported. If the enum gains a member without a
            // lookup entry, the list indexer throws ArgumentOutOfRangeException instead of
            // reaching Gasket.Bug.
            foreach (TabType tabType in Enum.GetValues(typeof(TabType)))
            {
                if (_tabNameLookup[(int)tabType].TabType != tabType)
                {
                    Gasket.Bug("Out of order tab type lookup");
                }
            }

            // Create a name for each setting that the user can see along with the enum and put them in groups which correpond to the tabPages
            _settingsList.Add(new OneSetting(TabType.General, 101, IDE_IS_SETTINGS.ALERT_ON_BEHAVIOR_FAILURE, "Behavior Verification Failure"));
            // Within a TabType, the order of the Add calls here is the display order on the tab
            // and the GetRow order. That order need not follow the ids: id 113 is added between
            // 105 and 106. Ids only have to be unique, and gaps are allowed.
            _settingsList.Add(new OneSetting(TabType.General, 102, IDE_IS_SETTINGS.ALERT_ON_SCRIPT_FAILURE, "Script Command Verification Failure"));
            _settingsList.Add(new OneSetting(TabType.General, 103, IDE_IS_SETTINGS.ALERT_ON_BAD_AT_TIME_SCRIPT, "Bad  'wait_time(DeltaTime);'  or  'at_time(AbsoluteTime);'  timing script command"));
            _settingsList.Add(new OneSetting(TabType.General, 104, IDE_IS_SETTINGS.ALERT_ON_ZERO_DIVIDE, "Divide by zero"));
            _settingsList.Add(new OneSetting(TabType.General, 105, IDE_IS_SETTINGS.ALERT_ON_OBSOLETE_SET_FREQ_SCRIPT, "Obsolete 'set_cpu_frequency()' script command"));
            _settingsList.Add(new OneSetting(TabType.General, 113, IDE_IS_SETTINGS.ALERT_ON_OBSOLETE_VERIFY_VERSION_SCRIPT, "Obsolete 'verify_version()' script command, use 'verify_version_ex()' instead."));
            _settingsList.Add(new OneSetting(TabType.General, 106, IDE_IS_SETTINGS.ALERT_ON_BAD_U32_ADDR_SCRIPT, "A 32-bit script not at double-even address boundary"));
            _settingsList.Add(new OneSetting(TabType.General, 107, IDE_IS_SETTINGS.ALERT_ON_BAD_U24_ADDR_SCRIPT, "A 24-bit script not at single-odd address boundary"));
            _settingsList.Add(new OneSetting(TabType.General, 108, IDE_IS_SETTINGS.ALERT_ON_BAD_U16_ADDR_SCRIPT, "A 16-bit script not at an even address boundary"));
            _settingsList.Add(new OneSetting(TabType.General, 109, IDE_IS_SETTINGS.ALERT_ON_BAD_WR_SCRIPT, "A memory-write script failed to write"));
            _settingsList.Add(new OneSetting(TabType.General, 110, IDE_IS_SETTINGS.ALERT_ON_NON_ASCII_SCRIPT, "Non-ASCII character in script command file"));
            _settingsList.Add(new OneSetting(TabType.General, 111, IDE_IS_SETTINGS.ALERT_ON_PRINT_PASS_SCRIPT, "'print_pass()' script command"));
            _settingsList.Add(new OneSetting(TabType.General, 112, IDE_IS_SETTINGS.ALERT_ON_MISSING_SOURCE, "Missing source code"));
            _settingsList.Add(new OneSetting(TabType.General, 114, IDE_IS_SETTINGS.ALERT_ON_CHANNEL_CODE_MISMATCH, "Two channels in the same core are loading different code"));
            _settingsList.Add(new OneSetting(TabType.General, 115, IDE_IS_SETTINGS.ALERT_ON_UNSUPPORTED_SCRIPT_FOR_SPI_EXPORT, "Unsupported script command encountered for export to an SPI file"));
            _settingsList.Add(new OneSetting(TabType.General, 116, IDE_IS_SETTINGS.ALERT_ON_SCRIPT_IMPLICIT_CAST, "Script implicit cast causes precision loss"));
            _settingsList.Add(new OneSetting(TabType.General, 117, IDE_IS_SETTINGS.ALERT_ON_SCRIPT_OUT_OF_RANGE_CAST, "Script cast of F64 out of range"));
            _settingsList.Add(new OneSetting(TabType.General, 118, IDE_IS_SETTINGS.ALERT_ON_EXECUTING_IN_ERROR_HANDLER, "Executing in the Error Handler"));
            _settingsList.Add(new OneSetting(TabType.General, 119, IDE_IS_SETTINGS.ALERT_ON_SCRIPT_LONG_EXECUTION, "Script consecutive execution limit exceeded; possible infinite loop"));

            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 200, IDE_IS_SETTINGS.TPU_ALERT_ON_HSR_SET_WHEN_SET, "New HSR issued with prior HSR still set"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 201, IDE_IS_SETTINGS.TPU_ALERT_ON_LSR_SET_WHEN_SET, "New LSR issued with prior LSR still set"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 202, IDE_IS_SETTINGS.ETPU_ALERT_ON_UN_INITIALIZED_UDCM, "Un-Initialized User-Defined Chan Mode (UDCM) Selected"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 203, IDE_IS_SETTINGS.ETPU_ALERT_ON_ETPU2_CODE_ETPU1_MODEL, "eTPU2 code loading into eTPU1 model"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 204, IDE_IS_SETTINGS.ETPU_ALERT_ON_B_BUS_IGNORED, "AU's B bus active, but ignored"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 205, IDE_IS_SETTINGS.ETPU_ALERT_ON_SEMAPHORE_LOCKED, "Semaphore Locked too long"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 206, IDE_IS_SETTINGS.ETPU_ALERT_ON_RESERVED_FIELD, "Reserved field"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 207, IDE_IS_SETTINGS.ETPU_ALERT_ON_INVALID_ENTRY, "Invalid Entry"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 208, IDE_IS_SETTINGS.ETPU_ALERT_ON_ENTRY_MISMATCH, "Entry Standard/Alternate Mismatch"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 209, IDE_IS_SETTINGS.ETPU_ALERT_ON_INVALID_DATA_ACCESS, "Invalid PRAM Access"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 210, IDE_IS_SETTINGS.ETPU_ALERT_ON_INVALID_OPCODE_FETCH, "Invalid OPCODE fetch"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 211, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_CALL_RETURN, "Invalid call return"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 212, IDE_IS_SETTINGS.ETPU_ALERT_ON_DOUBLE_CALL, "Un-flushed call followed by another call"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 213, IDE_IS_SETTINGS.ETPU_ALERT_ON_SET_MRLE_WITH_MRL_SET, "MRLE set when MRL==1"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 214, IDE_IS_SETTINGS.ETPU_ALERT_ON_RACE_CONDITION, "Race condition detected"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 215, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_TCR2CTL, "Invalid TBCR.TCR2CTL Value"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 216, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_TCR1CTL, "Invalid TBCR.TCR1CTL Value"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 217, IDE_IS_SETTINGS.ETPU_ALERT_ON_OUTPUT_PIN_EVENT, "Event vectoring on output pin unsupported"));
            // Added before 218, so on the eTPU General tab, id 222 shows above 218 and takes the
            // smaller row.
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 222, IDE_IS_SETTINGS.ETPU_ALERT_ON_SHARED_SUBSYSTEM_EVENT, "Shared memory subsystem accesses unsupported"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 218, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_OFFDATAR_WR, "Write of unsupported ETPUSCMOFFDATAR"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 219, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_MEM_SIZE, "Invalid Memory Size"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 220, IDE_IS_SETTINGS.ETPU_ALERT_ON_CIN_IGNORED, "Bad CIN field assertion, CIN is ignored in this operation"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 221, IDE_IS_SETTINGS.ETPU_ALERT_ON_LINK_TO_NON_EXISTANT_ENGINE, "Shared subsystem link to non-existent eTPU Engine 2"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 223, IDE_IS_SETTINGS.ETPU_ALERT_ON_MATCH_SET_WITHOUT_MRLE_DISABLE, "Match set without simultaneously disabling MRLE while in T2/T4 channel timing mode"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 224, IDE_IS_SETTINGS.ETPU_ALERT_ON_MATCH_RESET_WITHOUT_MRLE_DISABLE, "Match reset without simultaneously disabling MRLE while in T2/T4 channel timing mode"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 225, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_WD_OR_LAT_MON_CFG, "Bad or invalid Watchdog or Latency Montior configuration operation"));
            _settingsList.Add(new OneSetting(TabType.ETpuGeneral, 226, IDE_IS_SETTINGS.ETPU_ALERT_ON_DEPRECATED_BEH_VER_SCRIPT, "Deprecated Behavior Verification Script Command"));

            _settingsList.Add(new OneSetting(TabType.ETpuMdu, 230, IDE_IS_SETTINGS.ETPU_ALERT_ON_MAC_EARLY_ACCESS, "MACH or MACL access prior to operation completion"));
            _settingsList.Add(new OneSetting(TabType.ETpuMdu, 231, IDE_IS_SETTINGS.ETPU_ALERT_ON_MAC_SAMPLE_FLAGS, "SampleFlags active for a MAC operation"));
            _settingsList.Add(new OneSetting(TabType.ETpuMdu, 232, IDE_IS_SETTINGS.ETPU_ALERT_ON_MAC_BAD_BINV_CIN_COMBO, "Bad combination of BINV and CIN for this operation"));

            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 240, IDE_IS_SETTINGS.ETPU_ALERT_ON_LAST_IPH_AND_HOLD_TOGETHER, "TPR's LAST, TICKS, and HOLD asserted all at once."));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 241, IDE_IS_SETTINGS.ETPU_ALERT_ON_IPH_AND_TICKS, "TPR.TICK changed before or on TPR.IPH assertion"));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 242, IDE_IS_SETTINGS.ETPU_ALERT_ON_IPH_THEN_TICKS, "TPR's IPH asserted, then TICKS changed on next cycle"));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 243, IDE_IS_SETTINGS.ETPU_ALERT_ON_IPH_THEN_LAST, "TPR's IPH asserted, then LAST asserted on next cycle"));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 244, IDE_IS_SETTINGS.ETPU_ALERT_ON_TPR_LAST_DOUBLE_SET, "Setting of TPR.LAST on two contiguous teeth"));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 245, IDE_IS_SETTINGS.ETPU_ALERT_ON_ANGLE_OVERFLOW, "Angle Overflow [TCR2 > (TPR.TICKS+1) * TeethPerCycle"));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 246, IDE_IS_SETTINGS.ETPU_ALERT_ON_AM_CHANGED_ON_GTBE_SET, "TBCR.AM changed while MCR.GTBE is enabled"));
            _settingsList.Add(new OneSetting(TabType.ETpuAngle, 247, IDE_IS_SETTINGS.ETPU_ALERT_ON_TCR2CTL_CH0_IPAC_MISMATCH, "Detection Edge (TBCR.TCR2CTL) mismatches CH0 IPAC"));

            _settingsList.Add(new OneSetting(TabType.ETpuStacBus, 250, IDE_IS_SETTINGS.ETPU_ALERT_ON_WRITING_READ_ONLY_TCR1, "Writing Read-only TCR1 due to TCR1's imported from STAC Bus"));
            _settingsList.Add(new OneSetting(TabType.ETpuStacBus, 252, IDE_IS_SETTINGS.ETPU_ALERT_ON_WRITING_READ_ONLY_TCR2, "Writing Read-only TCR2 due to TCR1's imported from STAC Bus"));
            _settingsList.Add(new OneSetting(TabType.ETpuStacBus, 254, IDE_IS_SETTINGS.ETPU_ALERT_ON_TCR1_CLIENT_AND_ANGLE_MODE, "TCR1 Client and Angle Mode"));
            _settingsList.Add(new OneSetting(TabType.ETpuStacBus, 256, IDE_IS_SETTINGS.ETPU_ALERT_ON_TCR2_CLIENT_AND_ANGLE_MODE, "TCR2 Client and Angle Mode"));
            _settingsList.Add(new OneSetting(TabType.ETpuStacBus, 258, IDE_IS_SETTINGS.ETPU_ALERT_ON_INVALID_RESOURCE_SERVER, "Invalid resource server"));

            // The single ETpuMotorControl entry is added after the STAC Bus group. TabType order
            // and catalogue order need not agree, because each tab only ever receives its own
            // group.
            _settingsList.Add(new OneSetting(TabType.ETpuMotorControl, 260, IDE_IS_SETTINGS.ETPU_ALERT_ON_BAD_RESOLVER_AD_DMA_ADDR, "Resolver A/D DMA destination address not configured."));

            _settingsList.Add(new OneSetting(TabType.Cpu32, 300, IDE_IS_SETTINGS.ALERT_ON_BUS_ERROR, "Bus error"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 301, IDE_IS_SETTINGS.ALERT_ON_ADDR_ERROR, "Address error"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 302, IDE_IS_SETTINGS.ALERT_ON_BKPNT_INSTR, "Breakpoint instruction encountered"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 303, IDE_IS_SETTINGS.ALERT_ON_PRIV_VIOL, "Privililedge violation"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 304, IDE_IS_SETTINGS.ALERT_ON_FRAME_ERROR, "Stack frame error exception"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 305, IDE_IS_SETTINGS.ALERT_ON_BAD_BCD_NUM, "Bad Binary Coded Decimal (BCD) number"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 306, IDE_IS_SETTINGS.ALERT_ON_ZERO_IARB, "Interrupt with IARB equal to zero"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 307, IDE_IS_SETTINGS.ALERT_ON_DUPLICATE_IARB, "Interrupt with duplicate priority & IARB"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 308, IDE_IS_SETTINGS.ALERT_ON_DOUBLE_BUS_FAULT, "Double Bus Fault"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 309, IDE_IS_SETTINGS.ALERT_ON_CHK_CHK2, "Chk/Chk2 exception"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 310, IDE_IS_SETTINGS.ALERT_ON_BAD_CHK2_CMP2_PAIR, "Ill-formed CHK2 or CMP2 bounds par (b1>b2)"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 311, IDE_IS_SETTINGS.ALERT_ON_LEGAL_ILLEGAL, "\"Legal\" illegal instruction"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 312, IDE_IS_SETTINGS.ALERT_ON_ILLEGAL_ILLEGAL, "\"Illegal\" illegal instruction"));
            _settingsList.Add(new OneSetting(TabType.Cpu32, 313, IDE_IS_SETTINGS.ALERT_ON_A_F_LINE_FAULT, "A and F line emulator exceptions"));

            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 400, IDE_IS_SETTINGS.MC33816_ALERT_ON_UN_INIT_JUMP_REG, "Un-initialized jump register"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 401, IDE_IS_SETTINGS.MC33816_ALERT_ON_UN_INIT_SUBROUTINE_RTN_REG, "Un-initialized subroutine return address register"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 402, IDE_IS_SETTINGS.MC33816_ALERT_ON_UN_INIT_BASE_ADDR_REG, "Un-initialized indexed access base address register"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 403, IDE_IS_SETTINGS.MC33816_ALERT_ON_OUT_OF_BOUNDS_RAM_ACCESS, "Out of bounds RAM access"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 404, IDE_IS_SETTINGS.MC33816_ALERT_ON_OUT_OF_BOUNDS_CODE_ACCESS, "Out of bounds CODE access"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 405, IDE_IS_SETTINGS.MC33816_ALERT_ON_INVALID_OPCODE, "Invalid opcode"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 410, IDE_IS_SETTINGS.MC33816_ALERT_ON_WR_CTRL_BITS_WHEN_RD_ONLY, "Set control register bit 'stcrb' instruction when control register is read-only due to 'Control_register_split.cr_shared_ucX' being set"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 411, IDE_IS_SETTINGS.MC33816_ALERT_ON_AR_REGISTER_WR, "Writing the  'Condition Register' (ar) as an ALU result. This register cannot be written as an ALU result."));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 412, IDE_IS_SETTINGS.MC33816_ALERT_ON_NEW_OP_WHILE_STILL_BUSY, "Executing a new SHIFT or MULTIPLY operation before the not-yet-finished SHIFT or MULTIPLY operation is complete."));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 413, IDE_IS_SETTINGS.MC33816_ALERT_MH_ML_ACCESS_WHILE_STILL_BUSY, "Accessing the 'mh' or 'ml' register before the not-yet-finished MULTIPLY or SHIFT operation is still underway."));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 414, IDE_IS_SETTINGS.MC33816_ALERT_SHIFT_VALUE_OUT_OF_RANGE, "Shift is out of the valid range which is between 1 and 15 bit positions,"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 415, IDE_IS_SETTINGS.MC33816_ALERT_ON_ALU_WRITE_OF_SHIFTER_DST, "ALU Write of the same register being written by the SHIFTER (note: alu result is overwritten, shifter 'wins')"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 416, IDE_IS_SETTINGS.MC33816_ALERT_ON_ALU_DURING_SHIFT_OR_MULTIPLY, "ALU operation while previous SHIFT or MULTIPLY operation is still active is ignored"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 421, IDE_IS_SETTINGS.MC33816_ALERT_ON_CLOCK_FAULT, "Bad Core Clock Configuration.  Set 'ck_per' to 3 (SysClk/4) in dual-core mode, or 1 (SysClk/2) in single core mode. See also 'flash_enable.'"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 440, IDE_IS_SETTINGS.MC33816_ALERT_ON_EXE_NOT_ENABLED, "Core execution not enabled.  To enable, set 'Flash_enable.pre_flash_enable'"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 441, IDE_IS_SETTINGS.MC33816_ALERT_ON_SECOND_CORE_DISABLED, "Core execution on second core not enabled.  To enable, set 'Flash_enable.en_dual_uc'"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 442, IDE_IS_SETTINGS.MC33816_ALERT_ON_CODE_WIDTH_TOO_SMALL, "Code Width too small. Note: 'Flash_enable.Code_width' must be >= 3"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Core, 443, IDE_IS_SETTINGS.MC33816_ALERT_ON_CHECKSUM_FAILURE, "Checksum failure.  See 'Flash_enable.checksum_h' and 'Flash_enable.checksum_l'"));

            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 470, IDE_IS_SETTINGS.MC33816_ALERT_ON_UN_INIT_WAIT_TABLE_ROW, "Waiting on un-initialized wait table row"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 471, IDE_IS_SETTINGS.MC33816_ALERT_ON_UN_INIT_TIMER, "Waiting on un-initialized timer"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 472, IDE_IS_SETTINGS.MC33816_ALERT_ON_DISABLED_START_PINS, "Waiting on un-enabled 'Start Event' (register 'Start_config_reg', start6_sens_ucX through start1_sens_ucX all 0's)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 473, IDE_IS_SETTINGS.MC33816_ALERT_ON_WAITING_FOR_UNWRITTEN_DAC, "Waiting on un-written DAC"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 474, IDE_IS_SETTINGS.MC33816_ALERT_ON_WAITING_FOR_UNSETTLED_DAC, "Waiting on un-settled DAC"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 475, IDE_IS_SETTINGS.MC33816_ALERT_ON_WAITING_FOR_UNSETTLED_OPAMP, "Waiting on un-settled OP AMP"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 476, IDE_IS_SETTINGS.MC33816_ALERT_ON_BAD_CREATE_WAIT_TABLE_ROW, "Bad wait table row (row>5)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Wait, 477, IDE_IS_SETTINGS.MC33816_ALERT_ON_WAIT_FOR_UNDEFINED_SHORTCUT, "Wait or Branch on a shortcut that has been set to 'undefined'"));

            _settingsList.Add(new OneSetting(TabType.Mc33816Intr, 480, IDE_IS_SETTINGS.MC33816_ALERT_ON_REQI_ON_INTR_ACTIVE, "A 'reqi' instruction has been executed while the Software Interrupt Service Routine is already active or pending"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Intr, 481, IDE_IS_SETTINGS.MC33816_ALERT_ON_IRET_ON_NO_INTR_ACTIVE, "A 'iret' instruction has been executed but no Software Interrupt Service Routine is active"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Intr, 482, IDE_IS_SETTINGS.MC33816_ALERT_ON_SECOND_START_INTR_BEFORE_FIRST_DONE, "A second START interrupt occurred prior to completion of an existing SOFTWARE interrupt"));
            _settingsList.Add(new OneSetting(TabType.Mc33816Intr, 483, IDE_IS_SETTINGS.MC33816_ALERT_ON_UNWRITTEN_ISR_HANDER_ADDR, "Interrupt Service Routine (ISR) has begun but its handler address has not been written in (Diag_routine_addr, Driver_disabled_routine_addr, or Sw_interrupt_routine_addr)"));

            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 500, IDE_IS_SETTINGS.MC33816_ALERT_ON_CURRENT_SHORTCUT, "Current shortcuts is set to a 'Current Measure Block' to which this core is not allowed access"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 503, IDE_IS_SETTINGS.MC33816_ALERT_ON_BLOCKED_SET_ADC_MODE, "Attempt to set 'Current Measure Blocks' ADC Mode to which this core is not allowed access"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 504, IDE_IS_SETTINGS.MC33816_ALERT_ON_BLOCKED_SET_AMPLIFIER_GAIN, "Attempt to set 'Current Measure Blocks' Amplifier Gain to which this core is not allowed access"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 505, IDE_IS_SETTINGS.MC33816_ALERT_ON_BLOCKED_SET_COMPENSATION, "Attempt to set 'Current Measure Blocks' Zero Offset Compensation to which this core is not allowed access"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 501, IDE_IS_SETTINGS.MC33816_ALERT_ON_BLOCKED_CURRENT_DAC_WRITE, "Current sense DAC Write blocked due to access not allowed (See Cur_block_access_1 and Cur_block_access_2 registers)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 502, IDE_IS_SETTINGS.MC33816_ALERT_ON_VBOOST_DAC_WRITE_BLOCKED, "VBoost DAC write is blocked due to access not allowed (See Boost_dac_access register)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 506, IDE_IS_SETTINGS.MC33816_ALERT_ON_OUTPUT_DRIVER_WRITE_BLOCKED, "Output Driver write is blocked due to access not allowed (See Out_acc_uc0_ch1, Out_acc_uc1_ch1, Out_acc_uc0_ch2, and Out_acc_uc1_ch2 registers)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 510, IDE_IS_SETTINGS.MC33816_ALERT_ON_OUTPUT_DRIVER_SLEW_RATE_BLOCKED, "Output Driver setting of the slew rate using instruction 'stslew' is blocked due to access not allowed (See Out_acc_uc0_ch1, Out_acc_uc1_ch1, Out_acc_uc0_ch2, and Out_acc_uc1_ch2 registers)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 507, IDE_IS_SETTINGS.MC33816_ALERT_ON_OUTPUT_DRIVER_BIAS_BLOCKED, "Output Driver bias is blocked due to access not allowed (See Out_acc_uc0_ch1, Out_acc_uc1_ch1, Out_acc_uc0_ch2, and Out_acc_uc1_ch2 registers)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 508, IDE_IS_SETTINGS.MC33816_ALERT_ON_OUTPUT_DRIVER_FEEDBACK_BLOCKED, "Output Driver's diagnostic comparator's threshold is blocked due to access not allowed (See Out_acc_uc0_ch1, Out_acc_uc1_ch1, Out_acc_uc0_ch2, and Out_acc_uc1_ch2 registers)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816AccessRights, 509, IDE_IS_SETTINGS.MC33816_ALERT_ON_DIAG_INTR_EN_DIS_BLOCKED, "Core's enabling or disabling of a diagnostic interrupt ('microcode enablement' instr 'endiag') is blocked due to access not allowed (See instrs 'endiag', 'endiags', 'endiaga')"));

            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 560, IDE_IS_SETTINGS.MC33816_ALERT_ON_BAD_SHORTCUT, "Bad Shortcut"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 561, IDE_IS_SETTINGS.MC33816_ALERT_ON_LOW_SIDE_DRIVER_VSRC_DIAGNOSTICS, "Low side drivers do not support Vsrc diagnostics"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 562, IDE_IS_SETTINGS.MC33816_ALERT_ON_MULTI_BANKS_LS_DRIVER_ON, "Multiple low side drivers in the same bank are simultaneously on"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 563, IDE_IS_SETTINGS.MC33816_ALERT_ON_VSRC_CHECK_ON_LOW_SIDE_DRIVERS, "The Vsrc threshold (diagnostic) comparator on a low side driver (LS's have no Vsrc, only Vds)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 564, IDE_IS_SETTINGS.MC33816_ALERT_ON_HBRIDGE_DRIVERS_SHORT, "Two H-Bridge same-side drivers are both 'ON', thereby creating a short from Battery (supply) to GND through the drivers"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 565, IDE_IS_SETTINGS.MC33816_ALERT_ON_HBRIDGE_HS_DRIVERS_BOOST_SUPPLY, "HS2 or HS4 VDS comparator connected to Boost supply but H-Bridge only supports Battery"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 566, IDE_IS_SETTINGS.MC33861_ALERT_ON_HS_LOAD_SUPPLY_MISMATCH, "VDS comparator supply mismatch with High Side Load's supply (boost with battery or battery with boost)"));
            _settingsList.Add(new OneSetting(TabType.Mc33816OutputDriver, 567, IDE_IS_SETTINGS.MC33861_ALERT_ON_HS_LOAD_DRIVERS_BOOST_SUPPLY, "A high-side load using HS1, HS3, or HS5 is connected to the Boost supply. The VDS comparator will not work because it is hard-coded to battery on these HS drivers"));

            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 520, IDE_IS_SETTINGS.MC33816_ALERT_ON_ZERO_COMPENSATION_WITH_CURRENT, "'Zero Compensation' cycle underway with current flowing through the Current Sense Block"));
            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 522, IDE_IS_SETTINGS.MC33916_ALERT_ON_MODE_ANALOG_TO_DIGITAL_NOT_SUPPORTED, "Current Sense Block's 'Analog to Digital' mode not supported"));
            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 524, IDE_IS_SETTINGS.MC33916_ALERT_ON_ZERO_CAL_ALREADY_UNDERWAY, "Zero-Compensation Calibration started while already underway"));
            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 525, IDE_IS_SETTINGS.MC33916_ALERT_ON_PRIOR_ZERO_CAL_NOT_STOPPED, "Previous Zero-Compensation Calibration never terminated"));
            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 526, IDE_IS_SETTINGS.MC33816_ALERT_ON_DAC_WR_DURING_AUTO_CAL, "Core DAC-Write during zero compensation auto-calibration"));
            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 527, IDE_IS_SETTINGS.MC33916_ALERT_ON_PRIOR_ZERO_CAL_GAIN_NOT_MAX, "Zero-compensation auto calibration while dif-amp not at maximum"));
            _settingsList.Add(new OneSetting(TabType.Mc33816CurrentSense, 528, IDE_IS_SETTINGS.MC33916_ALERT_ON_ZERO_CAL_TERMINATED_EARLY, "Zero-compensation auto calibration terminated early (<62 us after start)"));

            _settingsList.Add(new OneSetting(TabType.Mc33816VBoost, 540, IDE_IS_SETTINGS.MC33816_ALERT_ON_VBOOST_OVERVOLTAGE, "VBOOST Overvoltage, the VBOOST circuitry has exceeded the maximum allowed voltage"));
            _settingsList.Add(new OneSetting(TabType.Mc33816VBoost, 541, IDE_IS_SETTINGS.MC33816_ALERT_ON_VBOOST_DAC_OUT_OF_RANGE, "VBOOST DAC out of range"));

            _settingsList.Add(new OneSetting(TabType.Mc33816BackdoorSpi, 550, IDE_IS_SETTINGS.MC33816_ALERT_ON_BACKDOOR_SPI_BAD_ADDRESS, "Backdoor SPI Write, bad address"));
            _settingsList.Add(new OneSetting(TabType.Mc33816BackdoorSpi, 551, IDE_IS_SETTINGS.MC33816_ALERT_ON_BACKDOOR_SPI_WR_ADDR_WR_TOO_SOON, "Backdoor SPI Write, address register changed too soon"));
            _settingsList.Add(new OneSetting(TabType.Mc33816BackdoorSpi, 552, IDE_IS_SETTINGS.MC33816_ALERT_ON_BACKDOOR_SPI_WR_DATA_WR_TOO_SOON, "Backdoor SPI Write, data register changed too soon"));
            _settingsList.Add(new OneSetting(TabType.Mc33816BackdoorSpi, 553, IDE_IS_SETTINGS.MC33816_ALERT_ON_BACKDOOR_SPI_RD_ADDR_WR_TOO_SOON, "Backdoor SPI Read, address register changed too soon"));
            _settingsList.Add(new OneSetting(TabType.Mc33816BackdoorSpi, 554, IDE_IS_SETTINGS.MC33816_ALERT_ON_BACKDOOR_SPI_RD_DATA_WR_TOO_SOON, "Backdoor SPI Read, data register written at bad time"));
            _settingsList.Add(new OneSetting(TabType.Mc33816BackdoorSpi, 555, IDE_IS_SETTINGS.MC33816_ALERT_ON_BACKDOOR_SPI_RD_DATA_RD_TOO_SOON, "Backdoor SPI Read, data register read too soon"));

            _settingsList.Add(new OneSetting(TabType.GTM, 600, IDE_IS_SETTINGS.GTM_ALERT_ON_UN_IMPLEMENTED_INSTR, "Instruction is not yet implemented"));
            _settingsList.Add(new OneSetting(TabType.GTM, 601, IDE_IS_SETTINGS.GTM_ALERT_ON_BAD_CALL_JMP_RTN_ADDR, "Bad Jump, Call, or Return address"));
            _settingsList.Add(new OneSetting(TabType.GTM, 602, IDE_IS_SETTINGS.GTM_ALERT_ON_BAD_CALL_STACK_POINTER, "Bad stack address"));
            _settingsList.Add(new OneSetting(TabType.GTM, 604, IDE_IS_SETTINGS.GTM_ALERT_ON_BAD_OPERAND, "Bad operand encountered"));
            _settingsList.Add(new OneSetting(TabType.GTM, 605, IDE_IS_SETTINGS.GTM_ALERT_ON_STACK_OVERFLOW_UNDERFLOW, "Stack Overflow/Underflow encountered"));
            _settingsList.Add(new OneSetting(TabType.GTM, 606, IDE_IS_SETTINGS.GTM_ALERT_ON_BLOCKED_XOREG_ACCESS, "XOREG register access blocked (e.g., other MCS's 'rs3'"));
            _settingsList.Add(new OneSetting(TabType.GTM, 607, IDE_IS_SETTINGS.GTM_ALERT_ON_EXECUTING_OUTSIDE_LOADED_CODE_IMAGE, "Executing code outside the loaded code image"));
            _settingsList.Add(new OneSetting(TabType.GTM, 608, IDE_IS_SETTINGS.GTM_ALERT_ON_EXECUTING_OUTSIDE_CODE_DEVICE_BOUNDS, "Executing code outside the MCS RAM device boundary"));
            _settingsList.Add(new OneSetting(TabType.GTM, 609, IDE_IS_SETTINGS.GTM_ALERT_ON_INVALID_DATA_ACCESS, "Invalid Data access such as code"));
            _settingsList.Add(new OneSetting(TabType.GTM, 610, IDE_IS_SETTINGS.GTM_ALERT_ON_DATA_ACCESS_OUTSIDE_MCS_RAM_BOUNDS, "Data access outside the MCS RAM device boundary"));
            _settingsList.Add(new OneSetting(TabType.GTM, 611, IDE_IS_SETTINGS.GTM_ALERT_ON_RESERVED_VALUE, "Writing a register with a reserved value, e.g., MCS[i]_REG_PROT.WPROT3"));
            _settingsList.Add(new OneSetting(TabType.GTM, 612, IDE_IS_SETTINGS.GTM_ALERT_ON_TOP_LEVEL_GTM_RF_PROTECT_ENABLED, "Writing a register disabled by GTM Top Level 'RF_PROT' enabled."));
            _settingsList.Add(new OneSetting(TabType.GTM, 614, IDE_IS_SETTINGS.GTM_ALERT_ON_WRITING_READ_ONLY_REGISTER, "MCS attempting to write a read-only register (e.g.: 'tbu_ts0'"));
            _settingsList.Add(new OneSetting(TabType.GTM, 615, IDE_IS_SETTINGS.GTM_ALERT_ON_WURM_FROM_HELL, "Waiting on a WURM that can't possibly end ('WURM From Hell')"));
            _settingsList.Add(new OneSetting(TabType.GTM, 616, IDE_IS_SETTINGS.GTM_ALERT_ON_UN_CREATED_MCS_CHAN_ENABLED, "An MCS channel that has not been created has been enabled."));
            // The caption comes from the gtmMultiplyLowerWordOverrwrite constant rather than from
            // a literal.
            _settingsList.Add(new OneSetting(TabType.GTM, 617, IDE_IS_SETTINGS.GTM_ALERT_ON_R4_RESULT_ON_DIVIDE_OR_MULTIPLY, gtmMultiplyLowerWordOverrwrite));
            _settingsList.Add(new OneSetting(TabType.GTM, 618, IDE_IS_SETTINGS.GTM_ALERT_ON_MULU_THEN_WAIT_OR_MASTER_BUS, "Unsigned Multiply (MULU) then wait or bus master pipeline flush"));
            _settingsList.Add(new OneSetting(TabType.GTM, 619, IDE_IS_SETTINGS.GTM_ALERT_ON_BAD_BUS_MASTER_ACCESS, "Bad 'Bus Master' Access (internal bus that supports access an MCS accessing resourcing within its own cluster)"));
            _settingsList.Add(new OneSetting(TabType.GTM, 620, IDE_IS_SETTINGS.GTM_ALERT_ON_NONSENSICAL_OPCODE, "Nonsensical opcode such as 'POP R7' (R7 decrements, popped value is discarded)"));
            _settingsList.Add(new OneSetting(TabType.GTM, 621, IDE_IS_SETTINGS.GTM_ALERT_ON_MRDIO_INTO_RSX_REGISTER, "The 'mrdio' instruction, the result cannot go into a 'rsx' register."));

            // Diagnostic: each warning suppression ID must be unique
            foreach (OneSetting oneSetting in _settingsList)
            {
                // Compares every pair in the catalogue. The reference-inequality test stops an
                // entry from matching itself. A duplicate pair is reported twice, once from each
                // side.
                int oneId = oneSetting._warningSuppressionId;
                foreach (OneSetting setting in _settingsList)
                {
                    int secondId = setting._warningSuppressionId;
                    if (oneId == secondId && oneSetting != setting)
                    {
                        Gasket.Bug("Duplicate warning suppression ID: " + oneId);
                    }
                }
            }
            MasterLog.Delta(LogType.Startup, "Message Dlg Init; Duplicate ID Diagnostics Done");

            // Cross-checks the catalogue against Gasket for every IDE_IS_SETTINGS value in the
            // window below. Each such value must be listed here exactly when
            // Gasket.GetIsDevToolAlert returns true for it.
            foreach (IDE_IS_SETTINGS ideIsSetting in Enum.GetValues(typeof(IDE_IS_SETTINGS)))
            {
                // Both bounds are exclusive, so the values 11234 and 11426 themselves are not
                // checked. Enum values outside this window are never compared against the
                // catalogue.
                if ((int)ideIsSetting > 11234
                    && (int)ideIsSetting < 11426)
                {
                    bool temp;
                    // temp receives Gasket's flag for this enum value. It is only read for the two
                    // tests below, never stored.
                    Gasket.GetIsDevToolAlert(ideIsSetting, out temp);
                    bool foundOne = false;
                    foreach (OneSetting oneSetting in _settingsList)
                    {
                        if (oneSetting._ideIsSetting == ideIsSetting)
                        {
                            foundOne = true;
                        }
                    }
                    // Listed in the catalogue but flagged false by Gasket, so it is reported as a
                    // non-alert present in this code.
                    if (foundOne && !temp)
                    {
                        Gasket.Bug("The following non-alert is in the c# code: " + ideIsSetting);
                    }
                    else if (!foundOne & temp)
                    {
                        // Flagged true by Gasket but with no catalogue entry, which means no
                        // checkbox shows it and LookupId can never return it.
                        Gasket.Bug("The following alert is missing from the c# code: " + ideIsSetting);
                    }
                }
            }
            MasterLog.Delta(LogType.Startup, "Message Dlg Init; All Settings Covered Done");

            MasterLog.Delta(LogType.Startup, "Message Dlg Static Init; End");
            cnt++;
        }
        // END   *******************  Static Constructor ***********************

        // BEGIN *******************  Dynamic Constructor and Dynamic fields **************
        public MessagesDlg()
        {
            // Builds one dialog in a fixed sequence: designer controls, then layout diagnostics,
            // then placing the shared checkboxes on the tabs that apply, then their checked state
            // from Gasket, then removal of tabs that do not apply, and finally the last selected
            // tab.
            MasterLog.Delta(LogType.Gui, "Message Dlg Dynamic Init: Start");

            // Must come first: every tab page field used below is null until InitializeComponent
            // creates it.
            InitializeComponent();
            _i = this;

            // InitializeComponent sets StartPosition to Manual, so Windows Forms does not pick a
            // position itself. This base-class call runs once the controls exist.
            SetInitialLocation();

            // Do some diagnostics; The view in the GUI Designer cannot be changed, so this is a manual consistency check
            foreach (TabType tabType in Enum.GetValues(typeof(TabType)))
            {
                // Round-trip check: GetTabPage and GetTabType must agree for every TabType.
                // Because GetTabType falls back to General, any unmapped page other than General's
                // own fails here.
                TabPage tp = GetTabPage(tabType);
                if (GetTabType(tp) != tabType)
                {
                    Gasket.Bug("Diagnostic Failure, tab page types mismatch");
                }

                // Compares with the designer captions before the Mc33816 pages are renamed further
                // down. Running it after the renaming would report a mismatch for each of those
                // pages.
                string tabName = GetTabName(tabType);
                if (tp.Text != tabName)
                {
                    Gasket.Bug("Tab Page Name Mismatch");
                }
            }
            foreach (object o in Controls)
            {
                TabPage tp = o as TabPage;
                if (tp != null)
                {
                    TabType tabType = GetTabType(tp);
                    if (GetTabPage(tabType) != tp)
                    {
                        Gasket.Bug("Diagnostic Failure, tab page mismatch");
                    }
                }
            }
            // diagnostics done

            IsAnyETpu anyEtpu;
            IsAnyCpu32 anyCpu;
            IsAnyMc33816 anyMc33816;
            IsAnyGtm anyGtm;
            int cnt;
            // Asks once which target families the project contains. The same answers drive tab
            // placement, tab removal and the Mc33816 captions. This local cnt hides the static
            // field of the same name.
            ProjectFile.IsAnyTargetType(out anyEtpu, out anyCpu, out anyMc33816, out anyGtm, out cnt);

            // Put each control on the appropriatge tab
            foreach (OneSetting oneSetting in _settingsList)
            {
                // General settings always get generalTabPage. Every other group gets its page only
                // when its target family is present; otherwise the result is null. Example: in a
                // project with no GTM target, every TabType.GTM entry gets null.
                TabPage tabPage =
                      oneSetting.TabType == TabType.General ? generalTabPage
                    : anyEtpu == IsAnyETpu.Yes && oneSetting.TabType == TabType.ETpuGeneral ? eTpuGeneralTabPage
                    : anyEtpu == IsAnyETpu.Yes && oneSetting.TabType == TabType.ETpuMdu ? eTpuMduTabPage
                    : anyEtpu == IsAnyETpu.Yes && oneSetting.TabType == TabType.ETpuAngle ? eTpuAngleTabPage
                    : anyEtpu == IsAnyETpu.Yes && oneSetting.TabType == TabType.ETpuMotorControl ? eTpuMotorControlTabPage
                    : anyEtpu == IsAnyETpu.Yes && oneSetting.TabType == TabType.ETpuStacBus ? eTpuStacBusTabPage
                    : anyCpu == IsAnyCpu32.Yes && oneSetting.TabType == TabType.Cpu32 ? cpuTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816Core ? mc33816CoreTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816Wait ? mc33816WaitTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816Intr ? mc33816IntrTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816AccessRights ? mc33816AccessRightsTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816OutputDriver ? mc33816OutputDriverTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816CurrentSense ? mc33816CurrentSenseTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816VBoost ? mc33816VBoostTabPage
                    : anyMc33816 == IsAnyMc33816.Yes && oneSetting.TabType == TabType.Mc33816BackdoorSpi ? mc33816BackdoorSpiTabPage
                    : anyGtm == IsAnyGtm.Yes && oneSetting.TabType == TabType.GTM ? gtmTabPage
                    : null;
                // Settings with no page are not added to this dialog. They stay in _settingsList,
                // OkBtn_Click still writes them, and SetDllHowToDisableMessages still reports
                // them.
                if (tabPage != null)
                {
                    // Every dialog reuses the same static checkbox objects. Adding one here moves
                    // it off any earlier dialog's tab page, because a Windows Forms control has
                    // only one parent.
                    tabPage.Controls.Add(oneSetting);
                    oneSetting.SetToolTipText(toolTip1);
                }
            }
            MasterLog.Delta(LogType.Gui, "Message Dlg Dynamic Init: Controls Added");

            // Set locations of the controls
            foreach (object o in messagesTabControl.Controls)
            {
                TabPage tabPage = o as TabPage;
                if (tabPage != null)
                {
                    // Layout starts again at y = 10 on each page and moves down 20 pixels per
                    // checkbox, in the order the checkboxes were added, which is catalogue order.
                    // The eighth checkbox on a page lands at 10 + 7 × 20 = 150. Other controls on
                    // a page are skipped and do not advance y.
                    int y = 10;
                    foreach (object o1 in tabPage.Controls)
                    {
                        OneSetting oneSetting = o1 as OneSetting;
                        if (oneSetting != null)
                        {
                            // x stays at 10 for every checkbox; AutoSize lets long captions extend
                            // to the right, and AutoScroll on most pages lets long lists scroll.
                            oneSetting.Location = new Point(10, y);

                            IDE_IS_SETTINGS ideIsSetting = oneSetting._ideIsSetting;
                            bool oldSetting;
                            bool doSet = false;
                            bool newSetting = false;
                            // doSet goes in as false, matching the other read calls in this file;
                            // write calls pass true. The out doSet result is not used. newSetting
                            // is passed by ref, preset to false, and comes back holding the value
                            // assigned to Checked.
                            Gasket.GetSetIdeIsSetting(ideIsSetting, doSet, out oldSetting, ref newSetting, out doSet);
                            oneSetting.Checked = newSetting;
                            y += 20;
                        }
                    }
                }
            }
            MasterLog.Delta(LogType.Gui, "Message Dlg Dynamic Init: Controls Repositioned");

            // Remove tab pages which do not apply
            if (anyEtpu == IsAnyETpu.No)
            {
                // Removal happens only after placement and layout. Removing a page shifts the
                // index of every later page, so tab indexes always refer to positions among the
                // visible pages.
                messagesTabControl.Controls.Remove(eTpuGeneralTabPage);
                messagesTabControl.Controls.Remove(eTpuMduTabPage);
                messagesTabControl.Controls.Remove(eTpuAngleTabPage);
                messagesTabControl.Controls.Remove(eTpuStacBusTabPage);
                messagesTabControl.Controls.Remove(eTpuMotorControlTabPage);
            }
            if (anyCpu == IsAnyCpu32.No)
            {
                messagesTabControl.Controls.Remove(cpuTabPage);
            }
            // When the count is above 1, the captions keep the 'MC33816 ' prefix, e.g. 'MC33816
            // Core'; otherwise they shrink to 'Core', 'Wait' and so on. These captions change only
            // the visible tab text. GetTabName keeps returning the lookup table's names.
            if (anyMc33816 == IsAnyMc33816.Yes)
            {
                string multiDevice = cnt > 1 ? "MC33816 " : "";
                mc33816CoreTabPage.Text = multiDevice + "Core";
                mc33816WaitTabPage.Text = multiDevice + "Wait";
                mc33816IntrTabPage.Text = multiDevice + "Interrupts";
                mc33816AccessRightsTabPage.Text = multiDevice + "Access Rights";
                mc33816OutputDriverTabPage.Text = multiDevice + "Output Driver";
                mc33816CurrentSenseTabPage.Text = multiDevice + "Current Sense";
                mc33816VBoostTabPage.Text = multiDevice + "VBoost";
                mc33816BackdoorSpiTabPage.Text = multiDevice + "Backdoor SPI";
            }
            else
            {
                // Without Mc33816 targets, all eight of its pages go. None of them received
                // checkboxes above, because their branches required IsAnyMc33816.Yes.
                messagesTabControl.Controls.Remove(mc33816CoreTabPage);
                messagesTabControl.Controls.Remove(mc33816OutputDriverTabPage);
                messagesTabControl.Controls.Remove(mc33816CurrentSenseTabPage);
                messagesTabControl.Controls.Remove(mc33816WaitTabPage);
                messagesTabControl.Controls.Remove(mc33816IntrTabPage);
                messagesTabControl.Controls.Remove(mc33816VBoostTabPage);
                messagesTabControl.Controls.Remove(mc33816BackdoorSpiTabPage);
                messagesTabControl.Controls.Remove(mc33816AccessRightsTabPage);
            }
            if (anyGtm == IsAnyGtm.No)
            {
                messagesTabControl.Controls.Remove(gtmTabPage);
            }

            // The saved index is applied only if it falls within the current tab count. Example:
            // with 3 visible tabs and a saved index of 5, the control keeps the designer's
            // selection of 0.
            if (_lastSelectedIndex >= 0 && _lastSelectedIndex < messagesTabControl.Controls.Count)
            {
                messagesTabControl.SelectedIndex = _lastSelectedIndex;
            }

            MasterLog.Delta(LogType.Gui, "Message Dlg Dynamic Init: Controls Done");
        }
        /// <summary>
        /// Hands the base class the static instance, so the location and size stored by one dialog
        /// are what the next one starts from.
        /// </summary>
        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }
        // END   *******************  Dynamic Constructor and Dynamic fields **************

        // BEGIN *******************  Event Handlers **************
        void TabControl_Click(object sender, EventArgs e)
        {
            // Stores the index only on the tab control's Click event. The value is a position
            // among the tabs visible in this dialog, not a TabType.
            _lastSelectedIndex = messagesTabControl.SelectedIndex;
        }
        // END   *******************  Event Handlers **************

        // BEGIN *******************  Update restore settings functions **************
        public static void ResetDefaultIdeIsSettings()
        {
            // For every catalogue entry, reads the setting and writes back the value returned in
            // oldSetting as the new value. It does this regardless of target family and never
            // touches a checkbox.
            foreach (OneSetting oneSetting in _settingsList)
            {
                IDE_IS_SETTINGS ideIsSetting = oneSetting._ideIsSetting;
                bool newSetting = false;
                bool oldSetting;
                bool doSet;
                Gasket.GetSetIdeIsSetting(ideIsSetting, false, out oldSetting, ref newSetting, out doSet);
                // The first call's newSetting result is discarded; only oldSetting is carried into
                // the write that follows.
                newSetting = oldSetting;
                Gasket.GetSetIdeIsSetting(ideIsSetting, true, out oldSetting, ref newSetting, out doSet);
            }
        }

        public static void SaveIdeIsSettings(XmlWriter writer)
        {
            // Writes one ide_is_setting element. Its children are only the settings whose current
            // value differs from the oldSetting Gasket returns. When nothing differs, the element
            // is written empty.
            writer.WriteStartElement("ide_is_setting");
            IsAnyETpu anyEtpu;
            IsAnyCpu32 anyCpu;
            IsAnyMc33816 anyMc33816;
            IsAnyGtm anyGtm;
            int cnt;
            // Uses the same target-family query as the constructor, so saving and showing agree on
            // which groups count.
            ProjectFile.IsAnyTargetType(out anyEtpu, out anyCpu, out anyMc33816, out anyGtm, out cnt);
            foreach (OneSetting oneSetting in _settingsList)
            {
                // Skips settings of target families the project lacks. It relies on the same
                // family tests that decide tab removal in the constructor, so those values are
                // neither written nor synced to a checkbox.
                if (anyEtpu == IsAnyETpu.No && IsETpuSetting(oneSetting)
                 || anyCpu == IsAnyCpu32.No && IsCpu32Setting(oneSetting)
                 || anyMc33816 == IsAnyMc33816.No && IsMc33816Setting(oneSetting)
                 || anyGtm == IsAnyGtm.No && IsGtmSetting(oneSetting))
                {
                    continue;
                }
                IDE_IS_SETTINGS ideIsSetting = oneSetting._ideIsSetting;
                bool defaultBool = false, oneSetting1 = false;
                bool oldSetting;
                bool doSet;
                // A read call (false flag): oneSetting1 receives the current value, and oldSetting
                // receives the value it is compared with below.
                Gasket.GetSetIdeIsSetting(ideIsSetting, defaultBool, out oldSetting, ref oneSetting1, out doSet);
                // Keeps the shared checkbox in step with the value just read, even when no dialog
                // is open.
                oneSetting.Checked = oneSetting1;
                if (oldSetting != oneSetting1)
                {
                    writer.WriteStartElement(ideIsSetting.ToString());
                    // The element name is the enum member name, and val is bool.ToString. Example:
                    // <ALERT_ON_ZERO_DIVIDE val="False" />. RestoreIdeIsSettings parses the name
                    // back with Enum.Parse, so renaming an enum member stops the restore at that
                    // element in files saved earlier.
                    writer.WriteAttributeString("val", oneSetting1.ToString());
                    writer.WriteEndElement();
                }
            }
            // Closes ide_is_setting even when no child was written, so the reader always finds a
            // matching end tag.
            writer.WriteEndElement();
        }

        public static void RestoreIdeIsSettings(XmlReader reader)
        {
            // Reads the children written by SaveIdeIsSettings and applies each one. The first Read
            // moves off the node the caller left the reader on. The loop then handles one child
            // per pass. It ends at the first non-start node, which it consumes, or at the first
            // child that cannot be applied.
            bool bail = false;
            reader.Read();
            while (!reader.EOF && !bail)
            {
                // IsStartElement first moves past whitespace and comments, so only elements and
                // end tags reach the two branches below.
                if (reader.IsStartElement())
                {
                    try
                    {
                        // Enum.Parse matches the element name case-sensitively and throws for any
                        // name that is not an IDE_IS_SETTINGS member. The catch turns that into
                        // bail, which ends the loop with the reader left on that element.
                        IDE_IS_SETTINGS enumId = (IDE_IS_SETTINGS)Enum.Parse(typeof(IDE_IS_SETTINGS), reader.Name);
                        bool defaultVal = true;
                        // ReadXmlBool receives true as the default to use for the val attribute.
                        bool settingVal = ProjectFile.ReadXmlBool(reader, defaultVal, "val");
                        bool doSet;
                        // The true flag writes settingVal. defaultVal has already served as
                        // ReadXmlBool's default; here it is simply overwritten by the out result.
                        Gasket.GetSetIdeIsSetting(enumId, true, out defaultVal,
                            ref settingVal, out doSet);
                    }
                    catch
                    {
                        bail = true;
                    }
                    if (!bail)
                    {
                        // Skip moves past the whole child element, including an empty one such as
                        // <ALERT_ON_ZERO_DIVIDE val="True" />, onto the next node.
                        reader.Skip();
                    }
                }
                else
                {
                    // Reaching an end tag, normally the closing ide_is_setting, consumes it so the
                    // caller continues after this block.
                    reader.Read();
                    break;
                }
            }
        }
        void OkBtn_Click(object sender, EventArgs e)
        {
            // Writes every catalogue entry's checkbox state, including entries whose tab this
            // dialog did not show; those still hold the value last assigned to them. The button's
            // DialogResult.OK closes the dialog; this handler only writes.
            foreach (OneSetting oneSetting in _settingsList)
            {
                IDE_IS_SETTINGS ideIsSetting = oneSetting._ideIsSetting;
                bool s = oneSetting.Checked;
                bool oldSetting;
                bool doSet;
                Gasket.GetSetIdeIsSetting(ideIsSetting, true, out oldSetting, ref s, out doSet);
            }
        }

        static bool IsETpuSetting(OneSetting setting)
        {
            // These family tests must name the same TabType members that the constructor places
            // and removes per family. SaveIdeIsSettings uses them to skip settings of absent
            // targets.
            return setting.TabType == TabType.ETpuGeneral
                   || setting.TabType == TabType.ETpuMdu
                   || setting.TabType == TabType.ETpuAngle
                   || setting.TabType == TabType.ETpuMotorControl
                   || setting.TabType == TabType.ETpuStacBus;
        }

        static bool IsCpu32Setting(OneSetting setting)
        {
            return setting.TabType == TabType.Cpu32;
        }

        static bool IsMc33816Setting(OneSetting setting)
        {
            // All eight Mc33816 tab types, matching the eight pages removed together in the
            // constructor.
            return setting.TabType == TabType.Mc33816Core
                   || setting.TabType == TabType.Mc33816OutputDriver
                   || setting.TabType == TabType.Mc33816CurrentSense
                   || setting.TabType == TabType.Mc33816Wait
                   || setting.TabType == TabType.Mc33816Intr
                   || setting.TabType == TabType.Mc33816VBoost
                   || setting.TabType == TabType.Mc33816BackdoorSpi
                   || setting.TabType == TabType.Mc33816AccessRights;
        }

        static bool IsGtmSetting(OneSetting setting)
        {
            return setting.TabType == TabType.GTM;
        }

        void HelpBtn_Click(object sender, EventArgs e)
        {
            // Opens the help topic keyed 'HELP_DLG_MESSAGES' through the main form; the sender is
            // passed along.
            MainForm.Form.OpenHelp2(sender, "HELP_DLG_MESSAGES", "");
        }
        // END   *******************  Update restore settings functions **************

        // BEGIN *******************  Tab name functions ***********************
        TabType GetTabType(TabPage tabpage)
        {
            // Reverse of GetTabPage: tries every TabType until the page matches.
            foreach (TabType tabType in Enum.GetValues(typeof(TabType)))
            {
                if (GetTabPage(tabType) == tabpage)
                {
                    return tabType;
                }
            }

            // A page that no TabType maps to, including null, comes back as General.
            return TabType.General;
        }

        TabPage GetTabPage(TabType tabType)
        {
            // Between the two switches, every TabType member is covered. Example: TabType.Cpu32
            // misses the first switch and returns cpuTabPage from the second.
            switch (tabType)
            {
                case TabType.ETpuStacBus:
                    return eTpuStacBusTabPage;
                case TabType.ETpuAngle:
                    return eTpuAngleTabPage;
                case TabType.ETpuMdu:
                    return eTpuMduTabPage;
                case TabType.ETpuGeneral:
                    return eTpuGeneralTabPage;
                case TabType.General:
                    return generalTabPage;
            }

            switch (tabType)
            {
                case TabType.GTM:
                    return gtmTabPage;
                case TabType.Mc33816BackdoorSpi:
                    return mc33816BackdoorSpiTabPage;
                case TabType.Mc33816VBoost:
                    return mc33816VBoostTabPage;
                case TabType.Mc33816CurrentSense:
                    return mc33816CurrentSenseTabPage;
                case TabType.Mc33816OutputDriver:
                    return mc33816OutputDriverTabPage;
                case TabType.Mc33816AccessRights:
                    return mc33816AccessRightsTabPage;
                case TabType.Mc33816Intr:
                    return mc33816IntrTabPage;
                case TabType.Mc33816Wait:
                    return mc33816WaitTabPage;
                case TabType.Mc33816Core:
                    return mc33816CoreTabPage;
                case TabType.Cpu32:
                    return cpuTabPage;
                case TabType.ETpuMotorControl:
                    return eTpuMotorControlTabPage;
            }
            // Reached only for a value outside both switches, such as a cast integer above 15.
            return null;
        }

        static string GetTabName(TabType tabType)
        {
            // Searches the lookup table linearly instead of indexing it, so the result does not
            // depend on table order. A TabType with no entry yields '???'. Example:
            // GetTabName(TabType.Cpu32) returns 'CPU'.
            string tabName = "???";
            foreach (TabNameLookup lookup in _tabNameLookup)
            {
                if (lookup.TabType == tabType)
                {
                    tabName = lookup.TabName;
                    break;
                }
            }

            return tabName;
        }
        // END   *******************  Tab name functions ***********************

        // BEGIN *******************  Control stuff ***********************
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns toolTip1, before the base
            // form disposes its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the 16 tab pages and the three buttons. Pages are added to messagesTabControl in
        /// the order listed, and that order sets their initial indexes; gtmTabPage comes before the
        /// Mc33816 pages, unlike in TabType. The constructor removes some pages later. Ok and
        /// Cancel carry DialogResult values and also serve as AcceptButton and CancelButton.
        /// StartPosition is Manual.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            messagesTabControl = new TabControl();
            generalTabPage = new TabPage();
            eTpuGeneralTabPage = new TabPage();
            eTpuMduTabPage = new TabPage();
            eTpuAngleTabPage = new TabPage();
            eTpuStacBusTabPage = new TabPage();
            eTpuMotorControlTabPage = new TabPage();
            cpuTabPage = new TabPage();
            gtmTabPage = new TabPage();
            mc33816CoreTabPage = new TabPage();
            mc33816WaitTabPage = new TabPage();
            mc33816IntrTabPage = new TabPage();
            mc33816AccessRightsTabPage = new TabPage();
            mc33816OutputDriverTabPage = new TabPage();
            mc33816CurrentSenseTabPage = new TabPage();
            mc33816VBoostTabPage = new TabPage();
            mc33816BackdoorSpiTabPage = new TabPage();
            cancelBtn = new Button();
            helpBtn = new Button();
            okBtn = new Button();
            toolTip1 = new ToolTip(components);
            messagesTabControl.SuspendLayout();
            SuspendLayout();
            // 
            // messagesTabControl
            // 
            messagesTabControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left)
                        | AnchorStyles.Right);
            messagesTabControl.Controls.Add(generalTabPage);
            messagesTabControl.Controls.Add(eTpuGeneralTabPage);
            messagesTabControl.Controls.Add(eTpuMduTabPage);
            messagesTabControl.Controls.Add(eTpuAngleTabPage);
            messagesTabControl.Controls.Add(eTpuStacBusTabPage);
            messagesTabControl.Controls.Add(eTpuMotorControlTabPage);
            messagesTabControl.Controls.Add(cpuTabPage);
            messagesTabControl.Controls.Add(gtmTabPage);
            messagesTabControl.Controls.Add(mc33816CoreTabPage);
            messagesTabControl.Controls.Add(mc33816WaitTabPage);
            messagesTabControl.Controls.Add(mc33816IntrTabPage);
            messagesTabControl.Controls.Add(mc33816AccessRightsTabPage);
            messagesTabControl.Controls.Add(mc33816OutputDriverTabPage);
            messagesTabControl.Controls.Add(mc33816CurrentSenseTabPage);
            messagesTabControl.Controls.Add(mc33816VBoostTabPage);
            messagesTabControl.Controls.Add(mc33816BackdoorSpiTabPage);
            messagesTabControl.Location = new Point(12, 12);
            messagesTabControl.Multiline = true;
            messagesTabControl.Name = "messagesTabControl";
            messagesTabControl.SelectedIndex = 0;
            messagesTabControl.Size = new Size(742, 538);
            messagesTabControl.TabIndex = 0;
            messagesTabControl.Click += TabControl_Click;
            // 
            // generalTabPage
            // 
            generalTabPage.AutoScroll = true;
            generalTabPage.Location = new Point(4, 40);
            generalTabPage.Name = "generalTabPage";
            generalTabPage.Padding = new Padding(3);
            generalTabPage.Size = new Size(734, 494);
            generalTabPage.TabIndex = 0;
            generalTabPage.Text = "General";
            generalTabPage.UseVisualStyleBackColor = true;
            // 
            // eTpuGeneralTabPage
            // 
            eTpuGeneralTabPage.AutoScroll = true;
            eTpuGeneralTabPage.Location = new Point(4, 40);
            eTpuGeneralTabPage.Name = "eTpuGeneralTabPage";
            eTpuGeneralTabPage.Padding = new Padding(3);
            eTpuGeneralTabPage.Size = new Size(734, 468);
            eTpuGeneralTabPage.TabIndex = 1;
            eTpuGeneralTabPage.Text = "eTPU General";
            eTpuGeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // eTpuMduTabPage
            // 
            eTpuMduTabPage.AutoScroll = true;
            eTpuMduTabPage.Location = new Point(4, 40);
            eTpuMduTabPage.Name = "eTpuMduTabPage";
            eTpuMduTabPage.Padding = new Padding(3);
            eTpuMduTabPage.Size = new Size(734, 468);
            eTpuMduTabPage.TabIndex = 2;
            eTpuMduTabPage.Text = "eTPU MDU";
            eTpuMduTabPage.UseVisualStyleBackColor = true;
            // 
            // eTpuAngleTabPage
            // 
            eTpuAngleTabPage.AutoScroll = true;
            eTpuAngleTabPage.Location = new Point(4, 40);
            eTpuAngleTabPage.Name = "eTpuAngleTabPage";
            eTpuAngleTabPage.Padding = new Padding(3);
            eTpuAngleTabPage.Size = new Size(734, 468);
            eTpuAngleTabPage.TabIndex = 3;
            eTpuAngleTabPage.Text = "eTPU Angle";
            eTpuAngleTabPage.UseVisualStyleBackColor = true;
            // 
            // eTpuStacBusTabPage
            // 
            eTpuStacBusTabPage.AutoScroll = true;
            eTpuStacBusTabPage.Location = new Point(4, 40);
            eTpuStacBusTabPage.Name = "eTpuStacBusTabPage";
            eTpuStacBusTabPage.Padding = new Padding(3);
            eTpuStacBusTabPage.Size = new Size(734, 468);
            eTpuStacBusTabPage.TabIndex = 4;
            eTpuStacBusTabPage.Text = "eTPU STAC Bus";
            eTpuStacBusTabPage.UseVisualStyleBackColor = true;
            // 
            // eTpuMotorControlTabPage
            // 
            eTpuMotorControlTabPage.AutoScroll = true;
            eTpuMotorControlTabPage.Location = new Point(4, 40);
            eTpuMotorControlTabPage.Name = "eTpuMotorControlTabPage";
            eTpuMotorControlTabPage.Padding = new Padding(3);
            eTpuMotorControlTabPage.Size = new Size(734, 468);
            eTpuMotorControlTabPage.TabIndex = 4;
            eTpuMotorControlTabPage.Text = "eTPU Motor Control";
            eTpuMotorControlTabPage.UseVisualStyleBackColor = true;
            // 
            // cpuTabPage
            // 
            cpuTabPage.AutoScroll = true;
            cpuTabPage.Location = new Point(4, 40);
            cpuTabPage.Name = "cpuTabPage";
            cpuTabPage.Padding = new Padding(3);
            cpuTabPage.Size = new Size(734, 468);
            cpuTabPage.TabIndex = 5;
            cpuTabPage.Text = "CPU";
            cpuTabPage.UseVisualStyleBackColor = true;
            // 
            // gtmTabPage
            // 
            gtmTabPage.AutoScroll = true;
            gtmTabPage.Location = new Point(4, 40);
            gtmTabPage.Name = "gtmTabPage";
            gtmTabPage.Padding = new Padding(3);
            gtmTabPage.Size = new Size(734, 468);
            gtmTabPage.TabIndex = 5;
            gtmTabPage.Text = "GTM";
            gtmTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816CoreTabPage
            // 
            mc33816CoreTabPage.AutoScroll = true;
            mc33816CoreTabPage.Location = new Point(4, 40);
            mc33816CoreTabPage.Name = "mc33816CoreTabPage";
            mc33816CoreTabPage.Padding = new Padding(3);
            mc33816CoreTabPage.Size = new Size(734, 468);
            mc33816CoreTabPage.TabIndex = 6;
            mc33816CoreTabPage.Text = "MC33816 Core";
            mc33816CoreTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816WaitTabPage
            // 
            mc33816WaitTabPage.Location = new Point(4, 40);
            mc33816WaitTabPage.Name = "mc33816WaitTabPage";
            mc33816WaitTabPage.Padding = new Padding(3);
            mc33816WaitTabPage.Size = new Size(734, 468);
            mc33816WaitTabPage.TabIndex = 7;
            mc33816WaitTabPage.Text = "MC33816 Wait";
            mc33816WaitTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816IntrTabPage
            // 
            mc33816IntrTabPage.Location = new Point(4, 40);
            mc33816IntrTabPage.Name = "mc33816IntrTabPage";
            mc33816IntrTabPage.Padding = new Padding(3);
            mc33816IntrTabPage.Size = new Size(734, 468);
            mc33816IntrTabPage.TabIndex = 8;
            mc33816IntrTabPage.Text = "MC33816 Interrupts";
            mc33816IntrTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816AccessRightsTabPage
            // 
            mc33816AccessRightsTabPage.Location = new Point(4, 40);
            mc33816AccessRightsTabPage.Name = "mc33816AccessRightsTabPage";
            mc33816AccessRightsTabPage.Padding = new Padding(3);
            mc33816AccessRightsTabPage.Size = new Size(734, 468);
            mc33816AccessRightsTabPage.TabIndex = 9;
            mc33816AccessRightsTabPage.Text = "MC33816 Access Rights";
            mc33816AccessRightsTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816OutputDriverTabPage
            // 
            mc33816OutputDriverTabPage.AutoScroll = true;
            mc33816OutputDriverTabPage.Location = new Point(4, 40);
            mc33816OutputDriverTabPage.Name = "mc33816OutputDriverTabPage";
            mc33816OutputDriverTabPage.Padding = new Padding(3);
            mc33816OutputDriverTabPage.Size = new Size(734, 468);
            mc33816OutputDriverTabPage.TabIndex = 10;
            mc33816OutputDriverTabPage.Text = "MC33816 Output Driver";
            mc33816OutputDriverTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816CurrentSenseTabPage
            // 
            mc33816CurrentSenseTabPage.AutoScroll = true;
            mc33816CurrentSenseTabPage.Location = new Point(4, 40);
            mc33816CurrentSenseTabPage.Name = "mc33816CurrentSenseTabPage";
            mc33816CurrentSenseTabPage.Padding = new Padding(3);
            mc33816CurrentSenseTabPage.Size = new Size(734, 468);
            mc33816CurrentSenseTabPage.TabIndex = 11;
            mc33816CurrentSenseTabPage.Text = "MC33816 Current Sense";
            mc33816CurrentSenseTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816VBoostTabPage
            // 
            mc33816VBoostTabPage.Location = new Point(4, 40);
            mc33816VBoostTabPage.Name = "mc33816VBoostTabPage";
            mc33816VBoostTabPage.Padding = new Padding(3);
            mc33816VBoostTabPage.Size = new Size(734, 468);
            mc33816VBoostTabPage.TabIndex = 12;
            mc33816VBoostTabPage.Text = "MC33816 VBoost";
            mc33816VBoostTabPage.UseVisualStyleBackColor = true;
            // 
            // mc33816BackdoorSpiTabPage
            // 
            mc33816BackdoorSpiTabPage.Location = new Point(4, 40);
            mc33816BackdoorSpiTabPage.Name = "mc33816BackdoorSpiTabPage";
            mc33816BackdoorSpiTabPage.Padding = new Padding(3);
            mc33816BackdoorSpiTabPage.Size = new Size(734, 468);
            mc33816BackdoorSpiTabPage.TabIndex = 13;
            mc33816BackdoorSpiTabPage.Text = "MC33816 SPI Backdoor";
            mc33816BackdoorSpiTabPage.UseVisualStyleBackColor = true;
            // 
            // cancelBtn
            // 
            cancelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(226, 560);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(98, 23);
            cancelBtn.TabIndex = 39;
            cancelBtn.Text = "&Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            // 
            // helpBtn
            // 
            helpBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            helpBtn.Location = new Point(368, 560);
            helpBtn.Name = "helpBtn";
            helpBtn.Size = new Size(98, 23);
            helpBtn.TabIndex = 38;
            helpBtn.Text = "&Help";
            helpBtn.UseVisualStyleBackColor = true;
            helpBtn.Click += HelpBtn_Click;
            // 
            // okBtn
            // 
            okBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            okBtn.DialogResult = DialogResult.OK;
            okBtn.Location = new Point(84, 560);
            okBtn.Name = "okBtn";
            okBtn.Size = new Size(98, 23);
            okBtn.TabIndex = 37;
            okBtn.Text = "&Ok";
            okBtn.UseVisualStyleBackColor = true;
            okBtn.Click += OkBtn_Click;
            // 
            // MessagesDlg
            // 
            AcceptButton = okBtn;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelBtn;
            ClientSize = new Size(766, 592);
            Controls.Add(cancelBtn);
            Controls.Add(helpBtn);
            Controls.Add(okBtn);
            Controls.Add(messagesTabControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessagesDlg";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Messages Options";
            messagesTabControl.ResumeLayout(false);
            ResumeLayout(false);

        }

        /// <summary>
        /// Owns toolTip1, which is created with this container, and is disposed in Dispose.
        /// </summary>
        System.ComponentModel.IContainer components;
        /// <summary>
        /// Its tab pages are the parents the constructor moves the shared checkboxes onto, and its
        /// Click event drives TabControl_Click.
        /// </summary>
        TabControl messagesTabControl;
        TabPage generalTabPage;
        TabPage eTpuGeneralTabPage;
        Button cancelBtn;
        Button helpBtn;
        Button okBtn;
        TabPage eTpuMduTabPage;
        TabPage eTpuAngleTabPage;
        TabPage eTpuStacBusTabPage;
        TabPage eTpuMotorControlTabPage;
        TabPage cpuTabPage;
        TabPage gtmTabPage;
        TabPage mc33816CoreTabPage;
        TabPage mc33816OutputDriverTabPage;
        TabPage mc33816CurrentSenseTabPage;
        TabPage mc33816WaitTabPage;
        TabPage mc33816IntrTabPage;
        TabPage mc33816VBoostTabPage;
        TabPage mc33816BackdoorSpiTabPage;
        TabPage mc33816AccessRightsTabPage;
        /// <summary>
        /// Public, and passed to every placed checkbox's SetToolTipText. It belongs to components,
        /// so disposing the dialog disposes it.
        /// </summary>
        public ToolTip toolTip1;
        // END   *******************  Control stuff ***********************
    }
}

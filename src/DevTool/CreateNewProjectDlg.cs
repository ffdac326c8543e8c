/*
 * Walks the user through three choices for a new simulation project. A category click fills up to
 * five build-script radio buttons. A build-script click shows only the device tabs that script
 * needs and refills their lists. The OK button is enabled only once every visible tab has a
 * selection. The constructor builds fixed tables of scripts and device defines and checks them
 * against installed files and against the sizes that Gasket.GetETpuMemSizes reports. The script
 * and define objects are themselves the button Tags and the ListViewItems, so handlers read state
 * straight back from the controls. After OkBtn_Click picks the project file, the caller reads
 * ProjectFileName and calls GetResults, which turns the selections into a script path, define
 * names, optional size defines and the timer-module setup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevTool
{
    public class CreateNewProjectDlg : TopDialog
    {
        // This is an ad hoc arangement. There are two "full" build scripts that have target id definition lists longer than allowed when the scripts are "called".
        // These are found in the MPC5676R and MPC577x directories and are called multiple levels deep. One is called by the other with -script and the one that calls it uses -call
        // -script must be used for valid eTPU microcode to pass the microcode and engine address parity tests.
        // To "call" the script properly, the target name in the UI, must the primary script being called not the main script. I see no way to make the primary script be called from other scripts working directly
        // from the UI. Therefore, if those scripts are chosen, the DevTool Project start up script will be generic to DevTool_Start_Project.txt. This script must be customized to call the 
        // two full build scripts before building eTPU codewizard hex from the design assultant's GUI.
        private const String MPC5676_FullSysBuildScript = @"zzz_1Sim32_3ETpuSim_MPC5676.MtDtBuild";
        private const String MPC577x_FullSysBuildScript = @"zzz_1Sim32_3ETpuSim_MPC577x.MtDtBuild";

        /// <summary>
        /// Stays an empty FileName until OkBtn_Click opens it with the path chosen in the save
        /// dialog, so the caller should read it only after an OK result.
        /// </summary>
        public FileName ProjectFileName { get { return _projectfileName; } }
        private FileName _projectfileName = new FileName();

        // Setting this to true causes the save size and location
        // to be saved between instantiations of the dialog for the
        // entire life of the DevTool.exe process.
        private static SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(SaveSize.Yes);

        /// <summary>
        /// One entry per installable build script, in the order the category handler hands them to
        /// the radio buttons.
        /// </summary>
        private List<BuildScripts> _buildScriptsList = new List<BuildScripts>();
        /// <summary>
        /// Exactly five buttons (A to E), which caps how many scripts one category may list.
        /// </summary>
        private List<RadioButton> _buildScriptBtnList = new List<RadioButton>();
        /// <summary>
        /// These objects are the rows of the timing-engine list view; they are built once and
        /// re-added on every build-script click.
        /// </summary>
        private List<ETpuBuildDefines> _eTpuBuildDefinesList = new List<ETpuBuildDefines>();
        /// <summary>
        /// Rows of the injector-driver list view, filtered by core count on each build-script
        /// click.
        /// </summary>
        private List<MC33816BuildDefines> _mc33816BuildDefinesList = new List<MC33816BuildDefines>();

        /// <summary>
        /// Holds the optional fourth engine column while it is shown, so it is added once and later
        /// removed by reference.
        /// </summary>
        private ColumnHeader _thirdETpuColumn;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox catagoryGroupBox;
        private System.Windows.Forms.RadioButton eTpuSimBtn;
        private System.Windows.Forms.RadioButton mc33816SysSimBtn;
        private System.Windows.Forms.RadioButton eTpuSysSimBtn;
        private System.Windows.Forms.RadioButton cpu32SimBtn;
        private System.Windows.Forms.RadioButton gtmStandAloneSimBtn;
        private System.Windows.Forms.RadioButton gtmSystemSimBtn;
        private System.Windows.Forms.RadioButton mc33816SimBtn;
        private System.Windows.Forms.GroupBox buildScriptGroupBox;
        private System.Windows.Forms.RadioButton buildScriptDBtn;
        private System.Windows.Forms.RadioButton buildScriptCBtn;
        private System.Windows.Forms.RadioButton buildScriptBBtn;
        private System.Windows.Forms.RadioButton buildScriptABtn;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ListView eTpuDefineListView;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.CheckBox overrideETpuMemSize;
        private System.Windows.Forms.Label dataSizeLabel;
        private System.Windows.Forms.Label codeSizeLabel;
        private System.Windows.Forms.ComboBox codeSizeComboBox;
        private System.Windows.Forms.ComboBox dataSizeComboBox;
        private System.Windows.Forms.TabControl deviceTabControl;
        private System.Windows.Forms.TabPage eTpuDevicePage;
        private System.Windows.Forms.TabPage mc33816DevicePage;
        private System.Windows.Forms.ListView mc33816DefineListView;
        private System.Windows.Forms.RadioButton buildScriptEBtn;
        private System.Windows.Forms.TabPage gtmDevicePage;
        /// <summary>
        /// Timer-module channel editor on its own tab; its change event and IsAnyMcsEnabled feed
        /// the OK-button rule.
        /// </summary>
        private GtmMcsConfig gtmMcsConfig;

        public CreateNewProjectDlg()
        {
            InitializeComponent();
            // Subscribed before Initialize so that any change raised while the editor is seeded
            // also re-runs MaybeEnableOkBtn.
            gtmMcsConfig.McsChanConfigChanged += HandleMcsChanConfigChanged;
            SetInitialLocation();

            // Unless this Gasket check passes, both timer-module categories stay disabled and
            // their scripts can never be shown.
            if (!Gasket.IsTeamBelreZaComputer())
            {
                gtmStandAloneSimBtn.Enabled = false;
                gtmSystemSimBtn.Enabled = false;
            }

            FileName gtmRegDefFileName = new FileName("zzz_renesasIp305MemMap.GtmRegDef");
            List<string> mcsEnabledCmdLine = new List<string>(new string[] { "0x108" });
            int numDecimalChars = 12288;
            // Seeds the timer-module editor with a register-definition file, a one-entry enable
            // list and a character count; GetResults later reads the edited values back through
            // GetConfig.
            gtmMcsConfig.Initialize(gtmRegDefFileName, mcsEnabledCmdLine, numDecimalChars);


            // Column order must match the order of SubItems added in the validation loop below:
            // item text, revision, code size, data size, then one column per engine sub id.
            eTpuDefineListView.Columns.Add("Define", 100, HorizontalAlignment.Left);
            eTpuDefineListView.Columns.Add("Revision", 60, HorizontalAlignment.Center);
            eTpuDefineListView.Columns.Add("Code RAM", 70, HorizontalAlignment.Center);
            eTpuDefineListView.Columns.Add("Data RAM", 70, HorizontalAlignment.Center);
            eTpuDefineListView.Columns.Add("Engine A", 120, HorizontalAlignment.Left);
            eTpuDefineListView.Columns.Add("Engine B", 120, HorizontalAlignment.Left);
            mc33816DefineListView.Columns.Add("Define", 180, HorizontalAlignment.Left);
            mc33816DefineListView.Columns.Add("Core", 120, HorizontalAlignment.Center);

            codeSizeComboBox.Items.Clear();
            // Yields 32 code sizes, 2048, 4096 and so on up to 65536; SetToDefaultMemorySize can
            // only select a default that lands exactly on one of these steps.
            for(int ii = 2048; ii <= (65536); ii += 2048)
            {
                AshComboBoxItem item = new AshComboBoxItem(ii);
                codeSizeComboBox.Items.Add(item);
            }

            dataSizeComboBox.Items.Clear();
            // Yields 32 data sizes, 512, 1024 and so on up to 16384; a define whose data size is
            // not a multiple of 512 in that range leaves the combo selection unchanged.
            for(int ii = 512; ii <= (16384); ii += 512)
            {
                AshComboBoxItem item = new AshComboBoxItem(ii);
                dataSizeComboBox.Items.Add(item);
            }

            // The lists below need to be synchronized.
            // I.e., the order of controls in _buildScriptBtnList must
            // have same order as _buildScriptsList below
            _buildScriptBtnList.Add(buildScriptABtn);
            // The button order is also the fill order: the first script of a category always lands
            // on button A, the second on B, and so on.
            _buildScriptBtnList.Add(buildScriptBBtn);
            _buildScriptBtnList.Add(buildScriptCBtn);
            _buildScriptBtnList.Add(buildScriptDBtn);
            _buildScriptBtnList.Add(buildScriptEBtn);

            {
                // Arguments are category button, timing-engine count, injector-core count,
                // timer-module count, label, script file and product type. The counts drive which
                // device tabs appear. The timing-engine system category has five entries and so
                // uses every button; a sixth entry in any one category would hit the
                // too-few-buttons report.
                _buildScriptsList.Add(new BuildScripts(eTpuSimBtn, 1, 0, 0, "Single Engine eTPU Simulation Model",                      "zzz_1ETpuSim.MtDtBuild",                    ProductType.ETpuIde___));
                _buildScriptsList.Add(new BuildScripts(eTpuSimBtn, 2, 0, 0, "Dual Engine eTPU Simulation Model",                        "zzz_2ETpuSim.MtDtBuild",                    ProductType.ETpuIde___));

                _buildScriptsList.Add(new BuildScripts(eTpuSysSimBtn, 1, 0, 0, "Single Engine eTPU  and one CPU Simulation Model",      "zzz_1Sim32_1ETpuSim.MtDtBuild",             ProductType.FullSysIde));
                _buildScriptsList.Add(new BuildScripts(eTpuSysSimBtn, 2, 0, 0, "Dual Engine eTPU    and one CPU Simulation Model",      "zzz_1Sim32_2ETpuSim.MtDtBuild",             ProductType.FullSysIde));
                _buildScriptsList.Add(new BuildScripts(eTpuSysSimBtn, 1, 0, 0, "Single Engine eTPU  and two CPU Simulation Model",      "zzz_2Sim32_1ETpuSim.MtDtBuild",             ProductType.FullSysIde));
                // These two entries are matched by file name against the constants above, and that
                // match restricts the define list and hides the memory override controls.
                _buildScriptsList.Add(new BuildScripts(eTpuSysSimBtn, 2, 0, 0, "Dual, Single Engine eTPU, one CPU Simulation Model (MPC5676R)", MPC5676_FullSysBuildScript,         ProductType.FullSysIde));
                _buildScriptsList.Add(new BuildScripts(eTpuSysSimBtn, 2, 0, 0, "Dual, Single Engine eTPU, one CPU Simulation Model (MPC5775E/MPC5777C)", MPC577x_FullSysBuildScript,         ProductType.FullSysIde));

                _buildScriptsList.Add(new BuildScripts(mc33816SimBtn,    0, 1, 0, "Single Core MC33816 Simulation Model",                "zzz_1Mc33816.MtDtBuild",                    ProductType.Mc33816Ide));
                _buildScriptsList.Add(new BuildScripts(mc33816SimBtn,    0, 2, 0, "Dual Core MC33816 Simulation Model",                  "zzz_2Mc33816.MtDtBuild",                    ProductType.Mc33816Ide));
                _buildScriptsList.Add(new BuildScripts(mc33816SimBtn,    0, 4, 0, "Four Core MC33816 Simulation Model",                  "zzz_4Mc33816.MtDtBuild",                    ProductType.Mc33816Ide));
                _buildScriptsList.Add(new BuildScripts(mc33816SysSimBtn, 1, 1, 0, "Single Engine eTPU and Single Core MC33816 Simulation Model", "zzz_1ETpuSim_1Mc33816.MtDtBuild",      ProductType.FullSysIde));

                _buildScriptsList.Add(new BuildScripts(cpu32SimBtn,      0, 0, 0, "One CPU32 Simulation Model",                                "zzz_1Sim32.MtDtBuild",                      ProductType.Cpu32Ide__));

                _buildScriptsList.Add(new BuildScripts(gtmStandAloneSimBtn, 0, 0, 2, "GTM Stand Alone Simulation Model (no core)",          "zzz_1Gtm.MtDtBuild",                    ProductType.GtmIde____));
                _buildScriptsList.Add(new BuildScripts(gtmSystemSimBtn, 0, 0, 2, "GTM System Simulator Model (GTM Plus Core)",              "zzz_1Sim32_1GTM.MtDtBuild",                ProductType.FullSysIde));



                // Every table entry is checked at dialog construction. A missing script is
                // reported, but it stays in the list and can still be chosen.
                foreach(BuildScripts bld in _buildScriptsList)
                {
                    // The directory string is concatenated directly with the file name, so
                    // BuildScriptsDir.Read() must already end with a separator.
                    FileName buildScriptFile = new FileName(FileName.BuildScriptsDir.Read() + bld._fileNameStr);
                    if(!buildScriptFile.IsExist)
                    {
                        Gasket.Bug
                            (
                                "The following build script has not been installed:" + Environment.NewLine + Environment.NewLine +
                                "        " + buildScriptFile.Read()
                            );
                    }
                }
            }

            String group = null;
            // Arguments are group header, define name, engine sub id 1, 2 and 3 (null when
            // absent). Entries of one group must be consecutive, because a new list-view group is
            // started whenever the group string changes from the previous row.
            group = "S32K3xx";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "S32K394_0", "S32K394_0_A", "S32K394_0_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "S32K396_0", "S32K396_0_A", "S32K396_0_B", null));

            group = "MPC57xx";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5743R_0", "MPC5743R_0_A", "MPC5743R_0_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5745R_0", "MPC5745R_0_A", "MPC5745R_0_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5746R_0", "MPC5746R_0_A", "MPC5746R_0_B", null));
            // Rows with a third sub id are the only ones the two full-system scripts keep; the
            // matching rows ending in _C, which carry just one engine, serve single-engine
            // scripts.
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5775E__0", "MPC5775E_0_A", "MPC5775E_0_B", "MPC5775E_0_C"));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5775E__0_C", "MPC5775E_0_C", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5777C__0", "MPC5777C_0_A", "MPC5777C_0_B", "MPC5777C_0_C"));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5777C__0_C", "MPC5777C_0_C", null, null));

            group = "MPC567x";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5673F_2", "MPC5673_2_A", "MPC5673_2_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5674_0", "MPC5674_0_A", "MPC5674_0_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5674F_0", "MPC5674_0_A", "MPC5674_0_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5674_2", "MPC5674_2_A", "MPC5674_2_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5674F_2", "MPC5674_2_A", "MPC5674_2_B", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5676R_0", "MPC5676R_0_A", "MPC5676R_0_B", "MPC5676R_0_C"));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5676R__0_C", "MPC5676R_0_C", null, null));

            group = "MPC564x";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5642A_0", "MPC5642A_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5643A_0", "MPC5643A_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5644A_0", "MPC5644A_0_A", null, null));

            group = "XPC563x";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5632M_0", "MPC5632M_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5633M_0", "MPC5633M_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5634M_0", "MPC5634M_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "SPC563M54_0", "SPC563M54_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "SPC563M60_0", "SPC563M60_0_A", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "SPC563M64_0", "SPC563M64_0_A", null, null));

            group = "MPC55xx";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5534_0", "MPC5534_A_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5534_A", "MPC5534_A_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5553_A", "MPC5553_A_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5554_B", "MPC5554_B_1", "MPC5554_B_2", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5565_0", "MPC5565_0_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5566_0", "MPC5566_0_1", "MPC5566_0_2", null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MPC5567_0", "MPC5567_0_1", null, null));

            group = "Joint";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "JPC563M60_1", "JPC563M60_1_A", "JPC563M60_1_B", null));

            group = "Coldfire";
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MCF5232_0", "MCF5232_0_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MCF5233_0", "MCF5233_0_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MCF5234_0", "MCF5234_0_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MCF5235_0", "MCF5235_0_1", null, null));
            _eTpuBuildDefinesList.Add(new ETpuBuildDefines(group, "MCF5271_0", "MCF5271_0_1", null, null));

            // Fills in sizes and revision for every define, cross-checks its engines, and appends
            // the display sub-items. Any failed check skips the rest of that define's setup,
            // leaving its row with only the define text and its sizes at -1 or partly set.
            foreach(ETpuBuildDefines buildDefines in _eTpuBuildDefinesList)
            {
                string subId1 = buildDefines._subId1;
                int codeSize = -1;
                int dataSize = -1;
                bool errExit;
                bool defineIsDualEtpu;
                bool t1IsETpu2;

                // Sub id 1 supplies the code and data RAM sizes shown for the whole define; the
                // dual and revision flags it returns are the reference the checks below compare
                // against.
                PASSFAIL chk = Gasket.GetETpuMemSizes(subId1, out codeSize, out dataSize, out defineIsDualEtpu, out t1IsETpu2, out errExit);
                if(chk != PASSFAIL.PASS)
                {
                    Gasket.Bug("Unable to find the code size of eTPU target sub id 1: " + subId1);
                    continue;
                }
                buildDefines._codeSize = codeSize;
                buildDefines._dataSize = dataSize;
                buildDefines._revision = errExit ? 3 : t1IsETpu2 ? 2 : 1;

                // A define lists a second sub id exactly when sub id 1 reports a dual-engine part;
                // either mismatch is reported.
                if( (buildDefines._subId2 != null) != defineIsDualEtpu)
                {
                    Gasket.Bug("defineIsDualEtpu mismatches t1IsDualETpu sub id: " + subId1);
                    continue;
                }

                // Compares each define with every define, itself included. IsOkPair excuses
                // self-matches and the three alias pairs listed, so only two unrelated defines
                // sharing one sub id 1 are reported.
                foreach (ETpuBuildDefines buildDefines2 in _eTpuBuildDefinesList)
                {
                    if
                        (
                        AshUtil.StrEqualsCaseIgnore(buildDefines._subId1, buildDefines2._subId1) &&
                        !IsOkPair(buildDefines, buildDefines2, "MPC5534_0", "MPC5534_A") &&
                        !IsOkPair(buildDefines, buildDefines2, "MPC5674_0", "MPC5674F_0") &&
                        !IsOkPair(buildDefines, buildDefines2, "MPC5674_2", "MPC5674F_2")
                        )
                    {
                        Gasket.Bug("Duplicate eTPU Target Sub Id1:" + Environment.NewLine + "SUB ID1: " + buildDefines._define + Environment.NewLine + "SUB ID2: " + buildDefines2._define);
                        continue;
                    }
                }

                // A second engine must report the same dual flag and the same revision flag as the
                // first, so that both engines of one part describe one chip.
                string subId2 = buildDefines._subId2;
                if( AshUtil.IsValidStr(subId2) )
                {
                    int codeSize2 = -1;
                    int dataSize2 = -1;
                    bool t2IsDualETpu;
                    bool t2IsETpu2;

                    PASSFAIL chk2 = Gasket.GetETpuMemSizes(subId2, out codeSize2, out dataSize2, out t2IsDualETpu, out t2IsETpu2, out errExit);
                    if(chk2 != PASSFAIL.PASS)
                    {
                        Gasket.Bug("Unable to find the code size of eTPU target sub id 2: " + subId1);
                        continue;
                    }

                    if(defineIsDualEtpu != t2IsDualETpu)
                    {
                        Gasket.Bug("t1IsDualETpu mismatches t2IsDualETpu.  eTPU Target sub id: " + subId1);
                        continue;
                    }

                    if(t1IsETpu2 != t2IsETpu2)
                    {
                        Gasket.Bug("t1IsETpu2 mismatches t1IsETpu2.  eTPU Target sub id: " + subId1);
                        continue;
                    }
                }

                // Maps the revision code to the Revision column text: 1 gives eTPU1, 2 gives
                // eTPU2, 3 gives eTPU2+, and anything else shows (???).
                string str = buildDefines._revision == 1 ? "eTPU1" :
                             buildDefines._revision == 2 ? "eTPU2" :
                             buildDefines._revision == 3 ? "eTPU2+" :
                             "(???)";

                buildDefines.SubItems.Add(str);
                buildDefines.SubItems.Add(AshUtil.GetMemoryKStr(buildDefines._codeSize));
                buildDefines.SubItems.Add(AshUtil.GetMemoryKStr(buildDefines._dataSize));

                buildDefines.SubItems.Add(buildDefines._subId1);
                // Missing sub ids display as None; the local is replaced only for display, and the
                // field stays null for the DualETpu test and GetResults.
                if(subId2 == null) subId2 = "None";
                buildDefines.SubItems.Add(subId2);

                // The third sub id is always appended as a sixth sub-item, but a details ListView
                // shows it only while the Engine C column exists.
                string subId3 = buildDefines._subId3;
                if(subId3 == null) subId3 = "None";
                buildDefines.SubItems.Add(subId3);
            }





            //mc33816
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_CHANNEL_1_CORE_0", 1, "Ch1_Core0"));
            // Arguments are define, core count and Core column text. The core count, 1 or 2, is
            // what BuildScriptBtnClick compares with the script's single or dual injector flags.
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_CHANNEL_1_CORE_1", 1, "Ch1_Core1"));
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_CHANNEL_2_CORE_0", 1, "Ch2_Core0"));
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_CHANNEL_2_CORE_1", 1, "Ch2_Core1"));
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_CHANNEL_1_BOTH_CORES", 2, "Ch1_Core0 and Ch1_Core1"));
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_CHANNEL_2_BOTH_CORES", 2, "Ch2_Core0 and Ch2_Core1"));
            _mc33816BuildDefinesList.Add(new MC33816BuildDefines("SIM_BOTH_CHANNELS_ONE_CORE", 2, "Ch1_Core0 and Ch2_Core0"));

            foreach(MC33816BuildDefines item in _mc33816BuildDefinesList)
            {
                // Adds the description as the Core column; the define is already the item text
                // from the base constructor.
                item.SubItems.Add(item._description);
            }
        }

        // Tells whether two defines are the same define or a known pair that may share an eTPU target sub id.
        private bool IsOkPair(ETpuBuildDefines d1, ETpuBuildDefines d2, String s1, String s2)
        {
            // Reference equality stops a define from being reported as its own duplicate in the
            // constructor's nested loop.
            if( d1 == d2) return true;

            // The pair is checked in both orders, so the outcome does not depend on which of the
            // two defines the outer loop is on.
            if(AshUtil.StrEqualsCaseIgnore(s1, d1._define) && AshUtil.StrEqualsCaseIgnore(s2, d2._define))
            {
                return true;
            }
            if(AshUtil.StrEqualsCaseIgnore(s1, d2._define) && AshUtil.StrEqualsCaseIgnore(s2, d1._define))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hands the base dialog the one static record, so every instance in the process shares and
        /// updates the same saved placement.
        /// </summary>
        protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        /// <summary>
        /// Returns PASS with the checked button's Tag. Every child of the group box is one of the
        /// five script buttons, and only buttons filled by the last category click carry a
        /// BuildScripts Tag and can be checked. With none checked it returns FAIL and null.
        /// </summary>
        private PASSFAIL GetSelectedBuildScript(out BuildScripts buildScript)
        {
            PASSFAIL pf = PASSFAIL.FAIL;

            buildScript = null;

            // Test for which build script radio button is selected
            foreach(Control control in (buildScriptGroupBox.Controls))
            {
                RadioButton btn = control as RadioButton;

                if(btn.Checked)
                {
                    buildScript = (BuildScripts)btn.Tag;
                    pf = PASSFAIL.PASS;
                }
            }

            return pf;
        }

        // Called by the MainForm when the project dialog is dismissed in the OK state.
        public PASSFAIL GetResults
        (
            out FileName buildScriptFile,
            out String eTpuDeviceDefineStr,
            out String mc33816DeviceDefineStr,
            out bool isETpuMemoryOveride,
            ref List<string> defineList
        )
        {
            // All outputs start empty or false, so on any path the caller never sees values left
            // from an earlier call.
            eTpuDeviceDefineStr = null;
            mc33816DeviceDefineStr = null;
            isETpuMemoryOveride = false;
            // The caller must pass a non-null list; its old contents are discarded even when this
            // method fails.
            defineList.Clear();

            PASSFAIL pf = PASSFAIL.FAIL;

            // A script is required: without a checked script button the method returns FAIL at
            // once and leaves buildScriptFile empty.
            buildScriptFile = new FileName("");
            {
                BuildScripts bld;
                PASSFAIL pfRes = GetSelectedBuildScript(out bld);
                if(pfRes == PASSFAIL.PASS)
                {
                    String buildScriptFileStr = FileName.BuildScriptsDir.Read() + bld._fileNameStr;
                    buildScriptFile.Open(buildScriptFileStr);
                }
                else
                {
                    Gasket.Bug("Create project script has no selected Build Script???");
                    return PASSFAIL.FAIL;
                }
            }

            // select the eTPU type
            {
                // pf turns PASS only when a timing-engine row, an injector row or the timer-module
                // tab is present. A script with none of these, such as the single-CPU one, returns
                // FAIL while buildScriptFile is still filled in.
                if(eTpuDefineListView.SelectedItems.Count > 0)
                {
                    ETpuBuildDefines bld = (ETpuBuildDefines) eTpuDefineListView.SelectedItems[0];
                    eTpuDeviceDefineStr = bld._define;
                    pf = PASSFAIL.PASS;

                    // With override on, four or three entries are added: code size, RAM size, sub
                    // id 1 and, for dual parts, sub id 2. Each is a macro name, spaces, then the
                    // value text. The size values come from whatever the combos currently show,
                    // which SetToDefaultMemorySize set from the row unless the user changed them.
                    if(overrideETpuMemSize.Checked)
                    {
                        isETpuMemoryOveride = true;
                        {
                            string str = AshUtil.GetDecOrHexStr(((AshComboBoxItem)codeSizeComboBox.SelectedItem)._val, false);
                            defineList.Add("ETPU_CODE_SIZE  " + str);
                        }
                        {
                            string str = AshUtil.GetDecOrHexStr(((AshComboBoxItem)dataSizeComboBox.SelectedItem)._val, false);
                            defineList.Add("ETPU_RAM_SIZE  " + str);
                        }
                        defineList.Add("ETPU_SUB_ID_1 " + bld._subId1);
                        if(AshUtil.IsValidStr(bld._subId2))
                        {
                            defineList.Add("ETPU_SUB_ID_2 " + bld._subId2);
                        }
                    }
                }
                // else Target has no eTPU's
            }

            // mc33816DeviceDefineStr
            if(mc33816DefineListView.SelectedItems.Count > 0)
            {
                // Only one row can be selected, since MultiSelect is off, so the first selected
                // row is the choice.
                MC33816BuildDefines bld = (MC33816BuildDefines)mc33816DefineListView.SelectedItems[0];
                mc33816DeviceDefineStr = bld._define;
                pf = PASSFAIL.PASS;
            }

            // Tab presence stands for a timer-module script. Rather than returning the setup
            // through an out parameter, this branch writes it into ProjectFile's static global
            // config, replacing its file name, string list and word address.
            if(deviceTabControl.TabPages.Contains(gtmDevicePage))
            {
                FileName gtmRegDefFileName;
                List<string> strList;
                int wordAddr;
                gtmMcsConfig.GetConfig(out gtmRegDefFileName, out strList, out wordAddr);

                ProjectFile._globalBuildScriptGtmConfig._gtmRegDefFileName.Open(gtmRegDefFileName.Read());
                // The global list is emptied and refilled in place rather than replaced, so
                // anything else holding that list object sees the new contents.
                ProjectFile._globalBuildScriptGtmConfig._strList.Clear();
                foreach(String str in strList)
                {
                    ProjectFile._globalBuildScriptGtmConfig._strList.Add(str);
                }
                ProjectFile._globalBuildScriptGtmConfig.IntVal = wordAddr;
                pf = PASSFAIL.PASS;
            }

            return pf;
        }

        // Called when the user selects a catagory build script button 
        private void CatagorieBtnClicked(object sender, EventArgs e)
        {
            // Clear/unselect the device tabs and the build scrips
            // This should prevent unwanted state warnings due to overlaping device buttons
            // between catagories during device selection testing.
            foreach(RadioButton btn in _buildScriptBtnList)
            {
                // Hiding and unchecking every script button first lets the loop below treat "not
                // visible" as "free"; it also ensures GetSelectedBuildScript cannot return a
                // script from the previous category.
                btn.Visible = false;
                btn.Checked = false;
            }


            // Set the available build scripts/target count radio buttons, given the catagory button that was clicked
            RadioButton catgBtn = (RadioButton) sender;
            int numVisible = 0;
            // For each script of the clicked category, the first hidden button is claimed. For
            // example, the timing-engine category has two scripts, so A gets the single-engine
            // script, B gets the dual-engine script, and C to E stay hidden.
            foreach(BuildScripts bd in _buildScriptsList)
            {
                if(bd._catagorieBtn != catgBtn) continue;

                RadioButton buildButton = null;
                foreach(RadioButton btn in _buildScriptBtnList)
                {
                    if(!btn.Visible)
                    {
                        buildButton = btn;
                        break;
                    }
                }

                if(buildButton == null)
                {
                    Gasket.Bug("Too few Build Script Buttons for the build scripts in this category. Tell your friendly tools supplier that he is an idiot.");
                    return;
                }

                buildButton.Visible = true;
                buildButton.Text = bd._text;
                // The Tag is how BuildScriptBtnClick, GetSelectedBuildScript and GetResults
                // recover the script behind a button.
                buildButton.Tag = bd;
                String str = "Use Build Script file '" + bd._fileNameStr + "'";
                toolTip1.SetToolTip(buildButton, str);
                ++numVisible;

            }

            // Device tabs are not relevant until a build script is selected.
            deviceTabControl.Visible = false;

            // Ok Button is only enabled when both the a build script radio button is chosen and valid device(s) are chosen.
            // Clicking a catagorie button always clears build scripts radio buttons, so kill the Ok button too.
            okBtn.Enabled = false;

            // If only one build script radio is availablke, select it automatically.
            if(numVisible == 1)
            {
                // With a single visible entry, that entry is always on button A, because the fill
                // starts from the first hidden button.
                _buildScriptBtnList[0].Select();
            }
        }

        // Called when the user selects a build script button within a catagory.
        private void BuildScriptBtnClick(object sender, EventArgs e)
        {
            // What build script button was clicked?
            RadioButton bldScriptBtn = (RadioButton) sender;
            // The Tag was set when the category filled this button, so it always holds a
            // BuildScripts object here.
            BuildScripts buildScript = (BuildScripts) bldScriptBtn.Tag;
            Boolean isDual = buildScript.HasDualETpu;

            // eTPU Device Page
            {

                // Tabs are added or removed only on a change. Add appends, so the tab order
                // follows the order in which pages came back, not the designer order.
                bool curr = (deviceTabControl.TabPages.IndexOf(eTpuDevicePage) >= 0);
                bool shld = buildScript.HasETpu;
                if(shld && !curr)
                {
                    deviceTabControl.TabPages.Add(eTpuDevicePage);
                }
                else if(!shld && curr)
                {
                    deviceTabControl.TabPages.Remove(eTpuDevicePage);
                }
            }

            // mc33816 Device Page
            {
                bool curr = (deviceTabControl.TabPages.IndexOf(mc33816DevicePage) >= 0);
                // The page is shown only for a count of exactly one or two cores.
                bool shld = buildScript.HasSingleMc33816 || buildScript.HasDualMc33816;
                if(shld && !curr)
                {
                    deviceTabControl.TabPages.Add(mc33816DevicePage);
                }
                else if(!shld && curr)
                {
                    deviceTabControl.TabPages.Remove(mc33816DevicePage);
                }
            }

            {
                bool curr = deviceTabControl.TabPages.IndexOf(gtmDevicePage) >= 0;
                bool shld = buildScript.HasGtm;
                if(shld && !curr)
                {
                    deviceTabControl.TabPages.Add(gtmDevicePage);
                }
                else if(!shld && curr)
                {
                    deviceTabControl.TabPages.Remove(gtmDevicePage);
                }
            }

            // If there are no devices available to be selected, this dialog is good to go.
            // Ok Button doesn't have to wait for any device selections
            {
                // An empty tab control is hidden, since there is nothing to pick.
                bool hasDevice = deviceTabControl.TabPages.Count > 0;
                deviceTabControl.Visible = hasDevice;
                // Under Mono the page that becomes selected when the selected page is removed
                // stays hidden, so the selected page is shown explicitly.
                if (deviceTabControl.SelectedTab != null)
                    deviceTabControl.SelectedTab.Show();
                okBtn.Enabled = !buildScript.HasETpu && !buildScript.HasSingleMc33816;
            }

            {
                // Handle eTPU build defines
                // This dialog is configured for single dual or triple engine systems.
                // Devices having dual/triple lists on the command line are filtered out.
                eTpuDefineListView.Items.Clear();
                // The same ETpuBuildDefines objects are re-added on every click. A ListViewItem
                // cannot be added while it still belongs to a list view, so the items were cleared
                // just above and the stale group headers are dropped here.
                eTpuDefineListView.Groups.Clear();

                // Setup any third eTPU columne visibility
                if
                (
                buildScript.IsFullMPC5676SysSim ||
                buildScript.IsFullMPC577xSysSim
                )
                {
                    // The fourth engine column is needed only for the two full-system scripts,
                    // whose defines carry a third sub id.
                    if(_thirdETpuColumn == null)
                    {
                        _thirdETpuColumn = eTpuDefineListView.Columns.Add("Engine C", 120, HorizontalAlignment.Left);
                    }
                }
                else if(_thirdETpuColumn != null)
                {
                    eTpuDefineListView.Columns.Remove(_thirdETpuColumn);
                    _thirdETpuColumn = null;
                }

                String lastGroupStr = null;
                ListViewGroup group = null;
                foreach(ETpuBuildDefines bld in _eTpuBuildDefinesList)
                {
                    // The first full-system script keeps only its one three-engine define; every
                    // other row is skipped before it can start a group header.
                    if
                    (
                    buildScript.IsFullMPC5676SysSim &&
                    bld._define != "MPC5676R_0"
                    )
                    {
                        continue;
                    }

                    // ORed because 5775 and 5777 share a third engine (e, the 5677) build script
                    if
                    (
                    buildScript.IsFullMPC577xSysSim &&
                    bld._define != "MPC5777C__0" &&
                    bld._define != "MPC5775E__0"
                    )
                    {
                        continue;
                    }

                    // Group headers are created lazily on the first kept row of each group; this
                    // relies on same-group rows being adjacent in the table.
                    if(!AshUtil.StrEqualsCaseIgnore(lastGroupStr, bld._groupStr))
                    {
                        lastGroupStr = bld._groupStr;
                        group = new ListViewGroup(lastGroupStr, HorizontalAlignment.Left);
                        eTpuDefineListView.Groups.Add(group);
                    }
                    // For dual-engine scripts only defines with a second sub id are listed;
                    // single-engine scripts list every define that survived the filters above.
                    Boolean defMatchesBuildScrCriteria = bld.DualETpu;
                    if(!isDual || defMatchesBuildScrCriteria)
                    {
                        bld.Group = group;
                        eTpuDefineListView.Items.Add(bld);
                    }
                }
            }

            {
                // Handle mc33816 build defines
                mc33816DefineListView.Items.Clear();
                foreach(MC33816BuildDefines bld in _mc33816BuildDefinesList)
                {
                    // Single-core scripts list the 1-core rows (the four single channel/core
                    // choices); dual-core scripts list the 2-core rows (the three pairings).
                    if(buildScript.HasSingleMc33816 && bld._numCores == 1)
                    {
                        mc33816DefineListView.Items.Add(bld);
                    }
                    else if(buildScript.HasDualMc33816 && bld._numCores == 2)
                    {
                        mc33816DefineListView.Items.Add(bld);
                    }
                }
            }

            //   Initialize eTPU memory sizes 
            {
                // The full-system scripts hide and disable the size override and both combos. For
                // every other script they are shown and enabled, although
                // OverrideETpuMemSize_CheckedChanged governs the combos' enabled state once the
                // user toggles the box.
                if
                (
                buildScript.IsFullMPC5676SysSim ||
                buildScript.IsFullMPC577xSysSim
                )
                {
                    overrideETpuMemSize.Enabled = overrideETpuMemSize.Visible = false;
                    codeSizeComboBox.Enabled    = codeSizeComboBox.Visible    = false;
                    codeSizeLabel.Enabled       = codeSizeLabel.Visible       = false;
                    dataSizeComboBox.Enabled    = dataSizeComboBox.Visible    = false;
                    dataSizeLabel.Enabled       = dataSizeLabel.Visible       = false;
                }
                else
                {
                    overrideETpuMemSize.Enabled = overrideETpuMemSize.Visible = true;
                    codeSizeComboBox.Enabled    = codeSizeComboBox.Visible    = true;
                    codeSizeLabel.Enabled       = codeSizeLabel.Visible       = true;
                    dataSizeComboBox.Enabled    = dataSizeComboBox.Visible    = true;
                    dataSizeLabel.Enabled       = dataSizeLabel.Visible       = true;
                }
            }


            // Run last, after the tabs and lists are final. Every list was just cleared, so any
            // visible device tab now blocks OK until a new row is picked.
            MaybeEnableOkBtn();
            // Make sure the radio button is checked upon return the parent(base) event handler
            // Depending on the control hierarchy, this may not be the case.
            bldScriptBtn.Checked = true;
        }

        protected void HandleMcsChanConfigChanged(object sender, EventArgs e)
        {
            // Turning timer-module channels on or off can satisfy or break the OK rule, so it is
            // re-evaluated on every change.
            MaybeEnableOkBtn();
        }

        private void ETpuDefineListView_Click(object sender, EventArgs e)
        {
            // Also wired to the injector list view's Click, so one handler covers both device
            // lists.
            MaybeEnableOkBtn();
        }


        /// <summary>
        /// OK is enabled only when each device tab is either absent or satisfied. Worked case: the
        /// combined timing-engine plus injector script shows both tabs, so a row must be selected
        /// in both lists; the single-CPU script shows no tab, so all three tests pass at once.
        /// </summary>
        private void MaybeEnableOkBtn()
        {
            bool enb;

            {
                bool eTpuPageVisable = (deviceTabControl.TabPages.IndexOf(eTpuDevicePage) >= 0);
                bool mc33816PageVisable = (deviceTabControl.TabPages.IndexOf(mc33816DevicePage) >= 0);
                bool gtmPageVisable = deviceTabControl.TabPages.Contains(gtmDevicePage);

                bool etpuBtn = (eTpuDefineListView.SelectedItems.Count > 0) || !eTpuPageVisable;
                bool mc33816Btn = (mc33816DefineListView.SelectedItems.Count > 0) || !mc33816PageVisable;
                bool gtmBtn = gtmMcsConfig.IsAnyMcsEnabled() || !gtmPageVisable;
                enb = (etpuBtn && mc33816Btn && gtmBtn);
            }

            okBtn.Enabled = enb;
        }

        private void ETpuDefineListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each new row selection resets the size combos to that row's defaults, replacing any
            // earlier manual choice.
            SetToDefaultMemorySize();
        }

        /// <summary>
        /// Set the Memory Size Combo Box to the default values that specified by the selected ETpuBuildDefines 
        /// </summary>
        private void SetToDefaultMemorySize()
        {
            try{
                ListViewItem item = null;

                // Selection changes also fire while a row is being deselected, when nothing is
                // selected, so this guard leaves the combos as they are.
                if(eTpuDefineListView.SelectedItems.Count > 0)
                {
                    item = eTpuDefineListView.SelectedItems[0];
                    if(item != null)
                    {
                        ETpuBuildDefines buildDefines = item as ETpuBuildDefines;
                        if(buildDefines != null)
                        {
                            //Find the corresponding item in the code size combobox
                            foreach (AshComboBoxItem comboItem in codeSizeComboBox.Items)
                            {
                                // Matches by exact value. For example, a code size of 6144 selects
                                // the third combo entry (2048, 4096, 6144); a size of -1, left by
                                // a failed memory lookup, matches nothing.
                                if (comboItem._val == buildDefines._codeSize)
                                {
                                    codeSizeComboBox.SelectedItem = comboItem;
                                }
                            }

                            //Find the corresponding item in the data size combobox
                            foreach (AshComboBoxItem comboItem in dataSizeComboBox.Items)
                            {
                                if (comboItem._val == buildDefines._dataSize)
                                {
                                    dataSizeComboBox.SelectedItem = comboItem;
                                }
                            }
                        }
                    }
                }
            }
            catch{
            }
        }

        private void OverrideETpuMemSize_CheckedChanged(object sender, EventArgs e)
        {
            // The combos can be edited only while overriding; the eTPU page's combos start
            // disabled in the designer to agree with the unchecked box.
            codeSizeComboBox.Enabled = overrideETpuMemSize.Checked;
            dataSizeComboBox.Enabled = overrideETpuMemSize.Checked;
            if(!overrideETpuMemSize.Checked)
            {
                // Unchecking puts the combos back to the selected row's defaults, so what they
                // show again matches what the build will use.
                SetToDefaultMemorySize();
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // okBtn has DialogResult OK, so the dialog closes as OK after this handler unless a
            // branch below sets Cancel.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            {
                BuildScripts buildScript;
                // The product type of the selected script picks the save dialog's starting folder,
                // title and extension filter through LookupProductsInfo.
                PASSFAIL pf1 = GetSelectedBuildScript(out buildScript);
                if(pf1 != PASSFAIL.PASS)
                {
                    Gasket.Bug("Create project script has no selected Build Script???");
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                ProductType productState = buildScript._productType;
                if(productState == ProductType.Invalid___)
                {
                    Gasket.Bug("Invalid product for the selected build script ???");
                    return;
                }

                UniversalFileType fileType =LookupProductsInfo.ProjectFileType(productState);
                saveFileDialog.InitialDirectory = BestDirectory.Get(fileType);
                string fileExtension = LookupProductsInfo.ProjectFileExtension(productState);
                string fileTitle = LookupProductsInfo.ProjectTitle(productState);
                saveFileDialog.Title = String.Format("Create new {0} Project", fileTitle);
                saveFileDialog.Filter = String.Format("Project (*.{0})|*.{0}", fileExtension);
            }

            // Show dialog
            DialogResult dgrt = saveFileDialog.ShowDialog();

            // Has the user made a choice ?
            if(dgrt != DialogResult.OK)
            {
                // Cancelling the save dialog turns the whole dialog result into Cancel, so the
                // caller never sees OK without a project file.
                DialogResult = DialogResult.Cancel;
                return;
            }

            // Save all dirty files.
            TabPageMgr.SaveAllDirtyFiles(QueryUser.YesButHideCancelButton, DirtyState.Weak);
            // Dirty files are saved before the project name is recorded, so the caller's follow-up
            // work starts from saved files.
            _projectfileName.Open(saveFileDialog.FileName);
        }


        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the tooltip component, before the base
            // form disposes its controls.
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. All category buttons route to CatagorieBtnClicked and
        /// all five script buttons to BuildScriptBtnClick. Both device list views' Click events go
        /// to ETpuDefineListView_Click, while only the timing-engine list raises
        /// SelectedIndexChanged for the size defaults. The size combos start disabled, and all
        /// three device tabs start in the tab control until BuildScriptBtnClick removes the
        /// unneeded ones.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.catagoryGroupBox = new System.Windows.Forms.GroupBox();
            this.mc33816SysSimBtn = new System.Windows.Forms.RadioButton();
            this.eTpuSysSimBtn = new System.Windows.Forms.RadioButton();
            this.cpu32SimBtn = new System.Windows.Forms.RadioButton();
            this.gtmStandAloneSimBtn = new System.Windows.Forms.RadioButton();
            this.gtmSystemSimBtn = new System.Windows.Forms.RadioButton();
            this.mc33816SimBtn = new System.Windows.Forms.RadioButton();
            this.eTpuSimBtn = new System.Windows.Forms.RadioButton();
            this.buildScriptGroupBox = new System.Windows.Forms.GroupBox();
            this.buildScriptEBtn = new System.Windows.Forms.RadioButton();
            this.buildScriptDBtn = new System.Windows.Forms.RadioButton();
            this.buildScriptCBtn = new System.Windows.Forms.RadioButton();
            this.buildScriptBBtn = new System.Windows.Forms.RadioButton();
            this.buildScriptABtn = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.mc33816DevicePage = new System.Windows.Forms.TabPage();
            this.mc33816DefineListView = new System.Windows.Forms.ListView();
            this.dataSizeComboBox = new System.Windows.Forms.ComboBox();
            this.dataSizeLabel = new System.Windows.Forms.Label();
            this.codeSizeComboBox = new System.Windows.Forms.ComboBox();
            this.codeSizeLabel = new System.Windows.Forms.Label();
            this.overrideETpuMemSize = new System.Windows.Forms.CheckBox();
            this.eTpuDefineListView = new System.Windows.Forms.ListView();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.deviceTabControl = new System.Windows.Forms.TabControl();
            this.gtmDevicePage = new System.Windows.Forms.TabPage();
            this.gtmMcsConfig = new DevTool.GtmMcsConfig();
            this.eTpuDevicePage = new System.Windows.Forms.TabPage();
            this.catagoryGroupBox.SuspendLayout();
            this.buildScriptGroupBox.SuspendLayout();
            this.mc33816DevicePage.SuspendLayout();
            this.deviceTabControl.SuspendLayout();
            this.gtmDevicePage.SuspendLayout();
            this.eTpuDevicePage.SuspendLayout();
            this.SuspendLayout();
            // 
            // catagoryGroupBox
            // 
            this.catagoryGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.catagoryGroupBox.Controls.Add(this.mc33816SysSimBtn);
            this.catagoryGroupBox.Controls.Add(this.eTpuSysSimBtn);
            this.catagoryGroupBox.Controls.Add(this.cpu32SimBtn);
            this.catagoryGroupBox.Controls.Add(this.gtmStandAloneSimBtn);
            this.catagoryGroupBox.Controls.Add(this.gtmSystemSimBtn);
            this.catagoryGroupBox.Controls.Add(this.mc33816SimBtn);
            this.catagoryGroupBox.Controls.Add(this.eTpuSimBtn);
            this.catagoryGroupBox.Location = new System.Drawing.Point(12, 14);
            this.catagoryGroupBox.Name = "catagoryGroupBox";
            this.catagoryGroupBox.Size = new System.Drawing.Size(745, 75);
            this.catagoryGroupBox.TabIndex = 0;
            this.catagoryGroupBox.TabStop = false;
            this.catagoryGroupBox.Text = "Categories";
            // 
            // mc33816SysSimBtn
            // 
            this.mc33816SysSimBtn.AutoSize = true;
            this.mc33816SysSimBtn.Location = new System.Drawing.Point(200, 42);
            this.mc33816SysSimBtn.Name = "mc33816SysSimBtn";
            this.mc33816SysSimBtn.Size = new System.Drawing.Size(215, 17);
            this.mc33816SysSimBtn.TabIndex = 4;
            this.mc33816SysSimBtn.Text = "MC33816 - eTPU1/2/2+ System Project";
            this.toolTip1.SetToolTip(this.mc33816SysSimBtn, "eTPU & MC33816 system simulators, code and state machine IDE, integrated build");
            this.mc33816SysSimBtn.UseVisualStyleBackColor = true;
            this.mc33816SysSimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // eTpuSysSimBtn
            // 
            this.eTpuSysSimBtn.AutoSize = true;
            this.eTpuSysSimBtn.Location = new System.Drawing.Point(15, 42);
            this.eTpuSysSimBtn.Name = "eTpuSysSimBtn";
            this.eTpuSysSimBtn.Size = new System.Drawing.Size(160, 17);
            this.eTpuSysSimBtn.TabIndex = 3;
            this.eTpuSysSimBtn.Text = "eTPU1/2/2+ System Project";
            this.toolTip1.SetToolTip(this.eTpuSysSimBtn, "eTPU and CPU32 system simulators, code and state machine IDE, integrated build");
            this.eTpuSysSimBtn.UseVisualStyleBackColor = true;
            this.eTpuSysSimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // cpu32SimBtn
            // 
            this.cpu32SimBtn.AutoSize = true;
            this.cpu32SimBtn.Location = new System.Drawing.Point(628, 19);
            this.cpu32SimBtn.Name = "cpu32SimBtn";
            this.cpu32SimBtn.Size = new System.Drawing.Size(95, 17);
            this.cpu32SimBtn.TabIndex = 2;
            this.cpu32SimBtn.Text = "CPU32 Project";
            this.toolTip1.SetToolTip(this.cpu32SimBtn, "CPU32 simulator, code and state machine IDE, integrated build");
            this.cpu32SimBtn.UseVisualStyleBackColor = true;
            this.cpu32SimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // gtmStandAloneSimBtn
            // 
            this.gtmStandAloneSimBtn.AutoSize = true;
            this.gtmStandAloneSimBtn.Location = new System.Drawing.Point(440, 19);
            this.gtmStandAloneSimBtn.Name = "gtmStandAloneSimBtn";
            this.gtmStandAloneSimBtn.Size = new System.Drawing.Size(85, 17);
            this.gtmStandAloneSimBtn.TabIndex = 2;
            this.gtmStandAloneSimBtn.Text = "GTM Project";
            this.toolTip1.SetToolTip(this.gtmStandAloneSimBtn, "GTM simulator (without core)");
            this.gtmStandAloneSimBtn.UseVisualStyleBackColor = true;
            this.gtmStandAloneSimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // gtmSystemSimBtn
            // 
            this.gtmSystemSimBtn.AutoSize = true;
            this.gtmSystemSimBtn.Location = new System.Drawing.Point(440, 42);
            this.gtmSystemSimBtn.Name = "gtmSystemSimBtn";
            this.gtmSystemSimBtn.Size = new System.Drawing.Size(181, 17);
            this.gtmSystemSimBtn.TabIndex = 2;
            this.gtmSystemSimBtn.Text = "GTM + Host CPU System Project";
            this.toolTip1.SetToolTip(this.gtmSystemSimBtn, "GTM System Simulator (GTM + Host CPU)");
            this.gtmSystemSimBtn.UseVisualStyleBackColor = true;
            this.gtmSystemSimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // mc33816SimBtn
            // 
            this.mc33816SimBtn.AutoSize = true;
            this.mc33816SimBtn.Location = new System.Drawing.Point(200, 19);
            this.mc33816SimBtn.Name = "mc33816SimBtn";
            this.mc33816SimBtn.Size = new System.Drawing.Size(107, 17);
            this.mc33816SimBtn.TabIndex = 1;
            this.mc33816SimBtn.Text = "MC33816 Project";
            this.toolTip1.SetToolTip(this.mc33816SimBtn, "MC33816 simulators, code and state machine IDE, integrated build");
            this.mc33816SimBtn.UseVisualStyleBackColor = true;
            this.mc33816SimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // eTpuSimBtn
            // 
            this.eTpuSimBtn.AutoSize = true;
            this.eTpuSimBtn.Checked = true;
            this.eTpuSimBtn.Location = new System.Drawing.Point(15, 19);
            this.eTpuSimBtn.Name = "eTpuSimBtn";
            this.eTpuSimBtn.Size = new System.Drawing.Size(123, 17);
            this.eTpuSimBtn.TabIndex = 0;
            this.eTpuSimBtn.TabStop = true;
            this.eTpuSimBtn.Text = "eTPU1/2/2+ Project";
            this.toolTip1.SetToolTip(this.eTpuSimBtn, "eTPU simulators, code and state machine IDE, integrated build");
            this.eTpuSimBtn.UseVisualStyleBackColor = true;
            this.eTpuSimBtn.Click += new System.EventHandler(this.CatagorieBtnClicked);
            // 
            // buildScriptGroupBox
            // 
            this.buildScriptGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.buildScriptGroupBox.Controls.Add(this.buildScriptEBtn);
            this.buildScriptGroupBox.Controls.Add(this.buildScriptDBtn);
            this.buildScriptGroupBox.Controls.Add(this.buildScriptCBtn);
            this.buildScriptGroupBox.Controls.Add(this.buildScriptBBtn);
            this.buildScriptGroupBox.Controls.Add(this.buildScriptABtn);
            this.buildScriptGroupBox.Location = new System.Drawing.Point(12, 110);
            this.buildScriptGroupBox.Name = "buildScriptGroupBox";
            this.buildScriptGroupBox.Size = new System.Drawing.Size(745, 153);
            this.buildScriptGroupBox.TabIndex = 1;
            this.buildScriptGroupBox.TabStop = false;
            this.buildScriptGroupBox.Text = "Build Scripts";
            this.toolTip1.SetToolTip(this.buildScriptGroupBox, "Select the type and quantity of targets in the simulator/project.");
            // 
            // buildScriptEBtn
            // 
            this.buildScriptEBtn.AutoSize = true;
            this.buildScriptEBtn.Location = new System.Drawing.Point(26, 121);
            this.buildScriptEBtn.Name = "buildScriptEBtn";
            this.buildScriptEBtn.Size = new System.Drawing.Size(88, 17);
            this.buildScriptEBtn.TabIndex = 4;
            this.buildScriptEBtn.TabStop = true;
            this.buildScriptEBtn.Text = "Build Script E";
            this.buildScriptEBtn.UseVisualStyleBackColor = true;
            this.buildScriptEBtn.Click += new System.EventHandler(this.BuildScriptBtnClick);
            // 
            // buildScriptDBtn
            // 
            this.buildScriptDBtn.AutoSize = true;
            this.buildScriptDBtn.Location = new System.Drawing.Point(26, 98);
            this.buildScriptDBtn.Name = "buildScriptDBtn";
            this.buildScriptDBtn.Size = new System.Drawing.Size(89, 17);
            this.buildScriptDBtn.TabIndex = 3;
            this.buildScriptDBtn.TabStop = true;
            this.buildScriptDBtn.Text = "Build Script D";
            this.buildScriptDBtn.UseVisualStyleBackColor = true;
            this.buildScriptDBtn.Click += new System.EventHandler(this.BuildScriptBtnClick);
            // 
            // buildScriptCBtn
            // 
            this.buildScriptCBtn.AutoSize = true;
            this.buildScriptCBtn.Location = new System.Drawing.Point(26, 75);
            this.buildScriptCBtn.Name = "buildScriptCBtn";
            this.buildScriptCBtn.Size = new System.Drawing.Size(88, 17);
            this.buildScriptCBtn.TabIndex = 2;
            this.buildScriptCBtn.TabStop = true;
            this.buildScriptCBtn.Text = "Build Script C";
            this.buildScriptCBtn.UseVisualStyleBackColor = true;
            this.buildScriptCBtn.Click += new System.EventHandler(this.BuildScriptBtnClick);
            // 
            // buildScriptBBtn
            // 
            this.buildScriptBBtn.AutoSize = true;
            this.buildScriptBBtn.Location = new System.Drawing.Point(26, 52);
            this.buildScriptBBtn.Name = "buildScriptBBtn";
            this.buildScriptBBtn.Size = new System.Drawing.Size(88, 17);
            this.buildScriptBBtn.TabIndex = 1;
            this.buildScriptBBtn.TabStop = true;
            this.buildScriptBBtn.Text = "Build Script B";
            this.buildScriptBBtn.UseVisualStyleBackColor = true;
            this.buildScriptBBtn.Click += new System.EventHandler(this.BuildScriptBtnClick);
            // 
            // buildScriptABtn
            // 
            this.buildScriptABtn.AutoSize = true;
            this.buildScriptABtn.Location = new System.Drawing.Point(26, 29);
            this.buildScriptABtn.Name = "buildScriptABtn";
            this.buildScriptABtn.Size = new System.Drawing.Size(88, 17);
            this.buildScriptABtn.TabIndex = 0;
            this.buildScriptABtn.TabStop = true;
            this.buildScriptABtn.Text = "Build Script A";
            this.buildScriptABtn.UseVisualStyleBackColor = true;
            this.buildScriptABtn.Click += new System.EventHandler(this.BuildScriptBtnClick);
            // 
            // mc33816DevicePage
            // 
            this.mc33816DevicePage.Controls.Add(this.mc33816DefineListView);
            this.mc33816DevicePage.Location = new System.Drawing.Point(4, 22);
            this.mc33816DevicePage.Name = "mc33816DevicePage";
            this.mc33816DevicePage.Padding = new System.Windows.Forms.Padding(3);
            this.mc33816DevicePage.Size = new System.Drawing.Size(737, 500);
            this.mc33816DevicePage.TabIndex = 1;
            this.mc33816DevicePage.Text = "MC33816 Device Definition";
            this.toolTip1.SetToolTip(this.mc33816DevicePage, "Device selection configures the MC33816 Core");
            this.mc33816DevicePage.UseVisualStyleBackColor = true;
            // 
            // mc33816DefineListView
            // 
            this.mc33816DefineListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mc33816DefineListView.FullRowSelect = true;
            this.mc33816DefineListView.HideSelection = false;
            this.mc33816DefineListView.Location = new System.Drawing.Point(6, 15);
            this.mc33816DefineListView.MultiSelect = false;
            this.mc33816DefineListView.Name = "mc33816DefineListView";
            this.mc33816DefineListView.Size = new System.Drawing.Size(725, 457);
            this.mc33816DefineListView.TabIndex = 3;
            this.mc33816DefineListView.UseCompatibleStateImageBehavior = false;
            this.mc33816DefineListView.View = System.Windows.Forms.View.Details;
            this.mc33816DefineListView.Click += new System.EventHandler(this.ETpuDefineListView_Click);
            // 
            // dataSizeComboBox
            // 
            this.dataSizeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dataSizeComboBox.Enabled = false;
            this.dataSizeComboBox.FormattingEnabled = true;
            this.dataSizeComboBox.Location = new System.Drawing.Point(311, 473);
            this.dataSizeComboBox.Name = "dataSizeComboBox";
            this.dataSizeComboBox.Size = new System.Drawing.Size(121, 21);
            this.dataSizeComboBox.TabIndex = 9;
            // 
            // dataSizeLabel
            // 
            this.dataSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dataSizeLabel.AutoSize = true;
            this.dataSizeLabel.Location = new System.Drawing.Point(308, 457);
            this.dataSizeLabel.Name = "dataSizeLabel";
            this.dataSizeLabel.Size = new System.Drawing.Size(87, 13);
            this.dataSizeLabel.TabIndex = 7;
            this.dataSizeLabel.Text = "Data Size (bytes)";
            // 
            // codeSizeComboBox
            // 
            this.codeSizeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.codeSizeComboBox.Enabled = false;
            this.codeSizeComboBox.FormattingEnabled = true;
            this.codeSizeComboBox.Location = new System.Drawing.Point(178, 473);
            this.codeSizeComboBox.Name = "codeSizeComboBox";
            this.codeSizeComboBox.Size = new System.Drawing.Size(121, 21);
            this.codeSizeComboBox.TabIndex = 8;
            // 
            // codeSizeLabel
            // 
            this.codeSizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.codeSizeLabel.AutoSize = true;
            this.codeSizeLabel.Location = new System.Drawing.Point(175, 457);
            this.codeSizeLabel.Name = "codeSizeLabel";
            this.codeSizeLabel.Size = new System.Drawing.Size(89, 13);
            this.codeSizeLabel.TabIndex = 5;
            this.codeSizeLabel.Text = "Code Size (bytes)";
            // 
            // overrideETpuMemSize
            // 
            this.overrideETpuMemSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.overrideETpuMemSize.AutoSize = true;
            this.overrideETpuMemSize.Location = new System.Drawing.Point(6, 477);
            this.overrideETpuMemSize.Name = "overrideETpuMemSize";
            this.overrideETpuMemSize.Size = new System.Drawing.Size(166, 17);
            this.overrideETpuMemSize.TabIndex = 3;
            this.overrideETpuMemSize.Text = "Override Default Memory Size";
            this.overrideETpuMemSize.UseVisualStyleBackColor = true;
            this.overrideETpuMemSize.CheckedChanged += new System.EventHandler(this.OverrideETpuMemSize_CheckedChanged);
            // 
            // eTpuDefineListView
            // 
            this.eTpuDefineListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eTpuDefineListView.FullRowSelect = true;
            this.eTpuDefineListView.HideSelection = false;
            this.eTpuDefineListView.Location = new System.Drawing.Point(6, 6);
            this.eTpuDefineListView.MultiSelect = false;
            this.eTpuDefineListView.Name = "eTpuDefineListView";
            this.eTpuDefineListView.Size = new System.Drawing.Size(731, 448);
            this.eTpuDefineListView.TabIndex = 2;
            this.eTpuDefineListView.UseCompatibleStateImageBehavior = false;
            this.eTpuDefineListView.View = System.Windows.Forms.View.Details;
            this.eTpuDefineListView.SelectedIndexChanged += new System.EventHandler(this.ETpuDefineListView_SelectedIndexChanged);
            this.eTpuDefineListView.Click += new System.EventHandler(this.ETpuDefineListView_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(338, 827);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(110, 34);
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(118, 827);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(110, 34);
            this.okBtn.TabIndex = 5;
            this.okBtn.Text = "&Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.OkBtn_Click);
            // 
            // deviceTabControl
            // 
            this.deviceTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.deviceTabControl.Controls.Add(this.gtmDevicePage);
            this.deviceTabControl.Controls.Add(this.eTpuDevicePage);
            this.deviceTabControl.Controls.Add(this.mc33816DevicePage);
            this.deviceTabControl.Location = new System.Drawing.Point(12, 284);
            this.deviceTabControl.Name = "deviceTabControl";
            this.deviceTabControl.SelectedIndex = 0;
            this.deviceTabControl.Size = new System.Drawing.Size(745, 526);
            this.deviceTabControl.TabIndex = 7;
            // 
            // gtmDevicePage
            // 
            this.gtmDevicePage.Controls.Add(this.gtmMcsConfig);
            this.gtmDevicePage.Location = new System.Drawing.Point(4, 22);
            this.gtmDevicePage.Name = "gtmDevicePage";
            this.gtmDevicePage.Size = new System.Drawing.Size(737, 500);
            this.gtmDevicePage.TabIndex = 2;
            this.gtmDevicePage.Text = "GTM Device Page";
            this.gtmDevicePage.UseVisualStyleBackColor = true;
            // 
            // gtmMcsConfig
            // 
            this.gtmMcsConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gtmMcsConfig.Location = new System.Drawing.Point(3, 3);
            this.gtmMcsConfig.MinimumSize = new System.Drawing.Size(550, 450);
            this.gtmMcsConfig.Name = "gtmMcsConfig1";
            this.gtmMcsConfig.Size = new System.Drawing.Size(731, 494);
            this.gtmMcsConfig.TabIndex = 0;
            // 
            // eTpuDevicePage
            // 
            this.eTpuDevicePage.Controls.Add(this.dataSizeLabel);
            this.eTpuDevicePage.Controls.Add(this.dataSizeComboBox);
            this.eTpuDevicePage.Controls.Add(this.codeSizeLabel);
            this.eTpuDevicePage.Controls.Add(this.overrideETpuMemSize);
            this.eTpuDevicePage.Controls.Add(this.eTpuDefineListView);
            this.eTpuDevicePage.Controls.Add(this.codeSizeComboBox);
            this.eTpuDevicePage.Location = new System.Drawing.Point(4, 22);
            this.eTpuDevicePage.Name = "eTpuDevicePage";
            this.eTpuDevicePage.Padding = new System.Windows.Forms.Padding(3);
            this.eTpuDevicePage.Size = new System.Drawing.Size(737, 500);
            this.eTpuDevicePage.TabIndex = 0;
            this.eTpuDevicePage.Text = "eTPU Device Definition";
            this.eTpuDevicePage.ToolTipText = "Device selection configures the eTPU version and memory sizes for simulation and bu" +
                "ild.";
            this.eTpuDevicePage.UseVisualStyleBackColor = true;
            // 
            // CreateNewProjectDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(769, 873);
            this.Controls.Add(this.deviceTabControl);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.buildScriptGroupBox);
            this.Controls.Add(this.catagoryGroupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateNewProjectDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Create New Project";
            this.catagoryGroupBox.ResumeLayout(false);
            this.catagoryGroupBox.PerformLayout();
            this.buildScriptGroupBox.ResumeLayout(false);
            this.buildScriptGroupBox.PerformLayout();
            this.mc33816DevicePage.ResumeLayout(false);
            this.deviceTabControl.ResumeLayout(false);
            this.gtmDevicePage.ResumeLayout(false);
            this.eTpuDevicePage.ResumeLayout(false);
            this.eTpuDevicePage.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Destination of columns in the eTPU define list view
        /// </summary>
        class ETpuBuildDefines : ListViewItem
        {
            /// <summary>
            /// The base ListViewItem text is the define, which is also the Define column. The group
            /// string picks the list-view group, and the three sub ids feed the engine columns, the
            /// dual test and GetResults.
            /// </summary>
            public String   _groupStr;
            public String   _define;
            public String   _subId1;
            public String   _subId2;
            public String   _subId3;
            /// <summary>
            /// Set by the constructor loop of the dialog; -1 means the memory lookup never
            /// succeeded for this define.
            /// </summary>
            public int      _revision;
            public Boolean DualETpu
            {
                // A define counts as dual-engine when it names a second sub id; the dual-engine
                // script filter and the constructor's consistency check both rest on this.
                get { return AshUtil.IsValidStr(_subId2); }
            }
            public Boolean TripleETpu
            {
                get { return AshUtil.IsValidStr(_subId3); }
            }

            /// <summary>
            /// Filled from the sub id 1 memory lookup. It stays -1 when that lookup fails, and then
            /// no combo entry can match it.
            /// </summary>
            public int      _codeSize = -1;
            public int      _dataSize = -1;

            public ETpuBuildDefines(String groupStr, String define, String subId1, String subId2, String subId3) : base(define)
            {
                _groupStr = groupStr;
                _define = define;
                _subId1 = subId1;
                _subId2 = subId2;
                _subId3 = subId3;
                _revision = -1;
                _codeSize = -1;
                _dataSize = -1;
            }
        }

        /// <summary>
        /// Destination of columns in the mc33816 define list view
        /// </summary>
        class MC33816BuildDefines : ListViewItem
        {
            public String   _define;
            /// <summary>
            /// Only 1 or 2 are used, matched against the script's single-core or dual-core flag
            /// when the list is rebuilt.
            /// </summary>
            public int      _numCores = -1;
            public String   _description;

            public MC33816BuildDefines(String define, int numCores, String description) : base(define)
            {
                _define     = define;
                _numCores   = numCores;
                _description = description;
            }
        }

        /// <summary>
        /// Wraps a byte count for the size combos. The combo shows ToString, which is the value
        /// text followed by a K-size form in parentheses, while _val carries the number that
        /// SetToDefaultMemorySize matches and GetResults writes into the size defines.
        /// </summary>
        public class AshComboBoxItem
        {
            private readonly String _str;
            public int _val = -1;

            public AshComboBoxItem(int memSize)
            {
                _str = AshUtil.GetDecOrHexStr(memSize, false) + "   (" + AshUtil.GetMemoryKStr(memSize) + ")";
                _val = memSize;
            }

            public override String ToString()
            {
                return _str;
            }
        }

        /// <summary>
        /// Destination of build script buttons
        /// </summary>
        class BuildScripts
        {
            /// <summary>
            /// The category button ties each script to one category; CatagorieBtnClicked matches it
            /// by reference against the clicked sender.
            /// </summary>
            public RadioButton _catagorieBtn;
            private readonly int _numETpu;
            private readonly int _numMc33816;
            private readonly int _numGtm;
            public String _text;
            public String _fileNameStr;
            public ProductType _productType;

            /// <summary>
            /// The counts turn into the tests the dialog uses: any engine shows the timing-engine
            /// tab, two or more switches the list to dual-engine defines, and the injector core
            /// count must be exactly one or two for its tab.
            /// </summary>
            public bool HasETpu         { get { return _numETpu > 0; } }
            public bool HasDualETpu     { get { return _numETpu > 1; } }
            public bool HasSingleMc33816 { get { return _numMc33816 == 1; } }
            public bool HasDualMc33816   { get { return _numMc33816 == 2; } }
            public bool HasGtm          { get { return _numGtm > 1; } }

            public BuildScripts(RadioButton btn, int numETpu, int numMc33816, int numGtm, String text, String fileNameStr, ProductType productType)
            {
                _catagorieBtn = btn;
                _numETpu = numETpu;
                _numMc33816 = numMc33816;
                _numGtm = numGtm;
                _text = text;
                _fileNameStr = fileNameStr;
                _productType = productType;
            }

            // See the comment at the MPC5676_FullSysBuildScript and MPC577x_FullSysBuildScript constants.
            public bool IsFullMPC5676SysSim { get { return (_fileNameStr == MPC5676_FullSysBuildScript); } }
            /// <summary>
            /// Plain string equality on the file name, so these flags hold only for the two entries
            /// built from the constants at the top of the dialog.
            /// </summary>
            public bool IsFullMPC577xSysSim { get { return (_fileNameStr == MPC577x_FullSysBuildScript); } }
        }
    }
}

/*
 * Keeps a fixed row of sixteen toolbar buttons that act as workshops. Button 0 is the 'All'
 * workshop, and each later button is either tied to a project target (target index equals button
 * index minus one) or is a free, user-named group. The constructor builds the buttons once and
 * stores itself in a static field; every static member reads the enabled flag through that field,
 * so the constructor must run before any of them. A click checks only the clicked button, switches
 * the active target when the button belongs to one, and asks TabPageMgr to show the checked
 * workshop's windows. Save and Restore carry the enabled flag, the checked button and the free
 * buttons through XML, and ChangeActiveTarget retunes the step buttons for the active target's
 * type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using DevTool.Source.Forms;

namespace DevTool
{
    internal class WorkshopMgr
    {
        /// <summary>
        /// Shared with WorkShopButton, which compares it case-insensitively against a button's Name
        /// to recognise the 'All' button and against a tooltip name to pick the 'All' tooltip.
        /// </summary>
        public const string ALL_WORKSHOP_STR = "All";
        /// <summary>
        /// Set by the constructor; static members dereference it to reach _isEnabled, so calling
        /// them before a WorkshopMgr exists throws NullReferenceException.
        /// </summary>
        private static WorkshopMgr _i = null;
        /// <summary>
        /// Static and filled only while empty, so the sixteen buttons are created and inserted into
        /// the toolbar once even if the constructor runs again; index 0 is always the 'All' button.
        /// </summary>
        private static List<WorkShopButton> _workshopBtnList = new List<WorkShopButton>();

        /// <summary>
        /// When false, every workshop button is hidden; SetToDefault and Restore recompute it from
        /// the target count and the saved settings.
        /// </summary>
        private bool _isEnabled = true;

        // Singleton
        public WorkshopMgr()
        {
            _i = this;

            if (_workshopBtnList.Count <= 0)
            {
                // Sixteen matches the hard-coded 0..15 range used by ConfigureOneButton, Active
                // and Save.
                for (int i = 0; i < 16; ++i)
                {
                    _workshopBtnList.Add(WorkShopButton.CreateWorkShopButton(i));
                }
            }

            // This is all bail out, engine off, configure default stuff
            //
            int index = 0;
            foreach (WorkShopButton wsb in _workshopBtnList)
            {
                if (index == 0)
                {
                    // The 'All' button is never passed to Configure, which refuses it by name;
                    // only its tooltip is set.
                    wsb.SetToolTipText(ALL_WORKSHOP_STR);
                }
                else
                {
                    string name = "WS" + index.ToString();
                    // Inside this branch index is at least 1, so every numbered button ends hidden
                    // and disabled, with a default name such as 'WS3'.
                    bool is_visible = (index == 0) ? true : false; // All button is always visible
                    bool is_enabled = is_visible;
                    // The target index is cleared first so that Configure accepts the button,
                    // because Configure refuses buttons tied to a target.
                    wsb.SetTargetIndex(-1);
                    wsb.Configure(name, is_visible, is_enabled);
                }

                ++index;
            }

            // Leaves only the 'All' button visible, and only while the manager is enabled.
            CloseAll();
        }

        //========================================================= SetToDefault
        static public void SetToDefault()
        {
            // Ties buttons 1..n to the project's targets in list order and enables the manager
            // only when there is more than one target. Example: targets A, B and C give button 1 =
            // A (target 0), button 2 = B (target 1) and button 3 = C (target 2), all shown along
            // with 'All'. A single target leaves the manager off and its button hidden. Targets
            // past the fifteenth get no button.
            List<string> target_name_list = ProjectFile.GetTargetNameList();

            bool is_visible = _i._isEnabled = target_name_list.Count > 1;
            _workshopBtnList[0].Visible = _i._isEnabled;

            int target_index = 0;
            foreach (string name in target_name_list)
            {
                int i = target_index + 1;
                if (_workshopBtnList.Count > i)
                {
                    WorkShopButton wsb = _workshopBtnList[i];
                    // Configure must come before SetTargetIndex, because Configure refuses a
                    // button whose target index is already set.
                    wsb.Configure(name, is_visible, true);
                    wsb.SetTargetIndex(target_index);

                    // Advances only when a button was available, so the target index stays equal
                    // to the button index minus one.
                    ++target_index;
                }
            }
        }

        //======================================================== IsEnabled
        // ProperTy
        //
        static public bool IsEnabled
        {
            get
            {
                return _i._isEnabled;
            }
            set
            {
                // Turning the manager off hides every button. Turning it on shows each button
                // whose own IsEnabled flag is set, which includes 'All' because the factory
                // enables it. Which button is checked does not change.
                _i._isEnabled = value;
                foreach (WorkShopButton wsb in _workshopBtnList)
                {
                    if (!value)
                    {
                        wsb.Visible = false;
                    }
                    else
                    {
                        wsb.Visible = wsb.IsEnabled;
                    }
                }
            }
        }

        //============================================================= CloseAll
        // Make the all workshop the active one
        //
        static public void CloseAll()
        {
            // Hides every button except the first, which stays visible only when the manager is
            // enabled; checked states are left alone.
            bool make_visible = _i._isEnabled; // Only workshop 'All' and even that ONLY if _isEnabled
            foreach (WorkShopButton wb in _workshopBtnList)
            {
                wb.Visible = make_visible;
                // Cleared after the first pass, so only index 0 can take the enabled value.
                make_visible = false;
            }
        }

        //=================================================== OpenOptionsDialog
        // Show main dialog
        //
        static public void OpenOptionsDialog()
        {
            WorkshopDlg dlg = new WorkshopDlg();
            dlg.ShowTopDialog(UnMinimizeMainForm.No);
        }

        //===================================================== OpenOccupyDialog
        static public void OpenOccupyDialog(TabPageInfo tpi)
        {
            // The dialog starts from the window's current mask. The mask is replaced only on OK,
            // but window visibility is refreshed however the dialog closes.
            WorkshopOccupyDlg dlg = new WorkshopOccupyDlg(tpi.WorkshopMask);
            if (dlg.ShowTopDialog(UnMinimizeMainForm.No) == DialogResult.OK)
            {
                int mask = dlg.GetMask();
                tpi.WorkshopMask = mask;
            }
            TabPageMgr.ShowHideWindowsInWorkshops();
        }

        //==================================================== ConfigureOneButton
        static public void ConfigureOneButton(int workshopIndex, string name, bool isEnabled)
        {
            // Rejects an index that differs from itself clamped to 0..15; Gasket.Bug reports it
            // and the button is left unchanged.
            if (workshopIndex != AshUtil.MinMaxInt(0, workshopIndex, 15))
            {
                Gasket.Bug("Invalid workshop index, ConfigureButton()");
                return;
            }

            // Internal index to work on
            WorkShopButton wsb = GetWorkshopBtn(workshopIndex);

            // A button marked enabled still stays hidden while the manager as a whole is off; its
            // flag is kept so the IsEnabled setter can show it later.
            bool is_visible = _i._isEnabled && isEnabled;
            wsb.Configure(name, is_visible, isEnabled);
        }

        //================================================== PopActiveTargetsWorkshop
        public static void PopActiveTargetsWorkshop()
        {
            // Does nothing when workshops are off or no target is active.
            if (!IsEnabled)
                return;

            int new_target = Gasket.GetActiveTarget();
            if (new_target < 0)
                return;

            // Holds the target of the previously checked button. It stays -1 when 'All' or a free
            // workshop was checked, because those carry target index -1.
            int old_target = -1;
            foreach (WorkShopButton wsb in _workshopBtnList)
            {
                if (wsb.Checked)
                {
                    old_target = wsb.TargetIndex;
                }
                // Checks only the button tied to the active target and unchecks the rest,
                // including 'All' and the free workshops.
                bool is_now = wsb.TargetIndex == new_target;
                wsb.Checked = is_now;
            }

            // Hide/make visible matching windows with Workshops already checked buttons
            if (old_target != new_target)
            {
                // Example: 'All' was checked (old target -1) and target 2 is active, so button 3
                // becomes checked and the windows are refreshed. If button 3 was already checked,
                // nothing is redrawn.
                TabPageMgr.ShowHideWindowsInWorkshops();
            }
        }

        //=================================================================== GetWorkshopBtn
        // Give user a valid id or get and exception
        //
        public static WorkShopButton GetWorkshopBtn(int workshopIndex)
        {
            // Gasket.FatalBug reports an out-of-range index; if it returns, the list indexer below
            // throws ArgumentOutOfRangeException.
            int max_workshop = WorkshopMgr._workshopBtnList.Count - 1;
            if (workshopIndex != AshUtil.MinMaxInt(0, workshopIndex, max_workshop))
            {
                Gasket.FatalBug("Invalid workshop index");
            }

            return WorkshopMgr._workshopBtnList[workshopIndex];
        }

        //======================================================= MimicWorkshopBtnClick
        // Act like the user just clicked the workshop button assocaited to the given target index
        //
        public static void MimicWorkshopBtnClick(int targetIndex)
        {
            // Example: target 0 maps to button 1. A target index whose button would fall outside
            // the list is ignored.
            int workshop_index = targetIndex + 1; // +1 accounts for offset due to ALL button workshop
            if (workshop_index == AshUtil.MinMaxInt(0, workshop_index, _workshopBtnList.Count - 1))
            {
                // PerformClick raises the button's Click event, so WorkshopBtnClicked runs just as
                // it does for a user click.
                _workshopBtnList[workshop_index].PerformClick();
            }
        }

        //====================================================== WorkshopBtnClicked
        // A workshop btn has been clicked, make all visible that belong to it
        // pretty much like the old all selected was all windows visible.
        //
        public static void WorkshopBtnClicked(object sender, System.EventArgs e)
        {
            // Read before anything changes, so a click on the button of the already active target
            // skips the target switch and the IDE update.
            int old_target = Gasket.GetActiveTarget();
            int new_target = -1;

            foreach (WorkShopButton wsb in _workshopBtnList)
            {
                bool is_clicked_workshop = sender == wsb;
                // Checked is set explicitly for every button because CheckOnClick has already
                // toggled the clicked one; without this, a second click on a checked button would
                // leave nothing checked.
                wsb.Checked = is_clicked_workshop;

                int targetIndex = wsb.TargetIndex;
                // 'All' and free workshops carry target index -1, so clicking them leaves
                // new_target at -1 and keeps the active target.
                if (is_clicked_workshop && targetIndex >= 0)
                {
                    new_target = targetIndex;
                }
            }

            List<int> target_list = ProjectFile.GetTargetIntList();

            // False for 'All', for free workshops and for the already active target.
            bool changed = new_target >= 0 && new_target != old_target;
            if (changed) // Do for all
            {
                // Before the switch, the PC markers of every other target are removed, so only the
                // new target's program counter stays marked.
                foreach (int target_index in target_list)
                {
                    if (target_index != new_target)
                    {
                        LineInfoMgr.GetAndDeleteAll(LineInfo.Type.PC, target_index);
                    }
                }

                Gasket.SetActiveTarget(new_target);
            }

            // Runs on every click, including 'All' and free workshops, since the checked button
            // decides which windows show.
            TabPageMgr.ShowHideWindowsInWorkshops();

            MainForm.Form.BringToFront();
            // Same test as changed; UpdateIde runs after SetActiveTarget, so the new target is
            // already active when it runs.
            if (new_target >= 0 && new_target != old_target)
            {
                MainForm.Form.UpdateIde();
            }

            if (changed) // Do for all
            {
                // Only the newly active target gets its program counter highlighted.
                foreach (int target_index in target_list)
                {
                    if (target_index == new_target)
                    {
                        HighlightProgramCounter(target_index);
                    }
                }
            }
        }

        //========================================================= HighlightProgramCounter
        // Method to search for the pc in a source file
        // Only do this when the abs is a source file
        //
        private static void HighlightProgramCounter(int targetIndex)
        {
            // Opens the source file that the target's active location points at, then marks and
            // scrolls to its program-counter line. A failed target lookup or an empty path leaves
            // the editors untouched.
            string key_str = "";
            GasketTargetType target_type = GasketTargetType.GTT_INVALID;

            if (PASSFAIL.FAIL == Gasket.GetTarget(targetIndex, ref key_str, ref target_type))
            {
                return;
            }

            bool isChannel;
            string abs_path;
            int lineIndex;
            int mixedAssemblyLineIndex;
            string function;
            int address;
            string csasmSourceFilename;
            int csasmSourceLine;
            string entryPoint;
            string methodCsasm;
            string label1;
            string label2;
            GasketPopType popType;
            GasketScriptExitType exitType;
            // Only abs_path and the two line indexes are used here; the other outputs are required
            // by the call's signature.
            Gasket.GetActiveInfo(key_str, out isChannel, out abs_path, out lineIndex,
                                 out mixedAssemblyLineIndex, out function, 
                                 out address, out csasmSourceFilename, 
                                 out entryPoint, out methodCsasm, out label1, out label2,
                                 out popType, out exitType);
            if (AshUtil.IsValidStr(abs_path))
            {
                FileName fname = new FileName(abs_path);
                fname.MakeAbsolutePath();

                UniversalFileType file_type = ProjectFile.GetFileType(fname);
                if (file_type == UniversalFileType.Invalid)
                {
                    // A file of unrecognised type still opens, as plain text, so the line can be
                    // marked.
                    file_type = UniversalFileType.Text; // If not a proper source file, set to text
                }

                // The cast yields null when the tab is not an EditableFile, and then nothing is
                // marked.
                EditableFile ef = TabPageMgr.FindTabPageInfo(TabPageMgr.PopFile(fname, file_type)) as EditableFile;
                if (ef != null)
                {
                    // An editor in mixed assembly view numbers its lines differently, so its own
                    // index is used for both marking and scrolling.
                    int lineIndexToUse = (ef.MixedAssemblyView ? mixedAssemblyLineIndex : lineIndex);
                    ef.ChangeLineInfo(LineInfo.Type.PC, lineIndexToUse, -1, targetIndex, false);
                    ef.ScrollToLine(lineIndexToUse);
                }
            }
        }

        //========================================================= str 
        // Property for tool tips about the step thread start and end
        //
        public static string ToolTipStrETpuStepThreadStart
        {
            // These strings carry no shortcut; ChangeActiveTarget appends it after setting them.
            get
            {
                return "Run to the next thread start";
            }
        }

        public static string ToolTipStrETpuStepThreadEnd
        {
            get
            {
                return "Run to end of thread in Current/Last Channel";
            }
        }

        /// <summary>
        /// Used for GTT_MC33816 targets, where the same two toolbar buttons step by state instead
        /// of by thread.
        /// </summary>
        public static string ToolTipStrMc33816StepStateStart
        {
            get
            {
                return "Run to the start of the next state";
            }
        }

        public static string ToolTipStrMc33816StepStateEnd
        {
            get
            {
                return "Run to the end of the current state";
            }
        }

        //===================================================== ChangeActiveTarget
        // Overriden method to do the right thing based on target type
        //
        public static void ChangeActiveTarget(GasketTargetType type)
        {
            IsAnyETpu etpu;
            IsAnyCpu32 cpu32;
            IsAnyMc33816 mc33816;
            IsAnyGtm gtm;
            int anyEnginesOrSimsNotCase;
            // Only etpu is used below. When it is 0, the buttons a non-GTT_SIM_ETPU target cannot
            // use stay visible but disabled; otherwise they are hidden.
            ProjectFile.IsAnyTargetType(out etpu, out cpu32, out mc33816, out gtm, out anyEnginesOrSimsNotCase);

            // This branch turns back on everything the other branches may have hidden or disabled,
            // so switching back to such a target restores the step and angle buttons.
            if (type == GasketTargetType.GTT_SIM_ETPU)
            {
                MainForm.Form.toolStripBtnStepThreadStart.ToolTipText = ToolTipStrETpuStepThreadStart;
                MainForm.Form.toolStripBtnStepThreadEnd.ToolTipText = ToolTipStrETpuStepThreadEnd;

                MainForm.Form.toolStripBtnStepThreadStart.Visible = true;
                MainForm.Form.toolStripBtnStepThreadStart.Enabled = true;
                MainForm.Form.toolStripBtnStepThreadEnd.Visible = true;
                MainForm.Form.toolStripBtnStepThreadEnd.Enabled = true;
                MainForm.Form.toolStripBtnGotoAngleFast.Visible = true;
                MainForm.Form.toolStripBtnGotoAngleFast.Enabled = true;

                // The test-bed button is shown only for GTT_GTM targets.
                MainForm.Form.toolStripBtn_RunTestBed.Visible = false;
                MainForm.Form.toolStripBtn_RunTestBed.Enabled = false;
            }
            else if (type == GasketTargetType.GTT_MC33816)
            {
                MainForm.Form.toolStripBtnStepThreadStart.ToolTipText = ToolTipStrMc33816StepStateStart;
                MainForm.Form.toolStripBtnStepThreadEnd.ToolTipText = ToolTipStrMc33816StepStateEnd;

                // The step buttons keep the state the previous target left; only the angle button
                // is turned off here.
                if (etpu == 0)
                {
                    MainForm.Form.toolStripBtnGotoAngleFast.Enabled = false;
                }
                else
                {
                    MainForm.Form.toolStripBtnGotoAngleFast.Visible = false;
                }

                MainForm.Form.toolStripBtn_RunTestBed.Visible = false;
                MainForm.Form.toolStripBtn_RunTestBed.Enabled = false;
            }
            else if (type == GasketTargetType.GTT_SIM32)
            {
                // These enables apply to the engines only, not to the sims
                MainForm.Form.toolStripBtnStepThreadStart.ToolTipText = ("Not Available in CPU");
                MainForm.Form.toolStripBtnStepThreadEnd.ToolTipText = ("Not Available in CPU");

                // etpu chooses between disabled and hidden as in the GTT_MC33816 branch, here for
                // the step buttons as well.
                if (etpu == 0)
                {
                    MainForm.Form.toolStripBtnGotoAngleFast.Enabled = false;
                    MainForm.Form.toolStripBtnStepThreadStart.Enabled = false;
                    MainForm.Form.toolStripBtnStepThreadEnd.Enabled = false;
                }
                else
                {
                    MainForm.Form.toolStripBtnGotoAngleFast.Visible = false;
                    MainForm.Form.toolStripBtnStepThreadStart.Visible = false;
                    MainForm.Form.toolStripBtnStepThreadEnd.Visible = false;
                }

                MainForm.Form.toolStripBtn_RunTestBed.Visible = false;
                MainForm.Form.toolStripBtn_RunTestBed.Enabled = false;
            }
            else if (type == GasketTargetType.GTT_GTM)
            {
                bool isBelreZa;
                // For GTT_GTM the step tooltips and buttons keep what the previous target set;
                // only the test-bed button follows the flag returned by
                // Gasket.EnableBelreZaOnlyFeatures.
                Gasket.EnableBelreZaOnlyFeatures(out isBelreZa);
                MainForm.Form.toolStripBtn_RunTestBed.Visible = isBelreZa;
                MainForm.Form.toolStripBtn_RunTestBed.Enabled = isBelreZa;
            }
            else
            {
                Gasket.FatalBug("Missing target type support, change active target");
            }

            // Appended after the branch-specific text, so the shortcut hint follows whichever
            // description was set.
            MainForm.Form.toolStripBtnStepThreadStart.ToolTipText += " (Ctrl+T)";
            MainForm.Form.toolStripBtnStepThreadEnd.ToolTipText += " (Ctrl+Shift+T)";
        }

        //===================================================================== Active (get)
        static public int Active
        {
            get
            {
                // Returns the first checked button of the sixteen. With none checked it reports 0,
                // the 'All' workshop, even though 'All' itself is unchecked.
                for (int wsi = 0; wsi < 16; wsi++)
                {
                    if (_workshopBtnList[wsi].Checked)
                        return wsi;
                }

                return 0;
            }
            set
            {
                for (int wsi = 0; wsi < 16; wsi++)
                {
                    // A value outside 0..15 unchecks every button. Setting Checked does not raise
                    // Click, so neither the active target nor window visibility changes here.
                    bool make_me = wsi == value; // make it only if in range
                    _workshopBtnList[wsi].Checked = make_me;
                }
            }
        }

        //=========================================================== Save
        // Store key state information
        //
        public static void Save(XmlWriter writer)
        {
            // A multi-target project always saves enabled as true, matching Restore, which turns
            // workshops on for such projects regardless of the file.
            bool enabled = ProjectFile.IsMultiTarget() || IsEnabled;
            // Attributes go on the element the caller has open and must precede the workshop_btn
            // children, as XmlWriter requires.
            writer.WriteAttributeString("enabled", enabled.ToString());

            // We need to remember the active workshop since it is always set to all at start, if enabled
            if (IsEnabled)
            {
                // Written only when enabled; when it is absent, Restore leaves 'All' checked.
                writer.WriteAttributeString("active_index", Active.ToString()); 
            }

            // The pattern is unanchored, so it counts runs of 'WS' plus digits anywhere in a name;
            // exactly one such run marks a default name.
            Regex default_name = new Regex("WS[0-9]+", RegexOptions.CultureInvariant);

            for (int wsi = 0; wsi < 16; wsi++)
            {
                WorkShopButton wsb = GetWorkshopBtn(wsi);
                bool is_workshop_all = wsi == 0;
                bool is_target = wsb.TargetIndex >= 0;
                // 'All' and target-bound buttons are rebuilt from the project, so only free
                // workshops are written.
                if (!is_workshop_all && !is_target)
                {
                    string name = wsb.Text;
                    bool is_enabled = wsb.IsEnabled;

                    bool matches_default = default_name.Matches(name).Count == 1;
                    // Example: a disabled 'WS4' is skipped as untouched, while a disabled 'Pumps'
                    // or an enabled 'WS4' is written with its index, name and flag.
                    if (!matches_default || is_enabled)
                    {
                        writer.WriteStartElement("workshop_btn");
                        writer.WriteAttributeString("workshop_index", wsi.ToString());
                        writer.WriteAttributeString("name", name);
                        writer.WriteAttributeString("enabled", is_enabled.ToString());
                        writer.WriteEndElement();
                    }
                }
            }
        }

        //========================================================= Restore
        // Read key state information
        //
        public static void Restore(XmlReader reader)
        {
            // Read while the reader is still on the workshops element, before Read moves into its
            // children.
            string enabled = reader.GetAttribute("enabled");
            string active_index = reader.GetAttribute("active_index");

            reader.MoveToContent();
            // An empty element has no children and no end tag, so one Read moves past it.
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.Read();

                // Limits the warning to one per Restore, however many entries fail.
                bool exception_warned = false;
                while (!reader.EOF)
                {
                    // IsStartElement skips whitespace and comments first, so the else branch is
                    // reached at the parent's end tag.
                    if (reader.IsStartElement())
                    {
                        try
                        {
                            if (reader.Name == "workshop_btn")
                            {
                                string workshop_index = reader.GetAttribute("workshop_index");
                                string name = reader.GetAttribute("name");
                                string enabled_str = reader.GetAttribute("enabled");

                                // Entries missing any of the three attributes are skipped without
                                // a warning.
                                if (workshop_index != null && name != null && enabled_str != null)
                                {
                                    // A non-numeric or overflowing index throws here and is caught
                                    // below; a numeric index outside 0..15 is rejected by
                                    // ConfigureOneButton instead.
                                    int index = Convert.ToInt32(workshop_index);
                                    // Save writes bool.ToString output ('True'), so the comparison
                                    // ignores case.
                                    bool is_enabled = AshUtil.StrEqualsCaseIgnore("true", enabled_str);
                                    ConfigureOneButton(index, name, is_enabled);
                                }
                            }
                        }
                        catch
                        {
                            if (!exception_warned)
                            {
                                Gasket.Warning("Problems encountered reading 'Workshop' informaton from environment file");
                            }
                            exception_warned = true;
                        }
                        // Runs after the try, so the reader leaves the current element even when
                        // reading it threw.
                        reader.Skip();
                    }
                    else
                    {
                        // Consumes the parent's end tag, so the caller's reader continues at the
                        // next node.
                        reader.Read();
                        break;
                    }
                }
            }

            // Set after the buttons are configured, so the setter shows exactly the enabled ones;
            // multi-target projects are always enabled.
            IsEnabled = ProjectFile.IsMultiTarget() || AshUtil.StrEqualsCaseIgnore("true", enabled);

            // Set the active workshops, leaving at the default (All) if problems restoring
            WorkshopMgr.Active = 0;
            if (active_index != null)
            {
                try
                {
                    WorkshopMgr.Active = Convert.ToInt32(active_index);
                    // Reads Active back instead of reusing the parsed number. An index outside
                    // 0..15 unchecks everything, Active then reports 0, and no target is chosen.
                    // Example: active_index 3 checks button 3 and selects target 2.
                    int target_index = WorkshopMgr.Active - 1; // Account for All at index 0
                    // The target is switched only in a multi-target project. An unparsable
                    // active_index lands in the empty catch and leaves 'All' checked from the
                    // reset above.
                    if (target_index >= 0 && ProjectFile.GetTargetCount() > 1)
                    {
                        Gasket.SetActiveTarget(target_index);
                    }
                }
                catch
                {
                }
            }
        }
    }
}

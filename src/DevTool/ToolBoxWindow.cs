/*
 * Drives the state machine toolbox tab. The constructor puts tooltips on its buttons and on the
 * matching state machine popup menu items. EnableDisableBtns rebuilds which buttons show, where
 * they sit and what is enabled for a given state machine, and BtnClick runs the action for
 * whichever button or menu item was clicked. A button and its popup item share one handler branch
 * and one enabled value. Enablement calls the same state machine methods that BtnClick runs, but
 * with the flag argument BtnClick does not pass, and a PASS result enables the control. The static
 * instance gives the static methods access to the tab page.
 */
namespace DevTool {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    /// <summary>
    /// Tool Box tab and its associated controls and logic 
    /// </summary>
    internal class ToolBoxWindow : TabPageInfo {
        /// <summary>
        /// Set by the constructor. EnableDisableBtns reads its tab page, so that method needs a
        /// ToolBoxWindow to have been constructed first.
        /// </summary>
        static ToolBoxWindow _i;
        public static int _dbgCnt = 0;
        /// <summary>
        /// Registers the tab with TabPageMgr as the Tool tab and assigns every toolbox tooltip
        /// once, at construction.
        /// </summary>
        public ToolBoxWindow(TabPage tabPage, TabControl defaultTabControl) : base(tabPage, TabPageMgr.TabType.Tool, defaultTabControl) {
            _i = this;

            // Shorthand for the form's toolTip1, which is the same object used directly just
            // below.
            ToolTip tt = TabPageInfo._form.toolTip1;
            TabPageInfo._form.toolsTabPage.ToolTipText = "This is the State Machine's Toolbox.  Click on a state machine to activate the bottons in this window.";

            string smSettingsTip = "Open the state machine's settings dialog";
            TabPageInfo._form.toolTip1.SetToolTip(TabPageInfo._form.stateMachineSettingsBtn, smSettingsTip);

            string gotoStateTip = "Runs the simulation until the state is reached";
            TabPageInfo._form.gotoStateSmPopupMenuItem.ToolTipText = gotoStateTip;

            string autoFitTip = "Adjust the zoom so that all controls completely fill the viewable area";
            TabPageInfo._form.fitSmPopupMenuItem.ToolTipText = autoFitTip;

            string autoFitToggleTip = "Set to automatically zoom so that all controls completely fill the viewable area whenever the window is resized";
            TabPageInfo._form.autoFitSmPopupMenuItem.ToolTipText = autoFitToggleTip;

            string editStateCodeTip = "Edit this state's State Code";
            TabPageInfo._form.editStateCodeSmPopupMenuItem.ToolTipText = editStateCodeTip;

            // A button and its popup item get the same text because BtnClick handles them as a
            // single action.
            string delStateTip = "Delete the selected state and all associated transitions";
            tt.SetToolTip(TabPageInfo._form.delStateBtn, delStateTip);
            TabPageInfo._form.delStateSmPopupMenuItem.ToolTipText = delStateTip;

            string newStateTip = "Add a new state machine state";
            tt.SetToolTip(TabPageInfo._form.addStateBtn, newStateTip);
            TabPageInfo._form.addStatePopupMenuItem.ToolTipText = newStateTip;

            string addTransitionTip = "Add a 'State-to-State' transition to this state (Note: two states must be selected)";
            tt.SetToolTip(TabPageInfo._form.addTransitionBtn, addTransitionTip);
            TabPageInfo._form.addTransitionSmPopupMenuItem.ToolTipText = addTransitionTip;

            string addLoopbackTip = "Add a 'loopback' transition that causes this state's state code to re-execute";
            tt.SetToolTip(TabPageInfo._form.addLoopbackBtn, addLoopbackTip);
            TabPageInfo._form.addLoopbackSmPopupMenuItem.ToolTipText = addLoopbackTip;

            string reverseTransitionTip = "Reverse the transition direction. Instead of going from A to B, transition will go from B to A";
            tt.SetToolTip(TabPageInfo._form.reverseTransitionBtn, reverseTransitionTip);
            TabPageInfo._form.reverseSmPopupMenuItem.ToolTipText = reverseTransitionTip;

            string deleteTransitionTip = "Delete the transition between the two selected states";
            tt.SetToolTip(TabPageInfo._form.deleteTransitionBtn, deleteTransitionTip);
            TabPageInfo._form.delTransitionSmPopupMenuItem.ToolTipText = deleteTransitionTip;

            string toolboxTip = "Pop the 'Tool Box' window into view, opening if necessary";
            TabPageInfo._form.toolBoxPopupMenuItem.ToolTipText = toolboxTip;
            
            string propertiesTip = "Open the 'Properties' dialog";
            TabPageInfo._form.propertiesSmPopupMenuItem.ToolTipText = propertiesTip;

            string helpTip = "Open the State Machine help manual";
            tt.SetToolTip(TabPageInfo._form.stateMachineHelpBtn, helpTip);
        }

        /// <summary>
        /// Closing the tab only runs the base Cleanup.
        /// </summary>
        public override void Close() {
            Cleanup();
        }

        /// <summary>
        /// Sets up the toolbox for the state machine passed in. A null sm, or one whose tab is not
        /// showing, leaves only the help button and the help text. The order is: help text, the
        /// visible list, layout, then enabling.
        /// </summary>
        public static void EnableDisableBtns(StateMachineGui sm) {
            StateMachineGui sel = TabPageMgr.GetActiveStateMachine();
            if (sm != null) {
                string str = "  " + sm.ToString();
            }
            // The count decides which help message shows: no state machines at all takes priority
            // over no active one.
            int smCount = ProjectFile.GetStateMachineCount();

            // Ignore sm if it's not visible (in the active tab page)
            if((sm != null) && (sm._tabPage != null) && (sm._tabPage.Parent as TabControl).SelectedTab != sm._tabPage) {
                sm = null;
            }

            // Spd816SM shows every button, including the transition ones. ETpuSM shows the state,
            // alignment and settings buttons. Any other type, or none, shows only help.
            bool isSpd816sm = (sm != null) && sm.GetStateMachineType() == StateMachine.StateMachineType.Spd816SM;
            bool isETpuSm = (sm != null) && sm.GetStateMachineType() == StateMachine.StateMachineType.ETpuSM;

            string smHelpText;
            if (smCount == 0) {
                smHelpText = "There are no state machines in the project" + Environment.NewLine + "Create a state machine from the Files menu" + 
                                Environment.NewLine + "by selecting 'create new state machine'";
            }else if (sm == null) {
                smHelpText = "There is no active state machine."+ Environment.NewLine + "To activate this state machine toolbox" + 
                                Environment.NewLine + "Open a state machine and click in it.";
            }else {
                smHelpText = "";
            }

            TabPageInfo._form.toolboxHelpText.Text = smHelpText;


            // Giant array of stuff to make sure visibility and position is determined the same way every time
            List<Button> visibleBtns = new List<Button>();
            // Once visibility and location are all set, the enable / disable will go through all and turn then on or off
            // depending on whether they are able to be executed in the current state.
            MaybeAdd(visibleBtns, TabPageInfo._form.addStateBtn, (isSpd816sm || isETpuSm));
            // The list decides visibility only; its order does not matter, because layout follows
            // the tab's Controls order.
            MaybeAdd(visibleBtns, TabPageInfo._form.delStateBtn, (isSpd816sm || isETpuSm));
            MaybeAdd(visibleBtns, TabPageInfo._form.addTransitionBtn, isSpd816sm);
            // Transition popup items are not laid out, so their visibility is set directly and
            // matches their buttons.
            TabPageInfo._form.addTransitionSmPopupMenuItem.Visible = isSpd816sm;
            MaybeAdd(visibleBtns,TabPageInfo._form.addLoopbackBtn, isSpd816sm);
            TabPageInfo._form.addLoopbackSmPopupMenuItem.Visible = isSpd816sm;
            MaybeAdd(visibleBtns, TabPageInfo._form.reverseTransitionBtn, isSpd816sm);
            TabPageInfo._form.reverseSmPopupMenuItem.Visible = isSpd816sm;
            MaybeAdd(visibleBtns, TabPageInfo._form.deleteTransitionBtn, isSpd816sm);
            TabPageInfo._form.delTransitionSmPopupMenuItem.Visible = isSpd816sm;
            MaybeAdd(visibleBtns,TabPageInfo._form.horizontalAlignBtn, (isSpd816sm || isETpuSm));
            MaybeAdd(visibleBtns,TabPageInfo._form.verticalAlignBtn, (isSpd816sm || isETpuSm));
            MaybeAdd(visibleBtns,TabPageInfo._form.stateMachineSettingsBtn, isETpuSm);
            // The help manual can always be visible
            MaybeAdd(visibleBtns,TabPageInfo._form.stateMachineHelpBtn, true);
            

            int topSpace = 4;
            // Layout starts 4 pixels below the help text, whose content was just set above.
            int rowPos = TabPageInfo._form.toolboxHelpText.Bottom + topSpace;
            // Iterate through all controls - sorted in index order - re position and show / hide
            foreach (Control cntl in _i._tabPage.Controls) {
                Button btn = cntl as Button;
                if (btn != null) {
                    bool isVis = visibleBtns.IndexOf(btn) >= 0;
                    if (isVis) {
                        // These four buttons each start a group and get 12 extra pixels above
                        // them. Example: with the help text Bottom at 40, addStateBtn goes at Top
                        // 56; if it is 23 tall, the next row starts at 83.
                        bool doDoubleSpace = (btn == TabPageInfo._form.addStateBtn) || (btn == TabPageInfo._form.addTransitionBtn) ||
                                             (btn == TabPageInfo._form.horizontalAlignBtn) || (btn == TabPageInfo._form.stateMachineHelpBtn);
                        cntl.Top = rowPos + (doDoubleSpace ? 12 : 0);
                        rowPos = cntl.Bottom + topSpace;
                    }
                    btn.Visible = isVis;
                }
            }

            // With no state machine, Enabled values are left as they were; the buttons concerned
            // are hidden in that case anyway.
            if (sm != null) {
                // Each call mirrors its BtnClick counterpart, but with the flag value BtnClick
                // does not use; a PASS result enables the item.
                TabPageInfo._form.gotoStateSmPopupMenuItem.Enabled = sm.GotoState(true) == PASSFAIL.PASS;
                TabPageInfo._form.editStateCodeSmPopupMenuItem.Enabled = sm.EditStateCode(true) == PASSFAIL.PASS;

                // Both delete controls share one result so the button and the popup item always
                // agree.
                bool useable = sm.DeleteActiveState(false, true) == PASSFAIL.PASS;
                TabPageInfo._form.delStateBtn.Enabled = useable;
                TabPageInfo._form.delStateSmPopupMenuItem.Enabled = useable;

                TabPageInfo._form.propertiesSmPopupMenuItem.Enabled = sm.OpenPropertiesDialog(true) == PASSFAIL.PASS;
                TabPageInfo._form.copyTextSmPopupMenuItem.Enabled = sm.CopyTransitionOrStateText(true) == PASSFAIL.PASS;
                TabPageInfo._form.horizontalAlignBtn.Enabled = sm.AlignAll(false, true) == PASSFAIL.PASS;
                TabPageInfo._form.verticalAlignBtn.Enabled = sm.AlignAll(true, true) == PASSFAIL.PASS;
            }

            // The transition actions are checked only for Spd816SM; for other types these controls
            // are hidden, and their Enabled values are left untouched.
            if ((sm != null) & isSpd816sm) {
                bool useable = sm.AddTransitionBetweenStates(false, true) == PASSFAIL.PASS;
                TabPageInfo._form.addTransitionBtn.Enabled = useable;
                TabPageInfo._form.addTransitionSmPopupMenuItem.Enabled = useable;
                useable = sm.AddTransitionLoopback(false, true) == PASSFAIL.PASS;
                TabPageInfo._form.addLoopbackBtn.Enabled = useable;
                TabPageInfo._form.addLoopbackSmPopupMenuItem.Enabled = useable;
                useable = sm.ReverseTransitionBetweenStates(true) == PASSFAIL.PASS;
                TabPageInfo._form.reverseTransitionBtn.Enabled = useable;
                TabPageInfo._form.reverseSmPopupMenuItem.Enabled = useable;
                useable = sm.DeleteActiveTransition(false, true) == PASSFAIL.PASS;
                TabPageInfo._form.deleteTransitionBtn.Enabled = useable;
                TabPageInfo._form.delTransitionSmPopupMenuItem.Enabled = useable;
            }
        }

        /// <summary>
        /// Adds btn to visibleList only when isAdd is true.
        /// </summary>
        private static void MaybeAdd(List<Button> visibleList, Button btn, bool isAdd) {
            if (isAdd) {
                visibleList.Add(btn);
            }
        }

        /// <summary>
        /// Shared Click handler for all toolbox buttons and state machine popup items; sender
        /// selects the action.
        /// </summary>
        public static void BtnClick(object sender, EventArgs e) {
            // Goto state, edit state code, properties, fit and the settings button skip the
            // prompt. Every other sender asks to terminate a running simulation first, and any
            // answer other than YES cancels the click.
            if (sender != TabPageInfo._form.editStateCodeSmPopupMenuItem && sender != TabPageInfo._form.propertiesSmPopupMenuItem && sender != TabPageInfo._form.gotoStateSmPopupMenuItem && sender != TabPageInfo._form.fitSmPopupMenuItem && sender != TabPageInfo._form.stateMachineSettingsBtn) {
                if(RunMgr.QueryUserTerminateSimulation("Modify the state machine") != PASSFAIL.PASS) {
                    return;
                }
            }

            // Acts on TabPageMgr's active state machine rather than the one passed to
            // EnableDisableBtns. With none active, the click does nothing.
            StateMachineGui sm = TabPageMgr.GetActiveStateMachine();
            if (sm != null) {
                if (sender == TabPageInfo._form.gotoStateSmPopupMenuItem) {
                    sm.GotoState(false);
                } else if (sender == TabPageInfo._form.editStateCodeSmPopupMenuItem) {
                    sm.EditStateCode(false);
                }else if (sender == TabPageInfo._form.addStateBtn || sender == TabPageInfo._form.addStatePopupMenuItem) {
                    // showpopup is true only when the click came from the popup menu rather than
                    // the toolbox button; the same holds for the transition and loopback branches
                    // below.
                    bool showpopup = sender == TabPageInfo._form.addStatePopupMenuItem;
                    sm.CreateNewState(showpopup);
                }else if (sender == TabPageInfo._form.delStateBtn || sender == TabPageInfo._form.delStateSmPopupMenuItem) {
                    // Here the call performs the deletion: the first argument is true, where
                    // EnableDisableBtns passes false.
                    sm.DeleteActiveState(true, false);
                }else if (sender == TabPageInfo._form.addTransitionBtn || sender == TabPageInfo._form.addTransitionSmPopupMenuItem) {
                    bool showpopup = sender == TabPageInfo._form.addTransitionSmPopupMenuItem;
                    sm.AddTransitionBetweenStates(showpopup, false);
                }else if (sender == TabPageInfo._form.addLoopbackBtn || sender == TabPageInfo._form.addLoopbackSmPopupMenuItem) {
                    bool showpopup = sender == TabPageInfo._form.addLoopbackSmPopupMenuItem;
                    sm.AddTransitionLoopback(showpopup, false);
                }else if (sender == TabPageInfo._form.reverseTransitionBtn || sender == TabPageInfo._form.reverseSmPopupMenuItem) {
                    sm.ReverseTransitionBetweenStates(false);
                }else if (sender == TabPageInfo._form.deleteTransitionBtn || sender == TabPageInfo._form.delTransitionSmPopupMenuItem) {
                    sm.DeleteActiveTransition(true, false);
                }else if (sender == TabPageInfo._form.propertiesSmPopupMenuItem) {
                    sm.OpenPropertiesDialog(false);
                }else if (sender == TabPageInfo._form.stateMachineSettingsBtn) {
                    // Opens the settings dialog for this state machine without un-minimizing the
                    // main form.
                    var d = new StateMachineConditionalDlg(sm);
                    d.ShowTopDialog(UnMinimizeMainForm.No);
                }else if (sender == TabPageInfo._form.copyTextSmPopupMenuItem) {
                    sm.CopyTransitionOrStateText(false);
                }else if (sender == TabPageInfo._form.horizontalAlignBtn) {
                    sm.AlignAll(false, false);
                }else if (sender == TabPageInfo._form.verticalAlignBtn) {
                    sm.AlignAll(true, false);
                }else if (sender == TabPageInfo._form.fitSmPopupMenuItem) {
                    sm.Fit();
                }else if (sender == TabPageInfo._form.autoFitSmPopupMenuItem) {
                    // Flips the check mark. A fit runs at once only when auto-fit is being turned
                    // on; turning it off leaves the zoom as it is.
                    TabPageInfo._form.autoFitSmPopupMenuItem.Checked = !TabPageInfo._form.autoFitSmPopupMenuItem.Checked;
                    if (TabPageInfo._form.autoFitSmPopupMenuItem.Checked) {
                        sm.Fit();
                    }
                }else {
                    // Any sender not matched above is reported through Gasket.Bug. The state
                    // machine is still invalidated afterwards.
                    Gasket.Bug("Unexpected State Machine Button encountered.");
                }

                // Be defensive and make sure nothing's changed that requires an invalidate
                sm.Invalidate();
            }
        }
    }
}

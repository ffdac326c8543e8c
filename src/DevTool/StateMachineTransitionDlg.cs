/*
 * Edits one state machine transition inside a dialog. The constructor copies the parent state's
 * outgoing transitions into _localTransList and fills a tree with every Conditional value, grouped
 * by category. Selecting in the tree updates _currentCondition and rebuilds the priority list
 * text. The raise and lower buttons move an entry in both the list box and _localTransList, which
 * keeps the two in the same order. Nothing on _transition or _parent changes until
 * Explicit_Ok_Click, so closing with Cancel leaves them untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace DevTool
{
    public partial class StateMachineTransitionDlg : TopDialog
    {
        TransitionGui _transition;      // the transition being edited
        StateGui _parent;
        /// <summary>
        /// Condition picked in the tree; it starts as the transition's MasterConditional and is
        /// written back only on OK, and only for Spd816SM machines.
        /// </summary>
        Conditional _currentCondition;

        // local copy of the transitions out of the parent state, in priority order
        List<Transition> _localTransList = new List<Transition>();

        // dialog location and size, kept between openings
        static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(SaveSize.Yes);

        public StateMachineTransitionDlg(TransitionGui t, StateGui ps)
        {
            // release any mouse cursor clipping
            Cursor.Clip = Rectangle.Empty;
            InitializeComponent();

            SetInitialLocation();

            t._textBox.Parent.Invalidate();

            // Reports through Gasket.Bug when ps is not the state the transition leaves, then
            // carries on building the dialog.
            if (t.DstState._sm.GetParentStateFromTransition(t) != ps)
            {
                Gasket.Bug("Hapy");
            }

            _transition = t;
            _parent = ps;
            this._currentCondition = t.MasterConditional;

            designNoteTextBox.Text = t._comment;
            if (_parent._smg._sm.SmType == StateMachine.StateMachineType.ETpuSM)
            {
                // for eTPU state machines:
                // don't show the event tree view; it's meaningless
                // don't show the state machine transition priorities
                treeView1.Visible = false;
                transitionListBox.Visible = false;
                transitionLabel.Visible = false;
                label2.Visible = false;
                label3.Visible = false;
                label4.Visible = false;
                lowerPriorityBtn.Visible = false;
                raisePriorityBtn.Visible = false;
                // 1) The dialog is shrunk by the space of the hidden controls.
                // 2) The Design note box is anchored to the top as well, so it changes height when the dialog is resized
                // 3) The Design note label is moved to where the transition label was
                int wasHeight = designNoteTextBox.Top- treeView1.Top;
                this.Height -= wasHeight;
                // Order matters: the box is still anchored only to the bottom during the shrink,
                // so it moves up 402 to the tree's old top (27) instead of losing height; adding
                // the Top anchor first would have squeezed its 100-pixel height.
                designNoteTextBox.Anchor |= AnchorStyles.Top;
                // The label also rode up with the shrink, from 413 to 11, which matches
                // transitionLabel.Top; anchoring it to the top keeps it there from now on.
                designNoteLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                designNoteLabel.Top = transitionLabel.Top;
            }
            else
            {
                // for the spd816, leave the text list to the left
                // start with a list of transitions out of the state
                // create list of messages
                // have a separate list box to select the priority
                foreach(Transition temp in ps._transitionList)
                {
                    // Copies only the list, not the transitions, so reordering leaves the parent's
                    // order alone until OK assigns this list back.
                    _localTransList.Add(temp);
                }

                // create tool tips for each transition
                treeView1.ShowNodeToolTips = true;

                treeView1.Nodes.Clear();
                TreeNode selectedNode = null;

                // create new categories
                TreeNode flagLowNode = new TreeNode("flag low conditions");
                TreeNode flagHighNode = new TreeNode("flag high conditions");
                TreeNode voltFdbkNode = new TreeNode("voltage feedback conditions");
                TreeNode currentFdbkNode = new TreeNode("current feedback conditions");
                TreeNode miscNode = new TreeNode("other conditions (counters, etc.)");

                // load all conditionals into the tree display
                // place these under the category nodes
                // except jump_state and force_state, which go at the root
                foreach(Conditional conditionalValue in Enum.GetValues(typeof(Conditional)))
                {
                    string conditionalString = conditionalValue.ToString();
                    TreeNode node = new TreeNode(conditionalString);

                    // MC33816 specific help
                    if (conditionalValue == Conditional.jump_state)
                    {
                        node.ToolTipText = "Switch to the state and execute it's state code";
                    }
                    else if (conditionalValue == Conditional.force_state)
                    {
                        node.ToolTipText = "Switch to the state and but don't execute it's state code";
                    }
                    else
                    {
                        // general help
                        string explanation;
                        // The tooltip is set only when AshUtil.IsValidStr accepts the returned
                        // explanation; otherwise the node has none.
                        Gasket.LookupSpd816Explanation(conditionalString, out explanation);
                        if (AshUtil.IsValidStr(explanation))
                        {
                            node.ToolTipText = explanation;
                        }
                    }
                    
                    // compare against the current state machine condition to see if it's selected
                    if (t.MasterConditional == conditionalValue && conditionalValue != Conditional.invalid)
                    {
                        selectedNode = node;
                    }

                    // now insert it into the treeview
                    if (conditionalValue == Conditional.jump_state || conditionalValue == Conditional.force_state)
                    {
                        // These root nodes are added during the loop, before the category nodes,
                        // so they appear above the categories in the tree.
                        treeView1.Nodes.Add(node);
                    }
                    else if (ConditionalTest.IsIdjFlagLowConditional(conditionalValue))
                    {
                        flagLowNode.Nodes.Add(node);
                    }
                    else if (ConditionalTest.IsIdjFlagHighConditional(conditionalValue))
                    {
                        flagHighNode.Nodes.Add(node);
                    }
                    else if (ConditionalTest.IsIdjVoltageConditional(conditionalValue))
                    {
                        voltFdbkNode.Nodes.Add(node);
                    }
                    else if (ConditionalTest.IsIdjCurrentConditional(conditionalValue))
                    {
                        currentFdbkNode.Nodes.Add(node);
                    }
                    else if (ConditionalTest.IsIdjMiscConditional(conditionalValue))
                    {
                        miscNode.Nodes.Add(node);
                    }
                }

                // add explicit child nodes on to the tree
                treeView1.Nodes.Add(flagLowNode);
                treeView1.Nodes.Add(flagHighNode);
                treeView1.Nodes.Add(voltFdbkNode);
                treeView1.Nodes.Add(currentFdbkNode);
                treeView1.Nodes.Add(miscNode);

                // The node chosen here is the starting selection that TreeView1_AfterSelect reads
                // to set _currentCondition and whether OK is enabled.
                if (selectedNode != null)
                {
                    // select current node
                    treeView1.SelectedNode = selectedNode;
                }
                else
                {
                    // select "misc"
                    treeView1.SelectedNode = miscNode;
                    // expand the misc node
                    miscNode.Expand();
                }

            }

            // can't let people change things when a simulation is running
            if (RunMgr.IsSimulationRunning)
            {
                // Explicit_Ok_Click also returns at once while a simulation runs, so nothing is
                // written back even if a control accepts input.
                treeView1.Enabled = false;
                designNoteTextBox.Enabled = false;
                transitionListBox.Enabled = false;
                lowerPriorityBtn.Enabled = false;
                raisePriorityBtn.Enabled = false;
            }

            // For eTPU machines this does nothing, since the list is built only for Spd816SM and
            // _localTransList was never filled.
            CreatePriorityList();
        }

        /// <summary>
        /// provides the saved location and size, for dialog save/restore
        /// </summary>
        protected override void GetSavedLocatonAndSize(out TopDialog.SavedLocatonAndSize savedLocatonAndSize)
        {
            savedLocatonAndSize = _savedLocatonAndSize;
        }

        /// <summary>
        /// Rebuilds the list box from _localTransList in its current order, showing each entry as
        /// destination text + ":" + condition, for example "S2:jump_state". The edited transition
        /// shows the pending _currentCondition instead of its stored one, so a new tree choice
        /// appears before OK.
        /// </summary>
        private void CreatePriorityList()
        {
            // only do this type of priority for the spd816
            if(_parent._smg.GetStateMachineType() == StateMachine.StateMachineType.Spd816SM)
            {
                transitionListBox.Items.Clear();
                string targetString = null;

                // loop over the transitions, mark current transition with the new text
                // otherwise, recreate the transition text
                foreach (Transition temp in _localTransList)
                {
                        bool found = (temp == this._transition);

                        Conditional conditional;
                        if(found)
                        {
                            conditional = this._currentCondition;
                        }
                        else
                        {
                            conditional = temp.MasterConditional;
                        }
                        // dst state + ":" + explicit conditional
                        string line = ((StateGui)temp.DstState)._textBox.Text + ":" + conditional.ToString();
                        transitionListBox.Items.Add(line);

                        // save this for later
                        if (found == true)
                        {
                            targetString = line;
                        }
                    

                }

                // the edited transition must be in the list
                if(targetString == null)
                {
                    // The list stays filled but nothing is selected, so the priority buttons act
                    // on no entry.
                    Gasket.Bug("selected transition?");
                    return;
                }

                // find the item with the selection text, select it
                transitionListBox.SelectedItem = targetString;
            }
        }

        /// <summary>
        /// apply changes if editing was done
        /// </summary>
        private void Explicit_Ok_Click(System.Object sender, System.EventArgs e)
        {
            // everything is disabled and local lists aren't correct anyway
            if (RunMgr.IsSimulationRunning)
            {
                // Nothing is written back, and the dirty state and recompile are left alone.
                return;
            }

            // if design note has changed, note it
            if (designNoteTextBox.Text != _transition._comment)
            {
                _transition._comment = designNoteTextBox.Text;
                // A note alone is a weak change: it marks the project modified but never sets
                // doRecompile.
                _parent._smg.ChangeDirty(DirtyState.Weak);
            }

            // force recompile if necessary
            bool doRecompile = false;

            if (_parent._smg._sm.SmType == StateMachine.StateMachineType.Spd816SM)
            {
                // if the transition order has changed, set doRecompile to true
                if (_parent._transitionList.Count != _localTransList.Count)
                {
                    doRecompile = true;
                }
                else
                {
                    int finalIndex = _localTransList.Count;
                    for (int i = 0; i < finalIndex; i++)
                    {
                        // Compares references, so only order matters. For example, parent [A,B,C]
                        // against local [A,C,B] differs at index 1 and forces a recompile.
                        if (_parent._transitionList[i] != _localTransList[i])
                        {
                            doRecompile = true;
                            break;
                        }
                    }
                }

                // if the transition condition has changed, set doRecompile to true
                if (this._transition.MasterConditional != _currentCondition)
                {
                    doRecompile = true;
                }

                // reset master conditional and lists to whatever they are
                this._transition.MasterConditional = this._currentCondition;
                // Hands the dialog's own list object to the parent, so from here both fields refer
                // to the same list.
                _parent._transitionList = _localTransList;
            }

            if (doRecompile == true)
            {
                _parent._smg.ChangeDirty(DirtyState.Strong);
                // The simulation is stopped and the IDE refreshed only when code editing is not in
                // progress; the strong dirty mark is set either way.
                if (RunMgr.IsEditingCode == false)
                {
                    RunMgr.StopSimulation(true);
                    MainForm.Form.UpdateIde();
                }
            }

            // refresh the text and tool tips of all transitions out of the state
            foreach (Transition j in _parent._transitionList)
            {
                TransitionGui temp = ((TransitionGui)j);
                temp.SetSpd816TextAndToolTip();
            }
        }

        private void TreeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A node whose text does not map to a Conditional yields invalid. The previous choice
            // is then kept, but OK is disabled until a valid leaf is picked.
            Conditional conditional = ConditionalDeToken.FindConditional(treeView1.SelectedNode.Text);
            if(conditional != Conditional.invalid)
            {
                this._currentCondition = conditional;
            }
            // Rebuilds the list so the edited transition's entry shows the newly picked condition.
            CreatePriorityList();
            okBtn.Enabled = (conditional != Conditional.invalid);
        }


        private void HelpBtn_Click(object sender, EventArgs e)
        {
            MainForm mainForm = MainForm.Form;
            StateMachine.StateMachineType smType = _parent._smg.GetStateMachineType();
            string topic;
            switch (smType)
            {
                case StateMachine.StateMachineType.Spd816SM:
                    topic = "Adding_Transitions_Mc33816";
                    break;
                case StateMachine.StateMachineType.ETpuSM:
                    topic = "Adding_Transitions_ETPU";
                    break;
                default:
                    // Machine types other than Spd816SM and ETpuSM open the help with a null
                    // topic.
                    topic = null;
                    break;
            }
            MainForm.Form.OpenHelp2(mainForm.appMenuHelpMc33816StateMachine, topic, "");
        }


        private void ListBox1_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. With 3 items, index 0 disables raise,
            // index 2 disables lower and index 1 enables both; -1 with items present enables both.
            int selected = transitionListBox.SelectedIndex;
            int finalIndex = transitionListBox.Items.Count;
            // 0 == top of control
            raisePriorityBtn.Enabled = (selected != 0);
            lowerPriorityBtn.Enabled = (selected != finalIndex - 1);
        }

        /// <summary>
        /// moves only the selected transition 1 position higher or lower
        /// </summary>
        private void RaiseOrLowerPriorityBtn_Click(object sender, EventArgs e)
        {
            // sanity check
            int selected= transitionListBox.SelectedIndex;
            int finalIndex = transitionListBox.Items.Count;
            if (selected != AshUtil.MinMaxInt(0, selected, finalIndex - 1))
            {
                Gasket.Bug("No initial transition selected for raising/lowering the priority?");
                return;
            }

            // get old object
            Object selectedObj = transitionListBox.SelectedItem;

            // remove it
            transitionListBox.Items.Remove(selectedObj);

            // insert it
            int newSelection = (sender == lowerPriorityBtn) ? (selected + 1) : (selected - 1);
            if (newSelection != AshUtil.MinMaxInt(0, newSelection, finalIndex - 1))
            {
                Gasket.Bug("Out of bounds index for raising/lowering the priority?");
                return;
            }

            // The item was already removed, so Insert works on finalIndex - 1 items. With 3 items,
            // lowering index 1 inserts at 2, which is the end of the shortened list and valid.
            transitionListBox.Items.Insert(newSelection, selectedObj);

            // reselect
            transitionListBox.SelectedIndex = newSelection;

            // update lists as well
            Transition t = _localTransList[selected];
            _localTransList.Remove(t);
            _localTransList.Insert(newSelection, t);
        }


        // double clicked "Ok"
        private void TreeView1_DoubleClick(object sender, EventArgs e)
        {
            // this can only be true if we have a selected item
            if (okBtn.Enabled)
            {
                // OK is enabled only when the last tree selection mapped to a valid Conditional,
                // so a double-click on a category node does nothing.
                okBtn.PerformClick();
            }
        }
    }
}

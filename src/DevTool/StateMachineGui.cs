/*
 * Shows one state machine as a zoomable diagram and keeps that diagram, its StateMachine model,
 * the companion source file (.psc for Spd816SM, .c for ETpuSM) and the saved XML in step. Each
 * state is a StateGui with a text box, and each TransitionGui belongs to its source state's
 * _transitionList and points at a _dstState. Selection has two tiers: Selected marks the primary
 * item and AlsoSelected marks secondary items. Clicks and rubber-band drags set these flags, and
 * commands read them through GetSelectedState, GetActiveStates and GetSelectedCounts. Structural
 * edits mark the page strongly dirty and stop the simulation unless code is being edited. DoPaint
 * reads the simulator's active and previous state names to highlight the step that last ran.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Microsoft.Win32;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Resources;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevTool
{
    /// <summary>
    /// Tab page handler that ties one StateMachine model to a ZoomTabPage. It owns the pens and
    /// brushes used for drawing and releases them in Dispose. All diagram objects are kept in
    /// _sm._stateList, and every loop here casts those entries to StateGui and their transitions to
    /// TransitionGui.
    /// </summary>
    public class StateMachineGui : TabPageInfo, IDisposable
    {
        /// <summary>
        /// The base class keeps the page as a plain tab page. The constructor always receives a
        /// ZoomTabPage, so this cast holds for the life of the object.
        /// </summary>
        private ZoomTabPage _zoomTabPage { get { return (ZoomTabPage)_tabPage; } }
        public float ZoomFactor { get { return ((ZoomTabPage)_tabPage).ZoomFactor; } }
        // The following members are public only because we don't have a
        // class as a friend.
        public StateMachine _sm = null;
        public int          _dbgCnt = 0;
        /// <summary>
        /// Path of the state machine file. GetFileName hands out a copy, because callers change the
        /// copy's extension to reach the companion source file.
        /// </summary>
        private FileName    _fileName = new FileName();

        /// <summary>
        /// The order of setup matters. The model is created first, then painting, resizing and
        /// Delete-key handling are wired to the page. AddState and AddTransition are registered as
        /// the model's creation handlers, so states and transitions the model creates come back as
        /// GUI objects with their mouse and key handlers already attached.
        /// </summary>
        public StateMachineGui(ZoomTabPage zoomTabPage, FileName fileName, TabControl defaultTabControl, StateMachine.StateMachineType smType)
            : base(zoomTabPage, TabPageMgr.TabType.StateMachine, defaultTabControl)
        {
            _sm = new StateMachine(smType);

            _tabPage.Paint += new PaintEventHandler(HandlePaint);
            _tabPage.BackColor = Lookup.Color_SM_Win_Background;
            _tabPage.Resize += new EventHandler(HandleResize);
            _tabPage.PreviewKeyDown += new PreviewKeyDownEventHandler(HandleKeyDown);

            // Copies the path string into this object's own FileName rather than keeping a
            // reference to the caller's object.
            _fileName.Open(fileName.Read());
            _sm._addStateHandler = AddState;
            _sm._addTransitionHandler = AddTransition;

            // The tab caption is the project-relative form of the path. ToString returns this
            // caption.
            zoomTabPage.Text = ProjectFile.MakePrettyProjectRelative(fileName);

            // The popup menu is one strip shared by all state machine pages.
            // StateMachinePopupMenu_Opening works out which page actually opened it.
            _tabPage.ContextMenuStrip = _form.StateMachinePopupMenu; // comes for free
        }

        /// <summary>
        /// Releases the GDI pens and brushes created by the field initializers. The work is done
        /// only when disposing is true. No finalizer is declared in this class, so the false path
        /// does nothing here.
        /// </summary>
        protected virtual void Dispose (bool disposing)
        {
            if (disposing)
            {
                stateSelectedOutline.Dispose();
                stateAlsoSelectedOutline.Dispose();
                stateDefaultOutline.Dispose();
                _transitionActiveLine.Dispose();
                _transitionSelectedLine.Dispose();
                _transitionAlsoSelectedLine.Dispose();
                _transitionDefaultLine.Dispose();
                _stateSelectedBrush.Dispose();
                _stateAlsoSelectedBrush.Dispose();
                _stateActiveBrush.Dispose();
                _stateDefaultBrush.Dispose();
                _transitionArrowActive.Dispose();
                _transitionArrowSelected.Dispose();
                _transitionArrowDefault.Dispose();
                _activeRegionBrush.Dispose();
            }
        }

        /// <summary>
        /// Standard dispose pattern: the managed drawing objects are released and finalization is
        /// suppressed.
        /// </summary>
        public void Dispose ()
        {
            // dispose managed and unmanaged resources
            Dispose(true);
            // tell the GC not to finalize
            GC.SuppressFinalize(this);
        }

        public override string ToString()
        {
            return _tabPage.Text;
        }

        /// <summary>
        /// After a font or zoom change, each zoomed text box on the page re-measures itself. The
        /// page is then repainted so the arrows and shapes follow the new box sizes.
        /// </summary>
        public override void ChangeFont()
        {
            foreach (Control control in _tabPage.Controls)
            {
                ZoomTextBox box = control as ZoomTextBox;
                if (box != null)
                {
                    box.ZoomFontOrTextChanged();
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Clears only the primary Selected flag on every state and transition. AlsoSelected flags
        /// survive, so the secondary selection stays in place. The toolbox buttons are then
        /// re-evaluated.
        /// </summary>
        public override void UnSelectAll()
        {
            foreach (StateGui state in _sm._stateList)
            {
                state.Selected = false;
                foreach (Transition transition in state._transitionList)
                {
                    ((TransitionGui)transition).Selected = false;
                }
            }
            ToolBoxWindow.EnableDisableBtns(this);
        }

        /// <summary>
        /// States that were already selected when a rubber-band drag began with Ctrl or Shift held.
        /// SelectAndUnselectControls never changes these while the drag is in progress.
        /// </summary>
        List<StateGui> _cumulativeSelectedStateList = new List<StateGui>();
        /// <summary>
        /// Transitions that were already selected when the drag began with a modifier held. They
        /// are left untouched during the drag, just like the states above.
        /// </summary>
        List<TransitionGui> _cumulativeSelectedTransitionList = new List<TransitionGui>();
        /// <summary>
        /// States in the order they entered the rubber band during the current drag. The last entry
        /// becomes the primary selection.
        /// </summary>
        List<StateGui> _selectionOrderList = new List<StateGui>();

        /// <summary>
        /// Called again and again while a rubber band is dragged, with the current rectangle in
        /// absolute coordinates. A state counts as inside when the anchor point of its text box, or
        /// of its asynchronous entry box, lies in the rectangle. A transition counts as inside when
        /// its box's anchor lies in the rectangle. Items outside the cumulative lists lose their
        /// primary flag and have AlsoSelected set from containment.
        /// </summary>
        public override void SelectAndUnselectControls(Rectangle selectAbsoluteRect)
        {
            // Each pass recomputes every state, so shrinking the rectangle drops states that are
            // no longer inside.
            foreach (StateGui state in _sm._stateList)
            {
                if (_cumulativeSelectedStateList.IndexOf(state) < 0)
                {
                    state.Selected = false;

                    StateMachineTextBox asynchBox = state._asynchEntryTextBox;
                    // Membership is read from the order list, not from the flag. The Selected flag
                    // was cleared just above, so it can no longer say whether the state was in the
                    // band before.
                    bool wasSelected = _selectionOrderList.IndexOf(state) >= 0;
                    bool nowSelected = (selectAbsoluteRect.Contains(state._textBox.AbsoluteAnchorPoint) ||
                        (asynchBox != null && selectAbsoluteRect.Contains(asynchBox.AbsoluteAnchorPoint)));

                    if (wasSelected && !nowSelected)
                    {
                        _selectionOrderList.Remove(state);
                        state.Selected = false;
                    }
                    else if (!wasSelected & nowSelected)
                    {
                        // New arrivals go to the end of the list, which is what makes the most
                        // recently enclosed state the primary one.
                        _selectionOrderList.Add(state);
                    }

                    state.AlsoSelected = nowSelected;
                }
                foreach (TransitionGui transition in state._transitionList)
                {
                    if (_cumulativeSelectedTransitionList.IndexOf(transition) < 0)
                    {
                        bool nowSelected = selectAbsoluteRect.Contains(transition._textBox.AbsoluteAnchorPoint);
                        transition.Selected = false;
                        transition.AlsoSelected = nowSelected;
                    }
                }
            }
            // Need the following code to produce a proper ordering of selected
            // items for "copy/paste".  The user can only select a primary item
            // when there is only ONE state.
            if (!(_cumulativeSelectedStateList.Count > 0))
            {
                // Example: if A enters the band and then B does, the list is [A, B] and B is made
                // primary. If B then leaves, it is removed and A becomes primary again on the next
                // call.
                int lastIndex = _selectionOrderList.Count;
                if (lastIndex > 0)
                {
                    _selectionOrderList[lastIndex-1].Selected = true;
                }
            }

            ToolBoxWindow.EnableDisableBtns(this);
        }

        public override bool IsClipChildControlDrag()
        {
            return true;
        }

        /// <summary>
        /// Runs when a rubber-band drag starts. It always empties the lists. With Ctrl or Shift
        /// held, it first records every state and transition flagged either way, so those items
        /// keep their flags while the band moves.
        /// </summary>
        public override void StartSelecting()
        {
            _cumulativeSelectedStateList.Clear();
            _cumulativeSelectedTransitionList.Clear();

            // Start from scratch
            _selectionOrderList.Clear();

            // The modifier state is read from the keyboard at the moment selection starts, not
            // from any event argument.
            bool ctrlHeld = ((Control.ModifierKeys & Keys.Control) == Keys.Control);
            bool shiftHeld = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift);
            if (ctrlHeld || shiftHeld)
            {
                foreach (StateGui state in _sm._stateList)
                {
                    if (state.Selected || state.AlsoSelected)
                    {
                        _cumulativeSelectedStateList.Add(state);
                    }
                    foreach (TransitionGui transition in state._transitionList)
                    {
                        if (transition.Selected || transition.AlsoSelected)
                        {
                            _cumulativeSelectedTransitionList.Add(transition);
                        }
                    }
                }
            }
        }

        // Utilities
        public void Fit()
        {
            // Scales and scrolls the zoom page so the whole diagram fits. HandleResize calls this
            // when auto-fit is on.
            _zoomTabPage.Fit();
        }

        Point AbsoluteToScreen(Point absolutePoint)
        {
            // Converts from the page's absolute diagram coordinates to screen coordinates through
            // the zoom page's current zoom and offset.
            return _zoomTabPage.AbsoluteToScreen(absolutePoint);
        }

        Point ScreenToAbsolute(Point absolutePoint)
        {
            // The reverse conversion, used to store the positions of newly placed states and
            // transitions independently of the current zoom.
            return _zoomTabPage.ScreenToAbsolute(absolutePoint);
        }

        void GetScreenBounds(out int minX, out int minY, out int maxX, out int maxY)
        {
            // Returns the screen-space extent of the diagram. DoPaint uses it to size the
            // active-region background.
            _zoomTabPage.GetScreenBounds(out minX, out minY, out maxX, out maxY);
        }


        /// <summary>
        /// The shared popup menu raises this with itself as sender. It finds the tab page that was
        /// clicked, either the page itself or the parent of a text box on it, and looks up that
        /// page's StateMachineGui. Only the instance that owns that page makes itself the active
        /// state machine and refreshes buttons and separators.
        /// </summary>
        public void StateMachinePopupMenu_Opening(object sender)
        {
            StateMachineGui         sm = null;
            ContextMenuStrip    style = sender as ContextMenuStrip;
            if (style != null)
            {
                TabPage tabPage = style.SourceControl as TabPage;
                if (tabPage == null)
                {
                    // A right-click on a state or transition box reports the text box as the
                    // source control, so its parent is the page.
                    tabPage = style.SourceControl.Parent as TabPage;
                }
                if (tabPage != null)
                {
                    sm = TabPageMgr.FindTabPageInfo(tabPage) as StateMachineGui;
                }
            }
            if (sm == null)
            {
                Gasket.Bug("Problem finding ContextMenuStrip, StateMachinePopupMenu_Opening();");
                return;
            }

            if (sm == this)
            {
                TabPageMgr.SetActiveStateMachine(this);
                ToolBoxWindow.EnableDisableBtns(this);
                MenuUtility.CleanupPopupMenuSeparators(_form.StateMachinePopupMenu);
            }
        }

        public override void Close()
        {
            Cleanup();
        }

        /// <summary>
        /// The highlighting in DoPaint depends on which target is active, so a change of target
        /// only needs a repaint.
        /// </summary>
        public override void ActiveTargetMaybeChanged(int activeTargetIndex)
        {
            _tabPage.Invalidate();
        }

        // Paint Everything
        public void HandlePaint(object sender, PaintEventArgs e)
        {
            // Painting is skipped while RestoreFromFile is rebuilding the model, and while the
            // main form has state machine painting turned off.
            if (MainForm.StateMachinePaintDisabled || _loadingStateMachine)
            {
                return;
            }
            DoPaint(e.Graphics, false);
        }

        /// <summary>
        /// Paints in layers. First the background region, then for each state its transition lines
        /// and arrow heads plus the link from its asynchronous entry box, then the state shapes on
        /// top, then the rubber band. Drawing the shapes after the lines lets each filled shape
        /// cover the line ends inside it, while the arrow heads stay at its edge. With isSnapshot
        /// the whole clip area is filled instead of the margin-padded bounds.
        /// </summary>
        public override void DoPaint(Graphics g, bool isSnapshot)
        {
            g.SmoothingMode = SmoothingMode.HighQuality;

            int minX, minY, maxX, maxY;
            GetScreenBounds(out minX, out minY, out maxX, out maxY);

            // Active Region
            if (isSnapshot)
            {
                g.FillRectangle(_activeRegionBrush, g.ClipBounds);
            }
            else
            {
                // A 25-pixel margin around the diagram. Example: bounds 100..300 in X give a
                // rectangle from X=75 with width 200 + 50 = 250.
                int screenLocationScope = 25;     // Pixels
                g.FillRectangle(_activeRegionBrush, new Rectangle(minX - screenLocationScope, minY - screenLocationScope, (maxX - minX) + (screenLocationScope << 1), (maxY - minY) + (screenLocationScope << 1)));
            }

            // Asks the simulator for the active target and then for that target's execution
            // position. Only the previous state name, the active state name, the active
            // conditional and the project file are used below.
            GasketTargetType activeTargetType = GasketTargetType.GTT_INVALID;
            string activeTargetName = "";
            Gasket.GetTarget(Gasket.GetActiveTarget(), ref activeTargetName, ref activeTargetType);

            bool isActiveScript;
            string activeProcName;
            int activeProcID; int activeProcLevel;
            string activeStateOrTaskName;
            int activeStartTaskID;
            string activeProjectFile;
            string activeFileName;
            string activeStateName;
            string previousStateName;
            string activeStateConditional;
            GasketPopType activePopType;
            GasketScriptExitType ExitType;
            
            Gasket.GetActiveInfo(activeTargetName, out isActiveScript, out activeProcName, out activeProcID, out activeProcLevel, out activeStateOrTaskName, out activeStartTaskID, out activeProjectFile, out activeFileName, out activeStateName, out previousStateName, out activeStateConditional, out activePopType, out ExitType);

            // Highlighting applies only when this diagram's file is the simulator's active project
            // file, compared case-sensitively.
            bool isActiveProject = AshUtil.StrEqualsCaseSensitive(_fileName.Read(), activeProjectFile);

            foreach (StateGui state in _sm._stateList)
            {
                // Connect lines from Tail to Head
                bool stateIsLastExecuted = AshUtil.StrEqualsCaseSensitive(state.Name, previousStateName);

                // Initialize the State transition list.
                if (_sm.SmType == StateMachine.StateMachineType.ETpuSM)
                {
                    // For ETpuSM machines each state's transition list is re-synchronised on every
                    // paint, before the list is walked.
                    state.SynchTransitions();
                }

                TextBox stateTextBox = state._textBox;
                foreach (TransitionGui transition in state._transitionList)
                {
                    // A transition is highlighted as the step that last ran only when five things
                    // hold. Its source is the previous state, its destination is the current
                    // state, the reported conditional is empty or equals the transition's master
                    // conditional, this is the active project, and code is not being edited.
                    // Example: previous "idle", current "run", no conditional reported → the
                    // idle→run arrow is highlighted.
                    bool transitionIsLastExecuted = AshUtil.StrEqualsCaseSensitive(transition._dstState._name, activeStateName);
                    bool isConditionalMatch = (!AshUtil.IsValidStr(activeStateConditional) || 
                        AshUtil.StrEqualsCaseSensitive(activeStateConditional, transition.MasterConditional.ToString()));

                    bool highlightTransition = stateIsLastExecuted &&
                        transitionIsLastExecuted &&
                        isConditionalMatch &&
                        isActiveProject &&
                        (!RunMgr.IsEditingCode);
                    transition._textBox.SetColors(highlightTransition, transition.Selected, transition.AlsoSelected,
                        false);

                    // isAlsoSelected carries the primary Selected flag and isSecondarySelected
                    // carries AlsoSelected. They are passed in that order to the isSelected and
                    // isAlsoSelected parameters.
                    bool isAlsoSelected = transition.Selected;
                    bool isSecondarySelected = transition.AlsoSelected;

                    // The line is dashed when the transition's only conditional, or the source
                    // state's only conditional, is jump_state or force_state.
                    bool makeDashed = (transition._stateConditionals.Count == 1 &&
                        (ConditionalDeToken.FindConditional(transition._stateConditionals[0]) == Conditional.jump_state ||
                        ConditionalDeToken.FindConditional(transition._stateConditionals[0]) == Conditional.force_state)) ||
                        (state._conditionals.Count == 1 &&
                        (state._conditionals[0] == Conditional.jump_state ||
                        state._conditionals[0] == Conditional.force_state));

                    // A transition that returns to its own state is drawn as a small loop beside
                    // the state rather than as a line between two boxes.
                    bool isLoopback = transition.IsLoopback(state);
                    if (isLoopback)
                    {
                        ConnectStateLoopback(g, state._textBox, transition._textBox, isAlsoSelected, isSecondarySelected, highlightTransition, makeDashed);
                    }
                    else
                    {
                        // Destinations that are not StateGui objects are not drawn.
                        StateGui destState = transition._dstState as StateGui;
                        if (destState != null)
                        {
                            TextBox destStateTextBox = destState._textBox;
                            ConnectStateBoxes(g, stateTextBox, destStateTextBox, transition._textBox, isAlsoSelected, isSecondarySelected, highlightTransition, makeDashed);
                        }
                    }
                }
                // The asynchronous entry box is created only once, the first time a state has an
                // asynchronous event. After that its text is refreshed on every paint, and a line
                // is drawn from it into the state using the state's own selection flags. The box
                // doubles as the transition box, so the curve runs from its centre.
                if (state._asynchronousEvents.Count > 0)
                {
                    // realize box
                    if (state._asynchEntryTextBox == null)
                    {
                        string asynchString = state.GetAsynchEntryString();
                        Point asynchCenter = state.GetASynchCenter();
                        AbsoluteToScreen(asynchCenter);
                        state._asynchEntryTextBox = new StateMachineTextBox(_zoomTabPage, asynchString,
                            asynchCenter, Color.LightSalmon);
                        Gui.ControlMover.Init(state.GetZoomTabPage(), state._asynchEntryTextBox, this);
                        // Clicking the asynchronous entry box selects its owning state, because
                        // StateMouseDown and SelectState match either of a state's two boxes.
                        state._asynchEntryTextBox.MouseDown += new MouseEventHandler(StateMouseDown);
                    }
                    state._asynchEntryTextBox.Text = state.GetAsynchEntryString();

                    ConnectStateBoxes(g, state._asynchEntryTextBox, state._textBox,
                        state._asynchEntryTextBox, state.Selected, state.AlsoSelected, false, false);
                }
            }

            // This second pass draws the shapes after every line is down.
            foreach (StateGui state in _sm._stateList)
            {
                // A state is highlighted when its name equals the simulator's active state name
                // (case-sensitive), in the active project, while code is not being edited.
                bool highlightState = AshUtil.StrEqualsCaseSensitive(state._name, activeStateName) &&
                    isActiveProject && (!RunMgr.IsEditingCode);
                DrawStateCircle(g, state, state.Selected, state.AlsoSelected,
                    state.IsThread, state.IsErrorHandler, highlightState);
                state._textBox.SetColors(highlightState, state.Selected, state.AlsoSelected, true);
                if (state._asynchEntryTextBox != null)
                {
                    state._asynchEntryTextBox.SetColors(highlightState, state.Selected, state.AlsoSelected, false);
                }
            }

            // Box for rubber-band selection.
            _zoomTabPage.PaintSelectionRect(g);
        }

        /// <summary>
        /// Returns a fresh copy so that callers can swap the extension without changing this page's
        /// own path.
        /// </summary>
        public override FileName GetFileName()
        {
            return (new FileName(_fileName.Read()));
        }

        public override void Select()
        {
            _tabPage.Select();
        }

        public override void Reset()
        {
            Invalidate();
        }

        public StateMachine.StateMachineType GetStateMachineType()
        {
            return _sm.SmType;
        }

        /// <summary>
        /// Matches against the text box text, ignoring case, and returns the first hit or null.
        /// StateTextChanged copies that text into _name, so the two agree after each edit.
        /// </summary>
        public StateGui FindNamedState(string findName)
        {
            foreach (StateGui state in _sm._stateList)
            {
                if (AshUtil.StrEqualsCaseIgnore(state._textBox.Text, findName))
                {
                    return state;
                }
            }
            return null;
        }

        /// <summary>
        /// The Delete key removes selected states first, after confirmation, and their transitions
        /// go with them. The transition check runs only after that, so it sees what is left.
        /// Transitions of ETpuSM machines are refused with a warning.
        /// </summary>
        public void HandleKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {

                if (IsAnyStateSelected())
                {
                    DeleteActiveState(true, false);
                }
                if (IsAnyTransitionSelected())
                {
                    if (_sm.SmType == StateMachine.StateMachineType.ETpuSM)
                    {
                        Gasket.Warning("eTPU state machine transitions cannot be deleted directly - they are edited via the state properties");
                        return;
                    }
                    DeleteActiveTransition(true, false);
                }
            }
        }

        private void HandleResize(Object sender, EventArgs e)
        {
            // Re-fits on every resize only while the auto-fit menu item is checked.
            if (_form.autoFitSmPopupMenuItem.Checked)
            {
                Fit();
            }
        }

        // There is no real strong type, so the dev must do a couple things to
        // make sure the proper data is specified in the Xml file.  If there is
        // only one 'state', then we don't need a strong type, because there is
        // no way to specify a conditional.
        public void CheckAndFix()
        {
            // Runs after a load. It makes the first state in the list primary. For ETpuSM machines
            // it builds one TransitionGui per distinct destination of each state. For Spd816SM
            // machines it refreshes every transition's text and tooltip. With an empty list
            // nothing is selected.
            int stateCnt = 0;
            foreach (StateGui state in _sm._stateList)
            {
                // Example: with states [init, run, stop], only init gets Selected = true.
                if (0 == stateCnt)
                {
                    state.Selected = true;
                }
                stateCnt++;
            }

            if (StateMachine.StateMachineType.ETpuSM == _sm.SmType)
            {
                // Find all destinations
                foreach (StateGui srcState in _sm._stateList)
                {
                    List<State> currDstStateList = new List<State>();
                    // Fills the list with each destination state of this source, gathered by the
                    // model from its slots.
                    srcState.GetTransitionStateList(currDstStateList);

                    // Find each destination
                    foreach (State dstState in currDstStateList)
                    {
                        // Destinations that are the invalid handler or an error handler get no box
                        // on the diagram. SaveToFile writes them with x and y of 0.
                        if (dstState != _sm._invalidHandlerState && !dstState.IsErrorHandler)
                        {
                            StateGui gui_dstState = (StateGui)(dstState);

                            Point dstCenter = srcState.GetTransitionLocation(dstState);
                            TransitionGui newTransition = new TransitionGui(_zoomTabPage, gui_dstState, dstCenter, this);
                            newTransition._comment = srcState.GetTransitionComment(dstState);
                            // The box text comes from the source state for this destination. The
                            // transition's comment is stored first and becomes its note when
                            // saved.
                            newTransition._textBox.Text = srcState.GetTransitionString(newTransition._dstState, newTransition, true);
                            newTransition._textBox.MouseDown += new MouseEventHandler(TransitionMouseDown);
                            newTransition._textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(HandleKeyDown);

                            srcState._transitionList.Add(newTransition);
                        }
                    }
                }
            }
            if (_sm.SmType == (StateMachine.StateMachineType.Spd816SM))
            {
                // Update the Transision Textbox if Spd816 State
                foreach (StateGui state in _sm._stateList)
                {
                    foreach (TransitionGui transition in state._transitionList)
                    {
                        transition.SetSpd816TextAndToolTip();
                    }
                }
            }

        }

        /// <summary>
        /// True only while _sm.RestoreFromFile runs. HandlePaint checks it to skip drawing a
        /// half-built model.
        /// </summary>
        bool _loadingStateMachine = false;

        public void ScrollAndHighlight(int lineNum, Color highlightColor)
        {
        }

        /// <summary>
        /// Handles a click on a state's main or asynchronous box. With Ctrl or Shift, AlsoSelected
        /// is toggled, and dropping it also drops Selected. A plain click on an unselected state
        /// clears every state and transition. A plain click on an already selected state only
        /// demotes the current primaries to secondary, so the group stays. The clicked state then
        /// becomes primary, and the companion code is scrolled to its template.
        /// </summary>
        public void SelectState(TextBox poppedTextBox, bool ctrlSet, bool moveCursor)
        {
            bool groupSelect = true;
            StateGui selStateGui = null;
            TabControl tabControl;
            TabPage tabPage;

            foreach (StateGui state in _sm._stateList)
            {
                if (poppedTextBox == state._textBox || poppedTextBox == state._asynchEntryTextBox)
                {
                    selStateGui = state;
                }
            }

            // A text box that belongs to no state ends the call with nothing changed.
            if (selStateGui == null)
            {
                return;
            }

            if (ctrlSet)
            {
                selStateGui.AlsoSelected = !selStateGui.AlsoSelected;
                if (!selStateGui.AlsoSelected)
                {
                    selStateGui.Selected = false;
                }
            }
            else
            {
                if (selStateGui.IsAnySelected() == false)
                {
                    StateDeselectAll();
                    TransitionDeselectAll();
                }
                else
                {
                    ActiveDeselectAll();
                    TransitionActiveDeselectAll();
                    // Re-clicking inside an existing group keeps the transition flags as they are.
                    groupSelect = false;
                }
                selStateGui.Selected = true;
            }

            // Now select all of this stack's transitions AND the other stacks transitions that go to this stack.
            if (groupSelect)
            {
                // Outgoing transitions join the secondary selection when this state is secondary
                // and their destination is flagged either way. Otherwise their primary flag is
                // cleared. Example: A is primary, then Shift-click B → B's transition to A becomes
                // AlsoSelected.
                foreach (TransitionGui transGui in selStateGui._transitionList)
                {
                    State transTarget = transGui.DstState;
                    if (selStateGui.AlsoSelected)
                    {
                        if (((StateGui)(transTarget)).IsAnySelected())
                        {
                            transGui.AlsoSelected = true;
                        }
                    }
                    else
                    {
                        transGui.Selected = false;
                    }
                }

                // Incoming transitions from other states follow the same rule, using the source
                // state's flags.
                foreach (StateGui state in _sm._stateList)
                {
                    if (state != selStateGui)
                    {
                        foreach (TransitionGui transGui in state._transitionList)
                        {
                            if (transGui.DstState == selStateGui)
                            {
                                if (selStateGui.AlsoSelected)
                                {
                                    if (state.IsAnySelected())
                                    {
                                        transGui.AlsoSelected = true;
                                    }
                                }
                                else
                                {
                                    transGui.Selected = false;
                                }
                            }
                        }
                    }
                }
            }

            // The diagram's own tab control is passed to PopToActiveStateCode as the cancel
            // control. This stops the code page from being popped when it shares a tab control
            // with the diagram, which would hide the diagram.
            tabControl = null;
            tabPage = poppedTextBox.Parent as TabPage;
            if (tabPage != null)
            {
                tabControl = tabPage.Parent as TabControl;
            }

            PopToActiveStateCode(moveCursor, tabControl);
        }

        /// <summary>
        /// Same selection rules as SelectState, applied to the transition whose box was clicked.
        /// Ctrl or Shift toggles AlsoSelected. A plain click clears everything unless the
        /// transition was already flagged, in which case the current primaries are demoted. The
        /// transition then becomes primary.
        /// </summary>
        public void SelectTransition(TextBox poppedTextBox, bool ctrlSet)
        {
            foreach (StateGui state in _sm._stateList)
            {
                foreach (TransitionGui transition in state._transitionList)
                {
                    if (transition._textBox == poppedTextBox)
                    {
                        if (ctrlSet)
                        {
                            transition.AlsoSelected = !transition.AlsoSelected;
                            if (!transition.AlsoSelected)
                            {
                                transition.Selected = false;
                            }
                        }
                        else
                        {
                            if (!transition.AlsoSelected && !transition.Selected)
                            {
                                StateDeselectAll();
                                TransitionDeselectAll();
                            }
                            else
                            {
                                ActiveDeselectAll();
                                TransitionActiveDeselectAll();
                            }
                            transition.Selected = true;
                        }
                    }
                }
            }
        }

        public override void MoveAlsoSelectedItems(int dx, int dy, Control draggedControl)
        {
            // A zero move returns at once. Otherwise the delta and the dragged control are passed
            // to every state's MoveExceptControl.
            if (dx == 0 && dy == 0) return;

            // Move all the also selected states
            foreach (StateGui stateGui in _sm._stateList)
            {
                ((StateGui)stateGui).MoveExceptControl(dx, dy, draggedControl);
            }
        }

        /// <summary>
        /// Right-click makes the clicked state primary and demotes any other primary to secondary
        /// without clearing the group, so the popup menu acts on the whole selection. A left-click
        /// goes through SelectState, with Ctrl or Shift meaning toggle.
        /// </summary>
        private void StateMouseDown(object sender, MouseEventArgs e)
        {
            TextBox poppedTextBox = sender as TextBox;
            if (sender == null)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // The button was right clicked.
                foreach (StateGui state in _sm._stateList)
                {
                    if (poppedTextBox == state._textBox || poppedTextBox == state._asynchEntryTextBox)
                    {
                        state.Selected = true;
                    }
                    else if (state.Selected)
                    {
                        state.Selected = false;
                        state.AlsoSelected = true;
                    }
                }
            }
            else
            {
                // The mouse button was clicked.
                bool ctrlSet = ((Control.ModifierKeys & Keys.Control) != 0);
                bool shiftSet = ((Control.ModifierKeys & Keys.Shift) != 0);
                if (poppedTextBox != null)
                {
                    SelectState(poppedTextBox, ctrlSet | shiftSet, false);
                }
            }
            Invalidate();

            // Focus goes to the clicked box so that its PreviewKeyDown handler receives the Delete
            // key.
            poppedTextBox.Focus();
        }

        private void StateTextChanged(object sender, EventArgs e)
        {
            // Renaming a state keeps _name in step with its box. It marks the page strongly dirty
            // and, unless code is being edited, stops the simulation because the stored state
            // names no longer match.
            TextBox tbox = (TextBox)sender;

            foreach (StateGui state in _sm._stateList)
            {
                if (state._textBox == tbox)
                {
                    state._name = tbox.Text;
                }
            }
            ChangeDirty(DirtyState.Strong);
            if (!RunMgr.IsEditingCode)
            {
                RunMgr.StopSimulation(true);
                MainForm.Form.UpdateIde();
            }
        }

        public void Invalidate()
        {
            // Every change path goes through here, so a repaint always comes with a refresh of the
            // toolbox buttons.
            _tabPage.Invalidate();

            EnableDisableToolBtns();
        }


        //
        // Selection
        //
        void ActiveDeselectAll()
        {
            // Demotes every primary state to secondary. The clicked item can then become primary
            // without shrinking the group.
            foreach (StateGui state in _sm._stateList)
            {
                if (state.Selected)
                {
                    state.Selected = false;
                    state.AlsoSelected = true;
                }
            }
        }

        void SecondaryDeselectAll()
        {
            // Clears only the secondary flags of states. Primary flags and all transition flags
            // are left as they are.
            foreach (StateGui state in _sm._stateList)
            {
                state.AlsoSelected = false;
            }
        }

        void StateDeselectAll()
        {
            // Clears both flags on every state. Transitions are handled separately.
            foreach (StateGui state in _sm._stateList)
            {
                state.Selected = false;
                state.AlsoSelected = false;
            }
        }

        void TransitionActiveDeselectAll()
        {
            // The transition counterpart of ActiveDeselectAll: primaries become secondaries.
            foreach (StateGui state in _sm._stateList)
            {
                foreach (TransitionGui transition in state._transitionList)
                {
                    if (transition.Selected)
                    {
                        transition.Selected = false;
                        transition.AlsoSelected = true;
                    }
                }
            }
        }

        void TransitionDeselectAll()
        {
            // Clears only the primary flag of transitions. AlsoSelected flags on transitions are
            // left as they are.
            foreach (StateGui state in _sm._stateList)
            {
                foreach (Transition transition in state._transitionList)
                {
                    ((TransitionGui)transition).Selected = false;
                }
            }
        }

        public void TransitionMouseDown(object sender, MouseEventArgs e)
        {
            // Ctrl and Shift both mean toggle. The repaint afterwards shows the new flags.
            bool ctrlSet = ((Control.ModifierKeys & Keys.Control) != 0);
            bool shiftSet = ((Control.ModifierKeys & Keys.Shift) != 0);
            SelectTransition((TextBox)sender, ctrlSet | shiftSet);
            Invalidate();
        }

        public PASSFAIL GetSelectedState(out StateGui state)
        {
            // Returns the first state with Selected, even when other states are secondary. With no
            // primary, it succeeds only when exactly one state has AlsoSelected. Example: two
            // secondaries and no primary → FAIL with state null. An empty diagram also fails.
            PASSFAIL rv = PASSFAIL.FAIL;
            state = null;
            StateGui alsoSelected = null;
            int alsoSelectedCnt = 0;

            foreach (StateGui myState in _sm._stateList)
            {
                if (myState.Selected)
                {
                    // Return the 'selected' state, even if there are other 'alsoSelect'
                    // states.
                    state = myState;
                    rv = PASSFAIL.PASS;
                    break;
                }

                if (myState.AlsoSelected)
                {
                    alsoSelected = myState;
                    alsoSelectedCnt++;
                }
            }
            if (state == null && alsoSelected != null && alsoSelectedCnt == 1)
            {
                state = alsoSelected;
                rv = PASSFAIL.PASS;
            }

            // Error Checking Code
            if (PASSFAIL.PASS == rv && state == null)
            {
                Gasket.Bug("GetSelectedState found but null ???");
                rv = PASSFAIL.FAIL;
            }

            return rv;
        }

        public PASSFAIL GetActiveStateName(out string stateName)
        {
            // Looks only at the primary flag. A lone secondary state gives FAIL here, unlike
            // GetSelectedState.
            stateName = null;
            foreach (StateGui state in _sm._stateList)
            {
                if (state.Selected)
                {
                    stateName = state._name;
                    return PASSFAIL.PASS;
                }
            }
            return PASSFAIL.FAIL;
        }

        public int GetSelectedItemCount()
        {
            // Counts AlsoSelected flags on states and transitions. An item carrying only Selected
            // is not counted.
            int selectedItemCnt = 0;
            foreach (StateGui state in _sm._stateList)
            {
                if (state.AlsoSelected)
                {
                    selectedItemCnt++;
                }
                foreach (TransitionGui transition in state._transitionList)
                {
                    if (transition.AlsoSelected)
                    {
                        selectedItemCnt++;
                    }
                }
            }
            return selectedItemCnt;
        }

        public void GetSelectedCounts(out int selectedStateCnt, out int selectedTransitionCnt, out int selectedLoopBackCnt)
        {
            // These counts are what the delete, add and property commands check first. Like
            // GetSelectedItemCount, they count only AlsoSelected flags. Loopbacks are counted
            // inside the transition count as well.
            selectedStateCnt = 0;
            selectedTransitionCnt = 0;
            selectedLoopBackCnt = 0;

            foreach (StateGui state in _sm._stateList)
            {
                if (state.AlsoSelected)
                {
                    selectedStateCnt++;
                }
                foreach (TransitionGui transition in state._transitionList)
                {
                    if (transition.AlsoSelected)
                    {
                        selectedTransitionCnt++;
                        if (transition.IsLoopback(state))
                        {
                            selectedLoopBackCnt++;
                        }
                    }
                }
            }
            return;
        }

        public PASSFAIL GetActiveStates(out StateGui selectedState, out StateGui alsoSelectedState)
        {
            // Succeeds only for exactly one primary state and one secondary state, with no further
            // flagged state. Example: A Selected and B AlsoSelected → PASS. Adding C AlsoSelected
            // → both outputs reset to null and FAIL. A state with both flags is taken as the
            // primary.
            selectedState = alsoSelectedState = null;
            foreach (StateGui state in _sm._stateList)
            {
                if (state.Selected && selectedState == null)
                {
                    selectedState = state;
                }
                else if (state.AlsoSelected && alsoSelectedState == null)
                {
                    alsoSelectedState = state;
                }
                else if (state.Selected || state.AlsoSelected)
                {
                    selectedState = null;
                    alsoSelectedState = null;
                    break;
                }
            }

            if (selectedState != null && alsoSelectedState != null)
            {
                return PASSFAIL.PASS;
            }
            return PASSFAIL.FAIL;
        }

        public bool IsActiveStatesConnected()
        {
            // True when a transition exists in either direction between the primary and the
            // secondary state.
            StateGui rv1;
            StateGui rv2;
            if (GetActiveStates(out rv1, out rv2) == PASSFAIL.PASS)
            {
                if (rv1.IsConnectedTo(rv2))
                {
                    return true;
                }
                else if (rv2.IsConnectedTo(rv1))
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanConnectActiveStates()
        {
            // New transitions run from the secondary state to the primary one, so only that
            // direction is checked.
            StateGui rv1;
            StateGui rv2;
            if (GetActiveStates(out rv1, out rv2) == PASSFAIL.PASS)
            {
                if (!rv2.IsConnectedTo(rv1))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsAnySecondarySelected()
        {
            // True when some state is secondary but not primary, which means a second state has
            // been picked.
            foreach (StateGui state in _sm._stateList)
            {
                if (state.AlsoSelected && !state.Selected)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsLoopbackTransition(TransitionGui t)
        {
            // True only when t sits in the list of the same state it points to.
            foreach (StateGui state in _sm._stateList)
            {
                foreach (TransitionGui transition in state._transitionList)
                {
                    if ((t == transition) && (transition.DstState == state))
                    {
                        return (true);
                    }
                }
            }

            return (false);
        }

        public void EnableDisableToolBtns()
        {
            ToolBoxWindow.EnableDisableBtns(this);
        }

        private bool IsUniqueStateName(string name)
        {
            // A name is free only if no state has it, ignoring case, and the companion source file
            // has neither a STATE nor a THREAD template of that name. Checking the template opens
            // the companion file through PopFile as a side effect.
            foreach (StateGui s in _sm._stateList)
            {
                if (AshUtil.StrEqualsCaseIgnore(s._name, name))
                {
                    return (false);
                }
            }

            FileName fileName = GetFileName();
            TabPage tabPage = null;
            if (StateMachine.StateMachineType.Spd816SM == _sm.SmType)
            {
                fileName.MakeNewExtension(fileName, "psc");
                tabPage = TabPageMgr.PopFile(fileName, UniversalFileType.SourceAsm816);
            }
            else if (StateMachine.StateMachineType.ETpuSM == _sm.SmType)
            {
                fileName.MakeNewExtension(fileName, "c");
                tabPage = TabPageMgr.PopFile(fileName, UniversalFileType.SourceC);
            }

            if (tabPage != null)
            {
                EditableFile text = TabPageMgr.FindTabPageInfo(tabPage) as EditableFile;
                if (text != null)
                {
                    if (text.IsExistStateTemplate(_sm.SmType, name, "STATE") ||
                        text.IsExistStateTemplate(_sm.SmType, name, "THREAD"))
                    {
                        return false;
                    }
                }
            }
            return (true);
        }

        // PopupMenu will keep checking out points using this form.
        public PASSFAIL FindNonOverlappingSpace(ref Point screenPoint, string name)
        {
            // Searches a grid around screenPoint for the nearest place where a box for the given
            // text fits inside the page and overlaps no existing text box. On success, screenPoint
            // is replaced with the centre of that place. The search region is the measured text
            // enlarged to 1.5 times its width and twice its height. Example: text 40×15 → box
            // 60×30. Candidates step 10 pixels in X and 15 (half the box height) in Y across ±page
            // size, and each box is centred on its candidate.
            PASSFAIL result = PASSFAIL.FAIL;

            Font f = _zoomTabPage.GetZoomedFont();
            Size textSize = TextRenderer.MeasureText(name, f);
            textSize.Width = (textSize.Width * 3) / 2;
            textSize.Height = (textSize.Height * 2);
            Size gridSize = new Size(textSize.Width / 2, textSize.Height / 2);

            Point bestAllPpoint = Point.Empty;

            float smallestValue = Single.MaxValue;
            for (int xx = -_tabPage.Width;
                xx < _tabPage.Width;
                xx += 10)
            {
                for (int yy = -_tabPage.Height;
                    yy < _tabPage.Height;
                    yy += gridSize.Height)
                {
                    // Squared distance from the starting point. Candidates no closer than the best
                    // found so far skip the overlap test entirely.
                    float large = (xx * xx) + (yy * yy);
                    if (large < smallestValue)
                    {
                        int tpLocationX = screenPoint.X + xx - gridSize.Width;
                        int tpLocationY = screenPoint.Y + yy - gridSize.Height;
                        Rectangle tpRectAbsolute = new Rectangle(tpLocationX, tpLocationY, textSize.Width, textSize.Height);
                        // The whole candidate box must lie within the visible client area. Near
                        // the page edges the box is shifted rather than clipped.
                        if (_tabPage.ClientRectangle.Contains(tpRectAbsolute))
                        {
                            bool overlaps = false;
                            foreach (Control ctrl in _tabPage.Controls)
                            {
                                TextBox tb = ctrl as TextBox;
                                if (tb != null)
                                {
                                    if (tb.Text == "_start(3)")
                                    {
                                        _dbgCnt++;
                                    }
                                    Rectangle tbRect = new Rectangle(tb.Location, tb.Size);
                                    if (AshUtil.AreOverlappingRectangles(tpRectAbsolute, tbRect))
                                    {
                                        overlaps = true;
                                    }
                                }
                            }
                            if (!overlaps)
                            {
                                // The stored result is the candidate's centre, not the box's
                                // top-left corner.
                                bestAllPpoint = new Point(screenPoint.X + xx, screenPoint.Y + yy);
                                smallestValue = large;
                            }
                        }
                    }
                }
            }
            if (bestAllPpoint != Point.Empty)
            {
                result = PASSFAIL.PASS;
                screenPoint = bestAllPpoint;
            }

            return (result);
        }

        public PASSFAIL GotoState(bool isSkipGoto)
        {
            // Uses the selected state. If none, it uses the destination of the active transition,
            // which is then selected and its code scrolled into view. After that it issues the
            // run-to-cursor command. With isSkipGoto true nothing changes and the result only
            // tells whether the command could run.
            PASSFAIL result = PASSFAIL.FAIL;

            StateGui selectedState;
            if (GetSelectedState(out selectedState) == PASSFAIL.FAIL)
            {
                TransitionGui selectedTransition = GetActiveTransition();
                if (selectedTransition != null)
                {
                    selectedState = selectedTransition._dstState as StateGui;
                    if (selectedState != null && isSkipGoto == false)
                    {
                        SelectState(selectedState._textBox, false, true);
                    }
                }
            }

            if (selectedState != null)
            {
                if (isSkipGoto == false)
                {
                    RunMgr.HandleRunCommand(_form.gotoCursorToolStripMenuItem);
                }
                result = PASSFAIL.PASS;
            }
            
            return (result);
        }

        public PASSFAIL EditStateCode(bool isSkipEdit)
        {
            // Follows the same choice of state as GotoState, but only pops the companion source
            // file and moves the cursor to the state's template. With isSkipEdit true it only
            // reports whether this is possible.
            PASSFAIL result = PASSFAIL.FAIL;

            StateGui selectedState;
            if (GetSelectedState(out selectedState) == PASSFAIL.FAIL)
            {
                TransitionGui selectedTransition = GetActiveTransition();
                if (selectedTransition != null)
                {
                    selectedState = selectedTransition._dstState as StateGui;
                    if (selectedState != null && isSkipEdit == false)
                    {
                        SelectState(selectedState._textBox, false, true);
                    }
                }
            }

            if (selectedState != null)
            {
                if (isSkipEdit == false)
                {
                    PopToActiveStateCode(true, null);
                }
                result = PASSFAIL.PASS;
            }

            return (result);
        }

        public void CreateNewState(bool isPopupMenu)
        {
            string stateName = "";
            // Takes the first free name state_N with N below 1000. Example: state_0 and state_1
            // exist → state_2. If all 1000 names are taken, the last tried name is used.
            for (int possStateState = 0; possStateState < 1000; possStateState++)
            {
                stateName = String.Format("state_{0}", possStateState);
                if (IsUniqueStateName(stateName))
                {
                    break;
                }
            }
            // The popup menu places the state where the mouse was pressed. The toolbar starts at
            // screen (0,0), and the search then moves to the nearest free spot.
            Point candidatePoint = isPopupMenu ?
                _zoomTabPage.MouseDownScreenPoint :
                new Point(0, 0);
            if (FindNonOverlappingSpace(ref candidatePoint, stateName) != PASSFAIL.PASS)
            {
                Gasket.Warning("Unable to add a state because there is no room");
                return;
            }
            // Stored in absolute coordinates so that the position is independent of the current
            // zoom.
            Point centerPoint = ScreenToAbsolute(candidatePoint);

            AddState(stateName, centerPoint, "");

            FileName fileName = GetFileName();
            TabPage tabPage = null;
            if (StateMachine.StateMachineType.Spd816SM == _sm.SmType)
            {
                fileName.MakeNewExtension(fileName, "psc");
                tabPage = TabPageMgr.PopFile(fileName, UniversalFileType.SourceAsm816);
            }
            else if (StateMachine.StateMachineType.ETpuSM == _sm.SmType)
            {
                fileName.MakeNewExtension(fileName, "c");
                tabPage = TabPageMgr.PopFile(fileName, UniversalFileType.SourceC);
            }

            if (tabPage != null)
            {
                EditableFile editableFile = TabPageMgr.FindTabPageInfo(tabPage) as EditableFile;
                if (editableFile != null)
                {
                    // Adds a STATE template for the new name to the companion source file, so the
                    // diagram and the code stay in step.
                    editableFile.AddNewStateTemplate(_sm.SmType, stateName, "STATE");
                }
            }
            ChangeDirty(DirtyState.Strong);
            if (!RunMgr.IsEditingCode)
            {
                RunMgr.StopSimulation(true);
                MainForm.Form.UpdateIde();
            }
        }

        public State AddState(string name, Point center, string note)
        {
            // Used both for new states and, through the model's _addStateHandler, for states the
            // model creates. It appends to the shared list and wires clicking, renaming and the
            // Delete key. The note is kept as the state's comment and shown as its tooltip.
            StateGui state = new StateGui(this, _sm, _zoomTabPage, name, center, 0);
            _sm._stateList.Add(state);
            state._textBox.MouseDown += new MouseEventHandler(StateMouseDown);
            state._textBox.TextChanged += new EventHandler(StateTextChanged);
            state._textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleKeyDown);

            state._comment = note;
            state._stateToolTip.SetToolTip(state._textBox, note);
            return state;
        }

        public Transition AddTransition(State s, string name, Point center, string note)
        {
            // Also reached through the model's _addTransitionHandler. The destination starts as
            // null, and only the target name goes into _transDestName beside the transition list.
            // RestoreFromFile later passes the full state list to each state's
            // ConvertTransitionDestination.
            TransitionGui transition = new TransitionGui(_zoomTabPage, null, center, this);
            transition._textBox.MouseDown += new MouseEventHandler(TransitionMouseDown);
            transition._textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleKeyDown);

            transition._comment = note;

            s._transitionList.Add(transition);
            s._transDestName.Add(name);
            return transition;
        }

        public PASSFAIL DeleteActiveState(bool checkForApproval, bool isSkipDelete)
        {
            // Deletes every flagged state after confirmation, when asked for. For each one, its
            // template in the companion file is commented out, transitions from other states into
            // it are removed, slot destinations pointing at it are redirected to the model's
            // unknown state, and its own boxes are disposed. The result is PASS whenever a state
            // was counted, even when isSkipDelete leaves the diagram unchanged.
            PASSFAIL rv = PASSFAIL.FAIL;
            int selectedStateCnt, selectedTransitionCnt, selectedLoopBackCnt;
            GetSelectedCounts(out selectedStateCnt, out selectedTransitionCnt, out selectedLoopBackCnt);
            if (selectedStateCnt == 0)
            {
                if (checkForApproval == true)
                {
                    Gasket.Warning("Unable to delete a transition" +
                        Environment.NewLine +
                        "because no transition is selected");
                }
            }
            else
            {
                string title = "State Deletion";
                string stateCntStr = selectedStateCnt.ToString();
                string singleStateQuestion = "Delete the selected state" + Environment.NewLine +
                    "and associated its transitions?";
                string multiStateQuestion = "There are " + stateCntStr + " states selected" + Environment.NewLine +
                    Environment.NewLine + "Delete these " + stateCntStr + " states" + Environment.NewLine +
                    "and their associated transitions?";
                if (checkForApproval == true)
                {
                    if (MessageBox.Show(selectedStateCnt == 1 ? singleStateQuestion : multiStateQuestion,
                        title, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return (PASSFAIL.FAIL);
                    }
                }

                if (isSkipDelete == false)
                {
                    FileName fileName = GetFileName();
                    TabPage tabPage = null;
                    if (StateMachine.StateMachineType.Spd816SM == _sm.SmType)
                    {
                        fileName.MakeNewExtension(fileName, "psc");
                        tabPage = TabPageMgr.PopFile(fileName, UniversalFileType.SourceAsm816);
                    }
                    else if (StateMachine.StateMachineType.ETpuSM == _sm.SmType)
                    {
                        fileName.MakeNewExtension(fileName, "c");
                        tabPage = TabPageMgr.PopFile(fileName, UniversalFileType.SourceC);
                    }
                    else
                    {
                        Gasket.Bug("Missing state machine type, delete state");
                    }

                    // The state list is changed inside the foreach, which invalidates the
                    // enumerator. So each pass deletes one state, breaks, and starts a new pass
                    // until a pass finds no flagged state.
                    bool repeat = true;
                    while (repeat == true)
                    {
                        repeat = false;

                        foreach (State p1 in _sm._stateList)
                        {
                            StateGui state = p1 as StateGui;
                            if (state != null)
                            {
                                if (state.Selected || state.AlsoSelected)
                                {
                                    repeat = true;

                                    if (tabPage != null)
                                    {
                                        EditableFile editableFile = TabPageMgr.FindTabPageInfo(tabPage) as EditableFile;
                                        if (editableFile != null)
                                        {
                                            // The template kind follows the state: THREAD for
                                            // thread states, otherwise STATE.
                                            editableFile.CommentOutStateTemplate(_sm.SmType, state._name, state._isThread ? "THREAD" : "STATE");
                                        }
                                    }

                                    // First wipe out the destination states.
                                    foreach (State p2 in _sm._stateList)
                                    {
                                        StateGui sg = p2 as StateGui;

                                        if (sg != null)
                                        {
                                            if (sg != state)
                                            {
                                                // The same restart pattern for the other state's
                                                // transition list: remove one match, break, and
                                                // rescan.
                                                bool repeat2 = true;
                                                while (repeat2)
                                                {
                                                    repeat2 = false;
                                                    foreach (Transition p3 in sg._transitionList)
                                                    {
                                                        TransitionGui tg = p3 as TransitionGui;
                                                        if (tg != null)
                                                        {
                                                            if (tg._dstState == state)
                                                            {
                                                                _tabPage.Controls.Remove(tg._textBox);
                                                                tg._textBox.Dispose();
                                                                sg._transitionList.Remove(p3);
                                                                repeat2 = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Slot entries are replaced in place rather than
                                                // removed, so every slot index keeps its position.
                                                if (sg._transDest != null)
                                                {
                                                    for (int ee = 0; ee < sg._transDest.Count; ee++)
                                                    {
                                                        if (sg._transDest[ee] == state)
                                                        {
                                                            sg._transDest[ee] = _sm.GetUnknownState();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Then delete the Transitions for this state.
                                    foreach (Transition t in state._transitionList)
                                    {
                                        // The transitions owned by the deleted state only need
                                        // their boxes removed and disposed. They disappear with
                                        // the state's list.
                                        _tabPage.Controls.Remove(((TransitionGui)t)._textBox);
                                        ((TransitionGui)t)._textBox.Dispose();
                                    }

                                    // Asynch Text Box While Deleting State
                                    if (state._asynchEntryTextBox != null)
                                    {
                                        state._asynchEntryTextBox.Dispose();
                                    }
                                    // Delete the state
                                    _tabPage.Controls.Remove(state._textBox);
                                    // Removal by index after IndexOf. The state was found in this
                                    // same list during this pass.
                                    int mm = _sm._stateList.IndexOf(state);
                                    _sm._stateList.RemoveAt(mm);
                                    break;
                                }
                            }
                        }
                    }
                    Invalidate();
                    ChangeDirty(DirtyState.Strong);
                    if (!RunMgr.IsEditingCode)
                    {
                        RunMgr.StopSimulation(true);
                        MainForm.Form.UpdateIde();
                    }
                }
                rv = PASSFAIL.PASS;
            }

            return (rv);
        }

        public void PopToActiveStateCode(bool moveCursor, TabControl cancelTabControl)
        {
            // Pops the companion source file and scrolls to the template of the selected state. It
            // does nothing when no single state is selected. With cancelTabControl null, PopFile
            // opens the file if needed. Otherwise only an already open file is used, and nothing
            // happens when that file sits in the cancel tab control.
            StateGui popState;
            if (GetSelectedState(out popState) != PASSFAIL.PASS)
            {
                return;
            }
            FileName fileName = GetFileName();
            // Example: Spd816SM → "psc" with SourceAsm816; ETpuSM → "c" with SourceC. Any other
            // type reports a bug and returns.
            string ext = (StateMachine.StateMachineType.Spd816SM == _sm.SmType) ? "psc" :
                (StateMachine.StateMachineType.ETpuSM == _sm.SmType ? "c" : "");
            UniversalFileType type = (StateMachine.StateMachineType.Spd816SM == _sm.SmType ? UniversalFileType.SourceAsm816 :
                (StateMachine.StateMachineType.ETpuSM == _sm.SmType ? UniversalFileType.SourceC : 0));
            if (!AshUtil.IsValidStr(ext) || (UniversalFileType)0 == type)
            {
                Gasket.Bug("Missing type PopToActiveStateCode()");
                return;
            }
            fileName.MakeNewExtension(fileName, ext);
            TabPage tabPage = cancelTabControl == null ?
                TabPageMgr.PopFile(fileName, type) :
                TabPageMgr.FindFile(fileName);

            if (tabPage != null)
            {
                TabControl currTabControl = tabPage.Parent as TabControl;
                // The second PopFile below brings the page forward before the template is scrolled
                // into view.
                bool isCancel = cancelTabControl != null && currTabControl == cancelTabControl;
                if (tabPage != null && isCancel == false)
                {
                    // Finally pop the code
                    TabPageMgr.PopFile(fileName, type);
                    EditableFile text = TabPageMgr.FindTabPageInfo(tabPage) as EditableFile;
                    if (text != null)
                    {
                        text.ScrollToStateTemplate(_sm.SmType, popState._name, popState._isThread ? "THREAD" : "STATE", moveCursor);
                    }
                }
            }
        }

        public PASSFAIL AddTransitionBetweenStates(bool isPopupMenu, bool isSkipAdd)
        {
            // Needs exactly one primary and one secondary state. The new transition belongs to the
            // secondary state and points at the primary one. Only Spd816SM allows a second
            // transition between the same pair. After placement, a dialog edits the transition,
            // and anything but OK removes it again.
            PASSFAIL rv = PASSFAIL.FAIL;
            int selectedStateCnt, selectedTransitionCnt, selectedLoopBackCnt;
            GetSelectedCounts(out selectedStateCnt, out selectedTransitionCnt, out selectedLoopBackCnt);

            StateGui selectedState;
            StateGui alsoSelectedState;
            if (GetActiveStates(out selectedState, out alsoSelectedState) != PASSFAIL.PASS)
            {
                if (isSkipAdd == false)
                {
                    if (selectedStateCnt == 1)
                    {
                        Gasket.Warning("Unable to add a transition because only a single state is selected." + Environment.NewLine +
                            Environment.NewLine + "To select a second state, hold the 'Shift' key down and click on another state.");
                    }
                    else if (selectedStateCnt > 2)
                    {
                        Gasket.Warning("Unable to add a transition because more that two states are selected." + Environment.NewLine +
                            Environment.NewLine + "Select the first state by clicking on it." + Environment.NewLine +
                            Environment.NewLine + "Then select the second state by pressing the 'shift' key and clicking on it.");
                    }
                    else
                    {
                        Gasket.Warning("Unable to add transition; make sure a primary and secondary state are selected.");
                    }
                }
            }
            else
            {
                // In the non-Spd816SM case an existing link from the secondary state to the
                // primary state blocks a new one.
                if (alsoSelectedState.IsConnectedTo(selectedState) == true && StateMachine.StateMachineType.Spd816SM != _sm.SmType)
                {
                    // This second condition is how SPD816 can have state connected multiple times
                    if (isSkipAdd == false)
                    {
                        Gasket.Warning("Unable to add transition because these are already connected");
                    }

                }
                else
                {
                    if (isSkipAdd == false)
                    {
                        Point candidatePoint;
                        if (isPopupMenu)
                        {
                            candidatePoint = _zoomTabPage.MouseDownScreenPoint;
                        }
                        else
                        {
                            TextBox stateABox = selectedState._textBox;
                            TextBox stateBBox = alsoSelectedState._textBox;
                            // Without a mouse position, the search starts midway between the two
                            // states' boxes.
                            candidatePoint = AshUtil.GetMidPoint(stateABox.Location, stateABox.Size,
                                stateBBox.Location, stateBBox.Size);
                        }
                        if (FindNonOverlappingSpace(ref candidatePoint, "MyTransition") != PASSFAIL.PASS)
                        {
                            Gasket.Warning("Unable to add a transition because there is no room on the screen");
                            return (PASSFAIL.FAIL);
                        }
                        Point centerPoint = ScreenToAbsolute(candidatePoint);

                        // The constructor's state argument is the destination.
                        TransitionGui transition = new TransitionGui(_zoomTabPage, selectedState, centerPoint, this);
                        transition._textBox.MouseDown += new MouseEventHandler(TransitionMouseDown);
                        transition._textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleKeyDown);

                        alsoSelectedState._transitionList.Add(transition);
                        ChangeDirty(DirtyState.Strong);
                        if (!RunMgr.IsEditingCode)
                        {
                            RunMgr.StopSimulation(true);
                            MainForm.Form.UpdateIde();
                        }

                        // The source state is looked up through the model from the new transition
                        // and passed to the dialog together with it.
                        StateGui stateTarget = (StateGui)(transition.DstState._sm.GetParentStateFromTransition(transition));

                        StateMachineTransitionDlg form = new StateMachineTransitionDlg(transition, stateTarget);
                        if (form.ShowTopDialog(UnMinimizeMainForm.No) != DialogResult.OK)
                        {
                            // Cancelling goes through DeleteTransition, which repaints and marks
                            // the page dirty again.
                            DeleteTransition(transition);
                        }
                    }
                    rv = PASSFAIL.PASS;
                }
            }

            return (rv);
        }

        public PASSFAIL ReverseTransitionBetweenStates(bool isSkipReversal)
        {
            // A single selected transition is reversed on its own, using its owner and its
            // destination. Otherwise the primary and secondary states are used, and the transition
            // found in each direction between them is swapped. The result is PASS whenever
            // something connects, even with isSkipReversal true.
            PASSFAIL rv = PASSFAIL.FAIL;

            TransitionGui firstTransition = null;
            TransitionGui scndTransition = null;

            StateGui firstState = null;
            StateGui scndState = null;

            if ((firstTransition = GetSelectedTransition()) != null)
            {
                foreach (StateGui first in _sm._stateList)
                {
                    foreach (TransitionGui trans in first._transitionList)
                    {
                        if (trans == firstTransition)
                        {
                            firstState = first;
                            scndState = (StateGui)trans.DstState;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Without a selected transition, the pair of active states decides which
                // transitions are reversed.
                if (GetActiveStates(out firstState, out scndState) != PASSFAIL.PASS)
                {
                    if (isSkipReversal == false)
                    {
                        Gasket.Warning("Cannot reverse transitions because a primary and secondary state is not selected");
                    }
                }
                else
                {
                    // If several transitions link the same pair, the last one found in each
                    // direction is the one used.
                    foreach (TransitionGui trans1 in firstState._transitionList)
                    {
                        if (trans1.ConnectsTo(scndState))
                        {
                            firstTransition = trans1;
                        }
                    }
                    foreach (TransitionGui trans2 in scndState._transitionList)
                    {
                        if (trans2.ConnectsTo(firstState))
                        {
                            scndTransition = trans2;
                        }
                    }
                }
            }

            // When isSkipReversal is true and nothing connects, no warning is shown and the FAIL
            // from the start is returned.
            if (firstTransition == null && scndTransition == null)
            {
                if (isSkipReversal == false)
                {
                    Gasket.Warning("Cannot reverse transitions because the two active states don't connect");
                    return (PASSFAIL.FAIL);
                }
            }
            else
            {
                if (isSkipReversal == false)
                {
                    if (firstTransition != null)
                    {
                        // Reversing means moving the transition to the other state's list and
                        // pointing it back at its old owner. Example: A→B and B→A both present →
                        // each is moved, so the pair swaps roles.
                        firstState._transitionList.Remove(firstTransition);
                        firstTransition._dstState = firstState;
                        scndState._transitionList.Add(firstTransition);
                    }
                    if (scndTransition != null)
                    {
                        scndState._transitionList.Remove(scndTransition);
                        scndTransition._dstState = scndState;
                        firstState._transitionList.Add(scndTransition);
                    }
                    Invalidate();

                    ChangeDirty(DirtyState.Strong);
                    if (!RunMgr.IsEditingCode)
                    {
                        RunMgr.StopSimulation(true);
                        MainForm.Form.UpdateIde();
                    }
                }
                rv = PASSFAIL.PASS;
            }

            return (rv);
        }

        public PASSFAIL AddTransitionLoopback(bool isPopupMenu, bool isSkipAdd)
        {
            PASSFAIL rv = PASSFAIL.FAIL;
            int selectedStateCnt, selectedTransitionCnt, selectedLoopBackCnt;
            GetSelectedCounts(out selectedStateCnt, out selectedTransitionCnt, out selectedLoopBackCnt);
            StateGui state;
            // Needs GetSelectedState to succeed and exactly one state to carry AlsoSelected.
            if (GetSelectedState(out state) == PASSFAIL.PASS && selectedStateCnt == 1)
            {
                if (isSkipAdd == false)
                {
                    Point candidatePoint;
                    if (isPopupMenu)
                    {
                        candidatePoint = _zoomTabPage.MouseDownScreenPoint;
                    }
                    else
                    {
                        // Without a mouse position, the search starts at the state box's top-left
                        // corner.
                        candidatePoint = new Point(state._textBox.Left, state._textBox.Top);
                    }
                    if (FindNonOverlappingSpace(ref candidatePoint, "MyTransition") != PASSFAIL.PASS)
                    {
                        Gasket.Warning("Unable to add a transition because there is no room on the screen");
                        return (PASSFAIL.FAIL);
                    }
                    Point centerPoint = ScreenToAbsolute(candidatePoint);

                    // Source and destination are the same state, which is what makes DoPaint draw
                    // it as a loop.
                    TransitionGui transition = new TransitionGui(_zoomTabPage, state, centerPoint, this);
                    transition._textBox.MouseDown += new MouseEventHandler(TransitionMouseDown);
                    transition._textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(this.HandleKeyDown);

                    state._transitionList.Add(transition);
                    ChangeDirty(DirtyState.Strong);
                    if (!RunMgr.IsEditingCode)
                    {
                        RunMgr.StopSimulation(true);
                        MainForm.Form.UpdateIde();
                    }

                    StateMachineTransitionDlg form = new StateMachineTransitionDlg(transition, state);
                    if (form.ShowTopDialog(UnMinimizeMainForm.No) != DialogResult.OK)
                    {
                        DeleteTransition(transition);
                    }
                }
                rv = PASSFAIL.PASS;
            }

            return (rv);
        }

        public PASSFAIL DeleteActiveTransition(bool checkForApproval, bool isSkipDelete)
        {
            // After confirmation, deletes every transition with either flag. The prompt counts
            // only AlsoSelected transitions. The result is PASS only when at least one transition
            // was collected, even if isSkipDelete leaves them in place.
            PASSFAIL rv = PASSFAIL.FAIL;
            int selectedStateCnt, selectedTransitionCnt, selectedLoopBackCnt;
            GetSelectedCounts(out selectedStateCnt, out selectedTransitionCnt, out selectedLoopBackCnt);
            if (selectedTransitionCnt == 0)
            {
                if (checkForApproval == true)
                {
                    Gasket.Warning("Unable to delete a transition" +
                        Environment.NewLine +
                        "because no transition is selected");
                }
            }
            else
            {
                string title = "Transition Deletion";
                string transitionCntStr = selectedTransitionCnt.ToString();
                string singleTransitionQuestion = "Delete the selected transition?";

                string multiTransitionQuestion = "There are " + transitionCntStr + " transitions selected" + Environment.NewLine +
                    Environment.NewLine + "Delete these " + transitionCntStr + " transitions?";
                if (checkForApproval == true)
                {
                    if (MessageBox.Show(selectedTransitionCnt == 1 ? singleTransitionQuestion : multiTransitionQuestion,
                            title, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return (PASSFAIL.FAIL);
                    }
                }

                // Matches are gathered first and deleted afterwards, because DeleteTransition
                // changes the lists being walked.
                List<TransitionGui> deletedTransitions = new List<TransitionGui>();
                foreach (State state in _sm._stateList)
                {
                    foreach (TransitionGui transition in ((StateGui)state)._transitionList)
                    {
                        if (transition.Selected || transition.AlsoSelected)
                        {
                            deletedTransitions.Add(transition);
                            rv = PASSFAIL.PASS;
                        }
                    }
                }
                if (isSkipDelete == false)
                {
                    foreach (TransitionGui deleted in deletedTransitions)
                    {
                        DeleteTransition(deleted);
                    }
                }
            }

            return (rv);
        }

        public void DeleteTransition(TransitionGui delTransition)
        {
            // Finds the owning state, removes the transition through it, repaints and marks the
            // page dirty. It returns at once so the changed list is not walked further. A
            // transition found in no list changes nothing.
            foreach (StateGui state in _sm._stateList)
            {
                foreach (TransitionGui transitionGui in state._transitionList)
                {
                    if (transitionGui == delTransition)
                    {
                        state.RemoveTransition(transitionGui);
                        Invalidate();

                        ChangeDirty(DirtyState.Strong);
                        if (!RunMgr.IsEditingCode)
                        {
                            RunMgr.StopSimulation(true);
                            MainForm.Form.UpdateIde();
                        }
                        return;
                    }
                }
            }
        }

        public PASSFAIL OpenPropertiesDialog(bool isSkipCopy)
        {
            PASSFAIL rv = PASSFAIL.FAIL;

            int selectedStateCnt;
            int selectedTransitionCnt;
            int selectedLoopBackCnt;
            GetSelectedCounts(out selectedStateCnt, out selectedTransitionCnt, out selectedLoopBackCnt);
            // Acts only when exactly one item is counted. That item is either a state, tried
            // first, or the active transition. With isSkipCopy true the dialog is not opened and
            // only the result is returned.
            if (selectedStateCnt + selectedTransitionCnt == 1)
            {
                // Get the single selectedState, either Regular Transient or Main State
                StateGui primaryState;
                if (GetSelectedState(out primaryState) == PASSFAIL.PASS)
                {
                    if (isSkipCopy == false)
                    {
                        primaryState.OpenPropertiesDialog();
                    }
                    return (PASSFAIL.PASS);
                }
                else
                {
                    // Get the single selected Transistion if it exists
                    TransitionGui trans = GetActiveTransition();
                    // Reached when the single counted item is not a selectable state. The active
                    // transition may also come from the primary and secondary state pair.
                    if (trans != null)
                    {
                        if (isSkipCopy == false)
                        {
                            trans.OpenPropertiesDialog();
                        }
                        return (PASSFAIL.PASS);
                    }
                }
            }
            
            return (rv);
        }

        public PASSFAIL CopyTransitionOrStateText(bool isSkipCopy)
        {
            PASSFAIL rv = PASSFAIL.FAIL;

            int selectedStateCnt;
            int selectedTransitionCnt;
            int selectedLoopBackCnt;
            GetSelectedCounts(out selectedStateCnt, out selectedTransitionCnt, out selectedLoopBackCnt);
            // The same single-item rule as OpenPropertiesDialog. The state's or transition's box
            // text goes to the clipboard as Unicode text. The result is PASS only for a non-empty
            // string.
            if (selectedStateCnt + selectedTransitionCnt == 1)
            {
                string transitionStateStr = null;

                StateGui primaryState;
                if (GetSelectedState(out primaryState) == PASSFAIL.PASS)
                {
                    transitionStateStr = primaryState._textBox.Text;
                }
                else
                {
                    // Get the single selected Transistion if it exists
                    TransitionGui trans = GetActiveTransition();
                    if (trans != null)
                    {
                        transitionStateStr = trans._textBox.Text;
                    }
                }

                rv = AshUtil.IsValidStr(transitionStateStr) ? PASSFAIL.PASS : PASSFAIL.FAIL;

                if (isSkipCopy == false)
                {
                    if (transitionStateStr == null)
                    {
                        Gasket.Bug("Unable to find textbox on state machine copy text operation?");
                    }
                    else
                    {
                        // The clipboard is cleared before the new data object is placed on it.
                        DataObject data = new DataObject();
                        data.SetText(transitionStateStr, TextDataFormat.UnicodeText);
                        Clipboard.Clear();
                        Clipboard.SetDataObject(data);
                    }
                }
            }

            return rv;
        }

        public void ChangeAllTransitionDestinations(State from, State to)
        {
            // Redirects both the drawn transitions and the slot destinations of every state from
            // one state to another. Nothing else in the list is changed.
            foreach (State state in _sm._stateList)
            {
                foreach (TransitionGui transition in ((StateGui)state)._transitionList)
                {
                    if (transition._dstState == from)
                    {
                        transition._dstState = to;
                    }
                }
                for (int dd = 0; dd < state._transDest.Count; dd++)
                {
                    if (state._transDest[dd] == from)
                    {
                        state._transDest[dd] = to;
                    }
                }
            }
        }

        public PASSFAIL AlignAll(bool isAlignVertical, bool isSkipAlign)
        {
            PASSFAIL rv = PASSFAIL.FAIL;

            List<StateGui> states = new List<StateGui>();
            List<TransitionGui> transitions = new List<TransitionGui>();

            // Only secondary-flagged items are aligned. Their centres are summed so that an
            // average can be taken.
            int sumX = 0;
            int sumY = 0;
            foreach (StateGui state in _sm._stateList)
            {
                if (state.AlsoSelected)
                {
                    states.Add(state);
                    sumX += state.GetAbsoluteCenter().X;
                    sumY += state.GetAbsoluteCenter().Y;
                }
                foreach (TransitionGui trans in state._transitionList)
                {
                    if (trans.AlsoSelected)
                    {
                        transitions.Add(trans);
                        sumX += trans.GetAbsoluteCenter().X;
                        sumY += trans.GetAbsoluteCenter().Y;
                    }
                }
            }

            // At least two items are needed, otherwise FAIL.
            int cnt = states.Count + transitions.Count;
            if (cnt >= 2)
            {
                // Integer average. Example: centres (100,50) and (201,80) → (150,65). A primary
                // state's centre, or failing that the selected transition's centre, replaces the
                // average as the target.
                Point center = new Point(sumX / cnt, sumY / cnt);
                TransitionGui transgui = GetSelectedTransition();
                StateGui stateGui;
                if (GetSelectedState(out stateGui) == PASSFAIL.PASS)
                {
                    center = stateGui.GetAbsoluteCenter();
                }
                else if (transgui != null)
                {
                    center = transgui.GetAbsoluteCenter();
                }

                if (isSkipAlign == false)
                {
                    int xx = center.X;
                    int yy = center.Y;
                    foreach (StateGui state in states)
                    {
                        int vertSlideX = xx - state._textBox.AbsoluteAnchorPoint.X;
                        int horzSlideY = yy - state._textBox.AbsoluteAnchorPoint.Y;
                        // Vertical alignment shifts only X, putting the items in one column.
                        // Horizontal alignment shifts only Y. Example: target X 150 and anchor X
                        // 100 → slide (50,0).
                        vertSlideX = isAlignVertical ? vertSlideX : 0;
                        horzSlideY = isAlignVertical ? 0 : horzSlideY;

                        Point slide = new Point(vertSlideX, horzSlideY);
                        state._textBox.MoveAbsoluteCenter(slide);
                        if (state._asynchEntryTextBox != null)
                        {
                            state._asynchEntryTextBox.MoveAbsoluteCenter(slide);
                        }
                    }

                    foreach (TransitionGui trans in transitions)
                    {
                        int vertSlideX = xx - trans._textBox.AbsoluteAnchorPoint.X;
                        int horzSlideY = yy - trans._textBox.AbsoluteAnchorPoint.Y;
                        vertSlideX = isAlignVertical ? vertSlideX : 0;
                        horzSlideY = isAlignVertical ? 0 : horzSlideY;
                        Point slide = new Point(vertSlideX, horzSlideY);
                        trans._textBox.MoveAbsoluteCenter(slide);
                    }

                    _tabPage.Invalidate();
                    // Only positions changed, so the page is marked weakly dirty and the
                    // simulation is left running, unlike structural edits.
                    ChangeDirty(DirtyState.Weak);
                }
                rv = PASSFAIL.PASS;
            }

            return (rv);
        }

        public TransitionGui GetSelectedTransition()
        {
            // Returns a primary transition; if several exist, the last one in list order wins.
            // With no primary, it returns the secondary transition only when it is the only
            // flagged transition. Otherwise it returns null.
            TransitionGui selectedTransition = null;
            TransitionGui alsoSelectedTransition = null;
            int alsoSelectedTransitions = 0;
            foreach (StateGui curState in _sm._stateList)
            {
                foreach (TransitionGui trans in curState._transitionList)
                {
                    if (trans.Selected)
                    {
                        selectedTransition = trans;
                        alsoSelectedTransitions++;
                    }
                    else if (trans.AlsoSelected)
                    {
                        alsoSelectedTransition = trans;
                        alsoSelectedTransitions++;
                    }
                }
            }
            if (selectedTransition == null && alsoSelectedTransition != null &&
                alsoSelectedTransitions == 1)
            {
                selectedTransition = alsoSelectedTransition;
            }

            return (selectedTransition);
        }
        public bool IsAnyTransitionSelected()
        {
            foreach (StateGui curState in _sm._stateList)
            {
                foreach (TransitionGui trans in curState._transitionList)
                {
                    if (trans.Selected || trans.AlsoSelected)
                    {
                        return (true);
                    }
                }
            }
            return (false);
        }
        public bool IsAnyStateSelected()
        {
            foreach (StateGui curState in _sm._stateList)
            {
                if (curState.Selected || curState.AlsoSelected)
                {
                    return (true);
                }
            }
            return (false);
        }

        public TransitionGui GetActiveTransition()
        {
            // Falls back to the transition that runs from the secondary state to the primary
            // state, the direction AddTransitionBetweenStates creates.
            TransitionGui selTransition = GetSelectedTransition();
            if (selTransition != null)
            {
                return (selTransition);
            }

            StateGui selState, alsoSelState;
            if (GetActiveStates(out selState, out alsoSelState) != PASSFAIL.PASS)
            {
                return (null);
            }

            // Returns the first matching transition in the secondary state's list, or null if that
            // state has no link to the primary.
            foreach (StateGui s in _sm._stateList)
            {
                if (s == alsoSelState)
                {
                    foreach (TransitionGui trans in s._transitionList)
                    {
                        if (trans._dstState == selState)
                        {
                            return (trans);
                        }
                    }
                }
            }

            return (null);
        }

        //
        // General
        //
        public void DeleteStateConditional(string condName)
        {
            // Drops the conditional from the model's name list first. Then every state that used
            // it removes it and has its transition destinations reset and re-synchronised, and the
            // page is marked dirty.
            Conditional cond = _sm.GetConditionalFromName(condName);
            _sm._stateConditionals.Remove(condName);

            foreach (StateGui state in _sm._stateList)
            {
                if (state._conditionals.Contains(cond))
                {
                    state._conditionals.Remove(cond);
                    state.ResetTransitionDestinations();
                    state.SynchTransitions();
                }
            }

            ChangeDirty(DirtyState.Strong);
            if (!RunMgr.IsEditingCode)
            {
                RunMgr.StopSimulation(true);
                MainForm.Form.UpdateIde();
            }
        }

        //
        // Drawing
        //

        private Pen stateSelectedOutline = new Pen(Lookup.Color_SM_Win_SelectedStateBkgnd, 5);
        /// <summary>
        /// These pens and brushes are shared by every draw call. Drawing code that changes
        /// DashStyle or Width restores the value afterwards, so the change does not leak into the
        /// next item.
        /// </summary>
        private Pen stateAlsoSelectedOutline = new Pen(Lookup.Color_SM_Win_SelectedStateBkgnd, 3);
        private Pen stateDefaultOutline = new Pen(Lookup.Color_SM_Win_DefaultLine, 4);
        private Pen _transitionActiveLine = new Pen(Lookup.Color_SM_Win_ActiveLine, 3);
        private Pen _transitionSelectedLine = new Pen(Lookup.Color_SM_Win_SelectedLine, 5);
        private Pen _transitionAlsoSelectedLine = new Pen(Lookup.Color_SM_Win_SelectedLine, 3);
        private Pen _transitionDefaultLine = new Pen(Lookup.Color_SM_Win_DefaultLine, 2);

        /// <summary>
        /// Fill colours for state shapes: primary, secondary, simulator-active and default.
        /// </summary>
        private SolidBrush _stateSelectedBrush = new SolidBrush(Lookup.Color_SM_Win_SelectedStateBkgnd);
        private SolidBrush _stateAlsoSelectedBrush = new SolidBrush(Lookup.Color_SM_Win_AlsoSelectedStateBkgnd);
        private SolidBrush _stateActiveBrush = new SolidBrush(Lookup.Color_SM_Win_ActiveStateBkgnd);
        private SolidBrush _stateDefaultBrush = new SolidBrush(Lookup.Color_SM_Win_DefaultStateBkgnd);

        /// <summary>
        /// Arrow-head fills. A secondary selection uses the same brush as a primary one.
        /// </summary>
        private SolidBrush _transitionArrowActive = new SolidBrush(Lookup.Color_SM_Win_ActiveLine);
        private SolidBrush _transitionArrowSelected = new SolidBrush(Lookup.Color_SM_Win_SelectedLine);
        private SolidBrush _transitionArrowDefault = new SolidBrush(Lookup.Color_SM_Win_DefaultLine);
        private Brush _activeRegionBrush = new SolidBrush(Lookup.Color_SM_Win_ActiveRegion);

        Rectangle MakeStateRectangle(TextBox tb)
        {
            // The box's size is scaled by 1.414 plus 1 and centred on the box. Example: a 100×20
            // box at (10,10) has centre (60,20) and sizes 142.4×29.28, which gives Rectangle(-11,
            // 5, 142, 29) after truncation.
            double oRadiusX = (((double)(tb.Width)) * 1.414) + 1;
            double oRadiusY = (((double)(tb.Height)) * 1.414) + 1;
            Point tbCenter = new Point(tb.Location.X + (tb.Width / 2), tb.Location.Y + (tb.Height / 2));
            int width = (int)(oRadiusX);
            int height = (int)(oRadiusY);
            int left = (int)((((double)tbCenter.X) - (oRadiusX/2)));
            int top = (int)((((double)tbCenter.Y) - (oRadiusY/2)));
            return (new Rectangle(left, top, width, height));
        }

        // Rectangle that surrounds the state.
        private void DrawStateCircle(Graphics g, StateGui s, bool isSelected, bool isAlsoSelected, bool isThread, bool isErrorHandler, bool isActive)
        {
            bool isConnectedToGrid = !RunMgr.IsEditingCode;
            // While code is not being edited, the outline pen comes from the waveform window by
            // state index, so each state keeps its waveform colour. That pen's width is doubled,
            // or tripled for the active state, and restored at the end.
            Pen pen = isConnectedToGrid ?
                WaveformWindow.GetVariableEnumPen(_sm.GetStateIndex(s)) :
                isSelected ? stateSelectedOutline :
                isAlsoSelected ? stateAlsoSelectedOutline :
                stateDefaultOutline;
            float origWidth = -1;
            if (isConnectedToGrid)
            {
                origWidth = pen.Width;
                float factor = isActive ? 3 : 2;
                pen.Width = pen.Width * factor;
            }

            // The active fill is used only in the same mode. Otherwise the fill follows the
            // primary flag, then the secondary flag, then the default.
            SolidBrush brush = (isActive && isConnectedToGrid) ? _stateActiveBrush :
                isSelected ? _stateSelectedBrush :
                isAlsoSelected ? _stateAlsoSelectedBrush :
                _stateDefaultBrush;
            
            Rectangle rect = MakeStateRectangle(s._textBox);
            // Shape by kind: threads are rectangles, error handlers are hexagons, and all other
            // states are ellipses.
            if (isThread)
            {
                g.DrawRectangle(pen, rect);
                g.FillRectangle(brush, rect);
            }
            else if (isErrorHandler)
            {
                // Example: rect left 0, top 0, right 140, bottom 30 gives the hexagon (0,15),
                // (15,0), (125,0), (140,15), (125,30), (15,30), with its sides inset by half the
                // height.
                Point[] ErrorHandlerShape = new Point[6];
                ErrorHandlerShape[0] = new Point(rect.Left, (rect.Top + rect.Bottom) / 2);
                ErrorHandlerShape[1] = new Point(rect.Left + (rect.Bottom - rect.Top) / 2, rect.Top);
                ErrorHandlerShape[2] = new Point(rect.Right - (rect.Bottom - rect.Top) / 2, rect.Top);
                ErrorHandlerShape[3] = new Point(rect.Right, (rect.Top + rect.Bottom) / 2);
                ErrorHandlerShape[4] = new Point(rect.Right - (rect.Bottom - rect.Top) / 2, rect.Bottom);
                ErrorHandlerShape[5] = new Point(rect.Left + (rect.Bottom - rect.Top) / 2, rect.Bottom);
                g.DrawPolygon(pen, ErrorHandlerShape);
                g.FillPolygon(brush, ErrorHandlerShape);
            }
            else
            {
                g.DrawEllipse(pen, rect);
                g.FillEllipse(brush, rect);
            }

            if (origWidth > 0)
            {
                pen.Width = origWidth;
            }
        }

        // The algorithm here is just to extend a line such that the end point
        // hits the edge of the destination shape.  The destination shape here
        // is a textbox.  Unfortunately, graphic functions do not define
        // intersection algorithms.  In this situation, a textbox is being
        // used.  Note, it would probabaly be easier to fixup the placement
        // of textbox, such that the 'upper-left' corner of the each textbox
        // is a virtual 'end-point' for the line, rather than the middle of
        // the box, however, the the anchorpoint was allocated in the middle
        // prior to implementation of drawing arrows, and now it's a visual
        // appearance decision.
        // There was an alternate implementation of this function.  In the
        // alternate implementation, the algorithm iterated X and Y directions
        // by 2 and created 4 quadrants.  Each quadrant was tested to see if
        // it contained the intersection.  When the quadrant(s) were determined
        // the algorithm iterated the line by 1.  When new quadrants were determined
        // the the line was iterated by 2 and the process was repeated.  This
        // was fast (in the iteration of at most 10 iterations).  This function, however
        // is simpler.
        private Point[] BuildArrowHead( Point from, Point to, TextBox toBox )
        {
            // The direction runs from the line's start to the destination box centre. The tip is
            // where that line meets an ellipse around the box, found by BinarySearch. The two back
            // corners lie 25 degrees either side of the reversed direction, one arrow length
            // behind the tip. The returned order is tip, then the plus-25-degree corner, then the
            // minus-25-degree corner.
            int deltaY = to.Y - from.Y;
            int deltaX = to.X - from.X;

            double thetaDegree = (Math.Atan2(deltaY, deltaX) * 180) / Math.PI;

            // Find a theoretical point where the line intersects that square.
            // These ought to be the measures of where the middle of
            // A box is, so the Width and Height ought to be halved.
            double rectHalfWidth = 1.414 * toBox.Width / 2;
            // These half axes match MakeStateRectangle, so the tip lands on the outline of the
            // drawn state shape.
            double rectHalfHeight = 1.414 * toBox.Height / 2;
            Point mid = new Point(toBox.Location.X + toBox.Width/2, toBox.Location.Y + (toBox.Height / 2));
            Point intersect = BinarySearch(from, to, mid, rectHalfWidth, rectHalfHeight);


            // Modified for Zoom.
            // 30 was chosen because it looks pleasing.  If it changes maybe
            // we ought to do a somewhat a better job of keeping it in view.
            int ArrowHeadLength = (int)(30.0f * ZoomFactor);

            // TAIL
            int ArrowHeadAngle = 25;
            // Example: a left-to-right line (theta 0) with length 30 gives offsets 27 and -12
            // after truncation, so this corner is at (tip.X-27, tip.Y+12). The other corner is at
            // (tip.X-27, tip.Y-12).
            double tailTheta = thetaDegree - ArrowHeadAngle;
            int tailStartX = (int)(ArrowHeadLength * Math.Cos(tailTheta * Math.PI / 180));
            int tailStartY = (int)(ArrowHeadLength * Math.Sin(tailTheta * Math.PI / 180));
            Point tailStart = new Point(intersect.X - tailStartX, intersect.Y - tailStartY);

            // HEAD
            double HeadTheta = thetaDegree + ArrowHeadAngle;
            int HeadStartX = (int)(ArrowHeadLength * Math.Cos(HeadTheta * Math.PI / 180));
            int HeadStartY = (int)(ArrowHeadLength * Math.Sin(HeadTheta * Math.PI / 180));
            Point HeadStart = new Point(intersect.X - HeadStartX, intersect.Y - HeadStartY);

            return new Point[] { intersect, HeadStart, tailStart };
        }

        private void ConnectStateBoxes(Graphics g, TextBox fromBox, TextBox toBox, TextBox transBox,
            bool isSelected, bool isAlsoSelected, bool isLastExecuted, bool makeDashed)
        {
            // All three points are box centres, computed from each box's location and size.
            Point from = new Point(fromBox.Location.X + (fromBox.Width / 2), fromBox.Location.Y + (fromBox.Height / 2));
            Point to = new Point(toBox.Location.X + (toBox.Width / 2), toBox.Location.Y + (toBox.Height / 2));
            Point trans = new Point(transBox.Location.X + (transBox.Width / 2), transBox.Location.Y + (transBox.Height / 2));

            // Just Transition To State
            Point[] arrowPoint = BuildArrowHead(trans, to, toBox);

            Pen pen;
            SolidBrush brush;
            GetArrowBrushAndPen(isLastExecuted, isSelected, isAlsoSelected, out pen, out brush);

            // The curve ends at the midpoint between the two back corners of the arrow head, not
            // at the tip. The filled triangle then finishes the line.
            Point TIP = arrowPoint[2];
            Point MID = arrowPoint[1];
            Point mid = new Point((MID.X + TIP.X) / 2, (MID.Y + TIP.Y) / 2);


            // A cardinal curve with tension 0.5 through source centre, transition box centre and
            // arrow base, so the line bends through its label box.
            Point[] points = new Point[3];
            points[0] = from;
            points[1] = trans; // Center of Transition
            points[2] = mid;
            if(makeDashed)
            {
                pen.DashStyle = DashStyle.Dash;
            }
            g.DrawCurve(pen, points, 0.5F);
            if (makeDashed)
            {
                // The shared pen is put back to solid so later lines are not dashed.
                pen.DashStyle = DashStyle.Solid;
            }
            g.FillPolygon(brush, arrowPoint);
        }

        private void GetArrowBrushAndPen(bool isLastExecuted, bool isSelected, bool isAlsoSelected,
            out Pen pen, out SolidBrush brush)
        {
            // Priority: last executed, then primary, then secondary, then default.
            pen = isLastExecuted ? _transitionActiveLine :
                isSelected ? _transitionSelectedLine :
                isAlsoSelected ? _transitionAlsoSelectedLine :
                _transitionDefaultLine;

            // Arrow heads have three colours only: active, any selection, or default.
            brush = isLastExecuted ? _transitionArrowActive :
                isSelected | isAlsoSelected ? _transitionArrowSelected :
                _transitionArrowDefault;
        }

        private void ConnectStateLoopback(Graphics g, TextBox s, TextBox t,
            bool isSelected, bool isAlsoSelected, bool isLastExecuted, bool makeDashed)
        {
            // Only Works if Transision width is less than start width
            Point center = new Point(s.Location.X + (s.Width / 2), s.Location.Y + (s.Height / 2));

            Point loopbackSide;
            // The loop attaches below a transition box whose top is above the state centre, and
            // above a box whose top lies more than the state's height below that centre. Otherwise
            // it attaches at the box centre. The 3-pixel gap keeps the curve off the box edge.
            if (t.Location.Y < center.Y) // Arrow Towards Top
            {
                loopbackSide = new Point(t.Location.X + (t.Width/2), t.Location.Y + t.Height + 3);
            }
            else if (t.Location.Y > (center.Y + s.Height)) //  Arrow Towards Bottom
            {
                loopbackSide = new Point(t.Location.X + (t.Width / 2), t.Location.Y - 3);
            }
            else // Arrows to the Side
            {
                loopbackSide = new Point(t.Location.X + (t.Width / 2), t.Location.Y + (t.Height / 2));
            }

            // Start Semi-Circle a little before center
            int offsetProspectiveStartX = (loopbackSide.X - center.X) / 2;
            // The loop starts from the state centre moved halfway toward the attach point, but by
            // no more than two fifths of the box width. Example: width 100 and half-distance 70 →
            // clamped to 40.
            if (offsetProspectiveStartX < -(2 * s.Width / 5))
            {
                offsetProspectiveStartX = (-2 * (s.Width / 5));
            }
            if (offsetProspectiveStartX > ((2 * s.Width / 5)))
            {
                offsetProspectiveStartX = ((2 * s.Width / 5));
            }

            // Start Semi-Circle a little before center
            int offsetProspectiveStartY = (loopbackSide.Y - center.Y) / 2;
            if (offsetProspectiveStartY < -(2 * s.Height / 5))
            {
                offsetProspectiveStartY = (-2 * (s.Height / 5));
            }
            if (offsetProspectiveStartY > ((2 * s.Height / 5)))
            {
                offsetProspectiveStartY = ((2 * s.Height / 5));
            }
            // The same clamp was applied in Y using the box height before the centre is moved.
            center.X += offsetProspectiveStartX;
            center.Y += offsetProspectiveStartY;

            // Create a small radius around it to connect the points to
            Point oCenter = new Point((center.X + loopbackSide.X) / 2, (center.Y + loopbackSide.Y) / 2);
            // The circle is centred midway between the start point and the attach point, so its
            // radius is half their distance and it passes through the start point.
            int deltaY = center.Y - oCenter.Y;
            int deltaX = center.X - oCenter.X;
            double htypot = (double)Math.Sqrt(deltaX * deltaX + (double)deltaY * deltaY); // Radius
            double theta = (double)Math.Atan2(deltaY, deltaX); // Radians

            const int loops = 12; // plus one last point
            // Thirteen slots: twelve points 30 degrees apart around the circle, beginning at the
            // start point, and a copy of the first point to close the loop.
            Point[] points = new Point[loops + 1];

            for (int i = 0; i < loops; ++i)
            {
                int roundX = (int)(Math.Cos(theta) * htypot);
                int roundY = (int)(Math.Sin(theta) * htypot);

                Point roundP = new Point(roundX + oCenter.X, roundY + oCenter.Y);
                points[i] = roundP;
                theta += .5235987755982988; // Math.PI/6; // Separate it into 12 parts instead of 6, so it is more round.
            }
            points[loops] = points[0]; // Close the loop

            // Now trim it, so the sections that are covered by the box doesn't get displayed
            Rectangle tRect = MakeStateRectangle(s);
            // Points inside the state rectangle are trimmed from both ends. startPoint moves
            // forward while the next point is covered, and endPoint moves back while the previous
            // point is covered. If every point is covered, the whole loop is drawn.
            int startPoint = 0;
            int endPoint = loops;
            for (; startPoint < loops; startPoint++)
            {
                if (!tRect.Contains(points[startPoint + 1]))
                    break;
            }
            if (startPoint == loops) { startPoint = 0; }
            for (; endPoint > 0; endPoint--)
            {
                if (!tRect.Contains(points[endPoint - 1]))
                    break;
            }
            if (endPoint == 0) { endPoint = loops; }

            Pen pen;
            SolidBrush brush;
            GetArrowBrushAndPen(isLastExecuted, isSelected, isAlsoSelected, out pen, out brush);

            if(makeDashed)
            {
                pen.DashStyle = DashStyle.Dash;
            }
            // Draws endPoint - startPoint segments beginning at startPoint.
            g.DrawCurve(pen, points, startPoint, endPoint - startPoint, 0.5F);
            if (makeDashed)
            {
                pen.DashStyle = DashStyle.Solid;
            }

            // Arrow Head on the Rounded Off Point to line up with the direction of the Curve for longitudinal direction
            Point[] transPoints = BuildArrowHead(points[endPoint - 1], points[endPoint], s);
            // The arrow direction comes from the last drawn segment, and the tip sits on the state
            // outline.
            g.FillPolygon(brush, transPoints);
        }

        private Point BinarySearch(Point farEnd, Point nearEnd, Point center, double halfWidth, double halfHeight)
        {
            // Bisects the fraction t along the segment from nearEnd (t=0) to farEnd (t=1) for 20
            // rounds. A point inside the ellipse x²/a² + y²/b² ≤ 1 moves the lower bound up, and a
            // point outside moves the upper bound down. With nearEnd inside and farEnd outside,
            // this converges on the edge to within 1/2^20 of the segment.
            halfWidth = Math.Abs(halfWidth);
            halfHeight = Math.Abs(halfHeight);
            double base1 = 0.5;
            double base2 = 0;
            double base3 = 1;
            double dX = 0;
            double dY = 0;
            for (int i = 0; i < 20; ++i)
            {
                // If both ends lie inside, t climbs toward 1 and the result approaches farEnd. If
                // both lie outside, the result approaches nearEnd.
                base1 = (base2 + base3) / 2;
                dX = (farEnd.X - nearEnd.X) * base1;
                dY = (farEnd.Y - nearEnd.Y) * base1;

                double dxx = (nearEnd.X + dX - center.X);
                double dyy = (nearEnd.Y + dY - center.Y);

                // Know this returns some value, so start as close to end as
                // possible.
                if (((dxx * dxx) / (halfWidth * halfWidth)) + ((dyy * dyy) / (halfHeight * halfHeight)) > 1)
                {
                    base3 = base1;
                }
                else
                {
                    base2 = base1;
                }
            }

            // Returns the last probed point, truncated to integers.
            return (new Point((int)(nearEnd.X + dX), (int)(nearEnd.Y + dY)));
        }

        // Save

        public void SaveAs(FileName fileName)
        {
            // Only the stored path changes. The file is written by the next Save.
            _fileName.Open(fileName.Read());
        }
        // Called when asked to save the file by File manager class.
        public override bool IsSaveAble()
        {
            return true;
        }
        public override PASSFAIL Save()
        {
            // Writes the whole state list to the stored path. Only success marks the page clean; a
            // failure reports a bug and leaves it dirty.
            PASSFAIL rv = SaveToFile(_fileName, _sm._stateList);
            if (PASSFAIL.PASS == rv)
            {
                ChangeDirty(DirtyState.Clean);
                return (rv);
            }
            else
            {
                Gasket.Bug("Unable to save the state machine for unknown reasons");
                return (rv);
            }
        }
        public void RestoreFromFile(FileName fileName)
        {
            _fileName.Open(fileName.Read());
            // Painting is suppressed while the model rebuilds its states through AddState and
            // AddTransition.
            _loadingStateMachine = true;
            _sm.RestoreFromFile(fileName);
            _loadingStateMachine = false;

            // A separate list holding every loaded state is built and handed to each state's
            // ConvertTransitionDestination.
            List<State> states = new List<State>();
            foreach (State state in _sm._stateList)
            {
                states.Add(state);
            }
            foreach (State state in _sm._stateList)
            {
                state.ConvertTransitionDestination(states);
            }
        }
        public PASSFAIL SaveToFile(FileName fileName, List<State> states)
        {
            // Writes the diagram as indented UTF-8 XML under a root "scxml" element with a version
            // attribute. ETpuSM machines write machine settings followed by one element per state,
            // holding its events, conditionals and grouped transitions. Spd816SM machines write
            // conditionals and then states, each with every transition. Any exception gives FAIL
            // and shows the error message with the file path.
            PASSFAIL rv = PASSFAIL.PASS;
            try
            {

                // FileInfo turns the stored name into a full path before the file is opened for
                // writing.
                XmlTextWriter XmlWriter = new XmlTextWriter(new FileInfo(fileName.Read()).FullName, Encoding.UTF8);
                XmlWriter.Formatting = Formatting.Indented;

                // The XML declaration is written with standalone set to "no".
                XmlWriter.WriteStartDocument(false);
                XmlWriter.WriteStartElement("scxml");
                XmlWriter.WriteAttributeString("xmlns", "http://www.w3.org/2005/07/scxml");
                XmlWriter.WriteAttributeString("version", "1.0");

                // Only ETpuSM and Spd816SM add content. Any other type yields just the empty root
                // element.
                switch (_sm.SmType)
                {
                    case StateMachine.StateMachineType.ETpuSM:
                        // Write Conditionals
                        foreach (string condition in _sm._stateConditionals)
                        {
                            XmlWriter.WriteStartElement("state_conditional");
                            XmlWriter.WriteAttributeString("id", condition);
                            XmlWriter.WriteEndElement();
                        }

                        // Write Global Match
                        XmlWriter.WriteStartElement("match");
                        // The global match flag is stored as "enabled" or "disabled".
                        if (_sm._globalMatchEnable)
                        {
                            XmlWriter.WriteAttributeString("id", "enabled");
                        }
                        else
                        {
                            XmlWriter.WriteAttributeString("id", "disabled");
                        }
                        XmlWriter.WriteEndElement();

                        // Write ETPD Setting
                        XmlWriter.WriteStartElement("etpd");
                        // Anything other than Input is written as "output".
                        if (_sm._etpdSetting == StateMachine.ETPDSetting.Input)
                        {
                            XmlWriter.WriteAttributeString("id", "input");
                        }
                        else
                        {
                            XmlWriter.WriteAttributeString("id", "output");
                        }
                        XmlWriter.WriteEndElement();

                        // Write CFSR Setting
                        XmlWriter.WriteStartElement("cfsr");
                        // The function number is written as its ToString text.
                        XmlWriter.WriteAttributeString("id", _sm._funcNumSetting.ToString());
                        XmlWriter.WriteEndElement();


                        // Write States
                        foreach (StateGui s in states)
                        {
                            // The element name carries the state kind: thread, then error, then
                            // plain state. A state that is both a thread and an error handler is
                            // written as a thread.
                            if (s.IsThread)
                            {
                                XmlWriter.WriteStartElement("thread");

                            }
                            else if (s.IsErrorHandler)
                            {
                                XmlWriter.WriteStartElement("error");
                            }
                            else
                            {
                                XmlWriter.WriteStartElement("state");
                            }
                            // The id comes from the box text, which StateTextChanged keeps equal
                            // to _name. WriteAnchor adds the box's position.
                            XmlWriter.WriteAttributeString("id", s._textBox.Text);
                            s._textBox.WriteAnchor(XmlWriter);
                            if (s._comment != "")
                            {
                                XmlWriter.WriteAttributeString("note", s._comment);
                            }

                            // Write Thread Variant State Transition
                            if (s.IsThread)
                            {
                                // Only thread states carry their own match flag.
                                XmlWriter.WriteStartElement("match");
                                if (s._matchEnable)
                                {
                                    XmlWriter.WriteAttributeString("id", "enabled");
                                }
                                else
                                {
                                    XmlWriter.WriteAttributeString("id", "disabled");
                                }
                                XmlWriter.WriteEndElement();
                            }

                            // Write Asynchronous Event
                            foreach (Conditional asynch in s._asynchronousEvents)
                            {
                                // Asynchronous events and conditionals both go by name. An alias,
                                // indexed by the conditional's integer value, is written only when
                                // it is neither null nor empty.
                                XmlWriter.WriteStartElement("asynch_event");
                                XmlWriter.WriteAttributeString("id", _sm.GetNameFromConditional(asynch));
                                if (s._condAliases[(int)asynch] != null && s._condAliases[(int)asynch] != "")
                                {
                                    XmlWriter.WriteAttributeString("alias", s._condAliases[(int)asynch]);
                                }
                                XmlWriter.WriteEndElement();
                            }

                            // Write Conditionals
                            foreach (Conditional asynch in s._conditionals)
                            {
                                XmlWriter.WriteStartElement("conditional");
                                XmlWriter.WriteAttributeString("id", _sm.GetNameFromConditional(asynch));
                                if (s._condAliases[(int)asynch] != null && s._condAliases[(int)asynch] != "")
                                {
                                    XmlWriter.WriteAttributeString("alias", s._condAliases[(int)asynch]);
                                }
                                XmlWriter.WriteEndElement();
                            }


                            // Write Transitions

                            // Get all State destinations (no repeats)
                            List<State> tStates = new List<State>();
                            // Each destination appears once here. The slots that lead to it are
                            // then collected into one transition element.
                            s.GetTransitionStateList(tStates);

                            // Get the unique matchCount
                            int matchCount = s.GetUniqueTransitionConditionCount();

                            // Foreach destination, find the matches with it, and write as 1 transistion
                            foreach (State dst in tStates)
                            {
                                // Example: four slots where 0 and 2 go to B and 1 and 3 go to C →
                                // B gets slot "0,2" and C gets "1,3".
                                String pattern = "";
                                for (int j = 0; j < matchCount; j++)
                                {
                                    // This compares memory address, not actual value
                                    if (dst == s.GetTransitionDestination(j))
                                    {
                                        if (pattern == "")
                                        {
                                            pattern += j.ToString();
                                        }
                                        else
                                        {
                                            pattern += "," + j.ToString();
                                        }
                                    }
                                }
                                // The invalid handler and error handlers have no transition box,
                                // so fixed coordinates of 0 are written instead of an anchor.
                                if (dst == _sm._invalidHandlerState || dst._isErrorHandler)
                                {
                                    XmlWriter.WriteStartElement("transition");
                                    XmlWriter.WriteAttributeString("slot", pattern);
                                    XmlWriter.WriteAttributeString("target", dst._name);
                                    XmlWriter.WriteAttributeString("x", "0");
                                    XmlWriter.WriteAttributeString("y", "0");
                                    XmlWriter.WriteEndElement();
                                }
                                else
                                {
                                    // Other destinations use the GUI transition for that
                                    // destination, which supplies its note and box anchor.
                                    TransitionGui tg = s.GetTransitionFromDest((StateGui)dst);
                                    XmlWriter.WriteStartElement("transition");
                                    if (tg._comment != "")
                                    {
                                        XmlWriter.WriteAttributeString("note", tg._comment);
                                    }
                                    XmlWriter.WriteAttributeString("slot", pattern);
                                    XmlWriter.WriteAttributeString("target", dst._name);
                                    tg._textBox.WriteAnchor(XmlWriter);
                                    XmlWriter.WriteEndElement();
                                }
                            }

                            XmlWriter.WriteEndElement();
                        }
                        break;
                    // Spd816SM writes every transition separately, so several transitions to the
                    // same target survive a save and reload.
                    case StateMachine.StateMachineType.Spd816SM:
                        // Write Conditionals
                        foreach (string condition in _sm._stateConditionals)
                        {
                            XmlWriter.WriteStartElement("state_conditional");
                            XmlWriter.WriteAttributeString("id", condition);
                            XmlWriter.WriteEndElement();
                        }

                        foreach (StateGui r in states)
                        {
                            XmlWriter.WriteStartElement("state");
                            XmlWriter.WriteAttributeString("id", r._textBox.Text);
                            r._textBox.WriteAnchor(XmlWriter);
                            if (r._comment != "")
                            {
                                XmlWriter.WriteAttributeString("note", r._comment);
                            }
                            foreach (TransitionGui t in r._transitionList)
                            {
                                XmlWriter.WriteStartElement("transition");
                                if (t._comment != "")
                                {
                                    XmlWriter.WriteAttributeString("note", t._comment);
                                }
                                XmlWriter.WriteAttributeString("target",t.DstState._name);
                                // The condition is stored as the text of the transition's master
                                // conditional.
                                XmlWriter.WriteAttributeString("condition", t.MasterConditional.ToString());
                                t._textBox.WriteAnchor(XmlWriter);
                                XmlWriter.WriteEndElement();
                            }

                            XmlWriter.WriteEndElement();

                        }

                        break;
                }
                // Closes the root element. The writer is then closed, which finishes the file.
                XmlWriter.WriteEndElement();
                XmlWriter.Close();
            }
            catch (Exception e)
            {
                // Any failure while writing ends here and turns the result into FAIL.
                rv = PASSFAIL.FAIL;
                Gasket.Error("Error Writing State Machine XML File" +
                    Environment.NewLine +
                    e.Message +
                    Environment.NewLine +
                    Environment.NewLine + "    " + _fileName.Read());
            }

            return (rv);
        }
    }
}

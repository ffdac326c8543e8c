/*
 * Adds the canvas representation to a state. This is a draggable text box for the state name, an
 * optional asynchronous-entry box, and one drawn transition per distinct destination. Each
 * transition is labelled from the jump table rows that lead there. SynchTransitions keeps the
 * drawn transitions in step with the table after destinations change, creating, relabelling or
 * disposing them. Double-clicking the state opens the properties dialog for the machine's type,
 * and a changed name or thread flag is pushed into the generated source file open in an editor
 * tab.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Diagnostics.CodeAnalysis;

namespace DevTool
{
    public class StateGui : State, IDisposable
    {
        public StateMachineGui _smg;
        public StateMachineTextBox _textBox;
        public StateMachineTextBox _asynchEntryTextBox;
        public ToolTip _stateToolTip = new ToolTip();
        public const int defaultWidth = 150;
        public const int defaultHeight = 30;
        public String _comment = "";
        private Boolean _isSelected;
        private Boolean _isAlsoSelected;

        /// <summary>
        /// Setting Selected sets both flags, while AlsoSelected can be set alone, so IsAnySelected
        /// is true for both a primary and a group selection.
        /// </summary>
        public Boolean Selected
        {
            get { return _isSelected; }
            set { 
                _isSelected = value;
                _isAlsoSelected = value;
            }
        }
        public Boolean AlsoSelected
        {
            get { return _isAlsoSelected; }
            set { _isAlsoSelected = value; }
        }
        
        public StateGui(StateMachineGui stateMachineGui, StateMachine sm, ZoomTabPage parent, String name, Point center, int i)
            : base(name, sm)
        {
            _smg = stateMachineGui;
            _textBox = new StateMachineTextBox(parent, name, center, Color.White);
            _textBox.TabStop = false;
            _textBox.DoubleClick += new EventHandler(State_Click);

            // Registers the box with ControlMover so it can be dragged on the page.
            Gui.ControlMover.Init(parent, _textBox, _smg);
            GetZoomTabPage().Invalidate();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _stateToolTip.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Falls back to ??? when reading the text box throws.
        /// </summary>
        public override String ToString()
        {
            try
            {
                return _textBox.Text;
            }
            catch
            {
                return "???";
            }
        }
        public ZoomTabPage GetZoomTabPage()
        {
            return (ZoomTabPage)(_textBox.Parent);
        }
        public Point GetAbsoluteCenter()
        {
            return _textBox.AbsoluteAnchorPoint;
        }
        /// <summary>
        /// The asynchronous entry point sits ASYNCH_CENTER_OFFSET above the state's center; for
        /// example, center (400, 300) gives (400, 200).
        /// </summary>
        public Point GetASynchCenter()
        {
            Point c = GetAbsoluteCenter();
            c.Y = c.Y - ASYNCH_CENTER_OFFSET;
            return c;
        }
        public Boolean IsAnySelected()
        {
            return _isSelected || _isAlsoSelected;
        }
        public Boolean IsAnyTransitionActive()
        {
            foreach (TransitionGui t in _transitionList)
                if (t.Selected == true)
                    return true;
            return false;
        }
        /// <summary>
        /// The point overlaps when x and y come back unchanged from AshUtil.MinMaxInt over the
        /// box's Location plus or minus defaultWidth and defaultHeight. Location is the top-left
        /// corner, so the range is centered on that corner rather than on the box.
        /// </summary>
        public Boolean IsOverlapping(int x, int y)
        {
            if (x != AshUtil.MinMaxInt(_textBox.Location.X - defaultWidth,
                                    x, 
                                    _textBox.Location.X + defaultWidth))
                return false;
            if (y != AshUtil.MinMaxInt(_textBox.Location.Y - defaultHeight,
                                    y,
                                    _textBox.Location.Y + defaultHeight))
                return false;
            return true;
        }
        /// <summary>
        /// Only a selected state moves. The dragged control is skipped because the drag already
        /// moved it, but its anchor is still recorded from its screen position. Transitions always
        /// get the call so they can move themselves.
        /// </summary>
        public void MoveExceptControl(int dx, int dy, Control draggedControl)
        {
            if (AlsoSelected == true)
            {
                if (_textBox != draggedControl)
                {
                    _textBox.Left += dx;
                    _textBox.Top += dy;
                }
                _textBox.ScreenToAnchor();
                // check for null to detect initial asynch entry position
                // that has yet to be initialized.
                if (_asynchEntryTextBox != null)
                {
                    if (_asynchEntryTextBox != draggedControl)
                    {
                        _asynchEntryTextBox.Left += dx;
                        _asynchEntryTextBox.Top += dy;
                    }
                    _asynchEntryTextBox.ScreenToAnchor();
                }
            }
            foreach (TransitionGui t in _transitionList)
                t.MoveExceptControl(dx, dy, draggedControl);
        }
        public void SynchTransitions()
        {
            List<State> destStateList = new List<State>();
            GetTransitionStateList(destStateList);

            // Iterates over a copy, so removing dead transitions from _transitionList does not
            // disturb the loop.
            List<TransitionGui> deadTransitions = new List<TransitionGui>();
            foreach (Transition t in _transitionList)
                deadTransitions.Add((TransitionGui)t);

            foreach (TransitionGui tgui in deadTransitions)
            {
                // A transition whose destination is still in the table is relabelled; otherwise
                // its text box is disposed and the transition is dropped.
                if (destStateList.Contains(((TransitionGui)tgui )._dstState) == true)
                {
                    String tstr = GetTransitionString(tgui._dstState, tgui, true);
                    tgui._transToolTip.SetToolTip(tgui._textBox, 
                                    GetTransitionString(tgui._dstState, tgui, false));
                    Regex r = new System.Text.RegularExpressions.Regex(System.Environment.NewLine, RegexOptions.CultureInvariant);
                    String[] lines = r.Split(tstr);
                    // A selected transition with more than one line is shown multi-line, sized to
                    // font height times the line count; for example, 3 lines at font height 13
                    // give 39.
                    if (tgui.Selected == true && (lines.Length > 1))
                    {
                        tgui._textBox.Multiline = true;
                        tgui._textBox.WordWrap = true;
                        tgui._textBox.Text = tstr;
                        int newHeight = tgui._textBox.Font.Height * lines.Length;
                        tgui._textBox.Height = newHeight;
                    }
                    else
                    {
                        tgui._textBox.Multiline = false;
                        tgui._textBox.Text = tstr;
                    }
                    tgui._textBox.Refresh();
                }
                else
                {
                    tgui._textBox.Dispose();
                    _transitionList.Remove(tgui);
                }
            }

            foreach (State baseDstState in destStateList)
            {
                // Invalid-handler destinations never get a drawn transition. Every other
                // destination is cast to StateGui.
                if (baseDstState == _sm._invalidHandlerState)
                    continue;
                if (baseDstState == _sm._userDefinedInvalidHandlerState)
                    continue;
                StateGui dstState = (StateGui)(baseDstState);
                Boolean isAlreadyTransition = false;
                foreach (Transition t in _transitionList)
                {
                    if (((TransitionGui)t)._dstState == dstState)
                    {
                        isAlreadyTransition = true;
                        break;
                    }
                }
                if (isAlreadyTransition == false)
                {
                    // 1. get the locations of us and our dest state
                    TextBox srcCtl = _textBox;
                    TextBox dstCtl = dstState._textBox;
                    Point p0 = srcCtl.Location;
                    Point p1 = dstCtl.Location;
                    // 2. find midpoint
                    Point mp = AshUtil.GetMidPoint(p0, srcCtl.Size, p1, dstCtl.Size);
                    // If no free space is found near the midpoint, the midpoint itself is used.
                    Point mp2 = mp;
                    if (_smg.FindNonOverlappingSpace(ref mp2, "MyTransition") == PASSFAIL.PASS)
                        mp = mp2;
                    // 3. convert to transition position
                    Point tp = ((ZoomTabPage)_smg._tabPage).ScreenToAbsolute(mp);
                    // The new label gets the same mouse and key handlers as the machine's other
                    // transitions.
                    TransitionGui t = new TransitionGui(GetZoomTabPage(), dstState, tp, dstState._smg);
                    t._textBox.Text = GetTransitionString(t._dstState, t, true);
                    t._transToolTip.SetToolTip(t._textBox, GetTransitionString(t._dstState, t, false));
                    t._textBox.MouseDown += new MouseEventHandler(_smg.TransitionMouseDown);
                    t._textBox.PreviewKeyDown += new PreviewKeyDownEventHandler(_smg.HandleKeyDown);
                    _transitionList.Add(t);
                }
                
            }
        }
        /// <summary>
        /// Removes the label control from the page and forgets the transition without disposing it.
        /// </summary>
        public void RemoveTransition(TransitionGui t)
        {
            GetZoomTabPage().Controls.Remove(t._textBox);
            _transitionList.Remove(t);
        }
        public TransitionGui GetTransitionFromDest(StateGui d)
        {
            foreach (TransitionGui t in _transitionList)
                if (t._dstState == d)
                    return t;
            return null;
        }
        public TransitionGui GetLoopbackTransition()
        {
            foreach (TransitionGui t in _transitionList)
                if (t._dstState == this)
                    return t;
            return null;
        }

        /// <summary>
        /// Builds the label for all rows leading to d. Each row's value gives one bit per
        /// conditional in list order: a set bit means true, and a clear bit adds a ! prefix, so
        /// conditionals a, b with value 2 give "!a &amp;&amp; b". Multi-line mode joins rows with
        /// || and line breaks and appends the transition comment, while one-line mode stops at the
        /// second row.
        /// </summary>
        public String GetTransitionString(State d, TransitionGui t, Boolean oneLine)
        {
            String str = "";
            for (int i0 = 0; i0 < _transDest.Count; i0++)
            {
                if (_transDest[i0] == d)
                {
                    if (str != "")
                    {
                        if (oneLine == true)
                        {
                            str += " || ...";
                            // Text longer than 20 characters is cut to 16 characters plus " ...",
                            // so the label never exceeds 20 characters.
                            if (str.Length > 20)
                                str = str.Substring(0, 16) + " ...";
                            return str;
                        }
                        else
                            str = str + " ||" + System.Environment.NewLine;
                    }
                    int val = _transVal[i0];
                    int bitMask = 0x0001;
                    // 1. iterate over the conditionals of the source state
                    foreach (Conditional c in _conditionals)
                    {
                        String textName = _sm.GetNameFromConditional(c);
                        // A non-empty alias replaces the conditional's name.
                        if (_condAliases[(int)c] != null && _condAliases[(int)c] != "")
                            textName = _condAliases[(int)c];
                        if ((bitMask & val) == 0)
                            textName = "!" + textName;
                        // bitMask is still 1 only for the first conditional, so && goes before
                        // every later one.
                        if (bitMask != 0x0001)
                            str += " && ";
                        str += textName;
                        bitMask <<= 1;
                    }
                }
            }
            if (oneLine == true && str.Length > 20)
                str = str.Substring(0, 16) + " ...";
            
            if (oneLine == false)
                if (t._comment != "")
                    str = str + System.Environment.NewLine + t._comment;
            return str;
        }
        public void State_Click(object sender, EventArgs e)
        {
            // Releases any cursor clipping before the modal dialog opens.
            System.Windows.Forms.Cursor.Clip = new System.Drawing.Rectangle();
            OpenPropertiesDialog();
        }
        public void OpenPropertiesDialog()
        {
            StateMachine.StateMachineType s = _sm.SmType;
            // The old name and thread flag are captured because the dialog edits this state
            // directly.
            Boolean oldIsThread = _isThread;
            Boolean oldIsErrorHandler = _isErrorHandler;
            String oldText = _textBox.Text;
            if (s == StateMachine.StateMachineType.Spd816SM)
            {
                StateMachineStateDlg dlg = new StateMachineStateDlg(this);
                dlg.ShowTopDialog(UnMinimizeMainForm.No);
                // SPD816 transition labels and tool tips are rebuilt after the dialog closes.
                foreach (TransitionGui t in _transitionList)
                    t.SetSpd816TextAndToolTip();
            }
            else if (s == StateMachine.StateMachineType.ETpuSM)
            {
                StateMachineETpuStateDlg dlg = new StateMachineETpuStateDlg(this);
                dlg.ShowTopDialog(UnMinimizeMainForm.No);
            }
            // Only a rename or a thread change touches the source. The machine's file with a .psc
            // or .c extension is brought up in a tab, and its template is updated from the old
            // name and kind to the new ones.
            if (oldText != _textBox.Text || oldIsThread != _isThread)
            {
                FileName fn = _smg.GetFileName();
                // find the editor box and sync the text.
                TabPage selectedTp = null;
                if (_sm.SmType == StateMachine.StateMachineType.Spd816SM)
                {
                    fn.MakeNewExtension(fn, "psc");
                    selectedTp = TabPageMgr.PopFile(fn, UniversalFileType.SourceAsm816);
                }
                else if (_sm.SmType == StateMachine.StateMachineType.ETpuSM)
                {
                    fn.MakeNewExtension(fn, "c");
                    selectedTp = TabPageMgr.PopFile(fn, UniversalFileType.SourceC);
                }
                if (selectedTp != null)
                {
                    EditableFile tpi = TabPageMgr.FindTabPageInfo(selectedTp) as EditableFile;
                    if (tpi != null)
                    {
                        tpi.UpdateStateTemplate(_sm.SmType,
                            oldText, oldIsThread == true ? "THREAD" : "STATE",
                            _textBox.Text, _isThread == true ? "THREAD" : "STATE");
                    }
                }
            }
            // Returns focus to the canvas and redraws it.
            GetZoomTabPage().Focus();
            GetZoomTabPage().Invalidate();
        }

    }
}

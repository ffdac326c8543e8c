/*
 * Models transitions between states and the labels that show them on a canvas, and sorts
 * Conditional values into categories. A Transition holds a destination state and one Conditional.
 * TransitionGui adds a draggable text box whose double-click opens the properties dialog; once the
 * dialog closes, each sibling transition leaving the same parent state rebuilds its label and
 * tooltip. A tooltip is built by walking the parent state's transition list in order, so a
 * transition's text depends on its position among its siblings. ConditionalDeToken turns a name
 * back into an enum value, and ConditionalTest classifies values by where they fall between fixed
 * enum members.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// Stores only the target state and its Conditional; the state the transition leaves from is
    /// found through the state machine when needed.
    /// </summary>
    public class Transition
    {
        private Conditional _masterConditional;
        public State _dstState;

        public Conditional MasterConditional
        {
            get
            {
                return _masterConditional;
            }
            set
            {
                _masterConditional = value;
            }
        }
        public State DstState
        {
            get
            {
                return _dstState;
            }
            set
            {
                _dstState = value;
            }
        }

        public List<string> _stateConditionals = new List<string>();

        public Transition(State dstState)
        {
            _dstState = dstState;
            // A new transition has no condition until one is chosen, so it starts as
            // Conditional.invalid.
            _masterConditional = Conditional.invalid;
        }
    }

    public class TransitionGui : Transition, IDisposable
    {
        public StateMachineTextBox _textBox;
        public ToolTip _transToolTip = new ToolTip();
        public string _comment = "";
        /// <summary>
        /// _selected marks a directly picked transition, while _isAlsoSelected marks it as part of
        /// a group move; MoveExceptControl checks only the second flag.
        /// </summary>
        private bool _selected;
        private bool _isAlsoSelected;

        public TransitionGui(ZoomTabPage parent, StateGui dstState, Point center, StateMachineGui smg)
            : base(dstState)
        {
            // The label starts with the same text as the base constructor's Conditional.invalid,
            // so text and condition agree before the dialog is first used.
            string Name = "invalid";

            _textBox = new StateMachineTextBox(parent, Name, center, System.Drawing.Color.LightSalmon)
            {
                Text = Name,
                TabStop = false,
            };
            _textBox.DoubleClick += Transition_Click;
            // Registers the label with the shared mover so it can be dragged within the page.
            Gui.ControlMover.Init(parent, _textBox, smg);

            _dstState = dstState;
            _selected = false;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _transToolTip.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public override String ToString()
        {
            return _textBox.Text;
        }

        /// <summary>
        /// The label shows the condition name, and the tooltip shows the full test this transition
        /// stands for: its own condition plus the negation of every transition listed before it in
        /// the parent state.
        /// </summary>
        public void SetSpd816TextAndToolTip()
        {
            StateGui parentState = _dstState._sm.GetParentStateFromTransition(this) as StateGui;

            if (parentState != null)
            {
                string t = MasterConditional.ToString();

                // A number is added only when the parent has more than one transition, for example
                // the second of three becomes the condition name followed by (2).
                if (parentState._transitionList.Count > 1)
                {
                    int index = parentState._transitionList.IndexOf(this);
                    t += "(" + (index + 1).ToString() + ")";
                }

                _textBox.Text = t;

                string shortExpl = null;
                Gasket.LookupSpd816Explanation(MasterConditional.ToString(), out shortExpl);

                string s = "";

                // Each earlier sibling is put in front of the text built so far, so for siblings
                // A, B and then this one C the result is "C && !B && !A".
                foreach (Transition trans in parentState._transitionList)
                {
                    if (trans == this)
                    {
                        if (s != "")
                        {
                            s = " && " + s;
                        }
                        s = MasterConditional.ToString() + s;

                        if (_comment != "")
                        {
                            s += System.Environment.NewLine + _comment;
                        }

                        // Transitions after this one are ignored because they are only tried if
                        // this one fails.
                        break;
                    }
                    else
                    {
                        if (s != "")
                        {
                            s = " && " + s;
                        }
                        s = "!" + trans.MasterConditional.ToString() + s;
                    }
                }

                // The short explanation goes after the comment line, on the same line as the
                // comment.
                if (AshUtil.IsValidStr(shortExpl))
                {
                    s += ",  " + shortExpl;
                }

                if (!AshUtil.IsValidStr(s))
                {
                    _comment = s;
                }

                // The tooltip is updated on every call, so it always matches the current order of
                // the list.
                _transToolTip.SetToolTip(_textBox, s);
            }
        }

        public Point GetAbsoluteCenter()
        {
            return _textBox.AbsoluteAnchorPoint;
        }

        /// <summary>
        /// Centers the label horizontally on centerX without changing its vertical position: a
        /// centerX of 200 and a width of 60 give Left = 170.
        /// </summary>
        public void MoveCenter(int centerX)
        {
            _textBox.Left = centerX - _textBox.Width / 2;
        }
        /// <summary>
        /// Shifts every group-selected label by the drag delta; dx and dy are screen offsets.
        /// </summary>
        public void MoveExceptControl(int dx, int dy, Control draggedControl)
        {
            if (AlsoSelected)
            {
                // The dragged control is already following the mouse, so moving it again would
                // shift it twice.
                if (_textBox != draggedControl)
                {
                    _textBox.Left += dx;
                    _textBox.Top += dy;
                }
                // Every selected label, including the dragged one, updates its stored anchor from
                // its new screen position.
                _textBox.ScreenToAnchor();
            }
        }

        public bool ConnectsTo(StateGui dst)
        {
            return (dst == _dstState);
        }
        public bool IsLoopback(StateGui s)
        {
            return (s == _dstState);
        }

        private void Transition_Click(object sender, EventArgs e)
        {
            OpenPropertiesDialog();
        }

        public void OpenPropertiesDialog()
        {
            if (_dstState == null) // indicates a missing transition
            {
                Gasket.Bug("Transition properties dialog but transition has no destination?");
                return;
            }

            StateGui parentState = (StateGui)_dstState._sm.GetParentStateFromTransition(this);
            StateMachineTransitionDlg dlg = new StateMachineTransitionDlg(this, parentState);

            // The dialog is modal, so the refresh below runs only after it closes.
            dlg.ShowTopDialog(UnMinimizeMainForm.No);

            // Editing one condition changes the index numbers and negations shown by its siblings,
            // so every transition of the parent state is rebuilt.
            if (_dstState._sm.SmType == StateMachine.StateMachineType.Spd816SM)
            {
                foreach (TransitionGui trans in parentState._transitionList)
                {
                    trans.SetSpd816TextAndToolTip();
                }
            }

            // Repaints the page so anything drawn from the transition's position or text is
            // redrawn.
            _textBox.Parent.Invalidate();
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                // Selecting or deselecting directly also sets the group flag, while AlsoSelected
                // can be changed alone.
                _selected = value; _isAlsoSelected = value;
            }
        }
        public bool AlsoSelected
        {
            get
            {
                return _isAlsoSelected;
            }
            set
            {
                _isAlsoSelected = value;
            }
        }
    }
    public class ConditionalDeToken
    {
        /// <summary>
        /// Matches t against enum member names and returns the first hit, or Conditional.invalid
        /// when no name between and and by matches.
        /// </summary>
        public static Conditional FindConditional(string t)
        {
            // Walks the numeric values from and to by, so members declared outside that range are
            // never found.
            for (int c = (int)Conditional.and; c <= (int)Conditional.by; ++c)
            {
                Conditional c2 = (Conditional)c;
                if (c2.ToString() == t)
                {
                    return c2;
                }
            }
            return Conditional.invalid;
        }
    }
    /// <summary>
    /// Each test is an exclusive range between two enum members and depends on the members'
    /// declaration order; the bounding members themselves never belong to the category.
    /// </summary>
    public class ConditionalTest
    {
        public static bool IsEventConditional(Conditional c)
        {
            if (c > Conditional.established  && c < Conditional.bootstrap1)
            {
                return true;
            }
            return false;
        }
        public static bool IsStateConditional(Conditional c)
        {
            if ( Conditional.at_power_limit < c && Conditional.ntc_gt80 > c)
            {
                return true;
            }
            return false;
        }
        public static bool IsHsrConditional(Conditional c)
        {
            if (c > Conditional.stable && c < Conditional.imon)
            {
                return true;
            }
            return false;
        }
        public static bool IsFmConditional(Conditional c)
        {
            if (c > Conditional.open_phases && c < Conditional.verr_fail)
            {
                return true;
            }
            return false;
        }
        public static bool IsIdjFlagLowConditional(Conditional c)
        {
            if (  c > Conditional.badpin_flt && c < Conditional.hw_flt)
            {
                return true;
            }
            return false;
        }
        public static bool IsIdjFlagHighConditional(Conditional c)
        {
            if (c > Conditional.hw_flt && c < Conditional.dac_flt)
            {
                return true;
            }
            return false;
        }
        public static bool IsIdjMiscConditional(Conditional c)
        {
            if (c > Conditional.ri_present && c < Conditional.above_ii_limit)
            {
                return true;
            }
            return false;
        }
        public static bool IsIdjVoltageConditional(Conditional c)
        {
            if (c > Conditional.vsense_above_vo_lim && c < Conditional.vs_plus_vinmon_above_vo_lim)
            {
                return true;
            }
            return false;
        }
        public static bool IsIdjCurrentConditional(Conditional c)
        {
            if (c > Conditional.i_sense_ri_above_ii_lim && c < Conditional.iout_gt_i_lim)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Values come out in enum value order, because that is how Enum.GetValues returns them,
        /// and jump_state and force_state are then added at the end.
        /// </summary>
        public static List<Conditional> GetAllETpuConditionals()
        {
            List<Conditional> conds = new List<Conditional>();
            foreach (Conditional val in Enum.GetValues(typeof(Conditional)))
            {
                if (IsEventConditional(val) || IsFmConditional(val))
                {
                    conds.Add(val);
                }
            }
            conds.Add(Conditional.jump_state);
            conds.Add(Conditional.force_state);
            return conds;
        }

        /// <summary>
        /// Combines the five Idj categories in enum value order, followed by jump_state.
        /// </summary>
        public static List<Conditional> GetAllIdjConditionals()
        {
            List<Conditional> conds = new List<Conditional>();
            foreach (Conditional val in Enum.GetValues(typeof(Conditional)))
            {
                if (IsIdjFlagLowConditional(val) || IsIdjFlagHighConditional(val) || IsIdjMiscConditional(val) || 
                        IsIdjVoltageConditional(val) || IsIdjCurrentConditional(val))
                {
                    conds.Add(val);
                }
            }
            conds.Add(Conditional.jump_state);
            return conds;
        }
    }
}

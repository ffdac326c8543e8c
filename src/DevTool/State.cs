/*
 * Models one state of a state machine and its jump table. The state's conditionals define the
 * table: ResetTransitionDestinations sizes it from them and fills parallel lists of destination,
 * condition value, destination name, label location and comment. All these lists are indexed by
 * table row and all start out pointing at the machine's unknown state. Destinations are then set
 * by index or by name, and ConvertTransitionDestination resolves the names to State objects once
 * all states exist. _transitionList holds the drawn transitions, which the loopback and connection
 * checks consult along with the table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace DevTool
{
    public class State
    {
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public Boolean IsThread
        {
            get { return _isThread; }
            set { _isThread = value; }
        }
        public Boolean IsErrorHandler
        {
            get { return _isErrorHandler; }
            set { _isErrorHandler = value; }
        }
        public const int ASYNCH_CENTER_OFFSET = 100;
        public StateMachine _sm;
        public List<Transition> _transitionList = new List<Transition>();
        public String _name;
        public Boolean _isThread;
        public Boolean _isErrorHandler;
        public Boolean _isNonEventCulled;
        public Boolean _matchEnable = true;
        public List<Conditional> _conditionals = new List<Conditional>();
        public List<Conditional> _asynchronousEvents = new List<Conditional>();
        /// <summary>
        /// Display aliases indexed by the conditional's integer value; a null or empty entry means
        /// the conditional's own name is used.
        /// </summary>
        public String[] _condAliases = new String[116];
        /// <summary>
        /// These five lists are parallel and share one length after ResetTransitionDestinations.
        /// The setters below replace entries but never add rows.
        /// </summary>
        public List<State> _transDest = new List<State>();
        public List<int> _transVal = new List<int>();
        public List<String> _transDestName = new List<String>();
        public List<Point> _transLocation = new List<Point>();
        public List<String> _transComment = new List<String>();
        public State(String name, StateMachine sm)
        {
            _name = name;
            _sm = sm;
        }
        public Boolean AddAsynchEvent(Conditional c)
        {
            // Duplicates are rejected, and the list is re-sorted after every add.
            if (_asynchronousEvents.Contains(c) == true) return false;
            _asynchronousEvents.Add(c);
            _asynchronousEvents.Sort();
            return true;
        }
        /// <summary>
        /// Unlike AddAsynchEvent, this does not sort. SortConditionals must be called before the
        /// table is rebuilt, because each conditional's list position becomes its bit in the row
        /// values.
        /// </summary>
        public Boolean AddConditional(Conditional c)
        {
            if (_conditionals.Contains(c) == true) return false;
            _conditionals.Add(c);
            return true;
        }
        public void SortConditionals()
        {
            _conditionals.Sort();
        }
        /// <summary>
        /// The row count is (2^events - 1) shifted left once per non-event conditional; for
        /// example, 2 events and 1 non-event give (4 - 1) * 2 = 6 rows. No events gives 0 rows, and
        /// a lone jump_state or force_state gives 1 row.
        /// </summary>
        public int GetJumpTableSize(List<Conditional> cl)
        {
            if (cl == null)
                return 0;
            int numEvents = GetEventConditionalCount(cl);
            int jumpTableSize = 1;
            if ((cl.Count == 1) && (cl[0] == Conditional.jump_state))
                return jumpTableSize;
            if ((cl.Count == 1) && (cl[0] == Conditional.force_state))
                return jumpTableSize;
            for (int evtBitCntr = 0; evtBitCntr < numEvents; evtBitCntr++)
                jumpTableSize <<= 1;
            jumpTableSize -= 1;
            int numNonEvents = cl.Count - numEvents;
            for (int z = 0; z < numNonEvents; z++)
                jumpTableSize <<= 1;
            return jumpTableSize;
        }
        /// <summary>
        /// Returns 2^events, the step between groups of row values. It returns 0 for a null list or
        /// a lone jump_state or force_state.
        /// </summary>
        public int GetJumpTableEventVal(List<Conditional> cl)
        {
            if (cl == null)
                return 0;
            int numEvents = GetEventConditionalCount(cl);
            int jumpTableSize = 1;
            int evtVal = 0;
            if ((cl.Count == 1) && (cl[0] == Conditional.jump_state))
                return evtVal;
            if ((cl.Count == 1) && (cl[0] == Conditional.force_state))
                return evtVal;
            for (int evtBitCntr = 0; evtBitCntr < numEvents; evtBitCntr++)
                jumpTableSize <<= 1;
            evtVal = jumpTableSize;
            return evtVal;
        }
        public void ResetTransitionDestinations()
        {
            _transDest.Clear();
            _transVal.Clear();
            _transDestName.Clear();
            _transLocation.Clear();
            _transComment.Clear();
            // A thread keeps an empty table.
            if (_isThread == true)
                return;
            int jumpTableSize4 = GetJumpTableSize(_conditionals);
            int evtVal = GetJumpTableEventVal(_conditionals);
            for (int z = 0; z < jumpTableSize4; z++)
            {
                _transDest.Add(_sm.GetUnknownState());
                _transDestName.Add(_sm.GetUnknownState()._name);
                _transLocation.Add(new Point(0, 0));
                _transComment.Add("");
                // Row values skip every multiple of evtVal, so the event bits are never all clear;
                // with evtVal 4, rows 0 to 5 get 1, 2, 3, 5, 6, 7. An evtVal of 0 gives the single
                // row the value 1.
                if (evtVal != 0)
                    _transVal.Add(((z / (evtVal - 1)) * evtVal) + (z % (evtVal - 1)) + 1);
                else
                    _transVal.Add(1);
            }
        }
        /// <summary>
        /// Out-of-range indexes leave the table unchanged and return false.
        /// </summary>
        public Boolean SetTransitionDestination(int index, State s)
        {
            if ((index < 0) || (index >= _transDest.Count))
                return false;
            _transDest[index] = s;
            return true;
        }
        public Boolean SetTransitionDestinationName(int index, String n)
        {
            if ((index < 0) || (index >= _transDestName.Count))
                return false;
            _transDestName[index] = n;
            return true;
        }
        public void ConvertTransitionDestination(List<State> sl)
        {
            for (int i = 0; i < _transDestName.Count; i++)
            {
                // Names are matched first against the machine's special states. Any other name is
                // looked up in sl, and an unmatched name leaves null in that row.
                if (_transDestName[i] == _sm._invalidHandlerState._name)
                    _transDest[i] = _sm._invalidHandlerState;
                // The transition is left UNKNOWNSTATE
                else if (_transDestName[i] == _sm._unknownState._name)
                    _transDest[i] = _sm._unknownState;
                else
                    SetTransitionDestination(i, sl.Find(delegate(State s) { return s._name == _transDestName[i]; }));
            }
            for (int i = 0; i < _transitionList.Count; i++)
                _transitionList[i].DstState = sl.Find(delegate(State s) { return s._name == _transDestName[i]; });
        }
        /// <summary>
        /// The first row pointing at dst wins; a destination with no row gives (0, 0).
        /// </summary>
        public Point GetTransitionLocation(State dst)
        {
            for (int i = 0; i < _transDest.Count; i++)
                if (dst == _transDest[i])
                    return _transLocation[i];
            return new Point(0, 0);
        }
        public String GetTransitionComment(State dst)
        {
            for (int i = 0; i < _transDest.Count; i++)
                if (dst == _transDest[i])
                    return _transComment[i];
            return "";
        }
        public int GetEventConditionalCount(List<Conditional> cl)
        {
            int numEvents = 0;
            // Events are the conditionals strictly between none and jump_state in enum order.
            foreach (Conditional c in cl)
                if ((c > Conditional.none) && (c < Conditional.jump_state))
                    numEvents++;
            return numEvents;
        }
        /// <summary>
        /// Counts table rows, including rows that share a destination.
        /// </summary>
        public int GetUniqueTransitionConditionCount()
        {
            return _transDest.Count;
        }
        public State GetTransitionDestination(int index)
        {
            if ((index < 0) || (index >= _transDest.Count))
                return null;
            return _transDest[index];
        }
        /// <summary>
        /// Appends each distinct destination except the unknown state, also skipping states already
        /// in the caller's list.
        /// </summary>
        public void GetTransitionStateList(List<State> sl)
        {
            foreach (State s in _transDest)
            {
                if (s == _sm.GetUnknownState())
                    continue;
                if (sl.Contains(s) == true)
                    continue;
                sl.Add(s);
            }
        }
        /// <summary>
        /// Joins the asynchronous events' names with ||, so two events give "a || b"; the result is
        /// empty when there are none.
        /// </summary>
        public String GetAsynchEntryString()
        {
            String str = "";
            foreach (Conditional c in _asynchronousEvents)
            {
                if (str != "")
                    str += " || ";
                str += _sm.GetNameFromConditional(c);
            }
            return str;
        }

        /// <summary>
        /// Checks both the table rows and the drawn transitions.
        /// </summary>
        public Boolean IsAnyLoopback()
        {
            foreach (State s in _transDest)
                if (s == this)
                    return true;
            foreach (Transition t in _transitionList)
                if (t.DstState == this)
                    return true;
            return false;
        }
        public Boolean IsConnectedTo(State s)
        {
            foreach (State d in _transDest)
                if (s == d)
                    return true;
            foreach (Transition t in _transitionList)
                if (t.DstState == s)
                    return true;
            return false;
        }
    }
}

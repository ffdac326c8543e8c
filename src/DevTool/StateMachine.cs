/*
 * Holds one state machine of either coprocessor kind and rebuilds it from a saved XML diagram.
 * RestoreFromFile walks the XML once and creates states and transitions through the two handler
 * delegates; the ForCompilation methods fit those delegate signatures. Named state conditionals
 * collect in _stateConditionals, so GetConditionalFromName and GetNameFromConditional can map a
 * name's position to a Conditional value and back. GetCenterXml turns stored layout attributes
 * into center points. ConvertOneFilenameAndLine separately maps a line in a generated file back to
 * its source line using a fixup table.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using System.Management;
using System.Linq;
using Microsoft.Win32;

namespace DevTool
{
    public class StateMachine
    {
        public enum StateMachineType
        {
            ETpuSM, Spd816SM, Invalid
        };

        public enum ETPDSetting
        {
            Input, Output
        };


        /// <summary>
        /// Created by the constructor; IsUnknownState compares against this instance and
        /// GetUnknownState returns it.
        /// </summary>
        public State _unknownState;
        public State _invalidHandlerState; // special state for detecting invalid transition
        /// <summary>
        /// Set only when RestoreFromFile reads an error element and null otherwise, which is what
        /// HasUserDefinedErrorHandler tests.
        /// </summary>
        public State _userDefinedInvalidHandlerState; // special state for detecting invalid transition

        /// <summary>
        /// RestoreFromFile calls this for every state it reads, and the Spd816 reader also calls
        /// the transition handler, without a null check, so both must be assigned before reading.
        /// </summary>
        public AddState _addStateHandler;
        public AddTransition _addTransitionHandler;

        public StateMachineType SmType
        {
            get { return _smType; }
        }

        public List<State> _stateList = new List<State>();
        StateMachineType _smType = StateMachineType.Invalid;
        FileName _fileName = new FileName();
        /// <summary>
        /// Names from state_conditional elements in file order; the name at index i stands for
        /// Conditional.s_cond_a + i, so reordering this list changes which conditional each name
        /// means.
        /// </summary>
        public List<string> _stateConditionals = new List<string>();
        public ETPDSetting _etpdSetting = ETPDSetting.Input;
        /// <summary>
        /// Cleared only by a root-level match element whose id is disabled.
        /// </summary>
        public bool _globalMatchEnable = true;
        /// <summary>
        /// Replaced by the cfsr element's id, parsed as an integer.
        /// </summary>
        public int _funcNumSetting = 32;

        public delegate State AddState(string name, Point center, string note);
        public delegate Transition AddTransition(State s, string name, Point center, string note);

        /// <summary>
        /// Only the two built-in special states are made here; the user-defined error handler stays
        /// null until a file supplies one.
        /// </summary>
        public StateMachine(StateMachineType smType)
        {
            _smType = smType;
            _unknownState = new State("_Uninitialized", this);
            _invalidHandlerState = new State("_InvalidTransitionHandler", this);
        }

        /// <summary>
        /// Returns the position of the first entry equal to s, or -1 when none matches.
        /// </summary>
        public int GetStateIndex(State s)
        {
            for (int i = 0; i < _stateList.Count; i++)
                if (s == _stateList[i])
                    return i;

            return -1;
        }

        /// <summary>
        /// Scans states in list order and checks each one's _transDest entries for t's destination
        /// before checking whether it owns t. A state earlier in the list that targets the same
        /// destination is therefore returned even if a later state owns t. Returns null when
        /// nothing matches.
        /// </summary>
        public State GetParentStateFromTransition(Transition t)
        {
            foreach (State ps in _stateList)
            {
                foreach (State s in ps._transDest)
                    if (t.DstState == s)
                        return ps;

                foreach (Transition t1 in ps._transitionList)
                    if (t1 == t)
                        return ps;
            }

            return null;
        }

        public State GetUnknownState()
        {
            return _unknownState;
        }

        public bool IsUnknownState(State s)
        {
            return (s == _unknownState);
        }

        public bool HasUserDefinedErrorHandler()
        {
            return (_userDefinedInvalidHandlerState != null);
        }

        /// <summary>
        /// Maps a name to s_cond_a plus its position in _stateConditionals; with names a and b, b
        /// gives s_cond_a + 1.
        /// </summary>
        public Conditional GetConditionalFromName(string name)
        {
            int idx;
            try
            {
                idx = _stateConditionals.FindIndex(s => s == name);
            }
            catch
            {
                return Conditional.invalid;
            }
            return (Conditional.s_cond_a + idx);
        }

        /// <summary>
        /// Collects every state that leads to dest, first through its Transition objects and then
        /// through its _transDest entries. Contains keeps each parent once, and sl is always a new
        /// list, empty when nothing leads to dest.
        /// </summary>
        public void GetParentStates(State dest, out List<State> sl)
        {
            sl = new List<State>();
            foreach (State s in _stateList)
            {
                foreach (Transition t in s._transitionList)
                {
                    if (t._dstState == dest)
                        if (!sl.Contains(s))
                            sl.Add(s);
                }
            }

            foreach (State s in _stateList)
            {
                foreach (State d in s._transDest)
                {
                    if (d == dest)
                        if (!sl.Contains(s))
                            sl.Add(s);
                }
            }
        }

        /// <summary>
        /// Inverse of GetConditionalFromName. A state conditional is looked up by its offset from
        /// s_cond_a, so s_cond_a + 2 with three names gives the third name, and an offset past the
        /// end gives null. Any other conditional returns its enum name.
        /// </summary>
        public string GetNameFromConditional(Conditional c)
        {
            string str = c.ToString();
            if (ConditionalTest.IsStateConditional(c))
            {
                int idx = c - Conditional.s_cond_a;
                try
                {
                    str = _stateConditionals[idx];
                }
                catch
                {
                    return null;
                }
            }
            return str;
        }


        /// <summary>
        /// Fits the AddState delegate so it can serve as _addStateHandler; center and note are
        /// accepted but not stored.
        /// </summary>
        public State AddStateForCompilation(string name, Point center, string note)
        {
            State s = new State(name, this);
            _stateList.Add(s);
            return s;
        }

        /// <summary>
        /// Appends the transition and its target name together, so _transitionList and
        /// _transDestName stay index-aligned; center and note are ignored as in
        /// AddStateForCompilation.
        /// </summary>
        public Transition AddTransitionForCompilation(State s, string name, Point center, string note)
        {
            Transition t = new Transition(s);
            s._transitionList.Add(t);
            s._transDestName.Add(name);
            return t;
        }


        /// <summary>
        /// Reads one diagram into this object in a single forward pass, with the expected element
        /// layout chosen by _smType. Any exception ends the read and is reported through
        /// Gasket.Error; examples are a non-numeric cfsr id or a slot number outside a state's slot
        /// lists. Whatever the handlers already built stays in place.
        /// </summary>
        public void RestoreFromFile(FileName fileName)
        {

            try
            {
                // A DOCTYPE in the file is passed over without being processed.
                XmlReader reader = new XmlTextReader(fileName.Read()) { DtdProcessing = DtdProcessing.Ignore };

                // Positions the reader on the root element so its attributes can be read.
                reader.MoveToContent();
                string creator = reader.GetAttribute("creator");
                string version = reader.GetAttribute("version");

                // <state_machine>
                reader.Read();

                // A leading zoom element is skipped here, so the loops below start at the first
                // real child.
                reader.MoveToContent();
                string name = reader.Name;
                if (name != null)
                {
                    if (name.StrEqualsCaseIgnore("zoom"))
                    {
                        float factor;
                        float.TryParse(reader.GetAttribute("factor"), out factor);
                        reader.Skip();
                    }
                }

                switch (_smType)
                {
                    case StateMachineType.ETpuSM:
                        // Each pass handles one child of the root. Every branch must leave the
                        // reader past the element it handled, or the loop would meet it again.
                        while (!reader.EOF)
                        {
                            if (reader.IsStartElement())
                            {
                                string t1 = reader.Name;
                                // State conditionals are resolved by name while each state is
                                // read, so these elements must come before the states that use
                                // them.
                                if (t1.StrEqualsCaseIgnore("state_conditional"))
                                {
                                    string scId = reader.GetAttribute("id");
                                    _stateConditionals.Add(scId);
                                    reader.Skip();
                                }
                                else
                                if (t1.StrEqualsCaseIgnore("match"))
                                {
                                    string matchId = reader.GetAttribute("id");
                                    // Any id other than disabled, in any case, turns global
                                    // matching on.
                                    if (matchId.StrEqualsCaseIgnore("disabled"))
                                        _globalMatchEnable = false;
                                    else
                                        _globalMatchEnable = true;
                                    reader.Skip();
                                }
                                else
                                if (t1.StrEqualsCaseIgnore("etpd"))
                                {
                                    string smId = reader.GetAttribute("id");
                                    // Only input selects Input; every other id selects Output.
                                    if (smId.StrEqualsCaseIgnore("input"))
                                        _etpdSetting = ETPDSetting.Input;
                                    else
                                        _etpdSetting = ETPDSetting.Output;
                                    reader.Skip();
                                }
                                else
                                if (t1.StrEqualsCaseIgnore("cfsr"))
                                {
                                    string smId = reader.GetAttribute("id");
                                    _funcNumSetting = int.Parse(smId);
                                    reader.Skip();
                                }
                                else
                                if (t1.StrEqualsCaseIgnore("state") || t1.StrEqualsCaseIgnore("thread") || t1.StrEqualsCaseIgnore("error"))
                                {
                                    // All three element kinds create a state the same way, and the
                                    // flags record which kind it was. When several error elements
                                    // appear, the last one read becomes the user-defined handler.
                                    bool thread = t1.StrEqualsCaseIgnore("thread");
                                    bool error = t1.StrEqualsCaseIgnore("error");
                                    string idStr = reader.GetAttribute("id");
                                    Point center = GetCenterXml(reader, idStr);
                                    string note = reader.GetAttribute("note");
                                    if (note == null)
                                        note = "";
                                    // The handler decides where the state is kept; the flags and
                                    // the error link are then set on whatever it returns.
                                    State s = _addStateHandler(idStr, center, note);
                                    s.IsThread = thread;
                                    s.IsErrorHandler = error;
                                    if (error)
                                        _userDefinedInvalidHandlerState = s;

                                    // Lets the first transition of each state reset the slot
                                    // destinations once, so later transitions of the same state
                                    // add to them instead of wiping them.
                                    bool first = true;
                                    // <state> contents
                                    reader.MoveToContent();
                                    // A self-closing state has no children and no end tag, so one
                                    // Read moves past it.
                                    if (reader.IsEmptyElement)
                                    {
                                        reader.Read();
                                        continue;
                                    }
                                    reader.Read();
                                    // Reads the state's children until its end tag; the Read in
                                    // the else branch consumes that end tag.
                                    while (!reader.EOF)
                                    {
                                        if (reader.IsStartElement())
                                        {
                                            string t2 = reader.Name;
                                            if (t2 == "asynch_event")
                                            {
                                                string asynchCondId = reader.GetAttribute("id");
                                                Conditional c = ConditionalDeToken.FindConditional(asynchCondId);
                                                // An unknown id is dropped, but an id spelled
                                                // exactly as the invalid conditional's name is kept
                                                // and added as invalid. Aliases are stored under the
                                                // conditional's numeric value.
                                                if (c != Conditional.invalid || asynchCondId == Conditional.invalid.ToString())
                                                {
                                                    s.AddAsynchEvent(c);
                                                    string alias = reader.GetAttribute("alias");
                                                    if (alias != null && alias != "")
                                                        s._condAliases[(int)c] = alias;
                                                }
                                                reader.Skip();
                                                continue;
                                            }

                                            if (t2 == "conditional")
                                            {
                                                string condId = reader.GetAttribute("id");
                                                Conditional c = ConditionalDeToken.FindConditional(condId);
                                                // Ids not found among the built-in conditionals are
                                                // tried as state conditional names.
                                                if (c == Conditional.invalid)
                                                    c = GetConditionalFromName(condId);
                                                if (c != Conditional.invalid)
                                                {
                                                    s.AddConditional(c);
                                                    string alias = reader.GetAttribute("alias");
                                                    if (alias != null && alias != "")
                                                        s._condAliases[(int)c] = alias;
                                                }
                                                reader.Skip();
                                                continue;
                                            }

                                            if (t2 == "transition")
                                            {
                                                if (first)
                                                {
                                                    s.ResetTransitionDestinations();
                                                    first = false;
                                                }

                                                // slot may list several comma-separated numbers,
                                                // such as 0,3, and each listed slot gets the same
                                                // target, position and note.
                                                string slotString = reader.GetAttribute("slot");
                                                string targetStateName = reader.GetAttribute("target");
                                                Point targetState = GetCenterXml(reader, targetStateName);
                                                string note1 = reader.GetAttribute("note");
                                                if (note1 == null)
                                                    note1 = "";

                                                Regex re = new Regex(",", RegexOptions.CultureInvariant);
                                                foreach (string ss in re.Split(slotString))
                                                {
                                                    // A non-numeric slot throws and ends the whole read
                                                    // through the outer catch.
                                                    int slot = Convert.ToInt32(ss);
                                                    s._transDestName[slot] = targetStateName;
                                                    s._transLocation[slot] = targetState;
                                                    s._transComment[slot] = note1;
                                                }
                                                reader.Skip();
                                                continue;
                                            }

                                            if (t2 == "match")
                                            {
                                                string matchId1 = reader.GetAttribute("id");
                                                // Values other than enabled or disabled leave the
                                                // state's match setting unchanged.
                                                if (matchId1.StrEqualsCaseIgnore("enabled"))
                                                    s._matchEnable = true;
                                                else
                                                if (matchId1.StrEqualsCaseIgnore("disabled"))
                                                    s._matchEnable = false;
                                                reader.Skip();
                                                continue;
                                            }

                                            reader.Skip();
                                        }
                                        else
                                        {
                                            reader.Read();
                                            break;
                                        }
                                    }
                                    reader.Skip();
                                }
                                else
                                    reader.Skip();
                            }
                            else
                                break;

                            if (reader.EOF)
                                break;
                        }
                        break;

                    // Spd816 SM is read differently than ETpu SM
                    case StateMachineType.Spd816SM:
                        // Spd816 files hold only state conditionals and states. Here each
                        // transition element becomes its own Transition from the handler rather
                        // than filling numbered slots.
                        while (!reader.EOF)
                        {
                            if (reader.IsStartElement())
                            {
                                string t1 = reader.Name;
                                if (t1.StrEqualsCaseIgnore("state_conditional"))
                                {
                                    string scId = reader.GetAttribute("id");
                                    _stateConditionals.Add(scId);
                                    reader.Skip();
                                    continue;
                                }
                                else
                                if (t1.StrEqualsCaseIgnore("state"))
                                {
                                    string idStr = reader.GetAttribute("id");
                                    Point center = GetCenterXml(reader, idStr);
                                    string note = reader.GetAttribute("note");
                                    if (note == null)
                                        note = "";
                                    State ns = _addStateHandler(idStr, center, note);

                                    // <state> contents
                                    reader.MoveToContent();
                                    if (reader.IsEmptyElement)
                                    {
                                        reader.Read();
                                        continue;
                                    }
                                    reader.Read();
                                    while (!reader.EOF)
                                    {
                                        if (reader.IsStartElement())
                                        {
                                            if (reader.Name == "transition")
                                            {
                                                string target = reader.GetAttribute("target");
                                                string condition = reader.GetAttribute("condition");
                                                // The text used to size the transition's position is
                                                // the condition, not the target name.
                                                Point center1 = GetCenterXml(reader, condition);
                                                string note1 = reader.GetAttribute("note");
                                                if (note1 == null)
                                                    note1 = "";

                                                Transition newTrans = _addTransitionHandler(ns, target, center1, note1);
                                                // Unlike the eTPU reader, state conditional names
                                                // are not consulted here.
                                                newTrans.MasterConditional = ConditionalDeToken.FindConditional(condition);
                                                reader.Skip();
                                                continue;
                                            }

                                            reader.Skip();
                                        }
                                        else
                                        {
                                            reader.Read();
                                            break;
                                        }
                                    }
                                    reader.Skip();
                                }
                                else
                                    reader.Skip();
                            }
                            else
                                break;

                            if (reader.EOF)
                                break;
                        }
                        break;
                }
                reader.Close();
            }
            catch (Exception e)
            {
                Gasket.Error("Problem encountered reading 'State Machine file: " + e.Message);
            }
        }

        /// <summary>
        /// Returns a diagram position as a center point. ReadAnchor reports an anchor mode and
        /// point, and for the enum's default mode that point is returned as read. For any other
        /// mode, the x and y attributes (each -1 when absent) are taken as the top-left corner.
        /// That corner is shifted to the center of idStr's text drawn in the global default font.
        /// </summary>
        public static Point GetCenterXml(XmlReader reader, string idStr)
        {
            Point anchor;
            PASSFAIL am = ZoomTextBox.ReadAnchor(reader, out anchor);
            if (am != default(PASSFAIL))
            {
                int x = ProjectFile.ReadXmlInt(reader, -1, "x");
                int y = ProjectFile.ReadXmlInt(reader, -1, "y");
                Point leftTop = new Point(x, y);
                Font f = MainForm._globalFontDefault;
                Point center = AshUtil.LeftTopToCenter(idStr, leftTop, f);
                return center;
            }
            return anchor;
        }

        /// <summary>
        /// Maps a line in a DFI file back to the matching line of its source. The fixup file beside
        /// it lists, after a header, rows whose second and third fields give an original line and
        /// the number of lines an include added there. On success fileName ends with the source
        /// extension and PASS is returned. Files with other extensions return FAIL with fileName
        /// untouched.
        /// </summary>
        public static PASSFAIL ConvertOneFilenameAndLine(ref FileName fileName, ref int lineNum)
        {
            PASSFAIL p = PASSFAIL.FAIL;
            if (fileName.Extension.StrEqualsCaseIgnore("DFI"))
            {
                fileName.MakeNewExtension(fileName, "Spd816SmFixup");
                if (fileName.IsExist)
                {
                    StreamReader sr = new StreamReader(fileName.Read());
                    sr.ReadLine(); // first skip header line
                    List<int> iOrgLines = new List<int>();
                    List<int> iIncludedLines = new List<int>();
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] strArray = line.Split(new char[] { ',' });
                        // Entry i of both lists comes from the same row. The walk below stops at
                        // the first row not below the adjusted line, so it relies on rows being in
                        // ascending order.
                        iOrgLines.Add(int.Parse(strArray[1]));
                        iIncludedLines.Add(int.Parse(strArray[2]));
                    }
                    // for each step, subtract num lines added above original line.
                    for (int i = 0; i < iIncludedLines.Count; i++)
                    {
                        // if the selected line is before the include, then don't subtract any lines.
                        if (lineNum <= iOrgLines[i])
                            break;
                        // if the selected line is within the included contents, then we want to line before the INCLUDE file:xx text
                        if (lineNum > iOrgLines[i] && lineNum < (iOrgLines[i] + iIncludedLines[i]))
                        {
                            lineNum = iOrgLines[i];
                            break;
                        }
                        // else if the selected line is after the INCLUDE file:xx text, then subtract the inculded lines.
                        lineNum = lineNum - (iIncludedLines[i] - 1);
                    }//for
                    sr.Close();
                    // now that we have the correct line number, change the file name to return the asm file.
                    fileName.MakeNewExtension(fileName, "Spd816SmSource");
                    // PASS is returned only after the fixup file was found and applied.
                    p = PASSFAIL.PASS;
                }
            }
            return p;
        }
    }
}

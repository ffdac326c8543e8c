/*
 * Holds script definitions: enumerations with named integer literals, commands with typed
 * parameters, and registers at fixed addresses. Target lists are comma-separated strings, and
 * every target test is a substring Contains on them. When a command gains a parameter,
 * AddParameter links it to each enumeration named like the parameter's type that shares a target
 * with the command. GetEnumForTarget later chooses among those links by target name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool {

    #region Script enumeration classes
    public class ScriptEnumerationLiteral {
        public string _name;
        public int _value;
        public string _syntax;
        public ScriptEnumerationLiteral(string name, int value, string syntax) {
            _name = name;
            _value = value;
            _syntax = syntax;
        }
    }
    public class ScriptEnumeration {
        public string _name;
        public string _syntax;
        public string _targetList;
        public List<ScriptEnumerationLiteral> _literalList = new List<ScriptEnumerationLiteral>();
        public ScriptEnumeration(string name, string targetList) {
            _name = name;
            _targetList = targetList;
            _syntax = null;
        }
        public void AddLiteral(string name, int value, string syntax) {
            _literalList.Add(new ScriptEnumerationLiteral(name, value, syntax));
        }
        /// <summary>
        /// Returns the first literal with that name, or null; the comparison is case-sensitive, and
        /// a later duplicate is never reached.
        /// </summary>
        public ScriptEnumerationLiteral FindLiteral(string name) {
            foreach (ScriptEnumerationLiteral sel in _literalList) {
                if (sel._name == name) return sel;
            }
            return null;
        }
        /// <summary>
        /// value is left untouched on FAIL, so the caller's own default survives.
        /// </summary>
        public PASSFAIL FindLiteralValue(string name, ref int value) {
            foreach (ScriptEnumerationLiteral sel in _literalList) {
                if (sel._name == name) {
                    value = sel._value;
                    return PASSFAIL.PASS;
                }
            }
            return PASSFAIL.FAIL;
        }
        public PASSFAIL IsMatch(string name) {
            return ((name == _name)) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        public PASSFAIL IsMatchForTarget(string scriptTarget, string name) {
            // Contains tests for a substring of the whole list, so a target name found inside a
            // longer one also passes.
            return (name == _name && _targetList.Contains(scriptTarget)) ? PASSFAIL.PASS : PASSFAIL.FAIL;
        }
        public override string ToString() {
            // Returned only if building the text throws, after the exception is reported.
            string ret = "EXCEPTION";
            try {
                string literals = "";
                foreach (ScriptEnumerationLiteral sel in _literalList) {
                    literals += "," + sel._name;
                }
                // Drops the leading comma, so literals A and B give ",A,B" and then "A,B"; with no
                // literals the string stays empty.
                if (AshUtil.IsValidStr(literals)) { literals = literals.Substring(1); }
                ret = _name +
                           ((AshUtil.IsValidStr(_syntax)) ? (", Syntax=" + _syntax) : "") +
                           ((AshUtil.IsValidStr(_targetList)) ? ("[" + _targetList + "] ") : "") +
                           ", [" + literals + "]";
            } catch (Exception e) { Gasket.Bug(e, 2154131902); }
            return ret;
        }
    }
    #endregion
    #region Script Command classes
    public class ScriptCommandParameter {
        public string _type;
        public string _name;
        public string _syntax;
        public int _offset;
        public int _size;
        /// <summary>
        /// Parallel with _enumLinkTargetList: entry i of that list is the target list of
        /// enumeration i here.
        /// </summary>
        public List<ScriptEnumeration> _enumLinkList;
        public List<string> _enumLinkTargetList;
        public bool _in, _out;
        public ScriptCommandParameter(string type, string syntax, int offset, int size) {
            _type = type;
            _syntax = syntax;
            _offset = offset;
            _size = size;
            _name = null;
            _in = _out = false;
            _enumLinkList = new List<ScriptEnumeration>();
            _enumLinkTargetList = new List<string>();
        }
        public ScriptEnumeration GetEnumForTarget(string scriptTargetName) {
            int idx = 0;
            foreach (string s in _enumLinkTargetList) {
                // Returns the first linked enumeration whose target list contains the name, or
                // null when none does.
                if (s.Contains(scriptTargetName)) return _enumLinkList[idx];
                idx++;
            }
            return null;
        }
        public override string ToString() {
            return "Type=" + _type +
                ((AshUtil.IsValidStr(_name)) ? (", Name=" + _name) : "") +
                ((AshUtil.IsValidStr(_syntax)) ? (", Syntax=" + _syntax) : "") +
                ", Offset=" + _offset.ToString() +
                ", Size=" + _size.ToString();
        }
    }
    public class ScriptCommand {
        // bits of _flags, as given in the "flags" attribute of a Command or Register definition
        public const int HAS_RETURN_VALUE = 0x1;   // first parameter carries the return value
        public const int SIDE_EFFECTS = 0x2;       // word write (register, pin, etc.)
        public const int DEVICE_SYNTAX = 0x4;      // device syntax only, not a callable script command
        public string _name;
        public string _targetList;
        public string _syntax;
        public string _example;
        public string _helpTopic;
        public int _flags;
        public List<ScriptCommandParameter> _parameterList = new List<ScriptCommandParameter>();
        public ScriptCommand(string name, string targetList, string topic, int flags) {
            _name = name;
            _targetList = targetList;
            _helpTopic = topic;
            _flags = flags;
        }
        public void AddSyntax(string syntax) { _syntax = syntax; }
        public void AddExample(string example) { _example = example; }
        /// <summary>
        /// Links the new parameter to each enumeration in ss whose name equals type and whose
        /// targets overlap the command's, recording the enumeration's target list beside it. With
        /// command targets "A,B" and an enumeration for "B,C", "B" is found and the link is made.
        /// Split does not trim, so a space after a comma becomes part of the tested target.
        /// </summary>
        public void AddParameter(string type, string syntax, int offset, int size, ScriptSyntax ss) {
            _parameterList.Add(new ScriptCommandParameter(type, syntax, offset, size));
            ScriptCommandParameter scp = _parameterList[_parameterList.Count - 1];
            foreach (ScriptEnumeration s in ss._enumerationList) {
                if (s._name == type) {
                    bool bFound = false;
                    foreach (string l in s._targetList.Split(',')) {
                        if (_targetList.Contains(l)) {
                            bFound = true;
                        }
                    }
                    if (bFound) {
                        scp._enumLinkList.Add(s);
                        scp._enumLinkTargetList.Add(s._targetList);
                    }
                }
            }
        }

        public override string ToString() {
            return "Name=" + _name +
                ", " + "[" + _targetList + "]" +
                ((AshUtil.IsValidStr(_syntax)) ? (", Syntax=" + _syntax) : "") +
                ((AshUtil.IsValidStr(_example)) ? (", Example=" + _example) : "") +
                ((AshUtil.IsValidStr(_helpTopic)) ? (", Help=" + _helpTopic) : "");
        }
    }
    #endregion
    #region Register classes
    public class RegisterDescription {
        public string _name;
        public uint _address;
        public List<ScriptCommandParameter> _parameterList;
        /// <summary>
        /// Keeps the given list object itself, so later changes to that list show here.
        /// </summary>
        public RegisterDescription(string name, uint address, List<ScriptCommandParameter> scpList) {
            _name = name;
            _address = address;
            _parameterList = scpList;
        }
    }
    #endregion
}

/*
 * Holds one instruction definition as raw text, along with its ordered operand parameters and the
 * hardware versions that accept it. GetBits turns the opcode text into a bit pattern and a width.
 * It reads the text as binary first, and only if that fails as hex, in which case the width comes
 * from the mask's set bits. GetFieldToolTipText picks the parameter at a field position and lists
 * the register names matching the typed text, and otherwise falls back to the instruction's syntax
 * and example. CheckArchitectureSupport compares the stored Architecture with the globally
 * selected version.
 */
using System;
using System.Collections.Generic;
using DevTool;

namespace AsmGtm
{
    public class Instruction
    {
        public string _nameStr;
        public string _opcodeStr;
        public string _maskStr;
        public string _parametersStr;
        public string _fullNameStr;
        public string _syntaxStr;
        public string _exampleStr;
        public string _statusStr;

        /// <summary>
        /// Starts as an Architecture with every version unsupported, so CheckArchitectureSupport
        /// fails until SetArchitecture supplies a real one.
        /// </summary>
        public Architecture _architecture = new Architecture();
        /// <summary>
        /// Order matters: GetFieldToolTipText treats a parameter's index in this list as its field
        /// number.
        /// </summary>
        private readonly List<Parameter> _parameterList = new List<Parameter>();
        public bool _isExtendedInstruction;

        public string Name => _nameStr ?? "INVALID";

        public bool IsMask => _maskStr != null && _maskStr.Length > 0;

        public List<Parameter> ParameterList => _parameterList;

        public Instruction(string nameStr, string opcodeStr, string maskStr, string parameterStr, string fullNumeStr, string statusStr, bool isExtendedInstruction)
        {
            _nameStr = nameStr;
            _opcodeStr = opcodeStr;
            _maskStr = maskStr;
            _parametersStr = parameterStr;
            _fullNameStr = fullNumeStr;
            _statusStr = statusStr;
            _isExtendedInstruction = isExtendedInstruction;
        }

        public void AddSyntax(string syntaxStr)
        {
            _syntaxStr = syntaxStr;
        }

        public void AddExample(string exampleStr)
        {
            _exampleStr = exampleStr;
        }

        public void AddParameter(Parameter parameter)
        {
            _parameterList.Add(parameter);
        }

        /// <summary>
        /// Both outputs stay -1 and the result is FAIL when the opcode text is null, empty, or
        /// unreadable as both binary and hex.
        /// </summary>
        public PASSFAIL GetBits(out int numBits, out int bitPattern)
        {
            var ret = PASSFAIL.FAIL;
            numBits = -1;
            bitPattern = -1;
            if (_opcodeStr != null && _opcodeStr.Length > 0)
            {
                try
                {
                    // Text made only of 0s and 1s parses as binary, and its width is its character
                    // count. For example, "0101" gives pattern 5 and 4 bits. A hex opcode written
                    // only with 0 and 1 digits also takes this path.
                    bitPattern = Convert.ToInt32(_opcodeStr, 2);
                    numBits = _opcodeStr.Length;
                    ret = PASSFAIL.PASS;
                }
                catch
                {
                }

                // Binary parsing failed, so the opcode is read as hex and the width is the number
                // of set bits in the mask; a mask of F0 gives 4 bits. If the mask throws,
                // bitPattern may already hold the hex value, but the result stays FAIL.
                if (ret != PASSFAIL.PASS)
                {
                    try
                    {
                        bitPattern = Convert.ToInt32(_opcodeStr, 16);
                        var maskPattern = Convert.ToUInt32(_maskStr, 16);
                        numBits = 0;
                        while (maskPattern != 0)
                        {
                            if ((maskPattern & 1) != 0)
                            {
                                numBits++;
                            }
                            maskPattern = maskPattern >> 1;
                        }

                        ret = PASSFAIL.PASS;
                    }
                    catch
                    {
                    }
                }
            }
            
            return ret;
        }

        public void Print(int opcodeNum)
        {
            var txtStr = string.Format("  {0,-10} {1,-16} {2,4} {3,-20}", _nameStr, _opcodeStr, _parametersStr, _fullNameStr);
            // Prints the two-digit index before the padded columns, then each parameter on its own
            // indented line below.
            Console.Out.WriteLine(opcodeNum.ToString("D2") + txtStr);
            var parameterNum = 0;
            foreach (var parameter in _parameterList)
            {
                parameter.Print(parameterNum++);
            }
        }

        /// <summary>
        /// For a field number that matches a parameter with syntax, returns that parameter's name,
        /// its syntax, and the description of every register name equal to fieldStr ignoring case.
        /// A negative number, invalid fieldStr, an index past the list, or a parameter without
        /// syntax all lead to the instruction-level text instead.
        /// </summary>
        public string GetFieldToolTipText(int fieldNum, string fieldStr)
        {
            var ret = "";
            if (fieldNum >= 0 && AshUtil.IsValidStr(fieldStr))
            {
                var parameterNum = 0;
                foreach (var parameter in _parameterList)
                {
                    if (fieldNum == parameterNum)
                    {
                        var syntaxStr = parameter._syntaxStr;
                        if (!AshUtil.IsValidStr(syntaxStr))
                        {
                            break;
                        }

                        ret = "PARAMETER: " + parameter._argumentNameStr + Environment.NewLine +
                              Environment.NewLine;
                        ret = ret + syntaxStr + Environment.NewLine + Environment.NewLine;

                        foreach (var item in parameter.StringCombinationList)
                        {
                            if (AshUtil.StrEqualsCaseIgnore(fieldStr, item.Name))
                            {
                                ret = ret + item.Name + ":  " + item.Description + Environment.NewLine;
                            }
                        }

                        break;
                    }

                    parameterNum++;
                }
            }

            if (!AshUtil.IsValidStr(ret))
            {
                // This fallback wraps the instruction syntax at 80 columns, so AddSyntax must have
                // been called before any tooltip is requested. The syntax is trimmed here without
                // a null check.
                ret = AshUtil.WordWrap(_syntaxStr.Trim(), 80);
                if (AshUtil.IsValidStr(_exampleStr))
                {
                    ret = ret + Environment.NewLine + "EXAMPLE:" + Environment.NewLine + _exampleStr;
                }
            }
            return ret.Trim();
        }

        public void SetArchitecture(Architecture architecture)
        {
            _architecture = architecture;
        }

        /// <summary>
        /// Reads the version from AsmGtm.GtmArchitechture on every call, so the answer follows that
        /// setting. errorStr is empty on PASS.
        /// </summary>
        public PASSFAIL CheckArchitectureSupport(out string errorStr)
        {
            var ret = PASSFAIL.FAIL;
            errorStr = "";
            var arch = AsmGtm.GtmArchitechture;

            if (_architecture.IsSuppored(arch))
            {
                ret = PASSFAIL.PASS;
            }
            else
            {
                errorStr = "Instruction '" + Name.ToUpper() + "' is not supported by GTM architecture " + arch.ToString();
            }
            return ret;
        }

        public override string ToString()
        {
            return Name + ", [Mask=" + IsMask + "]";
        }
    }
}

/*
 * Describes one operand field of an instruction: its type name, where it sits in the opcode word,
 * its allowed range and, for register operands, the names that may be written in it. GetBits works
 * out width and position. The offset comes from an explicit decimal offset or, failing that, from
 * a fixed table keyed by type and mask. The width then comes from the type name, with the length
 * of the always-bits text as a last resort. CheckRange validates operand values against the bounds
 * and quad alignment, and the string-combination list feeds tooltips and GetPrettyStringList.
 */
using System.Collections.Generic;
using System;
using DevTool;

namespace AsmGtm
{
    public class Parameter
    {
        private readonly string _typeStr;
        public string _offsetStr;
        private readonly string _minStr;
        private readonly string _maxStr;
        /// <summary>
        /// Decimal text read by GetImpliedVal.
        /// </summary>
        private readonly string _impliedValStr;
        private readonly bool _isQuadAligned;
        public string _maskStr;
        public string _argumentNameStr;
        public string _stringNumberStr;
        public string _syntaxStr;
        /// <summary>
        /// Binary digits that GetBits returns as alwaysBitPattern for type "always". Their length
        /// also serves as the width when the type name gives none.
        /// </summary>
        public string _alwaysBitsStr;

        private readonly List<StringCombination> _stringCombinationList = new List<StringCombination>();

        public string Type => _typeStr;

        /// <summary>
        /// Parses as decimal and throws on other text. A missing offset reads as 0 here, whereas
        /// GetBits reports -1 for it.
        /// </summary>
        public int OffsetVal => _offsetStr != null ? Int32.Parse(_offsetStr) : 0;

        /// <summary>
        /// Range checking happens only when both bounds exist; with either one missing, CheckRange
        /// accepts every value.
        /// </summary>
        public bool IsMinMaxValid => _minStr != null && _maxStr != null;

        /// <summary>
        /// Bounds may be written in decimal or hex and go through StrToVal; a missing bound falls
        /// back to the full int range.
        /// </summary>
        public int MinVal => _minStr != null ? StrToVal(_minStr) : Int32.MinValue;

        public int MaxVal => _maxStr != null ? StrToVal(_maxStr) : Int32.MaxValue;

        public bool IsQuadAligned => _isQuadAligned;

        public bool IsMask => _maskStr != null;

        public string Name => _argumentNameStr ?? "INVALID";

        public List<StringCombination> StringCombinationList => _stringCombinationList;

        /// <summary>
        /// A parameter counts as a register operand exactly when it has at least one named
        /// combination.
        /// </summary>
        public bool IsRegister => _stringCombinationList.Count > 0;

        public Parameter(string typeStr, string offsetStr, string maskStr, string minStr, string maxStr, string impliedValStr, string quadAlignedStr, string argumentNameStr, string stringNumberStr,
            string alwaysBitsStr)
        {
            _typeStr = typeStr;
            _offsetStr = offsetStr;
            _maskStr = maskStr;
            _argumentNameStr = argumentNameStr?.Trim();
            _stringNumberStr = stringNumberStr;
            _alwaysBitsStr = alwaysBitsStr;

            _minStr = minStr;
            _maxStr = maxStr;
            
            _impliedValStr = impliedValStr;
            // Only the text "true", in any case, turns on quad alignment; null or any other text
            // leaves it off.
            _isQuadAligned = quadAlignedStr != null && AshUtil.StrEqualsCaseIgnore(quadAlignedStr, "true");
        }

        /// <summary>
        /// Converts decimal or hex bound text through GetDecOrHexInt and returns whatever that call
        /// writes to val32.
        /// </summary>
        private int StrToVal(string str)
        {
            AshUtil.GetDecOrHexInt(str, out int val32);
            var ret = val32;
            return ret;
        }

        /// <summary>
        /// Checks run in the order min, max, then alignment, so only the first failure is reported.
        /// errorCode is written only on failure, and the caller's value is kept otherwise.
        /// Alignment is tested only when both bounds exist. Example with range 0 to 0x1FFC and quad
        /// alignment: 6 passes both bounds, but 6 &amp; 3 is 2, so it fails as unaligned.
        /// </summary>
        public PASSFAIL CheckRange(int val, out string errorStr, ref ErrorCode errorCode)
        {
            var ret = PASSFAIL.PASS;
            errorStr = "";
            if (IsMinMaxValid)
            {
                var rangeStr = "Valid range is between " + _minStr + " and " + _maxStr;
                if (val < MinVal)
                {
                    errorCode = ErrorCode.ValueMinNotMet;
                    errorStr = "The number is too small. " + rangeStr;
                    ret = PASSFAIL.FAIL;
                }
                else if (val > MaxVal)
                {
                    errorCode = ErrorCode.ValueMaxExceeded;
                    errorStr = "The number is too Big. " + rangeStr;
                    ret = PASSFAIL.FAIL;
                }
                else if (IsQuadAligned && ((val & 0x3) != 0))
                {
                    errorStr = "Addresses must be alligned to a quad boundary, e.g., 0x4, 0x8, 0xC, ...";
                    errorCode = ErrorCode.AddressNotAllignedToQuadBoundary;
                    ret = PASSFAIL.FAIL;
                }
            }
            return ret;
        }

        /// <summary>
        /// A null or non-decimal string gives FAIL. TryParse also sets impliedVal to 0 in that
        /// case, so callers should use the value only on PASS.
        /// </summary>
        public PASSFAIL GetImpliedVal(ref int impliedVal)
        {
            var ret = PASSFAIL.FAIL;
            try
            {
                if (Int32.TryParse(_impliedValStr, out impliedVal))
                {
                    ret = PASSFAIL.PASS;
                }
            }
            catch
            {
            }
            return ret;
        }

        /// <summary>
        /// All three outputs start at -1. For type "always", the always-bits text must parse as
        /// binary or the call fails at once.
        /// </summary>
        public PASSFAIL GetBits(out int numBits, out int offset, out int alwaysBitPattern)
        {
            numBits = -1;
            offset = -1;
            alwaysBitPattern = -1;

            if (_typeStr != null && _typeStr == "always")
            {
                try
                {
                    alwaysBitPattern = Convert.ToInt32(_alwaysBitsStr, 2);
                }
                catch
                {
                    return PASSFAIL.FAIL;
                }
            }

            // An explicit decimal offset takes priority. The mask table below is then skipped, and
            // the width is left to the type name.
            if (_offsetStr != null && _offsetStr.Length > 0)
            {
                try
                {
                    offset = Convert.ToInt32(_offsetStr, 10);
                }
                catch
                {
                    return PASSFAIL.FAIL;
                }
            }
            else if (_maskStr != null && _maskStr.Length > 0)
            {
                var maskPattern = UInt32.MaxValue;
                try
                {
                    maskPattern = Convert.ToUInt32(_maskStr, 16);
                    
                    // With no offset, only these exact type and mask pairs are recognised, each
                    // fixing both width and offset; any other pair fails. For example, GREG with
                    // mask 0x00700000 gives 3 bits at offset 20.
                    if (Type == "XOREG" && maskPattern == 0x0F004000)
                    {
                        numBits = 5;
                        offset = 14;
                    }
                    else if (Type == "XOREG" && maskPattern == 0x00F01000)
                    {
                        numBits = 5;
                        offset = 12;
                    }
                    else if (Type == "WXREG" && maskPattern == 0x00F01000)
                    {
                        numBits = 5;
                        offset = 16;
                    }
                    else if (Type == "BAREG" && maskPattern == 0x00F01000)
                    {
                        numBits = 5;
                        offset = 12;
                    }
                    else if (Type == "OREG" && maskPattern == 0x0f000000)
                    {
                        numBits = 4;
                        offset = 12;
                    }
                    else if (Type == "AREG" && maskPattern == 0x0f000000)
                    {
                        numBits = 4;
                        offset = 12;
                    }
                    else if (Type == "OREG" && maskPattern == 0x00F00000)
                    {
                        numBits = 4;
                        offset = 12;
                    }
                    else if (Type == "GREG" && maskPattern == 0x07000000)
                    {
                        numBits = 3;
                        offset = 12;
                    }
                    else if (Type == "GREG" && maskPattern == 0x00700000)
                    {
                        numBits = 3;
                        offset = 20;
                    }
                    else
                    {
                        return PASSFAIL.FAIL;
                    }
                }
                catch
                {
                    return PASSFAIL.FAIL;
                }
            }
            else
            {
                return PASSFAIL.FAIL;
            }

            // The type name then sets or overrides the width. A type missing from this chain, such
            // as XOREG, keeps the width the mask table gave. With offset "4" and type num_8bit,
            // the result is 8 bits at offset 4.
            if (_typeStr != null)
            {
                if (_typeStr == "enum_1bit")
                {
                    numBits = 1;
                }
                else if (_typeStr == "enum_2bit")
                {
                    numBits = 2;
                }
                else if (_typeStr == "enum_3bit")
                {
                    numBits = 3;
                }
                else if (_typeStr == "enum_4bit")
                {
                    numBits = 4;
                }
                else if (_typeStr == "enum_5bit")
                {
                    numBits = 5;
                }
                else if (_typeStr == "enum_6bit")
                {
                    numBits = 6;
                }
                else if (_typeStr == "num_2bit")
                {
                    numBits = 2;
                }
                else if (_typeStr == "num_4bit")
                {
                    numBits = 4;
                }
                else if (_typeStr == "bit_position_4bit")
                {
                    numBits = 4;
                }
                else if (_typeStr == "bit_position_5bit")
                {
                    var maskPattern = Convert.ToUInt32(_maskStr, 16);
                    numBits = 5;
                }
                else if (_typeStr == "num_5bit")
                {
                    numBits = 5;
                }
                else if (_typeStr == "num_6bit")
                {
                    numBits = 6;
                }
                else if (_typeStr == "num_8bit")
                {
                    numBits = 8;
                }
                else if (_typeStr == "num_9bit")
                {
                    numBits = 9;
                }
                else if (_typeStr == "num_10bit")
                {
                    numBits = 10;
                }
                else if (_typeStr == "num_16bit")
                {
                    numBits = 16;
                }
                else if (_typeStr == "addr_pc_13bit_quad_aligned")
                {
                    numBits = 13;

                }
                else if (_typeStr == "addr_data_13bit_quad_aligned")
                {
                    numBits = 13;

                }
                else if (_typeStr == "num_14bit_quad_aligned")
                {
                    numBits = 14;

                }
                else if (_typeStr == "num_24bit")
                {
                    numBits = 24;
                }
            }

            // Reaching this point means an offset was found, so any positive width completes the
            // field.
            if (numBits > 0)
            {
                return PASSFAIL.PASS;
            }

            // Fallback when no width came from the type or mask: the length of the always-bits
            // text, so "101" gives 3 bits.
            if (_alwaysBitsStr != null && _alwaysBitsStr.Length > 0)
            {
                try
                {
                    numBits = _alwaysBitsStr.Length;
                }
                catch
                {
                    return PASSFAIL.FAIL;
                }

                return PASSFAIL.PASS;
            }

            return PASSFAIL.FAIL;
        }

        public void AddSyntax(string syntaxStr)
        {
            _syntaxStr = syntaxStr;
        }

        public void AddStringCombination(StringCombination stringCombination)
        {
            _stringCombinationList.Add(stringCombination);
        }

        public void Print(int parameterNum)
        {
            var txtStr = string.Format("  {0,-10} {1,-16} {2,4} {3,-20}", _typeStr, _offsetStr, _argumentNameStr, _stringNumberStr);
            Console.Out.WriteLine("    " + parameterNum.ToString("D2") + txtStr);
            var stringCombinationNum = 0;
            foreach (var stringCombination in _stringCombinationList)
            {
                stringCombination.Print(stringCombinationNum++);
            }
        }

        public override string ToString()
        {
            var rangeStr = "";
            if (IsMinMaxValid)
            {
                rangeStr = "  [" + MinVal + " to " + MaxVal + "]";
            }
            return Name + ", [mask=" + IsMask + "], [" + Type + "]  , " + rangeStr;
        }

        /// <summary>
        /// Joins register names in upper case with commas, e.g. a and b give "A,B". The leading
        /// comma is cut off, and an empty list gives an empty string.
        /// </summary>
        public string GetPrettyStringList()
        {
            var ret = "";
            foreach (var stringCombination in StringCombinationList)
            {
                ret = ret + "," + stringCombination.Name.ToUpper();
            }
            if (ret.Length > 0)
            {
                ret = ret.Substring(1);
            }
            return ret;
        }
    }
}

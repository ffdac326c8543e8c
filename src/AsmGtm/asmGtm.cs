/*
 * Assembles timer-module microcode one instruction at a time and serves editor help from the same
 * data. The constructor runs ParseSyntax, which reads an embedded XML resource into Instruction
 * objects with their Parameters and StringCombinations; every later call searches that list.
 * GetOpcode takes a tokenised line and checks architecture, operand count, ranges, quad alignment
 * and register choices. It ORs each field into a 32-bit word and marks symbolic operands on
 * OneOpcode so they can be fixed up later. GetToolTipText and GetAutoCompleteList run the opcode
 * regex over an editor line and map the cursor column to an operand index. The selected
 * architecture is static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Security.Policy;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using DevTool;




namespace AsmGtm
{
    public class AsmGtm
    {
        public const int        DEFAULT_GTM_MAX_ADDRESS     = 6140;                    // DO NOT CHANGE UNLESS THIS CHANGES IN CAL/GTM ASM in GTMs RAM MAP 
        public const int        DEFAULT_GTM_TOTAL_RAM_BYTES = 6144;
        public const short      INVALID_OPCODE              = 0x1234;
        /// <summary>
        /// Counter that ReadOneParameterFromXml bumps for every StringCombination named gain5.79;
        /// it has no effect on what is parsed.
        /// </summary>
        public int              g_bkpnt;
        /// <summary>
        /// Counter that ReadOneInstructionFromXml bumps each time it reads an instruction named
        /// mrdi.
        /// </summary>
        public int              parseSyntaxDbg;
        /// <summary>
        /// Alternation of every mnemonic the editor regexes recognise, embedded in BaseOpcodes.
        /// BaseOpcodes lets word characters follow the mnemonic, so an entry listed before a longer
        /// one, such as add before addc, still yields the whole token addc. The tooltip and
        /// autocomplete regexes add no IgnoreCase option, so only lowercase mnemonics are found
        /// there.
        /// </summary>
        private const String    _regexOpcodesGtm = "(add|addc|addl|and|andl|ard|ardi|asl|asrs|asru|ats|atsl|atu|atul|awr|awri|brd|brdi|bt|btl|bwr|bwri|call|calli|clrb|divs|divu|jbc|jbci|jbs|jbsi|jmp|jmpi|maxs|maxu|mins|minu|mov|movl|mrd|mrdi|mrdio|muls|mulu|mwr|mwri|mwril|mwrio|mwrl|nard|nardi|neg|nop|or|orl|pop|push|ret|setb|shl|shr|sub|subc|subl|wuce|wurcx|wurm|wurmx|xchb|xor|xorl)";
        /// <summary>
        /// Matches the member list of a databank body. Each sint24 or uint24 declaration captures
        /// its name in the group of that type, and any other non-blank run lands in the error
        /// group. The error alternative comes last, so it only takes text that the declarations
        /// could not match at that position.
        /// </summary>
        public const String     RegexVarStr = @"(sint24\s+(?<sint24>\w+)\s*)|(uint24\s+(?<uint24>\w+)\s*)|(?<error>[\S]+)";
        // Reads the embedded syntax file, then re-creates descriptions of its instructions so this class
        // can assemble and disassemble.
        public AsmGtm(String syntaxStreamName)
        {
            // ParseSyntax reports its own problems through Gasket.Bug and stops at the first
            // unreadable element, so the instruction list holds whatever was read before that
            // point.
            ParseSyntax(syntaxStreamName);
        }
        /// <summary>
        /// Finds the instruction the cursor sits in and returns the help text for the mnemonic or
        /// the operand under it. Returns PASS only when some opcode match spans the cursor. The
        /// text is 'This is not a valid opcode' when the mnemonic matched the regex but has no
        /// entry in the instruction list. Exceptions are logged and leave FAIL.
        /// </summary>
        public PASSFAIL GetToolTipText(String lineStr, int positionInString, out String syntaxStr)
        {
            PASSFAIL passFail = PASSFAIL.FAIL;
            syntaxStr = "";

            try 
            {                
                // A line can yield several matches, because any character outside the operand
                // class ends one match and the scan goes on; each match is tested against the
                // cursor on its own.
                Regex regex = new Regex(TooltipRegexStr, RegexOptions.CultureInvariant);
                MatchCollection matches = regex.Matches(lineStr);
                if (matches.Count == 0) return passFail;
                foreach (Match match in matches)
                {
                    // The opcode group is the whole match: the mnemonic plus all operand text
                    // after it. The span test below is therefore true anywhere on the instruction,
                    // not only on the mnemonic.
                    Group opcodeGroup = match.Groups["opcode"];

                        if(opcodeGroup.Success)
                        {
                            String opcodeBaseStr = "";
                            int opcodeGroupStartInString    = 0;
                            int opcodeGroupEndInString      = 0;

                            if(opcodeGroup.Success)
                            {
                                opcodeGroupStartInString = opcodeGroup.Index;
                                opcodeGroupEndInString = opcodeGroupStartInString + opcodeGroup.Length;
                            }

                            // Keeps the match only when MinMaxInt leaves the cursor unchanged,
                            // meaning it lies between the group's start and end with both ends
                            // included. A cursor just past the last operand therefore still
                            // counts.
                            if (positionInString == AshUtil.MinMaxInt(opcodeGroupStartInString, positionInString, opcodeGroupEndInString))
                            {
                                passFail = PASSFAIL.PASS;

                                
                                String opcodeLineStr = match.Value;
                                // Tokens are runs of word characters, backslash, dot, dash and
                                // colon, so commas and blanks separate them. The first token is
                                // the mnemonic and the rest are the operands in order.
                                Regex opcodeLineRegex         = new Regex("[\\w\\\\.\\-\\:]+", RegexOptions.CultureInvariant);
                                List<String> badParameterList = new List<String>();
                                MatchCollection opcodeFields  = opcodeLineRegex.Matches(opcodeLineStr);

                                Boolean foundInstruction = true;
                                

                                opcodeBaseStr = "";
                                String field = "";
                                int fieldNum = 0;

                                // Counts how many whole tokens lie before the cursor. Example for
                                // 'add r1, r2' with the cursor at column 5: 'add' ends its window
                                // at 0+3+1=4, and 5 is not below 4, so fieldNum becomes 1. 'r1'
                                // starts at 4 and its window ends at 4+2+1=7; 5 is below 7, so the
                                // loop stops with fieldNum 1 and field 'r1'.
                                foreach (Match innerMatch in opcodeFields)
                                {
                                    if (foundInstruction)
                                    {
                                        opcodeBaseStr = innerMatch.Value;
                                        foundInstruction = false;
                                    }
                                    else
                                    {
                                        // field is set before the cursor test, so after a break it
                                        // holds the operand under the cursor, not the one before
                                        // it.
                                        field = innerMatch.Value;
                                    }

                                    int fieldStartPos = innerMatch.Index;
                                    // innerMatch.Index is relative to match.Value, so the group
                                    // start is added to turn it into a line column. This works
                                    // because the opcode group starts where the whole match
                                    // starts.
                                    int val = opcodeGroupStartInString + fieldStartPos + innerMatch.Length + 1;

                                    if (positionInString < val)
                                    {
                                        // +1 1 so even at "add r1 |  client" it knows "client" is field 1
                                        // but the cursor is at field 0!
                                        break;
                                    }
                                    
                                    fieldNum++;
                                }

                                // Reached only if the match produced no token at all; it is
                                // reported as an internal error and returns FAIL.
                                if (!AshUtil.IsValidStr(opcodeBaseStr))
                                {
                                    Gasket.Bug("Found a syntax match, but then not there?");
                                    return PASSFAIL.FAIL;
                                }
                                // This lookup is case-sensitive, unlike FindInstr, but the regex
                                // has already matched only lowercase mnemonics.
                                Instruction instr = _instructionLst.Find(
                                    delegate(Instruction sc)
                                    {
                                        return (AshUtil.StrEqualsCaseSensitive(opcodeBaseStr, sc.Name));
                                    }
                                );

                                if (instr == null)
                                {
                                    syntaxStr = "This is not a valid opcode";
                                }
                                else
                                {                                
                                    // fieldNum is 0 on the mnemonic, so the index passed is -1
                                    // there and 0 for the first operand; field is still empty when
                                    // the cursor is on the mnemonic.
                                    syntaxStr = instr.GetFieldToolTipText(fieldNum - 1, field);
                                }
                            }
                        }
                }
            }
            catch
            (Exception e)
            {
                Gasket.Bug(e, 0xDF6316DD);
            }
            return passFail;            
        }

        
        /// <summary>
        /// Recognised numeric forms, each anchored to the whole token. 0x1F, h#1F and $1F are hex;
        /// 12, d#12 and -12 are decimal; b#101 is binary. GetConstantValue adds IgnoreCase, so 0X1f
        /// also counts as hex. Register names and labels match none of the forms.
        /// </summary>
        public const String         Constants = @"^0x(?<hex>[0-9a-fA-F]+$)|^h#(?<hex>[0-9a-fA-F]+$)|^\$(?<hex>[0-9a-fA-F]+$)|^(d#)?(?<dec>[0-9]*$)|^(?<dec>\-[0-9]*$)|^b#(?<binary>[0-1]+$)";
        /// <summary>
        /// Returns the live list itself, so a caller that adds or removes entries changes what
        /// every lookup in this class sees.
        /// </summary>
        public List<Instruction>     InstructionList { get { return _instructionLst; } }
        private List<Instruction>    _instructionLst = new List<Instruction>();
        /// <summary>
        /// The default architecture, which ResetDefaultArchitecture restores and
        /// GetDefaultGtmArchitecture reports. Both architecture fields are static, so every AsmGtm
        /// instance in the process shares them.
        /// </summary>
        private static GtmArchitecture _gtmDefaultArchitechture = GtmArchitecture.MCS_VERSION_3_1;
        /// <summary>
        /// The architecture currently in force, read through GtmArchitechture; it can differ from
        /// the default while an inline setting applies.
        /// </summary>
        private static GtmArchitecture _gtmActiveArchitechture = _gtmDefaultArchitechture;
        /// <summary>
        /// Each variable and each opcode takes one 4-byte word, so a word address is a byte address
        /// divided by 4; CheckValue makes the same division for quad addresses.
        /// </summary>
        static public int  BytesPerVariable { get { return 4; } }
        static public int  BytesPerOpcode { get { return 4; } }
        static public GtmArchitecture GtmArchitechture { get { return _gtmActiveArchitechture; } }
        public static void ResetDefaultArchitecture() {_gtmActiveArchitechture = _gtmDefaultArchitechture;}


        /// <summary>
        /// Always changes the active architecture. Only when isInline is IsLine.No does the value
        /// also become the default that ResetDefaultArchitecture returns to, so an inline change
        /// lasts until the next reset or the next call here.
        /// </summary>
        public static void SetGtmVersion(GtmArchitecture val, IsLine isInline) 
        {
            _gtmActiveArchitechture = val;
            if (isInline == IsLine.No)
                _gtmDefaultArchitechture = val;
        }

        /// <summary>
        /// Prints every instruction with its index, then waits for a key press on the console
        /// before returning.
        /// </summary>
        public void Dump()
        {
            Int32 instrCount = 0;
            foreach (Instruction instr in _instructionLst)
            {
                instr.Print(instrCount++);
            }
            System.Console.ReadKey();
        }
        // Gets the names of all known instructions
        public void GetInstructionList(out List<String> instrList)
        {
            instrList = new List<string>();
            foreach (Instruction instr in _instructionLst)
            {
                // Names come out in the order the syntax XML defined the instructions.
                instrList.Add(instr._nameStr);
            }
        }

        /// <summary>
        /// ORs bitPattern, shifted left by offset, into opcode and always returns PASS. numBits
        /// does not limit the pattern, so callers must pass a value already reduced to the field
        /// width, as CheckValue does for immediates. Bits already set in opcode are never cleared.
        /// Example: offset 20 and pattern 0x5 add 0x00500000.
        /// </summary>
        private PASSFAIL SetOpcodeBits(Int32 offset, Int32 numBits, Int32 bitPattern, ref Int32 opcode)
        {            
            Int32 retVal = (Int32)PASSFAIL.PASS;

            opcode = opcode | (bitPattern << (Int32)offset);
            return ((PASSFAIL)retVal);
        }    
        /// <summary>
        /// Places a register code into a split register field, with the layout chosen by type and
        /// name. For XOREG, WXREG and BAREG the low four bits go to a nibble and bit 4 goes to a
        /// separate bit. AREG and OREG use only the low four bits, and GREG only the low three. Any
        /// other type and name pair returns FAIL without touching opcode.
        /// </summary>
        public PASSFAIL SetOpcodeMask(String typeStr, String nameStr, Int32 bitPattern, ref Int32 opcode)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            if (typeStr == "XOREG" && nameStr == "A")
            {
                // Operand A: the low nibble goes to bits 24-27 and bit 4 goes to bit 14. Example:
                // code 0x13 gives 0x03000000 | 0x4000 = 0x03004000.
                opcode = opcode | (((bitPattern & 0xF) << 24) | ((bitPattern & 0x10) << 10) | 0);
            }
            else if (typeStr == "OREG" && nameStr == "A")
            {
                opcode = opcode | (((bitPattern & 0xF) << 24) | 0);
            }
            else if (typeStr == "AREG" && nameStr == "A")
            {
                opcode = opcode | (((bitPattern & 0xF) << 24) | 0);
            }
            else if (typeStr == "GREG" && nameStr == "A")
            {
                // GREG keeps three bits, so a code above 7 loses its higher bits; for example 0x9
                // lands as 1 in bits 24-26.
                opcode = opcode | (((bitPattern & 0x7) << 24) | 0);
            }
            else if (typeStr == "XOREG" && nameStr == "B")
            {
                // Operand B: the low nibble goes to bits 20-23 and bit 4 goes to bit 12. Example:
                // code 0x1A gives 0x00A00000 | 0x1000 = 0x00A01000.
                opcode = opcode | (((bitPattern & 0xF) << 20) | ((bitPattern & 0x10) << 8) | 0);
            }
            else if (typeStr == "WXREG" && nameStr == "B")
            {
                opcode = opcode | (((bitPattern & 0xF) << 20) | ((bitPattern & 0x10) << 8) | 0);
            }
            else if (typeStr == "BAREG" && nameStr == "B")
            {
                opcode = opcode | (((bitPattern & 0xF) << 20) | ((bitPattern & 0x10) << 8) | 0);
            }
            else if (typeStr == "AREG" && nameStr == "B")
            {
                opcode = opcode | (((bitPattern & 0xF) << 20) | 0);
            }
            else if (typeStr == "OREG" && nameStr == "B")
            {
                opcode = opcode | (((bitPattern & 0xF) << 20) | 0);
            }
            else if (typeStr == "GREG" && nameStr == "B")
            {
                opcode = opcode | (((bitPattern & 0x7) << 20) | 0);
            }
            else
            {
                passFail = PASSFAIL.FAIL;
            }
            return (passFail);
        }

    // Finds the instruction in the active instruction list
    public PASSFAIL FindInstr(String str, out Instruction instr)
    {
        // Lowercases the mnemonic before an exact comparison, so 'ADD' and 'add' both find the add
        // entry, but an entry whose Name holds capitals can't be found this way. The first entry
        // with that name wins.
        String opcodeStr = str.ToLower();
        instr = null;
            foreach (Instruction chkInstr in _instructionLst)
            {
               if (opcodeStr == chkInstr.Name)
               {
                   instr = chkInstr;
                   break;
               }
           }

           if (instr == null)
           {
               return (PASSFAIL.FAIL);
           } 
           
           return (PASSFAIL.PASS);
    }

    /// <summary>
    /// Builds one 32-bit opcode from parList, whose first entry is the mnemonic and whose other
    /// entries are the operands in source order. On success the word goes into oneOpcode.Opcode. On
    /// failure errorCode and errorString say why. Every consumed token is appended to
    /// oneOpcode.FieldList. Operands that are not numbers are recorded with SetLabel. parList can
    /// gain an implied operand as a side effect.
    /// </summary>
    public PASSFAIL GetOpcode(List<String> parList, FileName fileName, int line,
                              ref OneOpcode oneOpcode, ref ErrorCode errorCode, ref String errorString)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            Int32 opcode = 0;
            Instruction instr = null;
            errorCode = ErrorCode.NoError;
            errorString = "";
            // Counts 'always' parameters, which consume no token, so the final count check can
            // subtract them.
            int numberOfAlwaysParameters = 0;

            if (parList.Count < 1)
            {
                errorCode = ErrorCode.UnknownError;
                errorString = "Unknown Error";
                passFail = PASSFAIL.FAIL;
            }
            else if (FindInstr(parList[0], out instr) != PASSFAIL.PASS)
            {
                errorCode = ErrorCode.UnrecognizedInstruction;
                errorString = "Unrecognized instruction:  '" + parList[0] + "'";
                passFail = PASSFAIL.FAIL;
            }
            else if (parList.Count < instr.ParameterList.Count)
            {
                errorCode = ErrorCode.TooFewParameters;
                errorString = "Too few parameters";
                passFail = PASSFAIL.FAIL;
            }

            else if(instr.CheckArchitectureSupport(out errorString) == PASSFAIL.FAIL)
            {
                errorCode = ErrorCode.NotSupportedInstrInArchitecture;
                passFail = PASSFAIL.FAIL;
                // it sets the error string so we know why
            }

            else
            {
                // Negative values are allowed unless the instruction is one of the quad-address
                // accesses listed next.
                Boolean areNegativeAddressesLegal = true;
                Boolean isQuadAddr = false;

                // These memory and bus accesses take byte addresses that must be multiples of 4,
                // are stored as word addresses and, by default, may not be negative.
                if (instr.Name == "mrd" || instr.Name == "mrdi" ||
                    instr.Name == "mwr" || instr.Name == "mwrl" || instr.Name == "mwri" || instr.Name == "mwril"
                    || instr.Name == "bwr" || instr.Name == "brd"
                )
                {
                    isQuadAddr = true;
                    areNegativeAddressesLegal = false;
                }


                // FieldList starts with the mnemonic as typed, and each consumed operand token
                // follows it, so its indices line up with parList.
                oneOpcode.FieldList.Add(parList[0]);
                Int32 instructionOffset, instructionBitPattern;
                if (instr.GetBits(out instructionOffset, out instructionBitPattern) != PASSFAIL.PASS)
                {
                    Gasket.Bug("Unable to get an instructions bits");
                    passFail = PASSFAIL.FAIL;
                }
                else if (instr.IsMask)
                {
                    opcode = instructionBitPattern;
                }
                else if (SetOpcodeBits(0, instructionOffset, instructionBitPattern, ref opcode) != PASSFAIL.PASS)
                {
                    Gasket.Bug("Unable to set an instructions bits");
                    passFail = PASSFAIL.FAIL;
                }

                // num indexes parList. It starts at 1, past the mnemonic, and advances only when a
                // parameter that is not 'always' consumes a token.
                Int32 num = 1;
                foreach (Parameter parameter in instr.ParameterList)
                {
                    Int32 numBits, offset, bitPattern;
                    if (parameter.GetBits(out numBits, out offset, out bitPattern) != PASSFAIL.PASS)
                    {
                        Gasket.Bug("Unable to get a parameters bits");
                        passFail = PASSFAIL.FAIL;
                        break;
                    }
                    else if(parameter.Type == "always")
                    {
                        numberOfAlwaysParameters++;
                        if (SetOpcodeBits(offset, numBits, bitPattern, ref opcode) != PASSFAIL.PASS)
                        {
                            Gasket.Bug("Unable to set an instruction's 'always' bits");
                            passFail = PASSFAIL.FAIL;
                        }
                    }
                    else
                    {

                        // When every typed token has been used and this parameter defines an
                        // implied value, that value is appended as if it had been typed. Example:
                        // with parList {mnemonic, r1} and num 2, Count equals num, so the implied
                        // value becomes token 2.
                        Int32 implied_val = -1;
                        if (parList.Count == num && parameter.GetImpliedVal(ref implied_val) == PASSFAIL.PASS)
                        {
                            parList.Add(implied_val.ToString());
                        }

                        if (parList.Count <= num)
                        {
                            errorCode = ErrorCode.MissingParameter;
                            errorString = "Missing parameter: " + num.ToString();
                            passFail = PASSFAIL.FAIL;
                            break;


                        }

                        String tokenStr = parList[num++];
                        oneOpcode.FieldList.Add(tokenStr);

                        Int32 numericValue = -1;
                        Boolean isSignedNum = false;
                        // isSignedNum comes back true only for decimal input, and that selects the
                        // signed range in CheckValue.
                        Boolean isNumber = GetConstantValue(tokenStr, ref numericValue, ref isSignedNum);
                        Boolean isValidImmediateValue = IsValidImmediate(parameter.Name);

                        // Once any parameter allows a negative minimum, negative values are
                        // accepted for it and for every later parameter of this instruction, since
                        // the flag is never set back to false here.
                        if (parameter.IsMinMaxValid && parameter.MinVal < 0)
                        {
                            // If the value can support a negative value
                            areNegativeAddressesLegal = true;
                        }
                        // For accesses that forbid negatives, the value is also treated as
                        // unsigned, so CheckValue applies the unsigned range test.
                        if (areNegativeAddressesLegal == false)
                        {
                            isSignedNum = false;
                            if (isNumber && isValidImmediateValue && numericValue < 0)
                            {
                                errorString = "Negative addresses are not allowed for this type of memory access";
                                errorCode = ErrorCode.ValueOutsideValidRange;
                                passFail = PASSFAIL.FAIL;
                                break;
                            }

                        }

                        // Dest is a jump target. A number is placed directly; anything else is
                        // taken as a code label and its bits are left zero in opcode for the
                        // fixup.
                        if (parameter.Name == "Dest")
                        {
                            if (isNumber == true)
                            {
                                // The top part of the jump is at a different offset
                                // than the lower part. So, adjust the bit slice offset.
                                Int32 tempOffset = offset;
                                // Only offset 2 is remapped; any other offset is used as given.
                                // Dest values do not pass through CheckValue, so only CheckRange
                                // bounds them.
                                if (offset == 2)
                                {
                                    tempOffset = 0;
                                }

                           
                                if (parameter.CheckRange(numericValue, out errorString, ref errorCode) != PASSFAIL.PASS)
                                {
                                    passFail = PASSFAIL.FAIL;
                                }
                                else
                                if (SetOpcodeBits(tempOffset, numBits, numericValue, ref opcode) != PASSFAIL.PASS)
                                {
                                    Gasket.Bug("Unable to set a jump destination");
                                    passFail = PASSFAIL.FAIL;
                                }
                            }
                            else
                            {
                                // num has already advanced, so num - 1 is this token's index in
                                // parList and FieldList.
                                oneOpcode.SetLabel(tokenStr, (num - 1), offset, numBits);
                                SetFixupType(oneOpcode, tokenStr, ref opcode, FixupType.CODE_LABEL);
                            }
                        }
                        else
                        {
                            // Parameter names outside IsValidImmediate's list take only string
                            // combinations, so they go straight to the lookup at the end.
                            Boolean isStringCombination = !isValidImmediateValue;
                            if (isValidImmediateValue)
                            {
                                if (isNumber)
                                {
                                    // Convert value
                                    if (parameter.Name == "AddrOffset")
                                    {
                                        Int32 forceInt = Convert.ToInt32(parameter._maskStr, 16);
                                    }

                                    // On a range failure, continue moves to the next parameter.
                                    // num has already advanced, so the remaining operands are
                                    // still checked, and passFail stays FAIL.
                                    if (parameter.IsMinMaxValid == true)
                                    {
                                        if (parameter.CheckRange(numericValue, out errorString, ref errorCode) != PASSFAIL.PASS)
                                        {
                                            passFail = PASSFAIL.FAIL;
                                            continue;
                                        }
                                    }


                                    // CheckValue can rewrite numericValue: a quad address becomes
                                    // a word address, and a negative signed value becomes its
                                    // two's-complement field bits.
                                    if (CheckValue(ref numericValue, numBits, isSignedNum, isQuadAddr, out errorString, ref errorCode) != PASSFAIL.PASS)
                                    {
                                        passFail = PASSFAIL.FAIL;
                                    }
                                    else

                                        // Special case covering the one field whose bit position is split
                                        // over two places in the opcode.
                                        if (parameter.Type == "bit_position_5bit" && parameter._maskStr == "0x00F01000")
                                        {
                                            // The top bit of the bit position goes to bit 12, the lower
                                            // four bits go to bits 20 through 23.
                                            Int32 st1 = ((numericValue >> 4) & 1);
                                            // Example: bit position 21 (binary 10101) gives st1 1
                                            // and st2 5, which add 0x1000 and 0x00500000 to the
                                            // opcode.
                                            Int32 st2 = (Int32)(numericValue & 0xF);
                                            SetOpcodeBits(12, 1, st1, ref opcode);
                                            SetOpcodeBits(20, 4, st2, ref opcode);
                                        }
                                        else
                                            if (SetOpcodeBits(offset, numBits, numericValue, ref opcode) != PASSFAIL.PASS)
                                        {
                                            Gasket.Bug("Unable to set a jump destination");
                                            passFail = PASSFAIL.FAIL;
                                        }
                                }

                                else if (parameter.Type == "bit_position_4bit")
                                {
                                    // A bit_position_4bit token that is not a number fails here
                                    // instead of being recorded for fixup, and the message points
                                    // to a possibly missing #define.
                                    errorCode = ErrorCode.InvalidBitPositionParameter;

                                    errorString = "'" + tokenStr + "' is an invalid bit position value ... must be between 0 and 15.  Is there a missing a " +
                                        " #define " + tokenStr + " <Val>?";
                                    passFail = PASSFAIL.FAIL;
                                }
                                else if (parameter.StringCombinationList.Count == 0)
                                {                                    
                                    // no string combinations are allowed, must be a numeric constant

                                    // This finds out how many cycles a slow instruction should take. It is only used
                                    // to warn the maintainer a slow instruction might exceed the max program length.
                                    // So, it need not be perfect.
                                    FixupType instructionFixupType = FixupType.UNKNOWN;
                                    // The tag depends only on the mnemonic, compared ignoring
                                    // case. mwr, mwrl and mrd get BUS_ACCESS_8; mwri, mwril and
                                    // mrdi get BUS_ACCESS_12; movl gets HW_UNLOCK_24; every other
                                    // mnemonic gets PIPELINE_FLUSH_17.
                                    if (parList != null)
                                    {
                                        String opcodeStr = parList[0];
                                        instructionFixupType = (AshUtil.StrEqualsCaseIgnore("mwr", opcodeStr) ? FixupType.BUS_ACCESS_8 :
                                                                AshUtil.StrEqualsCaseIgnore("mwrl", opcodeStr) ? FixupType.BUS_ACCESS_8 :
                                                                AshUtil.StrEqualsCaseIgnore("mrd", opcodeStr) ? FixupType.BUS_ACCESS_8 :
                                                                AshUtil.StrEqualsCaseIgnore("mwri", opcodeStr) ? FixupType.BUS_ACCESS_12 :
                                                                AshUtil.StrEqualsCaseIgnore("mwril", opcodeStr) ? FixupType.BUS_ACCESS_12 :
                                                                AshUtil.StrEqualsCaseIgnore("mrdi", opcodeStr) ? FixupType.BUS_ACCESS_12 :
                                                                AshUtil.StrEqualsCaseIgnore("movl", opcodeStr) ? FixupType.HW_UNLOCK_24 :
                                                                FixupType.PIPELINE_FLUSH_17
                                                            );
                                    }
                                    // The operand's bits stay zero in opcode. SetLabel records
                                    // where the value belongs: the token's parList index, its bit
                                    // offset and its width.
                                    oneOpcode.SetLabel(tokenStr, (num - 1), offset, numBits);
                                    SetFixupType(oneOpcode, tokenStr, ref opcode, instructionFixupType);
                                }
                                else
                                {
                                    // string combinations exist, so look the token up below
                                    isStringCombination = true;
                                }
                            }
                            // Reached for parameter names outside the immediate list, and for
                            // immediates that define string combinations but got a token that is
                            // not a number.
                            if (isStringCombination)
                            {
                                Boolean foundMatch = false;
                                // Lowercasing the token makes the lookup ignore the case the user
                                // typed, but a combination whose stored Name has capitals never
                                // matches. The first match wins.
                                String lookupStr = tokenStr.ToLower();
                                foreach (StringCombination strCombo in parameter.StringCombinationList)
                                {
                                    if (lookupStr == strCombo.Name)
                                    {
                                        Int32 strBitPattern;
                                        if (strCombo.GetVal(out strBitPattern) != PASSFAIL.PASS)
                                        {
                                            Gasket.Bug("Unable to get an instructions-fields-value's bits");
                                            passFail = PASSFAIL.FAIL;
                                        }
                                        else if (parameter.IsMask)
                                        {
                                            if (SetOpcodeMask(parameter.Type, parameter.Name, strBitPattern, ref opcode) != PASSFAIL.PASS)
                                            {
                                                Gasket.Bug("Unable to set an instructions bits");
                                                passFail = PASSFAIL.FAIL;
                                            }
                                        }
                                        else if (SetOpcodeBits(offset, numBits, strBitPattern, ref opcode) != PASSFAIL.PASS)
                                        {
                                            Gasket.Bug("Unable to set an instructions bits");
                                            passFail = PASSFAIL.FAIL;
                                        }

                                        AshUtil.IsValidStr(strCombo.Warning);

                                        // A matched name can still be rejected for the active
                                        // architecture. Its bits are already ORed in by then, but
                                        // the FAIL keeps the opcode from being stored.
                                        if (strCombo.CheckArchitectureSupport(ref errorString) == PASSFAIL.FAIL)
                                        {
                                            errorCode = ErrorCode.NotSupportedRegisterInArchitecture;
                                            passFail = PASSFAIL.FAIL;
                                        }



                                        foundMatch = true;
                                        break;
                                    }
                                }
                                // Picks the most specific message it can. A known register name
                                // typed where a different register set is required gets the list
                                // of allowed registers, and so does a number where a register is
                                // required. Anything else gets a generic invalid-argument message.
                                if (foundMatch == false)
                                {
                                    String argumentLocation = (num - 1).ToString();

                                    if (IsAnyGtmRegister(tokenStr) && parameter.IsRegister)
                                    {
                                        String suggestedRegStr = parameter.GetPrettyStringList();
                                        errorCode = ErrorCode.NotSupportedRegisterInInstruction;
                                        // This error appears if an ALU register is typed that is not appropriate for this field
                                        errorString = "Register '" + tokenStr + "' not supported here as parameter " + argumentLocation + ". "
                                            + suggestedRegStr + " allowed here.";
                                    }
                                    else if (isNumber && parameter.IsRegister)
                                    {
                                        String suggestedRegStr = parameter.GetPrettyStringList();
                                        errorCode = ErrorCode.FoundNumberExpectedRegister;
                                        errorString = "Found a number at parameter " + argumentLocation + ". Expected: "
                                        + suggestedRegStr + " allowed here.";
                                    }
                                    else
                                    {
                                        errorCode = ErrorCode.InvalidParameter;
                                        errorString = "Invalid argument " + argumentLocation + ":  '" + tokenStr + "'";
                                    }


                                    passFail = PASSFAIL.FAIL;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Each parameter that is not 'always' consumed one token, so a count other than
                // ParameterList.Count + 1 - always here means leftover tokens, and parList[num] is
                // the first unused one. Example: three parameters with one 'always' expect 3
                // entries; 'op a, b, c' has 4 entries and reports 'c'.
                if (passFail == PASSFAIL.PASS && parList.Count != (instr.ParameterList.Count + 1 - numberOfAlwaysParameters))
                {
                    String tokenStr = parList[num];
                    errorCode = ErrorCode.ExtraParameter;
                    errorString = "Extra parameter:  '" + tokenStr + "'";
                    passFail = PASSFAIL.FAIL;
                }
            }
            // The opcode is stored only on success, so a failed line leaves whatever
            // oneOpcode.Opcode held before.
            if (passFail == PASSFAIL.PASS)
            {
                oneOpcode.Opcode = opcode;
            }
            return (passFail);
        }

       
        /// <summary>
        /// Only marks oneOpcode as awaiting a fixup and records the fixup type. labelStr and opcode
        /// are neither read nor changed, so the operand bits stay zero in the word, and the result
        /// is always PASS.
        /// </summary>
        public PASSFAIL SetFixupType(OneOpcode oneOpcode, String labelStr, ref Int32 opcode, FixupType  fixupType)
        { 
            oneOpcode.LabelFixupPending = true;
            oneOpcode._fixupType = fixupType;
            return (PASSFAIL.PASS);
        }
        /// <summary>
        /// Checks and encodes a number for a field of numBits bits. Example for numBits 4: maxVal
        /// is 15, maxSignedVal 7 and minSignedVal -8. An unsigned value must fit 0..15; a signed
        /// value may be -8..15, and -1 comes out as 15 after the final mask. On failure errorMsg
        /// and errorCode explain why, and value is left unchanged.
        /// </summary>
        private PASSFAIL CheckValue(ref Int32 value, Int32 numBits, Boolean isSignedNum, Boolean isQuadAddr, out String errorMsg, ref ErrorCode errorCode)
        {
            errorMsg = "";
            Int32 maxVal = (1 << numBits) - 1;
            Int32 maxSignedVal = maxVal >> 1;
            Int32 minSignedVal = (0 - maxSignedVal - 1);
            Boolean isBelowMin = (value < minSignedVal);
            Boolean isAboveMax = (value > maxVal); // Signed XOR unsigned value exceed

            // For quad addresses the byte address must be a multiple of 4 and at most maxVal*4,
            // and it is then stored as a word address. Example for numBits 4: the limit is 60, so
            // 0x20 passes and becomes 8, 0x22 fails alignment and 64 fails range.
            if (isQuadAddr)
            {
                if ((value & 0x3) != 0)
                {
                    errorMsg = "Addresses must be alligned to a quad boundary, e.g., 0x4, 0x8, 0xC, ...";
                    errorCode = ErrorCode.AddressNotAllignedToQuadBoundary;
                    return (PASSFAIL.FAIL);
                }
                maxVal <<= 2;
                if (value > maxVal)
                {
                    String stringNumber = "0x" + maxVal.ToString("X");
                    errorMsg = "The address it outside the allowed range of 0 to " + stringNumber;
                    errorCode = ErrorCode.ValueMaxExceeded;
                    return (PASSFAIL.FAIL);
                }
                value = value >> 2;
                if (isSignedNum)
                {
                    Int32 mask = ~(-1 << numBits);
                    value = value & mask;
                }
                maxVal |= 3;
            }
            else if (isSignedNum == false)
            {
                // A value fits only if masking leaves it unchanged, so any negative number fails
                // because its high bits are set. Example for numBits 8: 255 passes, while 256 and
                // -1 fail.
                if (value != (value & maxVal))
                {
                    String maxValStr = "0x" + maxVal.ToString("X");
                    errorMsg = "The value it outside the allowed range of 0 to " + maxValStr;
                    errorCode = ErrorCode.ValueMaxExceeded;
                    return (PASSFAIL.FAIL);
                }
            }
            else if (isBelowMin || isAboveMax)
            {
                String minStr = minSignedVal.ToString();
                String maxStr = maxVal.ToString();
                String minMaxStr = (isBelowMin) ? "Value is below minimum." : "Value exceeds below maximum.";
                errorMsg = minMaxStr + " Allowed range is " + minStr + " to " + maxStr + ".";
                errorCode = (isBelowMin) ? ErrorCode.ValueMinNotMet : ErrorCode.ValueMaxExceeded;
                return (PASSFAIL.FAIL);
            }


            // Reduces the value to the field's bits and turns a negative into its two's-complement
            // form; for example, -3 in 8 bits becomes 0xFD.
            value = (value & maxVal);
            return (PASSFAIL.PASS);
        }
        /// <summary>
        /// Parameter names, compared ignoring case, whose operand may be a number or a symbol; any
        /// other parameter accepts only its string combinations. The list is rebuilt on every call.
        /// </summary>
        private bool IsValidImmediate(String fieldName)
        {
            List <string> validImmediateList = new List<string> {"AddSrc", "AddrSrc", "DestValue", "Value", "AddrDest", "addBase", "AddrBase", 
                                            "RegSrc", "Dest", "AddrOffset", "Imm", "Id" };
            foreach (string validImmediate in validImmediateList)
            {
                if (AshUtil.StrEqualsCaseIgnore(fieldName, validImmediate))
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Register identifiers whose names, with the prefix removed, make up the set
        /// IsAnyGtmRegister recognises when it words an error.
        /// </summary>
        SETTING_ACCESS_DATA_TYPE[] _gtmAluRegisterEnumList = new SETTING_ACCESS_DATA_TYPE[] 
        {
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R0, //  General Purpose Register R0
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R1, //  General Purpose Register R1
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R2, //  General Purpose Register R2
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R3, //  General Purpose Register R3
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R4, //  General Purpose Register R4
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R5, //  General Purpose Register R5
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R6, //  General Purpose Register R6
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_R7, //  General Purpose Register R7
              SETTING_ACCESS_DATA_TYPE.REG_GTM_STA, //  Status Counters StatA through StatN
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_ACB, //  Absolute Address Register in CGB group
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_CTRG, //  Counter Reset Register in CGB group
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_STRG, //  Counter Start Register in CGB group
              SETTING_ACCESS_DATA_TYPE.REG_GTM_TS0, //  Time Stamp Register 0, used for measurements
              SETTING_ACCESS_DATA_TYPE.REG_GTM_TS1, //  Time Stamp Register 1, used for measurements
              SETTING_ACCESS_DATA_TYPE.REG_GTM_TS2, //  Time Stamp Register 2, used for measurements 
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_MHB, //  Multiply High Path Register
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_ZERO, //  Zero Register
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS0, //  Return Stack Register 0
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS1, //  Return Stack Register 1
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS2, //  Return Stack Register 2
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS3, //  Return Stack Register 3
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS4, //  Return Stack Register 4
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS5, //  Return Stack Register 5
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS6, //  Return Stack Register 6
              SETTING_ACCESS_DATA_TYPE.REG_GTM_MCS_RS7, //  Return Stack Register 7
              SETTING_ACCESS_DATA_TYPE.REG_GTM_GMI0, //  Global integrator0,
              SETTING_ACCESS_DATA_TYPE.REG_GTM_GMI1, //  Global integrator1,
              SETTING_ACCESS_DATA_TYPE.REG_GTM_DSTA, 
              SETTING_ACCESS_DATA_TYPE.REG_GTM_DSTAX


        };
        /// <summary>
        /// Filled on first use by IsAnyGtmRegister and kept for the life of the instance.
        /// </summary>
        List <string>       _gtmAluRegisterStringList       = new List<string>();
        private bool IsAnyGtmRegister(String regNameStr) 
        {

            
            if (_gtmAluRegisterStringList.Count <= 0)
            {
                for (int num = 0; num < _gtmAluRegisterEnumList.Length; num++)
                {
                    SETTING_ACCESS_DATA_TYPE registerVal = _gtmAluRegisterEnumList[num];
                    StringSplitOptions options =  StringSplitOptions.RemoveEmptyEntries;
                    // At each position the separators are tried in the order given. REG_GTM_MCS_R0
                    // therefore loses the longer prefix and yields R0, and REG_GTM_STA yields STA.
                    // With the shorter prefix listed first, the former would give MCS_R0.
                    string[] nameStr           = registerVal.ToString().Split(new string[] { "REG_GTM_MCS_", "REG_GTM_" }, options);
                    _gtmAluRegisterStringList.Add(nameStr[0]);

                }
            }
            // The input is uppercased, so 'r3' and 'R3' both count.
            return (_gtmAluRegisterStringList.Contains(regNameStr.ToUpper()));
            
            

        }

        /// <summary>
        /// Maps the default architecture, not the active one, to its version string; an unlisted
        /// value yields text that names no version.
        /// </summary>
        private String GetDefaultGtmArchitecture()
        {
            switch (_gtmDefaultArchitechture)
            {
                case GtmArchitecture.MCS_VERSION_1_0:
                    return ("mcs24-1");
                case GtmArchitecture.MCS_VERSION_2_0:
                    return ("mcs24-2");
                case GtmArchitecture.MCS_VERSION_3_0:
                    return ("mcs24-3");
                case GtmArchitecture.MCS_VERSION_3_1:
                    return ("mcs24-3-1");
                default:
                    return ("INVALID GTM ARCHITECTURE VERSION");
            }
        }

        private String BaseOpcodes
        {
            get
            {
                // Wraps the mnemonic list in the opcode group and lets it run on over blanks,
                // tabs, word characters, commas and & . - : # $. The group therefore ends at the
                // first other character, such as ';'.
                return ("((?<opcode>" + _regexOpcodesGtm + "[ \\t\\w,&\\.\\-:#\\$]*))");
            }
        }

        public String TooltipRegexStr
        {
            get
            {
                return (BaseOpcodes);
            }
        }

        public String RegexStr
        {
            get
            {
                // Line grammar tried as a single alternation, where the first alternative matching
                // at a position wins. Initialised sint24/uint24 forms come before bare ones;
                // '_ENTRY name:' and 'name: .var value' come before plain labels, and labels
                // before mnemonics. Both integer types share the sint24Init group. A '# number
                // "file"' line, the marker a C preprocessor writes, fills lineNum and fileName,
                // and other # lines land in BadPreProc. The error group comes last and takes any
                // non-blank text nothing else claims.
                return (
                        @"(sint24\s+(?<sint24>\w+)\s*=\s*(?<sint24Init>[\w\-\$#]+))|(sint24\s+(?<sint24>\w+))|(uint24\s+(?<uint24>\w+)\s*=\s*(?<sint24Init>[\w\-\$#]+))|(uint24\s+(?<uint24>\w+))|(databank\s+(?<dataBankDefinition>\w+)\s*\{" +
                       @"(?<dataBankMembers>(\s*((s|u)int24\s+\w+\s*))*\s*)\}\s*)" +
                       @"|\.cmdline(?<CommandLine>.*$)" +
                       @"|\.org\s*(?<org>[\w\-\$#]+)" +
                       @"|(databank\s+(?<dataBankType>\w+)\s+(?<dataBankInstance>\w+)\s*=\s*\{\s*(?<dataBankInit>([\w\-\$#]+\s*,\s*)*([\w\-\$#]+)?)\s*\})" +
                       @"|(databank\s+(?<dataBankType>\w+)\s+(?<dataBankInstance>\w+))" +
                       @"|(_ENTRY[\s]+(?<entryLabel>[\w]+)[\s]*:)" +
                       @"|((?<sint24>[\w]+)[\s]*:[\s]*\.var[\s]*(?<sint24Init>((0x)|(\-))?[0-9a-fA-F]+))" +
                       @"|((?<label>[\w]+)[\s]*:)" +
                       @"|" + BaseOpcodes + "|" +
                       @"(^\#pragma[\s]+verify[\s]+error[\s]+(?<verifyErrorNum>[0-9]+))" +
                       @"|(^\#pragma[\s]+verify[\s]+opcode[\s]+(?<verifyOpcodeVal>0[xX][0-9a-fA-F]+))" +
                       @"|(^\#pragma[\s]+unused_label_ok[\s]+(?<unusedLabels>[\w ]+))" +
                       @"|(^\#pragma[\s]+unused_variable_ok[\s]+(?<unusedVariables>[\w ]+))" +
                       @"|(^\#pragma[\s]+verify_version[\s]+(?<verifyVersion>.*))" +
                       @"|(^\#pragma[\s]+force_opcode[\s]+(?<forceOpcode>0[xX][0-9a-fA-F]+))" +
                       @"|(^\#pragma[\s]+verify_memory_size[\s]+(?<verifyMemoryType>[a-zA-Z_]+)[\s]+(?<verifyMemorySize>0[xX][0-9a-fA-F]+))" +
                       @"|(^\# (?<lineNum>\d+) ""(?<fileName>.*)""(?<cppTagType> \d+)?[^\n]*)" +
                       @"|(?<newLine>\n)" +
                       @"|((?<BadPreProc>\#.*))" +
                       @"|(?<error>[\S]+)"
                    );
            }
        }

        /// <summary>
        /// Offers what can be typed at the cursor: the combination names for the operand there, or
        /// a '&lt;Name&gt;' placeholder when it has none. When no operand applies and the character
        /// before the cursor is a letter, digit or underscore, it offers every mnemonic instead.
        /// foundOfs and found_Ofs report whether an 'ofs' or '_ofs' token appears among the
        /// operands up to the cursor.
        /// </summary>
        public PASSFAIL GetAutoCompleteList(String lineStr, int positionInString, out List<String> optionList, out Boolean foundOfs, 
            out Boolean found_Ofs, out String instrName)
        {
            PASSFAIL passFail = PASSFAIL.FAIL;
            optionList = new List<string>();

            foundOfs = false;
            found_Ofs = false;
            instrName = "";
            try
            {
                Regex regex = new Regex(TooltipRegexStr, RegexOptions.CultureInvariant);
                MatchCollection matches = regex.Matches(lineStr);
                int matchCount = matches.Count;
                foreach (Match match in matches)
                {
                    Group opcodeGroup = match.Groups["opcode"];

                    if(opcodeGroup.Success)
                    {
                        String opcodeBaseStr = "";
                        int opcodeGroupStartInString = 0;
                        int opcodeGroupEndInString = 0;

                        if(opcodeGroup.Success)
                        {
                            opcodeGroupStartInString = opcodeGroup.Index;
                            opcodeGroupEndInString = opcodeGroupStartInString + opcodeGroup.Length;
                        }

                        if (positionInString == AshUtil.MinMaxInt(opcodeGroupStartInString, positionInString, opcodeGroupEndInString))
                        {

                            String opcodeLineStr = match.Value;
                            // Unlike the tooltip tokenizer, this one leaves out ':', so 'a:b'
                            // splits into two tokens here.
                            Regex opcodeLineRegex = new Regex("[\\w\\\\.\\-]+", RegexOptions.CultureInvariant);
                            List<String> badParameterList = new List<String>();
                            MatchCollection opcodeFields = opcodeLineRegex.Matches(opcodeLineStr);

                            Boolean foundInstruction = true;


                            opcodeBaseStr = "";
                            Int32  fieldNum = 0;
                            Boolean errorFlag = false;

                            Boolean notOk = true;
                            // Example for 'add r1 ' with the cursor at 7: 'add' gives a window end
                            // of 4 and fieldNum 1. 'r1' gives 4+2+1=7, and 7 is not below 7, so
                            // fieldNum becomes 2 and the loop runs out with notOk still true. The
                            // options then come for parameter index 1, the next operand. At column
                            // 5 the loop stops on 'r1' with errorFlag set, and the options are for
                            // parameter 0.
                            foreach (Match innerMatch in opcodeFields)
                            {
                                if (foundInstruction)
                                {
                                    opcodeBaseStr = instrName = innerMatch.Value;
                                    foundInstruction = false;
                                }
                                else
                                {
                                    String field = innerMatch.Value;
                                    if (field == "ofs")
                                    {
                                        foundOfs = true;
                                    }
                                    if (field == "_ofs")
                                    {
                                        found_Ofs = true;
                                    }

                                }

                                int fieldStartPos   = innerMatch.Index;
                                int fieldStartPos2  = opcodeGroupStartInString +  fieldStartPos;
                                int val             = opcodeGroupStartInString + fieldStartPos + innerMatch.Length + 1;

                                if (positionInString < val)
                                {
                                    // +1 1 so even at "add r1 |  client" it knows "client" is field 1
                                    // but the cursor is at field 0!
                                    // We always want to see what can go at the cursor OR in the next field
                                    notOk = false;
                                    // A cursor in the gap before this token leaves errorFlag
                                    // false, which returns FAIL below; a cursor on the token sets
                                    // errorFlag, so the options describe that token's parameter.
                                    if (positionInString < fieldStartPos2)
                                    {                                        
                                        break;
                                    }
                                    errorFlag = true;
                                    break;
                                }
                                fieldNum++;
                            }

                            if (!AshUtil.IsValidStr(opcodeBaseStr))
                            {
                                Gasket.Bug("Found a syntax match, but then not there?");
                                return PASSFAIL.FAIL;
                            }
                            Instruction instr = _instructionLst.Find(
                                delegate(Instruction chk)
                                {
                                    return (AshUtil.StrEqualsCaseSensitive(opcodeBaseStr, chk.Name));
                                }
                            );

                            // On the mnemonic (fieldNum 0), or with an unknown mnemonic, the match
                            // loop ends and the mnemonic fallback below decides the result.
                            if (instr == null || fieldNum == 0)
                            {
                                break;
                            }

                            if (notOk == false && errorFlag == false)
                            {
                                return PASSFAIL.FAIL;
                            }

                            // A cursor past the last parameter gets no options, and neither does
                            // an 'always' parameter, which the user never types.
                            if (fieldNum - 1 >= instr.ParameterList.Count)
                                return (PASSFAIL.FAIL);

                            Parameter parameter = instr.ParameterList[fieldNum - 1];
                            if (parameter.Type == "always")
                                return (PASSFAIL.FAIL);

                            if (parameter.StringCombinationList.Count == 0)
                            {
                                optionList.Add("<" + parameter.Name + ">");
                            }
                            else
                            {
                                foreach (StringCombination strCombo in parameter.StringCombinationList)
                                {
                                    optionList.Add(strCombo.Name);
                                }
                            }
                            passFail = PASSFAIL.PASS;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Gasket.Bug(e, 0xD1121DF8);
            }
            // Fallback for every failure, exceptions included: if the cursor follows a word
            // character, the full mnemonic list is offered. Position 0 never gets it, because
            // there is no character before it.
            if (passFail == PASSFAIL.FAIL)
            {
                if (positionInString > 0)
                {
                    if (Char.IsLetterOrDigit(lineStr[positionInString - 1]) || (lineStr[positionInString - 1] == '_'))
                    {
                        GetInstructionList(out optionList);
                        passFail = PASSFAIL.PASS;
                    }
                }
            }
            return (passFail);
        }

        /// <summary>
        /// Like GetToolTipText, but the mnemonic, field text and index are given directly, and
        /// fieldNum is passed on unchanged. The mnemonic is matched case-sensitively, and an
        /// unknown one returns an empty string.
        /// </summary>
        public String GetToolTip(String instrName, String fieldStr, int fieldNum)
        {
            String rtnStr = "";
            Instruction instr = _instructionLst.Find(
                delegate(Instruction sc)
                {
                    return (AshUtil.StrEqualsCaseSensitive(instrName, sc.Name));
                }
            );
            if (instr != null)
                rtnStr = instr.GetFieldToolTipText(fieldNum, fieldStr);
            
            return (rtnStr);
        }




        /// <summary>
        /// A negative fieldNum describes the instruction itself: its full name, a blank line and
        /// the example. An index inside the parameter list returns that parameter's syntax text,
        /// plus the description of the combination named fieldStr if one matches ignoring case. An
        /// out-of-range index or an unknown mnemonic gives an empty string.
        /// </summary>
        public String GetAutoCompleteDescription(String instrName, String fieldStr, int fieldNum)
        {
            String rtnStr = "";

            Instruction instr = _instructionLst.Find(
                delegate(Instruction sc)
                {
                    return (AshUtil.StrEqualsCaseSensitive(instrName, sc.Name));
                }
            );

            if (instr != null)
            {
                if(fieldNum < 0)
                {
                    rtnStr = instr._fullNameStr + Environment.NewLine + Environment.NewLine +
                             "EXAMPLE:" + instr._exampleStr;
                }
                else if (fieldNum < instr.ParameterList.Count)
                {
                    rtnStr = instr.ParameterList[fieldNum]._syntaxStr;
                    foreach (StringCombination strCombo in instr.ParameterList[fieldNum].StringCombinationList)
                    {
                        if (AshUtil.StrEqualsCaseIgnore(fieldStr, strCombo.Name))
                        {
                            rtnStr += Environment.NewLine + "[" + fieldStr + " = " + strCombo.Description + "]";
                            break;
                        }
                    }
                }
            }
            return (rtnStr);
        }

        /// <summary>
        /// Counts the operands a user types: the parameter list minus its 'always' entries.
        /// Example: four parameters with one 'always' give 3. FAIL leaves paramCount at 0.
        /// </summary>
        public PASSFAIL GetAutoCompleteParamCount(String instrName, out Int32 paramCount)
        {
            paramCount = 0;
            Instruction instr = _instructionLst.Find(
                delegate(Instruction sc)
                {
                    return (AshUtil.StrEqualsCaseSensitive(instrName, sc.Name));
                }
            );

            if (instr == null)
            {
                return (PASSFAIL.FAIL);
            }

            paramCount = instr.ParameterList.Count;
            foreach(Parameter parameter in instr.ParameterList)
            {
                if(parameter.Type == "always")
                {
                    paramCount -= 1; // Always Parameters don't go in the opcode file
                }
            }
            return (PASSFAIL.PASS);
        }
        /// <summary>
        /// Parses one token in any form listed in Constants. Hex and binary are read as unsigned
        /// 32-bit and cast, so 0xFFFFFFFF comes back as -1 with isSigned false; only decimal input,
        /// including a leading minus, sets isSigned. Returns false with rtnVal -1 for anything that
        /// is not a number, such as a register or a label, and for values too large for 32 bits.
        /// </summary>
        public static Boolean GetConstantValue(String str, ref Int32 rtnVal, ref Boolean isSigned)
        {

            Regex rgx = new Regex(Constants, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            MatchCollection matchCol = rgx.Matches(str);
            Int32 retVal = -1;
            Boolean foundMatch = false;
            Boolean isSignedVal = false;


            // More than one match would mean the token reads as several numbers, so it is reported
            // and treated as not a number.
            if (matchCol.Count > 1)
            {
                Gasket.Bug("One field is multiple numbers?");
                return (false);
            }

            if (matchCol.Count == 1)
            {
                Match match = matchCol[0];
                Group decGrp = match.Groups["dec"];
                Group hexGrp = match.Groups["hex"];
                Group binaryGrp = match.Groups["binary"];
                // The groups are tried hex first, then decimal, then binary; each alternative of
                // the pattern fills exactly one of them.
                if (hexGrp.Success)
                {
                    try
                    {
                        retVal = (Int32)Convert.ToUInt32(hexGrp.ToString(), 16);
                        foundMatch = true;
                    }
                    catch (Exception e)
                    {
                        Gasket.Bug(e, 0xF857AF2C);
                    }
                }
                else if (decGrp.Success)
                {
                    try
                    {
                        // A decimal too large for Int32 throws and is caught quietly, so the
                        // method returns false without the bug report that hex and binary overflow
                        // produce.
                        retVal = Convert.ToInt32(decGrp.ToString(), 10);
                        foundMatch = true;
                        isSignedVal = true;
                    }
                    catch
                    {
                    }
                }
                else if (binaryGrp.Success)
                {
                    try
                    {

                        retVal = (Int32)Convert.ToUInt32(binaryGrp.ToString(), 2);
                        foundMatch = true;

                    }
                    catch (Exception e)
                    {
                        Gasket.Bug(e, 0xEC2C5E74);
                    }
                }
                else
                {
                    Gasket.Bug("Missing numeric type support");
                }
            }
            rtnVal = retVal;
            isSigned = isSignedVal;

            return (foundMatch);
        }

        /// <summary>
        /// Runs the internal self-tests. If either fails, it prints a banner and ends the process
        /// with exit code -1, so nothing after it runs.
        /// </summary>
        public void DoAll()
        {
            bool verboseMode = false;


            Gasket.IsTeamBelreZaComputer();

            if (DiagnosticErrorCodes(verboseMode) != PASSFAIL.PASS)
            {
                Console.Out.WriteLine("======================================================");
                Console.Out.WriteLine("====  FATAL ERROR                                 ====");
                Console.Out.WriteLine("====  INTERNAL ERROR CODES TEST HAS FAILED        ====");
                Console.Out.WriteLine("======================================================");
                Environment.Exit(-1);
            }


            if (AshUtil.TestAshUtil() != PASSFAIL.PASS)
            {
                Console.Out.WriteLine("======================================================");
                Console.Out.WriteLine("====  FATAL ERROR                                 ====");
                Console.Out.WriteLine("====  INTERNAL AshUtil DIAG TEST HAS FAILED      ====");
                Console.Out.WriteLine("======================================================");
                Environment.Exit(-1);
            }
        }

        /// <summary>
        /// Self-test for GetToolTipText. It moves the cursor over every column of a sample line and
        /// compares the text in each column range with the expected help for the mnemonic and each
        /// operand, accepting either of two wordings where two are given. A second line checks
        /// which columns return PASS. Any mismatch turns the result to FAIL.
        /// </summary>
        public PASSFAIL GtmDiagnosticCheckSyntax(bool isPrint)
        {
            PASSFAIL retVal = PASSFAIL.PASS;
            String toolTipStr;
            String lineStr = "add      r3 ,    sta   ";


            for (int num = 0; num < lineStr.Length; num++)
            {
                toolTipStr = "INVALID";
                if (GetToolTipText(lineStr, num, out toolTipStr) != PASSFAIL.PASS)
                {
                    retVal = PASSFAIL.FAIL;
                    continue;
                }

                // Columns are grouped by operand, and each range ends with continue, so the
                // mnemonic check at the bottom sees only columns outside these ranges.
                if (num == AshUtil.MinMaxInt(9, num, 11))
                {
                    if (toolTipStr != "select if counter must be reset" &&
                        toolTipStr != "select if the counter gets reset"
                    )
                        retVal = PASSFAIL.FAIL;// operand 2
                    continue;
                }

                if (num == AshUtil.MinMaxInt(13, num, 16))
                {
                    if (!(toolTipStr.Contains("Sets the addressing mode.")))
                        retVal = PASSFAIL.FAIL; // operand 1;
                    continue;
                }

                if (num == AshUtil.MinMaxInt(18, num, 21))
                {
                    if (!(toolTipStr.Contains("Sets the shortcut 1 (high side) output driver.")))
                        retVal = PASSFAIL.FAIL; // operand 3
                    continue;
                }

                if (num == AshUtil.MinMaxInt(23, num, 26))
                {
                    if (!(toolTipStr.Contains("Sets the shortcut 2 (high side) output driver.")))
                        retVal = PASSFAIL.FAIL; // operand 4
                    continue;
                }
                if (num == AshUtil.MinMaxInt(28, num, 35))
                {
                    if (toolTipStr != "dram pointer addressing the cell that contains the value to be loaded into the selected eoc register" &&
                        toolTipStr != "Sets the data RAM address"
                    )
                        retVal = PASSFAIL.FAIL;// operand 5
                    continue;
                }
                if (num == AshUtil.MinMaxInt(37, num, 38))
                {
                    if (toolTipStr != "defines the target eoc register" &&
                        toolTipStr != "Sets which counter's Terminal Count (eoc) gets written"
                    )
                        retVal = PASSFAIL.FAIL;//Operand 6
                    continue;
                }

                if (toolTipStr.Substring(0, 16) != "Perform addition")
                {
                    retVal = PASSFAIL.FAIL; // opcode
                }
            }

            lineStr = "  cp ir ir;  ";
            int minLimit = 2;
            int maxLimit = 10;
            for (int num = 0; num < 20; num++)
            {
                // Expects PASS in columns 2 through 10 and FAIL elsewhere; comparing against 0 and
                // 1 relies on PASS being 0 and FAIL being 1 in the enum.
                int expectFailVal = ((num >= minLimit && num <= maxLimit) ? 0 : 1);

                PASSFAIL gotFailVal = GetToolTipText(lineStr, num, out toolTipStr);
                if ((int)(expectFailVal) != (int)gotFailVal)
                {
                    retVal = PASSFAIL.FAIL;
                }
                if (gotFailVal == PASSFAIL.PASS)
                {
                    if (toolTipStr != "copy the value from the source register to the destination register" &&
                        toolTipStr != "Sets the core register"
                    )
                        retVal = PASSFAIL.FAIL;
                }
            }

            return (retVal);
        }

        /// <summary>
        /// Checks that no two ErrorCode members share a value. Enum.GetValues returns the values
        /// ordered by their binary value, so equal values sit next to each other, and one pass
        /// comparing neighbours finds them. The value 1 is meant to appear twice to prove the check
        /// works; that pair is skipped, and its absence is reported.
        /// </summary>
        public PASSFAIL DiagnosticErrorCodes(bool isPrint)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            Array enumArray = Enum.GetValues(typeof(ErrorCode));
            List<int> arrayList = new List<int>();
            
            foreach (ErrorCode errorCode in enumArray)
            {
                arrayList.Add((int)errorCode);
            }

            arrayList.Sort();

            int prevValue = -2;
            bool foundDupItemJustForTest = false;
            foreach (int value in enumArray)
            {
                if (prevValue == value)
                {
                    if (value == 1)
                    {
                        foundDupItemJustForTest = true;
                        continue;
                    }
                    ErrorCode errorCode = (ErrorCode)value;
                    Gasket.Bug("Duplicate error code found: " + errorCode.ToString() + " [" + value.ToString() + "]");
                    passFail = PASSFAIL.FAIL;
                }
                prevValue = value;
            }

            if (foundDupItemJustForTest == false)
            {
                Gasket.Bug("The purposefully added duplicate error code was not detected");                
            }
            return (passFail);
        }

        private PASSFAIL CheckJumpDistanceAndWarn(ref Int32 distance, Int32 numBits, Boolean isSignedNum, FileName fileName, int line)
        {
            distance = 0;
            return (PASSFAIL.PASS);
        }


        public PASSFAIL FixupOneOpcode(OneOpcode oneOpcode, String labelStr, ref Int32 opcode, FixupType fixupType) 
        { 

            return (PASSFAIL.PASS);
        } 
        /// <summary>
        /// Reads the instruction table from the manifest resource named syntaxStreamName. A
        /// non-empty syntaxVer attribute on the root replaces _syntaxVerStr. Each child of the root
        /// is expected to be an Instruction element: its attributes build an Instruction and
        /// ReadOneInstructionFromXml reads its children. Any other child is reported and skipped.
        /// Exceptions are logged, and the list keeps what was read before them.
        /// </summary>
        public PASSFAIL ParseSyntax(String syntaxStreamName)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            Int32 instrCount = 0;
            XmlReader reader = null;
            try
            {
                

                // GetManifestResourceStream looks the name up among the resources embedded in the
                // executing assembly, so syntaxStreamName must be the full resource name.
                XmlTextReader textReader = new XmlTextReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(syntaxStreamName));
                // A null XmlResolver stops the reader from fetching external entities or DTDs that
                // the resource might refer to.
                textReader.XmlResolver = null;
                reader = textReader;

                reader.MoveToContent();

                String creator = reader.GetAttribute("creator");
                String version = reader.GetAttribute("version");
                String syntaxVer = reader.GetAttribute("syntaxVer");
                if (syntaxVer != null && syntaxVer.Length > 0)
                {
                    _syntaxVerStr = syntaxVer;
                }
                // Read moves from the root element to its first child; the loop then treats each
                // start element as one instruction.
                reader.Read();

                
                while (!reader.EOF)
                {
                    try
                    {
                        // The first node that is not a start element, normally the root's end tag,
                        // ends the table.
                        if (reader.IsStartElement() == false)
                        {
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        Gasket.Bug("Syntax corruption, " + e.Message);
                        passFail = PASSFAIL.FAIL;
                        break;
                    }

                    if (reader.Name == "Instruction")
                    {
                        String name     = reader.GetAttribute("name");
                        String opcode   = reader.GetAttribute("opcode");
                        String mask     = reader.GetAttribute("mask");
                        String vals     = reader.GetAttribute("parameters");
                        String fullname = reader.GetAttribute("fullName");
                        String extention= reader.GetAttribute("extendedInstruction");
                        String status   = reader.GetAttribute("status");
                        instrCount++;
                        // A present extendedInstruction attribute marks the instruction as
                        // extended, whatever its value.
                        Instruction    newInstr = new Instruction(name, opcode, mask, vals, fullname, status, extention != null);
                        _instructionLst.Add(newInstr);

                        ReadOneInstructionFromXml(reader, newInstr);
                    }
                    else
                    {
                        Gasket.Bug("Unrecognized Tag");
                    }
                    // Skip moves past the rest of the current element, so the next pass starts at
                    // the following sibling.
                    reader.Skip();
                }
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 0xB7510FF9);
            }
            if (reader != null)
                reader.Close();

            return (passFail);
        }
        /// <summary>
        /// Reads the child elements of one Instruction element into instruction: Architecture,
        /// Syntax and Example text, and Parameter elements along with their own children. ChangeLog
        /// is ignored and any other name is reported. An empty element has nothing to read. An
        /// exception is logged and ends the read for this instruction; the caller's Skip then moves
        /// on to the next one.
        /// </summary>
        private void ReadOneInstructionFromXml(XmlReader reader, Instruction instruction)
        {
            try
            {

                if (instruction.Name == "mrdi")
                    parseSyntaxDbg++;

                reader.MoveToContent();
                if (reader.IsEmptyElement)
                {
                    reader.Read();
                }
                else
                {
                    reader.Read();
                    while (!reader.EOF)
                    {
                        // Each child is dispatched by name and then skipped; the first node that
                        // is not a start element, the instruction's end tag, ends the loop after
                        // one Read.
                        if (reader.IsStartElement())
                        {
                            String name = reader.Name;
                            switch (name)
                            {
                                case "Architecture":
                                    String architecture = reader.ReadElementContentAsString();
                                    Architecture architectureObj = new Architecture(architecture);
                                    instruction.SetArchitecture(architectureObj);
                                    break;
                                case "Syntax":
                                    String syntax = reader.ReadElementContentAsString();
                                    instruction.AddSyntax(syntax);
                                    break;
                                case "Example":
                                    String example = reader.ReadElementContentAsString();
                                    instruction.AddExample(example);
                                    break;
                                case "Parameter":
                                    {
                                        
                                        String type         = reader.GetAttribute("type");
                                        String offset       = reader.GetAttribute("offset");
                                        String mask         = reader.GetAttribute("mask");

                                        String min          = reader.GetAttribute("min");
                                        String max          = reader.GetAttribute("max");
                                        String implied_val  = reader.GetAttribute("implied_val");
                                        String quad_aligned = reader.GetAttribute("quad_aligned");
                                        String argumentName = reader.GetAttribute("argumentName");
                                        String stringNumber = reader.GetAttribute("stringNumber");
                                        // Used when there are "always" keywords in the file the user uses
                                        String alwaysBits   = reader.GetAttribute("alwaysBits");
                                        String alternateSyntax = reader.GetAttribute("syntax");

                                        // The Parameter is added before its children are read, so
                                        // the list keeps XML order, and that is the operand order
                                        // GetOpcode walks.
                                        Parameter    newParameter = new Parameter(type, offset, mask, min, max, implied_val, quad_aligned, argumentName, stringNumber,
                                                                                    alwaysBits);
                                        instruction.AddParameter(newParameter);

                                        ReadOneParameterFromXml(reader, newParameter);
                                        // A syntax attribute on the Parameter element serves only
                                        // as a fallback when no Syntax child has set the text.
                                        if (AshUtil.IsValidStr(newParameter._syntaxStr) == false)
                                        {
                                            if (AshUtil.IsValidStr(alternateSyntax) == true)
                                                newParameter._syntaxStr = alternateSyntax;
                                        }
                                    }
                                    break;
                                case "ChangeLog":
                                    break;
                                default:
                                    Gasket.Bug("Unrecognized Instruction Property");
                                    break;
                            }                            
                            reader.Skip();
                        }
                        else
                        {
                            reader.Read();
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 0x90FE0BAA);
            }
        }
        /// <summary>
        /// Reads device settings from an element's children. DeviceName and FillInInstruction
        /// replace their 'Invalid' defaults when non-empty. MaxCodeLines, CrcPoly and ChangeLog are
        /// accepted and ignored, and other names are reported.
        /// </summary>
        private void ReadAsicDataFromXml(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.Read();
                while (!reader.EOF)
                {
                    if (reader.IsStartElement())
                    {
                        String name = reader.Name;
                        switch (name)
                        {
                            case "DeviceName":
                                {
                                    String deviceName = reader.ReadElementContentAsString();
                                    if (deviceName != null && deviceName.Length > 0)
                                    {
                                        _deviceNameStr = deviceName;
                                    }
                                }
                                break;
                            case "FillInInstruction":
                                {
                                    String fillIn = reader.ReadElementContentAsString();
                                    if (fillIn != null && fillIn.Length > 0)
                                    {
                                        _fillInstrStr = fillIn;
                                    }
                                }
                                break;
                            case "MaxCodeLines":
                                break;
                            case "CrcPoly":
                                break;
                            case "ChangeLog":
                                break;
                            default:
                                Gasket.Bug("Unrecognized AsicData");
                                break;
                        }
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Reads a Parameter element's children: Syntax text, and StringCombination entries with a
        /// name, code, optional warning, syntax, duplicate flag and architecture.
        /// </summary>
        private void ReadOneParameterFromXml(XmlReader reader, Parameter parameter)
        {
            reader.MoveToContent();
            if (reader.IsEmptyElement)
            {
                reader.Read();
            }
            else
            {
                reader.Read();
                while (!reader.EOF)
                {
                    if (reader.IsStartElement())
                    {
                        String name = reader.Name;
                        switch (name)
                        {
                            case "Syntax":
                                {                                    
                                    String syntax = reader.ReadElementContentAsString();
                                    parameter.AddSyntax(syntax);
                                }
                                break;
                            case "StringCombination":
                                {
                                    String nameStr = reader.GetAttribute("name");
                                    String codeStr = reader.GetAttribute("code");
                                    String warningStr = reader.GetAttribute("warning");
                                    String syntaxStr = reader.GetAttribute("syntax");
                                    String duplicateStr = reader.GetAttribute("duplicate");
                                    String architectureStr = reader.GetAttribute("architecture");

                                    Architecture architectureObj = new Architecture(architectureStr);
                                    // Any non-empty duplicate attribute marks the combination as a
                                    // duplicate.
                                    bool isDuplicate = AshUtil.IsValidStr(duplicateStr);

                                    AshUtil.IsValidStr(syntaxStr);

                                    if (nameStr == "gain5.79")
                                    {
                                        g_bkpnt++;
                                    }
                                    // A warning is put in front of the combination's syntax text,
                                    // so it shows first in the help.
                                    if (AshUtil.IsValidStr(warningStr))
                                    {
                                        syntaxStr = warningStr + " " + syntaxStr;
                                    }

                                    StringCombination foundCombo = parameter.StringCombinationList.Find(
                                            delegate(StringCombination sc)
                                            {
                                                return (AshUtil.StrEqualsCaseSensitive(sc.Name, nameStr));
                                            }
                                    );
                                    // A repeated name adds no new entry. With the same code it is
                                    // silently ignored; with a different code the newer code
                                    // replaces the old one and the clash is reported, except for
                                    // gain5.79. Example: 'on' with code 1 followed by 'on' with
                                    // code 2 leaves one 'on' with code 2.
                                    if (foundCombo != null)
                                    {
                                        if (AshUtil.StrEqualsCaseSensitive(foundCombo.Code, codeStr))
                                        {
                                            // Duplicate entries allowed so long as they are identical
                                        }
                                        else
                                        {
                                            // Duplicate, but different: the last value replaces the earlier one
                                            if (nameStr != "gain5.79")
                                            {
                                                Gasket.Bug("The field '" + foundCombo.Name + "' with a value of  '" + codeStr + "' is a non-matching duplicate previously set to '" + foundCombo.Code + "'");
                                            }

                                            foundCombo.ReplaceFieldValue(codeStr);
                                            break;
                                        }
                                        break;
                                    }
                                    StringCombination newCombo = new StringCombination(nameStr, codeStr, syntaxStr, warningStr, isDuplicate, architectureObj);
                                    parameter.AddStringCombination(newCombo);
                                }
                                break;
                            default:
                                Gasket.Bug("Unrecognized Instruction Parameter");
                                break;
                        }
                        reader.Skip();
                    }
                    else
                    {
                        reader.Read();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive membership test against _allowedDuplicates.
        /// </summary>
        private Boolean IsValidDuplicate(String name)
        {
            foreach (String allowed in _allowedDuplicates)
            {
                if (name == allowed)
                    return (true);
            }
            return (false);
        }

        /// <summary>
        /// Collects the example of every instruction whose name matches ignoring case, trimming
        /// each line and ending it with a newline, so indentation from the XML is dropped. Returns
        /// FAIL with an empty string when nothing matches.
        /// </summary>
        public PASSFAIL GetExampleText(String opcodeStr, out String exampleStr)
        {
            exampleStr = "";
            PASSFAIL passFail = PASSFAIL.FAIL;
            foreach (Instruction instr in _instructionLst)
            {
                if (AshUtil.StrEqualsCaseIgnore(instr._nameStr, opcodeStr))
                {
                    String[] exampleLines = Regex.Split(instr._exampleStr, "\r\n|\r|\n", RegexOptions.CultureInvariant);
                    foreach (String exampleLine in exampleLines)
                    {
                        exampleStr += exampleLine.Trim() + Environment.NewLine;
                    }
                    passFail = PASSFAIL.PASS;
                }
            }
            return (passFail);
        }

        /// <summary>
        /// Names checked by IsValidDuplicate; the comparison is exact, so case matters.
        /// </summary>
        String[] _allowedDuplicates = new String[] {"gain5.8", "gain5.79", "gain8.68", "gain8.7", "gain19.2", "gain19.2", "gain12.53","gain12.6", "gain19.25", "gain19.2", "gain19.3", "gain19.4", "NA", "bson", "off",
            "bsneutral", "on", "bsoff"

        };

        /// <summary>
        /// Version text taken from the syntax file's root; it stays 'Invalid' if the attribute is
        /// absent or empty.
        /// </summary>
        String    _syntaxVerStr       = "Invalid";
        /// <summary>
        /// Set by ReadAsicDataFromXml from DeviceName; it stays 'Invalid' until a non-empty value
        /// is read.
        /// </summary>
        String    _deviceNameStr      = "Invalid";
        /// <summary>
        /// Set by ReadAsicDataFromXml from FillInInstruction; it stays 'Invalid' until a non-empty
        /// value is read.
        /// </summary>
        String    _fillInstrStr       = "Invalid";
    }// end class
}// end namespace

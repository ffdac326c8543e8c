/*
 * Turns tokenized microcode source lines into 16-bit opcodes, using an instruction table read from
 * an XML resource embedded in the executing assembly, and serves editor tooltips, auto-complete
 * lists and examples from the same table. The constructor calls ParseSyntax, which fills
 * _instructionLst with Instruction objects in XML order, each holding Parameters and their named
 * StringCombination values; every other method only reads that list. GetOpcode looks up the first
 * token as an instruction name, then ORs the instruction's fixed bits and each parameter's field
 * into the opcode with SetOpcodeBits, taking each operand as a number, a named value or a symbol
 * recorded on the OneOpcode. The editor helpers find the mnemonic under a caret with
 * _tooltipRegexStr and map the caret to a parameter index. The DiagnosticCheck methods self-test
 * the loaded table and the encoder, so they only give meaningful results after construction has
 * loaded the resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using AsmGtm;
using DevTool;

namespace AsmMc33816
{
	/// <summary>
	/// Summary description for AsmMc33816.
	/// </summary>
	public class AsmMc33816
	{
		/// <summary>
		/// Starting value that DiagnosticCheck2 puts in its opcode variable; GetOpcodeVal always
		/// overwrites it with whatever the OneOpcode holds, so it never reaches a caller as a
		/// result.
		/// </summary>
		public const short INVALID_OPCODE = 0x1234;


		// These were created to debug regular expressions but are also used
		// to identify particular parsed strings to debug warnings, errors, etc.
		public int parseSyntaxDbg = 0;
		public int g_bkpnt        = 0;


		PASSFAIL CheckJumpDistanceAndWarn(ref int distance, int numBits, bool isSignedNum, FileName fileName, int line)
		{
			distance = 0;


			return PASSFAIL.PASS;
		}

		public PASSFAIL FixupOneOpcode(OneOpcode oneOpcode, string labelStr, ref int opcode, FixupType fixupType)
		{
			return PASSFAIL.PASS;

		}//end FixupOneOpcode()


		public PASSFAIL DiagnosticCheck0()
		{
			PASSFAIL rtnVal = PASSFAIL.PASS;

			return rtnVal;
		}


		/// <summary>
		/// Writes a plain-text dump of the table to outputFn: each instruction's name and opcode
		/// string, then its parameters indented three spaces, then their named values indented six
		/// spaces, with instructions in name order.
		/// </summary>
		public void MakeDiagnosticFile(List<Instruction> originalInstrList, string outputFn)
		{
			// Sorts a copy, so _instructionLst keeps the XML order that lookups and the self-test
			// counts walk.
			List<Instruction> instrList = new List<Instruction>(originalInstrList);
			instrList.Sort(delegate(Instruction t1, Instruction t2)
			{
				// An ordinal compare sorts by character code regardless of culture, so upper-case
				// names such as LOAD_IR come before lower-case ones such as add.
				int rtn = String.Compare(t1.Name, t2.Name, StringComparison.Ordinal);
				return rtn;
			});


			// StreamWriter overwrites any existing file, and the using block flushes and closes it
			// even if a write throws.
			using (StreamWriter sw = new StreamWriter(outputFn))
			{
				foreach (Instruction instruction in instrList)
				{
					string instrStr = instruction.Name +"  "+ instruction._opcodeStr;
					sw.WriteLine(instrStr);

					foreach (Parameter parameter in instruction.ParameterList)
					{
						string parStr = parameter._argumentNameStr +"  "+ parameter._offsetStr +"  "+ parameter._argumentNameStr;
						sw.WriteLine("   "+ parStr);

						foreach (StringCombination stringCombination in parameter.StringCombinationList)
						{
							string scStr = stringCombination.Name +"  "+ stringCombination.Code;
							sw.WriteLine("      "+ scStr);
						}							
					}
				}
			}
		}



		// This just checks to make sure that all the bits are accounted-for properly.
		public PASSFAIL DiagnosticCheck1()
		{
			// Checks that every non-extended instruction fills all 16 bits exactly once and that
			// each parameter's named values run 0, 1, 2 and so on in sorted order; for example a
			// 4-bit opcode plus three 4-bit fields at offsets 4, 8 and 12 sets bits 15 down to 0,
			// giving setBits 0xFFFF and totalBits 16. Every problem is reported through Gasket.Bug
			// and the loop keeps going, so one run lists all bad entries.
			PASSFAIL rtnVal = PASSFAIL.PASS;
			int     opcodeNum = 0;

			

			foreach (Instruction instruction in _instructionLst)
			{
				if (opcodeNum == 7)
				{
					g_bkpnt++;
				}


				// Instructions flagged extendedInstruction are left out of every check and of the
				// opcode count below.
				if (!instruction._isExtendedInstruction)
				{
					int setBits = 0;

					int numBits, bitPattern;
					// GetBits gives the width of the instruction's fixed code and its bit pattern;
					// that code sits at offset 0, the most significant end of the word.
					if (instruction.GetBits(out numBits, out bitPattern) != PASSFAIL.PASS)
					{
						Gasket.Bug("Unable to get the number of bits in the instruction, " + instruction.Name);
						rtnVal = PASSFAIL.FAIL;
					}
					else if (numBits <  1 || numBits > 16)
					{
						Gasket.Bug("Invalid number of bits in instruction, " + instruction.Name);
						rtnVal = PASSFAIL.FAIL;
					}

					// Count the instruction code here!!!!!!!!!!!!!!
					if (SetBits(0, numBits, bitPattern, ref setBits) != PASSFAIL.PASS)
					{
						Gasket.Bug("Illegal instruction bit pattern" + instruction.Name);
						rtnVal = PASSFAIL.FAIL;
					}

					// Both tests are needed: setBits catches two fields claiming the same bit, and
					// totalBits catches a width sum other than 16 even when the fields don't
					// overlap.
					int totalBits = numBits;


					List<Parameter> parList = instruction.ParameterList;
					foreach (Parameter parameter in parList)
					{
						if (parameter.Name == "Sh1")
						{
							g_bkpnt++;
						}



						int numBits2, offset;

						// For a parameter GetBits gives its field width, its offset counted from
						// the most significant bit, and its fixed pattern.
						if (parameter.GetBits(out numBits2, out offset, out bitPattern) != PASSFAIL.PASS)
						{
							Gasket.Bug("Unable to get the number of bits in the parameter, " + instruction.Name + ", " + parameter.Name);
							rtnVal = PASSFAIL.FAIL;
						}
						else if (numBits2 < 1 || numBits2 > 16)
						{
							Gasket.Bug("Invalid number of bits in instruction, " + instruction.Name + ", " + parameter.Name);
							rtnVal = PASSFAIL.FAIL;
						}
						totalBits += numBits2;

						// Just let 0 through because we need to verify that the string list is empty at the end.
						if (SetBits(offset, numBits2, 0, ref setBits) != PASSFAIL.PASS)
						{
							Gasket.Bug("Illegal instruction bit pattern, " + instruction.Name + ", " + parameter.Name);
							rtnVal = PASSFAIL.FAIL;
						}

						// Sort the Fields so that they are in numerical order
						List<StringCombination> sortedStringCombinationList = new List<StringCombination>(parameter.StringCombinationList);
						// Sorts a copy by numeric value, so the order of StringCombination entries
						// in the XML does not matter to the sequence test below.
						sortedStringCombinationList.Sort(delegate(StringCombination t1, StringCombination t2)
						{
							int v1;
							t1.GetVal(out v1);

							int v2;
							t2.GetVal(out v2);

							return v1 - v2;
						});


						// Detect Missing code in instr.
						if (sortedStringCombinationList.Count == 0)
						{
							bool isImmediate;
							// Only immediates, Dest and INVALID may have no named values, since
							// their operand is a number or a symbol rather than a name from a
							// list.
							isImmediate = IsValidImmediate(parameter.Name);

							// This case is reported through Gasket.Bug but does not change rtnVal,
							// so it alone does not make the check fail.
							if ((!isImmediate  &&  parameter.Name != "Dest"  && parameter.Name != "INVALID") == true)
							{
								// Only Immediates, Dest and INVALID do not require indirection set up.
								Gasket.Bug("Parameter has no allowed fields");

							}
						}

						// Tracks the value expected next. With sorted values 0, 1, 1, 2 where the
						// second 1 belongs to an allowed duplicate name: at the third entry
						// internalCount is 2 and val is 1, the duplicate branch drops
						// internalCount to 1 and the ++ restores 2, so the final 2 matches.
						int internalCount = 0;
						foreach (StringCombination stringCombination in sortedStringCombinationList)
						{
							if (parameter.Name == "Sh1")
							{
								g_bkpnt++;

								if (stringCombination.Name == "keep")
								{
									g_bkpnt++;
								}
							}



							int val;
							if (stringCombination.GetVal(out val) != PASSFAIL.PASS)
							{
								Gasket.Bug("Unable to get the StringCombination value, " + instruction.Name + ", " + parameter.Name + ", " + stringCombination.Name);
								rtnVal = PASSFAIL.FAIL;
							}
							else if (internalCount != val)
							{
								// A repeat is accepted only when the name is listed in
								// _allowedDuplicates and it repeats the value just before it; any
								// other gap or repeat fails.
								if (IsValidDuplicate(stringCombination.Name) && internalCount == val + 1)
								{
									internalCount--;
								}
								else
								{
									Gasket.Bug("Out of order parameter value, " + instruction.Name + ", " + parameter.Name + ", " + stringCombination.Name);
									rtnVal = PASSFAIL.FAIL;
								}
							}
							internalCount++;
						}
					}

					// 0xFFFF means all 16 opcode bits were claimed by the instruction code or by
					// some parameter field.
					if (setBits != 0xFFFF)
					{
						Gasket.Bug("Some bits not set in an intruction, " + instruction.Name);
						rtnVal = PASSFAIL.FAIL;
					}
					if (totalBits != 16)
					{
						Gasket.Bug("Total bit count in an intruction is not 16, " + instruction.Name);
						rtnVal = PASSFAIL.FAIL;
					}

					++opcodeNum;
				}
			}


			// The expected count is fixed, so adding or removing a non-extended instruction in the
			// XML resource also needs this number changed.
			if (opcodeNum != 93)
			{
				Gasket.Bug("Not 93 opcodes passed");
				rtnVal = PASSFAIL.FAIL;
			}

			return rtnVal;

		} //end DiagnosticCheck1


		private List<string> GetList(string[] parArray)
		{
			// Returns a new list, so adding to or removing from it leaves parArray untouched.
			List<string> list = new List<string>(parArray);
			return  list;
		}

		//////////////////////////////////////////////////////////////////
		// Test ProcessInstruction					                    //
		//////////////////////////////////////////////////////////////////
		public PASSFAIL DiagnosticCheck2(bool isPrint)
		{
			// Runs fixed cases through FindInstr and GetOpcodeVal and returns FAIL if any result
			// differs from what is expected; a failing case does not stop the later ones, and with
			// isPrint set the error text from each failing encode is written to the console.
			PASSFAIL rtnVal = PASSFAIL.PASS;
			int      opcodeVal = INVALID_OPCODE;
			Instruction instr = null;

			// =============================================================
			// Make sure the code handles LDIRL correctly
			if (FindInstr("ldirl", ref instr) != PASSFAIL.PASS)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (instr == null  ||  instr.Name != "ldirl") 
			{
				rtnVal = PASSFAIL.FAIL;
			}


			// =============================================================
			// There was an instruction that ended in 'r' that was two charachter
			// So just to check that pecularity...
			instr = null;
			if (FindInstr("jocr", ref instr) != PASSFAIL.PASS)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (instr == null  ||  instr.Name != "jocr") 
			{
				rtnVal = PASSFAIL.FAIL;
			}


			// =============================================================
			// Make sure that not finding an instruction returns a failure		
			if (FindInstr("xxyyzz", ref instr) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			// Make sure that a substring will fail (no partial matches).
			// i.e. if we ask for "ldi" we don't want to match "ldirl".
			if (FindInstr("ldi", ref instr) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			// =============================================================
			// Test a valid instruction to make sure it works.
			if (FindInstr("ssoc", ref instr) != PASSFAIL.FAIL)
			{
				// 'ssoc' is not in _opcodes and is used below as an operand of stgn, so FindInstr
				// must not find it as an instruction name.
				rtnVal = PASSFAIL.FAIL;
			}

			string[] parArray;
			List<string> parList;


			// =============================================================
			parArray = new string[] { "stgn", "gain5.79", "ssoc" };
			parList = new List<string>(parArray);
			string errorString = null;
			ErrorCode errorCode = ErrorCode.Invalid;
			// A valid line must pass, give the fixed expected opcode, leave errorCode at NoError
			// and leave errorString empty, which also checks that GetOpcode clears both at its
			// start.
			if (GetOpcodeVal(parList, ref opcodeVal, ref errorCode, ref errorString) != PASSFAIL.PASS)
			{
				// Check for a valid instruction
				rtnVal = PASSFAIL.FAIL;
			}
			else if (opcodeVal != 0x3532)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorCode != ErrorCode.NoError)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorString != "")
			{
				rtnVal = PASSFAIL.FAIL;
			}

			// =============================================================
			// Check for valid opcode
			parArray = new string[] { "BadInstr", "gain5.79", "ssoc" };
			parList = new List<string>(parArray);
			// An unknown first token fails at the FindInstr step in GetOpcode before any parameter
			// is looked at.
			if (GetOpcodeVal(parList, ref opcodeVal, ref errorCode, ref errorString) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorCode != ErrorCode.UnrecognizedInstruction)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			if (isPrint)
			{
				Console.Out.WriteLine(errorString);
			}


			// =============================================================
			// Check for valid first field
			parArray = new string[] { "cp", "BadPar1", "ir" };
			parList = new List<string>(parArray);
			if (GetOpcodeVal(parList, ref opcodeVal, ref errorCode, ref errorString) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorCode != ErrorCode.InvalidParameter)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			if (isPrint)
			{
				Console.Out.WriteLine(errorString);
			}


			// =============================================================
			// Check for valid second field
			parArray = new string[] { "stgn", "gain5.79", "BadPar2" };
			parList = new List<string>(parArray);
			if (GetOpcodeVal(parList, ref opcodeVal, ref errorCode, ref errorString) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorCode != ErrorCode.InvalidParameter)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			if (isPrint)
			{
				Console.Out.WriteLine(errorString);
			}



			// =============================================================
			// Check for a missing field
			parArray = new string[] { "stgn", "gain5.79" };
			parList = new List<string>(parArray);
			// Two tokens are not fewer than stgn's parameter count, so the TooFewParameters test
			// in GetOpcode passes; the loop then runs out of tokens at the second parameter and
			// reports MissingParameter.
			if (GetOpcodeVal(parList, ref opcodeVal, ref errorCode, ref errorString) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorCode != ErrorCode.MissingParameter)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			if (isPrint)
			{
				Console.Out.WriteLine(errorString);
			}




			// =============================================================
			// Check for an extra field
			parArray = new string[] { "stgn", "gain5.79", "ssoc", "extra" };
			parList = new List<string>(parArray);
			// All parameters match, then the final count test finds four tokens where one plus the
			// non-'always' parameter count was expected, and reports the first unused token,
			// 'extra'.
			if (GetOpcodeVal(parList, ref opcodeVal, ref errorCode, ref errorString) != PASSFAIL.FAIL)
			{
				rtnVal = PASSFAIL.FAIL;
			}
			else if (errorCode != ErrorCode.ExtraParameter)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			if (isPrint)
			{
				Console.Out.WriteLine(errorString);
			}

			return rtnVal;
		}


		public PASSFAIL DiagnosticCheckSyntax(bool isPrint)
		{
			// Moves the caret over every position of a sample ldcd line and checks, by column
			// range, that the tooltip text is the one for the word under the caret; the whole
			// sample, up to but not including the ';' at index 39, is one opcode match, and its
			// end is included, so every position from 0 to 39 must give PASS.
			PASSFAIL    rtnVal = PASSFAIL.PASS;
			string      syntaxStr;


			//1234567890123456
			string lineStr = "ldcd     rst _ofs keep keep WaitTime c1;";
			// The column ranges below follow the sample's layout: 'rst' at 9-11, '_ofs' at 13-16,
			// the two 'keep' words at 18-21 and 23-26, 'WaitTime' at 28-35 and 'c1' at 37-38;
			// changing the sample text means changing these ranges.
			for (int ii = 0; ii < lineStr.Length; ii++)
			{
				// Load a default
				syntaxStr = "INVALID";


				if (GetToolTipText(lineStr, ii, out syntaxStr) != PASSFAIL.PASS)
				{
					rtnVal = PASSFAIL.FAIL;
				}
				else if (ii == AshUtil.MinMaxInt(9, ii, 11))
				{
					// We are on the first "rst"...
					bool condition = (syntaxStr != "select if counter must be reset"  ||
									 syntaxStr != "select if the counter gets reset");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
				else if (ii == AshUtil.MinMaxInt(13, ii, 16))
				{
					// We are on the "_ofs" ...
					if (syntaxStr.Contains("Sets the addressing mode.") == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
				else if (ii == AshUtil.MinMaxInt(18, ii, 21))
				{
					// We are on the first "keep" ...
					bool condition = syntaxStr.Contains("Sets the shortcut 1 (high side) output driver.");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
				else if (ii == AshUtil.MinMaxInt(23, ii, 26))
				{
					// We are on the second "keep" ...
					bool condition = syntaxStr.Contains("Sets the shortcut 2 (high side) output driver.");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
				else if (ii == AshUtil.MinMaxInt(28, ii, 35))
				{
					// We are on the "WaitTime" ...
					bool condition = (syntaxStr != "dram pointer addressing the cell that contains the value to be loaded into the selected eoc register"  ||  
									  syntaxStr != "Sets the data RAM address");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
				else if (ii == AshUtil.MinMaxInt(37, ii, 38))
				{
					// We are on the "c1" ...
					bool condition = (syntaxStr != "defines the target eoc register"  ||  
									  syntaxStr != "Sets which counter's Terminal Count (eoc) gets written");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
				else
				{
					// Whitespace and all other chars are the instruction's example...
					bool condition = (syntaxStr != "\\r\\n        Loads one of the four counter's 'Terminal Count' registers with a value stored in DRAM and writes the two high side pre-drivers. Note that the the low side pre-driver is left unchanged.\\r\\n        The counter can either be left unchanged or reset to zero.  In either case it continues to increment until it reached it's 'Terminal Count.'\\r\\n        The DRAM address from which the counter's 'Terminal Count' is loaded is defined by 'AddSrc' which is a 6-bit Data RAM address. Optionally, a base address can be applied to form a fully qualified address.\\r\\n        'Ofs' determines whether the 'Base Address' register is applied.\\r\\n        If 'Base Address' is used it can be either the 'ip' register or the 'add_base' register which is configured by the 'slab' instruction.\\r\\n      "  || 
									  syntaxStr != "loads a counter with a value stored in the dram and sets the outputs");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
			}

			//1234567890123456
			lineStr = "  cp ir ir;  ";
			// In "  cp ir ir;  " the opcode match "cp ir ir" starts at 2 and is 8 characters long,
			// so its inclusive end is 10; positions 2 to 10 must give PASS and 0, 1 and 11 to 19
			// FAIL, including positions past the string's end, which GetToolTipText never uses as
			// an index.
			for (int ii = 0; ii < 20; ii++)
			{
				PASSFAIL expectedVal;

				if (ii >= 2  &&  ii <= 10)
				{
					expectedVal = PASSFAIL.PASS;
				}
				else
				{
					expectedVal = PASSFAIL.FAIL;
				}


				PASSFAIL passFail = GetToolTipText(lineStr, ii, out syntaxStr);
				if (expectedVal != passFail)
				{
					rtnVal = PASSFAIL.FAIL;
				}
				if (passFail == PASSFAIL.PASS)
				{
					bool condition = (syntaxStr != "copy the value from the source register to the destination register"  || 
									  syntaxStr != "Sets the core register");
					if (condition == false)
					{
						rtnVal = PASSFAIL.FAIL;
					}
				}
			}

			return rtnVal;

		}


		//
		// This function loads the syntax.
		//
		public PASSFAIL ParseSyntax(string syntaxStreamName)
		{
			// Reads the root element's syntaxVer attribute, then each child element in order:
			// AsicData sets the device fields, and each Instruction becomes an Instruction
			// appended to _instructionLst with its children read by ReadOneInstructionFromXml.
			// Loading adds to the list and does not clear it first.
			PASSFAIL rtnVal = PASSFAIL.PASS;

			XmlReader reader = null;

			try
			{
				//
				// Get the syntax file as a stream..
				//
				Assembly thisExecutable = System.Reflection.Assembly.GetExecutingAssembly();
				// The stream is found by manifest resource name, so syntaxStreamName must include
				// the resource's namespace-qualified name as built into the assembly.
				XmlTextReader textReader = new XmlTextReader(thisExecutable.GetManifestResourceStream(syntaxStreamName));
				// With no resolver the reader does not fetch external DTDs or entities named in
				// the document.
				textReader.XmlResolver = null;
				reader = textReader;


				// =============================================================
				// Get past the header attributes, and check the version.
				reader.MoveToContent();

				reader.GetAttribute("creator");		// Not used.
				reader.GetAttribute("version");		// Not used.
				// syntaxVer is kept only when present and non-empty; otherwise _syntaxVerStr stays
				// "Invalid".
				string syntaxVersionStr = reader.GetAttribute("syntaxVer");
				if (syntaxVersionStr != null  &&  syntaxVersionStr.Length > 0)
				{
					_syntaxVerStr = syntaxVersionStr;
				}

				// Despite the fact that the root element is moved past here with 'MoveToContent', 
				// we still need a 'Read' here to get past a piece of unused white space before the first instruction element.
				reader.Read();



				// =============================================================
				// 
				int opcodeNum = 0;
				// IsStartElement first skips whitespace and comments, so the loop stops at the
				// root's closing tag or any other non-element content; an exception from malformed
				// XML ends it with FAIL.
				while (!reader.EOF)
				{
					try
					{
						if (reader.IsStartElement() == false)
						{
							break;
						}
					}
					catch (Exception ex)
					{
						Gasket.Bug("Syntax corruption, " + ex.Message);
						rtnVal = PASSFAIL.FAIL;
						break;
					}


					string startCloseTag = reader.Name;
					switch (startCloseTag)
					{
						case "AsicData":
							ReadAsicDataFromXml(reader);
							break;


						case "Instruction":
						{
							string instructionNameStr     = reader.GetAttribute("name");
							string instructionOpcodeStr   = reader.GetAttribute("opcode");
							string instructionParameters  = reader.GetAttribute("parameters");
							string instructionfullNameStr = reader.GetAttribute("fullName");
							string isExtendedInstruction  = reader.GetAttribute("extendedInstruction");

							++opcodeNum;

							// The extended flag is set by the attribute's presence alone, so any
							// value, including "false", marks the instruction as extended.
							Instruction newInstruction = new Instruction(instructionNameStr, instructionOpcodeStr, null, instructionParameters, instructionfullNameStr, null, isExtendedInstruction != null);
							// The instruction is added before its children are read, so its place
							// in the list follows the XML order even if reading the children
							// throws.
							_instructionLst.Add(newInstruction);
							ReadOneInstructionFromXml(reader, newInstruction);

							break;
						}

						default:
							Gasket.Bug("Unrecognized Tag");
							break;
					}

					// Each child reader returns with the reader on the node just after the element
					// it consumed, so this Skip passes over that following node; the loop
					// therefore needs a whitespace node between sibling elements, just as the Read
					// above does.
					reader.Skip();
				}
			}
			catch (Exception e)
			{
				// Any exception ends loading with the instructions read so far kept; it is
				// reported through Gasket.Bug and leaves rtnVal unchanged.
				Gasket.Bug(e.Message + "ID-B7510FF9");
			}

			if (reader != null)
			{
				// Reached on both the normal and the exception path, so the reader and its
				// resource stream are always closed.
				reader.Close();
			}

			return rtnVal;
		}


		/// <summary>
		/// Called with the reader on an Instruction start tag; adds its Syntax, Example and
		/// Parameter children to instr and returns with the reader just past the closing tag, or
		/// just past the element when it is empty.
		/// </summary>
		void ReadOneInstructionFromXml(XmlReader reader, Instruction instr)
		{
			if (instr.Name == "load")
			{
				parseSyntaxDbg++;
			}

			reader.MoveToContent();
			if (reader.IsEmptyElement)
			{
				// Forget and exit....
				reader.Read();
				return;
			}
			// Get to the first element...
			reader.Read();

			// For each element  ...
			while (!reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case "ChangeLog":
							break;


						case "Syntax":
						{
							// ReadElementContentAsString returns the text and moves the reader
							// past the element's end tag, so the Skip below passes the node after
							// it.
							string syntaxStr = reader.ReadElementContentAsString();
							instr.AddSyntax(syntaxStr);
							break;
						}

						case "Example":
						{
							string exampleStr = reader.ReadElementContentAsString();
							instr.AddExample(exampleStr);
							break;
						}

						case "Parameter":
						{
							// Attributes must be read while the reader is still on the Parameter
							// start tag, because ReadOneParameterFromXml moves it into and past
							// the element.
							string parType    = reader.GetAttribute("type");
							string parOffset  = reader.GetAttribute("offset");
							string parName    = reader.GetAttribute("argumentName");
							string parStrNum  = reader.GetAttribute("stringNumber");
							string parAlways  = reader.GetAttribute("alwaysBits");
							string parSyntax  = reader.GetAttribute("syntax");
							Parameter newParameter = new Parameter(parType, parOffset, null, null, null, null, null, parName, parStrNum, parAlways);
							instr.AddParameter(newParameter);
							ReadOneParameterFromXml(reader, newParameter);

							// A syntax attribute is used only when the parameter's child elements
							// left _syntaxStr empty, so a Syntax child element takes precedence.
							if (AshUtil.IsValidStr(newParameter._syntaxStr) == false  &&  AshUtil.IsValidStr(parSyntax) == true)
							{
								// Add the Parameter Syntax if it doesn't already have a value.
								newParameter._syntaxStr = parSyntax;
							}

							break;
						}

						default:
							Gasket.Bug("Unrecognized Instruction Property");
							break;
					}

					// For elements not read here, such as ChangeLog or unknown tags, Skip passes
					// over the whole element with its content.
					reader.Skip();
				}
				else
				{
					// Not a start element, so it is the Instruction's closing tag: step past it
					// and hand control back to ParseSyntax.
					reader.Read();
					return;
				}
			}
		}
		/// <summary>
		/// Same reading contract as ReadOneInstructionFromXml: records a non-empty DeviceName and
		/// FillInInstruction text into _deviceNameStr and _fillInstrStr and returns just past the
		/// AsicData closing tag.
		/// </summary>
		void ReadAsicDataFromXml(XmlReader reader)
		{
			reader.MoveToContent();
			if (reader.IsEmptyElement)
			{
				// Forget and exit....
				reader.Read();
				return;
			}
			// Get to the first element...
			reader.Read();

			// For each element  ...
			while (!reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{

						// These children are accepted but not read; the Skip below moves past each
						// of them.
						case "MaxCodeLines":
						case "CrcPoly":
						case "ChangeLog":
							break;

						case "DeviceName":
						{
							string name = reader.ReadElementContentAsString();
							if (name != null  &&  name.Length > 0)
							{
								_deviceNameStr = name;
							}
							break;
						}

						case "FillInInstruction":
						{
							string fillIn = reader.ReadElementContentAsString();
							if (fillIn != null  &&  fillIn.Length > 0)
							{
								_fillInstrStr = fillIn;
							}
							break;
						}


						default:
							Gasket.Bug("Unrecognized AsicData");
							break;
					}

					reader.Skip();
				}
				else
				{
					reader.Read();
					return;
				}
			}
		}


		/// <summary>
		/// Reads a Parameter element's Syntax text and StringCombination entries into parameter,
		/// then returns just past its closing tag.
		/// </summary>
		void ReadOneParameterFromXml(XmlReader reader, Parameter parameter)
		{
			reader.MoveToContent();
			if (reader.IsEmptyElement)
			{
				// Forget and exit....
				reader.Read();
				return;
			}
			// Get to the first element...
			reader.Read();

			// For each element  ...
			while (!reader.EOF)
			{
				if (reader.IsStartElement())
				{
					switch (reader.Name)
					{
						case "Syntax":
						{
							string syntaxStr = reader.ReadElementContentAsString();
							parameter.AddSyntax(syntaxStr);
							break;
						}

						case "StringCombination":
						{
							string stringCombinationNameStr       = reader.GetAttribute("name");
							string stringCombinationCodeStr       = reader.GetAttribute("code");
                            string stringCombinationWarningStr    = reader.GetAttribute("warning");
							string stringCombinationDescriptionStr= reader.GetAttribute("syntax");
							string stringCombinationDuplicateStr  = reader.GetAttribute("duplicate");

							bool isDuplicate = AshUtil.IsValidStr(stringCombinationDuplicateStr);
							AshUtil.IsValidStr(stringCombinationDescriptionStr);


							if (stringCombinationNameStr == "gain5.79")
							{
								g_bkpnt++;
							}


                            // A non-empty warning is put in front of the description shown to the
                            // user, and is also kept as a separate Warning value.
                            if (AshUtil.IsValidStr(stringCombinationWarningStr) == true)
                            {
                                // Embed the warning into the syntax description.
                                stringCombinationDescriptionStr = stringCombinationWarningStr + " " + stringCombinationDescriptionStr;
                            }


							// Names are matched case-sensitively, so 'Keep' and 'keep' become two
							// different entries.
							StringCombination findStringCombination = parameter.StringCombinationList.Find(
								delegate(StringCombination sc)
								{
									return AshUtil.StrEqualsCaseSensitive(sc.Name, stringCombinationNameStr);
								});

							if (findStringCombination != null)
							{
								// Codes are compared as strings, so a repeat with code "0x1"
								// against an earlier "1" counts as a conflict even if both mean
								// the same number; a conflict replaces the stored code rather than
								// adding a second entry.
								if (AshUtil.StrEqualsCaseSensitive(findStringCombination.Code, stringCombinationCodeStr) == true)
								{
									// This is an exact match to a previously declared stringCombination.  It is Ok.. just drop it.
									break;
								}
								else
								{
									// This is not an exact match to a previously declared stringCombination. Report it & take the new value.
                                    if (findStringCombination.Name != "gain5.79")
                                    {
                                        Gasket.Bug("The field '" + findStringCombination.Name + "' with a value of  '" + stringCombinationCodeStr + "' is a non-matching duplicate previously set to '" + findStringCombination.Code + "'");
                                    }

									// Fix it.
									findStringCombination.ReplaceFieldValue(stringCombinationCodeStr);

									break;
								}
							}
							// Only names not seen before for this parameter reach here; the
							// warning-prefixed description is stored together with the duplicate
							// flag, which is true when the duplicate attribute has any non-empty
							// value.
							StringCombination curStringCombination = new StringCombination(stringCombinationNameStr, stringCombinationCodeStr, stringCombinationDescriptionStr, stringCombinationWarningStr, isDuplicate, new Architecture());
							parameter.AddStringCombination(curStringCombination);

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
					return;
				}
			}
		}

		/// <summary>
		/// Exact, case-sensitive membership test against _allowedDuplicates; DiagnosticCheck1 uses
		/// it to accept a named value that repeats the previous one.
		/// </summary>
		private bool IsValidDuplicate(string name)
		{
			foreach (string  allowedDuplicate in _allowedDuplicates)
			{
				if (name == allowedDuplicate)
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Returns the choices for the word at the caret: the named values or a '&lt;Name&gt;'
		/// placeholder for the parameter under it, or every instruction name when the caret follows
		/// a name character outside any known instruction. instrName, foundOfs and found_Ofs report
		/// the instruction word and whether 'ofs' or '_ofs' appears among the words up to the
		/// caret.
		/// </summary>
		public PASSFAIL GetAutoCompleteList(string lineStr, int positionInString, out List<string> optionList, out bool foundOfs, out bool found_Ofs, out string instrName)
		{
			PASSFAIL rtnVal = PASSFAIL.FAIL;
			optionList = new List<string>();
			foundOfs = false;
			found_Ofs = false;
			instrName = "";



			try
			{
				// The regex is built on every call; it only finds where mnemonic-led runs of words
				// begin and end in the line.
				Regex regEx = new Regex(_tooltipRegexStr, RegexOptions.CultureInvariant);
				MatchCollection matchCollection = regEx.Matches(lineStr);
				int count = matchCollection.Count;

				foreach (Match match in matchCollection)
				{
					Group opcodeGroup   = match.Groups["opcode"];
					Group awOpcodeGroup = match.Groups["awOpcode"];
					if (opcodeGroup.Success == true  ||  awOpcodeGroup.Success == true)
					{
						// This is a match to an opcode..
						int startOfOpcode = 0;
						int endOfOpcode   = 0;
						if (opcodeGroup.Success == true)
						{
							startOfOpcode = opcodeGroup.Index;
							endOfOpcode = startOfOpcode + opcodeGroup.Length;
						}
						else
						{
							startOfOpcode = awOpcodeGroup.Index;
							endOfOpcode = startOfOpcode + awOpcodeGroup.Length;
						}



						// Both ends are inclusive, so a caret just after the last character of the
						// match, such as after a typed space, still belongs to this instruction.
						if (positionInString == AshUtil.MinMaxInt(startOfOpcode, positionInString, endOfOpcode))
						{
							// This position is within this opcode..
							string hitString = match.Value;

							// Find the opcode...
							Regex regEx2 = new Regex("[\\w\\\\.\\-]+", RegexOptions.CultureInvariant);
							List<string> opcodeList = new List<string>();
							// The mnemonic alternation can stop on a shorter name, such as 'add'
							// inside 'addi', while the trailing character class takes the rest, so
							// splitting the match into whole words gives the real instruction name
							// as the first word.
							MatchCollection matchCollection2 = regEx2.Matches(hitString);
							bool first = true;

							string opcodeBaseStr = "";
							string currentParameter = "";
							int parameterIndex = 0;
							bool isInBetweenPars = false;
							bool isInsidePars = true;
							foreach (Match match2 in matchCollection2)
							{
								if (first == true)
								{
									// This is the base opcode which we want to search for..
									opcodeBaseStr = match2.Value;
									first = false;
									instrName = opcodeBaseStr;
								}
								else
								{
									// Just grab the current parameter so that if later on we don't found the next parameter
									// at least we know what we currently think that we're inside.
									currentParameter = match2.Value;
								
									if (currentParameter == "ofs")
									{
										foundOfs = true;
									}
									if (currentParameter == "_ofs")
									{
										found_Ofs = true;
									}
									
								}

								// Word positions are turned into line positions. For "ldcd rst
								// _ofs" with the caret at 7: 'ldcd' ends at 4, so 7 is not below 5
								// and the index becomes 1; 'rst' spans 5 to 7, and 7 is below 9,
								// so the loop stops with parameterIndex 1, which is parameter 0.
								int ofsetFromMatch = match2.Index;
								int startOfPar = startOfOpcode + ofsetFromMatch;
								// The +1 counts the character just after a word as part of it, so
								// a caret right after typing 'rst' still completes that word
								// instead of the next one.
								int endOfPar = startOfPar + match2.Length + 1;

								if (positionInString < endOfPar)
								{
									isInsidePars = false;

									if (positionInString >= startOfPar)
									{
										// We found the parameter itself...
										isInBetweenPars = true;
									}
									break;
								}

								parameterIndex++;
							}

							if (AshUtil.IsValidStr(opcodeBaseStr) == false)
							{
								// This shouldn't be possible since we already determined that we were inside
								// an opcode in the previous regEx.match above....
								Gasket.Bug("Found a syntax match, but then not there?");
								return PASSFAIL.FAIL;
							}



							Instruction instruction = _instructionLst.Find(
								delegate(Instruction chk)
								{
									return AshUtil.StrEqualsCaseSensitive(opcodeBaseStr, chk.Name);
								});

							// Index 0 means the caret is on the instruction name itself; that, or
							// an unknown name, leaves rtnVal at FAIL so the instruction-name
							// fallback below can apply.
							if (instruction == null || parameterIndex == 0)
							{
								break;
							}
							else
							{
								if (isInsidePars == false  &&  isInBetweenPars == false)
								{
									// This shouldn't be possible... if we are in opcode & not
									// inside pars and not in-between-pars then where the heck are we???
									return PASSFAIL.FAIL;
								}
								else if (parameterIndex -1 >= instruction.ParameterList.Count)
								{
									// This is possible if the match is false (e.g. the string is "ldcdddrst  _ofs" and
									// we are in "cdd".  If we attempt to auto-complete the text chars are might get past
									// this point because the opcodeBase "ldcd" matches...

									return PASSFAIL.FAIL;
								}
								else
								{
									// parameterIndex counts words, while the ParameterList index
									// also counts 'always' entries, which have no word in the
									// source line.
									Parameter parameterObj = instruction.ParameterList[parameterIndex-1];
									// An 'always' parameter has fixed bits and no user-written
									// text, so there is nothing to offer.
									if (parameterObj.Type == "always")
									{
										return PASSFAIL.FAIL;
									}


									// With no named values the field takes a number or symbol, so
									// only its name in angle brackets is offered as a hint.
									if (parameterObj.StringCombinationList.Count == 0)
									{
										optionList.Add("<" + parameterObj.Name + ">");
									}
									else
									{
										foreach (StringCombination sentence in parameterObj.StringCombinationList)
										{
											optionList.Add(sentence.Name);
										}
									}
								}
								
								rtnVal = PASSFAIL.PASS;
							}





						} // in this single opcode

					} // opcode

				} // for each opcode
			}
			catch (Exception e)
			{
				Gasket.Bug(e, 0xD1121DF8);
			}

			// This fallback sits outside the try, so positionInString must be between 1 and
			// lineStr.Length here or the index below throws.
			if (rtnVal == PASSFAIL.FAIL && positionInString > 0)
			{
				// The point being over is not near an instruction.

				// If the position is right after a name character, offer the list of instructions.
				char precedingChar = lineStr[positionInString - 1];
				if ( Char.IsLetterOrDigit(precedingChar) || precedingChar == '_')
				{
					GetInstructionList(out optionList);
					rtnVal = PASSFAIL.PASS;
				}
			}

			return rtnVal;
		}


		/// <summary>
		/// Finds the instruction by exact, case-sensitive name and asks it for the text of field
		/// fieldNum; an unknown name gives an empty string.
		/// </summary>
		public string GetToolTip(string instrName, string fieldStr, int fieldNum)
		{
			string toolTipStr = "";
			Instruction instruction = _instructionLst.Find(
								delegate(Instruction chk)
								{
									return AshUtil.StrEqualsCaseSensitive(instrName, chk.Name);
								});

			if (instruction != null)
			{
				toolTipStr = instruction.GetFieldToolTipText(fieldNum, fieldStr);
			}

			return toolTipStr;
		}
		/// <summary>
		/// fieldNum below zero gives the instruction's full name and example; a valid index gives
		/// that parameter's syntax text, followed by the description of the named value matching
		/// fieldStr when there is one; any other index gives an empty string.
		/// </summary>
		public string GetAutoCompleteDescription(string instrName, string fieldStr, int fieldNum)
		{
			string descriptionStr = "";
			Instruction instruction = _instructionLst.Find(
								delegate(Instruction chk)
								{
									return AshUtil.StrEqualsCaseSensitive(instrName, chk.Name);
								});


			if (instruction != null)
			{
				if (fieldNum < 0)
				{
					descriptionStr = instruction._fullNameStr + Environment.NewLine + Environment.NewLine + "EXAMPLE:" + instruction._exampleStr;
				}
				else if (fieldNum < instruction.ParameterList.Count)
				{
					// Initialize with the parameter  syntax
					descriptionStr = instruction.ParameterList[fieldNum]._syntaxStr;


					foreach (StringCombination stringCombination in instruction.ParameterList[fieldNum].StringCombinationList)
					{
						// The name is matched ignoring case here, while GetOpcode matches
						// case-sensitively, so a differently cased word gets a description here
						// even though it would not encode.
						if (AshUtil.StrEqualsCaseIgnore(fieldStr, stringCombination.Name))
						{
							descriptionStr += Environment.NewLine + "[" + fieldStr + " = " + stringCombination.Description + "]";
							break;
						}
					}

				}


			}

			return descriptionStr;
		}


		/// <summary>
		/// Counts the operands a user actually types: parameters of type 'always' are fixed bits
		/// and take no token, so for three parameters with one 'always' the result is 2. FAIL and
		/// zero for an unknown name.
		/// </summary>
		public PASSFAIL GetAutoCompleteParamCount(string instrName, out int paramCount)
		{
			paramCount = 0;
			Instruction instruction = _instructionLst.Find(
								delegate(Instruction chk)
								{
									return AshUtil.StrEqualsCaseSensitive(instrName, chk.Name);
								});

			if (instruction == null)
			{
				return PASSFAIL.FAIL;
			}


			paramCount = instruction.ParameterList.Count;
			foreach (Parameter parameter in instruction.ParameterList)
			{
				if (parameter.Type == "always")
				{
					paramCount--;
				}
			}

			return PASSFAIL.PASS;
		}



		
		// Data Fields ==========================================================
		private string        _syntaxVerStr   = "Invalid";
		private string		  _deviceNameStr = "Invalid";
		private string		  _fillInstrStr = "Invalid";

		/// <summary>
		/// Value names that DiagnosticCheck1 lets repeat the previous value in a parameter's sorted
		/// list; matched case-sensitively.
		/// </summary>
		private string[]      _allowedDuplicates = new string[] { "gain5.8", "gain5.79", "gain8.68", "gain8.7", "gain19.2",
												"gain19.2", "gain12.53", "gain12.6", "gain19.25", "gain19.2",
												"gain19.3", "gain19.4", "NA", "bson", "off", "bsneutral", "on",
												"bsoff"};


		/// <summary>
		/// Filled only by ParseSyntax, in XML order; every lookup in this class walks it linearly
		/// and takes the first exact match.
		/// </summary>
		private List<Instruction> _instructionLst = new List<Instruction>();
		public static String RegexVarStr
		{
			get { return _regexVarStr; }
		}

		/// <summary>
		/// Hands out the list itself rather than a copy, so changes a caller makes are seen by
		/// every lookup here.
		/// </summary>
		public List<Instruction> InstructionList 
		{ 
			get 
			{ 
				return _instructionLst; 
			} 
		}


		/// <summary>
		/// Alternation order matters: the first alternative that fits wins, so 'add' matches the
		/// start of 'addi' and the character class that follows in the patterns takes the rest.
		/// Nothing marks a word boundary, so a mnemonic can also match inside a longer word.
		/// </summary>
		private static String _opcodes="(add|addi|and|bias|chth|cp|cwef|cwer|dfcsct|dfsct|endiag|endiaga|endiags|iconf|iret|jarf|jarr|jcrf|jcrr|jfbkf|jfbkr|jmpf|jmpr|jocf|jocr|joidf|joidr|joslf|joslr|jsrf|jsrr|jtsf|jtsr|ldca|ldcd|ldirh|ldirl|ldjr1|ldjr2|load|mul|muli|not|or|rdspi|reqi|rfs|rstreg|rstsl|sh32l|sh32li|sh32r|sh32ri|shl|shl8|shli|shls|shlsi|shr|shr8|shri|shrs|shrsi|slab|slfbk|slsa|stab|stadc|stal|stcrb|stcrt|stdcctl|stdm|stdrm|steoa|stf|stfw|stgn|stirq|sto|stoc|store|stos|stslew|stsrb|sub|subi|swap|toc2|toint|wait|wrspi|xor)";
		private static String _awOpcodes="(LOAD_IR|JUMP|JUMP_ARITHMETIC|JUMP_CONTROL|JUMP_STATUS|JUMP_START|JUMP_CONDITION|JUMP_FEEDBACK|JUMP_CORE_ID|CALL|CREATE_WAIT_ENTRY)";

		// These are the constants that we know how to lex.
		// If we add to this list, please also add to Mc33816AshEditControl.GetToolTip..
		private static string _constants = "(?<hex2>^[0-9a-fA-F]+[hH]$)" +"|"+ "(?<binary>^[0-1]+[bB]$)" +"|"+ "(?<hex1>^[0-9][xX][0-9a-fA-F]+$)" +"|"+ "(?<dec>^[0-9\\-][0-9]*$)";

		private static string _regexStr = 
			"(sint16\\s+(?<sint16>\\w+)\\s*;)" + "|" + 
			"(sint16\\s+(?<sint16>\\w+)\\s*=\\s*(?<sint16Init>0[xX][0-9a-fA-F]+)\\s*;)" + "|" +
			"(sint16\\s+(?<sint16>\\w+)\\s*=\\s*(?<sint16Init>(\\-?)[0-9]+)\\s*;)" + "|" +

			"(uint16\\s+(?<uint16>\\w+)\\s*;)" + "|" + 
			"(uint16\\s+(?<uint16>\\w+)\\s*=\\s*(?<uint16Init>0[xX][0-9a-fA-F]+)\\s*;)" + "|" +
			"(uint16\\s+(?<uint16>\\w+)\\s*=\\s*(?<uint16Init>[0-9]+)\\s*;)" + "|" +

			"(databank\\s+(?<dataBankDefinition>\\w+)\\s*\\{(?<dataBankMembers>(\\s*((s|u)int16\\s+\\w+\\s*;))*)\\s*\\}\\s*;)" + "|" +
			"(databank\\s+(?<dataBankType>\\w+)\\s+(?<dataBankInstance>\\w+)\\s*;)" + "|" +
			"(databank\\s+(?<dataBankType>\\w+)\\s+(?<dataBankInstance>\\w+)\\s*=\\s*\\{\\s*(?<dataBankInit>((0[xX][0-9a-fA-F]+|(\\-?)[0-9]+)\\s*,\\s*)*(0[xX][0-9a-fA-F]+|(\\-?)[0-9]+)?)\\s*\\}\\s*;)" + "|" +

			"(_ENTRY[\\s]+(?<entryLabel>[\\w]+)[\\s]*:)" + "|" +
			"(_ISR[\\s]+(?<isrLabel>[\\w]+)[\\s]*:)" + "|" +
			"((?<label>[\\w]+)[\\s]*:)" + "|" +
			"((?<opcode>"+ _opcodes + "[\\s\\w\\\\.\\-]*);)" + "|" +
			"((?<awOpcode>"+ _awOpcodes +"[\\s\\w\\\\.\\-]*);)"  + "|" +
			"((?<loadIrAddr>LOAD_IR[\\s]*\\@(?<varAddr>[\\w\\\\.\\-]*));)" + "|" + 

			"(^\\#pragma[\\s]+verify[\\s]+error[\\s]+(?<verifyErrorNum>[0-9]+))" +"|"+
			"(^\\#pragma[\\s]+verify[\\s]+opcode[\\s]+(?<verifyOpcodeVal>0[xX][0-9a-fA-F]+))" +"|"+
			"(^\\#pragma[\\s]+verify[\\s]+opcode[\\s]+(?<verifyOpcodeVal>[0-9]+))" + "|" +
			"(^\\#pragma[\\s]+unused_label_ok[\\s]+(?<unusedLabels>(\\w+ )*\\w+))" + "|" +
			"(^\\#pragma[\\s]+unused_variable_ok[\\s]+(?<unusedVariables>(\\w+ )*\\w+))" + "|" +

			"(^\\# (?<lineNum>\\d+) \"(?<fileName>.*)\"(?<cppTagType> \\d+)?[^\\n]*)" + "|" +

			"(?<newLine>\\n)"  + "|" +
			"((?<BadPreProc>\\#.*))" + "|" +
			"(?<error>[\\S]+)";

		/// <summary>
		/// Same mnemonic alternation without the closing ';', so a line still being typed is found.
		/// </summary>
		private static string _tooltipRegexStr = "((?<opcode>"+ _opcodes + "[\\s\\w\\\\.\\-]*))" + "|" + "((?<awOpcode>"+ _awOpcodes +"[\\s\\w\\\\.\\-]*))"; 


		/// <summary>
		/// Accepts only bare sint16 and uint16 declarations; anything else lands in the error
		/// group.
		/// </summary>
		private static string _regexVarStr = 
			"(sint16\\s+(?<sint16>\\w+)\\s*;)" + "|" + 
			"(uint16\\s+(?<uint16>\\w+)\\s*;)" + "|" + 
			"(?<error>[\\S]+)";



		/// <summary>
		/// Constructor.. 
		/// </summary>
		public AsmMc33816(string syntaxStreamName)
		{
			// The table loads immediately; ParseSyntax's PASS/FAIL is not kept, so a load problem
			// shows only through Gasket.Bug and a short or empty InstructionList.
			ParseSyntax(syntaxStreamName);

		}//end constructor()




		//
		// Only for debugging...
		//
		public void Dump()
		{
			// Prints each instruction with its list index, then blocks until a key is pressed;
			// Console.ReadKey throws when there is no console or input is redirected.
			int ii = 0;
			foreach (Instruction instruction in _instructionLst)
			{
				instruction.Print(ii++);
			}

			Console.ReadKey();
		}


		/// <summary>
		/// Create a list of All possible instructions.
		/// </summary>
		public void GetInstructionList(out List<string> instrList)
		{
			// A new list is built on every call, in table order.
			instrList = new List<string>();
			foreach (Instruction instruction in _instructionLst)
			{
				instrList.Add(instruction._nameStr);
			}
		}


		// Check numBits + offset < bits in int
		// Check bitPattern < numBits
		private PASSFAIL SetBits(int offset, int numBits, int bitPattern, ref int setBits)
		{
			// Marks numBits bits in setBits, starting at bit 15 - offset and moving toward bit 0:
			// offset 4 with 4 bits sets bits 11 to 8, which is 0x0F00. FAIL means the pattern is
			// too wide or a bit was already marked, but the bits are still marked so later checks
			// see them.
			PASSFAIL rtnVal = PASSFAIL.PASS;
			byte firstBit = (byte) (15 - offset);

			int mask = (1 << numBits);
			if (bitPattern >= mask)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			int setBit = (1 << firstBit);
			
			for (int ii = 0; ii < numBits; ++ii)
			{
				if ((setBits  &  setBit) != 0)
				{
					// The bit was already set.  This should never happen since it was checked
					//   in the load process.
					rtnVal = PASSFAIL.FAIL;
				}
				// Bits are marked even on overlap, so a second field over the same bits keeps
				// setBits at 0xFFFF, and the overlap shows only through the returned FAIL.
				setBits |= setBit;
				setBit >>= 1;
			}

			return rtnVal;
		}



		// Check numBits + offset < bits in int
		// Check bitPattern < numBits
		private PASSFAIL SetOpcodeBits(int offset, int numBits, int bitPattern, ref int opcode)
		{
			// Places bitPattern so that its top bit lands on bit 15 - offset: offset 4, 4 bits and
			// pattern 0xA give firstBit 8 and OR in 0x0A00. FAIL only when the pattern does not
			// fit in numBits bits.
			PASSFAIL rtnVal = PASSFAIL.PASS;


			int mask = (1 << numBits);
			if (bitPattern >= mask)
			{
				rtnVal = PASSFAIL.FAIL;
			}

			int firstBit = 16 - offset - numBits;
			int opcodeBits = (bitPattern << firstBit);
			// Bits are only ORed in, never cleared, so opcode must start at zero and no two fields
			// may share bits; DiagnosticCheck1 verifies the latter for the loaded table.
			opcode |= opcodeBits;

			return rtnVal;
		}


		// Find the instruction which has a name equal to the string passed in.
		public PASSFAIL FindInstr(string str, ref Instruction instr)
		{
			// Exact, case-sensitive match on the whole name, so 'ldi' does not find 'ldirl'; on
			// FAIL instr is left as it was, which is why DiagnosticCheck2 clears it between calls.
			PASSFAIL rtnVal = PASSFAIL.FAIL;
			foreach (Instruction instruction in _instructionLst)
			{
				if (AshUtil.StrEqualsCaseSensitive(str, instruction.Name))
				{
					rtnVal = PASSFAIL.PASS;
					instr = instruction;
					break;
				}
			}


			return rtnVal;
		}


		public PASSFAIL GetOpcodeVal(List<string> parList, ref int opcodeVal, ref ErrorCode errorCode, ref string errorString)
		{
			// Encodes a line outside any source file, with an empty FileName and line -1; on
			// failure GetOpcode does not set Opcode, so opcodeVal receives the OneOpcode's initial
			// value.
			FileName fileName = new FileName();
			OneOpcode oneOpcode = new OneOpcode(fileName, -1, "pretend");

			PASSFAIL rtn = GetOpcode(parList, fileName, -1, ref oneOpcode, ref errorCode, ref errorString);
			opcodeVal = oneOpcode.Opcode;
			return rtn;
		}

		public PASSFAIL GetOpcode(List<string> parList, FileName fileName, int line, ref OneOpcode oneOpcode, ref ErrorCode errorCode, ref string errorString)
		{
			// parList[0] is the instruction name and the rest are operands in order. FAIL ends
			// with errorCode and errorString describing user errors, while table faults are
			// reported through Gasket.Bug; oneOpcode collects the tokens used and any symbol
			// operands, and its Opcode is set only on PASS.
			PASSFAIL	rtnVal			= PASSFAIL.PASS;
			int			opcodeVal		= 0;
			Instruction	instr			= null;
			errorCode					= ErrorCode.NoError;
			errorString					= "";

			// Counts 'always' parameters, which set fixed bits without taking a token; the final
			// token-count test subtracts them.
			int         alwaysParameter = 0;

			// An empty token list is checked first because every later branch reads parList[0].
			if (parList.Count < 1)
			{
				errorCode = ErrorCode.UnknownError;
				errorString = "Unknown Error";
				rtnVal= PASSFAIL.FAIL;
			}

			// Find the first function and set a pointer to it.
			else if (FindInstr(parList[0], ref instr) != PASSFAIL.PASS)
			{
				errorCode = ErrorCode.UnrecognizedInstruction;
				errorString = "Unrecognized instruction:  '" + parList[0] + "'";
				rtnVal = PASSFAIL.FAIL;
			}

			else if (parList.Count < instr.ParameterList.Count)
			{
				// parList.Count includes the name, so this catches only lists shorter than the
				// parameter count; a list exactly one operand short passes here and is caught as
				// MissingParameter in the loop.
				errorCode = ErrorCode.TooFewParameters;
				errorString = "Too few parameters";
				rtnVal = PASSFAIL.FAIL;
			}

			else
			{
				// The name is recorded first, so FieldList indexes match parList indexes for every
				// token used.
				oneOpcode.FieldList.Add(parList[0]);

				int numBits, bitPattern;
				// The instruction's fixed code goes at offset 0, the top bits of the word, before
				// any field is added.
				if (instr.GetBits(out numBits, out bitPattern) != PASSFAIL.PASS)
				{
					Gasket.Bug("Unable to get an instructions bits");
					rtnVal = PASSFAIL.FAIL;
				}
				else if (SetOpcodeBits(0, numBits, bitPattern, ref opcodeVal) != PASSFAIL.PASS)
				{
					Gasket.Bug("Unable to set an instructions bits");
					rtnVal = PASSFAIL.FAIL;
				}



				int parIndex = 1;	// Because parList[0] is the instruction
				string parameterStr;
				foreach (Parameter parameter in instr.ParameterList)
				{
					int offset, numBits2;
					if (parameter.GetBits(out numBits2, out offset, out bitPattern) != PASSFAIL.PASS)
					{
						Gasket.Bug("Unable to get a parameters bits");
						rtnVal = PASSFAIL.FAIL;
						break;
					}

					// Fixed bits are written without reading a token, so parIndex does not move
					// for this parameter.
					if (parameter.Type == "always")
					{
						alwaysParameter++;
						if (SetOpcodeBits(offset, numBits2, bitPattern, ref opcodeVal) != PASSFAIL.PASS)
						{
							Gasket.Bug("Unable to set an instruction's 'always' bits");
							rtnVal = PASSFAIL.FAIL;
						}
					}
					else
					{
						// parIndex is the token this parameter needs; running out means the source
						// line ended early.
						if (parList.Count <= parIndex)
						{
							errorCode = ErrorCode.MissingParameter;
							errorString = "Missing parameter: " + parIndex;
							rtnVal = PASSFAIL.FAIL;
							break;
						}

						// The token is recorded on oneOpcode before it is checked, so a failing
						// token is still in FieldList.
						parameterStr = parList[parIndex++];
						oneOpcode.FieldList.Add(parameterStr);
 
						int value = -1;
						bool isSignedNum = false;
						// Decimal input comes back with isSignedNum true and hex or binary with
						// false, which selects the range rule in CheckValue; a token that is not
						// wholly a number gives false and is treated as a name.
						bool isNum = GetConstantVal(parameterStr, out value, out isSignedNum);
						// Picks the branch below: Dest takes a number or a label; an immediate
						// field takes a number, or a symbol when it has no named values;
						// everything else, including an immediate with named values and a
						// non-numeric token, must be one of the parameter's named values.
						bool isValidImmediate =  IsValidImmediate(parameter.Name);

						// A non-numeric Dest is a code label: SetLabel records the token, its
						// index, the field offset and width on oneOpcode so the field can be
						// filled once label addresses are known.
						if (parameter.Name == "Dest")
						{
							// The destination is a label that will later need evaluated.
							if (isNum)
							{
								if (CheckJumpDistanceAndWarn(ref value, numBits2, isSignedNum, fileName, line) != PASSFAIL.PASS)
								{
									rtnVal = PASSFAIL.FAIL;
								}
								else if (SetOpcodeBits(offset, numBits2, value, ref opcodeVal) != PASSFAIL.PASS)
								{
									Gasket.Bug("Unable to set a jump destination");
									rtnVal = PASSFAIL.FAIL;
								}
							}
							else
							{
								// Set the label
								oneOpcode.SetLabel(parameterStr, parIndex - 1, offset, numBits2);
								FixupType fixupType = FixupType.CODE_LABEL;   // This is being constantly loaded.
								FixupOneOpcode(oneOpcode, parameterStr, ref opcodeVal, fixupType);

								// Don't break, because we are still processing..
							}
						}
						else  if (isValidImmediate == true  &&  (isNum == true  ||  parameter.StringCombinationList.Count == 0))
						{
							// Immediates are values or labels; a named immediate is looked up in the string combinations below.
							// The destination is a label that will later need evaluated.
							if (isNum == true)
							{
								// CheckValue rejects values that do not fit the field and masks a
								// negative value to the field width before it is ORed in.
								if (CheckValue(ref value, numBits2, isSignedNum, out errorString, ref errorCode) != PASSFAIL.PASS)
								{
									rtnVal = PASSFAIL.FAIL;
								}
								else if (SetOpcodeBits(offset, numBits2, value, ref opcodeVal) != PASSFAIL.PASS)
								{
									Gasket.Bug("Unable to set a jump destination");
									rtnVal = PASSFAIL.FAIL;
								}
							}
							else if (parameter.StringCombinationList.Count == 0)
							{
								// Note: because the instruction set uses the same location for an immediate as it does
								//       to pre-load a register, we simultaneously must set a location in the instruction
								//       and the PreLoad Table for later fixup.

								// Figure out the fixup, based on the instruction name.
								FixupType fixupType = FixupType.UNKNOWN;
								// The FixupType recorded for a symbol depends on the instruction
								// name, ignoring case: load, store and ldcd give DATA_ABS_SINGLE,
								// stab gives DATA_ABS_DUAL, the immediate arithmetic and shift
								// forms give DATA_LOAD, and every other instruction gives
								// DATA_PRELOAD.
								if (parList != null)
								{
									string instruction = parList[0];

									// There is no way to distinguish whether stdrm d is the source or destination
									if (AshUtil.StrEqualsCaseIgnore("load",    instruction))
									{
										fixupType = FixupType.DATA_ABS_SINGLE;
									}
									else if (AshUtil.StrEqualsCaseIgnore("store",   instruction))
									{
										fixupType = FixupType.DATA_ABS_SINGLE;
									}
									else if (AshUtil.StrEqualsCaseIgnore("ldcd",    instruction))
									{
										fixupType = FixupType.DATA_ABS_SINGLE;
									}
									else if (AshUtil.StrEqualsCaseIgnore("stab",    instruction))
									{
										fixupType = FixupType.DATA_ABS_DUAL;
									}
									else if (AshUtil.StrEqualsCaseIgnore("subi",    instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("addi",    instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("reqi",    instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("muli",    instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("shri",    instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("shrsi",   instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("sh32ri",  instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("shli",    instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("shlsi",   instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
									else if (AshUtil.StrEqualsCaseIgnore("sh32li",  instruction))
									{
										fixupType = FixupType.DATA_LOAD;
									}
                                    else
                                    {
                                        fixupType = FixupType.DATA_PRELOAD;
                                    }
								}

								// Set the label
								oneOpcode.SetLabel(parameterStr, parIndex - 1, offset, numBits2);
								FixupOneOpcode(oneOpcode, parameterStr, ref opcodeVal, fixupType);

								// Don't break, because we are not done processing..


							}
						}
						else
						{
							// This is named constant.  We must be able to find it in the
							//   parameter lists..
							bool foundComboEntry = false;

							// Does the parameter name match any names in the string combination list
							foreach (StringCombination stringCombination in parameter.StringCombinationList)
							{
								// Named values match case-sensitively, so 'KEEP' does not encode
								// where 'keep' does.
								if (AshUtil.StrEqualsCaseSensitive(parameterStr, stringCombination.Name) == true)
								{
									// It is a match..
									int tempVal;
									if (stringCombination.GetVal(out tempVal) != PASSFAIL.PASS)
									{
										Gasket.Bug("Unable to get an instructions-fields-value's bits");
										rtnVal = PASSFAIL.FAIL;
									}
									else if (SetOpcodeBits(offset, numBits2, tempVal, ref opcodeVal) != PASSFAIL.PASS)
									{
										Gasket.Bug("Unable to set an instructions bits");
										rtnVal = PASSFAIL.FAIL;
									}

									AshUtil.IsValidStr(stringCombination.Warning);

									foundComboEntry = true;
									break;
								}
							}

							// No named value matched and the token is not an accepted number or
							// symbol, so the line fails and the loop stops at this parameter.
							if (foundComboEntry == false)
							{
								errorCode = ErrorCode.InvalidParameter;
								errorString = "Invalid parameter " + parIndex + ":  '" + parameterStr + "'";
								rtnVal = PASSFAIL.FAIL;
								break;
							}
						}
					}
				}


				// Now check for extra parameters
				if (rtnVal == PASSFAIL.PASS  &&  parList.Count != instr.ParameterList.Count + 1 - alwaysParameter)
				{
					// Expected tokens are the name plus one per non-'always' parameter, for
					// example three for three parameters with one 'always'. Fewer tokens would
					// have failed as missing, so any mismatch here means extra tokens and
					// parList[parIndex] is the first unused one.
					parameterStr = parList[parIndex];
					errorCode = ErrorCode.ExtraParameter;
					errorString = "Extra parameter:  '" + parameterStr + "'";
					rtnVal = PASSFAIL.FAIL;
				}


				// If we made it this far, fill in the opcode.
				if (rtnVal == PASSFAIL.PASS)
				{
					// Opcode is written only on success, so a failed line never leaves a partly
					// built value in oneOpcode.
					oneOpcode.Opcode = opcodeVal;
				}
				
			} // end we found name (we got past the parListCount == 0)

			return rtnVal;
		}





		/// <summary>
		/// Checks value against a numBits-wide field and, on PASS, leaves it masked to that width;
		/// on FAIL it sets errorMsg and errorCode and leaves value unchanged.
		/// </summary>
		PASSFAIL CheckValue(ref int value, int numBits, bool isSignedNum, out string errorMsg, ref ErrorCode errorCode)
		{
			errorMsg = "";
			// For 8 bits maxVal is 255 and the signed lower bound is -128. Unsigned input must lie
			// within 0..255. Signed (decimal) input may lie within -128..255, so -5 passes and is
			// stored as 251 (0xFB), 200 passes unchanged, and 300 or -129 fail.
			int maxVal = (1 << numBits) - 1;
			int maxSignedValPos = maxVal >> 1;
			int maxSignedValNeg = -maxSignedValPos-1;

			// If the value is required as unsigned or the original value was unsigned.
			if (isSignedNum == false)
			{
				// Then we only check the positive values
				if (value != (value &  maxVal) )
				{
					string maxValStr = "0x" + maxVal.ToString("X");
					errorMsg = "The value it outside the allowed range of 0 to " + maxValStr;
					errorCode = ErrorCode.MaxValueExceeded;
					return PASSFAIL.FAIL;
				}
			}
			else
			{
				// The value could be negative or positive
				// Check the most significant bit to negative numbers.
				if (value  > maxVal  ||  value  < maxSignedValNeg)
				{
					// Print the errorString for an invalid range.
					string minValStr = maxSignedValNeg.ToString();
					string maxValStr = maxVal.ToString();
					errorMsg = "Value outside of allowed range of " + minValStr + " to " + maxValStr;
					errorCode = ErrorCode.ValueOutsideValidRange;
					return PASSFAIL.FAIL;
				}
			}

			// Finally perform the bitwise-and to get the proper negative number representation.
			value = value & maxVal;

			return PASSFAIL.PASS;
		}

		// Is this one of the name & syntax pairs we should store for symbol: "fixup" because it is a valid immediate.
		private bool IsValidImmediate(string fieldName)
		{
			// Exact, case-sensitive list of parameter names whose operand may be a number or a
			// symbol rather than a name from a list.
			bool isValidImmediate = fieldName == "AddSrc"   ||  fieldName == "AddrSrc"    || 
									fieldName == "DestValue"||  fieldName == "Value"      ||  fieldName == "AddrDest"  ||
									fieldName == "addBase"  ||  fieldName == "AddrBase"   ||  fieldName == "RegSrc"    ||
 									fieldName == "Imm"      ||  fieldName == "Id";

			return isValidImmediate;
		}



		// Attempt to convert a string to a value.  If the string contains extraneous chars
		// outside of a valid value (e.g. "d1w" - becomes d1) a lot of parsing bugs can occur.  Therefore,
		// we first use a regular expression to find a valid parameter and then convert the regular expression matches to a string.
		// The source string can be a label or can be an actual value.
		bool GetConstantVal(string str, out int oval, out bool isSigned)
		{
			// First find an integer number in the middle of the string...
			Regex regEx = new Regex(_constants, RegexOptions.CultureInvariant);
			// Every alternative in _constants is anchored at both ends, so the whole token must be
			// a number: '1Fh', '0x1F', '101b' or decimal with an optional leading '-'; 'd1w'
			// matches nothing and is treated as a name.
			MatchCollection matchCollection = regEx.Matches(str);

			int val = -1;
			bool isConstant = false;
			bool isNegative = false;

			if (matchCollection.Count > 1)
			{
				Gasket.Bug("One field is multiple numbers?");
				oval = val;
				isSigned = isNegative;
				return false;
			}
			else if (matchCollection.Count == 1)
			{
				Match match = matchCollection[0];

				Group dec    = match.Groups["dec"];
				Group hex1   = match.Groups["hex1"];
				Group hex2   = match.Groups["hex2"];
				Group binary = match.Groups["binary"];


				// Two different hex formatiing styles are supported.
				if (hex1.Success == true)
				{
					try
					{
						// Convert.ToUInt32 with base 16 accepts the '0x' prefix, so the token is
						// passed as is; a value above int.MaxValue turns negative in the cast.
						val = (int)Convert.ToUInt32(str, 16);
						isConstant = true;
					}
					catch(Exception e)
					{
						Gasket.Bug(e, 0x0050FF2A);
					}
				}
				else if (hex2.Success == true)
				{
					string tempStr;
					try
					{
						// The 'h' suffix is dropped and '0x' added, so '1Fh' is read as 0x1F,
						// which is 31.
						tempStr = "0x" + str.Remove(str.Length -1);			// Remove the last character..
						val = (int)Convert.ToUInt32(tempStr, 16);
						isConstant = true;
					}
					catch (Exception e)
					{
						Gasket.Bug(e, 0x3A396725);
					}
				}
				// Binary requires the 'b' suffix..
				else if (binary.Success == true)
				{
					string tempStr;
					try
					{
						tempStr = str.Remove(str.Length - 1);				// Remove the last character..
						// Drops the 'b' suffix, so '101b' is read in base 2 as 5.
						val = (int)Convert.ToUInt32(tempStr, 2);
						isConstant = true;
					}
					catch (Exception e)
					{
						Gasket.Bug(e, 0x2FE87EB5);
					}
				}
				// Decimal uses the default of $val...
				else if (dec.Success == true)
				{
					try
					{
						// A decimal token that does not fit in Int32, or a lone '-', throws; it is
						// reported and the method returns false, so GetOpcode then handles the
						// token as a name.
						val = Convert.ToInt32(str, 10);
						isConstant = true;
						// isSigned marks every decimal token, positive ones too, so CheckValue
						// gives all decimal input the signed range.
						isNegative = true;
					}
					catch (Exception e)
					{
						Gasket.Bug(e, 0x589ADA83);
					}
				}

				else
				{
					Gasket.Bug("Missing numeric type support");
				}


			}


			oval = val;
			isSigned = isNegative;

			return isConstant;
		}

		public PASSFAIL GetToolTipText(string lineStr, int positionInString, out string syntaxStr)
		{
			// Finds the mnemonic match under the caret and returns PASS with the text for the word
			// there: the instruction's own text when the caret is on the name, the field's text
			// when it is on an operand, or a fixed message when the first word is not a known
			// instruction. FAIL only when the caret is outside every match.
			PASSFAIL rtnVal = PASSFAIL.FAIL;
			syntaxStr = "";


			try
			{
				Regex regEx = new Regex(_tooltipRegexStr, RegexOptions.CultureInvariant);
				MatchCollection matchCollection = regEx.Matches(lineStr);
				int count = matchCollection.Count;

				foreach (Match match in matchCollection)
				{
					Group opcodeGroup = match.Groups["opcode"];
					Group awOpcodeGroup = match.Groups["awOpcode"];
					if (opcodeGroup.Success == true || awOpcodeGroup.Success == true)
					{
						// This is a match to an opcode..
						int startOfOpcode;
						int endOfOpcode;
						if (opcodeGroup.Success == true)
						{
							startOfOpcode = opcodeGroup.Index;
							endOfOpcode = startOfOpcode + opcodeGroup.Length;
						}
						else
						{
							startOfOpcode = awOpcodeGroup.Index;
							endOfOpcode = startOfOpcode + awOpcodeGroup.Length;
						}

						// Both ends are inclusive, as in GetAutoCompleteList; positions past the
						// line's end are compared but never used as an index, so they just give
						// FAIL.
						if (positionInString == AshUtil.MinMaxInt(startOfOpcode, positionInString, endOfOpcode))
						{
							rtnVal = PASSFAIL.PASS;
							// This position is within this opcode..
							string hitString = match.Value;

							// Find the opcode...
							Regex regEx2 = new Regex("[\\w\\\\.\\-]+", RegexOptions.CultureInvariant);
							List<string> opcodeList = new List<string>();
							MatchCollection matchCollection2 = regEx2.Matches(hitString);
							bool first = true;

							string opcodeBaseStr = "";
                            string parameterString = "";
							int parameterIndex = 0;

							foreach (Match match2 in matchCollection2)
							{
								if (first == true)
								{
									// This is the base opcode which we want to search for..
									opcodeBaseStr = match2.Value;
									first = false;
								}
								else
								{
									// Just grab the current parameter so that if later on we don't found the next parameter
									// at least we know what we currently think that we're inside.
									parameterString = match2.Value;
								}

								int ofsetFromMatch = match2.Index;
								int startOfPar = startOfOpcode + ofsetFromMatch;
								// Same word-to-caret mapping as GetAutoCompleteList: the character
								// right after a word still counts as that word, and a caret past
								// the last word leaves parameterIndex at the word count.
								int endOfPar = startOfPar + match2.Length + 1;

								if (positionInString < endOfPar)
								{
									break;
								}

								parameterIndex++;
							}

							if (AshUtil.IsValidStr(opcodeBaseStr) == false)
							{
								// This shouldn't be possible since we already determined that we were inside
								// an opcode in the previous regEx.match above....
								Gasket.Bug("Found a syntax match, but then not there?");
								return PASSFAIL.FAIL;
							}




							// Note: that we must search for the entire opcode string.
							Instruction instruction = _instructionLst.Find(
								delegate(Instruction chk)
								{
									return AshUtil.StrEqualsCaseSensitive(opcodeBaseStr, chk.Name);
								});

							// The first word can be a longer word that merely starts with a
							// mnemonic, such as 'addx' matched through 'add', so it is looked up
							// again as a whole name.
							if (instruction == null)
							{
								syntaxStr = "This is not a valid opcode";
							}
							else
							{
								// parameterIndex 0, the caret on the name, passes -1 with an empty
								// string, which is the instruction-level case.
								syntaxStr = instruction.GetFieldToolTipText(parameterIndex-1, parameterString);
							}


						} // in this single opcode

					} // opcode

				} // for each opcode
			}
			catch (Exception e)
			{
				Gasket.Bug(e, 0xDF6316DD);
			}



			return rtnVal;
		}



		public PASSFAIL GetExampleText(string opcodeStr, out string exampleStr)
		{
			// Matches the name ignoring case and keeps scanning after a hit, so names that differ
			// only in case would have their examples joined in table order.
			exampleStr = "";
			PASSFAIL rtnVal = PASSFAIL.FAIL;


			foreach (Instruction instruction in _instructionLst)
			{
				if (AshUtil.StrEqualsCaseIgnore(instruction._nameStr, opcodeStr))
				{
					string ex = instruction._exampleStr;

					// Splits on any newline style and trims each line, so the XML indentation is
					// dropped; every line, the last included, ends with Environment.NewLine.
					String[] lines = Regex.Split(ex, "\r\n|\r|\n", RegexOptions.CultureInvariant);
					foreach (string line in lines)
					{
						exampleStr += line.Trim() + Environment.NewLine;
					}
					rtnVal = PASSFAIL.PASS;
				}
			}

			return rtnVal;
		}
	}

}

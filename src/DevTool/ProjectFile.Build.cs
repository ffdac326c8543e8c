/*
 * Resolves the definition of a macro or symbol at a cursor position, prints every use of a
 * definition, and checks per-target executable settings before a build. GetCodeDefinition gathers
 * each target's source, script and vector nodes and searches their parsed macro lists and then
 * their scope trees. Its targetRootNode and macroDef or symDef outputs have the types that
 * OutputAllMacroReferences and OutputAllSymbolReferences take. All three gather nodes the same
 * way, so a change to which nodes are searched must be made in each. CheckBuild and GetBuildMaster
 * read target settings through GetExeInfo and compare file names with IsSameName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DevTool
{
	internal partial class ProjectFile
	{
		/// <summary>
		/// Targets are searched in tree order, macros before symbols for each node, and the first
		/// hit returns true, so an earlier target wins. A macro hit gives its definition text in
		/// codeRefStr and sets macroDef. A symbol hit sets codeRefStr to "" and sets symDef. fn is
		/// compared case-insensitively as a full path, ln is the cursor line, and token is matched
		/// case-sensitively. On false the outputs keep the values set below, with defFileLine -1.
		/// </summary>
		public static bool GetCodeDefinition(string fn, int ln, string token,
			out string codeRefStr, out string defFileName, out int defFileLine, out TargetRootTreeNode targetRootNode,
			out MacroDefinition macroDef, out SymbolDefinition symDef)
		{
			codeRefStr = null;
			defFileName = null;
			defFileLine = -1;
			targetRootNode = null;
			macroDef = null;
			symDef = null;

			foreach (TreeNode trn in _projectTreeView.Nodes)
			{
				TargetRootTreeNode trtn = trn as TargetRootTreeNode;
				List<ProjectTreeNode> ptnList = new List<ProjectTreeNode>();

				if (trtn != null)
				{
					TreeNodeCollection projectTreeSubNodes;

					if (trtn.IsInternalBuild)
						projectTreeSubNodes = trtn._folderBuild.Nodes;
					else
						projectTreeSubNodes = trtn._exeTreeNode.Nodes;

					if (projectTreeSubNodes != null)
					{
						foreach (TreeNode ptsn in projectTreeSubNodes)
						{
							CodeOrRefFileTreeNode cofftn = ptsn as CodeOrRefFileTreeNode;
							ExternalBuildSourceFileNode ebsfn;

							if (cofftn != null)
							{
								// The search runs over the state machine's first child, the
								// generated code node, and skips the state machine when that child
								// is not a CodeOrRefFileTreeNode.
								if (cofftn.IsAnyStateMachine)
								{
									CodeOrRefFileTreeNode gencofftn = cofftn.Nodes[0] as CodeOrRefFileTreeNode;

									if (gencofftn != null)
										ptnList.Add(gencofftn);
								}
								else
									ptnList.Add(cofftn);
							}

							ebsfn = ptsn as ExternalBuildSourceFileNode;

							if (ebsfn != null)
								ptnList.Add(ebsfn);
						}
					}

					if (trtn._primaryScriptTreeNode != null && trtn._primaryScriptTreeNode.IsFileNameValid())
						ptnList.Add(trtn._primaryScriptTreeNode);

					if (trtn._startupScriptTreeNode != null && trtn._startupScriptTreeNode.IsFileNameValid())
						ptnList.Add(trtn._startupScriptTreeNode);

					if (trtn._vectorTreeNode != null && trtn._vectorTreeNode.IsFileNameValid())
						ptnList.Add(trtn._vectorTreeNode);
				}

				foreach (ProjectTreeNode ptn in ptnList)
				{
					bool fileMatched;
					CodeOrRefFileTreeNode cofftn = ptn as CodeOrRefFileTreeNode;

					if (cofftn != null)
						cofftn.GetFileName();

					TargetFileTreeNode ttftn = ptn as TargetFileTreeNode;

					if (ttftn != null)
						ttftn.GetFileName();

					ExternalBuildSourceFileNode ebsfn = ptn as ExternalBuildSourceFileNode;

					if (ebsfn != null)
						ebsfn.GetFileName();

					fileMatched = false;
					FileInfo fi = new FileInfo(ptn.GetFileName());
					string ptnFullFName = fi.FullName;

					// A node matches when it is the cursor's file or when any of its macro
					// definitions came from that file.
					if (AshUtil.StrEqualsCaseIgnore(fn, ptnFullFName))
						fileMatched = true;
					else if (ptn.CodeReferenceMacroDefList != null)
					{
						foreach (MacroDefinition md in ptn.CodeReferenceMacroDefList)
						{
							if (AshUtil.StrEqualsCaseIgnore(fn, md._filename))
							{
								fileMatched = true;
								break;
							}
						}
					}

					if (fileMatched)
					{
						if (ptn.CodeReferenceMacroDefList != null)
						{
							int validForFileLine = -1;
							int mindex = 0;

							foreach (MacroDefinition md in ptn.CodeReferenceMacroDefList)
							{
								if (AshUtil.StrEqualsCaseIgnore(fn, md._filename))
									validForFileLine = md._fileline;

								if (validForFileLine > ln)
									break;
								else if (AshUtil.StrEqualsCaseSensitive(token, md._name))
								{
									bool isGood = false;

									// A negative end line means the macro is never undefined. A
									// macro defined in fn counts only if its undefine lies after
									// ln.
									if (md._endfileline < 0)
										isGood = true;
									else if (AshUtil.StrEqualsCaseIgnore(fn, md._filename))
									{
										if (md._endfileline > ln)
											isGood = true;
									}
									else
									{
										// When the macro is defined elsewhere and later undefined,
										// the entries after it are scanned. It counts if an entry
										// from fn beyond ln comes before any entry from the
										// undefining file beyond the undefine line. Example:
										// defined a.h:3, undefined a.h:20, cursor main.c:50;
										// reaching main.c:60 before a.h:25 accepts it. mindex
										// tracks this entry's position in the list.
										bool sawEndMacroFile = false;
										bool sawDefineFile = false;

										for (int mi = mindex + 1; mi < ptn.CodeReferenceMacroDefList.Count; mi++)
										{
											MacroDefinition md2 = ptn.CodeReferenceMacroDefList[mi];

											if (AshUtil.StrEqualsCaseIgnore(fn, md2._filename) && md2._fileline > ln)
												sawDefineFile = true;

											if (AshUtil.StrEqualsCaseIgnore(md._endfilename, md2._filename) && md2._fileline > md._endfileline)
												sawEndMacroFile = true;

											if (sawDefineFile && !sawEndMacroFile)
												isGood = true;
											else if (sawEndMacroFile)
												break;
										}
									}

									if (isGood)
									{
										codeRefStr = md._definition;
										defFileName = md._filename;
										defFileLine = md._fileline;
										targetRootNode = trtn;
										macroDef = md;
										return true;
									}
									else if (md._endfileline < 0)
										break;
								}

								mindex++;
							}
						}

						if (ptn.CodeReferenceScopeSymbolDef != null)
						{
							// Descends from the root scope into the first child that contains ln
							// in fn, with a negative end line treated as open-ended, and stops
							// when no child qualifies. A dummy scope, or one whose file name
							// contains "STDIN", enters its first child whatever that child's
							// lines.
							ScopeReference s = ptn.CodeReferenceScopeSymbolDef;
							bool goodToGo = false;

							while (!goodToGo)
							{
								goodToGo = true;

								foreach (ScopeReference sr2 in s._childscopes)
								{
									if (((sr2._startline <= ln && ((sr2._endline >= ln || sr2._endline < 0) && AshUtil.StrEqualsCaseIgnore(fn, sr2._filename)))) || (s._isdummyscope || s._filename.Contains("STDIN")))
									{
										s = sr2;
										goodToGo = false;
										break;
									}
								}
							}

							// Walks outward from the innermost scope and lets
							// SymbolDefinition.Find choose a match in each scope; the parentless
							// root is left to the scan below.
							for (; s != null && s._parent != null; s = s._parent)
							{
								SymbolDefinition sd = SymbolDefinition.Find(token, ln, s._symbols);

								if (sd != null)
								{
									codeRefStr = "";
									symDef = sd;

									// A symbol with a _realdef reports that entry's file and line
									// instead, one level only.
									if (symDef._realdef != null)
										symDef = symDef._realdef;

									defFileName = symDef._filename;
									defFileLine = symDef._fileline;
									targetRootNode = trtn;
									return true;
								}
							}

							int validForFileLine = -1;

							foreach (SymbolDefinition sd in s._symbols)
							{
								if (AshUtil.StrEqualsCaseIgnore(fn, sd._filename))
									validForFileLine = sd._fileline;

								// Only the text after the last colon is compared, so "ns::count"
								// matches token "count".
								string[] frags = sd._name.Split(new char[] { ':' });
								string justSymbolName = frags[frags.Length - 1];

								if (AshUtil.StrEqualsCaseSensitive(token, justSymbolName))
								{
									// A match seen before any root symbol from fn ends the root
									// scan unless the root is a dummy scope, and the search moves
									// on to the next node.
									if (validForFileLine < 0 && !s._isdummyscope)
										break;

									codeRefStr = "";
									symDef = sd;

									if (symDef._realdef != null)
										symDef = symDef._realdef;

									defFileName = symDef._filename;
									defFileLine = symDef._fileline;
									targetRootNode = trtn;
									return true;
								}
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Prints each reference to sd in the target's nodes as "path:line: source line", grouped
		/// by file in first-seen order. References that IsRefInList finds already collected from
		/// another node are listed once. When an argument is null or nothing is found, the output
		/// window is left untouched.
		/// </summary>
		public static void OutputAllSymbolReferences(TargetRootTreeNode trtn, SymbolDefinition sd)
		{
			if (trtn == null || sd == null)
				return;

			List<ProjectTreeNode> ptnList = new List<ProjectTreeNode>();
			TreeNodeCollection projectTreeSubNodes;

			if (trtn.IsInternalBuild)
				projectTreeSubNodes = trtn._folderBuild.Nodes;
			else
				projectTreeSubNodes = trtn._exeTreeNode.Nodes;

			if (projectTreeSubNodes != null)
			{
				foreach (TreeNode ptsn in projectTreeSubNodes)
				{
					CodeOrRefFileTreeNode cofftn = ptsn as CodeOrRefFileTreeNode;
					ExternalBuildSourceFileNode ebsfn;

					if (cofftn != null)
					{
						if (cofftn.IsAnyStateMachine)
						{
							CodeOrRefFileTreeNode gencofftn = cofftn.Nodes[0] as CodeOrRefFileTreeNode;

							if (gencofftn != null)
								ptnList.Add(gencofftn);
						}
						else
							ptnList.Add(cofftn);
					}

					ebsfn = ptsn as ExternalBuildSourceFileNode;

					if (ebsfn != null)
						ptnList.Add(ebsfn);
				}
			}

			if (trtn._primaryScriptTreeNode != null && trtn._primaryScriptTreeNode.IsFileNameValid())
				ptnList.Add(trtn._primaryScriptTreeNode);

			if (trtn._startupScriptTreeNode != null && trtn._startupScriptTreeNode.IsFileNameValid())
				ptnList.Add(trtn._startupScriptTreeNode);

			if (trtn._vectorTreeNode != null && trtn._vectorTreeNode.IsFileNameValid())
				ptnList.Add(trtn._vectorTreeNode);

			List<SymbolReference> matchingSymRefList = new List<SymbolReference>();

			foreach (ProjectTreeNode ptn in ptnList)
			{
				List<SymbolReference> symRefs = SymbolReference.FindByDef(sd, ptn.CodeReferenceSymbolList);

				if (symRefs != null)
				{
					foreach (SymbolReference sr in symRefs)
						if (!SymbolReference.IsRefInList(sr, matchingSymRefList))
							matchingSymRefList.Add(sr);
				}
			}

			// File names are compared case-insensitively, so each file is read only once.
			List<string> fileNameList = new List<string>();

			foreach (SymbolReference sr in matchingSymRefList)
			{
				if (fileNameList.Find(delegate (string chk)
				{
					return AshUtil.StrEqualsCaseIgnore(chk, sr._filename);
				}) == null)
					fileNameList.Add(sr._filename);
			}

			if (fileNameList.Count > 0)
			{
				TabPageMgr.BuildOutputJustPop();
				OutputWindow.Clear();
			}

			foreach (string fileName in fileNameList)
			{
				FileName sourceFileName = new FileName(fileName);
				string srcCodeText = GetFileText(sourceFileName);

				if (srcCodeText != null)
				{
					// Reference lines are 1-based; a reference outside 1 to the line count is
					// skipped.
					string[] sourceLines = srcCodeText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
					string relName = MakeProjectRelative(sourceFileName);

					// When a project-relative name exists, it replaces the full path in the
					// printed rows.
					if (AshUtil.IsValidStr(relName))
						sourceFileName.Open(relName);
					
					foreach (SymbolReference sr in matchingSymRefList)
					{
						if (AshUtil.StrEqualsCaseIgnore(fileName, sr._filename) && sr._fileline <= sourceLines.Length && sr._fileline > 0)
							OutputWindow.OutputLines(sourceFileName.Read() + ":" + sr._fileline.ToString() + ": " + sourceLines[sr._fileline - 1].TrimEnd(new char[] { '\r', '\n', '\t', ' ' }));
					}
				}
			}
		}

		/// <summary>
		/// Macro counterpart of OutputAllSymbolReferences. Nodes without a CodeReferenceMacroList
		/// are skipped, and printed lines lose only CR and LF, so trailing spaces and tabs remain.
		/// </summary>
		public static void OutputAllMacroReferences(TargetRootTreeNode trtn, MacroDefinition md)
		{
			if (trtn == null || md == null)
				return;

			List<ProjectTreeNode> ptnList = new List<ProjectTreeNode>();
			TreeNodeCollection projectTreeSubNodes;

			if (trtn.IsInternalBuild)
				projectTreeSubNodes = trtn._folderBuild.Nodes;
			else
				projectTreeSubNodes = trtn._exeTreeNode.Nodes;

			if (projectTreeSubNodes != null)
			{
				foreach (TreeNode ptsn in projectTreeSubNodes)
				{
					CodeOrRefFileTreeNode cofftn = ptsn as CodeOrRefFileTreeNode;
					ExternalBuildSourceFileNode ebsfn;

					if (cofftn != null)
					{
						if (cofftn.IsAnyStateMachine)
						{
							CodeOrRefFileTreeNode gencofftn = cofftn.Nodes[0] as CodeOrRefFileTreeNode;

							if (gencofftn != null)
								ptnList.Add(gencofftn);
						}
						else
							ptnList.Add(cofftn);
					}

					ebsfn = ptsn as ExternalBuildSourceFileNode;

					if (ebsfn != null)
						ptnList.Add(ebsfn);
				}
			}

			if (trtn._primaryScriptTreeNode != null && trtn._primaryScriptTreeNode.IsFileNameValid())
				ptnList.Add(trtn._primaryScriptTreeNode);

			if (trtn._startupScriptTreeNode != null && trtn._startupScriptTreeNode.IsFileNameValid())
				ptnList.Add(trtn._startupScriptTreeNode);

			if (trtn._vectorTreeNode != null && trtn._vectorTreeNode.IsFileNameValid())
				ptnList.Add(trtn._vectorTreeNode);

			List<MacroReference> matchingMacRefList = new List<MacroReference>();

			foreach (ProjectTreeNode ptn in ptnList)
			{
				if (ptn.CodeReferenceMacroList != null)
				{
					List<MacroReference> macRefs = MacroReference.FindByDef(md, ptn.CodeReferenceMacroList);

					if (macRefs != null)
					{
						foreach (MacroReference mr in macRefs)
							if (!MacroReference.IsRefInList(mr, matchingMacRefList))
								matchingMacRefList.Add(mr);
					}
				}
			}

			List<string> fileNameList = new List<string>();

			foreach (MacroReference mr in matchingMacRefList)
			{
				if (fileNameList.Find(delegate (string chk)
				{
					return AshUtil.StrEqualsCaseIgnore(chk, mr._filename);
				}) == null)
					fileNameList.Add(mr._filename);
			}

			if (fileNameList.Count > 0)
			{
				TabPageMgr.BuildOutputJustPop();
				OutputWindow.Clear();
			}

			foreach (string fileName in fileNameList)
			{
				FileName sourceFileName = new FileName(fileName);
				string srcCodeText = GetFileText(sourceFileName);

				if (srcCodeText != null)
				{
					string[] sourceLines = srcCodeText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
					string relName = MakeProjectRelative(sourceFileName);

					if (AshUtil.IsValidStr(relName))
						sourceFileName.Open(relName);
					
					foreach (MacroReference mr in matchingMacRefList)
					{
						if (AshUtil.StrEqualsCaseIgnore(fileName, mr._filename) && mr._fileline <= sourceLines.Length && mr._fileline > 0)
							OutputWindow.OutputLines(sourceFileName.Read() + ":" + mr._fileline.ToString() + ": " + sourceLines[mr._fileline - 1].TrimEnd(new char[] { '\r', '\n' }));
					}
				}
			}
		}

		/// <summary>
		/// Returns null when reading throws for any reason, and the callers then skip that file
		/// without a message.
		/// </summary>
		static private string GetFileText(FileName fileName)
		{
			string srcCodeText = null;

			try
			{
				srcCodeText = File.ReadAllText(fileName.Read());
			}
			catch
			{
			}

			return srcCodeText;
		}

		/// <summary>
		/// Returns FAIL when a target has no executable name or when several isSlaveExe targets
		/// name the same file. Every missing name is reported, but the duplicate check stops at the
		/// first clash. A mismatched core pair only raises a warning and leaves the result
		/// unchanged.
		/// </summary>
		static private PASSFAIL CheckBuild()
		{
			List<FileName> masterExeFnList = new List<FileName>();
			List<FileName> slaveExeFnList = new List<FileName>();
			FileName primCoreFileName = null;
			FileName primCore2FileName = null;
			FileName secCoreFileName = null;
			FileName secCore2FileName = null;
			FileName etpu1FileName = null;
			FileName etpu2FileName = null;
			PASSFAIL rtnVal = PASSFAIL.PASS;

			List<string> targetNames = GetTargetNameList();

			foreach(string targetName in targetNames)
			{
				FileName exeFileName;
				UniversalFileType fileType;
				bool isSlaveExe;

				GetExeInfo(targetName, out exeFileName, out fileType, out isSlaveExe);

				if (!exeFileName.IsValidName())
				{
					Gasket.Error("Target '" + targetName + "' has no executable image file specified");
					rtnVal = PASSFAIL.FAIL;
					continue;
				}

				if (isSlaveExe)
					slaveExeFnList.Add(exeFileName);
				else
					masterExeFnList.Add(exeFileName);

				// Records executable names for the fixed core and engine targets so each pair can
				// be compared below.
				if (AshUtil.StrEqualsCaseIgnore(targetName, "Ch1_Core0"))
					primCoreFileName = exeFileName;
				else if (AshUtil.StrEqualsCaseIgnore(targetName, "Ch1_Core1"))
					secCoreFileName = exeFileName;
				else if (AshUtil.StrEqualsCaseIgnore(targetName, "Ch2_Core0"))
					primCore2FileName = exeFileName;
				else if (AshUtil.StrEqualsCaseIgnore(targetName, "Ch2_Core1"))
					secCore2FileName = exeFileName;
				else if (AshUtil.StrEqualsCaseIgnore(targetName, "eTPU_A"))
					etpu1FileName = exeFileName;
				else if (AshUtil.StrEqualsCaseIgnore(targetName, "eTPU_B"))
					etpu2FileName = exeFileName;

				// Counts the isSlaveExe targets that share this file, including this one. Example:
				// Ch1_Core0 and Ch1_Core1 both flagged and both naming app.elf give a count of 2,
				// which is a FAIL.
				if (isSlaveExe)
				{
					List<string> matchingCoreTargetList = new List<string>();

					foreach(string otherTargetName in targetNames)
					{
						FileName otherExeFileName;
						UniversalFileType fileType2;
						bool isSlaveExe2;

						GetExeInfo(otherTargetName, out otherExeFileName, out fileType2, out isSlaveExe2);

						if (isSlaveExe2 && otherExeFileName.IsSameName(exeFileName))
							matchingCoreTargetList.Add(otherTargetName);
					}

					if (matchingCoreTargetList.Count > 1)
					{
						string targs = "";

						foreach (string fname in matchingCoreTargetList)
							targs += "    " + fname + NL;

						Gasket.Error("The following targets are configured to build the same exectuble image file:" + NL + NL + targs + NL +
							"FILE:  " + exeFileName.Read() + NL + NL +
							"The 'Build' for all but one must be disabled" + NL +
							"or the executable image names must be changed.");
						rtnVal = PASSFAIL.FAIL;
						break;
					}
				}
			}

			string coreChannelMismatch = null;

			// A pair is compared only when both names exist and nothing has failed. Later checks
			// overwrite earlier ones, so eTPU Engines is named first, then Channel 1, then Channel
			// 2.
			if (rtnVal == PASSFAIL.PASS && primCore2FileName != null && secCore2FileName != null && !primCore2FileName.IsSameName(secCore2FileName))
				coreChannelMismatch = "Channel 2";

			if (rtnVal == PASSFAIL.PASS && primCoreFileName != null && secCoreFileName != null && !primCoreFileName.IsSameName(secCoreFileName))
				coreChannelMismatch = "Channel 1";

			if (rtnVal == PASSFAIL.PASS && etpu1FileName != null && etpu2FileName != null && !etpu1FileName.IsSameName(etpu2FileName))
				coreChannelMismatch = "eTPU Engines";

			if (coreChannelMismatch != null && Gasket.GetIdeIsSetting(IDE_IS_SETTINGS.ALERT_ON_CHANNEL_CODE_MISMATCH))
			{
				Gasket.Warning("The two cores in " + coreChannelMismatch + " are not loading the same executable image file." + NL + NL +
					"Ok, so this works just fine in the simulator," + NL +
					"but in the real hardware the two cores in each channel share the same code." + NL + NL + 
					"Suggestion 1: set the second core to the same file as the first core AND disable building in the second core." + NL +
					"Suggestion 2: or disable this message in the Options->Message dialog box." + NL +
					"Suggestion 3: or quit your job, throw your computer in a river, and drive around Sweden in a Eurovan.");
			}

			return rtnVal;
		}

		/// <summary>
		/// For an unflagged target with a valid executable name, finds the single isSlaveExe target
		/// that builds the same file. No such target, several of them, a flagged input target or an
		/// invalid name each give FAIL and an empty name.
		/// </summary>
		static private PASSFAIL GetBuildMaster(string slaveTargetName, out string rtnMasterTargetName)
		{
			rtnMasterTargetName = "";

			FileName exeFileName;
			UniversalFileType fileType;
			bool isSlaveExe;

			GetExeInfo(slaveTargetName, out exeFileName, out fileType, out isSlaveExe);

			int numMatches = 0;

			if (!isSlaveExe && exeFileName.IsValidName())
			{
				foreach (string tName in GetTargetNameList())
				{
					FileName fName;
					UniversalFileType fType;
					bool aBool;

					GetExeInfo(tName, out fName, out fType, out aBool);

					if (aBool && exeFileName.IsSameName(fName))
					{
						rtnMasterTargetName = tName;
						numMatches++;
					}
				}
			}

			PASSFAIL rtnVal = (numMatches == 1 && AshUtil.IsValidStr(rtnMasterTargetName)) ? PASSFAIL.PASS : PASSFAIL.FAIL;

			if (rtnVal == PASSFAIL.FAIL)
				rtnMasterTargetName = "";

			return rtnVal;
		}
	}
}

/*
 * Offers context-aware completion for script and assembly files, draws a per-line coverage gutter
 * with matching tooltips, and builds the regular expressions used for syntax colouring. On each
 * key press, StartUpdateAutoCompleteSession rebuilds the current line as it will look once the key
 * lands. It then finds the command, parameter or word under the caret and passes a candidate list
 * to SetupCodeCompletionWindow, or closes the shared list box on MainForm.
 * HandleKeyDownAutoComplete and HandleKeyPressAutoComplete steer that list box and rewrite the key
 * that follows a completion. HandlePaintCoverage records the first and last visible lines and
 * their pixel tops, and HandleMouseMoveCoverage reuses those fields, so a tooltip can only appear
 * after a paint. InitializeSyntaxHighlighting rebuilds all colouring regexes under a lock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Forms;

namespace DevTool
{
    public partial class EditableFile : TabPageInfo, IDisposable
    {
        #region Auto Complete Methods

        /// <summary>
        /// Runs for a key that has not yet reached the text box, so every check works on a
        /// simulated copy of the line with the key applied. isEdit marks a session that continues
        /// editing an existing field. The method ends by showing, updating or closing the list.
        /// closeCodeCompletion stays true unless a SetupCodeCompletionWindow call returns false, so
        /// every path that finds nothing falls through to CloseCodeCompletionWindow at the end.
        /// </summary>
        private void StartUpdateAutoCompleteSession(KeyPressEventArgs e, bool isEdit)
        {
            // _codeTipIsEdit is sticky: this method can set it but never clears it, so a later
            // ordinary keystroke does not undo an edit session already flagged.
            if (!_codeTipIsEdit)
            {
                _codeTipIsEdit = isEdit;
            }

            // Completion runs only when the tab is docked, the project enables it, the key is not
            // Escape (27), and the caret text is not drawn in the comment colour. That colour test
            // catches comments opened on earlier lines, which the text checks below cannot see.
            // Only the three listed file kinds qualify; anything else closes the window in the
            // final else.
            if (!IsFloating && ProjectFile.EditorAutoCompleteEnable && e.KeyChar != 27 &&
                _richTextBox.SelectionColor != Lookup.ColorCommment &&
                (LookupFileInfo.IsMc33816AsmFile(FileType) || LookupFileInfo.IsGtmAsmFile(FileType) ||
                    LookupFileInfo.IsAnyScriptFile(FileType)))
            {
                // Defaults to closing; only a successful SetupCodeCompletionWindow call can keep
                // the window open.
                bool closeCodeCompletion = true;

                int selectionLine, lineStartIndex, lineShift;
                string autoCompStr, autoCompMatch, checkStr, checkMatch;

                try
                {
                    // selectionLine, lineStartIndex and lineShift locate the caret as line, first
                    // character of that line and column. autoCompStr holds the raw line and
                    // checkStr the part before the caret. Any exception here closes the window.
                    // One example is an empty box whose Lines array has no entry for the caret's
                    // line.
                    selectionLine = _richTextBox.GetLineFromCharIndex(_richTextBox.SelectionStart);
                    lineStartIndex = _richTextBox.GetFirstCharIndexFromLine(selectionLine);
                    lineShift = _richTextBox.SelectionStart - lineStartIndex;
                    autoCompStr = _richTextBox.Lines[selectionLine];
                    autoCompMatch = autoCompStr.Trim();
                    checkStr = autoCompStr.Substring(0, lineShift);
                    checkMatch = checkStr.Trim();
                }
                catch
                {
                    CloseCodeCompletionWindow();
                    return;
                }
                // The typed key is appended before the comment test, so the second slash of "//"
                // is caught while it is typed. For example, "x = 1 /" plus '/' gives "x = 1 //"
                // and closes the window.
                checkStr += e.KeyChar.ToString();
                if (checkStr.Contains("//") || (checkStr.Contains("/*") && !checkStr.Contains("*/")))
                {
                    CloseCodeCompletionWindow();
                    return;
                }

                // Script files go on for any key. Assembly files go on only for word characters,
                // underscore, whitespace or backspace (8), so punctuation typed in assembly leaves
                // the window to close.
                if (LookupFileInfo.IsAnyScriptFile(FileType) || char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == '_' || char.IsWhiteSpace(e.KeyChar) || e.KeyChar == 8)
                {
                    // Per C# precedence the last clause reads as (empty line and a word character
                    // typed) or list already visible. A non-empty line must also have text before
                    // the caret and must not start with '#', so preprocessor lines get no
                    // completion.
                    if (isEdit || (autoCompMatch.Length > 0 && checkMatch.Length > 0 && autoCompMatch[0] != '#') ||
                        (autoCompMatch.Length == 0 && (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == '_') || MainForm._codeTipListBox.Visible))
                    {
                        // Backspace is not simulated: the line is examined exactly as it is. Any
                        // other typed character replaces the selection and is inserted at the
                        // caret, and lineShift then moves past it.
                        if (!isEdit && e.KeyChar != 8)
                        {
                            if (_richTextBox.SelectionLength > 0)
                            {
                                // A selection running past the end of this line spans several
                                // lines, and the simulated line cannot represent it, so completion
                                // stops.
                                if (_richTextBox.SelectionStart + _richTextBox.SelectionLength > lineStartIndex + autoCompStr.Length)
                                {
                                    CloseCodeCompletionWindow();
                                    return;
                                }
                                else if (_richTextBox.SelectionStart >= lineStartIndex && _richTextBox.SelectionStart < lineStartIndex + autoCompStr.Length)
                                {
                                    // A selection that starts inside this line is cut from the
                                    // copy, because the typed key will replace it.
                                    autoCompStr = autoCompStr.Remove(_richTextBox.SelectionStart - lineStartIndex, _richTextBox.SelectionLength);
                                }
                            }
                            // Example: for line "ab" with lineShift 2 and key 'c', the result is
                            // "abc" with lineShift 3. With lineShift 1 it is "acb" with lineShift
                            // 2.
                            if (autoCompStr.Length <= lineShift)
                            {
                                autoCompStr += e.KeyChar.ToString();
                            }
                            else
                            {
                                autoCompStr = autoCompStr.Insert(lineShift, e.KeyChar.ToString());
                            }
                            lineShift++;
                        }

                        // Script parsing repeats the outer loop while endLoop is set. Each pass
                        // scans _scriptRegex matches starting at offset i. A pass can restart
                        // after a prefix or '(' that is not a command, or after earlier lines are
                        // joined in front of autoCompStr.
                        if (LookupFileInfo.IsAnyScriptFile(FileType))
                        {
                            bool endLoop = true;
                            // scriptHistoryCount counts how many earlier lines must be joined
                            // before the current one so that an open call spanning lines is parsed
                            // as one string.
                            int scriptHistoryCount = 0;
                            for (int i = 0; endLoop; )
                            {
                                endLoop = false;

                                // The startat argument lets a restart skip a non-command prefix or
                                // parenthesis without changing the string, so all Index values
                                // stay relative to autoCompStr.
                                MatchCollection mc = _scriptRegex.Matches(autoCompStr, i);
                                // Set only when an explicit target prefix resolves to one of the
                                // three target types in the switch below; it lets a command name
                                // follow '.' at the function-name check further down.
                                bool isGasket50Script = false;
                                // Set when a match before the caret closed its call. The caret is
                                // then clearly outside that call, so no earlier lines need to be
                                // joined.
                                bool foundLineCont = false;
                                foreach (Match m in mc)
                                {
                                    Group funcCloseG = m.Groups["funcClose"];
                                    // Both ends are inclusive, so a caret directly after the last
                                    // character of a match still counts as inside it.
                                    if ((m.Index <= lineShift) && (lineShift <= (m.Index + m.Length)))
                                    {
                                        // The target defaults to the one implied by the file name
                                        // and is replaced when the match carries a target prefix
                                        // naming a known target structure.
                                        string targetName = ScriptSyntax.GetScriptTargetFromFileName(_fileName);
                                        Group targetNameG = m.Groups["targetName"];
                                        if (targetNameG.Success)
                                        {
                                            if (ProjectFile.FindTargetStructure(targetNameG.Value) != null)
                                            {
                                                GasketTargetType targetType = ProjectFile.GetTargetTypeFromName(targetNameG.Value);
                                                // The general script name is taken first; the three
                                                // types in the switch overwrite it with fixed names
                                                // and mark the script for the '.' rule.
                                                targetName = LookupTargetInfo.GetScriptTargetNameStr(targetType);
                                                switch (targetType)
                                                {
                                                    case GasketTargetType.GTT_MC33816: targetName = "MC33816"; isGasket50Script = true; break;
                                                    case GasketTargetType.GTT_SIM_ETPU: targetName = "ETPU_SIM"; isGasket50Script = true; break;
                                                    case GasketTargetType.GTT_SIM32: targetName = "SIM32"; isGasket50Script = true; break;
                                                }
                                            }
                                            else
                                            {
                                                // A prefix that names no target is skipped. Matching
                                                // restarts just after it so the remaining text can
                                                // match as a plain command.
                                                i = targetNameG.Index + targetNameG.Value.Length;
                                                endLoop = true;
                                                break;
                                            }
                                        }
                                        // These four outputs drive the list request. paramStr is
                                        // the partial token being completed and paramStrOffset is
                                        // its column. param0Selected is -1 for a command name, 0
                                        // for the first parameter and n for the nth after it.
                                        string funcName = "";
                                        string paramStr = "";
                                        int paramStrOffset = 0;
                                        int param0Selected = -1;

                                        //match variable values
                                        Group scriptCmdG = m.Groups["scriptCommand"];
                                        Group funcOpenG = m.Groups["funcOpen"];
                                        Group scriptParam0G = m.Groups["scriptParam0"];
                                        Group scriptParamDelimiterNG = m.Groups["scriptParamDelimiterN"];
                                        Group scriptParamNG = m.Groups["scriptParamN"];
                                        bool hasMatch = false;
                                        // No '(' and the caret on the command word: either a
                                        // command name is being typed, or the word is a parameter
                                        // of a call opened on an earlier line. The earlier lines
                                        // are scanned to tell which.
                                        if (!funcOpenG.Success && lineShift == AshUtil.MinMaxInt(scriptCmdG.Index, lineShift, scriptCmdG.Index + scriptCmdG.Length))
                                        {
                                            //look at previous lines in case the function open doesn't exist on the same line
                                            int currentLine = selectionLine;
                                            // testStr grows by whole earlier lines. testCaretIndex
                                            // shifts by each prepended length, so it still points
                                            // at the caret inside the joined text.
                                            string testStr = autoCompStr;
                                            int testCaretIndex = lineShift;
                                            bool cleanUpLoop = false;
                                            bool checkVariable = false;
                                            while (currentLine > 0 && !cleanUpLoop)
                                            {
                                                currentLine--;
                                                string checkStr2 = _richTextBox.Lines[currentLine] + " ";
                                                string checkStr3 = checkStr2.Trim();
                                                // The backward scan stops at a blank line, a
                                                // preprocessor line or a line starting with "//",
                                                // since a call is not taken to continue across them.
                                                if ((checkStr3.Length > 1 && (checkStr3[0] == '#' || (checkStr3[0] == '/' && checkStr3[1] == '/'))) || checkStr3.Length == 0)
                                                {
                                                    break;
                                                }
                                                testStr = checkStr2 + testStr;
                                                testCaretIndex += checkStr2.Length;
                                                checkVariable = true;
                                                int totalVarCheckCount = 0;
                                                // Rescans the joined text. A real command whose '('
                                                // spans the caret means the caret is inside that
                                                // call, and scriptHistoryCount records how many
                                                // lines back it began. A '(' after a non-command
                                                // restarts the scan just past it. A closed call ends
                                                // the search because the caret is outside any call.
                                                while (checkVariable)
                                                {
                                                    checkVariable = false;
                                                    MatchCollection mcVarCheck = _scriptRegex.Matches(testStr, totalVarCheckCount);
                                                    foreach (Match mVarCheck in mcVarCheck)
                                                    {
                                                        Group funcOpenG2 = mVarCheck.Groups["funcOpen"];
                                                        Group scriptCmdG2 = mVarCheck.Groups["scriptCommand"];
                                                        Group funcCloseG2 = mVarCheck.Groups["funcClose"];
                                                        if (funcOpenG2.Success && (mVarCheck.Index <= testCaretIndex) && (testCaretIndex <= (mVarCheck.Index + mVarCheck.Length)) &&
                                                            MainForm._scriptSyntax.IsCmd(targetName, scriptCmdG2.Value))
                                                        {
                                                            cleanUpLoop = true;
                                                            scriptHistoryCount = selectionLine - currentLine;
                                                            break;
                                                        }
                                                        else if (scriptCmdG2.Success && funcOpenG2.Success && !MainForm._scriptSyntax.IsCmd(targetName, scriptCmdG2.Value))
                                                        {
                                                            checkVariable = true;
                                                            totalVarCheckCount = funcOpenG2.Index + 1;
                                                            break;
                                                        }
                                                        else if (funcCloseG2.Success)
                                                        {
                                                            cleanUpLoop = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // A found call leaves this foreach with nothing
                                            // chosen, and the join-and-reparse block after the
                                            // loop prepends scriptHistoryCount lines.
                                            if (scriptHistoryCount > 0)
                                            {
                                                //Goto line reparse block
                                                break;
                                            }
                                            else
                                            {
                                                // No open call was found above, so the whole word is
                                                // completed as a command name.
                                                funcName = paramStr = scriptCmdG.Value;
                                                paramStrOffset = scriptCmdG.Index;
                                                param0Selected = -1;
                                                hasMatch = true;
                                            }
                                        }
                                        else if ((scriptCmdG.Success) && (funcOpenG.Success) && !MainForm._scriptSyntax.IsCmd(targetName, scriptCmdG.Value))
                                        {
                                            // Parentheses after a word that is not a command, for
                                            // example grouping, are skipped by restarting the scan
                                            // just after the '('.
                                            i = funcOpenG.Index + 1;
                                            endLoop = true;
                                            break;
                                        }
                                        else if ((scriptParam0G.Success && lineShift == AshUtil.MinMaxInt(
                                            scriptParam0G.Index, lineShift, scriptParam0G.Index + scriptParam0G.Length)) || (funcOpenG.Success && !scriptParam0G.Success))
                                        {
                                            // Covers two cases: the caret is in the first
                                            // parameter, or '(' exists with no first parameter
                                            // yet. In the second case the empty token starts just
                                            // after '('. param0Selected briefly holds the offset
                                            // and ends as index 0.
                                            funcName = scriptCmdG.Value;
                                            paramStr = scriptParam0G.Value;
                                            if (!scriptParam0G.Success)
                                            {
                                                paramStrOffset = param0Selected = funcOpenG.Index + 1;
                                            }
                                            else
                                            {
                                                paramStrOffset = param0Selected = scriptParam0G.Index;
                                            }
                                            // The upper bound is one less than the token end, so
                                            // truncation applies only when the caret is strictly
                                            // inside. Example: token "abcd" at 10 with caret 12
                                            // becomes "ab"; caret 14 keeps "abcd".
                                            if (lineShift == AshUtil.MinMaxInt(paramStrOffset, lineShift, paramStrOffset + paramStr.Length - 1))
                                            {
                                                paramStr = paramStr.Remove(lineShift - paramStrOffset);
                                            }
                                            param0Selected = 0;
                                            hasMatch = true;
                                        }
                                        else if (scriptParamDelimiterNG.Captures.Count > 0)
                                        {
                                            // More delimiters than later parameters, with the
                                            // caret after the last delimiter, means a new empty
                                            // parameter right after a comma. Example: "cmd(a, b,"
                                            // has 2 delimiters and 1 later parameter, so index 2
                                            // is completed starting after the last comma.
                                            if (scriptParamDelimiterNG.Captures.Count > scriptParamNG.Captures.Count && lineShift > scriptParamDelimiterNG.Captures[scriptParamDelimiterNG.Captures.Count - 1].Index)
                                            {
                                                funcName = scriptCmdG.Value;
                                                paramStr = "";
                                                paramStrOffset = param0Selected = scriptParamDelimiterNG.Captures[scriptParamDelimiterNG.Captures.Count - 1].Index + scriptParamDelimiterNG.Captures[scriptParamDelimiterNG.Captures.Count - 1].Length;
                                                param0Selected = scriptParamDelimiterNG.Captures.Count;
                                                hasMatch = true;
                                            }
                                            else
                                            {
                                                // Otherwise the parameter under the caret is
                                                // searched for; its index is loopIter + 1 because
                                                // the first parameter is index 0.
                                                for (int loopIter = 0; loopIter < scriptParamNG.Captures.Count; loopIter++)
                                                {
                                                    if (lineShift == AshUtil.MinMaxInt(scriptParamNG.Captures[loopIter].Index, lineShift, scriptParamNG.Captures[loopIter].Index + scriptParamNG.Captures[loopIter].Length))
                                                    {
                                                        funcName = scriptCmdG.Value;
                                                        paramStr = scriptParamNG.Captures[loopIter].Value;
                                                        paramStrOffset = param0Selected = scriptParamNG.Captures[loopIter].Index;
                                                        if (lineShift == AshUtil.MinMaxInt(paramStrOffset, lineShift, paramStrOffset + paramStr.Length - 1))
                                                        {
                                                            paramStr = paramStr.Remove(lineShift - paramStrOffset);
                                                        }
                                                        param0Selected = loopIter + 1;
                                                        hasMatch = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // A space inside the partial token means it is not a
                                        // single word, so no list is requested for it.
                                        if (hasMatch && !paramStr.Contains(" "))
                                        {
                                            int errNum;
                                            List<string> codeCompletionList;
                                            errNum = (int)MainForm._scriptSyntax.GetAutoCompleteList(targetName, funcName, param0Selected, out codeCompletionList);
                                            if (errNum == 0)
                                            {
                                                // A single entry containing '<' is a field hint, not
                                                // a choice. Once text is typed and no list is
                                                // showing, popping the hint up over it is skipped.
                                                if (paramStr.Trim().Length > 0 && codeCompletionList.Count == 1 && codeCompletionList[0].Contains("<")
                                                    && !MainForm._codeTipListBox.Visible)
                                                {
                                                    CloseCodeCompletionWindow();
                                                    return;
                                                }

                                                Point point;
                                                if (param0Selected == -1)//function name
                                                {
                                                    // A command name away from the line start must
                                                    // follow ';', '=' or, for a script with a known
                                                    // target prefix, '.'. Example: "x = fo" ends in '='
                                                    // before the token and is kept, while "x + fo"
                                                    // closes the window.
                                                    if (paramStrOffset > 0)
                                                    {
                                                        string tmpAutoCompStr = autoCompStr.Substring(0, paramStrOffset).Trim();
                                                        int lastCharIndex = tmpAutoCompStr.Length - 1;
                                                        if (lastCharIndex >= 0 && tmpAutoCompStr[lastCharIndex] != ';' && tmpAutoCompStr[lastCharIndex] != '=' &&
                                                            (tmpAutoCompStr[lastCharIndex] != '.' || !isGasket50Script))
                                                        {
                                                            CloseCodeCompletionWindow();
                                                            return;
                                                        }
                                                    }
                                                    // Command-name lists also offer the file type's
                                                    // keywords and, in multi-target projects, every
                                                    // target name, so a target prefix can be completed.
                                                    // Collecting targets stops at the first GetTarget
                                                    // failure.
                                                    foreach (string keywordStr in GetKeywordList(FileType))
                                                    {
                                                        codeCompletionList.Add(keywordStr);
                                                    }

                                                    if (ProjectFile.IsMultiTarget())
                                                    {
                                                        foreach (int targetInd in ProjectFile.GetTargetIntList())
                                                        {

                                                            string targetName2 = "";
                                                            GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                                                            if (Gasket.GetTarget(targetInd, ref targetName2, ref targetType) != 0)
                                                            {
                                                                break;
                                                            }
                                                            codeCompletionList.Add(targetName2);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    GasketSymbolType paramType;
                                                    errNum = (int)MainForm._scriptSyntax.GetCmdParamType(targetName, funcName, param0Selected, out paramType);
                                                    if (errNum == 0)
                                                    {
                                                        // Only numeric parameters get variables. A U32 slot
                                                        // accepts U32 and S32 script variables, while an F64
                                                        // slot accepts every variable the active target
                                                        // reports. The handle is released after the last
                                                        // index is read.
                                                        if (paramType == GasketSymbolType.GST_U32 || paramType == GasketSymbolType.GST_F64)
                                                        {
                                                            int varCount = 0;
                                                            uint varHandle = 0;
                                                            int activeTarget = Gasket.GetActiveTarget();
                                                            Gasket.GetScriptVariableHandle(activeTarget, true, ref varCount, ref varHandle);
                                                            for (int index = 0; index < varCount; index++)
                                                            {
                                                                string varName;
                                                                GasketSymbolType variableType;
                                                                bool isArray;
                                                                if (Gasket.GetScriptVariableByIndex(activeTarget, varHandle, index, out varName,
                                                                    out variableType, out isArray) == 0)
                                                                {
                                                                    if (paramType == GasketSymbolType.GST_U32)
                                                                    {
                                                                        if (variableType == GasketSymbolType.GST_U32 || variableType == GasketSymbolType.GST_S32)
                                                                        {
                                                                            codeCompletionList.Add(varName);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        codeCompletionList.Add(varName);
                                                                    }
                                                                }
                                                            }
                                                            Gasket.ReleaseScriptVariableHandle(activeTarget, varHandle);
                                                        }
                                                    }
                                                }
                                                // With nothing typed the list is anchored at the
                                                // caret; otherwise it is anchored at the start of
                                                // the partial token so it lines up with the word
                                                // being replaced.
                                                if (paramStr == "")
                                                {
                                                    point = _richTextBox.GetPositionFromCharIndex(_richTextBox.SelectionStart);
                                                }
                                                else
                                                {
                                                    point = _richTextBox.GetPositionFromCharIndex(lineStartIndex + paramStrOffset);
                                                }

                                                // The setup result decides whether the final close
                                                // runs. endLoop false plus break ends all script
                                                // parsing for this keystroke.
                                                closeCodeCompletion = SetupCodeCompletionWindow(codeCompletionList, funcName, lineStartIndex, paramStr, paramStrOffset, param0Selected, point);
                                                endLoop = false;
                                                break;
                                            }
                                        }
                                    }

                                    // Matches come in text order, so one that reaches the caret
                                    // ends the scan; later matches lie wholly after the caret.
                                    if (lineShift <= (m.Index + m.Length))
                                    {
                                        break;
                                    }
                                    // A call closed before the caret shows that the statement does
                                    // not continue from earlier lines.
                                    if (funcCloseG.Success)
                                    {
                                        foundLineCont = true;
                                    }

                                }
                                // Nothing on the current text held the caret, so earlier lines are
                                // joined in front and the loop reruns from offset 0. A closed call
                                // before the caret, a window already set up or being on the first
                                // line prevents this.
                                if (!endLoop && selectionLine > 0 && !foundLineCont && closeCodeCompletion)
                                {
                                    if (scriptHistoryCount == 0)
                                    {
                                        scriptHistoryCount = 1;
                                    }
                                    selectionLine--;
                                    string topLineStr = _richTextBox.Lines[selectionLine] + " ";
                                    string topLineStr2 = topLineStr.Trim();
                                    // A preprocessor or "//" line above ends the search without a
                                    // list; the statement is not taken to continue across it.
                                    if (topLineStr2.Length > 1)
                                    {
                                        if (topLineStr2[0] == '#') //preprocessor reset
                                        {
                                            break;
                                        }
                                        else if (topLineStr2[0] == '/' && topLineStr2[1] == '/') //comment reset
                                        {
                                            break;
                                        }
                                    }

                                    // Each joined line is followed by one space, so a joined line
                                    // adds as many characters as the line plus its break.
                                    // lineStartIndex + offset then still reaches the same text box
                                    // character, as long as each break counts as one.
                                    while (scriptHistoryCount > 1)
                                    {
                                        scriptHistoryCount--;
                                        selectionLine--;
                                        topLineStr = _richTextBox.Lines[selectionLine] + " " + topLineStr;
                                    }
                                    autoCompStr = topLineStr + autoCompStr;
                                    // The caret column moves right by the joined length so it
                                    // still points at the same character, and lineStartIndex moves
                                    // to the first joined line.
                                    lineShift += topLineStr.Length;
                                    endLoop = true;
                                    i = 0;
                                    lineStartIndex = _richTextBox.GetFirstCharIndexFromLine(selectionLine);
                                }

                            }
                        }
                        else
                        {
                            //MxASM and GtASM files
                            Regex wordBoundaryRegex = new Regex(@"[\w]+", RegexOptions.CultureInvariant);
                            // Assembly lines are split into word tokens so the token under the
                            // caret can be located.
                            MatchCollection wbMatchCollection = wordBoundaryRegex.Matches(autoCompStr);
                            string offendingStr = "";
                            int startSelected = 0;
                            int tokenSelected = -1;
                            bool isAtWord = false;
                            int shiftBackIndex = 0;

                            CalculateAutoTextColonNeeded(autoCompStr, wbMatchCollection);

                            // tokenSelected ends one below the caret word's index. Example: in "ld
                            // r1, r2" with the caret in "r1", "ld" is counted once, giving 0. With
                            // the caret in "ld" it stays -1, and with the caret outside any word
                            // it becomes word count minus one.
                            foreach (Match m in wbMatchCollection)
                            {
                                int matchStart = m.Index;
                                int matchEnd = m.Length + matchStart;
                                // Inclusive ends let a caret just after a word's last letter
                                // select that word, which is where it sits while typing.
                                if (lineShift == AshUtil.MinMaxInt(matchStart, lineShift, matchEnd))
                                {
                                    startSelected = shiftBackIndex = m.Index;
                                    offendingStr = m.Value;
                                    isAtWord = true;
                                    break;
                                }
                                tokenSelected++;
                            }
                            // Between words nothing is replaced: the selection starts at the caret
                            // and the window is anchored one character back.
                            if (!isAtWord)
                            {
                                startSelected = lineShift;
                                shiftBackIndex = lineShift - 1;
                            }

                            {
                                List<string> codeCompletionList;
                                bool forceArchRegs, forceSpecialRegs;
                                string lastCodeField;

                                // Short-circuit evaluation ensures only the assembler matching the
                                // file type is asked. A return of 0 means it produced a list and
                                // filled the out values.
                                if ((LookupFileInfo.IsMc33816AsmFile(FileType) && MainForm._mc33816Asm.GetAutoCompleteList(
                                        autoCompStr,
                                        lineShift,
                                        out codeCompletionList,
                                        out forceArchRegs,
                                        out forceSpecialRegs,
                                        out lastCodeField) == 0)
                                    || (LookupFileInfo.IsGtmAsmFile(FileType) && MainForm._gtmAsm.GetAutoCompleteList(
                                        autoCompStr,
                                        lineShift,
                                        out codeCompletionList,
                                        out forceArchRegs,
                                        out forceSpecialRegs,
                                        out lastCodeField) == 0))
                                {
                                    // A lone destination placeholder gets the file's labels
                                    // appended. After that the count exceeds one, so the address
                                    // block below is skipped.
                                    if (codeCompletionList.Count == 1)
                                    {
                                        if (codeCompletionList[0] == "<Dest>" || codeCompletionList[0] == "<DestValue>")
                                        {
                                            foreach (string label in _labels)
                                            {
                                                codeCompletionList.Add(label);
                                            }
                                        }
                                    }
                                    if (codeCompletionList.Count == 1)
                                    {
                                        // A lone address placeholder is filled with global symbols
                                        // of the storage class that fits the field. AddrOffset
                                        // maps to special module variables and AddrBase to data
                                        // banks. AddrDest and AddrSrc map to indexed variables
                                        // when architecture registers are forced, immediate
                                        // variables when special registers are forced, and general
                                        // registers otherwise. For IsGtmAsmFile, special registers
                                        // are always forced, but forceArchRegs is still tested
                                        // first.
                                        if (codeCompletionList[0] == "<AddrDest>" || codeCompletionList[0] == "<AddrSrc>" ||
                                            codeCompletionList[0] == "<AddrBase>" || codeCompletionList[0] == "<AddrOffset>")
                                        {
                                            if (LookupFileInfo.IsGtmAsmFile(FileType))
                                            {
                                                forceSpecialRegs = true;
                                            }

                                            GasketMc33816VarStorageClass varStorageClass;
                                            if (codeCompletionList[0] == "<AddrOffset>")
                                            {
                                                varStorageClass = GasketMc33816VarStorageClass.GMVSC_SPECIALMODULE_VARS;
                                            }
                                            else if (codeCompletionList[0] == "<AddrDest>" || codeCompletionList[0] == "<AddrSrc>")
                                            {
                                                if (forceArchRegs)
                                                {
                                                    varStorageClass = GasketMc33816VarStorageClass.GMVSC_INDEXED_VARS;
                                                }
                                                else if (forceSpecialRegs)
                                                {
                                                    varStorageClass = GasketMc33816VarStorageClass.GMVSC_IMMEDIATE_VARS;
                                                }
                                                else
                                                {
                                                    varStorageClass = GasketMc33816VarStorageClass.GMVSC_GPRS;
                                                }
                                            }
                                            else
                                            {
                                                varStorageClass = GasketMc33816VarStorageClass.GMVSC_DATABANKS;
                                            }

                                            List<string> addrVariableList;
                                            if (Gasket.GetGlobalSymbolNames(Gasket.GetActiveTarget(), varStorageClass, false, out addrVariableList) == 0)
                                            {
                                                foreach (string addrVar in addrVariableList)
                                                {
                                                    codeCompletionList.Add(addrVar);
                                                }
                                            }
                                        }
                                    }
                                    // Anchored at the start of the caret word, or one character
                                    // before the caret when it is between words.
                                    Point point = _richTextBox.GetPositionFromCharIndex(lineStartIndex + shiftBackIndex);
                                    closeCodeCompletion = SetupCodeCompletionWindow(codeCompletionList, lastCodeField,
                                        lineStartIndex, offendingStr, startSelected, tokenSelected, point);
                                }

                            }

                        }

                    }

                }

                // Reached by every path that did not set up a visible list, including all cases
                // where no match held the caret.
                if (closeCodeCompletion)
                {
                    CloseCodeCompletionWindow();
                }

            }
            else
            {
                CloseCodeCompletionWindow();
            }

        }

        /// <summary>
        /// Returns true when the key was consumed by the completion list, and then sets e.Handled.
        /// Arrow and page keys move the list selection, Return and Tab apply a completion, and any
        /// other key clears the pending completion-keystroke flags.
        /// </summary>
        private bool HandleKeyDownAutoComplete(object Sender, ref KeyEventArgs e)
        {
            // A single entry containing '<' is a field hint with nothing to choose from, so
            // navigation keys go back to the editor.
            bool hasFieldPlaceholders = MainForm._codeTipListBox.Items.Count == 1 &&
                    MainForm._codeTipListBox.Items[0].ToString().Contains("<");
            if (MainForm._codeTipListBox.Visible)
            {
                if (e.KeyData == Keys.Down ||
                    e.KeyData == Keys.Up ||
                    e.KeyData == Keys.Next ||
                    e.KeyData == Keys.Prior)
                {
                    if (hasFieldPlaceholders)
                    {
                        return false;
                    }
                    // SendKeys posts the key to the focused list box rather than setting a
                    // selection, so the code predicts the resulting index itself and clamps it.
                    // pageIncr is the visible row count minus one; a 160-pixel client with
                    // 16-pixel items gives 9.
                    int index = MainForm._codeTipListBox.SelectedIndex;
                    int itemHeight = MainForm._codeTipListBox.ItemHeight;
                    int pageIncr = (MainForm._codeTipListBox.ClientSize.Height / itemHeight) - 1;

                    // The text box is recorded in MainForm._lastControl before focus moves to the
                    // list box.
                    MainForm._lastControl = this._richTextBox;
                    if (MainForm._codeTipListBox.Items.Count <= 1)
                    {
                        MainForm._codeTipListBox.SelectedIndex = 0;
                        index = 0;
                    }
                    else
                    {
                        MainForm._codeTipListBox.Focus();
                        if (e.KeyData == System.Windows.Forms.Keys.Down)
                        {
                            SendKeys.Send(@"{DOWN}");
                            index++;
                        }
                        else if (e.KeyData == System.Windows.Forms.Keys.Up)
                        {
                            SendKeys.Send(@"{UP}");
                            index--;
                        }
                        else if (e.KeyData == System.Windows.Forms.Keys.Next)
                        {
                            SendKeys.Send(@"{PGDN}");

                            index += pageIncr;
                        }
                        else if (e.KeyData == System.Windows.Forms.Keys.Prior)
                        {
                            SendKeys.Send(@"{PGUP}");
                            index -= pageIncr;
                        }
                        if (index < 0)
                        {
                            index = 0;
                        }
                        else if (index >= MainForm._codeTipListBox.Items.Count)
                        {
                            index = MainForm._codeTipListBox.Items.Count - 1;
                        }

                    }
                    // The predicted item decides the mode: a '<' entry is an editable field hint,
                    // not a match to insert.
                    if (MainForm._codeTipListBox.Items[index].ToString().Contains("<"))
                    {
                        MainForm._codeTipIsMatch = false;
                        MainForm._codeTipIsEditField = true;
                    }
                    else
                    {
                        MainForm._codeTipIsMatch = true;
                        MainForm._codeTipIsEditField = false;
                    }
                    MainForm._codeTipListBox.Refresh();

                    e.Handled = true;
                    return true;
                }

            }



            if (MainForm._codeTipListBox.Visible)
            {
                // Return or Tab applies the selected completion. When ApplyAutoComplete reports
                // nothing applied, the key passes through to the editor unchanged.
                if (e.KeyData == Keys.Return || e.KeyData == Keys.Tab)
                {   //apply code completion if there is one
                    if (ApplyAutoComplete(true))
                    {
                        e.Handled = true;
                        return true;
                    }
                    return false;
                }
            }
            // Clearing both flags on every other key means the key press handler rewrites a
            // character only after a completion keystroke, never on ordinary typing.
            _codeTipCompletionKeystroke = false;
            _codeTipEditCompletionKeyStroke = false;
            return false;
        }

        /// <summary>
        /// Turns the character that triggered a completion into the separator that should follow
        /// the inserted text. In edit mode the key is swallowed before whitespace, ';' or ')' and
        /// becomes a space otherwise. A completed script command becomes '('. A last field becomes
        /// ')' or a space for primary script files, or ';' for assembly. Any other field becomes
        /// ','.
        /// </summary>
        private void HandleKeyPressAutoComplete(object Sender, ref KeyPressEventArgs e)
        {
            if (_codeTipCompletionKeystroke)
            {
                // A negative field index is treated as "any group", which always gets a space
                // instead of a comma.
                bool isAnyGroup = MainForm._codeTipInstrField < 0;
                // Falls back to the list's selected item when no instruction text is stored, so
                // IsLastField still has something to test.
                string lastParam = MainForm._codeTipInstr;
                if (lastParam == "")
                {
                    lastParam = (string)MainForm._codeTipListBox.SelectedItem;
                }

                if (_codeTipEditCompletionKeyStroke)
                {
                    if (Char.IsWhiteSpace(_richTextBox.Text[_richTextBox.SelectionStart]) ||
                        _richTextBox.Text[_richTextBox.SelectionStart] == ';' ||
                        _richTextBox.Text[_richTextBox.SelectionStart] == ')')
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.KeyChar = ' ';
                    }
                }
                else if (_codeTipIsScriptCmdComplete)
                {
                    e.KeyChar = '(';
                }
                else if (IsLastField(lastParam))
                {
                    if (LookupFileInfo.IsPrimaryScriptFile(FileType))
                    {
                        if (MainForm._codeTipIsMatch)
                        {
                            e.KeyChar = ')';
                        }
                        else
                        {
                            e.KeyChar = ' ';
                        }
                    }
                    else
                    {
                        e.KeyChar = ';';
                    }
                    // When a semicolon already trails the line, the separator is dropped rather
                    // than doubled.
                    if (_isAlreadyTrailingSemicolon)
                    {
                        e.Handled = true;
                    }
                }
                else
                {
                    if (LookupFileInfo.IsPrimaryScriptFile(FileType) && !isAnyGroup)
                    {
                        // Only Tab, Return or space, the keys that accept a completion, turn into
                        // a comma before the next script parameter; any other key becomes a space.
                        if (e.KeyChar == '\t' || e.KeyChar == '\r' || e.KeyChar == ' ')
                        {
                            e.KeyChar = ',';
                        }
                        else
                        {
                            e.KeyChar = ' ';
                        }
                    }
                    else
                    {
                        e.KeyChar = ' ';
                    }
                }
                // Both flags are one-shot: they are cleared after rewriting exactly one character.
                _codeTipCompletionKeystroke = false;
                _codeTipEditCompletionKeyStroke = false;
            }
        }

        #endregion Auto Complete Methods

        #region Coverage Methods

        /// <summary>
        /// Rebuilds every colouring and label regex for a file type while holding
        /// _syntaxHighlightCriticalSection, so code locking the same object never sees a half-built
        /// set. All expressions are reset to null first. If GetKeywordList or GetNodeList returns
        /// null, they stay null and the label lists stay empty.
        /// </summary>
        public void InitializeSyntaxHighlighting(UniversalFileType fileType, EditableFileType editFileType)
        {
            lock (_syntaxHighlightCriticalSection)
            {
                _fileType = fileType;
                _editFileType = editFileType;
                _commentExpr = null;
                _commentInsideExpr = null;
                _outerExpr = null;
                _getOneLineExpr = null;
                _lineContExpr = null;
                _preProcCondExpr = null;
                _preProcCondIf0Expr = null;
                _preProcCondEndifExpr = null;
                _labels = new List<string>();
                _labelsThreadSafe = new List<string>();
                _findLabelDefExpr = null;
                _labelNameExpr = null;
                _labelListExpr = null;

                string[] keywordList = GetKeywordList(_fileType);
                string[] nodeList = GetNodeList(_fileType);
                string[] symbolList = GetSymbolList(_fileType);

                if (keywordList != null && nodeList != null)
                {
                    // _outerExpr is one big alternation tried left to right: comments,
                    // preprocessor lines, keywords, label definitions, node tokens, then symbol
                    // tokens. Comments come first, so a keyword inside a comment is consumed as
                    // part of the comment.
                    string pattern = "(";
                    pattern += @"(//[^\r\n]*)|(/\*(.|\r|\n)*?\*/)|(/\*(.|\r|\n)*\z)";
                    // Without RegexOptions.Multiline, ^ means start of the input, so _commentExpr
                    // tests whether a string begins with a comment. Its unterminated-block
                    // alternative is not anchored.
                    string cppOrCommentStr = @"(^//[^\r\n]*)|(^/\*(.|\r|\n)*?\*/)|(/\*(.|\r|\n)*\z)";
                    string multiBlankLineMatchStr = @"//|/\*";
                    // UniversalFileType.SourceAsmGtm also treats ';' as a line comment. It is
                    // placed first in all three patterns.
                    if (fileType == UniversalFileType.SourceAsmGtm)
                    {
                        pattern = @"(;[^\r\n]*)|" + pattern;
                        cppOrCommentStr = @"(^;[^\r\n]*)|" + cppOrCommentStr;
                        multiBlankLineMatchStr = ";|" + multiBlankLineMatchStr;
                    }
                    _commentExpr = new Regex(cppOrCommentStr, RegexOptions.CultureInvariant);
                    _commentInsideExpr = new Regex(multiBlankLineMatchStr, RegexOptions.CultureInvariant);
                    // _getOneLineExpr takes the leading run of characters up to a newline, and
                    // _lineContExpr matches a line ending in a backslash, trailing whitespace
                    // allowed.
                    _getOneLineExpr = new Regex(@"[^\n]*", RegexOptions.CultureInvariant);
                    _lineContExpr = new Regex(@".*\\\s*$", RegexOptions.CultureInvariant);
                    string[] preProcStart = new string[] { "#define", "#undef", "#include", "#pragma", "#if", "#ifndef", "#ifdef", "#error" };
                    string[] preProcEnd = new string[] { "#else", "#endif" };
                    bool precProcFirst = true;
                    string preProcString = "(?<preProcToken>";
                    foreach (string precProcStr in preProcStart)
                    {
                        // Each directive must start the input or follow '\n', after optional
                        // spaces or tabs, and takes the rest of its line. For example, "  #define
                        // X 1" matches whole. #else and #endif match only the directive word.
                        preProcString += (precProcFirst ? "" : "|") + @"(^|\n)[ \t]*" + precProcStr + @"[^\n]*";
                        precProcFirst = false;
                    }
                    foreach (string precProcStr in preProcEnd)
                    {
                        preProcString += @"|(^|\n)[ \t]*" + precProcStr;
                    }
                    preProcString += ")";
                    pattern += "|" + preProcString;
                    // These expressions find conditional directive lines, an "#if 0" opener and
                    // "#endif", for tracking conditional blocks.
                    _preProcCondExpr = new Regex(@"((^|\n)[ \t]*#if[^\n]*)|((^|\n)[ \t]*#ifdef[^\n]*)|((^|\n)[ \t]*#ifndef[^\n]*)|((^|\n)[ \t]*#endif[^\n]*)", RegexOptions.CultureInvariant);
                    _preProcCondIf0Expr = new Regex(@"#if\s+0", RegexOptions.CultureInvariant);
                    _preProcCondEndifExpr = new Regex(@"#endif", RegexOptions.CultureInvariant);

                    foreach (string keyword in keywordList)
                    {
                        // Each keyword sits between word boundaries, so "if" matches in "if (x)"
                        // but not inside "gift".
                        pattern += @"|\b" + keyword + @"\b";
                    }
                    // A label definition is a word followed by a colon at the start of the input
                    // or a line, with whitespace allowed around the word. Examples are "loop1:"
                    // and "  start :". The pattern is kept both as a standalone expression and as
                    // one alternative of _outerExpr.
                    string labelDefPatternStr = @"(^|\n)\s*\w+\s*:";
                    _findLabelDefExpr = new Regex(labelDefPatternStr, RegexOptions.CultureInvariant);
                    string labelPatternStr = @"\w+";
                    _labelNameExpr = new Regex(labelPatternStr, RegexOptions.CultureInvariant);
                    pattern += @"|" + labelDefPatternStr;
                    {
                        // The named groups nodeToken and symbolToken let a match be classified by
                        // which group succeeded, instead of re-testing the matched text.
                        string nodePattern = @"(?<nodeToken>";
                        bool first = true;
                        foreach (string nodeToken in nodeList)
                        {
                            nodePattern += (first ? "" : "|") + @"\b" + nodeToken + @"\b";
                            first = false;
                        }
                        nodePattern += ")";
                        pattern += @"|" + nodePattern;
                        if (symbolList != null && symbolList.Length > 0)
                        {
                            string symbolPattern = @"(?<symbolToken>";
                            first = true;
                            foreach (string symbolToken in symbolList)
                            {
                                // Null and empty symbol names are skipped, so no alternative
                                // reduces to a bare pair of word boundaries.
                                if (symbolToken != null && symbolToken != "")
                                {
                                    symbolPattern += (first ? "" : "|") + @"\b" + symbolToken + @"\b";
                                    first = false;
                                }
                            }
                            symbolPattern += ")";
                            pattern += @"|" + symbolPattern;
                        }
                        // Closes the outer group opened before the comment alternatives.
                        pattern += ")";
                        _outerExpr = new Regex(pattern, RegexOptions.CultureInvariant);
                    }
                }
            }
        }

        private void HandleMouseMoveCoverage(object sender, MouseEventArgs e)
        {
            if (!_isCoverageEnabledDbg)
            {
                return;
            }

            // While the simulation is not paused, the coverage stays Invalid, which clears any
            // tooltip already shown.
            Coverage newCoverage = Coverage.Invalid;
            if (RunMgr.IsSimulationPaused)
            {
                if (_coveragePictureBox.Height < COVERAGE_INDENT)
                {
                    return;
                }
                // Negative line or top values mean no usable paint has recorded them yet, so
                // nothing is shown.
                if (_firstCoverageLine < 0 || _lastCoverageLine < 0)
                {
                    return;
                }
                if (_lastCoverageLineTop < 0)
                {
                    return;
                }
                int linesInList = (_lastCoverageLine - _firstCoverageLine);
                if (linesInList <= 0)
                {
                    return;
                }
                int deltaY = _lastCoverageLineTop - _firstCoverageLineTop;
                int mouseLine = (int)((((float)(e.Y - _firstCoverageLineTop)) / deltaY) * linesInList + _firstCoverageLine);
                // A line outside the painted range is ignored, leaving the current tooltip as it
                // is.
                if (mouseLine != AshUtil.MinMaxInt(_firstCoverageLine, mouseLine, _lastCoverageLine))
                {
                    return;
                }
                newCoverage = GetCoverage(mouseLine);
            }
            // The tooltip text is set only when the coverage kind changes, not on every mouse move
            // over the same line.
            if (newCoverage != _lastToolTipCoverage)
            {
                string toolTipText;
                switch (newCoverage)
                {
                    case Coverage.All: toolTipText = "This line is fully covered"; break;
                    case Coverage.AsmNonBranchTaken: toolTipText = "This assembly line has only the 'Branch Not Taken' path covered"; break;
                    case Coverage.AsmBranchTaken: toolTipText = "This assembly line has only the 'Branch Taken' path covered"; break;
                    case Coverage.SrcPartial: toolTipText = "This source line has been partially covered"; break;
                    case Coverage.BranchNone: toolTipText = "This branch line has not been traversed"; break;
                    case Coverage.None: toolTipText = "This line has not been covered"; break;
                    default: toolTipText = null; break;
                }
                MainForm.SetToolTipText(_coveragePictureBox, toolTipText);
                _lastToolTipCoverage = newCoverage;
            }
        }

        /// <summary>
        /// Paints one coloured rectangle per visible line in the coverage picture box and records
        /// the visible line range and pixel tops for HandleMouseMoveCoverage. Nothing is drawn
        /// while coverage display is off, code is being edited or the project hides coverage.
        /// </summary>
        private void HandlePaintCoverage(object sender, PaintEventArgs e)
        {
            if (!_isCoverageEnabledDbg)
            {
                return;
            }
            if (RunMgr.IsEditingCode)
            {
                return;
            }

            if (!ProjectFile.EditorViewCoverage)
            {
                return;
            }

            Graphics g = e.Graphics;
            Pen pen = new Pen(Color.Black, 1);
            SolidBrush transparentBrush = new SolidBrush(Color.Black);
            SolidBrush blueBrush = new SolidBrush(Color.Blue);
            SolidBrush orangeBrush = new SolidBrush(Color.Orange);
            SolidBrush limeBrush = new SolidBrush(Color.LimeGreen);
            SolidBrush redBrush = new SolidBrush(Color.Red);
            SolidBrush whiteBrush = new SolidBrush(Color.White);

            // The character at the top-left corner gives the first visible line. The character at
            // the bottom-left of the client area gives the last, and their pixel tops set the
            // scale.
            int charIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 0));
            _firstCoverageLine = _richTextBox.GetLineFromCharIndex(charIndex);
            _firstCoverageLineTop = _richTextBox.GetPositionFromCharIndex(charIndex).Y;

            Point maxPoint = new Point(0, _richTextBox.ClientRectangle.Height);
            int lastCharIndex = _richTextBox.GetCharIndexFromPosition(maxPoint);
            _lastCoverageLine = _richTextBox.GetLineFromCharIndex(lastCharIndex);
            _lastCoverageLineTop = _richTextBox.GetPositionFromCharIndex(lastCharIndex).Y;

            // The loop covers lines from the first up to, but not including, the last visible
            // line. A single visible line gives zero and draws nothing.
            int linesInList = (_lastCoverageLine - _firstCoverageLine);
            if (linesInList <= 0)
            {
                return;
            }

            int deltaY = _lastCoverageLineTop - _firstCoverageLineTop;
            int height = deltaY / linesInList;
            for (int i = 0; i < linesInList; i++)
            {
                int realLine = (_firstCoverageLine + i);
                if (realLine ==30)
                {
                    s_bkpnt++;
                }
                Coverage coverage = GetCoverage(realLine);
                if (coverage != Coverage.Invalid)
                {
                    SolidBrush brush;
                    switch (coverage)
                    {
                        // Coverage.All is white, the two branch-only kinds are red and lime,
                        // partial source is orange, untraversed branches are blue, and None uses
                        // transparentBrush, which is black.
                        case Coverage.All: brush = whiteBrush; break;
                        case Coverage.AsmNonBranchTaken: brush = redBrush; break;
                        case Coverage.AsmBranchTaken: brush = limeBrush; break;
                        case Coverage.SrcPartial: brush = orangeBrush; break;
                        case Coverage.BranchNone: brush = blueBrush; break;
                        case Coverage.None: brush = transparentBrush; break;
                        default: brush = null; break;
                    }
                    int y = _firstCoverageLineTop + (i * deltaY / linesInList);
                    // The rectangle is inset by one pixel on each side of its row and spans the
                    // clip width, so adjacent rows keep a visible gap between outlines.
                    Rectangle rect = new Rectangle(1, y + 1, e.ClipRectangle.Width - 2, height - 2);
                    g.FillRectangle(brush, rect);
                    g.DrawRectangle(pen, rect);

                }
            }

            pen.Dispose();
            transparentBrush.Dispose();
            blueBrush.Dispose();
            orangeBrush.Dispose();
            limeBrush.Dispose();
            redBrush.Dispose();
            whiteBrush.Dispose();
        }

        /// <summary>
        /// Converts a line as displayed in the editor into a mixed-assembly line and asks Gasket
        /// for that line's coverage in the active target and file. Invalid is returned when no
        /// mixed assembly is loaded, when the line has no associated code, or when a mixed view
        /// shows a non-assembly line.
        /// </summary>
        private Coverage GetCoverage(int viewLine)
        {
            if (!_mixedAssembly.IsLoaded())
            {//show no coverage
                return Coverage.Invalid;
            }
            if (viewLine == 55)
            {
                s_bkpnt++;
            }

            int mixedAsmLine;
            // In mixed view the editor shows the mixed-assembly text itself, so view lines and
            // mixed lines are the same. Otherwise the file line is translated with an assembly
            // offset of -1.
            if (_mixedAssembly.IsEnabled)
            {//file displays mixed assembly
                mixedAsmLine = viewLine;
            }
            else
            {//can't find mixed assembly file line, look up offset in source/asm file
                mixedAsmLine = _mixedAssembly.GetMixedAsmLineFromFileLineAndAsmOffset(viewLine, -1);
            }
            if (!_mixedAssembly.HasMixedAsmLineAssociatedCode(mixedAsmLine))
            {
                return Coverage.Invalid;
            }

            Coverage coverage = Gasket.GetCoverage(ProjectFile.GetActiveTargetStr(), _fileName.Read(), mixedAsmLine);
            // In mixed view, interleaved source lines return Invalid so only assembly lines get a
            // coloured box.
            if (_mixedAssembly.IsEnabled && !_mixedAssembly.IsMixedAsmLineAssembly(viewLine))
            {//don't show coverage for non-assembly lines
                coverage = Coverage.Invalid;
            }
            return coverage;
        }

        #endregion Coverage Methods
        #region Syntax Methods

        /// <summary>
        /// True while _syntaxMergeCount is above zero. The property is static, so one count is
        /// shared by every editor tab.
        /// </summary>
        public static bool SyntaxMergeActive
        {
            get
            {
                return _syntaxMergeCount > 0;
            }
        }

        #endregion Syntax Methods
    }
}

/*
 * Colours a rich-text editor's contents with regex matches plus a preprocessor child process that
 * reports inactive lines, and manages per-line markers. Edits call DoSyntaxHighlightHandler, which
 * records a dirty character range and queues the file for one shared background thread. That
 * thread rebuilds the text in its own RichTextBox from a saved RTF snapshot, runs the preprocessor
 * and regex passes, and posts MergeSyntaxUpdates back to the form thread, which swaps the coloured
 * RTF in. _keyDownCount and _syntaxHighlightThreadStop are shared between the threads so that a
 * newer edit aborts an in-flight pass, which the merge step then restarts. The marker methods
 * convert view lines to file lines through the mixed assembly view and register LineInfo objects
 * with LineInfoMgr.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
    public partial class EditableFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Builds the start info for the preprocessor executable beside the application. Include
        /// paths and build arguments come from the file's project node, and -deadLinesOnly is
        /// always appended so the tool reports only inactive lines. A missing executable throws
        /// FileNotFoundException, which nothing here catches, so it reaches the caller.
        /// </summary>
        private ProcessStartInfo CreateCPPProcessInfo()
        {
            TargetRootTreeNode targetRootNode = null;
            ProjectTreeNode projectNode = null;

            // A file may belong to several project nodes, and only the first is used. When there
            // is none, both nodes stay null and the file-type fallback further down picks the
            // arguments.
            List<ProjectTreeNode> list = ProjectFile.GetFileNodes(_fileName);
            if (list.Count > 0)
            {
                projectNode = list[0];
                targetRootNode = projectNode.GetTargetRootNodeFromParentage();
            }

            // setup exectutable path
            FileName execFN = new FileName(Application.ExecutablePath);
            execFN.StripToDir();
            execFN.MakeNewFilename(execFN, "ETEC_cpp.exe");
            if (!execFN.IsExist)
                throw new FileNotFoundException();

            // The source file's directory is later the working directory, and the autocode include
            // path is made relative to it.
            FileInfo fi = new FileInfo(_fileName.Read());
            DirectoryInfo dir = fi.Directory;

            ProcessStartInfo psi = new ProcessStartInfo(execFN.Read());

            // Add path in standard angle brackets
            if (targetRootNode != null && targetRootNode.NodeType == ProjectFile.NodeType.TargetETpu)
            {
                // For this target type only, a -I= angle-bracket include path is derived from the
                // compiler tool directory and an Include folder. Any failure is reported through
                // Gasket.Bug, and the process is still configured without that path.
                try
                {
                    FileName etecIncludeDir = ProjectFile.GetToolDir(targetRootNode, BuildTool.ETEC_CC);
                    etecIncludeDir.RemoveRelativePath(etecIncludeDir, new FileName("Include"));
                    etecIncludeDir.RemoveTrailingSlash();
                    string angleBracketPath = "-I=" + etecIncludeDir.Read();
                    ProjectFile.AddOneArgument(psi, angleBracketPath);
                }
                catch (Exception ex)
                {
                    Gasket.Bug(ex, 2701510615);
                }
            }

            // add directory of AutoCode Headers as include path
            if (projectNode != null && projectNode.Parent != null)
            {
                // When the parent node is a state-machine code or reference file, the
                // state-machine autocode directory is added as an include path.
                CodeOrRefFileTreeNode codeOrRefFileNode = projectNode.Parent as CodeOrRefFileTreeNode;
                if (codeOrRefFileNode != null && codeOrRefFileNode.IsAnyStateMachine)
                {
                    FileName autocodeFN = new FileName(targetRootNode._smAutoCodePathName.LocalFileName);
                    // An empty or "." setting means the current directory. MakeCwd followed by
                    // StripToDir leaves just that directory path; any other setting is made
                    // absolute.
                    if (autocodeFN.Read() == "." || autocodeFN.Read() == "")
                    {
                        autocodeFN.MakeCwd("dummy", "txt");
                        autocodeFN.StripToDir();
                    }
                    else
                    {
                        autocodeFN.MakeAbsolutePath();
                        autocodeFN.AddTrailingSlash();
                    }

                    // Both paths end in a slash so IsSameName compares them as directories. No -I
                    // argument is added when the autocode directory is the source directory
                    // itself.
                    FileName dirFN = new FileName(dir.FullName);
                    dirFN.AddTrailingSlash();

                    if (!dirFN.IsSameName(autocodeFN))
                    {
                        // The path is made relative to the source directory, which is the working
                        // directory set at the end of this method.
                        autocodeFN.MakeRelativePath(dirFN, autocodeFN);
                        autocodeFN.RemoveTrailingSlash();

                        string angleBracketPath = "-I=" + autocodeFN.Read();
                        ProjectFile.AddOneArgument(psi, angleBracketPath);
                    }
                }
            }

            // add build arguments
            if (projectNode != null && targetRootNode != null)
            {
                // A default (Invalid) build tool maps to the compiler tool for that first target type, or
                // for the primary, startup or vector file. It maps to ASM816 for the Mc33816
                // target and otherwise stays Invalid. An explicit tool is replaced on the Sim32
                // target and used as is elsewhere.
                BuildTool buildTool = BuildTool.Invalid;
                if (projectNode.BuildTool == BuildTool.Invalid)
                {
                    if (targetRootNode.NodeType == ProjectFile.NodeType.TargetETpu ||
                        projectNode.IsThePrimaryScript ||
                        projectNode.IsTheStartupScript ||
                        projectNode.IsTheVectorFile)
                    {
                        buildTool = BuildTool.ETEC_CC;
                    }
                    else if (targetRootNode.NodeType == ProjectFile.NodeType.TargetMc33816)
                    {
                        buildTool = BuildTool.ASM816;
                    }
                }
                else if (targetRootNode.NodeType == ProjectFile.NodeType.TargetSim32)
                {
                    buildTool = BuildTool.GNU_CC_CPU32;
                }
                else
                {
                    buildTool = projectNode.BuildTool;
                }

                ProjectFile.GetCppArguments(psi, targetRootNode, projectNode, buildTool, 0);
            }
            else
            {
                // Without both a project node and a target, the arguments follow the file type.
                // Scripts get -verb=0 plus script arguments, and C, header and the three listed
                // assembly types get their tool's arguments. Any other type gets only -verb=0.
                UniversalFileType type = ProjectFile.GetFileType(_fileName);
                if (LookupFileInfo.IsAnyScriptFile(type))
                {
                    ProjectFile.AddOneArgument(psi, "-verb=0");
                    ProjectFile.GetScriptArguments(psi, targetRootNode, projectNode);
                }
                else if (type == UniversalFileType.SourceAsmETpu ||
                         type == UniversalFileType.SourceC ||
                         type == UniversalFileType.SourceH)
                {
                    ProjectFile.GetCppArguments(psi, targetRootNode, projectNode, BuildTool.ETEC_CC, 0);
                }
                else if (type == UniversalFileType.SourceAsm816)
                {
                    ProjectFile.GetCppArguments(psi, targetRootNode, projectNode, BuildTool.ASM816, 0);
                }
                else if (type == UniversalFileType.SourceAsmGtm)
                {
                    ProjectFile.GetCppArguments(psi, targetRootNode, projectNode, BuildTool.ASM_GTM, 0);
                }
                else
                {
                    ProjectFile.AddOneArgument(psi, "-verb=0");
                }
            }

            // SyntaxHighlighting parses the tool's output as comma-separated file,line pairs.
            ProjectFile.AddOneArgument(psi, "-deadLinesOnly");

            // redirect stdin and stdout
            psi.RedirectStandardInput = true;
            // Source text goes in through stdin and output is read asynchronously, which needs
            // both redirects and UseShellExecute false. CreateNoWindow keeps a console window from
            // opening for each run.
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;

            // set working directory
            psi.WorkingDirectory = dir.FullName;
            return psi;
        }

        /// <summary>
        /// Called on a pool thread once per line the process writes. Empty lines are dropped, and
        /// the rest accumulate in _CCout_str, which is parsed only after the final WaitForExit.
        /// </summary>
        void CPPOutputHandler(object sendingProcess, DataReceivedEventArgs outLine)
        {
            // Collect the cpp output.
            if (!String.IsNullOrEmpty(outLine.Data))
            {
                _CCout_str.Append(outLine.Data + Environment.NewLine);
            }
        }

        /// <summary>
        /// True when a stop was requested or another edit was queued after this job started. The
        /// long loops poll this so they can abandon stale work.
        /// </summary>
        private bool IsThreadStop()
        {
            return _syntaxHighlightThreadStop || _keyDownCount > 0;
        }

        private void ApplyMultiLineColor(RichTextBox rtb, int multiLineStart, int multiLineCount, Color c)
        {
            int start = rtb.GetFirstCharIndexFromLine(multiLineStart);
            int end = rtb.GetFirstCharIndexFromLine(multiLineStart + multiLineCount);
            if (end < 0)
                end = rtb.Text.Length;
            // A negative start means the first line lies beyond the text, so nothing is coloured.
            if (start < 0 || (end - start) < 0)
                return;
            rtb.Select(start, end - start);
            rtb.SelectionColor = c;
        }

        /// <summary>
        /// Starts the preprocessor and writes the whole text to it, runs the regex colouring while
        /// the process works, then greys the lines it reports as inactive. With CCpsi null only the
        /// regex pass runs. The result is false when the job was stopped, timed out or hit an
        /// error, and MergeSyntaxUpdates then discards the background result and restarts.
        /// </summary>
        private bool SyntaxHighlighting(RichTextBox rtb, ProcessStartInfo CCpsi)
        {
            bool success = true;

            if (IsThreadStop())
                return false;

            // Execute the cpp as a child process and wait for exit
            using (Process process1 = new Process())
            {
                try
                {
                    // setup ProcessStartInfo for cpp process
                    if (CCpsi != null)
                    {
                        // A fresh buffer for each run keeps output from an earlier process out. It
                        // must exist before BeginOutputReadLine lets the handler fire.
                        _CCout_str = new StringBuilder(100000);
                        process1.StartInfo = CCpsi;
                        process1.OutputDataReceived += new DataReceivedEventHandler(CPPOutputHandler);
                        process1.Start();
                        process1.BeginOutputReadLine();

                        // Write to cpp.exe (the standard input of redirected)
                        StreamWriter swCCstdin = process1.StandardInput;
                        // Closing stdin gives the tool end of input so that it can finish and
                        // exit.
                        swCCstdin.Write(rtb.Text);
                        swCCstdin.Close();
                    }

                    // syntax highlight regex in parallel with cpp
                    try
                    {
                        // A failure in regex colouring is caught here so the preprocessor is still
                        // waited on and its inactive lines still applied, though the run reports
                        // false.
                        success = SyntaxHighlightingRegex(rtb, CCpsi);
                    }
                    catch
                    {
                        success = false;
                    }

                    if (CCpsi != null)
                    {
                        // Wait for cpp.exe to exit.
                        DateTime startTime = DateTime.Now;
                        // Polls every 60 ms instead of blocking so that a new edit or a shutdown
                        // can kill the process early. The process is also killed once more than
                        // CppTimeoutMs of wall time has passed. Both cases return false without
                        // applying inactive-line colouring.
                        while (!process1.WaitForExit(60))
                        {
                            if (IsThreadStop())
                            {
                                try
                                {
                                    process1.Kill();
                                }
                                catch
                                {
                                }
                                return false;
                            }
                            TimeSpan ts = DateTime.Now - startTime;
                            if (ts.TotalMilliseconds > CppTimeoutMs)
                            {
                                try
                                {
                                    process1.Kill();
                                }
                                catch
                                {
                                }
                                return false;
                            }
                        }
                        // The parameterless WaitForExit also waits until the redirected output
                        // events have drained, so _CCout_str is complete after it.
                        process1.WaitForExit();

                        string[] lines1 = Regex.Split(_CCout_str.ToString().Trim(), "\r\n|\r|\n", RegexOptions.CultureInvariant);
                        int start = -1;
                        int count = 0;
                        foreach (string str in lines1)
                        {
                            string[] strs = Regex.Split(str, ",", RegexOptions.CultureInvariant);
                            if (strs.Length == 2)
                            {
                                if (strs[0].Trim(new[] {'"'}).Contains("STDIN"))
                                {
                                    int val;
                                    // An unparsable number leaves val at 0, which is treated as
                                    // the first line.
                                    int.TryParse(strs[1], out val);
                                    if (val > 0)
                                        val--;

                                    if (start < 0)
                                    {
                                        start = val;
                                        count = 1;
                                    }
                                    else if (val == start + count)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        ApplyMultiLineColor(rtb, start, count, Lookup.ColorPreProcDead);
                                        start = val;
                                        count = 1;
                                    }
                                }
                            }
                        }
                        // The last run has no following line to flush it, so it is coloured here.
                        if (start > 0)
                        {
                            ApplyMultiLineColor(rtb, start, count, Lookup.ColorPreProcDead);
                        }
                    }
                }
                catch (Exception ex)
                {
                    success = false;
                    // Errors are reported with the file name, and the run counts as failed.
                    Gasket.ThreadSafeBugWithMessage(ex, 2625606372, _fileName.Read());
                }
            } // end cpp using

            return success;
        }

        /// <summary>
        /// Colours from _textDirtyOffset onward with _outerExpr matches. Gaps between matches are
        /// reset to default text, with label uses recoloured inside them. To keep a keystroke to a
        /// few lines, the scan stops once an already-correct match lies past the trigger or end
        /// offset. Preprocessor matches that hold a comment or continue onto further lines restart
        /// the scan from their adjusted end through the fullscan loop.
        /// </summary>
        private bool SyntaxHighlightingRegex(RichTextBox rtb, ProcessStartInfo CCpsi)
        {
            if (_outerExpr == null)
                return false;

            if (CCpsi == null)
            {
                // if Don't run CPP, but _textDirtyOffset has cpp color, so don't syntax highlight.
                try
                {
                    // With no preprocessor run, a dirty range already coloured as inactive is left
                    // alone, because regex colouring would replace that grey. The selection leaves
                    // out one character at each end. A range that selection rejects throws, and
                    // the exception is ignored.
                    rtb.Select(_textDirtyOffset + 1, _textDirtyEndOffset - _textDirtyOffset - 2);
                    if (rtb.SelectionColor == Lookup.ColorPreProcDead)
                    {
                        return true;
                    }
                }
                catch
                {
                }
            }

            // Only the first pass after an edit widens the start backwards; later passes continue
            // from the offset the previous pass reached.
            if (_textDirtyFirstPass)
            {
                _textDirtyFirstPass = false;

                // set start dirty offset
                _textDirtyOffset = Math.Max(0, _textDirtyOffset - _textDirtyPasteLength);

                // only expand to whole lines on a  pass - isolated changes can go directly to set on loop below
                int line = rtb.GetLineFromCharIndex(_textDirtyOffset);

                // expand to start of line if paste is starting mid-line
                if (_textDirtyPasteLength > 0)
                {
                    _textDirtyPasteLength = 0;
                    // A paste starts colouring at the character before its line's first character,
                    // which is the end of the previous line.
                    _textDirtyOffset = Math.Max(0, rtb.GetFirstCharIndexFromLine(line) - 1);
                }

                // expand to start of (possible multi-line) comment or pre-proc
                while (_textDirtyOffset > 0)
                {
                    if (_lineContExpr.IsMatch(rtb.Lines[line]) == false)
                    {
                        rtb.Select(_textDirtyOffset - 1, 2);
                        if (rtb.SelectionColor != Lookup.ColorCommment)
                            break;
                    }

                    if (line == 0)
                    {
                        _textDirtyOffset = 0;
                        break;
                    }

                    // Do until all lines start with a new pre-processor token and don't end with a "\" continuation
                    _textDirtyOffset = Math.Max(0, rtb.GetFirstCharIndexFromLine(--line) - 1);
                }
            }

            // set default offset
            int startOfLastPartialLine = _textDirtyOffset;
            // startOfLastPartialLine is the end of the last handled match; text from there to the
            // next match is plain.
            bool restoreLabelColors = true;
            bool fullscan = true;
            int loopCount = 0;

            while (fullscan == true)
            {
                // Each rescan moves _textDirtyOffset forward, and after 1000 rescans colouring
                // stops where it is.
                if (loopCount++ > 1000)
                    break;
                fullscan = false;

                // set keywords/comments
                foreach (Match m in _outerExpr.Matches(rtb.Text, _textDirtyOffset))
                {
                    if (IsThreadStop())
                        return false;

                    int start = m.Index;
                    int length = m.Length;
                    Color c = Lookup.ColorKeyword;

                    // Resets the gap before this match to default text, then recolours the label
                    // uses found by _labelListExpr from the gap start, stopping at the first one
                    // that reaches this match.
                    if (startOfLastPartialLine < start)
                    {
                        rtb.Select(startOfLastPartialLine, start - startOfLastPartialLine);
                        rtb.SelectionColor = Lookup.ColorDefaultText;
                        // Not probably efficient way to restore Label use colors, but since only 
                        //   a short amount of makes it into here, its OK.
                        if (_labelListExpr != null)
                        {
                            foreach (Match m1 in _labelListExpr.Matches(rtb.Text, startOfLastPartialLine))
                            {
                                if (m1.Index >= start)
                                    break;
                                rtb.Select(m1.Index, m1.Length);
                                rtb.SelectionColor = Lookup.ColorLabelUse;
                            }
                        }
                    }

                    // The end of this match is recorded before the preprocessor handling below
                    // shortens or extends it.
                    startOfLastPartialLine = start + length;

                    Group groupNode = m.Groups["nodeToken"];
                    Group groupSymbol = m.Groups["symbolToken"];
                    Group groupPreProc = m.Groups["preProcToken"];
                    string match_as_string = m.ToString();

                    // A directive containing a comment is cut at the comment, and scanning
                    // restarts there so the comment is coloured on the next pass. A 20-character
                    // match with a comment at index 12 shrinks to 12 characters, and the next scan
                    // starts at start plus 12.
                    if (groupPreProc.Success)
                    {
                        c = Lookup.ColorPreProc;

                        Match inm = _commentInsideExpr.Match(match_as_string);
                        if (inm.Success)
                        {
                            startOfLastPartialLine -= m.Length - inm.Index;
                            length -= m.Length - inm.Index;
                            fullscan = true;
                        }
                        else if (_lineContExpr.IsMatch(match_as_string))
                        {
                            // A directive that continues onto following lines grows one line at a
                            // time with _getOneLineExpr until a line no longer matches
                            // _lineContExpr. The +1 covers the line break between lines, and the
                            // scan then restarts after the whole directive.
                            Match oneLineStr;
                            do
                            {
                                oneLineStr = _getOneLineExpr.Match(rtb.Text, startOfLastPartialLine + 1);
                                length += oneLineStr.ToString().Length + 1;
                                startOfLastPartialLine = start + length;
                            } while (_lineContExpr.IsMatch(oneLineStr.ToString()));
                            fullscan = true;
                        }
                    }
                    else if (_commentExpr.IsMatch(match_as_string))
                    {
                        c = Lookup.ColorCommment;
                    }
                    else if (groupNode.Success)
                    {
                        c = Lookup.ColorNode;
                    }
                    else if (groupSymbol.Success)
                    {
                        c = Lookup.ColorSymbol;
                    }
                    else if (_findLabelDefExpr.IsMatch(match_as_string))
                    {
                        if (_labelNameExpr.Match(match_as_string).ToString() != "default" ||
                            FileType != UniversalFileType.SourceC && FileType != UniversalFileType.SourceH)
                        {
                            c = Lookup.ColorLabelDef;
                        }
                    }

                    // A non-comment match that already has its colour and lies past
                    // _textDirtyTriggerOffset ends the scan, with no rescan and no tail reset.
                    // isComment is set for comments and for any match that was recoloured, so only
                    // an unchanged non-comment match can end the scan at the check below.
                    bool isComment = false;
                    // Add colors for keywords and comments.
                    rtb.Select(start, length);
                    if (rtb.SelectionColor == c)
                    {
                        if (c != Lookup.ColorCommment && startOfLastPartialLine > _textDirtyTriggerOffset)
                        {
                            restoreLabelColors = false;
                            fullscan = false;
                            break;
                        }
                        if (c == Lookup.ColorCommment)
                            isComment = true;
                    }
                    else
                    {
                        rtb.SelectionColor = c;
                        isComment = true;
                    }

                    // Past _textDirtyEndOffset, an unchanged non-comment match also ends the scan
                    // and skips the tail reset.
                    if (startOfLastPartialLine > _textDirtyEndOffset && !isComment)
                    {
                        restoreLabelColors = false;
                        break;
                    }

                    // Leaves the foreach so the outer loop calls Matches again from the new
                    // offset, honouring the adjusted match boundary.
                    if (fullscan)
                    {
                        _textDirtyOffset = startOfLastPartialLine;
                        break;
                    }
                }
            }

            // set default text colors beyond keywords and comments
            if (_textDirty == false & restoreLabelColors)
            {
                // Runs only when _textDirty is false and the scan reached the last match.
                // Everything after that match is reset to default text, and every label use after
                // it is recoloured.
                rtb.Select(startOfLastPartialLine, rtb.Text.Length - startOfLastPartialLine);
                rtb.SelectionColor = Lookup.ColorDefaultText;
                // Not probably efficient way to restore entire labal color, but since only 
                //   a short amount of makes it into here, its OK.
                if (_labelListExpr != null)
                {
                    foreach (Match m1 in _labelListExpr.Matches(rtb.Text, startOfLastPartialLine))
                    {
                        rtb.Select(m1.Index, m1.Length);
                        rtb.SelectionColor = Lookup.ColorLabelUse;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Recolours synchronously on the UI thread with the preprocessor. It is skipped when
        /// nothing is dirty, when the mixed assembly view is on, or when there is no syntax regex.
        /// Each counter raised and each painting state pushed here is undone at the end in reverse
        /// order.
        /// </summary>
        public void SyntaxHighlightBlocking()
        {
            if (_textDirty == false)
                return;
            if (_mixedAssembly.IsEnabled)
                return;
            if (_outerExpr == null)
                return;

            _keyDownCount++;
            PushSuspendPainting();

            _disableChangeIsDirtyCnt++;

            // in blocking mode, just clear the dirty flag
            _textDirty = false;

            // Read before the box is disabled so focus is given back only when this page is
            // showing.
            bool isTabPageInView = InThisPage;

            // save selection before color modifications
            int start = _richTextBox.SelectionStart;
            // Colouring moves the selection, so the caret position and selection length are saved
            // here and put back afterwards.
            int length = _richTextBox.SelectionLength;

            StopRepaint();
            _richTextBox.Enabled = false;

            // Throws FileNotFoundException when the preprocessor executable is missing.
            ProcessStartInfo cppPsi = CreateCPPProcessInfo();
            SyntaxHighlighting(_richTextBox, cppPsi);

            // restore selection
            _richTextBox.SelectionStart = start;
            _richTextBox.SelectionLength = length;

            _richTextBox.Enabled = true;
            StartRepaint();

            if (isTabPageInView)
                _richTextBox.Focus();

            _disableChangeIsDirtyCnt--;

            PopSuspendPainting();
        }

        /// <summary>
        /// Runs on the background thread using that thread's own RichTextBox. It loads the RTF
        /// snapshot taken by SetupSyntaxHighlightThread, rebuilds the label list into
        /// _labelsThreadSafe and colours the text. Only on success is the coloured RTF stored in
        /// _rtbOutStr for MergeSyntaxUpdates.
        /// </summary>
        private bool SyntaxHighlightThreadHelper(ProcessStartInfo cppPsi, RichTextBox rtb)
        {
            if (_textDirty == false)
                return false;
            if (_mixedAssembly.IsEnabled)
                return false;
            if (_outerExpr == null)
                return false;
            // Line-based colouring relies on line indices matching text lines, and word wrap would
            // make GetLineFromCharIndex count display lines instead.
            rtb.WordWrap = false;
            rtb.Rtf = _rtbInStr;
            RestoreTextAfterRtf(rtb, _textInStr);

            if (IsThreadStop())
                return false;

            // Fills _labelsThreadSafe rather than _labels so the UI thread's list is not changed
            // while in use; MergeSyntaxUpdates copies it over.
            FindAllLabelDefinitions(rtb.Text, ref _labelsThreadSafe);

            if (IsThreadStop())
                return false;

            bool success = SyntaxHighlighting(rtb, cppPsi);
            if (success)
            {
                _rtbOutStr = rtb.Rtf;
            }

            return success;
        }

        /// <summary>
        /// Body of the single shared background thread. It waits on the event, then drains the work
        /// list from the front, running each file's job under _syntaxHighlightCriticalSection.
        /// MergeSyntaxUpdates is posted to the form with BeginInvoke so results are applied on the
        /// UI thread. One RichTextBox is reused for every job and disposed when the loop ends.
        /// </summary>
        private static void SyntaxHighlightCommonThread()
        {
            MasterLog.Delta(LogType.SyntaxThread, "START SyntaxHighlightThread();");

            // Alloc working thread data variables.
            using (RichTextBox rtb = new RichTextBox())
            {
                for (; ; )
                {
                    // A timeout only goes round again; the shutdown flag is checked only after the
                    // event is signalled, which StopSyntaxHighlightCommonThread does.
                    if (_syntaxHighlightCommonEvent.WaitOne(100) == false)
                    {
                        // Magic call to keep background thread alive.
                        Application.DoEvents();
                        continue;
                    }

                    if (_syntaxHighlightCommonShutdown)
                        break;

                    EditableFile editableFile;
                    // The drain ends when ThreadSafeGetAndRemoveAt returns null, and files queued
                    // during a job are taken in the same drain.
                    while ((editableFile = _syntaxHighlightWorkList.ThreadSafeGetAndRemoveAt(0)) != null)
                    {
                        if (_syntaxHighlightCommonShutdown)
                            break;

                        MasterLog.Delta(LogType.SyntaxThread, "START SyntaxHighlightJob '" + editableFile.GetFileName().Name + "'");
                        bool success;
                        lock (_syntaxHighlightCriticalSection)
                        {
                            success = editableFile.SyntaxHighlightThreadHelper(editableFile._cppPSI, rtb);
                        }

                        // BeginInvoke does not wait, so the next file starts while the merge waits
                        // in the UI queue. The merge is posted even after a failed job, so that it
                        // can restart highlighting.
                        Function_bool del = editableFile.MergeSyntaxUpdates;
                        TabPageInfo._form.BeginInvoke(del, success);

                        MasterLog.Delta(LogType.SyntaxThread, "END   SyntaxHighlightJob '" + editableFile.GetFileName().Name + "'");
                    }
                }
            }
            MasterLog.Delta(LogType.SyntaxThread, "END   SyntaxHighlightThread();");
        }

        // Sometimes SyntaxHighlightThreadHelper() hilights the whole file after a couple keystrokes.
        //   This is probably because keystrokes have be queued. MergeSyntaxUpdates() redoes the syntax hilight
        //   the correctly.
        private void RestartSyntaxHighlight()
        {
            // Requeues a partial highlight over the saved union of dirty ranges, so edits made
            // during the abandoned run are still covered.
            DoSyntaxHighlightHandler(_textDirtySavedStart, _textDirtySavedEnd, false);
        }

        /// <summary>
        /// Runs on the UI thread after each background job. A failed job, or _keyDownCount above
        /// zero, discards the result and restarts from the saved range unless the mixed assembly
        /// view is on. Otherwise the coloured RTF replaces the editor content while scrolling is
        /// held, the label list is taken over, and the saved range is reset.
        /// </summary>
        private void MergeSyntaxUpdates(bool success)
        {
            MasterLog.Delta(LogType.SyntaxThread, "START MergeSyntaxUpdates();'" + _fileName.Name + "'");

            if (success == false || _keyDownCount > 0)
            {
                _syntaxHighlightThreadActive = false;
                if (!_mixedAssembly.IsEnabled)
                    RestartSyntaxHighlight();
                return;
            }

            TorveZo msw = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
            msw.ResetAndStart();

            _disableChangeIsDirtyCnt++;

            bool isTabPageInView = InThisPage;

            _syntaxMergeCount++;
            PushScreenViewDisableScroll(true);
            _richTextBox.Enabled = false;

            // Any DoSyntaxHighlightHandler call during the job raised _keyDownCount through
            // SetupSyntaxHighlightThread, so reaching this line means the text was not queued
            // again after the snapshot.
            string text = _richTextBox.Text;
            _richTextBox.Rtf = _rtbOutStr;
            RestoreTextAfterRtf(_richTextBox, text);

            _labels = _labelsThreadSafe;

            _richTextBox.Enabled = true;
            PopScreenViewMaybeEnable();
            if (isTabPageInView)
                _richTextBox.Focus();

            // When the change came from a replace in the search dialog, focus goes back to that
            // dialog after the merge.
            if (_changeFromReplace)
            {
                TabPageInfo._form.TextSearchDlg.Focus();
                _changeFromReplace = false;
            }

            _syntaxMergeCount--;
            _disableChangeIsDirtyCnt--;

            // file is done with syntax highlight
            _syntaxHighlightThreadActive = false;

            // Resetting to MAX_CHAR_IN_FILE and 0 lets the Min and Max in DoSyntaxHighlightHandler
            // take the next edit's range alone: an edit at 120..130 then saves exactly 120 and
            // 130.
            _textDirtySavedStart = MAX_CHAR_IN_FILE;
            _textDirtySavedEnd = 0;

            msw.StopAndReport("syntax merge");

            MasterLog.Delta(LogType.SyntaxThread, "END   MergeSyntaxUpdates();'" + _fileName.Name + "'");
        }

        /// <summary>
        /// Puts back the text the box held before its RTF was loaded, should the RTF not carry it
        /// whole: Mono's RTF writer leaves some braces and backslashes of the text unescaped, so
        /// they are lost on reading, and it closes the last line with \par, so each pass adds a
        /// line break at the end. Lost characters are inserted again where they belong and the
        /// surplus at the end is cut off; the colours of the rest stay.
        /// </summary>
        private static void RestoreTextAfterRtf(RichTextBox rtb, string text)
        {
            string loaded = rtb.Text;
            if (loaded == text)
                return;
            int k = 0;
            int pos = 0;
            for (int i = 0; i < text.Length; i++, pos++)
            {
                if (k < loaded.Length && loaded[k] == text[i])
                {
                    k++;
                    continue;
                }
                rtb.Select(pos, 0);
                rtb.SelectedText = text[i].ToString();
            }
            if (rtb.TextLength > pos)
            {
                rtb.Select(pos, rtb.TextLength - pos);
                rtb.SelectedText = "";
            }
        }

        public void SetPendingMixedAsm()
        {
            _pendingMixedAsm = true;
        }

        /// <summary>
        /// Builds one alternation of whole-word label names, so labels a and b give (\ba\b|\bb\b).
        /// An empty list sets _labelListExpr to null, and label-use colouring is then skipped.
        /// </summary>
        private void UpdateLabelRegex(List<string> labels)
        {
            if (labels.Count == 0)
            {
                _labelListExpr = null;
                return;
            }

            string strLabelString = "(";
            bool first = true;
            foreach (string s in labels)
            {
                strLabelString += (first ? "" : "|") + @"\b" + s + @"\b";

                first = false;
            }
            strLabelString += ")";

            _labelListExpr = new Regex(strLabelString, RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Clears the list, then adds the _labelNameExpr part of every _findLabelDefExpr match,
        /// skipping default in C and header files and keeping duplicates. Finally it rebuilds
        /// _labelListExpr. Without a definition regex, the list stays empty and _labelListExpr is
        /// unchanged.
        /// </summary>
        public void FindAllLabelDefinitions(string text, ref List<string> labels)
        {
            UniversalFileType fileType = FileType;

            // Find all label definitions.
            labels.Clear();
            if (_findLabelDefExpr != null)
            {
                foreach (Match m in _findLabelDefExpr.Matches(text))
                {
                    Match m2 = _labelNameExpr.Match(m.ToString());
                    if (m2.ToString() == "default" && (fileType == UniversalFileType.SourceC ||
                                                       fileType == UniversalFileType.SourceH))
                    {
                        // Ignore label named "default" in C files
                    }
                    else
                    {
                        labels.Add(m2.ToString());
                    }
                }
                UpdateLabelRegex(labels);
            }
        }

        /// <summary>
        /// Marks the whole text dirty. The blocking form sets the end and trigger offsets to
        /// MAX_CHAR_IN_FILE so the scan never stops early, disables the first-pass widening and
        /// colours at once. The other form queues a full background pass that includes the
        /// preprocessor.
        /// </summary>
        public void SetSyntaxHighlightDirtyAll(bool blocking)
        {
            if (_syntaxHighlightCommonShutdown)
                return;
            if (_outerExpr == null)
                return;

            if (blocking)
            {
                FindAllLabelDefinitions(_richTextBox.Text, ref _labels);

                _textDirty = true;
                _textDirtyOffset = 0;
                _textDirtyStartOffset = 0;
                _textDirtyEndOffset = MAX_CHAR_IN_FILE;
                _textDirtyTriggerOffset = MAX_CHAR_IN_FILE;
                _textDirtyFirstPass = false;

                SyntaxHighlightBlocking();
            }
            else
            {
                DoSyntaxHighlightHandler(0, 0, true);
            }
        }

        /// <summary>
        /// Turns an edit range into the offsets the regex pass uses, then queues the background
        /// job. A full override covers the whole text and always runs the preprocessor. Otherwise
        /// the range is merged with earlier unfinished ones, and the end argument becomes the
        /// trigger offset beyond which unchanged colours end the scan.
        /// </summary>
        public void DoSyntaxHighlightHandler(int start, int end, bool overrideAll)
        {
            if (_syntaxHighlightCommonShutdown)
                return;
            if (_outerExpr == null)
                return;

            // Only a change to richtext box can set _textDirty.
            _textDirty = true;

            bool enableCpp = false;

            if (overrideAll)
            {
                _textDirtyFirstPass = false;
                _textDirtySavedStart = _textDirtyOffset = _textDirtyStartOffset = 0;
                _textDirtySavedEnd = _textDirtyTriggerOffset = _textDirtyEndOffset = _richTextBox.Text.Length;
                enableCpp = true;
            }
            else
            {
                _textDirtyFirstPass = true;

                // Merging with the saved bounds keeps edits from an aborted run covered: an
                // earlier 100..110 and a new 300..305 become 100..305.
                start = Math.Min(start, _textDirtySavedStart);
                end = Math.Max(end, _textDirtySavedEnd);

                _textDirtySavedStart = start;
                _textDirtySavedEnd = end;

                _textDirtyTriggerOffset = end;

                // Whole Lines that are changed get colored in 1st pass.
                int firstLine = _richTextBox.GetLineFromCharIndex(start);
                int lastLine = firstLine + 2;

                _textDirtyOffset = _textDirtyStartOffset = Math.Max(0, _richTextBox.GetFirstCharIndexFromLine(Math.Max(0, firstLine - 1)) -
                                                                       1);

                try
                {
                    // Past the last line this gives -1. That value and any exception both become
                    // MAX_CHAR_IN_FILE, so the scan may run to the end of the text.
                    _textDirtyEndOffset = _richTextBox.GetFirstCharIndexFromLine(lastLine);
                }
                catch
                {
                    _textDirtyEndOffset = -1;
                }
                // Handle last lines in file.
                if (_textDirtyEndOffset < 0)
                {
                    _textDirtyEndOffset = MAX_CHAR_IN_FILE;
                }

                // Run CPP if section being edited is large or contains a pre-processor token.
                if (_textDirtyEndOffset - _textDirtyOffset > 500)
                {
                    enableCpp = true;
                }
                else if ((_textDirtyEndOffset - _textDirtyOffset) > 0)
                {
                    if (_richTextBox.Text.Substring(_textDirtyOffset, _textDirtyEndOffset - _textDirtyOffset).Contains("#"))
                        enableCpp = true;
                }
            }

            SetupSyntaxHighlightThread(enableCpp);
        }

        /// <summary>
        /// Queues this file for the shared thread. If this file's job is still active, the method
        /// only sets the stop flag and raises _keyDownCount, so the running job aborts and
        /// MergeSyntaxUpdates restarts it. Otherwise the RTF snapshot and the preprocessor start
        /// info are prepared here on the UI thread before the background thread reads them.
        /// </summary>
        private void SetupSyntaxHighlightThread(bool enableCpp)
        {
            if (_syntaxHighlightCommonShutdown)
                return;

            // Set before the active check so that a running job stops at its next IsThreadStop
            // poll.
            _syntaxHighlightThreadStop = true;

            if (_syntaxHighlightThreadActive)
            {
                // Start another thread after this thread stops.
                _keyDownCount++;
                return;
            }
            _syntaxHighlightThreadStop = false;

            _keyDownCount = 0;

            _rtbInStr = _richTextBox.Rtf;
            _textInStr = _richTextBox.Text;

            if (enableCpp)
                _cppPSI = CreateCPPProcessInfo();
            else
                _cppPSI = null;

            _syntaxHighlightThreadActive = true;
            // ThreadSafeAddIfUnique keeps one queue entry per file, and Set wakes the thread.
            _syntaxHighlightWorkList.ThreadSafeAddIfUnique(this);
            _syntaxHighlightCommonEvent.Set();
        }

        /// <summary>
        /// Makes IsThreadStop true, so the current job returns false at its next check.
        /// </summary>
        public void StopSyntaxHighlight()
        {
            _syntaxHighlightThreadStop = true;
        }

        /// <summary>
        /// Must run before any job is queued, since only this thread takes work from the list.
        /// </summary>
        public static void StartSyntaxHighlightCommonThread()
        {
            MasterLog.Delta(LogType.SyntaxThread, "START StartSyntaxHighlightCommonThread();");
            _syntaxHighlightCommonThread = AshUtil.CreateNewThread(SyntaxHighlightCommonThread, "Syntax Highlight Thread");
            MasterLog.Delta(LogType.SyntaxThread, "END   StartSyntaxHighlightCommonThread();");
        }

        /// <summary>
        /// Sets the shutdown flag first so new requests are ignored, then stops every open file's
        /// job, wakes the thread and blocks until it exits. The 60 ms poll in the preprocessor wait
        /// lets a running job end soon after its stop flag is set.
        /// </summary>
        public static void StopSyntaxHighlightCommonThread()
        {
            MasterLog.Delta(LogType.SyntaxThread, "START StopSyntaxHighlightCommonThread();");
            _syntaxHighlightCommonShutdown = true;

            // Stop threads ASAP, since 1 thread has to exit before another one can start.
            foreach (TabPageInfo t in TabPageMgr._tabPageInfoList)
            {
                EditableFile e = t as EditableFile;
                if (e != null)
                {
                    e.StopSyntaxHighlight();
                }
            }

            _syntaxHighlightCommonEvent.Set();
            _syntaxHighlightCommonThread.Join();
            MasterLog.Delta(LogType.SyntaxThread, "END   StopSyntaxHighlightCommonThread();");
        }

        public int UniqueFileIndex
        {
            get { return _uniqueFileIndex; }
        }

        public bool MixedAssemblyView
        {
            get { return _mixedAssembly.IsEnabled; }
        }

        public MixedAssembly MixedAssembly
        {
            get { return _mixedAssembly; }
        }

        /// <summary>
        /// Applies a timer marker to the view line holding the caret.
        /// </summary>
        public void ChangeTimerLineInfo(LineInfo.Type type, int timerNum)
        {
            int selectionStart = _richTextBox.SelectionStart;
            int viewLineNum = _richTextBox.GetLineFromCharIndex(selectionStart);
            ChangeLineInfo(type, viewLineNum, timerNum, -1, false);
        }

        /// <summary>
        /// Adds a search marker at the file line and assembly offset for the view line, carrying
        /// the match selection. It is always added and never toggled, unlike in AddOneFileLineInfo.
        /// </summary>
        public void AddSearchLineInfo(int viewLineNum, int selOffset, int selLength)
        {
            LineInfo.Type type = LineInfo.Type.Search;

            int fileLineNum;
            int asmOffset;
            this.MixedAssembly.GetFileAndOffsetLineFromViewLine(viewLineNum, out fileLineNum, out asmOffset);

            int timerNum = -1;
            LineInfo lineInfo = new LineInfo(-1, _uniqueFileIndex, type, fileLineNum, asmOffset, timerNum, true, _tabPage, _toolTip);

            lineInfo.SetSelection(selOffset, selLength);

            LineInfoMgr.Add(lineInfo);
        }

        /// <summary>
        /// Converts a view line into a file line and assembly offset, then adds or toggles a marker
        /// of the given type. Script and source breakpoints go straight to LineInfoMgr, are saved
        /// and reinserted into the DLL only when code is not being edited, and return early. A
        /// negative file line adds nothing and plays the system beep.
        /// </summary>
        public void ChangeLineInfo(LineInfo.Type type, int viewLineNum, int timerNum, int targetIndex, bool isSelectLineStart)
        {
            if (isSelectLineStart && viewLineNum >= 0)
            {
                int selectionStart = _richTextBox.GetFirstCharIndexFromLine(viewLineNum);
                if (selectionStart >= 0)
                {
                    _richTextBox.Select(selectionStart, 0);
                }
            }

            int offsetLine = -1;
            int fileLineNum = _mixedAssembly.GetFileLineFromViewLine(viewLineNum);
            if (_mixedAssembly != null && _mixedAssembly.IsEnabled)
            {
                int mixedAsmLine = viewLineNum;
                int nSource = _mixedAssembly.FindNearestSourceLineWithAssembly(mixedAsmLine);
                if (_mixedAssembly.IsMixedAsmLineAssembly(mixedAsmLine))
                {
                    offsetLine = mixedAsmLine - nSource - 1;
                    AshUtil.MinMaxInt(0, offsetLine, 200);
                }
            }

            bool isBkpntOrTimerType = LineInfo.IsBkpntType(type) || LineInfo.IsTimerType(type);
            if (Type == TabPageMgr.TabType.Vector && isBkpntOrTimerType)
            {
                viewLineNum = -1;
            }
            else
            {
                // BkpntScript is fileLineNum independant, so BPs can be set in Vect,start.c files or any other script
                if (type == LineInfo.Type.BkpntScript || type == LineInfo.Type.BkpntSource)
                {
                    LineInfo lineInfo = new LineInfo(targetIndex, _uniqueFileIndex, type, fileLineNum, offsetLine, timerNum, true, _tabPage, _toolTip);
                    bool save = !RunMgr.IsEditingCode;
                    LineInfoMgr.AddOneLineInfo(lineInfo, save, true);
                    RefreshAll();
                    if (!RunMgr.IsEditingCode)
                        LineInfoMgr.ReInsertAllLineInfoIntoDll();
                    return;
                }
                else if (type == LineInfo.Type.BkpntSource || type == LineInfo.Type.PC)
                {
                    int viewLineNum1 = viewLineNum;
                    if (_mixedAssembly != null && _mixedAssembly.IsEnabled)
                    {
                        int mixedAsmLine = viewLineNum1;
                        int nSource = _mixedAssembly.FindNearestSourceLineWithAssembly(mixedAsmLine);
                        if (_mixedAssembly.IsMixedAsmLineAssembly(mixedAsmLine))
                        {
                            offsetLine = mixedAsmLine - nSource - 1;
                            AshUtil.MinMaxInt(0, offsetLine, 200);
                        }

                        fileLineNum = _mixedAssembly.GetFileLineFromMixedAsmLine(viewLineNum);
                    }
                    else if (_mixedAssembly != null && RunMgr.IsEditingCode == false)
                    {
                        // Outside the mixed view, and while code is not being edited, the file
                        // line snaps to the nearest source line that has assembly.
                        fileLineNum = _mixedAssembly.FindNearestSourceLineWithAssembly(viewLineNum1);
                    }
                }
                else if (type == LineInfo.Type.Bookmark)
                {
                    // a. bookmark only meaningful in context of single file - sort of a user maintained comment - treat as plain file source
                    // b. ignore assembly line position
                    offsetLine = -1;
                }
                else if (LineInfo.IsTimerType(type))
                {
                    // Timers need to stick to asm line to indicate the math was being executed at the time of sampling
                    _mixedAssembly.FindNearestAssemblyLine(ref viewLineNum, ref offsetLine);
                    // FindNearestAssemblyLine adjusts the view line and offset by reference, and
                    // the adjusted view line is then used as the file line.
                    fileLineNum = viewLineNum;
                }
            }

            if (fileLineNum >= 0)
            {
                AddOneFileLineInfo(type, fileLineNum, offsetLine, timerNum, targetIndex);
            }
            else
            {
                // No marker is added for a negative file line; the beep is the only feedback.
                System.Media.SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Adds a marker, or for breakpoint and bookmark types removes the one of that type already
        /// on the file line, then recolours and refreshes. _isPcAddedLast records whether a PC or a
        /// Context marker came last, which GetPriorityLineColor uses to break ties.
        /// </summary>
        private void AddOneFileLineInfo(LineInfo.Type type, int fileLineNum, int asmOffset, int timerNum, int targetIndex)
        {
            if (type == LineInfo.Type.PC)
                _isPcAddedLast = true;
            if (type == LineInfo.Type.Context)
                _isPcAddedLast = false;

            int viewLineNum = fileLineNum;
            if (_mixedAssembly != null && _mixedAssembly.IsEnabled)
                viewLineNum = _mixedAssembly.GetViewLineFromFileLine(fileLineNum, asmOffset);

            // Handle timer1start/timer1stop, timer2start/... case where only one can exist for file line and viewLineNum
            if (type == LineInfo.Type.TimerStart || type == LineInfo.Type.TimerStop)
            {
                // Each timer number keeps a single start and a single stop marker, so earlier ones
                // of this type are removed before the new one is added.
                LineInfoMgr.RemoveAllLineInfo(type, timerNum);
            }

            bool isBkptOrBookmarkType = LineInfo.IsBkpntType(type) || type == LineInfo.Type.Bookmark;
            bool breakpointToggledOff = false;
            if (isBkptOrBookmarkType && LineInfoMgr.IsTypeAtFileLine(_uniqueFileIndex, type, timerNum, fileLineNum))
                breakpointToggledOff = true;

            // Remove all from set
            if (breakpointToggledOff)
            {
                LineInfoMgr.RemoveFileLineInfo(_uniqueFileIndex, type, fileLineNum);
                // In the mixed view one file line spans several view lines, so every consecutive
                // view line that maps back to it is recoloured.
                if (_mixedAssembly.IsEnabled)
                {
                    int viewLine = _mixedAssembly.GetMixedAsmLineFromFileLineAndAsmOffset(fileLineNum, -1);
                    while (_mixedAssembly.GetFileLineFromViewLine(viewLine) == fileLineNum)
                    {
                        // This does NOT call ReDrawSingleViewLine because breakpoints have all been removed from list
                        // This draws the same color background as if there was no breakpoint.
                        ColorOneViewLine(viewLine);
                        viewLine++;
                    }
                }
                else
                {
                    // This does NOT call ReDrawSingleViewLine because breakpoints have all been removed from list
                    // This draws the same color background as if there was no breakpoint.
                    ColorOneViewLine(fileLineNum);
                }
            }
            if (!breakpointToggledOff)
            {
                LineInfoMgr.Add(new LineInfo(targetIndex, _uniqueFileIndex, type, fileLineNum, asmOffset, timerNum, true, _tabPage, _toolTip));
            }

            // The marker's own view line is recoloured after the list changed, so the colour shows
            // the new state whether the marker was added or removed.
            ColorOneViewLine(viewLineNum);

            RefreshAll();
        }

        private void FixupLineInfo()
        {
            // Re-registers the file and swaps each of its LineInfo entries for a copy bound to the
            // returned file number and this tab's page and tooltip. Hit counts, condition and
            // action are copied across. Each distinct view line is then recoloured once, with
            // tmpList removing repeats.
            int fileNumber = LineInfoMgr.RegisterFile(_fileName);
            List<int> tmpList = new List<int>();

            // For each offset
            foreach (LineInfo li in LineInfoMgr.Get(fileNumber))
            {
                int targetIndex = li.TargetIndex;
                LineInfo.Type type = li.LineType;
                int fileLineNum = li.FileLine;
                int asmOffset = li.AsmOffset;
                int timerNum = li.TimerNum;
                LineInfo lineInfoNew =
                    new LineInfo(targetIndex, fileNumber, type, fileLineNum, asmOffset, timerNum, li.IsActive, _tabPage, _toolTip);
                lineInfoNew.HitCountCurrent = li.HitCountCurrent;
                lineInfoNew.HitCountLimit = li.HitCountLimit;
                lineInfoNew.HitCountTrigger = li.HitCountTrigger;
                lineInfoNew.BkpntConditional = li.BkpntConditional;
                lineInfoNew.BkpntAction = li.BkpntAction;

                LineInfoMgr.Exchange(li, lineInfoNew);

                int viewLineNum = lineInfoNew.GetViewLineNum(_mixedAssembly);
                if (tmpList.IndexOf(viewLineNum) < 0)
                    tmpList.Add(viewLineNum);
            }

            foreach (int viewLnNum in tmpList)
            {
                ColorOneViewLine(viewLnNum);
            }
        }

        /// <summary>
        /// Picks the marker with the highest ColorPriority on the view line. A tie goes to the PC
        /// marker when a PC was added last, or to the Context marker otherwise, and any other tie
        /// keeps the first found. With no marker, the editor's back colour is returned. Every
        /// LineInfo is scanned, so the cost grows with the total number of markers.
        /// </summary>
        private Color GetPriorityLineColor(int viewLineNum)
        {
            LineInfo primary = null;
            foreach (LineInfo li in GetLineInfoArray())
            {
                if (li.GetViewLineNum(this.MixedAssembly) == viewLineNum)
                {
                    if (primary == null)
                    {
                        primary = li;
                    }
                    else if (primary.ColorPriority < li.ColorPriority)
                    {
                        primary = li;
                    }
                    else if (primary.ColorPriority == li.ColorPriority)
                    {
                        if (_isPcAddedLast && li.IsPc)
                            primary = li;
                        else if (!_isPcAddedLast && li.IsContext)
                            primary = li;
                        // else no change to primary just because context and PC have the same priority
                    }
                }
            }

            if (primary != null)
                return primary.GetLineColor();
            return _richTextBox.BackColor;
        }

        /// <summary>
        /// Chooses two markers for the sidebar: a higher SidebarPriority pushes the primary down to
        /// secondary, and the first lower or equal one fills an empty secondary. Priorities 2, 5, 3
        /// in that order give primary 5 and secondary 2, since 3 arrives after the secondary is
        /// already set.
        /// </summary>
        private void GetPrioritySidebars(int lineNum, out LineInfo primary, out LineInfo secondary)
        {
            primary = secondary = null;
            foreach (LineInfo li in GetLineInfoArray())
            {
                if (li.GetViewLineNum(this.MixedAssembly) == lineNum)
                {
                    if (primary == null || primary.SidebarPriority < li.SidebarPriority)
                    {
                        secondary = primary;
                        primary = li;
                    }
                    else if (secondary == null)
                    {
                        secondary = li;
                    }
                }
            }
        }
    }
}

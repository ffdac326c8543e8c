/*
 * Shows build and tool output in one shared text box that behaves as read-only, and turns any line
 * matching one of a list of message patterns into a jump to the named file and line. Text arrives
 * through the static OutputLines, also published through the static delegate; it drops blank
 * lines, appends the rest and scrolls to the end. Clicks, the Up/Down/Home/End keys and the main
 * form's first/previous/next/last menu items all end in DoClick or GotoMsgLine. These pass one
 * line to ParseStringPopIfValid, which runs the static ParseString and asks TabPageMgr to open the
 * file, highlighted in a colour chosen by severity. The box and delegate are static, so every
 * instance and every static method works on the box given to the most recent constructor, and
 * Close must remove exactly the menu subscriptions the constructor added. A self-test runs
 * ParseString over sample lines, and TranslateDfiToSmFileNameAndLineNum reuses the same parser to
 * rewrite lines into a layout that the parser itself accepts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DevTool
{
  /// <summary>
  /// A tab page holding the output text box; _tabPage and _form come from TabPageInfo and are used
  /// throughout for window placement and for the menu items.
  /// </summary>
  internal class OutputWindow : TabPageInfo
  {
    /// <summary>
    /// Static, so the last constructor call decides which box every instance and every static
    /// method (Clear, OutputLines, StaticSelect) works on. It is null until an OutputWindow has
    /// been constructed, and static calls made before then end in their catch blocks.
    /// </summary>
    private static TextBox   _textBox;
    /// <summary>
    /// Set to OutputLines by the constructor, so other code can send text without holding an
    /// instance; it is null before the first construction.
    /// </summary>
    public static OutputWindow.OutputLinesHandlerDelegate _outputLinesHandlerDelegate;
    /// <summary>
    /// Key-down counter that only feeds the debug text written by Control_KeyDown.
    /// </summary>
    private        int              cnt;

    /// <summary>
    /// Returns the shared static box, so every instance reports the same control.
    /// </summary>
    public TextBox   TextBox { get { return OutputWindow._textBox; } }
    
    //-----------------------------------------------------------------------------
    public OutputWindow (TabPage tabPage, TextBox textBox, TabControl defaultTabControl) : base(tabPage, TabPageMgr.TabType.Output, defaultTabControl)
    {
       // _tabPage already initialized by base constructor
       OutputWindow._textBox = textBox;
       // DoubleClick selects the word under the mouse, while a plain Click with nothing selected
       // opens the message on the caret's line.
       OutputWindow._textBox.DoubleClick += OutputTextBox_DoubleClick;
       OutputWindow._textBox.Click       += OutputTextBox_Click;
       // KeyDown handles the navigation keys and blocks Delete and Shift+Insert; KeyPress then
       // swallows typed characters. Together they keep the box effectively read-only.
       OutputWindow._textBox.KeyDown     += Control_KeyDown;
       OutputWindow._textBox.KeyPress    += OutputTextBox_KeyPress;
       // Starts with the global font; ChangeFont reapplies it when that font changes.
       OutputWindow._textBox.Font        = MainForm.GlobalFont;

       // All eight first/previous/next/last items, on the edit menu and the popup menu, share one
       // handler that tells them apart by sender. Close removes these same subscriptions, so any
       // item added here must also be removed there.
       TabPageInfo._form.appMenuEditGotoErrorFirst.    Click += GotoErrorOrWarning;
       TabPageInfo._form.firstErrorPopupMenuItem.      Click += GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditGotoErrorPrevious. Click += GotoErrorOrWarning;
       TabPageInfo._form.previousErrorPopupMenuItem.   Click += GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditGotoErrorNext.     Click += GotoErrorOrWarning;
       TabPageInfo._form.nextErrorPopupMenuItem.       Click += GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditGotoErrorLast.     Click += GotoErrorOrWarning;
       TabPageInfo._form.lastErrorPopupMenuItem.       Click += GotoErrorOrWarning;
       // Both copy items are wired here as well; HandleCopy acts only when this box has focus.
       TabPageInfo._form.appMenuEditCopy1.             Click += HandleCopy;
       TabPageInfo._form.appMenuEditCopy2.             Click += HandleCopy;
       // Publishes the static OutputLines through the static delegate; a later instance overwrites
       // it with the same method.
       OutputWindow._outputLinesHandlerDelegate = OutputLines;
    }

    //-----------------------------------------------------------------------------
    public void DumpToLogFile (FileName logFileName)
    {
       // write the contents of the window to the debug log
       try
       {
          // Writes the whole box text, replacing any existing file. Any failure, such as a bad
          // path or a null box, is swallowed, so dumping never interrupts the caller.
          File.WriteAllText (logFileName.Read(), OutputWindow._textBox.Text);
       }
       catch 
       {
       }
    }

    //-----------------------------------------------------------------------------
    public override void Close ()
    {
       // Mirror of the constructor's subscriptions; leaving one out would keep that menu item
       // calling into this window after it closes.
       TabPageInfo._form.appMenuEditGotoErrorFirst.    Click -= GotoErrorOrWarning;
       TabPageInfo._form.firstErrorPopupMenuItem.      Click -= GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditGotoErrorPrevious. Click -= GotoErrorOrWarning;
       TabPageInfo._form.previousErrorPopupMenuItem.   Click -= GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditGotoErrorNext.     Click -= GotoErrorOrWarning;
       TabPageInfo._form.nextErrorPopupMenuItem.       Click -= GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditGotoErrorLast.     Click -= GotoErrorOrWarning;
       TabPageInfo._form.lastErrorPopupMenuItem.       Click -= GotoErrorOrWarning;
       TabPageInfo._form.appMenuEditCopy1.             Click -= HandleCopy;
       TabPageInfo._form.appMenuEditCopy2.             Click -= HandleCopy;
       Cleanup();
    }

    //-----------------------------------------------------------------------------
    public override void ChangeFont ()
    {
        // Called when the global font changes, so the pane keeps the font it was given at
        // construction.
        OutputWindow._textBox.Font = MainForm.GlobalFont;
    }

    //-----------------------------------------------------------------------------
    public void HandleCopy (Object sender, EventArgs ea)
    {
        // Copy menu clicks reach this handler whichever pane is active.
        try
        {
            // The focus test limits copying to the times when this box holds the keyboard focus,
            // so a copy meant for another pane does not pick up output text.
            if (OutputWindow._textBox.Focused)
            {
               OutputWindow._textBox.Copy();
            }
        }
        catch (Exception ex)
        {
            // Failures are reported to Gasket.Bug with a number that differs at each site in this
            // class, rather than thrown to the menu.
            Gasket.Bug(ex, 1598927636);
        }
    }

    //-----------------------------------------------------------------------------
    public override void Select ()
    {
       try
       {
          // Gives keyboard focus to the shared box.
          OutputWindow._textBox.Select();
       }
       catch (Exception ex)
       {
          Gasket.Bug(ex, 3085954494);
       }
    }

    //-----------------------------------------------------------------------------
    public static void StaticSelect ()
    {
        try
        {
            // Static form of Select for callers without an instance; it works on the same shared
            // box.
            OutputWindow._textBox.Select();
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 2957411388);
        }
    }

    //-----------------------------------------------------------------------------
    private void OutputTextBox_Click (Object sender, EventArgs ea)
    {
        try
        {
            // A click that ends with characters selected was a drag selection, so only a click
            // with an empty selection opens a message line.
            if (OutputWindow._textBox.SelectionLength == 0)
            {
                // DoClick works from the caret position the click has just set, not from the mouse
                // coordinates.
                DoClick();
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 1185417884);
        }
    }

    //-----------------------------------------------------------------------------
    private void OutputTextBox_DoubleClick (Object sender, EventArgs ea)
    {
       // The cursor's screen position is mapped into the tab page's client coordinates, and that
       // point is used as the text box position below.
       Point ptMousePosTextBoxRelative = _tabPage.PointToClient(Cursor.Position);

        try
        {
            // Example: a click on the eighth character of a line that starts at character index
            // 120 gives charIndex 127, lineFirstCharIndex 120 and colIndex 7.
            int  charIndex = OutputWindow._textBox.GetCharIndexFromPosition(ptMousePosTextBoxRelative);
            int  lineIndex = OutputWindow._textBox.GetLineFromCharIndex(charIndex);
            int  lineFirstCharIndex = OutputWindow._textBox.GetFirstCharIndexFromLine(lineIndex);
            int  colIndex  = charIndex - lineFirstCharIndex;

            // Lines is indexed with the line number from the box, so a line out of range throws
            // and lands in the silent catch.
            String  line = OutputWindow._textBox.Lines[lineIndex];
            // Tokens are runs of letters, digits and underscores, so dots, slashes and colons
            // split a path into separate words.
            Regex   re = new Regex(@"[\w]+");

            // Loop through all matches
            foreach (Match match in re.Matches(line))
            {
               // match.Index is a column within the line, the same frame as colIndex.
               int  lineTokenIndex = match.Index;
               int  tokenLen       = match.ToString().Length;
               int  lineTokenEnd   = lineTokenIndex + tokenLen;

               // The token is taken when MinMaxInt returns colIndex unchanged for the bounds
               // lineTokenIndex and lineTokenEnd. In 'error in foo.c' the token 'foo' has bounds 9
               // and 12, and the break means the first token to pass the test wins.
               if (colIndex == AshUtil.MinMaxInt (lineTokenIndex, colIndex, lineTokenEnd))
               {
                  // Found it
                  int  lineIndexSelectBeg = lineFirstCharIndex + lineTokenIndex;
                  // The line-relative start is turned back into an absolute index by adding the
                  // line's first character index.
                  OutputWindow._textBox.Select(lineIndexSelectBeg, tokenLen);
                  break;
               }
            }
        }
        catch
        {
        }
    }

    //-----------------------------------------------------------------------------
    private void DoClick ()
    {
        try
        {
            // An empty box has no line to open.
            if (OutputWindow._textBox.Lines.Length == 0)
            {
                return;
            }

            // className holds the character index where the caret's line starts, and row holds
            // that line's length, so the Select below highlights the whole line.
            int className = OutputWindow._textBox.GetFirstCharIndexOfCurrentLine();
            int line = OutputWindow._textBox.GetLineFromCharIndex(className);
            int row = OutputWindow._textBox.Lines[line].Length;
            String fileLine = OutputWindow._textBox.Lines[line];
         
            // Empty line, go to next line
            if (row <= 0 && (line + 1) < OutputWindow._textBox.Lines.Length)
            {
               // A click on an empty line moves on to the next line's text and length, but the
               // selection start stays at the clicked line's first character. On the last line
               // there is no next line, so the line stays empty and ParseString finds no match for
               // it.
               line++;
               row = OutputWindow._textBox.Lines[line].Length;
               fileLine = OutputWindow._textBox.Lines[line];
            }

            // Highlighting happens whether or not the line turns out to be a message.
            OutputWindow._textBox.Select(className, row);

            // Any line is offered; one that matches no pattern leaves the highlight in place and
            // does nothing else.
            ParseStringPopIfValid(fileLine);
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 2564489550);
        }
    }

    //-----------------------------------------------------------------------------
    private PASSFAIL ParseStringPopIfValid (String str)
    {
       // Declared outside the try so the window-ordering step after it can see which page was
       // opened.
       TabPageInfo tabPageInfo = null;
       // Stays FAIL unless a file was actually handed to TabPageMgr.
       PASSFAIL    retVal = PASSFAIL.FAIL;
        try
        {
            OutputWindow.LineResult  lineResult;
            FileName                 fileName;
            int                      fileLine;
            int                      errorNum;
            String                   errorStr;

            if (ParseString(str, out lineResult, out fileName, out fileLine, out errorNum, out errorStr) == PASSFAIL.PASS)
            {
                // ParseString never returns PASS with Invalid, so this is a guard for the PASS
                // path.
                if (lineResult != OutputWindow.LineResult.Invalid)
                {
                    // A name without a full path, such as 'Add.mcs' or '../Common Source/main.c',
                    // is passed to ProjectFile.RemoveProjectRelative, and its result replaces the
                    // parsed name.
                    if (!fileName.IsFullPathIncluded())
                    {
                        fileName = ProjectFile.RemoveProjectRelative(fileName.Read());
                    }
                    // Errors, warnings and everything else (info) each get their own highlight
                    // colour; for example, 'WARNING ... Angle.c 375:16' is opened with
                    // ColorWarning.
                    Color color = (lineResult == OutputWindow.LineResult.Error ? Lookup.ColorError : lineResult == OutputWindow.LineResult.Warning ? Lookup.ColorWarning : Lookup.ColorInfo);

                    // fileLine is zero-based, or -3 for messages that carry no line number; -1 is
                    // passed as the third argument on every call from here.
                    tabPageInfo = TabPageMgr.PopFileHighlightLine(fileName.Read(), fileLine, -1, color);
                    // PASS marks that a file was handed over, even if the returned page is null.
                    retVal      = PASSFAIL.PASS;
                }
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 2553942537);
        }
        // Window ordering and refocusing happen only after a successful open.
        if (retVal == PASSFAIL.PASS)
        {
           // If the note came up nonfloating, and the output window is floating, bring the main form
           // to the top.
           if (tabPageInfo != null && !tabPageInfo.IsFloating && IsFloating)
           {
              // The popped file is not floating, and the output window is
              MainForm.Form.BringToFront();
           }
           // When this pane floats, the grandparent of its tab page, the container around its tab
           // control, is raised after the main form, so it ends up above the main form.
           if (IsFloating && _tabPage.Parent != null && _tabPage.Parent.Parent != null)
           {
              _tabPage.Parent.Parent.BringToFront();
           }
           // Focus returns to the output box so Up/Down keys keep stepping through messages after
           // a file has opened.
           OutputWindow._textBox.Select();
        }
        // DoClick ignores this result; GotoMsgLine uses it to decide whether to stop searching.
        return retVal;
    }

    //-----------------------------------------------------------------------------
    private static PASSFAIL ParseString (String str, out LineResult lineResult, out FileName fileName, out int fileLine, out int errorNum, out String errorStr)
    {
        // Defaults returned when nothing matches: Invalid, an empty FileName, line -1, errorNum 2
        // and an empty message.
        lineResult = OutputWindow.LineResult.Invalid;
        fileName = new FileName();
        fileLine = -1;
        // 2 is also the number given below to errors and warnings that carry no number of their
        // own.
        errorNum = 2;
        errorStr = "";

        try
        {
            // ERROR is tried before 'ERROR on WARNING' at the same position, so the long form is
            // used only when the rest fails after the short one. In 'CC ERROR on WARNING [933]'
            // the short form leaves ' on WARNING' before the '[', the long form then succeeds, and
            // it still fills the error group, giving an Error result.
            String sev = @"((?<error>ERROR)|(?<warning>WARNING)|(?<info>INFO)|(?<error>ERROR on WARNING))";
            // An optional drive letter or '\\host' prefix, then letters, digits, slashes,
            // backslashes, parentheses, hyphen, underscore, dot and space. Colons, commas, quotes
            // and brackets end a name, which lets ':line', ',' and '"' delimit it in the patterns
            // below; because spaces are allowed, a name can carry trailing blanks that are trimmed
            // later.
            String file = @"(?<file>(([a-zA-Z]:)|(\\\\[a-zA-Z]*))?[a-zA-Z0-9/\\\(\)\-_. ]+)";

            // Kinds of files announced by "Creating ... file:" messages
            String createdFiles  = "map|lst|Init Data|Defines|Auto-Struct|analyses|SCM array";
            // Both lists become alternatives of the info group in creatingFile, so the kind of
            // file named after 'Creating' is what marks such a line as Info.
            String createdImages = "Ciphered Bin|Ciphered Hex|Bin|Hex|Legacy Asm|C Code RAM|H Code RAM|H Data RAM|C Data RAM";

            // any file
            String anyFile = @file + ":(?<line>[0-9]+):(?<column>[0-9]+):\\s*" + sev;

            // Severity, file, line:column
            // "ERROR   C:\Mtdt\Uploads/Entry On Output Pin\HiLo.c 20:6:ILLEGAL OR UNDEFINED ARGUMENT asdf"
            String asm816File = sev + "\\s+" + file + "\\s+(?<line>[0-9]+):[0-9]+";

            // "ASSEMBLER ERROR (0013) : C:\Mtdt\TestsHigh\Mc33816\DcDcConverter\DcDcConverterDemo.psc LINE 24"
            String aspError = "ASSEMBLER\\s+" + sev + "\\s+\\((?<errorNum>[0-9]+)\\)\\s+:\\s" + file + "LINE\\s*(?<line>[0-9]+)";

            // "LINK ERROR [41720] line 7, file ..\..\StateMachine\Uart.c: Duplicate Entry, also a duplicate class?"
            String cppError = "LINK\\s+" + sev + "\\s+\\[(?<errorNum>[0-9]+)\\]\\s+line\\s+(?<line>[0-9]+),\\s+file\\s+" + file + ":";

            // "LINK ERROR [13774] file "TimeSlotTransition.sta" line 58:  Cannot resolve reference TimeSlotTransition::RdMerAndAluWrErtBTest"
            String asmError = "LINK\\s" + sev + "\\s+\\[(?<errorNum>[0-9]+)\\]\\s+file\\s+\"" + file + "\"\\s+line\\s+(?<line>[0-9]+)";

            // Tool messages with a quoted file name
            // "CC ERROR [311] file "SampleLegacy.c" line 7"
            String asmLinkerError = "\\s*(AsmGtm|Asm816|Mc33816Asm|CC|CPP|SMC_SOURCE|PRE_BAT|POST_BAT)\\s+" + sev + "\\s+\\[(?<errorNum>[0-9]+)\\]\\s+file\\s+\"" + file + "\"+\\s+line+\\s+(?<line>[0-9]+)";

            // fileName first
            // "FILE SampleAsmBelreZa.sta,   LINE 74,   ERROR 20001"
            String mcTpsFile = "\\s*FILE\\s+" + file + ",\\s+LINE\\s+(?<line>[0-9]+),\\s+" + sev + "\\s+(?<errorNum>[0-9]+)";
            
            // "Uart_PARITY_BIT.sta:15: error: [20002] :  Some Error Message"
            String compilerCpp = file + ":(?<line>[0-9]+):\\s+" + sev + "\\s*:\\s*\\[(?<errorNum>[0-9]+)\\]";

            // "uart_BIT_ERROR.sta(3) : ASM ERROR [20003] : Some Error Message"
            String assemblerMc = file + "\\((?<line>[0-9]+)\\)\\s+:\\s+ASM\\s+" + sev + "\\s*\\[(?<errorNum>[0-9]+)\\]";

            // SCRIPT ERROR "C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\SimplePPATest.ETpuCommand" line 7: Bad text encountered,  TOOL_DEV_TOOL
            // VECTOR ERROR "C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\Example.Vector" line 14: An unrecognized test vector command has been encountered.
            String generalFileHeader = "\\s*(PARSE|SCRIPT|VECTOR|SMC)\\s+" + sev + "\\s+\"" + file + "\"\\s+line\\s+(?<line>[0-9]+):";

            // "   CC   Success : SetPinHi.c -> SetPinHi.eao"
            String ccSuccess = "(?<info>CC)\\s+(?<line>Success)\\s+:\\s" + file + "\\s->";

            // "Creating map file:        "SetPinHi.map""
            String creatingFile = "(?<line>Creating)\\s+(?<info>(" + createdImages + "|" + createdFiles + "))\\s+(file|files)\\:\\s*\"" + file + "\"";

            // No severity given, treated as an error
            // "../Common Source/main.c:12: numeric constant contains digits beyond the radix"
            String smcWarning = file + ":(?<line>[0-9]+)(?<error>:) ";

            // "ERROR Add.mcs:109> Found undefined symbol 'CY' in argument 2."
            String generalFileLine = sev + "\\s+" + file + ":(?<line>[0-9]+)";

            // Build up array of regular expressions that can navigate us to places.
            String[]  narray = new String[]
            {

                @"(?<ignore>Reset)\s+at\s+[0-9]+:[0-9]+:[0-9]+\.[0-9]+",           // "Reset at 6:06:37.31"
                @"(?<ignore>Reset)\s+all\s+targets\s+at\s+[0-9]+:[0-9]+:[0-9]+\.[0-9]+", // "Reset all targets at 6:39:42.93"
                @"(?<ignore>Starting Build)",                                       // "Starting Build All on 2016-Dec-27 at 6:45:40 ..."
                @"(?<ignore>Starting Make)",                                        // "Starting Make on 2016-Dec-27 at 17:33:48 ..."

                // "../../src/mcs00/InputDetect.c:9:1: error: unknown type name 'sint24'"
                anyFile,

                // None found in file '..\DemoMc33816DirectInjection\DirectInjection.psc' ...
                @"(?<info>None) (?<line>found) in file '" + file,

                asm816File,

                aspError,

                cppError,

                asmError,

                asmLinkerError,

                mcTpsFile,

                compilerCpp,

                assemblerMc,

                generalFileHeader,

                ccSuccess,

                creatingFile,

                generalFileLine,

                smcWarning,
            };

            // Loop through all regular expressions until one hits
            foreach (String at in narray)
            {
                // Patterns are built for each call, tried in array order and matched
                // case-insensitively, so lowercase 'error' satisfies sev. The first pattern with
                // exactly one qualifying match decides the result, so the specific patterns must
                // stay ahead of the loose generalFileLine and smcWarning.
                Regex r = new Regex (at, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                Match temp;
                MatchCollection mc = r.Matches(str);
                // A pattern matching zero times or more than once is skipped; for example,
                // smcWarning on a line holding two 'name:number: ' parts moves on to the next
                // pattern rather than picking one.
                if (mc.Count == 1)
                {
                    temp = mc[0];
                }
                else
                {
                    continue;
                }

                // Ignore lines that are specifically ignored
                if (temp.Groups["ignore"].Success)
                {
                    // The timestamp and build-start patterns come first, so these lines end the
                    // search with FAIL before any later pattern is tried on them.
                    return PASSFAIL.FAIL;
                }

                // A pattern without a severity word marks one by capturing a literal in that
                // group: smcWarning captures ':' as error, ccSuccess captures 'CC' as info, and
                // creatingFile captures the file kind as info. Names absent from a pattern give
                // groups whose Success is false.
                Group error     = temp.Groups["error"];
                Group warning   = temp.Groups["warning"];
                Group info      = temp.Groups["info"];
                // Some patterns capture a word such as 'Success', 'Creating' or 'found' in the
                // line group so that the line still passes the Success test; such words fail
                // TryParse below and give fileLine -3, meaning the file opens with no line
                // selected.
                Group lineGroup = temp.Groups["line"];
                Group fileGroup = temp.Groups["file"];
                // Only aspError, cppError, asmError, asmLinkerError, mcTpsFile, compilerCpp and
                // assemblerMc define errorNum.
                Group errorNumGroup = temp.Groups["errorNum"];

                // if this matched
                if ( (error.Success || warning.Success || info.Success) && lineGroup.Success && fileGroup.Success)
                {
                    // Get error number
                    if (errorNumGroup.Success)
                    {
                        // Convert.ToInt32 accepts leading zeros, so '(0013)' gives 13; a number
                        // too large for Int32 throws and ends in the outer catch with FAIL.
                        String errorNumTemp = errorNumGroup.Value;
                        errorNum = Convert.ToInt32(errorNumTemp);
                    }
                    else
                    {
                        // Without a number, info lines get 0 and errors or warnings get 2,
                        // matching the default set above.
                        if (info.Success)
                        {
                            // Info messages are 0
                            errorNum = 0;
                        }
                        else
                        {
                            // Otherwise fileName errorNum not found
                            errorNum = 2;
                        }
                    }

                    // Get file
                    String f = fileGroup.ToString();
                    f = f.TrimEnd();
                    fileName.Open(f);

                    // Get Line
                    if (Int32.TryParse(lineGroup.Value, out fileLine))
                    {
                        // Lines are 1 based so subtract 1
                        fileLine = (fileLine - 1);
                    }
                    else
                    {
                        // Line is not supplied, just pop the file, no selected region
                        fileLine = -3;
                    }

                    // Error takes precedence over warning, and warning over info; at least one of
                    // them succeeded to reach here, so Invalid is never returned on this path.
                    lineResult = error. Success ? OutputWindow.LineResult.Error : 
                                 warning.Success ? OutputWindow.LineResult.Warning : 
                                 OutputWindow.LineResult.Info;

                    // Store remaining matched error message
                    int  matchedLen = temp.Index + temp.Length;
                    errorStr = str.Remove(0, matchedLen);
                    errorStr = errorStr.Trim();

                    // The only PASS exit, always with a severity, a file name and a line value
                    // set.
                    return PASSFAIL.PASS;
                }
            }

        }
        catch (Exception ex)
        {
            // After a throw the outputs keep whatever had been assigned before it, and FAIL is
            // returned below.
            Gasket.Bug(ex, 3364458315);
        }
        // Also reached when no pattern gave exactly one match with a severity, line and file.
        return PASSFAIL.FAIL;
    }

    //-----------------------------------------------------------------------------
    public static void Clear ()
    {
       try
       {
          // Empties the shared box; the next OutputLines starts a fresh text.
          OutputWindow._textBox.Clear();
       }
       catch (Exception ex)
       {
          Gasket.Bug(ex, 1997918236);
       }
    }

    //-----------------------------------------------------------------------------
    public static void OutputLines (String buf)
    {
        try
        {
            // Stays 0 if the buffer is rejected, in which case nothing is appended or scrolled.
            int  modifyIndex = 0;

            if (AshUtil.IsValidStr(buf))
            {
                // Divide string into lines and filter out empty lines
                String[]  stringLines = buf.Split(new String[]{"\r\n", "\n"}, StringSplitOptions.None);
                // Lines are joined into one string so the box receives a single AppendText call.
                String    buffer = "";
                foreach (String line in stringLines)
                {
                    // Trailing whitespace is removed and lines that end up empty are dropped; each
                    // kept line gets Environment.NewLine, so 'a\n\n  \nb' appends 'a' and 'b' as
                    // two lines and the appended text always ends with a newline.
                    String    trimmedLine = line.TrimEnd();
                    if (trimmedLine.Length > 0)
                    {
                        buffer += trimmedLine + Environment.NewLine;
                    }
                }

                // The modify index is the length of the last line plus one
                int linesCount = stringLines.Length;
                if (linesCount > 0)
                {
                    // Computed from the split pieces before empty lines were dropped: a buffer
                    // ending in a newline has an empty last piece and gives 1, while one ending in
                    // 'done' gives 5.
                    modifyIndex = stringLines[linesCount-1].Length + 1;
                }

                int  textLength;
                try
                {
                    // The append has its own try, so a failure is reported and the scroll step
                    // below still runs.
                    OutputWindow._textBox.AppendText(buffer);
                }
                catch (Exception ex)
                {
                    Gasket.Bug(ex, 4024568110);
                }

                // Get total text after append
                OutputWindow._textBox.Update();
                // Length of the whole box text, including everything appended before this call.
                textLength = OutputWindow._textBox.Text.Length;
                if (textLength > 0)
                {
                    // Move the caret near the end and scroll to it
                    int  startSelect = Math.Max(textLength - 1 - modifyIndex, 0);
                    // Example: after the append the box holds 500 characters and modifyIndex is 1,
                    // so the caret goes to 498, just before the final newline, and is scrolled
                    // into view; Math.Max keeps the start at 0 when modifyIndex exceeds the text
                    // length.
                    OutputWindow._textBox.Select(startSelect, 0);
                    OutputWindow._textBox.ScrollToCaret();
                }
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 120958904);
        }
    }

    //-----------------------------------------------------------------------------
    private void GotoErrorOrWarning(Object sender, EventArgs ea)
    {
       try
       {
            // Previous and Next start from the line holding the caret; GotoMsgLine steps off it
            // before testing, so the caret's own line is never reopened.
            int selIndex = OutputWindow._textBox.SelectionStart;
            int currLine  = OutputWindow._textBox.GetLineFromCharIndex(selIndex);

            if (sender == TabPageInfo._form.appMenuEditGotoErrorFirst || sender == TabPageInfo._form.firstErrorPopupMenuItem)
            {
                GotoMsgLine (0, true);
            }
            else if (sender == TabPageInfo._form.appMenuEditGotoErrorPrevious || sender == TabPageInfo._form.previousErrorPopupMenuItem)
            {
                // Searches upward from the caret line, stopping at the first line that parses and
                // opens.
                GotoMsgLine (currLine, false);
            }
            else if (sender == TabPageInfo._form.appMenuEditGotoErrorNext || sender == TabPageInfo._form.nextErrorPopupMenuItem)
            {
                GotoMsgLine (currLine, true);
            }
            else if (sender == TabPageInfo._form.appMenuEditGotoErrorLast || sender == TabPageInfo._form.lastErrorPopupMenuItem)
            {
               // Last searches upward from the final line index; Math.Max keeps the start at 0 for
               // an empty box.
               int endLine = Math.Max(0, OutputWindow._textBox.Lines.Length-1);
               GotoMsgLine (endLine, false);
            }
            else
            {
                // Only the eight items subscribed in the constructor are expected here; any other
                // sender is reported.
                Gasket.Bug ("Missing Handler, GotoErrorOrWarning()");
            }
      }
      catch (Exception ex)
      {
         Gasket.Bug(ex, 1270743100);
      }
    }

    //-----------------------------------------------------------------------------
    private void Control_KeyDown(Object Sender, KeyEventArgs ea)
    {
        try
        {
            // Each modifier flag is tested on its own, so combinations such as Control+Shift set
            // both flags.
            bool control = (ea.Modifiers & Keys.Control) == Keys.Control;
            bool shift   = (ea.Modifiers & Keys.Shift) == Keys.Shift;
            bool alt     = (ea.Modifiers & Keys.Alt) == Keys.Alt;
            bool ins     = (ea.Modifiers & Keys.Insert) == Keys.Insert;

            cnt++;
            // Debug trace of every key-down with its modifiers, key value, key data and the
            // counter.
            MainForm.ExplainDbg("DOWN: " + (control?"Control " : "") + 
                                           (shift  ?"Shift " : "") +
                                           (alt    ?"Alt " : "") +
                                           (ins    ?"Ins " : "") + 
                                           "Val=" + ea.KeyValue + "  Data=" + ea.KeyData + "  Cnt=" + cnt++ + "  ");

            // Shift+Insert would paste, swallow it
            if (ea.Shift && ea.KeyValue == 45)
            {
                // Key value 45 is Insert; with Shift it would paste, so the key is marked handled
                // and the rest of the method is skipped.
                ea.Handled = true;
                return;
            }

            // 38 and 40 are the Up and Down key values.
            bool keyUp   = (ea.KeyValue == 38);
            bool keyDown = (ea.KeyValue == 40);

            if (keyUp || keyDown)
            { 
               int currLine = 0;

                // Get current selected lines
                try
                {
                    // SelectionStart is read in its own try, so a failure leaves the search
                    // starting from character 0.
                    currLine = OutputWindow._textBox.SelectionStart;
                }
                catch
                {
                }

                // Turns the caret's character index into a line number for GotoMsgLine.
                currLine = OutputWindow._textBox.GetLineFromCharIndex(currLine);

                // Go to the next/previous message line; the key is handled if one was found
                if (GotoMsgLine(currLine, keyDown) == PASSFAIL.PASS)
                {
                   // Only a found message line consumes the key; otherwise the box handles Up or
                   // Down itself and moves the caret one line.
                   ea.Handled = true;
                }
            }

            // 'Home' key selects first line and does a goto
            if (ea.KeyValue == 36)
            {
                // 36 is Home: it jumps to the first message line found by a downward search, and
                // if none is found the key keeps its normal effect.
                if (GotoMsgLine (0, true) == PASSFAIL.PASS)
                {
                    ea.Handled = true;
                }
            }

            // 'End' key selects last line and does a goto
            if (ea.KeyValue == 35)
            {
               // 35 is End: the search runs upward from the last line, and Math.Max guards an
               // empty box.
               int endLine = Math.Max(0, OutputWindow._textBox.Lines.Length-1);
               if (GotoMsgLine (endLine, false) == PASSFAIL.PASS)
               {
                    ea.Handled = true;
               }
            }

            // No delete capability, behave read-only
            if (ea.KeyCode == Keys.Delete)
            {
                // Handled and SuppressKeyPress together stop the box from acting on Delete.
                ea.Handled = true;
                ea.SuppressKeyPress = true;
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 199263263);
        }
    }

    /// <summary>
    /// Make this output window behave like a Read-Only window
    /// </summary>
    private void  OutputTextBox_KeyPress(Object Sender, KeyPressEventArgs ea)
    {
        // Every printable character is swallowed; among control characters only carriage return,
        // line feed, backspace and tab are, so Ctrl shortcuts such as Ctrl+C (character 3) still
        // reach the box.
        if (char.IsControl(ea.KeyChar))
        {
            // Swallow '\r', '\n', '\b' and '\t'
            if (ea.KeyChar == '\r' || ea.KeyChar == '\n' || ea.KeyChar == '\b' || ea.KeyChar == '\t')
            {
                ea.Handled = true;
            }
        }
        else
        {
            ea.Handled = true;
        }
    }

    //-----------------------------------------------------------------------------
    private PASSFAIL GotoMsgLine (int lineNum, bool isDown)
    {
        // Loop until a recognized file name:line: is found or until no more lines
        try
        {
            // Move to next/previous
            while (true)
            {
                // The step comes before the bounds test, so the line passed in is never itself
                // examined.
                lineNum += (isDown ? 1 : -1);

                if (lineNum >= 0 && lineNum < OutputWindow._textBox.Lines.Length-1)
                {
                    // move to a valid line number
                    String lineStr = OutputWindow._textBox.Lines[lineNum];
                    // Parsing and opening happen in one call, so the first line that parses is
                    // also the one opened, and the search stops there.
                    if (ParseStringPopIfValid(lineStr) == PASSFAIL.PASS)
                    {
                        // Get number of characters that fit in the window
                        Graphics graphics = Graphics.FromHwnd(OutputWindow._textBox.Handle);
                        // The line's rendered width is measured in the box's font, plus 5 pixels
                        // of margin.
                        SizeF weSize = graphics.MeasureString(lineStr, OutputWindow._textBox.Font);
                        float pixels = weSize.Width + 5;
                        int charsThatFit = lineStr.Length;
                        if (pixels > OutputWindow._textBox.Width)
                        {
                            // When the line is wider than the box, the selection is cut to 90% of
                            // the share that fits. Example: a 200-character line measuring 1595
                            // pixels becomes 1600, and in an 800-pixel box 0.9 * 800 / 1600 * 200
                            // selects 90 characters.
                            charsThatFit = (int)((0.90 * OutputWindow._textBox.Width / pixels) * charsThatFit);
                        }
                        int charPos = OutputWindow._textBox.GetFirstCharIndexFromLine(lineNum);
                        // The selection starts at the line's first character, so ScrollToCaret
                        // brings the start of the message into view.
                        OutputWindow._textBox.Select(charPos, charsThatFit);
                        OutputWindow._textBox.ScrollToCaret();
                        {
                            // The tab is made current and the form raised only when the page sits
                            // directly in a TabControl; otherwise the selection is still made but
                            // the tab is left as it was.
                            TabControl tc = _tabPage.Parent as TabControl;
                            if (tc != null)
                            {
                                tc.SelectedTab = _tabPage;
                                // Refers to the same static form as TabPageInfo._form.
                                OutputWindow._form.BringToFront();
                                OutputWindow._textBox.Select();
                            }
                        }
                        // PASS tells keyboard callers to consume the key.
                        return PASSFAIL.PASS;
                    }
                }
                else
                {
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            Gasket.Bug(ex, 2558332436);
        }
        return PASSFAIL.FAIL;
    }

    /// <summary>
    /// Given a string that represents lines, find the ones that match output from dfi2sm
    /// and replace them with the actual .psc file name and line number.
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>

    //-----------------------------------------------------------------------------
    public static String TranslateDfiToSmFileNameAndLineNum (String str)
    {
        // Built up line by line; every input line contributes exactly one output line ending in
        // Environment.NewLine.
        String  retVal = "";

        // Splits on CRLF, CR or LF; a trailing newline leaves an empty last piece, which fails to
        // parse and is copied through as an empty line.
        String[] lines = Regex.Split (str, "\r\n|\r|\n", RegexOptions.CultureInvariant);
        foreach (String lineStr in lines)
        {
            bool  success = false;

            LineResult lineResult;
            FileName   fileName;
            int        fileLine;
            int        errorNum;
            String     errorStr;

            // Uses the same pattern list as the output pane, so only lines it would recognise are
            // translated.
            if (OutputWindow.ParseString(lineStr, out lineResult, out fileName, out fileLine, out errorNum, out errorStr) == PASSFAIL.PASS)
            {
                // Translate the SM file (this was the file that dfi2sm interpretted) into the file name with extension .psc 
                // and since its coming from dfi2sm the fileLine needs to be 1 based not 0 based so increment
                // it first.
                fileLine += 1;
                // ConvertOneFilenameAndLine may replace both the name and the 1-based line; if it
                // fails, the line is copied through unchanged below.
                if (StateMachine.ConvertOneFilenameAndLine(ref fileName, ref fileLine) == PASSFAIL.PASS)
                {
                    retVal += "SMC_SOURCE " + 
                              lineResult.ToString() + 
                              " [" + errorNum.ToString() + "] file \"" + 
                              fileName.Name + "\" line " + fileLine.ToString() + errorStr + Environment.NewLine;

                    // The line was translated
                    success = true;
                }
            }
            // Lines that do not parse, including ignored timestamps, and lines whose conversion
            // fails are passed through as they were.
            if (!success)
            {
                // Copy any lines that were not interesting.
                retVal += lineStr + Environment.NewLine;
            }
        }
        // Always ends with a newline, even when the input did not.
        return retVal;
    }

    //-----------------------------------------------------------------------------
    //-----------------------------------------------------------------------------
    //-----------------------------------------------------------------------------
    // 
    //  Diagnostic Testing
    // 
    //-----------------------------------------------------------------------------
    //-----------------------------------------------------------------------------
    //-----------------------------------------------------------------------------

    private enum LineResult { Invalid = 0, Error = 1, Warning = 2, Info = 3 };

    /// <summary>
    /// The expected name is held in a FileName as well, so both are compared with this system's
    /// folder separators.
    /// </summary>
    private static bool IsParsedName (FileName fileName, String expected)
    {
        return AshUtil.StrEqualsCaseIgnore(fileName.Read(), new FileName(expected).Read());
    }

    //-----------------------------------------------------------------------------
    public delegate void  OutputLinesHandlerDelegate (String output);

    //-----------------------------------------------------------------------------
    public PASSFAIL  DiagnosticTestOutputWindow ()
    {
        // Starts as PASS; each failing case sets FAIL without stopping, so one run checks every
        // case and only the overall result is returned.
        PASSFAIL    retVal = PASSFAIL.PASS;

        try
        {
            // Run error processing through Regular Expression
            LineResult       lineResult;
            FileName         fileName;
            int              fileLine;
            int              errorNum;
            String           errorStr;

            if (ParseString("../../src/mcs00/InputDetect.c:9:1: error: unknown type name 'sint24'",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "../../src/mcs00/InputDetect.c") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 8)
            {
                retVal = PASSFAIL.FAIL;
            }

            // "AsmGtm ERROR [102] file "add.mcs" line 12: Unrecognized Text: hello world"
            if (ParseString("AsmGtm ERROR [102] file \"add.mcs\" line 12: Unrecognized Text: hello world",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "Add.mcs") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 11)
            {
                // File names are compared without regard to case, so the expected 'Add.mcs'
                // accepts the parsed 'add.mcs'.
                retVal = PASSFAIL.FAIL;
            }

            // ERROR Add.mcs:109> Found undefined symbol 'CY' in argument 2.
            if (ParseString("ERROR Add.mcs:109> Found undefined symbol 'CY' in argument 2.",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "Add.mcs") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 108)
            {
                // generalFileLine: the name ends at the colon, and 109 becomes 108 even though '>'
                // follows the digits.
                retVal = PASSFAIL.FAIL;
            }

            // "PRE_BAT	ERROR [101] file "PreBuildETpu.bat" line 1: exitted with a non-zero exit code"
            if (ParseString("PRE_BAT ERROR [101] file \"PreBuildETpu.bat\" line 1: exitted with a non-zero exit code",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "PreBuildETpu.bat") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 0 || errorNum != 101)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Hex file:          \"DcDcConverterDemo.hex\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.hex") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                // A Creating line has no line number: 'Creating' fills the line group and fails to
                // parse, giving -3, while the info group from the file kind gives errorNum 0.
                retVal = PASSFAIL.FAIL;
            }

            // "POST_BAT	ERROR [101] file "PostBuild.bat" line 1: exited with a non-zero exit code"
            if (ParseString("POST_BAT ERROR [101] file \"PostBuild.bat\" line 1: exited with a non-zero exit code",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "PostBuild.bat") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 0 || errorNum != 101)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Hex file:          \"DcDcConverterDemo.hex\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.hex") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Bin file:          \"DcDcConverterDemo.bin\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.bin") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Hex file:          \"DcDcConverterDemo.hex\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.hex") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Ciphered Bin file: \"DcDcConverterDemo.cip.bin\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.cip.bin") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                // The kind here has two words, 'Ciphered Bin', and the name keeps both dots of the
                // .cip.bin name.
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Ciphered Hex file: \"DcDcConverterDemo.cip.hex\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.cip.hex") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Legacy Asm file:   \"DcDcConverterDemo.asm\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo.asm") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating C Code RAM file:   \"DcDcConverterDemo_code_ram.c\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo_code_ram.c") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating H Code RAM file:   \"DcDcConverterDemo_code_ram.h\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo_code_ram.h") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating C Data RAM file:   \"DcDcConverterDemo_data_ram.c\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo_data_ram.c") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("   Creating Defines file:      \"DcDcConverterDemo_defines.h\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DcDcConverterDemo_defines.h") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // CC success
            if (ParseString("   CC   Success : SetPinHi.c -> SetPinHi.eao",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi.c") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                // ccSuccess: 'CC' fills the info group and 'Success' fills the line group, so the
                // source file before '->' opens with line -3 and errorNum 0.
                retVal = PASSFAIL.FAIL;
            }

            // "Creating map file:        "SetPinHi.map""
            if (ParseString("Creating map file:        \"SetPinHi.map\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi.map") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // "Creating lst file:        "SetPinHi.lst""
            if (ParseString("Creating lst file:        \"SetPinHi.lst\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi.lst") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("Creating Init Data files: \"SetPinHi_idata.c\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi_idata.c") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                // The plural 'files' is accepted by the (file|files) alternative in creatingFile.
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("Creating Defines file:    \"SetPinHi_defines.h\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi_defines.h") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("Creating Auto-Struct file:\"SetPinHi_struct.h\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi_struct.h") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                // No space stands between 'file:' and the quote; the \s* in creatingFile allows
                // that.
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("Creating analyses file:   \"SetPinHi_ana.html\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi_ana.html") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // From eTPU Assembler Info
            if (ParseString("Creating SCM array files: \"SetPinHi_scm.c\"",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SetPinHi_scm.c") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                retVal = PASSFAIL.FAIL;
            }

            // Make sure some inputs do NOT pass
            //"Reset at 6:06:37.31"
            if (ParseString("Reset at 6:06:37.31", out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.FAIL)
            {
                // The ignore pattern must turn this timestamp into FAIL.
                retVal = PASSFAIL.FAIL;
            }

            // "Reset all targets at 6:39:42.93"
            if (ParseString("Reset all targets at 6:39:42.93", out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.FAIL)
            {
                retVal = PASSFAIL.FAIL;
            }

            // "C:\Mtdt\Consulting\ClientCo\dac_dma_decay\Temp (Copy)\DcDcConverterDemo.psc:47: dcdc_on:  Some Message"
            if (ParseString("C:\\Mtdt\\Consulting\\ClientCo\\dac_dma_decay\\Temp (Copy)\\DcDcConverterDemo.psc:47: dcdc_on:  Some Message",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\Consulting\\ClientCo\\dac_dma_decay\\Temp (Copy)\\DcDcConverterDemo.psc") ||
                lineResult != OutputWindow.LineResult.Error || fileLine != 46 || errorNum != 2)
            {
                // Parentheses and spaces are part of the file class, so 'Temp (Copy)' stays in the
                // name; with no severity word the line falls to smcWarning, giving Error and the
                // default errorNum 2.
                retVal = PASSFAIL.FAIL;
            }

            // Another
            // "C:\Mtdt\Consulting\ClientCo\dac_dma_decay\Temp - Copy\DcDcConverterDemo.psc:47: dcdc_on:  Some Message"
            if (ParseString("C:\\Mtdt\\Consulting\\ClientCo\\dac_dma_decay\\Temp - Copy\\DcDcConverterDemo.psc:47: dcdc_on:  Some Message",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\Consulting\\ClientCo\\dac_dma_decay\\Temp - Copy\\DcDcConverterDemo.psc") ||
                lineResult != OutputWindow.LineResult.Error || fileLine != 46 || errorNum != 2)
            {
                // Same as the previous case, with a hyphen inside the folder name.
                retVal = PASSFAIL.FAIL;
            }

            // "None found in file '..\DemoMc33816DirectInjection\DirectInjection.psc' ..."
            if (ParseString("None found in file '..\\DemoMc33816DirectInjection\\DirectInjection.psc' ...",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "..\\DemoMc33816DirectInjection\\DirectInjection.psc") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != -3 || errorNum != 0)
            {
                // 'None' fills info and 'found' fills line, so the file opens with line -3; the
                // closing quote is outside the file class and ends the captured name.
                retVal = PASSFAIL.FAIL;
            }

            if (ParseString("C:\\Documents and Settings\\jdoe\\My Documents\\BELREZA\\MC33816 DevTool IDE V0_82F\\DemoMc33816DcDcConverter\\DcDcConverterDemo.psc:47: dcdc_on:  Some Message",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Documents and Settings\\jdoe\\My Documents\\BELREZA\\MC33816 DevTool IDE V0_82F\\DemoMc33816DcDcConverter\\DcDcConverterDemo.psc") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 46 || errorNum != 2)
            {
                retVal = PASSFAIL.FAIL;
            }

            // Spaces at the beginning of the line are ok
            if (ParseString("   Asm816 ERROR [100] file \"DcDcConverterDemo.psc\" line 61: Too few parameters", out lineResult, 
                out fileName, out fileLine,
                out errorNum, out errorStr) != PASSFAIL.PASS || !AshUtil.StrEqualsCaseIgnore(errorStr, ": Too few parameters") || 
                !IsParsedName(fileName, "DcDcConverterDemo.psc") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 60 || errorNum != 100)
            {
                // Leading blanks are allowed by asmLinkerError, and the message tail must come
                // back as ': Too few parameters'.
                retVal = PASSFAIL.FAIL;
            }

            // "Mc33816Asm ERROR [102] file \"Happy.psc\" line 7 : Unrecognized Text: asdf"
            if (ParseString("Mc33816Asm ERROR [102] file \"Happy.psc\" line 7 : Unrecognized Text: asdf",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "Happy.psc") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 6 || errorNum != 102)
            {
                retVal = PASSFAIL.FAIL;
            }

            // "ERROR   C:\\Mtdt\\Uploads/Entry On Output Pin\\HiLo.c 20:6:ILLEGAL OR UNDEFINED ARGUMENT asdf"
            if (ParseString("ERROR   C:\\Mtdt\\Uploads/Entry On Output Pin\\HiLo.c 20:6:ILLEGAL OR UNDEFINED ARGUMENT asdf",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\Uploads/Entry On Output Pin\\HiLo.c") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 19 || errorNum != 2)
            {
                // asm816File: the name may mix slash kinds and contain spaces; the blanks before
                // '20:6' separate it from the line, and the column is ignored.
                retVal = PASSFAIL.FAIL;
            }

            // "WARNING   \\\\buildhost.example\\norway\\ETpu Code\\ETecDbg\\Angle.c 375:16"
            if (ParseString("WARNING   \\\\buildhost.example\\norway\\ETpu Code\\ETecDbg\\Angle.c 375:16",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "\\\\buildhost.example\\norway\\ETpu Code\\ETecDbg\\Angle.c") || lineResult != OutputWindow.LineResult.Warning ||
                fileLine != 374 || errorNum != 2)
            {
                // A name starting with a '\\' host prefix is accepted by the file pattern, and
                // WARNING gives a Warning result with errorNum 2.
                retVal = PASSFAIL.FAIL;
            }

            // "../Common Source/main.c:12: numeric constant contains digits beyond the radix"
            if (ParseString("../Common Source/main.c:12: numeric constant contains digits beyond the radix",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "../Common Source/main.c") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 11 || errorNum != 2)
            {
                // With no severity word and only 'name:12: ', the line falls to smcWarning and
                // counts as an Error.
                retVal = PASSFAIL.FAIL;
            }

            // "AT        2:51:41.72"
            if (ParseString("AT        2:51:41.72", out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.FAIL)
            {
                // A bare 'AT' followed by a time must give FAIL.
                retVal = PASSFAIL.FAIL;
            }

            // "ASSEMBLER ERROR (0013) : C:\\Mtdt\\TestsHigh\\Mc33816\\DcDcConverter\\DcDcConverterDemo.psc LINE 24 : Overflow. Expression value has been truncated."
            if (ParseString("ASSEMBLER ERROR (0013) : C:\\Mtdt\\TestsHigh\\Mc33816\\DcDcConverter\\DcDcConverterDemo.psc LINE 24",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\TestsHigh\\Mc33816\\DcDcConverter\\DcDcConverterDemo.psc") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 23 || errorNum != 13)
            {
                retVal = PASSFAIL.FAIL;
            }

            // ASSEMBLER ERROR (0012) : C:\Program Files\BELREZA\MC33816 Development Tool V0_10A\DemosMc33816\DcDcConverter\DcDcConverterDemo.psc LINE 49 : Instructions must be terminated by a ';'. Instruction ignored
            if (ParseString("ASSEMBLER ERROR (0012) : C:\\Program Files\\BELREZA\\MC33816 Development Tool V0_10A\\DemosMc33816\\DcDcConverter\\DcDcConverterDemo.psc LINE 49 : Instructions must be terminated by a ';'. Instruction ignored",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Program Files\\BELREZA\\MC33816 Development Tool V0_10A\\DemosMc33816\\DcDcConverter\\DcDcConverterDemo.psc") ||
                lineResult != OutputWindow.LineResult.Error || fileLine != 48 || errorNum != 12)
            {
                retVal = PASSFAIL.FAIL;
            }

            // "LINK ERROR [41720] line 7, file ..\..\StateMachine\Uart.c: Duplicate Entry, also a duplicate class?"
            if (ParseString("LINK ERROR [41720] line 7, file ..\\..\\StateMachine\\Uart.c: Duplicate Entry, also a duplicate class?",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "..\\..\\StateMachine\\Uart.c") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 6 || errorNum != 41720)
            {
                // cppError takes the line before the file; the name ends at the colon that
                // precedes the message.
                retVal = PASSFAIL.FAIL;
            }

            // Ruh Roh!  It says "file \"TimeSlotTransition.sta\"" not "file C:\\..\\TimeSlotTransition.sta..."
            // 'LINK ERROR [13774] file "TimeSlotTransition.sta" line 58:  Cannot resolve reference TimeSlotTransition::RdMerAndAluWrErtBTest'
            if (ParseString("LINK ERROR [13774] file \"TimeSlotTransition.sta\" line 58:  Cannot resolve reference TimeSlotTransition::RdMerAndAluWrErtBTest",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "TimeSlotTransition.sta") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 57 || errorNum != 13774)
            {
                // asmError reads a quoted name after 'file' with the line following it.
                retVal = PASSFAIL.FAIL;
            }

            // Actual example:
            // "CC ERROR [311] file "SampleLegacy.c" line 7"
            if (ParseString("CC ERROR [311] file \"SampleLegacy.c\" line 7",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SampleLegacy.c") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 6 || errorNum != 311)
            {
                // CC with a bracketed number and a quoted name, without any message text after the
                // line.
                retVal = PASSFAIL.FAIL;
            }

            // Ruh Roh!  It says "file \"Rect.C\"" not "file C:\\..\\Rect.c..."
            // "   CC ERROR on WARNING [933] file \"Rect.C\" line 24: HSR condition expressions"
            if (ParseString("   CC ERROR on WARNING [933] file \"Rect.C\" line 24: HSR condition expressions",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "Rect.c") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 23 || errorNum != 933)
            {
                // 'ERROR on WARNING' must still be an Error, and the expected 'Rect.c' matches the
                // parsed 'Rect.C' without regard to case.
                retVal = PASSFAIL.FAIL;
            }

            // "FILE SampleAsmBelreZa.sta,   LINE 74,   ERROR 20001"
            if (ParseString("FILE SampleAsmBelreZa.sta,   LINE 74,   ERROR 20001",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "SampleAsmBelreZa.sta") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 73 || errorNum != 20001)
            {
                retVal = PASSFAIL.FAIL;
            }

            // "Uart_PARITY_BIT.sta:15: error: [20002] :  Some Error Message"
            if (ParseString("Uart_PARITY_BIT.sta:15: error: [20002] :  Some Error Message",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "Uart_PARITY_BIT.sta") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 14 || errorNum != 20002)
            {
                // compilerCpp with lowercase 'error' and a bracketed number after it.
                retVal = PASSFAIL.FAIL;
            }

            // "uart_BIT_ERROR.sta(3) : ASM ERROR [20003] : Some Error Message"
            if (ParseString("uart_BIT_ERROR.sta(3) : ASM ERROR [20003] : Some Error Message",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "uart_BIT_ERROR.sta") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 2 || errorNum != 20003)
            {
                // assemblerMc reads the line from the parentheses after the name, so (3) becomes
                // 2.
                retVal = PASSFAIL.FAIL;
            }

            // "PARSE ERROR "C:\\Mtdt\\TestsHigh\\DevTool\\Samples\\TempScript.CPPoutput" line 10: Unknown script command encountered"
            if (ParseString("PARSE ERROR \"C:\\Mtdt\\TestsHigh\\DevTool\\Samples\\TempScript.CPPoutput\" line 10: Unknown script command encountered",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\TestsHigh\\DevTool\\Samples\\TempScript.CPPoutput") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 9 || errorNum != 2)
            {
                // generalFileHeader: PARSE lines have no number, so errorNum is the default 2.
                retVal = PASSFAIL.FAIL;
            }

            // "CPP	ERROR [110] file "duk.C" line 12: Cannot open source file 'SIMPLE_PPA_auto.h'"
            if (ParseString("CPP ERROR [110] file \"duk.C\" line 12: Cannot open source file 'SIMPLE_PPA_auto.h'",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "duk.C") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 11 || errorNum != 110)
            {
                // CPP is another tool name in asmLinkerError; the expected name 'duk.C' keeps its
                // case but is compared without regard to case.
                retVal = PASSFAIL.FAIL;
            }

            // "SCRIPT ERROR "C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\SimplePPATest.ETpuCommand" line 7: Bad text encountered,  TOOL_DEV_TOOL"
            if (ParseString("SCRIPT ERROR \"C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\SimplePPATest.ETpuCommand\" line 7: Bad text encountered,  TOOL_DEV_TOOL, Arg 1",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\SimplePPATest.ETpuCommand") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 6 || errorNum != 2)
            {
                // SCRIPT lines go through generalFileHeader, and text after the line number is
                // ignored by the match.
                retVal = PASSFAIL.FAIL;
            }

            // "VECTOR ERROR "C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\Example.Vector" line 14: An unrecognized test vector command has been encountered."
            if (ParseString("VECTOR ERROR \"C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\Example.Vector\" line 14: An unrecognized test vector command has been encountered.",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "C:\\Mtdt\\DemosMpc57xx\\SimplePPAStateMachine\\Example.Vector") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 13 || errorNum != 2)
            {
                // VECTOR lines go through generalFileHeader as well.
                retVal = PASSFAIL.FAIL;
            }

            // SMC INFO "CAM.C" line 222:  Added new state template 'state_1'
            if (ParseString("SMC INFO \"CAM.C\" line 222:  Added new state template 'state_1'",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "CAM.C") || lineResult != OutputWindow.LineResult.Info ||
                fileLine != 221 || errorNum != 0)
            {
                // SMC with INFO gives an Info result and therefore errorNum 0.
                retVal = PASSFAIL.FAIL;
            }

            // The 'SMC_SOURCE ... file "..." line N' layout is the one
            // TranslateDfiToSmFileNameAndLineNum writes, so its output must parse here.
            if (ParseString("SMC_SOURCE ERROR [12] file \"DirectInjection.Spd816SmSource\" line 140",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.PASS ||
                !IsParsedName(fileName, "DirectInjection.Spd816SmSource") || lineResult != OutputWindow.LineResult.Error ||
                fileLine != 139 || errorNum != 12)
            {
                retVal = PASSFAIL.FAIL;
            }

            // Build and make start lines carry dates and times but must be ignored.
            if (ParseString("Starting Build All on 2016-Dec-27 at 6:45:40 ...",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.FAIL)
            {
                retVal = PASSFAIL.FAIL;
            }

            if (ParseString("Starting Make on 2016-Dec-27 at 17:33:48 ...",
                out lineResult, out fileName, out fileLine, out errorNum, out errorStr) != PASSFAIL.FAIL)
            {
                retVal = PASSFAIL.FAIL;
            }
        }
        catch (Exception ex)
        {
            // A throw ends the run, and retVal keeps the value set by the cases already checked.
            Gasket.Bug(ex, 1039635817);
        }

        // PASS only if every positive case parsed as expected and every negative case returned
        // FAIL.
        return retVal;
    }
  } // class OutputWindow
} // namespace

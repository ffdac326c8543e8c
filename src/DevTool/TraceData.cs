/*
 * Turns one recorded trace entry (a log index, trace type, target, channel, 96-bit time and four
 * raw words _p0 to _p3) into text. GetLogStr builds an aligned display line and, through an out
 * parameter, a multi-line tooltip; ToString and GetToolTipStr call it with fixed settings. The raw
 * words mean different things for each trace type, so small private accessors pick out fields and
 * bits, and one large branch on _logType formats each type. Names come from searching TraceBuffer
 * for the thread start that owns the entry, and from Gasket symbol and code lookups. Callers pass
 * worstCasePadding by ref across successive entries, so the name column only widens and the lines
 * stay aligned.
 */
#region Using Directives
using System;
#endregion

namespace DevTool
{
    public class TraceData
    {
        /// <summary>
        /// Shorthand for the platform line break, used when building the event tooltips.
        /// </summary>
        public static readonly string NL = Environment.NewLine;
        #region Static Fields
        /// <summary>
        /// Shown as the description of an entry whose type is TRACE_INVALID, which is the type
        /// Reset gives to entries built without raw data.
        /// </summary>
        private const string NO_MORE_TRACE_DATA = "//    --- No More Data ---";
        /// <summary>
        /// Returns the index given at construction, or -1 after Reset; GetLogStr prints it as the
        /// seven-digit leading column.
        /// </summary>
        public long GetUniqueOrderedLogIndex()
        {
            return _uniqueOrderedLogIndex;
        }
        public TraceType TraceType
        {
            get { return _logType; }
        }

        /// <summary>
        /// True only for the arm, set and clear event types. TpuEventType reads the low bits of _p1
        /// as an event kind only when this holds, and otherwise reports TPU_EVENT_INVALID.
        /// </summary>
        public bool IsTpuEvent
        {
            get { return _logType == TraceType.TRACE_TPU_EVENT_ARM || _logType == TraceType.TRACE_TPU_EVENT_SET || _logType == TraceType.TRACE_TPU_EVENT_CLR; }
        }

        /// <summary>
        /// Target used by every Gasket and ETpuChannelNames lookup in this class for names, symbols
        /// and clock settings.
        /// </summary>
        public int TargetIndex
        {
            get { return _targetIndex; }
        }

        /// <summary>
        /// Channel recorded with the entry. GetLogStr may swap in the owning thread start's channel
        /// for naming, but event, pin and capture lines always name this one.
        /// </summary>
        public int ChanNum
        {
            get { return _eTpuChanNum; }
        }
        #endregion
        #region Public

        /// <summary>
        /// Spaces inserted between the name/address prefix and the event description. Each branch
        /// of GetLogStr picks one, so different kinds of entries start at different indents: for
        /// example, memory reads and writes at 8 and thread starts at 0.
        /// </summary>
        private const int PADDING_THREAD_START = 0;
        private const int PADDING_DEFAULT = 2;
        private const int PADDING_THREAD_END = 4;
        private const int PADDING_EVENT = 6;
        private const int PADDING_ERROR = 7;
        private const int PADDING_MEM_ACCESS = 8;

        // time between TRACE_STEP, TRACE_INVALID and TRACE_DIVIDER entries
        private const int ETPU_CLOCKS_PER_STEP = 2;

        private long _uniqueOrderedLogIndex;
        private TraceType _logType;
        private readonly int _targetIndex;
        private readonly int _eTpuChanNum;
        /// <summary>
        /// Raw record words with no fixed meaning; they are read only through the accessors near
        /// the end of the class, whose bit layouts depend on _logType.
        /// </summary>
        private uint _p0;
        private uint _p1;
        private uint _p2;
        private uint _p3;
        /// <summary>
        /// Set only by the first constructor, to the log index text when the index's low eight bits
        /// are all ones (255, 511, 767 and so on). TRACE_PRINT entries show it, or NULL when it was
        /// never set.
        /// </summary>
        public string _printStr;
        /// <summary>
        /// Entry time as a 96-bit value in three 32-bit words. The constructors and SetTime write
        /// it word by word through SetUnitsTo instead of replacing the object.
        /// </summary>
        private BrateRen.U96 _time = new BrateRen.U96();
        #region constructor

        /// <summary>
        /// Builds an entry from a raw record. The integer type is cast straight to TraceType, and
        /// the time arrives as most, middle and least significant words.
        /// </summary>
        public TraceData(long uniqueOrderedLogIndex, int logType, int targetIndex, int eTpuChanNum,
            uint timeMost, uint timeMiddle, uint timeLeast, uint p0, uint p1, uint p2, uint p3)
        {
            _uniqueOrderedLogIndex = uniqueOrderedLogIndex;
            _logType = (TraceType)logType;
            _targetIndex = targetIndex;
            _eTpuChanNum = eTpuChanNum;
            _time.SetUnitsTo(timeMost, timeMiddle, timeLeast);
            _p0 = p0;
            _p1 = p1;
            _p2 = p2;
            _p3 = p3;

            // An index whose low byte is 0xff, such as 255 or 0x1ff, also gets its own text in
            // _printStr.
            if ((_uniqueOrderedLogIndex & 0xff) == 0xff)
                _printStr = uniqueOrderedLogIndex.ToString();
        }

        /// <summary>
        /// Builds an entry that carries only an ordering index. The type is TRACE_INVALID and the
        /// raw words are zero; target and channel stay at their default of zero because they are
        /// readonly and only the first constructor sets them.
        /// </summary>
        public TraceData(long uniqueOrderedLogIndex)
        {
            Reset();
            _uniqueOrderedLogIndex = uniqueOrderedLogIndex;
        }

        /// <summary>
        /// Builds an entry that carries only a time, with index -1 and type TRACE_INVALID; the
        /// three time words are copied out of the argument.
        /// </summary>
        public TraceData(BrateRen.U96 time)
        {
            Reset();
            _time.SetUnitsTo(time.Most, time.Middle, time.Least);
        }
        #endregion
        #region Reset, etc

        /// <summary>
        /// Clears index, type, time and raw words. It cannot change the readonly target and
        /// channel, and it leaves _printStr as it is.
        /// </summary>
        public void Reset()
        {
            _uniqueOrderedLogIndex = (-1);
            _logType = TraceType.TRACE_INVALID;
            _time.ResetU96();
            _p0 = _p1 = _p2 = _p3 = 0;
        }
        #endregion
        #region ToString

        /// <summary>
        /// Formats with fixed settings: microseconds, one leading and three trailing digits, single
        /// target, channel name column on and DisplayDisAsm.Yes. Only the display line is returned;
        /// the tooltip and base length are dropped.
        /// </summary>
        public override string ToString()
        {
            // Starting padding for this one call. Because it is not kept between calls, each line
            // is aligned only against itself, with a minimum name width of 10.
            int worstCasePadding = 10;
            string toolTipStr;
            int baseLength;
            string retData = GetLogStr(
                false, TimeUnits.TimeUnitsUs, 1, 3,
                DisplayLogNum.No, DisplayChan.Yes, DisplayClass.No, DisplayThread.No,
                DisplayCodeAddr.No, DisplaySrlSgl.No, DisplayRdWrAddr.No, DisplayDisAsm.Yes,
                out toolTipStr, out baseLength, ref worstCasePadding);
            return retData;
        }
        /// <summary>
        /// Uses the same display toggles as ToString, but the caller chooses time units and digits,
        /// and a target line is added when the project is multi-target. Returns only the tooltip
        /// that GetLogStr writes to its out parameter.
        /// </summary>
        public string GetToolTipStr(TimeUnits timeUnits, int leadingDigits, int trailingDigits)
        {
            int worstCasePadding = 10;
            bool isMultiTarget = ProjectFile.IsMultiTarget();
            string toolTipStr;
            int baseLength;
            string retData = GetLogStr(
                isMultiTarget, timeUnits, leadingDigits, trailingDigits,
                DisplayLogNum.No, DisplayChan.Yes, DisplayClass.No, DisplayThread.No,
                DisplayCodeAddr.No, DisplaySrlSgl.No, DisplayRdWrAddr.No, DisplayDisAsm.Yes,
                out toolTipStr, out baseLength, ref worstCasePadding);
            return toolTipStr;
        }
        #endregion
        #region String parsing Functions
        /// <summary>
        /// Joins the shown name parts as chan.class::thread, with a trailing space when a thread
        /// part is present. A part counts only when its string is valid and its toggle is on, and a
        /// class name equal to the thread name drops the thread. For example, chan A, class F and
        /// thread T all on give "A.F::T "; with the thread also named F the result is "A.F"; a
        /// thread alone gives "T " because :: needs a part before it.
        /// </summary>
        private string MakeCombinedNameString(bool displayChanName, bool displayClassName, bool displayThreadName,
            string chanName, string className, string threadName)
        {
            bool isChanValid = AshUtil.IsValidStr(chanName) && displayChanName;
            bool isClassValid = AshUtil.IsValidStr(className) && displayClassName;
            bool isThreadValid = AshUtil.IsValidStr(threadName) && displayThreadName;
            if (((className == threadName) && isClassValid) && isThreadValid)
            {
                isThreadValid = false; // avoid saying the same thing twice in a row
            }
            string classDotChan = isChanValid && isClassValid ? "." : "";
            string colonColon = (isChanValid || isClassValid) && isThreadValid ? "::" : "";
            string combinedName =
                (isChanValid ? chanName + classDotChan : "") +
                (isClassValid ? className : "") +
                (isThreadValid ? colonColon + threadName + " " : "");
            return combinedName;
        }
        /// <summary>
        /// Builds the display line for this entry and, through toolTipStr, its tooltip. It first
        /// resolves names, then builds the prefix (log index, optional target, time and padded
        /// name/address column), then runs one branch per trace type for the description, tooltip
        /// and indent. baseLength reports where the indent starts. worstCasePadding must come in as
        /// the widest prefix seen so far and may go out larger.
        /// </summary>
        public string GetLogStr(
            bool isMultiTarget, TimeUnits timeUnits, int leadingDigits, int trailingDigits,
            DisplayLogNum displayLogNum, DisplayChan displayChanName, DisplayClass displayClassName,
            DisplayThread displayThreadName, DisplayCodeAddr displayCodeAddr, DisplaySrlSgl displaySrlSgl,
            DisplayRdWrAddr displayRdWrFetchAddr, DisplayDisAsm displayDisAsm,
            out string toolTipStr, out int baseLength, ref int worstCasePadding)
        {
            #region Get Chan/Func/Thread Name(s)

            // get the channel, function and thread names from event data (alway) and code data (if possible) 
            int chanNum = ChanNum;
            // Resolved once here; used in the tooltips and, for multi-target projects, as a padded
            // column.
            string targetName = ProjectFile.GetTargetNameFast(TargetIndex);
            // These defaults stay when no thread start or symbol resolves. threadAddr and
            // codeAddress stay uint.MaxValue, threadLabel stays "?", and funcCode keeps its
            // starting value, which the thread tooltips then print.
            uint funcCode = 2989;
            string chanName = "";
            string funcName = "";
            string threadName = "";
            string threadLabel = "?";
            uint threadAddr = uint.MaxValue;
            uint codeAddress = uint.MaxValue;

            // get most recent thread start trace data
            TraceData threadStartData = GetThreadStartTraceData(ChanNum);
            // A thread start whose own code address resolves supplies everything. The channel
            // switches to the thread start's channel, and Gasket returns the function code,
            // function name, thread name and label for that thread address.
            if (threadStartData != null)
            {
                if (threadStartData.GetCodeAddress(out threadAddr) == PASSFAIL.PASS)
                {
                    chanNum = threadStartData.ChanNum;
                    Gasket.GetETpuFunctionInfo(TargetIndex, chanNum, threadAddr, out funcCode, out funcName, out threadName, out threadLabel);
                    chanName = ETpuChannelNames.GetOneETpuChanName(TargetIndex, chanNum, ETpuChannelNames.Flavor.Standard);
                }
            }
            else if (GetCodeAddress(out codeAddress) == PASSFAIL.PASS)
            {
                // search for code label symbol
                string symbol, comment;
                // Reached only when no thread start exists. A code symbol at this entry's own
                // address becomes the function name and its comment the thread name. threadAddr
                // stays unresolved, so the @address fallback below never applies on this path.
                if (Gasket.GetCodeSymbolByAddress(TargetIndex, codeAddress, out symbol, out comment) == PASSFAIL.PASS)
                {
                    if (AshUtil.IsValidStr(symbol))
                    {
                        funcName = symbol;
                    }
                    if (AshUtil.IsValidStr(comment))
                    {
                        threadName = comment;
                    }
                }
            }
            string warnString = "";
            // A resolved thread with no name is shown by its address: thread address 0x1A4 gives
            // "@01A4". The tooltip then carries a hint to add a code label.
            if ((threadAddr != uint.MaxValue) && !AshUtil.IsValidStr(threadName))
            {
                threadName = string.Format("@{0:X4}", threadAddr);
                warnString = "  Suggestion: Assign a thread name by adding a code label to the thread's start";
            }
            string addressStr = "";
            uint codeAddr;
            // The address column is filled when displayCodeAddr is No and this entry's code
            // address resolves; for example, address 0x3C gives " 003C: ", seven characters.
            if (displayCodeAddr == DisplayCodeAddr.No)
            {
                if ((GetCodeAddress(out codeAddr)) == PASSFAIL.PASS)
                {
                    addressStr = " " + (codeAddr).ToString("X4") + ": ";
                }
            }
            string chanItself = "";
            // Pin, event and capture entries are named by the channel they were recorded on, kept
            // apart from the thread's channel name. chanNum is also reset to the entry's own
            // channel.
            if (
                _logType == TraceType.TRACE_TPU_PIN_TOGGLE ||
                _logType == TraceType.TRACE_TPU_EVENT_ARM || _logType == TraceType.TRACE_TPU_EVENT_SET || _logType == TraceType.TRACE_TPU_EVENT_CLR ||
                _logType == TraceType.TRACE_TPU_CAPTURE)
            {
                chanNum = ChanNum;
                chanItself = ETpuChannelNames.GetOneETpuChanName(TargetIndex, chanNum, ETpuChannelNames.Flavor.Standard);
            }
            bool isChanItSelfValid = AshUtil.IsValidStr(chanItself);
            #endregion // End handling for thread chan name
            #region Get combined name strings based on string field Display toggle settings
            // Separate combined name string into parts with Names toggles on..

            string onStr = MakeCombinedNameString(
                displayChanName == DisplayChan.Yes, displayClassName == DisplayClass.Yes, displayThreadName == DisplayThread.Yes, 
                chanName, funcName, threadName);
            // Separate combined name string into parts with Names toggles off..
            string offStr = MakeCombinedNameString(
                displayChanName == DisplayChan.No, displayClassName == DisplayClass.No, displayThreadName == DisplayThread.No,
                chanName, funcName, threadName);
            // onStr fills the prefix column with the parts whose toggles are on. offStr holds the
            // other parts, which the thread start and end descriptions show inline so hidden
            // columns are not lost. For example, channel on with class and thread off gives onStr
            // "chan" and offStr "func::thread ".
            bool isOffStrValid = AshUtil.IsValidStr(offStr);
            bool isThreadNameValid = AshUtil.IsValidStr(threadName);
            #endregion // End get combined name strings
            #region Compute prefix string
            // Width this entry's prefix needs: names, one space and the address column. Raising
            // worstCasePadding to it keeps the column as wide as the widest entry so far. Example:
            // names of 12 characters with address " 003C: " need 20; if 10 comes in, the names are
            // padded to 13 and the address is appended, giving 20.
            int newBaseLength = onStr.Length + 1 + addressStr.Length;
            worstCasePadding = Math.Max(newBaseLength, worstCasePadding);
            int amtToPad = worstCasePadding - addressStr.Length;

            // later, the checkbox in the spreadsheet will be displayed after the event index
            string funcAndChanName = onStr;
            funcAndChanName = funcAndChanName.PadRight(amtToPad);
            funcAndChanName += addressStr;
            #endregion // End Compute prefix string
            #region Parse trace event data into constructive strings

            // default stings
            string eventDesc;
            string optionalPadStr;
            string tooltipStr2;

            // Exactly one branch below runs, and each assigns eventDesc, toolTipStr and
            // optionalPadStr. The final else shows the raw enum name for types with no formatting
            // of their own.
            if (_logType == TraceType.TRACE_INVALID)
            {
                eventDesc = NO_MORE_TRACE_DATA;
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_DEFAULT);
            }
            else if (_logType == TraceType.TRACE_STEP)
            {
                string disAssembly, opCode, format, comment;
                FileName file;
                int line, address;

                // Step entries disassemble the code at _p0. Any line-ending style splits the
                // disassembly: tooltipStr1 keeps one line per part, and tooltipStr2 joins the
                // parts with spaces, after which the regex collapses every run of two or more
                // spaces to one.
                if (Gasket.GetCodeAddressInfo(_targetIndex, GetAddress(), out disAssembly, out opCode, out format,
                    out file, out line, out address, out comment) == PASSFAIL.PASS)
                {
                    // cat the strings together..
                    string tooltipStr1 = "";
                    tooltipStr2 = "";
                    foreach (string sub in System.Text.RegularExpressions.Regex.Split(disAssembly, "\r\n|\r|\n"))
                    {
                        tooltipStr1 += sub.Trim() + Environment.NewLine;
                        tooltipStr2 += sub.Trim() + " ";
                    }
                    System.Text.RegularExpressions.Regex rxclean = new System.Text.RegularExpressions.Regex(@"[ ]{2,}", System.Text.RegularExpressions.RegexOptions.None);
                    tooltipStr2 = rxclean.Replace(tooltipStr2, " "); // collapse repeated spaces
                    comment = comment.Trim();
                    // The one-line description is the source comment only when DisplayDisAsm is
                    // Yes and the comment is non-empty; otherwise the joined disassembly is used.
                    bool isCommentValid = AshUtil.IsValidStr(comment);

                    // what are we displaying?
                    if ((displayDisAsm == DisplayDisAsm.No) || (!isCommentValid))
                    {
                        eventDesc = tooltipStr2.Trim();
                    }
                    else
                    {
                        eventDesc = comment.Trim();
                    }

                    // set the toolTipStr
                    bool isTooltip1Valid = isCommentValid;
                    bool isTooltip2Valid = AshUtil.IsValidStr(format);
                    // Tooltip lines: SOURCE only when there is a comment, then the disassembly
                    // lines, OPCODE, FORMAT only when there is a format, FILE as file.line, and
                    // the address in four hex digits.
                    toolTipStr =
                        (isTooltip1Valid ? "SOURCE: " + comment + Environment.NewLine : "") +
                        tooltipStr1 +
                        "OPCODE: " + opCode + Environment.NewLine +
                        (isTooltip2Valid ? "FORMAT: " + format + Environment.NewLine : "") +
                        "FILE: " + file.ToString() + "." + line.ToString() + Environment.NewLine +
                        "ADDR: " + GetAddress().ToString("X4") + Environment.NewLine;
                }
                else
                {
                    // A failed lookup still produces a line, so a step without code information
                    // stays visible in the trace.
                    eventDesc = "UNKNOWN OPCODE???";
                    toolTipStr = "";
                }
                optionalPadStr = "".PadLeft(PADDING_DEFAULT);

            }
            else if (_logType == TraceType.TRACE_TPU_THREAD_START)
            {
                #region threadStart
                string disAssembly, opCode, format, comment;
                FileName file;
                int line, address;
                Gasket.GetCodeAddressInfo(_targetIndex, GetAddress(), out disAssembly, out opCode, out format,
                    out file, out line, out address, out comment);

                // Thread starts pack their conditions into _p3: entry index in bits 0-4, hsr in
                // bits 5-7, lsr in bit 8, mrlA 9, mrlB 10, tdlA 11, tdlB 12, flags Z 13 and N 14,
                // pin 15 and match enable 16. For example, _p3 = 0xA060 gives entry index 0, hsr
                // 3, flags [1,0], pin 1 and me 0.
                int entryIndex = GetEntryIndex();
                uint hsr = (_p3 >> 5) & 0x0007;
                uint lsr = (_p3 >> 8) & 0x0001;
                uint mrlA = (_p3 >> 9) & 0x0001;
                uint mrlB = (_p3 >> 10) & 0x0001;
                uint tdlA = (_p3 >> 11) & 0x0001;
                uint tdlB = (_p3 >> 12) & 0x0001;
                uint flagZ = (_p3 >> 13) & 0x0001;
                uint flagN = (_p3 >> 14) & 0x0001;
                uint flagPin = (_p3 >> 15) & 0x0001;
                uint flagMe = (_p3 >> 16) & 0x0001;
                // Zero-valued requests are left out, and each present one gets a space on both
                // sides. Flags and pin always appear, so the example gives " hsr=3  flags=[1,0]
                // pin=1".
                string eventsStr = (hsr == 0 ? "" : " hsr=" + hsr + " ") +
                               (lsr == 0 ? "" : " lsr=" + lsr + " ") +
                               (mrlA == 0 ? "" : " mrlA=" + mrlA + " ") +
                               (mrlB == 0 ? "" : " mrlB=" + mrlB + " ") +
                               (tdlA == 0 ? "" : " tdlA=" + tdlA + " ") +
                               (tdlB == 0 ? "" : " tdlB=" + tdlB + " ") +
                               " flags=[" + flagZ + "," + flagN + "] pin=" + flagPin;
                string threadRunsStr = flagMe == 0 ? "MATCHES: disabled in thread" : "MATCHES: enabled in thread";

                // get the steps ram data and make the duration string
                string durationStr = "";
                string worstCaseStr = "";
                {
                    // The matching thread end supplies the step and RAM counts for the actual
                    // duration, and Gasket supplies the worst-case counts for this channel and
                    // entry index. When no thread end is found, neither line appears in the
                    // tooltip.
                    TraceData threadEndData = GetThreadEndTraceData();
                    if (threadEndData != null)
                    {
                        int steps = threadEndData.GetStepsCnt();
                        int rams = threadEndData.GetRamsCnt();
                        durationStr = GetDurationString(timeUnits, trailingDigits, steps, rams);
                        int stepsWorsCase, ramsWorstCase;
                        BrateRen.U96 fakeU96;
                        if (Gasket.GetWorstCaseThreadLength(TargetIndex, chanNum, entryIndex,
                            out stepsWorsCase, out ramsWorstCase, out fakeU96) == PASSFAIL.PASS)
                        {
                            worstCaseStr = GetDurationString(timeUnits, trailingDigits, stepsWorsCase, ramsWorstCase);
                        }
                    }
                }
                bool isDurationValid = AshUtil.IsValidStr(durationStr);
                bool isWorstCaseValid = AshUtil.IsValidStr(worstCaseStr);

                // Thread start line: hidden name parts, requested conditions and match enable,
                // plus the request and grant latches as eight hex digits when displaySrlSgl is No.
                eventDesc = "Thread Start: " +
                    (isOffStrValid ? offStr + " " : "") +
                    eventsStr +
                    " me=" + flagMe +
                    (displaySrlSgl == DisplaySrlSgl.No ? " srl=" + GetServiceRequestLatch().ToString("X8") : "") +
                    (displaySrlSgl == DisplaySrlSgl.No ? " sgl=" + GetServiceGrantLatch().ToString("X8") : "");

                // The tooltip spells out the names with their numbers, the durations, conditions
                // and entry index, and lists by channel name which channels had service requested
                // and granted.
                toolTipStr = "Thread Start: " +
                    (isMultiTarget ? "TARGET=" + targetName + Environment.NewLine : "") +
                    "CHANNEL=" + chanName + " [" + chanNum + "]" + Environment.NewLine +
                    "FUNCTION=" + funcName + " [" + funcCode + "]" + Environment.NewLine +
                    (isThreadNameValid ? "THREAD=" + threadName + warnString + Environment.NewLine : "") +
                    (isDurationValid ? "DURATION: " + durationStr + Environment.NewLine : "") +
                    (isWorstCaseValid ? "WORST:     " + worstCaseStr + Environment.NewLine : "") +
                     "Events/Conditionals=" + eventsStr + Environment.NewLine +
                    threadRunsStr + Environment.NewLine +
                    "ENTRY INDEX=" + entryIndex + Environment.NewLine +
                    "SERVICE REQUESTED: " + GetVerboseSrlStr() + Environment.NewLine +
                    "SERVICE GRANTED: " + GetVerboseSglStr() + Environment.NewLine;

                optionalPadStr = "".PadLeft(PADDING_THREAD_START);
                #endregion // thread start
            }
            else if (_logType == TraceType.TRACE_TPU_THREAD_END)
            {
                // A thread end carries its own counts: steps in _p1 and RAM accesses in _p2. Each
                // is printed only when non-negative; raw words of 0x80000000 and above become
                // negative when cast to int.
                int steps = GetStepsCnt();
                int rams = GetRamsCnt();
                string durationStr = GetDurationString(timeUnits, trailingDigits, steps, rams);
                eventDesc = "Thread End:   " +
                    (isOffStrValid ? offStr + " " : "") +
                    (steps >= 0 ? " Steps=" + steps : "") +
                    (rams >= 0 ? " Rams=" + rams : "");

                // get the steps ram data and make the duration string
                string worstCaseStr = "";
                {
                    // The worst case is looked up with the entry index from the low five bits of
                    // this end entry's _p3 and the channel chosen during name resolution.
                    int entryIndex = GetEntryIndex();
                    int stepsWorsCase, ramsWorstCase;
                    BrateRen.U96 fakeU96;
                    if (Gasket.GetWorstCaseThreadLength(
                        TargetIndex, chanNum, entryIndex,
                        out stepsWorsCase, out ramsWorstCase, out fakeU96) == PASSFAIL.PASS) 
                    {
                        worstCaseStr = GetDurationString(timeUnits, trailingDigits, stepsWorsCase, ramsWorstCase);
                    }

                    bool isDurationValid = AshUtil.IsValidStr(durationStr);
                    bool isWorstCaseValid = AshUtil.IsValidStr(worstCaseStr);

                    // The THREAD line always prints threadAddr in hex, which reads FFFFFFFF when
                    // no thread start resolved. threadLabel from Gasket ends the tooltip without a
                    // line break.
                    toolTipStr = "Thread End: " +
                        (isMultiTarget ? "TARGET=" + targetName + Environment.NewLine : "") +
                        "CHANNEL=" + chanName + " [" + chanNum + "]" + Environment.NewLine +
                        "FUNCTION=" + funcName + " [" + funcCode + "]" + Environment.NewLine +
                        "THREAD=" + threadName + " [" + threadAddr.ToString("X4") + "]" + Environment.NewLine +
                        (isDurationValid ? "DURATION:  " + durationStr + Environment.NewLine : "") +
                        (isWorstCaseValid ? "WORST:     " + worstCaseStr + Environment.NewLine : "") +
                        threadLabel;
                }
                optionalPadStr = "".PadLeft(PADDING_THREAD_START);
            }
            else if (_logType == TraceType.TRACE_OPCODE_FETCH || _logType == TraceType.TRACE_MEM_RD || _logType == TraceType.TRACE_MEM_WR)
            {
                // Fetch, read and write share one layout. The low 16 bits of _p3 give the access
                // kind and width, _p2 the value, _p0 the address, _p1 the function code for symbol
                // hints, and bit 16 of _p3 the fault flag.
                MEM_ACCESS_TYPE memAccessType = GetMemAccessType();
                uint memAccessVal = GetMemAccessVal();
                string valHexStr = "???";
                int memSize = -1;
                int valDecVal = (int)(memAccessVal);
                // Each width prints the hex value with one digit per nibble and sign-extends from
                // its top bit for the decimal form. For example, an 8-bit 0xF0 has bit 7 set, so
                // OR with 0xffffff80 gives -16, while 0x70 stays 112. Unknown kinds leave "???"
                // and size -1.
                switch (memAccessType)
                {
                    case MEM_ACCESS_TYPE.READ_8:
                    case MEM_ACCESS_TYPE.WRITE_8:
                        valHexStr = "0x" + memAccessVal.ToString("X2");
                        memSize = 8;
                        if ((memAccessVal & 0x00000080) != 0)
                            valDecVal = (int)(memAccessVal) | unchecked((int)0xffffff80); // negative
                        else
                            valDecVal = (int)(memAccessVal) & 0x000000ff; // positive
                        break;
                    case MEM_ACCESS_TYPE.READ_16:
                    case MEM_ACCESS_TYPE.WRITE_16:
                        valHexStr = "0x" + memAccessVal.ToString("X4");
                        memSize = 16;
                        if ((memAccessVal & 0x00008000) != 0)
                            valDecVal = (int)(memAccessVal) | unchecked((int)0xffff8000); // negative
                        else
                            valDecVal = (int)(memAccessVal) & 0x0000ffff; // positive
                        break;
                    case MEM_ACCESS_TYPE.READ_24:
                    case MEM_ACCESS_TYPE.WRITE_24:
                        valHexStr = "0x" + memAccessVal.ToString("X6");
                        memSize = 24;
                        if ((memAccessVal & 0x00800000) != 0)
                            valDecVal = (int)(memAccessVal) | unchecked((int)0xff800000); // negative
                        else
                            valDecVal = (int)(memAccessVal) & 0x00ffffff; // positive

                        break;
                    case MEM_ACCESS_TYPE.READ_32:
                    case MEM_ACCESS_TYPE.WRITE_32:
                        valHexStr = "0x" + memAccessVal.ToString("X8");
                        memSize = 32;
                        valDecVal = (int)(memAccessVal) & unchecked((int)0xffffffff);
                        break;
                }
                // Right-aligned to ten characters, the width of 0x plus eight digits, so values of
                // every size line up.
                valHexStr = valHexStr.PadLeft(10);


                // optionally provide name of hinted symbol
                uint address = GetAddress();
                int functionCode = GetFunctionCode();
                bool isZeroPage = false;
                bool isCodeSpace = false;
                bool isSramFram = false;
                string symbolName;
                uint symbolAddress, symbolOffset;
                bool isDataSize;
                bool isHintValid = false;
                // Symbol hints are looked up with the zero-page, code-space and SRAM flags all
                // false; a hint counts only when the returned name is non-empty.
                if (MemoryWindow.GetSymbolAddressHintText(TargetIndex, functionCode,
                        address, isZeroPage, isCodeSpace, isSramFram, out symbolName,
                    out symbolAddress, out symbolOffset, out isDataSize) == PASSFAIL.PASS)
                {
                     isHintValid = AshUtil.IsValidStr(symbolName);
                }

                string signed = "(" + valDecVal + ")";
                // Only writes right-align the decimal part to 13 characters; in a write line it
                // sits before the arrow.
                if (_logType == TraceType.TRACE_MEM_WR)
                {
                    signed = signed.PadLeft(13);
                }

                // what prefix string???
                string typeString =
                    _logType == TraceType.TRACE_OPCODE_FETCH ? "Fetch" :
                    _logType == TraceType.TRACE_MEM_RD ? "Rd" :
                    _logType == TraceType.TRACE_MEM_WR ? "Wr" :
                    "???";

                // various data to print
                bool isOpCodeFetch = _logType == TraceType.TRACE_OPCODE_FETCH;
                bool isRead = _logType == TraceType.TRACE_MEM_RD;
                bool isWrite = _logType == TraceType.TRACE_MEM_WR;
                // Reads and writes show the symbol name and add "(@address)" unless the address
                // toggle is Yes and a symbol was found. For example, symbol cnt at 0x0040 with the
                // toggle No gives "cnt (@0040) ". Fetches ignore symbols and always show the
                // address.
                string address_symbol =
                        (isHintValid ? symbolName : "") +
                        (displayRdWrFetchAddr == DisplayRdWrAddr.Yes && isHintValid ? "" : " (@" + address.ToString("X4") + ") ");
                string eventStr =
                    isOpCodeFetch ? "@" + address.ToString("X4") + " --> " + valHexStr :
                    isRead ? address_symbol + " --> " + valHexStr + " " + signed :
                    isWrite ? valHexStr + " " + signed + " --> " + address_symbol :
                    "???";

                // Set by bit 16 of _p3, the same word whose low 16 bits hold the access kind.
                string badStr = IsBadAccess() ? "*** ACCESS FAULT ***" : "";
                // The line is the kind (Fetch, Rd or Wr), the width padded to three characters,
                // the arrow form for that kind, and any fault text at the end.
                eventDesc = typeString +
                    memSize.ToString().PadRight(3) + " " + eventStr + " " + badStr;

                string typeStr =
                    _logType == TraceType.TRACE_OPCODE_FETCH ? "Opcode Fetch" :
                    _logType == TraceType.TRACE_MEM_RD ? "Memory Read " :
                    _logType == TraceType.TRACE_MEM_WR ? "Memory Write" :
                    "???";
                toolTipStr = "TYPE: " + memSize + " Bit " + typeStr + Environment.NewLine +
                        (isHintValid ? "SYMBOL: " + symbolName + Environment.NewLine : "") +
                        "ADDRESS: " + address.ToString("X4") + Environment.NewLine +
                        "VALUE: " + valHexStr + (isOpCodeFetch ? "" : " " + signed) + Environment.NewLine;
                // Fetches indent like steps; reads and writes indent further.
                optionalPadStr = isOpCodeFetch ?  "".PadLeft(PADDING_DEFAULT) : "".PadLeft(PADDING_MEM_ACCESS); ;
            }
            else if (_logType == TraceType.TRACE_DIVIDER)
            {
                eventDesc = "//***************************************************";
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_DEFAULT);
            }
            else if (_logType == TraceType.TRACE_TPU_NEGATE_SGL)
            {
                // Negation entries hold the priority in _p0, the request latch in _p1, the grant
                // latch in _p2 and the negated grant bits in _p3. Each latch is printed in hex and
                // also expanded into channel names.
                TPU_SCHEDULE_PRIORITY priority = GetPriority();
                string priorityStr =
                    priority == TPU_SCHEDULE_PRIORITY.TSP_HIGH ? "High" :
                    priority == TPU_SCHEDULE_PRIORITY.TSP_MEDIUM ? "Medium" :
                    priority == TPU_SCHEDULE_PRIORITY.TSP_LOW ? "Low" :
                    priority == TPU_SCHEDULE_PRIORITY.TSP_OFF ? "Off" :
                    "???-PRIORITY-???";
                string negatedSglBitsStr = GetVerboseNegatedSglBitsStr();
                eventDesc = "Negate SGLs:  Priority=" + priorityStr +
                    " srl=" + GetServiceRequestLatch().ToString("X8") +
                    " sgl=" + GetServiceGrantLatch().ToString("X8") +
                    " Negated: " + negatedSglBitsStr;
                toolTipStr = "Negate Service Request Latches (SGL's): " + Environment.NewLine +
                    "PRIORITY NEGATION: " + priorityStr + Environment.NewLine +
                    "SERVICE REQUESTED: " + GetVerboseSrlStr() + Environment.NewLine +
                    "SERVICE GRANTED: " + GetVerboseSglStr() + Environment.NewLine +
                    "SGL NEGATED CHANNELS: " + negatedSglBitsStr + Environment.NewLine;
                optionalPadStr = "".PadLeft(PADDING_DEFAULT + 4);
            }
            else if (_logType == TraceType.TRACE_TPU_TCR1_COUNTER_CHANGE)
            {
                // TCR1 changes hold the new count in _p2, shown as six hex digits.
                uint counterVal = GetCounterVal();
                eventDesc = "TCR1: " + counterVal.ToString("X6");
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_DEFAULT);
            }
            else if (_logType == TraceType.TRACE_TPU_TCR2_COUNTER_CHANGE)
            {
                // _p1 says whether the second counter ticks as TCR2, tooth or angle, and _p3 gives
                // the angle mode. The mode text and the tooltip appear only for the non-TCR2
                // kinds, where a disabled mode adds just a trailing space.
                COUNTER_TICK_TYPE counterType = GetCounterType();
                string counterTypeStr =
                    counterType == COUNTER_TICK_TYPE.COUNTER_TICK_TYPE_TCR2 ? "TCR2" :
                    counterType == COUNTER_TICK_TYPE.COUNTER_TICK_TYPE_TOOTH ? "TOOTH" :
                    counterType == COUNTER_TICK_TYPE.COUNTER_TICK_TYPE_ANGLE ? "Angle" :
                    "???-TCR2_TYPE-???";
                ETPU_ANGLE_MODE angleMode = GetAngleMode();
                string angleModeStr =
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_DISABLED ? "" :
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_NORMAL ? "Normal" :
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_HIGH_RATE ? "HIGH RATE" :
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_HALT ? "HALT" :
                    "";
                bool isAngleTcr = counterType != COUNTER_TICK_TYPE.COUNTER_TICK_TYPE_TCR2;
                uint counterVal = GetCounterVal();
                eventDesc = counterTypeStr + ": " + counterVal.ToString("X6")
                    + (isAngleTcr ? " " + angleModeStr : "");

                string angleModeDetailStr =
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_DISABLED ? "" :
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_NORMAL ? "Normal Mode" :
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_HIGH_RATE ? "HIGH RATE MODE (acceleration)" :
                    angleMode == ETPU_ANGLE_MODE.ETPU_ANGLE_MODE_HALT ? "HALT MODE (deceleration)" :
                    "";
                toolTipStr = "";
                if (isAngleTcr)
                {
                    toolTipStr =
                                "TCR2 OPERATION: angle mode" + Environment.NewLine +
                                "MODE: " + angleModeDetailStr;

                }
                optionalPadStr = "".PadLeft(PADDING_DEFAULT);
            }
            else if (_logType == TraceType.TRACE_TPU_PIN_TOGGLE)
            {
                // Pin entries hold the pin kind in _p3, the previous level in _p1 and the new
                // level in _p2. Any non-zero new level shows as HIGH, and equal old and new levels
                // add a note.
                PIN_TYPE_TRACE pinType = GetPinType();
                string pinTypeStr =
                    pinType == PIN_TYPE_TRACE.PIN_TYPE_TCRCLK ? "Tcrclk Pin" :
                    pinType == PIN_TYPE_TRACE.PIN_TYPE_IO ? "Pin" :
                    pinType == PIN_TYPE_TRACE.PIN_TYPE_OUTPUT ? "Output Pin" :
                    pinType == PIN_TYPE_TRACE.PIN_TYPE_INPUT ? "Input Pin" :
                    "???-PinType-???";
                string rStr = GetNewPinVal() == 0 ? "low " : "HIGH";
                string noChangeStr = GetOldPinVal() != GetNewPinVal() ? "" : "  NOTE: THE PIN STATE DID NOT CHANGE!";

                eventDesc = pinTypeStr + " " + rStr + 
                    (isChanItSelfValid ? " " + chanItself : "")
                    + noChangeStr;
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_DEFAULT + 4);
            }
            else if (_logType == TraceType.TRACE_TPU_EVENT_ARM || _logType == TraceType.TRACE_TPU_EVENT_SET || _logType == TraceType.TRACE_TPU_EVENT_CLR)
            {
                // Event entries hold the kind in bits 0-3 of _p1, the TCR1 flag in bit 4 and the
                // re-arm flag in bit 5, with the counter in _p2 and the match value in _p3. An arm
                // with bit 5 set reads Re-Arm and gets the note below.
                string actionStr =
                    (_logType == TraceType.TRACE_TPU_EVENT_ARM) && IsReArmEvent ? "Re-Arm " :
                    (_logType == TraceType.TRACE_TPU_EVENT_ARM) ? "Arm " :
                    (_logType == TraceType.TRACE_TPU_EVENT_CLR) ? "Clr " :
                    (_logType == TraceType.TRACE_TPU_EVENT_SET) ? "Set " :
                    "???-LOG-???";

                TPU_EVENT msgType = TpuEventType;
                string msgTypeString =
                    msgType == TPU_EVENT.TPU_EVENT_ARM_MRL_A ? "MRL A" :
                    msgType == TPU_EVENT.TPU_EVENT_SET_MRL_A ? "MRL A" :
                    msgType == TPU_EVENT.TPU_EVENT_CLR_MRL_A ? "MRL A" :
                    msgType == TPU_EVENT.TPU_EVENT_ARM_MRL_B ? "MRL B" :
                    msgType == TPU_EVENT.TPU_EVENT_SET_MRL_B ? "MRL B" :
                    msgType == TPU_EVENT.TPU_EVENT_CLR_MRL_B ? "MRL B" :
                    msgType == TPU_EVENT.TPU_EVENT_TDL_A ? "TDL A" :
                    msgType == TPU_EVENT.TPU_EVENT_TDL_B ? "TDL B" :
                    msgType == TPU_EVENT.TPU_EVENT_HSR ? " HSR " :
                    msgType == TPU_EVENT.TPU_EVENT_LSR ? " LSR " :
                    "???-TPUEVENT-???";

                // print note rArm was already set, so the old value in the TCR has been updated only
                string reArmNoteStr = "";
                if ((_logType == TraceType.TRACE_TPU_EVENT_ARM) && IsReArmEvent)
                {
                    reArmNoteStr = "NOTE: Matches were already enabled (MRLE was '1') but the match value has been updated" + NL;
                }
                #region Match event data
                // optionally provide Match Active estimate
                string arrayOffsetString = "";
                string toolTipMatchStr = "";
                string toolTipDeltaStr = "";
                // Arms and sets of match latches check whether the match already lies behind the
                // counter: an arm compares match minus counter, a set compares counter minus
                // match.
                if (IsTpuArmMatchEvent || IsTpuSetMrlEvent)
                {
                    IsArm isArm = _logType == TraceType.TRACE_TPU_EVENT_ARM ?
                        IsArm.Yes : IsArm.No_;
                    GetMatchInPastString(isArm, ref arrayOffsetString, ref toolTipMatchStr, ref toolTipDeltaStr);
                }

                string matchTimeStr = "";
                // Arms also show the match value and the 24-bit masked distance to the counter. If
                // the extended match and counter are 0x200 and 0x180, the distance is 0x80;
                // reversed, -0x80 masks to FFFF80. When bit 4 of _p1 marks TCR1 and Gasket returns
                // the TCR1 period, that period times the distance is added to or taken from the
                // entry time, giving a projected match time and the signed offset.
                if (IsTpuArmMatchEvent)
                {
                    // compute matches..
                    uint matchVal = GetMatchVal();
                    uint rCounterVal = GetCounterVal();
                    int rMatchVal = AshUtil.SignExtend24(matchVal);
                    int rCounterVal2 = AshUtil.SignExtend24(rCounterVal);
                    int rDelta = rMatchVal - rCounterVal2;
                    int rDeltaAbs = rDelta >= 0 ? rDelta : -rDelta;
                    int absVal = rDelta & 0x0ffffff;

                    matchTimeStr = " " + matchVal.ToString("X6") + " [" + absVal.ToString("X") + "]";
                    BrateRen.U96 tcr1Period;
                    if (IsTcr1TpuEvent() &&
                        Gasket.GetTime(GasketTimeType.GTT_ETPU_TCR1_COUNTER_PERIOD,
                            TargetIndex, out tcr1Period) == PASSFAIL.PASS
                        )
                    {
                        BrateRen.U96 delta = tcr1Period;

                        delta *= (uint)rDeltaAbs;
                        string value1 = (rDelta >= 0 ?
                            _time + delta :
                            _time - delta).
                            ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
                        string value2 = delta.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
                        string signStr = rDelta >= 0 ? " [+" : " [-";
                        matchTimeStr = matchTimeStr + " " + value1 + signStr + value2 + "]";
                    }
                }
                else if (IsTpuSetMrlEvent)
                {
                    // Sets show only the match value; GetMatchInPastString has already added the
                    // past-match check.
                    uint matchVal = GetMatchVal();
                    matchTimeStr = " " + matchVal.ToString("X6");
                }
                #endregion

                // desc2Str and desc3Str expand the same event kind into the tooltip's latch type
                // and action unit. Request kinds have no action unit, so that tooltip line is left
                // out for them.
                string desc2Str =
                    msgType == TPU_EVENT.TPU_EVENT_ARM_MRL_A ? "Match Recognition Latch (MRL)" :
                    msgType == TPU_EVENT.TPU_EVENT_SET_MRL_A ? "Match Recognition Latch (MRL)" :
                    msgType == TPU_EVENT.TPU_EVENT_CLR_MRL_A ? "Match Recognition Latch (MRL)" :
                    msgType == TPU_EVENT.TPU_EVENT_ARM_MRL_B ? "Match Recognition Latch (MRL)" :
                    msgType == TPU_EVENT.TPU_EVENT_SET_MRL_B ? "Match Recognition Latch (MRL)" :
                    msgType == TPU_EVENT.TPU_EVENT_CLR_MRL_B ? "Match Recognition Latch (MRL)" :
                    msgType == TPU_EVENT.TPU_EVENT_TDL_A ? "Transition Detection Latch (TDL)" :
                    msgType == TPU_EVENT.TPU_EVENT_TDL_B ? "Transition Detection Latch (TDL)" :
                    msgType == TPU_EVENT.TPU_EVENT_HSR ? "Host Service Request (HSR)" :
                    msgType == TPU_EVENT.TPU_EVENT_LSR ? "Link Service Request (LSR) (Channel-to-Channel Thread Request)" :
                    "???-TPUEVENT-???";
                string desc3Str =
                    msgType == TPU_EVENT.TPU_EVENT_ARM_MRL_A ? "'A'" :
                    msgType == TPU_EVENT.TPU_EVENT_SET_MRL_A ? "'A'" :
                    msgType == TPU_EVENT.TPU_EVENT_CLR_MRL_A ? "'A'" :
                    msgType == TPU_EVENT.TPU_EVENT_ARM_MRL_B ? "'B'" :
                    msgType == TPU_EVENT.TPU_EVENT_SET_MRL_B ? "'B'" :
                    msgType == TPU_EVENT.TPU_EVENT_CLR_MRL_B ? "'B'" :
                    msgType == TPU_EVENT.TPU_EVENT_TDL_A ? "'A'" :
                    msgType == TPU_EVENT.TPU_EVENT_TDL_B ? "'B'" :
                    msgType == TPU_EVENT.TPU_EVENT_HSR ? "" : 
                    msgType == TPU_EVENT.TPU_EVENT_LSR ? "" : 
                    "???ACtionUnit???";
                bool isDesc3Valid = AshUtil.IsValidStr(desc3Str);
                if (isDesc3Valid)
                {
                    desc3Str += "  (each channel has two action units, 'A' and 'B')";
                }

                // Line: action, latch, this entry's own channel name, the match information for
                // arms and sets, and the past-match result.
                eventDesc = actionStr + " " +
                    msgTypeString +
                    (isChanItSelfValid ? " " + chanItself : "") +
                    matchTimeStr +
                    arrayOffsetString;
                toolTipStr =
                    "ACTION: " + actionStr + NL +
                    reArmNoteStr +
                    "TYPE: " + desc2Str + NL +
                    toolTipMatchStr +
                    toolTipDeltaStr +
                    (isDesc3Valid ? "ACTION UNIT: " + desc3Str + NL : "");
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_TPU_CAPTURE)
            {
                // Capture entries hold the counter choice in _p0 (non-zero means TCR1), the
                // source-to-destination kind in _p1 and the captured value in _p2. The A
                // destination covers the four CAPTURE_A kinds.
                string counterString = IsCaptureTcr1() ? "TCR1" : "TCR2";
                uint captureVal = GetCounterVal();
                string captureValStr = captureVal.ToString("X6");

                TPU_CAPTURE captureSource = (TPU_CAPTURE)_p1;
                string srcAndDestString=
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_MATCH_A  ? "MatchA.CaptureA" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_TDL_A ? "TdlA.CaptureA" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_TDL_B ? "TdlB.CaptureA" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_MATCH_B ? "MatchB.CaptureA" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_B_ON_MATCH_A ? "MatchA.CaptureB" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_B_ON_MATCH_B ? "MatchB.CaptureB" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_B_ON_TDL_A ? "TdlA.CaptureB" :
                    captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_B_ON_TDL_B ? "TdlB.CaptureB" :
                    "??TPU_CAPTURE??";
                string AorStr = IsCaptureA() ? "A" : "B";

                // print info r.e. capture val #B in past
                //    match val = capture val                    .. approx. 1 (1clk) late
                //    match val = capture val + (1 * ECLK_RATIO) .. good
                //    match val = capture val - 1                .. MATCH IN PAST, YIKES !!!
                string matchInPastStr = "";
                string toolTipMatchStr = "";
                string toolTipDeltaStr = "";
                // Only captures triggered by the same unit's match are compared with that unit's
                // match value, as counter minus match, and any non-zero difference is reported as
                // late.
                if (captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_MATCH_A ||
                     captureSource == TPU_CAPTURE.TC_ETPU_CAPTURE_B_ON_MATCH_B)
                    GetMatchInPastString(IsArm.No_, ref matchInPastStr, ref toolTipMatchStr, ref toolTipDeltaStr);
                eventDesc = srcAndDestString +
                    "." + counterString + " " + captureValStr + "-->" + chanItself + "." + AorStr + " " + matchInPastStr;
                toolTipStr = "CAPTURE" + Environment.NewLine +
                    "COUNTER: " + counterString + Environment.NewLine +
                    "CAPTURE VAL: " + captureValStr + Environment.NewLine +
                    toolTipMatchStr +
                    toolTipDeltaStr +
                    "CHANNEL: " + chanItself + Environment.NewLine +
                    "DESTINATION: Action Unit " + AorStr + Environment.NewLine;
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_EXCEPTION)
            {
                // Exception entries take the kind from _p1 and the faulting address from _p0.
                EXCEPTION_TYPE exceptionType = GetExceptionType();
                string exceptionTypeString =
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_BUS_ERROR ? "Bus Error" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_ADDR_FAULT ? "Address Error" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_LEGAL_ILLEGAL ? "LEGAL Illegal Instruction" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_ILLEGAL_ILLEGAL ? "ILLEGAL Illegal Instruction" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_A_F_LINE_FAULT ? "A and F Emulator Line Fault" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_BKPNT_INSTR ? "Breakpoint Caused Illegal" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_CHK_CHK2 ? "CHK/CHK2 Instruction" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_ZERO_DIVIDE ? "Divide By Zero" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_PRIV_VIOL ? "Priviledge Violation" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_FRAME_ERROR ? "Exception Stack Frame Error" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_INTR ? "External Interrupt" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_TRAP ? "Trap Instruction" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_ILLEGAL_INSTR ? "Illegal Instruction" :
                    exceptionType == EXCEPTION_TYPE.EXCEPTION_NEIGHBOR_MCS_CHAN_WR_PROTECTED ? "Adjacent MCS Channel Write Protected" :
                    "???-ExeptionType-???";

                string hexAddressStr = GetAddress().ToString("X4");
                eventDesc = "Exception '" + exceptionTypeString + "'" + " @" + hexAddressStr;
                toolTipStr = "Exception" + Environment.NewLine +
                    "TYPE: " + exceptionTypeString + Environment.NewLine +
                    "ADDRESS: " + hexAddressStr + Environment.NewLine;
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_MC33816_TERMINAL_COUNTER)
            {
                // Counter entries take the counter number from bits 0-1 of _p0, so 0 to 3, and the
                // terminal level from bit 0 of _p1.
                int counterNum = GetCounterNum();
                string counterNumStr = counterNum.ToString();
                string termStr = IsCounterTerminalHigh ? "HI " : " lo";
                eventDesc = "Counter " + counterNumStr + " " + termStr;
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_MC33816_WAIT)
            {
                // Wait entries use bit 0 of _p1 for start versus end and _p0 for the address.
                string waitStr = IsWaitStart ? "START" : "  end";
                string hexAddressStr = GetAddress().ToString("X4");
                eventDesc = "Wait " + waitStr + "  @" + hexAddressStr;
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_THREAD_START);
            }
            else if (_logType == TraceType.TRACE_MC33816_PINS || _logType == TraceType.TRACE_MC33816_LS_HS_GATE_DRIVE ||
                _logType == TraceType.TRACE_MC33816_CURRENT_FEEDBACK || _logType == TraceType.TRACE_MC33816_FLAGS)
            {
                // Node entries take the node from _p3 and the level from _p2. A failed name lookup
                // only raises a Gasket warning, and the line is still built.
                NODE_NUM nodeNum = GetNodeNum();
                string nodeName;
                if (LookupNodeInfo.LookupNameFromNode(nodeNum, GasketTargetType.GTT_MC33816, out nodeName) != PASSFAIL.PASS)
                {
                    Gasket.Warning("Unable to find node name from node num, LookupNodeInfo.LookupNameFromNode(); " + nodeNum.ToString());
                }
                string levelStr = GetNewPinVal() == 0 ? "low " : "HIGH";
                eventDesc = nodeName + " " + levelStr;
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_FREE_RUN)
            {
                // A non-zero _p1 marks the start of a free run and zero marks its end; _p0 holds
                // the address.
                string startEndStr = IsFreeRunStarting() ? "//*** Hardware target set to free run at " : "//*** Hardware target stopped from free running at ";
                string hexAddressStr = GetAddress().ToString("X4");
                eventDesc = startEndStr + " 0x" + hexAddressStr + " ***";
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_PRINT)
            {
                // Print entries show _printStr, which only the first constructor sets.
                eventDesc = _printStr ?? "NULL";
                toolTipStr = "";
                optionalPadStr = "".PadLeft(PADDING_DEFAULT);
            }
            else if (_logType == TraceType.TRACE_GTM_ARU)
            {
                // ARU entries pack the type into bits 28-30 of _p1, the source into bits 12-23 and
                // the destination into bits 0-11; _p1 = 0x20001002 gives type 2, source 1 and
                // destination 2. A completed read and all write kinds also show bits 25-29 of _p2
                // as ACB, the low 24 bits of _p2 as upper, and all of _p3 as lower.
                ARU_TYPE aru_type = GetAruType();
                string startEndStr =
                    aru_type == ARU_TYPE.ARU_BLOCKED_READ_START ? "Blocked Read Start" :
                    aru_type == ARU_TYPE.ARU_UNBLOCKED_READ_START ? "Unblocked Read Start" :
                    aru_type == ARU_TYPE.ARU_READ_DONE ? "Read Done " :
                    aru_type == ARU_TYPE.ARU_BLOCKED_WRITE_START ? "Blocked Write Start" :
                    aru_type == ARU_TYPE.ARU_UNBLOCKED_WRITE_START ? "Unblocked Write Start" :
                    aru_type == ARU_TYPE.ARU_WRITE_DONE ? "Write Done  " :
                    "???-AruType-???";
                ARU_SOURCE aru_source = GetAruSource();
                string aruSourceStr =
                    aru_source == ARU_SOURCE.ARU_SRC_TIM0 ? "TIM.CH0" :
                    aru_source == ARU_SOURCE.ARU_SRC_MCS0 ? "MCS0" :
                    "???-AruSource-???";
                ARU_DESTINATION aru_dest = GetAruDestinaton();
                string aruDestStr =
                    aru_dest == ARU_DESTINATION.ARU_DST_MCS0 ? "MCS0" :
                    aru_dest == ARU_DESTINATION.ARU_DST_ATOM0 ? "ATOM0" :
                    "???-AruDest-???";

                string hexAddressStr = GetAddress().ToString("X4");
                string acbValUpperLowerStr = "";
                string toolTipAcbStr = "";
                if (ARU_TYPE.ARU_READ_DONE == aru_type || ARU_TYPE.ARU_READ_DONE == aru_type ||
                    ARU_TYPE.ARU_BLOCKED_WRITE_START == aru_type || ARU_TYPE.ARU_UNBLOCKED_WRITE_START == aru_type ||
                    ARU_TYPE.ARU_WRITE_DONE == aru_type)
                {
                    acbValUpperLowerStr = "  " + GetAruAcb().ToString("X2") + "  " + GetAruUpperVal().ToString("X6") + "  " + GetAruLowerVal().ToString("X6");
                    toolTipAcbStr = "ACB:      " + GetAruAcb().ToString("X2") + NL +
                        "UPPER:    " + GetAruUpperVal().ToString("X6") + NL +
                        "LOWER:    " + GetAruLowerVal().ToString("X6") + NL;
                }

                eventDesc = "ARU " + startEndStr +
                    " " + aruSourceStr + "-->" + aruDestStr + " @" + hexAddressStr + acbValUpperLowerStr;
                toolTipStr = "ARU " + startEndStr + Environment.NewLine +
                    "SOURCE:   " + aruSourceStr + Environment.NewLine +
                    "DEST:     " + aruDestStr + Environment.NewLine +
                    toolTipAcbStr +
                    "ADDRESS:  " + hexAddressStr + Environment.NewLine;
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_GTM_WURM)
            {
                // Register-match waits take their state from all of _p1 and the address from _p0.
                WURM_TYPE wurm_type = GetWurmType();
                string wurmTypeStr =
                    wurm_type == WURM_TYPE.WURM_START ? "Wait Until Register Match (WURM) Start" :
                    wurm_type == WURM_TYPE.WURM_DONE ? "Wait Until Register Match (WURM) Done" :
                    wurm_type == WURM_TYPE.WURM_HOST_CANCEL ? "Wait Until Register Match (WURM) Cancelled by HOST CPU" :
                    "???-WurmType-???";

                string hexAddressStr = GetAddress().ToString("X4");
                eventDesc = "WURM " + wurmTypeStr + " @" + hexAddressStr;
                toolTipStr = "WURM " + wurmTypeStr + Environment.NewLine +
                    "ADDRESS:  " + hexAddressStr + Environment.NewLine;
                optionalPadStr = "".PadLeft(PADDING_EVENT);
            }
            else if (_logType == TraceType.TRACE_ERROR)
            {
                // Error entries take the error kind from all of _p1; the no-error kind reads as
                // the error being cleared.
                GTM_MCS_ERROR_ID gtmError  = GetGtmErrorType();
                string errorTypeStr =
                    gtmError == GTM_MCS_ERROR_ID.GMEI_NO_ERROR ? "Error cleared" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_ECC ? "Error ECC" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_MEMORY_OVERFLOW ? "Error Memory Overflow" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_INVALID_OPCODE ? "Error Invalid Opcode" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_DIVIDE_BY_ZERO ? "Error Divide By Zero" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_BAD_ADJACENT_REG_WRITE ? "Error Adjacent MCS Register Write while DISABLED" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_PROTECTED_MEM_WRITE ? "Error Protected Memory Write" :
                    gtmError == GTM_MCS_ERROR_ID.GMEI_INVALID_BUS_MASTER_ACCESS ? "Error Master Bus Access" :
                    "???-ErrorType-???";

                string hexAddressStr = GetAddress().ToString("X4");
                eventDesc = "ERROR " + errorTypeStr + " @" + hexAddressStr;
                toolTipStr = "ERROR " + errorTypeStr + Environment.NewLine +
                    "ADDRESS:  " + hexAddressStr + Environment.NewLine;
                optionalPadStr = "".PadLeft(PADDING_ERROR);
            }
            else
            {
                // Types with no branch of their own show just their enum name, with no tooltip.
                eventDesc = _logType.ToString();
                toolTipStr = "";

                optionalPadStr = "".PadLeft(PADDING_DEFAULT);
            }
            #endregion // end of Parse Trace Event Data

            #region Make Time String Str
            // The entry time is formatted in the requested units with commas; only the first part
            // of the result is used.
            BrateRen.Clock_String timeStr = new BrateRen.Clock_String();
            string timeStrPart2;

            string timeStrPart1 = timeStr.ReadTimeStr(ref _time, timeUnits, leadingDigits, trailingDigits,
                                               IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out timeStrPart2);

            // target
            string paddedTargetName = targetName.PadRight(TraceBuffer.TargetNamePad);

            // create complete logStr
            string retData =
                ((displayLogNum == DisplayLogNum.No ? _uniqueOrderedLogIndex.ToString("0000000") + "  " : "") +
                (isMultiTarget ? paddedTargetName + " " : "") +
                timeStrPart1 + "  " +
                funcAndChanName);
            // baseLength is taken before the indent and description are added, so it is the width
            // of the log number, target, time and name/address prefix. When the log number is
            // included, index 42 contributes "0000042  ", nine characters.
            baseLength = retData.Length;
            retData = retData + optionalPadStr + eventDesc;
            #endregion

            return retData;
        }
        /// <summary>
        /// Turns a step count into a time: steps times ETPU_CLOCKS_PER_STEP clocks at Gasket's
        /// femtoseconds per clock, printed with no leading digits. So 10 steps and 5 RAM accesses
        /// give the time of 20 clocks, then ",  Steps=10,  Rams=5". With a negative step count or
        /// no clock period, only "Steps=..,  Rams=.." is returned.
        /// </summary>
        string GetDurationString(TimeUnits timeUnits, int trailingDigits, int steps, int rams)
        {
            string durationStr = "";
            uint femtosecondsPerClock;
            if (Gasket.GetFemtosecondsPerClock(TargetIndex, out femtosecondsPerClock) == PASSFAIL.PASS)
            {
                if (steps >= 0)
                {                   
                    BrateRen.Clock_Data timeToGo = new BrateRen.Clock_Data(femtosecondsPerClock);
                    timeToGo.WriteClockTicks(0, (uint)(steps * ETPU_CLOCKS_PER_STEP));
                    BrateRen.U96 unitlessTime = new BrateRen.U96(timeToGo.Most, timeToGo.Middle, timeToGo.Least);
                    BrateRen.Clock_String timeStr = new BrateRen.Clock_String();
                    string ignoreStr;
                    durationStr = timeStr.ReadTimeStr(ref unitlessTime,
                                                      timeUnits, 0, trailingDigits,
                                                      IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out ignoreStr);
                }
            }
            bool isDurationValid = AshUtil.IsValidStr(durationStr);
            return (isDurationValid ? durationStr + ",  " : "") +
                                                "Steps=" + steps +
                                                ",  Rams=" + rams;
        }
        /// <summary>
        /// Finds the code address for this entry. Types that TraceBuffer marks as carrying one use
        /// _p0 directly. Other in-thread types look for the nearest code-address entry on the same
        /// target and accept it when its time equals this one or lies within 20 clocks either side.
        /// All other types, and misses, return FAIL with uint.MaxValue.
        /// </summary>
        public PASSFAIL GetCodeAddress(out uint codeAddress)
        {
            codeAddress = uint.MaxValue; // 0xffffffff means "invalid"

            // event messages are sometimes already tagged with a valid code address
            bool isDataAddressValid = TraceBuffer.IsCodeAddressValid(_logType);
            if (isDataAddressValid)
            {
                codeAddress = GetAddress();
                isDataAddressValid = true;
            }
            // ..otherwise if a code address is invalid. then search for one. often, they are found
            // in a separate step trace data log entry 
            //  e.g. "fetch @ ..".
            else if (IsInThreadTraceType(_logType))
            {
                // The search starts from a temporary view placed at this entry. Dividers and
                // fetches use ALWAYS_EARLY; reads, writes and all other types use TOWARD_LATE.
                TraceView tempView = new TraceView(TraceViewType.Random, this, -1, (WaveformWindowView)null);
                TimeBias codeTimeBias = (TimeBias)(
                    (TraceType.TRACE_DIVIDER == _logType) ? TimeBias.ALWAYS_EARLY :
                    (TraceType.TRACE_OPCODE_FETCH == _logType) ? TimeBias.ALWAYS_EARLY :
                    (TraceType.TRACE_MEM_RD == _logType) ? TimeBias.TOWARD_LATE :
                    (TraceType.TRACE_MEM_WR == _logType) ? TimeBias.TOWARD_LATE :
                    TimeBias.TOWARD_LATE);
                switch (_logType)
                {
                    default:
                        {
                            System.Collections.Generic.List<TraceChannelList> TraceChanList =  TraceBuffer.MakeAllTargetCodeAddressList(TargetIndex);

                            TraceData retTraceData = TraceBuffer.FindNearestLogToView(tempView, TraceChanList, codeTimeBias);
                            if (retTraceData != null)
                            {
                                // An exact time match is accepted at once; only otherwise is the
                                // clock window built.
                                bool isWithin100us = GetTime() == retTraceData.GetTime();
                                uint clockT;
                                if (!isWithin100us && Gasket.GetFemtosecondsPerClock(TargetIndex, out clockT) == PASSFAIL.PASS)
                                {
                                    uint maxDeltaClocks = 20;
                                    
                                    // The window half-width is 20 clock periods in the least
                                    // significant word; 12,500 fs per clock gives 250,000. The
                                    // lower bound stops at zero when the window exceeds the entry
                                    // time. The found time counts as in range when
                                    // BrateRen.U96.MinMax returns it unchanged.
                                    BrateRen.U96 delta = new BrateRen.U96(0, 0, maxDeltaClocks * clockT);
                                    BrateRen.U96 min = delta > GetTime() ? new BrateRen.U96(0, 0, 0) : GetTime() - delta;
                                    BrateRen.U96 max = GetTime() + delta;
                                    if (retTraceData.GetTime() == BrateRen.U96.MinMax(min, retTraceData.GetTime(), max))
                                    {
                                        isWithin100us = true;
                                    }
                                }
                                if (isWithin100us)
                                {
                                    codeAddress = retTraceData.GetAddress();
                                    isDataAddressValid = true;
                                }
                            }
                        }
                        break;
                }
            }
            if (!isDataAddressValid)
            {
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }
        // if this is an match arm/set event, note that a match may have occurred in the past, yikes..
        private void GetMatchInPastString(IsArm isArm, ref string matchInPastStr, ref string toolTipMatchStr, ref string toolTipDeltaStr)
        {
            // Fills three strings for arm, set and capture events: the match value line, the short
            // past-match result for the display line, and the delta line for the tooltip. For an
            // arm, delta is match minus counter and only a negative value is late; otherwise delta
            // is counter minus match and any non-zero value is late. An arm with extended match
            // 0x100 and counter 0x105 gives delta -5, shown as " 5 counts late".
            uint matchVal = GetMatchVal();
            toolTipMatchStr = "MATCH VAL:   " + matchVal.ToString("X6") + NL;

            // compute matches..
            int rMatchVal = AshUtil.SignExtend24(matchVal);
            int rCounterVal = AshUtil.SignExtend24(GetCounterVal());
            int rDelta = isArm == IsArm.Yes ? rMatchVal - rCounterVal : rCounterVal - rMatchVal;
            int rDeltaMasked = (int)((uint)rDelta & 0x0ffffff);
            int rDeltaAbs = rDelta >= 0 ? rDelta : -rDelta;

            string deltaStr = " " + rDeltaMasked.ToString("X");
            // Only the non-arm label carries the masked delta in hex, so -5 shows as FFFFFB; the
            // arm label has no number.
            toolTipDeltaStr = isArm == IsArm.Yes ? "MATCH-TCRX" : "CAPTURE-MATCH: " + deltaStr;
            if ((isArm == IsArm.Yes && rDelta < 0) || (isArm == IsArm.No_ && rDelta != 0))
            {
                string bleh = " counts late.   !!! MATCH IN PAST, YIKES !!!";
                matchInPastStr = " " + rDeltaAbs + bleh;
                toolTipDeltaStr += bleh + NL;
            }
            else
            {
                string bleh = " GOOD";
                matchInPastStr = bleh;
                toolTipDeltaStr += bleh + NL;
            }
        }
        #endregion
        #region Find Previous Thread Start Trace Data
        // public to allow layered SortedDictionaries to access.
        public TraceData GetThreadStartTraceData(int chanNum)
        {
            // A thread start returns itself. Other in-thread types ask TraceBuffer for the thread
            // start on the given target and channel at this entry's time. All other types get
            // null, which sends GetLogStr to its symbol lookup.
            TraceData retData = null;
            if (_logType == TraceType.TRACE_TPU_THREAD_START)
            {
                retData = this;
            }
            else if (IsInThreadTraceType(_logType))
            {
                retData = TraceBuffer.FindThreadStartTraceData(TargetIndex, chanNum, _time);
            }
            return retData;
        }
        // public to allow layered SortedDictionaries to access.
        public TraceData GetThreadEndTraceData()
        {
            // Mirror of the start search, using this entry's own channel; a thread start finds its
            // end this way for the duration in its tooltip.
            TraceData retData = null;
            if (_logType == TraceType.TRACE_TPU_THREAD_END)
            {
                retData = this;
            }
            else if (IsInThreadTraceType(_logType))
            {
                retData = TraceBuffer.FindThreadEndTraceData(TargetIndex, ChanNum, _time);
            }
            return retData;
        }
        /// <summary>
        /// Types recorded while a thread runs, for which the owning thread start and end can be
        /// searched and code addresses inferred. Set events, captures, pin changes and counter
        /// changes are not among them.
        /// </summary>
        public static bool IsInThreadTraceType(TraceType traceType)
        {
            return
                TraceType.TRACE_STEP == traceType ||
                TraceType.TRACE_OPCODE_FETCH == traceType ||
                TraceType.TRACE_MEM_RD == traceType ||
                TraceType.TRACE_MEM_WR == traceType ||
                TraceType.TRACE_TPU_THREAD_START == traceType ||
                TraceType.TRACE_TPU_THREAD_END == traceType ||
                TraceType.TRACE_TPU_EVENT_ARM == traceType ||
                TraceType.TRACE_TPU_EVENT_CLR == traceType ||
                TraceType.TRACE_DIVIDER == traceType;
        }
        #endregion

        #region privates
        /// <summary>
        /// These three helpers expand the request latch, the grant latch and the negated grant bits
        /// into channel name lists.
        /// </summary>
        private string GetVerboseSrlStr()
        {
            return GetSrlOrSglVerboseChanListStr(GetServiceRequestLatch());
        }
        private string GetVerboseSglStr()
        {
            return GetSrlOrSglVerboseChanListStr(GetServiceGrantLatch());
        }
        private string GetVerboseNegatedSglBitsStr()
        {
            return GetSrlOrSglVerboseChanListStr(GetNegatedSglBits());
        }
        /// <summary>
        /// Lists the channel name for each set bit, from bit 0 up, separated by commas; 0x00000005
        /// names channels 0 and 2. Zero gives an empty string.
        /// </summary>
        private string GetSrlOrSglVerboseChanListStr(uint val)
        {
            string retStr = "";
            bool isStringStarted = false;
            for (int i = 0; i < 32; i++)
            {
                if (((val >> i) & 0x00000001) != 0)
                {
                    string onChanName = ETpuChannelNames.GetOneETpuChanName(TargetIndex, i,
                        ETpuChannelNames.Flavor.Standard);
                    retStr += (isStringStarted ? ", " : "") + onChanName;
                    isStringStarted = true;
                }
            }
            return retStr;
        }
        /// <summary>
        /// The accessors below read _p0 to _p3 for the current type. Each is meaningful only for
        /// the types whose branch calls it, and several share a word: _p2, for example, is the
        /// counter value, new pin level, grant latch, access value and RAM count.
        /// </summary>
        public uint GetAddress() { return _p0; }
        public bool IsCaptureTcr1() { return _p0 != 0; }
        TPU_SCHEDULE_PRIORITY GetPriority() { return (TPU_SCHEDULE_PRIORITY)_p0; }
        int GetCounterNum() { return (int)_p0 & 0x0003; }
        uint GetServiceRequestLatch() { return _p1; }
        int GetFunctionCode() { return (int)_p1; }
        COUNTER_TICK_TYPE GetCounterType() { return (COUNTER_TICK_TYPE)(int)_p1; }
        /// <summary>
        /// The low four bits of _p1, but only for the arm, set and clear types.
        /// </summary>
        TPU_EVENT TpuEventType
        {
            get { return IsTpuEvent ? (TPU_EVENT)(_p1 & 0x0f) : TPU_EVENT.TPU_EVENT_INVALID; }
        }
        /// <summary>
        /// Bit 4 of _p1 marks an event timed on TCR1, which projected match times require; bit 5
        /// marks a re-arm.
        /// </summary>
        bool IsTcr1TpuEvent() { return (_p1 & 0x00000010) != 0; }
        bool IsReArmEvent { get { return (_p1 & 0x00000020) != 0; } }
        bool IsTpuArmMatchEvent { get { return (_logType == TraceType.TRACE_TPU_EVENT_ARM) && ((TpuEventType == TPU_EVENT.TPU_EVENT_ARM_MRL_A) || (TpuEventType == TPU_EVENT.TPU_EVENT_ARM_MRL_B)); } }
        bool IsTpuSetMrlEvent { get { return (_logType == TraceType.TRACE_TPU_EVENT_SET) && ((TpuEventType == TPU_EVENT.TPU_EVENT_SET_MRL_A) || (TpuEventType == TPU_EVENT.TPU_EVENT_SET_MRL_B)); } }
        /// <summary>
        /// True for the four kinds whose destination is action unit A; all other values, including
        /// unknown ones, count as B.
        /// </summary>
        bool IsCaptureA()
        {
            return
                (_p1 == (uint)TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_MATCH_A) ||
                (_p1 == (uint)TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_TDL_A) ||
                (_p1 == (uint)TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_TDL_B) ||
                (_p1 == (uint)TPU_CAPTURE.TC_ETPU_CAPTURE_A_ON_MATCH_B);
        }

        /// <summary>
        /// Steps and RAM counts are cast from uint to int, so raw values of 0x80000000 and above
        /// become negative.
        /// </summary>
        int GetStepsCnt() { return (int)_p1; }
        uint GetOldPinVal() { return _p1; }
        EXCEPTION_TYPE GetExceptionType() { return (EXCEPTION_TYPE)(int)_p1; }
        public bool IsFreeRunStarting() { return (int)_p1 != 0; }
        ARU_TYPE GetAruType() { return (ARU_TYPE)(int)((_p1 >> 28) & 0x7); }
        WURM_TYPE GetWurmType() { return (WURM_TYPE)(int)(_p1); }
        GTM_MCS_ERROR_ID GetGtmErrorType() { return (GTM_MCS_ERROR_ID)(int)(_p1); }
        ARU_SOURCE GetAruSource() { return (ARU_SOURCE)(int)((_p1 >> 12) & 0xfff); }
        ARU_DESTINATION GetAruDestinaton() { return (ARU_DESTINATION)(int)(_p1 & 0xfff); }
        bool IsCounterTerminalHigh { get { return (_p1 & 0x00000001) != 0; } }
        bool IsWaitStart { get { return (_p1 & 0x00000001) != 0; } }

        /// <summary>
        /// ACB is bits 25-29 of _p2, and the upper value is its low 24 bits.
        /// </summary>
        int GetAruAcb() { return (int)(_p2 >> 25) & 0x1f; }
        int GetAruUpperVal() { return (int)_p2 & 0xffffff; }
        uint GetServiceGrantLatch() { return _p2; }
        uint GetMemAccessVal() { return _p2; }
        uint GetCounterVal() { return _p2; }
        uint GetNewPinVal() { return _p2; }
        int GetRamsCnt() { return (int)_p2; }
        /// <summary>
        /// The same bit as the match-enable flag of thread start entries; it is read only for
        /// memory accesses.
        /// </summary>
        bool IsBadAccess() { return (((_p3 >> 16) & 0x01) != 0); }
        uint GetNegatedSglBits() { return _p3; }
        ETPU_ANGLE_MODE GetAngleMode() { return (ETPU_ANGLE_MODE)(int)_p3; }
        uint GetMatchVal() { return _p3; }
        PIN_TYPE_TRACE GetPinType() { return (PIN_TYPE_TRACE)(int)_p3; }
        NODE_NUM GetNodeNum() { return (NODE_NUM)(int)_p3; }
        /// <summary>
        /// The low five bits of _p3, 0 to 31; used for thread starts and ends.
        /// </summary>
        public int GetEntryIndex() { return (int)_p3 & 0x1f; }
        /// <summary>
        /// The low 16 bits of _p3; bit 16, just above them, is the access fault flag.
        /// </summary>
        MEM_ACCESS_TYPE GetMemAccessType() { return (MEM_ACCESS_TYPE)(int)(_p3 & 0x0000ffff); }

        int GetAruLowerVal() { return (int)_p3; }

        #region Obvservers
        /// <summary>
        /// Returns a new U96 constructed from _time; the code address search compares entries
        /// through it.
        /// </summary>
        public BrateRen.U96 GetTime()
        {
            return new BrateRen.U96(_time);
        }

        /// <summary>
        /// Copies the three words into the existing _time object.
        /// </summary>
        public void SetTime(BrateRen.U96 newTime)
        {
            _time.SetUnitsTo(newTime.Most, newTime.Middle, newTime.Least);
        }
        /// <summary>
        /// Projects when an arm of match A or B will fire, for TCR1-based arms only. The distance
        /// from counter to match, times the TCR1 period, is added to the entry time, or subtracted
        /// when the match is behind. Other entries, a missing period, or a subtraction that would
        /// go below zero return FAIL with a freshly constructed time and the plain explanation.
        /// </summary>
        public PASSFAIL GetProjectedTime(out BrateRen.U96 someTime, out string explanationStr)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            someTime = new BrateRen.U96();
            explanationStr = "projected time";
            if ((_logType == TraceType.TRACE_TPU_EVENT_ARM) && IsTpuArmMatchEvent)
            {
                // compute matches..
                uint matchVal = GetMatchVal();
                uint rCounterVal = GetCounterVal();
                int rMatchVal = AshUtil.SignExtend24(matchVal);
                int rCounterVal2 = AshUtil.SignExtend24(rCounterVal);
                int rDelta = rMatchVal - rCounterVal2;
                int rDeltaAbs = rDelta >= 0 ? rDelta : -rDelta;

                BrateRen.U96 tcr1Period;
                if (IsTcr1TpuEvent() &&
                    Gasket.GetTime(GasketTimeType.GTT_ETPU_TCR1_COUNTER_PERIOD,
                        TargetIndex, out tcr1Period) == PASSFAIL.PASS
                    )
                {
                    BrateRen.U96 delta = tcr1Period;
                    delta *= (uint)rDeltaAbs;
                    if (rDelta >= 0)
                    {
                        someTime = _time + delta;
                        retVal = PASSFAIL.PASS;
                    }
                    else if (_time > delta)
                    {
                        someTime = _time - delta;
                        retVal = PASSFAIL.PASS;
                    }
                    if (retVal == PASSFAIL.PASS)
                    {
                        BrateRen.Clock_String time = new BrateRen.Clock_String();

                        // compute leading nums
                        string matchInPastStr;
                        // The explanation names the latch and shows the projected time in
                        // microseconds with one leading and three trailing digits.
                        string optionalTimeStr = time.ReadTimeStr(ref someTime, TimeUnits.TimeUnitsUs, 1, 3,
                                                    IncludeUnits.TimeUnitsYes, IncludeCommas.TimeCommasYes, out matchInPastStr);
                        explanationStr = TpuEventType == TPU_EVENT.TPU_EVENT_ARM_MRL_A ? 
                            "projected 'Match A' time (" + optionalTimeStr + ")" :
                            TpuEventType == TPU_EVENT.TPU_EVENT_ARM_MRL_B ?
                            "projected 'Match B' time (" + optionalTimeStr + ")" :
                            "";
                    }
                }
            }
            return retVal;
        }
        #endregion
        #endregion
        #endregion
    }
}

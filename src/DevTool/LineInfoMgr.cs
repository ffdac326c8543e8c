/*
 * Holds every line marker (bookmarks, breakpoints, timer points, current-instruction and other
 * markers) in one static list, each tied to a source file by an index into a second static list of
 * unique file names. RegisterFile must hand out a file index before markers for that file are
 * created, whether they are restored from the project XML or made from the editor. Save and
 * restore write and read the persistent kinds as XML elements. Bulk delete, enable and toggle
 * operations change the list, redraw the affected editor lines, and then clear and re-send all
 * breakpoints to the debug engine through Gasket.
 */
using System.Collections.Generic;
using System.Xml;

namespace DevTool
{
    internal class LineInfoMgr
    {
        public static string Happy { get { return "I AM HAPPY"; } }

        /// <summary>
        /// Writes one element per persistent marker, in list order, into the writer's current
        /// element. The element name is picked by the first flag that is set, so a line with no
        /// persistent flag gets null and is skipped. Optional attributes are left out when they
        /// hold the values RestoreProject assumes for a missing attribute: target -1, active true,
        /// trigger always, limit 1 and empty condition or action.
        /// </summary>
        public static void SaveProject(XmlTextWriter writer)
        {
            foreach (LineInfo line in _lineInfoList)
            {
                string element =
                      line.IsBookmark ? "bookmark"
                    : line.IsBkpntSource ? "bkpnt_source"
                    : line.IsBkpntScript ? "bkpnt_script"
                    : line.IsTimerStart ? "timer_start"
                    : line.IsTimerStop ? "timer_stop"
                    : null;

                if (element != null)
                {
                    int fileIndex = line.UniqueFileIndex;
                    // Clamping the index into 0..Count-1 changes it only when it is out of range,
                    // so a mismatch marks a bad index; that marker is skipped and the rest are
                    // still saved.
                    if (fileIndex != AshUtil.MinMaxInt(0, fileIndex, _uniqueFileList.Count - 1))
                    {
                        Gasket.Bug("Invalid unique file index");
                        continue;
                    }

                    // The start element is opened only after the index check, so a skipped marker
                    // leaves no empty element behind.
                    writer.WriteStartElement(element);

                    if (line.TargetIndex >= 0)
                    {
                        ProjectFile.SaveXmlInt(writer, "target_index", line.TargetIndex);
                    }

                    // The path is stored relative to the project, and RestoreProject undoes this
                    // with RemoveProjectRelative before it registers the file.
                    string relFile = ProjectFile.MakeProjectRelative(_uniqueFileList[fileIndex]);
                    writer.WriteAttributeString("file", relFile);
                    ProjectFile.SaveXmlInt(writer, "line", line.FileLine);

                    if (line.HasAsmOffset)
                    {
                        ProjectFile.SaveXmlInt(writer, "asm_offset", line.AsmOffset);
                    }

                    if (line.IsTimer)
                    {
                        ProjectFile.SaveXmlInt(writer, "timer_number", line.TimerNum);
                    }

                    // is_active is written only for disabled markers, because a missing attribute
                    // reads back as active.
                    if (!line.IsActive)
                    {
                        ProjectFile.SaveXmlBool(writer, "is_active", line.IsActive);
                    }

                    ProjectFile.SaveXmlNonDefaultEnum(writer,
                            "hit_count_trigger", line.HitCountTrigger, LineInfo.BkpntHitTrigger.BHT_always);

                    ProjectFile.SaveXmlNonDefaultInt(writer,
                            "hit_count_limit", 1, line.HitCountLimit);

                    if (line.BkpntConditional != "")
                    {
                        writer.WriteAttributeString("bkpnt_cond_expr", line.BkpntConditional);
                    }

                    if (line.BkpntAction != "")
                    {
                        writer.WriteAttributeString("bkpnt_action", line.BkpntAction);
                    }

                    writer.WriteEndElement();
                }
            }
        }

        /// <summary>
        /// Expects the reader on the container element that SaveProject's output sits in. Each
        /// child element becomes at most one LineInfo, and the reader is left just past the
        /// container's end tag.
        /// </summary>
        public static void RestoreProject(XmlReader reader)
        {
            // Makes sure the invalid timer number message is shown at most once per load, even
            // though every such entry is still discarded.
            bool isBreakpointNumberBug = false;

            reader.MoveToContent();

            // A self-closing container has no children or end tag, so consuming it is all that is
            // needed.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }

            // Steps inside the container onto its first child node.
            reader.Read();
            while (!reader.EOF)
            {
                // IsStartElement first skips whitespace and comments, so the else branch runs only
                // on the container's end tag or on text content.
                if (reader.IsStartElement())
                {
                    // A bad number in any attribute throws; the catch reports it and the loop goes
                    // on with the next element, so one bad entry does not stop the load.
                    try
                    {
                        int targetIndex = ProjectFile.ReadXmlInt(reader, -1, "target_index");
                        // The file is registered before the entry is checked, so a file from a
                        // discarded entry still gets a slot in the unique file list.
                        int uniqueFileIndex = RegisterFile(ProjectFile.RemoveProjectRelative(reader["file"]));
                        // Convert.ToInt32 returns 0 for a missing attribute and throws
                        // FormatException for text that is not a number.
                        int fileLineNum = System.Convert.ToInt32(reader["line"]);
                        int assemblyOffset = ProjectFile.ReadXmlInt(reader, -1, "asm_offset");
                        string timerNumStr = reader["timer_number"];
                        // A missing timer_number becomes -1, which is ignored for non-timer types.
                        int timerNum = timerNumStr == null ? -1 : System.Convert.ToInt32(timerNumStr);

                        // Element names are matched without regard to case; any other name gives
                        // Invalid and the entry is dropped further down.
                        LineInfo.Type type =
                                AshUtil.StrEqualsCaseIgnore("bkpnt_source", reader.Name) ? LineInfo.Type.BkpntSource
                                : AshUtil.StrEqualsCaseIgnore("bkpnt_script", reader.Name) ? LineInfo.Type.BkpntScript
                                : AshUtil.StrEqualsCaseIgnore("bookmark", reader.Name) ? LineInfo.Type.Bookmark
                                : AshUtil.StrEqualsCaseIgnore("timer_start", reader.Name) ? LineInfo.Type.TimerStart
                                : AshUtil.StrEqualsCaseIgnore("timer_stop", reader.Name) ? LineInfo.Type.TimerStop
                                : LineInfo.Type.Invalid;

                        bool isActive = ProjectFile.ReadXmlBool(reader, true, "is_active");

                        LineInfo.BkpntHitTrigger hitTrigger =
                            ProjectFile.ReadXmlEnum<LineInfo.BkpntHitTrigger>(reader,
                                LineInfo.BkpntHitTrigger.BHT_always, "hit_count_trigger");

                        int hitCountLimit = ProjectFile.ReadXmlInt(reader, 1, "hit_count_limit");

                        string bkpntConditional = reader["bkpnt_cond_expr"];
                        string bkpntAction = reader["bkpnt_action"];

                        // Timer entries count as duplicates only when the timer number also
                        // matches, so the same line can carry timer points for different timers.
                        bool duplicate = IsDuplicate(type, uniqueFileIndex, fileLineNum, timerNum);

                        bool invalidTimerNumber = LineInfo.IsTimerType(type) && !LineInfo.IsValidTimerNum(timerNum);
                        if (invalidTimerNumber && !isBreakpointNumberBug)
                        {
                            Gasket.Bug(
                                  "In invalid timer number in an environment file has been encountered" + NL +
                                  "and is being discarded"
                            );
                            isBreakpointNumberBug = true;
                        }

                        // In an unattended regression run (auto run, quiet mode and a valid log
                        // file name), saved breakpoints are not loaded, while bookmarks and timer
                        // points still are.
                        bool inhibitAutomaticBptJustForScriptRegrTests =
                                CmdLine.AutoRun
                                && CmdLine.QuietMode
                                && CmdLine.LogFileName.IsValidName()
                                && (type == LineInfo.Type.BkpntScript || type == LineInfo.Type.BkpntSource);

                        if (!inhibitAutomaticBptJustForScriptRegrTests
                            && !duplicate
                            && uniqueFileIndex >= 0
                            && type != LineInfo.Type.Invalid
                            && !invalidTimerNumber)
                        {
                            // Restored markers are created with no tab page or tooltip;
                            // AddOneLineInfo passes them only when it rebuilds a marker for an
                            // open editor.
                            LineInfo line = new LineInfo(
                                targetIndex,
                                uniqueFileIndex,
                                type,
                                fileLineNum,
                                assemblyOffset,
                                timerNum,
                                isActive,
                                null,
                                null
                            );

                            line.HitCountTrigger = hitTrigger;
                            line.HitCountLimit = hitCountLimit;

                            // A missing condition or action attribute leaves the LineInfo's own
                            // value as it is.
                            if (bkpntConditional != null)
                            {
                                line.BkpntConditional = bkpntConditional;
                            }

                            if (bkpntAction != null)
                            {
                                line.BkpntAction = bkpntAction;
                            }

                            Add(line);
                        }
                    }
                    catch
                    {
                        Gasket.Error("Problems encountered reading project file (Line Info)");
                    }

                    // Skip moves past the whole element, including any children, to the next
                    // sibling, whether or not the entry was kept.
                    reader.Skip();
                }
                else
                {
                    reader.Read();      // advance to next element (if any)
                    return;
                }
            }
        }
        /// <summary>
        /// Chooses a bulk breakpoint action by comparing the sender with specific menu items and
        /// toolbar buttons, so a menu item and its toolbar button do the same thing. Script
        /// breakpoints can only be deleted in bulk; enable and disable act on source breakpoints.
        /// The breakpoint window is refreshed after every branch, including the unsupported one.
        /// </summary>
        public static void HandleBkpntCommand(object sender)
        {
            MainForm _ = MainForm.Form;
            // The active target limits which breakpoints are affected, through the target filter
            // in GetAndDeleteAll and GetAndEnableDisableBkpnts.
            int targetIndex = Gasket.GetActiveTarget();

            if (sender == _.appMenuBkpntsDeleteAllSource
                || sender == _.toolStripBtnDeleteAllBkpnts)
            {
                LineInfoMgr.GetAndDeleteAll(LineInfo.Type.BkpntSource, targetIndex);
            }
            else if (sender == _.appMenuBkpntsDeleteAllScript)
            {
                LineInfoMgr.GetAndDeleteAll(LineInfo.Type.BkpntScript, targetIndex);
            }
            else if (sender == _.appMenuBkpntsEnableAllSource
                || sender == _.toolStripBtnEnableAllBkpnts)
            {
                LineInfoMgr.GetAndEnableDisableBkpnts(LineInfo.Type.BkpntSource, targetIndex, true);
            }
            else if (sender == _.appMenuBkpntsDisableAllSource
                || sender == _.toolStripBtnDisableAllBkpnts)
            {
                LineInfoMgr.GetAndEnableDisableBkpnts(LineInfo.Type.BkpntSource, targetIndex, false);
            }
            else
            {
                Gasket.Bug("This breakpoint operation is not yet supported, sorry");
            }

            MainForm.BkpntWindowHandle.Refresh(TabPageInfo.RefreshType.Other);
        }
        /// <summary>
        /// Returns the index of a name that IsSameName treats as equal, or appends the name and
        /// returns its new index. Nothing in this class removes names, so an index stays valid for
        /// the whole session and can be stored in markers and saved files.
        /// </summary>
        public static int RegisterFile(FileName fileName)
        {
            foreach(FileName fn in _uniqueFileList)
            {
                if (fileName.IsSameName(fn))
                {
                    return _uniqueFileList.IndexOf(fn);
                }
            }

            _uniqueFileList.Add(fileName);
            return _uniqueFileList.IndexOf(fileName);
        }
        /// <summary>
        /// Returns every marker of any type in the file, as a new list, so callers may add or
        /// remove markers while they loop over the result.
        /// </summary>
        public static List<LineInfo> Get(int uniqueFileIndex)
        {
            List<LineInfo> list = new List<LineInfo>();
            foreach (LineInfo line in _lineInfoList)
            {
                if (line.UniqueFileIndex == uniqueFileIndex)
                {
                    list.Add(line);
                }
            }
            return list;
        }
        static readonly string NL = System.Environment.NewLine;

        /// <summary>
        /// Return list of all of a type at this index
        /// </summary>
        public static List<LineInfo> GetAllOfType(LineInfo.Type type, int uniqueFileIndex)
        {
            List<LineInfo> list = new List<LineInfo>();
            foreach (LineInfo line in _lineInfoList)
            {
                if (line.UniqueFileIndex == uniqueFileIndex && line.LineType == type)
                {
                    list.Add(line);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a new list of every breakpoint of either kind across all files and targets, so
        /// ReInsertAllLineInfoIntoDll can remove failures without touching the list it is looping
        /// over.
        /// </summary>
        public static List<LineInfo> GetAllBkpnts()
        {
            List<LineInfo> list = new List<LineInfo>();
            foreach (LineInfo line in _lineInfoList)
            {
                if (LineInfo.IsBkpntType(line.LineType))
                {
                    list.Add(line);
                }
            }
            return list;
        }
        /// <summary>
        /// The old marker must be in the list: IndexOf returns -1 when it is not, and indexing with
        /// -1 throws.
        /// </summary>
        public static void Exchange(LineInfo old, LineInfo newLineInfo)
        {
            int index = _lineInfoList.IndexOf(old);
            _lineInfoList[index] = newLineInfo;
        }
        /// <summary>
        /// Each pass removes the marker found for the first entry's file, type and line. That is
        /// the first entry itself or a later one with the same key, so the list shrinks on every
        /// pass and the loop ends. RemoveFileLineInfo also takes each marker out of the sidebar.
        /// </summary>
        public static void Reset()
        {
            while(_lineInfoList.Count > 0)
            {
                LineInfo.Type type = _lineInfoList[0].LineType;
                int lineNumber = _lineInfoList[0].FileLine;
                LineInfoMgr.RemoveFileLineInfo(_lineInfoList[0].UniqueFileIndex, type, lineNumber);
            }
        }

        /// <summary>
        /// Deletes every marker of one type that passes the target filter, takes it out of the
        /// sidebar and redraws its editor line if the file is open in a tab. For breakpoint types
        /// the engine's breakpoints are then rebuilt.
        /// </summary>
        public static void GetAndDeleteAll(LineInfo.Type type, int targetIndex)
        {
            List<LineInfo> removeList = new List<LineInfo>();
            foreach (LineInfo line in _lineInfoList)
            {
                // The filter keeps markers of the given target, markers with no target (-1), and
                // every marker when the caller passes -1 for all targets.
                if (line.TargetIndex == targetIndex
                    || line.TargetIndex == -1
                    || targetIndex == -1)
                {
                    if (type == LineInfo.Type.Bookmark)
                    {
                        if (line.IsBookmark)
                        {
                            removeList.Add(line);
                        }
                    }
                    else if (type == LineInfo.Type.PC)
                    {
                        if (line.IsPc)
                        {
                            removeList.Add(line);
                        }
                    }
                    else if (type == LineInfo.Type.Context)
                    {
                        if (line.IsContext)
                        {
                            removeList.Add(line);
                        }
                    }
                    else if (type == LineInfo.Type.CurrentScript)
                    {
                        if (line.IsCurrentScript)
                        {
                            removeList.Add(line);
                        }
                    }
                    else if (type == LineInfo.Type.BkpntScript)
                    {
                        if (line.IsBkpntScript)
                        {
                            removeList.Add(line);
                        }
                    }
                    else if (type == LineInfo.Type.BkpntSource)
                    {
                        if (line.IsBkpntSource)
                        {
                            removeList.Add(line);
                        }
                    }
                    else
                    {
                        // The break leaves the whole scan on the first marker that passes the
                        // filter, so for an unsupported type nothing is collected and nothing is
                        // deleted.
                        Gasket.Bug("'Type' not supported, GetAndDeleteAll();");
                        break;
                    }
                }
            }
            // Markers are collected first and removed here, because removing from _lineInfoList
            // while a foreach is running over it would throw.
            foreach (LineInfo del in removeList)
            {
                _lineInfoList.Remove(del);
                del.RemoveSidebar();
                System.Windows.Forms.TabPage tp = TabPageMgr.FindFile(del.FileName);
                if (tp != null)
                {
                    TabPageInfo tpi = TabPageMgr.FindTabPageInfo(tp);
                    EditableFile ef = tpi as EditableFile;
                    if (ef != null)
                    {
                        try
                        {
                            // The marker is already out of the list, so redrawing its view line
                            // paints the line without the marker. A failure is reported with an
                            // identifying code and does not stop the other deletions.
                            int viewLine = del.GetViewLineNum(ef.MixedAssembly);
                            ef.ColorOneViewLine(viewLine);
                        }
                        catch (System.Exception x)
                        {
                            Gasket.Bug(x, 0xA7A24058);
                        }
                    }
                }
            }

            // Only breakpoint changes have to reach the debug engine; bookmarks and current-line
            // markers live only in the editor.
            if (type == LineInfo.Type.BkpntScript || type == LineInfo.Type.BkpntSource)
            {
                // note: must not be editing code now
                if (!RunMgr.IsEditingCode)
                {
                    ReInsertAllLineInfoIntoDll();
                }
            }
        }
        /// <summary>
        /// Uses the same target filter as GetAndDeleteAll, but only accepts the two breakpoint
        /// types; any other type reports and collects nothing. Every matching breakpoint gets the
        /// new active state, and then all breakpoints are sent to the engine again unless code is
        /// being edited.
        /// </summary>
        public static void GetAndEnableDisableBkpnts(LineInfo.Type type, int targetIndex, bool enable)
        {
            List<LineInfo> list = new List<LineInfo>();
            foreach (LineInfo line in _lineInfoList)
            {
                if (line.TargetIndex == targetIndex
                    || line.TargetIndex == -1
                    || targetIndex == -1)
                {
                    if (type == LineInfo.Type.BkpntScript)
                    {
                        if (line.IsBkpntScript)
                        {
                            list.Add(line);
                        }
                    }
                    else if (type == LineInfo.Type.BkpntSource)
                    {
                        if (line.IsBkpntSource)
                        {
                            list.Add(line);
                        }
                    }
                    else
                    {
                        Gasket.Bug("'Type' not supported, GetAndDeleteAll();");
                        break;
                    }
                }
            }
            foreach (LineInfo line in list)
            {
                line.SetActiveStatus(enable);
            }

            if (!RunMgr.IsEditingCode)
            {
                ReInsertAllLineInfoIntoDll();
            }
        }
        /// <summary>
        /// Add line info
        /// </summary>
        public static void Add (LineInfo newLineInfo)
        {
            _lineInfoList.Add(newLineInfo);
        }
        public static bool IsDuplicate(LineInfo.Type type, int uniqueFileIndex, int fileLineNum, int timerNum)
        {
            foreach (LineInfo lineInfo in _lineInfoList)
            {
                // match uniqueFileIndex
                if (type == lineInfo.LineType
                    && uniqueFileIndex == lineInfo.UniqueFileIndex
                    && fileLineNum == lineInfo.FileLine)
                {
                    if (!LineInfo.IsTimerType(type)
                        || lineInfo.TimerNum == timerNum)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        public static void Remove(LineInfo delLineInfo)
        {
            _lineInfoList.Remove(delLineInfo);
        }

        /// <summary>
        /// Removes at most one marker; when several share the same file, type and line, the last
        /// one in list order is the one removed. The sidebar marker is removed but the editor line
        /// is not redrawn.
        /// </summary>
        public static void RemoveFileLineInfo(int uniqueFileIndex, LineInfo.Type type, int fileLineNum)
        {
            LineInfo delLineInfo = null;
            foreach (LineInfo lineInfo in _lineInfoList)
            {
                if (uniqueFileIndex == lineInfo.UniqueFileIndex
                    && lineInfo.LineType == type
                    && lineInfo.FileLine == fileLineNum)
                {
                    delLineInfo = lineInfo;
                }
            }
            if (delLineInfo != null)
            {
                delLineInfo.RemoveSidebar();
                _lineInfoList.Remove(delLineInfo);
            }
        }

        /// <summary>
        /// Drops the markers from the list only; it does not touch their sidebar markers or redraw
        /// their editor lines.
        /// </summary>
        public static void RemoveAllLineInfoType(LineInfo.Type type, int uniqueFileIndex)
        {
            List<LineInfo> remList = new List<LineInfo>();
            foreach (LineInfo lineInfo in _lineInfoList)
            {
                if (lineInfo.LineType == type && lineInfo.UniqueFileIndex == uniqueFileIndex)
                {
                    remList.Add(lineInfo);
                }
            }
            foreach (LineInfo lineInfo in remList)
            {
                _lineInfoList.Remove(lineInfo);
            }
        }

        /// <summary>
        /// Null is ignored, and the sidebar marker is removed even when the marker is no longer in
        /// the list. The editor line is redrawn only when the marker was in the list, and only
        /// after removal, so it is painted without the marker.
        /// </summary>
        public static void RemoveOneLineInfo(LineInfo lineInfo)
        {
            if (lineInfo != null)
            {
                lineInfo.RemoveSidebar();
                if (_lineInfoList.IndexOf(lineInfo) >= 0)
                {
                    _lineInfoList.Remove(lineInfo);

                    TabPageInfo tpi = lineInfo.GetTabPageInfo();
                    if (tpi != null)
                    {
                        EditableFile ef = tpi as EditableFile;
                        if (ef != null)
                        {
                            MixedAssembly ma = ef.MixedAssembly;
                            int viewLineNum = lineInfo.GetViewLineNum(ma);
                            ef.ColorOneViewLine(viewLineNum);
                        }
                        else
                        {
                            Gasket.Bug("Un-expectedly removing line information from a non editable file");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Non-timer markers of the type are all removed; timer markers are removed only when
        /// IsTimerMatch accepts the given timer number. Each goes through RemoveOneLineInfo, so
        /// sidebars and editor lines are updated as well.
        /// </summary>
        public static void RemoveAllLineInfo(LineInfo.Type type, int timerNum)
        {
            List<LineInfo> removeInfoList = new List<LineInfo>();
            foreach (LineInfo lineInfo in _lineInfoList)
            {
                if (lineInfo.LineType == type)
                {
                    if (!lineInfo.IsTimer || lineInfo.IsTimerMatch(type, timerNum))
                    {
                        removeInfoList.Add(lineInfo);
                    }
                }
            }
            foreach(LineInfo removeInfo in removeInfoList)
            {
                RemoveOneLineInfo(removeInfo);
            }
        }

        public static bool IsTypeAtFileLine(int uniqueFileIndex, LineInfo.Type type, int timerNum, int fileLine)
        {
            return GetTypeAtFileLine(uniqueFileIndex, type, timerNum, fileLine) != null;
        }
        /// <summary>
        /// Return a specific type at file:line, return null if not present.
        /// </summary>
        public static LineInfo GetTypeAtFileLine(int uniqueFileIndex, LineInfo.Type type, int timerNum, int fileLine)
        {
            foreach (LineInfo lineInfo in _lineInfoList)
            {
                if (!lineInfo.IsTimer || lineInfo.TimerNum == timerNum)
                {
                    if (uniqueFileIndex == lineInfo.UniqueFileIndex
                         && fileLine == lineInfo.FileLine
                         && type == lineInfo.LineType)
                    {
                        return lineInfo;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Holds the Id, not the list position, of the bookmark last returned by GetNextBookmark,
        /// or -1 for none, so the cycle can continue after other markers are added or removed.
        /// </summary>
        static int lastFoundBookmarkUniqueId = -1;
        /// <summary>
        /// Return next bookmark, wraps around, returns null if none found.
        /// </summary>
        public static LineInfo GetNextBookmark()
        {
            // The search below starts one place after this index, so when no current bookmark is
            // found, entry 0 is checked last.
            int index = 0;

            // find index of current bookmark (0 if none)
            foreach (LineInfo lineInfo in _lineInfoList)
            {
                if (lineInfo.Id == lastFoundBookmarkUniqueId)
                {
                    index = _lineInfoList.IndexOf(lineInfo);
                    break;
                }
            }
            // Search all items circularly to wrap around if needed.
            // Starts search at the beginning if no current bookmark found.
            LineInfo nextLineInfo = null;
            // Example: with 5 entries and the current bookmark at index 2, the indexes checked are
            // 3, 4, 0, 1 and 2, so the current bookmark is found again only when it is the only
            // one. An empty list skips the loop and returns null without dividing by zero.
            for (int i = 0; i < _lineInfoList.Count; ++i)
            {
                int searchIdx = (index + i + 1) % _lineInfoList.Count;
                if (_lineInfoList[searchIdx].LineType == LineInfo.Type.Bookmark)
                {
                    nextLineInfo = _lineInfoList[searchIdx];
                    lastFoundBookmarkUniqueId = nextLineInfo.Id;
                    break;
                }
            }
            return nextLineInfo;
        }
        /// <summary>
        /// Return FileName at index point, asserts if not found
        /// </summary>
        public static FileName GetFileName(int uniqueFileIndex)
        {
            // A clamp that changes the index means it is outside 0..Count-1, and that is reported
            // as fatal before the list is indexed.
            if (uniqueFileIndex != AshUtil.MinMaxInt(0, uniqueFileIndex, _uniqueFileList.Count - 1))
            {
                Gasket.FatalBug("Invalid unique file id passed to LineInfoMgr.GetFileName();");
            }
            return _uniqueFileList[uniqueFileIndex];
        }

        /// <summary>
        /// Clears every breakpoint in the engine and sends each one again with its location, active
        /// state, hit-count settings, condition, action and Id. Breakpoints the engine rejects are
        /// reported and removed from the list, so the list and the engine agree afterwards.
        /// </summary>
        public static void ReInsertAllLineInfoIntoDll()
        {
            Gasket.DeleteAllBkpnts();

            List<LineInfo> removeLineInfoList = new List<LineInfo>();

            foreach (LineInfo lineInfo in GetAllBkpnts())
            {
                // For a source breakpoint the engine gets the file line together with the assembly
                // offset.
                int fileLineNumber = lineInfo.FileLine;
                bool isBkpntSource = lineInfo.IsBkpntSource;
                int assemblyOffset = lineInfo.AsmOffset;
                bool isActive = lineInfo.IsActive;

                PASSFAIL ok =

                Gasket.AddBkpnt(
                        lineInfo.FileName.Read(),
                        fileLineNumber,
                        isBkpntSource,
                        assemblyOffset,
                        isActive,
                        lineInfo.HitCountCurrent,
                        (int)lineInfo.HitCountTrigger,
                        lineInfo.HitCountLimit,
                        lineInfo.BkpntConditional,
                        lineInfo.BkpntAction,
                        lineInfo.Id
                 );

                if (ok != PASSFAIL.PASS)
                {
                    string message =
                        "The following breakpoint is invalid and is being removed" + NL + NL +
                        "   File:  " + lineInfo.FileName.Name + NL +
                        "   Line:  " + lineInfo.FileLine.ToString();

                    // In an auto run, the message adds advice on command-line options, because a
                    // message that waits for the user would stall the test.
                    if (CmdLine.AutoRun)
                    {
                        message +=
                            NL + NL + "Note 1: When auto-running a regression test" + NL +
                            "using the -AutoRun command line option " + NL +
                            "it is suggested to also use -q and -lf5=<LogFile> command line options" + NL +
                            "such that messages do not halt the simulation." + NL + NL +
                            "Note 2: When auto-running a regression test" + NL +
                            "it is suggested to use the -NoEnvFile command line option" + NL +
                            "such that breakpoints, etc do not get loaded " + NL +
                            "that might otherwise halt the simulation or cause a failure." + NL +
                            "-ws=<WarningNum> may also be needed to suppress messages" + NL +
                            "that would otherwise cause the test to fail" + NL +
                            "and that are normally suppressed within the environment file"
                        ;
                    }

                    Gasket.Info(message);
                    removeLineInfoList.Add(lineInfo);
                }
            }

            // Failures are removed only after every breakpoint has been sent, using the file, type
            // and line of each failed marker.
            foreach (LineInfo lineInfo in removeLineInfoList)
            {
                RemoveFileLineInfo(lineInfo.UniqueFileIndex, lineInfo.LineType, lineInfo.FileLine);
            }
        }
        /// <summary>
        /// Get returns a new list, so AddOneLineInfo can remove and re-add markers in _lineInfoList
        /// while this loop runs. Each marker is moved to its nearest valid line without toggling.
        /// </summary>
        public static void MoveAllFilesLineInfoToValidLines(int _uniqueFileIndex)
        {
            // can't foreach with removeal from a list at same time
            foreach (LineInfo lineInfo in Get(_uniqueFileIndex))
            {
                AddOneLineInfo(lineInfo, true, false);
            }
        }
        /// <summary>
        /// Does for every file what MoveAllFilesLineInfoToValidLines does for one, working from a
        /// copy made before any marker is moved.
        /// </summary>
        public static void MoveAllLineInfoToValidLines()
        {
            // can't foreach with removeal from a list at same time
            List<LineInfo> list = new List<LineInfo>();
            foreach (LineInfo lineInfoOrig in _lineInfoList)
            {
                list.Add(lineInfoOrig);
            }
            foreach (LineInfo lineInfoCopy in list)
            {
                AddOneLineInfo(lineInfoCopy, true, false);
            }
        }

        /// <summary>
        /// Places one breakpoint or current-instruction marker; other types return PASS and are
        /// left unchanged. With isMoveToValidLine the engine shifts the line and offset to the
        /// nearest valid code line. A marker that ends up where an identical one already exists is
        /// dropped, and a toggle removes both, which clears the line. A moved marker is rebuilt at
        /// its new position with its settings copied. Returns FAIL only when no valid line is
        /// found.
        /// </summary>
        public static PASSFAIL AddOneLineInfo(LineInfo lineInfo, bool isMoveToValidLine, bool isToggle)
        {
            PASSFAIL rc = PASSFAIL.PASS;
            int targetIndex = lineInfo.TargetIndex;
            int uniqueFileIndex = lineInfo.UniqueFileIndex;
            LineInfo.Type type = lineInfo.LineType;
            int fileLineNum = lineInfo.FileLine;
            int asmOffset = lineInfo.AsmOffset;
            int timerNum = lineInfo.TimerNum;
            // Null when the file is not open in an editable tab; then the marker is still placed,
            // but no line is redrawn.
            EditableFile ef = lineInfo.GetTabPageInfo() as EditableFile;
            bool isCommentLine = false;

            if (lineInfo.IsBkpntScript || lineInfo.IsBkpntSource || lineInfo.IsPc)
            {
                string fileName = lineInfo.FileName.Read();
                bool isSource = lineInfo.IsBkpntSource || lineInfo.IsPc;
                // can only add breakpoints and current instruction to valid lines
                if (isMoveToValidLine
                    && Gasket.FindNearestValidLine(
                        fileName, isSource, ref fileLineNum, ref asmOffset) != PASSFAIL.PASS)
                {
                    // Marks the marker as already removed, so the unmoved branch further down does
                    // not add it back.
                    isCommentLine = true;
                    RemoveOneLineInfo(lineInfo);
                    rc = PASSFAIL.FAIL;
                }
                // check for already existing identical line
                LineInfo tmpLineInfo = GetTypeAtFileLine(uniqueFileIndex, type, timerNum, fileLineNum);

                // The existing marker is kept and the incoming one removed; with isToggle the
                // existing one goes too, so a second toggle on a marked line clears it.
                if (tmpLineInfo != null && tmpLineInfo != lineInfo)
                {
                    // there is an existing identical line at the same file line number
                    RemoveOneLineInfo(lineInfo);
                    if (isToggle)
                    {
                        RemoveOneLineInfo(tmpLineInfo);
                    }
                }
                else if (tmpLineInfo == null)
                {
                    // legal valid non existing line
                    if (fileLineNum != lineInfo.FileLine || asmOffset != lineInfo.AsmOffset)
                    {
                        RemoveOneLineInfo(lineInfo);
                        bool isActive               = lineInfo.IsActive;
                        int hitCountCurrent         = lineInfo.HitCountCurrent;
                        int hitCountLimit           = lineInfo.HitCountLimit;
                        LineInfo.BkpntHitTrigger hitCountTrigger = lineInfo.HitCountTrigger;
                        string bkpntConditional     = lineInfo.BkpntConditional;
                        string bkpntAction          = lineInfo.BkpntAction;
                        // A negative line from the engine means no valid line, so the marker,
                        // already removed above, is not rebuilt.
                        if (fileLineNum >= 0)
                        {
                            System.Windows.Forms.TabPage tabPage = ef?._tabPage;
                            System.Windows.Forms.ToolTip tooTip = ef?.ToolTip;
                            // Unlike restored markers, the rebuilt marker is bound to the editor's
                            // tab page and tooltip when the file is open.
                            lineInfo = new LineInfo(targetIndex, 
                                            uniqueFileIndex, type, fileLineNum, asmOffset, timerNum, isActive, tabPage, tooTip);
                            lineInfo.HitCountCurrent = hitCountCurrent;
                            lineInfo.HitCountLimit = hitCountLimit;
                            lineInfo.HitCountTrigger = hitCountTrigger;
                            lineInfo.BkpntConditional = bkpntConditional;
                            lineInfo.BkpntAction = bkpntAction;
                            Add(lineInfo);
                            if (ef != null)
                            {
                                int viewLineNum = lineInfo.GetViewLineNum(ef.MixedAssembly);
                                ef.ColorOneViewLine(viewLineNum);
                            }
                        }
                    }
                    else
                    {
                        // make sure not already added if !isMoveToValidLine
                        if (_lineInfoList.IndexOf(lineInfo) < 0
                            && !isCommentLine)
                        {
                            Add(lineInfo);
                            if (ef != null)
                            {
                                int viewLineNum = lineInfo.GetViewLineNum(ef.MixedAssembly);
                                ef.ColorOneViewLine(viewLineNum);
                            }
                        }
                    }
                }
                // Only toggles come from direct user edits, so only they refresh the breakpoint
                // window here.
                if (isToggle)
                {
                    MainForm.BkpntWindowHandle.Refresh(TabPageInfo.RefreshType.Other);
                }
            }
            return rc;
        }

        /// <summary>
        /// Builds a short debug listing: the total count, then at most 12 entries. Search markers
        /// are limited to the first three: searchCount++ &gt; 2 is false for counts 0, 1 and 2.
        /// Skipped search markers do not count toward the 12, because count++ &gt; 10 is checked
        /// only after an entry has been added and breaks after the 12th.
        /// </summary>
        public static string Info
        {
            get
            {
                string s = "TOTAL: " + _lineInfoList.Count.ToString() + NL;
                int count = 0;
                int searchCount = 0;
                foreach (LineInfo lineInfo in _lineInfoList)
                {
                    if (lineInfo.IsSearch)
                    {
                        if (searchCount++ > 2)
                            continue;
                    }
                    s += lineInfo.ToString() + NL;
                    if (count++ > 10)
                        break;
                }
                return s;
            }
        }

        // uniqueFileIndex - list of unique file names such that we
        //    don't copy strings everywhere for each line, just index.
        static List<LineInfo> _lineInfoList = new List<LineInfo>();
        /// <summary>
        /// Entries are only ever appended, so every index held by a LineInfo or written by
        /// SaveProject stays valid.
        /// </summary>
        static List<FileName> _uniqueFileList = new List<FileName>();
    }
}

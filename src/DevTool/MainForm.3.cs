/*
 * Watches project files on a background thread, reacts on the UI side when those files change or
 * vanish, and loads, creates or converts projects while restoring the default window layout.
 * FileWatcherWorker sleeps on an event and then drains a queue of work lists. For each file it can
 * run a preprocessor to rebuild the node's dependency list. Under FileWatcherLock it sorts
 * out-of-date files into shared changed, deleted and refresh lists, which FileChangedHandler,
 * FileDeletedHandler and FileDepRefreshHandler then act on. ChangeProject runs a whole load under
 * ProjectFile.CodeRefLock in a fixed order: BeforeProjectLoad, one of three branches (legacy,
 * existing, new), MiddleProjectLoad, then AfterProjectLoad.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs forever as the watcher thread, sleeping on _fileWatcherEvent until work is
        /// signalled. Each wake drains every queued work list front-first, and the thread returns
        /// only when _fileWatcherShutdown is set. The shutdown flag is checked on wake, before each
        /// file, every 60 ms while the preprocessor runs, and in each throttle sleep, so shutdown
        /// never waits long. At the end of a pass it clears _fileWatcherThreadActive and, if any
        /// dependency list was rebuilt, sets _fileWatcherNodeImageUpdate.
        /// </summary>
        private void FileWatcherWorker()
        {
            MasterLog.Delta(LogType.FileWatcher, "START FileWatcherWorker(); (thread)");
            for (; ; )
            {
                // Blocks until another thread signals that work lists are queued or that shutdown
                // is requested.
                _fileWatcherEvent.WaitOne();
                if (_fileWatcherShutdown)
                {
                    MasterLog.Delta(LogType.FileWatcher, "END   FileWatcherWorker():1; (thread)");
                    return;
                }
                // Becomes true when at least one node receives a new dependency list during this
                // pass. It is turned into _fileWatcherNodeImageUpdate after the queue is empty.
                bool crcChanged = false;
                while (_fileWatcherWorkerListList.Count > 0)
                {
                    // The list is consumed from the front and is removed from the queue only after
                    // all its files are handled, so the producer sees it as pending until then.
                    List<FileWatcherInputData> workList = _fileWatcherWorkerListList[0];
                    MasterLog.Delta(LogType.FileWatcher, "START FileWatcherWorker(); (work list: " + workList.Count.ToString() + " files)");
                    try
                    {
                        if (workList != null)
                        {
                            // Times the per-file work so the thread can sleep for a share of it.
                            // It is restarted after each preprocessor run and after each throttle,
                            // so it measures parsing and list sorting, not the preprocessor's own
                            // run time.
                            Stopwatch sw = new Stopwatch();
                            sw.Start();
                            while (workList.Count > 0)
                            {
                                // The entry stays at the head of workList until it has been fully
                                // handled. A shutdown return therefore leaves it unremoved.
                                FileWatcherInputData input = workList[0];
                                if (_fileWatcherShutdown)
                                {
                                    MasterLog.Delta(LogType.FileWatcher, "END   FileWatcherWorker():2; (thread)");
                                    return;
                                }
                                // The preprocessor runs only for entries that carry both start
                                // info and a project node. Other entries skip straight to the
                                // timestamp check under the lock.
                                if (input._psi != null && input._node != null)
                                {
                                    MasterLog.Delta(LogType.FileWatcher, "PROC  FileWatcherWorker() get dep for " + input._di.GetFileName.Name);
                                    using (Process cppProcess = new Process())
                                    {
                                        // A fresh buffer for each run, so dependency output from
                                        // the previous file never mixes into this one.
                                        // CppOutputHandler is attached as the output handler just
                                        // below.
                                        _fileWatcherCppDependStr = new StringBuilder(10000);
                                        DateTime procStartTime = DateTime.Now;
                                        bool isValid = true;
                                        cppProcess.StartInfo = input._psi;
                                        cppProcess.OutputDataReceived += new DataReceivedEventHandler(CppOutputHandler);
                                        cppProcess.Start();
                                        cppProcess.BeginOutputReadLine();
                                        // Polls in 60 ms slices instead of waiting once, so a
                                        // shutdown request or the CppTimeoutMs limit can interrupt
                                        // a preprocessor that hangs.
                                        while (!cppProcess.WaitForExit(60))
                                        {
                                            if (_fileWatcherShutdown)
                                            {
                                                // Kill can throw if the process has already exited
                                                // between the poll and this call. The exception is
                                                // ignored because the thread returns either way.
                                                try
                                                {
                                                    cppProcess.Kill();
                                                }
                                                catch
                                                {
                                                }
                                                MasterLog.Delta(LogType.FileWatcher, "END   FileWatcherWorker():3; (thread)");
                                                return;
                                            }
                                            if ((DateTime.Now - procStartTime).TotalMilliseconds > CppTimeoutMs)
                                            {
                                                // Same race as above. After a timeout the run is
                                                // marked invalid, and the node's dependency list is
                                                // cleared further down.
                                                try
                                                {
                                                    cppProcess.Kill();
                                                }
                                                catch
                                                {
                                                }
                                                isValid = false;
                                                MasterLog.Delta(LogType.FileWatcher, "PROC  FileWatcherWorker() timeout on CPP : " + input._di.GetFileName.Name);
                                                break;
                                            }
                                        }
                                        string dependText = "";
                                        if (isValid)
                                        {
                                            // The parameterless WaitForExit also waits for
                                            // asynchronous output reading to finish, so the buffer
                                            // holds every line before it is read. A non-zero exit
                                            // code makes the whole result invalid.
                                            cppProcess.WaitForExit();
                                            dependText = _fileWatcherCppDependStr.ToString();
                                            if (cppProcess.ExitCode != 0)
                                            {
                                                isValid = false;
                                            }
                                        }
                                        sw.Reset();
                                        sw.Start();
                                        if (isValid)
                                        {
                                            // Splits the output on any line ending style. The file
                                            // itself is always the first entry, and later lines
                                            // are added only if not already present. For example,
                                            // output "a.h\nb.h\na.h" for x.c gives the list [x.c,
                                            // a.h, b.h].
                                            string[] depLines = Regex.Split(dependText.Trim(), "\r\n|\r|\n", RegexOptions.CultureInvariant);
                                            List<DependencyInfo> myNewDiList = new List<DependencyInfo> { input._di };
                                            foreach (string dLine in new List<string>(depLines))
                                            {
                                                DependencyInfo newDi = new DependencyInfo(dLine);
                                                if (!newDi.IsFileAlreadyInList(myNewDiList))
                                                {
                                                    myNewDiList.Add(newDi);
                                                }
                                            }
                                            // Captures whether the node already had a valid list
                                            // before this one replaces it. A node that had none is
                                            // queued in _fileWatcherDepRefreshList, so
                                            // FileDepRefreshHandler re-highlights related tabs.
                                            bool isChanged = input._node.DependencyInfoListValid;
                                            {
                                                input._node.DependencyInfoList = myNewDiList;
                                                input._node.DependencyInfoListValid = true;
                                            }
                                            crcChanged = true;
                                            if (!isChanged)
                                            {
                                                if (_fileWatcherDepRefreshList == null)
                                                {
                                                    _fileWatcherDepRefreshList = new List<FileName>();
                                                }
                                                _fileWatcherDepRefreshList.Add(input._di.GetFileName);
                                            }
                                        }
                                        else
                                        {
                                            // A timeout or failed preprocessor leaves the node
                                            // with no dependency list and marks it invalid, so
                                            // later checks treat its dependencies as unknown.
                                            input._node.DependencyInfoListValid = false;
                                            input._node.DependencyInfoList = null;
                                        }
                                    }
                                }
                                // The changed and deleted lists are shared with the handlers on
                                // the UI side, so they are only read or built while holding
                                // FileWatcherLock.
                                lock (FileWatcherLock)
                                {
                                    List<DependencyInfo> diLst = null;
                                    // With no preprocessor run requested and a known dependency
                                    // list, every dependency of the node is checked. Otherwise
                                    // only the entry's own file is checked, after its stored
                                    // timestamp is refreshed from the tab's last write time when a
                                    // tab is attached.
                                    if (input._node != null && input._node.DependencyInfoList != null && input._psi == null)
                                    {
                                        diLst = input._node.DependencyInfoList;
                                    }
                                    else
                                    {
                                        diLst = new List<DependencyInfo>();
                                        // Update the DependencyInfo's LastWriteTimestampUtc.
                                        if (input._tpi != null)
                                        {
                                            input._di.UpdateTimestamp(input._tpi.LastWriteTimestampUtc);
                                        }
                                        diLst.Add(input._di);
                                    }
                                    foreach (DependencyInfo depImpLst in diLst)
                                    {
                                        // An out-of-date entry goes to the changed list if the
                                        // file still exists and to the deleted list if it does
                                        // not. Both lists skip names that IsSameName already
                                        // matches, so a header shared by ten nodes is reported
                                        // once per pass.
                                        if (!depImpLst.IsUpToDate())
                                        {
                                            if (depImpLst.GetFileName.IsExist)
                                            {
                                                if (_fileWatcherChangedList == null)
                                                {
                                                    _fileWatcherChangedList = new List<FileName>();
                                                }
                                                bool isUnique = true;
                                                foreach (FileName fnm in _fileWatcherChangedList)
                                                {
                                                    if (fnm.IsSameName(depImpLst.GetFileName))
                                                    {
                                                        isUnique = false;
                                                        break;
                                                    }
                                                }
                                                if (isUnique)
                                                {
                                                    _fileWatcherChangedList.Add(depImpLst.GetFileName);
                                                }
                                            }
                                            else
                                            {
                                                if (_fileWatcherDeletedList == null)
                                                {
                                                    _fileWatcherDeletedList = new List<FileName>();
                                                }
                                                bool isUnique = true;
                                                foreach (FileName fnm in _fileWatcherDeletedList)
                                                {
                                                    if (fnm.IsSameName(depImpLst.GetFileName))
                                                    {
                                                        isUnique = false;
                                                        break;
                                                    }
                                                }
                                                if (isUnique)
                                                {
                                                    _fileWatcherDeletedList.Add(depImpLst.GetFileName);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Removed only after the checks above, so an exception thrown
                                // midway leaves the rest of this list unprocessed. That list is
                                // then dropped by the outer loop.
                                workList.RemoveAt(0);
                                // Throttles only when more than 5 ms of work piled up. The sleep
                                // is ThrottleToPercent times the elapsed time, in 15 ms steps
                                // rounded up. For example, 40 ms elapsed with a factor of 0.5
                                // gives throttlePoint 20, which is slept as two steps, 30 ms in
                                // all.
                                if (sw.ElapsedMilliseconds > 5)
                                {
                                    int throttlePoint = (int)(ThrottleToPercent * sw.ElapsedMilliseconds);
                                    MasterLog.Delta(LogType.FileWatcher, "THROTTLE FileWatcherWorker(); " + throttlePoint.ToString() + " ms");
                                    while (throttlePoint > 0)
                                    {
                                        Thread.Sleep(15);
                                        throttlePoint -= 15;
                                        if (_fileWatcherShutdown)
                                        {
                                            break;
                                        }
                                    }
                                    sw.Reset();
                                    sw.Start();
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                    // Runs even when processing threw, because the catch above swallows the
                    // exception. One bad work list cannot block the queue.
                    _fileWatcherWorkerListList.RemoveAt(0);
                }
                if (crcChanged)
                {
                    _fileWatcherNodeImageUpdate = true;
                }
                _fileWatcherThreadActive = false;
                MasterLog.Delta(LogType.FileWatcher, "END   FileWatcherWorker(); (process work list)");
            }
        }

        /// <summary>
        /// Handler for when the dependencies of a file have been refreshed.
        /// Redoes the syntax highlighting of open files related to it.
        /// </summary>
        /// <param name="fileName">Name of file whose dependencies were refreshed</param>
        private void FileDepRefreshHandler(FileName fileName)
        {
            // Runs once for each file whose node went from having no valid dependency list to
            // having one. Only tabs that show a file and are dependency-related to it get
            // re-highlighted, since highlighting can depend on included files.
            MasterLog.Delta(LogType.FileWatcher, "START FileDepRefreshHandler();");
            foreach (TabPageInfo tabInfo in TabPageMgr._tabPageInfoList)
            {
                if (tabInfo.GetFileName() != null && AreFilesDependencyRelated(fileName, tabInfo.GetFileName()))
                {
                    // Only editable tabs have syntax highlighting. Other tab kinds related to the
                    // file are passed over.
                    EditableFile editInfo = tabInfo as EditableFile;
                    if (editInfo != null)
                    {
                        editInfo.DoSyntaxHighlightHandler(0, 0, true);
                    }
                }
            }
            // Also refreshes code references of any target that depends on the file, because new
            // dependencies can change which symbols a target sees.
            StartCodeReferenceUpdateIfDependency(fileName);
            MasterLog.Delta(LogType.FileWatcher, "END   FileDepRefreshHandler();");
        }

        /// <summary>
        /// Handler for when external file change happens on a file in use.
        /// </summary>
        /// <param name="fileName">Name of file whose time stamp changed</param>
        private void FileChangedHandler(FileName fileName)
        {
            // Falls back to the current UTC time when the file cannot be read, so a timestamp
            // always exists for the auto-reload window test below.
            DateTime timestampUtc = DateTime.UtcNow;
            try
            {
                FileInfo info = new FileInfo(fileName.Read());
                timestampUtc = info.LastWriteTimeUtc;
            }
            catch
            {
            }
            foreach (TabPageInfo tabInfo in TabPageMgr._tabPageInfoList)
            {
                if (tabInfo.GetFileName() != null)
                {
                    // A tab showing the changed file itself gets the changed-file message. Tabs
                    // that merely depend on it are only re-highlighted.
                    if (fileName.IsSameName(tabInfo.GetFileName()))
                    {
                        EditableFile editInfo = tabInfo as EditableFile;
                        if (editInfo != null)
                        {
                            editInfo.ShowFileChangedMessage();
                            // For an editor tab, the timestamp is replaced by the editor's own
                            // last write time after it shows its message. This value then drives
                            // the dependency update and the auto-reload window test.
                            timestampUtc = editInfo.LastWriteTimestampUtc;
                        }
                        HtmlWindow htmlInfo = tabInfo as HtmlWindow;
                        if (htmlInfo != null)
                        {
                            // HTML tabs take the disk timestamp before showing the message, so
                            // their stored time matches the file on disk.
                            htmlInfo.LastWriteTimestampUtc = timestampUtc;
                            htmlInfo.ShowFileChangedMessage();
                        }
                    }
                    else if (AreFilesDependencyRelated(fileName, tabInfo.GetFileName()))
                    {
                        EditableFile editInfo = tabInfo as EditableFile;
                        if (editInfo != null)
                        {
                            editInfo.DoSyntaxHighlightHandler(0, 0, true);
                        }
                    }
                }
            }
            // The dependency record is updated before code references are refreshed, so the
            // refresh sees the new timestamp.
            UpdateDependencyInfo(fileName, timestampUtc);
            StartCodeReferenceUpdateIfDependency(fileName);
            // Stops a running simulation only when all three hold: the change is outside the
            // auto-reload window, no code is being edited, and the build depends on the file. A
            // reload that the tool itself triggered therefore does not terminate the run.
            if (!ReloadFileDialog.IsInAutoReloadWindow(timestampUtc)
                  && RunMgr.IsEditingCode == false
                  && MakeMgr.IsFileADependency(fileName))
            {
                RunMgr.ProjectDependencyTerminateSimulation(fileName.Read(), "has been changed outside DevTool");
                RunMgr.ForceEditMode();
            }
            // Nodes that depend on the file and the file's own nodes lose their dependency lists
            // and are marked invalid, which leads the watcher to recompute them.
            foreach (ProjectTreeNode node in ProjectFile.GetNodeDependenciesFromFile(fileName))
            {
                node.DependencyInfoListValid = false;
                node.DependencyInfoList = null;
            }
            foreach (ProjectTreeNode node in ProjectFile.GetFileNodes(fileName))
            {
                node.DependencyInfoListValid = false;
                node.DependencyInfoList = null;
            }
        }

        /// <summary>
        /// Handler for when a file in use is deleted outside the program.
        /// </summary>
        /// <param name="fileName">Name of file that was deleted</param>
        private void FileDeletedHandler(FileName fileName)
        {
            // Iterates over a copy of the tab list, so changes to TabPageMgr._tabPageInfoList
            // while messages are shown do not disturb the loop.
            List<TabPageInfo> tabInfoList = new List<TabPageInfo>();
            tabInfoList.AddRange(TabPageMgr._tabPageInfoList);
            foreach (TabPageInfo tabInfo in tabInfoList)
            {
                if (tabInfo.GetFileName() != null)
                {
                    if (fileName.IsSameName(tabInfo.GetFileName()))
                    {
                        EditableFile editInfo = tabInfo as EditableFile;
                        if (editInfo != null)
                        {
                            editInfo.ShowFileChangedMessage();
                        }
                        HtmlWindow htmlInfo = tabInfo as HtmlWindow;
                        if (htmlInfo != null)
                        {
                            htmlInfo.ShowFileChangedMessage();
                        }
                    }
                    else if (AreFilesDependencyRelated(fileName, tabInfo.GetFileName()))
                    {
                        EditableFile editInfo = tabInfo as EditableFile;
                        if (editInfo != null)
                        {
                            editInfo.DoSyntaxHighlightHandler(0, 0, true);
                        }
                    }
                }
            }
            // Defaults to the current time, which the auto-reload window test below uses when the
            // file is really gone.
            DateTime timestampUtc = DateTime.UtcNow;
            try
            {
                FileInfo info = new FileInfo(fileName.Read());
                // If the file exists again by the time this runs, its real timestamp is used and
                // the dependency record is updated as for a change. A missing file leaves the
                // record untouched.
                if (info.Exists)
                {
                    timestampUtc = info.LastWriteTimeUtc;
                    UpdateDependencyInfo(fileName, timestampUtc);
                }
            }
            catch
            {
            }
            StartCodeReferenceUpdateIfDependency(fileName);
            // The same three-part test as for an outside change decides whether the running
            // simulation is stopped.
            if (!ReloadFileDialog.IsInAutoReloadWindow(timestampUtc)
                  && RunMgr.IsEditingCode == false
                  && MakeMgr.IsFileADependency(fileName))
            {
                RunMgr.ProjectDependencyTerminateSimulation(fileName.Read(), "has been deleted outside DevTool");
                RunMgr.ForceEditMode();
            }
            // Dependency lists tied to the deleted file are dropped so the watcher rebuilds them
            // on its next pass.
            foreach (ProjectTreeNode node in ProjectFile.GetNodeDependenciesFromFile(fileName))
            {
                node.DependencyInfoListValid = false;
                node.DependencyInfoList = null;
            }
            foreach (ProjectTreeNode node in ProjectFile.GetFileNodes(fileName))
            {
                node.DependencyInfoListValid = false;
                node.DependencyInfoList = null;
            }
        }

        /// <summary>
        /// Re-derives each visible tree node's image from its current file type, then re-derives
        /// the tab type of each open editor. Only when at least one editor's type changed are code
        /// references rebuilt for every target.
        /// </summary>
        public void UpdateAllNodeImagesAndTypesHandler()
        {
            foreach (ProjectTreeNode node in ProjectFile.GetAllVisibleNodes())
            {
                if ((node.GetFileName() != null))
                {
                    // Nodes without a file name, such as grouping nodes, keep their image
                    // unchanged.
                    UniversalFileType fileType = ProjectFile.GetFileType(new FileName(node.GetFileName()));
                    node.UpdateImageWhenFileTypeChanges(fileType);
                }
            }
            bool isUpdate = false;
            foreach (TabPageInfo tabInfo in TabPageMgr._tabPageInfoList)
            {
                if (tabInfo.GetFileName() != null)
                {
                    EditableFile edInfo = tabInfo as EditableFile;
                    if (edInfo != null)
                    {
                        UniversalFileType ft = ProjectFile.GetFileType(edInfo.GetFileName());
                        // Tests in a fixed order, so the first match wins: any script file is
                        // Script, then vector file is Vector, then assembly or C is Source, and
                        // anything else is Text. For example, a file whose type turns into C source
                        // becomes Source and its tab becomes Source.
                        EditableFile.EditableFileType et = (LookupFileInfo.IsAnyScriptFile(ft) ? EditableFile.EditableFileType.Script :
                                                            LookupFileInfo.IsVectorFile(ft) ? EditableFile.EditableFileType.Vector :
                                                            (LookupFileInfo.IsAsmFile(ft) || LookupFileInfo.IsCFile(ft)) ? EditableFile.EditableFileType.Source :
                                                            EditableFile.EditableFileType.Text);
                        // Acts when either the universal file type or the derived edit type
                        // differs from what the editor holds. The tab type, highlighting rules and
                        // the highlighting itself are then redone in that order.
                        if (ft != edInfo.FileType || et != edInfo.EditFileType)
                        {
                            // Maps edit type to tab type one for one, with Text falling through to
                            // TabPageMgr.TabType.Text.
                            edInfo.Type = (et == EditableFile.EditableFileType.Vector ? TabPageMgr.TabType.Vector :
                                           et == EditableFile.EditableFileType.Source ? TabPageMgr.TabType.Source :
                                           et == EditableFile.EditableFileType.Script ? TabPageMgr.TabType.Script :
                                           TabPageMgr.TabType.Text);
                            edInfo.InitializeSyntaxHighlighting(ft, et);
                            edInfo.DoSyntaxHighlightHandler(0, 0, true);
                            isUpdate = true;
                        }
                    }
                }
            }
            if (isUpdate)
            {
                foreach (string targetName in ProjectFile.GetTargetNameList())
                {
                    _projectFile.UpdateTargetCodeReferences(targetName);
                }
            }
        }

        /// <summary>
        /// Checks every target by two tests, the project's own dependency view and MakeMgr's view,
        /// and rebuilds code references for each target where either test says the file is a
        /// dependency.
        /// </summary>
        public void StartCodeReferenceUpdateIfDependency(FileName fileName)
        {
            foreach (string targetName in ProjectFile.GetTargetNameList())
            {
                if (IsFileATargetDependency(targetName, fileName) || MakeMgr.IsFileATargetDependency(targetName, fileName))
                {
                    _projectFile.UpdateTargetCodeReferences(targetName);
                }
            }
        }

        /// <summary>
        /// Clears per-project state before new project data is read: it closes all tabs, drops
        /// preprocesses, resets line info, restores IDE and splitter defaults, clears build defines
        /// and source search paths, and reloads registry settings. It must run before the project
        /// data is restored, or old state would leak into the new project.
        /// </summary>
        public void BeforeProjectLoad(bool allowCmdLineOverride, FileName fileName)
        {
            _projectFile.BeforeProjectLoad(allowCmdLineOverride, fileName);

            var _workshopManager = new WorkshopMgr();

            TabPageMgr.CloseAll();
            MakeMgr.RemoveAllPreprocesses();
            LineInfoMgr.Reset();
            var _runMgr = new RunMgr();
            RestoreDefaultUpdateIde();
            RestoreDefaultSplitters();
            // Passing null to AddBuildDefine is paired with clearing _buildScriptDefines, so both
            // define stores start empty.
            Gasket.AddBuildDefine(null);
            ProjectFile._buildScriptDefines.Clear();
            SourceCodeSearchDlg.ClearPreviousSourceSearchPaths();
            ProjectFile.RestoreRegistrySettings();
        }

        /// <summary>
        /// Restores window defaults (watch, waveform, breakpoints, search, messages and workshops).
        /// It is called after the project body is loaded and before the environment file is read,
        /// so saved environment settings can override these defaults.
        /// </summary>
        public void MiddleProjectLoad()
        {
            RestoreDefaultWatchWindow();
            WaveformWindowHandle.RestoreDefault();
            BkpntWindowHandle.RestoreDefault();
            TextSearchDlg.RestoreDefault();
            MessagesDlg.ResetDefaultIdeIsSettings();
            WorkshopMgr.SetToDefault();
        }

        /// <summary>
        /// Loads an existing project, converts a legacy project or creates a new one from dlg, and
        /// returns FAIL on any error. Everything up to the final code reference update runs under
        /// ProjectFile.CodeRefLock. The only early returns come before ProjectFile.StartLoad, so
        /// StartLoad and StopLoad always run together.
        /// </summary>
        private PASSFAIL ChangeProject(bool allowCmdLineOverride, bool isLoadExistingFile, FileName fileName, CreateNewProjectDlg dlg)
        {
            var rtn = PASSFAIL.PASS;
            lock (ProjectFile.CodeRefLock)
            {
                // The project named on the command line is used only when no file was passed,
                // override is allowed, and that file exists.
                if ((fileName == null) && allowCmdLineOverride && (CmdLine.ProjectFileName != null) && (CmdLine.ProjectFileName.IsExist))
                {
                    fileName = CmdLine.ProjectFileName;
                }
                OutputWindow.Clear();
                bool isGlobalChange = false;
                bool isLegacy = false;
                var legProj = new LegacyProjectFile();
                if (fileName != null)
                {
                    FileName convertedFileName = new FileName();
                    // A name that converts counts as a legacy project. It is loaded from the old
                    // name, and fileName is then pointed at the converted name so the project is
                    // saved there.
                    if (LookupFileInfo.ConvertLegacyProjectFileName(fileName, ref convertedFileName) == PASSFAIL.PASS)
                    {
                        isLegacy = true;
                        if (legProj.Load(fileName) == PASSFAIL.FAIL)
                        {
                            return PASSFAIL.FAIL;
                        }
                        // Interactive loads ask before saving to the converted name and warn if
                        // that file already exists. Cancel aborts with FAIL before anything has
                        // been reset.
                        if (allowCmdLineOverride == false)
                        {
                            string whatStr = "This project will be saved to the following file:" + Environment.NewLine;
                            if (convertedFileName.IsExist)
                            {
                                whatStr = "This will overwrite the following (and pre-existing) project file:" + Environment.NewLine;
                            }
                            if (MessageBox.Show("Legacy (MtDt) Project files can be read but not written." + Environment.NewLine + Environment.NewLine +
                                               whatStr + Environment.NewLine + "    " + convertedFileName.Read() + Environment.NewLine,
                                                "When Loading a Legacy (MtDt) Project File ...", MessageBoxButtons.OKCancel) != DialogResult.OK)
                            {
                                return PASSFAIL.FAIL;
                            }
                        }
                        fileName.Open(convertedFileName.Read());
                    }
                }
                ProjectFile.StartLoad();
                if (allowCmdLineOverride == false)
                {
                    // Interactive loads rebuild the command line state with false, which keeps
                    // earlier command-line settings out of this project.
                    var _cmdLine = new CmdLine(false);
                }
                BeforeProjectLoad(allowCmdLineOverride, fileName);
                bool isUpdateProjectWrite = false;
                // Legacy conversion runs only when an existing file is loaded. Otherwise the
                // branch below creates a project from the dialog's results.
                if (isLoadExistingFile && isLegacy)
                {
                    OutputWindow.OutputLines("Converting a Legacy (MtDt) Project File to DevTool!");
                    FileName convertCFileName;
                    string convertBuildCmd;
                    List<LegacyProjectFile.TargetInfo> convertTargetList;
                    // The legacy build command becomes the global eTPU build option, and the
                    // target tree is built from the legacy C file. A build script failure sets
                    // FAIL but the per-target conversion still runs.
                    if (legProj.GetResults(out convertCFileName, out convertBuildCmd, out convertTargetList) == PASSFAIL.PASS)
                    {
                        string parseStr = convertBuildCmd;
                        ProjectFile._globalBuildScriptDefines._strList.Clear();
                        ProjectFile._globalBuildScriptDefineETpu.SetOption(parseStr);
                        if (_projectFile.RunBuildScriptCreateTargetStructure(convertCFileName) == PASSFAIL.FAIL)
                        {
                            rtn = PASSFAIL.FAIL;
                        }
                        if (rtn == PASSFAIL.PASS)
                        {
                            WaveformWindowHandle.RestoreDefault();
                            string tmpPath = "";
                            int demuxSrcSearchCount = 0;
                            // Global search paths are injected with an empty target name and a
                            // running index starting at 0, each marked as the last.
                            foreach (string _searchPath in legProj._globalSrcSearchPaths)
                            {
                                bool isLast = true;
                                SourceCodeSearchDlg.InjectSourceCodePath(tmpPath, _searchPath, demuxSrcSearchCount, isLast);
                                demuxSrcSearchCount += 1;
                            }
                        }
                        for (int tIdx = 0; tIdx < convertTargetList.Count; tIdx++)
                        {
                            LegacyProjectFile.TargetInfo tar = convertTargetList[tIdx];
                            int tmpTargetIndex = tar._targetIndex;
                            string tmpTargetName = null;
                            GasketTargetType gtt = GasketTargetType.GTT_INVALID;
                            // Each legacy target is checked in turn. A lookup failure or a target
                            // that is neither eTPU nor CPU32 sets FAIL but does not stop the loop,
                            // while an out-of-range index also breaks out of it.
                            if (Gasket.GetTarget(tmpTargetIndex, ref tmpTargetName, ref gtt) != 0)
                            {
                                Gasket.Error("The legacy project file is corrupted. " + Environment.NewLine + "Unable to find a target from its index!");
                                rtn = PASSFAIL.FAIL;
                            }
                            if (gtt != GasketTargetType.GTT_SIM_ETPU && gtt != GasketTargetType.GTT_SIM32)
                            {
                                Gasket.Error("This type of legacy project cannot be loaded. " + Environment.NewLine + "because it contains a non-CPU32 non-eTPU Target!");
                                rtn = PASSFAIL.FAIL;
                            }
                            // The index must stay unchanged by AshUtil.MinMaxInt with bounds 0 and
                            // one less than the number of legacy targets.
                            if (tmpTargetIndex != AshUtil.MinMaxInt(0, tmpTargetIndex, convertTargetList.Count - 1))
                            {
                                Gasket.Error("The legacy project file is corrupted. " + Environment.NewLine + "Invalid target index!");
                                rtn = PASSFAIL.FAIL;
                                break;
                            }
                            if (gtt == GasketTargetType.GTT_SIM32)
                            {
                                // CPU32 targets are switched to external build, and the user is
                                // told a build file must be given before they can be built.
                                ProjectFile.FindTargetStructure(tmpTargetName).IsInternalBuild = false;
                                Gasket.Info("Target  '" + tmpTargetName + "'  is a CPU32" + Environment.NewLine + "so it can only be built using an external build (e.g. Mk.bat)" + Environment.NewLine + Environment.NewLine + "You will need to specify the external build file" + Environment.NewLine + "in the project before this can be built");
                            }
                            // A missing executable image only produces an error message. Its name
                            // is still stored as the target's file below.
                            if (!tar._codeFileName.IsExist)
                            {
                                Gasket.Error("The following executable image file does not exist:" +
                                    Environment.NewLine + Environment.NewLine + "   " + tar._codeFileName.Read() + Environment.NewLine + Environment.NewLine +
                                    "It is therefore not possible to determine which source code files " + Environment.NewLine + "are compiled to generate this executable image file." + Environment.NewLine + Environment.NewLine +
                                    "You will need to add the source code files to the project" + Environment.NewLine +
                                    "or generate the .elf (or other) file before doing this conversion");
                            }
                            // CPU32 and eTPU targets both register their image as the internal build executable.
                            UniversalFileType _exeFileType = UniversalFileType.InternalBuildExe;
                            _projectFile.SetTargetFileName(tmpTargetName, _exeFileType, tar._codeFileName.Read());
                            // Primary script, startup script and vector files are registered and
                            // opened in tabs only when they exist on disk.
                            if (tar._scriptPrimaryFileName.IsExist)
                            {
                                UniversalFileType _primaryScriptFileType = LookupTargetInfo.GetPrimaryScriptFileType(gtt);
                                _projectFile.SetTargetFileName(tmpTargetName, _primaryScriptFileType, tar._scriptPrimaryFileName.Read());
                                TabPageMgr.PopFile(tar._scriptPrimaryFileName, _primaryScriptFileType);
                            }
                            if (tar._scriptStartupFileName.IsExist)
                            {
                                UniversalFileType _startupScriptFileType = LookupTargetInfo.GetStartupScriptFileType(gtt);
                                _projectFile.SetTargetFileName(tmpTargetName, _startupScriptFileType, tar._scriptStartupFileName.Read());
                                TabPageMgr.PopFile(tar._scriptStartupFileName, _startupScriptFileType);
                            }
                            if (tar._vectorFileName.IsExist)
                            {
                                _projectFile.SetTargetFileName(tmpTargetName, UniversalFileType.Vector, tar._vectorFileName.Read());
                                TabPageMgr.PopFile(tar._vectorFileName, UniversalFileType.Vector);
                            }
                            int srcSearchCount = 0;
                            foreach (string srcSearchPath in tar._srcSearchPaths)
                            {
                                bool isLast = true;
                                SourceCodeSearchDlg.InjectSourceCodePath(tmpTargetName, srcSearchPath, srcSearchCount, isLast);
                                srcSearchCount += 1;
                            }
                            {
                                THREAD_GROUP tg;
                                int gIdx = 0;
                                // Thread group masks are applied in order from TG0. Entries past
                                // TG7 are skipped but still advance the counter, so with ten
                                // entries the ninth and tenth are ignored.
                                foreach (int group in tar._threadGroupList)
                                {
                                    uint tmpVal = (uint)group;
                                    tg = (THREAD_GROUP)((int)THREAD_GROUP.THREAD_GROUP_A + gIdx);
                                    if (THREAD_GROUP.THREAD_GROUP_A <= tg && tg <= THREAD_GROUP.THREAD_GROUP_H)
                                        _waveformWindow.SetThreadGroupMask(tmpTargetIndex, tg, tmpVal);
                                    gIdx += 1;
                                }
                            }
                        }
                        // Executable images are reloaded so that Gasket can report which source
                        // files each image was built from.
                        _projectFile.ReloadTargetsExeImages(ProjectFile.GetTargetNameList());
                        OutputWindow.OutputLines("Discovering source code from .ELF File");
                        foreach (string targetName in ProjectFile.GetTargetNameList())
                        {
                            FileName unused;
                            UniversalFileType exeFileType;
                            bool unused1;
                            ProjectFile.GetExeInfo(targetName, out unused, out exeFileType, out unused1);
                            // The image file name comes back in the variable called unused. A .cod
                            // image is renamed to .elf with the generic internal build type, and
                            // the conversion notice is shown unless running with AutoRun.
                            if (AshUtil.StrEqualsCaseIgnore(unused.Extension, "cod"))
                            {
                                unused.MakeNewExtension(unused, "elf");
                                UniversalFileType newExeFileType = UniversalFileType.InternalBuildExe;
                                _projectFile.SetTargetFileName(targetName, newExeFileType, unused.Read());
                                if (CmdLine.AutoRun == false)
                                {
                                    Gasket.Info(CONVERSION_STRING);
                                }
                            }
                            int unused3 = 0;
                            // The error handler file is skipped, and only C sources are added to
                            // the target. The post-increment opens tabs for the first four C files
                            // only, as the count goes 0, 1, 2, 3.
                            foreach (FileName doSrcFileName in ProjectFile.GetLoadedSourceFileListFromGasket(targetName))
                            {
                                if (AshUtil.StrEqualsCaseIgnore(doSrcFileName.Name, "_global_error_handler.sta"))
                                {
                                    continue;
                                }
                                UniversalFileType _doFileType = ProjectFile.GetFileType(doSrcFileName);
                                if (_doFileType == UniversalFileType.SourceC)
                                {
                                    _projectFile.SetTargetFileName(targetName, _doFileType, doSrcFileName.Read());
                                    if (((unused3++) < 4))
                                    {
                                        TabPageMgr.PopFile(doSrcFileName, _doFileType);
                                    }
                                }
                            }
                            // Runs once per target inside this loop. It clicks the same set of
                            // view menu items each time.
                            ClickOpenProjectWindows();
                        }
                    }
                }
                else if (isLoadExistingFile)
                {
                    // Restores the project body from its project XML. Late command-line overrides
                    // are applied afterwards so they take precedence over the file's values.
                    if (_projectFile.RestoreFromFile(XmlType.Proj) == PASSFAIL.FAIL)
                    {
                        rtn = PASSFAIL.FAIL;
                    }
                    CmdLine.DoLateProjectOverrides();
                }
                else
                {
                    bool isRebuildFlag = false;
                    List<string> buildScriptDefines = new List<string>();
                    FileName newFileName;
                    string newCodeOption;
                    string newSpd816Option;
                    bool newIsUserBuildChecked;
                    // When the dialog returns results, the eTPU and MC33816 options are set, or
                    // "<None>" when a user build was chosen. Only user builds copy in the custom
                    // defines. The target structure is built from newFileName either way.
                    if (dlg.GetResults(out newFileName, out newCodeOption, out newSpd816Option, out newIsUserBuildChecked, ref buildScriptDefines) == PASSFAIL.PASS)
                    {
                        isRebuildFlag = true;
                        string tmpStr;
                        tmpStr = newIsUserBuildChecked ? "<None>" : newCodeOption;
                        ProjectFile._globalBuildScriptDefines._strList.Clear();
                        ProjectFile._globalBuildScriptDefineETpu.SetOption(tmpStr);
                        tmpStr = newIsUserBuildChecked ? "<None>" : newSpd816Option;
                        ProjectFile._globalBuildScriptDefineSpd816._strList.Clear();
                        ProjectFile._globalBuildScriptDefineSpd816.SetOption(tmpStr);
                        if (newIsUserBuildChecked)
                        {
                            foreach (string tmp in buildScriptDefines)
                            {
                                ProjectFile._globalBuildScriptDefines._strList.Add(tmp);
                            }
                        }
                        _projectFile.SetSettingsGrid(IsPop.No);
                    }
                    if (_projectFile.RunBuildScriptCreateTargetStructure(newFileName) == PASSFAIL.FAIL)
                    {
                        rtn = PASSFAIL.FAIL;
                    }
                    // A new project is always written out later and marked globally changed,
                    // whatever the result of the build script.
                    isUpdateProjectWrite = true;
                    OutputWindow.OutputLines(((rtn == PASSFAIL.PASS) ? "Success " : "Failure ") + "Creating project file '" + _projectFile.GetFileName().Read() + "'");
                    isGlobalChange = true;
                    foreach (string targetName in ProjectFile.GetTargetNameList())
                    {
                        TargetRootTreeNode _tTS = ProjectFile.FindTargetStructure(targetName);
                        ProjectFile.NodeType nt = _tTS.GetTargetNodeTypeFromParentage();
                        // MC33816 targets get a link mnemonic taken from their name: CH1_ for
                        // Ch1_Core0 or Ch1_Core1, and CH2_ for the Ch2 cores. Any other name is
                        // reported as a bug.
                        if (nt == ProjectFile.NodeType.TargetMc33816)
                        {
                            string fifoStr = (targetName == "Ch1_Core0" || targetName == "Ch1_Core1") ? "CH1_" :
                                            (targetName == "Ch2_Core0" || targetName == "Ch2_Core1") ? "CH2_" : null;
                            if (AshUtil.IsValidStr(fifoStr))
                            {
                                _tTS._linkTreeNode._linkMnemonic.TextVal = fifoStr;
                            }
                            else
                            {
                                Gasket.Bug("Unrecognized MC33816 target name?");
                            }
                        }
                        // New eTPU targets created from dialog results start with global option
                        // index 1.
                        if (isRebuildFlag && (nt == ProjectFile.NodeType.TargetETpu))
                        {
                            _tTS._ccModel.GlobalOptionIndex = 1;
                        }
                    }
                }

                MiddleProjectLoad();

                if (isUpdateProjectWrite)
                {
                    ClickOpenProjectWindows();
                }
                // The environment file is read only after a successful non-legacy load of an
                // existing project, and only when the command line has not disabled it. Failing to
                // read it is shown in the output window but does not change rtn.
                if (isLoadExistingFile && rtn == PASSFAIL.PASS && !CmdLine.NoEnvFile && !isLegacy && _projectFile.RestoreFromFile(XmlType.Env) == PASSFAIL.FAIL)
                {
                    appMenuView___________Project.PerformClick();
                    appMenuView____________Output.PerformClick();
                    OutputWindow.OutputLines("UNABLE TO LOAD THE ENVIRONMENT FILE!");
                    OutputWindow.OutputLines("NOTE: the environment file holds non-critical settings such as open windows, breakpoints, etc.");
                }

                AfterProjectLoad(rtn);

                // Legacy settings are applied after AfterProjectLoad, so they override the
                // defaults it set up.
                if (isLegacy == true)
                {
                    legProj.RestoreSettings();
                }

                ProjectFile.StopLoad();

                // A DFI conversion found while loading counts as a global change. The flag is
                // cleared by the test itself, so it is reported once.
                if (ProjectFile.TestAndClrIsDfiConvertedInProjectFlag == true)
                {
                    isGlobalChange = true;
                }

                if (isGlobalChange == true)
                {
                    SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                }

                // Images are reloaded and watches expanded unless the load failed or this is the
                // first load under AutoBuild. _isFirstProjectLoad is cleared only on the path that
                // reloads.
                if (!(((CmdLine.AutoBuild) && (_isFirstProjectLoad)) || rtn == PASSFAIL.FAIL))
                {
                    _projectFile.ReloadTargetsExeImages(ProjectFile.GetTargetNameList());
                    _isFirstProjectLoad = false;
                    Form.WatchWindowHandle.ProjectLoadExpandWatches();
                }

                // Interactive legacy conversions are marked strongly dirty so that the converted
                // project gets saved.
                if (!(CmdLine.AutoRun) && (isLegacy))
                {
                    _projectFile.ChangeDirty(DirtyState.Strong);
                }

                foreach (string targetName in ProjectFile.GetTargetNameList())
                {
                   _projectFile.UpdateTargetCodeReferences(targetName);
                }
            }

            // NON-LOCKED CODE
            TabPageMgr.EditorContextReset();
            // Editor and waveform contexts are reset after the lock is released, on every return
            // that reaches this point.
            WaveformWindowHandle.WaveformContextReset();
            return rtn;
        }

        /// <summary>
        /// Shows the project and output views with a hint when the load failed, then refreshes the
        /// project file's state, waveform timing, trace buffer, workshop visibility and search
        /// state, and finally the whole IDE. Signal cleanup comes last so it sees the final set of
        /// targets.
        /// </summary>
        private void AfterProjectLoad(PASSFAIL rtn)
        {
            if (rtn == PASSFAIL.FAIL)
            {
                appMenuView___________Project.PerformClick();
                appMenuView____________Output.PerformClick();
                OutputWindow.OutputLines("!!! UNABLE TO LOAD THE PROJECT FILE !!!");
                OutputWindow.OutputLines("Suggestion:  Load an existing project file or create a new project file");
            }

            _projectFile.AfterProjectLoad();

            WaveformWindow.UpdateDllTimeSettings();
            TraceBuffer.EnableDisableDll();
            TabPageMgr.ShowHideWindowsInWorkshops();
            TextSearchDlg.AfterProjectLoad();
            UpdateIde();

            // Removes any channel signals that no longer exists
            _waveformWindow.CleanupUnusedSignals();
        }

        /// <summary>
        /// Opens the standard view set by clicking menu items. Project, logic analyzer, watch,
        /// output and settings always open; local variables open for CPU32 or eTPU targets, and the
        /// channel frame for eTPU targets.
        /// </summary>
        public void ClickOpenProjectWindows()
        {
            ProjectFile.IsAnyTargetType(out IsAnyETpu anyETpu, out IsAnyCpu32 anyCpu32, out IsAnyMc33816 anyMc55, out IsAnyGtm anyGtm, out int firstTargetIndex);
            appMenuView___________Project.PerformClick();
            appMenuView_____LogicAnalyzer.PerformClick();
            appMenuView_____________Watch.PerformClick();   // watch is always open
            if (anyETpu == IsAnyETpu.Yes || anyCpu32 == IsAnyCpu32.Yes)
            {
                appMenuView____LocalVariables.PerformClick();   // Local Variables if CPU32 or eTPU is used
            }
            if (anyETpu == IsAnyETpu.Yes)
            {
                appMenuView______ChannelFrame.PerformClick();   // channel frame if eTPU used
            }
            appMenuView____________Output.PerformClick();
            appMenuView__________Settings.PerformClick();
        }

        /// <summary>
        /// Closes every non-built-in tab control, deepest first. The comparer returns the second
        /// control's depth minus the first's, so the sort is descending. The form is then sized to
        /// 90% of the primary monitor with 5% margins, and the splitters are set as fractions of
        /// it. On a 1920x1080 monitor the form is 1728x972 at (96, 54), with splitter distances
        /// 648, 246, 740 and 1152.
        /// </summary>
        public void RestoreDefaultSplitters()
        {
            var sortedTabControlList = new List<TabControl>();
            GetLists(mainPanel, sortedTabControlList);
            sortedTabControlList.Sort(delegate (TabControl tc1, TabControl tc2)
            {
                // Depth is recomputed inside the comparer for every comparison, since no cached
                // values are kept.
                int lvl1 = GetDepth(tc1);
                return (GetDepth(tc2) - lvl1);
            });
            foreach (TabControl tabControl in sortedTabControlList)
            {
                int lvl = GetDepth(tabControl);
                if (!IsBuiltInTabControl(tabControl))
                {
                    ClosePanel(tabControl);
                }
            }
            var screenSize = System.Windows.Forms.SystemInformation.PrimaryMonitorSize;
            this.Width = (int)(screenSize.Width * 0.9);
            this.Height = (int)(screenSize.Height * 0.9);
            this.Left = (int)(screenSize.Width * 0.05);
            this.Top = (int)(screenSize.Height * 0.05);
            this.projectBtmSplitter.SplitterDistance = (int)(((double)this.Height) * (2.0d / 3.0d));
            this.projectRhtSplitter.SplitterDistance = (int)(((double)this.Width) * (1.0d / 7.0d));
            this.editSplitter.SplitterDistance = (int)(((double)this.Width) * (3.0d / 7.0d));
            this.outputSplitter.SplitterDistance = (int)(((double)this.Width) * (2.0d / 3.0d));
        }

        /// <summary>
        /// Counts parent links up to the topmost control. A control with no parent, or a null
        /// control, is at depth 0.
        /// </summary>
        private int GetDepth(Control c)
        {
            int lvl = 0;
            while (c != null && c.Parent != null)
            {
                c = c.Parent;
                lvl += 1;
            }
            return lvl;
        }

        /// <summary>
        /// Walks a panel tree recursively: a panel holding a split container recurses into both
        /// halves, and a panel holding a tab control closes it unless it is built in. A panel with
        /// neither is reported as a bug.
        /// </summary>
        private void RestoreDefaultSplitters_NOT_USED(Panel panel)
        {
            SplitContainer cont;
            if (GetPanelsSplitter(panel, out cont) == PASSFAIL.PASS)
            {
                // recurse
                RestoreDefaultSplitters_NOT_USED(cont.Panel1);
                RestoreDefaultSplitters_NOT_USED(cont.Panel2);
            }
            else
            {
                TabControl tabControl;
                if (GetPanelsTabControl(panel, out tabControl) == PASSFAIL.PASS)
                {
                    if (!IsBuiltInTabControl(tabControl))
                    {
                        ClosePanel(tabControl);
                    }
                }
                else
                {
                    Gasket.Bug("A panel has neither a TabControl nor a SplitContainer???");
                }
            }
        }

        /// <summary>
        /// Adds tabControl to panel, anchors it on all four sides so it resizes with the panel, and
        /// places it at (1, 1), one pixel smaller than the panel each way. The panel's context menu
        /// becomes TabControlPopupMenu, and the same tab control is returned for chaining.
        /// </summary>
        public TabControl PlaceTabControlInPanel(Panel panel, TabControl tabControl, string name)
        {
            panel.Controls.Add(tabControl);

            // tabcontrol
            tabControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            tabControl.HotTrack = true;
            tabControl.Location = new System.Drawing.Point(1, 1);
            tabControl.Name = name;
            tabControl.ShowToolTips = true;
            tabControl.Size = new System.Drawing.Size(panel.Width - 1, panel.Height - 1);
            tabControl.TabIndex = 0;
            panel.ContextMenuStrip = this.TabControlPopupMenu;
            return tabControl;
        }
    }
}

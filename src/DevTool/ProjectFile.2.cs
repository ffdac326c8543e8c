/*
 * Builds per-file code-reference data on a background worker. For each source node of a target it
 * runs a bundled preprocessor, compiler or assembler as a child process, collects the XML the tool
 * writes to standard output, and parses it into macro lists, a tree of scopes holding symbol
 * definitions, and a flat list of symbol references, all stored on the node.
 * UpdateAllCodeReferencesForTarget drives each job: per node it calls ProcessMacroReferences
 * (which uses GetMacroReferences) before ProcessSymbolReferences (which uses GetSymbolReferences).
 * Once every node is scanned, FixupExtDefReferences links external declarations to definitions
 * found in any node. The output handlers append to the shared builders _CppMacroRef_str and
 * _CcSymbolRef_str, which are replaced before each process starts; this relies on the worker
 * running one tool at a time. Requests arrive through _codeReferenceNodeList and
 * _codeReferenceEvent, and _codeReferenceShutdown is polled between steps and while waiting on
 * tools.
 */
using System;
using System.Collections.Generic;   // for List<int>.
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Management;
using System.Threading;
using System.Runtime.InteropServices;   // for DllImport.
using System.Xml;                       // for XmlReader.

namespace DevTool
{
    partial class ProjectFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Thread body that loops until shutdown, blocking on _codeReferenceEvent between jobs.
        /// Each job reads the request list: its first entry must be the target root node, and the
        /// remaining entries are the nodes to scan. A null or empty list sends the thread straight
        /// back to waiting.
        /// </summary>
        private void UpdateAllCodeReferencesForTarget()
        {
            MasterLog.Delta(LogType.CodeRefs, "START CodeRef UpdateAllCodeRefsForTarget(); (Thread)");

            while (true)
            {
                // The shutdown flag is tested only after the wait returns, so a shutdown request
                // must also signal the event to wake the thread.
                _codeReferenceEvent.WaitOne();      // wait for signal that there's work.
                if (_codeReferenceShutdown) break;  // if time to exit.

                MasterLog.Delta(LogType.CodeRefs, "START CodeRef UpdateAllCodeRefsJob");
                // The local refers to the same list object as the field, so removing the target
                // entry below also removes it from the list the field holds.
                List<ProjectTreeNode> requestList = _codeReferenceNodeList;     // local copy.
                if (requestList != null && requestList.Count > 0)
                {// start processing.
                    // Entry 0 must be a TargetRootTreeNode; it supplies target type, tool paths
                    // and link settings to every per-file call. Removing it leaves only code nodes
                    // for the loops below.
                    TargetRootTreeNode targetNode = (TargetRootTreeNode)requestList[0];
                    requestList.RemoveAt(0);                        // strip off first entry...

                    try
                    {
                        // Visit all code nodes and generate reference lists.
                        foreach (ProjectTreeNode codeNode in requestList)
                        {
                            // A break here or at the later check inside the loop leaves only the
                            // foreach; the test after the loop then leaves the thread loop.
                            if (_codeReferenceShutdown) break;  // if project wants to be cancelled, bail.

                            // Only the three file node types yield a name, and any other node is
                            // skipped with its reference data untouched. If a node matched more
                            // than one cast, the last assignment would win.
                            string filename = null;
                            CodeOrRefFileTreeNode codef = codeNode as CodeOrRefFileTreeNode;
                            if (codef != null) filename = codef.GetFileName();
                            TargetFileTreeNode targf = codeNode as TargetFileTreeNode;
                            if (targf != null) filename = targf.GetFileName();
                            ExternalBuildSourceFileNode extf = codeNode as ExternalBuildSourceFileNode;
                            if (extf != null) filename = extf.GetFileName();
                            if (filename != null)
                            {
                                // The FileName object is used only to put the short name in the
                                // log.
                                FileName fn = new FileName(filename);
                                MasterLog.Delta(LogType.CodeRefs, "PROC  CodeRef : " + fn.Name);

                                // Process macros first since scope definitions need it to do symbol includes.
                                if (!ProcessMacroReferences(targetNode, codeNode))
                                {// bad macros, discard macs.
                                    // A false result covers an absent tool, empty or timed-out
                                    // output, a wrong root element, or a parse error. Clearing
                                    // both lists keeps earlier or partial macro data off the node.
                                    codeNode.CodeReferenceMacroDefList = null;
                                    codeNode.CodeReferenceMacroList = null;
                                }

                                if (_codeReferenceShutdown) break;  // if project wants to be cancelled, bail.
                                // Runs after the macro pass, as the existing comment requires, and
                                // only if shutdown was not requested in between.
                                if (!ProcessSymbolReferences(targetNode, codeNode))
                                {// symbols bad, discard symbols.
                                    // Failure clears the scope tree and the reference list
                                    // together. A pass that returns true can still null both when
                                    // its scope tags are unbalanced.
                                    codeNode.CodeReferenceScopeSymbolDef = null;
                                    codeNode.CodeReferenceSymbolList = null;
                                }
                            }
                        }

                        if (_codeReferenceShutdown) break;  // if project wants to be cancelled, bail.

                        // Build fixup list of all project tree nodes so repair logic doesn't iterate TreeNodeCollection, which is not thread safe.
                        List<ProjectTreeNode> crnList = new List<ProjectTreeNode>();
                        // The copy holds the same node references and is walked many times by
                        // FixupExtDefReferences, once per external declaration found.
                        foreach (ProjectTreeNode crn in requestList) crnList.Add(crn);

                        // Do fixup pass after references are done because resolving forward ext-references.
                        foreach (ProjectTreeNode crn in requestList)
                        {
                            // Runs only after every node is scanned, because a declaration in an
                            // early file may be defined in a file later in the list. Nodes whose
                            // symbol pass failed pass a null scope and are skipped by the method's
                            // first check.
                            FixupExtDefReferences(crn.CodeReferenceScopeSymbolDef, crnList);
                        }
                    }
                    catch { }

                    // Done with this task.

                    if (_codeReferenceShutdown) break;      // if project wants to be cancelled, bail.

                    // Any exception from the scans is swallowed by the empty catch above, so one
                    // bad file cannot stop the worker; the job is still marked complete here.
                    _codeReferenceThreadActive = false;     // note job complete.

                    MasterLog.Delta(LogType.CodeRefs, "END   CodeRef UpdateAllCodeRefsJob");
                }
                else
                {
                    // Nothing to process: the thread returns to the wait without touching
                    // _codeReferenceThreadActive.
                    continue;
                }
            }
            // Reached only through one of the shutdown breaks.
            MasterLog.Delta(LogType.CodeRefs, "END   CodeRef UpdateAllCodeRefsForTarget();  (Thread)");
        }
        /// <summary>
        /// Recursive walk of one scope tree. For each symbol flagged as an external declaration, it
        /// asks FindRealDef to search each node's root-scope symbol list in crnList order for the
        /// same name and type flag; child scopes are not searched there. When a definition is
        /// found, every symbol reference in every node that pointed at the declaration is
        /// redirected to it.
        /// </summary>
        private void FixupExtDefReferences(ScopeReference sr, List<ProjectTreeNode> crnList)
        {
            // A null scope comes from nodes whose symbol pass failed or whose scopes were
            // unbalanced.
            if (sr == null || crnList == null) return;

            foreach (SymbolDefinition sdef in sr._symbols)
            {
                if (sdef._isextdef)
                {// repair.
                    foreach (ProjectTreeNode crn2 in crnList)
                    {
                        if (crn2.CodeReferenceScopeSymbolDef != null && crn2.CodeReferenceScopeSymbolDef._symbols != null)
                        {
                            // The first node yielding a match wins and later nodes are not
                            // searched. The declaring node itself is also searched.
                            SymbolDefinition sdef2 = SymbolDefinition.FindRealDef(sdef._name, sdef._istype, crn2.CodeReferenceScopeSymbolDef._symbols);
                            if (sdef2 != null)
                            {
                                sdef._realdef = sdef2; break;
                            }
                        }
                    }
                    // With no definition found, _realdef stays null and references keep pointing
                    // at the declaration.
                    if (sdef._realdef != null)
                    {// fixup all symbol refs to this ext-def.
                        foreach (ProjectTreeNode crn2 in crnList)
                        {
                            if (crn2.CodeReferenceSymbolList != null)
                            {
                                foreach (SymbolReference sref in crn2.CodeReferenceSymbolList)
                                {
                                    if (sref._deffileline == sdef._fileline && sref._name == sdef._name
                                     && AshUtil.StrEqualsCaseIgnore(sref._deffilename, sdef._filename))
                                    {// update to real def.
                                        // The reference is changed in place; the declaration keeps
                                        // its own file and line and links to the definition only
                                        // through _realdef.
                                        sref._deffilename = sdef._realdef._filename;
                                        sref._deffileline = sdef._realdef._fileline;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Child scopes are visited after the scope's own symbols, so recursion depth equals
            // scope nesting depth.
            foreach (ScopeReference childsr in sr._childscopes) FixupExtDefReferences(childsr, crnList);
        }
        //--------------------------------------------------------------------------------
        // Returns TRUE if macros were processed.
        private bool ProcessMacroReferences(TargetRootTreeNode targetNode, ProjectTreeNode codeNode)
        {
            // Parses the preprocessor XML into a list of MacroDefinition and a list of
            // MacroReference. The two lists are assigned to the node only after the whole document
            // has been read; on any failure the node's lists are left as they were and the caller
            // clears them.
            MasterLog.Delta(LogType.CodeRefs, "PROC  CodeRef : ProcessMacroReferences");

            string xmlDoc = GetMacroReferences(targetNode, codeNode);
            // GetMacroReferences returns null when the tool is absent and an empty string after a
            // timeout or shutdown; both end here with no macro data.
            if (xmlDoc == null || xmlDoc == "")
                return false;

            using (StringReader reader = new StringReader(xmlDoc))
            {
                XmlReader xmlReader = null;
                try
                {
                    // With XmlResolver null, the reader fetches no external entities or DTDs named
                    // in the tool output.
                    xmlReader = new XmlTextReader(reader) { XmlResolver = null };
                    // The first Read lands on the XML declaration; the creator and version
                    // attribute values are read but not used.
                    xmlReader.Read();               // skip header.
                    xmlReader.GetAttribute("creator");
                    xmlReader.GetAttribute("version");
                    xmlReader.Read();               // go to top node.
                    try
                    {
                        // IsStartElement throws XmlException on malformed content, which is
                        // treated as having no macro data.
                        xmlReader.IsStartElement();
                    }
                    catch { return false; }
                    string item = xmlReader.Name;
                    if (item != "MacroDefinitions")
                        return false;

                    // line and file track the current position as include markers are met; file
                    // starts as the node's own file and switches to the included file between
                    // IncludeBegin and IncludeEnd.
                    int line = 0;
                    string file = codeNode.GetFileName();
                    List<MacroDefinition> mdList = new List<MacroDefinition>();
                    List<MacroReference> mrList = new List<MacroReference>();
                    // Used as a stack with the top at index 0: each IncludeBegin pushes the
                    // including line and each IncludeEnd pops it, so nested includes return to the
                    // right line in each parent.
                    List<int> includeEndLineList = new List<int>();

                    // MoveToContent leaves the reader on the root element, and the following Read
                    // steps to its first child.
                    xmlReader.MoveToContent();
                    xmlReader.Read();
                    // Child elements are handled in document order, and the first node that is not
                    // a start element, normally the root's end tag, ends the scan. Element names
                    // not listed in the switch are skipped.
                    for (; !xmlReader.EOF; )
                    {
                        try
                        {
                            if (xmlReader.IsStartElement() == false)
                                break;               // if some other item.
                        }
                        catch { break; }
                        item = xmlReader.Name;
                        switch (item)
                        {
                            case "IncludeBegin":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    MacroDefinition md = new MacroDefinition("__AW_include_begin_1", "", file, line);
                                    mdList.Add(md);     // fake def is not needed, but avoid refs to other file lines.
                                    file = xmlReader.GetAttribute("name");
                                    includeEndLineList.Insert(0, line);
                                    md = new MacroDefinition("__AW_include_begin_2", "", file, 1);
                                    mdList.Add(md);     // top of new file.
                                }
                                break;
                            case "IncludeEnd":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    MacroDefinition md = new MacroDefinition("__AW_include_end_1", "", file, line);
                                    mdList.Add(md);     // ending bracket for include file.
                                    file = xmlReader.GetAttribute("parent");
                                    if (includeEndLineList.Count > 0)
                                    {
                                        line = includeEndLineList[0];
                                        includeEndLineList.RemoveAt(0);
                                    }
                                    md = new MacroDefinition("__AW_include_end_2", "", file, line);
                                    mdList.Add(md);     // all within the def that included the end bracket.
                                }
                                break;
                            case "Define":
                                {
                                    // int.Parse throws on a missing or non-numeric attribute here
                                    // and in the other cases; the outer catch turns that into a
                                    // false result for the whole file.
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    string name = xmlReader.GetAttribute("name");
                                    string def = xmlReader.GetAttribute("def");
                                    MacroDefinition md = new MacroDefinition(name, def, file, line);
                                    mdList.Add(md);
                                }
                                break;
                            case "Undefine":
                                {
                                    string name = xmlReader.GetAttribute("name");
                                    // Ends the range of the definition MacroDefinition.Find
                                    // returns from those read so far. An Undefine for a name with
                                    // no earlier definition is ignored. The end file is the
                                    // current file, which can differ from the definition's file.
                                    MacroDefinition md = MacroDefinition.Find(name, mdList);
                                    if (md != null)
                                    {
                                        md._endfileline = int.Parse(xmlReader.GetAttribute("line"));
                                        md._endfilename = file;
                                    }
                                }
                                break;
                            case "MacroRef":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    string name = xmlReader.GetAttribute("name");
                                    int defline = int.Parse(xmlReader.GetAttribute("def_line"));
                                    string defile = xmlReader.GetAttribute("def_file");
                                    // The reference location comes from the tracked current file
                                    // and the tag's line, while the defining file and line come
                                    // straight from the tool rather than from mdList.
                                    MacroReference mr = new MacroReference(name, file, line, defile, defline);
                                    mrList.Add(mr);
                                }
                                break;
                        }
                        // Moves past the element just handled to the next sibling or to the root's
                        // end tag.
                        xmlReader.Read();
                    }

                    // Reached only when the loop ends without an exception, so the node never
                    // receives a half-built list.
                    codeNode.CodeReferenceMacroDefList = mdList;
                    codeNode.CodeReferenceMacroList = mrList;
                }
                catch { return false; }
            }
            return true;
        }
        /// <summary>
        /// Called once per output line, on a thread other than the worker's. Blank lines are
        /// dropped and the others appended with a line break. _CppMacroRef_str must exist before
        /// BeginOutputReadLine is called, as GetMacroReferences ensures.
        /// </summary>
        private void CppMacroRefOutputHandler(object sendingProcess,
            DataReceivedEventArgs outLine)
        {
            if (!String.IsNullOrEmpty(outLine.Data))
                _CppMacroRef_str.Append(outLine.Data + Environment.NewLine);
        }
        // Returns NULL if the tool is not found.
        private string GetMacroReferences(TargetRootTreeNode targetNode, ProjectTreeNode codeNode)
        {
            // The preprocessor must sit in the same directory as the running executable; otherwise
            // null is returned and the file gets no macros.
            FileName toolfn = new FileName(Application.ExecutablePath);    // path of this exe.
            toolfn.StripToDir();
            toolfn.MakeNewFilename(toolfn, "ETEC_cpp.exe");
            if (toolfn.IsExist == false)
                return null;


            // Only the bare file name is passed, and the working directory is set to the file's
            // directory further down, so the tool resolves it relative to that directory.
            FileInfo fileInfo = new FileInfo(codeNode.GetFileName());
            DirectoryInfo dirInfo = fileInfo.Directory;
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(toolfn.Read());
            AddOneArgument(psi, fileInfo.Name);

            // For this target type, an extra include directory is built from
            // _projectEtecCcToolPath and the name Include.
            if (targetNode.NodeType == NodeType.TargetETpu)
            {
                FileName toolsInclude = new FileName(_projectEtecCcToolPath.Read());
                toolsInclude.RemoveRelativePath(toolsInclude, new FileName("Include"));
                toolsInclude.RemoveTrailingSlash();
                string cppETpuInclude = "-I=" + toolsInclude.Read();
                AddOneArgument(psi, cppETpuInclude);
            }

            if (codeNode.Parent != null)
            {
                CodeOrRefFileTreeNode crnpar = codeNode.Parent as CodeOrRefFileTreeNode;
                // Files whose parent node is a state machine also get the generated-code directory
                // on the include path.
                if (crnpar != null && crnpar.IsAnyStateMachine)
                {
                    FileName smpath = new FileName(targetNode._smAutoCodePathName.LocalFileName);
                    // An empty or "." setting means the current directory. Building a dummy file
                    // name there and stripping it to its directory turns that into a concrete
                    // path.
                    if (smpath.Read() == "." || smpath.Read() == "")
                    {// use fake dummy filename since fixed directory needed to create abs path.
                        smpath.MakeCwd("dummy", "txt");
                        smpath.StripToDir();
                    }
                    else
                    {// unix compiler requires relative include path, just use abs paths.
                        smpath.MakeAbsolutePath();
                        smpath.AddTrailingSlash();
                    }
                    FileName srcwd = new FileName(dirInfo.FullName);
                    srcwd.AddTrailingSlash();
                    // The directory is skipped when it equals the source file's own directory;
                    // otherwise it is passed relative to that directory, which is also the working
                    // directory.
                    if (!srcwd.IsSameName(smpath))
                    {// not path used for state machine, so add it.
                        smpath.MakeRelativePath(srcwd, smpath);
                        smpath.RemoveTrailingSlash();
                        AddOneArgument(psi, "-I=" + smpath.Read());
                    }
                }
            }
            // The default tool follows the target type. Other target types leave Invalid, which is
            // still passed to GetCppArguments. Unlike GetSymbolReferences, scripts are not forced
            // to the C compiler here.
            BuildTool buildTool = BuildTool.Invalid;
            if (codeNode.BuildTool == BuildTool.Invalid)
            {
                if (targetNode.NodeType == NodeType.TargetETpu)
                    buildTool = BuildTool.ETEC_CC;
                else if (targetNode.NodeType == NodeType.TargetMc33816)
                    buildTool = BuildTool.ASM816;
                else if (targetNode.NodeType == NodeType.TargetGtm)
                    buildTool = BuildTool.ASM_GTM;
            }
            else
                buildTool = codeNode.BuildTool;

            // Set pre-defines for this node or node tool-type (if primary script or startup script).
            LocalSetting compilerDefs = (LocalSetting)codeNode._ccDefines;
            // Each unique define becomes its own -d= argument, placed before the tool-specific
            // arguments.
            List<string> compilerDefList = compilerDefs.GetUniqueStringList();
            foreach (string s in compilerDefList)
                AddOneArgument(psi, "-d=" + s);

            // GetCppArguments appends the arguments for the chosen tool at verbosity 0.
            GetCppArguments(psi, targetNode, codeNode, buildTool, 0);

            // Asks for macro-only XML, which ProcessMacroReferences expects under a
            // MacroDefinitions root.
            AddOneArgument(psi, "-macroOnlyXml");

            // Output is redirected so CppMacroRefOutputHandler receives it line by line.
            // UseShellExecute must be false for redirection to work.
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.WorkingDirectory = dirInfo.FullName;
            using (Process cppProcess = new Process())
            {
                DateTime startTime = DateTime.Now;
                // A fresh buffer for each run keeps output from an earlier file out of this one.
                _CppMacroRef_str = new StringBuilder(100000);
                cppProcess.StartInfo = psi;
                cppProcess.OutputDataReceived +=
                    new DataReceivedEventHandler(CppMacroRefOutputHandler);
                cppProcess.Start();
                cppProcess.BeginOutputReadLine();   // ensure asynchronous reads are read by event handler.
                // Polls every 60 ms so shutdown is noticed quickly. A run longer than 2000 ms in
                // total is killed and yields an empty string; for example, a run still going at
                // 2.05 s is killed at the first poll after the limit.
                for (; !cppProcess.WaitForExit(60);)
                {
                    if (_codeReferenceShutdown)
                    {
                        try { cppProcess.Kill(); }
                        catch { }
                        return "";
                    }
                    TimeSpan duration = DateTime.Now - startTime;
                    if (duration.TotalMilliseconds > 2000)
                    {
                        try { cppProcess.Kill(); }
                        catch { }
                        return "";      // nothing valid to return after timeout.
                    }
                } cppProcess.WaitForExit();
            }
            // The parameterless WaitForExit after the loop also waits for asynchronous output
            // handling to finish, so the buffer is complete when read here.
            return _CppMacroRef_str.ToString();
        }

        //--------------------------------------------------------------------------------
        // Run -symbolxml sequence- returns false if aborted or error.
        private bool ProcessSymbolReferences(TargetRootTreeNode targetNode, ProjectTreeNode codeNode)
        {
            // Parses the compiler or assembler symbol XML into a scope tree rooted at the file,
            // plus a flat list of symbol and type references. Returns false on no output, a wrong
            // root or an exception. Returns true but clears the node's data when scope tags do not
            // balance.
            MasterLog.Delta(LogType.CodeRefs, "PROC  CodeRef : ProcessSymbolReferences");

            // Get file symbols.
            bool isScript;
            // isScript reports whether the source was fed to the tool wrapped as a script, and it
            // decides whether the root scope is flagged dummy.
            string xmlDoc = GetSymbolReferences(targetNode, codeNode, out isScript);
            if (xmlDoc == null || xmlDoc == "")
                return false;

            // Get def XML, write ref XML.
            ScopeReference rootSr = new ScopeReference(null, codeNode.GetFileName(), -1, -1);
            // The root scope stands for the whole file and is built with -1 line values. For
            // scripts it is flagged dummy, and definitions added while the current scope is
            // flagged get _isdummydef.
            if (isScript)
                rootSr._isdummyscope = true;
            // sr is the current scope: ScopeBegin descends into a new child, and ScopeEnd climbs
            // back through _parent.
            ScopeReference sr = rootSr;

            using (StringReader reader = new StringReader(xmlDoc))
            {
                XmlReader xmlReader = null;
                try
                {
                    xmlReader = new XmlTextReader(reader) { XmlResolver = null };

                    xmlReader.Read();               // skip header.
                    xmlReader.GetAttribute("creator");
                    xmlReader.GetAttribute("version");
                    xmlReader.Read();               // go to top node.
                    try
                    {
                        xmlReader.IsStartElement();
                    }
                    catch { return false; }
                    string item = xmlReader.Name;
                    if (item != "SymbolReferences")
                        return false;

                    int line = 0;
                    // file and includeEndLineList track include nesting exactly as in
                    // ProcessMacroReferences.
                    string file = codeNode.GetFileName();
                    List<MacroDefinition> mdList = new List<MacroDefinition>();
                    List<SymbolReference> srefList = new List<SymbolReference>();
                    List<int> includeEndLineList = new List<int>();

                    xmlReader.MoveToContent();
                    xmlReader.Read();
                    for (; !xmlReader.EOF; )
                    {
                        try
                        {
                            if (xmlReader.IsStartElement() == false)
                                break;               // if some other item.
                        }
                        catch { break; }
                        item = xmlReader.Name;
                        switch (item)
                        {
                            // Include markers go into the current scope's symbol list with the
                            // last argument true, using the same push and pop of including lines
                            // as the macro pass.
                            case "IncludeBegin":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    SymbolDefinition sdef = new SymbolDefinition
                                        ("__AW_include_begin_1", false, file, line, line, true);
                                    sr._symbols.Add(sdef);     // fake def is not needed, but avoid refs to other file lines.
                                    file = xmlReader.GetAttribute("name");
                                    includeEndLineList.Insert(0, line); // add to front.
                                    sdef = new SymbolDefinition
                                        ("__AW_include_begin_2", false, file, 1, 1, true);
                                    sr._symbols.Add(sdef);     // top of new file.
                                }
                                break;
                            case "IncludeEnd":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    SymbolDefinition sdef = new SymbolDefinition
                                        ("__AW_include_end_1", false, file, line, line, true);
                                    sr._symbols.Add(sdef);     // ending bracket for include file.
                                    file = xmlReader.GetAttribute("parent");
                                    if (includeEndLineList.Count > 0)
                                    {
                                        line = includeEndLineList[0];
                                        includeEndLineList.RemoveAt(0);
                                    }
                                    sdef = new SymbolDefinition
                                        ("__AW_include_end_2", false, file, line, line, true);
                                    sr._symbols.Add(sdef);     // all within the def that included the end bracket.
                                }
                                break;
                            case "ScopeBegin":
                                {
                                    // The child scope starts at the tag's line in the file the tag
                                    // names, not the tracked include file.
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    string tmpFile = xmlReader.GetAttribute("file");
                                    // Don't do fancy repair logic, but ensure top node link is present always.
                                    ScopeReference childsr = new ScopeReference(sr, tmpFile, line, -1);
                                    sr._childscopes.Add(childsr);
                                    sr = childsr;
                                }
                                break;
                            case "ScopeEnd":
                                {
                                    // Sets the current scope's end line and returns to its parent.
                                    // An extra ScopeEnd at the root makes sr null, so any later
                                    // scope-touching element throws and the whole file fails
                                    // through the outer catch.
                                    line = int.Parse(xmlReader.GetAttribute("line"));
                                    string endFile = xmlReader.GetAttribute("file");
                                    sr._endline = line;
                                    sr = sr._parent;
                                }
                                break;
                            case "SymbolDef":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("def_line"));
                                    string name = xmlReader.GetAttribute("name");
                                    string defFile = xmlReader.GetAttribute("file");
                                    int isLbl = int.Parse(xmlReader.GetAttribute("is_label")); // yes/no.
                                    SymbolDefinition sdef;
                                    sdef = new SymbolDefinition(name, false, defFile, line,
                                        isLbl != 0 ? sr._startline : line, false);
                                    if (sr._isdummyscope)
                                        sdef._isdummydef = true;
                                    sr._symbols.Add(sdef);
                                }
                                break;
                            case "SymbolFuncDef":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("def_line"));
                                    string name = xmlReader.GetAttribute("name");
                                    string defFile = xmlReader.GetAttribute("file");
                                    // Function definitions are recorded like plain symbols, with
                                    // the type flag false and both line arguments set to the
                                    // definition line.
                                    SymbolDefinition sdef = new SymbolDefinition(name, false, defFile, line, line, false);
                                    if (sr._isdummyscope)
                                        sdef._isdummydef = true;
                                    sr._symbols.Add(sdef);
                                }
                                break;
                            case "SymbolExtDef":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("def_line"));
                                    string name = xmlReader.GetAttribute("name");
                                    string defFile = xmlReader.GetAttribute("file");
                                    SymbolDefinition sdef = new SymbolDefinition(name, false, defFile, line, line, false);
                                    // The external flag makes FixupExtDefReferences search other
                                    // files for this name's definition after all files are
                                    // scanned.
                                    sdef._isextdef = true;
                                    if (sr._isdummyscope)
                                        sdef._isdummydef = true;
                                    sr._symbols.Add(sdef);
                                }
                                break;
                            case "Type":
                                {
                                    line = int.Parse(xmlReader.GetAttribute("def_line"));
                                    string name = xmlReader.GetAttribute("name");
                                    string defFile = xmlReader.GetAttribute("file");
                                    // The second argument true marks a type name; FindRealDef and
                                    // reference matching keep type and non-type names apart.
                                    SymbolDefinition sdef = new SymbolDefinition(name, true, defFile, line, line, false);
                                    if (sr._isdummyscope)
                                        sdef._isdummydef = true;
                                    sr._symbols.Add(sdef);
                                }
                                break;
                            case "SymbolRef":
                                {
                                    // References carry their own file and line attributes; the
                                    // tracked include file is not used for them.
                                    string name = xmlReader.GetAttribute("name");
                                    string file2 = xmlReader.GetAttribute("file");
                                    int line2 = int.Parse(xmlReader.GetAttribute("line"));
                                    string defFile = xmlReader.GetAttribute("def_file");
                                    int defLine = int.Parse(xmlReader.GetAttribute("def_line"));
                                    SymbolReference sref = new SymbolReference(name, false, file2, line2, defFile, defLine);
                                    srefList.Add(sref);
                                }
                                break;
                            case "TypeRef":
                                {
                                    string name = xmlReader.GetAttribute("name");
                                    string file2 = xmlReader.GetAttribute("file");
                                    int line2 = int.Parse(xmlReader.GetAttribute("line"));
                                    string defFile = xmlReader.GetAttribute("def_file");
                                    int defLine = int.Parse(xmlReader.GetAttribute("def_line"));
                                    SymbolReference sref = new SymbolReference(name, true, file2, line2, defFile, defLine);
                                    srefList.Add(sref);
                                }
                                break;
                        }
                        xmlReader.Read();
                    }

                    // Only a balanced stream of ScopeBegin and ScopeEnd tags brings sr back to the
                    // root.
                    if (sr == rootSr)
                    {
                        codeNode.CodeReferenceScopeSymbolDef = rootSr;
                        codeNode.CodeReferenceSymbolList = srefList;
                    }
                    else
                    {   // unbalanced scope/def: delete symbols...
                        codeNode.CodeReferenceScopeSymbolDef = null;
                        codeNode.CodeReferenceSymbolList = null;
                    }
                }
                catch { return false; }
            }
            return true;
        }
        private void CcSymbolRefOutputHandler(object sendingProcess,
            DataReceivedEventArgs outLine)
        {
            // Same rule as the macro handler, writing to _CcSymbolRef_str, which is replaced
            // before every symbol run.
            if (!String.IsNullOrEmpty(outLine.Data))
                _CcSymbolRef_str.Append(outLine.Data + Environment.NewLine);
        }
        /// <summary>
        /// Chooses the tool, builds its arguments, runs it and returns the symbol XML. Returns null
        /// when no tool applies or the executable is absent, and an empty string on timeout,
        /// shutdown or an exception. Also reports through isScript whether the source was wrapped.
        /// </summary>
        private string GetSymbolReferences(TargetRootTreeNode targetNode, ProjectTreeNode codeNode,
            out bool isScript)
        {
            GasketTargetType tgtT = targetNode.GetTargetType();

            BuildTool buildTool = BuildTool.Invalid;
            if (codeNode.BuildTool == BuildTool.Invalid)
            {
                // Primary scripts, startup scripts and the vector file default to the C compiler
                // whatever the target type.
                if (targetNode.NodeType == NodeType.TargetETpu ||
                   codeNode.IsThePrimaryScript == true ||       // scripts using ETpu_CC.
                   codeNode.IsTheStartupScript == true ||
                   codeNode.IsTheVectorFile == true)
                    buildTool = BuildTool.ETEC_CC;
                else if (targetNode.NodeType == NodeType.TargetMc33816)
                    buildTool = BuildTool.ASM816;
                else if (targetNode.NodeType == NodeType.TargetGtm)
                    buildTool = BuildTool.ASM_GTM;
            }
            else
                buildTool = codeNode.BuildTool;

            isScript = false;       // synthesize source for scripts.
            // Primary and startup scripts are not passed as a file; the compiler reads a generated
            // wrapper from standard input instead.
            if (codeNode.IsThePrimaryScript || codeNode.IsTheStartupScript) isScript = true;

            if (buildTool == BuildTool.ETEC_CC || LookupBuildToolInfo.IsBuildGnuCpu32(buildTool))
            {
                FileName toolfn = new FileName(Application.ExecutablePath);     // path of this exe.
                toolfn.StripToDir();
                toolfn.MakeNewFilename(toolfn, "ETEC_cc.exe");
                if (toolfn.IsExist == false)
                    return null;


                FileInfo fileInfo = new FileInfo(codeNode.GetFileName());
                try
                {
                    string scriptStr = null;
                    if (isScript)
                    {
                        // Example wrapper for a script named init.scr: the target's script
                        // declarations, then void main(), an opening brace, #include "init.scr"
                        // and a closing brace, so the script's statements parse as the body of
                        // main.
                        scriptStr = LookupTargetInfo.GetScriptDeclarationsStr(tgtT);
                        scriptStr = scriptStr + "void main()" + Environment.NewLine;
                        scriptStr = scriptStr + "{" + Environment.NewLine +
                            Environment.NewLine;
                        scriptStr = scriptStr + "#include \"" + fileInfo.Name + "\"" + Environment.NewLine +
                            Environment.NewLine;
                        scriptStr = scriptStr + "}" + Environment.NewLine;
                    }
                    DirectoryInfo dirInfo = fileInfo.Directory;

                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(toolfn.Read());
                    // For scripts no file argument is given; the wrapper names the script by bare
                    // file name, and the working directory is set to the script's directory below.
                    if (isScript == false)
                        AddOneArgument(psi, fileInfo.Name);

                    // The include directories, target option and user arguments in this block
                    // apply only to non-script compiler runs.
                    if (isScript == false && buildTool == BuildTool.ETEC_CC)
                    {
                        if (targetNode.NodeType == NodeType.TargetETpu)
                        {
                            FileName toolsInclude = new FileName(_projectEtecCcToolPath.Read());
                            toolsInclude.RemoveRelativePath(toolsInclude, new FileName("Include"));
                            toolsInclude.RemoveTrailingSlash();
                            string cppETpuInclude = "-I=" + toolsInclude.Read();
                            AddOneArgument(psi, cppETpuInclude);
                        }

                        if (codeNode.Parent != null)
                        {
                            CodeOrRefFileTreeNode crnpar = codeNode.Parent as CodeOrRefFileTreeNode;
                            if (crnpar != null && crnpar.IsAnyStateMachine && targetNode != null)
                            {
                                FileName smpath = new FileName(targetNode._smAutoCodePathName.LocalFileName);
                                if (smpath.Read() == "." || smpath.Read() == "")
                                {// use fake dummy filename since fixed directory needed to create abs path.
                                    smpath.MakeCwd("dummy", "txt");
                                    smpath.StripToDir();
                                }
                                else
                                {// unix compiler requires relative include path, just use abs paths.
                                    smpath.MakeAbsolutePath();
                                    smpath.AddTrailingSlash();
                                }
                                FileName srcwd = new FileName(dirInfo.FullName);
                                srcwd.AddTrailingSlash();
                                if (!srcwd.IsSameName(smpath))
                                {// not path used for state machine, so add it.
                                    smpath.MakeRelativePath(srcwd, smpath);
                                    smpath.RemoveTrailingSlash();
                                    AddOneArgument(psi, "-I=" + smpath.Read());
                                }
                            }
                        }
                        
                        // Option index 1 adds the target switch shown; any other index leaves the
                        // tool's default target.
                        int optIndex = codeNode._eTpuTarget.GetOptionIndex();
                        if (optIndex == 1)
                        {
                            AddOneArgument(psi, "-target=etpu2");
                        }
                        
                        // add any special cmd line stuff enter in the file propertyfor both crefs and build.
                        if (!codeNode._cmdArgString.IsDefault())
                        {
                            string str = codeNode._cmdArgString.TextVal;
                            if (AshUtil.IsValidStr(str))
                            {
                                // The user's text goes through AddOneArgumentNoQuote, unlike the
                                // other arguments here.
                                AddOneArgumentNoQuote(psi, str);
                            }
                        }
                    }

                    // Do in this order to leave -i toolsinclude path first if explicit include "<xx>" specified.
                    LocalSetting compilerIncPaths = (LocalSetting)codeNode._ccIncHeaderSearchPaths;
                    List<string> compilerIncList = compilerIncPaths.GetUniqueStringList();
                    foreach (string sT in compilerIncList)
                    {
                        FileName pathfn = new FileName(sT);
                        // For the GNU CPU32 tool, each path is made absolute first. Every path
                        // drops a trailing slash and is quoted when it contains a space; for
                        // example, C:\My Inc\ becomes "C:\My Inc".
                        if (LookupBuildToolInfo.IsBuildGnuCpu32(buildTool))
                            pathfn.MakeAbsolutePath();
                        pathfn.RemoveTrailingSlash();
                        string str = pathfn.Read();
                        if (str.IndexOf(' ') >= 0)
                            str = "\"" + str + "\"";
                        AddOneArgument(psi, "-i=" + str);
                    }
                    
                    // Set pre-defines for this node or node tool-type (if primary script or startup script).
                    LocalSetting compilerDefs = (LocalSetting)codeNode._ccDefines;
                    List<string> compilerDefList = compilerDefs.GetUniqueStringList();
                    foreach (string sT in compilerDefList)
                        AddOneArgument(psi, "-d=" + sT);

                    if (LookupBuildToolInfo.IsBuildGnuCpu32(buildTool))
                    {
                        // CPU32 runs get two fixed defines and, when the tool directory is known,
                        // two fixed include directories. The directory string is concatenated
                        // directly, so it must end with a separator.
                        AddOneArgument(psi, "-d=CPU32SIM");
                        AddOneArgument(psi, "-d=__m68k__");
                        string cpu32toolDir = HostToolDirectory.GetCpu32ToolDir();
                        if (cpu32toolDir != null)
                        {
                            AddOneArgument(psi, "-i=" + cpu32toolDir + "gcc-m68k-belreza\\m68k-coff\\include");
                            AddOneArgument(psi, "-i=" + cpu32toolDir + "gcc-m68k-belreza\\lib\\gcc-lib\\m68k-coff\\egcs-2.91.66\\include");
                        }
                    }
                    // Always add internal defines.
                    foreach (string str in CmdLine.CompilerDefines)
                        AddOneArgument(psi, "-d=" + str);

                    if (codeNode.IsThePrimaryScript || codeNode.IsTheStartupScript)
                    {
                        // Script-specific arguments from GetScriptArguments come after every
                        // define.
                        GetScriptArguments(psi, targetNode, codeNode);
                    }

                    // Low verbosity plus the symbol XML switch. Scripts also set the SCRIPT XML
                    // type, which matches the dummy root scope used by the parser.
                    AddOneArgument(psi, "-verb=0");
                    AddOneArgument(psi, "-symbolXml");
                    if (isScript)
                        AddOneArgument(psi, "-symbolXmlType=SCRIPT");

                    // Standard input is redirected only for scripts, the only runs that send
                    // source that way.
                    if (isScript) psi.RedirectStandardInput = true;
                    psi.RedirectStandardOutput = true;
                    psi.UseShellExecute = false;
                    psi.CreateNoWindow = true;
                    psi.WorkingDirectory = dirInfo.FullName;
                    using (Process cppProcess = new Process())
                    {
                        DateTime startTime = DateTime.Now;
                        _CcSymbolRef_str = new StringBuilder(100000);
                        cppProcess.StartInfo = psi;
                        cppProcess.OutputDataReceived +=
                            new DataReceivedEventHandler(CcSymbolRefOutputHandler);
                        cppProcess.Start();
                        cppProcess.BeginOutputReadLine();   // ensure asynchronous reads are read by event handler.
                        if (isScript)
                        {
                            // Disposing the writer closes the input pipe, so the tool sees end of
                            // input before the wait loop starts.
                            using (StreamWriter stdIn = cppProcess.StandardInput)
                            {
                                stdIn.Write(scriptStr);     // send script to tool.
                            }
                        }
                        // The same 60 ms polling and 2000 ms limit as the macro run, but the whole
                        // process tree is killed. Shutdown is checked only after the process
                        // exits.
                        for (; !cppProcess.WaitForExit(60);)
                        {
                            TimeSpan duration = DateTime.Now - startTime;
                            if (duration.TotalMilliseconds > 2000)
                            {
                                AshUtil.KillProcessTree(cppProcess);
                                return "";      // nothing valid to return after timeout.
                            }
                        } cppProcess.WaitForExit();
                        if (_codeReferenceShutdown)
                            return "";
                    }
                }
                catch (Exception exc)
                {
                    // Any exception while launching or feeding the tool is reported through
                    // Gasket.ThreadSafeBug with its numeric code, and the file is treated as
                    // having no symbols.
                    Gasket.ThreadSafeBug(exc, 2195650106);   // hard error using tool to get symbol xml file.
                    return "";
                }
                // Reached only after a normal exit without shutdown; the buffer is complete
                // because of the final WaitForExit.
                return _CcSymbolRef_str.ToString();
            }
            else if (buildTool == BuildTool.ASM816 || buildTool == BuildTool.ASM_GTM)
            {
                // Assembler branch: the executable name follows the tool and must sit beside the
                // running executable.
                FileName toolfn = new FileName(Application.ExecutablePath);     // path of this exe.
                toolfn.StripToDir();
                if (buildTool == BuildTool.ASM816)
                    toolfn.MakeNewFilename(toolfn, "Asm816.exe");
                else if (buildTool == BuildTool.ASM_GTM)
                    toolfn.MakeNewFilename(toolfn, "AsmGtm.exe");
                if (toolfn.IsExist == false)
                    return null;


                FileInfo fileInfo = new FileInfo(codeNode.GetFileName());
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(toolfn.Read());
                // Five suppression switches silence banner, summary, info, warning and error
                // messages, and the verbosity is then set to 1.
                AddOneArgument(psi, "-verbsuppress=banner");
                AddOneArgument(psi, "-verbsuppress=summary");
                AddOneArgument(psi, "-verbsuppress=info");
                AddOneArgument(psi, "-verbsuppress=warning");
                AddOneArgument(psi, "-verbsuppress=error");

                AddOneArgument(psi, "-verb=1");

                // Add extra build flags from user; should not conflict with above flags set by app.
                if (!targetNode._linkTreeNode._cmdArgString.IsDefault())
                {
                    // Everything in this branch comes from the target's link node rather than the
                    // code node, so every assembler file of a target shares the same user
                    // arguments, include paths and defines.
                    string str = targetNode._linkTreeNode._cmdArgString.TextVal;
                    if (AshUtil.IsValidStr(str))
                    {
                        AddOneArgumentNoQuote(psi, str);
                    }
                }
                
                // Do in this order to leave -i toolsinclude path first if explicit include "<xx>" specified.
                LocalSetting compilerIncPaths = (LocalSetting)targetNode._linkTreeNode._ccIncHeaderSearchPaths;
                List<string> compilerIncList = compilerIncPaths.GetUniqueStringList();
                foreach (string sT in compilerIncList)
                {
                    FileName pathfn = new FileName(sT);
                    pathfn.RemoveTrailingSlash();
                    string str = pathfn.Read();
                    if (str.IndexOf(' ') >= 0)
                        str = "\"" + str + "\"";
                    // Include paths are not made absolute here; they drop a trailing slash and are
                    // quoted when they contain a space.
                    AddOneArgument(psi, "-i=" + str);
                }
                
                // Set pre-defines for this node or node tool-type (if primary script or startup script).
                LocalSetting compilerDefs = (LocalSetting)targetNode._linkTreeNode._ccDefines;
                List<string> compilerDefList = compilerDefs.GetUniqueStringList();
                foreach (string sT in compilerDefList)
                    AddOneArgument(psi, "-d=" + sT);
                foreach (string sT in CmdLine.CompilerDefines)
                    AddOneArgument(psi, "-d=" + sT);
                AddOneArgument(psi, "-symbolxml");
                // The input is named relative to the link file, and the working directory below is
                // the link file's directory, so the relative name resolves from there.
                FileName outName = new FileName(targetNode._linkTreeNode.GetFileName());
                FileName relInName = new FileName(fileInfo.Name);
                relInName.MakeRelativePath(outName, relInName);
                AddOneArgument(psi, relInName.Read());

                // AddMc33816StateMachineSearchDir appends its arguments after the input file name.
                AddMc33816StateMachineSearchDir(targetNode, psi);

                System.IO.FileInfo outInfo = new FileInfo(outName.Read());
                DirectoryInfo outDirInfo = outInfo.Directory;

                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                // Unlike the compiler branch, the tool runs in the link file's directory, not the
                // source file's.
                psi.WorkingDirectory = outDirInfo.FullName;
                using (Process cppProcess = new Process())
                {
                    DateTime startTime = DateTime.Now;
                    _CcSymbolRef_str = new StringBuilder(100000);
                    cppProcess.StartInfo = psi;
                    cppProcess.OutputDataReceived +=
                        new DataReceivedEventHandler(CcSymbolRefOutputHandler);
                    cppProcess.Start();
                    cppProcess.BeginOutputReadLine();   // ensure asynchronous reads are read by event handler.
                    // The same polling, limit and tree kill as the compiler branch, with shutdown
                    // checked only after exit.
                    for (; !cppProcess.WaitForExit(60);)
                    {
                        TimeSpan duration = DateTime.Now - startTime;
                        if (duration.TotalMilliseconds > 2000)
                        {
                            AshUtil.KillProcessTree(cppProcess);
                            return "";      // nothing valid to return after timeout.
                        }
                    } cppProcess.WaitForExit();
                    if (_codeReferenceShutdown)
                        return "";
                }
                return _CcSymbolRef_str.ToString();
            }
            // Any other tool, including Invalid, gives null, and ProcessSymbolReferences then
            // returns false.
            return null;        // no way to get symbols to use.
        }
    }
}

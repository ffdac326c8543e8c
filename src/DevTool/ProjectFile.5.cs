using System;

namespace DevTool
{
    internal partial class ProjectFile : TabPageInfo, IDisposable
    {
        private void ReadOneTargetFromXml(System.Xml.XmlReader reader, string targetName)
        {
            // The target must already exist in the tree; when the name isn't found the caller's
            // reader is left where it was and nothing from this element is applied.
            TargetRootTreeNode atn = FindTargetStructure(targetName);
            if (atn == null)
            {
                Gasket.Warning("Unrecognized target name encountered in target file: " + targetName + System.Environment.NewLine + System.Environment.NewLine + "This can occur on the first load of a project after a build script define has changed." + System.Environment.NewLine + System.Environment.NewLine + "You will need to close and save the project Then re-open the project and reconfigure the target's script file, source code build, etc.");
                return;
            }
            // Used only to decide below whether a vector_file element is honoured for this target
            // type.
            var targetType = GetTargetTypeFromName(targetName);
            // Holds the child code node of the last state machine source_file, so that the very
            // next source_file restores its settings into that existing child instead of creating
            // a second node.
            CodeOrRefFileTreeNode codeTn = null;
            reader.MoveToContent();
            // A self-closing target element has no children: step past it and leave the reader on
            // the next sibling.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            // Move from the target's start tag onto its first child.
            reader.Read();
            while (!reader.EOF)
            {
                // Each child start element is dispatched by name and then skipped as a whole, so
                // the loop always lands on the next sibling; the first node that isn't a start
                // element, normally the target's end tag, is consumed and ends the read.
                if (reader.IsStartElement())
                {
                    string name;
                    name = reader.Name;
                    switch (name)
                    {
                        case "internal_build":
                            {
                                // The "val" attribute must be exactly "true" (case-sensitive) to
                                // mark an internal build, while "enabled" goes through
                                // ReadXmlBool, which ignores case and defaults to true when
                                // absent.
                                string attr = reader.GetAttribute("val");
                                atn.IsInternalBuild = AshUtil.StrEqualsCaseSensitive("true", attr);
                                bool isEnabled = ReadXmlBool(reader, true, "enabled");
                                atn.IsBuildEnabled = isEnabled;
                                break;
                            }
                        case "obj_dir":
                            {
                                var objdirfn = RemoveProjectRelative(reader.GetAttribute("obj_dir"));
                                atn._objectPathName.LocalFileName = objdirfn.Read();
                                break;
                            }
                        case "smauto_dir":
                            {
                                var smAutodirfn = RemoveProjectRelative(reader.GetAttribute("smauto_dir"));
                                atn._smAutoCodePathName.LocalFileName = smAutodirfn.Read();
                                break;
                            }
                        case "link_file":
                            // A link file given on the command line wins over the stored one when
                            // overrides are allowed, but the node's saved settings are still
                            // restored either way.
                            if (!(_allowCmdLineOverride && CmdLine.IsLinkFileSpecified()))
                            {
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                // A stored link file with a "bin" extension is loaded under the
                                // same name with an "elf" extension, for example "app.bin" becomes
                                // "app.elf".
                                if (AshUtil.StrEqualsCaseIgnore(f.Extension, "bin"))
                                {
                                    f.MakeNewExtension(f, "elf");
                                }
                                atn._linkTreeNode.SetFileName(f.Read());
                            }
                            RestoreSettings(atn._linkTreeNode, reader);
                            break;
                        case "pre_build_bat_file":
                            {
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                // An invalid or absent name leaves both the batch file name and
                                // its choice untouched; a valid one sets the name and selects
                                // option index 1 together.
                                if (!f.IsValidName())
                                    break;
                                atn._folderBuild._buildFolderPreBuildBatFileName.LocalFileName = f.Read();
                                atn._folderBuild._buildFolderPreBuildBatFileChoice.LocalOptionIndex = 1;
                            }
                            break;
                        case "post_build_bat_file":
                            {
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                if (!f.IsValidName())
                                    break;
                                atn._folderBuild._buildFolderPostBuildBatFileName.LocalFileName = f.Read();
                                atn._folderBuild._buildFolderPostBuildBatFileChoice.LocalOptionIndex = 1;
                            }
                            break;
                        // The executable is tied to the same link-file override as link_file, not
                        // to a separate command-line switch.
                        case "executable_file":
                            {
                                if (_allowCmdLineOverride && CmdLine.IsLinkFileSpecified())
                                    break;
                                var exeFile = RemoveProjectRelative(reader.GetAttribute("name"));
                                atn._exeTreeNode.SetFileName(exeFile.Read());
                                break;
                            }
                        case "primary_script_file":
                            {
                                if (_allowCmdLineOverride && CmdLine.IsScriptFileSpecified())
                                    break;
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                atn._primaryScriptTreeNode.SetFileName(f.Read());
                                break;
                            }
                        case "startup_script_file":
                            {
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                atn._startupScriptTreeNode.SetFileName(f.Read());
                                break;
                            }
                        case "vector_file":
                        {
                                // Vector files are ignored for target types that LookupTargetInfo
                                // reports as not supporting them, and also when the command line
                                // supplies one.
                                if (!LookupTargetInfo.IsVectorSupported(targetType) || (_allowCmdLineOverride && CmdLine.IsVectorFileSpecified()))
                                    break;
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                atn._vectorTreeNode.SetFileName(f.Read());
                            }
                            break;
                        case "code_batch_file":
                            {
                                var f = RemoveProjectRelative(reader.GetAttribute("name"));
                                atn._consoleBatNode.SetFileName(f.Read());
                                RestoreSettings(atn._consoleBatNode, reader);
                                break;
                            }
                        case "source_file":
                            {
                                if (_allowCmdLineOverride && CmdLine.IsSourceFileSpecified())
                                    break;
                                // When the stored path doesn't exist, the file's Name alone is
                                // resolved again against the project and opened if found, so a
                                // file moved beside the project can still be located.
                                FileName codeFile = RemoveProjectRelative(reader.GetAttribute("name"));
                                if (!codeFile.IsExist)
                                {
                                    var f = RemoveProjectRelative(codeFile.Name);
                                    if (f.IsExist)
                                        codeFile.Open(f.Read());
                                }
                                else if (AshUtil.StrEqualsCaseIgnore(codeFile.Extension, "dfi"))
                                {
                                    // An existing ".dfi" file is converted and codeFile is
                                    // replaced by reference with the new ".psc" name, so the node
                                    // created below points at the converted file.
                                    ConvertDfiFile(targetName, ref codeFile);
                                    _isDfiConvertedInProject = true;
                                }
                                string toolstr;
                                toolstr = reader.GetAttribute("tool");
                                BuildTool tool;
                                try
                                {
                                    // Case-insensitive parse; a missing "tool" attribute (null) or
                                    // an unknown name makes Enum.Parse throw, which falls back to
                                    // BuildTool.None.
                                    tool = (BuildTool)Enum.Parse(typeof(BuildTool), toolstr, true);
                                }
                                catch
                                {
                                    tool = BuildTool.None;
                                }
                                // The legacy tool name "AUSY_ASM" doesn't parse and is mapped to
                                // ASM816 here rather than being left as None.
                                if (tool == BuildTool.None && toolstr == "AUSY_ASM")
                                    tool = BuildTool.ASM816;
                                // Files with no tool become reference files in the project-wide
                                // reference folder; files with a tool go into this target's build
                                // folder.
                                FolderTreeNode ftn = (tool == BuildTool.None ? _folderRef : atn._folderBuild);
                                CodeOrRefFileTreeNode tn = codeTn;
                                // A pending state machine child is reused and cleared; otherwise a
                                // new node is created under the chosen folder.
                                if (tn == null)
                                    tn = CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode(ftn.Nodes, tool, codeFile, ftn);
                                codeTn = null;
                                RestoreSettings(tn, reader);
                                ftn.Expand();
                                // For a state machine tool its first child is remembered, matching
                                // SaveOneFileNode, which writes that child as the very next
                                // source_file element.
                                if (!LookupBuildToolInfo.IsBuildStateMachine(tool))
                                    break;
                                codeTn = tn.Nodes[0] as CodeOrRefFileTreeNode;
                                if (codeTn != null)
                                    break;
                                Gasket.Bug("Next line after state machine in project file is not code node???");
                                break;
                            }
                        default:
                            // Any other element name is looked up in the target's own settings
                            // list.
                            GetFromList(atn._targetSettings, reader.Name, reader, false);
                            break;
                    }
                    // Skip moves past the whole current element, including any nested settings
                    // that the handlers didn't read.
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
        /// Writes only the code or reference file nodes of a folder, in tree order; every node in
        /// the collection must be a ProjectTreeNode or the foreach cast throws.
        /// </summary>
        private void SaveFolderFiles(System.Xml.XmlTextWriter writer, System.Windows.Forms.TreeNodeCollection nodes)
        {
            foreach (ProjectTreeNode tn in nodes)
            {
                if (tn is CodeOrRefFileTreeNode)
                    SaveOneFileNode(writer, tn);
            }
        }

        /// <summary>
        /// Writes one source_file element with a project-relative name, the tool name and the
        /// node's settings. A state machine node is followed at once by its single code child,
        /// written by recursion, which is the order ReadOneTargetFromXml relies on to pair them.
        /// </summary>
        private void SaveOneFileNode(System.Xml.XmlTextWriter writer, ProjectTreeNode tn)
        {
            try
            {
                var fileName = new FileName(tn.GetFileName());
                writer.WriteStartElement("source_file");
                writer.WriteAttributeString("name", MakeProjectRelative(fileName));
                var tool = tn.BuildTool;
                writer.WriteAttributeString("tool", tool.ToString());
                SaveSettings(writer, tn._settings);
                writer.WriteEndElement();
            }
            catch (Exception e)
            {
                // A failure here is reported and doesn't stop the state machine child from being
                // written.
                Gasket.Bug(e, 2578897775);
            }

            if (tn.IsAnyStateMachine)
            {
                // A state machine must have exactly one child, and it must be a code node;
                // anything else is reported and no child element is written.
                if (tn.Nodes.Count == 1 && tn.Nodes[0] is CodeOrRefFileTreeNode)
                {
                    CodeOrRefFileTreeNode codeTn = tn.Nodes[0] as CodeOrRefFileTreeNode;
                    SaveOneFileNode(writer, codeTn);
                }
                else
                {
                    Gasket.Bug("State machine child node missing or bad");
                }
            }
        }

        /// <summary>
        /// Restores the first persistent setting whose name matches tagName, ignoring case, and
        /// skips past its element. On FAIL no setting matched and the reader hasn't moved, so the
        /// caller must deal with the element.
        /// </summary>
        private static PASSFAIL RestorePersistentSettings(System.Xml.XmlReader reader, string tagName)
        {
            PASSFAIL result = PASSFAIL.FAIL;
            foreach (var s in _settingList)
            {
                if (AshUtil.StrEqualsCaseIgnore(tagName, s.Name))
                {
                    s.Restore(reader);
                    reader.Skip();
                    result = PASSFAIL.PASS;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Writes each persistent setting as its own element named after the setting.
        /// </summary>
        private void SavePersistentSettings(System.Xml.XmlTextWriter writer)
        {
            bool err = false;
            foreach (PersistentSetting s in _settingList)
            {
                try
                {
                    writer.WriteStartElement(s.Name);
                    s.Save(writer);
                    writer.WriteEndElement();
                }
                catch
                {
                    // Only the first failure is reported; later settings are still attempted, so
                    // one bad setting doesn't stop the others being saved.
                    if (err == false)
                        Gasket.Bug("Unknown error encountered, SaveRegisterSettings()");
                    err = true;
                }
            }
        }

        /// <summary>
        /// The attribute is omitted when it equals the default, so a reader given the same default
        /// recovers the value; for example val 0 with default 0 writes nothing. Note that this
        /// takes defaultVal before val, unlike SaveXmlNonDefaultBool.
        /// </summary>
        public static void SaveXmlNonDefaultInt(System.Xml.XmlTextWriter writer, string name, int defaultVal, int val)
        {
            try
            {
                if (val != defaultVal)
                    writer.WriteAttributeString(name, val.ToString());
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, SaveXmlInt()");
            }
        }

        /// <summary>
        /// Writes the value in decimal, which ReadXmlInt reads on its first attempt.
        /// </summary>
        public static void SaveXmlInt(System.Xml.XmlTextWriter writer, string name, int val)
        {
            try
            {
                writer.WriteAttributeString(name, val.ToString());
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, SaveXmlInt()");
            }
        }

        public static void SaveXmlNonDefaultUint(System.Xml.XmlTextWriter writer, string name, uint defaultVal, uint val)
        {
            if (defaultVal != val)
                SaveXmlUint(writer, name, val);
        }

        /// <summary>
        /// Written as uppercase hex with no prefix, for example 255 becomes "FF", matching
        /// ReadXmlUint, which parses base 16 only.
        /// </summary>
        public static void SaveXmlUint(System.Xml.XmlTextWriter writer, string name, uint v)
        {
            try
            {
                writer.WriteAttributeString(name, v.ToString("X"));
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, SaveXmlUint()");
            }
        }

        public static void SaveXmlDouble(System.Xml.XmlTextWriter writer, string name, double v)
        {
            try
            {
                writer.WriteAttributeString(name, v.ToString());
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, SaveXmlInt()");
            }
        }

        public static void SaveXmlBool(System.Xml.XmlTextWriter writer, string name, bool b)
        {
            try
            {
                // Always lowercase "true"/"false"; ReadXmlBool accepts either case, and the
                // internal_build "val" check needs exactly "true".
                writer.WriteAttributeString(name, b ? "true" : "false");
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, SaveXmlBool()");
            }
        }

        /// <summary>
        /// Parameter order is (val, defaultVal), the reverse of SaveXmlNonDefaultInt and
        /// SaveXmlNonDefaultUint.
        /// </summary>
        public static void SaveXmlNonDefaultBool(System.Xml.XmlTextWriter writer, string name, bool val, bool defaultVal)
        {
            if (val != defaultVal)
                SaveXmlBool(writer, name, val);
        }

        public static void SaveXmlNonDefaultEnum(System.Xml.XmlTextWriter writer, string name, object val, object defaultVal)
        {
            // Both arguments must be boxed enums whose underlying type is int (or boxed ints) for
            // these unboxing casts to succeed; the value is then written by its enum name for
            // ReadXmlEnum to parse back.
            int v = (int)val;
            int d = (int)defaultVal;
            if (v != d)
            {
                try
                {
                    writer.WriteAttributeString(name, val.ToString());
                }
                catch (Exception ex)
                {
                    Gasket.Bug("Unknown error encountered, SaveXmlNonDefaultEnum() " + ex.ToString());
                }
            }
        }

        public static int ReadXmlInt(System.Xml.XmlReader reader, int defaultVal, string tagName)
        {
            bool isValid;
            return ReadXmlIntAndValidity(reader, defaultVal, tagName, out isValid);
        }

        /// <summary>
        /// Returns defaultVal with isValid false when the attribute is missing or invalid, or when
        /// no parse works. Decimal is tried first and hex second: "10" gives 10, while "1F" fails
        /// as decimal and gives 31 as hex.
        /// </summary>
        public static int ReadXmlIntAndValidity(System.Xml.XmlReader reader, int defaultVal, string tagName, out bool isValid)
        {
            int val = defaultVal;
            isValid = false;
            try
            {
                string str = reader.GetAttribute(tagName);
                if (AshUtil.IsValidStr(str))
                {
                    try
                    {
                        val = Convert.ToInt32(str);
                        isValid = true;
                    }
                    catch
                    {
                        try
                        {
                            val = Convert.ToInt32(str, 16);
                            isValid = true;
                        }
                        catch (Exception e)
                        {
                            Gasket.Bug(e, 1876486749);
                        }
                    }
                }
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, ReadXmlInt()");
            }
            return (val);
        }

        public static double ReadXmlDouble(System.Xml.XmlReader reader, double defaultVal, string tagName)
        {
            bool isValid;
            return ReadXmlDoubleAndValidity(reader, defaultVal, tagName, out isValid);
        }

        /// <summary>
        /// Returns defaultVal with isValid false when the attribute is missing or unparsable. A
        /// failed double parse falls back to a base-16 integer, so "1F" reads as 31.0.
        /// </summary>
        public static double ReadXmlDoubleAndValidity(System.Xml.XmlReader reader, double defaultVal, string tagName, out bool isValid)
        {
            double val = defaultVal;
            isValid = false;
            try
            {
                string str = reader.GetAttribute(tagName);
                if (AshUtil.IsValidStr(str))
                {
                    try
                    {
                        val = Convert.ToDouble(str);
                        isValid = true;
                    }
                    catch
                    {
                        try
                        {
                            val = Convert.ToInt32(str, 16);
                            isValid = true;
                        }
                        catch (Exception e)
                        {
                            Gasket.Bug(e, 1434427960);
                        }
                    }
                }
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, ReadXmlInt()");
            }
            return (val);
        }

        /// <summary>
        /// The attribute is always parsed as base 16, so "10" reads as 16; a parse failure lands in
        /// the catch, is reported, and defaultVal is returned.
        /// </summary>
        public static uint ReadXmlUint(System.Xml.XmlReader reader, uint defaultVal, string tagName)
        {
            uint val = defaultVal;
            try
            {
                string str = reader.GetAttribute(tagName);
                if (AshUtil.IsValidStr(str))
                    val = Convert.ToUInt32(str, 16);
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, ReadXmlUint()");
            }
            return (val);
        }

        /// <summary>
        /// Only "true" or "false" in any case changes the result; any other text, or a missing
        /// attribute, keeps defaultVal.
        /// </summary>
        public static bool ReadXmlBool(System.Xml.XmlReader reader, bool defaultVal, string tagName)
        {
            bool val = defaultVal;
            try
            {
                string str;
                str = reader.GetAttribute(tagName);
                if (AshUtil.IsValidStr(str))
                {
                    if (AshUtil.StrEqualsCaseIgnore("true", str))
                        val = true;
                    else if (AshUtil.StrEqualsCaseIgnore("false", str))
                        val = false;
                }
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, ReadXmlBool()");
            }
            return (val);
        }

        /// <summary>
        /// A missing attribute (null) or an unknown name makes Enum.Parse throw, and the catch
        /// returns defaultEnumValue, which must therefore be castable to T. Numeric text such as
        /// "3" is accepted by Enum.Parse as that underlying value.
        /// </summary>
        public static T ReadXmlEnum<T>(System.Xml.XmlReader reader, object defaultEnumValue, string tagName)
        {
            try
            {
                string str = reader.GetAttribute(tagName);
                // gets the enum value
                return (T)Enum.Parse(typeof(T), str, true);
            }
            catch
            {
                return (T)defaultEnumValue;
            }
        }

        /// <summary>
        /// The attribute text is returned as is when IsValidStr accepts it; otherwise defaultVal is
        /// returned.
        /// </summary>
        public static string ReadXmlString(System.Xml.XmlReader reader, string defaultVal, string tagName)
        {
            string val = defaultVal;
            try
            {
                string str = reader.GetAttribute(tagName);
                if (AshUtil.IsValidStr(str))
                    val = str;
            }
            catch
            {
                Gasket.Bug("Unknown error encountered, ReadXmlBool()");
            }
            return (val);
        }

        /// <summary>
        /// Changes the caller's file name to ".psc" by reference and runs the target's Asm816.exe
        /// with "-convertDfi" to write it. The original ".dfi" path is copied first, because
        /// MakeNewExtension below changes fileName itself.
        /// </summary>
        public static void ConvertDfiFile(string targetName, ref FileName fileName)
        {
            var dfiFile = new FileName(fileName.Read());

            fileName.MakeNewExtension(fileName, "psc");
            string title = "Converting file  '" + dfiFile.Name + "'  to file  '" + fileName.Name + "'";
            System.Windows.Forms.MessageBox.Show(title + System.Environment.NewLine + System.Environment.NewLine + "The 'psc' file format provides the following benefits:" + System.Environment.NewLine + System.Environment.NewLine + "  - The many, many capabilites of a modern 'c-style' preprocessor (text replacement, macros, etc.)" + System.Environment.NewLine + "  - Compatability with the Graphical State Machine compiler" + System.Environment.NewLine + "  - Global variable declarations (variables accessible by both cores)" + System.Environment.NewLine + "  - Indexed variable declarations (variables that are private to each core)" + System.Environment.NewLine + "  - Smart jumps (optimized choice of one-instruction 'relative' or two-instruction 'far')" + System.Environment.NewLine + "  - 'C' style 'line' comments:                                 // LINE COMMENT" + System.Environment.NewLine + "  - 'C' style 'block' comments that can span multiple lines:   /* BLOCK COMMENT */" + System.Environment.NewLine + "  - Powerful built-in macros (e.g.: initialze indexed blocks)" + System.Environment.NewLine + "  - Auto header file generation (exports all information needed by the host MCU)" + System.Environment.NewLine + "  - 'Lonely labels' (a line with a label need not also have an instruction on that same line)" + System.Environment.NewLine + "  - Multiple address labels (an address can have multiple labels ... needed for clarity of multi-join constructs)" + System.Environment.NewLine + "  - Tighter checking (uncover bugs at build time rather than run-time)" + System.Environment.NewLine + "  - Clearer messaging (Errors and warnings generate clear and concise messages)" + System.Environment.NewLine + System.Environment.NewLine + "Plus much more!" + System.Environment.NewLine, title, System.Windows.Forms.MessageBoxButtons.OK);
            bool doesFileExist = fileName.IsExist;
            bool doOk2OverW = false;
            // If the ".psc" file already exists the user must confirm; on Cancel no conversion
            // runs, but fileName still names the existing ".psc" file.
            if (doesFileExist)
            {
                title = "Overwrite file  '" + fileName.Name + "?";
                if (System.Windows.Forms.MessageBox.Show("File '" + fileName.Read() + "'  already exists!" + System.Environment.NewLine + System.Environment.NewLine + "Ovewrite file  '" + fileName.Read() + "?", title, System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                    doOk2OverW = true;
            }

            if (!(doesFileExist) || doOk2OverW)
            {
                // The converter is found in the ASM816 tool directory of the named target.
                FileName tsf = GetToolDir(FindTargetStructure(targetName), BuildTool.ASM816);
                tsf.MakeNewFilename(tsf, "Asm816.exe");
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(tsf.Read());
                AddOneArgument(startInfo, "-convertDfi");
                AddOneArgument(startInfo, dfiFile.Read());
                string ml;
                ml = "convert";
                FileName ct;
                // The working directory is the absolute directory of the ".psc" file, for example
                // "C:\proj\src" for "C:\proj\src\main.psc".
                ct = new FileName(fileName.Read());
                ct.MakeAbsolutePath();
                ct.StripToDir();
                startInfo.WorkingDirectory = ct.Read();
                // 60 * 60 * 2 gives 7200, passed to WaitProcess.Run as its timeout.
                const int MAX_TIMEOUT = (60 * 60 * 2);
                var abt = new WaitProcess();
                if (abt.Run(startInfo, MAX_TIMEOUT, ml, BuildTool.ASM816) != PASSFAIL.PASS)
                    Gasket.Error("Unable to create the following file:" + System.Environment.NewLine + fileName.Read());
            }
        }

        /// <summary>
        /// Treats a missing build node, or one with an empty file name, as meaning that no project
        /// or build script has loaded.
        /// </summary>
        public static PASSFAIL CheckAndWarnIfNoProjectLoaded()
        {
            PASSFAIL result = PASSFAIL.PASS;
            string fn;
            fn = (_mtdtBuildNode == null ? "" : _mtdtBuildNode.GetFileName());
            if (!(AshUtil.IsValidStr(fn)))
            {
                Gasket.Error("Unable to perform this operation" + NL + "Because the Build Script has not run succesfully." + NL + NL + "Has a project file succesfully loaded?" + NL + NL + "Suggestion 1:  Open a project file" + NL + "Suggestion 2:  Or, ..., run a build script");
                result = PASSFAIL.FAIL;
            }
            return (result);
        }

        /// <summary>
        /// Dispatches a Build menu click by comparing the sender with the form's menu items.
        /// </summary>
        public static void HandleBuildMenuClick(object sender)
        {
            var form = TabPageInfo._form;
            if (sender == form.appMenuBuildMake)
                BuildOrMakeAll(BuildType.Make, IsImpliedMake.No);
            else if (sender == form.appMenuBuildAll)
                BuildOrMakeAll(BuildType.Force, IsImpliedMake.No);
            else if (sender == form.appMenuBuildCompile)
            {
                OutputWindow.Clear();
                var overwrite = QueryUser.No;
                // Dirty files are saved without asking before the compile target is chosen.
                TabPageMgr.SaveAllDirtyFiles(overwrite, DirtyState.Weak);
                TabPageInfo tpi = TabPageMgr.FindTabPageInfo(TabPageMgr.GetActiveTabPage());
                // if it is the project file???
                if (tpi != null && tpi.Type == TabPageMgr.TabType.Project)
                {
                    bool doCompile = false;
                    try
                    {
                        CodeOrRefFileTreeNode pt = _projectTreeView.SelectedNode as CodeOrRefFileTreeNode;
                        if (pt != null && pt.IsInternalBuildFolderChild)
                        {
                            // Selecting an ASM816 file force-builds its whole target, and any
                            // changes it reports trigger a reload of the mixed assembly tabs;
                            // other tools compile just the selected file.
                            if (pt.BuildTool == BuildTool.ASM816)
                            {
                                TargetRootTreeNode trtn = pt.GetTargetRootNodeFromParentage();
                                if (trtn != null)
                                {
                                    doCompile = true;
                                    bool doLoad = false;
                                    BuildOneTarget(trtn, BuildType.Force, ReportToolsDir.Yes, ref doLoad);
                                    if (doLoad)
                                        TabPageMgr.ReloadAllMixedAssembly();
                                }
                            }
                            else
                            {
                                doCompile = true;
                                ReportToolsDir reportToolsDir = ReportToolsDir.Yes;
                                BuildOneCodeFileNode(pt, "Compile", ref reportToolsDir);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Gasket.Bug(e, 2566495031);
                    }
                    // Reached when nothing in the build folder was selected, or when an exception
                    // occurred before a compile started.
                    if (doCompile == false)
                    {
                        Gasket.Warning("Only files in the Build Folder can be compiled");
                        return;
                    }
                }
                // otherwise, if it is a tab the user opened
                else if (tpi != null)
                {
                    // For a settings grid the settings file is compiled instead of the tab's own
                    // file; a file that doesn't exist is passed over without any message.
                    FileName fn = tpi.GetFileName();
                    SettingsGrid sg = tpi as SettingsGrid;
                    if (sg != null)
                        fn = sg.GetSettingsFileName();
                    if (fn.IsExist)
                        Compile(fn);
                    return;
                }
            }
            else if (sender == form.appMenuBuildReParsePrimaryScript)
                ReloadScriptAndVectorFiles(true, false, false);
            else if (sender == form.appMenuBuildReParseStartupScript)
                ReloadScriptAndVectorFiles(false, true, false);
            else if (sender == form.appMenuBuildReParseVector)
                ReloadScriptAndVectorFiles(false, false, true);
            else
                Gasket.Bug("Unknown Build Menu event encountered");
        }

        /// <summary>
        /// A file may appear under several targets, so every matching node is handled and a warning
        /// is shown only if none could be built.
        /// </summary>
        public static void Compile(FileName fileName)
        {
            bool found = false, foundIfDisabled = false;
            foreach (ProjectTreeNode ptn in GetFileNodes(fileName))
            {
                TargetRootTreeNode troot = ptn.GetTargetRootNodeFromParentage();
                if (troot != null)
                {
                    // A code file of an external-build target triggers a forced build of that
                    // whole target.
                    if (troot.IsExternalBuild && ptn.IsExternalBuildCode)
                    {
                        found = true;
                        System.Windows.Forms.TabPage oldSelectedTabPage;
                        if (PreBuild("Load", out oldSelectedTabPage) == PASSFAIL.PASS)
                        {
                            bool modifiesMadeByUser = false;
                            BuildOneTarget(troot, BuildType.Force, ReportToolsDir.Yes, ref modifiesMadeByUser);
                            if (modifiesMadeByUser)
                                TabPageMgr.ReloadAllMixedAssembly();
                        }
                    }
                    else
                    {
                        var fn = ptn as TargetFileTreeNode;
                        // Primary script, startup script and vector files are reloaded rather than
                        // compiled.
                        if (fn != null && (fn.IsThePrimaryScript || fn.IsTheStartupScript || fn.IsTheVectorFile))
                        {
                            found = true;
                            System.Windows.Forms.TabPage oldSelectedTabPage;
                            if (PreBuild("Load", out oldSelectedTabPage) == PASSFAIL.PASS)
                                fn.LoadFile();
                        }

                        var ctn = ptn as CodeOrRefFileTreeNode;
                        if (ctn != null && ctn.IsInternalBuildCode)
                        {
                            // Code files in a target whose build is disabled are only noted, so
                            // the warning can name that cause instead of the folder one.
                            if (troot.IsBuildEnabled)
                            {
                                found = true;
                                ReportToolsDir reportToolsDir = ReportToolsDir.Yes;
                                BuildOneCodeFileNode(ctn, "Compile", ref reportToolsDir);
                            }
                            else
                                foundIfDisabled = true;
                        }
                    }
                }
            }
            if (!found)
            {
                if (foundIfDisabled)
                {
                    Gasket.Warning("The file listed below cannot be compiled/assembled because the build is disabled." +
                        NL + NL + "    " + fileName.Read());
                    return;
                }
                Gasket.Warning("The file listed below is not in the project's 'Build Folder'." +
                    NL + "In order to Compile/Assemble this file, put it into the Build Folder." +
                    NL + NL + "    " + fileName.Read());
            }
        }

        private static PASSFAIL BuildOneCodeFileNode(CodeOrRefFileTreeNode codeNode, string operationStr, ref ReportToolsDir reportToolsDir)
        {
            var result = PASSFAIL.PASS;
            // A code file that is the child of a state machine node is built through its parent
            // state machine node.
            var parent = codeNode.Parent as CodeOrRefFileTreeNode;
            if (parent != null && parent.IsAnyStateMachine)
                codeNode = parent;
            System.Windows.Forms.TabPage oldSelectedTabPage;
            if (PreBuild(operationStr, out oldSelectedTabPage) == PASSFAIL.PASS)
            {
                try
                {
                    TargetRootTreeNode troot = codeNode.GetTargetRootNodeFromParentage();
                    if (troot != null)
                    {
                        CompileOrAssemble(troot, codeNode, ref reportToolsDir);
                    }
                }
                catch
                {
                    Gasket.Bug("Unable to compile a node, BuildOneCodeFileNode();");
                    result = PASSFAIL.FAIL;
                }
            }
            else
                result = PASSFAIL.FAIL;
            return (result);
        }

        /// <summary>
        /// Clears and shows the build output, keeping the tab that was selected before (set even
        /// when this fails), and then checks the build. Unless running automatically it saves dirty
        /// files, and if that fails it aborts with a message box and an output line. On success it
        /// logs a start line with the date as "yyyy-MMM-dd" and the 24-hour time as "H:mm:ss".
        /// </summary>
        private static PASSFAIL PreBuild(string operationStr, out System.Windows.Forms.TabPage oldSelectedTabPage)
        {
            var result = PASSFAIL.PASS;
            oldSelectedTabPage = TabPageMgr.BuildOutputClearAndPop();
            if (CheckBuild() != PASSFAIL.PASS)
            {
                OutputWindow.OutputLines(operationStr + " Aborted");
                return (PASSFAIL.FAIL);
            }

            if (CmdLine.AutoRun == false && TabPageMgr.SaveAllDirtyFiles(QueryUser.No, DirtyState.Strong) != YesNoAllDialog.Result.Ok)
            {
                string title;
                title = operationStr + " Aborted";
                System.Windows.Forms.MessageBox.Show("Unable to save file(s) therefore the " + operationStr + " has been aborted", title, System.Windows.Forms.MessageBoxButtons.OK);
                OutputWindow.OutputLines(operationStr + " Aborted");
                result = PASSFAIL.FAIL;
            }
            if (result == PASSFAIL.PASS)
            {
                DateTime dt;
                dt = new DateTime();
                dt = DateTime.Now;
                OutputWindow.OutputLines("Starting " + operationStr + " on " + dt.ToString("yyyy-MMM-dd") + " at " + dt.ToString("H:mm:ss") + " ...");
            }
            return (result);
        }

        /// <summary>
        /// Make builds what BuildOneTarget judges needed; any other type forces a full build. Every
        /// target is attempted even after one fails, and the overall result is FAIL if any did.
        /// </summary>
        public static PASSFAIL BuildOrMakeAll(BuildType buildType, IsImpliedMake isImpliedMake)
        {
            var origTabPage = TabPageMgr.GetActiveTabPage();
            TabPageInfo tpi = TabPageMgr.FindTabPageInfo(origTabPage);
            bool doLoad = false;
            string operationStr;
            operationStr = (buildType == BuildType.Make) ? "Make" : "Build All";
            System.Windows.Forms.TabPage oldSelectedTabPage;
            if (PreBuild(operationStr, out oldSelectedTabPage) != PASSFAIL.PASS)
                return (PASSFAIL.FAIL);

            // sort them
            var targetNodes = new System.Collections.Generic.List<TargetRootTreeNode>();
            foreach (var tn in _projectTreeView.Nodes)
            {
                var troot = tn as TargetRootTreeNode;
                if (troot != null)
                    targetNodes.Add(troot);
            }

            // Higher compile order builds first, with ties broken by target name in ordinal order:
            // for orders 3 and 1, t2 - t1 is positive when t1 has order 1, so that target sorts
            // after the order-3 one.
            targetNodes.Sort((TargetRootTreeNode t1, TargetRootTreeNode t2) =>
            {
                var r = (t2.GetCompileOrder() - t1.GetCompileOrder());
                if (r == 0)
                    r = String.Compare(t1.GetTargetName(), t2.GetTargetName(), StringComparison.Ordinal);
                return (r);
            });

            // build them in order
            PASSFAIL result;
            result = PASSFAIL.PASS;
            foreach (TargetRootTreeNode n in targetNodes)
            {
                if (BuildOneTarget(n, buildType, ReportToolsDir.Yes, ref doLoad) != PASSFAIL.PASS)
                    result = PASSFAIL.FAIL;
            }

            if (result != PASSFAIL.PASS)
                OutputWindow.OutputLines("Errors in " + operationStr + "!");
            else
                OutputWindow.OutputLines("Success in " + operationStr + "!");

            // Mixed assembly tabs are reloaded once, after all targets, if any target reported
            // changes.
            if (doLoad)
                TabPageMgr.ReloadAllMixedAssembly();

            // After a successful explicit build the previously selected tab is brought back,
            // unless that tab was the build output itself.
            if (result == PASSFAIL.PASS && oldSelectedTabPage != null && isImpliedMake == IsImpliedMake.No)
            {
                var tc = oldSelectedTabPage.Parent as System.Windows.Forms.TabControl;
                if (oldSelectedTabPage != TabPageInfo._form.buildOutputTabPage)
                    tc.SelectedTab = oldSelectedTabPage;
            }
            OutputWindow.StaticSelect();
            if (result == PASSFAIL.PASS && isImpliedMake == IsImpliedMake.No && TabPageInfo._form.output1TabControl != null && TabPageInfo._form.output1TabControl.Parent != null && origTabPage != null && origTabPage.Parent != null && tpi != null)
            {
                // The original page is refocused only when it sits in a different tab control from
                // the output, so focus returns to the editor the user was using.
                if (TabPageInfo._form.output1TabControl.Parent != origTabPage.Parent)
                    tpi.Focus();
            }
            return (result);
        }

        private static void GeneratePreOrPostBuildBatError(TargetRootTreeNode targetNode, RunBatchType runBatchType, FileName fileName, int errorNum, int lineNum, string errorMsg)
        {
            try
            {
                string ty = (runBatchType == RunBatchType.PostBuild ? "POST_BAT" : runBatchType == RunBatchType.PreBuild ? "PRE_BAT" : "???");
                OutputWindow.OutputLines(ty + " ERROR [" + errorNum.ToString() + "] file \"" + fileName.Name + "\" line " + lineNum.ToString() + ": " + errorMsg);
                string str;
                str = (IsMultiTarget() ? (" in target '" + targetNode.GetTargetName() + "'") : "");
                OutputWindow.OutputLines("Note: The Pre-Build and Post-Build '.BAT' files are specified in the project's 'Build Folder' under 'Settings'" + str);
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 292689738);
            }
        }

        /// <summary>
        /// A name that fails IsValidName means no batch file is set, and the result is PASS. A
        /// missing file is error 100, and a failed run is error 101. An exception is reported and
        /// leaves the result as it stood.
        /// </summary>
        private static PASSFAIL RunBuildBat(TargetRootTreeNode targetNode, RunBatchType runBatchType)
        {
            PASSFAIL result;
            result = PASSFAIL.PASS;
            try
            {
                FileName f = targetNode.GetBatchFileName(runBatchType);
                if (f.IsValidName())
                {
                    if (!f.IsExist)
                    {
                        result = PASSFAIL.FAIL;
                        GeneratePreOrPostBuildBatError(targetNode, runBatchType, f, 100, 1, "file does not exist");
                    }
                    else
                    {
                        string ty = (runBatchType == RunBatchType.PostBuild) ? "Post" : (runBatchType == RunBatchType.PreBuild) ? "Pre" : "???";
                        OutputWindow.OutputLines("Running " + ty + "-Build .BAT File  '" + f.Name);
                        var bb = new CodeBuildBatch();
                        string dir;
                        dir = "";
                        // 60 * 60 * 2 gives 7200, passed to CodeBuildBatch.Run as its timeout,
                        // with an empty directory string.
                        const int MAX_TIMEOUT = (60 * 60 * 2);
                        if (bb.Run(f.Read(), dir, MAX_TIMEOUT) != PASSFAIL.PASS)
                        {
                            result = PASSFAIL.FAIL;
                            GeneratePreOrPostBuildBatError(targetNode, runBatchType, f, 101, 1, "exited with a non-zero exit code");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 727311805);
            }
            return (result);
        }
    }
}

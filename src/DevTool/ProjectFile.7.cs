/*
 * Runs the external tools that turn one project into target images. CompileOrAssemble builds a
 * single source node, and Link combines a target's objects or assembles them in one pass. Both
 * check that the tool directory and executable exist, build a ProcessStartInfo with arguments and
 * a working directory, and run it through WaitProcess with a two-hour limit; a nonzero exit means
 * FAIL. Tree node colours mark each step as running, then as passed or failed. GetCppArguments and
 * GetScriptArguments supply shared include and define options, and each successful compile saves
 * its dependency list for later builds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

using System.Management;
using System.Xml.XPath;

namespace DevTool
{
    internal partial class ProjectFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Returns FAIL without running anything when the tool directory or executable is missing.
        /// reportToolsDir is a ref so that, after the first directory check passes, it becomes No
        /// and a caller looping over many files prints the tool directory only once. _stopBuildFlag
        /// is set only when the user accepts the host tool install, so the caller can stop the rest
        /// of the build.
        /// </summary>
        static PASSFAIL CompileOrAssemble(TargetRootTreeNode targetNode, CodeOrRefFileTreeNode codeNode, ref ReportToolsDir reportToolsDir)
        {
            // Computed once and reused below to choose between the legacy script-driven assembler
            // and the newer assembler, which share the ASM816 build tool.
            bool isMc33816BelreZaAsmTarget = IsBelreZaMc33816Asm(targetNode);
            // GNU assembly and GNU C both run the same gcc driver below; only the command label
            // differs.
            bool isCpu32GnuTarget = (codeNode.BuildTool == BuildTool.GNU_AS_CPU32 || codeNode.BuildTool == BuildTool.GNU_CC_CPU32);

            // Get the tool dir.
            FileName dirName = GetToolDir(targetNode, codeNode.BuildTool);
            // A separate FileName is made so the tool path can be extended below while dirName
            // still holds the bare directory, which the CPU32 branch needs.
            FileName toolFullPath = new FileName(dirName.Read());
            if (!toolFullPath.IsDirExist)
            {
                // The label only shapes the error text; the default covers every build tool that
                // the two checks below don't match.
                string linkerName = "ETEC";
                if (isCpu32GnuTarget)
                {
                    linkerName = "Generic Host";
                }
                if (LookupBuildToolInfo.IsAnyMc33816(codeNode.BuildTool))
                {
                    linkerName = isMc33816BelreZaAsmTarget ? "BELREZA Assembler" : "Legacy Assembler";
                }
                Gasket.Error("Unable to find the " + linkerName + " tools directory!" + NL + NL
                    + "This tool must be installed for this software to work!");

                // Only the host compiler tools can be installed from here; the installer runs
                // modally, and this file still returns FAIL afterwards.
                if (isCpu32GnuTarget)
                {
                    string title = "Install Generic Host Compiler";
                    if (System.Windows.Forms.MessageBox.Show("Would you like to download and install the host compiler tools now?",
                        title, System.Windows.Forms.MessageBoxButtons.OKCancel)
                        == System.Windows.Forms.DialogResult.OK)
                    {
                        HostToolInstall dlg = new HostToolInstall();
                        dlg.ShowDialog();
                        _stopBuildFlag = true;
                    }
                }
                return PASSFAIL.FAIL;
            }
            if (reportToolsDir == ReportToolsDir.Yes)
            {
                OutputWindow.OutputLines("Using " + toolFullPath.Read());
                // Clearing the ref flag suppresses the same message for the remaining files of
                // this build.
                reportToolsDir = ReportToolsDir.No;
            }

            PASSFAIL pf = PASSFAIL.PASS;
            // Highlights the node while its tool runs; the last lines reset it to the tree colour
            // or the error colour.
            codeNode.BackColor = Lookup.ColorProjectContext;

            // Build the tool full path.
            FileName curFileName = new FileName(codeNode.GetFileName());
            // commandName stays null only when no branch below matches; it is passed to
            // WaitProcess as the label for the run.
            string commandName = null;
            if (codeNode.BuildTool == BuildTool.ETEC_CC)
            {
                toolFullPath.MakeNewFilename(toolFullPath, "ETEC_cc.exe");
                commandName = "compile";
            }
            else if (codeNode.BuildTool == BuildTool.ETEC_ASM)
            {
                toolFullPath.MakeNewFilename(toolFullPath, "ETEC_asm.exe");
                commandName = "assemble";
            }
            else if (codeNode.BuildTool == BuildTool.GNU_AS_CPU32)
            {
                // Open replaces the whole path, so the gcc driver's relative path is appended to
                // the directory text rather than joined with MakeNewFilename.
                toolFullPath.Open(toolFullPath.Read() + @"gcc-m68k-belreza\bin\m68k-coff-gcc.exe");
                commandName = "assemble";
            }
            else if (codeNode.BuildTool == BuildTool.GNU_CC_CPU32)
            {
                toolFullPath.Open(toolFullPath.Read() + @"gcc-m68k-belreza\bin\m68k-coff-gcc.exe");
                commandName = "compile";
            }
            else if (codeNode.BuildTool == BuildTool.ASM816 && !isMc33816BelreZaAsmTarget)  // Legacy AUSY
            {
                // Output left over from an earlier run next to the source is deleted before the
                // legacy assembler runs again.
                CleanAusyOutputFiles(curFileName); // Clean out any leftover AUSY files.
                GetAusyAsmBatOrCmd(toolFullPath);
                commandName = "assemble";
            }
            else if (codeNode.IsAnyStateMachine)
            {
                toolFullPath.MakeNewFilename(toolFullPath, "Smc.exe");
                commandName = "state machine compile";
            }
            else
            {
                Gasket.Bug("CompileOrAssemble(); called with non CC/ASM node referenced");
            }
            // A placeholder label lets the run continue after the bug is reported.
            if (commandName == null)
            {
                Gasket.Bug("Missing Tag String");
                commandName = "???";
            }
            // FileInfo supplies the bare file name and its directory, which several branches below
            // use as the working directory and argument.
            FileInfo curFileNameInfo = new FileInfo(curFileName.Read());

            string targetName = targetNode.GetTargetNameFromParentage();
            bool isMc33816 = IsBelreZaMc33816Asm(targetNode);
            // createdFileName is the key under which the dependency list is written back after a
            // successful run.
            FileName createdFileName = MakeMgr.MakeCreatedFileName(curFileName, codeNode);
            // Remove any file names in the preprocess file before compile or assemble, in case the 
            // compile doesn't write out any include file names, and not even a file name
            // with no dependencies.
            MakeMgr.RemoveAnyPreprocess(targetName, codeNode);

            // By now toolFullPath names the executable or script chosen above; a failure here
            // skips the run but still reaches the colouring at the end.
            if (!toolFullPath.IsExist)
            {
                Gasket.Error("Unable to build file  '" + curFileNameInfo.Name + "'" + NL
                    + "because the following tool could not be found:" + NL
                    + NL
                    + "    " + toolFullPath.Read());

                pf = PASSFAIL.FAIL;
            }

            if (pf == PASSFAIL.PASS)
            {
                // These flags select exactly one argument-building branch below; isLegacy repeats
                // the legacy assembler test used when the tool was chosen.
                bool isEtec = LookupBuildToolInfo.IsBuildETpuEtec(codeNode.BuildTool);
                bool isSm = LookupBuildToolInfo.IsBuildStateMachine(codeNode.BuildTool);
                bool isLegacy = (codeNode.BuildTool == BuildTool.ASM816) && !isMc33816BelreZaAsmTarget;

                DirectoryInfo dirInfo = curFileNameInfo.Directory;

                ProcessStartInfo CCpsi = new ProcessStartInfo(toolFullPath.Read());
                if (isEtec)
                {
                    // The compiler runs in the source file's directory, so the source is passed by
                    // bare name and any -out= or -I= path below is made relative to that
                    // directory.
                    CCpsi.WorkingDirectory = dirInfo.FullName;
                    AddOneArgument(CCpsi, curFileNameInfo.Name);

                    FileName toolOutDir;
                    // The object directory comes from the owning target's setting; with no owning
                    // target, the project file's own directory is used.
                    TargetRootTreeNode tn = codeNode.GetTargetRootNodeFromParentage();
                    if (tn != null)
                    {
                        toolOutDir = new FileName(tn._objectPathName.LocalFileName);
                    }
                    else
                    {
                        toolOutDir = new FileName(_projFileName.Read());
                        toolOutDir.MakeAbsolutePath();
                        toolOutDir.StripToDir();
                    }

                    // If the DEV_TOOL output directory doesn't exist, create it.
                    Directory.CreateDirectory(toolOutDir.Read());
                    // The object file name is the source's RawName plus .eao, placed in the output
                    // directory.
                    toolOutDir.MakeNewFilename(toolOutDir, curFileName.RawName + ".eao");

                    // Defect 9848: If the output directory is not the same as the compiler directory,
                    // then specify the path with the '-out=' option because the compiler output is
                    // used by the linker.  If the paths are the same, we don't need a '-out='
                    // option.
                    FileName dir = new FileName(dirInfo.FullName);
                    dir.AddTrailingSlash();
                    dir.MakeNewFilename(dir, "dummy.txt");    // Need a name to be a directoryFileName.

                    FileName outputPathName = new FileName();
                    outputPathName.MakeRelativePath(dir, toolOutDir);

                    // Stripping the relative path to its file part and comparing it with the whole
                    // shows whether any directory part remains; if the relative path is only a
                    // file name, the object already lands in the working directory and -out= is
                    // left off.
                    FileName tmp = new FileName();
                    tmp.Open(outputPathName.Read());
                    tmp.StripToFile();
                    if (!tmp.IsSameName(outputPathName))
                    {
                        AddOneArgument(CCpsi, "-out=" + outputPathName.Read());
                    }

                    // If the state machine include file directory not the same as the compiler directory,
                    // specify the path with the '-I' option to find the state machine auto code because
                    // the include file directory is in directive, but the state machine include file
                    // will be in that directory too after the state machine compiler has generated it.
                    if (tn != null)
                    {
                        // Only a source whose parent node is a state machine gets the extra
                        // include path for the generated code.
                        CodeOrRefFileTreeNode parent = codeNode.Parent as CodeOrRefFileTreeNode;
                        if (parent != null && parent.IsAnyStateMachine)
                        {
                            FileName includePathName = new FileName(tn._smAutoCodePathName.LocalFileName);
                            // An empty or '.' setting means the current directory: MakeCwd builds
                            // a dummy file path there and StripToDir keeps only its directory
                            // part.
                            if (includePathName.Read() == "." || includePathName.Read() == "")
                            {
                                includePathName.MakeCwd("dummy", "txt");
                                includePathName.StripToDir();
                            }
                            else
                            {
                                includePathName.MakeAbsolutePath();
                                includePathName.AddTrailingSlash();
                            }
                            // dir still carries the dummy file name added earlier; stripping it
                            // leaves the source directory to compare with the include directory.
                            dir.StripToDir();
                            if (!dir.IsSameName(includePathName))
                            {
                                includePathName.MakeRelativePath(dir, includePathName);    // Make it relative if possible.
                                includePathName.RemoveTrailingSlash();
                                // The trailing slash is removed so the option value ends in the
                                // directory name.
                                AddOneArgument(CCpsi, "-I=" + includePathName.Read());
                            }
                        }
                    }

                }
                else if (isCpu32GnuTarget)   /* CPU32 */
                {
                    // dirName is used here because toolFullPath already points at the gcc
                    // executable.
                    FileName toolDir = new FileName(dirName.Read());
                    toolDir.StripToDir();
                    // A GCC_EXEC_PREFIX already in the inherited environment is kept, while the
                    // path variable below is overwritten so only the three tool directories are
                    // searched.
                    if (!CCpsi.EnvironmentVariables.ContainsKey("GCC_EXEC_PREFIX"))
                    {
                        CCpsi.EnvironmentVariables.Add("GCC_EXEC_PREFIX", toolDir.Read() + @"gcc-m68k-belreza\lib\gcc-lib\");
                    }
                    CCpsi.EnvironmentVariables["path"] =
                         toolDir.Read() + @"bin;"
                       + toolDir.Read() + @"gcc-m68k-belreza\bin;"
                       + toolDir.Read() + @"gcc-m68k-belreza\m68k-coff\bin";
                    // UseShellExecute must be false for the EnvironmentVariables changes to reach
                    // the started process.
                    CCpsi.UseShellExecute = false;

                    GetArguments(CCpsi, codeNode);  // Get the some standard arguments

                    FileName dir = new FileName(Application.ExecutablePath);   // Get the tools directory
                    dir.StripToDir();
                    // Headers are taken from the Include folder beside the running executable.
                    AddOneArgument(CCpsi, "-I" + dir.Read() + "Include");
                    // -x c applies to the files that follow it, so gcc treats the source as C
                    // whatever its extension.
                    AddOneArgument(CCpsi, "-x");
                    AddOneArgument(CCpsi, "c");

                    // Get the source file name relative to the projct tree node and add it to the command line.
                    FileName sourceFullName = new FileName(curFileNameInfo.FullName);
                    FileName sourceRel = new FileName();
                    // The source is named relative to the project file, and the -o path below is
                    // built the same way.
                    sourceRel.MakeRelativePath(_projFileName, sourceFullName);
                    AddOneArgument(CCpsi, sourceRel.Read());



                    AddOneArgument(CCpsi, "-o");

                    FileName toolOutDir;
                    TargetRootTreeNode tn = codeNode.GetTargetRootNodeFromParentage();
                    if (tn != null)
                    {
                        toolOutDir = new FileName(tn._objectPathName.LocalFileName);
                    }
                    else
                    {
                        toolOutDir = new FileName(_projFileName.Read());
                        toolOutDir.MakeAbsolutePath();
                        toolOutDir.StripToDir();
                    }

                    // If the DEV_TOOL output directory doesn't exist, create it.
                    Directory.CreateDirectory(toolOutDir.Read());
                    // The object name is the source's RawName plus .o in the target's object
                    // directory.
                    toolOutDir.MakeNewFilename(toolOutDir, curFileName.RawName + ".o");

                    FileName projDir = new FileName(_projFileName.Read());
                    FileName outputPathName = new FileName();
                    outputPathName.MakeRelativePath(projDir, toolOutDir);
                    AddOneArgument(CCpsi, outputPathName.Read());
                }
                else if (isSm == true)
                {
                    // The state machine compiler also runs in the source directory, so its output
                    // options are relative to it.
                    CCpsi.WorkingDirectory = dirInfo.FullName;
                    AddOneArgument(CCpsi, curFileNameInfo.Name);

                    TargetRootTreeNode tn = codeNode.GetTargetRootNodeFromParentage();
                    if (tn != null)
                    {
                        // The trailing slash makes this directory compare equal to directory paths
                        // built the same way below.
                        FileName smProjDir = new FileName(dirInfo.FullName);
                        smProjDir.AddTrailingSlash();

                        FileName smAutoIncDir = new FileName(tn._smAutoCodePathName.LocalFileName);
                        // Uses the same empty-or-'.' handling as the include directory in the C
                        // compiler branch.
                        if ((smAutoIncDir.Read() == ".") || (smAutoIncDir.Read() == ""))
                        {
                            smAutoIncDir.MakeCwd("dummy", "txt");
                            smAutoIncDir.StripToDir();
                        }
                        else
                        {
                            smAutoIncDir.MakeAbsolutePath();
                            smAutoIncDir.AddTrailingSlash();
                        }

                        // Defect 9848: If the file output directory is not the same as the compilerr
                        // directory, then specify the path with the '-out=' option because the linker
                        // needs to find the output file for linking.  If the paths are the same, we
                        // don't need an '-out=' option.
                        if (!smProjDir.IsSameName(smAutoIncDir))
                        {
                            smAutoIncDir.MakeRelativePath(smProjDir, smAutoIncDir);    // Make it relative if possible.
                            smAutoIncDir.RemoveTrailingSlash();
                            // Generated code goes to the auto-code directory, named relative to
                            // the source directory when it differs from it.
                            AddOneArgument(CCpsi, "-outauto=" + smAutoIncDir.Read());
                        }

                        // The debug output directory follows the target's output path setting and
                        // is passed as -outdebug= only when it differs from the source directory.
                        FileName smDbgObjDir = new FileName(tn._outputPathName.LocalFileName);
                        if (smDbgObjDir.Read() == "." || smDbgObjDir.Read() == "")
                        {
                            smDbgObjDir.MakeCwd("dummy", "txt");
                            smDbgObjDir.StripToDir();
                            smDbgObjDir.AddTrailingSlash();
                        }
                        else
                        {
                            smDbgObjDir.MakeAbsolutePath();
                            smDbgObjDir.AddTrailingSlash();
                        }
                        if (!smProjDir.IsSameName(smDbgObjDir))
                        {
                            smDbgObjDir.MakeRelativePath(smProjDir, smDbgObjDir);    // Make it relative if possible.
                            smDbgObjDir.RemoveTrailingSlash();
                            AddOneArgument(CCpsi, "-outdebug=" + smDbgObjDir.Read());
                        }
                    }                    
                }
                else if (isLegacy)
                {
                    // For legacy AUSY, the name of the .bat or .cmd file is in the toolFullPath, per
                    // GetAusyBatOrCmd() above.
                    FileName toolDir = new FileName(toolFullPath.Read());   // Legacy tool directory
                    toolDir.StripToDir();
                    // The legacy assembler runs from its own directory, so the cipher key path
                    // below is made relative to that directory.
                    CCpsi.WorkingDirectory = toolDir.Read();

                    // Without Java the file fails before any arguments are added, and the message
                    // goes both to the output window and to Gasket.Error.
                    if (!ETecDirectory.IsJavaInstalled())
                    {
                        string msg = "Java is not installed!" + NL
                            + NL
                            + "Java must be installed to run the Legacy Assembler ('AUSY')";
                        OutputWindow.OutputLines(msg);
                        Gasket.Error(msg);
                        pf = PASSFAIL.FAIL;
                    }
                    else
                    {
                        // FileInfo.ToString returns the path it was built from; a bare name would
                        // not resolve, because the working directory here is the tool directory.
                        AddOneArgument(CCpsi, curFileNameInfo.ToString());
                        FileName cipherKeyFilename = new FileName(toolDir.Read());
                        cipherKeyFilename.Open(@"cipher\Default.key");
                        cipherKeyFilename.RemoveRelativePath(toolDir, cipherKeyFilename);  // Convert to a relative path name.
                        // The /c option and key file are added only when the key exists; otherwise
                        // a warning is written and the assemble still runs, without cipher output.
                        if (cipherKeyFilename.IsExist)
                        {
                            AddOneArgument(CCpsi, "/c");
                            AddOneArgument(CCpsi, cipherKeyFilename.Read());
                        }
                        else
                        {
                            OutputWindow.OutputLines("WARNING: No cipher file is being generated because the key file is missing (<AsmDir>\\cipher\\key4.key)");
                        }
                    }
                }
                else
                {
                    Gasket.Bug("No build tool associated with the current code node!");
                    pf = PASSFAIL.FAIL;
                }

                if (pf == PASSFAIL.PASS)
                {
                    if (!isCpu32GnuTarget)
                    {
                        // Get the standard specified arguments common to eTPU C and ASM.  GNU CPU32 does
                        // its own call to GetArguments() back at the beginning of the routine before
                        // GetCppArguments() gets called.
                        GetArguments(CCpsi, codeNode);
                    }

                    // 2 * 3600 = 7200 seconds; WaitProcess.Run returns the exit code, and any
                    // nonzero value fails the file.
                    const int MAX_SECONDS_TO_COMPLETE = 2 * 3600; // 2 hours
                    WaitProcess wp = new WaitProcess();
                    // The full command line is written to the output window before it runs.
                    OutputWindow.OutputLines("Running \"" + CCpsi.FileName + " " + CCpsi.Arguments + "\"");
                    if (wp.Run(CCpsi, MAX_SECONDS_TO_COMPLETE, commandName, codeNode.BuildTool) != 0)   // Exit code != success.
                    {
                        pf = PASSFAIL.FAIL;
                    }
                }
            }

            // Dependencies are saved only after a successful build of a non-state-machine file; a
            // failed build leaves no list, because the old one was removed before the run. Other
            // state machine build tools reach neither branch, so no list is saved for them.
            if (pf == PASSFAIL.PASS && codeNode.IsAnyStateMachine == false)
            {
                List<FileName> depList;
                // If collecting the dependency list fails, nothing is saved but the file still
                // counts as built.
                if (MakeMgr.GetInternalCompileOrAssemblyDependentFileList(targetNode, codeNode, out depList)
                    == PASSFAIL.PASS)
                {
                    MakeMgr.SavePreprocessList(targetName, createdFileName, depList);
                }
            }
            else if (pf == PASSFAIL.PASS && codeNode.BuildTool == BuildTool.SMC_SPD816)
            {
                // The SMC=SDP816 state machine variant rebuilds the entire SM if any one of
                // the SM include files change, then it links everyone together again.
                // We want to catch the change to any of the component code; hence, we
                // use the SM compiler file and the project file as dependency files in the
                // list.
                List<FileName> smVariantDepList = new List<FileName>();
                FileName smSpdFn = new FileName(codeNode.GetFileName());
                smVariantDepList.Add(smSpdFn);
                // The project file is in the list, so a change to project settings also counts as
                // a changed dependency.
                FileName projFilename = MainForm.ProjectFileName;
                smVariantDepList.Add(projFilename);
                MakeMgr.SavePreprocessList(targetName, createdFileName, smVariantDepList);
            }
            
            // Restores the normal tree colour on success, or marks the node with the error colour.
            codeNode.BackColor = (pf == PASSFAIL.PASS) ? _form.projectTreeView.BackColor : Lookup.ColorError;
            return pf;
        }

        /// <summary>
        /// Replaces linkFileName's extension with each listed one in turn and deletes any file
        /// found at that path. It always returns PASS; a failing delete raises an exception from
        /// FileInfo.Delete rather than returning FAIL.
        /// </summary>
        static PASSFAIL CleanAusyOutputFiles(FileName linkFileName)
        {
            PASSFAIL result = PASSFAIL.PASS;

            List<string> extensionList = new List<string>();
            extensionList.Add("asm");
            extensionList.Add("bin");
            extensionList.Add("cip.bin");
            extensionList.Add("hex");
            extensionList.Add("cip.hex");
            extensionList.Add("log");
            extensionList.Add("rep");
            foreach (string ext in extensionList)
            {
                FileName fname = new FileName(linkFileName.Read());
                fname.MakeNewExtension(fname, ext);
                if (fname.IsExist)
                {
                    FileInfo info = new FileInfo(fname.Read());
                    info.Delete();
                }
            }
            return result;
        }

        /// <summary>
        /// Produces a target's final image from linkFileList: a linker for the timer and CPU32
        /// simulation targets, or a one-pass assembler for the injector-controller and ASM_GTM
        /// targets, which is why the command label becomes Assemble for those. Returns FAIL on an
        /// empty list, an unsupported target type, a missing tool or a nonzero exit. Each FileName
        /// in linkFileList is rewritten in place to a path relative to linkFileName.
        /// </summary>
        static PASSFAIL Link(TargetRootTreeNode targetNode,
                            List<FileName> linkFileList, FileName linkFileName)
        {
            PASSFAIL result = PASSFAIL.PASS;
            string linkCommandStr = "Link";
            bool isMc33816Legacy = false;
            bool isMc33816BelreZaAsmTarget = false;
            // Only the injector-controller target splits into legacy and newer assembler; both
            // flags stay false for every other target.
            if (targetNode.NodeType == ProjectFile.NodeType.TargetMc33816)
            {
                isMc33816BelreZaAsmTarget = IsBelreZaMc33816Asm(targetNode);
                isMc33816Legacy = !isMc33816BelreZaAsmTarget;
            }
            bool isSim32 = targetNode.NodeType == ProjectFile.NodeType.TargetSim32;

            if (linkFileList.Count == 0)
            {
                OutputWindow.OutputLines("There must be at least one file in the build folder");
                return PASSFAIL.FAIL;
            }

            // The target type alone picks the link tool; any other type leaves None, which is
            // rejected below.
            BuildTool bt = (targetNode.NodeType == ProjectFile.NodeType.TargetETpu) ? BuildTool.ETEC_LINK :
                (targetNode.NodeType == ProjectFile.NodeType.TargetMc33816) ? BuildTool.ASM816 :
                (targetNode.NodeType == ProjectFile.NodeType.TargetGtm) ? BuildTool.ASM_GTM :
                (targetNode.NodeType == ProjectFile.NodeType.TargetSim32) ? BuildTool.GNU_LD_CPU32 :
                BuildTool.None;

            // Must have the same number of files for MC33816 legacy as for CC (min. 2 files).
            if (isMc33816Legacy && linkFileList.Count <= 1)
            {
                Gasket.Bug("Link called with MC33816 source code file count <= 1");
                return result;
            }

            // The build tool must be available before running Link().
            if (bt == BuildTool.None)
            {
                Gasket.Bug("Target type  '" + targetNode.NodeType.ToString() + "'" + NL
                    + "does not support internal build link.");
                return PASSFAIL.FAIL;
            }

            // Get the tool dir.
            FileName dirName = GetToolDir(targetNode, bt);
            FileName toolFullPath = new FileName(dirName.Read());
            if (!toolFullPath.IsDirExist)
            {
                // The nested conditional only picks the wording of the error; targets not named
                // here fall through to the last label.
                string linkerName = isMc33816Legacy ? "Legacy Assembler"
                    : isMc33816BelreZaAsmTarget ? "BELREZA Assembler"
                    : isSim32 ? "GNU gcc"
                    : "ETEC";
                Gasket.Error("Unable to find the " + linkerName + " tools directory!");
                return PASSFAIL.FAIL;
            }

            // Create the full link name path.
            TargetFileTreeNode link = targetNode._linkTreeNode;
            // The link node is highlighted during the step and recoloured at the end.
            link.BackColor = Lookup.ColorProjectContext;

            if (linkFileList.Count < 1)
            {
                Gasket.Error("Unable to link because there are no files in the target's 'Build Folder'");
                result = PASSFAIL.FAIL;
            }
            else if (!linkFileName.IsValidName())
            {
                Gasket.Error("Unable to link because the link file name is invalid");
                result = PASSFAIL.FAIL;
            }

            if (bt == BuildTool.ETEC_LINK)
            {
                toolFullPath.MakeNewFilename(toolFullPath, "ETEC_link.exe");
            }
            else if (bt == BuildTool.GNU_LD_CPU32)
            {
                toolFullPath.Open(toolFullPath.Read() + @"gcc-m68k-belreza\bin\m68k-coff-gcc.exe");
            }
            else if (isMc33816Legacy)  // Legacy AUSY
            {
                // Output beside the link file from an earlier run is deleted before the legacy
                // assembler writes new files.
                CleanAusyOutputFiles(linkFileName); // Clean out any leftover AUSY files.
                GetAusyAsmBatOrCmd(toolFullPath);
            }
            else if (isMc33816BelreZaAsmTarget)
            {
                linkCommandStr = "Assemble";
                toolFullPath.MakeNewFilename(toolFullPath, "Asm816.exe");
            }
            else if (bt == BuildTool.ASM_GTM)
            {
                linkCommandStr = "Assemble";
                toolFullPath.MakeNewFilename(toolFullPath, "AsmGtm.exe");
            }
            else
            {
                Gasket.Bug("Unsupported build tool type, cannot find tool directory");
                return PASSFAIL.FAIL;
            }

            if (!toolFullPath.IsExist)
            {
                Gasket.Error("Unable to link file  '" + linkFileName.Name + "'" + NL
                    + "because the following tool could not be found:" + NL
                    + NL
                    + "    " + toolFullPath.Read());
                result = PASSFAIL.FAIL;
            }

            if (result == PASSFAIL.PASS)
            {
                // Arguments starts as an empty string so each AddOneArgument call can append to
                // it.
                ProcessStartInfo psi
                    = new ProcessStartInfo(toolFullPath.Read()) { Arguments = "" };

                if (bt == BuildTool.ETEC_LINK)
                {
                    // For the linker, the output files must be relative to the process working directory,
                    // which will be the same as the one we used in ProjectFile.CompileOrAssemble(),
                    // and so all of our relative paths pass directly into the link.  If any of our
                    // file output paths are the same for the compile or assemble, there should be no
                    // need for the '-out=' option.
                    foreach (FileName fn in linkFileList)
                    {
                        // Each object path is rewritten in place relative to the link file, which
                        // works because the working directory is set to the link file's directory
                        // below.
                        fn.MakeRelativePath(linkFileName, fn);
                        AddOneArgument(psi, fn.Read());
                    }

                    FileInfo linkFileNameInfo = new FileInfo(linkFileName.Read());
                    // -out= needs only the bare name, since the linker runs in the link file's
                    // directory.
                    AddOneArgument(psi, "-out=" + linkFileNameInfo.Name);

                    // Get the retained arguments from the last time the file list was opened
                    GetArguments(psi, targetNode._linkTreeNode);

                    DirectoryInfo dirInfo = linkFileNameInfo.Directory;
                    psi.WorkingDirectory = dirInfo.FullName;
                }
                else if (isSim32)   /* CPU32 linker */
                {
                    FileName toolDir = new FileName(dirName.Read());
                    toolDir.StripToDir();
                    // The environment is prepared exactly as for a CPU32 compile.
                    if (!psi.EnvironmentVariables.ContainsKey("GCC_EXEC_PREFIX"))
                    {
                        psi.EnvironmentVariables.Add("GCC_EXEC_PREFIX", toolDir.Read() + @"gcc-m68k-belreza\lib\gcc-lib\");
                    }
                    psi.EnvironmentVariables["path"] =
                         toolDir.Read() + @"bin;"
                       + toolDir.Read() + @"gcc-m68k-belreza\bin;"
                       + toolDir.Read() + @"gcc-m68k-belreza\m68k-coff\bin";
                    psi.UseShellExecute = false;

                    // -nostartfiles leaves out gcc's default startup objects; libcpu32.o from the
                    // application's Lib folder is passed explicitly, together with the
                    // link_cpu32_sim.ld script.
                    AddOneArgument(psi, "-mcpu32");
                    AddOneArgument(psi, "-nostartfiles");
                    AddOneArgument(psi, "-L" + new FileName(toolDir.Read() + @"gcc-m68k-belreza\m68k-coff\lib\mcpu32").Read());

                    string linkRaw = linkFileName.RawName;

                    FileName dir = new FileName(Application.ExecutablePath);   // Get the tools directory
                    dir.StripToDir();
                    AddOneArgument(psi, "-T" + new FileName(dir.Read() + @"Lib\link_cpu32_sim.ld").Read());
                    AddOneArgument(psi, "-o");

                    // No directory specified.
                    AddOneArgument(psi, linkFileName.Name);

                    // The map file shares the link file's base name with a .map extension and,
                    // like the output, is named without a directory so it lands in the working
                    // directory.
                    FileName map = new FileName(linkFileName.Read());
                    map.MakeNewExtension(map, "map");
                    AddOneArgument(psi, "-Wl,-Map=" + map.Name);

                    AddOneArgument(psi, new FileName(dir.Read() + @"Lib\libcpu32.o").Read());

                    foreach (FileName fn in linkFileList)
                    {
                        fn.MakeRelativePath(linkFileName, fn);
                        AddOneArgument(psi, fn.Read());
                    }

                    FileInfo linkFileNameInfo = new FileInfo(linkFileName.Read());
                    DirectoryInfo dirInfo = linkFileNameInfo.Directory;
                    psi.WorkingDirectory = dirInfo.FullName;
                }
                else if (isMc33816Legacy)
                {
                    // The legacy assembler takes one generated list file instead of individual
                    // object arguments; if that file can't be made, the step fails before running.
                    Mc33816LinkFile linkFile = new Mc33816LinkFile();
                    FileName fullLinkFileName;
                    if (linkFile.Make(targetNode, out fullLinkFileName) != PASSFAIL.PASS)
                    {
                        return PASSFAIL.FAIL;
                    }
                    // Arguments is assigned, not appended, so this is the whole command line for
                    // the legacy assembler.
                    psi.Arguments = "/l " + fullLinkFileName.Read();
                    FileName dir = new FileName(toolFullPath.Read());
                    dir.StripToDir();
                    psi.WorkingDirectory = dir.Read();
                }
                else if (isMc33816BelreZaAsmTarget)
                {
                    GetArguments(psi, targetNode._linkTreeNode);

                    FileName outputFile = new FileName();
                    // Index 1 names a legacy assembly file next to the link file with an .Asm
                    // extension, and index 2 uses the name the user entered. Any other index keeps
                    // the empty FileName, and the option is added only when IsValidName accepts
                    // the name.
                    int option = link._linkCreateLegacyAsmFileChoice.LocalOptionIndex;
                    if (option == 1)
                    {
                        outputFile = new FileName(linkFileName.Read());
                        outputFile.MakeNewExtension(outputFile, "Asm");
                    }
                    else if (option == 2)
                    {
                        string localPathName = link._linkCreateLegacyAsmFileName.LocalFileName;
                        if (!AshUtil.IsValidStr(localPathName))
                        {
                            OutputWindow.OutputLines("No legacy file name specified for " + targetNode.Text);
                            return PASSFAIL.FAIL;
                        }
                        outputFile = new FileName(localPathName);
                    }
                    if (outputFile.IsValidName())
                    {
                        AddOneArgument(psi, "-LegacyAsm=" + outputFile.Read());
                    }

                    FileName keyFile = new FileName();
                    // The default choice uses the key under the application's CipherFiles folder,
                    // and a global value of 0 uses the user's key file. A named key that does not
                    // exist fails the step before anything runs.
                    if (link._linkCipherFileChoice.IsDefault())
                    {
                        keyFile = new FileName(MainForm.GetAppPath() + @"\CipherFiles\Default.key");
                    }
                    else if (link._linkCipherFileChoice.GlobalIntVal == 0)  // Use legacy cipher file.
                    {
                        string localPathName = link._linkCipherFileName.LocalFileName;
                        if (!AshUtil.IsValidStr(localPathName))
                        {
                            OutputWindow.OutputLines("No Cipher File Specified for " + targetNode.Text);
                            return PASSFAIL.FAIL;
                        }
                        keyFile = new FileName(localPathName);
                    }
                    if (keyFile.IsValidName())
                    {
                        if (!keyFile.IsExist)
                        {
                            OutputWindow.OutputLines("Error: Cipher key file '" + keyFile.Read() + "' does not exist");
                            return PASSFAIL.FAIL;
                        }
                        AddOneArgument(psi, "-key=" + keyFile.Read());
                    }

                    // One -warnDis= option is added for each number in the target's
                    // disabled-warning list.
                    foreach (int warnDis in link._linkWarnDis.GetUniqueIntList())
                    {
                        AddOneArgument(psi, "-warnDis=" + warnDis.ToString());
                    }

                    string mnemonic = link._linkMnemonic.TextVal;
                    if (AshUtil.IsValidStr(mnemonic))
                    {
                        // The mnemonic option is passed only when a non-empty value is set.
                        AddOneArgument(psi, "-GM=" + mnemonic);
                    }

                    foreach (FileName fn in linkFileList)
                    {
                        fn.MakeRelativePath(linkFileName, fn);
                        AddOneArgument(psi, fn.Read());
                    }

                    FileInfo linkFileNameInfo = new FileInfo(linkFileName.Read());
                    AddOneArgument(psi, "-out=" + linkFileNameInfo.Name);

                    AddMc33816StateMachineSearchDir(targetNode, psi);

                    DirectoryInfo dirInfo = linkFileNameInfo.Directory;
                    psi.WorkingDirectory = dirInfo.FullName;
                }
                else if (bt == BuildTool.ASM_GTM)
                {
                    // Standard retained options come first, then warnings, objects and output,
                    // matching the order of the newer assembler branch.
                    GetArguments(psi, targetNode._linkTreeNode);

                    foreach (int warnDis in link._linkWarnDis.GetUniqueIntList())
                    {
                        AddOneArgument(psi, "-warnDis=" + warnDis.ToString());
                    }

                    foreach (FileName fn in linkFileList)
                    {
                        fn.MakeRelativePath(linkFileName, fn);
                        AddOneArgument(psi, fn.Read());
                    }

                    FileInfo linkFileNameInfo = new FileInfo(linkFileName.Read());
                    AddOneArgument(psi, "-out=" + linkFileNameInfo.Name);

                    AddMc33816StateMachineSearchDir(targetNode, psi);

                    DirectoryInfo dirInfo = linkFileNameInfo.Directory;
                    // The assembler runs in the link file's directory so the relative object paths
                    // and bare output name resolve.
                    psi.WorkingDirectory = dirInfo.FullName;
                }
                else
                {
                    Gasket.Bug("Unsupported build tool type, cannot add link options");
                    return PASSFAIL.FAIL;
                }

                // Uses the same two-hour limit as compilation; the label is Link or Assemble
                // depending on the branch above.
                const int MAX_SECONDS_TO_COMPLETE = 2 * 3600; // 2 hours
                WaitProcess wp = new WaitProcess();
                OutputWindow.OutputLines("Running \"" + psi.FileName + " " + psi.Arguments + "\"");
                if (wp.Run(psi, MAX_SECONDS_TO_COMPLETE, linkCommandStr, bt) != 0)
                {
                    result = PASSFAIL.FAIL;
                }
            }
            // The link node gets the normal tree colour on success or the error colour on failure.
            link.BackColor = (result == PASSFAIL.PASS) ? _form.projectTreeView.BackColor : Lookup.ColorError;
            return result;
        }

        /// <summary>
        /// Supplies the options used when a node is the primary or startup script rather than
        /// normal code. The include directory is found by building a dummy header path under the
        /// executable's Include folder and stripping it back, which leaves that folder without a
        /// trailing slash.
        /// </summary>
        public static void GetScriptArguments(ProcessStartInfo CCpsi, TargetRootTreeNode targetNode, ProjectTreeNode node)
        {
            // Get the tools directory and work our way down to the include path for "ETEC_dev_tool_script.h".
            FileName dir = new FileName(Application.ExecutablePath);
            dir.StripToDir();
            dir.Open(dir.Read() + @"Include\dummy.h");
            dir.StripToDir();
            dir.RemoveTrailingSlash();
            AddOneArgument(CCpsi, "-i=" + dir.Read());

            if (targetNode != null)
            {
                // The target name is upper-cased with the invariant culture, so the define is
                // spelled the same whatever the user's locale.
                AddOneArgument(CCpsi, "-d=_BELREZA_"
                    + targetNode.GetTargetName().ToUpper(System.Globalization.CultureInfo.InvariantCulture)
                    + "_=-1");
            }
            AddOneArgument(CCpsi, "-d=_BELREZA_DEV_TOOL_=1");
            AddOneArgument(CCpsi, "-d=_BELREZA_SCRIPT_=1");
            if (CmdLine.AutoRun)
            {
                AddOneArgument(CCpsi, "-d=_BELREZA_AUTO_RUN_=1");
            }
            // Makes each verify_version call expand to verify_version_ex with TOOL_MTDT added as
            // the first argument.
            AddOneArgument(CCpsi, "-d=verify_version(verHi,verLo,verChar,msg)"
                                           + "=verify_version_ex(TOOL_MTDT,verHi,verLo,verChar,msg)");


            // Build-script defines are appended after the built-in ones.
            foreach (string define in _buildScriptDefines)
            {
                AddOneArgument(CCpsi, "-d=" + define);
            }
        }

        /// <summary>
        /// Adds the verbosity, then either the script options alone (the early return skips
        /// everything else) or options chosen by build tool; CmdLine.CompilerDefines are appended
        /// last for every non-script node. A null node skips all per-node options but still gets
        /// the tool-level defines.
        /// </summary>
        public static void GetCppArguments(ProcessStartInfo CCpsi, TargetRootTreeNode targetNode, ProjectTreeNode node,
            BuildTool bt, int verbosity)
        {
            AddOneArgument(CCpsi, "-verb=" + verbosity.ToString());

            if (node != null)
            {
                if ((node.IsThePrimaryScript) || (node.IsTheStartupScript))
                {
                    GetScriptArguments(CCpsi, targetNode, node);
                    return;
                }
            }

            if (bt == BuildTool.ETEC_CC)
            {
                AddOneArgument(CCpsi, "-d=__ETEC__");
                if (node != null)
                {
                    // The option text at GlobalOptionIndex names the selected target; any value
                    // other than eTPU1 gets the eTPU2 define.
                    if (node._eTpuTarget.Options[node._eTpuTarget.GlobalOptionIndex] == "eTPU1")
                    {
                        AddOneArgument(CCpsi, "-d=__TARGET_ETPU1__");
                    }
                    else
                    {
                        AddOneArgument(CCpsi, "-d=__TARGET_ETPU2__");
                    }
                }
                AddOneArgument(CCpsi, "-mode=ETPUC");
                // A nonzero model index adds the scratchpad ABI define, and only then is the
                // pass-by-register define added, when that option is not left at its default.
                if (node != null && node._ccModel.GlobalOptionIndex != 0)
                {
                    AddOneArgument(CCpsi, "-d=__ETEC_EABI_SCRATCHPAD_V1_0__");
                    if (node._ccPassParamByReg.IsDefault() == false)
                    {
                        AddOneArgument(CCpsi, "-d=__ETEC_EABI_PARAM_BY_REG__");
                    }
                }

                if (node != null)
                {
                    foreach (string str in node._ccIncHeaderSearchPaths.GetUniqueStringList())
                    {
                        FileName fn = new FileName(str);
                        fn.RemoveTrailingSlash();
                        string val = fn.Read();
                        // Paths containing a space are quoted so they stay one argument; for
                        // example C:\My Inc\ becomes "C:\My Inc" once the trailing slash is
                        // removed.
                        if (val.IndexOf(' ') >= 0)
                        {
                            val = "\"" + val + "\"";
                        }
                        AddOneArgument(CCpsi, "-i=" + val);
                    }
                }

                if (node != null)
                {
                    foreach (string define in node._ccDefines.GetUniqueStringList())
                    {
                        AddOneArgument(CCpsi, "-d=" + define);
                    }
                }
            }
            else if (LookupBuildToolInfo.IsBuildGnuCpu32(bt))
            {
                /* Include paths for gcc GNU assembler and compiler */
                if (node != null)
                {
                    foreach (string str in node._ccIncHeaderSearchPaths.GetUniqueStringList())
                    {
                        // Unlike the C compiler branch, the path is used as stored, with any
                        // trailing slash kept.
                        string val = str;
                        if (val.IndexOf(' ') >= 0)
                        {
                            val = "\"" + val + "\"";
                        }
                        AddOneArgument(CCpsi, "-i=" + val);
                    }
                }
                /* Gcc tools of the host include paths. */
                {
                    // The host gcc include folders are added only when the CPU32 tool directory is
                    // known; a null result skips them without error.
                    string sBaseToolDir = HostToolDirectory.GetCpu32ToolDir();
                    if (sBaseToolDir != null)
                    {
                        AddOneArgument(CCpsi, "-i=" + new FileName(sBaseToolDir + @"gcc-m68k-belreza\m68k-coff\include").Read());
                        AddOneArgument(CCpsi, "-i=" + new FileName(sBaseToolDir + @"gcc-m68k-belreza\lib\gcc-lib\m68k-coff\egcs-2.91.66\include").Read());
                    }

                    if (node != null)
                    {
                        foreach (string define in node._ccDefines.GetUniqueStringList())
                        {
                            AddOneArgument(CCpsi, "-d=" + define);
                        }
                    }
                    // Defines for MCPU32 in host tools.
                    AddOneArgument(CCpsi, "-d=CPU32SIM");
                    AddOneArgument(CCpsi, "-d=__m68k__");
                }
            }
            else if (targetNode != null && LookupBuildToolInfo.IsBuildMc33816Asm(bt))
            {
                // Only the newer assembler accepts include and define options, and its include
                // paths come from the target's link node rather than the source node; the legacy
                // assembler gets only the mode option.
                if ( IsBelreZaMc33816Asm( targetNode))
                {
                    // Asm816 supports -D and -I options.
                    foreach (string str in targetNode._linkTreeNode._ccIncHeaderSearchPaths.GetUniqueStringList())
                    {
                        string val = str;
                        if (val.IndexOf(' ') >= 0)
                        {
                            val = "\"" + val + "\"";
                        }
                        AddOneArgument(CCpsi, "-i=" + val);
                    }
                    if (node != null)
                    {
                        foreach (string define in node._ccDefines.GetUniqueStringList())
                        {
                            AddOneArgument(CCpsi, "-d=" + define);
                        }
                    }
                }
                else
                {
                    AddOneArgument(CCpsi, "-mode=AUSY");
                }
            }


            // Command-line defines reach every non-script build, even one whose build tool matched
            // no branch above.
            foreach (string define in CmdLine.CompilerDefines)
            {
                AddOneArgument(CCpsi, "-d=" + define);
            }
        }
    }
}

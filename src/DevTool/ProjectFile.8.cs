/*
 * Builds tool command lines and handles project-tree interactions for ProjectFile. GetArguments
 * reads a tree node's target type and its local settings, then appends compiler, assembler and
 * linker switches to a ProcessStartInfo through AddOneArgument, AddOneArgumentNoQuote and
 * AddFileArgument. GetToolDir and GetToolsIncludeDir resolve the tool folders. Every drag-and-drop
 * event goes through HandleDraggingAndDrop, either as a dry check or as the real change, and
 * ItemDrag, DragLeave and a finished drop set or clear the shared _dragNode. Global settings live
 * in the static _globalSettings list and are restored from registry subkeys or project XML
 * attributes as tag/value lists. They are read back through option-index properties, and reset
 * options are pushed to the simulator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

using Microsoft.Win32;


namespace DevTool
{
    partial class ProjectFile : TabPageInfo, IDisposable
    {
        /// <summary>
        /// Appends every switch for building one tree node to CCpsi.Arguments, in a fixed order of
        /// blocks. The target type comes from the node's parentage, so the same node settings can
        /// give different switches under eTPU, GTM, MC33816 or Sim32 targets. Each optional switch
        /// is emitted only when its setting differs from its default, so a node left at defaults
        /// gets a short command line. State-machine nodes skip the target-specific, include and
        /// define blocks but still get verbosity and extra arguments. The eTPU linker block runs
        /// only for the internal-build executable node.
        /// </summary>
        static void GetArguments(ProcessStartInfo CCpsi, ProjectTreeNode node)
        {
            // Exactly one of the four flags below can be true, because each compares the same
            // value against a different node type. A node under any other target type leaves all
            // four false.
            NodeType targetNodeType = node.GetTargetNodeTypeFromParentage();

            bool isETpu   = targetNodeType == NodeType.TargetETpu;
            bool isMc33816 = targetNodeType == NodeType.TargetMc33816;
            bool isGtm    = targetNodeType == NodeType.TargetGtm;
            bool isCpu32  = targetNodeType == NodeType.TargetSim32;

            // Directory of the node's own file; relative listing, defines, struct, idata, scm,
            // ana, map and SysConfig file names are resolved against it.
            FileName toDir = new FileName(node.GetFileName());
            toDir.StripToDir();

            ////////////////////////////////////////////////////////////////////
            if ((isETpu || isGtm || isMc33816) && !node.IsAnyStateMachine
                && !node._isStrict.IsDefault())
            {
                // Emitted for eTPU, GTM and MC33816 targets only, and only when the strict setting
                // has been changed from its default.
                AddOneArgument(CCpsi, "-strict");
            }

            ////////////////////////////////////////////////////////////////////
            int etpuTargetOption = 0; // default so initialize incase not set.
            // etpuTargetOption stays 0 for every non-eTPU target and for state machines, so the
            // check below can only add "-target=etpu2" for plain eTPU sources with option index 1.
            if (isETpu && !node.IsAnyStateMachine)
            {
                // because this option does not apply for CPU32, and MC33816.
                if (node._eTpuTarget.GetOptionIndex() == 1) // 'eTPU2'
                {
                    etpuTargetOption = 1;
                }
            }

            ////////////////////////////////////////////////////////////////////
            if ((isETpu && !node.IsAnyStateMachine) // because does not apply to CPU32, and MC33816.
                && (etpuTargetOption == 1)) // 'eTPU2'
            {
                AddOneArgument(CCpsi, "-target=etpu2");
            }

            ////////////////////////////////////////////////////////////////////
            if (isGtm && !node._linkMnemonic.IsDefault())
            {
                // GTM targets take the mnemonic here on any node. The eTPU executable block
                // further down adds the same switch for eTPU, and the two targets never coincide,
                // so the switch is never emitted twice.
                string mnemonic = node._linkMnemonic.TextVal;
                if (AshUtil.IsValidStr(mnemonic))
                {
                        AddOneArgument(CCpsi, "-GM=" + mnemonic);
                }
            }

            /////////////////////////////////////////////////////////////////////
            if (isCpu32 && node.BuildTool != BuildTool.GNU_LD_CPU32)
            {
                // GCC-style flags for the Sim32 compiler: compile only, no optimization, COFF
                // debug info, CPU32 code and two defines. They are skipped when the node is built
                // by the GNU CPU32 linker.
                AddOneArgument(CCpsi, "-c");
                AddOneArgument(CCpsi, "-O0");
                AddOneArgument(CCpsi, "-gcoff");
                AddOneArgument(CCpsi, "-mcpu32");
                AddOneArgument(CCpsi, "-DCPU32SIM");
                AddOneArgument(CCpsi, "-DCPU32");
                AddOneArgument(CCpsi, "-Wall");
            }

            /////////////////////////////////////////////////////////////////////
            if (isETpu || isMc33816 || isGtm || node.IsAnyStateMachine)
            {
                // Get Verbosity index.
                int verbosityIndex = node._verbosity.GetOptionIndex();

                // The option index becomes the level directly: index 2 gives "-verb=2".
                AddOneArgument(CCpsi, "-verb=" + (verbosityIndex).ToString());

                // Additional Command Line Args.
                if (!node._cmdArgString.IsDefault())
                {
                    string args = node._cmdArgString.TextVal;
                    if (AshUtil.IsValidStr(args))
                    {
                        // The user's free-form text is appended unquoted, so a string such as "-a
                        // -b" reaches the tool as two separate switches; AddOneArgument would have
                        // wrapped it in quotes as one.
                        AddOneArgumentNoQuote(CCpsi, args);
                    }
                }
            }

            //////////////////////////////////////////////////////////////////////////
            if (!node.IsAnyStateMachine)
            {
                // Include paths and defines go to every non-state-machine node except the
                // internal-build executable of an eTPU or Sim32 target. For example, an eTPU
                // executable node skips this block, while a GTM executable node or an eTPU source
                // node does not.
                if (!(isETpu || isCpu32) || !node.IsInternalBuildExe)
                {
                    // Add Header Paths to the Project(s).
                    foreach (string pathRel in node._ccIncHeaderSearchPaths.GetUniqueStringList())
                    {
                        // A path containing a space is quoted before the prefix is added.
                        // AddOneArgument then sees a space in the whole switch and quotes that as
                        // well.
                        string pPath = pathRel;
                        if (pPath.IndexOf(' ') >= 0)
                        {
                            pPath = "\"" + pPath + "\"";
                        }

                        // Sim32 uses the GCC spelling "-Idir"; all other targets use the ETEC
                        // spelling "-i=dir".
                        if (isCpu32)
                        {
                            // Actual arg '-Idir'  with no space in between.
                            AddOneArgument(CCpsi, "-I" + pPath);
                        }
                        else
                        {
                            AddOneArgument(CCpsi, "-i=" + pPath);
                        }
                    }

                    // Add defines to command line.
                    foreach (string define in node._ccDefines.GetUniqueStringList())
                    {
                        // GetUniqueStringList is used for defines as it is for paths, and each
                        // item gets the target's spelling: "-DNAME" for Sim32, "-d=NAME"
                        // otherwise.
                        if (isCpu32)
                        {
                            // Actual arg '-Didentifier'  with no space in between.
                            AddOneArgument(CCpsi, "-D" + define);
                        }
                        else
                        {
                            AddOneArgument(CCpsi, "-d=" + define);
                        }
                    }

                    // Add IDE defines
                    foreach (string define in CmdLine.CompilerDefines)
                    {
                        // Defines given to the IDE on its own command line are appended after the
                        // node's defines, with the same per-target spelling.
                        if (isCpu32)
                        {
                            // Actual arg '-Didentifier'  with no space in between.
                            AddOneArgument(CCpsi, "-D" + define);
                        }
                        else
                        {
                            AddOneArgument(CCpsi, "-d=" + define);
                        }
                    }
                }
            }

            ////////////////////////////////////////////////////////////////////
            if (node.BuildTool == BuildTool.ETEC_ASM)
            {
                // Any non-default assembler syntax setting selects the "ash" syntax; the setting's
                // option index is not otherwise consulted.
                if (!node._asmIsAwSyntax.IsDefault())
                {
                    AddOneArgument(CCpsi, "-syntax=ash");
                }

                // List warnings to suppress
                foreach (int i in node._asmWarnDis.GetUniqueIntList())
                {
                    // One "-warnDis=" switch per warning number, taken from the de-duplicated
                    // list, so a number listed twice is suppressed only once.
                    AddOneArgument(CCpsi, "-warnDis=" + i.ToString());
                }

                // This message style is always passed to the ETEC assembler, whatever the
                // settings.
                AddOneArgument(CCpsi, "-msgStyle=ETEC");
            }

            ////////////////////////////////////////////////////////////////////
            if (node.BuildTool == BuildTool.ETEC_CC)
            {
                if (!node._ccMessageLimit.IsDefault())
                {
                    // The limit is passed as the setting's integer value, for example
                    // "-msgLimit=50".
                    AddOneArgument(CCpsi, "-msgLimit=" + node._ccMessageLimit.GetIntVal());
                }

                if (!node._ccStaticDataPacking.IsDefault())
                {
                    AddOneArgument(CCpsi, "-packstatic=FASTACCESS");
                }

                if (!node._ccArrayDataPacking.IsDefault())
                {
                    AddOneArgument(CCpsi, "-packarray=FASTACCESS");
                }

                if (!node._ccStructDataPacking.IsDefault())
                {
                    // A non-default struct packing setting always emits a switch: option index 1
                    // gives FASTACCESS and every other non-default index gives LEGACY.
                    if (node._ccStructDataPacking.GetOptionIndex() == 1)
                    {
                        AddOneArgument(CCpsi, "-packstruct=FASTACCESS");
                    }
                    else
                    {
                        AddOneArgument(CCpsi, "-packstruct=LEGACY");
                    }
                }

                if (!node._cAnsi.IsDefault())
                {
                    AddOneArgument(CCpsi, "-ansi");
                }
                if (!node._ccSignedChar.IsDefault())
                {
                    AddOneArgument(CCpsi, "-signedchar");
                }

                if (!node._ccModel.IsDefault())
                {
                    // Option 1 selects the global scratchpad model and option 2 the engine
                    // scratchpad. A non-default index other than these emits nothing.
                    if (node._ccModel.GetOptionIndex() == 1)
                    {
                        AddOneArgument(CCpsi, "-globalScratchpad");
                    }
                    else if (node._ccModel.GetOptionIndex() == 2)
                    {
                        AddOneArgument(CCpsi, "-engineScratchpad");
                    }
                }

                if (!node._ccPassParamByReg.IsDefault())
                {
                    AddOneArgument(CCpsi, "-passParamByReg");
                }

                // List warnings to suppress
                foreach (int i in node._ccWarnDis.GetUniqueIntList())
                {
                    // Compiler warning suppressions follow the same one-switch-per-number rule as
                    // the assembler list above.
                    AddOneArgument(CCpsi, "-warnDis=" + i.ToString());
                }
            }


            /////////////////////////////////////////////////////////////////////
            if (isETpu && node.IsInternalBuildExe)
            {
                // List warnings to suppress
                foreach (int i in node._linkWarnDis.GetUniqueIntList())
                {
                    // Linker warning suppressions for the eTPU executable, one switch per unique
                    // number.
                    AddOneArgument(CCpsi, "-warnDis=" + i.ToString());
                }

                if (!node._linkNoErrorLib.IsDefault())
                {
                    AddOneArgument(CCpsi, "-ErrorLib-");
                }

                if (!node._linkNoEntryTableDbg.IsDefault())
                {
                    AddOneArgument(CCpsi, "-etdbg-");
                }

                if (!node._linkOutputDataSegDbg.IsDefault())
                {
                    AddOneArgument(CCpsi, "-elfgd");
                }

                // Listing file option done a little different than others.
                int linkListingFileChoice = node._linkListingFileChoice.GetOptionIndex();
                // Only the default listing choice (0) sets this flag, and the flag later
                // suppresses "-lstaddr-". The address-exclusion setting therefore has an effect
                // only when a listing choice from 1 to 3 is picked.
                bool deconflictListingFileInSrc = false;
                if (linkListingFileChoice == 0) // default
                {
                    deconflictListingFileInSrc = true;
                }
                else if (linkListingFileChoice == 1)  // source file
                {
                    AddOneArgument(CCpsi, "-lstInSrc");
                }
                else if (linkListingFileChoice == 2)  // user
                {
                    AddOneArgument(CCpsi, "-lst");
                }
                else if (linkListingFileChoice == 3)  // user file
                {
                    // Choice 3 takes a user-named listing file, which may be relative to the
                    // node's directory.
                    FileName cfName = new FileName(node._linkListingFileName.LocalFileName);

                    //If file name is relative, base path is build source directory.
                    FileName cfPathOnly = new FileName();

                    // MakeRelativePath fills cfPathOnly only when it reports FOUND_CHOICE1.
                    // Otherwise cfPathOnly stays empty and the switch below is emitted as a bare
                    // "-lst=".
                    if (FileName.CompareRelativeness.FOUND_CHOICE1 ==
                        cfPathOnly.MakeRelativePath(toDir, cfName)) // pick base dir and file name separately
                    {
                        cfPathOnly.AddTrailingSlash();

                        // Check and ask if user wants to create directory if needed?
                        if (!cfName.IsDirExist)
                        {
                            // When the listing file's directory is missing, argument building
                            // stops on a modal Yes/No prompt. "No" leaves the directory absent but
                            // still passes the path on.
                            string errorMsg = "The following directory "
                                + "that was specified for the linker's listing file "
                                + "does not exists." + "\n"
                                + "\n"
                                + "    " + cfPathOnly.Read() + "\n"
                                + "\n"
                                + "Create this directory?";

                            DialogResult dialogResult =
                                MessageBox.Show(errorMsg,
                                                "Missing Listing File Directory",
                                                MessageBoxButtons.YesNo);

                            if (dialogResult == DialogResult.Yes)
                            {
                                cfName.CreateDirectory();
                            }
                        }
                    }

                    // In all cases, the listing file's full name, path and filename
                    // gets passed as an argument to the linker.
                    AddOneArgument(CCpsi, "-lst=" + cfPathOnly.Read());
                }

                // Addr exlcuded
                if (!deconflictListingFileInSrc)
                {
                    if (!node._linkLstExludeAddr.IsDefault())
                    {
                        AddOneArgument(CCpsi, "-lstaddr-");
                    }
                }

                // Only option index 1 emits "-endian=MULTI"; any other non-default index adds
                // nothing.
                if (!node._linkEndianChoice.IsDefault())
                {
                    if (node._linkEndianChoice.GetOptionIndex() == 1) // MULTI
                    {
                        AddOneArgument(CCpsi, "-endian=MULTI");
                    }
                }

                if (!node._linkDefinesFileChoice.IsDefault())
                {
                    // The same three-way rule holds for the defines, autostruct, idata, scm and
                    // ana files: default emits nothing, option 2 passes the named file through
                    // AddFileArgument, and any other non-default option turns the output off with
                    // a trailing "-".
                    if (node._linkDefinesFileChoice.GetOptionIndex() == 2)
                    {
                        AddFileArgument(CCpsi, node._linkDefinesFileName, toDir, "-defines=");
                    }
                    else  // no file
                    {
                        AddOneArgument(CCpsi, "-defines-");
                    }
                }

                if (!node._linkStructFileChoice.IsDefault())
                {
                    if (node._linkStructFileChoice.GetOptionIndex() == 2)
                    {
                        AddFileArgument(CCpsi, node._linkStructFileName, toDir, "-autostruct=");
                    }
                    else  // no file
                    {
                        AddOneArgument(CCpsi, "-autostruct-");
                    }
                }

                if (!node._linkAwac.IsDefault())
                {
                    AddOneArgument(CCpsi, "-awac");
                }

                if (!node._linkIDataFileChoice.IsDefault())
                {
                    if (node._linkIDataFileChoice.GetOptionIndex() == 2)
                    {
                        AddFileArgument(CCpsi, node._linkIDataFileName, toDir, "-idata=");
                    }
                    else  // no file
                    {
                        AddOneArgument(CCpsi, "-idata-");
                    }
                }

                if (!node._linkScmFileChoice.IsDefault())
                {
                    if (node._linkScmFileChoice.GetOptionIndex() == 2)
                    {
                        AddFileArgument(CCpsi, node._linkScmFileName, toDir, "-scm=");
                    }
                    else  // no file
                    {
                        AddOneArgument(CCpsi, "-scm-");
                    }
                }

                if (!node._linkAnaFileChoice.IsDefault())
                {
                    if (node._linkAnaFileChoice.GetOptionIndex() == 2)
                    {
                        AddFileArgument(CCpsi, node._linkAnaFileName, toDir, "-ana=");
                    }
                    else  // no file
                    {
                        AddOneArgument(CCpsi, "-ana-");
                    }
                }

                // The SysConfig file is passed only when a non-empty name is set and the choice is
                // non-default. There is no "turned off" form for it.
                if (AshUtil.IsValidStr(node._linkWclFileName.LocalFileName) &&
                     !node._linkWclFileChoice.IsDefault())
                {
                    AddFileArgument(CCpsi, node._linkWclFileName, toDir, "-SysConfig=");
                }

                // Map File, default to creating
                if (node._linkMapFileChoice.IsDefault())
                {
                    // Map output is the reverse of the other files: the default setting asks for a
                    // map, option 2 names its file, and any other option emits nothing, so no map
                    // is requested.
                    AddOneArgument(CCpsi, "-map");   // no file path option specified, 
                }
                else if (node._linkMapFileChoice.GetOptionIndex() == 2)
                {
                    AddFileArgument(CCpsi, node._linkMapFileName, toDir, "-map=");
                }

                if (!node._linkMnemonic.IsDefault())
                {
                    String mnemonic = node._linkMnemonic.TextVal;
                    if (AshUtil.IsValidStr(mnemonic))
                    {
                        AddOneArgument(CCpsi, "-GM=" + mnemonic);
                    }
                }

                if (!node._linkData8.IsDefault())
                {
                    AddOneArgument(CCpsi, "-data8");
                }

                if (!node._linkFillOpcodeSel.IsDefault()
                    && !node._linkFillOpcodeVal.IsDefault())
                {
                    // Both the selector and the value must be non-default. The value is written as
                    // uppercase hexadecimal: 255 gives "-FillOpcode=0xFF".
                    int fillOpcodeVal = node._linkFillOpcodeVal.GetIntVal();
                    AddOneArgument(CCpsi, "-FillOpcode=0x" + fillOpcodeVal.ToString("X"));
                }

                if (!node._linkEntryTableAddr.IsDefault())
                {
                    // The entry table base is the option index times 2048. For example, index 3
                    // gives 6144, emitted as "-etba=0x1800".
                    int etbaVal = node._linkEntryTableAddr.GetOptionIndex() * ProjectFile.CODE_SIZE_or_ETBA_INCREMENT;
                    AddOneArgument(CCpsi, "-etba=0x" + etbaVal.ToString("X"));
                }

                // Option index 2 emits no code-size switch. For other indexes the size is (index +
                // 1) × 2048: index 0 gives 2048, written "-CodeSize=0x800", and index 1 gives
                // 4096, written "-CodeSize=0x1000".
                if (node._linkCodeSize.GetOptionIndex() != 2)
                {
                    //  Default Code Size is 8K (option: 0) .
                    int codeSizeVal = ((1 + node._linkCodeSize.GetOptionIndex()) * ProjectFile.CODE_SIZE_or_ETBA_INCREMENT);
                    AddOneArgument(CCpsi, "-CodeSize=0x" + codeSizeVal.ToString("X"));
                }

                if (!node._linkIsDisableOpt.IsDefault())
                {
                    AddOneArgument(CCpsi, "-opt-");
                }

                if (!node._linkNetworkRetry.IsDefault())
                {
                    // Passes the retry count as an integer, for example "-networkRetry=3".
                    AddOneArgument(CCpsi, "-networkRetry=" + node._linkNetworkRetry.GetIntVal());
                }

                if (CmdLine.ForceDemoEtec)
                {
                    // Added when the IDE's command line requested it, independently of any project
                    // setting.
                    AddOneArgument(CCpsi, "-ForceDemo");
                }
            }
            /////////////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////////////

            _form.Update();
        }


        /// <summary>
        /// Passes argStr followed by the setting's file name, made relative to fromName's
        /// directory. toName is both the receiver and the source of MakeRelativePath, so it is
        /// rewritten in place. Any result other than FOUND_CHOICE1 adds nothing, and the file
        /// option then silently drops out of the command line.
        /// </summary>
        static void AddFileArgument(ProcessStartInfo CCpsi, LocalSetting setting, FileName fromName, string argStr)
        {
            FileName toName = new FileName(setting.LocalFileName);
            if (FileName.CompareRelativeness.FOUND_CHOICE1 ==
                toName.MakeRelativePath(fromName, toName)) // pick base dir and file name separately
            {
                AddOneArgument(CCpsi, argStr + toName.Read());
            }
        }


        /// <summary>
        /// Separates switches with one space and quotes any switch that contains a space, so a path
        /// like "-map=C:\My Dir\a.map" stays one argument. The first switch gets no leading space
        /// because Arguments starts empty. The switch text itself is not escaped, so quotes already
        /// inside it are kept as they are.
        /// </summary>
        public static void AddOneArgument(ProcessStartInfo CCpsi, string arg)
        {
            if (CCpsi.Arguments.Length > 0)
            {
                CCpsi.Arguments += " ";
            }
            if (arg.IndexOf(" ") >= 0)
            {
                arg = "\"" + arg + "\"";
            }
            CCpsi.Arguments += arg;
        }
        /// <summary>
        /// Same separator rule as AddOneArgument but never quotes, so spaces in arg split it into
        /// several arguments for the tool.
        /// </summary>
        public static void AddOneArgumentNoQuote(ProcessStartInfo CCpsi, string arg)
        {
            if (CCpsi.Arguments.Length > 0)
            {
                CCpsi.Arguments += " ";
            }
            CCpsi.Arguments += arg;
        }


        /// <summary>
        /// Adds a search directory for generated state-machine code, but only when the target's
        /// build folder holds at least one state-machine source. Only direct children of
        /// _folderBuild are examined.
        /// </summary>
        public static void AddMc33816StateMachineSearchDir(TargetRootTreeNode targetNode, ProcessStartInfo CCpsi)
        {
            bool containsAwFile = false;
            foreach (TreeNode nodei in targetNode._folderBuild.Nodes)
            {
                CodeOrRefFileTreeNode sourceFile = nodei as CodeOrRefFileTreeNode;
                if (sourceFile != null && sourceFile.IsAnyStateMachine)
                {
                    containsAwFile = true;
                }
            }
            if (containsAwFile)
            {
                FileName sourceFileName = new FileName(targetNode._smAutoCodePathName.LocalFileName);
                // An empty or "." setting means the current directory. A dummy file name is built
                // there and then stripped back to its directory, because MakeCwd needs a file part
                // to remove.
                if (sourceFileName.Read() == "." || sourceFileName.Read() == "") // default in this folder.
                {
                    sourceFileName.MakeCwd("dummy", "txt"); // because first part is stripped off
                    sourceFileName.StripToDir();
                }
                else // use path relative to what is specified in tree node
                {
                    // Any other setting is made absolute and given a trailing slash, so both
                    // branches end with a trailing slash that the next step removes.
                    sourceFileName.MakeAbsolutePath();
                    sourceFileName.AddTrailingSlash();
                }
                sourceFileName.RemoveTrailingSlash();

                // The directory goes out without a trailing slash, using the "-I=" spelling.
                AddOneArgument(CCpsi, "-I=" + sourceFileName.Read());
            }
        }


        /// <summary>
        /// Derives the tools' Include folder from the ETEC compiler's tool directory. When that
        /// directory does not exist, the tool directory is returned unchanged and no "Include" part
        /// is added.
        /// </summary>
        public static FileName GetToolsIncludeDir(TargetRootTreeNode targetNode)
        {
            FileName toFolder = GetToolDir(targetNode, BuildTool.ETEC_CC);
            if (toFolder.IsDirExist)
            {
                toFolder.AddTrailingSlash();
                // AddToName is called with toFolder as its own base, so the result is the tool
                // directory plus "Include", followed by a trailing slash.
                toFolder.AddToName(toFolder, "Include");
                toFolder.AddTrailingSlash();
            }
            return toFolder;
        }


        /// <summary>
        /// Resolves the folder of the tool that performs buildTool for a target. GNU CPU32 tools
        /// come from the host tool directory, and all other tools come from the target's pick list
        /// of installed tool directories. An empty FileName is returned when nothing resolves: no
        /// CPU32 directory, or a pick-list index outside the option list.
        /// </summary>
        public static FileName GetToolDir(TargetRootTreeNode targetNode, BuildTool buildTool)
        {
            FileName toFolder = new FileName();
            if (buildTool == BuildTool.Invalid)
            {
                // Invalid is reported but processing still continues with the lookups below.
                Gasket.Bug("Invalid build tool passed to GetToolDir");
            }

            if (LookupBuildToolInfo.IsBuildGnuCpu32(buildTool))
            {
                string cpu32dir = HostToolDirectory.GetCpu32ToolDir();
                if (cpu32dir != null)
                {
                    toFolder.Open(cpu32dir);
                }

                // The CPU32 case returns before any target node is needed, so targetNode may be
                // null here.
                return toFolder;
            }

            if (targetNode == null)
            {
                // With no target given, the first top-level TargetRootTreeNode in the project tree
                // supplies the tool settings. Later targets are never consulted.
                foreach (TreeNode tNode in _projectTreeView.Nodes)
                {
                    try
                    {
                        TargetRootTreeNode nodei = tNode as TargetRootTreeNode;
                        if (nodei != null)
                        {
                            targetNode = nodei;
                            break;
                        }
                    }
                    catch (Exception exception)
                    {
                        Gasket.Bug(exception, 2082463015);
                    }
                }
            }

            // eTPU ETEC builds read the ETEC tools directory setting; every other build tool reads
            // the Asm816 tools directory setting.
            GlobalBuildToolDirPickList localSetting = targetNode._targetETecToolsDir;

            if (!LookupBuildToolInfo.IsBuildETpuEtec(buildTool))
            {
                localSetting = targetNode._targetAsm816ToolsDir;
            }

            int optionIndex = localSetting.OptionIndex;
            int lastOption = localSetting.Options.Length - 1;

            // The option index is checked against the bounds 0 and the last option before it
            // indexes Options. When the check fails, the empty FileName is returned.
            if (optionIndex == AshUtil.MinMaxInt(0, optionIndex, lastOption))
            {
                toFolder = ETecDirectory.GetNamedDirectory(localSetting.Options[optionIndex], LookupBuildToolInfo.IsBuildETpuEtec(buildTool), LookupBuildToolInfo.IsAnyMc33816(buildTool));                
            }
            return toFolder;
        }

        /// <summary>
        /// Step size in bytes shared by the linker's code-size and entry-table-base pick lists.
        /// </summary>
        const int CODE_SIZE_or_ETBA_INCREMENT = (2048);
        /// <summary>
        /// Turns on building for one target named on the IDE's command line, matching names without
        /// regard to case. The result is PASS only when a matching target was found and was not
        /// already enabled. A target that is already enabled reports an error and stops the search,
        /// and then the "does not exist" error follows as well, because success is still FAIL.
        /// </summary>
        public static PASSFAIL EnableTargetBuild(string enableTargetName)
        {
            // Enable target build command on command line.
            PASSFAIL success = PASSFAIL.FAIL;
            // Every target name is compared, so with duplicate names each disabled match is
            // enabled before the loop ends.
            foreach (string nodeName in GetTargetNameList())
            {
                if (AshUtil.StrEqualsCaseIgnore(enableTargetName, nodeName))
                {
                    TargetRootTreeNode nodei = FindTargetStructure(nodeName);
                    nodei.GetTargetNodeTypeFromParentage();

                    if (nodei.IsBuildEnabled)
                    {
                        Gasket.Error("Code-build enabled on command line for target " + nodeName + NL
                            + "however, this target already was enabled.  Should be disabled if might not build on customers computer!");
                        break;
                    }
                    else
                    {
                        nodei.IsBuildEnabled = true;
                        success = PASSFAIL.PASS;
                    }
                }
            }
            if (success == PASSFAIL.FAIL)
            {
                Gasket.Error("Code-build enabled on command line for target " + enableTargetName + NL
                    + "however, this target does not exist in the project!");
            }

            return success;
        }
        #region Drag and Drop code
        /// <summary>
        /// Clears the shared drag source node. The loop over _globalSettings only decides whether
        /// the assignment runs at all: with an empty list, _dragNode is left unchanged.
        /// </summary>
        void RestoreDefaultProjectDragAndDrop()
        {
            foreach (GlobalSetting GS in _globalSettings)
            {
                _dragNode = null;
            }
        }


        /// <summary>
        /// Decides whether the dragged files may be dropped on the tree node under the cursor and,
        /// when isDoDrop is true, changes the tree as well. Any failing file rejects the whole
        /// drop. Callers run it with isDoDrop false first, so a real drop starts only after every
        /// file has passed, and the second pass repeats the same checks before each change. It also
        /// fails with no node under the cursor, while a simulation runs, with no dropped files, or
        /// when any file does not exist.
        /// </summary>
        PASSFAIL HandleDraggingAndDrop(DragEventArgs e, bool isDoDrop)
        {
            // Act on the drag and drop event.

            // Get the node at the drop point.
            Point pt = new Point(e.X, e.Y);
            // The event reports screen coordinates; GetNodeAt needs client coordinates of the tree
            // view.
            pt = _projectTreeView.PointToClient(pt);
            ProjectTreeNode node = _projectTreeView.GetNodeAt(pt) as ProjectTreeNode;
            if (node == null)
            {
                return PASSFAIL.FAIL;
            }

            if (RunMgr.IsSimulationRunning)
            {
                return PASSFAIL.FAIL;
            }

            // Verify there's only one file and it exists.
            string[] fileNames = DragAndDrop.GetDropFiles(e);
            if (fileNames == null || fileNames.Length == 0)
            {
                return PASSFAIL.FAIL;
            }

            /////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////
            /////////////////////////////////////////////////////////////
            TargetRootTreeNode targetNode = node.GetTargetRootNodeFromParentage();
            // Null when the node sits outside any target, for example in the reference folder; the
            // branches that need a target check for that themselves.
            string targetName = targetNode != null ? targetNode.GetTargetName() : null;

            // One counter per single-file category. The post-increment makes the first file of a
            // kind see 0 and pass, and a second file of the same kind see 1 and fail the whole
            // drop.
            int numMtdtBuild = 0;
            int numScripts = 0;
            int numVectors = 0;
            int numSourceListening = 0;

            foreach (string fileStr in fileNames)
            {
                FileName fileName = new FileName(fileStr);
                if (!fileName.IsExist)
                {
                    return PASSFAIL.FAIL;
                }

                UniversalFileType docType = GetFileType(fileName);

                // Remap script to startup script if target startup script node dragged on.
                if (node.IsTheStartupScript && LookupFileInfo.IsAnyScriptFile(docType))
                {
                    // A script dropped on a target's startup-script node is retyped as that
                    // target's startup-script type, so it takes the startup slot rather than the
                    // primary script slot.
                    docType = LookupTargetInfo.GetStartupScriptFileType(GetTargetTypeFromName(node.GetTargetNameFromParentage()));
                }


                // A node dragged from the tree that is internal build code counts as source even
                // when its file type would not.
                bool isSourceCode = LookupFileInfo.IsSourceOrStateMachineFile(docType)
                                    || ((_dragNode != null) && _dragNode.IsInternalBuildCode);

                /////////////////////////////////////////////////////////////
                /////////////////////////////////////////////////////////////
                if (node.IsReferenceFolderOrChild)
                {
                    if (!LookupFileInfo.IsAllowedInRefFolder(docType))
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (!fileName.IsValidName())
                    {
                        return PASSFAIL.FAIL;
                    }

                    // Find if any file exists of same name (excludes path of course).
                    ProjectTreeNode existingRefNode = null;
                    // Files are matched by name only, not by path, so dropping "a.h" from another
                    // folder replaces the existing "a.h" reference.
                    foreach (ProjectTreeNode nodei in _folderRef.Nodes)
                    {
                        FileName refFileName = new FileName(nodei.GetFileName());
                        if (fileName.IsSameName(refFileName))
                        {
                            existingRefNode = nodei;
                            break;
                        }
                    }
                    // Dropping a reference onto the node that already holds the same name changes
                    // nothing, so it is rejected.
                    if (existingRefNode == node)
                    {
                        // Same node dropped.
                        return PASSFAIL.FAIL;
                    }
                    if (isDoDrop)
                    {
                        if (existingRefNode != null)
                        {
                            // The old entry is removed first, so the index taken below refers to
                            // the list without it.
                            _folderRef.Nodes.Remove(existingRefNode);
                        }

                        // Find index in list - default is at beginning.
                        int refInsertIndex = 0;
                        if (node.IsReferenceFolderChild)
                        {
                            // Dropping onto a child inserts after that child; dropping onto the
                            // folder itself inserts at the top.
                            refInsertIndex = _folderRef.Nodes.IndexOf(node) + 1;
                        }

                        // Always add what was dragged, then move.
                        ProjectTreeNode refNode = AddToReferenceFolder(fileStr);
                        // AddToReferenceFolder places the node at its own position; it is then
                        // moved to the computed index and selected.
                        if (refNode != null && refNode.Parent != null)
                        {
                            _folderRef.Nodes.Remove(refNode);
                            _folderRef.Nodes.Insert(refInsertIndex, refNode);
                            _folderRef.Expand();
                            _projectTreeView.SelectedNode = refNode; // Done by dragging.
                        }
                    }
                }
                /////////////////////////////////////////////////////////////
                else if (docType == UniversalFileType.MtdtBuild)
                {
                    // Only one build script per drop, and only onto the build-script node.
                    if (numMtdtBuild++ > 0)
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (!node.IsMtdtBuild)
                    {
                        return PASSFAIL.FAIL;
                    }

                    if (isDoDrop)
                    {
                        ChangeBuildScript(fileName);
                    }
                }
                /////////////////////////////////////////////////////////////
                else if (docType == UniversalFileType.ConsoleBat)
                {
                    if (numSourceListening++ > 0)
                    {
                        return PASSFAIL.FAIL;
                    }
                    // A console batch file must be dropped onto a target node or the console batch
                    // node, and never onto an internal-build target itself.
                    if (!node.IsTarget && !node.IsTheConsoleBat)
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (node.IsTarget && (targetNode != null) &&
                        targetNode.IsInternalBuild)
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (!targetNode.IsBuildEnabled)
                    {
                        return PASSFAIL.FAIL;
                    }

                    if (isDoDrop)
                    {
                        SetTargetFileName(targetName, docType, fileStr);
                    }
                }
                /////////////////////////////////////////////////////////////
                else if (LookupFileInfo.IsAnyScriptFile(docType))
                {
                    if (numScripts++ > 0)
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (!node.IsTarget && !node.IsThePrimaryScript && !node.IsTheStartupScript)
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (targetNode == null)
                    {
                        return PASSFAIL.FAIL;
                    }
                    FileName startupScriptFile;
                    // When the target has a startup script, a file with the same name as the
                    // current startup or primary script is rejected. Re-dropping the file already
                    // in place therefore does nothing.
                    if (targetNode.GetStartupScript(out startupScriptFile) == PASSFAIL.PASS)
                    {
                        FileName primaryScriptFile = new FileName(targetNode._primaryScriptTreeNode.GetFileName());
                        if (fileName.IsSameName(startupScriptFile) ||
                            fileName.IsSameName(primaryScriptFile))
                        {
                            return PASSFAIL.FAIL;
                        }
                    }
                    if (isDoDrop)
                    {
                        SetTargetFileName(targetName, docType, fileStr);
                    }
                }
                /////////////////////////////////////////////////////////////
                else if (LookupFileInfo.IsVectorFile(docType))
                {
                    if (numVectors++ > 0)
                    {
                        return PASSFAIL.FAIL;
                    }
                    // Vector files go onto a target node or the vector file node, one per drop.
                    if (!node.IsTarget && !node.IsTheVectorFile)
                    {
                        return PASSFAIL.FAIL;
                    }
                    if (isDoDrop)
                    {
                        SetTargetFileName(targetName, docType, fileStr);
                    }
                }
                /////////////////////////////////////////////////////////////
                else if (isSourceCode)
                {
                    // Source is accepted only on a target node, its internal build folder, or a
                    // child of that folder.
                    if (!node.IsTarget && !node.IsInternalBuildFolder && !node.IsInternalBuildFolderChild)
                    {
                        return PASSFAIL.FAIL;
                    }
                    // The drop is rejected for external-build targets, for a node dropped onto
                    // itself, and onto the executable node.
                    if ((targetNode == null) || targetNode.IsExternalBuild ||
                        (node == _dragNode) || node.IsInternalBuildExe)
                    {
                        return PASSFAIL.FAIL;
                    }

                    // Stop if already is in folder, unless dragging within that list
                    if (IsFileInFolder(fileName, targetNode._folderBuild.Nodes))
                    {
                        if ((_dragNode == null) || !_dragNode.IsInternalBuildFolderChild)
                        {
                            return PASSFAIL.FAIL;
                        }
                        // Okay to drag amongst nodes without copy to OS.
                    }

                    if (isDoDrop)
                    {
                        // Captured before the removal below, because removal does not change
                        // _dragNode but the decision must reflect where the drag started.
                        bool isInternalDndForExe = ((_dragNode != null) && _dragNode.IsInternalBuildFolderChild);

                        if (_dragNode != null)
                        {
                            // Any node dragged from the tree leaves its old place, so dropping a
                            // tree node into the build folder moves it rather than copying it.
                            _dragNode.Parent.Nodes.Remove(_dragNode); // remove at old node simulates the drag-n-drop
                        }

                        int sourceInsertIndex = 0;
                        if (node.IsInternalBuildFolderChild)
                        {
                            // Index is taken after the dragged node was removed, so a node moved
                            // downward lands right after the drop target.
                            sourceInsertIndex = targetNode._folderBuild.Nodes.IndexOf(node) + 1;
                        }
                        // else default to beginning regardless.

                        if (isInternalDndForExe)
                        {
                            // Now add back to new location.
                            FolderTreeNode folder = targetNode._folderBuild;
                            // A reorder reinserts the same node object, keeping its settings
                            // instead of creating a new node from the file.
                            folder.Nodes.Insert(sourceInsertIndex, _dragNode);
                            folder.Expand();
                            _projectTreeView.SelectedNode = _dragNode; // Done by dragging.
                        }
                        else
                        {
                            // A new node from outside is created wherever
                            // AddSourceToInternalBuildFolder puts it, then moved to the computed
                            // index.
                            ProjectTreeNode newNode = AddSourceToInternalBuildFolder(targetNode, docType, fileStr);
                            if ((newNode != null) && (newNode.Parent != null))
                            {
                                newNode.Parent.Nodes.Remove(newNode);

                                targetNode._folderBuild.Nodes.Insert(sourceInsertIndex, newNode);
                                _projectTreeView.SelectedNode = newNode; // Done by dragging.
                            }
                        }

                        // Only source drops mark the project dirty here; the other branches rely
                        // on the methods they call.
                        MainForm.SetProjectDirty(DirtyState.Strong, ForceEditMode.Yes);
                    }
                }
                /////////////////////////////////////////////////////////////
                else
                {
                    return PASSFAIL.FAIL;
                }
            }
            if (isDoDrop)
            {
                // A completed drop ends the internal drag; a check-only pass leaves _dragNode for
                // the following events.
                _dragNode = null;
            }
            return PASSFAIL.PASS;
        }


        void DragDrop(object sender, DragEventArgs e)
        {
            // Runs the check pass first and applies the drop only when every file passes, so a
            // multi-file drop is all or nothing.
            if (PASSFAIL.FAIL != HandleDraggingAndDrop(e, false /*Nothing*/))
            {
                HandleDraggingAndDrop(e, true /*handle drag*/);
            }
        }


        /// <summary>
        /// Called repeatedly while hovering; it shows Copy when the drop would pass and None
        /// otherwise, without changing the tree.
        /// </summary>
        void DragOver(object sender, DragEventArgs e)
        {
            // If there are no valid files, then don't allow drop.
            e.Effect = (PASSFAIL.FAIL == HandleDraggingAndDrop(e, false /*Nothing*/)) ? DragDropEffects.None : DragDropEffects.Copy;
        }


        void DragLeave(object sender, EventArgs e)
        {
            // Leaving the tree view forgets an internal drag, so a later drop from outside is not
            // mistaken for a move.
            _dragNode = null;
        }


        /// <summary>
        /// Starts a drag from the project tree as a file drop of the node's file, and records the
        /// node in _dragNode so a drop can tell a move inside the tree from a file dropped from
        /// outside. The executable node and state-machine sources cannot be dragged. Only code,
        /// reference and target file nodes start a drag; any exception is reported and the drag is
        /// dropped.
        /// </summary>
        private void ItemDrag(object sender, ItemDragEventArgs ea)
        {
            _dragNode = null;
            try
            {
                ProjectTreeNode node = ea.Item as ProjectTreeNode;
                if (node != null)
                {
                    if (node.IsInternalBuildExe)
                    {
                        return;
                    }
                    if (node.IsStateMachineSource)
                    {
                        // Don't allow this type to be re-ordered in the tree.
                        // Because on next build, they wouldn't get compiled.
                        return;
                    }

                    if ((node is CodeOrRefFileTreeNode) || (node is TargetFileTreeNode))
                    {
                        string[] fileNames = new string[1];
                        fileNames[0] = node.GetFileName();
                        DataObject data = new DataObject(DataFormats.FileDrop, fileNames);

                        _dragNode = node;
                        // DoDragDrop does not return until the drag ends, and the DragOver and
                        // DragDrop handlers run meanwhile with _dragNode already set.
                        _form.DoDragDrop(data, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                }
            }
            catch (Exception exception)
            {
                Gasket.Bug(exception, 1913702567);
            }
        }


        #endregion

        /// <summary>
        /// Each property turns a pick-list option index into a value: some test one index, others
        /// test for non-zero.
        /// </summary>
        public static bool   BuildScriptSaveReportFile { get => _globalBuildScriptSaveReport.OptionIndex == 1; }
        public static bool   EditorUseTabChar          { get => _globalEditorUseTabChar.OptionIndex      == 0; }
        /// <summary>
        /// Index 0 gives 2 spaces per tab, index 1 gives 3, index 2 gives 4.
        /// </summary>
        public static int    EditorSpacesPerTab        { get => _globalEditorSpacePerTab.OptionIndex + 2;      }
        public static bool   EditorAutoCompleteEnable  { get => _globalEditorAutoCompleteEnable.OptionIndex  == 1; }
        public static bool   EditorViewCoverage        { get => _globalEditorViewCoverage.OptionIndex    != 0; }
        public static bool   OutputWindowListBuildOptions {get=> _globalOutputWindowBuildOptions.OptionIndex != 0;}
        public static bool   OutputWindowListBuildTime    {get=> _globalOutputWindowBuildTime.OptionIndex    != 0;}
        public static bool   ResetReparseScript        { get => _globalReparseScriptOnReset.OptionIndex  != 0; }
        public static bool   ResetReparseVector        { get => _globalReparseVectorOnReset.OptionIndex  != 0; }

        /// <summary>
        /// Returns every registered global setting to its default value.
        /// </summary>
        void RestoreDefaultProjectSettings()
        {
            foreach (GlobalSetting GS in _globalSettings)
            {
                GS.RestoreDefault();
            }
        }


        /// <summary>
        /// Bool, pick-list and file-choice settings are shown as drop-down lists; every other
        /// setting type is not.
        /// </summary>
        public static bool IsDropDownList(SettingType type)
        {
            return type == SettingType.Bool ||
               type == SettingType.PickList ||
               type == SettingType.FileChoices;
        }

        /// <summary>
        /// Settings registered here are the ones that registry and project restore later offer
        /// values to, so registration must happen first.
        /// </summary>
        public static void AddSetting(GlobalSetting settingStruct)
        {
            _globalSettings.Add(settingStruct);
        }


        public static void RestoreRegistrySettings()
        {
            // Has to be called after list is built so strings can be
            // populated.
            try
            {
                // Each subkey under this key holds one setting's values, and the subkey name is
                // the tag that settings match on.
                RegistryKey regKey = MostRecentlyUsed.RegistrySwKey;
                if (regKey == null)
                {
                    Gasket.Bug("Unable to restore the registry settings because the Key is invalid");
                    return;
                }

                // Get the project subkeys from registry
                string[] subkeys = regKey.GetSubKeyNames();
                foreach (string sk in subkeys)
                {
                    // Parse Key into name & value pairs, and send to each setting,
                    // and break if found.
                    List<TagAndVal> list = new List<TagAndVal>();
                    RegistryKey settingKey = regKey.OpenSubKey(sk);

                    string[] vals = settingKey.GetValueNames();
                    foreach (string v in vals)
                    {
                        // The default string stands in for a value that disappeared between
                        // listing and reading; such values are left out of the list.
                        string val = (string)settingKey.GetValue(v, "BAD_KEY_NAME");
                        if (val != "BAD_KEY_NAME")
                        {
                            list.Add(new TagAndVal(v, val));
                        }
                    }

                    // For each setting, see if okay to send this key val pair.
                    // Setting will return fail if not.
                    foreach (GlobalSetting GS in _globalSettings)
                    {
                        // Every setting sees every subkey and decides for itself whether the tag
                        // is its own. Unlike RestoreSettingInList, this loop does not stop at the
                        // first match.
                        GS.Restore(sk, list);
                    }
                }
            }
            catch (Exception exception)
            {
                // One failure ends the whole registry restore; settings not yet reached keep their
                // current values.
                Gasket.Bug(exception, 4042737211);
            }
        }


        /// <summary>
        /// Collects every attribute of the current XML element as a tag/value pair, in document
        /// order. An element with no attributes gives an empty list. The reader is left on the last
        /// attribute visited.
        /// </summary>
        void BuildSettingTagAndValList(XmlReader reader, out List<TagAndVal> list)
        {
            list = new List<TagAndVal>();
            int cnt = reader.AttributeCount;
            for (int i = 0; i < cnt; i++)
            {
                reader.MoveToAttribute(i);
                list.Add(new TagAndVal(reader.Name, reader.Value));
            }
        }


        /// <summary>
        /// Offers the tag and attribute list to each setting in order and stops at the first one
        /// that accepts it. If two settings could accept the same tag, only the earlier one is
        /// restored.
        /// </summary>
        PASSFAIL RestoreSettingInList(List<GlobalSetting> settingsList, string tagName, List<TagAndVal> list)
        {
            foreach (GlobalSetting GS in settingsList)
            {
                // Restore setting based on name.
                if (PASSFAIL.PASS == GS.Restore(tagName, list))
                {
                    return PASSFAIL.PASS;
                }
            }
            return PASSFAIL.FAIL;
        }


        /// <summary>
        /// Restores one XML element into the first matching setting of settingsList. With
        /// performSkipOnSuccess, the reader then moves past the element, so the caller's read loop
        /// does not parse it again.
        /// </summary>
        PASSFAIL GetFromList(List<GlobalSetting> settingsList, string tagName, XmlReader reader, bool performSkipOnSuccess)
        {
            List<TagAndVal> list;
            BuildSettingTagAndValList(reader, out list);

            if (PASSFAIL.PASS == RestoreSettingInList(settingsList, tagName, list))
            {
                if (performSkipOnSuccess)
                {
                    reader.Skip();
                }
                return PASSFAIL.PASS;
            }
            return PASSFAIL.FAIL;
        }


        /// <summary>
        /// Offers one XML element to the settings of every target in the project tree. Each target
        /// can accept it, so a shared tag restores into all matching targets. The reader skips the
        /// element once when at least one target took it, and an exception from one target is
        /// reported without stopping the others.
        /// </summary>
        PASSFAIL GetFromTargetList(string tagName, XmlReader reader)
        {
            PASSFAIL success = PASSFAIL.FAIL;

            List<TagAndVal> list;
            BuildSettingTagAndValList(reader, out list);
            foreach (TreeNode nodei in _projectTreeView.Nodes)
            {
                try
                {
                    TargetRootTreeNode aNode = nodei as TargetRootTreeNode;
                    if (aNode == null)
                    {
                        continue;
                    }
                    if (PASSFAIL.PASS == RestoreSettingInList(aNode._targetSettings, tagName, list))
                    {
                        success = PASSFAIL.PASS;
                    }
                }
                catch (Exception exception)
                {
                    Gasket.Bug(exception, 2082463009);
                }
            }

            if (success == PASSFAIL.PASS)
            {
                reader.Skip();
            }

            return success;
        }


        /// <summary>
        /// Each setting writes itself to the XML writer, in list order, which becomes the order in
        /// the project file.
        /// </summary>
        public void SaveSettings(XmlTextWriter writer, List<LocalSetting> options)
        {
            foreach (LocalSetting ls in options)
            {
                ls.Save(writer);
            }
        }


        /// <summary>
        /// Every setting of the node is handed the same reader position and picks out its own
        /// value.
        /// </summary>
        public void RestoreSettings(ProjectTreeNode treeNode, XmlReader reader)
        {
            foreach (LocalSetting ls in treeNode._settings)
            {
                ls.Restore(reader);
            }
        }


        /// <summary>
        /// Rebuilds the tab layout of every open editable file so changed tab settings take effect
        /// at once; other tab pages such as the input and output windows are passed over.
        /// </summary>
        void EditorSettingsChangedDelegate()
        {
            foreach (TabPageInfo tpi in TabPageMgr._tabPageInfoList)
            {
                EditableFile eFile = tpi as EditableFile;
                if (eFile != null)  // Exclude Input and Output Windows
                {
                    eFile.ReCreateTabArray();
                }
            }
        }


        public void ResetSettingsChangedDelegate()
        {
            // set is always true, so each call below writes the value to the simulator; the
            // returned on and changed flags are not used.
            bool set = true;
            bool val;
            bool changed;
            bool on;

            // This should reload the data segment on reset, from vlink process.
            val = _globalResetInitGlobalVarsPerElfFile.OptionIndex != 0;
            // Any non-zero option index turns global-data reload on.
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ELF_LOAD_GLOBAL_DATA, set, out on, ref val, out changed);

            // This tells the Simulator to initialize the entire data RAM chunk to value *BEFORE* the 
            // global data segment is  applied.  And if non-zero random values are chosen, they should
            // be generated just ONCE at end of application load.

            val = _globalResetInitDataMemory.OptionIndex == 1;
            // The three-option settings each map onto two flags: index 1 sets only the zero flag,
            // index 2 sets only the random flag, and index 0 clears both. For example, index 2
            // sends false for zero and true for random.
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ON_RESET_DATA_RAM_ZERO, set, out on, ref val, out changed);

            val = _globalResetInitDataMemory.OptionIndex == 2;
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ON_RESET_DATA_RAM_RANDOM, set, out on, ref val, out changed);

            // This tells the simulator to initialize the ALU register before CPU core Reset() procedure
            // is called (should suppress TCRX writes).

            val = _globalResetInitAluRegs.OptionIndex == 1;
            // Same two-flag mapping for the ALU registers.
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ETPU_REGS_ZERO_ON_RESET, set, out on, ref val, out changed);
    
            val = _globalResetInitAluRegs.OptionIndex == 2;
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ETPU_REGS_RANDOM_ON_RESET, set, out on, ref val, out changed);
    
   
            // This tells the simulator to initialize the TCR zero or random right after the ALU registers are initialized.

            val = _globalResetInitTcrxCounters.OptionIndex == 1;
            // Same two-flag mapping for the TCR counters.
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ETPU_TCRX_ZERO_ON_RESET, set, out on, ref val, out changed);

            val = _globalResetInitTcrxCounters.OptionIndex == 2;
            Gasket.GetSetIdeIsSetting(IDE_IS_SETTINGS.ETPU_TCRX_RANDOM_ON_RESET, set, out on, ref val, out changed);
        }


        /// <summary>
        /// True only for an MC33816 target whose assembler tools directory (_ausyToolsDir) is still
        /// at its default, the BELREZA Asm816 beside the executable; every other target type gives
        /// false.
        /// </summary>
        public static bool IsBelreZaMc33816Asm(TargetRootTreeNode targetNode)
        {
            bool isBelrezaMc33816Asm = false;
            if(targetNode.NodeType == NodeType.TargetMc33816)
            if (targetNode.NodeType == NodeType.TargetMc33816)
            {
                isBelrezaMc33816Asm = targetNode._ausyToolsDir.IsDefault();
            }
            return isBelrezaMc33816Asm;
        }
    }
}

/*
 * Builds one project target at a time and loads the executable image it produces into the IDE.
 * BuildOneTarget takes one of three paths. It reloads an existing image when the build is disabled
 * or only a reload is asked for. It hands the work to ExternalBuildAndLoadOneTarget for targets
 * built by a batch file. Otherwise it compiles each build-folder file and then links or assembles.
 * Every path that produces an image ends in ReloadTargetExe, which loads the image and, for
 * external builds, rebuilds the source child nodes that the next Make compares against. The other
 * methods list the files a build will create, reload scripts and vector files, and find the
 * MC33816 assembler batch file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace DevTool
  {
  //*****************************************************************
  //  Project file object
  //
  //  The base class is 'TabPageInfo'
  //*****************************************************************
  internal partial class ProjectFile : TabPageInfo, IDisposable
    {
    /// <summary>
    /// Runs the target's console batch file and reloads the image it produces. Under Make the batch
    /// is skipped when the image is newer than every source listed under the exe node and newer
    /// than the batch file itself. The image is reloaded when the batch creates it or changes its
    /// write time, or when the build type is Make. A batch that passes without leaving an image
    /// counts as a failure. isCodeRebuilt is changed only through ReloadTargetExe.
    /// </summary>
    public static PASSFAIL ExternalBuildAndLoadOneTarget(TargetRootTreeNode targetNode, BuildType buildType, ref bool isCodeRebuilt)
      {
      PASSFAIL rtn = PASSFAIL.PASS;

      string targetName = targetNode.GetTargetNameFromParentage();

      TargetFileTreeNode exeNode = targetNode._exeTreeNode;
      // Marks the exe node with the project-context color while the build runs. The success, skip
      // and final paths below reset it to the tree background or set it to the error color.
      exeNode.BackColor = Lookup.ColorProjectContext;

      FileName exeFileName = new FileName(targetNode._exeTreeNode.GetFileName());
      // Without a valid image name there is nothing to compare or load, so the build stops here.
      // Outside automated runs the file dialog opens so the user can choose the image.
      if(exeFileName.IsValidName() == false)
        {
        exeNode.BackColor = Lookup.ColorError;
        OutputWindow.OutputLines("External build fails because no executable image file has been specified");

        UniversalFileType fileType = UniversalFileType.ExternalBuildExe;
        if (CmdLine.AutoRun == false)
          MainForm.OpenDialog(targetName, fileType, EnableWarning.Yes, IsPromptIfRefFolder.Yes);
        return PASSFAIL.FAIL;
        }
        
      // Existence and write time are captured before the batch runs so they can be compared
      // afterwards. FileInfo does not throw for a missing file, so existence is recorded
      // separately instead of relying on the time alone.
      bool exeIsPreExisting = exeFileName.IsExist;
      FileInfo info = new FileInfo(exeFileName.Read());
      DateTime exeUtcTimeBeforeBuild = info.LastWriteTimeUtc;

      string batName = targetNode._consoleBatNode.GetFileName();
      if((batName == null) || (batName == ""))
        {
        string msg = "The Console .Bat build file has not been specified." + NL + "Either select 'Do Not Build' or specify a .bat file";
        OutputWindow.OutputLines(msg);
        Gasket.Error(msg);
        return PASSFAIL.FAIL;
        }

      // Make can skip the batch only when the exe node already has source children. Those children
      // are created by an earlier successful load. With none, there is nothing to compare and the
      // batch always runs.
      if((buildType == BuildType.Make) && (targetNode._exeTreeNode.Nodes.Count > 0))
        {
        // Re-Build only if source file list has changed or a source file has been modified
        List<FileName> sourceFileNameList = new List<FileName>();
        // Every child is expected to be an ExternalBuildSourceFileNode, as created by
        // RebuildExternalExecutableNode. Any other child is reported and left out of the
        // comparison.
        foreach(TreeNode node in targetNode._exeTreeNode.Nodes)
          {
          ExternalBuildSourceFileNode sourceNode2 = node as ExternalBuildSourceFileNode;
          if(sourceNode2 != null)
            {
            string fileName = sourceNode2.GetFileName();
            sourceFileNameList.Add(new FileName(fileName));
            }
          else
            {
            Gasket.Bug("Non ExternalBuildSourceFileNode found in external build");
            }
          }
        // The batch file joins the list so that editing it also forces a rebuild.
        // IsCreatedUpToDate2 compares the image against every name in the list.
        sourceFileNameList.Add(new FileName(targetNode._consoleBatNode.GetFileName()));
        if(MakeMgr.IsCreatedUpToDate2("External Build", exeFileName, sourceFileNameList))
          {
          // The skip returns PASS without reloading, so the image already loaded stays in place
          // and isCodeRebuilt keeps the caller's value.
          string exeName2 = MakeProjectRelative(exeFileName);
          OutputWindow.OutputLines("External Build skipped because  '" + exeName2 + "'  build is up to date");
          exeNode.BackColor = TabPageInfo._form.projectTreeView.BackColor;
          return rtn;
          }
        }

      CodeBuildBatch batchFileMgr = new CodeBuildBatch();

      // The timeout comes from the batch node's setting and is passed to CodeBuildBatch.Run
      // together with the arguments.
      int timeout = targetNode._consoleBatNode._buildBatTimeoutSeconds.GetIntVal();
      string arguments = "";
      // Arguments stay empty unless the argument setting has been changed from its default and
      // holds a valid string.
      if(targetNode._consoleBatNode._cmdArgString.IsDefault() == false)
        {
        string temp = targetNode._consoleBatNode._cmdArgString.TextVal;
        if(AshUtil.IsValidStr(temp))
          {
          arguments = temp;
          }
        }
      if(batchFileMgr.Run(batName, arguments, timeout) == PASSFAIL.PASS)
        {
        if(exeFileName.IsExist == true)
          {
          FileInfo info2 = new FileInfo(exeFileName.Read());
          DateTime exeUtcTimeAfterBuild = info2.LastWriteTimeUtc;
          bool isTimeHasChanged = exeUtcTimeBeforeBuild != exeUtcTimeAfterBuild;

          // Under any build type other than Make, an image that existed before and kept the same
          // write time is not reloaded, because the batch left it untouched. Under Make the batch
          // only runs when something was out of date, so the image is always reloaded.
          if((exeIsPreExisting == false) || (isTimeHasChanged == true) || (buildType == BuildType.Make))
            {
            ReloadTargetExe(targetNode, ref rtn, ref isCodeRebuilt);
            }
          }
        else
          {
          FileName batFileName = new FileName(batName);
          string msg = "Although the Build Batch File, '" + batFileName.Name + "' ran successfully, " + NL + "The specified executable image file '" + exeFileName.Name + "' was apparently not created.";
          OutputWindow.OutputLines(msg);
          Gasket.Error(msg);
          rtn = PASSFAIL.FAIL;
          }
        }
      else
        {
        rtn = PASSFAIL.FAIL;
        }

      // The alert and color show the final result, including a failure recorded by
      // ReloadTargetExe.
      bool isAlertOn = rtn == PASSFAIL.FAIL;
      targetNode._exeTreeNode.SetOrClearAlert(isAlertOn);
      exeNode.BackColor = rtn == PASSFAIL.PASS ? TabPageInfo._form.projectTreeView.BackColor : Lookup.ColorError;

      return rtn;
      }


    /// <summary>
    /// Wraps _stopBuildFlag, which the static BuildOneTarget reads and writes, so setting it
    /// through any instance affects the running build. BuildOneTarget clears it when compiling
    /// starts and checks it after each compiled file.
    /// </summary>
    public bool StopBuildFlag
      {
      get
        {
        return _stopBuildFlag;
        }
      set
        {
        _stopBuildFlag = value;
        }
      }


    //************************************************************************
    //  BuildOneTarget();
    //
    //  Takes the files in the build folder of the specified target and
    //  creates/updates the created files from them and then links them
    //  using the specified link file
    //***********************************************************************
    public static PASSFAIL BuildOneTarget(TargetRootTreeNode targetNode, BuildType buildType, ReportToolsDir reportToolsDir, ref bool isCodeRebuilt)
      {
      // For internal builds the pre-build batch runs first and the post-build batch runs last. A
      // failed pre-build batch stops the target before anything else. Any return from inside the
      // lock below skips the post-build batch. That includes the whole external path, the
      // empty-folder exit and the up-to-date link exit.
      PASSFAIL rtn = PASSFAIL.PASS;

      string targetName = targetNode.GetTargetNameFromParentage();
      bool isBuildDisable = targetNode.IsBuildEnabled == false;
      if(targetNode.IsInternalBuild == true)
        {
        if(RunBuildBat(targetNode, RunBatchType.PreBuild) != PASSFAIL.PASS)
          {
          return PASSFAIL.FAIL;
          }
        }

      // A disabled build or a reload-only request never compiles; it only loads the existing
      // image. Internal targets take the image name from the link node, and external targets take
      // it from the exe node.
      if((isBuildDisable == true) || (buildType == BuildType.ReloadOnly))
        {
        string fileName = "";
        if(targetNode.IsInternalBuild)
          {
          fileName = targetNode._linkTreeNode.GetFileName();
          }
        else
          {
          fileName = targetNode._exeTreeNode.GetFileName();
          }
        FileName exeFileName = new FileName(fileName);

        // errorFlag blocks the reload when the name is missing or when the file does not exist.
        int errorFlag = 0;

        string msg;
        if(exeFileName.IsValidName() == false)
          {
          msg = "The executable image file name has not been specified for " + targetNode.GetTargetName() + "." + NL + NL + "This file name needs to be specified before performing this operation." + NL + NL + "Note that the build is disabled.  You may also want to enable the build.";
          Gasket.Error(msg);
          rtn = PASSFAIL.FAIL;
          errorFlag = 1;
          }
        else if(exeFileName.IsExist == false)
          {
          // When this target loads an image that a build master creates, the message names the
          // master that failed instead of suggesting steps for this target.
          string masterTargetName;
          if(GetBuildMaster(targetName, out masterTargetName) == PASSFAIL.PASS)
            {
            msg = "Build-master target '" + masterTargetName + "' failed to create the following executable file:" + NL + NL + "    " + exeFileName.Read() + NL + NL + "This also prevents build-slave '" + targetName + "' from loading this same executable file." + NL;
            }
          else
            {
            msg = "The following executable image file does not exist:" + NL + NL + "    " + exeFileName.Read() + NL + NL + "Suggestion 1:  enable the build so that the file can be created." + NL + "Suggestion 2:  create the file yourself." + NL + "Suggestion 3:  become a doctor so you don't have to deal with this stuff." + NL;
            }
          Gasket.Error(msg);
          errorFlag = 1;
          }

        if(errorFlag == 0)
          {
          // The note is printed only for Make on a disabled build, because ReloadOnly does not ask
          // for a build in the first place.
          if((isBuildDisable == true) && (buildType == BuildType.Make))
            {
            string forTarget = "";
            if(IsMultiTarget() == true)
              {
              forTarget = "for target '" + targetNode.GetTargetName() + "' ";
              }
            OutputWindow.OutputLines("NOTE: The code build " + forTarget + "is disabled so it has not been rebuilt.");
            }

          ReloadTargetExe(targetNode, ref rtn, ref isCodeRebuilt);
          }
        return rtn;
        }

      // The compile, link and load work holds _codeRefLock, so it cannot overlap other code that
      // takes the same lock. The pre-build batch and the disabled or reload path above run outside
      // it.
      lock(_codeRefLock)
        {
        try
          {
          if(buildType != BuildType.Make)
            {
            // A full build drops the saved preprocess list for this target; Make keeps it, so
            // IsCreatedUpToDate1 below can skip the files that are still current.
            MakeMgr.RemoveTargetPreprocesses(targetName);
            }



          if(targetNode.IsInternalBuild == false)
            {
            //  External build
            ReloadFileDialog.StartBuildOrLink();
            // Catching the exception here guarantees that EndBuildOrLink below always pairs with
            // StartBuildOrLink.
            try
              {
              rtn = ExternalBuildAndLoadOneTarget(targetNode, buildType, ref isCodeRebuilt);
              }
            catch(Exception e)
              {
              Gasket.Bug(e, 3414406095);
              }
            ReloadFileDialog.EndBuildOrLink();
            return rtn;
            }

          //  Compile
          TargetFileTreeNode linkTreeNode = targetNode._linkTreeNode;

          // Tool-folder reporting is switched off unless the link node's verbosity option index is
          // above its default. For example, default 1 with current 1 gives No, while current 2
          // keeps the caller's choice.
          int buildVerbosity = linkTreeNode._verbosity.DefaultOptionIndex;
          if(linkTreeNode._verbosity.GetOptionIndex() <= buildVerbosity)
            {
            reportToolsDir = ReportToolsDir.No;
            }

          List<FileName> fileNameList = new List<FileName>();
          // These values and sourceFileNode are used after the loops to decide whether an MC33816
          // target is assembled directly instead of linked.
          int codeFileCount = GetSourceFileCount(targetNode);
          bool isMc33816AsmWare = IsBelreZaMc33816Asm(targetNode);
          bool isSim = targetNode.NodeType == NodeType.TargetSim32;
          CodeOrRefFileTreeNode sourceFileNode = null;
          // Clears any stop request left from an earlier build. A stop requested after this point
          // ends the loops once the file being compiled is done.
          _stopBuildFlag = false;
          if(targetNode.NodeType == NodeType.TargetETpu)
            {
            // eTPU targets are walked twice. Pass 0 compiles only state-machine nodes. Pass 1
            // handles every node, with each state machine replaced by its first child, so state
            // machines are always processed before the ordinary sources.
            for(int passCount = 0; passCount < 2; passCount++)
              {
              foreach(TreeNode node in targetNode._folderBuild.Nodes)
                {
                CodeOrRefFileTreeNode codeNode = node as CodeOrRefFileTreeNode;
                if(codeNode != null)
                  {
                  if((passCount == 0) && (codeNode.IsAnyStateMachine == false))
                    {
                    // Only SM nodes in the first pass
                    continue;
                    }

                  if((passCount == 1) && (codeNode.IsAnyStateMachine == true))
                    {
                    try
                      {
                      // In pass 1 the rest of the loop works on the state machine's first child
                      // instead of the state machine itself.
                      codeNode = codeNode.Nodes[0] as CodeOrRefFileTreeNode;
                      if(codeNode == null)
                        {
                        Gasket.Bug("Problem with child of code node, BuildOneTarget();");
                        }
                      }
                    catch(Exception e)
                      {
                      Gasket.Bug(e, 0xbd56208f);
                      }
                    }

                  // The stage name is the key under which IsCreatedUpToDate1 tracks this file. An
                  // empty name is reported, but the file is still processed.
                  string stage = LookupBuildToolInfo.GetBuildStageName(codeNode.BuildTool);
                  if(stage.Length <= 0) Gasket.Bug("Missing stage name, BuildOneTarget();");

                  FileName sourceFile = new FileName(codeNode.GetFileName());
                  // MakeCreatedFileName derives the output name from the source name and the node
                  // it is given.
                  FileName createFile = MakeMgr.MakeCreatedFileName(sourceFile, codeNode);

                  // For a state machine, the created file is computed from the state machine's
                  // source name combined with its child node. It is not added to the link list, so
                  // only the outputs of other nodes are linked.
                  if(codeNode.IsAnyStateMachine == true)
                    {
                    try
                      {
                      if(codeNode.Nodes.Count <= 0)
                        {
                        Gasket.Bug("A State Machine without children???");
                        continue;
                        }
                      CodeOrRefFileTreeNode node2 = codeNode.Nodes[0] as CodeOrRefFileTreeNode;
                      if(node2 == null)
                        {
                        Gasket.Bug("A State Machine with a non code child?");
                        continue;
                        }

                      // Replace created file for the State Machine
                      // to created file for the .COD child file.
                      createFile = MakeMgr.MakeCreatedFileName(sourceFile, node2);
                      }
                    catch
                      {
                      Gasket.Bug("Problem with child of code node, BuildOneTarget();");
                      }
                    }
                  else
                    {
                    fileNameList.Add(createFile);
                    }

                  // Under Make, IsCreatedUpToDate1 decides per file and stage whether the created
                  // file is current, and current files only get a message. Everything else is
                  // compiled, including every file under the other build types.
                  if((buildType == BuildType.Make) && (MakeMgr.IsCreatedUpToDate1(stage, targetName, createFile)))
                    {
                    if(codeNode.IsAnyStateMachine == true)
                      {
                      // The extension is removed so the message names the state machine without
                      // it.
                      sourceFile.RemoveExtension(sourceFile);
                      string relName = MakeProjectRelative(sourceFile);
                      OutputWindow.OutputLines(string.Format("State machine  '{0}'  is up to date", relName));
                      }
                    else
                      {
                      string relName = MakeProjectRelative(createFile);
                      OutputWindow.OutputLines(string.Format("File  '{0}'  is up to date", relName));
                      }
                    }
                  else
                    {
                    // Only eTPU compiler and assembler nodes and state machines are compiled here.
                    // Any other tool reaches the Bug report without changing rtn.
                    if((codeNode.BuildTool == BuildTool.ETEC_ASM) || (codeNode.BuildTool == BuildTool.ETEC_CC))
                      {
                      if(CompileOrAssemble(targetNode, codeNode, ref reportToolsDir) != PASSFAIL.PASS)
                        {
                        rtn = PASSFAIL.FAIL;
                        }
                      }
                    else if(codeNode.IsAnyStateMachine)
                      {
                      if(CompileOrAssemble(targetNode, codeNode, ref reportToolsDir) != PASSFAIL.PASS)
                        {
                        rtn = PASSFAIL.FAIL;
                        }
                      }
                    else
                      {
                      Gasket.Bug("Invalid build tool, BuildOneTarget();");
                      }

                    // A failure or a stop ends the node loop at once, and the check after the loop
                    // ends the passes as well. So a failed state machine in pass 0 keeps pass 1
                    // from running.
                    if((rtn == PASSFAIL.FAIL) || (_stopBuildFlag == true))
                      {
                      break;
                      }
                    }
                  }
                }

              if((rtn == PASSFAIL.FAIL) || (_stopBuildFlag == true))
                {
                break;
                }
              }
            }
          else
            {
            // All other target types are walked in a single pass.
            foreach(TreeNode node in targetNode._folderBuild.Nodes)
              {
              CodeOrRefFileTreeNode sourceNode = node as CodeOrRefFileTreeNode;
              if(sourceNode != null)
                {
                // Ordinary MC33816 sources and every GTM source are not compiled per file. They go
                // straight into the list for the link or assemble step, and the last one seen is
                // kept in sourceFileNode.
                if((targetNode.NodeType == NodeType.TargetMc33816) && (sourceNode.IsAnyStateMachine == false))
                  {
                  sourceFileNode = sourceNode;
                  FileName sourceFile = new FileName(sourceNode.GetFileName());
                  fileNameList.Add(sourceFile);
                  continue;
                  }
                if(targetNode.NodeType == NodeType.TargetGtm)
                  {
                  sourceFileNode = sourceNode;
                  FileName sourceFile = new FileName(sourceNode.GetFileName());
                  fileNameList.Add(sourceFile);
                  continue;
                  }

                string stage = LookupBuildToolInfo.GetBuildStageName(sourceNode.BuildTool);
                if(stage.Length <= 0) Gasket.Bug("Missing stage name, BuildOneTarget();");

                FileName sourceFile2 = new FileName(sourceNode.GetFileName());
                FileName createFile = MakeMgr.MakeCreatedFileName(sourceFile2, sourceNode);

                // What goes into the list depends on the node. A state machine contributes its
                // first child's file, a Sim32 source contributes its created file, and any other
                // source contributes its own file name.
                if(sourceNode.IsAnyStateMachine == true)
                  {
                  try
                    {
                    if(sourceNode.Nodes.Count <= 0)
                      {
                      Gasket.Bug("A State Machine without children???");
                      continue;
                      }
                    CodeOrRefFileTreeNode node2 = sourceNode.Nodes[0] as CodeOrRefFileTreeNode;
                    if(node2 == null)
                      {
                      Gasket.Bug("A State Machine with a non code child?");
                      continue;
                      }

                    // Add the file of the State Machine's child node
                    // instead of the created file for the SM itself
                    FileName file2 = new FileName(node2.GetFileName());
                    fileNameList.Add(file2);
                    }
                  catch
                    {
                    Gasket.Bug("Problem with child of code node, BuildOneTarget();");
                    }
                  }
                else if(isSim == true)
                  {
                  fileNameList.Add(createFile);
                  }
                else
                  {
                  fileNameList.Add(sourceFile2);
                  }

                if((buildType == BuildType.Make) && (MakeMgr.IsCreatedUpToDate1(stage, targetName, createFile)))
                  {
                  if(sourceNode.IsAnyStateMachine == true)
                    {
                    sourceFile2.RemoveExtension(sourceFile2);
                    string relName = MakeProjectRelative(sourceFile2);
                    OutputWindow.OutputLines(string.Format("State machine  '{0}'  is up to date", relName));
                    }
                  else
                    {
                    string relName = MakeProjectRelative(createFile);
                    OutputWindow.OutputLines(string.Format("File  '{0}'  is up to date", relName));
                    }
                  }
                else
                  {
                  // Only state machines and Sim32 sources are compiled per file. Unlike the eTPU
                  // loop, a failure here does not end the loop, so later files are still compiled
                  // while rtn stays FAIL. Only a stop request ends it early.
                  if(sourceNode.IsAnyStateMachine || isSim)
                    {
                    if(CompileOrAssemble(targetNode, sourceNode, ref reportToolsDir) != PASSFAIL.PASS)
                      {
                      rtn = PASSFAIL.FAIL;
                      }
                    }
                  else
                    {
                    Gasket.Bug("Invalid build tool, BuildOneTarget();");
                    }

                  if(_stopBuildFlag == true)
                    {
                    break;
                    }
                  }
                }
              }
            }

          // Linking is attempted only when every per-file step passed.
          if(rtn == PASSFAIL.PASS)
            {
            // An empty list means the build folder held no usable code nodes, and that is reported
            // as a failure.
            if(fileNameList.Count == 0)
              {
              string msg = "Build Failed:  There must be at least one file in the project's build folder";
              if(IsMultiTarget() == true)
                {
                string type = GetTargetTypeName(GetTargetTypeFromName(targetName));
                msg += ",  " + type + " '" + targetName + "'";
                }
              OutputWindow.OutputLines(msg);
              return PASSFAIL.FAIL;
              }

            FileName linkFileName = new FileName(targetNode._linkTreeNode.GetFileName());

            // Check if a link is required
            bool isUpToDate = false;
            // An MC33816 target checks the link output against its Assemble stage record. Other
            // targets compare the link output with every file in the list, so any newer input
            // forces a re-link.
            if((buildType == BuildType.Make) && (targetNode.NodeType == NodeType.TargetMc33816))
              {
              if(MakeMgr.IsCreatedUpToDate1("Assemble", targetName, linkFileName))
                {
                isUpToDate = true;
                }
              }
            else if((buildType == BuildType.Make) && (MakeMgr.IsCreatedUpToDate2("Re-Link", linkFileName, fileNameList)))
              {
              isUpToDate = true;
              }
            // An up-to-date link returns PASS without reloading the image.
            if(isUpToDate == true)
              {
              string linkName = MakeProjectRelative(linkFileName);
              OutputWindow.OutputLines(string.Format("File  '{0}'  is up to date", linkName));
              return PASSFAIL.PASS;
              }
            ReloadFileDialog.StartBuildOrLink();
            // An MC33816 target with exactly one source file that is not an AsmWare project is
            // assembled directly from sourceFileNode. The link file name is then made to match
            // that source before the image is loaded.
            if(((targetNode.NodeType == NodeType.TargetMc33816) && (isMc33816AsmWare == false)) && (codeFileCount == 1))
              {
              if(CompileOrAssemble(targetNode, sourceFileNode, ref reportToolsDir) != PASSFAIL.PASS)
                {
                rtn = PASSFAIL.FAIL;
                }
              else
                {
                CheckAndAdjustAusyLinkFileName(targetNode);
                ReloadTargetExe(targetNode, ref rtn, ref isCodeRebuilt);
                }
              }
            else if(Link(targetNode, fileNameList, linkFileName) == PASSFAIL.PASS)
              {
              ReloadTargetExe(targetNode, ref rtn, ref isCodeRebuilt);

              // Save off external file listing for later use in determining what
              // project files have been changed for partial pre-processing.
              List<FileName> dependentFileList;
              // After a successful MC33816 link, the files it depended on are saved for this
              // target. The next Make clears them again before building.
              if((targetNode.NodeType == NodeType.TargetMc33816) && (MakeMgr.GetInternalMc33816LinkDependentFileList(targetNode, out dependentFileList) == PASSFAIL.PASS))
                {
                MakeMgr.SavePreprocessList(targetName, linkFileName, dependentFileList);
                }
              }
            else
              {
              rtn = PASSFAIL.FAIL;
              }
            ReloadFileDialog.EndBuildOrLink();
            }
          }
        catch(Exception e)
          {
          Gasket.Bug(e, 0x5c8b94b7);
          }
        }
        // The post-build batch runs after the lock is released, whether or not the build passed.
        // If it fails, the result becomes FAIL.
        if(targetNode.IsInternalBuild == true)
          {
          if(RunBuildBat(targetNode, RunBatchType.PostBuild) != PASSFAIL.PASS)
            {
            return PASSFAIL.FAIL;
            }
          }
        return rtn;
      }






    /// <summary>
    /// Collects include files for every tree node that refers to fileName and uses one of the
    /// listed compile or assemble tools. FileName.Combine merges each node's include list into
    /// fileNameList. PASS means at least one such node with a target was found, even if its include
    /// list could not be fetched.
    /// </summary>
    public static PASSFAIL GetIncludedFiles(FileName fileName, List<FileName> fileNameList)
      {
      PASSFAIL rtn = PASSFAIL.FAIL;

      List<ProjectTreeNode> treeNodeList = ProjectFile.GetFileNodes(fileName);
      foreach(ProjectTreeNode node1 in treeNodeList)
        {
        CodeOrRefFileTreeNode codeNode = node1 as CodeOrRefFileTreeNode;
        if(codeNode != null)
          {
          if((codeNode.BuildTool == BuildTool.ETEC_ASM) || (codeNode.BuildTool == BuildTool.ETEC_CC) || (codeNode.BuildTool == BuildTool.GNU_AS_CPU32) || (codeNode.BuildTool == BuildTool.GNU_CC_CPU32) || (codeNode.BuildTool == BuildTool.ASM816) || (codeNode.BuildTool == BuildTool.ASM_GTM))
            {
            TargetRootTreeNode targetNode = codeNode.GetTargetRootNodeFromParentage();
            if(targetNode != null)
              {
              List<FileName> list;
              ProcessStartInfo infoPreprocess;
              if(MakeMgr.GetInternalCompileOrAssemblyIncludeFileList(targetNode, codeNode, out list, false, out infoPreprocess) == PASSFAIL.PASS)
                {
                FileName.Combine(list, fileNameList);
                }

              rtn = PASSFAIL.PASS;
              }
            }
          }
        }

      return rtn;
      }


    //**********************************************
    //  CheckAndAdjustAusyLinkFileName();
    //
    //  A special case when using the AUSY assembler
    //  and assembling a single file
    //
    //  If the selected source file does not match the
    //  output file name in the Link SubFolder, then
    //  a message is issued and the output file name
    //  is adjusted to match the source file name.
    //**********************************************
    public static void CheckAndAdjustAusyLinkFileName(TargetRootTreeNode targetNode)
      {
      // Called after a single-file MC33816 assemble. It requires an internal build with exactly
      // one source file and at least two nodes in the build folder, and it treats the first
      // build-folder node as the source.
      if(targetNode.IsInternalBuild == false)
        {
        Gasket.Bug("CheckAndAdjustLinkFileName() called in external build mode???");
        return;
        }

      if((GetSourceFileCount(targetNode) != 1) || (targetNode._folderBuild.Nodes.Count < 2))
        {
        Gasket.Error("Only a single build node is allowed on MC33816 builds");
        return;
        }

      CodeOrRefFileTreeNode sourceNode = targetNode._folderBuild.Nodes[0] as CodeOrRefFileTreeNode;
      if(sourceNode == null)
        {
        Gasket.Bug("Non code-node found in the build folder???");
        return;
        }

      FileName srcFileName = new FileName(sourceNode.GetFileName());
      // The expected link name is the source name with a .bin extension; for example, inj.s gives
      // inj.bin. When the link node holds any other name, it is rewritten to this one.
      srcFileName.MakeNewExtension(srcFileName, "bin");

      FileName dstFileName = new FileName(targetNode._linkTreeNode.GetFileName());
      if(srcFileName.IsSameName(dstFileName) == false)
        {
        targetNode._linkTreeNode.SetFileName(srcFileName.Read());
        Gasket.Error("When using the AUSY assembler to assemble a single file" + NL + "The link file name is just a placeholder" + NL + "and must match the source code file name." + NL + NL + "The link file name has been adjusted accordingly.");
        }
      }


    /// <summary>
    /// Scans only the top-level nodes of the project tree for the target whose name matches the
    /// active target name, ignoring case. On FAIL, targetNode holds the last cast result, which can
    /// be a target that did not match. Callers must therefore test the return value rather than
    /// null.
    /// </summary>
    static PASSFAIL GetActiveTargetRootTreeNode(out TargetRootTreeNode targetNode)
      {
      PASSFAIL rtn = PASSFAIL.FAIL;
      targetNode = null;

      string activeTargetName = GetActiveTargetName();
      foreach(TreeNode node1 in _projectTreeView.Nodes)
        {
        targetNode = node1 as TargetRootTreeNode;
        if(targetNode != null)
          {
          if(AshUtil.StrEqualsCaseIgnore(targetNode.GetTargetName(), activeTargetName) == true)
            {
            rtn = PASSFAIL.PASS;
            break;
            }
          }
        }
      return rtn;
      }


    //**********************************************
    //  GetActiveTargetsCreatedFileList();
    //
    //  Returns the FileNames of all the Created Files
    //  that will result from building the Active
    //  Target
    //
    //  Parameter 1:  the list of the Active Target's Source File Projects
    //**********************************************
    public static List<FileName> GetActiveTargetsCreatedFileList(List<FileName> sourceFileList)
      {
      // Nothing is listed unless the active target is found, builds internally, has its build
      // enabled and has a valid exe name.
      List<FileName> rtn = new List<FileName>();

      TargetRootTreeNode targetNode;
      if(GetActiveTargetRootTreeNode(out targetNode) == PASSFAIL.PASS)
        {
        FileName exeFileName;
        UniversalFileType fileType;
        bool isReadOnly;
        GetExeInfo(targetNode.GetTargetName(), out exeFileName, out fileType, out isReadOnly);

        if((targetNode.IsInternalBuild == true) && (targetNode.IsBuildEnabled == true) && (exeFileName.IsValidName() == true))
          {
          IsAnyETpu isCreateETpuFiles = IsAnyETpu.No;
          IsAnyCpu32 isCreateSim32Files = IsAnyCpu32.No;
          IsAnyMc33816 isCreateMc33816Files = IsAnyMc33816.No;
          IsAnyGtm isCreateGtmFiles = IsAnyGtm.No;

          // At most one of the four type flags becomes Yes. The flags select which optional
          // outputs are added below.
          NodeType nodeType = targetNode.GetTargetNodeTypeFromParentage();
          if(nodeType == NodeType.TargetETpu)
            {
            isCreateETpuFiles = IsAnyETpu.Yes;
            }
          else if(nodeType == NodeType.TargetSim32)
            {
            isCreateSim32Files = IsAnyCpu32.Yes;
            }
          else if(nodeType == NodeType.TargetMc33816)
            {
            isCreateMc33816Files = IsAnyMc33816.Yes;
            }
          else if(nodeType == NodeType.TargetGtm)
            {
            isCreateGtmFiles = IsAnyGtm.Yes;
            }

          TargetFileTreeNode linkTreeNode = targetNode._linkTreeNode;

          if(isCreateETpuFiles == IsAnyETpu.No)
            {
            // Each AddOneFile call adds a name only when that output's choice setting is on. A
            // last argument of true adds both a .c and a .h version.
            AddOneFile(linkTreeNode._linkAnaFileChoice, linkTreeNode._linkAnaFileName, rtn, false);
            }
          if((isCreateETpuFiles == IsAnyETpu.No) || (isCreateMc33816Files == IsAnyMc33816.No) || (isCreateGtmFiles == IsAnyGtm.No))
            {
            AddOneFile(linkTreeNode._linkDefinesFileChoice, linkTreeNode._linkDefinesFileName, rtn, false);
            }
          if(isCreateMc33816Files == IsAnyMc33816.No)
            {
            AddOneFile(linkTreeNode._linkCipherFileChoice, linkTreeNode._linkCipherFileName, rtn, false);
            }
          if(isCreateMc33816Files == IsAnyMc33816.No)
            {
            AddOneFile(linkTreeNode._linkCreateLegacyAsmFileChoice, linkTreeNode._linkCreateLegacyAsmFileName, rtn, false);
            }
          if(isCreateETpuFiles == IsAnyETpu.No)
            {
            AddOneFile(linkTreeNode._linkIDataFileChoice, linkTreeNode._linkIDataFileName, rtn, true);
            }
          if(isCreateETpuFiles == IsAnyETpu.No)
            {
            AddOneFile(linkTreeNode._linkStructFileChoice, linkTreeNode._linkStructFileName, rtn, false);
            }
          if(isCreateETpuFiles == IsAnyETpu.No)
            {
            AddOneFile(linkTreeNode._linkScmFileChoice, linkTreeNode._linkScmFileName, rtn, true);
            }
          if((isCreateETpuFiles == IsAnyETpu.No) || (isCreateSim32Files == IsAnyCpu32.No))
            {
            AddOneFile(linkTreeNode._linkMapFileChoice, linkTreeNode._linkMapFileName, rtn, false);
            }
          if(isCreateETpuFiles == IsAnyETpu.No)
            {
            AddOneFile(linkTreeNode._linkWclFileChoice, linkTreeNode._linkWclFileName, rtn, false);
            }
          if(isCreateMc33816Files == IsAnyMc33816.No)
            {
            // For a target that is not MC33816, eight names are added. Each is built by appending
            // a suffix to the exe's RawName in the exe's folder; for example, the .bin suffix
            // gives RawName followed by .bin.
            string[] extList = new string[8] {"_code_ram.c", "_code_ram.h", "_data_ram.c", "_data_ram.h", ".bin", ".hex", ".cip.bin", ".cip.hex"};
            foreach(var item in extList)
              {
              FileName name = new FileName(exeFileName.Read());
              string filename = exeFileName.RawName + item;
              name.MakeNewFilename(name, filename);
              rtn.Add(name);
              }
            }
          if(isCreateGtmFiles == IsAnyGtm.No)
            {
            // The same scheme adds three names for a target that is not GTM.
            string[] extList = new string[3] {"_auto.c", "_mcs_ram.h", "_mcs_ram.c"};
            foreach(var item in extList)
              {
              FileName name = new FileName(exeFileName.Read());
              string filename = exeFileName.RawName + item;
              name.MakeNewFilename(name, filename);
              rtn.Add(name);
              }
            }


          // Listing choice option indices: 0 is off, 1 puts the listing beside each source file, 2
          // beside the exe, and 3 under the listing name setting.
          int off1 = 0;
          int on = 1;
          int onCwd = 2;
          int onBuildFolder = 3;
          int lstChoice = linkTreeNode._linkListingFileChoice.GetOptionIndex();

          foreach(FileName sourceFile in sourceFileList)
            {
            // The listing name is the source's RawName followed by .lst.
            string listingName = sourceFile.RawName + ".lst";
            FileName listFileName = new FileName();

            // The global error handler state machine never gets a listing, and nothing is added at
            // all when listings are off.
            if((AshUtil.StrEqualsCaseIgnore(sourceFile.Name, "_global_error_handler.sta") == false) && (lstChoice != off1))
              {
              if(lstChoice == on)
                {
                listFileName.MakeNewFilename(sourceFile, listingName);
                }
              else if(lstChoice == onCwd)
                {
                listFileName.MakeNewFilename(exeFileName, listingName);
                }
              else if(lstChoice == onBuildFolder)
                {
                // The listing name is appended directly to the setting's LocalFileName. That value
                // must end with a folder separator for the result to name a file inside it.
                string name = linkTreeNode._linkListingFileName.LocalFileName + listingName;
                listFileName.Open(name);
                }

              if((isCreateETpuFiles == IsAnyETpu.No) || (isCreateGtmFiles == IsAnyGtm.No))
                {
                rtn.Add(listFileName);
                }
              }
            }
          }
        }

      return rtn;
      }


    //**********************************************
    //  AddOneFile();
    //
    //  isAddBoth_C_And_H:  the file is added twice,
    //          once with a .c and once with a .h
    //          extension
    //**********************************************
    static void AddOneFile(LocalSetting choiceSetting, LocalSetting nameSetting, List<FileName> fileList, bool isAddBoth_C_And_H)
      {
      // Choice index 0 means the output is off, 2 means use the user's local name, and any other
      // index uses the setting's default file. An invalid name adds nothing. With
      // isAddBoth_C_And_H true, a name idata.x adds idata.c and then idata.h.
      int off = 0;
      int localValue = 2;
      int choice = choiceSetting.GetOptionIndex();

      if(choice != off)
        {
        string localName;
        if(choice == localValue)
          {
          localName = nameSetting.LocalFileName;
          }
        else
          {
          localName = nameSetting.DefaultFile.Read();
          }

        FileName name = new FileName(localName);
        if(name.IsValidName() == true)
          {
          if(isAddBoth_C_And_H == true)
            {
            FileName name2 = new FileName(name.Read());
            name2.MakeNewExtension(name2, "c");
            fileList.Add(name2);

            FileName name3 = new FileName(name.Read());
            name3.MakeNewExtension(name3, "h");
            fileList.Add(name3);
            }
          else
            {
            fileList.Add(name);
            }
          }
        }
      }


    //********************************************************
    //  ReloadScriptAndVectorFiles();
    //
    //  Forces the script or vector files to be reloaded if
    //        they exist and if the parameter is true
    //********************************************************
    public static void ReloadScriptAndVectorFiles(bool isReLoadPrimaryScript, bool isReLoadStartupScript, bool isReLoadVector)
      {
      // Walks only the top-level nodes and their direct children. A node is reloaded at most once,
      // by the first of its roles whose flag is set. The first load that fails returns at once, so
      // later scripts or vectors are not reloaded.
      foreach(TreeNode level0 in _projectTreeView.Nodes)
        {
        foreach(TreeNode level1 in level0.Nodes)
          {
          TargetFileTreeNode level1Node = level1 as TargetFileTreeNode;
          if(level1Node != null)
            {
            // Nodes with no file name, or shown as not specified, have nothing to load and are
            // skipped.
            if((level1Node.GetFileName().Length != 0) && (level1Node.Text.Contains("<Not Specified>") == false))
              {
              if((level1Node.IsThePrimaryScript == true) && (isReLoadPrimaryScript == true))
                {
                if(level1Node.LoadFile() != PASSFAIL.PASS)
                  {
                  return;
                  }
                }
              else if((level1Node.IsTheStartupScript == true) && (isReLoadStartupScript == true))
                {
                if(level1Node.LoadFile() != PASSFAIL.PASS)
                  {
                  return;
                  }
                }
              else if((level1Node.IsTheVectorFile == true) && (isReLoadVector == true))
                {
                if(level1Node.LoadFile() != PASSFAIL.PASS)
                  {
                  return;
                  }
                }
              }
            }
          }
        }
      }



    /// <summary>
    /// Each named target is reloaded with its own fresh result and flag, so one failure does not
    /// affect the next, and the results are not kept. A name that FindTargetStructure cannot
    /// resolve reaches the null check in ReloadTargetExe.
    /// </summary>
    public void ReloadTargetsExeImages(List<string> targetNames)
      {
      foreach(string targetName2 in targetNames)
        {
        PASSFAIL rtn = PASSFAIL.PASS;
        bool isCodeRebuilt = false;
        ReloadTargetExe(FindTargetStructure(targetName2), ref rtn, ref isCodeRebuilt);
        }

      //  Sim32 & RCpu32 mixed disassembly needs:
      //    AFTER LOAD new SRE/IMP, MakeMixedDisassemblyFile;
      //    AFTER DISPLAY new file, ReplaceEditorSource( contents of that file );
      foreach(TabPageInfo info2 in TabPageMgr._tabPageInfoList)
        {
        // Source editor tabs are asked to toggle any pending mixed disassembly only after every
        // image has loaded.
        EditableFile file = info2 as EditableFile;
        if(file != null)
          {
          if(file.EditFileType == EditableFile.EditableFileType.Source)
            {
            file.ToggleMixedAsmIfPending();
            }
          }
        }
      }


    /// <summary>
    /// Loads the target's code-node file and reports through rtn and isCodeRebuilt, which belong to
    /// the caller. rtn is only ever set to FAIL here, never back to PASS, so a failure recorded
    /// earlier is kept and also drives the alert at the end. A null target returns without touching
    /// either value.
    /// </summary>
    static void ReloadTargetExe(TargetRootTreeNode targetNode, ref PASSFAIL rtn, ref bool isCodeRebuilt)
      {
      if(targetNode == null)
        {
        Gasket.Bug ("Target is null, ReloadTargetExe()");
        return;
        }

      string targetName = targetNode.GetTargetName();
      TargetFileTreeNode codeNode = targetNode.GetCodeNode();
      FileName exeFileName = new FileName(codeNode.GetFileName());
      // An invalid name fails without changing the alert state.
      if(exeFileName.IsValidName() == false)
        {
        rtn = PASSFAIL.FAIL;
        return;
        }

      // MC33816 loads are wrapped in their own StartBuildOrLink and EndBuildOrLink pair.
      bool do33816ApiAdjustment = targetNode.NodeType == NodeType.TargetMc33816;
      if(do33816ApiAdjustment == true)
        {
        ReloadFileDialog.StartBuildOrLink();
        }

      exeFileName.Read();
      if(codeNode.LoadFile() != PASSFAIL.PASS)
        {
        rtn = PASSFAIL.FAIL;
        }
      else
        {
        string msg = "Loaded Executable Image File  '" + exeFileName.Name + "'  into  '" + targetName + "'";
        OutputWindow.OutputLines(msg);
        TabPageInfo._form.UpdateIde();
        // isCodeRebuilt is set only by a successful load and is never cleared here.
        isCodeRebuilt = true;
        }

      if(do33816ApiAdjustment == true)
        {
        ReloadFileDialog.EndBuildOrLink();
        }

      // External targets get their source child nodes rebuilt from what was just loaded.
      // ExternalBuildAndLoadOneTarget uses those nodes for its next Make check.
      if((rtn == PASSFAIL.PASS) && (targetNode.IsInternalBuild == false))
        {
        RebuildExternalExecutableNode(codeNode);
        }

      bool isAlertOn = rtn == PASSFAIL.FAIL;
      codeNode.SetOrClearAlert(isAlertOn);
      }







    //***********************************************************
    //  RebuildExternalExecutableNode();
    //
    //  Internal:  The node is a child of the target node and is
    //             not purely for code related stuff, so
    //             that node is not rebuilt.
    //
    //  External:  The node is a part of the code itself,
    //             so it needs to be rebuilt based on the
    //             build results
    //***********************************************************
    static void RebuildExternalExecutableNode(TargetFileTreeNode externalExecutableNode)
      {
      // Only external-build exe nodes are accepted, because for internal targets this node is not
      // made of code children.
      if(externalExecutableNode.NodeType != NodeType.ExternalBuildExe)
        {
        Gasket.FatalBug("Non external build node passed to ReloadExternalBuildCode();");
        return;
        }

      // The loaded source list for the target comes from Gasket. All existing children are removed
      // and one ExternalBuildSourceFileNode is created per file, so the children always mirror the
      // latest load.
      List<FileName> fileNameList = GetLoadedSourceFileListFromGasket(externalExecutableNode.GetTargetNameFromParentage());

      // Remove all of the source files and then add
      // new source nodes

      externalExecutableNode.Nodes.Clear();
      foreach(FileName fileName in fileNameList)
        {
        ExternalBuildSourceFileNode.CreateExternalBuildSourceFileNode(externalExecutableNode.Nodes, fileName, externalExecutableNode);
        }
      externalExecutableNode.Expand();
      }




    //****************************************************************
    //  Looks for the MC33816 assembler batch or command file
    //      in the folder of the given tool file name.
    //
    //      The tool file name is left pointing at the file found
    //****************************************************************
    static PASSFAIL GetAusyAsmBatOrCmd(FileName toolFileName)
      {
      // The candidates are tried in this order in the folder of the given name, and the first one
      // that exists wins. toolFileName is changed in place, so on FAIL it is left pointing at the
      // last candidate.
      toolFileName.MakeNewFilename(toolFileName, "Asm.bat");
      if(toolFileName.IsExist == true) return PASSFAIL.PASS;

      toolFileName.MakeNewFilename(toolFileName, "Asm.cmd");
      if(toolFileName.IsExist == true) return PASSFAIL.PASS;

      toolFileName.MakeNewFilename(toolFileName, "MC33816ASM.bat");
      if(toolFileName.IsExist == true) return PASSFAIL.PASS;

      return PASSFAIL.FAIL;
      }
    }
  }  // DevTool namespace

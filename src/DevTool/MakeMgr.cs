/*
 * Keeps an in-memory record, per build target and created file, of the created file's write time
 * and the write times of every file it depends on, and uses those records to decide whether a
 * build step can be skipped. The dependency lists come from running a preprocessor that sits
 * beside the application in dependency-only mode and reading one path per line from its output.
 * After a build step the caller passes the list to SavePreprocessList, which stamps every file
 * with its current time; later, IsCreatedUpToDate1 asks each stored BufferedPreprocess whether
 * those stamps still hold. SaveMakeTimes and Restore carry the records through the project XML,
 * and Restore drops any record whose files changed while the project was closed. A missing record
 * always answers "not up to date".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;

namespace DevTool {
  /// <summary>
  /// Every member is static and works on the one shared list below, so records saved, removed or
  /// restored for different targets all live in the same collection.
  /// </summary>
  internal class MakeMgr {

    // The actual list of prior preprocess jobs.
    private static List<BufferedPreprocess> _bufferedProcesses = new List<BufferedPreprocess>();

    /// <summary>
    /// Clear the whole saved data for the 'make needed or not' analysis
    /// </summary>
    public static void RemoveAllPreprocesses() {
      // After this, every up-to-date query answers false until new records are saved, so every
      // file is treated as stale.
      _bufferedProcesses.Clear();
    }

    /// <summary>
    /// Clear the saved data for the 'make needed or not' analysis for a particular target
    /// </summary>
    public static void RemoveTargetPreprocesses(string delTargetStr) {
      // Matches are gathered first and removed in a second pass, because removing from a List
      // while a foreach walks it throws InvalidOperationException.
      List<BufferedPreprocess> delList = new List<BufferedPreprocess>();
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (AshUtil.StrEqualsCaseIgnore(proc.TargetStr, delTargetStr)) {
          delList.Add(proc);
        }
      }
      foreach (BufferedPreprocess p in delList) {
        _bufferedProcesses.Remove(p);
      }
    }

    /// <summary>
    /// Builds one combined, duplicate-free dependency list for all code nodes in the target's build
    /// folder. Returns FAIL at once for a target that is not an internal build. It also stops at
    /// the first file whose dependency run fails, and the out list then holds only what was
    /// gathered before that file.
    /// </summary>
    public static PASSFAIL GetInternalMc33816LinkDependentFileList(TargetRootTreeNode targetNode, out List<FileName> dependentFileList) {
      PASSFAIL passFail = PASSFAIL.PASS;
      dependentFileList = new List<FileName>();
      if (!targetNode.IsInternalBuild) {
        return (PASSFAIL.FAIL);
      }
      foreach (TreeNode tnode in targetNode._folderBuild.Nodes) {
        CodeOrRefFileTreeNode codeNode = tnode as CodeOrRefFileTreeNode;
        if (codeNode != null) {
          // If state machine, grab child node
          if (codeNode.BuildTool == BuildTool.SMC_SPD816) {
            // A state-machine node stands for the code generated from it, held as its single
            // child, and that child is what gets preprocessed; the child's list brings the
            // state-machine file back in through the parent check in
            // GetInternalCompileOrAssemblyDependentFileList.
            if (codeNode.Nodes.Count != 1) {
              Gasket.Bug("State machine node has no child");
              return (PASSFAIL.FAIL);
            }
            codeNode = codeNode.Nodes[0] as CodeOrRefFileTreeNode;
            if (codeNode == null) {
              Gasket.Bug("State machine child node is not code");
              return (PASSFAIL.FAIL);
            }
          }
          // Chase down the include file dependencies (this uses etec_cpp.exe)
          List<FileName> cppFileList;
          if (GetInternalCompileOrAssemblyDependentFileList(targetNode, codeNode, out cppFileList) != PASSFAIL.PASS) {
            passFail = PASSFAIL.FAIL;
            break;
          } else {
            // Add the individual includes (elimated duplicates)
            foreach (FileName fileName in cppFileList) {
              // The search uses IsSameName rather than List.Contains, so two spellings of one path
              // are kept only once.
              bool found = false;
              foreach (FileName f in dependentFileList) {
                // Compare names to slashes/drive case and such
                if (f.IsSameName(fileName)) {
                  found = true;
                  break;
                }
              }
              if (!found) {
                dependentFileList.Add(fileName);
              }
            }
          }
        }
      }
      return (passFail);
    }

    /// <summary>
    /// Gets the file dependency list (and fills this into the dependentFileList parameter.)
    /// This uses both direct list analyses and the etec_cpp utility to dig it out.
    /// </summary>
    public static PASSFAIL GetInternalCompileOrAssemblyDependentFileList(TargetRootTreeNode targetNode, CodeOrRefFileTreeNode codeNode, out List<FileName> dependentFileList) {
      PASSFAIL passFail = PASSFAIL.PASS;
      ProcessStartInfo psi;
      // Chase down the include file dependencies (this uses etec_cpp.exe)
      if (GetInternalCompileOrAssemblyIncludeFileList(targetNode, codeNode, out dependentFileList,
        false, out psi) != PASSFAIL.PASS) {
        passFail = PASSFAIL.FAIL;
      }
      // Adds two files the preprocessor cannot report: the project file, so that any project edit
      // marks the file stale, and, for generated code, the state-machine file it came from. Both
      // are appended even after a failed preprocessor run, so the caller gets a partial list
      // alongside FAIL.
      FileName ff1 = MainForm.ProjectFileName;
      dependentFileList.Add(ff1);
      // A code node whose parent is also a code node is only expected under a state machine; any
      // other such parent is reported and left out of the list.
      CodeOrRefFileTreeNode parentNode = codeNode.Parent as CodeOrRefFileTreeNode;
      if (parentNode != null) {
        if (parentNode.IsAnyStateMachine) {
          FileName stateMachineFile = new FileName(parentNode.GetFileName());
          dependentFileList.Add(stateMachineFile);
        } else {
          Gasket.Bug("Parent of code node a code node but not a state machine?");
        }
      }
      return (passFail);
    }

    /// <summary>
    /// Obtains the include related depedency list for a specific internal build file (can be either .c or .asm.) 
    /// A bunch of complex work for this is required due to the use of substitution strings for paths.
    /// </summary>
    public static PASSFAIL GetInternalCompileOrAssemblyIncludeFileList(TargetRootTreeNode targetNode,
    CodeOrRefFileTreeNode codeNode, out List<FileName> dependentFileList, bool justBuildPSI, out ProcessStartInfo psi) {

      // The out values are set before anything else, so every return path, including the early
      // failure, leaves an empty non-null list and a null start info.
      dependentFileList = new List<FileName>();
      psi = null;
      // Fetch the tool and be sure it is there
      FileName appPathName = new FileName(Application.ExecutablePath);
      // The preprocessor is looked for only in the running executable's directory; if it is
      // absent, the method reports this and returns FAIL with an empty list.
      appPathName.StripToDir();
      appPathName.MakeNewFilename(appPathName, "ETEC_cpp.exe");
      if (!appPathName.IsExist) {
        Gasket.Error("Unable to find the ETEC Preprocessor, ETEC_cpp.exe!"
            + Environment.NewLine + Environment.NewLine + "    " + appPathName.Read() + Environment.NewLine + Environment.NewLine
            + "(This is required to do a source code file dependency analyses)");
        return PASSFAIL.FAIL;
      }
      // Setup the source file
      FileInfo sourceFileInfo = new FileInfo(codeNode.GetFileName());
      // The source directory serves two purposes: it is the working directory for non-GNU tools,
      // and it is the base for the relative auto-code include path built below.
      DirectoryInfo sourceDirInfo = sourceFileInfo.Directory;
      // Setup the code call for execution
      ProcessStartInfo startInfo = new ProcessStartInfo(appPathName.Read());
      // if working with GNU, the source has to be dealt with as a full pathname. Also, the name needs to be relative to the
      // mpc33816_project.xml and not the .xel file (they are usually in different directories)
      //  THIS WORKED: C:\curr33816_work\TPTast\ETEC_cpp.exe "..\SourceCodeInSubdirOne\file1.c" -I="C:\ETEC\Tools\st\gnu-2.7.2-arm946-ansi\H1/cpu32" -depOnly >depInfo.txt
      //  THIS DIDN'T: C:\curr33816_work\TPTast\ETEC_cpp.exe "C:\curr33816_work\TPTast\SourceCodeInSubdirOne\file1.c" -I="C:\ETEC\Tools\st\gnu-2.7.2-arm946-ansi\H1/cpu32" -depOnly >depInfo.txt
      if (LookupBuildToolInfo.IsBuildGnuCpu32(codeNode.BuildTool)) {
        // The source path is made relative to the project file, and the working directory is set
        // to the project file's folder further down; these two must always change together.
        FileName cFileName = new FileName(sourceFileInfo.FullName);
        FileName relCFile = new FileName();
        relCFile.MakeRelativePath(ProjectFile.GetProjectFileName(), cFileName);
        ProjectFile.AddOneArgument(startInfo, relCFile.Read());
      } else {
        // Non-GNU tools get only the bare file name, which resolves because the working directory
        // is set to the source folder further down.
        ProjectFile.AddOneArgument(startInfo, sourceFileInfo.Name);
      }
      // Add the include path for the C root directory, which is relative to where MicroTec is installed
      // Only first parameter has the files (hacked in ETEC_cpp.exe to resolve a make problem)
      if (targetNode.NodeType == ProjectFile.NodeType.TargetETpu) {
        // Only TargetETpu targets get this include path, which is derived from the ETEC_CC tool
        // directory and the relative name Include.
        FileName etecTool = ProjectFile.GetToolDir(targetNode, BuildTool.ETEC_CC);
        etecTool.RemoveRelativePath(etecTool, new FileName("Include"));
        string incPathETpu = "-I=" + etecTool.Read();
        ProjectFile.AddOneArgument(startInfo, incPathETpu);
      }
      // Add the automatic source path (if any)
      if (codeNode.Parent != null) {
        // Generated state-machine code includes files from the target's auto-code directory, so
        // that directory is passed as an include path. A "." or blank setting means the current
        // directory, which is found by building a dummy file name there and stripping it back to
        // its directory.
        CodeOrRefFileTreeNode treeParentFileNode = codeNode.Parent as CodeOrRefFileTreeNode;
        if (treeParentFileNode != null && treeParentFileNode.IsAnyStateMachine) {
          FileName smAutoCodePath = new FileName(targetNode._smAutoCodePathName.LocalFileName);
          if (smAutoCodePath.Read() == "." || smAutoCodePath.Read() == "") {
            smAutoCodePath.MakeCwd("dummy", "txt");
            smAutoCodePath.StripToDir();
          } else {
            smAutoCodePath.MakeAbsolutePath();
            smAutoCodePath.AddTrailingSlash();
          }
          FileName sourceCodePath = new FileName(sourceDirInfo.FullName);
          sourceCodePath.AddTrailingSlash();
          if (!(sourceCodePath.IsSameName(smAutoCodePath))) // Skip if already the same dir
          {
            // MakeRelativePath turns the absolute auto-code directory into a path relative to the
            // source folder, which is the working directory here, and the trailing slash is
            // removed before the path is appended to -I=.
            smAutoCodePath.MakeRelativePath(sourceCodePath, smAutoCodePath);
            smAutoCodePath.RemoveTrailingSlash();
            ProjectFile.AddOneArgument(startInfo, "-I=" + smAutoCodePath.Read());
          }
        }
      }
      // Add the rest of the build parameters
      ProjectFile.GetCppArguments(startInfo, targetNode, codeNode, codeNode.BuildTool, 0);
      // Set up the properties fof the ETEC_cpp.exe instance
      ProjectFile.AddOneArgument(startInfo, "-depOnly");
      // Standard output is redirected because the dependency list is read from it. UseShellExecute
      // must be false for redirection to be allowed, and no console window opens for each file.
      startInfo.RedirectStandardOutput = true;
      startInfo.UseShellExecute = false;
      startInfo.CreateNoWindow = true;
      //  THIS WORKED: C:\curr33816_work\TPTast\ETEC_cpp.exe "..\SourceCodeInSubdirOne\file1.c" -I="C:\ETEC\Tools\st\gnu-2.7.2-arm946-ansi\H1/cpu32" -depOnly >depInfo.txt
      //  THIS DIDN'T WORK: C:\curr33816_work\TPTast\ETEC_cpp.exe "C:\curr33816_work\TPTast\SourceCodeInSubdirOne\file1.c" -I="C:\ETEC\Tools\st\gnu-2.7.2-arm946-ansi\H1/cpu32" -depOnly >depInfo.txt
      if (LookupBuildToolInfo.IsBuildGnuCpu32(codeNode.BuildTool)) {
        // The GNU source path was made relative to the project file, so the run happens in the
        // project file's folder; other tools run in the source folder to match the bare file name
        // passed earlier.
        FileInfo projectFileInfo = new FileInfo(ProjectFile.GetProjectFileName().Read());
        startInfo.WorkingDirectory = projectFileInfo.Directory.FullName;
      } else {
        startInfo.WorkingDirectory = sourceDirInfo.FullName;
      }
      // Just get PSI and quit?
      if (justBuildPSI) {
        // With justBuildPSI set, the fully configured start info is handed back without running
        // anything, and the out list stays empty.
        psi = startInfo;
        return PASSFAIL.PASS;
      }
      // Spawn the compiler run on the file
      Process curProcess = Process.Start(startInfo);
      StreamReader outputStream = curProcess.StandardOutput;
      // The whole output is read before WaitForExit. Waiting first could block forever once the
      // child fills the redirected pipe and waits for it to be drained.
      string allOutput = outputStream.ReadToEnd();
      curProcess.WaitForExit();
      // If result bad, display the debug info and get out
      if (curProcess.ExitCode != 0) {
        // A failed run prints the working directory, the arguments and everything the preprocessor
        // wrote, then returns FAIL with an empty include list.
        OutputWindow.OutputLines("****************************************************************");
        OutputWindow.OutputLines("Failure during make's file dependency call, etec_cpp.exe failed");
        OutputWindow.OutputLines("The code will be rebuilt on every simulation until this is fixed");
        OutputWindow.OutputLines("****************************************************************");
        OutputWindow.OutputLines("CPP working dir : " + startInfo.WorkingDirectory);
        OutputWindow.OutputLines("CPP arguments : " + startInfo.Arguments);
        OutputWindow.OutputLines(allOutput);
        outputStream.Close();
        return PASSFAIL.FAIL;
      }
      // Parse the include file list
      string[] lines = Regex.Split(allOutput.Trim(), "\r\n|\r|\n", RegexOptions.CultureInvariant);
      outputStream.Close();
      foreach (string str in new List<string>(lines)) {
        FileName f = new FileName(str);
        dependentFileList.Add(f);
      }
      return PASSFAIL.PASS;
    }

    /// <summary>
    /// Gets the file dependency list (and fills this into the dependentFileList parameter.)
    /// This runs the etec_cpp.exe utility to do the actual work.
    /// </summary>
    public static PASSFAIL GetTargetFileDependentFileList(TargetRootTreeNode targetNode,
    TargetFileTreeNode targetFileNode, out List<FileName> dependentFileList, bool justBuildPSI, out ProcessStartInfo psi) {

      psi = null;
      // Follows the same flow as the code-file include scan, but always runs in the file's own
      // folder with the bare file name. It adds script arguments only for the primary and startup
      // scripts and adds no project or state-machine file to the list.
      dependentFileList = new List<FileName>();
      // Fetch the tool and be sure it is there
      FileName appPathName = new FileName(Application.ExecutablePath);
      appPathName.StripToDir();
      appPathName.MakeNewFilename(appPathName, "ETEC_cpp.exe");
      if (!appPathName.IsExist) {
        Gasket.Error("Unable to find the ETEC Preprocessor, ETEC_cpp.exe!"
            + Environment.NewLine + Environment.NewLine + "    " + appPathName.Read() + Environment.NewLine + Environment.NewLine
            + "(This is required to do a target file dependency analyses)");
        return PASSFAIL.FAIL;
      }
      // Setup the source file
      FileInfo sourceFileInfo = new FileInfo(targetFileNode.GetFileName());
      DirectoryInfo sourceDirInfo = sourceFileInfo.Directory;
      // Setup the code call for execution
      ProcessStartInfo startInfo = new ProcessStartInfo(appPathName.Read());
      ProjectFile.AddOneArgument(startInfo, sourceFileInfo.Name);
      // Only the .tms file and the .tmt file need a special preprocess (for #pragmas)
      if (targetFileNode.IsThePrimaryScript || targetFileNode.IsTheStartupScript) {
        ProjectFile.GetScriptArguments(startInfo, targetNode, targetFileNode);
      }
      ProjectFile.AddOneArgument(startInfo, "-depOnly");
      ProjectFile.AddOneArgument(startInfo, "-verb=0"); // Ensure FInder doesn't verbosely echo the preprocessed source
      startInfo.RedirectStandardOutput = true;
      startInfo.UseShellExecute = false;
      startInfo.CreateNoWindow = true;
      startInfo.WorkingDirectory = sourceDirInfo.FullName;
      // Just get PSI and quit?
      if (justBuildPSI) {
        psi = startInfo;
        return PASSFAIL.PASS;
      }
      // Spawn the compiler run on the file
      Process curProcess = Process.Start(startInfo);
      StreamReader outputStream = curProcess.StandardOutput;
      string allOutput = outputStream.ReadToEnd();
      curProcess.WaitForExit();
      // If result bad, display the debug info and get out
      if (curProcess.ExitCode != 0) {
        // A non-zero exit returns FAIL with an empty list and prints nothing, unlike the code-file
        // scan.
        outputStream.Close();
        return PASSFAIL.FAIL;
      }
      // Parse the dependency file list
      string[] lines = Regex.Split(allOutput.Trim(), "\r\n|\r|\n", RegexOptions.CultureInvariant);
      outputStream.Close();
      foreach (string str in new List<string>(lines)) {
        FileName f = new FileName(str);
        dependentFileList.Add(f);
      }
      return PASSFAIL.PASS;
    }



    /// <summary>
    /// Did this task a previous time and the created file is still up to date..
    /// if not, clear bad data then test whether created file is up to date
    /// (just date comparisons).
    /// </summary>
    public static bool IsCreatedUpToDate1(string stageName, string targetStr, FileName createdFileName) {
      // Returns true on the first stored record for this target and created file that passes
      // IsUpToDate. With no matching record the answer is false, so a file never recorded is
      // always treated as stale, and each failing record prints its own reason prefixed by
      // stageName.
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (proc.IsTargetAndFileMatch(targetStr, createdFileName) && proc.IsUpToDate(stageName)) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Determine if created file is up to date (just date comparisons).
    /// Note: The fileList parameter is typically from a recent preprocessing stage.
    /// </summary>
    public static bool IsCreatedUpToDate2(string stageName, FileName fileName, List<FileName> fileList) {
      // Works only from fresh disk reads, not from stored records. The created file must exist,
      // and every listed file must exist and be strictly older than it. Equal times count as
      // stale: a dependency and a created file both stamped 10:00:00.000 force a rebuild. The
      // first failing file stops the scan and its reason is printed.
      FileAndTime createdFileAndTime = new FileAndTime(fileName.Read());
      if (!createdFileAndTime.Valid) {
        OutputWindow.OutputLines(stageName + " due to missing file '" + fileName.Read()+"'");
        return false;
      }
      foreach (FileName otherFileName in fileList) {
        FileAndTime otherFileTime = new FileAndTime(otherFileName.Read());
        if (!otherFileTime.Valid) {
          OutputWindow.OutputLines(stageName + " due to missing file '" + otherFileName.Read() + "'");
          return false;
        }
        if (otherFileTime.DateAndTime >= createdFileAndTime.DateAndTime) {
          string str1 = ProjectFile.MakeProjectRelative(otherFileTime.GetFileName);
          string str2 = ProjectFile.MakeProjectRelative(createdFileAndTime.GetFileName);
          OutputWindow.OutputLines(stageName + " due to file '" + str1 + "' newer than '" + str2 + "'");
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// This is the major debug tool for the file duplication process.  When a particular file dependency goes off the rails,
    /// this method can be used to a) catch its date stamp change and b) find the root cause of the problem.
    /// To use it just look in the output window for the message and then call this routine.  I didn't want to check it for every
    /// file dependency because this could really slow the build process down.  There is no need to fix this error once it has been
    /// ruled out as the source of the dependency problem (that is why the messages come out as warnings, so they are easily
    /// ignored.)
    /// </summary>
    /// <param name="targetNameStr"></param>
    /// <param name="depList"></param>
    public static void GetCompleteDependencyList(string targetNameStr, out List<FileAndTime> depList) {
      // Merges the dependency lists of every record for the named target, or of all targets when
      // targetNameStr is null, keeping one entry per path as judged by IsSameName. Records for
      // targets that are disabled or not internal builds are skipped, and the project file is left
      // out.
      depList = new List<FileAndTime>();
      // Make a complete list of all the dependency files
      foreach (BufferedPreprocess bufferedProc in _bufferedProcesses) {
        string curTargetStr = bufferedProc.TargetStr;
        // Include only the specified target, if requested (or all)
        if (targetNameStr==null || AshUtil.StrEqualsCaseSensitive(targetNameStr, curTargetStr)) {
          // A target string that no longer names a target leaves both flags at their defaults, so
          // records for it are still merged.
          TargetRootTreeNode target = ProjectFile.FindTargetStructure(curTargetStr);
          bool isTargetEnabled = true;
          bool isTargetInternal = false;
          if (target != null) {
            if (!target.IsInternalBuild) {
              isTargetInternal = true;        // Target not supported here
            }
            isTargetEnabled = target.IsBuildEnabled;
          }
          // Avoid processing disabled and unbuildable targets
          if (!isTargetEnabled || isTargetInternal) {
            continue;
          }
          List<FileAndTime> curDepList = bufferedProc.DependentFileAndTimes;
          if (curDepList != null) {
            foreach (FileAndTime dep in curDepList) {
              // Don't add the project XML file, that isn't 'made'
              if (LookupFileInfo.IsProjectFile(ProjectFile.GetFileType(dep.GetFileName))) {
                continue;
              }
              // The first recorded time for a path is kept; a later record that names the same
              // path with a different time is reported rather than merged.
              FileAndTime found = depList.Find(chk => dep.GetFileName.IsSameName(chk.GetFileName));
              if (found!=null) {
                if (found.DateAndTime != dep.DateAndTime) {
                  Gasket.Bug("File time mismatch in dependency list: " + dep.GetFileName.Name);
                }
              }
              else {
                depList.Add(dep);
              }
            }
          }
        }
      }

      // Look for duplicate file names with different dates and record all instances
      string mismatch = "";
      // Sorting case-insensitively by path puts equal names next to each other, so a single pass
      // comparing each entry with the one before it finds same-named files whose times differ and
      // lists the later entry of each such pair.
      depList.Sort(delegate(FileAndTime n1, FileAndTime n2) {
        return String.Compare(n1.GetFileName.Read(), n2.GetFileName.Read(), true);
      });
      FileAndTime matchFileTime = null;
      foreach (FileAndTime thisFileTime in depList) {
        if (matchFileTime!=null && thisFileTime.GetFileName.IsSameName(matchFileTime.GetFileName)) {
          if (thisFileTime.DateAndTime != matchFileTime.DateAndTime) {
            mismatch += "     " + thisFileTime.GetFileName.Name + Environment.NewLine;
          }
        }
        matchFileTime = thisFileTime;
      }
      // All mismatches are gathered into one Gasket.Bug message instead of one message per file.
      if (AshUtil.IsValidStr(mismatch)) {
        Gasket.Bug(
          Environment.NewLine
          + "Build Dependency List Mismatch:" + Environment.NewLine
          + "  (Names match but file times mismatch)" + Environment.NewLine + Environment.NewLine
          + mismatch
        );
      }
    }
    
    /// <summary>
    /// Is the given file a dependent file anywhere in the entire build?
    /// </summary>
    public static bool IsFileADependency(FileName fileName) {
      // Searches the dependency lists of every record in every target and answers true on the
      // first IsSameName match.
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        List<FileAndTime> depList = proc.DependentFileAndTimes;
        if (depList != null) {
          if (depList.Find(chk => fileName.IsSameName(chk.GetFileName)) != null) {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Is the given file a dependent file for at least one node under the given target?
    /// </summary>
    public static bool IsFileATargetDependency(string targetName, FileName fileName) {
      // A null file name answers false before any search, and a null targetName widens the search
      // to every target.
      if (fileName==null) {
        return false;
      }
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (targetName==null || AshUtil.StrEqualsCaseSensitive(targetName, proc.TargetStr)) {
          List<FileAndTime> depList = proc.DependentFileAndTimes;
          if (depList != null) {
            if (depList.Find(chk => fileName.IsSameName(chk.GetFileName)) != null) {
              return true;
            }
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Is the given file a created (made) file for the given target (or any target when none is given)?
    /// </summary>
    public static bool IsFileMakeNode(string targetName, FileName fileName) {
      // Compares against each record's created file, not its dependencies; a null targetName
      // matches records of every target.
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (targetName == null || AshUtil.StrEqualsCaseSensitive(targetName, proc.TargetStr)) {
          if (fileName.IsSameName(proc.GetFileAndTime.GetFileName)) {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Is the given file a dependent file for one specific node (created file name).
    /// </summary>
    public static bool IsFileDependencyOfNode(string targetStr, ProjectTreeNode fileNode, FileName dependentFileName) {
      string rawFileName = fileNode.GetFileName();
      if (rawFileName == null) {
        return false;
      }
      // Records are keyed by created file, so a code node's source name is first mapped to its
      // output through MakeCreatedFileName, while other nodes are looked up under their own name;
      // a node with no file name answers false.
      FileName rawFileToMake = new FileName(rawFileName);
      CodeOrRefFileTreeNode codeNode = fileNode as CodeOrRefFileTreeNode;
      if (codeNode != null) {
        rawFileToMake = MakeMgr.MakeCreatedFileName(rawFileToMake, codeNode);
      }
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (proc.IsTargetAndFileMatch(targetStr, rawFileToMake)) {
          foreach (FileAndTime checkFileAndTime in proc.DependentFileAndTimes) {
            if (dependentFileName.IsSameName(checkFileAndTime.GetFileName)) {
              return true;
            }
          }
        }
      }
      return false;           // Turns out it is not a dependency
    }

    /// <summary>
    /// Remove any preprocess (this is used to force a rebuild on a dependent task.)
    /// This does *ALL* targets (in the same environment)
    /// </summary>
    public static bool RemoveAnyPreprocess(string targetStr, ProjectTreeNode fileNode) {
      // Dropping the record makes the next IsCreatedUpToDate1 check for that file answer false,
      // which forces a rebuild. The node name goes through the same source-to-created mapping as
      // IsFileDependencyOfNode, and only records whose target and created file both match are
      // removed.
      string rawFileName = fileNode.GetFileName();
      if (rawFileName == null) {
        return false;
      }
      FileName rawFileToMake = new FileName(rawFileName);
      CodeOrRefFileTreeNode codeNode = fileNode as CodeOrRefFileTreeNode;
      if (codeNode != null) {
        rawFileToMake = MakeMgr.MakeCreatedFileName(rawFileToMake, codeNode);
      }
      List<BufferedPreprocess> delList = new List<BufferedPreprocess>();
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (proc.IsTargetAndFileMatch(targetStr, rawFileToMake)) {
          delList.Add(proc);
        }
      }
      foreach (BufferedPreprocess p in delList) {
        _bufferedProcesses.Remove(p);
      }
      // The return value tells the caller whether any record existed to drop.
      if (delList.Count>0) {
        return true;          // Found real preprocesses and deleted them
      }
      return false;
    }

    /// <summary>
    /// Remove any preprocess (this is used to force a rebuild on a dependent task.)
    /// </summary>
    public static bool RemoveAnyPreprocess(string targetStr, FileName createdFileName) {
      // Works like the node overload but takes the created file name directly. SavePreprocessList
      // uses it to clear the old record before adding a new one.
      List<BufferedPreprocess> delList = new List<BufferedPreprocess>();
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        if (proc.IsTargetAndFileMatch(targetStr, createdFileName)) {
          delList.Add(proc);
        }
      }
      foreach (BufferedPreprocess p in delList) {
        _bufferedProcesses.Remove(p);
      }
      if (delList.Count > 0) {
        return true;          // Found real preprocesses and deleted them
      }
      return false;
    }

    /// <summary>
    /// Save a preprocess list for future 'Make' analysis.
    /// </summary>
    public static void SavePreprocessList(string targetStr, FileName createdFileName, List<FileName> dependentFileList) {
      // Clearing first keeps at most one record per target and created file, so a save replaces
      // rather than accumulates. The new record is added only when the created file and every
      // dependency exist; otherwise the old one is already gone and nothing replaces it, so the
      // file counts as stale at its next check. All times are read from disk at the moment of this
      // call.
      RemoveAnyPreprocess(targetStr, createdFileName);
      bool anyFailures = false;
      FileAndTime createdFileTime = new FileAndTime(createdFileName.Read());          // Should always work
      if (!createdFileTime.Valid) {
        anyFailures = true;
        OutputWindow.OutputLines("Problem with saving preprocess information for file '" + createdFileName.Read() + "'");
      }
      List<FileAndTime> dependentFileTimeList = new List<FileAndTime>();
      foreach (FileName dependentFileName in dependentFileList) {
        FileAndTime dependentFileTime = new FileAndTime(dependentFileName.Read());     // Should always work
        if (dependentFileTime.Valid) {
          dependentFileTimeList.Add(dependentFileTime);
        }
        else {
          anyFailures = true;
          OutputWindow.OutputLines("Problem with saving preprocess information for file '" + createdFileName.Read() + "'");
        }
      }
      if (!anyFailures) {
        BufferedPreprocess bufProc = new BufferedPreprocess(targetStr, createdFileTime, dependentFileTimeList);
        _bufferedProcesses.Add(bufProc);
      }
    }

    /// <summary>
    /// Always reports the source file as dirty and returns an empty dependency list.
    /// </summary>
    public static bool IsInternalSourceFileDirty(CodeOrRefFileTreeNode codeNode, out List<FileName> dependentFileList) {
      dependentFileList = new List<FileName>();
      return true;
    }

    /// <summary>
    /// Saves the dependency analyses list out to the project file (with the version number.) This allows us to skip the build
    /// step on code files when the environment source code hasn't changed. The file dependency list kept in the project file
    /// is a superset of all the other code files that have to get built for source code activity. That makes it a little
    /// easier to save in the file (less scanning required.)
    /// </summary>
    /// <param name="writer"></param>
    public static void SaveMakeTimes(XmlTextWriter writer) {
      // Each record writes one make_node element with dependent_file children, in list order; each
      // call to Restore reads one such element back.
      foreach (BufferedPreprocess proc in _bufferedProcesses) {
        proc.Save(writer);
      }
    }

    /// <summary>
    /// Restores the dependency analyses list from the project file (and requires a verion number that matches, at least.) This
    /// allows us to skip the build step on code files when the environment source code hasn't changed.
    /// </summary>
    public static void Restore(XmlReader reader) {
      // Pick up the destination (make for comparison reasons only)
      string targetStr = reader.GetAttribute("target");
      // Pick up the file name and write time out for testing file versions
      FileName projectFile = ProjectFile.RemoveProjectRelative(reader.GetAttribute("file"));
      // Times were written with DateTime.ToBinary, which keeps the UTC kind, so FromBinary gives
      // back a value equal to a fresh LastWriteTimeUtc when the file is unchanged. A missing time
      // attribute converts to zero and never matches a real file, while a non-numeric one throws
      // here, outside the try below.
      DateTime fileDateStamp = DateTime.FromBinary(Convert.ToInt64(reader.GetAttribute("time")));
      bool allFilesOk = true;
      FileAndTime createdFileTime = new FileAndTime(projectFile.Read());          // Should always work
      // A missing or rewritten created file marks the record stale. Reading continues anyway, so
      // the reader still ends past this element.
      if (!createdFileTime.Valid || createdFileTime.DateAndTime != fileDateStamp) {
        allFilesOk = false;
      }
      List<FileAndTime> dependentFileTimeList = new List<FileAndTime>();
      // Read all the internal files and their time stamps
      reader.MoveToContent();
      // An empty make_node has no children; it is stepped over and no record is kept, so that file
      // will be rebuilt.
      if (reader.IsEmptyElement) {
        reader.Read();
        return;                         // Not sure if this can happen or not, but this is the idea
      }
      // Read steps into the children, and Skip moves past each child element and its subtree.
      // IsStartElement first skips whitespace, so the first non-element node met is the closing
      // make_node tag, which Read consumes before the loop ends, leaving the reader on the next
      // sibling.
      reader.Read();
      while (!reader.EOF) {
        if (reader.IsStartElement()) {
          try {
            // Only dependent_file children count; any other child element is skipped without
            // affecting the result.
            if (reader.Name == "dependent_file") {
              FileName depProjectFile = ProjectFile.RemoveProjectRelative(reader.GetAttribute("file"));
              DateTime depFileDateStamp = DateTime.FromBinary(Convert.ToInt64(reader.GetAttribute("time")));
              FileAndTime dependentFileTime = new FileAndTime(depProjectFile.Read());     // Should always work
              // A dependency that is missing or rewritten since the save invalidates the whole
              // record. A dependency already deleted before the save was never written, so it
              // cannot invalidate the record.
              if (dependentFileTime.Valid && dependentFileTime.DateAndTime == depFileDateStamp) {
                dependentFileTimeList.Add(dependentFileTime);
              }
              else {
                allFilesOk = false;
              }
            }
          }
          catch {
            // Any exception while reading one child drops the record and gives a warning, and
            // reading then continues with the next child.
            allFilesOk = false;           // Unexpected problem
            Gasket.Warning("Problems encountered reading 'Make' informaton from environment file");
          }
          reader.Skip();
        }
        else {
          reader.Read();
          break;
        }
      }
      // Keep the entry only if every file is the right version
      if (allFilesOk) {
        // The stored times are the ones just read from disk, which equal the saved ones, so the
        // restored record behaves exactly like a freshly saved one.
        BufferedPreprocess bufProc = new BufferedPreprocess(targetStr, createdFileTime, dependentFileTimeList);
        _bufferedProcesses.Add(bufProc);
      }
    }

    /// <summary>
    /// Gets the long pathname for the expected results (created) file for the given source or ref file TreeNode
    /// For instance, this might return adc.o for the "file name" being fed into the Finder (source) utility.
    /// The actual results may be just the class of things (.o) produced by the utility, such as five .eao files,
    /// which are all saved with their true paths and file names.
    /// </summary>
    public static FileName MakeCreatedFileName(FileName srcFile, CodeOrRefFileTreeNode codeNode) {
      // Maps a source node to the file its build tool writes, which is the key records are stored
      // under. State machines map into the auto-code directory with "_auto" added through
      // AddToName, and extension h for SMC_ETPU or def for SMC_SPD816. ETEC and GNU sources map
      // into the object directory; for example, adc under ETEC_CC gives adc.eao. Both assembler
      // kinds share the link file's name, an unknown tool returns an empty FileName, and with no
      // target the source name is returned.
      TargetRootTreeNode target = codeNode.GetTargetRootNodeFromParentage();
      if (target == null) {                   // Should never happen, odd case we're testing for
        return srcFile;
      }
      FileName smAutoInclude = new FileName(target._smAutoCodePathName.LocalFileName);
      smAutoInclude.AddTrailingSlash();
      FileName buildOutputPath = new FileName(target._objectPathName.LocalFileName);
      buildOutputPath.AddTrailingSlash();
      FileName createdFile = new FileName();
      if (codeNode.BuildTool == BuildTool.SMC_ETPU) {
        createdFile.Open(smAutoInclude.Read());
        createdFile.MakeNewFilename(createdFile, srcFile.RawName);
        createdFile.MakeNewExtension(createdFile, "h");
        createdFile.AddToName(createdFile, "_auto");
      }
      else if (codeNode.BuildTool == BuildTool.SMC_SPD816) {
        createdFile.Open(smAutoInclude.Read());
        createdFile.MakeNewFilename(createdFile, srcFile.RawName);
        createdFile.MakeNewExtension(createdFile, "def");
        createdFile.AddToName(createdFile, "_auto");
      }
      else if (codeNode.BuildTool == BuildTool.ASM816) {
        createdFile.Open(target._linkTreeNode.GetFileName());
      }
      else if (codeNode.BuildTool == BuildTool.ASM_GTM) {
        createdFile.Open(target._linkTreeNode.GetFileName());
      }
      else if (codeNode.BuildTool == BuildTool.ETEC_CC || codeNode.BuildTool == BuildTool.ETEC_ASM) {
        createdFile.Open(buildOutputPath.Read());
        createdFile.MakeNewFilename(createdFile, srcFile.RawName);
        createdFile.MakeNewExtension(createdFile, "eao");
      }
      else if (codeNode.BuildTool == BuildTool.GNU_AS_CPU32 || codeNode.BuildTool == BuildTool.GNU_CC_CPU32) {
        createdFile.Open(buildOutputPath.Read());
        createdFile.MakeNewFilename(createdFile, srcFile.RawName);
        createdFile.MakeNewExtension(createdFile, "o");
      }
      else {
        Gasket.Bug("Bad build tool passed to MakeCreatedFileName()");
      }
      return (createdFile);             // Name may not exist of course
    }

  }

  /// <summary>
  /// A file with its time stamp.
  /// </summary>
  class FileAndTime {
    // The file name and its time stamp
    private FileName _fileName;
    /// <summary>
    /// DateTime.MaxValue means no time is known. It remains when the constructor's file does not
    /// exist, and both Valid and IsUpToDate test for it.
    /// </summary>
    private DateTime _fileTime = DateTime.MaxValue;

    // Query the time in the object
    public DateTime DateAndTime {
      get { return (_fileTime); }
    }

    // Query the file name in the object
    public FileName GetFileName {
      // Builds a new FileName from the stored text on each call, so callers that edit the result
      // with calls such as MakeRelativePath or StripToDir leave the stored name unchanged.
      get { return (new FileName(_fileName.Read())); }
    }

    // Test to see if the constructor worked
    public bool Valid {
      get { return (_fileTime != DateTime.MaxValue); }
    }

    // Constructors write both fine
    public FileAndTime(string fileNameString) {
      // Times are taken in UTC, so comparisons do not shift with time-zone or daylight-saving
      // changes.
      _fileName = new FileName(fileNameString);
      if (_fileName.IsExist) {
        FileInfo fInfo = new FileInfo(fileNameString);
        _fileTime = fInfo.LastWriteTimeUtc;
      }
    }

    /// <summary>
    /// Fetches the file information from the disk for the stored pathname of the file object.
    /// </summary>
    public void Refresh() {
      // A file that has since gone missing keeps its old time rather than going back to MaxValue.
      if (_fileName.IsExist) {
        FileInfo fInfo = new FileInfo(_fileName.Read());
        _fileTime = fInfo.LastWriteTimeUtc;
      }
    }
    /// <summary>
    /// Sets the date object with the given timestamp
    /// </summary>
    public void SetInfo(DateTime ts) {
      // Passing DateTime.MaxValue here makes the object invalid again.
      _fileTime = ts;
    }
    /// <summary>
    /// Keeps the given FileName object itself and the given time, without reading the disk.
    /// </summary>
    public FileAndTime(FileName fileName, DateTime timeStamp) {
      _fileName = fileName;
      _fileTime = timeStamp;
    }

    public void UpdateTimestamp(DateTime timestamp) {
      _fileTime = timestamp;
    }

    /// <summary>
    /// Checks to see if this file still has its original timestamp. If not, then it must have changed.
    /// </summary>
    public bool IsUpToDate() {
      // True only when the stored time is valid and equals the file's current UTC write time
      // exactly. Any difference, earlier or later, counts as changed, and so do a missing file or
      // an exception while reading.
      if (_fileTime != DateTime.MaxValue && _fileName.IsExist) {
        try {
          FileInfo fInfo = new FileInfo(_fileName.Read());
          if (_fileTime == fInfo.LastWriteTimeUtc) {
            return (true);
          }
        }
        catch {
          return false;
        }
      }
      return false;
    }

    public override string ToString() {
      // Debug text: the time to the millisecond, the file's Name, then the full stored name in
      // brackets.
      return (_fileTime.ToString("HH:mm:ss.fff") + "   " + GetFileName.Name + "     [" + _fileName.ToString() + "]");
    }

  }

  /// <summary>
  /// This is a single instance object that contains the target name, created file name and its date stamp
  /// and the list of dependent file names and date stamps. If any of these files change, this is an invalid
  /// date image in the buffer.
  /// </summary>
  class BufferedPreprocess {
    // The target this is associated with
    private readonly string _targetStr;
    // The built file name and time stamp
    private FileAndTime _createdFileAndTime;
    // The dependent files and their time stamps
    private readonly List<FileAndTime> _dependentFilesAndTimes = new List<FileAndTime>();

    // Public read-only properties
    public string TargetStr {
      get { return (_targetStr); }
    }
    public FileAndTime GetFileAndTime {
      get { return (_createdFileAndTime); }
    }
    /// <summary>
    /// Returns the live list, not a copy, so a caller that edits it changes the record.
    /// </summary>
    public List<FileAndTime> DependentFileAndTimes {
      get { return (_dependentFilesAndTimes); }
    }

    // Constructor (loaded from saved XML file where it's been tested to be up to date...
    public BufferedPreprocess(string targetStr, FileAndTime createdFileAndTime, List<FileAndTime> dependentFileAndTimeList) {
      _targetStr = targetStr;
      _createdFileAndTime = createdFileAndTime;
      // The caller's list becomes the record's list by reference and replaces the empty list from
      // the field initializer.
      _dependentFilesAndTimes = dependentFileAndTimeList;
    }

    /// <summary>
    /// Used for debugging only
    /// </summary>
    public override string ToString() {
      string str = _targetStr + ",   " + _createdFileAndTime.GetFileName.Name + ",   " + _createdFileAndTime.DateAndTime.ToString("HH:mm.ss.fff");
      string depNames = "";
      foreach (FileAndTime fileTime in _dependentFilesAndTimes) {
        // The first dependency opens the bracket and later ones are joined with commas, giving
        // text such as " [adc.c,a.h]" after the created file's time.
        depNames = AshUtil.IsValidStr(depNames) ? depNames + "," : " [";
        depNames += fileTime.GetFileName.Name;
      }
      depNames = AshUtil.IsValidStr(depNames) ? (depNames + "]") : "";
      str += depNames;
      return (str);
    }

    /// <summary>
    /// Test if the target and the created file name match.
    /// </summary>
    public bool IsTargetAndFileMatch(string targetStr, FileName createdFileName) {
      // The target is matched with AshUtil.StrEqualsCaseIgnore and the file with IsSameName, so
      // the created file need not be spelled exactly as it was when saved.
      if (AshUtil.StrEqualsCaseIgnore(_targetStr,targetStr) && _createdFileAndTime.GetFileName.IsSameName(createdFileName)) {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Turned the preprocess into a new XML file, where everything has passed a time stamp check and is 'current'.
    /// </summary>
    /// <param name="writer"></param>
    public void Save(XmlWriter writer) {
      // Write the target ID and the dependent file name out
      string fileName = ProjectFile.MakeProjectRelative(_createdFileAndTime.GetFileName);
      // Paths go through MakeProjectRelative here and back through RemoveProjectRelative in
      // Restore, and times are written as the 64-bit ToBinary value that Restore reads back with
      // FromBinary.
      long fileTime = _createdFileAndTime.DateAndTime.ToBinary();
      writer.WriteStartElement("make_node");
      writer.WriteAttributeString("target", _targetStr);
      writer.WriteAttributeString("file", fileName);
      writer.WriteAttributeString("time", fileTime.ToString());
      // Write all the internal dependent files and their time stamps
      foreach (FileAndTime fileInfo in _dependentFilesAndTimes) {
        // Dependencies missing at save time are left out of the element, so the restored record no
        // longer depends on them.
        FileName aFile = fileInfo.GetFileName;
        if (aFile.IsExist) {        // Will assume it isn't current and write everything no matter what
          string depFileName = ProjectFile.MakeProjectRelative(aFile);
          long depFileTime = fileInfo.DateAndTime.ToBinary();
          writer.WriteStartElement("dependent_file");
          writer.WriteAttributeString("file", depFileName);
          writer.WriteAttributeString("time", depFileTime.ToString());
          writer.WriteEndElement();
        }
      }
      writer.WriteEndElement();
    }

    /// <summary>
    /// Is the created file in the preprocess buffer up to date compared to its internal dependent files?
    /// </summary>
    public bool IsUpToDate(string stageName) {
      // Runs four checks, and each prints its reason with stageName and returns false on failure.
      // The created file must exist and still carry its recorded time, every dependency's recorded
      // time must be strictly earlier than it, and every dependency must still carry its recorded
      // time on disk. For example, a created file and a header both stamped 10:00:05 fail the
      // third check.
      FileInfo createdFileInfo = new FileInfo(_createdFileAndTime.GetFileName.Read());
      if (!createdFileInfo.Exists) {        // Test for existance (if not, exception thrown)
        string str1 = ProjectFile.MakeProjectRelative(_createdFileAndTime.GetFileName);
        OutputWindow.OutputLines(stageName + " because file  '" + str1 + "'  does not exist");
        return false;
      }
      DateTime createdFileAndTime = createdFileInfo.LastWriteTimeUtc;
      if (createdFileAndTime != _createdFileAndTime.DateAndTime) {
        string str1 = ProjectFile.MakeProjectRelative(_createdFileAndTime.GetFileName);
        OutputWindow.OutputLines(stageName + " because file  '" + str1 + "'  has changed");
        return false;
      }
      foreach (FileAndTime depFileAndTime in _dependentFilesAndTimes) {
        if (depFileAndTime.DateAndTime >= createdFileAndTime) {
          string str1 = ProjectFile.MakeProjectRelative(_createdFileAndTime.GetFileName);
          string str2 = ProjectFile.MakeProjectRelative(depFileAndTime.GetFileName);
          OutputWindow.OutputLines(stageName + " because file  '" + str1 + "'  is older than  '" + str2 + "'");
          return false;
        }
        if (!depFileAndTime.IsUpToDate()) {     // Catches .tms files that have changed?
          string str2 = ProjectFile.MakeProjectRelative(depFileAndTime.GetFileName);
          OutputWindow.OutputLines(stageName + " because file  '" + str2 + "'  has changed");
          return false;
        }
      }
      return true;
    }

  }

}

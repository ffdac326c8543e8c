/*
 * Drives the main window's file-open and help actions. OpenDialog builds an OpenFileDialog whose
 * filter depends on the requested file type and the target. After the user picks a file, it
 * reconciles the requested type with the type detected from that file, registers the file with a
 * target or the reference folder, and opens it in a tab when the per-type table allows.
 * BuildDialogTable must run before OpenDialog, because OpenDialog indexes that table by the
 * integer value of the file type. The remaining methods show the file and line at the program
 * counter, step through script help topics to record tested commands, and start an external PDF
 * viewer on the manual chosen from the project's target types and the clicked menu item.
 */
namespace DevTool
{
    #region Inclusions

    using System;
    using System.IO;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.Management;
    using System.Collections.Generic;


    #endregion


    public partial class MainForm : Form
    {
        #region Support Functions

        /// <summary>
        /// Always returns the chosen file, or the FileName from the parameterless constructor when
        /// the dialog is cancelled. Registration, tab popping and the remembered directory happen
        /// only after a file is picked. fileType may be replaced along the way by the type detected
        /// from the chosen file, so later steps act on that type rather than the requested one.
        /// </summary>
        public static FileName OpenDialog(string targetName, UniversalFileType fileType, EnableWarning enableWarning, IsPromptIfRefFolder isPromptIfRefFolder)
        {
            FileName fileName = new FileName();

            // The console batch warning comes before the dialog opens, so the user sees it even if
            // they then cancel.
            if ((fileType == UniversalFileType.ConsoleBat) && (enableWarning == EnableWarning.Yes))
            {
                Gasket.Warning("When using a 'Console .Bat' file as part as part of an 'External Build' the 'Internal Build' is disabled." + " " +
                    "It is your responsibility to make sure that the 'Executable Image' file used in this project matches the 'Executable Image' file created by the console '.Bat' file.");
            }

            // File types that are not target children are opened without a target. Clearing the
            // name makes GetTargetTypeFromName work from an empty name and makes
            // AppendMultiTargetTitle return the title unchanged.
            if (!LookupFileInfo.IsTargetChild(fileType))
            {
                targetName = "";
            }

            GasketTargetType targetType = ProjectFile.GetTargetTypeFromName(targetName);
            
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The starting folder is the one BestDirectory remembered for this file type;
            // SetFromFile below updates it after a file is chosen.
            openFileDialog.InitialDirectory = BestDirectory.Get(fileType);
            openFileDialog.Title = "Open " + LookupFileInfo.Description(fileType) + " File";

            // Exactly one filter builder runs. Each builder may also set FilterIndex,
            // CheckFileExists or Title, and those settings take effect in the single ShowDialog
            // call below.
            if (LookupFileInfo.IsProjectFile(fileType))
            {
                MakeOpenDialogGetProjectFilter(fileType, openFileDialog);
            }
            else if (LookupFileInfo.IsInternalOrExternalBuildExeFile(fileType))
            {
                MakeOpenDialogExecutableFilter(targetName, targetType, fileType, openFileDialog);
            }
            else if (LookupFileInfo.IsSourceOrStateMachineFile(fileType))
            {
                MakeOpenDialogCodeFilter(targetType, fileType, openFileDialog);
            }
            else if (fileType == UniversalFileType.Text)
            {
                MakeOpenDialogTextFileFilter(openFileDialog);
            }
            else
            {
                openFileDialog.Filter = LookupFileInfo.MakeDialogSearchString(fileType, true);
            }

            // Appending happens after the builders run, because MakeOpenDialogTextFileFilter
            // replaces the title.
            openFileDialog.Title = AppendMultiTargetTitle(targetName, targetType, openFileDialog.Title);
            // Cancel exits before any project, directory or tab state is touched.
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return fileName;
            }

            fileName = new FileName(openFileDialog.FileName);

            // A file with the DFI extension is converted by ProjectFile.ConvertDfiFile, which can
            // change fileName through ref. The name is then given the psc extension, so every
            // later step, including the returned value, works on that name.
            if (AshUtil.StrEqualsCaseIgnore(fileName.Extension, "DFI"))
            {
                ProjectFile.ConvertDfiFile(targetName, ref fileName);
                fileName.MakeNewExtension(fileName, "psc");
            }

            // The type is detected from the chosen file itself, independently of the type the
            // dialog was opened for.
            UniversalFileType popFileType = ProjectFile.GetFileType(fileName);

            // Within the source and state-machine family the detected type wins. For example, a
            // dialog opened for C source where the user picks an assembly file continues as that
            // assembly type for directory memory, registration and popping.
            if (LookupFileInfo.IsSourceOrStateMachineFile(fileType) && LookupFileInfo.IsSourceOrStateMachineFile(popFileType))
            {
                fileType = popFileType;
            }


            PASSFAIL retVal = PASSFAIL.PASS;
            bool isDoSortaDFI = false;
            // A script slot filled with a source or state-machine file needs confirmation.
            // Answering No sets retVal to FAIL, which blocks registration below, and sets
            // isDoSortaDFI, which stops primary scripts from being force-added.
            if (LookupFileInfo.IsAnyScriptFile(fileType) && LookupFileInfo.IsSourceOrStateMachineFile(popFileType))
            {
                DialogResult dr = MessageBox.Show("Do you really want to load a source code file as a script file?", "Are You Drunk?", MessageBoxButtons.YesNo);
                if (dr == DialogResult.No)
                {
                    isDoSortaDFI = true;
                    retVal = PASSFAIL.FAIL;
                }
                else
                {
                    // On Yes, retVal stays PASS and the source file is handled as the requested
                    // script type.
                    Explain("I AM TELLING YOUR BOSS!");
                }
            }


            // An HTML file picked through the text dialog takes the Html type, so it is
            // remembered, registered and popped under the Html entry of the dialog table.
            if ((popFileType == UniversalFileType.Html) && (fileType == UniversalFileType.Text))
            {
                fileType = popFileType;
            }

            // The directory is remembered before any existence or load check, so a later failure
            // still leaves the new folder as the default.
            BestDirectory.SetFromFile(fileType, fileName, true);

            // This is true only when the dialog allowed a missing file (only the executable filter
            // clears CheckFileExists) and the named file does not exist. Such a file is not loaded
            // and not popped.
            bool isFileNotExist = (!openFileDialog.CheckFileExists) && (!fileName.IsExist);
            // For executables that exist, the contents go through Gasket.DoFile with the open
            // action, and its PASS or FAIL becomes retVal. That result decides whether the file is
            // registered below.
            if (((fileType == UniversalFileType.ExternalBuildExe) || (fileType == UniversalFileType.InternalBuildExe))
                && (!isFileNotExist))
            {
                string fileTxt = fileName.Read();
                GasketFileType fileTypeEnum = LookupFileInfo.UFTToGasket(fileType);
                retVal = Gasket.DoFile(targetName, ref fileTxt, fileTypeEnum, GasketFileAction.GFA_Open, -1);
            }


            // Primary scripts (unless the user declined loading source as a script) and vector
            // files are registered even when retVal is FAIL. Other types need PASS and must not be
            // MtdtBuild.
            bool isForceAdd = (LookupFileInfo.IsPrimaryScriptFile(fileType) && (!isDoSortaDFI)) || LookupFileInfo.IsVectorFile(fileType);
            if (((fileType != UniversalFileType.MtdtBuild) && (retVal == PASSFAIL.PASS)) || isForceAdd)
            {
                bool isPopFile = true;
                bool isAbort;
                // For a named target with an external build, source and state-machine files skip
                // both the reference-folder query and SetTargetFileName. isPopFile stays true, so
                // they are still popped.
                if (AshUtil.IsValidStr(targetName) && ProjectFile.IsTargetExternalBuild(targetName) && LookupFileInfo.IsSourceOrStateMachineFile(fileType))
                {
                    isAbort = false;
                }
                else if (QueryUserAddToRefFolder(fileType, fileName.Read(), isPromptIfRefFolder, out isAbort) != PASSFAIL.PASS)
                {
                    isPopFile = (_projectFile.SetTargetFileName(targetName, fileType, fileName.Read()) == PASSFAIL.PASS);
                }

                // The table is indexed by the enum's integer value, which relies on
                // BuildDialogTable adding entries in exactly the enum order.
                bool isDoPopFile = _dialogInfoList[(int)fileType].PopFile;
                // An abort from the reference-folder query (a type not allowed there) fails the
                // call and suppresses popping. The chosen name is still returned.
                if (isAbort)
                {
                    retVal = PASSFAIL.FAIL;
                }
                else if (((isDoPopFile) && (!isFileNotExist)) && isPopFile)
                {
                    TabPageMgr.PopFile(fileName, fileType);
                }
            }


            return fileName;
        }

        /// <summary>
        /// Adds the target type and name to the title only when there is a named target of a valid
        /// type and the project has more than one target. For example, "Open X File" becomes "Open
        /// X File  (TypeName: name)".
        /// </summary>
        private static string AppendMultiTargetTitle(string targetName, GasketTargetType targetType, string title)
        {
            if (!AshUtil.IsValidStr(targetName))
            {
                return title;
            }

            if (targetType == GasketTargetType.GTT_INVALID)
            {
                return title;
            }

            if (!ProjectFile.IsMultiTarget())
            {
                return title;
            }

            title = (title + "  (" + ProjectFile.GetTargetTypeName(targetType) + ": " + targetName + ")");
            return title;
        }

        /// <summary>
        /// PASS means the type is a generic text type and was handled here. FAIL means the type is
        /// not generic text, and the caller should register the file with the target instead.
        /// isAborted is set only when a generic text file's detected type is not allowed in the
        /// reference folder.
        /// </summary>
        private static PASSFAIL QueryUserAddToRefFolder(UniversalFileType fileType, string fileNameStr, IsPromptIfRefFolder isPromptIfRefFolder, out bool isAborted)
        {
            PASSFAIL retVal = PASSFAIL.FAIL;
            isAborted = false;

            if (!LookupFileInfo.IsGenericTextFileType(fileType))
            {
                return retVal;
            }
            retVal = PASSFAIL.PASS;

            FileName fileName = new FileName(fileNameStr);
            // The permission check uses the type detected from the file name, not the fileType the
            // dialog was opened for.
            UniversalFileType fileTypeEnum = ProjectFile.GetFileType(fileName);
            if (!LookupFileInfo.IsAllowedInRefFolder(fileTypeEnum))
            {
                MessageBox.Show("This type of file is not allowed in the Reference Folder", "Not Allowed!");
                isAborted = true;
                return retVal;
            }

            bool isFileIsInReferenceFolder = _projectFile.IsInReferenceFolder(fileNameStr);

            // With No, the file is added without asking. With Yes, the user is asked, and only
            // when the file is not already in the folder.
            bool isDoAdd = isPromptIfRefFolder == IsPromptIfRefFolder.No; 
            if (isPromptIfRefFolder == IsPromptIfRefFolder.Yes && !isFileIsInReferenceFolder) 
            {
                DialogResult result = MessageBox.Show("Add this file to the project's reference folder?",
                          "Add to Reference Folder?",
                          MessageBoxButtons.YesNo);

                if (result == DialogResult.Yes)
                {
                    isDoAdd = true;
                }
            }

            // A file already in the reference folder is never added twice, whatever the prompt
            // setting.
            if (isDoAdd && !isFileIsInReferenceFolder)
            {
                // The file is registered through SetTargetFileName with no target name, using the
                // requested fileType.
                _projectFile.SetTargetFileName("", fileType, fileNameStr);
            }
            return retVal;
        }

        /// <summary>
        /// The legacy project type preselects the second entry, so the dialog opens showing the
        /// legacy pattern instead of the current one.
        /// </summary>
        private static void MakeOpenDialogGetProjectFilter(UniversalFileType fileType, OpenFileDialog openDlg)
        {
            bool isLegacy = (fileType == UniversalFileType.ProjectLegacy);
            openDlg.Filter =
                "Dev Tool Project (*.*Proj)|*.*Proj" + "|" +
                "Legacy Mtdt Project (*.*Project)|*.*Project" + "|" +
                "All Files(*.*)|*.*";
            openDlg.FilterIndex = isLegacy ? 2 : 1;
        }

        /// <summary>
        /// Lists only the executable formats the target type supports for this file type, and
        /// preselects the one matching the extension of the executable the project already has.
        /// CheckFileExists is cleared so the user can name an image that has not been built yet.
        /// </summary>
        private static void MakeOpenDialogExecutableFilter(string targetName, GasketTargetType targetType, UniversalFileType fileType, OpenFileDialog openDlg)
        {
            openDlg.CheckFileExists = false;
            FileName tempFileName;
            UniversalFileType tempFileType;
            bool tempIsDownloadOnly;
            // Only tempFileName's extension is used, to choose the default filter entry; the other
            // outputs are ignored.
            ProjectFile.GetExeInfo(targetName, out tempFileName, out tempFileType, out tempIsDownloadOnly);

            string delimiter = "";
            openDlg.Filter = "";
            int filterIndex = 1;

            // curIndex is the 1-based position the next entry will take in the filter. For
            // example, with ELF and COD both supported and an existing .Cod executable, ELF is
            // entry 1, COD is entry 2, and filterIndex becomes 2.
            int curIndex = 1;
            if (LookupTargetInfo.IsElfSupported(targetType, fileType))
            {
                openDlg.Filter += delimiter + "Exe and Link Format (*.ELF)|*.elf";
                delimiter = "|";
                ++curIndex;
            }

            if (LookupTargetInfo.IsByteCraftCodSupported(targetType, fileType))
            {
                openDlg.Filter += delimiter + "Byte Craft (*.Cod)|*.Cod";
                delimiter = "|";
                if (AshUtil.StrEqualsCaseIgnore(tempFileName.Extension, "Cod"))
                {
                    filterIndex = curIndex;
                }
                ++curIndex;
            }

            if (LookupTargetInfo.IsCoffSupported(targetType, fileType))
            {
                openDlg.Filter += delimiter + "Common Object File Format (*.COFF)|*.coff";
                delimiter = "|";
                // Unlike the other formats, COFF becomes the default whenever it is supported,
                // regardless of the existing extension. A later McsLog match can still override
                // it.
                filterIndex = curIndex;
                ++curIndex;
            }


            if (LookupTargetInfo.IsGtmAsmLogSupported(targetType, fileType))
            {
                openDlg.Filter += delimiter + "GTM Asm Log File (*.McsLog)|*.McsLog";
                delimiter = "|";
                if (AshUtil.StrEqualsCaseIgnore(tempFileName.Extension, "McsLog"))
                {
                    filterIndex = curIndex;
                }
                ++curIndex;
            }

            // The catch-all entry is always last, so the filter string is never empty. When no
            // format is supported, index 1 selects it.
            openDlg.Filter += delimiter + "All Files (*.*)|*.*";
            openDlg.FilterIndex = filterIndex;
        }

        /// <summary>
        /// The entries are the target's default assembly, C and state-machine types, in that order,
        /// followed by All files. Any type the target does not have (Invalid) is left out. The
        /// entry matching fileType is preselected. openDlgTitle accumulates the filter string, not
        /// a title.
        /// </summary>
        private static void MakeOpenDialogCodeFilter(GasketTargetType targetType, UniversalFileType fileType, OpenFileDialog openDlg)
        {
            string openDlgTitle = "";
            List<UniversalFileType> filterTypeList = new List<UniversalFileType>();
            
            UniversalFileType tempFileType = LookupTargetInfo.GetDefaultAsmFileType(targetType);
            if (tempFileType != UniversalFileType.Invalid)
            {
                filterTypeList.Add(tempFileType);
            }

            tempFileType = LookupTargetInfo.GetDefaultCFileType(targetType);
            if (tempFileType != UniversalFileType.Invalid)
            {
                filterTypeList.Add(tempFileType);
            }

            tempFileType = LookupTargetInfo.GetStateMachineFileType(targetType);
            if (tempFileType != UniversalFileType.Invalid)
            {
                filterTypeList.Add(tempFileType);
            }

            // filterIndex counts the 1-based position of each entry as it is appended. For
            // example, with assembly and C types present and fileType being the C type, defIndex
            // ends at 2. If nothing matches, the first entry stays selected.
            int filterIndex = 1;
            int defIndex = 1;
            foreach (UniversalFileType ft in filterTypeList)
            {
                if (ft == fileType)
                {
                    defIndex = filterIndex;
                }

                string desc = LookupFileInfo.Description(ft);
                string suffix = LookupFileInfo.PrimarySuffix(ft);
                // Each entry ends with "|" so the next entry or the final All files pair can be
                // appended directly.
                string newFilter = String.Format(desc + " |*.{0}|", suffix);
                openDlgTitle += newFilter;
                filterIndex++;
            }

            openDlgTitle += "All files (*.*)|*.*";
            openDlg.Filter = openDlgTitle;
            openDlg.FilterIndex = defIndex;
        }

        /// <summary>
        /// The first Filter assignment is replaced at the end of this method. The filter actually
        /// shown lists every suffix of the generic text types and of ConsoleBat, joined with ";"
        /// under one Text File entry, followed by Any File.
        /// </summary>
        private static void MakeOpenDialogTextFileFilter(OpenFileDialog openDlg)
        {
            // This replaces the title OpenDialog set earlier; OpenDialog may still append target
            // information afterwards.
            openDlg.Title = "Referenced File (not part of build)";
            openDlg.Filter = "Text File (*.txt)|*.txt;*.log;*.report;*.bat|" +
                "Any File (*.*)|*.*";

            string filter = "Text File (*.txt)|";
            string delemiter = "";
            // The delimiter carries across types, so suffixes from all included types form one
            // pattern list. For example, suffixes txt and log give "Text File
            // (*.txt)|*.txt;*.log|Any File (*.*)|*.*".
            foreach (UniversalFileType tempFileType in Enum.GetValues(typeof(UniversalFileType)))
            {
                if (!LookupFileInfo.IsGenericTextFileType(tempFileType) && (tempFileType != UniversalFileType.ConsoleBat))
                {
                    continue;
                }

                string[] suffixList = LookupFileInfo.GetSuffixes(tempFileType);
                foreach (string suffix in suffixList)
                {
                    filter += delemiter + "*." + suffix;
                    delemiter = ";";
                }
            }
            filter += "|Any File (*.*)|*.*";
            openDlg.Filter = filter;
        }

        /// <summary>
        /// Builds one Save dialog entry per image file type, in enum order, and ends with an All
        /// Image Files entry that joins every image suffix. Each entry's label shows the suffix in
        /// upper case, and its pattern uses lower case.
        /// </summary>
        private static void MakeCreateImageFileFilter(UniversalFileType selectedFileType, SaveFileDialog saveDlg)
        {
            string createDlgTitle = "";
            // The leading "|" separates this final entry from the last per-type entry appended
            // before it.
            string allFilesStr = "|All Image Files|";
            int filterIndex = 0;
            int defIndex = 0;
            foreach (UniversalFileType ft in Enum.GetValues(typeof(UniversalFileType)))
            {
                if (!LookupFileInfo.IsImageFile(ft))
                {
                    continue;
                }

                string suffix = LookupFileInfo.PrimarySuffix(ft);
                string desc = LookupFileInfo.Description(ft);
                string newFilter = desc + " (*." + suffix.ToUpper() + ")|*." + suffix.ToLower();
                // A separator is added only once there is an earlier entry, so the filter does not
                // start with "|". The same test adds the ";" between patterns in the combined
                // entry.
                if (AshUtil.IsValidStr(createDlgTitle))
                {
                    createDlgTitle += "|";
                    allFilesStr += ";";
                }
                createDlgTitle += newFilter;
                allFilesStr += "*." + suffix.ToUpper();

                // filterIndex is incremented before the comparison, so defIndex is the 1-based
                // position of the selected type. For example, if the selected type is the second
                // image type found, defIndex is 2. It stays 0 if the selected type is not an image
                // type.
                ++filterIndex;
                if (selectedFileType == ft)
                {
                    defIndex = filterIndex;
                }
            }
            createDlgTitle += allFilesStr;

            saveDlg.Filter = createDlgTitle;
            saveDlg.FilterIndex = defIndex; 
        }

        private static string MakeCreateDialogTitle(UniversalFileType fileType, IsForRename isForRename)
        {

            // All image types share one "Graphic Image" description in the title. Other types use
            // their own description.
            string verb = (isForRename == IsForRename.No) ? "Create " : "Rename ";
            string desc = LookupFileInfo.IsImageFile(fileType) ? "Graphic Image" : LookupFileInfo.Description(fileType);

            return verb + desc + " File";
        }

        /// <summary>
        /// Rebuilds the per-type dialog settings list. Each entry's position must equal its
        /// UniversalFileType integer value, because OpenDialog reads the list as
        /// _dialogInfoList[(int)fileType]. A new enum member therefore needs an entry added at the
        /// matching position.
        /// </summary>
        private static void BuildDialogTable()
        {
             _dialogInfoList.Clear();
            
           // The Invalid entry occupies the slot for the enum's Invalid value, keeping later
           // entries aligned with their enum values.
           _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.Invalid));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ProjectETpu));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ProjectCpu32));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ProjectMc33816));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ProjectGtm));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ProjectFullSys));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ProjectLegacy));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.MtdtBuild));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ConsoleBat));

            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.PrimaryScriptETpu));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.PrimaryScriptCpu32));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.PrimaryScriptMc33816));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.PrimaryScriptGtm));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.StartupScriptETpu));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.StartupScriptCpu32));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.StartupScriptMc33816));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.StartupScriptGtm));

            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.Vector));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.StateMachineETpu));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.StateMachineSpd816));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SourceC));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SourceAsmETpu));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SourceAsmCpu32));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SourceAsm816));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SourceAsmGtm));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SourceH));

            // InternalBuildExe is the only type whose entry disables the overwrite prompt.
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.No_,       UniversalFileType.InternalBuildExe));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ExternalBuildExe));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.Text));

            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.CodeCoverageStatsReport));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.CodeLoadReport));
            _dialogInfoList.Add(new DialogInfo(SendToDll.Yes,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.SymbolTableReport));
            // TraceLog is the only type whose entry is created by a window.
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.Yes,         OverwritePrompt.Yes,       UniversalFileType.TraceLog));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ImagePng));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ImageBmp));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ImageJpg));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ImageGif));
            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.ImageEmf));


            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.Yes,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.Html));

            _dialogInfoList.Add(new DialogInfo(SendToDll.No_,               PopFile.No_,            CreateByWindow.No_,         OverwritePrompt.Yes,       UniversalFileType.Circuit));

            // Checks that every enum value finds its own entry at its own index, and reports the
            // first misplaced or missing one through Gasket.FatalBug.
            foreach (UniversalFileType tempFileType in Enum.GetValues(typeof(UniversalFileType)))
            {
                if (_dialogInfoList[(int)tempFileType].FileType != tempFileType)
                {
                    Gasket.FatalBug("MainFormDialog:  Missing entry from FIRST table, LookupFileInfo: " + tempFileType.ToString());
                }
            }

        }

        /// <summary>
        /// Refuses to act while an edit is in progress. Otherwise it asks Gasket for the active
        /// target's current position, repaints open state-machine views, pops the active executable
        /// image, and pops the source file with the program counter marker moved to the active line
        /// and scrolled into view.
        /// </summary>
        private void HandleAppMenuCursorToPcClick2()
        {
            if (CheckNotEdittingAndWarn() != PASSFAIL.PASS)
            {
                return;
            }

            GasketTargetType targetType = GasketTargetType.GTT_INVALID;
            string targetName = "";
            int targetId = Gasket.GetActiveTarget();
            // Gasket fills targetName and targetType through ref for the active target id.
            // targetName is then used as the key for GetActiveInfo.
            Gasket.GetTarget(targetId, ref targetName, ref targetType);

            bool isValid;
            string activeSourceFileNameStr;
            int activeLineNum, mixedActiveLineNum;
            string pcMappedActiveLineNumsStr;
            int activeProgramCounter;
            string activeExeImageFileNameStr;
            int tempActivePosSeq;
            string activeExeDevName, activeExeSubName, cursorExeImageFileNameStr, cursorSourceFileNameStr, exeImageMappedLineNumsStr;
            GasketPopType cobraPopType;
            GasketScriptExitType tempCobraScriptExit;
            // Only the source file name, the two line numbers and the executable image name are
            // used below; the remaining outputs are discarded.
            Gasket.GetActiveInfo(targetName, out isValid, out activeSourceFileNameStr, out activeLineNum, out mixedActiveLineNum, out pcMappedActiveLineNumsStr, out activeProgramCounter,
                out activeExeImageFileNameStr, 
                out activeExeDevName, out activeExeSubName, out cursorExeImageFileNameStr, out cursorSourceFileNameStr, out cobraPopType, out tempCobraScriptExit);

            // Each open state-machine view is invalidated so it repaints against the new active
            // position.
            foreach (StateMachineGui smg in TabPageMgr.GetOpenStateMachineList())
            {
                smg.Invalidate();
            }

            if (AshUtil.IsValidStr(activeExeImageFileNameStr))
            {
                FileName activeExeImageFileName = new FileName(activeExeImageFileNameStr);
                UniversalFileType activeExeImageFileType = ProjectFile.GetFileType(activeExeImageFileName);
                // The executable image tab is popped before the source tab, so the source tab is
                // popped last.
                TabPage bpi = TabPageMgr.PopFile(activeExeImageFileName, activeExeImageFileType);
            }

            if (AshUtil.IsValidStr(activeSourceFileNameStr))
            {
                FileName activeSourceFileName = new FileName(activeSourceFileNameStr);
                UniversalFileType activeSourceFileType = ProjectFile.GetFileType(activeSourceFileName);
                TabPage bpi = TabPageMgr.PopFile(activeSourceFileName, activeSourceFileType);

                // The marker is set only when the popped page is an EditableFile; other page kinds
                // just stay popped.
                EditableFile editFile = TabPageMgr.FindTabPageInfo(bpi) as EditableFile;
                if (editFile != null)
                {
                    // Mixed assembly view has a separate line number, so the marker and scroll use
                    // mixedActiveLineNum there and activeLineNum otherwise.
                    int lineNum = editFile.MixedAssemblyView ? mixedActiveLineNum : activeLineNum;
                    editFile.ChangeLineInfo(LineInfo.Type.PC, lineNum, -1, targetId, false);
                    editFile.ScrollToLine(lineNum);
                }
            }
            else
            {
                // An empty source file name is treated as a program counter with no source
                // mapping, and the user gets a warning instead of a scroll.
                Gasket.Warning("Unable to pop and scroll to the current source code line" + Environment.NewLine +
                "Because the current program counter is invalid or not associated with any source code.");
            }
        }

        /// <summary>
        /// Walks every script help topic not yet fully covered by the passing list, opens help at
        /// that topic, and lists its commands. Each confirmed topic's commands are added to the
        /// list, which is saved sorted in the user's Personal folder. Deleting that file restarts
        /// coverage from zero.
        /// </summary>
        public void TestHelpScriptCommands(object sender, EventArgs e)
        {

            int totalNumCmds = 0;
            List<ScriptTopicGroup> topicList = _scriptSyntax.GetScriptTopicsList();
            foreach (ScriptTopicGroup stg in topicList)
            {
                totalNumCmds += stg.ScriptCmdList.Count;
            }

            FileName passFn = new FileName(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\PassingScriptsInManual.txt");
            List<string> passCmdList = new List<string>();
            // A missing or unreadable passing file leaves the list empty, so every topic is shown
            // again.
            try 
            {
                passCmdList.AddRange(File.ReadAllLines(passFn.Read()));
            }
            catch
            { }

            // numPasses counts lines in the file, so entries that are not current commands still
            // count against totalNumCmds.
            int numPasses = passCmdList.Count;

            MessageBox.Show("A list of all the tested and passing script commands is found in the following file. " + NL + NL +
                "    " + passFn.Read() + NL + NL +
                "To re-test all the script commands, delete this file." + NL + NL +
                "Currently " + numPasses.ToString() + " of the " + totalNumCmds.ToString() + " script commands are in the 'passing' list." + NL,
                "Testing the script commands");

            foreach (ScriptTopicGroup stg in topicList)
            {
                string tstr = stg.TopicStr;
                // Topics with an empty name, and topics whose commands all appear in the passing
                // list, are skipped.
                if ((AshUtil.IsValidStr(tstr)) && (!stg.IsAllCovered(passCmdList)))
                {
                    OpenHelp2(sender, tstr, "");

                    string tcaption = "Test script Topic " + tstr + "();";
                    string tmsg = "TOPIC:    " + tstr + NL + NL;

                    // Sorts the group's command list in place, both for display and for the add
                    // loop below.
                    stg.ScriptCmdList.Sort();

                    foreach (string tts in stg.ScriptCmdList)
                    {
                        tmsg += "        " + tts + NL;
                    }

                    // Cancel stops the walk but still reaches the save below, so topics confirmed
                    // earlier in this run are kept.
                    if (MessageBox.Show(tmsg, tcaption, MessageBoxButtons.OKCancel, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Cancel)
                    {
                        break;
                    }

                    // Contains checks prevent duplicate lines when commands repeat across topics.
                    foreach (string tts in stg.ScriptCmdList)
                    {
                        if (!passCmdList.Contains(tts))
                        {
                            passCmdList.Add(tts);
                        }
                    }

                }
            }
            passCmdList.Sort();
            File.WriteAllLines(passFn.Read(), passCmdList);
        }

        /// <summary>
        /// Chooses a PDF manual from the project's targets and the menu item in sender, chooses a
        /// named destination inside it, and starts the PDF viewer from the executable's folder.
        /// forceTopicStr and anchorStr are used only when sender has no topic of its own.
        /// </summary>
        public void OpenHelp2(object sender, string forceTopicStr = "", string anchorStr = "")
        {
            IsAnyETpu isAnyETpu;
            IsAnyCpu32 isAnyCpu32;
            IsAnyMc33816 isAnyMc33816;
            IsAnyGtm isAnyGtm;
            int numTargets;
            ProjectFile.IsAnyTargetType(out isAnyETpu, out isAnyCpu32, out isAnyMc33816, out isAnyGtm, out numTargets);

            // A project with exactly one target of the eTPU, MC33816 or GTM type gets that type's
            // reference manual. Anything else, including more than one target, gets the
            // full-system manual. The sender checks below may replace this choice.
            string pdfFileStr = (numTargets == 1) && (isAnyETpu == IsAnyETpu.Yes) ? "etpu_ide_ref_manual" :
                                (numTargets == 1) && (isAnyMc33816 == IsAnyMc33816.Yes) ? "mc33816_ide_ref_manual" :
                                (numTargets == 1) && (isAnyGtm == IsAnyGtm.Yes) ? "gtm_ide_ref_manual" :
                                                                   "full_sys_ide_ref_manual";

            // The state-machine button is redirected to one of the two state-machine menu items.
            // It chooses the MC33816 item when the active target is MC33816 or the project has no
            // eTPU target, and the eTPU item otherwise.
            if (sender == stateMachineHelpBtn)
            {
                sender = (ProjectFile.GetActiveTargetType() == GasketTargetType.GTT_MC33816) || (isAnyETpu == IsAnyETpu.No) ?
                    appMenuHelpMc33816StateMachine : appMenuHelpeTPUStateMachine;
            }

            if (sender == appMenuHelpToolkit)
            {
                pdfFileStr = "toolkit_user_manual";
            }
            else if (sender == appMenuHelpeTPUCompiler)
            {
                pdfFileStr = "compiler_ref_manual";
            }
            else if (sender == appMenuHelpeTPULinker)
            {
                pdfFileStr = "linker_ref_manual";
            }
            else if (sender == appMenuHelpAsmBelreza)
            {
                pdfFileStr = "assembler_ref_manual_aw";
            }
            else if (sender == appMenuHelpETpuAsmLegacy)
            {
                pdfFileStr = "assembler_ref_manual_fs";
            }
            else if (sender == appMenuHelpLicense)
            {
                pdfFileStr = "license_ref_manual";
            }
            else if (sender == appMenuHelpeTPUStateMachine)
            {
                pdfFileStr = "etpu_smc_manual";
            }
            else if( sender == appMenuHelpMc33816StateMachine)
            {
                pdfFileStr = "mc33816_smc_manual";
            }

            else if ((sender == appMenuHelpAsm816) || (sender == openHelpOnAsmPopupMenuItem))
            {
                // From the popup item, the manual changes only when the current help topic file
                // type is SourceAsm816; otherwise the target-based manual stays.
                if ((sender == appMenuHelpAsm816) || (_helpTopicFileType == UniversalFileType.SourceAsm816))
                {
                    pdfFileStr = "asm816_ref_manual";
                }
            }

            else if ((sender == appMenuHelpAsmGtm) || (sender == openHelpOnAsmPopupMenuItem))
            {
                if ((sender == appMenuHelpAsmGtm) || (_helpTopicFileType == UniversalFileType.SourceAsmGtm))
                {
                    pdfFileStr = "asm_gtm_ref_manual";
                }
            }

            else if (sender == appMenuHelpReleaseNotes)
            {
                // Single eTPU and single MC33816 projects are checked first. After that, any GTM
                // target selects the GTM notes even in a multi-target project.
                if ((numTargets == 1) && (isAnyETpu == IsAnyETpu.Yes))
                {
                    pdfFileStr = "release_notes_etpu_ide";
                }
                else if ((numTargets == 1) && (isAnyMc33816 == IsAnyMc33816.Yes))
                {
                    pdfFileStr = "release_notes_mc33816_ide";
                }
                else if (isAnyGtm == IsAnyGtm.Yes)
                {
                    pdfFileStr = "release_notes_gtm_ide";
                }
                else
                {
                    pdfFileStr = "release_notes_full_sys_ide";
                }

             }

            FileName.ExeDir.StripToDir();

            // The topic comes from the HelpTagData entry whose item matches sender, through
            // HelpTagData.LookupTopic.
            string topicStr = HelpTagData.LookupTopic(new List<HelpTagData>()
            {
                new HelpTagData(appMenuHelpContents,                                            "ON_LINE_HELP_CONTENTS"),
                new HelpTagData(appMenuHelpContents,                                            "ON_LINE_HELP_CONTENTS"),
                new HelpTagData(appMenuHelpHwDebugger,                                          "PRODUCT_MC33816_HARDWARE_DEBUGGER"),
                new HelpTagData(appMenuHelpDemos,                                               "Demo_Descriptions"),
                new HelpTagData(appMenuHelpScriptCommands,                                      "HELP_SCRIPT_GROUPS"),
                new HelpTagData(appMenuHelpTechnicalSupport,                                    "HELP_SOFTWARE_UPGRADES"),
                new HelpTagData(helpFileMenuItem,                                               "HELP_MENU_FILE"),
                new HelpTagData(helpBuildMenuItem,                                              "HELP_MENU_BUILD"),
                new HelpTagData(helpEditMenuItem,                                               "HELP_MENU_EDIT"),
                new HelpTagData(helpStepMenuItem,                                               "HELP_MENU_STEP"),
                new HelpTagData(helpRunMenuItem,                                                "HELP_MENU_RUN"),
                new HelpTagData(helpBreakpointsMenuItem,                                        "HELP_MENU_BREAKPOINTS"),
                new HelpTagData(helpViewMenuItem,                                               "HELP_MENU_VIEW"),
                new HelpTagData(helpOptionsMenuItem,                                            "HELP_MENU_OPTIONS"),
                new HelpTagData(appMenuHelpTechnicalSupport,                                    "HELP_SOFTWARE_UPGRADES"),
            }, sender);
            // An anchor is appended with "#" only to a forced topic, never to one found by sender.
            if (!AshUtil.IsValidStr(topicStr) && AshUtil.IsValidStr(forceTopicStr))
            {
                topicStr = forceTopicStr;
                if (AshUtil.IsValidStr(anchorStr))
                {
                    topicStr += "#" + anchorStr;
                }
            } 

            // The viewer path is built from the executable's folder and LIGHT_PDF_VIEWER. If the
            // viewer file is missing, help stops with a message instead of starting a process.
            FileName fileName = FileName.ExeDir;
            fileName.MakeNewFilename(fileName, LIGHT_PDF_VIEWER);

            if (!fileName.IsExist)
            {
                MessageBox.Show("Unable to locate the Light PDF ViewerSumatraPDF.exe. contact the factory to open help");
                return;
            }

            // The PDF name is relative; it resolves because WorkingDirectory below is the
            // executable's folder. For example, "compiler_ref_manual" with a topic gives
            // "compiler_ref_manual.pdf -named-dest " followed by the lower-cased topic.
            string cmd = pdfFileStr + ".pdf";
            if (AshUtil.IsValidStr(topicStr))
            {
                // The topic is lower-cased before it is passed as the named destination.
                cmd += " -named-dest " + topicStr.ToLower (); 
            }

            ExplainDbg(cmd);

            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo (fileName.Read(), cmd);
            psi.UseShellExecute = true;
            psi.WorkingDirectory = FileName.ExeDir.Read();
            // Any failure to start the viewer is shown to the user instead of being raised to the
            // caller.
            try
            {
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception ex)
            {
                MessageBox.Show ("Unable to Load Help File, " + ex.Message );
            }
        }
        #endregion
    }
}

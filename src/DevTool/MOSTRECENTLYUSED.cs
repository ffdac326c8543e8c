/*
 * Keeps most-recently-used lists of project and editable file paths as numbered string values
 * under a per-product Settings key in the current user's registry, with slot 0 always the newest.
 * The static constructor opens or creates that key and loads the bundled demo file name. Every
 * later read and write goes through the static Registry.GetValue/SetValue calls using the key's
 * full name. SetLastFileName pushes a path onto the front of a list, and GetFileList reads a list
 * back while skipping files already open. GetLastProjectName falls back to searching the user's
 * documents folder for the demo project. The last chosen image file type is kept as a separate
 * single value.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace DevTool
{
    class MostRecentlyUsed
    {
        /// <summary>
        /// Opened read-only, so this handle serves mainly to supply its full name; values are
        /// written through Registry.SetValue by that name, not through this handle.
        /// </summary>
        private static RegistryKey _registrySwKey;
        public static RegistryKey RegistrySwKey
        {
            get { return _registrySwKey; }
        }
        public static string RegistrySwKeyName
        {
            // RegistryKey.Name includes the hive root, so this string is an absolute path that the
            // static Registry.GetValue/SetValue methods accept.
            get { return _registrySwKey.Name + "\\"; }
        }
        private static readonly string _installSubDirStr;
        private const string LAST_SOURCE_FILE_STR = "LastSourceFile";
        private const string LAST_SCRIPT_FILE_STR = "LastScriptFile";
        private const string LAST_VECTOR_FILE_STR = "LastVectorFile";
        private const string LAST_TEXT_FILE_STR = "LastTextFile";
        private const string LAST_PROJECT_STR = "LastProject";
        private const string LAST_IMAGE_FILE_TYPE_STR = "LastImageFileType";
        /// <summary>
        /// Default returned by GetValue when a numbered value is absent from the existing key; both
        /// list methods treat it as the end of the list.
        /// </summary>
        private const string INVALID_KEY_STR = "InvalidKeyName";
        private static FileName _defaultDemoFile = new FileName();
        /// <summary>
        /// Static, so the registry warning appears at most once per process, across all instances.
        /// </summary>
        private static bool _isWarned = false;

        /// <summary>
        /// Runs before any member is used, so RegistrySwKeyName is valid in both the static and the
        /// instance methods.
        /// </summary>
        static MostRecentlyUsed()
        {
            _registrySwKey = null;
            _installSubDirStr = "";

            bool isWinFormApp;
            bool isSmallVersion;
            int customCode;
            DateTime utcExpirationDateTime;
            DateTime utcCreationDateTime;
            DateTime utcLastRunDateTime;
            UInt32 runTotal;
            UInt32 runsRemaining;
            UInt32 licenseFormatVersion;
            String productName;
            String productVersion;
            String company;
            String copyright;
            String defaultDemoFileStr;
            String installSubDirStrIn;

            Gasket.GetLicenseInfo(out isWinFormApp, out isSmallVersion, out customCode, out utcExpirationDateTime, out utcCreationDateTime, out utcLastRunDateTime,
                                  out runTotal, out runsRemaining, out licenseFormatVersion, out productName, out productVersion,
                                  out company, out copyright, out defaultDemoFileStr, out installSubDirStrIn);

            _installSubDirStr = installSubDirStrIn;

            string regName = @"Software\BELREZA\" + productName + @"\Settings\";
            // The key is opened read-only first and created only when missing, so an existing key
            // is never recreated.
            _registrySwKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regName, false);
            if (_registrySwKey == null)
            {
                _registrySwKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regName);
            }

            _defaultDemoFile.Open(defaultDemoFileStr);
        }
        /// <summary>
        /// Automated runs (AutoRun or AutoBuild) leave the project list untouched unless
        /// isForceSave is set, which also bypasses the AutoRun check inside SetLastFileName.
        /// </summary>
        public void SetLastProjectName(FileName projFileName, bool isForceSave)
        {
            if (! isForceSave)
            {
                if (CmdLine.AutoRun || CmdLine.AutoBuild) return;
            }

            try 
            {
                string baseKeyName = LAST_PROJECT_STR;
                SetLastFileName(projFileName, baseKeyName, isForceSave);
            } 
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0x43D0F2D3);
            }
        }
        /// <summary>
        /// Returns the newest remembered project if its name is valid; otherwise it looks for the
        /// demo project under the documents folder, or falls back to a fixed placeholder path when
        /// that folder cannot be resolved.
        /// </summary>
        public string GetLastProjectName()
        {
            FileName lastFileNameFn = new FileName();

            try 
            { 
                string baseKeyName = LAST_PROJECT_STR;
                List<FileName> alreadyOpenfileNameList = new List<FileName>();
                // An empty open-file list is passed, so no remembered project is skipped as
                // already open.
                List<string> fileNameStrList = GetFileList(baseKeyName, alreadyOpenfileNameList);
                if (fileNameStrList.Count > 0)
                {
                    lastFileNameFn.Open(fileNameStrList[0]);
                }

                bool isValidFileName = lastFileNameFn.IsValidName();
                
                if (! isValidFileName)
                { 
                    //look for the default project 
                    string installDir = "";
                    try 
                    {
                        installDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);  //. The location of this special folder depends on the user's operating system.
                    }
                    catch { }
                    if (! AshUtil.IsValidStr(installDir))
                    {
                        lastFileNameFn.Open( @"C:\MissingDemo.ETpuIdeProj" );
                    }
                    else
                    {
                        // Only the demo file's Name is used as the search pattern, and every
                        // subfolder is searched recursively.
                        string searchPattern = _defaultDemoFile.Name;
                        string[] filePaths = new string[0];
                        try
                        {
                            filePaths = System.IO.Directory.GetFiles(installDir + @"\BELREZA", searchPattern, System.IO.SearchOption.AllDirectories);
                        }
                        catch { }
                        // Closing first makes IsEmpty true, so the first match found is taken when
                        // no match lies in the install subdirectory.
                        lastFileNameFn.Close();
                        foreach (string fileStr in filePaths)
                        {
                            // A path containing the install subdirectory after its first character
                            // replaces any earlier pick, so the last such match wins; for example,
                            // if A matches only by name and B contains the subdirectory, B is
                            // returned.
                            if (fileStr.IndexOf(_installSubDirStr, StringComparison.OrdinalIgnoreCase) > 0)
                            {
                                lastFileNameFn.Open(fileStr);
                            }
                            else if (lastFileNameFn.IsEmpty())
                            {
                                lastFileNameFn.Open(fileStr);
                            }
                        }
                    }
                }
            } 
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0x50625FC3); 
            }
            return lastFileNameFn.Read();
        }
        public List<string> GetMostRecentProjectList()
        {
            List<string> projNameList = new List<string>();
            try 
            {
                string baseKeyName = LAST_PROJECT_STR;
                List<FileName> alreadyOpenfileNameList = new List<FileName>();
                projNameList = GetFileList(baseKeyName, alreadyOpenfileNameList);
            } 
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0xBA5445F5);
            }
            return projNameList;
        }
        public void SetLastEditableFileName(FileName fileName)
        {
            try 
            { 
                if (CmdLine.AutoRun) return;
                UniversalFileType fileType = ProjectFile.GetFileType(fileName);
                string baseKeyName = GetBaseKeyName(fileType);
                SetLastFileName(fileName, baseKeyName, false);
            } 
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0xBA90F054);
            }
        }
        /// <summary>
        /// Files already open in tabs are dropped from the returned list, so the menu offers only
        /// files that are not yet open.
        /// </summary>
        public List<string> GetMostRecentEditableList(UniversalFileType fileType)
        {
            List<string> fileNameStrList = new List<string>();
            try 
            { 
                List<FileName> alreadyOpenfileNameList = TabPageMgr.GetOpenFileList();
                string baseKeyName = GetBaseKeyName(fileType);
                fileNameStrList = GetFileList(baseKeyName, alreadyOpenfileNameList);
            } 
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0x76BC472F); 
            }
            return fileNameStrList;
        }
        public static void SetLastImageFileType(UniversalFileType fileType)
        {
            try
            {
                string baseKeyName = LAST_IMAGE_FILE_TYPE_STR;
                Microsoft.Win32.Registry.SetValue(RegistrySwKeyName, baseKeyName, fileType.ToString() );
            }
            catch
            {
                WarnUserRegistryAccess();
            }
        }
        
        /// <summary>
        /// Any failure, including a stored name that no longer parses as a UniversalFileType, keeps
        /// ImagePng and goes through the one-time warning.
        /// </summary>
        public static UniversalFileType GetLastImageFileType()
        {
            UniversalFileType fileType = UniversalFileType.ImagePng;
            try
            {
                string baseKeyName = LAST_IMAGE_FILE_TYPE_STR;
                string lastFileTypeStr = Microsoft.Win32.Registry.GetValue(RegistrySwKeyName, baseKeyName, INVALID_KEY_STR ) as string;
                if (AshUtil.IsValidStr(lastFileTypeStr) && lastFileTypeStr != INVALID_KEY_STR)
                {
                    fileType = (UniversalFileType) Enum.Parse(typeof(UniversalFileType), lastFileTypeStr, true);
                }
            }
            catch
            {
                WarnUserRegistryAccess();
            }
            return fileType;
        }
        /// <summary>
        /// Reads slots 0 through 39 in order: a null result (the key itself is missing) skips the
        /// slot, and the sentinel ends the scan. Already-open files are skipped and at most 16
        /// paths are returned.
        /// </summary>
        private List<string> GetFileList(string baseKeyName, List<FileName> alreadyOpenfileNameList)
        {
            List<string> fileNameStrList = new List<string>();
            try
            {
                int validCnt = 0;
                for (int keyIdx = 0; keyIdx < 40; ++keyIdx)
                {
                    string keyName = baseKeyName + keyIdx.ToString();
                    string regStr = INVALID_KEY_STR;
                    try
                    {
                        regStr = Microsoft.Win32.Registry.GetValue(RegistrySwKeyName, keyName, INVALID_KEY_STR) as string;
                        if (regStr == null)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                        WarnUserRegistryAccess();
                        break;
                    }
                    if (AshUtil.StrEqualsCaseIgnore(regStr, INVALID_KEY_STR))
                    {
                        break;
                    }
                    FileName fileNameFn = new FileName(regStr);
                    bool isAlreadyOpen = false;
                    foreach (FileName fn in alreadyOpenfileNameList)
                    {
                        if (fileNameFn.IsSameName(fn))
                        {
                            isAlreadyOpen = true;
                            break;
                        }
                    }
                    if (! isAlreadyOpen)
                    {
                        // Post-increment lets counts 0 to 15 through; the 17th path that is not
                        // open finds validCnt at 16 and stops the scan before being added.
                        if (validCnt++ > 15)
                        {
                            break;
                        }
                        fileNameStrList.Add(regStr);
                    }
                }
            }
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0xAC8264F6);
            }
            return fileNameStrList;
        }
        /// <summary>
        /// Inserts the path at slot 0 and shifts each older entry down one slot until it meets the
        /// same path or an empty slot. For example, A,B,C with C added becomes C,A,B: slot 0 gets
        /// C, slot 1 gets A, and slot 2 gets B, where the old C is overwritten. An entry carried
        /// past slot 39 is dropped.
        /// </summary>
        private void SetLastFileName(FileName fileName, string baseKeyName, bool isForceSave)
        {
           try 
            { 
                if (CmdLine.AutoRun && ! isForceSave) return;

                string fileNameStr = fileName.Read();

                for (int keyIdx = 0; keyIdx < 40; ++keyIdx)
                {
                    string keyName = baseKeyName + keyIdx.ToString();
                    string prevStr = INVALID_KEY_STR;
                    try
                    {
                        // The read has to come before the write to this slot, because the previous
                        // value is what gets carried into the next slot.
                        prevStr = Microsoft.Win32.Registry.GetValue(RegistrySwKeyName, keyName, INVALID_KEY_STR) as string;
                    }
                    catch
                    {
                        WarnUserRegistryAccess();
                        break;
                    }
                    try
                    {
                        Microsoft.Win32.Registry.SetValue(RegistrySwKeyName, keyName, fileNameStr);
                    }
                    catch
                    {
                        WarnUserRegistryAccess();
                        break;
                    }

                    // Comparison is case-insensitive, so a path differing only in case replaces
                    // the older entry instead of adding a duplicate.
                    if (AshUtil.StrEqualsCaseIgnore(fileName.Read(), prevStr)
                        || AshUtil.StrEqualsCaseIgnore(prevStr, INVALID_KEY_STR) || prevStr == null)
                    {
                        break;
                    }
                    else
                    {
                        fileNameStr = prevStr;
                    }
                }
            }
            catch (Exception exc) 
            { 
                Gasket.Bug(exc, 0x5268181A);
            }
        }
        /// <summary>
        /// The checks run in order, so a type that matches several categories goes to the first
        /// one. Primary and startup scripts share one list, and any unmatched type goes to the text
        /// list.
        /// </summary>
        private string GetBaseKeyName(UniversalFileType fileType)
        {
            if (LookupFileInfo.IsSourceStateMachineOrHeaderFile(fileType))
            {
                return LAST_SOURCE_FILE_STR;
            }
            if (LookupFileInfo.IsPrimaryScriptFile(fileType))
            {
                return LAST_SCRIPT_FILE_STR;
            }
            if (LookupFileInfo.IsStartupScriptFile(fileType))
            {
                return LAST_SCRIPT_FILE_STR;
            }
            if (LookupFileInfo.IsVectorFile(fileType))
            {
                return LAST_VECTOR_FILE_STR;
            }
            return LAST_TEXT_FILE_STR;
        }
        /// <summary>
        /// The flag is set even when already true; the message is shown only on the first failed
        /// access.
        /// </summary>
        private static void WarnUserRegistryAccess()
        {
            if (! _isWarned )
            {
                Gasket.Warning("Unable to access the registry to save/restore"
                    + Environment.NewLine + "the Most-Recently Used (MRU) file list."
                    + Environment.NewLine + Environment.NewLine + "Suggestion: Contact your system admin to raise your permission level.");
            }
            _isWarned = true;
        }
    }
}

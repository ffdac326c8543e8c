/*
 * Builds lists of selectable compiler and assembler toolchain versions and resolves a chosen
 * version name to its install folder. Each GetInstalled* method fills a version list while it
 * walks its sources: environment variables, the HKLM registry and the executable's own folder.
 * Whenever a source's name matches the requested tag, it reopens the shared dirName output, so a
 * later match overwrites an earlier one. The public entry points only pick which search to run and
 * return either the list or the folder. Static flags keep some warnings to one per process, and
 * IsJavaInstalled stores the parsed Java version in static fields and passes a summary string to
 * Program.SetJavaStr.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Timers;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Win32;


namespace DevTool
{
    /// <summary>
    /// All members are static, and calls share only the warn-once flags and the last parsed Java
    /// version below.
    /// </summary>
    class ETecDirectory
    {
        /// <summary>
        /// Set the first time ETEC_BIN names a missing folder while an eTec target is in use, so
        /// GetDefaultETecName reports that problem only once per process.
        /// </summary>
        private static bool _badETecBinStrWarnedOnce = false;

        /// <summary>
        /// Reported by GetInstalledEtecVersions when reading the installed-version registry subkeys
        /// throws.
        /// </summary>
        static string ETEC_INSTALL_DIR_STR =
            "It appears that an ETEC compiler installation" + Environment.NewLine +
            "was installed at a priviledge level higher than" + Environment.NewLine +
            "you are currently allowed to access." + Environment.NewLine +
            Environment.NewLine +
            "You may need to contact your system administrator to access it." + Environment.NewLine;


        /// <summary>
        /// Limits the warning about environment variables that point at missing folders to one
        /// showing per process, however often the eTec list is rebuilt.
        /// </summary>
        private static bool _isWarnedBadSystemVariableWarnedOnce = false;

        /// <summary>
        /// Written only by IsJavaInstalled; a later call that cannot parse a version leaves the
        /// earlier value in place.
        /// </summary>
        static private int _javaVersionHi = -1;  //  i.e. -1 is investiate failed.
        static private int _javaVersionLo = -1;  //  i.e. -1 is investiate failed.



        //__________________________________________________________________________________________
        //______________________________________  The Main Functions  ______________________________

        public static PASSFAIL GetNamedMc33816BuildTool(string name)
        {
            List<string> versionList;
            FileName dirName;

            // Runs the assembler search only for its result and any errors it reports; the list
            // and folder are dropped. The search shown always returns PASS, so this does too.
            PASSFAIL pf = GetInstalledMc33816Assemblers(
                out versionList, name, out dirName
                );

            return pf;

        } //  GetNamedMc33816BuildTool



        /// <summary>
        /// Resolves a version name to its folder; eTec wins if both flags are true. When no source
        /// matches the name, the empty FileName created by the search comes back, while for Smc
        /// tools the executable's folder is returned whatever the name is.
        /// </summary>
        public static FileName GetNamedDirectory(
            string name, bool isEtecTools, bool isSmcTools
            )
        {
            FileName dirName = null;
            List<string> versionList = null;

            if (isEtecTools)
            {
                GetInstalledEtecVersions(
                     out versionList, name, out dirName
                     );
            }
            else if (isSmcTools)
            {
                GetInstalledSmcVersions(
                     out versionList, name, out dirName
                     );
            }
            else
            {
                GetInstalledMc33816Assemblers(
                     out versionList, name, out dirName
                     );
            }

            return dirName;

        } //  GetNamedDirectory



        /// <summary>
        /// An empty tag is passed because only the list is kept. A false flag lists assemblers,
        /// never the Smc list.
        /// </summary>
        public static List<string> GetVersionNameList(bool isEtecTools)
        {
            List<string> versionList = null;
            FileName dirName = null;

            if (isEtecTools)
            {
                GetInstalledEtecVersions(
                     out versionList, "", out dirName
                     );
            }
            else
            {
                GetInstalledMc33816Assemblers(
                     out versionList, "", out dirName
                     );

            }

            return versionList;

        } //  GetVersionNameList



        /// <summary>
        /// Turns a version label into a sort key, key = (major*100 + minor)*100 + letter offset.
        /// For "Version 2.60C" there is one "Version" match, the trailing C gives 2 and the digit
        /// runs 2 and 60 give (200+60)*100+2 = 26002.
        /// </summary>
        private static int GetVersionVal(string versionStr)
        {
            // Because the sort in GetInstalledEtecVersions is descending on this key,
            // "Development" goes below everything and "Default" above every real version.
            if (AshUtil.StrEqualsCaseIgnore(versionStr, "Development"))
                return -10000000;
            else if (AshUtil.StrEqualsCaseIgnore(versionStr, "Default"))
                return 10000000;

            int result = -2000;

            Regex vClassR = new Regex(
                "Version [0-9]+.[0-9]+",
                RegexOptions.CultureInvariant
                );

            MatchCollection collection = vClassR.Matches(versionStr);
            // Labels without exactly one "Version x.y" match get -2000, which sorts after every
            // real version but before -3000 and Development.
            if (collection.Count != 1)
            {
                return -2000;
            }

            int bVal = 0;
            // The match above guarantees a non-empty string here. A trailing letter is a build
            // suffix (A=0, B=1, and so on); a trailing digit leaves the offset at 0.
            char lastStrChr = versionStr[versionStr.Length - 1];
            if ((lastStrChr >= 'A') && (lastStrChr <= 'Z') ||
                (lastStrChr >= 'a') && (lastStrChr <= 'z'))
            {
                lastStrChr = Char.ToUpper(lastStrChr, CultureInfo.InvariantCulture);
                bVal = (int)lastStrChr - (int)'A';
            }

            Regex wordNum = new Regex(
                "[0-9]+",
                RegexOptions.CultureInvariant
                );

            collection = wordNum.Matches(versionStr);
            // Exactly two digit runs are needed, so "Version 2.60.1" has three and gets -3000.
            if (collection.Count == 2)
            {
                short vMajor = Int16.Parse(collection[0].ToString());
                int vMinor = Int16.Parse(collection[1].ToString());

                result = ((vMajor * 100) + vMinor) * 100 + bVal;
            }
            else
            {
                result = -3000;
            }

            return result;
        } //  GetVersionVal



        /// <summary>
        /// Collects usable eTec compiler versions in four passes: the ETEC_BIN default, a
        /// Development entry for builds run from listed folders, registry subkeys, and then
        /// COMPILER_ASH_ environment variables. Each pass opens dirName on a case-insensitive name
        /// match, so the last matching source wins. Always returns PASS.
        /// </summary>
        private static PASSFAIL GetInstalledEtecVersions(
            out List<string> versionList,
            string findTag,
            out FileName dirName
            )
        {
            // The outputs are new on every call, so a tag that matches nothing yields an empty
            // FileName.
            versionList = new List<string>();
            dirName = new FileName();

            string defaultName;
            FileName defaultDirName;


            // The default is listed even when its folder is missing, because GetDefaultETecName
            // still passes then. An empty tag selects it.
            if (GetDefaultETecName(
                out defaultName, out defaultDirName
                ) == PASSFAIL.PASS)
            {
                versionList.Add(defaultName);
                if (
                    (!AshUtil.IsValidStr(findTag)) ||
                    (AshUtil.StrEqualsCaseIgnore(findTag, defaultName))
                    )
                {
                    dirName.Open(defaultDirName.Read());
                }
            }


            //  Does MTDT let the developer use a dev version?
            string built_to_path = System.Reflection.Assembly.GetExecutingAssembly().Location;
            try
            {
                // Development appears only when the running assembly sits under one of these
                // folder fragments, and its folder is the assembly's own directory. Since IndexOf
                // must be above 0, the fragment cannot start at the first character. Only an
                // explicit "Development" tag selects it, never an empty tag.
                if ( (built_to_path.IndexOf( "BELREZA\\Builds", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt_0", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt_1", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt_2", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt_3", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt_4", StringComparison.OrdinalIgnoreCase ) > 0) ||
                     (built_to_path.IndexOf( "temp\\Mtdt_5", StringComparison.OrdinalIgnoreCase ) > 0)
                     )
                {
                    versionList.Add( "Development" );
                    if (AshUtil.StrEqualsCaseIgnore( findTag, "Development" ))
                    {
                        dirName.Open( built_to_path );
                        dirName.StripToDir();
                    }
                }
            }
            catch (Exception e)
            {
                Gasket.Bug( e, 1111152130u ); //  so far I haven't seen this happen.
            }


            // Each subkey name under this HKLM key is listed as a version label, and its
            // InstallationDirectory value gives the folder.
            const string regSubkeyStr = "SOFTWARE\\BELREZA\\eTPU Compiler";

            using (RegistryKey installedVersionRegKey =
                        Registry.LocalMachine.OpenSubKey(regSubkeyStr))
            {
                // This flag is local, so the message can reappear on every call. The catch sits
                // outside the loop, so within one call the first exception, such as a subkey that
                // cannot be opened or lacks the value, ends the scan of the remaining subkeys.
                bool hasUserNoticedPermissionProblemYet = false;

                if (installedVersionRegKey != null)
                {
                    try
                    {
                        foreach (string name in installedVersionRegKey.GetSubKeyNames())
                        {
                            using (RegistryKey subkey = installedVersionRegKey.OpenSubKey(name))
                            {
                                FileName installDir = new FileName(
                                     subkey.GetValue("InstallationDirectory").ToString()
                                    );

                                installDir.AddTrailingSlash();
                                // Versions whose folder no longer exists are dropped without a
                                // message.
                                if (installDir.IsDirExist)
                                {
                                    versionList.Add(name);
                                    if (AshUtil.StrEqualsCaseIgnore(findTag, name))
                                    {
                                        dirName.Open(installDir.Read());
                                    }
                                }
                            }
                        } //  foreach subkey string

                    } //  try
                    catch
                    {
                        if (!hasUserNoticedPermissionProblemYet)
                        {
                            Gasket.Error(ETEC_INSTALL_DIR_STR);
                        }
                        hasUserNoticedPermissionProblemYet = true;
                        //  Presumably this is okay according to my explorations
                    } //  catch

                } //  If we have a RegKey

            } //  using


            //  These may or may not point to the default, and may or may not be valid...
            string tooFarFromGoodName = "";
            // Matches names such as COMPILER_ASH_260C, where the digits give the version and the
            // letters give the build.
            Regex compilerIdentifierRegex = new Regex(
                "COMPILER_ASH_(?<version>[0-9]+)(?<build>[a-zA-Z]+)",
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant
                );

            // Each variable is tried on its own, and any exception just skips that variable.
            foreach (DictionaryEntry envVar in Environment.GetEnvironmentVariables())
            {
                try
                {
                    MatchCollection collection = compilerIdentifierRegex.Matches(envVar.Key.ToString());
                    if (collection.Count == 1)
                    {
                        FileName potenticalDir
                            = new FileName(envVar.Value.ToString());
                        // The variable may point at the compiler executable rather than its
                        // folder, so it is cut back to the folder before the existence check.
                        if (AshUtil.StrEqualsCaseIgnore(potenticalDir.Name, "ETEC_CC.EXE"))
                        {
                            potenticalDir.StripToDir();
                        }
                        potenticalDir.AddTrailingSlash();

                        // Missing folders are gathered into one text for a single warning after
                        // the loop.
                        if (!potenticalDir.IsDirExist)
                        {
                            tooFarFromGoodName = tooFarFromGoodName + "    " + potenticalDir.Read()
                                + Environment.NewLine;
                        }
                        else
                        {
                            Match match = collection[0];
                            int version;
                            if (Int32.TryParse(
                                match.Groups["version"].ToString(),
                                out version
                                ))
                            {
                                // The version digits split as major = version/100 and minor =
                                // version%100, so 260 gives 2 and 60.
                                int vMajor = version / 100;
                                int vMinor = version % 100;

                                char buildChar;
                                // Char.TryParse accepts exactly one character, so a build part of
                                // two or more letters makes the variable be skipped. The character
                                // code, such as 67 for C, is what goes to
                                // MakeVersionStringMiddling.
                                if (Char.TryParse(
                                    match.Groups["build"].ToString().ToUpper(),
                                    out buildChar
                                    ))
                                {
                                    int buildIndex = (int)buildChar;

                                    string sysBuildStr = "System "
                                        + AshUtil.MakeVersionStringMiddling(vMajor, vMinor, buildIndex);

                                    versionList.Add(sysBuildStr);
                                    if (AshUtil.StrEqualsCaseIgnore(findTag, sysBuildStr))
                                    {
                                        dirName.Open(potenticalDir.Read());
                                    }
                                }

                            } //  If Int32 tryParse works...

                        } //  If Dir exists...

                    } //  If the regex matches to a system var

                } //  try
                catch
                {
                } //  catch
            }

            // Warns once per process, even if later calls find different missing folders.
            if ((AshUtil.IsValidStr(tooFarFromGoodName)) &&
                (!_isWarnedBadSystemVariableWarnedOnce))
            {
                _isWarnedBadSystemVariableWarnedOnce = true;
                Gasket.Warning(
                     "The following directory(s) are listed as containing the ETEC Compiler " +
                     "toolset in the system's environment variable, however the directory(s) "
                     + "do not exist:"
                     + Environment.NewLine
                     + Environment.NewLine
                     + tooFarFromGoodName
                     );
            }

            //  Sort by eTec tools version numbers.
            versionList.Sort(
                delegate(string s1, string s2)
                {
                    // The reversed difference sorts in descending order: Default first, then real
                    // versions newest first, then unparsed labels, with Development last. The keys
                    // are small enough that the difference cannot overflow an int.
                    return GetVersionVal(s2) - GetVersionVal(s1);
                }
            );

            return PASSFAIL.PASS;
        } //  GetInstalledEtecVersions



        //
        //  This is very fake,
        //    The build tools (unlike the eTecs) are in fact eliazable...
        //
        private static PASSFAIL GetInstalledSmcVersions(
             out List<string> versionList,
             string findTag,
             out FileName dirName
             )
        {
            // No search is done. The only entry is "Default", the folder is always the
            // executable's directory, and findTag is ignored.
            versionList = new List<string>();
            dirName = new FileName(Application.ExecutablePath);
            dirName.StripToDir();

            string vName = "Default";
            versionList.Add(vName);

            return PASSFAIL.PASS;

        } //  GetInstalledSmcVersions



        /*  This function is intended to return productless tools
         *  named Asm816 and EnvSetup,
         *  and sometimes ausyFlsh_fb_FMLV_sr4.
         */
        private static PASSFAIL GetInstalledMc33816Assemblers(
             out List<string> versionList,
             string findTag,
             out FileName dirName
             )
        {
            // Checks three sources in order: Asm816.exe beside the executable, the
            // AUSY_SPD816_ASM_DIR variable, and then the Config Tool registry entry.
            versionList = new List<string>();
            List<FileName> potentialBuildTools = new List<FileName>();
            dirName = new FileName();

            string defaultName = null;
            FileName defaultDirName = null;

            //  The Asm816 and EnvSetup may not be in the usual spot,
            //  so check our exe location...
            defaultName = "Default";
            defaultDirName = FileName.ExeDir;
            FileName file = new FileName();
            file.MakeNewFilename(defaultDirName, "Asm816.exe");
            // A missing Asm816.exe is reported as an error on every call, but the other two
            // sources are still searched.
            if (!file.IsExist)
            {
                Gasket.Error(
                    "Unable to find the BELREZA MC33816 Assembler, was it installed properly?" + Environment.NewLine + Environment.NewLine +
                    "    " + file.Read()
                    );
            }
            else
            {
                potentialBuildTools.Add(new FileName(defaultDirName.Read()));
                versionList.Add(defaultName);
                // With an empty tag each source that passes reopens dirName, so the last one found
                // wins. If all three exist, the Config Tool folder is returned for an empty tag.
                if ((!AshUtil.IsValidStr(findTag)) ||
                    (AshUtil.StrEqualsCaseIgnore(findTag, defaultName)))
                {
                    dirName.Open(defaultDirName.Read());
                }
            }


            if (GetDefaultAusyName(
                out defaultName, out defaultDirName
                ) == PASSFAIL.PASS)
            {
                potentialBuildTools.Add(new FileName(defaultDirName.Read()));
                versionList.Add(defaultName);
                if ((!AshUtil.IsValidStr(findTag)) ||
                    (AshUtil.StrEqualsCaseIgnore(findTag, defaultName)))
                {
                    dirName.Open(defaultDirName.Read());
                }
            }

            if (GetConfigToolAusyName(
                out defaultName, out defaultDirName)
                == PASSFAIL.PASS)
            {
                potentialBuildTools.Add(new FileName(defaultDirName.Read()));
                versionList.Add(defaultName);
                if ((!AshUtil.IsValidStr(findTag)) ||
                     (AshUtil.StrEqualsCaseIgnore(findTag, defaultName))
                     )
                {
                    dirName.Open(defaultDirName.Read());
                }
            }

            // Trims the list to its first entry, so callers see at most one name even when dirName
            // came from a later source.
            while(versionList.Count > 1)
            {
                versionList.RemoveAt(1);
            } //  While we have some versions queued up

            return PASSFAIL.PASS;

        } //  GetInstalledMc33816Assemblers



        /// <summary>
        /// Reads ETEC_BIN as the default compiler folder. Returns FAIL only when the variable is
        /// unset or empty, so a set variable passes even if its folder is missing. Errors are
        /// raised only when ProjectFile reports an eTec target.
        /// </summary>
        private static PASSFAIL GetDefaultETecName(
            out string name, out FileName dirName
            )
        {
            bool isAnyETpuTargetUsingETec = ProjectFile.IsAnyETpuTargetUsingETec();
            name = "Default";
            dirName = new FileName();

            string envvar = System.Environment.GetEnvironmentVariable("ETEC_BIN");

            if ((envvar == null) || (envvar.Length < 1))
            {
                if (isAnyETpuTargetUsingETec)
                {
                    Gasket.Error(
                          "The default ETEC Compiler installation cannot be found!" + Environment.NewLine +
                          Environment.NewLine +
                          "This may prevent the pre-installed demos from working correctly" + Environment.NewLine +
                          "and (unless you are using a different eTPU compiler) prevents DevTool from running." + Environment.NewLine +
                          Environment.NewLine +
                          "The problem is that the 'ETEC_BIN' environment variable does not exist." + Environment.NewLine +
                          Environment.NewLine +
                          "This can occur when no ETEC compiler has been installed" + Environment.NewLine +
                          "or when the ETEC compiler has been un-installed." + Environment.NewLine +
                          Environment.NewLine +
                          "Suggestion:" + Environment.NewLine +
                          "    Install the ETEC Compiler" + Environment.NewLine
                          );
                }
                return PASSFAIL.FAIL;
            }

            int strSize = envvar.Length;
            // Surrounding double quotes are removed, so "C:\x" becomes C:\x. The last character is
            // removed first so the start index stays valid.
            if ((envvar[0] == '"') && (envvar[strSize - 1] == '"'))
            {
                envvar = envvar.Remove(strSize - 1);
                envvar = envvar.Remove(0, 1);
            }

            dirName.Open(envvar);
            dirName.AddTrailingSlash();
            if (!dirName.IsDirExist)
            {
                // The flag is set only inside the eTec-target branch, so a missing folder seen
                // with no such target does not use up the one-time error.
                if (!_badETecBinStrWarnedOnce)
                {
                    if (isAnyETpuTargetUsingETec)
                    {
                        _badETecBinStrWarnedOnce = true;
                        Gasket.Error(
                              "The directory pointed to by the 'ETEC_BIN' environment variable does not exist!" + Environment.NewLine +
                              "Specifically, directory  '" + dirName.Read() + "'  does not exist" + Environment.NewLine +
                              Environment.NewLine +
                              "This can occur when the latest-installed ETEC compiler has been un-installed" + Environment.NewLine +
                              "or when no ETEC compiler has been installed." + Environment.NewLine +
                              Environment.NewLine +
                              "Suggestion 1:" + Environment.NewLine +
                              "    Re-Install the prefered version of the ETEC compiler thereby re-creating the ETEC_BIN variable" + Environment.NewLine +
                              Environment.NewLine +
                              "Suggestion 2:" + Environment.NewLine +
                              "    Point the ETEC_BIN environment variable to the prefered ETEC compiler location"
                              );
                    } //  If real eTec targets...
                } //  if warned once...
            } //  Could not find the default etec compiler

            return PASSFAIL.PASS;

        } //  GetDefaultETecName



        /// <summary>
        /// Uses the same quote handling as GetDefaultETecName, but fails without a message when the
        /// variable is unset or its folder is missing. dirName is closed in that case, so nothing
        /// is listed.
        /// </summary>
        private static PASSFAIL GetDefaultAusyName(
            out string name, out FileName dirName
            )
        {
            name = "System (Env=AUSY_SPD816_ASM_DIR)";
            dirName = new FileName();

            //  Let's start with the ausy name.
            string envvar = System.Environment.GetEnvironmentVariable("AUSY_SPD816_ASM_DIR");

            if (envvar == null || envvar.Length < 1)
            {
                return PASSFAIL.FAIL;
            }

            int strSize = envvar.Length;
            if (envvar[0] == '"' && envvar[strSize - 1] == '"')
            {
                envvar = envvar.Remove(strSize - 1);
                envvar = envvar.Remove(0, 1);
            }

            dirName.Open(envvar);
            dirName.AddTrailingSlash();
            if (!dirName.IsDirExist)
            {
                dirName.Close();
                return PASSFAIL.FAIL;
            }

            return PASSFAIL.PASS;

        } //  GetDefaultAusyName



        //  Not sure I like introducing the config
        //  into the list of assemblers, but since shareware IDEs often
        //  must live in the programfiles portion of the Windows structure
        //  and, ironically, Vista and Windows7 (and later) will return the
        //  registry information of a 32-bit program just fine, but in 64-bit
        //  land, programs aren't allowed to write to programfiles. And since
        //  we rarely write, I'm just gonna allow the assembler to find the
        //  "Config Tool" so that basically it can compile using the
        //  assembler installation without it physically knowing the shareware
        //  was there.
        //
        private static PASSFAIL GetConfigToolAusyName(
            out string name, out FileName dirName
            )
        {
            // Returns PASS only when the registry installation folder exists and has an
            // "assembler" subfolder. dirName then points at that subfolder.
            name = "Config Tool";
            dirName = new FileName();

            try
            {
                string keyName = "InstallationDirectory";

                // The sentinel is also passed as the GetValue default, so an absent value leaves
                // it unchanged and counts as not installed.
                string value = "InvalidKeyName";

                try
                {
                    // Read failures are swallowed here, which leaves the sentinel and falls
                    // through to FAIL.
                    value = Registry.GetValue("HKEY_LOCAL_MACHINE\\Software\\freescale\\816DevStudio", keyName, "InvalidKeyName") as string;
                }
                catch
                {
                }

                if (!AshUtil.StrEqualsCaseIgnore( value, "InvalidKeyName" ))
                {
                    dirName.Open( value );
                    dirName.AddTrailingSlash();
                    if(dirName.IsDirExist)
                    {
                        dirName.AddToName( dirName, "assembler" );
                        dirName.AddTrailingSlash();
                        if (dirName.IsDirExist)
                        {
                            return PASSFAIL.PASS;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Gasket.Bug( ex, 2098842139u ); //  I can crash in here...
            }


            return PASSFAIL.FAIL;
        }



        /// <summary>
        /// Reads CurrentVersion under the HKLM Java key. Any non-empty value counts as installed,
        /// even if no version number can be parsed from it.
        /// </summary>
        public static bool IsJavaInstalled()
        {
            bool isJavaInstalled = false;

            try
            {
                RegistryKey jkey = Registry.LocalMachine.OpenSubKey(
                    "SOFTWARE\\Javasoft\\Java Runtime Environment"
                    );

                if (jkey != null)
                {
                    string str = jkey.GetValue("CurrentVersion").ToString();
                    if (AshUtil.IsValidStr(str))
                    {
                        isJavaInstalled = true;

                        // For "1.8", verHi becomes 1 and verLo becomes 8; only the first
                        // dot-separated pair is read.
                        Regex versionRegexAtor = new Regex(
                            "(?<verHi>[0-9]+)\\.((?<verLo>[0-9]+))+",
                            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant
                            );

                        MatchCollection collection = versionRegexAtor.Matches(str);
                        // With no match, or more than one, the static fields keep their earlier
                        // values (-1 at start), so the text can read "Java Version -1.-1
                        // installed".
                        if (collection.Count == 1)
                        {
                            Match match = collection[0];

                            Group group = match.Groups["verHi"];
                            Group group2 = match.Groups["verLo"];

                            if (group.Success)
                            {
                                _javaVersionHi = Int32.Parse(group.ToString());
                            }

                            if (group2.Success)
                            {
                                _javaVersionLo = Int32.Parse(group2.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception keeps isJavaInstalled as it stood: false if it happened before the
                // value was checked, true if it happened during version parsing.
                Gasket.Bug( e, 2680938380u ); //  so far I haven't seen this happen.
            }


            // The summary text is pushed whatever the outcome, including after a caught exception.
            Program.SetJavaStr((!isJavaInstalled)
                ? "Java is NOT installed!"
                : "Java Version " + _javaVersionHi.ToString() + "." + _javaVersionLo.ToString() + " installed");

            return isJavaInstalled;

        } //  IsJavaInstalled



    } //  class
} //  namespace

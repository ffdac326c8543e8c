/*
 * Remembers the last folder or file used for each kind of file and suggests a starting folder for
 * it. One instance must be constructed first: it stores itself in a static field that every static
 * method reads through GetReference. GetReference maps each file type to one stored name, with
 * several types sharing one. Get layers its guesses so that later ones win: the documents folder,
 * then the open project's folder, then the folder of the last file of that type. SetFromFile
 * records only folders for accepted types, SetRaw stores whatever it is given, and GetRaw returns
 * a new FileName.
 */
using System;

namespace DevTool
{
    internal class BestDirectory
    {
        /// <summary>
        /// Set by the constructor and read by every static method; a later instance replaces it.
        /// </summary>
        static BestDirectory _i = null;
        FileName _lastProjectFile = new FileName();
        FileName _lastExeFromLinkFile = new FileName();
        FileName _lastExeFromBatFile = new FileName();
        FileName _lastMtdtBuildFile = new FileName();
        FileName _lastConsoleBatFile = new FileName();
        FileName _lastPrimaryScriptFile = new FileName();
        FileName _lastStartupScriptFile = new FileName();
        FileName _lastVectorFile = new FileName();
        FileName _lastCircuitFile = new FileName();
        FileName _lastStateMachineETpuFile = new FileName();
        FileName _lastStateMachineSpd816File = new FileName();
        FileName _lastSourceFile = new FileName();
        FileName _lastHtmlFile = new FileName();
        FileName _lastTextFile = new FileName();
        FileName _lastCodeCoverageFile = new FileName();
        FileName _lastCodeLoadFile = new FileName();
        FileName _lastSymbolTableFile = new FileName();
        FileName _lastTraceBufferFile = new FileName();
        FileName _lastGraphicImageFile = new FileName();


        /// <summary>
        /// Checks that every UniversalFileType value, Invalid included, maps to a stored name. Each
        /// unmapped value is reported through Gasket.Bug, so an enum value without a field shows up
        /// as soon as the instance is built.
        /// </summary>
        public BestDirectory()
        {
            _i = this;

            foreach (UniversalFileType x in ((UniversalFileType[])Enum.GetValues(typeof(UniversalFileType))))
            {
                if (GetReference(x) == null)
                    Gasket.Bug("Missing file type, GetBestDirectory();  " + x.ToString());
            }
        }

        public static string Get(UniversalFileType fileType)
        {
            // Fallback used when even the documents folder lookup throws.
            string bestDir = @"c:\";

            try
            {
                // if no project name, then default to personal "my documents" or "c:\"
                try
                {
                    bestDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }
                catch
                {
                }

                // if a project is open, use that project for the directory.
                FileName projFileName = ProjectFile.GetProjectFileName();
                // The project's folder is used only if it exists on disk.
                projFileName.StripToDir();
                if (projFileName.IsDirExist)
                    bestDir = projFileName.Read();

                // second guess is the most recently used type
                FileName tempFileName = new FileName(GetReference(fileType).Read());
                // The stored name for this type outranks the project folder when its folder still
                // exists. For MtdtBuild, a missing folder falls back to the build scripts folder,
                // which then also outranks the project folder.
                if (tempFileName != null)
                {
                    tempFileName.StripToDir();
                    tempFileName.RemoveTrailingSlash();
                    if (tempFileName.IsDirExist)
                        bestDir = tempFileName.Read();
                    else
                        if (fileType == UniversalFileType.MtdtBuild)
                            bestDir = FileName.BuildScriptsDir.Read();
                }
            }
            catch (Exception e)
            {
                // Any failure is reported, and the best folder found so far is returned.
                Gasket.Bug(e, 1203988253u);
            }
            return bestDir;
        }

        public static void SetFromFile(UniversalFileType fileType, FileName newFileName, bool fileMustExist)
        {
            // Build script types, project types, Invalid, badly formed names and, when
            // fileMustExist is set, missing files are never recorded here.
            bool invalidType = (
                fileType == UniversalFileType.MtdtBuild ||
                fileType == UniversalFileType.Invalid ||
                LookupFileInfo.IsProjectFile(fileType) ||
                newFileName.IsValidName() == false ||
                (fileMustExist && !newFileName.IsExist));

            if (!invalidType)
            {
                FileName fn = GetReference(fileType);
                if (fn != null)
                {
                    fn.Open(newFileName.Read());
                    // Only the folder part is kept, so Get later works with a folder.
                    fn.StripToDir();
                }
            }
        }

        /// <summary>
        /// Unlike SetFromFile, this does no filtering and keeps the name whole; a type with no
        /// stored name is ignored.
        /// </summary>
        public static void SetRaw(UniversalFileType fileType, FileName newFileName)
        {
            FileName fnUpdate = GetReference(fileType);
            if (fnUpdate != null)
            {
                fnUpdate.Open(newFileName.Read());
            }
        }

        // used for accessing, but not updating, like C:\USERS\PUBLIC\"
        public static FileName GetRaw(UniversalFileType fileType)
        {
            FileName fn = new FileName();
            if (fileType != UniversalFileType.Invalid)
            {
                // Source, build script, project and Invalid types get the new FileName with
                // nothing opened. Other types get it opened on the stored name when that name is
                // valid, so changing the result leaves the stored name alone.
                if (fileType != UniversalFileType.SourceAsmETpu &&
                    fileType != UniversalFileType.SourceAsmCpu32 &&
                    fileType != UniversalFileType.SourceAsm816 &&
                    fileType != UniversalFileType.SourceC &&
                    fileType != UniversalFileType.MtdtBuild &&
                    !LookupFileInfo.IsProjectFile(fileType))
                {
                    FileName fnTemp = GetReference(fileType);
                    if (fnTemp != null && fnTemp.IsValidName())
                    {
                        fn.Open(fnTemp.Read());
                    }
                }
            }
            return fn;
        }

        /// <summary>
        /// Checks run top to bottom and the first match wins, so a type that passes an earlier
        /// LookupFileInfo category test gets that category's name even if it is listed further
        /// down. Invalid shares the project name, all source types share one name and all image
        /// types share another. Any type not listed gives null, which the constructor reports.
        /// </summary>
        private static FileName GetReference(UniversalFileType fileType)
        {
            if (fileType == UniversalFileType.Invalid)
                return _i._lastProjectFile;
            else if (LookupFileInfo.IsProjectFile(fileType))
                return _i._lastProjectFile;
            else if (LookupFileInfo.IsInternalBuildExeFile(fileType))
                return _i._lastExeFromLinkFile;
            else if (fileType == UniversalFileType.ExternalBuildExe)
                return _i._lastExeFromBatFile;
            else if (fileType == UniversalFileType.ConsoleBat)
                return _i._lastConsoleBatFile;
            else if (fileType == UniversalFileType.MtdtBuild)
                return _i._lastMtdtBuildFile;
            else if (LookupFileInfo.IsPrimaryScriptFile(fileType))
                return _i._lastPrimaryScriptFile;
            else if (LookupFileInfo.IsStartupScriptFile(fileType))
                return _i._lastStartupScriptFile;
            else if (LookupFileInfo.IsVectorFile(fileType))
                return _i._lastVectorFile;
            else if (fileType == UniversalFileType.Circuit)
                return _i._lastCircuitFile;
            else if (fileType == UniversalFileType.Html)
                return _i._lastHtmlFile;
            else if (fileType == UniversalFileType.SourceH ||
                     fileType == UniversalFileType.SourceAsmGtm ||
                     fileType == UniversalFileType.SourceAsm816 ||
                     fileType == UniversalFileType.SourceAsmCpu32 ||
                     fileType == UniversalFileType.SourceAsmETpu ||
                     fileType == UniversalFileType.SourceC)
                return _i._lastSourceFile;
            else if (fileType == UniversalFileType.StateMachineSpd816)
                return _i._lastStateMachineSpd816File;
            else if (fileType == UniversalFileType.StateMachineETpu)
                return _i._lastStateMachineETpuFile;
            else if (fileType == UniversalFileType.ImageEmf ||
                     fileType == UniversalFileType.ImageGif ||
                     fileType == UniversalFileType.ImageJpg ||
                     fileType == UniversalFileType.ImageBmp ||
                     fileType == UniversalFileType.ImagePng)
                return _i._lastGraphicImageFile;
            else if (fileType == UniversalFileType.TraceLog)
                return _i._lastTraceBufferFile;
            else if (fileType == UniversalFileType.SymbolTableReport)
                return _i._lastSymbolTableFile;
            else if (fileType == UniversalFileType.CodeLoadReport)
                return _i._lastCodeLoadFile;
            else if (fileType == UniversalFileType.CodeCoverageStatsReport)
                return _i._lastCodeCoverageFile;
            else if (fileType == UniversalFileType.Text)
                return _i._lastTextFile;
            else
                return null;
        }
    }
}

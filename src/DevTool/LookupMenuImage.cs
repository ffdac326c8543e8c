/*
 * Looks up the menu bitmap for a project file or a tool window tab. The static constructor fills
 * two lists of key/bitmap pairs once, before first use, through the Add overloads, which report a
 * repeated key through Gasket.Bug. FromFileSuffix first classifies the file name with
 * ProjectFile.GetFileType and then scans the file list, while FromTabType scans the tab list. Both
 * hand the bitmap back through an out parameter and return FAIL with a null bitmap when the key
 * has no entry.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DevTool
{
    /// <summary>
    /// Since it is a pain to determine the file type from the name, Lookup tables belong here.
    /// </summary>
    internal class LookupMenuImage
    {
        #region PRIVATE - STATIC CONSTRUCTOR

        /// <summary>
        /// Both lists must exist before the first Add, because every Add scans its list for
        /// duplicates before appending.
        /// </summary>
        static LookupMenuImage()
        {
            _fileTypeVsImageList = new List<FileTypeData>();
            _windowTypeTypeVsImageList = new List<WindowTypeImageData>();

            // Several keys may share one bitmap; only the key is checked for repeats, never the
            // bitmap.
            Add(UniversalFileType.StateMachineETpu, Properties.Resources.ProjImageSourceState);
            Add(UniversalFileType.StateMachineSpd816, Properties.Resources.ProjImageSourceState);

            Add(UniversalFileType.SourceC, Properties.Resources.ProjImageSourceC);
            Add(UniversalFileType.SourceH, Properties.Resources.ProjImageSourceH);
            Add(UniversalFileType.SourceAsmETpu, Properties.Resources.ProjImageSourceAsm);
            Add(UniversalFileType.SourceAsmCpu32, Properties.Resources.ProjImageSourceAsm);
            Add(UniversalFileType.SourceAsmGtm, Properties.Resources.ProjImageSourceAsm);
            Add(UniversalFileType.SourceAsm816, Properties.Resources.ProjImageSourceDfi);

            Add(UniversalFileType.PrimaryScriptETpu, Properties.Resources.ProjImageScript);
            Add(UniversalFileType.PrimaryScriptCpu32, Properties.Resources.ProjImageScript);
            Add(UniversalFileType.PrimaryScriptMc33816, Properties.Resources.ProjImageScript);
            Add(UniversalFileType.PrimaryScriptGtm, Properties.Resources.ProjImageScript);

            Add(UniversalFileType.StartupScriptETpu, Properties.Resources.ProjImageScript);
            Add(UniversalFileType.StartupScriptCpu32, Properties.Resources.ProjImageScript);
            Add(UniversalFileType.StartupScriptMc33816, Properties.Resources.ProjImageScript);
            Add(UniversalFileType.StartupScriptGtm, Properties.Resources.ProjImageScript);

            Add(UniversalFileType.Vector, Properties.Resources.ProjImageVector);
            Add(UniversalFileType.Text, Properties.Resources.ProjImageSourceText);
            Add(UniversalFileType.Html, Properties.Resources.ProjImageHtml);

            // A TabType argument selects the second Add overload, so these entries go into the
            // window list and not the file list.
            Add(TabPageMgr.TabType.LogicAnalyzer, Properties.Resources.Waveform);
            Add(TabPageMgr.TabType.Watch, Properties.Resources.Watch);
            Add(TabPageMgr.TabType.SettingsGrid, Properties.Resources.ProjImageIdeOptions);
        }
        #endregion PRIVATE - STATIC CONSTRUCTOR

        #region PRIVATE - STATIC DATA

        /// <summary>
        /// Pairs one file type with its bitmap; the list holds one such entry per type.
        /// </summary>
        private class FileTypeData
        {
            public UniversalFileType _fileType;
            public Bitmap _bitMap;

            public FileTypeData(UniversalFileType fileType, Bitmap bitMap)
            {
                _fileType = fileType;
                _bitMap = bitMap;
            }
        }
        private static List<FileTypeData> _fileTypeVsImageList;

        /// <summary>
        /// The same pairing, keyed by window tab type.
        /// </summary>
        private class WindowTypeImageData
        {
            public TabPageMgr.TabType _tabType;
            public Bitmap _bitMap;

            public WindowTypeImageData(TabPageMgr.TabType tabType, Bitmap bitMap)
            {
                _tabType = tabType;
                _bitMap = bitMap;
            }
        }
        private static List<WindowTypeImageData> _windowTypeTypeVsImageList;

        #endregion PRIVATE - STATIC DATA

        #region PRIVATE - STATIC METHODS

        /// <summary>
        /// Each new key is compared with every earlier entry, so building the table is quadratic in
        /// its size; the append below does not depend on the outcome of the scan.
        /// </summary>
        private static void Add(UniversalFileType fileType, Bitmap bitmap)
        {
            foreach (FileTypeData data in _fileTypeVsImageList)
            {
                if (fileType == data._fileType)
                {
                    Gasket.Bug("Duplicate in _fileTypeVsImageList: " + fileType.ToString());
                }
            }
            _fileTypeVsImageList.Add(new FileTypeData(fileType, bitmap));
        }

        private static void Add(TabPageMgr.TabType tabType, Bitmap bitmap)
        {
            foreach (WindowTypeImageData data in _windowTypeTypeVsImageList)
            {
                if (tabType == data._tabType)
                {
                    Gasket.Bug("Duplicate in _windowTypeTypeVsImageList: " + tabType.ToString());
                }
            }
            _windowTypeTypeVsImageList.Add(new WindowTypeImageData(tabType, bitmap));
        }

        #endregion PRIVATE - STATIC METHODS

        #region PUBLIC - STATIC MEMBERS

        /// <summary>
        /// A file type with no entry ends in FAIL and leaves bitmap null, so callers must check the
        /// result before using the bitmap.
        /// </summary>
        public static PASSFAIL FromFileSuffix(FileName fileName, out Bitmap bitmap)
        {
            bitmap = null;
            UniversalFileType ufileType = ProjectFile.GetFileType(fileName);

            foreach (FileTypeData data in _fileTypeVsImageList)
            {
                // The scan does not stop at a match, so if a key were present twice the last entry
                // would win; Add reports such repeats while the table is built.
                if (ufileType == data._fileType)
                {
                    bitmap = data._bitMap;
                }
            }
            // A null bitmap doubles as the not-found marker for the return value.
            if (bitmap == null)
            {
                return (PASSFAIL.FAIL);
            }

            return (PASSFAIL.PASS);
        }

        /// <summary>
        /// Works like FromFileSuffix, but is keyed directly by the tab type with no name
        /// classification.
        /// </summary>
        public static PASSFAIL FromTabType(TabPageMgr.TabType tabType, out Bitmap bitmap)
        {
            bitmap = null;
            foreach (WindowTypeImageData data in _windowTypeTypeVsImageList)
            {
                if (tabType == data._tabType)
                {
                    bitmap = data._bitMap;
                }
            }
            if (bitmap == null)
            {
                return (PASSFAIL.FAIL);
            }
            return (PASSFAIL.PASS);
        }

        #endregion PUBLIC - STATIC MEMBERS
    }
}

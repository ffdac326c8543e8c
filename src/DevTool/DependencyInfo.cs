/*
 * One file a project node depends on, with the last-write time (UTC) the program last knew for
 * it. The file watcher compares that time with the file on disk: when they differ the file has
 * changed or gone. A file that does not exist is stamped DateTime.MinValue, so a file that stays
 * missing counts as up to date.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DevTool
{
    internal class DependencyInfo
    {
        private readonly FileName _fileName;
        private DateTime _lastWriteTimestampUtc;

        /// <summary>
        /// Stamped with the file's present last-write time, so it starts up to date.
        /// </summary>
        public DependencyInfo(string fileNameStr)
        {
            _fileName = new FileName(fileNameStr);
            _lastWriteTimestampUtc = ReadTimestampUtc(_fileName);
        }

        public DependencyInfo(FileName fileName, DateTime lastWriteTimestampUtc)
        {
            _fileName = new FileName(fileName == null ? "" : fileName.Read());
            _lastWriteTimestampUtc = lastWriteTimestampUtc;
        }

        public FileName GetFileName
        {
            get { return _fileName; }
        }

        public bool IsSameFileAs(FileName fileName)
        {
            return _fileName.IsSameName(fileName);
        }

        /// <summary>
        /// True when list (which may be null) holds an entry for fileName.
        /// </summary>
        public static bool IsFileAlreadyInList(FileName fileName, List<DependencyInfo> list)
        {
            if (list == null)
                return false;
            foreach (DependencyInfo di in list)
            {
                if (di.IsSameFileAs(fileName))
                    return true;
            }
            return false;
        }

        public bool IsFileAlreadyInList(List<DependencyInfo> list)
        {
            return IsFileAlreadyInList(_fileName, list);
        }

        /// <summary>
        /// Records a write the program made itself, so it is not taken for an outside change.
        /// </summary>
        public void SetInfo(DateTime lastWriteTimestampUtc)
        {
            _lastWriteTimestampUtc = lastWriteTimestampUtc;
        }

        public void UpdateTimestamp(DateTime lastWriteTimestampUtc)
        {
            _lastWriteTimestampUtc = lastWriteTimestampUtc;
        }

        public bool IsUpToDate()
        {
            return ReadTimestampUtc(_fileName) == _lastWriteTimestampUtc;
        }

        private static DateTime ReadTimestampUtc(FileName fileName)
        {
            return fileName.IsExist ? File.GetLastWriteTimeUtc(fileName.Read()) : DateTime.MinValue;
        }
    }
}

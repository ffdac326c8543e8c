/*
 * One entry of the editor's undo log: what kind of edit it was, the text added or removed, where
 * it started, the first visible line when its group began and the group it belongs to. Entries
 * of one group are undone and redone together. A FileSave entry marks the point where the text
 * matched the file on disk.
 */
namespace DevTool
{
    internal class OneLog
    {
        public enum LogType
        {
            Add,
            Paste,
            DelBuf,
            DelBackspace,
            DelForward,
            FileSave
        }

        private readonly LogType _type;
        public string _string;
        public int _start;
        public int _topLine = -1;

        public OneLog(LogType type, string str, int start, int groupId)
        {
            _type = type;
            _string = str ?? "";
            _start = start;
            GroupId = groupId;
        }

        public int GroupId { get; }

        public int Length
        {
            get { return _string.Length; }
        }

        /// <summary>
        /// Line breaks in the text, i.e. the lines it adds or removes.
        /// </summary>
        public int NumLines
        {
            get
            {
                int count = 0;
                foreach (char c in _string)
                {
                    if (c == '\n')
                        count++;
                }
                return count;
            }
        }

        public bool IsAdd { get { return _type == LogType.Add; } }
        public bool IsPaste { get { return _type == LogType.Paste; } }
        public bool IsAddOrPaste { get { return IsAdd || IsPaste; } }
        public bool IsDelBuf { get { return _type == LogType.DelBuf; } }
        public bool IsDelBackspace { get { return _type == LogType.DelBackspace; } }
        public bool IsDelForward { get { return _type == LogType.DelForward; } }
        public bool IsAnyDelete { get { return IsDelBuf || IsDelBackspace || IsDelForward; } }
        public bool IsFileSave { get { return _type == LogType.FileSave; } }
    }
}

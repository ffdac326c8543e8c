/*
 * One entry of the file watcher's work lists: the dependency to check and what it came from. An
 * entry with start info and a project node first runs the preprocessor to rebuild that node's
 * dependency list; an entry with a tab page refreshes its timestamp from the tab before the check.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace DevTool
{
    internal class FileWatcherInputData
    {
        public DependencyInfo _di;
        public ProcessStartInfo _psi;
        public ProjectTreeNode _node;
        public TabPageInfo _tpi;

        public static void AddFileToList(List<FileWatcherInputData> list, DependencyInfo di, ProcessStartInfo psi, ProjectTreeNode node, TabPageInfo tpi)
        {
            list.Add(new FileWatcherInputData { _di = di, _psi = psi, _node = node, _tpi = tpi });
        }
    }
}

/*
 * Opens a test-vector file in an editor tab and supplies its highlighting word lists. The lists
 * are keywords such as frequency, node and wave, plus patterns for channel pins and thread groups.
 * The type argument is ignored.
 */
using System.Windows.Forms;
using System.Text;                      // StringBuilder

namespace DevTool
{
    class VectorFile : EditableFile
    {
        public VectorFile(TabPage tabPage, FileName fileName, TabControl defaultTabControl)
            : base(tabPage, fileName, EditableFileType.Vector, TabPageMgr.TabType.Vector, defaultTabControl)
        {
            SetSyntaxHighlightDirtyAll(true);
        }

        public override string[] GetKeywordList(UniversalFileType type)
        {
            // Entries may be regular expressions: ch[0-9]*.(in|out) covers names such as ch3.in
            // and ch12.out.
            string[] list = 
            {
                "frequency", "node", "group", "state", "wave", "end", "ch[0-9]*.(in|out)"
            };

            return list;
        }

        public override string[] GetNodeList(UniversalFileType type)
        {
            // Groups such as ThreadsGroupA are shown as nodes, with one capital letter after the
            // prefix.
            string[] list = 
            {
                "ch[0-9]*.(in|out)", "ThreadsGroup[A-Z]"
            };

            return list;
        }
    } // end class VectorFile
} // end namespace DevTool

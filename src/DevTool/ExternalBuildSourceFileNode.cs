/*
 * Creates a project tree node for a source file of an external build; the node has no build tool
 * of its own and takes its tool tip and icon from the file's suffix and type.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    class ExternalBuildSourceFileNode : ProjectTreeNode
    {
        public static ExternalBuildSourceFileNode CreateExternalBuildSourceFileNode(TreeNodeCollection nodes, FileName fileName, ProjectTreeNode parentProjectTreeNode)
        {
            ExternalBuildSourceFileNode projectTreeNode = new ExternalBuildSourceFileNode(nodes, fileName, parentProjectTreeNode);
            // The label shows only the file name, while the full path goes in the tool tip.
            projectTreeNode.Text = fileName.Name;
            projectTreeNode.ContextMenuStrip = MainForm.Form.ProjectPopupMenu;
            return projectTreeNode;
        }

        FileName _fileName = new FileName();

        ExternalBuildSourceFileNode(TreeNodeCollection nodes, FileName fileName, ProjectTreeNode parentProjectTreeNode)
            : base(nodes, "", ProjectFile.NodeType.FolderChildFile, BuildTool.Invalid, parentProjectTreeNode, true)
        {
            _fileName.Open(fileName.Read());
            // The tool tip reads as the file type's text derived from the suffix, followed by the
            // full path, and the icon comes from the node's FileType.
            ToolTipText = LookupFileInfo.FileTypeTextFromFileSuffix(fileName);
            ToolTipText += ": " + fileName.Read();
            ImageIndex = SelectedImageIndex = LookupFileInfo.GetProjectTreeNodeImageIndex(FileType);
        }

        public override String GetFileName()
        {
            return _fileName.Read();
        }

        public override void OverrideFileName(String fn)
        {
            _fileName.Open(fn);
        }
    }
}

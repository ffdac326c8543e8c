/*
 * Creates project tree nodes for code or reference files, labelled and given icons by their build
 * tool. A state-machine node gets a generated child node for its output source, built through the
 * same factory, and is expanded so the child shows. Change can later relabel a node for a new tool
 * or file.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    class CodeOrRefFileTreeNode : ProjectTreeNode
    {
        public static CodeOrRefFileTreeNode CreateCodeOrRefFileTreeNode(TreeNodeCollection nodes, BuildTool buildTool, FileName fileName, ProjectTreeNode parentProjectTreeNode)
        {
            CodeOrRefFileTreeNode projectTreeNode = new CodeOrRefFileTreeNode(nodes, buildTool, fileName, parentProjectTreeNode);
            projectTreeNode.Text = "";
            projectTreeNode.ContextMenuStrip = MainForm.Form.ProjectPopupMenu;
            projectTreeNode.BuildTool = buildTool;
            projectTreeNode.Change(buildTool, fileName);
            // A state-machine file produces a child with the same base name. SMC_SPD816 gives a
            // .psc file built with ASM816, and SMC_ETPU gives a .c file built with ETEC_CC.
            // Any other tool gets the extension ??? and reports a missing-support bug.
            if (projectTreeNode.IsAnyStateMachine == true)
            {
                FileName fname = new FileName(fileName.Read());
                String ext;
                switch (buildTool)
                {
                    case BuildTool.SMC_SPD816: ext = "psc"; break;
                    case BuildTool.SMC_ETPU: ext = "c"; break;
                    default: ext = "???"; break;
                }
                fname.MakeNewExtension(fname, ext);
                BuildTool child_bt;
                switch (buildTool)
                {
                    case BuildTool.SMC_SPD816: child_bt = BuildTool.ASM816; break;
                    case BuildTool.SMC_ETPU: child_bt = BuildTool.ETEC_CC; break;
                    default: child_bt = BuildTool.Invalid; break;
                }
                if (child_bt == BuildTool.Invalid)
                    Gasket.Bug("Missing State Machine Child Support");
                CodeOrRefFileTreeNode child = CodeOrRefFileTreeNode.CreateCodeOrRefFileTreeNode(projectTreeNode.Nodes, child_bt, fname, projectTreeNode);
                projectTreeNode.Expand();
            }
            return projectTreeNode;
        }

        FileName _fileName = new FileName();
        
        CodeOrRefFileTreeNode(TreeNodeCollection nodes, BuildTool buildTool, FileName fileName, ProjectTreeNode parentProjectTreeNode)
            : base(nodes, "", ProjectFile.NodeType.FolderChildFile, buildTool, parentProjectTreeNode, true)
        {
            // Opens the node's own FileName from the given path text. Change, which the factory
            // calls right after, then assigns the passed FileName to _fileName.
            _fileName.Open(fileName.Read());
        }

        public void Change(BuildTool buildTool, FileName fileName)
        {
            _fileName = fileName;
            Text = LookupBuildToolInfo.GetShortDescription(buildTool) + ": " + fileName.Name;
            ToolTipText = LookupBuildToolInfo.GetLongDescription(buildTool) + ": " + fileName.Read();
            int img = LookupBuildToolInfo.GetImageIndex(buildTool);
            // Files with no build tool are shown as plain files: when the name is valid, the icon
            // comes from the file type and the label drops the tool description.
            if (buildTool == BuildTool.None)
            {
                if (fileName.IsValidName())
                {
                    img = LookupFileInfo.GetProjectTreeNodeImageIndex(ProjectFile.GetFileType(fileName));
                    Text = fileName.Name;
                    ToolTipText = "File: " + fileName.Read();
                }
            }
            ImageIndex = SelectedImageIndex = img;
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

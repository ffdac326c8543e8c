/*
 * Shows project source files as tree nodes and keeps a pair of icon indexes per file type. A
 * CodeFileTreeNode takes a build tool and a file name, and Change derives the node's label,
 * tooltip and icon from them. When the node is a state machine, the constructor also adds one
 * child node for the source file generated from it. That child gets a new extension and the
 * matching compiler or assembler. GetFileName gives the node's path back as a string.
 */
using System.Windows.Forms;

namespace DevTool
{
    /// <summary>
    /// Pairs a file type with two image-list indexes, so the tree can show a different icon
    /// depending on whether the file is known to be generated.
    /// </summary>
    public class OneFileImage
    {
        UniversalFileType _fileType;
        int _goodImageIndex;            // image index when we know that we generated the file
        int _badImageIndex;             // image index when we don't know if we generated the file or not

        public UniversalFileType FileType
        {
            get { return _fileType; }
        }

        public int GoodImageIndex
        {
            get { return _goodImageIndex; }
        }

        public int BadImageIndex
        {
            get { return _badImageIndex; }
        }

        // if badImageIndex is -1, we will set it to goodImage
        public OneFileImage(UniversalFileType fileType, int goodImageIndex, int badImageIndex)
        {
            _fileType = fileType;

            _goodImageIndex = goodImageIndex;
            // Any negative badImageIndex falls back to the good one: (SourceC, 4, -1) stores 4 for
            // both, while (SourceC, 4, 7) stores 4 and 7.
            if (badImageIndex >= 0)
            {
                _badImageIndex = badImageIndex;
            }
            else
            {
                _badImageIndex = goodImageIndex;
            }
        }
    }

    /// <summary>
    /// A project tree node for one code file, labelled and iconed from its build tool.
    /// </summary>
    class CodeFileTreeNode : ProjectTreeNode
    {
        FileName    _fileName = new FileName();

        public CodeFileTreeNode(MainForm form, TreeNodeCollection nodes,
            BuildTool buildTool, FileName fileName, ProjectTreeNode parentProjectTreeNode)
            : base(nodes, "", ProjectFile.NodeType.FolderChildFile, buildTool, parentProjectTreeNode, true)
        {
            BuildTool = buildTool;
            _fileName.Open(fileName.Read());

            // Every code file node shares the main form's project popup menu, so menu handlers
            // must work out the clicked node themselves.
            ContextMenuStrip = MainForm.Form.ProjectPopupMenu;

            // Sets the label, tooltip and icon here, so a new node never shows the empty text
            // passed to the base constructor.
            Change(buildTool, fileName);

            //
            // a state machine gets a child node for the source file generated from it
            //
            if (IsAnyStateMachine)
            {
                CodeFileTreeNode child;
                // A separate FileName is built from the path text, so changing its extension
                // leaves this node's name as it is.
                FileName temp = new FileName(fileName.Read());

                // For example, SMC_ETPU with motor.smc gives the child motor.c, built by ETEC_CC,
                // and SMC_SPD816 gives a .psc child, built by ASM816.
                string fileNameExtension = (BuildTool == BuildTool.SMC_ETPU) ? "c" :
                                           (BuildTool == BuildTool.SMC_SPD816) ? "psc" : "???";


                temp.MakeNewExtension(temp, fileNameExtension);

                BuildTool tempBuildTool = (BuildTool == BuildTool.SMC_ETPU) ? BuildTool.ETEC_CC :
                                          (BuildTool == BuildTool.SMC_SPD816) ? BuildTool.ASM816 : BuildTool.None;

                if (tempBuildTool == BuildTool.None)
                {
                    Gasket.Bug("Missing State Machine Child Support");
                }

                // Passing Nodes and this puts the generated file under the state machine node, not
                // beside it.
                child = new CodeFileTreeNode(form, Nodes, tempBuildTool, temp, this);

                // Expanding keeps the generated child visible as soon as the state machine
                // appears.
                Expand();
            }
        }

        /// <summary>
        /// Can be called again to rename or retarget an existing node, because every visible
        /// property is recomputed from the two arguments.
        /// </summary>
        public void Change(BuildTool buildTool,  FileName fileName)
        {
            _fileName = fileName;

            ProjectFile.NodeOverrideImages nodeOverrideImage;

            switch (buildTool)
            {
                case BuildTool.SMC_SPD816:
                case BuildTool.SMC_ETPU:
                    nodeOverrideImage = ProjectFile.NodeOverrideImages.SmFile;
                    break;

                case BuildTool.ETEC_CC:
                    nodeOverrideImage = ProjectFile.NodeOverrideImages.SrcCFile;
                    break;

                case BuildTool.ETEC_ASM:
                    nodeOverrideImage = ProjectFile.NodeOverrideImages.SrcAsmFile;
                    break;

                default:
                    nodeOverrideImage = ProjectFile.NodeOverrideImages.Unknown;
                    break;
            }


            // ETEC_CC with main.c gives "ETEC_CC: main.c", while BuildTool.None gives just
            // "main.c".
            Text = ((buildTool == BuildTool.None) ? "" : (buildTool.ToString() + ": ")) + fileName.Name;

            ToolTipText = (buildTool == BuildTool.SMC_SPD816 || buildTool == BuildTool.SMC_ETPU) ? "State Machine: " :
                (buildTool == BuildTool.ETEC_CC) ? "'C' Source:" :
                (buildTool == BuildTool.ETEC_ASM) ? "Assembly" : "";

            // The kind prefix is followed by the full path from Read(), while the label shows only
            // Name.
            ToolTipText = ToolTipText + ": " + fileName.Read();

            // The override image enum value is used directly as the image-list index, so the enum
            // order must match the tree's image list.
            int ix = (int)nodeOverrideImage;
            SelectedImageIndex = ImageIndex = ix;


            //
            // if the file name is valid, and we don't know what kind of file it
            //   is, determine if it is source or not
            //
            // It is possible to get in here for an assembly file.  We will get the icon correct,
            // but we don't know that it is associated with the ASM build tool so it will not the build.
            //
            if (buildTool == BuildTool.None && fileName.IsValidName())
            {
                // Replaces the Unknown icon chosen above with the extension's good image. Only the
                // icon changes: BuildTool stays None.
                UniversalFileType fileType = LookupInitSafe.GetFileType(fileName);
                ImageIndex = SelectedImageIndex = LookupFileInfo.GetProjectTreeNodeImageIndex(fileType);
            }
        }

        /// <summary>
        /// Returns the path string of the FileName last given to Change.
        /// </summary>
        public override string GetFileName()
        {
            return _fileName.Read();
        }
    }
}

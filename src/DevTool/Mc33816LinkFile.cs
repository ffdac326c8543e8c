/*
 * Writes the list file that the legacy (AUSY) MC33816 assembler takes after "/l" in place of
 * separate source arguments: the full name of each source in the target's build folder, one a
 * line, in tree order, with a state machine giving its generated child file, as the link step's
 * file list does. The list sits beside the target's link file, with the extension "link".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DevTool
{
    class Mc33816LinkFile
    {
        public PASSFAIL Make(TargetRootTreeNode targetNode, out FileName fullLinkFileName)
        {
            fullLinkFileName = new FileName(new FileInfo(targetNode._linkTreeNode.GetFileName()).FullName);
            fullLinkFileName.MakeNewExtension(fullLinkFileName, "link");

            List<string> lines = new List<string>();
            foreach (TreeNode node in targetNode._folderBuild.Nodes)
            {
                CodeOrRefFileTreeNode codeNode = node as CodeOrRefFileTreeNode;
                if (codeNode != null && codeNode.IsAnyStateMachine)
                {
                    codeNode = (codeNode.Nodes.Count > 0) ? codeNode.Nodes[0] as CodeOrRefFileTreeNode : null;
                }
                if (codeNode != null)
                {
                    lines.Add(new FileInfo(codeNode.GetFileName()).FullName);
                }
            }

            if (lines.Count == 0)
            {
                OutputWindow.OutputLines("There must be at least one file in the build folder");
                return PASSFAIL.FAIL;
            }

            try
            {
                File.WriteAllLines(fullLinkFileName.Read(), lines);
            }
            catch (Exception e)
            {
                OutputWindow.OutputLines("Unable to write the link file '" + fullLinkFileName.Read() + "': " + e.Message);
                return PASSFAIL.FAIL;
            }
            return PASSFAIL.PASS;
        }
    }
}

/*
 * Captures which branches of a TreeView are expanded and reapplies that state later, for example
 * after the tree has been rebuilt. Save walks the tree recursively and records, for every node
 * that has children, its text, its expanded flag and the same record for its child branches.
 * Restore walks the current tree against that record, matching nodes by text level by level, and
 * expands or collapses the matched ones. Save must run before Restore for Restore to change
 * anything, and Clear discards the snapshot.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevTool
{
    internal class TreeNodePersistance
    {
        /// <summary>
        /// One saved branch: its node text, whether it was expanded, and the saved branches beneath
        /// it.
        /// </summary>
        public class OneTreeNode
        {
            private string _name;
            private bool _isExpanded;
            private List<OneTreeNode> _nodes = new List<OneTreeNode>();

            public OneTreeNode(string name, bool isExpanded)
            {
                _name = name;
                _isExpanded = isExpanded;
            }
            /// <summary>
            /// An exact string comparison with the saved text is the only key used to match nodes
            /// on restore.
            /// </summary>
            public bool IsEqual(string name)
            {
                return name == _name;
            }
            public bool Expanded { get { return _isExpanded; } }
            public List<OneTreeNode> Nodes { get { return _nodes; } }
        }
        /// <summary>
        /// Saved top-level branches; kept between Save and Restore and replaced on every Save.
        /// </summary>
        private List<OneTreeNode> _nodeList = new List<OneTreeNode>();

        public void Clear()
        {
            _nodeList.Clear();
        }
        public void Save(TreeView topTreeView)
        {
            SaveOne(topTreeView.Nodes, _nodeList);
        }
        /// <summary>
        /// Expanding and collapsing can change the tree view's selection, for example when an
        /// ancestor of the selected node collapses, so the node selected beforehand is put back
        /// afterwards.
        /// </summary>
        public void Restore(TreeView topTreeView)
        {
            TreeNode selNode = topTreeView.SelectedNode;
            RestoreOne(topTreeView.Nodes, _nodeList);
            if (selNode != null)
                topTreeView.SelectedNode = selNode;
        }
        /// <summary>
        /// Clears the target list first, so saving twice keeps only the latest state. Leaf nodes
        /// are skipped because they cannot be expanded.
        /// </summary>
        private void SaveOne(System.Windows.Forms.TreeNodeCollection treeNodes, List<OneTreeNode> nodesList)
        {
            nodesList.Clear();
            foreach (TreeNode tn in treeNodes)
            {
                if (tn.Nodes.Count > 0)
                {
                    string name = tn.Text;
                    bool isExpand = tn.IsExpanded;
                    OneTreeNode otn = new OneTreeNode(name, isExpand);
                    nodesList.Add(otn);
                    SaveOne(tn.Nodes, otn.Nodes);
                }
            }
        }
        /// <summary>
        /// Nodes whose text is not in the saved level are left as they are. If several saved
        /// entries share a node's text, each is applied in turn, so the last one decides the final
        /// state.
        /// </summary>
        private void RestoreOne(System.Windows.Forms.TreeNodeCollection treeNodes, List<OneTreeNode> nodesList)
        {
            foreach (TreeNode tn in treeNodes)
            {

                if (tn.Nodes.Count > 0)
                {
                    string name = tn.Text;
                    foreach (OneTreeNode otn in nodesList)
                    {
                        if (otn.IsEqual(name))
                        {
                            if (otn.Expanded)
                                tn.Expand();
                            else
                                tn.Collapse();
                            RestoreOne(tn.Nodes, otn.Nodes);
                        }
                    }
                }
            }
        }
    }
}

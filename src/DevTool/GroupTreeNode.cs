/*
 * A serializable tree-view entry for a group of signals. It holds a DlgGroup, an optional instance
 * number and an image chosen by the caller, and IsVectorGroup reads the group's kind back from
 * that image index.
 */
using System;
using System.Windows.Forms;

namespace DevTool
{
    [Serializable]
    public class GroupTreeNode : TreeNode
    {
        public GroupTreeNode(string name, string toolTipText, WaveformTreeNodeImage imageIndex, DlgGroup dlgGroup) : base(name)
        {
            // Falls back to the node name when no usable tooltip text is given.
            ToolTipText = AshUtil.IsValidStr(toolTipText) ? toolTipText : name;
            ImageIndex = (int)imageIndex;
            SelectedImageIndex = (int)imageIndex;
            DlgGroup = dlgGroup;
        }

        /// <summary>
        /// Only what the base TreeNode restores comes back here, so DlgGroup is null and Instance
        /// is -1 after deserialization.
        /// </summary>
        protected GroupTreeNode(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public DlgGroup DlgGroup { get; }
        /// <summary>
        /// -1 means not instanced; SetInstance with any value of 0 or more makes IsInstanced true.
        /// </summary>
        public int Instance { get; set; } = -1;
        public bool IsInstanced { get { return Instance >= 0; } }
        public void SetInstance(int instance) { Instance = instance; }

        public bool IsVectorGroup()
        {
            return ImageIndex == 26;
        }
    }
}

/*
 * Lets the user pick a WinElement from a tree with one top node per group in WinElementMgr._groups
 * and one child per element, each child tagged with its element. The chosen element is kept in a
 * static field, so reopening the dialog expands the group holding the previous choice and selects
 * it. Clicking OK records the choice, and double-clicking the tree does the same.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevTool
{
	public partial class GetWinElement : TopDialog
	{
		public static WinElement SelectedElement => _selectedElement;

		/// <summary>
		/// Static, so the choice outlives the dialog and is read through SelectedElement.
		/// </summary>
		private static WinElement _selectedElement = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public GetWinElement()
		{
			InitializeComponent();

			SetInitialLocation();

			this.treeView1.Nodes.Clear();

			foreach (var group in WinElementMgr._groups)
			{
				var groupTreeNode = new TreeNode(group.Name);
				treeView1.Nodes.Add(groupTreeNode);
				foreach (var element in group.Array)
				{
					var t = new TreeNode(element.ToolTip) {Tag = element};
					groupTreeNode.Nodes.Add(t);
					// Compares references through object, so an overloaded equality operator on
					// WinElement plays no part in the match.
					if ((object)element != (object)_selectedElement)
						continue;
					groupTreeNode.Expand();
					this.treeView1.SelectedNode = t;
				}
			}
		}

		private static TopDialog.SavedLocatonAndSize _savedLocatonAndSize = new TopDialog.SavedLocatonAndSize(TopDialog.SaveSize.Yes);
		
		protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
		{
			savedLocatonAndSize = _savedLocatonAndSize;
		}
		
		private void OkBtn_Click(object sender, EventArgs e)
		{
			// Cleared first, so OK with a group node or with nothing selected leaves no element
			// chosen.
			_selectedElement = null;
			var tag = this.treeView1.SelectedNode?.Tag;
			if (tag is WinElement element)
				_selectedElement = element;
		}
		
		private void TreeView1_DoubleClick(object sender, EventArgs e)
		{
			// Runs OkBtn_Click, and because okBtn has DialogResult.OK, this also closes a modal
			// dialog.
			okBtn.PerformClick();
		}

	}
}

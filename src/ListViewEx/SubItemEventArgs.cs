/*
 * Arguments of a click on one cell of a ListViewEx: the row and the sub-item index of the cell.
 */
using System;
using System.Windows.Forms;

namespace ListViewEx
{
	public class SubItemEventArgs : EventArgs
	{
		private readonly ListViewItem _item;
		private readonly int _subItem;

		public SubItemEventArgs(ListViewItem item, int subItem)
		{
			_item = item;
			_subItem = subItem;
		}

		public ListViewItem Item
		{
			get { return _item; }
		}

		/// <summary>
		/// Index into Item.SubItems, that is the column's index, not its display position.
		/// </summary>
		public int SubItem
		{
			get { return _subItem; }
		}
	}
}

/*
 * Arguments of the end of an in-place edit: the cell, the editor's text and whether the edit was
 * cancelled. On an accepted edit the cell already shows DisplayText when handlers run; a cancelled
 * edit leaves the cell as it was.
 */
using System.Windows.Forms;

namespace ListViewEx
{
	public class SubItemEndEditingEventArgs : SubItemEventArgs
	{
		private readonly string _displayText;
		private readonly bool _cancel;

		public SubItemEndEditingEventArgs(ListViewItem item, int subItem, string displayText, bool cancel)
			: base(item, subItem)
		{
			_displayText = displayText;
			_cancel = cancel;
		}

		public string DisplayText
		{
			get { return _displayText; }
		}

		/// <summary>
		/// True when the user left the editor with Escape.
		/// </summary>
		public bool Cancel
		{
			get { return _cancel; }
		}
	}
}

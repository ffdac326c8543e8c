/*
 * A ListView whose cells can be edited in place. A left click on a cell (a double click when
 * DoubleClickActivation is set) raises SubItemClicked; the handler decides whether to edit and
 * calls StartEditing with the control to use, which is laid over the cell, given the cell's text
 * and focused. Enter or leaving the editor accepts the edit, Escape cancels it. An accepted edit
 * writes the editor's text into the cell before SubItemEndEditing is raised, so handlers see the
 * new text both in the cell and in DisplayText; a cancelled edit leaves the cell alone. A right
 * mouse-up anywhere in the list raises SubItemRightMouseUp with the point, for popup menus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewEx
{
	public class ListViewEx : ListView
	{
		public event SubItemEventHandler SubItemClicked;
		public event SubItemEndEditingEventHandler SubItemEndEditing;
		public event SubItemRightMouseUpHandler SubItemRightMouseUp;

		/// <summary>
		/// False: a single click on a cell raises SubItemClicked. True: only a double click does.
		/// </summary>
		private bool _doubleClickActivation;

		/// <summary>
		/// The editor of the edit in progress, null when no cell is being edited.
		/// </summary>
		private Control _editingControl;
		private ListViewItem _editItem;
		private int _editSubItem;

		public ListViewEx()
		{
			// A click in any column selects the row, so menus and editors act on the clicked row.
			FullRowSelect = true;
		}

		public bool DoubleClickActivation
		{
			get { return _doubleClickActivation; }
			set { _doubleClickActivation = value; }
		}

		/// <summary>
		/// Returns the sub-item index of the cell at (x, y), in client coordinates, and the row in
		/// item; -1 and null when the point is on no row or right of the last column. Columns are
		/// walked in display order, so reordered columns still give their own index. With
		/// isEntireRow the row is found from y alone, across the whole row width.
		/// </summary>
		public int GetSubItemAt(int x, int y, out ListViewItem item, bool isEntireRow)
		{
			item = null;

			ListViewHitTestInfo hitInfo = HitTest(x, y);
			item = hitInfo.Item;

			if (item == null && isEntireRow)
			{
				foreach (ListViewItem lvi in Items)
				{
					Rectangle rowRect = lvi.GetBounds(ItemBoundsPortion.Entire);
					if (y >= rowRect.Top && y < rowRect.Bottom)
					{
						item = lvi;
						break;
					}
				}
			}

			if (item == null)
			{
				return -1;
			}

			int left = item.GetBounds(ItemBoundsPortion.Entire).Left;
			foreach (ColumnHeader column in GetColumnsInDisplayOrder())
			{
				if (x >= left && x < left + column.Width)
				{
					return column.Index;
				}
				left += column.Width;
			}

			item = null;
			return -1;
		}

		/// <summary>
		/// Lays editor over the cell and starts editing. The editor keeps its own parent (callers
		/// add their editors hidden to the page or dialog), so the cell's rectangle is mapped into
		/// that parent's coordinates. An edit still in progress is accepted first.
		/// </summary>
		public void StartEditing(Control editor, ListViewItem item, int subItem)
		{
			if (_editingControl != null)
			{
				EndEditing(true);
			}

			EnsureVisible(item.Index);

			Rectangle cellRect = GetCellBounds(item, subItem);

			// Keep the editor within the visible part of the list.
			if (cellRect.Left < 0)
			{
				cellRect.Width += cellRect.Left;
				cellRect.X = 0;
			}
			if (cellRect.Right > ClientSize.Width)
			{
				cellRect.Width = ClientSize.Width - cellRect.Left;
			}

			Control editorParent = editor.Parent;
			if (editorParent != null && editorParent != this)
			{
				cellRect = editorParent.RectangleToClient(RectangleToScreen(cellRect));
			}

			_editingControl = editor;
			_editItem = item;
			_editSubItem = subItem;

			editor.Bounds = cellRect;
			editor.Text = item.SubItems[subItem].Text;
			editor.Visible = true;
			editor.BringToFront();
			editor.Focus();

			TextBox textBox = editor as TextBox;
			if (textBox != null)
			{
				textBox.SelectAll();
			}

			editor.PreviewKeyDown += new PreviewKeyDownEventHandler(Editor_PreviewKeyDown);
			editor.KeyPress += new KeyPressEventHandler(Editor_KeyPress);
			editor.Leave += new EventHandler(Editor_Leave);
		}

		/// <summary>
		/// Ends the edit in progress, if any. The editor is hidden and unhooked before
		/// SubItemEndEditing is raised.
		/// </summary>
		public void EndEditing(bool acceptChanges)
		{
			if (_editingControl == null)
			{
				return;
			}

			Control editor = _editingControl;
			ListViewItem item = _editItem;
			int subItem = _editSubItem;

			// Cleared first, so the Leave raised by hiding the editor finds no edit to end.
			_editingControl = null;
			_editItem = null;

			editor.PreviewKeyDown -= new PreviewKeyDownEventHandler(Editor_PreviewKeyDown);
			editor.KeyPress -= new KeyPressEventHandler(Editor_KeyPress);
			editor.Leave -= new EventHandler(Editor_Leave);

			string text = editor.Text;
			if (acceptChanges)
			{
				item.SubItems[subItem].Text = text;
			}

			editor.Visible = false;

			OnSubItemEndEditing(new SubItemEndEditingEventArgs(item, subItem, text, !acceptChanges));
		}

		protected virtual void OnSubItemClicked(SubItemEventArgs e)
		{
			if (SubItemClicked != null)
			{
				SubItemClicked(this, e);
			}
		}

		protected virtual void OnSubItemEndEditing(SubItemEndEditingEventArgs e)
		{
			if (SubItemEndEditing != null)
			{
				SubItemEndEditing(this, e);
			}
		}

		protected virtual void OnSubItemRightMouseUp(SubItemRightMouseUpArgs e)
		{
			if (SubItemRightMouseUp != null)
			{
				SubItemRightMouseUp(this, e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			if (e.Button == MouseButtons.Right)
			{
				OnSubItemRightMouseUp(new SubItemRightMouseUpArgs(e.Location));
			}
			else if (e.Button == MouseButtons.Left && !_doubleClickActivation)
			{
				RaiseSubItemClicked(e.X, e.Y);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);

			if (e.Button == MouseButtons.Left && _doubleClickActivation)
			{
				RaiseSubItemClicked(e.X, e.Y);
			}
		}

		private void RaiseSubItemClicked(int x, int y)
		{
			ListViewItem item;
			int subItem = GetSubItemAt(x, y, out item, true);
			if (item != null && subItem >= 0)
			{
				OnSubItemClicked(new SubItemEventArgs(item, subItem));
			}
		}

		/// <summary>
		/// Enter and Escape would otherwise go to a dialog's Accept and Cancel buttons.
		/// </summary>
		private void Editor_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
			{
				e.IsInputKey = true;
			}
		}

		/// <summary>
		/// Hooked after the editor's own KeyPress handlers, so an editor that fixes up its text on
		/// Enter has done so before the text is taken.
		/// </summary>
		private void Editor_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Enter)
			{
				e.Handled = true;
				EndEditing(true);
			}
			else if (e.KeyChar == (char)Keys.Escape)
			{
				e.Handled = true;
				EndEditing(false);
			}
		}

		private void Editor_Leave(object sender, EventArgs e)
		{
			EndEditing(true);
		}

		/// <summary>
		/// The cell's rectangle in client coordinates, from the row's left edge (which moves with
		/// horizontal scrolling) and the widths of the columns displayed before it.
		/// </summary>
		private Rectangle GetCellBounds(ListViewItem item, int subItem)
		{
			Rectangle rowRect = item.GetBounds(ItemBoundsPortion.Entire);
			int left = rowRect.Left;
			int width = 0;

			foreach (ColumnHeader column in GetColumnsInDisplayOrder())
			{
				if (column.Index == subItem)
				{
					width = column.Width;
					break;
				}
				left += column.Width;
			}

			return new Rectangle(left, rowRect.Top, width, rowRect.Height);
		}

		private ColumnHeader[] GetColumnsInDisplayOrder()
		{
			ColumnHeader[] ordered = new ColumnHeader[Columns.Count];
			foreach (ColumnHeader column in Columns)
			{
				int displayIndex = column.DisplayIndex;
				if (displayIndex < 0 || displayIndex >= ordered.Length || ordered[displayIndex] != null)
				{
					// No usable display order; fall back to column order.
					ordered = new ColumnHeader[Columns.Count];
					((System.Collections.ICollection)Columns).CopyTo(ordered, 0);
					return ordered;
				}
				ordered[displayIndex] = column;
			}
			return ordered;
		}
	}
}

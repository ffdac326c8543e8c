/*
 * Arguments of a right mouse-up on a ListViewEx: the point in the list's client coordinates, ready
 * to be handed to ContextMenuStrip.Show.
 */
using System;
using System.Drawing;

namespace ListViewEx
{
	public class SubItemRightMouseUpArgs : EventArgs
	{
		private readonly Point _pt;

		public SubItemRightMouseUpArgs(Point pt)
		{
			_pt = pt;
		}

		public Point Pt
		{
			get { return _pt; }
		}
	}
}

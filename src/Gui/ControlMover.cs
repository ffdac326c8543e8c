/*
 * Lets the user drag a control (a state or transition box of a state machine, an info box of a
 * circuit window) with the left mouse button. The control follows the cursor; after each step the
 * owning window's MoveAlsoSelectedItems gets the same screen offset, so it can move the other
 * selected items along or re-anchor the dragged one. While dragging, when the window asks for it
 * through IsClipChildControlDrag, the cursor is kept inside the container given to Init. On release
 * the container is repainted and, if anything moved, the window is marked weakly dirty, as other
 * position-only edits are.
 */
using System.Drawing;
using System.Windows.Forms;
using DevTool;

namespace Gui
{
    public static class ControlMover
    {
        /// <summary>
        /// Per-control drag state, kept by the handlers' closure.
        /// </summary>
        private class DragState
        {
            public bool _isDragging;
            public bool _hasMoved;
            public Point _lastCursor;
        }

        public static void Init(Control container, Control control, TabPageInfo owner)
        {
            DragState state = new DragState();

            control.MouseDown += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                state._isDragging = true;
                state._hasMoved = false;
                state._lastCursor = Cursor.Position;

                if (owner.IsClipChildControlDrag())
                {
                    Cursor.Clip = container.RectangleToScreen(container.ClientRectangle);
                }
            };

            control.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                if (!state._isDragging)
                {
                    return;
                }

                // The release can be missed, e.g. when a double click opened a dialog in between.
                if (e.Button != MouseButtons.Left)
                {
                    EndDrag(state, container, owner);
                    return;
                }

                Point cursor = Cursor.Position;
                int dx = cursor.X - state._lastCursor.X;
                int dy = cursor.Y - state._lastCursor.Y;
                if (dx == 0 && dy == 0)
                {
                    return;
                }
                state._lastCursor = cursor;
                state._hasMoved = true;

                control.Left += dx;
                control.Top += dy;
                owner.MoveAlsoSelectedItems(dx, dy, control);
                container.Invalidate();
            };

            control.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (state._isDragging)
                {
                    EndDrag(state, container, owner);
                }
            };
        }

        private static void EndDrag(DragState state, Control container, TabPageInfo owner)
        {
            state._isDragging = false;
            Cursor.Clip = Rectangle.Empty;

            if (state._hasMoved)
            {
                container.Invalidate();
                owner.ChangeDirty(DirtyState.Weak);
            }
        }
    }
}

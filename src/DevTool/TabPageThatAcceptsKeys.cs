/*
 * A tab page that can hold the keyboard focus, so a window drawn straight onto the page (the
 * waveform window) gets PreviewKeyDown for its arrow and zoom keys. A plain TabPage is not
 * selectable, so Focus() on it does nothing; this one is, and takes the focus when clicked.
 */
using System.Windows.Forms;

namespace DevTool
{
    public class TabPageThatAcceptsKeys : TabPage
    {
        public TabPageThatAcceptsKeys()
        {
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused)
            {
                Focus();
            }
            base.OnMouseDown(e);
        }
    }
}

/*
 * Makes a tab control that carries its own drop-down list and close button, pinned over the
 * top-right corner of the tab strip. AddToPanel places all three controls in a panel, and each
 * resize moves the two extra controls back to the right edge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    public class TabControlWithSelect : TabControl
    {
        private ComboBox _tabDropdownList;
        private const int TAB_DROPDOWN_WIDTH = 18;
        private Button _tabCloseButton;
        private const int TAB_CLOSE_WIDTH = 18;

        public void AddToPanel(Panel panel)
        {
            // Both extra controls are created only once, so repeated calls reuse them, and they
            // are created before this control joins the panel, because OnResize reads them.
            if (_tabDropdownList == null)
            {
                _tabDropdownList = new ComboBox
                {
                    Width = TAB_DROPDOWN_WIDTH
                };
            }

            if (_tabCloseButton == null)
            {
                _tabCloseButton = new Button
                {
                    Image = Properties.Resources.WaveformImageOff,
                    ImageAlign = ContentAlignment.MiddleCenter,
                    Width = TAB_CLOSE_WIDTH
                };
                // Made two pixels shorter so it fits inside the tab strip.
                _tabCloseButton.Height = _tabCloseButton.Height - 2;
            }

            panel.Controls.Add(this);

            panel.Controls.Add(_tabDropdownList);
            _tabDropdownList.Enabled = true;
            _tabDropdownList.Visible = true;
            // Added after the tab control and brought to front, so it draws over the tab strip and
            // is not hidden by it.
            _tabDropdownList.BringToFront();

            panel.Controls.Add(_tabCloseButton);
            _tabCloseButton.Enabled = true;
            _tabCloseButton.Visible = true;
            _tabCloseButton.BringToFront();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Sets the close button flush right and the list just left of it: with a width of 500,
            // the button sits at x = 482 and the list at 464.
            _tabDropdownList.Location = new Point(Width - _tabCloseButton.Width - TAB_DROPDOWN_WIDTH, 1);
            _tabCloseButton.Location = new Point(Width - _tabCloseButton.Width, 1);
        }

        protected override void Dispose( bool disposing )
        {
            base.Dispose( disposing );
        }
    }
}

/*
 * A borderless, centered monospace text box that keeps its horizontal center fixed while resizing
 * its width to fit its text on every change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;


namespace Gui
{
    public class AutoSizeTextBox : TextBox
    {
        public AutoSizeTextBox(Control ctrl, string value, int centerX, int topY, Color myBackgroundColor)
        {

            this.Font = new Font(FontFamily.GenericMonospace, 11);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The box starts 150 wide with its center at centerX.
            int defaultWidth = 75;

            Location=new Point(centerX - defaultWidth, topY);
            TextAlign = HorizontalAlignment.Center;
            Size= new Size(defaultWidth * 2, 30);
            BorderStyle = BorderStyle.None;
            BackColor = myBackgroundColor;

            ctrl.Controls.Add(this);

            // Subscribing before Text is assigned makes the initial value trigger the first
            // resize.
            TextChanged += new EventHandler(ResizeAndCenterTextBox);
            Text = value;
        }

        void ResizeAndCenterTextBox(Object sender, EventArgs e)
        {
            Graphics g = Graphics.FromHwnd(Handle);
            SizeF stringSize = g.MeasureString(Text, Font);

            // debugging
            int centerXBeforeChanges = GetCenterX();
            
            int minSize = 50; // each half is a minSize/2
            // Width is the measured text plus 5, at least 50, bumped to even so Width / 2 is exact
            // and the center stays put. A 62.3 measurement gives 67, then 68, and Left becomes
            // center - 34.
            int width = Math.Max((int)stringSize.Width + 5, minSize);

            if ((width & 1) == 1)  // if odd
                width++;

            Width = width;
            Left = centerXBeforeChanges - Width / 2;

            // debugging
            int centerXAfterChanges = GetCenterX();
            if (centerXBeforeChanges != centerXAfterChanges)
                MessageBox.Show("MIDDLE MOVED???");
        }

        public int GetCenterX()
        {
            return Left + Width / 2;
        }

        public void MoveCenterX(int centerX, int topY)
        {
            // Recenters on centerX using the current width.
            int left = centerX - Width / 2;
            Left = left;
            Top = topY;
        }
    }
}

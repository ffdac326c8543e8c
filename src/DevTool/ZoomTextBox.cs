/*
 * Shows a label whose position is kept as an absolute anchor point on its ZoomTabPage and
 * recomputed into screen pixels on every zoom or pan. The horizontal alignment decides what the
 * anchor marks: the left edge, the middle or the right edge, always vertically centered. Text or
 * zoom changes resize the box from the zoomed font and then reposition it. ScreenToAnchor turns
 * the box's screen edges back into an anchor, and the anchor is written to and read from XML as cx
 * and cy attributes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace DevTool
{
	public class ZoomTextBox : TextBox
	{
		private const int MARGIN = 1;	// pixels
		private const int INVALID_SCREEN_XY = Int32.MinValue;

		// Center-aligns string in no matter which mode we are in.
		protected Point _absoluteAnchorPoint;

		public Point AbsoluteAnchorPoint { get { return _absoluteAnchorPoint; } }

		/// <summary>
		/// Usable only once the box is in a ZoomTabPage's Controls; the constructor adds it there
		/// before any use.
		/// </summary>
		protected ZoomTabPage _zoomTabPage { get { return (ZoomTabPage) Parent; } }

		protected ZoomTextBox (ZoomTabPage parent, string value, Point absoluteAnchorPoint, HorizontalAlignment alignment)
		{
			_absoluteAnchorPoint = absoluteAnchorPoint;

			// Added to the parent first because setting Font below reads the zoomed font through
			// Parent.
			parent.Controls.Add (this);
			Font = _zoomTabPage.GetZoomedFont ();
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			Location = new Point (0, 0);
			TextAlign = alignment;
			Size = new Size (100, 30);
			BorderStyle = BorderStyle.None;
			// Under Mono a TextBox brings its own edit menu, which would open instead of the
			// ContextMenuStrip the state machine and circuit boxes set.
			ContextMenu = null;
			TextChanged += new EventHandler (ResizeAndCenterTextBox);
			// Set last, because the TextChanged handler sizes and places the box and needs the
			// font and alignment already set.
			Text = value;
		}

		private void ResizeAndCenterTextBox(object sender, EventArgs e)
		{
			ZoomFontOrTextChanged();
		}

		public void ZoomFontOrTextChanged()
		{
			Font = _zoomTabPage.GetZoomedFont ();
			Size size = TextRenderer.MeasureText(Text, Font);
			// The width is the measured text plus MARGIN, never below the page's minimum. Example:
			// a measured 30 on a page with minimum 50 gives 50, and a measured 80 gives 81. Height
			// is left unchanged.
			int w = Math.Max(size.Width + MARGIN, _zoomTabPage.MinTextBoxWidth);
			Width = w;
			AdjustPosition ();
		}

		public Point GetAbsoluteCenter()
		{
			Point center = AbsoluteAnchorPoint;
			if (TextAlign == HorizontalAlignment.Center) {
				return center;
			} else {
				// Measured with the unzoomed font so the shift is in absolute units. Example:
				// left-aligned text 60 wide, anchored at x=100, has its center at 130.
				Font font = _zoomTabPage.GetUnZoomedFont();
				Size size = TextRenderer.MeasureText(Text, font);
				int width = size.Width / 2;
				// When we move the cursor around when we should be seeing dropshadows
				// of a textbox, we get exceptions - so we have to check for alignment.
				if (TextAlign == HorizontalAlignment.Left) {
					center.X += width;
				} else if (TextAlign == HorizontalAlignment.Right) {
					center.X -= width;
				}
			}
			return center;
		}

		public void AdjustPosition()
		{
			// We should convert our absolute point to a screen point to find the textbox
			// position.
			Point screenCenter = _zoomTabPage.AbsoluteToScreen(_absoluteAnchorPoint);
			if ( TextAlign == HorizontalAlignment.Center ) {
				Left = screenCenter.X - Width / 2;
				Top = screenCenter.Y - Height / 2;
			} else if (TextAlign == HorizontalAlignment.Left) {
				Left = screenCenter.X;
				Top = screenCenter.Y - Height / 2;
			} else if (TextAlign == HorizontalAlignment.Right) {
				Left = screenCenter.X - Width;
				Top = screenCenter.Y - Height / 2;
			} else {
				Gasket.Bug("Alignment Not Supported");
			}
		}

		public void MoveAbsoluteCenter(Point deltaCenter)
		{
			// Shifts the anchor, not the computed center, by the delta and then repositions.
			int x = AbsoluteAnchorPoint.X + deltaCenter.X;
			int y = AbsoluteAnchorPoint.Y + deltaCenter.Y;
			_absoluteAnchorPoint = new Point  (x, y);
			AdjustPosition();
		}

		//------------------------------------------------------------
		// Serialize location & contents
		//------------------------------------------------------------

		public void WriteAnchor(XmlWriter writer)
		{
			writer.WriteAttributeString("cx", AbsoluteAnchorPoint.X.ToString());
			writer.WriteAttributeString("cy", AbsoluteAnchorPoint.Y.ToString());
		}

		public static PASSFAIL ReadAnchor(XmlReader reader, out Point anchor)
		{
			// A coordinate equal to INVALID_SCREEN_XY, the default given to ReadXmlInt, fails the
			// read; anchor is still assigned, so the out value is always set.
			int anchorX = ProjectFile.ReadXmlInt (reader, INVALID_SCREEN_XY, "cx");
			int anchorY = ProjectFile.ReadXmlInt (reader, INVALID_SCREEN_XY, "cy");
			anchor = new Point (anchorX, anchorY);
			if (anchorX == INVALID_SCREEN_XY || anchorY == INVALID_SCREEN_XY) {
				return PASSFAIL.FAIL;
			}
			return PASSFAIL.PASS;
		}

		// Returns true if anchor was changed.
		public bool ScreenToAnchor()
		{
			// Reverses AdjustPosition: the on-screen anchor comes from the box edges for the
			// current alignment and is then mapped to absolute units. The result is compared with
			// the old anchor to report whether it changed.
			Point newAnchor = AbsoluteAnchorPoint;
			Point location;
			if (TextAlign == HorizontalAlignment.Left) {
				location = new Point (Left, (Top + Bottom) / 2);
			} else if (TextAlign == HorizontalAlignment.Center) {
				location = new Point ((Left + Right)/2, (Top + Bottom)/2);
			} else if (TextAlign == HorizontalAlignment.Right) {
				location = new Point (Right, (Top + Bottom) / 2);
			} else {
				Gasket.Bug ("Missing alignment support, ScreenToAnchor()");
				return false;
			}

			// OK, now translate x, y to _zoomTabPage screen coord to absolute coord.
			_absoluteAnchorPoint = _zoomTabPage.ScreenToAbsolute (location);
			return (newAnchor != _absoluteAnchorPoint);
		}
	}
}

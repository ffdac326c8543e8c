/*
 * Turns a tab page into a zoomable, pannable canvas. Every child ZoomTextBox and ZoomPictureBox
 * keeps an absolute position and is placed on screen by screen = absolute * ZoomFactor +
 * _screenLeftTopOffset. The wheel and plus/minus keys scale about the mouse point, and Fit scales
 * and centers on the children's absolute bounds. A left press starts a 330 ms timer that becomes a
 * pan unless, on state machine pages, the mouse first moves into a rubber-band selection. Every
 * change to zoom or offset must be followed by repositioning the children and invalidating,
 * because the children do not follow the page on their own.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
	public class ZoomTabPage : TabPage
	{
		/// <summary>
		/// Candidate values for the constructor's minTextBoxWidth, which ZoomTextBox uses as the
		/// floor of its width.
		/// </summary>
		public const int MIN_STATE_MACHINE_TEXTBOX_WIDTH = 50;
		public const int MIN_CIRCUIT_TEXTBOX_WIDTH = 10;
		private const float DEFAULT_ZOOM_FACTOR = 1.0f;
		/// <summary>
		/// These are the limits enforced by SetBoundedZoomFactor. Starting at 1.0, fourteen Bigger
		/// steps reach about 3.80 and the fifteenth (about 4.18) is refused; twenty-seven Smaller
		/// steps reach about 0.076 and the next (about 0.069) is refused.
		/// </summary>
		private const float MIN_ZOOM = 0.075f;
		private const float MAX_ZOOM = 4.0f;
		/// <summary>
		/// Bigger multiplies the zoom by ZOOM_OUT_FACTOR (1.1) and Smaller by ZOOM_IN_FACTOR (about
		/// 0.909), so one step each way returns to the starting factor up to float rounding.
		/// </summary>
		private const float ZOOM_OUT_FACTOR = 1.1f;
		private const float ZOOM_IN_FACTOR = 1 / ZOOM_OUT_FACTOR;

		private int _minTextBoxWidth;
		public int MinTextBoxWidth { get { return _minTextBoxWidth; } }
		private float _zoomFactor = DEFAULT_ZOOM_FACTOR;
		public float ZoomFactor { get { return _zoomFactor; } }
		/// <summary>
		/// Screen position, in client pixels, of absolute point (0,0). Panning changes only this,
		/// while zooming changes it together with _zoomFactor so the point under the mouse stays
		/// put.
		/// </summary>
		public Point _screenLeftTopOffset = new Point(0, 0);

		/// <summary>
		/// One-shot pan timer, replaced on each left press and disposed and cleared by its own
		/// callback on its first run.
		/// </summary>
		private System.Threading.Timer _mouseImageSlideCallback;

		private Point _mouseDownScreenPoint = new Point(0, 0);
		public Point MouseDownScreenPoint { get { return _mouseDownScreenPoint; } }

		/// <summary>
		/// Selection corners are held in absolute coordinates so the rectangle stays attached to
		/// the diagram; they are mapped back to screen only for drawing.
		/// </summary>
		private Point _selectStartPoint;
		private Point _selectEndPoint;
		private bool _isSelecting;

		/// <summary>
		/// _isMaybeDragging is true from a left press until the timer fires, the mouse moves more
		/// than 5 pixels while selecting, or the button is released. _isDragging is true only while
		/// panning after the timer.
		/// </summary>
		private bool _isDragging;
		private bool _isMaybeDragging;
		/// <summary>
		/// Mouse position and offset captured when panning begins; each move sets the offset to the
		/// captured offset plus the mouse's travel since then.
		/// </summary>
		private Point _dragStartLocation;
		private Point _dragStartScreenLeftTopOffset;

		private DateTime _mouseDownTime;

		private Pen _rectSelectRegionPen = new Pen(Color.Black, 1.2f);

		public string _dbgstr = "happy";
		public int _dbgCnt;

		public enum Zoom
		{
			Smaller,
			Bigger
		};

		private enum ScrollBarDirection
		{
			/// <summary>
			/// Win32 bar selectors for ShowScrollBar; only SB_BOTH is used here.
			/// </summary>
			SB_HORZ = 0,
			SB_VERT = 1,
			SB_CTL = 2,
			SB_BOTH = 3
		};

		public ZoomTabPage(int minTextBoxWidth)
		{
			_minTextBoxWidth = minTextBoxWidth;

			// Double buffering avoids flicker from the Invalidate/Update pairs issued on every pan
			// step and zoom.
			DoubleBuffered = true;

			AutoScroll = true;

			MouseDown += new MouseEventHandler(HandleMouseDown);
			MouseUp += new MouseEventHandler(HandleMouseUp);
			MouseMove += new MouseEventHandler(HandleMouseMove);
			PreviewKeyDown += new PreviewKeyDownEventHandler(HandleKeyDown);

			_rectSelectRegionPen.DashStyle = DashStyle.Dash;
		}

		// This line fixed all my horizontal scroll problems.  BUT now I can't add
		// horizontal scrollbars to the appearance.  I think (dunno) this was the only
		// way to avoid the automatic puts I was getting of scroll-marks, dunno why but
		// that was only occurring in WordPad size mode.
		protected override void WndProc(ref Message m) {
			// This runs for every message, so any scroll bar that AutoScroll shows is hidden again
			// before the base handler runs; the view is positioned by _screenLeftTopOffset rather
			// than by scrolling.
			SafeNativeMethods.ShowScrollBar(this.Handle, (int)ScrollBarDirection.SB_BOTH, false);
			base.WndProc(ref m);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			// A positive delta zooms in one step and a negative one zooms out one step; the size
			// of the delta is ignored.
			Zoom zoom = e.Delta > 0 ? Zoom.Bigger : Zoom.Smaller;
			ZoomWindow(zoom);
			// Taking focus lets later plus/minus keys reach HandleKeyDown through PreviewKeyDown.
			Focus();
		}

		//------------------------------------------------------------------------
		// This is where all pan & zoom calculations & commands get done.
		//------------------------------------------------------------------------

		//------------------------------------------------------------------------
		// If we click the mouse, we will start a 330ms timer.  
		// If the mouse button is still down without having started a selection when
		// it fires, we change the icon and start panning.
		// If the mouse is moved, we start showing how much we
		// will select by creating a select rectangle.
		// The select rectangle is finalized when the button is let go of.

		public void HandleMouseDown(object sender, MouseEventArgs e)
		{
			// Stored before the button check, so MouseDownScreenPoint records a press of any
			// button.
			_mouseDownScreenPoint = PointToClient(Cursor.Position);
			if (!ContainsFocus) {
				Focus();
			}

            if (e.Button == MouseButtons.Left) {
 				// We don't want the mouse pointer to exit the window we are working on or
				// we get into trouble.  It gets complicated since you have to notify the Zoom
				// Textboxes that they need to redraw as well.
				// Do not leave the ClientRectangle!
				Rectangle drawRect = new Rectangle (new Point (0, 0), ClientRectangle.Size);
				// Clip is in screen coordinates, hence the PointToScreen of the client origin;
				// HandleMouseUp clears it.
				Cursor.Clip = new Rectangle(PointToScreen(drawRect.Location), drawRect.Size);
					
				// Only state machine pages get a selection rectangle. On circuit pages
				// _isMaybeDragging therefore stays true until release or the timer, so any hold of
				// 330 ms becomes a pan.
				bool isStateMachine = (TabPageMgr.FindTabPageInfo(this) is StateMachineGui);

				_selectStartPoint = ScreenToAbsolute (_mouseDownScreenPoint);
				_selectEndPoint = _selectStartPoint;
				// No rectangle selection for circuit.  It makes it confusing.
				if (isStateMachine) {
					_isSelecting = true;
				}

				_isDragging = false;
				_isMaybeDragging = true;

				_mouseDownTime = DateTime.Now;
				// A timer still pending from an earlier press is disposed so only one callback can
				// start a pan.
				if (_mouseImageSlideCallback != null) {
					_mouseImageSlideCallback.Dispose();
				}
				TimerCallback timerCallback = new TimerCallback (ChangeMouseToSliderHandler);
				// Start mouse-icon & pan after this period.
				int firstTimeOut_mS = 330;
				// We don't need a second timeout - the mouse-up event is our timeout signal.
				int otherTimeout_mS = 5000;
				// The callback runs on a thread pool thread after 330 ms and disposes the timer on
				// that first run, so the 5000 ms period never takes effect.
				_mouseImageSlideCallback = new System.Threading.Timer (timerCallback, null, firstTimeOut_mS, otherTimeout_mS);
			}
		}

		public void HandleMouseUp(object sender, MouseEventArgs e)
		{
			Cursor.Clip = Rectangle.Empty;

			// _isMaybeDragging is still set only when the press ended before 330 ms with no
			// selection started, i.e. a plain click on the page, which clears the selection.
			if (_isMaybeDragging) {
				TabPageMgr.FindTabPageInfo(this).UnSelectAll();
			}
			// Only a selection leaves a rectangle that needs erasing; a pan was already redrawn on
			// each move.
			bool doInvalidate = _isSelecting;
			_isDragging = false;
			_isMaybeDragging = false;
			_isSelecting = false;
			Cursor = Cursors.Default;

			if (doInvalidate) {
				Invalidate();
			}
		}

		private delegate void DelegateDefinition();

		// If we are going to move, we need to change the screen pointer
		// to a cute little hand.  
		public void HandleMouseMove(object sender, MouseEventArgs e)
		{
			// Read before the button check; moves without the left button change nothing.
			Point currentScreenPoint = PointToClient(Cursor.Position);
			if (e.Button != MouseButtons.Left) {
				return;
			}

			if (_isDragging) {
				// Example: the pan began at (200,200) with offset (10,10), and the mouse at
				// (250,180) gives offset (60,-10). The offset is rebuilt from the start values
				// each time, so rounding does not accumulate.
				int xMove = currentScreenPoint.X - _dragStartLocation.X;
				int yMove = currentScreenPoint.Y - _dragStartLocation.Y;
				_screenLeftTopOffset.X = _dragStartScreenLeftTopOffset.X + xMove;
				_screenLeftTopOffset.Y = _dragStartScreenLeftTopOffset.Y + yMove;

				// You need to redraw the Zoom stuff (they don't do this for you.)
				foreach (Control control in Controls) {
					ZoomTextBox textBox = control as ZoomTextBox;
					if (textBox != null) {
						textBox.AdjustPosition();
					}
					ZoomPictureBox pictureBox = control as ZoomPictureBox;
					if (pictureBox != null) {
						pictureBox.AdjustPosition();
					}
				}
				Invalidate();
				// Update paints at once so the canvas follows the mouse instead of waiting for the
				// next idle paint.
				Update();
			}

			if (_isSelecting) {
				_selectEndPoint = ScreenToAbsolute(currentScreenPoint); 
				Rectangle absoluteRect = GetSelectionAbsoluteRect();

				TabPageInfo info = TabPageMgr.FindTabPageInfo(this);
				// The 5-pixel threshold is measured on screen, from the start corner mapped
				// through the current view, so it is the same at every zoom.
				Point mouseDownScreenPoint = AbsoluteToScreen(_selectStartPoint);
				int xDist = Math.Abs(mouseDownScreenPoint.X - currentScreenPoint.X);
				int yDist = Math.Abs(mouseDownScreenPoint.Y - currentScreenPoint.Y);
				// Moving more than 5 pixels on either axis before the timer fires commits to
				// selecting; clearing _isMaybeDragging also makes the pending timer callback skip
				// the pan.
				if ((xDist > 5 || yDist > 5) && _isMaybeDragging) {
					_isMaybeDragging = false;
					info.StartSelecting();
				}
				// Once the selection is committed, the whole current rectangle is passed to
				// SelectAndUnselectControls on every move, not just the change since the last
				// move.
				if (!_isMaybeDragging && !_isDragging) {
					info.SelectAndUnselectControls (absoluteRect);
				}
				Invalidate();
			}
		}

		public void HandleKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
		{
			switch (e.KeyCode) {
				case Keys.Add:
				case Keys.Oemplus:
					ZoomWindow(Zoom.Bigger);
					// Marking the key as an input key keeps it from being handled as a dialog key
					// before it reaches the page.
					e.IsInputKey = true;
					break;

				case Keys.Subtract:
				case Keys.OemMinus:
					ZoomWindow(Zoom.Smaller);
					e.IsInputKey = true;
					break;	
			}
		}

		public void PaintSelectionRect(Graphics g)
		{
			// Draws nothing unless a rectangle selection is in progress; the screen rectangle is
			// recomputed from the absolute corners at each paint.
			if (_isSelecting) {
				g.DrawRectangle(_rectSelectRegionPen, GetSelectionScreenRect()); 
			}
		}

		//--------------------------------------------------------
		// X 1  2  3  4  X
		// The number of is zoom factor.
		// The x is where the Absolute point is.  Not vice versa.
		// The screen offset is the offset from 0,0 after we scale
		// the points by ZoomFactor.
		// If we scale it by a bigger number, we can see better.
		// If you scale it by a smaller number, the nummeric coords will be smaller
		// and everything will be smaller.  That is, the size of the edit-boxes will
		// shrink also.
		// Zoom factor is exponential.  It can slow things down fast if you are going
		// to localized circuits.  Hence the limits defined above: Min and Max.

		private void ZoomWindow (Zoom zoom)
		{
			// The absolute point under the mouse is taken before the zoom changes so it can be
			// pinned back under the mouse afterwards.
			Point mouseScreen = PointToClient (Cursor.Position);
			Point mouseAbs = ScreenToAbsolute (mouseScreen);

			float zoomFactor = zoom == Zoom.Smaller ? ZOOM_IN_FACTOR : ZOOM_OUT_FACTOR;
			float newZoomFactor = ZoomFactor * zoomFactor;
			// If the step would pass MIN_ZOOM or MAX_ZOOM, the factor stays unchanged and the rest
			// of this method only redraws the same view.
			SetBoundedZoomFactor (newZoomFactor, zoom);

			int minX;
			int minY;
			int maxX;
			int maxY;

			GetAbsoluteBounds (out minX, out minY, out maxX, out maxY);

			// Recomputes the offset for the new factor; DragAbsolutePointToScreenPoint has a
			// worked case.
			DragAbsolutePointToScreenPoint (mouseAbs, mouseScreen);

			foreach (Control control in Controls) {
				ZoomTextBox textBox = control as ZoomTextBox;
				if (textBox != null) {
					// Text boxes resize to the new zoomed font and then reposition; picture boxes
					// rescale before AdjustPosition, the same order Fit uses.
					textBox.ZoomFontOrTextChanged();
				}
				ZoomPictureBox zoomPictureBox = control as ZoomPictureBox;
				if (zoomPictureBox != null) {
					zoomPictureBox.ZoomImage();
					zoomPictureBox.AdjustPosition();
				}
			}
			Invalidate();
			Update();
			Focus();
		}

		public void SetBoundedZoomFactor (float newZoomFactor, Zoom zoom)
		{
			// The current factor is bounded first. The requested one is kept only if
			// AshUtil.MinMaxFloat returns it unchanged against [MIN_ZOOM, MAX_ZOOM]; otherwise the
			// whole step is refused with a message and a beep. Example: at 3.80 a Bigger step asks
			// for 4.18, which is refused, so the zoom stays at 3.80.
			_zoomFactor = AshUtil.MinMaxFloat (MIN_ZOOM, _zoomFactor, MAX_ZOOM);
			float value = AshUtil.MinMaxFloat (MIN_ZOOM, newZoomFactor, MAX_ZOOM);
			if (value == newZoomFactor) {
				_zoomFactor = value;
			} else {
				MainForm.Explain ("Unable to zoom because the zoom-limit has been reached");
				AshUtil.BeepTheDumbUser ();
			}
		}

		public Font GetUnZoomedFont ()
		{
			// Circuit pages use the default global font, state machine pages their own font, and
			// any other page the current global font; all zoomed sizes derive from this choice.
			bool isCircuit = TabPageMgr.FindTabPageInfo(this) is CircuitWin;
			bool isStateMachine = TabPageMgr.FindTabPageInfo (this) is StateMachineGui;
			Font unZoomedFont;
			if (isCircuit) {
				unZoomedFont = MainForm._globalFontDefault;
			} else if (isStateMachine) {
				unZoomedFont = MainForm.StateMachineFont;
			} else {
				unZoomedFont = MainForm.GlobalFont;
			}
			return unZoomedFont;
		}

		public Font GetZoomedFont ()
		{
			Font unzoomed = GetUnZoomedFont ();
			// Example: a 10 pt base font at zoom 1.5 gives a 15 pt Font, and a new Font object is
			// created on every call.
			float newSize = unzoomed.Size * ZoomFactor;
			return new Font (unzoomed.FontFamily, newSize);
		}

		//-----------------------------------------------
		// Keep in mind that the bounding box around everything is a hard bundary.
		// If you go outside it, it will disappear on you and your display will look empty.
		public void Fit ()
		{
			if (++_dbgCnt == 2) {
				_dbgstr = "here";
			}

			// A page of 1 pixel or less in either direction is left untouched, so the scale never
			// comes from a degenerate window.
			float w = ClientRectangle.Width;
			float h = ClientRectangle.Height;
			if (w > 1 && h > 1) {
				int minX;
				int minY;
				int maxX;
				int maxY;
				GetAbsoluteBounds (out minX, out minY, out maxX, out maxY);

				// GetAbsoluteBounds pads the box to about 160 by 120 absolute units at least, so
				// these divisors are never zero. The smaller ratio is taken so the content fits
				// both ways.
				float widthScale = w / ((float) maxX - minX);
				float heightScale = h / ((float) maxY - minY);
				float scale = Math.Min (widthScale, heightScale);
				// A fit outside the zoom limits is refused by SetBoundedZoomFactor, and the
				// centering below then uses the unchanged factor.
				SetBoundedZoomFactor (scale, Zoom.Smaller);

				// I don't know exactly why 0,0 needs to be flipped and shifted by
				// zoomfactor, but it works.
				_screenLeftTopOffset.X = (int) (0 - minX * ZoomFactor);
				_screenLeftTopOffset.Y = (int) (0 - minY * ZoomFactor);

				int absCenterX = (minX + maxX) / 2;
				int absCenterY = (minY + maxY) / 2;
				int windowCenterX = (int) (w / 2.0f);
				int windowCenterY = (int) (h / 2.0f);

				// Centers the bounds in the window. Example: an 800x600 client with bounds
				// (0,0)-(400,200) gives scale min(2,3)=2, absolute center (200,100) and window
				// center (400,300), so the offset becomes (400-400, 300-200) = (0,100).
				_screenLeftTopOffset.X = (int) (windowCenterX - absCenterX * ZoomFactor);
				_screenLeftTopOffset.Y = (int) (windowCenterY - absCenterY * ZoomFactor);

				foreach (Control control in Controls) {
					ZoomTextBox textBox = control as ZoomTextBox;
					if (textBox != null) {
						textBox.ZoomFontOrTextChanged();
					}
					ZoomPictureBox pictureBox = control as ZoomPictureBox;
					if (pictureBox != null) {
						pictureBox.ZoomImage();
						pictureBox.AdjustPosition();
					}
				}
				MainForm.ExplainDbg("Zoom=" + _zoomFactor.ToString("F2"));
				Invalidate();
			}
		}
		//-------------------------------------------------------

		// Use this so you can get a nice zoom with the boxes correctly located.
		public void DragAbsolutePointToScreenPoint (Point absolutePoint, Point screenPoint)
		{
			// Solves screen = abs * ZoomFactor + offset for the offset, so absolutePoint appears
			// at screenPoint. Example: abs (100,50) under the mouse at (300,150), with the zoom
			// raised to 2.2, gives offset (300-220, 150-110) = (80,40).
			int xAbs = absolutePoint.X;
			int yAbs = absolutePoint.Y;
			int xSct = screenPoint.X;
			int ySct = screenPoint.Y;
	
			_screenLeftTopOffset.X = (int) (xSct - (xAbs * ZoomFactor));
			_screenLeftTopOffset.Y = (int) (ySct - (yAbs * ZoomFactor));
		}
            // This chain of commands: Start --> callback -->delegate --> StartMoving
        // http://msdn.microsoft.com/en-us/library/system.threading.timer.aspx
        // By having both callback and delegate, we can minimize how many wakeups we
        // make to the timer (our CPU consumption) without also offering colored callbacks.
        // 
        // Other things to keep in mind: 1) You can't kill a timer from within a timer handler.
        // Hence the creation of a delegate.  Otherwise, you just have to suffer with exceptions.
        // 2) If _isMaybeDragging is false, it trumps everything and we don't move & the delegate doesn't
        // complete it's invoked OK.  I guess we could return an error, but that's an ugly thing
        // to need.

		//------------------------------------------------------------------------
		// Timer Stuff
		//------------------------------------------------------------------------

		private void ChangeMouseToSliderHandler (object state) 
		{
			// Sometimes when you move the mouse around rapidly this thread destroys an
			// existing object while that object needed to be destroyed anyway.  We don't
			// care... this just makes sure we tidy up and ignore a few errors.  
			if (_isMaybeDragging) {
				// Clearing the flag means a later move or release sees no pending pan. The pan
				// setup is posted with BeginInvoke because this runs on a timer thread and
				// ChangeMouseToSlider sets the control's Cursor.
				_isMaybeDragging = false;
				DelegateDefinition del = new DelegateDefinition (ChangeMouseToSlider);
				MainForm.Form.BeginInvoke (del);
			}
			// The timer is disposed on its first run whether or not a pan started, which keeps it
			// one-shot.
			_mouseImageSlideCallback.Dispose();
			_mouseImageSlideCallback = null;
		}

		private void ChangeMouseToSlider()
		{
			// The mouse position and offset captured here are HandleMouseMove's reference for
			// relative panning; any selection in progress is dropped.
			_dragStartLocation = PointToClient(Cursor.Position);
			_dragStartScreenLeftTopOffset = _screenLeftTopOffset;
			_isSelecting = false;
			_isMaybeDragging = false;
			_isDragging = true;
			Cursor = Cursors.SizeAll;
		}


		//----------------------------------------------------------------
		// These two are inverses of eachother
		//----------------------------------------------------------------

		public Point ScreenToAbsolute (Point screenPoint) 
		{
			// Example: with offset (100,50) and zoom 2, screen (300,150) gives absolute (100,50).
			// The int casts truncate toward zero, so at fractional zooms a round trip can be off
			// by a pixel.
			float absX = (screenPoint.X - _screenLeftTopOffset.X)/ZoomFactor;
			float absY = (screenPoint.Y - _screenLeftTopOffset.Y)/ZoomFactor;
			return new Point ((int) absX, (int) absY);;
		}

		public Point AbsoluteToScreen (Point absolutePoint)
		{
			// Scaling is truncated before the offset is added. Example: absolute (100,50) at zoom
			// 2 with offset (100,50) gives screen (300,150).
			int screenX = (int)(absolutePoint.X * ZoomFactor) + _screenLeftTopOffset.X;
			int screenY = (int)(absolutePoint.Y * ZoomFactor) + _screenLeftTopOffset.Y;
			return new Point(screenX, screenY);
		}

		// Caller will need to destroy this.
		public Bitmap TakeSnapshot() {

			// To do this appropriately it paints the display as is, then slides the
			// control buttons and text boxes to the upper left and pastes those on top
			// followed by restoring them to where they had been.

			// Find bitmap boundaries.
			int minX = Int32.MaxValue;
			int minY = Int32.MaxValue;
			int maxX = Int32.MinValue;
			int maxY = Int32.MinValue;
			// Bounds come from the children's current screen rectangles and are then widened by 40
			// pixels left and right and 15 above and below.
			foreach (Control control in Controls) {
				minX = Math.Min (minX, control.Left);
				minY = Math.Min (minY, control.Top);
				maxX = Math.Max (maxX, control.Right);
				maxY = Math.Max (maxY, control.Bottom);
			}
			int extra = 40;
			minX -= extra;
			maxX += extra;
			int extraVert = 15;
			minY -= extraVert;
			maxY += extraVert;

			// Slide Controls to 0,0
			foreach (Control control in Controls) {
				Point location = control.Location;
				// Shifting every child by (-minX,-minY) puts the corner of the bounding area at
				// the bitmap origin; the same shift is undone below.
				location = new Point (location.X - minX, location.Y - minY);
				control.Location = location;
				control.BringToFront();
			}

			// Paint 0,0 controls
			// Slide Controls back
			int width = maxX - minX;
			int height = maxY - minY;
			Bitmap bitmap = new Bitmap (width, height);
			Graphics graphics = Graphics.FromImage (bitmap);
			TabPageMgr.FindTabPageInfo (this).DoPaint (graphics, true);
			foreach (Control control in Controls) {
				// Check boxes are left out of the pasted layer; every other child is rendered to
				// its own bitmap and drawn at its shifted location.
				if (!(control is CheckBox)) {
					Bitmap controlBitmap = null;
					controlBitmap = new Bitmap(control.Width, control.Height);
					control.DrawToBitmap(controlBitmap,control.ClientRectangle);
					graphics.DrawImage(controlBitmap, control.Location);
				}
			}

			foreach (Control control in Controls) {
				Point location = control.Location;
				// Restores each child to its original screen location.
				location = new Point (location.X + minX, location.Y + minY);
				control.Location = location;
				control.BringToFront();
			}
			return bitmap;
		}

		private void GetAbsoluteBounds (out int minX, out int minY, out int maxX, out int maxY) 
		{
			// Uses the unzoomed default font so text extents are in absolute units at any zoom.
			bool isStateMachine = TabPageMgr.FindTabPageInfo(this) is StateMachineGui;
			Font font = MainForm._globalFontDefault;

			minX = minY = Int32.MaxValue;
			maxX = maxY = Int32.MinValue;
			foreach (Control control in Controls) {
				ZoomTextBox zoomTextBox = control as ZoomTextBox;
				if (zoomTextBox != null) {
					Point center = zoomTextBox.GetAbsoluteCenter();

					Size size = TextRenderer.MeasureText(zoomTextBox.Text, font);
					// Example: a measured width of 51 becomes (52 & ~1)/2 = 26, a half width.
					// State machine pages double it to 52, so each side extends a full text width.
					int width = ((size.Width + 1) & (~0x1 )) / 2; // Round up to even # and /2
					int height = ((size.Height + 1) & (~0x1 )) / 2; // Round up to even # and /2
					if (isStateMachine) {
						width = width + width;
						height = height + height;
					}
			
					// Extents are laid around GetAbsoluteCenter, which already corrects for
					// alignment.
					minX = Math.Min (center.X - width, minX);
					maxX = Math.Max (center.X + width, maxX);
					minY = Math.Min (center.Y - height, minY);
					maxY = Math.Max (center.Y + height, maxY);
				}
				ZoomPictureBox zoomPictureBox = control as ZoomPictureBox;
				if (zoomPictureBox != null) {
					Point center = zoomPictureBox.AbsoluteCenter;
					Size size = zoomPictureBox.GetUnZoomedSize();
					minX = Math.Min (center.X - size.Width / 2, minX);
					maxX = Math.Max (center.X + size.Width / 2, maxX);
					minY = Math.Min (center.Y - size.Height / 2, minY);
					maxY = Math.Max (center.Y + size.Height / 2, maxY);
				}
			}

			// No controls on the tab page.
			if (maxX < minX) {
				Point center = new Point (ClientRectangle.Width / 2, ClientRectangle.Height / 2);
				minX = maxX = center.X;
				minY = maxY = center.Y;
			}

			// Bounds narrower than 160 or shorter than 120 are widened evenly. Example: a width of
			// 100 gets 30 on each side to make 160; integer halving can leave one unit short, so a
			// width of 159 stays 159.
			int minWidth = 160;
			int boundsWidth = maxX - minX;
			int xRoomNeeded = Math.Max (0, (minWidth - boundsWidth)/2);
			minX -= xRoomNeeded;
			maxX += xRoomNeeded;

			int minHeight = 120;
			int boundsHeight = maxY - minY;
			int yRoomNeeded = Math.Max (0, (minHeight - boundsHeight)/2);
			minY -= yRoomNeeded;
			maxY += yRoomNeeded;
		}

		// Convert to zoomed display size (size on screen)
		public void GetScreenBounds (out int minX, out int minY, out int maxX, out int maxY) 
		{
			// Maps both absolute corners through the current zoom and offset into client pixels.
			GetAbsoluteBounds (out minX, out minY, out maxX, out maxY);

			Point absMinPoint = AbsoluteToScreen (new Point (minX, minY));
			minX = absMinPoint.X;
			minY = absMinPoint.Y;

			Point absMaxPoint = AbsoluteToScreen (new Point (maxX, maxY));
			maxX = absMaxPoint.X;
			maxY = absMaxPoint.Y;
		}

		private Rectangle GetSelectionAbsoluteRect()
		{
			// Normalizes the corners so dragging up or left still gives a positive width and
			// height.
			int minX = Math.Min(_selectStartPoint.X, _selectEndPoint.X);
			int minY = Math.Min(_selectStartPoint.Y, _selectEndPoint.Y);
			int width = Math.Abs(_selectStartPoint.X - _selectEndPoint.X);
			int height = Math.Abs(_selectStartPoint.Y - _selectEndPoint.Y);
			return new Rectangle(minX, minY, width, height);
		}

		private Rectangle GetSelectionScreenRect()
		{
			// The corners are mapped to screen before normalizing, so the drawn rectangle follows
			// the current view.
			Point screenStart = AbsoluteToScreen(_selectStartPoint);
			Point screenEnd = AbsoluteToScreen(_selectEndPoint);
			int minX = Math.Min(screenStart.X, screenEnd.X);
			int minY = Math.Min(screenStart.Y, screenEnd.Y);
			int width = Math.Abs(screenStart.X - screenEnd.X);
			int height = Math.Abs(screenStart.Y - screenEnd.Y);
			return new Rectangle(minX, minY, width, height);
		}
	}
}

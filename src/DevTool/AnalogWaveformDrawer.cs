/*
 * Draws a connected trace inside a screen rectangle, converting U96 times to X pixels and float
 * values to Y pixels from the edge times and edge values given at construction. The caller seeds
 * the start point with SetFirstX and SetFirstY, feeds points to DrawLine in increasing X, and
 * calls Unbuffer after the last point. Points sharing one X are not joined one by one; their
 * lowest and highest Y are kept and drawn as a single vertical line when X moves on or Unbuffer
 * runs.
 */
using System;
using System.Drawing;
using BrateRen;
using DevTool;

namespace DevTool
{
    class AnalogWaveformDrawer
    {
        private readonly Graphics    g;
        private readonly Pen         pen;
        private          int         _lastX;
        private          int         _lastY;
        private readonly int         _topY;
        private readonly int         _btmY;

        public U96 LftEdgeTime { get; }
        public U96 RhtEdgeTime
        {
            get { return LftEdgeTime + WidthTime; }
        }
        private double WidthX { get; }
        private U96 WidthTime { get; }
        private double WidthFemtoSeconds { get; }

        public void SetFirstX( int x ) { _lastX = x; }
        public void SetFirstY( int y ) { _lastY = y; }


        private readonly float _btmEdgeValue;
        private readonly float _pixelsPerValueUnit;

        // ( topEdgeValue-btmEdgeValue ) is eg 10.478 V or 150.0 uS or 100 Hz.
        // The waveformRectangle is the pixel drawing area where 10.478 V or 150.0 uS or 100 Hz goes.

        public int LftEdgeX { get; }

        public override string ToString()
        {
            string s = "Left/Right EdgeX's: " + LftEdgeX + " to " + (LftEdgeX + WidthX) + "" +
                       ",   Left/Right Times: " + LftEdgeTime.ReadShortMicroSecondTimeStr() + " to " +
                       RhtEdgeTime.ReadShortMicroSecondTimeStr() + " uS" +
                       ",   Top/Bottom Y's: " + _topY + " to " + _btmY +
                       ",   Last X,Y: " + _lastX + "," + _lastY;
            return s;
        }

        public AnalogWaveformDrawer(
            Graphics  graphics,
            Pen       p,
            Rectangle waveformRectangle,
            U96       lftEdgeTime,
            U96       widthTime,
            float     btmEdgeValue,
            float     topEdgeValue
            )
        {
            this.g = graphics;
            this.pen = p;

            this.LftEdgeTime = lftEdgeTime;
            this.WidthTime   = widthTime;

            // Kept at least 1 so the divisions in GetTimeFromX and GetXFromTime never divide by
            // zero for a zero-width rectangle.
            this.WidthX = Math.Max( ( waveformRectangle.Right - waveformRectangle.Left ), 1 );
            this.WidthFemtoSeconds = this.WidthTime.ReadUnits();

            this.LftEdgeX = waveformRectangle.Left;
            this._topY    = waveformRectangle.Top;
            this._btmY    = waveformRectangle.Bottom;

            this._btmEdgeValue = btmEdgeValue;

            float pseudoHeight = waveformRectangle.Height; // Graphics system screws up if we give it two quarters of 32 bits after adding this stuff without float intermediate here.
            // A rectangle 100 pixels high with edge values 0 and 10 gives 10 pixels per value
            // unit.
            this._pixelsPerValueUnit = pseudoHeight / ( topEdgeValue - btmEdgeValue );
        }

        // Algorithm notes.
        //
        // A)  Client of this object should send the waveform points in increasing X order.  
        //     If the client cannot generate a value for all X's in between, the ideal is to duplicate the previous value for the current X.
        //     This object will draw good looking lines when going up or down.
        // B)  In the case where the client sends multiple Y's for the same X, this object will draw a vertical line to represent those otherwise-ignored Y's.  
        //     This is important for digital indicators, which are written in a shortcut way, and would lack a visible up or down transition without the vertical line.  
        //     The operator can adjust the zoom setting when he really wants to see both indicators directly.

        public void DrawLine( int x, int y )
        {
            // Example: after (5,10), the points (5,30), (5,20), (6,25) record min 10 and max 30,
            // draw a vertical line at X 5 from 10 to 30, then a line from (5,20) to (6,25). A
            // repeat of the same X and same Y changes nothing and draws nothing.
            if( x == _lastX )
            {
                // Still drawing same X.

                if( y != _lastY )
                {
                    // There are multiple Ys for the same X.  Remember the Ys.
                    if( !twoYsAtSameX )
                    {
                        twoYsAtSameX = true;
                        if( y > _lastY )
                        {
                            this.YMaxAtSameX = y;
                            this.YMinAtSameX = _lastY;
                        }
                        else
                        {
                            this.YMaxAtSameX = _lastY;
                            this.YMinAtSameX = y;
                        }
                    }
                    else
                    {
                        if( y > YMaxAtSameX ) this.YMaxAtSameX = y;
                        else if( y < YMinAtSameX ) this.YMinAtSameX = y;
                    }
                    _lastY = y;
                    return;
                }
            }
            else
            {   // New X.  Draw the pixels for the previous X data if there is any multiple-Y data.  Then draw the actual line

                // The pending vertical line must be drawn before _lastX changes, because Unbuffer
                // draws it at _lastX.
                if( twoYsAtSameX )
                {
                    Unbuffer();
                }

                try
                {
                    // Any exception from the drawing call is swallowed, and the point is still
                    // recorded below so the trace continues from it.
                    g.DrawLine( this.pen, _lastX, _lastY, x, y );
                }
                catch
                {
                }

                // Remember the non-vertical line x and y.
                _lastX = x;
                _lastY = y;
            }
        }

        /// <summary>
        /// Does nothing unless a same-X range is pending; callers must invoke it after the final
        /// point or that last vertical line is never drawn.
        /// </summary>
        public void Unbuffer() // Draw the end slop caused by verical lines at each end of the Ys at the same X
        {
            if( twoYsAtSameX )
            {

                try
                {
                    g.DrawLine( pen, _lastX, YMinAtSameX, _lastX, YMaxAtSameX );
                }
                catch
                {
                }
                twoYsAtSameX = false;
            }
        }
        public void DbgVerifyLasts( int previousX, int previousY )
        {
            if( previousX != _lastX ) Gasket.Bug( "X Mismatch" );
            if( previousY != _lastY ) Gasket.Bug( "Y Mismatch" );
        }

        public int GetYFromValue( float value )
        {
            // Larger values give smaller Y because screen Y grows downward; with bottom Y 100, 10
            // pixels per unit and bottom value 0, a value of 2.5 maps to 100 - 25 = 75.
            int newY = _btmY - (int) ( _pixelsPerValueUnit * ( value - _btmEdgeValue ) );
            newY = AshUtil.MinMaxInt( -4096, newY, 4096 );
            return newY;
        }

        public U96 GetTimeFromX( uint x )
        {
            // Fraction of the rectangle width that x lies right of the left edge, passed to
            // WidthTime.GetRatio and offset by LftEdgeTime, the inverse of GetXFromTime.
            double u = (long) x - LftEdgeX;
            u /= WidthX;
            U96 t2 = WidthTime.GetRatio( u ) + LftEdgeTime;
            return t2;
        }

        public int GetXFromTime( U96 time )
        {
            time -= this.LftEdgeTime; // This makes it work whether or not edgeTime wants to allow StartRtcTimeFs to be non-zero.
            // Time offset as a fraction of the window's time width, scaled to pixels; with WidthX
            // 1000 and a time a quarter of the way across, x is 250 and the result is LftEdgeX +
            // 250.
            uint x = (uint) ( time.ReadUnits() / WidthFemtoSeconds * WidthX );
            int newX = (int) ( LftEdgeX + x );
            return newX;
        }
        private bool twoYsAtSameX;

        /// <summary>
        /// These starting values are never drawn, since both fields are overwritten at the moment
        /// twoYsAtSameX is first set.
        /// </summary>
        private          int YMaxAtSameX = int.MinValue;
        private          int YMinAtSameX = int.MaxValue;
    }



}

/*
 * Holds one waveform-window position: the time at the left edge, the visible time width, and the
 * left and right cursor times, all as BrateRen.U96 values. Each value is wrapped in a new U96 when
 * it is stored and again when it is read, so a caller never holds the same U96 instance as the
 * view. The right edge is never stored; ToString computes it as left side plus width.
 */
namespace DevTool {
//***********************************************************************************************************
//* W A V E F O R M   W I N D O W   V I E W
//***********************************************************************************************************
public class WaveformWindowView {
  private BrateRen.U96 _lftSideTime;
  private BrateRen.U96 _timeWidth;
  private BrateRen.U96 _lftCursorTime;
  private BrateRen.U96 _rhtCursorTime;
  /// <summary>
  /// Each getter returns a new U96 built from the stored field, so the view's own instances are
  /// never handed out.
  /// </summary>
  public BrateRen.U96 LftSideTime   => new BrateRen.U96( _lftSideTime );
  public BrateRen.U96 TimeWidth     => new BrateRen.U96( _timeWidth );
  public BrateRen.U96 LftCursorTime => new BrateRen.U96( _lftCursorTime );
  public BrateRen.U96 RhtCursorTime => new BrateRen.U96( _rhtCursorTime );

  //***********************************************************************************************************
  public WaveformWindowView( BrateRen.U96 lftSideTime, BrateRen.U96 timeWidth, BrateRen.U96 lftCursorTime, BrateRen.U96 rhtCursorTime ) {
    _lftSideTime   = new BrateRen.U96( lftSideTime );
    _timeWidth     = new BrateRen.U96( timeWidth );
    _lftCursorTime = new BrateRen.U96( lftCursorTime );
    _rhtCursorTime = new BrateRen.U96( rhtCursorTime );
  } // WaveformWindowView

  //***********************************************************************************************************
  public override string ToString() {
    // Worked example: with a left side of 10 and a width of 5 (in U96 units), the reported right
    // side is 15.
    BrateRen.U96 rhtSideTime = _lftSideTime + _timeWidth;
    return "LeftSide="      + WaveformWindow.MakeTimeString( "", _lftSideTime )
         + ", RightSide="   + WaveformWindow.MakeTimeString( "", rhtSideTime )
         + ", ["            + WaveformWindow.MakeTimeString( "", _timeWidth )
         + "], LeftCursor=" + WaveformWindow.MakeTimeString( "", _lftCursorTime )
         + ", RightCursor=" + WaveformWindow.MakeTimeString( "", _rhtCursorTime );
  } // ToString
} // WaveformWindowView
} // namespace DevTool

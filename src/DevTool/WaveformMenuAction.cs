namespace DevTool
{
	/// <summary>
	/// Waveform menu commands: MoveTo actions take 0 to 4 and RunTo actions follow in the same
	/// order, so each RunTo is its MoveTo plus 5; Invalid is 10.
	/// </summary>
	public enum WaveformMenuAction
	{
		MoveToLeftCursor,
		MoveToContextCursor,
		MoveToRightCursor,
		MoveToDeltaCursor,
		MoveToCurrentTime,
		RunToLeftCursor,
		RunToContextCursor,
		RunToRightCursor,
		RunToDeltaCursor,
		RunToCurrentTime,
		Invalid,
		Unknown = Invalid
	}
}

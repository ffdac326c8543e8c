/*
 * Holds one horizontal grid line's axis value and whether it is major, plus a flag that can only
 * be switched on, which Build uses to force the first and last labels to show.
 */
namespace DevTool
{
	/// <summary>
	/// Container for individual grid lines.
	/// </summary>
	public class GridLine
	{
		private readonly float _value;

		public float Value
		{
			get { return _value; }
		}

		private readonly bool _isMajor;

		public bool IsMajor
		{
			get { return _isMajor; }
		}

		public bool IsMinor
		{
			get { return !_isMajor; }
		}

		/// <summary>
		/// Starts false; nothing in this class clears it once set.
		/// </summary>
		private bool _isForceDisplayLabel;

		public bool IsForceDisplayLabel
		{
			get { return _isForceDisplayLabel; }
		}

		/// <summary>
		/// Force a grid line label to be displayed at all cost. Good for top and bottom grid lines, among others.
		/// </summary>
		public void SetForceDisplayLabel()
		{
			_isForceDisplayLabel = true;
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="value"></param>
		/// <param name="isMajor"></param>
		public GridLine(float value, bool isMajor)
		{
			_value = value;
			_isMajor = isMajor;
			_isForceDisplayLabel = false;
		}
	}
}

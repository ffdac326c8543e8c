/*
 * Builds the list of horizontal grid lines and the label format strings for a waveform's vertical
 * axis. Build reads the effective min/max from GetEffectiveMinMax, which uses either the SetMinMax
 * override or the waveform's defaults. It picks the finest spacing from the shared static 1-2-5
 * lookup table that fits the available text rows, then walks the minor lines and flags those that
 * land on major steps. GetGridLineList then hands out the result, so Build must run (again after
 * any min/max or size change) before the list is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevTool
{
	/// <summary>
	/// Standardized grid, scale, line calculations for the wave window.
	/// </summary>
	public class WaveformGridLines
	{
		private const float MIN_GRID_SPAN = 1E-10f;
		private const float MAX_GRID_SPAN = 1E+10f;

		/// <summary>
		/// True only while SetMinMax has left a range that differs from the defaults; Reset clears
		/// it, and GetEffectiveMinMax ignores the stored override values whenever it is false.
		/// </summary>
		private bool _isOverrideMinMax;
		private float _overrideMinValue;
		private float _overrideMaxValue;
		private WaveformWindowButton _waveform;

		/// <summary>
		/// Returns 'true' if the actual min/max is different from the nominal-device-waveform min/max.
		/// </summary>
		public bool IsOverrideMinMax
		{
			get { return _isOverrideMinMax; }
		}

		/// <summary>
		/// List of grid lines for the y-axis.
		/// </summary>
		private List<GridLine> _gridLineList = new List<GridLine>();
		private string _majorFormatStr = "G4";
		private string _minorFormatStr = "G5";

		/// <summary>
		/// Ctor.
		/// </summary>
		/// <param name="waveform"></param>
		public WaveformGridLines(WaveformWindowButton waveform)
		{
			_waveform = waveform;
			// The lookup table is static and fills only on the first construction; later instances
			// find it already populated.
			InitializeLookup();
		}

		/// <summary>
		/// Clears min/max override
		/// </summary>
		public void Reset()
		{
			_isOverrideMinMax = false;
		}

		/// <summary>
		/// Overrides the default min/max values provided for this waveform.
		/// </summary>
		/// <param name="min">override min value</param>
		/// <param name="max">override max value</param>
		public void SetMinMax(float min, float max)
		{
			// The raw values are stored first, so a waveform that is neither analog nor a variable
			// keeps exactly what was passed in, with the flag set.
			_overrideMinValue = min;
			_overrideMaxValue = max;
			_isOverrideMinMax = true;

			// Any variable type other than DN_Float counts as an integer, which constrains how
			// RationalizeMinMax may adjust the range.
			bool isIntVariable = _waveform.IsVariable && (_waveform.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float);

			if (_waveform.IsAnalog || _waveform.IsVariable)
			{
				// We expect plausable values.
				if (AshUtil.RationalizeMinMax(isIntVariable, true, ref min, ref max) != PASSFAIL.PASS)
				{
					_overrideMinValue = min;
					_overrideMaxValue = max;
					Gasket.Bug("Bad min/max values passed to SetOverrideMinMax();");
				}

				var targetIndex = _waveform.TargetIndex;
				var nodeNum = _waveform.GetNodeNum();
				var waveformType = _waveform.GetWaveformType();

				float defaultMin;
				float defaultMax;
				SignalsNames.GetDefaultMinMaxValues(targetIndex, nodeNum, waveformType, out defaultMin, out defaultMax);
				// The override is kept only when the adjusted range differs from the defaults;
				// setting the defaults back leaves the flag false even though the override fields
				// still hold values.
				_isOverrideMinMax = (min != defaultMin) || (max != defaultMax);

				if (_isOverrideMinMax)
				{
					// Finally! We need to override it.
					_overrideMinValue = min;
					_overrideMaxValue = max;
				}
			}
		}

		/// <summary>
		/// Gets the (nominal) device-waveform min/max unless we've poked SetOverrideMinMax().
		/// </summary>
		/// <param name="isOverrideMinMax">False => we are using the nominal-device-waveform min/max</param>
		/// <param name="min">current min</param>
		/// <param name="max">current max</param>
		public void GetEffectiveMinMax(out bool isOverrideMinMax, out float min, out float max)
		{
			isOverrideMinMax = _isOverrideMinMax;
			min = _overrideMinValue;
			max = _overrideMaxValue;

			// With no override the default range is fetched from the waveform, not from the
			// override fields.
			if (_isOverrideMinMax)
			{
				min = _overrideMinValue;
				max = _overrideMaxValue;
			}
			else
			{
				_waveform.GetDefaultMinMaxValues(out min, out max);
			}

			// Integer variables are snapped to whole numbers here, so Build's grid spacing of at
			// least 1 starts from an integer minimum.
			if (_waveform.IsVariable && _waveform.GetVariableDataType() != DISCRETE_NODE_DATA_TYPES.DN_Float)
			{
				// Make sure the variable's min/max are on an integer boundary.
				if (AshUtil.PutOnIntegerBoundary(ref min) != PASSFAIL.PASS)
				{
					Gasket.Bug("A variable's 'minimum' is not on an integer boundary");
				}

				if (AshUtil.PutOnIntegerBoundary(ref max) != PASSFAIL.PASS)
				{
					Gasket.Bug("A variable's 'maximum' is not on an integer boundary");
				}
			}
		}

		/// <summary>
		/// Creates the list of grid lines for entire Waveform y-axis.
		/// </summary>
		/// <param name="textHeight">The height of the text (font), in pixels.</param>
		public void Build(int textHeight)
		{
			// Cleared first so that every early return below leaves an empty list, which
			// GetGridLineList reports as FAIL.
			_gridLineList.Clear();

			if (!_waveform.IsMinMaxSupported)
			{
				return;
			}

			bool isOverrideMinMax;
			float min;
			float max;
			GetEffectiveMinMax(out isOverrideMinMax, out min, out max);

			// We'll use this max/min value to figure out what major/minor format strings to use.
			float largestNumber = Math.Max(Math.Abs(min), Math.Abs(max));

			if (_waveform.IsVariable)
			{
				if (_waveform.GetVariableDataType() == DISCRETE_NODE_DATA_TYPES.DN_Float)
				{
					_majorFormatStr = "G4";
					_minorFormatStr = "G4";
				}
				else
				{
					_majorFormatStr = "F0";
					_minorFormatStr = "F0";
				}
			}
			else
			{
				// Reset. We'll modify it after we find the best grid scaling unit.
				_majorFormatStr = "G4";
				_minorFormatStr = "G5";
			}

			// Only the analog and variables have grid-lines. Thefore, if this is
			// not one of them, we're done. Note that bitfields, integers, and
			// enums all count as 'variables'.
			if (!(_waveform.IsAnalog || _waveform.IsVariable))
			{
				return;
			}

			if (textHeight < 1)
			{
				return;
			}

			// This number is the maximum number of grid lines. Note that in this case
			// 'grid lines' == 'available text lines' as well.
			int gridLineCount = _waveform.WaveRect.Height / textHeight;

			if (gridLineCount < 1)
			{
				// Nothing to do.
				return;
			}

			try
			{
				GridLookup closest = null;

				// Lets snoop down the ranges until we find a reasonable grid spacing.
				if (gridLineCount > 0)
				{
					float gridSpan = max - min;
					// Smallest step that fits gridLineCount lines into the range. For example, 0
					// to 10 over 10 rows gives 1.
					float minGridDelta = gridSpan / gridLineCount;

					// If it's a variable, then we don't want any fractional
					// grid lines at all. Ever.
					if (_waveform.IsVariable)
					{
						minGridDelta = Math.Max(minGridDelta, 1.0f);
					}

					// Look up a grid-line spacing.
					foreach (GridLookup gl in _gridLookupList)
					{
						// The table is ascending by Minor, so the first entry at or above
						// minGridDelta is the finest 1-2-5 step that still fits. A delta of 1
						// selects minor 1 with major 10.
						if (gl.Minor >= minGridDelta)
						{
							closest = gl;

							// Only valid for floats, vars can have no fractional parts.
							if (_waveform.IsAnalog)
							{
								// Label decimals shrink as magnitudes grow: 3 below 10, 2 below
								// 100, 1 below 1000, none above. The lookup entry can raise this
								// for fine steps. With a range of 0 to 10, magDigits is 2, so both
								// formats become F2.
								int magDigits = ((largestNumber >= 1000.0f) ? 0
									: (largestNumber >= 100.0f) ? 1
									: (largestNumber >= 10.0) ? 2
									: 3);

								int digits = Math.Max(magDigits, closest.MinorDecDigits);
								int digitsMajor = Math.Max(magDigits, closest.MajorDecDigits);

								_majorFormatStr = "F" + digitsMajor.ToString();
								_minorFormatStr = "F" + digits.ToString();
							}
							break;
						}
					}
				}

				// Max floating point precision is 6 digits. So, if the number won't exactly
				// convert to a float, we need to use scientific notation. I mean, if it does
				// convert properly, we can let the normal algorithm figure out what to do.
				if (largestNumber != AshUtil.MinMaxFloat(-16777215.0f, largestNumber, 16777215.0f))
				{
					_majorFormatStr = "E5";
					_minorFormatStr = "E5";
				}

				if (closest != null)
				{
					// Both series start at the first multiple of their step at or above min, so a
					// major line always coincides with some minor line.
					float firstMinorGridLine = GetFirstGridline(min, closest.Minor, closest.RoundDecimalPlaces);
					float firstMajorGridLine = GetFirstGridline(min, closest.Major, closest.RoundDecimalPlaces);
					// A minor value within a third of a minor step of the next expected major
					// value counts as major; the tolerance absorbs float rounding without catching
					// a neighbouring minor line.
					float gridDeltaFloatRange = closest.Minor / 3f;

					int majorCount = 0;
					float nthMajor = GetNthGridline(firstMajorGridLine, closest.Major, majorCount, closest.RoundDecimalPlaces);

					// Lines stop at gridLineCount or once past max, whichever comes first. With 0
					// to 10 and 10 rows, values 0 to 9 are produced, and only 0 is major.
					for (int line = 0; line < gridLineCount; line++)
					{
						float val = GetNthGridline(firstMinorGridLine, closest.Minor, line, closest.RoundDecimalPlaces);

						if (val > max)
						{
							break;
						}

						bool isMajorGridLine = (val == AshUtil.MinMaxFloat(nthMajor - gridDeltaFloatRange, val, nthMajor + gridDeltaFloatRange));

						if (isMajorGridLine)
						{
							majorCount++;
							nthMajor = GetNthGridline(firstMajorGridLine, closest.Major, majorCount, closest.RoundDecimalPlaces);
						}

						_gridLineList.Add(new GridLine(val, isMajorGridLine));
					}

					// Try to keep the first and last numbers visible if we can. We don't want to be chopping them off.
					// If there are fewer than three (3) major grid lines, and the lines next to the first and last
					// lines are not major lines, then force the label to display.
					int gridLineListCount = _gridLineList.Count - 1;

					if ((gridLineListCount >= 0) && (majorCount < 3))
					{
						// The first numbers.
						if ((majorCount < 2) || (!_gridLineList[1].IsMajor))
						{
							_gridLineList[0].SetForceDisplayLabel();
						}

						// The last numbers.
						if ((majorCount < 2) || (!_gridLineList[gridLineListCount - 1].IsMajor))
						{
							_gridLineList[gridLineListCount].SetForceDisplayLabel();
						}
					}
				}
			}
			catch (Exception exc)
			{
				Gasket.Bug("Exception in GetGridLineList() " + exc.Message);
			}
		}

		/// <summary>
		/// Gets the list of gridlines for the entire y-range.
		/// </summary>
		/// <param name="gridLineList"></param>
		/// <param name="majorFormatStr"></param>
		/// <param name="minorFormatStr"></param>
		/// <returns>PASS on success.</returns>
		public PASSFAIL GetGridLineList(out List<GridLine> gridLineList, out string majorFormatStr, out string minorFormatStr)
		{
			PASSFAIL rc = PASSFAIL.FAIL;

			// The caller receives the same list instance this object keeps, so the next Build
			// clears and refills what the caller holds.
			gridLineList = _gridLineList;
			majorFormatStr = "G5";
			minorFormatStr = "G6";

			if (_gridLineList.Count > 0)
			{
				majorFormatStr = _majorFormatStr;
				minorFormatStr = _minorFormatStr;
				rc = PASSFAIL.PASS;
			}

			return rc;
		}

		private static float GetFirstGridline(float min, float gridDelta, int roundDecimalPlaces)
		{
			// Rounds min up to the next multiple of the step. For example, min -3.7 with step 2
			// gives ceil(-1.85) = -1, so the line is at -2.
			int n = (int) Math.Ceiling(min / gridDelta);
			return (float) Math.Round(gridDelta * n, roundDecimalPlaces);
		}

		private static float GetNthGridline(float firstMinorGridLine, float gridDelta, int line, int roundDecimalPlaces)
		{
			// Both the offset and the sum are rounded, so float drift does not add up over many
			// lines and break the equality tests in Build.
			float v = (float) Math.Round(gridDelta * line, roundDecimalPlaces);
			return (float) Math.Round(firstMinorGridLine + v, roundDecimalPlaces);
		}

		private static List<GridLookup> _gridLookupList = new List<GridLookup>();

		/// <summary>
		/// Initializes the gridline lookup-table
		/// </summary>
		private static void InitializeLookup()
		{
			if (_gridLookupList.Count > 0)
			{
				return;
			}

			float addend = MIN_GRID_SPAN;
			float major = 1E+9f;
			int digits = 9;

			// Twenty decades run from 1E-10 to 1E+9. Each adds minors of 1, 2 and 5 times 1/major,
			// and a major of ten units. At major 10 the entries are 0.1, 0.2 and 0.5 with major 1.
			for (; addend < MAX_GRID_SPAN; addend *= 10f, major /= 10f, digits--)
			{
				float minor;
				float ceiling;

				// Try to prevent round errors.
				digits = AshUtil.MinMaxInt(0, digits, 15);
				// The clamp on digits is written back, so once digits reaches 0 it stays 0 on each
				// later pass instead of going negative.
				int roundDigits = AshUtil.MinMaxInt(0, digits - 1, 15);

				minor = 1.0f / major;
				ceiling = 10.0f / major;
				// Arguments go by position into roundDecimalPlaces, minorDecDigits and
				// majorDecDigits, so major labels get roundDigits decimals. At major 10 that gives
				// round 1, minor 1, major 0.
				_gridLookupList.Add(new GridLookup(minor, ceiling, digits, digits, roundDigits));

				minor = 2.0f / major;
				ceiling = 10.0f / major;
				_gridLookupList.Add(new GridLookup(minor, ceiling, digits, digits, roundDigits));

				minor = 5.0f / major;
				ceiling = 10.0f / major;
				_gridLookupList.Add(new GridLookup(minor, ceiling, digits, digits, roundDigits));
			}

			return;
		}

		/// <summary>
		/// This class associates the font (numeric format) to the
		/// the minor-grid-line resolution.
		/// </summary>
		private class GridLookup
		{
			/// <summary>
			/// The value of a 'minor' or 'fine' grid line.
			/// </summary>
			private readonly float _minor;

			public float Minor
			{
				get { return _minor; }
			}

			/// <summary>
			/// The value of a 'major' or 'coarse' grid line.
			/// </summary>
			private readonly float _major;

			public float Major
			{
				get { return _major; }
			}

			/// <summary>
			/// The number of digits after the decimal point to use when calculating grid-line
			/// intersections. This is designed to allow us to eliminate fractional round-off
			/// errors.
			/// </summary>
			private readonly int _roundDecimalPlaces;

			public int RoundDecimalPlaces
			{
				get { return _roundDecimalPlaces; }
			}

			/// <summary>
			/// Minimum number of decimal digits used to format minor grid-line labels.
			/// </summary>
			private readonly int _minorDecDigits;

			public int MinorDecDigits
			{
				get { return _minorDecDigits; }
			}

			/// <summary>
			/// Minimum number of decimal digits used to format major grid-line labels.
			/// </summary>
			private readonly int _majorDecDigits;

			public int MajorDecDigits
			{
				get { return _majorDecDigits; }
			}

			/// <summary>
			/// Ctor
			/// </summary>
			/// <param name="minor"></param>
			/// <param name="major"></param>
			/// <param name="roundDecimalPlaces"></param>
			/// <param name="minorDecDigits"></param>
			/// <param name="majorDecDigits"></param>
			public GridLookup(float minor, float major, int roundDecimalPlaces, int minorDecDigits, int majorDecDigits)
			{
				if (roundDecimalPlaces != AshUtil.MinMaxInt(0, roundDecimalPlaces, 15))
				{
					Gasket.Bug("Round decimal places out of range");
				}

				// Steps of 1 or more are rounded to whole numbers to remove the error that builds
				// up from repeated division in InitializeLookup.
				if (minor >= 1f)
				{
					minor = (float)Math.Round(minor);
				}

				if (major >= 1f)
				{
					major = (float)Math.Round(major);
				}

				_minor = minor;
				_major = major;
				_roundDecimalPlaces = roundDecimalPlaces;
				_minorDecDigits = minorDecDigits;
				_majorDecDigits = majorDecDigits;
			}
		}
	}
}

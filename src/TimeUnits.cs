/// <summary>
/// Time units Us, Ns, Ps and Ms are 0 to 3, not in order of size; NUMBER_OF_BASE_TIMES is 4, and
/// Default, Min, Max and Invalid alias existing members.
/// </summary>
public enum TimeUnits
{
	TimeUnitsUs = 0,
	TimeUnitsNs,
	TimeUnitsPs,
	TimeUnitsMs,
	NUMBER_OF_BASE_TIMES,

	TimeUnitsDefault = TimeUnitsUs,
	TimeUnitsMin = TimeUnitsUs,
	TimeUnitsMax = TimeUnitsMs,
	TimeUnitsInvalid = NUMBER_OF_BASE_TIMES
}

//////////////////////// Trailing Digits
public enum TrailingDigits//Ets nomenclature
{
	TimeTrailingDigitsMin = 0,
	TimeTrailingDigitsDefault = 3,
	TimeTrailingDigitsMax = 6
}

/*
 * Time direction choice: Later is 0 and the default, Earlier 1, EarlierOrLater 2, Same 3.
 */
namespace DevTool
{
	public enum TimeBias
	{
		Later, Earlier, EarlierOrLater,
		// Same keeps the entry found at the search time, or the next later one, with no further
		// choice; ALWAYS_EARLY and TOWARD_LATE are the code-address search names for Earlier and
		// for the nearest entry, a tie going to the later one.
		Same,
		ALWAYS_EARLY = Earlier,
		TOWARD_LATE = EarlierOrLater
	}
}

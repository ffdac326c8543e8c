/*
 * Time direction choice: Later is 0 and the default, Earlier 1, EarlierOrLater 2.
 */
namespace DevTool
{
	public enum TimeBias
	{
		Later, Earlier, EarlierOrLater
	}
}

/*
 * Yes/No flag about the side bar, with Yes at 0 and the negative spelled No_.
 */
namespace DevTool
{
	public enum IsSideBar
	{
		Yes,
		No_
	}
}

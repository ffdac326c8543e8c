/*
 * Public Yes/No flag; Yes is 0 and therefore the default value.
 */
namespace DevTool
{
	public enum IsAnyETpu
	{
		Yes,
		No
	}
}

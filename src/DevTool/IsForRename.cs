/*
 * Yes/No argument for the rename case; Yes is 0 and the default.
 */
namespace DevTool
{
	public enum IsForRename
	{
		Yes,
		No
	}
}

/*
 * Named Yes/No choice about forcing a dialog open; Yes is 0, the default.
 */
namespace DevTool
{
	public enum ForceOpenDialog
	{
		Yes,
		No
	}
}

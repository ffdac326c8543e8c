/*
 * Named Yes/No choice about forcing edit mode; Yes is 0, the default.
 */
namespace DevTool
{
	public enum ForceEditMode
	{
		Yes,
		No
	}
}

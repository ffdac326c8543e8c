/*
 * Yes/No choice named UnMinimizeMainForm; Yes is 0, so it is the default.
 */
namespace DevTool
{
	public enum UnMinimizeMainForm
	{
		Yes,
		No
	}
}

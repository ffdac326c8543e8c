/*
 * Yes/No argument about multiple lines; Yes is 0 and so the default.
 */
namespace DevTool
{
	public enum IsMultiLine
	{
		Yes,
		No
	}
}

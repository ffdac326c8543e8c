/*
 * Yes/No argument for enabling a warning; Yes is 0 and so the default.
 */
namespace DevTool
{
	public enum EnableWarning
	{
		Yes,
		No
	}
}

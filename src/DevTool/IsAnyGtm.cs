/*
 * Public Yes/No flag whose zero default is Yes, with the negative member No.
 */
namespace DevTool
{
	public enum IsAnyGtm
	{
		Yes,
		No
	}
}

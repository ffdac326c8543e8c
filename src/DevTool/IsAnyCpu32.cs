/*
 * Public Yes/No flag; unlike IsCpu32, its negative member is No, not No_.
 */
namespace DevTool
{
	public enum IsAnyCpu32
	{
		Yes,
		No
	}
}

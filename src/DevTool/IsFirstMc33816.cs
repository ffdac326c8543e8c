/*
 * Internal Yes/No flag with a zero default of Yes and the negative member No_.
 */
namespace DevTool
{
	enum IsFirstMc33816
	{
		Yes,
		No_
	}
}

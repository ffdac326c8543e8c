/*
 * Internal Yes/No flag, with Yes at 0 and the negative spelled No_.
 */
namespace DevTool
{
	enum Is33816
	{
		Yes,
		No_
	}
}

/*
 * Internal Yes/No flag; Yes is 0 and the negative member is spelled No_.
 */
namespace DevTool
{
	enum IsCpu32
	{
		Yes,
		No_
	}
}

/*
 * Internal Yes/No flag with No_ as the negative; Yes is 0.
 */
namespace DevTool
{
	enum IsGtm__
	{
		Yes,
		No_
	}
}

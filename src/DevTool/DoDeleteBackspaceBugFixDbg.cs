/*
 * Internal Yes/No switch given by name; Yes is 0, so an unset value is Yes.
 */
namespace DevTool
{
	enum DoDeleteBackspaceBugFixDbg
	{
		Yes,
		No
	}
}

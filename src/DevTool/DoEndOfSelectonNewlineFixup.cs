/*
 * Internal Yes/No switch; an unset value is 0, which is Yes.
 */
namespace DevTool
{
	enum DoEndOfSelectonNewlineFixup
	{
		Yes,
		No
	}
}

/*
 * Internal Yes/No switch passed in place of a bool; Yes is 0, so it is the default.
 */
namespace DevTool
{
	enum CheckEndOfSelNewlineFixup
	{
		Yes,
		No
	}
}

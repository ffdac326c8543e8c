/*
 * Internal Yes/No flag with members Yes (0) and No_ (1).
 */
namespace DevTool
{
	enum IsMultiMc33816
	{
		Yes,
		No_
	}
}

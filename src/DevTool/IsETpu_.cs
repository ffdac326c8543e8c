/*
 * Internal Yes/No flag whose negative member is No_; Yes is 0.
 */
namespace DevTool
{
	enum IsETpu_
	{
		Yes,
		No_
	}
}

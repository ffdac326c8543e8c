/*
 * Internal Yes/No flag; Yes is 0, and the other member is No_.
 */
namespace DevTool
{
	enum IsMotor
	{
		Yes,
		No_
	}
}

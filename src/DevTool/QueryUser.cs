/*
 * User query choices: Yes 0, YesButHideCancelButton 1, No 2; Yes is the default.
 */
namespace DevTool
{
	public enum QueryUser
	{
		Yes,
		YesButHideCancelButton,
		No
	}
}

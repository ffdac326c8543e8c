/*
 * Public Yes/No flag with the negative spelled No_; Yes is 0.
 */
namespace DevTool
{
	public enum IsArm
	{
		Yes,
		No_
	}
}

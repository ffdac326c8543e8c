/*
 * Public Yes/No flag; an unset value reads as Yes, which is 0.
 */
namespace DevTool
{
	public enum IsAnyMc33816
	{
		Yes,
		No
	}
}

/*
 * Breakpoint states: Enabled is 0 and the default, Disabled is 1 and Done is 2.
 */
namespace DevTool
{
	public enum BkpntEnDisDone
	{
		Enabled,
		Disabled,
		Done,
	}
}

/*
 * Range choice for auto min/max: INVALID is 0 and the default, then BUFFER, VIEW and
 * VERTICAL_CURSORS.
 */
namespace DevTool
{
	public enum AUTO_MIN_MAX
	{
		INVALID,
		BUFFER,
		VIEW,
		VERTICAL_CURSORS,
	}
}

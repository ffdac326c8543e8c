/*
 * Internal breakpoint column indexes, Type 0 through Target 4, in declaration order.
 */
namespace DevTool
{
	enum BreakpointColumn
	{
		Type,
		Explanation,
		HitCount,
		eTpuChannel,
		Target, // mc33816 device that is breaking
	}
}

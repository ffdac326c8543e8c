/*
 * Trace view modes: Context is 0 and the default, Bookmark 1, Random 2.
 */
namespace DevTool
{
	public enum TraceViewType
	{
		Context,
		Bookmark,
		Random
	}
}

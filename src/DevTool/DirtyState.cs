/*
 * Unsaved-state levels: Invalid is explicitly 0 and the default, then Strong 1, Weak 2 and Clean
 * 3.
 */
namespace DevTool
{
	public enum DirtyState
	{
		Invalid = 0,
		Strong,
		Weak,
		Clean
	}
}

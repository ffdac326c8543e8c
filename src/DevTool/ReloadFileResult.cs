/*
 * Reload answers valued 0 to 4; as bit positions, Yes is bit 0 (1) and NoAll is bit 3 (8).
 */
namespace DevTool
{
	// These can be used in flags in the form of BitPos, never change or move/insert, always append new values above invalid
	public enum ReloadFileResult
	{
		Yes,
		YesAll,
		No,
		NoAll,
		Invalid,
	}
}

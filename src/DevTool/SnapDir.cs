/*
 * Internal snap direction: Left is 0 and the default, Right is 1.
 */
namespace DevTool
{
	enum SnapDir
	{
		Left,
		Right,
	}
}

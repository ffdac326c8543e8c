/*
 * Internal cursor selector: Left is 0 and the default, Right 1, Context 2.
 */
namespace DevTool
{
	enum VerticalCursor
	{
		Left,
		Right,
		Context,

		// Names the saved scope settings use for the selected cursor.
		LEFT_CURSOR = Left,
		RIGHT_CURSOR = Right,
	}
}

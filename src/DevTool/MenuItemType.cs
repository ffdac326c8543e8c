/*
 * Internal menu entry kind: Separator is 0 and the default, SubItem is 1.
 */
namespace DevTool
{
	enum MenuItemType
	{
		Separator,
		SubItem
	}
}

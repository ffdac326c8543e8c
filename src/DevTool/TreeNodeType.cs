/*
 * Internal tree node kinds, Device 0 through channelSetting 4, with Invalid last at 5.
 */
namespace DevTool
{
	enum TreeNodeType
	{
		Device,
		TargetParent,
		typeSetting,
		channelParent,
		channelSetting,
		Invalid
	}
}

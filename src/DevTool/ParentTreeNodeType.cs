/*
 * Internal parent tree node kinds: Target 0, Mc33816Device 1, Motor 2.
 */
namespace DevTool
{
	enum ParentTreeNodeType
	{
		Target,
		Mc33816Device,
		Motor
	}
}

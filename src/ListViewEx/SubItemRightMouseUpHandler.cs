/*
 * Delegate for a right mouse-up on a sub-item, receiving the sender and SubItemRightMouseUpArgs.
 */
namespace ListViewEx
{
	public delegate void SubItemRightMouseUpHandler(object sender, SubItemRightMouseUpArgs e);
}

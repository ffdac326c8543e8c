/*
 * Delegate for handlers of a sub-item end-of-edit event, receiving the sender and
 * SubItemEndEditingEventArgs.
 */
namespace ListViewEx
{
	public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
}

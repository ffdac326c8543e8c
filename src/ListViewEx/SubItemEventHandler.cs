/*
 * Delegate type for sub-item event handlers, taking the sender and SubItemEventArgs.
 */
namespace ListViewEx
{
	public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
}

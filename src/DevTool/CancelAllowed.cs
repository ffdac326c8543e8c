/*
 * Named Yes/No argument for whether cancelling is allowed; Yes is 0, the default.
 */
namespace DevTool
{
	public enum CancelAllowed
	{
		Yes,
		No
	}
}

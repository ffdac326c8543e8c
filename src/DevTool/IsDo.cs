/*
 * Yes/No argument passed by name; Yes is 0, so it is the default.
 */
namespace DevTool
{
	public enum IsDo
	{
		Yes,
		No
	}
}

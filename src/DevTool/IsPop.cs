/*
 * Yes/No argument passed by name; Yes is 0 and No is 1.
 */
namespace DevTool
{
	public enum IsPop
	{
		Yes,
		No
	}
}

/*
 * Yes/No flag about Garvevan support; Yes is 0, so an unset value is Yes.
 */
namespace DevTool
{
	public enum IsGarvevanSupported
	{
		Yes,
		No
	}
}

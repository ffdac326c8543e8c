/*
 * Yes/No choice about prompting for a reference folder; Yes is 0, the default.
 */
namespace DevTool
{
	public enum IsPromptIfRefFolder
	{
		Yes,
		No
	}
}

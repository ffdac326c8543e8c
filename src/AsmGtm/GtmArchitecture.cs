/*
 * The MCS versions of the timer module that the assembler can target, oldest first. The names are
 * also the text that the syntax table's architecture attributes list, comma separated, and that
 * Architecture parses with Enum.Parse.
 */
namespace AsmGtm
{
	public enum GtmArchitecture
	{
		MCS_VERSION_1_0,
		MCS_VERSION_2_0,
		MCS_VERSION_3_0,
		MCS_VERSION_3_1,
	}
}

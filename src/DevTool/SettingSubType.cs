/*
 * Setting sub-kinds: Default is 0, GtmConfig 11 and Invalid last at 12. A separate
 * global-namespace SettingSubType also exists.
 */
namespace DevTool
{
	public enum SettingSubType
	{
		Default,
		MultiDefineList,
		MultiFileList,
		MultiIntList,
		IntHex,
		IntDecimal,
		FileDirectory,
		FileWrite,
		FileRead,
		FontText,
		FontStateMachine,
		GtmConfig, // Comma separated file format

		Invalid
	}
}

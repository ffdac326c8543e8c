/// <summary>
/// Global-namespace SettingSubType, a separate type from DevTool.SettingSubType, ending at
/// FontStateMachine 10 with no GtmConfig or Invalid.
/// </summary>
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
}

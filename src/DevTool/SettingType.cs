/*
 * Setting kinds Int (0) through GtmConfigDlg (8), with Invalid last at 9.
 */
namespace DevTool
{
	public enum SettingType
	{
		Int,
		Text,
		PickList,
		Bool,
		FileChoices,
		FileName,
		MultiList,
		FontDlg,
		GtmConfigDlg,

		Invalid
	}
}

/*
 * Where a setting is stored: Project is 0 and the default, Environment 1, Registry 2.
 */
namespace DevTool
{
	public enum SettingStorage
	{
		Project,
		Environment,
		Registry,
	}
}

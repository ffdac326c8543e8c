/*
 * XML kind selector: Env is 0 and the default, Proj is 1.
 */
namespace DevTool
{
	public enum XmlType
	{
		Env,
		Proj,

		// Other names the window and setting files use for the environment file, where the open
		// windows (each tab page's SaveProject/RestoreProject) and the environment settings go.
		Reg = Env,
		GlobalIni = Env,
		Project = Env,
		Custom = Env,
		TEMPLATE = Env,
		XML_TAB_INFO = Env,
		FileRestore = Env,
		SAVE_PROJECT_XML = Env,
	}
}

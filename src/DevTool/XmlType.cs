/*
 * XML kind selector: Env is 0 and the default, Proj is 1.
 */
namespace DevTool
{
	public enum XmlType
	{
		Env,
		Proj
	}
}

/*
 * Product variants with explicit values 0 to 5; Invalid___ is 0, the default.
 */
namespace DevTool
{
	public enum ProductType
	{
		Invalid___ = 0,
		ETpuIde___ = 1,
		Cpu32Ide__ = 2,
		Mc33816Ide = 3,
		GtmIde____ = 4,
		FullSysIde = 5,
	}
}

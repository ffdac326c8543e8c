/*
 * Breakpoint chain roles from OnlyMaster (0) through TopMaster and MiddleSlave to BottomSlave (3).
 */
namespace DevTool
{
	public enum BkpntMasterSlave
	{
		OnlyMaster,
		TopMaster,
		MiddleSlave,
		BottomSlave,
	}
}

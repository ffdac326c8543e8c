/*
 * Window selection scope: NoSelection___ is 0, then target or cluster, each with or without a
 * channel (1 to 4).
 */
namespace DevTool
{
	public enum WindowSelect
	{
		NoSelection___,
		TargetAndChan_,
		TargetNoChan__,
		ClusterAndChan,
		ClusterNoChan_,
	}
}

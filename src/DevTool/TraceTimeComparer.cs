/*
 * Orders trace events by their timestamps, oldest first; equal times compare as zero.
 */
using System.Collections.Generic;

namespace DevTool
{
	public class TraceTimeComparer : IComparer<TraceData>
	{
		public int Compare(TraceData x, TraceData y)
		{
			BrateRen.U96 xTime = x.GetTime();
			BrateRen.U96 yTime = y.GetTime();
			if (xTime > yTime) return 1;
			if (yTime > xTime) return -1;
			return 0;
		}
	}
}

/*
 * Orders trace events by the global index each one got when it was recorded.
 */
using System.Collections.Generic;

namespace DevTool
{
	public class TraceIndexComparer : IComparer<TraceData>
	{
		public int Compare(TraceData x, TraceData y)
		{
			long xIndex = x.GetUniqueOrderedLogIndex();
			long yIndex = y.GetUniqueOrderedLogIndex();
			return System.Convert.ToInt32(xIndex - yIndex);
		}
	}
}

/*
 * Wraps List of editors with locked add and take operations for cross-thread work queues;
 * inherited List members take no lock.
 */
using System;
using System.Collections.Generic;

namespace DevTool
{
	public class ThreadSafeList<T> : List<T> where T : EditableFile
	{
		private object _tsLock = new object();
		
		public void ThreadSafeAdd(T item)
		{
			lock (_tsLock)
			{
				Add(item);
			}
		}
		
		public void ThreadSafeAddIfUnique(T item)
		{
			lock (_tsLock)
			{
				bool isDuplicated = false;
				int cnt = Count;
				for (int i = 0; i < cnt; ++i)
				{
					// Compares by reference, so the same editor is queued at most once.
					if (this[i] == item)
					{
						isDuplicated = true;
						break;
					}
				}
				if (isDuplicated == false)
				{
					Add(item);
				}
			}
		}

		public T ThreadSafeGetAndRemoveAt(int index)
		{
			T pick;
			lock (_tsLock)
			{
				// An out-of-range index returns null instead of throwing.
				if (index < 0 || index >= this.Count)
				{
					pick = null;
				}
				else
				{
					pick = this[index];
					this.RemoveAt(index);
				}
			}
			return pick;
		}
	} // public class ThreadSafeList<T> : List<T> where T : EditableFile
} // namespace DevTool

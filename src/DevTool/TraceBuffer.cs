/*
 * Collects trace events that Gasket delivers through TraceLogHandlerMain and TraceLogHandlerPrint,
 * files each by target, trace type and channel in static lists, and stamps each with a global
 * index that only rises. When the span between the oldest kept index and the next index grows past
 * the cap, the oldest indexes are purged from every enabled channel at once. Searches by position,
 * index or time work over the enabled channels that MakeAllLogList gets by asking Gasket which
 * target and type pairs are on. Refresh shows the fill and time coverage on the main window's
 * progress bar. The enable settings are saved with the project and pushed back to Gasket after a
 * build or after the first stop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace DevTool
{
	public class TraceBuffer : TabPageInfo
	{
		/// <summary>
		/// MEG and the MAX_MEG of 2 below are both counts of logs, not bytes: 2,000,000 logs are
		/// shown as "2.0 megs".
		/// </summary>
		private const int MEG = 1000000;
		private const int MAX_LOGS = 2000000;
		/// <summary>
		/// Each purge frees 2,000,000 / 100 = 20,000 indexes, so purging does not run on every new
		/// log once the buffer is full.
		/// </summary>
		private const int NUMBER_TO_PURGE = MAX_LOGS / 100;

		private const int NUM_HASH_MARKERS = 12;
		/// <summary>
		/// 2,000,000 / 12 = 166,666 with integer division, so the markers start at 166,666,
		/// 333,332, ... up to 1,999,992.
		/// </summary>
		private const long HASH_INCREMENT = MAX_LOGS / NUM_HASH_MARKERS;
		public const int MAJOR_MINOR_HASH_INTERVAL = 4;

		private static int _logCnt = 0;
		private static List<TraceTargetList> _traceLogList = new List<TraceTargetList>();
		/// <summary>
		/// First index still kept; entries below it have been purged. Together with
		/// _uniqueOrderedLogIndex it bounds every index search.
		/// </summary>
		private static long _oldestOrderedLogIndex = 0;
		/// <summary>
		/// The next index to hand out, so the kept range is [_oldestOrderedLogIndex,
		/// _uniqueOrderedLogIndex).
		/// </summary>
		private static long _uniqueOrderedLogIndex = 0;
		/// <summary>
		/// Absolute log indexes where GetHashList places markers; stale ones are moved forward so
		/// there are always NUM_HASH_MARKERS of them.
		/// </summary>
		private static List<long> _hashIndexList = new List<long>();

		public static TraceEnabler TraceLogBufferEnabler { get { return _traceLogEnabler; } }

		private static TraceEnabler _traceLogEnabler = new TraceEnabler();
		private const int DEFAULT_TARGET_NAME_PAD = 5;
		private static int _targetNamePad = DEFAULT_TARGET_NAME_PAD;
		public static int TargetNamePad { get { return _targetNamePad; } }

		/// <summary>
		/// Starts true, so the first Refresh clears the channels and zeroes both shared indexes
		/// even though the flag is per instance.
		/// </summary>
		private bool _isResetting = true;

		/// <summary>
		/// Refresh reads the last seen run state from here to spot the running-to-stopped edge.
		/// </summary>
		private static bool _wasSimulationRunning = false;
		private static bool _userEverStoppedSimulation = false;
		private static bool UserEverStoppedSimulation { get { return _userEverStoppedSimulation; } }

		/// <summary>
		/// The marker list is static, so every construction adds twelve more entries to it.
		/// </summary>
		public TraceBuffer(TabControl tabControl)
			: base(new TabPage(), TabPageMgr.TabType.TraceBuf, tabControl)
		{
			// initialize the hash index pool
			for (int index = 0; index < NUM_HASH_MARKERS; index++)
			{
				long hashValue = (index + 1) * HASH_INCREMENT;
				_hashIndexList.Add(hashValue);
			}

			// sanity check
			if (MAJOR_MINOR_HASH_INTERVAL * 3 != NUM_HASH_MARKERS)
			{
				Gasket.Bug("The major/minor hash interval must be a multiple of the number of hash margers");
			}
		} // c'tor()

		/// <summary>
		/// Gives each marker's position as a fraction of the kept index span. For example, with
		/// oldest 20,001 and next 2,000,001, the marker at 166,666 gives (166,666 - 20,001) /
		/// 1,980,000, about 0.074.
		/// </summary>
		public static List<float> GetHashList()
		{
			List<float> hashList = new List<float>();
			long endIndex = _uniqueOrderedLogIndex;
			long startIndex = _oldestOrderedLogIndex;
			// The largest marker is found before any are moved, so every stale marker in this pass
			// lands on the same value, one increment past it.
			long maxHashIndex = _hashIndexList[0];
			foreach (long hashIndex in _hashIndexList) maxHashIndex = Math.Max(maxHashIndex, hashIndex);

			// for stale hash indexes, push them off the end to be reused.
			for (int hashIndex = 0; hashIndex < _hashIndexList.Count; hashIndex++)
			{
				if (_hashIndexList[hashIndex] < startIndex)
				{
					_hashIndexList[hashIndex] = maxHashIndex + HASH_INCREMENT;
				}
			}

			long fullIndexCount = endIndex - startIndex;
			foreach (long hashIndex in _hashIndexList)
			{
				float realHashImp = (float)(hashIndex - startIndex) / fullIndexCount;
				hashList.Add(realHashImp);
			}
			return hashList;
		} // GetHashList()

		/// <summary>
		/// Called before a build; PostBuildScript calls SetTraceHandler again with false.
		/// </summary>
		public static void PreBuildScript()
		{
			Gasket.SetTraceHandler(true);
		}

		public static void PostBuildScript()
		{
			// The per-target lists are rebuilt in project target order, so target indexes used by
			// the handlers must match positions in this list.
			_traceLogList.Clear();
			foreach (int targetIndex in ProjectFile.GetTargetIntList())
			{
				string name = "";
				GasketTargetType gluonTargetType = GasketTargetType.GTT_INVALID;
				Gasket.GetTarget(targetIndex, ref name, ref gluonTargetType);

				_traceLogList.Add(new TraceTargetList(targetIndex, gluonTargetType));
			}

			// A new enabler drops the previous enable settings. EnableDisableDll later pushes
			// whatever the enabler holds to Gasket.
			_traceLogEnabler = new TraceEnabler();

			Gasket.SetTraceHandler(false);

			// The pad is the longest target name plus one, with 5 as the minimum. For example, a
			// six-letter name gives a pad of 7.
			_targetNamePad = DEFAULT_TARGET_NAME_PAD;
			foreach (string str in ProjectFile.GetTargetNameList())
			{
				_targetNamePad = Math.Max(str.Length + 1, _targetNamePad); // +1 to make an extra space at the end
			}
		}

		public static void EnableDisableDll()
		{
			// For an auto-run without an environment file, all trace types stay off in Gasket
			// until the user first stops the simulation. Refresh then calls this again with
			// setAllDisabled false.
			bool setAllDisabled = CmdLine.AutoRun & CmdLine.NoEnvFile & !UserEverStoppedSimulation;
			bool firstTime = false;
			foreach (TraceEnabler.EnabledInfo enabledInfo in _traceLogEnabler.GetEnabledList())
			{
				// get is false, so GetSetTrace writes setEnabled and chanMask for this target and
				// type instead of reading them.
				bool get = false;
				bool isEnabled = false;
				bool setEnabled = enabledInfo.IsEnabled & !setAllDisabled;
				uint chanMask = enabledInfo.ChanMask;
				bool chanMaskSupported;
				IsDeviceWide isDeviceWide;
				PASSFAIL grc = Gasket.GetSetTrace(get, enabledInfo.TargetIndex, enabledInfo.TraceType,
					ref isEnabled, ref setEnabled, ref chanMask, out chanMaskSupported, out isDeviceWide);
				if (grc != PASSFAIL.PASS && firstTime == false)
				{
					Gasket.Bug("Unable to restore trace type: " + enabledInfo.TraceType.ToString() + ".");
					// Only the first failing trace type is reported in each call; the loop still
					// tries all the others.
					firstTime = true; // don't report this error multiple times!
				}
			}
		} // EnableDisableDll()

		public override void Refresh(RefreshType refreshType)
		{
			bool isSimulationRunning = RunMgr.IsSimulationRunning;
			// This fires on only one edge in the whole session. The flag never returns to false,
			// so later stops do not call EnableDisableDll again.
			if (_wasSimulationRunning && !isSimulationRunning && !_userEverStoppedSimulation)
			{
				_userEverStoppedSimulation = true;
				EnableDisableDll();
			}
			_wasSimulationRunning = isSimulationRunning;

			if (_isResetting)
			{
				// Only channels whose type is enabled now are cleared, because MakeAllLogList
				// filters on Gasket's current enable state.
				foreach (TraceChannelList traceChannelList in MakeAllLogList())
				{
					traceChannelList.Reset();
				}
				_isResetting = false;
				_uniqueOrderedLogIndex = 0;
				_oldestOrderedLogIndex = 0;
			}

			int numLogs;
			double usagePercent;
			string percentUsageStr;
			string verboseUsageStr;
			double timePercent;
			string percentTimeStr;
			string verboseTimeStr;
			GetTotalStoredLogsInfo(
				out numLogs,
				out usagePercent,
				out percentUsageStr,
				out verboseUsageStr,
				out timePercent,
				out percentTimeStr,
				out verboseTimeStr);

			// timePercent is 100 when the buffer is empty or still holds events back to the start
			// of the run. In that case the bar shows space used; otherwise it shows how much of
			// the run has been purged. For example, timePercent 70 shows 30.
			if (timePercent >= 100)
			{
				int usageBarValue = (int)usagePercent;
				// ProgressBar.Value throws when the value is outside Minimum..Maximum, so the
				// error is reported instead of escaping Refresh.
				try
				{
					MainForm.Form.usageProgressBar.Value = usageBarValue;
				}
				catch (Exception fex)
				{
#pragma warning disable SG0003
					Gasket.Bug(fex, 1820987566);
#pragma warning restore SG0003
				}
				MainForm.Form.usageProgressBar.ToolTipText = verboseUsageStr;
				MainForm.Form.usageProgressBar.ForeColor = Lookup.ColorTraceProgressNotFull;
			}
			else
			{
				int antiUsageBarValue = (int)(100 - timePercent);
				try
				{
					MainForm.Form.usageProgressBar.Value = antiUsageBarValue;
				}
				catch (Exception fex)
				{
#pragma warning disable SG0003
					Gasket.Bug(fex, 1370896529);
#pragma warning restore SG0003
				}
				MainForm.Form.usageProgressBar.ToolTipText = verboseTimeStr;
				MainForm.Form.usageProgressBar.ForeColor = Lookup.ColorTraceProgressYesFull;
			}
		} // _Refresh()

		public override void Reset()
		{
			// Only sets a flag; the channels are cleared on the next Refresh.
			_isResetting = true;
		} // Reset()

		public static void TraceLogHandlerMain(int logType, int targetIndex, int eTpuChanNum, uint timeMost, uint timeMiddle, uint timeLeast, uint p0, uint p1, uint p2, uint p3)
		{
			_logCnt++;
			// The list is picked before the index is used, so an out-of-range target, type or
			// channel throws before an index is used up.
			List<TraceData> logList = _traceLogList[targetIndex]._targetTraceList[logType]._traceChannelLists[eTpuChanNum & 0x1f]._traceLogList;
			  // 0x1f makes an illegal etpu channel legal
			long uniqueOrderedLogIndex = _uniqueOrderedLogIndex;
			// Post-increment keeps indexes unique and in arrival order across all targets, types
			// and channels, and the purge test and searches depend on that.
			_uniqueOrderedLogIndex++;
			TraceData traceData = new TraceData(
				uniqueOrderedLogIndex,
				logType,
				targetIndex,
				eTpuChanNum,
				timeMost,
				timeMiddle,
				timeLeast,
				p0,
				p1,
				p2,
				p3);
			logList.Add(traceData);

			// purge extra logs always
			if (_uniqueOrderedLogIndex - _oldestOrderedLogIndex > MAX_LOGS)
			{
				// This keeps MAX_LOGS - NUMBER_TO_PURGE indexes. For example, at next index
				// 2,000,001 with oldest 0, oldest becomes 2,000,001 - 2,000,000 + 20,000 = 20,001.
				_oldestOrderedLogIndex = _uniqueOrderedLogIndex - MAX_LOGS + NUMBER_TO_PURGE;
				foreach (TraceChannelList traceChannelList in MakeAllLogList())
				{
					traceChannelList.PurgeOlderLogs(_oldestOrderedLogIndex);
				}
			}
		} // _TraceLogHandlerMain()

		public static void TraceLogHandlerPrint(string printStr, int targetIndex, int eTpuChanNum, uint timeMost, uint timeMiddle, uint timeLeast, uint addr)
		{
			try
			{
				int logType = (int)TraceType.TRACE_PRINT;
				// The address travels as p0 and the other parameters are zero; the string is
				// attached afterwards.
				TraceLogHandlerMain(logType, targetIndex, eTpuChanNum, timeMost, timeMiddle, timeLeast, addr, 0, 0, 0);

				// The event just added is the last entry of this channel's list, because
				// TraceLogHandlerMain appends to the end.
				List<TraceData> charLogList = _traceLogList[targetIndex]._targetTraceList[logType]._traceChannelLists[eTpuChanNum]._traceLogList;
				int lastIndex = charLogList.Count - 1;
				charLogList[lastIndex]._printStr = printStr;
			}
			catch (System.Exception e)
			{
				// Any failure, including a bad index, is shown to the user and never reaches the
				// caller.
				MessageBox.Show("Exception in TraceLogHandlerPrint(), " + e.Message);
			}
		} // _TraceLogHandlerPrint()

		/// <summary>
		/// Same signature as TraceLogHandlerMain, but every event is dropped.
		/// </summary>
		public static void TraceLogDummyHandlerMain(int logType, int targetIndex, int eTpuChanNum, uint timeMost, uint timeMiddle, uint timeLeast, uint p0, uint p1, uint p2, uint p3)
		{
		} // TraceLogDummyHandlerMain()

		public static void TraceLogDummyHandlerPrint(string printStr, int targetIndex, int eTpuChanNum, uint timeMost, uint timeMiddle, uint timeLeast, uint addr)
		{
		} // TraceLogDummyHandlerPrint()

		/// <summary>
		/// Despite the name, this returns only channels whose target and type Gasket reports as
		/// enabled. A failed query leaves the channel out.
		/// </summary>
		public static List<TraceChannelList> MakeAllLogList()
		{
			List<TraceChannelList> enabledLogList = new List<TraceChannelList>();
			foreach (TraceTargetList traceTargetList in _traceLogList)
			{
				foreach (TraceTypeList traceTypeList in traceTargetList._targetTraceList)
				{
					foreach (TraceChannelList traceChannelList in traceTypeList._traceChannelLists)
					{
						// remember, traceChannelList.TargetIndex should be set to
						// traceTargetList.TargetIndex and so forth ... because we iterate through
						// this huge nested structure, but we get the details of the channel from the
						// gasket because it's independent of the structure we just iterated thru
						bool get = true;
						bool isEnabled = false;
						bool set = false;
						// get is true, so the call only reads isEnabled; set and chanMask are
						// passed but not applied.
						uint chanMask = uint.MaxValue;
						bool chanMaskSupported;
						IsDeviceWide isDeviceWide;
						// The query depends only on target and type, so all channels of one type
						// are either included or left out together.
						PASSFAIL grc = Gasket.GetSetTrace(get,
							traceTargetList.TargetIndex, traceTypeList.TraceType,
							ref isEnabled, ref set, ref chanMask,
							out chanMaskSupported,out isDeviceWide);
						if (grc == PASSFAIL.PASS)
						{
							if (isEnabled) enabledLogList.Add(traceChannelList);
						}
					}
				}
			}
			return enabledLogList;
		} // _MakeAllLogList()

		/// <summary>
		/// Unlike MakeAllLogList, this ignores the enable state and keeps every channel of the
		/// code-address types for the one target.
		/// </summary>
		public static List<TraceChannelList> MakeAllTargetCodeAddressList(int targetIndex)
		{
			List<TraceChannelList> codeAddressLogList = new List<TraceChannelList>();
			foreach (TraceTargetList traceTargetList in _traceLogList)
			{
				if (targetIndex == traceTargetList.TargetIndex)
				{
					foreach (TraceTypeList traceTypeList in traceTargetList._targetTraceList)
					{
						if (IsCodeAddressValid(traceTypeList.TraceType))
						{
							foreach (TraceChannelList traceChannelList in traceTypeList._traceChannelLists)
							{
								codeAddressLogList.Add(traceChannelList);
							}
						}
					}
				}
			}
			return codeAddressLogList;
		} // _MakeAllTargetCodeAddressList()

		public static bool IsCodeAddressValid(TraceType traceType)
		{
			switch (traceType)
			{
				default:
					return false;
				// valid:
				case TraceType.TRACE_STEP:
				case TraceType.TRACE_TPU_THREAD_START:
				case TraceType.TRACE_TPU_THREAD_END:
				case TraceType.TRACE_PRINT:
				case TraceType.TRACE_ERROR:
				case TraceType.TRACE_MC33816_WAIT:
				case TraceType.TRACE_GTM_ARU:
				case TraceType.TRACE_GTM_WURM:
					return true;
			}
		} // _IsCodeAddressValid()

		public static int GetNumLogs(List<TraceChannelList> enabledLogList)
		{
			int numLogs = 0;
			foreach (TraceChannelList traceChannelList in enabledLogList)
			{
				numLogs += traceChannelList.Count;
			}
			return numLogs;
		} // GetNumLogs()

		/// <summary>
		/// The zero-based position of data among enabled logs is the sum of each channel's
		/// GetNumberOlder count for its index.
		/// </summary>
		public static int GetLogNumFromLog(TraceData data, List<TraceChannelList> enabledLogList)
		{
			long searchIndex = data.GetUniqueOrderedLogIndex();

			int logNum = 0;
			foreach (TraceChannelList traceChannelList in enabledLogList)
			{
				int numberOlder = traceChannelList.GetNumberOlder(searchIndex);
				logNum += numberOlder;
			}
			return logNum;
		} // _GetLogNumFromLog()

		public static int GetNumLogsOfType(int targetIndex, TraceType traceType)
		{
			int logCount = 0;
			try
			{
				TraceTargetList traceTargetList = _traceLogList[targetIndex];

				// The type list is indexed by the enum's integer value. An out-of-range target or
				// type is reported and returns 0.
				TraceTypeList TraceTypeList = traceTargetList._targetTraceList[(int)traceType];
				logCount = TraceTypeList.Count;
			}
			catch (Exception fex)
			{
#pragma warning disable SG0003
				Gasket.Bug(fex, 3818581796);
#pragma warning restore SG0003
			}
			return logCount;
		} // GetNumLogsOfType()

		public static int GetNumLogsOfChannel(int targetIndex, int chanNum)
		{
			int logCount = 0;
			try
			{
				TraceTargetList traceTargetList = _traceLogList[targetIndex];
				foreach (TraceType traceType in Enum.GetValues(typeof(TraceType)))
				{
					// These two enum members are not real trace types, so they are skipped.
					if (traceType != TraceType.TRACE_INVALID && traceType != TraceType.GENERIC_TRACE_NUM_TYPES)
					{
						TraceTypeList TraceTypeList = traceTargetList._targetTraceList[(int)traceType];
						if (TraceTypeList.ChannelSupported)
						{
							TraceChannelList traceChannelList = TraceTypeList._traceChannelLists[chanNum];
							logCount += traceChannelList.Count;
						}
					}
				}
			}
			catch (Exception fex)
			{
#pragma warning disable SG0003
				// An exception partway through returns the count gathered before it.
				Gasket.Bug(fex, 2782631879);
#pragma warning restore SG0003
			}
			return logCount;
		} // GetNumLogsOfChannel()

		/// <summary>
		/// Creates the all log list and uses it to determine how full the trace
		/// log data is, both by number of logs and by the time span the logs cover.
		/// </summary>
		public static void GetTotalStoredLogsInfo(
			out int numLogs,
			out double usagePercent,
			out string percentUsageStr,
			out string verboseUsageStr,
			out double timePercent,
			out string percentTimeStr,
			out string verboseTimeStr)
		{
			// Position 0 gives the oldest event still held on an enabled channel, which sets the
			// start of the covered time span.
			List<TraceChannelList> enabledLogList = MakeAllLogList();
			TraceData traceData = FindNthLog(0, enabledLogList);

			numLogs = TraceBuffer.GetNumLogs(enabledLogList);

			// These defaults are what callers get for an empty buffer: usage 0% and time coverage
			// 100%.
			percentUsageStr = percentTimeStr = "0%";
			verboseUsageStr = verboseTimeStr =
				"The trace buffer is empty";
			timePercent = 100;
			usagePercent = 0;

			if (numLogs > 0)
			{
				// For example, 500,000 logs give 25%, shown as "0.5 megs of the 2.0 megs".
				double usagePercentDouble = (100.0 * numLogs) / MAX_LOGS;
				usagePercent = usagePercentDouble;
				AshUtil.GetPercentStr(numLogs, MAX_LOGS,
					out percentUsageStr);

				double usageMeg = numLogs / (double)MEG;
				const double MAX_MEG = 2;
				verboseUsageStr =
					usageMeg.ToString("0.0")
					+ " megs of the "
					+ MAX_MEG.ToString("0.0")
					+ " megs Trace Buffer space has been used ("
					+ percentUsageStr
					+ ")";


				percentTimeStr = "unavailable";
				verboseTimeStr = "unavailable";

				BrateRen.U96 displayedTime;
				PASSFAIL result = Gasket.GetCurrentTime(out displayedTime);
				if (result == PASSFAIL.PASS && traceData != null)
				{
					BrateRen.U96 amountReceived = traceData.GetTime();
					double timeImportance;
					// A current time of zero would make the ratio a division by zero, so zero
					// coverage lost is used instead.
					if (displayedTime == new BrateRen.U96(0, 0, 0)) // don't devide by zero!
					{
						timeImportance = 0;
					}
					else
					{
						timeImportance = amountReceived.GetRatio(ref displayedTime);
					}
					// If GetRatio gives 0.25, then 75% of the run is still covered; the clamp
					// keeps the result within 0..100.
					timePercent = 100 * (1 - timeImportance);
					timePercent = AshUtil.MinMaxDouble(0, timePercent, 100);
					percentTimeStr = timePercent.ToString("0.0") + "%";

					string oldestTimeStr = amountReceived.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
					string newestTimeStr = displayedTime.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes);
					verboseTimeStr =
						percentTimeStr
						+ " of the stored trace data is still in the trace buffer.  The trace buffer contains trace data from "
						+ oldestTimeStr
						+ " to "
						+ newestTimeStr;
					if (timePercent < 0)
					{
						Gasket.Bug("Time percent is less than zero, GetTotalStoredLogsInfo()");
						timePercent = 0;
					}
				}
			}
		} // GetTotalStoredLogsInfo()

		/// <summary>
		/// uses a binary search over the log indexes to find the log num'th log of all enabled logs.
		/// </summary>
		public static TraceData FindNthLog(int logNum, List<TraceChannelList> enabledLogList)
		{
			int numLogs = GetNumLogs(enabledLogList);
			// Returns null when logNum is outside 0..numLogs-1.
			if (logNum != AshUtil.MinMaxInt(0, logNum, numLogs - 1)) return null;
			long newerIndex = _uniqueOrderedLogIndex;
			long olderIndex = _oldestOrderedLogIndex;
			long midIndex = -1;
			// Binary search over the kept index range. Each probe counts the enabled logs below
			// midIndex. Too few moves the older bound up, otherwise the newer bound comes down. An
			// exact match of logNum stops the search.
			while (newerIndex != olderIndex)
			{
				midIndex = (olderIndex + newerIndex) / 2;
				int numLogsSearchIndex = 0;
				foreach (TraceChannelList traceChannelList in enabledLogList)
				{
					int numberOlder = traceChannelList.GetNumberOlder(midIndex);
					numLogsSearchIndex += numberOlder;
				}
				if (logNum > numLogsSearchIndex)
				{
					olderIndex = midIndex;
				}
				else
				{
					newerIndex = midIndex;
				}
				if (numLogsSearchIndex == logNum) break;
			}
			// When exactly logNum enabled logs lie below midIndex, the wanted log is the first one
			// at or above it.
			return FindNearestNewerLog(midIndex, enabledLogList);
		} // FindNthLog()

		public static PASSFAIL FindNthLogList(
			int startLogNum,
			List<TraceChannelList> enabledLogList,
			int count,
			out List<TraceData> traceDataList)
		{
			traceDataList = new List<TraceData>();

			if (count > 0)
			{
				TraceData traceData = FindNthLog(startLogNum, enabledLogList);
				if (traceData != null)
				{
					traceDataList.Add(traceData);
					for (int localCount = 0; localCount < count - 1 /* we already got one*/; localCount++)
					{
						// Adding one to the index steps past the current log, so each turn returns
						// the next enabled log in arrival order.
						traceData = FindNearestNewerLog(traceData.GetUniqueOrderedLogIndex() + 1, enabledLogList);
						traceDataList.Add(traceData);
					}
				}
			}

			// PASS needs exactly count entries. A count of zero passes with an empty list, a
			// negative count fails, and a missing first log fails.
			if (traceDataList.Count != count)
			{
				return PASSFAIL.FAIL;
			}
			else
			{
				return PASSFAIL.PASS;
			}
		} // FindNthLogList()

		/// <summary>
		/// Search all enabled trace channels for the oldest log that is newer than
		/// searchIndex. If there is no such log, return a null.
		/// </summary>
		public static TraceData FindNearestNewerLog(long searchIndex, List<TraceChannelList> enabledLogList)
		{
			TraceData bestData = null;
			// Starting at long.MaxValue lets the first candidate found always win.
			long bestIndex = long.MaxValue;
			foreach (TraceChannelList traceChannelList in enabledLogList)
			{
				TraceData localData = traceChannelList.FindDataLog(searchIndex);
				if (localData != null)
				{
					long index = localData.GetUniqueOrderedLogIndex();
					if (index < bestIndex)
					{
						bestData = localData;
						bestIndex = index;
					}
				}
			}
			return bestData;
		} // FindNearestNewerLog()

		public static TraceData FindOlderOrNewerLog(
			BrateRen.U96 findTime,
			TimeBias timeBias,
			List<TraceChannelList> enabledLogList)
		{
			BrateRen.U96 bestTimeDiff = new BrateRen.U96();
			bestTimeDiff.SetToMax();
			TraceData bestData = null;
			foreach (TraceChannelList traceChannelList in enabledLogList)
			{
				TraceData localData = traceChannelList.FindOlderOrNewerLog(findTime, timeBias);
				if (localData != null)
				{
					BrateRen.U96 dataTime = localData.GetTime();
					BrateRen.U96 thisTimeDiff;
					// The distance is measured in the bias direction. Channels return candidates
					// on that side of findTime, so the subtraction does not go below zero.
					if (timeBias == TimeBias.Earlier)
					{
						thisTimeDiff = findTime - dataTime;
					}
					else if (timeBias == TimeBias.Later)
					{
						thisTimeDiff = dataTime - findTime;
					}
					else
					{
						thisTimeDiff = new BrateRen.U96();
						Gasket.Bug("TraceBuffer.FindOlderOrNewerLog() does not support TimeBias.EarlierOrLater");
					}
					// The comparison is strict, so on equal distances the channel listed first
					// keeps the win.
					if (thisTimeDiff < bestTimeDiff)
					{
						bestData = localData;
						bestTimeDiff = thisTimeDiff;
					}
				}
			}
			return bestData;
		} // FindOlderOrNewerLog()
		public static TraceData FindNearestLog(
		   BrateRen.U96 findTime,
		   List<TraceChannelList> enabledLogList)
		{
			TraceData bestData = null;
			BrateRen.U96 nearestDiff = new BrateRen.U96();
			// nearestDiff is shared by ref across all channels, so each channel compares against
			// the best distance found so far. The last channel that returns a log is kept.
			nearestDiff.SetToMax();
			foreach (TraceChannelList traceChannelList in enabledLogList)
			{
				TraceData localData = traceChannelList.FindNearestLog(findTime, ref nearestDiff);
				if (localData != null)
				{
					bestData = localData;
				}
			}
			return bestData;
		} // FindNearestLog()

		/// <summary>
		/// Finds the log nearest to idealLogIndex that lies between minLogIndex and maxLogIndex.
		/// Channels of the active target are tried first, then channels are tried in trace type
		/// sort order; the first channel with a log in range wins.
		/// </summary>
		public static PASSFAIL FindBestClickableLog(
			long minLogIndex,
			long idealLogIndex,
			long maxLogIndex,
			List<TraceChannelList> enabledLogList,
			out long foundLogIndex)
		{
			int activeTargetIndex = Gasket.GetActiveTarget();
			// The caller's list is copied, so sorting does not reorder it.
			List<TraceChannelList> sortedEnabledLogList = new List<TraceChannelList>(enabledLogList);
			PASSFAIL returnStatus = PASSFAIL.FAIL;

			// first primary sort on active target first, primary sort on trace type
			sortedEnabledLogList.Sort
				(delegate (TraceChannelList t1, TraceChannelList t2)
				{
					// Channels of the active target sort first; within each group, channels follow
					// Lookup's trace type order.
					bool t1isActive = t1.TargetIndex == activeTargetIndex;
					bool t2isActive = t2.TargetIndex == activeTargetIndex;
					if (t1isActive == t2isActive)
					{
						int t1SortIndex = Lookup.GetTraceTypeSortIndex(t1.TraceType);
						int t2SortIndex = Lookup.GetTraceTypeSortIndex(t2.TraceType);
						return t1SortIndex - t2SortIndex;
					}
					else if (t1isActive)
					{
						return -1;
					}
					else
					{
						return 1;
					}
				});

			foundLogIndex = -1;
			foreach (TraceChannelList traceChannelList in sortedEnabledLogList)
			{
				long result = -1;
				long newerLogIndex;
				long olderLogIndex;
				traceChannelList.FindLogIndexes(idealLogIndex, out newerLogIndex, out olderLogIndex);
				bool explorerHasNewer = newerLogIndex >= 0;
				bool explorerHasOlder = olderLogIndex >= 0;
				// all modes == pick nearest
				if (explorerHasNewer && explorerHasOlder)
				{
					long newDiff = Math.Abs(newerLogIndex - idealLogIndex);
					long olderDiff = Math.Abs(olderLogIndex - idealLogIndex);
					// On a tie the older log wins. For example, with ideal 100, older 97 and newer
					// 103, both are 3 away and 97 is chosen; newer 102 would win.
					result =
						newDiff < olderDiff
							? newerLogIndex
							: olderLogIndex;
				}
				else if (explorerHasNewer)
				{
					result = newerLogIndex;
				}
				else if (explorerHasOlder)
				{
					result = olderLogIndex;
				}

				// a result of -1 means this trace channel has no logs at all
				// since the returned result is between the caller's log
				// indexes, it must be within the hit test target width
				// and ... return it
				if (result >= 0 && result == AshUtil.MinMaxInt64(minLogIndex, result, maxLogIndex))
				{
					foundLogIndex = result;
					returnStatus = PASSFAIL.PASS;
					break;
				}
			}

			return returnStatus;
		} // FindBestClickableLog()

		public static TraceData FindNearestLogToView(TraceView view, List<TraceChannelList> enabledLogList, TimeBias timeBias)
		{
			TraceData bestData = null;
			BrateRen.U96 nearestDiff = new BrateRen.U96();
			nearestDiff.SetToMax();
			foreach (TraceChannelList traceChannelList in enabledLogList)
			{
				TraceData localData = traceChannelList.FindDataLogTime(view.TraceTime, timeBias);
				if (localData != null)
				{
					// immediate guess here guys; let's get out early
					bool isIdentical =
						localData.GetTime() == view.TraceTime
						&& localData.TargetIndex == view.TargetIndex
						&& localData.TraceType == view.TraceType;
					BrateRen.U96 idealDiff;
					if (localData.GetTime() > view.TraceTime)
					{
						idealDiff = localData.GetTime() - view.TraceTime;
					}
					else
					{
						idealDiff = view.TraceTime - localData.GetTime();
					}
					if (isIdentical == true)
					{
						bestData = localData;
						break;
					}
					// Otherwise the smallest absolute time difference wins. The starting value
					// came from SetToMax, and the IsOverflow check lets the first candidate
					// replace it.
					if (nearestDiff.IsOverflow() || idealDiff < nearestDiff)
					{
						bestData = localData;
						nearestDiff = idealDiff;
					}
				}
			}
			return bestData;
		} // FindNearestLogToView()


		public static TraceData FindThreadStartTraceData(int targetIndex, int chanNum, BrateRen.U96 time)
		{
			TraceData returnTraceData = null;
			try
			{
				// Finds the latest thread start at or before time on that channel. Any exception,
				// such as a bad index, gives null.
				returnTraceData = _traceLogList[targetIndex]._targetTraceList[(int)TraceType.TRACE_TPU_THREAD_START]._traceChannelLists[chanNum].FindDataLogTime(time, TimeBias.Earlier);
			}
			catch
			{
			}

			return returnTraceData;
		} // FindThreadStartTraceData()

		public static TraceData FindThreadEndTraceData(int targetIndex, int chanNum, BrateRen.U96 time)
		{
			TraceData returnTraceData = null;
			try
			{
				// The end-side match looks for the first thread end at or after time.
				returnTraceData = _traceLogList[targetIndex]._targetTraceList[(int)TraceType.TRACE_TPU_THREAD_END]._traceChannelLists[chanNum].FindDataLogTime(time, TimeBias.Later);
			}
			catch
			{
			}

			return returnTraceData;
		} // FindThreadEndTraceData()

		public override bool IsSaveToProjectWhenClosed()
		{
			return true;
		}

		public override void SaveProject(XmlTextWriter writer, XmlType xmlType)
		{
			_traceLogEnabler.SaveProject(writer, xmlType, false);
		} // SaveProject();

		public override void RestoreProject(XmlReader reader, XmlType xmlType)
		{
			// Enable settings are read back only from environment XML, though SaveProject writes
			// them for every XmlType.
			if (xmlType == XmlType.Env)
			{
				_traceLogEnabler.RestoreProject(reader);
			}

		} // _RestoreProject()
	}
}

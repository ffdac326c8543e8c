/*
 * Keeps a process-wide, opt-in log of timed messages. The static constructor reads a per-user
 * registry value and, when it is exactly "1", enables every log type and starts the shared
 * stopwatch. Delta filters each message by its LogType, formats it into padded columns and passes
 * it to the stopwatch under a lock. LogToFile writes out only when some type is enabled, so with
 * nothing enabled every call does nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using Microsoft.Win32;
using LogType = DevTool.LogType;

/// <summary>
/// <para> MasterLog is a central place to keep track of everything. MasterLog replaces console.writeline the "old-fashioned" way to trace events.</para>
/// <para> 1) Use MasterLog.Delta to add strings to the MasterLog class</para>	
/// <para> 2) Specify which type of log messages you want to show using MasterLog.EnableLogType or MasterLog.EnableAll</para> 
/// <para> 3) Call MasterLog.LogToFile to write out the log to a file</para>
/// <para/>
/// <para> Note: by default, does nothing</para>
/// </summary>
public static class MasterLog
{
    //////////////
    #region Private Declarations

    static TorveZo _stopWatch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint, TorveZo.Buffer.Big);

    /// <summary>
    /// Serialises Delta's counter increment and stopwatch calls, so concurrent callers cannot race
    /// on _logCnt or interleave their text.
    /// </summary>
    static readonly Object _logListLock = new Object();

    static bool _enableAll = false;
    /// <summary>
    /// IsAnyEnabled reads only this list, while IsLogTypeEnabled skips it when _enableAll is set,
    /// which is why EnableAll also fills the list with every enum value.
    /// </summary>
    static List<LogType> _enabledLogList = new List<LogType>();

    /// <summary>
    /// Registry location of the settings that control logging.
    /// The value "MasterLog" set to "1" enables all logs.
    /// </summary>
    static readonly string _registrySwKeyName = Registry.CurrentUser.Name + @"\" + @"Software\BELREZA\Test Bed\Settings\"; // HKEY_CURRENT_USER\Software\BELREZA\Test Bed\Settings
    const string ENABLE_KEY_STR = "MasterLog";
    const string INVALID_KEY_STR = "InvalidKeyName";
    const string ENABLED_KEY_STR = "Enabled";

    const int _MASTER_LOG_STARTUP_LOGS = 100;
    static long _logCnt = 0;

    #endregion
    ////////////////////

    #region Public Functions

    static MasterLog()
    {
        try
        {
            // See if MasterLog should be turned on
            string valuePath = ENABLE_KEY_STR;   
            // GetValue returns null when the key is absent and INVALID_KEY_STR when only the value
            // is absent; a non-string value becomes null through the as-cast, so only the string
            // "1" turns logging on.
            string valueStr = Registry.GetValue(_registrySwKeyName, valuePath, INVALID_KEY_STR) as string;
            if (AshUtil.IsValidStr(valueStr))
            {
                if (valueStr == "1")
                {
                    // Registry tells to log everything
                    EnableAll();
                }
            }
        }
        catch {}

        // The stopwatch is started only here, at type initialisation, and only if the registry
        // enabled logging.
        if (IsAnyEnabled())
        {
            _stopWatch.ResetAndStart();
        }
    }

    /// <summary>
    /// Allows logging of everything
    /// </summary>
    public static void EnableAll()
    {
        _enableAll = true;
        _enabledLogList.Clear();
        foreach (LogType lt in Enum.GetValues(typeof(LogType)))
        {
            _enabledLogList.Add(lt);
        }
    }

    public static void DisableAll()
    {
        _enableAll = false;
        _enabledLogList.Clear();
    }

    /// <summary>
    /// Allows logging of specified type of log
    /// </summary>
    public static void EnableLogType(LogType lt)
    {
        _enabledLogList.Add(lt);
    }

    static bool IsAnyEnabled()
    {
        bool any = false;

        any = _enabledLogList.Count > 0;

        return any;
    }

    static bool IsLogTypeEnabled(LogType lt)
    {
        bool enabled = false;
        if (_enableAll)
        {
            enabled = true;
        }
        else
        {
            foreach (LogType enabledType in _enabledLogList)
            {
                if (enabledType == lt)
                {
                    enabled = true;
                    break;
                }
            }
        }

        return enabled;
    }

    public static void Delta(LogType logType, string str)
    {
        try
        {
            if (IsLogTypeEnabled(logType))
            {
                lock (_logListLock)
                { 
                    // The post-increment compares the old count: calls with counts 0 to 99 report
                    // directly, and the call with count 100 saves those first 100 messages before
                    // reporting its own; it fires once because the counter only grows.
                    if (_logCnt++ == _MASTER_LOG_STARTUP_LOGS)
                    {
                        // Copies all messages in StopWatch's buffer to a special startup buffer and clears the buffer
                        _stopWatch.SaveStartupBuf();
                    }

                    // A null str throws here and the empty catch drops the message; PadRight never
                    // truncates, so longer text simply widens its column.
                    _stopWatch.ReportDeltaAndContinue(Environment.NewLine + logType.ToString().PadRight(18) + str.PadRight(60), TorveZo.IncludeTotal.Yes);
   
                }
            }
        }
        catch { }
    }

    public static void LogToFile(string str, FileName logFileName)
    {
        if (IsAnyEnabled())
        {
            _stopWatch.LogToFile(Environment.NewLine + str, logFileName);
        }
    } 
    #endregion
}

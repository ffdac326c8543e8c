/*
 * Keeps a text log of labelled timings from the underlying stopwatch: each report appends "label:"
 * plus the time in the chosen unit, and the log is trimmed from the front to a character cap.
 * Delta reports measure from the previous delta report, while the other reports measure from the
 * start. SaveStartupBuf moves the log aside as a startup section, and LogToFile writes that
 * section ahead of the current log.
 */
using System;
using System.Diagnostics;
using System.IO;

public class TorveZo : Stopwatch
{
    public enum TimeUnit
    {
        Seconds,
        MS_NoDecimalPoint,
        MS_DotThreeDigits,
        US_NoDecimalPoint,
        US_DotThreeDigits,

        Default = MS_NoDecimalPoint
    };
    public enum Buffer
    {
        Big
    };
    public enum IncludeTotal
    {
        Yes
    };

    /// <summary>
    /// Fixed at construction, it picks the format used for every entry.
    /// </summary>
    private TimeUnit    _timeUnit {get;}
    private string      _str = "";
    private string      _startupStr = "";
    private readonly int _maxBufSize = 20000;    // 20,000 chars
    /// <summary>
    /// Elapsed reading at the previous delta report; ResetAndStart sets it to zero so the first
    /// delta equals the time since start.
    /// </summary>
    private double      _lastMilliSeconds;

    public TorveZo(TimeUnit timeUnit)
    {
        _timeUnit = timeUnit;
    }
    public TorveZo(TimeUnit timeUnit, Buffer buffer)
    {
        _timeUnit = timeUnit;
        if (buffer == Buffer.Big)
            _maxBufSize = 16 * 1024;    // 16,384 chars
    }

    public void ResetAndStart()     // Begin timing from here
    {
        // Reset comes before Start so timing begins at zero; the log is cleared too, but a saved
        // startup section is kept.
        Reset();
        Start();
        _lastMilliSeconds   = 0;
        _str                = "";
    }
    // "A sc  :  32.034 ms,  B f   :   9.956 ms"  [no CRLF at end].
    public string ReportDeltaAndContinue(string str)         // You can test more later.
    {
        // e.g. 50 ms elapsed after a previous reading of 18 ms gives a 32 ms entry.
        var milliSeconds        = Elapsed.TotalMilliseconds - _lastMilliSeconds;
        _lastMilliSeconds       = Elapsed.TotalMilliseconds;
        BuildString(milliSeconds, str);
        return _str;
    }
    // "A sc  :  32.034 ms,  B f   :   9.956 ms    TOTAL = 41.99 ms"    [no CRLF at end].
    public string ReportDeltaAndContinue(string str, IncludeTotal includeTotal)         // You can test more later.
    {
        var milliSeconds    = Elapsed.TotalMilliseconds - _lastMilliSeconds;
        _lastMilliSeconds   = Elapsed.TotalMilliseconds;            
        BuildString(milliSeconds, str);
        // The total uses whole elapsed milliseconds and is always in seconds whatever the unit:
        // 41990 ms gives "   41.990 sec. ".
        double sec = ((double)ElapsedMilliseconds)/(double)1000.0;
        string total = sec.ToString("   0.000") + " sec. ";
        _str += total;
        return _str;
    }
    public void SaveStartupBuf()
    {
        // The cap trims only the running log, never this startup section.
        _startupStr = _str + Environment.NewLine + Environment.NewLine + "    <<<    END OF STARTUP DATA       >>>" + Environment.NewLine + 
            "    <<<    POSSIBLE DISCARDED LOGS   >>>"  + Environment.NewLine + "    <<<    START OF SHUTDOWN DATA     >>>" + Environment.NewLine;
        _str = "";
    }

    public string ReportAndContinue(string str)
    {
        // Measures from the start and leaves the delta baseline untouched.
        BuildString(Elapsed.TotalMilliseconds, str);
        return _str;
    }
    public string ReportAndContinue(string str, double milliSecondSubtraction)         // Sometimes override the milliSeconds
    {
        // e.g. 120 ms elapsed with 20 subtracted records 100 ms.
        BuildString(Elapsed.TotalMilliseconds - milliSecondSubtraction, str);
        return _str;
    }
    public string StopAndReport(string str)
    {
        // Stopping first freezes Elapsed, so later reports repeat the same time.
        Stop();
        BuildString(Elapsed.TotalMilliseconds, str);
        return _str;
    }
    public void LogToFile(string str, FileName logFileName)
    {
        try{
            var   dateTime = DateTime.Now;
            BuildString(Elapsed.TotalMilliseconds, str);
            string prefix = "// Finished test at: " + dateTime.ToString("HH:mm:ss") + Environment.NewLine;
            // Overwrites the file, with the 24-hour finish time on top.
            File.WriteAllText(logFileName.Read(), prefix + _startupStr + _str);
        } catch (Exception e)    
        { Gasket.Bug(e, 1384059060u); }
    }

    string GetFormattedTime(double milliSeconds)
    {
        string formatted;

        if (_timeUnit == TimeUnit.Seconds)
        {
            double sec = milliSeconds/1000; 
            formatted = sec.ToString("0.000") + " sec. ";
        }
        else if (_timeUnit == TimeUnit.MS_NoDecimalPoint)
        {
            // "0." rounds to a whole number: 32.6 gives "33 ms. ", right-aligned to 11 characters.
            formatted = milliSeconds.ToString("0.") + " ms. ";
            formatted = string.Format("{0,11}", formatted);
        }
        else if (_timeUnit == TimeUnit.MS_DotThreeDigits)
        {
            formatted = milliSeconds.ToString("0.000") + " ms. ";
            formatted = string.Format("{0,14}", formatted);
        }
        else if (_timeUnit == TimeUnit.US_NoDecimalPoint)
        {
            formatted = (milliSeconds*1000).ToString("0.") + " us. ";
            formatted = string.Format("{0,11}", formatted);
        }
        else if (_timeUnit == TimeUnit.US_DotThreeDigits)
        {
            formatted = (milliSeconds*1000).ToString("0.000") + " us. ";
            formatted = string.Format("{0,14}", formatted);
        }
        else
        {
            formatted = "???";
            Gasket.Bug("Unsupported units, TorveZo()");
        }
        return formatted;
    }
    void BuildString(double milliSeconds,string str)
    {
        _str += str + ":" + GetFormattedTime(milliSeconds);
        if (_str.Length > _maxBufSize)    
        {
            try
            {
                // Keeps only the newest characters: at 20050 with a cap of 20000 the first 50 are
                // dropped.
                _str = _str.Substring(_str.Length - _maxBufSize);
            }
            catch(Exception e)
            { Gasket.Bug(e, 4207289963u); }
        }
    }
    public override string ToString()
    {
        return _str;
    }
    }

/*
 * Collects timestamped messages in memory while enabled and writes them to a fixed text file on
 * demand. ReportAndContinue appends a line stamped with the time since the last restart.
 * SaveLastReportAndRestart writes out what has been gathered, clears the buffer, restarts the
 * clock, and logs its message as the first line of the next report. Every method does nothing
 * while disabled, and errors are swallowed.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace DevTool
{
    public static class BrateRenrReporter
    {
        private static Stopwatch _stopwatch = new Stopwatch();
        private static string _reportSting = "";
        private static bool _isEnabled = false;

        public static void EnableOrDisable(bool isEnable)
        {
            if (isEnable)
            {
                OutputWindow.OutputLines("WARNING: 'TIMER REPORTER' IS ENABLED");
            }
            _isEnabled = isEnable;
        }

        public static void SaveLastReportAndRestart(string msg)
        {
            if (!_isEnabled)
            {
                return;
            }

            try
            {
                const string reportFileNameStr = @"C:\Temp\BrateRenrReporter.txt";
                var fileInfo = new FileInfo(reportFileNameStr);
                // Deleting first means the append-mode writer always starts from an empty file,
                // which then holds only this report.
                fileInfo.Delete();

                var streamWriter = new StreamWriter(fileInfo.FullName, true);
                streamWriter.Write(_reportSting);
                streamWriter.Close();
                _reportSting = "";

                _stopwatch.Reset();
                _stopwatch.Start();

                WriteLine(msg);
            }
            catch
            {
            }
        }

        public static void ReportAndContinue(string msg)
        {
            if (!_isEnabled)
            {
                return;
            }

            try
            {
                WriteLine(msg);
            }
            catch
            {
            }
        }

        private static void WriteLine(string msg)
        {
            if (!_isEnabled)
            {
                return;
            }

            try
            {
                var elapsed = _stopwatch.Elapsed;
                // Uses only the seconds and milliseconds parts, so minutes drop out: 65.25 s shows
                // as 5.250. Until the first restart the clock has not started, and lines show
                // 0.000.
                var elapsedStr = elapsed.Seconds.ToString() + "." + elapsed.Milliseconds.ToString("000");
                _reportSting = _reportSting + elapsedStr + " " + msg + Environment.NewLine;
            }
            catch
            {
            }
        }
    }
}

/*
 * Runs one external build step as a hidden child process and returns PASS or FAIL. Run polls the
 * process every 20 ms on the calling thread. Meanwhile the redirected stdout and stderr lines
 * arrive on other threads through the data-received handlers, which append them to one shared text
 * buffer. Each poll drains that buffer to the output window. A static mutex guards the buffer, so
 * every instance shares one lock. A step fails on timeout, on a non-zero or unreadable exit code,
 * or on any exception while starting or waiting.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace DevTool
{
    class WaitProcess : IDisposable
    {
        private AutoResetEvent _outputWaitHandle = new AutoResetEvent(false);
        private AutoResetEvent _errorWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// Pending output from both streams, joined with newlines, until StreamOutputString hands
        /// it to the output window and empties it; only read or written between Lock and UnLock.
        /// </summary>
        private string _outputString = "";
        private BuildTool _buildTool;

        public PASSFAIL Run(ProcessStartInfo processStartInfo, int timeoutSeconds, string tagStr, BuildTool buildTool)
        {
            PASSFAIL retVal = PASSFAIL.PASS;
            _buildTool = buildTool;

            // Timing starts before the process is launched, so both the timeout and the reported
            // build time include start-up.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();

            FileName fileName = new FileName(processStartInfo.FileName);
            string str = fileName.Name + "  " + processStartInfo.Arguments;
            if (ProjectFile.OutputWindowListBuildOptions)
            {
                 OutputWindow.OutputLines(str);
            }
            MainForm.Explain(str);

            try
            {
                // Asynchronous line reading needs redirection with UseShellExecute off; these four
                // settings overwrite the caller's values in the start info object it passed in.
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardError = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = true;
                Process p = new Process()
                {
                    StartInfo = processStartInfo
                };

                // The handlers must be attached before BeginOutputReadLine and BeginErrorReadLine,
                // which start raising them on pool threads.
                p.OutputDataReceived += OutputDataReceived;
                p.ErrorDataReceived += ErrorDataReceived;

                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                p.Start();
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();

                while (!(p.HasExited))
                {
                    Thread.Sleep(20);
                    StreamOutputString();
                    // The integer division truncates to whole seconds. With timeoutSeconds 10,
                    // 10999 ms gives 10, which is not over the limit; 11000 ms gives 11, so the
                    // step times out about one second later than the setting suggests.
                    if (stopwatch.ElapsedMilliseconds / 1000 > timeoutSeconds)
                    {
                        retVal = PASSFAIL.FAIL;
                        string errorMessage = "The " + tagStr + " has timed out";
                        OutputWindow.OutputLines(errorMessage);
                        p.WaitForExit(0);
                        p.Kill();
                        Gasket.Error(errorMessage);
                        break;
                    }
                    MainForm.Form.ScrollBuildImage(false);
                }
                // Reached after a normal exit or after Kill. The final drain picks up lines that
                // arrived after the last poll.
                p.WaitForExit();
                StreamOutputString();

                if (retVal == PASSFAIL.PASS)
                {
                    if (ProjectFile.OutputWindowListBuildTime)
                    {
                        double totalSeconds = (double)stopwatch.ElapsedMilliseconds / 1000.0;
                        double totalMinutes = totalSeconds / 60.0;
                        string buildTimeStr;
                        // Three formats by length. For example 0.5 s gives "0.50 seconds", 42.37 s
                        // gives "42.4 seconds", and 150 s gives 2.5 minutes, shown as "2.5
                        // minutes".
                        if (totalSeconds <= 1)
                        {
                            buildTimeStr = totalSeconds.ToString("0.00") + " seconds";
                        }
                        else if (totalSeconds <= 60.0)
                        {
                            buildTimeStr = totalSeconds.ToString("0.0") + " seconds";
                        }
                        else
                        {
                            buildTimeStr = totalMinutes.ToString("##.0") + " minutes";
                        }
                        OutputWindow.OutputLines("The " + tagStr + " took " + buildTimeStr);
                    }

                    // Reading ExitCode can throw, for example when no exit information is
                    // available; that case is reported as a failed step as well.
                    try
                    {
                        if (p.ExitCode != 0)
                        {
                            OutputWindow.OutputLines("Build Step Failed!");
                            retVal = PASSFAIL.FAIL;
                        }
                    }
                    catch
                    {
                        OutputWindow.OutputLines("Build Step Failed!");
                        retVal = PASSFAIL.FAIL;
                    }
                }

                Cursor.Current = oldCursor;
                MainForm.Form.ScrollBuildImage(true);
            }
            catch (Exception ex)
            {
                Gasket.Bug(ex, 3189626838);
                retVal = PASSFAIL.FAIL;
            }

            return retVal;
        }

        void OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            QueueReceivedData(_outputWaitHandle, e);
        }

        void ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            QueueReceivedData(_errorWaitHandle, e);
        }

        /// <summary>
        /// A null Data means that stream has closed; it only signals the matching event and adds
        /// nothing to the buffer. The first line is stored as is, so the buffer never starts with a
        /// newline.
        /// </summary>
        private void QueueReceivedData(AutoResetEvent resetEvent, DataReceivedEventArgs e)
        {
            if (e.Data == null)
            {
                resetEvent.Set();
            }
            else
            {
                Lock();
                if (_outputString.Length == 0)
                {
                    _outputString = e.Data;
                }
                else
                {
                    _outputString = _outputString + Environment.NewLine + e.Data;
                }
                UnLock();
            }
        }

        private void StreamOutputString()
        {
            Lock();
            // Only a buffer longer than one character is flushed, so a single one-character line
            // waits here until more text joins it.
            if (_outputString.Length > 1)
            {
                OutputWindow.OutputLines(_outputString);
                _outputString = "";
            }
            UnLock();
        }

        #region Locking and UnLocking

        /// <summary>
        /// Static, so every WaitProcess and both output streams share this one lock. A Mutex must
        /// be released by the thread that acquired it; each Lock and UnLock pair here runs within a
        /// single method on one thread.
        /// </summary>
        static Mutex mut = new Mutex();
        static readonly object _locker = new Object();

        static PASSFAIL Lock()
        {
            return LockUnlock(true);
        }

        static PASSFAIL UnLock()
        {
            return LockUnlock(false);
        }

        /// <summary>
        /// Blocks until the mutex is free when locking and releases it otherwise; always returns
        /// PASS.
        /// </summary>
        static PASSFAIL LockUnlock(bool isLock)
        {
            PASSFAIL passFail = PASSFAIL.PASS;
            if (isLock)
            {
                mut.WaitOne();
            }
            else
            {
                mut.ReleaseMutex();
            }
            return passFail;
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the two per-instance wait handles; the static mutex stays for the life of the
        /// process.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _outputWaitHandle.Dispose();
                _errorWaitHandle.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}

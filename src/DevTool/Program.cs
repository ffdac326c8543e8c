/*
 * Starts the tool. It first reads the installed .NET versions from the registry and exits with
 * code 1 when the check fails. When launched with one file argument while another instance is
 * running, it sends the file to that instance and quits. Otherwise it installs crash handling,
 * runs MainForm, writes the timing log and exits with CmdLine.ExitCode. Unhandled exceptions are
 * written to the Windows event log together with the version text gathered at startup and through
 * SetSoftwareStr and SetJavaStr. The report is then shown to the user, who may agree to have it
 * e-mailed before the process exits.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Globalization;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading;

namespace DevTool
{
    static class Program
    {
        /// <summary>
        /// Built up by VerifyNetVersion. Its text appears both in the upgrade dialog and in every
        /// crash report.
        /// </summary>
        static string _dotNetVersionsStr = "Installed .Net Versions:" + Environment.NewLine;
        static readonly string _osVersionStr = "OS Version:" + Environment.NewLine;
        /// <summary>
        /// Placeholders that remain in crash reports until SetSoftwareStr or SetJavaStr replaces
        /// them.
        /// </summary>
        static string _belreZaSoftwareStr = "Unknown Software";
        static string _javaSwStr = "Java detection not yet run";

        /// <summary>
        /// Extensions, without a leading dot and compared case-insensitively, that let a single
        /// command-line file be forwarded to a running instance.
        /// </summary>
        readonly static string[] _viewableSuffixes = new string[]
        {
            // intrinsic
            "MtdtBuild", "bat",
            // disassembler
            "ETpuCommand", "Cpu32Command", "Spd816Command", "GtmCommand",
            // dissassembler
            "vector", "vec", "ETpuSmXml", "smc", "Spd816SmXml",
            // source file
            "c", "cpp", "CETpu", "sta", "dfi", "psc", "mcs",
            // source include
            "h", "hpp", "HETpu",
            // coverage
            "coverage",
            // code report
            "CodeReport",
            // symtable
            "SymTable",
            // HTML trace 
            "trace", "html", "htm",
            // text
            "txt", "lst", "map", "report", "def", "gnu", "log",
        };

        /// <summary>
        /// Windows Forms and OLE drag and drop require a single-threaded apartment on the UI
        /// thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Fixes number and date formatting and parsing to one culture regardless of the user's
            // regional settings.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Runs before anything else so that the version text exists before any crash report
            // can use it.
            if (VerifyNetVersion() != PASSFAIL.PASS)
            {
                Environment.Exit(1);
            }

            // The file was handed to another instance, so this process ends without creating a
            // form.
            if (IsPassFileAndClose())
            {
                return;
            }

            // Must be set before any form is created. UI-thread exceptions are routed to
            // Application.ThreadException, while the AppDomain handler below sees exceptions from
            // other threads.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException +=
                CurrentDomain_UnhandledException;

            // Once this is done, the mainform is ready to be set.
            // The constructor is run, too.
            MasterLog.Delta(LogType.Program, "START Run MainForm");

            // instantiate a new DevTool form and set it up so the Windows OS knows what
            // to do with it;
            Application.EnableVisualStyles();
            // Must be called before the first window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the main form closes.
            Application.Run(new MainForm());

            MasterLog.Delta(LogType.Program, "END   Run MainForm");

            FileName logAbsPath = new FileName("Master.Log");
            // Written only after the form has closed, so the total covers the whole run.
            MasterLog.LogToFile("TOTAL Program", logAbsPath);

            Environment.Exit(CmdLine.ExitCode);
        }


		/// <summary>
		/// Builds one report text, writes it to the Application event log under its own source,
		/// shows it to the user with an offer to e-mail it, and always ends the process with exit
		/// code 0.
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
            string msg = "An application 'Unhandled Exception' error occurred." + Environment.NewLine + Environment.NewLine;
            try
            {
                // Create the source, if it does not already exist.
                if (!EventLog.SourceExists("UnHandledException"))
                {
                    EventLog.CreateEventSource("UnHandledException",
                        "Application");
                }

                // Create an EventLog instance and assign its source.
                EventLog myLog = new EventLog();
                myLog.Source = "UnHandledException";

                // Add additional information related to the unhandled exception to a
                // string variable.
                Exception ex = e.ExceptionObject as Exception;
                // ExceptionObject is not guaranteed to be an Exception, hence the soft cast.
                if (ex != null)
                {
                    msg = msg + ex.Message + Environment.NewLine + Environment.NewLine;
                    msg = msg + "Stack Trace:" + Environment.NewLine + ex.StackTrace + Environment.NewLine + Environment.NewLine;

                    Exception inner = ex.InnerException;
                    if (inner != null)
                    {
                        // For an inner exception, only the name of its target method is added, not
                        // its message.
                        msg = msg + "Name:" + inner.TargetSite.Name;
                    }
                }
                else
                {
                    msg += "Could not 'soft-cast' to 'Exception' to obtain more information.";
                }
                msg = msg + _dotNetVersionsStr + Environment.NewLine;
                msg = msg + "OS:  " + Environment.OSVersion.ToString() + Environment.NewLine;
                msg = msg + Environment.NewLine + "Software: " + _belreZaSoftwareStr + Environment.NewLine;
                msg = msg + Environment.NewLine + "Java: " + _javaSwStr + Environment.NewLine + Environment.NewLine;

                // Write an entry to the event log.
                myLog.WriteEntry(msg);
            }
            catch (Exception exc)
            {
                // The user is told why the event-log write failed. The consent dialog below still
                // runs afterwards with the same text.
                try
                {
                    MessageBox.Show("Could not write the error to the event log." +
                        "\nReason: " + exc.Message, "Fatal Non-UI Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Application.Exit();
                }
            }

            // Display a message to the user informing that an unhandled exception
            // occurred and ask if it is ok to send the error message

            string dispMsg = "The error listed below occurred." + Environment.NewLine+ Environment.NewLine;
            // The user sees exactly the text that would be sent.
            dispMsg += "Would it be ok to transmit this error information to Vendor Labs?"
                + Environment.NewLine + "(Note that ONLY the following information will be sent.)";
            dispMsg += Environment.NewLine + Environment.NewLine + Environment.NewLine + msg;
            // Short-circuit: an e-mail is sent only after OK, and the failure notice appears only
            // when sending returns FAIL; Cancel goes straight to exit.
            if(MessageBox.Show(dispMsg,
                "Fatal Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK 
                && SendUnHandledExceptionEmail(msg) != PASSFAIL.PASS)
            {
                MessageBox.Show("The information could not be sent to Vendor Labs. If you could contact Vendor Labs directly at sales@vendor.example that would be appreciated.", "Unable to transmit error");
            }
			// Exit the application.
            Environment.Exit(0);


        }

        // SEE IF WE ARE JUST INVOKED TO OPEN A FILE AND SET IT TO BE THE ACTIVE FILE
        // TAB. IF SO, SEND THE FILENAME TO THE EXISTING DEVTOOL, IF FOUND. IF NOT
        // FOUND (NEW DEVTOOL SESSION), GET OUT OF THE WAY.
        private static bool IsPassFileAndClose()
        {
            // Element 0 is the executable path, so a single file argument gives a length of 2.
            string[] args = Environment.GetCommandLineArgs();

            // if we don't have the app name + file name,
            // go away as we are either invoked with the app name only
            // or with multiple filenames (passes the args elements
            // one by one into our "Main").
            if (args.Length != 2)
            {
                return false;
            }

            string fileName = args[1];      // original filename with *relative* path.

            // go away since this is most likely a CMD LINE flag
            if (fileName.Length <= 0 || fileName[0] == '-')
            {
                // An empty argument or one starting with '-' is taken as an option and left to
                // normal startup.
                return false;
            }

            FileName devtoolPassFile = new FileName(fileName);

            // go away since the filename isn't a valid filename (doesn't exist)
            if (!devtoolPassFile.IsExist)
            {
                // Files that do not exist are left to normal startup.
                return false;
            }

            FileName cwd = new FileName();
            cwd.MakeCwd("x", "txt");

            // now strip off any relative path information.
            devtoolPassFile.RemoveRelativePath(cwd, devtoolPassFile);

            // go away since this file will be handled in our launch processes.
            // we are only interested in files that we can check out extensions

            if (IsLegacyProjectFileName_INIT_SAFE(devtoolPassFile))
            {
                // Project and environment files are always opened by a fresh instance, never
                // forwarded.
                return false;
            }

            if (IsAshEnvFileName_INIT_SAFE(devtoolPassFile))
            {
                return false;
            }

            if (! IsViewableInDevTool_INIT_SAFE(devtoolPassFile))
            {
                return false;
            }

            // Other instances are found by a case-insensitive match on process name; the first
            // such process that is not this one receives the file.
            Process currentProcess = Process.GetCurrentProcess();
            string appName = currentProcess.ProcessName;

            foreach (Process process in Process.GetProcesses())
            {
                string name = process.ProcessName;

                // Old version(s) may be running!

                // keep looking if this isn't us ?
                if (!AshUtil.StrEqualsCaseIgnore(appName, name))
                {
                    continue; 
                }

                // this is us
                if (currentProcess.Id == process.Id)
                {
                    // Our own process also matches by name and is skipped.
                    continue;
                }

                // Another instance is already running.  Close ourselves and PASS
                // the filename to it so it opens in a tab control.

                // Send it a message. Be sure to send all pertinent args!
                SendAppStringMessage((int) process.MainWindowHandle, 0, devtoolPassFile.Read());
                
                // close this application
                return true;
            }

            // No other instance found, so this process starts normally and handles the argument
            // itself.
            return false;
        }


        // NOTE: Do not use AshUtil.cs INSIDE this routine or you will crash the
        //       application. Why, you ask?
        //       Because we can't GLOBALIZE using static-ctor's since we are too
        //       early in the INITIAL startup code.  Thus, you can access another
        //       Class only if the referenced Class hasn't a static-ctor that
        //       might be "supposed to run" at this time.
        private static int SendAppStringMessage(int hWnd, int wParam, string msg)
        {

            // Returns SendMessage's result, or 0 without sending when the handle is not positive,
            // for example when the process has no main window.
            var iRetVal = 0;
            if (hWnd > 0)
            {
                // let's use the correct byte conversion
                var bMsg = System.Text.Encoding.Default.GetBytes(msg);
                var iLen = bMsg.Length;

                // Form a structure and populate it. The structure
                // contains the message to be sent.
                SafeNativeMethods.COPYDATASTRUCT cds ;
                cds.dwData = (IntPtr) 46463;
                cds.lpData = msg;
                // Length in bytes under the default ANSI code page plus one for the terminating
                // null. Example: "a.c" gives 3 bytes and cbData 4.
                cds.cbData = iLen + 1;

                // Send the WM_COPYDATA message. Do not use
                // Post/PostMessage since the p-invoke infrastructure
                // destroys the arguments on the stack.
                iRetVal = SafeNativeMethods.SendMessage(hWnd, SafeNativeMethods.WM_COPYDATA, wParam, ref cds);
            }
            return iRetVal;
        }

        /// <summary>
        /// Run the available software versions through:
        ///     .net
        /// </summary>
        /// <returns>proceed code PASS/FAIL service pack test.</returns>
        private static PASSFAIL VerifyNetVersion()
        {
            // Lists every subkey under the registry's NDP key, with its service pack, in the
            // version text. The result is FAIL only for v2.0 with SP 0; v3.0 and v3.5 with SP 0
            // add warnings only. Any exception while reading is recorded in the text and does not
            // by itself cause FAIL.
            PASSFAIL pass = PASSFAIL.PASS;

            bool failedDotNet2SP1 = false;
            bool failedDotNet3SP1 = false;
            bool failedDotNet3_5SP1 = false;

            try
            {

                RegistryKey ndpKey;

                // If you've specified x86 as your target you will only get the x86 framework versions in response
                // to the following. If you've specified x64 as your target you'll only get x64 framework versions in response.
                ndpKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP");

                foreach (string versionKeyName in ndpKey.GetSubKeyNames())
                {
                    _dotNetVersionsStr += "    " + versionKeyName;

                    int verHi = -1;
                    int verLo = -1;
                    int sp = -1;

                    // Example: "v3.5" gives verHi 3 and verMid 5; "v2.0.50727" gives 2 and 0.
                    // verMid is stored in verLo, which the checks below compare. A key name
                    // without the "v" pattern leaves both values at -1 and skips every check.
                    Regex r = new Regex(@"v(?<verHi>[0-9]+)\.(?<verMid>[0-9]+)(\.(?<verLo>[0-9]+))*", (RegexOptions.IgnoreCase | RegexOptions.CultureInvariant));

                    MatchCollection mc = r.Matches(versionKeyName);
                    // Exactly one match is required before the numbers are used.
                    if (mc.Count == 1)
                    {
                        Match m = mc[0];
                        Group verHiGrp = m.Groups["verHi"];
                        Group verMidGrp = m.Groups["verMid"];
                        Group verLoGrp = m.Groups["verLo"];

                        if (verHiGrp.Success)
                        {
                            verHi = int.Parse(verHiGrp.ToString());
                        }
                        if (verMidGrp.Success)
                        {
                            verLo = int.Parse(verMidGrp.ToString());
                        }
                        if (verLoGrp.Success)
                        {
                            int.Parse(verLoGrp.ToString());
                        }
                    }

                    // A missing SP value yields -1, which is neither appended nor treated as SP 0.
                    sp = Convert.ToInt32(ndpKey.OpenSubKey(versionKeyName).GetValue("SP", -1));
                    if (sp >= 0)
                    {
                        _dotNetVersionsStr += ",  SP" + sp.ToString();
                    }

                    // v2.0 with SP 0 is the only case that fails the check.
                    if (verHi == 2 && verLo == 0)
                    {
                        failedDotNet2SP1 = true;
                        if (sp == 0)
                        {
                            _dotNetVersionsStr += "    ERROR: UPGRADE TO .NET Version 2.0, Service Pack '1' or '2' IS REQUIRED!";
                            pass = PASSFAIL.FAIL;
                        }
                    }
                    else if (verHi == 3 && verLo == 0)
                    {
                        if (sp == 0)
                        {
                            _dotNetVersionsStr += "    WARNING: UPGRADE .NET Version 3.0 to Service Pack '1' or '2' IS RECOMMENDED!";
                            failedDotNet3SP1 = true;
                        }
                    }
                    else if (verHi == 3 && verLo == 5 && sp == 0)
                    {
                        _dotNetVersionsStr += "    WARNING: UPGRADE .NET Version 3.5 to Service Pack '1' IS RECOMMENDED!";
                        failedDotNet3_5SP1 = true;
                    }

                    _dotNetVersionsStr += Environment.NewLine;
                }
            }
            catch
            {
                _dotNetVersionsStr += "Unexpected exception parsing '.net' registry version information." + Environment.NewLine;
            }

            failedDotNet2SP1 = false;
            // The dialog shows the full version text, including the error line that caused the
            // failure.
            if (pass == PASSFAIL.FAIL)
            {
                MessageBox.Show("In order to run this software you must upgrade your '.net' version" + Environment.NewLine
                    + "to the latest version." + Environment.NewLine
                    + Environment.NewLine + _dotNetVersionsStr,
                    "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return pass;
        }

        /// <summary>
        /// Stored for the crash report; the last call wins.
        /// </summary>
        public static void SetSoftwareStr(string swStr)
        {
            _belreZaSoftwareStr = swStr;
        }

        public static void SetJavaStr(string swStr)
        {
            _javaSwStr = swStr;
        }

        /// <summary>
        /// Sends the report text by SMTP and returns FAIL when Send throws; other outcomes return
        /// PASS.
        /// </summary>
        private static PASSFAIL SendUnHandledExceptionEmail(string body)
        {
            PASSFAIL rv = PASSFAIL.PASS;
            string softwareemail = "crash-reports@vendor.example";
            // Connects on submission port 587 with SSL enabled.
            SmtpClient client = new SmtpClient("smtp.gmail.com", 587);
            client.Credentials = new System.Net.NetworkCredential(softwareemail, "<smtp-password>");
            client.EnableSsl = true;

            MailMessage Msg = new MailMessage();
            // Recipient e-mail address.
            Msg.To.Add("sales@vendor.example");
            // Subject of e-mail
            Msg.Subject = "Un Handled Exception";
            // Main Body of E-Mail
            Msg.From = new MailAddress(softwareemail);
            Msg.Body = body;
            // Send E-mail
            try
            {
                client.Send(Msg);
            }
            catch (System.Exception e)
            {
                string msg = e.Message;
                rv = PASSFAIL.FAIL;
            }
            return rv;
        }

        /// <summary>
        /// Compares the file's Extension case-insensitively against each entry in
        /// _viewableSuffixes; it returns true on the first match and false when there is none.
        /// </summary>
        public static bool IsViewableInDevTool_INIT_SAFE(FileName fileName)
        {
            string fileNameSuffix = fileName.Extension;

            foreach (string viewableSuffix in _viewableSuffixes)
            {
                if (AshUtil.StrEqualsCaseIgnore(fileNameSuffix, viewableSuffix))
                {
                    return true;
                }
            }

            return false;
        }

    /// <summary>
    /// Lower-cases the extension with the invariant culture and compares it with three fixed
    /// project extensions.
    /// </summary>
    public static bool IsLegacyProjectFileName_INIT_SAFE(FileName legacyFileName)
        {
            // Since this routine is invoked before static logic can get stated
            // do not use AshUtil (on ANY class with static-ctor stuff), nor logging.
            string legacyExt = legacyFileName.Extension.ToLower(CultureInfo.InvariantCulture);

            if (legacyExt == "sim32project"
                ||
                legacyExt == "etpusimproject"
                ||
                legacyExt == "etpusyssimproject"
                )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// True only for the "ashenv" extension, in any letter case.
        /// </summary>
        public static bool IsAshEnvFileName_INIT_SAFE(FileName ashEnvFileName)
        {
            if (ashEnvFileName.Extension.ToLower(CultureInfo.InvariantCulture) == "ashenv")
            {
                return true;
            }

            return false;
        }
    }
}

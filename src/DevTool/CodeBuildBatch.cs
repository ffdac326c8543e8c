/*
 * Runs a build batch file and waits for it. It returns FAIL when the name is invalid, the file is
 * missing, the wait reports failure, or an exception occurs. The command line always starts with
 * EXIT_CMD_PROCESSOR, then adds -ForceDemo and the compiler defines from CmdLine, and ends with
 * the caller's argument string. The process runs in the batch file's own folder.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace DevTool
{
    class CodeBuildBatch
    {
        public PASSFAIL Run(string batFileNameStr, string batFileArgString, int timeooutSeconds)
        {
            var ret = PASSFAIL.PASS;
            // Both an invalid name and a missing file are shown in the output window and reported
            // as errors before any process starts.
            if (!AshUtil.IsValidStr(batFileNameStr))
            {
                var msgStr = "Console .Bat build file is invalid!";
                OutputWindow.OutputLines(msgStr);
                Gasket.Error(msgStr);
                return PASSFAIL.FAIL;
            }

            var fi = new FileInfo(batFileNameStr);
            if (!fi.Exists)
            {
                var msgStr = "The following Console .Bat build file does not exist: " + Environment.NewLine + "    " + batFileNameStr;
                OutputWindow.OutputLines(msgStr);
                Gasket.Error(msgStr);
                return PASSFAIL.FAIL;
            }

            var stopwatch = new Stopwatch();
            stopwatch.Reset();
            stopwatch.Start();

            try
            {
                var di = fi.Directory;

                // Argument order example: with ForceDemoEtec set, one define D1 and caller args X,
                // the line becomes "EXIT_CMD_PROCESSOR -ForceDemo D1 X".
                var startInfo = new ProcessStartInfo(batFileNameStr)
                {
                    Arguments = "EXIT_CMD_PROCESSOR"
                };

                if (CmdLine.ForceDemoEtec)
                {
                    startInfo.Arguments = startInfo.Arguments + " -ForceDemo";
                }

                foreach (var compilerDefine in CmdLine.CompilerDefines)
                {
                    startInfo.Arguments = startInfo.Arguments + " " + compilerDefine;
                }

                startInfo.Arguments = startInfo.Arguments + " " + batFileArgString;
                // Runs from the batch file's folder, so relative paths inside the batch resolve
                // there.
                startInfo.WorkingDirectory = di.FullName;

                var sw = "code build batch";
                var waitProcess = new WaitProcess();
                // The timeout goes to WaitProcess.Run, and that call's result alone decides PASS
                // or FAIL here.
                if (waitProcess.Run(startInfo, timeooutSeconds, sw, BuildTool.Invalid) != PASSFAIL.PASS)
                {
                    ret = PASSFAIL.FAIL;
                }
            }
            catch (Exception ex)
            {
                Gasket.Bug(ex, 1758315153u);
                ret = PASSFAIL.FAIL;
            }
            return ret;
        }
    }
}

// The main window as the program runs it. DevTool.exe is started under Mono with the stand-ins on
// the tests' display by the command-line paths that start without the About box by design
// (-AutoBuild, -AutoRun, unattended with -q and the -lf5= log) and end the process with their exit
// codes. The run commands of the main window (Step, Go, Reset, Goto) are given through RunMgr with
// the menu items the menus give it, and the workshop options dialog is answered as a user answers
// it. Each test has a small eTPU project of its own: a C file the tool stand-ins build and a
// primary script the simulator stand-in walks.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevTool;
using Xunit;

public class MainFormTests
{
    static readonly string ExeDir = Path.GetDirectoryName(typeof(MainForm).Assembly.Location);

    const string ProjectXml =
        "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\n" +
        "<user creator=\"Example Tools, Inc.\" version=\"1.1.0\">\n" +
        "  <build_file name=\"zzz_1ETpuSim.MtDtBuild\" in_build_script_dir=\"true\" />\n" +
        "  <target name=\"eTPU_A\">\n" +
        "    <internal_build val=\"true\" />\n" +
        "    <link_file name=\"demo.elf\" />\n" +
        "    <primary_script_file name=\"demo.ETpuCommand\" />\n" +
        "    <source_file name=\"demo.c\" tool=\"ETEC_CC\" />\n" +
        "  </target>\n" +
        "</user>\n";

    const string EnvironmentXml =
        "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\n" +
        "<user creator=\"Example Tools, Inc.\" version=\"1.1.0\">\n" +
        "</user>\n";

    /// <summary>
    /// A project folder of its own with one eTPU target, demo.c, the primary script and an
    /// environment file that holds no window settings yet; returns the project file.
    /// </summary>
    static string NewProject(string script, string cSource = "int counter;\nvoid main(void)\n{\n    counter++;\n}\n")
    {
        string dir = Path.Combine(Path.GetTempPath(), "MainFormTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "demo.c"), cSource);
        File.WriteAllText(Path.Combine(dir, "demo.ETpuCommand"), script);
        File.WriteAllText(Path.Combine(dir, "demo.ETpuIdeProj"), ProjectXml);
        File.WriteAllText(Path.Combine(dir, "demo.TelteNia"), EnvironmentXml);
        return Path.Combine(dir, "demo.ETpuIdeProj");
    }

    /// <summary>
    /// Starts DevTool.exe of the tests' folder the way the README does, with the given options,
    /// and returns its exit code, or null when it had not ended after two minutes.
    /// </summary>
    static int? RunProgram(string options)
    {
        var psi = new ProcessStartInfo("mono", "DevTool.exe " + options)
        {
            WorkingDirectory = ExeDir,
            UseShellExecute = false,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        psi.EnvironmentVariables["ETEC_BIN"] = Path.Combine(ExeDir, "ETEC_BIN");
        psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(ExeDir, "registry");
        using (Process program = Process.Start(psi))
        {
            program.OutputDataReceived += (s, e) => { };
            program.ErrorDataReceived += (s, e) => { };
            program.BeginOutputReadLine();
            program.BeginErrorReadLine();
            if (!program.WaitForExit(120000))
            {
                program.Kill();
                return null;
            }
            return program.ExitCode;
        }
    }

    /// <summary>
    /// What the simulator library logged (-lf5=, every message it passed on or, with -q, held back
    /// from the screen); empty when it logged nothing.
    /// </summary>
    static string Log(string file) => File.Exists(file) ? File.ReadAllText(file) : "";

    [Fact]
    public void AutoBuildStartsTheMainWindowBuildsAndExitsWithoutError()
    {
        string project = NewProject("exit(PASS);\n");
        string dir = Path.GetDirectoryName(project);
        string messages = Path.Combine(dir, "messages.log"), buildLog = Path.Combine(dir, "build.log");

        int? exitCode = RunProgram("-p=" + project + " -AutoBuild -blf5=" + buildLog + " -q -lf5=" + messages);

        Assert.True(exitCode == 0, "exit code " + exitCode + Environment.NewLine + Log(messages));
        Assert.Equal("", Log(messages));
        Assert.True(File.Exists(Path.Combine(dir, "demo.elf")));
        Assert.Contains("demo.elf", Log(buildLog));
    }

    [Fact]
    public void AutoRunBuildsRunsAndEndsWithThePassingScriptsExitCode()
    {
        string project = NewProject("wait_time(10);\nexit(PASS);\n");
        string messages = Path.Combine(Path.GetDirectoryName(project), "messages.log");

        int? exitCode = RunProgram("-p=" + project + " -AutoRun -q -lf5=" + messages);

        Assert.True(exitCode == 0, "exit code " + exitCode + Environment.NewLine + Log(messages));
    }

    [Fact]
    public void AutoRunOfAFailingScriptEndsWithExitCodeOne()
    {
        string project = NewProject("wait_time(10);\nexit(FAIL);\n");
        string messages = Path.Combine(Path.GetDirectoryName(project), "messages.log");

        int? exitCode = RunProgram("-p=" + project + " -AutoRun -q -lf5=" + messages);

        Assert.True(exitCode == 1, "exit code " + exitCode + Environment.NewLine + Log(messages));
    }

    // ---- the run commands of the main window, in this process ----------------------------------

    [DllImport("__Internal")]
    static extern int mono_runtime_set_main_args(int argc, string[] argv);

    /// <summary>
    /// The main window of this process; when no test has built it yet it is started the way a user
    /// starts the program, without options (the process command line otherwise holds the test
    /// runner's), and the About box of the demo licence is answered with OK.
    /// </summary>
    static MainForm Form()
    {
        if (MainForm.Form == null)
        {
            mono_runtime_set_main_args(1, new[] { Path.Combine(ExeDir, "DevTool.exe") });
            Answered(() => new MainForm());
        }
        return MainForm.Form;
    }

    /// <summary>
    /// Runs the action while every dialog it opens is answered with OK, and returns the titles of
    /// the dialogs answered (the About box's among them).
    /// </summary>
    static List<string> Answered(Action action)
    {
        var titles = new List<string>();
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && !(f is MainForm));
                if (dialog != null)
                {
                    titles.Add(dialog.Text);
                    dialog.DialogResult = DialogResult.OK;
                    dialog.Close();
                }
            };
            timer.Start();
            action();
        }
        return titles;
    }

    /// <summary>
    /// Gives a run command as its menu item does, then lets the window handle the simulation
    /// thread's updates until the simulation has stopped; returns the dialogs it raised.
    /// </summary>
    static List<string> Command(ToolStripItem menuItem)
    {
        return Answered(() =>
        {
            RunMgr.HandleRunCommand(menuItem);
            DateTime end = DateTime.Now.AddSeconds(60);
            while ((RunMgr.IsSimulationRunning || RunMgr.SimThread != null && RunMgr.SimThread.IsAlive) && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
        });
    }

    /// <summary>
    /// Opens the project in the main window as File → Open Existing → Project does.
    /// </summary>
    static void OpenProject(string project)
    {
        // The eTPU tools' folder, as the README's start command names it.
        Environment.SetEnvironmentVariable("ETEC_BIN", Path.Combine(ExeDir, "ETEC_BIN"));
        Form();
        Answered(() => MainForm.ChangeProject(new FileName(project), false, CancelAllowed.No));
        Assert.False(RunMgr.IsSimulationRunning);
    }

    static double SimulatedMicroSeconds()
    {
        Assert.Equal(PASSFAIL.PASS, Gasket.GetCurrentTime(out BrateRen.U96 time));
        return time.ReadUnits() / 1e9;
    }

    static readonly string[] Faults = { "Internal Bug", "Error", "Fatal Bug", "Fatal Error" };

    [Fact]
    public void StepScriptBuildsTheProjectResetsAndStepsOneScriptCommand()
    {
        string project = NewProject("wait_time(10);\nwait_time(10);\n");
        OpenProject(project);

        List<string> dialogs = Command(Form().appMenuItemStepScript);

        Assert.Empty(dialogs.Intersect(Faults));
        Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(project), "demo.elf")));
        Assert.True(RunMgr.IsSimulationPaused);
        Assert.Equal(1, SimulatedMicroSeconds(), 3);
    }

    [Fact]
    public void GoRunsTheScriptToItsEndAndPauses()
    {
        OpenProject(NewProject("wait_time(10);\nwait_time(10);\n"));

        List<string> dialogs = Command(Form().appMenuRunGo);

        Assert.Empty(dialogs.Intersect(Faults));
        Assert.True(RunMgr.IsSimulationPaused);
        // The first command runs in the first microsecond; the last one, after its wait, at 11.
        Assert.Equal(11, SimulatedMicroSeconds(), 3);
    }

    [Fact]
    public void ResetDuringTheSimulationTakesItBackToTimeZero()
    {
        OpenProject(NewProject("wait_time(10);\nwait_time(10);\n"));
        Command(Form().appMenuRunGo);
        Assert.Equal(11, SimulatedMicroSeconds(), 3);

        List<string> dialogs = Command(Form().appMenuRunReset);

        Assert.Empty(dialogs.Intersect(Faults));
        Assert.True(RunMgr.IsSimulationPaused);
        Assert.Equal(0, SimulatedMicroSeconds(), 3);
    }

    [Fact]
    public void GotoDeltaTimeFastRunsTheStoredTenMicroSecondsFurther()
    {
        OpenProject(NewProject("wait_time(100);\nwait_time(100);\n"));
        Command(Form().appMenuItemStepScript);
        double start = SimulatedMicroSeconds();

        List<string> dialogs = Command(Form().appMenuItemGotoTimeFast);

        Assert.Empty(dialogs.Intersect(Faults));
        Assert.Equal(start + 10, SimulatedMicroSeconds(), 3);
    }

    /// <summary>
    /// Runs open and, once the dialog of type T it opens is on screen, hands the dialog to act,
    /// which is to close it as a user would.
    /// </summary>
    static void OnDialog<T>(Action open, Action<T> act) where T : Form
    {
        using (var timer = new Timer { Interval = 50 })
        {
            bool done = false;
            timer.Tick += (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog != null && !done)
                {
                    done = true;
                    act(dialog);
                }
            };
            timer.Start();
            open();
        }
    }

    static C Find<C>(Control parent, string name) where C : Control => (C)parent.Controls.Find(name, true).Single();

    [Fact]
    public void WorkshopOptionsShowTheCurrentStateAndStoreTheChoiceOnOk()
    {
        // One target, so workshops may be switched on and off.
        OpenProject(NewProject("wait_time(10);\n"));
        bool wasEnabled = WorkshopMgr.IsEnabled;
        try
        {
            WorkshopMgr.IsEnabled = false;
            bool shownDisabled = false;

            // Options → Workshop …
            OnDialog<WorkshopDlg>(WorkshopMgr.OpenOptionsDialog, dialog =>
            {
                shownDisabled = Find<RadioButton>(dialog, "disableRadioBtn").Checked &&
                                !Find<GroupBox>(dialog, "namesGroupBox").Enabled;
                Find<RadioButton>(dialog, "enableRadioBtn").Checked = true;
                Find<Button>(dialog, "okBtn").PerformClick();
            });

            Assert.True(shownDisabled);
            Assert.True(WorkshopMgr.IsEnabled);
        }
        finally
        {
            WorkshopMgr.IsEnabled = wasEnabled;
        }
    }
}

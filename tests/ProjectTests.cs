// Projects, builds and the command line, through the program's own paths: a project made with
// File > Create New > Project (its dialog answered as a user answers it), saved and opened again;
// Build All and Make running the build-tool stand-ins with the arguments the project's settings
// select and loading the image they make; and DevTool.exe started with command-line options, whose
// rules and exit codes CmdLine and MainForm set.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevTool;
using Xunit;

public class ProjectTests
{
    /// <summary>
    /// Sets the arguments the Mono runtime reports as this process's command line; Form() calls it
    /// so the program sees only its own executable path and no test-runner arguments.
    /// </summary>
    [DllImport("__Internal")]
    static extern int mono_runtime_set_main_args(int argc, string[] argv);

    /// <summary>
    /// Covers private and static members, so Field&lt;T&gt; and the OnClick lookup below can reach
    /// members the program does not expose.
    /// </summary>
    const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
    static readonly string Exe = typeof(MainForm).Assembly.Location;
    static readonly string ExeDir = Path.GetDirectoryName(Exe) + "/";

    /// <summary>
    /// A Type owner means a static field of that type, read with a null target; any other owner is
    /// searched by its runtime type and read as an instance field.
    /// </summary>
    static T Field<T>(object owner, string name) =>
        (T)(owner as Type ?? owner.GetType()).GetField(name, Members).GetValue(owner is Type ? null : owner);

    /// <summary>
    /// Answers a dialog as a user accepting it does: with its OK or Yes button when it has one.
    /// </summary>
    static void Accept(Form dialog)
    {
        // Ampersands are stripped and case is ignored, so "&OK" or "yes" match; only the form's
        // direct child buttons are searched.
        Button accept = dialog.Controls.OfType<Button>().FirstOrDefault(b => new[] { "OK", "Yes" }.Contains(b.Text.Replace("&", ""), StringComparer.OrdinalIgnoreCase));
        if (accept != null)
            accept.PerformClick();
        else
        {
            // No OK or Yes button was found, so the dialog is closed with OK as its result.
            dialog.DialogResult = DialogResult.OK;
            dialog.Close();
        }
    }

    /// <summary>
    /// Runs action while a timer answers the dialogs the program raises: the Create New Project
    /// dialog gets the given category, its first build script and the given device, and closes
    /// with projectFile as the name its save dialog gives; every other dialog is accepted.
    /// </summary>
    static void Answering(Action action, string category = null, string device = null, string projectFile = null)
    {
        // A Windows Forms timer ticks on the UI thread, so its ticks still run while a modal
        // dialog opened by the action holds its own message loop.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // Each tick handles at most one dialog: the first visible form that is not the main
            // window.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm) && f.Visible);
            var create = dialog as CreateNewProjectDlg;
            if (create == null)
            {
                if (dialog != null)
                    Accept(dialog);
                return;
            }
            // From here each tick does one step of the Create New Project dialog, and the step is
            // picked from the dialog's current state: category, then device, then OK.
            var script = Field<RadioButton>(create, "buildScriptABtn");
            // The mc33816 category has its own device list; every other category uses the eTPU
            // list.
            var devices = Field<ListView>(create, category == "mc33816SimBtn" ? "mc33816DefineListView" : "eTpuDefineListView");
            // First step: click the category, then build script A; once the script button is
            // checked, later ticks go on to the next step.
            if (!script.Checked)
            {
                Field<RadioButton>(create, category).PerformClick();
                script.PerformClick();
            }
            else if (device != null && devices.SelectedItems.Count == 0)
            {
                // Single throws unless exactly one listed device has the given text.
                devices.Items.Cast<ListViewItem>().Single(i => i.Text == device).Selected = true;
                // Selecting the item in code does not fire the list's click handling, so OnClick
                // is called by reflection to make the dialog react as it does to a user's click.
                typeof(Control).GetMethod("OnClick", Members).Invoke(devices, new object[] { EventArgs.Empty });
            }
            else if (Field<Button>(create, "okBtn").Enabled)
            {
                // The project file name is set directly, so no save dialog is shown; setting
                // DialogResult then closes the modal dialog with OK.
                Field<FileName>(create, "_projectfileName").Open(projectFile);
                create.DialogResult = DialogResult.OK;
            }
        };
        timer.Start();
        // The timer is stopped and disposed even when the action throws, so it cannot answer
        // dialogs of a later test.
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
    }

    /// <summary>
    /// The main window, built once as the program builds it, started without options so that
    /// Application.ExecutablePath names DevTool.exe and the tools beside it are found.
    /// </summary>
    static MainForm Form()
    {
        // Runs on every call, not only the first, so each test sees the same command line.
        mono_runtime_set_main_args(1, new[] { Exe });
        Environment.SetEnvironmentVariable("ETEC_BIN", ExeDir + "ETEC_BIN");
        // Only the first call builds the window; Answering accepts the About box it shows.
        if (MainForm.Form == null)
            Answering(() => new MainForm());
        return MainForm.Form;
    }

    /// <summary>
    /// The project currently open, read from MainForm's private static field.
    /// </summary>
    static ProjectFile Project => Field<ProjectFile>(typeof(MainForm), "_projectFile");

    /// <summary>
    /// The full text of the output window, where builds echo each tool's command line and results.
    /// </summary>
    static string Output => Field<TextBox>(typeof(OutputWindow), "_textBox").Text;

    static string NewDir(string name)
    {
        // A GUID in the name keeps runs apart; the trailing slash lets callers add file names by
        // plain concatenation.
        string dir = Path.Combine(Path.GetTempPath(), "ProjectTests_" + name + "_" + Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>File > Create New > Project, with the dialog's choices given.</summary>
    static ProjectFile NewProject(string category, string device, string projectFile)
    {
        MainForm form = Form();
        var menu = Field<ToolStripMenuItem>(form, "appMenuFileProjectNew");
        Answering(() => menu.PerformClick(), category, device, projectFile);
        // Confirms the dialog ended with the file name Answering gave it.
        Assert.Equal(projectFile, ProjectFile.GetProjectFileName().Read());
        return Project;
    }

    /// <summary>
    /// A one-target eTPU project in dir whose build folder holds main.c (with the given text) and
    /// whose link step makes demo.elf.
    /// </summary>
    static TargetRootTreeNode NewETpuProject(string dir, string mainC)
    {
        // main.c is written first, so the file already exists when it is set as the target's C
        // source below.
        File.WriteAllText(dir + "main.c", mainC);
        ProjectFile project = NewProject("eTpuSimBtn", "MPC5674F_0", dir + "demo.ETpuIdeProj");
        Assert.Equal(PASSFAIL.PASS, project.SetTargetFileName("eTPU_A", UniversalFileType.SourceC, dir + "main.c"));
        Assert.Equal(PASSFAIL.PASS, project.SetTargetFileName("eTPU_A", UniversalFileType.InternalBuildExe, dir + "demo.elf"));
        return ProjectFile.FindTargetStructure("eTPU_A");
    }

    static PASSFAIL Build(ProjectFile.BuildType buildType)
    {
        // Overwritten inside the answered action with the result of BuildOrMakeAll.
        PASSFAIL result = PASSFAIL.FAIL;
        Answering(() => result = ProjectFile.BuildOrMakeAll(buildType, ProjectFile.IsImpliedMake.No));
        return result;
    }

    /// <summary>The command line the output window shows for the named tool's last run.</summary>
    static string RunOf(string tool) =>
        Output.Split('\n').Last(l => l.StartsWith("Running \"") && l.Contains("/" + tool + " "));

    // ---------------------------------------------------------------------------------------------
    // Projects

    [Fact(Skip = "Under Mono the second new project of one process fails: a TextBox of it is created with a disposed Font (GDI+ InvalidParameter); open")]
    public void ANewProjectSavedAndOpenedAgainKeepsItsTargetsFilesAndSettings()
    {
        string dir = NewDir("saved");
        File.WriteAllText(dir + "notes.txt", "notes");
        TargetRootTreeNode target = NewETpuProject(dir, "int x;\n");
        Project.AddToReferenceFolder(dir + "notes.txt");
        // Adds a C define to the target's settings; after the reopen it must read back as the only
        // entry.
        target._targetCcDefines._strList.Add("EXTRA=2");
        target._linkTreeNode._linkListingFileChoice.WriteOption(0, false);
        Assert.Equal(PASSFAIL.PASS, Project.Save());

        // Another project in between, so nothing below is left over from the one saved.
        string other = NewDir("other");
        // A second project is opened in between, so the checks below can only pass if the first
        // one is read back from its saved file.
        NewProject("eTpuSimBtn", "MPC5632M_0", other + "other.ETpuIdeProj");
        Answering(() => MainForm.ChangeProject(new FileName(dir + "demo.ETpuIdeProj"), false, CancelAllowed.Yes));

        Assert.Equal(new List<string> { "eTPU_A" }, ProjectFile.GetTargetNameList());
        target = ProjectFile.FindTargetStructure("eTPU_A");
        var source = target._folderBuild.Nodes.OfType<CodeOrRefFileTreeNode>().Single();
        Assert.Equal(dir + "main.c", source.GetFileName());
        Assert.Equal(BuildTool.ETEC_CC, source.BuildTool);
        Assert.Equal(dir + "demo.elf", target._linkTreeNode.GetFileName());
        Assert.True(Project.IsInReferenceFolder(dir + "notes.txt"));
        Assert.Equal(new List<string> { "EXTRA=2" }, target._targetCcDefines._strList);
        Assert.Equal(0, target._linkTreeNode._linkListingFileChoice.GetOptionIndex());
        // The eTPU device define is global to the project, not stored on the target.
        var device = ProjectFile._globalBuildScriptDefineETpu;
        Assert.Equal("MPC5674F_0", device.Options[device.OptionIndex]);
    }

    // ---------------------------------------------------------------------------------------------
    // Builds

    [Fact]
    public void BuildAllRunsTheToolsWithTheArgumentsTheSettingsSelectAndLoadsTheImage()
    {
        string dir = NewDir("build");
        File.WriteAllText(dir + "extra.h", "#define EXTRA_VALUE 2\n");
        TargetRootTreeNode target = NewETpuProject(dir, "#ifdef EXTRA\n#include \"extra.h\"\n#endif\nint x;\n");
        target._targetCcDefines._strList.Add("EXTRA");
        // Option index 1 selects eTPU2, which the compile line shows as -target=etpu2.
        target._targetETpuTarget.OptionIndex = 1;              // eTPU2
        target._linkTreeNode._linkListingFileChoice.WriteOption(0, false);   // no listing files

        Assert.Equal(PASSFAIL.PASS, Build(ProjectFile.BuildType.Force));

        string compile = RunOf("ETEC_cc.exe");
        Assert.Contains(" main.c -out=obj/main.eao ", compile);
        Assert.Contains(" -target=etpu2 ", compile);
        Assert.Contains(" -d=EXTRA", compile);
        Assert.Contains("include: " + dir + "extra.h", File.ReadAllLines(dir + "obj/main.eao"));
        Assert.DoesNotContain(" -lst", RunOf("ETEC_link.exe"));
        Assert.False(File.Exists(dir + "main.lst"));
        Assert.Contains("object: " + dir + "obj/main.eao", File.ReadAllLines(dir + "demo.elf"));
        Assert.Contains("Loaded Executable Image File  'demo.elf'  into  'eTPU_A'", Output);
    }

    [Fact]
    public void MakeSkipsWhatIsCurrentAndRebuildsWhenAnIncludedFileChanges()
    {
        string dir = NewDir("make");
        File.WriteAllText(dir + "inc.h", "#define VALUE 1\n");
        NewETpuProject(dir, "#include \"inc.h\"\nint x;\n");
        // A forced build first, so Make finds outputs that are up to date.
        Assert.Equal(PASSFAIL.PASS, Build(ProjectFile.BuildType.Force));

        Assert.Equal(PASSFAIL.PASS, Build(ProjectFile.BuildType.Make));
        Assert.Contains("File  'obj/main.eao'  is up to date", Output);
        Assert.Contains("File  'demo.elf'  is up to date", Output);
        Assert.DoesNotContain("Running \"", Output);

        // Sets inc.h two seconds ahead, so it counts as newer than obj/main.eao even where file
        // times are coarse.
        File.SetLastWriteTimeUtc(dir + "inc.h", DateTime.UtcNow.AddSeconds(2));
        Assert.Equal(PASSFAIL.PASS, Build(ProjectFile.BuildType.Make));
        // The changed header makes main.c compile again, and the new object then makes demo.elf
        // link again.
        Assert.Contains("Compile because file  'inc.h'  has changed", Output);
        Assert.Contains("Re-Link due to file 'obj/main.eao' newer than 'demo.elf'", Output);
    }

    [Fact]
    public void ABuildStopsAtAToolErrorAndLoadsNoImage()
    {
        string dir = NewDir("error");
        NewETpuProject(dir, "int x;\n");
        // The project still names main.c, but the file is deleted, so the compile step fails.
        File.Delete(dir + "main.c");

        Assert.Equal(PASSFAIL.FAIL, Build(ProjectFile.BuildType.Force));
        Assert.Contains("CC ERROR [1] file \"main.c\" line 1: Unable to open input file", Output);
        // The build stops at the compile error; the linker never runs.
        Assert.DoesNotContain("ETEC_link.exe", Output);
        Assert.False(File.Exists(dir + "demo.elf"));
        Assert.DoesNotContain("Loaded Executable Image File", Output);
    }

    [Fact]
    public void AnMc33816BuildAssemblesItsSourcesWithTheDefaultKeyAndTheTargetsMnemonic()
    {
        string dir = NewDir("mc33816");
        File.WriteAllText(dir + "ch1.psc", "start: jmp start\n");
        ProjectFile project = NewProject("mc33816SimBtn", "SIM_CHANNEL_1_CORE_0", dir + "mc.Spd816IdeProj");
        Assert.Equal(PASSFAIL.PASS, project.SetTargetFileName("Ch1_Core0", UniversalFileType.SourceAsm816, dir + "ch1.psc"));
        Assert.Equal(PASSFAIL.PASS, project.SetTargetFileName("Ch1_Core0", UniversalFileType.InternalBuildExe, dir + "mc.bin"));

        Assert.Equal(PASSFAIL.PASS, Build(ProjectFile.BuildType.Force));

        string assemble = RunOf("Asm816.exe");
        // With no key chosen, the assembler is given Default.key from the CipherFiles folder
        // beside the program.
        Assert.Contains(" -key=" + ExeDir + "CipherFiles/Default.key ", assemble);
        // The -GM= prefix CH1_ comes from the target named Ch1_Core0.
        Assert.Contains(" -GM=CH1_ ch1.psc -out=mc.bin", assemble);
        Assert.Contains("source: " + dir + "ch1.psc", File.ReadAllLines(dir + "mc.bin"));
        Assert.Contains("Loaded Executable Image File  'mc.bin'  into  'Ch1_Core0'", Output);
    }

    // ---------------------------------------------------------------------------------------------
    // The command line

    /// <summary>
    /// Starts DevTool.exe in dir as an automated run starts it: quiet (no dialogs), its messages
    /// logged to dir/run.log, and with the options given. Returns the exit code.
    /// </summary>
    static int RunDevTool(string dir, params string[] args)
    {
        // -q and the -lf5= log come before the test's own options.
        var options = new[] { "-q", "-lf5=" + dir + "run.log" }.Concat(args);
        // Each argument is quoted, so a path that holds spaces stays a single argument.
        var psi = new ProcessStartInfo("mono", "\"" + Exe + "\" " + string.Join(" ", options.Select(a => "\"" + a + "\"")))
        {
            UseShellExecute = false,
            WorkingDirectory = dir,
        };
        psi.EnvironmentVariables["ETEC_BIN"] = ExeDir + "ETEC_BIN";
        psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = ExeDir + "registry";
        using (Process process = Process.Start(psi))
        {
            // After 45 seconds the process is killed and the test fails; Assert.True(false)
            // throws, so no exit code is returned.
            if (!process.WaitForExit(45000))
            {
                process.Kill();
                Assert.True(false, "DevTool did not end: " + psi.Arguments);
            }
            return process.ExitCode;
        }
    }

    /// <summary>
    /// An empty string when the run wrote no log.
    /// </summary>
    static string Log(string dir) => File.Exists(dir + "run.log") ? File.ReadAllText(dir + "run.log") : "";

    /// <summary>
    /// Each row gives the text expected in the log, followed by the options the run is started
    /// with.
    /// </summary>
    [Theory]
    [InlineData("Build logging can only be specified when -AutoBuild is also specified", "-AutoRun", "-blf5=build.log")]
    [InlineData("Source file overrides can only be specified when using -AutoRun and -AutoBuild", "-AutoRun", "-cc=main.c")]
    [InlineData("-networkCheckin and -networkCheckout cannot be specified", "-AutoBuild", "-NetworkCheckin", "-NetworkCheckout=2030:01:01:10:00")]
    [InlineData("COMMAND LINE OPTIONS", "-AutoBuild", "-h")]
    [InlineData("Invalid or unknown option \"-bogus\"", "-AutoBuild", "-bogus")]
    [InlineData("passed on the command line does not exist", "-AutoBuild", "-p=missing.ETpuIdeProj")]
    public void OptionsBrokenOrWithoutTheOptionTheyNeedEndTheRunWithOne(string message, params string[] args)
    {
        string dir = NewDir("cmdline");
        Assert.Equal(1, RunDevTool(dir, args));
        Assert.Contains(message, Log(dir));
    }

    /// <summary>A saved one-target eTPU project in a new folder; returns the folder.</summary>
    static string SavedProject(string name)
    {
        // Saved to disk, because the child process opens the project from its file.
        string dir = NewDir(name);
        NewETpuProject(dir, "int x;\n");
        Assert.Equal(PASSFAIL.PASS, Project.Save());
        return dir;
    }

    [Fact]
    public void AutoBuildBuildsTheProjectWritesTheBuildLogAndExitsWithZero()
    {
        string dir = SavedProject("autobuild");

        Assert.Equal(0, RunDevTool(dir, "-p=" + dir + "demo.ETpuIdeProj", "-AutoBuild", "-blf5=" + dir + "build.log", "-lfm=TestSuite"));
        Assert.Contains("Success in Build All!", File.ReadAllText(dir + "build.log"));
        Assert.Contains("Loaded Executable Image File  'demo.elf'  into  'eTPU_A'", File.ReadAllText(dir + "build.log"));
    }

    [Fact]
    public void AFailedAutoBuildAndAutoBuildWithNoBuildEndTheRunWithOne()
    {
        string dir = SavedProject("autofail");
        File.Delete(dir + "main.c");

        Assert.Equal(1, RunDevTool(dir, "-p=" + dir + "demo.ETpuIdeProj", "-AutoBuild"));
        // A failed automated build leaves the output window's text in OutputWindowDump.Log, in the
        // run's working folder.
        Assert.Contains("CC ERROR [1] file \"main.c\" line 1: Unable to open input file", File.ReadAllText(dir + "OutputWindowDump.Log"));

        // Same project, now with -AutoBuild and -NoBuild together; that pair alone makes the run
        // end with 1.
        Assert.Equal(1, RunDevTool(dir, "-p=" + dir + "demo.ETpuIdeProj", "-AutoBuild", "-NoBuild"));
        Assert.Contains("It is illegal to specify both the '-AutoBuild' and '-NoBuild' command line options together", Log(dir));
    }
}

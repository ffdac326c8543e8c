// The source editor, its find and replace window and the output window, through the program as
// MainForm joins them: files are opened with TabPageMgr.PopFile, keys arrive as window messages
// to the editor's text box, and commands are given through the main form's menu items and the
// find window's buttons. Every test works on files in a folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevTool;
using Xunit;

/// <summary>
/// The running program and what the editor tests do with it.
/// </summary>
static class EditorHost
{
    [DllImport("__Internal")]
    static extern int mono_runtime_set_main_args(int argc, string[] argv);

    /// <summary>
    /// The program as a user starts it: DevTool.exe of this folder, without options (the
    /// program reads its options and the folder of its tools from the process command line,
    /// which otherwise holds the test runner's). The About box of the demo licence and the
    /// notes shown at start are answered with OK.
    /// </summary>
    static IDisposable s_messageBoxes;

    public static MainForm Form()
    {
        if (MainForm.Form == null)
        {
            mono_runtime_set_main_args(1, new[] { Path.Combine(Path.GetDirectoryName(typeof(EditorHost).Assembly.Location), "DevTool.exe") });
            using (Answer(f => !(f is MainForm), f => { f.DialogResult = DialogResult.OK; f.Close(); return true; }))
            {
                new MainForm();
            }
            // The editors' shared colouring thread ends with the tests, as it does when the
            // program closes.
            EventHandler stop = (s, e) => EditableFile.StopSyntaxHighlightCommonThread();
            AppDomain.CurrentDomain.DomainUnload += stop;
            AppDomain.CurrentDomain.ProcessExit += stop;
        }
        if (s_messageBoxes == null)
        {
            // A message box raised while a test drives the program is closed, so the test goes
            // on and its checks tell what went wrong.
            s_messageBoxes = Answer(f => f.GetType().Name == "MessageBoxForm", f => { f.Close(); return true; });
        }
        if (!MainForm.Form.Visible)
        {
            MainForm.Form.Show();
            Pump(() => MainForm.Form.Visible);
        }
        return MainForm.Form;
    }

    /// <summary>
    /// While the result is not disposed, every form that is open and passes isFor gets act, until
    /// act says it is done with it.
    /// </summary>
    public static IDisposable Answer(Func<Form, bool> isFor, Func<Form, bool> act)
    {
        var done = new HashSet<Form>();
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f.Visible && isFor(f) && !done.Contains(f) && act(f))
                    done.Add(f);
            }
        };
        timer.Start();
        return timer;
    }

    /// <summary>
    /// Lets the program handle its messages until done() holds, for at most ten seconds.
    /// </summary>
    public static bool Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done())
        {
            if (DateTime.Now > end)
                return false;
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return true;
    }

    public static void Pump(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        Pump(() => DateTime.Now > end);
    }

    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "EditorTests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Opens the file in an editor tab as the program does and gives the editor the keyboard.
    /// </summary>
    public static EditableFile Open(string path)
    {
        Form();
        var fileName = new FileName(path);
        TabPage tabPage = TabPageMgr.PopFile(fileName, ProjectFile.GetFileType(fileName));
        var ef = (EditableFile)TabPageMgr.FindTabPageInfo(tabPage);
        ef.RichTextBox.Focus();
        Pump(() => ef.RichTextBox.ContainsFocus);
        return ef;
    }

    // Mono's own delivery of a window message to a control, as its message loop does.
    static readonly Type s_msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
    static readonly MethodInfo s_sendMessage = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
        .GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                   new[] { typeof(IntPtr), s_msgType, typeof(IntPtr), typeof(IntPtr) }, null);

    static void Send(Control c, int msg, int wParam)
    {
        s_sendMessage.Invoke(null, new object[] { c.Handle, Enum.ToObject(s_msgType, msg), (IntPtr)wParam, (IntPtr)1 });
    }

    /// <summary>
    /// Each character as a key press reaches the text box: key down, character, key up.
    /// Letters, digits, space and '\b' (Backspace).
    /// </summary>
    public static void Type(Control c, string text)
    {
        foreach (char ch in text)
        {
            Keys key = ch == '\b' ? Keys.Back : (Keys)char.ToUpperInvariant(ch);
            Send(c, 0x100, (int)key);   // WM_KEYDOWN
            Send(c, 0x102, ch);         // WM_CHAR
            Send(c, 0x101, (int)key);   // WM_KEYUP
        }
        Pump(100);
    }

    public static void Click(ToolStripItem item)
    {
        item.PerformClick();
        Pump(100);
    }

    /// <summary>
    /// A menu command given while working in the editor: the editor has the keyboard, as after a
    /// click into its text.
    /// </summary>
    public static void Command(EditableFile ef, ToolStripItem item)
    {
        ef.RichTextBox.Focus();
        Pump(() => ef.RichTextBox.ContainsFocus);
        Click(item);
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    public static string Text(EditableFile ef)
    {
        return ef.RichTextBox.Text;
    }
}

public class EditorUndoRedoTests
{
    static EditableFile OpenText(string text)
    {
        string path = Path.Combine(EditorHost.NewFolder(), "notes.txt");
        File.WriteAllText(path, text);
        return EditorHost.Open(path);
    }

    [Fact]
    public void TypedCutAndPastedTextAreUndoneAndRedoneStepByStep()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenText("alpha beta\ngamma");
        RichTextBox rtb = ef.RichTextBox;

        rtb.Select(0, 0);
        EditorHost.Type(rtb, "XY");
        rtb.Select(rtb.Text.IndexOf("beta"), 4);
        EditorHost.Command(ef, form.appMenuEditCut1);
        rtb.Select(rtb.TextLength, 0);
        EditorHost.Command(ef, form.appMenuEditPaste1);
        Assert.Equal("XYalpha \ngammabeta", EditorHost.Text(ef));
        Assert.True(ef.IsWeakDirty);

        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("XYalpha \ngamma", EditorHost.Text(ef));
        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("XYalpha beta\ngamma", EditorHost.Text(ef));
        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("alpha beta\ngamma", EditorHost.Text(ef));
        // Back at the text as loaded, the file counts as saved again.
        Assert.False(ef.IsWeakDirty);

        EditorHost.Command(ef, form.appMenuEditRedo);
        Assert.Equal("XYalpha beta\ngamma", EditorHost.Text(ef));
        EditorHost.Command(ef, form.appMenuEditRedo);
        EditorHost.Command(ef, form.appMenuEditRedo);
        Assert.Equal("XYalpha \ngammabeta", EditorHost.Text(ef));
        Assert.True(ef.IsWeakDirty);
    }

    [Fact]
    public void AWordTypedInOneGoIsOneStepAndTheSpaceStartsTheNext()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenText("x");
        ef.RichTextBox.Select(0, 0);

        EditorHost.Type(ef.RichTextBox, "ab cd");
        Assert.Equal("ab cdx", EditorHost.Text(ef));

        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("abx", EditorHost.Text(ef));
        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("x", EditorHost.Text(ef));
    }

    [Fact]
    public void BackspacedLettersComeBackInOneUndo()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenText("counter");
        ef.RichTextBox.Select(7, 0);

        EditorHost.Type(ef.RichTextBox, "\b\b\b");
        Assert.Equal("coun", EditorHost.Text(ef));

        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("counter", EditorHost.Text(ef));
    }

    [Fact]
    public void TypingAfterAnUndoDropsWhatCouldBeRedone()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenText("");

        EditorHost.Type(ef.RichTextBox, "one ");
        EditorHost.Type(ef.RichTextBox, "two");
        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("one", EditorHost.Text(ef));

        EditorHost.Type(ef.RichTextBox, "3");
        EditorHost.Command(ef, form.appMenuEditRedo);
        Assert.Equal("one3", EditorHost.Text(ef));
    }
}

public class EditorFindReplaceTests
{
    const string Source =
        "int Counter;\n" +           // line 1
        "int counter;\n" +           // line 2
        "int counters;\n" +          // line 3
        "void f(void) { counter++; }";  // line 4

    static EditableFile OpenSource()
    {
        string path = Path.Combine(EditorHost.NewFolder(), "count.c");
        File.WriteAllText(path, Source);
        return EditorHost.Open(path);
    }

    /// <summary>
    /// The find window as the Edit menu's Find or Replace opens it, with the given text and
    /// options.
    /// </summary>
    static TextSearchDlg Dialog(EditableFile ef, ToolStripItem menuItem, string find, bool caseSensitive, bool wholeWord)
    {
        EditorHost.Command(ef, menuItem);
        TextSearchDlg dlg = EditorHost.Form().TextSearchDlg;
        EditorHost.Find<ComboBox>(dlg, "findComboBox").Text = find;
        EditorHost.Find<CheckBox>(dlg, "caseSensitiveChkBox").Checked = caseSensitive;
        EditorHost.Find<CheckBox>(dlg, "wholeWordChkBox").Checked = wholeWord;
        EditorHost.Find<CheckBox>(dlg, "regularExpressionChkBox").Checked = false;
        EditorHost.Find<CheckBox>(dlg, "includedFilesChkbox").Checked = false;
        return dlg;
    }

    static void Press(TextSearchDlg dlg, string button)
    {
        EditorHost.Find<Button>(dlg, button).PerformClick();
        EditorHost.Pump(100);
    }

    /// <summary>Line (1-based) and text of the editor's selection after Next.</summary>
    static string Next(TextSearchDlg dlg, EditableFile ef)
    {
        Press(dlg, "nextBtn");
        RichTextBox rtb = ef.RichTextBox;
        return (rtb.GetLineFromCharIndex(rtb.SelectionStart) + 1) + ":" + rtb.SelectedText;
    }

    static void Hide(TextSearchDlg dlg)
    {
        Press(dlg, "hideBtn");
    }

    [Fact]
    public void NextFindsEachHitIgnoringCaseAndWrapsToTheFirst()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenSource();
        ef.RichTextBox.Select(0, 0);
        TextSearchDlg dlg = Dialog(ef, form.appMenuEditFind, "counter", false, false);

        var hits = new List<string>();
        for (int i = 0; i < 5; i++)
            hits.Add(Next(dlg, ef));
        Hide(dlg);

        Assert.Equal(new[] { "1:Counter", "2:counter", "3:counter", "4:counter", "1:Counter" }, hits);
    }

    [Fact]
    public void CaseSensitiveAndWholeWordLeaveOutTheOtherSpellings()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenSource();
        ef.RichTextBox.Select(0, 0);
        TextSearchDlg dlg = Dialog(ef, form.appMenuEditFind, "counter", true, true);

        var hits = new List<string>();
        for (int i = 0; i < 3; i++)
            hits.Add(Next(dlg, ef));
        Hide(dlg);

        Assert.Equal(new[] { "2:counter", "4:counter", "2:counter" }, hits);
        Assert.Equal("Found text instance 1 of 2 at line 2", form.toolStripLabelExplanation.Text);
    }

    [Fact]
    public void ReplaceChangesTheFoundHitAndMovesOnThenReplaceAllDoesTheRest()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenSource();
        ef.RichTextBox.Select(0, 0);
        TextSearchDlg dlg = Dialog(ef, form.appMenuEditReplace, "counter", false, true);
        EditorHost.Find<ComboBox>(dlg, "replaceComboBox").Text = "total";

        Assert.Equal("1:Counter", Next(dlg, ef));
        Press(dlg, "replaceBtn");
        Assert.StartsWith("int total;\nint counter;\n", EditorHost.Text(ef));
        Assert.Equal("2:counter", (ef.RichTextBox.GetLineFromCharIndex(ef.RichTextBox.SelectionStart) + 1) + ":" + ef.RichTextBox.SelectedText);

        Press(dlg, "replaceAllBtn");
        Hide(dlg);
        Assert.Equal("int total;\nint total;\nint counters;\nvoid f(void) { total++; }", EditorHost.Text(ef));

        // The replacements are one undo step each, newest first.
        EditorHost.Command(ef, form.appMenuEditUndo);
        Assert.Equal("int total;\nint total;\nint counters;\nvoid f(void) { counter++; }", EditorHost.Text(ef));
    }

    [Fact]
    public void FindInFilesListsTheHitsOfTheChosenFileTypesInTheFolder()
    {
        MainForm form = EditorHost.Form();
        EditableFile ef = OpenSource();
        string dir = EditorHost.NewFolder();
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "a.c"), "int speed;\nint Speed2;\n/* speed */\n");
        File.WriteAllText(Path.Combine(dir, "a.h"), "extern int speed;\n");
        File.WriteAllText(Path.Combine(dir, "notes.txt"), "speed\n");
        File.WriteAllText(Path.Combine(dir, "sub", "b.c"), "int x;\nint speed = 1;\n");

        TextSearchDlg dlg = Dialog(ef, form.appMenuEditFind, "speed", true, true);
        EditorHost.Find<RadioButton>(dlg, "filesInDirectoryBtn").Checked = true;
        EditorHost.Find<ComboBox>(dlg, "directoryComboBox").Text = dir;
        EditorHost.Find<ComboBox>(dlg, "fileTypesComboBox").Text = "*.c,*.h";
        CheckBox subDirs = EditorHost.Find<CheckBox>(dlg, "subDirectoriesChkBox");

        subDirs.Checked = true;
        List<string> all = FindAll(dlg);
        subDirs.Checked = false;
        List<string> top = FindAll(dlg);
        EditorHost.Find<RadioButton>(dlg, "currentFileBtn").Checked = true;
        Hide(dlg);

        // Each hit line names its file (shown from the folder on) and line; the files of each type
        // come in turn, as the types are listed. The count closes the list.
        string folder = Path.GetFileName(dir) + Path.DirectorySeparatorChar;
        Func<string, string> fromFolder = line => line.Substring(line.IndexOf(folder) + folder.Length);
        Assert.Equal(new[] { "a.c:1: int speed;", "a.c:3: /* speed */", Path.Combine("sub", "b.c") + ":2: int speed = 1;", "a.h:1: extern int speed;" },
                     all.Take(4).Select(fromFolder));
        Assert.StartsWith("4 instances found in 4 lines of 3 files", all[4]);
        Assert.Equal(5, all.Count);
        Assert.Equal(new[] { "a.c:1: int speed;", "a.c:3: /* speed */", "a.h:1: extern int speed;" },
                     top.Take(3).Select(fromFolder));
        Assert.StartsWith("3 instances found in 3 lines of 2 files", top[3]);
    }

    /// <summary>Presses Find All and waits for the closing count in the output window.</summary>
    static List<string> FindAll(TextSearchDlg dlg)
    {
        TextBox output = OutputBox();
        Press(dlg, "findAllBtn");
        Assert.True(EditorHost.Pump(() => output.Text.Contains("instances found")));
        return output.Lines.Where(l => l.Length > 0).ToList();
    }

    internal static TextBox OutputBox()
    {
        return TabPageMgr._tabPageInfoList.OfType<OutputWindow>().First().TextBox;
    }
}

public class EditorGotoLineTests
{
    /// <summary>
    /// Edit / Goto Line with the number typed into the dialog it opens and OK pressed; the
    /// caret's line (1-based) after.
    /// </summary>
    static int GotoLine(EditableFile ef, string number)
    {
        MainForm form = EditorHost.Form();
        int step = 0;
        using (EditorHost.Answer(f => f is GetNumber, f =>
        {
            // Once it is on screen, the number is typed, then OK is pressed.
            Button ok = EditorHost.Find<Button>(f, "okBtn");
            if (step == 1)
                EditorHost.Find<ComboBox>(f, "numberEdit").Text = number;
            else if (step > 1 && ok.Enabled)
                ok.PerformClick();
            step++;
            return f.DialogResult == DialogResult.OK;
        }))
        {
            EditorHost.Command(ef, form.appMenuEditGotoLine);
        }
        return ef.RichTextBox.GetLineFromCharIndex(ef.RichTextBox.SelectionStart) + 1;
    }

    static EditableFile OpenLines(int count)
    {
        string path = Path.Combine(EditorHost.NewFolder(), "lines.txt");
        File.WriteAllText(path, string.Join("\n", Enumerable.Range(1, count).Select(i => "line " + i)));
        return EditorHost.Open(path);
    }

    [Fact]
    public void GotoLinePutsTheCaretAtTheStartOfThatLine()
    {
        EditableFile ef = OpenLines(80);

        Assert.Equal(57, GotoLine(ef, "57"));
        Assert.Equal(0, ef.RichTextBox.SelectionLength);
        Assert.Equal(ef.RichTextBox.GetFirstCharIndexFromLine(56), ef.RichTextBox.SelectionStart);
        Assert.Equal(3, GotoLine(ef, "3"));
    }

    [Fact]
    public void ALineNumberBelowOneGoesToTheFirstLine()
    {
        EditableFile ef = OpenLines(10);
        ef.RichTextBox.Select(ef.RichTextBox.GetFirstCharIndexFromLine(4), 0);

        Assert.Equal(1, GotoLine(ef, "0"));
        Assert.Equal(0, ef.RichTextBox.SelectionStart);
    }
}

public class EditorOutputWindowTests
{
    [Fact]
    public void ACompilerErrorLineOpensItsFileAtThatLineAndNextGoesOnToTheNextMessage()
    {
        MainForm form = EditorHost.Form();
        string dir = EditorHost.NewFolder();
        string main = Path.Combine(dir, "main.c"), util = Path.Combine(dir, "util.c");
        File.WriteAllText(main, string.Join("\n", Enumerable.Range(1, 20).Select(i => "int m" + i + ";")));
        File.WriteAllText(util, string.Join("\n", Enumerable.Range(1, 20).Select(i => "int u" + i + ";")));

        TabPageMgr.BuildOutputClearAndPop();
        OutputWindow.OutputLines("Starting Build All on 2026-Dec-18 at 6:45:40 ...\n" +
                                 "CC ERROR [311] file \"" + main + "\" line 7: Undefined symbol 'x'\n" +
                                 "   compiling ...\n" +
                                 util + "(12) : ASM WARNING [20003] : Value out of range\n" +
                                 "Reset at 6:06:37.31\n");

        EditorHost.Click(form.appMenuEditGotoErrorFirst);
        EditableFile first = Editor(main);
        int firstLine = first.RichTextBox.GetLineFromCharIndex(first.RichTextBox.SelectionStart);
        first.RichTextBox.Select(first.RichTextBox.SelectionStart, 1);
        System.Drawing.Color firstColor = first.RichTextBox.SelectionBackColor;

        EditorHost.Click(form.appMenuEditGotoErrorNext);
        EditableFile second = Editor(util);
        int secondLine = second.RichTextBox.GetLineFromCharIndex(second.RichTextBox.SelectionStart);
        second.RichTextBox.Select(second.RichTextBox.SelectionStart, 1);
        System.Drawing.Color secondColor = second.RichTextBox.SelectionBackColor;

        Assert.Equal(6, firstLine);
        Assert.Equal(Lookup.ColorError.ToArgb(), firstColor.ToArgb());
        Assert.Equal(11, secondLine);
        Assert.Equal(Lookup.ColorWarning.ToArgb(), secondColor.ToArgb());

        // The line that follows is no message, so Next leaves the selection on the warning.
        TextBox output = EditorFindReplaceTests.OutputBox();
        EditorHost.Click(form.appMenuEditGotoErrorNext);
        Assert.StartsWith(util + "(12) : ASM WARNING", output.SelectedText);
    }

    /// <summary>The editor tab that holds the file, or null.</summary>
    static EditableFile Editor(string path)
    {
        return TabPageMgr.FindTabPageInfo(TabPageMgr.FindFile(new FileName(path))) as EditableFile;
    }

}

public class EditorSyntaxColourTests
{
    [Fact]
    public void InactiveLinesAreGreyedByThePreprocessorAndTheColouredTextStaysAsItWas()
    {
        const string text = "int a;\n#if 0\nint b;\n#endif\nvoid f(void) { a = '\\\\'; }";
        string path = Path.Combine(EditorHost.NewFolder(), "cond.c");
        File.WriteAllText(path, text);
        EditableFile ef = EditorHost.Open(path);
        RichTextBox rtb = ef.RichTextBox;

        Func<int, int> colourOfLine = line =>
        {
            rtb.Select(rtb.GetFirstCharIndexFromLine(line), 3);
            return rtb.SelectionColor.ToArgb();
        };
        // The colouring runs in the background and is merged in when done.
        Assert.True(EditorHost.Pump(() => colourOfLine(2) == Lookup.ColorPreProcDead.ToArgb()));
        Assert.NotEqual(Lookup.ColorPreProcDead.ToArgb(), colourOfLine(4));
        Assert.Equal(text, rtb.Text);
    }
}

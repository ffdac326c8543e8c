// The Run menu's goto dialogs, the thread-group channel dialog, the state machine editor's save
// and reload, and the MC33816 circuit windows. Dialogs are shown modally, as their callers show
// them, and worked once on screen; a message box a refused OK raises is closed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DevTool;
using Xunit;

public class DialogAndStateMachineTests : IClassFixture<DialogAndStateMachineTests.MainWindowDisposer>
{
    /// <summary>
    /// Disposes the main window once the class is done (each class runs in a process of its own),
    /// so Mono's finalizers do not take its controls down while the run ends.
    /// </summary>
    public class MainWindowDisposer : IDisposable
    {
        public void Dispose()
        {
            MainForm.Form?.Dispose();
        }
    }

    /// <summary>
    /// Runs trigger, which shows a dialog of type T as its caller does; once that dialog is on
    /// screen, act works it, and a dialog act leaves open is cancelled. Message boxes that open
    /// meanwhile are closed. Both are done from the message queue, so a message box raised while
    /// closing one is met too. The dialog and the message boxes are disposed at the end, while
    /// their owner, the main window, is still there.
    /// </summary>
    static void Drive<T>(Action trigger, Action<T> act) where T : Form
    {
        var seen = new HashSet<Form>();
        var boxes = new List<Form>();
        T shown = null;
        Exception failed = null;
        bool answered = false;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !seen.Add(f))
                    continue;
                if (f is T dlg && !answered)
                {
                    answered = true;
                    shown = dlg;
                    f.BeginInvoke((Action)(() =>
                    {
                        try { act(dlg); }
                        catch (Exception ex) { failed = ex; }
                        if (dlg.Visible && dlg.DialogResult == DialogResult.None)
                            dlg.DialogResult = DialogResult.Cancel;
                    }));
                }
                else if (f.GetType().Name.Contains("MessageBox"))
                {
                    boxes.Add(f);
                    f.BeginInvoke((Action)f.Close);
                }
            }
        };
        timer.Start();
        try { trigger(); }
        finally
        {
            timer.Stop();
            timer.Dispose();
            boxes.ForEach(b => b.Dispose());
            shown?.Dispose();
        }
        if (failed != null)
            throw failed;
        Assert.True(answered, typeof(T).Name + " was not shown");
    }

    static T Find<T>(Form dlg, string name) where T : Control
    {
        return (T)dlg.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// Types text into the box and presses Ok; true when the dialog accepted it.
    /// </summary>
    static bool TypeAndOk(Form dlg, string box, string text)
    {
        Find<TextBox>(dlg, box).Text = text;
        // A message box shown over the dialog leaves it disabled until that box is gone.
        Button ok = Find<Button>(dlg, "okBtn");
        Assert.True(EditorHost.Pump(() => ok.CanSelect));
        ok.PerformClick();
        return dlg.DialogResult == DialogResult.OK;
    }

    [Fact]
    public void GotoTimeRefusesANonNumberOrAnOutOfRangeTimeAndKeepsTheAcceptedOne()
    {
        var refused = new List<bool>();
        var dlg = new GotoTimeDlg();
        DialogResult result = DialogResult.None;
        Drive<GotoTimeDlg>(() => result = dlg.ShowTopDialog(UnMinimizeMainForm.No), _ =>
        {
            Find<RadioButton>(dlg, "deltaRadioButton").Checked = true;
            refused.Add(!TypeAndOk(dlg, "deltaTimeTextBox", "ten"));
            refused.Add(!TypeAndOk(dlg, "deltaTimeTextBox", "-1"));
            refused.Add(!TypeAndOk(dlg, "deltaTimeTextBox", "2e12"));
            TypeAndOk(dlg, "deltaTimeTextBox", "25");
        });

        Assert.Equal(new[] { true, true, true }, refused);
        Assert.Equal(DialogResult.OK, result);
        Assert.False(dlg.IsGotoAbsTime);

        // RunMgr hands the dialog its delta time to fill; 25 us is 25e9 femtoseconds.
        var time = new BrateRen.U96();
        dlg.RetrieveTime(time);
        Assert.Equal(25e9, time.ReadUnits(), 0);

        // The accepted time is what the next opening shows.
        using (var next = new GotoTimeDlg())
        {
            Assert.Equal("25", Find<TextBox>(next, "deltaTimeTextBox").Text);
        }
    }

    [Fact]
    public void GotoAngleRefusesFieldsThatAreNotWholeNumbersOrOutOfRange()
    {
        var refused = new List<bool>();
        var dlg = new GotoAngleDlg(false);
        DialogResult result = DialogResult.None;
        Drive<GotoAngleDlg>(() => result = dlg.ShowTopDialog(UnMinimizeMainForm.No), _ =>
        {
            Find<TextBox>(dlg, "cyclesTextBox").Text = "2";
            Find<TextBox>(dlg, "hundredthsTextBox").Text = "99";
            refused.Add(!TypeAndOk(dlg, "degreesTextBox", "360"));
            refused.Add(!TypeAndOk(dlg, "degreesTextBox", "-1"));
            refused.Add(!TypeAndOk(dlg, "degreesTextBox", "12.5"));
            Find<TextBox>(dlg, "degreesTextBox").Text = "359";
            refused.Add(!TypeAndOk(dlg, "hundredthsTextBox", "100"));
            refused.Add(!TypeAndOk(dlg, "cyclesTextBox", "two"));
            Find<TextBox>(dlg, "cyclesTextBox").Text = "2";
            TypeAndOk(dlg, "hundredthsTextBox", "99");
        });

        Assert.Equal(new[] { true, true, true, true, true }, refused);
        Assert.Equal(DialogResult.OK, result);
        Assert.False(dlg.GotoAbsAngle);

        var angle = new SettingAngle("test_goto_angle", 0, 0, 0);
        dlg.RetrieveValues(angle);
        Assert.Equal(new[] { 2, 359, 99 }, new[] { angle.Cycles, angle.Degrees, angle.Hundredths });
    }

    [Fact]
    public void GotoAngleShowsTheRememberedAngleOfTheChosenKind()
    {
        RunMgr._gotoAbsAngle.Cycles = 7;
        RunMgr._gotoDeltaAngle.Cycles = 3;
        using (var dlg = new GotoAngleDlg(true))
        {
            Assert.Equal("7", Find<TextBox>(dlg, "cyclesTextBox").Text);
            Find<RadioButton>(dlg, "deltaRadioButton").Checked = true;
            Assert.Equal("3", Find<TextBox>(dlg, "cyclesTextBox").Text);
        }
        RunMgr._gotoAbsAngle.Reset();
        RunMgr._gotoDeltaAngle.Reset();
    }

    static readonly List<string> EightChannels = Enumerable.Range(0, 8).Select(i => "CH" + i).ToList();

    [Fact]
    public void ChannelMaskComesBackUnchangedThroughOk()
    {
        // Bits 8 to 11 lie above the eight channels shown.
        const uint mask = 0x0F5Au;
        var dlg = new ChannelGroupDlg(EightChannels, mask);
        var checkedList = Find<CheckedListBox>(dlg, "chanCheckedListBox");
        Assert.Equal(new[] { 1, 3, 4, 6 }, checkedList.CheckedIndices.Cast<int>());

        uint result = 0;
        Drive<ChannelGroupDlg>(() => result = dlg.GetChanMask(), d => Find<Button>(d, "okBtn").PerformClick());
        Assert.Equal(mask, result);
    }

    [Fact]
    public void ChannelMaskEditKeepsTheBitsNotShownAndCancelKeepsTheOriginal()
    {
        const uint mask = 0x0F5Au;
        uint edited = 0;
        Drive<ChannelGroupDlg>(() => edited = new ChannelGroupDlg(EightChannels, mask).GetChanMask(), d =>
        {
            Find<Button>(d, "noneBtn").PerformClick();
            Find<CheckedListBox>(d, "chanCheckedListBox").SetItemChecked(0, true);
            Find<Button>(d, "okBtn").PerformClick();
        });
        Assert.Equal(0x0F01u, edited);

        uint cancelled = 0;
        Drive<ChannelGroupDlg>(() => cancelled = new ChannelGroupDlg(EightChannels, mask).GetChanMask(), d =>
        {
            Find<Button>(d, "allBtn").PerformClick();
            Find<Button>(d, "cancelBtn").PerformClick();
        });
        Assert.Equal(mask, cancelled);
    }

    /// <summary>
    /// The running program, started as EditorHost starts it.
    /// </summary>
    static MainForm Form()
    {
        return EditorHost.Form();
    }

    /// <summary>
    /// Resets the flag that Gasket.Bug sets, runs the action and returns the flag.
    /// </summary>
    static bool RaisesBug(Action action)
    {
        FieldInfo flag = typeof(CmdLine).GetField("_isAnyGasketBug", BindingFlags.NonPublic | BindingFlags.Static);
        flag.SetValue(null, false);
        action();
        return (bool)flag.GetValue(null);
    }

    static FileName NewMachineFile(string ext)
    {
        string dir = Path.Combine(Path.GetTempPath(), "smtest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return new FileName(Path.Combine(dir, "inj." + ext));
    }

    [Fact]
    public void Mc33816StateMachineBuiltWithTheToolboxIsSavedToItsXmlAndReadBack()
    {
        MainForm form = Form();
        FileName fn = NewMachineFile("Spd816SmXml");

        // As File > New > State Machine does for an MC33816 target: the machine, saved at once,
        // and the sample state code beside it.
        StateMachineGui smg = TabPageMgr.CreateStateMachine(form.edit1TabControl, fn, true, true, StateMachine.StateMachineType.Spd816SM);
        smg.Save();
        var psc = new FileName();
        psc.MakeNewExtension(fn, "psc");
        string sample = new StreamReader(typeof(MainForm).Assembly.GetManifestResourceStream("DevTool.Samples.SampleStateMachine.psc")).ReadToEnd();
        File.WriteAllText(psc.Read(), string.Format(sample, psc.GetRawPrefix()));

        Assert.False(RaisesBug(() =>
        {
            ToolBoxWindow.BtnClick(form.addStateBtn, EventArgs.Empty);
            ToolBoxWindow.BtnClick(form.addStateBtn, EventArgs.Empty);
        }));
        StateGui first = smg.FindNamedState("state_0");
        StateGui second = smg.FindNamedState("state_1");
        Assert.NotNull(first);
        Assert.NotNull(second);

        // Click the first state, shift-click the second, then add the transition from the second
        // to the first and pick its condition in the transition dialog.
        smg.SelectState(first._textBox, false, false);
        smg.SelectState(second._textBox, true, false);
        Drive<StateMachineTransitionDlg>(() => ToolBoxWindow.BtnClick(form.addTransitionBtn, EventArgs.Empty), dlg =>
        {
            var tree = Find<TreeView>(dlg, "treeView1");
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == Conditional.jump_state.ToString());
            Find<TextBox>(dlg, "designNoteTextBox").Text = "start the injection";
            Find<Button>(dlg, "okBtn").PerformClick();
        });

        // The first state alone, renamed and given a note in its properties dialog; its code
        // in the .psc follows the new name.
        smg.UnSelectAll();
        smg.SelectState(first._textBox, false, false);
        Drive<StateMachineStateDlg>(() => ToolBoxWindow.BtnClick(form.propertiesSmPopupMenuItem, EventArgs.Empty), dlg =>
        {
            Find<TextBox>(dlg, "nameTextBox").Text = "idle";
            Find<TextBox>(dlg, "designNoteTextBox").Text = "waits for the start";
            Find<Button>(dlg, "okBtn").PerformClick();
        });
        Assert.Equal(PASSFAIL.PASS, smg.Save());
        Assert.Contains("idle:", File.ReadAllText(psc.Read()));

        XElement root = XElement.Load(fn.Read());
        XNamespace ns = root.Name.Namespace;
        Assert.Equal(new[] { "idle", "state_1" }, root.Elements(ns + "state").Select(e => (string)e.Attribute("id")));
        XElement saved = root.Elements(ns + "state").Last().Element(ns + "transition");
        Assert.Equal("idle", (string)saved.Attribute("target"));
        Assert.Equal("jump_state", (string)saved.Attribute("condition"));

        // Read back as a project reopens it.
        StateMachineGui back = TabPageMgr.CreateStateMachine(form.edit2TabControl, fn, false, false, StateMachine.StateMachineType.Spd816SM);
        Assert.Equal(new[] { "idle", "state_1" }, back._sm._stateList.Select(s => s._name));
        StateGui backFirst = back.FindNamedState("idle");
        StateGui backSecond = back.FindNamedState("state_1");
        Assert.Equal("waits for the start", backFirst._comment);
        Assert.Equal(first._textBox.AbsoluteAnchorPoint, backFirst._textBox.AbsoluteAnchorPoint);
        Assert.Equal(second._textBox.AbsoluteAnchorPoint, backSecond._textBox.AbsoluteAnchorPoint);
        Assert.Empty(backFirst._transitionList);
        var t = (TransitionGui)Assert.Single(backSecond._transitionList);
        Assert.Same(backFirst, t.DstState);
        Assert.Equal(Conditional.jump_state, t.MasterConditional);
        Assert.Equal("start the injection", t._comment);
    }

    [Fact]
    public void ETpuMachineSettingsChangedInTheSettingsDialogAreSavedAndReadBack()
    {
        MainForm form = Form();
        FileName fn = NewMachineFile("ETpuSmXml");
        StateMachineGui smg = TabPageMgr.CreateStateMachine(form.edit1TabControl, fn, true, true, StateMachine.StateMachineType.ETpuSM);
        Assert.Equal(StateMachine.ETPDSetting.Input, smg._sm._etpdSetting);

        // The toolbox's settings button: a state conditional added, global matches off, the entry
        // table's pin direction from input to output and function number 5.
        Drive<StateMachineConditionalDlg>(() => ToolBoxWindow.BtnClick(form.stateMachineSettingsBtn, EventArgs.Empty), dlg =>
        {
            Find<TextBox>(dlg, "addCondTextBox").Text = "is_armed";
            Find<Button>(dlg, "addCondButton").PerformClick();
            Find<RadioButton>(dlg, "mefDisabledRadioButton").Checked = true;
            Find<RadioButton>(dlg, "etpdOutputRadioButton").Checked = true;
            Find<ComboBox>(dlg, "funcNumComboBox").SelectedIndex = 5;
            Find<Button>(dlg, "okBtn").PerformClick();
        });
        Assert.Equal(StateMachine.ETPDSetting.Output, smg._sm._etpdSetting);
        Assert.Equal(PASSFAIL.PASS, smg.Save());

        StateMachineGui back = TabPageMgr.CreateStateMachine(form.edit2TabControl, fn, false, false, StateMachine.StateMachineType.ETpuSM);
        Assert.Equal(new[] { "is_armed" }, back._sm._stateConditionals);
        Assert.Equal(Conditional.s_cond_a, back._sm.GetConditionalFromName("is_armed"));
        Assert.False(back._sm._globalMatchEnable);
        Assert.Equal(StateMachine.ETPDSetting.Output, back._sm._etpdSetting);
        Assert.Equal(5, back._sm._funcNumSetting);
    }

    [Fact]
    public void EveryCircuitWindowOfTheViewMenuOpensItsShippedLayoutWithoutABug()
    {
        MainForm form = Form();
        var items = new[]
        {
            form.appMenuView________MotorModel, form.appMenuView_____DcDcConverter, form.appMenuView__________Injector,
            form.appMenuView___________HBridge, form.appMenuView___LoadHighSideUnr, form.appMenuView___LoadHighSideReg,
            form.appMenuView____LoadLowSideUnr, form.appMenuView____LoadLowSideReg, form.appMenuView__________HsDriver,
            form.appMenuView__________LsDriver, form.appMenuView______CurrentSense,
        };
        foreach (ToolStripMenuItem item in items)
        {
            int before = TabPageMgr._tabPageInfoList.Count;
            Assert.False(RaisesBug(() => item.PerformClick()), item.Text);
            CircuitWin win = Assert.IsType<CircuitWin>(TabPageMgr._tabPageInfoList.Last());
            Assert.Equal(before + 1, TabPageMgr._tabPageInfoList.Count);

            // One value box per element of the layout, under the layout's title.
            XElement layout = XElement.Load(win.GetFileName().Read());
            Assert.Equal((string)layout.Attribute("title"), win._tabPage.Text);
            Assert.Equal(layout.Elements("element").Count(), win._tabPage.Controls.OfType<CircuitInfoBox>().Count());
        }
    }

    static readonly Type s_msgType = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
    static readonly MethodInfo s_sendMessage = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
        .GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                   new[] { typeof(IntPtr), s_msgType, typeof(IntPtr), typeof(IntPtr) }, null);

    /// <summary>
    /// The right button goes down and up on the control, as a user's right click reaches it.
    /// </summary>
    static void RightClick(Control c)
    {
        var at = (IntPtr)((2 << 16) | 2);
        s_sendMessage.Invoke(null, new object[] { c.Handle, Enum.ToObject(s_msgType, 0x204), (IntPtr)2, at });   // WM_RBUTTONDOWN
        s_sendMessage.Invoke(null, new object[] { c.Handle, Enum.ToObject(s_msgType, 0x205), IntPtr.Zero, at }); // WM_RBUTTONUP
        EditorHost.Pump(100);
    }

    [Fact]
    public void CircuitPopupOfABoxOffersItsValuesAndSetsTheChosenOne()
    {
        MainForm form = Form();
        // The targets of a single core MC33816 model, as Create New Project makes them.
        Gasket.AddBuildDefine(null);
        string script = FileName.BuildScriptsDir.Read() + "zzz_1Mc33816.MtDtBuild";
        Assert.Equal(PASSFAIL.PASS, Gasket.DoFile("", ref script, GasketFileType.GFT_MtdtBuild, GasketFileAction.GFA_Open, -1));

        form.appMenuView__________Injector.PerformClick();
        var win = (CircuitWin)TabPageMgr._tabPageInfoList.Last();
        CircuitInfoBox bias = win._tabPage.Controls.OfType<CircuitInfoBox>()
            .Single(b => b.Type == SETTING_ACCESS_DATA_TYPE.REG_MC33816_INJECTOR_HS_VBOOST_BIAS);
        // A right click on the box: only the two-bit bias's four values are offered, by name.
        RightClick(bias);
        Assert.True(form.CircuitWinPopupMenu.Visible);
        ToolStripMenuItem[] values =
        {
            form.value0ToolStripMenuItem, form.value1ToolStripMenuItem, form.value2ToolStripMenuItem, form.value3ToolStripMenuItem,
            form.value4ToolStripMenuItem, form.value15ToolStripMenuItem,
        };
        Assert.Equal(new[] { "Off", "Normal", "Strong", "Both" }, values.Take(4).Select(v => v.Text));
        Assert.All(values.Take(4), v => Assert.True(v.Available));
        Assert.All(values.Skip(4), v => Assert.False(v.Available));
        Assert.True(form.setToToolStripMenuItem.Available);

        // The item is clicked once the menu has closed, as it is when the user picks it.
        form.CircuitWinPopupMenu.Close();
        EditorHost.Pump(() => !form.CircuitWinPopupMenu.Visible);
        EditorHost.Pump(200);
        form.value2ToolStripMenuItem.PerformClick();
        Assert.Equal("Strong", bias.Text);
    }
}

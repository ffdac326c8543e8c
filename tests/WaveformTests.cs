// The waveform window, its options and the trace window's record lines, through the classes
// MainForm joins: the waveform window MainForm builds at start, WaveformWindow's time settings as
// the options dialog hands them over, the signal options' rules, and TraceData as TraceBuffer
// builds one from a record the simulator reports.
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using BrateRen;
using DevTool;
using Xunit;

public class WaveformTests
{
    // The waveform window of the running program (started as EditorHost starts it).
    static WaveformWindow Window()
    {
        EditorHost.Form();
        return MainForm.WaveformWindowHandle;
    }

    static U96 Us(double microSeconds)
    {
        var time = new U96();
        time.WriteMicroSeconds(microSeconds);
        return time;
    }

    // The window's view from 10 ms to 18 ms, with the cursors at 12 ms and 16 ms.
    static WaveformWindow WindowWithView()
    {
        WaveformWindow window = Window();
        window.SetView(new WaveformWindowView(Us(10000), Us(8000), Us(12000), Us(16000)));
        return window;
    }

    // What a mouse-wheel turn over one of the window's time labels does.
    static void Wheel(WaveformWindow window, bool isZoomIn, WaveformWindow.MOUSE_PROXIMITY label)
    {
        typeof(WaveformWindow).GetMethod("ZoomTimeInOut", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(window, new object[] { isZoomIn, label, false, true });
    }

    [Fact]
    public void ZoomingInAndOutAroundTheLeftCursorKeepsItsTimeATenthIntoTheView()
    {
        WaveformWindow window = WindowWithView();

        Wheel(window, true, WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME);
        WaveformWindowView zoomedIn = window.GetView();
        Wheel(window, false, WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME);
        WaveformWindowView zoomedOut = window.GetView();

        // A wheel step is a tenth of the width: 8 ms becomes 7.2 ms, then 7.92 ms.
        Assert.Equal(Us(7200), zoomedIn.TimeWidth);
        Assert.Equal(Us(7920), zoomedOut.TimeWidth);
        foreach (WaveformWindowView view in new[] { zoomedIn, zoomedOut })
        {
            Assert.Equal(Us(12000), view.LftCursorTime);
            Assert.Equal(view.TimeWidth / 10, view.LftCursorTime - view.LftSideTime);
        }
    }

    [Fact]
    public void ZoomingAroundTheRightCursorKeepsItNineTenthsAcross()
    {
        WaveformWindow window = WindowWithView();

        Wheel(window, true, WaveformWindow.MOUSE_PROXIMITY.TEXT_RIGHT_VERT_CURSOR_TIME);

        WaveformWindowView view = window.GetView();
        Assert.Equal(Us(16000), view.RhtCursorTime);
        Assert.Equal(view.TimeWidth - view.TimeWidth / 10, view.RhtCursorTime - view.LftSideTime);
    }

    [Fact]
    public void ZoomingOutAroundACursorNearTimeZeroStopsTheViewAtZero()
    {
        WaveformWindow window = Window();
        window.SetView(new WaveformWindowView(new U96(), Us(8000), Us(100), Us(6000)));

        Wheel(window, false, WaveformWindow.MOUSE_PROXIMITY.TEXT_LEFT_VERT_CURSOR_TIME);

        // A tenth of the new 8.8 ms width is more than the cursor's 100 us, so the view starts at
        // zero and the cursor keeps its time.
        WaveformWindowView view = window.GetView();
        Assert.Equal(new U96(), view.LftSideTime);
        Assert.Equal(Us(8800), view.TimeWidth);
        Assert.Equal(Us(100), view.LftCursorTime);
    }

    [Fact]
    public void SnappingLeftPastTheEndOfTheDataBringsTheCursorBackToTheCurrentTime()
    {
        WaveformWindow window = WindowWithView();
        Gasket.GetCurrentTime(out U96 current);

        // Both cursors lie after the current time: the left snap moves the selected (left) cursor
        // to the current time.
        MainForm.Form.activateLeftCursorToolStripMenuItem.PerformClick();
        MainForm.Form.snapToEarlierToolStripMenuItem.PerformClick();

        WaveformWindowView view = window.GetView();
        Assert.Equal(current, view.LftCursorTime);
        Assert.Equal(Us(16000), view.RhtCursorTime);
    }

    [Fact]
    public void SnappingRightAtTheEndOfTheDataHandsTheLeftCursorToTheRightOne()
    {
        WaveformWindow window = WindowWithView();

        // No edge lies after the current time, so the left cursor stays and the right cursor is
        // selected; the next left snap then moves the right cursor, not the left one.
        MainForm.Form.activateLeftCursorToolStripMenuItem.PerformClick();
        MainForm.Form.snapToLaterToolStripMenuItem.PerformClick();
        Assert.Equal(Us(12000), window.GetView().LftCursorTime);
        MainForm.Form.snapToEarlierToolStripMenuItem.PerformClick();

        Gasket.GetCurrentTime(out U96 current);
        WaveformWindowView view = window.GetView();
        Assert.Equal(current, view.LftCursorTime);
        Assert.Equal(Us(12000), view.RhtCursorTime);
    }

    // As the waveform options dialog hands its choices to WaveformWindow on OK.
    static string TimeShownWith(TimeUnits units, int leadingDigits, int trailingDigits, U96 time)
    {
        WaveformWindow.DisplayClocks = false;
        WaveformWindow.TimeUnitSelect = units;
        WaveformWindow.TimeLeadingDigits = leadingDigits;
        WaveformWindow.TimeTrailingDigits = trailingDigits;
        return WaveformWindow.MakeTimeString("Left", time);
    }

    [Fact]
    public void ATimeIsShownInTheUnitsAndDigitsTheOptionsSelect()
    {
        U96 time = Us(1234.5);

        Assert.Equal("Left1,234.500 us", TimeShownWith(TimeUnits.TimeUnitsUs, 1, 3, time));
        Assert.Equal("Left1,234,500.000 ns", TimeShownWith(TimeUnits.TimeUnitsNs, 1, 3, time));
        Assert.Equal("Left1,234,500,000 ps", TimeShownWith(TimeUnits.TimeUnitsPs, 1, 0, time));
        // Leading digits pad with zeros; digits past the trailing ones are cut, not rounded.
        Assert.Equal("Left001,234.4 us", TimeShownWith(TimeUnits.TimeUnitsUs, 6, 1, Us(1234.49)));
    }

    [Theory]
    [InlineData(GasketTargetType.GTT_SIM_ETPU, NODE_NUM.ETPU_FIRST_INPUT_PIN_NODE + 5, false, DlgGroup.eTpuInputPins)]
    [InlineData(GasketTargetType.GTT_SIM_ETPU, NODE_NUM.ETPU_TCRCLK_NODE, false, DlgGroup.eTpuInputPins)]
    [InlineData(GasketTargetType.GTT_SIM_ETPU, NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE + 5, false, DlgGroup.eTpuOutputPins)]
    [InlineData(GasketTargetType.GTT_SIM_ETPU, NODE_NUM.ETPU_THREADS_GROUP_C, false, DlgGroup.eTpuThreadActivity)]
    [InlineData(GasketTargetType.GTT_SIM_ETPU, NODE_NUM.ETPU_GARVEVAN_ERROR_NODE, false, DlgGroup.Garvevan)]
    [InlineData(GasketTargetType.GTT_SIM_ETPU, NODE_NUM.ETPU_FIRST_INPUT_PIN_NODE + 5, true, DlgGroup.VectorNodes)]
    [InlineData(GasketTargetType.GTT_MC33816, NODE_NUM.MC33816_START3_NODE, false, DlgGroup.Mc33816StartPins)]
    [InlineData(GasketTargetType.GTT_MC33816, NODE_NUM.MC33816_HS2_G_NODE, false, DlgGroup.Mc33816GateDrivers)]
    [InlineData(GasketTargetType.GTT_MC33816, NODE_NUM.MC33816_WAIT_ACTIVE_CH2_CORE0, false, DlgGroup.Mc33816Control)]
    [InlineData(GasketTargetType.GTT_GTM, NODE_NUM.GTM_TIM0_INPUT_PIN, false, DlgGroup.GtmTim)]
    [InlineData(GasketTargetType.GTT_GTM, NODE_NUM.GTM_MCS0_CH3_ACTIVE, false, DlgGroup.GtmMcsThreads)]
    public void TheSignalOptionsListADigitalSignalUnderItsGroup(GasketTargetType target, NODE_NUM node, bool isVectorOverride, DlgGroup group)
    {
        Assert.Equal(group, new Gasket.DigitalNodeDataHolder("sig", node, isVectorOverride, target).DlgGroup);
    }

    [Fact]
    public void TheSignalOptionsTakeAShownSignalsNameAndRangeFromTheWaveformWindow()
    {
        var pin = new WaveformWindowButton();
        pin.SetToDigital(0, NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE + 3, "PIN35", "Injector", 0xFF, false, true);
        var variable = new WaveformWindowButton();
        variable.SetToVariable(0, 7, "rpm", "rpm", new List<int>(), false, false, false, true, 0f, 6000f, true, true);
        var shown = new List<WaveformWindowButton> { pin, variable };
        uint mask = 0;
        bool snap = false, garvevan = false, grid = false, cursors = false;

        // A digital signal is found by its node number, a variable by its name whatever node
        // number it has now; anything not shown gives FAIL with no name and no range.
        Assert.Equal(PASSFAIL.PASS, WaveformSignalOptionsDlg.GetScopeInfo(shown, 0, (int)NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE + 3, "PIN35",
            WAVEFORM_TYPE.Digital, out string pinName, out _, out _, out _, ref mask, ref snap, ref garvevan, ref grid, ref cursors));
        Assert.Equal(PASSFAIL.PASS, WaveformSignalOptionsDlg.GetScopeInfo(shown, 0, 12, "rpm",
            WAVEFORM_TYPE.VariableNormal, out _, out bool isOverride, out float min, out float max, ref mask, ref snap, ref garvevan, ref grid, ref cursors));
        Assert.Equal(PASSFAIL.FAIL, WaveformSignalOptionsDlg.GetScopeInfo(shown, 1, (int)NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE + 3, "PIN35",
            WAVEFORM_TYPE.Digital, out string noName, out _, out float noMin, out float noMax, ref mask, ref snap, ref garvevan, ref grid, ref cursors));

        Assert.Equal("Injector", pinName);
        Assert.Equal((true, 0f, 6000f), (isOverride, min, max));
        Assert.Equal(("", -1f, -1f), (noName, noMin, noMax));
    }

    [Fact]
    public void ASignalsAliasShowsItsRawNameAndRemovingItFallsBackToTheVectorName()
    {
        Window();  // the tree's colours come from the running program's Lookup
        var node = new WaveformTreeNode(0, GasketTargetType.GTT_SIM_ETPU, (int)NODE_NUM.ETPU_FIRST_OUTPUT_PIN_NODE + 3, 0, WAVEFORM_TYPE.Digital,
            "PIN35", "Injector", "INJ1", null, null, -1f, -1f, 0xFFu, false, true, true, true);
        Assert.Equal("Injector [PIN35]", node.Text);
        Assert.True(node.IsAliased());

        node.RemoveAlias();

        Assert.Equal("INJ1 [PIN35]", node.Text);
        Assert.False(node.IsAliased());
        Assert.True(node.IsVectorOverrideUsed());
    }

    // TraceBuffer builds a TraceData from each record the simulator reports, from the same
    // arguments: index, type, target, channel, time words and four data words.
    static string Line(TraceType type, uint p1, uint p2, uint p3)
    {
        Window();
        uint timeLeast = 1500000000;  // 1.5 us in femtoseconds
        return new TraceData(42, (int)type, 0, 3, 0, 0, timeLeast, 0, p1, p2, p3).ToString();
    }

    [Fact]
    public void ATraceRecordBecomesItsTextLine()
    {
        Assert.Equal("0000042  1.500 us" + new string(' ', 14) + "TCR1: 0012AB", Line(TraceType.TRACE_TPU_TCR1_COUNTER_CHANGE, 0, 0x12AB, 0));
    }

    [Fact]
    public void APinRecordWhoseStateDidNotChangeSaysSo()
    {
        string toggled = Line(TraceType.TRACE_TPU_PIN_TOGGLE, 0, 1, (uint)PIN_TYPE_TRACE.PIN_TYPE_OUTPUT);
        string unchanged = Line(TraceType.TRACE_TPU_PIN_TOGGLE, 1, 1, (uint)PIN_TYPE_TRACE.PIN_TYPE_OUTPUT);

        Assert.EndsWith("Output Pin HIGH Channel 3", toggled);
        Assert.EndsWith("Output Pin HIGH Channel 3  NOTE: THE PIN STATE DID NOT CHANGE!", unchanged);
    }
}

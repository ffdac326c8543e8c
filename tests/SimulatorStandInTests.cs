// The IDE's two paths into the simulator library that every job rests on, taken through Gasket:
// its messages (every Error, Warning and Bug is shown by the screen-message handler the library
// calls back) and the MtDt build script that creates the project's targets.
using System.Collections.Generic;
using System.Windows.Forms.GasketWindowsForms;
using DevTool;
using Xunit;

public class SimulatorStandInTests
{
    [Fact]
    public void MessagesRaisedByTheIdeReachTheScreenMessageHandler()
    {
        var shown = new List<(string msg, string title, int type, int font)>();
        FuncPtrType_ScreenMessageHandler handler = (msg, title, type, font) =>
        {
            shown.Add((msg, title, type, font));
            return (int)GasketMsgRtn.GMR_RtnCancel;
        };
        var gasket = new Gasket();
        gasket.SetHandlers(handler, null, null);
        try
        {
            Gasket.Error("Unable to reset the targets prior to simulating!");
            Gasket.TitleMessage("Auto-Run Failed", "Unable to simulate project for Auto-Run", GasketMsgFont.GMT_FontFixedWidth100CharsPerLine);
        }
        finally
        {
            // Later tests get the library's own printing, not a dialog.
            gasket.SetHandlers(null, null, null);
        }

        Assert.Equal(new List<(string, string, int, int)>
        {
            ("Unable to reset the targets prior to simulating!", "Error", (int)GasketMsgMake.GMM_ERROR, (int)GasketMsgFont.GMT_FontDefault),
            ("Unable to simulate project for Auto-Run", "Auto-Run Failed", (int)GasketMsgMake.GMM_MESSAGE_AND_TITLE,
             (int)GasketMsgFont.GMT_FontFixedWidth100CharsPerLine),
        }, shown);
        System.GC.KeepAlive(handler);
    }

    [Fact]
    public void BuildScriptCreatesTheTargetsItDeclares()
    {
        // As Create New Project runs it: the device define first, then the script from BuildScripts.
        Gasket.AddBuildDefine(null);
        Gasket.AddBuildDefine("SIM_CHANNEL_2_CORE_0 1");
        string script = FileName.BuildScriptsDir.Read() + "zzz_1ETpuSim_1Mc33816.MtDtBuild";
        Assert.Equal(PASSFAIL.PASS, Gasket.DoFile("", ref script, GasketFileType.GFT_MtdtBuild, GasketFileAction.GFA_Open, -1));
        Gasket.AddBuildDefine(null);

        var targets = new List<(string, GasketTargetType)>();
        for (int i = 0; i < 100; i++)
        {
            string name = "";
            GasketTargetType type = GasketTargetType.GTT_INVALID;
            if (Gasket.GetTarget(i, ref name, ref type) != PASSFAIL.PASS)
                break;
            targets.Add((name, type));
        }
        Assert.Equal(new List<(string, GasketTargetType)>
        {
            ("eTPU_A", GasketTargetType.GTT_SIM_ETPU),
            ("Ch2_Core0", GasketTargetType.GTT_MC33816),
        }, targets);
        Assert.Equal(0, Gasket.GetActiveTarget());
    }
}

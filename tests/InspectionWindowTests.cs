// The rules the inspection windows rest on, taken through the windows as MainForm opens them on the
// simulator stand-in's targets: a register field's read-modify-write within its mask and limits, a
// memory edit of 1, 2 and 4 bytes, a user register window saved to its .WinDef and opened again,
// and a breakpoint chain's hit-count trigger.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.GasketWindowsForms;
using DevTool;
using Xunit;

public class InspectionWindowTests
{
    /// <summary>
    /// The main window the inspection windows hang on, started as EditorHost starts it.
    /// </summary>
    static MainForm Form()
    {
        return EditorHost.Form();
    }

    /// <summary>
    /// Runs the action with the messages the program raises (errors, warnings, bugs) collected
    /// instead of shown, and returns them.
    /// </summary>
    static List<string> Messages(Action action)
    {
        var shown = new List<string>();
        FuncPtrType_ScreenMessageHandler handler = (msg, title, type, font) =>
        {
            shown.Add(title + ": " + msg);
            return (int)GasketMsgRtn.GMR_RtnOk;
        };
        var gasket = new Gasket();
        gasket.SetHandlers(handler, null, null);
        try
        {
            action();
        }
        finally
        {
            gasket.SetHandlers(null, null, null);
        }
        GC.KeepAlive(handler);
        return shown;
    }

    /// <summary>
    /// Creates the targets of a build script the way Create New Project does.
    /// </summary>
    static void LoadTargets(string buildScript)
    {
        Gasket.AddBuildDefine(null);
        string script = FileName.BuildScriptsDir.Read() + buildScript;
        Assert.Equal(PASSFAIL.PASS, Gasket.DoFile("", ref script, GasketFileType.GFT_MtdtBuild, GasketFileAction.GFA_Open, -1));
    }

    static RegisterWindow NewestRegisterWindow() => TabPageMgr._tabPageInfoList.OfType<RegisterWindow>().Last();

    static FieldTextBox[] Fields(RegisterWindow window) =>
        window._tabPage.Controls.OfType<RegisterWindowTargetPanel>().SelectMany(p => p.GetFieldList()).ToArray();

    static FieldTextBox MemU32Field(RegisterWindow window, uint addr, int bitShift) =>
        Fields(window).Single(f => f.GetElementInfo.SettingType == SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_MEM_U32 &&
                                   f.GetElementInfo.GetAddr(out uint a) == PASSFAIL.PASS && a == addr &&
                                   f.GetElementInfo.BitShift == bitShift);

    static void WriteEtpuCtrlWord(uint addr, uint word)
    {
        var holder = new Gasket.RegAccessDataHolder((int)addr, FuncCode.eTpuCtrl, REG_ACCESS_BAND.RAB_Invalid);
        holder.SetAllValues(word);
        Assert.Equal(PASSFAIL.PASS, Gasket.SettingAccess(0, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_MEM_U32, REG_ACCESS_TYPE.REG_ACCESS_WRITE, ref holder));
    }

    static uint ReadEtpuCtrlWord(uint addr)
    {
        var holder = new Gasket.RegAccessDataHolder((int)addr, FuncCode.eTpuCtrl, REG_ACCESS_BAND.RAB_Invalid);
        Assert.Equal(PASSFAIL.PASS, Gasket.SettingAccess(0, SETTING_ACCESS_DATA_TYPE.REG_TOP_TARGET_MEM_U32, REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder));
        return holder.data_32;
    }

    [Fact]
    public void RegisterFieldWritesOnlyItsBitsAndStaysWithinItsTypeLimits()
    {
        MainForm form = Form();
        Assert.Empty(Messages(() =>
        {
            LoadTargets("zzz_1ETpuSim.MtDtBuild");
            form.HandleAppMenuViewClick2(form.appMenuView____________Config);
            RegisterWindow window = NewestRegisterWindow();

            // Module Config Register: one-bit fields of the word at eTPU control address 0.
            WriteEtpuCtrlWord(0, 0x0F00C000);
            Assert.Equal(PASSFAIL.PASS, MemU32Field(window, 0, 29).WriteValueToGasket(1));
            // 2 is beyond a U1's limit: only its low bit (0) lands, in bit 24 alone.
            Assert.Equal(PASSFAIL.PASS, MemU32Field(window, 0, 24).WriteValueToGasket(2));
            Assert.Equal(0x2E00C000u, ReadEtpuCtrlWord(0));

            // Entry Table Base, a U5 at address 20: stepping on from its maximum wraps to its
            // minimum, and the bits above the field keep their values.
            WriteEtpuCtrlWord(20, 0xABCDE01F);
            FieldTextBox entryBase = MemU32Field(window, 20, 0);
            uint val = 0x1F;
            Assert.Equal(PASSFAIL.PASS, entryBase.GetElementInfo.GetNextValue(ref val));
            Assert.Equal(0u, val);
            entryBase.WriteValueToGasket(val);
            Assert.Equal(0xABCDE000u, ReadEtpuCtrlWord(20));
            entryBase.AshRefresh(out _);
            Assert.Equal("00", entryBase.Text);
        }));
    }

    [Fact]
    public void MemoryEditsOfOneTwoAndFourBytesReadBackThroughGasket()
    {
        MainForm form = Form();
        Assert.Empty(Messages(() =>
        {
            LoadTargets("zzz_1ETpuSim.MtDtBuild");
            const int DATA_RAM = 1;
            MemoryWindow window = TabPageMgr.CreateDefaultMemWin(form.output2TabControl, 0, DATA_RAM).GetMemoryWindow();

            foreach (var (bytes, address, typed, expected) in new[] { (1u, 0x10u, "1A5", 0xA5u), (2u, 0x20u, "12345", 0x2345u), (4u, 0x30u, "DEADBEEF", 0xDEADBEEFu) })
            {
                window.SetBytesPerData(bytes);
                DataBox box = window.Controls.OfType<DataBox>().First(b => b.IsInUse() && b.GetAddress() == address);
                // What is typed is cut to the data size before it is written.
                window.PasteText(box, typed, false);

                uint read = 0;
                Assert.Equal(PASSFAIL.PASS, Gasket.ReadWriteMemory(0, DATA_RAM, address, (int)bytes, true, out bool isValid, ref read));
                Assert.True(isValid);
                Assert.Equal(expected, read);
                Assert.Equal(expected, bytes == 1 ? window.ReadU8(address, out _) : bytes == 2 ? window.ReadU16(address, out _) : window.ReadU32(address, out _));
            }
            // The neighbours of the 2-byte edit are untouched.
            Assert.Equal(0u, window.ReadU8(0x1F, out _));
            Assert.Equal(0u, window.ReadU8(0x22, out _));
        }));
    }

    [Fact]
    public void UserRegisterWindowIsSavedToItsWinDefAndOpensAgain()
    {
        MainForm form = Form();
        string file = FileName.DevToolUserWindowsDir.Read() + LookupTargetInfo.GetTargetTagStr(GasketTargetType.GTT_SIM_ETPU) + "MyWindow.WinDef";
        File.Delete(file);
        try
        {
            Assert.Empty(Messages(() =>
            {
                LoadTargets("zzz_1ETpuSim.MtDtBuild");
                form.HandleAppMenuViewClick2(form.appMenuView____________Config);
                RegisterWindow predefined = NewestRegisterWindow();

                // Window popup → Duplicate Window, with the name the dialog offers.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<RegisterWindowDlg>().FirstOrDefault();
                    if (dialog != null)
                    {
                        var ok = (Button)dialog.Controls.Find("okBtn", true).Single();
                        if (ok.Enabled) ok.PerformClick(); else dialog.Close();
                    }
                };
                timer.Start();
                try
                {
                    predefined.CreateNewFile(FromScratch.No_);
                }
                finally
                {
                    timer.Stop();
                }

                Assert.True(File.Exists(file), file);
                string[] lines = File.ReadAllLines(file);
                Assert.Contains("@@ASH@@MENU@@My Window", lines);
                Assert.Contains("@@ASH@@TARGETTYPE@@GTT_SIM_ETPU", lines);
                Assert.Contains("My Window", RegisterWindow.GetRegisterWindowNames(GasketTargetType.GTT_SIM_ETPU));

                // The copy was opened from the user windows directory with the same fields.
                RegisterWindow reopened = NewestRegisterWindow();
                Assert.NotSame(predefined, reopened);
                Assert.Equal(Fields(predefined).Select(f => f.GetElementInfo.ToString()), Fields(reopened).Select(f => f.GetElementInfo.ToString()));
            }));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void BreakpointChainTriggersOnlyWhenEveryRowReachesItsHitCount()
    {
        Assert.Empty(Messages(() =>
        {
            var list = new ListView();
            var master = new Breakpoint(ComplexBkpntType.CbcVariable, true, 2, 0);
            var conditional = new Breakpoint(ComplexBkpntType.CbcEvent, false, 1, 0);
            list.Items.Add(master);
            list.Items.Add(conditional);
            BkpntEnDisDone State() { master.UpdateImage(); return BkpntWindowImages.GetImageInfo(master.ImageIndex).EnabledDisabledHit; }

            master.DbgIncrementHitCount();
            master.DbgIncrementHitCount();
            // The master has its two hits, its conditional none yet.
            Assert.Equal(BkpntEnDisDone.Enabled, State());
            Assert.False(master.IsAllHit());

            conditional.DbgIncrementHitCount();
            Assert.True(master.IsAllHit());
            Assert.Equal(BkpntEnDisDone.Done, State());
            Assert.Equal("2/2", master.SubItems[2].Text);

            // Toggling off and on again re-arms the chain with its counts cleared.
            master.Toggle();
            Assert.Equal(BkpntEnDisDone.Disabled, State());
            master.Toggle();
            Assert.Equal(BkpntEnDisDone.Enabled, State());
            Assert.Equal("0/2", master.SubItems[2].Text);
            Assert.Equal(0, conditional._currentHitCount);
        }));
    }
}

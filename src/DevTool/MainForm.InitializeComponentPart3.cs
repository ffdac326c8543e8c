/*
 * Configures View, Options, Help and waveform popup menu items; most View items share one click
 * handler, with memory-space items told apart by Tag.
 */
namespace DevTool
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        private void InitializeComponentPart3()
        {
            appMenuView____________Config.Name = "appMenuView____________Config";
            appMenuView____________Config.Size = new System.Drawing.Size(263, 22);
            appMenuView____________Config.Text = "Configuration";
            appMenuView____________Config.ToolTipText = ("View the Configuration window");
            appMenuView____________Config.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_________Registers
            // 
            appMenuView_________Registers.Name = "appMenuView_________Registers";
            appMenuView_________Registers.Size = new System.Drawing.Size(263, 22);
            appMenuView_________Registers.Text = "Registers (AU)";
            appMenuView_________Registers.ToolTipText = ("View the Registers window");
            appMenuView_________Registers.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____________Memory
            // 
            appMenuView____________Memory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.fc0ToolStripMenuItem,
                        this.fc1ToolStripMenuItem,
                        this.fc2ToolStripMenuItem,
                        this.fc3ToolStripMenuItem,
                        this.fc4ToolStripMenuItem,
                        this.fc5ToolStripMenuItem,
                        this.fc6ToolStripMenuItem,
                        this.fc7ToolStripMenuItem});
            appMenuView____________Memory.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            appMenuView____________Memory.Name = "appMenuView____________Memory";
            appMenuView____________Memory.Size = new System.Drawing.Size(263, 22);
            appMenuView____________Memory.Text = "Memory";

            fc0ToolStripMenuItem.Name = "fc0ToolStripMenuItem";
            fc0ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc0ToolStripMenuItem.Tag = "0";
            fc0ToolStripMenuItem.Text = "fc0";
            fc0ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc1ToolStripMenuItem
            // 
            fc1ToolStripMenuItem.Name = "fc1ToolStripMenuItem";
            fc1ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc1ToolStripMenuItem.Tag = "1";
            fc1ToolStripMenuItem.Text = "fc1";
            fc1ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc2ToolStripMenuItem
            // 
            fc2ToolStripMenuItem.Name = "fc2ToolStripMenuItem";
            fc2ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc2ToolStripMenuItem.Tag = "2";
            fc2ToolStripMenuItem.Text = "fc2";
            fc2ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc3ToolStripMenuItem
            // 
            fc3ToolStripMenuItem.Name = "fc3ToolStripMenuItem";
            fc3ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc3ToolStripMenuItem.Tag = "3";
            fc3ToolStripMenuItem.Text = "fc3";
            fc3ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc4ToolStripMenuItem
            // 
            fc4ToolStripMenuItem.Name = "fc4ToolStripMenuItem";
            fc4ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc4ToolStripMenuItem.Tag = "4";
            fc4ToolStripMenuItem.Text = "fc4";
            fc4ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc5ToolStripMenuItem
            // 
            fc5ToolStripMenuItem.Name = "fc5ToolStripMenuItem";
            fc5ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc5ToolStripMenuItem.Tag = "5";
            fc5ToolStripMenuItem.Text = "fc5";
            fc5ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc6ToolStripMenuItem
            // 
            fc6ToolStripMenuItem.Name = "fc6ToolStripMenuItem";
            fc6ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc6ToolStripMenuItem.Tag = "6";
            fc6ToolStripMenuItem.Text = "fc6";
            fc6ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // fc7ToolStripMenuItem
            // 
            fc7ToolStripMenuItem.Name = "fc7ToolStripMenuItem";
            fc7ToolStripMenuItem.Size = new System.Drawing.Size(90, 22);
            fc7ToolStripMenuItem.Tag = "7";
            fc7ToolStripMenuItem.Text = "fc7";
            fc7ToolStripMenuItem.Click += new System.EventHandler(this.HandleAppMenuViewClick);
            // 
            // appMenuView____LocalVariables
            // 
            appMenuView____LocalVariables.Name = "appMenuView____LocalVariables";
            appMenuView____LocalVariables.Size = new System.Drawing.Size(263, 22);
            appMenuView____LocalVariables.Text = "Variables, Local";
            appMenuView____LocalVariables.ToolTipText = "View the Local Variables window for the currently active target";
            appMenuView____LocalVariables.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___ScriptVariables
            // 
            appMenuView___ScriptVariables.Name = "appMenuView___ScriptVariables";
            appMenuView___ScriptVariables.Size = new System.Drawing.Size(263, 22);
            appMenuView___ScriptVariables.Text = "Variables, Script";
            appMenuView___ScriptVariables.ToolTipText = "View the Script Variables window for the currently active target";
            appMenuView___ScriptVariables.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView______ChannelFrame
            // 
            appMenuView______ChannelFrame.Name = "appMenuView______ChannelFrame";
            appMenuView______ChannelFrame.Size = new System.Drawing.Size(263, 22);
            appMenuView______ChannelFrame.Text = "Channel Frame";
            appMenuView______ChannelFrame.ToolTipText = ("View the Channel Frame window for the currently active target");
            appMenuView______ChannelFrame.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_____________Watch
            // 
            appMenuView_____________Watch.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ScopeFindSignal));
            appMenuView_____________Watch.Name = "appMenuView_____________Watch";
            appMenuView_____________Watch.Size = new System.Drawing.Size(263, 22);
            appMenuView_____________Watch.Text = "Watch";
            appMenuView_____________Watch.ToolTipText = "View the Watch window";
            appMenuView_____________Watch.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_________CallStack
            // 
            appMenuView_________CallStack.Name = "appMenuView_________CallStack";
            appMenuView_________CallStack.Size = new System.Drawing.Size(263, 22);
            appMenuView_________CallStack.Text = "Call Stack";
            appMenuView_________CallStack.ToolTipText = "View the function call stack";
            appMenuView_________CallStack.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_______Breakpoints
            // 
            appMenuView_______Breakpoints.Name = "appMenuView_______Breakpoints";
            appMenuView_______Breakpoints.Size = new System.Drawing.Size(263, 22);
            appMenuView_______Breakpoints.Text = "Breakpoints";
            appMenuView_______Breakpoints.ToolTipText = "View the Breakpoints window";
            appMenuView_______Breakpoints.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_____________Trace
            // 
            appMenuView_____________Trace.Name = "appMenuView_____________Trace";
            appMenuView_____________Trace.Size = new System.Drawing.Size(263, 22);
            appMenuView_____________Trace.Text = "Trace";
            appMenuView_____________Trace.ToolTipText = "View the Trace window";
            appMenuView_____________Trace.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____________Timers
            // 
            appMenuView____________Timers.Name = "appMenuView____________Timers";
            appMenuView____________Timers.Size = new System.Drawing.Size(263, 22);
            appMenuView____________Timers.Text = "Timers";
            appMenuView____________Timers.ToolTipText = "View the Timers window";
            appMenuView____________Timers.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuSeparatorUserDefinedWindows
            // 
            appMenuSeparatorUserDefinedWindows.Name = "appMenuSeparatorUserDefinedWindows";
            appMenuSeparatorUserDefinedWindows.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView_UserDefinedWindow
            // 
            appMenuView_UserDefinedWindow.Name = "appMenuView_UserDefinedWindow";
            appMenuView_UserDefinedWindow.Size = new System.Drawing.Size(263, 22);
            appMenuView_UserDefinedWindow.Text = "user_defined_windows";
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView___HostIFRegisters
            // 
            appMenuView___HostIFRegisters.Name = "appMenuView___HostIFRegisters";
            appMenuView___HostIFRegisters.Size = new System.Drawing.Size(263, 22);
            appMenuView___HostIFRegisters.Text = "Host I/F Registers";
            appMenuView___HostIFRegisters.ToolTipText = "View the Host Interface Registers window";
            appMenuView___HostIFRegisters.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_________Scheduler
            // 
            appMenuView_________Scheduler.Name = "appMenuView_________Scheduler";
            appMenuView_________Scheduler.Size = new System.Drawing.Size(263, 22);
            appMenuView_________Scheduler.Text = "Scheduler";
            appMenuView_________Scheduler.ToolTipText = "View the Scheduler window";
            appMenuView_________Scheduler.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___ChannelHardware
            // 
            appMenuView___ChannelHardware.Name = "appMenuView___ChannelHardware";
            appMenuView___ChannelHardware.Size = new System.Drawing.Size(263, 22);
            appMenuView___ChannelHardware.Text = "Channel Hardware";
            appMenuView___ChannelHardware.ToolTipText = "View the Channel Hardware window";
            appMenuView___ChannelHardware.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____GlobalCounters
            // 
            appMenuView____GlobalCounters.Name = "appMenuView____GlobalCounters";
            appMenuView____GlobalCounters.Size = new System.Drawing.Size(263, 22);
            appMenuView____GlobalCounters.Text = "Global Counters";
            appMenuView____GlobalCounters.ToolTipText = "View the Global Counters window";
            appMenuView____GlobalCounters.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuViewPerformanceMonitor
            // 
            appMenuViewPerformanceMonitor.Name = "appMenuViewPerformanceMonitor";
            appMenuViewPerformanceMonitor.Size = new System.Drawing.Size(263, 22);
            appMenuViewPerformanceMonitor.Text = "Performance Monitor";
            appMenuViewPerformanceMonitor.ToolTipText = "View the Performance Monitor Registers window";
            appMenuViewPerformanceMonitor.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView________MotorModel
            // 
            appMenuView________MotorModel.Name = "appMenuView________MotorModel";
            appMenuView________MotorModel.Size = new System.Drawing.Size(263, 22);
            appMenuView________MotorModel.Tag = "";
            appMenuView________MotorModel.Text = "Motor Model";
            appMenuView________MotorModel.ToolTipText = "View the Motor Model window";
            appMenuView________MotorModel.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuSeparatorViewETpu
            // 
            appMenuSeparatorViewETpu.Name = "appMenuSeparatorViewETpu";
            appMenuSeparatorViewETpu.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView_______GtmTopLevel
            // 
            appMenuView_______GtmTopLevel.Name = "appMenuView_______GtmTopLevel";
            appMenuView_______GtmTopLevel.Size = new System.Drawing.Size(263, 22);
            appMenuView_______GtmTopLevel.Text = "GTM Top Level";
            appMenuView_______GtmTopLevel.ToolTipText = ("View GTM's Top Level Configuration Registers");
            appMenuView_______GtmTopLevel.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___________McsCtrl
            // 
            appMenuView___________McsCtrl.Name = "appMenuView___________McsCtrl";
            appMenuView___________McsCtrl.Size = new System.Drawing.Size(263, 22);
            appMenuView___________McsCtrl.Text = "MCS Config";
            appMenuView___________McsCtrl.ToolTipText = "View the Multi Channel Sequencer (MCS) Control Registers window";
            appMenuView___________McsCtrl.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___________GtmAtom
            // 
            appMenuView___________GtmAtom.Name = "appMenuView___________GtmAtom";
            appMenuView___________GtmAtom.Size = new System.Drawing.Size(263, 22);
            appMenuView___________GtmAtom.Text = "Atom";
            appMenuView___________GtmAtom.ToolTipText = "View the ARU-connected Timer Output Module (ATOM) Registers window";
            appMenuView___________GtmAtom.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____________GtmTom
            // 
            appMenuView____________GtmTom.Name = "appMenuView____________GtmTom";
            appMenuView____________GtmTom.Size = new System.Drawing.Size(263, 22);
            appMenuView____________GtmTom.Text = "Tom";
            appMenuView____________GtmTom.ToolTipText = "View the Timer Output Module (TOM) Registers window";
            appMenuView____________GtmTom.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuSeparatorViewGtm
            // 
            appMenuSeparatorViewGtm.Name = "appMenuSeparatorViewGtm";
            appMenuSeparatorViewGtm.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView_____DcDcConverter
            // 
            appMenuView_____DcDcConverter.Name = "appMenuView_____DcDcConverter";
            appMenuView_____DcDcConverter.Size = new System.Drawing.Size(263, 22);
            appMenuView_____DcDcConverter.Tag = "";
            appMenuView_____DcDcConverter.Text = "DC DC Converter";
            appMenuView_____DcDcConverter.ToolTipText = ("View the DC to DC Converter circuit window");
            appMenuView_____DcDcConverter.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView__________Injector
            // 
            appMenuView__________Injector.Name = "appMenuView__________Injector";
            appMenuView__________Injector.Size = new System.Drawing.Size(263, 22);
            appMenuView__________Injector.Tag = "";
            appMenuView__________Injector.Text = "Injector";
            appMenuView__________Injector.ToolTipText = ("View the Injector circuit window");
            appMenuView__________Injector.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___________HBridge
            // 
            appMenuView___________HBridge.Name = "appMenuView___________HBridge";
            appMenuView___________HBridge.Size = new System.Drawing.Size(263, 22);
            appMenuView___________HBridge.Tag = "";
            appMenuView___________HBridge.Text = "H-Bridge";
            appMenuView___________HBridge.ToolTipText = ("View the H-Bridge circuit window");
            appMenuView___________HBridge.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___LoadMenu
            // 
            appMenuView___LoadMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuView___LoadHighSideUnr,
                        this.appMenuView___LoadHighSideReg,
                        this.appMenuView____LoadLowSideUnr,
                        this.appMenuView____LoadLowSideReg});
            appMenuView___LoadMenu.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            appMenuView___LoadMenu.Name = "appMenuView___LoadMenu";
            appMenuView___LoadMenu.Size = new System.Drawing.Size(263, 22);
            appMenuView___LoadMenu.Text = "Load";

            // 
            // appMenuView___LoadHighSideUnr
            // 
            appMenuView___LoadHighSideUnr.Name = "appMenuView___LoadHighSideUnr";
            appMenuView___LoadHighSideUnr.Size = new System.Drawing.Size(181, 22);
            appMenuView___LoadHighSideUnr.Tag = "";
            appMenuView___LoadHighSideUnr.Text = "High Side";
            appMenuView___LoadHighSideUnr.ToolTipText = ("View the un-regulated high-side load circuit window.");
            appMenuView___LoadHighSideUnr.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView___LoadHighSideReg
            // 
            appMenuView___LoadHighSideReg.Name = "appMenuView___LoadHighSideReg";
            appMenuView___LoadHighSideReg.Size = new System.Drawing.Size(181, 22);
            appMenuView___LoadHighSideReg.Tag = "";
            appMenuView___LoadHighSideReg.Text = "Regulated High Side";
            appMenuView___LoadHighSideReg.ToolTipText = ("View the regulated high-side load circuit window. Its current is regulated using " +
                    "a current-sense resistor.");
            appMenuView___LoadHighSideReg.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____LoadLowSideUnr
            // 
            appMenuView____LoadLowSideUnr.Name = "appMenuView____LoadLowSideUnr";
            appMenuView____LoadLowSideUnr.Size = new System.Drawing.Size(181, 22);
            appMenuView____LoadLowSideUnr.Tag = "";
            appMenuView____LoadLowSideUnr.Text = "Low Side";
            appMenuView____LoadLowSideUnr.ToolTipText = ("View the un-regulated low-side load circuit window.");
            appMenuView____LoadLowSideUnr.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____LoadLowSideReg
            // 
            appMenuView____LoadLowSideReg.Name = "appMenuView____LoadLowSideReg";
            appMenuView____LoadLowSideReg.Size = new System.Drawing.Size(181, 22);
            appMenuView____LoadLowSideReg.Tag = "";
            appMenuView____LoadLowSideReg.Text = "Regulated Low Side";
            appMenuView____LoadLowSideReg.ToolTipText = ("View the regulated low-side load circuit window. Its current is regulated using " +
                    "a current-sense resistor.");
            appMenuView____LoadLowSideReg.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuSeparatorViewMc33816Loads
            // 
            appMenuSeparatorViewMc33816Loads.Name = "appMenuSeparatorViewMc33816Loads";
            appMenuSeparatorViewMc33816Loads.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView_____WaitTableRows
            // 
            appMenuView_____WaitTableRows.Name = "appMenuView_____WaitTableRows";
            appMenuView_____WaitTableRows.Size = new System.Drawing.Size(263, 22);
            appMenuView_____WaitTableRows.Text = "Wait Table Rows";
            appMenuView_____WaitTableRows.ToolTipText = ("View the Wait Table Rows window");
            appMenuView_____WaitTableRows.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView__________HsDriver
            // 
            appMenuView__________HsDriver.Name = "appMenuView__________HsDriver";
            appMenuView__________HsDriver.Size = new System.Drawing.Size(263, 22);
            appMenuView__________HsDriver.Tag = "";
            appMenuView__________HsDriver.Text = "High Side Driver";
            appMenuView__________HsDriver.ToolTipText = "View a High Side Driver circuit window";
            appMenuView__________HsDriver.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView__________LsDriver
            // 
            appMenuView__________LsDriver.Name = "appMenuView__________LsDriver";
            appMenuView__________LsDriver.Size = new System.Drawing.Size(263, 22);
            appMenuView__________LsDriver.Tag = "";
            appMenuView__________LsDriver.Text = "Low Side Driver";
            appMenuView__________LsDriver.ToolTipText = "View a Low Side Driver circuit window";
            appMenuView__________LsDriver.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView______CurrentSense
            // 
            appMenuView______CurrentSense.Name = "appMenuView______CurrentSense";
            appMenuView______CurrentSense.Size = new System.Drawing.Size(263, 22);
            appMenuView______CurrentSense.Tag = "";
            appMenuView______CurrentSense.Text = "Current Sense";
            appMenuView______CurrentSense.ToolTipText = "View a Current Sense Block circuit window";

            appMenuView______CurrentSense.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____________Busses
            // 
            appMenuView____________Busses.Name = "appMenuView____________Busses";
            appMenuView____________Busses.Size = new System.Drawing.Size(263, 22);
            appMenuView____________Busses.Text = "Buses";
            appMenuView____________Busses.ToolTipText = "View the A-Bus Source, B-Bus Source, and and Destination Bus window";
            appMenuView____________Busses.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____________IoPins
            // 
            appMenuView____________IoPins.Name = "appMenuView____________IoPins";
            appMenuView____________IoPins.Size = new System.Drawing.Size(263, 22);
            appMenuView____________IoPins.Text = "Flag Pins";
            appMenuView____________IoPins.ToolTipText = "View the Flag pins window";
            appMenuView____________IoPins.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView______________Dacs
            // 
            appMenuView______________Dacs.Name = "appMenuView______________Dacs";
            appMenuView______________Dacs.Size = new System.Drawing.Size(263, 22);
            appMenuView______________Dacs.Text = "Digital to Analog Converters (DACs)";
            appMenuView______________Dacs.ToolTipText = "View the Digital to Analog Converter (DAC) window";
            appMenuView______________Dacs.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuSeparatorViewMc33816
            // 
            appMenuSeparatorViewMc33816.Name = "appMenuSeparatorViewMc33816";
            appMenuSeparatorViewMc33816.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView___________Threads
            // 
            appMenuView___________Threads.Name = "appMenuView___________Threads";
            appMenuView___________Threads.Size = new System.Drawing.Size(263, 22);
            appMenuView___________Threads.Text = "Threads";
            appMenuView___________Threads.ToolTipText = "View the Threads window";
            appMenuView___________Threads.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_____LogicAnalyzer
            // 
            appMenuView_____LogicAnalyzer.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.Waveform));
            appMenuView_____LogicAnalyzer.Name = "appMenuView_____LogicAnalyzer";
            appMenuView_____LogicAnalyzer.Size = new System.Drawing.Size(263, 22);
            appMenuView_____LogicAnalyzer.Text = "Waveforms";
            appMenuView_____LogicAnalyzer.ToolTipText = "View the Waveforms window";
            appMenuView_____LogicAnalyzer.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView_____ComplexBkpnts
            // 
            appMenuView_____ComplexBkpnts.Name = "appMenuView_____ComplexBkpnts";
            appMenuView_____ComplexBkpnts.Size = new System.Drawing.Size(263, 22);
            appMenuView_____ComplexBkpnts.Text = "Complex Breakpoints";
            appMenuView_____ComplexBkpnts.ToolTipText = "View the Complex Breakpoints window";
            appMenuView_____ComplexBkpnts.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new System.Drawing.Size(260, 6);
            // 
            // appMenuView___________Project
            // 
            appMenuView___________Project.Name = "appMenuView___________Project";
            appMenuView___________Project.Size = new System.Drawing.Size(263, 22);
            appMenuView___________Project.Text = "Project";
            appMenuView___________Project.ToolTipText = "View the Project window";
            appMenuView___________Project.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView__________Settings
            // 
            appMenuView__________Settings.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageIdeOptions));
            appMenuView__________Settings.Name = "appMenuView__________Settings";
            appMenuView__________Settings.Size = new System.Drawing.Size(263, 22);
            appMenuView__________Settings.Text = "Settings";
            appMenuView__________Settings.ToolTipText = "View the Settings window";
            appMenuView__________Settings.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView__StateMachToolbox
            // 
            appMenuView__StateMachToolbox.Name = "appMenuView__StateMachToolbox";
            appMenuView__StateMachToolbox.Size = new System.Drawing.Size(263, 22);
            appMenuView__StateMachToolbox.Text = "State Machine Toolbox";
            appMenuView__StateMachToolbox.ToolTipText = "View the State Machine's Toolbox window";
            appMenuView__StateMachToolbox.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // appMenuView____________Output
            // 
            appMenuView____________Output.Name = "appMenuView____________Output";
            appMenuView____________Output.Size = new System.Drawing.Size(263, 22);
            appMenuView____________Output.Text = "Build Output";
            appMenuView____________Output.ToolTipText = "View the Build Output window";
            appMenuView____________Output.Click += (new System.EventHandler(this.HandleAppMenuViewClick));
            // 
            // toolStripSeparator19
            // 
            toolStripSeparator19.Name = "toolStripSeparator19";
            toolStripSeparator19.Size = new System.Drawing.Size(260, 6);
            // 
            // helpViewMenuItem
            // 
            helpViewMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.Help));
            helpViewMenuItem.Name = "helpViewMenuItem";
            helpViewMenuItem.Size = new System.Drawing.Size(263, 22);
            helpViewMenuItem.Text = "Help";
            helpViewMenuItem.ToolTipText = "Get Help on the 'View' Menu";
            helpViewMenuItem.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuOptions
            // 
            appMenuOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuOptionsWorkshop,
                        this.appMenuOptionsMessages,
                        this.appMenuOptionsTrace,
                        this.appMenuOptionsSourceCodeSearch,
                        this.logicAnalyzerToolStripSeparator,
                        this.appMenuOptionsLogicAnalyzerOptions,
                        this.appMenuOptionsLogicAnalyzerCmds,
                        this.toolStripSeparator20,
                        this.appMenuOptionsMemTool,
                        this.appMenuOptionsMemory,
                        this.appMenuOptionsMemSeparator,
                        this.appMenuOptionsToggleMixedAsm,
                        this.appMenuOptionsTimerSeparator,
                        this.appMenuOptionsTimer,
                        this.toolStripSeparator21,
                        this.helpOptionsMenuItem});
            appMenuOptions.Name = "appMenuOptions";
            appMenuOptions.Size = new System.Drawing.Size(61, 20);
            appMenuOptions.Text = "&Options";
            appMenuOptions.ToolTipText = "Waveform Options, ...";
            appMenuOptions.DropDownOpening += new System.EventHandler(this.HandleAppMenuOpening);
            // 
            // appMenuOptionsWorkshop
            // 
            appMenuOptionsWorkshop.Name = "appMenuOptionsWorkshop";
            appMenuOptionsWorkshop.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsWorkshop.Text = "Workshop ...";
            appMenuOptionsWorkshop.ToolTipText = "Open the Workshop Options dialog box";
            appMenuOptionsWorkshop.Click += new System.EventHandler(this.HandleOpenWorkshopOptionsClick);
            // 
            // appMenuOptionsMessages
            // 
            appMenuOptionsMessages.Name = "appMenuOptionsMessages";
            appMenuOptionsMessages.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D7 | System.Windows.Forms.Keys.Control)));
            appMenuOptionsMessages.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsMessages.Text = "Messages ...";
            appMenuOptionsMessages.ToolTipText = "Open the Messages Options dialog box";
            appMenuOptionsMessages.Click += new System.EventHandler(this.HandleMessagesOptionsClick);
            // 
            // appMenuOptionsTrace
            // 
            appMenuOptionsTrace.Name = "appMenuOptionsTrace";
            appMenuOptionsTrace.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsTrace.Text = "Trace  ...";
            appMenuOptionsTrace.ToolTipText = "Open the Trace Options dialog box";
            appMenuOptionsTrace.Click += new System.EventHandler(this.HandleOpenTraceOptionsClick);
            // 
            // appMenuOptionsSourceCodeSearch
            // 
            appMenuOptionsSourceCodeSearch.Name = "appMenuOptionsSourceCodeSearch";
            appMenuOptionsSourceCodeSearch.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsSourceCodeSearch.Text = "Source Code Search ...";
            appMenuOptionsSourceCodeSearch.ToolTipText = "Open the Source Code Search Options dialog box";
            appMenuOptionsSourceCodeSearch.Click += new System.EventHandler(this.HandleOpenSourceCodeSearchDlgClick);
            // 
            // logicAnalyzerToolStripSeparator
            // 
            logicAnalyzerToolStripSeparator.Name = "logicAnalyzerToolStripSeparator";
            logicAnalyzerToolStripSeparator.Size = new System.Drawing.Size(242, 6);
            // 
            // appMenuOptionsLogicAnalyzerOptions
            // 
            appMenuOptionsLogicAnalyzerOptions.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.Waveform));
            appMenuOptionsLogicAnalyzerOptions.Name = "appMenuOptionsLogicAnalyzerOptions";
            appMenuOptionsLogicAnalyzerOptions.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsLogicAnalyzerOptions.Text = "Waveforms ...";
            appMenuOptionsLogicAnalyzerOptions.ToolTipText = ("Open the 'Waveforms Window Options' Dialog Box");
            appMenuOptionsLogicAnalyzerOptions.Click += (new System.EventHandler(this.HandleOpenWaveformOptionsClick));
            // 
            // appMenuOptionsLogicAnalyzerCmds
            // 
            appMenuOptionsLogicAnalyzerCmds.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.zoomTimeInToolStripMenuItem,
                        this.zoomTimeOutToolStripMenuItem,
                        this.zoomTimeCursorsToolStripMenuItem,
                        this.autoMinMaxViewToolStripMenuItem,
                        this.autoMinMaxCursorsToolStripMenuItem,
                        this.autoMinMaxBufferToolStripMenuItem,
                        this.toolStripSeparator41,
                        this.snapToEarlierToolStripMenuItem,
                        this.snapToLaterToolStripMenuItem,
                        this.activateLeftCursorToolStripMenuItem,
                        this.activateRightCursorToolStripMenuItem,
                        this.toolStripSeparator42,
                        this.selectAboveToolStripMenuItem,
                        this.selectBelowWaveformToolStripMenuItem,
                        this.moveWaveformUpToolStripMenuItem1,
                        this.moveWaveformDownToolStripMenuItem1});
            appMenuOptionsLogicAnalyzerCmds.Name = "appMenuOptionsLogicAnalyzerCmds";
            appMenuOptionsLogicAnalyzerCmds.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsLogicAnalyzerCmds.Text = "Waveforms";
            // 
            // zoomTimeInToolStripMenuItem
            // 
            zoomTimeInToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ZoomTimeIn));
            zoomTimeInToolStripMenuItem.Name = "zoomTimeInToolStripMenuItem";
            zoomTimeInToolStripMenuItem.ShowShortcutKeys = false;
            zoomTimeInToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            zoomTimeInToolStripMenuItem.Text = "Zoom In";
            zoomTimeInToolStripMenuItem.ToolTipText = "Zoom_time_in";
            // 
            // zoomTimeOutToolStripMenuItem
            // 
            zoomTimeOutToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ZoomTimeOut));
            zoomTimeOutToolStripMenuItem.Name = "zoomTimeOutToolStripMenuItem";
            zoomTimeOutToolStripMenuItem.ShowShortcutKeys = false;
            zoomTimeOutToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            zoomTimeOutToolStripMenuItem.Text = "Zoom Out";
            zoomTimeOutToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            zoomTimeOutToolStripMenuItem.ToolTipText = "Zoom_time_out";
            // 
            // zoomTimeCursorsToolStripMenuItem
            // 
            zoomTimeCursorsToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ZoomTimeCursors));
            zoomTimeCursorsToolStripMenuItem.Name = "zoomTimeCursorsToolStripMenuItem";
            zoomTimeCursorsToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            zoomTimeCursorsToolStripMenuItem.Text = "Zoom Cursors";
            zoomTimeCursorsToolStripMenuItem.ToolTipText = "Zoom_time_cursors";
            // 
            // autoMinMaxViewToolStripMenuItem
            // 
            autoMinMaxViewToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ScopeZoomBack));
            autoMinMaxViewToolStripMenuItem.Name = "autoMinMaxViewToolStripMenuItem";
            autoMinMaxViewToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            autoMinMaxViewToolStripMenuItem.Text = "Auto-Range View";
            autoMinMaxViewToolStripMenuItem.ToolTipText = "Auto_min_max_view";
            // 
            // autoMinMaxCursorsToolStripMenuItem
            // 
            autoMinMaxCursorsToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ZoomMinMaxCursors));
            autoMinMaxCursorsToolStripMenuItem.Name = "autoMinMaxCursorsToolStripMenuItem";
            autoMinMaxCursorsToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            autoMinMaxCursorsToolStripMenuItem.Text = "Auto-Range Cursors";
            autoMinMaxCursorsToolStripMenuItem.ToolTipText = "Auto_min_max_cursors";
            // 
            // autoMinMaxBufferToolStripMenuItem
            // 
            autoMinMaxBufferToolStripMenuItem.Name = "autoMinMaxBufferToolStripMenuItem";
            autoMinMaxBufferToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            autoMinMaxBufferToolStripMenuItem.Text = "Auto-Range Buffer";
            autoMinMaxBufferToolStripMenuItem.ToolTipText = "Auto_min_max_buffer";
            // 
            // toolStripSeparator41
            // 
            toolStripSeparator41.Name = "toolStripSeparator41";
            toolStripSeparator41.Size = new System.Drawing.Size(258, 6);
            // 
            // snapToEarlierToolStripMenuItem
            // 
            snapToEarlierToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ScopeSnapLeft));
            snapToEarlierToolStripMenuItem.Name = "snapToEarlierToolStripMenuItem";
            snapToEarlierToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            snapToEarlierToolStripMenuItem.Text = "Snap to Earlier Transition        Left";
            snapToEarlierToolStripMenuItem.ToolTipText = ("Snap the active vertical cursor to an earlier transition");
            // 
            // snapToLaterToolStripMenuItem
            // 
            snapToLaterToolStripMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ScopeSnapRight));
            snapToLaterToolStripMenuItem.Name = "snapToLaterToolStripMenuItem";
            snapToLaterToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            snapToLaterToolStripMenuItem.Text = "Snap to Later Transition        Right";
            snapToLaterToolStripMenuItem.ToolTipText = ("Snap the active vertical cursor to a later transition");
            // 
            // activateLeftCursorToolStripMenuItem
            // 
            activateLeftCursorToolStripMenuItem.Name = "activateLeftCursorToolStripMenuItem";
            activateLeftCursorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Left | System.Windows.Forms.Keys.Control)));
            activateLeftCursorToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            activateLeftCursorToolStripMenuItem.Text = "Activate Left Cursor";
            activateLeftCursorToolStripMenuItem.ToolTipText = ("Change the left vertical cursor to be active");
            // 
            // activateRightCursorToolStripMenuItem
            // 
            activateRightCursorToolStripMenuItem.Name = "activateRightCursorToolStripMenuItem";
            activateRightCursorToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Right | System.Windows.Forms.Keys.Control)));
            activateRightCursorToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            activateRightCursorToolStripMenuItem.Text = "Activate Right Cursor";
            activateRightCursorToolStripMenuItem.ToolTipText = ("Change the right vertical cursor to be active");
            // 
            // toolStripSeparator42
            // 
            toolStripSeparator42.Name = "toolStripSeparator42";
            toolStripSeparator42.Size = new System.Drawing.Size(258, 6);
            // 
            // selectAboveToolStripMenuItem
            // 
            selectAboveToolStripMenuItem.Name = "selectAboveToolStripMenuItem";
            selectAboveToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            selectAboveToolStripMenuItem.Text = "Select Above Waveform           Up";
            selectAboveToolStripMenuItem.ToolTipText = ("Make the active waveform be the one above the currently-active waveform");
            // 
            // selectBelowWaveformToolStripMenuItem
            // 
            selectBelowWaveformToolStripMenuItem.Name = "selectBelowWaveformToolStripMenuItem";
            selectBelowWaveformToolStripMenuItem.Size = new System.Drawing.Size(261, 22);
            selectBelowWaveformToolStripMenuItem.Text = "Select Below Waveform       Down";
            selectBelowWaveformToolStripMenuItem.ToolTipText = ("Make the active waveform be the one below the currently-active waveform");
            // 
            // moveWaveformUpToolStripMenuItem1
            // 
            moveWaveformUpToolStripMenuItem1.Name = "moveWaveformUpToolStripMenuItem1";
            moveWaveformUpToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Up | System.Windows.Forms.Keys.Control)));
            moveWaveformUpToolStripMenuItem1.Size = new System.Drawing.Size(261, 22);
            moveWaveformUpToolStripMenuItem1.Text = "Move Waveform Up";
            moveWaveformUpToolStripMenuItem1.ToolTipText = ("Move the selected waveform up to above the one above it");
            // 
            // moveWaveformDownToolStripMenuItem1
            // 
            moveWaveformDownToolStripMenuItem1.Name = "moveWaveformDownToolStripMenuItem1";
            moveWaveformDownToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Down | System.Windows.Forms.Keys.Control)));
            moveWaveformDownToolStripMenuItem1.Size = new System.Drawing.Size(261, 22);
            moveWaveformDownToolStripMenuItem1.Text = "Move Waveform Down";
            moveWaveformDownToolStripMenuItem1.ToolTipText = ("Move the selected waveform down to below the one below it");
            // 
            // toolStripSeparator20
            // 
            toolStripSeparator20.Name = "toolStripSeparator20";
            toolStripSeparator20.Size = new System.Drawing.Size(242, 6);
            // 
            // appMenuOptionsMemTool
            // 
            appMenuOptionsMemTool.Name = "appMenuOptionsMemTool";
            appMenuOptionsMemTool.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsMemTool.Text = "Memory Tool ...";
            appMenuOptionsMemTool.ToolTipText = "Open the Memory Tool Options dialog box";
            // 
            // appMenuOptionsMemory
            // 
            appMenuOptionsMemory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.dataSizeToolStripMenuItem1,
                        this.spaceToolStripMenuItem1,
                        this.addressingToolStripMenuItem1,
                        this.appMenuItemOptionToggleText,
                        this.toolStripSeparator46,
                        this.appMenuItemOptionOpenScrollToDialog});
            appMenuOptionsMemory.Name = "appMenuOptionsMemory";
            appMenuOptionsMemory.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsMemory.Text = "Memory";

            dataSizeToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuItemOption8bitsPerData,
                        this.appMenuItemOption16bitsPerData,
                        this.appMenuItemOption32bitsPerData});
            dataSizeToolStripMenuItem1.Name = "dataSizeToolStripMenuItem1";
            dataSizeToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            dataSizeToolStripMenuItem1.Text = "Data Size";

            // 
            // appMenuItemOption8bitsPerData
            // 
            appMenuItemOption8bitsPerData.Name = "appMenuItemOption8bitsPerData";
            appMenuItemOption8bitsPerData.Size = new System.Drawing.Size(167, 22);
            appMenuItemOption8bitsPerData.Text = "8 Bit Data Words";
            appMenuItemOption8bitsPerData.ToolTipText = ("Set each data word to display 1 byte (8 bits)");
            // 
            // appMenuItemOption16bitsPerData
            // 
            appMenuItemOption16bitsPerData.Name = "appMenuItemOption16bitsPerData";
            appMenuItemOption16bitsPerData.Size = new System.Drawing.Size(167, 22);
            appMenuItemOption16bitsPerData.Text = "16 Bit Data Words";
            appMenuItemOption16bitsPerData.ToolTipText = ("Set each data word to display 2 bytes (16 bits)");
            // 
            // appMenuItemOption32bitsPerData
            // 
            appMenuItemOption32bitsPerData.Name = "appMenuItemOption32bitsPerData";
            appMenuItemOption32bitsPerData.Size = new System.Drawing.Size(167, 22);
            appMenuItemOption32bitsPerData.Text = "32 Bit Data Words";
            appMenuItemOption32bitsPerData.ToolTipText = ("Set each data word to display 4 bytes (32 bits)");
            // 
            // spaceToolStripMenuItem1
            // 
            spaceToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.fc0ToolStripMenuItem1,
                        this.fc1ToolStripMenuItem1,
                        this.fc2ToolStripMenuItem1,
                        this.fc3ToolStripMenuItem1,
                        this.fc4ToolStripMenuItem1,
                        this.fc5ToolStripMenuItem1,
                        this.fc6ToolStripMenuItem1,
                        this.fc7ToolStripMenuItem1});
            spaceToolStripMenuItem1.Name = "spaceToolStripMenuItem1";
            spaceToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            spaceToolStripMenuItem1.Text = "Space";

            fc0ToolStripMenuItem1.Name = "fc0ToolStripMenuItem1";
            fc0ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc0ToolStripMenuItem1.Tag = "0";
            fc0ToolStripMenuItem1.Text = "fc0";
            // 
            // fc1ToolStripMenuItem1
            // 
            fc1ToolStripMenuItem1.Name = "fc1ToolStripMenuItem1";
            fc1ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc1ToolStripMenuItem1.Tag = "1";
            fc1ToolStripMenuItem1.Text = "fc1";
            // 
            // fc2ToolStripMenuItem1
            // 
            fc2ToolStripMenuItem1.Name = "fc2ToolStripMenuItem1";
            fc2ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc2ToolStripMenuItem1.Tag = "2";
            fc2ToolStripMenuItem1.Text = "fc2";
            // 
            // fc3ToolStripMenuItem1
            // 
            fc3ToolStripMenuItem1.Name = "fc3ToolStripMenuItem1";
            fc3ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc3ToolStripMenuItem1.Tag = "3";
            fc3ToolStripMenuItem1.Text = "fc3";
            // 
            // fc4ToolStripMenuItem1
            // 
            fc4ToolStripMenuItem1.Name = "fc4ToolStripMenuItem1";
            fc4ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc4ToolStripMenuItem1.Tag = "4";
            fc4ToolStripMenuItem1.Text = "fc4";
            // 
            // fc5ToolStripMenuItem1
            // 
            fc5ToolStripMenuItem1.Name = "fc5ToolStripMenuItem1";
            fc5ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc5ToolStripMenuItem1.Tag = "5";
            fc5ToolStripMenuItem1.Text = "fc5";
            // 
            // fc6ToolStripMenuItem1
            // 
            fc6ToolStripMenuItem1.Name = "fc6ToolStripMenuItem1";
            fc6ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc6ToolStripMenuItem1.Tag = "6";
            fc6ToolStripMenuItem1.Text = "fc6";
            // 
            // fc7ToolStripMenuItem1
            // 
            fc7ToolStripMenuItem1.Name = "fc7ToolStripMenuItem1";
            fc7ToolStripMenuItem1.Size = new System.Drawing.Size(90, 22);
            fc7ToolStripMenuItem1.Tag = "7";
            fc7ToolStripMenuItem1.Text = "fc7";
            // 
            // addressingToolStripMenuItem1
            // 
            addressingToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuItemOptionByteAddressing,
                        this.appMenuItemOptionWordAddressing,
                        this.appMenuItemOptionQuadAddressing});
            addressingToolStripMenuItem1.Name = "addressingToolStripMenuItem1";
            addressingToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            addressingToolStripMenuItem1.Text = "Addressing";

            // 
            // appMenuItemOptionByteAddressing
            // 
            appMenuItemOptionByteAddressing.Name = "appMenuItemOptionByteAddressing";
            appMenuItemOptionByteAddressing.Size = new System.Drawing.Size(165, 22);
            appMenuItemOptionByteAddressing.Text = "Byte Addressing";
            appMenuItemOptionByteAddressing.ToolTipText = ("Use standard byte addressing such each address lsb represents 1 byte");
            // 
            // appMenuItemOptionWordAddressing
            // 
            appMenuItemOptionWordAddressing.Name = "appMenuItemOptionWordAddressing";
            appMenuItemOptionWordAddressing.Size = new System.Drawing.Size(165, 22);
            appMenuItemOptionWordAddressing.Text = "Word Addressing";
            appMenuItemOptionWordAddressing.ToolTipText = ("Use word indexed addressing such each address lsb represents 2 bytes");
            // 
            // appMenuItemOptionQuadAddressing
            // 
            appMenuItemOptionQuadAddressing.Name = "appMenuItemOptionQuadAddressing";
            appMenuItemOptionQuadAddressing.Size = new System.Drawing.Size(165, 22);
            appMenuItemOptionQuadAddressing.Text = "Quad Addressing";
            appMenuItemOptionQuadAddressing.ToolTipText = ("Use quad indexed addressing such each address lsb represents 4 bytes");
            // 
            // appMenuItemOptionToggleText
            // 
            appMenuItemOptionToggleText.Name = "appMenuItemOptionToggleText";
            appMenuItemOptionToggleText.Size = new System.Drawing.Size(174, 22);
            appMenuItemOptionToggleText.Text = "Toggle Text";
            appMenuItemOptionToggleText.ToolTipText = ("Toggles the display of the text between \'Visible\' and \'Hidden\'");
            // 
            // toolStripSeparator46
            // 
            toolStripSeparator46.Name = "toolStripSeparator46";
            toolStripSeparator46.Size = new System.Drawing.Size(171, 6);
            // 
            // appMenuItemOptionOpenScrollToDialog
            // 
            appMenuItemOptionOpenScrollToDialog.Name = "appMenuItemOptionOpenScrollToDialog";
            appMenuItemOptionOpenScrollToDialog.Size = new System.Drawing.Size(174, 22);
            appMenuItemOptionOpenScrollToDialog.Text = "Scroll to Address ...";
            appMenuItemOptionOpenScrollToDialog.ToolTipText = ("Open a dialog to enter an address to which to scroll into view");
            // 
            // appMenuOptionsMemSeparator
            // 
            appMenuOptionsMemSeparator.Name = "appMenuOptionsMemSeparator";
            appMenuOptionsMemSeparator.Size = new System.Drawing.Size(242, 6);

            // 
            // appMenuOptionsToggleMixedAsm
            // 
            appMenuOptionsToggleMixedAsm.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ToggleSourceAsm));
            appMenuOptionsToggleMixedAsm.Name = "appMenuOptionsToggleMixedAsm";
            appMenuOptionsToggleMixedAsm.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control)));
            appMenuOptionsToggleMixedAsm.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsToggleMixedAsm.Text = "Toggle Mixed Assembly";
            appMenuOptionsToggleMixedAsm.ToolTipText = "Toggle the source code view between 'Mixed Source and Assembly' and 'Source-On" +
                "ly'";
            appMenuOptionsToggleMixedAsm.Click += new System.EventHandler(this.AppMenuOptionsToggleMixedAsm_Click);
            // 
            // appMenuOptionsTimerSeparator
            // 
            appMenuOptionsTimerSeparator.Name = "appMenuOptionsTimerSeparator";
            appMenuOptionsTimerSeparator.Size = new System.Drawing.Size(242, 6);
            // 
            // appMenuOptionsTimer
            // 
            appMenuOptionsTimer.Name = "appMenuOptionsTimer";
            appMenuOptionsTimer.Size = new System.Drawing.Size(245, 22);
            appMenuOptionsTimer.Text = "Timer";
            // 
            // toolStripSeparator21
            // 
            toolStripSeparator21.Name = "toolStripSeparator21";
            toolStripSeparator21.Size = new System.Drawing.Size(242, 6);
            // 
            // helpOptionsMenuItem
            // 
            helpOptionsMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.Help));
            helpOptionsMenuItem.Name = "helpOptionsMenuItem";
            helpOptionsMenuItem.Size = new System.Drawing.Size(245, 22);
            helpOptionsMenuItem.Text = "Help";
            helpOptionsMenuItem.ToolTipText = "Get Help on the 'Options' Menu";
            helpOptionsMenuItem.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelp
            // 
            appMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuHelpContents,
                        this.appMenuHelpHwDebugger,
                        this.appMenuHelpDemos,
                        this.appMenuHelpReleaseNotes,
                        this.appMenuHelpScriptCommands,
                        this.appMenuHelpTestScriptsHelp,
                        this.appMenuHelpTechnicalSupport,
                        this.appMenuHelpeTPUCompiler,
                        this.appMenuHelpeTPULinker,
                        this.appMenuHelpeTPUStateMachine,
                        this.appMenuHelpMc33816StateMachine,
                        this.appMenuHelpAsmGtm,
                        this.appMenuHelpAsm816,
                        this.appMenuHelpLicense,
                        this.toolStripSeparator25,
                        this.assemblerReferenceManualToolStripMenuItem,
                        this.appMenuHelpVideoTutorials,
                        this.toolStripSeparator27,
                        this.appMenuHelpCheckForUpdates,
                        this.appMenuHelpRegisterComputer,
                        this.appMenuHelpRegisterComputerSeparator,
                        this.appMenuHelpCmdLine,
                        this.appMenuHelpAbout});
            appMenuHelp.Name = "appMenuHelp";
            appMenuHelp.Size = new System.Drawing.Size(44, 20);
            appMenuHelp.Text = "&Help";
            appMenuHelp.DropDownOpening += new System.EventHandler(this.HandleAppMenuOpening);
            // 
            // appMenuHelpContents
            // 
            appMenuHelpContents.Name = "appMenuHelpContents";
            appMenuHelpContents.Size = new System.Drawing.Size(251, 22);
            appMenuHelpContents.Text = "&Contents";
            appMenuHelpContents.ToolTipText = ("Open the Manual and go to the \'Contents\' page");
            appMenuHelpContents.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpHwDebugger
            // 
            appMenuHelpHwDebugger.Name = "appMenuHelpHwDebugger";
            appMenuHelpHwDebugger.Size = new System.Drawing.Size(251, 22);
            appMenuHelpHwDebugger.Text = "&One-Click Hardware Debugger";
            appMenuHelpHwDebugger.ToolTipText = ("Open the Manual and go to the \'One-Click Hardware Debugger\' page");
            appMenuHelpHwDebugger.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpDemos
            // 
            appMenuHelpDemos.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.Demos));
            appMenuHelpDemos.Name = "appMenuHelpDemos";
            appMenuHelpDemos.Size = new System.Drawing.Size(251, 22);
            appMenuHelpDemos.Text = "&Demos";
            appMenuHelpDemos.ToolTipText = ("Open the Manual and go to the \'Demos\' page");
            appMenuHelpDemos.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpReleaseNotes
            // 
            appMenuHelpReleaseNotes.Name = "appMenuHelpReleaseNotes";
            appMenuHelpReleaseNotes.Size = new System.Drawing.Size(251, 22);
            appMenuHelpReleaseNotes.Text = "&Release Notes";
            appMenuHelpReleaseNotes.ToolTipText = ("Open the \'Release Notes\' Manual");
            appMenuHelpReleaseNotes.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpScriptCommands
            // 
            appMenuHelpScriptCommands.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageScript));
            appMenuHelpScriptCommands.Name = "appMenuHelpScriptCommands";
            appMenuHelpScriptCommands.Size = new System.Drawing.Size(251, 22);
            appMenuHelpScriptCommands.Text = "&Script Commands";
            appMenuHelpScriptCommands.ToolTipText = ("Open the Manual and go to the \'Script Commands\' page");
            appMenuHelpScriptCommands.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpTestScriptsHelp
            // 
            appMenuHelpTestScriptsHelp.Name = "appMenuHelpTestScriptsHelp";
            appMenuHelpTestScriptsHelp.Size = new System.Drawing.Size(251, 22);
            appMenuHelpTestScriptsHelp.Text = "Test All Script Commands";
            appMenuHelpTestScriptsHelp.ToolTipText = ("For every script command, open its Manual and go to its topic");
            appMenuHelpTestScriptsHelp.Click += (new System.EventHandler(this.TestHelpScriptCommands));
            // 
            // appMenuHelpTechnicalSupport
            // 
            appMenuHelpTechnicalSupport.Name = "appMenuHelpTechnicalSupport";
            appMenuHelpTechnicalSupport.Size = new System.Drawing.Size(251, 22);
            appMenuHelpTechnicalSupport.Text = "&Technical Support";
            appMenuHelpTechnicalSupport.ToolTipText = ("Open the Manual and go to the \'Technical Support\' page");
            appMenuHelpTechnicalSupport.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpeTPUCompiler
            // 
            appMenuHelpeTPUCompiler.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.Compile));
            appMenuHelpeTPUCompiler.Name = "appMenuHelpeTPUCompiler";
            appMenuHelpeTPUCompiler.Size = new System.Drawing.Size(251, 22);
            appMenuHelpeTPUCompiler.Text = "eTPU C&ompiler Reference Manual";
            appMenuHelpeTPUCompiler.ToolTipText = ("Open the BELREZA ETEC Compiler reference manual");
            appMenuHelpeTPUCompiler.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpeTPULinker
            // 
            appMenuHelpeTPULinker.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageLink));
            appMenuHelpeTPULinker.Name = "appMenuHelpeTPULinker";
            appMenuHelpeTPULinker.Size = new System.Drawing.Size(251, 22);
            appMenuHelpeTPULinker.Text = "eTPU L&inker Reference Manual";
            appMenuHelpeTPULinker.ToolTipText = ("Open the BELREZA ETEC Linker reference manual");
            appMenuHelpeTPULinker.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpeTPUStateMachine
            // 
            appMenuHelpeTPUStateMachine.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageSourceState));
            appMenuHelpeTPUStateMachine.Name = "appMenuHelpeTPUStateMachine";
            appMenuHelpeTPUStateMachine.Size = new System.Drawing.Size(251, 22);
            appMenuHelpeTPUStateMachine.Text = "eTPU State Machine Manual";
            appMenuHelpeTPUStateMachine.ToolTipText = ("Open the eTPU State Machine Manual");
            appMenuHelpeTPUStateMachine.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpMc33816StateMachine
            // 
            appMenuHelpMc33816StateMachine.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageSourceState));
            appMenuHelpMc33816StateMachine.Name = "appMenuHelpMc33816StateMachine";
            appMenuHelpMc33816StateMachine.Size = new System.Drawing.Size(251, 22);
            appMenuHelpMc33816StateMachine.Text = "MC33816 State Machine Manual";
            appMenuHelpMc33816StateMachine.ToolTipText = ("Open the MC33816 State Machine Manual");
            appMenuHelpMc33816StateMachine.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpAsmGtm
            // 
            appMenuHelpAsmGtm.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageSourceState));
            appMenuHelpAsmGtm.Name = "appMenuHelpAsmGtm";
            appMenuHelpAsmGtm.Size = new System.Drawing.Size(251, 22);
            appMenuHelpAsmGtm.Text = "GTM Assembler Manual";
            appMenuHelpAsmGtm.ToolTipText = ("Open the Assembler Manual");
            appMenuHelpAsmGtm.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpAsm816
            // 
            appMenuHelpAsm816.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ProjImageSourceState));
            appMenuHelpAsm816.Name = "appMenuHelpAsm816";
            appMenuHelpAsm816.Size = new System.Drawing.Size(251, 22);
            appMenuHelpAsm816.Text = "MC33816 Assembler Manual";
            appMenuHelpAsm816.ToolTipText = ("Open the Assembler Manual");
            appMenuHelpAsm816.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpLicense
            // 
            appMenuHelpLicense.Name = "appMenuHelpLicense";
            appMenuHelpLicense.Size = new System.Drawing.Size(251, 22);
            appMenuHelpLicense.Text = "License Refere&nce Manual";
            appMenuHelpLicense.ToolTipText = ("Open the BELREZA \'License\' reference manual");
            appMenuHelpLicense.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // toolStripSeparator25
            // 
            toolStripSeparator25.Name = "toolStripSeparator25";
            toolStripSeparator25.Size = new System.Drawing.Size(248, 6);
            // 
            // assemblerReferenceManualToolStripMenuItem
            // 
            assemblerReferenceManualToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuHelpAsmBelreza,
                        this.appMenuHelpETpuAsmLegacy,
                        this.appMenuHelpToolkit});
            assemblerReferenceManualToolStripMenuItem.Name = "assemblerReferenceManualToolStripMenuItem";
            assemblerReferenceManualToolStripMenuItem.Size = new System.Drawing.Size(251, 22);
            assemblerReferenceManualToolStripMenuItem.Text = "&Other Manuals";

            // 
            // appMenuHelpAsmBelreza
            // 
            appMenuHelpAsmBelreza.Name = "appMenuHelpAsmBelreza";
            appMenuHelpAsmBelreza.Size = new System.Drawing.Size(231, 22);
            appMenuHelpAsmBelreza.Text = "Assembler, &BELREZA Syntax";
            appMenuHelpAsmBelreza.ToolTipText = ("Open the Assembler (BELREZA syntax) reference manual");
            appMenuHelpAsmBelreza.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpETpuAsmLegacy
            // 
            appMenuHelpETpuAsmLegacy.Name = "appMenuHelpETpuAsmLegacy";
            appMenuHelpETpuAsmLegacy.Size = new System.Drawing.Size(231, 22);
            appMenuHelpETpuAsmLegacy.Text = "Assembler, Legacy Syntax";
            appMenuHelpETpuAsmLegacy.ToolTipText = ("Open the Assembler (Legacy syntax) reference manual");
            appMenuHelpETpuAsmLegacy.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpToolkit
            // 
            appMenuHelpToolkit.Name = "appMenuHelpToolkit";
            appMenuHelpToolkit.Size = new System.Drawing.Size(231, 22);
            appMenuHelpToolkit.Text = "Tool&kit User Manual";
            appMenuHelpToolkit.ToolTipText = ("Open the BELREZA ETEC Toolkit (Linker, Compiler, Assembler) userr manual");
            appMenuHelpToolkit.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpVideoTutorials
            // 
            appMenuHelpVideoTutorials.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.appMenuHelpTutorialProjects,
                        this.appMenuHelpTutorialWaveformWindow,
                        this.appMenuHelpTutorialMultipleTargetSimulation,
                        this.appMenuHelpTutorialStateMachineETpuCode});
            appMenuHelpVideoTutorials.Name = "appMenuHelpVideoTutorials";
            appMenuHelpVideoTutorials.Size = new System.Drawing.Size(251, 22);
            appMenuHelpVideoTutorials.Text = "Video Tutorials";

            // 
            // appMenuHelpTutorialProjects
            // 
            appMenuHelpTutorialProjects.Name = "appMenuHelpTutorialProjects";
            appMenuHelpTutorialProjects.Size = new System.Drawing.Size(213, 22);
            appMenuHelpTutorialProjects.Text = "Projects";
            appMenuHelpTutorialProjects.ToolTipText = ("Watch a \'YouTube\' tutorial on Projects");
            appMenuHelpTutorialProjects.Click += (new System.EventHandler(this.WatchTutorialVideo_Click));
            // 
            // appMenuHelpTutorialWaveformWindow
            // 
            appMenuHelpTutorialWaveformWindow.Name = "appMenuHelpTutorialWaveformWindow";
            appMenuHelpTutorialWaveformWindow.Size = new System.Drawing.Size(213, 22);
            appMenuHelpTutorialWaveformWindow.Text = "Waveform Window";
            appMenuHelpTutorialWaveformWindow.ToolTipText = ("Watch a \'YouTube\' tutorial on the Waveform Window");
            appMenuHelpTutorialWaveformWindow.Click += (new System.EventHandler(this.WatchTutorialVideo_Click));
            // 
            // appMenuHelpTutorialMultipleTargetSimulation
            // 
            appMenuHelpTutorialMultipleTargetSimulation.Name = "appMenuHelpTutorialMultipleTargetSimulation";
            appMenuHelpTutorialMultipleTargetSimulation.Size = new System.Drawing.Size(213, 22);
            appMenuHelpTutorialMultipleTargetSimulation.Text = "Multiple Target Simulation";
            appMenuHelpTutorialMultipleTargetSimulation.ToolTipText = ("Watch a \'YouTube\' tutorial on the Multiple Target Simulation");
            appMenuHelpTutorialMultipleTargetSimulation.Click += (new System.EventHandler(this.WatchTutorialVideo_Click));
            // 
            // appMenuHelpTutorialStateMachineETpuCode
            // 
            appMenuHelpTutorialStateMachineETpuCode.Name = "appMenuHelpTutorialStateMachineETpuCode";
            appMenuHelpTutorialStateMachineETpuCode.Size = new System.Drawing.Size(213, 22);
            appMenuHelpTutorialStateMachineETpuCode.Text = "State Machines";
            appMenuHelpTutorialStateMachineETpuCode.ToolTipText = ("Watch a \'YouTube\' tutorial on writing your eTPU Code as a State Machine");
            appMenuHelpTutorialStateMachineETpuCode.Click += (new System.EventHandler(this.WatchTutorialVideo_Click));
            // 
            // toolStripSeparator27
            // 
            toolStripSeparator27.Name = "toolStripSeparator27";
            toolStripSeparator27.Size = new System.Drawing.Size(248, 6);
            // 
            // appMenuHelpCheckForUpdates
            // 
            appMenuHelpCheckForUpdates.Name = "appMenuHelpCheckForUpdates";
            appMenuHelpCheckForUpdates.Size = new System.Drawing.Size(251, 22);
            appMenuHelpCheckForUpdates.Text = "Check for Updates ...";
            appMenuHelpCheckForUpdates.ToolTipText = ("Check the BELREZA website for software updates.");
            appMenuHelpCheckForUpdates.Click += (new System.EventHandler(this.HandleCheckForUpdates));
            // 
            // appMenuHelpRegisterComputer
            // 
            appMenuHelpRegisterComputer.Name = "appMenuHelpRegisterComputer";
            appMenuHelpRegisterComputer.Size = new System.Drawing.Size(251, 22);
            appMenuHelpRegisterComputer.Text = "&Register Computer ...";
            appMenuHelpRegisterComputer.ToolTipText = ("Open the dialog box used to registering node-locked computer licenses");
            appMenuHelpRegisterComputer.Click += (new System.EventHandler(this.OpenHelp));
            // 
            // appMenuHelpRegisterComputerSeparator
            // 
            appMenuHelpRegisterComputerSeparator.Name = "appMenuHelpRegisterComputerSeparator";
            appMenuHelpRegisterComputerSeparator.Size = new System.Drawing.Size(248, 6);
            // 
            // appMenuHelpCmdLine
            // 
            appMenuHelpCmdLine.Name = "appMenuHelpCmdLine";
            appMenuHelpCmdLine.Size = new System.Drawing.Size(251, 22);
            appMenuHelpCmdLine.Text = "Command Line Options ...";
            appMenuHelpCmdLine.ToolTipText = "Open 'Command Line Options' dialog box that normally opens when -h is specifie" +
    "d";
            appMenuHelpCmdLine.Click += new System.EventHandler(this.AppMenuHelpCmdLine_Click);
            // 
            // appMenuHelpAbout
            // 
            appMenuHelpAbout.Name = "appMenuHelpAbout";
            appMenuHelpAbout.Size = new System.Drawing.Size(251, 22);
            appMenuHelpAbout.Text = "&About ...";
            appMenuHelpAbout.ToolTipText = "Open the 'About this Software' dialog box";
            appMenuHelpAbout.Click += new System.EventHandler(this.AppMenuHelpAbout_Click);
            // 
            // toolTip1
            // 
            toolTip1.AutoPopDelay = 30000;
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 100;
            // 
            // WaveformWindowPopupMenu
            // 
            WaveformWindowPopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.openWaveformCfgDlgPopupMenuItem,
                        this.toolStripSeparator59,
                        this.moveToToolStripMenuItem,
                        this.toolStripSeparator58,
                        this.autoMinMaxViewPopupMenuItem,
                        this.autoMinMaxCursorsPopupMenuItem,
                        this.autoMinMaxBufferPopupMenuItem,
                        this.toolStripSeparator44,
                        this.equalizeHeightsPopupMenuItem,
                        this.turnWaveformOffPopupMenuItem,
                        this.toolStripSeparator57,
                        this.leftCursorPopupMenuItem,
                        this.contextCursorPopupMenuItem,
                        this.rightCursorPopupMenuItem,
                        this.toolStripSeparator61,
                        this.currentCursorPopupMenuItem,
                        this.deltaCursorPopupMenuItem,
                        this.centerAlignPopupMenuItem,
                        this.toolStripSeparator60,
                        this.enableDisableAutoScrollPopupMenuItem,
                        this.toolStripSeparator33,
                        this.occupyWorkshopToolStripMenuItemWVW,
                        this.floatOrDockToolStripMenuItemWVW,
                        closeToolStripMenuItem4});
            WaveformWindowPopupMenu.Name = "WaveformWindowPopupMenu";
            WaveformWindowPopupMenu.Size = new System.Drawing.Size(220, 420);
            toolTip1.SetToolTip(WaveformWindowPopupMenu, "Move this window into it's own separate application (great for dual monitors)");
            WaveformWindowPopupMenu.Opening += UniversalPopupMenuOpening;
            // 
            // openWaveformCfgDlgPopupMenuItem
            // 
            openWaveformCfgDlgPopupMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ScopeZoomBack));
            openWaveformCfgDlgPopupMenuItem.Name = "openWaveformCfgDlgPopupMenuItem";
            openWaveformCfgDlgPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            openWaveformCfgDlgPopupMenuItem.Text = "Configure Waveform, ...";
            openWaveformCfgDlgPopupMenuItem.ToolTipText = ("Open the dialog to configure this waveform");
            // 
            // toolStripSeparator59
            // 
            toolStripSeparator59.Name = "toolStripSeparator59";
            toolStripSeparator59.Size = new System.Drawing.Size(216, 6);
            // 
            // moveToToolStripMenuItem
            // 
            moveToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                        this.moveToTopPopupMenuItem,
                        this.moveToBottomPopupMenuItem,
                        this.toolStripSeparator62});
            moveToToolStripMenuItem.Name = "moveToToolStripMenuItem";
            moveToToolStripMenuItem.Size = new System.Drawing.Size(219, 22);
            moveToToolStripMenuItem.Text = "Move Waveform";

            // 
            // moveToTopPopupMenuItem
            // 
            moveToTopPopupMenuItem.Name = "moveToTopPopupMenuItem";
            moveToTopPopupMenuItem.Size = new System.Drawing.Size(129, 22);
            moveToTopPopupMenuItem.Text = "To Top";
            moveToTopPopupMenuItem.ToolTipText = ("Move above all the other waveforms");
            // 
            // moveToBottomPopupMenuItem
            // 
            moveToBottomPopupMenuItem.Name = "moveToBottomPopupMenuItem";
            moveToBottomPopupMenuItem.Size = new System.Drawing.Size(129, 22);
            moveToBottomPopupMenuItem.Text = "To Bottom";
            moveToBottomPopupMenuItem.ToolTipText = ("Move below all the other waveforms");
            // 
            // toolStripSeparator62
            // 
            toolStripSeparator62.Name = "toolStripSeparator62";
            toolStripSeparator62.Size = new System.Drawing.Size(126, 6);
            // 
            // toolStripSeparator58
            // 
            toolStripSeparator58.Name = "toolStripSeparator58";
            toolStripSeparator58.Size = new System.Drawing.Size(216, 6);
            // 
            // autoMinMaxViewPopupMenuItem
            // 
            autoMinMaxViewPopupMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ScopeZoomBack));
            autoMinMaxViewPopupMenuItem.Name = "autoMinMaxViewPopupMenuItem";
            autoMinMaxViewPopupMenuItem.Size = new System.Drawing.Size(219, 22);
            autoMinMaxViewPopupMenuItem.Text = "Auto-Range View";
            autoMinMaxViewPopupMenuItem.ToolTipText = "Auto_min_max_view";
            // 
            // autoMinMaxCursorsPopupMenuItem
            // 
            autoMinMaxCursorsPopupMenuItem.Image = ((System.Drawing.Image)(DevTool.Properties.Resources.ZoomMinMaxCursors));
            autoMinMaxCursorsPopupMenuItem.Name = "autoMinMaxCursorsPopupMenuItem";
            autoMinMaxCursorsPopupMenuItem.Size = new System.Drawing.Size(219, 22);
        }
    }
}

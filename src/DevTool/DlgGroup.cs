/*
 * Numbers the settings dialog groups: eTpu entries 0 to 4, Mc33816 5 to 16, Gtm 17 to 19, then
 * Watch 20, VectorNodes 21, Garvevan 22 and Invalid last at 23.
 */
namespace DevTool
{
	// At time of development, SettingGroupDataMgr.GroupTypeMin was only tab count minus 1, so cast to int was needed in DevForm
	public enum DlgGroup
	{
		eTpuInputPins,
		eTpuOutputPins,
		eTpuThreadActivity,
		eTpuAngleMode,
		eTpuMotor,

		Mc33816TerminalCounter,
		Mc33816Control,
		Mc33816StartPins,
		Mc33816GateDrivers,
		Mc33816CurrentSense,
		Mc33816Dac,
		Mc33816Flags,
		Mc33816MiscPins,
		Mc33816Injector,
		Mc33816HBridge,
		Mc33816Load,
		Mc33816DcDcConverter,

		GtmTim,
		GtmAtom,
		GtmMcsThreads,

		Watch,
		VectorNodes,
		Garvevan,

		Invalid,

		// Names Gasket's node holders use for the groups above.
		VectorOverride = VectorNodes,
		ExtPin = eTpuInputPins,
		ExtChan = eTpuOutputPins,
		IntCh = eTpuThreadActivity,
		IntMcdsSub = eTpuAngleMode,
		IntSimCntr = Mc33816TerminalCounter,
		IntSimCh = Mc33816Control,
		IntSimStart = Mc33816StartPins,
		IntSimDrv = Mc33816GateDrivers,
		IntSimCur = Mc33816CurrentSense,
		IntSimExt = Mc33816Flags,
		IntSimMisc = Mc33816MiscPins,
		IntSimDcdc = Mc33816DcDcConverter,
		InputST = GtmTim,
		OutputStCh = GtmAtom,
		IntCfgHw = GtmMcsThreads,
		DsNe = Watch,
		IntSimOnly = Garvevan,
	}
}

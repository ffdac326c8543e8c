/*
 * Tree node image identifiers: targets and devices 0 to 5, OFF at 6, CoreTerminalCounter at 18,
 * Garvevan at 27 and Invalid last at 28.
 */
namespace DevTool
{
	public enum WaveformTreeNodeImage
	{
		TargetETpu,
		TargetCpu32,
		TargetMc33816,
		TargetGtm,
		Mc33816Device,
		eTpuMotor,

		OFF,
		InpuPins,
		OutputPins,
		Angle,
		Analog,
		Voltage,
		Current,
		Dac,
		Digital,
		Flags,
		GateDrivers,
		stateMachine,

		CoreTerminalCounter,
		CoreControl,
		StartPins,
		DcDcConverter,
		Injector,
		HBridge,
		Watch,
		ThreadActivity,

		VectorNodes,
		Garvevan,

		Invalid
	}
}

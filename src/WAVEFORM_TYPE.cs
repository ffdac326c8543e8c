/// <summary>
/// Waveform kinds: Invalid is 0 and the default, Digital is 1, up to Off at 9.
/// </summary>
public enum WAVEFORM_TYPE
{
	Invalid,
	Digital,
	AnalogVoltage,
	AnalogCurrent,
	AnalogDegrees,
	VariableNormal,
	VariableStateMachine,
	VariableScript,
	VariableInternal,
	Off,

	// Other names callers use for the variable kinds above.
	Variable = VariableNormal,
	StateMachine = VariableStateMachine,
	Script = VariableScript,
	Internal = VariableInternal,
	DiscreteNormal = VariableNormal,
	DiscreteStateMachine = VariableStateMachine,
	DiscreteScript = VariableScript,
	DiscreteInternal = VariableInternal,
}

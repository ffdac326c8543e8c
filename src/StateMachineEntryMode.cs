/// <summary>
/// Global-namespace entry mode with explicit values: single is 0 and the default, use_flag0 is 1.
/// </summary>
public enum StateMachineEntryMode
{
	single = 0,
	use_flag0 = 1
}

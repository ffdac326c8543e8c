/// <summary>
/// Global-namespace data width mode with explicit values: standard_24bit 0, small_8bit 1.
/// </summary>
public enum StateDataMode
{
	standard_24bit = 0,
	small_8bit = 1
}

/*
 * Yes/No choice on including hidden waveforms; Yes is 0 and the negative member is spelled No_.
 */
namespace DevTool
{
	public enum IncludeHiddenWaveforms
	{
		Yes,
		No_
	}
}

/*
 * Option kinds for eTpu, GTM and Mc33816 items take values 0 to 7, with Invalid at 8.
 */
namespace DevTool
{
	public enum OptionType
	{
		eTpuChan_A,
		eTpuChan_B,
		eTpuSemaphore,
		eTpuMcr,
		eTpuP_31_24_Flags,
		GtmReg,
		GtmAdjacentReg,  // Adds a description for the index
		Mc33816PinNum,
		Invalid,
	}
}

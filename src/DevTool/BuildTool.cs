/*
 * Internal build tool tags: Invalid is 0, groups start at 1, 4 and 8, and None is last at 11.
 */
namespace DevTool
{
	enum BuildTool
	{
		Invalid,

		ETEC_ASM,
		ASM816,
		ASM_GTM,

		ETEC_CC,
		SMC_ETPU,
		SMC_SPD816,
		ETEC_LINK,

		GNU_AS_CPU32,
		GNU_CC_CPU32,
		GNU_LD_CPU32,

		None,
	}
}

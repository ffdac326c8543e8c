/*
 * Element kinds with Invalid at 0; U1 to U8 equal their digit, but U12 is 9 and Str is 10.
 */
namespace DevTool
{
	public enum ElementType
	{
		Invalid,
		U1,

		U2,
		U3,
		U4,
		U5,
		U6,
		U7,
		U8,
		U12,
		Str,
	}
}

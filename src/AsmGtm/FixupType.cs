/*
 * Tags what a fixup refers to. UNKNOWN is 0 and the default, then global and databank variables,
 * code labels and braced immediates take 1 to 4.
 */
namespace AsmGtm
{
	/// <summary>The parse itself must take place prior to semantic analysis which solves the circular loop with <see cref="Symbol"/> which used like context from more than one location.</summary>
	public enum FixupType
	{
		UNKNOWN,

		////////////////////////////////////////
		/// Fixup types relative to the program itself
		GLOBAL_VARIABLE,
		DATABANK_VARIABLE,
		CODE_LABEL,
		IMMEDIATE, /// Things enclosed in braces "{}"
	}
}

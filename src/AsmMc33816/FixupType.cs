/*
 * Tags what an MC33816 fixup refers to: data variables, databanks, code labels and curly-brace
 * immediates, numbered 1 to 4, then the kinds of data symbol an immediate field can hold.
 */
namespace AsmMc33816
{
	/// <summary>
	/// The parse itself must take place prior to 
	/// semantic analysis which solves the circular loop with
	/// Symbol which used like context from more than one location
	/// </summary>
	public enum FixupType
	{
		/// <summary>
		/// UNKNOWN is 0, so an unset FixupType reads as UNKNOWN.
		/// </summary>
		UNKNOWN,

		////////////////////////////////////////
		// Fixup types relative to the program itself
		DATA_VARIABLE,
		DATABANK,
		CODE_LABEL,
		IMMEDIATE, // Things enclosed in curly braces

		// Symbols in an immediate field, tagged by the instruction they appear in
		DATA_ABS_SINGLE,	// one absolute data RAM address: load, store, ldcd
		DATA_ABS_DUAL,		// stab
		DATA_LOAD,			// the value itself: the immediate arithmetic and shift forms
		DATA_PRELOAD,		// every other instruction: a value pre-loaded into a register

		// Note that other external references are resolved at parse time (need "BOXED LITERAL" because only "VERSION", thus far supported)
	}
}

/*
 * Tags what a fixup refers to. UNKNOWN is 0 and the default, then global and databank variables,
 * code labels and braced immediates take 1 to 4. NotNeed and the slow-instruction tags follow.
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

		/// OneOpcode's starting value: nothing in the opcode waits for a fixup.
		NotNeed,

		////////////////////////////////////////
		/// Symbolic operands of slow instructions, tagged with the cycles the instruction may take
		/// so a long program can be warned about: bus accesses, the bus accesses with an index,
		/// a pipeline flush, and movl's hardware unlock.
		BUS_ACCESS_8,
		BUS_ACCESS_12,
		PIPELINE_FLUSH_17,
		HW_UNLOCK_24,
	}
}

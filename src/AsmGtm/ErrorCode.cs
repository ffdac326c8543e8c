/*
 * Numbers the GTM assembler's diagnostics. Every member carries an explicit value, grouped into
 * hexadecimal bands by phase: syntax errors from 0x64 (100), parameters from 0x6E, labels from
 * 0x8C, value checks from 0xA0, files from 0xAB, memory and verify from 0xC0, variables and
 * databanks from 0xCF, output files from 0x12F, command line from 0x190 (400), and later additions
 * from 0x1C2. Because the values are explicit, inserting a member never renumbers the others. A
 * new member must still pick a value no other member uses, unless it is meant to alias one.
 */
namespace AsmGtm
{
	/// <summary>
	/// default(ErrorCode) and any unassigned ErrorCode field hold 0, which is NoError; Invalid
	/// appears only where -1 is assigned explicitly.
	/// </summary>
	public enum ErrorCode
	{
		// All my literal testing so far says that makes initial value Invalid
		Invalid = -1,

		// PRIVATE - leave these values alone!
		NoError = 0x00000000,
		/// <summary>
		/// InternalDuplicateDiagnosics below also has the value 1, so a comparison against either
		/// name matches both, and ToString on 1 may print either name.
		/// </summary>
		InternalError = 0x00000001,

		// Abstract syntax tree ////////////////////////////////////////
		TooFewParameters = 0x00000064,
		UnrecognizedInstruction = 0x00000065,  // Opcode typo
		UnrecognizedText = 0x00000066,

		////////////////////////////////////////////////////////////////
		// Parameters

		InvalidParameter = 0x0000006E,  // Inform of expected vs. observed
		MissingParameter = 0x0000006F,
		ExtraParameter = 0x00000070,
		InvalidParameterInThisCase = 0x00000071,

		InvalidBitPositionParameter = 0x00000072,
		InvalidCommaNotAllowed = 0x00000073,
		/// <summary>
		/// With this entry the parameter codes run 0x6E to 0x74 without gaps; 0x75 to 0x77 stay
		/// free below BadPreProcess at 0x78.
		/// </summary>
		InvalidCommaMissing = 0x00000074,

		////////////////////////////////////////////////////////////////
		// Pre-processor

		BadPreProcess = 0x00000078,   // Unknown, this should never happen

		////////////////////////////////////////////////////////////////
		// Verify that uploaded opcodes are correct

		NoOpcodesToVerify = 0x0000007C,
		VerifyOpcodeFailure = 0x0000007D,
		VerifyOpcodeCountMismatch = 0x0000007E,

		////////////////////////////////////////////////////////////////
		// Misc

		UnableToDeleteTemporaryFile = 0x00000080,
		MultipleInlineCommandLinesNotAllowed = 0x00000081,

		////////////////////////////////////////////////////////////////
		// Label - three different discovery times

		LabelDuplicate = 0x0000008c,
		UnableToResolveVariable =  0x0000008F,
		/// <summary>
		/// The upper-case 0X prefix means the same as 0x; this value is 0x90 (144).
		/// </summary>
		UnableToResolveReference = 0X00000090,
		LabelMustPrecedeAnOpcode = 0x00000092,
		/// <summary>
		/// LabelUnused is 0x93 (147), the same number the MC33816 ErrorCode writes in decimal for
		/// JumpLabelUnused.
		/// </summary>
		LabelUnused = 0x00000093,

		// Jump destination
		JumpDestinationLabelMissing = 0x00000099,

		////////////////////////////////////////////////////////////////
		// Invalid Parameter

		/// <summary>
		/// Below the minimum value or where the minimum meets the maximum.
		/// </summary>
		ValueMinNotMet = 0x000000a0,
		/// <summary>
		/// Above the maximum value.
		/// </summary>
		ValueMaxExceeded = 0x000000a1,
		/// <summary>
		/// Above the minimum, below the max, but not one of the configured values
		/// </summary>
		ValueOutsideValidRange = 0x000000a2,
		/// <summary>
		/// Value may exceed it's min and max, but does not conform to a multiple of the minimum.
		/// </summary>
		AddressNotAllignedToQuadBoundary = 0x000000a3,
		ValueInvalid = 0x000000a4,  // Not expected, all constructors must init min, not ever be zero

		////////////////////////////////////////////////////////////////
		// File Specific discovery times

		// Exists
		AsmFileNoExist = 0x000000ab,  // This is internal, only
		EtecCppNoExist = 0x000000ad,  // This failing, could be a product installation issue
		EtecCppFailed = 0x000000ae,

		// eTpuTestCmd.exe generates .stt, .lst, .xml, etc... All meet the same base filename
		FileSuffixOnMultiOutput = 0x000000af,

		///////////////////////////////////////////////////////////////
		// Memory

		MemoryLimitExceeded = 0x000000c0,
		MemoryLimitInvalid = 0x000000c1,
		MemoryLimitDuplicate = 0x000000c2,

		////////////////////////////////////////////////////////////////
		// Verify 

		VerifyVersionIllFormed = 0x000000c3,  // Missing a few characters from the "VERSION" portion
		VerifyVersionFails = 0x000000c4,  // Version portion succeeded, not the device name

		/// <summary>
		/// VerifyErrorSuccess is 0xC5 here but 0xC8 in the MC33816 assembler's ErrorCode, and this
		/// enum gives 0xC8 to OutOfDataRam. Casting a value from one enum to the other through int
		/// therefore changes its meaning, and the two correspond only by name.
		/// </summary>
		VerifyErrorSuccess = 0x000000c5,
		VerifyErrorFailure = 0x000000c6,

		UnknownError = 0x000000c7,
      
		////////////////////////////////////////////////////////////////
		OutOfDataRam = 0x000000c8,

		////////////////////////////////////////////////////////////////
		// Databank specific errors - leveraged at various pass times.  
		VariableBadDeReference = 0x000000cf,
		VariableDuplicateName = 0x000000d2,
		VariableUnused = 0x000000da,

		DatabankBadDeReference = 0x000000ef,
		DataBankDuplicateName = 0x000000f1,
		DataBankEmptyDefinition = 0x000000f2,
		DatabankBadTooFewInit = 0x000000f5,
		DatabankBadTooManyInit = 0x000000f6,
		DataBankDuplicateInstance = 0x000000f7,
		DatabankMemberDuplicateVariable = 0x000000f8,
		DatabankUnusedRam = 0x000000fd,  // Non-memory banked data
		DatabankMemberUnused = 0x000000fe,
		/// <summary>
		/// At 0x100 (256) this is the first value that does not fit in a byte. Variable codes sit
		/// at 0xCF to 0xDA and databank codes at 0xEF and above.
		/// </summary>
		DatabankDeclarationMissing = 0x00000100,

		////////////////////////////////////////////////////////////////
		// Output file generation

		WritingHexFileUnknownError = 0x0000012f,
		WritingAsmFileCannotOpen = 0x00000130,
		WritingHexFileCannotOpen = 0x00000133,

		WritingCodeRamFileUnknownError = 0x00000137,
		WritingCodeRamFileCannotOpen = 0x00000138,

		////////////////////////////////////////////////////////////////
		// Command Line

		CmdLineDuplicateHelp = 0x00000190,
		/// <summary>
		/// CmdLineInvalidCommand is 0x192 here, while the MC33816 enum gives 0x192 to
		/// CmdLineInvalidVerbosity.
		/// </summary>
		CmdLineInvalidCommand = 0x00000192,
		CmdLineInvalidOption = 0x00000193,
		CmdLineDuplicate = 0x00000194,
		CmdLineNoSource = 0x00000195,
		CmdLineOutputFileNameBaseInvalid = 0x00000197,
		CmdLineMissingFileNameBase = 0x00000198,
		CmdLineSuppressVerbosityMultiple = 0x0000019f,
		CmdLineSuppressVerbosityInvalid = 0x000001a0,
		CmdLineDuplicateMan = 0x000001a5,
		CmdLineWarnDisableInvalidVal = 0x000001a6,
		CmdLineWarnDisableDuplicate = 0x000001a7,
		CmdLineCreateHelpNotAlone = 0x000001a9,
		CmdLinePathNameInvalid = 0x000001ac,
		CmdLineInvalidGtmDataStart = 0x000001b1,
		CmdLineIncompatibleCombination = 0x000001b3,
		CmdLineVerifyErrorFailed = 0x000001b5,
		CmdLineMultipleOutputSymbolXml = 0x000001b6,
		CmdLineUnsupportedRamSize = 0x000001b7,

		////////////////////////////////////////////////////////////////
		// ++++++++++++++++++++++++++++++++++++++++++++++
		// Downstream Errors
		// ++++++++++++++++++++++++++++++++++++++++++++++
		InternalDuplicateDiagnosics = 0x00000001, // This is expected and leaveraged to terminate caller

		////////////////////////////////////////////////////////////////
		MaxCodeSizeExceeded = 0x000001c2,
	  
		////////////////////////////////////////////////////////////////
		NotSupportedInstrInArchitecture = 0x000001c3,
		NotSupportedRegisterInArchitecture = 0x000001c4,

		/////////////////////////////////////////
		SourceCodeBadInlineCommandLine = 0x1c5,

		/// <summary>
		/// Short literals such as 0x1c6 are the same ints as the zero-padded ones above; the
		/// padding changes nothing.
		/// </summary>
		NotSupportedRegisterInInstruction = 0x1c6,
		FoundNumberExpectedRegister = 0x1c7,

		// This is Garvevan specific, can overlap alignment, or create gaps, which are erors or warnings respectively
		OverlappingCodeOrData = 0x1c8, // Garvevan, may not overlay alignment boundaries
		GapsInCodeOrData = 0x1c9, // Garvevan,  may not leave boundaries uninitialized

		/// <summary>
		/// This is the highest value, 0x1CA; a member appended after it without an explicit value
		/// would get 0x1CB.
		/// </summary>
		CmdLineInlineIncludePathNotSupported = 0x1CA, // Garvevan's Output enface targets the scripting language

		////////////////////////////////////////////////////////////////
	}
}

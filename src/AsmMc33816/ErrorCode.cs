namespace AsmMc33816
{
	/// <summary>
	/// As with any C# enum, a zero-initialized ErrorCode is NoError; Invalid (-1) only appears when
	/// assigned.
	/// </summary>
	public enum ErrorCode
	{
		// all my literal testing so far says that makes initial value Invalid
		Invalid = -1,
		// PRIVATE - leave these values alone!
		NoError = 0x00,
		InternalError = 0x01,

		////////////////////////////////////////////////////////////////
		// Abstract syntax tree

		TooFewParameters = 0x64,
		UnrecognizedInstruction = 0x65,  // Opcode typo
		UnrecognizedText = 0x66,

		////////////////////////////////////////////////////////////////
		// Parameters

		InvalidParameter = 0x6E,  // Inform of expected vs. observed
		MissingParameter = 0x6F,
		ExtraParameter = 0x70,
		InvalidParameterInThisCase = 0x71,

		////////////////////////////////////////////////////////////////
		// Pre-processor
		BadPreProcess = 0x78,   // Unknown, this should never happen

		////////////////////////////////////////////////////////////////
		// Verify that uploaded opcodes are correct

		NoOpcodesToVerify = 0x7C,
		VerifyOpcodeFailure = 0x7D,
		VerifyOpcodeCountMismatch = 0x7E,

		////////////////////////////////////////////////////////////////
		// Label - two different discovery times

		DuplicateLabel = 0x8c,
		UnableToResolveLabel = 0x8D,
		OutOfRangeIsrLabel = 0x8E,

		// Jump destination - these could be one per case above.
		JumpTooFar = 0x96,
		JumpTooFarForward = 0x97,
		JumpTooFarBackward = 0x98,
		JumpDestinationLabelMissing = 0x99,
		JumpDestinationOutOfBoundsBackwards = 0x9a,
		JumpDestinationOutOfBoundsForwards = 0x9b,
		/// <summary>
		/// Written in decimal: 147 is 0x93, so by value this falls below JumpTooFar (0x96),
		/// although it is listed after JumpDestinationOutOfBoundsForwards (0x9B).
		/// </summary>
		JumpLabelUnused = 147,

		////////////////////////////////////////////////////////////////
		// Invalid Parameter

		MaxValueExceeded = 0xA0,
		/// <summary>
		/// This is 0xA1 here but 0xA2 in the GTM enum, which uses 0xA1 for ValueMaxExceeded.
		/// </summary>
		ValueOutsideValidRange = 0xA1,

		////////////////////////////////////////////////////////////////
		// File Specific discovery times

		// Exists
		AsmFileNoExist = 0xAB,  // This is internal, only
		EtecCppNoExist = 0xAD,  // This failing, could be a product installation issue
		EtecCppFailed = 0xAE,

		////////////////////////////////////////////////////////////////
		// Databank specific errors, can registered on two difference occasions.

		DuplicateVarName = 0xB4,
		DuplicateDataBankName = 0xB5,
		EmptyDataBankDef = 0xB6,
		/// <summary>
		/// OutOfDataRam is 0xB7 here; the GTM enum uses 0xC8, which in this enum is
		/// VerifyErrorSuccess.
		/// </summary>
		OutOfDataRam = 0xB7,
		UndefinedDataBank = 0xB8,
		DatabankBadInit = 0xB9,  // Ran out of initializers or too many initializers

		////////////////////////////////////////////////////////////////
		// DFI and HammerHead analysis
		// DFI
		PossibleDataFrameVarInfo = 0xBE,
		UnstructuredRamAccess = 0xBF,  // Both on a read and write
		UnstructuredDatabankWrite = 0xC0,
		UnusedVariable = 0xC1,
		UnusedRamDatabank = 0xC2,
		UnusedDatabankMember = 0xC3,
		MissingDatabankDeclaration = 0xC4,
		MissingVariableDeclaration = 0xC5,
		/// <summary>
		/// The DFI analysis codes fill 0xBE through 0xC6 without a gap, ending just below
		/// UnknownError at 0xC7.
		/// </summary>
		InvalidDatabankMember = 0xC6,

		////////////////////////////////////////////////////////////////
		UnknownError = 0xC7,

		////////////////////////////////////////////////////////////////
		// Verify 

		VerifyErrorSuccess = 0xC8,
		VerifyErrorFailure = 0xC9,

		////////////////////////////////////////////////////////////////
		WritingAsmFileUnknownError = 0x12C,
		WritingBinFileUnknownError = 0x12D,
		WritingCipBinFileUnknownError = 0x12E,
		WritingHexFileUnknownError = 0x12F,
		WritingAsmFileCannotOpen = 0x130,
		WritingBinFileCannotOpen = 0x131,
		WritingCipBinFileCannotOpen = 0x132,
		WritingHexFileCannotOpen = 0x133,
		/// <summary>
		/// Reading errors for key, DFI and PSC files share the output band with the writing errors;
		/// the band runs 0x12C to 0x13A with no gaps.
		/// </summary>
		ReadingCipKeyFileError = 0x134,
		ReadingDfiFileError = 0x135,
		WritingPscFileError = 0x136,

		WritingCodeRamFileUnknownError = 0x137,
		WritingCodeRamFileCannotOpen = 0x138,
		ReadingPscFileCannotOpen = 0x139,
		WritingDfiListingFileCannotOpen = 0x13A,

		////////////////////////////////////////////////////////////////
		// Command Line

		CmdLineDuplicateHelp = 0x190,
		CmdLineMultipleVerbosity = 0x191,
		CmdLineInvalidVerbosity = 0x192,
		CmdLineInvalid = 0x193,
		CmdLineDuplicate = 0x194,
		CmdLineNoSource = 0x195,
		CmdLineOutputFileNameBaseMultiple = 0x196,
		CmdLineOutputFileNameBaseInvalid = 0x197,
		CmdLineMsgStyleMultiple = 0x19b,
		CmdLineMsgStyleInvalid = 0x19c,
		CmdLineMsgPathMultiple = 0x19d,
		CmdLineMsgPathInvalid = 0x19e,
		CmdLineSuppressVerbosityMultiple = 0x19f,
		CmdLineSuppressVerbosityInvalid = 0x1a0,
		CmdLineStrictMultiple = 0x1a1,
		CmdLineDuplicateVersion = 0x1a4,
		CmdLineDuplicateMan = 0x1a5,
		CmdLineWarnDisableInvalidVal = 0x1a6,
		CmdLineWarnDisableDuplicate = 0x1a7,
		CmdLineCreateHelpNotAlone = 0x1a9,
		/// <summary>
		/// Mixed-case hex such as 0x1aA is the same as 0x1AA; the case of the digits does not
		/// change the value.
		/// </summary>
		CmdLineKeyFileNameMultiple = 0x1aA,
		CmdLineKeyFileNameInvalid = 0x1aB,
		CmdLinePathNameInvalid = 0x1AC,
		CmdLineCreateLegacyAsmMultiple = 0x1AD,
		/// <summary>
		/// CmdLineVerifyErrorFailed (0x1B5) and MaxCodeSizeExceeded (0x1C2) have the same values
		/// under the same names in the GTM enum.
		/// </summary>
		CmdLineVerifyErrorFailed = 0x1B5,
		////////////////////////////////////////////////////////////////
		MaxCodeSizeExceeded = 0x1c2,
	}
}

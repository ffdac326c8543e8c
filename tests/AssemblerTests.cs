// The GTM and MC33816 assemblers behind the editor's help, each built from its embedded syntax table
// the way MainForm.14.cs builds them.
using System.Collections.Generic;
using DevTool;
using Xunit;

public class GtmAssemblerTests
{
    /// <summary>
    /// Static readonly, so the table is loaded once for the whole class. The architecture version
    /// set through AsmGtm's static SetGtmVersion is shared by every instance.
    /// </summary>
    static readonly AsmGtm.AsmGtm Asm = new AsmGtm.AsmGtm("DevTool.SyntaxGtm.xml");

    /// <summary>
    /// Splits the line on single spaces only, so lines given here carry no commas; the opcode is
    /// read back from the OneOpcode that GetOpcode filled by ref. errorCode starts at Invalid, so a
    /// call that never sets it cannot pass as NoError.
    /// </summary>
    static PASSFAIL Assemble(string line, out int opcode, out AsmGtm.ErrorCode errorCode)
    {
        var oneOpcode = new AsmGtm.OneOpcode(new FileName(), 1, line);
        errorCode = AsmGtm.ErrorCode.Invalid;
        string errorString = "";
        var result = Asm.GetOpcode(new List<string>(line.Split(' ')), new FileName(), 1, ref oneOpcode, ref errorCode, ref errorString);
        opcode = oneOpcode.Opcode;
        return result;
    }

    [Fact]
    public void MovlAssemblesToTheLiteralFormat()
    {
        // MOVL A, C: 0001 AAAA CCCC...C (24-bit literal)
        Assert.Equal(PASSFAIL.PASS, Assemble("movl r1 0x123", out int opcode, out var errorCode));
        Assert.Equal(AsmGtm.ErrorCode.NoError, errorCode);
        // The value follows the format above: 0001 in the top nibble, r1 as AAAA = 0001, then
        // 0x123 in the low 24 bits, giving 0x11000123.
        Assert.Equal(0x11000123, opcode);
    }

    [Fact]
    public void TooltipAndCompletionFollowTheCursor()
    {
        // These calls take the whole line, commas included, and a cursor index: 6 is the "1" of r1
        // (m0 o1 v2 l3, space 4, r5), so the tip describes operand A.
        Assert.Equal(PASSFAIL.PASS, Asm.GetToolTipText("movl r1, 0x123", 6, out string tip));
        Assert.StartsWith("PARAMETER: A", tip);
        Assert.Contains("r1:  General purpose register R1", tip);

        // Index 5, the "r" of r1, asks for completions of operand A: 16 names, including sta. The
        // instruction name comes back as written.
        Assert.Equal(PASSFAIL.PASS, Asm.GetAutoCompleteList("movl r1, 0x123", 5, out List<string> options, out _, out _, out string instrName));
        Assert.Equal("movl", instrName);
        Assert.Equal(16, options.Count);
        Assert.Contains("sta", options);

        // Index 9 is the first digit of 0x123, a literal operand, so only the <Value> placeholder
        // is offered.
        Assert.Equal(PASSFAIL.PASS, Asm.GetAutoCompleteList("movl r1, 0x123", 9, out options, out _, out _, out _));
        Assert.Equal(new[] { "<Value>" }, options);
    }

    /// <summary>
    /// 0x1000000 is 2^24, one above the largest 24-bit literal; mov wants a register where 5 is
    /// given.
    /// </summary>
    [Theory]
    [InlineData("foo r1", AsmGtm.ErrorCode.UnrecognizedInstruction)]
    [InlineData("movl r1 0x1000000", AsmGtm.ErrorCode.ValueMaxExceeded)]
    [InlineData("mrd r1 0x102", AsmGtm.ErrorCode.AddressNotAllignedToQuadBoundary)]
    [InlineData("mov r1 5", AsmGtm.ErrorCode.FoundNumberExpectedRegister)]
    public void BadLinesAreRejected(string line, AsmGtm.ErrorCode expected)
    {
        Assert.Equal(PASSFAIL.FAIL, Assemble(line, out _, out var errorCode));
        Assert.Equal(expected, errorCode);
    }

    [Fact]
    public void ExtendedRegistersNeedVersion3()
    {
        // The version switch is static and would stay for later tests, so finally restores the
        // default before the same line is tried again and passes.
        AsmGtm.AsmGtm.SetGtmVersion(AsmGtm.GtmArchitecture.MCS_VERSION_1_0, IsLine.Yes);
        try
        {
            Assert.Equal(PASSFAIL.FAIL, Assemble("add gmi0 r1", out _, out var errorCode));
            Assert.Equal(AsmGtm.ErrorCode.NotSupportedRegisterInArchitecture, errorCode);
        }
        finally
        {
            AsmGtm.AsmGtm.ResetDefaultArchitecture();
        }
        Assert.Equal(PASSFAIL.PASS, Assemble("add gmi0 r1", out _, out _));
    }
}

public class Mc33816AssemblerTests
{
    static readonly AsmMc33816.AsmMc33816 Asm = new AsmMc33816.AsmMc33816("DevTool.SyntaxMc33816.xml");

    /// <summary>
    /// Unlike the GTM call, GetOpcodeVal fills the opcode directly by ref and takes no file name or
    /// line number.
    /// </summary>
    static PASSFAIL Assemble(string line, out int opcode, out AsmMc33816.ErrorCode errorCode)
    {
        opcode = 0;
        errorCode = AsmMc33816.ErrorCode.Invalid;
        string errorString = "";
        return Asm.GetOpcodeVal(new List<string>(line.Split(' ')), ref opcode, ref errorCode, ref errorString);
    }

    [Fact]
    public void TableLoadsAndPassesItsOwnChecks()
    {
        // 93 is the instruction count of the shipped table, so adding or removing an instruction
        // there changes this number. LDCD in upper case finds the entry whose example is the
        // lower-case line.
        Assert.Equal(93, Asm.InstructionList.Count);
        Assert.Equal(PASSFAIL.PASS, Asm.DiagnosticCheck1());
        Assert.Equal(PASSFAIL.PASS, Asm.DiagnosticCheck2(false));
        Assert.Equal(PASSFAIL.PASS, Asm.DiagnosticCheckSyntax(false));
        Assert.Equal(PASSFAIL.PASS, Asm.GetExampleText("LDCD", out string example));
        Assert.Equal("ldcd rst _ofs keep keep WaitTime c1;", example.Trim());
    }

    [Fact]
    public void StgnAssemblesToItsOpcode()
    {
        Assert.Equal(PASSFAIL.PASS, Assemble("stgn gain5.79 ssoc", out int opcode, out var errorCode));
        Assert.Equal(AsmMc33816.ErrorCode.NoError, errorCode);
        // 0x3532 is the value the table gives for gain5.79 with ssoc.
        Assert.Equal(0x3532, opcode);
    }

    [Fact]
    public void TooltipAndCompletionFollowTheCursor()
    {
        const string line = "ldcd rst _ofs keep keep WaitTime c1;";
        // Index 10 is the "o" of _ofs (ldcd, space 4, rst at 5 to 7, space 8, _ at 9), the second
        // operand.
        Assert.Equal(PASSFAIL.PASS, Asm.GetToolTipText(line, 10, out string tip));
        Assert.Contains("Sets the addressing mode.", tip);
        Assert.Contains("_ofs:  ", tip);

        // Index 15 lies in the first keep (k at 14), so the options are that operand's four
        // choices in order. found_Ofs is set because the line holds the _ofs token; foundOfs stays
        // false, so the two spellings are told apart.
        Assert.Equal(PASSFAIL.PASS, Asm.GetAutoCompleteList(line, 15, out List<string> options, out bool foundOfs, out bool found_Ofs, out string instrName));
        Assert.Equal("ldcd", instrName);
        Assert.Equal(new[] { "keep", "off", "on", "toggle" }, options);
        Assert.False(foundOfs);
        Assert.True(found_Ofs);

        // Six matches the operands in the example line: rst, _ofs, keep, keep, WaitTime, c1.
        Assert.Equal(PASSFAIL.PASS, Asm.GetAutoCompleteParamCount("ldcd", out int count));
        Assert.Equal(6, count);
    }

    /// <summary>
    /// Each line fails at a different check: an unknown mnemonic, then two ldirl operands that fail
    /// different range rules, one written in decimal and one with an h suffix.
    /// </summary>
    [Theory]
    [InlineData("BadInstr r0", AsmMc33816.ErrorCode.UnrecognizedInstruction)]
    [InlineData("ldirl 300", AsmMc33816.ErrorCode.ValueOutsideValidRange)]
    [InlineData("ldirl 1FFh", AsmMc33816.ErrorCode.MaxValueExceeded)]
    public void BadLinesAreRejected(string line, AsmMc33816.ErrorCode expected)
    {
        Assert.Equal(PASSFAIL.FAIL, Assemble(line, out _, out var errorCode));
        Assert.Equal(expected, errorCode);
    }
}

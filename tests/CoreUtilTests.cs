// Rules of the core utility classes: FileName's path joins and relative/absolute conversions,
// AshUtil's number parsing and the byte buffers that carry strings to the simulator library, and
// U96's 96-bit arithmetic across its three words. Paths are written with backslashes, as the
// program writes them, and compared in the running system's form.
using System;
using System.Collections.Generic;
using System.IO;
using BrateRen;
using DevTool;
using Xunit;

public class FileNameTests
{
    static readonly char Sep = Path.DirectorySeparatorChar;
    /// <summary>
    /// Gives absolute paths on either system: C:\ on Windows, / elsewhere.
    /// </summary>
    static readonly string Root = Sep == '\\' ? @"C:\" : "/";

    /// <summary>
    /// Only expected strings pass through Sys; inputs keep their backslashes, so FileName's own
    /// conversion is what gets tested.
    /// </summary>
    static string Sys(string path) => path.Replace('\\', Sep);

    [Fact]
    public void StartUpSelfTestsPass()
    {
        string errMsg = "";
        // DiagnosticTest reports by a zero count and an empty message, TestAshUtil by PASSFAIL.
        Assert.Equal(0, FileName.DiagnosticTest(ref errMsg));
        Assert.Equal("", errMsg);
        Assert.Equal(PASSFAIL.PASS, AshUtil.TestAshUtil());
    }

    [Fact]
    public void BackslashPathsAreNormalisedAndJoinedOnTheirFolderPart()
    {
        // The doubled backslash and the forward slash both end up as single separators. Name
        // splits at the last dot, so RawName keeps "pwm.sm", while GetRawPrefix stops at the first
        // dot.
        var fn = new FileName(@"proj\\src/pwm.sm.c");
        Assert.Equal(Sys(@"proj\src\pwm.sm.c"), fn.Read());
        Assert.Equal("pwm.sm.c", fn.Name);
        Assert.Equal("pwm.sm", fn.RawName);
        Assert.Equal("c", fn.Extension);
        Assert.Equal("pwm", fn.GetRawPrefix());

        var joined = new FileName();
        // MakeNewFilename keeps fn's folder and puts the relative name under it.
        Assert.Equal(PASSFAIL.PASS, joined.MakeNewFilename(fn, @"inc\x.h"));
        Assert.Equal(Sys(@"proj\src\inc\x.h"), joined.Read());
        // Only the last extension is replaced, and the new one is accepted with its leading dot
        // without doubling it.
        joined.MakeNewExtension(fn, ".h");
        Assert.Equal(Sys(@"proj\src\pwm.sm.h"), joined.Read());
        // AddToName inserts before the extension, not at the end of the path.
        joined.AddToName(fn, "_auto");
        Assert.Equal(Sys(@"proj\src\pwm.sm_auto.c"), joined.Read());

        // A folder is marked by its trailing separator: its raw name is empty, so AddToName adds
        // a new path element, and MakeNewFilename puts the name inside it.
        var dir = new FileName(fn.Read());
        dir.StripToDir();
        Assert.Equal(Sys(@"proj\src\"), dir.Read());
        dir.AddToName(dir, "Include");
        Assert.Equal(Sys(@"proj\src\Include"), dir.Read());
        // A second call adds nothing, since a separator is already there.
        dir.AddTrailingSlash();
        dir.AddTrailingSlash();
        Assert.Equal(Sys(@"proj\src\Include\"), dir.Read());
    }

    [Fact]
    public void RelativePathsConvertBothWaysAgainstTheBaseFolder()
    {
        var baseFile = new FileName(Root + @"proj\src\a.c");
        var rel = new FileName();

        // FOUND_CHOICE1 is returned when a relative form was made; one step up from src reaches
        // proj, hence ..\inc\b.h.
        Assert.Equal(FileName.CompareRelativeness.FOUND_CHOICE1, rel.MakeRelativePath(baseFile, new FileName(Root + @"proj\inc\b.h")));
        Assert.Equal(Sys(@"..\inc\b.h"), rel.Read());

        var back = new FileName();
        // Resolves rel against baseFile's folder, undoing the conversion above.
        Assert.Equal(PASSFAIL.PASS, back.RemoveRelativePath(baseFile, rel));
        Assert.Equal(Sys(Root + @"proj\inc\b.h"), back.Read());

        // A file beside the base is its bare name; the base's own folder is "."; case is ignored.
        rel.MakeRelativePath(baseFile, new FileName(Root + @"PROJ\Src\c.c"));
        Assert.Equal("c.c", rel.Read());
        // A base that is a folder, marked by its trailing separator, is its own folder, so the
        // same path gives "." and a separator.
        rel.MakeRelativePath(new FileName(Root + @"proj\src\"), new FileName(Root + @"proj\src\"));
        Assert.Equal("." + Sep, rel.Read());

        // A relative target that is already a full path is kept; an invalid name changes nothing.
        back.RemoveRelativePath(baseFile, new FileName(Root + @"other\.\x\..\y.c"));
        // The . and .. elements of a full path are resolved too: other\.\x\..\y.c gives other\y.c.
        Assert.Equal(Sys(Root + @"other\y.c"), back.Read());
        // FileName treats a|b as invalid: the call returns NOT_FOUND and back keeps its earlier
        // value.
        Assert.Equal(FileName.CompareRelativeness.NOT_FOUND, back.MakeRelativePath(baseFile, new FileName("a|b")));
        Assert.Equal(Sys(Root + @"other\y.c"), back.Read());
        // An empty base gives no folder to resolve against, so the call fails.
        Assert.Equal(PASSFAIL.FAIL, back.RemoveRelativePath(new FileName(), new FileName("x.c")));
    }

    [Fact]
    public void AbsolutePathsComeFromTheCurrentFolder()
    {
        string cwd = Directory.GetCurrentDirectory();
        var fn = new FileName(@"sub\..\x.c");
        Assert.False(fn.IsFullPathIncluded());
        // The relative name is joined to the current folder and its .. resolved, so it names
        // cwd\x.c.
        fn.MakeAbsolutePath();
        Assert.True(fn.IsFullPathIncluded());
        Assert.True(fn.IsSameName(new FileName(Path.Combine(cwd, "x.c"))));

        var dummy = new FileName();
        // MakeCwd builds a name in the current folder; stripped back to its folder it equals cwd,
        // and IsDirExist finds that folder on disk.
        dummy.MakeCwd("dummy", "txt");
        dummy.StripToDir();
        Assert.True(dummy.IsSameName(new FileName(cwd)));
        Assert.True(dummy.IsDirExist);
    }

    [Fact]
    public void TrailingSeparatorsAndCaseDoNotChangeTheName()
    {
        var dir = new FileName(Root + @"Proj\Src\");
        // A different last element still makes the names differ.
        Assert.True(dir.IsSameName(new FileName(Root + @"proj\src")));
        Assert.False(dir.IsSameName(new FileName(Root + @"proj\src2")));
        dir.RemoveTrailingSlash();
        // RemoveTrailingSlash keeps the original case.
        Assert.Equal(Sys(Root + @"Proj\Src"), dir.Read());

        var root = new FileName(Root);
        // At the root the separator is kept, since removing it would no longer name the root.
        root.RemoveTrailingSlash();
        Assert.Equal(Root, root.Read());
    }

    [Fact]
    public void ProgramFoldersAreFreshCopiesBesideTheProgram()
    {
        FileName scripts = FileName.BuildScriptsDir;
        // BuildScriptsDir is the BuildScripts folder under ExeDir, read back with a trailing
        // separator.
        Assert.True(scripts.IsSameName(new FileName(FileName.ExeDir.Read() + "BuildScripts")));
        Assert.EndsWith(Sep.ToString(), scripts.Read());

        // Callers add names to what they get; the next read must not see that.
        scripts.AddToName(scripts, "x.MtDtBuild");
        Assert.EndsWith(Sep.ToString(), FileName.BuildScriptsDir.Read());
        Assert.True(new FileName(Root + @"a\zzz_1ETpuSim.MtDtBuild").IsSpecial_ZZZ_BuildScript());
    }

    [Fact]
    public void DependencyIsOutOfDateOnlyAfterAnOutsideWrite()
    {
        // A unique temporary name keeps runs from clashing; File.Delete in finally does not throw
        // when the file is already gone.
        string path = Path.Combine(Path.GetTempPath(), "CoreUtilTests_" + Guid.NewGuid().ToString("N") + ".h");
        try
        {
            File.WriteAllText(path, "a");
            // The write time is recorded at construction, so the new object is up to date at once.
            var di = new DependencyInfo(path);
            Assert.True(di.IsUpToDate());

            // A write time one minute ahead is what an edit by another program looks like.
            File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(1));
            Assert.False(di.IsUpToDate());
            di.SetInfo(File.GetLastWriteTimeUtc(path));     // the program's own save
            Assert.True(di.IsUpToDate());

            File.Delete(path);
            // Deleting a file that existed counts as a change.
            Assert.False(di.IsUpToDate());
            Assert.True(new DependencyInfo(path).IsUpToDate());  // missing, and still missing
        }
        finally
        {
            File.Delete(path);
        }
    }
}

public class AshUtilTests
{
    /// <summary>
    /// Hex text is read as 32 bits and taken as signed, so 0xFFFFFFFF is -1 and 0x80000000 is
    /// int.MinValue; surrounding spaces and a + sign are accepted.
    /// </summary>
    [Theory]
    [InlineData("0x1F", 31)]
    [InlineData(" -12 ", -12)]
    [InlineData("+7", 7)]
    [InlineData("0xFFFFFFFF", -1)]
    [InlineData("0x80000000", int.MinValue)]
    public void DecimalAndHexTextParse(string text, int expected)
    {
        Assert.Equal(PASSFAIL.PASS, AshUtil.GetDecOrHexInt(text, out int val));
        Assert.Equal(expected, val);
    }

    /// <summary>
    /// Decimal text gets no such wrap: 2147483648 is int.MaxValue + 1 and fails, as does the 33-bit
    /// 0x100000000. Every failure also sets val to 0.
    /// </summary>
    [Theory]
    [InlineData("0x100000000")]
    [InlineData("2147483648")]
    [InlineData("0x")]
    [InlineData("12a")]
    [InlineData("1.5")]
    [InlineData("")]
    [InlineData(null)]
    public void TextThatIsNoIntegerFailsWithZero(string text)
    {
        Assert.Equal(PASSFAIL.FAIL, AshUtil.GetDecOrHexInt(text, out int val));
        Assert.Equal(0, val);
    }

    [Fact]
    public void HexListsAddressesAndCountersParse()
    {
        // Tokens may be split by runs of spaces or by commas, and those without 0x are still hex
        // (1234 gives 0x1234); the bad token zz is left out and sets anyInvalid.
        List<uint> vals = AshUtil.GetHexArray("0x4A 1234,AB  zz", out bool anyInvalid);
        Assert.Equal(new uint[] { 0x4A, 0x1234, 0xAB }, vals);
        Assert.True(anyInvalid);

        Assert.Equal(PASSFAIL.PASS, AshUtil.ParseVarWinAddr("[0x40]", out uint address));
        Assert.Equal(0x40u, address);
        Assert.Equal(PASSFAIL.FAIL, AshUtil.ParseVarWinAddr("0x40", out _));   // a value, not an address

        // Bit 23 is copied upward: 0xFFFF80 has it set and gives -128, 0x7FFFFF is the largest
        // positive 24-bit value, and bits above 23 in the input make no difference.
        Assert.Equal(-128, AshUtil.SignExtend24(0xFFFF80));
        Assert.Equal(0x7FFFFF, AshUtil.SignExtend24(0x7FFFFF));
        Assert.Equal(-1, AshUtil.SignExtend24(0xFFFFFFFF));
    }

    [Fact]
    public void VersionsRoundTripAndCompareInOrder()
    {
        // The build letter comes back as its char code; "2.72" has no build part and fails.
        string stored = AshUtil.MakeVersionStringAssembly(2, 72, 'A');
        Assert.Equal(PASSFAIL.PASS, AshUtil.GetProductVersionFromString(stored, out int hi, out int lo, out int build));
        Assert.Equal((2, 72, 'A'), (hi, lo, (char)build));
        Assert.Equal(PASSFAIL.FAIL, AshUtil.GetProductVersionFromString("2.72", out _, out _, out _));

        // The minor number is padded to two digits, so 5 shows as 05.
        Assert.Equal("Version 2.05 Build C", AshUtil.MakeVersionStringVerbose(2, 5, 'C'));
        // The version is found inside the tool's banner line, and "2.60C" splits into 2, 60 and C.
        Assert.Equal(PASSFAIL.PASS, AshUtil.ParseETecVersionStr("ETEC C Compiler Version 2.60C, (c) 2020", out hi, out lo, out build));
        Assert.Equal((2, 60, 'C'), (hi, lo, (char)build));

        // PASS when the second version is the same or newer; the minor part outranks the build.
        Assert.Equal(PASSFAIL.PASS, AshUtil.VerifyVersion(2, 60, 'C', 2, 60, 'C'));
        Assert.Equal(PASSFAIL.PASS, AshUtil.VerifyVersion(2, 60, 'Z', 2, 61, 'A'));
        Assert.Equal(PASSFAIL.FAIL, AshUtil.VerifyVersion(3, 0, 'A', 2, 99, 'Z'));
    }

    [Fact]
    public void WaveformRangesAreMadeUsable()
    {
        float min = 5, max = 5;
        // Equal ends are pulled apart and FAIL reports the change: 5..5 becomes 5..6 with both
        // flags true, while with both false max stays at 2.5 and min moves below it. A range that
        // is already usable is only widened outward to whole numbers (0.4..9.2 to 0..10) and
        // passes.
        Assert.Equal(PASSFAIL.FAIL, AshUtil.RationalizeMinMax(true, true, ref min, ref max));
        Assert.Equal((5f, 6f), (min, max));

        min = 2.5f; max = 2.5f;
        Assert.Equal(PASSFAIL.FAIL, AshUtil.RationalizeMinMax(false, false, ref min, ref max));
        Assert.Equal(2.5f, max);
        Assert.True(min < max);

        min = 0.4f; max = 9.2f;
        Assert.Equal(PASSFAIL.PASS, AshUtil.RationalizeMinMax(true, true, ref min, ref max));
        Assert.Equal((0f, 10f), (min, max));

        float v = 3.4f;
        // 3.4 is moved to 3, and FAIL reports that it had to be moved.
        Assert.Equal(PASSFAIL.FAIL, AshUtil.PutOnIntegerBoundary(ref v));
        Assert.Equal(3f, v);
    }

    [Fact]
    public void StringsTravelAsNulTerminatedAsciiBuffers()
    {
        // With size 0 the buffer is the text plus one NUL; a larger size sets the length, while a
        // smaller one is ignored, so 10 characters still give 11 bytes. A non-ASCII character
        // becomes "?".
        byte[] fit = AshUtil.ConvertStringToByteArray("abc", 0);
        Assert.Equal(new byte[] { (byte)'a', (byte)'b', (byte)'c', 0 }, fit);
        Assert.Equal(2049, AshUtil.ConvertStringToByteArray("abc", 2049).Length);
        Assert.Equal(11, AshUtil.ConvertStringToByteArray("0123456789", 4).Length);   // never cut short
        Assert.Equal(new byte[] { 0 }, AshUtil.ConvertStringToByteArray(null, 0));
        Assert.Equal("a?c", AshUtil.ConvertByteArrayToString(AshUtil.ConvertStringToByteArray("a\u00e9c", 0)));

        // The library writes in place: the text ends at the first NUL, whatever follows.
        byte[] buf = AshUtil.ConvertStringToByteArray("", 8);
        buf[0] = (byte)'o'; buf[1] = (byte)'k'; buf[3] = (byte)'x';
        Assert.Equal("ok", AshUtil.ConvertByteArrayToString(buf));
        // Passes while a NUL remains in the buffer (buf[2] here); the full buffer below converts
        // completely but throws.
        AshUtil.CheckForBufferOverrun(buf);

        byte[] full = { (byte)'a', (byte)'b' };
        Assert.Equal("ab", AshUtil.ConvertByteArrayToString(full));
        Assert.Throws<InvalidOperationException>(() => AshUtil.CheckForBufferOverrun(full));
        Assert.Equal("", AshUtil.ConvertByteArrayToString(null));
    }

    [Fact]
    public void PackedDatesDecode()
    {
        // A packed value decodes to a date, and a field out of range gives DateTime.MinValue
        // instead of throwing.
        Assert.Equal(new DateTime(1990, 1, 1), AshUtil.UnEncodeDate(130416897));
        Assert.Equal(DateTime.MinValue, AshUtil.UnEncodeDate(0x07C60D01));   // month 13
    }
}

public class U96Tests
{
    /// <summary>
    /// T and AssertWords list the words most significant first, so each triple reads as one 96-bit
    /// number.
    /// </summary>
    static U96 T(uint most, uint middle, uint least) => new U96(most, middle, least);

    static void AssertWords(U96 t, uint most, uint middle, uint least)
    {
        Assert.Equal((most, middle, least), (t.Most, t.Middle, t.Least));
    }

    [Fact]
    public void AdditionCarriesAcrossWords()
    {
        // Third line: the Least words add to 2^32, giving 0 and a carry; Middle is 0x80000000 +
        // 0x80000000 + 1, giving 1 and a carry; Most is 1 + 2 + 1 = 4.
        AssertWords(T(0, 0, 0xFFFFFFFF) + T(0, 0, 1), 0, 1, 0);
        AssertWords(T(0, 0xFFFFFFFF, 0xFFFFFFFF) + T(0, 0, 1), 1, 0, 0);
        AssertWords(T(1, 0x80000000, 0x80000000) + T(2, 0x80000000, 0x80000000), 4, 1, 0);

        U96 sum = T(0xFFFFFFFF, 0xFFFFFFFF, 0xFFFFFFF0) + T(0, 0, 0x20);   // beyond 96 bits
        Assert.True(sum.IsOverflow());
    }

    [Fact]
    public void SubtractionBorrowsAcrossWords()
    {
        // Third line: Least 3 - 4 borrows, giving 0xFFFFFFFF; Middle 0 - 1 - 1 borrows, giving
        // 0xFFFFFFFE; Most 5 - 2 - 1 = 2.
        AssertWords(T(0, 1, 0) - T(0, 0, 1), 0, 0, 0xFFFFFFFF);
        AssertWords(T(1, 0, 0) - T(0, 0, 1), 0, 0xFFFFFFFF, 0xFFFFFFFF);
        AssertWords(T(5, 0, 3) - T(2, 1, 4), 2, 0xFFFFFFFE, 0xFFFFFFFF);

        U96 t = T(0, 0, 10);
        t -= T(0, 1, 0);                      // below zero stops at zero
        AssertWords(t, 0, 0, 0);
    }

    [Fact]
    public void ScalingMultipliesAndDividesAcrossWords()
    {
        // The int and uint operands both carry across words: 0x80000000 * 4 is 2^33, which is 2 in
        // Middle. Dividing 3 * 2^32 + 1 by 2 gives Middle 1 and Least 0x80000000, dropping the odd
        // 1.
        AssertWords(T(0, 0, 0x80000000) * 4, 0, 2, 0);
        AssertWords(T(0, 0x80000000, 0) * 2u, 1, 0, 0);
        AssertWords(T(1, 0, 0) / 2, 0, 0x80000000, 0);
        AssertWords(T(0, 3, 1) / 2u, 0, 1, 0x80000000);
        Assert.True((T(0x80000000, 0, 0) * 2).IsOverflow());

        U96 t = T(0, 0, 1000);
        // 1000 * 3 / 4 = 750; the compound operators give the same words as the binary ones.
        t *= 3;
        t /= 4;
        AssertWords(t, 0, 0, 750);
        Assert.Throws<DivideByZeroException>(() => t / 0);
    }

    [Fact]
    public void ComparisonsRankTheMostSignificantWordFirst()
    {
        // Any larger word outranks everything in the words below it.
        Assert.True(T(0, 1, 0) > T(0, 0, 0xFFFFFFFF));
        Assert.True(T(1, 0, 0) > T(0, 0xFFFFFFFF, 0xFFFFFFFF));
        Assert.True(T(0, 2, 5) <= T(0, 2, 5));
        Assert.True(T(0, 2, 5) >= T(0, 2, 5));
        Assert.False(T(0, 2, 5) < T(0, 2, 5));

        // Equality is by value, and null is only equal to null.
        Assert.True(T(0, 2, 5) == T(0, 2, 5));
        U96 none = null;
        Assert.True(none == null);
        Assert.True(T(0, 0, 0) != none);

        U96 min = T(0, 0, 10), max = T(0, 0, 20), inside = T(0, 0, 15);
        // When the value lies in range, the very same object comes back; above the range the
        // result equals max.
        Assert.Same(inside, U96.MinMax(min, inside, max));
        Assert.Equal(max, U96.MinMax(min, T(0, 1, 0), max));
    }

    [Fact]
    public void TimesSplitIntoEngineeringUnitsAndText()
    {
        // 1,234.567891234 seconds = 1 ks, 234 s, 567 ms, 891 us, 234 ns (+ fs dropped)
        U96 t = new U96();
        // WriteUnits takes femtoseconds: 1234567891234567 * 1000 fs is 1234.567891234567 s.
        t.WriteUnits(1234567891234567.0 * 1000);
        t.GetEngineeringUnits(out Engineering_Units eu);
        Assert.Equal((1, 234, 567, 891, 234), (eu.KS, eu.SEC, eu.MS, eu.US, eu.NS));

        U96 us2250 = new U96();
        // At 10^9 fs per microsecond, 523 * 2^32 + 3,732,104,192 = 2,250,000,000,000.
        us2250.WriteMicroSeconds(2250);
        AssertWords(us2250, 0, 523, 3732104192);     // 2,250,000,000,000 fs

        var cs = new Clock_String();
        Assert.Equal("2,250.000 us", us2250.ReadDefaultTimeStr(IncludeUnits.TimeUnitsYes));
        // 10 and 0 are the digits before and after the point: 2,250,000 ns is padded to ten digits
        // and given commas. unit still returns the unit's name when the text leaves it out.
        Assert.Equal("0,002,250,000", cs.ReadTimeStr(ref us2250, TimeUnits.TimeUnitsNs, 10, 0,
            IncludeUnits.TimeUnitsNo, IncludeCommas.TimeCommasYes, out string unit));
        Assert.Equal("ns", unit);

        // Digits past the last one shown are cut off, not rounded.
        U96 almost = T(0, 0, 999999999);
        // 999,999,999 fs is 0.999999999 us; with one digit before the point and two after, it
        // shows 0.99, where rounding would give 1.00.
        Assert.Equal("0.99", cs.ReadTimeStr(ref almost, TimeUnits.TimeUnitsUs, 1, 2,
            IncludeUnits.TimeUnitsNo, IncludeCommas.TimeCommasNo, out _));

        // 10,000,000 fs is the 10 ns period; WriteClockTicks takes the high word first.
        var ticks = new Clock_Data(10000000);              // 10 ns clock
        ticks.WriteClockTicks(1, 0);                        // 2^32 ticks
        Assert.Equal("4294967296", cs.ReadClockTicksNoComma(ref ticks));
    }
}

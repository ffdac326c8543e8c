// The resources and data files the program reads, each read through the program's own reader: the
// images of Properties.Resources, the embedded script and MC33816 register syntax that MainForm
// parses at start-up, the embedded samples, the predefined register windows and the circuit
// layouts that the build copies beside the exe.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using DevTool;
using Xunit;

public class ResourceFileTests
{
    /// <summary>
    /// Resets the flag that Gasket.Bug and Gasket.FatalBug set, runs the action and returns the flag.
    /// </summary>
    static bool RaisesBug(Action action)
    {
        // The flag is private to CmdLine, so it is reached by reflection; a null FieldInfo here
        // would mean the field could not be found by that name and binding.
        FieldInfo flag = typeof(CmdLine).GetField("_isAnyGasketBug", BindingFlags.NonPublic | BindingFlags.Static);
        // Clearing the flag first means a bug raised by an earlier test cannot make this action
        // look faulty. Only the action's own calls can set it.
        flag.SetValue(null, false);
        action();
        // If the action throws, the exception propagates and the flag is never read, so the test
        // fails on the exception instead.
        return (bool)flag.GetValue(null);
    }

    /// <summary>
    /// CRLF pairs become LF so that text written by the parse and the copies beside the exe compare
    /// equal whatever line endings each has; for example "a\r\nb" becomes "a\nb", while a lone "\r"
    /// is left as it is.
    /// </summary>
    static string Lf(string text) => text.Replace("\r\n", "\n");

    [Fact]
    public void ImagesIconsAndCursorsLoadFromTheResources()
    {
        Assert.Equal(new Size(16, 16), DevTool.Properties.Resources.ScopeFind.Size);
        Assert.Equal(new Size(16, 16), DevTool.Properties.Resources.DevToolAppIcon.Size);
        // CursorDragging is a byte array, so it is wrapped in a stream for the Cursor constructor;
        // disposing the cursor releases its handle.
        using (var cursor = new Cursor(new MemoryStream(DevTool.Properties.Resources.CursorDragging)))
        {
            Assert.Equal(new Size(32, 32), cursor.Size);
        }
    }

    [Theory]
    [InlineData(typeof(MainForm), "ProjectImageList.ImageStream", 5)]
    [InlineData(typeof(TraceWinDlg), "TraceImageList.ImageStream", 4)]
    [InlineData(typeof(RegisterWindowDlg), "TraceImageList.ImageStream", 4)]
    [InlineData(typeof(CheckForUpdatesDlg), "imageList1.ImageStream", 2)]
    [InlineData(typeof(GtmConfigDlg), "imageList1.ImageStream", 2)]
    public void FormImageListsHoldTheImagesTheirDesignersName(Type form, string key, int count)
    {
        // The designer code sets ImageStream from the form's resources, then names each image by index.
        var stream = (ImageListStreamer)new System.ComponentModel.ComponentResourceManager(form).GetObject(key);
        using (var images = new ImageList())
        {
            // Assigning ImageStream loads every image the streamer holds into the list, which is
            // what the count below checks.
            images.ImageStream = stream;
            Assert.Equal(count, images.Images.Count);
            // As the designer code does, the key is set by index; SetKeyName throws for an index
            // outside the list, so this also proves the last index the designer names exists.
            images.Images.SetKeyName(count - 1, "last.png");
        }
    }

    [Fact]
    public void ScriptSyntaxPassesTheStartUpParse()
    {
        var syntax = new ScriptSyntax();
        // Starting from FAIL means a lambda that never assigns the result still fails the PASS
        // check.
        PASSFAIL result = PASSFAIL.FAIL;
        // As MainForm's constructor parses it: checked against the simulator's command table.
        Assert.False(RaisesBug(() => result = syntax.ParseSyntax("DevTool.ScriptSyntax.xml", true, null, null)));
        Assert.Equal(PASSFAIL.PASS, result);

        // The commands the program's own texts name.
        foreach (string command in new[] { "print", "exit", "set_clk_period", "set_cpu_frequency", "wait_time", "at_time",
                                           "verify_val", "verify_version", "verify_version_ex", "set_ebehavior_pin_tolerance" })
        {
            Assert.True(syntax.IsCmd("ETPU_SIM", command), command);
        }
        // The same command name is accepted under ETPU_SIM but rejected under SIM32, so IsCmd
        // answers per target name, not for the whole syntax.
        Assert.False(syntax.IsCmd("SIM32", "set_ebehavior_pin_tolerance"));

        // exit's argument is one of its enumeration's literals, the pass/fail a run ends with.
        Assert.Equal(PASSFAIL.PASS, syntax.GetAutoCompleteList("GTM", "exit", 0, out List<string> literals));
        Assert.Equal(new[] { "PASS", "FAIL" }, literals);
        // Index 0 is the command's first argument; the call reports its declared type through the
        // out parameter.
        Assert.Equal(PASSFAIL.PASS, syntax.GetCmdParamType("MC33816", "verify_version_ex", 0, out GasketSymbolType type));
        Assert.Equal(GasketSymbolType.GST_Enum, type);
    }

    [Fact]
    public void RegisterSyntaxPassesTheStartUpParse()
    {
        var syntax = new ScriptSyntax();
        PASSFAIL result = PASSFAIL.FAIL;
        // Unlike the script syntax parse, the second argument is false here.
        Assert.False(RaisesBug(() => result = syntax.ParseSyntax("DevTool.Mc33816RegisterSyntax.xml", false, null, null)));
        Assert.Equal(PASSFAIL.PASS, result);

        // Every address of a register gets its own read and write command, for MC33816 scripts only.
        Assert.True(syntax.IsCmd("MC33816", "x18C_Vds_threshold_ls_RD"));
        Assert.True(syntax.IsCmd("MC33816", "x18D_Vds_threshold_ls_WR"));
        Assert.False(syntax.IsCmd("ETPU_SIM", "x18E_Hs_slewrate_WR"));
        // The tooltip receives the argument text "0x12" and shows the value widened to four hex
        // digits, "0x0012".
        Assert.Contains("write value = 0x0012", syntax.GetToolTip("MC33816", "x18E_Hs_slewrate_WR", "", -1, new List<string> { "0x12" }));
    }

    [Fact]
    public void ShippedHeadersAreWhatTheSyntaxParseWrites()
    {
        // The "N" format gives 32 hex digits without dashes, so each run writes into a fresh
        // directory and runs do not collide.
        string dir = Path.Combine(Path.GetTempPath(), "ResourceFileTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            // Include/Mc33816_registers.h beside the exe: the register helper macros.
            string macroHeader = Path.Combine(dir, "Mc33816_registers.h");
            // The third argument is the path the register macro header is written to; the fourth,
            // null here, skips the declarations output.
            Assert.Equal(PASSFAIL.PASS, new ScriptSyntax().ParseSyntax("DevTool.Mc33816RegisterSyntax.xml", false, macroHeader, null));
            Assert.Equal(Lf(File.ReadAllText(macroHeader)),
                         Lf(File.ReadAllText(Path.Combine(FileName.ExeDir.Read(), "Include", "Mc33816_registers.h"))));

            // The embedded script declarations of each target, which the script build reads.
            Assert.Equal(PASSFAIL.PASS, new ScriptSyntax().ParseSyntax("DevTool.ScriptSyntax.xml", false, null, Path.Combine(dir, "ScriptDecls.h")));
            foreach (GasketTargetType target in new[] { GasketTargetType.GTT_SIM_ETPU, GasketTargetType.GTT_SIM32,
                                                         GasketTargetType.GTT_MC33816, GasketTargetType.GTT_GTM })
            {
                // The test expects one file per target, named ScriptDecls_ plus the target's
                // script name, beside the requested path; Single fails if there are none or
                // several.
                string written = Directory.GetFiles(dir, "ScriptDecls_" + LookupTargetInfo.GetScriptTargetNameStr(target) + ".h").Single();
                Assert.Equal(Lf(File.ReadAllText(written)), Lf(LookupTargetInfo.GetScriptDeclarationsStr(target)));
            }
        }
        finally
        {
            // Recursive delete removes the written headers even when an assertion above has
            // thrown.
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void EverySampleOfTheSampleTableIsEmbedded()
    {
        // The diagnostics run as a plain Action, and the test passes only if they raise no Gasket
        // bug.
        Assert.False(RaisesBug(CreateSampleFile.RunInternalDiagnostics));
    }

    [Theory]
    [InlineData("c")]
    [InlineData("h")]
    [InlineData("psc")]
    public void StateMachineSamplesTakeTheMachineName(string extension)
    {
        // MainForm writes these with TextWriter.Write(format, name): braces of the code are doubled.
        var sample = new StreamReader(typeof(ScriptSyntax).Assembly.GetManifestResourceStream("DevTool.Samples.SampleStateMachine." + extension));
        var writer = new StringWriter();
        // Write(format, arg) follows String.Format rules: each {0} becomes "Pump" and each doubled
        // brace becomes one brace. A single unmatched brace in a sample would throw
        // FormatException.
        writer.Write(sample.ReadToEnd(), "Pump");
        Assert.Contains("Pump", writer.ToString());
        Assert.DoesNotContain("{0}", writer.ToString());
    }

    /// <summary>
    /// Matches name="val" pairs whose name and value are both word characters, so type="U8" is
    /// captured, but a value containing a space or a dot is not.
    /// </summary>
    static readonly Regex FieldPair = new Regex(@"(?<name>[\w]+)=""(?<val>[\w]+)""");

    [Fact]
    public void EveryPredefinedWindowReadsAsItsTargetWithKnownFields()
    {
        int windows = 0;
        foreach (GasketTargetType target in Enum.GetValues(typeof(GasketTargetType)))
        {
            foreach (FAST_TEXT_WIN_TYPE winType in Enum.GetValues(typeof(FAST_TEXT_WIN_TYPE)))
            {
                // Only combinations whose lookup passes and whose file has the WinDef extension,
                // compared ignoring case, are checked; every other pair of enum values is skipped.
                if (RegisterWindowLookup.LookupFileName(target, winType, out FileName fileName) != PASSFAIL.PASS ||
                    !AshUtil.StrEqualsCaseIgnore(fileName.Extension, "WinDef"))
                {
                    continue;
                }
                windows++;
                Assert.True(fileName.IsExist, fileName.Read());
                // The target written in the file must match the target the lookup was made for.
                Assert.Equal(target, RegisterWindow.GetTargetTypeFromWinDefFile(fileName));

                // Each field line names an element of the register window catalogue, as CreateNewField looks it up.
                foreach (string line in File.ReadAllLines(fileName.Read()).Where(l => l.StartsWith("@@ASH@@FIELD@@")))
                {
                    var pairs = FieldPair.Matches(line).Cast<Match>()
                                         .Select(m => new NameAndVal(m.Groups["name"].Value, m.Groups["val"].Value)).ToList();
                    // A null result means no catalogue element matched the pairs; the message
                    // names the file and the offending line.
                    Assert.True(RegisterWindowLookup.LookupElementInfo(pairs) != null, fileName.Name + ": " + line);
                }
            }
        }
        // The total across all targets and window types is fixed, so adding or dropping a WinDef
        // mapping changes this count.
        Assert.Equal(21, windows);
    }

    [Theory]
    [InlineData("zzz_MotorModel.CircuitXml")]
    [InlineData("zzz_DcDcConverter.CircuitXml")]
    [InlineData("zzz_Injector.CircuitXml")]
    [InlineData("zzz_HBridge.CircuitXml")]
    [InlineData("zzz_LoadHighSide.CircuitXml")]
    [InlineData("zzz_LoadHighSideRegulated.CircuitXml")]
    [InlineData("zzz_LoadLowSide.CircuitXml")]
    [InlineData("zzz_LoadLowSideRegulated.CircuitXml")]
    [InlineData("zzz_HighSideDriver.CircuitXml")]
    [InlineData("zzz_LowSideDriver.CircuitXml")]
    [InlineData("zzz_CurrentSenseBlock.CircuitXml")]
    public void EveryCircuitOfTheViewMenuNamesItsPictureAndKnownElements(string circuit)
    {
        var file = new FileName(Path.Combine(FileName.ExeDir.Read(), "Circuits", circuit));
        Assert.True(file.IsExist, file.Read());

        var doc = new XmlDocument();
        doc.Load(file.Read());
        // The picture is the root's picture_file child; if that child is missing, picture is null
        // and reading its attribute throws.
        XmlElement picture = (XmlElement)doc.DocumentElement.SelectSingleNode("picture_file");
        var image = new FileName();
        // MakeNewFilename builds the image's name from the circuit file and the name attribute.
        image.MakeNewFilename(file, picture.GetAttribute("name"));
        // FromFile throws if the file is missing or not an image; the using block releases the
        // file afterwards.
        using (Image loaded = Image.FromFile(image.Read()))
        {
            Assert.True(loaded.Width > 0);
        }

        // The element kinds CircuitWin.MakeElement builds a box for.
        var boxKinds = new[] { ElementType.U1, ElementType.U2, ElementType.U3, ElementType.U4, ElementType.U5,
                               ElementType.U6, ElementType.U7, ElementType.U8, ElementType.U12, ElementType.Str };
        XmlNodeList elements = doc.DocumentElement.SelectNodes("element");
        Assert.NotEmpty(elements.Cast<XmlElement>());
        foreach (XmlElement element in elements)
        {
            // Parsing ignores case and throws on an unknown name, which fails the test for that
            // element.
            var type = (SETTING_ACCESS_DATA_TYPE)Enum.Parse(typeof(SETTING_ACCESS_DATA_TYPE), element.GetAttribute("type"), true);
            // The parsed value is discarded; the call only proves the align attribute names a
            // HorizontalAlignment member.
            Enum.Parse(typeof(HorizontalAlignment), element.GetAttribute("align"), true);
            // The data type is mapped to its element kind, which must be one CircuitWin can draw a
            // box for.
            Assert.Contains(WinElementMgr.GetElementType(type), boxKinds);
        }
    }
}

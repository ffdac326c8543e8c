/*
 * Small helpers used all over the program: string compares, range clamps, number parsing and
 * formatting, the NUL-terminated byte buffers that carry strings to and from the simulator library,
 * product version strings, keystroke tests, a few control and screen geometry helpers, worker
 * threads and child-process clean-up. The class sits in the global namespace so that every caller
 * reaches it without a using line. IsDec, IsHex, IsValidStr and the two StrEquals compares can also
 * be called on a string ("name".StrEqualsCaseIgnore("x")) through AshUtilStringExtensions; they are
 * kept out of AshUtil itself because "using static AshUtil" does not bring extension methods in as
 * plain names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DevTool;
using U96 = BrateRen.U96;

public static class AshUtil
{
    //=========================================================================================
    // Strings
    //=========================================================================================

    /// <summary>
    /// A string is valid when it is neither null nor empty; a string of spaces counts as valid.
    /// </summary>
    public static bool IsValidStr(string str)
    {
        return !string.IsNullOrEmpty(str);
    }

    public static bool StrEqualsCaseIgnore(string str1, string str2)
    {
        return string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
    }

    public static bool StrEqualsCaseSensitive(string str1, string str2)
    {
        return string.Equals(str1, str2, StringComparison.Ordinal);
    }

    /// <summary>
    /// Compares length characters of str1 from index1 with those of str2 from index2, ignoring
    /// case; as String.Compare, a string that ends sooner compares unequal.
    /// </summary>
    public static bool StrEqualsCaseIgnore(string str1, int index1, string str2, int index2, int length)
    {
        if (str1 == null || str2 == null)
            return false;
        return string.Compare(str1, index1, str2, index2, length, StringComparison.OrdinalIgnoreCase) == 0;
    }

    /// <summary>
    /// "Uns" is the unsigned, case-insensitive compare.
    /// </summary>
    public static bool StrEqualsUns(string str1, string str2)
    {
        return StrEqualsCaseIgnore(str1, str2);
    }

    /// <summary>
    /// "Signed" is the case-sensitive compare.
    /// </summary>
    public static bool StrEqualsSigned(string str1, string str2)
    {
        return StrEqualsCaseSensitive(str1, str2);
    }

    /// <summary>
    /// Case-insensitive membership test.
    /// </summary>
    public static bool IsStringInListUns(string str, List<string> list)
    {
        return list != null && list.Any(s => StrEqualsCaseIgnore(s, str));
    }

    /// <summary>
    /// Strips the first and last character, e.g. the quotes or angle brackets around an include
    /// name: "&lt;stdio.h&gt;" gives "stdio.h". Text shorter than two characters gives "".
    /// </summary>
    public static string RemoveOuterChars(string str)
    {
        if (str == null || str.Length < 2)
            return "";
        return str.Substring(1, str.Length - 2);
    }

    /// <summary>
    /// Makes control characters and backslashes visible: a backslash becomes \\, and carriage
    /// return, newline and tab become \r, \n and \t.
    /// </summary>
    public static void AddEscapeSequences(ref string str)
    {
        if (str == null)
            return;
        str = str.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
    }

    /// <summary>
    /// Breaks every line longer than width at the last space that keeps it within width. Existing
    /// line breaks are kept, and a word longer than width stays whole on its own line.
    /// </summary>
    public static string WordWrap(string text, int width)
    {
        if (text == null)
            return "";
        List<string> outLines = new List<string>();
        foreach (string line in Regex.Split(text, "\r\n|\r|\n"))
        {
            string rest = line;
            while (rest.Length > width)
            {
                int breakAt = rest.LastIndexOf(' ', width);
                if (breakAt <= 0)
                {
                    breakAt = rest.IndexOf(' ', width);
                    if (breakAt < 0)
                        break;
                }
                outLines.Add(rest.Substring(0, breakAt).TrimEnd());
                rest = rest.Substring(breakAt + 1).TrimStart(' ');
            }
            outLines.Add(rest);
        }
        return string.Join(Environment.NewLine, outLines);
    }

    /// <summary>
    /// Current time of day as HH:mm:ss.
    /// </summary>
    public static string GetConciseCurrentTime()
    {
        return DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
    }

    //=========================================================================================
    // Range clamps: each returns val when it lies within [min, max], otherwise the bound it
    // passed, so "val == MinMaxX(min, val, max)" is the in-range test used by callers.
    //=========================================================================================

    public static int MinMaxInt(int min, int val, int max)
    {
        return val < min ? min : (val > max ? max : val);
    }

    public static uint MinMaxUint(uint min, uint val, uint max)
    {
        return val < min ? min : (val > max ? max : val);
    }

    public static long MinMaxInt64(long min, long val, long max)
    {
        return val < min ? min : (val > max ? max : val);
    }

    public static float MinMaxFloat(float min, float val, float max)
    {
        return val < min ? min : (val > max ? max : val);
    }

    public static double MinMaxDouble(double min, double val, double max)
    {
        return val < min ? min : (val > max ? max : val);
    }

    /// <summary>
    /// Returns val itself when it lies in [min, max], otherwise a copy of the bound.
    /// </summary>
    public static U96 MinMaxU96(U96 min, U96 val, U96 max)
    {
        return U96.MinMax(min, val, max);
    }

    /// <summary>
    /// A copy of the smaller time, so later changes to the result leave both inputs alone.
    /// </summary>
    public static U96 MinU96(U96 a, U96 b)
    {
        return new U96(a <= b ? a : b);
    }

    /// <summary>
    /// A copy of the larger time.
    /// </summary>
    public static U96 MaxU96(U96 a, U96 b)
    {
        return new U96(a >= b ? a : b);
    }

    /// <summary>
    /// Makes a waveform's vertical range usable. Values that are not finite become 0. For integer
    /// data min is rounded down and max up. When the span is then smaller than the least one (1 for
    /// integers, a small fraction otherwise), max is moved up from min when isAdjustMax is set, and
    /// min is moved down from max when it is not. FAIL reports that a value had to be replaced or
    /// the span repaired; the values are usable either way.
    /// </summary>
    public static PASSFAIL RationalizeMinMax(bool isInteger, bool isAdjustMax, ref float min, ref float max)
    {
        PASSFAIL ret = PASSFAIL.PASS;
        if (float.IsNaN(min) || float.IsInfinity(min))
        {
            min = 0;
            ret = PASSFAIL.FAIL;
        }
        if (float.IsNaN(max) || float.IsInfinity(max))
        {
            max = 0;
            ret = PASSFAIL.FAIL;
        }
        if (isInteger)
        {
            min = (float)Math.Floor(min);
            max = (float)Math.Ceiling(max);
        }

        float minSpan = isInteger ? 1.0f : Math.Max(0.001f, Math.Max(Math.Abs(min), Math.Abs(max)) * 1.0e-5f);
        if (max - min < minSpan)
        {
            if (isAdjustMax)
                max = min + minSpan;
            else
                min = max - minSpan;
            ret = PASSFAIL.FAIL;
        }
        return ret;
    }

    /// <summary>
    /// Rounds val to the nearest whole number. FAIL means it was not whole (or not a number, which
    /// becomes 0).
    /// </summary>
    public static PASSFAIL PutOnIntegerBoundary(ref float val)
    {
        if (float.IsNaN(val) || float.IsInfinity(val))
        {
            val = 0;
            return PASSFAIL.FAIL;
        }
        float rounded = (float)Math.Round(val);
        if (rounded == val)
            return PASSFAIL.PASS;
        val = rounded;
        return PASSFAIL.FAIL;
    }

    //=========================================================================================
    // Numbers
    //=========================================================================================

    /// <summary>
    /// Hex means a 0x or 0X prefix followed by one or more hex digits, surrounding spaces allowed.
    /// </summary>
    public static bool IsHex(string str)
    {
        if (str == null)
            return false;
        string s = str.Trim();
        if (s.Length < 3 || s[0] != '0' || (s[1] != 'x' && s[1] != 'X'))
            return false;
        for (int i = 2; i < s.Length; i++)
        {
            if (!Uri.IsHexDigit(s[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Decimal means an optional sign followed by one or more digits, surrounding spaces allowed.
    /// </summary>
    public static bool IsDec(string str)
    {
        if (str == null)
            return false;
        string s = str.Trim();
        int start = (s.Length > 0 && (s[0] == '-' || s[0] == '+')) ? 1 : 0;
        if (s.Length <= start)
            return false;
        for (int i = start; i < s.Length; i++)
        {
            if (s[i] < '0' || s[i] > '9')
                return false;
        }
        return true;
    }

    public static bool IsLeadingMinus(string str)
    {
        return str != null && str.TrimStart().StartsWith("-", StringComparison.Ordinal);
    }

    /// <summary>
    /// Reads decimal ("-12") or hex ("0x1F") text. Hex takes up to eight digits and keeps the bit
    /// pattern, so 0xFFFFFFFF gives -1. On FAIL val is 0.
    /// </summary>
    public static PASSFAIL GetDecOrHexInt(string str, out int val)
    {
        val = 0;
        if (IsHex(str))
        {
            uint u;
            if (uint.TryParse(str.Trim().Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out u))
            {
                val = unchecked((int)u);
                return PASSFAIL.PASS;
            }
        }
        else if (IsDec(str))
        {
            if (int.TryParse(str.Trim(), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out val))
                return PASSFAIL.PASS;
            val = 0;
        }
        return PASSFAIL.FAIL;
    }

    /// <summary>
    /// "0x" plus upper-case hex digits when isHex, plain decimal otherwise.
    /// </summary>
    public static string GetDecOrHexStr(int val, bool isHex)
    {
        return isHex ? "0x" + val.ToString("X", CultureInfo.InvariantCulture) : val.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Every comma- or white-space-separated token read as hex, with or without 0x: "0x4A 1234, AB"
    /// gives 0x4A, 0x1234, 0xAB. Tokens that are not hex are left out and reported through
    /// isAnyInvalidHex.
    /// </summary>
    public static List<uint> GetHexArray(string str, out bool isAnyInvalidHex)
    {
        List<uint> ret = new List<uint>();
        isAnyInvalidHex = false;
        if (str == null)
            return ret;
        foreach (string token in str.Split(new[] { ' ', '\t', '\r', '\n', ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string digits = (token.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) ? token.Substring(2) : token;
            uint val;
            if (digits.Length > 0 && uint.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out val))
                ret.Add(val);
            else
                isAnyInvalidHex = true;
        }
        return ret;
    }

    /// <summary>
    /// Reads a floating-point number in the user's number format. On FAIL val is 0.
    /// </summary>
    public static PASSFAIL GetDouble(string str, out double val)
    {
        if (str != null && double.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out val))
            return PASSFAIL.PASS;
        val = 0;
        return PASSFAIL.FAIL;
    }

    /// <summary>
    /// Sign-extends the low 24 bits: 0xFFFF80 gives -128, 0x000080 gives 128.
    /// </summary>
    public static int SignExtend24(uint val)
    {
        return unchecked((int)(val << 8)) >> 8;
    }

    /// <summary>
    /// A byte count in K: 4096 gives "4K", 1536 gives "1.5K".
    /// </summary>
    public static string GetMemoryKStr(int bytes)
    {
        if (bytes % 1024 == 0)
            return (bytes / 1024).ToString(CultureInfo.InvariantCulture) + "K";
        return (bytes / 1024.0).ToString("0.##", CultureInfo.InvariantCulture) + "K";
    }

    /// <summary>
    /// part as a percentage of total, e.g. "25%" or "0.5%". A total of zero or less gives "0%" and
    /// FAIL.
    /// </summary>
    public static PASSFAIL GetPercentStr(int part, int total, out string percentStr)
    {
        if (total <= 0)
        {
            percentStr = "0%";
            return PASSFAIL.FAIL;
        }
        double percent = (100.0 * part) / total;
        percentStr = percent.ToString("0.#", CultureInfo.InvariantCulture) + "%";
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// The address shown in a variable window's Address column, which Gasket wraps in brackets:
    /// "[0x40]" gives 0x40. Text without a bracketed hex address, such as a value "0x40", fails.
    /// </summary>
    public static PASSFAIL ParseVarWinAddr(string str, out uint address)
    {
        address = 0;
        if (str == null)
            return PASSFAIL.FAIL;
        Match m = Regex.Match(str.Trim(), @"^\[[^\]]*?0[xX](?<hex>[0-9A-Fa-f]{1,8})[^\]]*\]$");
        if (m.Success && uint.TryParse(m.Groups["hex"].Value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out address))
            return PASSFAIL.PASS;
        address = 0;
        return PASSFAIL.FAIL;
    }

    /// <summary>
    /// Channel numbers match only when they are equal.
    /// </summary>
    public static bool IsETpuChanNumMatch(int chanNum1, int chanNum2)
    {
        return chanNum1 == chanNum2;
    }

    /// <summary>
    /// Parses an enum name, ignoring case; anything else gives defaultVal.
    /// </summary>
    public static T ParseEnum<T>(string str, T defaultVal) where T : struct
    {
        T val;
        if (str != null && Enum.TryParse(str.Trim(), true, out val) && Enum.IsDefined(typeof(T), val))
            return val;
        return defaultVal;
    }

    /// <summary>
    /// As above, with the default given by name.
    /// </summary>
    public static T ParseEnum<T>(string str, string defaultStr) where T : struct
    {
        return ParseEnum<T>(str, ParseEnum<T>(defaultStr, default(T)));
    }

    /// <summary>
    /// Packed dates are (year &lt;&lt; 16) | (month &lt;&lt; 8) | day, so 0x07C60101 is 1 January 1990.
    /// A word that is no calendar date gives DateTime.MinValue.
    /// </summary>
    public static DateTime UnEncodeDate(uint packedDate)
    {
        int year = (int)(packedDate >> 16);
        int month = (int)((packedDate >> 8) & 0xFF);
        int day = (int)(packedDate & 0xFF);
        try
        {
            return new DateTime(year, month, day);
        }
        catch (ArgumentOutOfRangeException)
        {
            return DateTime.MinValue;
        }
    }

    //=========================================================================================
    // Byte buffers for the simulator library: C strings, ASCII, NUL-terminated, written in place.
    //=========================================================================================

    /// <summary>
    /// The string's ASCII bytes followed by NUL, in a buffer of capacity bytes, or just large
    /// enough when capacity is 0 or too small. Null is taken as "". Characters outside ASCII become
    /// '?'.
    /// </summary>
    public static byte[] ConvertStringToByteArray(string str, int capacity)
    {
        byte[] strBytes = Encoding.ASCII.GetBytes(str ?? "");
        byte[] buf = new byte[Math.Max(capacity, strBytes.Length + 1)];
        Array.Copy(strBytes, buf, strBytes.Length);
        return buf;
    }

    /// <summary>
    /// The text up to the first NUL, or the whole buffer when there is none. Null gives "".
    /// </summary>
    public static string ConvertByteArrayToString(byte[] buf)
    {
        if (buf == null)
            return "";
        int len = Array.IndexOf(buf, (byte)0);
        if (len < 0)
            len = buf.Length;
        return Encoding.ASCII.GetString(buf, 0, len);
    }

    /// <summary>
    /// After the library has written into a buffer it must still hold a NUL; one without throws,
    /// which the Gasket wrapper reports as an internal bug.
    /// </summary>
    public static void CheckForBufferOverrun(byte[] buf)
    {
        if (buf != null && Array.IndexOf(buf, (byte)0) < 0)
            throw new InvalidOperationException("Buffer overrun: no NUL terminator in a " + buf.Length + " byte buffer");
    }

    //=========================================================================================
    // Versions: (hi, lo, build character code), e.g. 2, 72, 'A' is Version 2.72 Build A.
    //=========================================================================================

    /// <summary>
    /// The simulator suite's version as the library reports it.
    /// </summary>
    public static PASSFAIL GetProductVersion(out int major, out int minor, out int build)
    {
        PASSFAIL ret = Gasket.GetLicenseInfo(out _, out _, out _, out _, out _, out _,
            out uint versionHi, out uint versionLo, out uint versionChar,
            out _, out _, out _, out _, out _, out _);
        major = (int)versionHi;
        minor = (int)versionLo;
        build = (int)versionChar;
        return ret;
    }

    /// <summary>
    /// "2.72.65": the form written into project files and read back by
    /// GetProductVersionFromString.
    /// </summary>
    public static string MakeVersionStringAssembly(int major, int minor, int build)
    {
        return major.ToString(CultureInfo.InvariantCulture) + "." + minor.ToString(CultureInfo.InvariantCulture) + "." + build.ToString(CultureInfo.InvariantCulture);
    }

    public static PASSFAIL GetProductVersionFromString(string str, out int major, out int minor, out int build)
    {
        major = minor = build = 0;
        if (str == null)
            return PASSFAIL.FAIL;
        string[] parts = str.Trim().Split('.');
        if (parts.Length == 3
            && int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out major)
            && int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minor)
            && int.TryParse(parts[2], NumberStyles.None, CultureInfo.InvariantCulture, out build))
        {
            return PASSFAIL.PASS;
        }
        major = minor = build = 0;
        return PASSFAIL.FAIL;
    }

    /// <summary>
    /// "2.60C"; minor is given two digits.
    /// </summary>
    public static string MakeVersionStringMiddling(int major, int minor, int buildChar)
    {
        return major.ToString(CultureInfo.InvariantCulture) + "." + minor.ToString("00", CultureInfo.InvariantCulture) + (char)buildChar;
    }

    /// <summary>
    /// "Version 2.72 Build A", the wording of the published release notes.
    /// </summary>
    public static string MakeVersionStringVerbose(int major, int minor, int buildChar)
    {
        return "Version " + major.ToString(CultureInfo.InvariantCulture) + "." + minor.ToString("00", CultureInfo.InvariantCulture) + " Build " + (char)buildChar;
    }

    /// <summary>
    /// PASS when version (hi, lo, build) is not later than refVersion, i.e. the second version is
    /// the same or newer: a minimum version first and an actual one second passes when the actual
    /// one is good enough.
    /// </summary>
    public static PASSFAIL VerifyVersion(int hi, int lo, int build, int refHi, int refLo, int refBuild)
    {
        long version = ((long)hi << 32) | ((long)(uint)lo << 16) | (uint)build;
        long refVersion = ((long)refHi << 32) | ((long)(uint)refLo << 16) | (uint)refBuild;
        return version <= refVersion ? PASSFAIL.PASS : PASSFAIL.FAIL;
    }

    /// <summary>
    /// Reads the compiler's "-version" output, e.g. "ETEC Compiler Version 2.60C" or "... Version
    /// 2.60 Build C": the first hi.lo followed by a build letter.
    /// </summary>
    public static PASSFAIL ParseETecVersionStr(string str, out int hi, out int lo, out int buildChar)
    {
        hi = lo = buildChar = 0;
        if (str == null)
            return PASSFAIL.FAIL;
        Match m = Regex.Match(str, @"(?<hi>[0-9]+)\.(?<lo>[0-9]+)\s*(Build\s+)?(?<build>[A-Za-z])\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        if (!m.Success)
            return PASSFAIL.FAIL;
        hi = int.Parse(m.Groups["hi"].Value, CultureInfo.InvariantCulture);
        lo = int.Parse(m.Groups["lo"].Value, CultureInfo.InvariantCulture);
        buildChar = char.ToUpperInvariant(m.Groups["build"].Value[0]);
        return PASSFAIL.PASS;
    }

    //=========================================================================================
    // Keys
    //=========================================================================================

    public static bool IsCopyKeys(Keys keyData)
    {
        return keyData == (Keys.Control | Keys.C) || keyData == (Keys.Control | Keys.Insert);
    }

    public static bool IsPasteKeys(Keys keyData)
    {
        return keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert);
    }

    public static bool IsCutKeys(Keys keyData)
    {
        return keyData == (Keys.Control | Keys.X) || keyData == (Keys.Shift | Keys.Delete);
    }

    public static bool IsUndoKeys(Keys keyData)
    {
        return keyData == (Keys.Control | Keys.Z);
    }

    /// <summary>
    /// Sorts a key press. keystrokeCode is the digit's value for 0-9 and A-F, otherwise the key
    /// code. Tab is Next and Shift+Tab is Left; Ctrl with Home or End gives CtrlHome or CtrlEnd.
    /// A printable key (letter, digit, space, punctuation) without Ctrl or Alt is safe ASCII.
    /// </summary>
    public static void GetKeystrokeInfo(KeyEventArgs e, out int keystrokeCode,
        out IsCut isCut, out IsCopy isCopy, out IsPaste isPaste, out IsEnter isEnter, out IsDelete isDelete,
        out IsSafeAscii isSafeAscii, out IsDecNum isDecNum, out IsHexNum isHexNum, out NavDir navDir)
    {
        Keys code = e.KeyCode;
        bool plain = !e.Control && !e.Alt;

        isCut = IsCutKeys(e.KeyData) ? IsCut.Yes : IsCut.No_;
        isCopy = IsCopyKeys(e.KeyData) ? IsCopy.Yes : IsCopy.No_;
        isPaste = IsPasteKeys(e.KeyData) ? IsPaste.Yes : IsPaste.No_;
        isEnter = (code == Keys.Enter) ? IsEnter.Yes : IsEnter.No_;

        isDelete = IsDelete.No_;
        if (plain && !e.Shift && code == Keys.Delete)
            isDelete = IsDelete.Forward;
        else if (plain && code == Keys.Back)
            isDelete = IsDelete.Backward;

        int digit = -1;
        if (plain && !e.Shift && code >= Keys.D0 && code <= Keys.D9)
            digit = code - Keys.D0;
        else if (plain && code >= Keys.NumPad0 && code <= Keys.NumPad9)
            digit = code - Keys.NumPad0;
        isDecNum = (digit >= 0) ? IsDecNum.Yes : IsDecNum.No_;
        if (digit < 0 && plain && code >= Keys.A && code <= Keys.F)
            digit = 10 + (code - Keys.A);
        isHexNum = (digit >= 0) ? IsHexNum.Yes : IsHexNum.No_;
        keystrokeCode = (digit >= 0) ? digit : (int)code;

        bool printable = (code >= Keys.A && code <= Keys.Z) || (code >= Keys.D0 && code <= Keys.D9)
            || (code >= Keys.NumPad0 && code <= Keys.Divide) || code == Keys.Space
            || (code >= Keys.OemSemicolon && code <= Keys.OemBackslash);
        isSafeAscii = (plain && printable) ? IsSafeAscii.Yes : IsSafeAscii.No_;

        navDir = NavDir.Invalid;
        if (!e.Alt)
        {
            switch (code)
            {
                case Keys.Home: navDir = e.Control ? NavDir.CtrlHome : NavDir.Home; break;
                case Keys.End: navDir = e.Control ? NavDir.CtrlEnd : NavDir.End; break;
                case Keys.Up: navDir = NavDir.Up; break;
                case Keys.Down: navDir = NavDir.Down; break;
                case Keys.Left: navDir = NavDir.Left; break;
                case Keys.Right: navDir = NavDir.Right; break;
                case Keys.Tab: navDir = e.Shift ? NavDir.Left : NavDir.Next; break;
            }
        }
    }

    //=========================================================================================
    // Controls and screens
    //=========================================================================================

    public static void BeepTheDumbUser()
    {
        System.Media.SystemSounds.Beep.Play();
    }

    /// <summary>
    /// True when point, in the coordinates of the control's parent, lies on the visible control.
    /// </summary>
    public static bool IsPointInControl(Control ctrl, Point point)
    {
        return ctrl != null && ctrl.Visible && ctrl.Bounds.Contains(point);
    }

    public static bool AreOverlappingRectangles(Rectangle rect1, Rectangle rect2)
    {
        return rect1.IntersectsWith(rect2);
    }

    /// <summary>
    /// Midway between the centres of two boxes.
    /// </summary>
    public static Point GetMidPoint(Point location1, Size size1, Point location2, Size size2)
    {
        int x1 = location1.X + size1.Width / 2;
        int y1 = location1.Y + size1.Height / 2;
        int x2 = location2.X + size2.Width / 2;
        int y2 = location2.Y + size2.Height / 2;
        return new Point((x1 + x2) / 2, (y1 + y2) / 2);
    }

    /// <summary>
    /// The centre of text drawn in font with its top-left corner at leftTop.
    /// </summary>
    public static Point LeftTopToCenter(string text, Point leftTop, Font font)
    {
        Size size = TextRenderer.MeasureText(text ?? "", font);
        return new Point(leftTop.X + size.Width / 2, leftTop.Y + size.Height / 2);
    }

    /// <summary>
    /// Widens the combo box, never narrows it, so its longest item fits.
    /// </summary>
    public static void ResizeComboBox(ComboBox comboBox)
    {
        int widest = 0;
        foreach (object item in comboBox.Items)
        {
            widest = Math.Max(widest, TextRenderer.MeasureText(comboBox.GetItemText(item), comboBox.Font).Width);
        }
        int needed = widest + SystemInformation.VerticalScrollBarWidth + 8;
        if (comboBox.Width < needed)
            comboBox.Width = needed;
        if (comboBox.DropDownWidth < comboBox.Width)
            comboBox.DropDownWidth = comboBox.Width;
    }

    /// <summary>
    /// Lays out label1, box1, label2, box2 left to right on label1's row, 10 pixels apart, after
    /// fitting each label to its text and each box to its items.
    /// </summary>
    public static void RepositionAndResizeTwoLabelComboBoxPairs(Label label1, ComboBox comboBox1, Label label2, ComboBox comboBox2)
    {
        const int GAP = 10;
        label1.AutoSize = true;
        label2.AutoSize = true;
        ResizeComboBox(comboBox1);
        ResizeComboBox(comboBox2);
        comboBox1.Left = label1.Right + GAP;
        label2.Left = comboBox1.Right + GAP;
        comboBox2.Left = label2.Right + GAP;
    }

    /// <summary>
    /// Moves (and if need be shrinks) form so it lies wholly in the working area of the screen that
    /// shows relativeTo, or the form itself when relativeTo is null.
    /// </summary>
    public static void BoundInMonitor(Form form, Control relativeTo = null)
    {
        Rectangle area = Screen.FromControl(relativeTo ?? form).WorkingArea;
        form.Bounds = FitInside(form.Bounds, area);
    }

    /// <summary>
    /// A saved window rectangle that shows on no screen is moved onto the primary screen; on
    /// either screen it is shrunk and moved as needed to fit that screen's working area.
    /// </summary>
    public static void MakeVisibleOnAnyScreen(ref Rectangle rect)
    {
        Rectangle r = rect;
        Screen screen = Screen.AllScreens.FirstOrDefault(s => s.WorkingArea.IntersectsWith(r)) ?? Screen.PrimaryScreen;
        rect = FitInside(rect, screen.WorkingArea);
    }

    private static Rectangle FitInside(Rectangle rect, Rectangle area)
    {
        int width = Math.Min(rect.Width, area.Width);
        int height = Math.Min(rect.Height, area.Height);
        int x = MinMaxInt(area.Left, rect.X, area.Right - width);
        int y = MinMaxInt(area.Top, rect.Y, area.Bottom - height);
        return new Rectangle(x, y, width, height);
    }

    public static bool IsSelTextLastCharNewline(RichTextBox richTextBox)
    {
        string sel = richTextBox.SelectedText;
        return sel.Length > 0 && sel[sel.Length - 1] == '\n';
    }

    /// <summary>
    /// Drops every character that cannot belong to an integer (a leading minus and digits), keeping
    /// the caret at the same place in the remaining text.
    /// </summary>
    public static void ValidateTextBoxInt(ref TextBox textBox)
    {
        FilterTextBox(textBox, (s, i) => char.IsDigit(s[i]) || (s[i] == '-' && i == 0));
    }

    /// <summary>
    /// Drops every character that cannot belong to a floating-point number: digits, the decimal
    /// separator, signs and an exponent letter stay.
    /// </summary>
    public static void ValidateTextBoxFloat(ref TextBox textBox)
    {
        string sep = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        FilterTextBox(textBox, (s, i) => char.IsDigit(s[i]) || "+-eE".IndexOf(s[i]) >= 0 || sep.IndexOf(s[i]) >= 0);
    }

    private static void FilterTextBox(TextBox textBox, Func<string, int, bool> isKept)
    {
        if (textBox == null)
            return;
        string text = textBox.Text;
        int caret = textBox.SelectionStart;
        StringBuilder sb = new StringBuilder();
        int newCaret = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (isKept(text, i))
            {
                sb.Append(text[i]);
                if (i < caret)
                    newCaret++;
            }
        }
        if (sb.Length != text.Length)
        {
            textBox.Text = sb.ToString();
            textBox.SelectionStart = newCaret;
        }
    }

    /// <summary>
    /// The leading-digits box of a time-format dialog: its number clamped to the allowed range.
    /// An empty box gives the default and is left for the user to finish; other text that is not
    /// such a number is replaced by the value returned.
    /// </summary>
    public static int TimeLeadingDigits_TextChanged(object sender)
    {
        return DigitsTextChanged(sender as TextBox, (int)LeadingDigits.TimeLeadingDigitsMin,
            (int)LeadingDigits.TimeLeadingDigitsMax, (int)LeadingDigits.TimeLeadingDigitsDefault);
    }

    public static int TimeTrailingDigits_TextChanged(object sender)
    {
        return DigitsTextChanged(sender as TextBox, (int)TrailingDigits.TimeTrailingDigitsMin,
            (int)TrailingDigits.TimeTrailingDigitsMax, (int)TrailingDigits.TimeTrailingDigitsDefault);
    }

    private static int DigitsTextChanged(TextBox textBox, int min, int max, int defaultVal)
    {
        if (textBox == null || textBox.Text.Trim().Length == 0)
            return defaultVal;
        int val;
        if (!int.TryParse(textBox.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out val))
            val = defaultVal;
        val = MinMaxInt(min, val, max);
        string valStr = val.ToString(CultureInfo.InvariantCulture);
        if (textBox.Text != valStr)
        {
            textBox.Text = valStr;
            textBox.SelectionStart = valStr.Length;
        }
        return val;
    }

    //=========================================================================================
    // Threads and processes
    //=========================================================================================

    /// <summary>
    /// Starts a named background thread, so it never keeps the program alive on exit.
    /// </summary>
    public static Thread CreateNewThread(ThreadStart start, string name)
    {
        Thread thread = new Thread(start);
        thread.Name = name;
        thread.IsBackground = true;
        thread.Start();
        return thread;
    }

    /// <summary>
    /// Kills the process and every process it started, children first. Processes that have
    /// already gone are skipped.
    /// </summary>
    public static void KillProcessTree(Process process)
    {
        if (process == null)
            return;
        int pid;
        try
        {
            pid = process.Id;
        }
        catch (InvalidOperationException)
        {
            return;     // never started, or already gone
        }
        KillProcessTree(pid);
    }

    private static void KillProcessTree(int pid)
    {
        foreach (int childPid in GetChildProcessIds(pid))
        {
            KillProcessTree(childPid);
        }
        try
        {
            using (Process p = Process.GetProcessById(pid))
            {
                p.Kill();
            }
        }
        catch (ArgumentException) { }               // already exited
        catch (InvalidOperationException) { }
        catch (System.ComponentModel.Win32Exception) { }
    }

    private static List<int> GetChildProcessIds(int pid)
    {
        List<int> children = new List<int>();
        try
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // /proc/<pid>/stat is "pid (name) state ppid ..."; the name may hold spaces.
                foreach (string dir in Directory.GetDirectories("/proc"))
                {
                    int childPid;
                    if (!int.TryParse(Path.GetFileName(dir), out childPid))
                        continue;
                    try
                    {
                        string stat = File.ReadAllText(Path.Combine(dir, "stat"));
                        string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
                        if (fields.Length > 1 && fields[1] == pid.ToString(CultureInfo.InvariantCulture))
                            children.Add(childPid);
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
            }
            else
            {
                using (var searcher = new System.Management.ManagementObjectSearcher(
                    "Select ProcessID From Win32_Process Where ParentProcessID=" + pid.ToString(CultureInfo.InvariantCulture)))
                {
                    foreach (var mo in searcher.Get())
                    {
                        children.Add(Convert.ToInt32(mo["ProcessID"], CultureInfo.InvariantCulture));
                    }
                }
            }
        }
        catch (Exception)
        {
            // Without a process list only the process itself is killed.
        }
        return children;
    }

    //=========================================================================================
    // Self-test
    //=========================================================================================

    /// <summary>
    /// Start-up check of the rules above; FAIL names nothing, it only says that one broke.
    /// </summary>
    public static PASSFAIL TestAshUtil()
    {
        bool ok = true;
        int val;
        ok &= GetDecOrHexInt("0x1F", out val) == PASSFAIL.PASS && val == 31;
        ok &= GetDecOrHexInt("-12", out val) == PASSFAIL.PASS && val == -12;
        ok &= GetDecOrHexInt("0xFFFFFFFF", out val) == PASSFAIL.PASS && val == -1;
        ok &= GetDecOrHexInt("12a", out val) == PASSFAIL.FAIL && val == 0;
        ok &= MinMaxInt(0, 5, 3) == 3 && MinMaxInt(0, -5, 3) == 0 && MinMaxInt(0, 2, 3) == 2;
        ok &= SignExtend24(0xFFFF80) == -128 && SignExtend24(0x80) == 128;
        ok &= ConvertByteArrayToString(ConvertStringToByteArray("abc", 0)) == "abc";
        ok &= ConvertStringToByteArray(null, 8).Length == 8;
        ok &= IsHex("0x0") && !IsHex("0x") && IsDec("-7") && !IsDec("7.5");
        ok &= VerifyVersion(2, 60, 'C', 2, 72, 'A') == PASSFAIL.PASS && VerifyVersion(2, 72, 'B', 2, 72, 'A') == PASSFAIL.FAIL;
        ok &= StrEqualsCaseIgnore("Abc", "aBC") && !StrEqualsCaseSensitive("Abc", "aBC");
        return ok ? PASSFAIL.PASS : PASSFAIL.FAIL;
    }
}

/// <summary>
/// AshUtil's string tests in extension form, for calls such as name.StrEqualsCaseIgnore("zoom").
/// </summary>
public static class AshUtilStringExtensions
{
    public static bool IsValidStr(this string str) { return AshUtil.IsValidStr(str); }
    public static bool StrEqualsCaseIgnore(this string str1, string str2) { return AshUtil.StrEqualsCaseIgnore(str1, str2); }
    public static bool StrEqualsCaseSensitive(this string str1, string str2) { return AshUtil.StrEqualsCaseSensitive(str1, str2); }
    public static bool IsHex(this string str) { return AshUtil.IsHex(str); }
    public static bool IsDec(this string str) { return AshUtil.IsDec(str); }
}

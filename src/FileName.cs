/*
 * A file or folder path held as text. Paths in the program are written with backslashes; on
 * opening, both \ and / become the separator of the running system and doubled separators are
 * merged, so the same code finds its files on Windows and under Mono elsewhere. A folder is
 * marked by a trailing separator: "C:\a\b\" is the folder b, while "C:\a\b" is an item named b in
 * folder a. The name splits into the folder part (up to and including the last separator), the
 * raw name and the extension (after the last dot). Relative paths are resolved against the folder
 * part of a base path, and against the current directory when no base is given. Names compare
 * without regard to case. The static folders (ExeDir, BuildScriptsDir, ...) hand out a new
 * FileName on each read, so callers may change what they get.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DevTool;

public class FileName
{
    /// <summary>
    /// Result of MakeRelativePath: FOUND_CHOICE1 when a relative path was made and stored,
    /// NOT_FOUND when the two paths have no relative form (a name is invalid, or they are on
    /// different roots) and nothing was changed.
    /// </summary>
    public enum CompareRelativeness
    {
        FOUND_CHOICE1,
        NOT_FOUND
    }

    private static readonly char SEP = Path.DirectorySeparatorChar;
    private static readonly bool IS_WINDOWS = Path.DirectorySeparatorChar == '\\';

    private string _name = "";

    public FileName()
    {
    }

    public FileName(string name)
    {
        Open(name);
    }

    public override string ToString()
    {
        return _name;
    }

    //=========================================================================================
    // The text and its parts
    //=========================================================================================

    public string Read()
    {
        return _name;
    }

    public void Open(string name)
    {
        _name = Normalize(name);
    }

    /// <summary>
    /// Empties the name.
    /// </summary>
    public void Close()
    {
        _name = "";
    }

    public bool IsEmpty()
    {
        return _name.Length == 0;
    }

    /// <summary>
    /// The folder part, including its trailing separator; "" for a bare name.
    /// </summary>
    private string DirPart
    {
        get { return _name.Substring(0, _name.LastIndexOf(SEP) + 1); }
    }

    /// <summary>
    /// The name with its extension, after the last separator; "" for a folder path.
    /// </summary>
    public string Name
    {
        get { return _name.Substring(_name.LastIndexOf(SEP) + 1); }
    }

    /// <summary>
    /// The extension without its dot; "" when the name has no dot.
    /// </summary>
    public string Extension
    {
        get
        {
            string name = Name;
            int dot = name.LastIndexOf('.');
            return dot < 0 ? "" : name.Substring(dot + 1);
        }
    }

    /// <summary>
    /// The name without its extension.
    /// </summary>
    public string RawName
    {
        get
        {
            string name = Name;
            int dot = name.LastIndexOf('.');
            return dot < 0 ? name : name.Substring(0, dot);
        }
    }

    /// <summary>
    /// The name up to its first dot: "pwm.sm.c" gives "pwm". Used as the identifier prefix in
    /// generated code.
    /// </summary>
    public string GetRawPrefix()
    {
        string name = Name;
        int dot = name.IndexOf('.');
        return dot < 0 ? name : name.Substring(0, dot);
    }

    /// <summary>
    /// A short form for menus and titles: with more than two folders, the middle ones become
    /// "...", e.g. C:\...\src\main.c. Shorter paths are shown whole.
    /// </summary>
    public string PrettySmallName
    {
        get
        {
            string root = GetRoot(_name);
            string[] parts = _name.Substring(root.Length).Split(new[] { SEP }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length <= 3)
                return _name;
            string first = root.Length > 0 ? root : parts[0] + SEP;
            return first + "..." + SEP + parts[parts.Length - 2] + SEP + parts[parts.Length - 1]
                + (_name.EndsWith(SEP.ToString(), StringComparison.Ordinal) ? SEP.ToString() : "");
        }
    }

    //=========================================================================================
    // Tests
    //=========================================================================================

    /// <summary>
    /// A name is valid when it is not empty and has none of the characters Windows forbids in
    /// paths; a colon is allowed only after a drive letter.
    /// </summary>
    public bool IsValidName()
    {
        if (_name.Length == 0)
            return false;
        for (int i = 0; i < _name.Length; i++)
        {
            char c = _name[i];
            if (c < ' ' || "\"<>|*?".IndexOf(c) >= 0 || (c == ':' && i != 1))
                return false;
        }
        return true;
    }

    public bool IsExist
    {
        get { return IsValidName() && File.Exists(_name); }
    }

    public bool IsDirExist
    {
        get { return IsValidName() && Directory.Exists(_name); }
    }

    /// <summary>
    /// True when the folder holding this file exists; a bare name lies in the current folder.
    /// </summary>
    public bool IsFilesDirExist
    {
        get { return IsValidName() && (DirPart.Length == 0 || Directory.Exists(DirPart)); }
    }

    /// <summary>
    /// The same path when "." and ".." steps are worked out, ignoring case and a trailing
    /// separator. Relative paths are not resolved, so "a.c" and "C:\x\a.c" differ.
    /// </summary>
    public bool IsSameName(FileName other)
    {
        return other != null && string.Equals(CompareKey(_name), CompareKey(other._name), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Starts at a root: a drive (C:\) or \\server on Windows, / elsewhere.
    /// </summary>
    public bool IsFullPathIncluded()
    {
        return IsRooted(_name);
    }

    /// <summary>
    /// Holds a folder part, i.e. is more than a bare name.
    /// </summary>
    public bool IsPathIncluded()
    {
        return _name.IndexOf(SEP) >= 0;
    }

    /// <summary>
    /// True when both paths, made absolute, lie on the same root and share at least their first
    /// folder: C:\a\b\x.c and C:\a\p.prj do, C:\x.c and C:\a\p.prj do not.
    /// </summary>
    public bool IsAnyCommonSubdirs(FileName other)
    {
        if (other == null || !IsValidName() || !other.IsValidName())
            return false;
        string dir1 = MakeAbsolute(DirPart.Length > 0 ? DirPart : "." + SEP);
        string dir2 = MakeAbsolute(other.DirPart.Length > 0 ? other.DirPart : "." + SEP);
        string root1 = GetRoot(dir1);
        string root2 = GetRoot(dir2);
        if (!string.Equals(root1, root2, StringComparison.OrdinalIgnoreCase))
            return false;
        string[] parts1 = SplitParts(dir1.Substring(root1.Length));
        string[] parts2 = SplitParts(dir2.Substring(root2.Length));
        return parts1.Length > 0 && parts2.Length > 0 && string.Equals(parts1[0], parts2[0], StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The special build scripts shipped with the program are named zzz_*.MtDtBuild.
    /// </summary>
    public bool IsSpecial_ZZZ_BuildScript()
    {
        return Name.StartsWith("zzz_", StringComparison.OrdinalIgnoreCase)
            && string.Equals(Extension, "MtDtBuild", StringComparison.OrdinalIgnoreCase);
    }

    //=========================================================================================
    // Changes. The methods taking a source FileName may be given this object itself.
    //=========================================================================================

    /// <summary>
    /// Keeps the folder part: C:\a\b.c gives C:\a\.
    /// </summary>
    public void StripToDir()
    {
        _name = DirPart;
    }

    /// <summary>
    /// Keeps the name: C:\a\b.c gives b.c.
    /// </summary>
    public void StripToFile()
    {
        _name = Name;
    }

    public void AddTrailingSlash()
    {
        if (_name.Length > 0 && _name[_name.Length - 1] != SEP)
            _name += SEP;
    }

    /// <summary>
    /// Removes trailing separators, but a root (C:\ or /) keeps its own.
    /// </summary>
    public void RemoveTrailingSlash()
    {
        while (_name.Length > 0 && _name[_name.Length - 1] == SEP && _name.Length > GetRoot(_name).Length)
            _name = _name.Substring(0, _name.Length - 1);
    }

    /// <summary>
    /// source with its extension replaced by ext (given with or without its dot; "" drops it).
    /// FAIL when source has no name to carry an extension.
    /// </summary>
    public PASSFAIL MakeNewExtension(FileName source, string ext)
    {
        if (source == null || source.Name.Length == 0)
            return PASSFAIL.FAIL;
        ext = (ext ?? "").TrimStart('.');
        _name = Normalize(source.DirPart + source.RawName + (ext.Length > 0 ? "." + ext : ""));
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// newName (which may hold folders of its own) in source's folder: source C:\a\b.c and name
    /// x.h give C:\a\x.h; a folder source C:\a\ gives C:\a\x.h too.
    /// </summary>
    public PASSFAIL MakeNewFilename(FileName source, string newName)
    {
        if (source == null || newName == null)
            return PASSFAIL.FAIL;
        _name = Normalize(source.DirPart + newName);
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// add appended to source's raw name, before the extension: C:\a\b.c with "_auto" gives
    /// C:\a\b_auto.c. A folder source C:\a\ has an empty raw name, so "Include" gives C:\a\Include.
    /// </summary>
    public PASSFAIL AddToName(FileName source, string add)
    {
        if (source == null)
            return PASSFAIL.FAIL;
        string ext = source.Extension;
        _name = Normalize(source.DirPart + source.RawName + (add ?? "") + (ext.Length > 0 ? "." + ext : ""));
        return PASSFAIL.PASS;
    }

    public PASSFAIL RemoveExtension(FileName source)
    {
        if (source == null)
            return PASSFAIL.FAIL;
        _name = source.DirPart + source.RawName;
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// A file named rawName.ext in the current folder.
    /// </summary>
    public void MakeCwd(string rawName, string ext)
    {
        _name = Normalize(Directory.GetCurrentDirectory() + SEP + rawName + "." + ext);
    }

    /// <summary>
    /// A relative path is taken from the current folder; "." and ".." steps are worked out.
    /// </summary>
    public void MakeAbsolutePath()
    {
        if (_name.Length > 0)
            _name = MakeAbsolute(_name);
    }

    /// <summary>
    /// relative resolved against the folder of baseName: base C:\p\src\a.c and ..\inc\b.h give
    /// C:\p\inc\b.h. A relative that is already a full path is kept as it is (tidied). FAIL, with
    /// nothing changed, when a name is missing.
    /// </summary>
    public PASSFAIL RemoveRelativePath(FileName baseName, FileName relative)
    {
        if (relative == null || relative.IsEmpty())
            return PASSFAIL.FAIL;
        if (relative.IsFullPathIncluded())
        {
            _name = CollapseDots(relative._name);
            return PASSFAIL.PASS;
        }
        if (baseName == null || baseName.IsEmpty())
            return PASSFAIL.FAIL;
        _name = CollapseDots(baseName.DirPart + relative._name);
        return PASSFAIL.PASS;
    }

    /// <summary>
    /// target written relative to the folder of baseName, both first made absolute: base
    /// C:\p\src\a.c and target C:\p\inc\b.h give ..\inc\b.h; a target in the base folder gives its
    /// bare name, and the base folder itself gives ".". Paths on different roots have no relative
    /// form: NOT_FOUND is returned and nothing changes.
    /// </summary>
    public CompareRelativeness MakeRelativePath(FileName baseName, FileName target)
    {
        if (baseName == null || target == null || !baseName.IsValidName() || !target.IsValidName())
            return CompareRelativeness.NOT_FOUND;

        string baseDir = MakeAbsolute(baseName.DirPart.Length > 0 ? baseName.DirPart : "." + SEP);
        string targetAbs = MakeAbsolute(target._name);
        string baseRoot = GetRoot(baseDir);
        string targetRoot = GetRoot(targetAbs);
        if (!string.Equals(baseRoot, targetRoot, StringComparison.OrdinalIgnoreCase))
            return CompareRelativeness.NOT_FOUND;

        string[] baseParts = SplitParts(baseDir.Substring(baseRoot.Length));
        string[] targetParts = SplitParts(targetAbs.Substring(targetRoot.Length));
        int common = 0;
        while (common < baseParts.Length && common < targetParts.Length
            && string.Equals(baseParts[common], targetParts[common], StringComparison.OrdinalIgnoreCase))
        {
            common++;
        }

        List<string> relParts = new List<string>();
        for (int i = common; i < baseParts.Length; i++)
            relParts.Add("..");
        for (int i = common; i < targetParts.Length; i++)
            relParts.Add(targetParts[i]);
        if (relParts.Count == 0)
            relParts.Add(".");

        bool isDir = targetAbs.EndsWith(SEP.ToString(), StringComparison.Ordinal);
        _name = string.Join(SEP.ToString(), relParts) + (isDir ? SEP.ToString() : "");
        return CompareRelativeness.FOUND_CHOICE1;
    }

    /// <summary>
    /// Creates the folder this path names (and any folders above it); FAIL when that is not
    /// possible.
    /// </summary>
    public PASSFAIL CreateDirectory()
    {
        if (!IsValidName())
            return PASSFAIL.FAIL;
        try
        {
            Directory.CreateDirectory(_name);
            return PASSFAIL.PASS;
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
        return PASSFAIL.FAIL;
    }

    /// <summary>
    /// Adds to into every name of from that into does not hold yet.
    /// </summary>
    public static void Combine(List<FileName> from, List<FileName> into)
    {
        if (from == null || into == null)
            return;
        foreach (FileName fn in from)
        {
            if (!into.Any(existing => existing.IsSameName(fn)))
                into.Add(fn);
        }
    }

    //=========================================================================================
    // Program folders. Each read gives a new object, so changing it changes nothing here.
    //=========================================================================================

    /// <summary>
    /// The running program's file.
    /// </summary>
    public static FileName ExeName
    {
        get { return new FileName(Assembly.GetExecutingAssembly().Location); }
    }

    /// <summary>
    /// The running program's folder, with its trailing separator.
    /// </summary>
    public static FileName ExeDir
    {
        get
        {
            FileName dir = ExeName;
            dir.StripToDir();
            return dir;
        }
    }

    /// <summary>
    /// ExeDir\BuildScripts\, where the shipped build scripts lie.
    /// </summary>
    public static FileName BuildScriptsDir
    {
        get { return new FileName(ExeDir.Read() + "BuildScripts" + SEP); }
    }

    /// <summary>
    /// ExeDir\PredefinedWindows\, where the installation keeps the register window definitions.
    /// </summary>
    public static FileName DevToolPredefinedWindowsDir
    {
        get { return new FileName(ExeDir.Read() + "PredefinedWindows" + SEP); }
    }

    /// <summary>
    /// Documents\BELREZA\UserWindows\, the user's own register window definitions.
    /// </summary>
    public static FileName DevToolUserWindowsDir
    {
        get
        {
            string docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            return new FileName(docs + SEP + "BELREZA" + SEP + "UserWindows" + SEP);
        }
    }

    //=========================================================================================
    // Path text rules
    //=========================================================================================

    /// <summary>
    /// Trims the text, turns \ and / into the system separator and merges doubled separators,
    /// except the two that open a Windows \\server path.
    /// </summary>
    private static string Normalize(string name)
    {
        if (name == null)
            return "";
        string s = name.Trim().Replace('\\', SEP).Replace('/', SEP);
        string lead = (IS_WINDOWS && s.StartsWith(new string(SEP, 2), StringComparison.Ordinal)) ? new string(SEP, 2) : "";
        s = s.Substring(lead.Length);
        string doubled = new string(SEP, 2);
        while (s.IndexOf(doubled, StringComparison.Ordinal) >= 0)
            s = s.Replace(doubled, SEP.ToString());
        return lead + s;
    }

    private static bool IsRooted(string path)
    {
        if (IS_WINDOWS)
            return (path.Length >= 3 && char.IsLetter(path[0]) && path[1] == ':' && path[2] == SEP)
                || path.StartsWith(new string(SEP, 2), StringComparison.Ordinal);
        return path.Length > 0 && path[0] == SEP;
    }

    /// <summary>
    /// The root a full path starts with (C:\, \\ or /); "" for a relative path.
    /// </summary>
    private static string GetRoot(string path)
    {
        if (!IsRooted(path))
            return "";
        if (IS_WINDOWS)
            return path[1] == ':' ? path.Substring(0, 3) : new string(SEP, 2);
        return SEP.ToString();
    }

    private static string[] SplitParts(string path)
    {
        return path.Split(new[] { SEP }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Works out "." and ".." steps: a\.\b\..\c gives a\c. Above a root nothing is left to remove;
    /// a relative path keeps the ".." steps it cannot resolve. A trailing separator is kept.
    /// </summary>
    private static string CollapseDots(string path)
    {
        path = Normalize(path);
        string root = GetRoot(path);
        bool isDir = path.Length > root.Length && path[path.Length - 1] == SEP;
        List<string> parts = new List<string>();
        foreach (string part in SplitParts(path.Substring(root.Length)))
        {
            if (part == ".")
                continue;
            if (part == ".." && parts.Count > 0 && parts[parts.Count - 1] != "..")
                parts.RemoveAt(parts.Count - 1);
            else if (part == ".." && root.Length > 0)
                continue;
            else
                parts.Add(part);
        }
        string body = string.Join(SEP.ToString(), parts);
        if (body.Length == 0)
            return root.Length > 0 ? root : (isDir ? "." + SEP : ".");
        return root + body + (isDir ? SEP.ToString() : "");
    }

    private static string MakeAbsolute(string path)
    {
        if (!IsRooted(path))
            path = Directory.GetCurrentDirectory() + SEP + path;
        return CollapseDots(path);
    }

    private static string CompareKey(string path)
    {
        if (path.Length == 0)
            return path;
        string key = CollapseDots(path);
        string root = GetRoot(key);
        while (key.Length > root.Length && key[key.Length - 1] == SEP)
            key = key.Substring(0, key.Length - 1);
        return key;
    }

    //=========================================================================================
    // Self-test
    //=========================================================================================

    /// <summary>
    /// Start-up check of the path rules above. Each failed check adds a line to errMsg; the
    /// result is the number of failures, so 0 means all passed.
    /// </summary>
    public static int DiagnosticTest(ref string errMsg)
    {
        int failures = 0;
        string msgs = "";
        string root = IS_WINDOWS ? @"C:\" : "/";
        Func<string, string> sys = s => s.Replace('\\', SEP);
        Action<bool, string> check = (ok, what) =>
        {
            if (!ok)
            {
                failures++;
                msgs += Environment.NewLine + "    " + what;
            }
        };

        FileName fn = new FileName(@" dir\\sub/x.tar.c ");
        check(fn.Read() == sys(@"dir\sub\x.tar.c"), "Open does not normalise separators: " + fn.Read());
        check(fn.Name == "x.tar.c" && fn.RawName == "x.tar" && fn.Extension == "c", "Name parts of " + fn.Read());
        check(fn.GetRawPrefix() == "x", "GetRawPrefix of " + fn.Read());

        FileName work = new FileName();
        work.MakeNewExtension(fn, "h");
        check(work.Read() == sys(@"dir\sub\x.tar.h"), "MakeNewExtension gives " + work.Read());
        work.AddToName(fn, "_auto");
        check(work.Read() == sys(@"dir\sub\x.tar_auto.c"), "AddToName gives " + work.Read());
        work.MakeNewFilename(fn, @"y\z.txt");
        check(work.Read() == sys(@"dir\sub\y\z.txt"), "MakeNewFilename gives " + work.Read());
        work.Open(fn.Read());
        work.StripToDir();
        check(work.Read() == sys(@"dir\sub\"), "StripToDir gives " + work.Read());
        work.AddToName(work, "Include");
        check(work.Read() == sys(@"dir\sub\Include"), "AddToName on a folder gives " + work.Read());
        work.Open(fn.Read());
        work.StripToFile();
        check(work.Read() == "x.tar.c", "StripToFile gives " + work.Read());

        FileName src = new FileName(root + @"proj\src\a.c");
        FileName inc = new FileName(root + @"proj\inc\b.h");
        FileName rel = new FileName();
        check(rel.MakeRelativePath(src, inc) == CompareRelativeness.FOUND_CHOICE1 && rel.Read() == sys(@"..\inc\b.h"),
            "MakeRelativePath gives " + rel.Read());
        work.RemoveRelativePath(src, rel);
        check(work.IsSameName(inc) && work.IsFullPathIncluded(), "RemoveRelativePath gives " + work.Read());
        check(!rel.IsFullPathIncluded() && rel.IsPathIncluded(), "Relative path counted as full");

        work.Open(root + @"proj\");
        work.RemoveTrailingSlash();
        check(work.Read() == sys(root + "proj"), "RemoveTrailingSlash gives " + work.Read());
        work.Open(root);
        work.RemoveTrailingSlash();
        check(work.Read() == root, "RemoveTrailingSlash strips a root: " + work.Read());
        check(new FileName(root + @"Proj\SRC\").IsSameName(new FileName(root + @"proj\src")), "IsSameName minds case or trailing separator");
        check(!new FileName("a<b.c").IsValidName() && !new FileName("").IsValidName(), "IsValidName accepts a bad name");
        errMsg += msgs;
        return failures;
    }
}

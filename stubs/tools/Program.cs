/*
 * Stand-in for the external build tools that DevTool starts as child processes and that can't be
 * had here: the ETEC compiler, assembler, linker and preprocessor (ETEC_cc.exe, ETEC_asm.exe,
 * ETEC_link.exe, ETEC_cpp.exe), the MC33816 and GTM assemblers (Asm816.exe, AsmGtm.exe), the state
 * machine compiler (Smc.exe), the CPU32 GNU driver (m68k-coff-gcc.exe) and the comment translator
 * (MungeFile.exe). It is one program copied under each of those names; it acts as the tool its own
 * file name names (run as BuildTools.exe, as the tool its first argument names). Each tool takes
 * the command line DevTool builds, writes the files that command line names as plain text (not a
 * real object or image format), and exits 0, or 1 after an error line in a form DevTool's output
 * window parses. The preprocessor part does its job for real: #if/#ifdef/#elif/#else/#endif,
 * #define/#undef and #include are followed, giving dependency lists and inactive lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BuildTools
{
    static class Program
    {
        static int Main(string[] args)
        {
            string self = Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);
            List<string> list = new List<string>(args);
            if (string.Equals(self, "BuildTools", StringComparison.OrdinalIgnoreCase) && list.Count > 0)
            {
                self = Path.GetFileNameWithoutExtension(list[0]);
                list.RemoveAt(0);
            }
            CommandLine cl = new CommandLine(list);

            try
            {
                switch (self.ToLowerInvariant())
                {
                    case "etec_cc": return EtecTools.Compile(cl);
                    case "etec_asm": return EtecTools.Assemble(cl);
                    case "etec_link": return EtecTools.Link(cl);
                    case "etec_cpp": return EtecTools.Preprocess(cl);
                    case "asm816": return OtherTools.AssembleImage(cl, "Asm816");
                    case "asmgtm": return OtherTools.AssembleImage(cl, "AsmGtm");
                    case "smc": return OtherTools.StateMachine(cl);
                    case "m68k-coff-gcc": return OtherTools.Gcc(cl);
                    case "mungefile": return OtherTools.Munge(cl);
                }
                Console.WriteLine("BuildTools: no tool is named '" + self + "'");
            }
            catch (Exception e)
            {
                Console.WriteLine(self + ": " + e.Message);
            }
            return 1;
        }
    }

    /// <summary>
    /// The arguments split into options (starting with '-') and inputs, in order. Quotes that
    /// DevTool put around a whole argument or inside it (a quoted path after "-i=") are dropped.
    /// </summary>
    class CommandLine
    {
        public readonly List<string> Raw = new List<string>();
        public readonly List<string> Options = new List<string>();
        public readonly List<string> Inputs = new List<string>();

        public CommandLine(List<string> args)
        {
            foreach (string a in args)
            {
                string s = a.Replace("\"", "");
                Raw.Add(s);
                if (s.Length > 1 && s[0] == '-')
                    Options.Add(s);
                else if (s.Length > 0)
                    Inputs.Add(s);
            }
        }

        public bool Has(string option)
        {
            foreach (string o in Options)
                if (string.Equals(o, option, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        /// <summary>The text after the last option that starts with prefix, or null.</summary>
        public string Value(string prefix)
        {
            string val = null;
            foreach (string v in Values(prefix))
                val = v;
            return val;
        }

        public List<string> Values(string prefix)
        {
            List<string> vals = new List<string>();
            foreach (string o in Options)
                if (o.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    vals.Add(o.Substring(prefix.Length));
            return vals;
        }

        /// <summary>
        /// A preprocessor set up from the include (-i=, -I=, -I) and define (-d=, -D) options.
        /// </summary>
        public Preprocessor MakePreprocessor()
        {
            Preprocessor pp = new Preprocessor();
            foreach (string o in Options)
            {
                if (o.StartsWith("-i=", StringComparison.OrdinalIgnoreCase))
                    pp.IncludeDirs.Add(Files.FullPath(o.Substring(3)));
                else if (o.StartsWith("-I", StringComparison.Ordinal) && o.Length > 2)
                    pp.IncludeDirs.Add(Files.FullPath(o.Substring(2)));
                else if (o.StartsWith("-d=", StringComparison.OrdinalIgnoreCase))
                    pp.Define(o.Substring(3));
                else if (o.StartsWith("-D", StringComparison.Ordinal) && o.Length > 2)
                    pp.Define(o.Substring(2));
            }
            return pp;
        }
    }

    /// <summary>Paths as DevTool passes them, and the plain text files the tools write.</summary>
    static class Files
    {
        /// <summary>
        /// Full path of a name relative to the working directory. DevTool writes some paths with
        /// backslashes; on Linux they become slashes.
        /// </summary>
        public static string FullPath(string path)
        {
            path = path.Trim().Trim('"');
            if (Path.DirectorySeparatorChar == '/')
                path = path.Replace('\\', '/');
            if (path.Length == 0)
                path = ".";
            return Path.GetFullPath(path);
        }

        public static void Write(string path, IEnumerable<string> lines)
        {
            string dir = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllLines(path, lines, new UTF8Encoding(false));
        }

        /// <summary>
        /// The stand-in object format: a title line, then "tool:", "source:" and "include:" lines.
        /// </summary>
        public static void WriteObject(string path, string tool, List<string> files)
        {
            List<string> lines = new List<string>();
            lines.Add("BuildTools stand-in object file (plain text, no real code)");
            lines.Add("tool: " + tool);
            for (int i = 0; i < files.Count; i++)
                lines.Add((i == 0 ? "source: " : "include: ") + files[i]);
            Write(path, lines);
        }

        /// <summary>The "source:" lines of a stand-in object; any other file stands for itself.</summary>
        public static List<string> SourcesOf(string objectPath)
        {
            List<string> sources = new List<string>();
            foreach (string line in File.ReadAllLines(objectPath))
                if (line.StartsWith("source: ", StringComparison.Ordinal))
                    sources.Add(line.Substring(8));
            if (sources.Count == 0)
                sources.Add(objectPath);
            return sources;
        }

        /// <summary>A listing: each source line with its line number.</summary>
        public static void WriteListing(string path, string source)
        {
            List<string> lines = new List<string>();
            lines.Add("BuildTools stand-in listing of " + source);
            string[] text = File.Exists(source) ? File.ReadAllLines(source) : new string[0];
            for (int i = 0; i < text.Length; i++)
                lines.Add((i + 1).ToString().PadLeft(6) + "  " + text[i]);
            Write(path, lines);
        }
    }
}

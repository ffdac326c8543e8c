/*
 * Stand-in for the other external tools DevTool runs: the MC33816 and GTM assemblers Asm816.exe and
 * AsmGtm.exe (which also give symbol XML with -symbolxml) and the state machine compiler Smc.exe
 * (beside DevTool.exe), the CPU32 GNU driver
 * gcc-m68k-belreza/bin/m68k-coff-gcc.exe under the host tool folder, and MungeFile.exe, which turns
 * a file's line comments into block comments. Images and objects are plain text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BuildTools
{
    static class OtherTools
    {
        /// <summary>
        /// Asm816.exe / AsmGtm.exe sources... -out=image [-LegacyAsm=file] [-key=file] [-I=dir]
        /// [-i=dir] [-d=NAME] ...: assembles all sources in one pass into the image named by -out=.
        /// </summary>
        public static int AssembleImage(CommandLine cl, string tool)
        {
            if (cl.Has("-symbolxml"))
                return EtecTools.SymbolXml(cl, true);
            Func<string, int, int, string, string> error = (file, line, num, msg) =>
                tool + " ERROR [" + num + "] file \"" + file + "\" line " + line + ": " + msg;

            bool failed = cl.Inputs.Count == 0;
            if (failed)
                Console.WriteLine(error("", 1, 1, "No input file"));
            List<string> image = new List<string>();
            image.Add("BuildTools stand-in image (plain text, no real code)");
            image.Add("tool: " + tool);
            foreach (string src in cl.Inputs)
            {
                string full = Files.FullPath(src);
                if (!File.Exists(full))
                {
                    Console.WriteLine(error(src, 1, 1, "Unable to open input file"));
                    failed = true;
                    continue;
                }
                Preprocessor pp = cl.MakePreprocessor();
                pp.Run(full, File.ReadAllText(full));
                if (pp.Error != null)
                {
                    Console.WriteLine(error(pp.ErrorFile == full ? src : pp.ErrorFile, pp.ErrorLine, 2, pp.Error));
                    failed = true;
                }
                for (int i = 0; i < pp.Files.Count; i++)
                    image.Add((i == 0 ? "source: " : "include: ") + pp.Files[i]);
            }
            string key = cl.Value("-key=");
            if (key != null && !File.Exists(Files.FullPath(key)))
            {
                Console.WriteLine(error(key, 1, 3, "Unable to open the cipher key file"));
                failed = true;
            }
            if (failed)
                return 1;

            string output = Files.FullPath(cl.Value("-out=") ?? Path.GetFileNameWithoutExtension(cl.Inputs[0]) + ".bin");
            Files.Write(output, image);

            string legacy = cl.Value("-LegacyAsm=");
            if (legacy != null)
            {
                List<string> lines = new List<string>();
                lines.Add("; BuildTools stand-in legacy assembly of " + Path.GetFileName(output));
                foreach (string src in cl.Inputs)
                    lines.AddRange(File.ReadAllLines(Files.FullPath(src)));
                Files.Write(Files.FullPath(legacy), lines);
                Console.WriteLine("Creating Legacy Asm file:  \"" + Path.GetFileName(legacy) + "\"");
            }
            Console.WriteLine("   " + tool + " Success : -> " + Path.GetFileName(output));
            return 0;
        }

        /// <summary>
        /// Smc.exe machine [-outauto=dir] [-outdebug=dir] ...: writes the generated source beside
        /// the machine (name.c for an eTPU machine, name.psc for an MC33816 .Spd816SmXml one) and
        /// its header name_auto.h (name_auto.def) into the -outauto folder.
        /// </summary>
        public static int StateMachine(CommandLine cl)
        {
            if (cl.Inputs.Count == 0)
            {
                Console.WriteLine("SMC ERROR \"\" line 1: No state machine file");
                return 1;
            }
            string src = cl.Inputs[0];
            string full = Files.FullPath(src);
            if (!File.Exists(full))
            {
                Console.WriteLine("SMC ERROR \"" + src + "\" line 1: Unable to open the state machine file");
                return 1;
            }

            bool isMc33816 = full.EndsWith(".Spd816SmXml", StringComparison.OrdinalIgnoreCase);
            string raw = Path.GetFileNameWithoutExtension(full);
            string autoDir = Files.FullPath(cl.Value("-outauto=") ?? ".");
            string autoFile = Path.Combine(autoDir, raw + (isMc33816 ? "_auto.def" : "_auto.h"));
            string child = Path.Combine(Path.GetDirectoryName(full), raw + (isMc33816 ? ".psc" : ".c"));
            string note = "BuildTools stand-in code generated from " + Path.GetFileName(full);

            Files.Write(autoFile, new[] { isMc33816 ? "// " + note : "/* " + note + " */" });
            Files.Write(child, new[] {
                isMc33816 ? "// " + note : "/* " + note + " */",
                "#include \"" + Path.GetFileName(autoFile) + "\"" });
            Console.WriteLine("   SMC  Success : " + Path.GetFileName(full) + " -> " + Path.GetFileName(child));
            return 0;
        }

        /// <summary>
        /// m68k-coff-gcc.exe: with -c, compiles the source into the object named by -o; without,
        /// links the objects (and the -T script) into the executable named by -o, with the map
        /// named by -Wl,-Map=. -I, -D, -x, -L, -m, -O, -g, -W options are taken as gcc takes them.
        /// </summary>
        public static int Gcc(CommandLine cl)
        {
            bool compile = false;
            string output = null;
            string map = null;
            List<string> inputs = new List<string>();
            List<string> raw = cl.Raw;
            // Only the spaced form "-o file" and the joined forms "-Tscript" and "-Wl,-Map=file"
            // are read here, unlike gcc, which also accepts "-ofile" and "-Wl,-Map,file"; this
            // stub drops those two as unknown options. After -x it just skips the language name,
            // while gcc applies that language to the files that follow.
            for (int i = 0; i < raw.Count; i++)
            {
                string a = raw[i];
                if (a == "-c")
                    compile = true;
                else if (a == "-o" && i + 1 < raw.Count)
                    output = raw[++i];
                else if (a == "-x" && i + 1 < raw.Count)
                    i++;
                else if (a.StartsWith("-T", StringComparison.Ordinal) && a.Length > 2)
                    inputs.Add(a.Substring(2));
                else if (a.StartsWith("-Wl,-Map=", StringComparison.Ordinal))
                    map = a.Substring(9);
                else if (a.Length > 0 && a[0] != '-')
                    inputs.Add(a);
            }

            bool failed = inputs.Count == 0;
            if (failed)
                Console.WriteLine("m68k-coff-gcc:1:1: error: no input files");
            foreach (string input in inputs)
            {
                if (!File.Exists(Files.FullPath(input)))
                {
                    Console.WriteLine(input + ":1:1: error: No such file or directory");
                    failed = true;
                }
            }
            if (failed)
                return 1;

            if (compile)
            {
                // With -c this stub preprocesses and writes an object only for the first input,
                // unlike gcc, which compiles every source named into its own object.
                string src = Files.FullPath(inputs[0]);
                Preprocessor pp = cl.MakePreprocessor();
                pp.Run(src, File.ReadAllText(src));
                if (pp.Error != null)
                {
                    Console.WriteLine((pp.ErrorFile == src ? inputs[0] : pp.ErrorFile) + ":" + pp.ErrorLine + ":1: error: " + pp.Error);
                    return 1;
                }
                Files.WriteObject(Files.FullPath(output ?? Path.GetFileNameWithoutExtension(src) + ".o"), "m68k-coff-gcc", pp.Files);
                return 0;
            }

            List<string> image = new List<string>();
            image.Add("BuildTools stand-in executable (plain text, no real code)");
            image.Add("tool: m68k-coff-gcc");
            foreach (string input in inputs)
                image.Add("input: " + Files.FullPath(input));
            Files.Write(Files.FullPath(output ?? "a.out"), image);
            if (map != null)
            {
                List<string> lines = new List<string>();
                lines.Add("BuildTools stand-in map of " + (output ?? "a.out"));
                lines.AddRange(image.GetRange(2, image.Count - 2));
                Files.Write(Files.FullPath(map), lines);
            }
            return 0;
        }

        /// <summary>
        /// MungeFile.exe file -ToBlockComment: rewrites the file in place with each // comment
        /// made a /* */ comment; text in quotes and in block comments is left alone.
        /// </summary>
        public static int Munge(CommandLine cl)
        {
            if (cl.Inputs.Count == 0 || !File.Exists(Files.FullPath(cl.Inputs[0])))
            {
                Console.WriteLine("MungeFile: Unable to open file '" + (cl.Inputs.Count > 0 ? cl.Inputs[0] : "") + "'");
                return 1;
            }
            string path = Files.FullPath(cl.Inputs[0]);
            if (!cl.Has("-ToBlockComment"))
                return 0;

            string[] lines = File.ReadAllText(path).Split('\n');
            bool inBlock = false;
            for (int n = 0; n < lines.Length; n++)
                lines[n] = ToBlockComment(lines[n], ref inBlock);
            File.WriteAllText(path, string.Join("\n", lines), new UTF8Encoding(false));
            return 0;
        }

        static string ToBlockComment(string line, ref bool inBlock)
        {
            char quote = '\0';
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                char next = i + 1 < line.Length ? line[i + 1] : '\0';
                if (inBlock)
                {
                    if (c == '*' && next == '/')
                    {
                        inBlock = false;
                        i++;
                    }
                }
                else if (quote != '\0')
                {
                    if (c == '\\')
                        i++;
                    else if (c == quote)
                        quote = '\0';
                }
                else if (c == '/' && next == '*')
                {
                    inBlock = true;
                    i++;
                }
                else if (c == '/' && next == '/')
                {
                    string end = line.EndsWith("\r") ? "\r" : "";
                    string text = line.Substring(i + 2, line.Length - i - 2 - end.Length).Replace("*/", "* /");
                    return line.Substring(0, i) + "/*" + text + " */" + end;
                }
                else if (c == '"' || c == '\'')
                {
                    quote = c;
                }
            }
            return line;
        }
    }
}

/*
 * Stand-in for the ETEC tool set DevTool runs for eTPU targets: the compiler ETEC_cc.exe (also
 * etec_cc.exe, which DevTool asks for "-version"), the assembler ETEC_asm.exe and the linker
 * ETEC_link.exe in the ETEC_BIN folder, and the preprocessor ETEC_cpp.exe beside DevTool.exe
 * (-depOnly: dependency list; -deadLinesOnly: inactive lines of the text on standard input;
 * -macroOnlyXml: macro XML); ETEC_cc.exe beside DevTool.exe gives symbol XML (-symbolXml).
 * Objects, executables, maps, listings and the linker's generated files are plain text.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BuildTools
{
    static class EtecTools
    {
        const string Version = "ETEC C Compiler for eTPU (BuildTools stand-in), Version 2.62A";

        /// <summary>ETEC_cc.exe source [-out=object] [-i=dir] [-d=NAME[=VALUE]] ...</summary>
        public static int Compile(CommandLine cl)
        {
            if (cl.Has("-version"))
            {
                Console.WriteLine(Version);
                return 0;
            }
            if (cl.Has("-symbolXml"))
                return SymbolXml(cl, false);
            return Translate(cl, "ETEC_cc", "CC",
                (file, line, num, msg) => "CC ERROR [" + num + "] file \"" + file + "\" line " + line + ": " + msg);
        }

        /// <summary>ETEC_asm.exe source [-out=object] [-i=dir] [-d=NAME] ...</summary>
        public static int Assemble(CommandLine cl)
        {
            return Translate(cl, "ETEC_asm", "ASM",
                (file, line, num, msg) => file + "(" + line + ") : ASM ERROR [" + num + "] : " + msg);
        }

        /// <summary>
        /// -symbolXml: the symbol XML of the source, or of standard input ("STDIN") when no source
        /// is named; nothing is written.
        /// </summary>
        public static int SymbolXml(CommandLine cl, bool isAsm)
        {
            string name = "STDIN";
            string text;
            if (cl.Inputs.Count > 0)
            {
                name = Files.FullPath(cl.Inputs[0]);
                if (!File.Exists(name))
                    return 1;
                text = File.ReadAllText(name);
            }
            else
            {
                text = Console.In.ReadToEnd();
            }
            Preprocessor pp = cl.MakePreprocessor();
            pp.Events = new List<Preprocessor.Event>();
            pp.Run(name, text);
            Console.Write(CodeXml.Symbols(pp.Events, isAsm));
            return 0;
        }

        /// <summary>
        /// Checks and preprocesses the one source, then writes the object named by -out= (default:
        /// the source's name with .eao, in the working directory).
        /// </summary>
        static int Translate(CommandLine cl, string tool, string tag, Func<string, int, int, string, string> error)
        {
            if (cl.Inputs.Count == 0)
            {
                Console.WriteLine(error("", 1, 1, "No input file"));
                return 1;
            }
            string src = cl.Inputs[0];
            string full = Files.FullPath(src);
            if (!File.Exists(full))
            {
                Console.WriteLine(error(src, 1, 1, "Unable to open input file"));
                return 1;
            }

            Preprocessor pp = cl.MakePreprocessor();
            pp.Run(full, File.ReadAllText(full));
            if (pp.Error != null)
            {
                Console.WriteLine(error(pp.ErrorFile == full ? src : pp.ErrorFile, pp.ErrorLine, 2, pp.Error));
                return 1;
            }

            string obj = cl.Value("-out=") ?? Path.GetFileNameWithoutExtension(src) + ".eao";
            Files.WriteObject(Files.FullPath(obj), tool, pp.Files);
            Console.WriteLine("   " + tag.PadRight(4) + " Success : " + Path.GetFileName(src) + " -> " + Path.GetFileName(obj));
            return 0;
        }

        /// <summary>
        /// ETEC_link.exe objects... -out=exe [-map | -map=file] [-lst | -lstInSrc | -lst=dir]
        /// [-defines=file | -defines-] [-autostruct=..] [-idata=..] [-scm=..] [-ana=..]
        /// [-SysConfig=file] ... Writes the executable and, as the real linker does by default,
        /// the defines, auto-struct, init data, SCM and analyses files unless turned off.
        /// </summary>
        public static int Link(CommandLine cl)
        {
            bool failed = false;
            List<string> objects = new List<string>();
            foreach (string obj in cl.Inputs)
            {
                string full = Files.FullPath(obj);
                if (!File.Exists(full))
                {
                    Console.WriteLine("LINK ERROR [1] file \"" + obj + "\" line 1: Unable to open input file");
                    failed = true;
                }
                objects.Add(full);
            }
            string sysConfig = cl.Value("-SysConfig=");
            if (sysConfig != null && !File.Exists(Files.FullPath(sysConfig)))
            {
                Console.WriteLine("LINK ERROR [2] file \"" + sysConfig + "\" line 1: Unable to open the SysConfig file");
                failed = true;
            }
            if (objects.Count == 0)
            {
                Console.WriteLine("LINK ERROR [3] file \"\" line 1: No object files");
                failed = true;
            }
            if (failed)
                return 1;

            string exe = Files.FullPath(cl.Value("-out=") ?? Path.GetFileNameWithoutExtension(objects[0]) + ".elf");
            string outDir = Path.GetDirectoryName(exe);
            string raw = Path.GetFileNameWithoutExtension(exe);

            List<string> sources = new List<string>();
            List<string> image = new List<string>();
            image.Add("BuildTools stand-in executable (plain text, no real code)");
            image.Add("tool: ETEC_link");
            foreach (string obj in objects)
            {
                image.Add("object: " + obj);
                foreach (string src in Files.SourcesOf(obj))
                {
                    image.Add("source: " + src);
                    sources.Add(src);
                }
            }
            foreach (string o in cl.Options)
                image.Add("option: " + o);
            Files.Write(exe, image);

            if (cl.Has("-map"))
                WriteMap(Path.Combine(outDir, raw + ".map"), exe, objects);
            else if (cl.Value("-map=") != null)
                WriteMap(Files.FullPath(cl.Value("-map=")), exe, objects);

            string lstDir = cl.Has("-lst") ? outDir : cl.Value("-lst=") != null ? Files.FullPath(cl.Value("-lst=")) : null;
            if (lstDir != null || cl.Has("-lstInSrc"))
            {
                foreach (string src in sources)
                {
                    string name = Path.GetFileNameWithoutExtension(src) + ".lst";
                    string lst = Path.Combine(lstDir ?? Path.GetDirectoryName(src), name);
                    Files.WriteListing(lst, src);
                    Announce("lst", lst);
                }
            }

            Generated(cl, "-defines", Path.Combine(outDir, raw + "_defines.h"), "Defines", false, exe);
            Generated(cl, "-autostruct", Path.Combine(outDir, raw + "_struct.h"), "Auto-Struct", false, exe);
            Generated(cl, "-idata", Path.Combine(outDir, raw + "_idata.c"), "Init Data", true, exe);
            Generated(cl, "-scm", Path.Combine(outDir, raw + "_scm.c"), "SCM array", true, exe);
            Generated(cl, "-ana", Path.Combine(outDir, raw + "_ana.html"), "analyses", false, exe);

            Console.WriteLine("   LINK Success : -> " + Path.GetFileName(exe));
            return 0;
        }

        static void Announce(string kind, string path)
        {
            Console.WriteLine("Creating " + kind + " file:        \"" + Path.GetFileName(path) + "\"");
        }

        static void WriteMap(string path, string exe, List<string> objects)
        {
            List<string> lines = new List<string>();
            lines.Add("BuildTools stand-in map of " + exe);
            foreach (string obj in objects)
                lines.Add("object: " + obj);
            Files.Write(path, lines);
            Announce("map", path);
        }

        /// <summary>
        /// One generated output: "option-" turns it off, "option=name" names it, otherwise the
        /// default name. withHeader also writes the .h beside the .c.
        /// </summary>
        static void Generated(CommandLine cl, string option, string defaultPath, string kind, bool withHeader, string exe)
        {
            if (cl.Has(option + "-"))
                return;
            string named = cl.Value(option + "=");
            string path = named != null ? Files.FullPath(named) : defaultPath;
            List<string> paths = new List<string> { path };
            if (withHeader)
                paths.Add(Path.ChangeExtension(path, ".h"));
            foreach (string p in paths)
            {
                string note = "BuildTools stand-in " + kind + " file for " + Path.GetFileName(exe) + " (nothing generated)";
                Files.Write(p, new[] { p.EndsWith(".html", StringComparison.OrdinalIgnoreCase)
                    ? "<html><body><p>" + note + "</p></body></html>" : "/* " + note + " */" });
            }
            Announce(kind, path);
        }

        /// <summary>
        /// ETEC_cpp.exe [source] [-I=dir] [-i=dir] [-d=NAME] (-depOnly | -deadLinesOnly | -macroOnlyXml). Without a
        /// source the text comes from standard input and is called "STDIN". -depOnly prints the
        /// source and every file it includes, full paths, one a line; -deadLinesOnly prints
        /// "name",line for each line of the input inside an inactive group.
        /// </summary>
        public static int Preprocess(CommandLine cl)
        {
            string name;
            string text;
            if (cl.Inputs.Count > 0)
            {
                name = Files.FullPath(cl.Inputs[0]);
                if (!File.Exists(name))
                {
                    Console.WriteLine("CPP ERROR [1] file \"" + cl.Inputs[0] + "\" line 1: Unable to open input file");
                    return 1;
                }
                text = File.ReadAllText(name);
            }
            else
            {
                name = "STDIN";
                text = Console.In.ReadToEnd();
            }

            Preprocessor pp = cl.MakePreprocessor();
            if (cl.Has("-macroOnlyXml"))
            {
                pp.Events = new List<Preprocessor.Event>();
                pp.Run(name, text);
                Console.Write(CodeXml.Macros(pp.Events));
                return 0;
            }
            pp.Run(name, text);

            if (cl.Has("-deadLinesOnly"))
            {
                foreach (int line in pp.DeadLines)
                    Console.WriteLine("\"" + name + "\"," + line);
            }
            else if (cl.Has("-depOnly"))
            {
                foreach (string f in pp.Files)
                    Console.WriteLine(f);
            }

            if (pp.Error != null)
            {
                Console.WriteLine("CPP ERROR [2] file \"" + pp.ErrorFile + "\" line " + pp.ErrorLine + ": " + pp.Error);
                return 1;
            }
            return 0;
        }
    }
}

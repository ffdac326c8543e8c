/*
 * Stand-in for SumatraPDF.exe, the PDF viewer DevTool starts from its own folder to show a manual
 * (MainForm.OpenHelp2: "<manual>.pdf [-named-dest <topic>]", working directory the exe's folder).
 * The manuals are not part of these sources, so it opens nothing: it shows which file, and which
 * named destination in it, it was asked for, and whether that file is there.
 */
using System;
using System.IO;
using System.Windows.Forms;

static class SumatraPdf
{
    [STAThread]
    static int Main(string[] args)
    {
        string file = null, destination = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "-named-dest" && i + 1 < args.Length)
                destination = args[++i];
            else if (!args[i].StartsWith("-") && file == null)
                file = args[i];
        }
        if (file == null)
        {
            Console.WriteLine("SumatraPDF: no file given");
            return 1;
        }

        string path = Path.GetFullPath(file);
        string report = "Open: " + path + Environment.NewLine +
                        "Named destination: " + (destination ?? "(none)") +
                        (File.Exists(path) ? "" : Environment.NewLine + "The file is not there.");
        Console.WriteLine(report);
        MessageBox.Show(report, "SumatraPDF (stand-in)");
        return 0;
    }
}

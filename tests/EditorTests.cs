using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevTool;
using Xunit;

public class EditorTests
{
    [DllImport("__Internal")]
    static extern int mono_runtime_set_main_args(int argc, string[] argv);

    static MainForm Host()
    {
        if (MainForm.Form == null)
        {
            mono_runtime_set_main_args(1, new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DevTool.exe") });
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (!(f is MainForm)) { f.DialogResult = DialogResult.OK; f.Close(); }
            };
            timer.Start();
            new MainForm();
            timer.Stop();
            MainForm.Form.Show();
            Application.DoEvents();
        }
        return MainForm.Form;
    }

    static readonly System.Reflection.MethodInfo s_send = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public, null, new[] { typeof(IntPtr), typeof(int).Assembly.GetType("System.Int32") == null ? null : typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);
    static void Type(Control c, char ch)
    {
        Console.WriteLine("send=" + s_send);
        var msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        Keys k = (Keys)char.ToUpper(ch);
        s_send.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x100), (IntPtr)(int)k, (IntPtr)1 });
        s_send.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x102), (IntPtr)(int)ch, (IntPtr)1 });
        s_send.Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, 0x101), (IntPtr)(int)k, (IntPtr)1 });
    }
    static void Pump(int ms) { var end = DateTime.Now.AddMilliseconds(ms); while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); } }

    [Fact]
    public void Probe()
    {
        Host();
        string dir = Path.Combine(Path.GetTempPath(), "edprobe"); Directory.CreateDirectory(dir);
        string f = Path.Combine(dir, "a.c"); File.WriteAllText(f, "int a;\n#if 0\nint b;\n#endif\nint c;\n");
        var fn = new FileName(f);
        TabPage tp = TabPageMgr.PopFile(fn, ProjectFile.GetFileType(fn));
        var ef = TabPageMgr.FindTabPageInfo(tp) as EditableFile;
        Console.WriteLine("ef=" + ef + " text=" + ef.RichTextBox.Text.Replace("\n","\\n"));
        ef.RichTextBox.Focus();
        Pump(200);
        Console.WriteLine("focus=" + ef.RichTextBox.ContainsFocus + " inpage=" + ef.InThisPage);
        ef.RichTextBox.Select(0, 0);
        Console.WriteLine("len before=" + ef.RichTextBox.TextLength);
        foreach (char ch in "xy") Type(ef.RichTextBox, ch);
        Pump(300);
        Console.WriteLine("after type=" + ef.RichTextBox.Text.Replace("\n","\\n"));
        MainForm.Form.appMenuEditUndo.PerformClick();
        Pump(300);
        Console.WriteLine("after undo=" + ef.RichTextBox.Text.Replace("\n","\\n"));
        MainForm.Form.appMenuEditRedo.PerformClick();
        Pump(300);
        Console.WriteLine("after redo=" + ef.RichTextBox.Text.Replace("\n","\\n"));
        Pump(3000);
        int i = ef.RichTextBox.GetFirstCharIndexFromLine(2); ef.RichTextBox.Select(i, 3);
        Console.WriteLine("color dead=" + ef.RichTextBox.SelectionColor + " want " + Lookup.ColorPreProcDead);
        i = ef.RichTextBox.GetFirstCharIndexFromLine(4); ef.RichTextBox.Select(i, 3);
        Console.WriteLine("color live=" + ef.RichTextBox.SelectionColor);
    }
}

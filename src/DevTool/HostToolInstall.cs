/*
 * A dialog that downloads an installer package to the temp folder and then runs a separate
 * installer program, found beside the running executable, with elevated rights. That program is
 * given the downloaded file and the chosen directory as arguments. One button either starts the
 * download or cancels it. WebClient events drive the progress bar and the completion handler that
 * launches the install. The started and installed flags, shared by the click and completion
 * handlers, keep a second click or a repeated completion from starting work twice.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Net;

namespace DevTool
{
public class HostToolInstall : TopDialog
{
    String      _downloadPath;
    String      _installPath;
    Boolean     _downloadStarted;
    Boolean     _installStarted;
    WebClient   _downloadClient;

    private IContainer  components;
    private TextBox     textBox1;
    private Label       label1;
    private Button      button1;
    private ProgressBar progressBar1;
    private Button      button2;
    private Label       label2;

    /// <summary>
    /// Static, so every instance of this dialog shares one remembered position; SaveSize.Yes lets
    /// the base Resize handler store width and height as well.
    /// </summary>
    private static SavedLocatonAndSize _savedLocatonAndSize = new SavedLocatonAndSize(SaveSize.Yes);

    public HostToolInstall()
    {
        InitializeComponent();
        label2.Visible          = false;
        _downloadPath           = Path.GetTempPath() + "\\GenericHostTools_v100a.exe";
        // The box and _installPath start with the same default, but Button2_Click later replaces
        // _installPath with whatever the box then holds.
        textBox1.Text           = 
            _installPath        = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\BELREZA\\GenericHostTools\\V1_00A";
    }

    /// <summary>
    /// The base class calls this to read and update the shared record when placing, moving or
    /// resizing the dialog.
    /// </summary>
    protected override void GetSavedLocatonAndSize(out SavedLocatonAndSize savedLocatonAndSize)
    {
        savedLocatonAndSize = _savedLocatonAndSize;
    }

    private void Button1_Click(object sender, EventArgs e)
    {
        FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
        {
            Description             = "Host Tools Install Directory"
        };
        // The text box is read-only, so this browser is the only way to change the directory;
        // dismissing it leaves the box unchanged.
        folderBrowserDialog.SelectedPath = textBox1.Text;
        if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
        {
            textBox1.Text = folderBrowserDialog.SelectedPath;
        }
    }

    private void Button2_Click(object sender, EventArgs e)
    {
        // The first click starts the download; while it runs the button reads Cancel, and the next
        // click takes the else branch.
        if (!_downloadStarted)
        {
            _downloadStarted    = true;

            FileName dirFilename = new FileName(textBox1.Text);
            dirFilename.RemoveTrailingSlash();
            _installPath        =  dirFilename.Read();

            // Disabling Change keeps the directory fixed while the download and install run.
            button1.Enabled     = false;

            button2.Text        = "Cancel";
            label2.Visible      = true;
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 100;

            _downloadClient     = new WebClient
            {
                Credentials             = new NetworkCredential("anonymous", "user@mail.example")
            };
            // Handlers are attached before DownloadFileAsync so no progress or completion event is
            // missed.
            _downloadClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.HostToolInstall_DownloadProgressChanged);
            _downloadClient.DownloadFileCompleted   += new System.ComponentModel.AsyncCompletedEventHandler(this.HostToolInstall_DownloadFileCompleted);

            // setting up and downloading the install exe
            Uri uri             = new Uri("http://services.vendor.example/Download_Files/GenericHostTools_v100a.exe");
            _downloadClient.DownloadFileAsync(uri, _downloadPath);
        }
        else
        {
            // canceling 
            _downloadClient.CancelAsync();
            // Both flags and the controls are reset so a later click starts a fresh download; the
            // cancelled completion returns early.
            progressBar1.Value  = 0;
            label2.Visible      = false;
            button1.Enabled     = true;
            button2.Text        = "Download and Install";
            _installStarted     = false;
            _downloadStarted    = false;
        }
    }

    void HostToolInstall_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
    {
        // A cancelled download leaves the dialog open for another try, whereas an error closes it.
        if (e.Cancelled)
        {
            return;
        }

        if (e.Error != null)
        {
            MessageBox.Show("The download of the host tools install failed : " + e.Error, "Download Error", MessageBoxButtons.OK);
            Close();
            return;
        }

        // if the install has already been started, this must just be recpt of key bytes that are left over from when the completed event was put in the queue
        if (_installStarted)
        {
            return;
        }

        // Set before launching, so any further completion event exits at the check above.
        _installStarted = true;
        label2.Text     = "Installing...";

        // looking for the installer executable
        FileName installerFilename              = new FileName(Application.ExecutablePath);
        installerFilename.StripToDir();
        // The installer program must sit in the same directory as the running executable.
        installerFilename.MakeNewFilename(installerFilename, "HostToolInstall.exe");
        if (!installerFilename.IsExist)
        {
            MessageBox.Show("The installation process has failed (installer app not found).", "Install Failue", MessageBoxButtons.OK);
            Close();
            return;
        }

        bool  failed            = false;
        try
        {
            // starting the process and waiting for it to complete
            ProcessStartInfo processStartInfo = new ProcessStartInfo(installerFilename.Read())
            {
                Arguments = string.Concat(new string[] { "\"", _downloadPath, "\" \"", _installPath, "\"" }),
                UseShellExecute = true,
                Verb = "runas"
            };
            Process process1 = new Process
            {
                StartInfo = processStartInfo
            };
            process1.Start();
            // giving it five minutes, then going to break it if it hasn't completed
            if (!process1.WaitForExit(300000))
            {
                AshUtil.KillProcessTree(process1);
                failed          = true;
            }
            if (process1.ExitCode != 0)
            {
                failed          = true;
            }
        }
        catch
        {
            failed              = true;
        }
                
        if (failed)
        {
            MessageBox.Show("The installation process has failed.", "Install Failue", MessageBoxButtons.OK);
        }

        // The dialog closes whether the install succeeded or not.
        Close();

    }

    void HostToolInstall_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        // ProgressPercentage runs 0 to 100, matching the range set in Button2_Click.
        progressBar1.Value = e.ProgressPercentage;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended while the controls are created so positions and sizes apply in one pass.
    /// </summary>
    private void InitializeComponent()
    {
        this.textBox1       = new System.Windows.Forms.TextBox();
        this.label1         = new System.Windows.Forms.Label();
        this.button1        = new System.Windows.Forms.Button();
        this.progressBar1   = new System.Windows.Forms.ProgressBar();
        this.button2        = new System.Windows.Forms.Button();
        this.label2         = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // textBox1
        // 
        this.textBox1.Location = new System.Drawing.Point(48, 39);
        this.textBox1.Name = "textBox1";
        this.textBox1.ReadOnly = true;
        this.textBox1.Size = new System.Drawing.Size(386, 20);
        this.textBox1.TabIndex = 0;
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(51, 19);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(79, 13);
        this.label1.TabIndex = 1;
        this.label1.Text = "Install Directory";
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(456, 35);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(90, 27);
        this.button1.TabIndex = 2;
        this.button1.Text = "Change";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.Button1_Click);
        // 
        // progressBar1
        // 
        this.progressBar1.Location = new System.Drawing.Point(48, 98);
        this.progressBar1.Name = "progressBar1";
        this.progressBar1.Size = new System.Drawing.Size(498, 23);
        this.progressBar1.TabIndex = 3;
        // 
        // button2
        // 
        this.button2.Location = new System.Drawing.Point(228, 148);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(134, 23);
        this.button2.TabIndex = 4;
        this.button2.Text = "Download and Install";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.Button2_Click);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(52, 73);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(78, 13);
        this.label2.TabIndex = 5;
        this.label2.Text = "Downloading...";
        // 
        // HostToolInstall
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(628, 190);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.progressBar1);
        this.Controls.Add(this.button1);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.textBox1);
        this.Name = "HostToolInstall";
        this.Text = "Install Host Tools";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

}

}

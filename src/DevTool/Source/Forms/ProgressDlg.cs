/*
 * Runs a caller's long job in slices on a Windows Forms timer. Every 50 ms a tick hands the
 * callback a 45 ms budget and the start and end indexes. The callback advances the shared current
 * index by reference, returns a status note and returns true when finished. The dialog then
 * closes. Otherwise it shows percent done. Cancel only raises a flag that later slices receive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool.Source.Forms
{
    public class ProgressDlg : Form
    {
        private const int DELEGATE_INTERVAL_MS = 50;
        /// <summary>
        /// The gap between slices frees the UI thread to repaint and handle the cancel click.
        /// </summary>
        private const int DELEGATE_DURATION_MS = 45;  // make sure its shorter than interval ms above

        private ManyMsLoopDelegate _myCallBack;
        private int _startIndex, _currentIndex, _endIndex;
        /// <summary>
        /// The dialog never stops on cancel by itself. The callback must see the flag and return
        /// true.
        /// </summary>
        private bool _isCancel, _isInLoop;

        private System.ComponentModel.IContainer components;
        private Button cancelBtn;
        private ProgressBar progressBar;
        private Label progressLabel;

        public delegate bool ManyMsLoopDelegate(ref TorveZo stopWatch, TimeSpan duration, int start, ref int current, int end,  out string progressStr, bool isCancel);

        Timer _timer = new Timer();

        public ProgressDlg(string titleStr, int startIndex, int endIndex, ManyMsLoopDelegate myCallback)
        {
            InitializeComponent();

            _startIndex = _currentIndex = startIndex;
            _endIndex = endIndex;
            Text = titleStr;
            _myCallBack = myCallback;
            _timer.Tick += new EventHandler(ManyMsLoop);
            _timer.Interval = DELEGATE_INTERVAL_MS;
            _timer.Start();
        }

        private void ManyMsLoop(Object sender, EventArgs e)
        {
            // Skips a tick that arrives while a slice is still running, so slices never overlap.
            if (_isInLoop)  return;  // we are in good shape
            _isInLoop = true;

            var stopWatch = new TorveZo(TorveZo.TimeUnit.MS_NoDecimalPoint);
            stopWatch.Start();
            var duration = new TimeSpan(0, 0, 0, 0, DELEGATE_DURATION_MS);
            string progressStr;
            bool isDone = _myCallBack.Invoke(ref stopWatch, duration, _startIndex, ref _currentIndex, _endIndex, out progressStr, _isCancel);

            if (isDone)
            {
                _timer.Tick -= ManyMsLoop;  // stop the timer
                Close();
                _isInLoop = false;
                return;  // and we are done
            }

            // The end index counts as inclusive. For start 0, end 99 and current 25: total 100,
            // completed 25, so 25.0%.
            double TOTAL_SIZE = 1 + _endIndex - _startIndex;
            double COMPLETED_SIZE = _currentIndex - _startIndex;
            double pct = (100 * COMPLETED_SIZE) / TOTAL_SIZE;
            progressBar.Value = (int)pct;
            bool isValidSubject = AshUtil.IsValidStr(progressStr);
            // For example, "25.0% done  (note)". The parentheses appear only when the note is
            // valid.
            progressLabel.Text = pct.ToString("0.0") + "% done" + (isValidSubject ? "  (" + progressStr + ")" : "");
            progressLabel.Left = (this.Width - progressLabel.Width) / 2;  // re-center the label

            _isInLoop = false;
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Takes effect at the next tick's callback.
            _isCancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cancelBtn = new Button();
            progressBar = new ProgressBar();
            progressLabel = new Label();
            SuspendLayout();

            // cancelBtn
            cancelBtn.Cursor = Cursors.Default;
            cancelBtn.Location = new Point(144, 113);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(132, 42);
            cancelBtn.TabIndex = 0;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new EventHandler(CancelBtn_Click);

            // progressBar
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Location = new Point(12, 30);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(381, 26);
            progressBar.TabIndex = 1;
            progressBar.UseWaitCursor = true;

            // progressLabel
            progressLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressLabel.AutoSize = true;
            progressLabel.Location = new Point(127, 77);
            progressLabel.Name = "progressLabel";
            progressLabel.Size = new Size(151, 13);
            progressLabel.TabIndex = 2;
            progressLabel.Text = "25% (5000 of 22000) complete";
            progressLabel.TextAlign = ContentAlignment.TopCenter;
            progressLabel.UseWaitCursor = true;

            // ProgressDlg
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(405, 179);
            ControlBox = false;
            Controls.Add(progressLabel);
            Controls.Add(progressBar);
            Controls.Add(cancelBtn);
            Cursor = Cursors.WaitCursor;
            Name = "ProgressDlg";
            ShowInTaskbar = false;
            Text = "ProgressDlg";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

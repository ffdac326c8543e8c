/*
 * Hosts one editor tab page in its own top-level window. A TabPageInfo record is shared with the
 * rest of the tab system: it holds the page, the tab control the page came from, the floating size
 * and place, and whether the page is floating. The constructor moves the page in and marks it
 * floating. The move and resize handlers keep the saved geometry current, and closing takes the
 * page out and passes it to TabPageMgr. Debugger shortcut keys are caught here and sent on to the
 * main form's menu items and run buttons, so they still work when a floating window has focus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevTool
{
    public class FloatingWindowDlg : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.TabControl tabControl1;

        /// <summary>
        /// Shared with TabPageMgr; holds the page, its last tab control, the float geometry and the
        /// floating flag.
        /// </summary>
        private TabPageInfo _tpi;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloatingWindowDlg));
            tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(284, 262);
            tabControl1.TabIndex = 0;
            // 
            // FloatingWindowDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FloatingWindowDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FloatingWindowDlg";
            this.SizeChanged += new System.EventHandler(this.FloatingWindowDlg_SizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FloatingWindowDlg_FormClosing);
            this.LocationChanged += new System.EventHandler(this.FloatingWindowDlg_LocationChanged);
            this.ResumeLayout(false);

        }
        #endregion

        public FloatingWindowDlg(TabPageInfo tpi)
        {
            InitializeComponent();

            _tpi = tpi;

            // Restores the size and place from the last time this page floated; SizeChanged and
            // LocationChanged keep them current.
            Location = _tpi.FloatLocation;
            Size = _tpi.FloatSize;
            Text = _tpi._tabPage.Text;

            // Set before the page moves, so other code that reads the flag sees this page as
            // floating.
            _tpi.IsFloating = true;


            bool newWindow = true;
            if (_tpi._tabPage.Parent != null)
            {
                // Remembers the tab control that held the page, so closing can return it there.
                _tpi.LastTabControl = (TabControl)_tpi._tabPage.Parent;
                newWindow = false;
            }

            // Adding a control to another Controls collection takes it out of its old parent, so
            // this moves the page out of the main window.
            tabControl1.Controls.Add(_tpi._tabPage);

            if (newWindow)
            {
                _tpi.LastTabControl.Controls.Remove(_tpi._tabPage);
            }

            // Uses the main form's tab popup menu, so tab commands are the same here as in the
            // main window.
            tabControl1.ContextMenuStrip = MainForm.Form.TabControlPopupMenu;
        }

        public void PopToFront()
        {
        }

        // if the user closes this window, attach it to the main window control
        private void FloatingWindowDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Takes the page out before the window is disposed, so the page survives the window
            // closing.
            tabControl1.Controls.Remove(_tpi._tabPage);

            // Only a page still marked floating is handed to RemoveTabPage. Once IsFloating is
            // cleared, a later close does not hand the page over again.
            if (_tpi.IsFloating)
            {
                TabPageMgr.RemoveTabPage(_tpi._tabPage);
            }

            _tpi.IsFloating = false;
        }

        private void FloatingWindowDlg_SizeChanged(object sender, EventArgs e)
        {
            // Records every resize, so the next float opens at this size.
            _tpi.FloatSize = Size;
        }

        private void FloatingWindowDlg_LocationChanged(object sender, EventArgs e)
        {
            _tpi.FloatLocation = Location;
        }

        /// <summary>
        /// Runs before the focused editor sees the key; returning true uses up the keystroke, so
        /// these shortcuts override any editor binding.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //  Reset  //////////////////////////////////////////////////////////
            if (keyData == (Keys.R | Keys.Control))
            {
                // A running simulation is paused before reset, so the reset button is always
                // pressed on a stopped run.
                if (RunMgr.IsSimulationRunning == true)
                {
                    RunMgr.HandleRunCommand(MainForm.Form.toolStripBtnPause);
                }

                RunMgr.HandleRunCommand(MainForm.Form.toolStripBtnReset);
                return true;
            }

            //  StepInto  //////////////////////////////////////////////////////////
            if (keyData == Keys.F7)
            {
                // PerformClick runs the main menu handler, so the menu item's enabled state and
                // logic apply unchanged.
                MainForm.Form.appMenuItemStepInto.PerformClick();
                return true;
            }

            //  StepOver  //////////////////////////////////////////////////////////
            if (keyData == Keys.F8)
            {
                MainForm.Form.appMenuItemStepOver.PerformClick();
                return true;
            }

            //  StepOut  //////////////////////////////////////////////////////////
            if (keyData == (Keys.F8 | Keys.Control | Keys.Alt))
            {
                MainForm.Form.appMenuItemStepOut.PerformClick();
                return true;
            }

            //  StepScript  //////////////////////////////////////////////////////////
            if (keyData == (Keys.F8 | Keys.Shift))
            {
                MainForm.Form.appMenuItemStepScript.PerformClick();
                return true;
            }

            //  StepAssembly  //////////////////////////////////////////////////////////
            if (keyData == (Keys.O | Keys.Control))
            {
                MainForm.Form.appMenuItemStepAssembly.PerformClick();
                return true;
            }

            //  StepAnything  //////////////////////////////////////////////////////////
            if (keyData == (Keys.F7 | Keys.Control))
            {
                MainForm.Form.appMenuItemStepAnything.PerformClick();
                return true;
            }

            //  ThreadStart  //////////////////////////////////////////////////////////
            if (keyData == (Keys.T | Keys.Control))
            {
                MainForm.Form.appMenuItemThreadStart.PerformClick();
                return true;
            }

            //  ThreadEnd  //////////////////////////////////////////////////////////
            if (keyData == (Keys.T | Keys.Shift | Keys.Control))
            {
                MainForm.Form.appMenuItemThreadEnd.PerformClick();
                return true;
            }

            //  Go  //////////////////////////////////////////////////////////
            if (keyData == (Keys.F9))
            {
                MainForm.Form.appMenuRunGo.PerformClick();
                return true;
            }

            //  Reset and Go  //////////////////////////////////////////////////////////
            if (keyData == (Keys.F9 | Keys.Control))
            {
                MainForm.Form.appMenuRunResetAndGo.PerformClick();
                return true;
            }

            //  Run To Cursor  ////////////////////////////////////////////////
            if (keyData == (Keys.F4))
            {
                MainForm.Form.appMenuRunGotoCursor.PerformClick();
                return true;
            }

            // Any other key goes on to normal form processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
} // end namespace DevTool

/*
 * Shows an HTML file in a tab page through a WebBrowser that fills the tab, with the full path
 * kept in the tab's Name and the bare file name as its text. The scroll offset in
 * _initialVerticalScroll is applied each time a document finishes loading. Reload first captures
 * the current offset into that field, reloads, and scrolls back, or closes the tab when the file
 * is gone. Ctrl+O inside the browser is routed to the run commands, and a right-click shows the
 * application's popup menu instead of the browser's.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DevTool
{
    public class HtmlWindow : TabPageInfo, IDisposable
    {
        WebBrowser _browser;
        int _initialVerticalScroll;
        FileName _fileName = new FileName();    // gets set during construction, does not change thereafter. read only after that.

        public HtmlWindow(TabControl tc, TabPage tabPage, FileName fileName, int initialVerticalScroll) :
            base(tabPage, TabPageMgr.TabType.Html, tc)
        {
            _initialVerticalScroll = initialVerticalScroll;
            _fileName.Open(fileName.Read());
            FileName strippedFileName = new FileName(_fileName.Read());
            strippedFileName.StripToFile();
            FileName strippedDir = new FileName(_fileName.Read());
            strippedDir.StripToDir();

            // Reload builds its FileName and Uri from this Name, so it must stay the full path.
            tabPage.Name = _fileName.Read();
            tabPage.Padding = new System.Windows.Forms.Padding(3);
            tabPage.Size = new System.Drawing.Size(684, 427);
            tabPage.TabIndex = 0;
            tabPage.Text = strippedFileName.Read();
            tabPage.UseVisualStyleBackColor = true;
            tabPage.ToolTipText = "Html: " + fileName.Read();

            _browser = new System.Windows.Forms.WebBrowser();
            tabPage.Controls.Add(_browser);

            _browser.Dock = System.Windows.Forms.DockStyle.Fill;
            _browser.Location = new System.Drawing.Point(3, 3);
            _browser.MinimumSize = new System.Drawing.Size(20, 20);
            _browser.Name = "_browser";
            _browser.Size = new System.Drawing.Size(674, 417);
            _browser.TabIndex = 0;
            _browser.AllowNavigation = false;
            _browser.AllowWebBrowserDrop = false;
            // Handlers are attached before Url is set below, so the first load's DocumentCompleted
            // is caught and the initial scroll applied.
            _browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(BrowserDocumentCompleted);
            // allow debug commands to work for UI display
            _browser.PreviewKeyDown += new PreviewKeyDownEventHandler(_browser_PreviewKeyDown);

            _browser.Url = new System.Uri(_fileName.Read());

            try
            {
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(_fileName.Read());
                LastWriteTimestampUtc = fileInfo.LastWriteTimeUtc;
            }
            catch
            {
                LastWriteTimestampUtc = DateTime.Now;
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _browser.Dispose();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // allow debug commands to work for UI display
        private void _browser_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Both Ctrl+N and Ctrl+O are flagged with IsInputKey, but only Ctrl+O calls
            // RunMgr.HandleRunCommand with the step-assembly menu item; N or O without Ctrl does
            // nothing here.
            if (e.KeyCode == Keys.N || e.KeyCode == Keys.O)
            {
                if (e.Control)
                {
                    if (e.KeyCode == Keys.O)
                        RunMgr.HandleRunCommand(MainForm.Form.appMenuItemStepAssembly);
                    e.IsInputKey = true;
                }
            }
        }

        /// <summary>
        /// Runs after every completed load, including those Reload starts, so it re-applies
        /// whatever _initialVerticalScroll holds and attaches the context-menu handler to the
        /// current Document.
        /// </summary>
        private void BrowserDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            SetVerticalScroll(_initialVerticalScroll);
            ((WebBrowser)sender).Document.ContextMenuShowing += new HtmlElementEventHandler(Document_ContextMenuShowing);

            //      Document.ContextMenuShowing event is raised when 
            //    (1) a user right clicks on the control 
            //    (2) when a user presses shift-F10 or the context menu key. 
            //The ShiftKeyPressed property indicates whether the event was raised because the user performed a right-click or shift-F10.
        }
        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            // A right-click gives false, which cancels the browser's menu and shows the
            // application's popup at the tab's location offset by the mouse position; Shift+F10
            // gives true, so the browser's own menu appears.
            e.ReturnValue = e.ShiftKeyPressed; // ret false causes user-defined contextMenuStrip to be used
            if (!e.ReturnValue)
                MainForm.Form.DefaultPopupMenu.Show(_tabPage, _tabPage.Location.X + e.MousePosition.X, _tabPage.Location.Y + e.MousePosition.Y);
        }

        /// <summary>
        /// Checks existence through the path in the tab's Name; if the file is gone the tab is
        /// closed and nothing else runs.
        /// </summary>
        public void Reload()
        {
            // first check if the file exists now.
            FileName fileName = new FileName(_tabPage.Name);
            if (!fileName.IsExist)
            {
                // update status display
                OutputWindow.OutputLines("FILE DELETED : '" + _fileName.Name + "' removed from editor");
                TabPageMgr.CloseOneTab(_tabPage);
                return;
            }

            // Saved into the shared field so that the DocumentCompleted handler, which can run
            // during the loop below, scrolls to the same offset.
            _initialVerticalScroll = GetVerticalScroll();
            _browser.Url = new System.Uri(_tabPage.Name);
            // Blocks until loading completes; each pass refreshes, lets queued messages run via
            // Application.DoEvents, and sleeps 20 ms.
            while (_browser.ReadyState != WebBrowserReadyState.Complete)
            {
                _browser.Refresh();
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }

            // An offset of 0 means the top of the page, so no scroll is needed.
            if (_initialVerticalScroll > 0)
            {
                _browser.Document.Window.ScrollTo(0, _initialVerticalScroll);
            }

            // update status display
            OutputWindow.OutputLines("FILE RELOAD : '" + _fileName.Name + "' reloaded into editor");
        }

        private void SetVerticalScroll(int verticalScroll)
        {
            if (verticalScroll > 0)
            {
                _browser.Document.Window.ScrollTo(0, verticalScroll);
            }
        }

        /// <summary>
        /// Returns 0 when the document or its body is unavailable, because any exception is
        /// swallowed; callers then skip scrolling.
        /// </summary>
        public int GetVerticalScroll()
        {
            // ScrollTop is current position, in pixels, of the top of the scrollable element.  
            int verticalScroll = 0;
            try
            {
                verticalScroll = _browser.Document.Body.ScrollTop;
            }
            catch { }

            return verticalScroll;
        }

        /// <summary>
        /// Instead of showing a message, logs through MainForm.ExplainDbg and reloads straight
        /// away.
        /// </summary>
        public void ShowFileChangedMessage()
        {
            MainForm.ExplainDbg("Trying reload of HTML file " + _tabPage.Name);
            Reload();
        }
        public override FileName GetFileName()
        {
            return new FileName(_fileName.Read());      // do not allow _fileName to be altered
        }
    }
}

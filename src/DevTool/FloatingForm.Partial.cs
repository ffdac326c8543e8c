/*
 * Holds one tab page from the main window's tab controls in a separate form and keeps that page's
 * TabPageInfo in step with how the form is shown. A static table, built once in the static
 * constructor, maps each TabPageMgr.TabType to the form icon by the type's integer value. The
 * constructor moves the page into tabControl1 and marks it floating. The size and location
 * handlers write the window geometry back into the same TabPageInfo. FormClosing asks TabPageMgr
 * to confirm and then lets go of the page. ProcessCmdKey sends keyboard shortcuts on to the main
 * form's menu items, so they work while this window has focus.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Collections.Generic;

#endregion

namespace DevTool
{
    public partial class FloatingForm : Form
    {
        #region FloatingWindowInfo

        /// <summary>
        /// Pairs a tab type with the icon its floating window shows. Both values are set once by
        /// the constructor and only read after that.
        /// </summary>
        public class FloatingWindowInfo
        {
            TabPageMgr.TabType _tabType;
            Icon _icon;

            public TabPageMgr.TabType TabType
            {
                get
                {
                    return _tabType;
                }
            }

            public Icon GetIcon()
            {
                return _icon;
            }

            public FloatingWindowInfo(TabPageMgr.TabType tabType, Icon icon)
            {
                _tabType = tabType;
                _icon = icon;
            }
        }
        #endregion

        #region Static initializer
        /// <summary>
        /// Indexed by the integer value of a TabType, not searched. GetIcon and the order check in
        /// the static constructor both depend on the entry at index i having a type whose integer
        /// value is i.
        /// </summary>
        static List<FloatingWindowInfo> _floatingWindowInfoList;

        /// <summary>
        /// Fills the icon table once, before any FloatingForm is created. The Add calls must run in
        /// the same order as the integer values of the enum members; for example, the member whose
        /// value is 3 must be added fourth. Several types share an icon, such as TraceWin and
        /// TraceBuf.
        /// </summary>
        static FloatingForm()
        {
            _floatingWindowInfoList = new List<FloatingWindowInfo>();
            Add(TabPageMgr.TabType.Project,         Properties.Resources.ProjectIcon);
            Add(TabPageMgr.TabType.Tool,            Properties.Resources.ToolBoxIcon);
            Add(TabPageMgr.TabType.Output,          Properties.Resources.OutputIcon);
            Add(TabPageMgr.TabType.SettingsGrid,    Properties.Resources.SettingsGridIcon);
            Add(TabPageMgr.TabType.Watch,           Properties.Resources.WatchIcon);
            Add(TabPageMgr.TabType.LogicAnalyzer,   Properties.Resources.WaveformIcon);
            Add(TabPageMgr.TabType.Breakpoint,      Properties.Resources.FloatingFormChildIcon);
            Add(TabPageMgr.TabType.StateMachine,    Properties.Resources.StateMachineIcon);
            Add(TabPageMgr.TabType.Circuit,         Properties.Resources.CircuitIcon);
            Add(TabPageMgr.TabType.MemoryWindow,    Properties.Resources.MemoryIcon);
            Add(TabPageMgr.TabType.RegisterWindow,  Properties.Resources.RegisterIcon);
            Add(TabPageMgr.TabType.Register,        Properties.Resources.RegisterIcon);
            Add(TabPageMgr.TabType.Text,            Properties.Resources.TextIcon);
            Add(TabPageMgr.TabType.Source,          Properties.Resources.SourceIcon);
            Add(TabPageMgr.TabType.Script,          Properties.Resources.ScriptIcon);
            Add(TabPageMgr.TabType.Vector,          Properties.Resources.VectorIcon);
            Add(TabPageMgr.TabType.Html,            Properties.Resources.HtmlIcon);
            Add(TabPageMgr.TabType.TraceWin,        Properties.Resources.TraceIcon);
            Add(TabPageMgr.TabType.TraceBuf,        Properties.Resources.TraceIcon);
            Add(TabPageMgr.TabType.LocalVariable,   Properties.Resources.LocalVariableIcon);
            Add(TabPageMgr.TabType.ChannelFrame,    Properties.Resources.ChannelFrameIcon);
            Add(TabPageMgr.TabType.ScriptVariable,  Properties.Resources.ScriptVariableIcon);
            Add(TabPageMgr.TabType.CallStack,       Properties.Resources.ScriptVariableIcon);
            Add(TabPageMgr.TabType.Invalid,         Properties.Resources.FloatingFormChildIcon);

            // Make sure that all tabTypes are there and in order.
            try
            {
                // Checks every enum member against the list slot at its integer value. A slot
                // holding a different type only logs a warning. A member whose value is past the
                // end of the list makes the indexer throw, and the catch reports that as a fatal
                // bug.
                foreach ( TabPageMgr.TabType tabType in Enum.GetValues(typeof(TabPageMgr.TabType)) )
                {
                    int i = (int)tabType;

                    if ( _floatingWindowInfoList[i].TabType != tabType )
                    {
                        Gasket.Warning("out of order entry, FloatingWindowInfoList: " + tabType.ToString());
                    }
                }
            }
            catch
            {   Gasket.FatalBug("Missing entries, static constructor, FloatingForm()");
            }
        }
        #endregion
        #region Constructor - FloatingForm

        /// <summary>
        /// False while the constructor runs. Setting Size there raises SizeChanged, and this flag
        /// keeps that early event from writing IsFloatMinimized.
        /// </summary>
        bool _constructorDone = false;
        /// <summary>
        /// The one page record this form shows. The geometry handlers write to it, FormClosing
        /// reads it, and ProcessCmdKey and the activation handlers pass it on.
        /// </summary>
        TabPageInfo _tpi;

        /// <summary>
        /// Opens the window at the position and size last saved in tpi and sets IsFloating before
        /// the page is moved. Icon is set last, from the static table, so the type must have an
        /// entry there.
        /// </summary>
        public FloatingForm(TabPageInfo tpi)
        {
            _tpi = tpi;
            InitializeComponent();
            Location = _tpi.FloatLocation;
            Size     = _tpi.FloatSize;
            Text     = _tpi._tabPage.Text;

            // Important: Set the floating flag here and not in TabPageMgr.
            _tpi.IsFloating = true;

            #region Move tabpage from its TabControl to this viewer panel
            // Stays true when the page's parent is not a TabControl. In that case the page is
            // taken out of the LastTabControl already recorded in tpi. When the parent is a
            // TabControl, that control is saved as LastTabControl instead.
            bool found = true;
            TabControl tabControl = _tpi._tabPage.Parent as TabControl;

            if ( tabControl != null )
            {
                _tpi.LastTabControl = tabControl;
                found = false;
            }

            // Move it out of its TabControl and into its own window frame ...
            tabControl1.Controls.Add(_tpi._tabPage);

            // When the parent was a TabControl, no Remove is needed. Adding a control to
            // tabControl1's collection already detaches it from its old parent.
            if ( found )
            {
                _tpi.LastTabControl.Controls.Remove(_tpi._tabPage);
            }
            #endregion

            // Grab the right mouse button popup so we can get a CLOSE.
            tabControl1.ContextMenuStrip = MainForm.Form.TabControlPopupMenu;

            // All floating tabs have a 16 by 16, unique icon.
            Icon = GetIcon(tpi.Type);

            _constructorDone = true;
        }
        #endregion
        #region IsClosing, Event  - FloatingForm_FormClosing

        /// <summary>
        /// Set at the start of FormClosing and reset only if TabPageMgr cancels the close.
        /// </summary>
        bool _isClosing = false;

        /// <summary>
        /// This means that the form is in the process of closing and is testing
        /// wether it should cancel or not.  IMPORTANT: If false, then it is
        /// definitely not closing.  But if true, the close may be canceled.  Meaning,
        /// don't use this is a double negative sense.  It could be cancelled no
        /// matter the value of this flag.
        /// </summary>
        public bool IsClosing
        {
            get
            {
                return _isClosing;
            }
        }

        /// <summary>
        /// Close order: confirm with TabPageMgr, release the search dialog, detach the page from
        /// tabControl1, then hand it to TabPageMgr for removal and clear IsFloating.
        /// </summary>
        private void FloatingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _isClosing = true;

            // Clears any cancel request made before this handler runs, so only the TabPageMgr
            // answer below decides whether the close goes ahead.
            if ( e.Cancel )
            {
                e.Cancel = false;
            }

            if ( _tpi.IsFloating )
            {
                // CloseTabPages takes a list, so the single floating page is wrapped in one.
                List<TabPage> tabPages = new List<TabPage>(){_tpi._tabPage};

                // If TabPageMgr no longer knows the page, the bug is logged and the handler
                // returns at once. The form still closes, but the page stays in tabControl1 and
                // IsFloating stays true.
                if ( TabPageMgr.FindTabPageInfo(_tpi._tabPage) == null )
                {
                    Gasket.Bug("FloatingForm_FormClosing() tabPage already removed???");
                    return;
                }

                // A Cancel answer from the close dialog keeps the window open and puts _isClosing
                // back to false. Any other answer carries on with teardown.
                if ( TabPageMgr.CloseTabPages(tabPages) == YesNoAllDialog.Result.Cancel )
                {
                    e.Cancel = true;
                    _isClosing = false;
                    return;
                }
            }

            // Decouple the global floating TextSearchDlg from this form if this form owns it.
            if ( MainForm.Form.TextSearchDlg.Owner == this )
            {
                // An owned form closes together with its owner, so the shared dialog is given back
                // to the main form before this one goes away.
                MainForm.Form.TextSearchDlg.Owner = MainForm.Form;

                // Hide it from view.
                MainForm.Form.TextSearchDlg.Hide();
            }

            // Detaches the page first, so that disposing this form does not also dispose the page
            // along with its child controls.
            tabControl1.Controls.Remove(_tpi._tabPage);

            if ( _tpi.IsFloating )
            {
                // IsFloating is read again here, after CloseTabPages and the dialog handoff. Only
                // a page that is still marked floating is passed to RemoveTabPage.
                TabPageMgr.RemoveTabPage(_tpi._tabPage);
            }

            // Cleared on every path that reaches this point, including when IsFloating was already
            // false.
            _tpi.IsFloating = false;
        }
        #endregion
        #region Event  - FloatingForm_SizeChanged

        // Remember size and minimize-state

        private void FloatingForm_SizeChanged(object sender, EventArgs e)
        {
            // The minimized state is only recorded after construction. It is updated both when the
            // window is minimized and when it is restored.
            if ( _constructorDone )
            {
                _tpi.IsFloatMinimized = WindowState == FormWindowState.Minimized;
            }

            // While minimized, Size is the small caption-bar size. Skipping it keeps FloatSize at
            // the last normal size, so the window reopens at full size.
            if ( WindowState != FormWindowState.Minimized )
            {
                _tpi.FloatSize = Size;
            }
        }

        #endregion
        #region Event  - FloatingForm_LocationChanged

        // Remember position

        private void FloatingForm_LocationChanged(object sender, EventArgs e)
        {
            // Windows moves minimized windows to an off-screen position, so the location is only
            // stored while the window is not minimized.
            if ( WindowState != FormWindowState.Minimized )
            {
                _tpi.FloatLocation = Location;
            }
        }
        #endregion
        #region Event/Virtual - ProcessCmdKey

        // Let the main form handle keys too.

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Standard Win32 message codes. WM_SYSKEYDOWN is included so that Alt combinations
            // such as Alt+F9 are also matched.
            const int WM_KEYDOWN    = 0x0100;    // From MSDN web pages
            const int WM_SYSKEYDOWN = 0x0104;    // From MSDN web pages

            // Only key-down messages are remapped. Every other message, and every key not listed
            // below, goes straight to base.ProcessCmdKey.
            if ( (msg.Msg == WM_KEYDOWN) || (msg.Msg == WM_SYSKEYDOWN) )
            {
                // Ctrl+F opens the find dialog only when the page record is an EditableFile. This
                // branch has no return, so the key also goes on to base.ProcessCmdKey.
                if ( keyData == (Keys.F|Keys.Control) )
                {
                    EditableFile file = _tpi as EditableFile;

                    if ( file != null )
                    {
                        TextSearchDlg.Run(TextSearchDlg.Operation.Find, file, TextSearchDlg.UpdateSearchText.Yes);
                    }
                }
                else if ( keyData == (Keys.R|Keys.Control) )
                {
                    // Ctrl+R pauses a running simulation first, then issues reset through the same
                    // handler as the toolbar buttons.
                    if ( RunMgr.IsSimulationRunning )
                    {
                        RunMgr.HandleRunCommand(MainForm.Form.toolStripBtnPause);
                    }

                    RunMgr.HandleRunCommand(MainForm.Form.toolStripBtnReset);
                    return true;
                }
                else if ( keyData == Keys.F7 )
                {
                    // Each mapped key clicks the matching main-form menu item, so the same handler
                    // runs as from the main window's menu. Returning true marks the key as
                    // handled, and controls on the page do not receive it.
                    MainForm.Form.appMenuItemStepInto.PerformClick();
                    return true;
                }
                else if ( keyData == Keys.F8 )
                {
                    MainForm.Form.appMenuItemStepOver.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F8|Keys.Control|Keys.Alt) )
                {
                    MainForm.Form.appMenuItemStepOut.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F8|Keys.Shift) )
                {
                    MainForm.Form.appMenuItemStepScript.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.O|Keys.Control) )
                {
                    MainForm.Form.appMenuItemStepAssembly.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F7|Keys.Control) )
                {
                    MainForm.Form.appMenuItemStepAnything.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.T|Keys.Control) )
                {
                    MainForm.Form.appMenuItemThreadStart.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.T|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuItemThreadEnd.PerformClick();
                    return true;
                }
                else if ( keyData == Keys.F9 )
                {
                    MainForm.Form.appMenuRunGo.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F9|Keys.Control) )
                {
                    MainForm.Form.appMenuRunResetAndGo.PerformClick();
                    return true;
                }
                else if ( keyData == Keys.F4 )
                {
                    MainForm.Form.appMenuRunGotoCursor.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.Z|Keys.Control) )
                {
                    MainForm.Form.appMenuEditUndo.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.Y|Keys.Control) )
                {
                    MainForm.Form.appMenuEditRedo.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.N|Keys.Control) )
                {
                    MainForm.Form.appMenuEditGotoLine.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.A|Keys.Control) )
                {
                    MainForm.Form.appMenuEditSelectAll.PerformClick();
                    return true;
                }
                else if ( (keyData == (Keys.Delete|Keys.Shift)) || (keyData == (Keys.X|Keys.Control)) )
                {
                    // Cut, Copy and Paste each accept both the Ctrl+letter key and the older
                    // Shift/Ctrl with Insert/Delete key.
                    MainForm.Form.appMenuEditCut2.PerformClick();
                    return true;
                }
                else if ( (keyData == (Keys.Insert|Keys.Control)) || (keyData == (Keys.C|Keys.Control)) )
                {
                    MainForm.Form.appMenuEditCopy2.PerformClick();
                    return true;
                }
                else if ( (keyData == (Keys.Insert|Keys.Shift)) || (keyData == (Keys.V|Keys.Control)) )
                {
                    MainForm.Form.appMenuEditPaste2.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.S|Keys.Control) )
                {
                    MainForm.Form.appMenuFileSaveFile.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.C|Keys.Control|Keys.Alt) )
                {
                    MainForm.Form.copySnapshotToolStripMenuItem.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.K|Keys.Control) )
                {
                    MainForm.Form.appMenuEditBookmarkToggle.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.S|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuFileSaveAllFiles.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F4|Keys.Control) )
                {
                    // Ctrl+F4 goes to a main-form close menu item rather than closing this form
                    // directly. Plain F4 and Shift+F4 are mapped to other commands.
                    MainForm.Form.closeToolStripMenuItem3.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.B|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuBuildAll.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.M|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuBuildMake.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F9|Keys.Alt) )
                {
                    MainForm.Form.appMenuBuildCompile.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.Home|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuEditGotoErrorFirst.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.Up|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuEditGotoErrorPrevious.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.Down|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuEditGotoErrorNext.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.End|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuEditGotoErrorLast.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuEditFindInFiles.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.H|Keys.Control) )
                {
                    MainForm.Form.appMenuEditReplace.PerformClick();
                    return true;
                }
                else if ( keyData == Keys.F3 )
                {
                    MainForm.Form.appMenuEditFindRepeat.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.J|Keys.Control) )
                {
                    MainForm.Form.appMenuEditBookmarkGotoNext.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.J|Keys.Control|Keys.Alt) )
                {
                    MainForm.Form.appMenuEditBookmarkDeleteAll.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.O|Keys.Control|Keys.Alt) )
                {
                    MainForm.Form.appMenuItemStepAssemblyN.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F10|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuItemAngleTick.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.A|Keys.Control) )
                {
                    MainForm.Form.appMenuItemAngleToothTool.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.A|Keys.Shift|Keys.Control) )
                {
                    MainForm.Form.appMenuItemAngleTeeth.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.Space|Keys.Control) )
                {
                    MainForm.Form.cursorToPCToolStripMenuItem.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F4|Keys.Shift) )
                {
                    MainForm.Form.appMenuItemGotoTimeFast.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F4|Keys.Control|Keys.Alt) )
                {
                    MainForm.Form.appMenuRunGotoAngle.PerformClick();
                    return true;
                }
                else if ( keyData == Keys.F2 )
                {
                    MainForm.Form.appMenuBkpntsToggle.PerformClick();
                    return true;
                }
                else if ( keyData == (Keys.F3|Keys.Control) )
                {
                    // Ctrl+F3 toggles mixed assembly view only on an EditableFile page. It returns
                    // true even when the page is something else, so the key is used up either way.
                    EditableFile file = _tpi as EditableFile;

                    if ( file != null )
                    {
                        file.ToggleMixedAsm();
                    }
                    return true;
                }
                else if ( keyData == (Keys.D7|Keys.Control) )
                {
                    MainForm.Form.appMenuOptionsMessages.PerformClick();
                    return true;
                }
            }

            // Keys that are not remapped get normal form handling, including default shortcut and
            // dialog-key processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region Event  - FloatingForm_Activated, FloatingForm_Deactivate

        private void FloatingForm_Activated(object sender, EventArgs e)
        {
            // When the window gains focus, the page's own enter handling runs first. TabPageMgr is
            // then told that this page is the active one.
            _tpi.CommonHandleEnter(sender, e);
            TabPageMgr.EnterPage(_tpi);
        }

        private void FloatingForm_Deactivate(object sender, EventArgs e)
        {
            // Only the page's leave handling runs. TabPageMgr is not told, so the page stays the
            // last one entered until another page is.
            _tpi.CommonHandleLeave(sender, e);
        }
        #endregion

        // ------------------------------------------------------------------
        // The following are utilities to static construct and retrieve
        // the FloatingWindowInfoList.
        // ------------------------------------------------------------------
        #region Utility   - Add

        private static void Add(TabPageMgr.TabType tabType, Icon icon)
        {
            // Appends and does not check for duplicates, so list position comes only from call
            // order in the static constructor.
            _floatingWindowInfoList.Add(new FloatingWindowInfo(tabType, icon));
        }
        #endregion
        #region Utility   - GetIcon

        private static Icon GetIcon(TabPageMgr.TabType tabType)
        {
            // Indexes directly by the enum's integer value. A value with no entry throws
            // ArgumentOutOfRangeException instead of falling back to a default icon.
            int i = (int)tabType;
            return _floatingWindowInfoList[i].GetIcon();
        }
        #endregion
    }
}

/*
 * DevTool.cs
 *
 * Purpose: Defines the functions for GUI Development tool.
 * Supports tabbed navigation.
 *
 */

using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Globalization;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DevTool
{
    /// <summary>
    /// Holds a caret position within a memory display: which box (address, data or text), the row,
    /// the address and the nibble within it, plus a character count from the right. It is written
    /// to project XML and read back using the short keys below.
    /// </summary>
    public class MemoryView
    {
        public Box _box;
        public uint _activeRowIndex, _address, _nibbleOffset; // where and which nibble of _box we are on - _withChars applies to Text box.
        public int _charsFromRight; // only used when window width is changed.
        public enum Box { Address, Data, Text };
        public MemoryView(Box box, uint rowIndex, uint address,
                          uint nibbleOffset, int charsFromRight)
        {
            _box = box;
            _activeRowIndex = rowIndex;
            _address = address;
            _nibbleOffset = nibbleOffset;
            _charsFromRight = charsFromRight;
        }

        public override string ToString()
        {
            // Addresses print as at least four uppercase hex digits, so address 26 shows as "001A"
            // and 0x12345 as "12345".
            return _box.ToString() + ", Row=" + _activeRowIndex.ToString() + ", Addr=" + _address.ToString("X4") + ", NibbleOffset=" + _nibbleOffset.ToString()
              + ", _charsFromRight=" + _nibbleOffset.ToString();
        }

        /// <summary>
        /// Reads each field from the current XML element, falling back to the Data box and to zero
        /// for the numbers; the keys must stay in step with the ones SaveXml writes.
        /// </summary>
        public MemoryView(XmlReader reader)
        {
            _box = (Box)ProjectFile.ReadXmlInt(reader, (int)Box.Data, "box");
            _activeRowIndex = ProjectFile.ReadXmlUint(reader, 0, "row");
            _address = ProjectFile.ReadXmlUint(reader, 0, "addr");
            _nibbleOffset = ProjectFile.ReadXmlUint(reader, 0, "nib");
            _charsFromRight = ProjectFile.ReadXmlInt(reader, 0, "cfr");
        }

        public void SaveXml(XmlTextWriter writer)
        {
            // Writes the same five keys the XmlReader constructor reads, with the box stored as
            // its integer enum value.
            ProjectFile.SaveXmlInt(writer, "box", (int)_box);
            ProjectFile.SaveXmlUint(writer, "row", _activeRowIndex);
            ProjectFile.SaveXmlUint(writer, "addr", _address);
            ProjectFile.SaveXmlUint(writer, "nib", _nibbleOffset);
            ProjectFile.SaveXmlInt(writer, "cfr", _charsFromRight);
        }
    }


    // This is a generic class that is the parent class of many windows.
    // It has methods that are used by many of the derived classes.
    public class TabPageInfo
    {
        /// <summary>
        /// The page this object manages. Its Text is the visible title rewritten by ChangeDirty and
        /// SetTabName, and its Enter, Leave and DragDrop events are hooked in the constructor and
        /// unhooked in Cleanup.
        /// </summary>
        public TabPage _tabPage;

        private TabPageMgr.TabType _type = TabPageMgr.TabType.Invalid;
        /// <summary>
        /// Three-level unsaved-change state: Clean shows no marker, Weak adds " *" and Strong adds
        /// " **". ChangeDirty never lets Strong fall back to Weak, only to Clean.
        /// </summary>
        private DirtyState _dirtyState = DirtyState.Clean;
        private int _workshopMask = 65535; // this is really a global setting and should not be setting in the Global* windows.
        /// <summary>
        /// Set only on the page that last received focus. CommonHandleEnter clears it on every page
        /// before setting it here, and HandleSave and RichTextBoxCopy act only while it is set.
        /// </summary>
        private bool _inThisPage;

        // Handle possible multiple instances - only use _isClosed and TabControl.TabPages.Remove()
        public static MainForm _form = MainForm.Form;

        // Focus contrl code
        public TabControl LastTabControl;

        // this is really a static variable associated with TabType - the first time this is called for a TabType, it is initialized
        private bool _isClosedStatic;

        /// <summary>
        /// When set, the page lives inside a FloatingForm rather than a docked tab control, and
        /// HandleEnter and HandleLeave ignore its tab focus events.
        /// </summary>
        private bool _isFloating;
        /// <summary>
        /// Starting position and size for a floating window; RestoreFloatingState replaces them and
        /// SaveFloatingState writes them out.
        /// </summary>
        private System.Drawing.Point _floatLocation = new System.Drawing.Point(100, 100);
        private System.Drawing.Size _floatSize = new System.Drawing.Size(400, 400);
        private bool _floatStartMinimized; // only for WaveformWin and ChannelFrameWindow

        /// <summary>
        /// Restored floating windows are never made smaller than 300 by 200 pixels.
        /// </summary>
        const int MIN_FLOATING_WINDOW_WIDTH = 300;
        const int MIN_FLOATING_WINDOW_HEIGHT = 200;
        const int MIN_VISIBLE_EDGE = 20;

        private DateTime _lastWriteTimestampUtc; // Save This time, to check if something else  has changed the file

        /// <summary>
        /// Win32 call that fills a DEVMODE for a display. OutputImage calls it with mode -1, the
        /// current settings, to read a monitor's physical pixel width.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern
          bool EnumDisplaySettings(string lpszDeviceName, int iModeNum,
                                 ref DEVMODE lpDevMode);

        /// <summary>
        /// Managed mirror of the Win32 DEVMODE structure. Field order and sizes must match the
        /// native layout, since the structure is marshaled by reference to EnumDisplaySettings.
        /// </summary>
        public struct DEVMODE
        {
            private const int CCHDEVICENAME = 32;
            private const int CCHFORMNAME = 32;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
            public String dmDeviceName;
            public Int16 dmSpecVersion;
            public Int16 dmDriverVersion;
            public Int16 dmSize;
            public Int16 dmDriverExtra;
            public Int32 dmFields;
            public Int32 dmPositionX;
            public Int32 dmPositionY;
            public ScreenOrientation dmDisplayOrientation;
            public Int32 dmDisplayFixedOutput;
            public Int16 dmColor;
            public Int16 dmDuplex;
            public Int16 dmYResolution;
            public Int16 dmTTOption;
            public Int16 dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
            public String dmFormName;
            public Int16 dmLogPixels;
            public Int32 dmBitsPerPel;
            public Int32 dmPelsWidth;
            public Int32 dmPelsHeight;
            public Int32 dmDisplayFlags;
            public Int32 dmDisplayFrequency;
            public Int32 dmICMMethod;
            public Int32 dmICMIntent;
            public Int32 dmMediaType;
            public Int32 dmDitherType;
            public Int32 dmReserved1;
            public Int32 dmReserved2;
            public Int32 dmPanningWidth;
            public Int32 dmPanningHeight;
        };

        public TabPageMgr.TabType Type
        {
            get { return _type; }
            set { _type = value; } // should not be used
        }

        public virtual bool InThisPage
        {
            get { return _inThisPage; }
            set { _inThisPage = value; }
        }

        /// <summary>
        /// True for either marker level, so a strongly dirty page also counts as weakly dirty.
        /// </summary>
        public virtual bool IsWeakDirty
        {
            get { return (DirtyState.Clean != _dirtyState); }
        }
        public virtual bool IsStrongDirty
        {
            get { return (DirtyState.Strong == _dirtyState); }
        }

        public int WorkshopMask
        {
            get { return _workshopMask; }
            // Bit 0 is always forced on and anything above 16 bits is dropped: 0 becomes 1, and
            // 0x12344 becomes 0x2345.
            set { _workshopMask = (value | 1) & 65535; }
        }

        /// <summary>
        /// Reads and writes _isClosedStatic, which is an ordinary instance field of this object.
        /// </summary>
        public bool IsClosed
        {
            get { return _isClosedStatic; }
            set { _isClosedStatic = value; }
        }

        public bool IsFloating
        {
            get { return _isFloating; }
            set { _isFloating = value; }
        }

        public System.Drawing.Point FloatLocation
        {
            get { return _floatLocation; }
            set { _floatLocation = value; }
        }

        public System.Drawing.Size FloatSize
        {
            get { return _floatSize; }
            set { _floatSize = value; }
        }

        public bool IsFloatMinimized
        {
            get { return _floatStartMinimized; }
            set { _floatStartMinimized = value; }
        }

        /// <summary>
        /// Base pages do nothing here; derived windows override it to set their own tool tips.
        /// </summary>
        public virtual void FixToolTips()
        {
            // used to set tool tips such as for the ProjectMgr - allows better tool tips
        }

        public DateTime LastWriteTimestampUtc
        {
            get { return _lastWriteTimestampUtc; }
            set { _lastWriteTimestampUtc = value; }
        }

        /// <summary>
        /// Wires the page's focus and drag events and subscribes HandleSave to the main form's
        /// three shared Save controls. Because every page subscribes, the focus check in HandleSave
        /// decides which page actually saves. Cleanup removes these subscriptions; until it runs,
        /// the main form's controls keep calling this object.
        /// </summary>
        public TabPageInfo(TabPage tp, TabPageMgr.TabType t, TabControl defaultTabControl)
        {
            _tabPage = tp;
            _type = t;
            LastTabControl = defaultTabControl;
            AddEnterLeaveHandlers();

            _form.savePopupMenuItem.Click += new EventHandler(HandleSave);
            _form.appMenuFileSaveFile.Click += new EventHandler(HandleSave);
            _form.toolStripBtnSave.Click += new EventHandler(HandleSave);

            ChangeDirty(DirtyState.Clean);

            // Any drop onto the page is answered with the Copy effect.
            _tabPage.DragDrop += new DragEventHandler(DragDrop);
        }

        public override string ToString()
        {
            // Falls back to the tab type's name when no page is attached.
            if (_tabPage != null) return _tabPage.ToString();
            else return _type.ToString();
        }

        // ReSharper disable UnusedParameter.Local
        private void DragDrop(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        // ReSharper restore UnusedParameter.Local


        public void ChangeDirty(DirtyState dirtyState)
        {
            // Repeating the current state, or asking to lower Strong to Weak, changes nothing. A
            // page marked Strong therefore stays Strong until it is set Clean.
            if (dirtyState == _dirtyState) return;
            if (_dirtyState == DirtyState.Strong && dirtyState == DirtyState.Weak) return;
            // The state is stored before the file-name check, so a page without a valid file name
            // still tracks dirtiness even though its title is left alone.
            _dirtyState = dirtyState;
            string nameStr;

            FileName fileName = GetFileName();
            if (!fileName.IsValidName()) return;
            nameStr = fileName.Name;

            // Example: file "main.c" gives "main.c *" when Weak and "main.c **" when Strong. A
            // Project page uses "Project" in place of its file name, giving "Project *".
            if (Type == TabPageMgr.TabType.Project) nameStr = "Project";
            if (_dirtyState != DirtyState.Clean)
            {
                nameStr += (_dirtyState == DirtyState.Weak ? " *" : " **");
                // Marking an editable file dirty also calls its ClearMixedAssembly.
                if (this is EditableFile) ((EditableFile)this).ClearMixedAssembly();
            }

            // add to satisfy frequent compile change list, and for consistence
            if (Type == TabPageMgr.TabType.Circuit || Type == TabPageMgr.TabType.RegisterWindow)
            {
                if (_dirtyState != DirtyState.Clean)
                {
                    if (_tabPage.Text.IndexOf("*") < 0)
                        _tabPage.Text += " *";
                }
                else
                {
                    string temp = _tabPage.Text;
                    _tabPage.Text = temp.Replace('*', ' ').Trim();
                }
                return;
            }

            // A floating page sits in a tab control whose parent is the FloatingForm, so the form
            // caption is updated to match the tab title.
            _tabPage.Text = nameStr;
            if (IsFloating && _tabPage.Parent != null)
            {
                FloatingForm floatingForm = _tabPage.Parent.Parent as FloatingForm;
                if (floatingForm != null)
                {
                    floatingForm.Text = nameStr;
                }
            }
        }

        // This function adds the target name onto the tab label for the subset described in the caller. Also it adds the channel name for windows that use that.
        protected void SetTabName(int selectedTargetIndex, bool targetSelectEnabled, string baseTabName,
            int selectedChannelIndex, bool chanSelectEnabled)
        {
            // isClean is taken from IsWeakDirty, so it is true when the page has any unsaved
            // change before the title is rebuilt.
            bool isClean = IsWeakDirty; // preserve dirty state.
            // A negative index means the currently active target is used.
            int activeTarget = selectedTargetIndex >= 0 ? selectedTargetIndex : Gasket.GetActiveTarget();
            if (targetSelectEnabled)
            {
                String targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                Gasket.GetTarget(activeTarget, ref targetName, ref targetType);
                _tabPage.Text = baseTabName + " : " + targetName;
            }
            else
            {
                _tabPage.Text = baseTabName;
            }
            // The channel suffix needs a known target. When no channel is given it is read from
            // the target's settings; a failed read (nonzero result) or a negative channel leaves
            // the suffix off.
            if (chanSelectEnabled && activeTarget >= 0)
            {
                int chan = selectedChannelIndex;
                if (chan < 0)
                {
                    Gasket.RegAccessDataHolder holder = new Gasket.RegAccessDataHolder(0);
                    if (Gasket.SettingAccess(selectedTargetIndex, SETTING_ACCESS_DATA_TYPE.REG_TPU_CHAN, REG_ACCESS_TYPE.REG_ACCESS_READ, ref holder) == 0)
                    {
                        chan = (int)holder.data_5;
                    }
                }
                if (chan >= 0)
                {
                    // For example, base "Trace", target "T1" and channel name "CH3" give the title
                    // "Trace : T1 : CH3".
                    string name = ETpuChannelNames.GetOneETpuChanName(activeTarget, chan, ETpuChannelNames.Flavor.Standard);
                    _tabPage.Text += " : " + name;
                }
            }
            // Passing through Clean first gets past ChangeDirty's same-state check, so a page that
            // was dirty is marked Weak again after the retitle. ChangeDirty rewrites the title
            // itself only when GetFileName returns a valid name.
            if (isClean)
            {
                ChangeDirty(DirtyState.Clean);
                ChangeDirty(DirtyState.Weak);
            }
        }

        /// <summary>
        /// Each call adds another subscription. Removal in RemoveEnterLeaveHandlers still matches,
        /// because delegates to the same method on the same object compare equal.
        /// </summary>
        public void AddEnterLeaveHandlers()
        {
            _tabPage.Enter += new EventHandler(HandleEnter);
            _tabPage.Leave += new EventHandler(HandleLeave);
        }

        public void RemoveEnterLeaveHandlers()
        {
            _tabPage.Enter -= new EventHandler(HandleEnter);
            _tabPage.Leave -= new EventHandler(HandleLeave);
        }

        // ReSharper disable UnusedParameter.Local
        public void HandleEnter(object sender, EventArgs e)
        {
            // Applies to docked pages only; the public Common handlers do the actual work.
            if (IsFloating)
            {
                return;
            }
            CommonHandleEnter(sender, e);
        }
        // ReSharper restore UnusedParameter.Local

        // Handle the case of switching to this window, this does not happen when switching the TargetSelect() or via mouse leaving the browser,
        // don't worry most of these methods that use InThisPage will refresh on their own TabPageMgr.HandleEnter() case.
        // ReSharper disable UnusedParameter.Local
        public void CommonHandleEnter(object sender, EventArgs e)
        {
            // Clearing every page first leaves exactly this page marked, and that mark is what
            // routes the shared Save command and Copy to it.
            TabPageMgr.ClearAllInPages();
            _inThisPage = true;

            // _lastInThisPage records the last docked page to get focus; floating pages never
            // replace it.
            if (!IsFloating) MainForm._lastInThisPage = this;

            // The Save menu item is reset to plain text and disabled. It is enabled with the file
            // name, such as "Save File 'main.c'", only when this page is saveable and has a valid
            // name.
            ResetAppMenuFileSave();

            if (IsSaveAble())
            {
                var fileName = GetFileName();
                if (fileName.IsValidName())
                {
                    _form.appMenuFileSaveFile.Text = "Save File '" + fileName.Name + "'";
                    MainForm.Form.appMenuFileSaveFile.Enabled = true;
                }
            }
        }
        // ReSharper restore UnusedParameter.Local

        // ReSharper disable UnusedParameter.Local
        public void HandleLeave(object sender, EventArgs e)
        {
            if (IsFloating)
            {
                return;
            }
            CommonHandleLeave(sender, e);
        }
        // ReSharper restore UnusedParameter.Local

        // ReSharper disable UnusedParameter.Local
        public void CommonHandleLeave(object sender, EventArgs e)
        {
            // Leaving clears this page's mark and disables the Save menu until another page's
            // enter handling enables it again.
            _inThisPage = false;
            ResetAppMenuFileSave();
        }
        // ReSharper restore UnusedParameter.Local

        private void ResetAppMenuFileSave()
        {
            MainForm.Form.appMenuFileSaveFile.Text = "Save File";
            MainForm.Form.appMenuFileSaveFile.Enabled = false;
        }

        // ReSharper disable UnusedParameter.Local
        private void HandleSave(object sender, EventArgs e)
        {
            // Every page is subscribed to the same Save controls, so only the page currently
            // marked as in-page saves.
            if (!_inThisPage) return;
            Save();
        }
        // ReSharper restore UnusedParameter.Local

        public void RichTextBoxCopy(RichTextBox richTextBox)
        {
            // Does nothing unless this page is the one currently marked as focused.
            if (!InThisPage)
            {
                return;
            }
            try
            {
                MainForm.ExplainDbg("Copying and focussed ...");
                string str = richTextBox.SelectedText;
                if (str != null && str.Length > 0)
                {
                    MainForm.ExplainDbg("About to copy to clipboard ...");
                    string newStr = "";
                    // Line endings are normalized by splitting on CRLF or bare LF and rejoining
                    // with Environment.NewLine, with no separator after the last piece. For
                    // example, "a\nb\n" splits into "a", "b" and "", and becomes "a\r\nb\r\n", so
                    // the final break is kept.
                    string[] lines = str.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                    int lineCount = lines.Length;
                    foreach (string oneLine in lines)
                    {
                        bool isLast = (--lineCount == 0);
                        newStr += oneLine + (isLast ? "" : Environment.NewLine);
                    }
                    int strLen = newStr.Length;
                    DataObject d = new DataObject();
                    d.SetText(newStr, TextDataFormat.UnicodeText);
                    // The clipboard is cleared and then given Unicode text only, so the box's rich
                    // formatting is not copied.
                    Clipboard.Clear();
                    Clipboard.SetDataObject(d);// Copy character data to the clipboard                            
                    MainForm.ExplainDbg("Copied to clipboard " + strLen);
                }
            }
            catch
            {
                // Any failure is reported through Gasket.Bug instead of propagating to the caller.
                Gasket.Bug("Unexpected exception, RichTextBoxCopy();");
            }

        }

        // Currently used by Sub, and Stack Windows. The window grid with header takes a snapshot of that, as does the floating waveform window, maybe more.
        public void OutputImage(string fileNameStr)
        {
            System.Drawing.Bitmap snap;
            // point is the on-screen top-left of what is captured. It is moved to the captured
            // control where that differs from the page, and later picks the monitor whose scaling
            // is checked.
            System.Drawing.Point point = _tabPage.PointToScreen(System.Drawing.Point.Empty);
            ProjectFile projectFile = this as ProjectFile;
            LocalVariableWindow localVarWin = this as LocalVariableWindow;
            WatchWindow watchWin = this as WatchWindow;
            ChannelFrameWindow flowWin = this as ChannelFrameWindow;
            SettingsGrid settingsWin = this as SettingsGrid;
            WaveformWindow waveWin = this as WaveformWindow;
            HtmlWindow html = this as HtmlWindow;
            BkpntWindowSimple bkpntWindow = this as BkpntWindowSimple;

            // Zoomable pages produce their own snapshot.
            ZoomTabPage asmWin = this._tabPage as ZoomTabPage;
            if (asmWin != null)
            {
                snap = asmWin.TakeSnapshot();
            }
            else
            {
                EditableFile editBox = this as EditableFile;
                if (editBox != null)
                {
                    // Not sure why this needs to be special, but it is not rendering right without an Update() here.
                    editBox.RichTextBox.Update();
                    // CopyFromScreen copies whatever pixels are on screen over the control's
                    // client area, so anything covering it ends up in the image; the Update just
                    // before makes pending painting happen first.
                    System.Drawing.Size size = editBox.RichTextBox.ClientSize;
                    snap = new System.Drawing.Bitmap(size.Width, size.Height);
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(snap))
                    {
                        g.CopyFromScreen(
                            editBox.RichTextBox.PointToScreen(System.Drawing.Point.Empty),
                            System.Drawing.Point.Empty,
                            size);
                    }
                    point = editBox.RichTextBox.PointToScreen(System.Drawing.Point.Empty);
                }
                else
                {
                    TraceWindow traceWin = this as TraceWindow;
                    if (traceWin != null)
                    {
                        // Not sure why this needs to be special, but it is not rendering right without an Update() here.
                        traceWin.RichTextBox.Update();
                        System.Drawing.Size size = traceWin.RichTextBox.ClientSize;
                        snap = new System.Drawing.Bitmap(size.Width, size.Height);
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(snap))
                        {
                            g.CopyFromScreen(
                                traceWin.RichTextBox.PointToScreen(System.Drawing.Point.Empty),
                                System.Drawing.Point.Empty,
                                size);
                        }
                        point = traceWin.RichTextBox.PointToScreen(System.Drawing.Point.Empty);
                    }
                    else
                    {
                        OutputWindow outputWin = this as OutputWindow;
                        if (outputWin != null)
                        {
                            // Not sure why this needs to be special, but it is not rendering right without an Update() here.
                            outputWin.TextBox.Update();
                            System.Drawing.Size size = outputWin.TextBox.ClientSize;
                            snap = new System.Drawing.Bitmap(size.Width, size.Height);
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(snap))
                            {
                                g.CopyFromScreen(
                                    outputWin.TextBox.PointToScreen(System.Drawing.Point.Empty),
                                    System.Drawing.Point.Empty,
                                    size);
                            }
                            point = outputWin.TextBox.PointToScreen(System.Drawing.Point.Empty);
                        }
                        else if (html != null || waveWin != null || projectFile != null ||
                            localVarWin != null || watchWin != null || flowWin != null || bkpntWindow != null || settingsWin != null)
                        {
                            System.Drawing.Size size;
                            // Picks the control to capture: the page itself for HTML and waveform
                            // windows, the tree view for the project file, and the list view for
                            // the list-based windows. The order of the tests decides which one
                            // wins if a window matches several types.
                            System.Windows.Forms.Control lb = html == null
                                ? (waveWin != null ? waveWin._tabPage
                                    : projectFile != null ? projectFile.ProjectTreeView()
                                        : localVarWin != null ? localVarWin.GetListView()
                                            : watchWin != null ? watchWin.GetListView() : flowWin != null ? flowWin.GetListView() : bkpntWindow != null ? bkpntWindow.GetListView() : settingsWin?.GetListView()
                                )
                                : html._tabPage; // WebBrowser doesn't get snap rather the containing tabPage does.
                            // The matched window returned no control, so the snapshot is abandoned
                            // with a bug report.
                            if (lb == null)
                            {
                                Gasket.Bug("Window not null then is null?");
                                return;
                            }
                            _tabPage.Update();
                            size = lb.ClientSize;
                            snap = new System.Drawing.Bitmap(size.Width, size.Height);
                            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(snap))
                            {
                                g.CopyFromScreen(
                                    lb.PointToScreen(System.Drawing.Point.Empty),
                                    System.Drawing.Point.Empty,
                                    size);
                            }
                        }
                        else if (this is RegisterWindow || this is CircuitWin || this is MemWinInfo || MainForm.Form.toolsTabPage == this._tabPage)
                        {
                            // These windows are rendered with DrawToBitmap, which paints the
                            // controls into the bitmap rather than copying screen pixels, so
                            // overlapping windows do not appear.
                            _tabPage.Update();
                            System.Drawing.Size size = this._tabPage.ClientSize;
                            snap = new System.Drawing.Bitmap(size.Width, size.Height);
                            _tabPage.DrawToBitmap(snap, this._tabPage.ClientRectangle);
                        }
                        else
                        {
                            // Unrecognized windows report a bug but still try the same
                            // DrawToBitmap capture.
                            Gasket.Bug("Unsupported window for snapshot, will attempt anyway ... ");
                            _tabPage.Update();
                            System.Drawing.Size size = this._tabPage.ClientSize;
                            snap = new System.Drawing.Bitmap(size.Width, size.Height);
                            _tabPage.DrawToBitmap(snap, this._tabPage.ClientRectangle);
                        }
                    }
                }
            }
            // Only the first monitor containing the captured area's top-left corner is checked; if
            // no monitor contains it, no warning is given.
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.Bounds.Contains(point))
                {
                    DEVMODE dm = default(DEVMODE);
                    // EnumDisplaySettings requires dmSize to hold the structure's size before the
                    // call.
                    dm.dmSize = (short)Marshal.SizeOf(typeof(DEVMODE));
                    EnumDisplaySettings(screen.DeviceName, -1, ref dm);
                    decimal width = dm.dmPelsWidth;
                    decimal monitorWidth = screen.Bounds.Width;

                    // Compares the mode's physical pixel width with the width Windows Forms
                    // reports for the monitor, rounded to two places. A width of 1920 against 1920
                    // gives 1.00 and passes quietly, while 3840 against 2560 gives 1.50 and prints
                    // the warning.
                    decimal scale = Math.Round(width / monitorWidth, 2);
                    if ((double)scale >= 0.99 && (double)scale <= 1.01) break;
                    OutputWindow.OutputLines("WARNING: screen scaling different than 100% has been detected " +
                        "so the snapshot is likely invalid - snapshot only works well with scaling set to 100%");
                    break;
                }
            }

            string outMsg = "Saved window '" + this._tabPage.Text + "' image";
            // A null or empty file name sends the image to the clipboard instead of a file.
            if ((fileNameStr == null || fileNameStr == ""))
            {
                System.Windows.Forms.Clipboard.SetImage(snap);
                OutputWindow.OutputLines(outMsg + " to clipboard");
            }
            else
            {
                FileName fileName = new FileName(fileNameStr);
                // Any existing file is deleted before saving.
                if (fileName.IsExist) new FileInfo(fileNameStr).Delete();
                // The extension is upper-cased with the invariant culture and matched against BMP,
                // JPG, GIF and EMF. Any other value, including JPEG, is saved as PNG.
                string ext = fileName.Extension.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                System.Drawing.Imaging.ImageFormat imgFormat = ext == "BMP" ?
                    System.Drawing.Imaging.ImageFormat.Bmp :
                    ext == "JPG" ?
                        System.Drawing.Imaging.ImageFormat.Jpeg :
                        ext == "GIF" ?
                        System.Drawing.Imaging.ImageFormat.Gif :
                        ext == "EMF" ?
                        System.Drawing.Imaging.ImageFormat.Emf :
                        System.Drawing.Imaging.ImageFormat.Png;
                snap.Save(fileNameStr, imgFormat);
                outMsg += " image in '" + ext + "' format to '" + fileNameStr + "'";
                OutputWindow.OutputLines(outMsg);
            }
        }

        /// <summary>
        /// Returns true for any arrow, Home, End, Page Up or Page Down key (Keys.Next and
        /// Keys.Prior), alone or with Shift, so the caller knows a navigation key was pressed.
        /// e.Handled is set only in the three cases rewritten below, leaving every other key to the
        /// RichTextBox.
        /// </summary>
        protected bool HandleCursorControl(KeyEventArgs e, RichTextBox rtb)
        {
            if (e.KeyData == Keys.Down || e.KeyData == Keys.Left || e.KeyData == Keys.Right || e.KeyData == Keys.Up ||
                e.KeyData == Keys.Home || e.KeyData == Keys.End || e.KeyData == Keys.Next || e.KeyData == Keys.Prior ||
                e.KeyData == (Keys.Down | Keys.Shift) || e.KeyData == (Keys.Left | Keys.Shift) || e.KeyData == (Keys.Right | Keys.Shift) ||
                e.KeyData == (Keys.Up | Keys.Shift) || e.KeyData == (Keys.Home | Keys.Shift) ||
                e.KeyData == (Keys.End | Keys.Shift) || e.KeyData == (Keys.Next | Keys.Shift) || e.KeyData == (Keys.Prior | Keys.Shift))
            {
                // The caret is taken as the end of the selection, SelectionStart plus
                // SelectionLength.
                int caretLocation = rtb.SelectionStart + rtb.SelectionLength;
                int lineNo = rtb.GetLineFromCharIndex(caretLocation);
                int lineStart = rtb.GetFirstCharIndexFromLine(lineNo);
                // Shift+Down at the start of a line selects through that whole line including its
                // break. With the selection starting at 10, a line starting at 10 and the next
                // line starting at 16, the length becomes 10 - 10 + 6 = 6. On the last line, that
                // line's own length is used.
                if (e.KeyData == (Keys.Down | Keys.Shift) && caretLocation == lineStart)
                {
                    int howManyChars;
                    if (lineNo < rtb.Lines.Length - 1)
                    {
                        howManyChars = rtb.GetFirstCharIndexFromLine(lineNo + 1) - lineStart;
                    }
                    else
                    {
                        howManyChars = rtb.Lines.Length > 0 ? rtb.Lines[lineNo].Length : 0;
                    }
                    rtb.SelectionLength = lineStart - rtb.SelectionStart + howManyChars; // cover all line ending lr combos
                    e.Handled = true;
                }
                // Shift+End extends the selection to the end of the current line without its
                // break; the loop trims any trailing CR or LF from the line text. For a line "abc"
                // starting at 20 with the selection starting at 18, the length becomes 20 - 18 + 3
                // = 5.
                if (e.KeyData == (Keys.End | Keys.Shift) && rtb.Lines.Length > 0)
                {
                    string myLine = rtb.Lines[lineNo];
                    int howManyChars = myLine.Length;
                    for (; howManyChars > 0; howManyChars--)
                    {
                        if ((myLine[howManyChars - 1] != '\n') && (myLine[howManyChars - 1] != '\r'))
                        {
                            break;
                        }
                    }
                    rtb.SelectionLength = lineStart - rtb.SelectionStart + howManyChars; // Don't include ending lr
                    e.Handled = true;
                }
                // Plain Home jumps to the first non-blank character when text precedes the caret
                // on its line. In "    foo" with the caret at column 6, the text before it is "
                // fo", trimmed to "fo", so the caret moves to column 6 - 2 = 4. If only spaces or
                // tabs precede the caret, the key is left unhandled and the default Home goes to
                // column 0.
                if (e.KeyData == Keys.Home && rtb.Lines.Length > 0)
                {
                    int lineNumber = rtb.GetLineFromCharIndex(rtb.SelectionStart);
                    int lineStarts = rtb.GetFirstCharIndexFromLine(lineNumber);
                    string restOfLine = rtb.Lines[lineNumber];
                    // The line is cut at the caret so only the characters before it are examined.
                    if (rtb.SelectionStart - lineStarts < restOfLine.Length)
                        restOfLine = restOfLine.Remove(rtb.SelectionStart - lineStarts);
                    string restOfLineNoLeadingWhitespace = restOfLine.TrimStart(new char[] { '\t', ' ' });
                    if (restOfLineNoLeadingWhitespace != "")
                    {
                        rtb.SelectionStart = lineStarts + restOfLine.Length - restOfLineNoLeadingWhitespace.Length;
                        rtb.SelectionLength = 0;
                        e.Handled = true;
                    }
                }
                return true; // indicates that cursor navigation was trapped
            }
            return false;
        }

        /// <summary>
        /// Undoes every subscription made by the constructor and by AddEnterLeaveHandlers, so the
        /// shared Save controls and page events stop calling this object.
        /// </summary>
        public void Cleanup()
        {
            RemoveEnterLeaveHandlers();
            _form.savePopupMenuItem.Click -= new EventHandler(HandleSave);
            _form.appMenuFileSaveFile.Click -= new EventHandler(HandleSave);
            _form.toolStripBtnSave.Click -= new EventHandler(HandleSave);
            _tabPage.DragDrop -= new DragEventHandler(DragDrop);
        }

        /// <summary>
        /// Adds attributes to the element the writer currently has open, so it must be called
        /// before that element gets child content. Docked pages write nothing, and minimized is
        /// written only when true.
        /// </summary>
        public void SaveFloatingState(XmlTextWriter writer)
        {
            if (!IsFloating)
            {
                return;
            }
            try
            {
                // bool.ToString gives "True", the exact string RestoreFloatingState compares
                // against.
                writer.WriteAttributeString("FloatingWindow", (true).ToString());
                writer.WriteAttributeString("x", FloatLocation.X.ToString());
                writer.WriteAttributeString("y", FloatLocation.Y.ToString());
                writer.WriteAttributeString("width", FloatSize.Width.ToString());
                writer.WriteAttributeString("height", FloatSize.Height.ToString());
                if (IsFloatMinimized)
                {
                    writer.WriteAttributeString("minimized", IsFloatMinimized.ToString());
                }
            }
            catch (Exception e)
            {
                Gasket.Bug(e, 2895747491); // Expected only under extreme cases.
            }
        }

        /// <summary>
        /// Brings the page to the user. A docked page is selected in its tab control, or focused if
        /// it is already selected. A floating page's form is brought forward and restored from
        /// minimized, but not while a simulation is running.
        /// </summary>
        public void PopWindow()
        {
            if (_tabPage != null)
            {
                {
                    TabControl tc = _tabPage.Parent as TabControl;
                    if (tc != null)
                    {
                        if (tc.SelectedTab == _tabPage)
                        {
                            TabPageMgr.FindTabPageInfo(_tabPage).Focus();
                        }
                        else
                        {
                            tc.SelectedTab = _tabPage;
                        }
                    }
                    if (IsFloating)
                    {
                        // A floating page is expected two levels below its FloatingForm (page, tab
                        // control, form); if a level is missing, this is reported and nothing more
                        // is done.
                        if (_tabPage.Parent == null || _tabPage.Parent.Parent == null)
                        {
                            Gasket.Bug("A floating window has no grandparent? PopWindow()");
                            return;
                        }
                        FloatingForm floatingForm = _tabPage.Parent.Parent as FloatingForm;
                        if (floatingForm != null)
                        {
                            if (!RunMgr.IsSimulationRunning)
                            {
                                floatingForm.BringToFront();
                                if (floatingForm.WindowState == FormWindowState.Minimized)
                                {
                                    MainForm.Form.RestoreFromMinimzied(floatingForm);
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool RestoreFloatingState(XmlReader reader)
        {
            // Only elements marked FloatingWindow="True" are restored; otherwise false is returned
            // and the default location and size stay.
            if ((reader.GetAttribute("FloatingWindow") == null) || (reader.GetAttribute("FloatingWindow") != (true).ToString()))
            {
                return false;
            }
            try
            {
                // A missing or non-numeric x, y, width or height throws inside Parse, and the
                // method then returns false with nothing changed.
                int x = Int32.Parse(reader.GetAttribute("x"));
                int y = Int32.Parse(reader.GetAttribute("y"));
                int width = Int32.Parse(reader.GetAttribute("width"));
                int height = Int32.Parse(reader.GetAttribute("height"));
                var rect = new Rectangle(x, y, width, height);
                // rect is passed by reference to AshUtil.MakeVisibleOnAnyScreen, which may change
                // it before the minimum size is applied. For example, a saved 150 by 120 window
                // comes back as 300 by 200.
                AshUtil.MakeVisibleOnAnyScreen(ref rect);
                rect.Width = Math.Max(rect.Width, MIN_FLOATING_WINDOW_WIDTH);
                rect.Height = Math.Max(rect.Height, MIN_FLOATING_WINDOW_HEIGHT);
                // Only the location and size are set; IsFloating and IsFloatMinimized are left
                // unchanged.
                FloatLocation = new System.Drawing.Point(rect.X, rect.Y);
                FloatSize = new System.Drawing.Size(rect.Width, rect.Height);
            }
            catch
            {
                return false;
            }
            return true;
        }

        // The next functions here are virtual, they are re-implemented in derived classes
        public virtual FileName GetFileName()
        {
            // ChangeDirty and CommonHandleEnter do their file-name work only if IsValidName
            // accepts the name returned here.
            return new FileName();
        }
        public virtual PASSFAIL GetFileInfo(ref string fnStr, ref int viewLineNum, ref bool isMixedAsm)
        {
            return PASSFAIL.FAIL;
        }
        /// <summary>
        /// Base pages report no selection: zero start and length, empty text and FAIL.
        /// </summary>
        public virtual PASSFAIL GetSelection(out int startPos, out int len, out string selText)
        {
            startPos = 0;
            len = 0;
            selText = "";
            return PASSFAIL.FAIL;
        }
        public virtual void SetSelection(int startPos, int len, string selText)
        {
        }
        /// <summary>
        /// -1 means no visible line is known for this page.
        /// </summary>
        public virtual int GetTopVisibleLine(bool isFileLine)
        {
            return -1;
        }
        public virtual int GetBottomVisibleLine()
        {
            return -1;
        }
        /// <summary>
        /// Base Save does nothing and reports success. Because IsSaveAble below returns false, the
        /// Save menu stays disabled for such pages.
        /// </summary>
        public virtual PASSFAIL Save()
        {
            return PASSFAIL.PASS;
        }
        public virtual bool IsSaveAble()
        {
            return false;
        }

        // This is how the owner of this list can update a window of a once based parameter -
        // commanded by ruling class
        public enum RefreshType { Starting, Stopping, Other, NoRefresh, StartingSingleStep, Values, RefreshValues, Disassembly };
        public virtual void Refresh(RefreshType refreshType)
        {
        }
        public virtual void ActiveTargetMaybeChanged(int activeTargetIndex)
        {
        }
        public virtual PASSFAIL ReloadFile()
        {
            return PASSFAIL.PASS;
        }
        public virtual void Select()
        {
        }
        public virtual void Focus()
        {
        }
        public virtual void Close()
        {
        }
        public virtual void SaveProject(XmlTextWriter writer, XmlType xmlType)
        {
        }
        public virtual void RestoreProject(XmlReader reader, XmlType xmlType)
        {
        }
        public virtual void BlockIndentUnIndent(bool isIndent)
        {
        }
        public virtual void IndentTabSpaceSwap(bool isTabToSapce)
        {
        }
        /// <summary>
        /// Base pages only clear the settings grid.
        /// </summary>
        public virtual void SetSettingsGrid(IsPop isPop)
        {
            SettingsGrid.ClearSettings();
        }

       
        public virtual void DoPeriodicUpdate(int counter, ref double timeRemainingMs)
        {
        }
        public virtual bool IsSaveToProjectWhenClosed()
        {
            return false;
        }
        public virtual void Reset()
        {
        }
        public virtual void ChangeFont()
        {
        }
        public virtual void UnSelectAll()
        {
        }
        public virtual void SelectAndUnselectControls(Rectangle selectAbsoluteRect)
        {
        }
        public virtual void StartSelecting()
        {
        }
        public virtual void DoPaint(Graphics g, bool isSnapshot)
        {
        }
        public virtual void MoveAlsoSelectedItems(int dx, int dy, Control draggedControl)
        {
        }
        public virtual bool IsClipChildControlDrag()
        {
            return false;
        }
        public virtual void OpenSettingsDialog()
        {
        }

        /// <summary>
        /// Meant to be a virtual handle function over all TraceWindows.
        /// </summary>
        /// <param name="traceData"></param>
        /// <param name="isTimeChanged">whether the scroll button moved from having different time</param>
        public virtual void ContextChanged(TraceData traceData, bool isTimeChanged)
        {
        }
    }
}   // namespace DevTool

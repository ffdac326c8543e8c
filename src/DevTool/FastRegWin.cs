/*
 * Shows one target's status text, as a text block fetched from Gasket, in a read-only rich text
 * box on a tab page, with optional target and channel combo boxes stacked above it.
 * CreateFastRegWin builds the page and fills it at once, and later Refresh calls fetch the text
 * again for the current target, channel and window type. Combo box changes update the selected
 * indices and refresh the view. The form-wide Copy menu items are hooked while the tab is open,
 * and Close unhooks them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevTool
{
    // ETpuChanSel enum
    public enum ETpuChanSel
    {
        Yes = 0,
        No_ = 1,
    }

    // TargetSel enum
    public enum TargetSel
    {
        Yes = 0,
        No_ = 1,
    }

    // Class FastRegWin
    public class FastRegWin : TabPageInfo, IDisposable
    {
        private Label _targetLabel;
        private ComboBox _targetComboBox;
        private Label _channelLabel;
        private ComboBox _channelComboBox;
        /// <summary>
        /// _selectedTargetIndex may be -1, meaning follow the active target, while _targetIndex
        /// keeps the last concrete index chosen; the channel pair is always assigned together.
        /// </summary>
        private int _targetIndex;
        private int _selectedTargetIndex;
        private bool _targetSelectEnabled;
        private int _channelIndex;
        private int _selectedChannelIndex;
        private bool _chanSelectEnabled;
        private string _baseTabName;
        private FAST_TEXT_WIN_TYPE _winType;

        public RichTextBox RichTextBox
        {
            get
            {
                return _richTextBox;
            }
        }

        public FAST_TEXT_WIN_TYPE WinType
        {
            get
            {
                return _winType;
            }
        }

        public int TargetIndex
        {
            get
            {
                return _selectedTargetIndex;
            }
        }

        public int ChannelIndex
        {
            get
            {
                return _selectedChannelIndex;
            }
        }

        /// <summary>
        /// Refresh runs right after construction so the text box already holds the target's text
        /// when the caller gets the window.
        /// </summary>
        public static FastRegWin CreateFastRegWin(TabPage tabPage, string name, TabControl tabControl, int targetIndex, int chanIndex, FAST_TEXT_WIN_TYPE winType)
        {
            FastRegWin fastTextWin = new FastRegWin(tabPage, name, tabControl, targetIndex, chanIndex, winType);
            fastTextWin.Refresh(RefreshType.Other);
            return fastTextWin;
        }

        private RichTextBox _richTextBox = new RichTextBox();

        /// <summary>
        /// The selects are created before the text box is positioned because they report, through
        /// selectHeight, how much vertical space they take, and the text box starts just below that
        /// at selectHeight + 1.
        /// </summary>
        private FastRegWin(TabPage tabPage, string name, TabControl tabControl, int targetIndex, int chanIndex, FAST_TEXT_WIN_TYPE winType)
            : base(tabPage, TabPageMgr.TabType.Register, tabControl)
        {
            _targetSelectEnabled = AllowTargetSelect(winType);
            _chanSelectEnabled = ViewMenuLookup.AllowChannelSelect(winType);
            _selectedTargetIndex = _targetIndex = targetIndex;
            _selectedChannelIndex = _channelIndex = chanIndex;

            // Create and position the RichTextBox
            _tabPage.Controls.Add(_richTextBox);
            int selectHeight = 0;
            int moveDownAmount = 0;

            // Create the target and channel selects
            if (_targetSelectEnabled)
            {
                // moveDownAmount is passed in as the starting offset and updated by ref, so a
                // channel select created next is stacked below this target select; targetIndex may
                // also be adjusted by the call.
                TargetChanSelect.CreateTargetSelect(_tabPage, moveDownAmount, ref targetIndex, ((GasketTargetType[])Enum.GetValues(typeof(GasketTargetType))).Where(t => ViewMenuLookup.AllowTargetSelect(t, winType)).ToList(), false, ref _targetLabel, ref _targetComboBox, ref selectHeight, ref moveDownAmount);

                if (_targetComboBox != null)
                {
                    _targetComboBox.SelectedIndexChanged += new System.EventHandler(TargetComboBox_SelectedIndexChanged);
                }
                else
                {
                    // With no combo box to pick from, the target index as adjusted by
                    // CreateTargetSelect is adopted for both fields.
                    _selectedTargetIndex = _targetIndex = targetIndex;
                }
            }
            if (_chanSelectEnabled)
            {
                TargetChanSelect.CreateChannelSelect(_tabPage, moveDownAmount, ref _channelLabel, ref _channelComboBox, ref selectHeight, ref moveDownAmount);
                _channelComboBox.SelectedIndexChanged += new System.EventHandler(this.ChannelComboBox_SelectedIndexChanged);
                // Uses the local targetIndex, which reflects any adjustment made by
                // CreateTargetSelect above.
                TargetChanSelect.ConfigureChannelSelect(targetIndex, _selectedChannelIndex, _channelComboBox);
            }

            _winType = winType;

            _tabPage.SuspendLayout();  

            _tabPage.AutoScroll = true;
            SetTabName();
            _baseTabName = name;
            _tabPage.ToolTipText = name;

            _richTextBox.Font = MainForm.GlobalFont;
            _richTextBox.BackColor = Color.SeaShell;
            _richTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            _richTextBox.Location = new Point(1, selectHeight + 1);
            _richTextBox.Size = new System.Drawing.Size(_tabPage.Size.Width - 2, _tabPage.Size.Height - 2);

            _richTextBox.Multiline = true;
            _richTextBox.Name = "fastRegWinTextBox";
            _richTextBox.AcceptsTab = true;
            _richTextBox.WordWrap = false;
            _richTextBox.DetectUrls = false;
            _richTextBox.KeyDown += new KeyEventHandler(HandleKeyDown);
            _richTextBox.KeyPress += new KeyPressEventHandler(HandleKeyPress);
            // Both Copy menu items belong to the main form and are shared, so every open
            // FastRegWin subscribes to them and Close must unsubscribe.
            _form.appMenuEditCopy1.Click += new EventHandler(HandleCopy);
            _form.appMenuEditCopy2.Click += new EventHandler(HandleCopy);
            _richTextBox.ContextMenuStrip = _form.DefaultPopupMenu;

            _richTextBox.AllowDrop = true;
            _richTextBox.DragDrop += new DragEventHandler(DragDrop);

            _tabPage.ResumeLayout(false);
            _tabPage.PerformLayout();
        }

        // virtual protected method Dispose
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _richTextBox.Dispose();
            }
        }

        // Method Dispose
        public void Dispose()
        {
            // Dispose of the managed resources
            Dispose(true);

            // Tell the GC that the Finalize process no longer needs
            // to be run for this object
            GC.SuppressFinalize(this);
        }

        // Method Close
        public override void Close()
        {
            // Removing with a new delegate works because delegates compare equal by target and
            // method; without this the shared menu items would keep calling HandleCopy on a closed
            // tab and keep it alive.
            _form.appMenuEditCopy1.Click -= new EventHandler(HandleCopy);
            _form.appMenuEditCopy2.Click -= new EventHandler(HandleCopy);
            Cleanup();
        }

        // Method AllowTargetSelect
        public static bool AllowTargetSelect(FAST_TEXT_WIN_TYPE winType)
        {
            int numTargets = 0;
            for (int i = 0; i < 100; i++)
            {
                string targetName = "";
                GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                if (Gasket.GetTarget(i, ref targetName, ref targetType) == PASSFAIL.PASS)
                {
                    if (ViewMenuLookup.AllowTargetSelect(targetType, winType))
                    {
                        ++numTargets;
                    }
                }
                else
                {
                    break;
                }
            }
            // A selector only makes sense with a choice: for example three targets of which two
            // qualify gives 2 and returns true, while a single qualifying target returns false.
            return numTargets >= 2;
        }

        // Method ScrollToLine
        public void ScrollToLine(int scrollLine)
        {
            // Placing a zero-length selection at the first character of the line and scrolling to
            // the caret brings that line into view without highlighting text.
            int scrollLineChar = _richTextBox.GetFirstCharIndexFromLine(scrollLine);
            _richTextBox.Select(scrollLineChar, 0);
            _richTextBox.ScrollToCaret();
        }

        // Method SetTabName
        private void SetTabName()
        {
            SetTabName(_selectedTargetIndex, _targetSelectEnabled, _baseTabName, _selectedChannelIndex, _chanSelectEnabled);
        }

        // Method HandleKeyDown
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            // Navigation keys are passed to the shared cursor handling so the view can still be
            // scrolled and selected while edits are blocked by HandleKeyPress.
            HandleCursorControl(e, _richTextBox);
        }

        // Method HandleKeyPress
        private void HandleKeyPress(object sender, KeyPressEventArgs e)
        {
            // We don't want the keypress going to the text box since it's read only, so just eat the key press
            e.Handled = true;
        }

        // override public method Refresh
        public override void Refresh(RefreshType refreshType)
        {
            // Disassembly refreshes carry nothing for this view, so they are ignored.
            if (refreshType == RefreshType.Disassembly)
            {
                return;
            }

            // Get the channel data
            string fastTextWin1 = null;
            int targetIndex = GetCurrentTargetIndex();
            Gasket.GetFastTextWin(targetIndex, _channelIndex, _winType, ref fastTextWin1);

            // Copy the data into the text box
            string fastTextWin2 = "";
            if (fastTextWin1 != null)
            {
                // Splitting on both "\r\n" and "\n" and rejoining with Environment.NewLine
                // normalises line endings; for example "a\nb" becomes "a", "b" and then
                // "a\r\nb\r\n", so the text always ends with a newline.
                string[] dataSplit = fastTextWin1.Split(new string[2] { ("\r\n"), ("\n") }, StringSplitOptions.None);
                foreach (string dataLine in dataSplit)
                {
                    fastTextWin2 += (dataLine + System.Environment.NewLine);
                }
            }
            _richTextBox.Text = fastTextWin2;

            // Configure the channel select
            if ((RunMgr.IsSimulationPaused || RunMgr.IsEditingCode) && _chanSelectEnabled)
            {
                TargetChanSelect.ConfigureChannelSelect(targetIndex, _selectedChannelIndex, _channelComboBox);
            }

            // The tab name is set on every refresh because with target -1 the name follows
            // whichever target is currently active.
            SetTabName();
        }

        // override public method GetTopVisibleLine
        public override int GetTopVisibleLine(bool isFileLine)
        {
            // Takes the character a few pixels below the top-left corner of the text box and
            // returns the index of its line as the top visible line.
            int charIndex = _richTextBox.GetCharIndexFromPosition(new Point(0, 4));
            return _richTextBox.GetLineFromCharIndex(charIndex);
        }

        // Method ChangeFont
        public override void ChangeFont()
        {
            _richTextBox.Font = MainForm.GlobalFont;
        }

        // Drag/drop methods
        private void DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are handled, and they are passed to the parent tab control's drop
            // handling, so dropping files on the text behaves like dropping them on the tab
            // control.
            string[] dropFiles = DragAndDrop.GetDropFiles(e);
            if (dropFiles != null) // Files were dragged in
            {
                DragAndDrop.TabControlDragDrop(_tabPage.Parent, e);
            }
        }

        // Method HandleCopy
        public void HandleCopy(System.Object sender, System.EventArgs e)
        {
            RichTextBoxCopy(_richTextBox);
        }

        // private method GetCurrentTargetIndex
        private int GetCurrentTargetIndex()
        {
            // "-1" means do not select a target - use the active target
            if (_selectedTargetIndex == -1)
            {
                return Gasket.GetActiveTarget();
            }
            return _targetIndex;
        }

        // private method TargetComboBox_SelectedIndexChanged
        private void TargetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int oldSelectedTargetIndex = _selectedTargetIndex;
            // Combo item 0 means follow the active target; other items are matched by name against
            // the targets probed from index 0 upward, and the first match wins.
            if (_targetComboBox.SelectedIndex == 0)
            {
                _selectedTargetIndex = -1;
            }
            else
            {
                string selectedTargetName = (string)_targetComboBox.SelectedItem;

                for (int i = 0; i < 100; i++)
                {
                    string targetName = "";
                    GasketTargetType targetType = GasketTargetType.GTT_INVALID;
                    if (Gasket.GetTarget(i, ref targetName, ref targetType) == PASSFAIL.PASS)
                    {
                        if (selectedTargetName == targetName)
                        {
                            _selectedTargetIndex = _targetIndex = i;
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            // The view is refreshed and the channel list rebuilt only when the selection actually
            // changed, so re-picking the same item does nothing.
            if (oldSelectedTargetIndex != _selectedTargetIndex)
            {
                Refresh(RefreshType.Other);
                if (_chanSelectEnabled)
                {
                    // The selected index is passed here, which is -1 when following the active
                    // target.
                    TargetChanSelect.ConfigureChannelSelect(_selectedTargetIndex, _selectedChannelIndex, _channelComboBox);
                }
            }
        }

        // private method ChannelComboBox_SelectedIndexChanged
        private void ChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "-1" means don't select a channel
            int newSelectedChanIndex = _channelComboBox.SelectedIndex - 1;
            // Item 0 maps to -1 and item n maps to channel n - 1; for example SelectedIndex 3
            // selects channel 2. The view refreshes only when the channel changes.
            if (_selectedChannelIndex != newSelectedChanIndex)
            {
                _selectedChannelIndex = _channelIndex = newSelectedChanIndex;
                Refresh(RefreshType.Other);
            }
        }
    }
}

/*
 * Supplies the lookup data and text-box building blocks for register display windows. MenuList
 * holds one menu entry, either a named item with sub-items or a separator. OptionList builds
 * numbered choice lists with labels and tooltips for each OptionType, and checks once at type load
 * that every type yields entries. LimitTable maps each RegisterWindow.FieldType to its range,
 * mask, display width and support flags, and fails at type load if any enum value is missing.
 * TopElement is a borderless TextBox base that routes mouse events to its RegisterWindow.
 * ConstTextBox builds on it to show fixed text that ignores typing unless allowed and makes the
 * panel reposition its boxes when the text length changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;


namespace DevTool 
{ 
    /// <summary>
    /// One menu entry: either a named item with sub-items, an optional window selection and target
    /// types, or a bare separator. The sub-item array is kept by reference, so ChangeItem edits the
    /// caller's array in place.
    /// </summary>
    class MenuList
    {
        readonly string _menuName;
        readonly WindowSelect _windowSelect;
        readonly object[] _menuSubItemList;
        readonly GasketTargetType[] _targetTypes;

        public string MenuName => _menuName;
        public WindowSelect TargetSel => _windowSelect;
        public object[] MenuSubItemList => _menuSubItemList;
        public GasketTargetType[] TargetTypes => _targetTypes;
        /// <summary>
        /// The field initializer below runs before every constructor body, so only the MenuItemType
        /// constructor can make this anything other than SubItem.
        /// </summary>
        public bool IsSeparator =>  _menuItemType == MenuItemType.Separator;
        private readonly MenuItemType _menuItemType = MenuItemType.SubItem;
        public MenuList(string menuName, WindowSelect windowSelect, GasketTargetType[] targetTypes, params object[] menuSubItemList)
        {
            _menuName = menuName;
            _windowSelect = windowSelect;
            _menuSubItemList = menuSubItemList;
            _targetTypes = targetTypes;
        }
        /// <summary>
        /// Leaves TargetSel and TargetTypes null, so callers reading them must handle null.
        /// </summary>
        public MenuList(string menuName, params object[] menuSubItemList)
        {
            _menuName = menuName;
            _menuSubItemList = menuSubItemList;
            _targetTypes = null;
        }
        /// <summary>
        /// Every reference field stays null here, so MenuSubItemList and ChangeItem must not be
        /// used on a separator.
        /// </summary>
        public MenuList(MenuItemType menuItemType)
        {
            _menuItemType = menuItemType;
            _menuName = null;
            _menuSubItemList = null;
        }
        /// <summary>
        /// Replaces the first element that is reference-equal to oldObj. Precondition: oldObj must
        /// be in the array; otherwise index ends equal to the array length and the write throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void ChangeItem(object oldObj, object newObj)
        {
            int index = 0;
            foreach (object obj in MenuSubItemList)
            {
                if (obj == oldObj)
                {
                    break;
                }
                ++index;
            }
            _menuSubItemList[index] = newObj;
        }
    }

    /// <summary>
    /// Pairs an OptionType with the array of value/label/tooltip entries offered for it.
    /// </summary>
    class OptionList
    {
        public OptionType _optionType;
        public ValAndToolTip[] _valAndToolTip;
        public OptionList(OptionType optionType, ValAndToolTip[] valAndToolTip)
        {
            _optionType = optionType;
            _valAndToolTip = valAndToolTip;
        }
        /// <summary>
        /// Runs once before OptionList is first used. It builds every list except Invalid and
        /// reports through Gasket.Bug any type whose list comes back empty, so a new enum value
        /// without a switch case is caught early.
        /// </summary>
        static OptionList()
        {
            foreach (OptionType optionType in System.Enum.GetValues(typeof(OptionType)))
            {
                if (optionType == OptionType.Invalid)
                {
                    continue;
                }
                if (GetValAndToolTipList(optionType, out _).Count <= 0)
                {
                    if (optionType != OptionType.Invalid)
                    {
                        Gasket.Bug($"Unable to find the option list for type: {optionType.ToString()}");
                    }
                }
            }
        }
        /// <summary>
        /// Builds a new list on every call, so callers may modify the result. Every branch assigns
        /// nameStr, as the out parameter requires. An unknown type still returns an empty list
        /// after reporting the problem.
        /// </summary>
        public static List<ValAndToolTip> GetValAndToolTipList(OptionType optionType, out string nameStr)
        {
            List<ValAndToolTip> vatList = new List<ValAndToolTip>();
            int vatListCount = vatList.Count;  // Remember any initial values so that we can make sure the switch statement is not making use of these
            switch (optionType)
            {
                // Gives 33 entries: value -1 for "Active Channel", then values 0 through 31, one
                // for each channel.
                case OptionType.eTpuChan_A:
                    nameStr = "ashchannum";
                    vatList.Add(new ValAndToolTip(-1, "Active Channel", "Displays the information corresponding to the active channel, or the last active channel if the micro-sequencer is idle."));
                    for (int i = 0; i < 32; i++)
                    {
                        vatList.Add(new ValAndToolTip(i, $"Channel {i}", null));
                    }
                    break;
                // Gives 34 entries. Index 0 holds value -1, "Insert All".
                case OptionType.eTpuChan_B:
                    nameStr = "ashchannum";
                    vatList.Add(new ValAndToolTip(-1, "Insert All", "Insert 32 fields, one for each of the 32 channels in the eTPU Engine."));
                    // Leaves a null element at index 1, between "Insert All" and channel 0, so
                    // anything iterating this list must tolerate null entries.
                    vatList.Add(null);
                    for (int i = 0; i < 32; i++)
                    {
                        vatList.Add(new ValAndToolTip(i, $"Channel {i}", null));
                    }
                    break;
                case OptionType.eTpuSemaphore:
                    nameStr = "ashsemaphorenum";
                    for (int i = 0; i < 4; i++)
                    {
                        vatList.Add(new ValAndToolTip(i, $"Semaphore {i}", ""));
                    }
                    break;
                case OptionType.Mc33816PinNum:
                    nameStr = "ashmc33816pin";
                    for (int i = 0; i < 16; i++)
                    {
                        vatList.Add(new ValAndToolTip(i, $"Pin {i}", ""));
                    }
                    break;
                case OptionType.eTpuP_31_24_Flags:
                    nameStr = "ashbitshift";
                    // Counts down, so the list starts at value 31 and holds eight entries ending
                    // at 24.
                    for (int i = 31; i >= 24; --i)
                    {
                        vatList.Add(new ValAndToolTip(i, $"P Bit {i} Flag", $"P register bit {i}.  Note that the 'P' register's bits 31 through 24 can be used for branching."));
                    }
                    break;
                // The values are not contiguous: 29 down to 24, then 15 and 14. A value therefore
                // cannot be derived from an entry's position in the list.
                case OptionType.eTpuMcr:
                    nameStr = "ashbitshift";
                    string wdtoStr = "Watchdog Timeout(WDTO) indicate that a Watchdog Timeout occurred in the respective engine, generating a Global Exception. This bit is cleared by writing 1 to GEC.";
                    string mgeStr = "These MCG bits indicate that a Global Exception was asserted by microcode executed on the respective Engine. The determination of the reason why the Global Exception was asserted is application dependent: it can be coded in an SDM status parameter, for instance. This bit is cleared by writing 1 to GEC.";
                    string ilfStr = "The Illegal Instruction Flag (ILF) bit is set by the microengine to indicate that an illegal instruction was decoded. This bit is cleared by host writing 1 to GEC";
                    string lto1Str = "Latency Timeout (LTO) Indicates if the latency measured by any of the Latency Monitors of the respective engine surpassed the specified maximum. This bit is cleared by writing 1 to GEC.";
                    vatList.Add(new ValAndToolTip(29, "Watchdog Timeout (WDTO), Engine A", $"{wdtoStr} (Engine A)"));
                    vatList.Add(new ValAndToolTip(28, "Watchdog Timeout (WDTO), Engine B", $"{wdtoStr} (Engine B)"));
                    vatList.Add(new ValAndToolTip(27, "Microcode Global Exception (MGE), Engine A", $"{mgeStr} (Engine A)"));
                    vatList.Add(new ValAndToolTip(26, "Microcode Global Exception (MGE), Engine B", $"{mgeStr} (Engine B)"));
                    vatList.Add(new ValAndToolTip(25, "Illegal Instruction Flag (ILF), Engine A", $"{ilfStr} (Engine A)"));
                    vatList.Add(new ValAndToolTip(24, "Illegal Instruction Flag (ILF), Engine B", $"{ilfStr} (Engine B)"));
                    vatList.Add(new ValAndToolTip(15, "Latency Timeout (LTO1), Engine A", $"{lto1Str} (Engine A)"));
                    vatList.Add(new ValAndToolTip(14, "Latency Timeout (LTO2), Engine B", $"{lto1Str} (Engine B)"));
                    break;
                // GtmAdjacentReg and GtmReg share the values 0 through 7 and the same nameStr, and
                // differ only in labels and tooltips.
                case OptionType.GtmAdjacentReg:
                    nameStr = "ashregenum";
                    for (int i = 0; i < 8; i++)
                    {
                        vatList.Add(new ValAndToolTip(i, $"RS{i}", $"MCS Adjacent MCS Channel's General Purpose Register 'RS{i}'"));
                    }
                    break;
                case OptionType.GtmReg:
                    nameStr = "ashregenum";
                    for (int i = 0; i < 8; i++)
                    {
                        vatList.Add(new ValAndToolTip(i, $"R{i}", $"MCS General Purpose Register 'R{i}'"));
                    }
                    break;
                default:
                    nameStr = "ashinvaliddammit";
                    Gasket.Bug($"Missing option type support {optionType.ToString()}");
                    break;
            }
            if (vatListCount > 0 && vatList.Count > vatListCount)
            {
                Gasket.Bug($"An option list cannot be both run-time calculated and a startup time constant. {optionType.ToString()}");
            }
            return vatList;
        }
    }

    /// <summary>
    /// Table of per-field-type limits for register windows: min, max, mask, pad characters, and
    /// whether the type is numeric and supported. It is filled once by the static constructor and
    /// only read after that.
    /// </summary>
    class LimitTable
    {
        static List<LimitTable> _limits;
        Supported _supported;
        uint _min, _max, _mask;
        int _padChars;
        RegisterWindow.FieldType _type;
        Number _isNumber;

        /// <summary>
        /// Private, so entries come only from the static constructor's fixed list.
        /// </summary>
        LimitTable(Supported supported, RegisterWindow.FieldType type, uint min, uint max, uint mask, int padChars, Number isNumber )
        {
            _supported = supported;
            _type = type;
            _min = min;
            _max = max;
            _mask = mask;
            _padChars = padChars;
            _isNumber = isNumber;
        }
        static LimitTable()
        {
            _limits = new List<LimitTable>();
            // Invalid gets uint.MaxValue for both bounds and a zero mask, and is marked neither
            // supported nor numeric.
            _limits.Add(new LimitTable(Supported.No_, RegisterWindow.FieldType.Invalid, uint.MaxValue, uint.MaxValue, 0, 0, Number.No_));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U1, 0, 0X1, 0X1, 1, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U2, 0, 0X3, 0X3, 1, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U3, 0, 0X7, 0X7, 1, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U4, 0, 0XF, 0XF, 1, Number.Yes));
            // For the UN entries, padChars equals the number of hexadecimal digits in max. For
            // example, U5 has max 0x1F, which is two digits, and U9 has 0x1FF, which is three.
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U5, 0, 0X1F, 0X1F, 2, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U6, 0, 0X3F, 0X3F, 2, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U7, 0, 0X7F, 0X7F, 2, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U8, 0, 0XFF, 0XFF, 2, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U9, 0, 0X1FF, 0X1FF, 3, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U10, 0, 0X3FF, 0X3FF, 3, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U16, 0, 0XFFFF, 0XFFFF, 4, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U24, 0, 0XFFFFFF, 0XFFFFFF, 6, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U27, 0, 0X7FFFFFF, 0X7FFFFFF, 7, Number.Yes));
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.U32, 0, 0XFFFFFFFF, 0XFFFFFFFF, 8, Number.Yes));
            // Int shares U32's range and mask but pads to 6 characters rather than 8.
            _limits.Add(new LimitTable(Supported.Yes, RegisterWindow.FieldType.Int, 0, 0XFFFFFFFF, 0XFFFFFFFF, 6, Number.Yes));  // A bit wide.  But for now, keep it limited to 'Unsigned'
            // The string types carry a placeholder range of 0 to 1 and are flagged neither
            // supported nor numeric, so IsValid and IsNumber both return false for them.
            _limits.Add(new LimitTable(Supported.No_, RegisterWindow.FieldType.Str, 0, 0X1, 0X1, 0, Number.No_));
            _limits.Add(new LimitTable(Supported.No_, RegisterWindow.FieldType.StrFull, 0, 0X1, 0X1, 0, Number.No_));
            _limits.Add(new LimitTable(Supported.No_, RegisterWindow.FieldType.fileName, 0, 0X1, 0X1, 0, Number.No_));

            // Emit an error if an entry itself is lacking from the look-up table.
            foreach (RegisterWindow.FieldType type in System.Enum.GetValues(typeof(RegisterWindow.FieldType)))
            {
                // Every enum value must have an entry; a missing one triggers FatalBug during type
                // initialization. A duplicate entry would never be reached, because GetLimit
                // returns the first match.
                if (GetLimit(type) == null)
                {
                    Gasket.FatalBug($"The following type is missing in 'LimitTable': {type.ToString()}");
                }
            }
        }
        /// <summary>
        /// Linear search through the table. It returns null only for a type absent from the table,
        /// which the static constructor's check is there to catch.
        /// </summary>
        static private LimitTable GetLimit(RegisterWindow.FieldType type)
        {
            foreach (LimitTable limit in _limits)
            {
                if (limit._type == type)
                {
                    return limit;
                }
            }
            return null;
        }
        /// <summary>
        /// GetMin, GetMax, GetMask, GetPadChars, IsNumber and IsValid all dereference GetLimit's
        /// result directly. They depend on the completeness check; a type missing from the table
        /// would make them throw NullReferenceException.
        /// </summary>
        static public uint GetMin(RegisterWindow.FieldType type)
        {
            return GetLimit(type)._min;
        }
        static public uint GetMax(RegisterWindow.FieldType type)
        {
            return GetLimit(type)._max;
        }
        static public uint GetMask(RegisterWindow.FieldType type)
        {
            return GetLimit(type)._mask;
        }
        static public int GetPadChars(RegisterWindow.FieldType type)
        {
            return GetLimit(type)._padChars;
        }
        static public bool IsNumber(RegisterWindow.FieldType type)
        {
            return GetLimit(type)._isNumber == Number.Yes;
        }
        //  This returns 'false' if the 'type should not really ever be used when create a REG_COL
        static public bool IsValid(RegisterWindow.FieldType type)
        {
            return GetLimit(type)._supported == Supported.Yes;
        }
    }


    /// <summary>
    /// Abstract base for the text boxes placed on a RegisterWindowTargetPanel. It tracks the box's
    /// row index and a selection flag that is separate from the TextBox text selection, and
    /// subclasses supply their own colouring.
    /// </summary>
    public abstract class TopElement : TextBox
    {
        readonly RegisterWindow _parentWin;
        int _row;
        bool _isSelected;

        public abstract void ColorizeOne();

        public RegisterWindow ParentWin => _parentWin;
        /// <summary>
        /// Uses an as-cast, so it returns null when the box is not parented to a
        /// RegisterWindowTargetPanel.
        /// </summary>
        public RegisterWindowTargetPanel GetPanel()
        {
            return Parent as RegisterWindowTargetPanel;
        }

        public int Row => _row;
        /// <summary>
        /// Shifts the stored row by a signed delta, for example row 3 with -1 becomes row 2.
        /// </summary>
        public void AdjustRow(int rowDelta)
        {
            _row += rowDelta;
        }

        public bool IsSelected => _isSelected;
        public REG_ACCESS_BAND Band { get; }

        /// <summary>
        /// Shares the parent window's context menu and sends mouse down, move and up to the
        /// window's panel handlers, so mouse handling for all boxes happens in one place. TabStop
        /// false keeps these boxes out of keyboard tab order.
        /// </summary>
        public TopElement(RegisterWindow parentWin, int row)
        {
            // Margin:
            //  - Set to 0 is very critical for this intricate and timing dependent design
            //  - Left:   Required for things to line up vertically (Ensures the margin between text boxes is zero)
            //  - Top:    Required for things to line up horizontally
            //  - Right:  Required to get proper alignment over ALL "Get Label" maskings, and understand mouse coordinate X lookups for both
            //  - Bottom: Required for the text to not 'jump' upward, because text gets displaced down from the default 4, when multi-line.
            Margin = new Padding(0);
            // BorderStyle: When moved away from 'None', it impacts on the signal Delete+Backspace key handling and text alignment
            BorderStyle = BorderStyle.None;
            Font = MainForm.GlobalFont;
            _parentWin = parentWin;
            _row = row;
            ContextMenuStrip = parentWin.ContextMenuStrip;

            MouseDown += parentWin._panel_MouseDown;
            MouseMove += parentWin._panel_MouseMove;
            MouseUp += parentWin._panel_MouseUp;
            TabStop = false;
            HideSelection = false;      // This prevents a black rectangle from being stuck to the parent control
        }
        /// <summary>
        /// True only for ConstTextBox instances and their subclasses.
        /// </summary>
        public bool IsConst => this is ConstTextBox;
        public bool IsField => this is FieldTextBox;
        public bool IsNewLine => this is NewlineTextBox;
        /// <summary>
        /// Base defaults: deletion does nothing and the unselected text is empty. ConstTextBox
        /// overrides both.
        /// </summary>
        public virtual void DeleteTextRange(int startPos, int endPos) { }
        public virtual string GetUnselectedText()
        {
            return "";
        }

        /// <summary>
        /// Maps the point's X position linearly across the box width, treating every character as
        /// equally wide; the Y value is not used. The point must share Left's coordinate space.
        /// Example: Left 100, Width 200, X 150 and 10 characters give 0.25 * 10 + 0.5 = 3.0, so
        /// index 3. Any exception leaves the result at 0.
        /// </summary>
        public int GetCharIndexFromPoint(Point p)  // Provide mouse X & Y - Returns character offset within the selected text box.
        {
            int charIndex = 0;
            try
            {
                float linePercent;
                linePercent = linePercent = (1.0f * (p.X - Left)) / Width;  // Understand that 'float' is a 4 byte (32-bit!) value, NOT 64 bit!
                int textLen = Text.Length;
                // The rounded estimate goes through AshUtil.MinMaxInt with 0 and textLen as its
                // bounds.
                charIndex = AshUtil.MinMaxInt(0, (int)(textLen * linePercent + 0.5), textLen);
            }
            catch { }
            return charIndex;
        }
        /// <summary>
        /// Acts only when the flag actually changes. Deselecting also collapses the text selection
        /// to position 0, while selecting leaves the text selection as it is.
        /// </summary>
        public void AshSelect(bool isSelected)
        {
            if (isSelected != _isSelected)
            {
                _isSelected = isSelected;
                if (!isSelected)
                {
                    SelectionStart = 0;
                    SelectionLength = 0;
                }
            }
        }
   }

    /// <summary>
    /// Text box for fixed text in a register window, named "const" followed by its index. Key down
    /// and preview events go to the parent window, and typed characters are swallowed unless
    /// SetAllowKestroke(true) was called.
    /// </summary>
    public class ConstTextBox : TopElement
    {
        bool _allowKeystroke;
        readonly int _constIndex;
        public int ConstIndex => _constIndex;
        int _lastNumTextChars = -1;  // Initial value MUST be -1, a forcing condition to do the initial 'true size' adjustment.
        public ConstTextBox(RegisterWindow parentWin, string initialText, int row, int constIndex) : base(parentWin, row)
        {
            _constIndex = constIndex;
            Name = $"const{constIndex.ToString()}";
            // Each "&nbsp;" becomes one space, for example "a&nbsp;b" becomes "a b".
            Text = initialText.Replace("&nbsp;", " ");  // HTML symbol to normal text
            PreviewKeyDown += ParentWin.Child_PreviewKeyDown;
            KeyDown += ParentWin.Child_KeyDown;
            KeyPress += ConstTextBox_KeyPress;
            TextChanged += ConstTextBox_TextChanged;
        }
        /// <summary>
        /// Reacts only when the text length changes. The new length is recorded even while the
        /// parent window is initializing, but repositioning is skipped then. Outside initialization
        /// the parent must be a RegisterWindowTargetPanel, or the cast yields null and the call
        /// throws.
        /// </summary>
        private void ConstTextBox_TextChanged(object sender, EventArgs e)
        {
            ConstTextBox ctb = sender as ConstTextBox;
            if (Text.Length != _lastNumTextChars)
            {
                _lastNumTextChars = Text.Length;
                if (!this.ParentWin.IsInitializing)
                {
                    (this.Parent as RegisterWindowTargetPanel).RePositionAll();
                    // When the caret sits at the end, it is moved to 0 and back to the end after
                    // repositioning, so the caret is set again at the new end.
                    if (ctb.SelectionStart == ctb.Text.Length)
                    {
                        ctb.SelectionStart = 0;
                        ctb.SelectionStart = ctb.Text.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Marking the event handled stops the character from being inserted. Keys that raise no
        /// KeyPress event are not stopped here.
        /// </summary>
        private void ConstTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!_allowKeystroke)
            {
                e.Handled = true;
            }
        }
        public void SetAllowKestroke(bool allowKeystroke)
        {
            _allowKeystroke = allowKeystroke;
        }
        /// <summary>
        /// Colours are chosen from ParentWin.IsSimMode at the time of the call, so they follow a
        /// mode change only when this is called again.
        /// </summary>
        public override void ColorizeOne()
        {
            if (ParentWin.IsSimMode)
            {
                ForeColor = Lookup.ColorRegWinForegroundConstStatic;
                BackColor = Lookup.ColorRegWinBackgroundConstSimMode;
            }
            else
            {
                ForeColor = Lookup.ColorRegWinForegroundConstEdit;
                BackColor = Lookup.ColorRegWinBackgroundConstBuildMode;
            }
        }
        /// <summary>
        /// Removes the characters from startPos up to, but not including, endPos. For example,
        /// "ABCDEF" with 1 and 3 becomes "ADEF". An out-of-range position throws inside Substring,
        /// is caught, and leaves the text unchanged. Assigning Text can fire TextChanged and
        /// reposition the panel.
        /// </summary>
        public override void DeleteTextRange(int startPos, int endPos)
        {
            try
            {
                string prefix = Text.Substring(0, startPos);
                string suffix = Text.Substring(endPos);
                Text = prefix + suffix;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns the text with the current selection removed. For example, "ABCDEF" with
        /// SelectionStart 2 and SelectionLength 2 gives "AB" + "EF". Each half falls back to empty
        /// on its own if its Substring throws.
        /// </summary>
        public override string GetUnselectedText()
        {
            string part1 = "";
            string part2 = "";
            try
            {
                part1 = Text.Substring(0, SelectionStart);
            }
            catch
            {
            }
            try
            {
                part2 = Text.Substring(SelectionStart + SelectionLength);
            }
            catch
            {
            }
            return part1 + part2; 
        }
        /// <summary>
        /// Both values compare lengths only. Empty text with no selection counts as fully selected,
        /// with UnselectedLen 0.
        /// </summary>
        public bool FullySelected => Text.Length == SelectedText.Length;
        public int UnselectedLen => Text.Length - SelectedText.Length;



    } // ConstTextBox



} // namespace DevTool

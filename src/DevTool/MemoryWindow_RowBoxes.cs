/*
 * Defines the three kinds of cell in a memory row, all TextBox controls that share one abstract
 * base. The base wires focus, keyboard and mouse events and forwards geometry and memory access to
 * its MemoryRow. It also turns typed characters into either a paste of the edited hex text or a
 * one-byte write from the text column. DataBox shows a hex word read from LastData and keeps a
 * change state that drives its colours. AddressBox shows the row start divided by bytes per
 * address, and TextTextBox shows each byte of the row as a character. Each box converts between
 * its caret position and a MemoryView, so the caret can follow an address across boxes and rows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
//-----------------------------------------------------------------------------

// AddressBox, DataBox, and TextTextBox all derive from MemoryWindowBox.  MemoryWindowBox is itself a specialized
// TextBox, tuned for the purpose of emulating the look & feel of a classic memory 
// register window with address, hex-data, and ascii-data sections.

namespace DevTool
  {
  //=============================================================================
  // Base class for all the usefull TextBoxes that make up the MemoryWindow.
  //
  public abstract class MemoryWindowBox : TextBox
    {
    /// <summary>
    /// The owning row; every geometry and memory property below reaches the window through it.
    /// </summary>
    MemoryRow _memoryRow;
    /// <summary>
    /// Shared by all boxes and used only to give each control a distinct Name.
    /// </summary>
    static int _totalBoxCnt;
    //-------------------------------------------------------------------------
    // Return pointer to parent window and properties
    public MemoryWindow GetMemoryWindow() { return _memoryRow.GetMemoryWindow(); }
    public MemoryRow GetMemoryRow() { return _memoryRow; }
    public uint BytesPerData { get { return _memoryRow.BytesPerData; } }
    public uint DatasPerRow { get { return _memoryRow.DatasPerRow; } }
    public uint BytesPerRow { get { return _memoryRow.BytesPerRow; } }
    public uint RowsPerWindow { get { return _memoryRow.RowsPerWindow; } }
    public uint BytesPerWindow { get { return _memoryRow.BytesPerWindow; } }
    public uint RowStartAddress { get { return _memoryRow.RowStartAddress; } }
    public uint WindowStartAddress { get { return _memoryRow.WindowStartAddress; } }
    public uint RowIndex  { get { return _memoryRow.RowIndex; } }
    public uint DataMask { get { return _memoryRow.DataMask; } }
    public void PasteText(MemoryWindowBox memoryWindowBox, string pasteText, bool isSetNext)
      {
      _memoryRow.PasteText(memoryWindowBox, pasteText, isSetNext);
      }
    public bool IsTextOn { get { return _memoryRow.IsTextOn; } }
    public MemoryWindowLastData LastData { get { return _memoryRow.LastData; } }
    public void WriteData(uint bytesPerData, uint val, uint address)
      {
      _memoryRow.WriteData(bytesPerData, val, address);
      }
    // A test method to see which MemoryTextBox derived types can legally accept text.
    public abstract bool IsAllowed(ref char c);

    /// <summary>
    /// DataBox formats the value as hex, AddressBox accepts it and does nothing, and TextTextBox
    /// always returns FAIL.
    /// </summary>
    public abstract PASSFAIL SetMaskedVal(uint val);
    // Update this memory window box, based on the latest memory read from the remote device.
    public abstract void UpdateFromMemory();
    // set the text-caret to a specific corresponding place in another TextBox (MemoryWindowBox).
    public abstract void SetToView(MemoryView view);
    // return a MemoryView object that specifies the specific char in this box at the caret.
    public abstract MemoryView GetView();
    // Set the foreground/background colors of the TextBox.
    public abstract void SetColors();
    // Return the address represented by a textbox -- either instance data or infered from its parent row.
    public abstract uint GetAddress();
    //-------------------------------------------------------------------------
    // Constructor
    public MemoryWindowBox(MemoryRow memoryRow, Point location, Control parent)
      {
      // Set first, because GetMemoryWindow and every property read during construction go through
      // the row.
      _memoryRow = memoryRow;
      AcceptsTab = true;
      BorderStyle = System.Windows.Forms.BorderStyle.None;
      Font = MainForm.GlobalFont;
      Location = location;
      Name = "MemoryTextBox" + _totalBoxCnt++;
      // Starting size comes from an eight-character sample, the width of a 32-bit hex word;
      // RelayoutRow and TextTextBox.Relayout later set the real sizes.
      MemoryRow.SetSizeFromString(this, "1234FFFF");
      ContextMenuStrip = memoryRow.GetMemoryWindow().MemWinContextMenuStrip;
      MemoryWindow memoryWindow = GetMemoryWindow();
      
      // Key presses are handled per box below, while KeyDown and mouse button and move events go
      // straight to the window, which decides navigation and selection.
      this.Enter += HandleTextBoxEnter;
      KeyDown += memoryWindow.HandleKeyDown;
      KeyPress += HandleKeyPress;
      MouseWheel += HandleMouseWheel;
      MouseDown += memoryWindow.HandleMouseDown;
      MouseUp += memoryWindow.HandleMouseUp;
      MouseMove += memoryWindow.HandleMouseMove;
      
      parent.Controls.Add(this);
      }
    //-------------------------------------------------------------------------
    //  Diagnostics
    public string Dbg { get { return "Addr=" + GetAddress().ToString("X4") + ", " + Text; } }
    //-------------------------------------------------------------------------
    private void HandleTextBoxEnter(object sender, EventArgs e)
      {
      // Acts only when the box sits directly on a MemoryWindow; with any other parent, entering
      // the box does not change the active box.
      MemoryWindow mw = this.Parent as MemoryWindow;
      if (mw != null)
        {
        mw.SetActiveTextBox(this);
        }
      }
    public int SpacerWidth()
      {
      // One space in this box's font; row layout builds every gap from multiples of it.
      Size size = MemoryRow.GetSizeFromString(this, " ");
      return size.Width;
      }
    //-------------------------------------------------------------------------
    // Page the memory window up or down for each wheel movement.
    public void HandleMouseWheel(object sender, MouseEventArgs e)
      {
      // Each wheel event pages once whatever its size; a positive Delta pages up, and a zero Delta
      // does nothing.
      if (e.Delta > 0)
        {
        GetMemoryWindow().MimicKeyPageUpFromWheel(this);
        }
      else if (e.Delta < 0)
        {
        GetMemoryWindow().MimicKeyPageDownFromWheel(this);
        }
      }
    //-------------------------------------------------------------------------
    // Process keystrokes that can legally modify data inside a memory window.
    //
    public void HandleKeyPress(object sender, KeyPressEventArgs e)
      {
      // Each box subscribes its own handler, so sender is this box.
      MemoryWindowBox memoryWindowBox = sender as MemoryWindowBox;
      if (memoryWindowBox == null)
        {
        Gasket.Bug("Unable to get the keypress TextBox, MemoryWindow::HandleKeyPress()");
        return;
        }
      TextTextBox textBox = sender as TextTextBox;
      bool isDataBox = sender is DataBox;
      bool isAddressBox = sender is AddressBox;
      
      char c = e.KeyChar;
      // IsAllowed may rewrite c, e.g. 'a' becomes 'A' in hex boxes, and the rewritten character
      // replaces the typed one.
      bool isAllowed = IsAllowed(ref c);
      if (!isAllowed)
        {
        e.Handled = true;
        return;
        }
      e.KeyChar = c;
      // Selecting one character makes the typed key overwrite the character at the caret instead
      // of inserting.
      memoryWindowBox.SelectionLength = 1;
      // DataTextBox and AddressTextBox
      if (isDataBox || isAddressBox)
        {
        // Move the cursor, if necessary, to the next window box after this key is processed.
        // Determine if we have reached the end of a data TextBox.
        if (memoryWindowBox.SelectionStart == memoryWindowBox.Text.Length - 1)
          {
          string text = memoryWindowBox.Text.Substring(0, memoryWindowBox.Text.Length - 1); 
          text += c.ToString();
          PasteText(memoryWindowBox, text, true);
          e.Handled = true;
          }
        else if (isDataBox)
          {
          ((memoryWindowBox as DataBox)).ForceDirty();
          }
        // At any other position the TextBox overwrites the character itself. A data box is only
        // marked Dirty, so nothing reaches memory until its last character is typed.
        return;
        }
      else if (textBox != null)
        {
        
        // Get insertion point and enforce its lower limit/upper bound
        int selectStart = memoryWindowBox.SelectionStart;
        // The caret cannot go past the last byte's character; a key there is dropped and SetNext
        // moves the caret on.
        if (selectStart >= BytesPerRow)
          {
          e.Handled = true;  // Discard key
          _memoryRow.SetNext(this);
          return;
          }
        // atEnd marks the row's last character, e.g. index 15 when a row holds 16 bytes.
        bool atEnd = selectStart == BytesPerRow - 1;
        int initialSelectStart = memoryWindowBox.SelectionStart;

        // if in write mode then write directly here and now
        e.Handled = true;
        // The view maps the caret index to row start plus index, and the character code is written
        // as one byte; e.g. 'A' at index 3 of a row at 0x100 writes 0x41 to 0x103.
        MemoryView view = textBox.GetView();
        uint dataVal = c;
        WriteData(1, dataVal, view._address);
        // The key is marked handled, so the box text is not changed here; UpdateIde follows the
        // write.
        MainForm.Form.UpdateIde();
        // Move the cursor, if necessary, to the next window box after this key is processed.
        // A "NextBox" means there was some editing done so the TextBox is uptodate, but we
        // will draw caret at the next button.
        if (!atEnd)
          {
          memoryWindowBox.SelectionStart = initialSelectStart + 1;  // Set caret one char to the right
          }
        else
          {
          memoryWindowBox.SelectionStart = initialSelectStart;          // Stay in this box
          }
        memoryWindowBox.SelectionLength = 0;  // Turn off highlight since it looks odd when caret moves.

        // On the last character the caret is set first, then SetNext is asked to move it to the
        // next box.
        if (atEnd)
          {
          _memoryRow.SetNext(memoryWindowBox);
          }
        }
      }
    //-------------------------------------------------------------------------
    // A MemoryWindowBox conceptually exists, but if the row is full then the
    // last data-box (and possibly one or more data-boxes before it has no memory
    // location that corresponds to the control.  numBoxes will be less than
    // the maximum number of boxes per row.
    //
    public bool IsInUse()
      {
      // RowIndex uint.MaxValue marks a box whose row is not in use.
      if (RowIndex == uint.MaxValue) return false;
      DataBox dataBox = this as DataBox;
      if (dataBox != null)
        {
        return _memoryRow.IsDataBoxInUse(dataBox);
        }
      TextTextBox textBox = this as TextTextBox;
      if (textBox != null)
        {
        return IsTextOn;
        }
      // Address boxes are in use whenever their row is.
      return true;
      }
    //-------------------------------------------------------------------------
    }  // MemoryWindowBox 
  //=============================================================================
  // A MemoryTextBox which displays signed or unsigned data value, based on the geometry
  // of its parent MemoryRow.

  public class DataBox : MemoryWindowBox
    {
    /// <summary>
    /// Seed value from the row constructor, shown until the first memory read replaces it.
    /// </summary>
    uint _dbgTempDataVal;
    //-------------------------------------------------------------------------
    // These DataBoxes can have two, four, or eight characters.  Each character represents 4-bits of data.
    public enum State { Dirty, Unchanged, Changed, Unknown };
    public State GetState() { return _state; }
    State _state = State.Unknown;
    public DataBox(MemoryRow memoryRow, Point location, Control parent, uint dbgTempDataVal) : base(memoryRow, location, parent)
      {
      _dbgTempDataVal = dbgTempDataVal;
      // Runs in the constructor, so the row's window must already report BytesPerData and
      // DataMask.
      SetMaskedVal(_dbgTempDataVal);
      MemoryWindow memoryWindow = GetMemoryWindow();
      
      DoubleClick += memoryWindow.HandleDataDoubleClick;
      }
    //=========================================================================
    public override uint GetAddress() { return GetMemoryRow().AddressOf(this); }
    //-------------------------------------------------------------------------
    // Allow all hex digits to be entered
    public override bool IsAllowed(ref char c)
      {
      c = Char.ToUpper(c, CultureInfo.InvariantCulture);
      // Lower-case hex is accepted after upper-casing; Char.IsDigit also passes other Unicode
      // decimal digits.
      return ( Char.IsDigit(c) || (c >= 'A' && c <= 'F'));
      }
    //-------------------------------------------------------------------------
    public override void SetColors()
      {
      // Dirty uses the same colour as Changed.
      ForeColor = _state == State.Dirty    ? Lookup.ColorMemWinDataChanged
                : _state == State.Unchanged  ? Lookup.ColorMemWinDataUnchanged
                : _state == State.Changed    ? Lookup.ColorMemWinDataChanged
                : _state == State.Unknown    ? Lookup.ColorMemWinDataUnknown
                : Lookup.ColorMemWinDataUnknown;
      MemoryWindow memoryWindow = GetMemoryWindow();
      bool isActive = memoryWindow.IsActiveBox(this);
      // Background priority: multi-selection, then bookmark with active box, then bookmark, then
      // active box, then selected row, then the plain background.
      BackColor = memoryWindow.IsMultiSelected(this)                                  ? Lookup.ColorMemWinMultiSelectColor
                : memoryWindow.IsBookmarkAtAddress(GetAddress()) && isActive          ? Lookup.ColorMemWinBookmarkAndActiveBackground
                : memoryWindow.IsBookmarkAtAddress(GetAddress())                      ? Lookup.ColorMemWinBookmarkBackground
                : isActive                                                            ? Lookup.ColorMemWinActiveBoxBackground
                : memoryWindow.IsSelectedRow(this)                                    ? Lookup.ColorMemWinSelectedBackground
                : Lookup.ColorMemWinUnselectedDataBackground;
      }
    //-------------------------------------------------------------------------
    // Update the Spin Control if it has a valid address, but only when "on."
    //
    public override void UpdateFromMemory()
      {
      bool valid = false;
      // Reset to Unknown before reading; the read then sets it through its out parameter.
      _state = State.Unknown;
      uint bytesPerData = BytesPerData;
      uint val;
      switch (bytesPerData)
        {
        // Read width follows BytesPerData, starting at this box's first byte.
        case 4: val = LastData.ReadU32(GetAddress(), out valid, out _state);
          break;
        case 2: val = LastData.ReadU16(GetAddress(), out valid, out _state);
          break;
        case 1: val = LastData.ReadU8(GetAddress(), out valid, out _state);
          break;
        // Any other width leaves valid false, so the placeholder text is shown and the state stays
        // Unknown.
        default: val = 0x0BAD0BAD;
          break;
        }
      if (valid)
        {
        // SetMaskedVal masks with DataMask and pads to 2, 4 or 8 hex digits.
        SetMaskedVal(val);
        }
      else
        {
        string s = GetInvalidString(bytesPerData);
        Text = s;
        }
      // Colours depend on the state just read, so this runs last.
      SetColors();
      }
    //-------------------------------------------------------------------------
    // Placeholder text for data that could not be read
    //
    public static string GetInvalidString(uint bytesPerData)
      {
      // Each placeholder is as long as the hex text for its width (2, 4 or 8 characters), so caret
      // indices stay in line.
      if (bytesPerData == 1) return " -";
      if (bytesPerData == 2) return " -  ";
      if (bytesPerData == 4) return "   -    ";
      
      Gasket.Bug("Unsupported bytesPerData, DataBox:: UpdateFromMemory()");
      return "????";
      }
    //-------------------------------------------------------------------------
    //
    public override void SetToView(MemoryView view)
      {
      // nibbleOffset should always be 0 or 1.
      if ((view._nibbleOffset & ~1) != 0)
        {
        Gasket.Bug("Invalid nibble offset found, SetToView()");
        }
      uint dataTextBoxFirstAddress = GetMemoryRow().AddressOf(this);
      // Two hex characters per byte, so the caret index is byte offset times two plus the nibble;
      // e.g. address 0x103 in a box starting at 0x102, nibble 1, gives index 3.
      int selectedStart = ((int)(view._address - dataTextBoxFirstAddress) << 1) + (int)view._nibbleOffset;
      int selectedLength = 0;
      Select(selectedStart, selectedLength);
      }
    //-------------------------------------------------------------------------
    //
    public override MemoryView GetView()
      {
      // Reverses SetToView: an even index is nibble 0; e.g. index 5 gives byte offset 2, nibble 1.
      uint nibbleOffset = (uint)(SelectionStart & 1);
      uint byteOffs = (uint)(SelectionStart >> 1);
      uint address = GetMemoryRow().AddressOf(this) + byteOffs;
      MemoryView view = new MemoryView(MemoryView.Box.Data, RowIndex, address, nibbleOffset, 0);
      return view;
      }
    //-------------------------------------------------------------------------
    //
    public override PASSFAIL SetMaskedVal(uint val)
      {
      string format = BytesPerData == 1 ? "{0:X2}" 
                    : BytesPerData == 2 ? "{0:X4}" 
                    : BytesPerData == 4 ? "{0:X8}" 
                    : null;
      if (format == null)
        {
        Gasket.Bug("Unsupported bytes-per-data, DataBox::CheckVal()");
        return PASSFAIL.FAIL;
        }
      // X2, X4 and X8 only set a minimum width, so the mask keeps wider values out of the box;
      // e.g. 0x1234 masked with 0xFF shows as 34.
      val = val & DataMask;
      Text = string.Format(format, val);
      return PASSFAIL.PASS;
      }
    //-------------------------------------------------------------------------
    // Force the DataBox to change from "what it is" to "dirty" - local state only
    public void ForceDirty()
      {
      // Only the state changes; colours update on the next SetColors, and the next
      // UpdateFromMemory resets the state from the read.
      _state = State.Dirty;
      }
    public bool IsDirty() { return _state == State.Dirty; }
    }
  //=============================================================================
  // Shows the start address of its MemoryRow.

  public class AddressBox : MemoryWindowBox
    {
    /// <summary>
    /// The shown address is the byte address divided by this value.
    /// </summary>
    uint BytesPerAddress { get { return GetMemoryWindow().BytesPerAddress; } }
    //-------------------------------------------------------------------------
    public AddressBox(MemoryRow memoryRow, Point location, Control parent) : base(memoryRow, location, parent)
      {
      // Placeholder until SetAddress is called.
      this.Text = "0000";
      MemoryWindow memoryWindow = GetMemoryWindow();
      DoubleClick += memoryWindow.HandleAddressDoubleClick;
      }
    //-------------------------------------------------------------------------
    public void SetAddress(uint address, string formatStr)
    {
      // Example: byte address 0x200 with 2 bytes per address and formatStr X4 shows 0100.
      // GetAddress never reads this text; it asks the row.
      uint adr = address / BytesPerAddress;
      Text = adr.ToString(formatStr);
    }
    public override uint GetAddress() { return GetMemoryRow().GetRowStartAddress(); }
    //-------------------------------------------------------------------------
    // Only allow HEX digits to be entered
    public override bool IsAllowed(ref char c)
      {
      c = Char.ToUpper(c, CultureInfo.InvariantCulture);
      return (Char.IsDigit(c) || (c >= 'A' && c <= 'F'));
      }
    //-------------------------------------------------------------------------
    public override PASSFAIL SetMaskedVal(uint val)
      {
      // Reports success without changing anything.
      return PASSFAIL.PASS;
      }
    public override void SetColors()
      {
      // Foreground sums up the row's in-use data boxes through GetAllStates, which never returns
      // Dirty.
      DataBox.State state = GetMemoryRow().GetAllStates();
      ForeColor = state == DataBox.State.Changed ? Lookup.ColorMemWinAddressChanged
                : state == DataBox.State.Dirty ? Lookup.ColorMemWinAddressChanged
                : state == DataBox.State.Unknown ? Lookup.ColorMemWinDataUnknown
                : state == DataBox.State.Unchanged ? Lookup.ColorMemWinDataUnchanged
                : Lookup.ColorMemWinDataUnknown;
      MemoryWindow memoryWindow = GetMemoryWindow();
      // Background priority: multi-selection, then active box, then selected row, then the plain
      // address background.
      BackColor = memoryWindow.IsMultiSelected(this) ? Lookup.ColorMemWinMultiSelectColor
                : memoryWindow.IsActiveBox(this)     ? Lookup.ColorMemWinActiveBoxBackground
                : memoryWindow.IsSelectedRow(this)      ? Lookup.ColorMemWinSelectedBackground
                : Lookup.ColorMemWinUnselectedAddressBackground;
      }
    //-------------------------------------------------------------------------
    // Nothing to be updated for the address box -- it has no backing storage
    public override void UpdateFromMemory()
      {
      return;
      }
    //-------------------------------------------------------------------------
    //
    public override void SetToView(MemoryView view)
      {
      // The caret is placed by its distance from the right end, so it keeps its digit position
      // when address text lengths differ between rows; it is clamped at 0 for shorter text.
      // Example: charsFromRight 2 in 0100 gives index 2.
      int selectStart = Math.Max(0, Text.Length - view._charsFromRight);
      int selectLength = 0;
      Select(selectStart, selectLength);
      }
    //-------------------------------------------------------------------------
    //
    public override MemoryView GetView()
      {
      // Counting from the right pairs with SetToView; the view's address is the row start.
      int charsFromRight = Text.Length - SelectionStart;
      uint address = GetMemoryRow().GetRowStartAddress();
      MemoryView view = new MemoryView(MemoryView.Box.Address, RowIndex, address, 0, charsFromRight);
      return view;
      }
    //-------------------------------------------------------------------------
    }
  //=============================================================================
  // Show memory contents as ascii
 
  public class TextTextBox : MemoryWindowBox
    {
    /// <summary>
    /// Unprintable bytes and unreadable bytes both show as '~'.
    /// </summary>
    char UnprintableChar { get { return '~'; } }
    char InvalidChar { get { return '~'; } }
    
    DataBox.State _allStates = DataBox.State.Unchanged;

    public TextTextBox(MemoryRow memoryRow, Point location, Control parent) : base(memoryRow, location, parent)
      {
      }
    public override bool IsAllowed(ref char c)
      {
      // Accepts any non-control character; letters and digits are never control characters, so
      // Backspace and Enter are rejected and swallowed.
      return (Char.IsLetter(c) || Char.IsDigit(c) || !Char.IsControl(c));
      }
    public override PASSFAIL SetMaskedVal(uint val)
      {
      // Always FAIL.
      return PASSFAIL.FAIL;
      }
    public override uint GetAddress()
      {
      // Row start, the same as the address box's address.
      return GetMemoryRow().GetAddressBox().GetAddress();
      }
    public void DbgSetText()
      {
      uint numBytes = BytesPerRow;
      // Fills the box with the measuring pattern that RelayoutRow uses for sizing.
      Text = MakeMeasureText(numBytes);
      }
    public string MakeMeasureText(uint numBytes)
      {
      string s = "";
      for(int i=0; i<numBytes; i++)
        {
        // Repeating hex digits 0 to F, one per byte; e.g. 4 bytes gives 0123.
        s += (i%16).ToString("X");
        }
      return s;
      }
    public int GetWidth(uint bytesPerRow)
      {
      string s = MakeMeasureText(bytesPerRow);
      // Measured in this box's font on the sample pattern, so the width follows font changes.
      Size size = MemoryRow.GetSizeFromString(this, s);
      return size.Width;
      }
    public void Relayout() 
      {
      Width = GetWidth(BytesPerRow);
      }
    /// <summary>
    /// The gap before the text column is five spaces wide.
    /// </summary>
    public int GetTextBoxSpacerWidth() {  return 5*SpacerWidth();  }
    public override void SetColors()
      {
      DataBox.State state = GetMemoryRow().GetAllStates();
      ForeColor = state == DataBox.State.Unknown       ? Lookup.ColorMemWinDataUnknown
                : state == DataBox.State.Changed       ? Lookup.ColorMemWinDataChanged
                : state == DataBox.State.Unchanged     ? Lookup.ColorMemWinDataUnchanged
                : state == DataBox.State.Dirty         ? Lookup.ColorMemWinDataChanged
                : Lookup.ColorMemWinDataUnknown;
      MemoryWindow memoryWindow = GetMemoryWindow();
      BackColor = memoryWindow.IsMultiSelected(this)  ? Lookup.ColorMemWinMultiSelectColor
                : memoryWindow.IsActiveBox(this)      ? Lookup.ColorMemWinActiveBoxBackground
                : memoryWindow.IsSelectedRow(this)       ? Lookup.ColorMemWinSelectedBackground
                : Lookup.ColorMemWinUnselectedTextBackground;
      }
    public override void UpdateFromMemory()
      {
      // The local copy shadows the property, so the row length is read once.
      uint BytesPerRow = this.BytesPerRow;
      uint address = GetMemoryRow().GetRowStartAddress();
      string s = "";
      // If at least one byte is valid we return a valid string (non-byte values are '-').  Otherwise
      // an acceptable default string is returned.
      bool valid = false;
      for (int i = 0; i < BytesPerRow; i++)
        {
        bool localValid;
        DataBox.State state;
        // One character per row byte, read as a byte from LastData starting at the row start.
        Char c = (char)LastData.ReadU8(address++, out localValid, out state);
        if (state == DataBox.State.Changed) { _allStates = DataBox.State.Changed; }
        else if (state == DataBox.State.Unknown && _allStates == DataBox.State.Unchanged) { _allStates = DataBox.State.Unknown; }
        if (localValid)
          {
          valid = true;
          // Readable bytes whose character is a control character (0x00 to 0x1F, 0x7F to 0x9F)
          // become '~'; others show as the UTF-16 character with that code, e.g. 0x41 as 'A'.
          if (!Char.IsLetterOrDigit(c) && Char.IsControl(c))
            {
            c = UnprintableChar;
            }
          }
        else
          {
          c = InvalidChar;
          }
        s += c.ToString();
        }
      // If no byte was readable, the text becomes spaces with one '-' just before the middle; e.g.
      // 16 bytes puts it at index 7. The length stays BytesPerRow.
      if (!valid)
        {
        s = "";
        for (int i = 0; i < BytesPerRow; i++)
          {
          if (i == (BytesPerRow >> 1) - 1)
            {
            s += "-";
            }
          else
            {
            s += " ";
            }
          }
        }
      Text = s;
      // Colours are set after the text, from the row's summarised state.
      SetColors();
      }
    //-------------------------------------------------------------------------
    public override void SetToView(MemoryView view)
      {
      // One character per byte, so the caret index is the byte offset from the row start.
      int selectStart = (int)(view._address - RowStartAddress);
      int selectLength = 0;
      Select(selectStart, selectLength);
      }
    //-------------------------------------------------------------------------
    public override MemoryView GetView()
      {
      // Reverses SetToView, e.g. index 5 in a row at 0x100 gives address 0x105.
      uint textBoxCharIndex = (uint)SelectionStart;
      uint address = GetMemoryRow().GetRowStartAddress() + textBoxCharIndex;
      MemoryView view = new MemoryView(MemoryView.Box.Text, RowIndex, address, 0, 0);
      return view;
      }
    //-------------------------------------------------------------------------
    }
  }

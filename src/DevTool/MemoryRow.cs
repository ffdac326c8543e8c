/*
 * Builds one memory row from an AddressBox, sixteen DataBox controls and a TextTextBox, all added
 * to the same parent control. The row holds no memory contents itself. It forwards geometry, read
 * data and writes to its MemoryWindow. Only the first DatasPerRow data boxes are in use: the
 * others stay hidden, and layout, state summary and caret navigation all stop at that count. Left
 * and right moves wrap into neighbouring rows through the window's GetRowAbove and GetRowBelow. Up
 * and down moves keep the same kind of box and the same column.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

// This class is an aggregation of the different spin control buttons that appear in a particular
// memory window pane row.   There can often be many, many of these objects so they are kept compact
// and light weight.

namespace DevTool
  {
  public class MemoryRow : IDisposable
    {
    MemoryWindow _memoryWindow;                     // The memory window that contains this row
    AddressBox _addressTextBox;                     // The address "spin control" button
    TextTextBox _textTextBox;                       // The ascii "spin control" button
    public MemoryWindow GetMemoryWindow() { return _memoryWindow; }


    // Properties
    public uint BytesPerData { get { return _memoryWindow.BytesPerData; } }
    public uint DatasPerRow { get { return _memoryWindow.DatasPerRow; } }
    public uint BytesPerRow { get { return _memoryWindow.BytesPerRow; } }
    public uint RowsPerWindow { get { return _memoryWindow.RowsPerWindow; } }
    public uint BytesPerWindow { get { return _memoryWindow.BytesPerWindow; } }
    /// <summary>
    /// Goes through the AddressBox, whose GetAddress asks this row's GetRowStartAddress, so the
    /// value comes from the window and the address box text is never parsed.
    /// </summary>
    public uint RowStartAddress { get { return _addressTextBox.GetAddress(); } }
    public uint WindowStartAddress { get { return _memoryWindow.WindowStartAddress; } }
    /// <summary>
    /// The window's index for this row; MemoryWindowBox.IsInUse treats uint.MaxValue here as a row
    /// that is not in use.
    /// </summary>
    public uint RowIndex  { get { return _memoryWindow.GetRowIndex(this); } }
    public uint DataMask { get { return _memoryWindow.DataMask; } }
    public void PasteText(MemoryWindowBox memoryWindowBox, string pasteText, bool isSetNext)
      {
      _memoryWindow.PasteText(memoryWindowBox, pasteText, isSetNext);
      }
    public void SetNext(MemoryWindowBox memoryWindowBox)
      {
      _memoryWindow.SetNext(memoryWindowBox);
      }
    public bool IsTextOn { get { return _memoryWindow.IsTextOn; } }
    public MemoryWindowLastData LastData { get { return _memoryWindow.LastData; } }
    public void WriteData(uint bytesPerData, uint val, uint address)
      {
      _memoryWindow.WriteData(bytesPerData, val, address);
      }
    public uint GetMaxAddress() { return _memoryWindow.GetMaxAddress(); }
    public AddressBox AddressTextBox { get { return _addressTextBox; } }
    public TextTextBox GetTextTextBox() { return _textTextBox; }
    public AddressBox GetAddressBox() { return _addressTextBox; }

    /// <summary>
    /// Always holds exactly sixteen boxes in left-to-right order, so a box's list index is its
    /// column; AddressOf, layout and cross-row matching all rely on that index.
    /// </summary>
    List<DataBox>  _dataTextBoxes = new List<DataBox>();  // A large list of MemoryTextBox's (which include the data spin control buttons).
    //-------------------------------------------------------------------------
    // Construct and add all the controls that comprise the rows of a MemoryWindow
    public MemoryRow(MemoryWindow memoryWindow, int top, Control parent, ref uint dbgDataVal)
      {
      // Must be assigned before any box is built, because each box constructor reaches the window
      // through this row for its context menu, event handlers and BytesPerData.
      _memoryWindow = memoryWindow;
      // Boxes start one pixel apart, left to right; RelayoutRow later moves them to their spaced
      // positions.
      Point point = new Point(3, top);
      _addressTextBox = new AddressBox(this, point, parent);
      point.X = _addressTextBox.Right + 1;
      // All sixteen boxes are created whatever DatasPerRow is, so a later change of data width
      // only changes visibility and layout.
      for (int x = 0; x < 16; x++)
        {
        // dbgDataVal is passed by ref and bumped once per box, so successive boxes and successive
        // rows get consecutive seed values, shown until the first memory read.
        DataBox dataTextBox = new DataBox(this, point, parent, dbgDataVal++);
        point.X = dataTextBox.Right + 1;
        _dataTextBoxes.Add(dataTextBox);
        }
      _textTextBox = new TextTextBox(this, point, parent);
      }
    protected virtual void Dispose(bool disposing)
      {
      // With disposing false nothing is released; only an explicit Dispose frees the child
      // controls.
      if (disposing)
        {
        _addressTextBox.Dispose();
        _textTextBox.Dispose();
        foreach (DataBox textBox in _dataTextBoxes)
          {
          textBox.Dispose();
          }
        }
      }
    public void Dispose()
      {
      // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
      Dispose(true);
      GC.SuppressFinalize(this);
      }


    // Diagnostic ToString()
    public override string ToString() { return "Addr=" + _addressTextBox.Text; }
    public uint GetRowStartAddress() { return _memoryWindow.GetRowStartAddress(this); }

    // Return the first byte address of a data spin control within a row
    public uint AddressOf(DataBox dataBox) 
      {
      // The column times the data width gives the offset; e.g. row start 0x100, BytesPerData 2,
      // column 3 gives 0x106. dataBox must belong to this row.
      uint dataBoxIndex = (uint)_dataTextBoxes.IndexOf(dataBox);
      uint address = GetRowStartAddress() + dataBoxIndex * BytesPerData;
      return address;
      }
    public bool IsDataBoxInUse(DataBox dataBox)
      {
      int dataBoxIndex = _dataTextBoxes.IndexOf(dataBox);
      // Columns at or past DatasPerRow have no memory behind them; with DatasPerRow 8, columns 0
      // to 7 are in use.
      return dataBoxIndex < DatasPerRow;
      }

    public uint GetRowStopAddress()
      {
      // Inclusive last byte of the row; e.g. start 0x100 with 16 bytes per row gives 0x10F.
      uint address = _addressTextBox.GetAddress() + BytesPerRow - 1;
      return address;
      }

    public void SetAddress(uint address, string formatStr)
    {
      _addressTextBox.SetAddress(address, formatStr);
    }

    //-------------------------------------------------------------------------
    public void DbgReportTextTextWidth()
      {
      // Compares the text box's current width with the width measured for BytesPerRow sample
      // characters, and adds the font name.
      string s = "BtnWidth: " + _textTextBox.Width.ToString() +
                 "   TextWidth: " + _textTextBox.GetWidth(BytesPerRow).ToString() +
                 _textTextBox.Font.Name;
        
      MainForm.ExplainDbg(s);
      }

    //-------------------------------------------------------------------------
    // Check each databox and get the worst case. If the address is known and any data location
    // changed then changed if marked.
    //
    public DataBox.State GetAllStates()
      {
      // Worst is Dirty, Changed, Unknown.  Best is data unchanged.
      DataBox.State result = DataBox.State.Unchanged;
      // cnt limits the scan to in-use columns; if DatasPerRow is 0 or above 16 the break never
      // fires and all sixteen boxes are scanned.
      int cnt = 0;
      foreach (DataBox dataTextBox in _dataTextBoxes)
        {
        DataBox.State state = dataTextBox.GetState();
        // Dirty is folded into Changed, so only Unchanged, Unknown or Changed come back; Changed
        // outranks everything, and Unknown only replaces Unchanged. Example: Unchanged, Unknown,
        // Dirty gives Changed.
        if (state == DataBox.State.Changed || state == DataBox.State.Dirty)
          {
          result = DataBox.State.Changed;
          }
        else if (state == DataBox.State.Unknown)
          {
          if (result == DataBox.State.Unchanged)
            {
            result = DataBox.State.Unknown;
            }
          }
        // Happens when a partial set of data spin controls are "off."
        if (++cnt == DatasPerRow) break;
        }
      return result;
      }
    //-------------------------------------------------------------------------
    // Move x-positions of all controls based on current: font, bytes-per-word, word-size, and gui preferences.
    public void RelayoutRow(uint bytesPerWord, Size dataWordSize, Size addressSize)
      {
      // Sized first because all later x positions are measured from the address box's right edge.
      _addressTextBox.Size = addressSize;

      // The width of one space in the current font; every gap in the row is a multiple of it.
      int spacerWidth = _addressTextBox.SpacerWidth();
      int i = 0;

      Point loc = _addressTextBox.Location;
      loc.X = _addressTextBox.Right + 1 + spacerWidth + spacerWidth;
      Point textLoc = new Point(0, 0);

      foreach (DataBox memoryTextBox in _dataTextBoxes)
        {
        // Gap before each column: two spaces normally, four before columns 4 and 12, six before
        // column 8. This groups the columns in fours, with the widest gap at the halfway point.
        if (i == 8)
          {
          loc.X = loc.X + 6 * spacerWidth;
          }
        else if (i == 4 || i == 12)
          {
          loc.X = loc.X + 4 * spacerWidth;
          }
        else
          {
          loc.X = loc.X + 2 * spacerWidth;
          }
        // Only boxes whose size differs are resized.
        if (memoryTextBox.Size != dataWordSize)
          {
          memoryTextBox.Size = dataWordSize;
          }
        memoryTextBox.Location = loc;
        int width = dataWordSize.Width;
        loc.X = loc.X + width;
        // textLoc takes the right edge of the last in-use box, so the text column follows the
        // visible data even though hidden boxes are still placed further right. If no count
        // matches, textLoc stays at the origin.
        if (++i == DatasPerRow) textLoc = loc;
        }
      //----
      // Locate the TextTextBox to be immediately right of the DataTextBoxes
      // Give some spacing after last data textbox.
      textLoc.X += _textTextBox.GetTextBoxSpacerWidth();
      // textLoc's Y comes from the address box location, so the text column lines up with the row.
      _textTextBox.Location = textLoc;
      _textTextBox.Relayout();
      
      // Fills the text column with the measuring pattern; the next TextTextBox.UpdateFromMemory
      // replaces it with memory contents.
      _textTextBox.DbgSetText();
      }
    //-------------------------------------------------------------------------
    //  Simple geometry "helper" methods
    public int Y
      {
      // Only the address box moves; the data and text boxes pick up the new Top when RelayoutRow
      // copies the address box location to them.
      set { _addressTextBox.Top = value; }
      get { return _addressTextBox.Top; }
      }

    public int Height
      {
      get { return _addressTextBox.Height; }
      }
    public uint GetWordsPerRow()
      {
      // Returned when neither sixteen nor eight columns fit.
      uint rc = 4;
      // Find the number of words we can actually use, while staying within the window
      // We are looking for at most 16 DataBoxes and the space for the TextTextBox (if present).
      // Start at 16 and look for an edge that is outside the window width.
      uint[] candidates = new uint[] { 15, 7 }; 
      // The candidates are zero-based column indices: 15 tests sixteen boxes, 7 tests eight. The
      // positions come from the last RelayoutRow, so layout must be current.
      foreach (uint wordsPerRow in candidates)
        {
        int textWidth = 0;
        if (_memoryWindow.IsTextOn)
          {
          // The text column is sized for the bytes the candidate count would show; e.g. 16 words
          // of 2 bytes needs 32 characters.
          uint textBytesPerRow = (wordsPerRow + 1) * BytesPerData;
          int w = _textTextBox.GetWidth(textBytesPerRow);
          int i = _textTextBox.GetTextBoxSpacerWidth();
          textWidth = w + i;
          }
        DataBox dataBox = _dataTextBoxes[(int)wordsPerRow];
        int windowWidth = _memoryWindow.GetWidthExceptMarkers();
        // Fits when that column's right edge plus the text column stays left of the window's
        // usable width. The count is the index plus one, so 16 or 8.
        if (dataBox.Location.X + dataBox.Width + textWidth < windowWidth)
          {
          rc = wordsPerRow + 1;
          break;
          }
        }
      return rc;
      }

    //-------------------------------------------------------------------------
    // Set sizes of a textbox based on its text length.
    //
    public static void SetSizeFromString(TextBox textBox, string s)
      {
      // The size is measured with the box's own font, so it changes when the font changes.
      textBox.Size = GetSizeFromString(textBox, s);
      }
    public static Size GetSizeFromString(TextBox textBox, string s)
      {
      Size size = new Size(10, 20);
      using (Graphics g = textBox.CreateGraphics())
        {
        size = TextRenderer.MeasureText(s, textBox.Font);
        SizeF w = g.MeasureString(s, textBox.Font);
        // The final size comes from Graphics.MeasureString, truncated to whole pixels by ToSize.
        size = w.ToSize();
        }
      return size;
      }

    //-------------------------------------------------------------------------
    public void Show()
      {
      // Read once so every box in the loop is judged against the same count.
      uint datas = DatasPerRow;
      uint bytesPerData = BytesPerData;
      _addressTextBox.Visible = true;
      uint cnt = 0;
      // Only in-use boxes are refreshed from the last read data; the others are hidden and keep
      // their old text. The text box is not refreshed here.
      foreach (DataBox dataBox in _dataTextBoxes)
        {
        bool inUse = cnt++ < datas;
        dataBox.Visible = inUse;
        if (inUse)
          {
          dataBox.UpdateFromMemory();
          }
        }
      _textTextBox.Visible = _memoryWindow.IsTextOn;
      }

    public void Hide()
      {
      _addressTextBox.Visible = false;
      foreach (DataBox textBox in _dataTextBoxes)
        {
        textBox.Visible = false;
        }
      _textTextBox.Visible = false;
      }

    public bool IsHidden()
      {
      // Show and Hide always set the address box, so its visibility stands for the whole row.
      return !_addressTextBox.Visible;
      }

    public DataBox DataBoxToLeft(DataBox memoryWindowBox)
      {
      DataBox left = memoryWindowBox;

      int index = _dataTextBoxes.IndexOf(memoryWindowBox);
      // Inside the row, move one column left; from column 0, move to the last in-use box of the
      // row the window gives as the row above.
      if (index > 0)
        {
        left = _dataTextBoxes[index - 1];
        }
      else
        {
        MemoryRow memoryRow = _memoryWindow.GetRowAbove(this);
        uint rowStartAddress = GetRowStartAddress();
        // The caret stays put only when that row is this same row and it starts at address 0.
        // Otherwise it goes to that row's last in-use box, which is this row's own last box if the
        // same row came back.
        if (memoryRow != this || rowStartAddress != 0)
          {
          // In this case we move to the last DataTextBox of the row above.
          left = memoryRow.GetLastDataBox();
          }
        }
      return left;
      }

    public DataBox DataBoxToRight(DataBox memoryWindowBox)
      {
      DataBox right = memoryWindowBox;

      int index = _dataTextBoxes.IndexOf(memoryWindowBox);
      // Column 15 has no right neighbour in this row.
      bool atRight = index >= _dataTextBoxes.Count - 1;
      if (!atRight)
        {
        right = _dataTextBoxes[index + 1];
        }

      // If there is a DataTextBox to the right, but it isn't on this row where the memoryWindowBox is, then wrap around
      // to the next row.  This happens when BytesPerData < BytesPerRow (this row)
      if (atRight || !right.Visible)
        {
        // Wraps to the first box of the row below unless that row is this same row and its last
        // byte is not below GetMaxAddress minus one; e.g. with max 0xFFFF, a row ending at 0xFFFF
        // stays and one ending at 0xFFEF moves.
        MemoryRow memoryRow = _memoryWindow.GetRowBelow(this);
        uint rowStopAddress = GetRowStopAddress();
        uint maxAddress = GetMaxAddress();
        // Trivial case: don't try to move beyond the valid address range.
        if (this != memoryRow || rowStopAddress < maxAddress - 1)
          {
          // In this case we move to the first DataTextBox of the row below.
          right = memoryRow.GetFirstDataBox();
          }
        }
        
        
      return right;
      }
    //-------------------------------------------------------------------------
    public DataBox GetLastDataBox()
      {
      // Index DatasPerRow minus one; e.g. 8 in use gives column 7. DatasPerRow must be 1 to 16, or
      // the list indexer throws.
      uint lastBoxIndex = DatasPerRow - 1;
      DataBox dataBox = _dataTextBoxes[(int)lastBoxIndex];
      return dataBox;
      }
    public DataBox GetFirstDataBox()
      {
      DataBox dataBox = _dataTextBoxes[0];
      return dataBox;
      }

    //-------------------------------------------------------------------------
    // Return the box in the same column, but the row above/below or same-row if at top (bottom).
    public MemoryWindowBox GetAboveMemoryWindowBox(MemoryWindowBox memoryWindowBox)
      {
      MemoryRow rowAbove = _memoryWindow.GetRowAbove(this);
      memoryWindowBox = GetSameBoxInOtherRow(rowAbove, memoryWindowBox);
      return memoryWindowBox;
      }
    public MemoryWindowBox GetBelowMemoryWindowBox(MemoryWindowBox memoryWindowBox)
      {
      MemoryRow rowBelow = _memoryWindow.GetRowBelow(this);
      memoryWindowBox = GetSameBoxInOtherRow(rowBelow, memoryWindowBox);
      return memoryWindowBox;
      }
    //-------------------------------------------------------------------------
    // Go from one row to another, preserving which box type is being chosen.
    public MemoryWindowBox GetSameBoxInOtherRow(MemoryRow otherRow, MemoryWindowBox memoryWindowBox)
      {
      AddressBox addressBox = memoryWindowBox as AddressBox;
      DataBox dataBox = memoryWindowBox as DataBox;
      TextTextBox textBox = memoryWindowBox as TextTextBox;
      if (addressBox != null)
        {
        memoryWindowBox = otherRow._addressTextBox;
        }
      else if (textBox != null)
        {
        memoryWindowBox = otherRow._textTextBox;
        }
      else if (dataBox != null)
        {
        // The column found in this row is reused in the other row; this works because every row
        // holds sixteen boxes in the same order.
        int index = _dataTextBoxes.IndexOf(dataBox);
        memoryWindowBox = otherRow._dataTextBoxes[index];
        }
      else
        {
        // For an unknown box kind, the box passed in is returned unchanged after Gasket.Bug is
        // called.
        Gasket.Bug("Unable to find textBox, GetBelowMemoryWindowBox()");
        }
      return memoryWindowBox;
      }

    //-------------------------------------------------------------------------
    // Return this row's equivilent box
    public MemoryWindowBox GetEdgeBoxInRow(MemoryWindowBox memoryWindowBox, Edge edge)
      {
      if (memoryWindowBox is AddressBox)
        {
        memoryWindowBox = _addressTextBox;
        }
      else if (memoryWindowBox is TextTextBox)
        {
        memoryWindowBox = _textTextBox;
        }
      else if (memoryWindowBox is DataBox)
        {
        // Data boxes map to column 0 or to the last in-use column; address and text boxes have one
        // per row, so the edge makes no difference for them.
        int index = (edge == Edge.First) ? 0 : (int)DatasPerRow - 1;
        memoryWindowBox = _dataTextBoxes[index];
        }
      else
        {
        Gasket.Bug("Unable to find equivilent box in row, GetFirstBoxInRow()");
        }
      return memoryWindowBox;
      }
    public enum Edge { First, Last}

    //-------------------------------------------------------------------------
    // Returns true if this window box is the leftmost box in a row
    public bool IsLeftMostBox(MemoryWindowBox memoryWindowBox)
      {
      // Address and text boxes count as both leftmost and rightmost because a row holds only one
      // of each; a data box is leftmost only in column 0.
      bool atLeft = memoryWindowBox == _addressTextBox || memoryWindowBox == _textTextBox;
      DataBox dataBox = memoryWindowBox as DataBox;
      if (dataBox != null)
        {
        int index = _dataTextBoxes.IndexOf(dataBox);
        atLeft = index == 0;
        }
      return atLeft;
      }

    //-------------------------------------------------------------------------
    // Return true if the specified window box is the one on the far right.
    public bool IsRightMostBox(MemoryWindowBox memoryWindowBox)
      {
      bool atRight = memoryWindowBox == _addressTextBox || memoryWindowBox == _textTextBox;
      DataBox dataBox = memoryWindowBox as DataBox;
      if (dataBox != null)
        {
        // Relies on visibility set by Show, not on DatasPerRow; e.g. with 8 columns shown, column
        // 7 is rightmost.
        int index = _dataTextBoxes.IndexOf(dataBox);
        // Disabled data text boxes are at the the right end
        if (index >= _dataTextBoxes.Count - 1)
          {
          atRight = true;
          }
        // If the next textbox to the right is disabled, then this is the rightmost allowed data textbox.
        else if (!_dataTextBoxes[index+1].Visible)
          {
          atRight = true;
          }
        }
      return atRight;
      }
    //-------------------------------------------------------------------------
    // Given a MemoryView, find the correct data box (TextBox) and set the caret to
    // the correct position.
    //
    public MemoryWindowBox SetToView(MemoryView view)
      {
      // The column comes from the byte offset; e.g. address 0x106, row start 0x100, 2 bytes per
      // data gives column 3. view._address must not be below the row start, or the uint
      // subtraction wraps.
      int dataBoxIndex = (int)((view._address - RowStartAddress) / BytesPerData);
      MemoryWindowBox box = null;
      if (view._box == MemoryView.Box.Address)
        {
        box = _addressTextBox;
        }
      else if (view._box == MemoryView.Box.Text)
        {
        box = _textTextBox;
        }
      else if (view._box == MemoryView.Box.Data)
        {
        if (dataBoxIndex < DatasPerRow)
          {
          box = _dataTextBoxes[dataBoxIndex];
          }
        else
          {
          Gasket.Bug("DatasPerRow >= dataBoxIndex, Row::SetToView()");
          }
        }
      if (box == null)
        {
        Gasket.Bug("DmemoryWindowBox == nul, Row::SetToView()");
        }
      else
        {
        // The chosen box places its own caret from the view.
        box.SetToView(view);
        }
      return box;
      }
    //-------------------------------------------------------------------------
    } // MemoryRow
  } // DevTool

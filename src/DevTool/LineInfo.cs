/*
 * Represents one marked line in the source editor: its kind, its position as a file line plus an
 * optional assembly offset, breakpoint hit settings, and a small sidebar icon. The constructor
 * picks the icon and tooltip from the kind, draws the number onto timer icons, and wires a click
 * on the icon to toggle a breakpoint through the owning EditableFile. Positions are converted
 * between file lines and view lines through MixedAssembly whenever mixed source/assembly view is
 * enabled. The colour and priority members let the editor choose which mark's highlight wins when
 * several marks share a line. RemoveSidebar or Dispose releases the icon control.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace DevTool {
public class LineInfo : System.IDisposable
{
  // class data
  private static int _lastId = 0;             // Id of last LineInfo created, for debug
  /// <summary>
  /// Incremented before use, so the first sidebar control is named "LineInfo1"; it is shared by all
  /// instances, which keeps control names distinct.
  /// </summary>
  private static int _nameCnt = 0;            // name counter, for debug
  // colors
  private static Color PcColor             = Color.Yellow;
  private static Color ScriptColor         = Color.Yellow;
  private static Color ContextColor        = Color.Yellow;
  private static Color BreakpointColorText = Color.Lime;
  private static Color BreakpointColorSideBar = Color.MediumSpringGreen;
  private static Color BookmarkColorText   = Color.LightSkyBlue;
  private static Color BookmarkColorSideBar= Color.DodgerBlue;
  /// <summary>
  /// Timer and search colours are public and can be reassigned, so GetColor returns whatever they
  /// hold at the time of the call.
  /// </summary>
  public static  Color TimerStartColor     = Color.DarkGreen;
  public static  Color TimerStopColor      = Color.Fuchsia;
  public static  Color SearchColor         = Color.Chocolate;


  // methods

  public enum Type { PC,                       // line is the Program Counter
                     CurrentScript,            // the line shown in the current script buffer
                     Context,                  // encompasing region of the last time we stopped
                     BkpntSource,              // a source breakpoint
                     BkpntScript,              // a script Code breakpoint
                     Bookmark,                 // user bookmark, marks other important stuff
                     TimerStart,               // line is a code timer start, see timerNum
                     TimerStop,                // line is a code timer end, see timerNum
                     Search,                   // search activity markers
                     /// <summary>
                     /// Field default; it has no icon, tooltip or priority, so the priority
                     /// properties show an error box for it.
                     /// </summary>
                     Invalid,
                   }

  /// <summary>
  /// This class only stores the trigger with HitCountLimit and HitCountCurrent; it never evaluates
  /// it.
  /// </summary>
  public enum BkpntHitTrigger { BHT_always,      // pause on every Nth hit
                                BHT_greater_equal,
                                BHT_equal,
                                BHT_less,
                                BHT_modulo,
                                BHT_END
                              }

  public int TargetIndex
  {
    get { return _targetIndex; }
  }
  // Id Unique file index (not the same as a TargetIndex)
  public int UniqueFileIndex
  {
    get { return _uniqueFileIndex; }
  }
  public Type LineType
  {
    get { return _type; }
  }
  public bool IsPc
  {
    get { return _type == Type.PC; }
  }
  public bool IsCurrentScript
  {
    get { return _type == Type.CurrentScript; }
  }
  public bool IsContext
  {
    get { return _type == Type.Context; }
  }
  public bool IsBkpntSource
  {
    get { return _type == Type.BkpntSource; }
  }
  public bool IsBkpntScript
  {
    get { return _type == Type.BkpntScript; }
  }
  /// <summary>
  /// True for both source and script breakpoints.
  /// </summary>
  public bool IsAnyBkpnt
  {
    get { return IsBkpntType(_type); }
  }
  public bool IsBookmark
  {
    get { return _type == Type.Bookmark; }
  }
  public bool IsTimerStart
  {
    get { return _type == Type.TimerStart; }
  }
  public bool IsTimerStop
  {
    get { return _type == Type.TimerStop; }
  }
  public bool IsTimer
  {
    get { return IsTimerStart || IsTimerStop; }
  }
  public bool IsSearch
  {
    get { return _type == Type.Search; }
  }
  // FileLine  source code line # within it's file, 0 if invalid
  public int FileLine
  {
    get { return _fileLineNum; }
  }
  //           true if AsmOffset is valid, which means the bkpnt is in 'Source and Assembly View'
  public bool HasAsmOffset
  {
    get { return _asmOffset >= 0; }
  }
  // AsmOffset offset from the first "step" in "Source and Assembly View" (0-n), -1 if invalid
  public int AsmOffset
  {
    get { return _asmOffset; }
  }
  public bool IsActive
  {
    get { return _isActive; }
  }
  // the bar that shows in the sidebar
  public static int MarkerHeight
  {
    // Fixed at 4 for every mark, independent of type.
    get { return 4; }
  }
  // control that holds the image in the side bar
  public PictureBox SideBar
  {
    get { return _sideBar; }
  }
  // number used in timer code, only valid for TimerStart or TimerStop
  public int TimerNum
  {
    get { return _timerNum; }
  }
  // serial number (for debug)
  public int Id
  {
    get { return _id; }
  }
  public FileName FileName
  {
    // Resolved on every call from the unique file index through LineInfoMgr; no file name is
    // stored on the instance.
    get { return LineInfoMgr.GetFileName(_uniqueFileIndex); }
  }

  public int SelectionOffset
  {
    get { return _selectionOffset; }
  }
  public int SelectionLength
  {
    get { return _selectionLength; }
  }
  public int HitCountCurrent
  {
    get { return _hitCountCurrent; }
    set { _hitCountCurrent = value; }
  }
  public int HitCountLimit
  {
    get { return _hitCountLimit; }
    set { _hitCountLimit = value; }
  }
  public BkpntHitTrigger HitCountTrigger
  {
    get { return _hitCountTrigger; }
    set { _hitCountTrigger = value; }
  }
  public string BkpntConditional
  {
    get { return _bkpntConditional; }
    set { _bkpntConditional = value; }
  }
  public string BkpntAction
  {
    get { return _bkpntAction; }
    set { _bkpntAction = value; }
  }

  /// <summary>
  /// Post-increment, so the first instance gets Id 0 and each later one gets the next number.
  /// </summary>
  private int            _id = _lastId++;                 // serial number (for debug)
  private int            _targetIndex = -1;               // LineInfo.TargetIndex
  private int            _uniqueFileIndex = -1;           // Unique file index for this file
  private Type           _type = Type.Invalid;            // LineInfo.Type (pc, script, context, bkpnt etc.)
  private int            _fileLineNum = 0;                // line number in the editable file--int means >= 0
  private int            _asmOffset = -1;                 // array offset into EditableFile::_asmArray, -1 if N/A
  private bool           _isActive = false;               // bkpnt or timer is active
  private PictureBox     _sideBar;                        // flag image in the sidebar
  private int            _timerNum = -1;                  // timer number, only valid for IsTimer
  private int            _selectionOffset = -1;           // used by LineInfo::Type::Search
  private int            _selectionLength = -1;           // ditto
  private int            _hitCountCurrent = 0;            // bkpnt hit count total for this PC
  /// <summary>
  /// With the BHT_always default, a limit of 1 is the starting value for a new breakpoint.
  /// </summary>
  private int            _hitCountLimit = 1;              // hit count
  private BkpntHitTrigger _hitCountTrigger = BkpntHitTrigger.BHT_always;  // hit trigger method
  private string         _bkpntConditional = "";         // breakpoint conditional (in script)
  private string         _bkpntAction = "";              // breakpoint action (in script)

  /// <summary>
  /// Pass a null parent to get a mark with no sidebar icon; toolTip is only used when an icon is
  /// created.
  /// </summary>
  public LineInfo(int targetIndex, int uniqueFileIndex, Type type, int fileLineNum, int asmOffset, int timerNum, bool isActive, Control parent, ToolTip toolTip)
  {
    _targetIndex = targetIndex;
    _uniqueFileIndex = uniqueFileIndex;
    _type = type;
    _fileLineNum = fileLineNum;
    _asmOffset = asmOffset;
    _timerNum = timerNum;

    _isActive = isActive;

    Bitmap img;   // image for the marker

    switch (type)
    {
      case Type.PC:         img = Properties.Resources.SidebarProgramCounter;    break;
      case Type.CurrentScript: img = Properties.Resources.SidebarProgramCounter;  break;
      case Type.Context:    img = Properties.Resources.SidebarContext;           break;
      case Type.TimerStart: img = Properties.Resources.SidebarTimerStart;        break;
      case Type.TimerStop:  img = Properties.Resources.SidebarTimerStop;         break;
      case Type.Bookmark:   img = Properties.Resources.SidebarBookmark;          break;
      default:
        // Source and script breakpoints share one icon; Search and Invalid get no image and
        // therefore no sidebar.
        if (IsBkpntType(type))
          img = Properties.Resources.SidebarBreakpoint;   // for both KindSource and KindScript
        else
          img = null;
        break;
    }

    // An inactive mark always shows the disabled-breakpoint image whatever its type, so even an
    // inactive Search mark gets an icon.
    if (!_isActive)
    {
      img = Properties.Resources.BkpntDisabled;
    }

    string tip;   // tool text for the sidebar marker icon
    // Search and Invalid get no tooltip text.
    switch (type)
    {
      case Type.TimerStop:        tip = "This is stop timer";               break;
      case Type.TimerStart:       tip = "This is start timer";              break;
      case Type.Bookmark:         tip = "This is a bookmark";               break;
      case Type.BkpntScript:      tip = "This is a script code breakpoint"; break;
      case Type.BkpntSource:      tip = "This is a source code breakpoint"; break;
      case Type.Context:          tip = "This is the active context";       break;
      case Type.CurrentScript:    tip = "This is the current script command line";     break;
      case Type.PC:               tip = "This is the current program counter";         break;
      default:                    tip = null;                               break;
    }

    // only create if it has a parent, besides TargetInterpreter wouldn't know about it in that case
    if (parent != null && img != null)
    {
      // make the marker
      _sideBar = new PictureBox();
      ((ISupportInitialize)(_sideBar)).BeginInit();

      _sideBar.Image = img;
      // Every icon starts at the same fixed location.
      _sideBar.Location = new Point(1, 21);
      _sideBar.Name = "LineInfo" + (++_nameCnt);
      _sideBar.Size = new Size(16, 16);

      // timer marker stuff, emboss the timer number
      if (IsTimer)
      {
        // The graphics object draws straight onto the icon image, so the timer number becomes part
        // of that bitmap.
        Graphics myImageG = Graphics.FromImage(_sideBar.Image);
        string s = _timerNum.ToString();
        tip += " " + s;

        using (Font myFont = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Point))
        {
          Size txtSize = TextRenderer.MeasureText(s, myFont);

          // first make a small image that contains the number we want
          Bitmap textImg = new Bitmap(txtSize.Width, txtSize.Height);
          // The rectangle matches the measured text size, so the centred alignment centres the
          // number within its own small bitmap.
          Rectangle rect = new Rectangle(0, 0, txtSize.Width, txtSize.Height);

          StringFormat strFormat = new StringFormat();
          strFormat.Alignment = StringAlignment.Center;
          strFormat.LineAlignment = StringAlignment.Center;

          // Start timers draw their number in dark green and stop timers in dark red.
          Brush fg = (type == LineInfo.Type.TimerStart) ? Brushes.DarkGreen : Brushes.DarkRed;

          Graphics textImgG = Graphics.FromImage((Image)textImg);
          textImgG.DrawString(s, myFont, fg, rect, strFormat);

          // draw our small image to the sideBar
          myImageG.CompositingQuality = CompositingQuality.HighQuality;
          myImageG.InterpolationMode = InterpolationMode.HighQualityBicubic;
          myImageG.SmoothingMode = SmoothingMode.HighQuality;
          // The text bitmap is scaled into the full 16x16 icon, so a two-digit number such as "12"
          // is squeezed more narrowly than "7".
          myImageG.DrawImage((Image)textImg, 0, 0, 16, 16);
        } // using
      }

      _sideBar.TabIndex = 20;
      _sideBar.TabStop = false;
      // A click on any mark's icon, including timers and bookmarks, goes to the breakpoint toggle
      // handler.
      _sideBar.MouseClick += new System.Windows.Forms.MouseEventHandler(HandleMouseClickToggleBreakpoint);
      // The click handler later expects this parent to be a TabPage registered with TabPageMgr.
      parent.Controls.Add(_sideBar);
      toolTip.SetToolTip(_sideBar, tip);

      ((ISupportInitialize)(_sideBar)).EndInit();
    }
  }

  protected virtual void Dispose(bool disposing)
  {
    // Only the PictureBox is disposed here; removing it from its parent is left to RemoveSidebar.
    if (disposing && _sideBar != null)
    {
        _sideBar.Dispose();
    }
  }

  public void Dispose()
  {
      Dispose(true);
      GC.SuppressFinalize(this);
  }

  public override string ToString()
  {
    return LineType.ToString() + ",  " + this.FileName.Name + "  [" + _fileLineNum.ToString() + "]";
  }

  /// <summary>
  /// Returns null when the mark's file is not open in any tab.
  /// </summary>
  public TabPageInfo GetTabPageInfo()
  {
    TabPageInfo ret = null;
    TabPage tabPage = TabPageMgr.FindFile(this.FileName);
    if (tabPage != null)
    {
      ret = TabPageMgr.FindTabPageInfo(tabPage);
    }
    return ret;
  }

  // numLinesToMove may be negative
  public void MoveLine(int numLinesToMove)
  {
    // Shifts only the file line; the assembly offset stays relative to that same source line.
    _fileLineNum += numLinesToMove;
  }

  // returns -1 if not possible
  public int GetViewLineNum(MixedAssembly mixedAssembly)
  {
    // In mixed view the file line and assembly offset are mapped to a view line; otherwise the
    // view line equals the file line.
    if (mixedAssembly != null && mixedAssembly.IsEnabled)
      return mixedAssembly.GetMixedAsmLineFromFileLineAndAsmOffset(_fileLineNum, _asmOffset);
    return _fileLineNum;
  }

  // set both _fileLineNum and _asmOffset directly
  public void SetFileLineAndAsmOffset(int fileLineNum, int asmOffset)
  {
    _fileLineNum = fileLineNum;
    _asmOffset = asmOffset;
  }

  // set _fileLineNum based on mixing state and add asmOffset if need (with safety check)
  public void SetViewLineNum(MixedAssembly mixedAssembly, int viewLineNum)
  {
    // Reset first so the mark is source-only unless the clicked view line turns out to be an
    // assembly line.
    _asmOffset = -1;
    if (mixedAssembly != null && mixedAssembly.IsEnabled)
    {
      // The source line owning the clicked view line becomes the file line.
      _fileLineNum = mixedAssembly.FindNearestSourceLineWithAssembly(viewLineNum);

      if (mixedAssembly.IsMixedAsmLineAssembly(viewLineNum))
      {
        int viewLineSrc = mixedAssembly.GetViewLineFromFileLine(_fileLineNum, 0);
        _asmOffset = viewLineNum - viewLineSrc - 1;
        int asmOffset = AshUtil.MinMaxInt(0, _asmOffset, 10);  // safety clamp
        // Any offset outside 0..10 is reported and reset to 0, so the mark lands on the first
        // assembly line.
        if (_asmOffset != asmOffset)
        {
          // we should never have */#/..../... lines, if we do the first AsmOffset will be negative
          Gasket.Bug("something wrong with adding source line");
          _asmOffset = 0;
        }
      }
    }
    else
    {
      _fileLineNum = viewLineNum;
    }
  }

  /// <summary>
  /// Requires a sidebar icon, since it swaps the image directly; the new image is always a
  /// breakpoint image, active or disabled.
  /// </summary>
  public void SetActiveStatus(bool isActive)
  {
    _isActive = isActive;
    Image oldImage = _sideBar.Image;
    Bitmap newImage;
    if (_isActive)
    {
      newImage = Properties.Resources.SidebarBreakpoint;        
    }
    else
    {
      newImage = Properties.Resources.BkpntDisabled;        
    }
    _sideBar.Image = newImage;
    oldImage.Dispose();
    // The line is recoloured only when its file is open as an EditableFile tab.
    TabPage tabPage = TabPageMgr.FindFile(FileName);
    if (tabPage != null)
    {
      object obj = TabPageMgr.FindTabPageInfo(tabPage);
      EditableFile editableFile = obj as EditableFile;
      if (editableFile != null)
      {
        try
        {
          int viewLineNum = GetViewLineNum(editableFile.MixedAssembly);
          // Only the mark's own view line is recoloured, using the current mixed-view mapping.
          editableFile.ColorOneViewLine(viewLineNum);
        }
        catch (Exception e)
        {
          // Failures are reported and swallowed so the active flag and icon stay updated.
          Gasket.Bug(e, 0xA7A24059);
        }
      }
    }
  }

  public void SetSelection(int offset, int length)
  {
  	// A wrong type is reported, but the selection is stored anyway.
  	if (_type != Type.Search)
      Gasket.Bug("Invalid type, LineInfo::SetSelection()");
    _selectionOffset = offset;
    _selectionLength = length;
  }

  public static bool IsValidTimerNum(int num)
  {
    // Valid timer numbers are 0 through 15: for 16 the clamp gives 15, which differs, so it
    // returns false.
    int validNum = AshUtil.MinMaxInt(0, num, 0xF);
    return num == validNum;
  }

  public static bool IsTimerType(LineInfo.Type type)
  {
    return type == LineInfo.Type.TimerStart || type == LineInfo.Type.TimerStop;
  }

  public static bool IsBkpntType(LineInfo.Type type)
  {
    return type == LineInfo.Type.BkpntSource || type == LineInfo.Type.BkpntScript;
  }

  /// <summary>
  /// The inverse of HasAsmOffset.
  /// </summary>
  public bool IsSourceOnlyView()
  {
    return _asmOffset < 0;
  }

  // event handler
  private void HandleMouseClickToggleBreakpoint(object sender, MouseEventArgs ea)
  {
    // The icon's parent must be a TabPage; otherwise the click is reported and ignored.
    TabPage tabPage = _sideBar.Parent as TabPage;
    if (tabPage == null)
    {
      Gasket.Bug("Non TabPage sender, HandleMouseClickToggleBreakpoint()'");
      return;
    }

    EditableFile editableFile = TabPageMgr.FindTabPageInfo(tabPage) as EditableFile;
    if (editableFile == null)
    {
      Gasket.Bug("Non EditableFile, HandleMouseClickToggleBreakpoint()'");
      return;
    }

    try
    {
      // The toggle itself is delegated to the file's ChangeLineInfo at this mark's view line,
      // using the breakpoint kind the file reports.
      LineInfo.Type type = editableFile.GetFileBkpntType();
      int viewLineNum = GetViewLineNum(editableFile.MixedAssembly);
      editableFile.ChangeLineInfo(type, viewLineNum, -1, -1, true);
    }
    catch (Exception e)
    {
      // Exceptions are reported rather than propagated out of the UI event.
      Gasket.Bug(e, 0x83DA229C);
    }

  }
  public bool IsTimerMatch(LineInfo.Type type, int timerNum)
  {
    // The IsTimer guard means non-timer marks never match, even when both timer numbers are -1.
    return (_type == type) && (_timerNum == timerNum) && IsTimer;
  }
  public Color GetLineColor()
  {
    IsSideBar isSidebar = IsSideBar.No_;
    return GetColor(_type, isSidebar);
  }

  /// <summary>
  /// Decides which mark's text colour wins on a shared line: for example, a PC (10) outranks a
  /// breakpoint (6), which outranks a bookmark (3).
  /// </summary>
  public int ColorPriority
  {
    get
    {
      // the lower the number, the lower the priority
      int ret = -1;
      if (this.IsTimer || this._type == Type.Search)
        ret = 0;
      else if (this._type == Type.Bookmark)
        ret = 3;
      else if (IsBkpntType(this._type))
        ret = 6;
      else if (this._type == Type.CurrentScript)
        ret = 8;
      else if (this._type == Type.PC || this._type == Type.Context)
        ret = 10;
      // Only Invalid reaches here; it shows an error box and still returns -1.
      if (ret < 0)
        MessageBox.Show("Invalid ColorPriority", "ERROR BUG");
      return ret;
    }
  }

  // returns priority of sidebar color -- 0...10 (10=top priority)
  public int SidebarPriority
  {
    get
    {
      // the higher the number, the higher the priority
      int ret = -1;
      if (this._type == Type.PC || this._type == Type.CurrentScript)
        ret = 10;
      else if (this.IsTimer)
        ret = 8;
      else if (IsBkpntType(this._type))
        ret = 6;
      else if (this._type == Type.Bookmark)
        ret = 3;
      else if (this._type == Type.Context)
        ret = 1;
      else if (this._type == Type.Search)
        ret = 0;
      if (ret < 0)
        MessageBox.Show("Invalid SidebarPriority", "ERROR BUG");
      return ret;
    }
  }
  /// <summary>
  /// The sidebar flag matters only for breakpoints and bookmarks; every other type has one colour,
  /// and Invalid falls through to white.
  /// </summary>
  public static Color GetColor(Type type, IsSideBar isSideBar)
  {
    if (type == Type.PC)
      return PcColor;
    if (type == Type.CurrentScript)
      return ScriptColor;
    if (type == Type.Context)
      return ContextColor;
    // source code text region
    if (IsBkpntType(type) && isSideBar == IsSideBar.No_)
      return BreakpointColorText;      
    // sidebar
    if (IsBkpntType(type) && isSideBar == IsSideBar.Yes)
      return BreakpointColorSideBar;      
    // source code text region
    if (type == Type.Bookmark && isSideBar == IsSideBar.No_)
      return BookmarkColorText;      
    // sidebar
    if (type == Type.Bookmark && isSideBar == IsSideBar.Yes)
      return BookmarkColorSideBar;      
    if (type == Type.Search)
      return SearchColor;      
    if (type == Type.TimerStop)
      return TimerStopColor;
    if (type == Type.TimerStart)
      return TimerStartColor;
    return Color.White;
  }

  public static int GetY(int lineNum, int totalHeight, int totalLines)
  {
    return lineNum * totalHeight / totalLines;
  }

  // Removes sidebar parent references in preparation for EditableFile sidebar clean up
  public void RemoveSidebar()
  {
    // Setting the field to null afterwards makes a later Dispose skip the already-released
    // control.
    if (this._sideBar != null)
    {
      this._sideBar.Parent.Controls.Remove(_sideBar);
      this._sideBar.Image.Dispose();
      this._sideBar.Dispose();
      this._sideBar = null;
    }
  }
} // class LineInfo

} // namespace DevTool
